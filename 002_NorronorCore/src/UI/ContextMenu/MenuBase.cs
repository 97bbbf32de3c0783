/*
 * Base class for context-menu nodes. Handlers added to OnExecute on any node are stored on the
 * node held in root, so a single handler hears executions anywhere in the tree. Execute runs the
 * base tree-node behaviour first and then raises that root-level event with the executed node as
 * sender. IsCurrunt is true when this node, or one of its direct children, is Currunt.
 */
using System;
using System.Linq;

using Norronor.Core.Query.Calculate;

namespace Norronor.Core.UI.ContextMenu
{
    public abstract class MenuBase : ExecutableTreeNode<MenuBase>
    {
        private EventHandler _onExecute;
        public abstract bool IsDataPickEnabled();
        public abstract string GetTableNameSuffix();
        public event EventHandler OnExecute
        {
            add
            {
                root._onExecute += value;
            }
            remove
            {
                root._onExecute -= value;
            }
        }
        protected MenuBase(MenuBase parent, bool isRoot, string name) : base(parent, isRoot, name)
        {
           
        }

        public bool IsCurrunt
        {
            get
            {
                return Children.Contains(Currunt) || Currunt == this;
            }
        }

        override public void Execute()
        { 
            base.Execute();
            if (root._onExecute != null)
            {
                root._onExecute(this, new EventArgs());
            }
        }

        public virtual bool IsEnabled
        {
            get;
            set;
        }
    }
}
