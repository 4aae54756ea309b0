/*
 * Posts a batch of bank-statement payment rows against supermain records and records unmatched
 * rows, all inside one SQLite transaction. The helpers below read the per-payment-type handling
 * fees and the fee-to-debt flag from cfgs. SM3PayYesAcc works in two phases. First it reads each
 * matched supermain row into a 42-slot string array and totals the paid amounts and fees. Then it
 * stamps each supermain row with a new superlog batch number, moves paymonth and houselog links to
 * a freshly numbered income row, and writes supererr result lines. The shared static conn must be
 * open before any method here runs.
 */
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TalmeRio {
    internal static partial class SqliteFunc {
        /// <summary>
        /// Each dats row supplies the supermain idx at [0], the values stored as x1..x3 at
        /// [1]..[3], the write-off number at [5] and the paid amount at [7]; [6] minus [7] is
        /// counted as the handling fee. Returns { status, "", summary }. Status is "1" on success,
        /// including when both lists are empty and nothing is written, and "-1" after a rollback.
        /// </summary>
        public static string[] SM3PayYesAcc(List<string[]> dats, List<string[]> noSuperMainDats) {
            string[] lastRet = new string[3] { "0", "", "" };
            // icNo advances once per dats row in the read loop, skipped rows included, and again
            // once per matched row and once per unmatched row in the write phase; only write-phase
            // values become ids. E.g. start 100 with 3 dats rows, all matched: the read loop ends
            // at 103 and the income ids are 104, 105 and 106.
            int icNo = GetInComeNewIdx();
            // Fees per payment type, indexed by the value IsSMPayType returns; read once, before
            // the transaction opens.
            int[] sme = SMHandFee();
            int fee = 0;
            int feen = 0;
            int pnoy = 1;
            // ifnull covers an empty superlog, where it yields 1 and pnoy becomes 2 after the
            // increment below; otherwise pnoy is one past the largest idx, e.g. max 41 gives 42.
            // pnoy is the new superlog idx and is stamped on every supermain row this batch
            // writes.
            SqliteCommand cmdFnoy = new SqliteCommand("select ifnull(max(idx),1) from superlog", conn);
            SqliteDataReader rFnoy = cmdFnoy.ExecuteReader();
            rFnoy.Read();
            if (!rFnoy.IsDBNull(0)) pnoy = rFnoy.GetInt32(0);
            rFnoy.Close();
            cmdFnoy.Dispose();
            pnoy++;
            List<string[]> tmpAry = new List<string[]>();
            int xCnt = 0;
            // Only errSn[3] is incremented here. It counts rows dropped because the paid amount at
            // darr[7] is zero or less; such rows reach neither the totals nor the write phase.
            int[] errSn = new int[4] { 0, 0, 0, 0 };
            foreach(string[] darr in dats) {
                xCnt++;
                // Progress text shows the 1-based position and the total, e.g. [3/10].
                FormLock.ShowWindow("結果產生中[" + xCnt.ToString() + "/" + dats.Count.ToString() + "]");
                icNo++;
                int spdmNo = SqlFunc.GetNumIntNoErr(darr[7]);
                if (spdmNo <= 0) {
                    errSn[3]++;
                    continue;
                }
                int recIdx = SqlFunc.GetNumIntNoErr(darr[0]);
                // The column order fixes the reader ordinals used below: 0 idx, 1 arpm, 2–4
                // gtime1–3, 5 vtime, 6 rnt, 7 hhni, 8 hde, 9–14 g1–g6, 15–20 m1–m6, 21–25 x1–x5,
                // 26 vno, 27 a literal 0, 28 fixtype, 29 g7, 30 m7, 31 snoi, 32–36 ms1–ms5, 37–41
                // mp1–mp5. Inserting a column shifts every later ordinal.
                string sqlq = "select idx,arpm,gtime1,gtime2,gtime3,vtime,rnt,hhni,hde,g1,g2,g3,g4,g5,g6,m1,m2,m3,m4,m5,m6,x1,x2,x3,x4,x5,vno,0,fixtype,g7,m7,snoi,ms1,ms2,ms3,ms4,ms5,mp1,mp2,mp3,mp4,mp5";
                sqlq += " from supermain where idx=@idx";
                SqliteCommand cmds = new SqliteCommand(sqlq, conn);
                cmds.Parameters.AddWithValue("@idx", recIdx);
                SqliteDataReader r = cmds.ExecuteReader();
                r.Read();

                int hhni = r.GetInt32(7);
                // The form id from the house tag goes to slot 2 and becomes the hhn value in the
                // income and supererr rows for this record.
                string formid = GetHouseTagFormID(hhni);
                // Layout read by the write phase as today[]: 0 idx, 1 hhni, 2 form id, 3 rnt, 4
                // arpm, 5–7 gtime1–3, 8 hde, 9–14 g1–g6, 15–20 m1–m6, 21–26 statement values, 27
                // fee difference, 28 fixtype, 29 g7, 30 m7, 31 snoi, 32–41 ms1–ms5 then mp1–mp5.
                // Every slot starts as an empty string, so null columns stay empty.
                string[] ary = new string[42];
                for(int i = 0; i < ary.Length; i++) ary[i] = "";
                ary[0] = r.GetString(0);
                ary[1] = r.GetString(7);
                ary[2] = formid;
                if (!r.IsDBNull(6)) ary[3] = r.GetString(6);
                if (!r.IsDBNull(1)) ary[4] = r.GetString(1);
                if (!r.IsDBNull(2)) ary[5] = r.GetString(2);
                if (!r.IsDBNull(3)) ary[6] = r.GetString(3);
                if (!r.IsDBNull(4)) ary[7] = r.GetString(4);
                if (!r.IsDBNull(8)) ary[8] = r.GetString(8);
                if (!r.IsDBNull(29)) ary[29] = r.GetString(29);
                if (!r.IsDBNull(30)) ary[30] = r.GetString(30);
                if (!r.IsDBNull(31)) ary[31] = r.GetString(31);
                for(int i = 0; i < 6; i++) {
                    if (!r.IsDBNull(9+i)) ary[9 + i] = r.GetString(9 + i);
                    if (!r.IsDBNull(15+i)) ary[15 + i] = r.GetString(15 + i);
                }
                // Slots 21–26 come from the statement row, not from supermain: darr[1], [2], [3],
                // [6], [7] and [5]. The write phase therefore stores bank-side values in x1..x5,
                // vno and gold.
                ary[21] = darr[1];
                ary[22] = darr[2];
                ary[23] = darr[3];
                ary[24] = darr[6];
                ary[25] = darr[7];
                ary[26] = darr[5];
                // Ordinal 27 is the literal 0 from the select, which is never null, so slot 27
                // always gets darr[6] minus darr[7], e.g. "15" for 1000 and 985.
                if (!r.IsDBNull(27)) ary[27] = (SqlFunc.GetNumIntNoErr(darr[6]) - SqlFunc.GetNumIntNoErr(darr[7])).ToString();
                // fixtype chooses the income layout later: "1" gives the short row, "2" the
                // full-detail row, and any other value writes no income row.
                ary[28] = r.GetString(28);
                for(int i = 32; i < 42; i++) if (!r.IsDBNull(i)) ary[i] = r.GetString(i);
                tmpAry.Add(ary);
                // fee totals the paid amounts, while feen adds only positive differences. A row
                // with darr[6]=1000 and darr[7]=985 adds 985 to fee and 15 to feen; a row where
                // darr[6] is below darr[7] adds nothing to feen.
                fee += SqlFunc.GetNumIntNoErr(darr[7]);
                int nfee = SqlFunc.GetNumIntNoErr(darr[6]) - SqlFunc.GetNumIntNoErr(darr[7]);
                if (nfee > 0) {
                    feen += nfee;
                }
                r.Close();
                cmds.Dispose();
            }
            // The summary gives the matched count, paid total, fee total and the matched versus
            // unmatched counts. It is also stored as the superlog msg.
            lastRet[2] += "本次撥款完成 " + tmpAry.Count.ToString() + " 筆";
            lastRet[2] += "\r\n實撥金額 " + fee.ToString() + " 元，手續費" + feen.ToString() + "元";
            lastRet[2] += "\r\n已入帳 " + tmpAry.Count.ToString() +" 未列 " + noSuperMainDats.Count.ToString();
            string cfgs = GetCfgString();
            // When both lists are empty, no transaction opens and nothing is written, yet status
            // "1" and the summary are still returned.
            if (tmpAry.Count > 0 || noSuperMainDats.Count > 0) {
                SqliteTransaction tran = conn.BeginTransaction();
                try {
                    int aok = 1;
                    // aok stays 1 only when the batch has no unmatched rows.
                    if (noSuperMainDats.Count > 0) aok = 0;
                    // The superlog row is written first and carries the batch number pnoy and the
                    // config snapshot cfgs; t=2 is also used for every supererr row below.
                    string sqlINS = "insert into superlog (idx,t,logtime,cfgs,msg,aok) values(@idx,2,datetime('now', 'localtime'),@cfgs,@msg,@aok)";
                    SqliteCommand cmdi = new SqliteCommand(sqlINS, conn);
                    cmdi.Transaction = tran;
                    cmdi.Parameters.AddWithValue("@idx", pnoy);
                    cmdi.Parameters.AddWithValue("@cfgs", cfgs);
                    cmdi.Parameters.AddWithValue("@msg", lastRet[2]);
                    cmdi.Parameters.AddWithValue("@aok", aok);
                    cmdi.ExecuteNonQuery();
                    foreach (string[] today in tmpAry) {
                        // gold receives the paid amount from slot 25, the same value written to
                        // x5, and ic is set to 1.
                        SqliteCommand cmdu = new SqliteCommand("update supermain set pnoy=@pnoy,x2=@x2,x3=@x3,x4=@x4,x5=@x5,gold=@gold,ic=1 where idx=@idx", conn);
                        cmdu.Transaction = tran;
                        cmdu.Parameters.AddWithValue("@pnoy", pnoy);
                        cmdu.Parameters.AddWithValue("@idx", today[0]);
                        cmdu.Parameters.AddWithValue("@x2", today[22]);
                        cmdu.Parameters.AddWithValue("@x3", today[23]);
                        cmdu.Parameters.AddWithValue("@x4", today[24]);
                        cmdu.Parameters.AddWithValue("@x5", today[25]);
                        cmdu.Parameters.AddWithValue("@gold", today[25]);
                        cmdu.ExecuteNonQuery();
                        // A new income id is taken for every matched row, even when fixtype
                        // matches neither branch and no income row is written.
                        icNo++;
                        if (today[28] == "1") {
                            // Any paymonth or houselog row whose icno equals this supermain idx is
                            // moved to the new income idx.
                            string sqlHl = "update paymonth set icno=@icno where icno=@idx";
                            SqliteCommand cmdHl = new SqliteCommand(sqlHl, conn);
                            cmdHl.Transaction = tran;
                            cmdHl.Parameters.AddWithValue("@idx", today[0]);
                            cmdHl.Parameters.AddWithValue("@icno", icNo);
                            cmdHl.ExecuteNonQuery();
                            sqlHl = "update houselog set icno=@icno where icno=@idx";
                            cmdHl = new SqliteCommand(sqlHl, conn);
                            cmdHl.Transaction = tran;
                            cmdHl.Parameters.AddWithValue("@idx", today[0]);
                            cmdHl.Parameters.AddWithValue("@icno", icNo);
                            cmdHl.ExecuteNonQuery();
                            //income
                            string sqlInsInc = "insert into income (idx,pnoy,t,hhni,hhn,cs,vtime,vno,gold,hde,x1,x2,x3,x4,x5,addtime,q,q2,pt,ism)";
                            sqlInsInc += " values(@idx,@pnoy,711,@hhni,@hhn,@cs,@vtime,@vno,@gold,@hde,@x1,@x2,@x3,@x4,@x5,datetime('now', 'localtime'),10,@q2,2,1)";
                            // The short income row copies the paid amount into gold, hde and x5
                            // and the write-off number into vno and q2. q=10, pt=2 and ism=1 are
                            // fixed, and cs is empty.
                            SqliteCommand cmdInsInc = new SqliteCommand(sqlInsInc, conn);
                            cmdInsInc.Transaction = tran;
                            cmdInsInc.Parameters.AddWithValue("@idx", icNo);
                            cmdInsInc.Parameters.AddWithValue("@pnoy", pnoy);
                            cmdInsInc.Parameters.AddWithValue("@hhni", today[1]);
                            cmdInsInc.Parameters.AddWithValue("@hhn", today[2]);
                            cmdInsInc.Parameters.AddWithValue("@cs", "");
                            cmdInsInc.Parameters.AddWithValue("@vtime", today[22]);
                            cmdInsInc.Parameters.AddWithValue("@vno", today[26]);
                            cmdInsInc.Parameters.AddWithValue("@ttime", today[21]);
                            cmdInsInc.Parameters.AddWithValue("@gold", today[25]);
                            cmdInsInc.Parameters.AddWithValue("@hde", today[25]);
                            cmdInsInc.Parameters.AddWithValue("@x1", today[21]);
                            cmdInsInc.Parameters.AddWithValue("@x2", today[22]);
                            cmdInsInc.Parameters.AddWithValue("@x3", today[23]);
                            cmdInsInc.Parameters.AddWithValue("@x4", today[24]);
                            cmdInsInc.Parameters.AddWithValue("@x5", today[25]);
                            cmdInsInc.Parameters.AddWithValue("@q2", today[26]);
                            cmdInsInc.ExecuteNonQuery();
                        }
                        else if (today[28] == "2") {
                            // Same re-linking as fixtype 1, but the income row carries the full
                            // supermain detail (arpm, gtime1–3, g and m columns, ms and mp
                            // columns, snoi), takes cs from rnt, and leaves hde and ism out.
                            string sqlHl = "update paymonth set icno=@icno where icno=@idx";
                            SqliteCommand cmdHl = new SqliteCommand(sqlHl, conn);
                            cmdHl.Transaction = tran;
                            cmdHl.Parameters.AddWithValue("@idx", today[0]);
                            cmdHl.Parameters.AddWithValue("@icno", icNo);
                            cmdHl.ExecuteNonQuery();
                            sqlHl = "update houselog set icno=@icno where icno=@idx";
                            cmdHl = new SqliteCommand(sqlHl, conn);
                            cmdHl.Transaction = tran;
                            cmdHl.Parameters.AddWithValue("@idx", today[0]);
                            cmdHl.Parameters.AddWithValue("@icno", icNo);
                            cmdHl.ExecuteNonQuery();
                            //income
                            string sqlInsInc = "insert into income (idx,pnoy,t,hhni,hhn,cs,vtime,vno,gold,gtime1,gtime2,gtime3,arpm,g1,g2,g3,g4,g5,g6,m1,m2,m3,m4,m5,m6,x1,x2,x3,x4,x5,addtime,q,q2,pt,g7,m7,snoi,ms1,ms2,ms3,ms4,ms5,mp1,mp2,mp3,mp4,mp5)";
                            sqlInsInc += " values(@idx,@pnoy,711,@hhni,@hhn,@cs,@vtime,@vno,@gold,@gt1,@gt2,@gt3,@arpm,@g1,@g2,@g3,@g4,@g5,@g6,@m1,@m2,@m3,@m4,@m5,@m6,@x1,@x2,@x3,@x4,@x5,datetime('now', 'localtime'),10,@q2,2,@g7,@m7,@snoi,@ms1,@ms2,@ms3,@ms4,@ms5,@mp1,@mp2,@mp3,@mp4,@mp5)";
                            SqliteCommand cmdInsInc = new SqliteCommand(sqlInsInc, conn);
                            cmdInsInc.Transaction = tran;
                            cmdInsInc.Parameters.AddWithValue("@idx", icNo);
                            cmdInsInc.Parameters.AddWithValue("@pnoy", pnoy);
                            cmdInsInc.Parameters.AddWithValue("@hhni", today[1]);
                            cmdInsInc.Parameters.AddWithValue("@hhn", today[2]);
                            cmdInsInc.Parameters.AddWithValue("@cs", today[3]);
                            cmdInsInc.Parameters.AddWithValue("@vtime", today[22]);
                            cmdInsInc.Parameters.AddWithValue("@vno", today[26]);
                            cmdInsInc.Parameters.AddWithValue("@ttime", today[21]);
                            cmdInsInc.Parameters.AddWithValue("@gold", today[25]);

                            cmdInsInc.Parameters.AddWithValue("@gt1", today[5]);
                            cmdInsInc.Parameters.AddWithValue("@gt2", today[6]);
                            cmdInsInc.Parameters.AddWithValue("@gt3", today[7]);
                            cmdInsInc.Parameters.AddWithValue("@arpm", today[4]);
                            cmdInsInc.Parameters.AddWithValue("@g1", today[9]);
                            cmdInsInc.Parameters.AddWithValue("@g2", today[10]);
                            cmdInsInc.Parameters.AddWithValue("@g3", today[11]);
                            cmdInsInc.Parameters.AddWithValue("@g4", today[12]);
                            cmdInsInc.Parameters.AddWithValue("@g5", today[13]);
                            cmdInsInc.Parameters.AddWithValue("@g6", today[14]);
                            cmdInsInc.Parameters.AddWithValue("@m1", today[15]);
                            cmdInsInc.Parameters.AddWithValue("@m2", today[16]);
                            cmdInsInc.Parameters.AddWithValue("@m3", today[17]);
                            cmdInsInc.Parameters.AddWithValue("@m4", today[18]);
                            cmdInsInc.Parameters.AddWithValue("@m5", today[19]);
                            cmdInsInc.Parameters.AddWithValue("@m6", today[20]);
                            cmdInsInc.Parameters.AddWithValue("@x1", today[21]);
                            cmdInsInc.Parameters.AddWithValue("@x2", today[22]);
                            cmdInsInc.Parameters.AddWithValue("@x3", today[23]);
                            cmdInsInc.Parameters.AddWithValue("@x4", today[24]);
                            cmdInsInc.Parameters.AddWithValue("@x5", today[25]);
                            cmdInsInc.Parameters.AddWithValue("@q2", today[26]);
                            cmdInsInc.Parameters.AddWithValue("@g7", today[29]);
                            cmdInsInc.Parameters.AddWithValue("@m7", today[30]);
                            cmdInsInc.Parameters.AddWithValue("@snoi", today[31]);
                            cmdInsInc.Parameters.AddWithValue("@ms1", today[32]);
                            cmdInsInc.Parameters.AddWithValue("@ms2", today[33]);
                            cmdInsInc.Parameters.AddWithValue("@ms3", today[34]);
                            cmdInsInc.Parameters.AddWithValue("@ms4", today[35]);
                            cmdInsInc.Parameters.AddWithValue("@ms5", today[36]);
                            cmdInsInc.Parameters.AddWithValue("@mp1", today[37]);
                            cmdInsInc.Parameters.AddWithValue("@mp2", today[38]);
                            cmdInsInc.Parameters.AddWithValue("@mp3", today[39]);
                            cmdInsInc.Parameters.AddWithValue("@mp4", today[40]);
                            cmdInsInc.Parameters.AddWithValue("@mp5", today[41]);
                            cmdInsInc.ExecuteNonQuery();
                        }
                        //log
                        SqliteCommand cmdsel = new SqliteCommand("insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime) values(@pno,2,@hhni,@hhn,@n,@ers,@msg,datetime('now', 'localtime'))", conn);
                        cmdsel.Transaction = tran;
                        cmdsel.Parameters.AddWithValue("@pno", pnoy);
                        cmdsel.Parameters.AddWithValue("@hhni", today[1]);
                        cmdsel.Parameters.AddWithValue("@hhn", today[2]);
                        cmdsel.Parameters.AddWithValue("@n", 1);
                        cmdsel.Parameters.AddWithValue("@ers", "符合");
                        string msg = "銷帳編號 " + today[26] + "實收金額 " + today[25];
                        cmdsel.Parameters.AddWithValue("@msg", msg);
                        cmdsel.ExecuteNonQuery();
                        // The deduction depends on GlobalState.superMainFeeToDebt, not on reading
                        // cfgs here. IsSMPayType maps the x3 value (statement darr[3]) to a fee
                        // index, and a negative result skips the deduction.
                        if (GlobalState.superMainFeeToDebt) {
                            int feePT = (SqlFunc.IsSMPayType(today[23]));
                            if (feePT >= 0) {
                                // A configured fee of 0 for that type skips it. Otherwise
                                // housemain.gold drops by the fee and a houselog row with t=7
                                // records it as a negative amount tied to this row's income idx,
                                // e.g. fee 15 gives gold-15 and a logged -15.
                                if (sme[feePT] > 0) {
                                    SqliteCommand cmdFee = new SqliteCommand("update housemain set gold=gold-@hde where idx=@hhni", conn);
                                    cmdFee.Transaction = tran;
                                    cmdFee.Parameters.AddWithValue("@hhni", today[1]);
                                    cmdFee.Parameters.AddWithValue("@hde", sme[feePT]);
                                    cmdFee.ExecuteNonQuery();
                                    SqliteCommand cmdFeeLog = new SqliteCommand("insert into  houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7,@hde,@note,@icno,datetime('now', 'localtime'))", conn);
                                    cmdFeeLog.Transaction = tran;
                                    string noten = "";
                                    // Indices 0, 1 and 2 label the note as a convenience-store,
                                    // credit-card or ACH fee, matching the v9, v10, v11 order read
                                    // by SMHandFee.
                                    switch (feePT) {
                                        case 0:
                                            noten = "超商手續費[-" + SqlFunc.GetNumTag(sme[feePT], false) + "]";
                                            break;
                                        case 1:
                                            noten = "信用卡手續費[-" + SqlFunc.GetNumTag(sme[feePT], false) + "]";
                                            break;
                                        case 2:
                                            noten = "ACH手續費[-" + SqlFunc.GetNumTag(sme[feePT], false) + "]";
                                            break;
                                    }
                                    cmdFeeLog.Parameters.AddWithValue("@hhni", today[1]);
                                    cmdFeeLog.Parameters.AddWithValue("@hde", -sme[feePT]);
                                    cmdFeeLog.Parameters.AddWithValue("@note", noten);
                                    cmdFeeLog.Parameters.AddWithValue("@icno", icNo);
                                    cmdFeeLog.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    // Unmatched rows take supermain idx values from the running icNo, each the next
                    // income idx after the last one used above, so none shares a receipt's idx.
                    foreach (string[] today in noSuperMainDats) {
                        icNo++;
                        //result log
                        SqliteCommand cmdsel = new SqliteCommand("insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime,bn,smi) values(@pno,2,@hhni,@hhn,-1,@ers,@msg,datetime('now', 'localtime'),1,@smi)", conn);
                        cmdsel.Transaction = tran;
                        cmdsel.Parameters.AddWithValue("@pno", pnoy);
                        cmdsel.Parameters.AddWithValue("@hhni", today[0]);
                        cmdsel.Parameters.AddWithValue("@hhn", today[9]);
                        cmdsel.Parameters.AddWithValue("@ers", "無此銷帳編號");
                        cmdsel.Parameters.AddWithValue("@msg", today[8]);
                        cmdsel.Parameters.AddWithValue("@smi", icNo);
                        cmdsel.ExecuteNonQuery();
                        //auto insert err
                        SqliteCommand cmds = new SqliteCommand("insert into supermain (idx,hhni,vno,sm,pay,ic,logtime,x1,x2,x3,x4,x5,pnoy) values(@smi,@hhni,@vno,-1,1,1,datetime('now', 'localtime'),@x1,@x2,@x3,@x4,@x5,@pnoy)", conn);
                        cmds.Transaction = tran;
                        cmds.Parameters.AddWithValue("@smi", icNo);
                        cmds.Parameters.AddWithValue("@hhni", today[0]);
                        cmds.Parameters.AddWithValue("@x1", today[1]);
                        cmds.Parameters.AddWithValue("@x2", today[2]);
                        cmds.Parameters.AddWithValue("@x3", today[3]);
                        cmds.Parameters.AddWithValue("@x4", today[6]);
                        cmds.Parameters.AddWithValue("@x5", today[7]);
                        cmds.Parameters.AddWithValue("@vno", today[5]);
                        cmds.Parameters.AddWithValue("@pnoy", pnoy);
                        cmds.ExecuteNonQuery();
                    }
                    // Commit comes only after every matched and unmatched row is written; an
                    // exception before it discards the whole batch, including the superlog line.
                    tran.Commit();
                } catch (Exception ex) {
                    // On failure, the error text replaces the summary and the status becomes "-1".
                    // The finally block still disposes the transaction after this return.
                    tran.Rollback();
                    ErrorFunc.LogError("SM3PayYesAcc:" + ex.Message, 900);
                    lastRet[0] = "-1";
                    lastRet[2] = "資料庫執行錯誤!![SM3PayYesAcc]";
                    return lastRet;
                } finally {
                    tran.Dispose();
                }
            }
            lastRet[0] = "1";
            return lastRet;
        }
        /// <summary>
        /// Returns the three handling fees from the cfgs row whose cfgtype is 'sm3': columns v9,
        /// v10 and v11 in index order 0–2, with a null column leaving 0. Expects that row to exist.
        /// </summary>
        public static int[] SMHandFee() {
            int[] ret = new int[3];
            SqliteCommand cmdCfg = new SqliteCommand("select v9,v10,v11 from cfgs where cfgtype='sm3'", conn);
            SqliteDataReader reader = cmdCfg.ExecuteReader();
            reader.Read();
            if (!reader.IsDBNull(0)) ret[0] = reader.GetInt32(0);
            if (!reader.IsDBNull(1)) ret[1] = reader.GetInt32(1);
            if (!reader.IsDBNull(2)) ret[2] = reader.GetInt32(2);
            reader.Close();
            cmdCfg.Dispose();
            return ret;
        }
        /// <summary>
        /// Reads the fee-to-debt flag b1 from the 'sm3hfd' cfgs row. When that row is missing, it
        /// inserts one with b1=0 and returns false, so later calls and SetSMHandFeeToDebt find a
        /// row.
        /// </summary>
        public static bool SMHandFeeToDebt() {
            bool ret = false;
            SqliteCommand cmdQ = new SqliteCommand("select b1 from cfgs where cfgtype='sm3hfd'", conn);
            SqliteDataReader reader = cmdQ.ExecuteReader();
            if (reader.HasRows) {
                reader.Read();
                if (!reader.IsDBNull(0)) ret = reader.GetBoolean(0);
            } else {
                SqliteCommand cmdU = new SqliteCommand("insert into cfgs (b1,cfgtype) values(0,'sm3hfd')", conn);
                cmdU.ExecuteNonQuery();
            }
            reader.Close();
            cmdQ.Dispose();
            return ret;
        }
        /// <summary>
        /// Updates b1 on the existing 'sm3hfd' row. If SMHandFeeToDebt has never created that row,
        /// no row matches and the value is not stored.
        /// </summary>
        public static void SetSMHandFeeToDebt(bool val) {
            SqliteCommand cmd1 = new SqliteCommand("update cfgs set b1=@v  where cfgtype='sm3hfd'", conn);
            cmd1.Parameters.AddWithValue("@v", val);
            cmd1.ExecuteNonQuery();
        }
    }
}
