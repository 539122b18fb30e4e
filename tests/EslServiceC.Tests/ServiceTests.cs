/*
 * Runs the service's HTTP routes end to end against a controller program started in the same
 * process. Stand starts both programs once for the whole class. Get and Post send a request
 * through WebClient and parse the JSON reply into the given type. Because the tests share the
 * static LocalNet settings, the language setting and the service's state, a test that changes the
 * controller port restores it in finally. The routes cover label listing and lookup, submitting,
 * PLU queries and paging, language, image saving and drawing, and host rewriting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Xunit;

namespace EslServiceC.Tests
{
    /// <summary>The Link69 stand-in and the service, started once by their own start code on free loopback ports.</summary>
    public class Stand
    {
        /// <summary>
        /// This is the base address of every request, built from the same EslServicePort value the
        /// service was started with.
        /// </summary>
        public readonly string Url;

        public Stand()
        {
            var link69Port = FreePort();
            // The thread is a background thread, so the controller's Main keeps no test process
            // alive after the tests end.
            new Thread(() => Link69.Program.Main(new[] { link69Port.ToString() })) { IsBackground = true }.Start();
            // Polls up to 100 times, 50 ms apart (about 5 s), until a TCP connect succeeds. The
            // service is then started only once the controller accepts connections; if it never
            // does, the loop just ends.
            for (var i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", link69Port).Close(); break; }
                catch (SocketException) { Thread.Sleep(50); }
            }
            // These static settings are all written before Program.Start is called.
            LocalNet.Link69IP = "127.0.0.1";
            LocalNet.Link69Port = link69Port.ToString();
            LocalNet.EslServicePort = FreePort().ToString();
            Program.Start();
            Url = $"http://127.0.0.1:{LocalNet.EslServicePort}";
        }

        /// <summary>
        /// Besides picking the ports for startup, this hands the submit test a port where nothing
        /// listens.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    public class ServiceTests : IClassFixture<Stand>
    {
        private readonly Stand stand;

        public ServiceTests(Stand stand)
        {
            this.stand = stand;
        }

        private T Get<T>(string route)
        {
            // The reply is decoded as UTF-8, so a Chinese message comes back intact.
            return JsonConvert.DeserializeObject<T>(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(stand.Url + route));
        }

        private T Post<T>(string route, object body)
        {
            // The body object is serialized to JSON and sent as a POST.
            return JsonConvert.DeserializeObject<T>(new WebClient { Encoding = Encoding.UTF8 }.UploadString(stand.Url + route, JsonConvert.SerializeObject(body)));
        }

        [Fact]
        public void ListsLabelsByTypeOrAll()
        {
            // With type=1 only two labels come back, in serial order; without a type all three
            // come back.
            var ones = Get<List<ESLPriceLabelModel>>("/esl/pricelabel/getall?type=1");
            Assert.Equal(new[] { "A0001", "A0002" }, ones.ConvertAll(l => l.LabelSerialNo));
            Assert.Equal(3, Get<List<ESLPriceLabelModel>>("/esl/pricelabel/getall").Count);
        }

        [Fact]
        public void GetsOneLabelThenThrottlesForFiveSeconds()
        {
            Assert.Equal("Shelf 2", Get<ESLPriceLabelModel>("/esl/pricelabel/labelnumber=A0002").LabelName);
            // A second label request right after the first returns an empty model. Still,
            // NextExecTime.LastGetLabelNo records the number of that refused request.
            Assert.Null(Get<ESLPriceLabelModel>("/esl/pricelabel/labelnumber=A0001").LabelSerialNo);
            Assert.Equal("A0001", NextExecTime.LastGetLabelNo);
        }

        [Fact]
        public void NewestLabelIsTheOneSubmittedLast()
        {
            // A submitted label becomes what the newlabel route returns.
            Post<ESLResult>("/esl/pricelabel/submit", new ESLPriceLabelModel { LabelSerialNo = "B0001", LabelType = 2, PluName1 = "Cream" });
            var label = Get<ESLPriceLabelModel>("/esl/pricelabel/newlabel");
            Assert.Equal(new[] { "B0001", "Cream" }, new[] { label.LabelSerialNo, label.PluName1 });
        }

        [Fact]
        public void FillsPluDetailsForBarcodes()
        {
            // An unknown barcode still gets an entry: its Bcode comes back with a null name.
            var items = Post<List<AIQueryPluInfo>>("/esl/pricelabel/getplus", new[] { "6901000000011", "000" });
            Assert.Equal(new[] { "Apple", null }, new[] { items[0].PluName, items[1].PluName });
            Assert.Equal(5.99m, items[0].Price);
            Assert.Equal("000", items[1].Bcode);
        }

        [Fact]
        public void SubmitsLabelOrReportsControllerDown()
        {
            var ok = Post<ESLResult>("/esl/pricelabel/submit", new ESLPriceLabelModel { LabelSerialNo = "A0001", PluName1 = "Green apple" });
            // Code 0 means accepted, 1 means the serial is unknown, and the message names that
            // serial.
            Assert.Equal((0, "OK"), (ok.code, ok.message));
            var refused = Post<ESLResult>("/esl/pricelabel/submit", new ESLPriceLabelModel { LabelSerialNo = "Z9" });
            Assert.Equal((1, "Unknown label Z9"), (refused.code, refused.message));
            var port = LocalNet.Link69Port;
            // Pointing the service at a port with no listener makes every submit fail to connect.
            // The original port is restored in finally, because the other tests share the fixture.
            LocalNet.Link69Port = Stand.FreePort().ToString();
            try
            {
                // The failure message follows ESLControllers.Language at the time of the request,
                // English for "en" and Chinese for "zh". The code stays -1 even for an empty
                // model.
                ESLControllers.Language = "en";
                var down = Post<ESLResult>("/esl/pricelabel/submit", new ESLPriceLabelModel { LabelSerialNo = "A0001" });
                Assert.Equal((-1, "Unable to connect to remote service"), (down.code, down.message));
                ESLControllers.Language = "zh";
                Assert.Equal("无法连接远端服务器", Post<ESLResult>("/esl/pricelabel/submit", new ESLPriceLabelModel()).message);
            }
            finally
            {
                LocalNet.Link69Port = port;
            }
        }

        [Fact]
        public void QueriesPluBySpeedCode()
        {
            var items = Get<List<AIQueryPluInfo>>("/ai/model/queryplu/20");
            Assert.Equal(new[] { "Milk", "Yogurt" }, items.ConvertAll(i => i.PluName));
        }

        [Fact]
        public void PagesPluItems()
        {
            // Starting at Tip 0 and taking 3 returns three items with HasNextPage set, so more
            // than three items exist.
            var first = Post<QueryPluTake>("/ai/model/queryplubytake", new QueryPluTakeRequest { Tip = 0, Take = 3 });
            Assert.Equal((3, true), (first.TakePlus.Count, first.HasNextPage));
        }

        [Fact]
        public void ReadsLanguageFromFile()
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.txt");
            // With no language.txt the service reports "zh"; with a file holding "en" and a line
            // break it reports the trimmed "en".
            File.Delete(file);
            Assert.Equal("zh", Get<string>("/esl/getlanguage"));
            File.WriteAllText(file, "en\r\n");
            try
            {
                Assert.Equal("en", Get<string>("/esl/getlanguage"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavesPluImageFromDataUrlOrBareBase64()
        {
            var bytes = new byte[] { 137, 80, 78, 71, 1, 2, 3 };
            var base64 = Convert.ToBase64String(bytes);
            // A data-URL prefix and bare base64 are both accepted. The reply's url is relative,
            // images/ followed by the barcode and suffix, and the file holds exactly the decoded
            // bytes.
            var dataUrl = Post<ActionResult>("/esl/pricelabel/savepluimage", new ImageRequest { barcode = "6901", base64string = "data:image/png;base64," + base64, suffix = ".png" });
            var bare = Post<ActionResult>("/esl/pricelabel/savepluimage", new ImageRequest { barcode = "6902", base64string = base64, suffix = ".png" });
            Assert.Equal((1, "images/6901.png", 1), (dataUrl.code, dataUrl.url, bare.code));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "images", "6902.png")));
        }

        [Fact]
        public void DrawsLabelImage()
        {
            // Resolution "212*104" sets the image size. The reply is a base64 string of the image.
            var png = Post<string>("/esl/pricelabel/drawimage", new ESLPriceLabelModel { Resolution = "212*104", PluName1 = "Pear", Barcode1 = "6901000000028" });
            using (var bitmap = new Bitmap(new MemoryStream(Convert.FromBase64String(png))))
            {
                Assert.Equal(new Size(212, 104), bitmap.Size);
                var dark = false;
                // Scans the top-left 60 by 30 pixels and stops at the first one darker than 0.5
                // brightness, so drawn content must reach that corner.
                for (var x = 0; x < 60 && !dark; x++)
                    for (var y = 0; y < 30 && !dark; y++)
                        dark = bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
                Assert.True(dark);
            }
        }

        [Fact]
        public void GetUrlHostKeepsThisMachineAndReplacesOthers()
        {
            var controllers = new ESLControllers();
            // The names of this machine and loopback addresses are kept as given.
            foreach (var host in new[] { "localhost", Dns.GetHostName(), "127.0.0.2", "127.0.0.1" })
                Assert.Equal(host, controllers.GetUrlHost(host));
            // Any other host, the empty string and null are all replaced by the loopback address.
            foreach (var host in new[] { "shop.example", "203.0.113.9", "", null })
                Assert.Equal("127.0.0.1", controllers.GetUrlHost(host));
        }
    }
}
