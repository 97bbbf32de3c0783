/*
 * Aggregates a table of date-keyed values into weekly, monthly, quarterly or yearly figures, and
 * can also lay out one value column year against year. GroupStatisticsOfDate copies the input and
 * sorts it by its first column, newest first. That column is read as yyyyMMdd text. For each value
 * column it then runs one period method, which walks the sorted rows in the shared table_temp
 * field and writes a row every time the period key changes. The figure for each period comes from
 * the virtual Calculation, which the subclasses below replace with average, sum, maximum, minimum,
 * middle value, mode or range. The period methods read table_temp, so they only work after
 * GroupStatisticsOfDate or GroupYearOnYearBasis has set it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Norronor.Core.Query.Group;

namespace GalnoLin.DataSearch
{
    /// <summary>
    /// 分组统计类
    /// </summary>
    public class GroupStatistics
    {
        /// <summary>
        /// Sorted copy of the current input, set by GroupStatisticsOfDate and GroupYearOnYearBasis
        /// and read row by row by every period method, so it is shared by all calls on one
        /// instance.
        /// </summary>
        protected DataTable table_temp;
        /// <summary>
        /// GroupStatisticsOfDate clears and returns this same instance, so the rows a caller got
        /// from one call are replaced by the next call on the same object.
        /// </summary>
        protected DataTable newtable = new DataTable();

        /// <summary>
        /// 分组统计
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable GroupStatisticsOfDate(DataTable dt, GroupType calculationType)
        {
            // Works on a copy so the caller's table and its row order stay as they are. The
            // descending sort puts all rows of one period next to each other, which every period
            // method needs because it closes a group as soon as the key changes. For yyyyMMdd
            // strings, text order equals date order.
            table_temp = dt.Copy();
            DataView dataView = table_temp.DefaultView;
            dataView.Sort = " " + table_temp.Columns[0].ColumnName + " Desc";
            table_temp = dataView.ToTable();

            newtable.Clear();
            // Column 0 is the date; each later column is aggregated on its own into table_single,
            // keyed by the period label.
            for (int i = 1; i < table_temp.Columns.Count; i++)
            {
                DataTable table_single = new DataTable();
                table_single.Columns.Add("时间", typeof(string));
                table_single.Columns.Add(table_temp.Columns[i].ColumnName, typeof(double));
                // The period label is the primary key, so newtable.Merge matches rows from
                // different value columns by label and places each column beside the others
                // instead of appending new rows.
                table_single.PrimaryKey = new DataColumn[] { table_single.Columns[0] };
                switch (calculationType)
                {
                    case GroupType.Week:
                        GroupCalculationOfWeek(table_single, i);
                        break;
                    case GroupType.Month:
                        GroupCalculationOfMonth(table_single, i);
                        break;
                    case GroupType.Quarter:
                        GroupCalculationOfQuarter(table_single, i);
                        break;
                    case GroupType.Year:
                        GroupCalculationOfYear(table_single, i);
                        break;
                    // An unknown type leaves table_single empty; merging it still adds its value
                    // column, with no rows.
                    default:
                        break;
                }
                newtable.Merge(table_single);
            }
            return newtable;
        }

        /// <summary>
        /// Aggregate for one period's collected values; this base version ignores them and returns
        /// NaN. The list can be empty when every cell of the period was empty or NaN.
        /// </summary>
        public virtual object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            return result;
        }

        /// <summary>
        /// A cell counts unless it is empty or NaN, as a float or a double.
        /// </summary>
        static bool HasValue(object cell)
        {
            // Equals compares type as well as value, so a boxed float NaN does not equal
            // double.NaN and needs its own check. Double's Equals treats NaN as equal to NaN,
            // which is why these comparisons work where == would not.
            return !cell.Equals(float.NaN) && !cell.Equals(double.NaN) && !cell.Equals(DBNull.Value);
        }

        /// <summary>
        /// 按周统计
        /// </summary>
        /// <param name="table_single"></param>
        /// <param name="column_id"></param>
        /// <returns></returns>
        public DataTable GroupCalculationOfWeek(DataTable table_single, int column_id)
        {
            //周日作为上一周的最后一天
            int count = 0;
            List<double> result_temp = new List<double>();
            // Seed date for the previous row; unless the data reaches back to its week, the first
            // row opens a new group while count is still 0, so nothing is written for it.
            DateTime dt_temp = new DateTime(1900, 1, 1);
            foreach (DataRow dr in table_temp.Rows)
            {
                // dr[0] is read as yyyyMMdd: characters 0-3 are the year, 4-5 the month, 6-7 the
                // day; a shorter or non-numeric value throws.
                DateTime dt_year = new DateTime(Convert.ToInt32(dr[0].ToString().Substring(0, 4)), Convert.ToInt32(dr[0].ToString().Substring(4, 2)), Convert.ToInt32(dr[0].ToString().Substring(6, 2)));

                // Both lines map a date to the Monday of its week, with Sunday as the week's last
                // day. DayOfWeek counts Sunday as 0, so Sunday moves back six days and other days
                // move back DayOfWeek minus one. Example: Sunday 2016-03-06 and Wednesday
                // 2016-03-02 both give 2016-02-29, so they fall in one group.
                DateTime ts_1 = dt_year.DayOfWeek == DayOfWeek.Sunday ? dt_year.AddDays(1 - 7).Date : dt_year.AddDays(1 - Convert.ToInt32(dt_year.DayOfWeek)).Date;
                DateTime ts_2 = dt_temp.DayOfWeek == DayOfWeek.Sunday ? dt_temp.AddDays(1 - 7).Date : dt_temp.AddDays(1 - Convert.ToInt32(dt_temp.DayOfWeek)).Date;
                if (ts_1 == ts_2)
                {
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    // count includes rows whose cell was empty, so a period with only empty cells
                    // is still written, with whatever Calculation returns for an empty list.
                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        DataRow newdr = table_single.NewRow();
                        // The week just ended is labelled with its Monday as yyyyMMdd, taken from
                        // dt_temp, the previous row, before dt_temp moves on.
                        newdr[0] = dt_temp.DayOfWeek == DayOfWeek.Sunday ? dt_temp.AddDays(1 - 7).ToString("yyyyMMdd") : dt_temp.AddDays(1 - Convert.ToInt32(dt_temp.DayOfWeek)).ToString("yyyyMMdd");
                        newdr[1] = Calculation(result_temp);
                        table_single.Rows.Add(newdr);
                    }

                    // The current row opens the new group, so its value and a count of 1 are taken
                    // here rather than lost.
                    result_temp.Clear();
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }

                    count = 1;
                }
                dt_temp = dt_year;
            }
            // The last group never meets a key change inside the loop, so it is written here; with
            // no rows, count stays 0 and the table comes back empty.
            if (count > 0)
            {
                DataRow newdr = table_single.NewRow();
                newdr[0] = dt_temp.DayOfWeek == DayOfWeek.Sunday ? dt_temp.AddDays(1 - 7).ToString("yyyyMMdd") : dt_temp.AddDays(1 - Convert.ToInt32(dt_temp.DayOfWeek)).ToString("yyyyMMdd");
                newdr[1] = Calculation(result_temp);
                table_single.Rows.Add(newdr);
            }
            return table_single;
        }

        /// <summary>
        /// 按月统计
        /// </summary>
        /// <param name="table_single"></param>
        /// <param name="column_id"></param>
        /// <returns></returns>
        public DataTable GroupCalculationOfMonth(DataTable table_single, int column_id)
        {
            int count = 0;
            // yy and mm start at 0, a month no real row has, so the first row always opens a
            // group.
            int yy = 0;
            int mm = 0;
            List<double> result_temp = new List<double>();
            foreach (DataRow dr in table_temp.Rows)
            {
                if (Convert.ToInt32(dr[0].ToString().Substring(0, 4)) == yy && Convert.ToInt32(dr[0].ToString().Substring(4, 2)) == mm)
                {
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        DataRow newdr = table_single.NewRow();
                        // The label is yyyyMM; for example, year 2016 and month 3 give "201603".
                        DateTime dt_year = new DateTime(yy, mm, 1);
                        newdr[0] = dt_year.ToString("yyyyMM");
                        newdr[1] = Calculation(result_temp);
                        table_single.Rows.Add(newdr);
                    }

                    result_temp.Clear();
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    count = 1;
                    yy = Convert.ToInt32(dr[0].ToString().Substring(0, 4));
                    mm = Convert.ToInt32(dr[0].ToString().Substring(4, 2));
                }
            }
            if (count > 0)
            {
                DataRow newdr = table_single.NewRow();
                DateTime dt_year = new DateTime(yy, mm, 1);
                newdr[0] = dt_year.ToString("yyyyMM");
                newdr[1] = Calculation(result_temp);
                table_single.Rows.Add(newdr);
            }
            return table_single;
        }

        /// <summary>
        /// 按季度统计
        /// </summary>
        /// <param name="table_single"></param>
        /// <param name="column_id"></param>
        /// <returns></returns>
        public DataTable GroupCalculationOfQuarter(DataTable table_single, int column_id)
        {
            int count = 0;
            int yy = 0;
            int qq = 0;
            List<double> result_temp = new List<double>();
            foreach (DataRow dr in table_temp.Rows)
            {
                // Quarter from month, using integer division: (month - 1) / 3 + 1, so May (05)
                // gives 4 / 3 + 1 = 2.
                int temp = (int.Parse(dr[0].ToString().Substring(4, 2)) - 1) / 3 + 1;
                if (temp == qq && int.Parse(dr[0].ToString().Substring(0, 4)) == yy)
                {
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        DataRow newdr = table_single.NewRow();
                        // Because yy is an int, + joins it to the string: the label is the year
                        // followed by the quarter's first month in two digits. Quarter 2 of 2016
                        // gives 2*3-2 = 4, then "04", then "201604".
                        newdr[0] = yy + (qq * 3 - 2).ToString("D2");
                        newdr[1] = Calculation(result_temp);
                        table_single.Rows.Add(newdr);
                    }

                    result_temp.Clear();
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    count = 1;
                    yy = Convert.ToInt32(dr[0].ToString().Substring(0, 4));
                    qq = temp;
                }
            }
            if (count > 0)
            {
                DataRow newdr = table_single.NewRow();
                newdr[0] = yy + (qq * 3 - 2).ToString("D2");
                newdr[1] = Calculation(result_temp);
                table_single.Rows.Add(newdr);
            }
            return table_single;
        }

        /// <summary>
        /// 按年统计
        /// </summary>
        /// <param name="table_single"></param>
        /// <param name="column_id"></param>
        /// <returns></returns>
        public virtual DataTable GroupCalculationOfYear(DataTable table_single, int column_id)
        {
            int count = 0;
            int yy = 0;
            List<double> result_temp = new List<double>();
            foreach (DataRow dr in table_temp.Rows)
            {
                // Compared as text; yy starts at 0, and its "0" never equals a four-character
                // year, so the first row opens a group.
                if (dr[0].ToString().Substring(0, 4) == yy.ToString())
                {
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        DataRow newdr = table_single.NewRow();
                        newdr[0] = yy.ToString();
                        newdr[1] = Calculation(result_temp);
                        table_single.Rows.Add(newdr);
                    }

                    result_temp.Clear();
                    if (HasValue(dr[column_id]))
                    {
                        result_temp.Add(Convert.ToDouble(dr[column_id]));
                    }
                    count = 1;
                    yy = Convert.ToInt32(dr[0].ToString().Substring(0, 4));
                }
            }
            if (count > 0)
            {
                DataRow newdr = table_single.NewRow();
                newdr[0] = yy.ToString();
                newdr[1] = Calculation(result_temp);
                table_single.Rows.Add(newdr);
            }
            return table_single;
        }

        /// <summary>
        /// 同比统计
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="startdate"></param>
        /// <returns></returns>
        public DataTable GroupYearOnYearBasis(DataTable dt, string startdate)
        {
            // Same copy and newest-first sort as in GroupStatisticsOfDate.
            table_temp = dt.Copy();
            DataView dataView = table_temp.DefaultView;
            dataView.Sort = " " + table_temp.Columns[0].ColumnName + " Desc";
            table_temp = dataView.ToTable();

            newtable.Clear();
            // startdate is a month and day as MMdd. "0101" splits by calendar year; any other
            // value splits into years that begin at that day. Either way newtable is replaced by a
            // new table.
            if (startdate == "0101")
            {
                newtable = SplitDataTable(table_temp);
            }
            else
            {
                newtable = SplitDataTable(table_temp, startdate);
            }
            return newtable;
        }

        /// <summary>
        /// 行值分列(普通)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable SplitDataTable(DataTable dt)
        {
            // Spreads column 1 into one column per calendar year. Only columns 0 and 1 are read,
            // and dt must be sorted newest first with at least one row.
            DataTable dataTable = new DataTable();
            DataTable newtable = new DataTable();
            newtable.Columns.Add("时间", typeof(string));
            // The header is the value column's name plus the year of the newest row and 年.
            newtable.Columns.Add(dt.Columns[1].ColumnName + dt.Rows[0][0].ToString().Substring(0, 4) + "年", typeof(double));
            newtable.PrimaryKey = new DataColumn[] { newtable.Columns[0] };
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string yy = dt.Rows[i][0].ToString().Substring(0, 4);
                string tag = string.Empty;
                if (i - 1 >= 0)
                {
                    tag = dt.Rows[i - 1][0].ToString().Substring(0, 4);
                }
                // A change of year against the previous row closes the current year: its rows are
                // merged into dataTable, then cleared. The column is renamed to the new year, so
                // the next Merge adds a fresh column instead of filling the old one.
                if (!string.IsNullOrEmpty(tag) && tag != yy)
                {
                    dataTable.Merge(newtable);
                    newtable.Rows.Clear();
                    newtable.Columns[1].ColumnName = dt.Columns[1].ColumnName + dt.Rows[i][0].ToString().Substring(0, 4) + "年";
                }
                DataRow row = newtable.NewRow();
                // Every key gets the year 2016 plus the row's MMdd, so the same month and day from
                // different years share one key and Merge puts their values side by side. Example:
                // 20150315 and 20140315 both become 20160315.
                row[0] = "2016" + dt.Rows[i][0].ToString().Substring(4, 4);
                row[1] = dt.Rows[i][1];
                newtable.Rows.Add(row);
            }
            if (newtable != null)
            {
                dataTable.Merge(newtable);
            }
            newtable.Rows.Clear();
            DataView dataView = dataTable.DefaultView;
            dataView.Sort = " " + dataTable.Columns[0].ColumnName + " Desc";
            dataTable = dataView.ToTable();
            return dataTable;
        }

        /// <summary>
        /// 行值分列（从某段日期开始）
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public DataTable SplitDataTable(DataTable dt, string date)
        {
            DataTable dataTable = new DataTable();
            DataTable newtable = new DataTable();
            newtable.Columns.Add("时间", typeof(string));
            newtable.PrimaryKey = new DataColumn[] { newtable.Columns[0] };
            // date_start joins the newest row's year with date; for example, newest 20160815 and
            // date "0401" give 20160401.
            int date_start = Convert.ToInt32(dt.Rows[0][0].ToString().Substring(0, 4) + date);
            int date_cur = Convert.ToInt32(dt.Rows[0][0].ToString());
            // If the newest row is after that day, its group begins in its own year and is titled
            // 2016年/2017年 in the example; otherwise the group began the year before.
            if (date_cur > date_start)
            {
                newtable.Columns.Add(dt.Columns[1].ColumnName + dt.Rows[0][0].ToString().Substring(0, 4) + "年/" + (Convert.ToInt32(dt.Rows[0][0].ToString().Substring(0, 4)) + 1).ToString() + "年", typeof(double));
            }
            else
            {
                newtable.Columns.Add(dt.Columns[1].ColumnName + (Convert.ToInt32(dt.Rows[0][0].ToString().Substring(0, 4)) - 1).ToString() + "年/" + dt.Rows[0][0].ToString().Substring(0, 4) + "年", typeof(double));
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int line_num = Convert.ToInt32(dt.Rows[i][0]);
                // A row on or before the current start day opens an earlier group: the rows so far
                // are merged, the column is renamed, and date_start moves back one year. Each
                // group therefore runs from the day after the start day through the start day of
                // the next year; with "0401", the row 20160401 opens the 2015年/2016年 group.
                if (line_num <= date_start)
                {
                    if (newtable.Rows.Count > 0)
                    {
                        dataTable.Merge(newtable);
                        newtable.Rows.Clear();
                    }
                    newtable.Columns[1].ColumnName = dt.Columns[1].ColumnName + (Convert.ToInt32(dt.Rows[i][0].ToString().Substring(0, 4)) - 1).ToString() + "年/" + dt.Rows[i][0].ToString().Substring(0, 4) + "年";
                    date_start = Convert.ToInt32((Convert.ToInt32(dt.Rows[i][0].ToString().Substring(0, 4)) - 1).ToString() + date);
                }
                DataRow row = newtable.NewRow();
                // Rows in the later calendar year of a group get 2016 as key year, and rows in the
                // earlier year get 2015, so keys keep date order within every group and groups
                // line up by position in their year. Example: in the group starting 20130401,
                // 20140120 becomes 20160120 and 20131120 becomes 20151120.
                if (line_num / 10000 > date_start / 10000)
                {
                    row[0] = "2016" + dt.Rows[i][0].ToString().Substring(4, 4);
                }
                else
                {
                    row[0] = "2015" + dt.Rows[i][0].ToString().Substring(4, 4);
                }
                row[1] = dt.Rows[i][1];
                newtable.Rows.Add(row);
            }
            if (newtable != null)
            {
                dataTable.Merge(newtable);
            }
            newtable.Rows.Clear();
            DataView dataView = dataTable.DefaultView;
            dataView.Sort = " " + dataTable.Columns[0].ColumnName + " Desc";
            dataTable = dataView.ToTable();
            return dataTable;
        }
    }

    /// <summary>
    /// 分组统计类 平均值
    /// </summary>
    public class GroupStatisticsOfAverage : GroupStatistics
    {
        /// <summary>
        /// Mean of the values. An empty list leaves result NaN, which Equals detects because
        /// Double.Equals treats NaN as equal to itself, and DBNull is returned so the cell stays
        /// empty.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                result = result_temp.Average();
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }

    /// <summary>
    /// 分组统计类 特征统计（求和）
    /// </summary>
    public class GroupStatisticsOfTotal : GroupStatistics
    {
        /// <summary>
        /// Sum of the values, with DBNull for an empty list as in the average.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                result = result_temp.Sum();
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }

    /// <summary>
    /// 分组统计类 特征统计（最大值）
    /// </summary>
    public class GroupStatisticsOfMax : GroupStatistics
    {
        /// <summary>
        /// Largest value, with DBNull for an empty list.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                result = result_temp.Max();
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }

    /// <summary>
    /// 分组统计类 特征统计（最小值）
    /// </summary>
    public class GroupStatisticsOfMin : GroupStatistics
    {
        /// <summary>
        /// Smallest value, with DBNull for an empty list.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                result = result_temp.Min();
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }

    /// <summary>
    /// 分组统计类 特征统计（中值）
    /// </summary>
    public class GroupStatisticsOfMiddle : GroupStatistics
    {
        /// <summary>
        /// Sorts the passed list in place and takes index floor((n-1)/2). Five values give index 2,
        /// the middle one; four values give index 1, the lower of the two middle ones, with no
        /// averaging.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                result_temp.Sort();
                result = result_temp[Convert.ToInt32(Math.Floor((result_temp.Count - 1) / 2.0))];
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }

    /// <summary>
    /// 分组统计类 特征统计（众数）
    /// </summary>
    public class GroupStatisticsOfMode : GroupStatistics
    {
        /// <summary>
        /// Values are rounded to two decimals before counting, so 1.004 and 1.001 both count as
        /// 1.00 and the rounded value is returned. On a tie, the key returned is the first one the
        /// dictionary enumerates with the top count.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                Dictionary<double, int> temp = new Dictionary<double, int>();
                foreach (double dr in result_temp)
                {
                    double aDouble = Math.Round(dr, 2);

                    if (temp.Keys.Contains(aDouble))
                    {
                        temp[aDouble] += 1;
                    }
                    else
                    {
                        temp.Add(aDouble, 1);
                    }
                }
                result = temp.First(o => o.Value == temp.Values.Max()).Key;
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }

    /// <summary>
    /// 分组统计类 特征统计（极差）
    /// </summary>
    public class GroupStatisticsOfWaveInterval : GroupStatistics
    {
        /// <summary>
        /// Range is maximum minus minimum; a single value gives 0.
        /// </summary>
        public override object Calculation(List<double> result_temp)
        {
            double result = double.NaN;
            if (result_temp.Count > 0)
            {
                result = result_temp.Max() - result_temp.Min();
            }
            if (result.Equals(double.NaN))
            {
                return DBNull.Value;
            }
            else
            {
                return result;
            }
        }
    }
}
