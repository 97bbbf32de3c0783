/*
 * Pairs a sync module name with the operation id that DataSyncBase passes to GetUpdates for it.
 */
namespace Norronor.Core.Entity.Persistence
{
    public class OperationTag
    {
        public OperationTag(string Module, int OpId)
        {
            this.Module = Module;
            this.OpId = OpId;
        }

        public string Module { get; set; }

        public int OpId { get; set; }
    }
}
