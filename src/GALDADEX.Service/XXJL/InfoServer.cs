/*
 * Serves a messaging module over WCF: messages with their readers, attached files and file
 * contents, and reader groups with members, plus operator lookups, permission checks and flow_set
 * switches. Reads fill the typed dsInfo data set through SqlDataAdapter with values passed as SQL
 * parameters, and the message queries share the filter built by AddInfoWhere. Writes go through
 * SaveInfo, which numbers new rows via DbTools.InsNo and pushes every table through typed table
 * adapters on one connection and transaction; SetInfoIsRead reuses it for read flags.
 * ConnectServer stores settings in DbTools, from which every method takes its connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace GALDADEX.Service.XXJL
{
    //不向客户端返回错误明细
    [System.ServiceModel.ServiceBehaviorAttribute(IncludeExceptionDetailInFaults = false)]
    public class InfoServer : IInfoServer
    {
        /// <summary>
        /// Stores the operator and database name in DbTools, which supplies the connection string
        /// for every later call in this class; the method always returns an empty string.
        /// </summary>
        public String ConnectServer(String vsOperatorId, String vsDbName)
        {
            DbTools.SetInfo(vsOperatorId, vsDbName);
            return "";
        }

        /// <summary>
        /// 获取消息记录
        /// </summary>
        /// <param name="vsWhere">记录筛选条件：查看者[;开始日期;结束日期[;对方]]，只有查看者时取其未读的消息</param>
        /// <returns></returns>
        public dsInfo GetInfoRecord(String vsWhere)
        {

            // Reads matching messages, their attachment rows and a reader list per message into
            // one dsInfo; any failure is rethrown with the SQL text last assigned to lsSql
            // appended to the message.
            String vsConn = "", lsSql = "";
            try
            {
                //==============================================================
                 vsConn = GetConnectString();

                // FontCharSet, FontSize and FontColor are the same fixed values on every row, and
                // Reader starts empty for the loop below; the *= outer join keeps messages whose
                // sender has no operator row, with FsrXm empty.
                lsSql = "SELECT a.InfoId, a.FsrId, a.FsDate, a.InfoContent,    " +
                        "rtrim(Isnull(b.operator_name,'')) as FsrXm,    " +
                        "cast('宋体' as varchar(24)) as FontCharSet,"+
                        "cast('10' as varchar(12)) as FontSize,    " +
                        "cast(23456 as numeric(20,0)) as FontColor,"+
                        "cast('' as varchar(500)) as Reader     FROM InfoRecord a,operator b    where a.FsrId *= b.operator_id ";

                //定义数据接口
                SqlDataAdapter vdaObj = new SqlDataAdapter(lsSql, vsConn);
                // An empty vsWhere returns every message; otherwise AddInfoWhere appends its
                // filter and parameters before the order by is added.
                if (vsWhere.Length >= 1)
                    AddInfoWhere(vdaObj.SelectCommand, vsWhere);

                vdaObj.SelectCommand.CommandText += " order by a.InfoId ";
                //取出记录数据
                dsInfo vdsInfo = new dsInfo();

                // Reader is assigned for each row after the fill, which needs the column to be
                // writable.
                vdsInfo.InfoRecord.ReaderColumn.ReadOnly = false;
                /*===========================================*/
                vdaObj.Fill(vdsInfo.InfoRecord);
                vdaObj.Dispose();

                //----------------------
                lsSql = " SELECT f.FId, f.InfoId, f.FName   FROM InfoRecordFile f,InfoRecord a,operator b where f.InfoId = a.Infoid    and a.FsrId *= b.operator_id ";
                // InfoRecord a is joined in so that the same AddInfoWhere conditions, which refer
                // to a.InfoId, a.FsDate and a.FsrId, limit attachments to the selected messages.
                SqlDataAdapter vdaObj0 = new SqlDataAdapter(lsSql, vsConn);
                if (vsWhere.Length >= 1)
                    AddInfoWhere(vdaObj0.SelectCommand, vsWhere);
                vdaObj0.Fill(vdsInfo.InfoRecordFile);
                vdaObj0.Dispose();
                //迭代取出查看者
                foreach (dsInfo.InfoRecordRow drI in vdsInfo.InfoRecord.Rows)
                {
                    // Runs one reader query per message; the sender is skipped by a
                    // case-insensitive id match and the other names are joined with ';', e.g.
                    // readers sender, N2, N3 give ;N2;N3, which the Substring below turns into
                    // N2;N3.
                    lsSql = " select a.ckrid as 'ckrId', rtrim(b.operator_name) as xm,Isnull(a.isRead,'N') as isRead   From infoReader a,operator b  where a.ckrid = b.operator_id and a.infoId = @InfoId ";
                    String lsReader = "";

                    SqlDataAdapter vdaRead = new SqlDataAdapter(lsSql, vsConn);
                    vdaRead.SelectCommand.Parameters.AddWithValue("@InfoId", drI.InfoId ?? "");
                    DataTable dtRead = new DataTable();
                    vdaRead.Fill(dtRead);

                    //迭代取出名称
                    foreach (System.Data.DataRow drR in dtRead.Rows)
                    {
                        if ( String.Compare(drR["CkrId"].ToString(), drI.FsrId, true) == 0 )
                            continue;
                        lsReader += ";" + drR["xm"].ToString().Trim();
                    }
                    //把第一个字符干掉
                    if (lsReader.Length >= 1)
                        lsReader = lsReader.Substring(1);

                    drI.Reader = lsReader ;
                }

                return vdsInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + "\n" + lsSql);
            }
        }

        /// <summary>
        /// 保存数据集
        /// </summary>
        /// <param name="vdsInfo"></param>
        /// <returns></returns>
        public String SaveInfo(dsInfo vdsInfo)
        {
            //开始连接
            //-----------------------------------------
            SqlConnection iConn = new SqlConnection(GetConnectString());
            // Everything below runs on this one connection and transaction: ids are assigned to
            // new rows, replaced blobs are deleted, the message tables and then the group tables
            // are written, and the transaction is committed. Success returns an empty string; an
            // id-generation failure returns its message directly, and an exception rolls back and
            // returns a failure text that includes the progress recorded in lsMsg.
            iConn.Open();
            SqlTransaction myTrans = iConn.BeginTransaction();
            //----------------------------------------------------
            String lsMsg = "";
            try
            {
                // Only added messages whose InfoId is the literal New get a generated id and the
                // service's current time as FsDate; other rows keep their values.
                foreach (dsInfo.InfoRecordRow drInfo in vdsInfo.InfoRecord.Rows)
                {
                    //检查是否需要新产生编号
                    if (drInfo.RowState == System.Data.DataRowState.Added && drInfo.InfoId == "New")
                    {
                        String vsBillId = "";
                        //取新号
                        lsMsg = InsNo("InfoId", ref vsBillId);
                        if (lsMsg != "")
                            return lsMsg;

                        drInfo.InfoId = vsBillId;

                        drInfo.FsDate = DateTime.Now;

                        //设置查看者信息
                        foreach (dsInfo.InfoReaderRow drReader in vdsInfo.InfoReader.Rows)
                        {
                            // Every added reader in the whole data set is pointed at the message
                            // just numbered, as is every added file below, so a save carrying
                            // several new messages leaves all of them on the last one processed.
                            if (drReader.RowState == System.Data.DataRowState.Added)
                            {
                                drReader.InfoId = vsBillId;
                                // New reader rows start unread, whatever the client sent.
                                drReader.IsRead = "N";
                            }
                        }
                        //取文件编号
                        foreach (dsInfo.InfoRecordFileRow drFile in vdsInfo.InfoRecordFile.Rows)
                        {
                            //只给新增的文件编号
                            if (drFile.RowState != System.Data.DataRowState.Added)
                                continue;
                            String vsFile = "";
                            //取新号
                            lsMsg = InsNo("InfoFileId", ref vsFile);
                            if (lsMsg != "")
                                return lsMsg;
                            // Each added file gets its own id from the InfoFileId sequence and the
                            // new message's id.
                            drFile.FId = vsFile;
                            drFile.InfoId = drInfo.InfoId;

                        }
                    }
                }
                //删除旧数据
                string vsSql = string.Empty;
                // Collects one parameter per blob row so that all the deletes run as a single
                // command.
                List<SqlParameter> vlParams = new List<SqlParameter>();
                foreach (dsInfo.InfoRecordFileBlobRow drBlob in vdsInfo.InfoRecordFileBlob.Rows)
                {
                    // Each blob row adds a parameterized delete, named @FName0, @FName1 and so on
                    // by list position, so stored blobs with those names are removed inside the
                    // transaction before the adapters write.
                    String lsParam = "@FName" + vlParams.Count;
                    vsSql += " delete InfoRecordFileBlob where FName = " + lsParam + " ";
                    vlParams.Add(new SqlParameter(lsParam, (object)drBlob.FName ?? DBNull.Value));
                }
                //==============================================================
                GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoRecordTableAdapter vadaRecord = new GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoRecordTableAdapter();
                // The four table adapters share the open connection and transaction so their
                // writes commit or roll back together; they run in the order messages, readers,
                // files, blobs, each applying the inserts, updates and deletes recorded in its own
                // table of vdsInfo.
                vadaRecord.Connection = iConn; vadaRecord.Transaction = myTrans;
                //------------------------------------
                GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoReaderTableAdapter vadaReader = new GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoReaderTableAdapter();
                vadaReader.Connection = iConn; vadaReader.Transaction = myTrans;
                //------------------------------------
                GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoRecordFileTableAdapter vadaFile = new GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoRecordFileTableAdapter();
                vadaFile.Connection = iConn; vadaFile.Transaction = myTrans;
                //------------------------------------
                GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoRecordFileBlobTableAdapter vadaFileBlob = new GALDADEX.Service.XXJL.dsInfoTableAdapters.InfoRecordFileBlobTableAdapter();
                vadaFileBlob.Connection = iConn; vadaFileBlob.Transaction = myTrans;
                //----------通过事务删除数据
                if (!string.IsNullOrEmpty(vsSql))
                {
                    // Runs only when at least one blob row produced a delete.
                    SqlCommand vcmd = new SqlCommand(vsSql, iConn, myTrans);
                    vcmd.Parameters.AddRange(vlParams.ToArray());
                    vcmd.ExecuteNonQuery();
                    vcmd.Dispose();
                }
                //更新
                vadaRecord.Update(vdsInfo);
                //------------------------------------
                vadaReader.Update(vdsInfo);
                //------------------------------------
                vadaFile.Update(vdsInfo);
                //------------------------------------
                vadaFileBlob.Update(vdsInfo);
                //----------------------------------------------------
                vadaReader.Dispose();
                vadaRecord.Dispose();
                vadaFile.Dispose();
                vadaFileBlob.Dispose();
                //----------------------------------------------------
                lsMsg = "ReaderGroup：";
                Service.XXJL.dsInfoTableAdapters.ReaderGroupMenSaveTableAdapter vadaReaderGroupMen = new Service.XXJL.dsInfoTableAdapters.ReaderGroupMenSaveTableAdapter();
                vadaReaderGroupMen.Connection = iConn;
                vadaReaderGroupMen.Transaction = myTrans;
                //生成组群任务
                foreach (dsInfo.ReaderGroupRow drGroup in vdsInfo.ReaderGroup.Rows)
                {
                    // Each group's row state is appended to lsMsg for the failure text; deleted
                    // groups are skipped here and removed later by vadaReaderGroup.Update.
                    lsMsg += drGroup.RowState .ToString () + "；";
                    //已经删除则跳过
                    if (drGroup.RowState == System.Data.DataRowState.Deleted)
                        continue;
                    String vsGroupId = "";
                    //是否需要生产编号
                    if (drGroup.RowState == System.Data.DataRowState.Added)
                    {
                        lsMsg = InsNo("GroupId", ref vsGroupId);
                        if (lsMsg != "")
                            return lsMsg;

                        // Every added member row in the data set takes the new group's id, so
                        // members of several new groups saved together all end up in the last one
                        // numbered.
                        drGroup.GroupId = vsGroupId;
                        //迭代把成员设置为相同
                        foreach (dsInfo.ReaderGroupMenRow drMember in vdsInfo.ReaderGroupMen.Rows)
                        {
                            //只有新增的成员归入新组，已删除的、其它组的跳过
                            if (drMember.RowState != System.Data.DataRowState.Added)
                                continue;

                            drMember.GroupId = vsGroupId;
                        }
                    }
                    else
                    {
                        // Existing groups keep their id and only reload their stored members.
                        vsGroupId = drGroup.GroupId;
                    }
                    // The stored members of each kept group, read by its id (for a new group, the
                    // id just generated), are merged into ReaderGroupMenSave; after the loop the
                    // client's own member rows are merged over them.
                    vdsInfo.ReaderGroupMenSave.Merge(vadaReaderGroupMen.GetData(vsGroupId));
                }
                lsMsg += "Member：";
                vdsInfo.ReaderGroupMenSave.Merge(vdsInfo.ReaderGroupMen);
                // Rows whose OperatorId is the deletion marker text are marked Deleted so the save
                // below removes them, and every row's state is added to lsMsg.
                foreach (dsInfo.ReaderGroupMenSaveRow drMenSave in vdsInfo.ReaderGroupMenSave.Rows)
                {
                    //标记为“删除”的，不需要保存，删除；标记为“新增”的，需要保存记录为新增；标记为“修改”的，需要删除再插入
                    if (drMenSave.OperatorId == "删除")
                        drMenSave.Delete();
                    lsMsg += drMenSave.RowState.ToString () + "；";
                }

                GALDADEX.Service.XXJL.dsInfoTableAdapters.ReaderGroupTableAdapter vadaReaderGroup = new Service.XXJL.dsInfoTableAdapters.ReaderGroupTableAdapter();
                vadaReaderGroup.Transaction = myTrans;
                vadaReaderGroup.Connection = iConn;
                Service.XXJL.dsInfoTableAdapters.ReaderGroupMenTableAdapter vadaMen = new Service.XXJL.dsInfoTableAdapters.ReaderGroupMenTableAdapter();
                vadaMen.Transaction = myTrans;
                vadaMen.Connection = iConn;
                // Groups are written before the merged member rows; members go through
                // vadaReaderGroupMen, the adapter whose GetData loaded the stored rows.
                vadaReaderGroup.Update(vdsInfo.ReaderGroup);
                vadaReaderGroupMen.Update(vdsInfo.ReaderGroupMenSave);

                //提交事务
                myTrans.Commit();

                return "";
            }
            catch (Exception ex)
            {
                // Rolls back every write made through myTrans in this call.
                myTrans.Rollback();
                return "保存数据失败！"+lsMsg + ex.Message;
            }
            finally
            {
                // Runs on every exit, including the early returns after an id failure, so the
                // connection is always closed.
                iConn.Close();
            }
        }


        /// <summary>
        /// 产生新号
        /// </summary>
        /// <param name="vsInsName"></param>
        /// <param name="vsBillId"></param>
        /// <returns></returns>
        private String InsNo(String vsInsName, ref String vsBillId)
        {
            // Turns an exception from DbTools.InsNo into its message; an empty return means
            // vsBillId was filled.
            try
            {
                //取新号
                DbTools.InsNo(vsInsName, ref vsBillId);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 设置消息为已读
        /// </summary>
        /// <param name="vdsInfo"></param>
        /// <param name="vsOperatorId"></param>
        /// <returns></returns>
        public String SetInfoIsRead(dsInfo vdsInfo, String vsOperatorId)
        {
            try
            {
                //取查看者记录
                dsInfo dsInfo = new dsInfo();
                // Loads only this operator's unread InfoReader rows, flags those whose message is
                // in vdsInfo, and saves them through SaveInfo; the new data set holds no messages,
                // files or groups, so only the changed reader rows are written.
                String lsSql = "select JlId,InfoId,CkrId,IsRead From InfoReader " +
                          " where CkrId = @CkrId and IsRead = 'N' ";
                SqlDataAdapter vdaReader = new SqlDataAdapter(lsSql, GetConnectString());
                vdaReader.SelectCommand.Parameters.AddWithValue("@CkrId", vsOperatorId ?? "");
                vdaReader.Fill(dsInfo.InfoReader);

                //------------------
                foreach (dsInfo.InfoRecordRow drInfo in vdsInfo.InfoRecord.Rows)
                {
                    // The filter quotes the InfoId as a string literal, e.g. InfoId = 'M1' selects
                    // the reader rows of message M1.
                    foreach (System.Data.DataRow drR in dsInfo.InfoReader.Select(" InfoId = '" + drInfo.InfoId + "' "))
                    {
                        //设置为已读
                        drR["IsRead"] = "Y";
                    }
                }

                return SaveInfo(dsInfo);
            }
            catch (Exception ex)
            {
                return "设置读取状态失败！" + ex.Message;
            }
        }




        //获取连接字符串
        private String GetConnectString()
        {
            return DbTools.GetConnectString();
        }


        /// <summary>
        /// 加上消息筛选条件，值都作为参数：查看者[;开始日期;结束日期[;对方]]，只有查看者时取其未读的消息
        /// </summary>
        private static void AddInfoWhere(SqlCommand vCmd, String vsWhere)
        {
            // vsWhere is split on ';'. One or two fields (e.g. U1) select messages U1 has not read
            // yet; three or more (U1;d1;d2) select messages U1 is a reader of, sent from d1 up to
            // but not including d2. A non-empty fourth field U2 further keeps only messages sent
            // by U2, or sent by U1 with U2 as a reader.
            String[] laWhere = vsWhere.Split(';');
            vCmd.Parameters.AddWithValue("@CkrId", laWhere[0]);
            if (laWhere.Length < 3)
            {
                vCmd.CommandText += " and a.InfoId in (select InfoId from InfoReader where CkrId = @CkrId and IsRead = 'N') ";
                return;
            }
            vCmd.CommandText += " and a.InfoId in (select InfoId from InfoReader where CkrId = @CkrId) and a.FsDate >= @Start and a.FsDate < @End ";
            // Dates are parsed with DateTime.Parse under the current culture; text it cannot parse
            // throws FormatException.
            vCmd.Parameters.AddWithValue("@Start", DateTime.Parse(laWhere[1]));
            vCmd.Parameters.AddWithValue("@End", DateTime.Parse(laWhere[2]));
            if (laWhere.Length < 4 || laWhere[3] == "")
                return;
            vCmd.CommandText += " and (a.FsrId = @Other or (a.FsrId = @CkrId and a.InfoId in (select InfoId from InfoReader where CkrId = @Other))) ";
            vCmd.Parameters.AddWithValue("@Other", laWhere[3]);
        }

        //取指定条件的消息数，条件同GetInfoRecord
        public int GetNewInfoCount(String vsWhere)
        {
            // 1 = 1 lets AddInfoWhere append its and-clauses, and the alias a matches the
            // a.InfoId, a.FsDate and a.FsrId those clauses name; an empty vsWhere counts every
            // message.
            String lsSql = "SELECT count(InfoId) FROM InfoRecord a Where 1 = 1 ";

            //定义数据接口
            SqlDataAdapter vdaObj = new SqlDataAdapter(lsSql, GetConnectString());
            if (vsWhere.Length >= 1)
                AddInfoWhere(vdaObj.SelectCommand, vsWhere);
            //取出记录数据
            System.Data.DataTable dtObj = new System.Data.DataTable();
            vdaObj.Fill(dtObj);
            vdaObj.Dispose();

            // count without group by returns exactly one row, so the first cell is the result.
            int liCount = int.Parse(dtObj.Rows[0][0].ToString());

            dtObj.Dispose();

            return liCount;
        }

        /// <summary>
        /// 取指定的接收者组
        /// </summary>
        /// <param name="vsOperatorId">查询者</param>
        /// <returns></returns>
        public dsInfo GetGroupInfo(String vsOperatorId)
        {
            String lsSql = "", lsTitle = "";
            try
            {
                dsInfo vdsInfo = new dsInfo();

                String vsConn = GetConnectString();
                //读取接收组,按照排序分量
                lsTitle = "A001";
                // lsTitle records the step reached and prefixes the rethrown message, so A001
                // through E001 show where a failure happened; DSort is the constant 20 on every
                // row, so the order by leaves row order to the server.
                lsSql = " select GroupId,Groupname,OperatorId , 20 as DSort From ReaderGroup " +
                       " Where operatorid = @OperatorId " +
                        " order by DSort ";
                
                SqlDataAdapter vdaGroup = new SqlDataAdapter(lsSql, vsConn);
                vdaGroup.SelectCommand.Parameters.AddWithValue("@OperatorId", vsOperatorId ?? "");

                lsTitle = "B001";
                vdaGroup.Fill(vdsInfo.ReaderGroup);
                //==============================
                lsTitle = "C001";
                // Loads members of every group owned by the operator in one query; the *= outer
                // join keeps members with no operator row and shows their id as the name.
                lsSql = " select a.GroupId,a.operatorId,Isnull(b.operator_name,a.operatorId) as OperatorName " +
                        " from ReaderGroupMen a,operator b where a.operatorid *= b.operator_id " +
                         "   and a.GroupId in (select groupId from ReaderGroup where operatorId = @OperatorId) ";
                lsTitle = "D001";
                vdaGroup = new SqlDataAdapter(lsSql, vsConn);
                vdaGroup.SelectCommand.Parameters.AddWithValue("@OperatorId", vsOperatorId ?? "");
                lsTitle = "E001";
                vdaGroup.Fill(vdsInfo.ReaderGroupMen);

                vdaGroup.Dispose();
                return vdsInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(lsTitle + "提取查看者组失败！" + ex.Message + "\n" + lsSql);
            }
        }

        /// <summary>
        /// 取指定的接收者组
        /// </summary>
        /// <param name="vsOperatorId">查询者</param>
        /// <returns></returns>
        public dsInfo QueryGroupInfo(String vsOperatorId)
        {
            String lsSql = "", lsTitle = "";
            try
            {
                dsInfo vdsInfo = new dsInfo();

                String vsConn = GetConnectString();
                //读取接收组
                lsTitle = "A001";
                // Members starts empty and is filled after the member query with the group's
                // member names joined by ';'.
                lsSql = " select GroupId,Groupname,OperatorId , cast('' as varchar(500)) as Members From ReaderGroup " +
                       " Where operatorid = @OperatorId ";
                SqlDataAdapter vdaGroup = new SqlDataAdapter(lsSql, vsConn);
                vdaGroup.SelectCommand.Parameters.AddWithValue("@OperatorId", vsOperatorId ?? "");
                lsTitle = "B001";
                vdaGroup.Fill(vdsInfo.ReaderGroupQuery);
                //==============================
                lsTitle = "C001";
                lsSql = " select a.GroupId,a.operatorId,Isnull(b.operator_name,a.operatorId) as OperatorName " +
                        " from ReaderGroupMen a,operator b where a.operatorid *= b.operator_id " +
                         "   and a.GroupId in (select groupId from ReaderGroup where operatorId = @OperatorId) ";
                lsTitle = "D001";
                vdaGroup = new SqlDataAdapter(lsSql, vsConn);
                vdaGroup.SelectCommand.Parameters.AddWithValue("@OperatorId", vsOperatorId ?? "");
                lsTitle = "E001";
                vdaGroup.Fill(vdsInfo.ReaderGroupMen);
                vdaGroup.Dispose();

                // Members is written row by row below, which needs the column to be writable.
                vdsInfo.ReaderGroupQuery.MembersColumn.ReadOnly = false;
                foreach (dsInfo.ReaderGroupQueryRow drQ in vdsInfo.ReaderGroupQuery.Rows )
                {
                    // The filter quotes GroupId as a string literal; e.g. members named N1 and N2
                    // give ;N1;N2, trimmed to N1;N2, and a group without members keeps an empty
                    // string.
                    System.Data.DataRow[] drA = vdsInfo.ReaderGroupMen.Select( " GroupId = '"+drQ.GroupId +"' ");
                    String lsName = "";
                    foreach (System.Data.DataRow drM in drA)
                    {
                        lsName += ";" + drM["operatorName"].ToString().Trim();
                    }
                    if (lsName.Length >= 1)
                        lsName = lsName.Substring(1);

                    drQ.Members = lsName;
                }
                return vdsInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(lsTitle + "提取查看者组失败！" + ex.Message + "\n" + lsSql);
            }
        }


        //取指定的操作员记录：vsWhere为操作员代码，为空时取全部
        public dsInfo GetOperator(String vsWhere)
        {
            //实例化一个记录集
            dsInfo dsInfo = new dsInfo();
            //定义记录的SQL
            String lsSql = "select rtrim(operator_id) as operator_id, " +
                              "rtrim(operator_name) as operator_name ,rtrim(dm) as dm,  " +
                              "rtrim(select_code) as select_code ,'N' as Choosed From operator ";

            // An empty vsWhere returns every operator; Choosed is N on every row, and the text
            // columns are right-trimmed by the SQL.
            if (vsWhere != "")
                lsSql += " where 1 = 1 and operator_id = @OperatorId ";

            //定义数据接口
            SqlDataAdapter vdaOperator = new SqlDataAdapter(lsSql, GetConnectString());
            vdaOperator.SelectCommand.Parameters.AddWithValue("@OperatorId", vsWhere);

            //填充数据记录
            vdaOperator.Fill(dsInfo._operator);
            //释放资源
            vdaOperator.Dispose();

            return dsInfo;
        }



        /// <summary>
        /// 检查用户是否具有指定的权限
        /// </summary>
        /// <param name="vsOpertorId">操作员Id</param>
        /// <param name="vsFuncId">模块id</param>
        /// <returns></returns>
        public String CheckRight(String vsOpertorId, String vsFuncId)
        {
            //取指定权限
            String lsSql = "select a.function_id,a.auth_right as auth_right,rtrim(b.function_name) as function_Name   From operator_function a,sysFunc b " +
                            " where a.operator_id = @OperatorId    and a.function_id = @FuncId    and a.function_id = b.function_id ";
            SqlDataAdapter vdaTools = new SqlDataAdapter(lsSql, GetConnectString());
            vdaTools.SelectCommand.Parameters.AddWithValue("@OperatorId", vsOpertorId ?? "");
            vdaTools.SelectCommand.Parameters.AddWithValue("@FuncId", vsFuncId ?? "");
            DataTable vdtTools = new DataTable();
            vdaTools.Fill(vdtTools);

            // No matching row denies access, naming the function id in upper case; otherwise only
            // the first row's auth_right decides. Y in either case after trimming grants access
            // with an empty return, and anything else denies, naming the function and its id.
            if (vdtTools.Rows.Count <= 0)
            {
                return "对不起，你无此权限〖" + vsFuncId.ToUpper() + "〗！";
            }
            //有权限
            if (string.Compare(vdtTools.Rows[0]["auth_right"].ToString().Trim(), "Y", true) == 0)
                return "";
            return "对不起，你无此权限〖" + vdtTools.Rows[0]["function_Name"].ToString().Trim() + "(" + vsFuncId.ToUpper() + ")〗！";

        }

     

        /// <summary>
        /// 获取当前可用的流程
        /// </summary>
        public String GetFlowSet(String vsFlowId, String vsFlowName, ref String vsState, ref String vsMemo)
        {
            try
            {
                SqlDataAdapter vdaFlow = new SqlDataAdapter("select state,memo From flow_set where id = @FlowId ", GetConnectString());
                vdaFlow.SelectCommand.Parameters.AddWithValue("@FlowId", vsFlowId ?? "");
                DataTable vdtFlow = new DataTable();
                vdaFlow.Fill(vdtFlow);
                vdaFlow.Dispose();

                // An unknown id returns a not-found message and leaves vsState and vsMemo as the
                // caller passed them; on success both are trimmed.
                if (vdtFlow.Rows.Count <= 0)
                    return "没有此流程〖" + vsFlowId + "〗！";
                vsState = vdtFlow.Rows[0]["state"].ToString().Trim();
                vsMemo = vdtFlow.Rows[0]["memo"].ToString().Trim();
                return "";
            }
            catch (Exception ex)
            {
                return "获取流程失败！" + ex.Message;
            }
        }

        /// <summary>
        /// 保存并创建当前保存的流程
        /// </summary>
        public String SetFlowSet(String vsFlowId, String vsFlowName, String vsState, String vsMemo)
        {
            SqlConnection iConn = new SqlConnection(GetConnectString());
            try
            {
                //有则修改，没有则新增
                SqlCommand vcmd = new SqlCommand(" update flow_set set name = @FlowName, state = @State, memo = @Memo where id = @FlowId ", iConn);
                vcmd.Parameters.AddWithValue("@FlowId", vsFlowId ?? "");
                vcmd.Parameters.AddWithValue("@FlowName", vsFlowName ?? "");
                vcmd.Parameters.AddWithValue("@State", vsState ?? "");
                vcmd.Parameters.AddWithValue("@Memo", vsMemo ?? "");
                iConn.Open();
                // Updates first; when no row was affected, the same command is rerun as an insert
                // with the same parameters, so an existing id is changed and a new one is created.
                if (vcmd.ExecuteNonQuery() <= 0)
                {
                    vcmd.CommandText = " insert into flow_set(id, name, state, memo) values (@FlowId, @FlowName, @State, @Memo) ";
                    vcmd.ExecuteNonQuery();
                }
                vcmd.Dispose();
                return "";
            }
            catch (Exception ex)
            {
                return "保存流程失败！" + ex.Message;
            }
            finally
            {
                iConn.Close();
            }
        }

        /// <summary>
        /// 取指定的接收组
        /// </summary>
        /// <param name="vsGroupId"></param>
        /// <returns></returns>
        public dsInfo GetGroupInfoById(String vsGroupId)
        {
            String lsSql = "", lsTitle = "";
            try
            {
                dsInfo vdsInfo = new dsInfo();

                String vsConn = GetConnectString();
                //读取接收组
                lsTitle = "A001";
                lsSql = " select GroupId,Groupname,OperatorId , 20 as DSort From ReaderGroup " +
                       " where GroupId = @GroupId ";
                SqlDataAdapter vdaGroup = new SqlDataAdapter(lsSql, vsConn);
                vdaGroup.SelectCommand.Parameters.AddWithValue("@GroupId", vsGroupId ?? "");
                lsTitle = "B001";
                vdaGroup.Fill(vdsInfo.ReaderGroup);
                //==============================
                lsTitle = "C001";
                // Unlike GetGroupInfo, this also returns jlid, and it reads one group by id rather
                // than all groups of an operator.
                lsSql = " select a.jlid,a.GroupId,a.operatorId,Isnull(b.operator_name,a.operatorId) as OperatorName " +
                        " from ReaderGroupMen a,operator b where a.operatorid *= b.operator_id " +
                         "   and a.GroupId = @GroupId ";
                lsTitle = "D001";
                vdaGroup = new SqlDataAdapter(lsSql, vsConn);
                vdaGroup.SelectCommand.Parameters.AddWithValue("@GroupId", vsGroupId ?? "");
                lsTitle = "E001";
                vdaGroup.Fill(vdsInfo.ReaderGroupMen);

                vdaGroup.Dispose();
                return vdsInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(lsTitle + "提取查看者组失败！" + ex.Message + "\n" + lsSql);
            }
        }


        //取指定附件
        public byte[] GetFileByte(String Fid, out decimal FLength)
        {

            //生成查询计划
            String lsSql = " SELECT a.FName,FBlob,FLength   FROM InfoRecordFile a,InfoRecordFileBlob b  where a.Fid = @Fid    and a.FName = b.FName ";

            // Joins the file row to its stored content by FName and looks it up by file id.
            SqlDataAdapter vdaObj = new SqlDataAdapter(lsSql, GetConnectString());
            vdaObj.SelectCommand.Parameters.AddWithValue("@Fid", Fid ?? "");

            dsInfo dsInfo = new dsInfo();

            //填充数据
            vdaObj.Fill(dsInfo.InfoRecordFileBlob);
            vdaObj.Dispose();
            // With no matching file or blob the result is null and FLength is 0; otherwise the
            // first row's length and bytes are returned.
            FLength = 0;
            if (dsInfo.InfoRecordFileBlob.Count > 0)
            {
                FLength = dsInfo.InfoRecordFileBlob[0].FLength;
                return dsInfo.InfoRecordFileBlob[0].FBlob;
            }
            else
                return null;
        }
    }
}
