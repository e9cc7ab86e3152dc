using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDADEX.Release;
using Xunit;

namespace GALDADEX.Pub.Tests
{
    public class PubTests
    {
        class HistoryData : AppDataProvider
        {
            List<string> iHistory = new List<string>();
            public override void AddFuncHistory(string vsOpr, string vsMenuText, string vsRightId, string vsFuncName) { iHistory.Insert(0, vsFuncName); }
            public override string[] GetFuncHistoryList() { return iHistory.ToArray(); }
            public override bool GetDisplayFormat(string vsSite, ref string vsId, ref string vsFormat, ref string vsOpr, ref string vsRemark, bool vbDesign)
            {
                vsFormat = "name\t姓名\t120\tY\nid\t代码\t50\tN";
                return vsSite == "FrmGrid.dvGrid";
            }
        }

        class RecordingEntry : Entry
        {
            public List<string> Entered = new List<string>();
            public override bool FuncEntry(string vsFuncName) { Entered.Add(vsFuncName); return !vsFuncName.StartsWith("未"); }
        }

        static RecordingEntry NewEntry()
        {
            AppTools.appData = new HistoryData();
            AppTools.EntryList.Clear();
            RecordingEntry entry = new RecordingEntry();
            AppTools.EntryList.Add(entry);
            return entry;
        }

        static GALDADEXNavigatorModule Module(string vsName, GALDADEXNavigateButton vButton)
        {
            GALDADEXNavigatorModule module = new GALDADEXNavigatorModule { Text = vsName, Size = new Size(151, 40), NavigatorFunc = new GALDADEXNavigatorFunc(), NavigatorReport = new Label() };
            vButton.Click += delegate { AppTools.FunctionEntry(vButton.Text); };
            module.NavigatorFunc.Controls.Add(vButton);
            return module;
        }

        [Fact]
        public void NavigatorModuleSwitchFunctionEntryAndHistoryLink()
        {
            RecordingEntry entry = NewEntry();
            FrmParentFrame frame = new FrmParentFrame { WindowState = FormWindowState.Normal };
            AppTools.MdiFrame = frame;
            frame.Show();
            GALDADEXNavigateButton about = new GALDADEXNavigateButton { Text = "关于", ForeColor = Color.Black };
            GALDADEXNavigatorModule first = Module("档案", new GALDADEXNavigateButton { Text = "档案" });
            GALDADEXNavigatorModule second = Module("系统", about);
            FrmDhjm nav = new FrmDhjm(new GALDADEXNavigatorHeader(), new List<GALDADEXNavigatorModule> { first, second });
            AppTools.OpenNavigator(nav);
            AppTools.SetFuncHistoryListShow(true);
            Assert.Same(first, nav.ActiveModule);
            Assert.Equal(40, second.Top);

            second.PerformClick();
            Assert.Same(second, nav.ActiveModule);
            Assert.False(first.NavigatorFunc.Visible || first.NavigatorReport.Visible);
            Assert.True(second.NavigatorFunc.Visible && second.NavigatorReport.Visible);
            Assert.Equal(AppTools.ActiveColor, second.ForeColor);
            Assert.NotEqual(AppTools.ActiveColor, first.ForeColor);

            about.PerformClick();
            nav.Find<Czlslb>().Find<GALDADEXButtonLink>().PerformClick();
            Assert.Equal(new[] { "关于", "关于" }, entry.Entered);

            about.ButtonEnabled = false;
            about.PerformClick();
            Assert.Equal(2, entry.Entered.Count);
            Assert.Equal(AppTools.DisableColor, about.ForeColor);
            about.ButtonEnabled = true;
            Assert.Equal(Color.Black, about.ForeColor);
            frame.Close();
        }

        [Fact]
        public void FunctionEntryWithNoTakerSaysSo()
        {
            RecordingEntry entry = NewEntry();
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.False(AppTools.FunctionEntry("未知"));
                Assert.Equal(new[] { "没有实现功能〖未知〗" }, dialogs.Messages);
            }
        }

        class Tree : GALDADEXTreeViewObject
        {
            public static SortedDictionary<string, string> Items;
            public override int GetNextLevelLen(int viLen) { return Math.Min(viLen + 2, 6); }
            public override TreeNode[] GetChildNodes(string vsParentId, int viLen)
            {
                return Items.Where(i => i.Key.Length == viLen && i.Key.StartsWith(vsParentId)).Select(i => new TreeNode(i.Value) { Tag = i.Key }).ToArray();
            }
        }

