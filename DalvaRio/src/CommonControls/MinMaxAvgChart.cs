/*
 * Draws a chart of samples, each with a minimum, maximum and average value, on a grid with a
 * title, axis titles and labelled lines. The constructor fixes the vertical range from the
 * samples' extremes plus margins and precomputes the Y-axis labels. Resizing calls Init and then
 * repaints, and OnPaint reads the plot rectangle, fonts, pens and the computedSamples list. Each
 * sample becomes one pixel column whose parts at or above the MaxValue threshold are drawn in the
 * threshold colour. Colour setters touch pens only once init is true.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace DalvaRio.CommonControls
{
	[ToolboxBitmap(@"D:\Mes Documents\Visual Studio Projects\Images\icone_graph.bmp")] 
	public partial class MinMaxAvgChart : Control 
	{
		int maxYtitlesW=0;
		/// <summary>
		/// Plot area in client coordinates; every label position and the value-to-pixel mapping are
		/// measured from it.
		/// </summary>
		Rectangle graphRect;
		
		string[] SubTitlesX;
		string[] SubTitlesY;

		SampleInfo[] samples;
		ArrayList computedSamples;

		Font TitleFont;
		Font FontBold;

		string titleX;
		string titleY;
		/// <summary>
		/// Ends of the vertical scale: the smallest MinValue and the largest MaxValue over the
		/// samples, widened by the bottom and top margins.
		/// </summary>
		float min;
		float max;

		LinearGradientBrush BackBrush;
		
		Brush TextBrush;

		Pen ThinBorderPen;
		Pen LargeBorderPen;
		Pen AvgPen;
		Pen MinPen;
		Pen MaxPen;
		Pen MaxValuePen;
		Pen AvgMaxValuePen;

		string title;

		Pen primarypen;
		Pen secondarypen;

		Color thinbordercolor;
		Color largebordercolor;
		Color avgtracecolor;
		Color mintracecolor;
		Color maxtracecolor;
		Color backcolor2;
		Color primarylinecolor;
		Color secondarylinecolor;
		Color maxvaluecolor;

		/// <summary>
		/// Threshold; any part of a trace at or above it is drawn in MaxValueColor.
		/// </summary>
		float maxvalue;

		public Color ThinBorderColor
		{
			get 
			{ 
				return thinbordercolor; 
			}
			set 
			{ 
				thinbordercolor = value;	
			}
		}

		public Color LargeBorderColor
		{
			get 
			{ 
				return largebordercolor; 
			}
			set 
			{ 
				largebordercolor = value;	
			}
		}

		public Color AvgTraceColor
		{
			get 
			{ 
				return avgtracecolor; 
			}
			set 
			{ 
				if (avgtracecolor != value)
				{
					avgtracecolor = value;	
					// While init is false only the stored colour changes; the pen update and the
					// repaint happen only after init is set.
					if(init) AvgPen.Color = value;
					if(init) this.Invalidate();
				}
			}
		}

		public Color MinTraceColor
		{
			get 
			{ 
				return mintracecolor; 
			}
			set 
			{
				if (mintracecolor != value)
				{
					mintracecolor = value;	
					// Alpha 128 makes the min and max bars half transparent so the grid shows
					// through them.
					if(init) MinPen.Color = Color.FromArgb(128, value);
					if(init) this.Invalidate();
				}
			}
		}

		public Color MaxTraceColor
		{
			get 
			{ 
				return maxtracecolor; 
			}
			set 
			{ 
				if (maxtracecolor != value)
				{
					maxtracecolor = value;
					if(init) MaxPen.Color = Color.FromArgb(128, value);
					if(init) this.Invalidate();
				}
			}
		}

		public Color BackColor2
		{
			get 
			{ 
				return backcolor2; 
			}
			set 
			{ 
				if (backcolor2 != value)
				{
					backcolor2 = value;
					// The non-zero width check also keeps Height / Width defined; a 200 x 100
					// control gives atan(0.5), about 26.6 degrees, so the gradient runs along the
					// diagonal.
					if(Size.Width > 0)
					{
						// The diagonal angle, converted from radians to degrees for the brush.
						float angle = (float)(Math.Atan((float)Size.Height / Size.Width) * 180 / Math.PI);
						BackBrush = new LinearGradientBrush(
							new Rectangle(0,0,Width,Height), 
							BackColor, backcolor2, angle, false);
					}
					if(init) this.Invalidate();
				}
			}
		}

		public Color PrimaryLineColor
		{
			get 
			{ 
				return primarylinecolor; 
			}
			set 
			{ 
				primarylinecolor = value;
				if(init) primarypen.Color = value;
				if(init) this.Invalidate();
			}
		}

		public Color SecondaryLineColor
		{
			get 
			{ 
				return secondarylinecolor; 
			}
			set 
			{ 
				if (secondarylinecolor != value)
				{
					secondarylinecolor = value;		
					if(init) secondarypen.Color = value;
					if(init) this.Invalidate();
				}
			}
		}

		public Color MaxValueColor
		{
			get 
			{ 
				return maxvaluecolor; 
			}
			set 
			{ 
				if (maxvaluecolor != value)
				{
					maxvaluecolor = value;		
					if(init) MaxValuePen.Color = Color.FromArgb(128, value);
					if(init) AvgMaxValuePen.Color = value;
					if(init) this.Invalidate();
				}
			}
		}

		public override Font Font 
		{
			get{ return base.Font; }
			set 
			{
				//ignore all calls
				//font cannot be changed after initialization...
			}
		}

		public float MaxValue
		{
			get { return maxvalue; }
			set
			{
				maxvalue = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Guards the colour setters; while it is false they only store the colour.
		/// </summary>
		bool init = false;

		public MinMaxAvgChart(string title, string titleX, string titleY, string[] SubTitlesX, SampleInfo[] _samples, float marginTop, float marginBottom, int stepsX, float maxvalue)
		{
			this.maxvalue = maxvalue;
			this.title = title;
			this.titleX = titleX;
			this.titleY = titleY;
			this.SubTitlesX = SubTitlesX;
			samples = _samples;
			min = float.MaxValue;
			max = float.MinValue;

			// min and max start at the opposite float limits, so the first sample replaces both.
			foreach(SampleInfo s in samples)
			{
				min = Math.Min(s.MinValue, min);
				max = Math.Max(s.MaxValue, max);
			}

			min -= marginBottom;
			max += marginTop;

			// stepsX + 1 labels split [min, max] into stepsX equal steps: min 0, max 50 and stepsX
			// 5 give 0.0, 10.0, 20.0, 30.0, 40.0, 50.0, formatted with one decimal.
			SubTitlesY = new string[stepsX + 1];
			int i;
			for (i = 0; i < stepsX + 1; i++)
			{
				float val =(((max - min)/stepsX)*i) + min;
				SubTitlesY[i] = val.ToString("N1");
			}

			thinbordercolor = Color.Black;
			largebordercolor = Color.White;
			avgtracecolor = Color.Green;
			mintracecolor = Color.MediumSeaGreen;
			maxtracecolor = Color.MediumSeaGreen;
			backcolor2 = Color.LightGoldenrodYellow;
			BackColor = Color.White;
			
			secondarylinecolor = Color.Gray;
			primarylinecolor = Color.Black;
			maxvaluecolor = Color.Tomato;
		

			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.DrawRectangle(ThinBorderPen, new Rectangle(0,0,Width - 1,Height - 1));
			
			//PAINTING MAIN TITLE...
			float X = (Width - g.MeasureString(title, this.TitleFont, Int32.MaxValue, StringFormat.GenericDefault).Width)/2;
			// The title is centred by its measured width and drawn 7 pixels from the top.
			float Y=7;

			g.DrawString(title, TitleFont, TextBrush, X,Y ,StringFormat.GenericDefault );
			
			//PAINTING X TITLE...
			X = graphRect.X - g.MeasureString(SubTitlesX[0], Font, Int32.MaxValue, StringFormat.GenericDefault).Width/2;
			// The X-axis title starts half a first-label width left of the plot's left edge and
			// sits one and a half font heights plus 2 pixels below the plot, under the tick
			// labels.
			Y = (float)graphRect.Y + graphRect.Height + 2 + Font.Height + Font.Height/2;
			g.DrawString(titleX, FontBold, TextBrush, X,Y,StringFormat.GenericDefault );

			//PAINTING Y TITLE...
			X = 7;
			Y = 7;
			
			g.DrawString(titleY, FontBold, TextBrush, X,Y,StringFormat.GenericDefault );
			
			//PAINTING X SUBTITLES...
			float sep = (float)graphRect.Width/(SubTitlesX.Length - 1);
			// Vertical lines are spaced Width / (count - 1) apart, so the first falls on the left
			// edge and the last on the right edge; each position is truncated to whole pixels.
			int start = graphRect.X;
			Y = graphRect.Y + graphRect.Height + Font.Height/2;
			int i;
			for(i = 0; i < SubTitlesX.Length; i++)
			{
				X = start - g.MeasureString(SubTitlesX[i], Font, Int32.MaxValue, StringFormat.GenericDefault).Width/2;
				g.DrawString(SubTitlesX[i], Font, TextBrush, X,Y,StringFormat.GenericDefault );
				// Each X label is drawn twice, centred on its line, once below the plot and once
				// above it.
				g.DrawString(SubTitlesX[i], Font, TextBrush, X,graphRect.Y - (Font.Height/2) - Font.Height,StringFormat.GenericDefault );
				// Only the first vertical line, the left axis, uses the primary pen.
				if(i > 0)g.DrawLine(secondarypen, start, graphRect.Y, start, graphRect.Height + graphRect.Y);
				else g.DrawLine(primarypen, start, graphRect.Y, start, graphRect.Height + graphRect.Y);

				start = (int)(sep*(i + 1) + graphRect.X);
			}

			//PAINTING Y SUBTITLES...
			sep = (float)graphRect.Height/(SubTitlesY.Length - 1);
			int down = graphRect.Y;
			int j;
			// Y labels run from the largest value at the plot's top down to min at the bottom,
			// drawn once ending half a font height left of the plot and once just right of it;
			// Ceiling rounds each next row position.
			for(j = SubTitlesY.Length - 1; j >= 0; j--)
			{
				X = graphRect.X	- Font.Height/2 - g.MeasureString(SubTitlesY[j], Font, Int32.MaxValue, StringFormat.GenericDefault).Width;
				g.DrawString(SubTitlesY[j], Font, TextBrush, X,down - Font.Height/2,StringFormat.GenericDefault );
				g.DrawString(SubTitlesY[j], Font, TextBrush, graphRect.X + graphRect.Width + 2,down - Font.Height/2,StringFormat.GenericDefault );

				// The last line drawn, min at the bottom, uses the primary pen as the horizontal
				// axis; the others use the secondary pen.
				if(j > 0)g.DrawLine(secondarypen, graphRect.X + 1, down, graphRect.X + graphRect.Width - 2, down);
				else g.DrawLine(primarypen, graphRect.X + 1, down, graphRect.X + graphRect.Width - 2, down);

				down = (int)Math.Ceiling(sep*(SubTitlesY.Length - j) + graphRect.Y);
			}


			// Traces are drawn only when there is exactly one sample per pixel column, i.e. Count
			// equals graphRect.Width - 1; for any other count mult differs from 1 and no samples
			// are painted.
			float mult = (float)computedSamples.Count/(graphRect.Width - 1);

			if(mult == 1)
			{
				float lastAvg = 0;			
				for(i = 0; i < computedSamples.Count; i++)
				{				
					SampleInfo s =(SampleInfo)computedSamples[i];
					
					// Maps a value to a pixel row with min at the bottom and max at the top: min
					// 0, max 100, height 200 and value 25 give 200 - 50 = 150 rows below
					// graphRect.Y.
					Y = (graphRect.Height - 
						(((s.Value - min) * graphRect.Height)/(max - min)))
						+ graphRect.Y;				

					X = graphRect.X + 1 + i;
				
					float yMin = (graphRect.Height - 
						(((s.MinValue - min) * graphRect.Height)/(max - min)))
						+ graphRect.Y;

					float yMax = (graphRect.Height - 
						(((s.MaxValue - min) * graphRect.Height)/(max - min)))
						+ graphRect.Y;

					// Pixel row of the MaxValue threshold, where a bar that crosses it changes
					// colour.
					float yMin2 =  (graphRect.Height - 
						(((maxvalue - min) * graphRect.Height)/(max - min)))
						+ graphRect.Y;

					// Lower bar from average to minimum: all in the threshold colour if even the
					// minimum reaches MaxValue, split at the threshold row if only the average
					// does, otherwise all in MinPen.
					if(s.MinValue >= maxvalue )
					{			
						g.DrawLine(MaxValuePen, X, Y, X, yMin);
					}
					else if(s.Value >= maxvalue)
					{
						g.DrawLine(MaxValuePen, X, Y, X, yMin2);
						g.DrawLine(MinPen, X, yMin2, X, yMin);
					}
					else
					{
						g.DrawLine(MinPen, X, Y, X, yMin);
					}

					// Upper bar from average to maximum: all in the threshold colour if the
					// average reaches MaxValue, split at the threshold row if only the maximum
					// does, otherwise all in MaxPen.
					if(s.MaxValue >= maxvalue && s.Value >= maxvalue)
					{			
						g.DrawLine(MaxValuePen, X, Y, X, yMax);
					}
					else if(s.MaxValue >= maxvalue)
					{
						g.DrawLine(MaxPen, X, Y, X, yMin2);
						g.DrawLine(MaxValuePen, X, yMin2, X, yMax);
					}
					else
					{
						g.DrawLine(MaxPen, X, Y, X, yMax);
					}

					// The average line joins the previous column's average to this one, in the
					// threshold colour if either end is at or above MaxValue.
					if(i > 0)
					{
						if(s.Value >= maxvalue || ((SampleInfo)computedSamples[i - 1]).Value >= maxvalue)
							g.DrawLine(AvgMaxValuePen, X - 1, lastAvg, X, Y);
						else
							g.DrawLine(AvgPen, X - 1, lastAvg, X, Y);
					}
					
					// Saved so the next column can draw its average segment back to this row.
					lastAvg = Y;	
				}
			}
			
			base.OnPaint (e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Any exception from the fill, such as a BackBrush never built because the width was
			// zero, is swallowed and the background is left unpainted.
			try
			{
				e.Graphics.FillRectangle(BackBrush, 0, 0, Width, Height );
			}
			catch
			{
			}
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			// The text brush is rebuilt from the new ForeColor before the base raises the change
			// event.
			TextBrush = new SolidBrush(ForeColor);
			base.OnForeColorChanged (e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			if(Size.Width > 0)
			{
			float angle = (float)(Math.Atan((float)Size.Height / Size.Width) * 180 / Math.PI);
			BackBrush = new LinearGradientBrush(
				new Rectangle(0,0, Width,Height), BackColor, backcolor2, angle, false );
			}

			base.OnBackColorChanged (e);
		}
		
		protected override void OnResize(EventArgs e)
		{
			// Init is called before the repaint is requested, so whatever it prepares for the new
			// size is in place when OnPaint runs.
			Init();
	
			this.Invalidate();
			base.OnResize (e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			Init();
			this.Invalidate();			
			base.OnSizeChanged (e);
		}
	}
}
