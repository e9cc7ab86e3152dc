/*
 * Shows operators in a grid bound through bsOperator to dsInfo1 and returns the ticked ones as a
 * member table. A caller sets canDxxz and xzSxz, then calls InitialData(), which loads the
 * operators once and reloads the groups and the group combo. Picking a group runs DoGroupMen,
 * which filters that group's members and passes them to InitialData(vdsInfo) to set each
 * operator's Choosed flag. The OK button, or a double-click, sets DialogResult, after which the
 * caller reads GetSelected. dsInfo1 is shared state: it feeds the grid, stores group members and
 * also holds the result.
 */
namespace GALDADEX.InfoClient
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Modal dialog that lists operators and returns the picked ones as ReaderGroupMen rows through
    /// GetSelected.
    /// </summary>
    public sealed class FrmOptCzy : Form
    {
        /// <summary>
        /// Holds the operator rows shown in the grid plus the group and member tables. GetSelected
        /// rebuilds its ReaderGroupMen table as the returned selection.
        /// </summary>
        private GALDADEX.InfoClient.GALDADEXServer.dsInfo dsInfo1;
        /// <summary>
        /// Binds the grid to the "operator" table. txtFilter_TextChanged sets and clears its
        /// Filter.
        /// </summary>
        private BindingSource bsOperator;
        private Panel panel1;
        private GALDADEX.Pub.GALDADEXDataGridView dvOperator;
        private Button btnOk;
        private ComboBox cbxGroup;
        private Label lbGroup;
        private DataGridViewCheckBoxColumn choosedDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn operatoridDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn operatornameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dmDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn selectcodeDataGridViewTextBoxColumn;
        /// <summary>
        /// Defaults to true, so the check-box column shows unless a caller turns it off.
        /// </summary>
        private bool ibCanDxxz = true;
        private bool ibXzSxz = true;
        private IContainer components = null;
        private TextBox txtFilter;
        private Label label1;

        public FrmOptCzy()
        {
            this.InitializeComponent();
            this.dvOperator.SetDisplayFormat();
        }

        /// <summary>
        /// When false, the check-box column is hidden and GetSelected returns only the current grid
        /// row. Set it before InitialData() so the column visibility is applied.
        /// </summary>
        [Description("可以选择多条数据")]
        public bool canDxxz
        {
            get
            {
                return this.ibCanDxxz;
            }
            set
            {
                this.ibCanDxxz = value;
            }
        }

        /// <summary>
        /// When false, the group label and combo are hidden. Set it before InitialData().
        /// </summary>
        public bool xzSxz
        {
            get
            {
                return this.ibXzSxz;
            }
            set
            {
                this.ibXzSxz = value;
            }
        }

        /// <summary>
        /// Marks each operator "Y" if its trimmed id appears in vdsInfo.ReaderGroupMen, otherwise
        /// "N". Every row is overwritten, so earlier ticks are lost.
        /// </summary>
        public bool InitialData(GALDADEX.InfoClient.GALDADEXServer.dsInfo vdsInfo)
        {
            // Example: an operator whose id is stored as "A01  " is looked up as 'A01', so a
            // member row must hold the trimmed id to count as a match. Returns true in every case,
            // and an exception from Select is not caught here.
            foreach (GALDADEX.InfoClient.GALDADEXServer.dsInfo.operatorRow row in this.dsInfo1._operator.Rows)
            {
                // Single quotes are doubled so an id such as O'Neil stays one literal in the
                // Select expression.
                if (vdsInfo.ReaderGroupMen.Select(" OperatorId = '" + row.operator_id.Trim().Replace("'", "''") + "' ").GetLength(0) < 1)
                {
                    row.Choosed = "N";
                    continue;
                }
                row.Choosed = "Y";
            }
            return true;
        }

        public void InitialData()
        {
            // Holds the last stage reached ("A001" to "F001") so the error message shows where
            // loading stopped.
            string lsStage = "";
            try
            {
                lsStage = "A001";
                // Cleared first so rows left over from an earlier call do not stay beside the
                // freshly merged ones.
                this.dsInfo1.ReaderGroup.Clear();
                this.dsInfo1.ReaderGroupMen.Clear();
                lsStage = "B001";
                // Choosed must be writable before the grid or InitialData(vdsInfo) assigns "Y"/"N"
                // to it.
                this.dsInfo1._operator.ChoosedColumn.ReadOnly = false;
                if (this.canDxxz == false)
                {
                    this.dvOperator.Columns["Choosed"].Visible = false;
                }
                if (this.xzSxz == false)
                {
                    this.lbGroup.Visible = false;
                    this.cbxGroup.Visible = false;
                }
                // Only the ReaderGroup and ReaderGroupMen tables of this temporary dataset are
                // copied into dsInfo1 below.
                GALDADEX.InfoClient.GALDADEXServer.dsInfo dsInfo = new GALDADEX.InfoClient.GALDADEXServer.dsInfo();
                ServerClient client = new ServerClient();
                // Operators are fetched only once per form. Groups and members are reloaded on
                // every call.
                if (this.dsInfo1._operator.Count <= 0)
                {
                    this.dsInfo1._operator.Merge(client.GetCkzOperator()._operator);
                }
                dsInfo.Merge(client.GetGroupInfo());
                lsStage = "C001";
                this.dsInfo1.ReaderGroup.Merge(dsInfo.ReaderGroup);
                this.dsInfo1.ReaderGroupMen.Merge(dsInfo.ReaderGroupMen);
                lsStage = "D001";
                // Cleared so that calling InitialData() again does not list the groups twice.
                this.cbxGroup.Items.Clear();
                foreach (GALDADEX.InfoClient.GALDADEXServer.dsInfo.ReaderGroupRow row in this.dsInfo1.ReaderGroup.Rows)
                {
                    // The name is padded to 100 characters and the id is appended after it.
                    // cbxGroup_SelectedIndexChanged reads the id from position 100, so a name
                    // longer than 100 characters would shift the id.
                    this.cbxGroup.Items.Add(row.GroupName.PadRight(100, ' ') + row.GroupId);
                }
                lsStage = "E001";
                // With no groups the combo stays empty, no preselection runs and the Choosed
                // values are left as they are.
                if (this.cbxGroup.Items.Count >= 1)
                {
                    // Setting the index raises SelectedIndexChanged, which preselects the members
                    // of the first group.
                    this.cbxGroup.SelectedIndex = 0;
                }
                lsStage = "F001";
            }
            catch (Exception exception)
            {
                // Example: if GetCkzOperator throws, lsStage is still "B001", so the message
                // starts with B001. The form stays open with whatever was loaded before the
                // failure.
                GALDADEX.Pub.AppTools.ShowMessage(lsStage + "初始化收信人组失败！\n" + exception.Message);
            }
        }

        private void DoGroupMen(string vsGroupId)
        {
            // Example: vsGroupId "G1" gives the filter " GroupId = 'G1' ". The members of G1
            // become "Y" and every other operator becomes "N".
            GALDADEX.InfoClient.GALDADEXServer.dsInfo dsInfo = new GALDADEX.InfoClient.GALDADEXServer.dsInfo();
            // The filter is left on the shared DefaultView. ToTable copies only the rows of this
            // group, and InitialData(vdsInfo) then ticks them.
            this.dsInfo1.ReaderGroupMen.DefaultView.RowFilter = " GroupId = '" + vsGroupId.Replace("'", "''") + "' ";
            dsInfo.ReaderGroupMen.Clear();
            dsInfo.ReaderGroupMen.Merge(this.dsInfo1.ReaderGroupMen.DefaultView.ToTable());
            this.InitialData(dsInfo);
        }

        public GALDADEX.InfoClient.GALDADEXServer.dsInfo.ReaderGroupMenDataTable GetSelected()
        {
            // Both EndEdit calls commit a check box that is still being edited, so its value is
            // seen below.
            this.dvOperator.EndEdit();
            this.bsOperator.EndEdit();
		    // The same table that holds the loaded group members is cleared and reused for the
		    // result. After this call, group preselection finds no members until InitialData()
		    // runs again.
		    this.dsInfo1.ReaderGroupMen.Clear();
			// Made writable because the rows built below assign OperatorName.
			this.dsInfo1.ReaderGroupMen.OperatorNameColumn.ReadOnly = false;
		    if (this.ibCanDxxz)
		    {
                foreach (GALDADEX.InfoClient.GALDADEXServer.dsInfo.operatorRow row in this.dsInfo1._operator.Rows)
			    {
				    // Only rows whose flag is exactly "Y", the check box TrueValue, are copied.
				    if (row.Choosed != "Y")
				    {
                        continue;
				    }
                    GALDADEX.InfoClient.GALDADEXServer.dsInfo.ReaderGroupMenRow drMember = this.dsInfo1.ReaderGroupMen.NewReaderGroupMenRow();
				    drMember.OperatorId = row.operator_id;
				    // The name is trimmed, while the id is copied as stored.
				    drMember.OperatorName = row.operator_name.Trim();
				    // "GroupNewMen" tags rows built here rather than loaded from a group.
				    drMember.GroupId = "GroupNewMen";
				    this.dsInfo1.ReaderGroupMen.AddReaderGroupMenRow(drMember);
			    }
		    }
		    else
		    {
			    if (this.dvOperator.CurrentRow == null)
			    {
				    // With no current row, the result is an empty table.
				    return this.dsInfo1.ReaderGroupMen;
			    }
			    GALDADEX.InfoClient.GALDADEXServer.dsInfo.ReaderGroupMenRow drMember = this.dsInfo1.ReaderGroupMen.NewReaderGroupMenRow();
			    // Values are read from the grid cells of the current row, which lies within any
			    // quick-search filter in effect.
			    drMember.OperatorId = this.dvOperator.CurrentRow.Cells["operator_id"].Value.ToString();
			    drMember.OperatorName = this.dvOperator.CurrentRow.Cells["operator_Name"].Value.ToString();
			    drMember.GroupId = "GroupNewMen";
			    this.dsInfo1.ReaderGroupMen.AddReaderGroupMenRow(drMember);
		    }
		    return this.dsInfo1.ReaderGroupMen;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a pending check-box edit before the dialog closes, so GetSelected sees
                // it.
                this.dvOperator.EndEdit();
                this.bsOperator.EndEdit();
                // A current row is required in both modes before the dialog closes with OK.
                if (this.dvOperator.CurrentRow == null)
                {
                    GALDADEX.Pub.AppTools.ShowMessage("没有选择数据！");
                }
                else
                {
                    // Setting DialogResult on a modal form closes it. The caller is expected to
                    // call GetSelected afterwards.
                    base.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception exception)
            {
                GALDADEX.Pub.AppTools.ShowMessage("确认出错！", exception);
            }
        }

        private void dvOperator_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.Button != MouseButtons.Left) || (e.RowIndex < 0))
            {
                return;
            }
            // Double-clicking ticks the row and confirms at once. Header clicks (RowIndex -1) and
            // other buttons are ignored.
            this.dvOperator.Rows[e.RowIndex].Cells["Choosed"].Value = "Y";
            // PerformClick runs btnOk_Click, so the current-row check and the OK result work as
            // for a button press.
            this.btnOk.PerformClick();
        }

        private void cbxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only entries longer than 100 characters carry an id after the padding.
            if ((this.cbxGroup.Text == null) || (this.cbxGroup.Text.Length <= 100))
            {
                return;
            }
            // Example: "Sales" padded to 100 characters plus "G07" is 103 characters long.
            // Substring(100) gives "G07", which is passed to DoGroupMen.
            this.DoGroupMen(this.cbxGroup.Text.Substring(100).Trim());
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            if (this.txtFilter.Text.Length <= 0)
            {
                this.bsOperator.RemoveFilter();
            }
            else
            {
                // Matches select_code anywhere in the text. Quotes are doubled for the filter
                // expression, and empty text removes the filter.
                this.bsOperator.Filter = " select_code like '%" + this.txtFilter.Text.Replace("'", "''") + "%' ";
            }
        }

        
        /// <summary>
        /// components holds bsOperator, which was created with this container, so disposing the
        /// form also disposes the binding source.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and the bindings. AutoGenerateColumns is false, so only the five
        /// defined columns exist, and dm and select_code are hidden. The Choosed check box maps
        /// "Y"/"N" strings to ticked/unticked, which is why every method compares and assigns those
        /// two strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            this.dsInfo1 = new GALDADEX.InfoClient.GALDADEXServer.dsInfo();
            this.bsOperator = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxGroup = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.lbGroup = new System.Windows.Forms.Label();
            this.dvOperator = new GALDADEX.Pub.GALDADEXDataGridView();
            this.choosedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.operatoridDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operatornameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dmDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.selectcodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dsInfo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsOperator)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvOperator)).BeginInit();
            base.SuspendLayout();
            this.dsInfo1.DataSetName = "dsInfo";
            this.dsInfo1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.bsOperator.DataMember = "operator";
            this.bsOperator.DataSource = this.dsInfo1;
            this.panel1.Controls.Add(this.txtFilter);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cbxGroup);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.lbGroup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(406, 37);
            this.panel1.TabIndex = 1;
            this.txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilter.Location = new System.Drawing.Point(41, 7);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(93, 21);
            this.txtFilter.TabIndex = 0;
            this.txtFilter.TextChanged += new System.EventHandler(txtFilter_TextChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "速查";
            this.cbxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGroup.FormattingEnabled = true;
            this.cbxGroup.Location = new System.Drawing.Point(192, 7);
            this.cbxGroup.Name = "cbxGroup";
            this.cbxGroup.Size = new System.Drawing.Size(97, 20);
            this.cbxGroup.TabIndex = 1;
            this.cbxGroup.SelectedIndexChanged += new System.EventHandler(cbxGroup_SelectedIndexChanged);
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(333, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "选择";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(btnOk_Click);
            this.lbGroup.AutoSize = true;
            this.lbGroup.Location = new System.Drawing.Point(150, 11);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(41, 12);
            this.lbGroup.TabIndex = 1;
            this.lbGroup.Text = "收信组";
            this.dvOperator.AllowUserToAddRows = false;
            this.dvOperator.AllowUserToDeleteRows = false;
            this.dvOperator.AllowUserToResizeColumns = false;
            this.dvOperator.AllowUserToResizeRows = false;
            this.dvOperator.AutoGenerateColumns = false;
            this.dvOperator.BackgroundColor = Color.White;
            this.dvOperator.BorderStyle=System.Windows.Forms.BorderStyle.Fixed3D;
            this.dvOperator.CanDesignDisplayFormat = true;
            this.dvOperator.CanFilter = true;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = SystemColors.Control;
            style.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dvOperator.ColumnHeadersDefaultCellStyle = style;
            this.dvOperator.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dvOperator.Columns.AddRange(new DataGridViewColumn[] { this.choosedDataGridViewCheckBoxColumn, this.operatoridDataGridViewTextBoxColumn, this.operatornameDataGridViewTextBoxColumn, this.dmDataGridViewTextBoxColumn, this.selectcodeDataGridViewTextBoxColumn });
            this.dvOperator.DataSource = this.bsOperator;
            this.dvOperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvOperator.DxxzColumnName = "Choosed";
            this.dvOperator.DxxzValue = "Y";
            this.dvOperator.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dvOperator.Location = new System.Drawing.Point(0, 37);
            this.dvOperator.Name = "dvOperator";
            this.dvOperator.ReadOnly = true;
            this.dvOperator.RowTemplate.Height = 23;
            this.dvOperator.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dvOperator.Size = new System.Drawing.Size(406, 370);
            this.dvOperator.TabIndex = 1;
            this.dvOperator.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(dvOperator_CellMouseDoubleClick);
            this.choosedDataGridViewCheckBoxColumn.DataPropertyName = "Choosed";
            this.choosedDataGridViewCheckBoxColumn.FalseValue = "N";
            this.choosedDataGridViewCheckBoxColumn.HeaderText = "";
            this.choosedDataGridViewCheckBoxColumn.Name = "Choosed";
            this.choosedDataGridViewCheckBoxColumn.ReadOnly = true;

            this.choosedDataGridViewCheckBoxColumn.Resizable = DataGridViewTriState.True;
            this.choosedDataGridViewCheckBoxColumn.TrueValue = "Y";
            this.choosedDataGridViewCheckBoxColumn.Width = 45;
            this.operatoridDataGridViewTextBoxColumn.DataPropertyName = "operator_id";
            this.operatoridDataGridViewTextBoxColumn.HeaderText = "代码";
            this.operatoridDataGridViewTextBoxColumn.Name = "operator_id";
            this.operatoridDataGridViewTextBoxColumn.ReadOnly = true;
            this.operatoridDataGridViewTextBoxColumn.Width = 60;
            this.operatornameDataGridViewTextBoxColumn.DataPropertyName = "operator_name";
            this.operatornameDataGridViewTextBoxColumn.HeaderText = "姓名";
            this.operatornameDataGridViewTextBoxColumn.Name = "operator_name";
            this.operatornameDataGridViewTextBoxColumn.ReadOnly = true;
            this.operatornameDataGridViewTextBoxColumn.Width = 140;
            this.dmDataGridViewTextBoxColumn.DataPropertyName = "dm";
            this.dmDataGridViewTextBoxColumn.HeaderText = "速记码";
            this.dmDataGridViewTextBoxColumn.Name = "dmDataGridViewTextBoxColumn";
            this.dmDataGridViewTextBoxColumn.ReadOnly = true;
            this.dmDataGridViewTextBoxColumn.Visible = false;
            this.dmDataGridViewTextBoxColumn.Width = 74;
            this.selectcodeDataGridViewTextBoxColumn.DataPropertyName = "select_code";
            this.selectcodeDataGridViewTextBoxColumn.HeaderText = "select_code";
            this.selectcodeDataGridViewTextBoxColumn.Name = "selectcodeDataGridViewTextBoxColumn";
            this.selectcodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.selectcodeDataGridViewTextBoxColumn.Visible = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(406, 407);
            base.Controls.Add(this.dvOperator);
            base.Controls.Add(this.panel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmOptCzy";
            base.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择收信人";
            base.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.dsInfo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsOperator)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvOperator)).EndInit();
            base.ResumeLayout(false);
        }
    }
}
