using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VELLAVO.Class.Tests
{
    /// <summary>
    /// 各测试共用的准备：秤的替身所用的秤文件夹，system.ini 的语言，无人在场时回答消息框
    /// </summary>
    static class TestSetup
    {
        // 新的秤文件夹（QUANOTRA_SCALES 指向它，进程结束时删除），各秤是其中以主机名（串口名）命名的文件夹
        public static string Scales(params string[] names)
        {
            string dir = Path.Combine(Path.GetTempPath(), "scales-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string name in names) Directory.CreateDirectory(Path.Combine(dir, name));
            AppDomain.CurrentDomain.ProcessExit += delegate { Directory.Delete(dir, true); };
            Environment.SetEnvironmentVariable("QUANOTRA_SCALES", dir);
            return dir;
        }

        // 以 system.ini 的 Languageid 运行，之后还原 system.ini
        public static void InLanguage(int id, Action body)
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system.ini");
            byte[] saved = File.ReadAllBytes(ini);
            try { Pub.CurrentlyLanguageId = id; body(); }
            finally { File.WriteAllBytes(ini, saved); }
        }

        // 界面线程上每 50 ms 找一次打开的消息框：找到后以 result 关闭它，再把它的文字交给 shown
        public static void AnswerMessageBox(DialogResult result, Action<string> shown)
        {
            var t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null) return;
                t.Dispose();
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.DialogResult = result;
                shown(text);
            };
            t.Start();
        }
    }
}
