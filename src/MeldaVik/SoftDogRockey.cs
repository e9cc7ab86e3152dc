using System;
using System.Security.Cryptography;
using System.Windows;
using System.Runtime.InteropServices;
using ROCKEY4;
using MeldaVik.dsDogTableAdapters;

namespace MeldaVik
{
	/// <summary>
	/// OpenDog and CloseDog report failure as returned text, while ReadRegInfo and GetModuleValue
	/// throw.
	/// </summary>
	public class SoftDogRockey : ISoftDog
	{
		protected const ushort RY_FIND = 1;
		protected const ushort RY_FIND_NEXT = 2;
		protected const ushort RY_OPEN = 3;
		protected const ushort RY_CLOSE = 4;
		protected const ushort RY_READ = 5;
		protected const ushort RY_WRITE = 6;
		protected const ushort RY_RANDOM = 7;
		protected const ushort RY_SEED = 8;
		protected const ushort RY_WRITE_USERID = 9;
		protected const ushort RY_READ_USERID = 10;
		protected const ushort RY_SET_MOUDLE = 11;
		protected const ushort RY_CHECK_MOUDLE = 12;
		protected const ushort RY_WRITE_ARITHMETIC = 13;
		protected const ushort RY_CALCULATE1 = 14;
		protected const ushort RY_CALCULATE2 = 15;
		protected const ushort RY_CALCULATE3 = 16;
		protected const ushort RY_DECREASE = 17;
		protected CRockey4Class iRockey4 = null;
		public SoftDogRockey()
		{
			iRockey4 = new CRockey4Class();
		}

		protected string GetErrInfo(ushort vErrCode)
		{
			string vResult = "";
			switch (vErrCode)
			{
				case 1:
					vResult = "此机没有并口";
					break;
				case 2:
					vResult = "没安装驱动程序";
					break;
				case 3:
					vResult = "没有加密锁";
					break;
				case 4:
					vResult = "有加密锁，但基本密码错";
					break;
				case 5:
					vResult = "错误的密码或硬件";
					break;
				case 6:
					vResult = "设置硬件 ID 错";
					break;
				case 7:
					vResult = "读写地址或长度有误";
					break;
				case 8:
					vResult = "没有此命令";
					break;
				case 9:
					vResult = "内部错误";
					break;
				case 10:
					vResult = "读数据错";
					break;
				case 11:
					vResult = "写数据错";
					break;
				case 12:
					vResult = "随机数错";
					break;
				case 13:
					vResult = "种子码错";
					break;
				case 14:
					vResult = "计算错";
					break;
				case 15:
					vResult = "在操作前没有打开锁";
					break;
				case 16:
					vResult = "打开的锁太多(>16) ";
					break;
				case 17:
					vResult = "找不到更多的锁";
					break;
				case 18:
					vResult = "没有 Find 直接用了 FindNext";
					break;
				case 19:
					vResult = "递减错";
					break;
				case 20:
					vResult = "算法指令错";
					break;
				case 21:
					vResult = "算法运算符错";
					break;
				case 22:
					vResult = "算法第一条指令含有常数";
					break;
				case 23:
					vResult = "算法最后一条指令含有常数";
					break;
				case 24:
					vResult = "算法中常数值 > 63";
					break;
				case 256:
					vResult = "接收不到";
					break;
				case 257:
					vResult = "打印口忙";
					break;
				case 258:
					vResult = "未知的操作系统";
					break;
				case 65535:
					vResult = "未知错误";
					break;
			}
			return vResult;
		}

		private string GetCmdName(ushort vCmd)
		{
			string vResult = "";
			switch (vCmd)
			{
				case 1:
					vResult = "找锁";
					break;
				case 2:
					vResult = "找下一把锁";
					break;
				case 3:
					vResult = "打开锁";
					break;
				case 7:
					vResult = "产生随机数";
					break;
				case 5:
					vResult = "读锁";
					break;
				case 10:
					vResult = "读用户 ID";
					break;
				case 8:
					vResult = "产生种子码";
					break;
				case 11:
					vResult = "设置模块字";
					break;
				case 6:
					vResult = "写锁";
					break;
				case 13:
					vResult = "写算法";
					break;
				case 9:
					vResult = "写用户 ID";
					break;
				case 14:
					vResult = "计算 1";
					break;
				case 15:
					vResult = "计算 2";
					break;
				case 16:
					vResult = "计算 3";
					break;
				case 12:
					vResult = "检查模块状态";
					break;
				case 4:
					vResult = "关闭锁";
					break;
				case 17:
					vResult = "递减模块单元";
					break;
			}
			vResult = "〖" + vResult + "(" + vCmd.ToString() + ")〗";
			return vResult;
		}

