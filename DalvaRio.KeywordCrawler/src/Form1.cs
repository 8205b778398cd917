/*
 * Holds the main window's shared state and builds its controls. The constructor binds dAddNode,
 * builds the controls, attaches the page-list sorter and marks bExplore idle, in that order, and
 * Form1_Load then binds the settings to regMan and loads them. bExplore_Click creates TopKeyWord
 * and ot. ot_TopStepped fills TopKeyWord, and ot_Finished reads it and ot, fills lvPages and may
 * start grt. grt_Finish writes the ranks into the COL_PAGERANK cells.
 */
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
		/// <summary>
		/// Top keywords in arrival order, replaced by a new list at each crawl start. ot_Finished
		/// reads it from the front to build the META line, so this order decides which keywords fit
		/// in the 200-character limit.
		/// </summary>
		private ArrayList TopKeyWord=null;
		private RegManager regMan = null;
		/// <summary>
		/// Subkey under which regMan stores every setting. Changing it makes the form start from
		/// the defaults, because Load then reads under the new path only.
		/// </summary>
		private string REG_PATH = @"DalvaRio\Keyword Crawler";
		/// <summary>
		/// Column indices used to address cells of the page list; they must be kept in step with
		/// the order of its columns.
		/// </summary>
		public const int COL_DENSITY = 2;
		/// <summary>
		/// Index of the rank cell in each lvPages row. ot_Finished creates it empty, grt_Finish
		/// writes it, and bGenSiteMap_Click reads it, where empty text means no rank.
		/// </summary>
		public const int COL_PAGERANK = 4;
		public const string WUM_KEY = "kwc";
		/// <summary>
		/// Passed with WUM_KEY to WebUpdateManager in bCheckUpdate_Click, and equal to the version
		/// shown on the About tab.
		/// </summary>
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
		private System.Windows.Forms.Button bCheckUpdate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region form intern attributes
		/// <summary>
		/// Bound to AddNode in the constructor. ot_KeyWordTreeView passes it to tv.BeginInvoke, so
		/// each node is added on the thread that owns tv.
		/// </summary>
		private Form1.delAddNode dAddNode;
		/// <summary>
		/// The current crawl, replaced on each start. After it finishes, ot_Finished still reads
		/// its pages, and whichever of ot_Finished, grt_Finish or grt_Error ends the run calls
		/// Abort on it.
		/// </summary>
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
			// True marks the button idle. bExplore_Click and Form1_Closing cast Tag to bool, so
			// Tag must hold a bool before the first click or close.
			bExplore.Tag = true;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.tabExploration = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabTop = new System.Windows.Forms.TabPage();
			this.pnlKeyword = new System.Windows.Forms.Panel();
			this.rtb = new System.Windows.Forms.RichTextBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.tv = new System.Windows.Forms.TreeView();
			this.tabDetails = new System.Windows.Forms.TabPage();
			this.lvPages = new System.Windows.Forms.ListView();
			this.chPage = new System.Windows.Forms.ColumnHeader();
			this.chBack = new System.Windows.Forms.ColumnHeader();
			this.chDens = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.chRank = new System.Windows.Forms.ColumnHeader();
			this.popupPages = new System.Windows.Forms.ContextMenu();
			this.miViewDetail = new System.Windows.Forms.MenuItem();
			this.panel3 = new System.Windows.Forms.Panel();
			this.chkViewTitle = new System.Windows.Forms.CheckBox();
			this.bAdvanced = new System.Windows.Forms.Button();
			this.tabBacklink = new System.Windows.Forms.TabPage();
			this.tvBacklink = new System.Windows.Forms.TreeView();
			this.tabBroken = new System.Windows.Forms.TabPage();
			this.tvBroken = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.tbUrl = new System.Windows.Forms.TextBox();
			this.bExplore = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.udDisplay = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.udMinChar = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.udMinIt = new System.Windows.Forms.NumericUpDown();
			this.chkOnlyOne = new System.Windows.Forms.CheckBox();
			this.chkStay = new System.Windows.Forms.CheckBox();
			this.chkPageRank = new System.Windows.Forms.CheckBox();
			this.tabSiteMap = new System.Windows.Forms.TabPage();
			this.rtbSiteMap = new System.Windows.Forms.RichTextBox();
			this.pnlSiteMap = new System.Windows.Forms.Panel();
			this.label13 = new System.Windows.Forms.Label();
			this.cmbChange = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.udPriority = new System.Windows.Forms.NumericUpDown();
			this.chkUsePageRank = new System.Windows.Forms.CheckBox();
			this.bGenSiteMap = new System.Windows.Forms.Button();
			this.bSaveSiteMap = new System.Windows.Forms.Button();
			this.tabSettings = new System.Windows.Forms.TabPage();
			this.label15 = new System.Windows.Forms.Label();
			this.udDelay = new System.Windows.Forms.NumericUpDown();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkProxy = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtProxy = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtProxyPort = new System.Windows.Forms.TextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.uclbKeywords2 = new ucListBoxEx();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.uclbPages2 = new ucListBoxEx();
			this.tabAbout = new System.Windows.Forms.TabPage();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label8 = new System.Windows.Forms.Label();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.bCheckUpdate = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.lblState = new System.Windows.Forms.Label();
			this.imagesTab = new System.Windows.Forms.ImageList(this.components);
			this.imagesFR = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabExploration.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabTop.SuspendLayout();
			this.pnlKeyword.SuspendLayout();
			this.tabDetails.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tabBacklink.SuspendLayout();
			this.tabBroken.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udDisplay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinChar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinIt)).BeginInit();
			this.tabSiteMap.SuspendLayout();
			this.pnlSiteMap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udPriority)).BeginInit();
			this.tabSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udDelay)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabAbout.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabExploration
			// 
			this.tabExploration.Controls.Add(this.tabPage1);
			this.tabExploration.Controls.Add(this.tabSiteMap);
			this.tabExploration.Controls.Add(this.tabSettings);
			this.tabExploration.Controls.Add(this.tabAbout);
			this.tabExploration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabExploration.Location = new System.Drawing.Point(0, 0);
			this.tabExploration.Name = "tabExploration";
			this.tabExploration.SelectedIndex = 0;
			this.tabExploration.Size = new System.Drawing.Size(784, 537);
			this.tabExploration.TabIndex = 0;
			this.tabExploration.SelectedIndexChanged += new System.EventHandler(this.tabExploration_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.tabControl2);
			this.tabPage1.Controls.Add(this.panel1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(776, 511);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Exploration";
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabTop);
			this.tabControl2.Controls.Add(this.tabDetails);
			this.tabControl2.Controls.Add(this.tabBacklink);
			this.tabControl2.Controls.Add(this.tabBroken);
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Location = new System.Drawing.Point(0, 88);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(776, 423);
			this.tabControl2.TabIndex = 1;
			this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
			// 
			// tabTop
			// 
			this.tabTop.Controls.Add(this.pnlKeyword);
			this.tabTop.ImageIndex = 0;
			this.tabTop.Location = new System.Drawing.Point(4, 23);
			this.tabTop.Name = "tabTop";
			this.tabTop.Size = new System.Drawing.Size(768, 396);
			this.tabTop.TabIndex = 0;
			this.tabTop.Text = "Keywords";
			// 
			// pnlKeyword
			// 
			this.pnlKeyword.Controls.Add(this.rtb);
			this.pnlKeyword.Controls.Add(this.splitter2);
			this.pnlKeyword.Controls.Add(this.tv);
			this.pnlKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlKeyword.Location = new System.Drawing.Point(0, 0);
			this.pnlKeyword.Name = "pnlKeyword";
			this.pnlKeyword.Size = new System.Drawing.Size(768, 396);
			this.pnlKeyword.TabIndex = 0;
			// 
			// rtb
			// 
			this.rtb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtb.Location = new System.Drawing.Point(243, 0);
			this.rtb.Name = "rtb";
			this.rtb.Size = new System.Drawing.Size(525, 396);
			this.rtb.TabIndex = 2;
			this.rtb.Text = "";
			this.rtb.TextChanged += new System.EventHandler(this.rtb_TextChanged);
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(240, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 396);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// tv
			// 
			this.tv.Dock = System.Windows.Forms.DockStyle.Left;
			this.tv.ImageIndex = -1;
			this.tv.Location = new System.Drawing.Point(0, 0);
			this.tv.Name = "tv";
			this.tv.SelectedImageIndex = -1;
			this.tv.Size = new System.Drawing.Size(240, 396);
			this.tv.TabIndex = 0;
			// 
			// tabDetails
			// 
			this.tabDetails.Controls.Add(this.lvPages);
			this.tabDetails.Controls.Add(this.panel3);
			this.tabDetails.ImageIndex = 1;
			this.tabDetails.Location = new System.Drawing.Point(4, 23);
			this.tabDetails.Name = "tabDetails";
			this.tabDetails.Size = new System.Drawing.Size(768, 396);
			this.tabDetails.TabIndex = 1;
			this.tabDetails.Text = "Pages";
			// 
			// lvPages
			// 
			this.lvPages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.chPage,
																					  this.chBack,
																					  this.chDens,
																					  this.chType,
																					  this.chRank});
			this.lvPages.ContextMenu = this.popupPages;
			this.lvPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPages.FullRowSelect = true;
			this.lvPages.HideSelection = false;
			this.lvPages.Location = new System.Drawing.Point(0, 0);
			this.lvPages.MultiSelect = false;
			this.lvPages.Name = "lvPages";
			this.lvPages.Size = new System.Drawing.Size(768, 364);
			this.lvPages.TabIndex = 0;
			this.lvPages.View = System.Windows.Forms.View.Details;
			this.lvPages.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPages_ColumnClick);
			this.lvPages.SelectedIndexChanged += new System.EventHandler(this.lvPages_SelectedIndexChanged);
			// 
			// chPage
			// 
			this.chPage.Text = "Page";
			this.chPage.Width = 340;
			// 
			// chBack
			// 
			this.chBack.Text = "Backlinks";
			this.chBack.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBack.Width = 80;
			// 
			// chDens
			// 
			this.chDens.Text = "Density";
			this.chDens.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chDens.Width = 80;
			// 
			// chType
			// 
			this.chType.Text = "Type";
			this.chType.Width = 160;
			// 
			// chRank
			// 
			this.chRank.Text = "Rank";
			this.chRank.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chRank.Width = 80;
			// 
			// popupPages
			// 
			this.popupPages.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miViewDetail});
			this.popupPages.Popup += new System.EventHandler(this.popupPages_Popup);
			// 
			// miViewDetail
			// 
			this.miViewDetail.Index = 0;
			this.miViewDetail.Text = "View detail";
			this.miViewDetail.Click += new System.EventHandler(this.miViewDetail_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.chkViewTitle);
			this.panel3.Controls.Add(this.bAdvanced);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 364);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(768, 32);
			this.panel3.TabIndex = 1;
			// 
			// chkViewTitle
			// 
			this.chkViewTitle.Location = new System.Drawing.Point(8, 6);
			this.chkViewTitle.Name = "chkViewTitle";
			this.chkViewTitle.Size = new System.Drawing.Size(240, 20);
			this.chkViewTitle.TabIndex = 0;
			this.chkViewTitle.Text = "View titles instead of pages";
			this.chkViewTitle.CheckedChanged += new System.EventHandler(this.chkViewTitle_CheckedChanged);
			// 
			// bAdvanced
			// 
			this.bAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAdvanced.Enabled = false;
			this.bAdvanced.Location = new System.Drawing.Point(672, 4);
			this.bAdvanced.Name = "bAdvanced";
			this.bAdvanced.Size = new System.Drawing.Size(88, 24);
			this.bAdvanced.TabIndex = 1;
			this.bAdvanced.Text = "Detail...";
			this.toolTip1.SetToolTip(this.bAdvanced, "Show the content, metas and headers of the selected page");
			this.bAdvanced.Click += new System.EventHandler(this.miViewDetail_Click);
			// 
			// tabBacklink
			// 
			this.tabBacklink.Controls.Add(this.tvBacklink);
			this.tabBacklink.ImageIndex = 2;
			this.tabBacklink.Location = new System.Drawing.Point(4, 23);
			this.tabBacklink.Name = "tabBacklink";
			this.tabBacklink.Size = new System.Drawing.Size(768, 396);
			this.tabBacklink.TabIndex = 2;
			this.tabBacklink.Text = "Backlinks";
			// 
			// tvBacklink
			// 
			this.tvBacklink.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvBacklink.ImageIndex = -1;
			this.tvBacklink.Location = new System.Drawing.Point(0, 0);
			this.tvBacklink.Name = "tvBacklink";
			this.tvBacklink.SelectedImageIndex = -1;
			this.tvBacklink.Size = new System.Drawing.Size(768, 396);
			this.tvBacklink.TabIndex = 0;
			// 
			// tabBroken
			// 
			this.tabBroken.Controls.Add(this.tvBroken);
			this.tabBroken.ImageIndex = 3;
			this.tabBroken.Location = new System.Drawing.Point(4, 23);
			this.tabBroken.Name = "tabBroken";
			this.tabBroken.Size = new System.Drawing.Size(768, 396);
			this.tabBroken.TabIndex = 3;
			this.tabBroken.Text = "Broken links";
			// 
			// tvBroken
			// 
			this.tvBroken.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvBroken.ImageIndex = -1;
			this.tvBroken.Location = new System.Drawing.Point(0, 0);
			this.tvBroken.Name = "tvBroken";
			this.tvBroken.SelectedImageIndex = -1;
			this.tvBroken.Size = new System.Drawing.Size(768, 396);
			this.tvBroken.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.tbUrl);
			this.panel1.Controls.Add(this.bExplore);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.udDisplay);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.udMinChar);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.udMinIt);
			this.panel1.Controls.Add(this.chkOnlyOne);
			this.panel1.Controls.Add(this.chkStay);
			this.panel1.Controls.Add(this.chkPageRank);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(776, 88);
			this.panel1.TabIndex = 0;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "URL:";
			// 
			// tbUrl
			// 
			this.tbUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUrl.Location = new System.Drawing.Point(48, 8);
			this.tbUrl.Name = "tbUrl";
			this.tbUrl.Size = new System.Drawing.Size(608, 20);
			this.tbUrl.TabIndex = 1;
			this.tbUrl.Text = "";
			this.toolTip1.SetToolTip(this.tbUrl, "Address of the first page to explore");
			// 
			// bExplore
			// 
			this.bExplore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bExplore.Location = new System.Drawing.Point(664, 6);
			this.bExplore.Name = "bExplore";
			this.bExplore.Size = new System.Drawing.Size(104, 24);
			this.bExplore.TabIndex = 2;
			this.bExplore.Text = "Explore";
			this.bExplore.Click += new System.EventHandler(this.bExplore_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 39);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Keywords to display:";
			// 
			// udDisplay
			// 
			this.udDisplay.Location = new System.Drawing.Point(120, 36);
			this.udDisplay.Maximum = new System.Decimal(new int[] {
																	  1000,
																	  0,
																	  0,
																	  0});
			this.udDisplay.Minimum = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.udDisplay.Name = "udDisplay";
			this.udDisplay.Size = new System.Drawing.Size(56, 20);
			this.udDisplay.TabIndex = 4;
			this.toolTip1.SetToolTip(this.udDisplay, "Number of keywords listed in the top");
			this.udDisplay.Value = new System.Decimal(new int[] {
																	50,
																	0,
																	0,
																	0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(200, 39);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "Min. word length:";
			// 
			// udMinChar
			// 
			this.udMinChar.Location = new System.Drawing.Point(304, 36);
			this.udMinChar.Maximum = new System.Decimal(new int[] {
																	  50,
																	  0,
																	  0,
																	  0});
			this.udMinChar.Minimum = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.udMinChar.Name = "udMinChar";
			this.udMinChar.Size = new System.Drawing.Size(48, 20);
			this.udMinChar.TabIndex = 6;
			this.toolTip1.SetToolTip(this.udMinChar, "Shorter words are not counted");
			this.udMinChar.Value = new System.Decimal(new int[] {
																	4,
																	0,
																	0,
																	0});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(376, 39);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(104, 16);
			this.label5.TabIndex = 7;
			this.label5.Text = "Min. occurrences:";
			// 
			// udMinIt
			// 
			this.udMinIt.Location = new System.Drawing.Point(480, 36);
			this.udMinIt.Maximum = new System.Decimal(new int[] {
																	1000,
																	0,
																	0,
																	0});
			this.udMinIt.Minimum = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.udMinIt.Name = "udMinIt";
			this.udMinIt.Size = new System.Drawing.Size(56, 20);
			this.udMinIt.TabIndex = 8;
			this.toolTip1.SetToolTip(this.udMinIt, "Words found fewer times are not listed");
			this.udMinIt.Value = new System.Decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			// 
			// chkOnlyOne
			// 
			this.chkOnlyOne.Location = new System.Drawing.Point(8, 62);
			this.chkOnlyOne.Name = "chkOnlyOne";
			this.chkOnlyOne.Size = new System.Drawing.Size(168, 20);
			this.chkOnlyOne.TabIndex = 9;
			this.chkOnlyOne.Text = "Visit only one page";
			// 
			// chkStay
			// 
			this.chkStay.Location = new System.Drawing.Point(200, 62);
			this.chkStay.Name = "chkStay";
			this.chkStay.Size = new System.Drawing.Size(168, 20);
			this.chkStay.TabIndex = 10;
			this.chkStay.Text = "Stay in the same folder";
			this.toolTip1.SetToolTip(this.chkStay, "Follow only the links below the folder of the first page");
			// 
			// chkPageRank
			// 
			this.chkPageRank.Location = new System.Drawing.Point(376, 62);
			this.chkPageRank.Name = "chkPageRank";
			this.chkPageRank.Size = new System.Drawing.Size(160, 20);
			this.chkPageRank.TabIndex = 11;
			this.chkPageRank.Text = "Get page rank";
			// 
			// tabSiteMap
			// 
			this.tabSiteMap.Controls.Add(this.rtbSiteMap);
			this.tabSiteMap.Controls.Add(this.pnlSiteMap);
			this.tabSiteMap.Location = new System.Drawing.Point(4, 22);
			this.tabSiteMap.Name = "tabSiteMap";
			this.tabSiteMap.Size = new System.Drawing.Size(776, 511);
			this.tabSiteMap.TabIndex = 1;
			this.tabSiteMap.Text = "Site map";
			// 
			// rtbSiteMap
			// 
			this.rtbSiteMap.DetectUrls = false;
			this.rtbSiteMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbSiteMap.Location = new System.Drawing.Point(0, 72);
			this.rtbSiteMap.Name = "rtbSiteMap";
			this.rtbSiteMap.Size = new System.Drawing.Size(776, 439);
			this.rtbSiteMap.TabIndex = 1;
			this.rtbSiteMap.Text = "";
			this.rtbSiteMap.WordWrap = false;
			// 
			// pnlSiteMap
			// 
			this.pnlSiteMap.Controls.Add(this.label13);
			this.pnlSiteMap.Controls.Add(this.cmbChange);
			this.pnlSiteMap.Controls.Add(this.label14);
			this.pnlSiteMap.Controls.Add(this.udPriority);
			this.pnlSiteMap.Controls.Add(this.chkUsePageRank);
			this.pnlSiteMap.Controls.Add(this.bGenSiteMap);
			this.pnlSiteMap.Controls.Add(this.bSaveSiteMap);
			this.pnlSiteMap.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSiteMap.Location = new System.Drawing.Point(0, 0);
			this.pnlSiteMap.Name = "pnlSiteMap";
			this.pnlSiteMap.Size = new System.Drawing.Size(776, 72);
			this.pnlSiteMap.TabIndex = 0;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 11);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(104, 16);
			this.label13.TabIndex = 0;
			this.label13.Text = "Change frequency:";
			// 
			// cmbChange
			// 
			this.cmbChange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbChange.Items.AddRange(new object[] {
														   "always",
														   "hourly",
														   "daily",
														   "weekly",
														   "monthly",
														   "yearly",
														   "never"});
			this.cmbChange.Location = new System.Drawing.Point(112, 8);
			this.cmbChange.Name = "cmbChange";
			this.cmbChange.Size = new System.Drawing.Size(96, 21);
			this.cmbChange.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cmbChange, "How often the pages are likely to change");
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(232, 11);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(104, 16);
			this.label14.TabIndex = 2;
			this.label14.Text = "Priority (0 to 10):";
			// 
			// udPriority
			// 
			this.udPriority.Location = new System.Drawing.Point(336, 8);
			this.udPriority.Maximum = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.udPriority.Name = "udPriority";
			this.udPriority.Size = new System.Drawing.Size(48, 20);
			this.udPriority.TabIndex = 3;
			this.toolTip1.SetToolTip(this.udPriority, "Priority of every page, in tenths");
			this.udPriority.Value = new System.Decimal(new int[] {
																	 5,
																	 0,
																	 0,
																	 0});
			// 
			// chkUsePageRank
			// 
			this.chkUsePageRank.Location = new System.Drawing.Point(408, 8);
			this.chkUsePageRank.Name = "chkUsePageRank";
			this.chkUsePageRank.Size = new System.Drawing.Size(160, 20);
			this.chkUsePageRank.TabIndex = 4;
			this.chkUsePageRank.Text = "Use page rank";
			this.toolTip1.SetToolTip(this.chkUsePageRank, "Compute the priority from the page rank when it is known");
			// 
			// bGenSiteMap
			// 
			this.bGenSiteMap.Location = new System.Drawing.Point(8, 40);
			this.bGenSiteMap.Name = "bGenSiteMap";
			this.bGenSiteMap.Size = new System.Drawing.Size(88, 24);
			this.bGenSiteMap.TabIndex = 5;
			this.bGenSiteMap.Text = "Generate";
			this.bGenSiteMap.Click += new System.EventHandler(this.bGenSiteMap_Click);
			// 
			// bSaveSiteMap
			// 
			this.bSaveSiteMap.Location = new System.Drawing.Point(104, 40);
			this.bSaveSiteMap.Name = "bSaveSiteMap";
			this.bSaveSiteMap.Size = new System.Drawing.Size(88, 24);
			this.bSaveSiteMap.TabIndex = 6;
			this.bSaveSiteMap.Text = "Save...";
			this.bSaveSiteMap.Click += new System.EventHandler(this.bSaveSiteMap_Click);
			// 
			// tabSettings
			// 
			this.tabSettings.Controls.Add(this.label15);
			this.tabSettings.Controls.Add(this.udDelay);
			this.tabSettings.Controls.Add(this.tabControl1);
			this.tabSettings.DockPadding.Bottom = 8;
			this.tabSettings.DockPadding.Left = 8;
			this.tabSettings.DockPadding.Right = 8;
			this.tabSettings.DockPadding.Top = 40;
			this.tabSettings.Location = new System.Drawing.Point(4, 22);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Size = new System.Drawing.Size(776, 511);
			this.tabSettings.TabIndex = 2;
			this.tabSettings.Text = "Settings";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 11);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(200, 16);
			this.label15.TabIndex = 0;
			this.label15.Text = "Delay between pages (seconds):";
			// 
			// udDelay
			// 
			this.udDelay.DecimalPlaces = 1;
			this.udDelay.Increment = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  65536});
			this.udDelay.Location = new System.Drawing.Point(208, 8);
			this.udDelay.Maximum = new System.Decimal(new int[] {
																	60,
																	0,
																	0,
																	0});
			this.udDelay.Name = "udDelay";
			this.udDelay.Size = new System.Drawing.Size(56, 20);
			this.udDelay.TabIndex = 1;
			this.toolTip1.SetToolTip(this.udDelay, "Pause between two downloaded pages (at least 0.5 second)");
			this.udDelay.Value = new System.Decimal(new int[] {
																  5,
																  0,
																  0,
																  65536});
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(8, 40);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(760, 463);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.chkProxy);
			this.tabPage2.Controls.Add(this.label10);
			this.tabPage2.Controls.Add(this.txtProxy);
			this.tabPage2.Controls.Add(this.label1);
			this.tabPage2.Controls.Add(this.txtProxyPort);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(752, 437);
			this.tabPage2.TabIndex = 0;
			this.tabPage2.Text = "Proxy";
			this.tabPage2.Click += new System.EventHandler(this.tabPage2_Click);
			// 
			// chkProxy
			// 
			this.chkProxy.Location = new System.Drawing.Point(8, 8);
			this.chkProxy.Name = "chkProxy";
			this.chkProxy.Size = new System.Drawing.Size(160, 20);
			this.chkProxy.TabIndex = 0;
			this.chkProxy.Text = "Use a proxy";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 43);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 16);
			this.label10.TabIndex = 1;
			this.label10.Text = "Address:";
			// 
			// txtProxy
			// 
			this.txtProxy.Location = new System.Drawing.Point(64, 40);
			this.txtProxy.Name = "txtProxy";
			this.txtProxy.Size = new System.Drawing.Size(240, 20);
			this.txtProxy.TabIndex = 2;
			this.txtProxy.Text = "";
			this.toolTip1.SetToolTip(this.txtProxy, "Host name or IP address of the proxy");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(320, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Port:";
			// 
			// txtProxyPort
			// 
			this.txtProxyPort.Location = new System.Drawing.Point(352, 40);
			this.txtProxyPort.MaxLength = 5;
			this.txtProxyPort.Name = "txtProxyPort";
			this.txtProxyPort.Size = new System.Drawing.Size(56, 20);
			this.txtProxyPort.TabIndex = 4;
			this.txtProxyPort.Text = "";
			this.txtProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtProxyPort_KeyPress);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.uclbKeywords2);
			this.tabPage3.DockPadding.All = 8;
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(752, 437);
			this.tabPage3.TabIndex = 1;
			this.tabPage3.Text = "Keywords to exclude";
			// 
			// uclbKeywords2
			// 
			this.uclbKeywords2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uclbKeywords2.Location = new System.Drawing.Point(8, 8);
			this.uclbKeywords2.Name = "uclbKeywords2";
			this.uclbKeywords2.Size = new System.Drawing.Size(736, 421);
			this.uclbKeywords2.TabIndex = 0;
			this.toolTip1.SetToolTip(this.uclbKeywords2, "Words that are never counted as keywords");
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.uclbPages2);
			this.tabPage4.DockPadding.All = 8;
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(752, 437);
			this.tabPage4.TabIndex = 2;
			this.tabPage4.Text = "Pages to exclude";
			this.tabPage4.Click += new System.EventHandler(this.tabPage4_Click);
			// 
			// uclbPages2
			// 
			this.uclbPages2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uclbPages2.Location = new System.Drawing.Point(8, 8);
			this.uclbPages2.Name = "uclbPages2";
			this.uclbPages2.Size = new System.Drawing.Size(736, 421);
			this.uclbPages2.TabIndex = 0;
			this.toolTip1.SetToolTip(this.uclbPages2, "Pages that are never visited");
			// 
			// tabAbout
			// 
			this.tabAbout.BackColor = System.Drawing.Color.White;
			this.tabAbout.Controls.Add(this.pictureBox1);
			this.tabAbout.Controls.Add(this.lblTitle);
			this.tabAbout.Controls.Add(this.label9);
			this.tabAbout.Controls.Add(this.label11);
			this.tabAbout.Controls.Add(this.label12);
			this.tabAbout.Controls.Add(this.label7);
			this.tabAbout.Controls.Add(this.linkLabel1);
			this.tabAbout.Controls.Add(this.label8);
			this.tabAbout.Controls.Add(this.linkLabel2);
			this.tabAbout.Controls.Add(this.bCheckUpdate);
			this.tabAbout.Location = new System.Drawing.Point(4, 22);
			this.tabAbout.Name = "tabAbout";
			this.tabAbout.Size = new System.Drawing.Size(776, 511);
			this.tabAbout.TabIndex = 3;
			this.tabAbout.Text = "About";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(80, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(400, 24);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "Keyword Crawler";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(80, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(400, 16);
			this.label9.TabIndex = 2;
			this.label9.Text = "Version 1.1";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(80, 72);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(400, 16);
			this.label11.TabIndex = 3;
			this.label11.Text = "Copyright (C) DalvaRio. All rights reserved.";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(80, 104);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(600, 32);
			this.label12.TabIndex = 4;
			this.label12.Text = "Keyword Crawler explores a web site, counts the keywords of its pages, lists their backlinks and broken links, and writes a site map.";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(80, 147);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 5;
			this.label7.Text = "Web site:";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(160, 147);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(320, 16);
			this.linkLabel1.TabIndex = 6;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "http://www.crawler-vendor.example";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(80, 171);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.TabIndex = 7;
			this.label8.Text = "Product page:";
			// 
			// linkLabel2
			// 
			this.linkLabel2.Location = new System.Drawing.Point(160, 171);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(320, 16);
			this.linkLabel2.TabIndex = 8;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "http://www.crawler-vendor.example/keywordcrawler";
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// bCheckUpdate
			// 
			this.bCheckUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.bCheckUpdate.Location = new System.Drawing.Point(80, 200);
			this.bCheckUpdate.Name = "bCheckUpdate";
			this.bCheckUpdate.Size = new System.Drawing.Size(128, 24);
			this.bCheckUpdate.TabIndex = 9;
			this.bCheckUpdate.Text = "Check for update";
			this.bCheckUpdate.Click += new System.EventHandler(this.bCheckUpdate_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.lblState);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 537);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(784, 24);
			this.panel2.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 4);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "Status:";
			// 
			// lblState
			// 
			this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblState.Location = new System.Drawing.Point(56, 4);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(720, 16);
			this.lblState.TabIndex = 1;
			this.lblState.Text = "Ready";
			// 
			// imagesTab
			// 
			this.imagesTab.ImageSize = new System.Drawing.Size(16, 16);
			this.imagesTab.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesTab.Images.Add(((System.Drawing.Image)(resources.GetObject("imagesTab.Image0"))));
			this.imagesTab.Images.Add(((System.Drawing.Image)(resources.GetObject("imagesTab.Image1"))));
			this.imagesTab.Images.Add(((System.Drawing.Image)(resources.GetObject("imagesTab.Image2"))));
			this.imagesTab.Images.Add(((System.Drawing.Image)(resources.GetObject("imagesTab.Image3"))));
			// 
			// imagesFR
			// 
			this.imagesFR.ImageSize = new System.Drawing.Size(16, 16);
			this.imagesFR.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.tabExploration);
			this.Controls.Add(this.panel2);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "Form1";
			this.Text = "Keyword Crawler";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.tabExploration.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabTop.ResumeLayout(false);
			this.pnlKeyword.ResumeLayout(false);
			this.tabDetails.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tabBacklink.ResumeLayout(false);
			this.tabBroken.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udDisplay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinChar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udMinIt)).EndInit();
			this.tabSiteMap.ResumeLayout(false);
			this.pnlSiteMap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udPriority)).EndInit();
			this.tabSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udDelay)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabAbout.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private int visitedPages = 0;
		/// <summary>
		/// Page under the mouse when popupPages last opened, or null if there was none.
		/// miViewDetail_Click uses it only when the menu item raised the click.
		/// </summary>
		WebPage LastWP = null;

		#region delegates
		/// <summary>
		/// Rank thread, null until ot_Finished starts one when ranks are requested. It is stopped
		/// before a new crawl and on closing, and bGenSiteMap_Click declines while it is Running.
		/// </summary>
		private GoogleRankerThread grt = null;
		private ucListBoxEx uclbPages2;
		private ucListBoxEx uclbKeywords2;
		private System.Windows.Forms.Button bAdvanced;
		#endregion

	}
}
