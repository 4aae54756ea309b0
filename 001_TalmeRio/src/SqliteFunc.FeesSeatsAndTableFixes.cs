using System;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;

namespace TalmeRio {
    static partial class SqliteFunc
    {
        public static int cfgDbNo=1;
        /// <summary>
        /// Builds the settings for month `mbi` from four `cfgsmonth` row types: hpay, hwash, hpseat
        /// and hcoupon. For each type it takes the newest row whose month is not after the queried
        /// month. The result is stored in `FeeBox.cfgs` under `mbi` and also returned.
        /// </summary>
        public static CfgFeeHouse FeeBoxGetMonth(int mbi)
        {
            string queryDate = SqlFunc.MBiToTime(mbi);
            
            // `m<=@m order by m desc limit 1` returns the latest setting in effect. For example,
            // with rows for months A < B < C and a query for a month between B and C, row B is
            // returned. Ordinal 0 is `m`, so the data columns start at 1.
            string queryString = "select m,v1,v2,v3,v4,b1,b2,b3,b4,b5 from cfgsmonth where cfgtype='hpay' and m<=@m order by m desc limit 1";
            SqliteCommand payCmd = new SqliteCommand(queryString, conn);
            payCmd.Parameters.AddWithValue("@m", queryDate);
            SqliteDataReader payRdr = payCmd.ExecuteReader();
            // This reader stays open until the end of the method while the other commands run on
            // the same connection.
            payRdr.Read();

            CfgFeeHouse cfgHouse = new CfgFeeHouse();
            // Ordinals 1–4 (v1..v4) fill `cfgHouses[0..3]`, and ordinals 5–8 (b1..b4) fill
            // `cfgHousesType[0..3]`. A NULL column leaves that slot at the value `CfgFeeHouse`
            // gives it.
            for (int j = 1; j <= 4; j++) {
                if (!payRdr.IsDBNull(j))            cfgHouse.cfgHouses[j-1] = payRdr.GetDouble(j);
                if (!payRdr.IsDBNull(j+4))          cfgHouse.cfgHousesType[j-1] = payRdr.GetBoolean(j+4);
            }
            // Ordinal 9 is b5.
            if (!payRdr.IsDBNull(9))            cfgHouse.cfgDecimalPoint = payRdr.GetInt32(9);

            queryString = "select b1,b2,b3,b4,b5 from cfgsmonth where cfgtype='hwash' and m<=@m order by m desc limit 1";
            SqliteCommand cmd = new SqliteCommand(queryString, conn);
            cmd.Parameters.AddWithValue("@m", queryDate);
            SqliteDataReader dataRdr = cmd.ExecuteReader();
            // If no hwash row applies, `cfgSeats[0..4]` keep their initial values.
            if (dataRdr.Read()) {
                for (int j = 0; j < 5; j++) {
                    cfgHouse.cfgSeats[j] = dataRdr.GetInt32(j);
                }
            }
            dataRdr.Close();
            cmd.Dispose();
            
            queryString = "select v1,v2,v3,v4,v5 from cfgsmonth where cfgtype='hpseat' and m<=@m order by m desc limit 1";
            cmd = new SqliteCommand(queryString, conn);
            cmd.Parameters.AddWithValue("@m", queryDate);
            dataRdr = cmd.ExecuteReader();
            if (dataRdr.Read()) {
                for (int j = 0; j < 5; j++) {
                    // The hpseat values go into the second half of `cfgSeats`, at indices 5–9,
                    // after the five hwash values.
                    cfgHouse.cfgSeats[j+5] = dataRdr.GetInt32(j);
                }
            }
            dataRdr.Close();
            cmd.Dispose();

            queryString = "select v1,v2,v3,v4,v5,v6,v7,v8,v9,v10,v11,v12,b1,b2,b3,b4,b5,b6,b7,b8 from cfgsmonth where cfgtype='hcoupon' and m<=@m order by m desc limit 1";
            cmd = new SqliteCommand(queryString, conn);
            cmd.Parameters.AddWithValue("@m", queryDate);
            dataRdr = cmd.ExecuteReader();
            if (dataRdr.Read()) {
                for (int j = 0; j < 4; j++) {
                    // v1..v12 are read as four groups of three: months, golds, rate. For example,
                    // j=2 reads ordinals 6, 7 and 8, which are v7, v8 and v9.
                    int base_i = j * 3;
                    cfgHouse.cfgHouseReMonths[j] = dataRdr.GetInt32(base_i);
                    cfgHouse.cfgHouseReGolds[j] = dataRdr.GetInt32(base_i + 1);
                    cfgHouse.cfgHouseReRate[j] = dataRdr.GetDouble(base_i + 2);
                }
                for (int j = 0; j < 4; j++) {
                    // b1..b4 sit at ordinals 12–15, and b5..b8 sit at ordinals 16–19.
                    cfgHouse.cfgHouseReWithSeat[j] = dataRdr.GetBoolean(12 + j);
                }
                for (int j = 0; j < 4; j++) {
                    cfgHouse.cfgHouseReWithNow[j] = dataRdr.GetBoolean(16 + j);
                }
            }
            dataRdr.Close();
            cmd.Dispose();

            // Overwrites an existing entry, so calling this again for the same month refreshes the
            // cache.
            if (FeeBox.cfgs.ContainsKey(mbi)) {
                FeeBox.cfgs[mbi] = cfgHouse;
            }
            else {
                FeeBox.cfgs.Add(mbi, cfgHouse);
            }
            payRdr.Close();
            payCmd.Dispose();

            return cfgHouse;
        }
        
