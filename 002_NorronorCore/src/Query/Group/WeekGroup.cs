/*
 * Groups a table's rows by a week-start date computed from each row's "时间" DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Query.Group
{
    public class WeekGroup : IGroup
    {
        public IEnumerable<IGrouping<DateTime, DataRow>> Group(DataTable ret)
        {
            return from x in ret.AsEnumerable()
                   group x by _firstDayOfWeek((DateTime)x["时间"]) into g
                   select g;
        }

        private DateTime _firstDayOfWeek(DateTime dateTime)
        {
            // DayOfWeek counts Sunday as 0, so Wednesday (3) gives -2. For example, 2010-03-17
            // keys to Monday 2010-03-15, with the time of day kept.
            int day = 1 - (int)(dateTime.DayOfWeek);
            return dateTime.AddDays(day);
        }
    }
}
