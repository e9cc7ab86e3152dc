/*
 * Wraps a SQL Server database whose connection string is built once from SJCXSet settings and
 * cached together with one shared SqlConnection. SetInfo or SetServerName resets both. ExecuteSQL,
 * GetDataBySQL, GetToday and TestDbConnect open their own short-lived connections from the cached
 * string. GenDataAdapter, GenSelectSQL, InsNo and the transaction methods work on the shared
 * connection instead. That connection must be opened with OpenConnection before BeginTransaction,
 * and GenDataAdapter and InsNo enlist their commands in the transaction that call stores. Most
 * methods report failure as a non-empty message string, but GetDataBySQL and InsNo throw.
 */
using System;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using GALDADEX.Pub;
using System.Net;
using System.Windows.Forms;

namespace GALDADEX.Service.Pub
{
    /// <summary>
    /// 数据库链接
    /// </summary>
    public class  DbObj
    {
        /// <summary>
        /// Set by BeginTransaction. GenDataAdapter and InsNo attach it to their commands while it
        /// is not null.
        /// </summary>
        private SqlTransaction  transaction;
        private  SqlConnection iSqlConnect ;
        /// <summary>
        /// When true, GenDataAdapter writes the four generated SQL texts to the test data file.
        /// </summary>
        private bool ibWriteTestData = false;
        #region  属性定义
        /// <summary>
        /// 服务名
        /// </summary>
        public  string serverName
        {
            get { return isServerName; }
        }
        private  string isServerName = "";
        /// <summary>
        /// 数据库名
        /// </summary>
        public  string dbName
        {
            get { return isDbName ; }
            set { isDbName = value; }
        }
        private  string isDbName = "";
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string isConnectString = "";

        #endregion
        #region 数据库连接
        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <param name="vsServerName"></param>
        /// <param name="vsDbName"></param>
        /// <returns></returns>
        public string TestDbConnect(string vsServerName, string vsDbName)
        {
            // Changing the settings drops the cached string and shared connection, so the test
            // runs against the new server and database.
            this.SetServerName(vsServerName, vsDbName);
            return TestDbConnect();
        }
      
        /// <summary>
        /// 设置服务名和数据名
        /// </summary>
        public string  SetInfo()
        {
            try
            {
                string vsServerName = "";
                string vsDbName = "";
                // GetServer falls back to the local host name when the setting file has no server
                // entry. GetDbName writes "Drug" as a default when the entry is missing.
                AppTools.sjcxSet.GetServer(ref vsServerName); //数据库服务ip
                vsDbName = AppTools.sjcxSet.GetDbName();	//数据库服务名
                SetServerName(vsServerName, vsDbName);
                return "";
            }
            catch (System.Exception ex)
            {
                return "设置数据库库信息失败->" + ex.Message;
            }
        }
        /// <summary>
        /// 测试数据库
        /// </summary>
        /// <returns></returns>
        public string TestDbConnect()
        {
            try
            {
                // Uses a separate connection, so the test leaves the shared connection untouched.
                SqlConnection sc = new SqlConnection(GetConnectString());
                sc.Open();
                sc.Close();
                return "";
            }
            catch (System.Exception ex)
            {
                return "数据库连接失败！" + ex.Message;
            }
        }
        /// <summary>
        /// 取得数据库连接字符串
        /// </summary>
        /// <returns></returns>
        public string GetConnectString()
        {
            // The string is built only once. SetServerName clears it, which forces a rebuild with
            // new settings on the next call.
            if (isConnectString != "") return isConnectString;
            string connectionString;
            connectionString = "Data Source=dbhost.example;Initial Catalog=Drug;User ID=sa";
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder(connectionString);
            string vsUser = "", vsPassword = "";
            AppTools.sjcxSet.GetLogin(ref vsUser, ref vsPassword); //数据库登录用户和密码
            s.UserID = vsUser;
            s.Password = vsPassword;
            // The data source and catalog from the template are overwritten by the current fields.
            // Only its format is kept.
            s.DataSource = isServerName;
            s.InitialCatalog = isDbName;
            s.WorkstationID = Dns.GetHostName();
            s.Pooling = true;
            s.TrustServerCertificate = false;

            isConnectString = s.ConnectionString;
            
            // Creating the shared connection here, unopened, is what makes GetConnection and
            // OpenConnection work after the first string build.
            iSqlConnect = new SqlConnection(isConnectString);


            return isConnectString;

        }
       
