/*
 * Turns database dates into ROC-calendar report text by subtracting 1911 from the Gregorian year,
 * and also cleans nullable strings and builds unique temporary file names. Every date helper
 * parses through TryParseYMD first and returns "" when parsing fails.
 */
using System;
using System.Globalization;

namespace TalmeRio
{
    /// <summary>
    /// SqlFunc 其餘的日期格式與字串工具 (報表用)。日期輸入皆為資料庫的 yyyy-MM-dd (可帶時間),
    /// 空白或無法解析時回傳 ""。
    /// </summary>
    partial class SqlFunc
    {
        /// <summary>
        /// null、空白或字面 "null" 轉為 "", 其餘去除前後空白。
        /// </summary>
        public static string ToNull(string v)
        {
            if (v == null) return "";
            string s = v.Trim();
            // The match ignores case, so "NULL" and " Null " also give "".
            if (string.Equals(s, "null", StringComparison.OrdinalIgnoreCase)) return "";
            return s;
        }

        /// <summary>
        /// 2020-02-02 => 109.2.2
        /// </summary>
        public static string TimeToRocYDot(string dt)
        {
            DateTime d;
            if (!TryParseYMD(dt, out d)) return "";
            // 2020-02-02 gives 2020 - 1911 = 109, and month and day are not padded, so the result
            // is "109.2.2".
            return (d.Year - 1911) + "." + d.Month + "." + d.Day;
        }

        /// <summary>
        /// 2020-02-02 => 109.2 (年.月, 呼叫端再接 ".1" 表示月初)
        /// </summary>
        public static string TimeToRocCYMDot(string dt)
        {
            DateTime d;
            if (!TryParseYMD(dt, out d)) return "";
            return (d.Year - 1911) + "." + d.Month;
        }

        /// <summary>
        /// 2020-02-02 => 109年02月02日 (月日補零的完整中文日期); 1911-01-01 (未設定) 回傳 ""
        /// </summary>
        public static string TimeToRocCYMDall(string dt)
        {
            DateTime d;
            if (!TryParseYMD(dt, out d)) return "";
            // A year of 1911 or earlier is year 0 or below in ROC terms, so the unset marker
            // 1911-01-01 prints as blank.
            if (d.Year <= 1911) return "";
            return (d.Year - 1911) + "年" + d.Month.ToString("00") + "月" + d.Day.ToString("00") + "日";
        }

        /// <summary>
        /// 2020-02-02 => 2月 (不含年的月份)
        /// </summary>
        public static string TimeToNoYearForMonthShow(string dt)
        {
            DateTime d;
            if (!TryParseYMD(dt, out d)) return "";
            return d.Month + "月";
        }

        /// <summary>
        /// 報表月份對應的支出月份 (不含年): 未設定同月顯示 (GlobalState.pdfmsame) 時支出取前一個月,
        /// 2020-02-02 => 1月支出。
        /// </summary>
        public static string TimeToNoYearForOutlayMonth(string dt)
        {
            DateTime d;
            if (!TryParseYMD(dt, out d)) return "";
            // AddMonths handles the year rollover, so 2020-01-15 becomes 2019-12-15 and gives
            // "12月支出".
            if (!GlobalState.pdfmsame) d = d.AddMonths(-1);
            return d.Month + "月支出";
        }

        /// <summary>
        /// 暫存檔名: 時間戳記 (到毫秒) 加上亂數, 同一秒內產生多份報表也不重複。
        /// </summary>
        public static string getFileName()
        {
            // This is a 17-digit local timestamp, then "_", then the first 6 hex digits of a new
            // GUID.
            return DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + "_" + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        private static bool TryParseYMD(string dt, out DateTime d)
        {
            d = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(dt)) return false;
            string s = dt.Trim();
            // Only the first 10 characters are kept, which drops a time part, so "2020-02-02
            // 13:45:00" parses as 2020-02-02.
            if (s.Length > 10) s = s.Substring(0, 10);
            // The second format accepts months and days without a leading zero, such as
            // "2020-2-2".
            return DateTime.TryParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)
                || DateTime.TryParseExact(s, "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }
    }
}
