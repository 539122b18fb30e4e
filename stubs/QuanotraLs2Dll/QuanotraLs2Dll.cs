// Stands in for QuanotraLs2Dll, the scale maker's communication SDK (not to be had here). A plain stand-in
// for the scales that opens no socket and no serial port:
// - A scale is a folder named after its host (or, in COM mode, its port name) under the folder named by the
//   environment variable QUANOTRA_SCALES (default: the folder "scales" beside this assembly).
// - _Config mode 0 is a COM scale (its folder is the port name); any other mode is a network scale (the host).
// - A download copies the file into the scale's folder under its data kind (PLUData, Hotkey, LabelFormat1 ...);
//   an upload copies that file back and fails when the scale holds none.
// - Transfers run in the calling thread as a transfer would report them: bkOnprogress per block, then
//   bkOncomplete(true). A failed one calls bkOnerror, then bkOncomplete(false), and returns false. Error ids
//   (codes of the library's ErrDefines): 1002 no such scale (device offline), 19 the scale holds no such data
//   (data error), 256 cancelled (communication failed), 22 the local file can't be read or written (write failed).
// - The address calls (QuanotraSDK_*) take the IPv4 address as a number (first byte highest); a scale answers
//   ProtocolType 2 and the DefaultProtocol written in the file "DefaultProtocol" of its folder (0 without it).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;

namespace VELLAVO.Class
{
    public struct TASSDKDeviceInfo
    {
        public uint ProtocolType;
        public byte DefaultProtocol;
    }

    public delegate void TASSDKOnProgressEvent(int position, int max, IntPtr lpUserData);
    public delegate void bkOnprogress(uint handle, int position, int max);
    public delegate void bkOnerror(uint handle, int errid);
    public delegate void bkOncomplete(uint handle, bool ok);

    public static class QuanotraLs2Dll
    {
        public enum tcmdname { COPRING, D_DownCheckScale, U_uploadLabelBakMapData, U_uploadLabelScrData }

        private const int ERR_NOSCALE = 1002, ERR_NODATA = 19, ERR_CANCEL = 256, ERR_FILE = 22;

        private class device
        {
            public string machineid, host = "", comname = "";
            public int baudrate, mode;
            public bkOnprogress onprogress;
            public bkOnerror onerror;
            public bkOncomplete oncomplete;
            public volatile bool cancel;
            public string name { get { return mode == 0 ? comname : host; } }
        }

        private static readonly Dictionary<uint, device> devices = new Dictionary<uint, device>();
        private static uint lasthandle = 0;
        private static readonly Dictionary<IntPtr, Thread> tasks = new Dictionary<IntPtr, Thread>();
        private static int lasttask = 0;

        private static string scalesfolder
        {
            get
            {
                return Environment.GetEnvironmentVariable("QUANOTRA_SCALES")
                    ?? Path.Combine(Path.GetDirectoryName(typeof(QuanotraLs2Dll).Assembly.Location), "scales");
            }
        }

        private static device find(uint handle)
        {
            lock (devices)
            {
                device d;
                return devices.TryGetValue(handle, out d) ? d : null;
            }
        }

        private static string scaledir(string name)
        {
            return Path.Combine(scalesfolder, name ?? "");
        }

        #region 句柄接口
        public static uint _AddDevice(string machineid)
        {
            lock (devices)
            {
                devices[++lasthandle] = new device { machineid = machineid };
                return lasthandle;
            }
        }

        public static bool _IndexOf(string machineid)
        {
            lock (devices) return devices.Values.Any(d => d.machineid == machineid);
        }

        public static void _Config(uint handle, string host, string comname, string machineid, int baudrate, int mode, bkOnprogress onprogress, bkOnerror onerror, bkOncomplete oncomplete)
        {
            device d = find(handle);
            if (d == null) return;
            d.host = host;
            d.comname = comname;
            d.machineid = machineid;
            d.baudrate = baudrate;
            d.mode = mode;
            d.onprogress = onprogress;
            d.onerror = onerror;
            d.oncomplete = oncomplete;
        }

        public static void _Cancel(uint handle)
        {
            device d = find(handle);
            if (d != null) d.cancel = true;
        }

        public static bool _Connection(uint handle)
        {
            device d = find(handle);
            return d != null && finish(d, handle, Directory.Exists(scaledir(d.name)) ? 0 : ERR_NOSCALE);
        }

        /// <summary>machineid,host,comname,baudrate,folder the scale answered from,mode</summary>
        public static string _GetStatusInfo(uint handle)
        {
            device d = find(handle);
            if (d == null) return "";
            return string.Join(",", d.machineid, d.host, d.comname, d.baudrate, d.name, d.mode);
        }

