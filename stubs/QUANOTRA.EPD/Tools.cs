// Stand-in for the EPD server library's helpers (QUANOTRA.EPD.Tools, Debug, UpdateVersion):
// network card lookup, radio channel names, the log box and firmware version text.
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace QUANOTRA.EPD
{
    public static class Tools
    {
        //=== 取得指定網卡的 IPv4 位址, 找不到時傳回 null
        public static IPAddress GetHostIP(string netCard)
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.Name != netCard && ni.Description != netCard && ni.Id != netCard)
                    continue;
                foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
                {
                    if (a.Address.AddressFamily == AddressFamily.InterNetwork)
                        return a.Address;
                }
            }
            return null;
        }

        //=== 2.4G 無線頻道: 頻率 = 2400 + 頻道 (MHz)
        public static string ChannelName(int ch)
        {
            return (2400 + ch).ToString() + "MHz";
        }
    }

    public static class Debug
    {
        private static TextBox m_Log;

        internal static void Init(TextBox log)
        {
            m_Log = log;
        }

        //=== 加一行到記錄框, 其他執行緒呼叫時轉到 UI 執行緒
        public static void ShowLog(string text)
        {
            TextBox log = m_Log;
            if (log == null || log.IsDisposed)
                return;
            string line = DateTime.Now.ToString("HH:mm:ss ") + text + Environment.NewLine;
            if (log.InvokeRequired)
                log.BeginInvoke((MethodInvoker)delegate { log.AppendText(line); });
            else
                log.AppendText(line);
        }
    }

    //=== 版本: 高 16 位元主版本, 低 16 位元次版本; SubVersion 1 = 'a', 2 = 'b' ... (0 = 無)
    public class UpdateVersion
    {
        public uint Version;
        public byte SubVersion;

        public UpdateVersion(uint ver)
        {
            Version = ver;
        }

        public override string ToString()
        {
            string s = "v" + (Version >> 16) + "." + (Version & 0xFFFF).ToString("D3");
            if (SubVersion != 0)
                s += (char)('a' + SubVersion - 1);
            return s;
        }
    }
}