        class Detail : SPDAWHYCDX
        {
            public static List<string> Log = new List<string>();
            string isParent;
            public override void ShowData(string vsId) { Log.Add("明细 " + vsId); }
            public override bool DeleteData(string vsId) { return Tree.Items.Remove(vsId); }
            public override string GetFilterKeyString(string vsSeek) { return Tree.Items.First(i => i.Value == vsSeek).Key; }
            public override bool AddData(string vsId, string vsParentId, string vsParentText, int viLen, string vsCopyId) { isParent = vsParentId; return true; }
            public override bool SaveData() { Tree.Items.Add(isParent + "09", "新增"); return true; }
        }

        class List : SPDAWHFWLB
        {
            public override void ShowDetail(string vsParentId, int viLen, bool vbLastLevel) { Detail.Log.Add("列表 " + vsParentId + " " + viLen + " " + vbLastLevel); }
        }

        static GALDADEXTreeView NewArchive(out SPDAWHFW archive)
        {
            AppTools.MdiFrame = null;
            Tree.Items = new SortedDictionary<string, string> { { "01", "药品" }, { "0101", "西药" }, { "010101", "阿莫西林" }, { "010102", "布洛芬" }, { "02", "器械" } };
            archive = new SPDAWHFW();
            Form form = new Form();
            form.Controls.Add(archive);
            form.Show();
            archive.Init(new Tree(), new List(), new Detail());
            return archive.Find<GALDADEXTreeView>();
        }

        [Fact]
        public void ArchiveAddDialogOkSavesCancelLeaves()
        {
            SPDAWHFW archive;
            GALDADEXTreeView tree = NewArchive(out archive);
            tree.SelectNodeById("010101", tree.Nodes[0]);
            using (new Dialogs(f => f.Find<Button>("取消").PerformClick())) archive.AddData();
            Assert.Equal(5, Tree.Items.Count);
            tree.SelectedNode = tree.Nodes[0];
            using (Dialogs dialogs = new Dialogs(f => f.Find<Button>("确定").PerformClick()))
            {
                archive.AddData();
                Assert.Empty(dialogs.Messages);
            }
            Assert.Equal(new object[] { "01", "02", "09" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Tag));
            tree.SelectNodeById("010101", tree.Nodes[0]);
            using (new Dialogs(f => f.Find<Button>("确定").PerformClick())) archive.AddData();
            Assert.Equal("新增", Tree.Items["010109"]);
            Assert.Equal("0101", tree.SelectedNode.Tag);
            Assert.Equal(3, tree.SelectedNode.Nodes.Count);
        }

        [Fact]
        public void ArchiveLevelsViewChoiceFilterAndReselectAfterDelete()
        {
            SPDAWHFW archive;
            GALDADEXTreeView tree = NewArchive(out archive);
            TreeNode root = tree.Nodes[0];
            Assert.Equal("", root.Tag);
            Assert.Equal(new object[] { "01", "02" }, root.Nodes.Cast<TreeNode>().Select(n => n.Tag));
            Assert.Equal("010102", root.Nodes[0].Nodes[0].Nodes[1].Tag);
            Assert.Equal("列表  2 False", Detail.Log.Last());
            tree.SelectedNode = root.Nodes[0].Nodes[0];
            Assert.Equal("列表 0101 6 True", Detail.Log.Last());

            archive.Filter("布洛芬");
            Assert.Equal("明细 010102", Detail.Log.Last());
            using (Dialogs dialogs = new Dialogs())
            {
                archive.DeleteData();
                Assert.Equal("删除成功！", dialogs.Messages.Last());
            }
            Assert.Equal("0101", tree.SelectedNode.Tag);
            Assert.Single(tree.SelectedNode.Nodes);
            Assert.Equal("列表 0101 6 True", Detail.Log.Last());
        }

        class Res : AppRes
        {
            public override bool GetItemValue(string vsItem, ref string vsValue) { vsValue = "示例"; return vsItem == "标题"; }
            public override List<AdjustMenuItem> GetAdjustMentItems()
            {
                return new List<AdjustMenuItem> {
                    new AdjustMenuItem { Position = "文件.导入", Text = "导入数据", Hide = true },
                    new AdjustMenuItem { Position = "文件.新功能", FuncName = "新功能" },
                    new AdjustMenuItem { Position = "帮助", Hide = true } };
            }
        }

