/*
 * Paints a single-line caption over a horizontal gradient from StartColor to EndColor, framed by a
 * one-pixel border in BorderColor. The gradient brush is cached in lgb and rebuilt by UpdateBrush
 * when the colors, size or location change. The text brush and the border pen are created fresh on
 * each paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace DalvaRio.CommonControls
{
	[ToolboxBitmap(@"D:\Mes Documents\Visual Studio Projects\Images\icone_label_title.bmp")]
	public class LabelTitle : Control
	{
		/// <summary>
		/// Cached gradient sized to the control's full client rectangle; it is replaced rather than
		/// resized, so each size change has to go through UpdateBrush.
		/// </summary>
		LinearGradientBrush lgb;
		Color bcolor;
		Color scolor; // Start color
		Color ecolor; // End color
	
		public Color BorderColor
		{
			get
			{
				return bcolor;
			}
			set 
			{
				bcolor = value;
				// The border pen is built during each paint, so invalidating is enough and no
				// brush rebuild is needed.
				this.Invalidate();
			}
		}

		public Color StartColor
		{
			get
			{
				return scolor;
			}
			set 
			{
				scolor = value;
				UpdateBrush();
				this.Invalidate();
			}
		}

		public Color EndColor
		{
			get
			{
				return ecolor;
			}
			set 
			{
				ecolor = value;
				UpdateBrush();
				this.Invalidate();
			}
		}
		
		public override string Text 
		{ 
			get
			{
				return base.Text;
			}
			set 
			{
				System.Diagnostics.Trace.WriteLine("TextChanged");
				base.Text = value;
				// Refresh repaints at once rather than waiting for the next paint message.
				this.Refresh();
			}
		}	

		public LabelTitle()
		{
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			// ResizeRedraw invalidates the whole control on resize so the stretched gradient is
			// redrawn in full, and DoubleBuffer avoids flicker.
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			bcolor = SystemColors.WindowText; 
			scolor = SystemColors.Control; 
			ecolor = SystemColors.Window; 


			this.Size = new Size(100, 16);
			UpdateBrush();

			this.TextChanged += new EventHandler(LabelTitle_TextChanged);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.FillRectangle(lgb, 0, 0, Width, Height);
			// Text starts 10 pixels from the left and is centred vertically: with Height 16 and a
			// 13-pixel font, y = (16 - 13) / 2 = 1.5. NoWrap keeps it on one line.
			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				e.Graphics.DrawString(this.Text, this.Font, brush, 10, (Height - Font.Height) / 2f , format);

			// Width - 1 and Height - 1 keep the right and bottom edges of the border inside the
			// client area.
			using (Pen pen = new Pen(this.BorderColor))
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height -1);
		}

		protected override void OnTextChanged(EventArgs e)
		{			
			base.OnTextChanged(e);
			this.Update();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged (e);
			UpdateBrush();
			this.Update();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateBrush();
			this.Update();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			UpdateBrush();
			this.Update();
		}

		private void UpdateBrush()
		{
			// A zero width or height is skipped because the brush needs a non-empty rectangle, and
			// the previous brush, if any, stays in use.
			if(Height > 0 && Width > 0)
			{
				// The old brush is disposed before it is replaced so its GDI+ resources are
				// released.
				if (lgb != null)
					lgb.Dispose();
				lgb = new LinearGradientBrush(new Rectangle(0,0,this.Width, this.Height), 
					scolor, ecolor, 0.0f, false);
			}
		}
				
		private void LabelTitle_TextChanged(object sender, EventArgs e)
		{
		
		}
	}
}
