/*
 * Reads and writes the SQLite tables behind houses (housemain, with change notes in houselog),
 * parking seats (cfgseat), the meeting-table settings (cfgs) and the monthly fee settings
 * (cfgsmonth). Every method works through the shared static connection conn, and CfgMeetAcc also
 * fills GlobalState fields that other code reads. Only HouseAdd and UpdateHouse call Init when
 * conn is null, and UpdateHouse does so only after its first query, so conn is expected to be open
 * before these methods run. Row values are mostly returned as string arrays whose positions follow
 * the column order of each SELECT, with NULL turned into "" or a default. House writes run in a
 * transaction and report 1 for success or -1 for failure.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using System.Windows.Forms;
using System.Data;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        //======================================= cfgs 設定檔

        /// <summary>
          /// 會議桌設定
          /// </summary>
        public static void CfgMeetAcc()
        {
            // Each call replaces the two-slot arrays, so slot 0 and slot 1 hold two parallel
            // settings: slot 0 takes v1 and v2 and slot 1 takes v3 and v4, so the reads below are
            // not in column order.
            GlobalState.cfgTicketSolid = new int[2];
            GlobalState.cfgTicketMonth = new int[2];
            GlobalState.cfgTicketWithSeat = new bool[2];
            SqliteCommand commd = new SqliteCommand("SELECT v1,v2,v3,v4,b1,b2,b3 FROM cfgs where cfgtype='hameet'", conn);
            SqliteDataReader resd = commd.ExecuteReader();
            // The result of Read is not checked, so a 'hameet' row must exist in cfgs or the Get
            // calls below throw.
            resd.Read();
            GlobalState.cfgTicketSolid[0] = resd.GetInt32(0);
            GlobalState.cfgTicketSolid[1] = resd.GetInt32(2);
            GlobalState.cfgTicketMonth[0] = resd.GetInt32(1);
            GlobalState.cfgTicketMonth[1] = resd.GetInt32(3);
            GlobalState.cfgTicketWithSeat[0] = resd.GetBoolean(4);
            GlobalState.cfgTicketWithSeat[1] = resd.GetBoolean(5);
            // b3 is read as an integer rather than a boolean, unlike b1 and b2.
            GlobalState.cfgTicket = resd.GetInt32(6);
            resd.Close();
            commd.Dispose();
        }


        //=====================================house 棟號 


        /// <summary>
         /// //確認棟號是否已存在 true有 false沒有
         /// </summary>
        public static bool CheckHouseID(string houseID)
        {
            // Any matching row sets the flag, so duplicate house numbers still give true. The
            // match is exact string equality on hhn.
            bool re = false;
            string sql = "SELECT hhn FROM housemain where hhn=@hhn";
            SqliteCommand comm1 = new SqliteCommand(sql, conn);
            comm1.Parameters.AddWithValue("@hhn", houseID);
            SqliteDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                re = true;
            }
            reader.Close();
            comm1.Dispose();
            return re;
        }

        public static bool CheckSeatID(string seatID)
        {
            // Same pattern as CheckHouseID, applied to seat numbers in cfgseat.
            bool re = false;
            string sql = "SELECT sno FROM cfgseat where sno=@sno";
            SqliteCommand comm1 = new SqliteCommand(sql, conn);
            comm1.Parameters.AddWithValue("@sno", seatID);
            SqliteDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                re = true;
            }
            reader.Close();
            comm1.Dispose();
            return re;
        }

        /// <summary>
        /// 新增棟號
        /// </summary>
        /// <param name="arps"></param>
        /// <returns></returns>
        public static int HouseAdd(string[] arps)
        {
            // Returns 1 after commit, or -1 after rollback, logging (code 900) and showing the
            // HouseAdd error; 0 is only the starting value.
            int re = 0;
            if (conn == null) Init();
            // The transaction and the catch keep a failed insert from leaving a partial row and
            // turn any exception into the -1 result.
            using (SqliteTransaction myTrans = conn.BeginTransaction())
            {
                try
                {                    
                    ////新增棟號
                    string sql4 = "insert into housemain (area,htype,hhn,hs,usetype,hplus1,hplus2,owner,addr1,addr2,bino1,bino2,bino3";
                    // The first 26 listed columns take values from the parameters. The remaining
                    // three are filled by fixed SQL: gold starts at 0, and payto and payto2 start
                    // at the current local date-time.
                    sql4 += ",cta1,ctb1,ctc1,ctd1,cta2,ctb2,ctc2,ctd2,cta3,ctb3,ctc3,ctd3,note,gold,payto,payto2) values(";
                    // Each parameter number is the array index plus one. Only arps[0..6] and
                    // arps[27..45] are read, so the array needs at least 46 elements and indices 7
                    // to 26 are ignored.
                    sql4 += "@v1, @v2, @v3, @v4, @v5, @v6, @v7";
                    sql4 += ", @v28, @v29, @v30, @v31, @v32, @v33, @v34, @v35, @v36, @v37, @v38,@v39,@v40,@v41,@v42,@v43,@v44,@v45,@v46";
                    sql4 += ",0,datetime('now', 'localtime'),datetime('now', 'localtime'))";
                    SqliteCommand commd2 = new SqliteCommand(sql4, conn); commd2.Transaction = myTrans;
                    commd2.Parameters.AddWithValue("@v1", arps[0]);
                    commd2.Parameters.AddWithValue("@v2", arps[1]);
                    commd2.Parameters.AddWithValue("@v3", arps[2]);
                    commd2.Parameters.AddWithValue("@v4", arps[3]);
                    commd2.Parameters.AddWithValue("@v5", arps[4]);
                    commd2.Parameters.AddWithValue("@v6", arps[5]);
                    commd2.Parameters.AddWithValue("@v7", arps[6]);
                    commd2.Parameters.AddWithValue("@v28", arps[27]);
                    commd2.Parameters.AddWithValue("@v29", arps[28]);
                    commd2.Parameters.AddWithValue("@v30", arps[29]);
                    commd2.Parameters.AddWithValue("@v31", arps[30]);
                    commd2.Parameters.AddWithValue("@v32", arps[31]);
                    commd2.Parameters.AddWithValue("@v33", arps[32]);
                    commd2.Parameters.AddWithValue("@v34", arps[33]);
                    commd2.Parameters.AddWithValue("@v35", arps[34]);
                    commd2.Parameters.AddWithValue("@v36", arps[35]);
                    commd2.Parameters.AddWithValue("@v37", arps[36]);
                    commd2.Parameters.AddWithValue("@v38", arps[37]);
                    commd2.Parameters.AddWithValue("@v39", arps[38]);
                    commd2.Parameters.AddWithValue("@v40", arps[39]);
                    commd2.Parameters.AddWithValue("@v41", arps[40]);
                    commd2.Parameters.AddWithValue("@v42", arps[41]);
                    commd2.Parameters.AddWithValue("@v43", arps[42]);
                    commd2.Parameters.AddWithValue("@v44", arps[43]);
                    commd2.Parameters.AddWithValue("@v45", arps[44]);
                    commd2.Parameters.AddWithValue("@v46", arps[45]);
                    commd2.ExecuteNonQuery();
                    myTrans.Commit();
                    re = 1;
                }
                catch (Exception ex)
                {
                    myTrans.Rollback();
                    ErrorFunc.LogError(ex.Message, 900);
                    ErrorFunc.ShowErr(MessType.HouseAdd, -1);
                    re = -1;
                }
            }
            return re;
        }

        /// <summary>
        /// 更新棟號
        /// </summary>
        /// <param name="hhnIdx"></param>
        /// <param name="arps"></param>
        /// <returns></returns>
        public static int UpdateHouse(int hhnIdx, string[] arps)
        {
            // Holds the stored area, usetype and hplus1 so the new values can be compared with
            // them. If no row matches idx, these stay 0, and any nonzero input is then logged as a
            // change.
            double sqlHs = 0; int sqlHtype = 0; int sqlHplus1 = 0;
            //檢查原始資料是否有異動
            string sql1 = "SELECT hs,usetype,hplus1 FROM housemain where idx=@idx";
            SqliteCommand comm1 = new SqliteCommand(sql1, conn);
            comm1.Parameters.AddWithValue("@idx", hhnIdx);
            SqliteDataReader reader = comm1.ExecuteReader();
            // This snapshot is read outside the transaction that follows.
            if (reader.HasRows)
            {
                reader.Read();
                sqlHs = reader.GetDouble(0);
                sqlHtype = reader.GetInt32(1);
                sqlHplus1 = reader.GetInt32(2);
            }
            reader.Close();
            comm1.Dispose();

            // Same result convention as HouseAdd: 1 after commit, -1 after rollback and the
            // HouseUpdate error.
            int re = -1;
            if (conn == null) Init();
            using (SqliteTransaction myTrans = conn.BeginTransaction())
            {

                try
                {
                    //更新資料

                    string sql4 = "update housemain set area=@v1,htype=@v2,hhn=@v3,hs=@v4,usetype=@v5,hplus1=@v6,hplus2=@v7";
                    sql4 += ",owner=@v28,addr1=@v29,addr2=@v30,bino1=@v31,bino2=@v32,bino3=@v33";
                    sql4 += ",cta1=@v34,ctb1=@v35,ctc1=@v36,ctd1=@v37,cta2=@v38,ctb2=@v39,ctc2=@v40,ctd2=@v41,cta3=@v42,ctb3=@v43,ctc3=@v44,ctd3=@v45,note=@v46";
                    sql4 += " where idx=@idx";

                    SqliteCommand commd2 = new SqliteCommand(sql4, conn); commd2.Transaction = myTrans;
                    commd2.Parameters.AddWithValue("@idx", hhnIdx);
                    commd2.Parameters.AddWithValue("@v1", arps[0]);
                    commd2.Parameters.AddWithValue("@v2", arps[1]);
                    commd2.Parameters.AddWithValue("@v3", arps[2]);
                    commd2.Parameters.AddWithValue("@v4", arps[3]);
                    commd2.Parameters.AddWithValue("@v5", arps[4]);
                    commd2.Parameters.AddWithValue("@v6", arps[5]);
                    commd2.Parameters.AddWithValue("@v7", arps[6]);
                    commd2.Parameters.AddWithValue("@v28", arps[27]);
                    commd2.Parameters.AddWithValue("@v29", arps[28]);
                    commd2.Parameters.AddWithValue("@v30", arps[29]);
                    commd2.Parameters.AddWithValue("@v31", arps[30]);
                    commd2.Parameters.AddWithValue("@v32", arps[31]);
                    commd2.Parameters.AddWithValue("@v33", arps[32]);
                    commd2.Parameters.AddWithValue("@v34", arps[33]);
                    commd2.Parameters.AddWithValue("@v35", arps[34]);
                    commd2.Parameters.AddWithValue("@v36", arps[35]);
                    commd2.Parameters.AddWithValue("@v37", arps[36]);
                    commd2.Parameters.AddWithValue("@v38", arps[37]);
                    commd2.Parameters.AddWithValue("@v39", arps[38]);
                    commd2.Parameters.AddWithValue("@v40", arps[39]);
                    commd2.Parameters.AddWithValue("@v41", arps[40]);
                    commd2.Parameters.AddWithValue("@v42", arps[41]);
                    commd2.Parameters.AddWithValue("@v43", arps[42]);
                    commd2.Parameters.AddWithValue("@v44", arps[43]);
                    commd2.Parameters.AddWithValue("@v45", arps[44]);
                    commd2.Parameters.AddWithValue("@v46", arps[45]);
                    commd2.ExecuteNonQuery();

                    // arps[46] is an optional free-text note. This means UpdateHouse needs an
                    // array of at least 47 elements, one more than HouseAdd.
                    if (arps[46].Length > 0)
                    {
                        // Every houselog row written here uses type 14 with gold 0. Because each
                        // row is in the same transaction as the update, all of them roll back
                        // together.
                        SqliteCommand cmma = new SqliteCommand("insert into houselog (hhn,t,gold,note,addtime) values (@hhn,14,0,@note,datetime('now', 'localtime'))", conn); cmma.Transaction = myTrans;
                        cmma.Parameters.AddWithValue("@hhn", hhnIdx);
                        cmma.Parameters.AddWithValue("@note", arps[46]);
                        cmma.ExecuteNonQuery();
                    }
                    // The incoming text is converted to a number before the comparison. For
                    // example, stored 30.5 and input "30.5" write nothing, while input "32" logs
                    // an area-changed note ending in 32.
                    if (!(SqlFunc.GetNumDoubleNoErr(arps[3]) == sqlHs))
                    {
                        SqliteCommand cmma = new SqliteCommand("insert into houselog (hhn,t,gold,note,addtime) values (@hhn,14,0,@note,datetime('now', 'localtime'))", conn); cmma.Transaction = myTrans;
                        cmma.Parameters.AddWithValue("@hhn", hhnIdx);
                        cmma.Parameters.AddWithValue("@note", "坪數修改為" + arps[3]);
                        cmma.ExecuteNonQuery();
                    }
                    // sqlHtype holds the stored usetype (arps[4]), not htype. The note is chosen
                    // from the raw string: "0" is storefront, "1" is residence, "2" is office, and
                    // anything else is other.
                    if (!(SqlFunc.GetNumIntNoErr(arps[4]) == sqlHtype))
                    {
                        SqliteCommand cmma = new SqliteCommand("insert into houselog (hhn,t,gold,note,addtime) values (@hhn,14,0,@note,datetime('now', 'localtime'))", conn); cmma.Transaction = myTrans;
                        cmma.Parameters.AddWithValue("@hhn", hhnIdx);
                        switch (arps[4])
                        {
                            case "0":
                                cmma.Parameters.AddWithValue("@note", "分類改為店面");
                                break;
                            case "1":
                                cmma.Parameters.AddWithValue("@note", "分類改為住宅");
                                break;
                            case "2":
                                cmma.Parameters.AddWithValue("@note", "分類改為辦公室");
                                break;
                            default:
                                cmma.Parameters.AddWithValue("@note", "分類改為其他");
                                break;
                        }
                        cmma.ExecuteNonQuery();
                    }
                    // hplus1 is parsed as a double and compared with the integer read earlier. A
                    // differing value logs the new monthly extra fee text.
                    if (!(SqlFunc.GetNumDoubleNoErr(arps[5]) == sqlHplus1))
                    {
                        SqliteCommand cmma = new SqliteCommand("insert into houselog (hhn,t,gold,note,addtime) values (@hhn,14,0,@note,datetime('now', 'localtime'))", conn); cmma.Transaction = myTrans;
                        cmma.Parameters.AddWithValue("@hhn", hhnIdx);
                        cmma.Parameters.AddWithValue("@note", "每月附加費用" + arps[5]);
                        cmma.ExecuteNonQuery();
                    }
                    myTrans.Commit();
                    re = 1;
                }
                catch (Exception ex)
                {
                    myTrans.Rollback();
                    ErrorFunc.LogError(ex.Message, 900);
                    ErrorFunc.ShowErr(MessType.HouseUpdate, -1);
                    re = -1;
                }
            }
            return re;
        }


        /// <summary>
        /// 棟號查詢
        /// </summary>
        /// <param name="isArea"></param>
        /// <param name="arp"></param>
        /// <returns></returns>
        public static List<String[]> GetHouses(bool isArea, string arp)
        {
            // The rows go into a list of 13-element arrays in SELECT order, so idx is at index 12.
            List<String[]> reList = new List<string[]>();    
            SqliteCommand comm1 = null;

            SqliteDataReader reader;
            // With isArea, arp is an area value. Otherwise arp is a filter code: "0" means all,
            // "1" means htype 0, "2" means htype 1, and "3" means houses with a non-empty addr2.
            if (isArea)
            {
                // NaturalSort is not a built-in SQLite function, so each of these queries depends
                // on it being registered on conn.
                string sql1 = "SELECT area,htype,hhn,hs,usetype,hplus1,hplus2,cta1,ctb1,ctc1,gold,payto,idx FROM housemain where area=@v1 order by area,NaturalSort(hhn)";
                comm1 = new SqliteCommand(sql1, conn);
                comm1.Parameters.AddWithValue("@v1", arp);
            }
            else
            {
                if (arp == "0") //全部
                {
                    string sql1 = "SELECT area,htype,hhn,hs,usetype,hplus1,hplus2,cta1,ctb1,ctc1,gold,payto,idx FROM housemain order by area,NaturalSort(hhn)";
                    comm1 = new SqliteCommand(sql1, conn);
                }
                else if (arp == "1") //店面
                {
                    string sql1 = "SELECT area,htype,hhn,hs,usetype,hplus1,hplus2,cta1,ctb1,ctc1,gold,payto,idx FROM housemain where htype=0 order by area,NaturalSort(hhn)";
                    comm1 = new SqliteCommand(sql1, conn);
                }
                else if (arp == "2") //住宅
                {
                    string sql1 = "SELECT area,htype,hhn,hs,usetype,hplus1,hplus2,cta1,ctb1,ctc1,gold,payto,idx FROM housemain where htype=1 order by area,NaturalSort(hhn)";
                    comm1 = new SqliteCommand(sql1, conn);
                }
                else if (arp == "3") //地址
                {
                    string sql1 = "SELECT area,htype,hhn,hs,usetype,hplus1,hplus2,cta1,ctb1,ctc1,gold,payto,idx FROM housemain where LENGTH(addr2)>0 order by area,NaturalSort(hhn)";
                    comm1 = new SqliteCommand(sql1, conn);
                }               
            }
            // comm1 is only assigned in the branches above, so an arp outside "0" to "3" with
            // isArea false reaches this line with no command.
            reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                string[] sqlvs = new string[13];
                for (int i = 0; i < 13; i++)
                {
                    // NULL becomes "", and other values are read as text, so numeric columns such
                    // as hs and gold come back as strings.
                    if (reader.IsDBNull(i))
                    {
                        sqlvs[i] = "";
                    }
                    else
                    {
                        sqlvs[i] = reader.GetString(i);
                    }
                }
                reList.Add(sqlvs);
            }
            reader.Close();
            comm1.Dispose();
            return reList;
        }

        public static string[] GetHouseForPdf(int hhni)
        {
            // Returns [house number, contact]. The contact is cta1, or owner when cta1 is NULL or
            // empty. With no matching row both entries stay "".
            string[] houseData = { "","" };
            string sql = "SELECT hhn,cta1,owner FROM housemain where idx=@hhni";
            SqliteCommand commd = new SqliteCommand(sql, conn);
            commd.Parameters.AddWithValue("@hhni", hhni);            
            SqliteDataReader resd = commd.ExecuteReader();
            string[] sqlvs = new string[3] { "", "", "" };
            while (resd.Read())
            {
                for (int i = 0; i < sqlvs.Length; i++)
                {
                    if (!resd.IsDBNull(i)) sqlvs[i] = resd.GetString(i);
                }
            }
            resd.Close();
            commd.Dispose();
            houseData[0] = sqlvs[0];
            houseData[1] = sqlvs[1];
            if (houseData[1].Length == 0) houseData[1] = sqlvs[2];
            return houseData;
        }

        /// <summary>
        /// ＧＥＴ棟號
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public static string[] GetHouse(int idx)
        {
            // Entries stay null, not "", when no row matches idx. The 28 positions follow the
            // SELECT order, which matches HouseAdd's arps layout only up to index 6.
            string[] reArray = new string[28];
            string sql1 = "SELECT area,htype,hhn,hs,usetype,hplus1,hplus2";
            sql1 += ",owner,addr1,addr2,bino1,bino2,bino3";
            sql1 += ",cta1,ctb1,ctc1,ctd1,cta2,ctb2,ctc2,ctd2,cta3,ctb3,ctc3,ctd3,note,gold,payto FROM housemain where idx=@v1";
            SqliteCommand comm1 = new SqliteCommand(sql1, conn);
            comm1.Parameters.AddWithValue("@v1", idx);
            SqliteDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                for (int i = 0; i < 28; i++)
                {
                    if (reader.IsDBNull(i))
                    {
                        reArray[i] = "";
                    }
                    else
                    {
                        reArray[i] = reader.GetString(i);
                    }
                }
            }
            reader.Close();
            comm1.Dispose();
            return reArray;
        }

        public static string[] GetHouseForSuper(int hhni)
        {
            // The defaults show the missing-row case: idx "-1", gold "0" and empty strings. Any
            // NULL column also keeps its default. The order is idx, hs, usetype, hplus1, payto,
            // gold.
            string[] houseData = { "-1", "", "", "", "","0" };
            string sql = "SELECT idx,hs,usetype,hplus1,payto,gold FROM housemain where idx=@hhni";
            SqliteCommand commd = new SqliteCommand(sql, conn);
            commd.Parameters.AddWithValue("@hhni", hhni);
            SqliteDataReader resd = commd.ExecuteReader();
            while (resd.Read())
            {
                for (int i = 0; i < 6; i++)
                {
                    if (!resd.IsDBNull(i))
                    {
                        houseData[i] = resd.GetString(i);
                    }
                }
            }
            resd.Close();
            commd.Dispose();
            return houseData;
        }

        /// <summary>
        /// 取得最後一張棟號
        /// </summary>
        /// <returns></returns>
        public static string[] GetHouseLast()
        {
            // Same columns as GetHouse with idx added in front, so every position moves up by one
            // (hhn is at index 3). The row with the largest idx is returned, and the array holds
            // nulls if the table is empty.
            string[] reArray = new string[29];
            string sql1 = "SELECT idx,area,htype,hhn,hs,usetype,hplus1,hplus2";
            sql1 += ",owner,addr1,addr2,bino1,bino2,bino3";
            sql1 += ",cta1,ctb1,ctc1,ctd1,cta2,ctb2,ctc2,ctd2,cta3,ctb3,ctc3,ctd3,note,gold,payto";
            sql1 += " FROM housemain order by idx desc limit 1";
            SqliteCommand comm1 = new SqliteCommand(sql1, conn);
            SqliteDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                for (int i = 0; i < 29; i++)
                {
                    if (reader.IsDBNull(i))
                    {
                        reArray[i] = "";
                    }
                    else
                    {
                        reArray[i] = reader.GetString(i);
                    }
                }
            }
            reader.Close();
            comm1.Dispose();
            return reArray;
        }

        /// <summary>
        /// 取得棟號總數
        /// </summary>
        /// <returns></returns>
        public static int GetHouseSum()
        {
            // count(*) always returns one row, so the unchecked Read is sufficient here.
            SqliteCommand comm1 = new SqliteCommand("select count(*) from housemain", conn);
            SqliteDataReader reader = comm1.ExecuteReader();
            reader.Read();
            int re = reader.GetInt32(0);
            reader.Close();
            comm1.Dispose();
            return re;
        }
      

        /// <summary>
        /// 取得車位資料
        /// </summary>
        /// <param name="snoIdx"></param>
        /// <returns></returns>
        public static string[] GetSeatOneInfo(int snoIdx)
        {
            // All 20 slots start as "", so a missing row returns empty strings instead of nulls.
            string[] reList = new string[20];
            for (int i = 0; i < 20; i++)
            {
                reList[i] = "";
            }
            SqliteCommand comm1;
            SqliteDataReader reader;
            string sql1 = "SELECT idx,own,t,sno,hhn,cn,phone,payto,stop,hires,hiree,c1,c2,c3,c4,c5,c6,note,plus,sname FROM cfgseat where idx=@idx";
            comm1 = new SqliteCommand(sql1, conn);
            comm1.Parameters.AddWithValue("@idx", snoIdx);
            reader = comm1.ExecuteReader();
            if (reader.HasRows)
            {
                reader.Read();
                for (int i = 0; i < 20; i++)
                {
                    if (reader.IsDBNull(i))
                    {
                        reList[i] = "";
                    }
                    else
                    {
                        reList[i] = reader.GetString(i);
                    }
                }
            }
            reader.Close();
            comm1.Dispose();
            // Empty stop (index 8) and plus (index 18) are set to "0" so callers can parse them as
            // numbers.
            if (reList[8] == "") reList[8] = "0";
            if (reList[18] == "") reList[18] = "0";
            // The seat's hhn (index 4) is used as a housemain idx, and slot 5 (cn) is replaced
            // with that house's contact name from GetHouseContact.
            int hhni = SqlFunc.GetNumIntNoErr(reList[4]);
            reList[5] = GetHouseContact(hhni)[0];
            return reList;
        }

       
        /// <summary>
        /// 取得房屋所有人及電話
        /// </summary>
        /// <param name="hhni"></param>
        /// <returns></returns>
        public static string[] GetHouseContact(int hhni)
        {
            // A negative index skips the query and returns two empty strings.
            if (hhni < 0) return new string[2] { "", "" };
            string[] owner = { "", "" };
            SqliteCommand comm1 = new SqliteCommand("SELECT cta1,owner,ctb1,ctb2 FROM housemain where idx=@idx", conn);
            comm1.Parameters.AddWithValue("@idx", hhni);
            SqliteDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                // A NULL cta1 counts as empty. The owner is used only when cta1 is empty.
                owner[0] = reader.IsDBNull(0) ? "" : reader.GetString(0);
                if (owner[0].Length == 0 && !reader.IsDBNull(1))
                {
                    owner[0] = reader.GetString(1);
                }
                // The phone slot takes ctb1 and falls back to ctb2 when ctb1 is NULL or empty.
                if (!reader.IsDBNull(2)) owner[1] = reader.GetString(2);
                if (owner[1].Length == 0)
                    if (!reader.IsDBNull(3)) owner[1] = reader.GetString(3);
            }
            reader.Close();
            comm1.Dispose();
            return owner;
        }


        /// <summary>
        /// 取得車位內容
        /// </summary>
        /// <param name="hhnIdx"></param>
        /// <returns></returns>
        public static Dictionary<int, List<string>> GetSeatInfo(int hhnIdx)
        {
            // The results are grouped into 11 buckets, keys 0 to 10, created in advance so that
            // callers find every key even when no seats match.
            SqliteCommand comm1 = new SqliteCommand("SELECT own,t,sno FROM cfgseat where hhn=@idx order by own,t", conn);
            comm1.Parameters.AddWithValue("@idx", hhnIdx);
            SqliteDataReader reader = comm1.ExecuteReader();
            Dictionary<int, List<string>> re = new Dictionary<int, List<string>>();
            for (int i = 0; i < 11; i++)
            {
                re.Add(i, new List<string>());
            }
            while (reader.Read())
            {
                // own 0 goes to key t, and own 1 goes to key t+5 (for example, own 1 with t 2
                // lands in key 7). Any other own is kept only when t is 5, in key 10. A computed
                // key outside 0 to 10 throws KeyNotFoundException.
                if (reader.GetInt32(0) == 0)
                {
                    re[reader.GetInt32(1)].Add(reader.GetString(2));
                }
                else if (reader.GetInt32(0) == 1)
                {
                    re[reader.GetInt32(1) + 5].Add(reader.GetString(2));
                }
                else if (reader.GetInt32(1) == 5)
                {
                    re[10].Add(reader.GetString(2));
                }
            }
            reader.Close();
            comm1.Dispose();
            return re;
        }
        public static string GetSeatShow(string seatDat)
        {
            string show;
            // Empty pieces are dropped, so "A1/B2/" counts as 2 seats and shows "2車位", while "A1"
            // shows "A1" and "" or "/" shows "".
            string[] seats = seatDat.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            int poko = seats.Length;
            if (poko == 0)
            {
                show = "";
            }
            else if (poko == 1)
            {
                show = seats[0];
            }
            else
            {
                show = poko.ToString() + "車位";
            }
            return show;
        }

        /// <summary>
        /// 目前費用設定
        /// </summary>
        /// <returns></returns>
        public static string[] GetCfgPanel1()
        {
            // Takes the newest 'hpay' row whose month is not later than the current month from
            // GetTimeYM. Such a row must exist, because the result of Read is not checked.
            string[] re = new string[11];
            SqliteCommand comm1 = new SqliteCommand("SELECT v1,v2,v3,v4,b1,b2,b3,b4,b5,b6 FROM cfgsmonth where cfgtype='hpay' and m<=@m order by m desc limit 1", conn);
            comm1.Parameters.AddWithValue("@m", SqlFunc.GetTimeYM());
            SqliteDataReader reader = comm1.ExecuteReader();
            reader.Read();
            // Slots 0 to 3 hold v1 to v4 as text, and slots 4 to 7 hold b1 to b4 as integer
            // strings. b5 goes to slot 8, and slot 9 is fixed at "0" instead of b6.
            for (int i = 0; i < 4; i++)
            {
                re[i] = reader.GetString(i);
                re[i + 4] = reader.GetInt32(i + 4).ToString();
            }
            re[8] = reader.GetInt32(8).ToString();
            re[9] = "0";
            reader.Close();
            comm1.Dispose();
            // Slot 10 holds the TimeToRocYM form of the latest 'hpay' month set for a future date,
            // or "" if there is none. It tells the caller that a pending change exists.
            comm1 = new SqliteCommand("select m from cfgsmonth where cfgtype = 'hpay' and m> date('now', 'localtime') order by m desc limit 1", conn);
            SqliteDataReader reader1 = comm1.ExecuteReader();
            re[10] = "";
            if (reader1.HasRows)
            {
                reader1.Read();
                re[10] = SqlFunc.TimeToRocYM(reader1.GetDateTime(0).ToString("yyyy-MM-dd"));
            }
            reader1.Close();
            comm1.Dispose();
            return re;
        }

        /// <summary>
        /// 未來生效費用設定
        /// </summary>
        /// <returns></returns>
        public static string[] GetCfgPanelRe1()
        {
            // All slots start as "", so with no future-dated row every slot comes back empty.
            string[] re = new string[11];
            for (int i = 0; i < 11; i++)
            {
                re[i] = "";
            }
            // Uses the same layout as GetCfgPanel1, except that slot 9 holds b6 and slot 10 holds
            // the effective month. When several future months exist, only the latest is read.
            SqliteCommand comm1 = new SqliteCommand("SELECT v1,v2,v3,v4,b1,b2,b3,b4,b5,b6,date(m) FROM cfgsmonth where cfgtype='hpay' and m>date('now','localtime') order by m desc limit 1", conn);
            SqliteDataReader reader = comm1.ExecuteReader();
            while (reader.Read())
            {
                for (int i = 0; i < 4; i++)
                {
                    re[i] = reader.GetString(i);
                    re[i + 4] = reader.GetInt32(i + 4).ToString();
                }
                re[8] = reader.GetInt32(8).ToString();
                re[9] = reader.GetInt32(9).ToString();
                re[10] = SqlFunc.TimeToRocYM(reader.GetDateTime(10).ToString("yyyy-MM-dd"));
            }
            reader.Close();
            comm1.Dispose();
            return re;
        }

        /// <summary>
        /// 刪除未來生效費用設定
        /// </summary>
        public static void DelCfgRe1()
        {
            // The latest future 'hpay' month is found first, and only rows for that month are
            // deleted. One call therefore removes one pending month, and current or past settings
            // are not affected.
            bool ck = false;
            string ym = "";
            SqliteCommand comm1 = new SqliteCommand("select m from cfgsmonth where cfgtype='hpay' and m>date('now','localtime') order by m desc limit 1", conn);
            SqliteDataReader reader1 = comm1.ExecuteReader();
            if (reader1.HasRows)
            {
                reader1.Read();
                ck = true;
                ym = reader1.GetString(0);
            }
            reader1.Close();
            comm1.Dispose();
            if (ck)
            {
                // The delete repeats the future-date condition, so a month that is no longer in
                // the future between the two statements is not deleted. The two statements are not
                // in a transaction.
                string sql = "delete from cfgsmonth where cfgtype='hpay' and m=@m and m>date('now','localtime')";
                SqliteCommand comm = new SqliteCommand(sql, conn);
                comm.Parameters.AddWithValue("@m", ym);
                comm.ExecuteNonQuery();
                comm.Dispose();
            }
        }
    }
}
