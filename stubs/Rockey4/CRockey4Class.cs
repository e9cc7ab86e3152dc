// 替身（stand-in）：Rockey4 加密锁设备的 COM 组件 ROCKEY4.CRockey4Class。
// 本机没有插加密锁：每条命令都像真设备一样以 COMException 失败，ErrorCode 为 3（没有加密锁）。
// 没有任何设置能让它成功，也不模拟任何锁内数据。
using System.Runtime.InteropServices;

namespace ROCKEY4
{
	public class CRockey4Class
	{
		public void DoCmd(ushort vCmd, ref ushort vhandle, ref uint vlp1, ref uint vlp2, ref ushort vp1, ref ushort vp2, ref ushort vp3, ref ushort vp4, ref object vbBuffer)
		{
			throw new COMException("没有加密锁（命令 " + vCmd.ToString() + "）", 3);
		}
	}
}
