/*
 * Wraps one labeleditor in a TabPage with a fill panel, two scroll bars and two disabled rulers
 * along the top and the left. Scrolling moves the label and the matching ruler back from fixed
 * start positions by the bar value. Zoom and Reduce step a factor between 1 and 5, resizing the
 * label and passing the factor to both rulers and the label. Width and Height read and write the
 * label's own size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ClassLibrary;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace VELLAVO.Class
{
    public class MyTabPage
    {
        #region 定义变量
        private Rectangle rect;
        private string filename = "";
        private labeleditor label = null;
        private Panel pnl = null;
        private VScrollBar vsb = null;
        private HScrollBar hsb = null;
        private TabPage pagetab = null;
        private RuleAndGrid hRule = null;
        private RuleAndGrid fRule = null;
        /// <summary>
        /// Current zoom factor, kept between 1 and 5 by Zoom and Reduce.
        /// </summary>
        private int coefficient = 1;

        public string FileName { get { return filename; } set { filename = value; } }
        public Rectangle Rect { get { return rect; } set { rect = value; } }
        /// <summary>
        /// Width and Height go straight to the label editor; they do not include the rulers or
        /// margins.
        /// </summary>
        public int Width { get { return label.Width; } set { label.Width = value; } }
        public int Height { get { return label.Height; } set { label.Height = value; } }
        public int LabelIndex { get { return label.LabelItems.LabelIndex; } }
        public int  labelmodeIndex{ get { return label.LabelItems.LabelmodeIndex; } }
        public  labeleditor Label { get { return label; } }
        public TabPage Pagetab { get { return pagetab; } }
        #endregion
        public MyTabPage(LabelVersion ver,int labelindex, string caption, int Labelmode )
        {
            label = new labeleditor();
            label.LabelItems.LabelIndex = labelindex;
            label.LabelItems.LVersion = (int)ver;
            label.LabelItems.LabelmodeIndex = Labelmode;
            // The label number is the time to the millisecond and names the background file in the
            // temp folder.
            label.LabelNo = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            label.BackGroundFile = Application.StartupPath + @"\temp\" + label.LabelNo + "_bg32.bmp";

            pagetab = new TabPage(caption);
            pagetab.Text = caption;

            pagetab.BorderStyle = BorderStyle.None;
            pagetab.AutoScroll = false;
            pnl= new Panel();
            pnl.BorderStyle = BorderStyle.None;
            pnl.Dock = DockStyle.Fill;
            pnl.AutoScroll = false;
            pagetab.Controls.Add(pnl);
            vsb = new VScrollBar();
            pagetab.Controls.Add(vsb);
            vsb.Scroll += new ScrollEventHandler(vsb_Scroll);
            vsb.KeyDown+=new KeyEventHandler (vsb_KeyDown);
            // The bars run from 0 to these maximums; the scroll handlers subtract the bar value
            // from the start positions.
            vsb.Maximum = 800;
            vsb.Dock = DockStyle.Right;
            hsb = new HScrollBar();
            pagetab.Controls.Add(hsb);
            hsb.Scroll += new ScrollEventHandler(hsb_Scroll);
            hsb.KeyDown += new KeyEventHandler(hsb_KeyDown);
            hsb.Maximum = 600;
            hsb.Dock = DockStyle.Bottom;

            // The top ruler starts at x 40, the left ruler at y 40 and the label at 60, 60;
            // hsb_Scroll and vsb_Scroll count from these same numbers, so change them together.
            hRule = new RuleAndGrid();
            hRule.Left = 40;
            hRule.Top = 0;
            hRule.RulerHeight = 50;
            hRule.RulerWidth = 800;
            hRule.Unit = RuleAndGrid.scaletype.pixel;
            pnl.Controls.Add(hRule);
            // With Enabled false the ruler takes no mouse or keyboard input.
            hRule.Enabled = false;
            fRule = new RuleAndGrid();
            fRule.Left = 0;
            fRule.Top = 40;
            fRule.RulerWidth = 50;
            fRule.RulerHeight = 600;
            fRule.Unit = RuleAndGrid.scaletype.pixel;
            pnl.Controls.Add(fRule);
            fRule.Enabled = false;
            label.setRule(hRule, fRule);

            label.BorderStyle = BorderStyle.FixedSingle;
            label.Top = 60;
            label.Left =60;
            
            pnl.Controls.Add(label);
        }

        void hsb_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        void hsb_Scroll(object sender, ScrollEventArgs e)
        {
            // Places label and ruler at their start position less the bar's new value, so any
            // sequence of Scroll events ends in the right place; e.g. 30 shifts both left by 30.
            label.Left =60 - e.NewValue;
            hRule.Left =40 - e.NewValue;
           
        }

        void vsb_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        void vsb_Scroll(object sender, ScrollEventArgs e)
        {
            // The vertical counterpart: label and left ruler sit up by the same value so the
            // marks stay aligned.
	        label.Top =60 - e.NewValue;
            fRule.Top =40 - e.NewValue;

        }
        /// <summary>
        /// Grows the label from the old factor to the new one, so its size stays the original size
        /// times the factor the rulers are given.
        /// </summary>
        public void Zoom()
        {
            // For example, width 100 at factor 1 becomes 100 * 2 / 1 = 200 at factor 2, then 200 *
            // 3 / 2 = 300 at factor 3; at factor 5 further calls do nothing.
            if (coefficient < 5)
            {
                coefficient++;
                if (label != null && hRule != null && fRule != null)
                {
                    label.Width = label.Width * coefficient / (coefficient - 1);
                    label.Height = label.Height * coefficient / (coefficient - 1);
                }
                hRule.Coefficient = coefficient;
                fRule.Coefficient = coefficient;
                label.Coefficient = coefficient;
            }
        }
        /// <summary>
        /// For example, width 300 at factor 3 becomes 300 * 2 / 3 = 200 at factor 2; at factor 1
        /// nothing changes.
        /// </summary>
        public void Reduce()
        {
            // Shrinks from the factor to the one below it before decreasing it, undoing the
            // matching Zoom.
            if (coefficient > 1)
            {
                if (label != null && hRule != null && fRule != null)
                {
                    label.Width = label.Width * (coefficient - 1) / coefficient;
                    label.Height = label.Height * (coefficient - 1) / coefficient;
                }
                coefficient--;
                hRule.Coefficient = coefficient;
                fRule.Coefficient = coefficient;
                label.Coefficient = coefficient;
            }
        }

    }

}
