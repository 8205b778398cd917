using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DalvaRio.Net;
using DalvaRio.Core;
using System.Net.Mail;

namespace DalvaRio.KeywordCrawler
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region private attributes
		private ArrayList TopKeyWord=null;
		private RegManager regMan = null;
		private string REG_PATH = @"DalvaRio\Keyword Crawler";
		/// <summary>
		/// Column indices used to address cells of the page list; they must be kept in step with
		/// the order of its columns.
		/// </summary>
		public const int COL_DENSITY = 2;
		public const int COL_PAGERANK = 4;
		public const string WUM_KEY = "kwc";
		public const float WUM_VER = 1.1f;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblState;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown udDisplay;
		private System.Windows.Forms.NumericUpDown udMinChar;
		private System.Windows.Forms.NumericUpDown udMinIt;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.CheckBox chkOnlyOne;
		private System.Windows.Forms.TreeView tv;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.RichTextBox rtb;
		private System.Windows.Forms.Button bExplore;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tbUrl;
		private System.Windows.Forms.CheckBox chkStay;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox chkPageRank;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TreeView tvBroken;
		private System.Windows.Forms.TreeView tvBacklink;
		private System.Windows.Forms.Panel pnlKeyword;
		private System.Windows.Forms.ListView lvPages;
		private System.Windows.Forms.TabControl tabExploration;
		private System.Windows.Forms.TabPage tabSettings;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtProxy;
		private System.Windows.Forms.TextBox txtProxyPort;
		private System.Windows.Forms.CheckBox chkProxy;
		private System.Windows.Forms.TabPage tabAbout;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.ColumnHeader chPage;
		private System.Windows.Forms.ColumnHeader chBack;
		private System.Windows.Forms.ColumnHeader chDens;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenu popupPages;
		private System.Windows.Forms.MenuItem miViewDetail;
		private System.Windows.Forms.ColumnHeader chRank;
		private System.Windows.Forms.CheckBox chkViewTitle;
		private System.Windows.Forms.ImageList imagesTab;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabTop;
		private System.Windows.Forms.TabPage tabSiteMap;
		private System.Windows.Forms.Panel pnlSiteMap;
		private System.Windows.Forms.RichTextBox rtbSiteMap;
		private System.Windows.Forms.TabPage tabBacklink;
		private System.Windows.Forms.TabPage tabBroken;
		private System.Windows.Forms.TabPage tabDetails;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox cmbChange;
		private System.Windows.Forms.CheckBox chkUsePageRank;
		private System.Windows.Forms.NumericUpDown udPriority;
		private System.Windows.Forms.Button bGenSiteMap;
		private System.Windows.Forms.Button bSaveSiteMap;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.ImageList imagesFR;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown udDelay;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region form intern attributes
		private Form1.delAddNode dAddNode;
		private OperationThread ot = null;
		#endregion

		#region form's constructor
		public Form1()
		{
			// The delegate is bound to AddNode before InitializeComponent, so it already exists
			// when any handler wired there runs.
			dAddNode = new Form1.delAddNode(AddNode);
			InitializeComponent();
			// The sorter is attached only after InitializeComponent has created lvPages, and it
			// starts by sorting on column 0.
			lvPages.ListViewItemSorter = new ListViewItemComparer(0,ref lvPages);
			((Button)bExplore).Tag = true;
			// Settings are kept per user under HKEY_CURRENT_USER, with REG_PATH as the subkey.
			regMan = new RegManager(RegistryRoot.CurrentUser);
			// This string must match an entry in cmbChange's items exactly, or "weekly" will not
			// be preselected as the default sitemap change frequency.
			cmbChange.SelectedItem = "weekly";
		}
		#endregion

		#region form's dispose
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit Dispose, never on the
			// finalizer path.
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

		private int c = 0;
		WebPage LastWP = null;

		#region delegates
		private GoogleRankerThread grt = null;
		private ucListBoxEx uclbPages2;
		private ucListBoxEx uclbKeywords2;
		private System.Windows.Forms.Button bAdvanced;
		#endregion

	}
}
