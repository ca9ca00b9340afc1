/*
 * Fetches web pages as text and works out a download's file name from its address. GetHtmlString
 * decodes the response with GB2312 or an encoding the caller names, then turns a few HTML entities
 * back into characters through ReplaceHtmlChar. Its errors are logged and give an empty string.
 * GetDownFileName never throws and falls back to a time-stamped .mp3 name.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 将包含地址的页面转换成文本代码
    /// </summary>
    public class Url2Html
    {
        /// <summary>
        /// 取得文件下载的文件名
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetDownFileName(string url)
        {
            try
            {
                Regex reg = new Regex(SoftConfig.TswDownFileNameRegex, RegexOptions.IgnoreCase);
                MatchCollection mats = reg.Matches(url);//用正则表达式取得地址
                // Only the whole text of the first match is used; with no match, mats[0] throws
                // and the catch leads to the fallback name.
                string result = mats[0].Groups[0].Value;
                string[] rArray = result.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                // The last non-empty segment is the name: a match of "a/b/c.mp3" gives "c.mp3",
                // and "a/b/" gives "b" because empty entries are dropped. A match of only slashes
                // leaves the array empty, so the index throws and the catch handles it.
                return rArray[rArray.Length-1];
            }
            catch (Exception ex)
            {
                Log.ErrorLog("取得下载文件的文件名错误：" + ex.Message);
            }
            // Reached only after an error; the .mp3 extension lets the extension split in DownFile
            // still succeed.
            return DateTime.Now.ToString("yyyyMMddHHmmss")+".mp3";
        }

        /// <summary>
        /// 取得HTML代码
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <returns></returns>
        public static string GetHtmlString(string url)
        {
            WebResponse wr = null;
            StreamReader sr = null;
            string result;
            try
            {
                WebRequest wq = WebRequest.Create(url);
                wr = wq.GetResponse();
                // The body is decoded as GB2312 whatever encoding the server declares.
                sr = new StreamReader(wr.GetResponseStream(),Encoding.GetEncoding("GB2312"));//获取请求页面，输出流
                result = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("取得页面代码错误：" + ex.Message);
                // An empty result still passes through ReplaceHtmlChar and comes back empty.
                result = "";
            }
            finally
            {
                // The reader is closed before the response; either one is null if the request
                // failed before it was created.
                if(sr!=null)
                    sr.Close();
                if(wr!=null)
                    wr.Close();
            }
            return ReplaceHtmlChar(result);
        }
        /// <summary>
        /// 取得HTML代码
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="encoding">页面编码</param>
        /// <returns></returns>
        public static string GetHtmlString(string url,string encoding)
        {
            // Same steps as the one-argument overload, but the page is decoded with the encoding
            // the caller names; an unknown name throws inside the try and gives an empty string.
            WebResponse wr = null;
            StreamReader sr = null;
            string result;
            try
            {
                WebRequest wq = WebRequest.Create(url);
                wr = wq.GetResponse();
                sr = new StreamReader(wr.GetResponseStream(),Encoding.GetEncoding(encoding));//获取请求页面，输出流
                result = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                Log.ErrorLog("取得页面代码错误：" + ex.Message);
                result = "";
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (wr != null)
                    wr.Close();
            }
            return ReplaceHtmlChar(result);
        }
        /// <summary>
        /// 替换HTML特殊符号
        /// </summary>
        /// <param name="str">替换的字符串</param>
        /// <returns></returns>
        private static string ReplaceHtmlChar(string str)
        {
            // &amp; is replaced last, so "&amp;lt;" becomes "&lt;" rather than "<".
            // The two arrays pair by index and must stay the same length.
            string[] strChar = { "&lt;", "&gt;", "&quot;", "&nbsp;", "&amp;" };
            // Example: "a&lt;b&nbsp;c" becomes "a<b c", with an ordinary space in place of the
            // non-breaking one.
            string[] replaceStrChar = { "<", ">", "\"", " ", "&" };
            for (int i = 0; i < strChar.Length; i++)
            {
                str = str.Replace(strChar[i], replaceStrChar[i]);
            }
            return str;
        }
    }
}
