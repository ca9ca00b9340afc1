/*
 * Writes one line of text to a file, creating it if needed and overwriting it unless append is
 * set; a static lock stops concurrent callers from opening the file at the same time.
 */
using System;
using System.IO;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 文件操作类
    /// </summary>
    public class EditFile
    {
        private static readonly object _writeLock = new object();

        /// <summary>
        /// 将文本作为一行保存到文件
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="path">文件路径</param>
        /// <param name="append">是否追加</param>
        public static void SaveTextFile(string text, string path, bool append)
        {
            // 日志从界面线程和三个工作线程写入，同时打开同一文件会失败，所以一次只写一个
            lock (_writeLock)
            {
                // Disposing the writer inside the lock closes the file before the next writer gets
                // in.
                using (StreamWriter _writer = new StreamWriter(path, append))
                {
                    _writer.WriteLine(text);
                }
            }
        }
    }
}
