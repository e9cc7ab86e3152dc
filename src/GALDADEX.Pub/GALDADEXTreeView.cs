using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// （二次开发扩展模块）编码树的数据对象：编码分级，编码长度即级别
    /// </summary>
    public class GALDADEXTreeViewObject
    {
        /// <summary>
        /// 取下一级编码的长度，已是最末级时返回原长度
        /// </summary>
        /// <param name="viLen">当前编码长度</param>
        /// <returns>下一级编码长度</returns>
        public virtual int GetNextLevelLen(int viLen)
        {
            AppTools.ShowMessage("没有实现〖取下级编码长度〗功能！");
            return viLen;
        }

        /// <summary>
        /// 根节点的显示文字
        /// </summary>
        public virtual string GetRootText()
        {
            return "全部";
        }

        /// <summary>
        /// 取某节点的下级节点（Tag 为编码，Text 为显示文字）
        /// </summary>
        /// <param name="vsParentId">上级编码</param>
        /// <param name="viLen">下级编码长度</param>
        /// <returns>下级节点</returns>
        public virtual TreeNode[] GetChildNodes(string vsParentId, int viLen)
        {
            AppTools.ShowMessage("没有实现〖取下级节点〗功能！");
            return new TreeNode[0];
        }
    }

    /// <summary>
    /// 编码树：根节点 Tag 为空串，逐级从数据对象装入下级节点
    /// </summary>
    public class GALDADEXTreeView : TreeView
    {
        private GALDADEXTreeViewObject iTreeViewObject;

        /// <summary>
        /// 树的数据对象
        /// </summary>
        public GALDADEXTreeViewObject TreeViewObject
        {
            get { return iTreeViewObject; }
            set { iTreeViewObject = value; }
        }

        /// <summary>
        /// 初始化：建立根节点并装入全部下级
        /// </summary>
        public void Initial(GALDADEXTreeViewObject vTreeViewObject)
        {
            TreeViewObject = vTreeViewObject;
            BeginUpdate();
            Nodes.Clear();
            TreeNode lRoot = new TreeNode(TreeViewObject.GetRootText());
            lRoot.Tag = "";
            Nodes.Add(lRoot);
            LoadChildNodes(lRoot);
            lRoot.Expand();
            EndUpdate();
        }

        /// <summary>
        /// 重新装入节点的下级（空节点为根节点的上级：从根节点重新装入）
        /// </summary>
        public void ReBuildNode(TreeNode vNode)
        {
            if (vNode == null) vNode = Nodes[0];
            BeginUpdate();
            vNode.Nodes.Clear();
            LoadChildNodes(vNode);
            vNode.Expand();
            EndUpdate();
        }

        private void LoadChildNodes(TreeNode vNode)
        {
            string lsId = vNode.Tag.ToString();
            int liLen = TreeViewObject.GetNextLevelLen(lsId.Length);
            //最末级没有下级
            if (liLen <= lsId.Length) return;
            foreach (TreeNode lNode in TreeViewObject.GetChildNodes(lsId, liLen))
            {
                vNode.Nodes.Add(lNode);
                LoadChildNodes(lNode);
            }
        }

        /// <summary>
        /// 在节点下查找编码并选中
        /// </summary>
        /// <param name="vsId">编码</param>
        /// <param name="vNode">开始查找的节点</param>
        /// <returns>是否找到</returns>
        public bool SelectNodeById(string vsId, TreeNode vNode)
        {
            if (vNode.Tag.ToString() == vsId)
            {
                SelectedNode = vNode;
                return true;
            }
            foreach (TreeNode lNode in vNode.Nodes)
            {
                if (SelectNodeById(vsId, lNode)) return true;
            }
            return false;
        }
    }
}
