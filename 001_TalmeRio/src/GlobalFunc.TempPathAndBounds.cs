using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalmeRio
{
    public static partial class GlobalFunc
    {
        /// <summary>
        /// 系統暫存資料夾下的 TalmeRio\name 資料夾 (不存在時建立), 結尾帶路徑分隔符號,
        /// 呼叫端可直接接上檔名。
        /// </summary>
        public static string GetTemppath(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "TalmeRio");
            if (!string.IsNullOrEmpty(name)) dir = Path.Combine(dir, name);
            // CreateDirectory does nothing when the folder exists, so every call can make sure it
            // is there.
            Directory.CreateDirectory(dir);
            // A null or empty name gives the TalmeRio folder itself. Appending "a.pdf" gives
            // ...\TalmeRio\name\a.pdf.
            return dir + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 視窗在螢幕上的範圍, 讓對話框 (例如 PDF 預覽) 覆蓋在該視窗上開啟。
        /// </summary>
        public static Rectangle Round(Form f)
        {
            if (f == null || f.IsDisposed) return Screen.PrimaryScreen.WorkingArea;
            try
            {
                Rectangle r = f.RectangleToScreen(f.ClientRectangle);
                // An empty client area would place the dialog at zero size, so the screen's
                // working area is used instead.
                if (r.Width <= 0 || r.Height <= 0) return Screen.PrimaryScreen.WorkingArea;
                return r;
            }
            catch (Exception)
            {
                // If mapping to screen coordinates throws, the window's outer bounds are used.
                return f.Bounds;
            }
        }
    }
}
