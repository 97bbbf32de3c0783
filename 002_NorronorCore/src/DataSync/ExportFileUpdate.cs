/*
 * Adds one ExportFile step per stored export record, so each CheckUpdated run refreshes every
 * saved export in the order ExportInfoRepository.Get returns them.
 */
using Norronor.Core.DataSync.VersionCompare.ExportFile;
using Norronor.Core.Repository.FileRepository;

namespace Norronor.Core.DataSync
{
    class ExportFileUpdate : FileUpdateBase
    {
        protected override void BuildStep()
        {
            var _exportInfos = ExportInfoRepository.Get();
            foreach (var _info in _exportInfos)
            {
                Steps.Add(new ExportFile(_info));
            }
        }
    }
}