        /// <summary>
        /// 取得数据库连接
        /// </summary> 
        /// <returns></returns>
        public SqlConnection GetConnection()
        {           
            // Returns the shared connection without opening it. Callers such as
            // SqlDataAdapter.Fill open and close it themselves when it is closed.
            if (iSqlConnect == null)
                GetConnectString();

            return iSqlConnect;
        }
        /// <summary>
        /// 打开数据库连接
        /// </summary>
        public void OpenConnection()
        {
            if (iSqlConnect == null)
                GetConnectString();

            // Opening an already open connection throws, hence the state check.
            if (iSqlConnect.State != ConnectionState.Open)
                iSqlConnect.Open();
        }
        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void CloseConnection()
        {            
            if (iSqlConnect == null)
                return ;

            // A null connection means nothing was ever built, so there is nothing to close.
            if (iSqlConnect.State != ConnectionState.Closed)
                iSqlConnect.Close();
        }
        /// <summary>
        /// 取得当前系统时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetToday()
        {
            // Starts from the local clock, which is kept as the fallback when the server query
            // fails or returns no row.
            DateTime vToday = DateTime.Now;

            try
            {
                string vsSQL = @"select getdate() as today01 ";
                SqlDataAdapter da = new SqlDataAdapter(vsSQL, GetConnectString());
                DataTable dat = new DataTable();
                da.Fill(dat);
                da.Dispose();
                if (dat.Rows.Count >= 1)
                    vToday = (DateTime)dat.Rows[0][0];
                else
                    throw new System.Exception("没有取得数据！" + vsSQL);
            }
            catch (System.Exception ex)
            {
                AppTools.WriteLog("取系统时间失败！" + ex.Message);
                vToday = DateTime.Now;
            }

            // This logs on every call, so each time lookup adds an entry to the day's log file.
            AppTools.WriteLog("当前系统时间：" + vToday.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            return vToday;
        }

       /// <summary>
        /// 设置服务名和数据名
       /// </summary>
       /// <param name="vsServerName"></param>
       /// <param name="vsDbName"></param>
        public void SetServerName(string vsServerName, string vsDbName)
        {
            isServerName = vsServerName;
            isDbName = vsDbName;
            // The cached string and connection are discarded so that the next use rebuilds both
            // for the new server and database.
            isConnectString = "";
            if (iSqlConnect != null)
            {
                iSqlConnect.Close();
                iSqlConnect = null;
            }
        }
        #endregion

        #region 适配器
        /// <summary>
        /// 生成Select SQL语句
        /// </summary>
        /// <param name="vsTableName"></param>
        /// <param name="vsSQL"></param>
        /// <returns></returns>
        public string GenSelectSQL(string vsTableName, ref string vsSQL)
        {
            try
            {
                // Reads the column metadata of the named table. A missing table yields no rows,
                // which is reported as an error below.
                string vsSQLColumn = "select * from syscolumns where id = object_id('" + vsTableName.Replace("'", "''") + "') ";
                DataTable vData = new DataTable();
                //系统列视图没有主键，只读取，不生成更新命令
                SqlDataAdapter SelectAdapter = new SqlDataAdapter(vsSQLColumn, GetConnection());
                SelectAdapter.Fill(vData);
                SelectAdapter.Dispose();
                vsSQL = "";

                if( vData.Rows.Count <=0 )
                     throw new System.Exception("数据库中不存在表" + vsTableName  );

                foreach (System.Data.DataRow dw in vData.Rows)
                {
                    // Each column name gets a leading comma, and Substring(1) strips the first
                    // one. For example, columns Id and Name produce ",Id,Name", which becomes
                    // "select Id,Name From T".
                    vsSQL = vsSQL + "," + dw["Name"].ToString().Trim() ;
                }
                vData.Dispose();

                vsSQL = "select " + vsSQL.Substring(1) + " From " + vsTableName;

                return "";
            }
            catch (System.Exception ex)
            {
                return "生成SQL语句失败！" + ex.Message;
            }
        }
       
        /// <summary>
        /// 生成数据适配器
        /// </summary>
        /// <param name="vsSQL"></param>
        /// <param name="vDataAdapter"></param>
        /// <returns></returns>
        public string GenDataAdapter(string vsSQL, ref SqlDataAdapter vDataAdapter)
        {
            // Records the last step reached, so the error text shows where the failure happened.
            // For example, a failure while building the delete command returns a message
            // containing "C001".
            string vsFunc = "";
            try
            {
                vsFunc = "A001";
                vDataAdapter = new SqlDataAdapter(vsSQL, GetConnection());  
                vsFunc = "A002";
                // The command builder derives delete, insert and update commands from the select.
                // That needs a select whose result includes a primary key or unique column, or the
                // Get calls throw.
                SqlCommandBuilder vCommandBuilder = new SqlCommandBuilder(vDataAdapter);
                // Commands on a connection with a pending local transaction must be enlisted in
                // it. The builder returns its cached command objects, so the transaction set here
                // carries over to the commands assigned below.
                if (transaction != null)
                {
                    vsFunc = "B001";
                    vDataAdapter.SelectCommand.Transaction = transaction;
                    vsFunc = "C001";
                    vCommandBuilder.GetDeleteCommand().Transaction = transaction;
                    vsFunc = "D001";
                    vCommandBuilder.GetInsertCommand().Transaction = transaction;
                    vsFunc = "E001";
                    vCommandBuilder.GetUpdateCommand().Transaction = transaction;
                }
                vsFunc = "A003";
                vDataAdapter.DeleteCommand = vCommandBuilder.GetDeleteCommand();
                vsFunc = "A004";
                vDataAdapter.UpdateCommand = vCommandBuilder.GetUpdateCommand();
                vsFunc = "A005";
                vDataAdapter.InsertCommand = vCommandBuilder.GetInsertCommand();
                if (ibWriteTestData)
                {
                    AppTools.WriteTestData("SelectCommand:" + vDataAdapter.SelectCommand.CommandText); 
                    AppTools.WriteTestData("DeleteCommand:" + vDataAdapter.DeleteCommand.CommandText); 
                    AppTools.WriteTestData("UpdateCommand:" + vDataAdapter.UpdateCommand.CommandText);
                    AppTools.WriteTestData("InsertCommand:" + vDataAdapter.InsertCommand.CommandText);
                }
                return "";
            }
            catch (System.Exception ex)
            {
                return "生成数据适配器失败->" + vsFunc + ex.Message;
            }
        }
        #endregion 

        #region 事务
        /// <summary>
        /// 开始事务
        /// </summary>
        /// <returns></returns>
        public string BeginTransaction()
        {
            try
            {
                // Requires the shared connection to be open already, normally through
                // OpenConnection. Otherwise the call fails and the message is returned.
                transaction = iSqlConnect.BeginTransaction();
                return "";
            }
            catch (System.Exception ex)
            {
                 return "开始事务失败->" + ex.Message;
            }
        }
        /// <summary>
        /// 取得事务
        /// </summary>
        /// <returns></returns>
        public SqlTransaction GetTransaction()
        {
            return transaction;
        }


        /// <summary>
        /// 提交数据
        /// </summary>
        /// <returns></returns>
        public string Commit()
        {
            try
            {
                // With no transaction begun, this returns success without doing anything.
                if (transaction == null) return "";
                transaction.Commit();
                transaction.Dispose();
                return "";
            }
            catch (System.Exception ex)
            {
                return "提交数据失败->" + ex.Message;
            }
        }
        /// <summary>
        /// 回滚事务
        /// </summary>
        /// <returns></returns>
        public string Rollback()
        {
            try
            {

                // Like Commit, a null transaction counts as success with no work done.
                if (transaction == null) return "";
                transaction.Rollback();
                transaction.Dispose();
                return "";
            }
            catch (System.Exception ex)
            {
                return "回滚事务失败->" + ex.Message;
            }
        }
       
        #endregion

        #region  操作数据库方法
        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="vsSql">要执行的Sql语句</param>
        /// <returns></returns>
        public string ExecuteSQL(string vsSql)
        {
            string vsErr = "";
            try
            {
                // Runs on its own connection and local transaction, independent of any transaction
                // begun through BeginTransaction. The statement is committed or rolled back on its
                // own.
                SqlConnection Conn = new SqlConnection(GetConnectString());
                Conn.Open();
                SqlTransaction Trans = Conn.BeginTransaction();
                try
                {
                    SqlCommand cmd = new SqlCommand( vsSql , Conn, Trans);
                    cmd.ExecuteNonQuery();
                    Trans.Commit();
                    cmd.Dispose();
                    return "";
                }
                catch (System.Exception ex)
                {
                    Trans.Rollback();
                    // Only the message is rethrown. The outer catch adds a prefix and appends the
                    // SQL text, and the finally block still disposes the transaction and closes
                    // the connection.
                    throw new System.Exception(ex.Message);
                }
                finally
                {
                    Trans.Dispose();
                    Conn.Close();
                    Conn.Dispose();
                }
                
            }
            catch (System.Exception ex)
            {
                vsErr = "执行SQL语句失败->" + ex.Message + "\n" + vsSql;
                return vsErr;
            }
        }

        /// <summary>
        /// 执行SQL语句，并返回结果集
        /// </summary>
        /// <param name="vsSql"></param>
        /// <returns></returns>
        public DataSet GetDataBySQL(string vsSql)
        {
            string vsErr = "";
            try
            {
                DataSet rds = new DataSet();
                // Fill opens and closes the adapter's own connection. Errors are rethrown with the
                // SQL text appended rather than returned as a string.
                SqlDataAdapter sda = new SqlDataAdapter(vsSql, GetConnectString());
                sda.Fill(rds);
                sda.Dispose();
                return rds;
            }
            catch (System.Exception ex)
            {
                vsErr = "提取数据失败->" + ex.Message + "\n" + vsSql;
                throw new System.Exception(vsErr);
            }
        }
       
        /// <summary>
        /// 申请入出库单(药房药库)
        /// </summary>
        /// <param name="vsInsName">流水号类型</param>
        /// <param name="vsBillId">单据号</param>
        /// <returns></returns>
        public bool InsNo(string vsInsName, ref string vsBillId)
        {
            string vsSqlDbSign = " select dbsign from dinner ";
            DataSet vds = GetDataBySQL(vsSqlDbSign);
            // An empty dinner table makes Rows[0] throw, and that exception is not caught here. A
            // NULL dbsign converts to empty text and falls back to "ZZ". The operator sign is
            // always "01" on this path.
            string vsDbSign = vds.Tables[0].Rows[0][0].ToString();
            if (vsDbSign == null || vsDbSign == "") vsDbSign = "ZZ";
            return InsNo(vsInsName, "01", vsDbSign, ref vsBillId);
        }
        /// <summary>
        /// 申请入出库单(药房药库)
        /// </summary>
        /// <param name="vsInsName">流水号类型</param>
        /// <param name="vsBillId">单据号</param>
        /// <returns></returns>
        public virtual bool InsNo(string sInsName, string sOprSign, string sDbSign, ref string vsBillId)
        {
            SqlConnection ls_conn = GetConnection();
            //已打开的连接(如事务中)直接使用，不再打开和关闭
            bool lbOpen = ls_conn.State != ConnectionState.Open;
            try
            {
                SqlCommand ls_cmd = new SqlCommand("p_Ins_No", ls_conn);
                // The stored transaction is attached only if it belongs to this same connection. A
                // transaction on another connection would make the command fail.
                if (transaction != null && transaction.Connection == ls_conn)
                    ls_cmd.Transaction = transaction;
                ls_cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter ls_param = ls_cmd.Parameters.Add("@OprSign",
                                                          SqlDbType.NVarChar,
                                                          15);
                ls_param.Value = sOprSign;

                ls_param = ls_cmd.Parameters.Add("@DbSign",
                                                          SqlDbType.NVarChar,
                                                          15);
                ls_param.Value =sDbSign ;
                ls_param = ls_cmd.Parameters.Add("@InsName",
                                                         SqlDbType.NVarChar,
                                                         20);
                ls_param.Value = sInsName;

                ls_param = ls_cmd.Parameters.Add("@BillId",
                                                          SqlDbType.NVarChar,
                                                          20);
                // p_Ins_No returns the generated number through this parameter. It is read after
                // execution and upper-cased before being stored in vsBillId.
                ls_param.Direction = ParameterDirection.Output;

                if (lbOpen) ls_conn.Open();
                ls_cmd.ExecuteNonQuery();
                vsBillId = ls_cmd.Parameters["@BillId"].Value.ToString().ToUpper();
                return true;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("生成系统编号失败!" + ex.Message);
            }
            finally
            {
                if (lbOpen) ls_conn.Close();
            }
        }
        #endregion
    }
}
