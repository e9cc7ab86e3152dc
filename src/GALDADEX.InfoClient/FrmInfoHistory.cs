using System;
using System.Drawing;
using System.Windows.Forms;
using GALDADEX.Pub;

namespace GALDADEX.InfoClient
{
    /// <summary>
    /// 历史消息：按日期范围和对方（“所有”为不限）查询当前操作员的信息
    /// </summary>
    public class FrmInfoHistory : Form
    {
        private Panel panel1;
        private Label label1;
        private KzDateTimePicker dtpStart;
        private Label label2;
        private KzDateTimePicker dtpEnd;
        private Label label3;
        private ucCzy ucCzy1;
        private Button btnQuery;
        private Panel pInfo;

        public FrmInfoHistory()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 装入操作员，服务不能连接时提示并返回false
        /// </summary>
        public bool InitialData()
        {
            try
            {
                ServerClient client = new ServerClient();
                this.ucCzy1.InitialData(client.GetCkzOperator()._operator);
                return true;
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("连接信息服务失败！", ex);
                return false;
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                ServerClient client = new ServerClient();
                GALDADEXServer.dsInfo dsHistory = client.GetInfoHistory(this.dtpStart.Value.Date, this.dtpEnd.Value.Date, this.ucCzy1.GetId());
                this.pInfo.Controls.Clear();
                foreach (GALDADEXServer.dsInfo.InfoRecordRow r in dsHistory.InfoRecord.Rows)
                {
                    ucInfo uci = new ucInfo();
                    uci.SetInfo(r, this.pInfo.Width, dsHistory);
                    uci.Dock = DockStyle.Top;
                    this.pInfo.Controls.Add(uci);
                    uci.BringToFront();
                }
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("查询历史消息失败！", ex);
            }
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.dtpStart = new KzDateTimePicker();
            this.label2 = new Label();
            this.dtpEnd = new KzDateTimePicker();
            this.label3 = new Label();
            this.ucCzy1 = new ucCzy();
            this.btnQuery = new Button();
            this.pInfo = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.dtpStart);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.dtpEnd);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.ucCzy1);
            this.panel1.Controls.Add(this.btnQuery);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(474, 32);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 10);
            this.label1.Text = "日期";
            this.dtpStart.Location = new Point(32, 6);
            this.dtpStart.Name = "dtpStart";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(127, 10);
            this.label2.Text = "至";
            this.dtpEnd.Location = new Point(145, 6);
            this.dtpEnd.Name = "dtpEnd";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(244, 10);
            this.label3.Text = "对方";
            this.ucCzy1.Location = new Point(272, 6);
            this.ucCzy1.Name = "ucCzy1";
            this.ucCzy1.titleText = "对方";
            this.btnQuery.FlatStyle = FlatStyle.Flat;
            this.btnQuery.Location = new Point(380, 4);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(75, 25);
            this.btnQuery.Text = "查询";
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            this.pInfo.AutoScroll = true;
            this.pInfo.BackColor = Color.White;
            this.pInfo.Dock = DockStyle.Fill;
            this.pInfo.Name = "pInfo";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(474, 548);
            this.Controls.Add(this.pInfo);
            this.Controls.Add(this.panel1);
            this.Name = "FrmInfoHistory";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "历史消息";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
