using System;
using System.Windows.Forms;

namespace GALDADEX.Service.Pub
{
    /// <summary>
    /// 提示信息窗口(屏幕右下角)；后台线程调用时转到窗口自己的线程执行
    /// </summary>
    public partial class FrmShowMsg : Form
    {
        public FrmShowMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在屏幕右下角显示窗口
        /// </summary>
        public void ShowForm()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(ShowForm));
                return;
            }
            this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width;
            this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height;
            this.Show();
        }

        /// <summary>
        /// 设置提示内容
        /// </summary>
        public void SetInfo(string vsInfo)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(SetInfo), vsInfo);
                return;
            }
            lblInfo.Text = vsInfo;
        }

        private void FrmShowMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            //用户关闭时只隐藏，以后的提示仍可显示
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            this.Hide();
        }
    }
}
