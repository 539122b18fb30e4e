/*
 * Shows a window filled by a MyTabControl, fed through LoadToFileTxt from sample.tbl before the
 * message loop starts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VELLAVO.Class;

namespace VELLAVOClass.Example
{
    static class Program
    {
        /// <summary>
        /// 一个窗体：MyTabControl 中一页，由随例子发布的标签文件 sample.tbl 载入
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "VELLAVO.Class", ClientSize = new Size(640, 480) };
            var tabs = new MyTabControl { Dock = DockStyle.Fill };
            form.Controls.Add(tabs);
            // StartupPath finds the file beside the executable, whatever the working directory is.
            tabs.LoadToFileTxt(Path.Combine(Application.StartupPath, "sample.tbl"));
            Application.Run(form);
        }
    }
}
