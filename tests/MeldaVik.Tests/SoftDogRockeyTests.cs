using System;
using MeldaVik;
using MeldaVik.dsDogTableAdapters;
using Xunit;

// No dongle is attached (stubs/Rockey4): every call must report the failed command and the Rockey error text.
public class SoftDogRockeyTests
{
	private readonly SoftDogRockey iDog = new SoftDogRockey();

	[Fact]
	public void OpenDogReportsTheFailedFind()
	{
		long vlHandle = 0;
		uint vlDogId = 0;
		Assert.Equal("〖找锁(1)〗失败，没有加密锁", iDog.OpenDog("3", "2", ref vlHandle, ref vlDogId));
		Assert.Equal(0, vlHandle);
	}

	[Fact]
	public void CloseDogReportsTheFailedClose()
	{
		Assert.Equal("〖关闭锁(4)〗失败，没有加密锁", iDog.CloseDog(1));
	}

	[Fact]
	public void ReadRegInfoThrowsTheFailedSeed()
	{
		dsDog vdsDog = new dsDog();
		vdsDog.RegInfo.Rows.Add("公司全称", 2, "3", "2");
		vdsDog.RegInfoDetail.Rows.Add("短信模块", "Y", "SMS");
		Exception e = Assert.Throws<Exception>(() => iDog.ReadRegInfo(1, 196610, vdsDog));
		Assert.Equal("〖产生种子码(8)〗失败，没有加密锁", e.Message);
	}

	[Fact]
	public void GetModuleValueThrowsTheFailedCalculation()
	{
		ushort v1 = 9, v2 = 9, v3 = 9, v4 = 9;
		Exception e = Assert.Throws<Exception>(() => iDog.GetModuleValue(1, 0, ref v1, ref v2, ref v3, ref v4));
		Assert.Equal("〖计算 3(16)〗失败，没有加密锁", e.Message);
	}
}
