using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [masterdata] issue writes: 戶數, 車位與廠商 (jobs 79-97).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormSeatBikeP.cs, FormSeatBike.cs, FormHBalance.cs, FormSeatCarP.cs, Form711Keyin.cs, FormSeatCar.cs, FormSeat.cs
        public static bool CheckHhn(string hhn)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseAdd.cs
        public static int GetHouseOneSeatFee(int hhni, int kind)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseMain.cs
        public static Dictionary<int, int> GetHouseSeatFees()
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseMain.cs, FormHouseAdd.cs
        public static string GetHouseSurplus(int hhni)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseMain.cs
        public static List<string> GetLeftSeatNumsHouse()
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormRent.cs, FormCar.cs
        public static Dictionary<int, string[]> GetListSeat(int sqlType)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormBike.cs
        public static Dictionary<int, string[]> GetListSeatBike(int sqlType)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormPayList.cs
        public static List<string[]> GetPayListHouse(int idx, int kind)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseAdd.cs
        public static int GetSeatIDFormTag(string sno)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseAdd.cs
        public static int GetSeatNum(string sno)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormPayList.cs, FormInComeMain.3.cs
        public static string GetSeatTagFormID(int snoi)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseAdd.cs
        public static string[] HouseSeatSplit(string seats, int kind)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseAdd.cs
        public static void InitDataHouse()
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormSeatBike.cs, FormSeatCar.cs
        public static int SaveSeatCar(string[] arps)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormSeatBikeP.cs, FormSeatCarP.cs
        public static int SaveSeatCarP(string[] arps)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormSeat.cs
        public static int SaveSeatOther(string[] arps)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseAdd.cs
        public static List<string[]> SeatCheckHouse(string seats, string hhn)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseArea.cs
        public static string[] GetArea()
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormHouseArea.cs
        public static void SetArea(string[] areas)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCompanyAdd.cs
        public static int GetComCnsCount(string cname, int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCBalance.cs, FormCGet.cs
        public static List<string[]> GetComGetList(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormOutLayed.cs, FormCBalance.cs, GlobalState.cs, FormCompanyAdd.cs, FormOutlay.cs
        public static string[] GetComInfo(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCompany.cs
        public static List<string[]> GetComList(int sqlType)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCPay.cs, FormCBalance.cs
        public static List<string[]> GetComPayList(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCPay.cs
        public static List<string[]> GetComPayListNote(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCompanyAdd.cs
        public static int GetComPayReCord(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCBalance.cs
        public static List<string[]> GetComSums(int sqlType)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCompanyAdd.cs
        public static void DelCompany(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCompanyAdd.cs
        public static void HideCompany(int idx, bool hide)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCompanyAdd.cs
        public static int SaveCompany(string[] contents, int kind, int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCBalance.cs
        public static int SetCBalanceGet(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }

        // FormCBalance.cs
        public static int SetCBalancePay(int idx)
        {
            throw new NotImplementedException("[masterdata]");
        }
    }
}
