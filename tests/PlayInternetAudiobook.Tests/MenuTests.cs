/*
 * Drives the main menu through private handlers, with a new FormHost for each test. Handlers that
 * open a modal dialog are posted with BeginInvoke so the test thread stays free to answer the
 * dialog through FormHost.Answer or to close it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 清除历史、打开下载路径、退出确认、关于程序
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void ClearHistoryEmptiesTheSavedKeywords()
        {
            using (FormHost _host = new FormHost())
            {
                // Searching first saves a keyword to the history so that clearing has something to
                // remove.
                _host.Run(() => _host.Get<ComboBox>("cboSearch").Text = "三国");
                _host.Click("btnSearch_Click");
                _host.Form.BeginInvoke(new Action(() => _host.Click("tsmiClearHistory_Click")));
                Assert.Equal("历史搜索信息清理完毕！", _host.Answer(DialogResult.OK));
            }
            // keepFiles set to true keeps the saved history file, so an empty box shows the
            // clearing was saved, not only shown.
            using (FormHost _host = new FormHost(true))
            {
                Assert.Equal(0, _host.Run(() => _host.Get<ComboBox>("cboSearch").Items.Count));
            }
        }

        [Fact]
        public void OpenDownloadFolderRunsExplorerWithTheFolder()
        {
            string _bin = Path.Combine(Path.GetTempPath(), "PlayInternetAudiobookExplorer");
            string _seen = Path.Combine(_bin, "seen.txt");
            Directory.CreateDirectory(_bin);
            File.Delete(_seen);
            // A shell script named explorer.exe, placed first on PATH, writes its first argument
            // to seen.txt; this needs a Unix shell and chmod.
            File.WriteAllText(Path.Combine(_bin, "explorer.exe"), "#!/bin/sh\necho \"$1\" > " + _seen + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(_bin, "explorer.exe")).WaitForExit();
            string _path = Environment.GetEnvironmentVariable("PATH");
            // ':' is the Unix PATH separator.
            Environment.SetEnvironmentVariable("PATH", _bin + ":" + _path);
            try
            {
                using (FormHost _host = new FormHost())
                {
                    _host.Click("tsmiOpenDownLoadFileDir_Click");
                    FormHost.Wait(() => File.Exists(_seen) && File.ReadAllText(_seen).Trim() == SoftConfig.DownPath, "explorer.exe 没有打开下载路径");
                }
            }
            finally
            {
                // PATH is restored even when the test fails.
                Environment.SetEnvironmentVariable("PATH", _path);
            }
        }

        [Fact]
        public void ClosingAsksAndOnlyYesEndsTheProgram()
        {
            using (FormHost _host = new FormHost())
            {
                _host.Form.BeginInvoke(new Action(_host.Form.Close));
                Assert.Equal("确认要退出本程序吗？", _host.Answer(DialogResult.No));
                // The pause gives the program time to end if the answer No were ignored.
                System.Threading.Thread.Sleep(500);
                Assert.False(_host.Ended);
                _host.Form.BeginInvoke(new Action(() => _host.Click("tsmiExit_Click")));
                Assert.Equal("确认要退出本程序吗？", _host.Answer(DialogResult.Yes));
                FormHost.Wait(() => _host.Ended, "回答“是”后程序没有结束");
            }
        }

        [Fact]
        public void AboutShowsNameVersionAndContacts()
        {
            using (FormHost _host = new FormHost())
            {
                _host.Form.BeginInvoke(new Action(() => _host.Click("tsmiAbout_Click")));
                AboutForm _about = null;
                // Application.OpenForms is looked up by form name.
                FormHost.Wait(() => (_about = _host.Run(() => (AboutForm)Application.OpenForms["AboutForm"])) != null, "没有打开关于程序");
                string _texts = _host.Run(() =>
                {
                    string _all = "";
                    foreach (Control _c in _about.Controls)
                    {
                        _all += _c.Text + "\n";
                    }
                    // The form is closed inside the same Invoke, after its control texts have been
                    // read.
                    _about.Close();
                    return _all;
                });
                // 关于窗口自己的消息循环结束后才关闭主窗体
                FormHost.Wait(() => _host.Run(() => Application.OpenForms["AboutForm"]) == null, "关于程序没有关闭");
                Assert.Contains("网络有声小说播放器", _texts);
                // ToString(3) gives the first three parts of the assembly version, such as
                // "1.2.3".
                Assert.Contains("v" + typeof(MainForm).Assembly.GetName().Version.ToString(3), _texts);
                Assert.Contains("player@mail.example", _texts);
                Assert.Contains("weibo.example", _texts);
            }
        }
    }
}
