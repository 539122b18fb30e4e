// Stands in for the label designer engine's drawable element (EditorItem) and its option enums:
// the caption is drawn with a GDI+ font instead of the scale's bitmap fonts, and a QR code
// element as a framed square of its rectangle.
using System;
using System.Drawing;

namespace VELLAVO.Class
{
    /// <summary>
    /// 秤的点阵字体编号 0..19（语言文件 [FontSize] 节的编号）
    /// </summary>
    public enum FontOption
    {
        Font0, Font1, Font2, Font3, Font4, Font5, Font6, Font7, Font8, Font9,
        Font10, Font11, Font12, Font13, Font14, Font15, Font16, Font17, Font18, Font19
    }
    /// <summary>
    /// 旋转角度
    /// </summary>
    public enum LabelEddy { Eddy0, Eddy90, Eddy180, Eddy270 }
    public enum BackgroundColor { Black, White, Brown, Red, Orange, Yellow, Green, Blue, Purple, Darkgrey, Cyan, Pink, Olivine, Transparent }
    public enum ForegroundColor { Black, White, Brown, Red, Orange, Yellow, Green, Blue, Purple, Darkgrey, Cyan, Pink, Olivine, Transparent }

    public class EditorItem
    {
        // 颜色枚举的值即此表的序号
        private static readonly Color[] colors = { Color.Black, Color.White, Color.Brown, Color.Red, Color.Orange, Color.Yellow,
            Color.Green, Color.Blue, Color.Purple, Color.DarkGray, Color.Cyan, Color.Pink, Color.YellowGreen, Color.Transparent };
        // A QR code of version 1 has 21x21 modules: one pixel each until SetRect gives a size.
        private Rectangle rect = new Rectangle(0, 0, 21, 21);
        private int background = (int)BackgroundColor.White;
        private int foreground = (int)ForegroundColor.Black;

        public int Background { get { return background; } set { background = value; } }
        public int Foreground { get { return foreground; } set { foreground = value; } }

        public void SetRect(int width, int height)
        {
            rect = new Rectangle(rect.X, rect.Y, width, height);
        }
        /// <summary>
        /// 按字体画出文字，位图大小即文字的测量大小
        /// </summary>
        public Bitmap DrawFont(FontOption mode, string caption, BackgroundColor background, ForegroundColor foreground)
        {
            Font font = ClassLibrary.LEDDrawerProvider.GetFont(mode);
            SizeF size;
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                size = g.MeasureString(caption, font);
            }
            Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(size.Width)), Math.Max(1, (int)Math.Ceiling(size.Height)));
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush br = new SolidBrush(colors[(int)foreground]))
            {
                g.Clear(colors[(int)background]);
                g.DrawString(caption, font, br, 0, 0);
            }
            return bmp;
        }
        /// <summary>
        /// 二维码：以矩形的短边为边长的方块
        /// </summary>
        public Bitmap DrawQRCode()
        {
            int side = Math.Max(1, Math.Min(rect.Width, rect.Height));
            Bitmap bmp = new Bitmap(side, side);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(colors[foreground]))
            {
                g.Clear(colors[background]);
                g.DrawRectangle(pen, 0, 0, side - 1, side - 1);
            }
            return bmp;
        }
    }
}
