/*
 * Editable string list: a multi-select ListBox with a TextBox and add and delete buttons beneath
 * it. The add button appends the TextBox text when it isn't blank. While UniqueItems is true, a
 * value already in the list is refused and MessageBeep.Beep is called instead. The delete button
 * removes every selected entry. Items hands callers a string snapshot of the list, and FlatStyle
 * pushes one look onto all four child controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvaRio.KeywordCrawler
{
	#region ucListBoxEx

	/// <summary>
	/// A UserControl that provides an editable listbox.
	/// </summary>
	public class ucListBoxEx : System.Windows.Forms.UserControl
	{
		#region Windows.Designer Variables
		private System.Windows.Forms.Button bDel;
		public System.Windows.Forms.ListBox ListBox;
		private System.Windows.Forms.TextBox TextBox;
		private System.Windows.Forms.Button bAdd;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region Variables
		/// <summary>
		/// Starts as the enum's default, Flat, but the child borders keep their designer values
		/// until the FlatStyle setter first runs.
		/// </summary>
		private FlatStyle fs;
		private bool uniqueitems = true;
		#endregion
		#region Public Methods
		public ucListBoxEx()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion
		#region Clean up any resources being used
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows.Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ucListBoxEx));
			this.ListBox = new System.Windows.Forms.ListBox();
			this.TextBox = new System.Windows.Forms.TextBox();
			this.bAdd = new System.Windows.Forms.Button();
			this.bDel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ListBox
			// 
			this.ListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top) | (System.Windows.Forms.AnchorStyles.Bottom) | (System.Windows.Forms.AnchorStyles.Left) | (System.Windows.Forms.AnchorStyles.Right));
			this.ListBox.IntegralHeight = false;
			this.ListBox.Location = new System.Drawing.Point(0, 0);
			this.ListBox.Name = "ListBox";
			this.ListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.ListBox.Size = new System.Drawing.Size(136, 112);
			this.ListBox.TabIndex = 0;
			// 
			// TextBox
			// 
			this.TextBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.TextBox.Location = new System.Drawing.Point(0, 120);
			this.TextBox.Name = "TextBox";
			this.TextBox.Size = new System.Drawing.Size(136, 20);
			this.TextBox.TabIndex = 1;
			this.TextBox.Text = "";
			// 
			// bAdd
			// 
			this.bAdd.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bAdd.Image = ((System.Drawing.Image)(resources.GetObject("bAdd.Image")));
			this.bAdd.Location = new System.Drawing.Point(144, 119);
			this.bAdd.Name = "bAdd";
			this.bAdd.Size = new System.Drawing.Size(22, 22);
			this.bAdd.TabIndex = 2;
			this.bAdd.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
			// 
			// bDel
			// 
			this.bDel.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bDel.Image = ((System.Drawing.Image)(resources.GetObject("bDel.Image")));
			this.bDel.Location = new System.Drawing.Point(144, 89);
			this.bDel.Name = "bDel";
			this.bDel.Size = new System.Drawing.Size(22, 22);
			this.bDel.TabIndex = 3;
			this.bDel.Click += new System.EventHandler(this.bDel_Click);
			// 
			// ucListBoxEx
			// 
			this.Controls.Add(this.bDel);
			this.Controls.Add(this.bAdd);
			this.Controls.Add(this.TextBox);
			this.Controls.Add(this.ListBox);
			this.Name = "ucListBoxEx";
			this.Size = new System.Drawing.Size(168, 144);
			this.ResumeLayout(false);

		}
		#endregion
		#region Properties
		/// <summary>
		/// Get or Set FlatStyle of control.
		/// </summary>
		public FlatStyle FlatStyle
		{
			get { return fs; }
			set	
			{
				fs = value;
				// Flat and Popup get a single-line border; Standard and System get the sunken 3D
				// one.
				ListBox.BorderStyle = (fs == FlatStyle.Flat || fs == FlatStyle.Popup) ? 
					BorderStyle.FixedSingle : BorderStyle.Fixed3D;
				TextBox.BorderStyle = (fs == FlatStyle.Flat || fs == FlatStyle.Popup) ? 
					BorderStyle.FixedSingle : BorderStyle.Fixed3D;
				bAdd.FlatStyle = fs;
				bDel.FlatStyle = fs;
			}
		}
		/// <summary>
		/// Get contents of listbox as String array.
		/// </summary>
		public string[] Items 
		{
			get {
				// Copies each entry through ToString into a new array, so later edits to the list
				// don't show in it; an empty list gives a zero-length array.
				string [] rs = new string[ListBox.Items.Count];
				for (int i = 0; i < ListBox.Items.Count; i++)
				{
					rs[i] = ListBox.Items[i].ToString();
				}
				return rs;
			}
		}
		/// <summary>
		/// Set or Get if new items are added to listbox if their value already are in ListBox.Items
		/// </summary>
		public bool UniqueItems
		{
			get { return uniqueitems; }
			set { uniqueitems = value; }
		}		
		#endregion
		#region Handlers
		private void bDel_Click(object sender, System.EventArgs e)
		{
			// SelectedItems shrinks as items are removed, so the loop runs over this copy instead
			// of the live collection.
			ArrayList al = new ArrayList(ListBox.SelectedItems);
			foreach (object selitem in al)
			{
				ListBox.Items.Remove(selitem);
			}
		}

		private void bAdd_Click(object sender, System.EventArgs e)
		{
			// Trim is used only for the blank test; the untrimmed text is what gets compared and
			// stored, so "a " and "a" count as different items.
			if (this.TextBox.Text.Trim() != "")
			{
				if (uniqueitems)
				{
					if (!ListBox.Items.Contains(this.TextBox.Text))
					{
						this.ListBox.Items.Add(this.TextBox.Text);
					}
					else
					{
						MessageBeep.Beep(BeepType.IconQuestion);
					}
				}
				else
				{
					this.ListBox.Items.Add(this.TextBox.Text);
				}
			}
			else
			{
				MessageBeep.Beep(BeepType.IconQuestion);
			}
		}
		#endregion
	}

	#endregion
  
	#region MessageBeep

	/// <summary>
	/// Possible beep types
	/// </summary>
	public enum BeepType : uint 
	{ 
		Ok=0x00000000, IconHand=0x00000010, IconQuestion=0x00000020,
		IconExlamation=0x00000030, IconAsterisk=0x00000040, 
		SimpleBeep=0xffffffff
	}

	#endregion
}
