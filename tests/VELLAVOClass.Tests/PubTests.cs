using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static VELLAVO.Class.Tests.TestSetup;

namespace VELLAVO.Class.Tests
{
    public class PubTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void StringHelpers() => OutputDir.Run(GetType(), nameof(Strings));

        internal void Strings()
        {
            Assert.Equal("39694C345744366D59776F3D", Pub.Encode("0"));   // 语言文件的键
            Assert.Equal("条码 abc", Pub.Decode(Pub.Encode("条码 abc")));
            Assert.Null(Pub.Decode("4E4F"));
            Assert.Equal(new[] { "12", "0", "1.5", "0" }, new[] { Pub.GetDefIntVal("12"), Pub.GetDefIntVal("1.5"), Pub.GetDefFloatVal("1.5"), Pub.GetDefFloatVal("x") });
            Assert.Equal("'O''Brien'", Pub.QuotedStr("O'Brien"));
            Assert.Equal("''", Pub.QuotedStr(null));
            Assert.Equal("a\r\nb\r\nc", Pub.converttostringrn("a, b,c"));
            Assert.Equal("a,b,c", Pub.converttostringdot("a\r\nb\n c"));
            Assert.Equal("a#13b", Pub.converttostringenter("a\r\nb"));
            Assert.Equal("a\r\nb\r\nc", Pub.converttostringrntt("a#13b#13c"));
            Assert.True(Pub.IsNum("-1.5"));
            Assert.False(Pub.IsNum("1,5x"));
        }

        // system.ini 的设置；语言编号经 Languages 找到语言文件，SetLanguageOption 按它重载系统字符串
        [Fact]
        public void SystemIniSettings() => OutputDir.Run(GetType(), nameof(Settings));

        internal void Settings()
        {
            Assert.Equal("Label", Pub.ProjectName);
            Assert.Equal(0, Pub.IncludeStation);
            InLanguage(0, () => { File.WriteAllText(Path.Combine(Dir, "system.ini"), "[default]\r\nProject=Label\r\n"); Assert.Equal(0, Pub.IncludeStation); });   // 没有 IncludeStation 项时为 0（不启动）
            Assert.Equal(0, Pub.CurrentlyLanguageId);
            Assert.EndsWith("chinese.ini", Pub.CurrentlyLanguage);
            Assert.Equal("成功", Pub.systemstringdefine1.IndexOf("OK"));
            InLanguage(1, () =>
            {
                Assert.Equal(1, Pub.CurrentlyLanguageId);
                Pub.SetLanguageOption(LanguageOption.loPLU);
                Assert.EndsWith("english.ini", Pub.CurrentlyLanguage);
                Assert.Equal("Success", Pub.systemstringdefine1.IndexOf("OK"));
                Pub.CurrentlyLanguageId = 9;
                Assert.Equal("", Pub.CurrentlyLanguage);
            });
            Assert.Equal(0, Pub.CurrentlyLanguageId);
        }

        // 列宽存入 StartupPath\Config\ 再读回，没有的配置文件不改列宽；engendertmpdir/engendertmpfile 建出文件夹
        [Fact]
        public void GridConfigAndTempFolders() => OutputDir.Run(GetType(), nameof(GridConfig));

        internal void GridConfig()
        {
            Assert.True(Directory.Exists(Pub.engendertmpdir("temp")));
            Assert.EndsWith("Debug\\x.txt", Pub.engendertmpfile("x.txt"));
            Assert.True(Directory.Exists(Path.Combine(Dir, "Debug")));

            Func<DataGridView> grid = () => { var g = new DataGridView(); g.Columns.Add("no", "No"); g.Columns.Add("name", "Name"); return g; };
            var g1 = grid();
            g1.Columns[0].Width = 50; g1.Columns[1].Width = 170;
            Pub.SaveGridConfig(g1, "plu.cfg");
            Assert.Equal(new[] { "no,50", "name,170" }, File.ReadAllLines(Path.Combine(Dir, "Config", "plu.cfg")));
            var g2 = grid();
            Pub.LoadGridConfig(g2, "plu.cfg");
            Assert.Equal(new[] { 50, 170 }, new[] { g2.Columns[0].Width, g2.Columns[1].Width });
            Pub.LoadGridConfig(g2, "none.cfg");
            Assert.Equal(new[] { 50, 170 }, new[] { g2.Columns[0].Width, g2.Columns[1].Width });
        }

        // 只读(Tag 1)、只能浏览(Tag 2)、跳过(Tag 99 的容器)
        [Fact]
        public void ControlsEnabledByModeAndTag() => OutputDir.Run(GetType(), nameof(ControlsEnabled));

