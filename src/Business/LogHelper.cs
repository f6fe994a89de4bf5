using System;
using System.IO;

namespace zzhlapp_client.Business
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class LogHelper
    {
        private static readonly string logFile = Path.Combine(Path.GetDirectoryName(typeof(LogHelper).Assembly.Location), "App_SignUtility.log");

        private static readonly object locker = new object();

        /// <summary>
        /// Appends the time, message and stack trace of the exception to the log file beside this assembly.
        /// </summary>
        public static void LogException(Exception ex)
        {
            lock (locker)
            {
                File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine);
            }
        }
    }
}
