/*
 * Hosts the automatic update service and reports its status. StartService first makes sure an
 * UpdateSourceFiles folder exists under the working directory, then asks WCFService for a
 * ServiceHost. GetServiceInfo later reads the address, host state, folder and current version from
 * that host. StopService hands the same host back to WCFService.
 */
using System;
using System.Windows.Forms;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Data.Sql;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.IO;
namespace GALDADEX.Service.ZDGX {
    public class ZDGXFW {
        #region 自动更新服务
        private ServiceHost iselfHost;
        private string isUri = string.Empty;
        /// <summary>
        /// Captured once when the object is created, so later changes to the process working
        /// directory do not move the update folder.
        /// </summary>
        private string is_CurrentDirectory = Environment.CurrentDirectory;
        private bool ib_Started = false;
        /// <summary>
        /// 开启远程更新服务
        /// </summary>
        public void StartService() {
            //如果不存在批更新包存放目录则创建相关目录
            if(!Directory.Exists(Path.Combine(is_CurrentDirectory, "UpdateSourceFiles")))
              Directory.CreateDirectory(Path.Combine(is_CurrentDirectory, "UpdateSourceFiles"));
            // If GetService returns null, the flag stays false, so a later call tries again.
            if (!ib_Started) {
                // isUri is passed by reference so GetService can fill in the address that
                // GetServiceInfo reports.
                iselfHost = WCFService.Ins().GetService("自动更需服务", "1999", "AutoUpdateService", "GALDADEXAutoUpdateService", typeof(UpdateService), typeof(IUpdateService), ref isUri);
                ib_Started = iselfHost != null;
            }
        }

        /// <summary>
        /// 关闭批更新服务
        /// </summary>
        public void StopService() {
            WCFService.Ins().StopService(iselfHost);
            // iselfHost is not cleared here, so GetServiceInfo still shows the stopped host's
            // state rather than the not-instantiated message.
            ib_Started = false;
        }
        /// <summary>
        /// 获取服务状态信息
        /// </summary>
        /// <returns></returns>
        public string GetServiceInfo() {
            string st = "";
            string lsMsg = "";
            lsMsg = "自动更新服务:\n";
            if (iselfHost == null) {
                lsMsg += "没有实例化服务对象！";
                return lsMsg;
            }
            else {
                st = "自动更新服务：";
                st += "\n服务地址：\t" + isUri;
                st += "\n服务状态：\t" + iselfHost.State.ToString();
                st += "\n文件目录：\t" + is_CurrentDirectory + @"\UpdateSourceFiles\";
                st += "\n当前版本：\t" + UpdateServiceConfig.GetVersion().ToString();
                return st;
            }
        }

        #endregion
    }
}
