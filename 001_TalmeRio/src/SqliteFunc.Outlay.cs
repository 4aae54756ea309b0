using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalmeRio
{
    // SqliteFunc members for outlay: 小額與支出, petty cash (pcash,
    // pcashpack) and outlays (outlay, outlaynote, outlaypack, outlayedpack).
    // An outlay is settled on two tracks: the outlay track (pack, pno, ptime -> outlaypack, FormOutLay)
    // and the deduction track (isde, dno, dtime -> outlayedpack, FormOutLayed); isDeduct picks the track.
    internal static partial class SqliteFunc
    {
        // ---- helpers -------------------------------------------------------------------------

        /// <summary>A command on conn; args are name, value pairs ("@idx", 5, ...).</summary>
        static SqliteCommand OlCmd(string sql, SqliteTransaction tr, params object[] args)
        {
            SqliteCommand c = new SqliteCommand(sql, conn);
            c.Transaction = tr;
            for (int i = 0; i + 1 < args.Length; i += 2) c.Parameters.AddWithValue((string)args[i], args[i + 1] ?? "");
            return c;
        }

        static int OlExec(string sql, SqliteTransaction tr, params object[] args)
        {
            using (SqliteCommand c = OlCmd(sql, tr, args)) return c.ExecuteNonQuery();
        }

        /// <summary>First column of the first row as an int, or def when there is none.</summary>
        static int OlInt(string sql, SqliteTransaction tr, int def, params object[] args)
        {
            using (SqliteCommand c = OlCmd(sql, tr, args))
            {
                object o = c.ExecuteScalar();
                if (o == null || o is DBNull) return def;
                return SqlFunc.GetNumIntNoErr(Convert.ToString(o));
            }
        }

        /// <summary>Every row as strings, "" for NULL.</summary>
        static List<string[]> OlRows(string sql, SqliteTransaction tr, params object[] args)
        {
            using (SqliteCommand c = OlCmd(sql, tr, args)) return ReadRows(c);
        }

        static int OlLastId(SqliteTransaction tr)
        {
            return OlInt("select last_insert_rowid()", tr, -1);
        }

        // The columns of the two tracks.
        static string OlPackTable(bool isDeduct) { return isDeduct ? "outlayedpack" : "outlaypack"; }
        static string OlPackCol(bool isDeduct) { return isDeduct ? "isde" : "pack"; }
        static string OlPnoCol(bool isDeduct) { return isDeduct ? "dno" : "pno"; }
        static string OlTimeCol(bool isDeduct) { return isDeduct ? "dtime" : "ptime"; }

        /// <summary>Sets a pack's count and total from the outlays now in it.</summary>
        static void OlRecountPack(int pno, bool isDeduct, SqliteTransaction tr)
        {
            OlExec("update " + OlPackTable(isDeduct) + " set ns=(select count(*) from outlay where " + OlPnoCol(isDeduct) + "=@p)," +
                   "gs=(select ifnull(sum(gold),0) from outlay where " + OlPnoCol(isDeduct) + "=@p) where idx=@p", tr, "@p", pno);
        }

        static void OlSaveNotes(int oidx, Dictionary<int, string[]> notes, SqliteTransaction tr)
        {
            OlExec("delete from outlaynote where oidx=@o", tr, "@o", oidx);
            foreach (KeyValuePair<int, string[]> kp in notes.OrderBy(k => k.Key))
            {
                OlExec("insert into outlaynote (oidx,n,cn,gold) values (@o,@n,@cn,@g)", tr,
                       "@o", oidx, "@n", kp.Key, "@cn", kp.Value[0], "@g", SqlFunc.GetNumIntNoErr(kp.Value[1]));
            }
        }

        // Outlay rows as the list pages read them: [0] idx [1] t [2] cid [3] cn [4] vtime [5] gold
        // [6] rgold [7] sgold [8] ptype [9] cn2 [10] note [11] oidx (main record of an instalment,
        // 0 = itself) [12] vendor short name, then three flags.
        const string OlListCols = "o.idx,o.t,o.cid,o.cn,o.vtime,o.gold,o.rgold,o.sgold,o.ptype,o.cn2,o.note,o.oidx,ifnull(c.cns,'')";

        // ---- outlays: reading ----------------------------------------------------------------

        /// <summary>
        /// One outlay: [0] idx [1] t [2] cid [3] cn [4] vtime [5] gold [6] rgold [7] sgold [8] ptype
        /// [9] cn2 [10] note [11] pack [12] oidx [13] pay (the paid tick) [14] isc [15] isde.
        /// </summary>
        public static string[] GetOutlayOne(int idx)
        {
            List<string[]> rows = OlRows("select idx,t,cid,cn,vtime,gold,rgold,sgold,ptype,cn2,note,pack,oidx,pay,isc,isde from outlay where idx=@idx", null, "@idx", idx);
            if (rows.Count > 0) return rows[0];
            string[] none = Enumerable.Repeat("", 16).ToArray();
            none[0] = idx.ToString(); none[1] = "0"; none[2] = "0";
            return none;
        }

        /// <summary>Note lines of an outlay, keyed by line number: [0] text [1] amount.</summary>
        public static Dictionary<int, string[]> GetOuylayOneNote(int idx)
        {
            Dictionary<int, string[]> rtn = new Dictionary<int, string[]>();
            foreach (string[] r in OlRows("select n,cn,gold from outlaynote where oidx=@o order by n,idx", null, "@o", idx))
            {
                rtn[SqlFunc.GetNumIntNoErr(r[0])] = new string[] { r[1], r[2] };
            }
            return rtn;
        }

        /// <summary>
        /// Unsettled outlays of a track. sqlArp "2" keeps vendor outlays (t 0, 1), "3" the others
        /// (t 2, 3); any other key keeps them all. Columns as OlListCols, then [13] settled on the
        /// other track, [14] pay, [15] isc.
        /// </summary>
        public static List<string[]> GetOuylayList(string sqlArp, bool isDeduct)
        {
            string sql = "select " + OlListCols + "," + OlPackCol(!isDeduct) + ",o.pay,o.isc from outlay o left join cfgcoms c on c.idx=o.cid " +
                         "where o." + OlPackCol(isDeduct) + "=0";
            if (sqlArp == "2") sql += " and o.t<=1";
            if (sqlArp == "3") sql += " and o.t>=2";
            return OlRows(sql + " order by o.vtime,o.idx", null);
        }

        /// <summary>Outlays of one pack: OlListCols, then [13] pay, [14] isc, [15] settled on the other track.</summary>
        public static List<string[]> GetOutlayPno(int pno, bool isDeduct)
        {
            return OlRows("select " + OlListCols + ",o.pay,o.isc," + OlPackCol(!isDeduct) + " from outlay o left join cfgcoms c on c.idx=o.cid " +
                          "where o." + OlPnoCol(isDeduct) + "=@p order by o.vtime,o.idx", null, "@p", pno);
        }

        /// <summary>
        /// Packs of a track from the first day of this month; sqlArp "0" goes back one month and
        /// "4" (or more) three. [0] idx [1] ns [2] ttime [3] 1 when an income settlement holds
        /// the pack, else 0 [4] gs [5] icno.
        /// </summary>
        public static List<string[]> GetOutlayPacks(string sqlArp, bool isDeduct)
        {
            string qdate = SqlFunc.TimeNowYM() + "-01";
            if (sqlArp == "0") qdate = SqlFunc.TimeLastYM(-1) + "-01";
            if (SqlFunc.GetNumIntNoErr(sqlArp) >= 4) qdate = SqlFunc.TimeLastYM(-3) + "-01";
            List<string[]> rows = OlRows("select idx,ns,ttime,0,gs,ifnull(icno,'') from " + OlPackTable(isDeduct) +
                                         " where ttime>=@t order by ttime,idx", null, "@t", qdate);
            foreach (string[] r in rows)
            {
                r[3] = CheckOutlayCanUnPackForIncome(SqlFunc.GetNumIntNoErr(r[0]), isDeduct) ? "1" : "0";
            }
            return rows;
        }

        /// <summary>[0] date of the newest pack of the track ("1911-01-01" when none) [1] its idx.</summary>
        public static string[] GetOutlayLastPackTime(bool isDeduct)
        {
            List<string[]> rows = OlRows("select ttime,idx from " + OlPackTable(isDeduct) + " order by ttime desc,idx desc limit 1", null);
            if (rows.Count == 0 || rows[0][0] == "") return new string[] { "1911-01-01", "0" };
            return rows[0];
        }

        /// <summary>True when the track already has a pack in the month of date.</summary>
        public static bool CheckOutlayLastPack(string date, bool isDeduct)
        {
            return OlInt("select count(*) from " + OlPackTable(isDeduct) + " where substr(ttime,1,7)=substr(@d,1,7)", null, 0, "@d", date) > 0;
        }

        /// <summary>
        /// True when an income settlement holds the pack: its icno is set, or the income month
        /// summary (incomepack tns=999) exists for the month the income reports pair it with (the
        /// month after the pack unless GlobalState.pdfmsame).
        /// </summary>
        public static bool CheckOutlayCanUnPackForIncome(int pno, bool isDeduct)
        {
            List<string[]> rows = OlRows("select ttime,ifnull(icno,'') from " + OlPackTable(isDeduct) + " where idx=@p", null, "@p", pno);
            if (rows.Count == 0) return false;
            if (rows[0][1] != "" && rows[0][1] != "0") return true;
            string ttime = rows[0][0];
            if (ttime.Length < 10) return false;
            string incomeMonth = GlobalState.pdfmsame ? ttime : SqlFunc.TimeAddMonth(ttime, 1);
            return OlInt("select count(*) from incomepack where tns=999 and substr(ttime,1,7)=substr(@t,1,7)", null, 0, "@t", incomeMonth) > 0;
        }

        /// <summary>True when an outlay of this outlay pack is already settled on the deduction track.</summary>
        public static bool CheckOutlayedCanUnPackForOutlay(int pno)
        {
            return OlInt("select count(*) from outlay where pno=@p and isde=1", null, 0, "@p", pno) > 0;
        }

        /// <summary>
        /// One page of 15 payable vendors for the picker: [i,0] idx [i,1] short name [i,2] pay
        /// type; unused slots are "".
        /// </summary>
        public static string[,] GetComOutLayPerPage(int page)
        {
            string[,] rtn = new string[15, 3];
            for (int i = 0; i < 15; i++) { rtn[i, 0] = ""; rtn[i, 1] = ""; rtn[i, 2] = ""; }
            List<string[]> rows = OlRows("select idx,cns,ptype from cfgcoms where ctype=0 and hide=0 and del=0 order by idx limit 15 offset @o", null, "@o", Math.Max(page, 0) * 15);
            for (int i = 0; i < rows.Count; i++)
            {
                rtn[i, 0] = rows[i][0]; rtn[i, 1] = rows[i][1]; rtn[i, 2] = rows[i][2];
            }
            return rtn;
        }

        // ---- outlays: writing ----------------------------------------------------------------

        /// <summary>
        /// Saves an outlay without note lines (types 0, 2, 3). arps: [0] t [1] cid [2] cn [3] vtime
        /// [4] gold [5] rgold [6] sgold [7] ptype [8] cn2 [9] note [10] target [11] isc [12] the
        /// paid tick (FormOutLay only). idx &lt; 0 inserts; a new record joins settled pack idxPack
        /// when that is above 0. mode is 1 for type 0 and 0 otherwise; the type is in arps[0].
        /// Returns the record's idx, or -1.
        /// </summary>
        public static int SaveOutLay1(string[] arps, int idx, int idxPack, int mode)
        {
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    int id = OlWrite(arps, idx, SqlFunc.GetNumIntNoErr(arps[4]), 0, SqlFunc.GetNumIntNoErr(arps[6]), arps[3], arps[9], 0, tr);
                    if (id < 0) { tr.Rollback(); return -1; }
                    if (idx < 0 && idxPack > 0) OlJoinPack(id, idxPack, tr);
                    tr.Commit();
                    return id;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SaveOutLay1:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Saves a vendor outlay with its note lines (type 1). arps as SaveOutLay1; arps[5] is the
        /// instalment amount. With an instalment below the total, the total is split into records
        /// of that amount a month apart (the last takes the rest), each noted "分期 i/n" and
        /// pointing at the first through oidx; the note lines stay on the first. Editing a record
        /// that is already split changes only its texts and note lines. Returns the main idx, or -1.
        /// </summary>
        public static int SaveOutLay2(string[] arps, Dictionary<int, string[]> notes, int idx, int idxPack)
        {
            int total = SqlFunc.GetNumIntNoErr(arps[6]);
            int rpay = SqlFunc.GetNumIntNoErr(arps[5]);
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    int oldRpay = idx >= 0 ? OlInt("select rgold from outlay where idx=@i", tr, -1, "@i", idx) : 0;
                    if (oldRpay < 0) { tr.Rollback(); return -1; }
                    int id;
                    if (oldRpay > 0)
                    {
                        // Already split: texts of the whole group, and the note lines.
                        OlExec("update outlay set cid=@cid,cn=@cn,ptype=@pt,cn2=@cn2,target=@tg,isc=@isc where idx=@i or oidx=@i", tr,
                               "@cid", SqlFunc.GetNumIntNoErr(arps[1]), "@cn", arps[2], "@pt", SqlFunc.GetNumIntNoErr(arps[7]),
                               "@cn2", arps[8], "@tg", SqlFunc.GetNumIntNoErr(arps[10]), "@isc", SqlFunc.GetNumIntNoErr(arps[11]), "@i", idx);
                        if (arps.Length > 12) OlExec("update outlay set pay=@pay where idx=@i", tr, "@pay", SqlFunc.GetNumIntNoErr(arps[12]), "@i", idx);
                        id = idx;
                    }
                    else if (rpay > 0 && rpay < total)
                    {
                        int n = (total + rpay - 1) / rpay;
                        id = OlWrite(arps, idx, rpay, rpay, total, arps[3], "分期 1/" + n, 0, tr);
                        for (int i = 1; i < n; i++)
                        {
                            int g = i < n - 1 ? rpay : total - rpay * (n - 1);
                            OlWrite(arps, -1, g, rpay, total, SqlFunc.TimeAddMonth(arps[3], i), "分期 " + (i + 1) + "/" + n, id, tr);
                        }
                    }
                    else
                    {
                        id = OlWrite(arps, idx, total, 0, total, arps[3], arps[9], 0, tr);
                    }
                    if (id < 0) { tr.Rollback(); return -1; }
                    OlSaveNotes(id, notes, tr);
                    if (idx < 0 && idxPack > 0) OlJoinPack(id, idxPack, tr);
                    tr.Commit();
                    return id;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SaveOutLay2:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>Inserts (idx &lt; 0) or updates one outlay row; returns its idx, or -1 when idx is not found.</summary>
        static int OlWrite(string[] arps, int idx, int gold, int rgold, int sgold, string vtime, string note, int oidx, SqliteTransaction tr)
        {
            object[] args = {
                "@t", SqlFunc.GetNumIntNoErr(arps[0]), "@cid", SqlFunc.GetNumIntNoErr(arps[1]), "@cn", arps[2], "@vt", vtime,
                "@g", gold, "@rg", rgold, "@sg", sgold, "@pt", SqlFunc.GetNumIntNoErr(arps[7]), "@cn2", arps[8], "@note", note,
                "@tg", SqlFunc.GetNumIntNoErr(arps[10]), "@isc", SqlFunc.GetNumIntNoErr(arps[11]), "@o", oidx,
                "@pay", arps.Length > 12 ? SqlFunc.GetNumIntNoErr(arps[12]) : 0, "@i", idx };
            if (idx < 0)
            {
                OlExec("insert into outlay (t,cid,cn,vtime,gold,rgold,sgold,ptype,cn2,note,target,isc,oidx,pay,addtime) " +
                       "values (@t,@cid,@cn,@vt,@g,@rg,@sg,@pt,@cn2,@note,@tg,@isc,@o,@pay,datetime('now','localtime'))", tr, args);
                return OlLastId(tr);
            }
            string sql = "update outlay set t=@t,cid=@cid,cn=@cn,vtime=@vt,gold=@g,rgold=@rg,sgold=@sg,ptype=@pt,cn2=@cn2,note=@note,target=@tg,isc=@isc";
            if (arps.Length > 12) sql += ",pay=@pay";
            if (OlExec(sql + " where idx=@i", tr, args) == 0) return -1;
            // A settled record keeps its pack's total right.
            int pno = OlInt("select pno from outlay where idx=@i", tr, 0, "@i", idx);
            if (pno > 0) OlRecountPack(pno, false, tr);
            int dno = OlInt("select dno from outlay where idx=@i", tr, 0, "@i", idx);
            if (dno > 0) OlRecountPack(dno, true, tr);
            return idx;
        }

        /// <summary>Puts a new outlay into settled pack pno (補增支出) with the pack's date.</summary>
        static void OlJoinPack(int id, int pno, SqliteTransaction tr)
        {
            OlExec("update outlay set pack=1,pno=@p,ptime=(select ttime from outlaypack where idx=@p) where idx=@i", tr, "@p", pno, "@i", id);
            OlRecountPack(pno, false, tr);
        }

        /// <summary>
        /// Deletes one outlay. Its note lines go too unless an instalment of it still points at
        /// them; a pack it was in is recounted. Returns 1, or -1 when it is not found.
        /// </summary>
        public static int DelOutlay(int idx)
        {
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    int pno = OlInt("select pno from outlay where idx=@i", tr, 0, "@i", idx);
                    int dno = OlInt("select dno from outlay where idx=@i", tr, 0, "@i", idx);
                    if (OlExec("delete from outlay where idx=@i", tr, "@i", idx) == 0) { tr.Rollback(); return -1; }
                    OlExec("delete from outlaynote where oidx=@i and not exists (select 1 from outlay where oidx=@i)", tr, "@i", idx);
                    if (pno > 0) OlRecountPack(pno, false, tr);
                    if (dno > 0) OlRecountPack(dno, true, tr);
                    tr.Commit();
                    return 1;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("DelOutlay:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Creates this month's fixed contract outlays: one vendor outlay (with one note line) for
        /// each live payable vendor with a fixed amount whose contract covers the month, unless
        /// the vendor already has that item in the month. ym is "yyyy-MM-dd". Returns the number
        /// made (msg says it), or -1.
        /// </summary>
        public static int AutoMakeComOutLays(string rocYM, out string msg)
        {
            msg = "";
            string ym = rocYM.Length >= 7 ? rocYM.Substring(0, 7) : rocYM;
            string vtime = ym + "-01";
            List<string[]> coms = OlRows("select idx,cns,fixname,fixgold,ptype,stime,etime from cfgcoms where ctype=0 and hide=0 and del=0 and fixgold>0 " +
                                         "and (ifnull(stime,'')='' or substr(stime,1,7)<=@m) and (ifnull(etime,'')='' or substr(etime,1,7)>=@m) order by idx", null, "@m", ym);
            int made = 0;
            List<string> names = new List<string>();
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    foreach (string[] c in coms)
                    {
                        string item = c[2].Trim().Length > 0 ? c[2] : c[1];
                        if (OlInt("select count(*) from outlay where cid=@c and cn=@cn and substr(vtime,1,7)=@m", tr, 0, "@c", SqlFunc.GetNumIntNoErr(c[0]), "@cn", item, "@m", ym) > 0) continue;
                        string[] arps = { "1", c[0], item, vtime, c[3], "0", c[3], c[4], "", "", "10", "0" };
                        int id = OlWrite(arps, -1, SqlFunc.GetNumIntNoErr(c[3]), 0, SqlFunc.GetNumIntNoErr(c[3]), vtime, "", 0, tr);
                        OlSaveNotes(id, new Dictionary<int, string[]> { { 1, new string[] { item, c[3] } } }, tr);
                        names.Add(c[1]);
                        made++;
                    }
                    tr.Commit();
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("AutoMakeComOutLays:" + er.Message, 900);
                    return -1;
                }
            }
            msg = SqlFunc.TimeToRocYM(vtime) + " 建立合約支出 " + made + " 筆";
            if (made > 0) msg += "\r\n" + string.Join("、", names);
            return made;
        }

        /// <summary>
        /// Settles the rows numbered 1..toIdx of the list last shown (settleInfos: row number ->
        /// outlay idx) into a new pack of the track dated the month in date (ROC "yyy/m").
        /// Returns the pack's idx, or -1.
        /// </summary>
        public static int SaveOutlayPack(string date, Dictionary<int, int> settleInfos, int toIdx, bool isDeduct)
        {
            List<int> ids = settleInfos.Where(kp => kp.Key <= toIdx).OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
            if (ids.Count == 0) return -1;
            string ttime = SqlFunc.RocToTimeBe(date);
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    OlExec("insert into " + OlPackTable(isDeduct) + " (ns,gs,ttime,icno) values (0,0,@t,'')", tr, "@t", ttime);
                    int pno = OlLastId(tr);
                    foreach (int id in ids)
                    {
                        OlExec("update outlay set " + OlPackCol(isDeduct) + "=1," + OlPnoCol(isDeduct) + "=@p," + OlTimeCol(isDeduct) + "=@t where idx=@i and " + OlPackCol(isDeduct) + "=0",
                               tr, "@p", pno, "@t", ttime, "@i", id);
                    }
                    OlRecountPack(pno, isDeduct, tr);
                    tr.Commit();
                    return pno;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SaveOutlayPack:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>Cancels a settlement: its outlays become unsettled on that track and the pack goes. Returns 1, or -1.</summary>
        public static int DelOutlayPack(int pno, bool isDeduct)
        {
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    OlExec("update outlay set " + OlPackCol(isDeduct) + "=0," + OlPnoCol(isDeduct) + "=0," + OlTimeCol(isDeduct) + "='' where " + OlPnoCol(isDeduct) + "=@p", tr, "@p", pno);
                    int n = OlExec("delete from " + OlPackTable(isDeduct) + " where idx=@p", tr, "@p", pno);
                    if (n == 0) { tr.Rollback(); return -1; }
                    tr.Commit();
                    return 1;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("DelOutlayPack:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>Postpones one settled outlay (延期): it leaves its pack on that track, which is recounted. Returns 1, or -1.</summary>
        public static int SetOutlayPackKick(int idx, bool isDeduct)
        {
            int pno = OlInt("select " + OlPnoCol(isDeduct) + " from outlay where idx=@i", null, 0, "@i", idx);
            if (pno <= 0) return -1;
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    OlExec("update outlay set " + OlPackCol(isDeduct) + "=0," + OlPnoCol(isDeduct) + "=0," + OlTimeCol(isDeduct) + "='' where idx=@i", tr, "@i", idx);
                    OlRecountPack(pno, isDeduct, tr);
                    tr.Commit();
                    return 1;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SetOutlayPackKick:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>Marks an outlay paid (1) or unpaid (0). Returns 1, or -1 when it is not found.</summary>
        public static int SetOutlayPay(int idx, int pay)
        {
            return OlExec("update outlay set pay=@pay where idx=@i", null, "@pay", pay, "@i", idx) > 0 ? 1 : -1;
        }

        /// <summary>
        /// Pays an advance outlay (type 3): opens its advance fund (預支款帳簿) named after the
        /// outlay with the amount paid, through SubsitsCreate, then marks the outlay paid.
        /// Returns the fund's idx, or -1.
        /// </summary>
        public static int SetOutlayPayForSubsits(int idx, int subsistIdx)
        {
            string[] one = GetOutlayOne(idx);
            if (one[1] == "") return -1;
            int fund = SubsitsCreate(one[3], subsistIdx);
            if (fund < 0) return -1;
            if (SetOutlayPay(idx, 1) < 0) return -1;
            return fund;
        }

        // ---- petty cash ----------------------------------------------------------------------

        /// <summary>[0] the petty-cash quota (cfgs pcquota) [1] the balance left at the last settlement (0 before any).</summary>
        public static string[] GetPCash()
        {
            List<string[]> q = OlRows("select ifnull(v1,'0') from cfgs where cfgtype='pcquota' order by idx limit 1", null);
            string quota = q.Count > 0 && q[0][0] != "" ? q[0][0] : "0";
            return new string[] { quota, OlInt("select surplus from pcashpack order by idx desc limit 1", null, 0).ToString() };
        }

        const string PCashCols = "idx,t,no,vtime,gold,note";

        /// <summary>Unsettled entries, oldest first: [0] idx [1] t [2] no [3] vtime [4] gold [5] note.</summary>
        public static List<string[]> GetPCashList()
        {
            return OlRows("select " + PCashCols + " from pcash where pack=0 order by vtime,idx", null);
        }

        /// <summary>One entry, as GetPCashList.</summary>
        public static string[] GetPCashOne(int idx)
        {
            List<string[]> rows = OlRows("select " + PCashCols + " from pcash where idx=@i", null, "@i", idx);
            return rows.Count > 0 ? rows[0] : new string[] { idx.ToString(), "", "", "", "", "" };
        }

        /// <summary>Entries of one settlement, as GetPCashList.</summary>
        public static List<string[]> GetPCashePno(int pno)
        {
            return OlRows("select " + PCashCols + " from pcash where pno=@p order by vtime,idx", null, "@p", pno);
        }

        /// <summary>Saves a new entry: arps [0] t [1] no [2] vtime [3] gold (refills negative) [4] note. Returns its idx, or -1.</summary>
        public static int SavePCash(string[] arps)
        {
            try
            {
                OlExec("insert into pcash (t,no,vtime,gold,note,addtime) values (@t,@no,@vt,@g,@note,datetime('now','localtime'))", null,
                       "@t", SqlFunc.GetNumIntNoErr(arps[0]), "@no", arps[1], "@vt", arps[2], "@g", SqlFunc.GetNumIntNoErr(arps[3]), "@note", arps[4]);
                return OlLastId(null);
            }
            catch (Exception er)
            {
                ErrorFunc.LogError("SavePCash:" + er.Message, 900);
                return -1;
            }
        }

        /// <summary>Deletes an unsettled entry. Returns 1, or -1 (not found, or settled).</summary>
        public static int DelPCash(int idx)
        {
            return OlExec("delete from pcash where idx=@i and pack=0", null, "@i", idx) > 0 ? 1 : -1;
        }

        /// <summary>
        /// Settles the entries numbered 1..toIdx of the list last shown (settleInfos: row number ->
        /// pcash idx) into a new pack dated the month in date (ROC "yyy/m"). sums: [0] balance after
        /// the last entry settled [1] amount spent [2] last settled balance [3] opening balance.
        /// The pack keeps the count, the amount spent (gs), the balance (surplus), the quota, the
        /// amount to ask for (pay = quota - balance, not below 0) and the first and last entry
        /// dates. Returns the pack's idx, or -1.
        /// </summary>
        public static int SavePCashPack(string date, Dictionary<int, int> settleInfos, int toIdx, int[] sums)
        {
            List<int> ids = settleInfos.Where(kp => kp.Key <= toIdx).OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
            if (ids.Count == 0) return -1;
            string ttime = SqlFunc.RocToTimeBe(date);
            int quota = SqlFunc.GetNumIntNoErr(GetPCash()[0]);
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    OlExec("insert into pcashpack (ttime,pay,ns,gs,surplus,quota,icno) values (@t,@pay,0,@gs,@sur,@q,'')", tr,
                           "@t", ttime, "@pay", Math.Max(quota - sums[0], 0), "@gs", sums[1], "@sur", sums[0], "@q", quota);
                    int pno = OlLastId(tr);
                    foreach (int id in ids)
                    {
                        OlExec("update pcash set pack=1,pno=@p where idx=@i and pack=0", tr, "@p", pno, "@i", id);
                    }
                    OlExec("update pcashpack set ns=(select count(*) from pcash where pno=@p),stime=(select ifnull(min(vtime),'') from pcash where pno=@p)," +
                           "etime=(select ifnull(max(vtime),'') from pcash where pno=@p) where idx=@p", tr, "@p", pno);
                    tr.Commit();
                    return pno;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SavePCashPack:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>Cancels a petty-cash settlement: its entries become unsettled and the pack goes. Returns 1, or -1.</summary>
        public static int DelPCashPack(int pno)
        {
            using (SqliteTransaction tr = conn.BeginTransaction())
            {
                try
                {
                    OlExec("update pcash set pack=0,pno=0 where pno=@p", tr, "@p", pno);
                    if (OlExec("delete from pcashpack where idx=@p", tr, "@p", pno) == 0) { tr.Rollback(); return -1; }
                    tr.Commit();
                    return 1;
                }
                catch (Exception er)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("DelPCashPack:" + er.Message, 900);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Settlements from the first day of this month (sqlArp "0": of last month), and always the
        /// newest, oldest first: [0] idx [1] ns [2] gs [3] surplus [4] quota [5] pay [6] opening
        /// balance (the previous pack's surplus) [7] ttime [8] stime [9] etime.
        /// </summary>
        public static List<string[]> GetPCashPacks(string sqlArp)
        {
            string qdate = SqlFunc.TimeNowYM() + "-01";
            if (sqlArp == "0") qdate = SqlFunc.TimeLastYM(-1) + "-01";
            return OlRows("select a.idx,a.ns,a.gs,a.surplus,a.quota,a.pay," +
                          "ifnull((select b.surplus from pcashpack b where b.idx<a.idx order by b.idx desc limit 1),0),a.ttime,a.stime,a.etime " +
                          "from pcashpack a where a.ttime>=@t or a.idx=(select max(idx) from pcashpack) order by a.idx", null, "@t", qdate);
        }

        /// <summary>[0] date of the newest settlement ("1911-01-01" when none) [1] its balance [2] its idx ("0" when none).</summary>
        public static string[] GetPCashLastPackTime()
        {
            List<string[]> rows = OlRows("select ttime,surplus,idx from pcashpack order by idx desc limit 1", null);
            if (rows.Count == 0 || rows[0][0] == "") return new string[] { "1911-01-01", "0", "0" };
            return rows[0];
        }

        /// <summary>True when a petty-cash settlement already exists in the month of date.</summary>
        public static bool CheckPCashLastPack(string date)
        {
            return OlInt("select count(*) from pcashpack where substr(ttime,1,7)=substr(@d,1,7)", null, 0, "@d", date) > 0;
        }
    }
}
