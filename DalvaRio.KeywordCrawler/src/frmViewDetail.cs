/*
 * A resizable tool window that shows the details of one web page. AssignWebPage puts the page
 * title in the caption and passes the page to the embedded detail control. That control fills a
 * panel anchored on all four sides.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DalvaRio.Core;

namespace DalvaRio.KeywordCrawler
{
	public class frmViewDetail : System.Windows.Forms.Form
	{
		private ucWebPageDetail ucWebPageDetail1;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components = null;

		public frmViewDetail()
		{
			InitializeComponent();
		}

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

		public void AssignWebPage(DalvaRio.Net.WebPage wp)
		{
			this.Text=wp.Title;
			ucWebPageDetail1.AssignWebPage(wp);
		}

		private void InitializeComponent()
		{
			this.ucWebPageDetail1 = new ucWebPageDetail();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucWebPageDetail1
			// 
			this.ucWebPageDetail1.BackColor = System.Drawing.Color.White;
			this.ucWebPageDetail1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucWebPageDetail1.Location = new System.Drawing.Point(0, 0);
			this.ucWebPageDetail1.Name = "ucWebPageDetail1";
			this.ucWebPageDetail1.Size = new System.Drawing.Size(390, 219);
			this.ucWebPageDetail1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.ucWebPageDetail1);
			this.panel1.Location = new System.Drawing.Point(10, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(390, 219);
			this.panel1.TabIndex = 1;
			// 
			// frmViewDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(410, 229);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(418, 253);
			this.Name = "frmViewDetail";
			this.ShowInTaskbar = false;
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
