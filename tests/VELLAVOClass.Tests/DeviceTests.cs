/*
 * Exercises the device list against scale folders made by Scales. It covers loading MachineManger
 * rows into devices, pinging a host, moving PLU data both ways, failure paths, picture records and
 * the status poll thread. Each Fact hands the name of an internal method to OutputDir.Run. Each
 * body builds its own devices list, and most first call Scales, plus TestDb.Reset where the
 * database is read. Items opened through Open report progress, errors and status back through the
 * owning devices, which finds the item by its handle.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;
using static VELLAVO.Class.Tests.TestSetup;

namespace VELLAVO.Class.Tests
{
    // 秤的通讯：秤的替身把每台秤当作 QUANOTRA_SCALES 下以主机名（串口名）命名的文件夹
    public class DeviceTests
    {
        // 秤回调经 devices 找到各自的设备
        static devicesitem Open(devices d, string host)
        {
            var item = new devicesitem("5") { Host = host };
            // The item is added before open so the callbacks can find it by handle in d.
            d.Add(item);
            // Each callback passes the handle h on to d. For a handle that is not in d these
            // methods return null, as Failures shows.
            item.open((h, p, m) => d.SetProgress(h, p, m), (h, e) => d.SetError(h, e), (h, ok) => d.Setstatus(h, ok));
            return item;
        }

        [Fact]
        public void RefreshDeviceLoadsMachineManger() => OutputDir.Run(GetType(), nameof(RefreshDevice));

        internal void RefreshDevice()
        {
            TestDb.Reset();
            // Only COM3 gets a scale folder here. The two network hosts have none.
            Scales("COM3");
            // 状态列可为空的库（加载时不用该值）
            using (var c = new NpgsqlConnection(TestDb.ConnectionString))
            using (var cmd = new NpgsqlCommand("ALTER TABLE MachineManger ALTER State DROP NOT NULL; INSERT INTO MachineManger VALUES ('11','127.0.0.1',5002,115200,'COM1','UDP','a','d1',1,2), "
                + "('12','',NULL,NULL,'COM3','com','b','d2',NULL,NULL), ('13','127.0.0.3',5003,9600,'','TCP','c','d3',0,1)", c))
            {
                // Row 12 has an empty host and null port, baud rate and status, so null columns
                // must load as 0. Row 13's mode 'TCP' is expected to load as doUDP.
                c.Open();
                cmd.ExecuteNonQuery();
            }
            // Loads the table into Pub.device1.
            Pub.RefreshDevice();

            devices d = Pub.device1;
            // The ids and the host are given with spaces on purpose: IndexOf and IndexOfHost still
            // match them.
            devicesitem udp = d.IndexOf(" 11"), com = d.IndexOf("12 "), other = d.IndexOf("13");
            Assert.Equal(3, d.Count);
            Assert.Same(udp, d.IndexOfHost("127.0.0.1 "));
            // A lookup by handle returns the same instance as the lookup by id.
            Assert.Same(com, d.IndexOf(com.Handle));
            Assert.Null(d.IndexOf("14"));
            Assert.Equal((deviceoption.doUDP, 5002, 115200, "COM1"), (udp.Mode, udp.Port, udp.BaudRate, udp.CommName));
            // Row 12's null port and baud rate come back as 0.
            Assert.Equal((deviceoption.doCOM, 0, 0, "COM3"), (com.Mode, com.Port, com.BaudRate, com.CommName));
            // Row 13 loaded as doUDP even though its mode column says TCP.
            Assert.Equal((deviceoption.doUDP, 5003, "c", "d3"), (other.Mode, other.Port, other.Nickname, other.DeviceID));

            // 串口只在传送中才算占用
            Assert.Equal(0, d.UseCnt);
            Assert.False(d.IndexOfPortName("COM3"));
            // open accepts null callbacks. Connection then reaches the COM3 scale folder.
            com.open(null, null, null);
            Assert.True(com.Connection());
            Assert.True(d.IndexOfPortName("COM3"));
            // COM1 stays free because only the connected COM item counts, and UseCnt is exactly 1.
            Assert.False(d.IndexOfPortName("COM1"));
            Assert.Equal(1, d.UseCnt);

            // 重新加载先停下旧项的轮询线程
            Pub.RefreshDevice();
            // Each thread gets at most 2 s to end. A thread still running after the reload fails
            // the check instead of hanging the run.
            Assert.True(udp.DevTrd.Join(2000) && com.DevTrd.Join(2000) && other.DevTrd.Join(2000));
        }

        [Fact]
        public void PingAnswersWithTheStatusLine() => OutputDir.Run(GetType(), nameof(Ping));

        internal void Ping()
        {
            TestDb.Reset();
            Scales("127.0.0.1");
            var d = new devices();
            devicesitem item = d.Ping("127.0.0.1", "COM2", 9600, deviceoption.doUDP);
            Assert.NotNull(item);
            MachineItem info = item.DeviceInfo;
            // Host, CommName and BaudRate come from the Ping arguments, and Name equals the host.
            Assert.Equal(("1234", "127.0.0.1", "COM2", 9600, "127.0.0.1"), (info.MachineId, info.Host, info.CommName, info.BaudRate, info.Name));
            // Status and StatusValue both hold the numeric value of the mode passed in.
            Assert.Equal(((int)deviceoption.doUDP, (int)deviceoption.doUDP), (info.Status, info.StatusValue));
            // A host with no scale folder gives null rather than an item carrying an error.
            Assert.Null(d.Ping("127.0.0.2", "COM2", 9600, deviceoption.doUDP));
        }

        [Fact]
        public void DownloadThenUploadWithProgressAndStatus() => OutputDir.Run(GetType(), nameof(Transfers));

        internal void Transfers()
        {
            string dir = Scales("127.0.0.1");
            var d = new devices();
            devicesitem item = Open(d, "127.0.0.1");
            byte[] data = new byte[5000];
            // The fixed seed makes the 5000 bytes the same on every run.
            new Random(1).NextBytes(data);
            string file = Path.Combine(dir, "plu.dat");
            File.WriteAllBytes(file, data);

            // The download copies the file into the host's scale folder as PLUData.
            Assert.True(item.DownloadPLUData(file));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "127.0.0.1", "PLUData")));
            // After the transfer, Position and Max both equal the byte count and no error is left.
            Assert.Equal((5000, 5000, 0, devicestatusoption.dtoOK), (item.Position, item.Max, item.ErrorId, item.Status));

            // The upload reads PLUData back into a new file next to the source.
            Assert.True(item.UploadPLUData(file + ".up"));
            Assert.Equal(data, File.ReadAllBytes(file + ".up"));
            Assert.Equal(devicestatusoption.dtoOK, item.Status);
        }

        // 秤上没有的数据、不认识的句柄、不回答的秤
        [Fact]
        public void FailedTransferUnknownHandleSilentScale() => OutputDir.Run(GetType(), nameof(Failures));

        internal void Failures()
        {
            string dir = Scales("127.0.0.1");
            var d = new devices();
            devicesitem item = Open(d, "127.0.0.1"), silent = Open(d, "127.0.0.2");

            // The scale holds no hotkey data, so the upload fails and creates no file.
            Assert.False(item.UploadHotkey(Path.Combine(dir, "hotkey")));
            Assert.False(File.Exists(Path.Combine(dir, "hotkey")));
            // The failed upload leaves error 19 and dtoFail on the item.
            Assert.Equal((19, devicestatusoption.dtoFail), (item.ErrorId, item.Status));

            // A handle 1000 above silent's belongs to no item in d.
            uint unknown = silent.Handle + 1000;
            // Every callback returns null for that handle. The check below shows that item still
            // holds the values from its failed upload.
            Assert.Null(d.SetProgress(unknown, 1, 2));
            Assert.Null(d.SetError(unknown, 3));
            Assert.Null(d.Setstatus(unknown, true));
            Assert.Equal((0, 0, 19, devicestatusoption.dtoFail), (item.Position, item.Max, item.ErrorId, item.Status));

            // Connecting to a host with no folder fails with 1002. UseCnt stays 0 because nothing
            // is transferring.
            Assert.False(silent.Connection());
            Assert.Equal((1002, devicestatusoption.dtoFail), (silent.ErrorId, silent.Status));
            Assert.Equal(0, d.UseCnt);
        }

        [Fact]
        public void DownLoadPictureWritesRecordAndGz() => OutputDir.Run(GetType(), nameof(Picture));

        internal void Picture()
        {
            // Records go to picture\data under the application folder, not into a scale folder.
            string dir = Scales(), bmp = Path.Combine(dir, "a.bmp"), data = Path.Combine(Application.StartupPath, "picture", "data");
            Directory.CreateDirectory(data);
            using (var b = new Bitmap(8, 6)) b.Save(bmp, ImageFormat.Bmp);
            // A picture download needs no opened connection.
            var item = new devicesitem("6");

            // Writes a record named after the file name without its extension, plus a gzip copy of
            // that record.
            Assert.True(item.DownLoadPicture(bmp, QuanotraLs2Dll.tcmdname.COPRING, "7", "apple.bmp"));
            // Layout traced: the name "7" padded to 4, "apple.bmp" (9) plus 23 NULs making 32,
            // then width 8 and height 6 in 2 bytes each. 216 NULs bring the header to 4+32+4+216 =
            // 256, followed by the bitmap in Base64 and a newline.
            string record = "7\0\0\0apple.bmp" + new string('\0', 23) + "\b\0\u0006\0" + new string('\0', 216)
                + Convert.ToBase64String(File.ReadAllBytes(bmp)) + Environment.NewLine;
            Assert.Equal(record, File.ReadAllText(Path.Combine(data, "apple"), Encoding.Default));
            var unzipped = new MemoryStream();
            // apple.gz must unpack to exactly the bytes of the record.
            using (var gz = new GZipStream(File.OpenRead(Path.Combine(data, "apple.gz")), CompressionMode.Decompress)) gz.CopyTo(unzipped);
            Assert.Equal(File.ReadAllBytes(Path.Combine(data, "apple")), unzipped.ToArray());

            // 宽、高各占 2 个字节（低字节在前），图像数据总从第 256 个字节起
            string big = Path.Combine(dir, "big.bmp");
            using (var b = new Bitmap(200, 300)) b.Save(big, ImageFormat.Bmp);
            Assert.True(item.DownLoadPicture(big, QuanotraLs2Dll.tcmdname.COPRING, "9", "big.bmp"));
            byte[] rec = File.ReadAllBytes(Path.Combine(data, "big"));
            // Bytes 36 to 39: width 200 as 200,0 and height 300 as 44,1, since 300 = 1×256 + 44.
            Assert.Equal(new byte[] { 200, 0, 44, 1 }, rec.Skip(36).Take(4));
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(big)) + Environment.NewLine, Encoding.ASCII.GetString(rec, 256, rec.Length - 256));

            // A missing source file fails and writes no record.
            Assert.False(item.DownLoadPicture(bmp + ".none", QuanotraLs2Dll.tcmdname.COPRING, "8", "pear.bmp"));
            Assert.False(File.Exists(Path.Combine(data, "pear")));
        }

        [Fact]
        public void StatusPollSetsStateAndStops() => OutputDir.Run(GetType(), nameof(Poll));

        internal void Poll()
        {
            string dir = Scales("127.0.0.1");
            // The poll reads DefaultProtocol from the scale folder, so 3 should reach
            // on.DefaultProtocol.
            File.WriteAllText(Path.Combine(dir, "127.0.0.1", "DefaultProtocol"), "3");
            var d = new devices();
            // Both items start at State 1, so the wait below ends once each poll thread has
            // changed it.
            devicesitem on = new devicesitem("1") { Host = "127.0.0.1", State = 1 }, off = new devicesitem("2") { Host = "127.0.0.2", State = 1 };
            d.AddRange(new[] { on, off });
            d.Execute();
            // Waits at most 100 × 20 ms = 2 s.
            for (int i = 0; i < 100 && (on.State == 1 || off.State == 1); i++) Thread.Sleep(20);
            // The answering scale goes to State 2 and ProtocolType 2, and the silent one falls to
            // 0.
            Assert.Equal((2, 2, (byte)3), (on.State, on.ProtocolType, on.DefaultProtocol));
            Assert.Equal((0, 0), (off.State, off.ProtocolType));

            // 再次 Execute 不给已在轮询的项另起线程；StopThread 跳过没有线程的项
            Thread first = on.DevTrd;
            d.Execute();
            // Item 3 was never started, so it has no DevTrd for StopThread to stop.
            d.Add(new devicesitem("3"));
            d.StopThread();
            // Every poll thread must end within 2 s after StopThread.
            Assert.True(first.Join(2000) && on.DevTrd.Join(2000) && off.DevTrd.Join(2000));
        }
    }
}
