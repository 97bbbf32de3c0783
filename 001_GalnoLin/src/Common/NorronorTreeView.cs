using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalnoLin.UI.DataSearch;

namespace GalnoLin.Common
{
    /// <summary>
    /// The data trees: industry, type and favourites. A table's node carries a TreeItemTag.
    /// </summary>
    public class NorronorTreeView : TreeView, ITableTree
    {
        /// <summary>
        /// The ids of one table in the trees.
        /// </summary>
        public class TreeItemTag
        {
            public long meta_id;
            public long cyl_id;
            public long qa_id;
            public long dt_id;
            public long updateRate;
        }

        public enum TreeItemTagType
        {
            Cyl_id,
            Meta_id
        }

        public delegate void OnItemChanged(TreeItemTag tag);

        public delegate void OnSaveNode(NorronorTreeView tree);

        /// <summary>
        /// Raised when a table the user may view is clicked.
        /// </summary>
        public OnItemChanged ITEMCHANGED { get; set; }

        /// <summary>
        /// Raised when a table the user may only see the headers of is clicked.
        /// </summary>
        public OnItemChanged onItemHeaderChanged { get; set; }

        /// <summary>
        /// Raised when a node is right-clicked; the node is selected first.
        /// </summary>
        public OnSaveNode RightClick { get; set; }

        /// <summary>
        /// The main (industry) tree: one flag per industry node, "1" viewable, "0" headers only,
        /// in the order of the tree with the county group's children in its place.
        /// </summary>
        public string Privilege { get; set; }

        /// <summary>
        /// Whether this is the industry tree; the other trees ask it whether a table is valid.
        /// </summary>
        public bool bMainTree { get; set; }

