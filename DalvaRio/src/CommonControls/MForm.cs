/*
 * Raises Minimized, Maximized and Restored events by watching WM_SIZE in the window procedure and
 * reading the size type from wParam. Each event fires before the base form handles the message.
 * Windows also sends a restored-size WM_SIZE on ordinary resizes of a normal window, so Restored
 * can fire many times in a row.
 */
using System;
using System.Windows.Forms;

namespace DalvaRio.CommonControls
{
	public class MForm : System.Windows.Forms.Form
	{
		private const int SIZE_RESTORED = 0;
		private const int SIZE_MINIMIZED = 1;
		private const int SIZE_MAXIMIZED = 2;

		private const int WM_SIZE = 0x0005;

		public MForm()
		{
			InitializeComponent();
		}

		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			// WM_SIZE messages with any other size type, and all other messages, raise no event.
			if(msg.Msg == WM_SIZE)
			{
				if(msg.WParam.ToInt32() == SIZE_MINIMIZED)
				{
					OnMinimized(EventArgs.Empty);
				}
				else if(msg.WParam.ToInt32() == SIZE_MAXIMIZED)
				{
					OnMaximized(EventArgs.Empty);
				}
				else if(msg.WParam.ToInt32() == SIZE_RESTORED)
				{
					OnRestored(EventArgs.Empty);
				}

			}

			// Every message, WM_SIZE included, still reaches the base handler so normal form
			// behaviour runs.
			base.WndProc(ref msg);
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 273);
			this.Name = "MForm";
		}


		#region Events

		public event EventHandler Maximized;
		public event EventHandler Minimized;
		public event EventHandler Restored;


		protected void OnMaximized(EventArgs e)
		{
			if(Maximized != null)
			{
				Maximized(this, null);
			}
		}
		
		protected void OnMinimized(EventArgs e)
		{
			if(Minimized != null)
			{
				Minimized(this, null);
			}
		}

		protected void OnRestored(EventArgs e)
		{
			if(Restored != null)
			{
				Restored(this, null);
			}
		}
		#endregion
	}
}
