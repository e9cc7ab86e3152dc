using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDADEX.Pub;
using GALDADEX.InfoClient.GALDADEXServer;

namespace GALDADEX.InfoClient
{
    /// <summary>
    /// 显示一条信息：发信人、时间、收信人、内容及附件
    /// </summary>
    public class ucInfo : UserControl
    {
        private Label lbTitle;
        private Label lbInfo;
        private FlowLayoutPanel pFile;
        private SaveFileDialog saveFileDialog1;

        public ucInfo()
        {
            this.InitializeComponent();
        }

        public void SetInfo(dsInfo.InfoRecordRow vdrInfo, int viWidth, dsInfo vdsInfo)
        {
            this.Width = viWidth - 20;
            this.lbTitle.Text = vdrInfo.FsrXm.Trim() + "  " + vdrInfo.FsDate.ToString("yyyy/MM/dd HH:mm:ss") + "  收信人：" + vdrInfo.Reader;
            this.lbInfo.Text = vdrInfo.InfoContent;
            this.lbInfo.Font = new Font(vdrInfo.FontCharSet, float.Parse(vdrInfo.FontSize));
            this.lbInfo.ForeColor = ColorTranslator.FromOle((int)vdrInfo.FontColor);
            foreach (dsInfo.InfoRecordFileRow drFile in vdsInfo.InfoRecordFile.Select(" InfoId = '" + vdrInfo.InfoId.Replace("'", "''") + "' "))
            {
                LinkLabel llFile = new LinkLabel();
                llFile.AutoSize = true;
                // 附件名去掉发送时加的时间前缀
                llFile.Text = drFile.FName.Substring(drFile.FName.IndexOf('_') + 1);
                llFile.Tag = drFile.FId;
                llFile.LinkClicked += new LinkLabelLinkClickedEventHandler(llFile_LinkClicked);
                this.pFile.Controls.Add(llFile);
            }
            this.lbTitle.MaximumSize = new Size(this.Width, 0);
            this.lbInfo.MaximumSize = new Size(this.Width, 0);
            this.pFile.MaximumSize = new Size(this.Width, 0);
            this.Height = this.lbTitle.PreferredHeight + this.lbInfo.GetPreferredSize(new Size(this.Width, 0)).Height + this.pFile.GetPreferredSize(new Size(this.Width, 0)).Height + 8;
        }

        private void llFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel llFile = (LinkLabel)sender;
            this.saveFileDialog1.FileName = llFile.Text;
            if (this.saveFileDialog1.ShowDialog() != DialogResult.OK) return;
            this.SaveFile(llFile.Tag.ToString(), this.saveFileDialog1.FileName);
        }

        // 从服务取附件并保存到指定文件
        private void SaveFile(string vsFId, string vsFileName)
        {
            try
            {
                ServerClient client = new ServerClient();
                File.WriteAllBytes(vsFileName, client.GetFileByte(vsFId) ?? new byte[0]);
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("保存附件失败！", ex);
            }
        }

        private void InitializeComponent()
        {
            this.lbTitle = new Label();
            this.lbInfo = new Label();
            this.pFile = new FlowLayoutPanel();
            this.saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();
            this.lbTitle.AutoSize = true;
            this.lbTitle.Dock = DockStyle.Top;
            this.lbTitle.ForeColor = Color.Blue;
            this.lbTitle.Name = "lbTitle";
            this.lbInfo.AutoSize = true;
            this.lbInfo.Dock = DockStyle.Top;
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Padding = new Padding(8, 2, 0, 2);
            this.pFile.AutoSize = true;
            this.pFile.Dock = DockStyle.Top;
            this.pFile.Name = "pFile";
            this.Controls.Add(this.pFile);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.lbTitle);
            this.BackColor = Color.White;
            this.Name = "ucInfo";
            this.ResumeLayout(false);
        }
    }
}
