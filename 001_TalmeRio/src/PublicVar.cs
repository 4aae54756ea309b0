/*
 * Holds application-wide constants in one static class: a window title and mutex name, a base
 * service URL, one form size, X/Y position pairs named for forms and panels, numeric error codes,
 * and two index offsets. Because every member is const, the compiler copies each value into the
 * code that uses it, so changing a value means rebuilding every project that references this
 * class.
 */
namespace TalmeRio {

    public static class PublicVar {
        public const string appTitle = "社區E助理";
        public const string appMutexName = "TalmeRio";
        public const string siteMainURL = "https://192.168.1.2/cloud/v1/";
        /// <summary>
        /// Width and height pair with subFormX/subFormY below; placed at (0, 140), the area's far
        /// corner lands at (1920, 1040).
        /// </summary>
        public const int subFormW = 1920;
        public const int subFormH = 900;
        public const int subFormX = 0;
        public const int subFormY = 140;
        public const int taskInfoX = 1690;
        public const int taskInfoY = 700;
        public const int taskSubFormX = 400;
        public const int taskSubFormY = 250;
        public const int taskYearMX = 829;
        public const int taskYearMY = 400;
        public const int editCarX = 479;
        public const int editCarY = 300;
        public const int editCarOtherX = 609;
        public const int editCarOtherY = 325;
        public const int seatCar1X = 226;
        public const int seatCar1Y = 95;
        public const int seatCar2X = 226;
        public const int seatCar2Y = 106;
        public const int seatCar3X = 226;
        public const int seatCar3Y = 196;
        public const int inComeP1X = 320;
        public const int inComeP1Y = 331;
        public const int inComePMansX = 849;
        public const int inComePMansY = 348;
        public const int inComePBanksX = 406;
        public const int inComePBanksY = 195;
        public const int inComePKindX = 279;
        public const int inComePKindY = 150;
        public const int inComePMonthX = 746;
        public const int inComePMonthY = 356;
        public const int inComePTip1X = 920;
        public const int inComePTip1Y = 438;
        /// <summary>
        /// The Tip1Down pair repeats Tip1 exactly (920, 438); Tip2 sits 17 lower at y 455 and Tip3
        /// at y 600, and all four share x 920.
        /// </summary>
        public const int inComePTip1DownX = 920;
        public const int inComePTip1DownY = 438;
        public const int inComePTip2X = 920;
        public const int inComePTip2Y = 455;
        public const int inComePTip3X = 920;
        public const int inComePTip3Y = 600;
        public const int cfgBaseP1X = 606;
        public const int cfgBaseP1Y = 293;
        public const int cfgBaseP2X = 524;
        public const int cfgBaseP2Y = 293;
        public const int cfgReportP1X = 606;
        public const int cfgReportP1Y = 193;
        public const int cfgReportP2X = 524;
        public const int cfgReportP2Y = 293;
        /// <summary>
        /// P3 carries the same pair as cfgReportP2 (524, 293), and cfgBaseP2 uses it too, so all
        /// three resolve to one spot.
        /// </summary>
        public const int cfgReportP3X = 524;
        public const int cfgReportP3Y = 293;
        public const int hBanlanceX = 532;
        public const int hBanlanceY = 284;
        public const int hBanlanceTmpX = 537;
        public const int hBanlanceTmpY = 150;
        public const int hBanlanceAddX = 789;
        public const int hBanlanceAddY = 337;
        /// <summary>
        /// Minus shares the Add pair (789, 337); settleDay/settle (1220, 0) and meetlog1/meetlog2
        /// (640, 347) below also repeat one pair each.
        /// </summary>
        public const int hBanlanceMinusX = 789;
        public const int hBanlanceMinusY = 337;
        public const int settleDayX = 1220;
        public const int settleDayY = 0;
        public const int settleX = 1220;
        public const int settleY = 0;
        public const int pCashP1X = 334;
        public const int pCashP1Y = 331;
        public const int pCashP2X = 1485;
        public const int pCashP2Y = 0;
        public const int pCashP3X = 1485;
        public const int pCashP3Y = 350;
        public const int meetlog1X = 640;
        public const int meetlog1Y = 347;
        public const int meetlog2X = 640;
        public const int meetlog2Y = 347;
        public const int meetlog3X = 414;
        public const int meetlog3Y = 2;
        public const int chequeX = 655;
        public const int chequeY = 221;
        public const int alertX = 100;
        public const int alertY = 170;
        public const int payListX = 470;
        public const int payListY = 222;
        public const int companyAddX = 413;
        public const int companyAddY = 247;
        /// <summary>
        /// The error codes are all distinct values spread across bands (11, 100–104, 900, 999,
        /// 1002, 1042, 2000–2002, 9000), so a given number maps back to exactly one constant here.
        /// </summary>
        public const int ErrNoHM = 11;
        public const int ErrNoBase = 100;
        public const int ErrNoSeatIDTag = 101;
        public const int ErrNoHouseIDTag = 102;
        public const int ErrNoCfgSeat = 103;
        public const int ErrNoSeatSave = 104;
        public const int ErrNoSqlRollback = 900;
        public const int ErrNoSql = 999;
        public const int ErrNoTask = 1002;
        public const int ErrNoSqlSeatHave = 1042;
        public const int ErrNoSqlInCome = 2000;
        public const int ErrNoSqlInComeSave = 2001;
        public const int ErrNoSqlMeetSave = 2002;
        public const int ErrNoDB = 9000;
        /// <summary>
        /// These are the starting offsets for two index ranges; because the second begins at 20000,
        /// the first can hold 10000 values (10000 through 19999) before the two ranges would
        /// overlap.
        /// </summary>
        public const int PcarIdxStart = 10000;
        public const int PBikeIdxStart = 20000;
    }
}
