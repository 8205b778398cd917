using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Description résumée de CenterPanel.
	/// </summary>
	public class CenterPanel : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Panel Main;

		/// <summary>
		/// Setting the size recentres Main at once, so callers need not trigger a resize
		/// themselves.
		/// </summary>
		public Size CenterSize
		{
			get {return Main.Size;}
			set 
			{
				Main.Size=value;
				ResizePanels();
			}
		}

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// CenterSize is assigned after InitializeComponent because its setter uses Main. Main
		/// starts with the whole control size and so sits at 0,0 until a smaller CenterSize is
		/// given.
		/// </summary>
		public CenterPanel()
		{
			// Cet appel est requis par le Concepteur Windows Form.
			InitializeComponent();
			
			//
			//Base on all initializing the CenterSize to the current size
			//
			CenterSize=new Size(this.Size.Width,this.Size.Height);
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.Main = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// Main
			// 
			this.Main.Location = new System.Drawing.Point(8, 8);
			this.Main.Name = "Main";
			this.Main.Size = new System.Drawing.Size(32, 32);
			this.Main.TabIndex = 0;
			this.Controls.Add(this.Main);
			this.Name = "CenterPanel";
			this.Size = new System.Drawing.Size(48, 48);
			this.ResumeLayout(false);

		}
		#endregion

		#region Resizing
		/// <summary>
		/// Both overrides recentre before raising the event, so handlers already see Main at its
		/// new place.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			ResizePanels ();
			base.OnResize (e);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			ResizePanels();
			base.OnSizeChanged (e);
		}
		private void ResizePanels ()
		{
			// With the default 48x48 control and a 32x32 Main this gives (48-32)/2 = 8 on both
			// axes. When Main is larger the offsets go negative and it overflows equally on both
			// sides. An odd difference leaves the extra pixel at bottom or right.
			int top=(Size.Height-Main.Size.Height)/2;
			int left=(Size.Width-Main.Size.Width)/2;
			Main.Location=new Point(left,top);
		}
		#endregion
	}
}
