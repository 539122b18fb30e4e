// Stands in for the central label controller "Link69", which 002_EslServiceC forwards its requests
// to: a plain console program on HttpListener that answers those POST routes from the labels and
// PLU items in link69.json beside it. Start: Link69.exe <port>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Link69
{
    public class Program
    {
        private static List<JObject> labels;
        private static List<JObject> plus;
        private static readonly object locker = new object();

        public static void Main(string[] args)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var data = JObject.Parse(File.ReadAllText(Path.Combine(dir, "link69.json")));
            labels = data["Labels"].Cast<JObject>().ToList();
            plus = data["Plus"].Cast<JObject>().ToList();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://*:{args[0]}/");
            listener.Start();
            Console.WriteLine($"Link69 stand-in listening on port {args[0]}, all interfaces");
            while (true)
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string reply = null;
                lock (locker)
                {
                    try { reply = Answer(context.Request.Url.AbsolutePath, body, dir); }
                    catch (Exception ex) { Console.WriteLine(ex.Message); context.Response.StatusCode = 500; }
                }
                if (reply == null)
                {
                    if (context.Response.StatusCode != 500) context.Response.StatusCode = 404;
                }
                else
                {
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }

        /// <summary>The reply to one POST, or null for an unknown route.</summary>
        private static string Answer(string path, string body, string dir)
        {
            const string label = "/esl/pricelabel/", model = "/ai/model/";
            if (path == label + "getall")
                return Json(labels.Where(l => body == "" || (string)l["LabelType"] == body));
            if (path.StartsWith(label + "labelnumber="))
            {
                var number = Uri.UnescapeDataString(path.Substring((label + "labelnumber=").Length));
                return Json(labels.FirstOrDefault(l => (string)l["LabelSerialNo"] == number)) ?? "-1";
            }
            if (path == label + "newlabel")
                return Json(labels.OrderByDescending(l => (DateTime?)l["DModify"]).FirstOrDefault()) ?? "-1";
            if (path == label + "getplus")
                return Json(JArray.Parse(body).Select(b => plus.FirstOrDefault(p => (string)p["Bcode"] == (string)b["Bcode"]) ?? b));
            if (path == label + "submit")
            {
                var posted = JObject.Parse(body);
                var index = labels.FindIndex(l => (string)l["LabelSerialNo"] == (string)posted["LabelSerialNo"]);
                if (index < 0)
                    return Json(new { RtnCode = 1, RtnMsg = $"Unknown label {posted["LabelSerialNo"]}" });
                posted["DModify"] = DateTime.Now;
                labels[index] = posted;
                return Json(new { RtnCode = 0, RtnMsg = "OK" });
            }
            if (path.StartsWith(model + "queryplu/"))
                return Json(BySpeedCode(Uri.UnescapeDataString(path.Substring((model + "queryplu/").Length))));
            if (path == model + "queryplubytake")
            {
                var request = JObject.Parse(body);
                var items = BySpeedCode((string)request["SpeedCode"]).ToList();
                int tip = (int)request["Tip"], take = (int)request["Take"];
                return Json(new { TakePlus = items.Skip(tip).Take(take), HasNextPage = tip + take < items.Count });
            }
            if (path == label + "savepluimage")
            {
                var request = JObject.Parse(body);
                try
                {
                    var name = $"{request["barcode"]}{request["suffix"]}";
                    Directory.CreateDirectory(Path.Combine(dir, "images"));
                    File.WriteAllBytes(Path.Combine(dir, "images", name), Convert.FromBase64String((string)request["base64string"]));
                    return Json(new { code = 1, url = "images/" + name });
                }
                catch (Exception)
                {
                    return Json(new { code = 2, url = "" });
                }
            }
            if (path == label + "drawimage")
                return Draw(JObject.Parse(body));
            return null;
        }

        private static IEnumerable<JObject> BySpeedCode(string speedCode)
        {
            return plus.Where(p => string.IsNullOrEmpty(speedCode) || ((string)p["SpeedCode"] ?? "").StartsWith(speedCode));
        }

        /// <summary>Draws the label's names, first barcode and status on a bitmap of its Resolution ("296*128"; 296x128 when none) as a base64 PNG.</summary>
        private static string Draw(JObject info)
        {
            var size = Regex.Matches((string)info["Resolution"] ?? "", @"\d+").Cast<Match>().Select(m => int.Parse(m.Value)).ToArray();
            using (var bitmap = size.Length == 2 ? new Bitmap(size[0], size[1]) : new Bitmap(296, 128))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            using (var stream = new MemoryStream())
            {
                g.Clear(Color.White);
                var lines = new[] { "PluName1", "PluName2", "PluName3", "PluName4", "Barcode1" }
                    .Select(k => (string)info[k]).Where(s => !string.IsNullOrEmpty(s))
                    .Concat(new[] { "Status: " + info["Status"] });
                var y = 2f;
                foreach (var line in lines)
                {
                    g.DrawString(line, font, Brushes.Black, 2, y);
                    y += font.GetHeight(g) + 1;
                }
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        private static string Json(object value)
        {
            return value == null ? null : JsonConvert.SerializeObject(value);
        }
    }
}
