/*
 * Builds one billing batch of building management fee bills and writes it to the database in a
 * single transaction. SMMakePay reads housemain rows and asks GlobalState.GetHouseFeeSuperTotal
 * for each household's fee items. It sorts each household into a fee error, a zero-amount bill or
 * a billable row, and only billable rows go into the returned list. It then writes a superlog
 * batch row, one supermain row per bill and one supererr row per reported household, all stamped
 * with the same batch number pno. In all-households mode it also deletes the fixtype=0 bills of
 * earlier batches for the same bill month. DelMeetMainAndLog separately removes one meeting row
 * and its unused log rows, and every query runs on the shared conn field.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    // 屋宇電子化專用
    static partial class SqliteFunc
    {
        // 屋宇電子化共用功能
        // 時間格式：字串('2022-04-05 00:00:00', 'localtime')，例如：logtime datetime('now', 'localtime')


        // 製作屋宇管理費
        // cfgArps0全部戶/單一戶 cfgArps1排序方式 cfgArps2~7各項費用啟用與否
        // cfgArps2 搜尋條件戶號,通知誰,帳單月份,繳費期限1,繳費期限2
        public static List<string[]> SMMakePay(int[] cfgArps, string[] cfgArps2, string[] cfgArps3, string[] cfgArps4, out int errCount, out List<string[]> resultMsg)
        {
            // Counts households placed in resultMsg, which covers both fee errors and zero bills;
            // it is overwritten with -1 if the database transaction fails.
            errCount = 0;
            // Each of the six fee items is enabled only when its flag in cfgArps[2..7] is exactly
            // 1; any other value counts as disabled.
            bool[] ynp = new bool[6] { false, false, false, false, false, false }; // 各項啟用與否
            string[] strTime = new string[3] { cfgArps2[2], cfgArps2[3], cfgArps2[4] };
            if (cfgArps[2] == 1) ynp[0] = true;
            if (cfgArps[3] == 1) ynp[1] = true;
            if (cfgArps[4] == 1) ynp[2] = true;
            if (cfgArps[5] == 1) ynp[3] = true;
            if (cfgArps[6] == 1) ynp[4] = true;
            if (cfgArps[7] == 1) ynp[5] = true;
            // Turns the six flags into a comma string stored in supermain.arpm, e.g. flags
            // 1,0,1,1,0,0 give "1,0,1,1,0,0".
            string paymentParse = "0";
            if (ynp[0]) paymentParse = "1";
            for (int i = 1; i < 6; i++)
            {
                if (ynp[i])
                {
                    paymentParse = paymentParse + ",1";
                }
                else
                {
                    paymentParse = paymentParse + ",0";
                }
            }
            //=-------------------取繳費單內容，開始製作帳務--------------------
            List<string[]> resultMain = new List<string[]>();//寫入內容
            resultMsg = new List<string[]>();//錯誤內容供回傳
            string smIndexStr = "";//按戶號或按品號儲存
            // Sort modes 1, 2 and 3 order by sm1, sm2 or sm3 and decide which of those columns
            // becomes the printed number in rnArr[1].
            switch (cfgArps[1])
            {
                case 1:
                    smIndexStr = "sm1";
                    break;
                case 2:
                    smIndexStr = "sm2";
                    break;
                case 3:
                    smIndexStr = "sm3";
                    break;
            }
            string sqlstr = "";
            // cfgArps[0]==1 selects every household ordered by the chosen column; any other value
            // selects the single household whose hhn matches cfgArps2[0].
            if (cfgArps[0] == 1)
            {
                //手動執行且全部戶
                sqlstr = "select idx,hhn,hs,hplus1,cta1,addr1,addr2,sm1,sm2,sm3,sm4,usetype,hs,gold from housemain order by " + smIndexStr;
            }
            else
            {
                //手動執行且單一戶
                sqlstr = "select idx,hhn,hs,hplus1,cta1,addr1,addr2,sm1,sm2,sm3,sm4,usetype,hs,gold from housemain where hhn=@hhn";
            }
            SqliteCommand selectCommand = new SqliteCommand(sqlstr, conn);
            // The @hhn parameter exists only in the single-household query, so it is bound only in
            // that mode; a null search key is bound as "".
            if (cfgArps[0] != 1) selectCommand.Parameters.AddWithValue("@hhn", cfgArps2[0] ?? "");
            SqliteDataReader query = selectCommand.ExecuteReader();
            while (query.Read())
            {
                // The gold column is clamped at 0, so a negative value never raises a bill. It is
                // subtracted from the collection item only when that item (ynp[3]) is enabled.
                int payGoldDiff = query.GetInt32(13);//屋宇餘額存入時拆帳，-200 -300 
                if (payGoldDiff < 0) payGoldDiff = 0;
                string hhn = query.GetString(1);

                // Slot layout: 0 name(hhn), 1 number, 2 attached number, 3 user, 4 masked user, 5
                // address, 6–11 fee items, 12 stop fee, 13 other, 14 housemain idx, 15 note, 16
                // amount due, 17 special note, 19–23 extra values. Slot 18 is left as "".
                string[] rnArr = new string[24]; //戶號(0)批編號(14) 備註寫在15 應繳16 特殊備註17
                // Pre-filling with "" means any slot not set below holds an empty string rather
                // than null.
                for (int j = 0; j < rnArr.Length; j++) rnArr[j] = "";
                // A row with cta1 "Lee" and hhn "A1" gives "Lee(A1)"; a null cta1 gives "(A1)".
                rnArr[0] = (query.IsDBNull(4) ? "" : query.GetString(4)) + "(" + hhn + ")";
                rnArr[14] = query.GetString(0);
                //......................取相關資料......................
                //(使用人,主要址1)           
                switch (cfgArps[1])
                {
                    case 1: // 戶號
                        if (query.IsDBNull(7))
                            continue;
                        if (query.GetInt32(7) == 0)
                            continue;
                        if (!query.IsDBNull(7)) rnArr[1] = query.GetString(7); // 戶號
                        break;
                    case 2: // 品號
                        if (query.IsDBNull(8))
                            continue;
                        if (query.GetInt32(8) == 0)
                            continue;
                        if (!query.IsDBNull(8)) rnArr[1] = query.GetString(8); // 戶號
                        break;
                    case 3: // 編號
                        if (query.IsDBNull(9))
                            continue;
                        if (!query.IsDBNull(9)) rnArr[1] = query.GetString(9); // 戶號
                        break;
                }
                // Normalised through GetSMHouseNo with cfgHouseNoMaxLen even when the slot is
                // still "" because cfgArps[1] was not 1–3.
                rnArr[1] = SqlFunc.GetSMHouseNo(rnArr[1], GlobalState.cfgHouseNoMaxLen);
                if (!query.IsDBNull(10)) rnArr[2] = query.GetString(10); // 戶號附)
                rnArr[2] = SqlFunc.GetSMHouseNo(rnArr[2], GlobalState.cfgHouseNoMaxLen);
                //主要址1 通訊地址2
                if (!query.IsDBNull(4))
                {
                    rnArr[3] = query.GetString(4); // (使用人)
                    rnArr[4] = SqlFunc.ProtectPersonalData(query.GetString(4)); // (使用人)
                }
                // Falls back to addr2 only when addr1 is null; an empty-string addr1 is still
                // used.
                if (!query.IsDBNull(5))
                {
                    rnArr[5] = query.GetString(5); // (主要址1)
                }
                else
                {
                    if (!query.IsDBNull(6)) rnArr[5] = query.GetString(6); // (主要址2)
                }
                //---------總費用和應繳-----------------
                List<int> userNo = new List<int>();//查戶數
                List<int> userIs = new List<int>();//戶數已排除計入
                Dictionary<int, List<int>> fArr = new Dictionary<int, List<int>>();
                Dictionary<int, List<int>> fArr2 = new Dictionary<int, List<int>>();
                Dictionary<int, List<int>> fArr3 = new Dictionary<int, List<int>>();
                Dictionary<int, List<int>> fArr4 = new Dictionary<int, List<int>>();
                double[] gnPct = new double[] { 1.0, 1.0, 1.0 };   // 管理費破月減免
                double[] gnPct2 = new double[] { 1.0, 1.0, 1.0 };  // 雜費破月減免
                // The indices of gkeyArr used here are: 0 status, where negative means error; 1
                // message; 2–5 four fees; 6 collection item; 7 custom; 8 other; 9 note; 10 stop
                // fee; 19–23 extra values.
                string[] gkeyArr = GlobalState.GetHouseFeeSuperTotal(SqlFunc.MBiNow(), SqlFunc.GetRocYM(), hhn, ynp, strTime, false, out userNo, out userIs, out fArr, out fArr2, out fArr3, out fArr4, out gnPct, out gnPct2);
                int xrst = SqlFunc.GetNumIntNoErr(gkeyArr[0]);
                // hasSent totals the billable items for the zero-bill test, and counts the
                // collection item (index 6) only when ynp[3] is on.
                int hasSent = 0;
                int hasSentPct = SqlFunc.GetNumIntNoErr(gkeyArr[6]);
                hasSent += SqlFunc.GetNumIntNoErr(gkeyArr[2]);
                hasSent += SqlFunc.GetNumIntNoErr(gkeyArr[3]);
                hasSent += SqlFunc.GetNumIntNoErr(gkeyArr[4]);
                hasSent += SqlFunc.GetNumIntNoErr(gkeyArr[5]);
                if (ynp[3]) hasSent += hasSentPct;
                hasSent += SqlFunc.GetNumIntNoErr(gkeyArr[7]);
                bool isSentZero = false;
                // With ynp[3] on, this holds when every other item adds to zero, e.g. fees 0 and
                // collection 500 give 500==500, so a bill carrying only the collection item is
                // treated as a zero bill.
                if ((hasSentPct == hasSent) && hasSentPct > 0) isSentZero = true;
                // There are three outcomes: a negative status logs a fee error, a non-positive net
                // total or a collection-only bill logs a zero bill, and anything else becomes a
                // bill row.
                if (xrst < 0)
                {
                    //有錯誤資訊：費用未設定例外
                    errCount++;
                    string[] tmpSuper = new string[5] { rnArr[14], hhn, "", "", "" }; // 0index 1hhn 2erritem 3msg 4添補
                    tmpSuper[2] = xrst.ToString();
                    tmpSuper[3] = gkeyArr[1]; //訊息
                    resultMsg.Add(tmpSuper);
                }
                else if ((hasSent - (ynp[3] ? payGoldDiff : 0) <= 0) | isSentZero)
                {
                    //零元繳費單
                    errCount++;
                    string[] tmpSuper = new string[5] { rnArr[14], hhn, "", "零元繳費單", "" }; // 0index 1hhn 2erritem 3msg 4添補
                    tmpSuper[2] = xrst.ToString();
                    resultMsg.Add(tmpSuper);
                }
                else
                {
                    // dofeeCnt recomputes the amount due from the same fields, so it equals
                    // hasSent minus any gold deduction.
                    int dofeeCnt = 0;

                    rnArr[6] = gkeyArr[2];  // 管理費
                    rnArr[7] = gkeyArr[3];  // 公用基金
                    rnArr[8] = gkeyArr[4];  // 雜費
                    rnArr[9] = gkeyArr[5];  // 公用水電

                    dofeeCnt += SqlFunc.GetNumIntNoErr(gkeyArr[2]);
                    dofeeCnt += SqlFunc.GetNumIntNoErr(gkeyArr[3]);
                    dofeeCnt += SqlFunc.GetNumIntNoErr(gkeyArr[4]);
                    dofeeCnt += SqlFunc.GetNumIntNoErr(gkeyArr[5]);
                    if (ynp[3])
                    {
                        rnArr[10] = gkeyArr[6]; // 代收型(含前欠)
                        dofeeCnt += SqlFunc.GetNumIntNoErr(gkeyArr[6]);
                        // Gold is taken off both the total and the shown collection amount, e.g.
                        // collection 500 with gold 200 shows "300" and lowers the amount due by
                        // 200.
                        if (payGoldDiff > 0)
                        {
                            dofeeCnt -= payGoldDiff;
                            rnArr[10] = (SqlFunc.GetNumInt(gkeyArr[6]) - payGoldDiff).ToString();
                        }
                    }
                    else
                    {
                        // With collection disabled, slot 10 is "0", so the supermain sum below
                        // adds nothing for it.
                        rnArr[10] = "0";
                    }
                    rnArr[11] = gkeyArr[7]; // 自訂欄
                    dofeeCnt += SqlFunc.GetNumIntNoErr(gkeyArr[7]);
                    rnArr[12] = gkeyArr[10]; // 停管費
                    rnArr[13] = gkeyArr[8]; // 其他
                    rnArr[15] = gkeyArr[9];//備註
                    rnArr[16] = dofeeCnt.ToString();//應繳
                    // Column 12 repeats the hs column (also index 2) and is read as the special
                    // note.
                    rnArr[17] = query.GetString(12);//特殊備註
                    rnArr[19 + 0] = gkeyArr[19];
                    rnArr[19 + 1] = gkeyArr[20];
                    rnArr[19 + 2] = gkeyArr[21];
                    rnArr[19 + 3] = gkeyArr[22];
                    rnArr[19 + 4] = gkeyArr[23];
                    resultMain.Add(rnArr);
                }
            }
            query.Close();
            selectCommand.Dispose();
            //==================寫入資料庫=================
            int pno = 1;
            // The new batch number is the largest superlog idx plus one. An empty table makes
            // ifnull return 1, so the first batch gets pno 2.
            SqliteCommand selectCommand2 = new SqliteCommand("select ifnull(max(idx),1) from superlog", conn);
            SqliteDataReader query2 = selectCommand2.ExecuteReader();
            while (query2.Read())
            {
                if (!query2.IsDBNull(0))
                {
                    pno = query2.GetInt32(0) + 1;
                }
            }
            query2.Close();
            selectCommand2.Dispose();
            // 先查同一帳單月份已產生過的批次
            List<int> unDelGuest = new List<int>();
            // Earlier batches with the same bill month (gtime1) are gathered only in
            // all-households mode, and before the new superlog row exists, so the new batch is
            // never among them.
            if (cfgArps[0] == 1)
            {
                SqliteCommand selectCommand3 = new SqliteCommand("select idx from superlog where gtime1=@gt1", conn);
                selectCommand3.Parameters.AddWithValue("@gt1", cfgArps2[2]);
                SqliteDataReader querydg = selectCommand3.ExecuteReader();
                while (querydg.Read())
                {
                    unDelGuest.Add(querydg.GetInt32(0));
                }
            }
            // smid is saved as superlog.cfgs. innIdx is incremented before each supermain insert,
            // so the first bill gets the value returned here plus one.
            string smid = GetCfgString();
            int innIdx = GetInComeNewIdx();
            // All inserts, deletes and note updates share this transaction, so any failure rolls
            // back the whole batch, including the deletion of old bills.
            using (var transaction = conn.BeginTransaction())
            {
                try
                {
                    // The batch row is written with t=3, with the search key in a1 and the notify
                    // target in nt.
                    string sqlstr2 = "insert into superlog (idx,t,smid,a1,gtime1,gtime2,gtime3,logtime,nt,cfgs) values(@pno,3,@smid,@a1,@gt1,@gt2,@gt3,datetime('now', 'localtime'),@nt,@cfgs)";
                    SqliteCommand selectCommand4 = new SqliteCommand(sqlstr2, conn);
                    selectCommand4.Transaction = transaction;
                    selectCommand4.Parameters.AddWithValue("@pno", pno);
                    selectCommand4.Parameters.AddWithValue("@smid", cfgArps[1]);
                    selectCommand4.Parameters.AddWithValue("@a1", cfgArps2[0]);
                    selectCommand4.Parameters.AddWithValue("@gt1", cfgArps2[2]);
                    selectCommand4.Parameters.AddWithValue("@gt2", cfgArps2[3]);
                    selectCommand4.Parameters.AddWithValue("@gt3", cfgArps2[4]);
                    selectCommand4.Parameters.AddWithValue("@nt", cfgArps2[1]);
                    selectCommand4.Parameters.AddWithValue("@cfgs", smid);
                    selectCommand4.ExecuteNonQuery();
                    
                    foreach (string[] arrText in resultMain)
                    {
                        innIdx += 1;
                        string sqlstr3 = "insert into supermain (idx,hhni,smid,sm,hde,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,vtime,pno,dei,logtime,arpm,rnt) values(@idx,@hhni,@smid,@sm,@hde,@v1,@v2,@v3,@v4,@v5,@v6,@gtime1,@gtime2,@gtime3,@btime,@pno,@dei,datetime('now', 'localtime'),@arpm,@rnt)";
                        SqliteCommand selectCommand5 = new SqliteCommand(sqlstr3, conn);
                        selectCommand5.Transaction = transaction;
                        selectCommand5.Parameters.AddWithValue("@idx", innIdx);
                        selectCommand5.Parameters.AddWithValue("@hhni", arrText[14]); // 重要戶號流水號
                        selectCommand5.Parameters.AddWithValue("@smid", arrText[1]);
                        // The stored total sm is the sum of slots 6–11, with slot 10 already
                        // reduced by gold. The stop fee (12) and other (13) are saved separately
                        // and are not added in.
                        int sumSms = SqlFunc.GetNumIntNoErr(arrText[6]) + SqlFunc.GetNumIntNoErr(arrText[7]) + SqlFunc.GetNumIntNoErr(arrText[8]);
                        sumSms = sumSms + SqlFunc.GetNumIntNoErr(arrText[9]);
                        sumSms = sumSms + SqlFunc.GetNumIntNoErr(arrText[10]);
                        sumSms = sumSms + SqlFunc.GetNumIntNoErr(arrText[11]);
                        selectCommand5.Parameters.AddWithValue("@sm", sumSms); // 戶管理費
                        selectCommand5.Parameters.AddWithValue("@hde", arrText[12]); // 停管
                        selectCommand5.Parameters.AddWithValue("@v1", arrText[6]);
                        selectCommand5.Parameters.AddWithValue("@v2", arrText[7]);
                        selectCommand5.Parameters.AddWithValue("@v3", arrText[8]);
                        selectCommand5.Parameters.AddWithValue("@v4", arrText[9]);
                        selectCommand5.Parameters.AddWithValue("@v5", arrText[10]);
                        selectCommand5.Parameters.AddWithValue("@v6", arrText[11]);
                        selectCommand5.Parameters.AddWithValue("@gtime1", cfgArps2[2]);
                        selectCommand5.Parameters.AddWithValue("@gtime2", cfgArps2[3]);
                        selectCommand5.Parameters.AddWithValue("@gtime3", cfgArps2[4]);
                        selectCommand5.Parameters.AddWithValue("@btime", SqlFunc.GetTimeYMD());
                        selectCommand5.Parameters.AddWithValue("@pno", pno);
                        selectCommand5.Parameters.AddWithValue("@dei", arrText[13]); // dei 其他
                        selectCommand5.Parameters.AddWithValue("@rnt", arrText[15]); // 備註
                        selectCommand5.Parameters.AddWithValue("@arpm", paymentParse); // 各項啟用與否
                        selectCommand5.ExecuteNonQuery();
                    }
                    // Every reported household, whether a fee error or a zero bill, is logged
                    // under the same pno with t=3 so it can be traced to this batch.
                    if (errCount > 0)
                    {
                        foreach (string[] tmpSuper in resultMsg) // 0index 1hhn 2erritem 3msg 4添補
                        {
                            string sqlstr4 = "insert into supererr (t,pno,hhni,hhn,n,ers,msg,logtime) values(3,@v2,@v3,@v4,@v5,@v6,@v7,datetime('now', 'localtime'))";
                            SqliteCommand selectCommand6 = new SqliteCommand(sqlstr4, conn);
                            selectCommand6.Transaction = transaction;
                            selectCommand6.Parameters.AddWithValue("@v2", pno);
                            selectCommand6.Parameters.AddWithValue("@v3", tmpSuper[0]);
                            selectCommand6.Parameters.AddWithValue("@v4", tmpSuper[1]);
                            selectCommand6.Parameters.AddWithValue("@v5", tmpSuper[2]);
                            selectCommand6.Parameters.AddWithValue("@v6", tmpSuper[3]);
                            selectCommand6.Parameters.AddWithValue("@v7", tmpSuper[4]);
                            selectCommand6.ExecuteNonQuery();
                        }
                    }
                    // 將同一帳單月份舊批次中 fixtype=0 的繳費單刪除，並在舊批次註記
                    foreach (int oldPno in unDelGuest)
                    {
                        string sqlstr5 = "delete from supermain where pno=@pno and fixtype=0";
                        SqliteCommand selectCommand7 = new SqliteCommand(sqlstr5, conn);
                        selectCommand7.Transaction = transaction;
                        selectCommand7.Parameters.AddWithValue("@pno", oldPno);
                        selectCommand7.ExecuteNonQuery();
                        string delStr = "[刪" + pno.ToString() + "]";
                        SqliteCommand selectCommand8 = new SqliteCommand("update superlog set nt=@msg||nt where idx=@pno", conn);
                        selectCommand8.Transaction = transaction;
                        selectCommand8.Parameters.AddWithValue("@pno", oldPno);
                        selectCommand8.Parameters.AddWithValue("@msg", delStr);
                        selectCommand8.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                catch (Exception exm)
                {
                    // On failure nothing is written and errCount becomes -1, but the bill rows
                    // built in memory are still returned.
                    transaction.Rollback();
                    ErrorFunc.LogError("SMMakePay:" + exm.Message, 900);
                    errCount = -1;
                    return resultMain;
                }
            }
            // GetInComeNewIdx is called again after commit and its result is discarded.
            GetInComeNewIdx();
            return resultMain;
        }




        // 刪除屋宇電子化之會議資料與log
        public static void DelMeetMainAndLog(int idx)
        {
            // meetmain
            SqliteCommand selectCommand = new SqliteCommand("delete from meetmain where idx=@idx", conn);
            // Deletes the meeting row by idx. The next command removes only log rows with ino
            // equal to that idx and used=0, so used log rows remain.
            selectCommand.Parameters.AddWithValue("@idx", idx);
            selectCommand.ExecuteNonQuery();

            // The two deletes run as separate commands with no transaction, so the first stays
            // done even if the second fails.
            SqliteCommand selectCommand2 = new SqliteCommand("delete from meetlog where ino=@idx and used=0", conn);
            selectCommand2.Parameters.AddWithValue("@idx", idx);
            selectCommand2.ExecuteNonQuery();
        }

    }
}
