using System;
using System.Windows.Forms;
using GALDADEX.Service.Pub;

namespace GALDADEX.Service
{
    /// <summary>
    /// 设置数据库帐套：数据库服务器与数据库名，保存到 SJCXSet.ini
    /// </summary>
    public partial class FrmZbSetDbServer : Form
    {
        public FrmZbSetDbServer()
        {
            InitializeComponent();
        }

        private void FrmZbSetDbServer_Load(object sender, EventArgs e)
        {
            string lsServer = string.Empty;
            AppTools.sjcxSet.GetServer(ref lsServer);
            txtServer.Text = lsServer;
            txtDbName.Text = AppTools.sjcxSet.GetDbName();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            DbObj lDb = new DbObj();
            string lsErr = lDb.TestDbConnect(txtServer.Text.Trim(), txtDbName.Text.Trim());
            lblState.Text = lsErr == "" ? "连接成功！" : lsErr;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!AppTools.sjcxSet.SetServer(txtServer.Text.Trim())) return;
            if (!AppTools.sjcxSet.SetDBName(txtDbName.Text.Trim())) return;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
