/*
 * Builds house fee bills and drives the admin site's database sync. GetNuke supplies formula
 * strings per scheme code, and GetHouseBase and GetSeatBase apply the configured rounding mode.
 * GetHouseFeeSp sets FeeBox's active month, picks a discount tier, evaluates GlobalState's
 * formulas over a dictionary of single-letter values, and returns charges plus bill text. The Site
 * methods keep one efast.db per folder under ms, report the folders to the site, and open,
 * download or upload them. Upload and download links carry whatever Site_JWT holds, which
 * SiteSaveJwtAndDbList sets.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace TalmeRio
{
    public static partial class GlobalFunc
    {
        // The admin site: the setting TALMERIO_SITEROOT (read once at start) points it at the site on this machine.
        public static string SiteRoot = Environment.GetEnvironmentVariable("TALMERIO_SITEROOT") is string siteRoot && siteRoot.Length > 0 ? siteRoot : "http://site.example/ma/";

        /// <summary>
        /// Rounds half away from zero to a whole number, so 2.5 gives 3 and -2.5 gives -3.
        /// GetHouseFeeSp uses it for the final amount due.
        /// </summary>
        public static double GetLast(double v)
        {
            return System.Math.Round(v, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns nine strings. Slot 0 echoes the code, slots 3 to 7 hold one expression per seat
        /// letter a to e, and slots 1, 2 and 8 depend on the code. Every case, including the
        /// default for unknown codes, sets slots 1, 2 and 8. The letters are the same keys
        /// GetHouseFeeSp puts in its dictionary.
        /// </summary>
        public static string[] GetNuke(string arp)
        {
            string[] arps = new string[9];
            arps[0] = arp;
            arps[3] = "1(0(a*0(N-i))*S)";
            arps[4] = "1(0(b*0(N-i))*S)";
            arps[5] = "1(0(c*0(N-i))*S)";
            arps[6] = "1(0(d*0(N-i))*S)";
            arps[7] = "1(0(e*0(N-i))*S)";
            arps[8] = " 0(j*p)";

            switch (arp)
            {
                case "A1":
                    arps[1] = "1";
                    arps[2] = "1(B*0(N-h)*R)-G-g";
                    arps[8] = "1(j*p)";
                    break;
                case "A2":
                    arps[1] = "1";
                    arps[2] = "0(1(B*R)*0(N-h))-G-g";
                    arps[8] = "1(j*p)";
                    break;
                case "A3":
                    arps[1] = "6";
                    arps[2] = "6(B*0(N-h)*R)-G-g";
                    arps[8] = "6(j*p)";
                    break;
                case "A4":
                    arps[1] = "0";
                    arps[2] = "0(B*0(N-h)*R)-G-g";
                    arps[8] = "0(j*p)";
                    break;
                case "B1":
                    arps[1] = "0";
                    arps[2] = "3(0(1(B*2)*R)*1(0(N-h)/2))-G-g";
                    arps[8] = "3(1(0(j*p)*2) /2)";
                    break;
                case "C1":
                    arps[1] = "0";
                    arps[2] = "3(0(1(B*3)*R)*1(0(N-h)/3))-G-g";
                    arps[8] = "3(1(0(j*p)*3) /3)";
                    break;
                case "C2":
                    arps[1] = "1";
                    arps[2] = "1(1(B*3*R)*0(0(N-h)/3))-G-g";
                    arps[8] = "3(1(0(j*p)*3) /3)";
                    break;
                case "C3":
                    arps[1] = "7";
                    arps[2] = "1(7(B*3*R)*0(0(N-h)/3))-G-g";
                    arps[8] = "3(1(0(j*p)*3) /3)";
                    break;
                default:
                    arps[1] = "1";
                    arps[2] = "1(1(B*R)*0(N-h))-G-g";
                    arps[8] = "1(j*p)";
                    break;
            }

            return arps;
        }

        /// <summary>
        /// Evaluates GlobalState.nukeHouseOne with p set to s and j set to per. FeeBox.GetHouseFee
        /// calls this for house types that are not fixed.
        /// </summary>
        public static double GetHouseFee(double s, double per)
        {
            double r = 0;
            Dictionary<String, Double> dic = new Dictionary<String, Double>();
            dic.Add("p", s);
            dic.Add("j", per);

            r = GlobalState.nukeHouseOne.Calculate(dic);
            return r;
        }

        /// <summary>
        /// Passes every argument, including both out arrays, straight to GetHouseFeeSp.
        /// </summary>
        public static string[] GetHouseFeeBase(int mbiNow, string vtime, bool passDiscount, int forceCfgDonMonth, string houseType, double houseFee, double[] sumSeatTypes, double[] tickets, Dictionary<int, MonthFee> mfs, out string[] billLists, out double[] washSeatFees)
        {
            return GetHouseFeeSp(mbiNow, vtime, passDiscount, forceCfgDonMonth, houseType, houseFee, sumSeatTypes, tickets, mfs, out billLists, out washSeatFees);
        }

        /// <summary>
        /// The mode comes from GlobalState.nukeBase, and unknown modes return the value unchanged.
        /// Modes 1 to 3 use Math.Round's default to-even midpoint, so 2.5 becomes 2 under mode 1.
        /// Mode 4 rounds to tens the same way: 125 gives 120 and 135 gives 140. Modes 7 and 8 cut
        /// toward zero to tens or hundreds, so 1234.5 gives 1230 or 1200. Mode 5 truncates and mode
        /// 6 rounds up.
        /// </summary>
        public static double GetHouseBase(double houseFee)
        {
            switch (GlobalState.nukeBase)
            {
                case "1"://整數
                    houseFee = System.Math.Round(houseFee, 0);
                    break;
                case "2":
                    houseFee = System.Math.Round(houseFee, 1);
                    break;
                case "3":
                    houseFee = System.Math.Round(houseFee, 2);
                    break;
                case "4":
                    houseFee = System.Math.Round(houseFee / 10) * 10;
                    break;
                case "5"://切整數
                    houseFee = System.Math.Truncate(houseFee);
                    break;
                case "6"://無條件進入
                    houseFee = System.Math.Ceiling(houseFee);
                    break;
                case "7":
                    houseFee = (int)(houseFee / 10) * 10;
                    break;
                case "8":
                    houseFee = (int)(houseFee / 100) * 100;
                    break;
            }

            return houseFee;
        }

        /// <summary>
        /// Same modes and results as GetHouseBase, but chosen by GlobalState.nukeBaseSeat.
        /// </summary>
        public static double GetSeatBase(double houseFee)
        {
            switch (GlobalState.nukeBaseSeat)
            {
                case "1":
                    houseFee = System.Math.Round(houseFee, 0);
                    break;
                case "2":
                    houseFee = System.Math.Round(houseFee, 1);
                    break;
                case "3":
                    houseFee = System.Math.Round(houseFee, 2);
                    break;
                case "4":
                    houseFee = System.Math.Round(houseFee / 10) * 10;
                    break;
                case "5":
                    houseFee = System.Math.Truncate(houseFee);
                    break;
                case "6":
                    houseFee = System.Math.Ceiling(houseFee);
                    break;
                case "7":
                    houseFee = (int)(houseFee / 10) * 10;
                    break;
                case "8":
                    houseFee = (int)(houseFee / 100) * 100;
                    break;
            }

            return houseFee;
        }

        /// <summary>
        /// Result slots: 0 is the status ("1" or "-9") and 1 the message. 2, 3 and 4 hold the house
        /// charge, cleaning total and the sum for unchosen months. 5, 6, 10, 11 and 12 are month
        /// texts. 7 holds Gold plus tickets[0], negated. 8 is the rounded amount due and 9 the
        /// added arrears. 13 and 14 split the total into house and cleaning parts, and 15 to 19
        /// give per-seat cleaning. billLists receives eight lines of bill text.
        /// </summary>
        public static string[] GetHouseFeeSp(int mbiNow, string vtime, bool passDiscount, int forceCfgDonMonth, string houseType, double houseFee, double[] sumSeatTypes, double[] tickets, Dictionary<int, MonthFee> mfs, out string[] billLists, out double[] washSeatFees)
        {
            // The house fee is rounded before anything else, so every later figure and bill line
            // uses the rounded rate.
            houseFee = GetHouseBase(houseFee);

            string[] houseFeeResult = new string[20];

            // Every slot starts as an empty string, so fields not filled before the early -9
            // return are "" and not null.
            for (int i = 0; i < houseFeeResult.Length; i++)
                houseFeeResult[i] = "";

            double allseats = 0;
            for (int j = 0; j < sumSeatTypes.Length; j++)
                allseats += sumSeatTypes[j];

            double origMinus = 0;
            double washMinus = 0;
            int moneys = 0;

            // Bill lines start empty because billLists[4] and billLists[6] are appended to and
            // tested by Length.
            billLists = new string[8];
            for (int i = 0; i < billLists.Length; i++)
                billLists[i] = "";

            washSeatFees = new double[5];
            for (int i = 0; i < washSeatFees.Length; i++)
                washSeatFees[i] = 0;

            double[] houseCharges = new double[4];

            // These month fields are filled before the ticket check, so even a -9 result reports
            // which months were chosen and which were not.
            houseFeeResult[5] = SqlFunc.MBisToRocYMStrings(HouseMonth.FuncGetMbisOpted(mfs));
            houseFeeResult[6] = SqlFunc.MBisToRocYMStrings(HouseMonth.FuncGetMbisOptNot(mfs));
            houseFeeResult[10] = SqlFunc.MbisToString(HouseMonth.FuncGetMbisOpted(mfs));
            houseFeeResult[11] = SqlFunc.MbisToString(HouseMonth.FuncGetMbisOptNot(mfs));
            houseFeeResult[12] = SqlFunc.MBisToRocYMFocus(HouseMonth.FuncGetMbisTicket(mfs), false);


            int mbi = SqlFunc.RocYMDToMBi(vtime);
            List<int> opts = HouseMonth.FuncGetMbisOpted(mfs);
            List<int> nots = HouseMonth.FuncGetMbisOptNot(mfs);
            List<int> tickts = HouseMonth.FuncGetMbisTicket(mfs);
            List<int> tickLast = HouseMonth.FuncGetMbisLastOfOpted(mfs);

            // moneys counts the billable months: the ticket months, or all chosen months when
            // passDiscount is set. With 5 chosen and 3 ticket months it is 3, or 5 with
            // passDiscount.
            moneys = tickts.Count;
            if (passDiscount)
                moneys = opts.Count;

            // tickets[1] months may not exceed moneys. For example, moneys 2 with tickets[1] = 3
            // returns -9 and a message saying the coupons exceed the usable months and must be
            // used up at once.
            if (moneys < tickets[1])
            {
                houseFeeResult[0] = "-9";
                houseFeeResult[1] = ("區權卷超過可用月數，需一次扣抵用完!!");
                return houseFeeResult;
            }



            // The tier loop below reads FeeBox.cfgsForTmp, so the active month must be set to
            // mbiNow first.
            FeeBox.SetTmpCfg(mbiNow);

            double Gold = 0;
            double Rate = 1;

            bool Seats = false;

            // Tiers are tried from 3 down to 0, and the first whose month threshold is positive
            // and met wins. With thresholds {3, 6, 12, 0} and moneys 7, tier 3 is skipped as 0,
            // tier 2 needs 12, and tier 1 needs 6 and is chosen. A positive cfgHouseReGolds sets a
            // fixed Gold; otherwise Rate is cfgHouseReRate / 10 (9 gives 0.9) and Seats follows
            // cfgHouseReWithSeat. With no match, Gold stays 0 and Rate stays 1.
            for (int i = 3; i >= 0; i--)
            {
                Seats = false;
                if (FeeBox.cfgsForTmp.cfgHouseReMonths[i] <= 0)
                    continue;

                if (moneys >= FeeBox.cfgsForTmp.cfgHouseReMonths[i])
                {
                    if (FeeBox.cfgsForTmp.cfgHouseReGolds[i] > 0)
                    {
                        Gold = FeeBox.cfgsForTmp.cfgHouseReGolds[i];
                    }
                    else
                    {
                        Rate = System.Convert.ToDouble(FeeBox.cfgsForTmp.cfgHouseReRate[i]) / 10;

                        if (FeeBox.cfgsForTmp.cfgHouseReWithSeat[i])
                        {
                            Seats = true;
                        }
                    }
                    break;
                }
            }

            // Inputs for the formulas: G and R come from the tier, and S equals R only when the
            // tier covers seats, else 1. B is the rounded house fee and N the billable months. h
            // and i are tickets[1] and tickets[2], a to e the seat counts per type, and g is
            // always 0.
            Dictionary<String, Double> dic = new Dictionary<String, Double>();
            dic.Add("G", Gold);
            dic.Add("R", Rate);
            if (Seats)
            {
                dic.Add("S", Rate);
            }
            else
            {
                dic.Add("S", 1.0);

            }
            dic.Add("B", houseFee);
            dic.Add("N", (double)moneys);
            dic.Add("g", 0);
            dic.Add("h", tickets[1]);
            dic.Add("i", tickets[2]);
            dic.Add("a", sumSeatTypes[0]);
            dic.Add("b", sumSeatTypes[1]);
            dic.Add("c", sumSeatTypes[2]);
            dic.Add("d", sumSeatTypes[3]);
            dic.Add("e", sumSeatTypes[4]);

            double makeBase = 0;
            double makeBase1 = 0;
            // The house formula runs only when billable months remain after tickets[1]; otherwise
            // makeBase1 stays 0. For example, moneys 3 with tickets[1] = 3 gives 0.
            if ((System.Convert.ToDouble(moneys) - tickets[1]) > 0)
            {
                makeBase1 = GlobalState.nuke.Calculate(dic);
            }

            makeBase += makeBase1;

            // tickets[0] is a flat amount taken off the total. houseCharges[3] records it,
            // negated, together with Gold.
            makeBase -= tickets[0];
            houseCharges[3] -= Gold;
            houseCharges[3] -= tickets[0];

            double seatBase = 0;
            // All five seat formulas are evaluated with the same dictionary. Each per-type result
            // lands in washSeatFees, and their sum goes into seatBase.
            for (int i = 0; i < 5; i++)
            {
                washSeatFees[i] = GlobalState.nukeSeats[i].Calculate(dic);
                seatBase += washSeatFees[i];
            }

            makeBase += seatBase;

            // billLists[0] describes ticket use: tickets[1] months, marked 含清潔 (cleaning included)
            // when tickets[2] equals it, otherwise with the cleaning months in brackets. If only
            // tickets[2] is set, it lists cleaning alone, and a 折 (discount) line follows when
            // tickets[0] is positive.
            if (tickets[1] > 0)
            {
                billLists[0] = "區權會扣" + tickets[1].ToString() + "月";
                if (tickets[2] == tickets[1])
                {
                    billLists[0] += "(含清潔)";
                }
                else if (tickets[2] > 0)
                {
                    billLists[0] += "(清潔" + tickets[2].ToString() + ")";
                }
            }
            else
            {
                if (tickets[2] > 0)
                    billLists[0] = "區權會扣清潔" + tickets[2].ToString() + "月";
            }

            if (tickets[0] > 0)
            {
                if (billLists[0].Length > 0)
                    billLists[0] += "\r\n";
                billLists[0] += "折 " + tickets[0].ToString();
            }



            // billLists[1] lists the chosen months and their count, which can differ from moneys.
            billLists[1] = "繳納 " + SqlFunc.MBisToRocYMFocus(opts, false) + "共" + (opts.Count).ToString() + "個月";

            // billLists[2] spells out the house charge. Fee 1000, moneys 6, tickets[1] = 1 and
            // Rate 0.9 read 管理費 1000*(6-1) *0.9= followed by makeBase1 - Gold. Rate is shown only
            // when it is not 1, and Gold only when it is positive.
            if (tickets[1] > 0)
            {
                billLists[2] = "管理費 " + houseFee.ToString() + "*(" + (moneys).ToString() + "-" + tickets[1].ToString() + ") ";
            }
            else
            {
                billLists[2] = "管理費 " + houseFee.ToString() + "*" + (moneys).ToString();
            }
            if (Rate != 1)
            {
                billLists[2] += "*" + Rate.ToString();
            }
            if (Gold > 0)
            {
                billLists[2] += "-" + Gold.ToString();
            }
            billLists[2] += "=" + ((makeBase1 - Gold)).ToString();

            string append = "";
            // billLists[3] does the same for cleaning, using allseats, the sum of sumSeatTypes.
            // Each nonzero per-type amount follows on its own line, bracketed only when tickets[2]
            // is 0, and Rate is shown only when the tier covers seats.
            if (tickets[2] > 0)
            {
                billLists[3] = "清潔費 " + allseats.ToString() + "*(" + (moneys).ToString() + "-" + tickets[2].ToString() + ") ";

                for (int j = 0; j < 5; j++)
                {
                    if (washSeatFees[j] > 0)
                        append = append + "\r\n" + GlobalState.GetSeatTypeName(j) + washSeatFees[j].ToString();
                }
            }
            else
            {
                billLists[3] = "清潔費 " + allseats.ToString() + "*" + (moneys).ToString();

                for (int j = 0; j < 5; j++)
                {
                    if (washSeatFees[j] > 0)
                        append = append + "\r\n" + "(" + GlobalState.GetSeatTypeName(j) + " " + washSeatFees[j].ToString() + ")";
                }
            }
            if (Seats)
            {
                if (Rate != 1)
                {
                    billLists[3] += "*" + Rate.ToString();
                }
            }
            billLists[3] += "=" + (seatBase).ToString();

            billLists[3] += append;
            // origMinus and washMinus split the charge into house and cleaning parts; the arrears
            // below add to both.
            origMinus = makeBase1 - Gold;
            washMinus = seatBase;
            double origPluses = 0;

            // Arrears months from HouseMonth.FuncGetMbisLastOfOpted are added only without
            // passDiscount. Each month's fee and seat fees go into makeBase and origPluses, and
            // its seat fees also go into washSeatFees, so slots 15 to 19 include them.
            if (tickLast.Count > 0 && !passDiscount)
            {
                foreach (int key in tickLast)
                {
                    if (billLists[4].Length > 0)
                        billLists[4] += "\r\n";
                    billLists[4] += "欠繳" + SqlFunc.MBiToRocYM(key) + "(" + mfs[key].fee.ToString();
                    double fSeats = 0;
                    for (int j = 0; j < 5; j++)
                    {
                        fSeats += mfs[key].feeSeats[j];
                        washSeatFees[j] += mfs[key].feeSeats[j];
                    }
                    if (fSeats > 0)
                        billLists[4] += "+" + fSeats.ToString();
                    billLists[4] += ")";

                    origPluses += mfs[key].fee + fSeats;
                    makeBase += mfs[key].fee + fSeats;

                    origMinus += mfs[key].fee;
                    washMinus += fSeats;
                }
            }

            // Rounding to a whole amount happens once, after house, cleaning, tickets[0] and
            // arrears are combined; the itemised fields stay unrounded.
            makeBase = GetLast(makeBase);
            billLists[5] = "應繳 " + makeBase.ToString();


            double exAmnts = 0;
            // Months not chosen are summed into exAmnts and listed in billLists[6], but they are
            // never added to makeBase. billLists[7] shows that total with a minus sign.
            if (nots.Count > 0)
            {
                foreach (int key in nots)
                {
                    if (billLists[6].Length > 0)
                        billLists[6] += "\r\n";

                    billLists[6] += "轉絀額欠繳" + SqlFunc.MBiToRocYM(key) + "(" + mfs[key].fee.ToString();
                    double fSeats = 0;
                    for (int j = 0; j < 5; j++)
                    {
                        fSeats += mfs[key].feeSeats[j];
                    }
                    if (fSeats > 0)
                        billLists[6] += "+" + fSeats.ToString();
                    billLists[6] += ")";

                    exAmnts += mfs[key].fee + fSeats;
                }
            }
            billLists[7] = "絀額新增 -" + exAmnts.ToString();

            houseCharges[0] = makeBase1;
            houseCharges[1] = seatBase;
            houseCharges[2] = exAmnts;

            houseFeeResult[0] = "1";
            houseFeeResult[1] = "";
            houseFeeResult[2] = (houseCharges[0]).ToString();
            houseFeeResult[3] = (houseCharges[1]).ToString();
            houseFeeResult[4] = (houseCharges[2]).ToString();
            houseFeeResult[7] = (houseCharges[3]).ToString();
            houseFeeResult[8] = makeBase.ToString();
            houseFeeResult[9] = origPluses.ToString();
            houseFeeResult[13] = origMinus.ToString();
            houseFeeResult[14] = washMinus.ToString();
            for (int j = 0; j < 5; j++)
            {
                houseFeeResult[15 + j] = (washSeatFees[j]).ToString();
            }
            return houseFeeResult;
        }


        /// <summary>
        /// Status of one folder under ms. LastModifiedTime is null when efast.db is absent.
        /// </summary>
        public class FastDBInfo
        {
            public string FolderName { get; set; }
            public bool FileExists { get; set; }
            public DateTime? LastModifiedTime { get; set; }
        }

        /// <summary>
        /// If the ms folder beside the program is missing, it is created and an empty list is
        /// returned. Otherwise there is one entry per immediate subfolder, whether or not it holds
        /// efast.db.
        /// </summary>
        public static List<FastDBInfo> GetFastDBInfo()
        {
            List<FastDBInfo> output = new List<FastDBInfo>();

            // 取得目前程式的執行路徑
            string exePath = AppDomain.CurrentDomain.BaseDirectory;

            // 組合要檢查的資料夾名稱
            string msFolderPath = Path.Combine(exePath, "ms");

            // 檢查資料夾是否存在
            if (!Directory.Exists(msFolderPath))
            {
                // 若不存在，則逐一建立資料夾直到完成
                Directory.CreateDirectory(msFolderPath);
                return output;
            }

            // 讀取資料夾底下所有的資料夾清單
            string[] subFolderPaths = Directory.GetDirectories(msFolderPath);

            foreach (string subFolderPath in subFolderPaths)
            {
                // 取得單個 folder 的名稱
                string subFolderName = Path.GetFileName(subFolderPath);

                string dbPath = Path.Combine(subFolderPath, "efast.db");

                FastDBInfo info = new FastDBInfo
                {
                    FolderName = subFolderName,
                    FileExists = File.Exists(dbPath) ? true : false,
                    LastModifiedTime = File.Exists(dbPath) ? File.GetLastWriteTime(dbPath) : (DateTime?)null
                };

                output.Add(info);
            }

            return output;
        }

        /// <summary>
        /// Joins entries with # and writes each as name,time or name,0. Folder A with a file and B
        /// without give A,&lt;yyyy-MM-dd HH:mm:ss&gt;#B,0, and an empty list gives "". FileExists
        /// guards the Value read of LastModifiedTime.
        /// </summary>
        public static string TransPhpFastDBInfo(List<FastDBInfo> list)
        {
            string output = "";

            foreach (FastDBInfo info in list)
            {
                if (output != "")
                    output += "#";
                output += info.FolderName;
                if (info.FileExists == true)
                    output += "," + info.LastModifiedTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                else
                    output += ",0";

            }
            return output;
        }

        /// <summary>
        /// Commands are dispatched by argument count, and unknown names do nothing. listfirst is
        /// accepted with two or three arguments and ignores the third, and lastdb and rdb both load
        /// a database.
        /// </summary>
        public static void SiteCall(string arp)
        {
            switch (arp)
            {
                case "list":
                    SiteDbList();
                    break;
            }
        }



        public static void SiteCall(string arp, string arp2)
        {
            switch (arp)
            {
                case "open":
                    SiteOpenDb(arp2);
                    break;
                case "listfirst":
                    SiteSaveJwtAndDbList(arp2);
                    break;
            }
        }

        public static void SiteCall(string arp, string arp2, string arp3)
        {
            switch (arp)
            {
                case "lastdb":
                    SiteLoadDb(arp2, arp3);
                    break;
                case "rdb":
                    SiteLoadDb(arp2, arp3);
                    break;
                case "listfirst":
                    SiteSaveJwtAndDbList(arp2);
                    break;
                case "up":
                    SiteUploadDB(arp2);
                    break;
            }
        }


        /// <summary>
        /// Token sent with the upload and download links. It stays empty until SiteSaveJwtAndDbList
        /// sets it.
        /// </summary>
        public static string Site_JWT = "";


        /// <summary>
        /// sn must resolve inside ms and its efast.db must exist. SqliteFunc.ForCopy then runs, and
        /// the copy under tmp is posted to upDb.php. The reply is split on #; fewer than two parts
        /// shows a connection-error alert, otherwise ss[1] is shown as the message. The list is
        /// redrawn afterwards, even after a WebException, but not after the two early returns.
        /// </summary>
        public static void SiteUploadDB(string sn)
        {            
            string msRoot = Environment.CurrentDirectory + "\\ms";
            if (!IsInsideFolder(msRoot, msRoot + "\\" + sn))
                return;

            // adminModeSn is set before the file check, so it changes even when nothing is
            // uploaded.
            GlobalState.adminModeSn = sn;
            string exefromsn = Environment.CurrentDirectory + "\\ms\\" + GlobalState.adminModeSn + "\\efast.db";
            bool isExistfromsn = File.Exists(exefromsn);
            if (!isExistfromsn)
            {
                FormAlert.Show("無資料可上傳!!", true);
                return;
            }

            // for copy
            int uploading = SqliteFunc.ForCopy();

            string fileFrom = Environment.CurrentDirectory + "\\ms\\" + GlobalState.adminModeSn + "\\tmp\\efast.db";            
            string link = SiteRoot + "upDb.php?sn=" + GlobalState.adminModeSn
                + "&jwt=" + Site_JWT
                + "&rn=" + DateTime.Now.ToString("yyyyMMddHHmmss");

            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                try
                {
                    byte[] rsp = wc.UploadFile(link, fileFrom);
                    string str = System.Text.Encoding.UTF8.GetString(rsp);
                    string[] ss = str.Split(new string[] { "#" }, StringSplitOptions.None);
                    if (ss.Length <= 1)
                    {
                        FormAlert.Show("訊息錯誤，請確認網路連線!!", true);
                    }
                    else
                    {
                        int resultId = SqlFunc.GetNumIntNoErr(ss[0]);
                        if (resultId <= 0)
                            FormAlert.Show(ss[1], true);

                        if (resultId == 1)
                            FormAlert.Show(ss[1], true);

                        FormAlert.Show(ss[1], true);
                    }
                }
                catch (System.Net.WebException)
                {
                    FormAlert.Show("連線失敗，請確認網路連線!!", true);
                }
            }
            SiteDbList();
        }

        /// <summary>
        /// The folder is created if missing, and without efast.db an alert asks the user to
        /// download first. If SqliteFunc.InitForAdmin returns -9, every file directly in the folder
        /// is deleted and the list is redrawn; subfolders are left alone.
        /// </summary>
        public static void SiteOpenDb(string sn)
        {
            string exePath = AppDomain.CurrentDomain.BaseDirectory;

            // 組合要檢查的資料夾名稱
            string msRoot = Path.Combine(exePath, "ms");
            string msFolderPath = Path.Combine(msRoot, sn);

            if (!IsInsideFolder(msRoot, msFolderPath))
                return;

            if (!Directory.Exists(msFolderPath))
                Directory.CreateDirectory(msFolderPath);

            string exesn = msFolderPath + "\\efast.db";
            bool isExistsn = File.Exists(exesn);
            if (!isExistsn)
            {
                FormAlert.Show("請先下載!!", true);
                return;
            }

            int rt = SqliteFunc.InitForAdmin(sn);
            if (rt == -9)
            {
                string[] oldFiles = Directory.GetFiles(msFolderPath);
                foreach (string oldFilePath in oldFiles)
                {
                    File.Delete(oldFilePath);
                }
                SiteDbList();
            }
        }

        /// <summary>
        /// SetNoOpenDB runs before the list is built. The list text contains # and commas, so it is
        /// URL-encoded before it goes into the sns parameter. rn adds the current time to the
        /// second, so calls in different seconds produce different URLs.
        /// </summary>
        public static void SiteDbList()
        {
            FormInit.Core.SetNoOpenDB();

            List<FastDBInfo> dbInfos = GetFastDBInfo();
            string output = TransPhpFastDBInfo(dbInfos);
            string uOutput = System.Web.HttpUtility.UrlEncode(output);

            string link = SiteRoot + "show.php?sns=" + uOutput + "&rn=" + DateTime.Now.ToString("yyyyMMddHHmmss");
            FormWebAdmin.ShowWindow(link);
            return;
        }

        /// <summary>
        /// sn is upper-cased before the path is built, so the download lands in the upper-case
        /// folder name. Files directly in an existing folder are deleted before the download, while
        /// subfolders stay. The call waits one second before and after. A failed download shows the
        /// exception message, and the list is redrawn either way.
        /// </summary>
        public static async void SiteLoadDb(string dblogIdx, string sn)
        {
            sn = sn.ToUpper();

            string exePath = AppDomain.CurrentDomain.BaseDirectory;

            // 組合要檢查的資料夾名稱
            string msRoot = Path.Combine(exePath, "ms");
            string msFolderPath = Path.Combine(msRoot, sn);

            if (!IsInsideFolder(msRoot, msFolderPath))
                return;

            if (!Directory.Exists(msFolderPath))
            {
                Directory.CreateDirectory(msFolderPath);
            }
            else
            {
                string[] oldFiles = Directory.GetFiles(msFolderPath);
                foreach (string oldFilePath in oldFiles)
                {
                    File.Delete(oldFilePath);
                }
            }

            string fileTo = msFolderPath + "\\efast.db";
            System.Threading.Thread.Sleep(1000);
            string link2 = SiteRoot + "dnDb.php?idx=" + dblogIdx
                + "&jwt=" + Site_JWT
                + "&rn=" + DateTime.Now.ToString("yyyyMMddHHmmss");

            try
            {
                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    wc.DownloadFile(link2, fileTo);
                }
            }
            catch (Exception ex)
            {
                FormAlert.Show("下載替換資料失敗，請檢查網路後重試!![" + ex.Message + "]", true);
            }
            System.Threading.Thread.Sleep(1000);
            SiteDbList();
        }

        /// <summary>
        /// Stores the token, turns on GlobalState.adminMode and shows the list.
        /// </summary>
        public static void SiteSaveJwtAndDbList(string jwt)
        {
            Site_JWT = jwt;
            GlobalState.adminMode = true;

            SiteDbList();
        }

        /// <summary>
        /// Both paths go through GetFullPath, so .. segments are resolved before comparing. The
        /// root gets exactly one trailing separator, so a sibling such as ms2 does not match ms.
        /// The base itself, or an empty sn, returns false. Example: base C:\app\ms with path
        /// C:\app\ms\..\x resolves to C:\app\x and is rejected. The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }


    }

}
