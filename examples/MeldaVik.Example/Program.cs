using System;
using MeldaVik;
using MeldaVik.dsDogTableAdapters;

namespace MeldaVik.Example
{
	/// <summary>
	/// 通过 Rockey4 加密锁（替身 stubs/Rockey4，本机没有插锁）打开锁、读注册信息、读模块字、关闭锁，打印每一步的结果。
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			SoftDogRockey _lDog = new SoftDogRockey();
			long _lDogHandle = 0;
			uint _lDogId = 0;

			Console.WriteLine("OpenDog: " + _lDog.OpenDog("3", "2", ref _lDogHandle, ref _lDogId));

			dsDog _dsDog = new dsDog();
			_dsDog.RegInfo.Rows.Add("公司全称", 2, "3", "2");
			_dsDog.RegInfoDetail.Rows.Add("短信模块", "Y", "SMS");
			try
			{
				Console.WriteLine("ReadRegInfo: " + _lDog.ReadRegInfo(_lDogHandle, _lDogId, _dsDog));
			}
			catch (Exception e)
			{
				Console.WriteLine("ReadRegInfo: " + e.Message);
			}

			ushort _iValue1 = 0, _iValue2 = 0, _iValue3 = 0, _iValue4 = 0;
			try
			{
				_lDog.GetModuleValue((ushort)_lDogHandle, 0, ref _iValue1, ref _iValue2, ref _iValue3, ref _iValue4);
				Console.WriteLine("GetModuleValue: " + _iValue1 + "," + _iValue2 + "," + _iValue3 + "," + _iValue4);
			}
			catch (Exception e)
			{
				Console.WriteLine("GetModuleValue: " + e.Message);
			}

			Console.WriteLine("CloseDog: " + _lDog.CloseDog(_lDogHandle));
		}
	}
}
