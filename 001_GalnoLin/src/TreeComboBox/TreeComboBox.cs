/*
 * A read-only text box with a flat drop-down button that opens a TreeView as a floating list on
 * the top-level form. Clicking the button or pressing Enter toggles the list; Down only opens it,
 * and losing focus closes it. Double-clicking a tagged leaf checks permission through its root
 * node's index, stores the leaf's meta_id as the table id, raises TreeItemSelected and closes the
 * list. The tree comes from the constructor, SetTree or ManagedTreeView, and each keeps the
 * double-click handler on whichever tree is current. On first display the tree is filled with
 * clones of the application context's shared tree.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using GalnoLin;
using GalnoLin.Common;
using static GalnoLin.Program;
using GalnoLin.Properties;

namespace TreeComboBox
{
    /// <summary>
    /// 行业筛选（标准版）树状下拉复合控件。
    /// 可用于通过事件将界面查询条件级联。
    /// </summary>
    public class TreeComboBox : UserControl
    {
        /// <summary>
        /// The normal and pressed images are the same resource; only hover shows a different one.
        /// </summary>
        private static Bitmap normal_bm = Resources.TreeComboBoxButton;
        private static Bitmap keydown_bm = Resources.TreeComboBoxButton;
        private static Bitmap highlight_bm = Resources.TreeComboBoxButton_HighLight;

        private TextBox m_TextBox;
        private Button m_DropdownButton;
        /// <summary>
        /// Default tree for the parameterless constructor; the other constructor replaces it before
        /// InitControls attaches the double-click handler.
        /// </summary>
        private TreeView m_TreeView = new TreeView();
        private TreeNodeMouseClickEventHandler m_TreeNodeDoubleClick;
        private bool b_Dropdown;
        /// <summary>
        /// Rows of drop-down height; with the font formula used below, a 12 px font gives (12 + 3)
        /// * 15 = 225 px.
        /// </summary>
        private int m_MaxDropDownItems = 15;
        private bool b_Enabled = true;

        // 默认传入的树，用于筛选可用行业。
        private TreeView sourceTree;
        /// <summary>
        ///显示树
        /// </summary>
        public event EventHandler DropDown;
        /// <summary>
        ///隐藏树
        /// </summary>
        public event EventHandler DropDownClosed;
        /// <summary>
        ///可用变化
        /// </summary>
        public event EventHandler EnableChanged;
        /// <summary>
        ///树选中项目
        /// </summary>
        public event EventHandler TreeItemSelected;

        /// <summary>
        ///树宽度
        /// </summary>
        protected int treeWidth;
        /// <summary>
        ///树高度
        /// </summary>
        protected int treeHeight;
        /// <summary>
        ///表编号
        /// </summary>
        protected long table_id = 0;
        /// <summary>
        ///选中的节点
        /// </summary>
        protected TreeNode m_SelectedNode;

        /// <summary>
        /// 构造函数创建一个行业树下拉框
        /// </summary>
        public TreeComboBox()
        {
            InitControls();
            LayoutControls();
            // Width at construction time, before any container resizes the control; the
            // ManagedTreeView setter recomputes it from the current width.
            treeWidth = Size.Width;
            treeHeight = (this.Font.Height + 3) * m_MaxDropDownItems;
        }
        /// <summary>
        /// 使用指定的行业树构造行业树下拉框
        /// </summary>
        /// <param name="tv">树</param>
        public TreeComboBox(NorronorTreeView tv)
        {
            // Must be assigned before InitControls, because that is where the double-click handler
            // is attached to m_TreeView.
            m_TreeView = tv;

            InitControls();
            LayoutControls();
            treeWidth = Size.Width;
            treeHeight = (this.Font.Height + 3) * m_MaxDropDownItems;
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            m_TextBox = new TextBox();
            m_TextBox.KeyDown += new KeyEventHandler(m_TextBox_KeyDown);
            m_TextBox.Parent = this;
            // Read-only, so the text changes only through Text or SelectedNode.
            m_TextBox.ReadOnly = true;

            m_DropdownButton = new Button();
            Image temp = normal_bm;
            m_DropdownButton.Image = temp;
            m_DropdownButton.Width = 16;
            // Button is 16 px wide, 18 px left of the text box's right edge, 1 px down and 2 px
            // shorter than the box, so it sits inside the box border.
            m_DropdownButton.Height = m_TextBox.Height - 2;
            m_DropdownButton.Location = new Point(m_TextBox.Right - 18, 1);
            m_DropdownButton.Click += new EventHandler(m_DropdownButton_Click);
            m_DropdownButton.MouseDown += (sender, e) =>
            {
                m_DropdownButton.Image = keydown_bm;
            };
            m_DropdownButton.MouseHover += (sender, e) =>
            {
                m_DropdownButton.Image = highlight_bm;
            };
            m_DropdownButton.MouseLeave += (sender, e) =>
            {
                m_DropdownButton.Image = normal_bm;
            };
            m_DropdownButton.FlatStyle = FlatStyle.Flat;
            m_DropdownButton.Parent = this;
            // Brought to front so the button draws over the text box it overlaps.
            m_DropdownButton.BringToFront();

            LostFocus += new EventHandler(TreeComboBox_LostFocus);
            // Laid out again after the form's font scaling has scaled the text box and the button
            // as well (under Mono's font they stood past the right edge, the button out of sight).
            Layout += (sender, e) => LayoutControls();

            // Kept in a field so the same delegate can be detached when the tree is replaced.
            m_TreeNodeDoubleClick = (sender, e) =>
            {
                TreeView tree = (TreeView)sender;
                if (tree.SelectedNode != null)
                {
                    // Only leaves that carry a Tag can be chosen, and that Tag must be a
                    // TreeItemTag or the cast below throws. Double-clicking a branch or an
                    // untagged node sets table_id to -1 and raises nothing.
                    if (tree.SelectedNode.Tag != null && tree.SelectedNode.FirstNode == null)
                    {
                        // CheckPermission is called with the sender tree, so it works on whichever
                        // tree is currently attached.
                        if (CheckPermission(tree, tree.SelectedNode))
                        {
                            NorronorTreeView.TreeItemTag tag = (NorronorTreeView.TreeItemTag)tree.SelectedNode.Tag;

                            table_id = tag.meta_id;

                            if (TreeItemSelected != null)
                            {
                                TreeItemSelected(this, new EventArgs());
                            }
                            HideDropDown();
                        }
                        else
                        {
                            // On refusal the list stays open and table_id keeps its previous
                            // value.
                            MessageBox.Show("对不起，您没有权限使用该表的数据。\n如需帮助，请联系客服人员。");
                        }
                    }
                    else
                    {
                        table_id = -1;
                    }
                }
            };
            m_TreeView.NodeMouseDoubleClick += m_TreeNodeDoubleClick;
        }
        /// <summary>
        ///检查权限
        /// </summary>
        /// <param name="target">树</param>
        /// <param name="node">节点</param>
        public static bool CheckPermission(TreeView target, TreeNode node)
        {
            // Null tree or node gives false. A non-root node takes the result for its parent, so
            // the answer always comes from its root.
            bool result = false;

            if (target != null && node != null)
            {
                // Recursion climbs to the root. The call with the root's null parent returns
                // false, but the root case below overwrites it.
                result = CheckPermission(target, node.Parent);
                if (node.Parent == null)
                {
                    Permissions perm = Permissions.GetDefaultInstance();
                    //检查业态权限
                    result = true;
                    try
                    {
                        // The root's Index, its position among top-level nodes, is checked. A
                        // normal return means allowed, and NoPermissionException means denied.
                        perm.TableChecking(node.Index);
                    }
                    catch (NoPermissionException)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 通过两个树的递归，改变树的节点形态，
        /// 当源树中包含的节点在目标树中有空节点时，将目标树改变为源树的形态
        /// </summary>
        private static bool GetTreeNodeFromTree(ref TreeNode rootNode, TreeNode node)
        {
            // First walks up to node's top ancestor. It then steps rootNode down one level per
            // ancestor by matching Text, so rootNode ends at node's counterpart, or at the deepest
            // level that matched.
            bool result = false;
            NorronorTreeView.TreeItemTag tag;

            if (node.Parent != null)
            {
                result = GetTreeNodeFromTree(ref rootNode, node.Parent);

                foreach (TreeNode item in rootNode.Nodes)
                {
                    if (item.Text == node.Text)
                    {
                        rootNode = item;

                        break;
                    }
                }
            }
            //找到了节点，检查节点是否有子节点
            if (node.Nodes.Count == 1 && rootNode.Text == node.Text)
            {
                // 处理需要替换子节点的节点
                tag = null;
                TreeNode item = null;
                int i, n;

                // rootNode's first child maps onto node's existing child. Each later child is
                // added by text, with Tag set to the meta_id value itself. For example, children
                // A, B and C against placeholder P keep P for A and add B and C.
                for (i = 0, n = rootNode.Nodes.Count; i < n; i++)
                {
                    if (i >= 1)
                    {
                        item = node.Nodes.Add(rootNode.Nodes[i].Text);

                        if (rootNode.Nodes[i].Tag != null)
                        {
                            tag = (NorronorTreeView.TreeItemTag)rootNode.Nodes[i].Tag;
                            item.Tag = tag.meta_id;
                        }
                    }
                    else
                    {
                        item = node.Nodes[0];
                    }

                    // Copies only the first grandchild of each child, one level deep, with its
                    // meta_id as Tag.
                    if (rootNode.Nodes[i].FirstNode != null)
                    {
                        item = item.Nodes.Add(rootNode.Nodes[i].FirstNode.Text);

                        if (rootNode.Nodes[i].FirstNode.Tag != null)
                        {
                            tag = (NorronorTreeView.TreeItemTag)rootNode.Nodes[i].FirstNode.Tag;
                            item.Tag = tag.meta_id;
                        }
                    }
                }

                result = true;
            }

            // True when the expansion ran at this level; otherwise the result from the parent's
            // call.
            return result;
        }
        /// <summary>
        /// 根据树获取行业下拉框
        /// </summary>
        /// <param name="tv">树</param>
        public void SetTree(NorronorTreeView tv)
        {
            // The double-click handler is moved from the previous tree to the tree set here.
            if (m_TreeView != null) m_TreeView.NodeMouseDoubleClick -= m_TreeNodeDoubleClick;
            m_TreeView = tv;
            if (m_TreeView != null) m_TreeView.NodeMouseDoubleClick += m_TreeNodeDoubleClick;
        }
        /// <summary>
        /// 布局
        /// </summary>
        private void LayoutControls()
        {
            // The text box fills the width and the control's height snaps to the text box, so the
            // control cannot be taller than one text line.
            m_TextBox.Width = Width;
            Height = m_TextBox.Height;
            // Same 18 px offset as in InitControls, recomputed after a width change.
            m_DropdownButton.Left = m_TextBox.Right - 18;
            m_DropdownButton.Height = m_TextBox.Height - 2;
            if (m_TreeView != null)
            {
                m_TreeView.Width = Width;
                // Same height formula as treeHeight. ShowDropDown later sets the size from
                // treeWidth and treeHeight, which take precedence when shown.
                m_TreeView.Height = (this.Font.Height + 3) * m_MaxDropDownItems;
            }
        }
        /// <summary>
        /// 设置要作为基础的行业树
        /// </summary>
        public NorronorTreeView ManagedTreeView
        {
            // Setter only. Besides moving the handler, it resizes the drop-down to the control's
            // current width.
            set
            {
                if (m_TreeView != null) m_TreeView.NodeMouseDoubleClick -= m_TreeNodeDoubleClick;
                m_TreeView = value;
                if (m_TreeView != null) m_TreeView.NodeMouseDoubleClick += m_TreeNodeDoubleClick;
                treeWidth = this.Width;
                treeHeight = (this.Font.Height + 3) * m_MaxDropDownItems;
            }
        }
        /// <summary>
        /// 初始化树
        /// </summary>
        protected void InitTreeRootNodes()
        {
            // Requires sourceTree to be set. Each top-level node is cloned with its subtree, so
            // expanding or selecting in the drop-down does not touch the source tree.
            m_TreeView.Nodes.Clear();

            foreach (TreeNode node in sourceTree.Nodes)
            {
                var novo = node.Clone() as TreeNode;

                m_TreeView.Nodes.Add(novo);
            }
        }
        /// <summary>
        /// 显示下拉框
        /// </summary>
        public void ShowDropDown()
        {
            // Screen offsets below need a parent, so an unparented control shows nothing.
            if (this.Parent == null)
            {
                return;
            }
            // 使用默认树(如果已经创建默认树)或缓存中获取。
            if (sourceTree == null )
            {
                // Loaded only on first display; later displays reuse the already filled tree, so
                // changes to the shared tree after that are not picked up here.
                sourceTree = GalnoLinlicationContext.GetInstance().TREEVIEW;

                this.InitTreeRootNodes();
            }

            m_TreeView.Dock = DockStyle.None;
            m_TreeView.Size = new Size(treeWidth, treeHeight);

            // Starts just under the control, overlapping its bottom edge by 1 px, in the parent's
            // client coordinates.
            Point location = new Point(Left, Bottom - 1);
            // Both calls convert the same point, so their difference is the parent's client origin
            // relative to the top-level client origin. For example, parent at screen (300,200) and
            // form at (100,50) shift the location by (200,150) into form coordinates.
            Point frmloc = this.Parent.PointToScreen(this.Parent.Location);
            Point mainloc = TopLevelControl.PointToScreen(this.Parent.Location);

            // 这里考虑主窗体偏移
            location.Offset(frmloc.X - mainloc.X, frmloc.Y - mainloc.Y);
            // 考虑主窗体的边界
            if (location.Y + m_TreeView.Height > TopLevelControl.ClientRectangle.Height)
            {
                location.Y -= Height + m_TreeView.Height;

                if (location.Y < 0)
                {
                    Rectangle rect = TopLevelControl.ClientRectangle;

                    location.Y = rect.Height - m_TreeView.Height;
                }
            }
            // Clamps the right edge to the form's width; the left edge is not clamped again, so a
            // tree wider than the form gets a negative X.
            if (location.X + m_TreeView.Width > TopLevelControl.ClientRectangle.Width)
            {
                location.X = TopLevelControl.ClientRectangle.Width - m_TreeView.Width;
            }

            // Restores the selection recorded by OnSelectedTableChanged.
            m_TreeView.SelectedNode = m_SelectedNode;
            m_TreeView.Location = location;

            m_TreeView.Visible = true;
            // Re-parented onto the top-level form so it can draw outside this control's bounds and
            // over sibling controls.
            m_TreeView.Parent = TopLevelControl;
            m_TreeView.BringToFront();

            // This flag drives the toggling in the button, Enter and LostFocus handlers.
            b_Dropdown = true;

            if (this.DropDown != null)
            {
                this.DropDown(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 隐藏下拉框
        /// </summary>
        public void HideDropDown()
        {
            // DropDownClosed is raised before the tree is detached, while it is still on the form.
            if (this.DropDownClosed != null)
            {
                this.DropDownClosed(this, EventArgs.Empty);
            }
            // Detaching removes the tree from the form, but m_TreeView keeps it with its nodes for
            // the next display.
            m_TreeView.Parent = null;
            m_TreeView.Visible = false;
            b_Dropdown = false;
        }
        /// <summary>
        /// 被按下
        /// </summary>
        private void m_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter toggles the list; Down only opens it and never closes it.
            if (e.KeyCode == Keys.Enter)
            {
                if (b_Dropdown)
                {
                    HideDropDown();
                }
                else
                {
                    ShowDropDown();
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                ShowDropDown();
            }
        }
        /// <summary>
        /// 按钮点击
        /// </summary>
        private void m_DropdownButton_Click(object sender, EventArgs e)
        {
            if (b_Dropdown)
            {
                HideDropDown();
            }
            else
            {
                ShowDropDown();
            }
        }
        /// <summary>
        /// 丢掉焦点
        /// </summary>
        private void TreeComboBox_LostFocus(object sender, EventArgs e)
        {
            // Closes an open list when the control loses focus.
            if (b_Dropdown)
            {
                HideDropDown();
            }
        }
        /// <summary>
        /// 调整尺寸
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Both OnResize and OnSizeChanged relayout, so a size change can run LayoutControls
            // more than once.
            LayoutControls();
        }
        /// <summary>
        ///尺寸改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutControls();
        }
        /// <summary>
        /// 树节点集合
        /// </summary>
        public TreeNodeCollection Nodes
        {
            // Exposes the drop-down tree's own collection, so adding nodes here edits that tree
            // directly.
            get
            {
                return m_TreeView.Nodes;
            }
        }
        /// <summary>
        /// 图片集合
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                ImageList il = null;
                if (m_TreeView != null)
                {
                    // A null tree gives a null ImageList, and setting one is then ignored.
                    il = m_TreeView.ImageList;
                }
                return il;
            }
            set
            {
                if (m_TreeView != null)
                {
                    m_TreeView.ImageList = value;
                }
            }
        }
        /// <summary>
        /// 可用
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return b_Enabled;
            }
            set
            {
                // Acts only on a change. This hides Control.Enabled, so only the drop-down button
                // is disabled; the text box and the control itself stay enabled. Disabling also
                // closes an open list before EnableChanged is raised.
                if (b_Enabled != value)
                {
                    b_Enabled = value;
                    m_DropdownButton.Enabled = value;
                    this.b_Enabled = value;
                    if (!this.b_Enabled && this.b_Dropdown)
                    {
                        HideDropDown();
                    }
                    if (this.EnableChanged != null)
                    {
                        this.EnableChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// 字体
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // The font goes to the text box and the tree, and LayoutControls runs again
                // because the text box height follows its font.
                base.Font = value;
                m_TextBox.Font = value;
                m_TreeView.Font = value;
                LayoutControls();
            }
        }
        /// <summary>
        /// 文本
        /// </summary>
        public override string Text
        {
            get
            {
                return m_TextBox.Text;
            }
            set
            {
                // Assigning the same text is skipped, so the text box raises no change for it.
                if (Text != value)
                {
                    m_TextBox.Text = value;
                }
            }
        }
        /// <summary>
        /// 选中项
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                TreeNode node = null;
                if (m_TreeView != null)
                {
                    node = m_TreeView.SelectedNode;
                }
                return node;
            }
            set
            {
                if (m_TreeView != null)
                {
                    // Setting a node also copies its text into the box. Null clears the selection
                    // but leaves the text.
                    m_TreeView.SelectedNode = value;
                    if (value != null)
                    {
                        Text = value.Text;
                    }
                }
            }
        }
        /// <summary>
        /// 最大下拉数
        /// </summary>
        public int MaxDropDownItems
        {
            get
            {
                return m_MaxDropDownItems;
            }
            set
            {
                if (m_MaxDropDownItems != value)
                {
                    m_MaxDropDownItems = value;
                    // This uses text box height times the count, not the font formula.
                    // ShowDropDown sizes from treeHeight, which this setter does not change.
                    m_TreeView.Height = m_TextBox.Height * value;
                }
            }
        }
        /// <summary>
        /// 表编号
        /// </summary>
        public long TableID
        {
            get
            {
                return table_id;
            }
        }
        /// <summary>
        /// 改变表编号
        /// </summary>
        /// <param name="id">编号</param>
        public void OnSelectedTableChanged(long id)
        {
            // Records the id and the current selection so the next ShowDropDown reselects it.
            table_id = id;
            m_SelectedNode = m_TreeView.SelectedNode;
        }
        /// <summary>
        /// 树重新初始化
        /// </summary>
        public void TreeViewInitialization()
        {
            // Collapses the expanded top-level nodes.
            foreach (TreeNode node in this.m_TreeView.Nodes)
            {
                if (node.IsExpanded)
                {
                    node.Collapse();
                }
            }
        }
    }
}
