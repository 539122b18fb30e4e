using System.Linq;
using Xunit;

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
            el.LoadLanguage();

            var groups = el.Select(g => g.Type).ToArray();
            Assert.Equal(new[] {
                ElementLabelType.eltBarcode, ElementLabelType.eltWeight, ElementLabelType.eltPrice, ElementLabelType.eltDate,
                ElementLabelType.eltTime, ElementLabelType.eltNumber, ElementLabelType.eltText, ElementLabelType.eltMltOther,
                ElementLabelType.eltImage, ElementLabelType.eltTextCode, ElementLabelType.eltHardwareInfo, ElementLabelType.eltESL,
                ElementLabelType.eltOLDLabel1, ElementLabelType.eltOLDLabel2, ElementLabelType.eltOLDLabel3,
                ElementLabelType.eltOLDLabel4, ElementLabelType.eltOLDLabel5, ElementLabelType.eltOLDLabel6 }, groups);

            // label.ini: Barcode0=1 Barcode2=1 Barcode7=0 Weight2=0 Weight4=1 Text6=0 ESL0=1 ESL15=0 hardware info3=1
            var barcode = el.IndexOfName("eltBarcode").Select(i => i.Id).ToArray();
            Assert.Equal(new[] { 1000, 1001, 1002, 1003, 1004, 1005, 1010, 1009, 1017 }, barcode);
            Assert.Null(el.IndexOf(2003));
            Assert.NotNull(el.IndexOf(2005));
            Assert.Null(el.IndexOf(7043));
            Assert.NotNull(el.IndexOf(9301));
            Assert.Null(el.IndexOf(8009));
            Assert.NotNull(el.IndexOf(9206));

            Assert.Equal("条码", el.IndexOfName("eltBarcode").Caption);
            Assert.Equal("条码(1)", el.IndexOf(1001).Caption);
            Assert.Equal("皮重", el.IndexOf(2002).Caption);
        }
    }
}
