/*
 * TextBox that redraws its border while its BorderStyle is FixedSingle. After the base window
 * procedure handles each paint or non-client paint message, it draws a rectangle in BorderColor
 * and BorderWidth over the control's outer edge. Other border styles are left to the native
 * drawing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AutoIP
{
    public class YTestBox : TextBox
    {
        /// <summary>
        /// 边框颜色
        /// </summary>
        [Description("边框颜色")]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 边框宽度
        /// </summary>
        [Description("边框宽度")]
        public int BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
                this.Invalidate();
            }
        }
        private Color borderColor = Color.Black;
        private int borderWidth = 1;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (this.BorderStyle == BorderStyle.FixedSingle)
            {
                // Even widths drop by one, so 2 becomes 1; the setter's Invalidate brings a
                // repaint with the odd width.
                if (BorderWidth % 2 == 0)
                {
                    BorderWidth -= 1;
                }
                const int WM_PAINT = 0xF;
                const int WM_NCPAINT = 0x0085;
                if (m.Msg == WM_PAINT || m.Msg == WM_NCPAINT)
                {
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        using (Pen pen = new Pen(this.BorderColor, this.BorderWidth))
                        {
                            // Width-1 and Height-1 keep the right and bottom lines on the last
                            // pixel inside the window, since DrawRectangle covers x through
                            // x+width inclusive.
                            g.DrawRectangle(pen, 0, 0, this.Size.Width - 1, this.Size.Height - 1);
                        }
                    }
                }
            }
        }
    }
}
