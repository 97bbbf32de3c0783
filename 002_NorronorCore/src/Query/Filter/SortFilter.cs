/*
 * Returns a copy of the table ordered by one column, using DataView sorting.
 */
using System.Data;
using Norronor.Core.Utils;

namespace Norronor.Core.Query.Filter
{
    public class SortFilter : FilterBase
    {
        public string SortColumnName
        {
            get;
            set;
        }
        public string SortDirection
        {
            get;
            set;
        }
        public SortFilter()
            : base()
        {
        }
        public SortFilter(string SortColumnName, string SortDirection)
            : this()
        {
            this.SortColumnName = SortColumnName;
            this.SortDirection = SortDirection;
        }
        public override DataTable Filter(DataTable src)
        {
            // The sort string is the column name followed by the direction, e.g. "时间 DESC". It is
            // set on src's own DefaultView, so the source keeps that view order afterwards.
            src.DefaultView.Sort = SortColumnName + " " + SortDirection;
            return src.DefaultView.ToTable();
        }
    }
}
