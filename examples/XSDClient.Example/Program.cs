using System;
using System.Data;
using XSDClient;
using XSDClient.XSDServer;

namespace XSDClient.Example
{
    /// <summary>
    /// 解析登录信息与注册信息并打印，再向授权服务器（替身 stubs/DogServer）登录，打印它的答复。
    /// 用法：mono XSDClient.Example.exe [授权服务器主机]，缺省 127.0.0.1。
    /// </summary>
    public class Program
    {
        private const string LogInfo = @"<Infomation>
  <Row>
    <KeyName>AppHandle</KeyName>
    <KeyValue>1626ac</KeyValue>
    <KeyCode></KeyCode>
  </Row>
  <Row>
    <KeyName>IpAddress</KeyName>
    <KeyValue>127.0.0.1</KeyValue>
    <KeyCode></KeyCode>
  </Row>
  <Row>
    <KeyName>ComputerName</KeyName>
    <KeyValue>计算机名</KeyValue>
    <KeyCode></KeyCode>
  </Row>
  <Row>
    <KeyName>SoftTypeId</KeyName>
    <KeyValue>XSD</KeyValue>
    <KeyCode></KeyCode>
  </Row>
  <Row>
    <KeyName>SoftVersion</KeyName>
    <KeyValue>2.94</KeyValue>
    <KeyCode></KeyCode>
  </Row>
</Infomation>";

        private const string RegInfo = @"<RegInfo>
 <Row>
  <KeyName>CompanyName</KeyName>
  <KeyValue>公司全称</KeyValue>
  <KeyCode></KeyCode>
 </Row>
 <Row>
  <KeyName>ClientNum</KeyName>
  <KeyValue>2</KeyValue>
  <KeyCode></KeyCode>
 </Row>
 <Row>
  <KeyName>YxqStart</KeyName>
  <KeyValue>2006-01-26 00:00:00</KeyValue>
  <KeyCode></KeyCode>
 </Row>
 <Row>
  <KeyName>YxqDays</KeyName>
  <KeyValue>1001</KeyValue>
  <KeyCode></KeyCode>
 </Row>
 <Row>
  <KeyName>SoftTypeId</KeyName>
  <KeyValue>XSD</KeyValue>
  <KeyCode></KeyCode>
 </Row>
 <Row>
  <KeyName>SoftVersion</KeyName>
  <KeyValue>2.94</KeyValue>
  <KeyCode></KeyCode>
 </Row>
 <Row>
  <KeyName>短信模块</KeyName>
  <KeyValue>Y</KeyValue>
  <KeyCode>SMS</KeyCode>
 </Row>
</RegInfo>";

        public static void Main(string[] args)
        {
            string _sHost = args.Length > 0 ? args[0] : "127.0.0.1";
            DogClient _lClient = new DogClient();

            dsServer _dsLog = _lClient.PraseLogInfo(LogInfo);
            PrintTable(_dsLog.LogInfo);
            dsServer _dsReg = _lClient.PraseRegInfo(RegInfo);
            PrintTable(_dsReg.RegInfo);
            PrintTable(_dsReg.RegInfoDetail);

            try
            {
                DogServerClient _lServer = DogClient.GetDogServer(_sHost, 0);
                Console.WriteLine("Logon: " + _lServer.Logon(_dsLog, "1234"));
                Console.WriteLine("Verify: " + _lServer.Verify(_dsReg, "1001", "1234"));
                Console.WriteLine("VisitServer: " + _lServer.VisitServer("1001"));
                Console.WriteLine("Logout: " + _lServer.Logout("1001"));
                _lServer.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("连接授权服务器失败：" + e.GetType().Name + ": " + e.Message);
            }
        }

        private static void PrintTable(DataTable vTable)
        {
            Console.WriteLine("[" + vTable.TableName + "]");
            foreach (DataRow _r in vTable.Rows)
            {
                string _sLine = "";
                foreach (DataColumn _c in vTable.Columns)
                {
                    string _sValue = _r[_c].ToString();
                    _sLine += " " + _c.ColumnName + "=" + (_sValue.Length > 40 ? "（" + _sValue.Length + " 个字符）" : _sValue);
                }
                Console.WriteLine(_sLine);
            }
        }
    }
}
