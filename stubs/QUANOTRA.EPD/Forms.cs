// Stand-in for the EPD server library's windows (FormEPD, JobsForm, PairForm): the label list and
// job list of one gateway, and the modal pair window.
using System.Windows.Forms;

namespace QUANOTRA.EPD
{
    //=== 閘道的標籤列表
    public class FormEPD : Form
    {
        public FormEPD(GatewayService s)
        {
            Text = MUI.MSG[1] + " - " + s.Dongle.No;
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            foreach (EPD_ITEM e in EPD_SYSTEM.EpdDB.GetByGateway(s.Dongle.No))
                list.Items.Add(e.ID + (e.UpdateFirmware ? " *" + MUI.MSG[3] : ""));
            Controls.Add(list);
        }
    }

    //=== 閘道服務跑過的傳送工作
    public class JobsForm : Form
    {
        private readonly ListBox m_List = new ListBox { Dock = DockStyle.Fill };

        public JobsForm()
        {
            Controls.Add(m_List);
        }

        public void Init(GatewayService s)
        {
            Text = MUI.MSG[0] + " - " + s.Dongle.No;
            m_List.Items.AddRange(s.Jobs.ToArray());
        }
    }

    //=== 配對視窗: 開著時配對模式打開, 按鈕關閉
    public class PairForm : Form
    {
        public PairForm(GatewayService s)
        {
            Text = MUI.MSG[2] + " - " + s.Dongle.No;
            Button bt = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(bt);
            AcceptButton = bt;
            s.PairMode(true);
        }
    }
}
