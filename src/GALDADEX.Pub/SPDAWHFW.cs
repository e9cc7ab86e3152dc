/*
 * Links a code tree to two right-hand views. Selecting a node compares the length of its tag with
 * the level length the tree object reports. That test chooses between a single-item detail view
 * and a list of child items. Init must run before anything else: it puts both views in the right
 * panel and selects the root, which raises AfterSelect and so the first refresh. Add, modify, copy
 * and delete find the focused item through GetCurrentNode and use the same length test. Add and
 * modify open an edit dialog, and a successful add, modify or delete rebuilds the parent node.
 * CopyId holds the last copied item's tag and is handed to each later edit dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 商品档案维护功能
    /// Archive maintenance control: a code tree on the left, and on the right either a
    /// single-item detail view or a list view of child items.
    /// </summary>
    public class SPDAWHFW : UserControl
    {
        private GALDADEXTreeView LeftTreeView;
        private SplitContainer splitContainer1;
        private SPDAWHYCDX RightDetailView;
        private SPDAWHFWLB RightListView;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Empty until CopyTo succeeds; each later add or modify dialog receives it, and each
        /// successful copy overwrites it.
        /// </summary>
        string CopyId = string.Empty;

        public SPDAWHFW()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both views are docked to fill the same panel, and only their visibility, set in GetData,
        /// decides which one shows. Selecting Nodes[0] needs a non-empty tree after Initial;
        /// otherwise the exception is caught and shown.
        /// </summary>
        public void Init(GALDADEXTreeViewObject leftTreeViewObj, SPDAWHFWLB rightListViewObj, SPDAWHYCDX rightViewObj)
        {
            try
            {
                RightDetailView = rightViewObj;
                RightListView = rightListViewObj;


                RightListView.Dock = DockStyle.Fill;
                RightDetailView.Dock = DockStyle.Fill;
                this.splitContainer1.Panel2.Controls.Add(RightDetailView);
                this.splitContainer1.Panel2.Controls.Add(RightListView);

                LeftTreeView.Initial(leftTreeViewObj);
                LeftTreeView.SelectedNode = LeftTreeView.Nodes[0];
            }
            catch (Exception e)
            {
                AppTools.ShowMessage(e.Message);
            }
        }

        private void LeftTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// 获取数据展示出来，根据树的Tag
        /// </summary>
        private void GetData()
        {
            try
            {
                string SelectTag = string.Empty;

                // A node without a Tag throws here; the catch below shows the message and neither
                // view changes.
                SelectTag = LeftTreeView.SelectedNode.Tag.ToString();
                // iLevel is the level length that follows the selected tag's length, and
                // iNextLevel is the one after that.
                int iLevel = LeftTreeView.TreeViewObject.GetNextLevelLen(SelectTag.Length);
                int iNextLevel = LeftTreeView.TreeViewObject.GetNextLevelLen(iLevel);
                // A tag whose length already equals the next level length counts as a detail item.
                // For example, if GetNextLevelLen(6) returns 6, a 6-character tag opens in the
                // detail view.
                if (SelectTag.Length == iLevel)
                {
                    RightDetailView.Visible = true;
                    RightListView.Visible = false;
                    RightDetailView.ShowData(SelectTag);
                }
                else
                {
                    RightDetailView.Visible = false;
                    RightListView.Visible = true;

                    // Equal lengths mean the children are at the level that the detail test above
                    // treats as final. The third argument passes this on to the list.
                    if (iLevel == iNextLevel)
                        RightListView.ShowDetail(SelectTag, iLevel, true);
                    else
                        RightListView.ShowDetail(SelectTag, iLevel, false);
                }
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 增加状态
        /// </summary>
        public void AddData()
        {
            try
            {
                string AddTag = string.Empty, ParentText = string.Empty, ParentTag = string.Empty;
                int iNextLevel;
                TreeNode parentNode = new TreeNode();
                TreeNode curNode = new TreeNode();
                bool isTypeView = false;

                // After this, curNode is the focused node, in the tree or the list, and parentNode
                // is its parent, or the tree selection for a list item.
                GetCurrentNode(ref curNode, ref parentNode);

                // ParentTag starts as the focused item's own tag, so a group item becomes the
                // parent of the new entry.
                ParentTag = curNode.Tag.ToString();
                ParentText = curNode.Text;
                AddTag = curNode.Tag.ToString();

                iNextLevel = LeftTreeView.TreeViewObject.GetNextLevelLen(AddTag.Length);
                // When the focused item is already a detail item, the new entry becomes its
                // sibling, so the parent becomes the focused item's parent.
                if (ParentTag.Length == iNextLevel)
                {
                    ParentTag = parentNode.Tag.ToString();
                    ParentText = parentNode.Text;
                }

                Type t;
                // A detail-length tag uses the detail view's own type; otherwise the type of
                // SPDAWHYCDXType is used and the dialog is switched to its type view.
                if (AddTag.Length == iNextLevel)
                {
                    t = RightDetailView.GetType();
                }
                else
                {
                    t = RightDetailView.SPDAWHYCDXType.GetType();
                    isTypeView = true;
                }

                // Creates a fresh instance through the parameterless constructor, so the dialog
                // does not edit the view on screen. The as-cast yields null if the type is not an
                // SPDAWHYCDX.
                SPDAWHYCDX ycdx = Activator.CreateInstance(t) as SPDAWHYCDX;

                FrmSPDAWHFWMXBJ frmMXBJ = new FrmSPDAWHFWMXBJ(ycdx, this.CopyId);

                if(isTypeView)
                    frmMXBJ.SetTypeView();

                // When the dialog refuses the add, it is disposed without being shown.
                if (!frmMXBJ.AddData(AddTag, ParentTag, ParentText,iNextLevel))
                {
                    frmMXBJ.Dispose();
                    return;
                }

                if (AppTools.OpenDialog(frmMXBJ) == DialogResult.OK)
                {
                    // On OK the parent is rebuilt and selected, and its AfterSelect refreshes the
                    // right-hand view.
                    LeftTreeView.ReBuildNode(parentNode);
                    LeftTreeView.SelectedNode = parentNode;
                }
            }
            catch (Exception e)
            {
                AppTools.ShowMessage(e.Message);
            }
        }
        /// <summary>
        /// 修改
        /// </summary>
        public void ModiData()
        {
            try
            {
                string CurrentTag = "";
                string ParentText = string.Empty;
                string ParentTag = string.Empty;
                int iLevel;
                bool isTypeView = false;

                TreeNode parentNode = new TreeNode();
                TreeNode curNode = new TreeNode();

                GetCurrentNode(ref curNode, ref parentNode);

                CurrentTag = curNode.Tag.ToString();
                //判定是否为根节点;
                if (CurrentTag == "")
                {
                    AppTools.ShowMessage("不允许修改根节点！");
                    return;
                }
                ParentTag = parentNode.Tag.ToString();
                ParentText = parentNode.Text;
                // Uses the same detail-length test as AddData to choose between the detail type
                // and the type view.
                iLevel = LeftTreeView.TreeViewObject.GetNextLevelLen(CurrentTag.Length);
                Type t;
                if (CurrentTag.Length == iLevel)
                {
                    t = RightDetailView.GetType();
                }
                else
                {
                    t = RightDetailView.SPDAWHYCDXType.GetType();
                    isTypeView = true;
                }

                SPDAWHYCDX ycdx = Activator.CreateInstance(t) as SPDAWHYCDX;
                FrmSPDAWHFWMXBJ frmMXBJ = new FrmSPDAWHFWMXBJ(ycdx,this.CopyId);
                if (isTypeView)
                    frmMXBJ.SetTypeView();

                if (!frmMXBJ.ModiData(CurrentTag, ParentTag, ParentText))
                {
                    frmMXBJ.Dispose();
                    return;
                }
                if (AppTools.OpenDialog(frmMXBJ) == DialogResult.OK)
                {
                    LeftTreeView.ReBuildNode(parentNode);
                    LeftTreeView.SelectedNode = parentNode;
                }
            }
            catch (Exception e)
            {
                AppTools.ShowMessage(e.Message);
            }
        }

        public void CopyTo()
        {
            try
            {
                TreeNode parentNode = new TreeNode();
                TreeNode curNode = new TreeNode();
                string CurrentTag = "";
                GetCurrentNode(ref curNode, ref parentNode);
                CurrentTag = curNode.Tag.ToString();

                //判断是否是明细状态
                if (CurrentTag.Length != LeftTreeView.TreeViewObject.GetNextLevelLen(CurrentTag.Length))
                {
                    AppTools.ShowMessage("只能复制明细项目档案！");
                    return;
                }
                this.CopyId = CurrentTag;
                AppTools.ShowMessage("复制成功！");
            }
            catch (Exception e)
            {
                AppTools.ShowMessage(e.Message);
            }
        }
        /// <summary>
        /// 删除当前状态
        /// </summary>
        public void DeleteData()
        {
            try
            {
                TreeNode curNode = new TreeNode();
                TreeNode parentNode = new TreeNode();
                GetCurrentNode(ref curNode, ref parentNode);
                string CurrentTag = "";
                int iLevel = 0;

                CurrentTag = curNode.Tag.ToString();
                // An empty tag marks the root, which is refused before the confirmation prompt.
                if (CurrentTag == "")
                {
                    AppTools.ShowMessage("不允许删除根节点！");
                    return;
                }

                iLevel = LeftTreeView.TreeViewObject.GetNextLevelLen(CurrentTag.Length);

                if (!AppTools.ShowQuestion("是否确定要删除〖" + curNode.Text + "〗？"))
                    return;


                // The detail view performs the deletion for tree and list items alike; the tree
                // changes only when it returns true.
                if (RightDetailView.DeleteData(curNode.Tag.ToString()))
                {
                    LeftTreeView.ReBuildNode(parentNode);
                    // Clearing the selection first makes the reselect raise AfterSelect even when
                    // parentNode was already selected, so the list refreshes.
                    LeftTreeView.SelectedNode = null;
                    LeftTreeView.SelectedNode = parentNode;
                    AppTools.ShowMessage("删除成功！");
                }

            }
            catch (Exception e)
            {
                AppTools.ShowMessage(e.Message);
            }
        }


        /// <summary>
        /// 判断焦点在treeview还是listview哪一边上，然后返回对应的节点
        /// </summary>
        /// <param name="vCurNode"></param>
        /// <param name="vParentNode"></param>
        private void GetCurrentNode(ref TreeNode vCurNode, ref TreeNode vParentNode)
        {
            // The tree wins if it has focus. Otherwise the current item of a visible list is used,
            // with the tree selection as its parent. Failing both, it falls back to the tree
            // selection and its parent. If it throws, the message is shown here and the caller's
            // later Tag access fails into the caller's own catch.
            try
            {
                bool isGetNodeSuccess = false;
                if (LeftTreeView.Focused)
                {
                    vCurNode = LeftTreeView.SelectedNode;
                    vParentNode = LeftTreeView.SelectedNode.Parent;
                    isGetNodeSuccess = true;
                }
                else
                {
                    if (RightListView.Visible)
                    {
                        isGetNodeSuccess = RightListView.GetCurrentNode(ref vCurNode);
                        if (isGetNodeSuccess)
                            vParentNode = LeftTreeView.SelectedNode;
                    }
                }

                if (!isGetNodeSuccess)
                {
                    vCurNode = LeftTreeView.SelectedNode;
                    vParentNode = LeftTreeView.SelectedNode.Parent;
                }
            }

            catch (Exception e)
            {
                AppTools.ShowMessage(e.Message);
            }

        }

        /// <summary>
        /// 实现过滤
        /// </summary>
        /// <param name="SeekString"></param>
        public void Filter(string SeekString)
        {
            try
            {
                // The detail view maps the search text to a tag. An empty result leaves the
                // selection unchanged, and SelectNodeById then searches from the root. Any
                // exception is ignored without a message.
                string FoundTag = RightDetailView.GetFilterKeyString(SeekString);
                if (string.IsNullOrEmpty(FoundTag)) return;
                LeftTreeView.SelectNodeById(FoundTag, LeftTreeView.Nodes[0]);
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the tree is created here; Init adds the right-hand views. HideSelection is false so
        /// the tree selection stays visible while the list has focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new SplitContainer();
            this.LeftTreeView = new GALDADEXTreeView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.LeftTreeView);
            this.splitContainer1.Size = new Size(719, 484);
            this.splitContainer1.SplitterDistance = 239;
            this.splitContainer1.TabIndex = 1;
            // 
            // LeftTreeView
            // 
            this.LeftTreeView.Dock = DockStyle.Fill;
            this.LeftTreeView.HideSelection = false;
            this.LeftTreeView.ImageIndex = 0;
            this.LeftTreeView.Location = new Point(0, 0);
            this.LeftTreeView.Name = "LeftTreeView";
            this.LeftTreeView.SelectedImageIndex = 0;
            this.LeftTreeView.Size = new Size(239, 484);
            this.LeftTreeView.TabIndex = 0;
            this.LeftTreeView.TreeViewObject = null;
            this.LeftTreeView.AfterSelect += new TreeViewEventHandler(this.LeftTreeView_AfterSelect);
            // 
            // SPDAWHFW
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SPDAWHFW";
            this.Size = new Size(719, 484);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
