/*
 * Draws a line chart of the SampleInfo array passed to the constructor. The chart has a title, a
 * bottom axis label, evenly spaced bottom tick labels and five grid lines labelled downward from
 * the scale maximum. The constructor fixes the scale maxval as the larger of minval and the
 * largest sample MaxValue. OnPaintBackground fills a corner-to-corner gradient that CalculBrush
 * rebuilds on every resize and BackColor2 change. When the samples fit in the plot width, OnPaint
 * draws one segment per sample. Otherwise it groups samples by pixel column, drawing each group's
 * min–max spread and a line through the group averages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Description résumée de YearGraph.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(@"D:\Mes Documents\Visual Studio Projects\Images\icone_graph.bmp")]
	public class StatYearGraph : System.Windows.Forms.Control
	{
		#region Constantes

		private const int MINWIDTH = 100;
		private const int MINHEIGHT = 100;

		#endregion

		/// <summary>
		/// Year is drawn at the top-left as the chart title, and BottomTitle at the bottom-left.
		/// </summary>
		private string Year = "";
		private string BottomTitle = "";
		private float maxval = 0;

		private SampleInfo[] Values;
		private System.Drawing.Drawing2D.LinearGradientBrush BackBrush;

		private System.Drawing.Color bgcolor2;
		private string[] BottomVals;

		public System.Drawing.Image img;
		/// <summary>
		/// TraceColor is used at full strength for the trace and at alpha 128 for the spread bars.
		/// </summary>
		public System.Drawing.Color TraceColor;
		public System.Drawing.Color AvgTraceColor;
		public System.Drawing.Bitmap bmp;

		public System.Drawing.Color BackColor2
		{
			set 
			{
				bgcolor2 = value;
				CalculBrush();
                Refresh();
			}
			get 
			{
				return bgcolor2;
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			// Both dimensions are kept at 100 or more before the gradient is rebuilt for the new
			// size.
			if (this.Size.Width < MINWIDTH || this.Size.Height < MINHEIGHT)
			{
				this.Size = new Size(Math.Max(MINWIDTH, this.Size.Width), Math.Max(MINHEIGHT, this.Size.Height));
			}

			this.CalculBrush();
			base.OnResize (e);
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			if (this.Size.Width < MINWIDTH || this.Size.Height < MINHEIGHT)
			{				
				this.Size = new Size(Math.Max(MINWIDTH, this.Size.Width), Math.Max(MINHEIGHT, this.Size.Height));
			}

			this.CalculBrush();
			base.OnSizeChanged (e);
		}

		public StatYearGraph(string title, string bottomTitle, SampleInfo[] vals, string[] bottomVals, float minval)
		{
			Year = title;
			BottomTitle = bottomTitle;

			Values = vals;
			BottomVals = bottomVals;
			
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			this.Size = new Size(100, 100);
			this.BackColor =  System.Drawing.SystemColors.Control;
			this.bgcolor2 =  System.Drawing.SystemColors.Window;
			this.ForeColor = System.Drawing.SystemColors.WindowText;

			CalculBrush();

			TraceColor = Color.Green;
			AvgTraceColor = Color.MediumSeaGreen;

			// The vertical scale is fixed here and does not change when the control repaints or
			// resizes.
			foreach (SampleInfo i in vals)
			{
				maxval = Math.Max(maxval, i.MaxValue);
			}

			// minval sets a floor for the scale; for example, samples peaking at 12 with a minval
			// of 50 give a 0..50 axis.
			maxval = Math.Max(maxval, minval);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(BackBrush, 0, 0, Width, Height);
			// A 1 px frame in ForeColor is drawn around the gradient.
			using (System.Drawing.Pen pen = new System.Drawing.Pen(this.ForeColor)) e.Graphics.DrawRectangle(pen, 0, 0, this.Width-1, this.Height-1);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			SolidBrush trace = new SolidBrush(TraceColor);
			Pen tpen = new Pen(trace);
			Pen transpen = new Pen(System.Drawing.Color.FromArgb(128, TraceColor));
			Pen bkpen = new Pen(System.Drawing.SystemColors.ControlLight); 
			SolidBrush text = new SolidBrush(ForeColor);
			Pen shpen = new Pen(text);

			// The left axis sits at 20 plus the BottomTitle width, so the label fits to its left.
			// The plot spans y from 20 to Height-20 and x up to Width-20.
			g.DrawLine(shpen, 20 + g.MeasureString(BottomTitle, Font).Width, 20, 20 + g.MeasureString(BottomTitle, Font).Width, Height - 20);
			g.DrawLine(shpen, 20 + g.MeasureString(BottomTitle, Font).Width, Height - 20, Width - 20, Height - 20);

			g.DrawString(Year, this.Font, text, 1, 1);
			g.DrawString(BottomTitle, this.Font, text, 8, Height - 16);

			float xpos = 20+ g.MeasureString(BottomTitle, Font).Width;
			// The first and last points land on the plot edges. For example, 13 bottom labels over
			// a 240 px plot are 20 px apart.
			float xstep = (this.Width - 20 - xpos) / (Values.Length -1);
			float ysampsteps = (this.Width - 20 - xpos) / (BottomVals.Length -1);

			int i = 0;
			for (i= 0; i < BottomVals.Length; i++)
			{
				g.DrawLine(shpen, (int)xpos, this.Height - 20, (int)xpos, this.Height - 17);
				g.DrawLine(bkpen, (int)xpos, this.Height - 19, (int)xpos, 20);
				g.DrawString(BottomVals[i], this.Font, text, xpos - g.MeasureString(BottomVals[i].ToString(), Font).Width/2, Height - 15);
				xpos += ysampsteps;
			}

			// A scale of 0 is replaced by 100 so the grid labels and the y mapping have a nonzero
			// range.
			maxval = (maxval == 0?100:maxval);
			float ypos = 20;

			float ystep = (this.Height - 40f)/5;
			System.Drawing.Font f = new Font(Font.FontFamily.Name, 7);
			for(i = 0; i < 5; i++)
			{
				g.DrawLine(bkpen, 20 + (int)g.MeasureString(BottomTitle, Font).Width - 1, (int)ypos, Width - 20, (int)ypos);
				// The labels run from the top down; maxval 250 gives 250, 200, 150, 100, 50. The
				// bottom axis line at Height-20 gets no label.
				int val = (int)(maxval/5* (5 -i));
				SizeF measure = g.MeasureString(val.ToString(), f);
				// Each label is right-aligned to x = 40 and centred vertically on its grid line.
				float pos = (40 - measure.Width);
				g.DrawString(val.ToString(), f, text, pos, ypos - measure.Height / 2);
				ypos += ystep;
			}

			SampleInfo prev = Values[0];
			xpos = 20+ g.MeasureString(BottomTitle, Font).Width;

			int s = Values.Length;
			int w = this.Width - 20 - (int)xpos;
			// m is the number of samples per pixel column; a value below 1 means there are fewer
			// samples than pixels.
			float m = (float)s / w;

			if (m < 1)
			{
				for(i = 1; i < Values.Length; i++)
				{
					// Values map linearly from Height-20 at zero to 20 at maxval. For example,
					// with a height of 200, a value of 50 on a scale of 100 gives 180 - 160*0.5 =
					// 100.
					float prva = (maxval == 0 ? this.Height - 20 : this.Height - 20 - (this.Height - 40) * prev.Value / maxval);
					float curva = (maxval == 0 ? this.Height - 20 : this.Height - 20 - (this.Height - 40) * Values[i].Value / maxval);
					
					g.DrawLine(tpen, xpos, prva, xpos + xstep, curva);
					xpos += xstep;
					prev = Values[i];
				}
			}
			else
			{
				int prevIndex = 0;
				int curIndex = 0;
				for (int j = 0 ; j < w ; j ++)
				{
					// Index just past the last sample covered by column j, e.g. with 365 samples over
					// 240 px (m ≈ 1.52), column 0 ends before sample 2.
					curIndex = (int)Math.Round((double)(j+1)*(double)m);

					// Rounding can overshoot on the last columns, so the index is held to the
					// array length.
					if (curIndex > Values.Length)
					{
						curIndex = Values.Length;
					}

					// A column that covers no new sample is skipped, but x still advances one
					// pixel.
					if (curIndex == prevIndex)
					{
						xpos ++;
						continue;
					}

					float prom = 0;
					float vmin = float.MaxValue;
					float vmax = 0;

					for (int k = 0 ; k < curIndex - prevIndex ; k ++)
					{
						vmin = Math.Min(Values[k+prevIndex].MinValue, vmin);
						vmax = Math.Max(Values[k+prevIndex].MaxValue, vmax);
						prom += Values[k+prevIndex].Value;
					}
						
					prom /= (curIndex - prevIndex);

					float prvval = (maxval == 0? this.Height - 20 : this.Height - 20 - (this.Height - 40) * prev.Value / maxval);
					float pmval = (maxval == 0? this.Height - 20 : this.Height - 20 - (this.Height - 40) * prom / maxval);					
					float maxvala = (maxval == 0? this.Height - 20 : this.Height - 20 - (this.Height - 40) * vmax / maxval);
					float minvala = (maxval == 0? this.Height - 20 : this.Height - 20 - (this.Height - 40) * vmin / maxval);

					// The translucent bar spans the group's minimum to maximum. The solid segment
					// joins the previous average to this one.
					g.DrawLine(transpen, xpos + 1, minvala, xpos + 1, maxvala);
					g.DrawLine(tpen, xpos, prvval, xpos + 1, pmval);
					xpos ++;
					// A synthetic sample at the group average becomes prev, so the next column's
					// segment starts where this one ended.
					prev = new SampleInfo();
					prev.MinValue = prom;
					prev.MaxValue = prom;
					prev.Value = prom;
					prevIndex = curIndex;
				}
			}

			f.Dispose();
			shpen.Dispose();
			text.Dispose();
			bkpen.Dispose();
			transpen.Dispose();
			tpen.Dispose();
			trace.Dispose();
			base.OnPaint (e);
		}

		private void CalculBrush() 
		{
			// The angle is atan(height/width) in degrees, so the gradient runs from corner to
			// corner; for example, 200x100 gives about 26.6 degrees.
			float ag = (float)Math.Atan((float)(this.Size.Height)/(this.Size.Width));
			ag = (float)((ag * 180)/Math.PI);
			if (BackBrush != null)
				BackBrush.Dispose();
			BackBrush = new System.Drawing.Drawing2D.LinearGradientBrush (new System.Drawing.Rectangle (new System.Drawing.Point (0,0), this.Size), this.BackColor, this.BackColor2, ag);			
		}
    }
}
