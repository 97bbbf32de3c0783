/*
 * Checks QueryHelper.Query over in-memory day tables. It covers the time, column and sort filters,
 * monthly and quarterly grouping by average and middle, and splitting one column into one column
 * per split year. It also checks the grouping context menus of LocalDataService. DayTable builds
 * tables from flat triples, and Filters builds a storage with a time range, kept columns and a
 * descending time sort, to which each test adds its grouping or split filter.
 */
using System;
using System.Data;
using System.Linq;
using Norronor.Core.Entity;
using Norronor.Core.Query;
using Norronor.Core.Query.Calculate;
using Norronor.Core.Query.Filter;
using Norronor.Core.Query.Group;
using Norronor.Core.Service;
using Norronor.Core.UI.ContextMenu;
using Xunit;

namespace Tests
{
    public class QueryTests
    {
        /// <summary>A day table as LocalDataService.GetTable gives it: id, 时间, data columns.</summary>
        internal static DataTable DayTable(params object[] timeAndValues)
        {
            var dt = new DataTable();
            dt.Columns.Add("id", typeof(long));
            dt.Columns.Add("时间", typeof(DateTime));
            dt.Columns.Add("价格", typeof(double));
            dt.Columns.Add("产量", typeof(double));
            // Values are taken three at a time (time string, 价格, 产量) and ids count from 1, so six
            // values give rows 1 and 2.
            for (int i = 0; i < timeAndValues.Length; i += 3)
                dt.Rows.Add(i / 3 + 1, DateTime.Parse((string)timeAndValues[i]), timeAndValues[i + 1], timeAndValues[i + 2]);
            return dt;
        }

        static FilterStorage Filters(DateTime start, DateTime end, params string[] columns)
        {
            return new FilterStorage
            {
                TimeFilter = new TimeFilter(start, end),
                ColumnFilter = new ColumnFilter(columns.ToList()),
                SortFilter = new SortFilter("时间", "DESC")
            };
        }

        [Fact]
        public void TimeColumnAndSortFiltersKeepTheRangeTheColumnsAndTheOrder()
        {
            var src = DayTable("2015-01-01", 1d, 10d, "2015-01-02", 2d, 20d, "2015-01-03", 3d, 30d, "2015-01-04", 4d, 40d);
            // Both ends of the range are kept: the rows of the 2nd and 3rd remain, newest first,
            // hence 30 then 20.
            var ret = QueryHelper.Query(src, Filters(new DateTime(2015, 1, 2), new DateTime(2015, 1, 3), "时间", "产量"));
            Assert.Equal(new[] { "时间", "产量" }, ret.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { 30d, 20d }, ret.AsEnumerable().Select(r => (double)r["产量"]));
        }

        [Fact]
        public void GroupCalculateAveragesEachMonthSkippingEmptyAndZeroCells()
        {
            var src = DayTable("2015-01-05", 2d, 0d, "2015-01-20", 4d, DBNull.Value, "2015-02-03", 9d, 5d);
            var storage = Filters(new DateTime(2015, 1, 1), new DateTime(2015, 12, 31), "时间", "价格", "产量");
            storage.GroupCalculateFilter = new GroupCalculateFilter(GroupType.Month, CalculateType.Average);
            var ret = QueryHelper.Query(src, storage);
            Assert.Equal(2, ret.Rows.Count);
            Assert.Equal(new DateTime(2015, 2, 1), ret.Rows[0]["时间"]);
            Assert.Equal(new DateTime(2015, 1, 1), ret.Rows[1]["时间"]);
            // January's 价格 is (2 + 4) / 2 = 3; February comes first because of the descending
            // sort.
            Assert.Equal(3d, ret.Rows[1]["价格"]);
            // A month with no valid value gets 0.
            Assert.Equal(0d, ret.Rows[1]["产量"]);
        }

        [Fact]
        public void QuartersStartInDecemberAndMiddleTakesTheLowerMiddle()
        {
            var src = DayTable("2015-01-10", 1d, 1d, "2015-02-10", 2d, 1d, "2014-12-10", 3d, 1d, "2014-12-20", 4d, 1d, "2015-03-01", 7d, 1d);
            var storage = Filters(new DateTime(2014, 1, 1), new DateTime(2015, 12, 31), "时间", "价格");
            storage.GroupCalculateFilter = new GroupCalculateFilter(GroupType.Quarter, CalculateType.Middle);
            var ret = QueryHelper.Query(src, storage);
            // December 2014 to February 2015 form one quarter dated 2014-12-01, and 2015-03-01
            // starts the next.
            Assert.Equal(new[] { new DateTime(2015, 3, 1), new DateTime(2014, 12, 1) }, ret.AsEnumerable().Select(r => (DateTime)r["时间"]));
            // The winter quarter holds 1, 2, 3, 4, so its lower middle is 2, while March alone
            // gives 7.
            Assert.Equal(new[] { 7d, 2d }, ret.AsEnumerable().Select(r => (double)r["价格"]));
        }

        [Fact]
        public void DataSplitPutsEachSplitYearInItsOwnColumn()
        {
            var src = DayTable("2014-06-30", 1d, 0d, "2014-07-01", 2d, 0d, "2015-06-30", 3d, 0d, "2015-07-01", 4d, 0d);
            // Split rows carry the stand-in years 2004 and 2008.
            var storage = Filters(DateTime.MinValue, DateTime.MaxValue, "时间", "价格2013/2014", "价格2014/2015", "价格2015/2016");
            // Splits 价格 at 07-01 over 2014 and 2015. Dates before the split day belong to the
            // earlier season: 2014-06-30 goes to 2013/2014, 2014-07-01 and 2015-06-30 to
            // 2014/2015, and 2015-07-01 to 2015/2016.
            storage.DataSpiltFilter = new DataSpiltFilter("价格", new DateTime(2014, 1, 1), new DateTime(2015, 12, 31), "0701");
            var ret = QueryHelper.Query(src, storage);
            // Days before the split day come first: 06-30, then 07-01.
            Assert.Equal(2, ret.Rows.Count);
            Assert.Equal(new object[] { 1d, 3d, DBNull.Value }, ret.Rows[0].ItemArray.Skip(1));
            Assert.Equal(new object[] { DBNull.Value, 2d, 4d }, ret.Rows[1].ItemArray.Skip(1));
        }

        [Fact]
        public void ContextMenusOfferOnlyGroupingsCoarserThanTheTable()
        {
            var service = new LocalDataService();
            var month = service.GetContextMenus(TimeType.Month);
            var day = service.GetContextMenus(TimeType.Day);
            // A month table offers seven top-level items, each with quarter and year groupings;
            // each day-table item has four.
            Assert.Equal(7, month.Children.Count());
            Assert.All(month.Children, c => Assert.Equal(new[] { GroupType.Quarter, GroupType.Year }, c.Children.Cast<GroupMenu>().Select(g => g.GroupType).ToArray()));
            Assert.All(day.Children, c => Assert.Equal(4, c.Children.Count()));
            Assert.Equal(" ( 季度平均值 )", month.Children.First().Children.First().GetTableNameSuffix());

            string executed = null;
            month.OnExecute += (s, e) => executed = ((MenuBase)s).Name;
            // The last grouping of the first item is the year, whose name 年 reaches the OnExecute
            // handler.
            month.Children.First().Children.Last().Execute();
            Assert.Equal("年", executed);
            // After one of its groupings runs, the first item reports itself current.
            Assert.True(month.Children.First().IsCurrunt);
            // Only a quarter table can be split.
            Assert.IsType<SpliteMenu>(service.GetContextMenus(TimeType.Quarter).Children.Last());
        }
    }
}
