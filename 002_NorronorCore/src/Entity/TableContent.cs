/*
 * Keeps a time-indexed table of doubles: a field list plus rows in a SortedList keyed by DateTime,
 * each row a list of field/value pairs where NaN marks an unset cell. Load builds it from a
 * DataTable whose first column holds the time, and ToDataTable builds such a DataTable back.
 * SummaryContent groups rows by a caller-supplied time mapping and folds each group with
 * SummaryRow, which reads cells by position, so rows must share one field order. The Operator
 * overloads and arithmetic operators pair cells on equal times and field names, or apply a scalar
 * to each cell, and return new tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Norronor.Core.Exceptions;

namespace Norronor.Core.Entity
{
    /// <summary>
    /// 表内容结构
    /// </summary>
    public class TableContent : TableInfomation
    {

        /// <summary>
        /// Rebuilt from the rows on every read, so edits made to the returned DataTable do not
        /// reach this object.
        /// </summary>
        public DataTable Data
        {
            get
            {

                return ToDataTable();
            }
        }

        /// <summary>
        /// Column 0 must hold DateTime values and every other column values that unbox to double; a
        /// DBNull cell or a column of another numeric type makes a cast throw. A null dt gives
        /// null, and a DataTable with no rows gives a table with fields only.
        /// </summary>
        public static TableContent Load(DataTable dt)
        {
            TableContent content = null;
            if (dt != null)
            {
                content = new TableContent();
                // Column 0 is the row key, not a field.
                for (var i = 1; i < dt.Columns.Count; i++)
                    content.Fields.Add(new TableField(dt.Columns[i].ColumnName, dt.Columns[i].DataType));

                TableRow row = null;
                var rowlen = dt.Columns.Count;
                foreach (DataRow trow in dt.Rows)
                {
                    // Each row starts from CreateTableRow with every field as NaN; the indexer
                    // then writes cells by name, and since each write moves its item to the end,
                    // writing all columns in field order leaves the original order.
                    row = content.CreateTableRow();
                    for (var i = 1; i < rowlen; i++)
                        row[dt.Columns[i].ColumnName] = (double)trow[dt.Columns[i]];

                    var time = (DateTime)trow[dt.Columns[0]];
                    // SortedList.Add throws ArgumentException when two DataTable rows carry the
                    // same time, and it keeps rows ordered by time whatever order the DataTable
                    // had.
                    content.row.Add(time, row);
                }
            }
            return content;
        }

        /// <summary>
        /// 装换成DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable ToDataTable()
        {
            // Rows come out in ascending time order because they are read from the SortedList; the
            // time column comes first, then one column per field typed by its FieldType.
            DataTable result = new DataTable();
            result.Columns.Add(new DataColumn("时间", typeof(DateTime)));
            foreach (var col in Fields)
                result.Columns.Add(col.FieldName, col.FieldType);

            DataRow row = null;

            foreach (var trow in this.row)
            {
                row = result.NewRow();
                foreach (var item in trow.Value.Items)
                    row[item.Key.FieldName] = item.Value;
                row["时间"] = trow.Key;
                result.Rows.Add(row);
            }

            return result;
        }

        /// <summary>
        /// 添加行数据
        /// </summary>
        /// <param name="time"></param>
        /// <param name="row"></param>
        public void AddRow(DateTime time, TableRow row)
        {
            // Throws ArgumentException if the time is already present; nothing checks that the
            // row's items match Fields.
            this.row.Add(time, row);
        }

        /// <summary>
        /// 行
        /// </summary>
        public SortedList<DateTime, TableRow> Rows
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }

        /// <summary>
        /// 列
        /// </summary>
        public List<TableField> Fields
        {
            get
            {
                return fields;
            }
            set
            {
                fields = value;
            }
        }

        /// <summary>
        /// 创建空行
        /// </summary>
        /// <returns></returns>
        public TableRow CreateTableRow()
        {
            // Cells start as NaN, which stands for unset.
            TableRow ret = new TableRow();
            // The row shares the TableField instances of Fields in the same order, which
            // SummaryRow relies on when it reads cells by position.
            foreach (var field in Fields)
                ret.AddItem(field, double.NaN);
            return ret;
        }

        /// <summary>
        /// 内容行
        /// </summary>
        protected SortedList<DateTime, TableRow> row = new SortedList<DateTime, TableRow>();

        /// <summary>
        /// 字段
        /// </summary>
        protected List<TableField> fields = new List<TableField>();

        public TableContent()
        {

        }
        /// <summary>
        /// 表字段
        /// </summary>
        public class TableField
        {
            public TableField(string fieldname, Type fieldtype)
            {
                this.FieldName = fieldname;
                this.FieldType = fieldtype;
            }

            public Type FieldType
            {
                get;
                set;
            }

            public string FieldName
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 表示一行数据
        /// </summary>
        public class TableRow
        {
            /// <summary>
            /// 数值
            /// </summary>
            protected List<KeyValuePair<TableField, double>> items = null;

            public TableRow()
            {

            }

            /// <summary>
            /// 添加内容项
            /// </summary>
            /// <param name="field">内容字段</param>
            /// <param name="val">值</param> 
            public void AddItem(TableField field, double val)
            {
                // The list is created on the first AddItem, so a row made with the parameterless
                // constructor has null Items until an item is added, and its indexers need an item
                // first.
                if (items == null)
                    items = new List<KeyValuePair<TableField, double>>();
                // TableField does not override Equals, so this check compares instances: the same
                // TableField twice throws TableFieldRepeat, but two distinct fields with one name
                // are both accepted.
                var cmb = items.Where(d => d.Key.Equals(field));
                if (cmb.Count() > 0)
                    throw new TableFieldRepeat("表字段重复. ") { Field = field };

                var ret = new KeyValuePair<TableField, double>(field, val);
                items.Add(ret);


            }

            /// <summary>
            /// 获取或设置数
            /// </summary>
            /// <param name="name">字段名</param>
            /// <returns></returns>
            public double this[string name]
            {
                get
                {
                    double ret = double.NaN;
                    // The first item with this name wins; a missing name yields NaN, the same
                    // value an unset cell holds, so the two cases cannot be told apart here.
                    var query = items.AsEnumerable().Where(d => d.Key.FieldName.Equals(name)).Select(d => d.Value);
                    if (query.Count() > 0)
                        ret = query.First();
                    return ret;
                }
                set
                {
                    var query = items.AsEnumerable().Where(d => d.Key.FieldName.Equals(name));
                    // When no field has this name the write is ignored without error.
                    if (query.Count() > 0)
                    {
                        // The cell is replaced whether it is unset (NaN) or already holds a number.
                        TableField fd = query.First().Key;
                        items.Remove(query.First());

                        // The item is removed and appended again, so a written field moves to the
                        // end of Items and index-based access shifts.
                        this.AddItem(fd, value);

                    }

                }
            }

            /// <summary>
            /// 获取或设置数据
            /// </summary>
            /// <param name="index">索引号</param>
            /// <returns></returns>
            public double this[int index]
            {
                get
                {
                    // The index only picks a field name and the name lookup picks the cell, so
                    // with duplicate names both positions reach the first cell of that name; an
                    // index outside Items throws ArgumentOutOfRangeException.
                    return this[items[index].Key.FieldName];
                }
                set
                {

                    this[items[index].Key.FieldName] = value;
                }
            }

            /// <summary>
            /// 内容项
            /// </summary>
            public List<KeyValuePair<TableField, double>> Items
            {
                get
                {
                    return items;
                }
            }

            /// <summary>
            /// OperatorFunc gets the left and right cell values; OperatorValueFunc gets the
            /// caller's value first and the cell value second, which the scalar operators below
            /// rely on.
            /// </summary>
            public delegate double OperatorFunc(double left, double right);
            public delegate double OperatorValueFunc<T>(T val, double refVal);

            /// <summary>
            /// Pairs cells whose fields have the same name, so columns of two tables match by name;
            /// fields in only one row are dropped. Cost is left × right cells.
            /// </summary>
            public static TableRow Operator(TableRow left, TableRow right, OperatorFunc func)
            {
                // Any null argument gives a null result rather than an exception.
                TableRow ret = null;
                if (left != null && right != null && func != null)
                {
                    // The result keeps the left row's TableField instances in left order; if the
                    // right row holds two fields with one name, the same left field is added twice
                    // and AddItem throws TableFieldRepeat.
                    var query = (from d1 in left.items.AsEnumerable()
                                 from d2 in right.items.AsEnumerable()
                                 select new { V1 = d1, V2 = d2 }).Where(c => c.V1.Key.FieldName == c.V2.Key.FieldName).Select(c => new KeyValuePair<TableField, double>(c.V1.Key, func(c.V1.Value, c.V2.Value)));
                    ret = new TableRow();
                    foreach (var item in query)
                        ret.AddItem(item.Key, item.Value);
                }
                return ret;
            }

            public static TableRow Operator<T>(TableRow target, OperatorValueFunc<T> valueFunc, T val)
            {
                TableRow ret = null;
                if (target != null && valueFunc != null)
                {
                    // Each cell becomes valueFunc(val, cell) with its field and position kept; for
                    // example (l, r) => r - l with val 4 turns a cell of 10 into 6.
                    var query = (from d1 in target.items.AsEnumerable()
                                 select new { d1 }
                                 ).Select(c => new KeyValuePair<TableField, double>(c.d1.Key, valueFunc(val, c.d1.Value)));
                    ret = new TableRow();
                    foreach (var item in query)
                        ret.AddItem(item.Key, item.Value);
                }
                return ret;
            }

        }


        /// <summary>
        /// 按时间汇总
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public delegate DateTime SummaryTime(DateTime target);

        /// <summary>
        ///     汇总类型
        /// </summary>
        public enum SummaryType
        {
            Sum = 0,
            Average = 1,
            Min = 2,
            Max = 3,
        }

        /// <summary>
        /// summaryFunc maps each row time to a group key, for example t =&gt; t.Date for one group
        /// per day; with Average, rows at 01:00 holding 2 and 13:00 holding 4 become one midnight
        /// row holding 3. A null summaryFunc gives null.
        /// </summary>
        public TableContent SummaryContent(SummaryTime summaryFunc, SummaryType st)
        {
            TableContent result = null;
            if (summaryFunc != null)
            {
                //汇总
                var query = from i in this.row
                            group i by summaryFunc(i.Key) into d
                            select new
                            {
                                key = d.Key,
                                val = SummaryRow(d.ToList(), st, () =>
                                    {
                                        // The factory only supplies the field order and keys for
                                        // SummaryRow, so a fresh empty row per group is enough.
                                        return this.CreateTableRow();
                                    })
                            };
                result = new TableContent();
                // The result gets a new list holding the same TableField instances as this table.
                result.Fields.AddRange(this.Fields.ToList());
                query.ToList().ForEach(e => { result.Rows.Add(e.key, e.val); });
            }
            return result;
        }



        /// <summary>
        ///     汇总行
        /// </summary>
        /// <param name="items">汇总</param>
        /// <param name="st">汇总</param>
        /// <param name="func">行工厂</param>
        /// <returns></returns>
        public static TableRow SummaryRow(List<KeyValuePair<DateTime, TableRow>> items, SummaryType st, Func<TableRow> func)
        {
            TableRow ret = null;
            TableRow subRet = null;
            // Null items or func give null. The template row from func sets the column count and
            // field keys, and cell i of each input row is read by position, so all rows must list
            // fields in the template's order; a shorter row throws ArgumentOutOfRangeException.
            if (items != null && func != null)
            {
                ret = func();
                int colNum = ret.Items.Count();
                subRet = new TableRow();
                // NaN cells are not skipped, so one unset cell makes Sum and Average NaN for that
                // column.
                for (int i = 0; i < colNum; i++)
                    switch (st)
                    {
                        // On an empty items list Sum gives 0 per column while Average, Max and Min
                        // throw InvalidOperationException; SummaryContent never passes an empty
                        // group.
                        case SummaryType.Sum:
                            subRet.AddItem(ret.Items[i].Key, items.Sum(e => e.Value.Items[i].Value));
                            break;
                        case SummaryType.Average:
                            subRet.AddItem(ret.Items[i].Key, items.Average(e => e.Value.Items[i].Value));
                            break;
                        case SummaryType.Max:
                            subRet.AddItem(ret.Items[i].Key, items.Max(e => e.Value.Items[i].Value));
                            break;
                        case SummaryType.Min:
                            subRet.AddItem(ret.Items[i].Key, items.Min(e => e.Value.Items[i].Value));
                            break;
                        default:
                            break;
                    }
            }
            return subRet;
        }

        #region 矩阵计算

        /// <summary>
        /// Only times present in both tables are combined, and only the left fields whose names
        /// the right table has too.
        /// </summary>
        public static TableContent Operator(TableContent left, TableContent right, TableRow.OperatorFunc func)
        {
            TableContent result = null;
            if (left != null && right != null && func != null)
            {
                // Every left row is compared with every right row, so the cost grows as left rows
                // times right rows; each matched pair is combined by TableRow.Operator.
                var query = (from d1 in left.row.AsEnumerable()
                             from d2 in right.row.AsEnumerable()
                             select new { D1 = d1, D2 = d2 }
                            ).Where(c => c.D1.Key.Equals(c.D2.Key))
                            .Select(c => new KeyValuePair<DateTime, TableRow>(c.D1.Key, TableRow.Operator(c.D1.Value, c.D2.Value, func)));
                result = new TableContent();
                // Left instances and order are kept; for example left fields a, b, c and right
                // fields b, c, d give b, c.
                result.Fields.AddRange(left.Fields.Where(f => right.Fields.Any(r => r.FieldName == f.FieldName)));
                foreach (var col in query)
                    result.row.Add(col.Key, col.Value);
            }
            return result;
        }

        /// <summary>
        /// The result keeps the target's Fields.
        /// </summary>
        public static TableContent Operator<T>(TableContent target, TableRow.OperatorValueFunc<T> func, T val)
        {
            TableContent retTable = null;
            if (target != null && func != null)
            {
                var query = (from d in target.row
                             select new
                             {
                                 time = d.Key,
                                 row = TableRow.Operator(d.Value, func, val)
                             }).Select(
                             d => new
                                KeyValuePair<DateTime, TableRow>(d.time, d.row)
                            );
                retTable = new TableContent();
                // Fields shares the target's TableField instances, as do the rows
                // TableRow.Operator builds.
                retTable.Fields.AddRange(target.Fields);
                foreach (var d in query)
                    retTable.row.Add(d.Key, d.Value);

            }
            return retTable;
        }


        #region 基础运算

        /// <summary>
        /// The table operators give null when either side is null; the scalar ones hand v to
        /// Operator&lt;T&gt;, which gives null for a null table and passes v as l and the cell as
        /// r.
        /// </summary>
        public static TableContent operator +(TableContent left, TableContent right)
        {
            TableContent result = null;
            if (left != null && right != null)
                result = Operator(left, right, (l, r) => { return l + r; });
            return result;
        }
        public static TableContent operator +(TableContent left, double v)
        {
            return Operator(left, (l, r) => { return l + r; }, v);
        }



        public static TableContent operator -(TableContent left, TableContent right)
        {
            TableContent result = null;
            if (left != null && right != null)
                result = Operator(left, right, (l, r) => { return l - r; });
            return result;
        }

        public static TableContent operator -(TableContent left, double v)
        {
            // l is v and r is the cell, so the cell minus v is computed: a cell of 10 with v 4
            // gives 6.
            return Operator(left, (l, r) => { return r - l; }, v);
        }



        public static TableContent operator *(TableContent left, TableContent right)
        {
            TableContent result = null;
            if (left != null && right != null)
                result = Operator(left, right, (l, r) => { return l * r; });
            return result;
        }

        public static TableContent operator *(TableContent left, double v)
        {
            return Operator(left, (l, r) => { return l * r; }, v);
        }



        public static TableContent operator /(TableContent left, TableContent right)
        {
            TableContent result = null;
            if (left != null && right != null)
                result = Operator(left, right, (l, r) => { return l / r; });
            return result;
        }

        public static TableContent operator /(TableContent left, double v)
        {
            // As with subtraction the cell is divided by v: 10 with v 4 gives 2.5, and v of 0
            // gives infinity or NaN under double rules rather than an exception.
            return Operator(left, (l, r) => { return r / l; }, v);
        }

        #endregion

        #endregion
    }
}
