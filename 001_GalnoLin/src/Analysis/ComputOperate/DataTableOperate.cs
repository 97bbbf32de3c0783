/*
 * Joins two DataTables on their first column and applies a float operator to one column from each,
 * producing a result with a Time column and a computed-value column. The three static operators
 * also serve as markers that choose the result column's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace GalnoLin.Analysis.ComputOperate
{
    /// <summary>
    /// table操作
    /// 注意这里所有的操作都是基于Time这个基准进行操作的
    /// </summary>
    public class DataTableOperate
    {
        public delegate float OP(float left,float right);

        /// <summary>
        /// Returns null when either table, either column name or the operator is missing. Every row
        /// of dt1 is paired with every row of dt2, and only pairs whose first cells are equal are
        /// kept, so a time repeated in dt2 gives one result row per match. For col1 A, col2 B and
        /// Dec_OP, rows (t1, 3) and (t1, 2) give the row (t1, 1) under column A - B.
        /// </summary>
        public static DataTable MergeTable(DataTable dt1, DataTable dt2,string col1,string col2, OP op)
        {
            DataTable ret = null;
            if (null != dt1 && null != dt2&&!String.IsNullOrEmpty(col1)&&!String.IsNullOrEmpty(col2)&&null!=op)
            {
                IEnumerable<DataRow> rows1 = dt1.AsEnumerable();
                IEnumerable<RowPair<DataRow, DataRow>> ret2 = from row in rows1
                                                        from row2 in dt2.AsEnumerable()
                                                        select new RowPair<DataRow, DataRow>(row, row2);
                IEnumerable<RowPair<DataRow, DataRow>> ret3 = from row in ret2
                                                        where row.left[0].Equals(row.right[0])
                                                        select row;
                // Cell values are converted with ToString and then float.Parse, which throws on
                // non-numeric text.
                IEnumerable<TimeValue<object, float>> ret4 = from row in ret3
                                                      select new TimeValue<object, float>(row.left[0], op(float.Parse(row.left[col1].ToString()), float.Parse(row.right[col2].ToString())));


                if (null != ret4)
                {
                    string colname=string.Empty;
                    if (op == Add_OP)
                        colname =col1+ " + "+col2;
                    else if (op == Dec_OP)
                        colname = col1 + " - " + col2;
                    else if (op == Div_OP)
                        colname = col1 + " / " + col2;
                    
                    ret = new DataTable();
                    ret.Columns.Add("Time");
                    ret.Columns.Add(colname);
                    DataRow dr = null;
                    ret4.ToList().ForEach((m) =>
                    {
                        dr = ret.NewRow();
                        dr["Time"] = m.time;
                        dr[colname] = m.data;
                        ret.Rows.Add(dr);
                    });

                }
                
            }
            return ret;
        }


        public static float Add_OP(float left, float right)
        {
            return left + right;
        }

        public static float Dec_OP(float left, float right)
        {
            return left - right;
        }

        public static float Div_OP(float left, float right)
        {
            // Float division by zero gives infinity or NaN instead of throwing.
            return left / right;
        }
    }
}
