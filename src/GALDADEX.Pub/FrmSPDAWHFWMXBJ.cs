using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 档案明细编辑（增加、修改）：放置传入的明细视图，确定时由它保存
    /// </summary>
    public class FrmSPDAWHFWMXBJ : Form
    {
        private Panel pMain;
        private Panel pBottom;
        private Button btnOk;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        private SPDAWHYCDX iYcdx;
        private string isCopyId = "";
        //是否类别视图
        private bool ibTypeView = false;

        public FrmSPDAWHFWMXBJ(SPDAWHYCDX vYcdx, string vsCopyId)
        {
            InitializeComponent();
            iYcdx = vYcdx;
            isCopyId = vsCopyId;
            this.ClientSize = new Size(Math.Max(iYcdx.Width, 300), iYcdx.Height + pBottom.Height);
            iYcdx.Dock = DockStyle.Fill;
            pMain.Controls.Add(iYcdx);
        }

        /// <summary>
        /// 类别视图
        /// </summary>
        public void SetTypeView()
        {
            ibTypeView = true;
        }

        private string GetKindName()
        {
            return ibTypeView ? "类别" : "档案";
        }

        /// <summary>
        /// 增加
        /// </summary>
        public bool AddData(string vsId, string vsParentId, string vsParentText, int viLen)
        {
            this.Text = "增加" + GetKindName() + "〖" + vsParentText + "〗";
            return iYcdx.AddData(vsId, vsParentId, vsParentText, viLen, isCopyId);
        }

        /// <summary>
        /// 修改
        /// </summary>
        public bool ModiData(string vsId, string vsParentId, string vsParentText)
        {
            this.Text = "修改" + GetKindName() + "〖" + vsParentText + "〗";
            return iYcdx.ModiData(vsId, vsParentId, vsParentText);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (iYcdx.SaveData()) this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("保存失败！", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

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
            this.pMain = new Panel();
            this.pBottom = new Panel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pMain
            // 
            this.pMain.Dock = DockStyle.Fill;
            this.pMain.Name = "pMain";
            this.pMain.TabIndex = 0;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnOk);
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new Size(300, 40);
            this.pBottom.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOk.Location = new Point(134, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(70, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(214, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FrmSPDAWHFWMXBJ
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 240);
            this.Controls.Add(this.pMain);
            this.Controls.Add(this.pBottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmSPDAWHFWMXBJ";
            this.Text = "档案";
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
