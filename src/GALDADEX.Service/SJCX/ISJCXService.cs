namespace GALDADEX.Service.SJCX
{
    using System;
    using System.ServiceModel;
	
	/// <summary>
	/// 数据查询服务
	/// </summary>
    [ServiceContract()]
    public interface ISJCXService
    {
        /// <summary>
        /// 测试WCF服务连接
        /// </summary>
        [OperationContract()]
        void DoWork();

        /// <summary>
        /// 客户端连接服务
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        string Ping();

		/// <summary>
		/// 远程数据查询
		/// </summary>
		/// <param name="ls_QueryStr">查询条件</param>
		/// <param name="vs_Result">查询结果</param>
		/// <returns></returns>
        [OperationContract()]
		string ClientDataQuery(string ls_QueryStr, ref string vs_Result);
	}
}
