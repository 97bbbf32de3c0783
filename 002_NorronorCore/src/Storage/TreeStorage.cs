/*
 * Holds the industry and type trees loaded from the file repositories. Initialize returns early
 * once either tree is set, and only Initialize can set them, so the first load stays for the life
 * of the process.
 */
using Norronor.Core.Repository.FileRepository;
using Norronor.Core.UI.TreeView;

namespace Norronor.Core.Storage
{
	static class TreeStorage
	{
		private static readonly IndustryTreeRepository _industryTreeRepository = new IndustryTreeRepository();
		private static readonly TypeTreeRepository _typeTreeRepository = new TypeTreeRepository();

		internal static CategoryTreeNode IndustryTree { get; private set; }
		internal static CategoryTreeNode TypeTree { get; private set; }
	
		internal static void Initialize()
		{
		    if (IndustryTree != null || TypeTree != null) return;
		    IndustryTree = _industryTreeRepository.Get();
		    TypeTree = _typeTreeRepository.Get();
		}
	}
}
