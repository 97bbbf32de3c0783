/*
 * Tree files kept in a tmp folder under the application base directory. A tree counts as lost when
 * its current file is missing. Update downloads the new file, deletes the old one, then records
 * the remote version and the new file name.
 */
using System.IO;
namespace Norronor.Core.DataSync.VersionCompare.TreeFile
{
    /// <summary>
    /// 树文件updater基类
    /// </summary>
    internal abstract class TreeDataFile : DataFileBase
    {
        protected abstract string FileName { get; set; }

        string _newfileName;

        static readonly string _directory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "tmp");

        protected override string FilePath { get { return Path.Combine(_directory, FileName); } }

        protected abstract string DownloadFile();

        protected sealed override void Update()
        {
            _newfileName = DownloadFile();
            DeleteOldFile();
            UpdateConfig();
        }

        protected sealed override bool IsDataLost()
        {
            return !File.Exists(FilePath);
        }

        void DeleteOldFile()
        {
            // When the server returns the same name, FilePath already points at the fresh
            // download, and deleting it would remove that download.
            if (_newfileName.Equals(FileName)) return;
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }

        void UpdateConfig()
        {
            // FilePath is built from FileName, so DeleteOldFile must run before the name changes
            // here.
            LocalVersion = OriginVersion;
            FileName = _newfileName;
        }
    }
}
