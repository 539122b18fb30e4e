/*
 * Converts between typed values and fixed-width byte fields in a buffer, and holds helpers for a
 * label editor. ConvertData is the single public entry: its mode picks the direction and its data
 * type picks a private helper that writes raw binary, ASCII, packed BCD, padded BCD or BCD dates
 * into the buffer, or reads them back. The other classes serve the editor: eight hit-testable
 * resize handles, a font size table loaded from the current language's ini file, property-grid
 * attributes whose text is looked up in that file, and a combo converter for yes/no values.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
namespace VELLAVO.Class
{
    public class QuanotraEncoding
    {
        #region 转换方法

        /// <summary>
        /// Example: 0x1234 gives 0x12 here and 0x34 from Lo.
        /// </summary>
        public byte Hi(ushort val) //取高八位
        {
            return (byte)((0xFF00 & val) >> 8);
        }
        public byte Lo(ushort val)//取低八位
        {
            return (byte)(0x00FF & val);
        }
        /// <summary>
        /// The int overloads cast to ushort first, so only the low 16 bits of the value count.
        /// </summary>
        public byte Hi(int val) //取高八位
        {
            return Hi((ushort)val);
        }
        public byte Lo(int val)//取低八位
        {
            return Lo((ushort)val);
        }
        //数字转化为缓存内容
        private bool DataToBufferBin(long value, ref byte[] Buf, int offset, int count, int iDec)
        {
            string d = null;
            string o = null;
            // Writes the value big-endian as hex digit pairs. Example: 1234 with count 2 gives
            // "4d2", padded to "04d2", which becomes bytes 0x04, 0xD2.
            d = Convert.ToString(value, 16).PadLeft(count * 2, '0');
            for (int i = 0; i < count; ++i)
            {
                o = d.Substring(i * 2, 2);
                Buf[offset + i] = (byte)(Convert.ToInt16(o, 16));
            }
            return true;
        }
        //字符串转为缓存
        private bool DataToBufferAsc(string value, ref byte[] Buf, int offset, int count)
        {

            // The value is trimmed first. Each char is cast straight to a byte, and the field is
            // filled to exactly count bytes: a shorter string is padded with zero bytes and a
            // longer one is cut off.
            string v = value == null ? "" : value.Trim();
            char[] c = v.ToCharArray(0, v.Length);
            int i = 0;
            while (i < count)
            {
                if (i < v.Length)
                {
                    Buf[offset + i] = (byte)c[i];
                }
                else
                {
                    Buf[offset + i] = 0;
                }
                i++;
            }
            return true;
        }
        //ASCII为BCD
        private bool DataToBufferBcd(string value, ref byte[] Buf, int offset, int count)
        {
            // Each pair of characters is parsed as hex, so the decimal digits "12" become the byte
            // 0x12. Example: "123" with count 2 is padded to "0123" and becomes 0x01, 0x23. A
            // string longer than count*2 keeps only its leftmost pairs.
            value = value.PadLeft(count * 2, '0');

            string x = null;
            for (int i = 0; i < count; ++i)
            {
                if ((i * 2) > value.Length)
                {
                    break;
                }
                x = value.Substring(i * 2, 2);
                Buf[offset + i] = (byte)(Convert.ToInt16(x, 16));
            }
            return true;
        }

        private bool DataBufferBCDE(string value, ref byte[] Buf, int offset, int count)
        {
            // Only the run of leading '0' characters becomes 'F', so the reader can tell real
            // leading zeros from padding. Example: "0012" with count 3 becomes "FF12", is padded
            // to "00FF12" and is written as 0x00, 0xFF, 0x12.
            char[] list = value.ToCharArray();
            int i = 0;
            for (i = 0; i < list.Length; ++i)
            {
                if (list[i] == '0')
                    list[i] = 'F';
                else
                {
                    break;
                }
            }
            string v = new string(list);
            v = v.PadLeft(count * 2, '0');

            string x = null;
            for (i = 0; i < count; ++i)
            {
                x = v.Substring(i * 2, 2);
                Buf[i + offset] = (byte)(Convert.ToInt16(x, 16));
            }
            return true;
        }
        //日期缓存
        private bool DataToBufferDate(DateTime value, ref byte[] Buf, int offset, int count)
        {
            string d = null;
            // The six digits of yyMMdd are packed two per byte as BCD, so count can be at most 3.
            string date = value.ToString("yyMMdd");
            for (int i = 0; i < count; ++i)
            {
                d = date.Substring(i * 2, 2);
                Buf[offset + i] = (byte)(Convert.ToInt16(d, 16));
            }
            return true;
        }
        //时间
        private bool DataToBufferTime(DateTime value, ref byte[] Buf, int offset, int count)
        {
            string d = null;
            // HHmm gives four digits, so count can be at most 2. Each hour or minute pair becomes
            // one BCD byte.
            string date = value.ToString("HHmm");
            for (int i = 0; i < count; ++i)
            {
                d = date.Substring(i * 2, 2);
                Buf[offset + i] = (byte)(Convert.ToInt16(d, 16));
            }
            return true;
        }
        //YYMMDDHHMM
        private bool DataToBufferDateTime(DateTime value, ref byte[] Buf, int offset, int count)
        {
            string d = null;
            string date = "";
            // Only count 5 (yyMMddHHmm) or count 6 (yyyyMMddHHmm) gives a string with enough digit
            // pairs to slice.
            if (count == 5)
                date = value.ToString("yyMMddHHmm");
            if (count == 6)
                date = value.ToString("yyyyMMddHHmm");

            for (int i = 0; i < count; ++i)
            {
                d = date.Substring(i * 2, 2);
                Buf[offset + i] = (byte)(Convert.ToInt16(d, 16));
            }
            return true;

        }
        //缓存转换为数字
        private bool BufferToDataBin(ref long value, byte[] Buf, int offset, int count, int iDec)
        {
            string x = null;
            for (int i = 0; i < count; ++i)
            {
                // The bytes are joined as big-endian hex and parsed as one number. Example: 0x04,
                // 0xD2 gives "04d2", which is 1234.
                x += Convert.ToString(Buf[offset + i], 16).PadLeft(2, '0');
            }
            value = Convert.ToInt64(x, 16);
            return true;
        }
        private bool BufferToDataAsc(ref string value, byte[] Buf, int offset, int count)
        {
            byte[] bTemp = new byte[count];
            Array.Clear(bTemp, 0, count);
            // A 0xFF byte is left as zero in the copy. The string always has count characters, so
            // zero bytes stay in it as NUL characters and are not trimmed.
            for (int i = 0; i < count; i++)
            {
                if (Buf[offset + i] != 0xff)
                {
                    bTemp[i] = Buf[offset + i];
                }
            }
            value = System.Text.Encoding.ASCII.GetString(bTemp, 0, count);
            return true;
        }
        private bool BufferToDataBcd(ref string value, byte[] Buf, int offset, int count)
        {
            string x = null;
            for (int i = 0; i < count; ++i)
            {
                x += Convert.ToString(Buf[offset + i], 16).PadLeft(2, '0');
            }
            // The hex text is returned as it is: lowercase, with every leading zero kept.
            value = x;
            return true;
        }
        private bool BufferToDataBcde(ref string value, byte[] Buf, int offset, int count)
        {
            string x = null;
            for (int i = 0; i < count; ++i)
            {
                x += Convert.ToString(Buf[offset + i], 16).PadLeft(2, '0');
            }

            // Convert.ToString gives lowercase hex. Leading '0' characters are padding and are
            // blanked and trimmed; the leading 'f' nibbles DataBufferBCDE wrote for leading zeros
            // read back as '0', so "0012" comes back as written.
            char[] list = x.ToCharArray();
            for (int i = 0; i < list.Length; ++i)
            {
                if (list[i] == '0')
                    list[i] = ' ';
                else if (list[i] == 'f')
                    list[i] = '0';
                else
                {
                    break;
                }
            }
            x = new string(list);

            value = x.Trim();
            return true;
        }
        private bool BufferToDataDate(ref DateTime value, byte[] Buf, int offset, int count)
        {
            // Printing a BCD byte in hex and then parsing that text as decimal undoes the packing.
            // Example: 0x12 gives "12", which is 12. The two-digit year is offset by 2000.
            string yy = Convert.ToString(Buf[offset], 16);
            string mm = Convert.ToString(Buf[offset + 1], 16);
            string dd = Convert.ToString(Buf[offset + 2], 16);
            value = new DateTime(Convert.ToInt32(yy, 10) + 2000, Convert.ToInt32(mm, 10), Convert.ToInt32(dd, 10));
            return true;

        }
        private bool DataBufferTime(ref DateTime value, byte[] Buf, int offset, int count)
        {
            string hh = Convert.ToString(Buf[offset], 16);
            string ff = Convert.ToString(Buf[offset + 1], 16);
            // Only the hour and minute come from the buffer. The date part comes from the clock at
            // the time of the call, and seconds are set to 0.
            value = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, Convert.ToInt32(hh, 10), Convert.ToInt32(ff, 10), 0);
            return true;
        }
        private bool DataBufferDateTime(ref DateTime value, byte[] Buf, int offset, int count)
        {
            int y = count == 6 ? 1 : 0;//6 字节时年份占两个字节 yyyy，5 字节时为 yy
            // In the 5-byte form the century is fixed as "20". The year byte is padded, so 0x05
            // gives "05". The century byte in the 6-byte form is not padded.
            string yy = (y == 1 ? Convert.ToString(Buf[offset], 16) : "20") + Convert.ToString(Buf[offset + y], 16).PadLeft(2, '0');
            string mm = Convert.ToString(Buf[offset + 1 + y], 16);
            string dd = Convert.ToString(Buf[offset + 2 + y], 16);
            string hh = Convert.ToString(Buf[offset + 3 + y], 16);
            string ff = Convert.ToString(Buf[offset + 4 + y], 16);
            value = new DateTime(Convert.ToInt32(yy, 10), Convert.ToInt32(mm, 10), Convert.ToInt32(dd, 10), Convert.ToInt32(hh, 10), Convert.ToInt32(ff, 10), 0);
            return true;
        }

        /// <summary>
        /// Reading fills the boxed ref value with a string, a double or a DateTime, depending on
        /// dtype. Writing unboxes value to the type the helper needs, so a wrong type throws
        /// InvalidCastException. An unknown mode or data type returns false and leaves value and
        /// buf unchanged.
        /// </summary>
        public bool ConvertData(ConvertType mode, DataType dtype, ref object value, ref byte[] buf, int offset, int count, int idec)
        {
            switch (mode)
            {
                case ConvertType.CTBUFFERTODATA:
                    {
                        string stradata = null;
                        Int64 inum = 0;
                        // Placeholder only. Each date case resets it and then overwrites it from
                        // the buffer.
                        DateTime dtdate = new DateTime(2000, 12, 30);
                        switch (dtype)
                        {
                            case DataType.dtASC:
                                stradata = null;
                                if (BufferToDataAsc(ref stradata, buf, offset, count))
                                {
                                    value = stradata;
                                    return true;
                                }
                                break;
                            case DataType.dtBCD:
                                stradata = null;
                                if (BufferToDataBcd(ref stradata, buf, offset, count))
                                {
                                    value = stradata;
                                    return true;
                                }
                                break;
                            case DataType.dtBCDE:
                                stradata = null;
                                if (BufferToDataBcde(ref stradata, buf, offset, count))
                                {
                                    value = stradata;
                                    return true;
                                }
                                break;
                            case DataType.dtBIN:
                                inum = 0;
                                if (BufferToDataBin(ref inum, buf, offset, count, idec))
                                {
                                    // The raw integer is scaled down by 10^idec, so the result is
                                    // always a double. Example: 1234 with idec 2 gives 12.34. With
                                    // idec 0 the whole number is returned as a double.
                                    value = inum / System.Math.Pow(10, idec);
                                    return true;
                                }
                                break;
                            case DataType.dtDATE:
                                dtdate = new DateTime(2000, 12, 30);
                                if (BufferToDataDate(ref dtdate, buf, offset, count))
                                {
                                    value = dtdate;
                                    return true;
                                }
                                break;
                            case DataType.dtDATETIME:
                                dtdate = new DateTime(2000, 12, 30);
                                if (DataBufferDateTime(ref dtdate, buf, offset, count))
                                {
                                    value = dtdate;
                                    return true;
                                }
                                break;
                            case DataType.dtTIME:
                                dtdate = new DateTime(2000, 12, 30);
                                if (DataBufferTime(ref dtdate, buf, offset, count))
                                {
                                    value = dtdate;
                                    return true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case ConvertType.ctDATATOBUFFER:
                    switch (dtype)
                    {
                        case DataType.dtASC:
                            // Strings and dates are written in place at offset. The helpers index
                            // buf directly, so the field must fit inside the buffer.
                            return DataToBufferAsc((string)value, ref buf, offset, count);
                        case DataType.dtBCD:
                            return DataToBufferBcd((string)value, ref buf, offset, count);
                        case DataType.dtBCDE:
                            return DataBufferBCDE((string)value, ref buf, offset, count);
                        case DataType.dtBIN:
                            // Scales the value by 10^idec and floors it, so the device stores an
                            // integer. For example, 12.345 with idec 2 becomes 1234, and reading
                            // it back gives 12.34. Floor also rounds negative values
                            // further down. The product is taken in decimal, so 0.29 gives 29, not
                            // the 28 a double product (28.999...) would floor to.
                            string strbfdata = System.Math.Floor((decimal)Convert.ToDouble(value) * (decimal)System.Math.Pow(10, Convert.ToDouble(idec))).ToString();
                            return DataToBufferBin(Convert.ToInt64(strbfdata, 10), ref buf, offset, count, idec);
                        case DataType.dtDATE:
                            return DataToBufferDate((DateTime)value, ref buf, offset, count);

                        case DataType.dtDATETIME:
                            return DataToBufferDateTime((DateTime)value, ref buf, offset, count);

                        case DataType.dtTIME:
                            return DataToBufferTime((DateTime)value, ref buf, offset, count);

                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        #endregion
    }
    /// <summary>
    /// One square resize handle. Its hit area exists only once execute has drawn it.
    /// </summary>
    public class labelcorneritem
    {
        private int index = 0;
        private bool visible = false;
        private Rectangle rect;
        private Color canvasColor = Color.GreenYellow;
        private Color lockedColor = Color.LightGray;
        private Cursor cr = null;

        public Color CanvasColor
        {
            get { return canvasColor; }
            set { canvasColor = value; }
        }

        public Color LockedColor
        {
            get { return lockedColor; }
            set { lockedColor = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        public Cursor Cr
        {
            get { return cr; }
            set { cr = value; }
        }
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public Rectangle Rect
        {
            get { return rect; }
        }

        public void execute(int left, int top, int size, Graphics e, int Locked)
        {
            // Rect is stored here for hit testing. Until execute runs it is an empty rectangle
            // with zero size, so InRect never matches that handle.
            rect = new Rectangle(left, top, size, size);

            SolidBrush brush = null;

            // Only a value of exactly 1 selects the locked color. Any other number draws with the
            // canvas color.
            if (Locked == 1)
                brush = new SolidBrush(LockedColor);
            else
                brush = new SolidBrush(CanvasColor);

            Pen p = new Pen(Color.Black, 1);
            // The handle is filled first and the border drawn after, so the 1-pixel black outline
            // stays visible on top of the fill.
            e.FillRectangle(brush, rect);
            e.DrawRectangle(p, rect);
            brush.Dispose(); p.Dispose();
        }
    }
    public class labelcorneritems
    {
        /// <summary>
        /// Index 0 in the list holds the handle whose Index is 1, so Items takes a zero-based list
        /// position and not the handle's id.
        /// </summary>
        private System.Collections.Generic.List<labelcorneritem> buttons = new List<labelcorneritem>();

        private void Add(int id, Cursor cr)
        {
            labelcorneritem item = new labelcorneritem();
            item.Index = id;
            item.Cr = cr;
            buttons.Add(item);
        }
        public labelcorneritems()
        {
            // The cursors pair up symmetrically: ids 1 and 8 get the NW-SE diagonal, 3 and 6 the
            // NE-SW diagonal, 2 and 7 vertical, and 4 and 5 horizontal.
            Add(1, System.Windows.Forms.Cursors.SizeNWSE);
            Add(2, System.Windows.Forms.Cursors.SizeNS);
            Add(3, System.Windows.Forms.Cursors.SizeNESW);
            Add(4, System.Windows.Forms.Cursors.SizeWE);

            Add(5, System.Windows.Forms.Cursors.SizeWE);
            Add(6, System.Windows.Forms.Cursors.SizeNESW);
            Add(7, System.Windows.Forms.Cursors.SizeNS);
            Add(8, System.Windows.Forms.Cursors.SizeNWSE);
        }

        private bool PtInRect(Rectangle Rect, Point P)
        {
            // The test is half-open: a point on the right or bottom edge is outside, so handles
            // that touch never both claim the same pixel.
            return P.X >= Rect.Left && P.X < Rect.Right && P.Y >= Rect.Top && P.Y < Rect.Bottom;
        }

        public labelcorneritem Items(int index)
        {
            return buttons[index];
        }
        /// <summary>
        /// Handles are checked in list order and the first hit wins. Null means the point is on no
        /// handle.
        /// </summary>
        public labelcorneritem InRect(Point p)
        {
            labelcorneritem item = null;
            for (int i = 0; i < buttons.Count; i++)
            {
                item = buttons[i];
                if (PtInRect(item.Rect, p))
                {
                    return item;
                }
            }
            return null;
        }
    }
    public struct fontRecord
    {
        public FontOption option;
        public int height;
        public int width;

        /// <summary>
        /// The constructor takes width before height, which is the reverse of the field order.
        /// </summary>
        public fontRecord(FontOption mode, int w, int h)
        {
            this.option = mode;
            this.height = h;
            this.width = w;
        }

    }
    public class LabelFontDef
    {
        /// <summary>
        /// Twenty slots, indexed by the decoded ident. A slot the ini file does not fill keeps the
        /// defaults: option 0, width 0, height 0.
        /// </summary>
        private fontRecord[] fonts = new fontRecord[20];
        public LabelFontDef()
        {
            inifiles inifile = new inifiles(Pub.CurrentlyLanguage);
            string[] strs = inifile.GetIdents("FontSize");
            int count = strs.Length;
            for (int i = 0; i < count; ++i)
            {
                // Any id above 19 ends the whole load, not just that entry. Entries after it in
                // the file are never read.
                int id = Convert.ToInt32(Pub.Decode(strs[i]));
                if (id > 19) return;
                string txt = inifile.IniReadValue("FontSize", strs[i], "");
                if (txt == string.Empty)
                {
                    continue;
                }
                // Each value is "width x height", for example "12x24", which gives width 12 and
                // height 24.
                string[] sizes = txt.Split('x');
                fonts[id] = new fontRecord((FontOption)id, Convert.ToInt32(sizes[0].Trim()), Convert.ToInt32(sizes[1].Trim()));
            }
        }
        public void AdjustFont(int id, FontOption mode, Font font, string caption, LabelEddy shapeeddy, ref int w, ref int h)
        {
            // && binds tighter than ||, so text is measured with the GDI font when the label mode
            // is not 0, 1 or 2, or when id is 7031. Otherwise it is rendered as the device font.
            if (Pub.labelmodeIndex != 0 && Pub.labelmodeIndex != 1 && Pub.labelmodeIndex != 2 || id == 7031)
            {
                Bitmap bmp = null; Graphics g = null;
                if (bmp == null)
                {
                    // A 1024x1024 scratch bitmap supplies the Graphics that MeasureString needs.
                    // It is disposed right after the measurement.
                    bmp = new Bitmap(1024, 1024); g = System.Drawing.Graphics.FromImage(bmp); //按照像素个数构建位图，以载入打印内容
                }
                EditorItem item = new EditorItem ();
                SizeF size = g.MeasureString(caption, font);
                g.Dispose(); bmp.Dispose();

                item.SetRect((int)size.Width + 1, (int)size.Height + 1);

                // Taking Max and then Min against the same bound always ends at that bound,
                // whatever w and h were on entry. Example: w 5 with a measured width of 40 becomes
                // 41.
                w = Math.Max(w, (int)size.Width + 1);
                h = Math.Max(h, (int)size.Height + 1);

                w = Math.Min(w, (int)size.Width + 1);
                h= Math.Min(h, (int)size.Height + 1);

            }
            else
            {
                fontRecord rc = GetFont(mode);
                EditorItem item = new EditorItem();
                // The caption is rendered with the device font. The resulting bitmap gives the box
                // size, and the table entry is then a lower bound on it.
                Bitmap b = item.DrawFont(mode, caption, (BackgroundColor)item.Background, (ForegroundColor)item.Foreground);
                w = Math.Max(w, b.Width);
                h = Math.Max(h, b.Height);

                w = Math.Min(w, b.Width);
                h = Math.Min(h, b.Height);

                if (rc.width > w)
                {
                    w = rc.width;
                }
                if (rc.height > h)
                {
                    h = rc.height;
                }
                // For a 90 or 270 degree rotation the width and height are swapped. The
                // measured-text branch above never swaps.
                if (shapeeddy == LabelEddy.Eddy90 || shapeeddy == LabelEddy.Eddy270)
                {
                    int t = w;
                    w = h;
                    h = t;
                }
            }
        }

        public void AdjustQRCode(ref int w, ref int h)
        {
            EditorItem item = new EditorItem();
            Bitmap b = item.DrawQRCode();
            w = Math.Max(w, b.Width);
            // As with fonts, Max then Min sets w to the bitmap width and h to the bitmap height
            // plus one.
            h = Math.Max(h, b.Height + 1);

            w = Math.Min(w, b.Width);
            h = Math.Min(h, b.Height + 1);
        }

        /// <summary>
        /// Returns the first slot whose option matches, or slot 0 when none does. Empty slots have
        /// option 0, so they match the mode whose value is 0.
        /// </summary>
        public fontRecord GetFont(FontOption mode)
        {
            for (int i = 0; i < fonts.Length; ++i)
            {
                if (fonts[i].option == mode)
                {
                    return fonts[i];
                }
            }
            return fonts[0];
        }

        public int GetWidth(FontOption mode, int width)
        {
            for (int i = 0; i < fonts.Length; ++i)
            {
                if (fonts[i].option == mode)
                {
                    // Gives how many characters fit across, never less than 1 when a slot matches.
                    // Example: width 100 with a font width of 12 gives 8, and width 5 gives 1. No
                    // matching slot gives 0.
                    return Math.Max(width / fonts[i].width, 1);
                }
            }
            return 0;
        }
        public int GetHeight(FontOption mode, int height)
        {
            for (int i = 0; i < fonts.Length; ++i)
            {
                if (fonts[i].option == mode)
                {
                    // Same as GetWidth but for rows: height 50 with a font height of 24 gives 2.
                    return Math.Max(height / fonts[i].height, 1);
                }
            }
            return 0;
        }

    }

    public class SRDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        private string DisplayKey = "";
        private inifiles inifile1 = null;
        //attribute
        public SRDisplayNameAttribute(string displaykey)
        {
            // The ini file is bound to the language that is current when the attribute is built.
            DisplayKey = displaykey;
            inifile1 = new inifiles(Pub.CurrentlyLanguage);
        }
        public override string DisplayName
        {
            get
            {
                // The key is encoded and looked up in the "SR" section on every read. A missing
                // key falls back to the base DisplayName.
                return inifile1.IniReadValue("SR", Pub.Encode(DisplayKey), base.DisplayName);
            }
        }
    }

    public class SRDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private string DescriptionKey = "";
        private inifiles inifile1 = null;
        public SRDescriptionAttribute(string descriptionKey)
        {
            DescriptionKey = descriptionKey;
            inifile1 = new inifiles(Pub.CurrentlyLanguage);
        }
        public override string Description
        {
            get
            {
                // The lookup works the same way as for display names, with the base Description as
                // the fallback.
                return inifile1.IniReadValue("SR", Pub.Encode(DescriptionKey), base.Description);
            }
        }
    }
    public class PropertyGridBoolItem : ComboboxItemTypeConvert
    {
        public override void GetConvertHash()
        {
            // Maps value 0 to the position of "No" and value 1 to the position of "Yes" in the
            // system string list, so the combo box shows them in the current language.
            _hash.Add(0, Pub.systemstringdefine1.IndexOf("No"));
            _hash.Add(1, Pub.systemstringdefine1.IndexOf("Yes"));
        }
    }

}
