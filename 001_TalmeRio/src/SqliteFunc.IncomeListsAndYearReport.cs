/*
 * Reads and assembles income data from the SQLite connection `conn`, which the rest of this
 * partial class shares. It covers four jobs: handing out new income indexes, listing income rows
 * and income packs with various filters, reading the fee-kind names, and building the per-month
 * totals that a yearly PDF report needs. `GetPdfYearDats` is the entry point for the report: for
 * each month it finds the income pack and the outlay pack, then calls `GetPdfYearForIncomes` to
 * total that month's income by kind. The kind names come from `GetInComeKindBase` and
 * `GetPdfReplaces`, and the same name lists must be used on both sides so that the dictionary keys
 * match.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalmeRio
{
    internal static partial class SqliteFunc
    {
        /// <summary>
        /// Hands out the next income index as one more than the largest of three values: max `idx`
        /// in income, max `idx` in supermain, and the stored counter in `cfgidx.income`. It then
        /// writes that value back to the counter so the next call starts past it. For example,
        /// maxima of 40 and 55 with a stored 50 give 56, and the counter becomes 56.
        /// </summary>
        public static int GetInComeNewIdx() {
            int maxIdx = 1;
            // `ifnull` turns an empty table into 1, so with no rows anywhere the result is 2.
            string sqlstr1 = "select ifnull(max(idx),1) from income";
            SqliteCommand cmd = new SqliteCommand(sqlstr1, conn);
            SqliteDataReader ss = cmd.ExecuteReader();
            while (ss.Read()) // 資料惰性求值
            {
                if (!ss.IsDBNull(0)) maxIdx = ss.GetInt32(0);
            }
            ss.Close();
            cmd.Dispose();

            int maxIdx2 = 1;
            string sqlstr2 = "select ifnull(max(idx),1) from supermain";
            SqliteCommand cmd2 = new SqliteCommand(sqlstr2, conn);
            SqliteDataReader ss2 = cmd2.ExecuteReader();
            while (ss2.Read()) // 資料惰性求值
            {
                if (!ss2.IsDBNull(0)) maxIdx2 = ss2.GetInt32(0);
            }
            ss2.Close();
            cmd2.Dispose();

            int cfgidx3 = 1;
            // If `cfgidx` has no row, `cfgidx3` keeps its default of 1, and the update further
            // down changes nothing.
            string sqlstr3 = "select income from cfgidx";
            SqliteCommand cmd3 = new SqliteCommand(sqlstr3, conn);
            SqliteDataReader ss3 = cmd3.ExecuteReader();
            while (ss3.Read()) // 資料惰性求值
            {
                if (!ss3.IsDBNull(0)) cfgidx3 = ss3.GetInt32(0);
            }
            ss3.Close();
            cmd3.Dispose();
            // Taking the largest of the three keeps a new index from colliding with an index
            // already used by income or supermain, or already handed out and stored.
            int rtn = maxIdx;
            if (maxIdx2 > rtn) rtn = maxIdx2;
            if (cfgidx3 > rtn) rtn = cfgidx3;
            rtn = rtn + 1;

            // Has no WHERE clause, so every `cfgidx` row gets the new income counter.
            string sqlstr4 = "update cfgidx set income=@idx";
            SqliteCommand cmd4 = new SqliteCommand(sqlstr4, conn);
            cmd4.Parameters.AddWithValue("@idx", rtn);
            cmd4.ExecuteNonQuery();
            cmd4.Dispose();

            return rtn;
        }

        /// <summary>
        /// Returns the rows flagged `fake=1` with `ty=5`, ordered by `ttime`, as 16 string columns
        /// that follow the select list. NULL columns come back as empty strings.
        /// </summary>
        public static List<string[]> GetInComesFake() {
            List<string[]> rtn = new List<string[]>();
            string sqlstr1 = "SELECT idx,t,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake FROM income where fake=1 and ty=5 order by ttime";
            SqliteCommand cmd1 = new SqliteCommand(sqlstr1, conn);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read()) {
                string[] row = new string[16];
                for (int i = 0; i < row.Length; i++) {
                    if (ss.IsDBNull(i)) {
                        row[i] = "";
                    } else {
                        row[i] = ss.GetString(i);
                    }
                }
                rtn.Add(row);
            }
            ss.Close();
            cmd1.Dispose();
            return rtn;
        }
        public static int GetComPayCount()
        {
            // `count(*)` always yields exactly one row, so the single `Read` below always lands on
            // a value, which is 0 when nothing matches.
            string sqlstr1 = "select ifnull(count(*),0) from cfgcoms where ctype=0 and hide=0 and del=0";
            SqliteCommand cmd = new SqliteCommand(sqlstr1, conn);
            SqliteDataReader ss = cmd.ExecuteReader();
            ss.Read(); // 資料惰性求值
            int k = ss.GetInt32(0);
            ss.Close();
            cmd.Dispose();
            return k;
        }
        /// <summary>
        /// Lists unpacked income rows (`pack=0`) as 37-column string arrays, with NULL columns
        /// turned into "". `arp` picks a filter: "2" gives t=711, "3" gives 5&lt;t&lt;711, "4"
        /// gives t&lt;6, "5" gives rows added today, "6" gives the last three months, and any other
        /// value gives no extra filter.
        /// </summary>
        public static List<string[]> GetInComes(string arp)
        {
            List<string[]> rtn = new List<string[]>();
            SqliteCommand cmd1 = null;
            // Every variant ends in "order by" on purpose, because the sort columns are appended
            // further down.
            string sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pack=0 order by";

            switch (arp)
            {
                case "2":
                    sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pack=0 and t=711 order by";
                    break;
                case "3":
                    sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pack=0 and t>5 and t<711 order by";
                    break;
                case "4":
                    sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pack=0 and t<6 order by";
                    break;
                case "5":
                    sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pack=0 and  date(addtime) = date('now') order by";
                    break;
                case "6":
                    sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pack=0 and  date(addtime) >= date('now', '-3 months') order by";
                    break;

            }
            // When `sql.txt` exists in the current working directory, its whole text is appended
            // after "order by" as the sort clause. Otherwise the default order is `vtime`
            // ascending, then `t` descending, then `vno`.
            string txtPath = System.IO.Directory.GetCurrentDirectory() + "\\sql.txt";
            bool isala = System.IO.File.Exists(txtPath);
            if (isala) {
                string xxx = System.IO.File.ReadAllText(txtPath);
                sqlstr1 = sqlstr1 + " " + xxx;
            } else {
                sqlstr1 = sqlstr1 + " vtime asc,t desc,vno";
            }
            
            cmd1 = new SqliteCommand(sqlstr1, conn);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while(ss.Read()) {
                // The array size must equal the number of columns in the select list, because the
                // loop reads columns by position.
                string[] strs = new string[37]; // 37
                for(int i = 0;i<strs.Length;i++) {
                    if(ss.IsDBNull(i))
                    {
                        strs[i] = "";
                    }else {
                        strs[i] = ss.GetString(i);
                    }
                }
                rtn.Add(strs);
            }
            ss.Close();
            cmd1.Dispose();
            return rtn;
        }

        /// <summary>
        /// Returns the 27 columns of one income pack as strings. Every slot starts as "", so a
        /// missing `pno` gives an all-empty array and NULL columns stay "". If several rows
        /// matched, later rows would overwrite the non-NULL fields.
        /// </summary>
        public static string[] GetInComePackOne(int pno)
        {
            List<string[]> rtn = new List<string[]>();
            SqliteCommand cmd1 = null;
            string sqlstr1 = "SELECT idx,ns,n1,n2,n3,gs,gs1,gs2,gs3,stime,etime,ttime,tns,icno,bank,bankno,v1,v2,v3,v4,v5,v6,v7,v8,v9,v10,ism FROM incomepack where idx=@pno ";

            cmd1 = new SqliteCommand(sqlstr1, conn);
            cmd1.Parameters.AddWithValue("@pno", pno);
            SqliteDataReader ss = cmd1.ExecuteReader();
            string[] strs = new string[27]; // 27
            for (int i = 0; i < strs.Length; i++) strs[i] = "";
            while (ss.Read())
            {
                
                for (int i = 0; i < strs.Length; i++)
                {
                    if (!ss.IsDBNull(i))
                     strs[i] = ss.GetString(i);
                }
                
            }
            ss.Close();
            cmd1.Dispose();
            return strs;
        }

        /// <summary>
        /// Totals the non-fake income rows of one pack (or of several merged packs) into a
        /// dictionary of kind name to amount. The dictionary is seeded at zero with base kinds 0,
        /// 3, 4 and 5 plus the two replacement names, which stand in for base kinds 1 and 2. The
        /// literal Chinese keys used below must be among those seeded names, or the indexer throws.
        /// `GetInComeKindBase` renames one stored kind so that the convenience-store key exists.
        /// </summary>
        public static Dictionary<string, int> GetPdfYearForIncomes(int pno, string[] baseKinds, int ism) {
            string[] extents = GetPdfReplaces();
            Dictionary<string, int> rtn = new Dictionary<string, int>();
            rtn.Add(baseKinds[0], 0);
            rtn.Add(extents[0], 0);
            rtn.Add(extents[1], 0);
            rtn.Add(baseKinds[3], 0);
            rtn.Add(baseKinds[4], 0);
            rtn.Add(baseKinds[5], 0);

            string[] kindPnos = new string[] { pno.ToString() };
            // When `ism` is 1, the pack is a merge. Its `icno` column holds a comma list of pack
            // numbers, and each listed pack is totalled instead of `pno` itself. For example,
            // "12,15" queries packs 12 and 15, and empty entries from stray commas are dropped.
            if (ism == 1) {
                string ss = "SELECT icno FROM incomepack where idx=" + pno.ToString();
                SqliteCommand aa = new SqliteCommand(ss, conn);
                SqliteDataReader bb = aa.ExecuteReader();
                while (bb.Read()) {
                    string xp = bb.GetString(0);
                    kindPnos = xp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                }
                bb.Close();
                aa.Dispose();
            }

            foreach (string x in kindPnos) {
                string sql = "SELECT t,iname,gold,x4,x5 FROM income where fake=0 and pno=@pno";
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                // The pack number is bound as text here, because the split entries are strings.
                cmd.Parameters.AddWithValue("@pno", x.ToString());
                SqliteDataReader resuret = cmd.ExecuteReader();
                while (resuret.Read()) {
                    string[] rows = new string[5];
                    for (int i = 0; i < rows.Length; i++) {
                        if (resuret.IsDBNull(i)) {
                            rows[i] = "";
                        } else {
                            rows[i] = resuret.GetString(i);
                        }
                    }
                    // Amounts go through `GetNumIntNoErr`, and empty strings from NULL columns
                    // take the same path as any other text.
                    int ngold = SqlFunc.GetNumIntNoErr(rows[2]);
                    // Rows of type 711 ignore `gold`. Their `x4` is added as convenience-store
                    // income, and the positive gap `x4 - x5` is subtracted under the fee key, so
                    // that key holds a zero or negative value. For example, x4=1000 and x5=985 add
                    // 1000 to income and -15 to the fee.
                    if (rows[0] == "711") {
                        rtn["超商繳款收入"] = rtn["超商繳款收入"] + SqlFunc.GetNumIntNoErr(rows[3]);
                        int handle = SqlFunc.GetNumIntNoErr(rows[3]) - SqlFunc.GetNumIntNoErr(rows[4]);
                        if (handle > 0) {
                            rtn["超商手續費"] = rtn["超商手續費"] - handle;
                        }
                    } else if (rows[0] == "0" || rows[0] == "6") {
                        rtn["管理費(含清潔費)"] = rtn["管理費(含清潔費)"] + ngold;
                    } else if (rows[0] == "1" || rows[0] == "7") {
                        rtn[extents[0]] = rtn[extents[0]] + ngold;
                    } else if (rows[0] == "2" || rows[0] == "8") {
                        rtn[extents[1]] = rtn[extents[1]] + ngold;
                    } else if (rows[0] == "3" || rows[0] == "9") {
                        // Types 3 and 9 are totalled under their own `iname`, which adds a new key
                        // when needed. Rows with an empty name fall into the seeded other-income
                        // key.
                        if (rows[1].Length > 0) {
                            if (rtn.ContainsKey(rows[1])) {
                                rtn[rows[1]] = rtn[rows[1]] + ngold;
                            } else {
                                rtn.Add(rows[1], ngold);
                            }

                        } else {
                            rtn["其他收入"] = rtn["其他收入"] + ngold;
                        }
                    }
                }
                resuret.Close();
                cmd.Dispose();

            }

            return rtn;
        }

        /// <summary>
        /// 列印pdf年報表, -1中斷,1成功到final
        /// </summary>
        /// <param name="ms"> YYY/MM-YYY/MM</param>
        /// <param name="ymDats">YYYMM 的清單 RocYMsToTimes</param>
        /// <param name="titleItems">表頭與筆數</param>
        /// <param name="incomesDats">YYYMM and(表頭與金額)的清單</param>
        /// <param name="titleItemOutlays">表頭</param>
        /// <param name="outlayesDats">YYYMM and(表頭與金額)的清單</param>
        /// <param name="bankDats">YYYMM and 銀行代號的清單</param>
        /// <returns></returns>
        public static int GetPdfYearDats(string ms, out List<string> ymDats, out Dictionary<string, int> titleItems, out Dictionary<string, Dictionary<string, int>> incomesDats,
               out List<string> titleItemOutlays, out Dictionary<string, Dictionary<string, int>> outlayesDats, out Dictionary<string, int> bankDats) {
            ymDats = new List<string>();
            titleItems = new Dictionary<string, int>();
            incomesDats = new Dictionary<string, Dictionary<string, int>>();
            titleItemOutlays = new List<string>();
            outlayesDats = new Dictionary<string, Dictionary<string, int>>();
            bankDats = new Dictionary<string, int>();
            // This replaces the empty list made just above. A first entry of "-1" is how
            // `RocYMsToTimes` reports a bad range.
            ymDats = SqlFunc.RocYMsToTimes(ms, 12);
            if (ymDats[0] == "-1") return -1;

            // Each `ids` entry holds the month's position, the income pack idx, the outlay pack
            // idx, an unused 0, and `ism`. Both pack indexes stay -1 when no pack exists for that
            // month.
            List<int[]> ids = new List<int[]>();//序號, incomepackidx, outlayedpackidx, 0, ism
            Dictionary<int, string> rightms = new Dictionary<int, string>();
            int ii = 0;
            foreach (string x in ymDats) {
                // Only the pack with `tns=999` counts as the month's income pack. Its `bank` goes
                // into `bankDats` keyed by month, and its `ism` later decides whether
                // `GetPdfYearForIncomes` expands merged packs.
                string ss = "select idx,bank,ism from incomepack where tns=999 and ttime=@ttime limit 1";
                SqliteCommand aa = new SqliteCommand(ss, conn);
                aa.Parameters.AddWithValue("@ttime", x);
                int[] rows = new int[] { ii, -1, -1, 0, 0 };
                SqliteDataReader bb = aa.ExecuteReader();
                if (bb.HasRows) {
                    bb.Read();
                    if (!bb.IsDBNull(0)) rows[1] = bb.GetInt32(0);
                    if (!bb.IsDBNull(1)) bankDats.Add(x, bb.GetInt32(1));
                    if (!bb.IsDBNull(2)) rows[4] = bb.GetInt32(2);
                }
                bb.Close();
                aa.Dispose();

                string x2 = x;
                // Unless `pdfmsame` is set, each month's outlay pack is taken from the month
                // before. For example, an income month of March is paired with February's outlays.
                if (!GlobalState.pdfmsame) {
                    x2 = SqlFunc.TimeAddMonth(x, -1);
                }

                string ss2 = "select idx from outlayedpack where ttime=@ttime limit 1";
                SqliteCommand aa2 = new SqliteCommand(ss2, conn);
                aa2.Parameters.AddWithValue("@ttime", x2);
                SqliteDataReader bb2 = aa2.ExecuteReader();
                if (bb2.HasRows) {
                    bb2.Read();
                    if (!bb2.IsDBNull(0)) rows[2] = bb2.GetInt32(0);
                }
                bb2.Close();
                aa2.Dispose();

                ids.Add(rows);
                // `rightms` maps each position back to its month string, so the second loop can
                // key its results by month.
                rightms.Add(ii, x);
                ii = ii + 1;
            }

            string[] baseKinds = GetInComeKindBase();
            // The six base kinds are always present as titles, even when their count stays 0, so
            // they appear in the report whether or not any month has an amount.
            titleItems.Add(baseKinds[0], 0);
            titleItems.Add(baseKinds[1], 0);
            titleItems.Add(baseKinds[2], 0);
            titleItems.Add(baseKinds[3], 0);
            titleItems.Add(baseKinds[4], 0);
            titleItems.Add(baseKinds[5], 0);

            //incomes
            foreach (int[] xx in ids) {
                string x = rightms[xx[0]];
                // A month without an income pack passes -1 and 0, so the query looks for rows
                // whose `pno` is -1.
                Dictionary<string, int> d1 = GetPdfYearForIncomes(xx[1], baseKinds, xx[4]);
                foreach (KeyValuePair<string, int> n in d1) {
                    // Zero amounts do not count toward a title. Any other value, including
                    // negative fee totals, adds one month to the count, or adds the title with a
                    // count of 1 on first sight.
                    if (n.Value == 0) {

                    } else if (!titleItems.ContainsKey(n.Key)) {
                        titleItems.Add(n.Key, 1);
                    } else {
                        titleItems[n.Key]++;
                    }
                }

                incomesDats.Add(x, d1);

                Dictionary<string, int> d2 = GetOuylayDictionaryForViewInCome(xx[2]);
                foreach (KeyValuePair<string, int> n in d2) {
                    // Outlay titles are gathered in the order they are first met across the
                    // months, with no duplicates.
                    if (!titleItemOutlays.Contains(n.Key))
                        titleItemOutlays.Add(n.Key);

                }
                outlayesDats.Add(x, d2);
            }

            return 1;
        }
        /// <summary>
        /// 新的查詢
        /// </summary>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static List<string[]> GetInComePacks(string arp)
        {
            List<string[]> rtn = new List<string[]>();
            SqliteCommand cmd1 = null;
            // "-01" is added to the year-month string to make the first day of that month. `ttime`
            // is then compared against it as text.
            string qdate = SqlFunc.TimeNowYM() + "-01";
            if(arp=="0") qdate = SqlFunc.TimeLastYM(-1) + "-01";
            if (arp == "6") qdate = SqlFunc.TimeLastYM(0-GlobalState.PublicListMonthsMax) + "-01";
            string sqlstr1 = "SELECT idx,ns,n1,n2,n3,gs,gs1,gs2,gs3,stime,etime,ttime,tns,icno,bank FROM incomepack where ttime>= @ttime order by ttime,tns ";

            cmd1 = new SqliteCommand(sqlstr1, conn);
            cmd1.Parameters.AddWithValue("@ttime", qdate);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read())
            {
                string[] strs = new string[15];
                for (int i = 0; i < strs.Length; i++)
                {
                    if (ss.IsDBNull(i))
                    {
                        strs[i] = "";
                    }
                    else
                    {
                        strs[i] = ss.GetString(i);
                    }
                }
                rtn.Add(strs);
            }
            ss.Close();
            cmd1.Dispose();
            return rtn;
        }

        /// <summary>
        /// Returns every income row of one pack as 37 string columns. Unlike `GetInComes`, this
        /// does not filter on `pack` or `fake`. It sorts by `vtime`, then `t` descending, then `q`
        /// and `q2`.
        /// </summary>
        public static List<string[]> GetInComePno(int pno)
        {
            List<string[]> rtn = new List<string[]>();
            SqliteCommand cmd1 = null;
            string sqlstr1 = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,ms1,ms2,ms3,ms4,ms5,n1,ano FROM income where pno=@pno order by vtime,t desc,q,q2 ";

            cmd1 = new SqliteCommand(sqlstr1, conn);
            cmd1.Parameters.AddWithValue("@pno", pno);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read())
            {
                string[] strs = new string[37]; // 37
                for (int i = 0; i < strs.Length; i++)
                {
                    if (ss.IsDBNull(i))
                    {
                        strs[i] = "";
                    }
                    else
                    {
                        strs[i] = ss.GetString(i);
                    }
                }
                rtn.Add(strs);
            }
            ss.Close();
            cmd1.Dispose();
            return rtn;
        }


        /// <summary>
        /// Reads the base kind names from the `cfgkind` rows with `idx&gt;=1040`, in `idx` order,
        /// into six slots. Slots with no row or a NULL name stay "". The stored name "超商繳款費" is
        /// renamed to "超商繳款收入", which is the key that `GetPdfYearForIncomes` indexes directly.
        /// </summary>
        public static string[] GetInComeKindBase() {
            string[] strs = new string[6];
            for (int i = 0; i < strs.Length; i++) strs[i] = "";
            SqliteCommand cmd1 = new SqliteCommand("select cn from cfgkind where idx>=1040 order by idx", conn);
            SqliteDataReader ss = cmd1.ExecuteReader();
            int x = 0;
            // `x` moves on for every row, NULL or not, so each name keeps its position in `idx`
            // order. The array holds six names.
            while (ss.Read()) {
                if (!ss.IsDBNull(0)) strs[x] = ss.GetString(0);
                x++;
            }
            ss.Close();
            cmd1.Dispose();

            for (int i = 0; i < 6; i++) {
                if (strs[i] == "超商繳款費") strs[i] = "超商繳款收入";
            }

            return strs;
        }

        /// <summary>
        /// idxsc 30以內的繳費項目 , 依照 idxsc 排序
        /// </summary>
        /// <param name="pno"></param>
        /// <returns></returns>
        public static Dictionary<int, string> GetInComePnoKind(int pno)
        {
            Dictionary<int, string> rtn = new Dictionary<int, string>();
            SqliteCommand cmd1 =
             new SqliteCommand("select idxsc,cn from kindlog where pno=@pno and idxsc<=30 order by idxsc", conn);
            cmd1.Parameters.AddWithValue("@pno", pno);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read())
            {
                int n = 0;
                string title = "";
                if (!ss.IsDBNull(0)) n = ss.GetInt32(0);
                if (!ss.IsDBNull(1)) title = ss.GetString(1);
                if (title.Length > 0 && n > 0)
                {
                    rtn.Add(n, title);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Gives the same result as `GetInComePnoKind`: the same query, the same skip rules, and
        /// `idxsc` mapped to name.
        /// </summary>
        public static Dictionary<int, string> GetInComePnoKindInoMain(int pno)
        {
            Dictionary<int, string> rtn = new Dictionary<int, string>();
            SqliteCommand cmd1 =
             new SqliteCommand("select idxsc,cn from kindlog where pno=@pno and idxsc<=30 order by idxsc", conn);
            cmd1.Parameters.AddWithValue("@pno", pno);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read())
            {
                int n = 0;
                string title = "";
                if (!ss.IsDBNull(0)) n = ss.GetInt32(0);
                if (!ss.IsDBNull(1)) title = ss.GetString(1);
                if (title.Length > 0 && n > 0)
                {
                    rtn.Add(n, title);
                }
            }
            return rtn;
        }

        /// <summary>
        /// 31以後的項目 , 依照 n 排序
        /// </summary>
        /// <param name="pno"></param>
        /// <returns></returns>
        public static Dictionary<string, int> GetInComePnoKindIno(int pno)
        {
            Dictionary<string, int> rtn = new Dictionary<string, int>();
            SqliteCommand cmd1 =
             new SqliteCommand("select cn,n from kindlog where pno=@pno and idxsc>30 order by n", conn);
            cmd1.Parameters.AddWithValue("@pno", pno);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read())
            {
                int n = 0;
                string title = "";
                if (!ss.IsDBNull(0)) title = ss.GetString(0);
                if (!ss.IsDBNull(1)) n = ss.GetInt32(1);
                if (title.Length > 0 && n > 0)
                {
                    rtn.Add(title, n);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Returns the raw `cfgkind` names with `idx&gt;=1040` in `idx` order. Names equal to base
        /// kinds 1 and 2 are swapped for the two PDF replacement names. The raw name is compared,
        /// so the convenience-store rename done in `GetInComeKindBase` does not show here.
        /// </summary>
        public static List<string> GetInComeKindBaseWithReplace(int pno) {
            string[] xp = GetInComeKindBase();
            string[] rp = GetPdfReplaces();
            List<string> rtn = new List<string>();
            SqliteCommand cmd1
                = new SqliteCommand("select cn from cfgkind where idx>=1040 order by idx", conn);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while(ss.Read()) {
                string nx = "";
                if (!ss.IsDBNull(0)) nx = ss.GetString(0);
                // The two checks run one after the other, so a name is compared with base kind 2
                // after it may already have been swapped for replacement 0.
                if (nx == xp[1]) nx = rp[0];
                if (nx == xp[2]) nx = rp[1];
                rtn.Add(nx);
            }
            ss.Close();
            cmd1.Dispose();
            return rtn;
        }

        /// <summary>
        /// Works like `GetInComePnoKindIno`, with two differences. Names equal to base kinds 1 and
        /// 2 are swapped for the replacement names before the checks. A name that repeats, either
        /// raw or after the swap, keeps the `n` of its first row in ascending `n` order instead of
        /// throwing.
        /// </summary>
        public static Dictionary<string, int> GetInComePnoKindOrderByN(int pno)
        {
            string[] xp = GetInComeKindBase();
            string[] rp = GetPdfReplaces();
            Dictionary<string, int> rtn = new Dictionary<string, int>();
            SqliteCommand cmd1 =
             new SqliteCommand("select cn,n from kindlog where pno=@pno and idxsc>30 order by n", conn);
            cmd1.Parameters.AddWithValue("@pno", pno);
            SqliteDataReader ss = cmd1.ExecuteReader();
            while (ss.Read())
            {
                int n = 0;
                string title = "";
                if (!ss.IsDBNull(0)) title = ss.GetString(0);
                if (!ss.IsDBNull(1)) n = ss.GetInt32(1);
                if (title == xp[1]) title = rp[0];
                if (title == xp[2]) title = rp[1];
                if (title.Length > 0 && n > 0)
                {
                    if(!rtn.ContainsKey(title)) rtn.Add(title, n);
                }
            }
            return rtn;
        }



    }
}
