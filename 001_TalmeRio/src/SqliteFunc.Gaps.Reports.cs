using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [reports] issue writes: 報表資料 (jobs 67-78).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormViewInComeDay.cs, FormViewInCome.2.cs
        public static List<int[]> GetInComeOutlaysForMonth(string ym)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInComeDay.cs, FormViewInCome.2.cs
        public static List<string[]> GetInComePackBacnk(int pno, string ym)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInCome.2.cs
        public static List<string[]> GetInComePdfC2(string ym, out List<string[]> c2Part1notes, out string[] c2Sums)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInComeDay.cs
        public static List<string[]> GetInComePdfC2(string ym, out Dictionary<int, List<string>> c4Total, out int[] c8wh)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInComeDay.cs
        public static int GetInComePnoForPdfDay(int pno, out Dictionary<int, string> kindPdfs, out Dictionary<int, List<string[]>> kindDetails, out Dictionary<int, List<string[]>> itemOthers, out Dictionary<int, string[]> c4Part, out Dictionary<int, string[]> c9Part, out Dictionary<int, string[]> c8Part, out List<string[]> c711Part, out int[] c2SeatGGSums)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInComeDay.cs, FormViewInCome.2.cs
        public static List<string[]> GetInComesFakeForC2()
        {
            throw new NotImplementedException("[reports]");
        }

        // SqliteFunc.2.cs
        public static Dictionary<string, int> GetOuylayDictionaryForViewInCome(int pno)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInCome.2.cs
        public static List<string[]> GetOuylayListForViewInCome(string ym)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormCfgReport.cs, FormViewInComeDay.cs, FormViewInCome.2.cs
        public static bool[] GetPdfCfgShowSystemVarAndHde()
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewHde.cs
        public static List<string[]> GetPdfHde(int months, bool haveNowMonth)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewInComeDay.cs, FormViewInCome.2.cs
        public static string[] GetPdfInComeMain(int pno, bool isDay)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewOutlayed.3.cs, FormViewOutlayOne.cs, FormViewOutlay.3.cs
        public static List<string[]> GetPdfOutlayA3Coms(int idx)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int GetPdfOutlayCounts(int pno, bool isDeduct)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewOutlayed.2.cs, FormViewOutlay.2.cs
        public static string[] GetPdfOutlayMain(int pno, bool isDeduct)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewOutlayed.2.cs, FormViewOutlay.2.cs
        public static int GetPdfOutlayMains(int pno, ref Dictionary<int, string[]> outlayM, ref Dictionary<int, List<string[]>> comInfos, ref Dictionary<int, int> comGolds, ref int[] sumGolds, bool isDeduct)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewOutlay.2.cs
        public static int GetPdfOutlayMainsSp(int pno, ref Dictionary<int, string[]> outlayM, ref Dictionary<int, List<string[]>> comInfos, ref Dictionary<int, int> comGolds, ref int[] sumGolds, bool isDeduct)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewOutlayed.2.cs, FormViewOutlay.2.cs
        public static int GetPdfOutlayMemo(int pno, ref List<string[]> outlayMemo, bool isDeduct)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewOutlayOne.cs
        public static string[] GetPdfOutlayOne(int idx)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewPCash.cs
        public static int GetPCashLastSurplus(int pno)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewPCash.cs
        public static List<string[]> GetPdfPCashDat(int pno, int lastSurplus, ref int[] sums)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewPCash.cs
        public static string[] GetPdfPCashMain(int pno)
        {
            throw new NotImplementedException("[reports]");
        }

        // SqliteFunc.2.cs, SqliteFunc.3.cs
        public static string[] GetPdfReplaces()
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewSubsist.cs
        public static List<string[]> GetPdfSubsistDat(int pno, ref int[] sums)
        {
            throw new NotImplementedException("[reports]");
        }

        // FormViewSubsist.cs
        public static string[] GetPdfSubsistMain(int pno)
        {
            throw new NotImplementedException("[reports]");
        }
    }
}
