	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;

namespace DalvaRio.CommonControls
{
	[ToolboxBitmap("D:\\Mes Documents\\Visual Studio Projects\\Images\\icone_cbex.bmp")]

	public class ComboBoxEx : System.Windows.Forms.ComboBox
	{
		#region Fields
		private ComboBoxExItemCollection items;		
		private System.Windows.Forms.ImageList ilbut;
		private System.ComponentModel.IContainer components;
		private Color bcolor;
		private ComboBoxExItem sItem = null;

		/// <summary>
		/// Liste d'images utilisée pour le menu déroulant
		/// </summary>
		private ImageList images = null;

		/// <summary>
		/// Pointeur sur le bouton pour le menu déroulant
		/// </summary>
		private SexyButton but = null;
		#endregion

		#region Properties
		/// <summary>
		/// Style de dessin. Doit absolument être DrawItem. Ce n'est pas configurable, la valeur mise ici n'a aucune importance.
		/// </summary>
		public new DrawMode DrawMode
		{
			get {return base.DrawMode;}
			// The assigned value is ignored and owner drawing is forced. Without it the list would
			// only show the empty placeholders.
			set {base.DrawMode=DrawMode.OwnerDrawFixed;}
		}

		private bool antialias;
		/// <summary>
		/// Détermine si l'antialiasing doit être utilisé ou non
		/// </summary>
		public bool UseAntialiasing
		{
			get {return antialias;}
			set 
			{
				but.UseAntialiasing=value;
				antialias=value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Valeur sélectionnée
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ComboBoxExItem SelectedItem
		{
			get {return sItem;}
			set 
			{
				// Contains compares by Value, so an item with the same Value also passes. The
				// round trip through SelectedIndex then stores the instance held in the
				// collection, the first one with that Value.
				if(items.Contains(value))
				{
					sItem=value;
					OnSelectedItemChanged(new System.EventArgs()); //indispensable !
				}
			}
		}

		/// <summary>
		/// Collection contenant les items à afficher
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new ComboBoxExItemCollection Items
		{
			get {return items;}
			set {items=value;}
		}

		/// <summary>
		/// Détermine le style du menu déroulant : à choisir entre ComboboxStyle.DropDown et ComboboxStyle.DropDownList
		/// </summary>
		public new ComboBoxStyle DropDownStyle
		{
			// There is no setter, so the style stays the DropDownList set in the constructor.
			get {return base.DropDownStyle;}
		}

		/// <summary>
		/// Liste d'images à afficher dans les cellules du menu déroulant.
		/// </summary>
		public ImageList Images
		{
			get {return images;}
			set 
			{
				images=value;
				// Items inserted later receive the list in items_Inserted, so every item shares
				// the control's image list.
				foreach (ComboBoxExItem item in items)
					item.imageList=value;
			}
		}
		
		/// <summary>
		/// Couleur de base pour l'objet (normalement sans incidence sur l'affichage ...)
		/// </summary>
		public Color BaseColor
		{
			get {return bcolor;}
			set {bcolor=value;Invalidate();}
		}

		/// <summary>
		/// Index de la valeur sélectionnée
		/// </summary>
		[Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override int SelectedIndex
		{
			get {return base.SelectedIndex;}
			set 
			{
				// Out-of-range values, including -1, are ignored, so this property cannot clear
				// the selection.
				if(value>=0 && base.Items.Count>value)
				{
					sItem=items[value];
					// Assigning the current index again leaves the base untouched. This stops the
					// SelectedItem to SelectedIndex round trip from going further.
					if(base.SelectedIndex != value)
					{
						sItem=items[value];
						base.SelectedIndex=value;
						base.Update();
					}
				}
			}
		}

		/// <summary>
		/// Définit la couleur de début de gradient sur le bouton du menu déroulant
		/// </summary>
		public Color ButtonStartColor
		{
			get {return but.IntermediateColor;}
			set 
			{
				but.IntermediateColor=value;
				but.Refresh();
			}
		}

		/// <summary>
		/// Définit la couleur de fin de gradient sur le bouton du menu déroulant
		/// </summary>
		public Color ButtonEndColor
		{
			get {return but.FinalColor;}
			set 
			{
				but.FinalColor=value;
				but.Refresh();
			}
		}	
		#endregion

		#region Construction
		/// <summary>
		/// Initialize a ComboBoxEx
		/// </summary>
		public ComboBoxEx() : base()
		{
			//
			// Required designer variable.
			//
			InitializeComponent();

			//
			// Define styles
			//
			SetStyle(ControlStyles.UserPaint, true);
			// UserPaint lets OnPaint draw the closed box. The two buffering styles draw it in one
			// pass to avoid flicker.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			UpdateStyles();

			// The field is set directly because the UseAntialiasing setter uses but, which is
			// still null here.
			antialias=true;

			//
			// Create and initialize items list
			//
			items=new ComboBoxExItemCollection();
			items.Inserted+=new ComboBoxExItemCollection.ItemChangedEventHandler(items_Inserted);
			items.Removed+=new ComboBoxExItemCollection.ItemChangedEventHandler(items_Removed);
			items.Setted+=new ComboBoxExItemCollection.CollectionSettedEventHandler(items_Setted);
			items.Cleared+=new EventHandler(items_Cleared);

			//
			// Set DropDown style and draw mode
			//
			base.DropDownStyle=ComboBoxStyle.DropDownList;
			base.DrawMode=DrawMode.OwnerDrawFixed;
			
			//
			// Define default background color
			//
			bcolor=SystemColors.Control;

			//
			// Define and initialize the button
			//
			but=new SexyButton();
				but.UseAntialiasing=antialias;
				// The button is Height-3 wide and docked right. OnPaint relies on this width: with
				// Width 120 and Height 21, the text area is 120-21+3 = 102.
				but.Size=new Size(Height-3,Height);
				but.Location=new Point(0,0);
				but.ImageList=ilbut;
				// This uses the last image of ilbut. It would be -1 if the list were empty.
				but.ImageIndex=ilbut.Images.Count-1;
				but.Dock=DockStyle.Right;
				but.ImageAlign=HorizontalAlignment.Center;
				but.BorderColor=Color.Black;
				but.BackColor=bcolor;
				but.IntermediateColor=SystemColors.Control;
				but.FinalColor=Color.White;
				but.Click+=new EventHandler(but_Click);
				Controls.Add(but);
		}
		#endregion
		#region Painting
		/// <summary>
		/// OnPaint
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			//
			// Initialize graphics
			//
			Graphics g=e.Graphics;
			g.SmoothingMode=antialias?SmoothingMode.AntiAlias:SmoothingMode.HighSpeed;

			//
			// Get the width of the rect containing the text and the icon
			//
			int width=Width-Height+3;
			
			//
			// Set the image (if no image, set to null)
			//
			ComboBoxExItem item=SelectedItem;
			// The icon comes from the item's own ImageList, while OnDrawItem reads the control's
			// images. The two are the same because Images and items_Inserted keep them in step.
			Image img=item==null?null:item.ImageIndex>-1 && item.ImageList!=null?item.ImageList.Images[item.ImageIndex]:null;

			//
			// Get the text of the selected item
			//
			if(item!=null)
			{
				string text=item.Value.ToString();
			}

			//
			// Draw the background, with the image icon if any and the text
			//
			using(GraphicsPath path=Utils.GetRoundPath(width+1,Height-1,10)) g.FillPath(Brushes.White,path);
			if (img!=null) g.DrawImage(img,3,3);
			// SelectedIndex is -1 when nothing is selected, and OnDrawItem then draws nothing.
			DrawItemEventArgs dr=new DrawItemEventArgs(g,this.Font,new Rectangle(3,3,width-3,ItemHeight-3),SelectedIndex,DrawItemState.None,this.ForeColor,this.BackColor);
			OnDrawItem(dr);

			//
			// Final drawing : draws back the items rect and the borders, beacuse DrawItem can overwrite them
			//
			using(GraphicsPath path=Utils.GetRoundPath(width+1,Height-1,10)) g.DrawPath(Pens.Black,path);
			g.SmoothingMode=SmoothingMode.HighSpeed;
		}
		
		/// <summary>
		/// A chaque fois qu'il faut dessiner une item, on fait rappel à cette methode
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			//
			// Define graphics and local vars
			//
			Graphics g=e.Graphics;
			Image img=null;
			ComboBoxExItem item=null;
			RectangleF txtrect;
			float txtlen=0,left=e.Bounds.Left,top=e.Bounds.Top;
			StringFormatFlags format=StringFormatFlags.NoWrap|StringFormatFlags.NoClip;
			StringFormat format2=new StringFormat(format);
			string text="";

			//
			// In case of error, then return
			//
			if (e.Index<0 || e.Index>=items.Count) {format2.Dispose(); return;}

			//
			// Get the item by its index
			//
			item=items[e.Index];

			//
			// Get value and image associated
			//
			text=item.Value.ToString();
			// With no image list, or an ImageIndex of -1, no icon is drawn and the text starts at
			// the left of the bounds.
			if (images!=null && item.ImageIndex>=0) img=images.Images[item.ImageIndex];

			//
			// Draw the background and the focusrect
			//
			e.DrawBackground();
			if (e.State!=DrawItemState.NoFocusRect) e.DrawFocusRectangle();

			//
			// Draw icon and text
			//
			if(img!=null)
			{
				g.DrawImage(images.Images[item.ImageIndex],left,top,img.Width,img.Height);
				left+=img.Width;
			}
			// The text runs up to the button's left edge. With Width 120, a button 18 wide and a
			// 16px icon after left 3, this is 120-18-19 = 83.
			txtlen=Width-but.Size.Width-left;
			// This is integer division before the float add. ItemHeight 15 and Font.Height 13 move
			// the text down by 1.
			top+=(ItemHeight-Font.Height)/2;
			txtrect=new RectangleF(left,top,txtlen,Font.Height);
			Color txtcol;
			// DrawBackground paints the highlight colour for selected rows, so the text is
			// switched to white to stay readable.
			if((e.State&DrawItemState.Selected)==0) txtcol=ForeColor;else txtcol=Color.White;
			using(SolidBrush brush=new SolidBrush(txtcol)) g.DrawString(text,Font,brush,txtrect,format2);
			format2.Dispose();
		}

		/// <summary>
		/// On dessine l'arrière plan du contrôle
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using(SolidBrush brush=new SolidBrush(bcolor)) e.Graphics.FillRectangle(brush,0,0,Width,Height);
		}
		#endregion

