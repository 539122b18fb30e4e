// Stands in for the label designer engine's design surface (labeleditor): it keeps the label
// header and a list of fields and draws them as numbered frames over the background bitmap. The
// label files it writes are plain text, the same for the editable file (SaveToFile) and the
// scale's formats (Package*), one "key=value" a line:
//   LVersion=<n>  LabelIndex=<n>  LabelmodeIndex=<n>  Width=<n>  Height=<n>
//   Field=<index>,<x>,<y>,<w>,<h>,<kind>,<mask>,<blackprint>     (one line per field)
// SaveToFile gzips the text when the file name ends in .gz (the designer's archived label file).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace ClassLibrary
{
    public enum LoadDataOption { loNULL }

    /// <summary>
    /// 标签头
    /// </summary>
    public class LabelItemsInfo
    {
        private int lversion = 0;
        private int labelindex = 0;
        private int labelmodeindex = 0;
        public int LVersion { get { return lversion; } set { lversion = value; } }
        public int LabelIndex { get { return labelindex; } set { labelindex = value; } }
        public int LabelmodeIndex { get { return labelmodeindex; } set { labelmodeindex = value; } }
    }

    /// <summary>
    /// 标签上的一个字段：序号、位置、大小、种类、掩码、黑色打印
    /// </summary>
    internal class labelfield
    {
        public int Index, X, Y, W, H, Kind, Mask, BlackPrint;
        public override string ToString()
        {
            return string.Join(",", new int[] { Index, X, Y, W, H, Kind, Mask, BlackPrint });
        }
    }

    public class labeleditor : UserControl
    {
        private LabelItemsInfo labelitems = new LabelItemsInfo();
        private List<labelfield> fields = new List<labelfield>();
        private string labelno = "";
        private string backgroundfile = "";
        private Bitmap background = null;
        private int coefficient = 1;
        private RuleAndGrid hrule = null;
        private RuleAndGrid vrule = null;

        public LabelItemsInfo LabelItems { get { return labelitems; } }
        public string LabelNo { get { return labelno; } set { labelno = value; } }
        public string BackGroundFile { get { return backgroundfile; } set { backgroundfile = value; } }
        public int Coefficient { get { return coefficient; } set { coefficient = Math.Max(1, value); Invalidate(); } }

        public labeleditor()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }
        public void setRule(RuleAndGrid hRule, RuleAndGrid vRule)
        {
            hrule = hRule;
            vrule = vRule;
        }
        public void Clear()
        {
            fields.Clear();
            Invalidate();
        }
        public void AddScr(int index, int x, int y, int w, int h, int kind, int mask, int blackPrint)
        {
            fields.Add(new labelfield { Index = index, X = x, Y = y, W = w, H = h, Kind = kind, Mask = mask, BlackPrint = blackPrint });
            Invalidate();
        }
        /// <summary>
        /// 载入背景图，在尺上标出最后一个字段
        /// </summary>
        public void InitLabel()
        {
            if (File.Exists(backgroundfile))
            {
                // 经由流读写文件：路径交给 GDI+ 本身时不经过 Mono 的路径映射
                using (FileStream fs = File.OpenRead(backgroundfile))
                using (Bitmap b = new Bitmap(fs)) background = new Bitmap(b);
            }
            MarkRules();
            Invalidate();
        }
        /// <summary>
        /// 方向键移动最后一个字段，每次一个像素
        /// </summary>
        public void LabelKeyDown(KeyEventArgs e)
        {
            if (fields.Count == 0) return;
            labelfield f = fields[fields.Count - 1];
            switch (e.KeyCode)
            {
                case Keys.Left: f.X--; break;
                case Keys.Right: f.X++; break;
                case Keys.Up: f.Y--; break;
                case Keys.Down: f.Y++; break;
                default: return;
            }
            e.Handled = true;
            Invalidate();
        }
        /// <summary>
        /// 移动结束：在尺上标出字段的新位置
        /// </summary>
        public void LabelKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) MarkRules();
        }
        private void MarkRules()
        {
            if (fields.Count == 0) return;
            labelfield f = fields[fields.Count - 1];
            if (hrule != null) hrule.SetMark(f.X, f.W);
            if (vrule != null) vrule.SetMark(f.Y, f.H);
        }

        #region 保存和载入
        public void SaveToFile(string filename)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("LVersion=" + labelitems.LVersion);
            sb.AppendLine("LabelIndex=" + labelitems.LabelIndex);
            sb.AppendLine("LabelmodeIndex=" + labelitems.LabelmodeIndex);
            sb.AppendLine("Width=" + Width);
            sb.AppendLine("Height=" + Height);
            foreach (labelfield f in fields) sb.AppendLine("Field=" + f);
            if (Path.GetExtension(filename).ToLower() != ".gz")
            {
                File.WriteAllText(filename, sb.ToString());
                return;
            }
            byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
            using (GZipStream gz = new GZipStream(File.Create(filename), CompressionMode.Compress)) gz.Write(data, 0, data.Length);
        }
        public void LoadToFile(string filename, LoadDataOption option)
        {
            foreach (string line in File.ReadAllLines(filename))
            {
                int n = line.IndexOf('=');
                if (n < 0) continue;
                string value = line.Substring(n + 1).Trim();
                switch (line.Substring(0, n).Trim())
                {
                    case "LVersion": labelitems.LVersion = Convert.ToInt32(value); break;
                    case "LabelIndex": labelitems.LabelIndex = Convert.ToInt32(value); break;
                    case "LabelmodeIndex": labelitems.LabelmodeIndex = Convert.ToInt32(value); break;
                    case "Width": Width = Convert.ToInt32(value); break;
                    case "Height": Height = Convert.ToInt32(value); break;
                    case "Field":
                        string[] t = value.Split(',');
                        AddScr(Convert.ToInt32(t[0]), Convert.ToInt32(t[1]), Convert.ToInt32(t[2]), Convert.ToInt32(t[3]),
                            Convert.ToInt32(t[4]), Convert.ToInt32(t[5]), Convert.ToInt32(t[6]), Convert.ToInt32(t[7]));
                        break;
                }
            }
        }
        // 秤的各种格式在此都写同样的字段
        public void Package(string filename) { SaveToFile(filename); }
        public void PackageESL(string filename) { SaveToFile(filename); }
        public void PackageOLD(string filename) { SaveToFile(filename); }
        public void PackageMap(string filename) { SaveToFile(filename); }
        public void PackageOLDMap(string filename) { SaveToFile(filename); }
        public void Package320X240ColorData(string filename) { SaveToFile(filename); }
        #endregion

        #region 绘制
        /// <summary>
        /// 把标签（背景图和字段）存为位图
        /// </summary>
        public void Getmap(string filename)
        {
            using (Bitmap b = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(BackColor);
                    Render(g);
                }
                using (FileStream fs = File.Create(filename)) b.Save(fs, ImageFormat.Bmp);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics);
        }
        private void Render(Graphics g)
        {
            g.ScaleTransform(coefficient, coefficient);
            if (background != null) g.DrawImage(background, 0, 0, background.Width, background.Height);
            foreach (labelfield f in fields)
            {
                g.DrawRectangle(Pens.Black, f.X, f.Y, f.W, f.H);
                g.DrawString(f.Index.ToString(), Font, Brushes.Black, f.X + 1, f.Y + 1);
            }
        }
        #endregion
    }
}
