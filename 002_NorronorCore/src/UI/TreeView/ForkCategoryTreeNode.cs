/*
 * A category tree built over an origin tree: leaves find their counterpart in the origin by their
 * ID tag and borrow its visibility and permission, and branches aggregate their children. The
 * origin tree is stored on the root and must be set before those properties are read.
 */
using System;
using System.Linq;

namespace Norronor.Core.UI.TreeView
{
    public class ForkCategoryTreeNode : CategoryTreeNode
    {
        CategoryTreeNode _originCategoryTree;
        CategoryTreeNode _equivalentOriginNode;
        bool? _visibleCache;
        bool? _hasPermissionCache;

        public CategoryTreeNode OriginCategoryTree
        {
            get { return (root as ForkCategoryTreeNode)._originCategoryTree; }
            set { (root as ForkCategoryTreeNode)._originCategoryTree = value; }
        }

        internal ForkCategoryTreeNode()
            : base(null, true, null)
        { }
        internal ForkCategoryTreeNode(CategoryTreeNode parent, string name)
            : base(parent, false, name)
        { }

        public CategoryTreeNode EquivalentOriginNode
        {
            get
            {
                // Only a found node is cached; a missing match is looked up again on each read.
                if (_equivalentOriginNode == null)
                    _equivalentOriginNode = this.OriginCategoryTree.RetrieveLeafNode(this.Tags["ID"]);
                return _equivalentOriginNode;
            }
        }

        bool visible
        {
            get
            {
                if (this.IsLeaf)
                {
                    // A leaf with no origin counterpart stays visible, but in hasPermission below
                    // it lacks permission.
                    return this.EquivalentOriginNode == null || this.EquivalentOriginNode.Visible;
                }
                else
                {
                    // A branch is true when any of its children is.
                    return this.Children.Select(x => x.Visible).Contains(true);
                }
            }
        }

        bool hasPermission
        {
            get
            {
                if (this.IsLeaf)
                {
                    return this.EquivalentOriginNode != null && this.EquivalentOriginNode.HasPermission;
                }
                else
                {
                    return this.Children.Select(x => x.HasPermission).Contains(true);
                }
            }
        }


        public override bool Visible
        {
            get
            {
                // Computed once per node and cached, so later changes in the origin tree are not
                // seen.
                if (!_visibleCache.HasValue)
                    _visibleCache = visible;
                return _visibleCache.Value;
            }
        }

        public override bool HasPermission
        {
            get
            {
                if (!_hasPermissionCache.HasValue)
                    _hasPermissionCache = hasPermission;
                return _hasPermissionCache.Value;
            }
        }

        public override bool Bookmarked
        {
            get
            {
                // This tree does not support bookmarks: both accessors throw.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
