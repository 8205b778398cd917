/*
 * Shows an about dialog whose window caption, labels and button caption come from strings passed
 * to the constructor. InitializeComponent creates and places every control with placeholder texts,
 * and the constructor then overwrites them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Description résumée de frmAbout.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private SexyButton Button;
		private System.Windows.Forms.Label Version;
		private System.Windows.Forms.Label Editor;
		private System.Windows.Forms.Label ShortVersion;
		private System.Windows.Forms.Label Title;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label Description;
		private System.Windows.Forms.Label Date;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout(string desc, string title, string formtitle, string editor, string vshort, string version, string button)
		{
			//
			// Requis pour la prise en charge de Windows Form Designer
			//
			InitializeComponent();

			// These assignments need InitializeComponent to have run first, because it is what
			// creates the labels and the button they write to.
			Description.Text=desc;
			Title.Text=title;
			this.Text=formtitle;
			Editor.Text=editor;
			ShortVersion.Text=vshort;
			Version.Text=version;
			Button.Text=button;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Nothing in InitializeComponent assigns components, so it stays null here and only
			// base.Dispose does any work.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.Button = new SexyButton();
			this.Version = new System.Windows.Forms.Label();
			this.Editor = new System.Windows.Forms.Label();
			this.ShortVersion = new System.Windows.Forms.Label();
			this.Title = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.Description = new System.Windows.Forms.Label();
			this.Date = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Button
			// 
			this.Button.BackColor = System.Drawing.Color.White;
			this.Button.BorderColor = System.Drawing.SystemColors.WindowText;
			this.Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Button.FinalColor = System.Drawing.SystemColors.Window;
			this.Button.GradientAngle = 270;
			this.Button.GradientType = DalvaRio.CommonControls.GradientType.Linear;
			this.Button.HoverColor = System.Drawing.Color.White;
			this.Button.ImageAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.Button.ImageIndex = 0;
			this.Button.IntermediateColor = System.Drawing.Color.CornflowerBlue;
			this.Button.Location = new System.Drawing.Point(184, 184);
			this.Button.Name = "Button";
			this.Button.Size = new System.Drawing.Size(88, 24);
			this.Button.TabIndex = 13;
			this.Button.Text = "Button";
			this.Button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Button.UseAntialiasing = true;
			// 
			// Version
			// 
			this.Version.Location = new System.Drawing.Point(96, 56);
			this.Version.Name = "Version";
			this.Version.Size = new System.Drawing.Size(100, 16);
			this.Version.TabIndex = 12;
			this.Version.Text = "Version";
			// 
			// Editor
			// 
			this.Editor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Editor.Location = new System.Drawing.Point(184, 32);
			this.Editor.Name = "Editor";
			this.Editor.TabIndex = 9;
			this.Editor.Text = "Editor";
			// 
			// ShortVersion
			// 
			this.ShortVersion.Location = new System.Drawing.Point(248, 0);
			this.ShortVersion.Name = "ShortVersion";
			this.ShortVersion.TabIndex = 8;
			this.ShortVersion.Text = "VS";
			// 
			// Title
			// 
			this.Title.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Title.ForeColor = System.Drawing.Color.RoyalBlue;
			this.Title.Location = new System.Drawing.Point(80, 0);
			this.Title.Name = "Title";
			this.Title.Size = new System.Drawing.Size(176, 40);
			this.Title.TabIndex = 7;
			this.Title.Text = "Title";
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(80, 216);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// Description
			// 
			this.Description.BackColor = System.Drawing.Color.White;
			this.Description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Description.Location = new System.Drawing.Point(88, 112);
			this.Description.Name = "Description";
			this.Description.Size = new System.Drawing.Size(192, 104);
			this.Description.TabIndex = 10;
			this.Description.Text = "Description";
			this.Description.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Date
			// 
			this.Date.Location = new System.Drawing.Point(96, 72);
			this.Date.Name = "Date";
			this.Date.TabIndex = 11;
			this.Date.Text = "Date";
			// 
			// frmAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 217);
			this.Controls.Add(this.Button);
			this.Controls.Add(this.Version);
			this.Controls.Add(this.Editor);
			this.Controls.Add(this.ShortVersion);
			this.Controls.Add(this.Title);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.Description);
			this.Controls.Add(this.Date);
			this.Name = "frmAbout";
			this.Text = "FormTitle";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
