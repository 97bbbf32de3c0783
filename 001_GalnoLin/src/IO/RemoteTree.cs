/*
 * Reads a quoted version/path pair from a URL, then downloads a zipped tree file over FTP into the
 * data folder beside the application. It extracts the zip's first entry into that same folder and
 * returns a RemoteTree whose FilePath points at the extracted file. The downloaded zip is removed
 * afterwards; the extracted file stays.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Ionic.Zip;

namespace GalnoLin.IO
{
    /// <summary>
    /// 远程目录树
    /// </summary>
    public class RemoteTree
    {
        public struct Address
        {
            public string version;
            public string url_path;
            public static Address Empty { get { return new Address() { version = string.Empty, url_path = string.Empty }; } }
        }

        protected string file_path = string.Empty;

        public RemoteTree()
        { 

        }

        /// <summary>
        /// Empty until GetTreeFromUrl sets it.
        /// </summary>
        public string FilePath { get { return file_path; } }


        /// <summary>
        /// 从url中读取
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Address GetAddress(string url)
        {
            Address result = Address.Empty;
            HttpData hd = new HttpData();
            try
            {
                string result_string = hd.ReadUrl(url);
                // Fields use the same quoting as in RemoteTable, e.g. "\"2\",\"/d/t.zip\"" gives
                // version 2 and path /d/t.zip.
                string[] result_arr = result_string.Split(new char[] { ',' });
                for (int i = 0; i < result_arr.Length; i++)
                {
                    result_arr[i] = result_arr[i].Remove(0, 1);
                    result_arr[i] = result_arr[i].Remove(result_arr[i].Length - 1);
                }
                result.version = result_arr[0];
                result.url_path = result_arr[1];
            }
            catch
            {
                result = Address.Empty;
            }
            return result;
        }

        public static RemoteTree GetTreeFromUrl(string url)
        {
            RemoteTree result = null;
            //获取文件名
            string fileName = Path.GetFileName(url);

            //指向Data路径
            string treeDir = Path.Combine(Application.StartupPath, "data");
            string dataPath = Path.Combine(treeDir, fileName);
            int len = FtpFile.Download(url, new FileOStream(dataPath, FileMode.Create));
            // Returns null when nothing was downloaded or when the zip holds no entries.
            if (len > 0)
            {
                Stream stream = new FileStream(dataPath, FileMode.Open);
                ZipFile zipFile = ZipFile.Read(stream);
                if (zipFile.Count > 0)
                {
                    string tdir = treeDir;
                    // An earlier extracted tree with the same entry name is overwritten.
                    zipFile[0].Extract(tdir, ExtractExistingFileAction.OverwriteSilently);
                    result = new RemoteTree();
                    result.file_path = Path.Combine(tdir, zipFile[0].FileName);
                }
                stream.Close();
                // The zip is deleted only after its stream is closed.
                File.Delete(dataPath);
            }
            return result;
        }
    }
}
