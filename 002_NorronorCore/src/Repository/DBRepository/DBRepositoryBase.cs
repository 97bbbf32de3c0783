/*
 * Shared operations for repositories that each own one table in the SQLite file table.db: checking
 * that the table exists, dropping it and listing its columns. Subclasses only supply TableName.
 * Every call opens and closes its own connection, so no connection state is shared between calls.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Norronor.Core.Repository.DBRepository
{
    abstract class DBRepositoryBase
    {
        #region Constants
        /// <summary>
        /// This is a relative file name, so the database file used depends on the process's current
        /// working directory.
        /// </summary>
        public const string connectionString = "Data Source=table.db";
        #endregion

        #region DataMembers
        public abstract string TableName { get; }
        #endregion

        #region Opertion
        /// <summary>
        /// Counts the sqlite_master entries with this name. That covers tables and also indexes,
        /// views and triggers, and any nonzero count returns true.
        /// </summary>
        public bool IsExist
        {
            get
            {
                using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = "select count(*) from sqlite_master where name=@tablename";
                        SQLiteParameter parameter = new SQLiteParameter("tablename", this.TableName);
                        cmd.Parameters.Add(parameter);
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {

                            if (reader.Read())
                            {
                                return int.Parse(reader[0].ToString()) != 0;
                            }
                        }

                    }
                }
                return false;
            }
        }
        public void Drop()
        {
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand())
                {
                    // Dropping a table that does not exist raises a SQLite error, so call IsExist
                    // first when the table may be absent.
                    cmd.CommandText = "drop table " + TableName;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        public List<string> GetColumns()
        {
            List<string> ret = new List<string>();
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA table_info('" + TableName + "')";
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ret.Add(reader["name"].ToString());
                        }
                    }
                }
            }
            return ret;
        }
        #endregion
    }
}
