// Example: the GALDADEX.Pub navigation window (FrmDhjm) in the MDI main frame, with two modules
// whose buttons enter functions; 商品档案 opens SPDAWHFW on a small in-memory code tree.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDADEX.Pub;
using GALDADEX.Release;

namespace GALDADEX.Pub.Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            AppTools.appData = new ExampleData();
            AppTools.OperatorId = "01";
            AppTools.EntryList.Add(new ExampleEntry());
            AppTools.InsertAppRes(new ExampleRes());

            FrmParentFrame lFrame = new FrmParentFrame();
            lFrame.Text = "GALDADEX.Pub 示例";
            lFrame.MainMenuStrip.Items.Add(new ToolStripMenuItem("文件"));
            //菜单调整：增加〖文件.选择日期〗
            AppTools.AdjustMent(lFrame.MainMenuStrip);
            AppTools.MdiFrame = lFrame;
            lFrame.Shown += delegate { OpenNavigator(); };
            Application.Run(lFrame);
        }

        static void OpenNavigator()
        {
            GALDADEXNavigatorHeader lHeader = new GALDADEXNavigatorHeader();
            Label lTitle = new Label();
            lTitle.Text = "GALDADEX.Pub 导航";
            lTitle.Font = new Font(lTitle.Font.FontFamily, 18F);
            lTitle.AutoSize = true;
            lTitle.Location = new Point(20, 24);
            lHeader.Controls.Add(lTitle);

            List<GALDADEXNavigatorModule> lModules = new List<GALDADEXNavigatorModule>();
            lModules.Add(NewModule("基础档案", new string[] { "商品档案", "选择日期" }));
            lModules.Add(NewModule("系统", new string[] { "关于" }));
            FrmDhjm lNav = new FrmDhjm(lHeader, lModules);
            AppTools.OpenNavigator(lNav);
            AppTools.SetFuncHistoryListShow(true);
        }

        static GALDADEXNavigatorModule NewModule(string vsName, string[] vsFuncs)
        {
            GALDADEXNavigatorModule lModule = new GALDADEXNavigatorModule();
            lModule.Text = vsName;
            lModule.Size = new Size(151, 40);
            lModule.NavigatorFunc = new GALDADEXNavigatorFunc();
            lModule.NavigatorFunc.Width = 600;
            foreach (string lsFunc in vsFuncs)
            {
                GALDADEXNavigateButton lButton = new GALDADEXNavigateButton();
                lButton.Text = lsFunc;
                lButton.ToolTips = "进入〖" + lsFunc + "〗";
                lButton.Size = new Size(100, 60);
                lButton.BackColor = Color.AliceBlue;
                lButton.Click += delegate { AppTools.FunctionEntry(lsFunc); };
                lModule.NavigatorFunc.Controls.Add(lButton);
            }
            Label lReport = new Label();
            lReport.Text = "〖" + vsName + "〗报表区";
            lReport.Dock = DockStyle.Fill;
            lModule.NavigatorReport = lReport;
            return lModule;
        }
    }

    /// <summary>
    /// 操作历史保存在内存中
    /// </summary>
    class ExampleData : AppDataProvider
    {
        private List<string> iHistory = new List<string>();

        public override void AddFuncHistory(string vsOpr, string vsMenuText, string vsRightId, string vsFuncName)
        {
            iHistory.Remove(vsFuncName);
            iHistory.Insert(0, vsFuncName);
        }

        public override string[] GetFuncHistoryList()
        {
            return iHistory.ToArray();
        }
    }

    class ExampleRes : AppRes
    {
        public override List<AdjustMenuItem> GetAdjustMentItems()
        {
            AdjustMenuItem lItem = new AdjustMenuItem();
            lItem.Position = "文件.选择日期";
            lItem.FuncName = "选择日期";
            return new List<AdjustMenuItem>(new AdjustMenuItem[] { lItem });
        }
    }

    class ExampleEntry : Entry
    {
        public override bool FuncEntry(string vsFuncName)
        {
            switch (vsFuncName)
            {
                case "商品档案":
                    Form lSheet = new Form();
                    lSheet.Text = vsFuncName;
                    SPDAWHFW lArchive = new SPDAWHFW();
                    lArchive.Dock = DockStyle.Fill;
                    lSheet.Controls.Add(lArchive);
                    ToolStrip lTools = new ToolStrip();
                    lTools.Items.Add("增加", null, delegate { lArchive.AddData(); });
                    lTools.Items.Add("修改", null, delegate { lArchive.ModiData(); });
                    lTools.Items.Add("复制", null, delegate { lArchive.CopyTo(); });
                    lTools.Items.Add("删除", null, delegate { lArchive.DeleteData(); });
                    //查找：输入编码或名称后回车
                    TextBox lSeek = new TextBox();
                    lSeek.Dock = DockStyle.Top;
                    lSeek.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) lArchive.Filter(lSeek.Text); };
                    lSheet.Controls.Add(lSeek);
                    lSheet.Controls.Add(lTools);
                    ExampleTree lTree = new ExampleTree();
                    lArchive.Init(lTree, new ExampleList(lTree), new ExampleDetail(lTree));
                    AppTools.OpenSheet(lSheet);
                    return true;
                case "选择日期":
                    DateTime ldtStart = DateTime.Today, ldtEnd = DateTime.Today;
                    if (AppTools.ChooseDateRange(ref ldtStart, ref ldtEnd))
                        AppTools.ShowMessage(ldtStart.ToString("yyyy/MM/dd") + " - " + ldtEnd.ToString("yyyy/MM/dd"));
                    return true;
                case "关于":
                    AppTools.ShowMessage("GALDADEX.Pub 示例");
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 编码 2-4-6 三级：类别、子类、商品
    /// </summary>
    class ExampleTree : GALDADEXTreeViewObject
    {
        public SortedDictionary<string, string> Items = new SortedDictionary<string, string>();

        public ExampleTree()
        {
            Items.Add("01", "药品");
            Items.Add("0101", "西药");
            Items.Add("010101", "阿莫西林");
            Items.Add("010102", "布洛芬");
            Items.Add("0102", "中药");
            Items.Add("02", "器械");
        }

        public override int GetNextLevelLen(int viLen)
        {
            return Math.Min(viLen + 2, 6);
        }

        public override TreeNode[] GetChildNodes(string vsParentId, int viLen)
        {
            List<TreeNode> lNodes = new List<TreeNode>();
            foreach (KeyValuePair<string, string> lItem in Items)
            {
                if (lItem.Key.Length != viLen || !lItem.Key.StartsWith(vsParentId)) continue;
                TreeNode lNode = new TreeNode(lItem.Value);
                lNode.Tag = lItem.Key;
                lNodes.Add(lNode);
            }
            return lNodes.ToArray();
        }
    }

    class ExampleList : SPDAWHFWLB
    {
        private ListView lvItems = new ListView();
        private ExampleTree iTree;

        public ExampleList(ExampleTree vTree)
        {
            iTree = vTree;
            lvItems.View = View.List;
            lvItems.Dock = DockStyle.Fill;
            Controls.Add(lvItems);
        }

        public override void ShowDetail(string vsParentId, int viLen, bool vbLastLevel)
        {
            lvItems.Items.Clear();
            foreach (TreeNode lNode in iTree.GetChildNodes(vsParentId, viLen))
                lvItems.Items.Add(lNode.Tag.ToString(), lNode.Tag + " " + lNode.Text, "");
        }

        public override bool GetCurrentNode(ref TreeNode vNode)
        {
            if (lvItems.SelectedItems.Count == 0) return false;
            string lsId = lvItems.SelectedItems[0].Name;
            vNode = new TreeNode(iTree.Items[lsId]);
            vNode.Tag = lsId;
            return true;
        }
    }

    class ExampleDetail : SPDAWHYCDX
    {
        private static ExampleTree iTree;
        private TextBox tbId = new TextBox();
        private TextBox tbName = new TextBox();

        public ExampleDetail()
        {
            tbId.Location = new Point(20, 20);
            tbName.Location = new Point(20, 50);
            tbName.Width = 200;
            Controls.Add(tbId);
            Controls.Add(tbName);
            Size = new Size(300, 100);
        }

        public ExampleDetail(ExampleTree vTree)
            : this()
        {
            iTree = vTree;
        }

        public override void ShowData(string vsId)
        {
            tbId.Text = vsId;
            tbName.Text = iTree.Items[vsId];
        }

        public override bool AddData(string vsId, string vsParentId, string vsParentText, int viLen, string vsCopyId)
        {
            tbId.Text = vsParentId;
            tbName.Text = vsCopyId == "" ? "" : iTree.Items[vsCopyId];
            return true;
        }

        public override bool ModiData(string vsId, string vsParentId, string vsParentText)
        {
            ShowData(vsId);
            tbId.ReadOnly = true;
            return true;
        }

        public override bool SaveData()
        {
            iTree.Items[tbId.Text] = tbName.Text;
            return true;
        }

        public override bool DeleteData(string vsId)
        {
            return iTree.Items.Remove(vsId);
        }

        public override string GetFilterKeyString(string vsSeek)
        {
            foreach (KeyValuePair<string, string> lItem in iTree.Items)
                if (lItem.Key == vsSeek || lItem.Value.Contains(vsSeek)) return lItem.Key;
            return "";
        }
    }
}
