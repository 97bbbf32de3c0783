/*
 * Reshapes a time series into one value column per yearly season, so that seasons can be compared
 * on a shared calendar axis. Rows are first limited to the RowRangStart to RowRangEnd window. They
 * are then grouped by YearWithDateGroup using the month and day from DataSplitDate. Each group's
 * dates are moved onto fixed years, and each group becomes its own value column in one container
 * table. The result is sorted by 时间, newest first.
 */
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using Norronor.Core.Query.Group;

namespace Norronor.Core.Query.Filter
{
    public class DataSpiltFilter : FilterBase
    {
        public string TagetColumnNameToSplit
        {
            get;
            set;
        }
        [XmlElement(DataType = "date")]
        public System.DateTime RowRangStart
        {
            get;
            set;
        }
        [XmlElement(DataType = "date")]
        public System.DateTime RowRangEnd
        {
            get;
            set;
        }
        /// <summary>
        /// 有四位数，前两位表示月，后两位表示日
        /// </summary>
        public string DataSplitDate
        {
            get;
            set;
        }
        public DataSpiltFilter()
            : base()
        {
        }
        public DataSpiltFilter(string TagetColumnNameToSplit, System.DateTime RowRangStart, System.DateTime RowRangEnd, string DataSplitDate)
            : this()
        {
            this.TagetColumnNameToSplit = TagetColumnNameToSplit;
            this.RowRangStart = RowRangStart;
            this.RowRangEnd = RowRangEnd;
            this.DataSplitDate = DataSplitDate;
        }
        public override System.Data.DataTable Filter(System.Data.DataTable src)
        {
            // Both bounds are inclusive, and every row needs a DateTime in 时间. CopyToDataTable
            // throws InvalidOperationException when no row falls in the window.
            DataTable tempSource = src.AsEnumerable().Where(x => RowRangStart <= (System.DateTime)x["时间"] && (System.DateTime)x["时间"] <= RowRangEnd).CopyToDataTable();
            // DataSplitDate holds month then day, e.g. "0701" gives month=7 and day=1. It must have
            // at least four characters.
            int month = int.Parse(DataSplitDate.Substring(0, 2));
            int day = int.Parse(DataSplitDate.Substring(2, 2));
            IGroup groupImplement = new YearWithDateGroup(month, day);
            DataTable Container = new DataTable();
            Container.Columns.Add("id", typeof(System.Int64));
            foreach (var group in groupImplement.Group(tempSource))
            {
                DataTable tempTable = new DataTable();
                tempTable.Columns.Add("时间", typeof(System.DateTime));
                // 时间 is the key of each group table, and the time of day is dropped below. So two
                // rows on the same calendar day within one group make Rows.Add throw a
                // ConstraintException.
                tempTable.PrimaryKey = new DataColumn[] { tempTable.Columns["时间"] };
                string columnName = null;
                // With a 1 January split a season is a calendar year, so the column name gets one
                // year, e.g. the target name plus "2010". Otherwise it spans two years, e.g.
                // "2010/2011".
                if (month == 1 && day == 1)
                {
                    columnName = string.Concat(tempSource.Columns[TagetColumnNameToSplit].ColumnName, group.Key.Year.ToString());
                }
                else
                {
                    columnName = string.Concat(tempSource.Columns[TagetColumnNameToSplit].ColumnName, group.Key.Year.ToString(), "/", (group.Key.Year + 1).ToString());
                }
                tempTable.Columns.Add(columnName, typeof(double));
                foreach (var item in group)
                {
                    DataRow raw = tempTable.NewRow();
                    System.DateTime curruntTime = (System.DateTime)item["时间"];
                    // Dates on or after the split month and day go to 2004, and earlier ones go to
                    // 2008, so a season's start sorts before its end. With split 0701, 15 August
                    // becomes 2004-08-15 and 10 March becomes 2008-03-10. Both years are leap
                    // years, so 29 February can be built.
                    if (month < curruntTime.Month || (month == curruntTime.Month && day <= curruntTime.Day))
                    {
                        raw["时间"] = new System.DateTime(2004, curruntTime.Month, curruntTime.Day);
                    }
                    else
                    {
                        raw["时间"] = new System.DateTime(2008, curruntTime.Month, curruntTime.Day);
                    }
                    raw[columnName] = item[TagetColumnNameToSplit];
                    tempTable.Rows.Add(raw);

                }
                // Merge adds this group's value column to Container and brings in its rows.
                Container.Merge(tempTable);
            }
            // Sorting through the view and calling ToTable returns a new table in 时间 descending
            // order.
            Container.DefaultView.Sort = "时间 Desc";
            DataTable result = Container.DefaultView.ToTable();
            return result;
        }
    }
}
