using System;
using System.IO;
using System.Net;
using System.Text;
using Ionic.Zip;

namespace Norronor.Core.Utils
{
    /// <summary>
    /// Calls to the servers; each is tried up to the given number of times while the network
    /// fails, and the last failure is thrown.
    /// </summary>
    public static class HttpUtils
    {
        public static string Get(string url, string encoding, int retries)
        {
            return Retry(retries, () =>
            {
                using (var client = new WebClient { Encoding = Encoding.GetEncoding(encoding) })
                    return client.DownloadString(url);
            });
        }

        /// <summary>
        /// Posts the query part of the address as a form to the part before '?'.
        /// </summary>
        public static string Post(string url, string encoding, int retries)
        {
            var parts = url.Split(new[] { '?' }, 2);
            return Retry(retries, () =>
            {
                using (var client = new WebClient { Encoding = Encoding.GetEncoding(encoding) })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return client.UploadString(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
                }
            });
        }

        /// <summary>
        /// Fetches an ftp:// or http:// file into dir and returns its name there. A zip is replaced
        /// by its first entry, the text file the callers read.
        /// </summary>
        public static string downloadFile(string dir, string url, string ftpUser, string ftpPassword, int retries)
        {
            Directory.CreateDirectory(dir);
            var fileName = Path.GetFileName(new Uri(url).LocalPath);
            var path = Path.Combine(dir, fileName);
            Retry(retries, () =>
            {
                using (var client = new WebClient { Credentials = new NetworkCredential(ftpUser, ftpPassword) })
                    client.DownloadFile(url, path);
                return path;
            });
            if (!ZipFile.IsZipFile(path)) return fileName;
            using (var zip = ZipFile.Read(path))
            {
                var entry = zip[0];
                entry.Extract(dir, ExtractExistingFileAction.OverwriteSilently);
                fileName = entry.FileName;
            }
            File.Delete(path);
            return fileName;
        }

        static T Retry<T>(int retries, Func<T> call)
        {
            for (int i = 1; ; i++)
            {
                try
                {
                    return call();
                }
                catch (WebException)
                {
                    if (i >= retries) throw;
                }
            }
        }
    }
}
