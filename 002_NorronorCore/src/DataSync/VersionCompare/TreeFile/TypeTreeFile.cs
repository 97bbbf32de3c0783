/*
 * Type tree file, stored under the "TypeTreeName" and "TypeTreeVersion" settings with an immediate
 * save on each assignment. OriginVersion is not cached, so Sync and UpdateConfig each make their
 * own remote call.
 */
using Norronor.Core.Configration;
using Norronor.Core.Remote;

namespace Norronor.Core.DataSync.VersionCompare.TreeFile
{
    class TypeTreeFile : TreeDataFile
    {
        protected override string FileName
        {
            get { return TreeFileConfig.Default["TypeTreeName"].ToString(); }
            set { TreeFileConfig.Default["TypeTreeName"] = value; TreeFileConfig.Default.Save(); }
        }


        public override string LocalVersion
        {
            get { return TreeFileConfig.Default["TypeTreeVersion"].ToString(); }
            protected set { TreeFileConfig.Default["TypeTreeVersion"] = value; TreeFileConfig.Default.Save(); }
        }

        internal override string OriginVersion
        {
            get { return RemoteProxy.GetTypeTreeFileVersion(); }
        }

        protected override string DownloadFile()
        {
            return RemoteProxy.GetTypeTreeFile();
        }
    }
}
