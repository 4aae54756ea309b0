/*
 * Converts between Gregorian dates, ROC dates (Gregorian year minus 1911), display strings and an
 * integer month index computed as rocYear*12+month, which the code calls mbi. It also holds
 * assorted number, text, payment-type and folder helpers. Most converters split on "/" or "-" and
 * read the parts with Convert.ToInt32, or parse with DateTime.ParseExact in "yyyy-MM-dd" after
 * cutting longer values to their first 10 characters. The date "1911-01-01" is used as an empty
 * marker: RocToTimeBe and MBiToTime produce it, and TimeToRocYMDBe, TimeToRocYM and TimeToMbi
 * recognise it. Range helpers expand "start-end" text into consecutive mbi numbers and render them
 * back as ROC text or quoted dates. Many results read DateTime.Now, so the same input can give
 * different output in different months.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Linq;

namespace TalmeRio
{
    partial class SqlFunc
    {
        /// <summary>
        /// Accepts any text that DateTime.TryParse understands under the current culture, so
        /// whether "112/3/1" or "3/1" passes depends on the machine's regional settings. Null and
        /// empty return false without parsing.
        /// </summary>
        public static bool CheckDateTime(string txt)
        {
            if (string.IsNullOrEmpty(txt))
            {
                return false;
            }
            // 嘗試解析字符串為 DateTime
            if (DateTime.TryParse(txt, out DateTime result))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 檢查是否是民國年格式且是未來日期
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static bool CheckRocYMForFutrue(string txt)
        {
            // Returns true only for an ROC "year/month" strictly after the current month. Example:
            // in ROC 112/5, "112/6" and "113/1" give true, while "112/5" and "111/12" give false.
            if (string.IsNullOrEmpty(txt))
            {
                return false;
            }
            // 驗證輸入的日期格式是否為 民國年/月
            string[] sarr = txt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            // A third part such as a day is ignored; only the first two parts are read.
            if (sarr.Length < 2) return false;
            // GetNumIntNoErr turns text that is not a number into 0 and rounds decimals, so
            // "abc/5" fails the year check below rather than throwing.
            int rocYear = GetNumIntNoErr(sarr[0]);
            int Month = GetNumIntNoErr(sarr[1]);

            if (!(rocYear > 0)) return false;
            if (rocYear > 1000) return false;
            if (!(Month > 0)) return false;
            if (Month > 12) return false;
            // Converts the current Gregorian year to ROC by subtracting 1911, matching how the
            // input year is stored.
            int nowY = DateTime.Now.Year - 1911;
            int nowM = DateTime.Now.Month;

            if (rocYear < nowY) return false;
            if(rocYear > nowY) return true;
            if (rocYear == nowY)
            {
                if (Month <= nowM) return false;
            }
            return true;
        }


        public static string GetRocYM()
        {
            // The month is not zero-padded, so March of 2023 gives "112/3".
            return (DateTime.Now.Year - 1911).ToString() + "/" + DateTime.Now.Month;
        }
        public static string GetRocYM(int n)
        {
            // AddMonths handles year rollover and negative n. For example, n = -2 in ROC 112/1
            // gives "111/11".
            DateTime dt = DateTime.Now;
            DateTime ndt=dt.AddMonths(n);
            return (ndt.Year - 1911).ToString() + "/" + ndt.Month.ToString();
        }


        public static string GetRocYMD()
        {
            // No zero padding anywhere, for example "112/3/5".
            return (DateTime.Now.Year - 1911).ToString() + "/" + DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString();
        }
        public static string GetRocYMDForFile()
        {
            // Same as GetRocYMD but joined with "-", so the result can be used in a file name
            // where "/" is not allowed.
            return (DateTime.Now.Year - 1911).ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString();
        }
        public static string GetTimeYMD()
        {
            // Gregorian date with zero-padded month and day, for example "2023-03-05".
            return DateTime.Now.Year.ToString() + "-" + DateTime.Now.ToString("MM") + "-" + DateTime.Now.ToString("dd");
        }
        public static string GetTimeYM()
        {
            // Always the first day of the current month, for example "2023-03-01".
            return DateTime.Now.Year.ToString() + "-" + DateTime.Now.ToString("MM") + "-" + "01";
        }
        public static bool IsRocYM(string dt)
        {
            // Requires exactly two non-empty parts. Convert.ToInt32 throws on non-numeric parts
            // instead of returning false, and a null dt throws on Split.
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (!(sarr.Length == 2))
            {
                return false;
            }

            int n1 = Convert.ToInt32(sarr[1]);
            // The month check accepts any value from 0 to 12.
            if(n1<0 || n1 > 12)  return false;
            if (Convert.ToInt32(sarr[0])<0) return false;
            return true;
        }
        //110/3/1 => 110年3月1日
        public static string ToRocCYMD(string ymd)
        {
            // Text that does not have exactly three parts is returned unchanged, so callers get
            // their input back rather than an empty string.
            string[] atr = ymd.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if(atr.Length != 3) return ymd;
            return atr[0] + "年" + atr[1] + "月" + atr[2] + "日";
        }
        //110/3 => 110年3月
        public static string ToRocCYM(string ymd)
        {
            // Two or more parts are accepted; any day part after the month is dropped.
            string[] atr = ymd.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (atr.Length < 2) return ymd;
            return atr[0] + "年" + atr[1] + "月" ;
        }
        /// <summary>
        /// 將字串轉成民國年月，民國年/月
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string BeRocYMNotNull(string dt)
        {
            // Unlike BeRocYM, every invalid case falls back to the current ROC year/month, so the
            // result is never empty.
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (!(sarr.Length == 2))
            {
                //不能使用預設值，有可能其他地方使用
                return (DateTime.Now.Year - 1911).ToString() + "/" + DateTime.Now.Month.ToString();
            }

            int n1 = Convert.ToInt32(sarr[1]);
            if (n1 < 0 || n1 > 12) return (DateTime.Now.Year - 1911).ToString() + "/" + DateTime.Now.Month.ToString();
            if (Convert.ToInt32(sarr[0]) < 0)
            {
                return (DateTime.Now.Year - 1911).ToString() + "/" + DateTime.Now.Month.ToString();
            }
            // Round-tripping through Convert.ToInt32 strips leading zeros, so "112/03" becomes
            // "112/3".
            return Convert.ToInt32(sarr[0]).ToString() + "/" + n1.ToString();
        }
        /// <summary>
        /// 將字串轉成民國年月日，民國年/月/日YYY/MM/DD
        /// </summary>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static string BeRocYMDNotNull(string ymd)
        {
            // Input that CheckDateTime rejects is replaced by today's ROC date. Input that passes
            // with three parts is returned unchanged. Only the two-part "month/day" form gets a
            // year added.
            if(!CheckDateTime(ymd))
            {
                return (DateTime.Now.Year - 1911).ToString() + "/" + DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString();
            }
            string[] sarr = ymd.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr.Length == 2)
            {
                int M = Convert.ToInt32(sarr[0]);
                int D = Convert.ToInt32(sarr[1]);
                // A month later than the current one is taken to be from last year. Example: on
                // 2023-03-10, "11/20" gives "111/11/20" and "2/14" gives "112/2/14".
                if (M > DateTime.Now.Month)
                {
                    //去年的月份
                    return (DateTime.Now.Year - 1912).ToString() + "/" + M.ToString() + "/" + D.ToString();
                }
                else return (DateTime.Now.Year - 1911).ToString() + "/" + M.ToString() + "/" + D.ToString();
            }
            else return ymd;
        }
        /// <summary>
        /// 將字串轉成民國年月，民國年/月
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string BeRocYM(string dt)
        {
            // Same checks as BeRocYMNotNull, but failures return "". GetRocYMCourse relies on this
            // to detect a missing vtime.
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (!(sarr.Length == 2))
            {
                //不能使用預設值，有可能其他地方使用
                return "";
            }

            int n1 = Convert.ToInt32(sarr[1]);
            if (n1 < 0 || n1 > 12) return "";
            if (Convert.ToInt32(sarr[0]) < 0)
            {
                return "";
            }
            return Convert.ToInt32(sarr[0]).ToString() + "/" + n1.ToString();
        }
        /// <summary>
        /// 將字串轉成民國年月日，可允許2個時間格式，例如111/3/1 or 111/03/01。
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string BeRocYMD(string dt)
        {
            // Two accepted shapes: "month/day" gets a year added, and "year/month/day" is checked
            // and passed through. Any other part count returns "".
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            //YM 時
            if (sarr.Length < 2 || sarr.Length > 3)
            {
                //不能使用預設值，有可能其他地方使用
                return "";
            }
            else
            {
                int n1;
                if (sarr.Length == 2)
                {
                    int n = Convert.ToInt32(sarr[0]);
                    if (n < 0 || n > 12) return "";
                    int nowM = DateTime.Now.Month;
                    // Picks the most recent year in which this month/day has already come.
                    // Example: in March, "12/25" is read as last December and "3/1" as this March.
                    if (n <= nowM)
                    {
                        return (DateTime.Now.Year - 1911).ToString() + "/" + n.ToString() + "/" + sarr[1];
                    }
                    else
                    {
                        if(n> nowM)
                        {
                            return (DateTime.Now.Year - 1912).ToString() + "/" + n.ToString() + "/" + sarr[1];
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                else
                {
                    // In the three-part form only the month is normalised through int conversion;
                    // the year and day text are kept as given.
                    if (Convert.ToInt32(sarr[0]) < 0)
                    {
                        return "";
                    }
                    n1 = Convert.ToInt32(sarr[1]);
                    if (n1 < 0 || n1 > 12) return "";

                    return sarr[0] + "/" + n1.ToString() + "/" + sarr[2];
                }
            }
        }
        /// <summary>
        /// 將字串轉成民國年月日，可允許2個時間格式，例如111/3/1 or 111/03/01。用於農民曆加1個月使用
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string BeRocYMDNormal(string dt)
        {
            // Same as BeRocYMD except that a two-part "month/day" always gets the current ROC
            // year, even when the month is later than now.
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            //YM 時
            if (sarr.Length < 2 || sarr.Length > 3)
            {
                //不能使用預設值，有可能其他地方使用
                return "";
            }
            else
            {
                int n1;
                if (sarr.Length == 2)
                {
                    int n = Convert.ToInt32(sarr[0]);
                    if (n < 0 || n > 12) return "";
                    int nowM = DateTime.Now.Month;
                    return (DateTime.Now.Year - 1911).ToString() + "/" + n.ToString() + "/" + sarr[1];
                }
                else
                {
                    if (Convert.ToInt32(sarr[0]) < 0)
                    {
                        return "";
                    }
                    n1 = Convert.ToInt32(sarr[1]);
                    if (n1 < 0 || n1 > 12) return "";

                    return sarr[0] + "/" + n1.ToString() + "/" + sarr[2];
                }
            }
        }
        public static string RocToTimeBe(string dt)
        {
            // An empty string maps to the "1911-01-01" marker, which TimeToRocYMDBe and
            // TimeToRocYM turn back into "". A null dt is not caught here and reaches RocToTime.
            if (dt == "")
            {
                //不能使用預設值，有可能其他地方使用
                return "1911-01-01";
            }
            else
            {
                return RocToTime(dt);
            }
        }
        public static string RocToTimeBeOrToday(string dt)
        {
            // Same as RocToTimeBe, except that an empty input becomes today's Gregorian date.
            if (dt == "")
            {
                return DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                return RocToTime(dt);
            }
        }
        public static string RocToTime(string dt)
        {
            // Converts ROC "y", "y/m" or "y/m/d" into Gregorian "yyyy-MM-dd". A missing month or
            // day is filled with 01. Example: "112/3" gives "2023-03-01" and "112/3/5" gives
            // "2023-03-05".
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            

            if (sarr.Length == 0)
            {
                return "";
            }
            else 
            {
                string rocy = (Convert.ToInt32(sarr[0]) + 1911).ToString();

               
                if (sarr.Length == 1)
                {
                    //只有年
                    string rocd1 = rocy + "-01-01";
                    return rocd1;
                }
                string rocm = sarr[1];
                // Only single-character parts are padded; other text is copied as-is, so "112/003"
                // yields "2023-003-01".
                if (rocm.Length == 1) rocm = "0" + rocm;
                string rocd = "01";
                if (sarr.Length > 2)
                {
                    rocd = sarr[2];
                    if (rocd.Length == 1) rocd = "0" + rocd;
                }
                string sret = rocy + "-" + rocm + "-" + rocd;
                return sret;
            }
        }
        public static string RocNowYM()
        {
            string rocy = (DateTime.Now.Year - 1911) + "/";
            string rocm = DateTime.Now.Month.ToString();
            rocy += rocm;
            return rocy;
        }
        public static string RocNowYMD()
        {
            string rocy = (DateTime.Now.Year - 1911) + "/";
            string rocm = DateTime.Now.Month.ToString();
            rocy = rocy + rocm + "/" + DateTime.Now.Day.ToString();
            return rocy;
        }
        public static string RocNowYMDDot()
        {
            string rocy = (DateTime.Now.Year - 1911) + ".";
            string rocm = DateTime.Now.Month.ToString();
            rocy = rocy + rocm + "." + DateTime.Now.Day.ToString();
            return rocy;
        }
        /// <summary>
        /// Builds a DateTime from ROC "y", "y/m" or "y/m/d". An empty string gives 1911-01-01.
        /// Invalid numbers make Convert.ToInt32 or the DateTime constructor throw, and nothing here
        /// catches that.
        /// </summary>
        public static DateTime RocToDateTime(string dt)
        {
            string[] sarr = dt.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            DateTime dts = new DateTime(1911,1,1);
            if (sarr.Length == 0)
            {
                return dts;
            }
            else
            {
                // Adds 1911, turns the sum into a string and parses it back, which gives the same
                // integer as rocyi.
                string rocy = (Convert.ToInt32(sarr[0]) + 1911).ToString();
                int rocyi = Convert.ToInt32(rocy);
                if (sarr.Length == 1)
                {
                    //只有年
                    return new DateTime(rocyi, 1, 1);
                }
                int rocm = Convert.ToInt32(sarr[1]);
                if (sarr.Length == 2)
                {
                    return new DateTime(rocyi, rocm, 1);
                }
                int rocd = Convert.ToInt32(sarr[2]);
                return new DateTime(rocyi, rocm, rocd);
            }
        }
        public static string TimeAddMonth(string ymd, int plusm)
        {
            // Database values such as "2023-03-05 00:00:00" are cut to the date part before the
            // exact parse.
            if (ymd.Length > 10) ymd = ymd.Substring(0, 10);

            string[] sarr = ymd.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            if (sarr.Length == 0)
            {
                return "";
            }
            // ParseExact throws on anything other than yyyy-MM-dd. AddMonths clamps the day to the
            // target month, so "2023-01-31" plus 1 gives "2023-02-28".
            return DateTime.ParseExact(ymd, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces).AddMonths(plusm).ToString("yyyy-MM-dd");
        }
        public static string TimeAddMonthToRocYM(string ymd, int plusm)
        {
            // Unlike TimeAddMonth, this works on the raw year and month numbers, so the day never
            // affects the result.
            if (ymd.Length > 10) ymd = ymd.Substring(0, 10);

            string[] sarr = ymd.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            if (sarr.Length == 0)
            {
                return "";
            }
            int ry0 = Convert.ToInt32(sarr[0]);
            int rm0 = Convert.ToInt32(sarr[1])+plusm;

            // Carries overflow months into the year. Example: "2023-11-15" with plusm 3 gives
            // month 14, which becomes 2024 month 2, shown as "113年2月".
            while(rm0 > 12)
            {
                ry0 += 1;
                rm0 -= 12;
            }

            ry0 = ry0 - 1911;

            return ry0.ToString() + "年" + rm0.ToString() + "月";
        }

        public static string TimeAddMonth(int plusm)
        {
            // Returns the first day of the month plusm months from now as "yyyy-MM-01", for
            // example now 2023-11-20 with plusm 2 gives "2024-01-01".
            DateTime now = DateTime.Now;
            DateTime now1 = now.AddMonths(plusm);
            string s = now1.Year.ToString();
            s += "-";
            string smm = now1.Month.ToString();
            if (smm.Length == 1)
            {
                s = s + "0" + smm + "-01";
            }
            else
            {
                s = s + smm + "-01";
            }
            return s;
        }

        public static string TimeAddMonthToRocYMFocus(string ym, int ms)
        {
            // ym must be Gregorian "yyyy-MM-dd"; TimeToMbi turns it into the month index, or 0 if
            // it fails to parse.
            int mbi = TimeToMbi(ym);
            if(ms<1)
            {
                return SqlFunc.MBiToRocYM(mbi);
            }
            else
            {
                // Collects the ms months after ym, not counting ym itself. Example: "2023-03-01"
                // with ms 3 gives mbi 1347, the list 1348..1350, and the text "112/4-112/6".
                List<int> lst = new List<int>();
                for(int i=0;i<ms;i++)
                {
                    lst.Add(mbi + (i + 1));
                }
                
                return SqlFunc.MBisToRocYMFocus(lst, true);
            }
        }

        public static string TimeToRocCYMD(string ymd)
        {
            // Gregorian "yyyy-MM-dd" to "ROC年M月DD日". The month goes through int conversion but the
            // day text is kept, so "2023-03-05" gives "112年3月05日".
            if (ymd.Length > 10) ymd = ymd.Substring(0, 10);

            string[] sarr = ymd.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            if (sarr.Length == 0)
            {
                return "";
            }
            int ry0 = Convert.ToInt32(sarr[0]);
            int rm0 = Convert.ToInt32(sarr[1]);
            ry0 = ry0 - 1911;

            return ry0.ToString() + "年" + rm0.ToString() + "月" + sarr[2] + "日";
        }
        /// <summary>
        /// Like TimeToRocCYMD but without the day, so "2023-03-05" gives "112年3月".
        /// </summary>
        public static string TimeToRocCYM(string ymd)
        {
            if (ymd.Length > 10) ymd = ymd.Substring(0, 10);

            string[] sarr = ymd.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            if (sarr.Length == 0)
            {
                return "";
            }
            int ry0 = Convert.ToInt32(sarr[0]);
            int rm0 = Convert.ToInt32(sarr[1]);
            ry0 = ry0 - 1911;

            return ry0.ToString() + "年" + rm0.ToString() + "月";
        }

        public static string TimeToRocYMDBe(string dtSql)
        {
            // Trims the value and treats the "1911-01-01" marker and empty text as "", then hands
            // everything else to TimeToRocYMD.
            dtSql = dtSql.Trim();
            try
            {
                if (dtSql.Length > 10) dtSql = dtSql.Substring(0, 10);
                if (dtSql == "1911-01-01") return "";
                if (dtSql == "") return "";
                if (dtSql == null) return "";
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }
            return TimeToRocYMD(dtSql);
        }
        /// <summary>
        /// 2020-02-02=>109/2/2格式
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string TimeToRocYMD(string dt)
        {
            // Null or empty gives "無", text that fails to parse gives "" after logging through
            // ErrorFunc.LogError, and valid input gives an ROC date with no padding.
            if (dt == null || dt == "") return "無";

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }
            string sm = dtDate.Month.ToString();
            string sd = dtDate.Day.ToString();
            string sret = (dtDate.Year - 1911) + "/" + sm + "/" + sd;
            return sret;
        }
        /// <summary>
        /// 2020-02-02=>109/2格式
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string TimeToRocYM(string dt)
        {
            // The marker check comes before the empty check, so "1911-01-01" gives "" while an
            // empty value gives "無".
            if (dt == "1911-01-01") return ""; //特別加上
            if (dt == null || dt == "") return "無";

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }
            string sm = dtDate.Month.ToString();
            string sret = (dtDate.Year - 1911) + "/" + sm;
            return sret;
        }
        /// <summary>
        /// 2020-02-02=>1310的序數
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int TimeToMbi(string dt)
        {
            // Returns the month index rocYear*12+month. Example: "2020-02-02" gives 109*12+2 =
            // 1310. The marker date gives 1, which MBiToTime maps back to "1911-01-01". Empty or
            // unparseable input gives 0.
            if (dt == "1911-01-01") return 1; //特別加上
            if (dt == null || dt == "") return 0;

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return 0;
            }
            int rocY = dtDate.Year - 1911;
            int rocM = dtDate.Month;
            return rocY * 12 + rocM; ;
        }
        /// <summary>
        /// 2020-02-02=>109-02格式
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string TimeToRocYMForFile(string dt)
        {
            // Like TimeToRocYM but zero-pads the month and uses "-", for example "2020-02-02"
            // gives "109-02".
            if (dt == "1911-01-01") return ""; //特別加上
            if (dt == null || dt == "") return "無";

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }
            string sm = dtDate.Month.ToString();
            if (sm.Length == 1) sm = "0" + sm;
            string sret = (dtDate.Year - 1911) + "-" + sm;
            return sret;
        }
        /// <summary>
        /// 2020-02-02=>109
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int TimeToRocY(string dt)
        {
            // Returns the ROC year only; both empty and unparseable input give 0.
            if (dt == null || dt == "") return 0;

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return 0;
            }
            int rety = dtDate.Year - 1911;
            
            return rety;
        }
        /// <summary>
        /// 取得2020-02格式，預設為前一個月，如果設-2，則會取前2個月
        /// </summary>
        /// <param name="plusM"></param>
        /// <returns></returns>
        public static string TimeLastYM(int plusM=-1)
        {
            // plusM is added to now, so the default -1 gives last month. Example: in 2023-01, the
            // default gives "2022-12".
            DateTime now = DateTime.Now;
            DateTime now1 = now.AddMonths(plusM);
            string s = now1.Year.ToString() + "-";
            string smm = now1.Month.ToString();
            if (smm.Length == 1) s += "0";
            s += smm;
            return s;
        }
        /// <summary>
        /// 取得現在2020-02格式
        /// </summary>
        /// <returns></returns>
        public static string TimeNowYM()
        {
            // Current Gregorian year and zero-padded month, for example "2023-03".
            string s = DateTime.Now.Year.ToString() +"-";
            string smm = DateTime.Now.Month.ToString();
            if (smm.Length==1) s+="0";
            s += smm;
            return s;
        }
        /// <summary>
        /// 2020-02-02=>02
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int TimeToM(string dt)
        {
            // Empty input returns -1 but a parse failure returns 0, so callers can tell the two
            // apart.
            if (dt == null || dt == "") return -1;

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return 0;
            }
            return dtDate.Month;
        }
        /// <summary>
        /// 2020-02-02=>2020-02
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string TimeToYM(string dt)
        {
            // Gregorian "yyyy-MM" with the month zero-padded, so "2023-3" style output cannot
            // occur.
            if (dt == null || dt == "") return "";

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }
            string sret = (dtDate.Year).ToString()+"-";
            if (dtDate.Month > 9)
            {
                sret +=  dtDate.Month.ToString();
            }
            else
            {
                sret = sret + "0" + dtDate.Month.ToString();
            }
            return sret;
        }
        public static string TimeToRocMD(string dt)
        {
            // Trim runs before the null check, so a null dt throws here rather than returning "".
            dt = dt.Trim();
            if (dt == null || dt == "") return "";

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }

            // Month/day with no year and no padding, for example "2023-03-05" gives "3/5".
            return dtDate.Month.ToString() + "/" + dtDate.Day.ToString();

        }

        public static DateTime TimeToDateTime(string dt)
        {
            // 1911-01-01 is the fallback result for empty or unparseable text, matching the string
            // marker used by the ROC converters.
            DateTime dtt = DateTime.ParseExact("1911-01-01", "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            dt = dt.Trim();
            if (dt == null || dt == "") return dtt;
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            try
            {
                dtt = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return dtt;
            }
            return dtt;
        }

        /// <summary>
        /// Despite the name, this tests whether the date is within 30 days before or after now, not
        /// whether it falls in the current calendar month.
        /// </summary>
        public static bool IsMonthNow(string dt)
        {
            if (dt == null || dt == "") return false;
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return false;
            }
            TimeSpan ts = DateTime.Now - dtDate;
            if (Math.Abs(ts.TotalDays) <= 30) return true;
            return false;
        }
        /// <summary>
        /// 將YYYY-MM-DD轉成民國年YYY/MM，主要給工作日動態用的
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string TaskTimeToRocYM(string dt)
        {
            // Like TimeToRocYM but the month is zero-padded, for example "2023-03-05" gives
            // "112/03".
            if (dt == null || dt == "") return "";

            //兼容spia_arp.cs的用法
            if (dt.Length > 10) dt = dt.Substring(0, 10);
            DateTime dtDate;
            try
            {
                dtDate = DateTime.ParseExact(dt, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return "";
            }
            string sm = dtDate.Month.ToString();
            if (sm.Length == 1) sm = "0" + sm;
            string sret = (dtDate.Year - 1911) + "/" + sm;
            return sret;
        }

        public static string GetNumTag(int number, bool useHeadMark = false)
        {
            // The n0 format adds group separators from the current culture, for example 12345
            // gives "12,345" under an English culture.
            string n = String.Format("{0:n0}", number);
            if (useHeadMark && number > 0) n = "+" + n;

            return n;
        }
        public static string GetNumTag(string number, bool useHeadMark = false)
        {
            //先將字串轉成數字再轉回來
            int n0 = GetNumIntNoErr(number);
            string n = String.Format("{0:n0}", n0);
            if (useHeadMark && n0 > 0) n = "+"+n;

            return n;
        }
        public static double GetNum(string v)
        {
            double d = 0.0;
            try
            {
                // Empty text returns 0. Text that is not a number is logged and also gives 0, so
                // callers cannot tell a bad value from a real zero.
                if (v == "") return 0.0;
                d = Convert.ToDouble(v);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("[轉Double失敗]" + e.Message, 999);
                d = 0.0;
            }
            return d;
        }
        public static int GetNumInt(string v)
        {
            int d = 0;
            try
            {
                if (v == "") return 0;
                // Parses as double first so decimal text is accepted, then Math.Round, which uses
                // banker's rounding by default: "2.5" gives 2 and "3.5" gives 4.
                double dd = Convert.ToDouble(v);
                d = Convert.ToInt32(Math.Round(dd));
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("[轉Int失敗]" + e.Message, 999);
                d = 0;
            }
            return d;
        }
        public static int GetNumIntNoErr(string v)
        {
            int d = 0;
            try
            {
                if (v == "") return 0;
                double dd = Convert.ToDouble(v);
                d = Convert.ToInt32(Math.Round(dd));
            }
            catch (Exception)
            {
                d = 0;
            }
            return d;
        }
        public static double GetNumDoubleNoErr(string v)
        {
            double d = 0.0;
            try
            {
                // Same as GetNum apart from the logged message text.
                if (v == "") return 0.0;
                d = Convert.ToDouble(v);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                d = 0.0;
            }
            return d;
        }
        public static string GetNumMark(int v)
        {
            // Only positive values get a "+"; zero and negatives keep the default ToString form.
            if (v > 0)
            {
                return "+" + v.ToString();
            }
            return v.ToString();
        }
        public static string GetNumMark(double v)
        {
            if (v > 0)
            {
                // Uses the default double ToString, so the decimal separator follows the current
                // culture.
                return "+" + v.ToString();
            }
            return v.ToString();
        }

        /// <summary>
        /// 取得幾個月的資訊
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static int GetMonthCount(string arp)
        {
            // arp holds month numbers 1..12, either one ("7") or a start and end ("11-4"). The
            // result counts months from start to end inclusive, wrapping into the next year when
            // needed. Out-of-range months return 0.
            string[] sarr = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if(sarr.Length==1)
            {
                int rocMM1 = Convert.ToInt32(sarr[0]);
                if (rocMM1 < 1 || rocMM1 > 12) return 0;
                else return 1;
            }
            int rocMM = Convert.ToInt32(sarr[0]);
            int rocMM2 = Convert.ToInt32(sarr[1]);
            if (rocMM < 1 || rocMM > 12) return 0;
            if (rocMM2 < 1 || rocMM2 > 12) return 0;
            // Equal start and end months are read as a full year wrapping around, which counts 13
            // months, for example "5-5".
            if (rocMM == rocMM2)
            {
                //只算一個月，跨年度
                return 13;
            }
            else
                if (rocMM > rocMM2)
                {
                    //12+1+4-11 ex:1201-0412格式
                    int m = (12 - rocMM) + 1;
                    m += rocMM2;
                    return (m);
                }
                else
                {
                    //1201-0112格式
                    int m = (rocMM2 - rocMM) + 1;
                    return (m);
                }
        }
        /// <summary>
        /// 是否是跨年費
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static bool IsCrossYear(string arp)
        {
            // Uses the same "start-end" month-number form as GetMonthCount. Equal months count as
            // cross-year, consistent with GetMonthCount returning 13 for them.
            string[] sarr = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            //1個月的
            if (sarr.Length == 1)
            {
                return false;
            }

            int rocMM = Convert.ToInt32(sarr[0]);
            int rocMM2 = Convert.ToInt32(sarr[1]);
            if (rocMM < 1 || rocMM > 12) return false;
            if (rocMM2 < 1 || rocMM2 > 12) return false;

            if (rocMM >= rocMM2)
            {
                //1201-0212是跨年費
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 取得2個民國年月，需要給 1201-0112格式，
        /// 搭配CBS-周期系統
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static string[] GetRocYMCourse(string arp, string vtime="")
        {
            // Turns a month range such as "11-2" into ROC start and end texts. The year comes from
            // vtime (an ROC year/month) or the current ROC year. Example: vtime "112/5" and arp
            // "11-2" give {"112/11","113/2"}.
            string[] ssyms = new string[2];
            int rocY = 1;
            int rocM=1;
            //vtime是工作日
            vtime = BeRocYM(vtime);
            if (vtime=="")
            {
                rocY = DateTime.Now.Year - 1911;
                rocM = DateTime.Now.Month;
                vtime = rocY.ToString() + "/" + rocM.ToString();
            }
            else
            {
                string[] sarr = vtime.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                rocY = Convert.ToInt32(sarr[0]);
                rocM = Convert.ToInt32(sarr[1]);
            }
            string[] sarr2 = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr2.Length == 1)
            {
                // A single month gives only the first element; the second is "" and the year is
                // vtime's year whatever the month.
                int rocMM1 = Convert.ToInt32(sarr2[0]);
                if (rocMM1 < 1 || rocMM1 > 12) {
                    ssyms[0] = "" ;
                }
                else
                {
                    ssyms[0] = (rocY.ToString() + "/" + rocMM1.ToString());
                }
                ssyms[1] = "";
                return ssyms;
            }
            int rocMM = Convert.ToInt32(sarr2[0]);
            int rocMM2 = Convert.ToInt32(sarr2[1]);
            if (rocMM < 1 || rocMM > 12) return new string[] { "", "" };
            if (rocMM2 < 1 || rocMM2 > 12) return new string[] { "", "" };
            // Cross-year ranges (start >= end) put the end month in the following year.
            if (IsCrossYear(arp))
            {
                ssyms[0] = (rocY.ToString() + "/" + rocMM.ToString());
                ssyms[1] = ((rocY+1).ToString() + "/" + rocMM2.ToString());
                return ssyms;
            }
            else
            {
                ssyms[0] = (rocY.ToString() + "/" + rocMM.ToString());
                ssyms[1] = (rocY.ToString() + "/" + rocMM2.ToString());
                return ssyms;
            }
        }
        /// <summary>
        /// 傳入YY與M的反查序號
        /// </summary>
        /// <param name="rocY"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public static int RocYMToMBi(int rocY,int m)
        {
            // Returns -1 for a negative year or a month outside 1..12. Otherwise it returns the
            // index, for example 112/3 gives 1347.
            if (rocY < 0) return -1;
            if (m < 1 || m > 12) return -1;

            return rocY * 12 + m;
        }
        /// <summary>
        /// YY/MM反查序號
        /// </summary>
        /// <param name="rocYM"></param>
        /// <returns></returns>
        public static int RocYMToMBi(string rocYM)
        {
            // Needs at least "year/month"; fewer parts return -1. Non-numeric parts make
            // Convert.ToInt32 throw.
            string[] sarr = rocYM.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

            if (sarr.Length < 2) return -1;
            int rocY = Convert.ToInt32(sarr[0]);
            int m = Convert.ToInt32(sarr[1]);
            if (rocY < 0) return -1;
            if (m < 1 || m > 12) return -1;

            return rocY * 12 + m;
        }

        /// <summary>
        /// 反查序號
        /// </summary>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static int RocYMDToMBi(string ymd)
        {
            // Same as the string RocYMToMBi; any day part is ignored, so "112/3/20" also gives
            // 1347.
            string[] sarr = ymd.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

            if (sarr.Length < 2) return -1;
            int rocY = Convert.ToInt32(sarr[0]);
            int m = Convert.ToInt32(sarr[1]);
            if (rocY < 0) return -1;
            if (m < 1 || m > 12) return -1;

            return rocY * 12 + m;
        }

        /// <summary>
        /// 序號傳回112-01-01格式
        /// </summary>
        /// <param name="dat"></param>
        /// <returns></returns>
        public static string MBiToRocYMForDB(int dat)
        {
            // Indexes below 1200 (ROC years below 100) return "". Otherwise the result is ROC
            // year-month-01 text, for example 1347 gives "112-03-01".
            string ret = "";
            if (dat < (12) * 100) return "";
            int rocY = dat / (12);
            int rocM = dat - rocY * 12;
            // A remainder of 0 means December of the previous year, because year*12+12 equals
            // (year+1)*12. Example: 1344 gives 112 remainder 0, which becomes 111/12.
            if (rocM == 0)
            {
                rocY -= 1;
                rocM = 12;
            }
            ret = rocY.ToString() + "-";
            if (rocM.ToString().Length == 1)
            {
                ret = ret + "0" + rocM.ToString() + "-01";
            }
            else
            {
                ret = ret + rocM.ToString() + "-01";
            }
            return ret;
        }
        /// <summary>
        /// 序號傳回112/1格式
        /// </summary>
        /// <param name="dat"></param>
        /// <returns></returns>
        public static string MBiToRocYM(int dat)
        {
            // Inverse of RocYMToMBi with the same December correction, for example 1348 gives
            // "112/4". Values below 1200 give "".
            string ret = "";
            if (dat < (12) * 100) return "";
            int rocY = dat / (12);
            int rocM = dat - rocY * 12;
            if (rocM == 0)
            {
                rocY -= 1;
                rocM = 12;
            }
            ret = rocY.ToString() + "/" + rocM.ToString();
            return ret;
        }

        /// <summary>
        /// 序號反查回年與月，例如112/10==>{112,10}
        /// </summary>
        /// <param name="dat"></param>
        /// <returns></returns>
        public static int[] MBiToRocYMInt(int dat)
        {
            // Values up to 13 return {0,0}; otherwise {rocYear, month}, for example 1354 gives
            // {112,10}.
            if (dat <= (13) ) return new int[2];
            int rocY = dat / (12);
            int rocM = dat - rocY * 12;
            if (rocM == 0)
            {
                rocY -= 1;
                rocM = 12;
            }
            return new int[] { rocY, rocM };
        }

        public static string MBiToTime(int dat)
        {
            // Values up to 13 (including the 1 that TimeToMbi gives for the marker date) return
            // the "1911-01-01" marker. Otherwise the result is the Gregorian first day of the
            // month, for example 1347 gives "2023-03-01".
            if (dat <= (13) ) return "1911-01-01";
            int rocY = dat / (12);
            int rocM = dat - rocY * 12;
            if (rocM == 0)
            {
                rocY -= 1;
                rocM = 12;
            }
            string s = rocM.ToString();
            if (s.Length == 1) s = "0" + s;
            return (rocY + 1911).ToString() + "-" + s + "-01";
        }


        /// <summary>
        /// 傳回現在的序號
        /// </summary>
        /// <returns></returns>
        public static int MBiNow()
        {
            DateTime now = DateTime.Now;

            // Same formula as TimeToMbi applied to today.
            int rocY = now.Year - 1911;
            int rocM = now.Month;

            return rocY * 12 + rocM; 
        }
        public static bool MBiIsLaster(int mbi)
        {
            bool pass = false;
            // True only when the index is in a calendar month before the current one; the current
            // month and later give false. Small values map to 1911-01-01 and so always count as
            // past.
            DateTime dt = SqlFunc.MBiToDateTime(mbi);
            DateTime now = DateTime.Now;
            if (dt.Year < now.Year || (dt.Year == now.Year && dt.Month < now.Month))
            {
                pass = true;
            }
            return pass;
        }

        public static DateTime MBiToDateTime(int dat)
        {
            DateTime dtret = new DateTime(1911, 1, 1);
            // Same decoding as MBiToTime but returns a DateTime; values up to 13 give 1911-01-01.
            if (dat <= (13)) return dtret;
            int rocY = dat / (12);
            int rocM = dat - rocY * 12;
            if (rocM == 0)
            {
                rocY -= 1;
                rocM = 12;
            }
            return new DateTime(rocY + 1911, rocM, 1);
        }
        /// <summary>
        /// 數字組轉字串給租戶，不能顯示10, 1201,0212,0602
        /// </summary>
        /// <param name="yms"></param>
        /// <returns></returns>
        public static string MBiToString(string yms)
        {
            // Takes a comma-separated list of indexes and shows only the first and last joined by
            // "-", ignoring the order or gaps of the middle entries. Example: "1347,1348,1350"
            // gives "112/3-112/6".
            string ss = "";
            yms = yms.Trim();
            if (yms.Length == 0) return ss;
            string[] aa = yms.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (aa.Length == 0) return "";
            if (aa.Length == 1)
            {
                return MBiToRocYM(Convert.ToInt32(aa[0]));
            }
            else
            {
                int f0 = Convert.ToInt32(aa[0]);
                int f1 = Convert.ToInt32(aa[aa.Length - 1]);
                ss = MBiToRocYM(f0) + "-" + MBiToRocYM(f1);
                return ss;
            }
        }

        public static string MBiToString(List<int> mm)
        {
            // Unlike the string overload, every index is listed, for example {1347,1348} gives
            // "112/3,112/4".
            string ss = "";
            foreach (int f in mm)
            {
                if (ss == "")
                {
                    ss = MBiToRocYM(f);
                }
                else
                {
                    ss = ss + "," + MBiToRocYM(f);
                }
            }
            return ss;
        }
        /// <summary>
        /// 陣列轉中文格式
        /// </summary>
        /// <param name="dats"></param>
        /// <returns></returns>
        public static string MBisToRocYMStrings(int[] dats)
        {
            // dats[0] is read before any length check, so the array must hold at least one
            // element.
            string ss = "";
            ss = MBiToRocYM(dats[0]);
            if (dats.Length >= 1)
            {
                for (int i = 1; i < dats.Length; i++)
                {
                    ss = ss + "," + MBiToRocYM(dats[i]);
                }
            }
            return ss;
        }


        /// <summary>
        /// 將1,2,3格式轉成112/2-112/4格式
        /// </summary>
        /// <param name="dats"></param>
        /// <param name="useBar"></param>
        /// <returns></returns>
        public static string MBisToRocYMFocus(List<int> dats, bool useBar = false)
        {
            // Shows only the first and last entries, joined by "-" when useBar is set and by "~"
            // otherwise. The list is assumed to be in order; it is not sorted here.
            if (dats.Count == 1)
            {
                return MBiToRocYM(dats[0]);
            }
            else if (dats.Count == 0)
            {
                return "";
            }
            else
            {
                string ss = "";
                if (useBar)
                {
                    ss = MBiToRocYM(dats[0]) + "-" + MBiToRocYM(dats[dats.Count - 1]);
                }
                else
                {
                    ss = MBiToRocYM(dats[0]) + "~" + MBiToRocYM(dats[dats.Count - 1]);
                }
                return ss;
            }
        }

        public static string MBisToRocYMFocus(string dats)
        {
            // The string form of the list overload: comma-separated indexes, always joined with
            // "~".
            string[] dd = dats.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (dd.Length == 0) return "";
            if (dd.Length == 1)
            {
                return MBiToRocYM(Convert.ToInt32(dd[0]));
            }
            else
            {
                string ss = MBiToRocYM(Convert.ToInt32(dd[0])) + "~" + MBiToRocYM(Convert.ToInt32(dd[dd.Length - 1]));
                return ss;
            }
        }

        public static string MBisToRocYMStrings(List<int> dats)
        {
            // Same output as MBiToString(List<int>): every index, comma-separated.
            string ss = "";
            foreach (int f in dats)
            {
                if (ss == "")
                {
                    ss = MBiToRocYM(f);
                }
                else
                {
                    ss = ss + "," + MBiToRocYM(f);
                }
            }
            return ss;
        }

        /// <summary>
        /// 取得1201-1902,這類的民國年轉月份陣列，記得要先塞入租約開始日，否則會錯誤
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static int[] RocYMsToMBis(string arp)
        {
            // Expands an ROC range such as "112/11-113/2" into every index from start to end
            // inclusive ({1355,1356,1357,1358}). A range whose end comes before its start, or an
            // input with more than two parts, gives {-1}. Each side must include its year, unlike
            // the month-only form of GetMonthCount.
            int[] dats;
            string[] sarr = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr.Length == 1)
            {
                dats = new int[] { RocYMToMBi(sarr[0]) };
                return dats;
            }
            else if (sarr.Length == 2)
            {
                int num1 = RocYMToMBi(sarr[0]);
                int num2 = RocYMToMBi(sarr[1]);
                if (num2 < num1)
                {
                    dats = new int[] { -1 };
                    return dats;
                }
                else
                {
                    List<int> nums = new List<int>();
                    // Consecutive indexes cross December naturally, because 1356 decodes to 112/12
                    // and 1357 to 113/1.
                    for (int n = num1; n <= num2; n++)
                    {
                        nums.Add(n);
                    }
                    dats = new int[nums.Count];
                    for (int i = 0; i < nums.Count; i++)
                    {
                        dats[i] = nums[i];
                    }
                    return dats;
                }
            }
            else
            {
                dats = new int[] { -1 };
                return dats;
            }
        }
        /// <summary>
        /// 轉為112年1月-112年2月格式
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static string RocYMsToCString(string arp, int maxCount=999)
        {
            // Formats an ROC range as "112年1月-112年3月". The end shown is capped at the maxCount-th
            // month, so "112/1-112/6" with maxCount 2 gives "112年1月-112年2月". A single part goes
            // through ToRocCYM, and a reversed range returns "".
            string c = "";
            string c2 = "";
            string retS = "";
            string[] sarr = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr.Length == 1)
            {
                retS= ToRocCYM(sarr[0]);
                return retS;
            }
            else
            {
                if (sarr.Length == 2)
                {
                    int num1 = RocYMToMBi(sarr[0]);
                    int num2 = RocYMToMBi(sarr[1]);
                    if (num2 < num1)
                    {
                        return retS;
                    }
                    else
                    {
                        List<int> nums = new List<int>();
                        for (int n = num1; n <= num2; n++)
                        {
                            nums.Add(n);
                        }
                        // The start text is built by going index to Gregorian date to ROC text,
                        // the same path each end candidate takes in the loop.
                        c = TimeToRocCYM(MBiToTime(nums[0]));
                        int nowcut = 0;
                        for (int i=0;i<nums.Count;i++)
                        {
                            // Each pass overwrites c2, so after the loop it holds the last month
                            // reached before maxCount stopped it. With maxCount 0 it stays "" and
                            // the result ends in "-".
                            if(nowcut>=maxCount)
                            {
                                break;
                            }
                            c2 = MBiToTime(nums[i]);
                            c2 = TimeToRocCYM( c2);
                            nowcut++;
                        }
                        
                    }
                }
                retS = c+"-"+c2;
                return retS;
            }
        }

        /// <summary>
        /// 取得1201-1902,這類的民國年轉月份陣列，記得要先塞入租約開始日，否則會錯誤
        /// 注意：最多只取maxCount個月
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static List<string> RocYMsToTimes(string arp, int maxCount = 999)
        {
            // Same range rules as RocYMsToMBis, but returns Gregorian first-of-month dates, at
            // most maxCount of them. Example: "112/1-112/3" gives "2023-01-01", "2023-02-01",
            // "2023-03-01". Errors give the single entry "-1".
            List<string> dats;
            string[] sarr = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr.Length == 1)
            {
                dats = new List<string>();
                // A single part goes through RocToTime, so "112/3" gives "2023-03-01" and a bare
                // "112" gives "2023-01-01".
                dats.Add( RocToTime(sarr[0]));
                return dats;
            }
            else if (sarr.Length == 2)
            {
                int num1 = RocYMToMBi(sarr[0]);
                int num2 = RocYMToMBi(sarr[1]);
                if (num2 < num1)
                {
                    dats = new List<string>();
                    dats.Add("-1");
                    return dats;
                }
                else
                {
                    List<int> nums = new List<int>();
                    for (int n = num1; n <= num2; n++)
                    {
                        nums.Add(n);
                    }
                    dats = new List<string>();
                    int nowcut = 0;
                    for (int i = 0; i < nums.Count; i++)
                    {
                        if (nowcut >= maxCount)
                        {
                            break;
                        }
                        dats.Add(MBiToTime(nums[i]));
                        nowcut++;
                    }
                    return dats;
                }
            }
            else
            {
                dats = new List<string>();
                dats.Add("-1");
                return dats;
            }
        }

        /// <summary>
        ///  1,2,3格式轉成1,2,3格式
        /// </summary>
        /// <param name="dats"></param>
        /// <returns></returns>
        public static string ListToSlqin(List<int> dats)
        {
            // Joins the integers with commas and no spaces; an empty list gives "".
            string ss = "";
            foreach (int f in dats)
            {
                if (ss == "")
                {
                    ss = f.ToString();
                }
                else
                {
                    ss = ss + "," + f.ToString();
                }
            }
            return ss;
        }


        /// <summary>
        /// mbi轉回anyDate轉換字串給SQLIN用的 yyyy-mm使用，0601,1202,........
        /// </summary>
        /// <param name="yms"></param>
        /// <returns></returns>
        public static string MbiToSqlin(string yms)
        {
            // Turns a comma-separated index list into quoted first-of-month dates for a SQL IN
            // list. Example: "1347,1348" gives "'2023-03-01','2023-04-01'". Each part goes through
            // Convert.ToInt32, which throws on non-numeric text.
            string ss = "";
            string[] aa = yms.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (aa.Length == 0) return "";
            for(int i=0;i< aa.Length;i++)
            {
                if(ss=="")
                {
                    ss = "'" +MBiToTime(Convert.ToInt32(aa[i])) + "'";
                }
                else
                {
                    ss = ss + ",'" + MBiToTime(Convert.ToInt32(aa[i]))+"'";
                }
            }
            return ss;
        }
        public static string MbiToSqlin(List<int> mm)
        {
            // List form of MbiToSqlin with the same quoting; an empty list gives "".
            string ss = "";
            foreach (int f in mm)
            {
                if (ss == "")
                {
                    ss = "'" + MBiToTime(f) + "'";
                }else
                {
                    ss = ss + ",'" + MBiToTime(f) + "'";
                }
            }
            return ss;
        }
        /// <summary>
        ///  1,2,3格式轉成1,2,3格式
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static string MbisToString(List<int> mm)
        {
            // Same comma join as ListToSlqin.
            string ss = "";
            foreach (int f in mm)
            {
                if (ss == "")
                {
                    ss = f.ToString();
                }else
                {
                    ss = ss + "," + f.ToString();
                }
            }
            return ss;
        }
        
        /// <summary>
        /// 取得幾個月的月份序號陣列，需要給 1201-0202格式，自動補足年份
        /// 搭配CBS-周期系統
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static List<int> ToMonthsList(string arp, string vtime = "")
        {
            // Builds consecutive indexes for a month-only range such as "11-2", taking the start
            // year from vtime. Example: vtime "112/5" and arp "11-2" give a count of 4 from
            // GetMonthCount, starting at 112/11 = 1355, so the list is {1355,1356,1357,1358}
            // (112/11 to 113/2). Empty arp returns null.
            string[] sarr = arp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr.Length < 1) return null;
            //vtime是租約開始日
            vtime = BeRocYMNotNull(vtime);
            
            List<int> irets = new List<int>();
            int counts = GetMonthCount(arp);
            string[] srocM = vtime.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            // Only the year from vtime is kept; the start month comes from arp, so the lease month
            // in vtime does not shift the range.
            string vtime2 = srocM[0] + "/" + sarr[0];
            int num1 = RocYMToMBi(vtime2);
            irets.Add(num1);
            //求個數量，取1個或2個月的方式是相當不同的
            if (counts == 1) return irets;
            for (int i = 1; i < counts; i++)
            {
                //一個月一個月跳
                num1++;
                irets.Add(num1);
            }
            return irets;
        }

        /// <summary>
        /// 取得金額，隨著指定小數點使用不同公式
        /// 0四捨五入，1無條件進位，2無條件捨去
        /// </summary>
        /// <param name="gold"></param>
        /// <param name="f"></param>
        /// <returns></returns>
        public static double GoldFormat(double gold,int f)
        {
            double goldre = 0.0;
            // Mode 0 rounds halves away from zero (2.5 gives 3, unlike the default banker's
            // rounding), 1 rounds up, and 2 rounds down. Any other mode returns 0.0.
            switch (f)
            {
                case 0:
                    goldre = Math.Round(gold, MidpointRounding.AwayFromZero);
                    break;
                case 1:
                    goldre = Math.Ceiling(gold);
                    break;
                case 2:
                    goldre = Math.Floor(gold);
                    break;
            }
            return goldre;
        }

        /// <summary>
        /// 取得是否在時間範圍內
        /// </summary>
        /// <param name="timeStart"></param>
        /// <param name="timeEnd"></param>
        /// <returns></returns>
        public static bool WithInTime(string timeStart, string timeEnd)
        {
            DateTime now = DateTime.Now;
            DateTime t1, t2;
            try
            {
                // Only the first seven characters ("yyyy-MM") are parsed, so the day and time are
                // ignored. Text shorter than that throws inside the try and the method returns
                // false.
                t1 = DateTime.ParseExact(timeStart.Substring(0, 7), "yyyy-MM", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
                t2 = DateTime.ParseExact(timeEnd.Substring(0, 7), "yyyy-MM", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
                // Moving the end to the first day of the following month lets the whole end month
                // count. Example: "2023-01-15" to "2023-03-20" is true from 2023-01-01 00:00 up to
                // 2023-04-01 00:00 inclusive.
                t2 = t2.AddMonths(1);
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return false;
            }

            if (now >= t1 && now <= t2)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 取得2個時間是否含在租約內
        /// </summary>
        /// <param name="timeStart"></param>
        /// <param name="timeEnd"></param>
        /// <returns></returns>
        public static bool WithInContract(string timeStart, string timeEnd)
        {
            // CheckDateTime screens out text that cannot be a date before WithInTime is called, so
            // those cases fail without producing a log entry.
            if (timeStart == "" || timeEnd == "") return false;
            if (!CheckDateTime(timeStart)) return false;
            if (!CheckDateTime(timeEnd)) return false;
            return WithInTime(timeStart, timeEnd);
        }
        /// <summary>
        /// 方便輸入不同的斷行
        /// </summary>
        /// <param name="tx"></param>
        /// <returns></returns>
        public static string TextBoxToHtmlBR(string tx)
        {
            // Only Environment.NewLine is replaced ("\r\n" on Windows), so on that platform a lone
            // "\n" stays unchanged.
            return tx.Replace(Environment.NewLine, "<br>");
        }
        /// <summary>
        /// 簡單div自適應文字長度
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static int CalStringWidth(string input)
        {
            // Counts characters in the CJK Unified Ideographs range (U+4E00 to U+9FFF) as width 2
            // and everything else as 1, for example "ab中" gives 4. This is the same rule IsChinese
            // and GetStringMaxWidth use.
            int ret = 0;
            string inputTemp = input;
            for (int i = 0; i < inputTemp.Length; i++)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(inputTemp[i].ToString(), "[\u4e00-\u9fff]"))
                {
                    ret += 2;
                }
                else
                {
                    ret++;
                }
            }
            return ret;
        }
        public static string GetCNum(string num)
        {
            // Text is first turned into an int by GetNumIntNoErr, so decimals are rounded and
            // non-numeric text becomes 0, which produces an empty result.
            int v = SqlFunc.GetNumIntNoErr(num);

            string[] cn = { "零", "壹", "貳", "參", "肆", "伍", "陸", "柒", "捌", "玖" };
            // Units are indexed by the digit's position counted from the right: index 4 is 萬 and
            // index 8 is 億, and each group of four repeats 拾佰仟.
            string[] unit = { "", "拾", "佰", "仟", "萬", "拾", "佰", "仟", "億", "拾", "佰", "仟", "萬", "拾", "佰", "仟" };

            string numStr = v.ToString();
            string result = "";

            for (int i = 0; i < numStr.Length; i++)
            {
                int digit = int.Parse(numStr[i].ToString());
                string cnDigit = cn[digit];
                // Example for 10050: the digits 1,0,0,5,0 use units 萬,拾 for the non-zero digits
                // and give "壹萬零伍拾" after the trailing 零 is removed.
                string unitStr = unit[numStr.Length - i - 1];

                if (digit != 0)
                {
                    result += cnDigit + unitStr;
                }
                else
                {
                    int pos = numStr.Length - i - 1;
                    // A zero at a 萬 or 億 boundary still writes that unit when its four-digit group
                    // is not all zero. Example: 100000 gives "壹拾萬" rather than "壹拾".
                    if (pos > 0 && pos % 4 == 0 && (v / (int)Math.Pow(10, pos)) % 10000 != 0)
                    {
                        if (result[result.Length - 1] == '零') result = result.Substring(0, result.Length - 1);
                        result += unitStr;
                    }
                    else if (result != "" && result[result.Length - 1] != '零')
                    {
                        result += cnDigit;
                    }
                }
            }

            // Removes a trailing 零 left by zeros at the end of the number, for example from
            // 壹萬零伍拾零.
            if (result.Length > 1)
            {
                if (result.Substring(result.Length - 1, 1) == "零")
                {
                    result = result.Substring(0, result.Length - 1);
                }
            }

            return result;
        }
        /// <summary>
        /// 將字串中間的一個字以O遮蔽，兩個字則遮蔽第二個字，用於個資保護
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ProtectPersonalData(string input)
        {
            // Strings shorter than two characters are returned unchanged; a null input throws on
            // Length.
            if (input.Length < 2) 
            {
                return input;
            }

            if (input.Length == 2)
            {
                char[] charArray1 = input.ToCharArray();
                charArray1[1] = 'O';
                return new string(charArray1);
            }

            // Exactly one character is masked, at index (length-1)/2. For length 4 that is index 1
            // ("abcd" gives "aOcd"), and for length 5 index 2.
            int startIndex = (input.Length - 1) / 2;
            int endIndex = startIndex + 1; // O取1個字

            char[] charArray = input.ToCharArray();

            for (int i = startIndex; i < endIndex; i++)
            {
                charArray[i] = 'O';
            }

            return new string(charArray);
        }

        /// <summary>
        /// Reads several date spellings chosen by input length and writes "yyyy-MM-dd" to dbTime.
        /// It returns 1 on success and -1 for unsupported lengths, which leave dbTime at
        /// "1911-01-01". Invalid numbers or dates throw from the parse or the DateTime constructor,
        /// and nothing here catches them.
        /// </summary>
        public static int ParseDateString(string input, out string dbTime)
        {
            string dateFormat = "";
            dbTime = "1911-01-01";

            DateTime parsedDate;
            int yyy = 0, yyyy = 0, MM = 0, dd = 0;

            bool hasConvert = false;
            //1. "YYYMMDD" 格式，長度為 7
            if (input.Length == 7)
            {
                // With a separator, a length of 7 means a short ROC form such as "112/3/5", and
                // 1911 is added to the year.
                if (input.Contains("/"))
                {
                    string[] ss = input.Split(new string[] { "/" }, StringSplitOptions.None);
                    yyyy = (Convert.ToInt32(ss[0]) + 1911);
                    MM = Convert.ToInt32(ss[1]);
                    dd = Convert.ToInt32(ss[2]);
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
                else if (input.Contains("-"))
                {
                    string[] ss = input.Split(new string[] { "-" }, StringSplitOptions.None);
                    yyyy = (Convert.ToInt32(ss[0]) + 1911);
                    MM = Convert.ToInt32(ss[1]);
                    dd = Convert.ToInt32(ss[2]);
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
                else
                {
                    // Without a separator, the seven characters are fixed ROC positions YYYMMDD,
                    // so "1120305" gives 2023-03-05.
                    yyyy = (int.Parse(input.Substring(0, 3)) + 1911);
                    MM = int.Parse(input.Substring(3, 2));
                    dd = int.Parse(input.Substring(5, 2));
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
            }
            else if (input.Length == 8)
            {

                // At length 8 a separator means ROC, for example "112/3/15" or "112-03-5", while
                // plain digits mean Gregorian YYYYMMDD.
                if (input.Contains("/"))
                {
                    string[] ss = input.Split(new string[] { "/" }, StringSplitOptions.None);
                    yyyy = (Convert.ToInt32(ss[0]) + 1911);
                    MM = Convert.ToInt32(ss[1]);
                    dd = Convert.ToInt32(ss[2]);
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
                else if (input.Contains("-"))
                {
                    string[] ss = input.Split(new string[] { "-" }, StringSplitOptions.None);
                    yyyy = (Convert.ToInt32(ss[0]) + 1911);
                    MM = Convert.ToInt32(ss[1]);
                    dd = Convert.ToInt32(ss[2]);
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
                else
                {
                // 2. "YYYYMMDD" 格式，長度為 8
                yyyy = int.Parse(input.Substring(0, 4));
                MM = int.Parse(input.Substring(4, 2));
                dd = int.Parse(input.Substring(6, 2));
                parsedDate = new DateTime(yyyy, MM, dd);
                hasConvert = true;
                }
            }
            else if (input.Length == 9)
            {
                // 3. "YYY/MM/DD" 格式，長度為 9
                yyyy = (int.Parse(input.Substring(0, 3)) + 1911);
                MM = int.Parse(input.Substring(4, 2));
                dd = int.Parse(input.Substring(7, 2));
                parsedDate = new DateTime(yyyy, MM, dd);
                hasConvert = true;
            }
            else if (input.Length == 10)
            {
                // 4. "YYYY/MM/DD" 格式，長度為 10
                if (input.Contains("/"))
                {
                    // Length 10 is always treated as Gregorian with "/" or "-". Ten characters
                    // with neither separator leave hasConvert false and return -1.
                    string[] ss = input.Split(new string[] { "/" }, StringSplitOptions.None);
                    yyyy = int.Parse(ss[0]);
                    MM = int.Parse(ss[1]);
                    dd = int.Parse(ss[2]);
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
                else if (input.Contains("-"))
                {
                    string[] ss = input.Split(new string[] { "-" }, StringSplitOptions.None);
                    yyyy = int.Parse(ss[0]);
                    MM = int.Parse(ss[1]);
                    dd = int.Parse(ss[2]);
                    parsedDate = new DateTime(yyyy, MM, dd);
                    hasConvert = true;
                }
            }

            // Builds the zero-padded output whether or not any branch matched; it is only copied
            // to dbTime when hasConvert is true.
            dateFormat = yyyy.ToString() + "-";
            if (MM.ToString().Length == 1)
            {
                dateFormat = dateFormat + "0" + MM.ToString();
            }
            else
            {
                dateFormat = dateFormat + MM.ToString();
            }

            if (dd.ToString().Length == 1)
            {
                dateFormat = dateFormat + "-0" + dd.ToString();
            }
            else
            {
                dateFormat = dateFormat + "-" + dd.ToString();
            }

            if (hasConvert)
            {
                dbTime = dateFormat;
                return 1;
            }
            else
                return -1;
        }


        public static bool IsChinese(char c)
        {
            // The CJK Unified Ideographs block; full-width punctuation and other scripts fall
            // outside it and count as width 1.
            return c >= 0x4E00 && c <= 0x9FFF;
        }
        /// <summary>
        /// 取得input符合maxWidth最大長度的前提下的字串
        /// </summary>
        /// <param name="inputString"></param>
        /// <param name="maxWidth"></param>
        /// <returns></returns>
        public static string GetStringMaxWidth(string inputString, int maxWidth, bool removeJumpLine=false)
        {
            // removeJumpLine strips only "\n", so any "\r" from a "\r\n" pair stays and counts as
            // width 1.
            if (inputString == null) return "";
            if (removeJumpLine)
                inputString = inputString.Replace("\n", "");
            int currentWidth = 0;
            string resultString = "";
            foreach (char c in inputString)
            {
                int width = 1; // 英文字母和數字寬度為1
                if (IsChinese(c))
                {
                    width = 2; // 中文字寬度為2
                }

                currentWidth += width;
                // Stops at the first character that would exceed maxWidth, even if later
                // characters are narrower. Example: "ab中文" with maxWidth 3 gives "ab", because 中
                // would make the width 4.
                if (currentWidth <= maxWidth)
                {
                    resultString += c;
                }
                else
                {
                    break; // 如果超過最大寬度，則中斷
                }
            }
            return resultString;
        }

        /// <summary>
        /// 將傳入的陣列轉成true與false，連續收1個月
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static bool[] GetSMArpMain(string v)
        {
            // Reads six comma-separated flags where only the exact text "1" counts as true. Any
            // other count of items returns all false.
            bool[] pass = new bool[6];
            string[] vars = v.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (vars.Length != 6) return pass;
            for (int i = 0; i < 6; i++) if (vars[i] == "1") pass[i] = true;
            return pass;
        }

        public static string GetSMArpMain(bool[] v)
        {
            //第一個月 租金,管理費,動力費,衛生糞管費,水單費,其他
            string ss = "0";
            if (v[0])
            {
                ss = "1";
            }
            for (int i = 1; i < 6; i++)
            {
                if (v[i])
                {
                    ss += ",1";
                }
                else
                {
                    ss += ",0";
                }
            }
            return ss;
        }

        /// <summary>
        /// 是否到超商代收
        /// </summary>
        /// <param name="ptype"></param>
        /// <returns></returns>
        public static bool IsSMPay(string ptype)
        {
            // Each check can overwrite the earlier ones, and the ATM and 匯款 checks run last, so
            // any text containing either gives false even if it also names a convenience-store
            // payment. Matching is case-sensitive.
            bool pass = false;
            if (ptype.Contains("超商")) pass = true;
            if (ptype.Contains("711")) pass = true;
            if (ptype.Contains("7-11")) pass = true;
            if (ptype.Contains("全家")) pass = true;
            if (ptype.Contains("OK")) pass = true;
            if (ptype.Contains("萊爾富")) pass = true;
            if (ptype.Contains("FAMALY")) pass = true;
            if (ptype.Contains("ATM")) pass = false;
            if (ptype.Contains("匯款")) pass = false;
            return pass;
        }
        public static int IsSMPayType(string ptype)
        {
            // Later matches win: text that names both a store keyword and 信用卡 gives 1, and any
            // text containing ACH gives 2. Text that matches nothing gives -1.
            int pCode = -1;
            if (ptype.Contains("超商")) pCode = 0;
            if (ptype.Contains("711")) pCode = 0;
            if (ptype.Contains("7-11")) pCode = 0;
            if (ptype.Contains("全家")) pCode = 0;
            if (ptype.Contains("OK")) pCode = 0;
            if (ptype.Contains("萊爾富")) pCode = 0;
            if (ptype.Contains("FAMALY")) pCode = 0;
            if (ptype.Contains("信用卡")) pCode = 1;
            if (ptype.Contains("ACH")) pCode = 2;
            return pCode;
        }
        
        public static int IsSMPayTypeForPass(string ptype)
        {
            // Returns 1 only when ptype contains 手動入帳, otherwise 0.
            int pCode = 0;
            if (ptype.Contains("手動入帳")) pCode = 1;
            return pCode;
        }

        /// <summary>
        /// 是否需要進入重複性的必做事項，僅特定請款項目才算，1
        /// 其他請款項目，統一算在項目其他費用底下與一般費用分開，0
        /// </summary>
        /// <param name="ptype"></param>
        /// <returns></returns>
        public static int IsNeedKomu(string ptype)
        {
            // Returns 1 when ptype contains any of the listed item names, otherwise 0. Containment
            // is used, so longer names that include one of these strings also match.
            int IsZimSh = 0;
            if (ptype.Contains("管理費(含清潔費)")) IsZimSh = 1;
            if (ptype.Contains("汽車位租金")) IsZimSh = 1;
            if (ptype.Contains("機車位租金")) IsZimSh = 1;
            if (ptype.Contains("超商繳款收入")) IsZimSh = 1;
            if (ptype.Contains("超商手續費")) IsZimSh = 1;
            return IsZimSh;
        }

        //取得補零到指定長度的房屋編號
        public static string GetSMHouseNo(string n, int strMaxLen)
        {
            // Empty text and the exact text "0" give "". Otherwise the number is left-padded with
            // '0' to strMaxLen, so "57" with 5 gives "00057". Longer input is not truncated.
            if (n.Length == 0) return "";
            if (n == "0") return "";
            string s = n.PadLeft(strMaxLen, '0');
            return s;
        }

        /// <summary>
        /// 檢查是否為數字代繳編號
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        public static bool IsSMBill(string var)
        {
            //var已經排除其他繳款公司的檢查了
            if (var == "") return false;
            // Any text that Int32.TryParse accepts counts, including a leading sign and
            // surrounding whitespace ("-5", " 12"). Digit strings too large for an int give false.
            try
            {
                int i;
                bool b = Int32.TryParse(var, out i);
                if (b) return true;
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 123);
                return false;
            }
            return false;
        }

        /// <summary>
        /// 取得滯繳月份
        /// </summary>
        /// <param name="payTotime"></param>
        /// <param name="dtTime"></param>
        /// <returns></returns>
        public static int GetArrearsMonth(string payTotime, string dtTime="")
        {
            // Empty or unparseable payTotime falls back to 1911-01-01 through TimeToDateTime,
            // which produces a very large month count.
            DateTime dtt = SqlFunc.TimeToDateTime(payTotime);
            DateTime dt = DateTime.Now;
            if(dtTime.Length > 0)
            {
                dt = SqlFunc.TimeToDateTime(dtTime);
            }
            // Whole-month difference minus one, ignoring days. Example: payTotime 2023-01-10 and
            // dtTime 2023-04-01 give (0*12)+4-1-1 = 2. A due date in the current month gives -1.
            int months = (dt.Year - dtt.Year) * 12 + dt.Month - dtt.Month-1;
            return months;
        }


        /// <summary>
        /// 假設給與2023-02-01，與指定年份每個月的1號比較，回傳每個月是否是大的或小
        /// </summary>
        /// <param name="dateString"></param>
        /// <param name="year"></param>
        /// <returns>回傳1為西元年月大，0為相等，-1為參數年月較小，依照索引排列
        /// </returns>
        public static List<int> CompareToYearMonths(string dateString, int year)
        {
            // The input must have at least 10 characters, or Substring throws before the format
            // check. Only text that then fails the exact yyyy-MM-dd parse reaches the
            // ArgumentException.
            dateString = dateString.Substring(0, 10);
            // 解析日期
            if (!DateTime.TryParseExact(dateString, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
            {
                throw new ArgumentException("日期格式錯誤，應為 yyyy-MM-dd");
            }

            // 建立指定年份每個月的日期
            List<int> ret = new List<int>();
            for (int m = 1; m <= 12; m++)
            {
                DateTime yearDate = new DateTime(year,m, 1);
                // 比較是否相同
                int i = DateTime.Compare(date, yearDate);
                ret.Add(i); 
            }
            return ret;
        }


        /// <summary>
        /// 將數字拆成8格的陣列，不足8位的前面留空
        /// </summary>
        /// <param name="numberString"></param>
        /// <returns></returns>
        public static string[] GetListNum(string numberString)
        {
            // Going through Convert.ToInt32 strips leading zeros, so "007" fills only the last
            // slot. Non-numeric text throws.
            numberString = Convert.ToInt32(numberString).ToString();
            string[] result = new string[8];

            // 初始化結果陣列為空字串
            for (int i = 0; i < 8; i++)
            {
                result[i] = "";
            }

            // 計算需要補多少個 "X"
            int numXToAdd = 8 - numberString.Length;

            // 補上 "X"
            for (int i = 0; i < numXToAdd; i++)
            {
                numberString = "X" + numberString;
            }

            // 將每個字符放到陣列中
            for (int i = 0; i < 8; i++)
            {
                if (numberString.Substring(i, 1) != "X")
                {
                    result[i] = numberString.Substring(i, 1);
                }
            }

            return result;
        }
        public static string GetCSNum(string number)
        {
            // Non-numeric or empty text becomes 0 through GetNumIntNoErr and is shown as "零".
            return GetCSNum(GetNumIntNoErr(number));
        }
        public static string GetCSNum(int number)
        {
            string[] arr = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] position = { "", "十", "百", "千" };
            // Zero needs its own case because the digit loop below never runs for it.
            if(number == 0)
            {
                return arr[0];
            }
            string s = "";
            int idx=0;
            // Builds the text from the lowest digit upward and skips zero digits, so 105 gives
            // "一百五" and 10 gives "一十". The position table ends at 千, so number must be below
            // 10000. Negative numbers give "".
            while(number>0)
            {
                int i = number % 10;
                if (i != 0)
                {
                    string b = arr[i];
                    string p = position[idx];
                    s = b + p + s;
                }
                idx++;
                number /= 10;
            }
            return s;
        }
        /// <summary>
        /// 如果沒有資料夾就建立
        /// </summary>
        /// <param name="tarFolder"></param>
        public static void FolderCreateCheck(string tarFolder)
        {
            // 檢查資料夾是否存在，如果不存在則創建
            if (!Directory.Exists(tarFolder))
            {
                // Any failure from CreateDirectory is caught and ignored, so a caller that needs
                // the folder must check Directory.Exists afterwards.
                try
                {
                    Directory.CreateDirectory(tarFolder);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 用於比對資料夾名稱相關，只取民國YYYMMDD部分
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public static DateTime? ParseDateFromFolderName(string folderName)
        {
            // Reads a seven-character ROC YYYMMDD folder name, for example "1120305" gives
            // 2023-03-05. Other lengths, non-numeric parts or impossible dates give null, and
            // BackupFolderAcc uses null to leave such folders alone.
            if (folderName.Length == 7 &&
                int.TryParse(folderName.Substring(0, 3), out int year) &&
                int.TryParse(folderName.Substring(3, 2), out int month) &&
                int.TryParse(folderName.Substring(5, 2), out int day))
            {
                try
                {
                    year = year + 1911;
                    return new DateTime(year, month, day);
                }
                catch
                {
                    return null; // 解析失敗時返回null
                }
            }
            return null;
        }
        /// <summary>
        /// 資料夾刪減
        /// </summary>
        /// <param name="backupFolderPath"></param>
        /// <returns></returns>
        public static int BackupFolderAcc(string backupFolderPath)
        {
            // Keeps the 30 newest subfolders whose names parse as ROC dates and deletes the rest
            // recursively. Folders with other names are never touched.
            int keepCount = 30;

            // 檢查 Backup 資料夾是否存在
            if (!Directory.Exists(backupFolderPath))
            {
                Console.WriteLine("Backup 資料夾不存在");
                return -1;
            }

            // An exception stops the deletions that follow it but is only written to the console.
            // The method still returns 1; -1 is returned only when the folder does not exist.
            try
            {
                // 獲取 Backup 資料夾中的所有子資料夾
                var allFolders = Directory.GetDirectories(backupFolderPath)
                    .Select(dir => new
                    {
                        Path = dir,
                        FolderName = Path.GetFileName(dir),
                        Date = ParseDateFromFolderName(Path.GetFileName(dir))
                    })
                    .Where(d => d.Date.HasValue)
                    .OrderByDescending(d => d.Date)
                    .ToList();

                // 找到超過數量限制的部分並刪除
                var foldersToDelete = allFolders.Skip(keepCount);

                foreach (var folder in foldersToDelete)
                {
                    Directory.Delete(folder.Path, recursive: true);
                    Console.WriteLine($"已刪除資料夾: {folder.Path}");
                }

                Console.WriteLine("完成清理作業");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"發生錯誤: {ex.Message}");
            }

            return 1;
        }
        /// <summary>
        /// 統一取得數值，四捨五入到小數2位
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static double GetNumRule(string n)
        {
            // Empty text gives 0. Other text goes through GetNumDoubleNoErr, which logs failures
            // and returns 0, and is then rounded to two decimals using Math.Round's default
            // banker's rounding.
            if (n.Length == 0) return 0;
            double d = SqlFunc.GetNumDoubleNoErr(n);
            d = Math.Round(d, 2);
            return d;
        }
        /// <summary>
        /// 傳入yyy/MM/dd 或 yyyy/MM/dd，將民國轉換成西元輸出，輸出yyyy-MM-dd
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static string ConvertDate(string input)
        {
            // Needs exactly three "/"-separated numeric parts, otherwise it throws
            // ArgumentException. This differs from the other converters here, which return "" or a
            // default.
            if (string.IsNullOrWhiteSpace(input))
                throw new ArgumentException("輸入不能為 null 或空白。", nameof(input));

            // 分割年、月、日部分
            var parts = input.Split(new[] { '/' });
            if (parts.Length != 3)
                throw new ArgumentException("輸入格式錯誤，必須為 yyy/MM/dd 或 yyyy/MM/dd 格式。", nameof(input));

            if (!int.TryParse(parts[0], out int year) || !int.TryParse(parts[1], out int month) || !int.TryParse(parts[2], out int day))
            {
                throw new ArgumentException("日期各部分必須為數字。", nameof(input));
            }

            // 判斷年份是否需要加 1911
            if (parts[0].Length < 4)
            {
                year += 1911;
            }

            try
            {
                var date = new DateTime(year, month, day);
                return date.ToString("yyyy-MM-dd");
            }
            catch (Exception ex)
            {
                // An impossible date such as 2/30 is reported as ArgumentException with the
                // constructor's exception kept as the inner exception.
                throw new ArgumentException("建立日期失敗，請確認日期是否正確。", ex);
            }
        }

        public static bool IsMonthGreaterOrEqual(string mysqlDate)
        {
            DateTime dt;
            // Text that DateTime.TryParse rejects gives false. Otherwise the result is true when
            // the date's month is the current month or later, whatever the day.
            if (DateTime.TryParse(mysqlDate, out dt))
            {
                DateTime now = DateTime.Now;
                return dt.Year > now.Year || (dt.Year == now.Year && dt.Month >= now.Month);
            }
            return false;
        }

    }
}