        private static bool finish(device d, uint handle, int err)
        {
            if (err != 0) d.onerror?.Invoke(handle, err);
            d.oncomplete?.Invoke(handle, err == 0);
            return err == 0;
        }

        /// <summary>Copies each file kinds[i] of the scale to files[i] (upload) or the other way (download).</summary>
        private static bool transfer(uint handle, bool upload, string[] kinds, string[] files)
        {
            device d = find(handle);
            if (d == null) return false;
            d.cancel = false;
            string dir = scaledir(d.name);
            return finish(d, handle, Directory.Exists(dir)
                ? copy(dir, upload, kinds, files, (p, m) => d.onprogress?.Invoke(handle, p, m), () => d.cancel)
                : ERR_NOSCALE);
        }

        private static bool transfer(uint handle, bool upload, string kind, string file)
        {
            return transfer(handle, upload, new[] { kind }, new[] { file });
        }

        private static int copy(string dir, bool upload, string[] kinds, string[] files, Action<int, int> progress, Func<bool> cancelled)
        {
            string[] src = new string[kinds.Length], dst = new string[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                src[i] = upload ? Path.Combine(dir, kinds[i]) : files[i];
                dst[i] = upload ? files[i] : Path.Combine(dir, kinds[i]);
                if (!File.Exists(src[i])) return upload ? ERR_NODATA : ERR_FILE;
            }
            long max = src.Sum(f => new FileInfo(f).Length), pos = 0;
            byte[] buf = new byte[4096];
            progress(0, (int)max);
            try
            {
                for (int i = 0; i < src.Length; i++)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dst[i])));
                    using (FileStream r = File.OpenRead(src[i]))
                    using (FileStream w = File.Create(dst[i]))
                    {
                        int n;
                        while ((n = r.Read(buf, 0, buf.Length)) > 0)
                        {
                            if (cancelled()) return ERR_CANCEL;
                            w.Write(buf, 0, n);
                            pos += n;
                            progress((int)pos, (int)max);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return ERR_FILE;
            }
            return 0;
        }

        private static string kindof(tcmdname cmd)
        {
            string s = cmd.ToString();
            foreach (string prefix in new[] { "D_Down", "U_upload", "D_", "U_" })
                if (s.StartsWith(prefix)) return s.Substring(prefix.Length);
            return s;
        }

        /// <summary>D_ commands send the file to the scale, U_ commands fetch it from the scale.</summary>
        public static bool _Download(uint handle, tcmdname cmd, string filename)
        {
            return transfer(handle, cmd.ToString().StartsWith("U_"), kindof(cmd), filename);
        }

        public static bool _DownloadFont(uint handle, tcmdname cmd, string filename)
        {
            return transfer(handle, false, "Font" + kindof(cmd), filename);
        }

        /// <summary>Zips everything the scale holds into filename.</summary>
        public static bool _BackUp(uint handle, string filename)
        {
            device d = find(handle);
            if (d == null) return false;
            string dir = scaledir(d.name);
            if (!Directory.Exists(dir)) return finish(d, handle, ERR_NOSCALE);
            try
            {
                File.Delete(filename);
                ZipFile.CreateFromDirectory(dir, filename);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return finish(d, handle, ERR_FILE);
            }
            d.onprogress?.Invoke(handle, 1, 1);
            return finish(d, handle, 0);
        }

        private static bool clear(uint handle, params string[] kinds)
        {
            device d = find(handle);
            if (d == null) return false;
            string dir = scaledir(d.name);
            if (!Directory.Exists(dir)) return finish(d, handle, ERR_NOSCALE);
            foreach (string kind in kinds) File.Delete(Path.Combine(dir, kind));
            return finish(d, handle, 0);
        }

        public static bool _ClearPLUData(uint handle) { return clear(handle, "PLUData"); }
        public static bool _ClearMessageData(uint handle) { return clear(handle, "Textmessage", "Salemessage"); }

        /// <summary>Sends every file of the folder dir into the scale's Image folder.</summary>
        public static bool _DownloadImageDir(uint handle, string dir)
        {
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
            return transfer(handle, false, files.Select(f => Path.Combine("Image", Path.GetFileName(f))).ToArray(), files);
        }

        public static bool _DownloadLabelFormat(uint handle, int index, string filename) { return transfer(handle, false, "LabelFormat" + index, filename); }
        public static bool _DownloadLabelBakMap(uint handle, int index, string filename) { return transfer(handle, false, "LabelBakMap" + index, filename); }
        public static bool _DownloadLabelBakMapData(uint handle, int index, string filename) { return transfer(handle, false, "LabelBakMapData" + index, filename); }
        public static bool _UploadLabelBakMapData(uint handle, int index, string filename) { return transfer(handle, true, "LabelBakMapData" + index, filename); }

