/*
 * Base for incremental module syncs. Sync reads the stored operation id for Module and passes it
 * to GetUpdates, which the subclass implements. It keeps the result in Operations and calls
 * DoUpdate only when that list is non-empty, so DoUpdate can rely on Operations being set and
 * non-empty.
 */
using System.Collections.Generic;
using Norronor.Core.Entity.Transfer;
using Norronor.Core.Repository.DBRepository;

namespace Norronor.Core.DataSync
{
    internal abstract class DataSyncBase : ISync
    {

        #region field
        /// <summary>
        /// Assigned by Sync just before DoUpdate runs, so subclasses should read it only inside
        /// DoUpdate.
        /// </summary>
        protected List<DataSyncOperate> Operations;
        #endregion

        #region property
        public abstract string Module { get; }

        public int OpId
        {
            // Reading this property can write. The first read for a module with no stored tag
            // inserts a tag with id 0 and returns 0, so GetUpdates then receives 0.
            get
            {
                var _opId = 0;
                var _tag = opTagsRepo.FindByModule(Module);
                if (_tag != null)
                {
                    _opId = _tag.OpId;
                }
                else
                {
                    opTagsRepo.Insert(new Entity.Persistence.OperationTag(Module, _opId));
                }
                return _opId;
            }
        }
        #endregion

        #region method
        internal abstract void DoUpdate();

        internal abstract List<DataSyncOperate> GetUpdates(int opId);
        #endregion

        #region interface implements
        public void Sync()
        {
            Operations = GetUpdates(OpId);
            if (Operations.Count > 0)
            {
                DoUpdate();
            }
        }

        #endregion

        #region dependecy
        OpTagsRepository opTagsRepo = new OpTagsRepository();
        #endregion
    }
}
