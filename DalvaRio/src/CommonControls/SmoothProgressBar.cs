/*
 * Draws a horizontal progress bar. Its filled width is proportional to Value within
 * Minimum..Maximum, painted with a gradient from StartColor to EndColor at GradientAngle over
 * BarBackColor. The Minimum and Maximum setters ignore values that would not keep Minimum below
 * Maximum. Value ignores out-of-range values, and lowering Maximum pulls Value down to it. OnPaint
 * fills the background and the bar, then draws a two-tone frame or an outline from
 * Utils.GetRoundPath, then an optional centred label chosen by TextToShow.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DalvaRio.CommonControls;

namespace DalvaRio.CommonControls
{
	/// <summary>
	///	Summary description for ProgressBar.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(@"D:\Mes Documents\Visual Studio Projects\Images\icone_progress.bmp")]
	public class SmoothProgressBar : System.Windows.Forms.Control
	{
		#region Constantes

		/// <summary>
		/// The same value is passed to Utils.GetRoundPath for both the clip and the outline, so the
		/// fill and the border follow one path.
		/// </summary>
		private const int BORDER_RAD = 10;
		private const int MINWIDTH = 16;
		private const int MINHEIGHT = 16;

		#endregion
		#region Privates properties

		private System.Windows.Forms.BorderStyle b;

		/// <summary>
		/// lightpen and darkpen draw the Fixed3D frame in DrawRectBorder.
		/// </summary>
		private System.Drawing.Pen lightpen = new Pen(new SolidBrush(System.Drawing.SystemColors.ControlLightLight));
		private System.Drawing.Pen darkpen = new Pen(new SolidBrush(System.Drawing.SystemColors.ControlDark));
		private System.Drawing.Pen bpen = new Pen(new SolidBrush(System.Drawing.SystemColors.ControlText));

		/// <summary>
		/// Recomputed on every paint from the current value and size.
		/// </summary>
		private System.Drawing.Rectangle brushRect;
		private System.Drawing.Drawing2D.LinearGradientBrush brushBar;
		private System.Drawing.Color start;
		private System.Drawing.Color end;
		private System.Drawing.Color back;

		private int min;
		private int max;
		private int val;
		private int angle;
		private TextToShow tts;

		private System.Drawing.Color cBorder;
		private bool aa;

		#endregion
		#region Propriétés Publiques

		public TextToShow TextToShow 
		{
			set 
			{
				tts = value;
				Invalidate();
			}

			get 
			{
				return tts;
			}
		}

		public int Minimum
		{
			set 
			{
				// A value equal to Maximum is rejected; for example, with a range of 0..100,
				// setting Minimum to 100 is ignored.
				if (value < max)
				{					
					min = value;
					Invalidate();
				}
			}
			get 
			{
				return min;
			}
		}

		public int Maximum
		{
			set 
			{
				if (value > min)
				{					
					max = value;
					// For example, with Value 80, setting Maximum to 50 makes Value 50.
					if (val > max)
					{
						val = max;
					}
					Invalidate();
				}
			}
			get 
			{
				return max;
			}
		}

		public int Value
		{
			set 
			{
				// An out-of-range value is dropped silently, with no repaint.
				if (value >= min && value <= max)
				{					
					val = value;
					Invalidate();
				}
			}
			get 
			{
				return val;
			}
		}

		public System.Windows.Forms.BorderStyle BorderStyle
		{
			set 
			{
				b = value;
				Invalidate();
			}
			get 
			{
				return b;
			}
		}

		public System.Drawing.Color StartColor
		{
			set 
			{
				start = value;
				Invalidate();
			}
			get 
			{
				return start;
			}
		}

		public System.Drawing.Color EndColor
		{
			set 
			{
				end = value;
				Invalidate();
			}
			get 
			{
				return end;
			}
		}

		public int GradientAngle
		{
			set 
			{
				// Only values above 360 are wrapped, so 450 becomes 90, while 360 and negative
				// angles are kept as given.
				if (value > 360)
				{
					value = value % 360;
				}
				angle = value;
				Invalidate();
			}
			get 
			{
				return angle;
			}
		}

		public System.Drawing.Color BorderColor
		{
			set 
			{
				cBorder = value;
				// cBorder is drawn only by the FixedSingle outline, so other styles need no
				// repaint.
				if (b == System.Windows.Forms.BorderStyle.FixedSingle)
				{
					Invalidate();
				}
			}
			get 
			{
				return cBorder;
			}
		}

		public System.Drawing.Color BarBackColor
		{
			set 
			{
				back = value;
				Invalidate();
			}
			get 
			{
				return back;
			}
		}

		public bool UseAntiAliasing 
		{
			set 
			{
				aa = value;
				Invalidate();
			}
			get 
			{
				return aa;
			}
		}

		#endregion
		#region Constructeurs

		public SmoothProgressBar()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			BackColor = SystemColors.Control;
			// ForeColor is the label colour in OnPaint.
			this.ForeColor = System.Drawing.Color.White;
			start = Color.FromArgb(248,127,38);
			end = System.Drawing.Color.Black;

			min = 0;
			max = 100;
			val = 50;
			this.Size = new System.Drawing.Size(100,16);
			angle = 50;
			tts = DalvaRio.CommonControls.TextToShow.None;

			this.b = System.Windows.Forms.BorderStyle.Fixed3D;
			cBorder = Color.FromArgb(248,127,38);
			back = SystemColors.Control;
			aa = true;
		}

		#endregion
		#region Evenements

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = aa ? SmoothingMode.AntiAlias : SmoothingMode.HighSpeed;
			g.TextRenderingHint = aa ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SystemDefault;

			// The smooth border has rounded corners, so the bar is clipped to the same path.
			if (b == System.Windows.Forms.BorderStyle.FixedSingle)
			{
				// The clip stays in place only for the background and bar fills and is reset
				// before the border and text are drawn.
				g.SetClip(Utils.GetRoundPath(Width-1, Height-1, BORDER_RAD));
			}

			using (SolidBrush backBrush = new SolidBrush(back))
			{
				g.FillRectangle(backBrush, 0, 0, Width, Height);
			}

			// With Minimum 0, Maximum 100, Value 50 and Width 100, the first 50 pixels are filled.
			int barWidth = (int)((long)(val - min) * Width / (max - min));
			brushRect = new Rectangle(0, 0, barWidth, Height);
			// A gradient brush cannot be built on an empty rectangle, so nothing is filled at the
			// minimum.
			if (barWidth > 0)
			{
				brushBar = new LinearGradientBrush(brushRect, start, end, angle, false);
				g.FillRectangle(brushBar, brushRect);
				brushBar.Dispose();
			}

			g.ResetClip();

			switch (b)
			{
				case System.Windows.Forms.BorderStyle.Fixed3D:
					DrawRectBorder(g, Width-1, Height-1);
					break;
				case System.Windows.Forms.BorderStyle.FixedSingle:
					DrawSmoothBorder(g);
					break;
			}

			string text = null;
			switch (tts)
			{
				case TextToShow.Percent:
					// The same widening to long as the bar width. Value 25 in 0..200 gives
					// 2500/200 = 12, so the text is 12%, with the fraction truncated.
					text = ((long)(val - min) * 100 / (max - min)).ToString() + "%";
					break;
				case TextToShow.Value:
					text = val.ToString();
					break;
				case TextToShow.Text:
					text = Text;
					break;
			}

			if (text != null)
			{
				using (StringFormat sf = new StringFormat())
				using (SolidBrush textBrush = new SolidBrush(ForeColor))
				{
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					// The label is centred in the whole control, drawn over the bar and the
					// border.
					g.DrawString(text, Font, textBrush, new RectangleF(0, 0, Width, Height), sf);
				}
			}

			base.OnPaint (e);
		}

		protected override void OnResize(EventArgs e)
		{
			CheckSize();			
			base.OnResize (e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			CheckSize();
			base.OnSizeChanged (e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (tts == TextToShow.Text)
			{
				Invalidate();
			}
			base.OnTextChanged (e);
		}

		#endregion
		#region Méthodes privées

		private void DrawRectBorder(Graphics g, int w, int h)
		{
			
			// The top and left edges are dark and the bottom and right edges are light. With w =
			// Width-1 and h = Height-1, the light lines end on the last pixel inside the control.
			System.Drawing.Point[] l = { new Point(0,h-1), new Point(0,0), new Point(w-1,0)};
			System.Drawing.Point[] d = { new Point(0,h), new Point(w,h), new Point(w,0)};

			g.DrawLines(lightpen, d);
			g.DrawLines(darkpen, l);
		}

		private void DrawSmoothBorder(Graphics g)
		{
			// A new pen is built on each call from the current cBorder.
			Pen bordPen = new Pen(new SolidBrush(cBorder), 1);
			g.DrawPath(bordPen, Utils.GetRoundPath(Width-1, Height-1, BORDER_RAD));
		}

		private void CheckSize()
		{
			// Only the short side is raised; for example, 100x10 becomes 100x16.
			if (this.Size.Height < MINHEIGHT || this.Size.Width < MINWIDTH)
			{
				this.Size = new System.Drawing.Size((this.Size.Width<MINWIDTH?MINWIDTH:this.Size.Width), (this.Size.Height<MINHEIGHT?MINHEIGHT:this.Size.Height));
			}
		}

		#endregion
	}
}
