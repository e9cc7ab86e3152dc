using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using GALDADEX.Service;
using GALDADEX.Service.Pub;
using Xunit;

namespace GALDADEX.Service.Tests
{
    /// <summary>
    /// The three services hosted through the program's own WCFService on test ports (the program uses 2066/1999/8123),
    /// so the start test can open and close the real ports meanwhile.
    /// </summary>
    public class Hosts : IDisposable
    {
        private ServiceHost[] iHosts;

        public Hosts()
        {
            AppTools.InitialAppData();
            Directory.CreateDirectory("UpdateSourceFiles"); // ZDGXFW.StartService does this in the program
            TestTools.Exec("insert into dinner(database_id,dbsign) select 'Drug','01' where not exists (select 1 from dinner)");
            string lsUrl = "";
            iHosts = new ServiceHost[] {
                WCFService.Ins().GetService("手机查询服务", "12066", "SJCX", "XSDWCFService", typeof(SJCX.SJCXService), typeof(SJCX.ISJCXService), ref lsUrl),
                WCFService.Ins().GetService("自动更需服务", "11999", "AutoUpdateService", "GALDADEXAutoUpdateService", typeof(ZDGX.UpdateService), typeof(ZDGX.IUpdateService), ref lsUrl),
                WCFService.Ins().GetService("信息交流服务", "18123", "InfoServer", "GALDADEXInfoServer", typeof(XXJL.InfoServer), typeof(XXJL.IInfoServer), ref lsUrl) };
        }

        public void Dispose()
        {
            foreach (ServiceHost lHost in iHosts) WCFService.Ins().StopService(lHost);
        }
    }

    [CollectionDefinition("svc")]
    public class SvcCollection : ICollectionFixture<Hosts> { }

    public static class TestTools
    {
        public static TC Client<TC>(string vsUrl)
        {
            BasicHttpBinding lBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            lBinding.TransferMode = TransferMode.Streamed;
            lBinding.MaxReceivedMessageSize = 64 * 1024 * 1024;
            return new ChannelFactory<TC>(lBinding, vsUrl).CreateChannel();
        }

        /// <summary>a value no earlier run used</summary>
        public static string Uid(string vsPrefix)
        {
            return vsPrefix + (DateTime.Now.Ticks / 10000 % 100000000).ToString();
        }

        public static object Field(object vObj, string vsField)
        {
            Type lType = vObj as Type ?? vObj.GetType();
            return lType.GetField(vsField, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(vObj is Type ? null : vObj);
        }

        public static bool Until(Func<bool> vCheck, int viSeconds = 30)
        {
            DateTime lEnd = DateTime.Now.AddSeconds(viSeconds);
            while (DateTime.Now < lEnd)
            {
                Application.DoEvents();
                if (vCheck()) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        private static SqlCommand Cmd(SqlConnection vConn, string vsSql, object[] vaArgs)
        {
            SqlCommand lCmd = new SqlCommand(vsSql, vConn);
            for (int i = 0; i < vaArgs.Length; i++) lCmd.Parameters.AddWithValue("@p" + i, vaArgs[i]);
            return lCmd;
        }

        private static SqlConnection Open()
        {
            DbObj lDb = new DbObj();
            lDb.SetInfo();
            SqlConnection lConn = new SqlConnection(lDb.GetConnectString());
            lConn.Open();
            return lConn;
        }

        public static void Exec(string vsSql, params object[] vaArgs)
        {
            using (SqlConnection lConn = Open()) Cmd(lConn, vsSql, vaArgs).ExecuteNonQuery();
        }

        public static DataTable Query(string vsSql, params object[] vaArgs)
        {
            using (SqlConnection lConn = Open())
            {
                DataTable ldt = new DataTable();
                new SqlDataAdapter(Cmd(lConn, vsSql, vaArgs)).Fill(ldt);
                return ldt;
            }
        }

        public static byte[] Read(Stream vStream)
        {
            MemoryStream lms = new MemoryStream();
            if (vStream != null) vStream.CopyTo(lms);
            return lms.ToArray();
        }

        public static byte[] Gunzip(byte[] vaData)
        {
            return Read(new GZipStream(new MemoryStream(vaData), CompressionMode.Decompress));
        }
    }
}
