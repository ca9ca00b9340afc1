/*
 * Searches a web page for audiobook titles, lists their chapters, plays a chosen chapter in a
 * hidden Windows Media Player control and queues chapter downloads. Three hidden WebBrowser
 * controls each load one kind of page, and each is watched by a timer that parses the page only
 * after five ready ticks in a row; if a page never settles, the timer refreshes it. Two endless
 * worker threads poll every 0.5 s: one mirrors player state into the controls, moves to the next
 * playlist row and saves the lists, and the other feeds the first download row into a DownFile.
 * The current playlist row is the first Checked one, and the lists and search history go to
 * BinaryFormatter files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using WMPLib;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using mshtml;

namespace PlayInternetAudiobook
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs CheckUpdate once; it is started in MainForm_Load and aborted in ExitApplication.
        /// </summary>
        Thread _checkApplicationUpdateThread = null;//检测软件是否有更新线程
        /// <summary>
        /// Runs CheckDownFile, whose loop ends only when automatic shutdown is due; ExitApplication
        /// aborts it otherwise.
        /// </summary>
        Thread _checkDownFileThread = null;//检测是否有下载的文件任务线程
        /// <summary>
        /// Runs CheckPlayState, which loops forever, so the thread must be aborted in
        /// ExitApplication.
        /// </summary>
        Thread _checkPlayStateThread = null;//检测当前播放状态线程

        /// <summary>
        /// Shared by the keyword search and the chapter list parse; timerProcess.Tag says which
        /// parser runs, and a new request replaces whatever page was loading.
        /// </summary>
        WebBrowser webBrowserProcess = null;//用于处理HTML文档标签的WebBrowser
        /// <summary>
        /// Loaded by SetPlayUrl with a chapter's play page and read by timerPlayUrl_Tick once the
        /// page settles.
        /// </summary>
        WebBrowser webBrowserPlayUrl = null;//用于解析抓取播放地址的WebBrowser
        /// <summary>
        /// Loaded by CheckDownFile; its Tag carries "book title|row text" so timerDownUrl_Tick can
        /// build the DownFile.
        /// </summary>
        WebBrowser webBrowserDownUrl = null;//用于解析抓取下载地址的WebBrowser

        /// <summary>
        /// Null means no download is active. timerDownUrl_Tick sets it; it is cleared when the task
        /// finishes, stalls or its row is removed. The download thread and the window thread both
        /// read and write it.
        /// </summary>
        DownFile _downFile = null;//当前的下载队列
        /// <summary>
        /// Set only just before the system shutdown call, so that MainForm_FormClosing exits
        /// without asking.
        /// </summary>
        bool _isShutDown = false;//当前的关机属性
        /// <summary>
        /// Counts consecutive 0.5 s polls in which DownBytes did not change; compared with
        /// SoftConfig.DownLoadOverTime.
        /// </summary>
        int _noDownLoadChangeTime = 0;//计算下载完成时记录超时时间间隔
        /// <summary>
        /// The DownBytes value from the previous poll, used to spot a stalled transfer.
        /// </summary>
        long _preDownLoadBytes = 0;//记录上一次下载字节数

        /// <summary>
        /// Consecutive timer ticks on which webBrowserProcess was complete and idle; parsing starts
        /// at five.
        /// </summary>
        int _processFinishCompletedCount = 0;//判断WebBrowserProcess加载完毕的统计时间(0.2秒*次数)
        /// <summary>
        /// Ticks since the last navigation or refresh; once it passes
        /// SoftConfig.WebBrowserReloadTime the page is refreshed.
        /// </summary>
        int _processIterationCount = 0;//判断WebBrowserProcess刷新的统计时间(0.2秒*次数)

        /// <summary>
        /// True from the start of resolving a download link until timerDownUrl_Tick creates the
        /// DownFile, so CheckDownFile does not start a second resolution of the same row.
        /// </summary>
        bool _processDownUrl = false;//当前是否在获取下载链接
        /// <summary>
        /// Same role as _processFinishCompletedCount, for webBrowserDownUrl.
        /// </summary>
        int _processDownUrlCount = 0;//判断WebBrowserDownUrl加载完毕的统计时间(0.2秒*次数)
        /// <summary>
        /// Same role as _processIterationCount, for webBrowserDownUrl.
        /// </summary>
        int _processDownUrlIterationCount = 0;//判断WebBrowserDownUrl刷新的统计时间(0.2秒*次数)

        /// <summary>
        /// Same role as _processFinishCompletedCount, for webBrowserPlayUrl.
        /// </summary>
        int _processPlayUrlCount = 0;//判断WebBrowserPlayUrl加载完毕的统计时间(0.2秒*次数)
        /// <summary>
        /// Same role as _processIterationCount, for webBrowserPlayUrl.
        /// </summary>
        int _processPlayUrlIterationCount = 0;//判断WebBrowserPlayUrl刷新的统计时间(0.2秒*次数)

        //主界面窗体
        public MainForm()
        {
            // Builds the designer's controls and wires their events; all other setup waits for the
            // Load event.
            InitializeComponent();
        }

        #region 自定义父类方法（程序一启动执行的方法）

        /// <summary>
        /// 程序一启动执行的方法（窗体加载）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Any exception skips every remaining step, including creating the browsers and
            // starting the threads, and is only logged.
            try
            {
                Resource.Load();

                //窗体属性
                this.Text = "网络有声小说播放器 v" + Application.ProductVersion + " | 邮箱: player@mail.example | 微博: http://weibo.example/audiobookplayer";

                // Lets CheckPlayState and CheckDownFile, which run on worker threads, read and set
                // controls directly; without it WinForms throws InvalidOperationException for
                // cross-thread access while debugging.
                Control.CheckForIllegalCrossThreadCalls = false;
                // The player only supplies audio, so its control is never shown.
                wmp.Visible = false;

                //音量默认初始化
                tbVolume.Value = 100;
                // The player volume runs 0 to 100, the same as the volume trackbar's range.
                // CheckPlayState copies the trackbar into the player again on every poll, so
                // moving it takes effect within about half a second.
                wmp.settings.volume = tbVolume.Value;

                // The tray icon is shown only while the window is minimized; see
                // MainForm_SizeChanged and notifyIcon_DoubleClick.
                notifyIcon.Visible = false;
                notifyIcon.Text = "当前播放：无";

                //小说搜索结果数据链接
                lstResult.DisplayMember = "key";
                // SearchList binds a dictionary of link text to link address; these members make
                // the list show the text and make SelectedValue return the address used by
                // btnShowList_Click.
                lstResult.ValueMember = "value";

                //加载下载播放列表
                LoadPlayDownList();

                //加载搜索历史信息
                LoadSearchHistory();

                //设置主界面加载显示
                Point _location = new Point(grpSearch.Location.X - 2, grpSearch.Location.Y - 2);
                lblLoading.Text = "数据加载中...请稍候...\n\n加载时间视网络情况而定...";
                // The overlay label is moved over the search area and enlarged so that it covers
                // the search and file list groups while a page loads.
                lblLoading.Location = _location;
                lblLoading.Width = 410;
                lblLoading.Height = 320;
                lblLoading.BringToFront();
                // btnSearch_Click and btnShowList_Click show it; the parsers or their error
                // handlers hide it again.
                lblLoading.Visible = false;

                // The browsers are never added to the form; they only load pages whose DOM is then
                // read.
                webBrowserProcess = new WebBrowser();
                // Keeps script errors on loaded pages from raising dialogs.
                webBrowserProcess.ScriptErrorsSuppressed = true;
                // Each browser is started on a blank page so it has a document before its first
                // real navigation.
                webBrowserProcess.Navigate("about:blank");

                webBrowserPlayUrl = new WebBrowser();
                webBrowserPlayUrl.ScriptErrorsSuppressed = true;
                webBrowserPlayUrl.Navigate("about:blank");

                webBrowserDownUrl = new WebBrowser();
                webBrowserDownUrl.ScriptErrorsSuppressed = true;
                webBrowserDownUrl.Navigate("about:blank");

                // Stays off until a search or list request sets its Tag and enables it.
                this.timerProcess.Enabled = false;

                // Start order does not matter; each thread sleeps before its first poll.
                _checkPlayStateThread = new Thread(new ThreadStart(this.CheckPlayState));
                _checkPlayStateThread.Start();

                _checkDownFileThread = new Thread(new ThreadStart(this.CheckDownFile));
                _checkDownFileThread.Start();

                // Runs once; if the user accepts an update it hands ExitApplication to the window
                // thread.
                _checkApplicationUpdateThread = new Thread(new ThreadStart(this.CheckUpdate));
                _checkApplicationUpdateThread.Start();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("窗体加载错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 托盘菜单信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            // Shown modally, so the main window waits until the about box closes.
            AboutForm _aboutForm = new AboutForm();
            _aboutForm.ShowDialog();
        }

        /// <summary>
        /// 清除搜索历史
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiClearHistory_Click(object sender, EventArgs e)
        {
            try
            {
                // The items are cleared before saving, so the history file is rewritten as an
                // empty list.
                cboSearch.Items.Clear();
                this.SaveSearchHistory();
                cboSearch.Text = "";
                MessageBox.Show(this, "历史搜索信息清理完毕！", "提示");
            }
            catch (Exception ex)
            {
                Log.ErrorLog("清理历史搜索信息错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 打开下载路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiOpenDownLoadFileDir_Click(object sender, EventArgs e)
        {
            // Opens Explorer at the configured download folder.
            Process.Start("explorer.exe", SoftConfig.DownPath);
        }

        #endregion

        #region 获取下载列表

        /// <summary>
        /// 搜索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                string _keyword = cboSearch.Text;
                // Only a completely empty box is rejected; spaces alone pass through to the
                // search.
                if (_keyword == "")
                {
                    MessageBox.Show(this, "关键字不能为空！", "提示");
                    return;
                }

                // History keeps at most 10 distinct keywords. A new keyword drops the oldest entry
                // at index 0 when 10 are stored, so 10 entries plus "x" still leaves 10, with "x"
                // last. A repeated keyword leaves the order unchanged.
                if (!cboSearch.Items.Contains(_keyword))
                {
                    if (cboSearch.Items.Count >= 10)
                    {
                        cboSearch.Items.RemoveAt(0);
                    }
                    cboSearch.Items.Add(_keyword);
                }
                // Saved on every search, even when the list did not change.
                this.SaveSearchHistory();

                // Old chapter rows are cleared now, while the old search results stay until
                // SearchList finds new ones.
                lvFileList.Items.Clear();
                lblLoading.Visible = true;
                // The keyword is added to SoftConfig.TswSearchUrl exactly as typed.
                string _searchUrl = SoftConfig.TswSearchUrl + _keyword;
                // Setting Url only starts the navigation; the page is read later by
                // timerWebBrowserCompleted_Tick.
                webBrowserProcess.Url = new Uri(_searchUrl);

                // Both counters are reset so that the previous request's ticks do not count toward
                // this page.
                _processFinishCompletedCount = 0;
                _processIterationCount = 0;
                // Tag 1 makes the tick handler call SearchList once the page settles;
                // btnShowList_Click uses 2 for ShowList.
                this.timerProcess.Tag = 1;
                this.timerProcess.Enabled = true;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("搜索按钮错误：" + ex.Message);
                lblLoading.Visible = false;
            }
        }

        /// <summary>
        /// 标签内容过载完毕处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerWebBrowserCompleted_Tick(object sender, EventArgs e)
        {
            try
            {
                #region 更新网页

                // The counter is compared before it is incremented, so with WebBrowserReloadTime N
                // the refresh fires on tick N+2, for example tick 52 (about 10.4 s at 200 ms) when
                // N is 50. Both counters restart, so the wait begins again after each refresh.
                if (_processIterationCount++ > SoftConfig.WebBrowserReloadTime)
                {
                    _processIterationCount = 0;
                    _processFinishCompletedCount = 0;
                    webBrowserProcess.Refresh();
                    return;
                }

                // A tick counts only when the page is both Complete and idle; any other tick
                // resets the run, so a page that reports Complete for a moment between loads is
                // not parsed.
                if (webBrowserProcess.ReadyState == WebBrowserReadyState.Complete && !webBrowserProcess.IsBusy)
                {
                    _processFinishCompletedCount++;
                }
                else
                {
                    _processFinishCompletedCount = 0;
                }

                #endregion

                // Five ready ticks in a row at 200 ms means the page stayed settled for about one
                // second.
                if (_processFinishCompletedCount >= 5)
                {
                    // The timer stops before parsing so the parser runs once per request and is
                    // not entered again while it works.
                    this.timerProcess.Enabled = false;

                    // Tag holds either the int set by the request handlers or the designer's
                    // string "0"; ToString then Parse reads both. A Tag of 0 matches no case and
                    // nothing runs.
                    int _type = int.Parse(this.timerProcess.Tag.ToString());
                    switch (_type)
                    {
                        case 1: this.SearchList(); break;
                        case 2: this.ShowList(); break;
                    }

                    // Reset so a stray later tick cannot repeat the last parse.
                    this.timerProcess.Tag = 0;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("处理页面加载完毕后的解析工作错误：" + ex.Message);
                lblLoading.Visible = false;
            }
        }

        /// <summary>
        /// 根据关键字搜索下载列表
        /// </summary>
        private void SearchList()
        {
            try
            {
                // Keys are link texts and values are link addresses; for a repeated title the
                // first link is kept.
                Dictionary<string, string> _searchResult = new Dictionary<string, string>();
                HtmlElementCollection _htmlElementCollection = webBrowserProcess.Document.Body.GetElementsByTagName("div");
                foreach (HtmlElement _htmlElement in _htmlElementCollection)
                {
                    // Only the first div whose markup contains "pingshu_ysts8" is scanned, because
                    // of the break below. Links inside it are kept only when their href contains
                    // "Yshtml".
                    if (_htmlElement.OuterHtml != null && _htmlElement.OuterHtml.IndexOf("pingshu_ysts8") > 0)
                    {
                        HtmlElementCollection _htmlElementList = _htmlElement.GetElementsByTagName("a");
                        foreach (HtmlElement _htmlElementItem in _htmlElementList)
                        {
                            string _value = _htmlElementItem.InnerText;
                            string _href = _htmlElementItem.GetAttribute("href");
                            if (!_searchResult.ContainsKey(_value) && _href.IndexOf("Yshtml") >= 0)
                            {
                                _searchResult.Add(_value, _href);
                            }
                        }
                        break;
                    }
                }

                lstResult.BeginUpdate();
                // When nothing matches, the old data source is left bound, so the previous results
                // stay visible.
                if (_searchResult.Count > 0)
                {
                    // The BindingSource exposes the dictionary's key/value pairs in the
                    // dictionary's enumeration order.
                    BindingSource _list = new BindingSource(_searchResult, null);
                    lstResult.DataSource = _list;
                }
                lstResult.EndUpdate();
                lblLoading.Visible = false;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("根据关键字搜索下载列表错误：" + ex.Message);
                // EndUpdate is called here too, so a failure after BeginUpdate does not leave the
                // list frozen.
                lstResult.EndUpdate();
                lblLoading.Visible = false;
            }
        }

        /// <summary>
        /// 解析文件列表按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowList_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens until a search result is selected.
                if (lstResult.SelectedItem == null)
                {
                    return;
                }

                lblLoading.Visible = true;
                // SelectedValue is the link address stored by SearchList for the selected title.
                webBrowserProcess.Url = new Uri(lstResult.SelectedValue.ToString());

                _processFinishCompletedCount = 0;
                _processIterationCount = 0;
                // Tag 2 routes the settled page to ShowList.
                this.timerProcess.Tag = 2;
                this.timerProcess.Enabled = true;
            }
            catch (Exception ex)
            {
                lblLoading.Visible = false;
                Log.ErrorLog("解析文件列表按钮错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 根据链接解析文件列表
        /// </summary>
        private void ShowList()
        {
            try
            {
                // Rows are cleared up front, so a failed parse leaves an empty list rather than
                // the previous book's chapters.
                lvFileList.Items.Clear();
                lvFileList.BeginUpdate();
                HtmlElementCollection _div = webBrowserProcess.Document.Body.GetElementsByTagName("div");

                foreach (HtmlElement _divItem in _div)
                {
                    // Every div whose markup contains "ny_l" is scanned, and an ancestor div's
                    // OuterHtml includes that marker as well. The same li elements can therefore
                    // be visited more than once, and the ContainsKey test below keeps each row
                    // single.
                    if (_divItem.OuterHtml != null && _divItem.OuterHtml.IndexOf("ny_l") > 0)
                    {
                        HtmlElementCollection _htmlElementList = _divItem.GetElementsByTagName("li");
                        foreach (HtmlElement _htmlElementItem in _htmlElementList)
                        {
                            HtmlElementCollection _ha = _htmlElementItem.GetElementsByTagName("a");
                            // An li needs at least two links: the first gives the chapter name,
                            // and both addresses go into the row's Tag.
                            if (_ha.Count >= 2)
                            {
                                string _name = _ha[0].InnerText;
                                if (_name != null && _name.Trim() != "")
                                {
                                    // The book title is taken from the selected result text up to
                                    // the character before "状态". For "ABC 状态：完结", "状态" is at index
                                    // 4, so the title is "ABC". If "状态" is absent, the index is -2
                                    // and Substring throws, which ends this parse through the
                                    // catch.
                                    int _index = lstResult.Text.IndexOf("状态") - 1;
                                    string _title = lstResult.Text.Substring(0, _index);
                                    _title = SoftConfig.replaceSpecialSymbol(_title);
                                    // The row text is "title-chapter" and is also the item's Name,
                                    // so ContainsKey finds rows that were already added.
                                    string _text = _title + "-" + _name;

                                    if (!lvFileList.Items.ContainsKey(_text))
                                    {
                                        ListViewItem _item = new ListViewItem(_text);
                                        _item.Name = _text;
                                        // The Tag holds "first link|second link|book title". The
                                        // add handlers split it with RemoveEmptyEntries, so an
                                        // empty part would shift the later indices.
                                        _item.Tag = _ha[0].GetAttribute("href") + "|" + _ha[1].GetAttribute("href") + "|" + _title;
                                        lvFileList.Items.Add(_item);
                                    }
                                }
                            }
                        }//end ForEach (li)
                    }
                }//end ForEach (div)
                lvFileList.EndUpdate();
                lblLoading.Visible = false;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("解析文件列表错误：" + ex.Message);
                lvFileList.EndUpdate();
                lblLoading.Visible = false;
            }
        }
        #endregion

        #region 播放列表项目GetPlayUrl

        /// <summary>
        /// 双击播放项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvPlayList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The old current mark is cleared and the double-clicked row is marked, so that
                // SetPlayUrl, which takes the first Checked row, starts that row.
                int _index = this.getSelectIndex(lvPlayList);
                if (_index >= 0)
                {
                    lvPlayList.Items[_index].Checked = false;
                }
                ListView _lv = (ListView)sender;
                // With no selected row, SelectedItems[0] throws and the double-click is only
                // logged.
                _lv.SelectedItems[0].Checked = true;
                this.SetPlayUrl();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("双击播放项目错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 设置播放地址并开始播放
        /// </summary>
        private void SetPlayUrl()
        {
            try
            {
                #region 判断播放列表的焦点项目

                // The row to play is the first Checked row; callers mark it before calling.
                int _index = this.getSelectIndex(lvPlayList);
                if (_index < 0)
                {
                    return;
                }

                ListViewItem _item = lvPlayList.Items[_index];

                // Every row is reset so that only the chosen row stays Checked, which is the rule
                // getSelectIndex and the Previous and Next handlers depend on.
                for (int _i = 0; _i < lvPlayList.Items.Count; _i++)
                {
                    lvPlayList.Items[_i].Checked = false;
                    lvPlayList.Items[_i].Selected = false;
                    lvPlayList.Items[_i].BackColor = Color.White;
                    lvPlayList.Items[_i].ForeColor = Color.Black;
                }

                _item.Checked = true;
                // The current row gets its own colours so it stands out in the list.
                _item.BackColor = Color.FromArgb(0, 128, 255);
                _item.ForeColor = Color.FromArgb(255, 128, 0);

                _item.EnsureVisible();
                // The Tag is the second link from the chapter list, which is the page holding the
                // play link.
                string _url = _item.Tag.ToString();

                // A blank link leaves the row marked and coloured but starts nothing.
                if (_url.Trim() == "")
                {
                    return;
                }

                #endregion

                lblPlayNow.Text = "当前播放：" + _item.Text;
                notifyIcon.Text = "当前播放：" + _item.Text;
                lblState.Text = "播放状态：正在解析播放地址";
                // Only navigation starts here; timerPlayUrl_Tick finds the media link and starts
                // playback.
                webBrowserPlayUrl.Url = new Uri(_url);

                #region 设置定时器

                _processPlayUrlCount = 0;
                _processPlayUrlIterationCount = 0;
                // Counters are reset so ticks left over from an earlier chapter do not count.
                timerPlayUrl.Enabled = true;

                #endregion
            }
            catch (Exception ex)
            {
                Log.ErrorLog("设置播放地址并播放错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取播放地址Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerPlayUrl_Tick(object sender, EventArgs e)
        {
            try
            {
                #region 更新网页

                // Uses the same refresh and five-ready-tick rule as timerWebBrowserCompleted_Tick,
                // with its own counters.
                if (_processPlayUrlIterationCount++ > SoftConfig.WebBrowserReloadTime)
                {
                    _processPlayUrlCount = 0;
                    _processPlayUrlIterationCount = 0;
                    webBrowserPlayUrl.Refresh();
                    return;
                }

                if (webBrowserPlayUrl.ReadyState == WebBrowserReadyState.Complete && !webBrowserPlayUrl.IsBusy)
                {
                    _processPlayUrlCount++;
                }
                else
                {
                    _processPlayUrlCount = 0;
                }

                #endregion

                if (_processPlayUrlCount >= 5)
                {
                    // Stopped before parsing. If no frame or link matches below, nothing plays and
                    // the timer stays off until the next SetPlayUrl.
                    this.timerPlayUrl.Enabled = false;

                    #region 解析内部网页获取播放链接地址

                    // The page's frames are read through the mshtml interfaces;
                    // CrossFrameIE.GetDocumentFromWindow returns each frame window's document.
                    HTMLDocumentClass _doc = webBrowserPlayUrl.Document.DomDocument as HTMLDocumentClass;
                    // frames.item takes its index by ref as an object, so the loop index is boxed
                    // into this variable on each pass.
                    object _cindex = 0;
                    for (int _i = 0; _i < _doc.frames.length; _i++)
                    {
                        _cindex = _i;
                        IHTMLWindow2 _wnd = _doc.frames.item(ref _cindex) as IHTMLWindow2;
                        IHTMLDocument2 _idoc = CrossFrameIE.GetDocumentFromWindow(_wnd);
                        // Only a frame whose URL contains "flv_down" is parsed; other frames are
                        // skipped.
                        if (_idoc.url.IndexOf("flv_down") >= 0)
                        {
                            // The browser is released once the link has been read.
                            using (WebBrowser _webBrowserPlayUrl = new WebBrowser())
                            {
                                // The frame's active element markup is written into a blank
                                // scratch browser, so its links can be listed through the
                                // HtmlDocument API.
                                _webBrowserPlayUrl.ScriptErrorsSuppressed = true;
                                _webBrowserPlayUrl.Navigate("about:blank");
                                _webBrowserPlayUrl.Document.Write(_idoc.activeElement.innerHTML);

                                HtmlElementCollection _htmlElementList = _webBrowserPlayUrl.Document.GetElementsByTagName("a");
                                foreach (HtmlElement _htmlElement in _htmlElementList)
                                {
                                    string _href = _htmlElement.GetAttribute("href");
                                    if (_href.IndexOf("#") < 0)//过滤了另外一个a标签的链接（href后面有#号）
                                    {
                                        //设置播放链接地址
                                        wmp.URL = _href;
                                        // btnPlay_Click calls play only while the button reads
                                        // "播放"; while it reads "暂停" the same call pauses instead.
                                        btnPlay_Click(btnPlay, new EventArgs());
                                        // The first link without "#" wins and the search ends.
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("获取播放地址Tick报错：" + ex.Message);
            }
        }

        #endregion

        #region 获取播放地址

        /// <summary>
        /// 检查音乐播放状态(每0.5秒)
        /// </summary>
        private void CheckPlayState()
        {
            do
            {
                // Sleeping first puts the first poll half a second after the thread starts.
                Thread.Sleep(500);
                try
                {
                    // The lists and position are written to disk on every poll, so the saved file
                    // trails the screen by at most about half a second.
                    this.SavePlayDownList();

                    #region 设置控件是否为禁用状态

                    // Indexed by the player's numeric playState, so the array must keep 13 entries
                    // for values 0 to 12.
                    string[] _states = 
                    { 
                        "未定义",//0
                        "停止",//1
                        "暂停",//2
                        "播放",//3
                        "快进",//4
                        "快退",//5
                        "正在缓冲",//6
                        "等待",//7
                        "媒体损坏",//8
                        "正在连接",//9
                        "准备就绪",//10
                        "重新连接",//11
                        "丢失连接"//12
                    };

                    int _state = (int)wmp.playState;
                    // Buttons are updated before the state 0 check, so they are set even when
                    // nothing is loaded.
                    this.SetControlsState(_state);
                    if (_state == 0)
                    {
                        // State 0 skips the position and duration reads below.
                        continue;
                    }

                    #endregion

                    #region 余下控件初始化

                    double _currentPosition = wmp.Ctlcontrols.currentPosition;
                    double _totalDuration = wmp.currentMedia.duration;

                    lblState.Text = "播放状态：" + _states[_state];
                    lblPositionNow.Text = wmp.Ctlcontrols.currentPositionString;
                    lblPositionAll.Text = wmp.currentMedia.durationString;

                    // The trackbar works in whole seconds, which tbProgress_Scroll relies on. A
                    // 1805.6 s chapter gives Maximum 1805.
                    tbProgress.Maximum = (int)_totalDuration;
                    // Playback percent: 90 s into 1800 s gives (90 / 1800) × 100 = 5.
                    pbPlay.Value = (int)((_currentPosition / _totalDuration) * 100);
                    // The player's download progress is already a 0 to 100 percentage.
                    pbDown.Value = wmp.network.downloadProgress;
                    // Copies the trackbar into the player each poll; the trackbar has no Scroll
                    // handler of its own.
                    wmp.settings.volume = tbVolume.Value;
                    // Set after Maximum, so the value stays within the new range; a value above
                    // Maximum would throw.
                    tbProgress.Value = (int)_currentPosition;

                    #endregion

                    // A chapter counts as ended while it is still playing within its last second:
                    // at 1800 s, position 1799.2 passes. Polling every 0.5 s normally lands inside
                    // that window once.
                    if (_currentPosition > _totalDuration - 1 && _state == 3)
                    {
                        // SetControlsState, called just above, enables Next only when a row
                        // follows the current one.
                        if (btnNext.Enabled)
                        {
                            // Timers started on a worker thread never tick, so the next item is
                            // started on the UI thread.
                            this.Invoke(new EventHandler(this.btnNext_Click), new object(), new EventArgs());
                        }
                        else
                        {
                            // After the last row all marks are cleared, so no row is current and
                            // the auto-advance stops.
                            for (int _i = 0; _i < lvPlayList.Items.Count; _i++)
                            {
                                lvPlayList.Items[_i].Checked = false;
                                lvPlayList.Items[_i].Selected = false;
                                lvPlayList.Items[_i].BackColor = Color.White;
                                lvPlayList.Items[_i].ForeColor = Color.Black;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop keeps polling.
                    Log.ErrorLog("检查当前播放状态错误：" + ex.Message);
                }
            } while (true);
        }

        #endregion

        #region 托盘项目

        /// <summary>
        /// 显示界面托盘图表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Show, then restore and activate, undoes the Hide done on minimize.
                this.Show();
                this.WindowState = FormWindowState.Normal;
                this.Activate();
                // The icon is hidden while the window is visible, the reverse of
                // MainForm_SizeChanged.
                notifyIcon.Visible = false;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("显示界面托盘图表错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 最小化到系统托盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    // Minimizing hides the window entirely, so the tray icon is shown as the way
                    // back.
                    this.Hide();
                    notifyIcon.Visible = true;
                    notifyIcon.ShowBalloonTip(0, "提示", "双击这里显示程序界面！\n右键显示更多功能！", ToolTipIcon.Info);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("最小化到系统托盘错误：" + ex.Message);
            }
        }
        #endregion

        #region 音乐播放工具栏按扭

        /// <summary>
        /// 拖动播放进度条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbProgress_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Trackbar values are seconds, because CheckPlayState sets Maximum to the duration
                // in seconds.
                wmp.Ctlcontrols.currentPosition = tbProgress.Value;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("拖动播放进度条错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 播放按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // The button text, set by SetControlsState, reads "暂停" only while playing, so the
                // same button plays and pauses. The tray Play item shares this handler and mirrors
                // the text.
                if (btnPlay.Text == "播放")
                {
                    wmp.Ctlcontrols.play();
                }
                else
                {
                    wmp.Ctlcontrols.pause();
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("播放按钮错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 停止按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                // After a stop, CheckPlayState sees state 1 and sets the buttons to match.
                wmp.Ctlcontrols.stop();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("停止按钮错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 上一个按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPre_Click(object sender, EventArgs e)
        {
            try
            {
                // The current mark moves to the row above, and SetPlayUrl then finds that row as
                // the first Checked one.
                int _index = this.getSelectIndex(lvPlayList);
                if (_index < 0)
                {
                    return;
                }

                ListViewItem _item = lvPlayList.Items[_index];
                _item.Checked = false;
                _index--;
                // SetControlsState enables Previous only when the current index is above 0.
                ListViewItem _itemPre = lvPlayList.Items[_index];
                if (_itemPre == null)
                {
                    return;
                }
                _itemPre.Checked = true;
                this.SetPlayUrl();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("上一个按钮错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 下一个按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Also called by CheckPlayState, through Invoke on the window thread, when a
                // chapter ends.
                int _index = this.getSelectIndex(lvPlayList);
                if (_index < 0)
                {
                    return;
                }

                ListViewItem _item = lvPlayList.Items[_index];
                _item.Checked = false;
                _index++;
                // SetControlsState enables Next only when a row follows the current one.
                ListViewItem _itemNext = lvPlayList.Items[_index];
                if (_itemNext == null)
                {
                    return;
                }
                _itemNext.Checked = true;
                this.SetPlayUrl();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("下一个按钮错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取列表选中的索引(当前播放项目)
        /// </summary>
        /// <param name="lv">列表控件</param>
        /// <returns>索引</returns>
        private int getSelectIndex(ListView lv)
        {
            // Returns the index of the first Checked row, or -1. With three rows and none Checked,
            // the loop reaches index 2, which equals Count - 1, and returns -1; with row 1 Checked
            // it breaks at 1.
            int _index = 0;
            try
            {
                for (; _index < lv.Items.Count; _index++)
                {
                    if (lv.Items[_index].Checked)
                    {
                        break;
                    }
                    // Tested after the Checked test, so a Checked last row still returns its own
                    // index.
                    if (_index == lv.Items.Count - 1)
                    {
                        return -1;
                    }
                }
                // An empty list skips the loop and leaves index 0, so it is changed to -1 here.
                if (lv.Items.Count == 0)
                {
                    _index = -1;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("获取列表选中的索引错误：" + ex.Message);
            }
            return _index;
        }

        /// <summary>
        /// 设置控件状态(playerState)
        /// </summary>
        /// <param name="state">状态</param>
        private void SetControlsState(int state)
        {
            try
            {
                // Cases follow the player's playState: 1 stopped, 2 paused, 3 playing; every other
                // state disables the controls. With five rows and row 4 current, Next is off (4 <
                // 4 is false). With no current row (-1), Previous is off and Next is on whenever
                // the list has rows.
                switch (state)
                {
                    case 1:
                        btnPlay.Enabled = true;
                        btnPlay.Text = "播放";
                        btnStop.Enabled = false;
                        tbVolume.Enabled = true;
                        tbProgress.Enabled = true;

                        tsmiPlay.Enabled = true;
                        tsmiPlay.Text = "播放";
                        btnPre.Enabled = (this.getSelectIndex(lvPlayList) > 0);
                        btnNext.Enabled = (this.getSelectIndex(lvPlayList) < this.lvPlayList.Items.Count - 1);
                        tsmiPre.Enabled = (this.getSelectIndex(lvPlayList) > 0);
                        tsmiNext.Enabled = (this.getSelectIndex(lvPlayList) < this.lvPlayList.Items.Count - 1);
                        break;
                    case 2:
                        btnPlay.Enabled = true;
                        btnPlay.Text = "播放";
                        btnStop.Enabled = true;
                        tbVolume.Enabled = true;
                        tbProgress.Enabled = true;

                        tsmiPlay.Enabled = true;
                        tsmiPlay.Text = "播放";
                        btnPre.Enabled = (this.getSelectIndex(lvPlayList) > 0);
                        btnNext.Enabled = (this.getSelectIndex(lvPlayList) < this.lvPlayList.Items.Count - 1);
                        tsmiPre.Enabled = (this.getSelectIndex(lvPlayList) > 0);
                        tsmiNext.Enabled = (this.getSelectIndex(lvPlayList) < this.lvPlayList.Items.Count - 1);
                        break;
                    case 3:
                        btnPlay.Enabled = true;
                        btnPlay.Text = "暂停";
                        btnStop.Enabled = true;
                        tbVolume.Enabled = true;
                        tbProgress.Enabled = true;

                        tsmiPlay.Text = "暂停";
                        btnPre.Enabled = (this.getSelectIndex(lvPlayList) > 0);
                        btnNext.Enabled = (this.getSelectIndex(lvPlayList) < this.lvPlayList.Items.Count - 1);
                        tsmiPre.Enabled = (this.getSelectIndex(lvPlayList) > 0);
                        tsmiNext.Enabled = (this.getSelectIndex(lvPlayList) < this.lvPlayList.Items.Count - 1);
                        break;
                    default:
                        // The default branch leaves the button text as it was; only Enabled
                        // changes.
                        btnPlay.Enabled = false;
                        btnStop.Enabled = false;
                        btnNext.Enabled = false;
                        btnPre.Enabled = false;
                        tbVolume.Enabled = false;
                        tbProgress.Enabled = false;
                        break;
                }

                // The tray menu items copy the buttons after the switch, which overrides the
                // per-case tray settings above.
                tsmiPlay.Enabled = btnPlay.Enabled;
                tsmiPlay.Text = btnPlay.Text;

                tsmiStop.Enabled = btnStop.Enabled;
                tsmiPre.Enabled = btnPre.Enabled;
                tsmiNext.Enabled = btnNext.Enabled;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("设置控件状态错误：" + ex.Message);
            }
        }

        #endregion

        #region 退出程序

        /// <summary>
        /// 退出程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A shutdown close skips the question, since nobody may be there to answer it.
                if (this._isShutDown)
                {
                    this.ExitApplication();
                }
                else
                {
                    DialogResult _dr = MessageBox.Show(this, "确认要退出本程序吗？", "提示", MessageBoxButtons.YesNo);
                    if (_dr == DialogResult.Yes)
                    {
                        this.ExitApplication();
                    }
                    else
                    {
                        // Cancel keeps the window open.
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("窗体关闭错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        private void ExitApplication()
        {
            try
            {
                this.timerProcess.Tag = 0;
                this.timerProcess.Enabled = false;
                notifyIcon.Visible = false;
                // Each worker thread is aborted. If Load failed before a thread was created, its
                // field is null, the call throws, and the catch still ends the message loop.
                _checkPlayStateThread.Abort();
                _checkDownFileThread.Abort();
                _checkApplicationUpdateThread.Abort();
                // Ends the message loop of the calling thread, which is why CheckUpdate sends this
                // method to the window thread.
                Application.ExitThread();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("退出程序错误：" + ex.Message);
                Application.ExitThread();
            }
        }

        /// <summary>
        /// 托盘退出程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiExit_Click(object sender, EventArgs e)
        {
            try
            {
                // The handler is called directly with new event args. A No answer sets Cancel on
                // an object nothing reads, so the program simply keeps running.
                this.MainForm_FormClosing(sender, new FormClosingEventArgs(CloseReason.None, false));
            }
            catch (Exception ex)
            {
                Log.ErrorLog("托盘退出程序错误：" + ex.Message);
            }
        }
        #endregion

        #region 读写播放列表信息

        /// <summary>
        /// 限制列表文件反序列化时可加载的类型
        /// </summary>
        private sealed class ListFileBinder : SerializationBinder
        {
            /// <summary>
            /// Returning null lets the formatter resolve the type itself, and throwing rejects the
            /// stream. Types from this program's assembly, and from mscorlib only String and the
            /// generic Dictionary, List, KeyValuePair and GenericEqualityComparer types, are let
            /// through. Anything else raises a SerializationException that reaches the loaders'
            /// catch blocks.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The full assembly name carries version, culture and key; only its simple name,
                // such as "mscorlib", is compared.
                string _assembly = new AssemblyName(assemblyName).Name;
                if (_assembly == typeof(MainForm).Assembly.GetName().Name)
                {
                    return null;
                }
                // Generic type names end with the arity and their type arguments, as in
                // "Dictionary`2[[System.String…]]", so they are matched by prefix.
                if (_assembly == "mscorlib"
                    && (typeName == "System.String"
                        || typeName.StartsWith("System.Collections.Generic.Dictionary`2", StringComparison.Ordinal)
                        || typeName.StartsWith("System.Collections.Generic.List`1", StringComparison.Ordinal)
                        || typeName.StartsWith("System.Collections.Generic.KeyValuePair`2", StringComparison.Ordinal)
                        || typeName.StartsWith("System.Collections.Generic.GenericEqualityComparer`1", StringComparison.Ordinal)))
                {
                    return null;
                }
                throw new SerializationException("不允许的类型：" + typeName);
            }
        }

        /// <summary>
        /// 保存播放下载列表
        /// </summary>
        private void SavePlayDownList()
        {
            FileStream _fileStream = null;
            try
            {
                // Keyed by row text, so each list must hold distinct titles.
                Dictionary<string, string> _playList = new Dictionary<string, string>();
                Dictionary<string, string> _downList = new Dictionary<string, string>();

                for (int _i = 0; _i < lvPlayList.Items.Count; _i++)
                {
                    ListViewItem _playItem = lvPlayList.Items[_i];
                    // Add throws on a repeated row text, and the whole save is then only logged;
                    // the add handlers skip titles already present to avoid this.
                    _playList.Add(_playItem.Text, _playItem.Tag.ToString());
                }

                for (int _i = 0; _i < lvDownList.Items.Count; _i++)
                {
                    ListViewItem _downItem = lvDownList.Items[_i];
                    _downList.Add(_downItem.Text, _downItem.Tag.ToString());
                }

                // The current row index and the trackbar position in seconds are saved so the next
                // start can return to the same chapter.
                int _lastPlayIndex = this.getSelectIndex(lvPlayList);

                // FileMode.Create truncates any existing file, so the file is rewritten in full on
                // each save.
                _fileStream = new System.IO.FileStream(SoftConfig.PlayDownListFilePath, System.IO.FileMode.Create);
                BinaryFormatter _bf = new BinaryFormatter();
                _bf.Serialize(_fileStream, new PlayDownList(_playList, _downList, _lastPlayIndex, tbProgress.Value));
                _fileStream.Close();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("保存播放下载列表错误：" + ex.Message);
            }
            finally
            {
                // Closing again in finally also covers a failure after the stream was opened; a
                // second Close does nothing.
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 加载播放下载列表
        /// </summary>
        private void LoadPlayDownList()
        {
            FileStream _fileStream = null;
            try
            {
                // OpenOrCreate makes an empty file on first run. Deserializing it throws, and the
                // catch leaves both lists empty.
                _fileStream = new System.IO.FileStream(SoftConfig.PlayDownListFilePath, System.IO.FileMode.OpenOrCreate);
                BinaryFormatter _bf = new BinaryFormatter();
                // The binder limits which types the list file may create.
                _bf.Binder = new ListFileBinder();
                PlayDownList _playDownList = (PlayDownList)_bf.Deserialize(_fileStream);
                _fileStream.Close();

                Dictionary<string, string> _playList = _playDownList.PlayList;
                Dictionary<string, string> _downList = _playDownList.DownList;

                lvPlayList.Items.Clear();
                lvPlayList.BeginUpdate();
                // Rows are added in the restored dictionary's enumeration order.
                foreach (string _key in _playList.Keys)
                {
                    ListViewItem _item = new ListViewItem(_key);
                    _item.Tag = _playList[_key];
                    lvPlayList.Items.Add(_item);
                }
                lvPlayList.EndUpdate();

                lvDownList.Items.Clear();
                lvDownList.BeginUpdate();
                foreach (string _key in _downList.Keys)
                {
                    ListViewItem _item = new ListViewItem(_key);
                    _item.Tag = _downList[_key];
                    // Size, progress and state columns start as placeholders until CheckDownFile
                    // fills them.
                    _item.SubItems.AddRange(new string[] { "未知", "0%", "未知" });
                    lvDownList.Items.Add(_item);
                }
                lvDownList.EndUpdate();

                int _lastPlayIndex = _playDownList.LastPlayIndex;
                // -1 means no row was current when the list was saved.
                if (_lastPlayIndex >= 0)
                {
                    // The saved row is marked again and handed to SetPlayUrl. An index beyond the
                    // list throws, and the remaining restore steps are skipped.
                    lvPlayList.Items[_lastPlayIndex].Checked = true;
                    this.SetPlayUrl();
                }
                // Only the trackbar is restored, not the player position. The value must lie
                // within the designer's 0 to 100 range at this point; a larger value throws and is
                // logged.
                tbProgress.Value = _playDownList.LastPlayProcess;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("加载播放下载列表错误：" + ex.Message);
                lvPlayList.EndUpdate();
                lvDownList.EndUpdate();
            }
            finally
            {
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 保存搜索历史
        /// </summary>
        private void SaveSearchHistory()
        {
            FileStream _fileStream = null;
            try
            {
                List<string> _searchHistoryList = new List<string>();

                // Items are copied in display order, oldest first, which LoadSearchHistory
                // restores.
                for (int _i = 0; _i < cboSearch.Items.Count; _i++)
                {
                    _searchHistoryList.Add(cboSearch.Items[_i].ToString());
                }

                // Create truncates, so the history file always matches the box's current items.
                _fileStream = new System.IO.FileStream(SoftConfig.SearchHistoryFilePath, System.IO.FileMode.Create);
                BinaryFormatter _bf = new BinaryFormatter();
                _bf.Serialize(_fileStream, new SearchHistory(_searchHistoryList));
                _fileStream.Close();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("保存搜索历史错误：" + ex.Message);
            }
            finally
            {
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 加载搜索历史
        /// </summary>
        private void LoadSearchHistory()
        {
            FileStream _fileStream = null;
            try
            {
                // As with the list file, an empty new file makes Deserialize throw and the box
                // stays empty.
                _fileStream = new System.IO.FileStream(SoftConfig.SearchHistoryFilePath, System.IO.FileMode.OpenOrCreate);
                BinaryFormatter _bf = new BinaryFormatter();
                _bf.Binder = new ListFileBinder();
                SearchHistory _searchHistory = (SearchHistory)_bf.Deserialize(_fileStream);
                _fileStream.Close();

                List<string> _searchHistoryList = _searchHistory.SearchHistoryList;

                cboSearch.Items.Clear();
                cboSearch.BeginUpdate();
                for (int _i = 0; _i < _searchHistoryList.Count; _i++)
                {
                    cboSearch.Items.Add(_searchHistoryList[_i]);
                }
                cboSearch.EndUpdate();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("加载搜索历史错误：" + ex.Message);
                cboSearch.EndUpdate();
            }
            finally
            {
                if (_fileStream != null)
                {
                    _fileStream.Close();
                }
            }
        }
        #endregion

        #region 检测自动更新，下载并播放列表里的项目文件，解析播放文件地址并返回url地址（下载完毕后自动关机）

        /// <summary>
        /// 检测软件是否有更新
        /// </summary>
        private void CheckUpdate()
        {
            try
            {
                // Passes the running version to CheckApplicationUpdate.NeedUpdate.
                if (CheckApplicationUpdate.NeedUpdate(Application.ProductVersion))
                {
                    // The question box is raised from this worker thread with the form as owner.
                    if (MessageBox.Show(this, "检测到有最新版本，是否下载？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Opens the configured update page in Internet Explorer before the program
                        // exits.
                        Process.Start("iexplore.exe", SoftConfig.ApplicationUpdateDownLoadPath);
                        //跳转到下载地址->软件退出
                        // ExitApplication aborts this thread and ends the window's message loop, so it
                        // runs on the window's thread.
                        this.Invoke(new MethodInvoker(this.ExitApplication));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("检测软件是否有更新错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 检测是否有下载的文件任务
        /// </summary>
        private void CheckDownFile()
        {
            do
            {
                // Polls every half second.
                Thread.Sleep(500);
                try
                {
                    // Only the first row is ever worked on, so downloads run one at a time in list
                    // order.
                    if (lvDownList.Items.Count >= 1)
                    {
                        ListViewItem _item = lvDownList.Items[0];
                        // A new resolution starts only when no task exists and none is being
                        // resolved.
                        if (_downFile == null && !_processDownUrl)
                        {
                            // The row's Tag is "page link|book title", as built by
                            // tsmiAddDown_Click.
                            string[] _url = _item.Tag.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            // Stall tracking restarts for the new task.
                            _noDownLoadChangeTime = 0;
                            _preDownLoadBytes = 0;
                            _processDownUrl = true;
                            webBrowserDownUrl.Url = new Uri(_url[0]);
                            // timerDownUrl_Tick splits this Tag back into the book title and the
                            // row text.
                            webBrowserDownUrl.Tag = _url[1] + "|" + _item.Text;
                        
                            _processDownUrlCount = 0;
                            _processDownUrlIterationCount = 0;
                            // Column 3 is the state column.
                            _item.SubItems[3].Text = "解析中";
                            // The timer is enabled through Invoke so that it runs on the window
                            // thread's message loop.
                            this.Invoke(new MethodInvoker(this.startDownUrlTimer));
                        }
                        else if (_downFile != null && _downFile.Finish)
                        {
                            // Removing the finished row and clearing _downFile lets the next poll
                            // start the next row.
                            lvDownList.Items.Remove(_item);
                            _downFile = null;
                            // The completion sound plays only when the sound box is checked and
                            // SoftConfig.DownLoadCompleteFilePath exists. A separate player
                            // instance is used, so the main player's state is untouched.
                            string _downFilePath = SoftConfig.DownLoadCompleteFilePath;
                            if (File.Exists(_downFilePath) && chkPlayWmv.Checked)
                            {
                                WindowsMediaPlayer _wmp = new WindowsMediaPlayerClass();
                                _wmp.settings.volume = 100;
                                _wmp.URL = _downFilePath;
                                _wmp.controls.play();
                            }
                        }
                        else if (_downFile != null)
                        {
                            // Bytes to megabytes with the culture's default "F" digits: 5,242,880
                            // bytes gives "5.00 MB" in common cultures.
                            _item.SubItems[1].Text = string.Format("{0:F}", _downFile.TotalBytes / 1024d / 1024d) + " MB";
                            _item.SubItems[2].Text = _downFile.DownProgress.ToString() + "%";
                            _item.SubItems[3].Text = "下载中";

                            // Each 0.5 s tick with no new bytes adds one, and new bytes start the
                            // count again. After more than DownLoadOverTime such ticks in a row, the
                            // task is dropped and the same row is resolved again.
                            if (_preDownLoadBytes == _downFile.DownBytes)
                            {
                                _noDownLoadChangeTime++;
                            }
                            else
                            {
                                _noDownLoadChangeTime = 0;
                            }
                            // The comparison is strict, so with DownLoadOverTime at 20 the task is
                            // dropped on the 21st unchanged poll, about 10.5 s.
                            if (_noDownLoadChangeTime > SoftConfig.DownLoadOverTime)
                            {
                                // Only the reference is cleared here; no method of the old
                                // DownFile is called.
                                _downFile = null;
                            }
                            else
                            {
                                // A changed byte count is stored so the next poll compares against
                                // it.
                                _preDownLoadBytes = _downFile.DownBytes;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The lists are changed on the window's thread at any time; an error here is
                    // logged and the next tick starts again, so this thread does not end the program.
                    Log.ErrorLog("检测下载文件任务错误：" + ex.Message);
                }
            } while (!(this.chkShutDown.Checked && lvDownList.Items.Count == 0));
            //下载完成，关机
            // The flag is set before the shutdown call so that the resulting close skips the
            // confirmation.
            _isShutDown = true;
            // Reached only when a poll finds the shutdown box checked and the download list empty,
            // which also happens if the box is ticked while the list is already empty.
            ShutDown.DoExitWin(1);
        }

        /// <summary>
        /// 启动下载地址Timer
        /// </summary>
        private void startDownUrlTimer()
        {
            try
            {
                // Called through Invoke from CheckDownFile, so the timer is enabled on the window
                // thread.
                this.timerDownUrl.Enabled = true;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("获取下载地址Timer报错：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取下载地址Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerDownUrl_Tick(object sender, EventArgs e)
        {
            try
            {
                #region 更新网页

                // Uses the same refresh and five-ready-tick rule as the other page timers, with
                // its own counters.
                if (_processDownUrlIterationCount++ > SoftConfig.WebBrowserReloadTime)
                {
                    _processDownUrlCount = 0;
                    _processDownUrlIterationCount = 0;
                    webBrowserDownUrl.Refresh();
                    return;
                }

                if (webBrowserDownUrl.ReadyState == WebBrowserReadyState.Complete && !webBrowserDownUrl.IsBusy)
                {
                    _processDownUrlCount++;
                }
                else
                {
                    _processDownUrlCount = 0;
                }

                #endregion

                if (_processDownUrlCount >= 5)
                {
                    // Stopped before parsing, so each resolution is parsed at most once.
                    timerDownUrl.Enabled = false;

                    #region 解析内部网页获取下载链接地址

                    // Part 0 is the book title and part 1 is the download row's text.
                    string[] _tag = webBrowserDownUrl.Tag.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    HTMLDocumentClass _doc = webBrowserDownUrl.Document.DomDocument as HTMLDocumentClass;
                    object _cindex = 0;
                    for (int _i = 0; _i < _doc.frames.length; _i++)
                    {
                        _cindex = _i;
                        IHTMLWindow2 _wnd = _doc.frames.item(ref _cindex) as IHTMLWindow2;
                        IHTMLDocument2 _idoc = CrossFrameIE.GetDocumentFromWindow(_wnd);
                        // Only the frame whose URL contains "flv_down" holds the link.
                        if (_idoc.url.IndexOf("flv_down") >= 0)
                        {
                            // The browser is released once the link has been read.
                            using (WebBrowser _webBrowserDownUrl = new WebBrowser())
                            {
                                _webBrowserDownUrl.ScriptErrorsSuppressed = true;
                                _webBrowserDownUrl.Navigate("about:blank");
                                // The frame's active element markup is copied into a blank scratch
                                // browser so its links can be listed.
                                _webBrowserDownUrl.Document.Write(_idoc.activeElement.innerHTML);

                                HtmlElementCollection _htmlElementList = _webBrowserDownUrl.Document.GetElementsByTagName("a");
                                foreach (HtmlElement _htmlElement in _htmlElementList)
                                {
                                    string _href = _htmlElement.GetAttribute("href");
                                    if (_href.IndexOf("#") < 0)//过滤了另外一个a标签的链接（href后面有#号）
                                    {
                                        //文件的地址+文件的名称
                                        _downFile = new DownFile(_href, _tag[0], _tag[1]);
                                        // The flag is cleared only after _downFile is set, so
                                        // CheckDownFile never sees "no task and not resolving"
                                        // between the two steps and starts the same row again.
                                        _processDownUrl = false;
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("获取下载地址Tick报错：" + ex.Message);
            }
        }
        #endregion

        #region 文件列表右键菜单(全选/全否/反选/添加到播放列表/添加到下载列表)
        /// <summary>
        /// 根据关键字获取listview中的item
        /// </summary>
        /// <param name="lv">ListView</param>
        /// <param name="key">关键字</param>
        /// <returns>listviewitem</returns>
        private ListViewItem getListViewItemByText(ListView lv, string key)
        {
            try
            {
                // A linear search for an exact text match; it returns the first matching row, or
                // null.
                for (int _i = 0; _i < lv.Items.Count; _i++)
                {
                    ListViewItem _item = lv.Items[_i];
                    if (key == _item.Text)
                    {
                        return _item;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("根据关键字获取listview中的item错误：" + ex.Message);
                return null;
            }
            return null;
        }

        /// <summary>
        /// 全选，全否，反选，文件列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiChoose_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem _chooseItem = (ToolStripMenuItem)sender;
                // Three menu items share this handler and are told apart by their text; any text
                // other than the first two inverts the selection.
                string _text = _chooseItem.Text;
                for (int _i = 0; _i < lvFileList.Items.Count; _i++)
                {
                    ListViewItem _item = lvFileList.Items[_i];
                    if (_text == "全部选择")
                    {
                        // Selection, not Checked, is used here; the add handlers read
                        // SelectedItems.
                        _item.Selected = true;
                    }
                    else if (_text == "全部不选")
                    {
                        _item.Selected = false;
                    }
                    else
                    {
                        _item.Selected = !_item.Selected;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("全选，全否，反选，文件列表右键菜单错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 添加到播放列表，文件列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiAddPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when no chapter row is selected.
                if (lvFileList.SelectedItems.Count < 1)
                {
                    return;
                }

                lvPlayList.BeginUpdate();
                for (int _i = 0; _i < lvFileList.SelectedItems.Count; _i++)
                {
                    ListViewItem _item = lvFileList.SelectedItems[_i];
                    // Titles the playlist already holds are skipped, since the save keys on them.
                    if (getListViewItemByText(lvPlayList, _item.Text) != null)
                    {
                        continue;
                    }
                    ListViewItem _newItem = new ListViewItem(_item.Text);
                    // Parts are [0] first link, [1] second link and [2] book title; the playlist
                    // keeps only the second link.
                    string[] _url = _item.Tag.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    _newItem.Tag = _url[1];
                    lvPlayList.Items.Add(_newItem);
                }
                lvPlayList.EndUpdate();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("添加到播放列表，文件列表右键菜单错误：" + ex.Message);
                lvPlayList.EndUpdate();
            }
        }

        /// <summary>
        /// 添加到下载列表，文件列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiAddDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvFileList.SelectedItems.Count < 1)
                {
                    return;
                }

                lvDownList.BeginUpdate();
                for (int _i = 0; _i < lvFileList.SelectedItems.Count; _i++)
                {
                    ListViewItem _item = lvFileList.SelectedItems[_i];
                    // The download list skips titles it already holds, as the playlist add does.
                    if (getListViewItemByText(lvDownList, _item.Text) == null)
                    {
                        ListViewItem _newItem = new ListViewItem(_item.Text);
                        string[] _url = _item.Tag.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        // Download rows keep "second link|book title", which CheckDownFile splits
                        // again.
                        _newItem.Tag = _url[1] + "|" + _url[2];
                        // Columns hold size, progress and state until the download thread updates
                        // them.
                        _newItem.SubItems.AddRange(new string[] { "未知", "0%", "等待中" });
                        lvDownList.Items.Add(_newItem);
                    }
                }
                lvDownList.EndUpdate();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("添加到下载列表，文件列表右键菜单错误：" + ex.Message);
                lvDownList.EndUpdate();
            }
        }
        #endregion

        #region 播放列表新的右键菜单(全选/全否/反选/移除选中项/移除所有)
        /// <summary>
        /// 全选，全否，反选，播放列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiPlayChoose_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem _chooseItem = (ToolStripMenuItem)sender;
                string _text = _chooseItem.Text;
                // Same text-driven select, clear and invert as tsmiChoose_Click, applied to the
                // playlist.
                for (int _i = 0; _i < lvPlayList.Items.Count; _i++)
                {
                    ListViewItem _item = lvPlayList.Items[_i];
                    if (_text == "全部选择")
                    {
                        _item.Selected = true;
                    }
                    else if (_text == "全部不选")
                    {
                        _item.Selected = false;
                    }
                    else
                    {
                        _item.Selected = !_item.Selected;
                    }
                }
                MessageBox.Show(this, "下载列表保存完毕！", "提示");
            }
            catch (Exception ex)
            {
                Log.ErrorLog("全选，全否，反选，播放列表右键菜单错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 移除选中项，播放列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Removing from the last selected row down keeps the remaining SelectedItems
                // indices valid. If the current row is removed, no row is Checked and
                // getSelectIndex returns -1.
                for (int _i = lvPlayList.SelectedItems.Count - 1; _i >= 0; _i--)
                {
                    ListViewItem _item = lvPlayList.SelectedItems[_i];
                    lvPlayList.Items.Remove(_item);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("移除选中项，播放列表右键菜单错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 移除所有，播放列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears every row, including the current mark; the player itself is not stopped
                // here.
                lvPlayList.Items.Clear();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("移除所有，播放列表右键菜单错误：" + ex.Message);
            }
        }
        #endregion

        #region 下载列表右键菜单(全选/全否/反选/移除选中项/移除所有)
        /// <summary>
        /// 全选，全否，反选，下载列表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiDownChoose_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem _chooseItem = (ToolStripMenuItem)sender;
                string _text = _chooseItem.Text;
                // Same text-driven select, clear and invert as tsmiChoose_Click, applied to the
                // download list.
                for (int _i = 0; _i < lvDownList.Items.Count; _i++)
                {
                    ListViewItem _item = lvDownList.Items[_i];
                    if (_text == "全部选择")
                    {
                        _item.Selected = true;
                    }
                    else if (_text == "全部不选")
                    {
                        _item.Selected = false;
                    }
                    else
                    {
                        _item.Selected = !_item.Selected;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("全选，全否，反选，下载列表右键菜单错误：" + ex.Message);
            }
        }


        /// <summary>
        /// 移除选中项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiRemoveD_Click(object sender, EventArgs e)
        {
            try
            {
                // Working from the highest selected index down keeps lower rows in place, so row
                // 0's index is still 0 when it is reached.
                for (int _i = lvDownList.SelectedItems.Count - 1; _i >= 0; _i--)
                {
                    ListViewItem _item = lvDownList.SelectedItems[_i];
                    // The index is read before Remove, after which the item no longer has a
                    // position in the list.
                    int _currentIndex = _item.Index;
                    lvDownList.Items.Remove(_item);
                    // Row 0 is the row the download thread works on, so removing it drops the
                    // current task and the next poll starts on the new first row.
                    if (_currentIndex == 0)
                    {
                        _downFile = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorLog("移除选中项，下载列表右键菜单错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 移除所有
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiRemoveAllD_Click(object sender, EventArgs e)
        {
            try
            {
                lvDownList.Items.Clear();
                // Dropping the task together with the rows stops CheckDownFile from updating a row
                // that no longer exists.
                _downFile = null;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("移除所有，下载列表右键菜单错误：" + ex.Message);
            }
        }

        #endregion
    }
}
