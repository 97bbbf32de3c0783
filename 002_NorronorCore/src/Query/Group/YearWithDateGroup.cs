using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Query.Group
{
    /// <summary>
    /// Groups rows into years that begin on a given month and day.
    /// </summary>
    class YearWithDateGroup : IGroup
    {
        readonly DateTime _date;

        public YearWithDateGroup(int month, int day)
        {
            // 2004 is a leap year, so Feb 29 is accepted as a start day.
            this._date = new DateTime(2004, month, day);
        }

        public IEnumerable<IGrouping<DateTime, DataRow>> Group(DataTable ret)
        {
            return from x in ret.AsEnumerable()
                   group x by _startOfSplitYear((DateTime)x["时间"]) into g
                   select g;
        }

        DateTime _startOfSplitYear(DateTime dateTime)
        {
            // Dates on or after the start day fall in this year's group. With start Apr 1,
            // 2010-03-31 keys to 2009-04-01. With a Feb 29 start, a non-leap result year keys to Feb 28.
            if (_date.Month < dateTime.Month || (_date.Month == dateTime.Month && !(_date.Day > dateTime.Day)))
                return new DateTime(dateTime.Year, _date.Month, Math.Min(_date.Day, DateTime.DaysInMonth(dateTime.Year, _date.Month)));
            else
                return new DateTime(dateTime.Year - 1, _date.Month, Math.Min(_date.Day, DateTime.DaysInMonth(dateTime.Year - 1, _date.Month)));
        }
    }
}
