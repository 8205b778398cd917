/*
 * Panel with a rounded title bar that collapses to the bar's height and expands again when the
 * triangle or title text is clicked. Toggle is the only code that flips the open flag: it saves
 * Size before collapsing and restores it when opening, and OnClick calls it. TitleWidth, measured
 * from the bold title, bounds the clickable area checked by the click and mouse handlers. OnPaint
 * draws the bar, outline, title and triangle from the open flag and TitleBackColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvaRio.CommonControls
{
    [ToolboxBitmap(@"D:\Mes Documents\Visual Studio Projects\Images\icone_toggle_panel.bmp")]
    public class TogglePanel : Panel
    {
        private bool open = true;														// True si ouvert 
        private string title = "Title";													// Titre encadré
        private System.Drawing.SolidBrush tBrush;
        private Pen tPen;
        private Color tColor;
        /// <summary>
        /// Pixel width of the title in bold, used by the hit tests. Only the constructor and the
        /// Title setter measure it, each through a Graphics taken from a scratch 10x10 bitmap.
        /// </summary>
        int TitleWidth;
        /// <summary>
        /// Size just before the last collapse; Toggle restores it when opening.
        /// </summary>
        Size LastSize;

        /// <summary>
        /// The control paints itself with double buffering and repaints fully on every resize,
        /// because the rounded outline depends on Width and Height.
        /// </summary>
        public TogglePanel()
        {
            // Préparation
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);

            tColor = SystemColors.ControlDark;
            tBrush = new SolidBrush(tColor);
            tPen = new Pen(tBrush);


            Bitmap tempBitmap = new Bitmap(10,10);
            Graphics g = Graphics.FromImage(tempBitmap);
            // Passing Int32.MaxValue as the layout width keeps the measured title on one line.
            using (Font bold = new Font(this.Font, FontStyle.Bold)) TitleWidth = (int)Math.Ceiling(g.MeasureString(title, bold, Int32.MaxValue, StringFormat.GenericDefault).Width);
            g.Dispose();
            tempBitmap.Dispose();
        }

        /// <summary>
        /// The pen and brush live as long as the control and are released only on explicit
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                tPen.Dispose();
                tBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool Open
        {
            set
            {
                // A change goes through Toggle, like a click on the title, so the open size is
                // saved or restored and the panel repaints.
                if (value != open)
                {
                    Toggle();
                }
            }
            get
            {
                return open;
            }
        }

        public Color TitleBackColor
        {
            set
            {
                if (value != tColor)
                {
                    tBrush.Color = value;
                    // The pen was built from the brush, so it is given the brush again after the
                    // color change so the outline follows the new color too.
                    tPen.Brush = tBrush;
                    tColor = value;
                    Invalidate();
                }
            }
            get
            {
                return tColor;
            }
        }


        public string Title
        {
            set
            {
                if (value != title)
                {
                    title = value;

                    Bitmap tempBitmap = new Bitmap(10, 10);
                    Graphics g = Graphics.FromImage(tempBitmap);
                    using (Font bold = new Font(this.Font, FontStyle.Bold)) TitleWidth = (int)Math.Ceiling(g.MeasureString(title, bold, Int32.MaxValue, StringFormat.GenericDefault).Width);
                    g.Dispose();
                    tempBitmap.Dispose();

                    Invalidate();
                }
            }
            get
            {
                return title;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // A height below 20 would cut the title bar. Setting Size here raises the resize
            // again, but at height 20 the check fails, so the recursion ends. OnSizeChanged
            // repeats the same clamp.
            if(Size.Height < 20)
                Size = new Size(Size.Width, 20);

            base.OnResize(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (Size.Height < 20)
                Size = new Size(Size.Width, 20);

            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            GraphicsPath path;
            // When collapsed, the path is built 40 high rather than at the control's height. Its
            // bottom corners then fall outside the 20 or 22 pixel control, and only the rounded
            // top corners and the sides show.
            if (open)
                path = Utils.GetRoundPath(Width - 1, Height, 10);
            else
                path = Utils.GetRoundPath(Width - 1, 40, 10);

            Region r = new Region(path);
            // Clipping the rounded shape to the top 20 pixels gives the filled title bar; below
            // it, only the outline is drawn.
            r.Intersect(new Rectangle(0, 0, Width, 20));

            tPen.Width = 3;
            g.FillRegion(tBrush, r);
            g.DrawPath(tPen, path);					// Contour

            // Texte
            using (Font bold = new Font(this.Font, FontStyle.Bold)) g.DrawString(title, bold, SystemBrushes.Window, 17, 3);

            // Puces visible et non visible
            DrawTri(g);
            r.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// Fills a small triangle by drawing a zigzag polyline across its rows, then adds edge
        /// lines for light and shade. It points down over y 7 to 12 when open and right over x 6 to
        /// 11 when closed. The three pens are created and disposed on each call.
        /// </summary>
        private void DrawTri(Graphics g)
        {
            Pen DarkPen = new Pen(Color.FromArgb(159, 159, 159));		// Ombre	(R159 V159 B159)
            Pen LightPen = new Pen(Color.FromArgb(199, 199, 199));		// Lumière	(R199 V199 B199)
            Pen NormalPen = new Pen(Color.FromArgb(117, 117, 117));		// Lumière	(R117 V117 B117)

            if (open)
            {							// Si Tri visible

                // Ombre
                g.DrawLines(DarkPen, new Point[]{
							new Point(4,7),
							new Point(15,7),
							new Point(14,8),
							new Point(5,8),
							new Point(6,9),
							new Point(13,9),
							new Point(12,10),
							new Point(7,10),
							new Point(8,11),
							new Point(11,11),
							new Point(10,12),
							new Point(9,12)});

                // Lumière
                g.DrawLine(LightPen, new Point(4, 7), new Point(15, 7));
                g.DrawLine(NormalPen, new Point(15, 7), new Point(10, 12));
            }
            else
            {						// Sinon

                // Ombre
                g.DrawLines(DarkPen, new Point[]{
							new Point(6,4),
							new Point(6,15),
							new Point(7,14),
							new Point(7,5),
							new Point(8,6),
							new Point(8,13),
							new Point(9,12),
							new Point(9,7),
							new Point(10,8),
							new Point(10,11),
							new Point(11,10),
							new Point(11,9)});

                // Lumière
                g.DrawLine(LightPen, new Point(6, 4), new Point(6, 14));
                g.DrawLine(LightPen, new Point(6, 4), new Point(10, 8));
                g.DrawLine(NormalPen, new Point(6, 15), new Point(11, 10));
            }
            DarkPen.Dispose();
            LightPen.Dispose();
            NormalPen.Dispose();
        }

        protected override void OnClick(EventArgs e)
        {
            Point mousePosition = PointToClient(MousePosition);			// Get mouse position
            bool UnderTitle = false;
            // The hit area covers the triangle and the title text drawn from x 17, with exclusive
            // bounds. Example: TitleWidth 40 accepts x 4 to 56 and y 4 to 15. A click elsewhere on
            // the panel only raises Click.
            if ((mousePosition.X > 3) && (mousePosition.X < (17 + TitleWidth)) && (mousePosition.Y > 3) && (mousePosition.Y < 16))
            {
                UnderTitle = true;
            }

            if (UnderTitle)
                Toggle();		// Toogle if mouse click on Triangle

            base.OnClick(e);
        }

        /// <summary>
        /// Collapsing keeps the width and sets the height to 20 with no border or 22 with one.
        /// Opening restores LastSize exactly as saved, replacing any width change made while
        /// collapsed.
        /// </summary>
        public void Toggle()
        {
            open = !open;
            if (!open)
            {
                LastSize = Size;
                int hb = BorderStyle == BorderStyle.None ? 20 : 22;
                this.Size = new Size(this.Size.Width, hb);
            }
            else
            {
                Size = LastSize;
            }
            // Redessine toute la fenetre
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The same hit test as OnClick, here and in OnMouseLeave and OnMouseMove, shows the
            // hand cursor only over the clickable title area.
            Point mousePosition = PointToClient(MousePosition);			// Get mouse position
            bool UnderTitle = false;
            if ((mousePosition.X > 3) && (mousePosition.X < (17 + TitleWidth)) && (mousePosition.Y > 3) && (mousePosition.Y < 16))
            {
                UnderTitle = true;
            }

            if (UnderTitle)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Point mousePosition = PointToClient(MousePosition);			// Get mouse position
            bool UnderTitle = false;
            if ((mousePosition.X > 3) && (mousePosition.X < (17 + TitleWidth)) && (mousePosition.Y > 3) && (mousePosition.Y < 16))
            {
                UnderTitle = true;
            }

            if (UnderTitle)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point mousePosition = PointToClient(MousePosition);			// Get mouse position
            bool UnderTitle = false;
            if ((mousePosition.X > 3) && (mousePosition.X < (17 + TitleWidth)) && (mousePosition.Y > 3) && (mousePosition.Y < 16))
            {
                UnderTitle = true;
            }

            if (UnderTitle)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Draws FixedSingle as one rectangle and Fixed3D as light top-left and dark bottom-right
        /// lines; BorderStyle.None draws nothing.
        /// </summary>
        private void DrawBorder(Graphics g)
        {
            switch (BorderStyle)
            {
                case BorderStyle.FixedSingle:		// Dessin normal
                    g.DrawRectangle(SystemPens.WindowText, 0, 0, Width - 1, Height - 1);
                    break;

                case BorderStyle.Fixed3D:			// Dessin 3D
                    g.DrawLines(SystemPens.ControlLight, new Point[] { new Point(0,20),new Point(0,0),new Point(Width - 1,0)});
                    g.DrawLines(SystemPens.ControlDark, new Point[] { new Point(Width - 1,1),new Point(Width - 1,Height - 1),new Point(1,Height - 1)});
                    break;
            }
        }
    }
}