		#region Events overriding
		/// <summary>
		/// Called when an item needs to be measured
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);
		}

		/// <summary>
		/// Called when the selected index changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// The collection indexer returns null for -1, so sItem becomes null when the selection
			// is cleared.
			sItem=items[SelectedIndex];
			base.OnSelectedIndexChanged(e);
		}

		/// <summary>
		/// Called when the selected item changes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedItemChanged(EventArgs e)
		{
			SelectedIndex=items.IndexOf(sItem);
			Refresh();
			base.OnSelectedItemChanged (e);
		}

		/// <summary>
		/// Called when the selection changes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted (e);
		}

		/// <summary>
		/// Called when the selected value changes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedValueChanged(EventArgs e)
		{
			base.OnSelectedValueChanged (e);
		}

		/// <summary>
		/// OnDisplayMemberChanged
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDisplayMemberChanged(EventArgs e)
		{
			base.OnDisplayMemberChanged (e);
		}

		/// <summary>
		/// RefreshItem
		/// </summary>
		/// <param name="index"></param>
		protected override void RefreshItem(int index)
		{
			base.RefreshItem (index);
		}

		/// <summary>
		/// OnValueMemberChanged
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValueMemberChanged(EventArgs e)
		{
			base.OnValueMemberChanged (e);
		}
		#endregion

		#region Functions
		/// <summary>
		/// Affiche ou déroule la boîte de sélection en fonction de l'état actuel.
		/// </summary>
		protected void Popup()
		{
			// Each click flips the state. Opening the list raises DropDown.
			DroppedDown=!DroppedDown;
		}

		/// <summary>
		/// Détecte les changements sur un élément de la collection, et effectue les changements visuels adaptés
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void items_Setted(object sender, ComboBoxExItemCollection.CollectionSettedEventArgs e)
		{
			object obj=null;
			for (int i=0;i<items.Count;i++)
			{
				obj=items[i];
				if(obj.Equals(e.oldvalue))
				{
					((ComboBoxExItem)e.newvalue).imageList=images;
					if(sItem==e.oldvalue) sItem=(ComboBoxExItem)e.newvalue;
					Invalidate();
					return;
				}
			}
		}

		/// <summary>
		/// Détecte les insertions dans la collection, et effectue les changements visuels adaptés
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void items_Inserted(object sender, ComboBoxExItemCollection.ItemChangedEventArgs e)
		{
			((ComboBoxExItem)e.value).imageList=images;
			// base.Items holds one empty placeholder per entry of items. Only its count matters,
			// because drawing always reads the real entry from items[e.Index]. So appending is
			// enough even when the item was inserted in the middle.
			base.Items.Add("");
			Invalidate();
		}

		/// <summary>
		/// Détecte les suppressions dans la collection, et effectue les changements visuels adaptés
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void items_Removed(object sender, ComboBoxExItemCollection.ItemChangedEventArgs e)
		{
			// Every placeholder is the same empty string, so removing any one keeps the counts
			// equal.
			base.Items.Remove("");
			Invalidate();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ComboBoxEx));
			this.ilbut = new System.Windows.Forms.ImageList(this.components);
			//
			// ilbut
			//
			this.ilbut.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilbut.ImageSize = new System.Drawing.Size(16, 16);
			this.ilbut.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilbut.ImageStream")));
			this.ilbut.TransparentColor = System.Drawing.Color.Transparent;
		}
		#endregion

		/// <summary>
		/// Detecte le changement sur la collection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void items_Cleared(object sender, EventArgs e)
		{
			base.Items.Clear();
			Invalidate();
		}
		
		/// <summary>
		/// Selectionne l'item ayant la valeur passée en paramètre
		/// </summary>
		/// <param name="text"></param>
		public void SelectItem(string text)
		{
			// Items are matched on Value.ToString() and the first match wins. With no match the
			// selection is unchanged. An item whose Value is null throws.
			int i=0;
			foreach (ComboBoxExItem item in items)
			{
				if (item.Value.ToString()==text)
				{
					SelectedIndex=i;
					break;
				}
				i++;
			}

			//now draw the item
			{
			Bitmap bmp=new Bitmap(Width,Height);
			Graphics g=Graphics.FromImage(bmp);
			DrawItemEventArgs dr=new DrawItemEventArgs(g,this.Font,
													   new Rectangle(3,3,Width-3,ItemHeight-3),
													   SelectedIndex,
													   DrawItemState.None,
													   this.ForeColor,
													   this.BackColor);
			OnDrawItem(dr);
			bmp.Dispose();
			g.Dispose();
			}

		}
		#endregion

		#region MouseClicking
		/// <summary>
		/// Called when the button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void but_Click(object sender, EventArgs e)
		{
			Popup();
		}
		#endregion
	}
}
