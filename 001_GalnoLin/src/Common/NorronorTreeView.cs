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
