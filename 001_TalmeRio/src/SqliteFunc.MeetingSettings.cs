using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{
    // SqliteFunc members for meetings and settings: 會議與設定.
    //
    // Where things are kept (sql/efast.sql):
    //  cfgsmonth  'hpay' (panel 1), 'hwash' (panel 2), 'hcoupon' (panel 3), 'hpseat' (panel 4) and
    //             'hameet' (panel 5): one row per effective month m 'yyyy-MM-01'. The newest row with
    //             m <= this month is in force; rows with m > today are pending changes.
    //  cfgs 'hameet'    the meeting discount in force (CfgMeetAcc): v1-v4, b1, b2, b3 = rounding.
    //  cfgs 'hdiscount' panel 6: v1 name, v2 amount, v3 months, b1 with seats, b2 rounding.
    //  cfgs 'meet'      the meeting being set up, v1-v9 = FormMeeting.meetSetup[0..8]
    //                   (v1/v2 on-site amount/months, v3/v4 proxy amount/months, v5 name,
    //                   v6/v7 cleaning-fee flags, v8 date 'yyyy-MM-dd', v9 months valid);
    //                   b1 = 1 from SaveStep1 until the meeting is activated or deleted.
    //  meethouse        attendance draft: 0 on site, 1 by proxy, 2 absent (FormMeeting's numbering).
    //  meetmain/meetlog an activated meeting and its discounts (meetlog.t 1 on site, 2 proxy).
    //  cfgapp           useday [9], rtitle [11], savepath [12]; basic data cmn, csub, caddr, ctel,
    //                   cfax, cmail, cnote (FormCfgBase).
    //  cfgs 'report'    b2 month-mix-same, b3 order-by-no, b4 soid+other sum, b5 ino sum, b6 komu,
    //                   b7 pay rate, b10 pdfShowSumLists, v1 months not shown, v2
    //                   pdfShowSumListsTrasns (b1 is GetLockSuper, not written here).
    //  cfgs 'pdfshow'   b1/b2 the two GetPdfCfgShowSystemVarAndHde flags.
    //  cfgs 'yearion'   v1 year income/outlay mode "0"-"2", v2 the account note.
    //  cfgs 'replace'   v1-v7 the seven replacement terms.
    //  cfgcoms          vendors (ctype 0); the vendor workbook has 12 columns: short name, contact,
    //                   phone, full name, pay method 1-3, contract start, contract end, fixed outlay
    //                   name, fixed amount, bank, branch, account.
    internal static partial class SqliteFunc
    {
        #region helpers

        /// <summary>'yyyy-MM-01' of a ROC "Y/M" (or "Y/M/D"); "" when it is not a valid ROC month.</summary>
        private static string MsMonthKey(string rocYM)
        {
            if (string.IsNullOrEmpty(rocYM)) return "";
            string[] sarr = rocYM.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (sarr.Length < 2) return "";
            int y = SqlFunc.GetNumIntNoErr(sarr[0]);
            int m = SqlFunc.GetNumIntNoErr(sarr[1]);
            if (y <= 0 || y > 1000 || m < 1 || m > 12) return "";
            return (y + 1911).ToString() + "-" + m.ToString("00") + "-01";
        }

        /// <summary>Creates the cfgs row of this type when it is missing.</summary>
        private static void MsCfgsEnsure(string cfgtype, SqliteTransaction trn = null)
        {
            SqliteCommand c = new SqliteCommand("insert into cfgs (cfgtype) select @t where not exists (select 1 from cfgs where cfgtype=@t)", conn);
            c.Transaction = trn;
            c.Parameters.AddWithValue("@t", cfgtype);
            c.ExecuteNonQuery();
            c.Dispose();
        }

        /// <summary>Runs one statement with the given @p0, @p1, ... values.</summary>
        private static int MsExec(string sql, SqliteTransaction trn, params object[] vals)
        {
            SqliteCommand c = new SqliteCommand(sql, conn);
            c.Transaction = trn;
            for (int i = 0; i < vals.Length; i++) c.Parameters.AddWithValue("@p" + i, vals[i] ?? "");
            int n = c.ExecuteNonQuery();
            c.Dispose();
            return n;
        }

        /// <summary>The first row of a query as strings (NULL gives ""), or null when there is none.</summary>
        private static string[] MsRow(string sql, params object[] vals)
        {
            SqliteCommand c = new SqliteCommand(sql, conn);
            for (int i = 0; i < vals.Length; i++) c.Parameters.AddWithValue("@p" + i, vals[i] ?? "");
            SqliteDataReader r = c.ExecuteReader();
            string[] re = null;
            if (r.Read())
            {
                re = new string[r.FieldCount];
                for (int i = 0; i < re.Length; i++) re[i] = r.IsDBNull(i) ? "" : r.GetString(i);
            }
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>
        /// Stores a fee setting that takes effect from a month. isNow uses the current month;
        /// otherwise the ROC month must be valid and not before the current month (a change dated
        /// in the past is refused with -1). A row already set for that month is replaced.
        /// </summary>
        private static int MsSaveMonthRow(string cfgtype, string rocYM, bool isNow, string[] cols, object[] vals)
        {
            string m = isNow ? SqlFunc.GetTimeYM() : MsMonthKey(rocYM);
            if (m == "" || string.CompareOrdinal(m, SqlFunc.GetTimeYM()) < 0) return -1;
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    MsExec("delete from cfgsmonth where cfgtype=@p0 and m=@p1", trn, cfgtype, m);
                    string names = "cfgtype,m,addtime", marks = "@p0,@p1,datetime('now','localtime')";
                    object[] all = new object[cols.Length + 2];
                    all[0] = cfgtype;
                    all[1] = m;
                    for (int i = 0; i < cols.Length; i++)
                    {
                        names += "," + cols[i];
                        marks += ",@p" + (i + 2);
                        all[i + 2] = vals[i];
                    }
                    MsExec("insert into cfgsmonth (" + names + ") values (" + marks + ")", trn, all);
                    trn.Commit();
                    return 1;
                }
                catch (Exception e)
                {
                    trn.Rollback();
                    ErrorFunc.LogError(e.Message, 300);
                    return -1;
                }
            }
        }

        /// <summary>
        /// The setting of this type in force now (cols of the newest row with m at or before the
        /// current month) followed by the ROC month of the latest pending change ("" when none).
        /// With pending=true the values are those of that latest pending row instead ("" when none).
        /// </summary>
        private static string[] MsMonthPanel(string cfgtype, string cols, int n, bool pending)
        {
            string[] re = new string[n + 1];
            for (int i = 0; i <= n; i++) re[i] = "";
            string[] row = pending
                ? MsRow("select " + cols + " from cfgsmonth where cfgtype=@p0 and m>date('now','localtime') order by m desc limit 1", cfgtype)
                : MsRow("select " + cols + " from cfgsmonth where cfgtype=@p0 and m<=@p1 order by m desc limit 1", cfgtype, SqlFunc.GetTimeYM());
            if (row != null) Array.Copy(row, re, n);
            string[] pm = MsRow("select date(m) from cfgsmonth where cfgtype=@p0 and m>date('now','localtime') order by m desc limit 1", cfgtype);
            if (pm != null) re[n] = SqlFunc.TimeToRocYM(pm[0]);
            return re;
        }

        /// <summary>Removes the furthest pending change of this type (the one its review panel shows).</summary>
        private static void MsDelPending(string cfgtype)
        {
            MsExec("delete from cfgsmonth where cfgtype=@p0 and m>date('now','localtime') and m=(select max(m) from cfgsmonth where cfgtype=@p0)", null, cfgtype);
        }

        #endregion

        #region FormCfgs: fee settings

        /// <summary>Management fee (panel 1): data[0..3] amounts, [4..7] 1 fixed / 0 per ping, [8] rounding, [9] 減至 option, [10] ROC month.</summary>
        public static int CfgSave1(string[] data, bool isNow)
        {
            return MsSaveMonthRow("hpay", data[10], isNow,
                new string[] { "v1", "v2", "v3", "v4", "b1", "b2", "b3", "b4", "b5", "b6" },
                new object[] { data[0], data[1], data[2], data[3],
                    SqlFunc.GetNumIntNoErr(data[4]), SqlFunc.GetNumIntNoErr(data[5]), SqlFunc.GetNumIntNoErr(data[6]), SqlFunc.GetNumIntNoErr(data[7]),
                    SqlFunc.GetNumIntNoErr(data[8]), SqlFunc.GetNumIntNoErr(data[9]) });
        }

        /// <summary>Cleaning fee of owned seats by seat type (panel 2): data[0..4], data[5] ROC month.</summary>
        public static int CfgSave2(string[] data, bool isNow)
        {
            return MsSaveMonthRow("hwash", data[5], isNow,
                new string[] { "b1", "b2", "b3", "b4", "b5" },
                new object[] { SqlFunc.GetNumDoubleNoErr(data[0]), SqlFunc.GetNumDoubleNoErr(data[1]), SqlFunc.GetNumDoubleNoErr(data[2]),
                    SqlFunc.GetNumDoubleNoErr(data[3]), SqlFunc.GetNumDoubleNoErr(data[4]) });
        }

        /// <summary>
        /// Prepayment discounts (panel 3): data[0..11] four tiers of months/amount/rate as typed,
        /// [12..15] with seats, [16..19] from next month, [20..22] spare, [23] ROC month.
        /// </summary>
        public static int CfgSave3(string[] data, bool isNow)
        {
            string[] cols = new string[23];
            object[] vals = new object[23];
            for (int i = 0; i < 12; i++) { cols[i] = "v" + (i + 1); vals[i] = data[i] ?? ""; }
            for (int i = 0; i < 10; i++) { cols[12 + i] = "b" + (i + 1); vals[12 + i] = SqlFunc.GetNumIntNoErr(data[12 + i]); }
            cols[22] = "v13";
            vals[22] = data[22] ?? "";
            return MsSaveMonthRow("hcoupon", data[23], isNow, cols, vals);
        }

        /// <summary>Public seat rents (panel 4): data[0..4] by seat type, [5..9] spare, [10] ROC month.</summary>
        public static int CfgSave4(string[] data, bool isNow)
        {
            string[] cols = new string[10];
            object[] vals = new object[10];
            for (int i = 0; i < 10; i++) { cols[i] = "v" + (i + 1); vals[i] = data[i] ?? ""; }
            return MsSaveMonthRow("hpseat", data[10], isNow, cols, vals);
        }

        /// <summary>
        /// Owners'-meeting discount (panel 5): data[0]/[1] on-site amount/months, [2]/[3] proxy,
        /// [4]/[5] with seats, [6] rounding, [7] ROC month. An empty month means this month; then
        /// the setting read by CfgMeetAcc (cfgs 'hameet') is updated at once as well.
        /// </summary>
        public static int CfgSave5(string[] data)
        {
            bool now = (data[7] ?? "") == "";
            int b1 = SqlFunc.GetNumIntNoErr(data[4]), b2 = SqlFunc.GetNumIntNoErr(data[5]), b3 = SqlFunc.GetNumIntNoErr(data[6]);
            int n = MsSaveMonthRow("hameet", data[7], now,
                new string[] { "v1", "v2", "v3", "v4", "b1", "b2", "b3" },
                new object[] { data[0] ?? "", data[1] ?? "", data[2] ?? "", data[3] ?? "", b1, b2, b3 });
            if (n > 0 && (now || MsMonthKey(data[7]) == SqlFunc.GetTimeYM()))
            {
                MsCfgsEnsure("hameet");
                MsExec("update cfgs set v1=@p0,v2=@p1,v3=@p2,v4=@p3,b1=@p4,b2=@p5,b3=@p6 where cfgtype='hameet'", null,
                    data[0] ?? "", data[1] ?? "", data[2] ?? "", data[3] ?? "", b1, b2, b3);
            }
            return n;
        }

        /// <summary>Activity discount (panel 6): data[0] name, [1] amount, [2] months, [3] with seats, [4] rounding.</summary>
        public static int CfgSave6(string[] data)
        {
            MsCfgsEnsure("hdiscount");
            return MsExec("update cfgs set v1=@p0,v2=@p1,v3=@p2,b1=@p3,b2=@p4 where cfgtype='hdiscount'", null,
                data[0] ?? "", data[1] ?? "", data[2] ?? "", SqlFunc.GetNumIntNoErr(data[3]), SqlFunc.GetNumIntNoErr(data[4]));
        }

        public static void DelCfgRe2() { MsDelPending("hwash"); }

        public static void DelCfgRe3() { MsDelPending("hcoupon"); }

        public static void DelCfgRe4() { MsDelPending("hpseat"); }

        public static void DelCfgRe5() { MsDelPending("hameet"); }

        /// <summary>Removes the activity discount of panel 6 (its name becomes empty).</summary>
        public static void DelCfgRe6()
        {
            MsExec("update cfgs set v1='',v2='',v3='',b1=0,b2=0 where cfgtype='hdiscount'", null);
        }

        /// <summary>[0..4] cleaning fee by seat type in force, [5] ROC month of the pending change.</summary>
        public static string[] GetCfgPanel2()
        {
            return MsMonthPanel("hwash", "b1,b2,b3,b4,b5", 5, false);
        }

        /// <summary>[0..11] tiers, [12..15] with seats, [16..19] from next month, [20..22] spare, [23] pending ROC month.</summary>
        public static string[] GetCfgPanel3()
        {
            return MsMonthPanel("hcoupon", "v1,v2,v3,v4,v5,v6,v7,v8,v9,v10,v11,v12,b1,b2,b3,b4,b5,b6,b7,b8,b9,b10,v13", 23, false);
        }

        /// <summary>[0..9] rents by seat type (5..9 spare), [10] pending ROC month.</summary>
        public static string[] GetCfgPanel4()
        {
            return MsMonthPanel("hpseat", "v1,v2,v3,v4,v5,v6,v7,v8,v9,v10", 10, false);
        }

        /// <summary>
        /// [0]/[1] on-site amount/months, [2]/[3] proxy, [4]/[5] with seats, [6] rounding, [7]
        /// pending ROC month. Without a month row the values are those of cfgs 'hameet'.
        /// </summary>
        public static string[] GetCfgPanel5()
        {
            string[] re = MsMonthPanel("hameet", "v1,v2,v3,v4,b1,b2,b3", 7, false);
            if (MsRow("select 1 from cfgsmonth where cfgtype='hameet' and m<=@p0", SqlFunc.GetTimeYM()) == null)
            {
                string[] cur = MsRow("select v1,v2,v3,v4,b1,b2,b3 from cfgs where cfgtype='hameet'");
                if (cur != null) Array.Copy(cur, re, 7);
            }
            return re;
        }

        /// <summary>[0] name ("" when none), [1] amount, [2] months, [3] with seats, [4] rounding.</summary>
        public static string[] GetCfgPanel6()
        {
            string[] re = MsRow("select v1,v2,v3,b1,b2 from cfgs where cfgtype='hdiscount'");
            return re ?? new string[] { "", "", "", "0", "0" };
        }

        public static string[] GetCfgPanelRe2()
        {
            return MsMonthPanel("hwash", "b1,b2,b3,b4,b5", 5, true);
        }

        public static string[] GetCfgPanelRe3()
        {
            return MsMonthPanel("hcoupon", "v1,v2,v3,v4,v5,v6,v7,v8,v9,v10,v11,v12,b1,b2,b3,b4,b5,b6,b7,b8,b9,b10,v13", 23, true);
        }

        public static string[] GetCfgPanelRe4()
        {
            return MsMonthPanel("hpseat", "v1,v2,v3,v4,v5,v6,v7,v8,v9,v10", 10, true);
        }

        public static string[] GetCfgPanelRe5()
        {
            return MsMonthPanel("hameet", "v1,v2,v3,v4,b1,b2,b3", 7, true);
        }

        #endregion

        #region FormCfgReport: report and accounting options, vendor workbook

        /// <summary>Root folder of saved PDFs (cfgapp[12]).</summary>
        public static void CfgSavePath(string path)
        {
            MsExec("update cfgapp set savepath=@p0", null, path);
        }

        /// <summary>Signature captions separated by '/' (cfgapp[11]).</summary>
        public static int SaveCfgAppRTitle(string title)
        {
            try
            {
                MsExec("update cfgapp set rtitle=@p0", null, title);
                return 1;
            }
            catch (Exception e)
            {
                ErrorFunc.LogError(e.Message, 300);
                return -1;
            }
        }

        /// <summary>
        /// The accounting and report options of FormCfgReport panel 1 in one transaction: s1 day
        /// settlement (cfgapp[9]), s2/s3 system-variable and HDE flags, s4 month mix, s7 months not
        /// shown, s8 order by number, s9 the seven replacement terms, s20 soid+other sum, s21 ino
        /// sum, s22 year income/outlay mode, s23 komu, s24 pay rate, s25/s26 sum lists.
        /// </summary>
        public static int SaveCfgAppUseDay(string s1, string s2, string s3, string s4, int s7, string s8, string[] s9, string s20, string s21, string s22, string s23, string s24, string s25, string s26)
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    MsExec("update cfgapp set useday=@p0", trn, s1);
                    MsCfgsEnsure("report", trn);
                    MsExec("update cfgs set b2=@p0,b3=@p1,b4=@p2,b5=@p3,b6=@p4,b7=@p5,b10=@p6,v1=@p7,v2=@p8 where cfgtype='report'", trn,
                        SqlFunc.GetNumIntNoErr(s4), SqlFunc.GetNumIntNoErr(s8), SqlFunc.GetNumIntNoErr(s20), SqlFunc.GetNumIntNoErr(s21),
                        SqlFunc.GetNumIntNoErr(s23), SqlFunc.GetNumIntNoErr(s24), SqlFunc.GetNumIntNoErr(s25), s7.ToString(), s26);
                    MsCfgsEnsure("pdfshow", trn);
                    MsExec("update cfgs set b1=@p0,b2=@p1 where cfgtype='pdfshow'", trn, SqlFunc.GetNumIntNoErr(s2), SqlFunc.GetNumIntNoErr(s3));
                    MsCfgsEnsure("replace", trn);
                    MsExec("update cfgs set v1=@p0,v2=@p1,v3=@p2,v4=@p3,v5=@p4,v6=@p5,v7=@p6 where cfgtype='replace'", trn,
                        s9[0], s9[1], s9[2], s9[3], s9[4], s9[5], s9[6]);
                    MsCfgsEnsure("yearion", trn);
                    MsExec("update cfgs set v1=@p0 where cfgtype='yearion'", trn, s22);
                    trn.Commit();
                    return 1;
                }
                catch (Exception e)
                {
                    trn.Rollback();
                    ErrorFunc.LogError(e.Message, 300);
                    return -1;
                }
            }
        }

        /// <summary>The account note of the year report (cfgs 'yearion' v2).</summary>
        public static void SaveReportYearIONote(string note)
        {
            MsCfgsEnsure("yearion");
            MsExec("update cfgs set v2=@p0 where cfgtype='yearion'", null, note);
        }

        /// <summary>
        /// The vendors (payables, not deleted) as the 12 workbook columns XlsComUp reads back:
        /// pay method 1-3 and contract dates in ROC "Y/M/D".
        /// </summary>
        public static List<string[]> GetXlsDataCom()
        {
            List<string[]> re = new List<string[]>();
            SqliteCommand c = new SqliteCommand("select cns,cman,tel,fullname,ptype,stime,etime,fixname,fixgold,bank,breach,accno from cfgcoms where ctype=0 and del=0 order by idx", conn);
            SqliteDataReader r = c.ExecuteReader();
            while (r.Read())
            {
                string[] row = new string[12];
                for (int i = 0; i < 12; i++) row[i] = r.IsDBNull(i) ? "" : r.GetString(i);
                row[4] = (SqlFunc.GetNumIntNoErr(row[4]) + 1).ToString();
                for (int i = 5; i <= 6; i++)
                {
                    row[i] = (row[i] == "" || row[i].StartsWith("1911")) ? "" : SqlFunc.TimeToRocYMD(row[i]);
                }
                re.Add(row);
            }
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>
        /// Replaces all vendors (payables) with the checked workbook rows in one transaction: the
        /// old ones are marked deleted (their records keep them), the rows are added. Returns the
        /// count, or -1 with nothing changed.
        /// </summary>
        public static int XlsComUpload(List<string[]> coms)
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    MsExec("update cfgcoms set del=1 where ctype=0 and del=0", trn);
                    foreach (string[] w in coms)
                    {
                        MsExec("insert into cfgcoms (ctype,cns,cman,tel,fullname,ptype,stime,etime,fixname,fixgold,bank,breach,accno,hide,del,addtime) "
                            + "values (0,@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,0,0,datetime('now','localtime'))", trn,
                            w[0], w[1], w[2], w[3], SqlFunc.GetNumIntNoErr(w[4]), w[5], w[6], w[7], SqlFunc.GetNumIntNoErr(w[8]), w[9], w[10], w[11]);
                    }
                    trn.Commit();
                    return coms.Count;
                }
                catch (Exception e)
                {
                    trn.Rollback();
                    ErrorFunc.LogError(e.Message, 711);
                    return -1;
                }
            }
        }

        /// <summary>Basic data of FormCfgBase: community name, subtitle, address, phone, fax, e-mail, note.</summary>
        public static int SaveCfgAppBase(string[] v)
        {
            return MsExec("update cfgapp set cmn=@p0,csub=@p1,caddr=@p2,ctel=@p3,cfax=@p4,cmail=@p5,cnote=@p6", null,
                v[0], v[1], v[2], v[3], v[4], v[5], v[6]);
        }

        #endregion

        #region FormMeeting: owners' meetings

        /// <summary>Clears the meeting being set up and its attendance draft. Returns 1.</summary>
        public static int DelMeet()
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    MsExec("delete from meethouse", trn);
                    MsExec("update cfgs set v1='',v2='',v3='',v4='',v5='',v6='',v7='',v8='',v9='',b1=0 where cfgtype='meet'", trn);
                    trn.Commit();
                    return 1;
                }
                catch (Exception e)
                {
                    trn.Rollback();
                    ErrorFunc.LogError(e.Message, 300);
                    return -1;
                }
            }
        }

        /// <summary>Every household id with its attendance draft state (absent, 2, when not set).</summary>
        public static Dictionary<int, int> GetMeetHouseAll()
        {
            Dictionary<int, int> re = new Dictionary<int, int>();
            SqliteCommand c = new SqliteCommand("select h.idx, ifnull(m.state,2) from housemain h left join meethouse m on m.hhni=h.idx", conn);
            SqliteDataReader r = c.ExecuteReader();
            while (r.Read()) re[r.GetInt32(0)] = r.GetInt32(1);
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>The attendance tabs: ["allDat", all households], then [area, households] (20 tabs at most).</summary>
        public static List<string[]> GetMeetHouseGroup()
        {
            List<string[]> re = new List<string[]>();
            string[] all = MsRow("select count(*) from housemain");
            re.Add(new string[] { "allDat", all == null ? "0" : all[0] });
            SqliteCommand c = new SqliteCommand("select area, count(*) from housemain where area<>'' group by area order by area limit 19", conn);
            SqliteDataReader r = c.ExecuteReader();
            while (r.Read()) re.Add(new string[] { r.GetString(0), r.GetString(1) });
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>One page (20 rows) of an area ("allDat" = all): [household id, number, name, draft state].</summary>
        public static List<string[]> GetMeetHouseList(string area, int page)
        {
            List<string[]> re = new List<string[]>();
            string sql = "select h.idx, h.hhn, case when ifnull(h.cta1,'')<>'' then h.cta1 else ifnull(h.owner,'') end, ifnull(m.state,2) "
                + "from housemain h left join meethouse m on m.hhni=h.idx";
            if (area != "allDat") sql += " where h.area=@a";
            sql += " order by h.area, NaturalSort(h.hhn) limit 20 offset @o";
            SqliteCommand c = new SqliteCommand(sql, conn);
            c.Parameters.AddWithValue("@a", area ?? "");
            c.Parameters.AddWithValue("@o", page * 20);
            SqliteDataReader r = c.ExecuteReader();
            while (r.Read())
            {
                string[] row = new string[4];
                for (int i = 0; i < 4; i++) row[i] = r.IsDBNull(i) ? "" : r.GetString(i);
                re.Add(row);
            }
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>
        /// The activated meetings, newest first: [0] id, [1] state, [2] name, [3] date, [4]
        /// households with a discount, [5]/[6] on-site/proxy counts, [7]/[8] on-site amount/months,
        /// [9]/[10] proxy amount/months, [11]/[12] cleaning-fee flags, [13] end date.
        /// </summary>
        public static List<string[]> GetMeetListLog()
        {
            List<string[]> re = new List<string[]>();
            SqliteCommand c = new SqliteCommand("select mm.idx, mm.state, mm.cn, mm.mtime, (select count(*) from meetlog l where l.ino=mm.idx), mm.n1, mm.n2, "
                + "mm.v1, mm.v2, mm.v3, mm.v4, mm.b1, mm.b2, date(mm.mtime, '+' || mm.mcount || ' months') from meetmain mm order by mm.mtime desc, mm.idx desc", conn);
            SqliteDataReader r = c.ExecuteReader();
            while (r.Read())
            {
                string[] row = new string[14];
                for (int i = 0; i < 14; i++) row[i] = r.IsDBNull(i) ? "" : r.GetString(i);
                re.Add(row);
            }
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>The meeting being set up: FormMeeting.meetSetup[0..8] (cfgs 'meet' v1-v9).</summary>
        public static string[] GetMeetSetup()
        {
            string[] re = MsRow("select v1,v2,v3,v4,v5,v6,v7,v8,v9 from cfgs where cfgtype='meet'");
            return re ?? new string[] { "", "", "", "", "", "", "", "", "" };
        }

        /// <summary>
        /// The discount list of one meeting: [0] row number, [1] area, [2] household number, [3]
        /// name, [4] meetlog id, [5] discount, [6] "已使用" once a receipt used it.
        /// </summary>
        public static List<string[]> GetMeetlogInfo(int ino)
        {
            List<string[]> re = new List<string[]>();
            SqliteCommand c = new SqliteCommand("select l.idx, ifnull(h.area,''), ifnull(h.hhn,''), case when ifnull(h.cta1,'')<>'' then h.cta1 else ifnull(h.owner,'') end, "
                + "l.t, l.gold, l.m, l.used, ifnull(mm.b1,0), ifnull(mm.b2,0) from meetlog l left join housemain h on h.idx=l.hhn "
                + "left join meetmain mm on mm.idx=l.ino where l.ino=@ino order by h.area, NaturalSort(h.hhn)", conn);
            c.Parameters.AddWithValue("@ino", ino);
            SqliteDataReader r = c.ExecuteReader();
            int n = 1;
            while (r.Read())
            {
                int t = r.GetInt32(4);
                int gold = r.GetInt32(5);
                string dis = t == 1 ? "出席 " : "委託 ";
                if (gold > 0)
                {
                    dis += "折" + gold;
                }
                else
                {
                    dis += "折扣" + r.GetString(6) + "個月";
                    if (r.GetInt32(t == 1 ? 8 : 9) == 1) dis += "含清潔費";
                }
                re.Add(new string[] { n.ToString(), r.GetString(1), r.GetString(2), r.GetString(3), r.GetString(0), dis, r.GetInt32(7) == 1 ? "已使用" : "" });
                n++;
            }
            r.Close();
            c.Dispose();
            return re;
        }

        /// <summary>
        /// Activates the meeting being set up (irreversible): a meetmain row with the counts
        /// (present, proxy, absent), and one meetlog discount for each household present or by
        /// proxy in the attendance draft. The setup and draft are then cleared, so activating
        /// again is refused. Returns the new meeting id, or -1 when no meeting is being set up.
        /// </summary>
        public static int RunMakeMeet(int v1, int v2, int v3)
        {
            string[] s = MsRow("select v1,v2,v3,v4,v5,v6,v7,v8,v9,b1 from cfgs where cfgtype='meet'");
            if (s == null || s[9] != "1") return -1;
            int g1 = SqlFunc.GetNumIntNoErr(s[0]), g2 = SqlFunc.GetNumIntNoErr(s[2]);
            // A fixed amount above zero wins over the month discount, as the lists show it.
            string m1 = g1 > 0 || s[1] == "" ? "0" : s[1].Trim();
            string m2 = g2 > 0 || s[3] == "" ? "0" : s[3].Trim();
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    MsExec("insert into meetmain (cn,mtime,v1,v2,v3,v4,b1,b2,mcount,n0,n1,n2,state,addtime) "
                        + "values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,1,datetime('now','localtime'))", trn,
                        s[4], s[7], s[0], s[1], s[2], s[3], SqlFunc.GetNumIntNoErr(s[5]), SqlFunc.GetNumIntNoErr(s[6]),
                        SqlFunc.GetNumIntNoErr(s[8]), v3, v1, v2);
                    SqliteCommand ci = new SqliteCommand("select last_insert_rowid()", conn, trn);
                    int ino = Convert.ToInt32(ci.ExecuteScalar());
                    ci.Dispose();
                    MsExec("insert into meetlog (ino,hhn,t,gold,m,note,used,icno,pnoi,addtime) "
                        + "select @p0, hhni, state+1, case state when 0 then @p1 else @p2 end, case state when 0 then @p3 else @p4 end, "
                        + "@p5 || case state when 0 then '出席' else '委託' end, 0, 0, 0, datetime('now','localtime') "
                        + "from meethouse where state in (0,1) and hhni in (select idx from housemain)", trn,
                        ino, g1, g2, m1, m2, s[4]);
                    MsExec("delete from meethouse", trn);
                    MsExec("update cfgs set v1='',v2='',v3='',v4='',v5='',v6='',v7='',v8='',v9='',b1=0 where cfgtype='meet'", trn);
                    trn.Commit();
                    return ino;
                }
                catch (Exception e)
                {
                    trn.Rollback();
                    ErrorFunc.LogError(e.Message, 300);
                    return -1;
                }
            }
        }

        /// <summary>Saves the attendance draft (household id → 0 on site, 1 proxy, 2 absent). Returns the count, or -1.</summary>
        public static int SaveMeet(Dictionary<int, int> hhnStates)
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    MsExec("delete from meethouse", trn);
                    foreach (var kv in hhnStates)
                    {
                        MsExec("insert into meethouse (hhni,state) values (@p0,@p1)", trn, kv.Key, kv.Value);
                    }
                    trn.Commit();
                    return hhnStates.Count;
                }
                catch (Exception e)
                {
                    trn.Rollback();
                    ErrorFunc.LogError(e.Message, 300);
                    return -1;
                }
            }
        }

        /// <summary>Starts setting up a meeting: its name and date ('yyyy-MM-dd').</summary>
        public static void SaveStep1(string name, string time)
        {
            MsCfgsEnsure("meet");
            MsExec("update cfgs set v5=@p0,v8=@p1,b1=1 where cfgtype='meet'", null, name, time);
        }

        /// <summary>
        /// The discount rules of the meeting being set up: on-site amount v0, months v1, cleaning
        /// flag v5; proxy amount v2, months v3, cleaning flag v6; v8 months valid.
        /// </summary>
        public static void SaveStep2(string v0, string v1, string v5, string v2, string v3, string v6, string v8)
        {
            MsCfgsEnsure("meet");
            MsExec("update cfgs set v1=@p0,v2=@p1,v6=@p2,v3=@p3,v4=@p4,v7=@p5,v9=@p6 where cfgtype='meet'", null,
                v0, v1, v5, v2, v3, v6, v8);
        }

        #endregion
    }
}
