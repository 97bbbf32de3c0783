/*
 * Maps rows of the tableinfo table to an object and back. GetFormID reads one row by id, AddItem
 * inserts a row, and UpdateItem rewrites every mapped column of the row with a matching id.
 * UpdateTime, TimeType and Quality live only in memory: none of these helpers reads or writes
 * them. COLUMNID and UPDATE_TYPE are read-only aliases of ColumnID and UpdateFreq.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;

namespace GalnoLin.IO
{
    // 指示哪一张数据表可以在线更新
    public class TableInfo
    {
        protected long   id = 0l;
        protected int    column_id = 0;
        /// <summary>
        /// Defaults to today's date at midnight.
        /// </summary>
        protected DateTime updateTime = DateTime.Today;
        protected string ftp = string.Empty;
        protected string source = string.Empty;
        protected string info = string.Empty;
        protected string unit = string.Empty;
        protected string tablename = string.Empty;
        protected string version = string.Empty;
        protected int timetype = 0;
        protected int quality = 0;
        protected int updateFreq = 0;

        public TableInfo(){}

        public long ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        // 版本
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

        public string FTP
        {
            get
            {
                return this.ftp;
            }
            set
            {
                this.ftp = value;
            }
        }

        public int ColumnID
        {
            get
            {
                return this.column_id;
            }
            set
            {
                this.column_id = value;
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
                this.source  = value;
            }
        }

        public string Info
        {
            get
            {
                return this.info;
            }
            set
            {
                this.info = value;
            }
        }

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

        public string TableName
        {
            get
            {
                return this.tablename;
            }
            set
            {
                this.tablename = value;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        public int TimeType
        {
            get
            {
                return this.timetype;
            }
            set
            {
                this.timetype = value;
            }
        }

        public int Quality
        {
            get
            {
                return this.quality;
            }
            set
            {
                this.quality = value;
            }
        }

        public int UpdateFreq
        {
            get
            {
                return this.updateFreq;
            }
            set
            {
                this.updateFreq = value;
            }
        }

        /// <summary>
        /// DBNative's names: the header block and the update type (the update_type column).
        /// </summary>
        public int COLUMNID
        {
            get { return ColumnID; }
        }

        public int UPDATE_TYPE
        {
            get { return UpdateFreq; }
        }

        /// <summary>
        /// Returns null when no row matches. The id is read by name and parsed from its string
        /// form. The other columns are read by position with typed getters, so their indexes, ftp
        /// at 1 through update_type at 8, must follow the order of the select list.
        /// </summary>
        public static TableInfo GetFormID(long id, SQLiteConnection conn)
        {
            
            TableInfo o = null;
            string sql = "select id, ftp, column_id, source, info, unit, table_name, table_version, update_type from tableinfo where id=@id";
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            SQLiteParameter p = new SQLiteParameter("@id", DbType.Int32);
            p.Value = id;

            cmd.Parameters.Add(p);
            SQLiteDataReader read =  cmd.ExecuteReader();
            if (read.Read())
            {
                o = new TableInfo();
                o.id = long.Parse(read["id"].ToString());
                o.ftp = read.GetString(1);
                o.column_id = read.GetInt32(2);
                o.source = read.GetString(3);
                o.info = read.GetString(4);
                o.unit = read.GetString(5);
                o.tablename = read.GetString(6);
                o.version = read.GetString(7);
                o.updateFreq = read.GetInt32(8);
            }
            // Closing the reader releases the statement it holds on the connection.
            read.Close();

            return o;
        }

        public static bool AddItem(TableInfo ti, SQLiteConnection conn)
        {
            bool rs = false;
            StringBuilder sb = new StringBuilder("insert into tableinfo(id, ftp, column_id, source, info, unit, table_name, table_version, update_type) values (");

            sb.Append("@id, @ftp, @column_id, @source, @info, @unit, @table_name, @table_version, @update_type)");
            // Parameters are matched to the SQL by name, but their values are assigned by index
            // below, so reordering this array means reordering those assignments too.
            SQLiteParameter[] p = {  
                                    new SQLiteParameter("@id", DbType.UInt32),
                                    new SQLiteParameter("@ftp", DbType.String),
                                    new SQLiteParameter("@column_id", DbType.Int32),
                                    new SQLiteParameter("@source", DbType.String),
                                    new SQLiteParameter("@info", DbType.String),
                                    new SQLiteParameter("@unit", DbType.String),
                                    new SQLiteParameter("@table_name", DbType.String),
                                    new SQLiteParameter("@table_version", DbType.String),
                                    new SQLiteParameter("@update_type", DbType.Int32)
                                  };
            p[0].Value = ti.ID;
            p[1].Value = ti.FTP;
            p[2].Value = ti.ColumnID;
            p[3].Value = ti.Source;
            p[4].Value = ti.Info;
            p[5].Value = ti.Unit;
            p[6].Value = ti.TableName;
            p[7].Value = ti.Version;
            p[8].Value = ti.UpdateFreq;
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), conn);
            cmd.Parameters.AddRange(p);
            // ExecuteNonQuery returns 1 for a successful insert, so this returns true only when
            // a row was inserted. A duplicate id throws instead of returning.
            rs = cmd.ExecuteNonQuery() == 0 ? false : true;

            return rs;
        }

        /// <summary>
        /// Overwrites every mapped column of the row whose id equals ti.ID. Nothing is returned, so
        /// the caller cannot tell whether any row matched.
        /// </summary>
        public static void UpdateItem(TableInfo ti, SQLiteConnection conn)
        {
            StringBuilder sb = new StringBuilder("update tableinfo set table_version=@version, ftp=@ftp, column_id=@cid, source=@source, info=@info, unit=@unit, table_name=@tn, update_type=@utype");

            sb.Append(" where id=@table_id");

            // The first eight parameters set columns; @table_id, filled from ti.ID, only selects
            // the row.
            SQLiteParameter[] p = { 
                                    new SQLiteParameter("@version", DbType.String), 
                                    new SQLiteParameter("@ftp", DbType.String), 
                                    new SQLiteParameter("@cid", DbType.Int32),
                                    new SQLiteParameter("@source", DbType.String),
                                    new SQLiteParameter("@info", DbType.String),
                                    new SQLiteParameter("@unit", DbType.String),
                                    new SQLiteParameter("@tn", DbType.String),
                                    new SQLiteParameter("@utype", DbType.Int32),
                                    new SQLiteParameter("@table_id", DbType.Int32)
                                };
            p[0].Value = ti.Version;
            p[1].Value = ti.FTP;
            p[2].Value = ti.ColumnID;
            p[3].Value = ti.Source;
            p[4].Value = ti.Info;
            p[5].Value = ti.Unit;
            p[6].Value = ti.TableName;
            p[7].Value = ti.UpdateFreq;
            p[8].Value = ti.ID;

            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), conn);
            cmd.Parameters.AddRange(p);
            // The count of affected rows is discarded.
            cmd.ExecuteNonQuery();
        }
    }
}
