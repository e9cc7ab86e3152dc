// 替身（stand-in）：授权服务器 DogServer。实现 XSDClient.XSDServer.IDogServer，
// 地址 http://主机:8123/XSDServer/DogServer，WSHttpBinding(SecurityMode.None)，与 DogClient.GetDogServer 建立的绑定一致。
// 它拒绝每一次 Logon、Verify、Logout、VisitServer：答复是 DogClient.GenInfo 格式的错误信息，不发放任何授权。
// 用法：mono DogServer.exe [主机地址]，主机地址缺省为 127.0.0.1。
using System;
using System.ServiceModel;
using System.Threading;
using XSDClient;
using XSDClient.XSDServer;

namespace DogServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DogServerStandIn : IDogServer
    {
        /// <summary>在 http://vsHost:8123/XSDServer/DogServer 打开授权服务器替身。</summary>
        public static ServiceHost Open(string vsHost)
        {
            ServiceHost _lHost = new ServiceHost(new DogServerStandIn());
            _lHost.AddServiceEndpoint(typeof(IDogServer), new WSHttpBinding(SecurityMode.None), "http://" + vsHost + ":8123/XSDServer/DogServer");
            _lHost.Open();
            return _lHost;
        }

        public static void Main(string[] args)
        {
            string _sHost = args.Length > 0 ? args[0] : "127.0.0.1";
            ServiceHost _lHost = Open(_sHost);
            Console.WriteLine("授权服务器替身已启动：http://" + _sHost + ":8123/XSDServer/DogServer（拒绝所有请求）");
            Thread.Sleep(Timeout.Infinite);
        }

        private static string Refuse(string vsCmd, string vsWho)
        {
            Console.WriteLine("拒绝〖" + vsCmd + "〗" + vsWho);
            return new DogClient().GenInfo("-1", "授权服务器拒绝〖" + vsCmd + "〗" + vsWho, "", "", "请向软件供应商取得授权");
        }

        private static string Computer(dsServer vInfo)
        {
            if (vInfo == null || vInfo.LogInfo.Rows.Count == 0)
                return "";
            return "：计算机名 " + vInfo.LogInfo.Rows[0]["ComputerName"].ToString();
        }

        public LogonResponse Logon(LogonRequest request)
        {
            return new LogonResponse(Refuse("登录", Computer(request.vInfo)));
        }

        public LogoutResponse Logout(LogoutRequest request)
        {
            return new LogoutResponse(Refuse("注销", "：登录序列号 " + request.vsLogSn));
        }

        public VerifyResponse Verify(VerifyRequest request)
        {
            return new VerifyResponse(Refuse("验证", "：登录序列号 " + request.vsLogSn));
        }

        public VisitServerResponse VisitServer(VisitServerRequest request)
        {
            return new VisitServerResponse(Refuse("访问", "：登录序列号 " + request.vsLogSn));
        }
    }
}
