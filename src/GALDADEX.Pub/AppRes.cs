using System.Collections.Generic;

namespace GALDADEX.Pub
{
    /// <summary>
    /// （二次开发扩展模块）应用系统的外部资源，由 AppTools.InsertAppRes 注入
    /// </summary>
    public class AppRes
    {
        /// <summary>
        /// 获取资源项的值
        /// </summary>
        /// <param name="vsItem">资源项</param>
        /// <param name="vsValue">资源值（返回值）</param>
        /// <returns>是否有此资源项</returns>
        public virtual bool GetItemValue(string vsItem, ref string vsValue)
        {
            return false;
        }

        /// <summary>
        /// 获取菜单调整项
        /// </summary>
        public virtual List<AdjustMenuItem> GetAdjustMentItems()
        {
            return new List<AdjustMenuItem>();
        }
    }

    /// <summary>
    /// 菜单调整项：Position 为菜单路径【文件.导入人资】
    /// </summary>
    public class AdjustMenuItem
    {
        /// <summary>
        /// 菜单路径
        /// </summary>
        public string Position = "";
        /// <summary>
        /// 调整后的文字，空串不调整
        /// </summary>
        public string Text = "";
        /// <summary>
        /// 点击时进入的功能名称
        /// </summary>
        public string FuncName = "";
        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool Hide = false;
    }

    /// <summary>
    /// （二次开发扩展模块）功能入口，注册在 AppTools.EntryList 中
    /// </summary>
    public class Entry
    {
        /// <summary>
        /// 进入功能
        /// </summary>
        /// <param name="vsFuncName">功能名称</param>
        /// <returns>是否处理了此功能</returns>
        public virtual bool FuncEntry(string vsFuncName)
        {
            return false;
        }
    }
}
