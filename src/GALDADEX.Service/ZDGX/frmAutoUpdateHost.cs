using System;
using System.IO;
using System.Windows.Forms;
using GALDADEX.Service.Pub;

namespace GALDADEX.Service.ZDGX
{
    /// <summary>
    /// 维护自动更新文件：列出 UpdateList.dat 中的文件及版本，上传新文件，删除文件
    /// </summary>
    public partial class frmAutoUpdateHost : Form
    {
        private UpdateService iService = new UpdateService();

        public frmAutoUpdateHost()
        {
            InitializeComponent();
        }

        private void frmAutoUpdateHost_Load(object sender, EventArgs e)
        {
            ShowList();
        }

        /// <summary>
        /// 显示更新文件列表及当前版本
        /// </summary>
        private void ShowList()
        {
            UpdateList lList = new UpdateList();
            lvFiles.Items.Clear();
            foreach (string lsFile in lList.GetFilelist(int.MinValue))
                lvFiles.Items.Add(new ListViewItem(new string[] { lsFile, lList.GetFileVersion(lsFile).ToString() }));
            lblVersion.Text = "当前版本：" + lList.GetVersion().ToString();
            nudVersion.Value = lList.GetVersion() + 1;
        }

        /// <summary>
        /// 上传文件并以指定版本加入更新列表
        /// </summary>
        public string AddFile(string vsPath, int viVersion)
        {
            string lsFileName = Path.GetFileName(vsPath);
            string lsResult;
            iService.SetUploadFileName(lsFileName);
            using (FileStream lsStream = File.OpenRead(vsPath))
                lsResult = iService.UploadFile(lsStream);
            if (lsResult == "")
                iService.AddUpdateList(lsFileName, viVersion);
            ShowList();
            return lsResult;
        }

        /// <summary>
        /// 删除更新文件
        /// </summary>
        public string RemoveFile(string vsFileName)
        {
            string lsResult = iService.RemoveFile(vsFileName);
            ShowList();
            return lsResult;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (odlgFile.ShowDialog() != DialogResult.OK) return;
            string lsResult = AddFile(odlgFile.FileName, (int)nudVersion.Value);
            if (lsResult != "") AppTools.ShowErr("上传文件失败！" + lsResult);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lvFiles.SelectedItems.Count < 1) return;
            string lsFileName = lvFiles.SelectedItems[0].Text;
            if (!AppTools.ShowAsk("是否确定删除文件" + lsFileName + "？")) return;
            string lsResult = RemoveFile(lsFileName);
            if (lsResult != "") AppTools.ShowErr(lsResult);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
