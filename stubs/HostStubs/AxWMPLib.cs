// 替身：Windows Media Player 的 ActiveX 控件包装 (AxWMPLib)。本机没有 Windows Media Player。
// 控件不显示画面，把调用交给 WMPLib.WindowsMediaPlayerClass。
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly WindowsMediaPlayerClass _player = new WindowsMediaPlayerClass();

        /// <summary>
        /// This property is only stored here, whereas the real AxHost wrapper restores the
        /// control's saved state from it.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public string URL
        {
            get { return _player.URL; }
            set { _player.URL = value; }
        }

        public WMPPlayState playState { get { return _player.playState; } }
        public IWMPControls Ctlcontrols { get { return _player.controls; } }
        public IWMPMedia currentMedia { get { return _player.currentMedia; } }
        public IWMPSettings settings { get { return _player.settings; } }
        public IWMPNetwork network { get { return _player.network; } }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
