/*
 * Groups three service objects so callers can start, stop, describe and tick them together,
 * forwarding each call to the fields in a fixed order.
 */
namespace GALDADEX.Service
{
    /// <summary>
    /// 统一管理各项服务
    /// </summary>
    public class XSDFWTools
    {
        /// <summary>
        /// 数据查询服务
        /// </summary>
        private GALDADEX.Service.SJCX.SJCXFW iSJCXFW = new GALDADEX.Service.SJCX.SJCXFW();

        /// <summary>
        /// 自动更新服务
        /// </summary>
        private GALDADEX.Service.ZDGX.ZDGXFW iZDGXFW = new GALDADEX.Service.ZDGX.ZDGXFW();

        /// <summary>
        /// 信息交流服务
        /// </summary>
        private GALDADEX.Service.XXJL.XXJLFW iXXJLFW = new GALDADEX.Service.XXJL.XXJLFW();

        /// <summary>
        /// 启动全部服务
        /// </summary>
        public void StartService()
        {
            // Started as SJCXFW, ZDGXFW, XXJLFW; StopService uses the same order rather than the
            // reverse.
            iSJCXFW.StartService();
            iZDGXFW.StartService();
            iXXJLFW.StartService();
        }

        /// <summary>
        /// 停止全部服务
        /// </summary>
        public void StopService()
        {
            iSJCXFW.StopService();
            iZDGXFW.StopService();
            iXXJLFW.StopService();
        }

        /// <summary>
        /// 获取全部服务的信息
        /// </summary>
        /// <returns>服务信息</returns>
        public string GetServiceInfo()
        {
            string lsInfo = string.Empty;

            // Each block is followed by a blank line, so the result also ends with "\n\n".
            lsInfo = lsInfo + iSJCXFW.GetServiceInfo() + "\n\n";
            lsInfo = lsInfo + iZDGXFW.GetServiceInfo() + "\n\n";
            lsInfo = lsInfo + iXXJLFW.GetServiceInfo() + "\n\n";

            return lsInfo;
        }

        /// <summary>
        /// 定时处理
        /// </summary>
        public void TimerTick()
        {
            // Only SJCXFW receives the timer tick; the other two services are not called.
            iSJCXFW.TimerTick();
        }
    }
}
