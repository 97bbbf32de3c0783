/*
 * Keeps an open SQLite connection to table.db beside the executable and pushes table data into UI
 * callbacks. UpdateHeaders reads a version string over HTTP. When its name differs from the cached
 * one, it downloads a zip archive, extracts the first entry to the temp folder and inserts each
 * line's quoted fields as header rows. The Request methods read the tree file, the header and info
 * records, and the date-ranged rows. They hand results to the IDataRecv and ITableTree given
 * through the write-only properties, so those must be set first. GetInstance hands out one shared
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using System.Windows.Forms;

using GalnoLin.entity;
using GalnoLin.UI.DataSearch;

using log4net;
using log4net.Config;
using Ionic.Zip;
using System.Data;

namespace GalnoLin.IO
{
    public class DBNative
    {
        protected SQLiteConnection conn;

        protected IDataRecv idr;
        protected ITableTree itt;

        static DBNative gDBN;

        public DBNative()
        {
            // The connection is opened here and stays open for the object's lifetime; every query
            // below reuses it.
            string path = Path.Combine(Application.StartupPath, "table.db");

            conn = new SQLiteConnection(@"Data Source=" + path);
            conn.Open();
        }

        public IDataRecv DATARECV
        {
            set
            {
                this.idr = value;
            }
        }

        public ITableTree TABLETREE
        {
            set
            {
                this.itt = value;
            }
        }

        protected void UpdateHeadersFromLine(string line)
        {
            string[] strs = line.Split(new Char[] {','});
            int id = 0;
            for(int i=0; i<strs.Length; i++)
            {
                // Each field is assumed to be wrapped in one character on each side, such as
                // quotes, which these two calls strip. For the line "12","Name","Unit" the id is
                // 12 and rows (12, Name) and (12, Unit) are inserted.
                strs[i] = strs[i].Remove(0, 1);
                strs[i] = strs[i].Remove(strs[i].Length - 1);
                // Field 0 only sets the id shared by all later fields on the line.
                if (0 == i)
                {
                    id = int.Parse(strs[i]);
                }
                else
                {
                    TableHeader.InsertItem(id, strs[i], conn);
                }
            }
        }

        protected void UpdateHeadersFromFile(string filename)
        {
            FileStream fs;
            StreamReader reader;
            string line;

            fs = new FileStream(filename, FileMode.Open);
            if (fs != null)
            {
                reader = new StreamReader(fs);
                line = reader.ReadLine();
                while (null != line)
                {
                    UpdateHeadersFromLine(line);
                    line = reader.ReadLine();
                }
                reader.Close();
                fs.Close();
            }
        }
        
        protected void UpdateHeadersFromFtp(string url)
        {
            // GetTempFileName already returns a full path, so Combine yields that path unchanged.
            string filepath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            string destDir = Path.GetTempPath();
            FileOStream fos = new FileOStream(filepath, FileMode.Create);

            int e = FtpFile.Download(url, fos);

            if (e > 0)
            {
                using (ZipFile zipFile = ZipFile.Read(filepath))
                if (zipFile.Count > 0)
                {
                    string entryFileName = zipFile[0].FileName;
                    // The trailing separator stops the prefix test from accepting a sibling folder
                    // whose name merely starts with the temp folder's name.
                    string baseDir = Path.GetFullPath(destDir);
                    if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseDir += Path.DirectorySeparatorChar;
                    }
                    string extractFilename = Path.GetFullPath(Path.Combine(baseDir, entryFileName));
                    // The entry name is resolved against the temp folder, and extraction is
                    // allowed only when the result stays inside it, so names containing ".."
                    // cannot write elsewhere.
                    bool insideDestDir = extractFilename.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);

                    if (insideDestDir)
                    {
                        zipFile[0].Extract(destDir, ExtractExistingFileAction.OverwriteSilently);
                    }

                    if (insideDestDir && File.Exists(extractFilename))
                    {
                        UpdateHeadersFromFile(extractFilename);
                        // The extracted file is removed once its lines are in the database.
                        File.Delete(extractFilename);
                    }
                }
            }

            // The downloaded archive is removed whether or not the download or extraction
            // succeeded.
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
        }

        public void UpdateHeaders()
        {
            // The URL template's placeholder is filled with the server address from the local
            // configuration.
            string url = RemoteServices.HeaderVersionURL.Replace("<serverAddr>", CacheConfig.GetLocalConfig().SERVER_ADDR);
            HttpData hd = new HttpData();
            string content = hd.ReadUrl(url);
            // The response is read as quoted comma-separated fields: field 0 is the header set's
            // name and field 1 the archive URL.
            string[] strs = content.Split(new char[] { ',' });
            for (int i = 0; i < strs.Length; i++)
            {
                strs[i] = strs[i].Remove(0, 1);
                strs[i] = strs[i].Remove(strs[i].Length - 1);
            }

            if (!strs[0].Equals(CacheConfig.GetLocalConfig().HEADERS_NAME))
            {
                this.UpdateHeadersFromFtp(strs[1]);
                // The cached name changes only after the download attempt, so a new name triggers
                // one fetch.
                CacheConfig.GetLocalConfig().HEADERS_NAME = strs[0];
            }
        }

        public void Initialize()
        {
        }

        public void RequestTree()
        {
            CacheTree ct = CacheTree.Get();
            if (ct != null)
            {
                FileStream fs = new FileStream(ct.UNZIP_FILEPATH, FileMode.Open);

                if (fs != null)
                {
                    StreamReader sr = new StreamReader(fs);

                    string line = sr.ReadLine();

                    do
                    {
                        // Each line of the unzipped tree file becomes one node, in file order.
                        itt.InsertNodeItem(line);
                        line = sr.ReadLine();
                    } while (null != line);

                    fs.Close();
                }
            }
        }

        public void RequestTableColumn(long id)
        {
            // Header lookup takes two steps: the table's info record supplies COLUMNID, which
            // selects the header record.
            TableInfo ti = TableInfo.GetFormID(id, conn);
            if (ti != null)
            {
                TableHeader th = TableHeader.GetFormID(ti.COLUMNID, conn);
                if (th != null)
                {
                    idr.SetTableHeaders(th.HEADERS);
                }
            }
        }

        public void RequestTableInfo(long id)
        {
            TableInfo ti = CacheTable.GetFromURL(id);
            if (ti != null)
            {
                idr.SetTableInfos(ti);
            }
        }

        public int RequestTable(long id, DateTime begin, DateTime end)
        {
            int updateType = 0;
            CacheTable ct = CacheTable.GetCacheTableFromID(id);
            TableData td = TableData.GetTable(ct.TABLE_NAME, ct.TABLE_COLUMNS, begin, end, conn);
            if (null != td)
            {
                DataTable dt = new DataTable();
                // DataTable columns take the cached table's column names in order. Column 0 holds
                // the row time, and column j holds data[j-1].
                foreach (string column in ct.TABLE_COLUMNS)
                {
                    dt.Columns.Add(column);
                }

                foreach (TableData.DATA_ROW dr in td.ROWS)
                {
                    DataRow row = dt.NewRow();
                    for (int j = 0; j < ct.TABLE_COLUMNS.Length; j++)
                    {
                        if (j == 0)
                        {
                            updateType = ct.TABLEINFO.UPDATE_TYPE;
                            // UPDATE_TYPE picks the time label. Type 1 gives the year alone, type
                            // 2 the year and the unpadded month joined by a hyphen, and any other
                            // value gives the full date's default text.
                            switch(ct.TABLEINFO.UPDATE_TYPE)
                            {
                                case 1:
                                row[ct.TABLE_COLUMNS[j]] = dr.time.Year.ToString();
                                break;

                                case 2:
                                row[ct.TABLE_COLUMNS[j]] = dr.time.Year.ToString() + "-" + dr.time.Month.ToString();
                                break;

                                default:
                                row[ct.TABLE_COLUMNS[j]] = dr.time.Date.ToString();
                                break;
                            }
                            continue;
                        }

                        row[ct.TABLE_COLUMNS[j]] = dr.data[j-1];
                    }

                    dt.Rows.Add(row);
                }

                idr.SetData(dt);
                idr.SetTableInfos(ct.TABLEINFO);
            }

            // Returns the table's update type, or 0 when no data or no rows were found.
            return updateType;
        }

        public static DBNative GetInstance()
        {
            // The instance, and with it the database connection, is created on the first call and
            // reused afterwards.
            if (null == gDBN)
            {
                gDBN = new DBNative();
            }

            return gDBN;
        }

        /// <summary>
        /// Exposes the shared open connection to callers that run their own queries.
        /// </summary>
        public SQLiteConnection CONNECTION
        {
            get
            {
                return conn;
            }
        }
    }
}
