/*
 * Checks the Element field catalogue built from ini\label.ini and the language files: group order,
 * which field ids exist, captions, tool bar buttons, saving and reloading group layout, the 1-bit
 * image copy and the property tables. The tests read and set shared static state such as
 * Pub.labelmodeIndex, the current language and files under the application folder. The assembly
 * attribute below therefore turns off parallel running for the whole test assembly.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static VELLAVO.Class.Tests.TestSetup;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VELLAVO.Class.Tests
{
    public class ElementTests
    {
        // 字段目录按随库发布的 ini\label.ini（语言 0）建立，再读入中文语言文件的标题
        [Fact]
        public void CatalogueFollowsLabelIniAndLanguageFile() => OutputDir.Run(GetType(), nameof(Catalogue));

        internal void Catalogue()
        {
            var el = new Element();
            // LoadLanguage supplies the captions checked further down.
            el.LoadLanguage();

            // Groups come in catalogue order, ending with the six eltOLDLabel groups.
            var groups = el.Select(g => g.Type).ToArray();
            Assert.Equal(new[] {
                ElementLabelType.eltBarcode, ElementLabelType.eltWeight, ElementLabelType.eltPrice, ElementLabelType.eltDate,
                ElementLabelType.eltTime, ElementLabelType.eltNumber, ElementLabelType.eltText, ElementLabelType.eltMltOther,
                ElementLabelType.eltImage, ElementLabelType.eltTextCode, ElementLabelType.eltHardwareInfo, ElementLabelType.eltESL,
                ElementLabelType.eltOLDLabel1, ElementLabelType.eltOLDLabel2, ElementLabelType.eltOLDLabel3,
                ElementLabelType.eltOLDLabel4, ElementLabelType.eltOLDLabel5, ElementLabelType.eltOLDLabel6 }, groups);

            // label.ini: Barcode0=1 Barcode2=1 Barcode7=0 Weight2=0 Weight4=1 Text6=0 ESL0=1 ESL15=0 hardware info3=1
            var barcode = el.IndexOfName("eltBarcode").Select(i => i.Id).ToArray();
            // Ids follow the order in label.ini, not numeric order: 1010 comes before 1009, and
            // 1017 comes last.
            Assert.Equal(new[] { 1000, 1001, 1002, 1003, 1004, 1005, 1010, 1009, 1017 }, barcode);
            // Ids turned off in label.ini give null, while their neighbours are found.
            Assert.Null(el.IndexOf(2003));
            Assert.NotNull(el.IndexOf(2005));
            Assert.Null(el.IndexOf(7043));
            Assert.NotNull(el.IndexOf(9301));
            Assert.Null(el.IndexOf(8009));
            Assert.NotNull(el.IndexOf(9206));

            // Group and item captions both come from the language file. An item caption can carry
            // a number, as 条码(1) does.
            Assert.Equal("条码", el.IndexOfName("eltBarcode").Caption);
            Assert.Equal("条码(1)", el.IndexOf(1001).Caption);
            Assert.Equal("皮重", el.IndexOf(2002).Caption);

            // 工具栏每个可见字段一个按钮（1000 不可见），点击到达 onclick
            var group = el.IndexOfName("eltBarcode");
            object clicked = null;
            // The sender is the clicked ToolStripItem, and its Tag holds the field id.
            group.onclick += (s, e) => clicked = ((ToolStripItem)s).Tag;
            // There is one button per visible item, so the button count equals the visible count.
            Assert.Equal(group.Count(i => i.Visible), group.ToolBar.Items.Count);
            Assert.Null(group.IndexOfToolItem(1000));
            // PerformClick raises the click as a user would, so the handler above must receive
            // 1002.
            group.IndexOfToolItem(1002).PerformClick();
            Assert.Equal(1002, clicked);
        }

        // 语言 1：营养分组和 Clerk 只有语言 1 才有，PCode 只有语言 0，1003 便落到 ESL 分组；标题取英文文件。
        // SaveToFile 再 LoadFormFile 还原分组的行、序号、X/Y；语言 0 的目录跳过没有的分组
        [Fact]
        public void LanguageOneCatalogueAndLayoutFile() => OutputDir.Run(GetType(), nameof(LanguageOne));

        internal void LanguageOne()
        {
            // One temp file carries the layout from the language 1 catalogue over to a language 0
            // one.
            string file = Path.GetTempFileName();
            // Code inside runs with language 1. The part after the block uses the default
            // catalogue again.
            InLanguage(1, () =>
            {
                var el = new Element();
                el.LoadLanguage();
                // IndexOfItems returns the group that holds an id. 9001 exists only in language
                // 1's nutrition group.
                Assert.Equal(ElementLabelType.eltNutrition, el.IndexOfItems(9001).Type);
                Assert.NotNull(el.IndexOf(7046));
                Assert.Equal(ElementLabelType.eltESL, el.IndexOfItems(1003).Type);
                Assert.Equal("PCode", el.IndexOf(1003).Caption);
                Assert.Equal("Code", el.IndexOfName("eltBarcode").Caption);
                Assert.Null(el.IndexOfItems(12345));

                // The price and nutrition groups get the same layout, so both catalogues can check
                // it after the reload.
                foreach (var g in new[] { el.IndexOfName("eltPrice"), el.IndexOfName("eltNutrition") })
                { g.Row = 7; g.Index = 2; g.X = 30; g.Y = 40; }
                el.SaveToFile(file);
                var back = new Element();
                back.LoadFormFile(file);
                var p = back.IndexOfName("eltNutrition");
                Assert.Equal(new[] { 7, 2, 30, 40 }, new[] { p.Row, p.Index, p.X, p.Y });
                // A group that was not changed keeps its own Row, here 4 for eltWeight.
                Assert.Equal(4, back.IndexOfName("eltWeight").Row);
            });
            var zh = new Element();
            zh.LoadFormFile(file);
            // The language 0 catalogue has no nutrition group, so that entry is skipped, while
            // eltPrice still gets X = 30.
            Assert.Null(zh.IndexOfName("eltNutrition"));
            Assert.Equal(30, zh.IndexOfName("eltPrice").X);
            File.Delete(file);
        }

        // 标签模式 7 以下，Imagefile 存一份 1 位的图到 temp：黑的仍是黑的；模式 7 起直接载入原图
        [Fact]
        public void ImagefileSavesOneBitCopy() => OutputDir.Run(GetType(), nameof(Imagefile));

        internal void Imagefile()
        {
            // The source is 12×2 pixels, with the left half black and the right half white.
            string src = Path.Combine(Directory.CreateDirectory("temp").FullName, "src.bmp");
            using (var b = new Bitmap(12, 2))
            {
                using (var g = Graphics.FromImage(b)) { g.Clear(Color.White); g.FillRectangle(Brushes.Black, 0, 0, 6, 2); }
                b.Save(src, ImageFormat.Bmp);
            }
            var item = new Element().IndexOf(8001);
            // A label mode below 7 makes the Imagefile setter save a 1-bit copy.
            Pub.labelmodeIndex = 0;
            item.Imagefile = src;
            // The setter replaces the path with a *_1bit.bmp file in temp under the application
            // folder.
            Assert.Contains(item.Imagefile, Directory.GetFiles(Path.Combine(Application.StartupPath, "temp"), "*_1bit.bmp"));
            using (var saved = new Bitmap(item.Imagefile))
            {
                Assert.Equal(PixelFormat.Format1bppIndexed, saved.PixelFormat);
                // Pixel (0,1) lies in the black half and (11,1) in the white half, so the
                // conversion kept both colours.
                Assert.Equal(Color.Black.ToArgb(), saved.GetPixel(0, 1).ToArgb());
                Assert.Equal(Color.White.ToArgb(), saved.GetPixel(11, 1).ToArgb());
            }
            // Width follows the width of the image.
            Assert.Equal(12, item.Width);

            Pub.labelmodeIndex = 7;
            item.Imagefile = src;
            // From mode 7 on, the path is kept as given and the loaded image is not 1-bit.
            Assert.Equal(src, item.Imagefile);
            Assert.NotEqual(PixelFormat.Format1bppIndexed, item.Imagemap.PixelFormat);
        }

        // 属性表：按种类取表，按名称取“显示”标志；没有的名称、没有表的种类
        [Fact]
        public void PropertyTableFlagsByName()
        {
            // PropertyPeriodBars holds one property table per element kind.
            var bars = new PropertyPeriodBars();
            var barcode = bars.IndexOf(ElementLabelType.Barcode);
            Assert.Equal(ElementLabelType.Barcode, barcode.Option);
            // The table's IndexOf(name) gives the show flag. Height is off for barcodes, and
            // unknown names also give false.
            Assert.True(barcode.IndexOf("BarcodeSize"));
            Assert.False(barcode.IndexOf("Height"));
            Assert.False(barcode.IndexOf("NoSuchProperty"));
            // The ET临时航标 table does show Height.
            Assert.True(bars.IndexOf(ElementLabelType.ET临时航标).IndexOf("Height"));
            // A kind with no table gives null.
            Assert.Null(bars.IndexOf(ElementLabelType.eltNull));
        }
    }
}
