using System.Data;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 公共数据集
    /// </summary>
    public class DataSetPub : DataSet
    {
        /// <summary>
        /// 软件版本表
        /// </summary>
        public class SoftEditionDataTable : DataTable
        {
            public SoftEditionDataTable()
                : base("SoftEdition")
            {
            }
        }
    }
}
