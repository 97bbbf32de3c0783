/*
 * Groups a table's rows into three-month periods by the DateTime in each row's "时间" column. Each
 * group is keyed by its period's first day, and the periods start in December, March, June and
 * September.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Query.Group
{
    class QuarterGroup : IGroup
    {
        public IEnumerable<IGrouping<DateTime, DataRow>> Group(DataTable ret)
        {
            return from x in ret.AsEnumerable()
                   group x by _firstDayOfQuarter((DateTime)x["时间"]) into g
                   select g;
        }


        /// <summary>
        /// January and February belong to the December period of the year before. So 2010-12-05 and
        /// 2011-02-20 both key to 2010-12-01, and 2011-04-30 keys to 2011-03-01.
        /// </summary>
        private DateTime _firstDayOfQuarter(DateTime dateTime)
        {
            int newyear = dateTime.Year;
            int month = 0;
            if (dateTime.Month == 12)
                month = 12;
            if (dateTime.Month == 1 || dateTime.Month == 2 )
            {
                month = 12;
                newyear -= 1;
            }
            if (dateTime.Month == 3 || dateTime.Month == 4 || dateTime.Month == 5)
                month = 3;
            if (dateTime.Month == 6 || dateTime.Month == 7 || dateTime.Month == 8)
                month = 6;
            if (dateTime.Month == 9 || dateTime.Month == 10 || dateTime.Month == 11)
                month = 9;
            return new DateTime(newyear, month, 1);
        }
    }
}
