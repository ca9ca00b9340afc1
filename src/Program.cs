/*
 * Starts the Windows Forms application with one main window, held in a public static field so
 * other code can reach it.
 */
using System;
using System.Windows.Forms;

namespace PlayInternetAudiobook
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的主窗口
        /// </summary>
        public static MainForm mainForm;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Must run before any window is created; the command-line arguments are never used.
            Application.SetCompatibleTextRenderingDefault(false);
            
            mainForm = new MainForm();
            Application.Run(mainForm);
        }
    }
}
