/*
 * Reads the current data-file version by loading a new UpdateList on each call;
 * UpdateService.GetVerision forwards here.
 */
namespace GALDADEX.Service.ZDGX
{
    /// <summary>
    /// 自动更新服务配置
    /// </summary>
    public static class UpdateServiceConfig
    {
        /// <summary>
        /// 获取当前数据文件的版本
        /// </summary>
        /// <returns>版本号</returns>
        public static int GetVersion()
        {
            UpdateList DList = new UpdateList();
            return DList.GetVersion();
        }
    }
}
