/*
 * Appends error lines to a daily log file and shows message boxes for failed operations and for
 * parking-seat problems. LogError never throws: a failure while logging is caught and dropped, so
 * it can be called from any catch block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 錯誤記錄與提示: LogForder 由 Program.Main 設為 GlobalState.ErrorLogRoot, 每日一個記錄檔。
    /// </summary>
    public static class ErrorFunc
    {
        public static string LogForder;

        /// <summary>
        /// 記錄錯誤訊息, code 為呼叫處的代碼
        /// </summary>
        public static void LogError(string msg, int code = 0)
        {
            try
            {
                // When LogForder is unset, the log goes to a "log" folder beside the program.
                string dir = string.IsNullOrEmpty(LogForder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log") : LogForder;
                Directory.CreateDirectory(dir);
                // The file name comes from the local date in yyyyMMdd form, so each day starts a
                // new file and later calls that day append to it.
                string file = Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log");
                // One tab-separated line per call: time, code, message.
                File.AppendAllText(file, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss}\t{code}\t{msg}{Environment.NewLine}");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 顯示錯誤訊息, 附上訊息類別代碼
        /// </summary>
        public static void ShowErr(MessType type, int code)
        {
            // A type of 3 with code 5 shows "3-5", while code -1 drops the suffix and shows just
            // "3".
            MessageBox.Show($"作業失敗, 錯誤代碼: {(int)type}{(code == -1 ? "" : "-" + code)}", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 車位已屬其他戶
        /// </summary>
        public static void ShowSeatBeHouse(List<string[]> seats)
        {
            // Each seat array becomes one line, with its fields joined by spaces.
            string list = string.Join(Environment.NewLine, seats.Select(s => string.Join(" ", s)));
            MessageBox.Show("下列車位已登記於其他戶, 請修正:" + Environment.NewLine + list, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 第 n 個車位待修正
        /// </summary>
        public static void ShowSeatNeedFix(int n)
        {
            MessageBox.Show($"第 {n} 個車位待修正", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
