// Stand-in for the EPD server library's stores (the settings, gateway and label tables behind
// EPD_SYSTEM.MainDB, dbGateway and EpdDB): JSON files beside the program, saved on each change.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace QUANOTRA.EPD
{
    internal static class JsonFile
    {
        internal static string PathOf(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        internal static T Load<T>(string name)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(name)));
        }

        internal static void Save(string name, object data)
        {
            File.WriteAllText(PathOf(name), JsonConvert.SerializeObject(data, Formatting.Indented));
        }
    }

    //=== 系統設定 (system.json)
    public class MAIN_ITEM
    {
        public string NetCard;
        public bool StartShow;
        public uint GatewayVersion;
        public uint NodeVersion;
        public uint BaseWifiVersion;
        public byte BaseWifiSubVer;
        public uint BasePoEVersion;
        public byte BasePoESubVer;
        public uint BaseLCDPoEVersion;
        public byte BaseLCDPoESubVer;
    }

    public class MainDatabase
    {
        private const string FILE = "system.json";
        public MAIN_ITEM item;

        internal MainDatabase()
        {
            item = JsonFile.Load<MAIN_ITEM>(FILE);
        }

        //=== 啟動時不顯示 (改了就存檔)
        public bool StartShow
        {
            get { return item.StartShow; }
            set
            {
                item.StartShow = value;
                Save();
            }
        }

        internal void Save()
        {
            JsonFile.Save(FILE, item);
        }
    }

    public enum DONGLE_TYPE
    {
        Dongle,
        BaseWifi,
        BasePoE,
        BaseLCDPoE
    }

    //=== 閘道 (gateway.json)
    public class GATEWAY_ITEM
    {
        public ushort No;
        public DONGLE_TYPE type;
        public byte UseChannel;
        public string NetName;
        public string Note;
        public bool UpdateFirmware;

        [JsonIgnore]
        public GatewayService Service { get; set; }
    }

    public class GatewayDatabase
    {
        private const string FILE = "gateway.json";
        private readonly List<GATEWAY_ITEM> m_List;

        internal GatewayDatabase()
        {
            m_List = JsonFile.Load<List<GATEWAY_ITEM>>(FILE) ?? new List<GATEWAY_ITEM>();
        }

        public List<GATEWAY_ITEM> GetAll()
        {
            return new List<GATEWAY_ITEM>(m_List);
        }

        public void SetUpdateFirmware(GATEWAY_ITEM g)
        {
            g.UpdateFirmware = true;
            Save();
        }

        internal void Save()
        {
            JsonFile.Save(FILE, m_List);
        }
    }

    //=== 電子紙標籤 (epd.json): ID, 所屬閘道, 待升級
    public class EPD_ITEM
    {
        public string ID;
        public ushort Gateway;
        public bool UpdateFirmware;
    }

    public class EpdDatabase
    {
        private const string FILE = "epd.json";
        private readonly List<EPD_ITEM> m_List;

        internal EpdDatabase()
        {
            m_List = JsonFile.Load<List<EPD_ITEM>>(FILE) ?? new List<EPD_ITEM>();
        }

        internal List<EPD_ITEM> GetByGateway(ushort no)
        {
            return m_List.FindAll(e => e.Gateway == no);
        }

        public void SetFirmwareUpdate()
        {
            foreach (EPD_ITEM e in m_List)
                e.UpdateFirmware = true;
            Save();
        }

        internal void Save()
        {
            JsonFile.Save(FILE, m_List);
        }
    }
}
