/*
 * Label that leaves its background unpainted and gives its window the Win32 extended transparent
 * style, so whatever lies behind shows through around the text. Since the label never repaints
 * that background itself, a move recreates the window handle and a resize only invalidates.
 */
using System;
using System.Windows.Forms;

namespace DalvaRio.CommonControls
{
    public class TransparentLabel : Label
    { 
        /// <summary>
        /// Value of the Win32 WS_EX_TRANSPARENT extended window style, 0x20.
        /// </summary>
        private const int WS_EX_TRANSPARENT = 32;
		
        public TransparentLabel()
        {
            this.SetStyle( ControlStyles.ResizeRedraw, true );
            this.SetStyle( ControlStyles.DoubleBuffer, false );
            this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {   
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.Invalidate();
        }

        protected override void OnMove(EventArgs e)
        {
            base.RecreateHandle();

        }
    }
}
