/*
 * Manages one numeric data table per id in the SQLite file, named "TableName_ID_" followed by the
 * id. Create lays out the table, and GetDataTable reads it together with its schema. Clear empties
 * it. UpdateTable reads it, lets an IConverter change the rows in memory, and writes the changes
 * back.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Norronor.Core.Utils;

namespace Norronor.Core.Repository.DBRepository
{
    class TableRepository : DBRepositoryBase
    {
        #region Constructor
        private long _id;
        public override string TableName
        {
            get
            {
                return "TableName_ID_" + _id;
            }
        }
        public TableRepository(long id)
        {
            this._id = id;
        }
        #endregion

        #region Predicate
        /// <summary>
        /// FillSchema runs first so the DataTable gets the primary key and autoincrement settings
        /// before the rows are loaded.
        /// </summary>
        internal DataTable GetDataTable()
        {
            DataTable ret = new DataTable();
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "select * from " + TableName;
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                    {
                        adapter.FillSchema(ret, SchemaType.Source);
                        adapter.Fill(ret);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes all rows but keeps the table, and returns how many rows were deleted.
        /// </summary>
        internal int Clear()
        {
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "delete from " + TableName;
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Index 0 of columns is skipped because id and 时间 are always created. Each later entry
        /// becomes a REAL column after DBKeywordUtils.Normalize. For example, {"时间","A","B"} yields
        /// id, 时间, then Normalize("A") and Normalize("B") as REAL columns.
        /// </summary>
        public void Create(string[] columns)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand())
                {
                    string commandText = "create table " + TableName + "(id INTEGER PRIMARY KEY AUTOINCREMENT, 时间 INTEGER";
                    for (int i = 1; i < columns.Length; i++)
                        commandText += ("," + DBKeywordUtils.Normalize(columns[i]) + " REAL");
                    commandText += ")";
                    cmd.CommandText = commandText;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        internal int UpdateTable(IConverter converter)
        {
            DataTable dt = new DataTable();
            dt.TableName = TableName;
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = "select * from " + TableName;
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                    {
                        SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
                        adapter.Fill(dt);
                        converter.Convert(dt);
                        // The builder's insert, delete and update commands all join one
                        // transaction, so every change the converter made is written together. If
                        // Update throws, Commit is not reached. The returned count is the number
                        // of rows changed.
                        SQLiteTransaction transaction = cnn.BeginTransaction();
                        builder.GetInsertCommand().Transaction = transaction;
                        builder.GetDeleteCommand().Transaction = transaction;
                        builder.GetUpdateCommand().Transaction = transaction;
                        int ret = adapter.Update(dt);
                        transaction.Commit();
                        return ret;
                    }
                }
            }
        }

        #endregion
    }
}
