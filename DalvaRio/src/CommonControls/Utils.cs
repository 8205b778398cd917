using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvaRio.CommonControls
{
    /// <summary>
    /// Abstract only so it cannot be instantiated. All its members are static drawing helpers.
    /// </summary>
    public abstract class Utils
    {
		/// <summary>
		/// Get a round edges <see cref="GraphicsPath"/>
		/// </summary>
		/// <param name="width">Width of the <see cref="GraphicsPath"/></param>
		/// <param name="height">Height of the <see cref="GraphicsPath"/></param>
		/// <param name="rad">Radius of the round edges</param>
		/// <returns><see cref="GraphicsPath"/> with the asked size and round edges.</returns>
		internal static GraphicsPath GetRoundPath(int width,int height,int rad)
		{
			return GetRoundPath(width,height,rad,1);
		}

		/// <summary>
		/// Get a round edges <see cref="GraphicsPath"/>
		/// </summary>
		/// <param name="width">Width of the <see cref="GraphicsPath"/></param>
		/// <param name="height">Height of the <see cref="GraphicsPath"/></param>
		/// <param name="rad">Radius of the round edges</param>
		/// <param name="penWidth">Width of the <see cref="Pen"/> used to draw the <see cref="GraphicsPath"/>.</param>
		/// <returns><see cref="GraphicsPath"/> with the asked size and round edges.</returns>
		internal static GraphicsPath GetRoundPath(int width,int height,int rad, int penWidth)
		{			
			//create a new GraphicsPath
			GraphicsPath RoundRect = new GraphicsPath();
			
			//variables for easier modification
			int d = rad;	// Radius
			int w = width;	// Width
			int h = height;// Height
			// Insetting by half the pen width, rounded up, keeps the stroke inside the requested
			// size. A pen width of 1 gives p = 1, and a pen width of 3 gives p = 2.
			int p = (int)Math.Ceiling((float)penWidth / 2);

			//draw lines and round edges
			RoundRect.StartFigure();
			// Each Bezier rounds one corner with both control points on that corner, and the path
			// joins the straight edges between them. With rad 10 and p 1, the top-left corner runs
			// from (1, 11) to (11, 1).
			RoundRect.AddBezier(p, d + p, p, p, p, p, d + p, p);
			RoundRect.AddBezier(w - d - p, p, w - p, p, w - p, p, w - p, d + p);
			RoundRect.AddBezier(w - p, h - d - p, w - p, h - p, w - p, h - p, w - d - p, h - p);
			RoundRect.AddBezier(d + p, h - p, p, h - p, p, h - p, p, h - d - p);
			RoundRect.CloseFigure();

			return RoundRect;
		}

		internal static GraphicsPath GetRectPath(int width,int height)
		{
			GraphicsPath rect = new GraphicsPath();
			
			rect.StartFigure();
			
			rect.AddLine(0, 0, width, 0);
			rect.AddLine(width, 0, width, height);
			rect.AddLine(width, height, 0, height);
			rect.AddLine(0, height, 0, 0);
			
			rect.CloseFigure();
			return rect;
		}

		/// <summary>
		/// Get the text origin for drawing.
		/// </summary>
		internal static PointF GetTextOrigin(Graphics g, float Height, float Width, ContentAlignment ca, Font Font, string Text)
		{
			float X = 0, Y = 0;
			switch (ca)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					Y = 1;				//Border compensation
					break;

				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					// Height 20 and Font.Height 13 give Y = (20 - 1 - 13) / 2 = 3.
					Y = ((Height - 1 - Font.Height) / 2);
					break;

				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					Y = Height - 2 - Font.Height;
					break;
			}

			switch (ca)
			{

				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					X = ((Width - 1 - g.MeasureString(Text, Font, (int)Width - 1).Width) / 2);
					break;

				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					X = 1;
					break;

				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					// Text wider than the area falls back to left alignment so its start stays
					// visible.
					if (g.MeasureString(Text, Font, (int)Width - 1).Width > (Width - 1))
						X = 1;
					else
						X = (Width - 1 - g.MeasureString(Text, Font, (int)Width - 1).Width);
					break;
			}
			return new PointF(X, Y);
		}
	}
}
