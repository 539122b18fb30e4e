// Stands in for the label designer engine's converter of old .SCR label files. This stand-in
// reads the .SCR as plain text, one record a line, fields separated by blanks; lines starting
// with ';' and unknown records are skipped:
//   KIND  <kind of label>                     (the designer's label index is kind - 6)
//   SIZE  <width> <height>                    (pixels; required)
//   BMP   <background bitmap>                 (optional; a path relative to the .SCR's folder)
//   FIELD <index> <x> <y> <w> <h> <kind> <mask> <blackprint>   (index 0: an entry to skip)
// The designer takes only files over 1024 bytes, so short layouts are padded with comment lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace ClassLibrary
{
    public static class LabelFormatConvert
    {
        private static int kind = 0;
        private static int width = 0;
        private static int height = 0;
        private static string bmpfile = "";
        private static List<int[]> fields = new List<int[]>();
        // 当前条目（由 LabelIndexOf 选定）
        private static int[] current = new int[8];

        public static bool PrepareLabel(string filename)
        {
            int k = 0, w = 0, h = 0;
            string bmp = "";
            List<int[]> list = new List<int[]>();
            try
            {
                foreach (string line in File.ReadAllLines(filename))
                {
                    string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 0 || t[0].StartsWith(";")) continue;
                    switch (t[0].ToUpper())
                    {
                        case "KIND": k = Convert.ToInt32(t[1]); break;
                        case "SIZE": w = Convert.ToInt32(t[1]); h = Convert.ToInt32(t[2]); break;
                        case "BMP": bmp = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filename)), line.Trim().Substring(3).Trim()); break;
                        case "FIELD":
                            int[] f = new int[8];
                            for (int i = 0; i < 8; i++) f[i] = Convert.ToInt32(t[i + 1]);
                            list.Add(f);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            if (w <= 0 || h <= 0) return false;
            kind = k; width = w; height = h; bmpfile = bmp; fields = list;
            current = new int[8];
            return true;
        }
        public static int KindOfLabel() { return kind; }
        public static int LabelWidth() { return width; }
        public static int LabelHeight() { return height; }
        public static int LabelCount() { return fields.Count; }
        /// <summary>
        /// 选定第 i 个条目，返回其序号（0 为跳过）
        /// </summary>
        public static int LabelIndexOf(int i)
        {
            current = fields[i];
            return current[0];
        }
        public static int LabelX() { return current[1]; }
        public static int LabelY() { return current[2]; }
        public static int LabelW() { return current[3]; }
        public static int LabelH() { return current[4]; }
        public static int LabelKind() { return current[5]; }
        public static int LabelMask() { return current[6]; }
        public static int LabelBlack_Print() { return current[7]; }
        /// <summary>
        /// 取出背景图到一个临时文件（调用者会移走它），文件名写入 bmpfile；没有背景图时为白色的空图
        /// </summary>
        public static void LabelBmpfile(StringBuilder bmpfile)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            if (LabelFormatConvert.bmpfile != "")
            {
                File.Copy(LabelFormatConvert.bmpfile, file);
            }
            else
            {
                using (Bitmap b = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.White);
                    b.Save(file, ImageFormat.Bmp);
                }
            }
            bmpfile.Clear();
            bmpfile.Append(file);
        }
    }
}
