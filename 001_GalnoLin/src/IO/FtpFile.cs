using System;
using System.Net;

namespace GalnoLin.IO
{
    public class FtpFile
    {
        /// <summary>
        /// Fetches the whole file with the configured FTP account and hands it to sink in one
        /// write; returns what the sink returns, or 0 when the file cannot be fetched. A sink that
        /// is disposable is closed either way.
        /// </summary>
        public static int Download(string url, IIOStream sink)
        {
            CacheConfig config = CacheConfig.GetLocalConfig();
            try
            {
                using (sink as IDisposable)
                using (WebClient client = new WebClient())
                {
                    client.Credentials = new NetworkCredential(config.NorronorFtpUserName, config.NorronorFtpUserPassword);
                    return sink.OutputByte(client.DownloadData(url));
                }
            }
            catch (WebException)
            {
                return 0;
            }
        }
    }
}
