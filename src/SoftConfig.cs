/*
 * Holds the program's settings as static members: folders and data files under the startup folder,
 * three addresses read once from appSettings, timing counts and a pattern for media addresses. A
 * key missing from the configuration leaves its field null rather than failing. The counts are in
 * polling ticks, so 150 ticks of 0.2 seconds and 60 ticks of 0.5 seconds each come to 30 seconds.
 * The pattern keeps an address up to its file name, so "/a/b.mp3?x=1" matches as "/a/b.mp3".
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 软件配置类
    /// </summary>
    public class SoftConfig
    {
        /// <summary>
        /// 日志文件夹
        /// </summary>
        public static readonly string LogFilePath = Path.Combine(Application.StartupPath, "Log");

        /// <summary>
        /// 下载文件夹
        /// </summary>
        public static readonly string DownPath = Path.Combine(Application.StartupPath, "DownLoad");

        /// <summary>
        /// 播放下载列表文件
        /// </summary>
        public static readonly string PlayDownListFilePath = Path.Combine(Application.StartupPath, "PlayDownList.dat");

        /// <summary>
        /// 搜索历史文件
        /// </summary>
        public static readonly string SearchHistoryFilePath = Path.Combine(Application.StartupPath, "SearchHistory.dat");

        /// <summary>
        /// 下载完成提示音文件
        /// </summary>
        public static readonly string DownLoadCompleteFilePath = Path.Combine(Application.StartupPath, "Resources", "DownLoadComplete.mp3");

        /// <summary>
        /// 搜索地址（后接关键字），来自配置文件
        /// </summary>
        public static readonly string TswSearchUrl = ConfigurationManager.AppSettings["TswSearchUrl"];

        /// <summary>
        /// 最新版本号地址，来自配置文件
        /// </summary>
        public static readonly string ApplicationUpdateVersionUrl = ConfigurationManager.AppSettings["ApplicationUpdateVersionUrl"];

        /// <summary>
        /// 软件更新下载页面，来自配置文件
        /// </summary>
        public static readonly string ApplicationUpdateDownLoadPath = ConfigurationManager.AppSettings["ApplicationUpdateDownLoadPath"];

        /// <summary>
        /// 媒体地址中以文件名结尾的部分（不含查询串）
        /// </summary>
        public const string TswDownFileNameRegex = @"[^?#]*/[^/?#]+\.\w+(?=[?#]|$)";

        /// <summary>
        /// 页面未解析时重新加载前的次数(0.2秒*次数)
        /// </summary>
        public const int WebBrowserReloadTime = 150;

        /// <summary>
        /// 下载无新字节时放弃并重新开始前的次数(0.5秒*次数)
        /// </summary>
        public const int DownLoadOverTime = 60;

        /// <summary>
        /// 替换文件名和文件夹名中Windows不允许的字符
        /// </summary>
        /// <param name="str">文件名或文件夹名</param>
        /// <returns></returns>
        public static string replaceSpecialSymbol(string str)
        {
            // Each of the nine characters Windows forbids in names becomes an underscore, so
            // "a:b?.mp3" gives "a_b_.mp3"; a null str throws on the first Replace.
            foreach (char _c in new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' })
            {
                str = str.Replace(_c, '_');
            }
            return str;
        }
    }
}
