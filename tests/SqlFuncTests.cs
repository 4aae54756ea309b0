/*
 * Pins down SqlFunc's rules for ROC year/month strings, Gregorian dates, month indexes and formal
 * Chinese numerals, each as a fixed input/output pair. RocNow ties the future-month and fallback
 * cases to the current clock; the other cases use fixed inputs.
 */
using System;
using Xunit;

namespace TalmeRio.Tests
{
    /// <summary>
    /// The ROC (民國) date and month rules in SqlFunc that the fee, income and report jobs rest on.
    /// </summary>
    public class SqlFuncTests
    {
        /// <summary>
        /// The ROC year of today, e.g. 2023 - 1911 = 112, read once when the class loads.
        /// </summary>
        static readonly int RocNow = DateTime.Now.Year - 1911;

        [Fact]
        public void AmountsInFormalNumeralsKeepTheTenThousandsUnit()   // the vouchers' amount in words
        {
            Assert.Equal("壹拾萬", SqlFunc.GetCNum("100000"));
            // A gap inside a group is written as 零: 1000500 is 100 萬 plus 0500, so the empty
            // thousands place puts 零 before 伍佰.
            Assert.Equal("壹佰萬零伍佰", SqlFunc.GetCNum("1000500"));
            // 1010000 is 101 萬: the zero tens place inside the 萬 group puts 零 between 壹佰 and 壹.
            Assert.Equal("壹佰零壹萬", SqlFunc.GetCNum("1010000"));
            Assert.Equal("壹億", SqlFunc.GetCNum("100000000"));
            Assert.Equal("壹仟貳佰參拾肆萬伍仟陸佰柒拾捌", SqlFunc.GetCNum("12345678"));
        }

        [Fact]
        public void RocYearMonthChecks()
        {
            // Only a valid month after the current one counts as future; the current month, month
            // 13, a non-numeric year and an empty string all give false.
            Assert.True(SqlFunc.CheckRocYMForFutrue((RocNow + 1) + "/1"));
            Assert.False(SqlFunc.CheckRocYMForFutrue(RocNow + "/" + DateTime.Now.Month));
            Assert.False(SqlFunc.CheckRocYMForFutrue((RocNow + 1) + "/13"));
            Assert.False(SqlFunc.CheckRocYMForFutrue("abc/1"));
            Assert.False(SqlFunc.CheckRocYMForFutrue(""));

            Assert.True(SqlFunc.IsRocYM("112/12"));
            Assert.False(SqlFunc.IsRocYM("112/13"));
            Assert.False(SqlFunc.IsRocYM("112/3/1"));

            // BeRocYM drops the month's leading zero and returns an empty string when the month
            // part is missing; BeRocYMNotNull falls back to the current ROC year and month
            // instead.
            Assert.Equal("112/3", SqlFunc.BeRocYM("112/03"));
            Assert.Equal("", SqlFunc.BeRocYM("112"));
            Assert.Equal(RocNow + "/" + DateTime.Now.Month, SqlFunc.BeRocYMNotNull("112/13"));
            // BeRocYMD strips the month's zero but leaves the day as written.
            Assert.Equal("111/3/01", SqlFunc.BeRocYMD("111/03/01"));
        }

        [Fact]
        public void RocAndGregorianConversions()
        {
            // 112 + 1911 = 2023; with no day part, the first of the month is used.
            Assert.Equal("2023-03-05", SqlFunc.RocToTime("112/3/5"));
            Assert.Equal("2023-03-01", SqlFunc.RocToTime("112/3"));
            // An empty ROC date becomes ROC year 0, which is 1911-01-01.
            Assert.Equal("1911-01-01", SqlFunc.RocToTimeBe(""));
            Assert.Equal(new DateTime(2023, 3, 5), SqlFunc.RocToDateTime("112/3/5"));
            // TimeToRocCYMD pads the day to two digits but not the month, while ToRocCYMD keeps
            // the parts as given.
            Assert.Equal("112年3月05日", SqlFunc.TimeToRocCYMD("2023-03-05"));
            Assert.Equal("110年3月1日", SqlFunc.ToRocCYMD("110/3/1"));
            // TimeToRocYM turns the year-0 date back into an empty string, but an empty input
            // gives 無.
            Assert.Equal("", SqlFunc.TimeToRocYM("1911-01-01"));
            Assert.Equal("無", SqlFunc.TimeToRocYM(""));
        }

        [Fact]
        public void MonthArithmetic()
        {
            // Adding a month clamps to the month's last day: January 31 plus one month is February
            // 28 in 2023. Likewise 2023-11 plus 3 months is 2024-02, which is ROC 113.
            Assert.Equal("2023-02-28", SqlFunc.TimeAddMonth("2023-01-31", 1));
            Assert.Equal("113年2月", SqlFunc.TimeAddMonthToRocYM("2023-11-01", 3));
        }

        [Fact]
        public void MonthIndexRoundTrips()
        {
            // Month index = year * 12 + month, so 112/1 is 1345; month 13 gives -1.
            Assert.Equal(112 * 12 + 1, SqlFunc.RocYMToMBi("112/1"));
            Assert.Equal(-1, SqlFunc.RocYMToMBi("112/13"));
            Assert.Equal("112/1", SqlFunc.MBiToRocYM(112 * 12 + 1));
            // 1344 leaves remainder 0, which maps to December of the year before: 111/12. The DB
            // form keeps the ROC year, pads the month and adds day 01.
            Assert.Equal("111/12", SqlFunc.MBiToRocYM(112 * 12));
            Assert.Equal("111-12-01", SqlFunc.MBiToRocYMForDB(112 * 12));
            // A small index such as 100 gives an empty string, not a tiny year.
            Assert.Equal("", SqlFunc.MBiToRocYM(100));
            Assert.Equal(new[] { 112, 10 }, SqlFunc.MBiToRocYMInt(112 * 12 + 10));
        }

        [Fact]
        public void FeePeriodRanges()
        {
            // A range counts both ends and wraps past December: 11-4 is 11, 12, 1, 2, 3, 4, which
            // is 6; 5-5 is a full year plus one, 13; month 0 gives 0.
            Assert.Equal(1, SqlFunc.GetMonthCount("3"));
            Assert.Equal(12, SqlFunc.GetMonthCount("1-12"));
            Assert.Equal(6, SqlFunc.GetMonthCount("11-4"));
            Assert.Equal(13, SqlFunc.GetMonthCount("5-5"));
            Assert.Equal(0, SqlFunc.GetMonthCount("0-5"));

            // A range crosses the year when its start month is after its end month.
            Assert.True(SqlFunc.IsCrossYear("12-2"));
            Assert.False(SqlFunc.IsCrossYear("1-12"));

            // In both ranges the start lies in the given year 112, and the crossing range ends in
            // 113. An out-of-range month such as 13 gives two empty strings.
            Assert.Equal(new[] { "112/12", "113/2" }, SqlFunc.GetRocYMCourse("12-2", "112/5"));
            Assert.Equal(new[] { "112/1", "112/6" }, SqlFunc.GetRocYMCourse("1-6", "112/5"));
            Assert.Equal(new[] { "", "" }, SqlFunc.GetRocYMCourse("13-6", "112/5"));
        }
    }
}
