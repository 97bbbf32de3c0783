/*
 * Table-style data file. Update downloads a comma-separated file into a tmp folder under the
 * application base directory, reads it into a jagged string array, and deletes the file. It then
 * lets the subclass merge the rows and finally records the remote version as the local one.
 * Because Commit runs last, an exception in Pull or Merge leaves LocalVersion unchanged, so the
 * next Sync tries again. IsDataLost always returns false here, so only a version difference
 * triggers an update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using log4net;

namespace Norronor.Core.DataSync.VersionCompare.DbDataFile
{
    /// <summary>
    /// 数据表格文件
    /// </summary>
    internal abstract class DbDataFile : DataFileBase
    {
        #region Member
        static readonly ILog log = LogManager.GetLogger(typeof(DbDataFile));
        static readonly string _directory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "tmp");
        #endregion

        #region field
        string[][] m_data;
        string m_fileName;
        #endregion

        #region property
        protected string[][] Data { get { return m_data; } }

        protected override string FilePath
        {
            get
            {
                // The file name exists only after DownloadFile has run, so load and clear work
                // only after Pull has assigned it.
                if (string.IsNullOrEmpty(m_fileName)) throw new Exception("文件不存在");
                return Path.Combine(_directory, m_fileName);
            }
        }
        #endregion

        #region protected method

        protected abstract void Merge();

        protected abstract string DownloadFile();
        #endregion

        #region private method
        /// <summary>
        /// 数据文件是否丢失
        /// </summary>
        /// <returns>丢失返回 true</returns>
        protected override bool IsDataLost()
        {
            return false;
        }

        protected sealed override void Update()
        {
            Pull();
            Merge();
            Commit();
        }

        private void Pull()
        {
            m_fileName = DownloadFile();
            load();
            // The downloaded file is deleted right after parsing; Merge works only from the
            // in-memory Data.
            clear();
        }

        private void Commit()
        {
            LocalVersion = OriginVersion;
        }
        #endregion

        #region protected method
        protected void load()
        {
            var arr = new List<string[]>();
            using (var reader = new StreamReader(FilePath))
            {
                var line = reader.ReadLine();
                // Reading stops at the first empty line as well as at end of file, so any rows
                // after a blank line are not loaded.
                while (!string.IsNullOrEmpty(line))
                {
                    arr.Add(GetItems(line));
                    line = reader.ReadLine();
                }
            }
            m_data = arr.ToArray();
        }

        protected void clear()
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }
        #endregion

        #region private method
        private static string[] GetItems(string line)
        {
            var items = line.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Each cell loses surrounding whitespace and any brackets at either end; e.g.
                // "[12], 3.5 " splits into "[12]" and " 3.5 ", which become "12" and "3.5".
                items[i] = items[i].Trim().Trim('[', ']');
            }
            return items;
        }
        #endregion
    }
}
