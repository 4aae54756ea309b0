/*
 * Posts a batch of payment rows and answers bill-number lookups against the supermain and income
 * tables, all over the shared static connection conn. SM4PayListAcc first reserves the next
 * superlog number. For each row, it finds an unpaid supermain record whose amount fits, runs the
 * fee calculation, and sorts the outcome into result lists. It then writes one superlog entry plus
 * the supererr rows, and the supermain rows for unmatched amounts and unknown households, inside a
 * single transaction. The SM3 and SM4 check methods each run one or two parameterised queries on a
 * trimmed bill number (vno), sometimes also on a converted date and amounts. They return a
 * matching idx, a count, or a negative or zero code.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        /// <summary>
        /// Each row in dats is read positionally: [0] household id, [1] payment date, [2] a third
        /// field carried into x3, [3] customer, [4] bill number, [5] gross amount, [6] received
        /// amount. The result is {status, unused, summary text, superlog number}, with status "1"
        /// on commit and "-1" after a rollback.
        /// </summary>
        public static string[] SM4PayListAcc(List<string[]> dats)
        {
            string[] datr = new string[] { "0", "", "", "" };
            // Outcome counters: [0] fee-run failures, [1] short months, [2] normal, [3] repeated
            // months, [4] rows skipped for a non-positive amount.
            int[] m = new int[5];
            int nso = 0;
            int nfeesum = 0;
            int p = 1;
            // ifnull makes an empty superlog give 1, so the first batch gets p = 2. Otherwise p is
            // max(idx)+1, and it tags every row written by this call.
            SqliteCommand cmd2 = new SqliteCommand("select ifnull(max(idx),1) from superlog", conn);
            SqliteDataReader rid = cmd2.ExecuteReader();
            rid.Read();
            if (!rid.IsDBNull(0)) p = rid.GetInt32(0);
            rid.Close();
            cmd2.Dispose();
            p = p + 1;
            datr[3] = p.ToString();
            // fees is indexed 0 to 2 below, so SMHandFee must return at least three values.
            int[] fees = SMHandFee();
            // hhnis counts matched records per household. hhnils collects supermain idx values
            // already matched in this batch, so a later row cannot claim the same unpaid record.
            Dictionary<int, int> hhnis = new Dictionary<int, int>();
            List<int> hhnils = new List<int>();
            List<string[]> errd1 = new List<string[]>(); //繳款結果 insert supererr
            List<string[]> errd2 = new List<string[]>(); //金額不符 insert supererr
            List<string[]> errd3 = new List<string[]>(); //無法辨識住戶 insert supererr
            List<string[]> errd4 = new List<string[]>(); //重覆月份繳款 insert supererr
            List<string[]> errd5 = new List<string[]>(); //銷帳編號重覆 insert supererr
            List<string[]> errdY = new List<string[]>(); //異常紀錄Y insert supererr
            // acom is advanced before each use. The errd2 and errd3 entries later insert supermain
            // rows with idx = errdd[10], so these numbers become the new record ids.
            int acom = GetInComeNewIdx();
            int chki = 0;
            foreach (string[] dcs in dats)
            {
                // Progress text such as [3/120] is shown per input row, including the rows skipped
                // below.
                chki++; FormLock.ShowWindow("結果生成中[" + chki.ToString() + "/" + dats.Count.ToString() + "]");
                int nhhni = SqlFunc.GetNumIntNoErr(dcs[0]);
                int nfee = SqlFunc.GetNumIntNoErr(dcs[6]); //暫收款
                int d_fee = 0;
                // Rows whose received amount parses to zero or less are counted in m[4] and get no
                // result entry at all.
                if (nfee <= 0) { m[4]++; continue; } //金額非零
                
                // The gross minus received difference is treated as the handling fee. For example,
                // [5]=1015 and [6]=1000 give d_fee 15, add 985 to nso and add 15 to nfeesum.
                d_fee = SqlFunc.GetNumIntNoErr(dcs[5]) - SqlFunc.GetNumIntNoErr(dcs[6]);
                nso = nso + nfee - d_fee;
                nfeesum = nfeesum + d_fee;
                // Default result record: [0] hhni, [1] house tag, [2] bill number, [3] amount, [4]
                // "-1", [5] title, [6] message, [7] pay date, [8] x3 value, [9] fee, [10] new idx
                // or record idx, [11] gross amount. Each branch below overwrites only the slots it
                // needs.
                string[] errdd = new string[] { dcs[0], "", dcs[4], dcs[6], "-1", "無此住戶編號!!", "銷帳:" + dcs[4] + " 客戶:" + dcs[3] + " $" + nfee + " <無法辨識住戶>", dcs[1], dcs[2], d_fee.ToString(), "-1",dcs[5] };
                // A bill number already present in supermain or income wins over every other
                // check, even when the household is unknown.
                int nHandF = SM4CheckPayBillNo(dcs[4]);
                if (nHandF >= 1)
                {
                    errdd[5] = "銷帳編號已處理!!";
                    errdd[6] = "銷帳:" + dcs[4] + " 客戶:" + dcs[3] + " $" + nfee + " <銷帳編號已處理>";
                    errd5.Add(errdd);
                }
                else
                {
                    if (nhhni == -1) //無法辨識住戶
                    {
                        acom++;
                        errdd[10] = acom.ToString();
                        errd3.Add(errdd);
                    }else
                    {
                        string sHouseTag = GetHouseTagFormID(nhhni);
                        //正常處理
                        errdd[1] = sHouseTag;
                        string rm = nfee.ToString();
                        // Builds the candidate amounts for the SQL IN list: the received amount
                        // plus each positive amount-minus-fee. With amount 1000 and fees 10, 15,
                        // 20, rm is "1000,990,985,980".
                        for (int i = 0; i < 3; i++)
                        {
                            int tmp = SqlFunc.GetNumIntNoErr(dcs[6]) - fees[i];
                            if (tmp > 0) rm = rm + "," + tmp.ToString();
                        }
                        string sq = "select idx,sm,arpm,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,vtime,hde,isk,dei,logtime from supermain where hhni=" + nhhni.ToString();
                        // The exclusion clause is added only once hhnils has entries, so the first
                        // match of a batch has no "not in" filter.
                        string sr = SqlFunc.ListToSlqin(hhnils);
                        if (sr.Length > 0)
                        {
                            sr = "and idx not in (" + sr + ")";
                        }
                        // Only unpaid records (pay=0) match, and the newest logtime comes first,
                        // so the most recent fitting record is taken.
                        sq = sq + " " + sr + " and sm in (" + rm + ")  and pay=0 order by logtime desc";

                        SqliteCommand cmd = new SqliteCommand(sq, conn);
                        SqliteDataReader rd = cmd.ExecuteReader();
                        // No unpaid record with any candidate amount goes to errd2 with a freshly
                        // numbered idx. That later becomes a paid supermain row of its own.
                        if (!rd.HasRows)
                        {
                            acom++;
                            errdd[10] = acom.ToString();
                            errdd[5] = "金額不符!!";
                            errdd[6] = "銷帳:" + dcs[4] + " 客戶:" + dcs[3] + " $" + nfee + " <金額不符>";
                            errd2.Add(errdd);
                        }
                        else
                        {
                            rd.Read();
                            int ns = rd.GetInt32(0);
                            // Recording the matched idx at once keeps later rows in this loop from
                            // matching the same record.
                            hhnils.Add(ns);
                            // nhi holds the matched idx, pay date, x3 value, gross amount,
                            // received amount and bill number, in the order the fee run expects.
                            // Slot 2 stays empty.
                            string[] nhi = new string[7];
                            for (int i = 0; i < nhi.Length; i++) nhi[i] = "";
                            nhi[0] = rd.GetString(0);
                            nhi[1] = dcs[1];
                            nhi[2] = "";
                            nhi[3] = dcs[2];
                            nhi[4] = dcs[5];
                            nhi[5] = nfee.ToString();
                            nhi[6] = dcs[4];
                            //檢查繳費項目是否有設定
                            bool[] ismn = SqlFunc.GetSMArpMain(rd.GetString(2));
                            string[] g4567 = new string[] { "", "", "" };
                            // gtime1 to gtime3 (columns 9 to 11) stay empty strings when NULL.
                            if (!rd.IsDBNull(9)) g4567[0] = rd.GetString(9);
                            if (!rd.IsDBNull(10)) g4567[1] = rd.GetString(10);
                            if (!rd.IsDBNull(11)) g4567[2] = rd.GetString(11);
                            // Uses the record's vtime converted to ROC date if present, else
                            // today's ROC date.
                            string g3 = SqlFunc.GetRocYMD();
                            if (!rd.IsDBNull(12)) g3 = SqlFunc.TimeToRocYMD(rd.GetString(12));
                            int[] tarp = new int[6];
                            // g1 to g6 are columns 3 to 8 of the select list. A NULL column leaves
                            // 0 in tarp.
                            for (int i = 0; i < 6; i++) if (!rd.IsDBNull(3 + i)) tarp[i] = rd.GetInt32(3 + i);
                            int isk = 0;
                            // isk takes column 13 of the select list and dei takes column 15. Each
                            // keeps its default (0 and -1) when NULL.
                            if (!rd.IsDBNull(13)) isk = rd.GetInt32(13);
                            int dei = -1;
                            if (!rd.IsDBNull(15)) dei = rd.GetInt32(15);

                            string smtime = rd.GetString(16);
                            // FeeBox.SetTmpCfg is called with the same value that is passed as the
                            // first argument of the fee run, and before it.
                            FeeBox.SetTmpCfg(SqlFunc.TimeToMbi(smtime));
                            string[] xrr = GlobalState.GetHouseFeeSuperRun(SqlFunc.TimeToMbi(smtime), p, g3, nhhni, ismn, g4567, tarp, nfee, isk, dei, nhi, d_fee, true, false);

                            bool insms = true;

                            // xrr[0] is the status code, and xrr[1] and xrr[2] are the texts
                            // stored into supererr. A non-numeric status goes through
                            // GetNumIntNoErr.
                            int Nstateff = SqlFunc.GetNumIntNoErr(xrr[0]);
                            // A negative status files the row under errdY, keeping the matched
                            // supermain idx in slot 10 instead of the new acom value. It is
                            // counted with unknown households in the summary.
                            if (Nstateff < 0)
                            {
                                m[0]++;
                                insms = false;
                                acom++;
                                errdd[5] = xrr[1];
                                errdd[6] = "銷帳:" + dcs[4] + " 客戶:" + dcs[3] + " $" + nfee + " <" + xrr[1] + "> ";
                                errdd[10] = ns.ToString();
                                errdY.Add(errdd);
                            } else
                            {
                                // Status 1 is counted as short months, and 60 or more as repeated
                                // months. Any other non-negative code (0, 2 to 59) is counted as
                                // normal.
                                if (Nstateff == 1) //不足月份
                                {
                                    m[1]++;
                                }
                                else if (Nstateff >= 60) //重複月份
                                {
                                    acom++;
                                    errdd[10] = acom.ToString();
                                    insms = false;
                                    m[3]++;
                                    errdd[5] = "重覆繳費退絀額!!";
                                    errdd[6] = "銷帳:" + dcs[4] + " 客戶:" + dcs[3] + " $" + nfee + " <重覆繳費退絀額>";
                                    errd2.Add(errdd);
                                }
                                else
                                {
                                    m[2]++;
                                }
                            }
                            // Only non-negative, non-repeated outcomes reach errd1. For those,
                            // slots 0 to 2 of the fee result go into the n, ers and msg columns.
                            if (insms)
                            {
                                string sbills = "繳費日期:" + dcs[1] + " 入帳日期:X";
                                string[] rsup = new string[] { nhhni.ToString(), sHouseTag, xrr[0], xrr[1], xrr[2], sbills };
                                errd1.Add(rsup);

                            }
                            //list
                            if (nhhni >= 0)
                            {
                                if (!hhnis.ContainsKey(nhhni)) hhnis.Add(nhhni, 1);
                                else hhnis[nhhni]++;
                            }

                            rd.Close();
                            cmd.Dispose();
                        }


                    }
                }
            }

            // Everything from here runs after all rows are classified. Nothing above this point is
            // inside the transaction.
            string cfgs = GetCfgString();
            //gen superlog
            datr[0] = "1";
            // The first count is dats.Count, so skipped and failed rows are included. The
            // unknown-household line adds errd3 and errdY.
            datr[2] = "本次繳款完成 " + dats.Count.ToString() + "筆";
            datr[2] = datr[2] + "\r\n金額不符 " + errd2.Count.ToString() + "筆";
            datr[2] = datr[2] + "\r\n無法辨識住戶 " + (errd3.Count + errdY.Count).ToString() + "筆";
            datr[2] = datr[2] + "\r\n重複月份繳款 " + errd4.Count.ToString() + "筆(統計表收入後退絀額)";
            // nso is the total received minus fees, and nfeesum is the total of fees.
            datr[2] = datr[2] + "\r\n實收金額 " + SqlFunc.GetNumTag(nso, false) + " 元．手續費 " + SqlFunc.GetNumTag(nfeesum, false) + " 元";
            // Every insert below shares one transaction. Any exception rolls all of them back,
            // including the superlog row, so a failed batch leaves p unused.
            using (SqliteTransaction trans = conn.BeginTransaction())
            {
                try
                {
                    // The superlog row takes idx p. Each supererr row below links to it through
                    // pno.
                    string cmdtext = "insert into superlog (idx,t,logtime,cfgs,msg) values(@idx,1,datetime('now', 'localtime'),@cfgs,@msg)";
                    SqliteCommand cmd = new SqliteCommand(cmdtext, conn);
                    cmd.Transaction = trans;
                    cmd.Parameters.AddWithValue("@idx", p);
                    cmd.Parameters.AddWithValue("@cfgs", cfgs);
                    cmd.Parameters.AddWithValue("@msg", datr[2]);
                    cmd.ExecuteNonQuery();

                    //errd1
                    foreach (string[] err in errd1)
                    {            
                        // Successful entries carry the fee run's code and texts plus a pay-date
                        // note, and leave bn and smi unset.
                        string seq = "insert into supererr (pno,t,hhni,hhn,n,ers,msg,xls,logtime) values(@pno,1,@hhni,@hhn,@n,@ers,@msg,@xls,datetime('now', 'localtime'))";
                        SqliteCommand cmd1 = new SqliteCommand(seq, conn);
                        cmd1.Transaction = trans;
                        cmd1.Parameters.AddWithValue("@pno", p);
                        cmd1.Parameters.AddWithValue("@hhni", err[0]);
                        cmd1.Parameters.AddWithValue("@hhn", err[1]);
                        cmd1.Parameters.AddWithValue("@n", err[2]);
                        cmd1.Parameters.AddWithValue("@ers", err[3]);
                        cmd1.Parameters.AddWithValue("@msg", err[4]);
                        cmd1.Parameters.AddWithValue("@xls", err[5]);
                        cmd1.ExecuteNonQuery();
                    }

                    //errd5
                    foreach (string[] err in errd5)
                    {
                        // Duplicate bill-number entries store only the "-1" slot as n and the two
                        // message texts. They get no smi, bn or xls.
                        string seq = "insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime) values(@pno,1,@hhni,@hhn,@n,@ers,@msg,datetime('now', 'localtime'))";
                        SqliteCommand cmd1 = new SqliteCommand(seq, conn);
                        cmd1.Transaction = trans;
                        cmd1.Parameters.AddWithValue("@pno", p);
                        cmd1.Parameters.AddWithValue("@hhni", err[0]);
                        cmd1.Parameters.AddWithValue("@hhn", err[1]);
                        cmd1.Parameters.AddWithValue("@n", err[4]);
                        cmd1.Parameters.AddWithValue("@ers", err[5]);
                        cmd1.Parameters.AddWithValue("@msg", err[6]);
                        cmd1.ExecuteNonQuery();
                    }

                    foreach (string[] err in errd4)
                    {
                        string seq = "insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime,bn,smi,xls) values(@pno,1,@hhni,@hhn,@n,@ers,@msg,datetime('now', 'localtime'),1,@smi,@xls)";
                        SqliteCommand cmd1 = new SqliteCommand(seq, conn);
                        cmd1.Transaction = trans;
                        cmd1.Parameters.AddWithValue("@pno", p);
                        cmd1.Parameters.AddWithValue("@hhni", err[0]);
                        cmd1.Parameters.AddWithValue("@hhn", err[1]);
                        cmd1.Parameters.AddWithValue("@n", err[4]);
                        cmd1.Parameters.AddWithValue("@ers", err[5]);
                        cmd1.Parameters.AddWithValue("@msg", err[6]);
                        cmd1.Parameters.AddWithValue("@smi", err[10]);
                        // The pay date in slot 7 is converted to ROC date for the note. The errdY
                        // note differs only by its ERR prefix.
                        cmd1.Parameters.AddWithValue("@xls", "繳費日期:" + SqlFunc.TimeToRocYMD(err[7]) + " 入帳日期:X");
                        cmd1.ExecuteNonQuery();
                    }


                    foreach (string[] err in errdY)
                    {
                        string seq = "insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime,bn,smi,xls) values(@pno,1,@hhni,@hhn,@n,@ers,@msg,datetime('now', 'localtime'),1,@smi,@xls)";
                        SqliteCommand cmd1 = new SqliteCommand(seq, conn);
                        cmd1.Transaction = trans;
                        cmd1.Parameters.AddWithValue("@pno", p);
                        cmd1.Parameters.AddWithValue("@hhni", err[0]);
                        cmd1.Parameters.AddWithValue("@hhn", err[1]);
                        cmd1.Parameters.AddWithValue("@n", err[4]);
                        cmd1.Parameters.AddWithValue("@ers", err[5]);
                        cmd1.Parameters.AddWithValue("@msg", err[6]);
                        cmd1.Parameters.AddWithValue("@smi", err[10]);
                        cmd1.Parameters.AddWithValue("@xls", "ERR繳費日期:" + SqlFunc.TimeToRocYMD(err[7]) + " 入帳日期:X");
                        cmd1.ExecuteNonQuery();
                    }

                    //處理1
                    foreach (string[] err in errd2)
                    {
                        string seq = "insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime,bn,smi,xls) values(@pno,1,@hhni,@hhn,@n,@ers,@msg,datetime('now', 'localtime'),1,@smi,@xls)";
                        SqliteCommand cmd1 = new SqliteCommand(seq, conn);
                        cmd1.Transaction = trans;
                        cmd1.Parameters.AddWithValue("@pno", p);
                        cmd1.Parameters.AddWithValue("@hhni", err[0]);
                        cmd1.Parameters.AddWithValue("@hhn", err[1]);
                        cmd1.Parameters.AddWithValue("@n", err[4]);
                        cmd1.Parameters.AddWithValue("@ers", err[5]);
                        cmd1.Parameters.AddWithValue("@msg", err[6]);
                        cmd1.Parameters.AddWithValue("@smi", err[10]);
                        cmd1.Parameters.AddWithValue("@xls", "繳費日期:" + SqlFunc.TimeToRocYMD(err[7]) + " 入帳日期:X");
                        cmd1.ExecuteNonQuery();
                        // Slot 3 is the received amount as text. It is parsed back to use as sm,
                        // gold and hde.
                        int fee = SqlFunc.GetNumIntNoErr(err[3]);

                        // Creates an already-paid supermain row whose idx is the acom number from
                        // slot 10, with fixtype=1. The errd3 variant below omits fixtype.
                        cmdtext = "insert into supermain (idx,hhni,vno,sm,gold,vtime,pay,logtime,x1,x3,x4,x5,pnoi,hde,fixtype) values(@smi,@hhni,@vno,@sm,@gold,@vtime,1,datetime('now', 'localtime'),@x1,@x3,@x4,@x5,@pnoi,@hde,1)";
                        cmd = new SqliteCommand(cmdtext, conn);
                        cmd.Transaction = trans;
                        cmd.Parameters.AddWithValue("@smi", err[10]);
                        cmd.Parameters.AddWithValue("@hhni", err[0]);
                        cmd.Parameters.AddWithValue("@vno", err[2]);
                        cmd.Parameters.AddWithValue("@sm", fee);
                        cmd.Parameters.AddWithValue("@gold", fee);
                        cmd.Parameters.AddWithValue("@hde", fee);
                        cmd.Parameters.AddWithValue("@vtime", err[7]);
                        cmd.Parameters.AddWithValue("@x1", err[7]);
                        cmd.Parameters.AddWithValue("@x3", err[8]);
                        // x4 receives the gross amount and x5 the received amount as text.
                        cmd.Parameters.AddWithValue("@x4", err[11]);
                        cmd.Parameters.AddWithValue("@x5", err[3]);
                        cmd.Parameters.AddWithValue("@pnoi", p);
                        cmd.ExecuteNonQuery();
                    }

                    //處理2
                    foreach (string[] err in errd3)
                    {
                        string seq = "insert into supererr (pno,t,hhni,hhn,n,ers,msg,logtime,bn,smi,xls) values(@pno,1,@hhni,@hhn,@n,@ers,@msg,datetime('now', 'localtime'),1,@smi,@xls)";
                        SqliteCommand cmd1 = new SqliteCommand(seq, conn);
                        cmd1.Transaction = trans;
                        cmd1.Parameters.AddWithValue("@pno", p);
                        cmd1.Parameters.AddWithValue("@hhni", err[0]);
                        cmd1.Parameters.AddWithValue("@hhn", err[1]);
                        cmd1.Parameters.AddWithValue("@n", err[4]);
                        cmd1.Parameters.AddWithValue("@ers", err[5]);
                        cmd1.Parameters.AddWithValue("@msg", err[6]);
                        cmd1.Parameters.AddWithValue("@smi", err[10]);
                        cmd1.Parameters.AddWithValue("@xls", "繳費日期:" + SqlFunc.TimeToRocYMD(err[7]) + " 入帳日期:X");
                        cmd1.ExecuteNonQuery();

                        //新增暫收款
                        int fee = SqlFunc.GetNumIntNoErr(err[3]);

                        // Same paid supermain row as for errd2 but without fixtype. The hhni comes
                        // from the input row even though no household matched it.
                        cmdtext = "insert into supermain (idx,hhni,vno,sm,gold,vtime,pay,logtime,x1,x3,x4,x5,pnoi,hde) values(@smi,@hhni,@vno,@sm,@gold,@vtime,1,datetime('now', 'localtime'),@x1,@x3,@x4,@x5,@pnoi,@hde)";
                        cmd = new SqliteCommand(cmdtext, conn);
                        cmd.Transaction = trans;
                        cmd.Parameters.AddWithValue("@smi", err[10]);
                        cmd.Parameters.AddWithValue("@hhni", err[0]);
                        cmd.Parameters.AddWithValue("@vno", err[2]);
                        cmd.Parameters.AddWithValue("@sm", fee);
                        cmd.Parameters.AddWithValue("@gold", fee);
                        cmd.Parameters.AddWithValue("@hde", fee);
                        cmd.Parameters.AddWithValue("@vtime", err[7]);
                        cmd.Parameters.AddWithValue("@x1", err[7]);
                        cmd.Parameters.AddWithValue("@x3", err[8]);
                        cmd.Parameters.AddWithValue("@x4", err[11]);
                        cmd.Parameters.AddWithValue("@x5", err[3]);
                        cmd.Parameters.AddWithValue("@pnoi", p);
                        cmd.ExecuteNonQuery();
                    }


                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // After the rollback, the caller sees status -1 and a fixed error text in
                    // place of the summary. datr[3] still holds p.
                    trans.Rollback();
                    ErrorFunc.LogError("SM4PayListAcc:" + ex.Message, 900);
                    datr[0] = "-1";
                    datr[2] = "資料庫執行錯誤!![SM4PayListAcc]";
                    return datr;
                }
                
            }
            return datr;
        }

        /// <summary>
        /// Finds the first paid supermain row with ic=0 for this bill number on the given date, or
        /// -1 if none. dt is passed through ConvertDate first, so it must be comparable with how x1
        /// is stored.
        /// </summary>
        public static int SM3CheckPayBillNo(string n, string dt)
        {
            dt = SqlFunc.ConvertDate(dt);
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from supermain where vno=@vno and x1=@dt and pay=1 and ic=0", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            cmd.Parameters.AddWithValue("@dt", dt.Trim());
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
            }
            rd.Close();
            cmd.Dispose();

            return idx;
        }

        /// <summary>
        /// Same as SM3CheckPayBillNo but ignores the date. It returns the idx of the first matching
        /// row or -1.
        /// </summary>
        public static int SM3CheckPayBillNoList(string n)
        {
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from supermain where vno=@vno and pay=1 and ic=0", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
            }
            rd.Close();
            cmd.Dispose();

            return idx;
        }
        /// <summary>
        /// Adds an amount check: gold must equal either of the two supplied amounts, for example a
        /// value with and without fee. It returns -1 when nothing matches.
        /// </summary>
        public static int SM3CheckPayBillNoListSameDtGold(string n, string dt, string gold, string gold2)
        {
            dt = SqlFunc.ConvertDate(dt);
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from supermain where vno=@vno and x1=@dt and gold in(@gold,@gold2) and pay=1 and ic=0", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            cmd.Parameters.AddWithValue("@dt", dt.Trim());
            cmd.Parameters.AddWithValue("@gold", gold);
            cmd.Parameters.AddWithValue("@gold2", gold2);
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
                rd.Close();
                cmd.Dispose();
                return idx;
            }
            return idx;
        }
        /// <summary>
        /// Reads only the first matching row. It returns 0 if none exists, -1 if its x1 differs
        /// from the converted date, -2 if the date matches but gold equals neither amount, and 1 if
        /// both agree.
        /// </summary>
        public static int SM3CheckPayBillNoListNotSameDtOrGold(string n, string dt, string gold, string gold2) //返回0 編號不存在 -1 日期不同 -2 金額不同
        {

            dt = SqlFunc.ConvertDate(dt);
            int idx = 0;
            string odt = "";
            string ogold = "";

            SqliteCommand cmd = new SqliteCommand("select x1,gold from supermain where vno=@vno and pay=1 and ic=0", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            cmd.Parameters.AddWithValue("@dt", dt.Trim());
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = 1;
                // x1 and gold are read as strings, so the comparisons below are exact text
                // comparisons.
                odt = rd.GetString(0);
                ogold = rd.GetString(1);
            }else {
                rd.Close();
                cmd.Dispose();
                return idx;
            }
            rd.Close();
            cmd.Dispose();
            // Date is checked before amount, so a row that differs in both returns -1.
            if (odt != dt) { idx = -1; return idx; } //日期不同
            if (ogold != gold && ogold != gold2) { idx = -2; return idx; } //金額不同
            return idx;
        }
        /// <summary>
        /// Queries the income table rather than supermain, matching bill number, date and either
        /// amount. It returns the first idx or -1.
        /// </summary>
        public static int SM3CheckPayBillNoIsDoneSameDtGold(string n, string dt, string gold, string gold2)
        {
            dt = SqlFunc.ConvertDate(dt);
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from income where vno=@vno and x1=@dt and gold in(@gold,@gold2)", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            cmd.Parameters.AddWithValue("@dt", dt.Trim());
            cmd.Parameters.AddWithValue("@gold", gold);
            cmd.Parameters.AddWithValue("@gold2", gold2);
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
                rd.Close();
                cmd.Dispose();
                return idx;
            }
            return idx;
        }
        /// <summary>
        /// Looks for an ic=1 paid record on the same date whose gold matches neither amount. It
        /// returns the first idx or -1.
        /// </summary>
        public static int SM3CheckPayBillNoIsDoneSameDtNotGold(string n, string dt, string gold, string gold2)
        {
            dt = SqlFunc.ConvertDate(dt);
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from supermain where vno=@vno and x1=@dt and gold not in (@gold,@gold2) and pay=1 and ic=1", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            cmd.Parameters.AddWithValue("@dt", dt.Trim());
            cmd.Parameters.AddWithValue("@gold", gold);
            cmd.Parameters.AddWithValue("@gold2", gold2);
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
                rd.Close();
                cmd.Dispose();
                return idx;
            }
            return idx;
        }

        /// <summary>
        /// Looks for an ic=1 paid record with the bill number whose x1 is any date other than the
        /// converted dt. It returns the first idx or -1.
        /// </summary>
        public static int SM3CheckPayBillNoIsDoneNotSameDt(string n, string dt)
        {
            dt = SqlFunc.ConvertDate(dt);
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from supermain where vno=@vno and x1!=@dt and pay=1 and ic=1", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            cmd.Parameters.AddWithValue("@dt", dt.Trim());
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
                rd.Close();
                cmd.Dispose();
                return idx;
            }
            return idx;
        }
        /// <summary>
        /// Returns the first ic=1 paid supermain idx for the bill number regardless of date or
        /// amount, or -1.
        /// </summary>
        public static int SM3CheckPayBillNoIsDone(string n)
        {
            int idx = -1;
            SqliteCommand cmd = new SqliteCommand("select idx from supermain where vno=@vno and pay=1 and ic=1", conn);
            cmd.Parameters.AddWithValue("@vno", n.Trim());
            SqliteDataReader rd = cmd.ExecuteReader();
            if (rd.HasRows)
            {
                rd.Read();
                idx = rd.GetInt32(0);
            }
            rd.Close();
            cmd.Dispose();

            return idx;
        }

        /// <summary>
        /// Returns a row count, not an idx. It gives the supermain count if nonzero, otherwise the
        /// income count, and 0 means the bill number appears in neither table.
        /// </summary>
        public static int SM4CheckPayBillNo(string n)
        {
            //這個如果不檢查，重覆輸入不會出現錯誤訊息
            n = n.Trim();
            //需檢查 supermain 然後 income
            SqliteCommand cmd = new SqliteCommand("select count(*) from supermain where vno=@vno", conn);
            cmd.Parameters.AddWithValue("@vno", n);
            SqliteDataReader rd = cmd.ExecuteReader();
            rd.Read();
            int idx = rd.GetInt32(0);
            rd.Close();
            cmd.Dispose();
            // Income is queried only when supermain has no row with this bill number.
            if (idx > 0) return idx;

            //檢查 income
            cmd = new SqliteCommand("select count(*) from income where vno=@vno", conn);
            cmd.Parameters.AddWithValue("@vno", n);
            rd = cmd.ExecuteReader();
            rd.Read();
            idx = rd.GetInt32(0);
            rd.Close();
            cmd.Dispose();

            return idx;
        }
    }
    
}
