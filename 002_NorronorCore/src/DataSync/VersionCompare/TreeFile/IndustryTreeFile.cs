/*
 * Industry tree file. Its current file name and version are stored in TreeFileConfig under
 * "TreeName" and "TreeVersion", and each assignment saves the config immediately. The download
 * comes from RemoteProxy.
 */
using Norronor.Core.Configration;
using Norronor.Core.Remote;

namespace Norronor.Core.DataSync.VersionCompare.TreeFile
{
    class IndustryTreeFile : TreeDataFile
    {
        protected override string FileName
        {
            get { return TreeFileConfig.Default["TreeName"].ToString(); }
            set
            {
                TreeFileConfig.Default["TreeName"] = value;
                TreeFileConfig.Default.Save();
            }
        }

        public override string LocalVersion
        {
            get { return TreeFileConfig.Default["TreeVersion"].ToString(); }
            protected set
            {
                TreeFileConfig.Default["TreeVersion"] = value;
                TreeFileConfig.Default.Save();
            }
        }

        string _originVersion;
        internal override string OriginVersion
        {
            get
            {
                // The remote version is fetched once per instance and reused by both Sync and
                // UpdateConfig.
                if (_originVersion == null) _originVersion = RemoteProxy.GetIndustryTreeFileVersion();
                return _originVersion;
            }
        }

        protected override string DownloadFile()
        {
            return RemoteProxy.GetIndustryTreeFile();
        }
    }
}
