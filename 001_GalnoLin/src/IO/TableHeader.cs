/*
 * Keeps header names in table_headers, one row per name, with the rows of a header block sharing
 * one id. InsertItem adds a single row; GetFormID gathers every name of a block back into an
 * array, in the order the reader returns them, since the query has no ordering.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace GalnoLin.IO
{
    /// <summary>
    /// The header names of one header block, kept in table_headers (id, name).
    /// </summary>
    public class TableHeader
    {
        /// <summary>
        /// Never empty when built by GetFormID, which returns null instead.
        /// </summary>
        public string[] HEADERS { get; private set; }

        public static void InsertItem(int id, string name, SQLiteConnection conn)
        {
            using (SQLiteCommand cmd = new SQLiteCommand("insert into table_headers (id, name) values (@id, @name)", conn))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@name", name);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Null when the block has no headers.
        /// </summary>
        public static TableHeader GetFormID(int id, SQLiteConnection conn)
        {
            List<string> names = new List<string>();
            using (SQLiteCommand cmd = new SQLiteCommand("select name from table_headers where id = @id", conn))
            {
                cmd.Parameters.AddWithValue("@id", id);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                }
            }
            // An id with no rows gives null, so CacheTable keeps only its 时间 column.
            return names.Count == 0 ? null : new TableHeader { HEADERS = names.ToArray() };
        }
    }
}
