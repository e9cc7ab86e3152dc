// The info client, driven through FrmClient and its forms against the XXJL InfoServer
// hosted here as the service hosts it, on a test port (App.config), and the SQL Server stand-in (database Drug).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using GALDADEX.InfoClient;
using GALDADEX.Pub;
using GALDADEX.Service.XXJL;
using Xunit;
using Cli = GALDADEX.InfoClient.GALDADEXServer;

public class InfoService : IDisposable
{
    public readonly string Tag = DateTime.Now.ToString("yyMMddHHmmssff");
    public readonly ServiceHost Host;

    public InfoService()
    {
        BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
        binding.TransferMode = TransferMode.Streamed;
        binding.MaxReceivedMessageSize = 64 * 1024 * 1024;
        Host = new ServiceHost(typeof(InfoServer), new Uri("http://localhost:18124/GALDADEXInfoServer"));
        Host.AddServiceEndpoint(typeof(IInfoServer), binding, "InfoServer");
        // Calls run on the service's own threads, not on the test's (UI) thread that waits for them.
        Host.Description.Behaviors.Find<ServiceBehaviorAttribute>().UseSynchronizationContext = false;
        Host.Open();
        System.Transactions.Transaction.Current = null; // Mono's Open leaves an ambient transaction SqlClient would enlist in
        using (SqlConnection conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=Drug;User ID=sa;Password=sa"))
        {
            conn.Open();
            foreach (string op in new[] { "A", "B", "C" })
            {
                SqlCommand cmd = new SqlCommand("insert into operator (operator_id, operator_name, dm, select_code, sign) values (@id, @name, @id, @code, 'T')", conn);
                cmd.Parameters.AddWithValue("@id", op + Tag);
                cmd.Parameters.AddWithValue("@name", "员" + op + Tag);
                cmd.Parameters.AddWithValue("@code", "CS" + op + Tag);
                cmd.ExecuteNonQuery();
            }
        }
        ServerClient.DbName = "Drug";
    }

    public void Dispose()
    {
        Host.Close();
    }
}

public class InfoClientTests : IClassFixture<InfoService>, IDisposable
{
    readonly string A, B, C, Tag;
    readonly List<string> Messages = new List<string>();
    readonly Timer Closer = new Timer();
    readonly List<Form> Opened = new List<Form>();

