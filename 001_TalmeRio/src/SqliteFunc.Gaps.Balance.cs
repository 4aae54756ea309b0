using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [balance] issue writes: 戶數餘額與預支款 (jobs 56-66).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormHBalance.cs
        public static List<string[]> GetHBanlanceList(string sqlArp)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormHBalance.cs, FormHouseLog.cs
        public static List<string[]> GetHBanlanceLog(int hhni)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormHBalance.cs
        public static string[] GetHBanlanceOne(int hhni)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormHBalance.cs
        public static int SaveHBAdd(int hhni, int money, string note, int t)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormHBalance.cs
        public static int SaveHBMinus(int hhni, int money, string note)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormHBalance.cs
        public static int SaveOutLayForTmpBill(int idx)
        {
            throw new NotImplementedException("[balance]");
        }

        // SqliteFuncSave.cs, FormHBalance.cs
        public static void UpdateHouseTmpMoney(int hhni)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormHBalance.cs
        public static int UpdateInComeTmpMoneyPayed(int idx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static bool CheckSubsistLastPack(string date, int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int DelSubsist(int idx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int DelSubsistPack(int pno)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int FinSubsist(int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int FinSubsistCheck(int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static List<string[]> GeSubsistList(int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int GetSubsistGuota(int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormMain.cs
        public static Dictionary<int, string[]> GetSubsistMain()
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static string[] GetSubsistOne(int idx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static List<string[]> GetSubsistPacks(int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static List<string[]> GetSubsistPno(int pno)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static string[] GetsubSistLastPackTime(int oIdx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int SaveSubsist(int oIdx, string[] arps, int idx)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int SaveSubsistPack(string date, Dictionary<int, int> settleInfos, int skipIdx, int oIdx, int[] sums)
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static bool SubsistCanCreateCheck()
        {
            throw new NotImplementedException("[balance]");
        }

        // FormSubsist.cs
        public static int SubsitsCreate(string name, int sum)
        {
            throw new NotImplementedException("[balance]");
        }
    }
}
