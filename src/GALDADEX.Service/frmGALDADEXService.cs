/*
 * Tray-only main window that starts the back-end services on a background worker when it loads and
 * stops them when it closes. Each 10-second timer tick goes to the same XSDFWTools instance. If a
 * test connection fails at load, the form opens the database setup window. The menu also opens
 * that window, the update-file dialog and a service status tip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDADEX.Service.Pub;

namespace GALDADEX.Service
{
    public partial class frmGALDADEXService : Form
    {
        XSDFWTools iFWTools = new XSDFWTools();

        public frmGALDADEXService()
        {
            InitializeComponent();
        }

        private void frmGALDADEXService_Load(object sender, EventArgs e)
        {
            notifyIcon1.Text = this.Text;
            AppTools.InitialAppData();
            // The worker starts before the connection check, so services start even when the setup
            // window is shown.
            bgwService.RunWorkerAsync();

            if (!CheckConnect())
                SetDbServer();
        }        

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (AppTools.ShowAsk("是否确定退出系统？"))
                Close();
        }

        private static void SetDbServer()
        {
            FrmZbSetDbServer frmZbSet = new FrmZbSetDbServer();
            // The setup window is shown modeless, so loading continues without waiting for it.
            frmZbSet.Show();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SetDbServer();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            GetInfo();
        }

        private void GetInfo() 
        {
            string sTemp = iFWTools.GetServiceInfo();
            AppTools.ShowTips(sTemp);
        }

        private void bgwService_DoWork(object sender, DoWorkEventArgs e)
        {
            iFWTools.StartService();
            // The status tip appears once the start has finished on the worker.
            GetInfo();
        }

        private void frmGALDADEXService_FormClosed(object sender, FormClosedEventArgs e)
        {
            iFWTools.StopService();
        }

        /// <summary>
        /// 检查连接
        /// </summary>
        private bool CheckConnect()
        {
            DbObj thDb = new DbObj();
            thDb.SetInfo();
            // Any non-empty message from TestDbConnect counts as a failed connection.
            if (thDb.TestDbConnect() != "")
                return false;

            return true;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            //维护服务文件
            GALDADEX.Service.ZDGX.frmAutoUpdateHost iSelfForm = new GALDADEX.Service.ZDGX.frmAutoUpdateHost();
            iSelfForm.ShowDialog();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            iFWTools.TimerTick();
        }
    }

}
