/*
 * Holds process-wide settings and shared form instances for a property-fee application, and works
 * out what a household owes for management fees, car and bike seat rent and balance corrections.
 * Init loads rounding rules, per-database folders and report switches from the SQLite settings, so
 * it must run before the fee methods read them. GetHouseFeeSuperRun drives one payment: it calls
 * GetHouseFeeSuperTotal, which merges GetHouseFeeSuperNew for the house fee with GetSeatFeeSuper
 * and GetSeatFeeBase for vehicles. It then compares the computed bill with the amount paid and
 * saves the result. Each fee method returns a string array whose slot 0 is a status code, where
 * negative means stop.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace TalmeRio
{
    public static partial class GlobalState
    {
        public const string FontName = "chinesfont";

        public static bool IsTestMode = false;
        /// <summary>
        /// When true, GetHouseFeeSuperTotal adds the sub-calculations' detail text to its log slot
        /// between the ▼ and ▲ markers. The closing summary is written either way.
        /// </summary>
        public static bool PayFullLog = true;
        /// <summary>
        /// Passed as the logDetail argument of every GetSeatFeeSuper call made from
        /// GetHouseFeeSuperTotal.
        /// </summary>
        public static bool SeatPayFullLog = true;//車位計算log

        /// <summary>
        /// Overwritten by InitFont from ToolFunc.GetScalingFactorCfgWeb, so 1 applies only until
        /// InitFont runs.
        /// </summary>
        public static float zoomFactor = 1f; // 文件縮放比例

        /// <summary>
        /// When adminMode is true, Init builds the log, xls and pdf folders under "ms" and suffixes
        /// them with adminModeSn instead of the database number.
        /// </summary>
        public static bool adminMode = false;
        public static string adminModeSn = "x";
        public static bool afterChkAutoLogin = false;// 檢查更新或設定修正後回復自動登入
        public static int numNoShowMonths = 1;//供使用

        public static bool lockSuper = false;//總表計算是否含上月鎖定

        public static bool pdfmsame = false;//繳款單報表 相同內容月份同時顯示
        public static bool pdforderbyNo = false;//依照戶號排序
        public static bool pdforShowSoidAndOtherSum = false;//明細表是否顯示車位及其它合計
        public static bool pdforShowInoSum = false;//明細表是否顯示收入單
        public static string pdforShowYearIO = "0";//是否顯示 其他收入/支出 0 不顯示,1 收入,2 支出,2 合併
        public static string pdforAccoutNote = "";//被標記為 其他收入/支出 巽? 則忽略 收入/支出
        public static bool superMainFeeToDebt = false;//是否將差異作為絀額進行沖抵

        public static bool pdfkomu = false;//管委會備查

        public static bool pdfshowPayRate = false;//管理費 顯示 (年處分管理費/年管理費)*100

        public static bool pdfShowSumLists = true;//後台表格 顯示 管理費+水電費+車位機車 結算
        public static bool pdfShowSumListsTrasns = true;//前台表格 顯示 管理費+水電費+車位機車 結算

        public static string nukeVer = "0";//無條捨去版本
        public static string nukeBase = "0";//無條捨去計算 管理費
        public static string nukeBaseSeat = "1";//無條捨去計算 補助 車位租金 無條捨去版本

        public static Nuke nuke = new Nuke();//無條捨去
        /// <summary>
        /// Stays null until NukeConfig runs. NukeConfig then fills it with exactly five instances,
        /// configured from settings entries 3 to 7.
        /// </summary>
        public static Nuke[] nukeSeats;//無條捨去 車業
        public static Nuke nukeHouseOne = new Nuke();//無條捨去 管理費單一戶

        #region form用

        /// <summary>
        /// Maps each form to whether it is marked active. ViewOff only flips an entry to false and
        /// never removes it, so a form keeps its key once ViewOn has seen it.
        /// </summary>
        public static Dictionary<Form, bool> formActives = new Dictionary<Form, bool>();

        /// <summary>
        /// Inserts the form on first sight or overwrites its flag, so repeated calls never throw on
        /// a duplicate key.
        /// </summary>
        public static void ViewOn(Form f)
        {
            if (formActives.ContainsKey(f))
                formActives[f] = true;
            else
                formActives.Add(f, true);
        }

        /// <summary>
        /// A form that never went through ViewOn is ignored here rather than being added as
        /// inactive.
        /// </summary>
        public static void ViewOff(Form f)
        {
            if (formActives.ContainsKey(f))
                formActives[f] = false;
        }

        /// <summary>
        /// Brings every form marked true to the front, one after another, so the form handled last
        /// ends on top.
        /// </summary>
        public static void ViewOnAcc()
        {
            foreach (KeyValuePair<Form, bool> d in formActives)
            {
                if (d.Value) d.Key.BringToFront();
            }
        }

        public static void ViewOffAcc()
        {
            foreach (KeyValuePair<Form, bool> d in formActives)
            {
                if (d.Value) d.Key.BringToFront();
            }
        }
        #endregion

        public static int cfgHouseNoMaxLen = 3;//查詢戶號最小長度

        /// <summary>
        /// Each form field below is created on first use by a Show helper and then reused. It is
        /// null until that helper runs.
        /// </summary>
        public static FormMain formMain = null;
        public static FormFirst formFirst = null;
        public static FormCfgBase formCfgBase = null;
        public static FormPettyCash formPettyCash = null;
        public static FormKeySeat formKeySeat = null;

        public static FormKeySno formKeySno = null;
        public static FormSeatCar formSeatCar = null;
        public static FormSeatCarP formSeatCarP = null;
        public static FormSeatBike formSeatBike = null;
        public static FormSeatBikeP formSeatBikeP = null;
        public static FormSeat formSeat = null;

        public static FormTaskInfo formTaskInfo = null;
        public static FormCheque formCheque = null;
        public static FormAlert formAlert = null;
        public static FormPettyCashQuota formPettyCashQuota = null;

        public static int PublicListMonthsMax = 3;//清冊月數

        /// <summary>
        /// These defaults hold only until Init replaces them: houses from settings entry 8, cars
        /// from entry 14 and bikes from entry 15.
        /// </summary>
        public static int PublicHouseMax = 500;
        public static int PublicCarMax = 1000;
        public static int PublicBikeMax = 1000;

        /// <summary>
        /// Init fills cfgapp with the raw application settings from SqliteFunc.GetCfgApp and reads
        /// cfgStepNo from entry 13 of it.
        /// </summary>
        public static int cfgStepNo = 0;
        public static string[] cfgapp;

        public static string[] pdfReplaces;

        public static Dictionary<int, int> hhnUps;
        public static Dictionary<int, int> carUps;
        public static Dictionary<int, int> bikeUps;

        public static int[] cfgTicketSolid;
        public static int[] cfgTicketMonth;
        public static bool[] cfgTicketWithSeat;
        public static int cfgTicket;

        /// <summary>
        /// InitBase sets HtmlPathRoot and EXCELRootRaw, InitFont sets FontPDF, and Init sets the
        /// log, xls and pdf roots and the two template names. Every value ends with a backslash, so
        /// callers can append a file name directly.
        /// </summary>
        public static string HtmlPathRoot;
        public static string ErrorLogRoot;
        public static string FontPDF;
        public static string EXCELRoot;
        public static string EXCELRootRaw;
        public static string EXCELEmpty;
        public static string EXCELEmptyX;
        public static string PDFRoot;
        public static string DBNowRoot;

        public static void InitFont()
        {
            // Directory.GetCurrentDirectory returns the process working directory, not necessarily
            // the executable's folder. The font path and the other roots therefore depend on where
            // the process was started.
            string exeRoot = System.IO.Directory.GetCurrentDirectory();
            FontPDF = exeRoot + "\\font\\GenYoGothic-N.ttc";
            zoomFactor = ToolFunc.GetScalingFactorCfgWeb();
        }

        public static void InitBase()
        {
            string exeRoot = System.IO.Directory.GetCurrentDirectory();
            HtmlPathRoot = exeRoot + "\\htm\\";
            EXCELRootRaw = exeRoot + "\\xls\\";
        }
        public static void NukeConfig()
        {
            // The rounding settings array must hold at least nine entries. Entry 0 is the version,
            // copied both to FormCfgHelp and to this class, and entry 1 is the base. Entry 2
            // configures the main instance, entries 3 to 7 configure the five seat instances, and
            // entry 8 configures the single-house instance.
            string[] nukeCfgs = SqliteFunc.GetNukeArp();
            FormCfgHelp.nukeVer = nukeCfgs[0];
            GlobalState.nukeVer = nukeCfgs[0];
            GlobalState.nukeBase = nukeCfgs[1];

            // The same nine rule codes, 0 to 8, are registered on every instance before its Config
            // call, so each configuration string is read against an identical code table.
            nuke.SetRoundingRule(0, "none");
            nuke.SetRoundingRule(1, "r0");
            nuke.SetRoundingRule(2, "r1");
            nuke.SetRoundingRule(3, "r2");
            nuke.SetRoundingRule(4, "ri2");
            nuke.SetRoundingRule(5, "cut");
            nuke.SetRoundingRule(6, "ceil");
            nuke.SetRoundingRule(7, "c10");
            nuke.SetRoundingRule(8, "c100");

            nuke.Config(nukeCfgs[2]);

            // A fresh array of new instances replaces the old one on every call. Element i reads
            // entry i+3, so element 0 uses entry 3 and element 4 uses entry 7.
            nukeSeats = new Nuke[5];
            for (int i = 0; i < 5; i++)
            {
                nukeSeats[i] = new Nuke();
                nukeSeats[i].SetRoundingRule(0, "none");
                nukeSeats[i].SetRoundingRule(1, "r0");
                nukeSeats[i].SetRoundingRule(2, "r1");
                nukeSeats[i].SetRoundingRule(3, "r2");
                nukeSeats[i].SetRoundingRule(4, "ri2");
                nukeSeats[i].SetRoundingRule(5, "cut");
                nukeSeats[i].SetRoundingRule(6, "ceil");
                nukeSeats[i].SetRoundingRule(7, "c10");
                nukeSeats[i].SetRoundingRule(8, "c100");

                nukeSeats[i].Config(nukeCfgs[i + 3]);
            }

            // Unlike the seat instances, nukeHouseOne and nuke are the same objects on every call,
            // so their rules are registered again onto existing instances.
            nukeHouseOne.SetRoundingRule(0, "none");
            nukeHouseOne.SetRoundingRule(1, "r0");
            nukeHouseOne.SetRoundingRule(2, "r1");
            nukeHouseOne.SetRoundingRule(3, "r2");
            nukeHouseOne.SetRoundingRule(4, "ri2");
            nukeHouseOne.SetRoundingRule(5, "cut");
            nukeHouseOne.SetRoundingRule(6, "ceil");
            nukeHouseOne.SetRoundingRule(7, "c10");
            nukeHouseOne.SetRoundingRule(8, "c100");
            nukeHouseOne.Config(nukeCfgs[8]);
        }
        /// <summary>
        /// Order matters here. Rounding rules load first, then folders that depend on adminMode or
        /// SqliteFunc.cfgDbNo, then the numeric and report settings. FeeBox.Init and RefreshConfig
        /// run last, so FeeBox starts without a leftover temporary configuration.
        /// </summary>
        public static void Init()
        {            
            NukeConfig();

            string exeRoot = System.IO.Directory.GetCurrentDirectory();
            // In normal mode each database number gets its own folders. For example, cfgDbNo 2
            // gives "<working dir>\log\2\", "<working dir>\xls\2\" and "<working dir>\pdf\2\".
            if (adminMode)
            {
                // 設定管理員模式檔案路徑
                ErrorLogRoot = exeRoot + "\\ms\\log\\" + adminModeSn;
                EXCELRoot = exeRoot + "\\ms\\xls\\" + adminModeSn;
                PDFRoot = exeRoot + "\\ms\\pdf\\" + adminModeSn;
            }
            else
            {
                ErrorLogRoot = exeRoot + "\\log\\" + SqliteFunc.cfgDbNo.ToString();
                EXCELRoot = exeRoot + "\\xls\\" + SqliteFunc.cfgDbNo.ToString();
                PDFRoot = exeRoot + "\\pdf\\" + SqliteFunc.cfgDbNo.ToString();
            }
            
            // The folders are created before the trailing backslash is appended, so the existence
            // check receives the folder path without it.
            SqlFunc.FolderCreateCheck(ErrorLogRoot);
            SqlFunc.FolderCreateCheck(EXCELRoot);
            SqlFunc.FolderCreateCheck(PDFRoot);
            ErrorLogRoot += "\\";
            EXCELRoot += "\\";
            PDFRoot += "\\";
            
            // The template names are built after the backslash is added, so they point inside the
            // per-database or admin xls folder.
            EXCELEmpty = EXCELRoot + "R1.xls";
            EXCELEmptyX = EXCELRoot + "R1.xlsx";

            cfgapp = SqliteFunc.GetCfgApp();

            // Convert.ToInt32 throws FormatException if entry 13, 14 or 15 is not integer text.
            // The house maximum instead goes through SqlFunc.GetNumIntNoErr.
            cfgStepNo = Convert.ToInt32(cfgapp[13]);

            PublicCarMax = Convert.ToInt32(cfgapp[14]);
            PublicBikeMax = Convert.ToInt32(cfgapp[15]);
            PublicHouseMax = SqlFunc.GetNumIntNoErr(cfgapp[8]);

            lockSuper = SqliteFunc.GetLockSuper();
            pdfmsame = SqliteFunc.GetReportMonthMixSame();
            pdforderbyNo = SqliteFunc.GetReportOrderByNo();
            pdforShowSoidAndOtherSum = SqliteFunc.GetReportSoidAndOtherSum();
            pdforShowInoSum = SqliteFunc.GetReportInoSum();
            pdfkomu = SqliteFunc.GetReportKomu();
            pdfshowPayRate = SqliteFunc.GetReportPayRate();
            //報表設定
            string[] yio = SqliteFunc.GetReportYearIO();
            // Entry 0 of the year income/expense setting is the display mode, and entry 1 is the
            // account note used to pick which entries count.
            pdforShowYearIO = yio[0];
            pdforAccoutNote = yio[1];

            numNoShowMonths= SqliteFunc.GetReportNoShowMonths();
            pdfReplaces = SqliteFunc.GetReportReplaces();

            superMainFeeToDebt = SqliteFunc.SMHandFeeToDebt();

            // FeeBox must be initialised after the settings above are loaded. RefreshConfig then
            // clears its temporary per-month configuration.
            FeeBox.Init();

            RefreshConfig();
        }
        /// <summary>
        /// Only clears FeeBox's temporary configuration, which the fee methods change month by
        /// month through SetTmpCfg.
        /// </summary>
        public static void RefreshConfig()
        {
            FeeBox.ClearTmpCfg();
        }

        /// <summary>
        /// Returns true only when vbi is strictly greater than bi, so equal values give false.
        /// </summary>
        public static bool IsMakeUpFee(int vbi,int bi)
        {
            if (vbi > bi)
            {
                return true;
            }else return false;
        }

        /// <summary>
        /// Settles one payment for the house with id hhni. It prices everything due through
        /// GetHouseFeeSuperTotal, checks the amount paid against that bill, and moves any
        /// difference into the household balance. It then decides whether the payment matched the
        /// caller's expected amounts and saves the record with SqliteFunc.Sm4SaveOne. xlsDats needs
        /// at least seven entries, since entry 6 is quoted in every message, and gsBill needs at
        /// least six.
        /// </summary>
        public static string[] GetHouseFeeSuperRun(
            int mbiNow,
            int pnoi,
            string vtime,
            int hhni,                        
            bool[] arpMains,
            string[] rocYMs,
            int[] gsBill,
            int goldBill, int hdeBill,int dei,
            string[] xlsDats,
            int handFee,
            bool noMoneyBackHde=true,//如果小於管理費即執行退刷
            bool isHandFix=false)
        {
            // Slot 0 is the status: "-1" no such house, "60" a month is already paid, other
            // negative codes are passed through, "70" too little paid, "1" exact match, "2" paid
            // with a balance change, "-9" save failed. Slot 1 is the message and slot 2 the
            // calculation text.
            string[] result = new string[] { "", "", "" };
            string[] fees = new string[42];
            for (int i = 0; i < fees.Length; i++) fees[i] = "";
            string se = "";
            // The handling-fee note is added to the refund messages only when handFee is positive.
            if (handFee > 0) se = "手續費-"+ handFee.ToString();
            int[] seats = new int[6];

            // The id is turned into a tag here, and GetHouseFeeSuperTotal turns that tag back into
            // an id for its own lookup.
            string t = SqliteFunc.GetHouseTagFormID(hhni);
            string[] houseInfo = SqliteFunc.GetHouseForSuper(hhni);
            if (houseInfo[0] == "-1")
            {
                result[0] = "-1";
                result[1] = "無此戶號";
                return result;
            }
            // A positive stored balance is added to the paid amount for the sufficiency check
            // only. For example, goldBill 2500 with a balance of 500 gives realGold 3000. A
            // negative balance is not subtracted here; GetHouseFeeSuperTotal adds it to the bill
            // when arpMains[3] is set.
            int arrB = SqlFunc.GetNumInt(houseInfo[5]);
            int realGold = goldBill;
            if (arrB > 0) realGold += arrB;
            List<int> payedH;
            List<int> arreaH;
            Dictionary<int, List<int>> payedC;
            Dictionary<int, List<int>> arreaC;

            Dictionary<int, List<int>> payedB;
            Dictionary<int, List<int>> arreaB;
            double[] washSeats;
            double[] seatss;
            #region 計算全部
            // payMonthBreak is passed as true, so any requested month that is already paid stops
            // the whole calculation.
            string[] resultFeeSuper = GetHouseFeeSuperTotal(mbiNow, vtime, t,
                arpMains,rocYMs,
                true,
                out payedH,
                out arreaH,
                out payedC,
                out arreaC,
                out payedB,
                out arreaB,
                out washSeats,
                out seatss);

            // A -2 from the total means a requested month was already paid, so the whole goldBill
            // is reported for refund to the balance. Any other negative code is returned with an
            // empty message.
            int en = SqlFunc.GetNumIntNoErr(resultFeeSuper[0]);
            if (en == -2)
            {
                result[0] = "60";
                result[1] = "退款至住戶絀額 +" + goldBill + se + "《重覆繳款導致》 銷帳編號" + xlsDats[6];
                return result;
            }else if(en < 0)
            {
                result[0] = resultFeeSuper[0];
                result[1] = "";
                return result;
            }

            result[2] = resultFeeSuper[9];

            int canPayGold = 0;

            // Slots 2 to 7 of the total are, in order, management fee, cleaning fee, car rent,
            // bike rent, balance-plus-arrears and discount. Their sum is the bill. For example,
            // 2000+100+1500+300+700+0 gives canPayGold 4600.
            for (int i = 0; i < 6; i++)
            {
                seats[i]= SqlFunc.GetNumIntNoErr(resultFeeSuper[2 + i]);
                canPayGold += seats[i];
            }

            //檢查是否可繳納 
            if (noMoneyBackHde&&realGold < canPayGold)
            {
                result[0] = "70";
                result[1] = "退款至住戶絀額 +" + goldBill + se + "《不足繳納管理費導致》 銷帳編號" + xlsDats[6];
                return result;
            }

            #endregion

            // Save-record layout: slot 0 coupon note, 1 handling fee, 2 calculation text, 3 final
            // balance change, and slots 4 to 11 copied from total slots 11 to 18, which hold month
            // lists and the seat id list.
            string[] noteSumRes = new string[12];
            for (int i = 0; i < noteSumRes.Length; i++) noteSumRes[i] = "";
            noteSumRes[0] = resultFeeSuper[8];
            noteSumRes[1] = "" + handFee;
            noteSumRes[4] = resultFeeSuper[11];
            noteSumRes[5] = resultFeeSuper[12];
            noteSumRes[6] = resultFeeSuper[13];
            noteSumRes[7] = resultFeeSuper[14];
            noteSumRes[8] = resultFeeSuper[15];
            noteSumRes[9] = resultFeeSuper[16];
            noteSumRes[10] = resultFeeSuper[17];
            noteSumRes[11] = resultFeeSuper[18];

            // The balance change starts from total slot 10, which holds the absolute value of a
            // negative balance when arpMains[3] added one.
            int dHde = SqlFunc.GetNumIntNoErr(resultFeeSuper[10]);
            string twordv = "";
            // The difference uses goldBill, not realGold. With a bill of 2800, paying 2500 takes
            // 300 from the balance, while paying 3000 adds 200 to it.
            if (canPayGold > goldBill)
            {
                int alnF = canPayGold - goldBill;
                result[2] += "\r\n絀額扣抵 " + alnF;
                dHde -= alnF;
                twordv= "照單執行繳款完成(絀額抵扣 $" + alnF + ") 銷帳編號" + xlsDats[6];
            }
            else if (canPayGold < goldBill)
            {
                int alnE = goldBill - canPayGold;
                result[2] += "\r\n實收剩餘轉絀額 $" + alnE;
                dHde += alnE;
                twordv = "照單執行繳款完成(剩餘轉絀額 $" + alnE + ") 銷帳編號" + xlsDats[6];
            }
            else
            {
                twordv = "照單執行繳款完成(絀額無異動) 銷帳編號" + xlsDats[6];
            }

            #region 成功!!
            // Status "1" needs all six computed amounts to equal the caller's gsBill and the final
            // balance change to equal hdeBill. Otherwise status "2" carries the adjustment
            // message.
            bool isCan = true;
            for(int i = 0; i < 6; i++)
                if(gsBill[i]!= seats[i]) isCan = false;

            if (hdeBill != dHde) isCan = false;

            if (isCan)
            {
                result[0] = "1";
                result[1] = "完全照單執行繳款完成 銷帳編號" + xlsDats[6];
            }                
            else
            {
                result[0] = "2";
                result[1]= twordv;
            }

            noteSumRes[2] = result[2];
            noteSumRes[3] = "" + dHde;
            // Saving happens only after the status is chosen. A negative save result replaces that
            // status with "-9".
            int isOks= SqliteFunc.Sm4SaveOne(pnoi, hhni, noteSumRes, arpMains, rocYMs, xlsDats, seats, payedH, arreaH, payedC, arreaC, payedB, arreaB, washSeats, seatss, isHandFix);
            if (isOks < 0)
            {
                result[0] = "-9";
                result[1] = "寫入繳款單失敗!! 銷帳編號" + xlsDats[6];
                return result;
            }
            #endregion
            return result;
        }

        /// <summary>
        /// The difference is realGold minus sumTotal plus handFee. For example, realGold 3030,
        /// sumTotal 3000 and handFee 15 give 45, formatted with SqlFunc.GetNumMark.
        /// </summary>
        public static string SMMixInfo(
            int realGold,
            int sumTotal,
            int handFee,
            string cs)//自動算出管理費
        {
            int cd = realGold - sumTotal+ handFee;
            string rs = "實收 " + realGold;
            if (handFee > 0) rs += "\r\n(含手續費 " + handFee + ")";
            rs += "\r\n計算合計 " + sumTotal;
            rs += "\r\n收入誤差 " + SqlFunc.GetNumMark(cd);
            rs += "\r\n\r\n" + cs;
            return rs;
        }
        /// <summary>
        /// Prices the management fee for the requested months of one house. Months flagged isLast
        /// are priced at that month's own fee configuration, and the rest at the current rate.
        /// Coupon discounts and the bill breakdown come from GlobalFunc.GetHouseFeeBase. Status
        /// "-1" means no such house, "-2" means a requested month is already paid (only with
        /// payMonthBreak), "-3" means nothing is billable, and "1" means success.
        /// </summary>
        public static string[] GetHouseFeeSuperNew(
            int mbiNow,
            string vtime,
            int hhni,
            bool useCoupon,
            bool passDiscount,
            int forceCfgDonMonth,
            bool payMonthBreak,
            string rocYMs,
            out List<int> opts,
            out List<int> arrears,
            out string[] billLists,
            out double[] washSeatFees)//本月欠多月
        {
            string[] result = new string[20];
            for (int i = 0; i < result.Length; i++) result[i] = "";

            billLists = new string[8];
            for (int i = 0; i < billLists.Length; i++) billLists[i] = "";

            washSeatFees = new double[5];
            for (int i = 0; i < washSeatFees.Length; i++) washSeatFees[i] = 0;

            opts = new List<int>();
            arrears= new List<int>();

            int[] nums = new int[4];
            nums[0] = 0;
            nums[1] = 0;
            double sumFee = 0;
            double feeSeats = 0;

            // The tag is used for the seat and coupon lookups, while the numeric id is used for
            // the house record and payment history.
            string t = SqliteFunc.GetHouseTagFormID(hhni);

            HouseMonth hm = new HouseMonth();
            // The year argument is the current year in the Republic of China calendar, so 2024
            // gives 113. The other two arguments are passed as literals.
            hm.Init(Convert.ToInt32(DateTime.Now.ToString("yyyy")) - 1911, 100, 150);

            string[] houseInfo = SqliteFunc.GetHouseForSuper(hhni);
            if (houseInfo[0] == "-1")
            {
                result[0] = "-1";
                result[1] = "無此戶號";
                return result;
            }

            // The house's payment history is loaded with kind 0. GetSeatFeeBase uses kind 1 for
            // vehicles.
            hm.SetDat(SqliteFunc.GetPayTo(hhni, 0));

            // The current fee is the configured house fee plus the house's own add-on from
            // houseInfo[3]. For example, 2000 plus 100 gives 2100.
            FeeBox.SetTmpCfg(mbiNow);
            double fee = FeeBox.GetHouseFee(houseInfo[2],SqlFunc.GetNumDoubleNoErr(houseInfo[1]));
            fee += SqlFunc.GetNumDoubleNoErr(houseInfo[3]);

            // Each seat record holds the type index (0 to 4) in d[0], an amount added to that
            // type's configured rate in d[1], and an id in d[2]. The ids are gathered
            // comma-separated into result[10]. For example, a configured rate of 1500 with d[1]
            // 200 adds 1700 to that type.
            List<int[]> hisSeats = SqliteFunc.GetInComeSeats(t);

            double feeSeatt = 0;
            double[] seatss = new double[5];
            foreach (int[] d in hisSeats)
            {
                double ssf = FeeBox.cfgsForTmp.cfgSeats[d[0]] + d[1];
                feeSeatt += ssf;
                seatss[d[0]] += ssf;
                if (result[10].Length > 0) result[10] += ",";
                result[10] += d[2];
            }

            // The requested months pass through OptMonths. Its return value is kept as
            // optedMonths, and the months actually billed are taken from GetBiMonths afterwards.
            int[] checkBis = SqlFunc.RocYMsToMBis(rocYMs);
            opts = new List<int>(checkBis);

            List<int> optedMonths = hm.OptMonths(opts);
            opts = hm.GetBiMonths();

            // With payMonthBreak, any month in optedMonths aborts with "-2", and result[5] lists
            // the billable months for display.
            if (payMonthBreak)
            {
                if (optedMonths.Count > 0)
                {
                    //沒辦法繳納提示已經繳納
                    result[5] = SqlFunc.MBiToString(opts);
                    result[0] = "-2";
                    result[1] = "[繳費月份已繳](" + SqlFunc.MBisToRocYMStrings(optedMonths) + ")";
                    return result;
                }
            }

            // Nothing billable gives "-3", whether or not payMonthBreak is set.
            if (opts.Count == 0)
            {
                //沒辦法繳納提示已經繳納
                result[0] = "-3";
                result[1] = "[無能繳費月份]";
                return result;
            }

            // Keys are copied first, so the loop writes priced entries back into feesTmp without
            // enumerating the map's own key collection. Months flagged isLast switch FeeBox to
            // that month's configuration and are repriced. The temporary configuration left set
            // here is the one in place when GetHouseFeeBase runs.
            Dictionary<int, MonthFee> feesTmp = hm.GetMonthFee(mbiNow, 0);

            List<int> moof = new List<int>(feesTmp.Keys);
            foreach (int m in moof)
            {
                MonthFee mf = feesTmp[m];
                if (mf.isLast)
                {
                    FeeBox.SetTmpCfg(m);
                    mf.fee = FeeBox.GetHouseFee(houseInfo[2], SqlFunc.GetNumDoubleNoErr(houseInfo[1]));
                    mf.fee += SqlFunc.GetNumDoubleNoErr(houseInfo[3]);
                    sumFee += mf.fee;
                    foreach (int[] d in hisSeats)
                    {
                        double ssf = FeeBox.cfgsForTmp.cfgSeats[d[0]] + d[1];
                        mf.feeSeats[d[0]] += ssf;
                        feeSeats += ssf;
                    }
                }
                else
                {
                    mf.fee = fee;
                    sumFee += fee;
                    for (int si = 0; si < 5; si++)
                    {
                        mf.feeSeats[si] = seatss[si];
                        feeSeats += seatss[si];
                    }
                    
                }
                feesTmp[m] = mf;
            }

            // Without coupons all three discounts stay 0. With coupons, entries 1 to 3 become
            // discounts and entry 4 becomes the note in result[8].
            double[] discounts=new double[3]{ 0,0,0};//1月9折,2月,3季
            if (useCoupon)
            {
                string[] habbbis = SqliteFunc.GetInComeMeetAll(t);
                discounts[0] = SqlFunc.GetNumDoubleNoErr(habbbis[1]);
                discounts[1] = SqlFunc.GetNumDoubleNoErr(habbbis[2]);
                discounts[2] = SqlFunc.GetNumDoubleNoErr(habbbis[3]);
                result[8] = habbbis[4];
            }

            // GetHouseFeeBase replaces the billLists and washSeatFees set up above, and only its
            // status decides whether copying continues.
            string[] r4 = GlobalFunc.GetHouseFeeBase(
                mbiNow, 
                vtime,
                passDiscount,
                forceCfgDonMonth,
                houseInfo[2], 
                fee,
                seatss,
                discounts, 
                feesTmp,
                out billLists,
                out washSeatFees);

            if (SqlFunc.GetNumIntNoErr(r4[0]) < 0)
            {
                result[0] = r4[0];
                result[1] = r4[1];
                return result;
            }

            result[2] = r4[2];
            result[3] = r4[3];
            result[4] = r4[4];
            result[5] = r4[5];
            result[6] = r4[6];
            result[7] = r4[7];
            result[12] = r4[12];
            for (int wfi = 0; wfi < 5; wfi++) result[15 + wfi] = r4[15 + wfi];

            string billWord = "";
            for (int bi = 0; bi < 6; bi++)
            {
                if (billLists[bi].Length > 0) billWord += "\r\n" + billLists[bi];
            }
            if (billLists[6].Length > 0)
            {
                billWord += "\r\n\r\n欠繳轉絀額";
                billWord += "\r\n" + billLists[6];
                billWord += "\r\n" + billLists[7];
            }
            result[9] = billWord;
            result[11] = r4[9];
            result[13] = r4[13];
            result[14] = r4[14];
            result[0] = "1";
            return result;
        }

        /// <summary>
        /// Builds one household's whole bill from the sections enabled in arpMains: [0] management
        /// fee, [1] car rent, [2] bike rent, [3] a negative balance. [4] and [5] are forwarded as
        /// useCoupon and passDiscount. Slots 2 to 7 hold management, cleaning, car, bike,
        /// balance-plus-arrears and discount, slot 9 the log and slot 17 the running total. Month
        /// lists go to slots 11 to 16, seat ids to slot 18 and washing fees to slots 19 to 23.
        /// </summary>
        public static string[] GetHouseFeeSuperTotal(
            int mbiNow,string vtime,
            string hhn,
            bool[] arpMains,
            string[] rocYMs,
            bool payMonthBreak,
            out List<int> housem,
            out List<int> houseArr,
            out Dictionary<int, List<int>> carm,
            out Dictionary<int, List<int>> carArr,
            out Dictionary<int, List<int>> bikem,
            out Dictionary<int, List<int>> bikeArr,
            out double[] washSeatFees,
            out double[] sumSeatTypeFees)
        {

            // The month label shown for management and cleaning defaults to the requested months
            // and is replaced by the billed months once the management fee succeeds.
            string rocYMv = rocYMs[0];

            housem = new List<int>();
            houseArr = new List<int>();
            carm = new Dictionary<int, List<int>>();
            carArr = new Dictionary<int, List<int>>();
            bikem = new Dictionary<int, List<int>>();
            bikeArr = new Dictionary<int, List<int>>();

            string[] result = new string[24];
            int feeTotal = 0;
            for (int i = 0; i < result.Length; i++) result[i] = "";

            string[] billLists = new string[8];
            for (int i = 0; i < billLists.Length; i++) billLists[i] = "";

            washSeatFees = new double[5];

            sumSeatTypeFees = new double[5];

            int arrF = 0;
            int arrC = 0;
            int arrB = 0;
            int hdeBig = 0;
            int[] nums = new int[6];

            // The tag is resolved to an id. An unknown house returns "-1" with the message in both
            // slot 1 and slot 9.
            int id = SqliteFunc.GetHouseIDFormTag(hhn);

            string[] houseInfo = SqliteFunc.GetHouseForSuper(id);
            if (houseInfo[0] == "-1")
            {
                result[0] = "-1";
                result[1] = "無此戶號!!";
                result[9] = "無此戶號!!";
                return result;
            }

            if(PayFullLog) result[9] += "▼細節▼\r\n";

            //管理費
            if (arpMains[0])
            {
                string[] hnFees = GetHouseFeeSuperNew(mbiNow, vtime, id,
                    arpMains[4], arpMains[5], 0, payMonthBreak, rocYMs[0],
                    out housem, out houseArr,out billLists,out washSeatFees);

                // Negative codes from the management calculation stop here. The month lists and
                // the seat id list are copied before checking for a positive code, so they are
                // filled even when nothing was due.
                int hnToInt = SqlFunc.GetNumIntNoErr(hnFees[0]);
                if (hnToInt < 0)
                {
                    result[0] = hnFees[0];
                    result[1] = hnFees[1];
                    return result;
                }
                result[11] = hnFees[5];
                result[12] = hnFees[6];

                result[18] = hnFees[10];
                for (int wfi = 0; wfi < 5; wfi++) result[19 + wfi] = hnFees[15 + wfi];


                if (hnToInt > 0)
                {
                    result[8] += hnFees[8];
                    if (PayFullLog) result[9] += hnFees[9];
                    nums[0] = SqlFunc.GetNumIntNoErr(hnFees[2]);
                    nums[1] += SqlFunc.GetNumIntNoErr(hnFees[3]);
                    arrF = SqlFunc.GetNumIntNoErr(hnFees[11]);
                    hdeBig = SqlFunc.GetNumIntNoErr(hnFees[4]);
                    nums[5] += SqlFunc.GetNumIntNoErr(hnFees[7]);

                    // The management part of the total covers fee, cleaning, discount, management
                    // arrears and balance.
                    feeTotal += nums[0] + nums[1] + nums[5] + arrF + hdeBig;
                    rocYMv = hnFees[12];
                }
                else if(payMonthBreak)
                {
                    result[0] = hnFees[0];
                    result[1] = hnFees[1];
                    return result;
                }
            }

            //車子
            if (arpMains[1])
            {
                Dictionary<int, Dictionary<int, double>> pays;
                Dictionary<int, double[]> sumFee;
                // The car call replaces sumSeatTypeFees as a whole. The bike call below copies
                // only index 4 from its own array.
                string[] carFee = GetSeatFeeSuper(mbiNow, id,
                    rocYMs[1],true,payMonthBreak,
                    SeatPayFullLog,
                    out carm, out carArr,out pays,out sumFee, out sumSeatTypeFees);
                result[13] = carFee[6];
                result[14] = carFee[7];
                if (result[18].Length > 0) result[18] += ",";
                result[18] += carFee[8];


                // A status of "2" (nothing due) still counts as success and adds 0. A "-2" (month
                // already paid) aborts when payMonthBreak is set.
                if (SqlFunc.GetNumIntNoErr(carFee[0]) > 0)
                {
                    if (PayFullLog) result[9] += "\r\n" + carFee[1];
                    nums[2] = SqlFunc.GetNumIntNoErr(carFee[2]);
                    arrC += SqlFunc.GetNumIntNoErr(carFee[3]);

                    feeTotal += nums[2] + arrC;
                    
                }
                else if (payMonthBreak)
                {
                    result[0] = carFee[0];
                    result[1] = carFee[1];
                    return result;
                }
            }

            //機車
            if (arpMains[2])
            {
                Dictionary<int, Dictionary<int, double>> pays;
                Dictionary<int, double[]> sumFee;
                double[] bikeSeatTypeFees;
                string[] bikeFee = GetSeatFeeSuper(mbiNow, id,
                    rocYMs[2],false,payMonthBreak,
                    SeatPayFullLog,
                    out bikem, out bikeArr, out pays,out sumFee, out bikeSeatTypeFees);
                sumSeatTypeFees[4] = bikeSeatTypeFees[4];
                result[15] = bikeFee[6];
                result[16] = bikeFee[7];
                if (result[18].Length > 0) result[18] += ",";
                result[18] += bikeFee[8];
                if (SqlFunc.GetNumIntNoErr(bikeFee[0]) > 0)
                {
                    if (PayFullLog) result[9] += "\r\n" + bikeFee[1];
                    nums[3] = SqlFunc.GetNumIntNoErr(bikeFee[2]);
                    arrB += SqlFunc.GetNumIntNoErr(bikeFee[3]);

                    feeTotal += nums[3] + arrB;
                    
                }
                else if (payMonthBreak)
                {
                    result[0] = bikeFee[0];
                    result[1] = bikeFee[1];
                    return result;
                }
            }

            //額外補差額調整
            if (arpMains[3])
            {
                // Only a negative balance counts. It is added as a positive amount, so -200 adds
                // 200 to the balance slot and writes "200" into slot 10. A positive balance is
                // ignored here.
                int sioe = SqlFunc.GetNumInt(houseInfo[5]);
                if (sioe < 0)
                {
                    if (PayFullLog) result[9] += "\r\n絀額不足" + Math.Abs(sioe);
                    nums[4] += Math.Abs(sioe);
                    result[10] += Math.Abs(sioe);
                }
            }

            // The balance slot also absorbs every arrears amount. feeTotal leaves out the
            // negative-balance part, so the slot sum can exceed slot 17. For example, arrears of
            // 500 and a balance of -200 give nums[4] 700 but add only 500 to feeTotal.
            nums[4] += hdeBig + arrF + arrC + arrB;
            
            if (PayFullLog) result[9] += "\r\n▲細節▲\r\n";
            if (PayFullLog) result[9] += "\r\n";
            // This summary is written even when PayFullLog is false, and each line appears only
            // for a non-zero amount.
            result[9] += "計算如下：\r\n";
            if (nums[5] != 0) result[9] += "\r\n折 " + nums[5];
            if (nums[0] > 0) result[9] += "\r\n管理費(" + rocYMv + ") " + nums[0];
            if (nums[1] > 0) result[9] += "\r\n清潔費(" + rocYMv + ") " + nums[1];
            if (arrF > 0) result[9] += "\r\n欠款 " + arrF;
            if (hdeBig > 0) result[9] += "\r\n絀額 " + hdeBig;
            if (nums[2] > 0) result[9] += "\r\n汽車租金(" + rocYMs[1] + ") " + nums[2];
            if (arrC > 0) result[9] += "\r\n汽車欠款" + arrC;
            if (nums[3] > 0) result[9] += "\r\n機車租金(" + rocYMs[2] + ") " + nums[3];
            if (arrB > 0) result[9] += "\r\n機車欠款" + arrB;

            result[0] = "1";
            result[2] = nums[0]+"";
            result[3] = nums[1] + "";
            result[4] = nums[2] + "";
            result[5] = nums[3] + "";
            result[6] = nums[4] + "";
            result[7] = nums[5] + "";

            result[17] = feeTotal + "";

            return result;
        }

        /// <summary>
        /// Prices rent for every vehicle in cars over the requested months. Each value holds [0]
        /// id, [1] label, [3] an amount added to the type rate, and [4] the seat type. Months to
        /// pay go to g[0] and months in arrears to g[1]. Slot 2 is the rounded amount due, slot 3
        /// the arrears, slots 6 and 7 hold "id@label@months" entries joined by '#', and slot 8 the
        /// ids.
        /// </summary>
        public static string[] GetSeatFeeBase(
            int mbiNow,
            Dictionary<int, string[]> cars,
            List<int> optMonths,//已選定可繳的月份
            bool isCar,
            bool payMonthBreak,
            bool logDetail,//是否詳細報表
            out Dictionary<int, List<int>> paym,
            out Dictionary<int, List<int>> payArr,//最大欠繳
            out Dictionary<int, Dictionary<int,double>> carPerMonthFees,
            out Dictionary<int, double[]> carSumFees,
            out double[] sumSeatTypeFees//個別機車租金 各種車格 Sum
            )
        {
            paym = new Dictionary<int, List<int>>();
            payArr = new Dictionary<int, List<int>>();
            carPerMonthFees = new Dictionary<int, Dictionary<int, double>>();
            carSumFees = new Dictionary<int, double[]>();
            sumSeatTypeFees = new double[5];
            string[] res = new string[9];
            for (int i = 0; i < res.Length; i++) res[i] = "";

            double[] g = new double[2];
            string ss = "汽車";
            if (!isCar) ss = "機車";

            // One batch object is shared by all vehicles and keyed by carID, and it is reset once
            // before the loop.
            HouseMonthBat hb = new HouseMonthBat();
            hb.OptReset();
            string arrWord = "";

            foreach (KeyValuePair<int, string[]> d in cars)
            {
                if (res[8].Length > 0) res[8] += ",";
                res[8] += d.Value[0];

                double[] s1 = new double[2];

                Dictionary<int, double> paysA = new Dictionary<int, double>();

                int carID = Convert.ToInt32(d.Value[0]);
                int seatType = Convert.ToInt32(d.Value[4]);

                // Each vehicle's paid months default to the requested list and are replaced by the
                // billable months when any requested month is reported as already paid.
                paym[carID] = optMonths;
                hb.SetDat(carID, SqliteFunc.GetPayTo(carID, 1));
                List<int> mim = hb.OptMonths(carID, optMonths);
                List<int> mem = hb.GetBiMonths(carID);

                // With payMonthBreak, the first vehicle with an already-paid month returns "-2",
                // and results for the vehicles handled before it are dropped.
                if (mim.Count > 0)
                {
                    paym[carID] = mem;
                    res[5] = SqlFunc.MBisToRocYMStrings(mim);
                    res[1] = ss + "繳款月份已繳費(" + res[5] + ")";
                    res[4] = SqlFunc.MBisToRocYMStrings(mem);
                    if (payMonthBreak)
                    {
                        res[0] = "-2";
                        //沒辦法繳納提示已經繳納
                        return res;
                    }
                }

                // Three month lists come from the batch. Months in the first are charged at the
                // current rate, months in the second at their own month's rate, and months left
                // unselected are charged as arrears at their own rate.
                Dictionary<int, MonthFee> mops = hb.GetMonthFee(mbiNow, carID);
                List<int> mopos = HouseMonth.FuncGetMbisTicket(mops);
                List<int> mopos2 = HouseMonth.FuncGetMbisLastOfOpted(mops);

                if (res[1].Length > 0) res[1] += "\r\n";
                res[1] += d.Value[1] + "租金";
                // The configuration is reset to the current month for every vehicle, because the
                // previous vehicle's loops left FeeBox set to another month.
                FeeBox.SetTmpCfg(mbiNow);
                double monthF = FeeBox.GetPublicSeatFee(seatType) + SqlFunc.GetNumDoubleNoErr(d.Value[3]);
                // For example, a monthly rent of 1500 over three months gives 4500 and the log
                // line "(1500*3)=4500". A single month is logged without the multiplication.
                double discountM = monthF * Convert.ToDouble(mopos.Count);
                if (mopos.Count == 1)
                {
                    res[1] += "\r\n繳納 " + SqlFunc.MBisToRocYMFocus(mopos, false) + " =" + discountM;
                }
                else
                {
                    res[1] += "\r\n繳納 "
                        + SqlFunc.MBisToRocYMFocus(mopos, false) + " ("
                        + monthF + "*" + mopos.Count + ")=" + discountM;
                }
                g[0] += discountM;
                s1[0] += discountM;
                sumSeatTypeFees[seatType] += discountM;
                // Dictionary.Add throws ArgumentException on a repeated key, so the three month
                // lists must not share a month for the same vehicle.
                foreach(int mm in mopos)
                {
                    paysA.Add(mm, monthF);
                }

                foreach (int cm in mopos2)
                {
                    FeeBox.SetTmpCfg(cm);
                    double monthFT = FeeBox.GetPublicSeatFee(seatType) + SqlFunc.GetNumDoubleNoErr(d.Value[3]);
                    res[1] += "\r\n欠繳" + SqlFunc.MBiToRocYM(cm) + "(" + monthFT + ")";
                    g[0] += monthFT;
                    paysA.Add(cm, monthFT);
                    sumSeatTypeFees[seatType] += monthFT;
                }

                if (res[6].Length > 0) res[6] += "#";
                
                res[6] += d.Value[0] + "@" + d.Value[1] + "@" + SqlFunc.MBisToRocYMStrings(mem);
                List<int> ded = HouseMonth.FuncGetMbisOptNot(mops);
                // A vehicle without arrears is recorded and skipped, so payArr and slot 7 only
                // list vehicles that owe rent.
                if (ded.Count == 0)
                {
                    carPerMonthFees.Add(carID, paysA);
                    carSumFees.Add(carID, s1);
                    continue;//不執行沒欠繳月份
                }
                else
                {
                    payArr[carID] = ded;
                }
                arrWord += "\r\n" + d.Value[1]+"租金";

                foreach (int dd in ded)
                {
                    FeeBox.SetTmpCfg(dd);
                    double monthFF = FeeBox.GetPublicSeatFee(seatType) + SqlFunc.GetNumDoubleNoErr(d.Value[3]);
                    arrWord += "\r\n欠繳" + SqlFunc.MBiToRocYM(dd) + "(" + monthFF + ")";
                    g[1] += monthFF;
                    paysA.Add(dd, monthFF);
                    s1[1] += monthFF;
                    sumSeatTypeFees[seatType] += monthFF;
                }

                carPerMonthFees.Add(carID, paysA);
                carSumFees.Add(carID, s1);

                if (res[7].Length > 0) res[7] += "#";
                res[7] += d.Value[0] + "@" + d.Value[1] + "@"
                    + SqlFunc.MBisToRocYMStrings(ded);
            }

            // Only the amount due is rounded, through FeeBox.GetNumRuleAcc. The arrears go to slot
            // 3 unrounded.
            res[2] = FeeBox.GetNumRuleAcc(g[0]) + "";
            if (g[0] > 0) res[1] += "\r\n" + ss + "應繳 共" + res[2];

            // Slot 2 is already set to "0" when this returns status "2".
            if (payMonthBreak&&g[0] == 0)
            {
                res[0] = "2";
                res[1] = ss + "無需繳款月份";
                //沒辦法繳納提示已經繳納
                return res;
            }

            //應該算進欠繳
            if (g[1] > 0)
            {
                res[1] += "\r\n\r\n租金轉絀額";
                res[1] +=  arrWord;
                res[1] += "\r\n" + ss + "租金共欠款 " + g[1];
            }
            res[3] = g[1] + "";

            res[0] = "1";
            return res;
        }
        /// <summary>
        /// Loads the house's car or bike list with SqliteFunc, turns the requested-month string
        /// into month indexes, and hands both to GetSeatFeeBase, whose result and outputs it
        /// returns unchanged.
        /// </summary>
        public static string[] GetSeatFeeSuper(
            int mbiNow,
            int hhni, string rocYMs, 
            bool isCar, bool payMonthBreak,
            bool logDetail,
            out Dictionary<int, List<int>> paym,
            out Dictionary<int, List<int>> payArr,
            out Dictionary<int, Dictionary<int, double>> carPerMonthFees,
            out Dictionary<int,double[]> carSumFees,
            out double[] sumSeatTypeFees)
        {
            paym = new Dictionary<int, List<int>>();
            payArr = new Dictionary<int, List<int>>();

            string ss = "汽車";
            Dictionary<int, string[]> cars;
            if (isCar) {
                cars = SqliteFunc.GetInComeCarList(hhni,true);
            } else {
                cars = SqliteFunc.GetInComeBikeList(hhni,true);
                ss = "機車";
            }

            int[] bisTmp = SqlFunc.RocYMsToMBis(rocYMs);

            List<int> optMonths = new List<int>(bisTmp);

            string[] res = GetSeatFeeBase(mbiNow, cars, optMonths, isCar, payMonthBreak, logDetail, 
                out paym, out payArr, out carPerMonthFees, out carSumFees, out sumSeatTypeFees);

            return res;
        }

        /// <summary>
        /// Gives the label for seat types 0 to 4, where 4 is the bike type. Any other value returns
        /// an empty string.
        /// </summary>
        public static string GetSeatTypeName(int t)
        {
            string seatType = "";
            switch (t)
            {
                case 0: seatType = "平面一般"; break;
                case 1: seatType = "平面子母"; break;
                case 2: seatType = "機械升降"; break;
                case 3: seatType = "機械循環"; break;
                case 4: seatType = "機車"; break;
            }

            return seatType;
        }

        /// <summary>
        /// Prices the caller's month map mfs in place, so the caller sees the updated fees
        /// afterwards. It then compares the amount paid with the computed amount due. The billing
        /// month comes from vtime when it parses to a valid date, and falls back to the current
        /// month otherwise.
        /// </summary>
        public static string[] GetHouseFeeForInComeOpt(
            string vtime,
            string t,
            double s,
            Dictionary<int, MonthFee> mfs,
            bool passDiscount,
            int forceCfgDonMonth,
            bool useCoupon,
            string hhn,
            string pay,
            out string[] billLists,
            out double[] washSeatFees)
        {
            string[] result = new string[10];
            for (int i = 0; i < result.Length; i++) result[i] = "";

            billLists = new string[8];
            for (int i = 0; i < billLists.Length; i++) billLists[i] = "";

            // Entry 0 is the house's current balance and entry 1 the add-on fee. Here the add-on
            // comes from this lookup rather than from the house record.
            double[] vowh = SqliteFunc.GetInComeGoldAndPlus(hhn);
            double haddfee = vowh[0];
            double fowf = vowh[1];

            FeeBox.SetTmpCfgNow(false);
            double fee = FeeBox.GetHouseFee(t,s);
            fee += Convert.ToDouble(fowf);


            List<int[]> hisSeats = SqliteFunc.GetInComeSeats(hhn);

            double feeSeatt = 0;
            double[] seatss = new double[5];
            foreach (int[] d in hisSeats)
            {
                double ssf = FeeBox.cfgsForTmp.cfgSeats[d[0]] + d[1];
                feeSeatt += ssf;
                seatss[d[0]] += ssf;
            }

            List<int> moof = new List<int>(mfs.Keys);
            foreach (int m in moof)
            {
                MonthFee mf = mfs[m];
                if (mf.isLast)
                {
                    FeeBox.SetTmpCfg(m);
                    mf.fee = FeeBox.GetHouseFee(t, s);
                    mf.fee += fowf;
                    foreach (int[] d in hisSeats)
                    {
                        int xe = d[0];
                        double ssf = FeeBox.cfgsForTmp.cfgSeats[xe] + d[1];
                        mf.feeSeats[xe] += ssf;
                    }
                }
                else
                {
                    mf.fee = fee;
                    for (int si = 0; si < 5; si++)
                    {
                        mf.feeSeats[si] += seatss[si];
                    }
                }
                mfs[m] = mf;
            }

            double[] discounts = new double[3] { 0, 0, 0};//1月9折,2月,3季
            string[] habbbis = new string[] { "", "", "", "", "" };
            if (useCoupon)
            {
                habbbis = SqliteFunc.GetInComeMeetAll(hhn);
                discounts[0] = SqlFunc.GetNumDoubleNoErr(habbbis[1]);
                discounts[1] = SqlFunc.GetNumDoubleNoErr(habbbis[2]);
                discounts[2] = SqlFunc.GetNumDoubleNoErr(habbbis[3]);
            }

            // For example, a vtime that converts to a valid date bills against that date's month,
            // while an invalid one keeps SqlFunc.MBiNow().
            string tans = SqlFunc.RocToTime(vtime);
            int useMBiNow = SqlFunc.MBiNow();
            if (SqlFunc.CheckDateTime(tans))
            {
                useMBiNow= SqlFunc.TimeToMbi(tans);
            }

            string[] r4 = GlobalFunc.GetHouseFeeBase(
                useMBiNow, vtime,
                passDiscount,
                forceCfgDonMonth,
                t, fee,
                seatss,
                discounts,
                mfs,
                out billLists,
                out washSeatFees);

            if (SqlFunc.GetNumIntNoErr(r4[0]) < 0)
            {
                result[0] = r4[0];
                result[1] = r4[1];
                return result;
            }            

            // Difference equals paid minus amount due minus r4[4], and the remaining balance adds
            // the current balance. For example, paying 3500 against 3000 with r4[4] 200 gives 300.
            // With a balance of -100, 200 remains.
            double r24 = SqlFunc.GetNumDoubleNoErr(r4[4]);
            double[] m1 = new double[4];
            m1[0] = SqlFunc.GetNumDoubleNoErr(r4[8]);//可繳納
            m1[1] = SqlFunc.GetNumDoubleNoErr(pay);//收入
            m1[2] = m1[1] - m1[0] - r24;//出入
            m1[3] = haddfee+ m1[2];//含絀額

            // Slot 2 is the amount due, 3 the remaining-balance text, 4 the difference, 5 the old
            // balance, 6 the unselected months, 7 r4[4] and 9 r4[10]. Slot 8 is filled only when
            // coupons are used.
            result[2] = r4[8];
            result[3] = "剩餘絀額 " + SqlFunc.GetNumMark(m1[3]);
            result[4] = m1[2] + "";
            result[5] = haddfee + "";
            result[6] = SqlFunc.MbisToString(HouseMonth.FuncGetMbisOptNot(mfs));
            result[7] = r4[4] + "";
            if (useCoupon) result[8] = habbbis[4];//歷史優惠備註
            result[9] = r4[10];
            return result;
        }
        /// <summary>
        /// Adds every entry, so an empty array gives 0.
        /// </summary>
        public static int GetSeatFeeSum(int[] seats)
        {
            int re = 0;
            for (int i = 0; i < seats.Length; i++)
            {
                re += seats[i];
            }
            return re;
        }
        /// <summary>
        /// Always reads indexes 0 to 9, so seats must hold at least ten counts. Each count is
        /// priced by FeeBox.GetSeatFee for its index.
        /// </summary>
        public static int GetSeatFeeSumByNum(int[] seats)
        {
            int re = 0;
            for (int i = 0; i < 10; i++)
            {
                re += FeeBox.GetSeatFee(i, seats[i]);
            }
            return re;
        }

        /// <summary>
        /// Opens the editor that matches the seat record and returns 1, or returns -1 when entry 2
        /// is empty or entry 1 is not 0, 1 or 2. For types 0 and 1, a value in entry 2 below 4
        /// opens the flat form and anything else the mechanical one. Convert.ToInt32 throws
        /// FormatException on non-numeric entries.
        /// </summary>
        public static int ShowSeat(int snoIdx)
        {
            string[] seatA = SqliteFunc.GetSeatOneInfo(snoIdx);

            if (seatA[2] == "") return -1;
            if (Convert.ToInt32(seatA[1]) == 0)
            {
                //單車位或機械車位一坑少於3,4坑
                if (Convert.ToInt32(seatA[2]) < 4)
                {
                    //加入一般平面車位管理表單
                    if (

                    formSeatCar == null) formSeatCar = new FormSeatCar();
                    formSeatCar.ShowWindow(seatA);
                }
                else
                {
                    //加入一般機械車位管理表單
                    if (formSeatBike == null) formSeatBike = new FormSeatBike();
                    formSeatBike.ShowWindow(seatA);
                }
                return 1;
            }
            else if (Convert.ToInt32(seatA[1]) == 1)
            {
                //單車位或機械車位一坑多於4,5坑
                //加入子母平面車車位管理表單子母平面
                if (Convert.ToInt32(seatA[2]) < 4)
                {
                    //加入一般平面車位管理表單
                    if (formSeatCarP == null) formSeatCarP = new FormSeatCarP();
                    formSeatCarP.ShowWindow(seatA);
                }
                else
                {
                    //加入一般機械車位管理表單
                    if (formSeatBikeP == null) formSeatBikeP = new FormSeatBikeP();
                    formSeatBikeP.ShowWindow(seatA);
                }
                return 1;
            }
            else
            {
                //管理車位號
                if (Convert.ToInt32(seatA[1]) == 2)
                {
                    //加入車位號管理表單
                    if (formSeat == null) formSeat = new FormSeat();
                    formSeat.ShowWindow(seatA);
                    return 1;
                }

                //無車位號
                return -1;
            }
        }
        /// <summary>
        /// Reuses one input panel, passing the callback and the initial text.
        /// </summary>
        public static void ShowKeySno(String2Delegate func,string sno="")//若有指定輸入框內文字
        {
            if (formKeySno == null) formKeySno = new FormKeySno();
            formKeySno.ShowPanel(func, sno);
        }

        public static void ShowPCashQuota()
        {
            if (formPettyCashQuota == null) formPettyCashQuota = new FormPettyCashQuota();
            formPettyCashQuota.ShowWindow();
        }
        public static void ShowCheque()
        {
            if (formCheque == null) formCheque = new FormCheque();
            formCheque.ShowWindow(true);
        }

        /// <summary>
        /// For t 0, the existing cheque form runs the entry; formCheque must already exist, for
        /// example from ShowCheque. re stays -1 in that case, so -1 is returned. For t 1 the user
        /// confirms voiding, and on success the views refresh and the save result is returned. Any
        /// other t returns -1.
        /// </summary>
        public static int ChequeAcc(int idx,int t)
        {
            int re = -1;
            if (t == 0)
            {
                formCheque.RunGo(idx);
            }
            else if (t == 1)
            {
                if (FormAlert.Show("確定要 作廢 支票?", false)== DialogResult.No)
                {
                    return -1;
                }
                re= SqliteFunc.SaveCheque2(idx);
                if(re<0)
                {
                    FormAlert.Show("作廢失敗!!", true);
                    return -1;
                }
                formCheque.ShowWindow(true);
                FormInComeMain.ShowWindow(true);
                PanelRight.UpdateInfo(4);
            }

            if (re < 0) return -1;
            else return re;
        }

        /// <summary>
        /// An entry-1 value of "0" opens the payment form, and any other value opens the receipt
        /// form. Each form is created once and reused.
        /// </summary>
        public static void ShowComPayGet(int idx)
        {
            string[] com = SqliteFunc.GetComInfo(idx);
            if (com[1] == "0")
            {
                if (FormCPay.Core == null) FormCPay.Core = new FormCPay();
                FormCPay.Core.ShowWindow(idx);
            }                
            else
            {
                if (FormCGet.Core == null) FormCGet.Core = new FormCGet();
                FormCGet.Core.ShowWindow(idx);
            }                
        }

        /// <summary>
        /// Codes 11 to 13 describe arrears, and code 11 ignores gold. For example, code 12 with
        /// gold 1500 gives the date plus "欠繳" + note + "汽車租金$1500". Any other code uses note
        /// unchanged.
        /// </summary>
        public static string HouseLogMix(int ttype,string note,string addtime,int gold=0) {
            string rs = "";
            if(ttype== 11)
            {
                rs = "欠繳" + note + "管理費";
            }
            else if (ttype == 12)
            {
                rs = "欠繳" + note + "汽車租金$"+gold;
            }
            else if (ttype == 13)
            {
                rs = "欠繳" + note + "機車租金$" + gold;
            }
            else rs= note;
            return SqlFunc.TimeToRocYMD(addtime)+rs;
        }

        /// <summary>
        /// Same wording as HouseLogMix, but the prefix is only the month number followed by "月".
        /// </summary>
        public static string HouseLogMixForPdf(int ttype, string note, string addtime, int gold = 0)
        {
            string rs = "";
            if (ttype == 11)
            {
                rs = "欠繳" + note + "管理費";
            }
            else if (ttype == 12)
            {
                rs = "欠繳" + note + "汽車租金$" + gold;
            }
            else if (ttype == 13)
            {
                rs = "欠繳" + note + "機車租金$" + gold;
            }
            else rs = note;
            return SqlFunc.TimeToM(addtime) + "月" + rs;
        }


        /// <summary>
        /// Uploads one file as multipart form data under the field name "file". If the file cannot
        /// be opened, an alert is shown and nothing is sent. A non-success status and an exception
        /// during the post each show their own alert, and a success shows nothing.
        /// </summary>
        public static async void UploadFileAsync(string filePath,string uploadUrl)
        {
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                System.IO.FileStream fileStream;
                try
                {
                    fileStream = System.IO.File.OpenRead(filePath);
                }
                catch (Exception)
                {
                    FormAlert.Show("讀取檔案失敗!!", true);
                    return;
                }
                using (fileStream)
                {
                    using (System.Net.Http.StreamContent fileContent = new System.Net.Http.StreamContent(fileStream))
                    {
                        using (System.Net.Http.MultipartFormDataContent multiPartContent = new System.Net.Http.MultipartFormDataContent())
                        {
                            multiPartContent.Add(fileContent, "file", System.IO.Path.GetFileName(filePath));
                            try
                            {
                                // 送出 POST 請求
                                System.Net.Http.HttpResponseMessage response = await client.PostAsync(uploadUrl, multiPartContent);

                                // 處理回應
                                if (response.IsSuccessStatusCode)
                                {
                                }
                                else
                                {
                                    FormAlert.Show("連線出錯，請聯絡相關人員!![U-2]", true);
                                }
                            }
                            catch (Exception)
                            {
                                FormAlert.Show("請確定網路是否正常!![U-0]", true);
                            }
                        }
                    }
                }
            }
        }
    }
}
