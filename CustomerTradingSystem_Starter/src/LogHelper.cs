/*
 * Writes timestamped informational lines through the log4net logger named RuntimeLogger; where
 * they end up depends on log4net configuration.
 */
using System;

namespace CustomerTradingSystem
{
    public static class LogHelper
    {
        /// <summary>
        /// 记录运行日志。
        /// </summary>
        private static log4net.ILog runtimeLogger = log4net.LogManager.GetLogger("RuntimeLogger");

        /// <summary>
        /// 记录运行日志。
        /// </summary>
        public static void WriteRuntimeLog(string msg)
        {
            runtimeLogger.Info(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg);
        }
    }

}
