/*
 * Drives communicationwindow and DevicesTaskManager against scale folders and a freshly reset test
 * database. Each test runs its body by name through OutputDir.Run. Scales creates the folders the
 * UDP devices read and write. Drive puts a step function on the window's UI thread together with a
 * watchdog, and execute returns only after the window has closed. Rows flattens the list view into
 * comparable strings, and Field reaches private members by reflection. The last test runs
 * SyncItems, the queue that writes uploaded transaction files into the database, on its own
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static VELLAVO.Class.QuanotraLs2Dll;
using static VELLAVO.Class.Tests.TestSetup;

namespace VELLAVO.Class.Tests
{
    public class CommunicationTests
    {
        /// <summary>
        /// The machine id, host and caption all take the given name, so each row shows that name in
        /// several columns. The file is the transaction file for the command.
        /// </summary>
        static devicesitem Scale(string host, tcmdname cmd, string file) =>
            new devicesitem(host) { MachineId = host, Host = host, Mode = deviceoption.doUDP, Command = cmd, Transactfile1 = file, Caption = host };

        /// <summary>
        /// Reads a private instance field of the concrete type by name, so the tests can reach the
        /// window's timer, list view, status label and task manager.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // 窗口打开后在界面线程上每 50 ms 调用一次 step，直到它返回 true；10 s 后窗口仍开着则进程失败退出
        static System.Threading.Timer Drive(communicationwindow w, Func<bool> step)
        {
            // The window's own timer1 is set to 100 ms before the window runs.
            Field<System.Windows.Forms.Timer>(w, "timer1").Interval = 100;
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            // The step runs every 50 ms on the UI thread. Returning true disposes its timer, which
            // stops it.
            t.Tick += delegate { if (step()) t.Dispose(); };
            t.Start();
            // A period of -1 makes this fire only once, 10,000 ms after start. Unless the caller
            // disposes it first, it ends a hung run with exit code 2 instead of blocking forever.
            return new System.Threading.Timer(_ => { Console.Error.WriteLine("window still open"); Environment.Exit(2); }, null, 10000, -1);
        }

        // 各行（新行在上）：名称、状态、进度、机器号、主机、错误文字、颜色
        static string[] Rows(communicationwindow w) =>
            Field<ListView>(w, "listView1").Items.Cast<ListViewItem>().Select(r =>
                string.Join("|", r.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Take(6).Select(s => s.Text)) + "|" + r.ForeColor.Name).ToArray();

        /// <summary>
        /// Expected status words are looked up the same way the window gets them, so they match
        /// whatever language is loaded.
        /// </summary>
        static string Text(string id) => Pub.systemstringdefine1.IndexOf(id);

        [Fact]
        public void WindowShowsEachScaleAndClosesItselfWhenAllAreOk() => OutputDir.Run(GetType(), nameof(AllOk));

        internal void AllOk()
        {
            TestDb.Reset();
            string scales = Scales("s1", "s2", "s3"), file = Path.Combine(scales, "check.bin"), sql = "INSERT INTO PLU (PLUNO) VALUES (7)";
            File.WriteAllBytes(file, new byte[5000]);
            // The statement is 34 characters long, which is why s3's progress reads 34/34. The
            // COPRING scale has no file and reads 0/0.
            File.WriteAllText(Path.Combine(scales, "s3", "LabelScrData"), sql);
            var w = new communicationwindow();
            // The step never finishes, so only the window's own closing when every scale is OK
            // lets execute return.
            var watchdog = Drive(w, () => false);
            w.execute(new devices { Scale("s1", tcmdname.D_DownCheckScale, file), Scale("s2", tcmdname.COPRING, ""),
                Scale("s3", tcmdname.U_uploadLabelScrData, Path.Combine(scales, "scr.txt")) });
            watchdog.Dispose();

            Assert.False(w.Visible);
            string ok = "|" + Text("OK") + "|";
            // Rows are sorted before comparing, because the list view puts newer rows on top and
            // the scales can finish in any order.
            Assert.Equal(new[] {
                "1#s1" + ok + "5000/5000|s1|s1|" + new ErrDefines().IndexOf(0) + "|Green",
                "1#s2" + ok + "0/0|s2|s2|" + new ErrDefines().IndexOf(0) + "|Green",
                "1#s3" + ok + "34/34|s3|s3|" + new ErrDefines().IndexOf(0) + "|Green" }, Rows(w).OrderBy(r => r));
            // The 5000-byte check file lands in s1's folder as LP1_SCALE_CHECK with the same
            // length.
            Assert.Equal(5000, new FileInfo(Path.Combine(scales, "s1", "LP1_SCALE_CHECK")).Length);
            // 上传得到的事务文件经同步队列写入数据库，进度显示在状态栏
            Assert.Equal(sql, File.ReadAllText(Path.Combine(scales, "scr.txt")));
            Assert.Equal(Text("Sync") + ":1/1", Field<ToolStripStatusLabel>(w, "syncstatus1").Text);
            Assert.Equal(1, new DbClass().DataLayer1.ExecuteDataTable("SELECT * FROM PLU WHERE PLUNO = 7").Rows.Count);
        }

        // 上传的文件先排入同步队列再改状态：任务一旦可以关闭（窗口的计时器就此关窗），数据已在数据库里
        [Fact]
        public void UploadIsInTheDatabaseOnceTheTasksCanClose() => OutputDir.Run(GetType(), nameof(CanClose));

        internal void CanClose()
        {
            TestDb.Reset();
            string scales = Scales("s1");
            File.WriteAllText(Path.Combine(scales, "s1", "LabelScrData"), "INSERT INTO PLU (PLUNO) VALUES (8)");
            var task = new DevicesTaskManager();
            task.execute(new devices { Scale("s1", tcmdname.U_uploadLabelScrData, Path.Combine(scales, "scr.txt")) });
            var limit = DateTime.Now.AddSeconds(10);
            // There is no window here, so the test spins on IsCanClose for at most 10 s and then
            // checks the database at once.
            while (!task.IsCanClose && DateTime.Now < limit) { }
            Assert.Equal(1, new DbClass().DataLayer1.ExecuteDataTable("SELECT * FROM PLU WHERE PLUNO = 8").Rows.Count);
        }

        // 不应答的秤和没有该数据的秤：行变红、显示 SDK 所报错误的文字（设备离线、错误数据），窗口不自行关闭；
        // 秤上线后“重传TBL”把它再跑一次（上传标签底图数据），新行在上；没有监听者也能重传
        [Fact]
        public void FailedScalesKeepTheWindowOpenAndResendRunsOneAgain() => OutputDir.Run(GetType(), nameof(FailAndResend));

        internal void FailAndResend()
        {
            TestDb.Reset();
            string scales = Scales("s2"), file = Path.Combine(scales, "label03_a.bak");
            // The listener collects the file names reported while the devices run.
            var w = new communicationwindow { listener = new ProcessStatusListener() };
            string[] failed = null;
            string resent = null, errors = null;
            bool held = false;
            DateTime okAt = DateTime.MaxValue;
            var watchdog = Drive(w, () =>
            {
                var lv = Field<ListView>(w, "listView1");
                string[] rows = Rows(w);
                // Both scales first fail, s1 because it has no folder and s2 because its folder
                // has no data. The step saves the sorted rows and the error texts by machine id,
                // then creates s1's data. It then selects s1's row and clicks the first context
                // menu item to send it again.
                if (failed == null && rows.Count(r => r.Contains(Text("Fail"))) == 2)
                {
                    failed = rows.OrderBy(r => r).ToArray();
                    var items = Field<DevicesTaskManager>(w, "task1").Items.OrderBy(i => i.MachineId);
                    errors = string.Join(",", items.Select(i => new ErrDefines().IndexOf(i.ErrorId)));
                    Directory.CreateDirectory(Path.Combine(scales, "s1"));
                    File.WriteAllText(Path.Combine(scales, "s1", "LabelBakMapData0"), "map");
                    lv.Items.Cast<ListViewItem>().First(r => r.SubItems[4].Text == "s1").Selected = true;
                    lv.ContextMenuStrip.Items[0].PerformClick();
                }
                else if (failed != null && resent == null && rows[0].Contains(Text("OK")))
                {
                    resent = rows[0];
                    // 没有监听者时也照样重传：s2 仍没有该数据，再次失败
                    var keep = w.listener;
                    w.listener = null;
                    lv.Items.Cast<ListViewItem>().First(r => r.SubItems[4].Text == "s2").Selected = true;
                    lv.ContextMenuStrip.Items[0].PerformClick();
                    w.listener = keep;
                }
                else if (resent != null && rows.Length == 4 && rows[0].Contains(Text("Fail")) && okAt == DateTime.MaxValue)
                {
                    okAt = DateTime.Now;
                }
                else if (DateTime.Now - okAt > TimeSpan.FromMilliseconds(500))
                {
                    held = true;
                    w.Close();
                    return true;
                }
                return false;
            });
            // Both devices name the same label03_a.bak file, for s1's COPRING and for s2's upload.
            w.execute(new devices { Scale("s1", tcmdname.COPRING, file), Scale("s2", tcmdname.U_uploadLabelScrData, file) });
            watchdog.Dispose();

            Assert.True(held);
            string[] err = errors.Split(',');
            Assert.Equal(new[] { "设备离线", "错误数据" }, err);
            Assert.Equal(new[] {
                "1#s1|" + Text("Fail") + "|0/0|s1|s1|" + err[0] + "|Red",
                "1#s2|" + Text("Fail") + "|0/0|s2|s2|" + err[1] + "|Red" }, failed);
            Assert.Equal("1#s1|" + Text("OK") + "|3/3|s1|s1|" + new ErrDefines().IndexOf(0) + "|Green", resent);
            // The new failing s2 row sits above the resent s1 row, and the list holds four rows:
            // two first failures and two resends.
            Assert.Equal(new[] { "1#s2|" + Text("Fail") + "|0/0|s2|s2|" + err[1] + "|Red", resent }, Rows(w).Take(2));
            Assert.Equal(4, Rows(w).Length);
            // The resent s1 job copied s1's LabelBakMapData0 content into the named file.
            Assert.Equal("map", File.ReadAllText(file));
            // 03_a 是第三个文件，记在 Message02
            Assert.Equal(file, w.listener.Message02);
            // The listener's Message03 must stay null.
            Assert.Null(w.listener.Message03);
        }

        // 仍有秤在传送时关闭窗口先询问；答“否”则窗口留着、传送继续，完成后窗口自行关闭
        [Fact]
        public void ClosingWhileAScaleIsBusyAsksAndNoKeepsTheWork() => OutputDir.Run(GetType(), nameof(CloseWhileBusy));

        internal void CloseWhileBusy()
        {
            TestDb.Reset();
            string scales = Scales("s1"), file = Path.Combine(scales, "check.bin");
            // 20,000 bytes needs several transfer blocks, so the transfer is still running when
            // progress first reaches 4096.
            File.WriteAllBytes(file, new byte[20000]);
            var w = new communicationwindow();
            var go = new ManualResetEventSlim();
            string asked = null;
            // 传送到第一块后停住，直到询问框得到回答
            Field<DevicesTaskManager>(w, "task1").Onprogress += (s, p, m) =>
            {
                // The handler blocks its own thread on go until the box is answered. The close
                // queued on the UI thread answers No and then sets go, so the question always
                // comes while the scale is busy.
                if (p != 4096) return;
                w.BeginInvoke(new Action(() =>
                {
                    AnswerMessageBox(DialogResult.No, text => { asked = text; go.Set(); });
                    w.Close();
                }));
                go.Wait();
            };
            var watchdog = Drive(w, () => false);
            w.execute(new devices { Scale("s1", tcmdname.D_DownCheckScale, file) });
            watchdog.Dispose();

            // The question text is the "exit" string followed by "?".
            Assert.Equal(Text("exit") + "?", asked);
            Assert.False(w.Visible);
            // After No, the transfer finishes at 20000/20000 and the window then closes itself.
            Assert.Equal("1#s1|" + Text("OK") + "|20000/20000|s1|s1|" + new ErrDefines().IndexOf(0) + "|Green", Rows(w).Single());
            Assert.Equal(20000, new FileInfo(Path.Combine(scales, "s1", "LP1_SCALE_CHECK")).Length);
        }

        // 同步队列依次把事务文件写入数据库，报告进度；有一句被拒绝的文件整个回滚；Abort 结束 Execute
        [Fact]
        public void SyncRestoresQueuedFilesWithProgressUntilAborted() => OutputDir.Run(GetType(), nameof(Sync));

        internal void Sync()
        {
            TestDb.Reset();
            string dir = Scales(), a = Path.Combine(dir, "a.sql"), b = Path.Combine(dir, "b.sql");
            // a.sql has a blank line between its two statements. In b.sql the second insert
            // repeats PLUNO 1 and is rejected, which rolls back b's first insert too.
            File.WriteAllLines(a, new[] { "INSERT INTO PLU (PLUNO, Name) VALUES (1, 'a')", "", "INSERT INTO PLU (PLUNO, Name) VALUES (2, 'b')" });
            File.WriteAllLines(b, new[] { "INSERT INTO PLU (PLUNO, Name) VALUES (3, 'c')", "INSERT INTO PLU (PLUNO, Name) VALUES (1, 'again')" });
            var progress = new List<string>();
            var sync = new SyncItems { OnProgress = (s, p, m) => progress.Add(p + "/" + m) };
            sync.AddItem(tcmdname.U_uploadLabelScrData, a);
            sync.AddItem(tcmdname.U_uploadLabelScrData, b);
            var t = new Thread(sync.Execute);
            t.Start();
            // Waits at most 5 s for the queue to drain. Abort then makes Execute return, so the
            // thread can be joined.
            Assert.True(SpinWait.SpinUntil(() => sync.Count == 0, 5000));
            sync.Abort();
            Assert.True(t.Join(2000));

            // Progress counts statements per file. a reports 1/2 and 2/2, with the blank line not
            // counted, and b stops at 1/2 when its second statement is rejected.
            Assert.Equal(new[] { "1/2", "2/2", "1/2" }, progress);
            // Only a's rows remain, joined by PostgreSQL's string_agg in PLUNO order.
            Assert.Equal("1a,2b", new DbClass().DataLayer1.ExecuteDataTable("SELECT string_agg(pluno || name, ',' ORDER BY pluno) FROM plu").Rows[0][0]);
        }
    }
}
