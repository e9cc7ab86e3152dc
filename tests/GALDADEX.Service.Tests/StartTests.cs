using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using GALDADEX.Service.Pub;
using Xunit;

namespace GALDADEX.Service.Tests
{
    [Collection("svc")]
    public class StartTests
    {
        private static int Opened(XSDFWTools vTools)
        {
            return vTools.GetServiceInfo().Split(new[] { "Opened" }, StringSplitOptions.None).Length - 1;
        }

        [Fact]
        public void StartOpensThreeServicesShowsTipsAndStatusAndExitStopsThem()
        {
            TestTools.Exec("delete from flow_set where id = '包含短信模块'");
            TestTools.Exec("insert into flow_set(id,state) values('包含短信模块','Y')");
            frmGALDADEXService lForm = new frmGALDADEXService();
            lForm.Show();
            XSDFWTools lTools = (XSDFWTools)TestTools.Field(lForm, "iFWTools");
            Assert.True(TestTools.Until(() => Opened(lTools) == 3), lTools.GetServiceInfo());
            Assert.Empty(Application.OpenForms.OfType<FrmZbSetDbServer>());

            // Called off this thread: Mono's http client posts its completion to the window's message loop, which this
            // thread's wait would block.
            System.Threading.Tasks.Task.Run(() =>
            {
                Assert.Equal("Hello!", TestTools.Client<SJCX.ISJCXService>("http://localhost:2066/XSDWCFService/SJCX").Ping());
                TestTools.Client<ZDGX.IUpdateService>("http://localhost:1999/GALDADEXAutoUpdateService/AutoUpdateService").DoWork();
                Assert.Equal("", TestTools.Client<IInfoClient>("http://localhost:8123/GALDADEXInfoServer/InfoServer").ConnectServer("x", "Drug"));
            }).Wait();

            FrmShowMsg lTips = (FrmShowMsg)TestTools.Field(typeof(AppTools), "iFrmShowMsg");
            ((ToolStripMenuItem)TestTools.Field(lForm, "toolStripMenuItem3")).PerformClick(); // 服务端状态
            Label lblInfo = (Label)TestTools.Field(lTips, "lblInfo");
            Assert.True(TestTools.Until(() => lblInfo.Text.Contains("数据库名称：\tDrug")), lblInfo.Text);
            Assert.True(lTips.Visible);
            foreach (string lsUrl in new[] { "http://localhost:2066/XSDWCFService", "http://localhost:1999/GALDADEXAutoUpdateService", "http://localhost:8123/GALDADEXInfoServer" })
                Assert.Contains(lsUrl, lblInfo.Text);

            lForm.Close(); // 退出, after the question
            Assert.Equal(0, Opened(lTools));
            Assert.ThrowsAny<CommunicationException>(() => System.Threading.Tasks.Task.Run(() => TestTools.Client<SJCX.ISJCXService>("http://localhost:2066/XSDWCFService/SJCX").Ping()).GetAwaiter().GetResult());
            lTools.StartService(); // stopped services start again
            Assert.Equal(3, Opened(lTools));
            lTools.StopService();
        }

        [Fact]
        public void UnreachableDatabaseOpensTheSettingsDialogWhichTestsAndSaves()
        {
            string lsIni = File.ReadAllText("SJCXSet.ini");
            try
            {
                AppTools.sjcxSet.SetServer("127.0.0.1,1");
                frmGALDADEXService lForm = new frmGALDADEXService();
                lForm.Show();
                FrmZbSetDbServer lDlg = Application.OpenForms.OfType<FrmZbSetDbServer>().Single();
                TextBox txtServer = (TextBox)TestTools.Field(lDlg, "txtServer");
                Label lblState = (Label)TestTools.Field(lDlg, "lblState");
                Assert.Equal("127.0.0.1,1|Drug", txtServer.Text + "|" + ((TextBox)TestTools.Field(lDlg, "txtDbName")).Text);

                ((Button)TestTools.Field(lDlg, "btnTest")).PerformClick();
                Assert.StartsWith("数据库连接失败！", lblState.Text);
                txtServer.Text = "127.0.0.1";
                ((Button)TestTools.Field(lDlg, "btnTest")).PerformClick();
                Assert.Equal("连接成功！", lblState.Text);
                ((Button)TestTools.Field(lDlg, "btnSave")).PerformClick();
                Assert.Contains("数据库服务器=127.0.0.1" + Environment.NewLine, File.ReadAllText("SJCXSet.ini"));
                Assert.True(lDlg.IsDisposed);

                XSDFWTools lTools = (XSDFWTools)TestTools.Field(lForm, "iFWTools");
                Assert.True(TestTools.Until(() => Opened(lTools) == 2), lTools.GetServiceInfo());
                lForm.Close();
            }
            finally
            {
                File.WriteAllText("SJCXSet.ini", lsIni);
            }
        }
    }
}