        /// <summary>Fetches the scale's label map into a temporary file and gives its path ("" when it has none).</summary>
        public static string _UploadLabelMap(uint handle)
        {
            device d = find(handle);
            string file = Path.Combine(Path.GetTempPath(), (d == null ? "" : d.name) + "_LabelMap");
            return transfer(handle, true, "LabelMap", file) ? file : "";
        }

        public static bool _UploadAccount(uint handle, string totalfile, string itemfile, string payfile)
        {
            return transfer(handle, true, new[] { "AccountTotal", "AccountItem", "AccountPay" }, new[] { totalfile, itemfile, payfile });
        }

        public static bool _DownloadAdvertising(uint h, string f) { return transfer(h, false, "Advertising", f); }
        public static bool _DownloadCountry(uint h, string f) { return transfer(h, false, "Country", f); }
        public static bool _DownloadCustomBarcode(uint h, string f) { return transfer(h, false, "CustomBarcode", f); }
        public static bool _DownloadCuttinghall(uint h, string f) { return transfer(h, false, "Cuttinghall", f); }
        public static bool _DownloadDepartment(uint h, string f) { return transfer(h, false, "Department", f); }
        public static bool _DownloadDiscount(uint h, string f) { return transfer(h, false, "Discount", f); }
        public static bool _DownloadFoot(uint h, string f) { return transfer(h, false, "Foot", f); }
        public static bool _DownloadGroup(uint h, string f) { return transfer(h, false, "Group", f); }
        public static bool _DownloadHead(uint h, string f) { return transfer(h, false, "Head", f); }
        public static bool _DownloadHotkey(uint h, string f) { return transfer(h, false, "Hotkey", f); }
        public static bool _DownloadIngredients(uint h, string f) { return transfer(h, false, "Ingredients", f); }
        public static bool _DownloadLabelAd(uint h, string f) { return transfer(h, false, "LabelAd", f); }
        public static bool _DownloadNutrition(uint h, string f) { return transfer(h, false, "Nutrition", f); }
        public static bool _DownloadNutritionInfo(uint h, string f) { return transfer(h, false, "NutritionInfo", f); }
        public static bool _DownloadOrigin(uint h, string f) { return transfer(h, false, "Origin", f); }
        public static bool _DownloadPLUData(uint h, string f) { return transfer(h, false, "PLUData", f); }
        public static bool _DownloadSalemessage(uint h, string f) { return transfer(h, false, "Salemessage", f); }
        public static bool _DownloadSlaughterHouse(uint h, string f) { return transfer(h, false, "SlaughterHouse", f); }
        public static bool _DownloadSystem(uint h, string f) { return transfer(h, false, "System", f); }
        public static bool _DownloadTaretbl(uint h, string f) { return transfer(h, false, "Taretbl", f); }
        public static bool _DownloadTextmessage(uint h, string f) { return transfer(h, false, "Textmessage", f); }
        public static bool _DownloadTraceability(uint h, string f) { return transfer(h, false, "Traceability", f); }
        public static bool _DownloadWeightUnit(uint h, string f) { return transfer(h, false, "WeightUnit", f); }
        public static bool _Download_Ch_Busent(uint h, string f) { return transfer(h, false, "Ch_Busent", f); }
        public static bool _Download_Ch_Market(uint h, string f) { return transfer(h, false, "Ch_Market", f); }
        public static bool _Download_Ch_Trace(uint h, string f) { return transfer(h, false, "Ch_Trace", f); }
        public static bool _Downloadprogramme(uint h, string f) { return transfer(h, false, "programme", f); }
        public static bool _LP1_SCALE_CHECK(uint h, string f) { return transfer(h, false, "LP1_SCALE_CHECK", f); }
        public static bool _LP1_SCALE_DOWNLOAD(uint h, string f) { return transfer(h, false, "LP1_SCALE", f); }
        public static bool _LP1_SCALE_UPLOAD(uint h, string f) { return transfer(h, true, "LP1_SCALE", f); }
        public static bool _UploadCountry(uint h, string f) { return transfer(h, true, "Country", f); }
        public static bool _UploadCustomBarcode(uint h, string f) { return transfer(h, true, "CustomBarcode", f); }
        public static bool _UploadCuttinghall(uint h, string f) { return transfer(h, true, "Cuttinghall", f); }
        public static bool _UploadDepartment(uint h, string f) { return transfer(h, true, "Department", f); }
        public static bool _UploadDiscount(uint h, string f) { return transfer(h, true, "Discount", f); }
        public static bool _UploadFoot(uint h, string f) { return transfer(h, true, "Foot", f); }
        public static bool _UploadGroup(uint h, string f) { return transfer(h, true, "Group", f); }
        public static bool _UploadHead(uint h, string f) { return transfer(h, true, "Head", f); }
        public static bool _UploadHotkey(uint h, string f) { return transfer(h, true, "Hotkey", f); }
        public static bool _UploadIngredients(uint h, string f) { return transfer(h, true, "Ingredients", f); }
        public static bool _UploadLabAd(uint h, string f) { return transfer(h, true, "LabelAd", f); }
        public static bool _UploadNutrition(uint h, string f) { return transfer(h, true, "Nutrition", f); }
        public static bool _UploadNutritionInfo(uint h, string f) { return transfer(h, true, "NutritionInfo", f); }
        public static bool _UploadOrigin(uint h, string f) { return transfer(h, true, "Origin", f); }
        public static bool _UploadPLUData(uint h, string f) { return transfer(h, true, "PLUData", f); }
        public static bool _UploadSalemessage(uint h, string f) { return transfer(h, true, "Salemessage", f); }
        public static bool _UploadSlaughterHouse(uint h, string f) { return transfer(h, true, "SlaughterHouse", f); }
        public static bool _UploadSystem(uint h, string f) { return transfer(h, true, "System", f); }
        public static bool _UploadTaretbl(uint h, string f) { return transfer(h, true, "Taretbl", f); }
        public static bool _UploadTextmessage(uint h, string f) { return transfer(h, true, "Textmessage", f); }
        public static bool _UploadTraceability(uint h, string f) { return transfer(h, true, "Traceability", f); }
        #endregion