        [Fact]
        public void MenuPathsResourcesAndAdjustMent()
        {
            RecordingEntry entry = NewEntry();
            AppTools.FrmNav = new FrmDhjm(new GALDADEXNavigatorHeader(), new List<GALDADEXNavigatorModule>());
            FrmParentFrame frame = new FrmParentFrame();
            AppTools.MdiFrame = frame;
            ToolStripMenuItem file = new ToolStripMenuItem("文件");
            frame.MainMenuStrip.Items.Add(file);
            ToolStripMenuItem help = new ToolStripMenuItem("帮助");
            frame.MainMenuStrip.Items.Add(help);
            ToolStripMenuItem import = new GALDADEXToolStripMenuItem("导入") { ToolTipText = "导入提示", Enabled = false };
            file.DropDownItems.Add(import);
            string tip = "";
            Assert.False(AppTools.GetMenuEnable(frame.MainMenuStrip, "文件.导入", ref tip));
            Assert.Equal("导入提示", tip);

            AppTools.InsertAppRes(new Res());
            string value = "";
            Assert.True(AppTools.GetResValue("标题", ref value));
            Assert.Equal("示例", value);
            AppTools.AdjustMent(frame.MainMenuStrip);
            Assert.Equal("导入数据", import.Text);
            Assert.False(import.Available);
            Assert.False(help.Available);
            Assert.Equal("新功能", file.DropDownItems[1].Text);
            AppTools.PopupContextMenu(frame.MainMenuStrip, "文件.新功能", Point.Empty);
            Assert.Equal(new[] { "新功能" }, entry.Entered);
        }

        [Fact]
        public void ChooseDateRangeOkAndCancel()
        {
            AppTools.MdiFrame = null;
            DateTime start = new DateTime(2000, 1, 1), end = start;
            using (new Dialogs(f => f.Find<Button>("取消").PerformClick()))
                Assert.False(AppTools.ChooseDateRange(ref start, ref end));
            Assert.Equal(new DateTime(2000, 1, 1), start);
            using (new Dialogs(f => { f.Find<KzDateTimePicker>().Value = new DateTime(2024, 3, 1); f.Find<Button>("确定").PerformClick(); }))
                Assert.True(AppTools.ChooseDateRange(ref start, ref end));
            Assert.Equal(new DateTime(2024, 3, 1), start);
            Assert.Equal(DateTime.Today, end);

            Form form = new Form();
            KzDateTimePicker picker = new KzDateTimePicker { Value = start };
            form.Controls.Add(picker);
            form.Show();
            form.ShowInTaskbar = false;   // re-creates the handles
            Assert.Equal(" 2024/03/01", picker.Text);
            form.Close();
        }

        class Grid : GALDADEXDataGridView
        {
            public void ClickRow(int viRow) { OnCellClick(new DataGridViewCellEventArgs(1, viRow)); }
        }

        [Fact]
        public void GridDisplayFormatAndRowToggle()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Choosed");
            table.Columns.Add("id");
            table.Columns.Add("name");
            table.Rows.Add("N", "1", "张三");
            Grid grid = new Grid { Name = "dvGrid", ReadOnly = true, AutoGenerateColumns = false, DxxzColumnName = "Choosed", DxxzValue = "Y" };
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Choosed", DataPropertyName = "Choosed", TrueValue = "Y", FalseValue = "N" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "id", DataPropertyName = "id", HeaderText = "id" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "name", DataPropertyName = "name", HeaderText = "name" });
            Form form = new Form { Name = "FrmOther" };
            form.Controls.Add(grid);
            grid.DataSource = table;
            form.Show();
            AppTools.appData = new HistoryData();
            grid.SetDisplayFormat();
            Assert.Equal("name", grid.Columns["name"].HeaderText);
            form.Name = "FrmGrid";
            grid.SetDisplayFormat();
            Assert.Equal("姓名", grid.Columns["name"].HeaderText);
            Assert.False(grid.Columns["id"].Visible);

            grid.ClickRow(0);
            Assert.Equal("Y", table.Rows[0]["Choosed"]);
            grid.ClickRow(0);
            Assert.Equal("N", table.Rows[0]["Choosed"]);
            form.Close();
        }

        [Fact]
        public void TextAndNumberHelpers()
        {
            Assert.Equal("YP", AppTools.GetPy("药品"));
            Assert.Equal("壹仟零伍元叁角零分", AppTools.ConvertDoubleToChinese(1005.3));
            Assert.Equal("十五", AppTools.ConvertIntToChinese(15));
            Assert.Equal("d6d0", GALDADEXConvert.HZToZF("中"));
            Assert.Equal("1tA=|49", GALDADEXConvert.Base64ToHex("中"));
            Assert.Equal(0m, AppTools.StringToDecimal("abc"));
            Assert.Equal("12", AppTools.GetMenuFuncId("导入[FuncId=12]"));
        }

        [Fact]
        public void ExportImportRoundTrip()
        {
            DataTable table = new DataTable();
            table.Columns.Add("a");
            table.Columns.Add("b");
            table.Rows.Add("药品", "1");
            table.Rows.Add("器械", "");
            string path = Path.Combine(Path.GetTempPath(), "galdadex_pub_test.txt");
            AppTools.ExportDataTable(table, path);
            DataTable back = AppTools.ImportData(path).Tables[0];
            Assert.Equal(new object[] { "药品", "1", "器械", "" }, back.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
            File.Delete(path);
        }
    }
}
