/*
 * Runs the main messaging window: it polls the server for new messages, shows each as a stacked
 * control, and sends typed text and attached files to the chosen recipients. Recipients live in
 * the ReaderGroupMen table of dsInfoGroup, which OptMembers fills and ShowGroupMen renders into
 * the recipient label; btnSend_Click reads the same table when sending. Load starts timer1, and
 * each Tick calls ReadInfo, which merges new records into dsInfo1, displays them and reports them
 * read. Polling stops for good once a read fails or the server declines the read report. The group
 * menu methods open editor dialogs seeded with the operator rows held in dsInfo1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GALDADEX.Pub;

namespace GALDADEX.InfoClient
{
    public partial class FrmClient : Form
    {
        /// <summary>
        /// Snapshot of the recipient table taken by CopyGroup; it stays null until the first copy,
        /// and PasteGroup refuses to run while it is null.
        /// </summary>
        private GALDADEXServer.dsInfo iCopyInfo;
        /// <summary>
        /// Set by a first Return key-up in txtInfo, so that a second consecutive Return sends the
        /// message.
        /// </summary>
        private bool ibSend = false;
        public FrmClient()
        {
            InitializeComponent();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Nothing is sent unless there is text or at least one attachment.
            bool lb = txtInfo.Text.Length > 0 || lvFile.Items.Count >= 1;
            if (!lb) return;
            GALDADEXServer.dsInfo.ReaderGroupMenDataTable dtGroup = new GALDADEXServer.dsInfo.ReaderGroupMenDataTable();
            dtGroup.Merge(dsInfoGroup.ReaderGroupMen);
            // With no recipients chosen, the message goes to every operator the server returns,
            // each tagged with the fixed group id "GroupNewMen".
            lb = (dtGroup.Count < 1);
            if (lb)
            {
                GALDADEXServer.dsInfo dsInfoTemp = new GALDADEXServer.dsInfo();
                ServerClient client = new ServerClient();
                dsInfoTemp._operator.Merge(client.GetCkzOperator()._operator);
                foreach (GALDADEXServer.dsInfo.operatorRow r in dsInfoTemp._operator.Rows)
                {
                    GALDADEXServer.dsInfo.ReaderGroupMenRow rgr = dtGroup.NewReaderGroupMenRow();
                    rgr.OperatorId = r.operator_id;
                    rgr.OperatorName = r.operator_name.Trim();
                    rgr.GroupId = "GroupNewMen";
                    dtGroup.AddReaderGroupMenRow(rgr);
                }
                this.ShowGroupMen();
            }
            string sSend = txtInfo.Text;
            // The box is cleared before the call and the text is put back if the server reports an
            // error, so a failed send loses no typing.
            txtInfo.Text = "";
            ServerClient infCL = new ServerClient();
            string err = infCL.SendInfo(sSend, dtGroup, lvFile.Items);
            // SendInfo signals success with an empty string; any other text is shown to the user
            // as the error.
            lb = (err != "");
            if (lb)
            {
                txtInfo.Text = sSend;
                AppTools.ShowMessage(err);
            }
            else
            {
                lvFile.Items.Clear();
                lvFile.Visible = false;
                txtInfo.Text = "";
                // Reads at once so the sent message appears without waiting for the next tick.
                ReadInfo();
            }
        }

        /// <summary>
        /// Adds one message control per InfoRecord row of vds and leaves viY at the bottom edge of
        /// the last control added; viY is unchanged when vds has no rows.
        /// </summary>
        private void ShowInfo(GALDADEXServer.dsInfo vds, ref int viY)
        {
            foreach (GALDADEXServer.dsInfo.InfoRecordRow r in vds.InfoRecord.Rows)
            {
                ucInfo uci = new ucInfo();
                uci.SetInfo(r, this.splitContainer1.Panel1.Width, vds);
                uci.Dock = DockStyle.Top;
                this.splitContainer1.Panel1.Controls.Add(uci);
                // With top docking, bringing each new control to the front places it below those
                // docked before it, so messages stack in arrival order; the scroll call then shows
                // the newest.
                uci.BringToFront();
                viY = uci.Top + uci.Height;
                this.splitContainer1.Panel1.ScrollControlIntoView(uci);
            }
        }

        /// <summary>
        /// Only the new batch from the server is displayed, but dsInfo1 keeps every record received
        /// so far, and the whole accumulated set is passed to SetInfoIsRead.
        /// </summary>
        private void ReadInfo()
        {
            try
            {
                ServerClient infCL = new ServerClient();
                GALDADEXServer.dsInfo dsServer = infCL.GetInfoRecord();
                dsInfo1.InfoRecord.Merge(dsServer.InfoRecord);
                dsInfo1.InfoRecordFile.Merge(dsServer.InfoRecordFile);
                int iy = 0;
                this.ShowInfo(dsServer, ref iy);
                bool lb = infCL.SetInfoIsRead(dsInfo1);
                // A false reply, like any exception below, stops timer1, ending polling for this
                // window.
                if (!lb) timer1.Stop();
            }
            catch (Exception ex)
            {
                timer1.Stop();
                AppTools.ShowMessage(ex.Message);
            }
        }

        private void InitialData()
        {
        }

        private void FrmClient_Load(object sender, EventArgs e)
        {
            this.Top = 0;
            // Places the window flush with the top-right corner of the primary screen's working
            // area.
            this.Left = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
            this.InitialData();
            ServerClient client = new ServerClient();
            // Poll interval in milliseconds is the Jcjg setting (App.config) times 100, so a value of
            // 50 gives 5000 ms.
            timer1.Interval = client.GetJcjg() * 100;
            // The timer is started before the first read so that a failure in that read can stop
            // it.
            timer1.Start();
            this.ReadInfo();
            ToolTip tip = new ToolTip();
            tip.SetToolTip(this.pMtGroup, "收信组维护");
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            ReadInfo();
        }

        private void bgwReadInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            timer1.Start();
        }

        private void pOptCkr_Click(object sender, EventArgs e)
        {
            this.OptMembers();
        }

        /// <summary>
        /// Opens the operator picker with multi-select enabled; when a recipient list already
        /// exists, the picker is seeded with it, and if that seeding fails the picker is disposed
        /// without being shown.
        /// </summary>
        private void OptMembers()
        {
            FrmOptCzy foc = new FrmOptCzy();
            foc.Text = "选择收信人";
            foc.canDxxz = true;
            GALDADEXServer.dsInfo dti = new GALDADEXServer.dsInfo();
            dti._operator.Merge(this.dsInfo1._operator);
            string vsGroupId = this.GetGroupId();
            dti.ReaderGroupMen.Merge(this.dsInfoGroup.ReaderGroupMen);
            foc.InitialData();
            if (dti.ReaderGroupMen.Count >= 1)
            {
                bool lb = foc.InitialData(dti);
                if (!lb)
                {
                    foc.Dispose();
                    return;
                }
            }
            if (foc.ShowDialog() == DialogResult.OK)
            {
                // Clearing before the merge replaces the old recipients instead of adding to them;
                // each selected row is then stamped with the id from GetGroupId.
                dsInfoGroup.ReaderGroupMen.Clear();
                dsInfoGroup.ReaderGroupMen.Merge(foc.GetSelected());
                foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in dsInfoGroup.ReaderGroupMen.Rows)
                {
                    r.GroupId = vsGroupId;
                }
                this.ShowGroupMen();
            }
            foc.Dispose();
        }

        // 获取当前:收文组
        private string GetGroupId()
        {
            // Always returns an empty string, so callers filter, stamp and fetch groups by that
            // id.
            return "";
        }

        private void cbxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sGroupId = this.GetGroupId();
            this.GetGroupMen(sGroupId);
        }

        private void GetGroupMen(string vsGroupId)
        {
            // Builds a filter such as " GroupId = 'G1' " for the id "G1"; the matching rows
            // replace the current recipient table.
            dsInfo1.ReaderGroupMen.DefaultView.RowFilter = " GroupId = '" + vsGroupId + "' ";
            dsInfoGroup.ReaderGroupMen.Clear();
            dsInfoGroup.ReaderGroupMen.Merge(dsInfo1.ReaderGroupMen.DefaultView.ToTable());
            this.ShowGroupMen();
        }

        /// <summary>
        /// Joins the recipient names with a leading separator that Substring(1) drops: names "A"
        /// and "B" give ";A;B", shown as "A;B". An empty list becomes "  " so Substring(1) leaves a
        /// single space.
        /// </summary>
        private void ShowGroupMen()
        {
            string sMember = "";
            foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow r in dsInfoGroup.ReaderGroupMen.Rows)
            {
                sMember += ";" + r.OperatorName.Trim();
            }
            if (sMember.Length < 1) sMember = "  ";
            this.lbMenbers.Text = sMember.Substring(1);
        }

        private void btnInfoHis_Click(object sender, EventArgs e)
        {
            FrmInfoHistory fih = new FrmInfoHistory();
            if (!fih.InitialData())
            {
                fih.Dispose();
                return;
            }
            fih.Show();
        }

        private void FrmClient_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.S)
            {
                // Alt+S sends the message; KeyPreview lets the form see this key before the
                // focused control.
                btnSend.PerformClick();
            }
        }

        private void lbMenbers_MouseClick(object sender, MouseEventArgs e)
        {
            this.OptMembers();
        }

        private void pMtGroup_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button opens the group window; the right button shows cmsGroup, which
            // is attached to this picture box.
            if (e.Button == MouseButtons.Left)
            {
                FrmMtGroup fmg = new FrmMtGroup();
                if (fmg.ShowDialog() == DialogResult.OK)
                {
                    this.InitialData();
                }
                fmg.Dispose();
            }
        }

        private void AddGroup()
        {
            bool lb = false;
            FrmMtGroupEdit fmge = new FrmMtGroupEdit();
            fmge.Text = "组维护--增加组";
            GALDADEXServer.dsInfo dsInfTemp = new GALDADEXServer.dsInfo();
            dsInfTemp._operator.Merge(dsInfo1._operator);
            // Passes true, as PasteGroup does, while ModifyGroup passes false for an existing
            // group.
            lb = fmge.InitialData(dsInfTemp, true);
            if (!lb)
            {
                fmge.Dispose();
            }
            else
            {
                if (fmge.ShowDialog() == DialogResult.OK)
                {
                    this.InitialData();
                    lb = true;
                }
                fmge.Dispose();
            }
        }
        
        private void ModifyGroup()
        {
            bool lb = this.CheckCanDo();
            if (!lb) return;
            lb = false;
            string sGroupId = this.GetGroupId();
            FrmMtGroupEdit fmge = new FrmMtGroupEdit();
            fmge.Text = "组维护--修改组";
            GALDADEXServer.dsInfo dsInfTemp = new GALDADEXServer.dsInfo();
            dsInfTemp._operator.Merge(dsInfo1._operator);
            ServerClient client = new ServerClient();
            // Adds the stored definition of the group whose id GetGroupId returns to the operator
            // rows before the editor is initialised.
            dsInfTemp.Merge(client.GetGroupInfoById(sGroupId));
            lb = fmge.InitialData(dsInfTemp, false);
            if (!lb)
            {
                fmge.Dispose();
            }
            else
            {
                if (fmge.ShowDialog() == DialogResult.OK)
                {
                    this.InitialData();
                    lb = true;
                }
                fmge.Dispose();
            }
        }

        private bool CheckCanDo()
        {
            // Always returns true, so ModifyGroup and CopyGroup always go ahead.
            return true;
        }

        private void DeleteGroup()
        {
        }

        private void CopyGroup()
        {
            bool lb = this.CheckCanDo();
            if (!lb) return;
            iCopyInfo = new GALDADEXServer.dsInfo();
            // Copies the current recipient table into a new dataset, so later recipient changes do
            // not alter the copy.
            iCopyInfo.ReaderGroupMen.Merge(dsInfoGroup.ReaderGroupMen);
            AppTools.ShowMessage("〖拷贝〗组成功！");
        }

        private void PasteGroup()
        {
            bool lb = (iCopyInfo != null);
            if (!lb)
            {
                AppTools.ShowMessage("没有〖拷贝〗组，不能继续！");
            }
            else
            {
                lb = false;
                FrmMtGroupEdit fmge = new FrmMtGroupEdit();
                fmge.Text = "组维护--增加组";
                GALDADEXServer.dsInfo dsInfTemp = new GALDADEXServer.dsInfo();
                dsInfTemp._operator.Merge(dsInfo1._operator);
                // Seeds the "add group" editor with the copied members, so pasting creates a new
                // group from them.
                dsInfTemp.ReaderGroupMen.Merge(iCopyInfo.ReaderGroupMen);
                lb = fmge.InitialData(dsInfTemp, true);
                if (!lb)
                {
                    fmge.Dispose();
                }
                else
                {
                    if (fmge.ShowDialog() == DialogResult.OK)
                    {
                        this.InitialData();
                        lb = true;
                    }
                    fmge.Dispose();
                }
            }
        }

        private void tmAdd_Click(object sender, EventArgs e)
        {
            this.AddGroup();
        }

        private void tmModify_Click(object sender, EventArgs e)
        {
            this.ModifyGroup();
        }

        private void tmDelete_Click(object sender, EventArgs e)
        {
            this.DeleteGroup();
        }

        private void tmCopy_Click(object sender, EventArgs e)
        {
            this.CopyGroup();
        }

        private void tmPaste_Click(object sender, EventArgs e)
        {
            this.PasteGroup();
        }

        private void txtInfo_KeyUp(object sender, KeyEventArgs e)
        {
            // Two Return key-ups in a row send: Enter, Enter sends; Enter, a, Enter does not,
            // since any other key resets the flag.
            if (e.KeyCode == Keys.Return)
            {
                if (ibSend)
                {
                    btnSend.PerformClick();
                    ibSend = false;
                }
                else
                    ibSend = true;
            }
            else
                ibSend = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    foreach (ListViewItem lvi in lvFile.Items)
                    {
                        if (lvi.Name == openFileDialog1.SafeFileNames[i]) lvFile.Items.Remove(lvi);
                    }
                    ListViewItem li = new ListViewItem(openFileDialog1.FileNames[i], 1);
                    li.Text = openFileDialog1.FileNames[i];
                    li.Name = openFileDialog1.SafeFileNames[i];
                    this.lvFile.Items.Add(li);
                }
            }

        }

        /// <summary>
        /// Removes only the first selected attachment, and only after the user confirms.
        /// </summary>
        private void lvFile_DoubleClick(object sender, EventArgs e)
        {
            if (lvFile.SelectedItems == null || lvFile.SelectedItems.Count < 1) return;
            if (System.Windows.Forms.MessageBox.Show("确定要删除当前附件吗?", "询问", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                lvFile.Items.Remove(lvFile.SelectedItems[0]);
        }

        /// <summary>
        /// For each chosen file, items whose Name equals its bare file name are removed before the
        /// full path is added. Picking C:\a\x.txt while D:\b\x.txt is listed therefore replaces the
        /// older entry, so no two attachments share a file name.
        /// </summary>
        private void btnFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    foreach (ListViewItem lvi in lvFile.Items)
                    {
                        if (lvi.Name == openFileDialog1.SafeFileNames[i]) lvFile.Items.Remove(lvi);
                    }
                    ListViewItem li = new ListViewItem(openFileDialog1.FileNames[i], 1);
                    li.Text = openFileDialog1.FileNames[i];
                    li.Name = openFileDialog1.SafeFileNames[i];
                    this.lvFile.Items.Add(li);
                }
                // The attachment list starts hidden and becomes visible once files are added; a
                // successful send hides it again.
                lvFile.Visible = true;
            }
        }

    }

}
