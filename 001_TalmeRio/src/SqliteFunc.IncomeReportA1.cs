/*
 * Gathers the data for an income report PDF from the income and incomepack tables, for one pno or
 * for a list of pack ids, and returns everything through out parameters plus the x-axis list it
 * returns. It runs in a fixed order: a pass over rows with ano 711, seat totals, voucher header
 * rows, one voucher per bank item, then one pass over every income row below ano 100 that sorts
 * each row into totals and detail lists, and finally sorting and summary tables. Later phases read
 * state that earlier ones leave behind, such as the voucher counter c, zwords and zdcKindIdx, so
 * the order of the phases matters. Every query runs on the shared connection conn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        /// <summary>
        /// Fills every out parameter and returns the x-axis list cXpart1. When more than 20
        /// categories have a non-zero total, chkPdfCode is set to -999 and both the returned list
        /// and sumLists stay empty. icnos is a comma list of incomepack ids: when it yields at
        /// least one number, most queries filter on "pno in (icnos)". Otherwise they filter on pno.
        /// The bank voucher query, the remittance checks and the final sum query always use pno.
        /// </summary>
        public static List<string[]> GetInComePnoForPdfA1(int pno, string icnos, out int sums, out List<string[]> c1Part1, out int sumC1Part1, out List<string[]> c1part2, out Dictionary<int, string> kindPdfs, out Dictionary<int, List<string[]>> kindDetails, out Dictionary<int, List<string[]>> itemOthers
    , out Dictionary<int, string[]> c4Part, out List<string[]> c9Part, out List<string[]> c8Part, out List<string[]> c711Part
    , out int[] c2SeatGGSums, out int chkPdfCode, out List<string[]> sumLists)
        {
            // Each entry is trimmed and kept only if it parses as a long, and the kept entries are
            // joined again, so " 12, x,7" becomes "12,7". Because only digits reach the SQL text,
            // the ids can be spliced into the query directly. An empty or all-invalid list gives
            // "", which picks the single-pno branches below.
            icnos = string.Join(",", icnos.Split(',').Select(p => p.Trim()).Where(p => long.TryParse(p, out long _)));
            // 1 means the report can be drawn. Only the category-count check near the end changes
            // it, to -999.
            chkPdfCode = 1;
            // Running voucher number, starting at 1. Each new voucher row uses it for its "傳票"
            // label and as its key in kindPdfs, then increments it. That happens in the
            // cash/remittance/store loop, the bank group loop and the miscellaneous-income branch,
            // so voucher numbers follow that order.
            int c = 1;
            kindPdfs = new Dictionary<int, string>();
            sumLists = new List<string[]>();
            kindDetails = new Dictionary<int, List<string[]>>();
            // Map an ino to its voucher name and to its voucher number. The bank group loop fills
            // them first, and the miscellaneous-income branch reuses them, so rows with the same
            // ino share one voucher.
            Dictionary<int, string> zdcKind = new Dictionary<int, string>();
            Dictionary<int, int> zdcKindIdx = new Dictionary<int, int>();
            Dictionary<int, string> inchartD = GetInComePnoKind(pno);
            // Amount per category name, used for the x-axis totals and for the left column of
            // sumLists. The seeded keys must all differ, or Add throws. Any key read later with
            // the indexer, such as "超商繳款收入", must be among them, or the indexer throws
            // KeyNotFoundException.
            Dictionary<string, int> allmLists = new Dictionary<string, int>();
            c4Part = new Dictionary<int, string[]>();
            c9Part = new List<string[]>();
            c8Part = new List<string[]>();
            c711Part = new List<string[]>();
            c2SeatGGSums = new int[2];
            // Three buckets of category names in first-seen order. Bucket 0 holds the rows that
            // produce c4 entries, bucket 1 the rows that produce c9 entries, and bucket 2 the
            // convenience-store items. Each bucket is read later with its own count and amount
            // dictionaries.
            Dictionary<int, List<string>> kindKeys = new Dictionary<int, List<string>>();
            itemOthers = new Dictionary<int, List<string[]>>();
            // Count (mLists) and amount (mgLists) per name for bucket 0. A key is added here
            // whenever its name first enters kindKeys[0], so the later lookups always find it.
            Dictionary<string, int> mLists = new Dictionary<string, int>();
            Dictionary<string, int> mgLists = new Dictionary<string, int>();
            // Count (rLists) and amount (rsLists) per name for bucket 1, added alongside
            // kindKeys[1] in the same way.
            Dictionary<string, int> rLists = new Dictionary<string, int>();
            Dictionary<string, int> rsLists = new Dictionary<string, int>();
            // Count (snLists) and amount (nsLists) per name for bucket 2. The amount for the store
            // fee is kept negative.
            Dictionary<string, int> snLists = new Dictionary<string, int>();
            Dictionary<string, int> nsLists = new Dictionary<string, int>();
            // Maps a vno to the rowIdx of the first c4 entry made for it. Later rows with the same
            // vno are merged into that entry instead of adding a new one, and this applies across
            // the management, car, motorbike and miscellaneous branches.
            Dictionary<string, int> zBL25Lists = new Dictionary<string, int>();
            kindKeys.Add(0, new List<string>());
            kindKeys.Add(1, new List<string>());
            kindKeys.Add(2, new List<string>());
            string[] pdfBases = GetPdfReplaces();
            string[] inchartBases = GetInComeKindBase();

            // Seeds six fixed categories at 0. Their totals are then present even when no rows
            // match, and inchart7 can read three of them by index near the end.
            allmLists.Add(inchartBases[0], 0);
            allmLists.Add(pdfBases[0], 0);
            allmLists.Add(pdfBases[1], 0);
            allmLists.Add(inchartBases[3], 0);
            allmLists.Add(inchartBases[4], 0);
            allmLists.Add(inchartBases[5], 0);
            //----------------超商(c711,c71)
            int zA711Sums = 0;//金額
            // Count of store rows. zA711S1 counts every row; zA711SS1 counts only rows where x4
            // exceeds x5. zA711Gold accumulates those differences as negative numbers.
            int zA711S1 = 0;//筆數
            int zA711Gold = 0;//手續費金額
            int zA711SS1 = 0;//手續費筆數
            // Pre-pass over rows with ano 711. Their x4 values and x4 minus x5 differences are
            // added into the store totals after the main loop. These rows are left out of the main
            // pass, which only reads ano below 100.
            string cmmdj = "select vtime,vno,hhn,hhni,gold,gtime1,n1,x4,x5 from income where ano=711 and ";
            if (icnos.Length > 0)
            {
                cmmdj += "pno in (" + icnos + ")";
            }
            else
            {
                cmmdj += "pno = " + pno.ToString();
            }
            SqliteCommand cmmd = new SqliteCommand(cmmdj, conn);
            SqliteDataReader reader = cmmd.ExecuteReader();
            while (reader.Read())
            {
                // Defaults keep gold, x4 and x5 at "0" and the rest at "", so a NULL column still
                // parses as a number below.
                string[] c711 = new string[]{"","","","","0","","","0","0"};
                if (!reader.IsDBNull(0)) c711[0] = SqlFunc.TimeToRocMD(reader.GetString(0));//建檔時間
                if (!reader.IsDBNull(1)) c711[1] = reader.GetString(1);//條碼
                if (!reader.IsDBNull(2)) c711[2] = reader.GetString(2);//hhn
                if (!reader.IsDBNull(3))
                {
                    c711[3] = reader.GetString(3);//hhni
                    // The raw hhni is replaced by index 1 of the house lookup. The stored row
                    // therefore shows the looked-up value, not the id.
                    string[] hishounos = GetHouseForPdf(SqlFunc.GetNumIntNoErr(c711[3]));
                    c711[3] = hishounos[1];
                }
                if (!reader.IsDBNull(4)) c711[4] = reader.GetString(4);//gold
                if (!reader.IsDBNull(5)) c711[5] = reader.GetString(5);//gtime1
                if (!reader.IsDBNull(6)) c711[6] = reader.GetString(6);//n1
                if (!reader.IsDBNull(7)) c711[7] = reader.GetString(7);//x4
                if (!reader.IsDBNull(8)) c711[8] = reader.GetString(8);//x5
                // Every row adds its x4 to the store total, even when x4 is 0, and the row count
                // goes up by one either way.
                zA711Sums += SqlFunc.GetNumIntNoErr(c711[7]);
                zA711S1++;
                int t11 = SqlFunc.GetNumIntNoErr(c711[7]);
                int t12 = SqlFunc.GetNumIntNoErr(c711[8]);
                // A fee is only taken when x4 is positive and exceeds x5. For example, x4 1000 and
                // x5 985 give df 15, so zA711Gold drops by 15, zA711SS1 rises by 1, and c711[6]
                // becomes "15". If x5 is larger, df is negative: nothing is subtracted, but
                // c711[6] still shows the absolute gap.
                if (t11 > 0)
                {
                    int df = t11 - t12;
                    if (df > 0)
                    {
                        zA711Gold -= df;
                        zA711SS1++;
                    }
                    // This overwrites the n1 value read above, but only for rows with a positive
                    // x4.
                    c711[6] = Math.Abs(df).ToString();//差額
                }
                c711Part.Add(c711);
            }
            reader.Close();
            cmmd.Dispose();
            // The indexer assigns rather than adds, so the keys need not exist yet. The fee key
            // only joins bucket 2 when at least one row had a fee. The main loop later checks
            // Contains before adding these names again.
            if (zA711Sums > 0)
            {
                snLists["管理費(含清潔費)"] = zA711S1;
                nsLists["管理費(含清潔費)"] = zA711Sums;
                snLists["超商繳款手續費"] = zA711SS1;
                nsLists["超商繳款手續費"] = zA711Gold;
                kindKeys[2].Add("管理費(含清潔費)");
                if (zA711SS1 > 0) kindKeys[2].Add("超商繳款手續費");
            }
            //----------------
            string sqlSeat;
            // The first query counts rows where any of ms3, ms4, mp3 or mp4 is positive. The
            // second sums those four columns, with ifnull so an empty match gives 0 and not NULL.
            string sqlSeatGG;
            SqliteCommand zxa;
            if (icnos.Length > 0)
            {
                sqlSeat = "SELECT count(*) FROM income where (ms3>0 or ms4>0 or mp3>0 or mp4>0) and pno in (" + icnos + ")";
                sqlSeatGG = "SELECT ifnull(sum(ms3),0),ifnull(sum(ms4),0),ifnull(sum(mp3),0),ifnull(sum(mp4),0) FROM income where pno in (" + icnos + ")";
            }
            else
            {
                sqlSeat = "SELECT count(*) FROM income where (ms3>0 or ms4>0 or mp3>0 or mp4>0) and pno=" + pno.ToString();
                sqlSeatGG = "SELECT ifnull(sum(ms3),0),ifnull(sum(ms4),0),ifnull(sum(mp3),0),ifnull(sum(mp4),0) FROM income where pno=" + pno.ToString();
            }
            zxa = new SqliteCommand(sqlSeat, conn);
            SqliteDataReader zSeat1Reader = zxa.ExecuteReader();
            // count(*) always returns one row, so Read needs no HasRows guard here.
            zSeat1Reader.Read();
            c2SeatGGSums[0] = zSeat1Reader.GetInt32(0);
            zSeat1Reader.Close();
            zxa.Dispose();
            SqliteCommand zxaGG;
            SqliteDataReader zSeatGGReader;
            zxaGG = zxaGG = new SqliteCommand(sqlSeatGG, conn);
            zSeatGGReader = zxaGG.ExecuteReader();
            if (zSeatGGReader.HasRows)
            {
                zSeatGGReader.Read();
                // c2SeatGGSums[1] is the four sums added together, for example 120+0+30+0 = 150.
                // It stays 0 if the reader has no rows.
                c2SeatGGSums[1] = zSeatGGReader.GetInt32(0) + zSeatGGReader.GetInt32(1) + zSeatGGReader.GetInt32(2) + zSeatGGReader.GetInt32(3);
            }
            zSeatGGReader.Close();
            zxaGG.Dispose();
            //--------------------以下為正式收款與銀行收款
            string zwords = "";
            // Holds the total number of rows across the c1Part1 header entries: row counts in
            // single-pno mode, or each pack's ns in icnos mode.
            sumC1Part1 = 0;
            c1Part1 = new List<string[]>();
            // Each row pairs a label with its SQL. Row 0 is filled, but the loop below starts at
            // 1, so only the cash, remittance and store rows are queried.
            string[,] c2BaseData = new string[4, 2];
            if (icnos.Length == 0)
            {
                c2BaseData[0, 0] = "住戶暫收合計";
                c2BaseData[0, 1] = "select ifnull(sum(gold),0) from housemain where gold<0";
                c2BaseData[1, 0] = "現金(收據)收入";
                c2BaseData[2, 0] = "匯款收入";
                c2BaseData[3, 0] = "超商收入";
                // Each query returns a count and a sum over non-fake rows for this pno. The t, ino
                // and ano filters split the rows into cash receipts, remittances and store
                // payments.
                c2BaseData[1, 1] = "select  count(*),ifnull(sum(gold),0) from income where fake=0 and t<4 and ino<=1 and pno=" + pno.ToString();
                c2BaseData[2, 1] = "select  count(*),ifnull(sum(gold),0) from income where fake=0 and t>5 and t<11 and ino<=1 and ano<100 and pno=" + pno.ToString();
                c2BaseData[3, 1] = "select  count(*),ifnull(sum(gold),0) from income where fake=0 and (t=711 or ano=711) and pno=" + pno.ToString();
                string c2BaseC14 = "select  count(*) from income where fake=0 and t=9 and pno=" + pno.ToString();
                // Each category with rows becomes one c1Part1 entry, shaped as label, count, sum
                // and voucher label, and takes the next voucher number.
                for (int c2BaseCC = 1; c2BaseCC < 4; c2BaseCC++)
                {
                    SqliteCommand zC14 = new SqliteCommand(c2BaseData[c2BaseCC, 1], conn);
                    SqliteDataReader zC14Reader = zC14.ExecuteReader();
                    if (zC14Reader.HasRows)
                    {
                        zC14Reader.Read();
                        string[] c14xs1 = new string[]{"","","",""};
                        c14xs1[0] = c2BaseData[c2BaseCC, 0];
                        int c2KA = zC14Reader.GetInt32(0);
                        // An empty category takes no voucher number and adds no row. This continue
                        // jumps past the Close and Dispose calls at the end of the loop body.
                        if (c2KA == 0) continue;
                        if (!zC14Reader.IsDBNull(0))
                        {
                            c14xs1[1] = c2KA.ToString();
                            sumC1Part1 = sumC1Part1 + c2KA;
                        }
                        if (!zC14Reader.IsDBNull(1)) c14xs1[2] = zC14Reader.GetString(1);
                        // The label uses c before it is incremented below, so the first emitted
                        // category gets "傳票1".
                        c14xs1[3] = "傳票" + c.ToString();
                        if (c2BaseCC == 1) kindPdfs.Add(c, "收據");
                        if (c2BaseCC == 2)
                        {
                            bool c2BaseC2Chk = false;
                            // A remittance voucher is kept when at least one row has pt 1 and ino
                            // 1. Otherwise it is dropped when every remittance row counted above
                            // is a t 9 row, since those are grouped per bank below.
                            string c2BaseC16 = "select count(*) from income where fake=0 and pt=1 and ino=1 and pno=" + pno.ToString();
                            SqliteCommand zC15 = new SqliteCommand(c2BaseC16, conn);
                            SqliteDataReader zC16Reader = zC15.ExecuteReader();
                            if (zC16Reader.HasRows)
                            {
                                zC16Reader.Read();
                                int zC16Cnt = zC16Reader.GetInt32(0);
                                zC16Reader.Close();
                                zC15.Dispose();
                                if (zC16Cnt > 0)
                                {
                                    c2BaseC2Chk = true;
                                }
                            }
                            if (!c2BaseC2Chk)
                            {
                                SqliteCommand zC17 = new SqliteCommand(c2BaseC14, conn);
                                SqliteDataReader zC17Reader = zC17.ExecuteReader();
                                if (zC17Reader.HasRows)
                                {
                                    zC17Reader.Read();
                                    int zC17Cnt = zC17Reader.GetInt32(0);
                                    zC17Reader.Close();
                                    zC17.Dispose();
                                    // Skipping here leaves c unchanged and leaves zwords empty, so
                                    // later miscellaneous rows with ino 1 get no voucher name.
                                    if (zC17Cnt == c2KA) continue;
                                }
                            }
                            kindPdfs.Add(c, "匯款");
                            // Remembers the remittance voucher label, for example "傳票2".
                            // Miscellaneous rows with ino 1 are later tagged with it through
                            // nameChartN.
                            zwords = c14xs1[3];
                        }
                        if (c2BaseCC == 3) kindPdfs.Add(c, "超商繳款");
                        // c only advances for rows that are kept, so voucher numbers stay
                        // contiguous.
                        c++;
                        c1Part1.Add(c14xs1);
                    }
                    zC14Reader.Close();
                    zC14.Dispose();
                }
            }
            else
            {
                // In pack mode each selected incomepack row becomes one header entry: date plus a
                // daily-report label with tns, ns as the count column and gs as the amount column.
                // No voucher numbers are assigned, so c stays 1 for the phases that follow.
                string ss1 = "select gs,ns,ttime,tns,logtime from incomepack where idx in (" + icnos + ") order by idx";
                SqliteCommand scmd = new SqliteCommand(ss1, conn);
                SqliteDataReader sddr = scmd.ExecuteReader();
                while (sddr.Read())
                {
                    string[] sitem1 = new string[] { "", "", "", "" };
                    // Adds the pack's ns, read as an integer, to sumC1Part1. The same value is
                    // also stored as a string in sitem1[1].
                    sumC1Part1 = sumC1Part1 + sddr.GetInt32(1);
                    sitem1[0] = SqlFunc.TimeToRocMD(sddr.GetString(4)) + " 日報表(" + SqlFunc.GetCSNum(sddr.GetInt32(3)) + ")";
                    sitem1[1] = sddr.GetString(1);
                    sitem1[2] = sddr.GetString(0);
                    c1Part1.Add(sitem1);
                }
            }
            //---------------------------------
            string c1part2X2 = "select ino,count(*),sum(gold) from income where t=9 and pno=" + pno.ToString() + " group by ino";
            // One row per bank ino among this pno's t 9 rows, each with its count and sum. Each
            // bank gets its own voucher number after those given above.
            SqliteCommand zC18 = new SqliteCommand(c1part2X2, conn);
            SqliteDataReader zC18Reader = zC18.ExecuteReader();
            while (zC18Reader.Read())
            {
                int zC18x1 = zC18Reader.GetInt32(0);//匯款銀行代號
                // ino 1 is left out here. It belongs to the single remittance voucher handled
                // above, whose label sits in zwords.
                if (zC18x1 == 1) continue;
                string zC18x2 = "";
                // A bank ino not found in inchartD gets an empty name but still receives a voucher
                // number.
                if (inchartD.ContainsKey(zC18Reader.GetInt32(0))) zC18x2 = inchartD[zC18Reader.GetInt32(0)];
                string[] zC17Items = new string[] { "", "", "", "" };
                zC17Items[0] = zC18x2;
                zC17Items[1] = zC18Reader.GetString(1);
                zC17Items[2] = zC18Reader.GetString(2);
                zC17Items[3] = "傳票" + c.ToString();
                c1Part1.Add(zC17Items);
                // Add would throw on a repeated ino, but GROUP BY ino yields each ino once.
                zdcKindIdx.Add(zC18x1, c);
                zdcKind.Add(zC18x1, zC18x2);
                kindPdfs.Add(c, zC18x2);
                c++;
            }
            zC18Reader.Close();
            zC18.Dispose();
            //--------------------開始彙整報表資料
            int rowIdx = 0;
            // The row totals are gathered in three dictionaries: allmsLists keeps the row count
            // per category, msLists the amount, and allmLists the amount used for the x-axis. The
            // keys seeded next exist before any += on them, and they reach c1part2 only if their
            // count ends above 0.
            c1part2 = new List<string[]>();
            Dictionary<string, int> allmsLists = new Dictionary<string, int>();
            Dictionary<string, int> msLists = new Dictionary<string, int>();
            // Category name to voucher label, shown in the fourth column of c1part2. Only the
            // miscellaneous-income branch fills it.
            Dictionary<string, string> nameChartN = new Dictionary<string, string>();
            allmsLists.Add("管理費(含清潔費)", 0);
            msLists.Add("管理費(含清潔費)", 0);
            allmsLists.Add(pdfBases[0], 0);
            msLists.Add(pdfBases[0], 0);
            allmsLists.Add(pdfBases[1], 0);
            msLists.Add(pdfBases[1], 0);
            allmsLists.Add("超商繳款收入", 0);
            msLists.Add("超商繳款收入", 0);
            allmsLists.Add("超商手續費", 0);
            msLists.Add("超商手續費", 0);
            allmsLists.Add("其他收入", 0);
            msLists.Add("其他收入", 0);
            sums = 0;
            // GlobalState.pdforderbyNo switches the sort to voucher number first. This order also
            // decides rowIdx, and so which row of a repeated vno becomes the merge target.
            string cmdms1 = "vtime,vno";
            if (GlobalState.pdforderbyNo) cmdms1 = "vno,vtime";
            SqliteCommand cmmd1 = null;
            string rstr3;
            if (icnos.Length > 0)
            {
                // Column positions used through s1Sums: 0 t, 1 iname, 2 pt, 3 gold, 10 x4, 11 x5,
                // 12 ino, 13 vtime, 14 vno, 15 an, 16 md, 17 note, 18 snoi, 19 x3, 20 vno again,
                // 22 hhni, 23 ty, 25 fake, 26-30 ms1 to ms5, 31 rg, 32 de, 33 n1.
                rstr3 = "SELECT t,iname,pt,gold,g1,g2,g3,g4,g5,g6,x4,x5,ino,vtime,vno,an,md,note,snoi,x3,vno,ish,hhni,ty,tno,fake,ms1,ms2,ms3,ms4,ms5,rg,de,n1 FROM income where ano<100 and pno in (" + icnos + ") order by " + cmdms1;
            }
            else
            {
                rstr3 = "SELECT t,iname,pt,gold,g1,g2,g3,g4,g5,g6,x4,x5,ino,vtime,vno,an,md,note,snoi,x3,vno,ish,hhni,ty,tno,fake,ms1,ms2,ms3,ms4,ms5,rg,de,n1 FROM income where ano<100 and pno=" + pno.ToString() + " order by " + cmdms1;
            }
            cmmd1 = new SqliteCommand(rstr3, conn);
            SqliteDataReader reader1 = cmmd1.ExecuteReader();
            while (reader1.Read())
            {
                rowIdx++;
                // Each row is copied into 34 strings with NULL as "", so the string comparisons
                // below never meet null.
                string[] s1Sums = new string[34];
                for (int q = 0; q < s1Sums.Length; q++)
                {
                    if (reader1.IsDBNull(q))
                    {
                        s1Sums[q] = "";
                    }
                    else
                    {
                        s1Sums[q] = reader1.GetString(q);
                    }
                }
                // rowIdx counts every row read, including rows that match no branch. The keys in
                // c4Part are therefore increasing but can have gaps.
                int z1hishouno = SqlFunc.GetNumIntNoErr(s1Sums[22]);
                int z1gold = SqlFunc.GetNumIntNoErr(s1Sums[3]);
                #region 管理費收據
                // The branches are tested in order, so fake rows with t 0 to 3 are caught first
                // and never reach the totals below. The management, car and motorbike branches
                // then accept their t value with any fake, since fake 1 was already taken. Rows
                // matching no branch, such as t 6 with fake 1, only advance rowIdx.
                if (s1Sums[0] == "0" && s1Sums[25] == "1")
                {
                    // c4 layout: 0 date, 1 vno, 2 an, 3 and 4 house lookup, 5 description, 6 shown
                    // amount, 7 voucher label, 8 running raw amount, 9 gold minus rg, 10 merged
                    // flag. Fake rows show "--" and 0 and never merge.
                    string[] c4 = new string[11];
                    string[] c7hishounos = GetHouseForPdf(z1hishouno);
                    c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c4[1] = s1Sums[14];
                    c4[2] = s1Sums[15];
                    c4[3] = c7hishounos[0];
                    c4[4] = c7hishounos[1];
                    c4[5] = "管理費";
                    // The cleaning suffix is added when any of ms1 to ms5 is positive. The same
                    // test appears in both management branches below.
                    if (SqlFunc.GetNumIntNoErr(s1Sums[26]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[27]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[28]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[29]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[30]) > 0)
                        c4[5] += "(含清潔費)";
                    // The description carries the formatted md period and the gold amount inside a
                    // cheque marker, since this fake row shows "--" as its amount.
                    c4[5] += SqlFunc.MBisToRocYMFocus(s1Sums[16]) + "《支票$" + s1Sums[3] + "》";
                    if (s1Sums[33].Trim().Length > 0)
                    {
                        c4[5] += "(" + s1Sums[33] + ")";
                    }
                    c4[6] = "--";
                    c4[7] = "";
                    c4[8] = "0";
                    c4[9] = "";
                    c4[10] = "0";
                    // Add throws on a repeated key, but rowIdx grows by one on every row, so it
                    // never repeats.
                    c4Part.Add(rowIdx, c4);
                }
                    #endregion
                #region 汽車費收據
                else if (s1Sums[0] == "1" && s1Sums[25] == "1")
                {
                    string[] c4 = new string[11];
                    string[] c7hishounos = GetHouseForPdf(z1hishouno);
                    c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c4[1] = s1Sums[14];
                    c4[2] = s1Sums[15];
                    c4[3] = c7hishounos[0];
                    c4[4] = c7hishounos[1];
                    c4[5] = "汽車費" + SqlFunc.MBisToRocYMFocus(s1Sums[16]) + "《支票$" + s1Sums[3] + "》";
                    c4[6] = "--";
                    c4[7] = "";
                    c4[8] = "0";
                    c4[9] = "";
                    c4[10] = "0";
                    c4Part.Add(rowIdx, c4);
                }
                    #endregion
                #region 機車費收據
                else if (s1Sums[0] == "2" && s1Sums[25] == "1")
                {
                    string[] c4 = new string[11];
                    string[] c7hishounos = GetHouseForPdf(z1hishouno);
                    c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c4[1] = s1Sums[14];
                    c4[2] = s1Sums[15];
                    c4[3] = c7hishounos[0];
                    c4[4] = c7hishounos[1];
                    c4[5] = "機車費" + SqlFunc.MBisToRocYMFocus(s1Sums[16]) + "《支票$" + s1Sums[3] + "》";
                    c4[6] = "--";
                    c4[7] = "";
                    c4[8] = "0";
                    c4[9] = "";
                    c4[10] = "0";
                    c4Part.Add(rowIdx, c4);
                }
                    #endregion
                #region 雜項收據
                else if (s1Sums[0] == "3" && s1Sums[25] == "1")
                {
                    string[] c4 = new string[11];
                    string[] c7hishounos = GetHouseForPdf(z1hishouno);
                    c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c4[1] = s1Sums[14];
                    c4[2] = s1Sums[15];
                    c4[3] = c7hishounos[0];
                    c4[4] = c7hishounos[1];
                    c4[5] = s1Sums[1] + "《支票$" + s1Sums[3] + "》";
                    if (s1Sums[17].Trim().Length > 0)
                    {
                        c4[5] += "(" + s1Sums[17].Trim() + ")";
                    }
                    c4[6] = "--";
                    c4[7] = "";
                    c4[8] = "0";
                    c4[9] = "";
                    c4[10] = "0";
                    c4Part.Add(rowIdx, c4);
                }
                    #endregion
                #region 超商繳款
                else if (s1Sums[0] == "711" && s1Sums[25] == "0")
                {
                    // Store rows found in the main pass add x4 to the store total and count one
                    // row under management in bucket 2.
                    allmLists["超商繳款收入"] = allmLists["超商繳款收入"] + SqlFunc.GetNumIntNoErr(s1Sums[10]);
                    sums = sums + SqlFunc.GetNumIntNoErr(s1Sums[10]);
                    allmsLists["超商繳款收入"] += 1;
                    msLists["超商繳款收入"] += SqlFunc.GetNumIntNoErr(s1Sums[10]);
                    // The pre-pass may already have created these keys. Checking kindKeys first
                    // keeps the name from appearing twice. If snLists already holds the key
                    // without a kindKeys entry, Add would throw, but both are set together here
                    // and in the pre-pass.
                    if (!kindKeys[2].Contains("管理費(含清潔費)"))
                    {
                        kindKeys[2].Add("管理費(含清潔費)");
                        snLists.Add("管理費(含清潔費)", 0);
                        nsLists.Add("管理費(含清潔費)", 0);
                    }
                    snLists["管理費(含清潔費)"] += 1;
                    nsLists["管理費(含清潔費)"] += SqlFunc.GetNumIntNoErr(s1Sums[10]);
                    // The fee is x4 minus x5, taken only when positive. For example, x4 500 and x5
                    // 490 take 10 off the fee total, off sums and off the bucket 2 fee amount.
                    int df1 = SqlFunc.GetNumIntNoErr(s1Sums[10]) - SqlFunc.GetNumIntNoErr(s1Sums[11]);
                    if (df1 > 0)
                    {
                        allmLists["超商手續費"] = allmLists["超商手續費"] - df1;
                        sums = sums - df1;
                        allmsLists["超商手續費"] += 1;
                        msLists["超商手續費"] -= df1;
                        if (!kindKeys[2].Contains("超商繳款手續費"))
                        {
                            kindKeys[2].Add("超商繳款手續費");
                            if (!snLists.ContainsKey("超商繳款手續費")) snLists.Add("超商繳款手續費", 0);
                            if (!nsLists.ContainsKey("超商繳款手續費")) nsLists.Add("超商繳款手續費", 0);
                        }
                        snLists["超商繳款手續費"] += 1;
                        nsLists["超商繳款手續費"] -= df1;
                    }
                    // c8 layout: date, x3, two house fields, vno, x4, x4 minus x5, x5 and an empty
                    // note. The difference is written even when it is zero or negative.
                    string[] c8 = new string[9];
                    string[] c7hishounos = GetHouseForPdf(z1hishouno);
                    c8[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c8[1] = s1Sums[19];//繳款明細
                    c8[2] = c7hishounos[0];
                    c8[3] = c7hishounos[1];
                    c8[4] = s1Sums[14];
                    c8[5] = s1Sums[10];
                    c8[6] = (SqlFunc.GetNumIntNoErr(s1Sums[10]) - SqlFunc.GetNumIntNoErr(s1Sums[11])).ToString();
                    c8[7] = s1Sums[11];
                    c8[8] = "";
                    c8Part.Add(c8);
                }
                    #endregion
                #region 管理費
                else if (s1Sums[0] == "0" || (s1Sums[0] == "6" && s1Sums[25] == "0"))
                {
                    // t 0 rows, and non-fake t 6 rows, add to the management total. t 0 then
                    // produces a receipt row in c4 under bucket 0, while t 6 produces a transfer
                    // row in c9 under bucket 1.
                    allmLists["管理費(含清潔費)"] = allmLists["管理費(含清潔費)"] + z1gold;
                    sums = sums + z1gold;
                    allmsLists["管理費(含清潔費)"] += 1;
                    msLists["管理費(含清潔費)"] += z1gold;
                    if (s1Sums[0] == "0")
                    {
                        if (!kindKeys[0].Contains("管理費(含清潔費)"))
                        {
                            kindKeys[0].Add("管理費(含清潔費)");
                            mLists.Add("管理費(含清潔費)", 0);
                            mgLists.Add("管理費(含清潔費)", 0);
                        }
                        mLists["管理費(含清潔費)"] += 1;
                        mgLists["管理費(含清潔費)"] += z1gold;
                        string[] c4 = new string[11];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        c4[1] = s1Sums[14];
                        c4[2] = s1Sums[15];
                        c4[3] = c7hishounos[0];
                        c4[4] = c7hishounos[1];
                        string curyearmon = "";
                        if (s1Sums[16].Length > 0)
                        {
                            curyearmon = "管理費";
                        }
                        else
                        {
                            curyearmon = "繳費";
                        }
                        if (SqlFunc.GetNumIntNoErr(s1Sums[26]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[27]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[28]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[29]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[30]) > 0)
                            curyearmon += "(含清潔費)";
                        curyearmon += SqlFunc.MBisToRocYMFocus(s1Sums[16]);
                        if (s1Sums[32] == "1") curyearmon += "(含折抵)";
                        if (s1Sums[33].Trim().Length > 0)
                        {
                            curyearmon += "(" + s1Sums[33] + ")";
                        }
                        c4[7] = "";
                        // Column 9 holds gold minus rg. It is set only when the entry is created;
                        // a merge updates columns 5, 6, 8 and 10 but leaves it alone.
                        c4[9] = SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(s1Sums[3]) - SqlFunc.GetNumIntNoErr(s1Sums[31]), true);
                        // The first row for a vno creates the entry and records its rowIdx. Rows
                        // after it merge into that entry, even when they come from the car,
                        // motorbike or miscellaneous branch.
                        if (!zBL25Lists.ContainsKey(s1Sums[20]))
                        {
                            c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                            c4[8] = s1Sums[3];
                            c4[10] = "0";
                            c4[5] = curyearmon;
                            c4Part.Add(rowIdx, c4);
                            zBL25Lists.Add(s1Sums[20], rowIdx);
                        }
                        else
                        {
                            // Merge example: an existing entry of 500 and a new row of 300. The
                            // running total in column 8 becomes 800 and column 6 shows it. On the
                            // first merge the old description also gets the old shown amount in
                            // brackets, then the new line with "(300)" is added.
                            int zBL2501 = zBL25Lists[s1Sums[20]];
                            string[] c4zBL25 = c4Part[zBL2501];
                            string c4zBL25gold = c4zBL25[6];
                            int c4zBL25goldSums = SqlFunc.GetNumIntNoErr(c4zBL25[8]);
                            c4zBL25goldSums += SqlFunc.GetNumIntNoErr(s1Sums[3]);
                            c4zBL25[6] = SqlFunc.GetNumTag(c4zBL25goldSums, false);
                            c4zBL25[8] = c4zBL25goldSums.ToString();
                            // The flag in column 10 makes the first row's own amount appear only
                            // once, however many rows merge later.
                            if (c4zBL25[10] == "0")
                            {
                                c4zBL25[5] = c4zBL25[5] + "(" + c4zBL25gold + ")";
                            }
                            // If the entry already mentions management, the new line goes below
                            // it. Otherwise the new line goes on top, which keeps management text
                            // first in the merged description.
                            if (c4zBL25[5].Contains("管理費"))
                            {
                                c4zBL25[5] += "\r\n" + curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")";
                            }
                            else
                            {
                                string _s1 = c4zBL25[5];
                                c4zBL25[5] = curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")\r\n" + _s1;
                            }
                            c4zBL25[10] = "1";
                            c4Part[zBL2501] = c4zBL25;
                        }
                    }
                    else
                    {
                        // Non-receipt management rows are counted in bucket 1 and listed in c9.
                        if (!kindKeys[1].Contains("管理費(含清潔費)"))
                        {
                            kindKeys[1].Add("管理費(含清潔費)");
                            rLists.Add("管理費(含清潔費)", 0);
                            rsLists.Add("管理費(含清潔費)", 0);
                        }
                        rLists["管理費(含清潔費)"] += 1;
                        rsLists["管理費(含清潔費)"] += z1gold;
                        // c9 layout: 0 date, 1 passbook or cheque text, 2 and 3 house lookup, 4
                        // description, 5 gold, 6 voucher label. c9Part is later sorted by column
                        // 0.
                        string[] c9 = new string[8];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c9[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        // A ty of 1 or 7 marks the cheque-clearing text. Otherwise t 6 shows the
                        // an column, and any other case leaves the text empty; this branch has no
                        // later fallback.
                        if (s1Sums[23] == "1" || s1Sums[23] == "7")//代收支票
                        {
                            c9[1] = "支票兌現";
                        }
                        else if (s1Sums[0] == "6")//管理費抵扣時，存摺號碼欄輸入存摺號碼或資料夾號碼。
                        {
                            c9[1] = s1Sums[15];
                        }
                        else
                        {
                            c9[1] = "";
                        }
                        c9[2] = c7hishounos[0];
                        c9[3] = c7hishounos[1];
                        if (s1Sums[16].Length > 0)
                        {
                            c9[4] = "管理費";
                        }
                        else
                        {
                            c9[4] = "繳費";
                        }
                        if (SqlFunc.GetNumIntNoErr(s1Sums[26]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[27]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[28]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[29]) > 0 || SqlFunc.GetNumIntNoErr(s1Sums[30]) > 0)
                            c9[4] += "(含清潔費)";
                        c9[4] += SqlFunc.MBisToRocYMFocus(s1Sums[16]);
                        if (s1Sums[33].Trim().Length > 0)
                        {
                            c9[4] += "(" + s1Sums[33] + ")";
                        }
                        c9[5] = s1Sums[3];
                        c9[6] = "";
                        c9Part.Add(c9);
                    }
                }
                    #endregion
                #region 汽車租金
                else if (s1Sums[0] == "1" || (s1Sums[0] == "7" && s1Sums[25] == "0"))
                {
                    // Car rent works like management: t 1 becomes a c4 receipt in bucket 0, and
                    // non-fake t 7 becomes a c9 row in bucket 1. Both add gold to the pdfBases[0]
                    // total.
                    allmLists[pdfBases[0]] = allmLists[pdfBases[0]] + z1gold;
                    sums = sums + z1gold;
                    allmsLists[pdfBases[0]] += 1;
                    msLists[pdfBases[0]] += z1gold;
                    //以上為匯總,以下為次總與細項
                    if (s1Sums[0] == "1")
                    {
                        if (!kindKeys[0].Contains(pdfBases[0]))
                        {
                            kindKeys[0].Add(pdfBases[0]);
                            mLists.Add(pdfBases[0], 0);
                            mgLists.Add(pdfBases[0], 0);
                        }
                        mLists[pdfBases[0]] += 1;
                        mgLists[pdfBases[0]] += z1gold;
                        string[] c4 = new string[11];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        c4[1] = s1Sums[14];
                        c4[2] = s1Sums[15];
                        c4[3] = c7hishounos[0];
                        c4[4] = c7hishounos[1];
                        // The snoi field is a comma list, and its entry count is shown with "位",
                        // so "3,5,8" gives " (3位)".
                        if (s1Sums[18].Length > 0)
                        {
                            string[] Lic7hs1 = s1Sums[18].Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            c4[5] += " (" + Lic7hs1.Length.ToString() + "位)";
                        }
                        c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                        c4[7] = "";
                        c4[9] = SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(s1Sums[3]) - SqlFunc.GetNumIntNoErr(s1Sums[31]), true);
                        c4[10] = "0";
                        // The description here is pdfBases[0] plus the md period, with the note
                        // cut by SqlFunc.GetStringMaxWidth at width 10. It becomes column 5 when
                        // the entry is new, or the added line when it merges.
                        string curyearmon = pdfBases[0] + SqlFunc.MBisToRocYMFocus(s1Sums[16]);
                        if (s1Sums[17].Length > 0) curyearmon = curyearmon + "(" + SqlFunc.GetStringMaxWidth(s1Sums[17], 10,false) + ")";
                        if (!zBL25Lists.ContainsKey(s1Sums[20]))
                        {
                            c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                            c4[8] = s1Sums[3];
                            c4[5] = curyearmon;
                            c4[10] = "0";
                            c4Part.Add(rowIdx, c4);
                            zBL25Lists.Add(s1Sums[20], rowIdx);
                        }
                        else
                        {
                            int zBL2501 = zBL25Lists[s1Sums[20]];
                            string[] c4zBL25 = c4Part[zBL2501];
                            string c4zBL25gold = c4zBL25[6];
                            int c4zBL25goldSums = SqlFunc.GetNumIntNoErr(c4zBL25[8]);
                            c4zBL25goldSums += SqlFunc.GetNumIntNoErr(s1Sums[3]);
                            c4zBL25[6] = SqlFunc.GetNumTag(c4zBL25goldSums, false);
                            c4zBL25[8] = c4zBL25goldSums.ToString();
                            if (c4zBL25[10] == "0")
                            {
                                c4zBL25[5] = c4zBL25[5] + "(" + c4zBL25gold + ")";
                            }
                            if (c4zBL25[5].Contains("管理費"))
                            {
                                c4zBL25[5] = c4zBL25[5] + "\r\n" + curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")";
                            }
                            else
                            {
                                string _s1 = c4zBL25[5];
                                c4zBL25[5] = curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")\r\n" + _s1;
                            }
                            c4zBL25[10] = "1";
                            c4Part[zBL2501] = c4zBL25;
                        }
                    }
                    else
                    {
                        if (!kindKeys[1].Contains(pdfBases[0]))
                        {
                            kindKeys[1].Add(pdfBases[0]);
                            rLists.Add(pdfBases[0], 0);
                            rsLists.Add(pdfBases[0], 0);
                        }
                        rLists[pdfBases[0]] += 1;
                        rsLists[pdfBases[0]] += z1gold;
                        string[] c9 = new string[8];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c9[0] = SqlFunc.TimeToRocMD( s1Sums[13]  );
                        if (s1Sums[0] == "7")
                        {
                            c9[1] = s1Sums[15];
                        }
                        else if (s1Sums[23] == "1")
                        {
                            c9[1] = "支票兌現";
                        }
                        else
                        {
                            c9[1] = "";
                        }
                        // Any empty passbook text, including an empty an on a t 7 row, ends up as
                        // the cheque-clearing text.
                        if ( c9[1].Length == 0) c9[1] = "支票兌現";
                        c9[2] = c7hishounos[0];
                        c9[3] = c7hishounos[1];
                        c9[4] = pdfBases[0] + SqlFunc.MBisToRocYMFocus(s1Sums[16]);
                        if ( s1Sums[18].Length > 0 )
                        {
                            string[] Lic7hs2 = s1Sums[18].Split(new[] { "," } , StringSplitOptions.RemoveEmptyEntries);
                            c9[4] += " (" + Lic7hs2.Length.ToString() +"位)";
                        }
                        c9[5] = s1Sums[3];
                        c9[6] = "";
                        c9Part.Add(c9);
                    }
                }
                    #endregion
                #region 機車租金
                else if (s1Sums[0] == "2" || (s1Sums[0] == "8" && s1Sums[25] == "0"))
                {
                    // The motorbike branch mirrors car rent with t 2 and non-fake t 8 and the
                    // pdfBases[1] category.
                    allmLists[pdfBases[1]] = allmLists[pdfBases[1]] + z1gold;
                    sums = sums + z1gold;
                    allmsLists[pdfBases[1]] += 1;
                    msLists[pdfBases[1]] += z1gold;
                    //以上為匯總,以下為次總與細項
                    if (s1Sums[0] == "2")
                    {
                        if (!kindKeys[0].Contains(pdfBases[1]))
                        {
                            kindKeys[0].Add(pdfBases[1]);
                            mLists.Add(pdfBases[1], 0);
                            mgLists.Add(pdfBases[1], 0);
                        }
                        mLists[pdfBases[1]] += 1;
                        mgLists[pdfBases[1]] += z1gold;
                        string[] c4 = new string[11];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        c4[1] = s1Sums[14];
                        c4[2] = s1Sums[15];
                        c4[3] = c7hishounos[0];
                        c4[4] = c7hishounos[1];
                        if (s1Sums[18].Length > 0)
                        {
                            string[] Lic7hs3 = s1Sums[18].Split(new[] { "," } , StringSplitOptions.RemoveEmptyEntries);
                            c4[5] +=  " (" + Lic7hs3.Length.ToString() + "位)";
                        }
                        c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                        c4[7] = "";
                        c4[9] = SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(s1Sums[3]) - SqlFunc.GetNumIntNoErr(s1Sums[31]), true);
                        string curyearmon = pdfBases[1] + SqlFunc.MBisToRocYMFocus(s1Sums[16]);
                        if (s1Sums[17].Length > 0) curyearmon = curyearmon + "(" + SqlFunc.GetStringMaxWidth(s1Sums[17], 10, false) + ")";
                        if (!zBL25Lists.ContainsKey(s1Sums[20]))
                        {
                            c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                            c4[8] = s1Sums[3];
                            c4[5] = curyearmon;
                            c4[10] = "0";
                            c4Part.Add(rowIdx, c4);
                            zBL25Lists.Add(s1Sums[20], rowIdx);
                        }
                        else
                        {
                            int zBL2501 = zBL25Lists[s1Sums[20]];
                            string[] c4zBL25 = c4Part[zBL2501];
                            string c4zBL25gold = c4zBL25[6];
                            int c4zBL25goldSums = SqlFunc.GetNumIntNoErr(c4zBL25[8]);
                            c4zBL25goldSums += SqlFunc.GetNumIntNoErr(s1Sums[3]);
                            c4zBL25[6] = SqlFunc.GetNumTag(c4zBL25goldSums, false);
                            c4zBL25[8] = c4zBL25goldSums.ToString();
                            if (c4zBL25[10] == "0")
                            {
                                c4zBL25[5] = c4zBL25[5] + "(" + c4zBL25gold + ")";
                            }
                            if (c4zBL25[5].Contains("管理費"))
                            {
                                c4zBL25[5] = c4zBL25[5] + "\r\n" + curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")";
                            }
                            else
                            {
                                string _s1 = c4zBL25[5];
                                c4zBL25[5] = curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")\r\n" + _s1;
                            }
                            c4zBL25[10] = "1";
                            c4Part[zBL2501] = c4zBL25;
                        }
                    }
                    else
                    {
                        if (!kindKeys[1].Contains(pdfBases[1]))
                        {
                            kindKeys[1].Add(pdfBases[1]);
                            rLists.Add(pdfBases[1], 0);
                            rsLists.Add(pdfBases[1], 0);
                        }
                        rLists[pdfBases[1]] += 1;
                        rsLists[pdfBases[1]] += z1gold;
                        string[] c9 = new string[8];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c9[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        if (s1Sums[0] == "8")
                        {
                            c9[1] = s1Sums[15];
                        }
                        else if (s1Sums[23] == "1")
                        {
                            c9[1] = "支票兌現";
                        }
                        else
                        {
                            c9[1] = "";
                        }
                        if ( c9[1].Length == 0) c9[1] = "支票兌現";
                        c9[2] = c7hishounos[0];
                        c9[3] = c7hishounos[1];
                        c9[4] = pdfBases[1] + SqlFunc.MBisToRocYMFocus(s1Sums[16]);
                        if ( s1Sums[18].Length > 0 )
                        {
                            string[] Lic7hs4 = s1Sums[18].Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            c9[4] +=  " (" + Lic7hs4.Length.ToString() + "位)";
                        }
                        c9[5] = s1Sums[3];
                        c9[6] = "";
                        c9Part.Add(c9);
                    }
                }
                    #endregion
                #region 雜項收入
                else if ((s1Sums[0] == "3" || s1Sums[0] == "9") && s1Sums[25] == "0")
                {
                    //匯總
                    int z5ano = SqlFunc.GetNumIntNoErr(s1Sums[12]);
                    // For miscellaneous rows, ino decides the grouping. An ino above 1 that
                    // inchartD knows goes to its own voucher list in itemOthers. Any other ino is
                    // counted by iname, in bucket 0 when pt is "0" and in bucket 1 otherwise.
                    string inchartname = "";
                    string z5words = "";
                    if (inchartD.ContainsKey(z5ano) && z5ano > 1)
                    {
                        z5words = inchartD[z5ano];
                        int z5Int = 0;
                        // An ino already given a voucher by the bank group loop reuses that
                        // number. A new ino takes the next voucher number here, and it is recorded
                        // so later rows with the same ino share it.
                        if (!zdcKind.ContainsKey(z5ano))
                        {
                            inchartname = "傳票" + c.ToString();
                            zdcKindIdx.Add(z5ano, c);
                            zdcKind.Add(z5ano, z5words);
                            kindPdfs.Add(c, z5words);
                            z5Int = c;
                            c++;
                        }
                        else
                        {
                            z5Int = zdcKindIdx[z5ano];
                            inchartname = "傳票" + z5Int.ToString();
                        }
                        // Each voucher number holds its own list of four-field items: source ("收據"
                        // for t 3, "匯款" for t 9), date, name with trimmed note, and gold.
                        if ( !itemOthers.ContainsKey(z5Int))
                        {
                            itemOthers.Add(z5Int, new List<string[]>());
                        }
                        string z5zidx1 = "收據";
                        if (s1Sums[0] == "9") z5zidx1 = "匯款";
                        string z5tname1 = s1Sums[1];
                        if (s1Sums[17].Trim().Length > 0)
                        {
                            z5tname1 += "(" + s1Sums[17].Trim() + ")";
                        }
                        string[] z5x1 = new string[] { z5zidx1, SqlFunc.TimeToRocMD(s1Sums[13]),z5tname1,z1gold.ToString()};
                        itemOthers[z5Int].Add(z5x1);
                    }
                    else
                    {
                        if ( s1Sums[2] == "0")
                        {
                            if (!kindKeys[0].Contains(s1Sums[1]))
                            {
                                kindKeys[0].Add(s1Sums[1]);
                                mLists.Add(s1Sums[1],0);
                                mgLists.Add(s1Sums[1],0);
                            }
                            mLists[s1Sums[1]] += 1;
                            mgLists[s1Sums[1]] += z1gold;
                        }
                        else
                        {
                            if (!kindKeys[1].Contains(s1Sums[1]))
                            {
                                kindKeys[1].Add(s1Sums[1]);
                                rLists.Add(s1Sums[1],0);
                                rsLists.Add(s1Sums[1],0);
                            }
                            rLists[s1Sums[1]] += 1;
                            rsLists[s1Sums[1]] += z1gold;
                        }
                    }
                    // The detail row depends only on pt, whichever grouping was used above. pt "0"
                    // gives a c4 receipt row carrying the voucher label; any other pt gives a c9
                    // row.
                    if (s1Sums[2] == "0")
                    {
                        string[] c4 = new string[11];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        c4[1] = s1Sums[14];
                        c4[2] = s1Sums[15];
                        // Rows without a house id leave the two house columns null instead of
                        // calling the lookup result.
                        if (z1hishouno > 0)
                        {
                            c4[3] = c7hishounos[0];
                            c4[4] = c7hishounos[1];
                        }
                        c4[5] = s1Sums[1];
                        if (s1Sums[17].Length > 0)
                        {
                            c4[5] += "(" + SqlFunc.GetStringMaxWidth(s1Sums[17], 24, false) + ")";
                        }
                        c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                        c4[7] = inchartname;
                        c4[9] = "";
                        string curyearmon = s1Sums[1];
                        // Notes are cut to width 24 for receipts, and to 60 in the c9 rows below.
                        if (s1Sums[17].Length > 0) curyearmon = curyearmon + "(" + SqlFunc.GetStringMaxWidth(s1Sums[17], 24, false) + ")";
                        if (!zBL25Lists.ContainsKey(s1Sums[20]))
                        {
                            c4[6] = SqlFunc.GetNumTag(s1Sums[3], false);
                            c4[8] = s1Sums[3];
                            c4[5] = curyearmon;
                            c4[10] = "0";
                            c4Part.Add(rowIdx, c4);
                            zBL25Lists.Add(s1Sums[20], rowIdx);
                        }
                        else
                        {
                            int zBL2501 = zBL25Lists[s1Sums[20]];
                            string[] c4zBL25 = c4Part[zBL2501];
                            string c4zBL25gold = c4zBL25[6];
                            int c4zBL25goldSums = SqlFunc.GetNumIntNoErr(c4zBL25[8]);
                            c4zBL25goldSums += SqlFunc.GetNumIntNoErr(s1Sums[3]);
                            c4zBL25[6] = SqlFunc.GetNumTag(c4zBL25goldSums, false);
                            c4zBL25[8] = c4zBL25goldSums.ToString();
                            if (c4zBL25[10] == "0")
                            {
                                c4zBL25[5] = c4zBL25[5] + "(" + c4zBL25gold + ")";
                            }
                            if (c4zBL25[5].Contains("管理費"))
                            {
                                c4zBL25[5] = c4zBL25[5] + "\r\n" + curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")";
                            }
                            else
                            {
                                string _s1 = c4zBL25[5];
                                c4zBL25[5] = curyearmon + "(" + SqlFunc.GetNumTag(s1Sums[3], false) + ")\r\n" + _s1;
                            }
                            c4zBL25[10] = "1";
                            c4Part[zBL2501] = c4zBL25;
                        }
                    }
                    else
                    {
                        string[] c9 = new string[8];
                        string[] c7hishounos = GetHouseForPdf(z1hishouno);
                        c9[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                        // A t 9 row shows its an unless it is "--". Cheque rows get the clearing
                        // text, and empty text falls back to it as well.
                        if (s1Sums[0] == "9" && s1Sums[15] != "--")
                        {
                            c9[1] = s1Sums[15];
                        }
                        else if (s1Sums[23] == "1")
                        {
                            c9[1] = "支票兌現";
                        }
                        else
                        {
                            c9[1] = "";
                        }
                        if ( c9[1].Length == 0) c9[1] = "支票兌現";
                        if (z1hishouno > 0)
                        {
                            c9[2] = c7hishounos[0];
                            c9[3] = c7hishounos[1];
                        }
                        c9[4] = s1Sums[1];
                        if (s1Sums[17].Length > 0)
                        {
                            c9[4] += "(" + SqlFunc.GetStringMaxWidth(s1Sums[17], 60, false) + ")";
                        }
                        c9[5] = s1Sums[3];
                        c9[6] = inchartname;
                        c9Part.Add(c9);
                        // Rows with ino 1 belong to the remittance voucher, so their iname is
                        // tagged with zwords. Only the first such row for a name sets it here.
                        if (!nameChartN.ContainsKey(s1Sums[1]) && z5ano == 1)
                        {
                            nameChartN.Add(s1Sums[1], zwords);
                        }
                    }
                    //匯總
                    if (s1Sums[1].Length > 0)
                    {
                        // Every non-fake miscellaneous row also adds gold to the per-name total,
                        // and a new name gets new entries in all three total dictionaries. Rows
                        // with an empty iname all go to the "其他收入" total.
                        if (allmLists.ContainsKey(s1Sums[1]))
                        {
                            allmLists[s1Sums[1]] = allmLists[s1Sums[1]] + z1gold;
                            sums = sums + z1gold;
                            allmsLists[s1Sums[1]] += 1;
                            msLists[s1Sums[1]] += z1gold;
                        }
                        else
                        {
                            allmLists.Add(s1Sums[1], z1gold);
                            sums = sums + z1gold;
                            allmsLists.Add(s1Sums[1], 1);
                            msLists.Add(s1Sums[1], z1gold);
                            // For a new name the voucher label is zwords when ino is 1, and
                            // inchartname otherwise. That is "" when the row took the per-name
                            // path above.
                            if ( ! nameChartN.ContainsKey(s1Sums[1]))
                            {
                                if (z5ano == 1)
                                {
                                    nameChartN.Add(s1Sums[1], zwords);
                                }
                                else
                                {
                                    nameChartN.Add(s1Sums[1], inchartname);
                                }
                            }
                            else
                            {
                                if (z5ano == 1)
                                {
                                    nameChartN[s1Sums[1]] = zwords;
                                }
                                else
                                {
                                    nameChartN[s1Sums[1]] = inchartname;
                                }
                            }
                        }
                    }
                    else
                    {
                        allmLists["其他收入"] = allmLists["其他收入"] + z1gold;
                        sums = sums + z1gold;
                        allmsLists["其他收入"] += 1;
                        msLists["其他收入"] += z1gold;
                    }
                }
                    #endregion
                #region 作廢收據
                else if (s1Sums[0] == "4")
                {
                    // A voided receipt keeps its date, vno and an, shows "--", and adds nothing to
                    // any total.
                    string[] c4 = new string[11];
                    c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c4[1] = s1Sums[14];
                    c4[2] = s1Sums[15];
                    c4[3] = "";
                    c4[4] = "";
                    c4[5] = "《收據作廢》";
                    c4[6] = "--";
                    c4[7] = "";
                    c4[8] = "0";
                    c4[9] = "";
                    c4[10] = "0";
                    c4Part.Add(rowIdx, c4);
                }
                    #endregion
                #region 單據註解
                else if (s1Sums[0] == "5")
                {
                    string[] c4 = new string[11];
                    // An annotation row shows its note as the description and adds nothing to any
                    // total.
                    string[] nil = GetHouseForPdf(z1hishouno);
                    c4[0] = SqlFunc.TimeToRocMD(s1Sums[13]);
                    c4[1] = s1Sums[14];
                    c4[2] = s1Sums[15];
                    c4[3] = nil[0];
                    c4[4] = nil[1];
                    c4[5] = s1Sums[17];
                    c4[6] = "--";
                    c4[7] = "";
                    c4[8] = "0";
                    c4[9] = "";
                    c4[10] = "0";
                    c4Part.Add(rowIdx, c4);
                }
                    #endregion
            }
            reader1.Close();
            cmmd1.Dispose();
            //--------------------檢查
            if (!allmsLists.ContainsKey("超商繳款收入")) allmsLists.Add("超商繳款收入", 0);
            // After the loop the pre-pass store totals are added. The fee total is zero or
            // negative, so it lowers the fee category. The count and amount dictionaries gain the
            // keys they need so the += lines cannot throw.
            if (!msLists.ContainsKey("超商繳款收入")) msLists.Add("超商繳款收入", 0);
            if (!allmsLists.ContainsKey("超商繳款手續費")) allmsLists.Add("超商繳款手續費", 0);
            if (!msLists.ContainsKey("超商繳款手續費")) msLists.Add("超商繳款手續費", 0);
            allmLists["超商繳款收入"] += zA711Sums;
            allmLists["超商手續費"] += zA711Gold;
            msLists["超商繳款收入"] += zA711Sums;
            msLists["超商手續費"] += zA711Gold;
            allmsLists["超商繳款收入"] += zA711S1;
            allmsLists["超商手續費"] += zA711SS1;
            // Bucket 2 names must have entries in snLists and nsLists, because kindDetails reads
            // them with the indexer.
            if (!snLists.ContainsKey("管理費(含清潔費)")) snLists["管理費(含清潔費)"] = 0;
            if (!nsLists.ContainsKey("管理費(含清潔費)")) nsLists["管理費(含清潔費)"] = 0;
            if (!snLists.ContainsKey("超商繳款手續費")) snLists["超商繳款手續費"] = 0;
            if (!nsLists.ContainsKey("超商繳款手續費")) nsLists["超商繳款手續費"] = 0;
            //--------------------最後匯總資料
            foreach (KeyValuePair<string, int> kvp in allmsLists)
            {
                // c1part2 gets one row per category with a positive count: name, count, amount,
                // and the voucher label from nameChartN or "". Seeded categories with no rows are
                // left out.
                string[] items = new string[] { "", "", "", "" };
                items[0] = kvp.Key;
                items[1] = kvp.Value.ToString();
                items[2] = msLists[kvp.Key].ToString();
                if (nameChartN.ContainsKey(kvp.Key)) items[3] = nameChartN[kvp.Key];
                if (kvp.Value > 0) c1part2.Add(items);
            }
            //--------------------最後匯總次類與明細
            foreach (KeyValuePair<int, List<string>> kvp in kindKeys)
            {
                // Each bucket with names becomes one kindDetails list of name, count and amount,
                // read from that bucket's own pair of dictionaries. Empty buckets get no key at
                // all.
                if (kvp.Value.Count == 0)
                {
                    continue;//沒項目
                }
                List<string[]> c3sub = new List<string[]>();
                foreach (string iz in kvp.Value)
                {
                    string[] c3sub1 = new string[] { iz, "", "" };
                    if (kvp.Key == 0)
                    {
                        c3sub1[1] = mLists[iz].ToString();
                        c3sub1[2] = mgLists[iz].ToString();
                    }
                    else if (kvp.Key == 1)
                    {
                        c3sub1[1] = rLists[iz].ToString();
                        c3sub1[2] = rsLists[iz].ToString();
                    }
                    else if (kvp.Key == 2)
                    {
                        c3sub1[1] = snLists[iz].ToString();
                        c3sub1[2] = nsLists[iz].ToString();
                    }
                    c3sub.Add(c3sub1);
                }
                kindDetails.Add(kvp.Key, c3sub);
            }
            //--------------------詳細明細移動到最後面
            for (int subIdx = 0; subIdx < 3; subIdx++)
            {
                // Each bucket is rebuilt in a fixed order: management first, then pdfBases[0],
                // then pdfBases[1], then every other name in first-seen order. The rows are copied
                // into new arrays, and only names that exist appear.
                List<string[]> newc3sub = new List<string[]>();
                if (!kindDetails.ContainsKey(subIdx) ) continue;
                if (kindDetails[subIdx].Count != 0)
                {
                    foreach (string[] c3item in kindDetails[subIdx])
                    {
                        if (c3item[0] == "管理費(含清潔費)")
                        {
                            newc3sub.Add(new string[] { c3item[0], c3item[1], c3item[2] });
                            break;
                        }
                    }
                    foreach (string[] c3item in kindDetails[subIdx])
                    {
                        if (c3item[0] == pdfBases[0])
                        {
                            newc3sub.Add(new string[] { c3item[0], c3item[1], c3item[2] });
                            break;
                        }
                    }
                    foreach (string[] c3item in kindDetails[subIdx])
                    {
                        if (c3item[0] == pdfBases[1])
                        {
                            newc3sub.Add(new string[] { c3item[0], c3item[1], c3item[2] });
                            break;
                        }
                    }
                    foreach (string[] c3item in kindDetails[subIdx])
                    {
                        if (c3item[0] != pdfBases[1] && c3item[0] != pdfBases[0] && c3item[0] != "管理費(含清潔費)")
                        {
                            newc3sub.Add(new string[] { c3item[0], c3item[1], c3item[2] });
                        }
                    }
                    kindDetails[subIdx].Clear();
                    kindDetails[subIdx] = newc3sub;
                }
            }
            // c9Part is sorted by its date column. LINQ orderby is stable, so rows with equal
            // dates keep the query order chosen by pdforderbyNo.
            c9Part =
            (from item in c9Part
             orderby DateTime.Parse(item[0])
             select item).ToList<string[]>();
            // The keys are copied to a list first, because the loop assigns back into itemOthers.
            List<int> imlists3 = itemOthers.Keys.ToList<int>();
            foreach (int imlists33 in imlists3)
            {
                List<string[]> itemOthers1 =  itemOthers[imlists33];
                itemOthers1 = (from item in itemOthers1 orderby DateTime.Parse(item[1]) select item).ToList<string[]>();
                itemOthers[imlists33] = itemOthers1;
            }
            //--------------------X轴项目超过设定时=>X轴不输出,直接输出Y轴
            List<string[]> cXpart1 = new List<string[]>();
            // Counts the categories with a non-zero total, negatives included. More than 20 stops
            // the report: chkPdfCode becomes -999 and the x-axis and sumLists stay empty.
            int allmLists11=0;
            foreach (KeyValuePair<string, int> kvp in allmLists)
            {
                if (allmLists[kvp.Key]!=0) allmLists11++;
            }
            if (allmLists11 > 20)
            {
                chkPdfCode = -999;
            }
            else
            {
                // The x-axis allows 24 columns, or 20 when GlobalState.pdforShowYearIO is "1" or
                // "2". Above that limit it falls back to a coarser layout.
                int showMaxNum = 24;
                if ( GlobalState.pdforShowYearIO == "1" ||  GlobalState.pdforShowYearIO == "2") showMaxNum = 20;
                bool chkshow08=true;
                // Grouped mode: every non-zero category looks up its item number by name,
                // defaulting to 1. Totals for item numbers above 1 are summed in cx2, so each
                // group can be preceded by a header row.
                if ( GlobalState.pdforShowInoSum)
                {
                    chkshow08 = false;
                    Dictionary<int, string> cdd496 = GetInComePnoKindInoMain(pno);//項目號:項目名稱
                    Dictionary<string, int> cc496 = GetInComePnoKindOrderByN(pno);//項目名稱:項目號
                    List<string[]> cXpart1new = new List<string[]>();
                    Dictionary<int, int> cx2 = new Dictionary<int, int>();
                    foreach (KeyValuePair<string, int> kvp4 in allmLists)
                    {
                        int cg496 = allmLists[kvp4.Key];
                        if ( cg496 == 0) continue;//沒資料
                        int cg5Aint = 1;
                        if ( cc496.ContainsKey(kvp4.Key)) cg5Aint = cc496[kvp4.Key];
                        string[] itemC496 = new string[] { kvp4.Key, cg496.ToString(),"0",cg5Aint.ToString() };
                        cXpart1new.Add(itemC496);
                        if (cg5Aint > 1)
                        {
                            if (cx2.ContainsKey(cg5Aint))
                            {
                                cx2[cg5Aint] = cx2[cg5Aint] + cg496;
                            }
                            else
                            {
                                cx2[cg5Aint] = cg496;
                            }
                        }
                    }
                    // Rows are sorted by item number. List.Sort is not stable, so the order inside
                    // one item number is not fixed.
                    cXpart1new.Sort((x, y) => int.Parse(x[3]).CompareTo(int.Parse(y[3])));
                    int baseId3 = 1;
                    foreach (string[] ivy in cXpart1new)
                    {
                        int kvp8 = System.Convert.ToInt32(ivy[3]);
                        // A header row ("▼" plus the item name, group total, flag "1") is added
                        // each time the item number changes. baseId3 starts at 1, so item 1 gets
                        // no header. For example, A(1,100), B(3,50) and C(3,70) become A, ▼item3
                        // 120, B, C.
                        if ( baseId3 != kvp8 )
                        {
                            string[] itemCY = new string[] { "▼" + cdd496[kvp8], cx2[kvp8].ToString(), "1",kvp8.ToString() };
                            cXpart1.Add(itemCY);
                        }
                        string[] itemIVY = new string[] { ivy[0], ivy[1].ToString(),"0" , kvp8.ToString()};
                        cXpart1.Add(itemIVY);
                        baseId3 = kvp8;
                    }
                    // If headers and items together exceed the limit, the grouped list is dropped
                    // and the flat layout below is used.
                    if ( cXpart1.Count > showMaxNum)
                    {
                        cXpart1.Clear();
                        chkshow08 = true;
                    }
                }
                if ( chkshow08)
                {
                    // In flat mode, too many categories are folded into the base names from
                    // GetInComeKindBaseWithReplace, using the c1part2 amounts. Any name not in
                    // that list is added to "其他收入", so that name must be in the list.
                    if ( allmLists11 > showMaxNum )
                    {
                        cXpart1.Clear();
                        Dictionary<string, int> cb1xnames = new Dictionary<string, int>();
                        List<string> csXpart = GetInComeKindBaseWithReplace(pno);
                        foreach (string xname1 in csXpart)
                        {
                            cb1xnames.Add(xname1, 0);
                        }
                        foreach ( string[] arr1x in c1part2)
                        {
                            if ( cb1xnames.ContainsKey(arr1x[0]))
                            {
                                cb1xnames[arr1x[0]] += System.Convert.ToInt32(arr1x[2]);
                            }
                            else
                            {
                                cb1xnames["其他收入"] += System.Convert.ToInt32(arr1x[2]);
                            }
                        }
                        foreach (KeyValuePair<string, int> kvp3 in cb1xnames)
                        {
                            if ( cb1xnames[kvp3.Key] != 0)
                            {
                                string[] itemC1X77 = new string[] { kvp3.Key, cb1xnames[kvp3.Key].ToString() , "0" , "0" };
                                cXpart1.Add(itemC1X77);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise there is one x-axis column per non-zero category, with flag
                        // "0" and item "0".
                        foreach (KeyValuePair<string, int> kvp in allmLists)
                        {
                            if (allmLists[kvp.Key] != 0)
                            {
                                string[] itemC1C = new string[] { kvp.Key, allmLists[kvp.Key].ToString() , "0" , "0" };
                                cXpart1.Add(itemC1C);
                            }
                        }
                    }
                }
                // The five left-column totals of sumLists, taken from seeded allmLists keys: three
                // by inchartBases index, then car and motorbike.
                int[] inchart7 = new int[5];
                inchart7[0] = allmLists[inchartBases[0]];
                inchart7[1] = allmLists[inchartBases[3]];
                inchart7[2] = allmLists[inchartBases[4]];
                inchart7[3] = allmLists[pdfBases[0]];
                inchart7[4] = allmLists[pdfBases[1]];
                int[] disums = new int[8];
                // The right column comes from one sum over non-fake rows of the listed t values
                // for pno. SUM returns NULL when no rows match, and IsDBNull then leaves those
                // slots at 0.
                string sqlacommon = "select sum(gold),sum(ms1),sum(ms2),sum(ms3),sum(ms4),sum(ms5),sum(mp1),sum(mp2),sum(mp3),sum(mp4),sum(mp5) from income where fake=0 and t in (0,1,2,6,7,8,711) and pno = " + pno.ToString();
                SqliteCommand cmsda = new SqliteCommand(sqlacommon, conn);
                SqliteDataReader rdrda = cmsda.ExecuteReader();
                int[] callcpCommon = new int[11];
                if (rdrda.HasRows)
                {
                    rdrda.Read();
                    for (int i2 = 0; i2 < 11; i2++)
                    {
                        if ( ! rdrda.IsDBNull(i2)) callcpCommon[i2] = rdrda.GetInt32(i2);
                    }
                }
                for (int i3 = 0; i3 < 6; i3++)
                {
                    disums[i3] = callcpCommon[i3];
                }
                // disums holds gold, ms1 to ms5, mp1 to mp4 combined, and mp5. Slot 0 is then
                // reduced by all the other parts, leaving the plain management share. For example,
                // gold 1000, ms1 100 and mp1 200 give 700, 100 and 200.
                disums[6] = callcpCommon[6] + callcpCommon[7] + callcpCommon[8] + callcpCommon[9];
                disums[7] = callcpCommon[10];
                disums[0] = disums[0] - callcpCommon[1] - callcpCommon[2] - callcpCommon[3] - callcpCommon[4] - callcpCommon[5] - disums[6] - disums[7];
                int i = 0;
                int i10 = 0;
                // Each pass pairs the next non-zero left total with the next positive right part
                // into one four-cell row. The two columns advance on their own, so one column may
                // end before the other. For example, left {500, 0, -15, 0, 0} and right {700, 100,
                // 0, ...} give the rows (500 | 700) and (-15 | 100), then the totals row 485 |
                // 800.
                while ( true )
                {
                    string[] c12 = new string[] { "", "", "", "" };
                    for (; i < 5; i++)
                    {
                        if ( inchart7[i] != 0)
                        {
                            switch (i)
                            {
                                case 0: { c12[0] = "管理費(含清潔費)"; break; }
                                case 1: { c12[0] = "超商繳款收入"; break; }
                                case 2: { c12[0] = "超商手續費"; break; }
                                case 3: { c12[0] = "汽車租金"; break; }
                                case 4: { c12[0] = "機車租金"; break; }
                            }
                            c12[1] = SqlFunc.GetNumTag(inchart7[i],false);
                            i++;
                            break;
                        }
                    }
                    for (; i10 < 8; i10++)
                    {
                        if ( disums[i10] > 0 )
                        {
                            switch (i10) {
                                case 0: { c12[2] = "管理費"; break; }
                                case 1: {
                                        // The cleaning labels in slots 1 to 5 use pdfBases[2] to
                                        // [6] when GlobalState.pdfShowSumListsTrasns is on and the
                                        // replacement is non-empty. Otherwise they use fixed
                                        // names.
                                        if (GlobalState.pdfShowSumListsTrasns && pdfBases[2] != "") {
                                            c12[2] = pdfBases[2]; 
                                        }  
                                        else {
                                            c12[2] = "平面清潔費"; 
                                        } 
                                        break; 
                                    }
                                case 2: {
                                        if (GlobalState.pdfShowSumListsTrasns && pdfBases[3] != "") {
                                            c12[2] = pdfBases[3];
                                        }
                                        else {
                                            c12[2] = "子母清潔費";
                                        }
                                        break; 
                                    }
                                case 3: {
                                        if (GlobalState.pdfShowSumListsTrasns && pdfBases[4] != "") {
                                            c12[2] = pdfBases[4];
                                        }
                                        else {
                                            c12[2] = "升降清潔費";
                                        }
                                        break; 
                                    }
                                case 4: {
                                        if (GlobalState.pdfShowSumListsTrasns && pdfBases[5] != "") {
                                            c12[2] = pdfBases[5];
                                        }
                                        else {
                                            c12[2] = "平移清潔費";
                                        }
                                        break; 
                                    }
                                case 5: {
                                        if (GlobalState.pdfShowSumListsTrasns && pdfBases[6] != "") {
                                            c12[2] = pdfBases[6];
                                        }
                                        else {
                                            c12[2] = "機車清潔費";
                                        }
                                        break; 
                                    }
                                case 6: { c12[2] = "汽車租金"; break; }
                                case 7: { c12[2] = "機車租金"; break; }
                            }
                            c12[3] = SqlFunc.GetNumTag(disums[i10],false);
                            i10++;
                            break;
                        }
                    }
                    // A pass that found nothing in either column adds no row, but it still reaches
                    // the end check.
                    if (c12[0] != "" || c12[2] != "") sumLists.Add(c12);
                    // The loop ends once both indexes have passed their arrays. The totals row
                    // then sums all five left values and all eight right values, including ones
                    // that were not shown.
                    if (i >= 5 && i10 >= 8 )
                    {
                        string[] c12end = new string[] { "合計金額", "0", "合計金額", "0" };
                        c12end[1] = SqlFunc.GetNumTag(inchart7[0] + inchart7[1] + inchart7[2] + inchart7[3] + inchart7[4],false);
                        c12end[3] = SqlFunc.GetNumTag(disums[0] + disums[1] + disums[2] + disums[3] + disums[4] + disums[5] + disums[6] + disums[7],false);
                        sumLists.Add(c12end);
                        break;
                    }
                }
            }
            // The list returned is empty when chkPdfCode is -999.
            return cXpart1;
        }//日+系列檔公版報表
    }
}
