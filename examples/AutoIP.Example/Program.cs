/*
 * Builds a window in code, without a designer, and runs it. The PropertyGrid edits the same
 * WTextBox instance, so a change made in the grid shows on that box at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AutoIP;

namespace AutoIP.Example
{
    static class Program
    {
        /// <summary>
        /// 一个窗体：只显示左边和下边的WTextBox、一个YTestBox，以及WTextBox的属性框（可试边框选择器）
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "AutoIP", ClientSize = new Size(520, 360) };
            // PositionEnum values combine with '|'.
            var wbox = new WTextBox { Location = new Point(20, 20), Width = 180, BorderColor = Color.Red, BorderPositionStyle = PositionEnum.Left | PositionEnum.Bottom };
            var ybox = new YTestBox { Location = new Point(20, 70), Width = 180, BorderStyle = BorderStyle.FixedSingle, BorderColor = Color.Blue };
            var grid = new PropertyGrid { Location = new Point(220, 20), Size = new Size(280, 320), SelectedObject = wbox };
            form.Controls.AddRange(new Control[] { wbox, ybox, grid });
            Application.Run(form);
        }
    }
}
