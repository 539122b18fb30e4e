/*
 * Tests QuanotraEncoding conversions between values and scale buffers, the hit test of label
 * corner handles, the sizes and strings taken from the language file, and key filtering and
 * clamping in QuanotraTextBox. Enc and Dec wrap ConvertData for the two directions at offset 0 and
 * assert that each call reports success. A conversion that fails therefore stops the test inside
 * the helper, before any byte comparison.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VELLAVO.Class.Tests
{
    public class EncodingTests
    {
        readonly QuanotraEncoding q = new QuanotraEncoding();

        /// <summary>
        /// Fills a new n-byte buffer. dec is the number of decimal places used by dtBIN.
        /// </summary>
        byte[] Enc(DataType t, object v, int n, int dec = 0)
        {
            var b = new byte[n];
            Assert.True(q.ConvertData(ConvertType.ctDATATOBUFFER, t, ref v, ref b, 0, n, dec));
            return b;
        }

        /// <summary>
        /// Reads the whole buffer and returns the object that ConvertData stored in v.
        /// </summary>
        object Dec(DataType t, byte[] b, int dec = 0)
        {
            object v = null;
            Assert.True(q.ConvertData(ConvertType.CTBUFFERTODATA, t, ref v, ref b, 0, b.Length, dec));
            return v;
        }

        // 秤数据缓冲区的各种格式，写入再读回；不认识的格式返回 false
        [Fact]
        public void ConvertDataBothWays()
        {
            // ASCII is trimmed and padded with zero bytes to the buffer size, so " AB " gives 41
            // 42 00 00.
            Assert.Equal(new byte[] { 0x41, 0x42, 0, 0 }, Enc(DataType.dtASC, " AB ", 4));
            // On decoding, a 0xFF byte becomes a NUL character.
            Assert.Equal("A\0B", Dec(DataType.dtASC, new byte[] { 0x41, 0xFF, 0x42 }));
            // BCD packs two digits per byte and pads on the left, so "123" becomes 01 23 and
            // decodes to "0123".
            Assert.Equal(new byte[] { 0x01, 0x23 }, Enc(DataType.dtBCD, "123", 2));
            Assert.Equal("0123", Dec(DataType.dtBCD, new byte[] { 0x01, 0x23 }));
            // With dtBCDE, a 0xFF byte keeps leading zeros: 00 FF 12 decodes to "0012", while 00
            // 00 12 gives "12".
            Assert.Equal(new byte[] { 0x00, 0xFF, 0x12 }, Enc(DataType.dtBCDE, "0012", 3));
            Assert.Equal("12", Dec(DataType.dtBCDE, new byte[] { 0x00, 0x00, 0x12 }));
            Assert.Equal("0012", Dec(DataType.dtBCDE, new byte[] { 0x00, 0xFF, 0x12 }));
            // dtBIN scales by 10^dec into a big-endian integer. 12.345 with 2 decimals gives 1234
            // = 0x04D2, which reads back as 12.34.
            Assert.Equal(new byte[] { 0x04, 0xD2 }, Enc(DataType.dtBIN, 12.345, 2, 2));
            Assert.Equal(12.34, Dec(DataType.dtBIN, new byte[] { 0x04, 0xD2 }, 2));
            // 0.29 gives 29 = 0x1D even though 0.29 × 100 is 28.999… as a double, so the scaled
            // value is not simply truncated.
            Assert.Equal(new byte[] { 0x00, 0x1D }, Enc(DataType.dtBIN, 0.29, 2, 2));

            var d = new DateTime(2025, 3, 14, 14, 5, 0);
            // A date is stored as BCD year within the century, month and day, so 2025-03-14 gives
            // 25 03 14.
            Assert.Equal(new byte[] { 0x25, 0x03, 0x14 }, Enc(DataType.dtDATE, d, 3));
            Assert.Equal(d.Date, Dec(DataType.dtDATE, new byte[] { 0x25, 0x03, 0x14 }));
            Assert.Equal(new byte[] { 0x14, 0x05 }, Enc(DataType.dtTIME, d, 2));
            // dtTIME holds only hours and minutes, and decoding puts them on today's date.
            Assert.Equal(DateTime.Today.Add(d.TimeOfDay), Dec(DataType.dtTIME, new byte[] { 0x14, 0x05 }));
            var five = Enc(DataType.dtDATETIME, d, 5);
            Assert.Equal(new byte[] { 0x25, 0x03, 0x14, 0x14, 0x05 }, five);
            Assert.Equal(d, Dec(DataType.dtDATETIME, five));
            // With a 6-byte buffer, the century byte 20 comes first.
            var six = Enc(DataType.dtDATETIME, d, 6);
            Assert.Equal(new byte[] { 0x20, 0x25, 0x03, 0x14, 0x14, 0x05 }, six);
            Assert.Equal(d, Dec(DataType.dtDATETIME, six));

            // Hi and Lo give bits 8 to 15 and 0 to 7. For 0x12345 that is 23 and 45, and the top
            // digit is dropped.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x23, 0x45 }, new[] { q.Hi((ushort)0x1234), q.Lo((ushort)0x1234), q.Hi(0x12345), q.Lo(0x12345) });
            object v = null;
            var buf = new byte[2];
            // An undefined DataType such as 99 returns false instead of throwing.
            Assert.False(q.ConvertData(ConvertType.CTBUFFERTODATA, (DataType)99, ref v, ref buf, 0, 2, 0));
        }

        // 八个角柄只在画过后才能点中，右、下边不算在内
        [Fact]
        public void CornerHitTest()
        {
            var corners = new labelcorneritems();
            // No handle has been drawn yet, so nothing can be hit.
            Assert.Null(corners.InRect(Point.Empty));
            using (var b = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(b))
            {
                // Items takes a zero-based position while Index is one-based: Items(2) is handle 3
                // and Items(7) is handle 8.
                corners.Items(2).execute(10, 10, 5, g, 0);
                corners.Items(7).execute(12, 12, 5, g, 1);
            }
            // (12,12) lies inside both handles. Handle 3 is returned, as it comes first.
            Assert.Equal(3, corners.InRect(new Point(12, 12)).Index);
            // Handle 8, drawn at 12 with size 5, covers 12 to 16, so (15,16) is on its last row.
            Assert.Equal(8, corners.InRect(new Point(15, 16)).Index);
            // x = 17 = 12 + 5 is the right edge, which does not count.
            Assert.Null(corners.InRect(new Point(17, 12)));
        }

        // 语言文件的 FontSize 节给点阵字体大小，SR 节给属性名和说明，是/否取系统字符串
        [Fact]
        public void LanguageFileSections() => OutputDir.Run(GetType(), nameof(Sections));

        internal void Sections()
        {
            // Mode 0 uses the dot-matrix sizes from the FontSize section.
            Pub.labelmodeIndex = 0;
            var fonts = new LabelFontDef();
            Assert.Equal(12, fonts.GetFont(FontOption.Font3).width);
            Assert.Equal(24, fonts.GetFont(FontOption.Font3).height);
            // 100 dots fit 8 characters of width 12, since 100 / 12 = 8 with a remainder.
            Assert.Equal(8, fonts.GetWidth(FontOption.Font3, 100));
            var drawn = new EditorItem().DrawFont(FontOption.Font3, "WWWWW", BackgroundColor.White, ForegroundColor.Black);
            int w = 1, h = 1;
            // At 0° the width is that of the drawn text and the height is the font height. Eddy90
            // swaps the two.
            fonts.AdjustFont(0, FontOption.Font3, null, "WWWWW", LabelEddy.Eddy0, ref w, ref h);
            Assert.Equal(new[] { drawn.Width, 24 }, new[] { w, h });
            fonts.AdjustFont(0, FontOption.Font3, null, "WWWWW", LabelEddy.Eddy90, ref w, ref h);
            Assert.Equal(new[] { 24, drawn.Width }, new[] { w, h });

            // Mode 3 measures the given font instead and adds 1 to each truncated dimension.
            Pub.labelmodeIndex = 3;
            var font = new Font(FontFamily.GenericSansSerif, 20, GraphicsUnit.Pixel);
            SizeF size;
            using (var g = Graphics.FromImage(new Bitmap(1024, 1024))) size = g.MeasureString("Ab", font);
            fonts.AdjustFont(0, FontOption.Font3, font, "Ab", LabelEddy.Eddy0, ref w, ref h);
            Assert.Equal(new[] { (int)size.Width + 1, (int)size.Height + 1 }, new[] { w, h });
            w = h = 100;
            fonts.AdjustQRCode(ref w, ref h);
            Assert.Equal(new[] { 21, 22 }, new[] { w, h });

            // The SR attributes look the key up in the SR section. A missing key gives an empty
            // string.
            Assert.Equal("边框", new SRDisplayNameAttribute("Frame").DisplayName);
            Assert.Equal("形状", new SRDescriptionAttribute("Shape").Description);
            Assert.Equal("", new SRDisplayNameAttribute("NoSuchKey").DisplayName);

            var yesno = new PropertyGridBoolItem();
            // True and false map to the system's yes and no strings, and 是 converts back to 1.
            Assert.Equal("是", yesno.ConvertTo(true, typeof(string)));
            Assert.Equal("否", yesno.ConvertTo(false, typeof(string)));
            Assert.Equal(1, yesno.ConvertFrom("是"));
        }

        /// <summary>
        /// Box exposes the protected key and leave handlers, so key strokes can be fed in directly.
        /// </summary>
        class Box : QuanotraTextBox
        {
            public bool Type(Keys key, char ch)
            {
                // KeyDown runs before KeyPress as on a real control. The outcomes below depend on
                // the key code as well as the character, for example Shift with D5.
                OnKeyDown(new KeyEventArgs(key));
                var e = new KeyPressEventArgs(ch);
                OnKeyPress(e);
                // Returns true when the character was accepted, meaning it was not marked Handled.
                return !e.Handled;
            }
            public string LeaveWith(string text)
            {
                // Leave adjusts Text, and the text left afterwards is returned.
                Text = text;
                OnLeave(EventArgs.Empty);
                return Text;
            }
        }

        // 整数只收数字键和退格，小数另收本地区的小数点（只收一个，数字键不带 Shift），Asc 只收小键盘数字；离开时夹到 Min..Max，不是数的文字不动
        [Fact]
        public void TextBoxFiltersKeysAndClamps()
        {
            // The culture is restored in finally because the decimal-point checks depend on the
            // current thread culture.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                var box = new Box { TextType = QuanotraTextType.attInt, Min = 2, Max = 10 };
                Assert.True(box.Type(Keys.D5, '5') && box.Type(Keys.NumPad5, '5') && box.Type(Keys.Back, '\b'));
                Assert.False(box.Type(Keys.OemPeriod, '.'));
                Assert.False(box.Type(Keys.A, 'a'));
                // 12 is clamped to Max 10 and 1 to Min 2. Empty text and non-numeric text stay as
                // they are.
                Assert.Equal("10", box.LeaveWith("12"));
                Assert.Equal("2", box.LeaveWith("1"));
                Assert.Equal("", box.LeaveWith(""));
                Assert.Equal("5%", box.LeaveWith("5%"));

                box.TextType = QuanotraTextType.attDouble;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Under de-DE the comma is the decimal point, from the main keyboard or the
                // Separator key, and the period is refused.
                Assert.True(box.Type(Keys.Oemcomma, ',') && box.Type(Keys.Separator, ','));
                Assert.False(box.Type(Keys.OemPeriod, '.'));
                Assert.False(box.Type(Keys.Shift | Keys.D5, '%'));
                Assert.Equal("7,5", box.LeaveWith("7,5"));
                // A second comma is refused once the text already holds 7,5.
                Assert.False(box.Type(Keys.Oemcomma, ','));
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // Under the invariant culture the period and the numpad Decimal key are accepted.
                Assert.True(box.Type(Keys.OemPeriod, '.') && box.Type(Keys.Decimal, '.'));

                box.TextType = QuanotraTextType.attAsc;
                Assert.True(box.Type(Keys.NumPad3, '3'));
                // attAsc refuses a digit from the main keyboard.
                Assert.False(box.Type(Keys.D3, '3'));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
