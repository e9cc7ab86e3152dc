namespace GALDADEX.Service.XXJL
{
    using System;
    using System.ServiceModel;
	
	/// <summary>
	/// 定义接口
	/// </summary>
    [ServiceContract()]
    public interface IInfoServer
    {
        /// <summary>
        /// 连接远程数据库
        /// </summary>
        /// <param name="vsOperatorId"></param>
        /// <param name="vsDbName"></param>
        /// <returns></returns>
        [OperationContract()]
        string ConnectServer(string vsOperatorId, string vsDbName);

        /// <summary>
        /// 获取远程数据信息
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        dsInfo GetInfoRecord(string vsWhere);

        /// <summary>
        /// 保存远程数据库信息
        /// </summary>
        /// <param name="vdsInfo"></param>
        [OperationContract()]
        string SaveInfo(dsInfo vdsInfo);

        /// <summary>
        /// 获取当前操作员最新消息数量
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        int GetNewInfoCount(string vsWhere);

        /// <summary>
        /// 获取当前职位对应的分组信息
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        dsInfo GetGroupInfo(string vsOperatorId);

        /// <summary>
        /// 设置目标信息已查阅
        /// </summary>
        /// <param name="vdsInfo"></param>
        [OperationContract()]
        string SetInfoIsRead(dsInfo vdsInfo, string vsOperatorId);
        
        /// <summary>
        /// 获取指定的操作人信息
        /// </summary>
        /// <param name="vsWhere"></param>
        /// <returns></returns>
        [OperationContract()]
        dsInfo GetOperator(string vsWhere);

        /// <summary>
        /// 检查操作员是否有权限浏览指定功能界面
        /// </summary>
        /// <param name="vsOpertorId"></param>
        /// <param name="vsFuncId"></param>
        /// <returns></returns>
        [OperationContract()]
        string CheckRight(string vsOpertorId, string vsFuncId);

        /// <summary>
        /// 获取当前可用的流程
        /// </summary>
        /// <param name="vsFlowId"></param>
        /// <param name="vsFlowName"></param>
        /// <param name="vsState"></param>
        /// <param name="vsMemo"></param>
        /// <returns></returns>
        [OperationContract()]
        string GetFlowSet(string vsFlowId, string vsFlowName, ref string vsState, ref string vsMemo);

        /// <summary>
        /// 保存并创建当前保存的流程
        /// </summary>
        /// <param name="vsFlowId"></param>
        /// <param name="vsFlowName"></param>
        /// <param name="vsState"></param>
        /// <param name="vsMemo"></param>
        /// <returns></returns>
        [OperationContract()]
        string SetFlowSet(string vsFlowId, string vsFlowName, string vsState, string vsMemo);

        /// <summary>
        /// 通过编号获取分组信息
        /// </summary>
        /// <param name="vsGroupId"></param>
        /// <returns></returns>
        [OperationContract()]
        dsInfo GetGroupInfoById(string vsGroupId);

        /// <summary>
        /// 查询分组信息
        /// </summary>
        /// <param name="vsOperatorId"></param>
        /// <returns></returns>
        [OperationContract()]
        dsInfo QueryGroupInfo(string vsOperatorId);

        /// <summary>
        /// 获取消息对应的附件内容
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        byte[] GetFileByte(string Fid, out decimal FLength);
    }
}
