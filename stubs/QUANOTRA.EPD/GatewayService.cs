// Stand-in for the EPD server library's per-gateway service (QUANOTRA.EPD.GatewayService): shows
// its gateway in the grid row, logs, keeps pair mode and records the pending work as jobs; it
// sends nothing (no gateway is connected).
using System.Collections.Generic;
using System.Windows.Forms;

namespace QUANOTRA.EPD
{
    public class GatewayService
    {
        private DataGridViewRow m_Row;
        private bool m_Pair;
        internal readonly List<string> Jobs = new List<string>();

        public GATEWAY_ITEM Dongle { get; private set; }
        public bool IsShow { get; private set; }
        public JobsForm Form { get; private set; }
        public bool IsepdShow { get; private set; }
        public FormEPD epdForm { get; private set; }

        public void Init(GATEWAY_ITEM g, DataGridViewRow row)
        {
            Dongle = g;
            m_Row = row;
            row.Cells["NetName"].Value = g.NetName;
            EPD_SYSTEM.ServerMap[g.No] = this;
            ShowStatus();
            Log("Service start");
        }

        public void Deinit()
        {
            if (IsShow) Form.Close();
            if (IsepdShow) epdForm.Close();
            Log("Service stop");
        }

        public void Log(string text)
        {
            Debug.ShowLog("[" + Dongle.No + "] " + text);
        }

        public void PairMode(bool on)
        {
            m_Pair = on;
            Log("Pair mode " + (on ? "on" : "off"));
            ShowStatus();
        }

        //=== 跑一次待辦工作: 閘道或其標籤標記了韌件升級時, 各記成一項工作
        public void DoEPDService()
        {
            MAIN_ITEM m = EPD_SYSTEM.MainDB.item;
            if (Dongle.UpdateFirmware)
            {
                UpdateVersion uv;
                switch (Dongle.type)
                {
                    case DONGLE_TYPE.BaseWifi:
                        uv = new UpdateVersion(m.BaseWifiVersion) { SubVersion = m.BaseWifiSubVer };
                        break;
                    case DONGLE_TYPE.BasePoE:
                        uv = new UpdateVersion(m.BasePoEVersion) { SubVersion = m.BasePoESubVer };
                        break;
                    case DONGLE_TYPE.BaseLCDPoE:
                        uv = new UpdateVersion(m.BaseLCDPoEVersion) { SubVersion = m.BaseLCDPoESubVer };
                        break;
                    default:
                        uv = new UpdateVersion(m.GatewayVersion);
                        break;
                }
                if (uv.Version != 0)
                    AddJob("Gateway " + Dongle.No + " firmware " + uv);
            }
            if (m.NodeVersion != 0)
            {
                foreach (EPD_ITEM e in EPD_SYSTEM.EpdDB.GetByGateway(Dongle.No))
                {
                    if (e.UpdateFirmware)
                        AddJob("Label " + e.ID + " firmware " + new UpdateVersion(m.NodeVersion));
                }
            }
            ShowStatus();
        }

        private void AddJob(string job)
        {
            if (Jobs.Contains(job)) return;
            Jobs.Add(job);
            Log(job);
        }

        private void ShowStatus()
        {
            string text = m_Pair ? "Pair mode" : Jobs.Count == 0 ? "Ready" : Jobs.Count + " job(s)";
            DataGridView grid = m_Row.DataGridView;
            if (grid != null && grid.InvokeRequired)
                grid.BeginInvoke((MethodInvoker)delegate { m_Row.Cells["Status"].Value = text; });
            else
                m_Row.Cells["Status"].Value = text;
        }

        public void BindForm(JobsForm f)
        {
            Form = f;
            IsShow = true;
            f.FormClosed += delegate { IsShow = false; Form = null; };
        }

        public void BindepdForm(FormEPD f)
        {
            epdForm = f;
            IsepdShow = true;
            f.FormClosed += delegate { IsepdShow = false; epdForm = null; };
        }
    }
}
