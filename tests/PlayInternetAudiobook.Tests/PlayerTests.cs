/*
 * These tests drive the main form's media player through a FormHost, using a short mp3 written to
 * the temp folder. Playback starts the same way timerPlayUrl_Tick starts it. Each check then polls
 * the state label, the play and stop buttons and the matching tray menu items until they agree.
 * The first test walks through play, pause, seek and stop while checking volume, length, buffer
 * progress and position. The second fills the playlist with two items and checks how the check
 * mark moves when a track ends and when the list ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AxWMPLib;
using Xunit;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 播放：从 timerPlayUrl_Tick 交给播放器的地址开始（wmp.URL 与 btnPlay_Click）
    /// </summary>
    public class PlayerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own form and player,
        /// and Dispose closes that form.
        /// </summary>
        private readonly FormHost _host;
        private readonly AxWindowsMediaPlayer _wmp;
        /// <summary>
        /// The path is fixed, so each test instance overwrites the same file.
        /// </summary>
        private readonly string _mp3 = Path.Combine(Path.GetTempPath(), "PlayInternetAudiobookTrack.mp3");

        public PlayerTests()
        {
            _host = new FormHost();
            _wmp = _host.Get<AxWindowsMediaPlayer>("wmp");
            // The first test expects the form to show this file's length as 00:02.
            File.WriteAllBytes(_mp3, SiteServer.Site.Mp3(2));
        }

        public void Dispose()
        {
            _host.Dispose();
        }

        // 与 timerPlayUrl_Tick 相同
        private void Play()
        {
            // The click handler is called directly, with btnPlay as sender, inside _host.Run,
            // instead of simulating a mouse click.
            _host.Run(() =>
            {
                _wmp.URL = _mp3;
                _host.Call("btnPlay_Click", _host.Get<Button>("btnPlay"), new EventArgs());
            });
        }

        /// <summary>
        /// The condition passes only when all five controls match at once: label text, button and
        /// menu text, and both stop-enabled flags. Otherwise Wait fails with the given message
        /// after its timeout argument of 5.
        /// </summary>
        private void WaitState(string state, string playText, bool stopEnabled)
        {
            FormHost.Wait(() => _host.Run(() => _host.Get<Label>("lblState").Text == "播放状态：" + state
                && _host.Get<Button>("btnPlay").Text == playText && _host.Get<Button>("btnStop").Enabled == stopEnabled
                && _host.Get<ToolStripMenuItem>("tsmiPlay").Text == playText && _host.Get<ToolStripMenuItem>("tsmiStop").Enabled == stopEnabled),
                "状态没有变为" + state, 5);
        }

        /// <summary>
        /// Every added item has the same play-page address on the site fixture as its Tag; only the
        /// display text differs.
        /// </summary>
        private void AddToPlaylist(params string[] names)
        {
            _host.Run(() =>
            {
                foreach (string _name in names)
                {
                    _host.Get<ListView>("lvPlayList").Items.Add(new ListViewItem(_name) { Tag = SiteFixture.Prefix + "play/1_1.html" });
                }
            });
        }

        [Fact]
        public void ControlsFollowPlayPauseStopSeekAndVolume()
        {
            // The volume is set before playing so the test can check that the trackbar value
            // reaches wmp.settings.volume.
            _host.Run(() => _host.Get<TrackBar>("tbVolume").Value = 30);
            Play();
            WaitState("播放", "暂停", true);
            FormHost.Wait(() => _host.Run(() => _host.Get<Label>("lblPositionAll").Text == "00:02" && _host.Get<ProgressBar>("pbDown").Value == 100
                && _wmp.settings.volume == 30), "长度、缓冲进度或音量没有跟上");

            // Pressing the same button while playing pauses, and the expected button text then
            // goes back to 播放.
            _host.Click("btnPlay_Click");
            WaitState("暂停", "播放", true);
            _host.Run(() =>
            {
                // Setting TrackBar.Value in code does not raise Scroll, so the handler is invoked
                // by hand to apply the seek.
                _host.Get<TrackBar>("tbProgress").Value = 1;
                _host.Call("tbProgress_Scroll", null, EventArgs.Empty);
            });
            // The position is checked right away, with no wait, so the seek must already be
            // applied when the handler returns.
            Assert.Equal(1, _wmp.Ctlcontrols.currentPosition);
            FormHost.Wait(() => _host.Run(() => _host.Get<Label>("lblPositionNow").Text == "00:01" && _host.Get<TrackBar>("tbProgress").Value == 1), "位置没有跟上");

            // After stop, the position is back at 0 and both stop controls are disabled.
            _host.Click("btnStop_Click");
            WaitState("停止", "播放", false);
            Assert.Equal(0, _wmp.Ctlcontrols.currentPosition);
        }

        [Fact]
        public void EndOfTrackChecksTheNextItemAndEndOfListUnchecksAll()
        {
            AddToPlaylist("书-第1集", "书-第2集");
            ListView _play = _host.Get<ListView>("lvPlayList");
            // Checking the first item marks it as the current episode before playback starts.
            _host.Run(() => _play.Items[0].Checked = true);
            Play();
            FormHost.Wait(() => _host.Run(() => _play.Items[1].Checked && !_play.Items[0].Checked), "第一集结束后没有选中第二集", 10);
            // 第二集的播放地址在界面线程上解析（timerPlayUrl 计时）
            FormHost.Wait(() => _host.Run(() => _host.Get<int>("_processPlayUrlIterationCount") > 0), "没有开始解析第二集的播放地址", 5);
            // 解析第二集的地址时第一集播完
            WaitState("停止", "播放", false);
            // Now the second item is the checked one; when it finishes there is no next item, so
            // every check mark must be cleared.
            Play();
            FormHost.Wait(() => _host.Run(() => !_play.Items[0].Checked && !_play.Items[1].Checked), "列表结束后仍有选中项", 10);
        }
    }
}
