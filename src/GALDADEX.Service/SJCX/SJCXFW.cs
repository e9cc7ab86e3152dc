/*
 * Decides once, when constructed, whether the SMS query feature is enabled by reading a flag row
 * from flow_set, and gates every public method on that result. StartService hosts SJCXService as a
 * WCF endpoint through the shared WCFService helper and keeps the host and its address.
 * StopService hands that host back to the helper, and GetServiceInfo reports the address, host
 * state and database settings from AppTools.sjcxSet. TimerTick passes each tick to one SMSQuery
 * instance, which processes received messages. With the feature off, every method returns at once,
 * GetServiceInfo with an empty string.
 */
using System;
using System.Linq;
using System.ServiceModel;
using GALDADEX.Service.Pub;



namespace GALDADEX.Service.SJCX
{
    public class SJCXFW
    {
        /// <summary>
        /// Set only in the constructor; a missing flag row, an empty state, any value other than Y
        /// or y, or any exception during the lookup leaves it false.
        /// </summary>
        private bool HasSms = false;
        private bool ib_Started = false;
        ServiceHost iServerHost;
        String isUri = "";

        SMSQuery iSms = new SMSQuery();

        public SJCXFW()
        {
            try
            {
                //检查是否有短信服务
                string vsSql = "select state from flow_set where id = '包含短信模块' ";
                DbObj dbTool = new DbObj();
                dbTool.SetInfo();
                System.Data.DataSet ds = dbTool.GetDataBySQL(vsSql);
                if (ds.Tables[0].Rows.Count < 1)
                    return;

                String lsState = ds.Tables[0].Rows[0][0].ToString();
                if (string.IsNullOrEmpty(lsState))
                    return;

                if (lsState == "Y" || lsState == "y")
                    HasSms = true;
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// 启动手机查询服务
        /// </summary>
        public void StartService()
        {
            if (!HasSms)
                return;
            //只有没有启动时，重启启动该服务
            if (!ib_Started)
            {
                iServerHost = WCFService.Ins().GetService("手机查询服务",
                    AppTools.sjcxSet.GetPortNum("手机查询端口"), "SJCX", "XSDWCFService", typeof(SJCXService),
                    typeof(ISJCXService), ref isUri);
                // A null host from GetService leaves ib_Started false, so a later StartService
                // call tries again.
                ib_Started = iServerHost != null;
            }
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService()
        {
            if (!HasSms)
                return;

            WCFService.Ins().StopService(iServerHost);
            ib_Started = false;
        }

        /// <summary>
        /// 取服务信息
        /// </summary>
        /// <returns></returns>
        public string GetServiceInfo()
        {
            if (!HasSms)
                return string.Empty;

            String lsMsg = "", lsServer = "";
            lsMsg = "手机查询服务:\n";
            if (iServerHost == null)
            {
                lsMsg += "没有实例化服务对象！";
                return lsMsg;
            }
            lsMsg = "手机查询服务：";
            lsMsg += "\n查询服务地址：\t" + isUri;
            lsMsg += "\n查询服务状态：\t" + iServerHost.State.ToString();
            AppTools.sjcxSet.GetServer(ref lsServer);
            lsMsg += "\n数据库服务：\t" + lsServer;
            lsMsg += "\n数据库名称：\t" + AppTools.sjcxSet.GetDbName();
            return lsMsg;
        }


        #region Tick三秒钟
        public void TimerTick()
        {
            if (!HasSms)
                return;
            iSms.Run();
        }
        #endregion
    }
}
