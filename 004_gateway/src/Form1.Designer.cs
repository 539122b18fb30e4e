namespace gateway
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle idStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle netNameStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle workTypeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle noteStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle statusStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.dgvGateway = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorkType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Note = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btJobs = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btHide = new System.Windows.Forms.Button();
            this.cbStartShow = new System.Windows.Forms.CheckBox();
            this.btLabel = new System.Windows.Forms.Button();
            this.btPair = new System.Windows.Forms.Button();
            this.btUpdFw = new System.Windows.Forms.Button();
            this.plMenu = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGateway)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.plMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbLog
            // 
            this.tbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLog.Font = new System.Drawing.Font("細明體", 9.75F);
            this.tbLog.Location = new System.Drawing.Point(635, 0);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLog.Size = new System.Drawing.Size(371, 651);
            this.tbLog.TabIndex = 0;
            // 
            // dgvGateway
            // 
            this.dgvGateway.AllowUserToAddRows = false;
            this.dgvGateway.AllowUserToResizeColumns = false;
            this.dgvGateway.AllowUserToResizeRows = false;
            this.dgvGateway.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGateway.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvGateway.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGateway.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.NetName,
            this.WorkType,
            this.Note,
            this.Status});
            this.dgvGateway.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvGateway.Location = new System.Drawing.Point(0, 0);
            this.dgvGateway.MultiSelect = false;
            this.dgvGateway.Name = "dgvGateway";
            this.dgvGateway.ReadOnly = true;
            this.dgvGateway.RowHeadersVisible = false;
            this.dgvGateway.RowHeadersWidth = 51;
            rowsStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            rowsStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.dgvGateway.RowsDefaultCellStyle = rowsStyle;
            this.dgvGateway.RowTemplate.Height = 40;
            this.dgvGateway.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvGateway.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGateway.Size = new System.Drawing.Size(635, 651);
            this.dgvGateway.TabIndex = 5;
            // 
            // ID
            // 
            idStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            idStyle.Font = new System.Drawing.Font("細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            idStyle.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            idStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ID.DefaultCellStyle = idStyle;
            this.ID.FillWeight = 60F;
            this.ID.HeaderText = "編號";
            this.ID.MinimumWidth = 6;
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ID.Width = 60;
            // 
            // NetName
            // 
            netNameStyle.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            netNameStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NetName.DefaultCellStyle = netNameStyle;
            this.NetName.FillWeight = 120F;
            this.NetName.HeaderText = "網路名稱";
            this.NetName.MinimumWidth = 6;
            this.NetName.Name = "NetName";
            this.NetName.ReadOnly = true;
            this.NetName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.NetName.Width = 140;
            // 
            // WorkType
            // 
            workTypeStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            workTypeStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.WorkType.DefaultCellStyle = workTypeStyle;
            this.WorkType.HeaderText = "設備類型";
            this.WorkType.MinimumWidth = 6;
            this.WorkType.Name = "WorkType";
            this.WorkType.ReadOnly = true;
            this.WorkType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.WorkType.Width = 140;
            // 
            // Note
            // 
            noteStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            noteStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Note.DefaultCellStyle = noteStyle;
            this.Note.HeaderText = "備註";
            this.Note.MinimumWidth = 6;
            this.Note.Name = "Note";
            this.Note.ReadOnly = true;
            this.Note.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Note.Width = 160;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            statusStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            statusStyle.ForeColor = System.Drawing.Color.Purple;
            statusStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Status.DefaultCellStyle = statusStyle;
            this.Status.HeaderText = "狀態";
            this.Status.MinimumWidth = 6;
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // btJobs
            // 
            this.btJobs.Font = new System.Drawing.Font("新細明體", 12F);
            this.btJobs.Location = new System.Drawing.Point(10, 10);
            this.btJobs.Name = "btJobs";
            this.btJobs.Size = new System.Drawing.Size(130, 50);
            this.btJobs.TabIndex = 12;
            this.btJobs.Text = "查看傳送工作";
            this.btJobs.UseVisualStyleBackColor = true;
            this.btJobs.Click += new System.EventHandler(this.btJobs_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(169, 52);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(168, 24);
            this.openToolStripMenuItem.Text = "打開服務窗口";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(168, 24);
            this.exitToolStripMenuItem.Text = "關閉服務器";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // btHide
            // 
            this.btHide.Font = new System.Drawing.Font("新細明體", 12F);
            this.btHide.Location = new System.Drawing.Point(174, 9);
            this.btHide.Name = "btHide";
            this.btHide.Size = new System.Drawing.Size(86, 50);
            this.btHide.TabIndex = 14;
            this.btHide.Text = "收起";
            this.btHide.UseVisualStyleBackColor = true;
            this.btHide.Click += new System.EventHandler(this.btHide_Click);
            // 
            // cbStartShow
            // 
            this.cbStartShow.AutoSize = true;
            this.cbStartShow.Font = new System.Drawing.Font("細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cbStartShow.Location = new System.Drawing.Point(14, 13);
            this.cbStartShow.Name = "cbStartShow";
            this.cbStartShow.Size = new System.Drawing.Size(151, 24);
            this.cbStartShow.TabIndex = 15;
            this.cbStartShow.Text = "啟動時不顯示";
            this.cbStartShow.UseVisualStyleBackColor = true;
            this.cbStartShow.CheckedChanged += new System.EventHandler(this.cbStartShow_CheckedChanged);
            // 
            // btLabel
            // 
            this.btLabel.Font = new System.Drawing.Font("新細明體", 12F);
            this.btLabel.Location = new System.Drawing.Point(146, 10);
            this.btLabel.Name = "btLabel";
            this.btLabel.Size = new System.Drawing.Size(120, 50);
            this.btLabel.TabIndex = 16;
            this.btLabel.Text = "標簽列表";
            this.btLabel.UseVisualStyleBackColor = true;
            this.btLabel.Click += new System.EventHandler(this.btLabel_Click);
            // 
            // btPair
            // 
            this.btPair.Font = new System.Drawing.Font("新細明體", 12F);
            this.btPair.Location = new System.Drawing.Point(273, 9);
            this.btPair.Name = "btPair";
            this.btPair.Size = new System.Drawing.Size(120, 50);
            this.btPair.TabIndex = 25;
            this.btPair.Text = "配對標籤";
            this.btPair.UseVisualStyleBackColor = true;
            this.btPair.Click += new System.EventHandler(this.btPair_Click);
            // 
            // btUpdFw
            // 
            this.btUpdFw.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btUpdFw.Location = new System.Drawing.Point(399, 10);
            this.btUpdFw.Name = "btUpdFw";
            this.btUpdFw.Size = new System.Drawing.Size(120, 50);
            this.btUpdFw.TabIndex = 26;
            this.btUpdFw.Text = "軔件升級";
            this.btUpdFw.UseVisualStyleBackColor = true;
            this.btUpdFw.Click += new System.EventHandler(this.btUpdFw_Click);
            // 
            // plMenu
            // 
            this.plMenu.Controls.Add(this.panel2);
            this.plMenu.Controls.Add(this.panel1);
            this.plMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plMenu.Location = new System.Drawing.Point(0, 651);
            this.plMenu.Name = "plMenu";
            this.plMenu.Size = new System.Drawing.Size(1006, 70);
            this.plMenu.TabIndex = 27;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btHide);
            this.panel2.Controls.Add(this.cbStartShow);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(734, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(272, 70);
            this.panel2.TabIndex = 28;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btLabel);
            this.panel1.Controls.Add(this.btJobs);
            this.panel1.Controls.Add(this.btUpdFw);
            this.panel1.Controls.Add(this.btPair);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(532, 70);
            this.panel1.TabIndex = 28;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tbLog);
            this.panel3.Controls.Add(this.dgvGateway);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1006, 651);
            this.panel3.TabIndex = 28;
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(1006, 721);
            this.ControlBox = false;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.plMenu);
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "星河電子紙標籤服務器 v1.000a";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGateway)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.plMenu.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox tbLog;
        private System.Windows.Forms.DataGridView dgvGateway;
        private System.Windows.Forms.Button btJobs;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Button btHide;
        private System.Windows.Forms.CheckBox cbStartShow;
        private System.Windows.Forms.Button btLabel;
        private System.Windows.Forms.Button btPair;
        private System.Windows.Forms.Button btUpdFw;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn NetName;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorkType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Note;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.Panel plMenu;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
    }
}