        /// <summary>
        /// Releases seat `snoi` from its household. It returns -2 when no seat tag was read, -1
        /// when the seat has no household (`hhn` &lt; 0), and 1 after settling rent, clearing the
        /// seat and logging. `msg` carries the text that is written to the log.
        /// </summary>
        public static int SeatSignDown(int snoi, bool isLastMonth, out string msg)
        {
            msg = "";
            string payToDateFirst = "";
            string seatTag = "";
            int hhni = -1;
            int desreq = 0;
            int ownerType = 0;
            FeeBox.SetTmpCfgNow(false);
            string queryString = "select payto,sno,t,plus,hhn from cfgseat where idx=@snoi";

            SqliteCommand cmd = new SqliteCommand(queryString, conn);
            cmd.Parameters.AddWithValue("@snoi", snoi);
            SqliteDataReader dataRdr = cmd.ExecuteReader();
            // If several rows match, the values from the last row read are kept.
            while (dataRdr.Read())
            {
                payToDateFirst = dataRdr.GetString(0);
                seatTag = dataRdr.GetString(1);
                ownerType = dataRdr.GetInt32(2);
                desreq = dataRdr.GetInt32(3);
                hhni = dataRdr.GetInt32(4);
            }
            dataRdr.Close();
            cmd.Dispose();
            // `seatTag` stays empty when no row matched (or when `sno` is empty), so this check
            // also covers a missing seat.
            if (seatTag == "")
            {
                msg = "無此車位資料!!";
                return -2;
            }
            if (hhni < 0)
            {
                msg = "無住戶資料!!";
                return -1;
            }
            // Keeps the first seven characters, the year and month, and appends "-01", so `payto`
            // becomes the first day of its month.
            payToDateFirst = payToDateFirst.Substring(0, 7) + "-01";
            // The monthly charge is the configured seat fee for the owner type plus the seat's
            // `plus` amount.
            int money = FeeBox.GetCfgSeatFee(1, ownerType) + desreq;

            DateTime dtFirst = SqlFunc.TimeToDateTime(payToDateFirst);
            DateTime dtLast = DateTime.Now;
            string payToDateLast = SqlFunc.TimeNowYM() + "-01";
            // With `isLastMonth`, settlement ends at the previous month instead of the current
            // one.
            if (isLastMonth) {
                dtLast = SqlFunc.TimeToDateTime(SqlFunc.TimeAddMonth(-1));
                payToDateLast = SqlFunc.TimeAddMonth(-1);
            }
            // Counts the months from the paid-to month to the end month. For example, if `payto`
            // is month 3 and the end is month 6 of the same year, the result is 3, meaning three
            // unpaid months. A negative result means that many months were prepaid beyond the end
            // month.
            int monthDelay = (dtLast.Year - dtFirst.Year) * 12 + dtLast.Month - dtFirst.Month;
            List<int> mbis = new List<int>();
            // The sign is reversed so the amount can be added directly to `gold`. At 500 a month,
            // 3 unpaid months give -1500, which is deducted, and -2 months give +1000, which is
            // credited.
            int payMoney = 0 - (monthDelay * money);
            
            // 雲端停用車位時，將年內租金待繳(溢繳)餘額退還至房屋帳戶
            if (monthDelay > 0) {
                // 還有未繳費月份
                string tmp_payToDateFirt = SqlFunc.TimeAddMonth(payToDateFirst, 1);
                // Lists every month after `payto` up to and including the end month, giving
                // `monthDelay` entries. These are used only to describe the months in `msg`.
                mbis.Add(SqlFunc.TimeToMbi(tmp_payToDateFirt));
                while (tmp_payToDateFirt != payToDateLast)
                {
                    tmp_payToDateFirt = SqlFunc.TimeAddMonth(tmp_payToDateFirt, 1);
                    mbis.Add(SqlFunc.TimeToMbi(tmp_payToDateFirt));
                }
                string monthsDesc = SqlFunc.MBisToRocYMFocus(mbis, false);
                msg = "停用車位 " + seatTag + "，" + monthsDesc + "租金欠繳[" + SqlFunc.GetNumTag(payMoney, true) + "]";

                // 將租金差額還至房屋帳戶
                queryString = "update housemain set gold=gold + @gold where idx=@hhni";
                SqliteCommand cmd2 = new SqliteCommand(queryString, conn);
                cmd2.Parameters.AddWithValue("@hhni", hhni);
                cmd2.Parameters.AddWithValue("@gold", payMoney);
                cmd2.ExecuteNonQuery();
            }
            else if (monthDelay < 0) {
                // 預繳月份還未到停用雲端月
                string tmp_payToDateFirt = SqlFunc.TimeAddMonth(payToDateLast, 1);
                // Lists the prepaid months, from the month after the end month up to and including
                // the paid-to month.
                mbis.Add(SqlFunc.TimeToMbi(tmp_payToDateFirt));
                while (tmp_payToDateFirt != payToDateFirst) {
                    tmp_payToDateFirt = SqlFunc.TimeAddMonth(tmp_payToDateFirt, 1);
                    mbis.Add(SqlFunc.TimeToMbi(tmp_payToDateFirt));
                }
                string monthsDesc = SqlFunc.MBisToRocYMFocus(mbis, false);
                msg = "停用車位 " + seatTag + "，" + monthsDesc + "租金溢繳[" + SqlFunc.GetNumTag(payMoney, true) + "]";

                // 將租金差額還至房屋帳戶
                queryString = "update housemain set gold=gold + @gold where idx=@hhni";
                SqliteCommand cmd2 = new SqliteCommand(queryString, conn);
                cmd2.Parameters.AddWithValue("@hhni", hhni);
                cmd2.Parameters.AddWithValue("@gold", payMoney);
                cmd2.ExecuteNonQuery();
            }
            else {
                // When `payto` equals the end month, nothing is owed or refunded, so `gold` is not
                // changed.
                msg = "停用車位 " + seatTag;
            }
            // 寫入停用車位，日誌
            queryString = "update cfgseat set hhn=-1,c1='',c2='',c3='',c4='',c5='',c6='',cn='' where idx=@snoi";
            SqliteCommand cmd3 = new SqliteCommand(queryString, conn);
            cmd3.Parameters.AddWithValue("@snoi", snoi);
            cmd3.ExecuteNonQuery();
            
            // Log type 30 is also used by `SeatSignUp`, so renting and releasing a seat share the
            // same log type.
            queryString = "insert into houselog (hhn,t,note,addtime) values(@hhni,30,@hlog,datetime('now', 'localtime'))";
            SqliteCommand cmd4 = new SqliteCommand(queryString, conn);
            cmd4.Parameters.AddWithValue("@hhni", hhni);
            cmd4.Parameters.AddWithValue("@hlog", msg);
            cmd4.ExecuteNonQuery();
            
            return 1;
        }
        /// <summary>
        /// Links seat `snoi` to the household with tag `hhn` and logs the rental. If no seat row
        /// matches, nothing is written, `msg` stays empty and the method still returns 1.
        /// </summary>
        public static int SeatSignUp(int snoi, string hhn, out string msg)
        {
            msg = "";
            string seatTag = "";
            int hhni = GetHouseIDFormTag(hhn);
            if (hhni < 0)
            {
                msg = "查無戶號";
                return -1;
            }
            
            string queryString = "select payto,sno from cfgseat where idx=@snoi";
            SqliteCommand cmd = new SqliteCommand(queryString, conn);
            cmd.Parameters.AddWithValue("@snoi", snoi);
            SqliteDataReader dataRdr = cmd.ExecuteReader();
            // The update and log insert run inside the read loop, while this reader is still open
            // on the same connection.
            while (dataRdr.Read())
            {
                if (dataRdr.IsDBNull(1) == false)
                    seatTag = dataRdr.GetString(1);
                string payToDateFirst = dataRdr.GetString(0);
                string payToDateFirstNow = SqlFunc.TimeNowYM() + "-01";
                // If payto already reaches this month, payto is kept and charging starts next
                // month; either way the seat is linked to the household.
                if (payToDateFirst == payToDateFirstNow)
                    msg = "本月租金已繳，下月開始計費";
                else
                {
                    msg = "本月開始計費";
                    // Sets `payto` to the previous month, which makes the current month the first
                    // unpaid one. `SeatSignDown` later counts unpaid months from this value.
                    payToDateFirst = SqlFunc.TimeAddMonth(-1);
                }
                queryString = "update cfgseat set payto=@payto,hhn=@hhni where idx=@snoi";
                SqliteCommand cmd4 = new SqliteCommand(queryString, conn);
                cmd4.Parameters.AddWithValue("@payto", payToDateFirst);
                cmd4.Parameters.AddWithValue("@hhni", hhni);
                cmd4.Parameters.AddWithValue("@snoi", snoi);
                cmd4.ExecuteNonQuery();
                // 寫入租用車位，日誌
                string hLog = "租用車位 " + seatTag;
                queryString = "insert into houselog (hhn,t,note,addtime) values(@hhni,30,@hlog,datetime('now', 'localtime'))";
                SqliteCommand cmd5 = new SqliteCommand(queryString, conn);
                cmd5.Parameters.AddWithValue("@hhni", hhni);
                cmd5.Parameters.AddWithValue("@hlog", hLog);
                cmd5.ExecuteNonQuery();
            }
            dataRdr.Close();
            cmd.Dispose();
            
            return 1;
        }
        /// <summary>
        /// Removes all rows from the three super tables and keeps the tables themselves.
        /// </summary>
        public static void ClearSuperTable()
        {
            string queryString = "delete from supererr";
            SqliteCommand cmd = new SqliteCommand(queryString, conn);
            cmd.ExecuteNonQuery();
            
            queryString = "delete from superlog";
            SqliteCommand cmd2 = new SqliteCommand(queryString, conn);
            cmd2.ExecuteNonQuery();
            
            queryString = "delete from supermain";
            SqliteCommand cmd3 = new SqliteCommand(queryString, conn);
            cmd3.ExecuteNonQuery();
        }
        /// <summary>
        /// Resets every household's `gold` balance to 0 and always returns 1.
        /// </summary>
        public static int HouseGoldBeZero()
        {
            string queryStr = "update housemain set gold=0";
            SqliteCommand execCmd = new SqliteCommand(queryStr, conn);
            execCmd.ExecuteNonQuery();
            return 1;
        }
		/// <summary>
		/// Returns false and changes nothing if `subsistmain` already exists. Otherwise it creates
		/// `subsistmain` and `subsistpack` and returns true.
		/// </summary>
		public static bool CheckHaveTableSubsistMain()
        {
            string tableName = "subsistmain";
            bool has_subsistmain = TableExists(tableName);
            if (has_subsistmain == true)
                return false;
            // 1. 生活補助主表
            if (has_subsistmain == false)
            {
                string queryString = @"CREATE TABLE subsistmain (
                                        idx INTEGER NOT NULL UNIQUE,
                                        cn TEXT,
                                        gold INTEGER DEFAULT 0,
                                        addtime INTEGER,
                                        ctime INTEGER,
                                        state INTEGER DEFAULT 0,
                                        PRIMARY KEY(idx AUTOINCREMENT)
                                    );";
                SqliteCommand cmd20 = new SqliteCommand(queryString, conn);
                cmd20.ExecuteNonQuery();
            }

