namespace GALDADEX.InfoClient
{
    partial class FrmClient
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtInfo = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbMenbers = new System.Windows.Forms.Label();
            this.pMtGroup = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lvFile = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnFile = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnInfoHis = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.bgwReadInfo = new System.ComponentModel.BackgroundWorker();
            this.cmsGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tmModify = new System.Windows.Forms.ToolStripMenuItem();
            this.tmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.dsInfo1 = new GALDADEX.InfoClient.GALDADEXServer.dsInfo();
            this.dsInfoGroup = new GALDADEX.InfoClient.GALDADEXServer.dsInfo();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pMtGroup)).BeginInit();
            this.panel2.SuspendLayout();
            this.cmsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsInfo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsInfoGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtInfo);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.lvFile);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(474, 548);
            this.splitContainer1.SplitterDistance = 338;
            this.splitContainer1.TabIndex = 0;
            // 
            // txtInfo
            // 
            this.txtInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInfo.Location = new System.Drawing.Point(0, 29);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new System.Drawing.Size(474, 71);
            this.txtInfo.TabIndex = 1;
            this.txtInfo.Text = "";
            this.txtInfo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtInfo_KeyUp);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbMenbers);
            this.panel1.Controls.Add(this.pMtGroup);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(474, 29);
            this.panel1.TabIndex = 0;
            // 
            // lbMenbers
            // 
            this.lbMenbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMenbers.AutoEllipsis = true;
            this.lbMenbers.BackColor = System.Drawing.Color.White;
            this.lbMenbers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbMenbers.Location = new System.Drawing.Point(49, 3);
            this.lbMenbers.Name = "lbMenbers";
            this.lbMenbers.Size = new System.Drawing.Size(398, 21);
            this.lbMenbers.TabIndex = 5;
            this.lbMenbers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMenbers.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbMenbers_MouseClick);
            // 
            // pMtGroup
            // 
            this.pMtGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pMtGroup.Image = global::GALDADEX.InfoClient.Properties.Resources.小图标_维护_缺省_;
            this.pMtGroup.Location = new System.Drawing.Point(452, 3);
            this.pMtGroup.Name = "pMtGroup";
            this.pMtGroup.Size = new System.Drawing.Size(21, 21);
            this.pMtGroup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pMtGroup.TabIndex = 3;
            this.pMtGroup.TabStop = false;
            this.pMtGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pMtGroup_MouseClick);
            this.pMtGroup.ContextMenuStrip = this.cmsGroup;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "收信人";
            // 
            // lvFile
            // 
            this.lvFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFile.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lvFile.Location = new System.Drawing.Point(0, 100);
            this.lvFile.Name = "lvFile";
            this.lvFile.Size = new System.Drawing.Size(474, 76);
            this.lvFile.TabIndex = 3;
            this.lvFile.UseCompatibleStateImageBehavior = false;
            this.lvFile.View = System.Windows.Forms.View.SmallIcon;
            this.lvFile.Visible = false;
            this.lvFile.DoubleClick += new System.EventHandler(this.lvFile_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "附件";
            this.columnHeader1.Width = 450;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnFile);
            this.panel2.Controls.Add(this.btnSend);
            this.panel2.Controls.Add(this.btnInfoHis);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 176);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(474, 30);
            this.panel2.TabIndex = 2;
            // 
            // btnFile
            // 
            this.btnFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFile.Location = new System.Drawing.Point(115, 3);
            this.btnFile.Margin = new System.Windows.Forms.Padding(0);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(75, 25);
            this.btnFile.TabIndex = 8;
            this.btnFile.Text = "添加附件";
            this.btnFile.UseVisualStyleBackColor = true;
            this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSend.Location = new System.Drawing.Point(193, 3);
            this.btnSend.Margin = new System.Windows.Forms.Padding(0);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 25);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "发送信息";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnInfoHis
            // 
            this.btnInfoHis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfoHis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoHis.Location = new System.Drawing.Point(271, 3);
            this.btnInfoHis.Margin = new System.Windows.Forms.Padding(0);
            this.btnInfoHis.Name = "btnInfoHis";
            this.btnInfoHis.Size = new System.Drawing.Size(75, 25);
            this.btnInfoHis.TabIndex = 0;
            this.btnInfoHis.Text = "历史消息";
            this.btnInfoHis.UseVisualStyleBackColor = true;
            this.btnInfoHis.Click += new System.EventHandler(this.btnInfoHis_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // bgwReadInfo
            // 
            this.bgwReadInfo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwReadInfo_DoWork);
            // 
            // cmsGroup
            // 
            this.cmsGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmAdd,
            this.tmModify,
            this.tmDelete,
            this.toolStripMenuItem1,
            this.tmCopy,
            this.tmPaste});
            this.cmsGroup.Name = "cmsGroup";
            this.cmsGroup.Size = new System.Drawing.Size(107, 120);
            // 
            // tmAdd
            // 
            this.tmAdd.Name = "tmAdd";
            this.tmAdd.Size = new System.Drawing.Size(106, 22);
            this.tmAdd.Text = "增加组";
            this.tmAdd.Click += new System.EventHandler(this.tmAdd_Click);
            // 
            // tmModify
            // 
            this.tmModify.Name = "tmModify";
            this.tmModify.Size = new System.Drawing.Size(106, 22);
            this.tmModify.Text = "修改组";
            this.tmModify.Click += new System.EventHandler(this.tmModify_Click);
            // 
            // tmDelete
            // 
            this.tmDelete.Name = "tmDelete";
            this.tmDelete.Size = new System.Drawing.Size(106, 22);
            this.tmDelete.Text = "删除组";
            this.tmDelete.Click += new System.EventHandler(this.tmDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(103, 6);
            // 
            // tmCopy
            // 
            this.tmCopy.Name = "tmCopy";
            this.tmCopy.Size = new System.Drawing.Size(106, 22);
            this.tmCopy.Text = "复制组";
            this.tmCopy.Click += new System.EventHandler(this.tmCopy_Click);
            // 
            // tmPaste
            // 
            this.tmPaste.Name = "tmPaste";
            this.tmPaste.Size = new System.Drawing.Size(106, 22);
            this.tmPaste.Text = "粘贴组";
            this.tmPaste.Click += new System.EventHandler(this.tmPaste_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Multiselect = true;
            // 
            // dsInfo1
            // 
            this.dsInfo1.DataSetName = "dsInfo";
            this.dsInfo1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dsInfoGroup
            // 
            this.dsInfoGroup.DataSetName = "dsInfo";
            this.dsInfoGroup.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // FrmClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 548);
            this.Controls.Add(this.splitContainer1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmClient";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "内部信息交流平台";
            this.Load += new System.EventHandler(this.FrmClient_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmClient_KeyDown);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pMtGroup)).EndInit();
            this.panel2.ResumeLayout(false);
            this.cmsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsInfo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsInfoGroup)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.RichTextBox txtInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.BackgroundWorker bgwReadInfo;
        private GALDADEX.InfoClient.GALDADEXServer.dsInfo dsInfo1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pMtGroup;
        private System.Windows.Forms.Button btnInfoHis;
        private System.Windows.Forms.Label lbMenbers;
        private System.Windows.Forms.ContextMenuStrip cmsGroup;
        private System.Windows.Forms.ToolStripMenuItem tmAdd;
        private System.Windows.Forms.ToolStripMenuItem tmModify;
        private System.Windows.Forms.ToolStripMenuItem tmDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tmCopy;
        private System.Windows.Forms.ToolStripMenuItem tmPaste;
        private GALDADEX.InfoClient.GALDADEXServer.dsInfo dsInfoGroup;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ListView lvFile;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button btnFile;
    }
}
