// Stands in for the label designer engine's ruler: a control drawing a tick every 10 units (a
// longer one every 50, the number every 100), the units zoomed by Coefficient; it lies
// horizontally when wider than high. The label editor marks its last field's span on it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClassLibrary
{
    public class RuleAndGrid : Control
    {
        public enum scaletype { pixel }

        private int coefficient = 1;
        private scaletype unit = scaletype.pixel;
        private int markstart = 0;
        private int marklength = 0;

        public int Coefficient { get { return coefficient; } set { coefficient = Math.Max(1, value); Invalidate(); } }
        public int RulerWidth { get { return Width; } set { Width = value; } }
        public int RulerHeight { get { return Height; } set { Height = value; } }
        public scaletype Unit { get { return unit; } set { unit = value; Invalidate(); } }

        public RuleAndGrid()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }
        /// <summary>
        /// 在尺上标出一段（标签坐标，未缩放）
        /// </summary>
        internal void SetMark(int start, int length)
        {
            markstart = start;
            marklength = length;
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            bool horizontal = Width >= Height;
            int length = horizontal ? Width : Height;
            int depth = horizontal ? Height : Width;
            if (marklength > 0)
            {
                int a = markstart * coefficient, l = marklength * coefficient;
                g.FillRectangle(Brushes.LightSkyBlue, horizontal ? new Rectangle(a, 0, l, depth) : new Rectangle(0, a, depth, l));
            }
            for (int v = 0; v * coefficient < length; v += 10)
            {
                int p = v * coefficient;
                int t = v % 50 == 0 ? depth / 2 : depth / 4;
                if (horizontal) g.DrawLine(Pens.Black, p, depth - t, p, depth);
                else g.DrawLine(Pens.Black, depth - t, p, depth, p);
                if (v % 100 == 0) g.DrawString(v.ToString(), Font, Brushes.Black, horizontal ? p + 1 : 1, horizontal ? 1 : p + 1);
            }
        }
    }
}
