/*
 * Holds metadata for one table in the local SQLite database, and provides static helpers that
 * create, empty, drop, probe, read and bulk-insert such tables on a connection the caller
 * supplies. Each data table has an autoincrement id, an INTEGER 时间 column and one REAL column per
 * data name. Column names pass through DBKeywordUtils.Normalize on the way in and UnNormalize on
 * the way out. Table names are double-quoted by QuoteName. The helpers do not open the connection
 * themselves; SqlConnectionLockedJust opens it when it is not already open.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;

using GalnoLin.Data;
using Norronor.Core.Entity;
using Norronor.Core.Utils;

namespace GalnoLin.IO
{
    // 本地数据库中的表
    public class LocalTable
    {
        protected string unit       = string.Empty;
        protected string source     = string.Empty;
        protected long hid          = 0l;
        /// <summary>
        /// Defaults to the moment the object is constructed.
        /// </summary>
        protected DateTime updateTime = DateTime.Now;
        protected int t_flag        = 0;
        protected string dataExplain = string.Empty;
        protected DataTable result = null;

        public LocalTable() { }

        public string Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
            }
        }
        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
            }
        }
        public long HeaderID
        {
            get
            {
                return this.hid;
            }
            set
            {
                this.hid = value;
            }
        }
        public DateTime UpdateTime
        {
            get
            {
                return this.updateTime;
            }
            set
            {
                this.updateTime = value;
            }
        }
        public int Flag
        {
            get
            {
                return this.t_flag;
            }
            set
            {
                this.t_flag = value;
            }
        }
        public string DataExplain
        {
            get
            {
                return this.dataExplain;
            }
            set
            {
                this.dataExplain = value;
            }
        }

        public DataTable Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }

        /// <summary>
        /// Wraps the name in double quotes and doubles any quote inside it, so a name such as a"b
        /// becomes "a""b" and is read as one identifier. A null name is treated as empty.
        /// </summary>
        private static string QuoteName(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        public static void CreateTable(string name, string[] columns, SQLiteConnection conn)
        {
            using (SQLiteCommand comm = conn.CreateCommand())
            {
                // For columns {a, b} the statement becomes create table if not exists "T"(id
                // INTEGER PRIMARY KEY AUTOINCREMENT, 时间 INTEGER,A REAL,B REAL), where A and B are
                // what Normalize returns, inserted unquoted. Because of if not exists, an existing
                // table with other columns is left as it is.
                string c = "create table if not exists " + QuoteName(name) + "(id INTEGER PRIMARY KEY AUTOINCREMENT";

                c += ", 时间 INTEGER";

                // An empty columns array gives a table with only id and 时间.
                for (int i = 0; i < columns.Length; i++ )
                {
                    c += ",";
                    c += DBKeywordUtils.Normalize(columns[i]) + " REAL";
                }

                c += ")";

                comm.CommandText = c;
                comm.ExecuteNonQuery();

            }
        }

        public static void DeleteAllData(string name, SQLiteConnection conn)
        {
            using (SQLiteCommand comm = conn.CreateCommand())
            {
                // Removes every row but keeps the table; with AUTOINCREMENT, SQLite keeps its
                // sequence counter, so new ids continue past the highest id used before.
                string c = "delete from " + QuoteName(name);

                comm.CommandText = c;
                comm.ExecuteNonQuery();

            }
        }

        public static void DropTable(string name, SQLiteConnection conn)
        {
            using (SQLiteCommand comm = conn.CreateCommand())
            {
                // if exists makes dropping a missing table a no-op instead of an error.
                string c = "drop table if exists  " + QuoteName(name);

                comm.CommandText = c;
                comm.ExecuteNonQuery();

            }
        }

        public static bool IsExistTable(string name, SQLiteConnection conn)
        {
            bool ret = false;

            using (SQLiteCommand comm = conn.CreateCommand())
            {
                // Matches any sqlite_master entry with that exact name, so an index, view or
                // trigger of the same name also counts as existing.
                string sql = "select count(*) from sqlite_master where name=@tablename";

                SQLiteParameter p = new SQLiteParameter("tablename", name);

                comm.Parameters.Add(p);
                comm.CommandText = sql;

                // Closed at once: an open statement keeps the table from being dropped.
                using (SQLiteDataReader reader = comm.ExecuteReader())
                {
                    // count(*) yields exactly one row; the value is parsed from its string form.
                    if (reader.Read() && int.Parse(reader[0].ToString()) != 0)
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 检查数据库连接状态，如果未打开则打开连接
        /// </summary>
        public static void SqlConnectionLockedJust(SQLiteConnection conn)
        {
            // Any state other than Open, including Closed, leads to an Open() call; an already
            // open connection is left untouched.
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
        }
       
        /// <summary>
        /// 克隆数据库中结果
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTable(string table_name, int begin, int end, SQLiteConnection conn)
        {
            DataTable temp = new DataTable();
            using (SQLiteCommand comm = conn.CreateCommand())
            {
                // A bound of 0 switches that side of the filter off. For example, begin 0 and end
                // 0 return every row, and begin 100 with end 0 returns rows whose 时间 is 100 or
                // more.
                comm.CommandText = "select * from " + QuoteName(table_name) + " where ( @beginTime = 0 or 时间 >= @beginTime ) and ( @endTime = 0 or 时间 <= @endTime ) ";
        
                SQLiteParameter beginTimeParam = new SQLiteParameter("beginTime", DbType.Int32);
                beginTimeParam.Direction = ParameterDirection.Input;
                beginTimeParam.Value = begin;

                comm.Parameters.Add(beginTimeParam);

                SQLiteParameter endTimeParam = new SQLiteParameter("endTime", DbType.Int32);
                endTimeParam.Direction = ParameterDirection.Input;
                endTimeParam.Value = end;

                comm.Parameters.Add(endTimeParam);

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(comm);
                // FillSchema loads the primary key and column types first, so Fill builds rows
                // with that schema.
                adapter.FillSchema(temp, SchemaType.Source);
                adapter.Fill(temp);

                // Renamed here, before the lookups of id and 时间 below, which therefore use the
                // un-normalized names.
                foreach (DataColumn dc in temp.Columns)
                {
                    dc.ColumnName = DBKeywordUtils.UnNormalize(dc.ColumnName);
                }

                if (temp != null)
                {
                    // The primary key must be cleared first, because a DataTable refuses to remove
                    // a column that is part of its primary key.
                    temp.PrimaryKey = null;
                    temp.Columns.Remove("id");                    
                    // temp is replaced by ChangeColumnType's result, so the caller receives that
                    // table, without id, with 时间 requested as string.
                    temp = NorronorTableData.ChangeColumnType(temp, typeof(string), "时间");
                }
            }

            return temp;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="table_name">表名</param>
        /// <param name="dt">数据表</param>
        public static int InsertData(string table_name, DataTable dt, int timetype, SQLiteConnection conn)
        {
            // The caller's table is renamed in place, so dt still has the normalized names after
            // this method returns.
            foreach (DataColumn dc in dt.Columns)
            {
                dc.ColumnName = DBKeywordUtils.Normalize(dc.ColumnName);
            }

            using (SQLiteCommand comm = conn.CreateCommand())
            {
                comm.CommandText = "select * from " + QuoteName(table_name);
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(comm))
                {                    
                    SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
                    adapter.InsertCommand = builder.GetInsertCommand();

                    // Filled with all existing rows so that Update sees them as Unchanged and
                    // writes only the rows imported below.
                    DataTable now = new DataTable();
                    adapter.FillSchema(now, SchemaType.Source);
                    adapter.Fill(now);

                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        // The command built by the builder has to be enlisted in the transaction
                        // explicitly.
                        adapter.InsertCommand.Transaction = trans;

                        foreach (DataRow dr in dt.Rows)
                        {

                            // Only the first column's value is checked against the given TimeType;
                            // rows that fail are skipped without error and are not counted in the
                            // result.
                            if (DateTimeUtils.IsValidDateTimeString(dr[0].ToString(), (TimeType)timetype) == true)
                            {
                                // ImportRow copies values by column name, which is why dt's
                                // columns were normalized first. It keeps the source row's state,
                                // so only rows that are Added in dt are inserted by Update.
                                now.ImportRow(dr);
                            }

                        }

                        // Runs the insert command once per Added row. If an exception is thrown
                        // before Commit, disposing the transaction rolls the inserts back.
                        int rows = adapter.Update(now);

                        trans.Commit();

                        return rows;                        
                    }
                }
            }
        }

    }
}
