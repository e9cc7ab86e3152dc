/*
 * Turns strings into hexadecimal text. HZToZF encodes the string with the system default encoding
 * and writes each byte as two hex digits through IntToHex. Base64ToHex takes the Base64 form of
 * those bytes and adds a hex value for each four-character group, using Get64Value to score each
 * character.
 */
using System;
using System.Text;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 常量参数的类别(生成XML用)
    /// </summary>
    public enum FormType
    {
        功能, 维护, 查询, 其他
    }
    /// <summary>
    /// 数据库类型(用于生成Select变量)
    /// </summary>
    public enum DatabaseType
    {
        SQLServer, Oracle
    }
    /// <summary>
    /// 一些格式转换工具函数
    /// </summary>
    public class GALDADEXConvert
    {
        #region 字符转换函数

        #region 中西文转换工具
        /// <summary>
        /// 把字符串中的中文转换成单字节
        /// </summary>
        public static string HZToZF(string vsSource)
        {
            System.Text.Encoding GB = System.Text.Encoding.Default;   // 设置GB码 
            char[] alChar = vsSource.ToCharArray();
            string sTemp = "";
            // Encoding.Default follows the platform's code page, so the same string can give
            // different bytes, and different hex, on different machines.
            byte[] bytes = GB.GetBytes(vsSource);
            foreach (byte bTemp in bytes)
                sTemp += IntToHex(bTemp, 2);
            return sTemp;
        }
        /// <summary>
        /// 整形变量转化为16进制字符串
        /// </summary>
        private static string IntToHex(int vInt,int vLen)
        {
            if (vLen > 8 || vLen <= 0)
                throw new Exception("返回字符的长度应该小于等于8且大于0！");

            // Pads on the left with eight zeros, then keeps the last vLen characters; for example,
            // (255, 2) gives "00000000ff" and then "ff".
            string sTemp = "00000000" + System.Convert.ToString(vInt, 16);
            return sTemp.Substring(sTemp.Length - vLen, vLen);
        }
        #endregion

        #region Base64转换工具
        /// <summary>
        /// 对中文字符进行Base64编码处理
        /// </summary>
        public static string Base64ToHex(string vsSource)
        {
            string sTemp = System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(vsSource));
            byte[] bySource = System.Text.Encoding.Default.GetBytes(sTemp);
            int iTemp = 0;
            // The result is the Base64 text, then a "|" separator, then the per-group hex values.
            sTemp = sTemp + "|";
            // Base64 output length is always a multiple of four, so i + 3 stays inside the array.
            for (int i = 0; i < bySource.Length; i += 4)
            {
                iTemp = Get64Value(bySource[i]);
                iTemp = iTemp + Get64Value(bySource[i + 1]);
                iTemp = iTemp + Get64Value(bySource[i + 2]);
                iTemp = iTemp + Get64Value(bySource[i + 3]);
                sTemp = sTemp + System.Convert.ToString(iTemp, 16).PadLeft(2, '0');
            }
            return sTemp;
        }
        /// <summary>
        /// 取得Base64编码字符对应的数值
        /// </summary>
        private static int Get64Value(byte vByte)
        {
            int iTemp = 0;
            // '+' maps to 0, '/' through '9' to 1–11, 'A'–'Z' to 12–37 and 'a'–'z' to 39–64; any
            // other byte, such as '=' padding, gives 0.
            if (vByte == 43)
                iTemp = 0;
            else if (vByte >= 47 && vByte <= 57)
                iTemp = vByte - 46;
            else if (vByte >= 65 && vByte <= 90)
                iTemp = vByte - 65 + 12;
            else if (vByte >= 97 && vByte <= 122)
                iTemp = vByte - 122 + 64;

            return iTemp;
        }
        #endregion

        #endregion
    }
}
