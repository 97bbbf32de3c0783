/*
 * Static helpers reshape DataTable time series whose first column holds a time, either as DateTime
 * or as period-code text such as yyyy, yyyyMM or yyyyMMdd. Operator joins two tables on a shared
 * key and combines one value column from each through a TableOP delegate. ReSetDatatable and
 * SetDateTimeColumn rebuild a table around one time column that is also the primary key. The
 * GetDataTableFromDateTime overloads filter rows by a time range, and the remaining methods copy,
 * pad or retype columns. ChangeColumnType and FillDataTable change and return the table passed in,
 * while the other methods return new tables.
 */
using System;
using System.Data;
using System.Linq;

namespace GalnoLin.Data
{
    public class NorronorTableData : DataTable
    {
        /// <summary>
        /// Binary float operation that Operator applies to each matched pair of values; Operator
        /// recognizes Add_OP, Dec_OP and Div_OP when it names its result column.
        /// </summary>
        public delegate float TableOP(float left, float right);

        public NorronorTableData(string tableName) : base(tableName) { }

        public static NorronorTableData FromDataTable(DataTable dt)
        {
            NorronorTableData src = new NorronorTableData(dt.TableName);
            // WriteSchema carries column types and constraints along with the rows, and ReadXml
            // can read the whole copy only after the stream position is reset to the start.
            var ms = new System.IO.MemoryStream();
            dt.WriteXml(ms, XmlWriteMode.WriteSchema);
            ms.Position = 0;
            src.ReadXml(ms);
            return src;
        }

        /// <summary>
        /// Pairs every left row with every right row, so the work grows as left count times right
        /// count. Pairs whose equalFiled values are equal are kept, ordered by that key, and each
        /// becomes one row holding the key and op(left value, right value). Returns null if either
        /// table is null.
        /// </summary>
        public static DataTable Operator(NorronorTableData left, NorronorTableData right, string equalFiled, string leftField, string rightFiled, TableOP op)
        {
            if (left == null || right == null)
                return null;

            var pairs =
                from linq_left in left.AsEnumerable()
                from linq_right in right.AsEnumerable()
                select new
                {
                    linq_left,
                    linq_right
                };

            // The query is deferred, so the key tests, float.Parse and op run only when ToList
            // enumerates it below, and a non-numeric cell throws FormatException there. Equals on
            // boxed cells needs the same type on both sides, so an Int32 key never matches an
            // Int64 key.
            var dataTable = from a in pairs
                            where a.linq_left[equalFiled].Equals(a.linq_right[equalFiled])
                            orderby a.linq_left[equalFiled]
                            select new
                            {
                                time = a.linq_left[equalFiled],
                                data = op(float.Parse(a.linq_left[leftField].ToString()), float.Parse(a.linq_right[rightFiled].ToString()))
                            };
            DataTable dt = null;

            if (dataTable != null)
            {
                dt = new DataTable();
                string opString = string.Empty;
                // Delegate equality compares method and target, so a TableOP made from Add_OP
                // matches here. For example, fields "A" and "B" with Dec_OP give the column "A -
                // B", while any other op leaves opString empty and gives "AB".
                if (op == Add_OP)
                {
                    opString = " + ";
                }
                else if (op == Dec_OP)
                {
                    opString = " - ";
                }
                else if (op == Div_OP)
                {
                    opString = " / ";
                }
                string colName = leftField + opString + rightFiled;
                dt.Columns.Add("Time");
                dt.Columns.Add(colName);
                dt.Columns[0].DataType = typeof(DateTime);
                dt.Columns[1].DataType = Type.GetType("System.Double");
                // Time is the primary key and is converted to DateTime on assignment, so keys must
                // be dates. If a key matches more than one row on either side, Rows.Add throws on
                // the repeated time.
                dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
                DataRow row = null;

                dataTable.ToList().ForEach(m => { row = dt.NewRow(); row["Time"] = m.time; row[colName] = m.data; dt.Rows.Add(row); });
            }
            return dt;
        }

