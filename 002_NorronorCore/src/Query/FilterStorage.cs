/*
 * Holds the filters QueryHelper.Query applies. TimeFilter, ColumnFilter and SortFilter must be
 * set, because Query calls them without null checks.
 */
using Norronor.Core.Query.Filter;

namespace Norronor.Core.Query
{
	public class FilterStorage
	{
		public TimeFilter TimeFilter { get; set; }
		public DataSpiltFilter DataSpiltFilter { get; set; }
		public GroupCalculateFilter GroupCalculateFilter { get; set; }
		public SortFilter SortFilter { get; set; }
		public ColumnFilter ColumnFilter { get; set; }
	}
}
