/*
 * One header name with its block id, fixed at construction; TableHeaderFile builds these from each
 * row.
 */
namespace Norronor.Core.Entity.Persistence
{
    public class TableHeaderItem
    {
        public TableHeaderItem(long ID, string Name)
        {
            this.ID = ID;
            this.Name = Name;
        }

        public long ID { get; private set; }

        public string Name { get; private set; }
    }
}
