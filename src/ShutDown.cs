/*
 * Ends the Windows session. DoExitWin opens the current process's token, looks up the LUID of the
 * shutdown privilege and enables that privilege in the token. It then calls ExitWindowsEx with the
 * caller's flag, since ExitWindowsEx will not shut down without that privilege. Managed exceptions
 * along the way are logged and swallowed.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 关机类
    /// </summary>
    public class ShutDown
    {
        /// <summary>
        /// Mirrors TOKEN_PRIVILEGES with one LUID_AND_ATTRIBUTES entry; Pack = 1 keeps the long
        /// Luid at offset 4, right after Count, as in the native layout, whereas default packing
        /// would move it to offset 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        private const int SE_PRIVILEGE_ENABLED = 0x00000002;
        private const int TOKEN_QUERY = 0x00000008;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(int flg, int rea);

        /// <summary>
        /// 结束Windows会话（先启用关机权限）
        /// </summary>
        /// <param name="flg">标志：1为关机</param>
        public static void DoExitWin(int flg)
        {
            try
            {
                TokPriv1Luid _tp;
                IntPtr _htok = IntPtr.Zero;
                OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref _htok);
                _tp.Count = 1;
                _tp.Luid = 0;
                _tp.Attr = SE_PRIVILEGE_ENABLED;
                LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref _tp.Luid);
                // Passing false leaves the token's other privileges as they are; length 0 and the
                // null pointers ask for no copy of the previous state.
                AdjustTokenPrivileges(_htok, false, ref _tp, 0, IntPtr.Zero, IntPtr.Zero);
                ExitWindowsEx(flg, 0);
            }
            catch (Exception ex)
            {
                Log.ErrorLog("关机错误：" + ex.Message);
            }
        }
    }
}
