/*
 * A table id with its local version string, fixed at construction; TableFile reads and writes
 * these for LocalVersion.
 */
namespace Norronor.Core.Entity.Persistence
{
    public class TableVersion
    {
        public TableVersion(long ID, string Version)
        {
            this.ID = ID;
            this.Version = Version;
        }

        public long ID { get; private set; }

        public string Version { get; private set; }
    }
}
