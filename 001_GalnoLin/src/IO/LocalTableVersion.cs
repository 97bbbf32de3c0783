/*
 * Maps a row of the table_version table, an id paired with a version string, and offers static
 * helpers that read, delete, update and upsert such rows on a connection the caller supplies. Each
 * helper builds its SQL from TableName and binds the id and the version as named parameters.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;

namespace GalnoLin.IO
{
   // 数据表版本，供一键更新时使用
    public class LocalTableVersion
    {
        protected long id = 0l;
        protected string version = null;

        public LocalTableVersion() { }

        /// <summary>
        /// A fixed name shared by every helper below.
        /// </summary>
        public static string TableName
        {
            get
            {
                return "table_version";
            }
        }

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

        /// <summary>
        /// Returns null when no row has that id; the returned ID is the argument itself, not a
        /// value read back from the row.
        /// </summary>
        public static LocalTableVersion GetTableVersion(long id, SQLiteConnection conn)
        {
            LocalTableVersion tv = null;
            StringBuilder sb = new StringBuilder("select id, version from ");

            sb.Append(TableName);
            sb.Append(" where id=@id");
            SQLiteParameter p = new SQLiteParameter("@id", DbType.Int32);
            p.Value = id;
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), conn);
            cmd.Parameters.Add(p);
            using (SQLiteDataReader read = cmd.ExecuteReader())
            {
                if (read.Read())
                {
                    tv = new LocalTableVersion();
                    tv.id = id;
                    tv.version = read["version"].ToString();
                }
            }

            return tv;
        }

        /// <summary>
        /// A missing id deletes nothing and raises no error.
        /// </summary>
        public static void DeleteByID(long id, SQLiteConnection conn)
        {
            StringBuilder sb = new StringBuilder("delete from ");

            sb.Append(TableName);
            sb.Append(" where id=@id");
            SQLiteParameter p = new SQLiteParameter("@id", DbType.Int32);
            p.Value = id;
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), conn);
            cmd.Parameters.Add(p);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes only a row that already exists; an unknown id matches nothing and no row is
        /// added, unlike AddItem.
        /// </summary>
        public static bool UpdateTableVersion(LocalTableVersion tv, SQLiteConnection conn)
        {
            bool rs = false;
            StringBuilder sb = new StringBuilder("update ");

            sb.Append(TableName);
            sb.Append(" set version=@ver where id=@id");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), conn);
            SQLiteParameter p0 = new SQLiteParameter("@ver", DbType.String);
            SQLiteParameter p1 = new SQLiteParameter("@id", DbType.Int32);
            p0.Value = tv.Version;
            p1.Value = tv.ID;
            cmd.Parameters.Add(p0);
            cmd.Parameters.Add(p1);
            rs = cmd.ExecuteNonQuery() == 0 ? true : false;

            return rs;
        }

        /// <summary>
        /// With insert or replace, a row that clashes on a primary or unique key, such as id if it
        /// is one, is removed and the new row is inserted, so this works as an upsert. The values
        /// are positional, so the table must have just these two columns, in id, version order.
        /// </summary>
        public static bool AddItem(LocalTableVersion tv, SQLiteConnection conn)
        {
            bool rs = false;
            StringBuilder sb = new StringBuilder("insert or replace into ");

            sb.Append(TableName);
            sb.Append(" values(@id, @ver)");
            SQLiteCommand cmd = new SQLiteCommand(sb.ToString(), conn);

            SQLiteParameter p0 = new SQLiteParameter("@id", DbType.Int32);
            SQLiteParameter p1 = new SQLiteParameter("@ver", DbType.String);
            p0.Value = tv.ID;
            p1.Value = tv.Version;
            cmd.Parameters.Add(p0);
            cmd.Parameters.Add(p1);
            cmd.ExecuteNonQuery();

            return rs;
        }
    }
}
