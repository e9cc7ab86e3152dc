using System.Data;

namespace MeldaVik.dsDogTableAdapters
{
	/// <summary>
	/// 加密锁注册信息的类型化数据集：RegInfo（公司名称、客户端数、软件类型、版本）与 RegInfoDetail（注册明细键值）。
	/// </summary>
	public partial class dsDog : DataSet
	{
		private RegInfoDataTable itRegInfo;
		private RegInfoDetailDataTable itRegInfoDetail;

		public dsDog()
		{
			DataSetName = "dsDog";
			itRegInfo = new RegInfoDataTable();
			itRegInfoDetail = new RegInfoDetailDataTable();
			Tables.Add(itRegInfo);
			Tables.Add(itRegInfoDetail);
		}

		public RegInfoDataTable RegInfo
		{
			get { return itRegInfo; }
		}

		public RegInfoDetailDataTable RegInfoDetail
		{
			get { return itRegInfoDetail; }
		}

		public class RegInfoDataTable : DataTable
		{
			public RegInfoDataTable() : base("RegInfo")
			{
				Columns.Add("CompanyName", typeof(string));
				Columns.Add("ClientNum", typeof(int));
				Columns.Add("SoftTypeId", typeof(string));
				Columns.Add("SoftVersion", typeof(string));
			}

			public RegInfoRow this[int viIndex]
			{
				get { return (RegInfoRow)Rows[viIndex]; }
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

			public string CompanyName
			{
				get { return (string)this["CompanyName"]; }
			}

			public int ClientNum
			{
				get { return (int)this["ClientNum"]; }
			}

			public string SoftTypeId
			{
				get { return (string)this["SoftTypeId"]; }
			}

			public string SoftVersion
			{
				get { return (string)this["SoftVersion"]; }
			}
		}

		public class RegInfoDetailDataTable : DataTable
		{
			public RegInfoDetailDataTable() : base("RegInfoDetail")
			{
				Columns.Add("KeyName", typeof(string));
				Columns.Add("KeyValue", typeof(string));
				Columns.Add("KeyCode", typeof(string));
			}

			protected override DataTable CreateInstance()
			{
				return new RegInfoDetailDataTable();
			}
		}
	}
}
