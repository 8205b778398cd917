/*
 * Animates a panel's height with a 10 ms timer: Open grows it by OpenSpeed pixels per tick up to
 * MaxHeight, and Close shrinks it by CloseSpeed pixels per tick down to 1 and then hides it. The
 * state string "stop", "up" or "down" is shared by the public methods, the tick handler and
 * OnSizeChanged. Opened or Closed is raised when a run ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace DalvaRio.CommonControls
{
	[ToolboxBitmap(@"D:\Mes Documents\Visual Studio Projects\Images\icone_openclose.bmp")]
	[Serializable]
	public class OpenClosePanel : System.Windows.Forms.Panel
	{
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// While it is "stop", OnSizeChanged takes any height change as the new MaxHeight.
		/// </summary>
		private string state = "stop";
		private int pnl_height;
		private int closespeed = 20;
		public int OpenSpeed
		{
			get { return openspeed; }
			set { openspeed = value; }
		}
		public int CloseSpeed
		{
			get { return closespeed; }
			set { closespeed = value; }
		}
		private int openspeed = 10;

		public OpenClosePanel()
		{			
			InitializeComponent();			
			// Replaces the 80 recorded when the designer size was applied, so the open height
			// starts at 100.
			pnl_height = 100;

		}
		public int MaxHeight
		{
			get{return pnl_height;}
			set{pnl_height = value;}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Disposing the container also disposes the timer registered in it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Only a size change made while idle updates the target height, so the animation's own
			// steps cannot overwrite it.
			if(state == "stop")			
				pnl_height = base.Height;

			base.OnSizeChanged (e);
		}



		public void Open()
		{
			state = "up";		
			timer.Enabled = true;
			// Visible is set in both directions so a hidden panel shows while it animates.
			base.Visible = true;
		}
		public void Close()
		{
			state = "down";
			timer.Enabled = true;			
			base.Visible = true;
		}

		#region Events

		public event EventHandler Closed;
		public event EventHandler Opened;

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 10;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// OpenClosePanel
			// 
			this.Name = "OpenClosePanel";
			this.Size = new System.Drawing.Size(280, 80);
			this.ResumeLayout(false);

		}
		#endregion

		private void timer_Tick(object sender, System.EventArgs e)
		{
			if(state == "up"){ 
				// Growth clamps at MaxHeight: from 1 with OpenSpeed 10 and MaxHeight 100 the
				// heights are 11, 21 up to 91, then 100 on the tenth tick.
				base.Height = (base.Height + openspeed) > pnl_height ? pnl_height:(base.Height + openspeed);
				if(base.Height >= pnl_height)
				{
					state = "stop";
					if( Opened != null)Opened(this, new EventArgs());
					timer.Enabled = false;
					
				}
			}
			else if (state == "down")
			{
				// Shrinking clamps at 1 rather than 0: from 100 with CloseSpeed 20 the heights are
				// 80, 60, 40, 20, then 1, after which the panel is hidden and Closed raised.
				base.Height = (base.Height - closespeed) < 1 ? 1:(base.Height - closespeed);
				if(base.Height == 1)
				{
					state = "stop";
					timer.Enabled = false;
					base.Visible = false;
					if(Closed !=null)Closed(this, new EventArgs());
				}
			}
		}
	}
}
