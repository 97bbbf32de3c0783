using System.Net;
using Norronor.Core.Utils;

namespace GalnoLin.IO
{
    /// <summary>
    /// Reads a server address; an unreachable server gives an empty string.
    /// </summary>
    public class HttpData
    {
        public string ReadUrl(string url)
        {
            try
            {
                return HttpUtils.Get(url, "utf-8", 1);
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Posts the query part of the address as a form.
        /// </summary>
        public string ReadUrlByPost(string url)
        {
            try
            {
                return HttpUtils.Post(url, "utf-8", 1);
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }
    }
}
