/*
 * Generic tree base in which T is the concrete node type, so parent and child links are typed
 * without casts. Parent and root flag are fixed at construction, and children are only ever
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norronor.Core.UI
{
    public abstract class TreeNode<T> where T : TreeNode<T>
    {
        readonly T _parent;
        readonly List<T> _children = new List<T>();
        readonly bool _isRoot;
        string _name;

        protected TreeNode(T parent, bool isRoot, string name)
        {
            this._parent = parent;
            this._isRoot = isRoot;
            this._name = name;
        }

        /// <summary>
        /// Walks parents until it reaches a node built with isRoot true; a chain that hits a null
        /// parent before that throws NullReferenceException.
        /// </summary>
        protected T root
        {
            get
            {
                T result = this as T;
                while (!result._isRoot)
                    result = result._parent;
                return result;
            }
        }

        public string Name
        {
            get { return _name; }
        }

        public bool IsLeaf
        {
            get { return this._children.Count() == 0; }
        }

        /// <summary>
        /// Only appends; the child's Parent comes from its own constructor, so callers must pass
        /// this same node there. Duplicates are kept.
        /// </summary>
        public void Add(T node)
        {
            this._children.Add(node);
        }

        public bool IsRoot
        {
            get
            {
                return this._isRoot;
            }
        }

        public T Parent
        {
            get
            {
                return this._parent;
            }
        }

        public IEnumerable<T> Children
        {
            get
            {
                return this._children;
            }
        }

        /// <summary>
        /// Depth-first in child order: for a root with children A (a leaf) and B (with children C
        /// and D), the result is A, C, D. A leaf returns itself.
        /// </summary>
        public IEnumerable<T> Leaves
        {
            get
            {
                List<T> ret = new List<T>();
                _getAllLeaves(this as T, ret);
                return ret;
            }
        }

        void _getAllLeaves(T node, List<T> leaves)
        {
            if (node._children.Count == 0)
            {
                leaves.Add(node);
            }
            else
            {
                foreach (T child in node._children)
                {
                    _getAllLeaves(child, leaves);
                }
            }
        }
    }
}
