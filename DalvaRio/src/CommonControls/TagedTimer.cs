/*
 * Windows Forms timer with an extra object slot for caller data. Both constructors fill the slot
 * with a new object, so it reads non-null until a caller assigns null.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DalvaRio.CommonControls
{
    [ToolboxBitmap(@"D:\Mes Documents\Visual Studio Projects\Images\icone_tagtimer.bmp")]
    public class TagedTimer : System.Windows.Forms.Timer
    {
        private object tag;

        public TagedTimer(IContainer cont) : base(cont)
        {
            tag = new object();
        }

        public TagedTimer()
        {
            tag = new object();
        }

        public object Tag
        {
            set { tag = value; }
            get { return tag; }
        }
    }
}
