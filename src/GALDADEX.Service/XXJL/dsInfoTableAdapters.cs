namespace GALDADEX.Service.XXJL.dsInfoTableAdapters
{
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// 数据表适配器：按主键生成带参数的新增、修改、删除语句
    /// </summary>
    public class dsInfoTableAdapter : Component
    {
        private SqlDataAdapter iAdapter = new SqlDataAdapter();
        private string isDbTable;
        private string isDsTable;
        private string isKey;
        private bool ibIdentity;
        private string[] iaColumns;

        /// <param name="vsDbTable">数据库表名</param>
        /// <param name="vsDsTable">数据集中的表名</param>
        /// <param name="vsKey">主键列</param>
        /// <param name="vbIdentity">主键由数据库自动编号</param>
        /// <param name="vaColumns">其余要保存的列</param>
        protected dsInfoTableAdapter(string vsDbTable, string vsDsTable, string vsKey, bool vbIdentity, params string[] vaColumns)
        {
            isDbTable = vsDbTable;
            isDsTable = vsDsTable;
            isKey = vsKey;
            ibIdentity = vbIdentity;
            iaColumns = vaColumns;

            string lsInsCols = vbIdentity ? "" : "," + vsKey;
            string lsInsVals = vbIdentity ? "" : ",@" + vsKey;
            string lsSet = "";
            foreach (string lsCol in vaColumns)
            {
                lsInsCols += "," + lsCol;
                lsInsVals += ",@" + lsCol;
                lsSet += "," + lsCol + " = @" + lsCol;
            }
            iAdapter.InsertCommand = NewCommand("insert into " + vsDbTable + " (" + lsInsCols.Substring(1) + ") values (" + lsInsVals.Substring(1) + ")", !vbIdentity, false);
            iAdapter.UpdateCommand = NewCommand("update " + vsDbTable + " set " + lsSet.Substring(1) + " where " + vsKey + " = @Original_" + vsKey, false, true);
            iAdapter.DeleteCommand = new SqlCommand("delete from " + vsDbTable + " where " + vsKey + " = @Original_" + vsKey);
            AddParameter(iAdapter.DeleteCommand, "@Original_" + vsKey, vsKey, DataRowVersion.Original);
        }

        private SqlCommand NewCommand(string vsSql, bool vbKey, bool vbOriginalKey)
        {
            SqlCommand lcmd = new SqlCommand(vsSql);
            if (vbKey) AddParameter(lcmd, "@" + isKey, isKey, DataRowVersion.Current);
            foreach (string lsCol in iaColumns)
                AddParameter(lcmd, "@" + lsCol, lsCol, DataRowVersion.Current);
            if (vbOriginalKey) AddParameter(lcmd, "@Original_" + isKey, isKey, DataRowVersion.Original);
            return lcmd;
        }

        private static void AddParameter(SqlCommand vcmd, string vsName, string vsColumn, DataRowVersion vVersion)
        {
            SqlParameter lParam = new SqlParameter();
            lParam.ParameterName = vsName;
            lParam.SourceColumn = vsColumn;
            lParam.SourceVersion = vVersion;
            vcmd.Parameters.Add(lParam);
        }

        public SqlConnection Connection
        {
            get { return iAdapter.InsertCommand.Connection; }
            set
            {
                iAdapter.InsertCommand.Connection = value;
                iAdapter.UpdateCommand.Connection = value;
                iAdapter.DeleteCommand.Connection = value;
            }
        }

        public SqlTransaction Transaction
        {
            get { return iAdapter.InsertCommand.Transaction; }
            set
            {
                iAdapter.InsertCommand.Transaction = value;
                iAdapter.UpdateCommand.Transaction = value;
                iAdapter.DeleteCommand.Transaction = value;
            }
        }

        public int Update(dsInfo dataSet)
        {
            return iAdapter.Update(dataSet.Tables[isDsTable]);
        }

        public int Update(DataTable dataTable)
        {
            return iAdapter.Update(dataTable);
        }

        /// <summary>
        /// 按条件读取本表记录(在当前连接和事务中)
        /// </summary>
        protected void Fill(DataTable vTable, string vsWhere, string vsParam, object vValue)
        {
            string lsCols = isKey;
            foreach (string lsCol in iaColumns)
                lsCols += "," + lsCol;
            SqlCommand lcmd = new SqlCommand("select " + lsCols + " from " + isDbTable + " where " + vsWhere, Connection, Transaction);
            lcmd.Parameters.AddWithValue(vsParam, vValue);
            new SqlDataAdapter(lcmd).Fill(vTable);
        }
    }

    public class InfoRecordTableAdapter : dsInfoTableAdapter
    {
        public InfoRecordTableAdapter() : base("InfoRecord", "InfoRecord", "InfoId", false, "FsrId", "FsDate", "InfoContent") { }
    }

    public class InfoReaderTableAdapter : dsInfoTableAdapter
    {
        public InfoReaderTableAdapter() : base("InfoReader", "InfoReader", "JlId", true, "InfoId", "CkrId", "IsRead") { }
    }

    public class InfoRecordFileTableAdapter : dsInfoTableAdapter
    {
        public InfoRecordFileTableAdapter() : base("InfoRecordFile", "InfoRecordFile", "FId", false, "InfoId", "FName") { }
    }

    public class InfoRecordFileBlobTableAdapter : dsInfoTableAdapter
    {
        public InfoRecordFileBlobTableAdapter() : base("InfoRecordFileBlob", "InfoRecordFileBlob", "FName", false, "FBlob", "FLength") { }
    }

    public class ReaderGroupTableAdapter : dsInfoTableAdapter
    {
        public ReaderGroupTableAdapter() : base("ReaderGroup", "ReaderGroup", "GroupId", false, "GroupName", "OperatorId") { }
    }

    public class ReaderGroupMenTableAdapter : dsInfoTableAdapter
    {
        public ReaderGroupMenTableAdapter() : base("ReaderGroupMen", "ReaderGroupMen", "JlId", true, "GroupId", "OperatorId") { }
    }

    public class ReaderGroupMenSaveTableAdapter : dsInfoTableAdapter
    {
        public ReaderGroupMenSaveTableAdapter() : base("ReaderGroupMen", "ReaderGroupMenSave", "JlId", true, "GroupId", "OperatorId") { }

        /// <summary>
        /// 取分组的现有成员
        /// </summary>
        public dsInfo.ReaderGroupMenSaveDataTable GetData(string vsGroupId)
        {
            dsInfo.ReaderGroupMenSaveDataTable ldt = new dsInfo.ReaderGroupMenSaveDataTable();
            Fill(ldt, "GroupId = @GroupId", "@GroupId", vsGroupId ?? "");
            return ldt;
        }
    }
}
