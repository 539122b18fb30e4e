// Stand-in for the EPD server library's string tables (QUANOTRA.EPD.MUI): the texts Form1 shows,
// in Traditional Chinese, Simplified Chinese and English, chosen by the UI culture.
using System.Globalization;

namespace QUANOTRA.EPD
{
    public static class MUI
    {
        public static int LCID;
        public static string[] MSG;

        //=== 0-12 按鈕、表頭、托盤選單; 13-20 訊息框 (18 托盤提示); 21-26 韌件版本 (24 不用)
        private static readonly string[] m_TW =
        {
            "查看傳送工作", "標簽列表", "配對標籤", "軔件升級", "收起", "啟動時不顯示",
            "編號", "網路名稱", "設備類型", "備註", "狀態", "打開服務窗口", "關閉服務器",
            "電子紙服務器", "閘道管理程式已在執行。", "系統初始化失敗 (設定/資料檔)。",
            "無法取得設定網卡的 IP 位址。", "沒有設定閘道。", "星河電子紙標簽服務器",
            "關閉", "確定要關閉電子紙服務器嗎？", "閘道韌件: ", "標籤韌件: ",
            "基站 (WiFi) 韌件: ", "", "基站 (PoE) 韌件: ", "基站 (LCD PoE) 韌件: "
        };
        private static readonly string[] m_CN =
        {
            "查看传送工作", "标签列表", "配对标签", "固件升级", "收起", "启动时不显示",
            "编号", "网络名称", "设备类型", "备注", "状态", "打开服务窗口", "关闭服务器",
            "电子纸服务器", "网关管理程序已在运行。", "系统初始化失败 (设置/数据文件)。",
            "无法取得设置网卡的 IP 地址。", "没有设置网关。", "星河电子纸标签服务器",
            "关闭", "确定要关闭电子纸服务器吗？", "网关固件: ", "标签固件: ",
            "基站 (WiFi) 固件: ", "", "基站 (PoE) 固件: ", "基站 (LCD PoE) 固件: "
        };
        private static readonly string[] m_EN =
        {
            "View send jobs", "Label list", "Pair labels", "Firmware update", "Hide", "Hide at startup",
            "No.", "Network name", "Device type", "Note", "Status", "Open service window", "Exit server",
            "EPD Server", "Gateway management program is already running.",
            "System initialisation failed (settings/data files).",
            "Cannot get the IP address of the configured network card.", "No gateway configured.",
            "Quanotra EPD Server", "Exit", "Close the EPD server?", "Gateway firmware: ",
            "Node firmware: ", "Base (WiFi) firmware: ", "", "Base (PoE) firmware: ",
            "Base (LCD PoE) firmware: "
        };

        public static void Init()
        {
            LCID = CultureInfo.CurrentUICulture.LCID;
            switch (LCID)
            {
                case 1028:
                    MSG = m_TW;
                    break;
                case 2052:
                    MSG = m_CN;
                    break;
                default:
                    MSG = m_EN;
                    break;
            }
        }
    }
}
