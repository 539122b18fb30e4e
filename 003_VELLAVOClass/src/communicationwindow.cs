/*
 * Shows a modal progress window for a set of devices handed to a DevicesTaskManager, and closes it
 * automatically when the run succeeds. execute starts task1 and then blocks in ShowDialog. task1's
 * events are marshalled onto the UI thread: OnRefresh inserts one row per device keyed by its ID,
 * and the progress, error and complete events update that row and the ID list on the left. A
 * failed device turns its row red, stores the device in the row's Tag for the context-menu resend,
 * and clears isCanClose, so the timer will not close the window until execute runs again. On
 * closing, running tasks need confirmation and are aborted. After that the listener's file slots
 * are checked for empty files, and the listener is stepped when no task remains.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using static VELLAVO.Class.QuanotraLs2Dll;
using System.IO;
using System.Drawing.Drawing2D;


namespace VELLAVO.Class
{
    /// <summary>通讯进度窗口</summary>
    public class communicationwindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel Status1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ToolStripStatusLabel syncstatus1;
        /// <summary>
        /// Polls for auto-close. It stays disabled until a device row first reports OK or Fail.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem1;

        /// <summary>用于执行通讯</summary>
        DataTable table1 = new DataTable();
        /// <summary>通讯任务管理类</summary>
        private DevicesTaskManager task1 = new DevicesTaskManager();
        /// <summary>错误定义组</summary>
        private ErrDefines errdefine1 = new ErrDefines();
        /// <summary>主窗口是否可以关闭</summary>
        private bool isCanClose=true;
        /// <summary>Mac.SCR 进度监听信号</summary>
        public ProcessStatusListener   listener = null;
        private MyTabControl tabControl2 = new MyTabControl();
        private System.ComponentModel.IContainer components = null;
 
        /// <summary>构造函数</summary>
        public communicationwindow()
        {
            InitializeComponent();
            // This overrides the designer's 1000 ms, so closability is checked every 2 seconds.
            timer1.Interval = 2000;
            timer1.Enabled = false;

            // All handlers are attached here, before execute can start any work, so no early event
            // is lost.
            task1.Oncomplete += new EventOncomplete(task1_Oncomplete);
            task1.Onerror += new EventOnerror(task1_Onerror);
            task1.Onprogress += new EventOnprogress(task1_Onprogress);
            task1.OnRefresh += new EventHandler(task1_OnRefresh);
            task1.OnUpDateProgress += new EventOnprogress(task1_OnUpDateProgress);
        }

        /// <summary>用于线程列表显示</summary>
        /// <param name="device1">执行通讯动作的设备类</param>
        private void RefreshListView(devicesitem device1)
        {
            // The row is inserted at index 0, so the newest device appears at the top. Its text is
            // the device ID, which UpdateListView uses as the key.
            System.Windows.Forms.ListViewItem l1;
            l1 = listView1.Items.Insert(0, device1.ID.ToString());
            // The label index is shown 1-based. For example, LabelIndex 0 with Caption "A" gives
            // "1#A".
            l1.SubItems.Add((device1.LabelIndex+1).ToString ()+"#"+device1.Caption.ToString());
            l1.SubItems.Add(device1.Status.ToString ());
            // The progress subitem (index 3) starts empty and is filled as "Position/Max" by
            // UpdateListView.
            l1.SubItems.Add( "");
            // Eight values are added in all: the row text plus seven subitems.
            l1.SubItems.Add(device1.MachineId.ToString());
            l1.SubItems.Add( device1.Host.ToString());
            l1.SubItems.Add(device1.Mode.ToString());
            l1.SubItems.Add( device1.ErrorId.ToString());
        }
        /// <summary>用于任务状更新</summary>
        /// <param name="e">完成数据任务的设备类</param>
        private void UpdateListView(devicesitem e)
        {
            // Only the first row whose text matches the ID is updated, and the method returns
            // right after. A null device leaves every row untouched.
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                ListViewItem l1 = listView1.Items[i];
                if (e != null)
                {
                    if (l1.Text == e.ID.ToString())
                    {
                        switch (e.Status)
                        {
                            // A failure blocks automatic closing for the rest of the run. The
                            // timer is still started, but each Tick sees isCanClose false. The Tag
                            // is set only here, so only failed rows can be resent from the context
                            // menu.
                            case devicestatusoption.dtoFail:
                                isCanClose = false;
                                timer1.Enabled = true;
                                l1.ForeColor = System.Drawing.Color.Red;
                                l1.SubItems[2].Text = Pub.systemstringdefine1.IndexOf("Fail");
                                listView1.Items[i].Tag = e;
                                break;
                            case devicestatusoption.dtoOK:
                                // OK re-enables the timer only if no failure has been seen since
                                // execute. Any other status leaves the colour and status text as
                                // they were.
                                timer1.Enabled = isCanClose;
                                l1.ForeColor = System.Drawing.Color.Green;
                                l1.SubItems[2].Text = Pub.systemstringdefine1.IndexOf("OK");
                                break;
                        }

                        // For example, Position 30 and Max 120 show "30/120".
                        l1.SubItems[3].Text = e.Position.ToString() + "/" + e.Max.ToString();
                        string err = this.errdefine1.IndexOf(e.ErrorId);
                        // A blank translation keeps whatever text was already in subitem 6.
                        if (err.Trim() != "") l1.SubItems[6].Text = err;
                        return;
                    }
                }
            }
        }
        //devices finish task event....
        /// <summary>设备数据通讯动作完成事件</summary>
        /// <param name="sender">完成任务的设备</param>
        /// <param name="flag">恒为真</param>
        void task1_Oncomplete(object sender, bool flag)
        {
            // task1 may raise this event off the UI thread. Invoke runs the same handler
            // synchronously on the thread that owns listView1, so the worker waits until the row
            // has been updated.
            if(listView1.InvokeRequired){
                EventOncomplete d = new EventOncomplete(task1_Oncomplete);
                listView1.Invoke(d, new object[] { sender, flag });//做一个delegation
            }
            else {
                UpdateListView((devicesitem)sender);
                // The left-hand list is rebuilt in full from task1.Items on each completion.
                this.RefreshListBox(this.task1.Items);
            }
        }

        /// <summary>
        /// Position and Max are passed along but not used. The row takes its progress from the
        /// device itself.
        /// </summary>
        void task1_Onprogress(object sender, int Position, int Max)
        {
            if (listView1.InvokeRequired){
                EventOnprogress d = new EventOnprogress(task1_Onprogress);
                listView1.Invoke(d, new object[] { sender, Position, Max });//做一个delegation
            }
            else{
                UpdateListView((devicesitem)sender);
            }
        }
        /// <summary>
        /// The error id is ignored here. UpdateListView reads ErrorId from the device and looks up
        /// its text.
        /// </summary>
        void task1_Onerror(object sender, int Errid)
        {
            if (listView1.InvokeRequired){
                EventOnerror  d = new EventOnerror (task1_Onerror);
                listView1.Invoke(d, new object[] { sender, Errid });//做一个delegation
            }
            else {
                UpdateListView((devicesitem)sender);
            }
        }
        void task1_OnRefresh(object sender, EventArgs e)
        {
            if (listView1.InvokeRequired){
                EventHandler d = new EventHandler(task1_OnRefresh);
                listView1.Invoke(d, new object[] { sender, e });//做一个delegation
            }
            else
            {
                // Each refresh adds a new row. A device reported twice therefore gets two rows,
                // and updates reach only the newer, upper one.
                RefreshListView((devicesitem)sender);
                this.RefreshListBox(this.task1.Items);
            }
        }
        private void task1_OnUpDateProgress(object sender, int Position, int Max)
        {
            // listBox1 is used only to test for and reach the UI thread. The value written is the
            // status-bar sync label, for example a translated "Sync" followed by ":3/10".
            if (listBox1.InvokeRequired)
            {
                EventOnprogress d = new EventOnprogress(task1_OnUpDateProgress);
                listBox1.Invoke(d, new object[] {sender, Position, Max });//做一个delegation
            }
            else
            {
                this.syncstatus1.Text = Pub.systemstringdefine1.IndexOf("Sync")+":" + Position.ToString() + "/" + Max.ToString();
            }
           
        }
        #region 对外接口

        /// <summary>通讯执行函数</summary>
        /// <param name="e">执行通讯动作的设备集</param>
        /// <remarks>子窗口以子线程隔空委托的方式执行通讯,直到通讯完成时才关闭自己
        /// 窗口最小的要求是窗口在父窗口的下方,宽度为父窗口的宽度</remarks> 
        public void execute(devices e)
        {
            // An empty device set returns without showing the window.
            if (e.Count == 0) return;
            // This resets the failure latch from any earlier run so the timer can close this one.
            isCanClose = true;
            // 先清空列表、建立其窗口句柄再开始工作：工作线程的事件都经 Invoke 显示在这个列表上
            IntPtr handle = this.listView1.Handle;

            //初始化ListView
            this.listView1.Items.Clear();
            // The work has to start before ShowDialog, because ShowDialog blocks until the window
            // closes. Events raised by task1 are handled while that modal loop is running.
            task1.execute(e);
            this.ShowDialog();
            // Runs only after the window has closed and ShowDialog has returned.
            this.Refresh();
            return ;
        }
        /// <summary>刷新设备列表</summary>
        /// <param name="e">设备集合</param>
        private void RefreshListBox(devices e) {
            // The list is cleared and refilled, showing one ID per item in task1's current order.
            this.listBox1.Items.Clear();
            for (int i = 0; i < e.Count; i++) {
                this.listBox1.Items.Add(e[i].ID.ToString ());
            }

        }
        #endregion


       

        /// <summary>此处做程序停止后清理工作</summary>
        private void communicationwindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A non-zero UseCnt triggers a Yes/No prompt. Answering No cancels the close, and the
            // tasks continue.
            if (task1.UseCnt > 0)
            {
                this.Status1.Text = "...";
                if (System.Windows.Forms.MessageBox.Show(Pub.systemstringdefine1.IndexOf("exit")+"?", Pub.systemstringdefine1.IndexOf ("tasking") , System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                // Abort runs only after the user confirms. The slot checks below run whether or
                // not tasks were active.
                task1.Abort();
            }
            // Each of slots Message through Message08 is handled the same way. If its path names
            // an existing zero-length file, the slot is switched to the same path with a .scr
            // extension when that file exists, and set to null otherwise. For example, an empty
            // "x.tbl" beside an existing "x.scr" becomes "x.scr". Missing files and non-empty
            // files keep their path.
            if (this.listener != null)
            {
                if (listener.Message != null)
                {
                    FileInfo fi0 = new FileInfo(listener.Message);
                    if (File.Exists(listener.Message))
                    {
                        if (fi0.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi0.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message = scrfile;
                            else listener.Message = null;
                        }
                    }
                }

                if (listener.Message01 != null)
                {
                    FileInfo fi1 = new FileInfo(listener.Message01);
                    if (File.Exists(listener.Message01))
                    {
                        if (fi1.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi1.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message01 = scrfile;
                            else listener.Message01 = null;
                        }
                    }
                }

                if (listener.Message02 != null)
                {
                    FileInfo fi2 = new FileInfo(listener.Message02);
                    if (File.Exists(listener.Message02))
                    {
                        if (fi2.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi2.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message02 = scrfile;
                            else listener.Message02 = null;
                        }
                    }
                }

                if (listener.Message03 != null)
                {
                    FileInfo fi3 = new FileInfo(listener.Message03);
                    if (File.Exists(listener.Message03))
                    {
                        if (fi3.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi3.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message03 = scrfile;
                            else listener.Message03 = null;
                        }
                    }
                }

                if (listener.Message04 != null)
                {
                    FileInfo fi4 = new FileInfo(listener.Message04);
                    if (fi4.Exists)
                    {
                        if (fi4.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi4.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message04 = scrfile;
                            else listener.Message04 = null;
                        }
                    }
                }

                if (listener.Message05 != null)
                {

                        FileInfo fi5 = new FileInfo(listener.Message05);
                        if (fi5.Exists)
                        {
                            if (fi5.Length == 0)
                            {
                                string scrfile = System.IO.Path.ChangeExtension(fi5.FullName, ".scr");
                                if (File.Exists(scrfile)) listener.Message05 = scrfile;
                                else listener.Message05 = null;
                            }
                        }

                }

                if (listener.Message06 != null)
                {
                    FileInfo fi6 = new FileInfo(listener.Message06);
                    if (fi6.Exists)
                    {
                        if (fi6.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi6.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message06 = scrfile;
                            else listener.Message06 = null;
                        }
                    }
                }

                if (listener.Message07 != null)
                {
                    FileInfo fi7 = new FileInfo(listener.Message07);
                    if (fi7.Exists)
                    {
                        if (fi7.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi7.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message07 = scrfile;
                            else listener.Message07 = null;
                        }
                    }
                }

                if (listener.Message08 != null)
                {
                    FileInfo fi8 = new FileInfo(listener.Message08);
                    if (fi8.Exists)
                    {
                        if (fi8.Length == 0)
                        {
                            string scrfile = System.IO.Path.ChangeExtension(fi8.FullName, ".scr");
                            if (File.Exists(scrfile)) listener.Message08 = scrfile;
                            else listener.Message08 = null;
                        }
                    }
                }

                // From Message09 through Message32 there is no .scr fallback: an existing empty
                // file only clears its slot.
                if (listener.Message09 != null)
                {
                    FileInfo fi9 = new FileInfo(listener.Message09);
                    if (fi9.Exists)
                    {
                        if (fi9.Length == 0)
                        {
                            listener.Message09 = null;
                        }
                    }
                }

                if (listener.Message10 != null)
                {
                    FileInfo fi10 = new FileInfo(listener.Message10);
                    if (fi10.Exists)
                    {
                        if (fi10.Length == 0)
                        {
                            listener.Message10 = null;
                        }
                    }
                }

                if (listener.Message11 != null)
                {
                    FileInfo fi11 = new FileInfo(listener.Message11);
                    if (fi11.Exists)
                    {
                        if (fi11.Length == 0)
                        {
                            listener.Message11 = null;
                        }
                    }
                }

                if (listener.Message12 != null)
                {
                    FileInfo fi12 = new FileInfo(listener.Message12);
                    if (fi12.Exists)
                    {
                        if (fi12.Length == 0)
                        {
                            listener.Message12 = null;
                        }
                    }
                }

                if (listener.Message13 != null)
                {
                    FileInfo fi13 = new FileInfo(listener.Message13);
                    if (fi13.Exists)
                    {
                        if (fi13.Length == 0)
                        {
                            listener.Message13 = null;
                        }
                    }
                }

                if (listener.Message14 != null)
                {
                    FileInfo fi14 = new FileInfo(listener.Message14);
                    if (fi14.Exists)
                    {
                        if (fi14.Length == 0)
                        {
                            listener.Message14 = null;
                        }
                    }
                }

                if (listener.Message15 != null)
                {
                    FileInfo fi15 = new FileInfo(listener.Message15);
                    if (fi15.Exists)
                    {
                        if (fi15.Length == 0)
                        {
                            listener.Message15 = null;
                        }
                    }
                }

                if (listener.Message16 != null)
                {
                    FileInfo fi16 = new FileInfo(listener.Message16);
                    if (fi16.Exists)
                    {
                        if (fi16.Length == 0)
                        {
                            listener.Message16 = null;
                        }
                    }
                }

                if (listener.Message17 != null)
                {

                    FileInfo fi17 = new FileInfo(listener.Message17);
                    if (fi17.Exists)
                    {
                        if (fi17.Length == 0)
                        {
                            listener.Message17 = null;
                        }
                    }

                }

                if (listener.Message18 != null)
                {
                    FileInfo fi18 = new FileInfo(listener.Message18);
                    if (fi18.Exists)
                    {
                        if (fi18.Length == 0)
                        {
                            listener.Message18 = null;
                        }
                    }
                }

                if (listener.Message19 != null)
                {
                    FileInfo fi19 = new FileInfo(listener.Message19);
                    if (fi19.Exists)
                    {
                        if (fi19.Length == 0)
                        {
                            listener.Message19 = null;
                        }
                    }
                }

                if (listener.Message20 != null)
                {
                    FileInfo fi20 = new FileInfo(listener.Message20);
                    if (fi20.Exists)
                    {
                        if (fi20.Length == 0)
                        {
                            listener.Message20 = null;
                        }
                    }
                }

                if (listener.Message21 != null)
                {
                    FileInfo fi21 = new FileInfo(listener.Message21);
                    if (fi21.Exists)
                    {
                        if (fi21.Length == 0)
                        {
                            listener.Message21 = null;
                        }
                    }
                }

                if (listener.Message22 != null)
                {
                    FileInfo fi22 = new FileInfo(listener.Message22);
                    if (fi22.Exists)
                    {
                        if (fi22.Length == 0)
                        {
                            listener.Message22 = null;
                        }
                    }
                }

                if (listener.Message23 != null)
                {
                    FileInfo fi23 = new FileInfo(listener.Message23);
                    if (fi23.Exists)
                    {
                        if (fi23.Length == 0)
                        {
                            listener.Message23 = null;
                        }
                    }
                }

                if (listener.Message24 != null)
                {
                    FileInfo fi24 = new FileInfo(listener.Message24);
                    if (fi24.Exists)
                    {
                        if (fi24.Length == 0)
                        {
                            listener.Message24 = null;
                        }
                    }
                }

                if (listener.Message25 != null)
                {
                    FileInfo fi25 = new FileInfo(listener.Message25);
                    if (fi25.Exists)
                    {
                        if (fi25.Length == 0)
                        {
                            listener.Message25 = null;
                        }
                    }
                }

                if (listener.Message26 != null)
                {
                    FileInfo fi26 = new FileInfo(listener.Message26);
                    if (fi26.Exists)
                    {
                        if (fi26.Length == 0)
                        {
                            listener.Message26 = null;
                        }
                    }
                }

                if (listener.Message27 != null)
                {
                    FileInfo fi27 = new FileInfo(listener.Message27);
                    if (fi27.Exists)
                    {
                        if (fi27.Length == 0)
                        {
                            listener.Message27 = null;
                        }
                    }
                }

                if (listener.Message28 != null)
                {
                    FileInfo fi28 = new FileInfo(listener.Message28);
                    if (fi28.Exists)
                    {
                        if (fi28.Length == 0)
                        {
                            listener.Message28 = null;
                        }
                    }
                }

                if (listener.Message29 != null)
                {
                    FileInfo fi29 = new FileInfo(listener.Message29);
                    if (fi29.Exists)
                    {
                        if (fi29.Length == 0)
                        {
                            listener.Message29 = null;
                        }
                    }
                }

                if (listener.Message30 != null)
                {
                    FileInfo fi30 = new FileInfo(listener.Message30);
                    if (fi30.Exists)
                    {
                        if (fi30.Length == 0)
                        {
                            listener.Message30 = null;
                        }
                    }
                }

                if (listener.Message31 != null)
                {
                    FileInfo fi31 = new FileInfo(listener.Message31);
                    if (fi31.Exists)
                    {
                        if (fi31.Length == 0)
                        {
                            listener.Message31 = null;
                        }
                    }
                }

                if (listener.Message32 != null)
                {
                    FileInfo fi32 = new FileInfo(listener.Message32);
                    if (fi32.Exists)
                    {
                        if (fi32.Length == 0)
                        {
                            listener.Message32 = null;
                        }
                    }
                }
            }
            // The step runs only when task1 reports no active use. It receives listener.Message
            // after the substitutions above, which may now be a .scr path or null.
            if (task1.UseCnt == 0)
            {
                if(this.listener!=null){
                UpdateListenerStatus(listener, listener.Message);
                }
            }
        }

        private void communicationwindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The task manager is disposed only after the window has fully closed. Any abort has
            // already been requested in FormClosing.
            task1.Dispose();
        }



        private void timer1_Tick(object sender, EventArgs e)
        {
            // Closing needs both conditions: no failure was reported during this run, and
            // task1.IsCanClose. Close raises FormClosing, which prompts only if UseCnt is still
            // above 0.
            if (this.isCanClose)
            {
                if (task1.IsCanClose)
                {
                    this.Close();
                }
            }
        }
        private delegate void UpdateListenerStatus_delegate(ProcessStatusListener  listener,string message);
        #region Mac.Scr 进度时处理
        /// <summary>
        /// Runs on whatever thread calls it, and does nothing without a listener.
        /// </summary>
        private void UpdateListenerStatus(ProcessStatusListener listener, string message)
        {
            //Mac.Scr 进度时处理
            if (listener != null) listener.PerformStep (message );
        }
        #endregion

       
        

        private void communicationwindow_Load(object sender, EventArgs e)
        {
            // The designer creates seven columns (0 to 6). These widths replace the designer's
            // values for the last two.
            this.listView1.Columns[6].Width = 300;
            this.listView1.Columns[5].Width = 200;
            Pub.translate1.Clear();
            Pub.translate1.Execute(this);
            // The two resend entries in the context menu are shown only when CurrentlyLanguageId
            // is 0.
            if (Pub.CurrentlyLanguageId != 0)
            {
                this.contextMenuStrip1.Items[0].Visible = false;
                this.contextMenuStrip1.Items[1].Visible = false;
            }
        }

        /// <summary>
        /// Shows the window modally without calling task1.execute. The dialog result leads to no
        /// action.
        /// </summary>
        public void execute1()
        {
            if (this.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

            }
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)//重传
        {
            // MultiSelect is off, so at most one row is selected and c[0] is that row.
            if (this.listView1.SelectedIndices != null && this.listView1.SelectedIndices.Count > 0)
            {
                ListView.SelectedIndexCollection c= this.listView1.SelectedIndices;
                ListViewItem v = this.listView1.Items[c[0]];
                // Rows without a Tag were never marked failed by UpdateListView, so nothing is
                // resent for them.
                if (v.Tag != null)
                {
                    devicesitem dev = (devicesitem)v.Tag;
                    // Every resend from this entry uses the backup map upload command, whatever
                    // command the device had before.
                    dev.Command = tcmdname.U_uploadLabelBakMapData;
                        // The file name picks which listener slot records the resend; the first
                        // matching fragment wins, so a name holding both "01_a" and "12_a" goes to
                        // Message. Without a listener no slot is recorded.
                    if (listener != null)
                        if (dev.Transactfile1.Contains("01_a")) listener.Message = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("02_a")) listener.Message01 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("03_a")) listener.Message02 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("04_a")) listener.Message03 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("05_a")) listener.Message04 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("06_a")) listener.Message05 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("07_a")) listener.Message06 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("08_a")) listener.Message07 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("09_a")) listener.Message08 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("10_a")) listener.Message09 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("11_a")) listener.Message10 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("12_a")) listener.Message11 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("13_a")) listener.Message12 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("14_a")) listener.Message13 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("15_a")) listener.Message14 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("16_a")) listener.Message15 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("17_a")) listener.Message16 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("18_a")) listener.Message17 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("19_a")) listener.Message18 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("20_a")) listener.Message19 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("21_a")) listener.Message20 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("22_a")) listener.Message21 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("23_a")) listener.Message22 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("24_a")) listener.Message23 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("25_a")) listener.Message24 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("26_a")) listener.Message25 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("27_a")) listener.Message26 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("28_a")) listener.Message27 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("29_a")) listener.Message28 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("30_a")) listener.Message29 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("31_a")) listener.Message30 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("32_a")) listener.Message31 = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains(".tbl")) listener.Message32 = dev.Transactfile1;
                        
                    // The resend is queued whether or not a listener slot was recorded. Example of
                    // the one-off slot offset: a name containing "05_a" goes to Message04.
                    this.task1.ReDownload(dev);
                }
            }
        }

        private void ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedIndices != null && this.listView1.SelectedIndices.Count > 0)
            {
                ListView.SelectedIndexCollection c = this.listView1.SelectedIndices;
                ListViewItem v = this.listView1.Items[c[0]];
                if (v.Tag != null)
                {
                    devicesitem dev = (devicesitem)v.Tag;
                    // Only devices whose DefaultProtocol is 42 switch to Transactfile2 and the
                    // .scr upload command. Other devices are resent with their current file and
                    // command.
                    if (dev.SdkDeviceInfo.DefaultProtocol == 42)
                    {
                        dev.Transactfile1 = dev.Transactfile2;
                        dev.Command = tcmdname.U_uploadLabelScrData;
                    }
                    // This entry records only the "01_a" and "02_a" names, into Message and
                    // Message01. Other names leave the listener's slots unchanged.
                    if (listener != null)
                        if (dev.Transactfile1.Contains("01_a")) listener.Message = dev.Transactfile1;
                        else if (dev.Transactfile1.Contains("02_a")) listener.Message01 = dev.Transactfile1;
                    this.task1.ReDownload(dev);
                }
            }
        }

        #region Component Designer generated code
        /// <summary>退出应用程序后释放并清理所用资源</summary>
        /// <param name="disposing">是否释放托管资源.如果为 true 则释放托管和非托管资源, 为 false 则意味着只释放非托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and the timer, so disposing it also stops timer1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 窗口初始化函数
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Status1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.syncstatus1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status1,
            this.syncstatus1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 131);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(979, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // Status1
            // 
            this.Status1.Name = "Status1";
            this.Status1.Size = new System.Drawing.Size(0, 17);
            // 
            // syncstatus1
            // 
            this.syncstatus1.Name = "syncstatus1";
            this.syncstatus1.Size = new System.Drawing.Size(0, 17);
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(103, 131);
            this.listBox1.TabIndex = 3;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(103, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 131);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(108, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(871, 131);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Handle";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Status";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Progress";
            this.columnHeader4.Width = 90;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Machine";
            this.columnHeader9.Width = 80;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Mode";
            this.columnHeader10.Width = 149;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Error";
            this.columnHeader11.Width = 120;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem,
            this.ToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            // 
            // ToolStripMenuItem
            // 
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItem.Text = "重传TBL";
            this.ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItem1.Text = "重传SCR";
            this.ToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripMenuItem1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // communicationwindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(979, 153);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "communicationwindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "communicationwindow";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.communicationwindow_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.communicationwindow_FormClosed);
            this.Load += new System.EventHandler(this.communicationwindow_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
