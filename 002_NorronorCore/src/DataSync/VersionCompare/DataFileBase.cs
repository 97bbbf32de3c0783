/*
 * Versioned local copy of a remote resource. Sync calls Update when the remote version string
 * differs from the local one, or when the subclass reports its local data as lost.
 */
namespace Norronor.Core.DataSync.VersionCompare
{
    internal abstract class DataFileBase : ISync
    {
        public abstract string LocalVersion { get; protected set; }

        #region property
        internal abstract string OriginVersion { get; }

        protected abstract string FilePath { get; }
        #endregion

        #region method
        protected abstract bool IsDataLost();

        protected abstract void Update();
        #endregion

        #region interface implements
        public void Sync()
        {
            // IsDataLost is evaluated only when the versions match. OriginVersion must not be
            // null, because Equals is called on it.
            if (!OriginVersion.Equals(LocalVersion) || IsDataLost())
            {
                Update();
            }
        }

        #endregion
    }
}
