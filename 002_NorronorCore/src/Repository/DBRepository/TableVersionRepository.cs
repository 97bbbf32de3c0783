/*
 * Reads and writes one version string per table id in the SQLite table table_version. Each method
 * opens its own connection from the inherited connectionString and runs a single parameterised
 * statement. Insert adds a row, Update changes the version for an existing id, and FindById
 * returns it or null.
 */
using Norronor.Core.Entity.Persistence;
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;
namespace Norronor.Core.Repository.DBRepository
{
    class TableVersionRepository : DBRepositoryBase
    {
        private const string m_tablename = "table_version";
        public override string TableName
        {
            get
            {
                return m_tablename;
            }
        }
        /// <summary>
        /// 根据主键在数据库中查找
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        internal TableVersion FindById(long Id)
        {
            TableVersion ret = null;
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select * from table_version where  id =@id";
                    SQLiteParameter param_id = new SQLiteParameter("@id", DbType.Int32) { Value = Id };
                    cmd.Parameters.Add(param_id);
                    using (SQLiteDataReader sdr = cmd.ExecuteReader())
                    {
                        // Only the first matching row is read, so duplicate ids beyond it are
                        // ignored. With no match, ret stays null and callers must check for that.
                        if (sdr.Read())
                        {
                            string d_Version = sdr["version"].ToString();
                            ret = new TableVersion(Id, d_Version);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the number of rows changed. 0 means no row has that id, because an update never
        /// creates the row; call Insert for a new id.
        /// </summary>
        internal int Update(TableVersion version)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "update table_version set version=@version where id=@id";
                    SQLiteParameter param_id = new SQLiteParameter("@id", DbType.Int32) { Value = version.ID };
                    SQLiteParameter param_version = new SQLiteParameter("@version", DbType.String) { Value = version.Version };
                    cmd.Parameters.Add(param_id);
                    cmd.Parameters.Add(param_version);
                    return cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// 表格版本 数据行插入
        /// </summary>
        /// <param name="tableVersion"></param>
        /// <returns></returns>
        internal int Insert(TableVersion tableVersion)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    // No column list is given, so values fill the table's columns in declared
                    // order: id first, then version. A table with its columns in another order or
                    // count would misplace or reject them.
                    cmd.CommandText = "insert into table_version values (@id,@version)";
                    SQLiteParameter param_ID = new SQLiteParameter("@id", DbType.Int32) { Value = tableVersion.ID };
                    SQLiteParameter param_Version = new SQLiteParameter("@version", DbType.String) { Value = tableVersion.Version };
                    cmd.Parameters.Add(param_ID);
                    cmd.Parameters.Add(param_Version);
                    // Returns 1 for the single inserted row; a failing insert throws a
                    // SQLiteException rather than returning 0.
                    return cmd.ExecuteNonQuery();
                }
            }
        }


    }
}
