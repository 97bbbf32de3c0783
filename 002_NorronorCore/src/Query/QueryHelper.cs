/*
 * Runs a table through the FilterStorage filters in a fixed order. The data-split and
 * group-calculation filters run only when set. The time, column and sort filters then run and must
 * be set.
 */
using System.Data;
using Norronor.Core.Query;

namespace Norronor.Core.Query
{
	public class QueryHelper
	{
		public static DataTable Query(DataTable src, FilterStorage filterStorage)
		{
			DataTable ret = src;
			if (filterStorage.DataSpiltFilter != null) {
				ret = filterStorage.DataSpiltFilter.Filter(ret);
			}
			if (filterStorage.GroupCalculateFilter != null) {
				ret = filterStorage.GroupCalculateFilter.Filter(ret);
			}
		    ret = filterStorage.TimeFilter.Filter(ret);
			ret = filterStorage.ColumnFilter.Filter(ret);
			ret = filterStorage.SortFilter.Filter(ret);
			return ret;
		}
	}
}
