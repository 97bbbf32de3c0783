/*
 * Contract for any component that runs a synchronization pass through Sync.
 */
namespace Norronor.Core.DataSync
{
    interface ISync
    {
        void Sync();
    }
}
