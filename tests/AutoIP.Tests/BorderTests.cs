/*
 * Checks how two text box classes paint their custom borders, and checks the drop-down editor that
 * picks border edges. Shoot shows a box on a real form and copies its on-screen pixels back into a
 * bitmap. IsRed then classifies the sampled pixels. The edge editor is driven by ClickingService,
 * which serves as both the service provider and the editor service. Test parallelization is turned
 * off for the whole assembly, so no other test's window can be open while a capture runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoIP.Tests
{
    public class BorderTests
    {
        // 把控件放进窗体显示，再从屏幕读回它的像素
        static Bitmap Shoot(TextBox box)
        {
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40), ClientSize = new Size(200, 80) })
            {
                box.Location = new Point(20, 20);
                box.Size = new Size(120, 30);
                box.BackColor = Color.White;
                form.Controls.Add(box);
                form.Show();
                // Twenty rounds of DoEvents, Refresh and a 10 ms sleep (about 200 ms) let the form
                // appear and paint. Capturing before that would copy whatever lay beneath it on
                // the screen.
                for (int i = 0; i < 20; i++) { Application.DoEvents(); box.Refresh(); System.Threading.Thread.Sleep(10); }
                // The bitmap is exactly the box's size and the copy starts at the box's screen
                // origin, so bitmap pixel (0,0) is the box's top-left corner.
                var shot = new Bitmap(box.Width, box.Height);
                using (var g = Graphics.FromImage(shot))
                    g.CopyFromScreen(box.PointToScreen(Point.Empty), Point.Empty, box.Size);
                return shot;
            }
        }

        /// <summary>
        /// This is a threshold, not equality with Color.Red. The white background (255,255,255)
        /// fails it on both G and B.
        /// </summary>
        static bool IsRed(Color c) { return c.R > 200 && c.G < 60 && c.B < 60; }

        [Fact]
        public void WTextBoxPaintsOnlyTheChosenEdgesWithAnOddWidth()
        {
            var box = new WTextBox { BorderColor = Color.Red, BorderWidth = 2, BorderPositionStyle = PositionEnum.Left | PositionEnum.Bottom };
            var shot = Shoot(box);
            // A requested width of 2 must read back as 1.
            Assert.Equal(1, box.BorderWidth);
            int w = shot.Width, h = shot.Height;
            // Only the left and bottom edges were chosen, so the middles of those edges must be
            // red and the middles of the top and right edges must not.
            Assert.True(IsRed(shot.GetPixel(0, h / 2)));
            Assert.True(IsRed(shot.GetPixel(w / 2, h - 1)));
            Assert.False(IsRed(shot.GetPixel(w / 2, 0)));
            Assert.False(IsRed(shot.GetPixel(w - 1, h / 2)));
        }

        [Fact]
        public void YTestBoxPaintsItsBorderOnlyWhileFixedSingle()
        {
            var shot = Shoot(new YTestBox { BorderColor = Color.Red, BorderStyle = BorderStyle.FixedSingle });
            Assert.True(IsRed(shot.GetPixel(0, shot.Height / 2)));
            Assert.True(IsRed(shot.GetPixel(shot.Width / 2, 0)));
            // With Fixed3D the same color must not be painted on the left or top edge.
            shot = Shoot(new YTestBox { BorderColor = Color.Red, BorderStyle = BorderStyle.Fixed3D });
            Assert.False(IsRed(shot.GetPixel(0, shot.Height / 2)));
            Assert.False(IsRed(shot.GetPixel(shot.Width / 2, 0)));
        }

        // 模拟属性框的下拉服务：依次点击给定的边框标签
        class ClickingService : IWindowsFormsEditorService, IServiceProvider
        {
            /// <summary>
            /// The names of child controls in the dropped-down control, clicked in this order. An
            /// empty array clicks nothing.
            /// </summary>
            public string[] Clicks = new string[0];
            public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
            /// <summary>
            /// Instead of showing the control, this calls the protected Control.OnClick on each
            /// named child through reflection, which raises Click as a user click would. When it
            /// returns, EditValue can read the chosen edges at once.
            /// </summary>
            public void DropDownControl(Control control)
            {
                foreach (var name in Clicks)
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(control.Controls[name], new object[] { EventArgs.Empty });
            }
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
        }

        [Fact]
        public void EdgePickerReturnsTheClickedEdges()
        {
            var prop = TypeDescriptor.GetProperties(typeof(WTextBox))["BorderPositionStyle"];
            var editor = (UITypeEditor)prop.GetEditor(typeof(UITypeEditor));
            Assert.IsType<WTextBox.BorderPositionTypeEditor>(editor);
            var svc = new ClickingService { Clicks = new[] { "labelLeft", "labelBottom" } };
            Assert.Equal(PositionEnum.Left | PositionEnum.Bottom, editor.EditValue(null, svc, PositionEnum.None));
            // A ServiceContainer with nothing registered offers no IWindowsFormsEditorService, so
            // the editor hands back the value it was given (Top) unchanged.
            Assert.Equal(PositionEnum.Top, editor.EditValue(null, new System.ComponentModel.Design.ServiceContainer(), PositionEnum.Top));
        }
    }
}