        internal void ControlsEnabled()
        {
            var key = new TextBox { Tag = "1" };
            var text = new TextBox();
            var view = new Button { Tag = "2" };
            var skip = new CheckBox();
            var box = new GroupBox { Tag = "99" };
            box.Controls.Add(skip);
            var panel = new Panel();
            panel.Controls.AddRange(new Control[] { key, text, view, box });

            Pub.IsControlsEanbled(panel, ControlOption.coEdit);
            Assert.Equal(new[] { false, true, false, true }, new[] { key.Enabled, text.Enabled, view.Enabled, skip.Enabled });
            Assert.Equal(SystemColors.InactiveCaption, key.BackColor);
            Pub.IsControlsEanbled(panel, ControlOption.coAppend);
            Assert.Equal(new[] { true, true, false }, new[] { key.Enabled, text.Enabled, view.Enabled });
            Assert.Equal(SystemColors.Window, key.BackColor);
            Pub.IsControlsEanbled(panel, ControlOption.coBrowse);
            Assert.Equal(new[] { false, false, true }, new[] { text.Enabled, view.Enabled, skip.Enabled });
        }

        // 表格存为 .txt，存为 .xls 时加标题行并经 SDK 的导出；查询结果存为文本（布尔值为 1/0）
        [Fact]
        public void SavesGridAndQueryAsText() => OutputDir.Run(GetType(), nameof(SaveText));

        internal void SaveText()
        {
            var g = new DataGridView();   // 含新行占位
            g.Columns.Add("no", "No"); g.Columns.Add("name", "Name"); g.Columns.Add("memo", "Memo");
            g.Columns[0].DataPropertyName = "PLUNO"; g.Columns[1].DataPropertyName = "Name"; g.Columns[2].Visible = false;
            g.Rows.Add(1, "apple", "x"); g.Rows.Add(2, "pear", "y");
            string txt = Path.Combine(Dir, "grid.txt");
            Assert.True(Pub.SaveText(txt, g));
            Assert.Equal(new[] { "1\tapple", "2\tpear" }, File.ReadAllLines(txt));
            Assert.True(Pub.SaveText(Path.Combine(Dir, "grid.xls"), g));
            Assert.Equal(new[] { "PLUNO\tName", "1\tapple", "2\tpear" }, File.ReadAllLines(Path.Combine(Dir, "grid.xls")));
            g.Rows.Add("3");   // 空的单元格存为空
            Assert.True(Pub.SaveText(txt, g));
            Assert.Equal(new[] { "1\tapple", "2\tpear", "3\t" }, File.ReadAllLines(txt));

            TestDb.Reset();
            new DbClass().PostRows("insert into PLU (PLUNO, Name) values (7, 'apple'), (8, 'pear')");
            string plu = Path.Combine(Dir, "plu.txt");
            File.Delete(plu);
            Assert.True(Pub.SaveTxt(plu, "select PLUNO, Name, UnitPrice is null from PLU where PLUNO > 7"));
            Assert.Equal(new[] { "8\tpear\t1\t" }, File.ReadAllLines(plu));
            File.Delete(plu);
            Assert.True(Pub.SaveTxt(plu, "select * from PLU where PLUNO > 8"));
            Assert.False(File.Exists(plu));
        }

        // 亮像素置位：单色图按调色板 (0 黑, 1 白) 与原图一致，行尾不满一字节的位也写入
        [Fact]
        public void ConvertsTo1bpp() => OutputDir.Run(GetType(), nameof(To1bpp));

        internal void To1bpp()
        {
            var src = new Bitmap(10, 2, PixelFormat.Format24bppRgb);
            using (var gr = Graphics.FromImage(src)) gr.Clear(Color.White);
            src.SetPixel(0, 0, Color.Black);
            src.SetPixel(9, 1, Color.FromArgb(100, 100, 100));
            var des = Pub.ConvertTo24bppTo1bpp(src);
            Assert.Equal(PixelFormat.Format1bppIndexed, des.PixelFormat);
            Assert.Equal(new[] { Color.Black.ToArgb(), Color.White.ToArgb(), Color.White.ToArgb(), Color.Black.ToArgb() },
                new[] { des.GetPixel(0, 0).ToArgb(), des.GetPixel(1, 0).ToArgb(), des.GetPixel(9, 0).ToArgb(), des.GetPixel(9, 1).ToArgb() });
        }

        // 英文语言文件覆盖内置的标题；没有译文的保留内置文字；找不到时的返回值；窗体按语言文件的节翻译
        [Fact]
        public void StringTablesAndFormFollowLanguageFile() => OutputDir.Run(GetType(), nameof(Translate));

        internal void Translate()
        {
            Assert.Equal("设备离线", new ErrDefines().IndexOf(1002));
            InLanguage(1, () =>
            {
                var s = new SystemStringDefines();
                Assert.Equal(new[] { "Success", "New", "1", "nope" }, new[] { s.IndexOf("ok"), s.IndexOf("newbtn.Text"), s.IndexOf("Number1"), s.IndexOf("nope", "x") });
                var e = new ErrDefines();
                Assert.Equal(new[] { "Device offline", "" }, new[] { e.IndexOf(1002), e.IndexOf(262) });

                using (var w = new communicationwindow())
                {
                    Pub.translate1.Execute(w);
                    Assert.Equal("Communication", w.Text);
                }
            });
        }
    }
}
