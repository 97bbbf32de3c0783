/*
 * Get asks the server for the current tree version and remote file path, and compares that version
 * with the one in local configuration. When they differ, it downloads the archive into the data
 * folder under the startup directory, extracts the first entry and stores the new version. When
 * they match, it only works out where that entry would sit. UnZipFile returns that path, or null
 * when the archive is empty or the entry would land outside the data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;
using System.Windows.Forms;
using System.IO;
using GalnoLin.entity;

namespace GalnoLin.IO
{
    public class CacheTree
    {
        protected string ftp_path;
        protected string file_path;
        protected string unZipFilePath;

        public CacheTree() 
        {
            
        }

        public string FTP { get { return ftp_path; } }
        public string FILE_PATH { get { return file_path; } }
        public string UNZIP_FILEPATH { get { return unZipFilePath; } }

        public static string UnZipFile(string path, bool bDoUnzip = false)
        {
            string result = null;
            ZipFile zip = ZipFile.Read(path);
            if (zip.Count > 0)
            {
                string destPath = System.IO.Path.Combine(Application.StartupPath, "data");
                string fileName = zip[0].FileName;
                if (IsInsideFolder(destPath, fileName))
                {
                    result = System.IO.Path.Combine(destPath, fileName);
                    // Extraction runs only with bDoUnzip set and overwrites an existing file;
                    // the path is returned either way.
                    if (bDoUnzip)
                    {
                        zip[0].Extract(destPath, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves both paths to full form and checks that the entry stays under the folder: with
        /// folder C:\app\data, the entry ..\x.txt resolves to C:\app\x.txt and fails, and the
        /// separator appended to root stops C:\app\data2 from matching.
        /// </summary>
        private static bool IsInsideFolder(string folder, string entryName)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// write tree file
        /// </summary>
        public static CacheTree Get()
        {
            CacheTree info = new CacheTree();
            HttpData http_data = new HttpData();
            string url = RemoteServices.TreeVersionURL.Replace("<serverAddr>", CacheConfig.GetLocalConfig().SERVER_ADDR);

            //Get version information
            string[] data = http_data.ReadUrl(url).Split(',');
            // Each comma-separated field of the reply loses its first and last character, so every
            // field needs at least two characters; data[0] is the version, data[1] the remote path.
            for (int i = 0; i < data.Length; i++)
            {
                // A one-character field is left empty here, so the next Remove throws
                // ArgumentOutOfRangeException.
                data[i] = data[i].Remove(0, 1);
                data[i] = data[i].Remove(data[i].Length - 1);
            }
            string data_path = System.IO.Path.Combine(Application.StartupPath, "data");
            // A reply with fewer than two fields throws IndexOutOfRangeException here.
            info.ftp_path = data[1];
            if (url != null)
            {
                string fileName = Path.GetFileName(data[1]);
                info.file_path = System.IO.Path.Combine(data_path, fileName);
                if (!data[0].Equals(CacheConfig.GetLocalConfig().TREE_VERSION))
                {
                    // Download Tree file from ftp
                    FtpFile.Download(info.ftp_path, new FileOStream(System.IO.Path.Combine(data_path, fileName), FileMode.Create));
                    info.unZipFilePath = UnZipFile(info.file_path, true);
                    // Reached only after download and extraction return, so a failure in either
                    // leaves the old version in place.
                    CacheConfig.GetLocalConfig().TREE_VERSION = data[0];
                }
                else
                {
                    // With matching versions nothing is fetched or extracted; the path is read
                    // from the archive already at file_path.
                    info.unZipFilePath = UnZipFile(info.file_path);
                }
            }
            return info;
        }
    }
}
