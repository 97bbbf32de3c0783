/*
 * The category tree that carries user rights and bookmarks. The root's code strings decide
 * visibility and permission for the root's direct children, and every node below inherits those
 * values. Bookmarks live on leaves and are loaded from the server's nested Bookmark structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norronor.Core.Entity.Transfer;

namespace Norronor.Core.UI.TreeView
{
    public class OriginCategoryTreeNode : CategoryTreeNode
    {
        string _permissionCode;
        string _visibleCode;
        bool? _visibleCache;
        bool? _hasPermissionCache;
        bool _bookmarked;

        /// <summary>
        /// Both code strings are stored on the root and must be set before any Visible or
        /// HasPermission read.
        /// </summary>
        public string VisibleCode
        {
            get { return (root as OriginCategoryTreeNode)._visibleCode; }
            set { (root as OriginCategoryTreeNode)._visibleCode = value; }
        }
        public string PermissionCode
        {
            get { return (root as OriginCategoryTreeNode)._permissionCode; }
            set { (root as OriginCategoryTreeNode)._permissionCode = value; }
        }

        internal OriginCategoryTreeNode()
            : base(null, true, null)
        { }
        internal OriginCategoryTreeNode(CategoryTreeNode parent, string name)
            : base(parent, false, name)
        { }

        public override bool Visible
        {
            get
            {
                // Top-level nodes consult the code string, while deeper nodes take their parent's
                // value. Reading this on the root itself throws, since its Parent is null. The
                // value is cached, so changing the code later has no effect on nodes already read.
                if (!_visibleCache.HasValue)
                    _visibleCache = this.Parent.IsRoot ? getVisible() : this.Parent.Visible;
                return _visibleCache.Value;
            }
        }

        public override bool HasPermission
        {
            get
            {
                if (!_hasPermissionCache.HasValue)
                    _hasPermissionCache = this.Parent.IsRoot ? getPermission() : this.Parent.HasPermission;
                return _hasPermissionCache.Value;
            }
        }

        public override bool Bookmarked
        {
            get
            {
                // A branch counts as bookmarked when any leaf below it is.
                if (IsLeaf)
                {
                    return _bookmarked;
                }
                else
                    return this.Children.Select(x => x.Bookmarked).Contains(true);
            }
            set
            {
                if (IsLeaf)
                    _bookmarked = value;
                else
                {
                    // Setting a branch sets every leaf below it.
                    foreach (var child in this.Children)
                        child.Bookmarked = value;
                }
            }
        }

        bool getVisible()
        {
            // The node's position among the root's children selects a character: with VisibleCode
            // "101", children 0 and 2 are visible and child 1 is not, while child 3 falls past the
            // end and is hidden.
            int index = root.Children.ToList().IndexOf(this);
            bool result = false;
            if (index < VisibleCode.Length)
            {
                result = VisibleCode[index] == '1';
            }
            return result;
        }

        bool getPermission()
        {
            int index = root.Children.ToList().IndexOf(this);
            bool result = false;
            if (index < PermissionCode.Length)
            {
                result = PermissionCode[index] == '1';
            }
            return result;
        }

        /// <summary>
        /// Each top-level bookmark item starts a path with its own name; the nested level names are
        /// then added to it.
        /// </summary>
        public void InitBookmarks(Bookmark bookmark)
        {
            if (bookmark.Items == null)
                return;
            foreach (Level item in bookmark.Items)
            {
                _initBookmarks(item, new List<string> { item.item });
            }
        }
        void _initBookmarks(Level item, List<string> path)
        {
            // A null Level1 marks the deepest level, whose Item list holds the bookmarked ids. Ids
            // that do not parse as long, or that RetrieveLeafNode does not find under the current
            // path, are skipped.
            if (item.Level1 == null)
            {
                foreach (LevelItem x in item.Item)
                {
                    long id;
                    if (long.TryParse(x.id, out id))
                    {
                        var node = RetrieveLeafNode(id, path);
                        if (node != null)
                        {
                            node.Bookmarked = true;
                        }
                    }
                }
            }
            else
            {
                foreach (var subitem in item.Level1)
                {
                    // The name is pushed before recursing and removed afterwards, so each sibling
                    // sees the path of its own depth.
                    path.Add(subitem.item);
                    _initBookmarks(subitem, path);
                    path.Remove(subitem.item);
                }
            }
        }

    }
}
