/*
 * Starts an asynchronous download of one media file as soon as an instance is built, and reports
 * its state through read-only properties that callers poll. The constructor works out the target
 * folder and file name, attaches two WebClient handlers and starts the transfer. The progress
 * handler refreshes the byte counts, the percentage and the average speed. The completion handler
 * writes the media name into the file's ID3 tags and then sets Finish.
 */
using System;
using System.Net;
using ID3;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 媒体文件下载类。
    /// </summary>
    public class DownFile
    {
        private readonly string _downUrl;
        private readonly string _name;
        private readonly string _savePath;
        /// <summary>
        /// Tick count taken in the constructor before the request starts; the speed calculation
        /// measures elapsed time from this point.
        /// </summary>
        private readonly long _useTime;
        private long _downBytes;
        private int _downProgress;
        /// <summary>
        /// Only the completion handler sets this to true, and only after a transfer without error;
        /// it stays false if the constructor fails.
        /// </summary>
        private bool _finish;
        private long _speed;
        private long _totalBytes;

        public DownFile(string url,string path,string name)
        {
            // Any exception here is logged and swallowed, so the object still exists but no
            // download runs, Finish never turns true, and _savePath may stay null.
            try
            {
                _finish = false;
                _downUrl = url;
                _name = name;
                _speed = 0;
                _useTime = DateTime.Now.Ticks;
                _downBytes = 0;

                //下载网络文件
                path = SoftConfig.replaceSpecialSymbol(path);//替换特殊字符
                // Files go into a subfolder of the configured download folder named after the
                // cleaned path argument; CreateDirectory also creates any missing parent folders.
                path = SoftConfig.DownPath + "/" + path;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                WebClient client = new WebClient();
                client.DownloadProgressChanged += OnDownloadProgressChanged;
                client.DownloadFileCompleted+=OnDownloadFileCompleted;
                string oldName = Url2Html.GetDownFileName(url);//取得文件名
                // Only the extension comes from the remote name: name "Chapter 1" with remote
                // "x123.mp3" gives "Chapter 1.mp3". A remote name without a dot makes
                // Substring(-1) throw, and the catch below handles it.
                name += oldName.Substring(oldName.LastIndexOf(".", StringComparison.Ordinal));//文件名+扩展名
                name = SoftConfig.replaceSpecialSymbol(name);//替换特殊字符
                _savePath = path + "/" + name;
                // Returns at once; the handlers attached above run as the transfer proceeds.
                client.DownloadFileAsync(new Uri(url), _savePath);
            }
            catch (Exception ex)
            {
                Log.ErrorLog("初始化下载文件错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 下载的内容的长度。
        /// </summary>
        public long DownBytes
        {
            get { return _downBytes; }
        }

        /// <summary>
        /// 总共需要下载的内容长度。
        /// </summary>
        public long TotalBytes
        {
            get { return _totalBytes; }
        }

        /// <summary>
        /// 下载进度，取值为0~100。
        /// </summary>
        public int DownProgress
        {
            get { return _downProgress; }
        }

        /// <summary>
        /// 标识下载是否已经完成。
        /// </summary>
        public bool Finish
        {
            get { return _finish; }
        }

        /// <summary>
        /// 媒体文件的下载网址。
        /// </summary>
        public string DownUrl
        {
            get { return _downUrl; }
        }

        /// <summary>
        /// 媒体的名字。
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 保存路径。
        /// </summary>
        public string SavePath
        {
            get { return _savePath; }
        }

        /// <summary>
        /// 下载速度，单位：byte。
        /// </summary>
        public long Speed
        {
            get { return _speed; }
        }

        /// <summary>
        /// 下载开始时间（Ticks）。
        /// </summary>
        public long UseTime
        {
            get { return _useTime; }
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                long currentTime = DateTime.Now.Ticks;
                long length = e.BytesReceived;
                // Average bytes per second since construction: 2,000,000 bytes after 40,000,000
                // ticks (4 s) gives 2,000,000 × 10,000,000 / 40,000,000 = 500,000. If no tick has
                // passed, the division throws, and the catch leaves all four values as they were.
                _speed = (length*TimeSpan.TicksPerSecond)/(currentTime - _useTime);
                _downBytes = length;
                _totalBytes = e.TotalBytesToReceive;
                _downProgress = e.ProgressPercentage;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("更新下载信息错误：" + ex.Message);
            }
        }

        /// <summary>
        /// Each tag step has its own try, so a failure in one still lets the later ones run. Finish
        /// is set only after the tags are saved or the failure to save them is logged. A failed or
        /// cancelled download (WebClient then sets Error) is logged and never finishes, so
        /// CheckDownFile drops it as stalled and resolves the row again.
        /// </summary>
        private void OnDownloadFileCompleted(object sender,System.ComponentModel.AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // The client has already been disposed above, so it is released on both the failure
            // path and the success path.
            if (e.Error != null)
            {
                Log.ErrorLog("下载文件错误：" + e.Error.Message);
                return;
            }
            ID3Info info=null;
            try
            {
                // If the tags cannot be read, info stays null and every later tag step is skipped.
                info = new ID3Info(_savePath, true);
            }
            catch (Exception ex)
            {
                Log.ErrorLog("更新下载状态1，读取文件信息错误：：" + ex.Message);
            }
            try
            {
                if (info != null)
                {
                    // Title and album both get the media name passed to the constructor, without
                    // the extension.
                    info.ID3v1Info.Title = _name;
                    info.ID3v1Info.Album = _name;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("更新下载状态2，设置标题错误：：" + ex.Message);
            }
            try
            {
                // TIT2 is the ID3v2 title frame, so both tag versions carry the same title.
                if (info != null)
                    info.ID3v2Info.SetTextFrame("TIT2", _name);
            }
            catch (Exception ex)
            {
                Log.ErrorLog("更新下载状态3，设置标题错误：：" + ex.Message);
            }
            try
            {
                if (info != null)
                    info.Save();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("更新下载状态4，保存文件信息错误：：" + ex.Message);
            }

            _finish = true;
        }
    }
}
