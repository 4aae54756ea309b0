using System;
using System.Globalization;

namespace TalmeRio
{
    /// <summary>
    /// 共用小工具。
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 查詢區間的上限: 取該日最後一刻 (23:59:59.9999999), 讓 "&lt;= 上限" 包含當天全部的紀錄。
        /// </summary>
        public static DateTime MaxOfDateTime(DateTime d)
        {
            return d.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>
        /// 字串日期 (yyyy-MM-dd 或可解析的日期) 的當日上限; 無法解析時回傳 DateTime.MaxValue。
        /// </summary>
        public static DateTime MaxOfDateTime(string d)
        {
            DateTime dt;
            if (DateTime.TryParse(d, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                return MaxOfDateTime(dt);
            return DateTime.MaxValue;
        }
    }
}
