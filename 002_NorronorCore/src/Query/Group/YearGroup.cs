/*
 * Groups a table's rows by January 1 of the year in their "时间" DateTime. For example, 2010-03-17
 * and 2010-11-02 share the key 2010-01-01.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Query.Group
{
    class YearGroup : IGroup
    {
        public IEnumerable<IGrouping<DateTime, DataRow>> Group(DataTable ret)
        {
            return from x in ret.AsEnumerable()
                   group x by _firstDayOfYear((DateTime)x["时间"]) into g
                   select g;
        }

        private DateTime _firstDayOfYear(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 1, 1);
        }
    }
}
