/*
 * Declares a COM interface, fixed by its GUID, with eight string-returning operations for server
 * communication: logon, a second logon variant, verification, logout, connecting, visiting, and
 * encrypting or decrypting information, the last two handing their result back through a ref
 * parameter.
 */
using System;
using System.Runtime.InteropServices;

namespace XSDClient
{
    /// <summary>
    /// 与服务器通讯的封装方法。
    /// </summary>
    [Guid("F92D5060-E56E-42e3-938F-13AA1D02D18A")]
    public interface IXSDClient
    {
        /// <summary>
        /// Late-bound COM callers invoke members by these dispatch IDs, so renumbering breaks
        /// existing callers.
        /// </summary>
        [DispId(1)]
        string Logon(string vsServerName, string vsLogInfo, string vsRegInfo, string vsRand);

        [DispId(2)]
        string Verify(string vsServerName, string vsRegInfo, string vsLogSn, string vsRand);

        [DispId(3)]
        string Logout(string vsServerName, string vsLogSn);

        [DispId(4)]
        string ConnectServer(string vsServerName);

        [DispId(5)]
        string Logon20100729(string vsHostName, string vsServerName, string vsLogInfo, string vsRegInfo, string vsRand);

        [DispId(6)]
        string EncryptInfo(string vsInfo, string vsInfoType, ref string vsEncrypt);

        [DispId(7)]
        string DecryptInfo(string vsInfo, string vsInfoType, ref string vsDecrypt);

        [DispId(8)]
        string VisitServer(string vsServerName, string vsLogSn);
    }
}
