/*
 * Stores settings as key=value lines in SJCXSet.ini in the current working directory. GetValue and
 * SetValue do the generic parsing and rewriting. The other methods fix the keys for the database
 * server, login and database name, and GetServer and GetDbName supply defaults when a key is
 * missing. GetPortNum returns a constant regardless of its argument.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace GALDADEX.Service.Pub
{
    public class SJCXSet
    {
        private static string isFile = "SJCXSet.ini";
        /// <summary>
        /// 读取配置内容
        /// </summary>
        /// <param name="vsKey"></param>
        /// <param name="vsValue"></param>
        /// <returns></returns>
        public bool GetValue(string vsPath,string vsKey, ref string vsValue)
        {
            string[] vsSJCX;
            char[] chTag;
            string[] vsPair;

            // A missing file is treated the same as a missing key: false is returned and vsValue
            // is left unchanged.
            if (!File.Exists(vsPath)) return false;
            vsSJCX = File.ReadAllLines(vsPath);
            chTag = new char[] { '=' };
            foreach (string s in vsSJCX)
            {
                // Splitting into at most two parts keeps any further '=' inside the value. For
                // example, "k=a=b" yields the value "a=b".
                vsPair = s.Split(chTag, 2);
                if (vsPair.GetLength(0) < 2) continue;
                // Keys are compared case-insensitively and without trimming, so "key =x" does not
                // match "key". The first matching line wins.
                if (string.Compare(vsPair[0], vsKey, true) == 0)
                {
                    vsValue = vsPair[1];
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 保存配置内容
        /// </summary>
        /// <param name="vsPath"></param>
        /// <param name="vsKey"></param>
        /// <param name="vsValue"></param>
        /// <returns></returns>
        public bool SetValue(string vsPath,string vsKey, string vsValue)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The new pair is written first, and then the old lines are copied after it.
                sb.AppendLine(vsKey  + "="  + vsValue );
                string[] vsSJCX;
                char[] chTag;
                
                if (System.IO.File.Exists(vsPath))
                {
                    vsSJCX = System.IO.File.ReadAllLines(vsPath);
                    chTag = new char[] { '=' };
                    foreach (string s in vsSJCX)
                    {
                        string[] vsPair = s.Split(chTag, 2);
                        if (vsPair.GetLength(0) == 2)
                        {
                            // Every existing line with the same key is dropped, so the file keeps
                            // exactly one entry for it. Lines without '=' are copied unchanged.
                            if (string.Compare(vsPair[0], vsKey, true) == 0)
                            {
                                continue;
                            }
                        }
                        sb.AppendLine(s);
                    }
                }
                // The whole file is rewritten, and any failure is shown in an error dialog instead
                // of being thrown.
                System.IO.File.WriteAllText(vsPath, sb.ToString());
                return true;
            }
            catch (System.Exception ex)
            {
                AppTools.ShowErr("保存" + vsKey + "设置失败！" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 读取服务ip
        /// </summary>
        /// <param name="vsServer"></param>
        /// <returns></returns>
        public bool GetServer( ref string vsServer)
        {
            if(! GetValue(isFile,"数据库服务器", ref vsServer))
            {  
                // Falls back to the local machine name, so the method returns true even when the
                // key is absent.
                vsServer = System.Net.Dns.GetHostName();
            }
            return true;
        }
        /// <summary>
        /// 读取数据库登录用户和密码
        /// </summary>
        /// <param name="vsUser"></param>
        /// <param name="vsPassword"></param>
        /// <returns></returns>
        public bool GetLogin(ref string vsUser, ref string vsPassword)
        {
            // The non-short-circuit & makes both reads run. The result is true only if both keys
            // exist.
            return GetValue(isFile, "数据库用户", ref vsUser) & GetValue(isFile, "数据库密码", ref vsPassword);
        }
        /// <summary>
        /// 保存服务ip
        /// </summary>
        /// <param name="vsServer"></param>
        /// <returns></returns>
        public bool SetServer(string vsServer)
        {
            return SetValue(isFile, "数据库服务器", vsServer); 
        }
       
        /// <summary>
        /// 取得数据库名
        /// </summary>
        /// <returns></returns>
        public virtual  string GetDbName()
        {
            string vsDbName = string.Empty;
            if (!GetValue(isFile,"连接数据库名", ref vsDbName))
            {
                // A missing name is saved back as "Drug", so later reads find the default in the
                // file.
                SetValue(isFile,"连接数据库名", "Drug");
                return "Drug";
            }
            else
                return vsDbName;
        }
        /// <summary>
        /// 保存数据库名
        /// </summary>
        /// <param name="vsDBName"></param>
        /// <returns></returns>
        public  bool SetDBName(string vsDBName)
        {
            return SetValue(isFile,"连接数据库名",vsDBName);
        }
        /// <summary>
        /// 读取服务端口
        /// </summary>
        /// <param name="vsCsType">c-客户端 s-服务端</param>
        /// <returns></returns>
        public string GetPortNum( string vsCsType)
        {
            return "2066";
        }
        
    }
}
