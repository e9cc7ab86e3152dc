using System;
using System.Data;

namespace XSDClient
{
    /// <summary>
    /// 客户端信息的类型化数据集：PraseInfo 表保存解析出的键值对（KeyName、KeyValue、KeyCode）。
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class dsClient : DataSet
    {
        public class PraseInfoDataTable : DataTable
        {
            public PraseInfoDataTable() : base("PraseInfo")
            {
                Columns.Add("KeyName", typeof(string));
                Columns.Add("KeyValue", typeof(string));
                Columns.Add("KeyCode", typeof(string));
            }

            public PraseInfoRow NewPraseInfoRow()
            {
                return (PraseInfoRow)NewRow();
            }

            public void AddPraseInfoRow(PraseInfoRow vRow)
            {
                Rows.Add(vRow);
            }

            protected override DataTable CreateInstance()
            {
                return new PraseInfoDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(PraseInfoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder vBuilder)
            {
                return new PraseInfoRow(vBuilder);
            }
        }

        public class PraseInfoRow : DataRow
        {
            internal PraseInfoRow(DataRowBuilder vBuilder) : base(vBuilder)
            {
            }

            public string KeyName
            {
                get { return (string)this["KeyName"]; }
                set { this["KeyName"] = value; }
            }

            public string KeyValue
            {
                get { return (string)this["KeyValue"]; }
                set { this["KeyValue"] = value; }
            }

            public string KeyCode
            {
                get { return (string)this["KeyCode"]; }
                set { this["KeyCode"] = value; }
            }

            public bool IsKeyNameNull()
            {
                return IsNull("KeyName");
            }

            public bool IsKeyValueNull()
            {
                return IsNull("KeyValue");
            }

            public bool IsKeyCodeNull()
            {
                return IsNull("KeyCode");
            }
        }
    }
}
