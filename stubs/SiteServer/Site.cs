// 替身：有声小说网站与软件更新服务器（HttpListener，只在本机回环地址上）。
// 每个回答都由数据文件夹里的 catalogue.txt（书名|状态|集名,集名,...）和 release.txt（最新版本号）计算得出：
//   /search.asp?keyword=关键字   搜索页：class 含 pingshu_ysts8 的 div，每本书名含关键字的书一个链接
//   /Yshtml/Ys{书}.html          书页：class 含 ny_l 的 div，每集一个 li（集名链接与“下载”链接）
//   /play/{书}_{集}.html          一集的页面，iframe 地址含 flv_down
//   /flv_down.asp?book=书&ep=集  框架页：一个含 # 的链接，然后是 MP3 文件的链接
//   /mp3/{书}/{集}.mp3            几秒无声的 MPEG-1 Layer III 帧
//   /update/version.txt          最新版本号；/update/download.html 更新下载页
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SiteServer
{
    public class Site
    {
        private static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");
        private readonly string _folder;

        private Site(string folder)
        {
            _folder = folder;
        }

        /// <summary>用法：SiteServer.exe 前缀(如 http://127.0.0.1:18080/) [数据文件夹]</summary>
        public static void Main(string[] args)
        {
            Start(args[0], args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory);
            Console.WriteLine("网站替身在 " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>在前缀上开始回答请求，数据每次请求时从文件夹读取</summary>
        public static HttpListener Start(string prefix, string folder)
        {
            HttpListener _listener = new HttpListener();
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            Site _site = new Site(folder);
            Thread _thread = new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext _context = _listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => _site.Answer(_context));
                    }
                    catch (HttpListenerException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            });
            _thread.IsBackground = true;
            _thread.Start();
            return _listener;
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse _response = context.Response;
            try
            {
                string _path = context.Request.Url.AbsolutePath;
                string _query = context.Request.Url.Query;
                Match _m;
                if (_path == "/search.asp")
                {
                    Html(_response, Search(Param(_query, "keyword")));
                }
                else if ((_m = Regex.Match(_path, @"^/Yshtml/Ys(\d+)\.html$")).Success)
                {
                    Html(_response, BookPage(int.Parse(_m.Groups[1].Value)));
                }
                else if ((_m = Regex.Match(_path, @"^/play/(\d+)_(\d+)\.html$")).Success && Episode(_m) != null)
                {
                    Html(_response, "<html><body><iframe src=\"/flv_down.asp?book=" + _m.Groups[1].Value + "&ep=" + _m.Groups[2].Value + "\"></iframe></body></html>");
                }
                else if (_path == "/flv_down.asp" && Episode(_m = Regex.Match(_query, @"book=(\d+)&ep=(\d+)")) != null)
                {
                    Html(_response, "<html><body><a href=\"#\">返回</a> <a href=\"/mp3/" + _m.Groups[1].Value + "/" + _m.Groups[2].Value + ".mp3\">下载</a></body></html>");
                }
                else if ((_m = Regex.Match(_path, @"^/mp3/(\d+)/(\d+)\.mp3$")).Success && Episode(_m) != null)
                {
                    Send(_response, "audio/mpeg", Mp3(3));
                }
                else if (_path == "/update/version.txt")
                {
                    Send(_response, "text/plain", Encoding.ASCII.GetBytes(Release()));
                }
                else if (_path == "/update/download.html")
                {
                    Html(_response, "<html><body>网络有声小说播放器 v" + Release() + " 下载</body></html>");
                }
                else
                {
                    _response.StatusCode = 404;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                _response.StatusCode = 500;
            }
            _response.Close();
        }

        // release.txt：最新版本号
        private string Release()
        {
            return File.ReadAllText(Path.Combine(_folder, "release.txt")).Trim();
        }

        // 每行：书名|状态|集名,集名,...（# 开头的行是注释）
        private string[][] Books()
        {
            return Array.ConvertAll(Array.FindAll(File.ReadAllLines(Path.Combine(_folder, "catalogue.txt"), Encoding.UTF8),
                _l => _l.Trim() != "" && !_l.StartsWith("#")), _l => _l.Split('|'));
        }

        private string[] Book(int number)
        {
            string[][] _books = Books();
            return number >= 1 && number <= _books.Length ? _books[number - 1] : null;
        }

        private string Episode(Match match)
        {
            if (!match.Success)
            {
                return null;
            }
            string[] _book = Book(int.Parse(match.Groups[1].Value));
            int _episode = int.Parse(match.Groups[2].Value);
            string[] _episodes = _book == null ? new string[0] : _book[2].Split(',');
            return _episode >= 1 && _episode <= _episodes.Length ? _episodes[_episode - 1] : null;
        }

        private string Search(string keyword)
        {
            StringBuilder _html = new StringBuilder("<html><body><div class=\"pingshu_ysts8\"><ul>");
            string[][] _books = Books();
            for (int _i = 0; _i < _books.Length; _i++)
            {
                if (keyword != "" && _books[_i][0].Contains(keyword))
                {
                    _html.AppendFormat("<li><a href=\"/Yshtml/Ys{0}.html\">{1} 状态：{2}</a></li>", _i + 1, _books[_i][0], _books[_i][1]);
                }
            }
            return _html.Append("</ul></div></body></html>").ToString();
        }

        private string BookPage(int number)
        {
            string[] _book = Book(number);
            if (_book == null)
            {
                return null;
            }
            StringBuilder _html = new StringBuilder("<html><body><div class=\"ny_l\"><ul>");
            string[] _episodes = _book[2].Split(',');
            for (int _i = 0; _i < _episodes.Length; _i++)
            {
                string _href = "/play/" + number + "_" + (_i + 1) + ".html";
                _html.AppendFormat("<li><a href=\"{0}\">{1}</a> <a href=\"{0}\">下载</a></li>", _href, _episodes[_i]);
            }
            return _html.Append("</ul></div></body></html>").ToString();
        }

        /// <summary>几秒无声的 MP3：128 kbit/s、44.1 kHz 的 MPEG-1 Layer III 帧，每帧 417 字节、1152 个采样</summary>
        public static byte[] Mp3(int seconds)
        {
            int _frames = seconds * 44100 / 1152 + 1;
            byte[] _data = new byte[_frames * 417];
            for (int _i = 0; _i < _frames; _i++)
            {
                _data[_i * 417] = 0xFF;
                _data[_i * 417 + 1] = 0xFB;
                _data[_i * 417 + 2] = 0x90;
            }
            return _data;
        }

        private static string Param(string query, string name)
        {
            Match _m = Regex.Match(query, "[?&]" + name + "=([^&]*)");
            return _m.Success ? Uri.UnescapeDataString(_m.Groups[1].Value.Replace('+', ' ')) : "";
        }

        private static void Html(HttpListenerResponse response, string html)
        {
            if (html == null)
            {
                response.StatusCode = 404;
                return;
            }
            Send(response, "text/html; charset=gb2312", Gb2312.GetBytes(html));
        }

        // 音频像真实的网站一样限速发送（每 0.1 秒 4 KB），下载进度因此看得见
        private static void Send(HttpListenerResponse response, string type, byte[] data)
        {
            response.ContentType = type;
            response.ContentLength64 = data.Length;
            int _chunk = type == "audio/mpeg" ? 4096 : data.Length;
            for (int _i = 0; _i < data.Length; _i += _chunk)
            {
                response.OutputStream.Write(data, _i, Math.Min(_chunk, data.Length - _i));
                if (_chunk < data.Length)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
