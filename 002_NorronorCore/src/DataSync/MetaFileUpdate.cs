using Norronor.Core.DataSync.VersionCompare.DbDataFile;
using Norronor.Core.DataSync.VersionCompare.TreeFile;

namespace Norronor.Core.DataSync
{
    /// <summary>
    /// Order matters: the industry tree (its tables, then its file), then the type tree, then table
    /// headers.
    /// </summary>
    class MetaFileUpdate : FileUpdateBase
    {
        protected override void BuildStep()
        {
            var _industryTreeFileUpdate = new DataSync.PullUpdates.IndustryTreeDataSync();
            Steps.Add(_industryTreeFileUpdate);
            Steps.Add(new VersionCompare.TreeFile.IndustryTreeFile());
            var _typeTreeFileUpdate = new VersionCompare.TreeFile.TypeTreeFile();
            Steps.Add(_typeTreeFileUpdate);
            var _tableHeaderFileUpdate = new Norronor.Core.DataSync.VersionCompare.DbDataFile.TableHeaderFile();
            Steps.Add(_tableHeaderFileUpdate);
        }
    }

}