        #region 地址接口
        private static string hostof(uint addr)
        {
            return (addr >> 24) + "." + ((addr >> 16) & 255) + "." + ((addr >> 8) & 255) + "." + (addr & 255);
        }

        public static bool QuanotraSDK_GetDevicesInfo(uint Addr, uint Port, uint ProtocolType, ref TASSDKDeviceInfo info)
        {
            string dir = scaledir(hostof(Addr)), file = Path.Combine(dir, "DefaultProtocol");
            byte protocol = 0;
            bool found = Directory.Exists(dir);
            if (File.Exists(file)) byte.TryParse(File.ReadAllText(file).Trim(), out protocol);
            info.ProtocolType = found ? 2u : 0u;
            info.DefaultProtocol = protocol;
            return found;
        }

        /// <summary>1 (a label scale) when a scale answers at the address, else 0.</summary>
        public static int QuanotraSDK_GetDeviceType(uint Addr, uint Port, uint ProtocolType)
        {
            return Directory.Exists(scaledir(hostof(Addr))) ? 1 : 0;
        }

        /// <summary>ProcType 1 fetches the scale's data kind "Task" + DataType (hex) into FileName; any other sends FileName there. Gives 0 or the error id.</summary>
        private static int exectask(string host, uint proctype, uint datatype, string filename, Action<int, int> progress)
        {
            string dir = scaledir(host);
            if (!Directory.Exists(dir)) return ERR_NOSCALE;
            return copy(dir, proctype == 1, new[] { "Task" + datatype.ToString("X2") }, new[] { filename }, progress, () => false);
        }

        public static int QuanotraSDK_Sync_ExecTaskA_PB(string Addr, uint Port, uint ProtocolType, uint ProcType, uint DataType, string FileName)
        {
            return exectask(Addr, ProcType, DataType, FileName, (p, m) => { });
        }

        /// <summary>Runs the task on its own thread and gives its handle for QuanotraSDK_WaitForTask.</summary>
        public static IntPtr QuanotraSDK_ExecTaskA(uint Addr, uint Port, uint ProtocolType, uint ProcType, uint DataType, string FileName, TASSDKOnProgressEvent OnProgress, IntPtr lpUserData)
        {
            IntPtr task;
            lock (tasks) task = new IntPtr(++lasttask);
            Thread t = new Thread(() =>
            {
                try { exectask(hostof(Addr), ProcType, DataType, FileName, (p, m) => OnProgress?.Invoke(p, m, lpUserData)); }
                finally { lock (tasks) tasks.Remove(task); }
            });
            t.IsBackground = true;
            lock (tasks) tasks[task] = t;
            t.Start();
            return task;
        }

        public static void QuanotraSDK_WaitForTask(IntPtr task)
        {
            Thread t;
            lock (tasks)
                if (!tasks.TryGetValue(task, out t)) return;
            t.Join();
        }
        #endregion

        /// <summary>Writes the tab-separated text file under the same name with the extension .xls.</summary>
        public static void _ExportFileToXls(string filename)
        {
            File.Copy(filename, Path.ChangeExtension(filename, ".xls"), true);
        }
    }
}
