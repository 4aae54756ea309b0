using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{
    // SqliteFunc members for the balances: 戶數餘額與預支款.
    // Household balance: housemain.gold (<0 絀額, >0 餘額), its history in houselog, and the
    // temporary receipts (income rows with istmp=1; isfin=1 once turned into an outlay or cleared)
    // totalled in housemain.tmpgold.
    // Advance fund (預支款): subsistmain (state 0 open, 1 closed; FormSubsist opens one at a time), its entries in
    // subsist (t 0-3 發票/收據/購買證明/簽領單 spent, positive gold; t 4 預支款 money in, negative
    // gold) and its settlements in subsistpack.
    internal static partial class SqliteFunc
    {
        // Reads every row of cmd into strings ("" for NULL), then disposes it.
        private static List<string[]> BalanceRows(SqliteCommand cmd)
        {
            using (cmd) return ReadRows(cmd);
        }

        // FormHBalance.cs. Rows: [0] idx [1] hhn [2] area [3] contact (cta1, else owner) [4] gold
        // [5] tmpgold [6] htype [7] payto. sqlArp: "-1" all, "1" households with a log, "2" with
        // temporary receipts, "3" all (the page keeps those with unpaid months), "4" in debt.
        public static List<string[]> GetHBanlanceList(string sqlArp)
        {
            string where = "";
            if (sqlArp == "1") where = " where idx in (select hhn from houselog)";
            else if (sqlArp == "2") where = " where tmpgold>0";
            else if (sqlArp == "4") where = " where gold<0";
            string sql = "select idx,hhn,area,case when ifnull(cta1,'')<>'' then cta1 else owner end,gold,tmpgold,htype,payto from housemain"
                + where + " order by area,NaturalSort(hhn)";
            return BalanceRows(new SqliteCommand(sql, conn));
        }

        // FormHBalance.cs, FormHouseLog.cs. Rows, newest first: [0] t [1] gold [2] note [3] icno [4] addtime.
        public static List<string[]> GetHBanlanceLog(int hhni)
        {
            SqliteCommand cmd = new SqliteCommand("select t,gold,note,icno,addtime from houselog where hhn=@hhni and fake=0 order by idx desc", conn);
            cmd.Parameters.AddWithValue("@hhni", hhni);
            return BalanceRows(cmd);
        }

        // FormHBalance.cs. [0] gold, then up to three open temporary receipts as income idx and
        // text ([1]/[2], [3]/[4], [5]/[6]; "" when absent), [7] household tag.
        public static string[] GetHBanlanceOne(int hhni)
        {
            string[] re = new string[] { "0", "", "", "", "", "", "", "" };
            SqliteCommand cmd = new SqliteCommand("select gold,hhn from housemain where idx=@hhni", conn);
            cmd.Parameters.AddWithValue("@hhni", hhni);
            foreach (string[] r in BalanceRows(cmd)) { re[0] = r[0]; re[7] = r[1]; }
            cmd = new SqliteCommand("select idx,vtime,gold,iname from income where hhni=@hhni and istmp=1 and isfin=0 and fake=0 order by idx limit 3", conn);
            cmd.Parameters.AddWithValue("@hhni", hhni);
            int k = 1;
            foreach (string[] r in BalanceRows(cmd))
            {
                re[k] = r[0];
                re[k + 1] = SqlFunc.TimeToRocYMD(r[1]) + " " + r[3] + "\r\n$" + SqlFunc.GetNumTag(r[2]);
                k += 2;
            }
            return re;
        }

        // Adds money (negative for a debt) to the household balance and logs it with type t.
        private static int SaveHBChange(int hhni, int money, string note, int t)
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand cmd = new SqliteCommand("update housemain set gold=gold+@gold where idx=@hhni", conn, trn);
                    cmd.Parameters.AddWithValue("@gold", money);
                    cmd.Parameters.AddWithValue("@hhni", hhni);
                    cmd.ExecuteNonQuery();
                    cmd = new SqliteCommand("insert into houselog (hhn,t,gold,note,addtime) values(@hhni,@t,@gold,@note,datetime('now', 'localtime'))", conn, trn);
                    cmd.Parameters.AddWithValue("@hhni", hhni);
                    cmd.Parameters.AddWithValue("@t", t);
                    cmd.Parameters.AddWithValue("@gold", money);
                    cmd.Parameters.AddWithValue("@note", note);
                    cmd.ExecuteNonQuery();
                    trn.Commit();
                    return 1;
                }
                catch (Exception ex)
                {
                    trn.Rollback();
                    ErrorFunc.LogError("SaveHBChange:" + ex.Message, 2101);
                    return -1;
                }
            }
        }

        // FormHBalance.cs: 新增餘額 (t 100 = manual entry).
        public static int SaveHBAdd(int hhni, int money, string note, int t)
        {
            return SaveHBChange(hhni, money, note, t);
        }

        // FormHBalance.cs: 新增欠額, money given unsigned; logged as a manual entry (t 100).
        public static int SaveHBMinus(int hhni, int money, string note)
        {
            return SaveHBChange(hhni, -money, note, 100);
        }

        // FormHBalance.cs: 轉支出傳票. The open temporary receipt idx becomes an unpaid cash
        // outlay (t 2) of the same amount, dated today, and is closed (isfin=1). Returns the
        // outlay idx, or -1.
        public static int SaveOutLayForTmpBill(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select hhn,gold,iname,vno,vtime from income where idx=@idx and istmp=1 and isfin=0 and fake=0", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            List<string[]> rows = BalanceRows(cmd);
            if (rows.Count == 0) return -1;
            string[] r = rows[0];
            string cn = (r[2].Length > 0 ? r[2] : "暫收款") + "退還";
            string note = "戶號" + r[0] + " 暫收款轉支出(" + SqlFunc.TimeToRocYMD(r[4]) + (r[3].Length > 0 ? " 收據" + r[3] : "") + ")";
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    cmd = new SqliteCommand("insert into outlay (t,cid,cn,vtime,gold,rgold,sgold,ptype,cn2,note,target,isc,pay,addtime) " +
                        "values(2,0,@cn,@vtime,@gold,0,@gold,0,@cn2,@note,100,0,0,datetime('now', 'localtime'))", conn, trn);
                    cmd.Parameters.AddWithValue("@cn", cn);
                    cmd.Parameters.AddWithValue("@vtime", DateTime.Now.ToString("yyyy-MM-dd"));
                    cmd.Parameters.AddWithValue("@gold", SqlFunc.GetNumIntNoErr(r[1]));
                    cmd.Parameters.AddWithValue("@cn2", r[0]);
                    cmd.Parameters.AddWithValue("@note", note);
                    cmd.ExecuteNonQuery();
                    int oidx = Convert.ToInt32(new SqliteCommand("select last_insert_rowid()", conn, trn).ExecuteScalar());
                    cmd = new SqliteCommand("update income set isfin=1 where idx=@idx", conn, trn);
                    cmd.Parameters.AddWithValue("@idx", idx);
                    cmd.ExecuteNonQuery();
                    trn.Commit();
                    return oidx;
                }
                catch (Exception ex)
                {
                    trn.Rollback();
                    ErrorFunc.LogError("SaveOutLayForTmpBill:" + ex.Message, 2102);
                    return -1;
                }
            }
        }

        // SqliteFuncSave.cs, FormHBalance.cs: housemain.tmpgold = total of the open temporary receipts.
        public static void UpdateHouseTmpMoney(int hhni)
        {
            SqliteCommand cmd = new SqliteCommand("update housemain set tmpgold=(select ifnull(sum(gold),0) from income " +
                "where hhni=@hhni and istmp=1 and isfin=0 and fake=0) where idx=@hhni", conn);
            cmd.Parameters.AddWithValue("@hhni", hhni);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        // FormHBalance.cs: clears the temporary receipt idx (isfin=1). Returns 1, or -1 when no
        // open temporary receipt has that idx.
        public static int UpdateInComeTmpMoneyPayed(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("update income set isfin=1 where idx=@idx and istmp=1 and isfin=0", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            int n = cmd.ExecuteNonQuery();
            cmd.Dispose();
            return n == 1 ? 1 : -1;
        }

        // FormCfgTmpBill.cs: the income items (cfgkind idx 1001-1045) by idx: [0] name, [1] "1" when
        // its receipts are temporary receipts. The ticked idxs are kept as a comma list in cfgs
        // 'tmpbill' v1.
        public static Dictionary<int, string[]> GetCfgTmpBill()
        {
            List<string> ticked = new List<string>();
            SqliteCommand cmd = new SqliteCommand("select v1 from cfgs where cfgtype='tmpbill'", conn);
            foreach (string[] r in BalanceRows(cmd))
                ticked.AddRange(r[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            Dictionary<int, string[]> re = new Dictionary<int, string[]>();
            cmd = new SqliteCommand("select idx,cn from cfgkind where idx>1000 order by idx", conn);
            foreach (string[] r in BalanceRows(cmd))
                re.Add(Convert.ToInt32(r[0]), new string[] { r[1], ticked.Contains(r[0]) ? "1" : "0" });
            return re;
        }

        // FormCfgTmpBill.cs: saves the ticked item idxs.
        public static int SaveCfgTmpBill(List<int> kinds)
        {
            string v1 = string.Join(",", kinds);
            SqliteCommand cmd = new SqliteCommand("update cfgs set v1=@v1 where cfgtype='tmpbill'", conn);
            cmd.Parameters.AddWithValue("@v1", v1);
            if (cmd.ExecuteNonQuery() == 0)
            {
                cmd = new SqliteCommand("insert into cfgs (cfgtype,v1) values('tmpbill',@v1)", conn);
                cmd.Parameters.AddWithValue("@v1", v1);
                cmd.ExecuteNonQuery();
            }
            cmd.Dispose();
            return 1;
        }

        //=========================== 預支款 ===========================

        // FormSubsist.cs: true when a settlement of the fund already exists for date's month.
        public static bool CheckSubsistLastPack(string date, int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from subsistpack where oidx=@oidx and substr(ttime,1,7)=substr(@date,1,7)", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            cmd.Parameters.AddWithValue("@date", date);
            long n = (long)cmd.ExecuteScalar();
            cmd.Dispose();
            return n > 0;
        }

        // FormSubsist.cs: deletes one entry. Returns 1, or -1 when nothing was deleted.
        public static int DelSubsist(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("delete from subsist where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            int n = cmd.ExecuteNonQuery();
            cmd.Dispose();
            return n == 1 ? 1 : -1;
        }

        // FormSubsist.cs: cancels settlement pno; its entries become open again.
        public static int DelSubsistPack(int pno)
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand cmd = new SqliteCommand("update subsist set pack=0,pno=0 where pno=@pno", conn, trn);
                    cmd.Parameters.AddWithValue("@pno", pno);
                    cmd.ExecuteNonQuery();
                    cmd = new SqliteCommand("delete from subsistpack where idx=@pno", conn, trn);
                    cmd.Parameters.AddWithValue("@pno", pno);
                    if (cmd.ExecuteNonQuery() != 1) throw new Exception("no settlement " + pno);
                    trn.Commit();
                    return 1;
                }
                catch (Exception ex)
                {
                    trn.Rollback();
                    ErrorFunc.LogError("DelSubsistPack:" + ex.Message, 2103);
                    return -1;
                }
            }
        }

        // FormSubsist.cs: closes the fund (state 1, ctime now).
        public static int FinSubsist(int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("update subsistmain set state=1,ctime=datetime('now', 'localtime') where idx=@oidx and state=0", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            int n = cmd.ExecuteNonQuery();
            cmd.Dispose();
            return n == 1 ? 1 : -1;
        }

        // FormSubsist.cs: the number of the fund's entries not yet settled.
        public static int FinSubsistCheck(int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from subsist where oidx=@oidx and pack=0", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n;
        }

        // FormSubsist.cs: the fund's open entries by date: [0] idx [1] t [2] no [3] vtime [4] gold [5] note.
        public static List<string[]> GeSubsistList(int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select idx,t,no,vtime,gold,note from subsist where oidx=@oidx and pack=0 order by vtime,idx", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            return BalanceRows(cmd);
        }

        // FormSubsist.cs: the fund's amount (quota).
        public static int GetSubsistGuota(int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select gold from subsistmain where idx=@oidx", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            object o = cmd.ExecuteScalar();
            cmd.Dispose();
            return o == null || o is DBNull ? 0 : Convert.ToInt32(o);
        }

        // FormMain.cs: the open funds, keyed 0, 1, ...: [0] idx [1] cn [2] gold.
        public static Dictionary<int, string[]> GetSubsistMain()
        {
            Dictionary<int, string[]> re = new Dictionary<int, string[]>();
            foreach (string[] r in BalanceRows(new SqliteCommand("select idx,cn,gold from subsistmain where state=0 order by idx", conn)))
                re.Add(re.Count, r);
            return re;
        }

        // FormSubsist.cs: [0] t [1] no [2] vtime [3] gold [4] note [5] pack.
        public static string[] GetSubsistOne(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select t,no,vtime,gold,note,pack from subsist where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            List<string[]> rows = BalanceRows(cmd);
            return rows.Count > 0 ? rows[0] : new string[] { "", "", "", "", "", "" };
        }

        // FormSubsist.cs: the fund's settlements in order: [0] idx [1] ns [2] gs [3] surplus
        // [4] pay [5] quota [6] cash (balance carried in) [7] ttime.
        public static List<string[]> GetSubsistPacks(int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select idx,ns,gs,surplus,pay,quota,cash,ttime from subsistpack where oidx=@oidx order by idx", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            return BalanceRows(cmd);
        }

        // FormSubsist.cs: the entries of settlement pno, laid out as GeSubsistList.
        public static List<string[]> GetSubsistPno(int pno)
        {
            SqliteCommand cmd = new SqliteCommand("select idx,t,no,vtime,gold,note from subsist where pno=@pno order by vtime,idx", conn);
            cmd.Parameters.AddWithValue("@pno", pno);
            return BalanceRows(cmd);
        }

        // FormSubsist.cs: the fund's last settlement: [0] ttime ('1911-01-01' when none) [1] idx.
        public static string[] GetsubSistLastPackTime(int oIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select ttime,idx from subsistpack where oidx=@oidx order by idx desc limit 1", conn);
            cmd.Parameters.AddWithValue("@oidx", oIdx);
            List<string[]> rows = BalanceRows(cmd);
            return rows.Count > 0 ? rows[0] : new string[] { "1911-01-01", "0" };
        }

        // FormSubsist.cs: arps [0] t [1] no [2] vtime [3] gold [4] note; idx -1 adds an entry,
        // otherwise updates that one. Returns the entry idx, or -1.
        public static int SaveSubsist(int oIdx, string[] arps, int idx)
        {
            try
            {
                SqliteCommand cmd;
                if (idx < 0)
                {
                    cmd = new SqliteCommand("insert into subsist (oidx,t,no,vtime,gold,note,addtime) values(@oidx,@t,@no,@vtime,@gold,@note,datetime('now', 'localtime'))", conn);
                    cmd.Parameters.AddWithValue("@oidx", oIdx);
                }
                else
                {
                    cmd = new SqliteCommand("update subsist set t=@t,no=@no,vtime=@vtime,gold=@gold,note=@note where idx=@idx", conn);
                    cmd.Parameters.AddWithValue("@idx", idx);
                }
                cmd.Parameters.AddWithValue("@t", SqlFunc.GetNumIntNoErr(arps[0]));
                cmd.Parameters.AddWithValue("@no", arps[1]);
                cmd.Parameters.AddWithValue("@vtime", arps[2]);
                cmd.Parameters.AddWithValue("@gold", SqlFunc.GetNumIntNoErr(arps[3]));
                cmd.Parameters.AddWithValue("@note", arps[4]);
                if (cmd.ExecuteNonQuery() != 1) return -1;
                if (idx < 0) idx = Convert.ToInt32(new SqliteCommand("select last_insert_rowid()", conn).ExecuteScalar());
                return idx;
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("SaveSubsist:" + ex.Message, 2104);
                return -1;
            }
        }

        // FormSubsist.cs: settles the open entries numbered 1..skipIdx on the page (settleInfos:
        // number -> entry idx) under the ROC month date. sums: [0] balance after them, [1] spent,
        // [2] quota, [3] balance carried in. Returns the settlement idx, or -1.
        public static int SaveSubsistPack(string date, Dictionary<int, int> settleInfos, int skipIdx, int oIdx, int[] sums)
        {
            List<int> idxs = new List<int>();
            foreach (KeyValuePair<int, int> one in settleInfos)
                if (one.Key <= skipIdx) idxs.Add(one.Value);
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand cmd = new SqliteCommand("insert into subsistpack (oidx,ns,gs,ttime,icno,surplus,pay,quota,cash) " +
                        "values(@oidx,@ns,@gs,@ttime,@icno,@surplus,@pay,@quota,@cash)", conn, trn);
                    cmd.Parameters.AddWithValue("@oidx", oIdx);
                    cmd.Parameters.AddWithValue("@ns", idxs.Count);
                    cmd.Parameters.AddWithValue("@gs", sums[1]);
                    cmd.Parameters.AddWithValue("@ttime", SqlFunc.RocToTimeBe(date));
                    cmd.Parameters.AddWithValue("@icno", string.Join(",", idxs));
                    cmd.Parameters.AddWithValue("@surplus", sums[0]);
                    // 請款: what brings the balance back up to the quota.
                    cmd.Parameters.AddWithValue("@pay", Math.Max(sums[2] - sums[0], 0));
                    cmd.Parameters.AddWithValue("@quota", sums[2]);
                    cmd.Parameters.AddWithValue("@cash", sums[3]);
                    cmd.ExecuteNonQuery();
                    int pno = Convert.ToInt32(new SqliteCommand("select last_insert_rowid()", conn, trn).ExecuteScalar());
                    foreach (int idx in idxs)
                    {
                        cmd = new SqliteCommand("update subsist set pack=1,pno=@pno where idx=@idx and oidx=@oidx", conn, trn);
                        cmd.Parameters.AddWithValue("@pno", pno);
                        cmd.Parameters.AddWithValue("@idx", idx);
                        cmd.Parameters.AddWithValue("@oidx", oIdx);
                        cmd.ExecuteNonQuery();
                    }
                    trn.Commit();
                    return pno;
                }
                catch (Exception ex)
                {
                    trn.Rollback();
                    ErrorFunc.LogError("SaveSubsistPack:" + ex.Message, 2105);
                    return -1;
                }
            }
        }

        // FormSubsist.cs: only one fund may be open.
        public static bool SubsistCanCreateCheck()
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from subsistmain where state=0", conn);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n == 0;
        }

        // FormSubsist.cs, and SetOutlayPayForSubsits when an advance outlay (type 3) is paid: opens a
        // fund (name, amount) and records the advance received as its first entry (t 4 預支款,
        // negative gold, dated today), from which the page's running balance starts. Returns the
        // fund idx, or -1.
        public static int SubsitsCreate(string name, int sum)
        {
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    SqliteCommand cmd = new SqliteCommand("insert into subsistmain (cn,gold,addtime,state) values(@cn,@gold,datetime('now', 'localtime'),0)", conn, trn);
                    cmd.Parameters.AddWithValue("@cn", name);
                    cmd.Parameters.AddWithValue("@gold", sum);
                    cmd.ExecuteNonQuery();
                    int oidx = Convert.ToInt32(new SqliteCommand("select last_insert_rowid()", conn, trn).ExecuteScalar());
                    cmd = new SqliteCommand("insert into subsist (oidx,t,no,vtime,gold,note,addtime) values(@oidx,4,'',@vtime,@gold,@note,datetime('now', 'localtime'))", conn, trn);
                    cmd.Parameters.AddWithValue("@oidx", oidx);
                    cmd.Parameters.AddWithValue("@vtime", DateTime.Now.ToString("yyyy-MM-dd"));
                    cmd.Parameters.AddWithValue("@gold", -sum);
                    cmd.Parameters.AddWithValue("@note", name + " 預支款");
                    cmd.ExecuteNonQuery();
                    trn.Commit();
                    return oidx;
                }
                catch (Exception ex)
                {
                    trn.Rollback();
                    ErrorFunc.LogError("SubsitsCreate:" + ex.Message, 2106);
                    return -1;
                }
            }
        }
    }
}
