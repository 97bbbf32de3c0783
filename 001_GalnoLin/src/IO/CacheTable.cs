using System.Collections.Generic;
using System.Data.SQLite;

namespace GalnoLin.IO
{
    /// <summary>
    /// A table kept in table.db: its name, its columns (时间 first) and its tableinfo row.
    /// </summary>
    public class CacheTable
    {
        public string TABLE_NAME { get; private set; }

        public string[] TABLE_COLUMNS { get; private set; }

        public TableInfo TABLEINFO { get; private set; }

        /// <summary>
        /// The table's description from the server.
        /// </summary>
        public static TableInfo GetFromURL(long id)
        {
            return RemoteTableInfo.GetFromID(id).TableInfo;
        }

        /// <summary>
        /// Null when table.db has no tableinfo row for the table.
        /// </summary>
        public static CacheTable GetCacheTableFromID(long id)
        {
            SQLiteConnection conn = DBNative.GetInstance().CONNECTION;
            TableInfo info = TableInfo.GetFormID(id, conn);
            if (info == null)
            {
                return null;
            }
            List<string> columns = new List<string> { "时间" };
            TableHeader header = TableHeader.GetFormID(info.COLUMNID, conn);
            if (header != null)
            {
                columns.AddRange(header.HEADERS);
            }
            return new CacheTable { TABLE_NAME = info.TableName, TABLE_COLUMNS = columns.ToArray(), TABLEINFO = info };
        }
    }
}
