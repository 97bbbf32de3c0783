/*
 * Fetches a table's version and download location from the metadata service, then downloads the
 * zipped table over FTP into a temp file. It extracts the first zip entry next to that file and
 * parses it as quoted, comma-separated text into a DataTable. The first non-blank line gives the
 * headers: column 0 is always a string column named 时间, and every other column is a double. The
 * temp zip and the extracted file are deleted once the table is read.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Ionic.Zip;

namespace GalnoLin.IO
{

    /// <summary>
    /// 远程表格
    /// </summary>
    public class RemoteTable
    {
        /// <summary>
        /// A version and path pair; == compares both strings by value.
        /// </summary>
        public struct Address
        {
            public string version;
            public string url_path;
            public static Address Empty { get { return new Address() { version = string.Empty, url_path = string.Empty }; } }
            public static bool operator ==(Address l, Address r)
            {
                return l.version == r.version && l.url_path == r.url_path;
            }

            public static bool operator !=(Address l, Address r)
            {
                return !(l == r);
            }
        }

        protected LocalTable result = new LocalTable();

        public RemoteTable()
        { 

        }

        /// <summary>
        /// 从ID获取远程表格结构体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Address GetFromID(long id)
        {
             // The result stays Address.Empty when the response is empty or has fewer than two
             // fields.
             Address result = Address.Empty;
            string url = entity.RemoteServices.MetaVersionURL.Replace(
                "<serverAddr>", CacheConfig.GetLocalConfig().SERVER_ADDR);
            url = url.Replace("<metaId>", id.ToString());
            HttpData hd = new HttpData();
            string result_string = hd.ReadUrl(url);
            if (result_string != string.Empty)
            {
                // Each field must be wrapped in one character per side, e.g. "\"3\",\"/t/x.zip\""
                // gives version 3 and path /t/x.zip. A field shorter than two characters makes
                // Remove throw, and fields after the second are ignored.
                string[] result_arr = result_string.Split(new char[] { ',' });
                if (result_arr.Length >= 2)
                {
                    for (int i = 0; i < result_arr.Length; i++)
                    {
                        result_arr[i] = result_arr[i].Remove(0, 1);
                        result_arr[i] = result_arr[i].Remove(result_arr[i].Length - 1);
                    }
                    result.version = result_arr[0];
                    result.url_path = result_arr[1];
                }
                else
                {
                    return result;
                }
            }
            return result;
        }

        public static DataTable GetTable(string url)
        {
            DataTable result = null;
            if (url != string.Empty)
            {
                string tempPath =  System.IO.Path.GetTempPath();
                // GetTempFileName already creates the file and returns an absolute path, so
                // Combine returns that path unchanged.
                string name = System.IO.Path.Combine(tempPath, System.IO.Path.GetTempFileName());
                BufferOStream buffer = new BufferOStream();
                // A download length of zero or less leaves the result null.
                int len = FtpFile.Download(url, buffer);
                if (len > 0)
                {
                    //先保存原始文件
                    System.IO.File.WriteAllBytes(name, buffer.BUFFER);
                    // GetTableFromFile deletes the file itself on success; the Delete below does
                    // not throw when the file is already gone.
                    result = GetTableFromFile(name);
                    System.IO.File.Delete(name);
                }
            }
            return result;
        }

        public static DataTable GetTableFromFile(string name)
        {
            DataTable result = null;
            if (File.Exists(name))
            {
                string dir = Path.GetDirectoryName(name);

                try
                {
                    //解压
                    System.IO.FileStream fileStream = new FileStream(name, FileMode.Open);
                    // Only the first zip entry is used, and it is extracted into the zip's own
                    // folder, overwriting any file of that name.
                    ZipFile zipFile = ZipFile.Read(fileStream);
                    string file = string.Empty;
                    if (zipFile.Count > 0)
                    {
                        string firstName = zipFile[0].FileName;
                        zipFile[0].Extract(dir, ExtractExistingFileAction.OverwriteSilently);
                        file = System.IO.Path.Combine(dir, firstName);
                    }
                    // The stream is closed before the zip is deleted further down.
                    fileStream.Close();

                    //读取资料
                    if (File.Exists(file))
                    {
                        // The column-count exception thrown from row parsing is not an
                        // IOException, so it escapes this catch.
                        result = ReadTableFromFile(file);
                        //删除
                        File.Delete(file);
                    }
                    File.Delete(name);
                }
                catch (IOException)
                {
                    //解压缩错误
                }
            }
            return result;
        }

        /// <summary>
        /// 由文件名读取数据表
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DataTable ReadTableFromFile(string name)
        {
            // Stays null when the file has no non-blank lines.
            DataTable result = null;
            try
            {
                StreamReader sr = new StreamReader(name);
                string line = string.Empty;
                do
                {
                    line = sr.ReadLine();
                    // The first non-blank line builds the columns, and every later non-blank line
                    // becomes a row.
                    if ((!string.IsNullOrEmpty(line)) && (!string.IsNullOrWhiteSpace(line)))
                    {
                        if (result == null)
                        {
                            result = new DataTable();
                            ReadColumnsFromLine(line,ref result);
                        }
                        else
                        {
                            ReadDataFromLine(line,ref result);
                        }
                    }
                } while (!sr.EndOfStream);
                sr.Close();
            }
            catch (IOException)
            {
            }
            return result;
        }

        /// <summary>
        /// 从数据行读取数据
        /// </summary>
        /// <param name="line"></param>
        /// <param name="dataTable"></param>
        private static void ReadDataFromLine(string line,ref DataTable dataTable)
        {
            string[] arr = line.Split(new char[] { ',' });
            DataRow dataRow = dataTable.NewRow();
            int count = dataTable.Columns.Count;
            // Every row must have exactly as many fields as there are columns; otherwise the whole
            // read fails with an exception.
            if (count == arr.Length)
            {
                for (int i = 0; i < count; i++)
                {
                    // Removes the wrapping quote characters, e.g. "\"Q1\",\"12.5\"" gives "Q1" and
                    // 12.5.
                    arr[i] = arr[i].Remove(0, 1);
                    arr[i] = arr[i].Remove(arr[i].Length - 1);
                    if (i == 0)
                    {
                        dataRow[i] = arr[i];
                        continue;
                    }
                    double result = double.NaN;
                    // Spaces are removed before parsing, so " 1 5 " reads as 15. Parsing uses the
                    // current culture, and unparseable text such as "-" becomes NaN.
                    if (double.TryParse(arr[i].Replace(" ", ""), out result))
                    {
                        dataRow[i] = result;
                    }
                    else
                    {
                        dataRow[i] = double.NaN;
                    }
                }
                dataTable.Rows.Add(dataRow);
            }
            else
            {
                throw new Exception("列数不匹配");
            }
        }

        /// <summary>
        /// 从列行里读取列
        /// </summary>
        /// <param name="line"></param>
        /// <param name="dataTable"></param>
        private static void ReadColumnsFromLine(string line, ref DataTable dataTable)
        {
            if (line != string.Empty)
            {
                string[] arr = line.Split(new char[] { ',' });
                // The first header field's own text is discarded in favour of this fixed name.
                dataTable.Columns.Add("时间", typeof(string));
                for (int i = 1; i < arr.Length; i++)
                {
                    arr[i] = arr[i].Remove(0, 1);
                    arr[i] = arr[i].Remove(arr[i].Length - 1);
                    // Two identical header names make Columns.Add throw DuplicateNameException.
                    dataTable.Columns.Add(arr[i], typeof(double));
                }
            }
        }

    }
}
