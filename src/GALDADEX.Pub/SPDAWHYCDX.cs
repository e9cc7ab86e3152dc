using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// （二次开发扩展模块）档案维护的明细视图：显示、编辑、保存、删除一个档案
    /// 派生类需要公共的无参构造函数，增加、修改时用它新建编辑实例
    /// </summary>
    public class SPDAWHYCDX : UserControl
    {
        public SPDAWHYCDX()
        {
        }

        /// <summary>
        /// 类别视图的实例，增加、修改类别时按它的类型新建编辑实例
        /// </summary>
        public virtual SPDAWHYCDX SPDAWHYCDXType
        {
            get { return this; }
        }

        /// <summary>
        /// 显示档案
        /// </summary>
        public virtual void ShowData(string vsId)
        {
            AppTools.ShowMessage("没有实现〖显示档案〗功能！");
        }

        /// <summary>
        /// 删除档案
        /// </summary>
        public virtual bool DeleteData(string vsId)
        {
            AppTools.ShowMessage("没有实现〖删除档案〗功能！");
            return false;
        }

        /// <summary>
        /// 按查找串取得档案编码，没有找到返回空串
        /// </summary>
        public virtual string GetFilterKeyString(string vsSeek)
        {
            AppTools.ShowMessage("没有实现〖查找档案〗功能！");
            return "";
        }

        /// <summary>
        /// 准备增加档案
        /// </summary>
        /// <param name="vsId">当前编码</param>
        /// <param name="vsParentId">上级编码</param>
        /// <param name="vsParentText">上级名称</param>
        /// <param name="viLen">新编码长度</param>
        /// <param name="vsCopyId">复制来源编码，空串不复制</param>
        /// <returns>是否可以增加</returns>
        public virtual bool AddData(string vsId, string vsParentId, string vsParentText, int viLen, string vsCopyId)
        {
            AppTools.ShowMessage("没有实现〖增加档案〗功能！");
            return false;
        }

        /// <summary>
        /// 准备修改档案
        /// </summary>
        /// <returns>是否可以修改</returns>
        public virtual bool ModiData(string vsId, string vsParentId, string vsParentText)
        {
            AppTools.ShowMessage("没有实现〖修改档案〗功能！");
            return false;
        }

        /// <summary>
        /// 保存编辑的档案
        /// </summary>
        public virtual bool SaveData()
        {
            AppTools.ShowMessage("没有实现〖保存档案〗功能！");
            return false;
        }
    }

    /// <summary>
    /// （二次开发扩展模块）档案维护的列表视图：显示某节点的下级档案
    /// </summary>
    public class SPDAWHFWLB : UserControl
    {
        /// <summary>
        /// 显示下级档案列表
        /// </summary>
        /// <param name="vsParentId">上级编码</param>
        /// <param name="viLen">下级编码长度</param>
        /// <param name="vbLastLevel">下级是否为最末级（明细档案）</param>
        public virtual void ShowDetail(string vsParentId, int viLen, bool vbLastLevel)
        {
            AppTools.ShowMessage("没有实现〖显示档案列表〗功能！");
        }

        /// <summary>
        /// 取列表中当前档案的节点（Tag 为编码，Text 为名称）
        /// </summary>
        /// <returns>是否有当前档案</returns>
        public virtual bool GetCurrentNode(ref TreeNode vNode)
        {
            return false;
        }
    }
}
