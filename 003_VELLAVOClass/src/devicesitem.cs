/*
 * Wraps one device registered with the QuanotraLs2Dll library. The constructor obtains a library
 * handle for a machine id, and most operations pass that handle and a file name to one library
 * call and return its result. Each such operation first sets Status to dtoUseing. open resets it
 * to dtoNULL and pushes host, port name, machine id, baud rate and mode to the library, and
 * Connection parses the library's status string into DeviceInfo. ExecThread runs a background loop
 * that queries the device by its IPv4 address every ten seconds, updating ProtocolType, State and
 * DefaultProtocol until Terminate is set. DownLoadPicture builds a picture record file and a gzip
 * copy on disk.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using System.Threading;
namespace VELLAVO.Class
{
    public class devicesitem
    {
        #region 属性
        private MachineItem deviceinfo = new MachineItem();

        /// <summary>
        /// Filled by the SDK device query, both in the poll loop and in GetDeviceInfoNonThread.
        /// </summary>
        private TASSDKDeviceInfo sdkdeviceinfo=new TASSDKDeviceInfo();
        public bool IsSuccess
        {
            get { return isSuccess; }
            set { isSuccess = value; }
        }
       /// <summary>
       /// Stop flag read by the GetDevicesInfo loop at the start of each pass.
       /// </summary>
       private bool terminate = false;
        public bool Terminate
        {
            get { return terminate; }
            set { terminate = value; }
        }
        /// <summary>
        /// Stays "0" until MachineId is set, because the constructor's argument goes only to the
        /// library. IsUse reads this field.
        /// </summary>
        private string machineid = "0";
        private string host = "";


        /// <summary>
        /// Result of the latest poll. It stays false until a query answers.
        /// </summary>
        private bool isSuccess = false;

        private string nickname = "";
        private string deviceID = "";
        private int state = 0;
        /// <summary>
        /// Defaults used until set: port 5002, 115200 baud, port name com1 and UDP mode.
        /// </summary>
        private int port = 5002;
        private int baudrate = 115200;
        private string comname = "com1";
        private int errorid = 0;
        private int position = 0;
        private int max = 0;

        private uint addr = 0;

        /// <summary>
        /// Overwritten by every device query with the SDK's protocol type.
        /// </summary>
        private int protocoltype = 2;
        /// <summary>
        /// Copied from the SDK device info by each query.
        /// </summary>
        private byte defaultprotocol=0;
        private devicestatusoption status = devicestatusoption.dtoNULL;
        private deviceoption mode = deviceoption.doUDP;

        /// <summary>
        /// Library handle from the constructor. Every base and scale operation passes it.
        /// </summary>
        private uint ihandle = 0;
        private uint id = 0;

        private string transactfile1 = "";

        private string transactfile2 = "";

        private string transactfile3 = "";

        private QuanotraLs2Dll.tcmdname command;
       

        /// <summary>
        /// Ping fills this from the string table before connecting.
        /// </summary>
        private string caption = "";
        public int LabelIndex
        {
            get { return labelindex; }
            set { labelindex = value; }
        }
        private int labelindex = 0;
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        public uint Addr
        {
            get { return addr; }
            set { addr = value; }
        }
        /// <summary>
        /// Copies another item's settings onto this one and resets error, progress and status. The
        /// library handle, nickname, state, default protocol, address, id, device info, stop flag
        /// and thread are left as they were.
        /// </summary>
        public void Assign(devicesitem e)
        { 
            machineid = e.MachineId;
            host = e.Host;
            deviceID = e.DeviceID;
            port = e.Port;
            baudrate = e.BaudRate;
            comname = e.CommName;
            errorid = 0;
            position = 0;
            max = 0;
            status = devicestatusoption.dtoNULL;
            mode = e.Mode;
            command = e.Command;
            transactfile1 = e.Transactfile1;
            transactfile2 = e.Transactfile2;
            transactfile3 = e.Transactfile3;
            labelindex = e.LabelIndex;
            caption = e.Caption;
            protocoltype = e.ProtocolType;
            sdkdeviceinfo = e.sdkdeviceinfo;
        }


        public TASSDKDeviceInfo SdkDeviceInfo
        {
            get { return sdkdeviceinfo; }
        }
        public byte DefaultProtocol
        {
            get { return defaultprotocol; }
            set { defaultprotocol = value; }
        }
        public MachineItem DeviceInfo
        {
            get { return deviceinfo; }
        }
       

        public uint ID
        {
            get { return id; }
            set { id = value; }
        }
        public string Transactfile1
        {
            get { return transactfile1; }
            set { transactfile1 = value; }
        }

        public string Transactfile2
        {
            get { return transactfile2; }
            set { transactfile2 = value; }
        }

        public string Transactfile3
        {
            get { return transactfile3; }
            set { transactfile3 = value; }
        }

        public QuanotraLs2Dll.tcmdname Command
        {
            get { return command; }
            set { command = value; }
        }

        #endregion
        /// <summary>
        /// Registers the machine id with the library and keeps the returned handle. The machineid
        /// field is not set here.
        /// </summary>
        public devicesitem(string machineid)
        {
            ihandle = QuanotraLs2Dll._AddDevice(machineid); 
        }
        public bool IsUse
        {
            // Asks the library about the machineid field, not about the id given to the
            // constructor.
            get { return QuanotraLs2Dll._IndexOf(machineid); }
        }
        #region 基本方法
        public void Cancel()
        {
            QuanotraLs2Dll._Cancel(ihandle);
        }
        //连接

        public bool Connection()
        {
            // Set before the attempt and left as dtoUseing whether or not the connection succeeds.
            status = devicestatusoption.dtoUseing;
            // The status string is fetched only after a successful connection. On failure
            // DeviceInfo is left unchanged.
            if (QuanotraLs2Dll._Connection(ihandle))
            {
                // The status string must hold at least five comma-separated fields: 0, 1, 2 and 4
                // as text, 3 as a base-10 integer; field 5 is read as one when it is there.
                String[] fields = QuanotraLs2Dll._GetStatusInfo(ihandle).Split(',');

                // A missing or non-numeric sixth field falls back to 0.
                int statusvalue = 0;
                try
                {
                    statusvalue = Convert.ToInt32(fields[5], 10);
                }
                catch
                {
                    statusvalue = 0;
                }
                // The parsed value goes into two argument positions. The mode is always doUDP
                // here, whatever this item's Mode is.
                deviceinfo.Machineexecute(fields[0], fields[1], fields[2], Convert.ToInt32(fields[3], 10), fields[4], statusvalue, statusvalue, deviceoption.doUDP, "");
               
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Like the other transfer methods below, this marks the item in use and returns the
        /// library's answer unchanged. Nothing here sets the status back; devices.Setstatus does
        /// that by handle.
        /// </summary>
        public bool Download(QuanotraLs2Dll.tcmdname cmd, string filename)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._Download(ihandle, cmd, filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public bool BackUp(string filename)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._BackUp(ihandle, filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool DownloadLabelFormat(int index, string filename)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._DownloadLabelFormat(ihandle, index, filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DownloadLabelBakMap(int index, string filename)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._DownloadLabelBakMap(ihandle, index, filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DownloadLabelBakMapData(int index, string filename)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._DownloadLabelBakMapData(ihandle, index, filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool UploadLabelBakMapData(int index, string filename)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._UploadLabelBakMapData(ihandle, index, filename))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the library's string directly and leaves the item marked in use.
        /// </summary>
        public string UploadLabelMap()
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadLabelMap(ihandle);
        }
        #endregion
        #region 扩展方法

        /// <summary>
        /// Calls the SDK with the values given; none of this item's fields are used.
        /// </summary>
        public int GetDeviceType(uint Addr, uint Port, uint ProtocolType)
        {
            return QuanotraLs2Dll.QuanotraSDK_GetDeviceType(Addr,Port,ProtocolType);
        }

        public void QuanotraSDKExecWaitForTaskA(uint Addr, uint Port, uint ProtocolType, uint ProcType, uint DataType, String FileName,TASSDKOnProgressEvent OnProgress, IntPtr lpUserData)
        {
            try
            {
                // ExecTaskA starts the task and its result goes straight to WaitForTask, so this
                // call blocks until the task finishes.
                QuanotraLs2Dll.QuanotraSDK_WaitForTask(QuanotraLs2Dll.QuanotraSDK_ExecTaskA(Addr, Port, ProtocolType, ProcType, DataType, FileName, OnProgress, lpUserData));
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(e.Message);
            }
        }       



        /// <summary>
        /// Starts a task and returns at once. The task handle is discarded; an exception from the
        /// call reaches the caller.
        /// </summary>
        public void QuanotraSDKExecTaskA(uint Addr, uint Port, uint ProtocolType, uint ProcType, uint DataType, String FileName, TASSDKOnProgressEvent OnProgress, IntPtr lpUserData)
        {
            QuanotraLs2Dll.QuanotraSDK_ExecTaskA(Addr, Port, ProtocolType, ProcType, DataType, FileName, OnProgress, lpUserData);
        }
        private uint MakeHostToDWord(string sHost)
        {
            int i;
            string[] cs;
            uint nRet = 0;
            cs = sHost.Split('.');
            if (cs.Length != 4) return nRet;
            for (i = 0; i < cs.Length; i++)
            {
                if ((Convert.ToUInt32(cs[i]) >= 0) && (Convert.ToUInt32(cs[i]) <= 255))
                {
                    nRet += Convert.ToUInt32(cs[i])<<((3-i)*8);
                }
                else return nRet;
            }
            return nRet;
        }




        /// <summary>
        /// Runs the same query as the poll loop, once, on the calling thread. It updates the
        /// protocol type and default protocol but not State or IsSuccess.
        /// </summary>
        public bool GetDeviceInfoNonThread()
        {
            // A host that is not four dotted parts gives address 0.
            uint hostaddr = MakeHostToDWord(Host);
            bool answered = QuanotraLs2Dll.QuanotraSDK_GetDevicesInfo(hostaddr, 0, 0, ref sdkdeviceinfo);
            protocoltype = (int)sdkdeviceinfo.ProtocolType;
            defaultprotocol=sdkdeviceinfo.DefaultProtocol;
            return answered;
        }

        public void GetDevicesInfo()
        {
            // Converted once, so a Host change after the thread starts does not reach this loop.
            uint hostaddr = MakeHostToDWord(host);
            while (!terminate)
            {
                // Each pass overwrites IsSuccess and the device info with the latest answer.
                IsSuccess = QuanotraLs2Dll.QuanotraSDK_GetDevicesInfo(hostaddr, 0, 0, ref sdkdeviceinfo);
                protocoltype = (int)sdkdeviceinfo.ProtocolType;
                // A protocol type of 0 sets State to 0. Any other value sets it to 2.
                if (protocoltype == 0)
                {
                    state = 0;
                }
                else
                {
                    state = 2;
                }
                defaultprotocol = sdkdeviceinfo.DefaultProtocol;


                // Terminate is checked only after this ten-second wait. Unless the thread is
                // interrupted, it can run up to ten more seconds after the flag is set.
                Thread.Sleep(10000);
            }
        }


        /// <summary>
        /// Poll thread started by ExecThread. devices.Execute checks it to restart a stopped
        /// poller, and devices.StopThread aborts it.
        /// </summary>
        public Thread DevTrd = null;


        public  void ExecThread()
        {
            try
            {
                // Runs as a background thread, so it does not keep the process alive at exit.
                DevTrd = new Thread(GetDevicesInfo);
                DevTrd.IsBackground = true;
                DevTrd.Start();
            }
            catch
            {
                DevTrd.Abort();
            }

        }



        /// <summary>
        /// Unlike the other SDK calls, this one takes the address as a string. The int result of
        /// the synchronous call is returned as is.
        /// </summary>
        public int GetlabelIndex(string Addr, uint Port, uint ProtocolType, String FileName)
        {
            return QuanotraLs2Dll.QuanotraSDK_Sync_ExecTaskA_PB(Addr, Port, ProtocolType, 0x1, 0x23, FileName);
        }

        #endregion
        #region 电子称
        /// <summary>
        /// The scale operations below follow one pattern: mark the item in use, pass the handle and
        /// file to one library call, and return its result.
        /// </summary>
        public bool DownloadAdvertising(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadAdvertising(ihandle, filename);
        }

        public bool DownloadSystem(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadSystem(ihandle, filename);
        }

        public bool DownloadCustomBarcode(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadCustomBarcode(ihandle, filename);
        }

        public bool DownloadIngredients(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadIngredients(ihandle, filename);
        }

        public bool DownloadHotkey(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadHotkey(ihandle, filename);
        }

        public bool DownloadTextmessage(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadTextmessage(ihandle, filename);
        }

        public bool DownloadSalemessage(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadSalemessage(ihandle, filename);
        }

        public bool DownloadTaretbl(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadTaretbl(ihandle, filename);
        }

        public bool DownloadTraceability(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadTraceability(ihandle, filename);
        }

        public bool DownloadOrigin(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadOrigin(ihandle, filename);
        }

        public bool DownloadCuttinghall(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadCuttinghall(ihandle, filename);
        }

        public bool DownloadSlaughterHouse(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadSlaughterHouse(ihandle, filename);
        }

        public bool DownloadCountry(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadCountry(ihandle, filename);
        }

        public bool DownloadLabelAd(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadLabelAd(ihandle, filename);
        }

        public bool DownloadHead(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadHead(ihandle, filename);
        }

        public bool DownloadFoot(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadFoot(ihandle, filename);
        }

        public bool DownloadGroup(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadGroup(ihandle, filename);
        }

        public bool DownloadDepartment(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadDepartment(ihandle, filename);
        }

        public bool DownloadDiscount(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadDiscount(ihandle, filename);
        }

        public bool DownloadWeightUnit(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadWeightUnit(ihandle, filename);
        }

        public bool DownloadPLUData(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadPLUData(ihandle, filename);
        }

        /// <summary>
        /// Sends the Image folder under the application's startup directory.
        /// </summary>
        public bool DownloadImageDir(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadImageDir(ihandle, Application.StartupPath + "\\Image\\");
        }

        public bool DownloadNutritionInfo(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadNutritionInfo(ihandle, filename);
        }

        public bool DownloadNutrition(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadNutrition(ihandle, filename);
        }

        public bool Downloadprogramme(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._Downloadprogramme(ihandle, filename);
        }

        public bool UploadAccount(string totalfile, string itemfile, string payfile)
        {
            status = devicestatusoption.dtoUseing;
            if (QuanotraLs2Dll._UploadAccount(ihandle, totalfile, itemfile, payfile))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Takes no file; only the handle is sent.
        /// </summary>
        public bool ClearPLUData()
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._ClearPLUData(ihandle);
        }

        public bool ClearMessageData()
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._ClearMessageData(ihandle);
        }
        /// <summary>
        /// 下载字库
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool DownloadFont(QuanotraLs2Dll.tcmdname cmd,string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._DownloadFont(ihandle, cmd, filename);
        }

        #endregion


        /// <summary>
        /// Pushes this item's connection settings and the three callbacks to the library, and
        /// resets Status to dtoNULL. Ping calls it with null callbacks before Connection.
        /// </summary>
        public void open(bkOnprogress bkprogress, bkOnerror bkerror, bkOncomplete bkcomplete)
        {
            status = devicestatusoption.dtoNULL;
            // mode is sent as its enum's integer value.
            QuanotraLs2Dll._Config(ihandle, host, comname, machineid, baudrate, (int)mode, bkprogress, bkerror, bkcomplete);
        }


        /// <summary>
        /// Uploads mirror the downloads above and also leave the item marked in use.
        /// </summary>
        public bool UploadSystem(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadSystem(ihandle, filename);
        }

        public bool UploadCustomBarcode(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadCustomBarcode(ihandle, filename);
        }

        public bool UploadIngredients(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadIngredients(ihandle, filename);
        }

        public bool UploadHotkey(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadHotkey(ihandle, filename);
        }

        public bool UploadTextmessage(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadTextmessage(ihandle, filename);
        }

        public bool UploadSalemessage(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadSalemessage(ihandle, filename);
        }

        public bool UploadTaretbl(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadTaretbl(ihandle, filename);
        }

        public bool UploadTraceability(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadTraceability(ihandle, filename);
        }

        public bool UploadOrigin(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadOrigin(ihandle, filename);
        }

        public bool UploadCuttinghall(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadCuttinghall(ihandle, filename);
        }
        public bool UploadSlaughterHouse(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadSlaughterHouse(ihandle, filename);
        }
        public bool UploadCountry(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadCountry(ihandle, filename);
        }

        public bool UploadGroup(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadGroup(ihandle, filename);
        }

        public bool UploadDepartment(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadDepartment(ihandle, filename);
        }

        public bool UploadDiscount(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadDiscount(ihandle, filename);
        }

        public bool UploadPLUData(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadPLUData(ihandle, filename);
        }

        public bool UploadNutrition(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadNutrition(ihandle, filename);
        }

        public bool UploadNutritionInfo(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadNutritionInfo(ihandle, filename);
        }


        public bool LP1_UploadScale(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._LP1_SCALE_UPLOAD(ihandle, filename);
        }

        public bool UploadLabAd(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadLabAd(ihandle, filename);
        }

        public bool UploadHead(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadHead(ihandle, filename);
        }

        public bool UploadFoot(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._UploadFoot(ihandle, filename);
        }

        /// <summary>
        /// D_DownCheckScale selects the check call. Every other command value goes to the download
        /// call.
        /// </summary>
        public bool DownloadLP1Config(string filename, QuanotraLs2Dll.tcmdname cmd)
        {
            status = devicestatusoption.dtoUseing;
            if (cmd == QuanotraLs2Dll.tcmdname.D_DownCheckScale)
            {
                return QuanotraLs2Dll._LP1_SCALE_CHECK(ihandle, filename);
            }
            else
            {
                return QuanotraLs2Dll._LP1_SCALE_DOWNLOAD(ihandle, filename);
            }
        }

        public bool DownloadChinaTrace(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._Download_Ch_Trace(ihandle, filename);
        }

        public bool DownloadChinaBusent(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._Download_Ch_Busent(ihandle, filename);
        }

        public bool DownloadChinaMarket(string filename)
        {
            status = devicestatusoption.dtoUseing;
            return QuanotraLs2Dll._Download_Ch_Market(ihandle, filename);
        }

        /// <summary>
        /// Builds a text record for one picture, writes it under picture\data, then creates a gzip
        /// copy next to it. The record holds the id padded with zero bytes to 4 bytes, the caption
        /// padded to 32, the width and height as 2-byte numbers (low byte first), then 216 zero bytes
        /// and the base64 of the image file. Returns false when the source file is missing.
        /// </summary>
        public bool DownLoadPicture(string filename, QuanotraLs2Dll.tcmdname cmd, string picid, string piccaption)
        {
            status = devicestatusoption.dtoUseing;
            string messdata = "";
            if (File.Exists(filename))
            {
                // Loaded only to read its size, then disposed so the file is not held open.
                Bitmap pic = new Bitmap(filename);
                // Cast to ushort, so only 16 bits are kept. For example, a width of 640 becomes
                // the bytes 0x80 0x02 below.
                ushort Width = (ushort)pic.Width;
                ushort Height = (ushort)pic.Height;
                pic.Dispose();
                // Each character of the record stands for one byte (ISO-8859-1), so the text fields
                // keep their bytes in the default encoding and the sizes keep their two bytes.
                Encoding latin1 = Encoding.GetEncoding(28591);
                // A picid of "7" gives one byte, so three NUL characters follow it.
                byte[] b = System.Text.Encoding.Default.GetBytes(picid);
                messdata += latin1.GetString(b, 0, b.Length);
                // Padding only lengthens short fields. Longer values are appended whole.
                if (b.Length < 4)
                {
                    byte[] b1 = new byte[4 - b.Length];
                    messdata += Encoding.Default.GetString(b1, 0, 4 - b.Length);
                }
                // A caption such as "logo.bmp" takes 8 bytes and is followed by 24 NULs.
                b = System.Text.Encoding.Default.GetBytes(piccaption);
                messdata += latin1.GetString(b, 0, b.Length);
                if (b.Length < 32)
                {
                    byte[] b1 = new byte[32 - b.Length];
                    messdata += Encoding.Default.GetString(b1, 0, 32 - b.Length);
                }
                b = BitConverter.GetBytes(Width);
                messdata += latin1.GetString(b, 0, b.Length);
                if (b.Length < 2)
                {
                    byte[] b1 = new byte[2 - b.Length];
                    messdata += Encoding.Default.GetString(b1, 0, 2 - b.Length);
                }
                b = BitConverter.GetBytes(Height);
                messdata += latin1.GetString(b, 0, b.Length);
                if (b.Length < 2)
                {
                    byte[] b1 = new byte[2 - b.Length];
                    messdata += Encoding.Default.GetString(b1, 0, 2 - b.Length);
                }

                // This zero block sits between the sizes and the image data.
                byte[] b2 = new byte[216];

                messdata += Encoding.Default.GetString(b2, 0, 216);

                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    int fsLen = (int)fs.Length;
                    Byte[] filebytes = new Byte[fsLen];
                    fs.Read(filebytes, 0, fsLen);
                    // The whole source file, not the decoded bitmap, is encoded.
                    messdata += System.Convert.ToBase64String(filebytes, 0, fsLen).Trim();
                }

                // The saved file is named after the caption up to its first dot. For example,
                // "logo.bmp" is saved as picture\data\logo, replacing any earlier file.
                string[] fileid = piccaption.Split('.');

                string savefile = Application.StartupPath + "\\picture\\data\\" + fileid[0];

                using (FileStream filestream = new FileStream(savefile, FileMode.Create, FileAccess.Write, FileShare.None))
                //                                              FileMode打开方式       FileAccess访问方式      FileShare进程共享方式
                //FileMode.Append：打开一个已有的文件，并将读写位置指到文件尾。参数FileAccess只能指定为Write。如果文件不存在，则创建一个新文件；如果文件存在，则将写入数据附加到文件尾。
                //FileMode.Create：如果文件不存在，则创建一个新文件；如果文件已存在，则将其覆盖（删除原来的文件，创建一个新的文件）。
                //FileMode.CreateNew：创建一个新文件。若文件已存在，则抛出IOException异常。
                //FileMode.Open：打开一个已存在的文件。如果文件不存在，则抛出FileNotFoundException异常
                //FileMode.OpenOrCreate：打开一个已存在的文件；如果文件不存在，则创建一个新文件。
                //FileMode.Truncate：打开一个已存在的文件，并将其清空，只保留文件头。参数FileAccess应指定为Write。

                using (StreamWriter SW = new StreamWriter(filestream, latin1))
                {
                    // WriteLine adds a line break after the record.
                    SW.WriteLine(messdata);
                }

                // The record just written is reopened so it can be read back for compression.
                FileInfo fileToCompress = new FileInfo(savefile);
                using (FileStream originalFileStream = fileToCompress.OpenRead())
                {
                    // The compressed copy is made only when the saved file is not hidden and does
                    // not already end in .gz. Otherwise the method returns false.
                    if ((File.GetAttributes(fileToCompress.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden & fileToCompress.Extension != ".gz")
                    {
                        using (FileStream compressedFileStream = File.Create(fileToCompress.FullName + ".gz"))
                        {

                            using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                            {
                                filename = fileToCompress.FullName + ".gz";
                                originalFileStream.CopyTo(compressionStream);
                                // Returning here disposes the gzip and file streams, which
                                // completes the .gz file.
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            else
                return false;
        }




        /// <summary>
        /// Set through devices.SetError; Assign resets it to 0.
        /// </summary>
        public int ErrorId
        {
            get { return errorid; }
            set { errorid = value; }
        }

        /// <summary>
        /// Set together with Max through devices.SetProgress; Assign resets both to 0.
        /// </summary>
        public int Position
        {
            get { return position; }
            set { position = value; }
        }
        public int Max
        {
            get { return max; }
            set { max = value; }
        }

        public devicestatusoption Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Read-only: the handle comes from the constructor and is never replaced.
        /// </summary>
        public uint Handle
        {
            get { return ihandle; }
        }

        public deviceoption Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public string CommName
        {
            get { return comname; }
            set { comname = value; }
        }

        public int BaudRate
        {
            get { return baudrate; }
            set { baudrate = value; }
        }


        public string MachineId
        {
            get { return machineid; }
            set { machineid = value; }
        }

        public string Host
        {
            get { return host; }
            set { host = value; }
        }

        public string Nickname
        {
            get { return nickname; }
            set { nickname = value; }
        }

        public string DeviceID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }

        /// <summary>
        /// Set by the poll loop from the protocol type: 0 or 2.
        /// </summary>
        public int State
        {
            get { return state; }
            set { state = value; }
        }

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public int ProtocolType
        {
            get { return protocoltype; }
            set { protocoltype = value; }
        }

    }
}
