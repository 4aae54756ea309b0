/*
 * Reads house, parking-seat and cash-pack tables through the shared SQLite connection `conn` and
 * turns rows into positional string arrays for spreadsheet export and PDF lists. It also contains
 * one writer, which replaces every house and seat row from imported arrays inside a single
 * transaction. Each reader opens a command, walks its rows, turns NULL columns into empty strings,
 * then closes the reader and disposes the command before returning. The fee-bearing lists combine
 * stored values with FeeBox configuration and GlobalState fee calculations, so FeeBox must be
 * configured before its values are read. Callers depend on the array index positions, so column
 * order is part of each method's contract.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        /// <summary>
        /// Returns one six-element row per house, ordered by area and then by NaturalSort of the
        /// house number: house number, owner name, then sm1 to sm4. A house whose hhn is NULL is
        /// skipped completely.
        /// </summary>
        public static List<string[]> GetXlsData711()
        {
            List<string[]> list = new List<string[]>();

            SqliteCommand cmd = new SqliteCommand("select hhn,owner,cta1,sm1,sm2,sm3,sm4 FROM housemain order by area,NaturalSort(hhn)", conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                if (!dr.IsDBNull(0))
                {
                    string[] tmps = new string[6];
                    for (int i = 0; i < 6; i++) tmps[i] = "";
                    tmps[0] = dr.GetString(0);

                    if (!dr.IsDBNull(1)) tmps[1] = dr.GetString(1);
                    // Falls back to cta1 when owner is NULL or an empty string, so the name column
                    // is empty only when both owner and cta1 are empty.
                    if (tmps[1].Length == 0) if (!dr.IsDBNull(2)) tmps[1] = dr.GetString(2);

                    if (!dr.IsDBNull(3)) tmps[2] = dr.GetString(3);
                    if (!dr.IsDBNull(4)) tmps[3] = dr.GetString(4);
                    if (!dr.IsDBNull(5)) tmps[4] = dr.GetString(5);
                    if (!dr.IsDBNull(6)) tmps[5] = dr.GetString(6);

                    list.Add(tmps);
                }
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Returns five counts as strings: all houses, then seats split by own 0 or 1 and by t
        /// below 4 or equal to 4. Because count(*) always yields exactly one row, the single Read
        /// before GetString never lands on an empty result.
        /// </summary>
        public static string[] GetXlsData()
        {
            string[] sms = new string[5];

            string[] sql = new string[5];
            sql[0] = "select count(*) from housemain";
            sql[1] = "select count(*) from cfgseat where own=0 and t<4";
            sql[2] = "select count(*) from cfgseat where own=0 and t=4";
            sql[3] = "select count(*) from cfgseat where own=1 and t<4";
            sql[4] = "select count(*) from cfgseat where own=1 and t=4";

            for (int i = 0; i < 5; i++)
            {
                SqliteCommand cmd = new SqliteCommand(sql[i], conn);
                SqliteDataReader dr = cmd.ExecuteReader();
                dr.Read();
                sms[i] = dr.GetString(0);

                dr.Close();
                cmd.Dispose();
            }

            return sms;
        }

        /// <summary>
        /// Builds one 22-column export row per house in idx order. Index 0 holds a running number
        /// starting at 1. Indexes 1 to 8 hold usetype through addr1, and 14 holds payto as an ROC
        /// year-month. Indexes 9 to 13 list own-0 seat numbers for t 0 to 4. Indexes 15 to 18 and
        /// 20 list own-1 seat numbers. Index 19 is the latest own-1 payto for t below 4, and 21 is
        /// the latest for t equal to 4.
        /// </summary>
        public static List<string[]> GetXlsDataContent()
        {
            int i = 1;
            List<string[]> list = new List<string[]>();

            SqliteCommand cmd = new SqliteCommand("select idx,usetype,area,hhn,owner,cta1,ctb1,hs,addr1,payto from housemain order by idx", conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] tmps = new string[22];
                for (int j = 0; j < tmps.Length; j++) { tmps[j] = ""; }

                // Holds the ten selected columns by position, so ss[0] is the house idx, and that
                // idx is the value cfgseat.hhn is matched against in the seat queries below.
                string[] ss = new string[10];
                for (int j = 0; j < 10; j++)
                {
                    if (!dr.IsDBNull(j))
                    {
                        ss[j] = dr.GetString(j);
                    }
                    else { ss[j] = ""; }
                }

                // Swaps the codes "0" and "1" and leaves "2" and "3" as they are. Any other value
                // passes through unchanged, so an export of usetype "1" carries "0".
                switch (ss[1])
                {
                    case "0":
                        ss[1] = "1";
                        break;
                    case "1":
                        ss[1] = "0";
                        break;
                    case "2":
                        ss[1] = "2";
                        break;
                    case "3":
                        ss[1] = "3";
                        break;
                }

                tmps[0] = i.ToString();
                for (int j = 1; j < 9; j++)
                {
                    tmps[j] = ss[j];
                }
                tmps[14] = SqlFunc.TimeToRocYM(ss[9]);

                //平面:0/1 機械:2/3 機車:4  //0:自有 1:公有

                string[] ses = new string[5];
                // Runs one query per seat type t from 0 to 4, taking only own=0 seats. The sno
                // values are joined with "/" in sno order, for example "A1/A2", and a type with no
                // seats stays an empty string.
                for (int j = 0; j < 5; j++)
                {
                    ses[j] = "";
                    SqliteCommand cmdSm = new SqliteCommand("select sno from cfgseat where own=0 and t=@t and hhn=@hhn order by sno", conn);
                    cmdSm.Parameters.AddWithValue("@t", j);
                    cmdSm.Parameters.AddWithValue("@hhn", ss[0]);
                    SqliteDataReader drSm = cmdSm.ExecuteReader();
                    while (drSm.Read())
                    {
                        if (ses[j] == "")
                        {
                            if (!drSm.IsDBNull(0)) ses[j] = drSm.GetString(0);
                        }
                        else
                        {
                            if (!drSm.IsDBNull(0)) ses[j] += "/" + drSm.GetString(0);
                        }
                    }

                    tmps[9 + j] = ses[j];
                    drSm.Close();
                    cmdSm.Dispose();
                }

                // Same gathering as above, but for own=1 seats. The results are placed afterwards
                // and not inside the loop, because slot 19 is reserved for a payment date.
                string[] sesp = new string[5];
                for (int j = 0; j < 5; j++)
                {
                    sesp[j] = "";
                    SqliteCommand cmdSm = new SqliteCommand("select sno from cfgseat where own=1 and t=@t and hhn=@hhn order by sno", conn);
                    cmdSm.Parameters.AddWithValue("@t", j);
                    cmdSm.Parameters.AddWithValue("@hhn", ss[0]);
                    SqliteDataReader drSm = cmdSm.ExecuteReader();
                    while (drSm.Read())
                    {
                        if (sesp[j] == "")
                        {
                            if (!drSm.IsDBNull(0)) sesp[j] = drSm.GetString(0);
                        }
                        else
                        {
                            if (!drSm.IsDBNull(0)) sesp[j] += "/" + drSm.GetString(0);
                        }
                    }
                    drSm.Close();
                    cmdSm.Dispose();
                }
                // Types 0 to 3 go to indexes 15 to 18, and type 4 skips to index 20.
                for (int j = 0; j < 4; j++)
                {
                    tmps[15 + j] = sesp[j];
                }
                tmps[20] = sesp[4];

                // Finds the newest own=1 payto for t below 4, ignoring the '1911-01-01' value.
                // With no matching seat, HasRows is false and index 19 keeps its empty string.
                SqliteCommand cmdAcc = new SqliteCommand("select payto from cfgseat where payto!='1911-01-01' and t<4 and own=1 and hhn=@hhn order by payto desc limit 1", conn);
                cmdAcc.Parameters.AddWithValue("@hhn", ss[0]);
                SqliteDataReader drAcc = cmdAcc.ExecuteReader();
                if (drAcc.HasRows)
                {
                    drAcc.Read();
                    tmps[19] = SqlFunc.TimeToRocYM(drAcc.GetString(0));
                }
                drAcc.Close();
                cmdAcc.Dispose();

                // Same lookup restricted to t=4, filling index 21.
                SqliteCommand cmdAct = new SqliteCommand("select payto from cfgseat where payto!='1911-01-01' and t=4 and own=1 and hhn=@hhn order by payto desc limit 1", conn);
                cmdAct.Parameters.AddWithValue("@hhn", ss[0]);
                SqliteDataReader drAct = cmdAct.ExecuteReader();
                if (drAct.HasRows)
                {
                    drAct.Read();
                    tmps[21] = SqlFunc.TimeToRocYM(drAct.GetString(0));
                }
                drAct.Close();
                cmdAct.Dispose();



                list.Add(tmps);
                i++;
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Replaces the app name and size, every housemain row and every cfgseat row in one
        /// transaction, and returns 1 on commit. If any step throws, everything is rolled back, the
        /// message is logged and -1 is returned, so the old rows stay in place. House arrays use
        /// the same positions GetXlsDataContent writes at indexes 1 to 8 and 14, while index 0
        /// supplies idx.
        /// </summary>
        public static int SaveTaskMainExcelAppCfg(string[] tmps, Dictionary<int, string[]> hhns, Dictionary<int, string[]> seats)
        {
            using (SqliteTransaction ts = conn.BeginTransaction())
            {
                try
                {
                    string cmdText = "update cfgapp set cmn=@v1,cmhsize=@v2";
                    SqliteCommand cmd = new SqliteCommand(cmdText, conn);
                    cmd.Transaction = ts;
                    cmd.Parameters.AddWithValue("@v1", tmps[0]);
                    cmd.Parameters.AddWithValue("@v2", tmps[1]);
                    cmd.ExecuteNonQuery();

                    // The deletes run before the inserts and inside the same transaction, so a
                    // failed insert cannot leave the tables empty.
                    SqliteCommand cmdDelHouse = new SqliteCommand("delete from housemain", conn);
                    cmdDelHouse.Transaction = ts;
                    cmdDelHouse.ExecuteNonQuery();

                    SqliteCommand cmdDelSeat = new SqliteCommand("delete from cfgseat", conn);
                    cmdDelSeat.Transaction = ts;
                    cmdDelSeat.ExecuteNonQuery();

                    foreach (var kvp in hhns)
                    {
                        string cmdTxt = "insert into housemain (idx,usetype,area,hhn,owner,cta1,ctb1,hs,addr1,payto,payto2) " +
                            "values(@v1,@v2,@v3,@v4,@v5,@v6,@v7,@v8,@v9,@v10,@v11)";
                        SqliteCommand cmdHh = new SqliteCommand(cmdTxt, conn);
                        cmdHh.Transaction = ts;
                        cmdHh.Parameters.AddWithValue("@v1", kvp.Value[0]);
                        cmdHh.Parameters.AddWithValue("@v2", kvp.Value[1]);
                        cmdHh.Parameters.AddWithValue("@v3", kvp.Value[2]);
                        // The house number is stored upper-cased, for example "a12" becomes "A12",
                        // so later lookups see a single casing.
                        cmdHh.Parameters.AddWithValue("@v4", kvp.Value[3].ToUpper());
                        cmdHh.Parameters.AddWithValue("@v5", kvp.Value[4]);
                        cmdHh.Parameters.AddWithValue("@v6", kvp.Value[5]);
                        cmdHh.Parameters.AddWithValue("@v7", kvp.Value[6]);
                        cmdHh.Parameters.AddWithValue("@v8", kvp.Value[7]);
                        cmdHh.Parameters.AddWithValue("@v9", kvp.Value[8]);
                        // payto and payto2 both receive element 14, so the two start out equal.
                        cmdHh.Parameters.AddWithValue("@v10", kvp.Value[14]);
                        cmdHh.Parameters.AddWithValue("@v11", kvp.Value[14]);
                        cmdHh.ExecuteNonQuery();
                    }

                    foreach (var kvp in seats)
                    {
                        // Seat arrays are read as own, t, sno, hhn, cn, phone, payto. Element 6
                        // feeds both payto and payto2, and sno is upper-cased the same way the
                        // house number is.
                        string cmdTxt = "insert into cfgseat (own,t,sno,hhn,cn,phone,payto,payto2) " +
                            "values(@v1,@v2,@v3,@v4,@v5,@v6,@v7,@v8)";
                        SqliteCommand cmdSeat = new SqliteCommand(cmdTxt, conn);
                        cmdSeat.Transaction = ts;
                        cmdSeat.Parameters.AddWithValue("@v1", kvp.Value[0]);
                        cmdSeat.Parameters.AddWithValue("@v2", kvp.Value[1]);
                        cmdSeat.Parameters.AddWithValue("@v3", kvp.Value[2].ToUpper());
                        cmdSeat.Parameters.AddWithValue("@v4", kvp.Value[3]);
                        cmdSeat.Parameters.AddWithValue("@v5", kvp.Value[4]);
                        cmdSeat.Parameters.AddWithValue("@v6", kvp.Value[5]);
                        cmdSeat.Parameters.AddWithValue("@v7", kvp.Value[6]);
                        cmdSeat.Parameters.AddWithValue("@v8", kvp.Value[6]);
                        cmdSeat.ExecuteNonQuery();
                    }


                    ts.Commit();
                }
                catch (Exception ex)
                {
                    ts.Rollback();
                    ErrorFunc.LogError("SaveTaskMainExcelAppCfg:" + ex.Message, 900);
                    return -1;
                }
            }

            return 1;
        }

        /// <summary>
        /// Returns five integers. Slots 0 to 3 are cfgsm1 to cfgsm4 from the first cfgapp row,
        /// which must exist for the reads to succeed. Slot 4 is the number of supermain rows with
        /// isk=1.
        /// </summary>
        public static int[] GetCfgSM()
        {
            int[] sms = new int[5];

            string cmdTxt = "select cfgsm1,cfgsm2,cfgsm3,cfgsm4 from cfgapp";
            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            dr.Read();

            for (int i = 0; i < 4; i++)
            {
                sms[i] = dr.GetInt32(i);
            }

            dr.Close();
            cmd.Dispose();

            SqliteCommand cmd1 = new SqliteCommand("select count(*) from supermain where isk=1", conn);
            SqliteDataReader dr1 = cmd1.ExecuteReader();
            dr1.Read();

            sms[4] = dr1.GetInt32(0);

            dr1.Close();
            cmd1.Dispose();
            return sms;
        }

        /// <summary>
        /// Lists each pcashpack with its time, the number of pcash lines whose pno points at it,
        /// and its pay. Because of the inner join, a pack with no lines does not appear.
        /// </summary>
        public static List<string[]> GetPdfPcashList()
        {
            List<string[]> list = new List<string[]>();

            string cmdTxt = "SELECT a.idx,a.ttime,count(*),a.pay FROM pcashpack a,pcash b where a.idx=b.pno group by a.idx";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] tmps = new string[4];
                for (int i = 0; i < tmps.Length; i++)
                {
                    if (dr.IsDBNull(i))
                    {
                        tmps[i] = "";
                    }
                    else
                    {
                        tmps[i] = dr.GetString(i);
                    }
                }

                list.Add(tmps);
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Lists each pack with time, line count and summed outlay gold. When isDebit is true, the
        /// packs come from outlayedpack and lines are matched on dno instead of pno, so the same
        /// outlay rows are grouped by their other pack.
        /// </summary>
        public static List<string[]> GetPdfOutlayList(bool isDebit = false)
        {
            List<string[]> list = new List<string[]>();

            string cmdTxt = "SELECT a.idx,a.ttime,count(*),sum(b.gold) FROM outlaypack a,outlay b where a.idx=b.pno group by a.idx";

            if (isDebit)
                cmdTxt = "SELECT a.idx,a.ttime,count(*),sum(b.gold) FROM outlayedpack a,outlay b where a.idx=b.dno group by a.idx";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] tmps = new string[4];
                for (int i = 0; i < tmps.Length; i++)
                {
                    if (dr.IsDBNull(i))
                    {
                        tmps[i] = "";
                    }
                    else
                    {
                        tmps[i] = dr.GetString(i);
                    }
                }

                list.Add(tmps);
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Copies idx, ttime, ns, gs and tns from every incomepack row in idx order, with NULL
        /// turned into "".
        /// </summary>
        public static List<string[]> GetPdfIncomeList()
        {
            List<string[]> list = new List<string[]>();

            string cmdTxt = "SELECT idx,ttime,ns,gs,tns FROM incomepack order by idx";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] tmps = new string[5];
                for (int i = 0; i < tmps.Length; i++)
                {
                    if (dr.IsDBNull(i))
                    {
                        tmps[i] = "";
                    }
                    else
                    {
                        tmps[i] = dr.GetString(i);
                    }
                }

                list.Add(tmps);
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Lists subsistence packs in idx order with ttime, ns and gs, plus cn taken from the
        /// subsistmain row named by oidx. A pack whose oidx matches no subsistmain row is left out.
        /// </summary>
        public static List<string[]> GetPdfSubsistList()
        {
            List<string[]> list = new List<string[]>();

            string cmdTxt = "SELECT a.idx,a.ttime,a.ns,a.gs,b.cn FROM subsistpack a ,subsistmain b where a.oidx=b.idx order by a.idx";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] tmps = new string[5];
                for (int i = 0; i < tmps.Length; i++)
                {
                    if (dr.IsDBNull(i))
                    {
                        tmps[i] = "";
                    }
                    else
                    {
                        tmps[i] = dr.GetString(i);
                    }
                }

                list.Add(tmps);
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Produces a nine-column contact row per house: a running number, area, house number, cta1
        /// to cta3 and ctb1 to ctb3. The ctc columns are read but not placed in the output.
        /// </summary>
        public static List<string[]> GetPdfHouseContect()
        {
            List<string[]> list = new List<string[]>();

            string cmdTxt = "select area,hhn,cta1,cta2,cta3,ctb1,ctb2,ctb3,ctc1,ctc2,ctc3,ctd1,ctd2,ctd3 from housemain order by NaturalSort(hhn)";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            int idx = 1;
            while (dr.Read())
            {
                string[] tmps = new string[14];
                for (int i = 0; i < tmps.Length; i++)
                {
                    tmps[i] = "";
                    if (!dr.IsDBNull(i)) tmps[i] = dr.GetString(i);
                }
                string[] strs = new string[9];
                strs[0] = idx.ToString();
                strs[1] = tmps[0];
                strs[2] = tmps[1];
                strs[3] = tmps[2];
                strs[4] = tmps[3];
                strs[5] = tmps[4];
                strs[6] = tmps[5];
                strs[7] = tmps[6];
                strs[8] = tmps[7];

                // Each ctd value is trimmed and appended in parentheses to the cta value in the
                // same position. For example, cta1 "abc" with ctd1 " 123 " becomes "abc(123)", and
                // a blank ctd leaves cta unchanged.
                if (tmps[11].Trim().Length > 0) strs[3] = strs[3] + "(" + tmps[11].Trim() + ")";
                if (tmps[12].Trim().Length > 0) strs[4] = strs[4] + "(" + tmps[12].Trim() + ")";
                if (tmps[13].Trim().Length > 0) strs[5] = strs[5] + "(" + tmps[13].Trim() + ")";

                list.Add(strs);

                idx++;
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Lists seats joined to their house, which is matched on cfgseat.hhn = housemain.idx. mod
        /// 0 and 1 take own=1 seats only, with t below 4 or equal to 4. mod 2 and 3 take both own
        /// values with the same type split. arp 0 sorts by seat number and then seat idx, and any
        /// other arp sorts by NaturalSort of the house number.
        /// </summary>
        public static List<string[]> GetPdfSeat(int mod, int arp)
        {
            List<string[]> list = new List<string[]>();

            string cmdTxt = "";
            switch (mod)
            {
                case 0: cmdTxt = "select s.sno,s.t,h.hhn,s.payto,s.payto2,s.plus,h.cta1,h.ctb1,s.own from cfgseat s,housemain h where s.hhn=h.idx and s.own=1 and s.t<4"; break;
                case 1: cmdTxt = "select s.sno,s.t,h.hhn,s.payto,s.payto2,s.plus,h.cta1,h.ctb1,s.own from cfgseat s,housemain h where s.hhn=h.idx and s.own=1 and s.t=4"; break;
                case 2: cmdTxt = "select s.sno,s.t,h.hhn,s.payto,s.payto2,s.plus,h.cta1,h.ctb1,s.own from cfgseat s,housemain h where s.hhn=h.idx and s.t<4"; break;
                case 3: cmdTxt = "select s.sno,s.t,h.hhn,s.payto,s.payto2,s.plus,h.cta1,h.ctb1,s.own from cfgseat s,housemain h where s.hhn=h.idx and s.t=4"; break;
            }
            if (arp == 0)
            {
                cmdTxt += " order by s.sno,s.idx";
            }
            else
            {
                cmdTxt += " order by NaturalSort(h.hhn)";
            }

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            int idx = 1;
            while (dr.Read())
            {
                string[] tmps = new string[9];
                for (int i = 0; i < tmps.Length; i++)
                {
                    tmps[i] = "";
                    if (!dr.IsDBNull(i)) tmps[i] = dr.GetString(i);
                }

                string[] strs = new string[7];
                strs[0] = idx.ToString();
                strs[1] = tmps[0];//sno
                // Maps t to a label and then adds "-自" for own 0 or "-公" for any other own. For
                // example, t=2 with own=1 gives "機械-公".
                int tint = Convert.ToInt32(tmps[1]);
                switch (tint)
                {
                    case 0: strs[2] = "平面"; break;
                    case 1: strs[2] = "平面"; break;
                    case 2: strs[2] = "機械"; break;
                    case 3: strs[2] = "機械"; break;
                    case 4: strs[2] = "機車"; break;
                }
                int own = Convert.ToInt32(tmps[8]);
                if (own == 0)
                {
                    strs[2] += "-自";
                }
                else
                {
                    strs[2] += "-公";
                }
                strs[3] = tmps[2];//hhn
                strs[4] = tmps[6];//cta1
                // Uses ctb1 as the contact when cta1 is empty.
                if (strs[4].Length == 0) strs[4] = tmps[7];//ctb1
                strs[6] = SqlFunc.TimeToRocYM(tmps[3]);//payto
                double feePlus = SqlFunc.GetNumDoubleNoErr(tmps[5]);//plus
                // FeeBox is reset to the current configuration before each seat fee lookup. The
                // base fee for the own and type pair plus the seat's plus amount then goes through
                // GetNumRuleAcc before being formatted as an integer tag.
                FeeBox.SetTmpCfgNow(false);
                double fee = FeeBox.GetCfgSeatFee(own, tint);

                fee += feePlus;
                strs[5] = SqlFunc.GetNumTag(Convert.ToInt32(FeeBox.GetNumRuleAcc(fee)), false);

                list.Add(strs);
                idx++;
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// yms may be a single ROC year-month or a range "a-b". Only the part before the first "-"
        /// becomes the cutoff date, and only houses whose payto is earlier than that cutoff are
        /// considered.
        /// </summary>
        public static List<string[]> GetPdfPayment(string yms)
        {
            string dtm;
            if (yms.Contains("-"))
            {
                char[] sps = { '-' };
                string[] ys = yms.Split(sps);
                dtm = SqlFunc.RocToTime(ys[0]);
            }
            else
            {
                dtm = SqlFunc.RocToTime(yms);
            }

            List<string[]> list = new List<string[]>();

            string cmdTxt = "SELECT hhn, cta1, owner, gold, payto,usetype,hs,hplus1,idx,area,addr1 FROM housemain where payto< @ptime ORDER BY area,NaturalSort(hhn) ";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            cmd.Parameters.AddWithValue("@ptime", dtm);
            SqliteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
            {
                string[] tmps = new string[11];
                for (int i = 0; i < tmps.Length; i++)
                {
                    tmps[i] = "";
                    if (!dr.IsDBNull(i)) tmps[i] = dr.GetString(i);
                }

                int idx = SqlFunc.GetNumIntNoErr(tmps[8]);

                string[] strs = new string[8];
                strs[0] = tmps[1];//cta1
                if (strs[0] == "") strs[0] = tmps[2];//owner
                strs[1] = tmps[0];//hhn
                strs[2] = tmps[10];//addr1
                strs[5] = SqlFunc.TimeToRocYM(tmps[4]);//payto

                double fee = SqlFunc.GetNumDoubleNoErr(tmps[7]);//plus

                List<int> seats, accs;
                string[] ss;
                double[] plusSeats;

                // GetHouseFeeSuperNew returns a fee breakdown array for the house. This method
                // uses element 4 as the amount set against the stored gold, and elements 13 and 14
                // as the two displayed fee columns.
                string[] tmpFeeBase = GlobalState.GetHouseFeeSuperNew(SqlFunc.MBiNow(), SqlFunc.RocNowYMD(), idx, false, false, 0, true, yms, out seats, out accs, out ss, out plusSeats);

                strs[3] = SqlFunc.GetNumTag(tmpFeeBase[13], false);
                strs[4] = SqlFunc.GetNumTag(tmpFeeBase[14], false);

                int payNow = SqlFunc.GetNumIntNoErr(tmps[3]);

                // payGive is the stored gold minus element 4. A negative result is shown as its
                // absolute value, a positive one is prefixed "多收 ", and zero is shown as "0".
                int payGive = payNow - SqlFunc.GetNumIntNoErr(tmpFeeBase[4]);
                if (payGive < 0)
                {
                    strs[6] = SqlFunc.GetNumTag(payGive, false).Replace("-", "");
                }
                else if (payGive > 0)
                {
                    strs[6] = "多收 " + SqlFunc.GetNumTag(payGive, false);
                }
                else
                {
                    strs[6] = "0";
                }

                // Amount owed equals element 13 plus element 14 minus payGive. For example, 1000,
                // 200, gold 300 and element 4 of 500 give a payGive of -200 and an owe of 1400.
                // Houses whose owe is zero or below are left out of the list.
                int owe = SqlFunc.GetNumIntNoErr(tmpFeeBase[13])+ SqlFunc.GetNumIntNoErr(tmpFeeBase[14]) - payGive;
                strs[7] = SqlFunc.GetNumTag(owe, false);

                if (owe > 0)
                {
                    list.Add(strs);
                }
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }

        /// <summary>
        /// Builds one fee row per house for a prepayment period of ms months, with an optional
        /// discount tier. Column A is the monthly house fee and C is the monthly seat fee. When ms
        /// is above 0, B and the period seat fee fill indexes 6 and 7, pushing payto and the
        /// balance to 8 and 9. Index 10 gets "本月已繳" when showPayed is true and payto reaches the
        /// current month.
        /// </summary>
        public static List<string[]> GetPdfHouseFee(int ms, bool showPayed, bool hideNoPay)
        {
            FeeBox.SetTmpCfg(SqlFunc.MBiNow());
            double goldNow = 0.0;
            double rateNow = 1.0;
            bool isSeatTax = false;
            // Checks the four discount tiers from index 3 down to 0, skipping any whose month
            // threshold is 0 or below. The first tier with a threshold no greater than ms wins.
            // For thresholds [3,6,12,0] and ms 7, tiers 3 and 2 are passed over and tier 1 is
            // chosen.
            for (int i = 3; i >= 0; i--)
            {
                isSeatTax = false;
                if (FeeBox.cfgsForTmp.cfgHouseReMonths[i] <= 0) continue;

                if (ms >= FeeBox.cfgsForTmp.cfgHouseReMonths[i])
                {
                    // A tier with a positive gold gives a fixed amount taken off the period total.
                    // Otherwise its rate is divided by 10, so 9 becomes 0.9, and the rate also
                    // applies to seats when that tier's WithSeat flag is set. With no matching
                    // tier, goldNow stays 0 and rateNow stays 1, so nothing is discounted.
                    if (FeeBox.cfgsForTmp.cfgHouseReGolds[i] > 0)
                    {
                        goldNow = FeeBox.cfgsForTmp.cfgHouseReGolds[i];
                    }
                    else
                    {
                        rateNow = Convert.ToDouble(FeeBox.cfgsForTmp.cfgHouseReRate[i]) / 10.0;
                        if (FeeBox.cfgsForTmp.cfgHouseReWithSeat[i]) isSeatTax = true;
                    }
                    break;
                }
            }

            string strPayTo = "";
            // With hideNoPay set, only houses whose payto is on or after the first day of the
            // current month are listed. The filter compares against a "yyyy-MM-01" text date.
            if (hideNoPay) strPayTo = " where payto>='" + DateTime.Now.ToString("yyyy-MM") + "-01'";

            List<string[]> list = new List<string[]>();

            string cmdTxt = "SELECT hhn, cta1, owner, gold, payto,usetype,hs,hplus1,idx,area FROM housemain " + strPayTo + " ORDER BY area,NaturalSort(hhn)";

            SqliteCommand cmd = new SqliteCommand(cmdTxt, conn);
            SqliteDataReader dr = cmd.ExecuteReader();
            int icount = 1;
            while (dr.Read())
            {
                string[] tmps = new string[10];
                for (int i = 0; i < tmps.Length; i++)
                {
                    tmps[i] = "";
                    if (!dr.IsDBNull(i)) tmps[i] = dr.GetString(i);
                }

                int idx = SqlFunc.GetNumIntNoErr(tmps[8]);

                string[] strs = new string[11];
                strs[0] = icount.ToString();
                strs[1] = tmps[9];//area
                strs[2] = tmps[0];//hhn
                strs[3] = tmps[2];//owner
                if (strs[3] == "") strs[3] = tmps[1];//cta1
                double hplus1 = SqlFunc.GetNumDoubleNoErr(tmps[7]);//plus
                FeeBox.SetTmpCfgNow(false);
                // The monthly house fee comes from usetype and the hs size, and hplus1 is then
                // added.
                double fee1 = FeeBox.GetHouseFee(tmps[5], SqlFunc.GetNumDoubleNoErr(tmps[6]));
                double fee2 = 0.0;

                fee1 += hplus1;
                strs[4] = SqlFunc.GetNumTag(fee1.ToString(), false);//A

                if (ms > 0)
                {
                    if (goldNow > 0)
                    {
                        // The fixed discount is taken once from the whole period, for example a
                        // monthly fee of 1000 over 6 months with goldNow 500 gives 5500. The rate
                        // form instead multiplies, so 1000 × 6 × 0.9 gives 5400.
                        fee2 = fee1 * Convert.ToDouble(ms) - goldNow;
                    }
                    else
                    {
                        fee2 = fee1 * Convert.ToDouble(ms) * rateNow;
                    }
                    strs[6] = SqlFunc.GetNumTag(fee2.ToString(), false);//B
                }
                else
                {
                    strs[6] = "";
                }

                List<int[]> incomeSeats = GetInComeSeats(idx);
                double feeC = 0.0;
                double feeC2 = 0.0;

                // Each entry from GetInComeSeats gives a seat type index into cfgSeats and an
                // extra amount. The sum of all entries is the monthly seat fee, which passes
                // through GetSeatBase before display.
                foreach (var cr in incomeSeats)
                {
                    double feeCNow = FeeBox.cfgsForTmp.cfgSeats[cr[0]] + cr[1];

                    feeC += feeCNow;
                }
                strs[5] = SqlFunc.GetNumTag(GlobalFunc.GetSeatBase(feeC).ToString(), false);//C
                if (ms > 0)
                {
                    // The seat period total is reduced by the tier rate only when that tier set
                    // isSeatTax. A fixed-gold tier never lowers the seat total.
                    if (isSeatTax)
                    {
                        feeC2 = feeC * Convert.ToDouble(ms) * rateNow;
                        strs[7] = SqlFunc.GetNumTag(GlobalFunc.GetSeatBase(feeC2).ToString(), false);
                    }
                    else
                    {
                        feeC2 = feeC * Convert.ToDouble(ms);
                        strs[7] = SqlFunc.GetNumTag(GlobalFunc.GetSeatBase(feeC2).ToString(), false);
                    }
                }
                else
                {
                    strs[7] = "";
                }

                // When ms is 0 the period columns hold nothing, so payto and the balance move down
                // into indexes 6 and 7, overwriting the blank B slot.
                int idxa = 6, idxb = 7;
                if (ms > 0)
                {
                    idxa = 8;
                    idxb = 9;
                }
                strs[idxa] = SqlFunc.TimeToRocYM(tmps[4]);//payto

                // The stored gold is shown as a balance: a negative value appears as "少收 " with
                // its absolute value, a positive value as "多收 ", and zero as "0".
                int payGive = SqlFunc.GetNumIntNoErr(tmps[3]);
                if (payGive < 0)
                {
                    strs[idxb] = "少收 " + SqlFunc.GetNumTag(payGive, false).Replace("-", "");
                }
                else if (payGive > 0)
                {
                    strs[idxb] = "多收 " + SqlFunc.GetNumTag(payGive, false);
                }
                else
                {
                    strs[idxb] = "0";
                }
                if (showPayed) if (SqlFunc.IsMonthGreaterOrEqual(tmps[4])) strs[10] = "本月已繳";

                list.Add(strs);
                icount++;
            }

            dr.Close();
            cmd.Dispose();

            return list;
        }
    }
}
