/*
 * Answers a text-message query. DataQuery takes a template code from after the "代码:" marker and
 * loads that template's parameter pattern and SQL from sms_cxmb. It fills the SQL's placeholders
 * with the message's name=value arguments by position and runs the SQL. If the text lists numbers
 * after "手机:", it queues the first result cell as an outgoing SMS. Methods return an empty string
 * on success and an error message otherwise. The public is_ fields keep the last query's template
 * and receiver data, which AddSCJL writes into its log row, so AddSCJL must run after DataQuery.
 */
using System;
using System.Data;
using System.Linq;
using GALDADEX.Service.Pub;


namespace GALDADEX.Service.SJCX
{
    public class SJCXCore
    {
        /// <summary>
        /// 针对每次查询，需将如下参数储值
        /// </summary>
        public string is_Mb_id = string.Empty;
        public string is_Mb_gs = string.Empty;
        public string is_Mb_Code = string.Empty;
        public string is_Receive_Code = string.Empty;
        /// <summary>
        /// 查询短信
        /// </summary>
        /// <param name="ls_QueryStr"></param>
        /// <param name="vs_SendCode"></param>
        /// <param name="vs_Result"></param>
        /// <returns></returns>
        public string DataQuery(string ls_QueryStr, string vs_SendCode, ref string vs_Result)
        {
            string sTemp = string.Empty;
            string ls_mb_gs = string.Empty;
            string ls_tele_num = string.Empty;
            string ls_mb_id = string.Empty;
            string ls_Query_Sql = string.Empty;

            string ls_arg = string.Empty;        
            int li_t = 0, li_t1 = 0;

            vs_Result = string.Empty;
            // The added comma gives the code and the last name=value pair a terminating comma,
            // which the parsing below searches for.
            ls_arg = ls_QueryStr + ",";
            li_t = ls_arg.IndexOf("代码:");
            if (li_t < 0)
            {
                return "查询短信未包含代码信息!";
            }
            li_t1 = ls_arg.IndexOf(",", li_t);
            if (li_t1 < 0)
            {
                return "查询短信代码信息不是依逗号结束!";
            }
            // The marker is 3 characters long. For "代码:A01,id=7,手机:111,222" the marker is at 0 and
            // the next comma at 6, so the code is Substring(3, 3) = "A01" and the rest becomes
            // "id=7,手机:111,222,".
            is_Mb_Code = ls_arg.Substring(li_t + 3, li_t1 - li_t - 3);
            ls_arg = ls_arg.Substring(li_t1 + 1);

            sTemp = GetQueryMB(is_Mb_Code, ref ls_mb_id, ref ls_mb_gs, ref ls_Query_Sql);
            if (!string.IsNullOrEmpty(sTemp))
                return sTemp;

            is_Mb_id = ls_mb_id;
            is_Mb_gs = ls_mb_gs;
            // With no matching template the SQL stays empty, so the query succeeds with an empty
            // result and nothing is run or sent.
            if (string.IsNullOrEmpty(ls_Query_Sql))
                return string.Empty;

            // In the example above this yields "111,222,", the comma-separated numbers with the
            // trailing comma still attached.
            ls_tele_num = GetSendNumbers(ls_arg);
            is_Receive_Code = ls_tele_num;
            sTemp = GetData(ls_arg, ls_mb_gs, ls_Query_Sql, ref vs_Result);
            if (!string.IsNullOrEmpty(sTemp))
                return sTemp;

            // Without a "手机:" part the result is only handed back through vs_Result.
            if (string.IsNullOrEmpty(ls_tele_num))
                return string.Empty;

            sTemp = SendSms(ls_tele_num, vs_Result);
            return sTemp;
        }

        /// <summary>
        /// Returns everything after the first "手机:" marker unchanged, including the trailing comma
        /// and any text that follows the numbers.
        /// </summary>
        private string GetSendNumbers(string ls_QueryStr)
        {
            int li_pos = 0;
            if (ls_QueryStr.Contains("手机:") == false)
                return string.Empty;

            li_pos = ls_QueryStr.IndexOf("手机:");
            ls_QueryStr = ls_QueryStr.Substring(li_pos + 3);
            return ls_QueryStr;
        }

