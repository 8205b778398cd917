using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace DalvaRio.CommonControls
{
	public partial class MinMaxAvgChart
	{
		/// <summary>
		/// Creates the fonts, brushes and pens used by the painting, lays out graphRect for the
		/// current size and reduces the samples to one SampleInfo per pixel column of the plot.
		/// </summary>
		void Init()
		{
			TitleFont = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold);
			FontBold = new Font(Font, FontStyle.Bold);

			TextBrush = new SolidBrush(ForeColor);
			// A gradient brush cannot be built on an empty rectangle.
			if(Width > 0 && Height > 0)
			{
				float angle = (float)(Math.Atan((float)Size.Height / Size.Width) * 180 / Math.PI);
				BackBrush = new LinearGradientBrush(
					new Rectangle(0,0,Width,Height), BackColor, backcolor2, angle, false);
			}

			ThinBorderPen = new Pen(thinbordercolor);
			AvgPen = new Pen(avgtracecolor);
			// Same alpha as the MinTraceColor, MaxTraceColor and MaxValueColor setters.
			MinPen = new Pen(Color.FromArgb(128, mintracecolor));
			MaxPen = new Pen(Color.FromArgb(128, maxtracecolor));
			MaxValuePen = new Pen(Color.FromArgb(128, maxvaluecolor));
			AvgMaxValuePen = new Pen(maxvaluecolor);
			primarypen = new Pen(primarylinecolor);
			secondarypen = new Pen(secondarylinecolor);

			//LAYOUT...
			float firstXtitleW;
			float lastXtitleW;
			using(Bitmap bmp = new Bitmap(1,1))
			using(Graphics g = Graphics.FromImage(bmp))
			{
				maxYtitlesW = 0;
				foreach(string s in SubTitlesY)
					maxYtitlesW = Math.Max(maxYtitlesW, (int)Math.Ceiling(g.MeasureString(s, Font, Int32.MaxValue, StringFormat.GenericDefault).Width));

				firstXtitleW = g.MeasureString(SubTitlesX[0], Font, Int32.MaxValue, StringFormat.GenericDefault).Width;
				lastXtitleW = g.MeasureString(SubTitlesX[SubTitlesX.Length - 1], Font, Int32.MaxValue, StringFormat.GenericDefault).Width;
			}

			// Left: the Y labels end Font.Height/2 before the plot, and the first X label and the
			// X title are centred on its left edge.
			int left = 7 + (int)Math.Ceiling(Math.Max(maxYtitlesW + Font.Height/2, firstXtitleW/2));
			// Right: the Y labels start 2 pixels after the plot, and the last X label is centred
			// on its right edge.
			int right = 7 + (int)Math.Ceiling(Math.Max(maxYtitlesW + 2, lastXtitleW/2));
			// Top: the title line, then the upper X labels drawn Font.Height/2 above the plot.
			int top = 7 + Math.Max(TitleFont.Height, FontBold.Height) + 2 + Font.Height + Font.Height/2;
			// Bottom: the lower X labels, then the X title.
			int bottom = 2 + Font.Height + Font.Height/2 + FontBold.Height + 7;

			graphRect = new Rectangle(left, top, Width - left - right, Height - top - bottom);

			//COMPUTING ONE SAMPLE PER PIXEL COLUMN...
			// Column c takes the samples from c*n/columns up to (c+1)*n/columns; with fewer
			// samples than columns, a column repeats the sample it falls on.
			computedSamples = new ArrayList();
			int columns = graphRect.Width - 1;
			if(samples.Length > 0)
			{
				int c;
				for(c = 0; c < columns; c++)
				{
					int first = (int)((long)c * samples.Length / columns);
					int last = (int)((long)(c + 1) * samples.Length / columns);
					if(last <= first) last = first + 1;

					SampleInfo info = new SampleInfo();
					info.MinValue = float.MaxValue;
					info.MaxValue = float.MinValue;
					float sum = 0;
					int k;
					for(k = first; k < last; k++)
					{
						info.MinValue = Math.Min(info.MinValue, samples[k].MinValue);
						info.MaxValue = Math.Max(info.MaxValue, samples[k].MaxValue);
						sum += samples[k].Value;
					}
					info.Value = sum / (last - first);
					computedSamples.Add(info);
				}
			}

			init = true;
		}
	}
}
