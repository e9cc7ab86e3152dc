/*
 * Answers pending incoming SMS queries inside one database transaction. It reads every sms_receive
 * row not yet flagged isqry = 'Y', appends the sender's number to each text, flags the row, runs
 * the text through one shared SJCXCore, and writes a reply record to sms_cxjl when there is
 * something to reply. Run returns the message of the last processed row, or an exception's text.
 */
using System;
using System.Linq;
using System.Data;
using GALDADEX.Service.Pub;

namespace GALDADEX.Service.SJCX
{
    /// <summary>
    /// 短信的查询功能
    /// </summary>
    public class SMSQuery
    {

        /// <summary>
        /// 3秒运行一次
        /// </summary>
        /// <returns></returns>
        public String Run()
        {
            //查询核心
            SJCXCore qCore = new SJCXCore();

            try
            {
                string vsMsg = string.Empty;
                String vsSql = string.Empty;
                String lsSrid = string.Empty;
                String lsPhone = string.Empty;
                String lsCont = string.Empty;
                String lsReceiveCode = string.Empty;
                String lsReply = string.Empty;
                String lsJLid = string.Empty;
                String lsjlContent = string.Empty;
                String lsReceiveDate = string.Empty;

                //读取未回复的
                vsSql = "select sr_id,phone,receive_code,content,receive_date from sms_receive where isnull(isqry,'') <> 'Y' ";
                //设定数据操作对象
                DbObj dbTool = new DbObj();
                dbTool.SetInfo();
                //开始事务
                dbTool.BeginTransaction();
                DataSet ds = dbTool.GetDataBySQL(vsSql);

                //逐条处理收到的短信
                for (int li_i = 0; li_i < ds.Tables[0].Rows.Count; li_i++)
                {
                    //赋值
                    lsSrid = ds.Tables[0].Rows[li_i][0].ToString();
                    lsPhone = ds.Tables[0].Rows[li_i][1].ToString();
                    lsReceiveCode = ds.Tables[0].Rows[li_i][2].ToString();
                    lsCont = ds.Tables[0].Rows[li_i][3].ToString();
                    lsReceiveDate = ds.Tables[0].Rows[li_i][4].ToString();//接收日期

                    // A number missing from the text is appended, labeled when the text has no
                    // phone label yet; text with exactly one | separator then gets the number as a
                    // third field, so content A|B from phone 123 becomes A|B,手机:123 and then
                    // A|B,手机:123|123.
                    if (!lsCont.Contains(lsPhone))
                    {
                        if (!lsCont.Contains("手机:"))
                            lsCont += ",手机:" + lsPhone;
                        else
                            lsCont += "," + lsPhone;
                    }

                    //如果在末尾加入了手机号处理!!已提交的系统，不能使用此种办法
                    if (lsCont.Split('|').Length == 2)
                        lsCont = lsCont + "|" + lsPhone;//向后填充手机号

                    //更新短信状态
                    vsSql = " update sms_receive set isqry = 'Y' where sr_id = '" + SqlText(lsSrid) + "' ";
                    // The row is flagged before the query runs, so once the transaction commits it
                    // is not read again even when DataQuery reports an error.
                    dbTool.ExecuteSQL(vsSql);
                    //查询核心，并返回查询结果及说明
                    vsMsg = qCore.DataQuery(lsCont, lsPhone, ref lsjlContent);
                    // A non-empty message from DataQuery replaces the result text as the reply,
                    // and no sms_cxjl row is written when both are empty.
                    lsReply = lsjlContent; //回复为本条的查询结果，出错时为错误说明
                    if (!string.IsNullOrEmpty(vsMsg))
                        lsReply = vsMsg;

                    // sms_content stores the text as received, not the extended lsCont, while
                    // cx_code, mb_id and rec_num come from fields SJCXCore set during this row's
                    // DataQuery.
                    if (!string.IsNullOrEmpty(lsReply))//回复需要写入传送记录表
                    {
                        //取得记录号后，取数据的记录
                        dbTool.InsNo("sms_cxjl_id", ref lsJLid);
                        //插入到表格
                        vsSql = " insert into sms_cxjl(jlid,cx_code,mb_id,call_num,rec_num,sms_content,reply,reply_date,rec_date) " +
                                " values('" + SqlText(lsJLid) + "','" + SqlText(qCore.is_Mb_Code) + "','" + SqlText(qCore.is_Mb_id) + "','" + SqlText(lsPhone) + "','" + SqlText(qCore.is_Receive_Code) + "','"
                                                    + SqlText(ds.Tables[0].Rows[li_i][3].ToString()) + "','" + SqlText(lsReply) + "',getdate(),'" + SqlText(lsReceiveDate) + "') ";
                        dbTool.ExecuteSQL(vsSql);
                    }
                }
                //提交事务
                dbTool.Commit();

                return vsMsg;

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        //转义SQL字符串中的单引号
        private static String SqlText(String vsValue)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal; null passes
            // through unchanged.
            return vsValue == null ? null : vsValue.Replace("'", "''");
        }
    }
}