        /// <summary>
        /// Rebuilds dt as a keyed 时间 DateTime column plus a double column copied from column_name.
        /// Rows whose first cell can't be parsed as a date, whose value is "0", DBNull or NaN, or
        /// whose insert fails are dropped. A null dt is returned unchanged.
        /// </summary>
        public static DataTable ReSetDatatable(DataTable dt, string column_name)
        {
            if (dt != null)
            {
                DataTable _dt = new DataTable();
                _dt.TableName = dt.TableName;
                _dt.Columns.Add("时间", typeof(DateTime));
                _dt.Columns.Add(column_name??"", typeof(double));
                _dt.PrimaryKey = new DataColumn[] { _dt.Columns[0] };
                DataRow dr = null;
                int len;
                string val;
                foreach (DataRow drow in dt.Rows)
                {
                    len = Convert.ToString(drow.ItemArray[0]).Length;
                    val = drow.ItemArray[0].ToString();
                    // Pads short codes to a full day so that one yyyyMMdd pattern parses every
                    // row: "2010" becomes "20100101" and "201005" becomes "20100501".
                    switch (len)
                   {
                         case 4: val += "0101"; break;
                         case 6: val += "01"; break;
                         default: break;
                     }

                    dr = _dt.NewRow();
                    try
                    {
                        dr[0] = DateTime.ParseExact(val, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        // Both NaN checks are needed because Equals on a boxed value matches only
                        // the same numeric type.
                        if (drow[column_name??""].ToString() == "0" || drow[column_name].Equals(DBNull.Value) || drow[column_name].Equals(float.NaN) || drow[column_name].Equals(Double.NaN))
                            continue;
                        dr[1] = drow[column_name??""];
                        // A repeated date violates the primary key here; the empty catch swallows
                        // the error, so only the first row for each date is kept.
                        _dt.Rows.Add(dr);
                    }
                    catch
                    {
                    }
                }
                return _dt;
            }
            return dt;
        }

        public static float Add_OP(float left, float right)
        {
            return left + right;
        }

        public static float Dec_OP(float left, float right)
        {
            return left - right;
        }

        /// <summary>
        /// Float division doesn't throw on a zero divisor: 1/0 gives positive infinity and 0/0
        /// gives NaN.
        /// </summary>
        public static float Div_OP(float left, float right)
        {
            return left / right;
        }

        /// <summary>
        /// Returns dt's schema holding the rows whose 时间 value lies between startTime and endTime,
        /// both ends inclusive. The type check reads the first column while the filter names 时间, so
        /// the time column must be first and named 时间.
        /// </summary>
        public static DataTable GetDataTableFromDateTime(DateTime startTime, DateTime endTime, DataTable dt)
        {
            int startValue = 0;
            int endValue = 0;
            DataTable result = new DataTable();
            DataRow[] dataRowArray = null;
            if (dt.Columns[0].DataType.Equals(typeof(DateTime)))
            {
                dataRowArray = dt.Select("时间 >= '" + startTime + "' and 时间 <= '" + endTime + "'");
            }
            else
            {
                // Numeric codes are matched at the precision of the first row's code. With length
                // 6 and a start of 2010-03-05, startValue becomes 2010 and then 2010*100+3 =
                // 201003. An empty table makes Rows[0] throw, and a length under 4 leaves both
                // bounds at 0.
                int timelength = dt.Rows[0][0].ToString().Length;
                if (timelength >= 4)
                {
                    startValue = startTime.Year;
                    endValue = endTime.Year;
                }
                if (timelength >= 6)
                {
                    startValue = startValue * 100 + startTime.Month;
                    endValue = endValue * 100 + endTime.Month;
                }
                if (timelength >= 8)
                {
                    startValue = startValue * 100 + startTime.Day;
                    endValue = endValue * 100 + endTime.Day;
                }
                dataRowArray = dt.Select("时间 >= " + startValue + " and 时间 <= " + endValue);
            }
            // Clone copies columns and constraints without rows, and ImportRow copies each
            // selected row into the result.
            result = dt.Clone();
            foreach (DataRow dr in dataRowArray)
            {
                result.ImportRow(dr);
            }
            return result;
        }

        public static DataTable GetDataTableFromDateTime(DateTime startTime, DateTime endTime, DataTable dt, string sort)
        {
            int startValue = 0;
            int endValue = 0;
            DataTable result = new DataTable();
            DataRow[] dataRowArray = null;
            if (dt.Columns[0].DataType.Equals(typeof(DateTime)))
            {
                dataRowArray = dt.Select("时间 >= '" + startTime + "' and 时间 <= '" + endTime + "'", sort);
            }
            else
            {
                int timelength = dt.Rows[0][0].ToString().Length;
                if (timelength >= 4)
                {
                    startValue = startTime.Year;
                    endValue = endTime.Year;
                }
                if (timelength >= 6)
                {
                    startValue = startValue * 100 + startTime.Month;
                    endValue = endValue * 100 + endTime.Month;
                }
                if (timelength >= 8)
                {
                    startValue = startValue * 100 + startTime.Day;
                    endValue = endValue * 100 + endTime.Day;
                }
                dataRowArray = dt.Select("时间 >= " + startValue + " and 时间 <= " + endValue, sort);
            }
            result = dt.Clone();
            foreach (DataRow dr in dataRowArray)
            {
                result.ImportRow(dr);
            }
            return result;
        }

        /// <summary>
        /// The bounds are pasted into the filter unquoted and unconverted, so they must be numeric
        /// literals such as "201001".
        /// </summary>
        public static DataTable GetDataTableFromDateTime(string startTime, string endTime, DataTable dt, string sort)
        {
            DataTable result = new DataTable();
            DataRow[] dataRowArray = null;

            dataRowArray = dt.Select("时间 >= " + startTime + " and 时间 <= " + endTime, sort);

            result = dt.Clone();
            foreach (DataRow dr in dataRowArray)
            {
                result.ImportRow(dr);
            }
            return result;
        }

        public static string[] GetDataTableColumns(DataTable dt, string[] exceptcolumn)
        {
            System.Collections.Generic.List<string> colums = new System.Collections.Generic.List<string>();
            foreach (DataColumn dc in dt.Columns)
            {
                if (!exceptcolumn.Contains(dc.ColumnName))
                {
                    colums.Add(dc.ColumnName);
                }
            }
            return colums.ToArray();
        }

        /// <summary>
        /// Sorts by the first column descending, then replaces that column with formatted text
        /// labels that become the primary key under the name 时间. DateTime values are formatted by
        /// mode and timetype, and string codes by their length.
        /// </summary>
        public static DataTable SetDateTimeColumn(DataTable dt, Analysis.MyChartForm.ChartMode mode, TimeUpdate timetype)
        {
            //存储时将时间列替换成时间1列，返回时再将时间1列替换回时间列
            dt.DefaultView.Sort = dt.Columns[0].ColumnName + " DESC";//按时间降序排列
            // ToTable copies the sorted view into a new table, so the caller's table gains only
            // the DefaultView sort.
            dt = dt.DefaultView.ToTable();
            dt.Columns.Add("时间1", typeof(string));//在第0列添加新的一列
            dt.Columns["时间1"].SetOrdinal(0);//将新的一列调整到第0列
            if (dt.Columns[1].DataType.Equals(typeof(DateTime)))
            {
                switch (mode)
                {
                    // Only Normal with Year, Month or Day, and FalsityYear, fill the labels; any
                    // other case leaves 时间1 null.
                    case Analysis.MyChartForm.ChartMode.Normal:
                        switch (timetype)
                        {
                            case TimeUpdate.Year:
                                foreach (DataRow dr in dt.Rows)
                                {
                                    dr["时间1"] = Convert.ToDateTime(dr[1]).ToString("yyyy年");
                                }
                                break;
                            case TimeUpdate.Month:
                                foreach (DataRow dr in dt.Rows)
                                {
                                    dr["时间1"] = Convert.ToDateTime(dr[1]).ToString("yyyy年MM月");
                                }
                                break;
                            case TimeUpdate.Day:
                                foreach (DataRow dr in dt.Rows)
                                {
                                    dr["时间1"] = Convert.ToDateTime(dr[1]).ToString("yyyy年MM月dd日");
                                }
                                break;
                        }
                        break;
                    // These labels drop the year, so rows from different years get equal labels,
                    // and the primary key below rejects them.
                    case Analysis.MyChartForm.ChartMode.FalsityYear:
                        switch (timetype)
                        {
                            case TimeUpdate.Month:
                                foreach (DataRow dr in dt.Rows)
                                {
                                    dr["时间1"] = Convert.ToDateTime(dr[1]).ToString("MM月");
                                }
                                break;
                            default:
                                foreach (DataRow dr in dt.Rows)
                                {
                                    dr["时间1"] = Convert.ToDateTime(dr[1]).ToString("MM月dd日");
                                }
                                break;
                        }
                        break;
                }
            }
            else if (dt.Columns[1].DataType.Equals(typeof(string)))
            {
                // The first row's length decides for every row. Integer splitting leaves numbers
                // unpadded: 201003 gives 2010 and 3, so the label is 2010年3月, and 20100305 gives
                // 2010, 3 and 5. Lengths other than 4, 6 or 8 leave the labels null.
                int datelen = dt.Rows[0][1].ToString().Length;
                switch (datelen)
                {
                    case 4:
                        foreach (DataRow dr in dt.Rows)
                        {
                            dr["时间1"] = dr[1].ToString() + "年";
                        }
                        break;
                    case 6:
                        foreach (DataRow dr in dt.Rows)
                        {
                            int tmp = Convert.ToInt32(dr[1]) / 100;
                            int tmp1 = Convert.ToInt32(dr[1]) - tmp * 100;
                            dr["时间1"] = tmp.ToString() + "年" + tmp1.ToString() + "月";
                        }
                        break;
                    case 8:
                        foreach (DataRow dr in dt.Rows)
                        {
                            int tmp = Convert.ToInt32(dr[1]) / 10000;
                            int tmp1 = (Convert.ToInt32(dr[1]) - tmp * 10000) / 100;
                            int tmp2 = Convert.ToInt32(dr[1]) - tmp * 10000 - tmp1 * 100;
                            dr["时间1"] = string.Format("{0}年{1}月{2}日", tmp.ToString(), tmp1.ToString(),tmp2.ToString());
                        }
                        break;
                }
            }
            // Setting the key throws if any label is null or repeated.
            dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
            // The old column goes first, because if it is named 时间 the rename below would clash
            // with it.
            dt.Columns.Remove(dt.Columns[1]);//删除时间列
            dt.Columns["时间1"].ColumnName = "时间";//将时间1列的列名改为时间的形式
            return dt;
        }

        /// <summary>
        /// Retypes columnName in place. A column of the new type named tempColumn is inserted at
        /// the same ordinal, and values convert on assignment. The key moves across, the old column
        /// is dropped and the new one takes its name. A failed conversion throws midway and leaves
        /// tempColumn in dt.
        /// </summary>
        public static DataTable ChangeColumnType(DataTable dt,Type type, string columnName)
        {
            dt.Columns.Add("tempColumn", type);
            dt.Columns["tempColumn"].SetOrdinal(dt.Columns.IndexOf(columnName));
            foreach (DataRow dr in dt.Rows)
            {
                dr["tempColumn"] = dr[columnName];
            }

            // The key must move before the removal, because DataTable won't remove a primary-key
            // column. The replacement is appended, so it ends up last in a multi-column key.
            if (dt.PrimaryKey.Contains(dt.Columns[columnName]))
            {
                var temp = dt.PrimaryKey.ToList();
                temp.Remove(dt.Columns[columnName]);
                temp.Add(dt.Columns["tempColumn"]);
                dt.PrimaryKey = temp.ToArray();
            }
            //删除固定列， 重命名
            dt.Columns.Remove(dt.Columns[columnName]);
            dt.Columns["tempColumn"].ColumnName = columnName;
            return dt;
        }

        /// <summary>
        /// changing the value 201001 change to 20100101
        /// </summary>
        public static DataTable FillDataTable(DataTable dt)
        {
            // The first row's length decides for every row, and an empty table makes Rows[0]
            // throw. Only lengths 4 and 6 are padded.
            int datelen = dt.Rows[0][0].ToString().Length;
            switch (datelen)
            {
                case 4:
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[0] = dr[0] + "0101";
                    }
                    break;
                case 6:
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[0] = dr[0] + "01";
                    }
                    break;
            }
            return dt;
        }
    }
}
