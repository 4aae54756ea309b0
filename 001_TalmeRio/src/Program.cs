/*
 * Entry point: marks the process DPI-aware on Windows NT 6 and later, then sets up resources, the
 * QuestPDF license and the error-log folder. It runs FormInit only if no other instance holds the
 * named "TalmeRio" mutex, and otherwise shows a notice and exits.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace TalmeRio
{
    static class Program
    {

        /// <summary>
        /// Held in a static field so the named mutex stays referenced for the whole of
        /// Application.Run.
        /// </summary>
        static Mutex mutex;

        //SetProcessDpiAwareness
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetProcessDpiAwareness(int awareness);

        //SetProcessDPIAware
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        [DllImport("user32.dll")]
        private static extern bool SetProcessDpiAwarenessContext(int dpiFlag);

        [STAThread]
        static void Main()
        {

            // 分辨率不同,處理縮放行為
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
                SetProcessDPIAware();

            ResBox.Init();            

            QuestPDF.Settings.License = QuestPDF.Infrastructure.LicenseType.Community;

            ErrorFunc.LogForder = GlobalState.ErrorLogRoot;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
                       

            // Asks for initial ownership. WaitOne(0) then returns true at once when this thread
            // owns the mutex or can take it without waiting, and false when another process holds
            // the name.
            mutex = new Mutex(true, "TalmeRio");
            if (mutex.WaitOne(0, false))
            {
                Application.Run(new FormInit());
            }
            else
            {
                MessageBox.Show("程式已經在執行！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Application.Exit();
            }

            
        }
    }
}