        /// <summary>
        /// Whether the user may view the table: its industry's flag in the main tree's Privilege.
        /// </summary>
        public bool IsTableValid(long id)
        {
            NorronorTreeView main = bMainTree ? this : Program.GalnoLinlicationContext.GetInstance().TREEVIEW;
            List<TreeNode> industries = new List<TreeNode>();
            foreach (TreeNode node in main.Nodes)
            {
                if (node.Tag is long)
                    industries.Add(node);
                else
                    industries.AddRange(node.Nodes.Cast<TreeNode>());
            }
            foreach (TreeNode leaf in main.SearchTables(id))
            {
                TreeNode node = leaf;
                while (node != null && !(node.Tag is long))
                    node = node.Parent;
                int index = industries.IndexOf(node);
                if (index >= 0 && main.Privilege != null && index < main.Privilege.Length && main.Privilege[index] == '1')
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A table, or a branch whose tables are all valid.
        /// </summary>
        public bool IsValidTableOperator(TreeNode node)
        {
            if (node == null)
                return false;
            if (node.Tag is TreeItemTag)
                return IsTableValid(((TreeItemTag)node.Tag).meta_id);
            return node.Nodes.Count > 0 && node.Nodes.Cast<TreeNode>().All(IsValidTableOperator);
        }

        /// <summary>
        /// Every node that matches, depth first.
        /// </summary>
        public List<TreeNode> SearchNodes(Predicate<TreeNode> match)
        {
            List<TreeNode> result = new List<TreeNode>();
            Stack<TreeNode> stack = new Stack<TreeNode>(Nodes.Cast<TreeNode>().Reverse());
            while (stack.Count > 0)
            {
                TreeNode node = stack.Pop();
                if (match(node))
                    result.Add(node);
                foreach (TreeNode child in node.Nodes.Cast<TreeNode>().Reverse())
                    stack.Push(child);
            }
            return result;
        }

        /// <summary>
        /// The nodes of the table with this meta_id.
        /// </summary>
        public List<TreeNode> SearchTables(long id)
        {
            return SearchNodes(x => x.Tag is TreeItemTag && ((TreeItemTag)x.Tag).meta_id == id);
        }

        /// <summary>
        /// Adds the path items[0] -> … -> items[n-1] and gives the new leaf; null when the leaf is
        /// there already.
        /// </summary>
        public TreeNode InsertNodeItem(string[] items)
        {
            TreeNodeCollection nodes = Nodes;
            for (int i = 0; i < items.Length - 1; i++)
            {
                TreeNode parent = nodes.Cast<TreeNode>().FirstOrDefault(x => x.Text == items[i]) ?? nodes.Add(items[i]);
                nodes = parent.Nodes;
            }
            if (nodes.Cast<TreeNode>().Any(x => x.Text == items[items.Length - 1]))
                return null;
            return nodes.Add(items[items.Length - 1]);
        }

        /// <summary>
        /// The table has been seen: its update count is cleared.
        /// </summary>
        public void UpdateTreeNodeupdateRate(long id)
        {
            foreach (TreeNode node in SearchTables(id))
                ((TreeItemTag)node.Tag).updateRate = 0;
            Invalidate();
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            SelectedNode = e.Node;
            TreeItemTag tag = e.Node.Tag as TreeItemTag;
            if (e.Button == MouseButtons.Right)
            {
                if (RightClick != null)
                    RightClick(this);
            }
            else if (tag != null)
            {
                OnItemChanged handler = IsTableValid(tag.meta_id) ? ITEMCHANGED : onItemHeaderChanged;
                if (handler != null)
                    handler(tag);
            }
        }

        /// <summary>
        /// Mono keeps the nodes' measured widths when the tree takes another font (the industry
        /// tree takes its page's font when it is moved in), which cuts their text: they are
        /// measured again.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            foreach (TreeNode node in SearchNodes(x => true))
            {
                node.NodeFont = Font;
                node.NodeFont = null;
            }
        }

        /// <summary>
        /// The node's text, and its update count in red when it has one.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            TreeItemTag tag = e.Node.Tag as TreeItemTag;
            e.DrawDefault = true;
            if (DrawMode == TreeViewDrawMode.OwnerDrawAll && (e.State & TreeNodeStates.Selected) != 0 && !e.Bounds.IsEmpty)
            {
                // The default drawing leaves the selected node's text without its highlight here.
                e.DrawDefault = false;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Node.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, Font, e.Node.Bounds.Location, SystemColors.HighlightText);
            }
            if (DrawMode == TreeViewDrawMode.OwnerDrawAll && e.Node.Nodes.Count > 0 && !e.Bounds.IsEmpty)
            {
                // The expand mark, which the default drawing leaves out here.
                Rectangle box = new Rectangle(e.Node.Bounds.X - 13, e.Node.Bounds.Y + e.Node.Bounds.Height / 2 - 4, 8, 8);
                e.Graphics.DrawRectangle(Pens.Gray, box);
                e.Graphics.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
                if (!e.Node.IsExpanded)
                    e.Graphics.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
            }
            if (tag != null && tag.updateRate > 0 && !e.Bounds.IsEmpty)
            {
                Point at = new Point(e.Node.Bounds.Right + 2, e.Node.Bounds.Y);
                TextRenderer.DrawText(e.Graphics, "(" + tag.updateRate + ")", Font, at, Color.Red);
            }
        }

        /// <summary>
        /// The path of the line inserted last, which a blank part repeats.
        /// </summary>
        private string[] lastPath = new string[0];

        /// <summary>
        /// Adds one line of a tree file, "a->b->table[ID=1][CYL_ID=2][QA=1]". A blank part stands
        /// for the same part of the line before.
        /// </summary>
        public void InsertNodeItem(string line)
        {
            string[] path = Regex.Split(line, "->");
            TreeNodeCollection nodes = Nodes;
            for (int i = 0; i < path.Length - 1; i++)
            {
                if (string.IsNullOrWhiteSpace(path[i]) && i < lastPath.Length)
                {
                    path[i] = lastPath[i];
                }
                TreeNode parent = nodes.Cast<TreeNode>().LastOrDefault(x => x.Text == path[i]) ?? nodes.Add(path[i]);
                nodes = parent.Nodes;
            }
            string leaf = path[path.Length - 1];
            TreeItemTag tag = new TreeItemTag();
            foreach (Match match in Regex.Matches(leaf, @"\[(\w+)=(\d+)\]"))
            {
                long value = long.Parse(match.Groups[2].Value);
                switch (match.Groups[1].Value)
                {
                    case "ID": tag.meta_id = value; break;
                    case "CYL_ID": tag.cyl_id = tag.dt_id = value; break;
                    case "QA": tag.qa_id = value; break;
                }
            }
            nodes.Add(new TreeNode(Regex.Replace(leaf, @"\[.*", "")) { Tag = tag });
            lastPath = path;
        }
    }
}
