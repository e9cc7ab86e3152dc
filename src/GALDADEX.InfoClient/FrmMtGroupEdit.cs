using System;
using System.Drawing;
using System.Windows.Forms;
using GALDADEX.Pub;

namespace GALDADEX.InfoClient
{
    /// <summary>
    /// 组维护：组名与成员（用FrmOptCzy选择），用SaveInfo保存
    /// </summary>
    public class FrmMtGroupEdit : Form
    {
        private GALDADEXServer.dsInfo dsInfo1;
        private GALDADEXServer.dsInfo.ReaderGroupMenDataTable dtMembers = new GALDADEXServer.dsInfo.ReaderGroupMenDataTable();
        private Label label1;
        private TextBox txtGroupName;
        private Label label2;
        private Label lbMembers;
        private Button btnMembers;
        private Button btnSave;
        private Button btnCancel;

        public FrmMtGroupEdit()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 装入要维护的组：新组时vdsInfo中的成员作为初始成员
        /// </summary>
        public bool InitialData(GALDADEXServer.dsInfo vdsInfo, bool vbNew)
        {
            dsInfo1 = vdsInfo;
            foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in vdsInfo.ReaderGroupMen.Rows)
            {
                this.AddMember(dtMembers, "", r.OperatorId, r.OperatorName);
            }
            if (vbNew)
            {
                vdsInfo.ReaderGroupMen.Clear();
                GALDADEXServer.dsInfo.ReaderGroupRow g = vdsInfo.ReaderGroup.NewReaderGroupRow();
                g.GroupId = "New";
                g.GroupName = "";
                g.OperatorId = AppTools.OperatorId;
                g.DSort = 20;
                vdsInfo.ReaderGroup.AddReaderGroupRow(g);
            }
            else if (vdsInfo.ReaderGroup.Count < 1)
            {
                AppTools.ShowMessage("没有选择要修改的组！");
                return false;
            }
            txtGroupName.Text = vdsInfo.ReaderGroup[0].GroupName.Trim();
            this.ShowMembers();
            return true;
        }

        private void AddMember(GALDADEXServer.dsInfo.ReaderGroupMenDataTable vdt, string vsGroupId, string vsOperatorId, string vsOperatorName)
        {
            GALDADEXServer.dsInfo.ReaderGroupMenRow r = vdt.NewReaderGroupMenRow();
            r.GroupId = vsGroupId;
            r.OperatorId = vsOperatorId;
            r.OperatorName = vsOperatorName.Trim();
            vdt.AddReaderGroupMenRow(r);
        }

        private void ShowMembers()
        {
            string sMember = "";
            foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in dtMembers.Rows)
            {
                sMember += ";" + r.OperatorName;
            }
            this.lbMembers.Text = sMember.Length < 1 ? "" : sMember.Substring(1);
        }

        private void btnMembers_Click(object sender, EventArgs e)
        {
            FrmOptCzy foc = new FrmOptCzy();
            foc.Text = "选择组成员";
            foc.xzSxz = false;
            foc.InitialData();
            GALDADEXServer.dsInfo dti = new GALDADEXServer.dsInfo();
            dti.ReaderGroupMen.Merge(dtMembers);
            foc.InitialData(dti);
            if (foc.ShowDialog() == DialogResult.OK)
            {
                dtMembers.Clear();
                foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in foc.GetSelected().Rows)
                {
                    this.AddMember(dtMembers, "", r.OperatorId, r.OperatorName);
                }
                this.ShowMembers();
            }
            foc.Dispose();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (txtGroupName.Text.Trim() == "")
            {
                AppTools.ShowMessage("组名不能为空！");
                return;
            }
            GALDADEXServer.dsInfo.ReaderGroupRow g = dsInfo1.ReaderGroup[0];
            g.GroupName = txtGroupName.Text.Trim();
            // 去掉的成员标记为“删除”，新选的成员增加
            foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in dsInfo1.ReaderGroupMen.Rows)
            {
                if (dtMembers.Select(" OperatorId = '" + r.OperatorId.Replace("'", "''") + "' ").Length < 1) r.OperatorId = "删除";
            }
            foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in dtMembers.Rows)
            {
                if (dsInfo1.ReaderGroupMen.Select(" OperatorId = '" + r.OperatorId.Replace("'", "''") + "' ").Length < 1)
                    this.AddMember(dsInfo1.ReaderGroupMen, g.GroupId, r.OperatorId, r.OperatorName);
            }
            ServerClient client = new ServerClient();
            string err = client.SaveInfo(dsInfo1);
            if (err != "")
            {
                AppTools.ShowMessage(err);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtGroupName = new TextBox();
            this.label2 = new Label();
            this.lbMembers = new Label();
            this.btnMembers = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 12);
            this.label1.Text = "组名";
            this.txtGroupName.Location = new Point(56, 8);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new Size(200, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 42);
            this.label2.Text = "成员";
            this.lbMembers.AutoEllipsis = true;
            this.lbMembers.BackColor = Color.White;
            this.lbMembers.BorderStyle = BorderStyle.FixedSingle;
            this.lbMembers.Location = new Point(56, 38);
            this.lbMembers.Name = "lbMembers";
            this.lbMembers.Size = new Size(260, 60);
            this.btnMembers.FlatStyle = FlatStyle.Flat;
            this.btnMembers.Location = new Point(56, 106);
            this.btnMembers.Name = "btnMembers";
            this.btnMembers.Size = new Size(75, 25);
            this.btnMembers.Text = "选择成员";
            this.btnMembers.Click += new EventHandler(this.btnMembers_Click);
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Location = new Point(160, 106);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 25);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(241, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 140);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbMembers);
            this.Controls.Add(this.btnMembers);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMtGroupEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "组维护";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
