using log4net;

namespace GalnoLin.tools
{
    /// <summary>
    /// Writes errors to the log that log4net.config sets up.
    /// </summary>
    public static class ErrorLog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ErrorLog));

        public static void WriteErrorToLog(string message)
        {
            log.Error(message);
        }
    }
}
