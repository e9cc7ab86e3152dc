using System.ServiceModel;
using XSDClient;
using XSDClient.XSDServer;
using Xunit;

public class DogClientTests
{
	private readonly DogClient iClient = new DogClient();

	private static string Row(string vsName, string vsValue, string vsCode)
	{
		return "<Row><KeyName>" + vsName + "</KeyName><KeyValue>" + vsValue + "</KeyValue><KeyCode>" + vsCode + "</KeyCode></Row>";
	}

	[Fact]
	public void PraseLogInfoFillsTheRowAndMissingKeysBecomeEmpty()
	{
		dsServer vds = iClient.PraseLogInfo("<Infomation>\r\n  " + Row("IpAddress", "127.0.0.1", "") + "\r\n  " + Row("ComputerName", "计算机名", "") + "\r\n</Infomation>");
		Assert.Equal(1, vds.LogInfo.Rows.Count);
		Assert.Equal("计算机名", vds.LogInfo.Rows[0]["ComputerName"]);
		Assert.Equal("127.0.0.1", vds.LogInfo.Rows[0]["IpAddress"]);
		Assert.Equal("", vds.LogInfo.Rows[0]["BuildVersion"]);
	}

	[Fact]
	public void PraseRegInfoTakesDuplicatesInOrderAndKeepsExtraKeysAsDetail()
	{
		string vsReg = Row("CompanyName", "甲公司", "") + Row("ClientNum", "2", "") + Row("CompanyName", "乙公司", "") + Row("短信模块", "Y", "SMS");
		dsServer vds = iClient.PraseRegInfo(vsReg);
		Assert.Equal("甲公司", vds.RegInfo.Rows[0]["CompanyName"]);
		Assert.Equal("2", vds.RegInfo.Rows[0]["ClientNum"]);
		Assert.Equal("", vds.RegInfo.Rows[0]["YxqSn"]);
		Assert.Equal(vsReg, vds.RegInfo.Rows[0]["RegValue"]);
		Assert.Equal(2, vds.RegInfoDetail.Rows.Count);
		Assert.Equal("乙公司", vds.RegInfoDetail.Rows[0]["KeyValue"]);
		Assert.Equal("SMS", vds.RegInfoDetail.Rows[1]["KeyCode"]);
	}

	[Fact]
	public void GenInfoTextParsesBack()
	{
		string vsInfo = iClient.GenInfo("5", "注册已过期", "L01", "R01", "请续费");
		dsServer vds = iClient.PraseRegInfo(vsInfo);
		Assert.Equal(4, vds.RegInfoDetail.Rows.Count);
		Assert.Equal("错误信息", vds.RegInfoDetail.Rows[0]["KeyName"]);
		Assert.Equal("注册已过期", vds.RegInfoDetail.Rows[0]["KeyValue"]);
		Assert.Equal("5", vds.RegInfoDetail.Rows[0]["KeyCode"]);
		Assert.Equal("请续费", vds.RegInfoDetail.Rows[3]["KeyValue"]);
	}

	[Fact]
	public void DogServerRefusesEveryCall()
	{
		ServiceHost vHost = DogServer.DogServerStandIn.Open("127.0.0.1");
		try
		{
			DogServerClient vServer = DogClient.GetDogServer("127.0.0.1", 0);
			dsServer vdsLog = iClient.PraseLogInfo(Row("ComputerName", "甲机", ""));
			Assert.Contains("<KeyName>错误信息</KeyName><KeyValue>授权服务器拒绝〖登录〗：计算机名 甲机</KeyValue><KeyCode>-1</KeyCode>", vServer.Logon(vdsLog, "1"));
			Assert.Contains("拒绝〖验证〗", vServer.Verify(iClient.PraseRegInfo(Row("ClientNum", "2", "")), "L01", "1"));
			Assert.Contains("拒绝〖访问〗", vServer.VisitServer("L01"));
			Assert.Contains("拒绝〖注销〗", vServer.Logout("L01"));
			vServer.Close();
		}
		finally
		{
			vHost.Close();
		}
	}
}
