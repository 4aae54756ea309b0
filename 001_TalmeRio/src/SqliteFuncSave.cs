/*
 * Turns a pending "fake" income record into a real posted one, and creates such pending records in
 * the first place. SaveInComeFake1 writes an income row with fake=1, plus its incomefake detail
 * rows and fake houselog entries, all keyed by one new idx. SaveCheque later reads that pending
 * row and its details, refuses to post if a linked meetlog entry or a covered paymonth month is
 * already settled, then inside one transaction copies the row to a new idx and upserts paymonth.
 * After that it recalculates house and seat totals. SaveCheque2 only re-flags an income row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Data.Sqlite;
using Dapper;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        /// <summary>
        /// Returns 1 on commit, -1 on a rolled-back write, -101 when a linked meetlog entry is
        /// already used and -100 when a covered month is already paid. The two negative checks run
        /// before any write, so nothing is changed when they fire. errArps is filled before those
        /// checks, so callers get hhni, difM, 0 and allMeetGold even on -100/-101.
        /// </summary>
        public static int SaveCheque(int idx,out string errmsg, out int[] errArps)
        {
            errmsg = "";
            errArps = new int[]{-1,-1,-1,-1 };
            int result;
            // Fetched before validation so one value can be written as icno into houselog, meetlog
            // and paymonth and as idx of the copied income row.
            int newid = GetInComeNewIdx();
            List<int> updatehhn = new List<int>();
            // Defaults hold if no fake=1 row matches: every field stays empty except istmp, which
            // stays "0".
            string[] tmps = new string[] { "", "", "", "", "", "0", "",  };
            SqliteCommand cmddata = new SqliteCommand("SELECT idx,hhni,hde,dei,gold,istmp,t FROM income where idx=@idx and fake=1", conn);
            cmddata.Parameters.AddWithValue("@idx", idx);
            SqliteDataReader drdata = cmddata.ExecuteReader();
            while (drdata.Read())
            {
                for (int i = 0; i < tmps.Length; i++)
                    if (drdata.IsDBNull(i) == false)
                        tmps[i] = drdata.GetString(i);
            }
            drdata.Close();
            cmddata.Dispose();

            int hhni = SqlFunc.GetNumIntNoErr(tmps[1]);
            int difM = SqlFunc.GetNumIntNoErr(tmps[2]);
            string allMeetidx = tmps[3];
            int allMeetGold = SqlFunc.GetNumIntNoErr(tmps[4]);
            int isTmp = SqlFunc.GetNumIntNoErr(tmps[5]);
            int type = SqlFunc.GetNumIntNoErr(tmps[6]);
            // Remaps the source t code 0..3 to 6..9 for the copied row; any other value passes
            // through unchanged. Example: t=3 becomes 9, which later selects the other-income
            // branch.
            switch (type)
            {
                case 0:
                    type = 6; break;
                case 1:
                    type = 7; break;
                case 2:
                    type = 8; break;
                case 3:
                    type = 9; break;
            }
            // Set here, before any early return, so the -100/-101 paths still report these values;
            // index 1 holds difM before the type-9 override below.
            errArps[0] = hhni;
            errArps[1] = difM;
            errArps[2] = 0;
            errArps[3] = allMeetGold;
            bool ck = true;
            // dei is a comma list of meetlog idx values, e.g. "12,15," splits to ["12","15"]. The
            // first entry whose used is 1 stops the loop with -101.
            if (allMeetidx.Length > 0)
            {
                ck = true;
                string[] tt = allMeetidx.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int k = 0; k < tt.Length; k++)
                {
                    SqliteCommand cmdck = new SqliteCommand("SELECT used FROM meetlog where idx=@idx", conn);
                    cmdck.Parameters.AddWithValue("@idx", tt[k]);
                    SqliteDataReader drck = cmdck.ExecuteReader();
                    if (drck.HasRows)
                    {
                        drck.Read();
                        if (drck.GetInt32(0) == 1)
                            ck = false;
                    }
                    drck.Close();
                    cmdck.Dispose();
                    if (ck == false)
                    {
                        errmsg = "區權會折扣已經使用!!是否將本單兌現金額入絀額?";
                        return -101;
                    }
                }
            }

            // datas keeps each detail row as strings (t,hhn,sno,m,pay,gold) so the transaction
            // below can replay them after this reader is closed.
            List<string[]> datas = new List<string[]>();
            SqliteCommand cmddetail = new SqliteCommand("SELECT t,hhn,sno,m,pay,gold FROM incomefake where icno=@icno", conn);
            cmddetail.Parameters.AddWithValue("@icno", idx);
            SqliteDataReader drdetail = cmddetail.ExecuteReader();
            while (drdetail.Read())
            {
                string[] tmps2 = new string[] { "", "", "", "", "", "" };
                for (int i = 0; i < 6; i++)
                    if (drdetail.IsDBNull(i) == false)
                        tmps2[i] = drdetail.GetString(i);
                // The row is stored before its month is checked; on a -100 return datas is simply
                // discarded.
                datas.Add(tmps2);
                int t = drdetail.GetInt32(0);
                // A management-fee month counts as settled when a paymonth row for this house and
                // month has a non-zero pay. The reader and command are closed before returning
                // because the loop exits early.
                if (t == 0)//=0, 管理費
                {
                    SqliteCommand cmdcek = new SqliteCommand("SELECT pay,m FROM paymonth where t=0 and hhn=@hhn and m=@m", conn);
                    cmdcek.Parameters.AddWithValue("@hhn", hhni);
                    cmdcek.Parameters.AddWithValue("@m", tmps2[3]);
                    SqliteDataReader dr1 = cmdcek.ExecuteReader();
                    if (dr1.HasRows)
                    {
                        dr1.Read();
                        int pay = dr1.GetInt32(0);
                        if (pay != 0)
                        {
                            errmsg = "管理費" + SqlFunc.TimeToRocYM(tmps2[3]) + "已處理!!是否將本單兌現金額入絀額?";
                            drdetail.Close();
                            cmddetail.Dispose();
                            dr1.Close();
                            cmdcek.Dispose();
                            return -100;
                        }
                    }
                }
                else//位置費
                {
                    // Seat-fee rows are matched on house, seat number and month; sno and m are
                    // read again from the live reader instead of tmps2.
                    SqliteCommand cmdcek = new SqliteCommand("SELECT pay,m FROM paymonth where t=1 and hhn=@hhn and sno=@sno and m=@m", conn);
                    cmdcek.Parameters.AddWithValue("@hhn", hhni);
                    cmdcek.Parameters.AddWithValue("@sno", drdetail.GetString(2));
                    cmdcek.Parameters.AddWithValue("@m", drdetail.GetString(3));
                    SqliteDataReader dr1 = cmdcek.ExecuteReader();
                    if (dr1.HasRows)
                    {
                        dr1.Read();
                        int pay = dr1.GetInt32(0);
                        if (pay != 0)
                        {
                            errmsg = "管理費" + SqlFunc.TimeToRocYM(tmps2[3]) + "已處理!!是否將本單兌現金額入絀額?";
                            drdetail.Close();
                            cmddetail.Dispose();
                            dr1.Close();
                            cmdcek.Dispose();
                            return -100;
                        }
                    }
                }
            }
            drdetail.Close();
            cmddetail.Dispose();

            // For type 9 the amount added to housemain.gold is the meeting gold instead of hde.
            if (type == 9)//3    其餘收入
            {
                difM = allMeetGold;
            }
            // Every write from here to the commit runs in one transaction, so a failure in any
            // paymonth upsert also undoes the meetlog and income changes.
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    // Only type 9 with a positive meeting amount adds a zero-gold houselog note
                    // (t=6) and raises the house balance by difM, which equals allMeetGold here.
                    if (type == 9 && allMeetGold > 0)
                    {
                        SqliteCommand cmdx1 = new SqliteCommand(
                            "insert into houselog (hhn,t,gold,note,icno,addtime,fake) values(@hhn,6,0,@note,@icno,datetime('now', 'localtime'),1)", conn);
                        cmdx1.Transaction = trn;
                        cmdx1.Parameters.AddWithValue("@hhn", hhni);
                        cmdx1.Parameters.AddWithValue("@note", "其餘收入 " + allMeetGold.ToString());
                        cmdx1.Parameters.AddWithValue("@icno", newid);
                        cmdx1.ExecuteNonQuery();
                        SqliteCommand cmdup = new SqliteCommand( "update housemain set gold=gold+@hde where idx=@hhni", conn);
                        cmdup.Transaction = trn;
                        cmdup.Parameters.AddWithValue("@hde", difM);
                        cmdup.Parameters.AddWithValue("@hhni", hhni);
                        cmdup.ExecuteNonQuery();
                    }
                    // Marks the pending source row with ty=1; the row is not deleted, and the copy
                    // inserted below becomes the posted record.
                    SqliteCommand cmdupdate2 = new SqliteCommand("update income set ty=1 where idx=@idx", conn);
                    cmdupdate2.Transaction = trn;
                    cmdupdate2.Parameters.AddWithValue("@idx", idx);
                    cmdupdate2.ExecuteNonQuery();

                    // Same comma list as the earlier check; each meetlog entry is now marked used
                    // and linked to the new income idx.
                    if (allMeetidx.Length > 0)
                    {
                        string[] tt = allMeetidx.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        for (int k = 0; k < tt.Length; k++)
                        {
                            SqliteCommand cmdup1 = new SqliteCommand(
                                "update meetlog set used=1,icno=@icno where idx=@v1", conn);
                            cmdup1.Transaction = trn;
                            cmdup1.Parameters.AddWithValue("@v1", tt[k]);
                            cmdup1.Parameters.AddWithValue("@icno", newid);
                            cmdup1.ExecuteNonQuery();
                        }

                    }

                    // Houselog entries written for the pending row (icno = old idx) stop being
                    // fake; their icno still points at the old idx.
                    SqliteCommand cmdupdate3 = new SqliteCommand(
                                "update houselog set fake=0 where icno=@icno", conn);
                    cmdupdate3.Transaction = trn;
                    cmdupdate3.Parameters.AddWithValue("@icno", idx);
                    cmdupdate3.ExecuteNonQuery();
                    // Copies the source row to newidx with the remapped type. vtime is filled from
                    // the source ttime, ty=1, fake=0, q=20, q2 = old idx, pt=1 and addtime is set
                    // to the current local time.
                    string sql = "insert into income " +
                        "(idx,t,ano,an,ino,iname,vno,vtime,hhn,hhni,hde,mn,md,mm,gold,rg,rm,tno,ttime,ty,fd,de,dei," +
                        "sno,snoi,note,addtime,cs,istmp,isfin,fake,q,q2,pt) " +
                        "select @newidx,@newType,ano,an,ino,iname,vno,ttime,hhn,hhni,hde,mn,md,mm,gold,rg,rm,tno,ttime,1,fd,de,dei,sno,snoi,note,datetime('now', 'localtime')," +
                        "cs,istmp,isfin,0,20,@q2id,1 from income where idx=@idx";
                    SqliteCommand cmdinsert = new SqliteCommand(sql, conn);
                    cmdinsert.Transaction = trn;
                    cmdinsert.Parameters.AddWithValue("@idx", idx);
                    cmdinsert.Parameters.AddWithValue("@q2id", idx);
                    cmdinsert.Parameters.AddWithValue("@newidx", newid);
                    cmdinsert.Parameters.AddWithValue("@newType", type);
                    cmdinsert.ExecuteNonQuery();

                    // Replays each detail row as an upsert on paymonth: update the matching month
                    // if found, else insert, always stamping icno with the new idx.
                    foreach (string[] item in datas)
                    {
                        // Management-fee rows are matched by month and the house idx from the
                        // income row, not by the hhn stored on the detail row.
                        if (item[0] == "0")//=0, 管理費
                        {
                            int paymonthidx = -1;
                            SqliteCommand cmdfind = new SqliteCommand(
                                "SELECT idx from paymonth where m=@m and t=0 and hhn=@hhn", conn);
                            cmdfind.Transaction = trn;
                            cmdfind.Parameters.AddWithValue("@m", item[3]);
                            cmdfind.Parameters.AddWithValue("@hhn", hhni);
                            SqliteDataReader dr = cmdfind.ExecuteReader();
                            if (dr.HasRows)
                            {
                                dr.Read();
                                paymonthidx = dr.GetInt32(0);
                            }
                            dr.Close();
                            cmdfind.Dispose();
                            // paymonthidx stays -1 when no row matched, which picks the insert
                            // branch.
                            if (paymonthidx >= 0)
                            {
                                SqliteCommand cmdinsertdetail1 = new SqliteCommand(
                                    "update paymonth set pay=@pay,gold=@gold,icno=@icno where idx=@idx ", conn);
                                cmdinsertdetail1.Transaction = trn;
                                cmdinsertdetail1.Parameters.AddWithValue("@pay", item[4]);
                                cmdinsertdetail1.Parameters.AddWithValue("@gold", item[5]);
                                cmdinsertdetail1.Parameters.AddWithValue("@icno", newid);
                                cmdinsertdetail1.Parameters.AddWithValue("@idx", paymonthidx);
                                cmdinsertdetail1.ExecuteNonQuery();
                            }
                            else
                            {
                                SqliteCommand cmdinsertdetail1 = new SqliteCommand("insert into paymonth (t,hhn,pay,m,gold,icno) values(0,@hhni,@pay,@m,@gold,@icno)", conn);
                                cmdinsertdetail1.Transaction = trn;
                                cmdinsertdetail1.Parameters.AddWithValue("@hhni", hhni);
                                cmdinsertdetail1.Parameters.AddWithValue("@pay", item[4]);
                                cmdinsertdetail1.Parameters.AddWithValue("@m", item[3]);
                                cmdinsertdetail1.Parameters.AddWithValue("@icno", newid);
                                cmdinsertdetail1.Parameters.AddWithValue("@gold", item[5]);
                                cmdinsertdetail1.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // Collects each distinct sno value parsed as an int; the list is
                            // passed to UpdateSeatPayTo after the transaction.
                            int tmpInt = SqlFunc.GetNumIntNoErr(item[2]);
                            if (updatehhn.Contains(tmpInt) == false)
                                updatehhn.Add(tmpInt);

                            int paymonthidx = -1;
                            // The lookup key uses the detail row's hhn (item[1]), while the insert
                            // branch below writes hhni from the income row.
                            SqliteCommand cmdfind = new SqliteCommand("SELECT idx from paymonth where m=@m and t=1 and hhn=@hhn and sno=@sno", conn);
                            cmdfind.Transaction = trn;
                            cmdfind.Parameters.AddWithValue("@m", item[3]);
                            cmdfind.Parameters.AddWithValue("@hhn", item[1]);
                            cmdfind.Parameters.AddWithValue("@sno", item[2]);
                            SqliteDataReader dr = cmdfind.ExecuteReader();
                            if (dr.HasRows)
                            {
                                dr.Read();
                                paymonthidx = dr.GetInt32(0);
                            }
                            dr.Close();
                            cmdfind.Dispose();
                            if (paymonthidx >= 0)
                            {
                                SqliteCommand cmdinsertdetail1 = new SqliteCommand(
                                    "update paymonth set pay=@pay,m=@m,gold=@gold,icno=@icno where idx=@idx ", conn);
                                cmdinsertdetail1.Transaction = trn;
                                cmdinsertdetail1.Parameters.AddWithValue("@pay", item[4]);
                                cmdinsertdetail1.Parameters.AddWithValue("@m", item[3]);
                                cmdinsertdetail1.Parameters.AddWithValue("@gold", item[5]);
                                cmdinsertdetail1.Parameters.AddWithValue("@icno", newid);
                                cmdinsertdetail1.Parameters.AddWithValue("@idx", paymonthidx);
                                cmdinsertdetail1.ExecuteNonQuery();
                            }
                            else
                            {
                                SqliteCommand cmdinsertdetail1 = new SqliteCommand("insert into paymonth (t,sno,hhn,pay,m,gold,icno) values(1,@sno,@hhni,@pay,@m,@gold,@icno)", conn);
                                cmdinsertdetail1.Transaction = trn;
                                cmdinsertdetail1.Parameters.AddWithValue("@hhni", hhni);
                                cmdinsertdetail1.Parameters.AddWithValue("@sno", item[2]);
                                cmdinsertdetail1.Parameters.AddWithValue("@pay", item[4]);
                                cmdinsertdetail1.Parameters.AddWithValue("@m", item[3]);
                                cmdinsertdetail1.Parameters.AddWithValue("@gold", item[5]);
                                cmdinsertdetail1.Parameters.AddWithValue("@icno", newid);
                                cmdinsertdetail1.ExecuteNonQuery();
                            }
                        }
                    }
                    trn.Commit();
                    result = 1;
                }
                catch (Exception ex)
                {
                    trn.Rollback();
                    ErrorFunc.LogError("SaveCheque:" + ex.Message, 2001);
                    result = -1;
                }
            }
            // These recalculations run after the transaction whatever its outcome. The prepaid
            // update needs istmp=1 and a positive house idx.
            if (isTmp == 1)//預繳
            {
                if (hhni > 0)
                    UpdateHouseTmpMoney(hhni);

            }
            // Seat totals are refreshed once per distinct value gathered in updatehhn.
            UpdateHousePayToNew(hhni);
            foreach (int hhn in updatehhn)
            {
                UpdateSeatPayTo(hhn);
            }
            return result;
        }
        /// <summary>
        /// Sets ty=6 on one income row outside any transaction and returns 1 whatever the number of
        /// rows changed. An exception from the command escapes to the caller.
        /// </summary>
        public static int SaveCheque2(int idx)
        {
            int result;
            string sql = "update income set ty=6 where idx=@idx";
            SqliteCommand cmdinsertadd = new SqliteCommand(sql, conn);
            cmdinsertadd.Parameters.AddWithValue("@idx", idx);   
            cmdinsertadd.ExecuteNonQuery();

            result = 1;
            return result;
        }
        /// <summary>
        /// Creates a pending income row (t=0, fake=1) under a new idx, together with its detail and
        /// log rows. tmps needs at least 20 entries and washSeatFees at least 5. Returns 1 on
        /// commit and -1 after rollback.
        /// </summary>
        public static int SaveInComeFake1(string[] tmps, List<int> arrears, double[] washSeatFees)
        {
            int newid = GetInComeNewIdx();
            // Parsed before the transaction, so a non-numeric tmps[15] throws out of the method
            // instead of returning -1.
            int hde = Convert.ToInt32(tmps[15]);
            int ty = 0;
            // ty becomes 5 whenever tmps[10], which is bound to the tno column, is non-empty;
            // otherwise it stays 0.
            if (tmps[10].Length > 0)
                ty = 5;// 已使用區權會
            using (SqliteTransaction trn = conn.BeginTransaction())
            {
                try
                {
                    // Column to value order matters here: tmps[0..13] map in sequence to ano
                    // through de, tmps[14] to dei, tmps[16] to cs, tmps[17]/[18] to mm/rm and
                    // tmps[19] to n1. q and q2 both take tmps[2], the vno value.
                    string sql = "insert into income (idx" +
                        ",t,ano,an,vno,vtime,hhn,hhni,mn,md,gold,rg,tno,ttime,fd,de,hde,addtime,cs,dei,mm,rm,ty" +
                        ",fake,q,q2,ms1,ms2,ms3,ms4,ms5,n1";
                    sql += ") values(@v1,0,@v2,@v3,@v4,@v5,@v6,@v7,@v8,@v9,@v10,@v11,@v12,@v13,@v14,@v15,@hde,datetime('now', 'localtime'),@v16,@dei,@mm,@rm,@ty" +
                        ",1,@v4,@v4,@ms1,@ms2,@ms3,@ms4,@ms5,@n1)";
                    SqliteCommand cmdinsert = new SqliteCommand(sql, conn);
                    cmdinsert.Transaction = trn;
                    cmdinsert.Parameters.AddWithValue("@v1", newid);
                    cmdinsert.Parameters.AddWithValue("@v2", tmps[0]);
                    cmdinsert.Parameters.AddWithValue("@v3", tmps[1]);
                    cmdinsert.Parameters.AddWithValue("@v4", tmps[2]);
                    cmdinsert.Parameters.AddWithValue("@v5", tmps[3]);
                    cmdinsert.Parameters.AddWithValue("@v6", tmps[4]);
                    cmdinsert.Parameters.AddWithValue("@v7", tmps[5]);
                    cmdinsert.Parameters.AddWithValue("@v8", tmps[6]);
                    cmdinsert.Parameters.AddWithValue("@v9", tmps[7]);
                    cmdinsert.Parameters.AddWithValue("@v10", tmps[8]);
                    cmdinsert.Parameters.AddWithValue("@v11", tmps[9]);
                    cmdinsert.Parameters.AddWithValue("@v12", tmps[10]);
                    cmdinsert.Parameters.AddWithValue("@v13", tmps[11]);
                    cmdinsert.Parameters.AddWithValue("@v14", tmps[12]);
                    cmdinsert.Parameters.AddWithValue("@v15", tmps[13]);
                    cmdinsert.Parameters.AddWithValue("@dei", tmps[14]);
                    cmdinsert.Parameters.AddWithValue("@v16", tmps[16]);
                    cmdinsert.Parameters.AddWithValue("@mm", tmps[17]);
                    cmdinsert.Parameters.AddWithValue("@rm", tmps[18]);
                    cmdinsert.Parameters.AddWithValue("@hde", hde);
                    cmdinsert.Parameters.AddWithValue("@ty", ty);
                    cmdinsert.Parameters.AddWithValue("@ms1", washSeatFees[0]);
                    cmdinsert.Parameters.AddWithValue("@ms2", washSeatFees[1]);
                    cmdinsert.Parameters.AddWithValue("@ms3", washSeatFees[2]);
                    cmdinsert.Parameters.AddWithValue("@ms4", washSeatFees[3]);
                    cmdinsert.Parameters.AddWithValue("@ms5", washSeatFees[4]);
                    cmdinsert.Parameters.AddWithValue("@n1", tmps[19]);
                    cmdinsert.ExecuteNonQuery();
                    // tmps[7] (md) is a comma list of month numbers. Each becomes an incomefake
                    // row with pay=1, with m converted by SqlFunc.MBiToTime. A non-numeric entry
                    // throws, which rolls back everything.
                    string[] ms = tmps[7].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ms.Length; i++)
                    {
                        int tmpm = Convert.ToInt32(ms[i]);
                        SqliteCommand cmdinsertdetail = new SqliteCommand(
                                "insert into incomefake (t,hhn,pay,m,gold,icno) values(0,@v1,1,@v2,0,@icno)", conn);
                        cmdinsertdetail.Transaction = trn;
                        cmdinsertdetail.Parameters.AddWithValue("@v1", tmps[5]);
                        cmdinsertdetail.Parameters.AddWithValue("@v2", SqlFunc.MBiToTime(tmpm));
                        cmdinsertdetail.Parameters.AddWithValue("@icno", newid);
                        cmdinsertdetail.ExecuteNonQuery();
                    }
                    // tmps[17] (mm) lists the arrears months. Each gets a pay=2 detail row and a
                    // zero-gold houselog note (t=11) holding the month text.
                    string[] mds = tmps[17].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < mds.Length; i++)
                    {
                        int tmpm = Convert.ToInt32(mds[i]);
                        SqliteCommand cmdinsertdetail = new SqliteCommand(
                            "insert into incomefake (t,hhn,pay,m,gold,icno) values(0,@v1,2,@v2,0,@v3)", conn);
                        cmdinsertdetail.Transaction = trn;
                        cmdinsertdetail.Parameters.AddWithValue("@v1", tmps[5]);
                        cmdinsertdetail.Parameters.AddWithValue("@v2", SqlFunc.MBiToTime(tmpm));
                        cmdinsertdetail.Parameters.AddWithValue("@v3", newid);
                        cmdinsertdetail.ExecuteNonQuery();

                        SqliteCommand cmdhouselog = new SqliteCommand(
                            "insert into houselog (hhn,t,gold,note,icno,addtime,fake) values(@hhn,11,0,@note,@icno,datetime('now', 'localtime'),1)", conn);
                        cmdhouselog.Transaction = trn;
                        cmdhouselog.Parameters.AddWithValue("@hhn", tmps[5]);
                        cmdhouselog.Parameters.AddWithValue("@note", SqlFunc.MBiToRocYM(tmpm));
                        cmdhouselog.Parameters.AddWithValue("@icno", newid);
                        cmdhouselog.ExecuteNonQuery();
                    }
                    // One summary houselog row (t=2) records the total arrears amount tmps[18]
                    // when at least one arrears month was listed.
                    if (mds.Length > 0)
                    {
                        string tmpstr = "欠繳" + SqlFunc.MBiToString(tmps[17]) + "管理費共$" + tmps[18];
                        SqliteCommand cmdhouselog = new SqliteCommand(
                            "insert into houselog (hhn,t,gold,note,icno,addtime,fake) values(@hhn,2,@hde,@note,@icno,datetime('now', 'localtime'),1)", conn);
                        cmdhouselog.Transaction = trn;
                        cmdhouselog.Parameters.AddWithValue("@hhn", tmps[5]);
                        cmdhouselog.Parameters.AddWithValue("@hde", tmps[18]);
                        cmdhouselog.Parameters.AddWithValue("@note", tmpstr);
                        cmdhouselog.Parameters.AddWithValue("@icno", newid);
                        cmdhouselog.ExecuteNonQuery();
                    }
                    // A non-zero hde adds a houselog row (t=1) whose note depends on gold
                    // (tmps[8]). Zero gold gives the deficit-deduction text; otherwise the sign of
                    // hde picks overpaid or underpaid. Example: gold "1500", hde -300 gives the
                    // underpaid text tagged via GetNumTag(-300, true).
                    if (hde != 0)
                    {
                        string tmpstr = "";
                        if (SqlFunc.GetNumIntNoErr(tmps[8]) == 0)
                        {
                            tmpstr = "絀額扣除管理費[" + SqlFunc.GetNumTag(hde, true) + "]";
                        }
                        else
                        {
                            if (hde > 0)
                            {
                                tmpstr = "管理費多繳[" + SqlFunc.GetNumTag(hde, true) + "]";

                            }
                            else
                            {
                                tmpstr = "管理費少繳[" + SqlFunc.GetNumTag(hde, true) + "]";
                            }
                        }
                        SqliteCommand cmdhouselog = new SqliteCommand(
                                "insert into houselog (hhn,t,gold,note,icno,addtime,fake) values(@hhn,1,@hde,@note,@icno,datetime('now', 'localtime'),1)", conn);
                        cmdhouselog.Transaction = trn;
                        cmdhouselog.Parameters.AddWithValue("@hhn", tmps[5]);
                        cmdhouselog.Parameters.AddWithValue("@hde", hde);
                        // A non-blank n1 (tmps[19]) is appended in parentheses, e.g. note +
                        // "(cash)".
                        if (tmps[19].Trim().Length > 0)
                            cmdhouselog.Parameters.AddWithValue("@note", tmpstr + "(" + tmps[19] + ")");
                        else
                            cmdhouselog.Parameters.AddWithValue("@note", tmpstr);
                        cmdhouselog.Parameters.AddWithValue("@icno", newid);
                        cmdhouselog.ExecuteNonQuery();
                    }
                    // All houselog rows here carry fake=1 and icno = newid; SaveCheque later
                    // clears that flag by matching this idx.
                    trn.Commit();
                }
                catch (Exception ex)
                {
                    // Logging comes before rollback here; the same code 2001 is used as in
                    // SaveCheque.
                    ErrorFunc.LogError("SaveInComeFake1:" + ex.Message, 2001);
                    trn.Rollback();
                    return -1;
                }
            }
            return 1;
        }
    }
}
