/*
 * Supplies SQL Server connection strings and new document numbers from static state shared by all
 * callers. SetInfo chooses the database and operator and clears the cached account-set sign. The
 * two-argument InsNo then loads the account-set and operator signs once and passes them to the
 * four-argument InsNo. That overload calls the p_Ins_No stored procedure and returns its output
 * number.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;


namespace GALDADEX.Service.XXJL
{
    class DbTools
    {
        /// <summary>
        /// serverName stays "." here, so connections go to the local default server. An empty
        /// dbSign marks both cached signs as needing a reload.
        /// </summary>
        static string serverName = ".";
        static string dbName = "";
        static string operatorId = "";
        static string dbSign = "";
        static string operatorSign = "";

        /// <summary>
        /// 设置获取连接字符串的参数
        /// </summary>
        /// <param name="vsOperatorId">操作员</param>
        /// <param name="vsDbName">数据库名称（帐套标志）</param>
        /// <returns></returns>
        public static string SetInfo(string vsOperatorId, string vsDbName)
        {
            dbName = vsDbName;
            operatorId = vsOperatorId;
            dbSign = ""; //下次取号时重新读取帐套和操作员标志
            return "";
        }

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <returns></returns>
        public static string GetConnectString()
        {
            // Only the base keywords survive from this string, because user, password, server and
            // catalog are all overwritten below.
            string sCon = "Data Source=dbserver.example;Initial Catalog=nedinner;Persist Security Info=True;User ID=sa";
            
            SqlConnectionStringBuilder con = new SqlConnectionStringBuilder(sCon);
            con.ApplicationName = "GALDADEX.Service.XXJL";
            string lsUser = "", lsPassword = "";
            // Login and password come from AppTools.sjcxSet, and pooling is turned on.
            GALDADEX.Service.Pub.AppTools.sjcxSet.GetLogin(ref lsUser, ref lsPassword); //数据库登录用户和密码
            con.UserID = lsUser;
            con.Password = lsPassword;
            con.Pooling = true;
            con.DataSource = serverName;
            con.InitialCatalog = dbName;
            return con.ConnectionString;
        }
         

        /// <summary>
        /// 根据数据表，获取编号
        /// </summary>
        public static bool InsNo(string vsInsName, ref string vsBillId)
        {          
            string con;
            string sql;
            SqlDataAdapter da;
            DataTable dt;
            // Both signs fall back to "ZZ", so after one load they stay cached until SetInfo
            // clears dbSign.
            if (dbSign == "")
            {
                //取帐套数据
                con = GetConnectString();
                // The account-set sign comes from the first row of dinner joined to dbinfo. A
                // missing row or a null sign gives "ZZ".
                sql = "select Isnull(b.Sign,'ZZ') from dinner a,dbinfo b  where a.database_id = b.database_id ";
                da = new SqlDataAdapter(sql, con);
                dt = new DataTable();
                da.Fill(dt);
                da.Dispose();
                if (dt.Rows.Count >= 1)
                    dbSign = dt.Rows[0][0].ToString();
                else
                    dbSign = "ZZ";
                if ((dbSign == null) || (dbSign == ""))
                    dbSign = "ZZ";

                // The operator id goes in as a parameter, and null is sent as "".
                da = new SqlDataAdapter(" select sign from operator where operator_id = @operator_id ", con);
                da.SelectCommand.Parameters.AddWithValue("@operator_id", operatorId ?? "");
                dt = new DataTable();
                da.Fill(dt);
                operatorSign = dt.Rows.Count >= 1 ? dt.Rows[0][0].ToString() : "";
                if ((operatorSign == null) || (operatorSign == ""))
                    operatorSign = "ZZ";
            }
            return InsNo(vsInsName, operatorSign, dbSign, ref vsBillId);
        }

        /// <summary>
        /// 根据数据表，获取编号
        /// </summary>
        /// <param name="sInsName"></param>
        /// <param name="sOprSign"></param>
        /// <param name="sDbSign"></param>
        /// <param name="vsBillId"></param>
        /// <returns></returns>
        public static bool InsNo(string sInsName, string sOprSign, string sDbSign, ref string vsBillId)
        {
            //取流水号
            SqlConnection MyConnection = new SqlConnection(GetConnectString());
            try
            {

                // p_Ins_No receives the operator sign, account-set sign and sequence name, sized
                // 15, 15 and 20 characters. It returns the number through the 20-character @BillId
                // output, which is upper-cased.
                SqlCommand myCommand = new SqlCommand("p_Ins_No", MyConnection);
                myCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter parameter = myCommand.Parameters.Add("@OprSign", SqlDbType.NVarChar, 15);
                parameter.Value = sOprSign;
                parameter = myCommand.Parameters.Add("@DbSign", SqlDbType.NVarChar, 15);
                parameter.Value = sDbSign;
                parameter = myCommand.Parameters.Add("@InsName", SqlDbType.NVarChar, 20);
                parameter.Value = sInsName;
                parameter = myCommand.Parameters.Add("@BillId", SqlDbType.NVarChar, 20);
                parameter.Direction = ParameterDirection.Output;
                MyConnection.Open();  // 打开数据库连接 
                myCommand.ExecuteNonQuery();
                
                vsBillId = myCommand.Parameters["@BillId"].Value.ToString().ToUpper();
                return true;
            }
            catch (Exception ec)
            {
                // The method returns true or throws, with a prefixed message on any failure.
                // finally closes the connection either way.
                throw new Exception("生成系统编号失败!" + ec.Message);
            }
            finally
            {
                MyConnection.Close();
            }
        }
    }
}
