/*
 * Exercises the download path against the local site stub in two ways: DownFile is used directly,
 * and a DownFile is also planted in the main form's private fields through FormHost so the
 * download queue can be watched. Every request goes to SiteFixture.Prefix, so SiteFixture.Start
 * must run before any of them. The site throttles audio, so a download here lasts about a second
 * and its progress and speed can be checked. Tests that own a FormHost dispose it, which ends the
 * form's worker threads before the next test starts.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 下载：DownFile 取得并标记文件，下载列表显示进度并移除完成的行
    /// </summary>
    public class DownloadTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test, including
        /// those that never create a FormHost.
        /// </summary>
        public DownloadTests()
        {
            SiteFixture.Start();
        }

        [Fact]
        public void DownFileSavesTheEpisodeUnderItsTitleAndTagsIt()
        {
            // The expected path turns each ':' in the book name and title into '_', while the tag
            // checks further down expect the original text with ':'.
            string _path = Path.Combine(SoftConfig.DownPath, "三国_演义", "三国_演义-第一回.mp3");
            File.Delete(_path);
            DateTime _start = DateTime.Now;
            // The site matches only the URL's AbsolutePath, so "?key=1" is ignored there; the
            // assertions show that the saved name comes from the title and not from the URL.
            DownFile _down = new DownFile(SiteFixture.Prefix + "mp3/1/1.mp3?key=1", "三国:演义", "三国:演义-第一回");
            FormHost.Wait(() => _down.Finish, "下载没有完成");
            Assert.Equal(Path.GetFullPath(_path), Path.GetFullPath(_down.SavePath));
            // Mp3(3) gives 3*44100/1152 = 114 (integer division), plus 1 = 115 frames of 417
            // bytes, which is 47955 bytes, sent in 12 writes of up to 4096 bytes with a 0.1 s
            // pause after each.
            Assert.Equal(SiteServer.Site.Mp3(3).Length, _down.TotalBytes);
            Assert.Equal(_down.TotalBytes, _down.DownBytes);
            Assert.Equal(100, _down.DownProgress);
            // 速度是开始以来每秒的平均字节数
            Assert.InRange(_down.Speed, (long)(_down.TotalBytes / (DateTime.Now - _start).TotalSeconds / 2), _down.TotalBytes);
            using (TagLib.File _file = TagLib.File.Create(_path))
            {
                TagLib.Id3v1.Tag _v1 = (TagLib.Id3v1.Tag)_file.GetTag(TagLib.TagTypes.Id3v1);
                Assert.Equal("三国:演义-第一回", ((TagLib.Id3v2.Tag)_file.GetTag(TagLib.TagTypes.Id3v2)).Title);
                Assert.Equal("三国:演义-第一回", _v1.Title);
                Assert.Equal("三国:演义-第一回", _v1.Album);
                // 115 frames of 1152 samples at 44100 Hz last about 3.0 s, so more than 2 s shows
                // the whole file was written.
                Assert.True(_file.Properties.Duration.TotalSeconds > 2);
            }
        }

        [Fact]
        public void DownFileOfAMissingAddressNeverFinishesAndLogsTheError()
        {
            // Only the log's growth is compared, so entries left by earlier runs on the same day
            // do not affect the result.
            string _log = Path.Combine(SoftConfig.LogFilePath, "ErrorLog_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            long _before = File.Exists(_log) ? new FileInfo(_log).Length : 0;
            // Book 1 has three episodes, so episode 99 fails Episode in the site's mp3 branch; no
            // other branch matches and the site answers 404.
            DownFile _down = new DownFile(SiteFixture.Prefix + "mp3/1/99.mp3", "三国演义", "三国演义-第九十九回");
            FormHost.Wait(() => File.Exists(_log) && new FileInfo(_log).Length > _before, "没有记录错误");
            // The pause gives DownFile time to set Finish after logging, if it were going to,
            // before the check.
            System.Threading.Thread.Sleep(500);
            Assert.False(_down.Finish);
        }

        [Fact]
        public void QueueShowsTheRunningDownloadAndRemovesTheFinishedRow()
        {
            using (FormHost _host = new FormHost())
            {
                ListView _down = _host.Get<ListView>("lvDownList");
                // 与 timerDownUrl_Tick 相同：交出 DownFile，再清除“正在解析”标志。DownFile 在测试线程上创建：
                // Mono 的 WindowsFormsSynchronizationContext 把事件送到进程里第一个界面线程，而那是先前测试的
                DownFile _file = new DownFile(SiteFixture.Prefix + "mp3/1/2.mp3", "三国演义", "三国演义-第二回");
                _host.Set("_downFile", _file);
                _host.Set("_processDownUrl", false);
                _host.Run(() =>
                {
                    // The Tag holds the play page and book name joined by '|', the same form
                    // tsmiAddDown_Click gives to download rows in ListTests.
                    ListViewItem _item = new ListViewItem("三国演义-第二回") { Tag = SiteFixture.Prefix + "play/1_2.html|三国演义" };
                    // The sub-items are size, progress and status, with the values a newly added
                    // download row starts with.
                    _item.SubItems.AddRange(new string[] { "未知", "0%", "等待中" });
                    _down.Items.Add(_item);
                });
                FormHost.Wait(() => _host.Run(() => _down.Items[0].SubItems[3].Text == "下载中"), "没有显示下载中");
                // While downloading, the size column ends with " MB" and the progress column ends
                // with "%".
                Assert.EndsWith(" MB", _host.Run(() => _down.Items[0].SubItems[1].Text));
                Assert.EndsWith("%", _host.Run(() => _down.Items[0].SubItems[2].Text));
                FormHost.Wait(() => _host.Run(() => _down.Items.Count == 0), "完成的行没有移除");
                Assert.True(_file.Finish);
                // The form clears _downFile once the finished row is removed.
                Assert.Null(_host.Get<DownFile>("_downFile"));
            }
        }

        [Fact]
        public void QueueCountsOnlyStallsSinceTheLastNewBytes()
        {
            using (FormHost _host = new FormHost())
            {
                // 先前的短暂停顿已计满，然后收到了新字节（4096），此后又停顿：下载不应被丢掉
                DownFile _file = (DownFile)FormatterServices.GetUninitializedObject(typeof(DownFile));
                typeof(DownFile).GetField("_downBytes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_file, 4096L);
                // The form's stall count starts at the configured limit, so the download would be
                // dropped if earlier stalls were still counted after new bytes arrived.
                _host.Set("_noDownLoadChangeTime", SoftConfig.DownLoadOverTime);
                _host.Set("_downFile", _file);
                _host.Set("_processDownUrl", false);
                _host.Run(() =>
                {
                    ListViewItem _item = new ListViewItem("三国演义-第三回") { Tag = SiteFixture.Prefix + "play/1_3.html|三国演义" };
                    _item.SubItems.AddRange(new string[] { "未知", "0%", "等待中" });
                    _host.Get<ListView>("lvDownList").Items.Add(_item);
                });
                // Two seconds gives the form's periodic checks time to run before the download is
                // expected to be the same object.
                Thread.Sleep(2000);
                Assert.Same(_file, _host.Get<DownFile>("_downFile"));
            }
        }
    }
}
