using System.Data;

namespace XSDClient.XSDServer
{
    /// <summary>
    /// 与授权服务器往来的类型化数据集（作为 WCF 消息体传送）：登录信息、注册信息、注册明细，各列均为字符串。
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class dsServer : DataSet
    {
        private LogInfoDataTable itLogInfo;
        private RegInfoDataTable itRegInfo;
        private RegInfoDetailDataTable itRegInfoDetail;

        public dsServer()
        {
            DataSetName = "dsServer";
            itLogInfo = new LogInfoDataTable();
            itRegInfo = new RegInfoDataTable();
            itRegInfoDetail = new RegInfoDetailDataTable();
            Tables.Add(itLogInfo);
            Tables.Add(itRegInfo);
            Tables.Add(itRegInfoDetail);
        }

        public LogInfoDataTable LogInfo
        {
            get { return itLogInfo; }
        }

        public RegInfoDataTable RegInfo
        {
            get { return itRegInfo; }
        }

        public RegInfoDetailDataTable RegInfoDetail
        {
            get { return itRegInfoDetail; }
        }

        private static void AddStringColumns(DataTable vTable, params string[] vsNames)
        {
            foreach (string _sName in vsNames)
                vTable.Columns.Add(_sName, typeof(string));
        }

        public class LogInfoDataTable : DataTable
        {
            public LogInfoDataTable() : base("LogInfo")
            {
                AddStringColumns(this, "ComputerName", "IpAddress", "AppHandle", "SoftTypeId", "SoftTypeName", "DatabaseName", "SoftVersion", "BuildVersion");
            }

            public LogInfoRow NewLogInfoRow()
            {
                return (LogInfoRow)NewRow();
            }

            public void AddLogInfoRow(LogInfoRow vRow)
            {
                Rows.Add(vRow);
            }

            protected override DataTable CreateInstance()
            {
                return new LogInfoDataTable();
            }

            protected override System.Type GetRowType()
            {
                return typeof(LogInfoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder vBuilder)
            {
                return new LogInfoRow(vBuilder);
            }
        }

        public class LogInfoRow : DataRow
        {
            internal LogInfoRow(DataRowBuilder vBuilder) : base(vBuilder)
            {
            }
        }

        public class RegInfoDataTable : DataTable
        {
            public RegInfoDataTable() : base("RegInfo")
            {
                AddStringColumns(this, "CompanyName", "ClientNum", "YxqStart", "YxqDays", "YxqSn", "SoftTypeId", "SoftVersion", "RegValue");
            }

            public RegInfoRow NewRegInfoRow()
            {
                return (RegInfoRow)NewRow();
            }

            public void AddRegInfoRow(RegInfoRow vRow)
            {
                Rows.Add(vRow);
            }

            protected override DataTable CreateInstance()
            {
                return new RegInfoDataTable();
            }

            protected override System.Type GetRowType()
            {
                return typeof(RegInfoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder vBuilder)
            {
                return new RegInfoRow(vBuilder);
            }
        }

        public class RegInfoRow : DataRow
        {
            internal RegInfoRow(DataRowBuilder vBuilder) : base(vBuilder)
            {
            }

            public string RegValue
            {
                get { return (string)this["RegValue"]; }
                set { this["RegValue"] = value; }
            }
        }

        public class RegInfoDetailDataTable : DataTable
        {
            public RegInfoDetailDataTable() : base("RegInfoDetail")
            {
                AddStringColumns(this, "KeyName", "KeyValue", "KeyCode");
            }

            protected override DataTable CreateInstance()
            {
                return new RegInfoDetailDataTable();
            }
        }
    }
}
