/*
 * Applies a batch of remote operations to the local SQLite database in one transaction. DoUpdate
 * groups the inherited Operations by table name. For each table, GroupUpdate loads the whole table
 * into a DataTable, replays that table's add, update and delete operations on it in memory, then
 * writes the changed rows back with generated SQL. UpdateOpTag then stores the highest applied
 * operation id, so the data changes and the new tag commit or roll back together.
 */
using Norronor.Core.Remote;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Norronor.Core.Entity.Transfer;
using log4net;

namespace Norronor.Core.DataSync.PullUpdates
{
    class IndustryTreeDataSync : DataSyncBase
    {
        /// <summary>
        /// Key of this module's row in operation_tags; UpdateOpTag matches the row by this value.
        /// </summary>
        const String m_module = "IndustryTreeDataSync";
        static readonly ILog log = LogManager.GetLogger(typeof(IndustryTreeDataSync));
        public override string Module
        {
            get { return m_module; }
        }
        internal override List<DataSyncOperate> GetUpdates(int opId)
        {
            return RemoteProxy.GetIndustryTreeDataUpdates(opId);
        }
        #region dataupdate
        internal override void DoUpdate()
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=table.db"))
            {
                conn.Open();
                SQLiteTransaction trans = conn.BeginTransaction();
                try
                {
                    var group = Operations.GroupBy(x => x.table_name);
                    foreach (var item in group)
                    {
                        GroupUpdate(conn, trans, item);
                    }
                    // Runs after every table is written and inside the same transaction, so a
                    // failure in any table also leaves the stored opid at its old value.
                    UpdateOpTag(conn, trans);
                    trans.Commit();
                    log.Info("产品链更新成功！");
                }
                catch (Exception ex)
                {
                    log.Error("Industry Update Failed, Rollback!");
                    log.Error(ex.Message);
                    log.Error(ex.StackTrace);
                    // Rollback discards every table change and the tag update; the exception then
                    // goes on to the caller.
                    trans.Rollback();
                    throw ex;
                }
            }
        }
        private void GroupUpdate(SQLiteConnection conn, SQLiteTransaction transaction, IGrouping<string, DataSyncOperate> item)
        {
            DataTable dt = new DataTable();
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                // The table name comes from the operation data, so it is quoted as an identifier
                // with any embedded double quotes doubled.
                cmd.CommandText = "select * from \"" + (item.Key ?? string.Empty).Replace("\"", "\"\"") + "\"";
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                {
                    // The builder derives INSERT, UPDATE and DELETE from the select; UPDATE and
                    // DELETE need the table to return a primary key or unique column.
                    SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
                    adapter.Fill(dt);
                    _convert(dt, item);
                    // Attaches each generated command to the open transaction so its writes commit
                    // or roll back with the rest of the batch.
                    builder.GetInsertCommand().Transaction = transaction;
                    builder.GetDeleteCommand().Transaction = transaction;
                    builder.GetUpdateCommand().Transaction = transaction;
                    // Sends only rows whose state changed: Added rows are inserted, Modified rows
                    // updated and Deleted rows deleted.
                    adapter.Update(dt);
                }
            }
        }
        private void UpdateOpTag(SQLiteConnection conn, SQLiteTransaction transaction)
        {
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "update operation_tags set opid=@opid where module=@module";
                cmd.Transaction = transaction;
                SQLiteParameter module = new SQLiteParameter("@module", DbType.String);
                module.Value = m_module;
                SQLiteParameter id = new SQLiteParameter("@opid", DbType.String);
                // Highest id in the batch; for example, ids 12, 15 and 13 store 15. It is sent as
                // a string parameter, and if no row matches the module, nothing is written.
                id.Value = Operations.Max(x=>x.id);
                cmd.Parameters.Add(module);
                cmd.Parameters.Add(id);
                cmd.ExecuteNonQuery();
            }
        }
        private void _convert(DataTable dt, IGrouping<string, DataSyncOperate> relatedOps)
        {
            // Operations are applied in group order, so an update can target a row that an earlier
            // add in the same batch created, if that add set its id.
            foreach (var item in relatedOps)
            {
                log.Info(item.ToString());
                // Any other oper_type is skipped without error, yet it is still logged and still
                // counts toward the stored max id.
                switch (item.oper_type)
                {
                    case "add":
                        addRow(item, dt);
                        break;
                    case "update":
                        updateRow(item, dt);
                        break;
                    case "delete":
                        delRow(item, dt);
                        break;
                }
            }
        }

        private void addRow(DataSyncOperate item, DataTable dt)
        {
            // Only fields listed in the operation are set; other columns keep their DataColumn
            // defaults.
            DataRow dr = dt.NewRow();
            foreach(var val in item.content.values)
            {
                dr[val.fieldName] = val.value;
            }
            dt.Rows.Add(dr);
        }

        private void updateRow(DataSyncOperate item, DataTable dt)
        {
            // Deleted rows are skipped because reading their values throws. The id column must
            // hold Int64 values for the cast, and First throws if no row has this id, which rolls
            // back the whole batch.
            var dr =dt.AsEnumerable()
                .First(x => x.RowState != DataRowState.Deleted && (long)x["id"] == item.content.rowId);
            foreach(var val in item.content.values)
            {
                dr[val.fieldName] = val.value;
            }
        }

        private void delRow(DataSyncOperate item, DataTable dt)
        {
            var dr = dt.AsEnumerable()
                       .First(x => x.RowState != DataRowState.Deleted && (long)x["id"] == item.content.rowId);
            // A row loaded from the table is marked Deleted for adapter.Update, while a row added
            // earlier in this batch is removed from the DataTable instead.
            dr.Delete();
        }
        #endregion
    }
}
