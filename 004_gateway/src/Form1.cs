/*
 * Builds the main server window and its startup and shutdown sequence. Form1_Load runs checks in
 * order: it refuses to start while a process named GatewayManagement runs, then initialises
 * EPD_SYSTEM with the log box and grid, resolves the host IP and starts the UPD_Server and
 * GatewayImage pieces. It then adds one grid row per stored gateway and attaches a GatewayService
 * to each. If any step before the rows are filled fails, the form shows an error and closes. The
 * buttons read the selected row's ID cell, look up the matching service and open per-gateway
 * windows, pairing or a firmware update; closing the form deinitialises every service, then the
 * server, then EPD_SYSTEM.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUANOTRA.EPD;
using System.Net;

namespace gateway
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Built from the first gateway's service near the end of Form1_Load, and closed in
        /// Form1_FormClosed only if it was created.
        /// </summary>
        private FormEPD m_fmEPD = null;
        /// <summary>
        /// FixMUI appends this to the localised title, replacing the title text set in the
        /// designer.
        /// </summary>
        private readonly string m_Version = "v1.104a";

        public Form1()
        {
            InitializeComponent();
            // MUI must be initialised before FixMUI, which reads MUI.MSG and MUI.LCID;
            // InitializeComponent must come first because FixMUI writes into the controls it
            // creates.
            MUI.Init();
            FixMUI();
        }

        /// <summary>
        /// Created as the last step of Form1_Load, so it stays null whenever loading returns early;
        /// Form1_FormClosed checks for that.
        /// </summary>
        private EPD_SERVER m_Server;

        /// <summary>
        /// Filled from dbGateway during load; each item's Service is set there, and btUpdFw_Click
        /// later walks this same list.
        /// </summary>
        private List<GATEWAY_ITEM> m_Gateways;
        private void Form1_Load(object sender, EventArgs e)
        {
            string caption = MUI.MSG[13];
            // Startup is refused while another process with this name is running.
            if(System.Diagnostics.Process.GetProcessesByName("GatewayManagement").Length != 0)
            {
                MessageBox.Show(MUI.MSG[14], caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            //======== init data
            if (!EPD_SYSTEM.Init(tbLog, dgvGateway))
            {
                MessageBox.Show(MUI.MSG[15], caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            //======== get HostIP
            IPAddress ip = Tools.GetHostIP(EPD_SYSTEM.MainDB.item.NetCard);
            // A null address means no IP was found for the network card named in MainDB, so the
            // server cannot bind and the form closes.
            if (ip == null)
            {
                MessageBox.Show(MUI.MSG[16], caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            Debug.ShowLog("Gateway Host IP = " + ip.ToString());
            EPD_SYSTEM.SetHostIP(ip);

            UPD_Server.Init(@"QuanotraEPDHost", 5000);

            GatewayImage.Init();

            m_Gateways = EPD_SYSTEM.dbGateway.GetAll();
            if (m_Gateways.Count == 0)
            {
                MessageBox.Show(MUI.MSG[17], caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            //=== initial Gateway table
            foreach (GATEWAY_ITEM g in m_Gateways)
            {
                // Rows.Add(1) appends one empty row and returns its index, which is used to reach
                // the new row's cells.
                int RowIndex = dgvGateway.Rows.Add(1);
                DataGridViewRow row = dgvGateway.Rows[RowIndex];
                // The button handlers cast this stored object straight to ushort. That succeeds
                // only when the boxed value is a ushort; any other type falls into their catch,
                // and the click does nothing.
                row.Cells["ID"].Value = g.No;
                // Gives a two-line cell: the type name picked by the enum value, then the channel
                // padded to two digits. For example, channel 5 gives "CH05(" plus
                // Tools.ChannelName(5) plus ")".
                row.Cells["WorkType"].Value =
                        EPD_SYSTEM.DongleTypeName[(int)g.type]
                    + "\n" + "CH" + g.UseChannel.ToString("D2")
                    + "(" + Tools.ChannelName(g.UseChannel) + ")";
                row.Cells["Note"].Value = g.Note;

                // Each service is bound to its own grid row, so the service can update that row's
                // cells.
                g.Service = new GatewayService();
                g.Service.Init(g, row);
            }

            //==== start tcp server
            TcpServer.Init();

            //=== 開啟 EPD Service
            GatewayService s = m_Gateways[0].Service;

            // Index 0 is safe here because an empty gateway list already closed the form above.
            m_fmEPD = new FormEPD(s);

            notifyIcon1.Icon = Properties.Resources.epd;
            notifyIcon1.Visible = true;
            notifyIcon1.Text = MUI.MSG[18];
            
            // Setting Checked raises cbStartShow_CheckedChanged, which writes the same value back
            // to MainDB.StartShow.
            cbStartShow.Checked = EPD_SYSTEM.MainDB.StartShow;
            if(cbStartShow.Checked)
            {
                Size OriginalSize = this.Size;
                // Shrinking to 0x0 keeps the window from flashing before BeginInvoke's queued
                // delegate hides it after Load finishes; the delegate then restores the saved size
                // for the next Show.
                this.Size = new Size(0, 0);
                this.BeginInvoke( //=== 延時 Method ====
                    (MethodInvoker)delegate
                        {
                            this.Hide();
                            this.Size = OriginalSize;
                        });
            }

            m_Server = new EPD_SERVER();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The tray icon is hidden and its image released so it does not linger after the
            // process ends.
            notifyIcon1.Visible = false;
            notifyIcon1.Icon = null;

            if(m_fmEPD != null)    m_fmEPD.Close();

            // All gateway services are stopped before m_Server is closed and before
            // EPD_SYSTEM.Deinit runs.
            foreach (KeyValuePair<ushort, GatewayService> kv in EPD_SYSTEM.ServerMap)
            {
                kv.Value.Deinit();
            }

            if (m_Server != null)  m_Server.Close();
 
            EPD_SYSTEM.Deinit();
        }

        private void btList_Click(object sender, EventArgs e)
        {
            m_fmEPD.Show();
            m_fmEPD.BringToFront();
        }

        private void btJobs_Click(object sender, EventArgs e)
        {
            ushort ID = 0;
            try
            {
                // With no row selected, SelectedRows[0] throws, and the catch turns that into a
                // silent return.
                ID = (ushort)dgvGateway.SelectedRows[0].Cells["ID"].Value;
            }
            catch
            {
                return;
            }
            GATEWAY_ITEM g = EPD_SYSTEM.GetServer(ID).Dongle;
            if (g == null)     return;
            GatewayService s = g.Service;
            // An already-open jobs window is restored and raised instead of opening a second one.
            if (s.IsShow)
            {
                s.Form.WindowState = FormWindowState.Normal;
                s.Form.BringToFront();
                return;
            }
            JobsForm f = new JobsForm();
            // The form is bound to the service before Init, so IsShow and Form refer to it from
            // then on.
            s.BindForm(f);
            f.Init(s);
            f.Show();
        }

        private void btHide_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.BringToFront();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string Title = MUI.MSG[19];
            string Question = MUI.MSG[20];

            if (MessageBox.Show(Question, Title,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == System.Windows.Forms.DialogResult.Yes)
                this.Close();
        }

        private void cbStartShow_CheckedChanged(object sender, EventArgs e)
        {
            EPD_SYSTEM.MainDB.StartShow = cbStartShow.Checked;
        }

        private void btLabel_Click(object sender, EventArgs e)
        {
            ushort ID = 0;
            try
            {
                ID = (ushort)dgvGateway.SelectedRows[0].Cells["ID"].Value;
            }
            catch
            {
                return;
            }
            GATEWAY_ITEM g = EPD_SYSTEM.GetServer(ID).Dongle;
            if (g == null) 
                return;
            GatewayService s = g.Service;
            // Same reuse rule as btJobs_Click, applied to this service's label window.
            if (s.IsepdShow)
            {
                s.epdForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                s.epdForm.BringToFront();
                return;
            }
            FormEPD f = new FormEPD(s);
            s.BindepdForm(f);
            f.Show();
        }

        private void btPair_Click(object sender, EventArgs e)
        {
            ushort ID = 0;
            try
            {
                ID = (ushort)dgvGateway.SelectedRows[0].Cells["ID"].Value;
            }
            catch
            {
                return;
            }
            GatewayService s = EPD_SYSTEM.GetServer(ID);
            if (s == null) return;

            s.Log("=== Enter Pair Mode ===");
            PairForm f = new PairForm(s);
            // ShowDialog blocks until the pairing dialog closes. Pair mode is then switched off
            // and logged however the dialog was ended.
            f.ShowDialog();
            f.Close();
            s.PairMode(false);
            s.Log("=== Exit Pair Mode ===");
        }

        private void btUpdFw_Click(object sender, EventArgs e)
        {
            // Marks the firmware update in EpdDB first. Each version below is logged only when it
            // is non-zero, and a zero version is skipped.
            EPD_SYSTEM.EpdDB.SetFirmwareUpdate();

            uint ver = EPD_SYSTEM.MainDB.item.GatewayVersion;
            if(ver != 0)
            {
                UpdateVersion uv = new UpdateVersion(ver);
                Debug.ShowLog(MUI.MSG[21] + uv.ToString());
            }
            ver = EPD_SYSTEM.MainDB.item.NodeVersion;
            if (ver != 0)
            {
                UpdateVersion uv = new UpdateVersion(ver);
                Debug.ShowLog(MUI.MSG[22]+uv.ToString());
            }
            ver = EPD_SYSTEM.MainDB.item.BaseWifiVersion;
            if (ver != 0)
            {
                UpdateVersion uv = new UpdateVersion(ver);
                uv.SubVersion = EPD_SYSTEM.MainDB.item.BaseWifiSubVer;
                Debug.ShowLog(MUI.MSG[23] + uv.ToString());
            }
            ver = EPD_SYSTEM.MainDB.item.BasePoEVersion;
            if (ver != 0)
            {
                UpdateVersion uv = new UpdateVersion(ver);
                uv.SubVersion = EPD_SYSTEM.MainDB.item.BasePoESubVer;
                Debug.ShowLog(MUI.MSG[25] + uv.ToString());
            }
            ver = EPD_SYSTEM.MainDB.item.BaseLCDPoEVersion;
            if (ver != 0)
            {
                UpdateVersion uv = new UpdateVersion(ver);
                uv.SubVersion = EPD_SYSTEM.MainDB.item.BaseLCDPoESubVer;
                Debug.ShowLog(MUI.MSG[26] + uv.ToString());
            }
            

            // Every gateway is flagged for the update, and its service is run at once rather than
            // waiting for a later pass.
            foreach (GATEWAY_ITEM g in m_Gateways)
            {
                EPD_SYSTEM.dbGateway.SetUpdateFirmware(g);
                g.Service.DoEPDService();
            }
        }

        private void FixMUI()
        {
            btJobs.Text = MUI.MSG[0];
            btLabel.Text = MUI.MSG[1];
            btPair.Text = MUI.MSG[2];
            btUpdFw.Text = MUI.MSG[3];
            btHide.Text = MUI.MSG[4];
            cbStartShow.Text = MUI.MSG[5];
            ID.HeaderText = MUI.MSG[6];
            NetName.HeaderText = MUI.MSG[7];
            WorkType.HeaderText = MUI.MSG[8];
            Note.HeaderText = MUI.MSG[9];
            Status.HeaderText = MUI.MSG[10];
            openToolStripMenuItem.Text = MUI.MSG[11];
            exitToolStripMenuItem.Text = MUI.MSG[12];

            string title;
            // 1028 and 2052 are the Windows locale IDs for Traditional Chinese (Taiwan) and
            // Simplified Chinese (PRC); any other locale gets the English title.
            switch(MUI.LCID)
            {
                case 1028:
                    title = "星河電子紙標簽服務器";
                    break;
                case 2052:
                    title = "星河电子纸标签服务器";
                    break;
                default:
                    title = "Quanotra EPD Server";
                    break;
            }
            title = title + " " + m_Version;
            this.Text = title;
        }


        private void Form1_Resize(object sender, EventArgs e)
        {
            bool Reset = false;

            int W = this.Size.Width;
            int H = this.Size.Height;
            // Keeps the window between 800x400 and the primary screen's working area; for example,
            // 600x300 becomes 800x400. Setting Size raises Resize again, but the new size is in
            // range, so the second pass changes nothing.
            if(W < 800)
            {
                W = 800;
                Reset = true;
            }
            else if(W > Screen.PrimaryScreen.WorkingArea.Width)
            {
                W = Screen.PrimaryScreen.WorkingArea.Width;
                Reset = true;
            }
            if(H < 400)
            {
                H = 400;
                Reset = true;
            }
            else if(H > Screen.PrimaryScreen.WorkingArea.Height)
            {
                H = Screen.PrimaryScreen.WorkingArea.Height;
                Reset = true;
            }
            if(Reset)
            {
                this.Size = new Size(W, H);
            }
        }
    }
}
