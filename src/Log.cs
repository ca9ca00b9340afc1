/*
 * Writes timestamped lines to a run log and an error log, one file of each per day, in the
 * configured log folder. Both methods go through the same file helper and differ only in the
 * file-name prefix. Each line holds the time of day, a bar and the message.
 */
using System;
using System.IO;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 日志操作类
    /// </summary>
    public class Log
    {
        static Log()
        {
            // Runs once before the first log call, so the folder exists before any file is
            // written; it does nothing if the folder is already there.
            Directory.CreateDirectory(SoftConfig.LogFilePath);
        }

        /// <summary>
        /// 运行日志
        /// </summary>
        /// <param name="message"></param>
        public static void RunLog(string message)
        {
            // The date in the name starts a new file each calendar day.
            string logName = string.Format("{0}\\RunLog_{1}.log", SoftConfig.LogFilePath, DateTime.Now.ToString("yyyy-MM-dd"));
            EditFile.SaveTextFile(DateTime.Now.ToString("HH:mm:ss")+"|"+message, logName, true);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="message"></param>
        public static void ErrorLog(string message)
        {
            string logName = string.Format("{0}\\ErrorLog_{1}.log", SoftConfig.LogFilePath, DateTime.Now.ToString("yyyy-MM-dd"));
            EditFile.SaveTextFile(DateTime.Now.ToString("HH:mm:ss")+"|"+message, logName, true);
        }
    }
}
