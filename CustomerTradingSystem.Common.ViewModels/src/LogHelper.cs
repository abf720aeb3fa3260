/*
 * Sends log lines to two named log4net loggers, runtime and trade. Each line gets a local-time and
 * server-time prefix and is then AES-encrypted with GlobalValues.LogKey and LogIV before logging,
 * so the logger only ever receives ciphertext. A separate debug method writes a raw string to two
 * fixed files.
 */
using log4net;
using System;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// 日志辅助类
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// The loggers are looked up once by name, so where their output goes depends on whatever
        /// log4net configuration defines RuntimeLogger and TradeLogger.
        /// </summary>
        private static ILog runtimeLogger = LogManager.GetLogger("RuntimeLogger");       
        private static ILog tradeLogger = LogManager.GetLogger("TradeLogger");

        /// <summary>
        /// 写运行日志
        /// </summary>
        /// <param name="msg"></param>
        public static void WriteRuntimeLog(string msg)
        {
            // The plaintext is the local time, " Server Time:", the server time and msg, with both
            // times as yyyy-MM-dd HH:mm:ss; the whole line is encrypted, not just msg.
            runtimeLogger.Info(CommonHelper.EncryptAES(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Server Time:" + Common.Models.GlobalValues.ServerTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg, Common.Models.GlobalValues.LogKey,Common.Models.GlobalValues.LogIV));
        }

        /// <summary>
        /// 写交易日志
        /// </summary>
        /// <param name="msg"></param>
        public static void WriteTradeLog(string msg)
        {
            tradeLogger.Info(CommonHelper.EncryptAES(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Server Time:" + Common.Models.GlobalValues.ServerTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg, Common.Models.GlobalValues.LogKey, Common.Models.GlobalValues.LogIV));
        }

        /// <summary>
        /// 调试用日志
        /// </summary>
        /// <param name="str"></param>
        public static void DebugWriteLog(string str)
        {
            // Each call overwrites both files: the first gets the raw UTF-16 little-endian bytes
            // of str, and the second the same text through Encoding.Unicode, preceded by its
            // byte-order mark.
            System.Text.UnicodeEncoding unicodeEncoding = new System.Text.UnicodeEncoding();
            byte[] ss = unicodeEncoding.GetBytes(str);

            System.IO.File.WriteAllBytes(@"d:\\temp\\response-byte.txt", ss);
            System.IO.File.WriteAllText(@"d:\\temp\\response.txt", str, System.Text.Encoding.Unicode);
        }
    }
}
