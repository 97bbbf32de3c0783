/*
 * Stores table header names in the SQLite table table_headers, one row per header, so many rows
 * share one table id. Each method opens its own connection from the inherited connectionString.
 * Create must have run before the table can be used. BulkInsert writes a list in one transaction,
 * FindMany reads back the names for an id, and Clear empties the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;

using Norronor.Core.Entity.Persistence;

namespace Norronor.Core.Repository.DBRepository
{
    class TableHeadeRepository : DBRepositoryBase
    {




        private const string m_tablename = "table_headers";
        public override string TableName
        {
            get { return m_tablename; }
        }

        
        private const string sql_insert = "insert into table_headers (id, name) values (@id, @name)";
        private const string sql_clear = "delete from table_headers";
        
        /// <summary>
        /// 批量插入表格头
        /// </summary>
        /// <param name="subjects">预添加表格头列表</param>
        public void BulkInsert(IList<TableHeaderItem> subjects)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                SQLiteTransaction trans = null;
                conn.Open();
                try
                {
                    // One transaction covers the whole list: either every header is written or, on
                    // any failure, none are and the error is rethrown.
                    trans = conn.BeginTransaction();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // The same command is reused for each item. doInsert resets the text and
                        // adds both parameters, and the Clear afterwards keeps the next item's
                        // parameters from piling onto these.
                        foreach (TableHeaderItem item in subjects)
                        {
                            doInsert(cmd, item);
                            cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                        // Committed only after every row has been inserted; an empty list commits
                        // an empty transaction.
                        trans.Commit();
                    }
                }
                catch (Exception)
                {
                    trans.Rollback();
                    throw;
                }

            }
        }
        /// <summary>
        /// 通过表格ID获取表格头
        /// </summary>
        /// <param name="id">表格ID</param>
        /// <returns></returns>
        internal List<TableHeaderItem> FindMany(long id)
        {
            List<TableHeaderItem> records = new List<TableHeaderItem>();
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select * from table_headers where id=@id";
                    SQLiteParameter _id = new SQLiteParameter("@id", DbType.Int32) { Value = id };
                    cmd.Parameters.Add(_id);

                    using (SQLiteDataReader sdr = cmd.ExecuteReader())
                    {
                        while (sdr.Read())
                        {
                            // Each row becomes an item carrying the requested id and the stored
                            // name. An id with no headers gives an empty list, not null, and with
                            // no ORDER BY the order is whatever SQLite returns.
                            records.Add(
                                new TableHeaderItem(id, sdr["name"].ToString() )
                                );  
                        }
                    }
                }

            }
            return records;
        }
        /// <summary>
        /// 清除所有表内所有数据
        /// </summary>
        /// <returns></returns>
        internal int Clear()
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql_clear;
                    // Returns the number of rows deleted; the table itself remains.
                    return cmd.ExecuteNonQuery();
                }
            }
        }
        internal void Create()
        {
            // The statement has no IF NOT EXISTS, so calling this when the table already exists
            // throws.
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    // Names are declared TEXT: the reader converts a value to the declared type, so
                    // a REAL name would read back as 0.
                    cmd.CommandText = "create table " + TableName + "(id REAL, name TEXT)";
                    cmd.ExecuteNonQuery();
                }
            }
        }
		
		
		/// <summary>
		/// Only prepares the command; the caller executes it and clears the parameters before the
		/// next item.
		/// </summary>
		private void doInsert(SQLiteCommand cmd, TableHeaderItem p)
        {
            cmd.CommandText = sql_insert;
            SQLiteParameter param_id = new SQLiteParameter("@id", DbType.UInt32) { Value = p.ID };
            cmd.Parameters.Add(param_id);
            SQLiteParameter param_name = new SQLiteParameter("@name", DbType.String) { Value = p.Name };
            cmd.Parameters.Add(param_name);
        }
    }
}
