// 信息交流数据集 dsInfo：服务端(GALDADEX.Service.XXJL)与信息客户端(GALDADEX.InfoClient.GALDADEXServer，编译符号 INFOCLIENT)共用此文件
#if INFOCLIENT
namespace GALDADEX.InfoClient.GALDADEXServer
#else
namespace GALDADEX.Service.XXJL
#endif
{
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// 信息交流数据集
    /// </summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlSchemaProvider("GetTypedDataSetSchema")]
    [XmlRoot("dsInfo")]
    public partial class dsInfo : DataSet
    {
        public dsInfo()
        {
            this.DataSetName = "dsInfo";
            this.Namespace = "http://tempuri.org/dsInfo.xsd";
            this.Tables.Add(new InfoRecordDataTable());
            this.Tables.Add(new InfoRecordFileDataTable());
            this.Tables.Add(new InfoRecordFileBlobDataTable());
            this.Tables.Add(new InfoReaderDataTable());
            this.Tables.Add(new ReaderGroupDataTable());
            this.Tables.Add(new ReaderGroupMenDataTable());
            this.Tables.Add(new ReaderGroupMenSaveDataTable());
            this.Tables.Add(new ReaderGroupQueryDataTable());
            this.Tables.Add(new operatorDataTable());
        }

        public InfoRecordDataTable InfoRecord { get { return (InfoRecordDataTable)this.Tables["InfoRecord"]; } }
        public InfoRecordFileDataTable InfoRecordFile { get { return (InfoRecordFileDataTable)this.Tables["InfoRecordFile"]; } }
        public InfoRecordFileBlobDataTable InfoRecordFileBlob { get { return (InfoRecordFileBlobDataTable)this.Tables["InfoRecordFileBlob"]; } }
        public InfoReaderDataTable InfoReader { get { return (InfoReaderDataTable)this.Tables["InfoReader"]; } }
        public ReaderGroupDataTable ReaderGroup { get { return (ReaderGroupDataTable)this.Tables["ReaderGroup"]; } }
        public ReaderGroupMenDataTable ReaderGroupMen { get { return (ReaderGroupMenDataTable)this.Tables["ReaderGroupMen"]; } }
        public ReaderGroupMenSaveDataTable ReaderGroupMenSave { get { return (ReaderGroupMenSaveDataTable)this.Tables["ReaderGroupMenSave"]; } }
        public ReaderGroupQueryDataTable ReaderGroupQuery { get { return (ReaderGroupQueryDataTable)this.Tables["ReaderGroupQuery"]; } }
        public operatorDataTable _operator { get { return (operatorDataTable)this.Tables["operator"]; } }

        /// <summary>
        /// 序列化(WCF)时的架构：任意元素，架构取自数据集本身
        /// </summary>
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
        {
            dsInfo ds = new dsInfo();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            if (!xs.Contains(ds.Namespace))
            {
                MemoryStream stream = new MemoryStream();
                ds.WriteXmlSchema(stream);
                stream.Position = 0;
                xs.Add(XmlSchema.Read(stream, null));
            }
            return type;
        }

        /// <summary>
        /// 数据表基类：按列定义建表，行为强类型行
        /// </summary>
        public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
        {
            protected TypedTable(string vsName, params object[] vaColumns)
            {
                this.TableName = vsName;
                for (int i = 0; i < vaColumns.Length; i += 2)
                    this.Columns.Add((string)vaColumns[i], (Type)vaColumns[i + 1]);
            }

            public int Count { get { return this.Rows.Count; } }

            public TRow this[int index] { get { return (TRow)this.Rows[index]; } }

            protected override Type GetRowType() { return typeof(TRow); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return (DataRow)Activator.CreateInstance(typeof(TRow), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, new object[] { builder }, null);
            }

            /// <summary>
            /// 自增的记录号(新行为负数，数据库保存时另行编号)
            /// </summary>
            protected void SetAutoId(string vsColumn)
            {
                this.Columns[vsColumn].AutoIncrement = true;
                this.Columns[vsColumn].AutoIncrementSeed = -1;
                this.Columns[vsColumn].AutoIncrementStep = -1;
            }
        }

        public class InfoRecordDataTable : TypedTable<InfoRecordRow>
        {
            public InfoRecordDataTable() : base("InfoRecord", "InfoId", typeof(string), "FsrId", typeof(string), "FsDate", typeof(DateTime), "InfoContent", typeof(string),
                "FsrXm", typeof(string), "FontCharSet", typeof(string), "FontSize", typeof(string), "FontColor", typeof(decimal), "Reader", typeof(string))
            {
                this.PrimaryKey = new DataColumn[] { this.Columns["InfoId"] };
            }
            public DataColumn ReaderColumn { get { return this.Columns["Reader"]; } }
            public InfoRecordRow NewInfoRecordRow() { return (InfoRecordRow)this.NewRow(); }
            public void AddInfoRecordRow(InfoRecordRow row) { this.Rows.Add(row); }
        }

        public class InfoRecordRow : DataRow
        {
            internal InfoRecordRow(DataRowBuilder rb) : base(rb) { }
            public string InfoId { get { return (string)this["InfoId"]; } set { this["InfoId"] = value; } }
            public string FsrId { get { return (string)this["FsrId"]; } set { this["FsrId"] = value; } }
            public DateTime FsDate { get { return (DateTime)this["FsDate"]; } set { this["FsDate"] = value; } }
            public string InfoContent { get { return (string)this["InfoContent"]; } set { this["InfoContent"] = value; } }
            public string FsrXm { get { return (string)this["FsrXm"]; } set { this["FsrXm"] = value; } }
            public string FontCharSet { get { return (string)this["FontCharSet"]; } set { this["FontCharSet"] = value; } }
            public string FontSize { get { return (string)this["FontSize"]; } set { this["FontSize"] = value; } }
            public decimal FontColor { get { return (decimal)this["FontColor"]; } set { this["FontColor"] = value; } }
            public string Reader { get { return (string)this["Reader"]; } set { this["Reader"] = value; } }
        }

        public class InfoRecordFileDataTable : TypedTable<InfoRecordFileRow>
        {
            public InfoRecordFileDataTable() : base("InfoRecordFile", "FId", typeof(string), "InfoId", typeof(string), "FName", typeof(string)) { }
            public InfoRecordFileRow NewInfoRecordFileRow() { return (InfoRecordFileRow)this.NewRow(); }
            public void AddInfoRecordFileRow(InfoRecordFileRow row) { this.Rows.Add(row); }
        }

        public class InfoRecordFileRow : DataRow
        {
            internal InfoRecordFileRow(DataRowBuilder rb) : base(rb) { }
            public string FId { get { return (string)this["FId"]; } set { this["FId"] = value; } }
            public string InfoId { get { return (string)this["InfoId"]; } set { this["InfoId"] = value; } }
            public string FName { get { return (string)this["FName"]; } set { this["FName"] = value; } }
        }

        public class InfoRecordFileBlobDataTable : TypedTable<InfoRecordFileBlobRow>
        {
            public InfoRecordFileBlobDataTable() : base("InfoRecordFileBlob", "FName", typeof(string), "FBlob", typeof(byte[]), "FLength", typeof(decimal)) { }
            public InfoRecordFileBlobRow NewInfoRecordFileBlobRow() { return (InfoRecordFileBlobRow)this.NewRow(); }
            public void AddInfoRecordFileBlobRow(InfoRecordFileBlobRow row) { this.Rows.Add(row); }
        }

        public class InfoRecordFileBlobRow : DataRow
        {
            internal InfoRecordFileBlobRow(DataRowBuilder rb) : base(rb) { }
            public string FName { get { return (string)this["FName"]; } set { this["FName"] = value; } }
            public byte[] FBlob { get { return (byte[])this["FBlob"]; } set { this["FBlob"] = value; } }
            public decimal FLength { get { return (decimal)this["FLength"]; } set { this["FLength"] = value; } }
        }

        public class InfoReaderDataTable : TypedTable<InfoReaderRow>
        {
            public InfoReaderDataTable() : base("InfoReader", "JlId", typeof(int), "InfoId", typeof(string), "CkrId", typeof(string), "IsRead", typeof(string))
            {
                this.SetAutoId("JlId");
            }
            public InfoReaderRow NewInfoReaderRow() { return (InfoReaderRow)this.NewRow(); }
            public void AddInfoReaderRow(InfoReaderRow row) { this.Rows.Add(row); }
        }

        public class InfoReaderRow : DataRow
        {
            internal InfoReaderRow(DataRowBuilder rb) : base(rb) { }
            public int JlId { get { return (int)this["JlId"]; } set { this["JlId"] = value; } }
            public string InfoId { get { return (string)this["InfoId"]; } set { this["InfoId"] = value; } }
            public string CkrId { get { return (string)this["CkrId"]; } set { this["CkrId"] = value; } }
            public string IsRead { get { return (string)this["IsRead"]; } set { this["IsRead"] = value; } }
        }

        public class ReaderGroupDataTable : TypedTable<ReaderGroupRow>
        {
            public ReaderGroupDataTable() : base("ReaderGroup", "GroupId", typeof(string), "GroupName", typeof(string), "OperatorId", typeof(string), "DSort", typeof(int)) { }
            public ReaderGroupRow NewReaderGroupRow() { return (ReaderGroupRow)this.NewRow(); }
            public void AddReaderGroupRow(ReaderGroupRow row) { this.Rows.Add(row); }
        }

        public class ReaderGroupRow : DataRow
        {
            internal ReaderGroupRow(DataRowBuilder rb) : base(rb) { }
            public string GroupId { get { return (string)this["GroupId"]; } set { this["GroupId"] = value; } }
            public string GroupName { get { return (string)this["GroupName"]; } set { this["GroupName"] = value; } }
            public string OperatorId { get { return (string)this["OperatorId"]; } set { this["OperatorId"] = value; } }
            public int DSort { get { return (int)this["DSort"]; } set { this["DSort"] = value; } }
        }

        public class ReaderGroupMenDataTable : TypedTable<ReaderGroupMenRow>
        {
            public ReaderGroupMenDataTable() : base("ReaderGroupMen", "JlId", typeof(int), "GroupId", typeof(string), "OperatorId", typeof(string), "OperatorName", typeof(string))
            {
                this.SetAutoId("JlId");
            }
            public DataColumn OperatorNameColumn { get { return this.Columns["OperatorName"]; } }
            public ReaderGroupMenRow NewReaderGroupMenRow() { return (ReaderGroupMenRow)this.NewRow(); }
            public void AddReaderGroupMenRow(ReaderGroupMenRow row) { this.Rows.Add(row); }
        }

        public class ReaderGroupMenRow : DataRow
        {
            internal ReaderGroupMenRow(DataRowBuilder rb) : base(rb) { }
            public int JlId { get { return (int)this["JlId"]; } set { this["JlId"] = value; } }
            public string GroupId { get { return (string)this["GroupId"]; } set { this["GroupId"] = value; } }
            public string OperatorId { get { return (string)this["OperatorId"]; } set { this["OperatorId"] = value; } }
            public string OperatorName { get { return (string)this["OperatorName"]; } set { this["OperatorName"] = value; } }
        }

        public class ReaderGroupMenSaveDataTable : TypedTable<ReaderGroupMenSaveRow>
        {
            public ReaderGroupMenSaveDataTable() : base("ReaderGroupMenSave", "JlId", typeof(int), "GroupId", typeof(string), "OperatorId", typeof(string))
            {
                this.SetAutoId("JlId");
                this.PrimaryKey = new DataColumn[] { this.Columns["JlId"] };
            }
            public ReaderGroupMenSaveRow NewReaderGroupMenSaveRow() { return (ReaderGroupMenSaveRow)this.NewRow(); }
            public void AddReaderGroupMenSaveRow(ReaderGroupMenSaveRow row) { this.Rows.Add(row); }
        }

        public class ReaderGroupMenSaveRow : DataRow
        {
            internal ReaderGroupMenSaveRow(DataRowBuilder rb) : base(rb) { }
            public int JlId { get { return (int)this["JlId"]; } set { this["JlId"] = value; } }
            public string GroupId { get { return (string)this["GroupId"]; } set { this["GroupId"] = value; } }
            public string OperatorId { get { return (string)this["OperatorId"]; } set { this["OperatorId"] = value; } }
        }

        public class ReaderGroupQueryDataTable : TypedTable<ReaderGroupQueryRow>
        {
            public ReaderGroupQueryDataTable() : base("ReaderGroupQuery", "GroupId", typeof(string), "GroupName", typeof(string), "OperatorId", typeof(string), "Members", typeof(string)) { }
            public DataColumn MembersColumn { get { return this.Columns["Members"]; } }
            public ReaderGroupQueryRow NewReaderGroupQueryRow() { return (ReaderGroupQueryRow)this.NewRow(); }
            public void AddReaderGroupQueryRow(ReaderGroupQueryRow row) { this.Rows.Add(row); }
        }

        public class ReaderGroupQueryRow : DataRow
        {
            internal ReaderGroupQueryRow(DataRowBuilder rb) : base(rb) { }
            public string GroupId { get { return (string)this["GroupId"]; } set { this["GroupId"] = value; } }
            public string GroupName { get { return (string)this["GroupName"]; } set { this["GroupName"] = value; } }
            public string OperatorId { get { return (string)this["OperatorId"]; } set { this["OperatorId"] = value; } }
            public string Members { get { return (string)this["Members"]; } set { this["Members"] = value; } }
        }

        public class operatorDataTable : TypedTable<operatorRow>
        {
            public operatorDataTable() : base("operator", "operator_id", typeof(string), "operator_name", typeof(string), "dm", typeof(string), "select_code", typeof(string), "Choosed", typeof(string)) { }
            public DataColumn ChoosedColumn { get { return this.Columns["Choosed"]; } }
            public operatorRow NewoperatorRow() { return (operatorRow)this.NewRow(); }
            public void AddoperatorRow(operatorRow row) { this.Rows.Add(row); }
        }

        public class operatorRow : DataRow
        {
            internal operatorRow(DataRowBuilder rb) : base(rb) { }
            public string operator_id { get { return (string)this["operator_id"]; } set { this["operator_id"] = value; } }
            public string operator_name { get { return (string)this["operator_name"]; } set { this["operator_name"] = value; } }
            public string dm { get { return (string)this["dm"]; } set { this["dm"] = value; } }
            public string select_code { get { return (string)this["select_code"]; } set { this["select_code"] = value; } }
            public string Choosed { get { return (string)this["Choosed"]; } set { this["Choosed"] = value; } }
        }
    }
}
