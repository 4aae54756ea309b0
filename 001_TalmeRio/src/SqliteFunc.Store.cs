using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members for the convenience-store collection: 超商代收.
    // Settings live in cfgs rows by cfgtype: 'sm3' (bank income statement: v1 sheet, v2-v8 cells,
    // v9-v11 hand fees, b1 flag), 'sm4' (store payment list: v1 sheet, v2-v8 cells), 'sm5' (slip
    // output cells v1-v20, b1 = one workbook), 'sm52' (public rows of the slip: b1 row number, v1
    // cell, v2-v3 text), 'sm6' (v1 link, v2 note), 'sm711' (v1 bank), 'smlen' (v1 number length).
    // cfgapp.cfgsm1-4 flag setup steps one to four as done.
    internal static partial class SqliteFunc
    {
        // Reads v1..v<n> of the cfgs row of this type ("" for a missing row or NULL) and b1 into
        // the slot after them.
        private static string[] SmCfgRead(string cfgtype, int n)
        {
            string[] ret = new string[n + 1];
            for (int i = 0; i < ret.Length; i++) ret[i] = "";
            string cols = "b1";
            for (int i = 1; i <= n; i++) cols += ",v" + i;
            SqliteCommand cmd = new SqliteCommand("select " + cols + " from cfgs where cfgtype=@t order by idx limit 1", conn);
            cmd.Parameters.AddWithValue("@t", cfgtype);
            SqliteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                for (int i = 1; i <= n; i++) if (!dr.IsDBNull(i)) ret[i - 1] = dr.GetString(i);
                if (!dr.IsDBNull(0)) ret[n] = dr.GetInt32(0).ToString();
            }
            dr.Close();
            cmd.Dispose();
            return ret;
        }

        // Writes vals to v1..v<n> (and b1 when given) of the cfgs row of this type, adding the row
        // when it is missing, and sets the cfgapp step flag when given. 1 done, -1 failed.
        private static int SmCfgSave(string cfgtype, string[] vals, int? b1, string stepFlag)
        {
            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand cnt = new SqliteCommand("select count(*) from cfgs where cfgtype=@t", conn);
                    cnt.Transaction = tr;
                    cnt.Parameters.AddWithValue("@t", cfgtype);
                    if (Convert.ToInt32(cnt.ExecuteScalar()) == 0)
                    {
                        SqliteCommand ins = new SqliteCommand("insert into cfgs (cfgtype) values(@t)", conn);
                        ins.Transaction = tr;
                        ins.Parameters.AddWithValue("@t", cfgtype);
                        ins.ExecuteNonQuery();
                    }
                    string sets = "";
                    SqliteCommand cmd = new SqliteCommand("", conn);
                    cmd.Transaction = tr;
                    for (int i = 0; i < vals.Length; i++)
                    {
                        sets += (sets.Length > 0 ? "," : "") + "v" + (i + 1) + "=@v" + (i + 1);
                        cmd.Parameters.AddWithValue("@v" + (i + 1), vals[i] ?? "");
                    }
                    if (b1.HasValue)
                    {
                        sets += ",b1=@b1";
                        cmd.Parameters.AddWithValue("@b1", b1.Value);
                    }
                    cmd.CommandText = "update cfgs set " + sets + " where cfgtype=@t";
                    cmd.Parameters.AddWithValue("@t", cfgtype);
                    cmd.ExecuteNonQuery();
                    if (stepFlag != null)
                    {
                        SqliteCommand st = new SqliteCommand("update cfgapp set " + stepFlag + "=1", conn);
                        st.Transaction = tr;
                        st.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SmCfgSave(" + cfgtype + "):" + ex.Message, 900);
                    return -1;
                }
            }
            return 1;
        }

        // SqliteFunc.StoreBankStatement.cs, SqliteFunc.StoreSinglePayments.cs, SqliteFunc.StorePayList.cs, SqliteFunc.StoreBills.cs
        // Snapshot of the store settings in force, kept with every batch in superlog.cfgs.
        public static string GetCfgString()
        {
            return "sm3=" + string.Join("|", GetSM3()) + ";sm4=" + string.Join("|", GetSM4())
                + ";smlen=" + GetSMHouseIDLen() + ";hfd=" + (SMHandFeeToDebt() ? "1" : "0");
        }

        // Form711Keyin.cs
        public static bool CheckHhni(int hhni)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from housemain where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", hhni);
            bool ok = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            cmd.Dispose();
            return ok;
        }

        // Form711.WorkbooksAndStepPage.cs
        // housemain.idx of the household tag, -1 when there is none.
        public static int CheckHhnAndGetIdx(string hhn)
        {
            SqliteCommand cmd = new SqliteCommand("select idx from housemain where upper(hhn)=@hhn limit 1", conn);
            cmd.Parameters.AddWithValue("@hhn", (hhn ?? "").Trim().ToUpper());
            object o = cmd.ExecuteScalar();
            cmd.Dispose();
            return o == null ? -1 : Convert.ToInt32(o);
        }

        // Form711Func.cs
        // housemain.idx of the household whose store member number (sm1-sm4) is no, leading zeros
        // ignored; -1 when no household has it.
        public static int GetSMHhniByNo(string no)
        {
            string n = (no ?? "").Trim().TrimStart('0');
            if (n.Length == 0) return -1;
            SqliteCommand cmd = new SqliteCommand("select idx from housemain where ltrim(sm1,'0')=@n or ltrim(sm2,'0')=@n or ltrim(sm3,'0')=@n or ltrim(sm4,'0')=@n order by idx limit 1", conn);
            cmd.Parameters.AddWithValue("@n", n);
            object o = cmd.ExecuteScalar();
            cmd.Dispose();
            return o == null ? -1 : Convert.ToInt32(o);
        }

        // Form711.SettingsLoadSave.cs
        // One entry per area: [0] area name, [1] households, [2] running number of its first row.
        public static List<string[]> GetSM1Group()
        {
            List<string[]> list = new List<string[]>();
            SqliteCommand cmd = new SqliteCommand("select ifnull(area,''),count(*) from housemain group by ifnull(area,'') order by ifnull(area,'') limit 20", conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            int no = 1;
            while (dr.Read())
            {
                int c = dr.GetInt32(1);
                list.Add(new string[] { dr.GetString(0), c.ToString(), no.ToString() });
                no += c;
            }
            dr.Close();
            cmd.Dispose();
            return list;
        }

        // Form711.SettingsLoadSave.cs
        // Page (20 rows) of an area: [0] idx, [1] area, [2] hhn, [3] owner (or contact), [4..7] sm1-sm4.
        public static List<string[]> GetSM1Hhns(string area, int page)
        {
            List<string[]> list = new List<string[]>();
            SqliteCommand cmd = new SqliteCommand("select idx,area,hhn,owner,cta1,sm1,sm2,sm3,sm4 from housemain where ifnull(area,'')=@area order by NaturalSort(hhn) limit 20 offset @off", conn);
            cmd.Parameters.AddWithValue("@area", area ?? "");
            cmd.Parameters.AddWithValue("@off", page * 20);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] r = new string[9];
                for (int i = 0; i < 9; i++) r[i] = dr.IsDBNull(i) ? "" : dr.GetString(i);
                if (r[3].Length == 0) r[3] = r[4];
                list.Add(new string[] { r[0], r[1], r[2], r[3], r[5], r[6], r[7], r[8] });
            }
            dr.Close();
            cmd.Dispose();
            return list;
        }

        // Form711.SettingsLoadSave.cs
        // [0] sheet, [1..7] cells (pay date, credit date, pay way, payer no, bill no, due, paid),
        // [8..10] hand fees (store, credit card, ACH), [11] flag "1"/"0".
        public static string[] GetSM3()
        {
            return SmCfgRead("sm3", 11);
        }

        // Form711.SettingsLoadSave.cs
        // [0] sheet, [1..6] cells (pay date, pay way, payer no, bill no, due, paid), [7] hand fee.
        public static string[] GetSM4()
        {
            string[] r = SmCfgRead("sm4", 8);
            Array.Resize(ref r, 8);
            return r;
        }

        // Form711.SettingsLoadSave.cs
        // The slip cells as Save5 shows them: stored v1..v14 and v16..v20 (v15 holds the
        // one-workbook flag, read by GetSM5XLS).
        public static string[] GetSM5()
        {
            string[] v = SmCfgRead("sm5", 20);
            string[] r = new string[19];
            for (int i = 0; i < 14; i++) r[i] = v[i];
            for (int i = 15; i < 20; i++) r[i - 1] = v[i];
            return r;
        }

        // Form711.SettingsLoadSave.cs
        // The public rows of the slip in order: row number => [cell, text, text].
        public static Dictionary<int, string[]> GetSM52()
        {
            Dictionary<int, string[]> rows = new Dictionary<int, string[]>();
            SqliteCommand cmd = new SqliteCommand("select b1,v1,v2,v3 from cfgs where cfgtype='sm52' order by b1", conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                int n = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
                if (rows.ContainsKey(n)) continue;
                string[] r = new string[3];
                for (int i = 0; i < 3; i++) r[i] = dr.IsDBNull(1 + i) ? "" : dr.GetString(1 + i);
                rows.Add(n, r);
            }
            dr.Close();
            cmd.Dispose();
            return rows;
        }

        // Form711.SettingsLoadSave.cs
        public static bool GetSM5XLS()
        {
            return SmCfgRead("sm5", 0)[0] != "0";
        }

        // Form711.cs, Form711.WorkbooksAndStepPage.cs, Form711Web.cs, Form711.SettingsLoadSave.cs
        // [0] payment-site link, [1] backup note.
        public static string[] GetSM6()
        {
            string[] r = SmCfgRead("sm6", 2);
            Array.Resize(ref r, 2);
            return r;
        }

        // Form711.cs, Form711.WorkbooksAndStepPage.cs
        // [0] "1" 合作金庫, "2" 智生活.
        public static string[] GetSM711()
        {
            string[] r = SmCfgRead("sm711", 1);
            Array.Resize(ref r, 1);
            return r;
        }

        // Form711.SettingsLoadSave.cs
        // Member numbers (1) and (2) already given to households of the other areas.
        public static List<int> GetSMCheckHhnIDs(string area)
        {
            List<int> ids = new List<int>();
            SqliteCommand cmd = new SqliteCommand("select sm1,sm2 from housemain where ifnull(area,'')<>@area", conn);
            cmd.Parameters.AddWithValue("@area", area ?? "");
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                for (int i = 0; i < 2; i++)
                {
                    int n = dr.IsDBNull(i) ? 0 : SqlFunc.GetNumIntNoErr(dr.GetString(i));
                    if (n > 0) ids.Add(n);
                }
            }
            dr.Close();
            cmd.Dispose();
            return ids;
        }

        // Form711.cs
        public static int GetSMHouseIDLen()
        {
            int n = SqlFunc.GetNumIntNoErr(SmCfgRead("smlen", 1)[0]);
            return n > 0 ? n : 3;
        }

        // Form711.WorkbooksAndStepPage.cs
        public static int GetSMPayListPayedCount(int pno)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from supermain where pno=@pno and pay=1", conn);
            cmd.Parameters.AddWithValue("@pno", pno);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n;
        }

        // Rows of an upload still waiting for review: [0] supererr.idx, [1] text, [2] supermain.idx,
        // [3] household idx (a refund button is offered when it is above 0).
        private static List<string[]> GetSMReview(int pno, int t)
        {
            List<string[]> list = new List<string[]>();
            SqliteCommand cmd = new SqliteCommand("select idx,hhn,ers,msg,xls,smi,hhni from supererr where pno=@pno and t=@t and bn=1 and fix=0 order by idx", conn);
            cmd.Parameters.AddWithValue("@pno", pno);
            cmd.Parameters.AddWithValue("@t", t);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] r = new string[7];
                for (int i = 0; i < 7; i++) r[i] = dr.IsDBNull(i) ? "" : dr.GetString(i);
                string tx = (r[1].Length > 0 ? "[" + r[1] + "] " : "") + r[2] + " " + r[3];
                if (r[4].Length > 0) tx += " " + r[4];
                list.Add(new string[] { r[0], tx, r[5], r[6] });
            }
            dr.Close();
            cmd.Dispose();
            return list;
        }

        // Form711Review.cs
        public static List<string[]> GetSMPayListReview(int pno)
        {
            return GetSMReview(pno, 1);
        }

        // Form711.WorkbooksAndStepPage.cs
        // Bill batches, newest first (the last five unless all): [0] made at, [1] bills, [2] the
        // single household asked for, [3] bill months, [4] note, [5] superlog.idx.
        public static List<string[]> GetSMPayMakeLog(bool all)
        {
            List<string[]> list = new List<string[]>();
            string sql = "select logtime,(select count(*) from supermain s where s.pno=l.idx),a1,gtime1,nt,idx from superlog l where t=3 order by idx desc";
            if (!all) sql += " limit 5";
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] r = new string[6];
                for (int i = 0; i < 6; i++) r[i] = dr.IsDBNull(i) ? "" : dr.GetString(i);
                list.Add(r);
            }
            dr.Close();
            cmd.Dispose();
            return list;
        }

        // Form711Review.cs
        public static List<string[]> GetSMPayYesReview(int pno)
        {
            return GetSMReview(pno, 2);
        }

        // Form711Review.cs
        // Latest store payment-list upload (or bank statement upload): [0] rows still to review,
        // [1] its summary, [2] its superlog.idx. ["0","",""] when there is none.
        public static string[] SM4GetPayListLastResult(bool isPayList)
        {
            string[] r = new string[] { "0", "", "" };
            SqliteCommand cmd = new SqliteCommand("select idx,msg from superlog where t=@t order by idx desc limit 1", conn);
            cmd.Parameters.AddWithValue("@t", isPayList ? 1 : 2);
            SqliteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                r[2] = dr.GetString(0);
                if (!dr.IsDBNull(1)) r[1] = dr.GetString(1);
            }
            dr.Close();
            cmd.Dispose();
            if (r[2].Length > 0) r[0] = SM4ReviewCheckCount(SqlFunc.GetNumIntNoErr(r[2])).ToString();
            return r;
        }

        private static int SM4ReviewCheckCount(int pno)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from supererr where pno=@pno and bn=1 and fix=0", conn);
            cmd.Parameters.AddWithValue("@pno", pno);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n;
        }

        // supererr row of a review with its supermain row: [0] smi, [1] hhni, [2] pno, [3] vno,
        // [4] x1, [5] x2, [6] x3, [7] x4, [8] x5, [9] gold, [10] rnt. null when missing.
        private static string[] SmReviewRow(int idx)
        {
            string[] r = null;
            SqliteCommand cmd = new SqliteCommand("select e.smi,ifnull(s.hhni,e.hhni),e.pno,s.vno,s.x1,s.x2,s.x3,s.x4,s.x5,s.gold,s.rnt from supererr e left join supermain s on s.idx=e.smi where e.idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            SqliteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                r = new string[11];
                for (int i = 0; i < 11; i++) r[i] = dr.IsDBNull(i) ? "" : dr.GetString(i);
                if (r[1].Length == 0) r[1] = "-1";
            }
            dr.Close();
            cmd.Dispose();
            return r;
        }

        private static void SmReviewDone(int superErrIdx, int fix)
        {
            SqliteCommand cmd = new SqliteCommand("update supererr set fix=@fix where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@fix", fix);
            cmd.Parameters.AddWithValue("@idx", superErrIdx);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        // Form711Review.cs
        // 退絀額 of a payment-list review row: the whole payment goes to the household's balance.
        public static int SM4ReviewBackHde(int idx)
        {
            string[] r = SmReviewRow(idx);
            if (r == null) return -1;
            int hhni = SqlFunc.GetNumIntNoErr(r[1]);
            if (hhni <= 0) return -3;
            string[] xlsDats = new string[] { r[0], r[4], r[5], r[6], r[7], r[8], r[3] };
            string[] dats = new string[] { "", r[10] };
            int v = SM4SaveOneForHde(SqlFunc.GetNumIntNoErr(r[2]), hhni, dats, xlsDats);
            if (v < 0) return v;
            SmReviewDone(idx, 1);
            return 1;
        }

        // Form711Review.cs
        // 退絀額 of a bank-statement review row (a remittance with no bill): books the receipt and
        // credits the whole amount to the household's balance.
        public static int SM4ReviewBackHdeYes(int idx)
        {
            string[] r = SmReviewRow(idx);
            if (r == null) return -1;
            int hhni = SqlFunc.GetNumIntNoErr(r[1]);
            if (hhni <= 0) return -3;
            int gold = SqlFunc.GetNumIntNoErr(r[8]);
            string tag = GetHouseTagFormID(hhni);
            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand c = new SqliteCommand("insert into income (idx,pnoy,t,hhni,hhn,cs,vtime,vno,gold,hde,x1,x2,x3,x4,x5,addtime,q,q2,pt,ism) values(@idx,@pnoy,711,@hhni,@hhn,'',@vtime,@vno,@gold,@gold,@x1,@x2,@x3,@x4,@gold,datetime('now', 'localtime'),10,@vno,2,1)", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@idx", r[0]);
                    c.Parameters.AddWithValue("@pnoy", r[2]);
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.Parameters.AddWithValue("@hhn", tag);
                    c.Parameters.AddWithValue("@vtime", r[5]);
                    c.Parameters.AddWithValue("@vno", r[3]);
                    c.Parameters.AddWithValue("@gold", gold);
                    c.Parameters.AddWithValue("@x1", r[4]);
                    c.Parameters.AddWithValue("@x2", r[5]);
                    c.Parameters.AddWithValue("@x3", r[6]);
                    c.Parameters.AddWithValue("@x4", r[7]);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("update supermain set hhni=@hhni,hde=@gold,fixtype=1 where idx=@idx", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.Parameters.AddWithValue("@gold", gold);
                    c.Parameters.AddWithValue("@idx", r[0]);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("update housemain set gold=gold+@gold where idx=@hhni", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@gold", gold);
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("insert into houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7,@gold,@note,@icno,datetime('now', 'localtime'))", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.Parameters.AddWithValue("@gold", gold);
                    c.Parameters.AddWithValue("@note", "【" + r[4] + "】A退絀額(" + r[6] + ")(銷帳" + r[3] + ")[" + SqlFunc.GetNumTag(gold, true) + "]");
                    c.Parameters.AddWithValue("@icno", r[0]);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("update supererr set fix=1 where idx=@idx", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@idx", idx);
                    c.ExecuteNonQuery();
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SM4ReviewBackHdeYes:" + ex.Message, 900);
                    return -9;
                }
            }
            return 1;
        }

        // Form711Review.cs
        // Rows of the upload still to review; when none are left the batch is marked done (aok).
        public static int SM4ReviewCheck(int pno)
        {
            int n = SM4ReviewCheckCount(pno);
            if (n == 0)
            {
                SqliteCommand cmd = new SqliteCommand("update superlog set aok=1 where idx=@pno", conn);
                cmd.Parameters.AddWithValue("@pno", pno);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            return n;
        }

        // Form711Keyin.cs
        // Hand fix of a payment-list review row: the payment is settled against the months and
        // items chosen (saves from Form711Keyin.PreviewHelp) through the same run as an upload.
        public static int SM4ReviewFix(int superErrIdx, int superMainIdx, string[] saves)
        {
            string[] r = SmReviewRow(superErrIdx);
            if (r == null) return -1;
            int hhni = SqlFunc.GetNumIntNoErr(saves[0]);
            int mbi = SqlFunc.TimeToMbi(saves[19]);
            if (mbi <= 13) mbi = SqlFunc.MBiNow();
            FeeBox.SetTmpCfg(mbi);
            int[] gs = new int[6];
            for (int i = 0; i < 6; i++) gs[i] = SqlFunc.GetNumIntNoErr(saves[6 + i]);
            string[] xlsDats = new string[] { superMainIdx.ToString(), saves[19], r[5], saves[22], saves[23], saves[24], saves[25] };
            string[] res = GlobalState.GetHouseFeeSuperRun(mbi, SqlFunc.GetNumIntNoErr(r[2]), SqlFunc.TimeToRocYMD(saves[19]), hhni,
                SqlFunc.GetSMArpMain(saves[20]), new string[] { saves[16], saves[17], saves[18] }, gs,
                SqlFunc.GetNumIntNoErr(saves[24]), 0, -1, xlsDats, SqlFunc.GetNumIntNoErr(saves[21]), false, true);
            if (res[0] != "1" && res[0] != "2") return -1;
            SmReviewDone(superErrIdx, 1);
            return 1;
        }

        // Form711Keyin.cs
        // Fix mode: [0] supermain.idx, [1] household idx (-1 none), [2] bill no, [3] pay date,
        // [4] gold, [5] credit date, [6] pay way, [7] amount due, [8] amount paid.
        public static string[] SM4ReviewGetOne(int idx)
        {
            string[] r = SmReviewRow(idx) ?? new string[] { "-1", "-1", "", "", "", "", "", "", "", "", "" };
            return new string[] { r[0], r[1], r[3], r[4], r[9], r[5], r[6], r[7], r[8] };
        }

        // Form711Keyin.cs
        // View of a booked store receipt (income.idx): [0] bill no, [1] household idx, [2] item
        // flags, [3] pay date, [4] credit date, [5] pay way, [6] amount due, [7] amount paid,
        // [8..10] fee, car and bike months, [11] bill detail, [12] household tag, [13..18] the six
        // amounts, [19] ism ("0" still open to a refund).
        public static string[] SM4ReviewGetOneLook(int idx)
        {
            string[] r = new string[20];
            for (int i = 0; i < r.Length; i++) r[i] = "";
            r[1] = "-1";
            string sql = "select vno,hhni,arpm,x1,vtime,x3,x4,x5,m1,m3,m5,(select rnt from supermain s where s.vno=i.vno and i.vno<>'' order by s.idx desc limit 1),hhn,g1,g2,g3,g4,g5,g6,ism from income i where idx=@idx";
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            SqliteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                for (int i = 0; i < 20; i++) if (!dr.IsDBNull(i)) r[i] = dr.GetString(i);
            }
            dr.Close();
            cmd.Dispose();
            return r;
        }

        // Form711Keyin.cs
        // Merged fix (bank statement): [0] supermain.idx, [1] household idx, [2] bill no, [3] pay
        // date, [4] credit date, [5] pay way, [6] amount due, [7] amount paid.
        public static string[] SM4ReviewGetOneYes(int idx)
        {
            string[] r = SmReviewRow(idx) ?? new string[] { "-1", "-1", "", "", "", "", "", "", "", "", "" };
            return new string[] { r[0], r[1], r[3], r[4], r[5], r[6], r[7], r[8] };
        }

        // Form711.SettingsLoadSave.cs
        // Rows of [idx, sm1, sm2, sm3, sm4]; step one counts as set afterwards.
        public static int Sm1Save(List<string[]> hhns)
        {
            return SmSaveNos(hhns);
        }

        private static int SmSaveNos(List<string[]> rows)
        {
            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    foreach (string[] h in rows)
                    {
                        SqliteCommand cmd = new SqliteCommand("update housemain set sm1=@s1,sm2=@s2,sm3=@s3,sm4=@s4 where idx=@idx", conn);
                        cmd.Transaction = tr;
                        cmd.Parameters.AddWithValue("@idx", h[0]);
                        for (int i = 1; i <= 4; i++) cmd.Parameters.AddWithValue("@s" + i, h[i] ?? "");
                        cmd.ExecuteNonQuery();
                    }
                    SqliteCommand st = new SqliteCommand("update cfgapp set cfgsm1=1", conn);
                    st.Transaction = tr;
                    st.ExecuteNonQuery();
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SmSaveNos:" + ex.Message, 900);
                    return -1;
                }
            }
            return rows.Count;
        }

        // Form711.SettingsLoadSave.cs
        public static int Sm3Save(string[] arps)
        {
            string[] v = new string[11];
            Array.Copy(arps, v, 11);
            return SmCfgSave("sm3", v, arps[11] == "1" ? 1 : 0, "cfgsm2");
        }

        // Form711.SettingsLoadSave.cs
        public static int Sm4Save(string[] arps)
        {
            string[] v = new string[8];
            Array.Copy(arps, v, 8);
            return SmCfgSave("sm4", v, null, "cfgsm3");
        }

        // GlobalState.cs
        // Books one settled store payment onto its supermain row (fixtype 2, ready for the bank
        // statement), moves the household balance by noteSumRes[3], logs it, marks the meeting
        // discounts used and the months paid (pay 1, the second lists pay 3). icno is the
        // supermain idx until SM3PayYesAcc links the rows to the receipt. 1 done, -1 failed.
        public static int Sm4SaveOne(int pnoi, int hhni, string[] noteSumRes, bool[] arpMains, string[] rocYMs, string[] xlsDats, int[] seats, List<int> payedH, List<int> arreaH, Dictionary<int, List<int>> payedC, Dictionary<int, List<int>> arreaC, Dictionary<int, List<int>> payedB, Dictionary<int, List<int>> arreaB, double[] washSeats, double[] seatss, bool isHandFix)
        {
            int smi = SqlFunc.GetNumIntNoErr(xlsDats[0]);
            int hde = SqlFunc.GetNumIntNoErr(noteSumRes[3]);
            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    string sql = "update supermain set hhni=@hhni,pay=1,fixtype=2,x1=@x1,x3=@x3,x4=@x4,x5=@x5,gold=@x5,vno=@vno,rnt=@rnt,pnoi=@pnoi,hde=@hde,arpm=@arpm,";
                    sql += "gtime1=@gt1,gtime2=@gt2,gtime3=@gt3,g1=@g1,g2=@g2,g3=@g3,g4=@g4,g5=@g5,g6=@g6,g7=@g7,m1=@m1,m2=@m2,m3=@m3,m4=@m4,m5=@m5,m6=@m6,snoi=@snoi,";
                    sql += "ms1=@ms1,ms2=@ms2,ms3=@ms3,ms4=@ms4,ms5=@ms5,mp1=@mp1,mp2=@mp2,mp3=@mp3,mp4=@mp4,mp5=@mp5 where idx=@idx";
                    SqliteCommand c = new SqliteCommand(sql, conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@idx", smi);
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.Parameters.AddWithValue("@x1", xlsDats[1]);
                    c.Parameters.AddWithValue("@x3", xlsDats[3]);
                    c.Parameters.AddWithValue("@x4", SqlFunc.GetNumIntNoErr(xlsDats[4]));
                    c.Parameters.AddWithValue("@x5", SqlFunc.GetNumIntNoErr(xlsDats[5]));
                    c.Parameters.AddWithValue("@vno", xlsDats[6]);
                    c.Parameters.AddWithValue("@rnt", noteSumRes[2]);
                    c.Parameters.AddWithValue("@pnoi", pnoi);
                    c.Parameters.AddWithValue("@hde", hde);
                    c.Parameters.AddWithValue("@arpm", SqlFunc.GetSMArpMain(arpMains));
                    for (int i = 0; i < 3; i++) c.Parameters.AddWithValue("@gt" + (i + 1), rocYMs[i] ?? "");
                    for (int i = 0; i < 6; i++) c.Parameters.AddWithValue("@g" + (i + 1), seats[i]);
                    c.Parameters.AddWithValue("@g7", SqlFunc.GetNumIntNoErr(noteSumRes[10]));
                    for (int i = 0; i < 6; i++) c.Parameters.AddWithValue("@m" + (i + 1), noteSumRes[4 + i] ?? "");
                    c.Parameters.AddWithValue("@snoi", noteSumRes[11] ?? "");
                    for (int i = 0; i < 5; i++) c.Parameters.AddWithValue("@ms" + (i + 1), washSeats[i]);
                    for (int i = 0; i < 5; i++) c.Parameters.AddWithValue("@mp" + (i + 1), seatss[i]);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("update housemain set gold=gold+@hde where idx=@hhni", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@hde", hde);
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("insert into houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7,@hde,@note,@icno,datetime('now', 'localtime'))", conn);
                    c.Transaction = tr;
                    string note = "【" + xlsDats[1] + "】" + (isHandFix ? "【手動】" : "") + "超商款 [" + SqlFunc.GetNumTag(hde, true) + "](" + xlsDats[3] + ") 銷帳" + xlsDats[6];
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.Parameters.AddWithValue("@hde", hde);
                    c.Parameters.AddWithValue("@note", note);
                    c.Parameters.AddWithValue("@icno", smi);
                    c.ExecuteNonQuery();

                    foreach (string m in (noteSumRes[0] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        c = new SqliteCommand("update meetlog set used=1,icno=@icno,pnoi=@pnoi where idx=@idx", conn);
                        c.Transaction = tr;
                        c.Parameters.AddWithValue("@icno", smi);
                        c.Parameters.AddWithValue("@pnoi", pnoi);
                        c.Parameters.AddWithValue("@idx", m);
                        c.ExecuteNonQuery();
                    }

                    foreach (int m in payedH) SmPayMonth(tr, 0, hhni, 0, m, 1, smi, pnoi);
                    foreach (int m in arreaH) SmPayMonth(tr, 0, hhni, 0, m, 3, smi, pnoi);
                    foreach (var seatMonths in new Dictionary<int, List<int>>[] { payedC, payedB })
                        foreach (var kv in seatMonths) foreach (int m in kv.Value) SmPayMonth(tr, 1, hhni, kv.Key, m, 1, smi, pnoi);
                    foreach (var seatMonths in new Dictionary<int, List<int>>[] { arreaC, arreaB })
                        foreach (var kv in seatMonths) foreach (int m in kv.Value) SmPayMonth(tr, 1, hhni, kv.Key, m, 3, smi, pnoi);
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("Sm4SaveOne:" + ex.Message, 900);
                    return -1;
                }
            }
            UpdateHousePayToNew(hhni);
            return 1;
        }

        // The paymonth row of this month (t 0 fee by household, t 1 seat sno) takes pay (its old
        // pay kept in pay2), as SmSaveHand does; a missing row is added paid.
        private static void SmPayMonth(SqliteTransaction tr, int t, int hhni, int sno, int mbi, int pay, int icno, int pnoi)
        {
            string m = SqlFunc.MBiToTime(mbi);
            SqliteCommand fc = new SqliteCommand("select idx,pay from paymonth where m=@m and t=@t and hhn=@hhn" + (t == 1 ? " and sno=@sno" : ""), conn);
            fc.Transaction = tr;
            fc.Parameters.AddWithValue("@m", m);
            fc.Parameters.AddWithValue("@t", t);
            fc.Parameters.AddWithValue("@hhn", hhni);
            fc.Parameters.AddWithValue("@sno", sno);
            SqliteDataReader fr = fc.ExecuteReader();
            int found = -1, oldPay = 0;
            if (fr.Read())
            {
                found = fr.GetInt32(0);
                oldPay = fr.GetInt32(1);
            }
            fr.Close();
            fc.Dispose();
            SqliteCommand c;
            if (found >= 0)
            {
                c = new SqliteCommand("update paymonth set pay=@pay,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx", conn);
                c.Parameters.AddWithValue("@pay", pay);
                c.Parameters.AddWithValue("@pay2", oldPay);
                c.Parameters.AddWithValue("@idx", found);
            }
            else
            {
                c = new SqliteCommand("insert into paymonth (t,hhn,sno,pay,m,gold,icno,pnoi,pay2) values(@t,@hhn,@sno,1,@m,0,@icno,@pnoi,0)", conn);
                c.Parameters.AddWithValue("@t", t);
                c.Parameters.AddWithValue("@hhn", hhni);
                c.Parameters.AddWithValue("@sno", sno);
                c.Parameters.AddWithValue("@m", m);
            }
            c.Transaction = tr;
            c.Parameters.AddWithValue("@icno", icno);
            c.Parameters.AddWithValue("@pnoi", pnoi);
            c.ExecuteNonQuery();
        }

        // Form711.SettingsLoadSave.cs
        // arps as Save5 builds it: [0..13] cells, [14] "1" one workbook, [15..19] cells; rows are
        // the 14 public rows [cell, text, text]. Step four counts as set afterwards.
        public static int Sm5Save(string[] arps, List<string[]> rows)
        {
            int v = SmCfgSave("sm5", arps, arps[14] == "1" ? 1 : 0, "cfgsm4");
            if (v < 0) return v;
            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand c = new SqliteCommand("delete from cfgs where cfgtype='sm52'", conn);
                    c.Transaction = tr;
                    c.ExecuteNonQuery();
                    for (int i = 0; i < rows.Count; i++)
                    {
                        c = new SqliteCommand("insert into cfgs (cfgtype,b1,v1,v2,v3) values('sm52',@n,@v1,@v2,@v3)", conn);
                        c.Transaction = tr;
                        c.Parameters.AddWithValue("@n", i);
                        for (int j = 0; j < 3; j++) c.Parameters.AddWithValue("@v" + (j + 1), rows[i][j] ?? "");
                        c.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("Sm5Save:" + ex.Message, 900);
                    return -1;
                }
            }
            return 1;
        }

        // Form711Web.cs, Form711.SettingsLoadSave.cs
        public static int Sm6Save(string[] arps)
        {
            return SmCfgSave("sm6", new string[] { arps[0], arps[1] }, null, null);
        }

        // Form711.SettingsLoadSave.cs
        public static int Sm711Save(string[] arps)
        {
            return SmCfgSave("sm711", new string[] { arps[0] }, null, null);
        }

        // Form711.WorkbooksAndStepPage.cs
        // Deletes a bill batch with its bills and notes (the caller has made sure none is paid).
        // 1 done, 0 no such batch, -1 failed.
        public static int SmDelPno(int pno)
        {
            int n = 0;
            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand c = new SqliteCommand("delete from supermain where pno=@pno and pay=0", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@pno", pno);
                    c.ExecuteNonQuery();
                    c = new SqliteCommand("delete from supererr where pno=@pno and t=3", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@pno", pno);
                    c.ExecuteNonQuery();
                    c = new SqliteCommand("delete from superlog where idx=@pno and t=3", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@pno", pno);
                    n = c.ExecuteNonQuery();
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    ErrorFunc.LogError("SmDelPno:" + ex.Message, 900);
                    return -1;
                }
            }
            return n;
        }

        // Form711Keyin.cs
        // Add mode looks up a bank-confirmed store payment by its bill no (one the statement could
        // not match to a bill): [0] 1 usable, -1 unknown, -2 already booked; [1] amount paid, [2] household tag, [3] household idx, [4] supermain.idx.
        public static string[] SmGetX5(string payNo)
        {
            string[] r = new string[] { "-1", "0", "", "-1", "-1" };
            SqliteCommand cmd = new SqliteCommand("select idx,x5,hhni from supermain where vno=@vno and pay=1 and ic=1 order by idx desc limit 1", conn);
            cmd.Parameters.AddWithValue("@vno", (payNo ?? "").Trim());
            SqliteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                r[0] = "1";
                r[4] = dr.GetString(0);
                if (!dr.IsDBNull(1)) r[1] = dr.GetString(1);
                if (!dr.IsDBNull(2)) r[3] = dr.GetString(2);
            }
            dr.Close();
            cmd.Dispose();
            if (r[0] != "1") return r;
            cmd = new SqliteCommand("select count(*) from income where vno=@vno or idx=@idx", conn);
            cmd.Parameters.AddWithValue("@vno", payNo.Trim());
            cmd.Parameters.AddWithValue("@idx", r[4]);
            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0) r[0] = "-2";
            cmd.Dispose();
            int hhni = SqlFunc.GetNumIntNoErr(r[3]);
            if (hhni > 0) r[2] = GetHouseTagFormID(hhni);
            return r;
        }

        // Form711Keyin.cs
        // Merged fix of a bank-statement review row: saved as a hand entry on the row's supermain
        // idx (ws[33]), then the row counts as reviewed.
        public static int SmSaveHandYes(int superErrIdx, int hhni, string[] ws, List<int> hm, List<int> hArr, Dictionary<int, List<int>> carm, Dictionary<int, List<int>> carArr, Dictionary<int, List<int>> bikem, Dictionary<int, List<int>> bikeArr, double[] washSeatFees, double[] sumSeatTypeFees)
        {
            int v = SmSaveHand(hhni, ws, hm, hArr, carm, carArr, bikem, bikeArr, washSeatFees, sumSeatTypeFees);
            if (v < 0) return v;
            SqliteCommand cmd = new SqliteCommand("update supermain set hhni=@hhni where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@hhni", hhni);
            cmd.Parameters.AddWithValue("@idx", SqlFunc.GetNumIntNoErr(ws[33]));
            cmd.ExecuteNonQuery();
            SmReviewDone(superErrIdx, 1);
            UpdateHousePayToNew(hhni);
            return v;
        }

        // Form711Keyin.cs
        public static void SmSaveSkip(int superErrIdx)
        {
            SmReviewDone(superErrIdx, 2);
        }

        // Form711.WorkbooksAndStepPage.cs
        // Rows of [idx, name, sm1, sm2, sm3, sm4] from the store-number workbook; returns the rows
        // written, -1 when nothing was.
        public static int Xls711Upload(List<string[]> rows)
        {
            List<string[]> nos = new List<string[]>();
            foreach (string[] r in rows) nos.Add(new string[] { r[0], r[2], r[3], r[4], r[5] });
            return SmSaveNos(nos);
        }
    }
}
