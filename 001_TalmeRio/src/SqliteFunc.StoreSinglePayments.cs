/*
 * Records convenience-store payments in SQLite through the class's shared conn connection. Each
 * method opens one transaction, binds every command to it, and runs a fixed series of
 * parameterized statements. It commits and returns 1 on success; if any statement throws, it rolls
 * back, logs through ErrorFunc.LogError with code 900 and returns -1. SM4SaveOneForHde patches one
 * supermain row from an uploaded row and may credit housemain with a houselog entry. SmSaveHand
 * first picks the next superlog idx outside any transaction. It then writes superlog, replaces one
 * income row, credits the balance, marks meetlog rows and upserts paymonth rows for every month in
 * its six lists.
 */
using System.Collections.Generic;
using System;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Data.Sqlite;
using System.Transactions;
using System.Linq;

namespace TalmeRio
{
    internal static partial class SqliteFunc
    {
        #region Sm and Sm2 and Sm3 and Sm4 and Sm5
        /// <summary>
        /// Writes one uploaded convenience-store row back onto its supermain record and, when
        /// xlsDats[5] is non-zero, credits the household balance and adds a houselog entry. Returns
        /// 1 after commit, or -1 after rollback if any step throws.
        /// </summary>
        public static int SM4SaveOneForHde(int pnoi, int hhni, string[] dats, string[] xlsDats)//HDE繳數據上傳
        {
            // The integer form of xlsDats[0] is only stamped on the houselog row; the supermain
            // WHERE clause below binds the raw string from the same cell.
            int icno = SqlFunc.GetNumIntNoErr(xlsDats[0]);
            int rnt = SqlFunc.GetNumIntNoErr(dats[0]); //浮動
            // The integer form of xlsDats[5] decides the branch and is bound to housemain and
            // houselog. The supermain columns x5, hde and gold receive the raw string of that cell
            // instead.
            int hdePay = SqlFunc.GetNumIntNoErr(xlsDats[5]);
            // The transaction spans the supermain update and the optional balance and log writes,
            // so they commit or roll back together.
            using (var transaction = conn.BeginTransaction())
            {
                try
                {
                    // pay and fixtype are set to 1 whatever the uploaded values are. The single
                    // cell xlsDats[5] fills three columns (x5, hde and gold), and xlsDats[2] is
                    // not read.
                    string sSql = "update supermain set pay=1,x1=@x1,x3=@x3,x4=@x4,x5=@x5,gold=@gold,vno=@vno,rnt=@rnt,pnoi=@pnoi,hde=@hde,fixtype=1 where idx=@idx";
                    SqliteCommand sqlCmd = new SqliteCommand(sSql, conn);
                    // Microsoft.Data.Sqlite rejects a command on a connection with a pending
                    // transaction unless the command's Transaction is set, so every command here
                    // is bound explicitly.
                    sqlCmd.Transaction = transaction;
                    sqlCmd.Parameters.AddWithValue("@pnoi", pnoi);
                    sqlCmd.Parameters.AddWithValue("@idx", xlsDats[0]);
                    sqlCmd.Parameters.AddWithValue("@x1", xlsDats[1]);
                    sqlCmd.Parameters.AddWithValue("@x3", xlsDats[3]);
                    sqlCmd.Parameters.AddWithValue("@x4", xlsDats[4]);
                    sqlCmd.Parameters.AddWithValue("@x5", xlsDats[5]);
                    sqlCmd.Parameters.AddWithValue("@hde", xlsDats[5]);
                    sqlCmd.Parameters.AddWithValue("@gold", xlsDats[5]);
                    sqlCmd.Parameters.AddWithValue("@vno", xlsDats[6]);
                    sqlCmd.Parameters.AddWithValue("@rnt", dats[1]);
                    // If no supermain row has this idx, zero rows change and nothing throws, so
                    // execution still reaches the balance credit and the commit.
                    sqlCmd.ExecuteNonQuery();


                    //新增hl2(退款)
                    // The refund is xlsDats[5], the amount written to hde above: the balance below
                    // grows by it and the log row stores it. When it is zero, neither housemain
                    // nor houselog is touched.
                    if (hdePay != 0)
                    {
                        // The amount is added to the stored value, so a negative hdePay lowers it.
                        // For example, gold 500 with hdePay 120 becomes 620, and with hdePay -120
                        // it becomes 380.
                        sSql = "update housemain set gold=gold+@hde where idx=@hhni";
                        SqliteCommand updCmd = new SqliteCommand(sSql, conn);
                        updCmd.Transaction = transaction;
                        updCmd.Parameters.AddWithValue("@hhni", hhni);
                        updCmd.Parameters.AddWithValue("@hde", hdePay);
                        updCmd.ExecuteNonQuery();

                        // Log type t=7 is hard-coded, and addtime comes from SQLite's own clock in
                        // local time rather than from the application.
                        SqliteCommand sqlCmd2 = new SqliteCommand("insert into  houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7,@hde,@note,@icno,datetime('now', 'localtime'))", conn);
                        sqlCmd2.Transaction = transaction;
                        // With xlsDats[1]="X", xlsDats[3]="Y" and xlsDats[6]="Z", the note reads
                        // 【X】A退絀額(Y)(銷帳Z)[tag], where tag is whatever SqlFunc.GetNumTag(hdePay,
                        // true) returns.
                        string noTx = "【" + xlsDats[1] + "】A退絀額(" + xlsDats[3] + ")(銷帳" + xlsDats[6] + ")[" + SqlFunc.GetNumTag(hdePay, true) + "]";
                        sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                        sqlCmd2.Parameters.AddWithValue("@hde", hdePay);
                        sqlCmd2.Parameters.AddWithValue("@note", noTx);
                        sqlCmd2.Parameters.AddWithValue("@icno", icno);
                        sqlCmd2.ExecuteNonQuery();
                    }

                    // Commit is reached only after every statement above succeeded; before this
                    // point nothing is visible to other readers of the database.
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    // The rollback also undoes the supermain update, so a failed log insert leaves
                    // the record unchanged.
                    transaction.Rollback();
                    ErrorFunc.LogError("SM4SaveOneForHde:" + e.Message, 900);
                    return -1;
                }
            }
            // The using block has disposed the transaction by this point, so 1 means the commit
            // went through.
            return 1;
        }


