namespace GALDADEX.InfoClient.Properties
{
    /// <summary>
    /// 强类型资源类：图标为空白占位图
    /// </summary>
    internal class Resources
    {
        internal Resources()
        {
        }

        /// <summary>
        /// 收信组维护图标（空白，21×21）
        /// </summary>
        internal static System.Drawing.Bitmap 小图标_维护_缺省_
        {
            get
            {
                return new System.Drawing.Bitmap(21, 21);
            }
        }
    }
}
