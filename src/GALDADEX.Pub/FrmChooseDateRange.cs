using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 选择日期范围
    /// </summary>
    public class FrmChooseDateRange : Form
    {
        private Label lbStart;
        private Label lbEnd;
        private KzDateTimePicker dtpStart;
        private KzDateTimePicker dtpEnd;
        private Button btnOk;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public FrmChooseDateRange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取得选择的起止日期
        /// </summary>
        public void GetChooseDate(ref DateTime vdtStart, ref DateTime vdtEnd)
        {
            vdtStart = dtpStart.Value.Date;
            vdtEnd = dtpEnd.Value.Date;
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
            this.lbStart = new Label();
            this.lbEnd = new Label();
            this.dtpStart = new KzDateTimePicker();
            this.dtpEnd = new KzDateTimePicker();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lbStart
            // 
            this.lbStart.AutoSize = true;
            this.lbStart.Location = new Point(20, 24);
            this.lbStart.Name = "lbStart";
            this.lbStart.Text = "开始日期";
            // 
            // dtpStart
            // 
            this.dtpStart.Location = new Point(90, 20);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new Size(110, 21);
            this.dtpStart.TabIndex = 0;
            // 
            // lbEnd
            // 
            this.lbEnd.AutoSize = true;
            this.lbEnd.Location = new Point(20, 58);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.Text = "结束日期";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Location = new Point(90, 54);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new Size(110, 21);
            this.dtpEnd.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(40, 94);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(70, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(130, 94);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // FrmChooseDateRange
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(240, 136);
            this.Controls.Add(this.lbStart);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.lbEnd);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmChooseDateRange";
            this.Text = "选择日期范围";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
