/*
 * WCF implementation of ISJCXService, run as one shared instance and sending faults without
 * exception details. ClientDataQuery passes the query text to a new SJCXCore, which fills
 * vs_Result, then records the query and its result through AddSCJL. The return value is the query
 * message followed, on a new line, by any non-empty logging message.
 */
using System;
using System.Linq;
using System.ServiceModel;

using GALDADEX.Service.Pub;

namespace GALDADEX.Service.SJCX
{
    //不向客户端返回错误明细
    [System.ServiceModel.ServiceBehaviorAttribute(IncludeExceptionDetailInFaults = false,
         InstanceContextMode = System.ServiceModel.InstanceContextMode.Single
        )]
    public class SJCXService : ISJCXService
    {

        public void DoWork()
        {
            return;
        }

        /// <summary>
        /// 测试接口
        /// </summary>
        /// <returns></returns>
        public string Ping()
        {
            return "Hello!";
        }


        /// <summary>
        /// 查询主题，返回概要信息
        /// </summary>
        /// <param name="ls_QueryStr"></param>
        /// <param name="vs_Result"></param>
        /// <returns></returns>
        public string ClientDataQuery(string ls_QueryStr , ref string vs_Result)
        {
            string vsMsg = string.Empty;

            string lsMsg = string.Empty;

            //查询核心
            SJCXCore qCore = new SJCXCore();

            //查询
            vsMsg = qCore.DataQuery(ls_QueryStr, "", ref vs_Result);

            //记录查询记录
            lsMsg = qCore.AddSCJL("", "", ls_QueryStr, vs_Result);

            if (!string.IsNullOrEmpty(lsMsg))
                vsMsg += "\n" + lsMsg;

            return vsMsg;
        }
    }
}
