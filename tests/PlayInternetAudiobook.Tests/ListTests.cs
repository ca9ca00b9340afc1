/*
 * Checks search, the episode list and the play, download and episode list menus through a new
 * FormHost for each test, created in the constructor and disposed in Dispose. The helpers chain:
 * Search sets the search box text, clicks the search button and waits until lblLoading is hidden,
 * and FileList searches "三国演义" and then opens its episode list the same way. List contents are
 * always read on the UI thread through FormHost.Run. The results asserted come from the site stub:
 * book 1, "三国演义" with the status "完结" and three episodes, and book 2, "三国志平话" with the status
 * "连载中".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace PlayInternetAudiobook.Tests
{
    /// <summary>
    /// 搜索、集列表与三个列表的菜单，经由替身引擎读取网站替身
    /// </summary>
    public class ListTests : IDisposable
    {
        private readonly FormHost _host;

        public ListTests()
        {
            _host = new FormHost();
        }

        public void Dispose()
        {
            _host.Dispose();
        }

        private string[] Results()
        {
            return _host.Run(() =>
            {
                List<string> _items = new List<string>();
                // Each lstResult item pairs the link text with the book page URL, and they are
                // joined with '=' so whole arrays can be compared.
                foreach (KeyValuePair<string, string> _kv in _host.Get<ListBox>("lstResult").Items)
                {
                    _items.Add(_kv.Key + "=" + _kv.Value);
                }
                return _items.ToArray();
            });
        }

        private void Search(string keyword)
        {
            _host.Run(() => _host.Get<ComboBox>("cboSearch").Text = keyword);
            _host.Click("btnSearch_Click");
            FormHost.Wait(() => _host.Run(() => !_host.Get<Label>("lblLoading").Visible), "搜索没有结束");
        }

        private ListView FileList()
        {
            Search("三国演义");
            _host.Click("btnShowList_Click");
            FormHost.Wait(() => _host.Run(() => !_host.Get<Label>("lblLoading").Visible), "集列表没有结束");
            return _host.Get<ListView>("lvFileList");
        }

        /// <summary>
        /// With selected set to false every row's text is returned; with true only the selected
        /// rows, still in list order.
        /// </summary>
        private string[] Texts(ListView list, bool selected = false)
        {
            return _host.Run(() =>
            {
                List<string> _texts = new List<string>();
                foreach (ListViewItem _item in list.Items)
                {
                    if (!selected || _item.Selected)
                    {
                        _texts.Add(_item.Text);
                    }
                }
                return _texts.ToArray();
            });
        }

        [Fact]
        public void SearchListsMatchingBooksAndKeepsThemWhenNothingMatches()
        {
            Search("三国");
            // The site numbers books by their place in its catalogue and labels each link "name
            // 状态：status", which the form shows with the book page made absolute.
            string[] _expected = { "三国演义 状态：完结=" + SiteFixture.Prefix + "Yshtml/Ys1.html", "三国志平话 状态：连载中=" + SiteFixture.Prefix + "Yshtml/Ys2.html" };
            Assert.Equal(_expected, Results());
            // No book name contains "红楼梦", so the site returns an empty list and the earlier
            // results must stay.
            Search("红楼梦");
            Assert.Equal(_expected, Results());
        }

        [Fact]
        public void ShowListListsEpisodesWithTitleAndBothLinks()
        {
            ListView _files = FileList();
            // Rows are titled "book-episode name".
            Assert.Equal(new[] { "三国演义-第一回", "三国演义-第二回", "三国演义-第三回" }, Texts(_files));
            string _page = SiteFixture.Prefix + "play/1_2.html";
            // The site's book page gives both the title link and the "下载" link the same play page,
            // so the Tag holds that page twice, followed by the book name.
            Assert.Equal(_page + "|" + _page + "|三国演义", _host.Run(() => _files.Items[1].Tag));
        }

        [Fact]
        public void EpisodeMenuSelectsAllNoneAndInverts()
        {
            ListView _files = FileList();
            _host.Click("tsmiChoose_Click", _host.Get<ToolStripMenuItem>("tsmiAllTrue"));
            Assert.Equal(3, Texts(_files, true).Length);
            _host.Click("tsmiChoose_Click", _host.Get<ToolStripMenuItem>("tsmiAllFalse"));
            Assert.Empty(Texts(_files, true));
            _host.Run(() => _files.Items[1].Selected = true);
            _host.Click("tsmiChoose_Click", _host.Get<ToolStripMenuItem>("tsmiReversion"));
            // With only the second row selected, inverting the selection leaves the first and
            // third rows selected.
            Assert.Equal(new[] { "三国演义-第一回", "三国演义-第三回" }, Texts(_files, true));
        }

        [Fact]
        public void AddedEpisodesCarryThePageAndTitleAndDownloadsAreNotAddedTwice()
        {
            ListView _files = FileList();
            _host.Run(() => _files.Items[0].Selected = true);
            // Only the first episode goes to the download list here; adding all three afterwards
            // must still give three rows, so an episode already queued is not added again.
            _host.Click("tsmiAddDown_Click");
            _host.Click("tsmiChoose_Click", _host.Get<ToolStripMenuItem>("tsmiAllTrue"));
            _host.Click("tsmiAddPlay_Click");
            _host.Click("tsmiAddDown_Click");
            ListView _play = _host.Get<ListView>("lvPlayList");
            ListView _down = _host.Get<ListView>("lvDownList");
            Assert.Equal(Texts(_files), Texts(_play));
            Assert.Equal(Texts(_files), Texts(_down));
            // A play row's Tag is only the page, while a download row's Tag also carries the book
            // name after '|'.
            Assert.Equal(SiteFixture.Prefix + "play/1_3.html", _host.Run(() => _play.Items[2].Tag));
            Assert.Equal(SiteFixture.Prefix + "play/1_3.html|三国演义", _host.Run(() => _down.Items[2].Tag));
            Assert.Equal("等待中", _host.Run(() => _down.Items[2].SubItems[3].Text));
        }

        [Fact]
        public void PlaylistAndDownloadMenusSelectInvertAndRemove()
        {
            ListView _files = FileList();
            _host.Click("tsmiChoose_Click", _host.Get<ToolStripMenuItem>("tsmiAllTrue"));
            _host.Click("tsmiAddPlay_Click");
            _host.Click("tsmiAddDown_Click");
            ListView _play = _host.Get<ListView>("lvPlayList");
            ListView _down = _host.Get<ListView>("lvDownList");

            _host.Run(() => _play.Items[1].Selected = true);
            // The handler shows a message box, so it is posted with BeginInvoke; a blocking Invoke
            // would leave the test thread waiting on the modal box and unable to answer it.
            _host.Form.BeginInvoke(new Action(() => _host.Call("tsmiPlayChoose_Click", _host.Get<ToolStripMenuItem>("tsmiChooseBack"), EventArgs.Empty)));
            _host.Answer(DialogResult.OK);
            // After inverting with the second row selected, the first and third rows are selected,
            // so removing them leaves only the second.
            _host.Click("tsmiRemove_Click");
            Assert.Equal(new[] { "三国演义-第二回" }, Texts(_play));
            _host.Click("tsmiRemoveAll_Click");
            Assert.Empty(Texts(_play));

            _host.Click("tsmiDownChoose_Click", _host.Get<ToolStripMenuItem>("tsmiChooseAllD"));
            // Selecting all and then inverting leaves nothing selected.
            _host.Click("tsmiDownChoose_Click", _host.Get<ToolStripMenuItem>("tsmiChooseBackD"));
            Assert.Empty(Texts(_down, true));
            _host.Run(() => _down.Items[2].Selected = true);
            _host.Click("tsmiRemoveD_Click");
            Assert.Equal(new[] { "三国演义-第一回", "三国演义-第二回" }, Texts(_down));
            _host.Click("tsmiRemoveAllD_Click");
            Assert.Empty(Texts(_down));
        }

        [Fact]
        public void AddingAnEpisodeTwiceKeepsOnePlaylistEntryAndTheListsAreStillSaved()
        {
            ListView _files = FileList();
            _host.Run(() => _files.Items[0].Selected = true);
            _host.Click("tsmiAddPlay_Click");
            _host.Click("tsmiAddPlay_Click");
            Assert.Equal(new[] { "三国演义-第一回" }, Texts(_host.Get<ListView>("lvPlayList")));
            // Deleting the saved file and waiting for it to come back with the entry shows the
            // lists are written again after the change, not only once.
            File.Delete(SoftConfig.PlayDownListFilePath);
            FormHost.Wait(() =>
            {
                try
                {
                    using (FileStream _stream = File.OpenRead(SoftConfig.PlayDownListFilePath))
                    {
                        return ((PlayDownList)new BinaryFormatter().Deserialize(_stream)).PlayList.ContainsKey("三国演义-第一回");
                    }
                }
                catch (Exception)
                {
                    // A missing or half-written file makes the check return false, so the wait
                    // tries again.
                    return false;
                }
            }, "列表没有保存");
        }
    }
}
