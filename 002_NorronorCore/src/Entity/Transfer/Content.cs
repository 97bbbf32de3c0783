/*
 * Content carries a table name, a row id and Value items, each a field name with an untyped value.
 */
namespace Norronor.Core.Entity.Transfer
{
    public class Content
    {
        public int rowId { get; set; }
        public string tableName { get; set; }
        public Value[] values { get; set; }


    }

    public class Value
    {
        public string fieldName { get; set; }
        public object value { get; set; }
    }
}
