using System;
using System.Data;
using System.IO;
using GALDADEX.Service.Pub;
using GALDADEX.Service.SJCX;
using Xunit;

namespace GALDADEX.Service.Tests
{
    [Collection("svc")]
    public class SjcxTests
    {
        private ISJCXService iClient = TestTools.Client<ISJCXService>("http://localhost:12066/XSDWCFService/SJCX");

        /// <summary>a query template: 商品=@spbm in the SQL is replaced by the value given for 商品</summary>
        private static string NewTemplate()
        {
            string lsCode = TestTools.Uid("K");
            TestTools.Exec("insert into sms_cxmb(mb_id,mb_code,mb_gs,cx_sql) values(@p0,@p0,'商品=@spbm','select ''KC@spbm'' as kc')", lsCode);
            return lsCode;
        }

        [Fact]
        public void PingAndQueryRunTheTemplateQueueTheSmsAndLogIt()
        {
            Assert.Equal("Hello!", iClient.Ping());
            string lsCode = NewTemplate(), lsPhone1 = TestTools.Uid("1381"), lsPhone2 = TestTools.Uid("1382"), lsResult = "";

            Assert.Equal("", iClient.ClientDataQuery("代码:" + lsCode + ",商品=123,手机:" + lsPhone1 + "," + lsPhone2, ref lsResult));
            Assert.Equal("KC123", lsResult);
            DataTable ldt = TestTools.Query("select s.content,d.code from sms s,sms_detail d where s.sms_id = d.sms_id and s.sms_id in (select sms_id from sms_detail where code = @p0) order by d.code", lsPhone1);
            Assert.Equal(2, ldt.Rows.Count);
            Assert.Equal("KC123|" + lsPhone2, ldt.Rows[0][0] + "|" + ldt.Rows[1][1]);
            Assert.Equal("KC123", TestTools.Query("select reply from sms_cxjl where cx_code = @p0", lsCode).Rows[0][0]);

            string lsNone = TestTools.Uid("N"); // a template query that finds no row answers an empty result
            TestTools.Exec("insert into sms_cxmb(mb_id,mb_code,mb_gs,cx_sql) values(@p0,@p0,'商品=@spbm','select mb_id from sms_cxmb where mb_id = ''@spbm''')", lsNone);
            Assert.Equal("", iClient.ClientDataQuery("代码:" + lsNone + ",商品=无", ref lsResult));
            Assert.Equal("", lsResult);

            Assert.Equal("查询短信未包含代码信息!", iClient.ClientDataQuery("商品=123", ref lsResult));
            Assert.Equal("", lsResult);
        }

        [Fact]
        public void NumbersAreTakenInsideAnOpenTransactionAndTheLoginComesFromTheSettings()
        {
            DbObj lDb = new DbObj();
            lDb.SetInfo();
            lDb.OpenConnection();
            Assert.Equal("", lDb.BeginTransaction());
            string lsNo = "";
            Assert.True(lDb.InsNo("TestNo", "01", "ZZ", ref lsNo));
            Assert.Equal("", lDb.Commit());
            Assert.True(lDb.InsNo("TestNo", "01", "ZZ", ref lsNo));
            lDb.CloseConnection();

            string lsIni = File.ReadAllText("SJCXSet.ini");
            try
            {
                AppTools.sjcxSet.SetValue("SJCXSet.ini", "数据库用户", "tester");
                lDb.SetInfo();
                Assert.Contains("User ID=tester;", lDb.GetConnectString());
            }
            finally
            {
                File.WriteAllText("SJCXSet.ini", lsIni);
            }
        }

        [Fact]
        public void TimerAnswersUnreadReceivedSmsAndMarksIt()
        {
            string lsCode = NewTemplate(), lsPhone = TestTools.Uid("139"), lsId = TestTools.Uid("S"), lsBad = TestTools.Uid("137");
            TestTools.Exec("insert into sms_receive(sr_id,phone,receive_code,content,receive_date,isqry) values(@p0,@p1,'1',@p2,@p3,'N')", lsId + "0", lsBad, "商品=7", DateTime.Now);
            TestTools.Exec("insert into sms_receive(sr_id,phone,receive_code,content,receive_date,isqry) values(@p0,@p1,'1',@p2,@p3,'N')", lsId, lsPhone, "代码:" + lsCode + ",商品=7", DateTime.Now);

            Assert.Equal("", new SMSQuery().Run());
            Assert.Equal("Y", TestTools.Query("select isqry from sms_receive where sr_id = @p0", lsId).Rows[0][0]);
            Assert.Equal("KC7", TestTools.Query("select s.content from sms s,sms_detail d where s.sms_id = d.sms_id and d.code = @p0", lsPhone).Rows[0][0]);
            // each reply is logged with its own answer, not the one of the message before
            Assert.Equal("查询短信未包含代码信息!|KC7", TestTools.Query("select reply from sms_cxjl where call_num = @p0", lsBad).Rows[0][0] + "|" + TestTools.Query("select reply from sms_cxjl where call_num = @p0", lsPhone).Rows[0][0]);
        }
    }
}
