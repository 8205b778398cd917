	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Reflection;
	using System.Collections;
	using System.Runtime.Serialization;

namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Collection d'éléments pour le contrôle ComboBoxEx
	/// </summary>
	[Serializable]
	public class ComboBoxExItemCollection : System.Collections.CollectionBase
	{
		#region Delegations
		#region Évents pour la collection
		/// <summary>
		/// Delegate pour les évents d'items ajoutés ou supprimés
		/// </summary>
		public delegate void ItemChangedEventHandler(object sender,ItemChangedEventArgs e);
		/// <summary>
		/// Delegate pour l'event item sétté
		/// </summary>
		public delegate void CollectionSettedEventHandler(object sender,CollectionSettedEventArgs e);
		#endregion
		#endregion

		#region Fields
		/// <summary>
		/// The events are private. The public accessors below expose them, and the CollectionBase
		/// hooks raise them.
		/// </summary>
		event ItemChangedEventHandler _Inserted,_Removed;
		event CollectionSettedEventHandler _Setted;
		event EventHandler _Cleared;
		#endregion

		#region Properties
		/// <summary>
		/// Retourne l'item désigné par le paramètre index
		/// </summary>
		public ComboBoxExItem this[int index]
		{
			get 
			{ 
				// Reading out of range returns null instead of throwing. Writing goes through List
				// and so still validates and raises Setted.
				if (index<List.Count && index>=0) return (ComboBoxExItem)List[index];
				return null;
			}
			set {List[index]=value;}
		}
		#endregion

		#region Construction
		public ComboBoxExItemCollection() : base()
		{
		}

		#endregion
		#region Functions
		/// <summary>
		/// Delete all items in the collection
		/// </summary>
		protected override void OnClearComplete()
		{
			//On détruit tous les items
			for(int i=List.Count-1;i>=0;i--)
			{
				List.RemoveAt(i);
			}
			base.OnClearComplete ();
		}

		/// <summary>
		/// Ajoute un item dans la collection et le retourne
		/// </summary>
		public int Add(ComboBoxExItem value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Ajoute un item dans la collection à partir de son texte et le retourne
		/// </summary>
		public int Add(string value)
		{
			return List.Add(new ComboBoxExItem(value));
		}

		/// <summary>
		/// Retourne l'index de l'élément passé en paramètre dans la collection, ou -1 si il n'existe pas
		/// </summary>
		public int IndexOf(ComboBoxExItem value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Insere un item à l'index spécifié
		/// </summary>
		public void Insert(int index, ComboBoxExItem value)
		{
			List.Insert(index,value);
		}

		/// <summary>
		/// Supprime un item de la collection
		/// </summary>
		public void Remove(ComboBoxExItem value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Retourne si l'item passé en paramètre existe dans la collection
		/// </summary>
		public bool Contains(ComboBoxExItem value)
		{
			return List.Contains(value);
		}
		/// <summary>
		/// Add a set of ComboBoxItems in the collection
		/// </summary>
		/// <param name="items"></param>
		public void AddRange(ComboBoxExItem[] items)
		{
			// Each element goes through Add, so Inserted fires once per item and ComboBoxEx adds
			// one placeholder each. A null array throws before anything is added.
			foreach (ComboBoxExItem item in items)
				Add(item);
		}

		#region Classes pour évents
		/// <summary>
		/// Classe pour les évents d'items ajoutés ou supprimés
		/// </summary>
		public class ItemChangedEventArgs : EventArgs
		{
			public object value;

			public ItemChangedEventArgs(object value)
			{
				this.value=value;
			}
		}

		/// <summary>
		/// Classe pour les évents d'items setté. Utilise les protocoles de CollectionBase simplifié à l'extrème.
		/// </summary>
		public class CollectionSettedEventArgs : EventArgs
		{
			public object oldvalue,newvalue;

			public CollectionSettedEventArgs(object oldvalue,object newvalue)
			{
				this.oldvalue=oldvalue;
				this.newvalue=newvalue;
			}
		}
		#endregion
		#endregion

		#region Events
		/// <summary>
		/// Évent levé quand un item est ajouté
		/// </summary>
		public event ItemChangedEventHandler Inserted
		{
			add{_Inserted+=value;}
			remove{_Inserted-=value;}
		}
		/// <summary>
		/// Évent levé quand un item est supprimé
		/// </summary>
		public event ItemChangedEventHandler Removed
		{
			add{_Removed+=value;}
			remove{_Removed-=value;}
		}
		/// <summary>
		/// Évent levé quand un item est setté
		/// </summary>
		public event CollectionSettedEventHandler Setted
		{
			add{_Setted+=value;}
			remove{_Setted-=value;}
		}
		/// <summary>
		/// Évent levé quand la collection est nettoyée
		/// </summary>
		public event EventHandler Cleared
		{
			add{_Cleared+=value;}
			remove{_Cleared-=value;}
		}

		/// <summary>
		/// CollectionBase calls this before the item is stored. Handlers cannot yet read it by
		/// index, and an exception from a handler cancels the insertion.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (_Inserted!=null) _Inserted(this,new ItemChangedEventArgs(value));
		}
		/// <summary>
		/// This is called before removal and only for an item found in the list. Removing a missing
		/// item throws before Removed fires, so placeholder counts stay equal.
		/// </summary>
		protected override void OnRemove(int index,object value)
		{
			if (_Removed!=null) _Removed(this,new ItemChangedEventArgs(value));
		}
		/// <summary>
		/// Replacing an item keeps the count, so no placeholder has to change.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			if (_Setted!=null) _Setted(this,new CollectionSettedEventArgs(oldValue,newValue));
		}
		/// <summary>
		/// This is raised before the list is emptied, so handlers still see the old items.
		/// </summary>
		protected override void OnClear()
		{
			if (_Cleared!=null) _Cleared(this,new EventArgs());
		}
		#endregion

		#region Verifying
		protected override void OnValidate(object value)
		{
			// Only the exact type is accepted, so subclasses are rejected. A null value throws
			// because GetType is called on it.
			if (value.GetType() != typeof(ComboBoxExItem))
				throw new ArgumentException("value must be of type LAServerTest.MyObjects.Controls.", "value");
		}
		#endregion
	}

	/// <summary>
	/// Classe pour les éléments utilisables dans ComboBoxEx
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ComboBoxExItemConverter))]
	public class ComboBoxExItem : ISerializable
	{
		#region Fields
		private object val;
		private int imageindex;
		#endregion

		#region Properties
		/// <summary>
		/// Texte affiché en face du picto
		/// </summary>
		[TypeConverter(typeof(StringConverter)), ToolboxItem(true)]
		public object Value
		{
			get {return val;}
			set {val=value;}
		}

		/// <summary>
		/// Index de l'image à afficher
		/// </summary>
		[TypeConverter(typeof(ImageIndexConverter)), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",typeof(UITypeEditor))]
		public int ImageIndex
		{
			get {return imageindex;}
			set {imageindex=value;}
		}

		#endregion

		/// <summary>
		/// Méthode pour récupérer le texte associé à cet item
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return val.ToString();
		}

		#region Construction
		/// <summary>
		/// Constructeur par défaut
		/// </summary>
		public ComboBoxExItem() : this("")
		{}

		/// <summary>
		/// Constructeur par le texte
		/// </summary>
		public ComboBoxExItem(object val) : this(val,-1)
		{}

		//la liste d'images associées
		internal ImageList imageList=null;

		/// <summary>
		/// Variable associable
		/// </summary>
		public object Tag=null;

		/// <summary>
		/// Constructeur par le texte et l'objet associé
		/// </summary>
		public ComboBoxExItem(object val,object tag)
		{
			// This is reached only when the second argument is not an int. An int literal, as in
			// the one-argument constructor, picks the image-index overload. An index of -1 means
			// no icon.
			imageList=null;
			this.val=val;
			Tag=tag;
			imageindex=-1;
		}

		/// <summary>
		/// Constructeur par le texte et l'index de l'image
		/// imagelist est une valeur générée par le constructeur ComboBoxEx. Ne pas modifier.
		/// </summary>
		public ComboBoxExItem(object val, int imageindex) : this(val,imageindex,null)
		{}

		/// <summary>
		/// Constructeur par le texte, l'index de l'image et un objet associé
		/// imagelist est une valeur générée par le constructeur ComboBoxEx. Ne pas modifier.
		/// </summary>
		public ComboBoxExItem(object val, int imageindex, ImageList list)
		{
			// The list given here is replaced by the control's Images once the item is inserted
			// into a ComboBoxEx.
			imageList=list;
			this.val=val;
			this.imageindex=imageindex;
		}

		/// <summary>
		/// Constructeur par le texte, l'index de l'image et un object associé
		/// imagelist est une valeur générée par le constructeur ComboBoxEx. Ne pas modifier.
		/// </summary>
		public ComboBoxExItem(object val, object tag, int imageindex, ImageList list)
		{
			imageList=list;
			this.val=val;
			this.imageindex=imageindex;
			this.Tag=tag;
		}
		#endregion

		#region (des-)Serializing
		/// <summary>
		/// Sérialise un objet
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only Value and ImageIndex are written. A deserialized item has a null Tag and no
			// image list until it is inserted.
			info.SetType(this.GetType());
			info.AddValue("Value",val);
			info.AddValue("ImageIndex",imageindex);
		}

		/// <summary>
		/// Construit un objet par désérialisation
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public ComboBoxExItem(SerializationInfo info, StreamingContext context)
		{ 
			val=info.GetValue("Value",typeof(object));
			imageindex=(int)info.GetValue("ImageIndex",typeof(int)); 
		}
		#endregion

		/// <summary>
		/// Equality uses Value only and ignores ImageIndex and Tag. Contains, IndexOf and Remove
		/// therefore match by value. An item with a null Value throws here.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj==null) return false;
			if (!(obj is ComboBoxExItem)) return false;
			ComboBoxExItem item=(ComboBoxExItem)obj;
			return item.Value.Equals(val);
		}

		public override int GetHashCode()
		{
			return val==null?0:val.GetHashCode();
		}


		/// <summary>
		/// Retourne la liste d'images associée à l'item
		/// </summary>
		[Browsable(false)]
		public ImageList ImageList{get {return imageList;}}
		/// <summary>
		/// Retourne l'image associée à l'item
		/// </summary>
		/// <returns>Retourne une image vide si elle n'existe pas, sans provoquer d'exception</returns>
		public Image GetImage()
		{
			// This never returns null. Out-of-range cases get a new blank 16x16 bitmap on each
			// call.
			if (imageList==null || imageindex<0 || imageindex>=imageList.Images.Count) 
				return new Bitmap(16,16);
			else return imageList.Images[imageindex];
		}
	}

	/// <summary>
	///  Classe qui convertit un ComboBoxExItem en un autre type, en fait juste en un autre ComboBoxExItem.
	/// </summary>
	public class ComboBoxExItemConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType==typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context,destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType==typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				// Designer code rebuilds each item through the (object, int) constructor, so only
				// Value and ImageIndex survive. Tag is not kept.
				ConstructorInfo ci=typeof(ComboBoxExItem).GetConstructor(new Type[] {typeof(object),typeof(int)});
				ComboBoxExItem item=(ComboBoxExItem)value;
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci,new object[] {item.Value,item.ImageIndex},true);
			}
			return base.ConvertTo(context,culture,value,destinationType);
		}
	}
}
