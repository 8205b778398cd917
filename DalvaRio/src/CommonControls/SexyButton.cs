/*
 * Draws a clickable control with a filled outline, an optional gradient face, hover and pressed
 * overlays, an image taken from an ImageList and a text label. Property setters store the value
 * and invalidate. The colour and angle setters also rebuild the cached gradient brushes through
 * ChangeBrush, and the border colour setter rebuilds the pen and brush. The mouse handlers keep
 * two flags that OnPaint reads: they choose the overlay strength and shift the image and text one
 * pixel while pressed. A click on an enabled button whose DialogResult is not None climbs the
 * parent chain and gives that result to the first Form it finds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DalvaRio.CommonControls;

namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Summary description for SexyButton.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(@"D:\Mes Documents\Visual Studio Projects\Images\icone_sexy_button.bmp")]
	public class SexyButton : System.Windows.Forms.Control
	{
		#region Constantes

		/// <summary>
		/// Each dimension is clamped to at least this in OnResize and OnSizeChanged. OnClick also
		/// uses it as the maximum number of parent levels it climbs when looking for a Form.
		/// </summary>
		private const int MINSIZE = 16;

		#endregion
		#region Propriétés privées

		private System.Windows.Forms.ImageList il = null;
		/// <summary>
		/// -1 means no image. OnPaint draws an image only when this index is in 0..Count-1 of the
		/// current list.
		/// </summary>
		private int imgidx = -1;

		/// <summary>
		/// intc and finalc are the start and end colours of the enabled gradient. intc alone fills
		/// the face when GradientType is None. hoverc is blended over the face at alpha 60 on hover
		/// and 120 while pressed.
		/// </summary>
		private Color intc;
		private Color finalc;
		private Color borderc;
		private Color hoverc;

		private bool antialias;

		private GradientType gt;
		private double ga;

		/// <summary>
		/// bPen draws the outline when enabled. It is built from bBrush, so the BorderColor setter
		/// replaces both together.
		/// </summary>
		private System.Drawing.Pen bPen;
		private System.Drawing.SolidBrush bBrush;

		/// <summary>
		/// These four brushes cover the rectangle the control had when ChangeBrush last ran, which
		/// is why every resize rebuilds them. lBrushDis is the disabled gradient, which runs
		/// between system Window and Control colours.
		/// </summary>
		private System.Drawing.Drawing2D.LinearGradientBrush lBrush;
		private System.Drawing.Drawing2D.LinearGradientBrush lBrushDis;
		private System.Drawing.Drawing2D.LinearGradientBrush lb1;
		private System.Drawing.Drawing2D.LinearGradientBrush lb2;

		private System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.None;

		/// <summary>
		/// MouseOn is set on enter and hover and cleared on leave. MouseDwn is set only by a
		/// left-button press and cleared by any button release. Both are cleared when the parent's
		/// visibility changes.
		/// </summary>
		private bool MouseOn;
		private bool MouseDwn;

		private System.Drawing.ContentAlignment ta;

		private HorizontalAlignment taimg;

		private System.Drawing.StringFormat sf;

		#endregion
		#region Propriétés

		public System.Windows.Forms.ImageList ImageList 
		{
			set
			{
				il = value;

				if (il != null)
				{
					// The index is reset when it is past the end. For example, with 3 images
					// Count-1 is 2, so an index of 3 becomes -1. A null list leaves the index
					// unchanged, and OnPaint then draws no image.
					if (il.Images.Count -1 < ImageIndex)
					{
						ImageIndex = -1;
					}
				}

				Invalidate();
			}
			get
			{
				return il;
			}
		}

		public new bool Enabled 
		{
			set 
			{
				// Refresh repaints at once, so the disabled colours appear immediately. Because
				// this property hides the base one with new, code that sets Enabled through a
				// Control reference bypasses this setter.
				base.Enabled = value;
				Refresh();
			}
			get 
			{
				return base.Enabled;
			}
		}

		[
		System.ComponentModel.TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter)),
		System.ComponentModel.Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))
		]
		public int ImageIndex
		{
			set
			{
				// No range check is made here. An out-of-range index is kept and simply draws no
				// image.
				imgidx = value;
				Invalidate();
			}
			get
			{
				return imgidx;
			}
		}

		public System.Drawing.Color IntermediateColor 
		{
			set 
			{
				intc = value;
				ChangeBrush();
				Invalidate();
			}
			get 
			{
				return intc;
			}
		}

		public System.Drawing.Color FinalColor
		{
			set 
			{
				finalc = value;
				ChangeBrush();
				Invalidate();
			}
			get 
			{
				return finalc;
			}
		}

		public System.Drawing.Color BorderColor
		{
			set 
			{
				borderc = value;

				// Brush and pen are rebuilt from the new color; the old ones are disposed.
				bPen.Dispose();
				bBrush.Dispose();
				bBrush = new SolidBrush(borderc);
				bPen = new Pen(bBrush, 1);

				Invalidate();
			}
			get 
			{
				return borderc;
			}
		}

		public System.Windows.Forms.DialogResult DialogResult 
		{
			set 
			{
				// The value is only stored; OnClick reads it after a click.
				dr = value;
			}
			get 
			{
				return dr;
			}
		}

		public bool UseAntialiasing 
		{
			set 
			{
				antialias = value;
				Invalidate();
			}
			get 
			{
				return antialias;
			}
		}

		/// <summary>
		/// Only invalidates, because OnPaint chooses between the cached brushes and the solid fill
		/// at paint time.
		/// </summary>
		public GradientType GradientType 
		{
			set 
			{
				gt = value;
				Invalidate();
			}
			get 
			{
				return gt;
			}
		}

		public double GradientAngle 
		{
			set 
			{
				// The angle is passed to LinearGradientBrush as float degrees, so the brushes must
				// be rebuilt.
				ga = value;
				ChangeBrush();
				Invalidate();
			}
			get 
			{
				return ga;
			}
		}

		public System.Drawing.ContentAlignment TextAlign 
		{
			set 
			{
				ta = value;
				Invalidate();
			}
			get 
			{
				return ta;
			}
		}

		public System.Drawing.Color HoverColor 
		{
			set 
			{
				hoverc = value;
				Invalidate();
			}
			get 
			{
				return hoverc;
			}
		}

		public System.Windows.Forms.HorizontalAlignment ImageAlign 
		{
			set 
			{
				taimg= value;
				Invalidate();
			}
			get 
			{
				return taimg;
			}
		}

		#endregion 

		public SexyButton()
		{
			// With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint, and
			// DoubleBuffer paints it off screen. ResizeRedraw repaints the whole control after
			// each resize.
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.ResizeRedraw,true);
			SetStyle(ControlStyles.DoubleBuffer,true);

			intc = System.Drawing.SystemColors.Control;
			finalc = System.Drawing.SystemColors.Window;
			borderc = System.Drawing.SystemColors.WindowText;
			hoverc = System.Drawing.Color.SteelBlue;
			antialias = true;

			gt = DalvaRio.CommonControls.GradientType.Linear;
			// LinearGradientBrush measures the angle clockwise from the x-axis, so 270 runs the
			// gradient upward: intc at the bottom and finalc at the top.
			ga = 270;

			// These must exist before the BorderColor setter can run, because it disposes them
			// first.
			bBrush = new SolidBrush(borderc);
			bPen = new Pen(bBrush, 1);

			Size = new Size(110, 24); // Size par défaut
			MouseOn = false;
			ta = System.Drawing.ContentAlignment.MiddleCenter;

			// This needs the colours, the angle and the Size set above, since the brushes are
			// sized from Width and Height.
			ChangeBrush(); 
			taimg = System.Windows.Forms.HorizontalAlignment.Left;
			il = new System.Windows.Forms.ImageList(); 

			sf = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
		}

		protected override void OnPaint(PaintEventArgs e) 
		{
			System.Drawing.Graphics g = e.Graphics;
			// The path and region are made on each paint and disposed at the end.
			System.Drawing.Drawing2D.GraphicsPath Path = Utils.GetRoundPath(Width -1, Height -1, 10);
			System.Drawing.Region RoundReg = new Region(Path);

			g.SmoothingMode =(antialias?SmoothingMode.AntiAlias:SmoothingMode.None);

			// A GradientType value other than Linear or None leaves the face unfilled by this
			// switch.
			switch (GradientType)
			{
				case GradientType.Linear :
					if (Enabled)
					{
						g.FillRegion(lBrush, RoundReg);
					}
					else
					{
						g.FillRegion(lBrushDis, RoundReg);
					}
					break;
					
				case GradientType.None :
					if (Enabled)
					{
						using (SolidBrush fill = new SolidBrush(intc)) g.FillRegion(fill, RoundReg);
					}
					else
					{
						g.FillRegion(System.Drawing.SystemBrushes.ControlDark, RoundReg);
					}
					break;
			}

			if (Enabled)
			{
				// The pressed overlay needs the pointer to still be over the control. Dragging off
				// while holding the button drops the overlay, but MouseDwn keeps the text and
				// image shifted until release.
				if (MouseOn && MouseDwn)
				{
					System.Drawing.SolidBrush hover = new System.Drawing.SolidBrush(Color.FromArgb(120, hoverc));
					g.FillRegion(hover, RoundReg);
					hover.Dispose();
				}
				else if(MouseOn)
				{
					System.Drawing.SolidBrush hover = new System.Drawing.SolidBrush(Color.FromArgb(60, hoverc));
					g.FillRegion(hover, RoundReg);
					hover.Dispose();
				}
			}

			System.Drawing.Image img = null;
			if (il != null)
			{
				if (imgidx >= 0 && imgidx < il.Images.Count)
				{
					img = il.Images[imgidx];
				}
			}

			if (img!= null)
			{
				System.Drawing.PointF p = GetImageOrigin(e.Graphics, img);
				// The one-pixel down-right shift while pressed is applied to both the image and
				// the text, so they move together.
				if (MouseDwn)
				{
					p = new PointF(p.X + 1, p.Y + 1);
				}
				e.Graphics.DrawImage(img,p);
			}

			System.Drawing.PointF pt = GetTextOrigin(g);
			if (MouseDwn)
			{
				pt = new System.Drawing.PointF(pt.X + 1, pt.Y + 1);				
			}
			using (SolidBrush textBrush = new SolidBrush(Enabled?ForeColor:System.Drawing.SystemColors.ControlDarkDark)) g.DrawString(Text, Font, textBrush, pt);

			// The outline is drawn last so it lies over the fill, the overlays, the image and the
			// text.
			g.DrawPath(Enabled?bPen:System.Drawing.SystemPens.ControlDarkDark, Path);
			RoundReg.Dispose();
			Path.Dispose();
		}

		protected override void OnResize(EventArgs e)
		{
			// Each dimension is clamped to at least MINSIZE; for example, 10x30 becomes 16x30.
			// Assigning a different Size re-enters these handlers once with a size that needs no
			// more clamping. ChangeBrush then fits the brushes to the final size.
			Size = new System.Drawing.Size((Size.Width < MINSIZE ? MINSIZE : Size.Width), (Size.Height < MINSIZE ? MINSIZE : Size.Height));
			ChangeBrush();
			base.OnResize(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			Size = new System.Drawing.Size((Size.Width < MINSIZE ? MINSIZE : Size.Width), (Size.Height < MINSIZE ? MINSIZE : Size.Height));
			ChangeBrush();
			base.OnSizeChanged(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			MouseOn = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			MouseOn = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			MouseOn = true;
			Invalidate();
			base.OnMouseHover (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Focus is taken before the button check, so any mouse button focuses the control, but
			// only the left one marks it pressed.
			Focus();

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				MouseDwn = true;
				Invalidate();
			}

			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Any button release clears the pressed state, whatever button was pressed.
			MouseDwn = false;
			Invalidate();
			base.OnMouseUp (e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged (e);
		}

		protected override void OnClick(EventArgs e)
		{
			// A disabled button raises no Click and sets no DialogResult.
			if (Enabled)
			{
				Focus();
				base.OnClick (e);

				if (dr != System.Windows.Forms.DialogResult.None)
				{
					int i = 0;
					Control c = Parent;
					// Climbs at most MINSIZE (16) levels, stopping at the first Form. Assigning
					// DialogResult on a form shown modally closes it.
					while (i < MINSIZE && c != null)
					{
						i++;
						if (c is Form)
						{
							((Form)c).DialogResult = dr;
							break;
						}
						c = c.Parent;
					}
				}
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
		}

		protected override void OnParentVisibleChanged(EventArgs e)
		{
			// Clearing both flags here means that, once the parent is shown again, neither overlay
			// nor the pressed shift appears until the mouse acts again.
			MouseDwn = false;
			MouseOn = false;
			base.OnParentVisibleChanged (e);
		}

		////////////////////////////////////////////////////// Draw/Write methods

		private PointF GetTextOrigin(Graphics g)
		{
			// y comes from the vertical part of TextAlign and x from the horizontal part. Only 89%
			// of the measured width counts as content. For example, text measured at 100 px on a
			// button 110 wide and centred gives contentwidth 89 and x = (109-89)/2 = 10. A font
			// height of 13 on a height of 24 gives a middle y of (24-1-13)/2 = 5.
			float x = 0;
			float y = 0;

			float contentwidth;
			SizeF s = g.MeasureString(Text, Font);
			contentwidth = (s.Width * 89 / 100);

			switch (ta)
			{	
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomRight:
				case ContentAlignment.BottomCenter:
					y = (Height - 2 - Font.Height);
					break;

				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.MiddleCenter:
					y = (Height - 1- Font.Height )/2;
					break;
				
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopRight:
				case ContentAlignment.TopCenter:
					y = 1;
					break;
			}
		
			switch (ta)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					x = ((Width -1 - contentwidth)/2);
					x = Math.Max(0, x);
					break;
				
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					x = 1;
					break;
				
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					// Text wider than the control falls back to x = 1. Otherwise it ends 3 px from
					// the right edge; for example, 110-3-89 gives 18.
					x= (contentwidth > Width -1)?(1):Width - 3 - contentwidth;
					break;
			}

			return new PointF(x,y);
		}
		

		private PointF GetImageOrigin(Graphics g, Image i)
		{
			// The image sits 5 px in from the chosen side when it fits with that margin. It is
			// pushed against the edge when it fits without the margin, and at x = 1 when it is
			// wider than the control. For example, a 16 px image on a width of 110 goes at 5
			// (Left) or 89 (Right). On a width of 18 it goes at 2.
			float x = 0;
			float y = 0;
			
			switch (taimg)
			{
				case HorizontalAlignment.Left :
					if (Width < i.Width)
					{
						x = 1;
					}
					else if (Width < 5 + i.Width)
					{
						x = (Width - i.Width);
					}
					else
					{
						x = 5;
					}
					break;

				case HorizontalAlignment.Right :
					if (Width < i.Width)
					{
						x = 1;
					}
					else if (Width < 5 + i.Width)
					{
						x= (Width - i.Width);
					}
					else
					{
						x = (Width - 5 - i.Width);
					}
					break;

				case HorizontalAlignment.Center :
				default :
					x = (Width - i.Width)/2;
					break;
			}
			
			// The division is integer division, so centring rounds toward zero: a height of 25
			// with a 16 px image gives y = 4.
			y = (Height - i.Height)/2;

			return new System.Drawing.PointF(x, y);
		}

		private void ChangeBrush() 
		{
			// Checking lBrush alone is enough, because all four brushes are created together.
			if (lBrush != null)
			{
				lBrush.Dispose();
				lBrushDis.Dispose();
				lb1.Dispose();
				lb2.Dispose();
			}
			lBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0,0,Width,Height), intc, finalc, (float)ga, false);
			lBrushDis = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0,0,Width,Height), System.Drawing.SystemColors.Window, System.Drawing.SystemColors.Control, (float)ga, false);
			// lb1 covers the left half plus one pixel, and lb2 starts one pixel left of centre.
			// For a width of 110 they span 0..56 and 54..110. At angle 0 they run finalc to intc
			// and intc back to finalc, meeting at intc in the middle.
			lb1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0,0,Width/2+1,Height), finalc, intc, 0, false);
			lb2 = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(Width/2 -1,0,Width/2+1,Height), intc, finalc, 0, false);		
		}
	}
}
