/*
 * These tests cover startup, saving and restoring lists and search history, the tray icon, the run
 * log, file-name helpers and the shut-down flag. Persistence tests use two hosts one after the
 * other: the first changes state and saves it, and the second, built with the argument true, reads
 * it back. These tests therefore share the files at SoftConfig paths. The log and file-name tests
 * call static helpers with no form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 启动、列表与搜索历史的保存和恢复、托盘、日志
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void LoadSetsTitleWritesZlibAndMakesLogFolder()
        {
            // The file is deleted first, so finding it after load proves the form wrote it again.
            File.Delete(Path.Combine(Application.StartupPath, "zlib1.dll"));
            using (FormHost _host = new FormHost())
            {
                // Version.ToString(3) keeps major.minor.build, for example 1.2.3.
                Assert.StartsWith("网络有声小说播放器 v" + typeof(MainForm).Assembly.GetName().Version.ToString(3) + " | ", _host.Run(() => _host.Form.Text));
                // The size check only makes sure a real, non-trivial file was written.
                Assert.True(new FileInfo(Path.Combine(Application.StartupPath, "zlib1.dll")).Length > 50000);
                Assert.True(Directory.Exists(SoftConfig.LogFilePath));
            }
        }

        [Fact]
        public void ListsCheckedItemAndPositionComeBackAfterRestart()
        {
            using (FormHost _host = new FormHost())
            {
                _host.Run(() =>
                {
                    ListView _play = _host.Get<ListView>("lvPlayList");
                    _play.Items.Add(new ListViewItem("书-第1集") { Tag = "http://127.0.0.1:1/1.html" });
                    _play.Items.Add(new ListViewItem("书-第2集") { Tag = "http://127.0.0.1:1/2.html" });
                    _play.Items[1].Checked = true;
                    // A download item's Tag holds the address and the book name joined by '|'. The
                    // three added subitems bring the total to the 4 that are checked after
                    // restart.
                    ListViewItem _down = new ListViewItem("书-第3集") { Tag = "http://127.0.0.1:1/3.html|书" };
                    _down.SubItems.AddRange(new string[] { "未知", "0%", "等待中" });
                    _host.Get<ListView>("lvDownList").Items.Add(_down);
                    // The progress trackbar value is saved and restored together with the two
                    // lists.
                    _host.Get<TrackBar>("tbProgress").Value = 42;
                });
                // Saving is triggered explicitly before the first host is disposed.
                _host.Call("SavePlayDownList");
            }
            using (FormHost _host = new FormHost(true))
            {
                _host.Run(() =>
                {
                    ListView _play = _host.Get<ListView>("lvPlayList");
                    Assert.Equal(new[] { "书-第1集", "书-第2集" }, new[] { _play.Items[0].Text, _play.Items[1].Text });
                    Assert.Equal("http://127.0.0.1:1/2.html", _play.Items[1].Tag);
                    Assert.True(_play.Items[1].Checked);
                    Assert.False(_play.Items[0].Checked);
                    ListViewItem _down = _host.Get<ListView>("lvDownList").Items[0];
                    Assert.Equal("书-第3集", _down.Text);
                    Assert.Equal("http://127.0.0.1:1/3.html|书", _down.Tag);
                    Assert.Equal(4, _down.SubItems.Count);
                    Assert.Equal(42, _host.Get<TrackBar>("tbProgress").Value);
                });
            }
        }

        [Fact]
        public void ListFileHoldingAnotherTypeIsRefused()
        {
            // 比较器 System.OrdinalComparer 不在 ListFileBinder 的名单上
            Dictionary<string, string> _playList = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _playList.Add("书-第1集", "http://127.0.0.1:1/1.html");
            using (FileStream _stream = File.Create(SoftConfig.PlayDownListFilePath))
            {
                // The saved dictionary carries its comparer, so the reload must reject the whole
                // file and leave both lists empty.
                new BinaryFormatter().Serialize(_stream, new PlayDownList(_playList, new Dictionary<string, string>(), -1, 0));
            }
            using (FormHost _host = new FormHost(true))
            {
                Assert.Equal(0, _host.Run(() => _host.Get<ListView>("lvPlayList").Items.Count));
                Assert.Equal(0, _host.Run(() => _host.Get<ListView>("lvDownList").Items.Count));
            }
        }

        [Fact]
        public void SearchHistoryKeepsTenNewestAndComesBack()
        {
            string[] _expected = new string[10];
            using (FormHost _host = new FormHost())
            {
                // Eleven searches are made, and only the newest ten should survive. For example,
                // _i=2 goes to _expected[0] and _i=11 to _expected[9]; 关键字1 drops out.
                for (int _i = 1; _i <= 11; _i++)
                {
                    _host.Run(() => _host.Get<ComboBox>("cboSearch").Text = "关键字" + _i);
                    _host.Click("btnSearch_Click");
                    if (_i > 1)
                    {
                        _expected[_i - 2] = "关键字" + _i;
                    }
                }
                // 已有的关键字不再加入
                _host.Click("btnSearch_Click");
            }
            using (FormHost _host = new FormHost(true))
            {
                ComboBox _search = _host.Get<ComboBox>("cboSearch");
                // The items are read in order on the form's thread, so oldest-first order is part
                // of what is checked.
                Assert.Equal(_expected, _host.Run(() => { List<string> _items = new List<string>(); foreach (object _o in _search.Items) _items.Add(_o.ToString()); return _items.ToArray(); }));
            }
        }

        [Fact]
        public void MinimizeHidesToTray()
        {
            // 只查最小化这一半：还原后窗体回来且能用，但 Mono 的 Form.Visible 仍读出 false，状态栏也是空白
            using (FormHost _host = new FormHost())
            {
                NotifyIcon _icon = _host.Get<NotifyIcon>("notifyIcon");
                // The tray icon must be hidden before minimizing so the later check proves the
                // minimize showed it.
                Assert.False(_icon.Visible);
                _host.Run(() => _host.Form.WindowState = FormWindowState.Minimized);
                FormHost.Wait(() => _host.Run(() => !_host.Form.Visible && _icon.Visible), "最小化后没有隐藏到托盘", 5);
            }
        }

        [Fact]
        public void LogWritesOneFilePerDayWithTimeAndMessage()
        {
            // One file per day, named from the current date in yyyy-MM-dd format.
            string _file = Path.Combine(SoftConfig.LogFilePath, "RunLog_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            Log.RunLog("第一行");
            Log.RunLog("第二行");
            string[] _lines = File.ReadAllLines(_file);
            // The last two lines must be exactly HH:mm:ss, then '|', then the message, in call
            // order.
            Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d\|第一行$"), _lines[_lines.Length - 2]);
            Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d\|第二行$"), _lines[_lines.Length - 1]);
            // 界面线程与工作线程同时写日志：每一行都写入，没有异常
            int _before = _lines.Length;
            // 200 parallel calls must add exactly 200 lines; a lost or merged line changes the
            // count.
            System.Threading.Tasks.Parallel.For(0, 200, _i => Log.RunLog("并发" + _i));
            Assert.Equal(_before + 200, File.ReadAllLines(_file).Length);
        }

        [Fact]
        public void FileNamesFromAddressesAndTitles()
        {
            // Each of the ten characters \ / : * ? " < > | becomes an underscore.
            Assert.Equal("a_b_c_d_e_f_g_h_i_j", SoftConfig.replaceSpecialSymbol("a\\b/c:d*e?f\"g<h>i|j"));
            // The query string is removed, and the last path segment becomes the file name.
            Assert.Equal("123.mp3", Url2Html.GetDownFileName("http://h/a/12/123.mp3?k=1"));
            Assert.Equal("123.mp3", Url2Html.GetDownFileName("http://h/a/12/123.mp3"));
            // When the last segment is empty, a name of 14 digits plus .mp3 is produced instead.
            Assert.Matches(new Regex(@"^\d{14}\.mp3$"), Url2Html.GetDownFileName("http://h/a/12/"));
        }

        [Fact]
        public void ShutDownAfterDownloadsSetsTheFlagSoClosingAsksNothing()
        {
            using (FormHost _host = new FormHost())
            {
                _host.Run(() => _host.Get<CheckBox>("chkShutDown").Checked = true);
                // The flag is read only after the download-check thread has ended, when its final
                // value is known.
                FormHost.Wait(() => !_host.Get<System.Threading.Thread>("_checkDownFileThread").IsAlive, "下载线程没有结束");
                Assert.True(_host.Get<bool>("_isShutDown"));
                // Close is posted to the form's thread. Ended must then turn true, which it would
                // not if closing waited on a question.
                _host.Form.BeginInvoke(new Action(_host.Form.Close));
                FormHost.Wait(() => _host.Ended, "关闭时仍然询问");
            }
        }
    }
}
