using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;

using GalnoLin.Data;

namespace GalnoLin.IO
{
    // 本地数据库中的表
    public class LocalTable
    {
        protected string unit       = string.Empty;
        protected string source     = string.Empty;
        protected long hid          = 0l;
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
        /// The two arrays are parallel: character i is stored as token i, so the order and length
        /// must stay matched. "'" appears twice, so its second entry never matches anything.
        /// </summary>
        private static string[] shishiEncodingColumnName = { "-","%","/","'","\"","(",")","&","[","]","~","\\","*","<",">","=","^","#",".","+",":","!","·","$","|",",","?",";","\'","{","}" };
        private static string[] shishiUnEncodingColumnName = { "__A__", "__B__", "__C__", "__D__", "__E__", "__F__", "__G__", "__H__", "__I__", "__J__", "__K__", "__L__", "__M__", "__N__", "__O__", "__P__", "__Q__", "__R__", "__S__", "__T__", "__U__", "__V__", "__W__", "__X__", "__Y__", "__Z__", "__AA__", "__AB__", "__AC__", "__AD__", "__AE__" };

        private static string QuoteName(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Turns a free-form header into an unquoted SQL column name. A leading digit gets "num_"
        /// and each listed character becomes its token, for example "1-a" becomes "num_1__A__a".
        /// Calling it on a null name throws.
        /// </summary>
        private static string CreateEncodingColumnName(string name)
        {
            string c = name;

            // Checks name, not c, so only the original leading character decides the prefix.
            if(name != string.Empty && name[0] >= '0' && name[0] <= '9')
            {
                c = "num_" + name;
            }

            for (int i = 0; i < shishiEncodingColumnName.Length; i++)
            {
                if (c.Contains(shishiEncodingColumnName[i]))
                    c = c.Replace(shishiEncodingColumnName[i], shishiUnEncodingColumnName[i]);
            }

            return c;
        }

        /// <summary>
        /// Reverses CreateEncodingColumnName. A name that really starts with "num_" or already
        /// contains a token will not round-trip.
        /// </summary>
        private static string GetUnEncodingColumnName(string name)
        {
            string c = string.Empty;
            c = name;

            // A name of exactly "num_" is left as is, because the length must exceed 4.
            if(!string.IsNullOrEmpty(name) && name.Length > 4 && name.Substring(0, 4).Equals("num_"))
            {
                c = name.Substring(4);
            }

            // Decoding runs in array order, so "__A__" is replaced before "__AA__". A name holding
            // "__AA__" comes back as "-A__" instead of "{".
            for (int i = 0; i < shishiUnEncodingColumnName.Length; i++)
            {
                if (c.Contains(shishiUnEncodingColumnName[i]))
                    c = c.Replace(shishiUnEncodingColumnName[i], shishiEncodingColumnName[i]);
            }

            return c;
        }

        public static void CreateTable(string name, string[] columns, SQLiteConnection conn)
        {
            using (SQLiteCommand comm = conn.CreateCommand())
            {
                // The table name is quoted; column names are added unquoted after encoding, so any
                // character not in the table, such as a space, still breaks the statement.
                string c = "create table if not exists " + QuoteName(name) + "(id INTEGER PRIMARY KEY AUTOINCREMENT";

                c += ", 时间 INTEGER";

                for (int i = 0; i < columns.Length; i++ )
                {
                    c += ",";
                    c += CreateEncodingColumnName(columns[i]) + " REAL";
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
                string c = "delete from " + QuoteName(name);

                comm.CommandText = c;
                comm.ExecuteNonQuery();

            }
        }

        public static void DropTable(string name, SQLiteConnection conn)
        {
            using (SQLiteCommand comm = conn.CreateCommand())
            {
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
                string sql = "select count(*) from sqlite_master where name=@tablename";

                SQLiteParameter p = new SQLiteParameter("tablename", name);

                comm.Parameters.Add(p);
                comm.CommandText = sql;

                // The reader is never closed here; SQLite may keep the statement open until it is
                // collected.
                SQLiteDataReader reader = comm.ExecuteReader();

                if (reader.Read() && int.Parse(reader[0].ToString()) != 0)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// 检查数据库连接状态，如果未打开则打开连接
        /// </summary>
        public static void SqlConnectionLockedJust(SQLiteConnection conn)
        {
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
                // A bound of 0 disables that side of the filter, so passing 0 and 0 returns every
                // row.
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
                adapter.FillSchema(temp, SchemaType.Source);
                adapter.Fill(temp);

                // Columns are renamed back to display names before "id" is removed and 时间 is
                // converted, so those names must survive decoding unchanged.
                foreach (DataColumn dc in temp.Columns)
                {
                    dc.ColumnName = GetUnEncodingColumnName(dc.ColumnName);
                }

                if (temp != null)
                {
                    temp.PrimaryKey = null;
                    temp.Columns.Remove("id");                    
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
            // This renames the caller's DataTable columns in place; the caller's dt keeps the
            // encoded names afterward.
            foreach (DataColumn dc in dt.Columns)
            {
                dc.ColumnName = CreateEncodingColumnName(dc.ColumnName);
            }

            using (SQLiteCommand comm = conn.CreateCommand())
            {
                comm.CommandText = "select * from " + QuoteName(table_name);
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(comm))
                {                    
                    SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
                    adapter.InsertCommand = builder.GetInsertCommand();

                    DataTable now = new DataTable();
                    adapter.FillSchema(now, SchemaType.Source);
                    // Loads every existing row only to get a matching schema, so the cost grows
                    // with the table size.
                    adapter.Fill(now);

                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        adapter.InsertCommand.Transaction = trans;

                        foreach (DataRow dr in dt.Rows)
                        {

                            // The first column of each row is taken as the time and checked
                            // against timetype; rows that fail the check are dropped silently.
                            if (NorronorTableData.DateTimeJust(dr[0].ToString(), timetype) == true)
                            {
                                // ImportRow matches columns by name, so dt's encoded names must
                                // equal the stored column names.
                                now.ImportRow(dr);
                            }

                        }

                        // Update inserts only the imported rows, since the loaded rows are
                        // unchanged. Returns the number of inserted rows, all committed in one
                        // transaction.
                        int rows = adapter.Update(now);

                        trans.Commit();

                        return rows;                        
                    }
                }
            }
        }

    }
}