        /// <summary>
        /// Saves one hand-entered convenience-store payment for household hhni. ws is read by index
        /// up to ws[35], and washSeatFees and sumSeatTypeFees up to index 4. A shorter array throws
        /// inside the try (or in the lookups before it for some ws indexes), which rolls back and
        /// returns -1. hm and hArr hold month values; carm, carArr, bikem and bikeArr map an sno
        /// key to month values. All of them are turned into paymonth rows.
        /// </summary>
        public static int SmSaveHand(int hhni, string[] ws, List<int> hm, List<int> hArr,
            Dictionary<int, List<int>> carm, Dictionary<int, List<int>> carArr,
            Dictionary<int, List<int>> bikem, Dictionary<int, List<int>> bikeArr,
            double[] washSeatFees, double[] sumSeatTypeFees)
        {

            // The new superlog idx is max(idx)+1. An empty table gives ifnull(...,1), so pnoy
            // becomes 2; with a max of 41, pnoy becomes 42.
            int pnoy = 1;
            // This query runs on the bare connection before the transaction opens. The value is
            // not reserved until the superlog insert commits, so a rolled-back call leaves the
            // same max for the next one.
            SqliteCommand sm = new SqliteCommand("select ifnull(max(idx),1) from superlog", conn);
            SqliteDataReader drm = sm.ExecuteReader();
            drm.Read();
            if (!drm.IsDBNull(0))
                pnoy = drm.GetInt32(0);
            // The reader and command are closed here, before BeginTransaction opens the
            // transaction on the same connection.
            drm.Close(); sm.Dispose();
            pnoy++;

            // The integer in ws[33] serves as the income row's idx. It is also stamped as icno on
            // the houselog, meetlog and paymonth rows, which links them all to this payment.
            int icno = SqlFunc.GetNumIntNoErr(ws[33]);
            // The configuration string is read before the transaction and stored with the superlog
            // row as a snapshot.
            string cfgs = SqliteFunc.GetCfgString();
            using (var transaction = conn.BeginTransaction())
            {
                try
                {
                    // The superlog row uses type t=4 and is written first, so pnoy exists in
                    // superlog before the income and paymonth rows reference it.
                    string sSql = "insert into superlog (idx,t,logtime,cfgs,msg) values(@idx,4,datetime('now', 'localtime'),@cfgs,@msg)";
                    SqliteCommand sqlCmd5 = new SqliteCommand(sSql, conn);
                    sqlCmd5.Transaction = transaction;
                    sqlCmd5.Parameters.AddWithValue("@idx", pnoy);
                    sqlCmd5.Parameters.AddWithValue("@cfgs", cfgs);
                    sqlCmd5.Parameters.AddWithValue("@msg", "超商單筆帳");
                    sqlCmd5.ExecuteNonQuery();

                    //加入income
                    sqlCmd5 = new SqliteCommand("delete from income where idx=@idx", conn);
                    // Deleting by idx and then inserting with the same idx replaces any earlier
                    // income row for ws[33]. If no such row exists, the delete changes nothing.
                    sqlCmd5.Transaction = transaction; sqlCmd5.Parameters.AddWithValue("@idx", icno); sqlCmd5.ExecuteNonQuery();

                    // Several columns are constants rather than inputs: t=711, fake=0, q=10, pt=2
                    // and ish=1. addtime is set by SQLite in local time.
                    sSql = "insert into income (idx,pnoy,t,hhni,hhn,cs,vtime,vno,gold,gtime1,gtime2,gtime3,arpm,g1,g2,g3,g4,g5,g6,m1,m2,m3,m4,m5,m6,x1,x2,x3,x4,x5,fake,addtime,q,q2,pt,hde,hde2,hbb,ish,g7,m7,";
                    sSql += "snoi,ms1,ms2,ms3,ms4,ms5,mp1,mp2,mp3,mp4,mp5)";
                    sSql += " values(@idx,@pnoy,711,@hhni,@hhn,@cs,@vtime,@vno,@gold,@gt1,@gt2,@gt3,@arpm,@g1,@g2,@g3,@g4,@g5,@g6,@m1,@m2,@m3,@m4,@m5,@m6,@x1,@x2,@x3,@x4,@x5,0,datetime('now', 'localtime'),10,@q2,2,@hde,@hde2,@hbb,1,@g7,@m7,";
                    sSql += "@snoi,@ms1,@ms2,@ms3,@ms4,@ms5,@mp1,@mp2,@mp3,@mp4,@mp5)";
                    SqliteCommand sqlCmd = new SqliteCommand(sSql, conn); sqlCmd.Transaction = transaction;
                    sqlCmd.Parameters.AddWithValue("@idx", icno);
                    sqlCmd.Parameters.AddWithValue("@pnoy", pnoy);

                    sqlCmd.Parameters.AddWithValue("@hhni", hhni);
                    sqlCmd.Parameters.AddWithValue("@hhn", ws[2]);
                    sqlCmd.Parameters.AddWithValue("@cs", ws[15]); //店號
                    sqlCmd.Parameters.AddWithValue("@vtime", ws[26]);//取貨時間
                    sqlCmd.Parameters.AddWithValue("@vno", ws[25]);
                    sqlCmd.Parameters.AddWithValue("@ttime", ws[19]);//結帳時間
                    sqlCmd.Parameters.AddWithValue("@gold", ws[24]);//實收

                    sqlCmd.Parameters.AddWithValue("@gt1", ws[16]);//業績時間
                    sqlCmd.Parameters.AddWithValue("@gt2", ws[17]);//注帳時間
                    sqlCmd.Parameters.AddWithValue("@gt3", ws[18]);//入帳時間
                    sqlCmd.Parameters.AddWithValue("@arpm", ws[20]);//合計帳款
                    sqlCmd.Parameters.AddWithValue("@g1", ws[6]);sqlCmd.Parameters.AddWithValue("@g2", ws[7]); sqlCmd.Parameters.AddWithValue("@g3", ws[8]);
                    sqlCmd.Parameters.AddWithValue("@g4", ws[9]); sqlCmd.Parameters.AddWithValue("@g5", ws[10]); sqlCmd.Parameters.AddWithValue("@g6", ws[11]);
                    sqlCmd.Parameters.AddWithValue("@g7", ws[34]);
                    sqlCmd.Parameters.AddWithValue("@m1", ws[27]); sqlCmd.Parameters.AddWithValue("@m2", ws[28]); sqlCmd.Parameters.AddWithValue("@m3", ws[29]);
                    sqlCmd.Parameters.AddWithValue("@m4", ws[30]);sqlCmd.Parameters.AddWithValue("@m5", ws[31]); sqlCmd.Parameters.AddWithValue("@m6", ws[32]); 
                    // m7 collects a tag for each non-empty cell among ws[4], ws[6] and ws[8]. For
                    // example, ws[4]="3", ws[6]="" and ws[8]="2" give (管3)(機2); if all three are
                    // empty, m7 is empty. ws[6] and ws[8] are also bound to g1 and g3 above.
                    string m7Tx = "";
                    if (ws[4].Length > 0) m7Tx = "(管" + ws[4] + ")";
                    if (ws[6].Length > 0) m7Tx += "(汽" + ws[6] + ")";
                    if (ws[8].Length > 0) m7Tx += "(機" + ws[8] + ")";
                    sqlCmd.Parameters.AddWithValue("@m7", m7Tx);

                    // Several columns repeat cells bound elsewhere: x1 uses ws[19], x2 uses ws[26]
                    // (also vtime), x5 uses ws[24] (also gold) and q2 uses ws[25] (also vno).
                    sqlCmd.Parameters.AddWithValue("@x1", ws[19]);// 結帳時間
                    sqlCmd.Parameters.AddWithValue("@x2", ws[26]);
                    sqlCmd.Parameters.AddWithValue("@x3", ws[22]);
                    sqlCmd.Parameters.AddWithValue("@x4", ws[23]);
                    sqlCmd.Parameters.AddWithValue("@x5", ws[24]);
                    sqlCmd.Parameters.AddWithValue("@q2", ws[25]);
                    sqlCmd.Parameters.AddWithValue("@hde", ws[12]);
                    // hde2 and g7 are both filled from ws[34]; hbb is always 0.
                    sqlCmd.Parameters.AddWithValue("@hde2", ws[34]);
                    sqlCmd.Parameters.AddWithValue("@hbb", (0));//作費
                    sqlCmd.Parameters.AddWithValue("@snoi", ws[35]);//車位費or機車費

                    //新增洗車費
                    sqlCmd.Parameters.AddWithValue("@ms1", washSeatFees[0]);
                    sqlCmd.Parameters.AddWithValue("@ms2", washSeatFees[1]);
                    sqlCmd.Parameters.AddWithValue("@ms3", washSeatFees[2]);
                    sqlCmd.Parameters.AddWithValue("@ms4", washSeatFees[3]);
                    sqlCmd.Parameters.AddWithValue("@ms5", washSeatFees[4]);
                    //新增車位類型費用
                    sqlCmd.Parameters.AddWithValue("@mp1", sumSeatTypeFees[0]);
                    sqlCmd.Parameters.AddWithValue("@mp2", sumSeatTypeFees[1]);
                    sqlCmd.Parameters.AddWithValue("@mp3", sumSeatTypeFees[2]);
                    sqlCmd.Parameters.AddWithValue("@mp4", sumSeatTypeFees[3]);
                    sqlCmd.Parameters.AddWithValue("@mp5", sumSeatTypeFees[4]);

                    sqlCmd.ExecuteNonQuery();

                    //---------------------------------------  

                    //加入退款邏輯 
                    int hdePay2 = SqlFunc.GetNumIntNoErr(ws[12]);


                    // 最後一個都一起add處理 汽機車 + 管理費
                    sSql = "update housemain set gold=gold+@hde where idx=@hhni";
                    // Unlike SM4SaveOneForHde, this credit runs even when the amount is zero. It
                    // binds the raw ws[12] string, which is the same cell stored as income.hde.
                    SqliteCommand updCmd = new SqliteCommand(sSql, conn);
                    updCmd.Transaction = transaction;
                    updCmd.Parameters.AddWithValue("@hhni", hhni);
                    updCmd.Parameters.AddWithValue("@hde", ws[12]);
                    updCmd.ExecuteNonQuery();
                    // The log row uses the same type t=7 as the store-upload path and carries icno
                    // so it can be joined to the income row.
                    SqliteCommand sqlCmd3 = new SqliteCommand("insert into  houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7,@hde,@note,@icno,datetime('now', 'localtime'))", conn);
                    sqlCmd3.Transaction = transaction; 
                    // With ws[19]="T", ws[22]="P" and ws[25]="V", the note reads 【T】【手動】超商款
                    // [tag](P) 銷帳V, where tag is whatever GetNumTag returns for the integer form
                    // of ws[12].
                    string hl2 = "【" + ws[19] + "】【手動】超商款 [" + SqlFunc.GetNumTag(hdePay2, true) + "]";
                    hl2 += "(" + ws[22] + ") 銷帳" + ws[25];
                    sqlCmd3.Parameters.AddWithValue("@hhni", hhni);
                    sqlCmd3.Parameters.AddWithValue("@hde", ws[12]);
                    sqlCmd3.Parameters.AddWithValue("@note", hl2);
                    sqlCmd3.Parameters.AddWithValue("@icno", icno);
                    sqlCmd3.ExecuteNonQuery();

                    //更新繳費紀錄
                    string[] xStr = ws[13].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    // Empty entries are dropped, so "12,,15" updates meetlog rows 12 and 15, and
                    // an empty ws[13] updates none. Each listed row is stamped with this income's
                    // icno and the new superlog idx.
                    for (int i = 0; i < xStr.Length; i++)//UPDATE payment 
                    {
                        sSql = "update meetlog set used=1,icno=@icno,pnoi=@pnoi where idx=@v1";
                        SqliteCommand sqlCmd2 = new SqliteCommand(sSql, conn);
                        sqlCmd2.Transaction = transaction;
                        sqlCmd2.Parameters.AddWithValue("@v1", xStr[i]);
                        sqlCmd2.Parameters.AddWithValue("@icno", icno);
                        sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                        sqlCmd2.ExecuteNonQuery();
                    }


                    #region  //更新月費
              
                    // For each month in hm, the code looks up the household's t=0 paymonth row. A
                    // found row gets pay=1, and its previous pay value is copied into pay2; for
                    // example, a row with pay 0 ends with pay=1 and pay2=0. A missing month gets a
                    // new row with pay=1, gold 0 and pay2 0.
                    foreach (int i in hm)//月費
                    {
                        int mPay = 0; //已繳總額
                        int foundIdx = -1;
                        string m = SqlFunc.MBiToTime(i);
                        SqliteCommand fc = new SqliteCommand("SELECT idx,pay from paymonth where m=@m and t=0 and hhn=@hhn", conn);
                        fc.Transaction = transaction;
                        fc.Parameters.AddWithValue("@m", m);
                        fc.Parameters.AddWithValue("@hhn", hhni);
                        // Only the first matching row is read, so if several t=0 rows share this
                        // month and household, only that first row is updated.
                        SqliteDataReader fr = fc.ExecuteReader();
                        if (fr.HasRows)
                        {
                            fr.Read(); foundIdx = fr.GetInt32(0);
                            mPay = fr.GetInt32(1);
                        }

                        // The reader is closed before the next command runs on the same
                        // connection.
                        fr.Close(); fc.Dispose();

                        if (foundIdx >= 0)//找到
                        {
                            SqliteCommand sqlCmd2 = new SqliteCommand("update paymonth set pay=1,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx ", conn);
                            sqlCmd2.Transaction = transaction; sqlCmd2.Parameters.AddWithValue("@icno", icno);
                            sqlCmd2.Parameters.AddWithValue("@idx", foundIdx); sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                            sqlCmd2.Parameters.AddWithValue("@pay2", mPay);
                            sqlCmd2.ExecuteNonQuery();
                        }
                        else
                        {
                            SqliteCommand sqlCmd2 = new SqliteCommand("insert into paymonth (t,hhn,pay,m,gold,icno,pnoi,pay2) values(0,@hhni,1,@m,0,@icno,@pnoi,0)", conn);
                            sqlCmd2.Transaction = transaction;
                            sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                            sqlCmd2.Parameters.AddWithValue("@m", m);
                            sqlCmd2.Parameters.AddWithValue("@icno", icno);
                            sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                            sqlCmd2.ExecuteNonQuery();
                        }
                    }
                    #endregion
                    #region  //更新sr
                    // Uses the same lookup as the hm loop, but a found row gets pay=3 instead of
                    // 1. A month with no row gets the same insert as the hm loop, with pay=1.
                    foreach (int v in hArr)//SR
                    {
                        int mPay = 0; //已繳總額
                        int foundIdx = -1;
                        string m = SqlFunc.MBiToTime(v);
                        SqliteCommand fc = new SqliteCommand("SELECT idx,pay from paymonth where m=@m and t=0 and hhn=@hhn", conn);
                        fc.Transaction = transaction;
                        fc.Parameters.AddWithValue("@m", m);
                        fc.Parameters.AddWithValue("@hhn", hhni);
                        SqliteDataReader fr = fc.ExecuteReader();
                        if (fr.HasRows)
                        {
                            fr.Read();
                            foundIdx = fr.GetInt32(0);
                            mPay = fr.GetInt32(1);
                        }
                        fr.Close(); fc.Dispose();

                        if (foundIdx >= 0)//找到
                        {
                            SqliteCommand sqlCmd2 = new SqliteCommand("update paymonth set pay=3,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx ", conn);
                            sqlCmd2.Transaction = transaction; sqlCmd2.Parameters.AddWithValue("@icno", icno);
                            sqlCmd2.Parameters.AddWithValue("@idx", foundIdx); sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                            sqlCmd2.Parameters.AddWithValue("@pay2", mPay);
                            sqlCmd2.ExecuteNonQuery();
                        }
                        else
                        {
                            SqliteCommand sqlCmd2 = new SqliteCommand("insert into paymonth (t,hhn,pay,m,gold,icno,pnoi,pay2) values(0,@hhni,1,@m,0,@icno,@pnoi,0)", conn);
                            sqlCmd2.Transaction = transaction;
                            sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                            sqlCmd2.Parameters.AddWithValue("@m", m);
                            sqlCmd2.Parameters.AddWithValue("@icno", icno);
                            sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                            sqlCmd2.ExecuteNonQuery();
                        }
                    }

                    #endregion
                    #region  //更新汽(繳)

                    // Each key of carm is an sno, and each value is its list of months. The lookup
                    // adds t=1 and sno to the match, so the same month can hold separate rows for
                    // different sno keys. Found rows get pay=1 with the prior pay copied into
                    // pay2; missing ones are inserted with that sno.
                    foreach (var kv in carm)
                    {
                        int disno = kv.Key;       
                        foreach (var hmf in kv.Value)
                        {
                            int mPay = 0; 
                            int foundIdx = -1;
                            string m = SqlFunc.MBiToTime(hmf);
                            SqliteCommand fc = new SqliteCommand("SELECT idx,pay from paymonth where m=@m and t=1 and hhn=@hhn and sno=@sno", conn);
                            fc.Transaction = transaction;
                            fc.Parameters.AddWithValue("@m", m);
                            fc.Parameters.AddWithValue("@hhn", hhni);
                            fc.Parameters.AddWithValue("@sno", disno);
                            SqliteDataReader fr = fc.ExecuteReader();
                            if (fr.HasRows)
                            {
                                fr.Read(); foundIdx = fr.GetInt32(0);
                                mPay = fr.GetInt32(1);
                            }
                            fr.Close(); fc.Dispose();

                            if (foundIdx >= 0)//找到
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("update paymonth set pay=1,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx ", conn);
                                sqlCmd2.Transaction = transaction; sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@idx", foundIdx); sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.Parameters.AddWithValue("@pay2", mPay);
                                sqlCmd2.ExecuteNonQuery();
                            }
                            else
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("insert into paymonth (t,hhn,sno,pay,m,gold,icno,pnoi,pay2) values(1,@hhni,@sno,1,@m,0,@icno,@pnoi,0)", conn);
                                sqlCmd2.Transaction = transaction;
                                sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                                sqlCmd2.Parameters.AddWithValue("@m", m);
                                sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@sno", disno);
                                sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.ExecuteNonQuery();
                            }
                        }//end of 每間
                    }
                    #endregion
                    #region  //更新汽(免)

                    // Same per-sno lookup as the carm loop. Found rows get pay=3; missing months
                    // get the same insert with pay=1.
                    foreach (var kv in carArr)
                    {
                        int disno = kv.Key;
                        foreach (var hmf in kv.Value)
                        {
                            int mPay = 0; //已繳總額
                            int foundIdx = -1;
                            string m = SqlFunc.MBiToTime(hmf);
                            SqliteCommand fc = new SqliteCommand("SELECT idx,pay from paymonth where m=@m and t=1 and hhn=@hhn and sno=@sno", conn);
                            fc.Transaction = transaction;
                            fc.Parameters.AddWithValue("@m", m);
                            fc.Parameters.AddWithValue("@hhn", hhni);
                            fc.Parameters.AddWithValue("@sno", disno);
                            SqliteDataReader fr = fc.ExecuteReader();
                            if (fr.HasRows)
                            {
                                fr.Read(); foundIdx = fr.GetInt32(0);
                                mPay = fr.GetInt32(1);
                            }
                            fr.Close(); fc.Dispose();

                            if (foundIdx >= 0)//找到
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("update paymonth set pay=3,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx ", conn);
                                sqlCmd2.Transaction = transaction; sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@idx", foundIdx); sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.Parameters.AddWithValue("@pay2", mPay);
                                sqlCmd2.ExecuteNonQuery();
                            }
                            else
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("insert into paymonth (t,hhn,sno,pay,m,gold,icno,pnoi,pay2) values(1,@hhni,@sno,1,@m,0,@icno,@pnoi,0)", conn);
                                sqlCmd2.Transaction = transaction;
                                sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                                sqlCmd2.Parameters.AddWithValue("@m", m);
                                sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@sno", disno);
                                sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.ExecuteNonQuery();
                            }
                        }//end of 每間
                    }

