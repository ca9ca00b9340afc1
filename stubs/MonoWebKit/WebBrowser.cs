// 替身：Internet Explorer 在 WebBrowser 控件后面的引擎。
// Go 用 HTTP 取得页面，按服务器给的字符集解码，用 HtmlAgilityPack 解析，然后依次触发 LoadStarted、LoadCommited、LoadFinished。
// 没有人调用的成员抛出 NotSupportedException。
using System;
using System.IO;
using System.Net;
using System.Text;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private Document _document = new Document("about:blank", "");

        internal static System.Exception No()
        {
            return new NotSupportedException();
        }

        public bool Load(IntPtr handle, int width, int height) { return true; }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] content) { throw No(); }
        public void Render(string html) { throw No(); }
        public void Render(string html, string uri, string contentType) { throw No(); }
        public void ExecuteScript(string script) { throw No(); }

        public bool Initialized { get { return true; } }
        public IWindow Window { get { throw No(); } }
        public IDocument Document { get { return _document; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        // INavigation
        public bool CanGoBack { get { return false; } }
        /// <summary>
        /// No history is kept: CanGoForward here and CanGoBack above are fixed at false, and
        /// HistoryCount is fixed at 1, whereas a real engine reports the pages it has visited.
        /// </summary>
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 1; } }
        public bool Back() { throw No(); }
        public bool Forward() { throw No(); }
        public void Home() { throw No(); }
        public void Stop() { }
        public void Go(int index) { throw No(); }
        public void Go(int index, bool relative) { throw No(); }

        public void Reload()
        {
            Go(_document.Url);
        }

        public void Reload(ReloadOption option)
        {
            Go(_document.Url);
        }

        public void Go(string url, LoadFlags flags)
        {
            Go(url);
        }

        /// <summary>
        /// Loading is synchronous: LoadStarted, LoadCommited and LoadFinished all fire on the
        /// caller's thread before Go returns, and ProgressChanged never fires, while a real engine
        /// loads asynchronously and reports progress.
        /// </summary>
        public void Go(string url)
        {
            LoadStartedEventArgs _started = new LoadStartedEventArgs(url, "");
            if (LoadStarted != null)
            {
                LoadStarted(this, _started);
            }
            if (_started.Cancel)
            {
                return;
            }
            _document = new Document(url, Fetch(url));
            if (LoadCommited != null)
            {
                LoadCommited(this, new LoadCommitedEventArgs(url));
            }
            if (LoadFinished != null)
            {
                LoadFinished(this, new LoadFinishedEventArgs(url));
            }
        }

        // 取得页面；出错时像 IE 一样给出一个空页面
        private static string Fetch(string url)
        {
            if (url == "about:blank")
            {
                return "";
            }
            try
            {
                using (HttpWebResponse _response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
                using (Stream _stream = _response.GetResponseStream())
                {
                    Encoding _encoding = string.IsNullOrEmpty(_response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(_response.CharacterSet);
                    return new StreamReader(_stream, _encoding).ReadToEnd();
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
