using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [store] issue writes: 超商代收 (jobs 120-132).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // SqliteFunc.7.cs, SqliteFunc.9.cs, SqliteFunc.8.cs, SqliteFunc.6.cs
        public static string GetCfgString()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static bool CheckHhni(int hhni)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.6.cs
        public static int CheckHhnAndGetIdx(string hhn)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static List<string[]> GetSM1Group()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static List<string[]> GetSM1Hhns(string area, int page)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static string[] GetSM3()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static string[] GetSM4()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static string[] GetSM5()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static Dictionary<int, string[]> GetSM52()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static bool GetSM5XLS()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.cs, Form711.6.cs, Form711Web.cs, Form711.5.cs
        public static string[] GetSM6()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.cs, Form711.6.cs
        public static string[] GetSM711()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static List<int> GetSMCheckHhnIDs(string area)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.cs
        public static int GetSMHouseIDLen()
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.6.cs
        public static int GetSMPayListPayedCount(int pno)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Review.cs
        public static List<string[]> GetSMPayListReview(int pno)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.6.cs
        public static List<string[]> GetSMPayMakeLog(bool all)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Review.cs
        public static List<string[]> GetSMPayYesReview(int pno)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Review.cs
        public static string[] SM4GetPayListLastResult(bool isPayList)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Review.cs
        public static int SM4ReviewBackHde(int idx)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Review.cs
        public static int SM4ReviewBackHdeYes(int idx)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Review.cs
        public static int SM4ReviewCheck(int pno)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static int SM4ReviewFix(int superErrIdx, int superMainIdx, string[] saves)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static string[] SM4ReviewGetOne(int idx)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static string[] SM4ReviewGetOneLook(int idx)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static string[] SM4ReviewGetOneYes(int idx)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static int Sm1Save(List<string[]> hhns)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static int Sm3Save(string[] arps)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static int Sm4Save(string[] arps)
        {
            throw new NotImplementedException("[store]");
        }

        // GlobalState.cs
        public static int Sm4SaveOne(int pnoi, int hhni, string[] noteSumRes, bool[] arpMains, string[] rocYMs, string[] xlsDats, int[] seats, List<int> payedH, List<int> arreaH, Dictionary<int, List<int>> payedC, Dictionary<int, List<int>> arreaC, Dictionary<int, List<int>> payedB, Dictionary<int, List<int>> arreaB, double[] washSeats, double[] seatss, bool isHandFix)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static int Sm5Save(string[] arps, List<string[]> rows)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Web.cs, Form711.5.cs
        public static int Sm6Save(string[] arps)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.5.cs
        public static int Sm711Save(string[] arps)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.6.cs
        public static int SmDelPno(int pno)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static string[] SmGetX5(string payNo)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static int SmSaveHandYes(int superErrIdx, int hhni, string[] ws, List<int> hm, List<int> hArr, Dictionary<int, List<int>> carm, Dictionary<int, List<int>> carArr, Dictionary<int, List<int>> bikem, Dictionary<int, List<int>> bikeArr, double[] washSeatFees, double[] sumSeatTypeFees)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711Keyin.cs
        public static void SmSaveSkip(int superErrIdx)
        {
            throw new NotImplementedException("[store]");
        }

        // Form711.6.cs
        public static int Xls711Upload(List<string[]> rows)
        {
            throw new NotImplementedException("[store]");
        }
    }
}