                    #endregion
                    #region //更新機車(繳)

                    // Motorcycle entries query and insert exactly the same t=1 rows as the car
                    // loops. The only separation between car and motorcycle rows is the sno keys
                    // the caller supplies, so an sno present in both maps touches the same row
                    // twice.
                    foreach (var kv in bikem)
                    {
                        int disno = kv.Key;
                        foreach (var hmf in kv.Value)
                        {
                            int mPay = 0; //已繳總額
                            int foundIdx = -1;
                            string m = SqlFunc.MBiToTime(hmf);
                            SqliteCommand fc = new SqliteCommand("SELECT idx,pay from paymonth where m=@m and t=1 and hhn=@hhn and sno=@sno", conn);
                            fc.Transaction = transaction;
                            fc.Parameters.AddWithValue("@m", m);
                            fc.Parameters.AddWithValue("@hhn", hhni);
                            fc.Parameters.AddWithValue("@sno", disno);
                            SqliteDataReader fr = fc.ExecuteReader();
                            if (fr.HasRows)
                            {
                                fr.Read(); foundIdx = fr.GetInt32(0);
                                mPay = fr.GetInt32(1);
                            }
                            fr.Close(); fc.Dispose();

                            if (foundIdx >= 0)//找到
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("update paymonth set pay=1,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx ", conn);
                                sqlCmd2.Transaction = transaction; sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@idx", foundIdx); sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.Parameters.AddWithValue("@pay2", mPay);
                                sqlCmd2.ExecuteNonQuery();
                            }
                            else
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("insert into paymonth (t,hhn,sno,pay,m,gold,icno,pnoi,pay2) values(1,@hhni,@sno,1,@m,0,@icno,@pnoi,0)", conn);
                                sqlCmd2.Transaction = transaction;
                                sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                                sqlCmd2.Parameters.AddWithValue("@m", m);
                                sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@sno", disno);
                                sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.ExecuteNonQuery();
                            }
                        }//end of 每間
                    }
                    #endregion
                    #region //更新機車(免)

                    // Same per-sno lookup as the bikem loop. Found rows get pay=3; missing months
                    // get the same insert with pay=1.
                    foreach (var kv in bikeArr)
                    {
                        int disno = kv.Key;
                        foreach (var hmf in kv.Value)
                        {
                            int mPay = 0; //已繳總額
                            int foundIdx = -1;
                            string m = SqlFunc.MBiToTime(hmf);
                            SqliteCommand fc = new SqliteCommand("SELECT idx,pay from paymonth where m=@m and t=1 and hhn=@hhn and sno=@sno", conn);
                            fc.Transaction = transaction;
                            fc.Parameters.AddWithValue("@m", m);
                            fc.Parameters.AddWithValue("@hhn", hhni);
                            fc.Parameters.AddWithValue("@sno", disno);
                            SqliteDataReader fr = fc.ExecuteReader();
                            if (fr.HasRows)
                            {
                                fr.Read(); foundIdx = fr.GetInt32(0);
                                mPay = fr.GetInt32(1);
                            }
                            fr.Close(); fc.Dispose();

                            if (foundIdx >= 0)//找到
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("update paymonth set pay=3,icno=@icno,pnoi=@pnoi,pay2=@pay2 where idx=@idx ", conn);
                                sqlCmd2.Transaction = transaction; sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@idx", foundIdx); sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.Parameters.AddWithValue("@pay2", mPay);
                                sqlCmd2.ExecuteNonQuery();
                            }
                            else
                            {
                                SqliteCommand sqlCmd2 = new SqliteCommand("insert into paymonth (t,hhn,sno,pay,m,gold,icno,pnoi,pay2) values(1,@hhni,@sno,1,@m,0,@icno,@pnoi,0)", conn);
                                sqlCmd2.Transaction = transaction;
                                sqlCmd2.Parameters.AddWithValue("@hhni", hhni);
                                sqlCmd2.Parameters.AddWithValue("@m", m);
                                sqlCmd2.Parameters.AddWithValue("@icno", icno);
                                sqlCmd2.Parameters.AddWithValue("@sno", disno);
                                sqlCmd2.Parameters.AddWithValue("@pnoi", pnoy);
                                sqlCmd2.ExecuteNonQuery();
                            }
                        }//end of 每間
                    }
                    #endregion

                    // Committing here makes the superlog row, the income replacement, the balance
                    // credit, the log entry and every meetlog and paymonth change visible
                    // together.
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    // After rollback, none of these writes remain, including the superlog row, so
                    // a later call computes the same pnoy again.
                    transaction.Rollback();
                    ErrorFunc.LogError("Sm4SaveOne:" + e.Message, 900);
                    return -1;
                }
            }


            // Reached only after a successful commit; the transaction has been disposed by the
            // using block.
            return 1;

        }


        #endregion






    }





}
