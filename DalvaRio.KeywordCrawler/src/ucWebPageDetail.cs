/*
 * Displays one WebPage in four titled TogglePanels stacked in a scrolling container: meta tags,
 * response headers, raw HTML and parsed text. AssignWebPage must run first. It fills the two
 * read-only text boxes, rebuilds the meta elements as tag text (http-equiv first, then name, then
 * the rest) and joins the headers one per line. It then sizes the Metas and Headers panels to the
 * measured text, calls Toggle on all four panels and sets Loaded. ReassignMetaHeaderHeight redoes
 * only the text build and sizing from the stored page, and does nothing before AssignWebPage has
 * run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DalvaRio.CommonControls;
using DalvaRio.Net;

namespace DalvaRio.KeywordCrawler
{
	public class ucWebPageDetail : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel Spacer0;
		private System.Windows.Forms.Panel Contener;
		private DalvaRio.CommonControls.TogglePanel pnlContent;
		private System.Windows.Forms.Panel Spacer1;
		private DalvaRio.CommonControls.TogglePanel pnlMetas;
		private System.Windows.Forms.Panel Spacer2;
		private DalvaRio.CommonControls.TogglePanel pnlParsedContent;
		private System.Windows.Forms.Panel Spacer3;
		private DalvaRio.CommonControls.TogglePanel pnlHeaders;
		private System.Windows.Forms.RichTextBox rtbParsed;
		private System.Windows.Forms.RichTextBox rtbHtml;
		private WebPage wp;
		private System.Windows.Forms.Label lblMeta;
		private System.Windows.Forms.PictureBox title;
		private System.Windows.Forms.Label lblHeaders;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only at the end of AssignWebPage; until then wp is unset and
		/// ReassignMetaHeaderHeight returns without doing anything.
		/// </summary>
		private bool Loaded = false;
		
		#region Constructor / Destructor

		public ucWebPageDetail()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}		
		#endregion

		#region Methods

		public void AssignWebPage(WebPage wp)
		{
			this.wp = wp;
			this.rtbHtml.Text = wp.Content;
			this.rtbParsed.Text = wp.ParsedContent;
			string m1 = "";
			foreach (MetaElement m in wp.Metas)
			{
				// Example: attributes http-equiv=refresh and content=5 give <META
				// http-equiv="refresh" content="5" >, with the keyed attribute written first. An
				// element holding both http-equiv and name is written here and again in the name
				// pass.
				if (m.Valid && m.Attributes.ContainsKey("http-equiv"))
				{
					m1 += "<META http-equiv=\"" + m.Attributes["http-equiv"].ToString() + "\" ";
					foreach (string ma in m.Attributes.Keys)
					{
						if (ma != "http-equiv")
							m1 += ma + "=\"" + m.Attributes[ma].ToString() + "\" ";
					}
					m1 += ">\n";
				}
			}
			foreach (MetaElement m in wp.Metas)
			{
				if (m.Valid && m.Attributes.ContainsKey("name"))
				{
					m1 += "<META name=\"" + m.Attributes["name"].ToString() + "\" ";
					foreach (string ma in m.Attributes.Keys)
					{
						if (ma != "name")
							m1 += ma + "=\"" + m.Attributes[ma].ToString() + "\" ";				
					}
					m1 += ">\n";
				}				
			}
			foreach (MetaElement m in wp.Metas)
			{
				// Catches valid elements with neither key, writing all their attributes in the
				// order Keys yields them.
				if (m.Valid && !m.Attributes.ContainsKey("name") && !m.Attributes.ContainsKey("http-equiv"))
				{
					m1 += "<META ";
					foreach (string ma in m.Attributes.Keys)
						m1 += ma + "=\"" + m.Attributes[ma].ToString() + "\" ";
					m1 += ">\n";
				}
			}
			// Dropping the trailing newline keeps the measurement from counting an empty last
			// line.
			m1 = m1.TrimEnd('\n');
			string h1 = "";
			foreach (string h in wp.Headers)
			{
				h1 += h + "\n";
			}
			h1 = h1.TrimEnd('\n');
			// The small bitmap exists only to supply a Graphics for MeasureString, which wraps at
			// the label width; the height is rounded up.
			Bitmap bm = new Bitmap(lblMeta.Width, 10);
			Graphics g = Graphics.FromImage(bm);
			int yMeta = (int)Math.Ceiling(g.MeasureString(m1, lblMeta.Font, lblMeta.Width, StringFormat.GenericDefault).Height);
			int yHeaders = (int)Math.Ceiling(g.MeasureString(h1, lblHeaders.Font, lblHeaders.Width, StringFormat.GenericDefault).Height);
			g.Dispose();
			bm.Dispose();
			// The label is anchored 24 pixels below the panel top and 4 above its bottom, so a
			// panel of text height plus 30 leaves it 2 pixels taller than the text. For example, a
			// measured height of 45.3 rounds to 46, giving a panel of 76 and a label of 48.
			this.pnlMetas.Height = yMeta + 30;
			this.pnlHeaders.Height = yHeaders + 30;
			this.lblMeta.Text = m1;
			this.lblHeaders.Text = h1;
			this.pnlMetas.Toggle();
			this.pnlHeaders.Toggle();
			this.pnlContent.Toggle();
			this.pnlParsedContent.Toggle();
			this.Loaded = true;
		}

		/// <summary>
		/// Repeats AssignWebPage's text build and measurement against the current label widths and
		/// resets the two panel heights, leaving the label text as it is.
		/// </summary>
		private void ReassignMetaHeaderHeight()
		{
			if (this.Loaded)
			{
				string m1 = "";
				foreach (MetaElement m in wp.Metas)
				{
					if (m.Valid && m.Attributes.ContainsKey("http-equiv"))
					{
						m1 += "<META http-equiv=\"" + m.Attributes["http-equiv"].ToString() + "\" ";
						foreach (string ma in m.Attributes.Keys)
						{
							if (ma != "http-equiv")
								m1 += ma + "=\"" + m.Attributes[ma].ToString() + "\" ";
						}
						m1 += ">\n";
					}
				}
				foreach (MetaElement m in wp.Metas)
				{
					if (m.Valid && m.Attributes.ContainsKey("name"))
					{
						m1 += "<META name=\"" + m.Attributes["name"].ToString() + "\" ";
						foreach (string ma in m.Attributes.Keys)
						{
							if (ma != "name")
								m1 += ma + "=\"" + m.Attributes[ma].ToString() + "\" ";				
						}
						m1 += ">\n";
					}				
				}
				foreach (MetaElement m in wp.Metas)
				{
					if (m.Valid && !m.Attributes.ContainsKey("name") && !m.Attributes.ContainsKey("http-equiv"))
					{
						m1 += "<META ";
						foreach (string ma in m.Attributes.Keys)
							m1 += ma + "=\"" + m.Attributes[ma].ToString() + "\" ";
						m1 += ">\n";
					}
				}
				m1 = m1.TrimEnd('\n');
				string h1 = "";
				foreach (string h in wp.Headers)
				{
					h1 += h + "\n";
				}
				h1 = h1.TrimEnd('\n');
				Bitmap bm = new Bitmap(lblMeta.Width, 10);
				Graphics g = Graphics.FromImage(bm);
				int yMeta = (int)Math.Ceiling(g.MeasureString(m1, lblMeta.Font, lblMeta.Width, StringFormat.GenericDefault).Height);
				int yHeaders = (int)Math.Ceiling(g.MeasureString(h1, lblHeaders.Font, lblHeaders.Width, StringFormat.GenericDefault).Height);
				g.Dispose();
				bm.Dispose();
				this.pnlMetas.Height = yMeta + 30;
				this.pnlHeaders.Height = yHeaders + 30;
			}
		}
		#endregion

		#region Windows.Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Controls docked to the top that are added later sit higher. Inside Contener the order
		/// from top to bottom is therefore Metas, Headers, Html Content and Parsed Content, with an
		/// 8-pixel spacer between each. Spacer0 holds the title image above Contener.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ucWebPageDetail));
			this.Contener = new System.Windows.Forms.Panel();
			this.pnlParsedContent = new TogglePanel();
			this.rtbParsed = new System.Windows.Forms.RichTextBox();
			this.Spacer2 = new System.Windows.Forms.Panel();
			this.pnlContent = new TogglePanel();
			this.rtbHtml = new System.Windows.Forms.RichTextBox();
			this.Spacer1 = new System.Windows.Forms.Panel();
			this.pnlHeaders = new TogglePanel();
			this.lblHeaders = new System.Windows.Forms.Label();
			this.Spacer3 = new System.Windows.Forms.Panel();
			this.pnlMetas = new TogglePanel();
			this.lblMeta = new System.Windows.Forms.Label();
			this.Spacer0 = new System.Windows.Forms.Panel();
			this.title = new System.Windows.Forms.PictureBox();
			this.Contener.SuspendLayout();
			this.pnlParsedContent.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.pnlHeaders.SuspendLayout();
			this.pnlMetas.SuspendLayout();
			this.Spacer0.SuspendLayout();
			this.SuspendLayout();
			// 
			// Contener
			// 
			this.Contener.AutoScroll = true;
			this.Contener.Controls.Add(this.pnlParsedContent);
			this.Contener.Controls.Add(this.Spacer2);
			this.Contener.Controls.Add(this.pnlContent);
			this.Contener.Controls.Add(this.Spacer1);
			this.Contener.Controls.Add(this.pnlHeaders);
			this.Contener.Controls.Add(this.Spacer3);
			this.Contener.Controls.Add(this.pnlMetas);
			this.Contener.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Contener.Location = new System.Drawing.Point(0, 24);
			this.Contener.Name = "Contener";
			this.Contener.Size = new System.Drawing.Size(400, 288);
			this.Contener.TabIndex = 2;
			this.Contener.Paint += new System.Windows.Forms.PaintEventHandler(this.Contener_Paint);
			// 
			// pnlParsedContent
			// 
			this.pnlParsedContent.BackColor = System.Drawing.Color.White;
			this.pnlParsedContent.Controls.Add(this.rtbParsed);
			this.pnlParsedContent.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlParsedContent.Location = new System.Drawing.Point(0, 440);
			this.pnlParsedContent.Name = "pnlParsedContent";
			this.pnlParsedContent.Open = true;
			this.pnlParsedContent.Size = new System.Drawing.Size(384, 192);
			this.pnlParsedContent.TabIndex = 0;
			this.pnlParsedContent.Title = "Parsed Content";
			this.pnlParsedContent.TitleBackColor = System.Drawing.Color.SteelBlue;
			// 
			// rtbParsed
			// 
			this.rtbParsed.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtbParsed.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbParsed.DetectUrls = false;
			this.rtbParsed.HideSelection = false;
			this.rtbParsed.Location = new System.Drawing.Point(4, 20);
			this.rtbParsed.Name = "rtbParsed";
			this.rtbParsed.ReadOnly = true;
			this.rtbParsed.Size = new System.Drawing.Size(376, 166);
			this.rtbParsed.TabIndex = 0;
			this.rtbParsed.Text = "";
			this.rtbParsed.WordWrap = false;
			// 
			// Spacer2
			// 
			this.Spacer2.Dock = System.Windows.Forms.DockStyle.Top;
			this.Spacer2.Location = new System.Drawing.Point(0, 432);
			this.Spacer2.Name = "Spacer2";
			this.Spacer2.Size = new System.Drawing.Size(384, 8);
			this.Spacer2.TabIndex = 1;
			// 
			// pnlContent
			// 
			this.pnlContent.BackColor = System.Drawing.Color.White;
			this.pnlContent.Controls.Add(this.rtbHtml);
			this.pnlContent.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlContent.Location = new System.Drawing.Point(0, 240);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Open = true;
			this.pnlContent.Size = new System.Drawing.Size(384, 192);
			this.pnlContent.TabIndex = 0;
			this.pnlContent.Title = "Html Content";
			this.pnlContent.TitleBackColor = System.Drawing.Color.SteelBlue;
			this.pnlContent.Resize += new System.EventHandler(this.pnlContent_Resize);
			this.pnlContent.SizeChanged += new System.EventHandler(this.pnlContent_SizeChanged);
			// 
			// rtbHtml
			// 
			this.rtbHtml.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtbHtml.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbHtml.DetectUrls = false;
			this.rtbHtml.HideSelection = false;
			this.rtbHtml.Location = new System.Drawing.Point(4, 20);
			this.rtbHtml.Name = "rtbHtml";
			this.rtbHtml.ReadOnly = true;
			this.rtbHtml.Size = new System.Drawing.Size(376, 166);
			this.rtbHtml.TabIndex = 0;
			this.rtbHtml.Text = "";
			this.rtbHtml.WordWrap = false;
			// 
			// Spacer1
			// 
			this.Spacer1.Dock = System.Windows.Forms.DockStyle.Top;
			this.Spacer1.Location = new System.Drawing.Point(0, 232);
			this.Spacer1.Name = "Spacer1";
			this.Spacer1.Size = new System.Drawing.Size(384, 8);
			this.Spacer1.TabIndex = 1;
			// 
			// pnlHeaders
			// 
			this.pnlHeaders.BackColor = System.Drawing.Color.White;
			this.pnlHeaders.Controls.Add(this.lblHeaders);
			this.pnlHeaders.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlHeaders.Location = new System.Drawing.Point(0, 120);
			this.pnlHeaders.Name = "pnlHeaders";
			this.pnlHeaders.Open = true;
			this.pnlHeaders.Size = new System.Drawing.Size(384, 112);
			this.pnlHeaders.TabIndex = 0;
			this.pnlHeaders.Title = "Headers";
			this.pnlHeaders.TitleBackColor = System.Drawing.Color.SteelBlue;
			// 
			// lblHeaders
			// 
			this.lblHeaders.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lblHeaders.Location = new System.Drawing.Point(8, 24);
			this.lblHeaders.Name = "lblHeaders";
			this.lblHeaders.Size = new System.Drawing.Size(368, 84);
			this.lblHeaders.TabIndex = 0;
			// 
			// Spacer3
			// 
			this.Spacer3.Dock = System.Windows.Forms.DockStyle.Top;
			this.Spacer3.Location = new System.Drawing.Point(0, 112);
			this.Spacer3.Name = "Spacer3";
			this.Spacer3.Size = new System.Drawing.Size(384, 8);
			this.Spacer3.TabIndex = 1;
			// 
			// pnlMetas
			// 
			this.pnlMetas.BackColor = System.Drawing.Color.White;
			this.pnlMetas.Controls.Add(this.lblMeta);
			this.pnlMetas.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlMetas.Location = new System.Drawing.Point(0, 0);
			this.pnlMetas.Name = "pnlMetas";
			this.pnlMetas.Open = true;
			this.pnlMetas.Size = new System.Drawing.Size(384, 112);
			this.pnlMetas.TabIndex = 0;
			this.pnlMetas.Title = "Metas";
			this.pnlMetas.TitleBackColor = System.Drawing.Color.SteelBlue;
			// 
			// lblMeta
			// 
			this.lblMeta.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lblMeta.Location = new System.Drawing.Point(8, 24);
			this.lblMeta.Name = "lblMeta";
			this.lblMeta.Size = new System.Drawing.Size(368, 84);
			this.lblMeta.TabIndex = 0;
			// 
			// Spacer0
			// 
			this.Spacer0.BackColor = System.Drawing.Color.White;
			this.Spacer0.Controls.Add(this.title);
			this.Spacer0.Dock = System.Windows.Forms.DockStyle.Top;
			this.Spacer0.Location = new System.Drawing.Point(0, 0);
			this.Spacer0.Name = "Spacer0";
			this.Spacer0.Size = new System.Drawing.Size(400, 24);
			this.Spacer0.TabIndex = 2;
			// 
			// title
			// 
			this.title.Image = ((System.Drawing.Image)(resources.GetObject("title.Image")));
			this.title.Location = new System.Drawing.Point(0, 0);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(350, 24);
			this.title.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.title.TabIndex = 1;
			this.title.TabStop = false;
			// 
			// ucWebPageDetail
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.Contener);
			this.Controls.Add(this.Spacer0);
			this.Name = "ucWebPageDetail";
			this.Size = new System.Drawing.Size(400, 312);
			this.Contener.ResumeLayout(false);
			this.pnlParsedContent.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.pnlHeaders.ResumeLayout(false);
			this.pnlMetas.ResumeLayout(false);
			this.Spacer0.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Handlers
		private void pnlContent_Resize(object sender, System.EventArgs e)
		{
		}

		private void pnlContent_SizeChanged(object sender, System.EventArgs e)
		{
		}

		private void Contener_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		#endregion
	}
}
