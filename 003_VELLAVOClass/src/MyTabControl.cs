/*
 * Shows label-editing pages as owner-drawn tabs, each with a close box, and keeps a list of
 * MyTabPage wrappers whose positions match the TabPages indexes. Add and the Load methods create a
 * wrapper, add its TabPage and select it. Closing a tab removes the wrapper at the same index, and
 * key presses go to the editor of the page found by SelectedIndex, so both lists must change
 * together. OnMouseMove records the hovered tab and whether the pointer is over its close box, and
 * OnDrawItem reads those fields to highlight them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ClassLibrary;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using VELLAVO.Class.SharpZipLib;
using VELLAVO.Class;

namespace VELLAVO.Class
{
    public class MyTabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// Side of the square close box in pixels; OnDrawItem and OnMouseDown both place it
        /// CLOSE_SIZE + 3 in from the tab's right edge.
        /// </summary>
        private const int CLOSE_SIZE = 15;
        private Rectangle imagerect;
        private Rectangle myTabRect;
        private List<MyTabPage> pages = new List<MyTabPage>();
        private FileZip zip1 = new FileZip();
        private EditorItem item = new EditorItem();
        private Bitmap image = ClassLibrary.Class.ImagesResource.cancel16b;
        /// <summary>
        /// Hover state is written by OnMouseMove and read by OnDrawItem; the old copies let a move
        /// repaint only when something changed.
        /// </summary>
        private bool isCheckCloseImage = false;
        private bool oldisCheckCloseImage = false;
        private Point CurPoint = new Point(0, 0);
        /// <summary>
        /// Index of the tab under the pointer, or -1 when there is none, for example after the
        /// pointer leaves.
        /// </summary>
        private int selectpage = -1;
        private int oldselectpage = -1;
        private int PageWidth = 0;
        /// <summary>
        /// Caption suffixes for label indexes 0 to 7; Add and the Load methods append them after
        /// the one-based number.
        /// </summary>
        public string[] arrCap = { "(D0[64])", "(D1[128])", "(A0[1])", "(A1[2])", "(B0[4])", "(B1[8])", "(C0[16])", "(C1[32])" };
        public MyTabControl()
        {
            DrawItem += new DrawItemEventHandler(OnDrawItem);
            // OwnerDrawFixed makes the control raise DrawItem for each tab and gives all tabs the
            // same size.
            DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            //一定要声明响应事件，否则关闭按钮无动作 
            MouseDown += new MouseEventHandler(OnMouseDown);
            MouseMove += new MouseEventHandler(OnMouseMove);
            MouseLeave += new EventHandler(OnMouseLeave);
            LEDDrawerProvider.Initialize();
            UpdateStyles();
        }

        /// <summary>
        /// Clearing the hover and repainting removes the highlight once the pointer leaves the
        /// control.
        /// </summary>
        private void OnMouseLeave(object sender, EventArgs e)
        {
            selectpage = -1;
            this.Invalidate();
        }
        /// <summary>
        /// Hit-tests each page's Rect, recorded when the page was added, with strict bounds so a
        /// point on an edge misses; PageWidth ends as the width of the last page examined.
        /// </summary>
        private void getselectpage(int x, int y)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                PageWidth = pages[i].Rect.Width;
                if (x > pages[i].Rect.Left && x < pages[i].Rect.Right && y > pages[i].Rect.Top && y < pages[i].Rect.Bottom)
                {
                    selectpage = i;
                    return;
                }
            }
            selectpage = -1;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Nothing is tracked while no tab is selected.
            if (this.SelectedIndex == -1) return;

            int Xpos = e.X;
            int yPos = e.Y;
            CurPoint.X = e.X;
            CurPoint.Y = e.Y;
            oldselectpage = selectpage;
            getselectpage(Xpos, yPos);
            // Turns X into an offset inside the hovered tab, relying on equal tab widths: with
            // 50-pixel tabs, x 140 on tab 2 gives 140 - 100 = 40, which lies in the 33 to 46 band
            // the close test accepts.
            Xpos = Xpos - PageWidth * selectpage;
            oldisCheckCloseImage = isCheckCloseImage;
            isCheckCloseImage = Xpos > 32 && Xpos < 47 && yPos > 3 && yPos < 18;
            // Repaints only when the hovered tab or the close-box state changed, not on every
            // move.
            if (oldselectpage != selectpage || oldisCheckCloseImage != isCheckCloseImage) this.Invalidate();
           
        }

        void OnMouseDown(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                int Xpos = e.X;
                int yPos = e.Y;
                CurPoint.X = e.X;
                CurPoint.Y = e.Y;
                
                // Each tab's close box is where OnDrawItem draws it (18 in from the tab's right end,
                // y 3); a hit closes the tab it belongs to.
                int n = TabCount;
                bool blnCheckCloseImage = false;
                // Counts down from the last tab and stops at the first hit, leaving n at that
                // tab's index; with no hit n ends at -1 and nothing is removed. For example, a tab
                // whose right edge is 120 has its box from 102 to 117, so a click at x 110, y 10
                // hits it.
                while (!blnCheckCloseImage && --n >= 0)
                {
                    Rectangle box = new Rectangle(GetTabRect(n).Right - (CLOSE_SIZE + 3), 3, CLOSE_SIZE, CLOSE_SIZE);
                    blnCheckCloseImage = Xpos > box.X && Xpos < box.Right && yPos > box.Y && yPos < box.Bottom;
                }
                
                if (blnCheckCloseImage)
                {
                    // The page entry is removed at the same index as the tab, keeping pages and
                    // TabPages aligned; disposing the page disposes its controls too.
                    TabPage tab = TabPages[n];
                    pages.RemoveAt(n);
                    TabPages.Remove(tab);
                    tab.Dispose();
                }
            }
        }
        #region keydown keyup doubleclick
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // IndexOf returns null for SelectedIndex -1, so keys are ignored when no tab is
            // selected; otherwise they reach the selected page's editor after the base handling.
            MyTabPage page = this.IndexOf(this.SelectedIndex);
            if (page != null)
            {
                page.Label.LabelKeyDown(e);
            }
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            MyTabPage page = this.IndexOf(this.SelectedIndex);
            if (page != null) {
                page.Label.LabelKeyUp(e);
            }
         }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
        }
        #endregion
        public List<MyTabPage> Pages { get { return pages; } }
        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // myTabRect starts as the tab's bounds and is later reshaped into the close box
                // for this same tab.
                myTabRect = this.GetTabRect(e.Index);
                //重绘背景和文字 
                #region 绘制tab背景
                if (e.State == DrawItemState.Selected)
                {
                    Color crTab = Color.FromArgb(128, Color.DodgerBlue);
                    using (Brush br = new SolidBrush(crTab))
                    {
                        e.Graphics.FillRectangle(br, myTabRect);
                    }
                }
                // The hovered tab gets an outline and a half-transparent light wash, drawn over
                // any selected fill.
                if (selectpage == e.Index)
                {
                    Color crTab;
                    using (Pen pen1 = new Pen(Color.YellowGreen, 1))
                    {
                        e.Graphics.DrawRectangle(pen1, myTabRect);
                    }
                    crTab = Color.FromArgb(128, Color.WhiteSmoke);
                    using (Brush br = new SolidBrush(crTab))
                    {
                        e.Graphics.FillRectangle(br, myTabRect);
                    }
                }
                #endregion
                e.Graphics.DrawString(this.TabPages[e.Index].Text, this.Font,
                   SystemBrushes.ControlText, myTabRect.X  + 2, myTabRect.Y + 2);
                #region 绘制关闭快
                //绘制关闭快
                using (Pen closePen = new Pen(Color.FromArgb(15, Color.Gray)))
                {
                    // Moves the rectangle to the close box, 18 in from the right edge and 2 down
                    // from the tab's top, then makes it 15 by 15; a tab from x 0 to 80 gives a box
                    // at x 62.
                    myTabRect.Offset(myTabRect.Width - (CLOSE_SIZE + 3), 2);
                    myTabRect.Width = CLOSE_SIZE;
                    myTabRect.Height = CLOSE_SIZE;
                    e.Graphics.DrawRectangle(closePen, myTabRect);
                }
                //填充背景
                using (Brush brush = new SolidBrush(Color.White))
                {
                    e.Graphics.FillRectangle(brush, myTabRect);
                }
                using (Pen p = new Pen(Color.Black, 1))
                {
                    // The shared image is copied for drawing and the copy is disposed, leaving the
                    // field's bitmap untouched.
                    Bitmap img = new Bitmap(image);
                    // OnMouseDown finds the close box at the same place; Y is fixed at 3 rather
                    // than taken from the tab rectangle.
                    imagerect = new Rectangle(myTabRect.X, 3, CLOSE_SIZE, CLOSE_SIZE);
                    e.Graphics.DrawImage(img, imagerect);
                    img.Dispose();
                    Pen pen = new Pen(Color.FromName("Gray"), 1);
                    // The box gets a thicker yellow border only when the pointer is over this
                    // tab's close box.
                    if (isCheckCloseImage && selectpage== e.Index) { pen.Dispose(); pen = new Pen(Color.Yellow, 2); }
                    e.Graphics.DrawRectangle(pen, imagerect);
                    pen.Dispose();

                }

                #endregion
            }
            catch (Exception fail)
            {

            }
        }
        #region 增加page
        /// <summary>
        /// A labelindex below 8 gets a suffix, so 2 gives the caption "3(A0[1])  "; 8 or more gives
        /// just the number, so 9 gives "10". Width and height go to the page's label editor.
        /// </summary>
        public MyTabPage Add(LabelVersion ver,int labelindex, int width, int height,int labelmode=0)
        {
            MyTabPage item;
            if (labelindex < 8)
            {
                item = new MyTabPage(ver,labelindex, (labelindex +1).ToString() + arrCap[labelindex] + "  ",labelmode);
            }
            else
            {
                item = new MyTabPage(ver, labelindex,(labelindex + 1).ToString(), labelmode);
            }
            item.Width = width;
            item.Height = height;
            // The wrapper is appended as its TabPage is added, so both lists keep the same index.
            pages.Add(item);
            this.Controls.Add(item.Pagetab);
            // Controls.Count - 1 is the index of the tab just added; this rectangle is stored once
            // and is what getselectpage hit-tests later.
            item.Rect=GetTabRect(Controls.Count-1);
            this.SelectTab(item.Pagetab);

            return item;
        }
        #endregion
        #region 通过index序号得到类
        /// <summary>
        /// Out-of-range indexes, including -1, give null rather than throwing.
        /// </summary>
        public MyTabPage IndexOf(int index)
        {
            if (index < 0 || index >= pages.Count)
            {
                return null;
            }
            else
            {
                return pages[index];
            }
        }
        #endregion
        #region 通过标签文件，生成tab页面（用于加载文件）
        public MyTabPage LoadToFileTxt(string filename)
        {
            // The page is created with index 0 and a placeholder caption; the real index is known
            // only after the file loads, which is why the caption is set again below.
            MyTabPage item = this.Add(LabelVersion.lvM3Label,0, 0, 0,0);           
            item.FileName = filename;
            item.Label.Clear();
            item.Label.LoadToFile(filename, LoadDataOption.loNULL);
            // InitLabel is called once the file's content is in the editor.
            item.Label.InitLabel();
            if (item.Label.LabelItems.LabelIndex < 8)
            {
                item.Pagetab.Text = (item.Label.LabelItems.LabelIndex + 1).ToString() + arrCap[item.Label.LabelItems.LabelIndex] + "   ";
            }
            else
            { 
                item.Pagetab.Text = (item.Label.LabelItems.LabelIndex + 1).ToString() ;
            
            }

            return item;
        }
        #endregion
        #region 通过标签文件，生成tab页面（用于加载文件）
        public MyTabPage LoadToFileGz(string filename)
        {
            // UnZip reports success and leaves the extracted file's name in zip1.FileName, which
            // is then loaded as a plain label file; a failed unzip gives null and adds no tab.
            if (zip1.UnZip(filename))
                return LoadToFileTxt(zip1.FileName);
            else return null;
        }
        #endregion
        #region 通过标签文件，生成tab页面（用于加载文件）
        public MyTabPage LoadToFileSCR(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            // Files of 1024 bytes or less, or files that PrepareLabel rejects, give null without
            // adding a tab.
            if (fi.Length > 1024)
            {
                if (LabelFormatConvert.PrepareLabel(filename))
                {
                    MyTabPage item =this.Add(LabelVersion.lvM3Label, 0, 0, 0);
                    item.Label.Clear();
                    item.Label.Width = LabelFormatConvert.LabelWidth();
                    item.Label.Height = LabelFormatConvert.LabelHeight();
                    // The new label number, the current time to the millisecond, also names the
                    // background file below.
                    item.Label.LabelNo = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    StringBuilder sb = new StringBuilder(1024);
                    LabelFormatConvert.LabelBmpfile(sb);
                    item.Label.BackGroundFile = Application.StartupPath + @"\temp\" + item.Label.LabelNo + "_bg32.bmp";
                    FileInfo fi1 = new FileInfo(sb.ToString());
                    // The converter's background bitmap, whose path comes back in sb, is moved
                    // into temp under the label number; FileInfo.MoveTo throws if that file
                    // already exists.
                    fi1.MoveTo(item.Label.BackGroundFile);
                    for (int i = 0; i < LabelFormatConvert.LabelCount(); i++)
                    {
                        // Entries whose LabelIndexOf is 0 are skipped; the argument-free getters
                        // are called right after LabelIndexOf for the same i, and each kept entry
                        // gets number i + 1.
                        if (LabelFormatConvert.LabelIndexOf(i) != 0)
                            item.Label.AddScr(i + 1, LabelFormatConvert.LabelX(), LabelFormatConvert.LabelY(),
                                LabelFormatConvert.LabelW(), LabelFormatConvert.LabelH(),
                                LabelFormatConvert.LabelKind(), LabelFormatConvert.LabelMask(), LabelFormatConvert.LabelBlack_Print());
                    }
                    int f = LabelFormatConvert.KindOfLabel();
                    // The label index is the converter's kind less 6, so kind 8 gives index 2 and
                    // the caption "3(A0[1])   ".
                    item.Label.LabelItems.LabelIndex = f - 6;
                    item.Label.InitLabel();
                    if (item.Label.LabelItems.LabelIndex < 8)
                    {
                        item.Pagetab.Text = (item.Label.LabelItems.LabelIndex + 1).ToString() + arrCap[item.Label.LabelItems.LabelIndex] + "   ";
                    }
                    else
                    {
                        item.Pagetab.Text = (item.Label.LabelItems.LabelIndex + 1).ToString();

                    }
                    return item;
                }

            }
            return null;
        }
        #endregion
        #region 通过标签，导出标签文件
        public void SaveToFileTxt(MyTabPage e, string filename)
        {
            e.Label.SaveToFile(filename);
        }
        #endregion
        #region 通过标签，导出标签文件
        public void SaveToFileTbz(MyTabPage e, string filename)
        {
            
            // Every part is written under fixed names in the tbz folder, overwriting the previous
            // export, and then the whole folder is zipped into filename.
            e.Label.SaveToFile(Application.StartupPath + @"\tbz\0.tbl");
            e.Label.Package(Application.StartupPath + @"\tbz\0.lf");
            e.Label.PackageESL(Application.StartupPath + @"\tbz\0.lfesl");
            e.Label.PackageOLD(Application.StartupPath + @"\tbz\0.lf51");
            e.Label.PackageMap(Application.StartupPath + @"\tbz\0.lm");
            e.Label.PackageOLDMap(Application.StartupPath + @"\tbz\0.lm51");
            e.Label.Getmap(Application.StartupPath + @"\tbz\Preview.bmp");
            // Color data is added only for label mode 2.
            if (e.Label.LabelItems.LabelmodeIndex == 2)
            {
                e.Label.Package320X240ColorData(Application.StartupPath + @"\tbz\0.cr");
            }
            VELLAVO.Class.SharpZipLib.ZipClass.Zip(Application.StartupPath + @"\tbz\", filename, null);
            // 0.cr is removed after zipping so that a later export in another mode does not zip a
            // leftover copy along with the folder.
            System.IO.FileInfo fi = new System.IO.FileInfo (Application.StartupPath + @"\tbz\0.cr");
            if (fi.Exists ) fi.Delete();
            
        }
        #endregion
        #region 通过标签，导出标签文件
        /// <summary>
        /// Writes with the same SaveToFile call as SaveToFileTxt.
        /// </summary>
        public void SaveToFileGz(MyTabPage e, string filename)
        {
            e.Label.SaveToFile(filename);
        }
        /// <summary>
        /// Writes only the label package and its map, to the two given paths.
        /// </summary>
        public void Packagefile(MyTabPage e, string labelfilename,string mapfilename)
        {
            e.Label.Package(labelfilename);
            e.Label.PackageMap(mapfilename);
        }
        #endregion
    }

}
