using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUANOTRA.EPD;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gateway.Tests
{
    // 每個測試驅動 Form1 本身; 資料檔 (system/gateway/epd.json) 測試後還原
    public class Form1Tests : IDisposable
    {
        static readonly string[] Files = { "system.json", "gateway.json", "epd.json" };
        readonly string[] m_Saved = Files.Select(f => File.ReadAllText(PathOf(f))).ToArray();

        static string PathOf(string f) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f);

        public void Dispose()
        {
            for (int i = 0; i < Files.Length; i++) File.WriteAllText(PathOf(Files[i]), m_Saved[i]);
        }

        // 在自己的 UI 執行緒跑; 沒人關的對話框讓測試失敗而不是卡住
        static void Ui(Action body)
        {
            Exception err = null;
            var t = new Thread(() => { try { body(); } catch (Exception e) { err = e; } }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(30000), "the window hung (a dialog left open?)");
            if (err != null) throw new Exception(err.Message, err);
        }

        static Form1 Start()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            var f = new Form1();
            f.Show();
            Pump();
            return f;
        }

        static void Pump()
        {
            for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        static T Get<T>(Form1 f, string name) =>
            (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        static void Click(Form1 f, string button) => Get<Button>(f, button).PerformClick();

        static T[] Open<T>() => Application.OpenForms.OfType<T>().ToArray();

        // 下一個開啟的 typeName 視窗 (模態對話框或訊息框) 由計時器處理
        static void Answer(string typeName, Action<Form> act)
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == typeName && x.Visible);
                if (d == null) return;
                t.Dispose();
                act(d);
            };
            t.Start();
        }

        static string BoxText(Form box) =>
            (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);

        static void Select(Form1 f, int row)
        {
            var grid = Get<DataGridView>(f, "dgvGateway");
            grid.CurrentCell = grid.Rows[row].Cells[0];
        }

        [Fact]
        public void StartListsTheGatewaysAndTheHostIP() => Ui(() =>
        {
            var f = Start();
            var grid = Get<DataGridView>(f, "dgvGateway");
            Assert.Equal(2, grid.Rows.Count);
            var r = grid.Rows[0].Cells;
            Assert.Equal((ushort)1, r["ID"].Value);
            Assert.Equal("USB Dongle\nCH05(2405MHz)", r["WorkType"].Value);
            Assert.Equal("Counter", r["Note"].Value);
            Assert.Equal("EPD-GW-0001", r["NetName"].Value);
            Assert.Equal("Ready", r["Status"].Value);
            Assert.Equal("Base WiFi\nCH12(2412MHz)", grid.Rows[1].Cells["WorkType"].Value);
            Assert.Equal("Quanotra EPD Server v1.104a", f.Text);
            Assert.Contains("Gateway Host IP = 127.0.0.1", Get<TextBox>(f, "tbLog").Text);
            f.Close();
        });

        [Fact]
        public void StartStopsWithAMessageWhenAFileCannotBeReadTheCardIsUnknownOrNoGatewayIsSet() => Ui(() =>
        {
            var cases = new[] { ("system.json", "", 15), ("system.json", "{\"NetCard\":\"nosuchcard\"}", 16), ("gateway.json", "[]", 17) };
            foreach (var (file, text, msg) in cases)
            {
                Dispose();
                File.WriteAllText(PathOf(file), text);
                string shown = null;
                Answer("MessageBoxForm", d => { shown = BoxText(d); d.Close(); });
                var f = Start();
                Assert.Equal(MUI.MSG[msg], shown);
                Assert.True(f.IsDisposed);
            }
        });

        [Fact]
        public void LabelListOpensOneWindowPerGateway() => Ui(() =>
        {
            var f = Start();
            Select(f, 1);
            Click(f, "btLabel");
            var w = Assert.Single(Open<FormEPD>());
            Assert.Equal(new object[] { "B20001" }, ((ListBox)w.Controls[0]).Items.Cast<object>());
            Click(f, "btLabel");
            Assert.Same(w, Assert.Single(Open<FormEPD>()));
            w.Close();
            Click(f, "btLabel");
            Assert.NotSame(w, Assert.Single(Open<FormEPD>()));
            f.Close();
            Assert.Empty(Open<FormEPD>());
        });

        [Fact]
        public void JobsListsWhatTheServiceRanInOneWindowPerGateway() => Ui(() =>
        {
            var f = Start();
            Click(f, "btUpdFw");
            Select(f, 0);
            Click(f, "btJobs");
            var w = Assert.Single(Open<JobsForm>());
            Assert.Equal(new object[] { "Gateway 1 firmware v1.104", "Label A10001 firmware v2.003", "Label A10002 firmware v2.003" },
                         ((ListBox)w.Controls[0]).Items.Cast<object>());
            Click(f, "btJobs");
            Assert.Same(w, Assert.Single(Open<JobsForm>()));
            f.Close();
        });

        [Fact]
        public void PairWindowTurnsPairModeOnUntilItCloses() => Ui(() =>
        {
            var f = Start();
            var status = Get<DataGridView>(f, "dgvGateway").Rows[1].Cells["Status"];
            object during = null;
            Answer("PairForm", d => { during = status.Value; ((Button)d.AcceptButton).PerformClick(); });
            Select(f, 1);
            Click(f, "btPair");
            Assert.Equal("Pair mode", during);
            Assert.Equal("Ready", status.Value);
            string log = Get<TextBox>(f, "tbLog").Text;
            int[] at = new[] { "[2] === Enter Pair Mode ===", "[2] Pair mode on", "[2] Pair mode off", "[2] === Exit Pair Mode ===" }.Select(l => log.IndexOf(l)).ToArray();
            Assert.True(at[0] >= 0 && at.SequenceEqual(at.OrderBy(i => i)), log);
            f.Close();
        });

        [Fact]
        public void FirmwareUpdateLogsVersionsMarksAndSavesAllAndRunsEachService() => Ui(() =>
        {
            var f = Start();
            Click(f, "btUpdFw");
            string log = Get<TextBox>(f, "tbLog").Text;
            Assert.Contains("Gateway firmware: v1.104", log);
            Assert.Contains("Node firmware: v2.003", log);
            Assert.Contains("Base (WiFi) firmware: v1.002a", log);
            Assert.DoesNotContain("PoE", log);
            Assert.DoesNotContain("false", File.ReadAllText(PathOf("gateway.json")));
            Assert.DoesNotContain("false", File.ReadAllText(PathOf("epd.json")));
            var grid = Get<DataGridView>(f, "dgvGateway");
            Assert.Equal("3 job(s)", grid.Rows[0].Cells["Status"].Value);
            Assert.Equal("2 job(s)", grid.Rows[1].Cells["Status"].Value);
            f.Close();
        });

        [Fact]
        public void HideOpenFromTrayAndExitAfterYes() => Ui(() =>
        {
            var f = Start();
            Click(f, "btHide");
            Assert.False(f.Visible);
            Get<ToolStripMenuItem>(f, "openToolStripMenuItem").PerformClick();
            Assert.True(f.Visible);
            string asked = null;
            Answer("MessageBoxForm", d => { asked = BoxText(d); d.DialogResult = DialogResult.Yes; });
            Get<ToolStripMenuItem>(f, "exitToolStripMenuItem").PerformClick();
            Assert.Equal(MUI.MSG[20], asked);
            Assert.True(f.IsDisposed);
        });

        [Fact]
        public void HideAtStartIsSavedAndHidesTheNextStart() => Ui(() =>
        {
            var f = Start();
            Get<CheckBox>(f, "cbStartShow").Checked = true;
            f.Close();
            Assert.Contains("\"StartShow\": true", File.ReadAllText(PathOf("system.json")));
            f = Start();
            Assert.True(Get<CheckBox>(f, "cbStartShow").Checked);
            Assert.False(f.Visible);
            f.Close();
        });

        [Fact]
        public void ResizeKeepsTheWindowBetween800x400AndTheWorkingArea() => Ui(() =>
        {
            var f = Start();
            f.Size = new Size(700, 300);
            Assert.Equal(new Size(800, 400), f.Size);
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            f.Size = new Size(wa.Width + 300, wa.Height + 300);
            Assert.Equal(new Size(Math.Max(800, wa.Width), Math.Max(400, wa.Height)), f.Size);
            f.Close();
        });
    }
}
