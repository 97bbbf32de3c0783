/*
 * Combines two DataTables row by row with Add, Dec, Mul or Div. Operating pairs each left row with
 * the first right row whose first-column value is equal, applies the function to the named
 * columns, and collects results in a new table with Time and Data columns. Each function returns 0
 * when either table lacks its named column.
 */
using System;
using System.Data;

namespace GalnoLin
{
    public class OperatingDataTable : DataTable
    {
        public delegate Single OperatorRow(DataRow l, DataRow r, String name_l, String name_r);

        protected OperatorRow op_row;

        public OperatorRow ROW_OPERATOR
        {
            set { this.op_row = value; }
        }

        // operator row
        public static Single Add(DataRow l, DataRow r, String name_l, String name_r)
        {
            Single ret = 0.0f;

            if (l.Table.Columns.Contains(name_l) && r.Table.Columns.Contains(name_r))
            {
                // Like Dec and Div, the values are parsed from their text, so other numeric types
                // are accepted.
                ret = Single.Parse(l[name_l].ToString()) + Single.Parse(r[name_r].ToString());
            }

            return ret;
        }

        public static Single Dec(DataRow l, DataRow r, String name_l, String name_r)
        {
            Single ret = 0.0f;

            if (l.Table.Columns.Contains(name_l) && r.Table.Columns.Contains(name_r))
            {
                Single left = Single.Parse(l.ItemArray[l.Table.Columns.IndexOf(name_l)].ToString());
                Single right = Single.Parse(r.ItemArray[r.Table.Columns.IndexOf(name_r)].ToString());

                ret = left - right;
            }

            return ret;
        }

        public static Single Mul(DataRow l, DataRow r, String name_l, String name_r)
        {
            Single ret = 0.0f;

            if (l.Table.Columns.Contains(name_l) && r.Table.Columns.Contains(name_r))
            {
                ret = Single.Parse(l[name_l].ToString()) * Single.Parse(r[name_r].ToString());
            }

            return ret;
        }

        /// <summary>
        /// This is Single arithmetic, so a zero divisor yields infinity or NaN instead of throwing.
        /// </summary>
        public static Single Div(DataRow l, DataRow r, String name_l, String name_r)
        {
            Single ret = 0.0f;

            if (l.Table.Columns.Contains(name_l) && r.Table.Columns.Contains(name_r))
            {
                Single left = Single.Parse(l.ItemArray[l.Table.Columns.IndexOf(name_l)].ToString());
                Single right = Single.Parse(r.ItemArray[r.Table.Columns.IndexOf(name_r)].ToString());

                ret = left / right;
            }

            return ret;
        }

        /// <summary>
        /// For each left row, the inner loop stops at the first right row with an equal key, so
        /// later duplicate keys on the right are ignored and unmatched left rows are omitted. The
        /// result is null, not an empty table, when nothing pairs. For left rows (t1,3), (t2,5) and
        /// right row (t2,2) with Dec, the result is a single row (t2, 2).
        /// </summary>
        public static DataTable Operating(DataTable dt_l, DataTable dt_r, String name_l, String name_r, OperatorRow op)
        {
            DataTable res = null;

            foreach (DataRow l in dt_l.Rows)
            {
                foreach (DataRow r in dt_r.Rows)
                {
                    // object.Equals on boxed values also requires the same type, so an Int32 1
                    // does not match an Int64 1.
                    if (l[0].Equals(r[0]))
                    {
                        if (res == null)
                        {
                            res = new DataTable();

                            // Columns added by name alone are typed as string, so Data holds the
                            // float's text form.
                            res.Columns.Add("Time");
                            res.Columns.Add("Data");
                        }

                        Single data = op(l, r, name_l, name_r);

                        DataRow src = res.NewRow();

                        src["Time"] = l[0];
                        src["Data"] = data;
                        res.Rows.Add(src);

                        break;
                    }
                }
            }

            return res;
        }
    }
}
