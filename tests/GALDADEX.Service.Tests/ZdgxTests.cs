using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALDADEX.Service.ZDGX;
using Xunit;

namespace GALDADEX.Service.Tests
{
    [Collection("svc")]
    public class ZdgxTests
    {
        private IUpdateService iClient = TestTools.Client<IUpdateService>("http://localhost:11999/GALDADEXAutoUpdateService/AutoUpdateService");

        private void Upload(string vsName, byte[] vaData, int viVersion)
        {
            iClient.SetUploadFileName(vsName);
            Assert.Equal("", iClient.UploadFile(new MemoryStream(vaData)));
            iClient.AddUpdateList(vsName, viVersion);
        }

        [Fact]
        public void UploadVersionsFileListStreamsGzipAndParts()
        {
            File.Delete("UpdateList.dat");
            byte[] la = Encoding.UTF8.GetBytes("更新文件一");
            byte[] lb = new byte[500 * 1024];
            new Random(5).NextBytes(lb);
            Upload("za.txt", la, 3);
            Upload("za.txt", la, 1); // the second entry replaces the first
            Upload("zb.bin", lb, 2);

            Assert.Equal(2, iClient.GetVerision());
            Assert.Equal(new[] { "zb.bin" }, iClient.GetFileList(1));
            Assert.Equal(la, TestTools.Read(iClient.GetFileStream("za.txt")));
            Assert.Contains("za.txt", Encoding.UTF8.GetString(TestTools.Read(iClient.GetFileStream("UpdateList.dat"))));
            Directory.CreateDirectory("TempFile");
            Array.ForEach(Directory.GetFiles("TempFile"), File.Delete);
            Assert.Equal(lb, TestTools.Gunzip(TestTools.Read(iClient.GetFileStreamGZip("zb.bin"))));
            Assert.True(TestTools.Until(() => Directory.GetFiles("TempFile").Length == 0)); // the temporary gzip file goes once sent
            Assert.Equal(lb.Length, iClient.GetFileLength("zb.bin"));

            int liParts = iClient.GetFileSubTotleNum("zb.bin");
            Assert.Equal(3, liParts);
            MemoryStream lJoined = new MemoryStream();
            for (int i = 1; i <= liParts; i++)
            {
                byte[] lPart = TestTools.Read(iClient.GetSubFileStream("zb.bin+3+" + i.ToString("000")));
                lJoined.Write(lPart, 0, lPart.Length);
            }
            Assert.Equal(lb, TestTools.Gunzip(lJoined.ToArray()));
            Upload("zb.bin", la, 2); // uploaded again, smaller: only its own part is left
            Assert.Equal(new[] { "zb.bin+1+001" }, Directory.GetFiles("CompressFiles", "zb.bin+*").Select(Path.GetFileName));

            Assert.Equal("", iClient.RemoveFile("zb.bin"));
            Assert.Equal(new[] { "za.txt" }, iClient.GetFileList(0));
            Assert.Empty(Directory.GetFiles("CompressFiles", "zb.bin+*"));
            Assert.False(File.Exists(Path.Combine("UpdateSourceFiles", "zb.bin")));
        }

        [Fact]
        public void NameOutsideTheFolderGivesNothing()
        {
            File.WriteAllText("x", "not an update file");
            File.Delete("y");
            Assert.Null(new UpdateService().GetFileStream("../x"));
            Assert.Equal(0, iClient.GetFileLength("../x"));
            iClient.SetUploadFileName("../y");
            iClient.UploadFile(new MemoryStream(new byte[] { 1 }));
            Assert.False(File.Exists("y"));
        }

        [Fact]
        public void MaintenanceFormAddsAndRemovesAFile()
        {
            File.Delete("UpdateList.dat");
            string lsPath = Path.Combine(Path.GetTempPath(), "zc.txt");
            File.WriteAllText(lsPath, "zc");
            frmAutoUpdateHost lForm = new frmAutoUpdateHost();
            lForm.Show();
            ListView lvFiles = (ListView)TestTools.Field(lForm, "lvFiles");

            Assert.Equal("", lForm.AddFile(lsPath, 4));
            Assert.Equal("zc.txt=4", lvFiles.Items[0].Text + "=" + lvFiles.Items[0].SubItems[1].Text);
            Assert.Equal("当前版本：4", ((Label)TestTools.Field(lForm, "lblVersion")).Text);
            Assert.Equal("zc", File.ReadAllText(Path.Combine("UpdateSourceFiles", "zc.txt")));

            Assert.Equal("", lForm.RemoveFile("zc.txt"));
            Assert.Empty(lvFiles.Items);
            Assert.False(File.Exists(Path.Combine("UpdateSourceFiles", "zc.txt")));
            lForm.Close();
        }
    }
}
