/*
 * Reads and writes the operation_tags table, which pairs a module name with an operation id.
 * FindByModule looks up one row by module, and Insert adds a row. Each call uses its own
 * connection through the base class's connection string.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Norronor.Core.Entity.Persistence;

namespace Norronor.Core.Repository.DBRepository
{
    class OpTagsRepository : DBRepositoryBase
    {
        private const string m_tablename = "operation_tags";
        public override string TableName
        {
            get
            {
                return m_tablename;
            }
        }
        /// <summary>
        /// Returns an OperationTag built from the first matching row, or null when no row has that
        /// module. opid is read as a 32-bit integer.
        /// </summary>
        internal OperationTag FindByModule(string moduleName)
        {
            OperationTag ret = null;
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    command.CommandText = "select * from operation_tags where  module =@module";
                    SQLiteParameter moduleParam = new SQLiteParameter("@module", DbType.String);
                    moduleParam.Value = moduleName;
                    command.Parameters.Add(moduleParam);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            string module = reader["module"].ToString();
                            int opId = reader.GetInt32(reader.GetOrdinal("opid"));
                            ret = new OperationTag(module, opId);
                        }
                    }
                }
            }
            return ret;
        }
        internal int Insert(OperationTag optag)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
            {
                cnn.Open();
                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    // The values list names no columns, so the table's columns must be module and
                    // then opid, in that order. Nothing here checks for an existing module, so
                    // whether a duplicate is stored depends on the table's own constraints.
                    // Returns the number of rows affected.
                    command.CommandText = "insert into operation_tags values (@module,@opid)";
                    SQLiteParameter moduleParam = new SQLiteParameter("@module", DbType.String);
                    moduleParam.Value = optag.Module;
                    SQLiteParameter opidParam = new SQLiteParameter("@opid", DbType.Int32);
                    opidParam.Value = optag.OpId;
                    command.Parameters.Add(moduleParam);
                    command.Parameters.Add(opidParam);
                    return command.ExecuteNonQuery();
                }
            }
        }
    }
}
