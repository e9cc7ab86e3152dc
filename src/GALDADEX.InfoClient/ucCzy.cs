/*
 * Shows the chosen operator as a bordered label and opens a selection dialog on left click.
 * InitialData merges operator rows into the label's own dataset and sets the default text. OptCzy
 * hands that dataset to the dialog and copies the returned selection into its ReaderGroupMen
 * table. GetId and GetName return the stored id and name.
 */
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALDADEX.InfoClient.GALDADEXServer;


namespace GALDADEX.InfoClient
{
	public sealed class ucCzy : System.Windows.Forms.Label
	{
		private dsInfo dsInfo1;
		private System.ComponentModel.Container components = null;
		string isTitleText = "收信人";
		[Description("弹出窗口标题包含的内容")]
		public string titleText
		{
			get
			{
				return isTitleText;
			}
			set
			{
				isTitleText = value ;
			}
		}
		string isOperatorId = "";
		string isOperatorName = "";
		bool ibCanDxxz = false;
		[Description("是否可以选择多个操作员")]
		public bool canDxxz
		{
			get
			{
				return ibCanDxxz;
			}
			set
			{
				ibCanDxxz = value;
			}
		}
		public ucCzy()
		{
			// 该调用是设计器所必需的。
			InitializeComponent();
		}
		// 装入或修改此对象的 初始化数据
		public bool InitialData(dsInfo.operatorDataTable vOperator) 
		{
			// Rows are merged, not replaced, so rows loaded by earlier calls stay in the table.
			this.dsInfo1._operator.Merge(vOperator);
			// In multi-select mode the ID is empty and the name is a fixed prompt. In
			// single-select mode the ID is empty and the name is a fixed label.
			if (ibCanDxxz)
			{
				isOperatorName = "没有选择操作员";
				isOperatorId = "";
			} 
			else
			{
				isOperatorId = "";
				isOperatorName = "所有";
			}
			this.Text = isOperatorName;
			return true;
		}
		public bool OptCzy()
		{
			FrmOptCzy frmSel = new FrmOptCzy();
			frmSel.Text = "选择" + titleText;
			frmSel.canDxxz = ibCanDxxz;
			frmSel.xzSxz = false;
			frmSel.InitialData();
			// If the dialog rejects the data, it is disposed and false is returned; the stored id,
			// name and text are left unchanged.
			if (!frmSel.InitialData(dsInfo1))
			{
				frmSel.Dispose();
				return false;
			}
			bool lbSelected = false;
			if (frmSel.ShowDialog() == DialogResult.OK)
			{
				// Clearing first makes the new selection replace the previous one instead of
				// adding to it.
				dsInfo1.ReaderGroupMen.Clear();
				dsInfo1.ReaderGroupMen.Merge(frmSel.GetSelected());
				lbSelected = true;
				// In multi-select mode the id and name keep their earlier values, and the chosen
				// operators are kept only in ReaderGroupMen.
				if (!ibCanDxxz)
				{
					isOperatorId = dsInfo1.ReaderGroupMen[0].OperatorId;
					isOperatorName = dsInfo1.ReaderGroupMen[0].OperatorName;
				}
				this.Text = isOperatorName;
			}
			frmSel.Dispose();
			return lbSelected;
		}
		// 获得当前选择的操作员ID
		public string GetId()
		{
			return isOperatorId;
		}
		public string GetName()
		{
			return isOperatorName;
		}
		private void ucCzy_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				OptCzy();
		}
		/// <summary>
		/// Only the stored values change; the displayed Text stays as it was.
		/// </summary>
		public void SetData(string vsOperatorId, string vsOperatorName)
		{
			isOperatorId = vsOperatorId;
			isOperatorName = vsOperatorName;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码
		private void InitializeComponent()
		{
			this.dsInfo1 = new dsInfo();
			((System.ComponentModel.ISupportInitialize)(this.dsInfo1)).BeginInit();
			this.SuspendLayout();
			// 
			// dsInfo1
			// 
			this.dsInfo1.DataSetName = "dsInfo";
			this.dsInfo1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// ucCzy
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Size = new System.Drawing.Size(100, 21);
			this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ucCzy_MouseClick);
			((System.ComponentModel.ISupportInitialize)(this.dsInfo1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
