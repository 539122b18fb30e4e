// Stand-in for the EPD server library's hub (QUANOTRA.EPD.EPD_SYSTEM): opens the stores, joins the
// log box, keeps the host address and the map from gateway No to its service.
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace QUANOTRA.EPD
{
    public static class EPD_SYSTEM
    {
        public static MainDatabase MainDB;
        public static GatewayDatabase dbGateway;
        public static EpdDatabase EpdDB;
        public static IPAddress HostIP;
        public static readonly string[] DongleTypeName = { "USB Dongle", "Base WiFi", "Base PoE", "Base LCD PoE" };
        public static readonly Dictionary<ushort, GatewayService> ServerMap = new Dictionary<ushort, GatewayService>();

        //=== 讀入設定、閘道、標籤檔; 讀不到時傳回 false
        public static bool Init(TextBox log, DataGridView grid)
        {
            ServerMap.Clear();
            Debug.Init(log);
            try
            {
                MainDB = new MainDatabase();
                dbGateway = new GatewayDatabase();
                EpdDB = new EpdDatabase();
            }
            catch (Exception ex)
            {
                Debug.ShowLog(ex.Message);
                MainDB = null;
                return false;
            }
            return MainDB.item != null;
        }

        public static void SetHostIP(IPAddress ip)
        {
            HostIP = ip;
        }

        public static GatewayService GetServer(ushort id)
        {
            GatewayService s;
            ServerMap.TryGetValue(id, out s);
            return s;
        }

        //=== 存檔並清掉服務表; Init 沒跑過或失敗時什麼都不做
        public static void Deinit()
        {
            if (MainDB != null && MainDB.item != null)
            {
                MainDB.Save();
                dbGateway.Save();
                EpdDB.Save();
            }
            MainDB = null;
            dbGateway = null;
            EpdDB = null;
            ServerMap.Clear();
            Debug.Init(null);
        }
    }
}