            // 3. 生活補助明細表
            string cmdStr = "CREATE TABLE subsistpack (idx   INTEGER NOT NULL UNIQUE,oidx  INTEGER DEFAULT 0,ns INTEGER DEFAULT 0,gs INTEGER DEFAULT 0,ttime INTEGER DEFAULT 0,icno TEXT,surplus INTEGER DEFAULT 0,pay INTEGER DEFAULT 0,quota INTEGER DEFAULT 0,cash INTEGER DEFAULT 0, PRIMARY KEY(idx AUTOINCREMENT));";
            SqliteCommand cmd = new SqliteCommand(cmdStr, conn);
            cmd.ExecuteNonQuery();
            
            return true;
        }
        static bool TableExists(string tableName)
        {
            string query = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name;";
            using (var command = new SqliteCommand(query, conn))
            {
                command.Parameters.AddWithValue("@name", tableName);
                var result = command.ExecuteScalar();
                // `ExecuteScalar` returns null when no row matches, so a missing table gives
                // false.
                return result != null && result.ToString() == tableName;
            }
        }
        /// <summary>
        /// One-time cleanup guarded by a `cfgs` row of type 'fixbug'. If that row exists, the
        /// method returns without changes.
        /// </summary>
        public static void RunFixBug()
        {
            string query = "SELECT b1 from cfgs where cfgtype='fixbug'";
            SqliteCommand cmd = new SqliteCommand(query, conn);
            SqliteDataReader reader = cmd.ExecuteReader();
            if (reader.HasRows) {
                reader.Close();
                cmd.Dispose();
                return;
            }
            string[] commands = new string[4];
            commands[0] = "delete from supermain";
            commands[1] = "delete from superlog";
            commands[2] = "delete from supererr";
            // The marker is inserted last. If one of the deletes throws, no marker is written and
            // the cleanup runs again on the next call.
            commands[3] = "insert into cfgs (b1,cfgtype) values(1,'fixbug')"; 
            for (int i = 0; i < 4; i++) {            
                SqliteCommand cmd_update = new SqliteCommand(commands[i], conn);
                cmd_update.ExecuteNonQuery();
            }
        }
        public static void FixTable1()
        {
            // 檢查 income 是否含 n1，沒有的話就新增
            string checkQuery = "PRAGMA table_info(income)";
            bool hasN1Column = false;
            using (SqliteCommand cmd = new SqliteCommand(checkQuery, conn))
            {
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string columnName = reader["name"].ToString();
                        if (columnName == "n1")
                        {
                            hasN1Column = true;
                            break;
                        }
                    }
                }
            }
            if (hasN1Column == false) {
                // 如果 income 沒有 n1，就新增
                string alterQuery = "ALTER TABLE income ADD COLUMN n1 VARCHAR(40)";
                using (SqliteCommand alterCmd = new SqliteCommand(alterQuery, conn)) {
                    alterCmd.ExecuteNonQuery();
                }
            }
            FixTable2();
        }
        public static void FixTable2()
        {
            // 檢查 outlay 是否含 isde、dno、dtime，沒有的話就新增
            string checkQuery = "PRAGMA table_info(outlay)";
            bool hasColumn = false;
            // `checkCols[i]` and `alterCommands[i]` must refer to the same column, because the
            // loop pairs them by index.
            string[] checkCols = { "isde", "dno", "dtime"};
            string[] alterCommands = { 
                "ALTER TABLE outlay ADD COLUMN isde INTEGER default 0", 
                "ALTER TABLE outlay ADD COLUMN dno INTEGER default 0", 
                "ALTER TABLE outlay ADD COLUMN dtime INTEGER" };
            for(int i=0; i<3; i++)
            {
                hasColumn = false;
                // The table info is read again for each column, so each check sees any column
                // added in an earlier iteration.
                using (SqliteCommand cmd = new SqliteCommand(checkQuery, conn))
                {
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string columnName = reader["name"].ToString();
                            if (columnName == checkCols[i])
                            {
                                hasColumn = true;
                                break;
                            }
                        }
                    }
                }
                if (hasColumn == false)
                {
                    // 新增
                    string alterQuery = alterCommands[i];
                    using (SqliteCommand alterCmd = new SqliteCommand(alterQuery, conn))
                    {
                        alterCmd.ExecuteNonQuery();
                    }
                }
            }
            string tableName = "outlayedpack";
            bool tableExists = TableExists(tableName);
            // An existing `outlayedpack` ends the method. Only the table's existence is checked,
            // not its columns.
            if (tableExists) return;
            if (tableExists == false)
            {
                string queryString = @"CREATE TABLE outlayedpack (
                                        idx INTEGER NOT NULL UNIQUE,
                                        ns INTEGER DEFAULT 0,gs INTEGER DEFAULT 0,
                                        ttime INTEGER,
                                        icno TEXT,
                                        PRIMARY KEY(idx AUTOINCREMENT)
                                    );";
                SqliteCommand cmd20 = new SqliteCommand(queryString, conn);
                cmd20.ExecuteNonQuery();
            }
        }
        public static void FixTable3()
        {
            string checkQuery = "PRAGMA table_info(cfgs)";
            bool hasColumn = false;
            string[] checkCols = { "v13", "v14", "v15" };
            string[] alterCommands = { "ALTER TABLE cfgs ADD COLUMN v13 TEXT", "ALTER TABLE cfgs ADD COLUMN v14 TEXT", "ALTER TABLE cfgs ADD COLUMN v15 TEXT" };
            for (int i = 0; i < 3; i++) {
                hasColumn = false;
                using (SqliteCommand cmd = new SqliteCommand(checkQuery, conn)) {
                    using (SqliteDataReader reader = cmd.ExecuteReader()) {
                        while (reader.Read()) {
                            string columnName = reader["name"].ToString();
                            if (columnName == checkCols[i]) {
                                hasColumn = true;
                                break;
                            }
                        }
                    }
                }
                if (hasColumn==false) {
                    // 新增
                    string alterQuery = alterCommands[i];
                    using (SqliteCommand alterCmd = new SqliteCommand(alterQuery, conn)) {
                        alterCmd.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// One-time data copy guarded by a `cfgs` row of type 'fixsame'. It needs `outlay.dno`,
        /// `isde` and `dtime` and the `outlayedpack` table, which `FixTable2` creates.
        /// </summary>
        public static void RunFixSameData() {
            string query = "SELECT b1 from cfgs where cfgtype='fixsame'";
            SqliteCommand cmd = new SqliteCommand(query, conn);
            SqliteDataReader reader= cmd.ExecuteReader();
            if (reader.HasRows) {
                reader.Close();
                cmd.Dispose();
                return;
            }
            string[] commands = new string[4];
            // Applies to every `outlay` row: `dno` gets `pno`, `isde` gets `pack`, and `dtime`
            // gets `ptime`.
            commands[0] = "update outlay set dno=pno,isde=pack,dtime=ptime";
            // `outlayedpack` is emptied first so the copy below can reuse the `idx` values from
            // `outlaypack` without key conflicts.
            commands[1] = "delete from outlayedpack";
            commands[2] = "insert into outlayedpack (idx,ns,gs,ttime,icno) select idx,ns,gs,ttime,icno from outlaypack";
            // Written after the copy, so the marker is present only if all three earlier steps ran
            // without error.
            commands[3] = "insert into cfgs (cfgtype,b1) values('fixsame',1)";
            for (int i = 0; i < 4; i++) {
                SqliteCommand cmd_update = new SqliteCommand(commands[i], conn);
                cmd_update.ExecuteNonQuery();
            }
        }
    }
}
