using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalmeRio
{
    // SqliteFunc members for the reports: 報表資料.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        #region 共用讀取
        /// <summary>
        /// Runs a query and returns every row as strings (NULL reads as ""). pars are name/value pairs.
        /// </summary>
        private static List<string[]> RepRows(string sql, params object[] pars)
        {
            return IncRows(sql, null, pars);
        }

        /// <summary>
        /// The first column of the first row as an int (0 when there is no row or no number).
        /// </summary>
        private static int RepInt(string sql, params object[] pars)
        {
            return IncInt(sql, null, pars);
        }

        /// <summary>
        /// The voucher label of a petty-cash or advance-fund entry: the number of an invoice (t 0),
        /// else the kind's name.
        /// </summary>
        private static string RepBillName(string t, string no, string kind4)
        {
            switch (t)
            {
                case "0": return no.Trim().Length > 0 ? no : "發票";
                case "1": return "收據";
                case "2": return "購買證明";
                case "3": return "簽領單";
                case "4": return kind4;
            }
            return no;
        }

        /// <summary>
        /// The report title of an outlay: the vendor's short name for a vendor outlay, else the item.
        /// </summary>
        private static string RepOutlayTitle(string t, string cns, string cn)
        {
            if (t == "1" && cns.Trim().Length > 0) return cns;
            return cn;
        }
        #endregion

        #region 財務報表 (FormViewInCome, FormViewInComeDay, FormViewYear)
        // FormViewInComeDay.cs, FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// The income and outlay of the 12 months up to ym ('yyyy-MM-01'), newest first. Each row is
        /// { month 1-12, income, outlay, income - outlay, ROC year }. Income is the receipts (fake=0) of
        /// the income packs settled for that month; outlay is the outlay pack of the month paired with
        /// it (the month before, unless GlobalState.pdfmsame).
        /// </summary>
        public static List<int[]> GetInComeOutlaysForMonth(string ym)
        {
            List<int[]> rtn = new List<int[]>();
            DateTime m0;
            if (!DateTime.TryParseExact(SqlFunc.TimeToYM(ym) + "-01", "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out m0))
                m0 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            for (int i = 0; i < 12; i++)
            {
                DateTime m = m0.AddMonths(-i);
                string ms = m.ToString("yyyy-MM-dd");
                string mo = GlobalState.pdfmsame ? ms : m.AddMonths(-1).ToString("yyyy-MM-dd");
                int inc = RepInt("select ifnull(sum(gold),0) from income where fake=0 and pno in (select idx from incomepack where ttime=@m)", "@m", ms);
                int outl = RepInt("select ifnull(sum(gold),0) from outlay where pno in (select idx from outlaypack where ttime=@m)", "@m", mo);
                rtn.Add(new int[] { m.Month, inc, outl, inc - outl, m.Year - 1911 });
            }
            return rtn;
        }

        // FormViewInComeDay.cs, FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// The bank balances recorded with a settlement: pno is the pack's bankno, the banklog batch
        /// written when it was settled. Each row is { bank, balance at the batch before, change,
        /// balance at this batch }. Without log rows for pno the accounts in use (cfgbank st=1) are
        /// given with their last and present balances.
        /// </summary>
        public static List<string[]> GetInComePackBacnk(int pno, string ym)
        {
            List<string[]> rtn = new List<string[]>();
            List<string[]> logs = RepRows("select bno,bank,gold from banklog where pno=@pno order by bno,idx", "@pno", pno);
            if (logs.Count == 0)
            {
                foreach (string[] b in RepRows("select bank,glast,gold from cfgbank where st=1 order by idx"))
                {
                    int last = SqlFunc.GetNumIntNoErr(b[1]);
                    int now = SqlFunc.GetNumIntNoErr(b[2]);
                    rtn.Add(new string[] { b[0], last.ToString(), (now - last).ToString(), now.ToString() });
                }
                return rtn;
            }
            Dictionary<string, string[]> byBank = new Dictionary<string, string[]>();
            foreach (string[] l in logs) byBank[l[0]] = l;
            foreach (string[] l in byBank.Values)
            {
                List<string[]> prev = RepRows("select gold from banklog where bno=@bno and pno<@pno order by pno desc,idx desc limit 1", "@bno", l[0], "@pno", pno);
                int now = SqlFunc.GetNumIntNoErr(l[2]);
                int last = prev.Count > 0 ? SqlFunc.GetNumIntNoErr(prev[0][0]) : now;
                rtn.Add(new string[] { l[1], last.ToString(), (now - last).ToString(), now.ToString() });
            }
            return rtn;
        }

        /// <summary>
        /// Households whose balance is not 0 (gold &lt; 0 owes, gold &gt; 0 paid ahead), by house number:
        /// { hhn, owner, note, gold }.
        /// </summary>
        private static List<string[]> RepHouseBalances()
        {
            List<string[]> rtn = new List<string[]>();
            foreach (string[] r in RepRows("select hhn,owner,cta1,note,gold from housemain where gold<>0 order by NaturalSort(hhn)"))
            {
                string name = r[1].Trim().Length > 0 ? r[1] : r[2];
                rtn.Add(new string[] { r[0], name, r[3], SqlFunc.GetNumIntNoErr(r[4]).ToString() });
            }
            return rtn;
        }

        // FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// 住戶絀額明細 for the report of month ym: the households with a balance (see RepHouseBalances).
        /// c2Part1notes holds { hhn, note } of those with a note. c2Sums (13): [0] amount owed (sum of
        /// the negative balances), [1] amount paid ahead, [2] households owing, [3] households paid
        /// ahead, [4] net balance, [5] households listed, [12] the report month (ROC).
        /// </summary>
        public static List<string[]> GetInComePdfC2(string ym, out List<string[]> c2Part1notes, out string[] c2Sums)
        {
            List<string[]> rows = RepHouseBalances();
            c2Part1notes = new List<string[]>();
            c2Sums = Enumerable.Repeat("0", 13).ToArray();
            int owe = 0, ahead = 0, nOwe = 0, nAhead = 0;
            foreach (string[] r in rows)
            {
                int g = SqlFunc.GetNumIntNoErr(r[3]);
                if (g < 0) { owe += g; nOwe++; } else { ahead += g; nAhead++; }
                if (r[2].Trim().Length > 0) c2Part1notes.Add(new string[] { r[0], r[2] });
            }
            c2Sums[0] = owe.ToString();
            c2Sums[1] = ahead.ToString();
            c2Sums[2] = nOwe.ToString();
            c2Sums[3] = nAhead.ToString();
            c2Sums[4] = (owe + ahead).ToString();
            c2Sums[5] = rows.Count.ToString();
            c2Sums[12] = SqlFunc.TimeToRocYM(ym);
            return rows;
        }

        // FormViewInComeDay.cs
        /// <summary>
        /// The same households as the overload above; c4Total maps each row's position to
        /// { hhn, note }, and c8wh is { households owing, households paid ahead, amount owed, amount
        /// paid ahead }.
        /// </summary>
        public static List<string[]> GetInComePdfC2(string ym, out Dictionary<int, List<string>> c4Total, out int[] c8wh)
        {
            List<string[]> rows = GetInComePdfC2(ym, out List<string[]> notes, out string[] sums);
            c4Total = new Dictionary<int, List<string>>();
            for (int i = 0; i < rows.Count; i++) c4Total.Add(i, new List<string> { rows[i][0], rows[i][2] });
            c8wh = new int[] { SqlFunc.GetNumIntNoErr(sums[2]), SqlFunc.GetNumIntNoErr(sums[3]), SqlFunc.GetNumIntNoErr(sums[0]), SqlFunc.GetNumIntNoErr(sums[1]) };
            return rows;
        }

        // FormViewInComeDay.cs
        /// <summary>
        /// The day report's data: the same breakdown as GetInComePnoForPdfA1 for the single pack pno,
        /// with the transfer (c9) and store (c8) listings keyed by their position. Returns the pack's
        /// income total.
        /// </summary>
        public static int GetInComePnoForPdfDay(int pno, out Dictionary<int, string> kindPdfs, out Dictionary<int, List<string[]>> kindDetails, out Dictionary<int, List<string[]>> itemOthers, out Dictionary<int, string[]> c4Part, out Dictionary<int, string[]> c9Part, out Dictionary<int, string[]> c8Part, out List<string[]> c711Part, out int[] c2SeatGGSums)
        {
            GetInComePnoForPdfA1(pno, "", out int sums, out List<string[]> c1Part1, out int sumC1Part1, out List<string[]> c1part2, out kindPdfs, out kindDetails, out itemOthers
                , out c4Part, out List<string[]> c9, out List<string[]> c8, out c711Part, out c2SeatGGSums, out int chk, out List<string[]> sumLists);
            c9Part = new Dictionary<int, string[]>();
            for (int i = 0; i < c9.Count; i++) c9Part.Add(i, c9[i]);
            c8Part = new Dictionary<int, string[]>();
            for (int i = 0; i < c8.Count; i++) c8Part.Add(i, c8[i]);
            return sums;
        }

        // FormViewInComeDay.cs, FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// Cheques received and not yet cashed (the pending receipts, as GetInComesFake lists them):
        /// { item, cheque number, amount, due date }.
        /// </summary>
        public static List<string[]> GetInComesFakeForC2()
        {
            List<string[]> rtn = new List<string[]>();
            foreach (string[] r in RepRows("select hhn,iname,tno,gold,ttime from income where fake=1 and ty=5 order by ttime,idx"))
            {
                string item = (r[0] + " " + r[1]).Trim();
                rtn.Add(new string[] { item, r[2], SqlFunc.GetNumIntNoErr(r[3]).ToString(), r[4] });
            }
            return rtn;
        }

        // SqliteFunc.IncomeListsAndYearReport.cs
        /// <summary>
        /// The outlays of the deduction pack pno (outlayedpack) summed by title (vendor or item).
        /// </summary>
        public static Dictionary<string, int> GetOuylayDictionaryForViewInCome(int pno)
        {
            Dictionary<string, int> rtn = new Dictionary<string, int>();
            foreach (string[] r in RepRows("select o.t,ifnull(c.cns,''),o.cn,o.gold from outlay o left join cfgcoms c on o.cid=c.idx where o.dno=@pno order by o.vtime,o.idx", "@pno", pno))
            {
                string title = RepOutlayTitle(r[0], r[1], r[2]);
                if (!rtn.ContainsKey(title)) rtn.Add(title, 0);
                rtn[title] += SqlFunc.GetNumIntNoErr(r[3]);
            }
            return rtn;
        }

        // FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// The outlays settled for month ym ('yyyy-MM-01', outlaypack.ttime) in date order:
        /// { title, amount, "0" } ("0" marks a data row; the report prints subtotals for other flags).
        /// </summary>
        public static List<string[]> GetOuylayListForViewInCome(string ym)
        {
            List<string[]> rtn = new List<string[]>();
            foreach (string[] r in RepRows("select o.t,ifnull(c.cns,''),o.cn,o.gold from outlay o left join cfgcoms c on o.cid=c.idx where o.pno in (select idx from outlaypack where ttime=@m) order by o.vtime,o.idx", "@m", ym))
            {
                string title = r[2];
                if (r[0] == "1" && r[1].Trim().Length > 0) title = r[1] + "-" + r[2];
                rtn.Add(new string[] { title, SqlFunc.GetNumIntNoErr(r[3]).ToString(), "0" });
            }
            return rtn;
        }

        // FormCfgReport.cs, FormViewInComeDay.cs, FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// The report options of FormCfgReport P1 (SaveCfgAppUseDay): [0] show the system-computed
        /// bank total, [1] show the household notes. Kept in the 'pdfshow' settings row (b1, b2).
        /// </summary>
        public static bool[] GetPdfCfgShowSystemVarAndHde()
        {
            bool[] rtn = new bool[2];
            List<string[]> rows = RepRows("select b1,b2 from cfgs where cfgtype='pdfshow' order by idx desc limit 1");
            if (rows.Count > 0)
            {
                rtn[0] = rows[0][0] == "1";
                rtn[1] = rows[0][1] == "1";
            }
            return rtn;
        }

        // FormViewInComeDay.cs, FormViewInCome.ViewerAndReportA1.cs
        /// <summary>
        /// The heading of an income pack: [0] its month ('yyyy-MM-01'). A month report (isDay false)
        /// gives [1] the month's last day and [2] its first; a day report gives [1] the first and [2]
        /// the last receipt date of the pack (stime, etime). [3] the day number (tns), [4] receipts,
        /// [5] total.
        /// </summary>
        public static string[] GetPdfInComeMain(int pno, bool isDay)
        {
            string[] rtn = new string[] { "", "", "", "", "0", "0" };
            List<string[]> rows = RepRows("select ttime,stime,etime,tns,ns,gs from incomepack where idx=@pno", "@pno", pno);
            if (rows.Count == 0) return rtn;
            string[] r = rows[0];
            rtn[0] = r[0];
            if (isDay)
            {
                rtn[1] = r[1];
                rtn[2] = r[2];
            }
            else
            {
                DateTime m;
                if (DateTime.TryParseExact(SqlFunc.TimeToYM(r[0]) + "-01", "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out m))
                {
                    rtn[1] = m.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
                    rtn[2] = m.ToString("yyyy-MM-dd");
                }
            }
            rtn[3] = r[3];
            rtn[4] = r[4];
            rtn[5] = r[5];
            return rtn;
        }

        // SqliteFunc.IncomeListsAndYearReport.cs, SqliteFunc.IncomeReportA1.cs
        /// <summary>
        /// The 7 replacement terms of the reports (the 'replace' settings row, v1-v7, as FormCfgReport
        /// saves them): [0] the car-fee title, [1] the bike-fee title, [2]-[6] the cleaning-fee
        /// titles. An empty car or bike title keeps the base title (cfgkind 1041/1042).
        /// </summary>
        public static string[] GetPdfReplaces()
        {
            string[] rtn = new string[] { "", "", "", "", "", "", "" };
            List<string[]> rows = RepRows("select v1,v2,v3,v4,v5,v6,v7 from cfgs where cfgtype='replace' order by idx desc limit 1");
            if (rows.Count > 0)
            {
                for (int i = 0; i < 7; i++) rtn[i] = rows[0][i].Trim();
            }
            string[] bases = GetInComeKindBase();
            if (rtn[0].Length == 0) rtn[0] = bases[1];
            if (rtn[1].Length == 0) rtn[1] = bases[2];
            return rtn;
        }
        #endregion

        #region 欠繳明細 (FormViewHde)
        // FormViewHde.cs
        /// <summary>
        /// Households owing at least months months of management fee: { hhn, name, monthly fee, paid
        /// up to (ROC), months owed, amount owed }. Months owed count the months after payto up to
        /// the last month, and the present month as well when haveNowMonth. The amount owed is the
        /// months times the monthly fee (FeeBox, with the household's extra) less its balance.
        /// </summary>
        public static List<string[]> GetPdfHde(int months, bool haveNowMonth)
        {
            List<string[]> rtn = new List<string[]>();
            FeeBox.SetTmpCfgNow(true);
            foreach (string[] r in RepRows("select hhn,owner,cta1,usetype,hs,hplus1,payto,gold from housemain order by area,NaturalSort(hhn)"))
            {
                int owe = SqlFunc.GetArrearsMonth(r[6]);
                if (haveNowMonth) owe++;
                if (owe < months || owe <= 0) continue;
                double fee = FeeBox.GetHouseFee(r[3], SqlFunc.GetNumDoubleNoErr(r[4])) + SqlFunc.GetNumDoubleNoErr(r[5]);
                int feeM = Convert.ToInt32(FeeBox.GetNumRuleAcc(fee));
                int sum = feeM * owe - SqlFunc.GetNumIntNoErr(r[7]);
                string name = r[1].Trim().Length > 0 ? r[1] : r[2];
                rtn.Add(new string[] { r[0], name, SqlFunc.GetNumTag(feeM, false), SqlFunc.TimeToRocYM(r[6]), owe.ToString(), SqlFunc.GetNumTag(sum, false) });
            }
            return rtn;
        }
        #endregion

        #region 支出報表 (FormViewOutlay, FormViewOutlayed, FormViewOutlayOne)
        // FormViewOutlayed.VoucherPages.cs, FormViewOutlayOne.cs, FormViewOutlay.VoucherPages.cs
        /// <summary>
        /// The item lines of outlay idx (outlaynote), in order: { text, amount }. Blank lines are left out.
        /// </summary>
        public static List<string[]> GetPdfOutlayA3Coms(int idx)
        {
            List<string[]> rtn = new List<string[]>();
            foreach (string[] r in RepRows("select cn,gold from outlaynote where oidx=@idx order by n,idx", "@idx", idx))
            {
                if (r[0].Trim().Length == 0 && SqlFunc.GetNumIntNoErr(r[1]) == 0) continue;
                rtn.Add(new string[] { r[0], SqlFunc.GetNumIntNoErr(r[1]).ToString() });
            }
            return rtn;
        }

        // FormOutLayed.cs, FormOutlay.cs
        /// <summary>
        /// The number of outlays in the outlay pack pno (the deduction pack when isDeduct).
        /// </summary>
        public static int GetPdfOutlayCounts(int pno, bool isDeduct)
        {
            string sql = isDeduct ? "select count(*) from outlay where dno=@pno" : "select count(*) from outlay where pno=@pno";
            return RepInt(sql, "@pno", pno);
        }

        // FormViewOutlayed.ViewerAndDeductionPages.cs, FormViewOutlay.ViewerAndRemittancePages.cs
        /// <summary>
        /// The heading of an outlay pack (33 fields): [0] its month, [1] [2] the first and last outlay
        /// date, [3] count, [4]-[9] bank, branch and account of the community's first two accounts in
        /// use, [10]-[32] blank.
        /// </summary>
        public static string[] GetPdfOutlayMain(int pno, bool isDeduct)
        {
            string[] rtn = Enumerable.Repeat("", 33).ToArray();
            string pack = isDeduct ? "outlayedpack" : "outlaypack";
            string col = isDeduct ? "dno" : "pno";
            List<string[]> rows = RepRows("select ttime,ns from " + pack + " where idx=@pno", "@pno", pno);
            if (rows.Count > 0) rtn[0] = rows[0][0];
            List<string[]> span = RepRows("select ifnull(min(vtime),''),ifnull(max(vtime),''),count(*) from outlay where " + col + "=@pno", "@pno", pno);
            rtn[1] = span[0][0];
            rtn[2] = span[0][1];
            rtn[3] = span[0][2];
            int n = 4;
            foreach (string[] b in RepRows("select bank,breach,accno from cfgbank where st=1 order by idx limit 2"))
            {
                rtn[n] = b[0]; rtn[n + 1] = b[1]; rtn[n + 2] = b[2];
                n += 3;
            }
            return rtn;
        }

        /// <summary>
        /// The outlays of a pack with their vendors: { idx, t, cid, cn, vtime, gold, ptype, cn2, note,
        /// pay, cns, fullname, bank, breach, accno, ctype, vendor ptype, lines }.
        /// </summary>
        private static List<string[]> RepOutlays(int pno, bool isDeduct, string where)
        {
            string col = isDeduct ? "o.dno" : "o.pno";
            string sql = "select o.idx,o.t,o.cid,o.cn,o.vtime,o.gold,o.ptype,o.cn2,o.note,o.pay,ifnull(c.cns,''),ifnull(c.fullname,''),ifnull(c.bank,''),ifnull(c.breach,''),ifnull(c.accno,''),ifnull(c.ctype,0),ifnull(c.ptype,''),"
                + "(select count(*) from outlaynote n where n.oidx=o.idx and (n.cn<>'' or n.gold<>0)) "
                + "from outlay o left join cfgcoms c on o.cid=c.idx where " + col + "=@pno" + where + " order by o.vtime,o.idx";
            return RepRows(sql, "@pno", pno);
        }

        /// <summary>
        /// Fills the voucher pages of a pack. Without isDeduct (支出傳票): each vendor's outlays make one
        /// page (outlayM[page][6] "1", lines in comInfos[vendor]: { item, amount, date, outlay idx,
        /// "1" when it has item lines else "0", note }); any other outlay makes a page of its own.
        /// outlayM rows (22): [0] vendor or outlay idx, [1] title, [2] content, [3] amount, [4] date,
        /// [5] item, [6] type, [7] pay method (0 cash, 1 pay slip, 2 transfer, 3 auto debit; a vendor's
        /// own for its outlays), [8] bank,
        /// [9] branch, [10] account, [11] account name, [12] content of the vendor's plain lines,
        /// [13] note, [14] paid, [21] date.
        /// With isDeduct (著領明細表): one group per vendor (key = vendor idx) or per other kind
        /// (key 300 + type): outlayM[key][6] the group's name, comInfos[key] rows { idx, name, amount,
        /// date, item, note or "-" }, comGolds[key] the group total, negative for what is paid out.
        /// sumGolds: [0] outlays, [1] paid, [2] unpaid, [3] total.
        /// </summary>
        private static int RepOutlayPages(List<string[]> rows, bool isDeduct, ref Dictionary<int, string[]> outlayM, ref Dictionary<int, List<string[]>> comInfos, ref Dictionary<int, int> comGolds, ref int[] sumGolds)
        {
            outlayM.Clear();
            comInfos.Clear();
            comGolds.Clear();
            if (sumGolds == null || sumGolds.Length < 4) sumGolds = new int[4];
            for (int i = 0; i < sumGolds.Length; i++) sumGolds[i] = 0;
            int page = 0;
            Dictionary<int, int> vendorPage = new Dictionary<int, int>();
            foreach (string[] r in rows)
            {
                int gold = SqlFunc.GetNumIntNoErr(r[5]);
                int cid = SqlFunc.GetNumIntNoErr(r[2]);
                bool isVendor = r[1] == "1" && cid > 0;
                sumGolds[0]++;
                if (r[9] == "1") sumGolds[1] += gold; else sumGolds[2] += gold;
                sumGolds[3] += gold;
                string ptype = isVendor && r[16].Length > 0 ? r[16] : r[6];
                if (isDeduct)
                {
                    int key = isVendor ? cid : 300 + SqlFunc.GetNumIntNoErr(r[1]);
                    string name = isVendor ? r[10] : (r[1] == "3" ? "預支款" : "其他支出");
                    if (!comInfos.ContainsKey(key))
                    {
                        comInfos.Add(key, new List<string[]>());
                        comGolds.Add(key, 0);
                        string[] m = Enumerable.Repeat("", 22).ToArray();
                        m[0] = key.ToString(); m[1] = name; m[6] = name; m[7] = ptype;
                        outlayM.Add(key, m);
                    }
                    comInfos[key].Add(new string[] { r[0], name, gold.ToString(), r[4], r[3], r[8].Trim().Length > 0 ? r[8] : "-" });
                    comGolds[key] += (isVendor && r[15] == "1") ? gold : -gold;
                    outlayM[key][3] = Math.Abs(comGolds[key]).ToString();
                    continue;
                }
                if (isVendor)
                {
                    if (!vendorPage.ContainsKey(cid))
                    {
                        page++;
                        vendorPage.Add(cid, page);
                        comInfos.Add(cid, new List<string[]>());
                        comGolds.Add(cid, 0);
                        string payee = r[11].Trim().Length > 0 ? r[11] : r[10];
                        outlayM.Add(page, new string[] { cid.ToString(), r[10], payee, "0", r[4], r[3], "1", ptype, r[12], r[13], r[14], r[11], payee, r[8], r[9], "", "", "", "", "", "", r[4] });
                    }
                    comInfos[cid].Add(new string[] { r[3], gold.ToString(), r[4], r[0], SqlFunc.GetNumIntNoErr(r[17]) > 0 ? "1" : "0", r[8] });
                    comGolds[cid] += gold;
                    outlayM[vendorPage[cid]][3] = comGolds[cid].ToString();
                }
                else
                {
                    page++;
                    string content = r[8].Trim().Length > 0 ? r[8] : r[7];
                    outlayM.Add(page, new string[] { r[0], r[3], content, gold.ToString(), r[4], r[3], r[1], ptype, "", "", "", "", content, r[8], r[9], "", "", "", "", "", "", r[4] });
                }
            }
            return sumGolds[0];
        }

        // FormViewOutlayed.ViewerAndDeductionPages.cs, FormViewOutlay.ViewerAndRemittancePages.cs
        /// <summary>
        /// The voucher pages of the outlay pack pno (the deduction pack when isDeduct); see
        /// RepOutlayPages. Returns the number of outlays.
        /// </summary>
        public static int GetPdfOutlayMains(int pno, ref Dictionary<int, string[]> outlayM, ref Dictionary<int, List<string[]>> comInfos, ref Dictionary<int, int> comGolds, ref int[] sumGolds, bool isDeduct)
        {
            return RepOutlayPages(RepOutlays(pno, isDeduct, ""), isDeduct, ref outlayM, ref comInfos, ref comGolds, ref sumGolds);
        }

        // FormViewOutlay.ViewerAndRemittancePages.cs
        /// <summary>
        /// The same pages for the advance-fund outlays (t=3) of the pack only.
        /// </summary>
        public static int GetPdfOutlayMainsSp(int pno, ref Dictionary<int, string[]> outlayM, ref Dictionary<int, List<string[]>> comInfos, ref Dictionary<int, int> comGolds, ref int[] sumGolds, bool isDeduct)
        {
            return RepOutlayPages(RepOutlays(pno, isDeduct, " and o.t=3"), isDeduct, ref outlayM, ref comInfos, ref comGolds, ref sumGolds);
        }

        // FormViewOutlayed.ViewerAndDeductionPages.cs, FormViewOutlay.ViewerAndRemittancePages.cs
        /// <summary>
        /// 匯款備註: the vendors paid by transfer in the pack, one row each: { account name (or short
        /// name), short name, the outlays' notes, total, bank, branch, account }. Returns the number of rows.
        /// </summary>
        public static int GetPdfOutlayMemo(int pno, ref List<string[]> outlayMemo, bool isDeduct)
        {
            if (outlayMemo == null) outlayMemo = new List<string[]>();
            outlayMemo.Clear();
            Dictionary<int, string[]> byVendor = new Dictionary<int, string[]>();
            List<int> order = new List<int>();
            foreach (string[] r in RepOutlays(pno, isDeduct, ""))
            {
                int cid = SqlFunc.GetNumIntNoErr(r[2]);
                string ptype = r[1] == "1" && r[16].Length > 0 ? r[16] : r[6];
                if (cid <= 0 || ptype != "2") continue;
                if (!byVendor.ContainsKey(cid))
                {
                    byVendor.Add(cid, new string[] { r[11].Trim().Length > 0 ? r[11] : r[10], r[10], "", "0", r[12], r[13], r[14] });
                    order.Add(cid);
                }
                string[] m = byVendor[cid];
                if (r[8].Trim().Length > 0) m[2] = m[2].Length > 0 ? m[2] + "、" + r[8].Trim() : r[8].Trim();
                m[3] = (SqlFunc.GetNumIntNoErr(m[3]) + SqlFunc.GetNumIntNoErr(r[5])).ToString();
            }
            foreach (int cid in order) outlayMemo.Add(byVendor[cid]);
            return outlayMemo.Count;
        }

        // FormViewOutlayOne.cs
        /// <summary>
        /// One outlay for its voucher: [0] idx, [1] item, [2] content (its note, or the vendor's
        /// account name), [3] amount, [4] date, [5] bank, [6] title (vendor or kind), [7] pay method,
        /// [8] branch, [9] account. An unknown idx gives blanks and amount 0.
        /// </summary>
        public static string[] GetPdfOutlayOne(int idx)
        {
            string[] rtn = new string[] { idx.ToString(), "", "", "0", "", "", "", "", "", "" };
            List<string[]> rows = RepRows("select o.t,o.cn,o.note,o.cn2,o.gold,o.vtime,o.ptype,ifnull(c.cns,''),ifnull(c.fullname,''),ifnull(c.bank,''),ifnull(c.breach,''),ifnull(c.accno,''),ifnull(c.ptype,'') "
                + "from outlay o left join cfgcoms c on o.cid=c.idx where o.idx=@idx", "@idx", idx);
            if (rows.Count == 0) return rtn;
            string[] r = rows[0];
            rtn[1] = r[1];
            rtn[2] = r[2].Trim().Length > 0 ? r[2] : (r[3].Trim().Length > 0 ? r[3] : r[8]);
            rtn[3] = SqlFunc.GetNumIntNoErr(r[4]).ToString();
            rtn[4] = r[5];
            rtn[5] = r[9];
            switch (r[0])
            {
                case "1": rtn[6] = r[7]; break;
                case "2": rtn[6] = "其他支出"; break;
                case "3": rtn[6] = "預支款"; break;
                default: rtn[6] = r[7].Length > 0 ? r[7] : r[1]; break;
            }
            rtn[7] = r[0] == "1" && r[12].Length > 0 ? r[12] : r[6];
            rtn[8] = r[10];
            rtn[9] = r[11];
            return rtn;
        }
        #endregion

        #region 零用金報表 (FormViewPCash)
        // FormViewPCash.cs
        /// <summary>
        /// The petty cash carried into pack pno (上期零用金結餘): the balance left after the settlement
        /// before it (pcashpack.surplus), or for the first settlement this pack's balance plus what
        /// its entries spent.
        /// </summary>
        public static int GetPCashLastSurplus(int pno)
        {
            List<string[]> prev = RepRows("select surplus from pcashpack where idx<@pno order by idx desc limit 1", "@pno", pno);
            if (prev.Count > 0) return SqlFunc.GetNumIntNoErr(prev[0][0]);
            int surplus = RepInt("select surplus from pcashpack where idx=@pno", "@pno", pno);
            return surplus + RepInt("select ifnull(sum(gold),0) from pcash where pno=@pno", "@pno", pno);
        }

        /// <summary>
        /// The entries of a petty-cash or advance-fund pack for the detail table: { item no, date
        /// (ROC), voucher, item, income, expense }. A negative amount (a refill) is income. sums: [0]
        /// expense, [1] income, [2] the balance after the pack (start + income - expense).
        /// </summary>
        private static List<string[]> RepPackLines(List<string[]> rows, string kind4, int start, ref int[] sums)
        {
            if (sums == null || sums.Length < 3) sums = new int[3];
            for (int i = 0; i < sums.Length; i++) sums[i] = 0;
            List<string[]> rtn = new List<string[]>();
            int n = 1;
            foreach (string[] r in rows)
            {
                int gold = SqlFunc.GetNumIntNoErr(r[3]);
                string inc = "", exp = "";
                if (gold < 0) { inc = SqlFunc.GetNumTag(-gold, false); sums[1] -= gold; }
                else { exp = SqlFunc.GetNumTag(gold, false); sums[0] += gold; }
                rtn.Add(new string[] { n.ToString(), SqlFunc.TimeToRocMD(r[2]), RepBillName(r[0], r[1], kind4), r[4], inc, exp });
                n++;
            }
            sums[2] = start + sums[1] - sums[0];
            return rtn;
        }

        // FormViewPCash.cs
        /// <summary>
        /// The entries of petty-cash pack pno (see RepPackLines), in date order.
        /// </summary>
        public static List<string[]> GetPdfPCashDat(int pno, int lastSurplus, ref int[] sums)
        {
            List<string[]> rows = RepRows("select t,no,vtime,gold,note from pcash where pno=@pno order by vtime,idx", "@pno", pno);
            return RepPackLines(rows, "回補零用金", lastSurplus, ref sums);
        }

        // FormViewPCash.cs
        /// <summary>
        /// The heading of petty-cash pack pno: [0] its month, [1] [2] the accounting period (stime,
        /// etime; the first and last entry dates when not stored), [3] entries, [4] spent.
        /// </summary>
        public static string[] GetPdfPCashMain(int pno)
        {
            string[] rtn = new string[] { "", "", "", "0", "0" };
            List<string[]> rows = RepRows("select ttime,stime,etime,ns,pay from pcashpack where idx=@pno", "@pno", pno);
            List<string[]> span = RepRows("select ifnull(min(vtime),''),ifnull(max(vtime),''),count(*) from pcash where pno=@pno", "@pno", pno);
            if (rows.Count > 0)
            {
                rtn[0] = rows[0][0];
                rtn[1] = rows[0][1];
                rtn[2] = rows[0][2];
                rtn[4] = rows[0][4];
            }
            if (rtn[1].Trim().Length == 0) rtn[1] = span[0][0];
            if (rtn[2].Trim().Length == 0) rtn[2] = span[0][1];
            rtn[3] = span[0][2];
            return rtn;
        }
        #endregion

        #region 預支款報表 (FormViewSubsist)
        // FormViewSubsist.cs
        /// <summary>
        /// The entries of advance-fund pack pno (see RepPackLines), in date order. The balance
        /// (sums[2]) starts from what the fund's earlier packs left (its advance is an entry, t=4).
        /// </summary>
        public static List<string[]> GetPdfSubsistDat(int pno, ref int[] sums)
        {
            List<string[]> rows = RepRows("select t,no,vtime,gold,note from subsist where pno=@pno order by vtime,idx", "@pno", pno);
            int start = -RepInt("select ifnull(sum(s.gold),0) from subsist s join subsistpack p on s.pno=p.idx where p.oidx=(select oidx from subsistpack where idx=@pno) and p.idx<@pno", "@pno", pno);
            return RepPackLines(rows, "預支款", start, ref sums);
        }

        // FormViewSubsist.cs
        /// <summary>
        /// The heading of advance-fund pack pno: [0] its month, [1] [2] the first and last entry
        /// dates, [3] the fund's name, [4] entries.
        /// </summary>
        public static string[] GetPdfSubsistMain(int pno)
        {
            string[] rtn = new string[] { "", "", "", "", "0" };
            List<string[]> rows = RepRows("select p.ttime,ifnull(m.cn,'') from subsistpack p left join subsistmain m on p.oidx=m.idx where p.idx=@pno", "@pno", pno);
            if (rows.Count > 0)
            {
                rtn[0] = rows[0][0];
                rtn[3] = rows[0][1];
            }
            List<string[]> span = RepRows("select ifnull(min(vtime),''),ifnull(max(vtime),''),count(*) from subsist where pno=@pno", "@pno", pno);
            rtn[1] = span[0][0];
            rtn[2] = span[0][1];
            rtn[4] = span[0][2];
            return rtn;
        }
        #endregion
    }
}
