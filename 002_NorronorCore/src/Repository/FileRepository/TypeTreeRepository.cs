/*
 * File-backed type tree. It reads the file named by the TypeTreeName setting in the tmp folder and
 * builds ForkCategoryTreeNode nodes at every level, including the root and the leaves.
 */
using Norronor.Core.UI.TreeView;
using Norronor.Core.Configration;

namespace Norronor.Core.Repository.FileRepository
{
    class TypeTreeRepository : TreeRepository
    {
        protected override string FileName
        {
            get
            {
                return TreeFileConfig.Default["TypeTreeName"].ToString();
            }
        }
        protected override CategoryTreeNode CreateNode(CategoryTreeNode CurruntContainer, string name)
        {
            return new ForkCategoryTreeNode(CurruntContainer, name);
        }
        protected override CategoryTreeNode CreateRootNode()
        {
            return new ForkCategoryTreeNode();
        }
    }
}
