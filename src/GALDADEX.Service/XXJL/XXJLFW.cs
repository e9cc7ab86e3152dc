/*
 * Starts, stops and reports one WCF host for InfoServer, created through WCFService.Ins() on port
 * 8123, and keeps its address for the status text.
 */
using System.ServiceModel;


namespace GALDADEX.Service.XXJL
{
    public class XXJLFW
    {
        string isUri = string.Empty;
        bool ib_Started = false;
        ServiceHost iselfHost;

        /// <summary>
        /// 启动信息服务部份
        /// 调用一次
        /// </summary>
        public void StartService()
        {
            if (ib_Started == false)
            {
                iselfHost = WCFService.Ins().GetService("信息交流服务", "8123", "InfoServer", "GALDADEXInfoServer", typeof(InfoServer), typeof(IInfoServer), ref isUri);
                // The flag is set only when a host was returned, so a failed start can be retried.
                ib_Started = iselfHost != null;
            }
        }

        public void StopService()
        {
            // The host reference is kept, so GetServiceInfo can still report its state after a
            // stop.
            WCFService.Ins().StopService(iselfHost);
            ib_Started = false;
        }

        public string GetServiceInfo()
        {
            string sTemp = "";
            sTemp = "信息交流服务:\n";

            if (iselfHost == null)
            {
                sTemp += "没有实例化服务对象！";
                return sTemp;
            }
            sTemp = "信息交流服务：";
            sTemp += "\n服务地址：\t" + isUri;
            sTemp += "\n服务状态：\t" + iselfHost.State;
            return sTemp;
        }
    }
}