		public override string OpenDog(string vsSoftTypeId, string vsSoftVersion, ref long vlDogHandle, ref uint vlDogId)
		{
			string vsResult = "";
			try
			{
				uint vlp1 = 0;
				uint vlp2 = 0;
				uint vlp3 = 0;
				ushort vp1 = 0;
				ushort vp2 = 0;
				ushort vp3 = 0;
				ushort vp4 = 0;
				ushort vhandle = 0;
				object vbBuffer = 0;
				// Every call passes the passwords by reference, so they are loaded again before
				// each find.
				GetPwd(ref vp1, ref vp2, ref vp3, ref vp4);

				vsResult = Rockey(RY_FIND, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
				if (vsResult != "") throw new Exception(vsResult);
				while (true)
				{
					// Taken from what the find left in vlp1, before vlp1 is reused for the
					// expected user ID.
					vlDogId = vlp1;

					vsResult = Rockey(RY_OPEN, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
					if (vsResult != "") throw new Exception(vsResult);
					vlDogHandle = vhandle;

					// The user ID goes into vlp3 so it can be compared with the value built next.
					vsResult = Rockey(RY_READ_USERID, ref vhandle, ref vlp3, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
					if (vsResult != "") throw new Exception(vsResult);
					// Type and version pack into one user ID, e.g. type "3", version "2" gives
					// 3*65536+2 = 196610. Non-numeric text throws and comes back as the message.
					vlp1 = Convert.ToUInt32(vsSoftTypeId) * 65536 + Convert.ToUInt32(vsSoftVersion);
					if (vlp1 != vlp3)
					{
						// The handle went by reference into the earlier calls, so it is restored
						// before closing the unmatched key.
						vhandle = (ushort)vlDogHandle;
						vsResult = Rockey(RY_CLOSE, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
						if (vsResult != "") throw new Exception(vsResult);
						GetPwd(ref vp1, ref vp2, ref vp3, ref vp4);

						vsResult = Rockey(RY_FIND_NEXT, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
						// Running out of keys ends the search, with the last user ID read in the
						// message.
						if (vsResult != "") throw new Exception(vlp3.ToString() + "有加密锁，但是注册的软件类型和版本号不一致。" + vsResult);
						else continue;
					}
					break;
				}
				return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		protected string Rockey(ushort vCmd, ref ushort vhandle, ref uint vlp1, ref uint vlp2, ref ushort vp1, ref ushort vp2, ref ushort vp3, ref ushort vp4, ref object vbBuffer)
		{
			try
			{
				iRockey4.DoCmd(vCmd, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
				return "";
			}
			catch (COMException e)
			{
				// Only COM failures become text. The error code keeps its low 16 bits, and
				// unlisted codes give an empty reason.
				return GetCmdName(vCmd) + "失败，" + GetErrInfo((ushort)e.ErrorCode);
			}
		}

		protected virtual void GetPwd(ref ushort vPw1, ref ushort vPw2, ref ushort vPw3, ref ushort vPw4)
		{
			vPw1 = 63244;
			vPw2 = 2872;
			vPw3 = 0;
			vPw4 = 0;
		}

		public void GetModuleValue(ushort vHandle, ushort vModuleNo, ref ushort vValue1, ref ushort vValue2, ref ushort vValue3, ref ushort vValue4)
		{
			string vsResult = "";
			uint vlp1 = 0;
			uint vlp2 = 0;
			object vbBuffer = 0;
			ushort vhandle = 0;

			vlp1 = 3;
			vlp2 = vModuleNo;
			vValue1 = 0;
			vValue2 = 0;
			vValue3 = 0;
			vValue4 = 0;

			vhandle = vHandle;
			vsResult = Rockey(RY_CALCULATE3, ref vhandle, ref vlp1, ref vlp2, ref vValue1, ref vValue2, ref vValue3, ref vValue4, ref vbBuffer);
			if (vsResult != "") throw new Exception(vsResult);
		}

		public sealed override string CloseDog(long vlDogHandle)
		{
			uint vlp1 = 0;
			uint vlp2 = 0;
			ushort vp1 = 0;
			ushort vp2 = 0;
			ushort vp3 = 0;
			ushort vp4 = 0;
			object vbBuffer = 0;
			ushort vhandle = 0;

			// Only the low 16 bits of the handle are sent.
			vhandle = (ushort)vlDogHandle;

			return Rockey(RY_CLOSE, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
		}

		public sealed override string ReadRegInfo(long vlDogHandle, uint vlDogId, dsDog vdsDog)
		{
			string vsResult = "";
			uint vlp1 = 0;
			uint vlp2 = 0;
			ushort vp1 = 0;
			ushort vp2 = 0;
			ushort vp3 = 0;
			ushort vp4 = 0;
			ushort vhandle = 0;
			object vbBuffer = 0;

			string vsRegInfo = "";
			string vsKey = "";
			string vsData = "";
			int i;

			vsRegInfo = "<CompanyName=" + vdsDog.RegInfo[0].CompanyName + "/>" + "<ClientNum=" + vdsDog.RegInfo[0].ClientNum.ToString() + "/>" + "<SoftTypeId=" + vdsDog.RegInfo[0].SoftTypeId + "/>" + "<SoftVersion=" + vdsDog.RegInfo[0].SoftVersion + "/>";
			// Sorting by KeyCode then KeyName keeps the detail order, and so the hashes, the same
			// between runs.
			vdsDog.RegInfoDetail.DefaultView.Sort = "KeyCode Asc,KeyName Asc";
			for (i = 0; i < vdsDog.RegInfoDetail.DefaultView.Count; i++)
			{
				vsRegInfo = vsRegInfo + "<" + vdsDog.RegInfoDetail.DefaultView[i]["KeyName"].ToString() + "=" + vdsDog.RegInfoDetail.DefaultView[i]["KeyValue"].ToString() + "/>";
			}
			WriteTestFile("读取注册信息Begin");
			WriteTestFile("注册信息：" + vsRegInfo);
			vsData = "";
			vlp1 = 0;
			vlp2 = 0;
			vp1 = 0;
			vp2 = 0;
			vp3 = 0;
			vp4 = 0;
			vhandle = (ushort)vlDogHandle;

			vlp1 = vlDogId;
			vsResult = Rockey(RY_SEED, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
			if (vsResult != "") throw new Exception(vsResult);
			// Each seed word is padded to five characters with its own letter, e.g. 123 becomes
			// "AA123". A ushort never exceeds five digits, so the key is always 20 characters.
			vsData = vp1.ToString().PadLeft(5, 'A') + vp2.ToString().PadLeft(5, 'B') + vp3.ToString().PadLeft(5, 'C') + vp4.ToString().PadLeft(5, 'D');
			WriteTestFile("种子数据：" + vsData);

			HMACMD5 hmmd5 = new HMACMD5(GetBytes(vsData));
			byte[] vbHashData = hmmd5.ComputeHash(GetBytes(vsRegInfo));
			// MD5 gives 16 bytes, 24 Base64 characters ending in "==", so the first 21 never
			// include padding. No replacement symbol is replaced again, so their order does not
			// matter.
			vsData = Convert.ToBase64String(vbHashData).Substring(0, 21);
			vsData = vsData.Replace('O', '^');
			vsData = vsData.Replace('o', '!');
			vsData = vsData.Replace('0', '#');
			vsData = vsData.Replace('l', '$');
			vsData = vsData.Replace('1', '%');
			WriteTestFile("秘钥数据：" + vsData);

			HMACSHA256 hmsha = new HMACSHA256(GetBytes(vsData));
			byte[] vbHash = hmsha.ComputeHash(GetBytes(vsRegInfo));
			for (i = 1; i <= 16; i++)
			{
				// Each value is hash[i-1]*16 + hash[i+15], at most 4335, so it fits a ushort. For
				// example, 0x12 and 0x34 give 340, written "154". Hex is unpadded, so the key runs
				// from 16 to 64 characters.
				vp3 = Convert.ToUInt16(Convert.ToUInt16(vbHash[i - 1] * 16) + Convert.ToUInt16(vbHash[i + 15]));
				vsKey = vsKey + Convert.ToString(vp3, 16);
			}
			WriteTestFile("校验数据：" + vsKey);

			WriteTestFile("读取注册信息End");

			// The company name is hashed with the dog ID in decimal as the key, and as many bytes
			// as the hash holds are read from the key for comparison.
			HMACMD5 hmmd51 = new HMACMD5(GetBytes(vlDogId.ToString()));
			byte[] vlpCompanyName = hmmd51.ComputeHash(GetBytes(vdsDog.RegInfo[0].CompanyName.Trim()));
			vlp1 = 0;
			vlp2 = 0;
			vp1 = 0;
			vp2 = 0;
			vp3 = 0;
			vp4 = 0;
			vhandle = (ushort)vlDogHandle;
			// The cast below expects the buffer to come back as a byte array.
			vbBuffer = "".PadLeft(128, ' ');
			vp2 = (ushort)vlpCompanyName.GetLength(0);
			vsResult = Rockey(RY_READ, ref vhandle, ref vlp1, ref vlp2, ref vp1, ref vp2, ref vp3, ref vp4, ref vbBuffer);
			if (vsResult != "") throw new Exception(vsResult);
			byte[] vbBuffer1 = (byte[])vbBuffer;
			WriteTestFile("公司名称（数据库）：" + Convert.ToBase64String(vlpCompanyName));
			WriteTestFile("公司名称（加密锁）：" + Convert.ToBase64String(vbBuffer1));
			if (GetString(vlpCompanyName) != GetString(vbBuffer1)) throw new Exception("『公司名称』与『加密锁注册的公司名称』不一致！");

			return vsKey;
		}

		protected string RockeySeed(ref uint vlp1, ref ushort vp1, ref ushort vp2, ref ushort vp3, ref ushort vp4)
		{
			HMACMD5 hmmd5 = new HMACMD5(GetBytes(vlp1.ToString()));
			byte[] hash = hmmd5.ComputeHash(GetBytes(vlp1.ToString()));

			return "";
		}
	}
}
