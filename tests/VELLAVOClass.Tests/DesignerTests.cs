/*
 * Drives MyTabControl on a shown form. It covers pages with two fields from Sample, key and mouse
 * events raised through the control's protected handlers, zoom and scrolling, and saving and
 * loading labels as text, gz, tbz and SCR files. Saved writes a page to saved.txt and reads it
 * back, so pages are compared as text. All files use paths relative to the working directory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClassLibrary;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace VELLAVO.Class.Tests
{
    public class DesignerTests
    {
        static MyTabControl Show()
        {
            // The form is never disposed, so it stays shown for the rest of the test.
            var form = new Form { ClientSize = new Size(800, 500) };
            var tc = new MyTabControl { Dock = DockStyle.Fill };
            form.Controls.Add(tc);
            form.Show();
            return tc;
        }

        static void Pump()
        {
            // Five rounds of DoEvents with short sleeps let pending window messages run before tab
            // rectangles are read.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        // 经由控件自己的 OnXxx 引发事件，如同窗口消息
        static void Raise(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        static void Click(Control c, int x, int y)
        {
            Raise(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        static string Saved(MyTabControl tc, MyTabPage p)
        {
            tc.SaveToFileTxt(p, "saved.txt");
            return File.ReadAllText("saved.txt");
        }

        static MyTabPage Sample(MyTabControl tc, int labelindex, int labelmode = 0)
        {
            // The page is 200 by 100 with the given label index and mode. Both fields are added
            // with the same layout on every page.
            var p = tc.Add(LabelVersion.lvM3Label, labelindex, 200, 100, labelmode);
            p.Label.AddScr(1, 10, 20, 30, 40, 1, 0, 0);
            p.Label.AddScr(2, 50, 60, 70, 80, 2, 1, 1);
            return p;
        }

        // 标签序号 <8 的标题带 arrCap；键给选中页的标签；关闭框关闭其页
        [Fact]
        public void TabsHoldLabelTakeKeysAndClose() => OutputDir.Run(GetType(), nameof(Tabs));

        internal void Tabs()
        {
            var tc = Show();
            var a = Sample(tc, 0);
            var b = Sample(tc, 9);
            // Index 0 is shown as 1 followed by its arrCap text; index 9 is shown as plain "10".
            Assert.Equal("1(D0[64])  ", a.Pagetab.Text);
            Assert.Equal("10", b.Pagetab.Text);
            Assert.Same(b, tc.IndexOf(1));
            Assert.Null(tc.IndexOf(2));

            tc.SelectedIndex = 0;
            // Down is routed to the selected page only, and moves field 2 from y 60 to 61 on page
            // a while page b stays as it was.
            Raise(tc, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Raise(tc, "OnKeyUp", new KeyEventArgs(Keys.Down));
            Assert.Contains("Field=2,50,61,70,80,2,1,1", Saved(tc, a));
            Assert.Contains("Field=2,50,60,70,80,2,1,1", Saved(tc, b));

            Pump();
            Rectangle r = tc.GetTabRect(0);
            // A point 10 px left of tab 0's right edge hits its close box, which closes page a and
            // leaves b at index 0.
            Raise(tc, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.Right - 10, 10, 0));
            Assert.Equal(new[] { b.Pagetab }, tc.TabPages.Cast<TabPage>());
            Assert.Same(b, tc.IndexOf(0));

            // 未选中的页、最后一页的关闭框关闭所点的那一页；页都关了，再点原处无事
            Sample(tc, 2);
            var d = Sample(tc, 3);
            // After c and d are added the tabs are b, c, d. Tab 1 (c, not selected) closes, then
            // tab 1 (d, now last), then tab 0 (b). The fourth click reuses the old rectangle with
            // no tabs left, and nothing changes.
            int[] click = { 1, 1, 0, 0 };
            MyTabPage[][] left = { new[] { b, d }, new[] { b }, new MyTabPage[0], new MyTabPage[0] };
            for (int i = 0; i < click.Length; i++)
            {
                if (tc.TabCount > 0) tc.SelectedIndex = 0;
                Pump();
                if (tc.TabCount > 0) r = tc.GetTabRect(click[i]);
                Raise(tc, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.Right - 10, 10, 0));
                Assert.Equal(left[i].Select(x => x.Pagetab), tc.TabPages.Cast<TabPage>());
                Assert.Equal(left[i], tc.Pages);
            }
        }

        // 放大、缩小：标签为原大小乘系数，尺与标签同系数；滚动条同时移动标签和尺
        [Fact]
        public void ZoomAndScrollMoveLabelAndRulersTogether() => OutputDir.Run(GetType(), nameof(ZoomAndScroll));

        internal void ZoomAndScroll()
        {
            var tc = Show();
            var p = Sample(tc, 0);
            // The rulers are looked up among the children of the page tab's first control.
            var rules = p.Pagetab.Controls[0].Controls.OfType<RuleAndGrid>().ToArray();
            // Each Zoom raises the coefficient by 1 (1, 2, 3), so 200 by 100 becomes 600 by 300.
            // Reduce steps back to 2, giving 400 by 200, and the rulers follow each time.
            p.Zoom();
            p.Zoom();
            Assert.Equal(new Size(600, 300), p.Label.Size);
            Assert.All(rules, x => Assert.Equal(3, x.Coefficient));
            Assert.Equal(3, p.Label.Coefficient);
            p.Reduce();
            Assert.Equal(new Size(400, 200), p.Label.Size);
            Assert.All(rules, x => Assert.Equal(2, x.Coefficient));

            // 用户点击滚动条：右箭头两次、轨道一次（LargeChange 10）、左箭头一次；下箭头一次、轨道一次
            var h = p.Pagetab.Controls.OfType<HScrollBar>().Single();
            var v = p.Pagetab.Controls.OfType<VScrollBar>().Single();
            // The horizontal bar moves +1, +1, then +10 on the track, then -1, giving 11. The
            // vertical bar moves +1, then +10, also giving 11.
            foreach (var x in new[] { h.Width - 5, h.Width - 5, h.Width / 2, 5 }) Click(h, x, h.Height / 2);
            foreach (var y in new[] { v.Height - 5, v.Height / 2 }) Click(v, v.Width / 2, y);
            Assert.Equal(11, h.Value);
            Assert.Equal(11, v.Value);
            // The label and both rulers must end at these positions after scrolling 11 on each
            // axis.
            Assert.Equal(new Point(49, 49), p.Label.Location);
            Assert.Equal(29, rules[0].Left);
            Assert.Equal(29, rules[1].Top);
        }

        // 文本标签文件与 .gz 压缩文件存入再载入，在新页上还原标签；不是压缩包的文件不载入
        [Fact]
        public void TxtAndGzFilesGiveTheLabelBack() => OutputDir.Run(GetType(), nameof(TxtAndGz));

        internal void TxtAndGz()
        {
            TestDb.Reset();
            var tc = Show();
            var p = Sample(tc, 3, 1);
            string text = Saved(tc, p);
            tc.SaveToFileTxt(p, "label.txt");
            var t = tc.LoadToFileTxt("label.txt");
            // A page loaded from the text file gets a title built from the saved index 3 and mode
            // 1. Saving it again gives the same text.
            Assert.Equal("4(A1[2])   ", t.Pagetab.Text);
            Assert.Equal(text, Saved(tc, t));

            tc.SaveToFileGz(p, "label.gz");
            // The .gz content differs from the plain text, yet loading it restores the same label.
            Assert.NotEqual(text, File.ReadAllText("label.gz"));
            var g = tc.LoadToFileGz("label.gz");
            Assert.Equal(text, Saved(tc, g));
            // p, the page loaded from text and the page loaded from gz make three pages.
            Assert.Equal(3, tc.TabCount);
            // A plain text file is not an archive, so LoadToFileGz returns null and adds no page.
            Assert.Null(tc.LoadToFileGz("label.txt"));
        }

        // .tbz 打包 tbz 文件夹中的各文件（模式 2 另有 0.cr，打包后删除），可再载入
        [Fact]
        public void TbzPacksTheTbzFolderAndLoadsAgain() => OutputDir.Run(GetType(), nameof(Tbz));

        internal void Tbz()
        {
            TestDb.Reset();
            // SaveToFileTbz packs the files in this tbz folder, so the folder must exist first.
            Directory.CreateDirectory("tbz");
            var tc = Show();
            var p = Sample(tc, 9, 2);
            string text = Saved(tc, p);
            tc.SaveToFileTbz(p, "pack.tbz");
            using (var zf = new ZipFile("pack.tbz"))
            {
                // An ordinal sort gives the same entry order under any culture: digit names come
                // before "Preview.bmp".
                Assert.Equal(new[] { "0.cr", "0.lf", "0.lf51", "0.lfesl", "0.lm", "0.lm51", "0.tbl", "Preview.bmp" },
                    zf.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal));
            }
            // 0.cr is in the archive but no longer in the folder after packing.
            Assert.False(File.Exists(Path.Combine("tbz", "0.cr")));
            // LoadToFileGz also opens a .tbz archive and restores the same label.
            Assert.Equal(text, Saved(tc, tc.LoadToFileGz("pack.tbz")));
        }

        // .SCR：大小、字段（序号 0 的条目跳过）、KIND-6 为标签序号、背景图移入 temp；1024 字节及以下的不载入
        [Fact]
        public void ScrFileBuildsAPageAndShortOneIsRefused() => OutputDir.Run(GetType(), nameof(Scr));

        internal void Scr()
        {
            Directory.CreateDirectory("temp");
            // The header has KIND 9, a 240 by 160 size, and three FIELD lines, one of them
            // numbered 0.
            string head = "KIND 9\nSIZE 240 160\nFIELD 5 10 20 30 40 1 0 0\nFIELD 0 1 1 1 1 0 0 0\nFIELD 7 50 60 70 80 2 1 1\n";
            // Padded to exactly 1024 characters, this file is refused and no page is added; the
            // 1025-character copy is loaded.
            File.WriteAllText("short.scr", head.PadRight(1024, ';'));
            var tc = Show();
            Assert.Null(tc.LoadToFileSCR("short.scr"));
            Assert.Equal(0, tc.TabCount);

            File.WriteAllText("label.scr", head.PadRight(1025, ';'));
            var p = tc.LoadToFileSCR("label.scr");
            // KIND 9 gives label index 3, and the title matches the one from the text and gz test.
            Assert.Equal("4(A1[2])   ", p.Pagetab.Text);
            Assert.True(File.Exists(p.Label.BackGroundFile));
            string text = Saved(tc, p);
            Assert.Contains("LabelIndex=3\n", text);
            // The field numbered 0 is gone, and the other two come out numbered 1 and 3 with their
            // remaining values unchanged.
            Assert.Contains("Width=240\nHeight=160\nField=1,10,20,30,40,1,0,0\nField=3,50,60,70,80,2,1,1\n", text);
        }
    }
}
