using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 表格：显示格式来自 AppTools.appData.GetDisplayFormat（植入点为"窗体名.表格名"），
    /// 设置了多选列（DxxzColumnName）时，点击一行在 DxxzValue 与未选值之间切换
    /// </summary>
    public class GALDADEXDataGridView : DataGridView
    {
        private bool ibCanDesignDisplayFormat = false;
        private bool ibCanFilter = false;
        private string isDxxzColumnName = "";
        private string isDxxzValue = "";

        [Description("可以设计显示格式")]
        public bool CanDesignDisplayFormat
        {
            get { return ibCanDesignDisplayFormat; }
            set { ibCanDesignDisplayFormat = value; }
        }

        [Description("可以过滤")]
        public bool CanFilter
        {
            get { return ibCanFilter; }
            set { ibCanFilter = value; }
        }

        [Description("多选列名")]
        public string DxxzColumnName
        {
            get { return isDxxzColumnName; }
            set { isDxxzColumnName = value; }
        }

        [Description("多选列的选中值")]
        public string DxxzValue
        {
            get { return isDxxzValue; }
            set { isDxxzValue = value; }
        }

        /// <summary>
        /// 对象的植入点：窗体名.表格名
        /// </summary>
        public string GetObjectSite()
        {
            Form lForm = FindForm();
            return (lForm == null ? "" : lForm.Name) + "." + Name;
        }

        /// <summary>
        /// 应用显示格式：每列一行"列名\t标题\t宽度\t是否显示(Y/N)"，行序即显示顺序；
        /// 没有显示格式时保持设计的样式
        /// </summary>
        public void SetDisplayFormat()
        {
            string lsId = "", lsFormat = "", lsOperatorId = "";
            try
            {
                if (!AppTools.appData.GetDisplayFormat(GetObjectSite(), ref lsId, ref lsFormat, ref lsOperatorId)) return;
                if (string.IsNullOrEmpty(lsFormat)) return;
                int liIndex = 0;
                foreach (string lsLine in lsFormat.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] lsValues = lsLine.Split('\t');
                    DataGridViewColumn lColumn = FindColumn(lsValues[0]);
                    if (lColumn == null) continue;
                    if (lsValues.Length > 1) lColumn.HeaderText = lsValues[1];
                    if (lsValues.Length > 2) lColumn.Width = int.Parse(lsValues[2]);
                    if (lsValues.Length > 3) lColumn.Visible = lsValues[3] != "N";
                    lColumn.DisplayIndex = Math.Min(liIndex, Columns.Count - 1);
                    liIndex++;
                }
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("设置显示格式失败！" + ex.Message);
            }
        }

        private DataGridViewColumn FindColumn(string vsName)
        {
            foreach (DataGridViewColumn lColumn in Columns)
            {
                if (lColumn.Name == vsName || lColumn.DataPropertyName == vsName) return lColumn;
            }
            return null;
        }

        /// <summary>
        /// 点击一行：多选列在选中值与未选值之间切换（只读表格也可以）
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex < 0 || string.IsNullOrEmpty(DxxzColumnName)) return;
            DataGridViewColumn lColumn = FindColumn(DxxzColumnName);
            if (lColumn == null) return;
            object lFalseValue = "";
            if (lColumn is DataGridViewCheckBoxColumn) lFalseValue = (lColumn as DataGridViewCheckBoxColumn).FalseValue;
            DataGridViewCell lCell = Rows[e.RowIndex].Cells[lColumn.Index];
            if (lCell.Value != null && lCell.Value.ToString() == DxxzValue)
                lCell.Value = lFalseValue;
            else
                lCell.Value = DxxzValue;
        }
    }
}
