using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace AutoIP.Tests
{
    public class LbDataTests
    {
        [Fact]
        public void SplitsTheSerialNotifiesAndDrawsProgress()
        {
            var row = new LbData();
            var changed = new List<string>();
            row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Assert.Equal("N/A", row.LbType);
            Assert.Equal("N/A", row.LbNum);
            row.LbSN = "ABC";
            Assert.Equal("ABC", row.LbType);
            Assert.Equal("n/a", row.LbNum);
            row.LbSN = "EL29A0001234";
            Assert.Equal("EL29A", row.LbType);
            Assert.Equal("0001234", row.LbNum);
            row.Checked = true; row.IP = "1"; row.Netmask = "2"; row.Gateway = "3"; row.Progress = 50;
            Assert.Equal(new[] { "LbSN", "LbSN", "Checked", "IP", "Netmask", "Gateway", "Progress" }, changed);

            var bm = (Bitmap)row.ProgressImg;
            Assert.Equal(new Size(104, 30), bm.Size);
            Assert.NotEqual(Color.White.ToArgb(), bm.GetPixel(51, 15).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bm.GetPixel(52, 15).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bm.GetPixel(1, 15).ToArgb());
        }
    }
}
