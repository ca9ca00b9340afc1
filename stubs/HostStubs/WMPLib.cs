// 替身：Windows Media Player 的 COM 类型库 (WMPLib)。本机没有 Windows Media Player。
// 这个播放器不出声，但像 WMP 一样保存播放状态、位置和长度；长度由 TagLibSharp 从媒体中读取。
using System;
using System.IO;
using System.Net;

namespace WMPLib
{
    /// <summary>
    /// 播放状态，编号与 WMP 相同
    /// </summary>
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12
    }

    public interface IWMPControls
    {
        void play();
        void pause();
        void stop();
        double currentPosition { get; set; }
        string currentPositionString { get; }
    }

    public interface IWMPSettings
    {
        int volume { get; set; }
    }

    public interface IWMPMedia
    {
        double duration { get; }
        string durationString { get; }
    }

    public interface IWMPNetwork
    {
        int downloadProgress { get; }
    }

    public interface WindowsMediaPlayer
    {
        string URL { get; set; }
        IWMPSettings settings { get; }
        IWMPControls controls { get; }
    }

    /// <summary>
    /// 播放器：打开媒体即开始播放（autoStart），播放时位置随时钟前进，到结尾时变为停止
    /// </summary>
    public class WindowsMediaPlayerClass : WindowsMediaPlayer, IWMPControls, IWMPSettings, IWMPMedia, IWMPNetwork
    {
        private readonly object _lock = new object();
        private string _url = "";
        private double _duration;
        private bool _open;
        private WMPPlayState _state = WMPPlayState.wmppsUndefined;
        private double _position;
        private DateTime _playStart;

        public string URL
        {
            get { return _url; }
            set
            {
                lock (_lock)
                {
                    _url = value;
                    _position = 0;
                    _open = false;
                    _duration = 0;
                    _state = WMPPlayState.wmppsUndefined;
                    if (string.IsNullOrEmpty(value))
                    {
                        return;
                    }
                    try
                    {
                        // The length is read inside the setter, and for a web address the whole
                        // file is downloaded first, so this blocks; the real player opens media in
                        // the background and returns at once.
                        _duration = ReadDuration(value);
                        _open = true;
                    }
                    catch (Exception)
                    {
                        _state = WMPPlayState.wmppsReady;
                        return;
                    }
                }
                play();
            }
        }

        private static double ReadDuration(string url)
        {
            Uri _uri = new Uri(url, UriKind.RelativeOrAbsolute);
            if (_uri.IsAbsoluteUri && !_uri.IsFile)
            {
                byte[] _data;
                using (WebClient _client = new WebClient())
                {
                    _data = _client.DownloadData(_uri);
                }
                // Downloaded data is always parsed as MPEG audio, whatever its actual type,
                // whereas the real player detects the format itself.
                using (TagLib.File _file = TagLib.File.Create(new StreamFile(_uri.AbsolutePath, _data), "audio/mpeg", TagLib.ReadStyle.Average))
                {
                    return _file.Properties.Duration.TotalSeconds;
                }
            }
            using (TagLib.File _file = TagLib.File.Create(_uri.IsAbsoluteUri ? _uri.LocalPath : url))
            {
                return _file.Properties.Duration.TotalSeconds;
            }
        }

        public WMPPlayState playState
        {
            get { lock (_lock) { Advance(); return _state; } }
        }

        public IWMPSettings settings { get { return this; } }
        public IWMPControls controls { get { return this; } }
        public IWMPMedia currentMedia { get { return this; } }
        public IWMPNetwork network { get { return this; } }

        public int volume { get; set; } = 50;

        public double duration { get { return _duration; } }
        public string durationString { get { return Format(_duration); } }
        /// <summary>
        /// This value jumps straight from 0 to 100, whereas the real player reports the download's
        /// progress in between.
        /// </summary>
        public int downloadProgress { get { return _open ? 100 : 0; } }

        public void play()
        {
            lock (_lock)
            {
                Advance();
                if (_open && _state != WMPPlayState.wmppsPlaying)
                {
                    _playStart = DateTime.Now;
                    _state = WMPPlayState.wmppsPlaying;
                }
            }
        }

        public void pause()
        {
            lock (_lock)
            {
                Advance();
                if (_state == WMPPlayState.wmppsPlaying)
                {
                    _position = Now();
                    _state = WMPPlayState.wmppsPaused;
                }
            }
        }

        public void stop()
        {
            lock (_lock)
            {
                if (_open)
                {
                    _position = 0;
                    _state = WMPPlayState.wmppsStopped;
                }
            }
        }

        public double currentPosition
        {
            get { lock (_lock) { Advance(); return Now(); } }
            set
            {
                lock (_lock)
                {
                    _position = Math.Max(0, Math.Min(value, _duration));
                    _playStart = DateTime.Now;
                }
            }
        }

        public string currentPositionString { get { return Format(currentPosition); } }

        // 播放中的位置：开始时的位置加上经过的时间
        private double Now()
        {
            if (_state != WMPPlayState.wmppsPlaying)
            {
                return _position;
            }
            return _position + (DateTime.Now - _playStart).TotalSeconds;
        }

        // 播放到结尾时变为停止，位置回到开头
        private void Advance()
        {
            // At the end this stub goes straight to stopped and never reports wmppsMediaEnded,
            // which the real player passes through first.
            if (_state == WMPPlayState.wmppsPlaying && Now() >= _duration)
            {
                _position = 0;
                _state = WMPPlayState.wmppsStopped;
            }
        }

        private static string Format(double seconds)
        {
            int _s = (int)seconds;
            return string.Format("{0:00}:{1:00}", _s / 60, _s % 60);
        }

        // TagLib 从内存中的数据读取媒体
        private class StreamFile : TagLib.File.IFileAbstraction
        {
            private readonly MemoryStream _stream;

            public StreamFile(string name, byte[] data)
            {
                Name = name;
                _stream = new MemoryStream(data, false);
            }

            public string Name { get; private set; }
            public Stream ReadStream { get { return _stream; } }
            public Stream WriteStream { get { return _stream; } }
            public void CloseStream(Stream stream) { }
        }
    }
}
