/*
 * Groups a table's rows by the first day of the month of their "时间" DateTime. For example,
 * 2010-03-17 and 2010-03-30 both key to 2010-03-01.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Query.Group
{
    class MonthGroup : IGroup
    {
        public IEnumerable<IGrouping<DateTime, DataRow>> Group(DataTable ret)
        {
            return from x in ret.AsEnumerable()
                   group x by _firstDayOfMonth((DateTime)x["时间"]) into g
                   select g;
        }
        DateTime _firstDayOfMonth(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }
    }
}