    public InfoClientTests(InfoService svc)
    {
        Tag = svc.Tag; A = "A" + Tag; B = "B" + Tag; C = "C" + Tag;
        // Message boxes are answered Yes and recorded, so a test never waits on one.
        Closer.Interval = 100;
        Closer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                Messages.Add(string.Join("|", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f))));
                f.DialogResult = DialogResult.Yes;
            }
        };
        Closer.Start();
    }

    public void Dispose()
    {
        Closer.Stop();
        foreach (Form f in Opened) f.Dispose();
    }

    static object Get(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
    }

    // Runs the action on the dialog of type T once it is shown (modal loops keep the timer running).
    static void When<T>(Action<T> action) where T : Form
    {
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += (s, e) =>
        {
            T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
            if (f == null) return;
            t.Stop();
            t.Dispose();
            action(f);
        };
        t.Start();
    }

    // Ticks exactly the given operators in an open FrmOptCzy and confirms.
    static void Pick(FrmOptCzy foc, params string[] ids)
    {
        foreach (Cli.dsInfo.operatorRow r in ((Cli.dsInfo)Get(foc, "dsInfo1"))._operator.Rows)
            r.Choosed = ids.Contains(r.operator_id) ? "Y" : "N";
        ((Button)Get(foc, "btnOk")).PerformClick();
    }

    FrmClient Client(string op)
    {
        AppTools.OperatorId = op;
        FrmClient f = new FrmClient();
        Opened.Add(f);
        f.Show();
        ((Timer)Get(f, "timer1")).Stop();
        return f;
    }

    List<ucInfo> Shown(FrmClient f)
    {
        return ((SplitContainer)Get(f, "splitContainer1")).Panel1.Controls.OfType<ucInfo>().ToList();
    }

    List<ucInfo> Poll(FrmClient f, string op)
    {
        AppTools.OperatorId = op;
        int n = Shown(f).Count;
        Call(f, "ReadInfo");
        return Shown(f).Skip(n).ToList();
    }

    static string Texts(Control c)
    {
        return c.Text + "|" + string.Join("|", c.Controls.Cast<Control>().Select(Texts));
    }

    ucInfo Send(FrmClient from, string text, string[] to, params string[] files)
    {
        AppTools.OperatorId = A;
        if (to.Length > 0)
        {
            When<FrmOptCzy>(foc => Pick(foc, to));
            Call(from, "OptMembers");
        }
        ((RichTextBox)Get(from, "txtInfo")).Text = text;
        ListView lv = (ListView)Get(from, "lvFile");
        foreach (string file in files) lv.Items.Add(new ListViewItem(file) { Name = Path.GetFileName(file) });
        int n = Shown(from).Count;
        ((Button)Get(from, "btnSend")).PerformClick();
        return Shown(from).Skip(n).LastOrDefault();
    }

    string TempFile(int size)
    {
        string path = Path.Combine(Path.GetTempPath(), "附件" + Tag + "_" + size + ".bin");
        byte[] data = new byte[size];
        new Random(size).NextBytes(data);
        File.WriteAllBytes(path, data);
        return path;
    }

    [Fact]
    public void SentTextAndFileShowsForSenderAndOnceForRecipient()
    {
        FrmClient b = Client(B), a = Client(A);
        Poll(b, B);
        string file = TempFile(3000);
        ucInfo mine = Send(a, "你好" + Tag, new[] { B }, file);
        Assert.NotNull(mine);
        Assert.Contains("你好" + Tag, Texts(mine));
        List<ucInfo> got = Poll(b, B);
        Assert.Single(got);
        string text = Texts(got[0]);
        Assert.Contains("员A" + Tag, text);
        Assert.Contains("员B" + Tag, text);
        Assert.Contains("你好" + Tag, text);
        Assert.Contains(Path.GetFileName(file), text);
        Assert.Empty(Poll(b, B));
        Assert.Empty(Messages);
    }

    [Fact]
    public void NoRecipientSendsToEveryOperator()
    {
        FrmClient b = Client(B), c = Client(C), a = Client(A);
        Poll(b, B);
        Poll(c, C);
        Send(a, "全体" + Tag, new string[0]);
        Assert.Contains("全体" + Tag, Texts(Poll(b, B).Single()));
        Assert.Contains("全体" + Tag, Texts(Poll(c, C).Single()));
    }

    [Fact]
    public void EmptyTextAndNoFileSendsNothing()
    {
        FrmClient b = Client(B), a = Client(A);
        Poll(b, B);
        Assert.Null(Send(a, "", new[] { B }));
        Assert.Empty(Poll(b, B));
    }

    [Fact]
    public void OptCzyFiltersPreselectsGroupAndReturnsTicked()
    {
        AppTools.OperatorId = C;
        Cli.dsInfo ds = new Cli.dsInfo();
        Cli.dsInfo.ReaderGroupRow g = ds.ReaderGroup.NewReaderGroupRow();
        g.GroupId = "New"; g.GroupName = "预选" + Tag; g.OperatorId = C; g.DSort = 20;
        ds.ReaderGroup.AddReaderGroupRow(g);
        Cli.dsInfo.ReaderGroupMenRow m = ds.ReaderGroupMen.NewReaderGroupMenRow();
        m.GroupId = "New"; m.OperatorId = B; m.OperatorName = "员B" + Tag;
        ds.ReaderGroupMen.AddReaderGroupMenRow(m);
        Assert.Equal("", new ServerClient().SaveInfo(ds));

        FrmOptCzy foc = new FrmOptCzy();
        Opened.Add(foc);
        foc.Show();
        foc.InitialData();
        DataGridView grid = (DataGridView)Get(foc, "dvOperator");
        DataGridViewRow rowB = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["operator_id"].Value == B);
        Assert.Equal("Y", rowB.Cells["Choosed"].Value);
        ((TextBox)Get(foc, "txtFilter")).Text = "CSA" + Tag;
        Assert.Equal(A, (string)grid.Rows.Cast<DataGridViewRow>().Single().Cells["operator_id"].Value);
        grid.Rows[0].Cells["Choosed"].Value = "Y";
        Cli.dsInfo.ReaderGroupMenDataTable picked = foc.GetSelected();
        Assert.Equal(new[] { A, B }, picked.Rows.Cast<Cli.dsInfo.ReaderGroupMenRow>().Select(r => r.OperatorId).OrderBy(x => x));
    }

    [Fact]
    public void OptCzySingleSelectDoubleClickReturnsThatOperator()
    {
        AppTools.OperatorId = C;
        FrmOptCzy foc = new FrmOptCzy();
        Opened.Add(foc);
        foc.canDxxz = false;
        foc.Show();
        foc.InitialData();
        DataGridView grid = (DataGridView)Get(foc, "dvOperator");
        DataGridViewRow rowB = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["operator_id"].Value == B);
        grid.CurrentCell = rowB.Cells["operator_id"];
        Call(foc, "dvOperator_CellMouseDoubleClick", grid, new DataGridViewCellMouseEventArgs(1, rowB.Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
        Assert.Equal(DialogResult.OK, foc.DialogResult);
        Cli.dsInfo.ReaderGroupMenRow picked = foc.GetSelected().Rows.Cast<Cli.dsInfo.ReaderGroupMenRow>().Single();
        Assert.Equal(B + "|员B" + Tag, picked.OperatorId + "|" + picked.OperatorName);
        Assert.Empty(Messages);
    }

    [Fact]
    public void CzyMultiSelectStartsWithNoIdAndThePrompt()
    {
        using (ucCzy czy = new ucCzy())
        {
            czy.canDxxz = true;
            czy.InitialData(new Cli.dsInfo()._operator);
            Assert.Equal("", czy.GetId());
            Assert.Equal("没有选择操作员", czy.Text);
        }
    }

    [Fact]
    public void HistoryShowsMessagesOfTheDateRange()
    {
        FrmClient a = Client(A);
        Send(a, "历史" + Tag, new[] { B });
        AppTools.OperatorId = B;
        FrmInfoHistory h = new FrmInfoHistory();
        Opened.Add(h);
        Assert.True(h.InitialData());
        h.Show();
        KzDateTimePicker start = (KzDateTimePicker)Get(h, "dtpStart"), end = (KzDateTimePicker)Get(h, "dtpEnd");
        Panel p = (Panel)Get(h, "pInfo");
        ((Button)Get(h, "btnQuery")).PerformClick();
        Assert.Contains("历史" + Tag, Texts(p));
        start.Value = end.Value = DateTime.Today.AddDays(-1);
        ((Button)Get(h, "btnQuery")).PerformClick();
        Assert.DoesNotContain("历史" + Tag, Texts(p));
    }

    [Fact]
    public void GroupAddModifyDeleteThroughFrmMtGroup()
    {
        AppTools.OperatorId = A;
        FrmMtGroup f = new FrmMtGroup();
        Opened.Add(f);
        f.Show();
        Cli.dsInfo groups = (Cli.dsInfo)Get(f, "dsInfo1");
        Func<Cli.dsInfo.ReaderGroupQueryRow> mine = () => groups.ReaderGroupQuery.Rows.Cast<Cli.dsInfo.ReaderGroupQueryRow>().SingleOrDefault(r => r.GroupName.EndsWith("维护" + Tag));
        Action<string, string[]> edit = (name, members) => When<FrmMtGroupEdit>(e =>
        {
            ((TextBox)Get(e, "txtGroupName")).Text = name;
            When<FrmOptCzy>(foc => Pick(foc, members));
            ((Button)Get(e, "btnMembers")).PerformClick();
            ((Button)Get(e, "btnSave")).PerformClick();
        });

        edit("增加维护" + Tag, new[] { B });
        ((Button)Get(f, "btnAdd")).PerformClick();
        Assert.Equal("增加维护" + Tag, mine().GroupName.Trim());
        Assert.Equal("员B" + Tag, mine().Members);

        DataGridView grid = (DataGridView)Get(f, "dvGroup");
        Action select = () => grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((string)r.Cells["GroupName"].Value).EndsWith("维护" + Tag)).Cells["GroupName"];
        select();
        edit("修改维护" + Tag, new[] { C });
        ((Button)Get(f, "btnModify")).PerformClick();
        Assert.Equal("修改维护" + Tag, mine().GroupName.Trim());
        Assert.Equal("员C" + Tag, mine().Members);

        select();
        ((Button)Get(f, "btnDelete")).PerformClick();
        Assert.Null(mine());
        Assert.Empty(Messages.Where(x => !x.Contains("删除")));
    }

    [Fact]
    public void CopiedRecipientsPasteAsNewGroup()
    {
        FrmClient a = Client(A);
        When<FrmOptCzy>(foc => Pick(foc, B, C));
        Call(a, "OptMembers");
        PictureBox icon = (PictureBox)Get(a, "pMtGroup");
        ContextMenuStrip menu = (ContextMenuStrip)Get(a, "cmsGroup");
        Assert.Same(menu, icon.ContextMenuStrip);
        menu.Items["tmCopy"].PerformClick();
        When<FrmMtGroupEdit>(e =>
        {
            ((TextBox)Get(e, "txtGroupName")).Text = "贴组" + Tag;
            ((Button)Get(e, "btnSave")).PerformClick();
        });
        menu.Items["tmPaste"].PerformClick();
        AppTools.OperatorId = A;
        Cli.dsInfo.ReaderGroupQueryRow g = new ServerClient().QueryGroupInfo().ReaderGroupQuery.Rows.Cast<Cli.dsInfo.ReaderGroupQueryRow>().Single(r => r.GroupName.Trim() == "贴组" + Tag);
        Assert.Equal(new[] { "员B" + Tag, "员C" + Tag }, g.Members.Split(';').OrderBy(x => x));
    }

    [Fact]
    public void FetchedAttachmentEqualsFileSent()
    {
        FrmClient b = Client(B), a = Client(A);
        Poll(b, B);
        string file = TempFile(200000), saved = file + ".saved";
        Send(a, "", new[] { B }, file);
        ucInfo got = Poll(b, B).Single();
        LinkLabel link = ((Control)Get(got, "pFile")).Controls.OfType<LinkLabel>().Single();
        Call(got, "SaveFile", link.Tag.ToString(), saved);
        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(saved));
    }
}
