/*
 * TextBox whose border is drawn by hand, one side at a time. After the base window procedure
 * handles a paint or non-client paint message, the control draws a line along each of its four
 * edges. Sides whose flag is set in BorderPositionStyle use the border pen; the rest use a 1-pixel
 * pen in the background colour, which hides those edges. Changing the colour, width or side flags
 * invalidates the control so it repaints. In the Windows Forms designer, the side flags are picked
 * through BorderPositionTypeEditor, which drops down a PositionControl with four clickable edge
 * labels and returns the flags they mark.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace AutoIP
{
    /// <summary>
    /// 带自定义边框的TextBox
    /// </summary>
    public class WTextBox : TextBox
    {
        public WTextBox()
        {
            // Starts from a single-line native border, which the overdraw in WndProc then paints
            // over or hides side by side.
            this.BorderStyle = BorderStyle.FixedSingle;
        }
        #region   边框相关属性
        /// <summary>
        /// 边框颜色
        /// </summary>
        [Description("边框颜色")]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 边框宽度
        /// </summary>
        [Description("边框宽度")]
        public int BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
                this.Invalidate();
            }
        }

        private PositionEnum borderPositionStyle;

        /// <summary>
        /// The editor is bound by a name string in which '+' marks a nested type, so renaming or
        /// moving BorderPositionTypeEditor breaks this link without a compile error.
        /// </summary>
        [Editor("AutoIP.WTextBox+BorderPositionTypeEditor", typeof(UITypeEditor))]
        public PositionEnum BorderPositionStyle
        {
            get
            {
                return borderPositionStyle;
            }
            set
            {
                borderPositionStyle = value;
                this.Invalidate();
            }
        }
        private Color borderColor = Color.Black;
        private int borderWidth = 1;
        #endregion

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Even widths are lowered by one, so 2 becomes 1 and 4 becomes 3; the setter
            // invalidates, so the next paint uses the new width.
            if (BorderWidth % 2 == 0)
            {
                BorderWidth -= 1;
            }
            const int WM_PAINT = 0xF;
            const int WM_NCPAINT = 0x0085;
            if (m.Msg == WM_PAINT || m.Msg == WM_NCPAINT)
            {
                // Draws on top of what the base procedure has already painted, which is why
                // base.WndProc runs first.
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    Pen borderPen = new Pen(this.BorderColor, this.BorderWidth);
                    Pen bkPen = new Pen(this.BackColor, 1);

                    // Each side is tested with a bitwise AND, so any mix of flags can be drawn;
                    // unset sides get the background colour, which covers the native border line.
                    Pen pen = (borderPositionStyle & PositionEnum.Left) == PositionEnum.Left ? borderPen : bkPen;
                    // Coordinates end at Width-1 and Height-1, so the lines lie on the last pixel
                    // column or row inside the window.
                    g.DrawLine(pen, 0, 0, 0, this.Size.Height - 1);

                    pen = (borderPositionStyle & PositionEnum.Top) == PositionEnum.Top ? borderPen : bkPen;
                    g.DrawLine(pen, 0, 0, this.Size.Width - 1, 0);

                    pen = (borderPositionStyle & PositionEnum.Right) == PositionEnum.Right ? borderPen : bkPen;
                    g.DrawLine(pen, this.Size.Width - 1, 0, this.Size.Width - 1, this.Size.Height - 1);

                    pen = (borderPositionStyle & PositionEnum.Bottom) == PositionEnum.Bottom ? borderPen : bkPen;
                    g.DrawLine(pen, 0, this.Size.Height - 1, this.Size.Width - 1, this.Size.Height - 1);

                    // Both pens are created on every paint message and released here.
                    borderPen.Dispose();
                    bkPen.Dispose();

                }
            }
        }

        /// <summary>
        /// 用于选择TextBox的边框
        /// </summary>
        public class PositionControl : UserControl
        {
            /// <summary>
            /// Holds whatever object the designer passed in; after a click it becomes a
            /// PositionEnum rebuilt from the labels.
            /// </summary>
            private object postionValue;
            /// <summary>
            /// Gets the value of Position.
            /// </summary>
            /// <value>The selected values.</value>
            public object PostionValue
            {
                get
                {
                    return postionValue;
                }
            }

            private IWindowsFormsEditorService edSvc;

            /// <summary>
            /// A label whose BackColor equals this colour counts as a selected side;
            /// InitPositionEnum and SelectedBorder both rely on this test.
            /// </summary>
            private Color borderColor = Color.DimGray;

            /// <summary>
            /// Initializes a new instance of the <see cref="PositionControl"/>
            /// class.
            /// </summary>
            /// <param name="edSvc">The ED SVC.</param>
            /// <param name="value">The value.</param>
            public PositionControl(IWindowsFormsEditorService edSvc, object value)
            {
                InitializeComponent();

                this.edSvc = edSvc;
                postionValue = value;

                InitPositionEnum();
            }

            /// <summary>
            /// Initializes the edge labels.
            /// </summary>
            private void InitPositionEnum()
            {
                // A value that is not a PositionEnum leaves every label unselected.
                if (postionValue is PositionEnum)
                {
                    PositionEnum postion = (PositionEnum)postionValue;
                    if ((postion & PositionEnum.Top) == PositionEnum.Top)
                    {
                        labelTop.BackColor = borderColor;
                    }
                    if ((postion & PositionEnum.Bottom) == PositionEnum.Bottom)
                    {
                        labelBottom.BackColor = borderColor;
                    }
                    if ((postion & PositionEnum.Left) == PositionEnum.Left)
                    {
                        labelLeft.BackColor = borderColor;
                    }
                    if ((postion & PositionEnum.Right) == PositionEnum.Right)
                    {
                        labelRight.BackColor = borderColor;
                    }
                }
            }

            /// <summary>
            /// Handles the Click event of the edge labels.
            /// </summary>
            /// <param name="sender">The source of the event.</param>
            /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
            private void SelectedBorder(object sender, EventArgs e)
            {
                Label currentLabel = sender as Label;
                if (currentLabel != null)
                {
                    // Toggles the clicked label between the selected colour and Transparent.
                    currentLabel.BackColor = currentLabel.BackColor == borderColor ? Color.Transparent : borderColor;
                }

                // Rebuilds the whole flag value from all four labels, not only the clicked one;
                // for example, Left and Top highlighted give Left | Top.
                PositionEnum result = PositionEnum.None;
                if (labelLeft.BackColor == borderColor)
                {
                    result = PositionEnum.Left;
                }

                if (labelRight.BackColor == borderColor)
                {
                    result |= PositionEnum.Right;
                }

                if (labelTop.BackColor == borderColor)
                {
                    result |= PositionEnum.Top;
                }

                if (labelBottom.BackColor == borderColor)
                {
                    result |= PositionEnum.Bottom;
                }

                postionValue = result;
            }

            #region Component Designer generated code

            /// <summary>
            /// Required designer variable.
            /// </summary>
            private System.ComponentModel.IContainer components = null;

            private System.Windows.Forms.Label labelTop;
            private System.Windows.Forms.Label labelLeft;
            private System.Windows.Forms.Label labelRight;
            private System.Windows.Forms.Label labelBottom;

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.labelTop = new System.Windows.Forms.Label();
                this.labelLeft = new System.Windows.Forms.Label();
                this.labelRight = new System.Windows.Forms.Label();
                this.labelBottom = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // labelTop
                // 
                this.labelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.labelTop.Location = new System.Drawing.Point(20, 5);
                this.labelTop.Name = "labelTop";
                this.labelTop.Size = new System.Drawing.Size(160, 15);
                this.labelTop.TabIndex = 0;
                this.labelTop.Text = "Top";
                this.labelTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.labelTop.Click += new System.EventHandler(this.SelectedBorder);
                // 
                // labelLeft
                // 
                this.labelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.labelLeft.Location = new System.Drawing.Point(5, 20);
                this.labelLeft.Name = "labelLeft";
                this.labelLeft.Size = new System.Drawing.Size(15, 100);
                this.labelLeft.TabIndex = 1;
                this.labelLeft.Text = "Left";
                this.labelLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.labelLeft.Click += new System.EventHandler(this.SelectedBorder);
                // 
                // labelRight
                // 
                this.labelRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.labelRight.Location = new System.Drawing.Point(180, 20);
                this.labelRight.Name = "labelRight";
                this.labelRight.Size = new System.Drawing.Size(15, 100);
                this.labelRight.TabIndex = 2;
                this.labelRight.Text = "Right";
                this.labelRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.labelRight.Click += new System.EventHandler(this.SelectedBorder);
                // 
                // labelBottom
                // 
                this.labelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.labelBottom.Location = new System.Drawing.Point(20, 120);
                this.labelBottom.Name = "labelBottom";
                this.labelBottom.Size = new System.Drawing.Size(160, 15);
                this.labelBottom.TabIndex = 3;
                this.labelBottom.Text = "Bottom";
                this.labelBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.labelBottom.Click += new System.EventHandler(this.SelectedBorder);
                // 
                // PositionControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.Gainsboro;
                this.Controls.Add(this.labelBottom);
                this.Controls.Add(this.labelRight);
                this.Controls.Add(this.labelLeft);
                this.Controls.Add(this.labelTop);
                this.Name = "UserControl1";
                this.Size = new System.Drawing.Size(200, 140);
                this.ResumeLayout(false);
            }
            #endregion
        }

        /// <summary>
        /// 为边框样式属性绑定UITypeEditor
        /// </summary>
        public class BorderPositionTypeEditor : UITypeEditor
        {
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // When no editor service is available, the value is returned unchanged.
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (edSvc == null)
                {
                    return value;
                }

                PositionControl positionControl = new PositionControl(edSvc, value);
                // Blocks until the drop-down closes, so PostionValue read afterwards reflects
                // every click made while it was open.
                edSvc.DropDownControl(positionControl);

                return positionControl.PostionValue;
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // DropDown makes the property grid show an arrow button that opens the
                // PositionControl below the property.
                return UITypeEditorEditStyle.DropDown;
            }
        }
    }
}
