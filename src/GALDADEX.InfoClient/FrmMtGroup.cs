using System;
using System.Drawing;
using System.Windows.Forms;
using GALDADEX.Pub;

namespace GALDADEX.InfoClient
{
    /// <summary>
    /// 收信组维护：当前操作员的组（组名、成员），增加、修改、删除
    /// </summary>
    public class FrmMtGroup : Form
    {
        private GALDADEXServer.dsInfo dsInfo1;
        private DataGridView dvGroup;
        private Panel panel1;
        private Button btnAdd;
        private Button btnModify;
        private Button btnDelete;

        public FrmMtGroup()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.QueryGroup();
        }

        private void QueryGroup()
        {
            try
            {
                ServerClient client = new ServerClient();
                this.dsInfo1.ReaderGroupQuery.Clear();
                this.dsInfo1.ReaderGroupQuery.Merge(client.QueryGroupInfo().ReaderGroupQuery);
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("提取收信组失败！", ex);
            }
        }

        private string GetGroupId()
        {
            if (this.dvGroup.CurrentRow == null) return "";
            return this.dvGroup.CurrentRow.Cells["GroupId"].Value.ToString();
        }

        private void EditGroup(bool vbNew)
        {
            string sGroupId = this.GetGroupId();
            if (!vbNew && sGroupId == "") return;
            FrmMtGroupEdit fmge = new FrmMtGroupEdit();
            fmge.Text = vbNew ? "组维护--增加组" : "组维护--修改组";
            GALDADEXServer.dsInfo dsInfTemp = new GALDADEXServer.dsInfo();
            if (!vbNew)
            {
                ServerClient client = new ServerClient();
                dsInfTemp.Merge(client.GetGroupInfoById(sGroupId));
            }
            if (fmge.InitialData(dsInfTemp, vbNew) && fmge.ShowDialog() == DialogResult.OK)
            {
                this.QueryGroup();
            }
            fmge.Dispose();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.EditGroup(true);
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            this.EditGroup(false);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string sGroupId = this.GetGroupId();
            if (sGroupId == "") return;
            if (!AppTools.ShowQuestion("确定要删除当前组吗?")) return;
            ServerClient client = new ServerClient();
            GALDADEXServer.dsInfo dsDelete = client.GetGroupInfoById(sGroupId);
            // 成员标记为“删除”，组删除
            foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in dsDelete.ReaderGroupMen.Rows)
            {
                r.OperatorId = "删除";
            }
            foreach (GALDADEXServer.dsInfo.ReaderGroupRow r in dsDelete.ReaderGroup.Rows)
            {
                r.Delete();
            }
            string err = client.SaveInfo(dsDelete);
            if (err != "")
            {
                AppTools.ShowMessage(err);
                return;
            }
            this.QueryGroup();
        }

        private void InitializeComponent()
        {
            this.dsInfo1 = new GALDADEXServer.dsInfo();
            this.dvGroup = new DataGridView();
            this.panel1 = new Panel();
            this.btnAdd = new Button();
            this.btnModify = new Button();
            this.btnDelete = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dvGroup)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.dvGroup.AllowUserToAddRows = false;
            this.dvGroup.AllowUserToDeleteRows = false;
            this.dvGroup.AutoGenerateColumns = false;
            this.dvGroup.BackgroundColor = Color.White;
            this.dvGroup.Columns.Add("GroupId", "组号");
            this.dvGroup.Columns.Add("GroupName", "组名");
            this.dvGroup.Columns.Add("Members", "成员");
            foreach (DataGridViewColumn c in this.dvGroup.Columns) c.DataPropertyName = c.Name;
            this.dvGroup.Columns["GroupId"].Visible = false;
            this.dvGroup.Columns["GroupName"].Width = 100;
            this.dvGroup.Columns["Members"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dvGroup.DataSource = this.dsInfo1.ReaderGroupQuery;
            this.dvGroup.Dock = DockStyle.Fill;
            this.dvGroup.Name = "dvGroup";
            this.dvGroup.ReadOnly = true;
            this.dvGroup.RowHeadersVisible = false;
            this.dvGroup.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnModify);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(400, 32);
            this.btnAdd.FlatStyle = FlatStyle.Flat;
            this.btnAdd.Location = new Point(4, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 25);
            this.btnAdd.Text = "增加组";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnModify.FlatStyle = FlatStyle.Flat;
            this.btnModify.Location = new Point(82, 4);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new Size(75, 25);
            this.btnModify.Text = "修改组";
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            this.btnDelete.FlatStyle = FlatStyle.Flat;
            this.btnDelete.Location = new Point(160, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 25);
            this.btnDelete.Text = "删除组";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.dvGroup);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMtGroup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "收信组维护";
            ((System.ComponentModel.ISupportInitialize)(this.dvGroup)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