        /// <summary>
        /// 记录短信查询记录
        /// </summary>
        /// <returns></returns>
        public string AddSCJL(string vs_SendCode, string vs_RecCode, string vs_SendContent, string vs_Result)
        {
            try
            {
                string sTemp = string.Empty;
                string ls_jlid = string.Empty;

                // Draws a new id from the sms_cxjl_id sequence and inserts one log row that joins
                // the stored is_Mb_Code and is_Mb_id with the caller's numbers, text and result.
                // ExecuteSQL's return value is not checked, so only an exception produces a
                // non-empty message.
                DbObj iselfDb = new DbObj();
                iselfDb.SetInfo();
                iselfDb.InsNo("sms_cxjl_id", ref ls_jlid);
                sTemp = " insert into sms_cxjl(jlid,cx_code,mb_id,call_num,rec_num,sms_content,reply,reply_date) " +
                    " values('" + SqlText(ls_jlid) + "','" + SqlText(is_Mb_Code) + "','" + SqlText(is_Mb_id) + "','" + SqlText(vs_SendCode) + "','" + SqlText(vs_RecCode) + "','" + SqlText(vs_SendContent) + "','" + SqlText(vs_Result) + "',getdate()) ";
                iselfDb.ExecuteSQL(sTemp);
                return string.Empty;
            }
            catch (Exception ec)
            {
                return ec.Message;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal, and turns null into an
        /// empty string.
        /// </summary>
        private static string SqlText(string vs_Value)
        {
            return (vs_Value ?? string.Empty).Replace("'", "''");
        }

        private string GetQueryMB(string ls_mb_code, ref string ls_mb_id, ref string ls_mb_gs, ref string ls_Query_Sql)
        {
            try
            {
                string sTemp = string.Empty;
                // With top 1, a duplicated mb_code uses whichever row the server returns first. An
                // unknown code returns success and leaves the ref outputs untouched.
                sTemp = " select top 1 mb_id,mb_gs,cx_sql from sms_cxmb where mb_code = '" + ls_mb_code.Replace("'", "''") + "' ";
                DbObj iselfDb = new DbObj();
                iselfDb.SetInfo();
                DataSet thDs = iselfDb.GetDataBySQL(sTemp);
                if (thDs.Tables.Count < 1)
                    return string.Empty;
                if (thDs.Tables[0].Rows.Count < 1)
                    return string.Empty;

                // Columns are read by position: template id, parameter pattern, query SQL.
                ls_mb_id = thDs.Tables[0].Rows[0][0].ToString();
                ls_mb_gs = thDs.Tables[0].Rows[0][1].ToString();
                ls_Query_Sql = thDs.Tables[0].Rows[0][2].ToString();
                return string.Empty;
            }
            catch (Exception ec)
            {
                return ec.Message;
            }
        }

        private string SendSms(string vs_arg, string vs_Result)
        {
            try
            {
                int li_SendCount = 0;
                string sInsSd = string.Empty;
                string ls_SmsId = string.Empty;
                string ls_SdId = string.Empty;

                // vs_arg is the number list from GetSendNumbers. Its trailing comma yields an
                // empty last entry, which the loop skips.
                string[] arrCodes = vs_arg.Split(',');
                if (arrCodes.Length < 1)
                    return string.Empty;

                DbObj iselfDb = new DbObj();
                iselfDb.SetInfo();
                iselfDb.InsNo("SMS_ID", ref ls_SmsId);
                // One sms header row is built first, then one sms_detail row per number is
                // appended to the same batch, so all rows are written in one ExecuteSQL call.
                sInsSd = " insert into sms(sms_id,sms_date,content,opr,up_status,sendtype) " +
                    " values('" + SqlText(ls_SmsId) + "',getdate(),'" + SqlText(vs_Result) + "','SYS','N',0) ";



                foreach (string sCode in arrCodes)
                {
                    if (string.IsNullOrEmpty(sCode))
                        continue;

                    li_SendCount++;
                    iselfDb.InsNo("SD_ID", ref ls_SdId);
                    sInsSd += " insert into sms_detail(sd_id,sms_id,code) " +
                        " values('" + SqlText(ls_SdId) + "','" + SqlText(ls_SmsId) + "','" + SqlText(sCode) + "') ";
                }

                // With no usable number nothing is written and success is returned.
                if (li_SendCount == 0)
                    return string.Empty;

                // ExecuteSQL's return string becomes this method's result.
                return iselfDb.ExecuteSQL(sInsSd);
            }
            catch (Exception ec)
            {
                return ec.Message;
            }
        }

        private string GetData(string vs_arg, string vs_mb_gs, string ls_Query_sql, ref string vs_result)
        {
            string ls_result = string.Empty;

            // Both inputs become ';' lists. For example, "id=7,name=x," gives "7;x" and the
            // pattern "id=@id,name=@n" gives "@id;@n". Each placeholder is then replaced by the
            // argument at the same position, so matching is by order, not by name.
            vs_arg = GetArgument(vs_arg);
            vs_mb_gs = GetMBGS(vs_mb_gs);


            if (string.IsNullOrEmpty(vs_mb_gs) == false)
            {
                string[] ls_mbgs_Array = vs_mb_gs.Split(';');
                string[] ls_arg_Array = vs_arg.Split(';');

                // Extra arguments beyond the template's parameters are ignored. Too few arguments
                // is an error.
                if (ls_mbgs_Array.Length > ls_arg_Array.Length)
                    return "参数与模板设置不匹配!";

                // Replace changes every occurrence of the placeholder, and single quotes in the
                // argument are doubled first.
                for (int li_i = 0; li_i < ls_mbgs_Array.Length; li_i++)
                    ls_Query_sql = ls_Query_sql.Replace(ls_mbgs_Array[li_i], ls_arg_Array[li_i].Replace("'", "''"));
            }

            DbObj iselfDb = new DbObj();
            iselfDb.SetInfo();
            DataSet thDs = iselfDb.GetDataBySQL(ls_Query_sql);
            // Only the first column of the first row is used.
            if (thDs.Tables[0].Rows.Count > 0) //没有查到数据时结果为空
                ls_result = thDs.Tables[0].Rows[0][0].ToString();
            vs_result = ls_result;
            return string.Empty;
        }

        /// <summary>
        /// 取得参数对应的模板参数
        /// </summary>
        /// <returns></returns>
        private string GetMBGS(string vs_mb_gs)
        {
            string sTemp = string.Empty;
            string stemp1 = string.Empty;
            int li_t = 0;
            int li_t1 = 0;

            // The added comma terminates the last pair. Text from just after "=" up to the next
            // comma is kept, so the '@' stays part of the placeholder, e.g. "@id".
            stemp1 = vs_mb_gs + ",";

            li_t = stemp1.IndexOf("=@");
            while (li_t >= 0)
            {
                li_t1 = stemp1.IndexOf(",", li_t);
                if (li_t1 < 0)
                    return string.Empty;

                if (sTemp.Length > 0)
                    sTemp += ";";
                sTemp += stemp1.Substring(li_t + 1, li_t1 - li_t - 1);
                stemp1 = stemp1.Substring(li_t1 + 1);
                li_t = stemp1.IndexOf("=@");
            }
            return sTemp;
        }

        /// <summary>
        /// 把匹配的参数写成 code1;code2;code3 格式
        /// </summary>
        /// <returns></returns>
        private string GetArgument(string vs_arg)
        {
            string sTemp = string.Empty;
            string stemp1 = string.Empty;
            int li_t = 0;
            int li_t1 = 0;

            // Everything from "手机:" on is dropped so phone numbers are not read as arguments. No
            // comma is added here; the method relies on the one DataQuery appended.
            li_t = vs_arg.IndexOf("手机:");
            if (li_t >= 0)
                vs_arg = vs_arg.Substring(0, li_t);
            stemp1 = vs_arg;

            li_t = stemp1.IndexOf("=");
            while (li_t >= 0)
            {
                li_t1 = stemp1.IndexOf(",", li_t);

                // A value with no following comma discards all arguments and yields an empty
                // string.
                if (li_t1 < 0)
                    return string.Empty;

                if (sTemp.Length > 0)
                    sTemp += ";";
                sTemp += stemp1.Substring(li_t + 1, li_t1 - li_t - 1);
                stemp1 = stemp1.Substring(li_t1 + 1);
                li_t = stemp1.IndexOf("=");
            }
            return sTemp;
        }
    }
}
