/*
 * Compares the first dotted version number found on the configured update page with the running
 * version; any fetch, parse or comparison failure is logged and counts as no update.
 */
using System;
using System.Text.RegularExpressions;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 检测软件更新类
    /// </summary>
    public class CheckApplicationUpdate
    {
        /// <summary>
        /// 是否有比当前版本更新的版本
        /// </summary>
        /// <param name="currentVersion">当前版本</param>
        /// <returns>有更新的版本时为true；页面取不到或没有版本号时为false</returns>
        public static bool NeedUpdate(string currentVersion)
        {
            try
            {
                string _html = Url2Html.GetHtmlString(SoftConfig.ApplicationUpdateVersionUrl);
                // The pattern needs one to three dotted parts after the first number, so "v2.1.0"
                // yields 2.1.0, while a bare "5" does not match and gives false.
                Match _match = Regex.Match(_html, @"\d+(\.\d+){1,3}");
                if (!_match.Success)
                {
                    return false;
                }
                return new Version(_match.Value) > new Version(currentVersion);
            }
            catch (Exception ex)
            {
                Log.ErrorLog("检测软件更新错误：" + ex.Message);
            }
            return false;
        }
    }
}
