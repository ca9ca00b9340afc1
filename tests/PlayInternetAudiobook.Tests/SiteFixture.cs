using System;
using System.IO;
using System.Net;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 在 App.config 指向的本机地址上启动网站替身，数据是目录与版本文件在临时文件夹里的副本
    /// </summary>
    public static class SiteFixture
    {
        private static HttpListener _listener;

        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "PlayInternetAudiobookSite");

        public static string Prefix
        {
            get { return new Uri(SoftConfig.TswSearchUrl).GetLeftPart(UriPartial.Authority) + "/"; }
        }

        public static void Start()
        {
            // Because an early return skips the copy, edits made to files in Folder last until
            // Stop.
            if (_listener != null)
            {
                return;
            }
            Directory.CreateDirectory(Folder);
            foreach (string _name in new[] { "catalogue.txt", "release.txt" })
            {
                // Passing true to File.Copy overwrites an edited release.txt with the original.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _name), Path.Combine(Folder, _name), true);
            }
            // 每个测试关闭窗体时中止的线程可能正在请求，连接不会归还；默认每台主机只有 2 个连接
            ServicePointManager.DefaultConnectionLimit = 1000;
            _listener = SiteServer.Site.Start(Prefix, Folder);
        }

        public static void Stop()
        {
            // Must follow Start; with no listener, _listener is null here.
            _listener.Close();
            _listener = null;
        }
    }
}
