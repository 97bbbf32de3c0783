/*
 * Adds a tree-wide current node: Execute records this node on the root, and Currunt on any node of
 * the same tree reads that shared value.
 */
namespace Norronor.Core.UI
{
    public abstract class ExecutableTreeNode<T> : TreeNode<T>, ICommand where T : ExecutableTreeNode<T>
    {
        T _currunt;

        public ExecutableTreeNode(T parent, bool isRoot, string name)
            : base(parent, isRoot, name)
        {
        }

        public T Currunt
        {
            get
            {
                return this.root._currunt;
            }
        }

        public virtual void Execute()
        {
            this.root._currunt = this as T; 
        }
    }
}
