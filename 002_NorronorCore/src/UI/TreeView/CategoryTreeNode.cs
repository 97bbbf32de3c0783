/*
 * Base class for industry and type tree nodes. It adds a long-valued tag map, in which leaves
 * carry "ID", plus visibility, permission and bookmark flags, and lookups that start from the
 * root. getPath builds a hyphen-joined path from a node's ancestors, and the leaf searches run
 * depth first and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norronor.Core.UI.TreeView {
	public abstract class CategoryTreeNode : TreeNode<CategoryTreeNode> {
		private readonly Dictionary<string, long> _tags = new Dictionary<string, long>();
		public virtual Dictionary<string, long> Tags { get { return _tags; } }
			
		public abstract bool Visible { get; }
		public abstract bool HasPermission { get; }
		public abstract bool Bookmarked { get; set; }

		protected CategoryTreeNode(CategoryTreeNode parent, bool isRoot, string name)
			: base(parent, isRoot, name) { }

		/// <summary>
		/// Walks up at most level ancestors, stopping below the root, and joins their names from
		/// the top down without the node's own name. For example, with leaf L under root-A-B-C,
		/// getPath(2) gives "B-C" and getPath(5) gives "A-B-C". Empty names are dropped.
		/// </summary>
		public virtual string getPath(int level)
		{
			CategoryTreeNode treenode = this;
			string path = string.Empty;
			for (int i =0;i<level;i++)
			{
				if (treenode.Parent.IsRoot)
				{
					break;
				}
				treenode = treenode.Parent;
				path += treenode.Name + "-";
			}
			string[] array = path.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
			string[] array2 = array.Reverse<string>().ToArray<string>();
			return string.Join("-",array2);
		}


		/// <summary>
		/// Descends from the root, not from this node. A name with no matching child leaves head in
		/// place, so the ID search then starts from the deepest node matched.
		/// </summary>
		public CategoryTreeNode RetrieveLeafNode(long id,List<string> path)
		{
			var head = root;
			foreach (string name in path) {
				foreach (var child in head.Children) {
					if (child.Name == name) {
						head = child;
						break;
					}
				}
			}
			return _retrieveLeafNodeByID(head, id);
		}

		public CategoryTreeNode RetrieveLeafNode(long id)
		{
			return _retrieveLeafNodeByID(root, id);
		}

		private CategoryTreeNode _retrieveLeafNodeByID(CategoryTreeNode node, long id) {
			// A leaf without an "ID" tag makes this lookup throw KeyNotFoundException.
			if (node.IsLeaf && node.Tags["ID"] == id) {
				return node;
			}
			else {
				foreach (var cNode in node.Children) {
					var lastNode = _retrieveLeafNodeByID(cNode, id);
					if (lastNode != null)
						return lastNode;
				}
				return null;
			}
		}

		public void PermissionPerformance() {
			_permissionPerformance(root);
		}

		private void _permissionPerformance(CategoryTreeNode node)
		{
			foreach (var cNode in node.Children) {
				bool hasPermssion = cNode.HasPermission;
				bool visible = cNode.Visible;
				_permissionPerformance(cNode);
			}
		}
	}
}
