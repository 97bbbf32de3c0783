/*
 * Lets the user pick one table from a copy of a NorronorTreeView's nodes. SetTreeCtrl clones each
 * root node with its subtree and keeps the source tree. A double-click on a node carrying a
 * TreeItemTag asks that source tree whether the table may be viewed. Only then does it store the
 * meta_id and node text and set DialogResult to OK, which closes a modal dialog.
 */
using System.Windows.Forms;
using GalnoLin.Common;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// 选择数据表的对话框：产业链树的副本，双击有权限的表即选中并关闭。
    /// </summary>
    public class TreePicker : Form
    {
        private TreeView tree = new TreeView { Dock = DockStyle.Fill };
        private NorronorTreeView source;

        public TreePicker()
        {
            Text = "选择数据表";
            Size = new System.Drawing.Size(300, 450);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(tree);
            tree.NodeMouseDoubleClick += (sender, e) => Pick(e.Node);
        }

        /// <summary>
        /// 所选表的 meta_id
        /// </summary>
        public long ID { get; private set; }

        /// <summary>
        /// 所选表的名称
        /// </summary>
        public string TABLE_NAME { get; private set; }

        public void SetTreeCtrl(NorronorTreeView treeView)
        {
            source = treeView;
            tree.Nodes.Clear();
            foreach (TreeNode node in treeView.Nodes)
            {
                tree.Nodes.Add((TreeNode)node.Clone());
            }
        }

        private void Pick(TreeNode node)
        {
            NorronorTreeView.TreeItemTag tag = node.Tag as NorronorTreeView.TreeItemTag;
            if (tag == null)
            {
                return;
            }
            // Branch nodes have no TreeItemTag and were ignored above. SetTreeCtrl must have run
            // before any double-click, since this check goes through source.
            if (!source.IsTableValid(tag.meta_id))
            {
                MessageBox.Show("对不起，您没有权限使用该表的数据。\n如需帮助，请联系客服人员。");
                return;
            }
            ID = tag.meta_id;
            TABLE_NAME = node.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
