/*
 * Provides static helpers for message boxes, a reusable tip window and per-day text logs, plus the
 * shared sjcxSet settings reader that DbObj uses for server, database and login. InitialAppData
 * must run before ShowTips or ShowTipsAppend, because it installs an AppData instance into
 * GALDADEX.Pub.AppTools.appData and creates the tip form those methods reuse. Every dialog title
 * starts with isAppName.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GALDADEX.Pub;
using System.Net.Sockets;
using System.Net.NetworkInformation;


namespace GALDADEX.Service.Pub
{ 
    public class AppTools
    {
        public delegate void ShowTipsEventHandle(string vsInfo);
        public static ShowTipsEventHandle ShowTipsEvent;//显示提示信息事件
        
        /// <summary>
        /// Recurses through InnerException and returns only the innermost message, so the wrapper
        /// texts of outer exceptions are not included.
        /// </summary>
        public static string GetExceptionMessage(System.Exception vErr)
        {
            if (vErr.InnerException != null)
                return GetExceptionMessage(vErr.InnerException);
            else
                return vErr.Message;
        }
        public static SJCXSet sjcxSet = new SJCXSet();
        /// <summary>
        /// 提示信息
        /// </summary>
        private static string isToolTips = "";
        /// <summary>
        /// Prefix only: WriteLog appends the yyyyMMdd date and ".txt", giving one log file per day
        /// in the current working directory.
        /// </summary>
        private static string isLogFile = "SJCXLog";
        public static string isChannelBinding = "Http";
        public static string isAppName = "" ;

        /// <summary>
        /// 初始化应用类
        /// </summary>
        public static void InitialAppData()
        {
            GALDADEX.Pub.AppTools.appData = new AppData();
            OpenShowMsg();
        }
        public static bool ShowAsk(string vsQuestion)
        {
            if (MessageBox.Show(vsQuestion, AppTools.isAppName+" 询问信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                return true;
            else
                return false;
        }
        public static void ShowErr(string vsErrInfo)
        {
            MessageBox.Show(vsErrInfo, AppTools.isAppName + " 出错提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        //显示提示信息
        
        private static FrmShowMsg iFrmShowMsg;

        /// <summary>
        /// The form is shown once and then hidden, so it exists before the first ShowTips call and
        /// SetMsgSite can test its Visible flag.
        /// </summary>
        private static void OpenShowMsg()
        { 
            iFrmShowMsg = new FrmShowMsg();
            iFrmShowMsg.ShowForm();
            iFrmShowMsg.Visible = false;
        }
        public static void ShowTips(string vsInfo)
        {
            // Clearing the accumulated text here makes a plain ShowTips start a fresh tip history.
            isToolTips = "";
            iFrmShowMsg.SetInfo(vsInfo);
            iFrmShowMsg.ShowForm();
        }
        /// <summary>
        /// ShowTips wipes isToolTips, so the combined text is saved in a local first and written
        /// back afterwards. For example, with "a" already stored, appending "b" shows "\na\nb" and
        /// keeps that for the next append.
        /// </summary>
        public static void ShowTipsAppend(string vsInfo)
        {
            string vsTips = "";
            isToolTips = isToolTips + "\n" + vsInfo;
            vsTips = isToolTips;
            ShowTips(vsTips);
            isToolTips = vsTips;
        }
        /// <summary>
        /// 设置位置信息窗口位置
        /// </summary>
        /// <param name="vForm"></param>
        public static void SetMsgSite(Form vForm)
        {
            // The other form is docked on top of the tip window only when that window is visible
            // in normal state. Otherwise the form goes to the bottom-right corner of the primary
            // screen's working area.
            if (iFrmShowMsg != null && !iFrmShowMsg.IsDisposed && iFrmShowMsg.Visible && iFrmShowMsg.WindowState == FormWindowState.Normal)
            { 
                vForm.Top = iFrmShowMsg.Top - vForm.Height;
                vForm.Left = iFrmShowMsg.Left;
                vForm.Width = iFrmShowMsg.Width; 
            }
            else
            {
                vForm.Left =Screen.PrimaryScreen.WorkingArea.Width - vForm.Width;
                vForm.Top = Screen.PrimaryScreen.WorkingArea.Height - vForm.Height;
            }
        }
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="vsData"></param>
        public static void WriteLog(string vsData)
        {
            string vsTime =  Environment.NewLine + "====日志====" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "：";
            // AppendAllText creates the day's file if it is missing. An I/O failure propagates to
            // the caller.
            File.AppendAllText(AppTools.isLogFile + DateTime.Now.ToString("yyyyMMdd") + ".txt", vsTime + vsData);
        }
        public static void WriteTestData(string vsData)
        {
            WriteTestData("CsTestData" + DateTime.Now.ToString("yyyyMMdd") + ".txt", vsData);
        }
        public static void WriteTestData(string vsFile, string vsData)
        {

            // Uses the same timestamped entry layout as WriteLog, but with a test marker. The
            // one-argument overload supplies a dated CsTestData file name.
            string vsTime = Environment.NewLine + "====测试====" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "：";
            File.AppendAllText(vsFile, vsTime + vsData);
        }
        /// <summary>
        /// 提示对话框
        /// </summary>
        /// <param name="vsMsg">提示信息</param>
        public static void ShowMsg(string vsMsg)
        { 
            MessageBox.Show(vsMsg, AppTools.isAppName + " 提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        
    }
}
