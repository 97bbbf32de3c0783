namespace Norronor.Core.Entity.Transfer
{
    /// <summary>
    /// 表示数据同步操作
    /// </summary>
    class DataSyncOperate
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public string oper_type { get; set; }

        /// <summary>
        /// 行ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 表名
        /// </summary>
        public string table_name { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public Content content { get; set; }

        public override string ToString()
        {
            // Throws if content is null.
            return "TableName:" + table_name + " ID:" + id + " OpType:" + oper_type + " RowID:" + content.rowId;
        }
    }

}
