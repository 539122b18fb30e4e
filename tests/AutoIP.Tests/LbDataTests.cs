/*
 * Checks an LbData row in four ways: how it splits the serial into type and number, which change
 * notifications it raises, the progress image it draws, and that reading that image many times
 * leaves the process's resident memory almost unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

namespace AutoIP.Tests
{
    // Runs alone, so the memory it measures is its own.
    [CollectionDefinition("alone", DisableParallelization = true), Collection("alone")]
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
            // A three-character serial goes whole into the type, and the number becomes lowercase
            // "n/a", not the "N/A" shown before any serial was set.
            Assert.Equal("n/a", row.LbNum);
            row.LbSN = "EL29A0001234";
            // For this twelve-character serial, the first five characters become the type and the
            // other seven the number.
            Assert.Equal("EL29A", row.LbType);
            Assert.Equal("0001234", row.LbNum);
            row.Checked = true; row.IP = "1"; row.Netmask = "2"; row.Gateway = "3"; row.Progress = 50;
            // Each LbSN assignment raises one LbSN notification, and no separate notifications
            // come for LbType or LbNum.
            Assert.Equal(new[] { "LbSN", "LbSN", "Checked", "IP", "Netmask", "Gateway", "Progress" }, changed);

            var bm = (Bitmap)row.ProgressImg;
            // With Progress 50 the bitmap is 104 by 30. On the middle row, pixel 51 is colored
            // while pixel 52 and pixel 1 are still white.
            Assert.Equal(new Size(104, 30), bm.Size);
            Assert.NotEqual(Color.White.ToArgb(), bm.GetPixel(51, 15).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bm.GetPixel(52, 15).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bm.GetPixel(1, 15).ToArgb());

            // Reading the image over and over leaves no Graphics or brush behind: the process's
            // resident memory (/proc/self/statm) grows under 1 MB in one of three rounds of reads.
            Func<long> rss = () => long.Parse(File.ReadAllText("/proc/self/statm").Split(' ')[1]) * Environment.SystemPageSize;
            // Starting from long.MaxValue makes the first round's growth the first minimum.
            long grown = long.MaxValue;
            for (int round = 0; round < 3; round++)
            {
                long before = rss();
                for (int i = 0; i < 2000; i++) row.ProgressImg.Dispose();
                grown = Math.Min(grown, rss() - before);
            }
            // Only the smallest growth of the three rounds is tested, so one round disturbed by
            // unrelated allocation still passes. The limit 1 << 20 is 1,048,576 bytes.
            Assert.True(grown < 1 << 20, grown.ToString());
        }
    }
}
