using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [outlay] issue writes: 小額與支出 (jobs 38-55).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormOutLayed.cs, FormOutlay.cs
        public static int AutoMakeComOutLays(string rocYM, out string msg)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static bool CheckOutlayCanUnPackForIncome(int pno, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs, FormInComeMain.3.cs
        public static bool CheckOutlayLastPack(string date, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutlay.cs
        public static bool CheckOutlayedCanUnPackForOutlay(int pno)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static bool CheckPCashLastPack(string date)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int DelOutlay(int idx)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int DelOutlayPack(int pno, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static int DelPCash(int idx)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static int DelPCashPack(int pno)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static string[,] GetComOutLayPerPage(int page)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static string[] GetOutlayLastPackTime(bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static string[] GetOutlayOne(int idx)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static List<string[]> GetOutlayPacks(string sqlArp, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static List<string[]> GetOutlayPno(int pno, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static List<string[]> GetOuylayList(string sqlArp, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static Dictionary<int, string[]> GetOuylayOneNote(int idx)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs, PanelRight.cs
        public static string[] GetPCash()
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static string[] GetPCashLastPackTime()
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static List<string[]> GetPCashList()
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static string[] GetPCashOne(int idx)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static List<string[]> GetPCashPacks(string sqlArp)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static List<string[]> GetPCashePno(int pno)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int SaveOutLay1(string[] arps, int idx, int idxPack, int mode)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int SaveOutLay2(string[] arps, Dictionary<int, string[]> notes, int idx, int idxPack)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int SaveOutlayPack(string date, Dictionary<int, int> settleInfos, int toIdx, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static int SavePCash(string[] arps)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormPettyCash.cs
        public static int SavePCashPack(string date, Dictionary<int, int> settleInfos, int toIdx, int[] sums)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int SetOutlayPackKick(int idx, bool isDeduct)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int SetOutlayPay(int idx, int pay)
        {
            throw new NotImplementedException("[outlay]");
        }

        // FormOutLayed.cs, FormOutlay.cs
        public static int SetOutlayPayForSubsits(int idx, int subsistIdx)
        {
            throw new NotImplementedException("[outlay]");
        }
    }
}
