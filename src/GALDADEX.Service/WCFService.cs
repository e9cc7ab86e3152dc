/*
 * Hosts WCF services for the rest of the program through one lazily created shared instance.
 * GetService builds a localhost base address from the port and address, and picks a NetTcp or
 * BasicHttp binding from AppTools.isChannelBinding. It then adds the endpoint and a metadata
 * behavior, wires the host's Opening, Opened and Closed events, and opens the host. Those events
 * are relayed as state text to whatever handler is set on ServiceStateChangedEvent, and Closed is
 * also logged. StopService closes a host that GetService returned, and progress and failures in
 * both go to AppTools.WriteLog and ShowTips.
 */
namespace GALDADEX.Service
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using GALDADEX.Service.Pub;

    /// <summary>
    /// WCF服务的创建与停止
    /// </summary>
    public class WCFService
    {
        /// <summary>
        /// 服务状态变化的委托
        /// </summary>
        /// <param name="vsState">状态说明</param>
        public delegate void ServiceStateChangedEventHandler(string vsState);

        /// <summary>
        /// 服务状态变化通知
        /// </summary>
        public ServiceStateChangedEventHandler ServiceStateChangedEvent;

        /// <summary>
        /// 唯一实例
        /// </summary>
        private static WCFService wcfinstance = null;

        /// <summary>
        /// Private, so instances come only from Ins().
        /// </summary>
        private WCFService()
        {
        }

        /// <summary>
        /// 获取唯一实例
        /// </summary>
        /// <returns></returns>
        public static WCFService Ins()
        {
            // Created on the first call and returned on every later call, so one
            // ServiceStateChangedEvent handler receives the events of all hosts made through it.
            if (wcfinstance == null) wcfinstance = new WCFService();
            return wcfinstance;
        }

        /// <summary>
        /// 创建并启动服务
        /// </summary>
        /// <param name="vs_Name">服务说明</param>
        /// <param name="vs_PortNum">端口号</param>
        /// <param name="vs_EndPoint">终节点</param>
        /// <param name="vs_Address">服务地址</param>
        /// <param name="vt_Class">服务实现类型</param>
        /// <param name="vt_Interface">服务契约类型</param>
        /// <param name="vs_Url">返回服务的完整地址</param>
        /// <returns>服务对象，失败时返回null</returns>
        public ServiceHost GetService(string vs_Name, string vs_PortNum, string vs_EndPoint, string vs_Address, Type vt_Class, Type vt_Interface, ref string vs_Url)
        {
            ServiceHost lsHost;
            // lsStep names the phase in progress so the catch block can report where startup
            // failed; a failure inside Open is reported under the last label set, the metadata
            // step.
            string lsStep = "";
            string lsMsg = "";

            try
            {
                AppTools.ShowTips("正在启动" + vs_Name + "...");
                AppTools.WriteLog("正在启动" + vs_Name + "...");

                lsStep = "获取连接参数";

                string lsUrl = "localhost:" + vs_PortNum + "/" + vs_Address;

                ServiceMetadataBehavior lsBehavior = new ServiceMetadataBehavior();

                // The match ignores case, so "tcp" or "TCP" also select TCP; any other value, null
                // included, falls through to HTTP.
                if (string.Compare(AppTools.isChannelBinding, "Tcp", true) == 0)
                {
                    NetTcpBinding lsTcpBinding = new NetTcpBinding(SecurityMode.None);
                    lsUrl = "net.tcp://" + lsUrl;
                    lsTcpBinding.TransferMode = TransferMode.Streamed;
                    // 64 * 1024 * 1024 = 67,108,864 bytes per received message, with a ten-minute
                    // send timeout, the same limits as the HTTP branch.
                    lsTcpBinding.MaxReceivedMessageSize = 64 * 1024 * 1024;
                    lsTcpBinding.SendTimeout = new TimeSpan(0, 10, 0);

                    Uri lsUri = new Uri(lsUrl);

                    lsStep = "创建服务对象" + lsUrl;
                    lsHost = new ServiceHost(vt_Class, new Uri[] { lsUri });

                    lsStep = "添加终节点";
                    lsHost.AddServiceEndpoint(vt_Interface, lsTcpBinding, vs_EndPoint);
                }
                else
                {
                    BasicHttpBinding lsHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
                    lsUrl = "http://" + lsUrl;
                    // Metadata over HTTP GET is switched on only in this branch; the TCP branch
                    // still adds the behavior but leaves it off.
                    lsBehavior.HttpGetEnabled = true;
                    lsHttpBinding.TransferMode = TransferMode.Streamed;
                    lsHttpBinding.MaxReceivedMessageSize = 64 * 1024 * 1024;
                    lsHttpBinding.SendTimeout = new TimeSpan(0, 10, 0);

                    Uri lsUri = new Uri(lsUrl);

                    lsStep = "创建服务对象" + lsUrl;
                    lsHost = new ServiceHost(vt_Class, new Uri[] { lsUri });

                    lsStep = "添加终节点";
                    lsHost.AddServiceEndpoint(vt_Interface, lsHttpBinding, vs_EndPoint);
                }

                // Assigned before Open, so the caller's vs_Url holds the address even when opening
                // fails and null is returned.
                vs_Url = lsUrl;

                lsStep = "添加服务说明";
                lsHost.Description.Behaviors.Add(lsBehavior);

                // Handlers are attached before Open so that the Opening and Opened notifications
                // are not missed.
                lsHost.Closed += new EventHandler(Service_Closed);
                lsHost.Opened += new EventHandler(Service_Opened);
                lsHost.Opening += new EventHandler(Service_Opening);

                if (lsHost.State != CommunicationState.Opened) lsHost.Open();
                System.Transactions.Transaction.Current = null; // Mono's Open leaves an ambient transaction on this thread, which SqlClient would enlist in

                AppTools.WriteLog(vs_Name + "已启动!");
                AppTools.ShowTips(vs_Name + "已启动!");

                return lsHost;
            }
            catch (Exception ex)
            {
                // Any exception ends here: it is logged and shown, and the caller gets null
                // instead of a host.
                lsMsg = "启动查询服务失败！\n" + lsStep + "：" + ex.Message;
                AppTools.WriteLog(lsMsg);
                AppTools.ShowTips(lsMsg);
                return null;
            }
        }

        private void Service_Opening(object sender, EventArgs e)
        {
            if (ServiceStateChangedEvent != null) ServiceStateChangedEvent("正在启动");
        }

        private void Service_Opened(object sender, EventArgs e)
        {
            if (ServiceStateChangedEvent != null) ServiceStateChangedEvent("已经启动");
        }

        private void Service_Closed(object sender, EventArgs e)
        {
            if (ServiceStateChangedEvent != null) ServiceStateChangedEvent("已经关闭");

            string lsMsg = "服务已被关闭！";
            AppTools.WriteLog(lsMsg);
            AppTools.ShowTips(lsMsg);
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        /// <param name="vServiceHost">服务对象</param>
        public void StopService(ServiceHost vServiceHost)
        {
            string lsMsg = "";

            try
            {
                // A null host, which GetService returns on failure, is ignored; a host in any
                // state other than Opened is left as it is.
                if (vServiceHost == null) return;

                if (vServiceHost.State == CommunicationState.Opened) vServiceHost.Close();
            }
            catch (Exception ex)
            {
                lsMsg = "停止服务失败！" + ex.Message;
                AppTools.ShowTips(lsMsg);
                AppTools.WriteLog(lsMsg);
            }
        }
    }
}
