/*
 * Gets the HTML document of a frame window, even one loaded from another domain. It first reads
 * window.document directly. When IE refuses that, it treats the window as a COM service provider,
 * asks it for the browser object hosting the frame, and reads that object's Document property by
 * late binding. A null window, a window that is not a service provider or a failed query gives
 * null, and exceptions in this fallback are logged before null is returned.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using mshtml;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 跨域取得框架文档类
    /// </summary>
    public class CrossFrameIE
    {
        // SID_SWebBrowserApp 与 IID_IWebBrowser2
        private static Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
        private static Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E");

        /// <summary>
        /// Declared here with the standard COM IID of IServiceProvider, so casting the window to it
        /// goes through QueryInterface and gives access to QueryService.
        /// </summary>
        [ComImport, Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
        }

        /// <summary>
        /// 取得框架窗口的文档；跨域时经由框架自身的浏览器对象取得
        /// </summary>
        /// <param name="htmlWindow">框架窗口</param>
        /// <returns>文档，取不到时为null</returns>
        public static IHTMLDocument2 GetDocumentFromWindow(IHTMLWindow2 htmlWindow)
        {
            if (htmlWindow == null)
            {
                return null;
            }
            try
            {
                return htmlWindow.document;
            }
            catch (COMException)
            {
                // 跨域时IE拒绝访问window.document
            }
            catch (UnauthorizedAccessException)
            {
                // 跨域时IE拒绝访问window.document
            }
            try
            {
                IServiceProvider _sp = htmlWindow as IServiceProvider;
                if (_sp == null)
                {
                    return null;
                }
                object _browser;
                _sp.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out _browser);
                if (_browser == null)
                {
                    return null;
                }
                // InvokeMember goes through the COM object's IDispatch, so no browser interop type
                // is needed; a result that is not an IHTMLDocument2 becomes null through the as
                // cast.
                return _browser.GetType().InvokeMember("Document", BindingFlags.GetProperty, null, _browser, null) as IHTMLDocument2;
            }
            catch (Exception ex)
            {
                Log.ErrorLog("跨域取得框架文档错误：" + ex.Message);
            }
            return null;
        }
    }
}
