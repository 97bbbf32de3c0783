/*
 * File-backed industry tree. It reads the file named by the TreeName setting in the tmp folder and
 * uses OriginCategoryTreeNode for the root and every node below it, including leaves.
 */
using Norronor.Core.UI.TreeView;
using Norronor.Core.Configration;

namespace Norronor.Core.Repository.FileRepository
{
    class IndustryTreeRepository : TreeRepository
    {
        protected override string FileName
        {
            get
            {
                return TreeFileConfig.Default["TreeName"].ToString();
            }
        }
        protected override CategoryTreeNode CreateNode(CategoryTreeNode CurruntContainer, string name)
        {
            return new OriginCategoryTreeNode(CurruntContainer, name);
        }
        protected override CategoryTreeNode CreateRootNode()
        {
            return new OriginCategoryTreeNode();
        }
    }
}
