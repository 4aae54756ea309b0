using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{
    // SqliteFunc members for the master data: 戶數, 車位與廠商.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        //===================================== helpers (this file only)

        /// <summary>
        /// Runs a query and returns every row as strings; NULL becomes "".
        /// </summary>
        private static List<string[]> MdRows(SqliteCommand cmd)
        {
            List<string[]> re = new List<string[]>();
            SqliteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string[] row = new string[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = reader.IsDBNull(i) ? "" : reader.GetString(i);
                }
                re.Add(row);
            }
            reader.Close();
            cmd.Dispose();
            return re;
        }

        /// <summary>
        /// A ROC year/month as typed ("113/5") in the stored form "2024-05-01"; "" when empty or
        /// not a year/month.
        /// </summary>
        private static string MdRocYMToTime(string rocYM)
        {
            if (rocYM == null || rocYM.Trim().Length == 0) return "";
            try
            {
                return SqlFunc.IsRocYM(rocYM) ? SqlFunc.RocToTime(rocYM) : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// housemain.idx of a household number, or -1 when the number is empty or unknown.
        /// </summary>
        private static int MdHouseIdx(string hhn)
        {
            if (hhn == null || hhn.Length == 0) return -1;
            int hhni = GetHouseIDFormTag(hhn);
            return hhni < 0 ? -1 : hhni;
        }

        /// <summary>
        /// True when another seat (any idx but snoIdx) already has this number.
        /// </summary>
        private static bool MdSeatNumberTaken(string sno, int snoIdx)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from cfgseat where sno=@sno and idx<>@idx", conn);
            cmd.Parameters.AddWithValue("@sno", sno);
            cmd.Parameters.AddWithValue("@idx", snoIdx);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n > 0;
        }

        //===================================== households 戶數

        // FormSeatBikeP.cs, FormSeatBike.cs, FormHBalance.cs, FormSeatCarP.cs, Form711Keyin.cs, FormSeatCar.cs, FormSeat.cs
        /// <summary>
        /// True when a household has this number.
        /// </summary>
        public static bool CheckHhn(string hhn)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from housemain where hhn=@hhn", conn);
            cmd.Parameters.AddWithValue("@hhn", hhn);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n > 0;
        }

        // FormHouseAdd.cs
        /// <summary>
        /// Monthly fee of a household's own (自有) seats in use: kind 0 the car seats (t 0-3),
        /// kind 1 the motorbike seats (t 4). Each seat costs the fee set for its type plus its own
        /// adjustment (plus), as FormSeatCar shows it.
        /// </summary>
        public static int GetHouseOneSeatFee(int hhni, int kind)
        {
            string sql = "select t,plus from cfgseat where own=0 and stop=0 and hhn=@hhn and " + (kind == 0 ? "t<4" : "t=4");
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@hhn", hhni);
            int sum = 0;
            foreach (string[] row in MdRows(cmd))
            {
                sum += FeeBox.GetCfgSeatFee(0, SqlFunc.GetNumIntNoErr(row[0])) + SqlFunc.GetNumIntNoErr(row[1]);
            }
            return sum;
        }

        // FormHouseMain.cs
        /// <summary>
        /// housemain.idx → monthly cleaning fee of the household's own seats in use (cars and
        /// motorbikes), for the 清潔費 line of the household list. Households without own seats
        /// are left out.
        /// </summary>
        public static Dictionary<int, int> GetHouseSeatFees()
        {
            Dictionary<int, int> re = new Dictionary<int, int>();
            SqliteCommand cmd = new SqliteCommand("select hhn,t,plus from cfgseat where own=0 and stop=0 and hhn>=0 and t<=4", conn);
            foreach (string[] row in MdRows(cmd))
            {
                int hhni = SqlFunc.GetNumIntNoErr(row[0]);
                int fee = FeeBox.GetCfgSeatFee(0, SqlFunc.GetNumIntNoErr(row[1])) + SqlFunc.GetNumIntNoErr(row[2]);
                if (re.ContainsKey(hhni)) re[hhni] += fee;
                else re.Add(hhni, fee);
            }
            return re;
        }

        // FormHouseMain.cs, FormHouseAdd.cs
        /// <summary>
        /// A household balance (housemain.gold) as shown beside 絀額: thousands separators, "+"
        /// for a credit and "-" for arrears.
        /// </summary>
        public static string GetHouseSurplus(int gold)
        {
            return SqlFunc.GetNumTag(gold, true);
        }

        // FormHouseMain.cs
        /// <summary>
        /// The area names in use by households, in the order of the household list (area), for
        /// the left filter of FormHouseMain.
        /// </summary>
        public static List<string> GetLeftSeatNumsHouse()
        {
            List<string> re = new List<string>();
            SqliteCommand cmd = new SqliteCommand("select distinct area from housemain where area<>'' order by area", conn);
            foreach (string[] row in MdRows(cmd)) re.Add(row[0]);
            return re;
        }

        // FormPayList.cs
        /// <summary>
        /// Receipts of a household (kind 0, idx = housemain.idx) or of a seat (kind 1, idx =
        /// cfgseat.idx: the seat is in the receipt's snoi list or in its paid months), oldest
        /// first. Columns 0-29 are those of GetInComes; 30 is the store checkout time x1.
        /// </summary>
        public static List<string[]> GetPayListHouse(int idx, int kind)
        {
            string sql = "SELECT idx,t,an,ino,iname,vno,vtime,hhn,hhni,hde,md,gold,rg,tno,ttime,note,ty,fake,g1,g2,g3,g4,g5,g6,gtime1,gtime2,gtime3,x3,ish,ism,x1 FROM income where ";
            if (kind == 0)
                sql += "hhni=@idx";
            else
                sql += "((','||snoi||',') like ('%,'||@idx||',%') or idx in (select icno from paymonth where t=1 and sno=@idx))";
            sql += " order by vtime,idx";
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            return MdRows(cmd);
        }

        // FormHouseAdd.cs
        /// <summary>
        /// After a household is added or edited: the household numbers are kept trimmed and in
        /// upper case, and a paid-to stamp with a time of day (HouseAdd writes the local time) is
        /// cut to its date, the form the other payto values have.
        /// </summary>
        public static void InitDataHouse()
        {
            SqliteCommand cmd = new SqliteCommand("update housemain set hhn=upper(trim(hhn)) where hhn<>upper(trim(hhn))", conn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            cmd = new SqliteCommand("update housemain set payto=substr(payto,1,10) where length(payto)>10", conn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            cmd = new SqliteCommand("update housemain set payto2=substr(payto2,1,10) where length(payto2)>10", conn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        // FormHouseArea.cs
        /// <summary>
        /// The 20 area (棟區) names, cfgs 'area' v1-v20; "" where unset.
        /// </summary>
        public static string[] GetArea()
        {
            string[] re = new string[20];
            for (int i = 0; i < 20; i++) re[i] = "";
            SqliteCommand cmd = new SqliteCommand("select v1,v2,v3,v4,v5,v6,v7,v8,v9,v10,v11,v12,v13,v14,v15,v16,v17,v18,v19,v20 from cfgs where cfgtype='area' limit 1", conn);
            List<string[]> rows = MdRows(cmd);
            if (rows.Count > 0) rows[0].CopyTo(re, 0);
            return re;
        }

        // FormHouseArea.cs
        /// <summary>
        /// Stores the 20 area names in cfgs 'area' (the row is made when missing).
        /// </summary>
        public static void SetArea(string[] areas)
        {
            string sets = "";
            for (int i = 1; i <= 20; i++) sets += (i > 1 ? "," : "") + "v" + i + "=@v" + i;
            SqliteCommand cmd = new SqliteCommand("update cfgs set " + sets + " where cfgtype='area'", conn);
            for (int i = 0; i < 20; i++) cmd.Parameters.AddWithValue("@v" + (i + 1), i < areas.Length && areas[i] != null ? areas[i] : "");
            int n = cmd.ExecuteNonQuery();
            if (n == 0)
            {
                cmd.CommandText = "insert into cfgs (cfgtype,v1,v2,v3,v4,v5,v6,v7,v8,v9,v10,v11,v12,v13,v14,v15,v16,v17,v18,v19,v20) values ('area',@v1,@v2,@v3,@v4,@v5,@v6,@v7,@v8,@v9,@v10,@v11,@v12,@v13,@v14,@v15,@v16,@v17,@v18,@v19,@v20)";
                cmd.ExecuteNonQuery();
            }
            cmd.Dispose();
        }

        //===================================== seats 車位

        // The 15 columns of a seat row in the car and bike lists (FormCar/FormBike HtmlMakePanelOne):
        // [0] own [1] t [2] sno [3] hhn [4] cn [5] phone [6] payto [7] stop [8-13] c1-c6 [14] note.
        private const string MdSeatListSql = "SELECT idx,own,t,sno,hhn,cn,phone,payto,stop,c1,c2,c3,c4,c5,c6,note FROM cfgseat where ";

        private static Dictionary<int, string[]> MdSeatList(string where)
        {
            SqliteCommand cmd = new SqliteCommand(MdSeatListSql + where + " order by NaturalSort(sno)", conn);
            Dictionary<int, string[]> re = new Dictionary<int, string[]>();
            foreach (string[] row in MdRows(cmd))
            {
                string[] v = new string[15];
                Array.Copy(row, 1, v, 0, 15);
                re[SqlFunc.GetNumIntNoErr(row[0])] = v;
            }
            return re;
        }

        // FormRent.cs, FormCar.cs
        /// <summary>
        /// Car seats by the FormCar filter: 0 all, 1 flat (平面, t 0-1), 2 mechanical (機械, t
        /// 2-3), 3 own (自有), 4 public (公設), 5 empty (no household). FormRent asks 18 for the
        /// other (kind 2) seats and 19 for the empty ones among them. Keyed by cfgseat.idx.
        /// </summary>
        public static Dictionary<int, string[]> GetListSeat(int sqlType)
        {
            switch (sqlType)
            {
                case 1: return MdSeatList("t<2");
                case 2: return MdSeatList("t>1 and t<4");
                case 3: return MdSeatList("own=0 and t<4");
                case 4: return MdSeatList("own=1 and t<4");
                case 5: return MdSeatList("hhn<0 and t<4");
                case 18: return MdSeatList("own=2");
                case 19: return MdSeatList("own=2 and hhn<0");
                default: return MdSeatList("t<4");
            }
        }

        // FormBike.cs
        /// <summary>
        /// Motorbike seats (t 4) by the FormBike filter: 0 all, 1 own, 2 public, 3 empty.
        /// </summary>
        public static Dictionary<int, string[]> GetListSeatBike(int sqlType)
        {
            switch (sqlType)
            {
                case 1: return MdSeatList("t=4 and own=0");
                case 2: return MdSeatList("t=4 and own=1");
                case 3: return MdSeatList("t=4 and hhn<0");
                default: return MdSeatList("t=4");
            }
        }

        // FormHouseAdd.cs
        /// <summary>
        /// cfgseat.idx of a seat number, or -1.
        /// </summary>
        public static int GetSeatIDFormTag(string sno)
        {
            SqliteCommand cmd = new SqliteCommand("select idx from cfgseat where sno=@sno limit 1", conn);
            cmd.Parameters.AddWithValue("@sno", sno);
            object o = cmd.ExecuteScalar();
            cmd.Dispose();
            return o == null ? -1 : Convert.ToInt32(o);
        }

        // FormHouseAdd.cs
        /// <summary>
        /// Number of seats in a '/'-separated seat list ("A1/A2" gives 2, "" gives 0).
        /// </summary>
        public static int GetSeatNum(string sno)
        {
            if (sno == null) return 0;
            return sno.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        // FormPayList.cs, FormInComeMain.PreviewAndSettle.cs
        /// <summary>
        /// The seat number of a cfgseat.idx, or "".
        /// </summary>
        public static string GetSeatTagFormID(int snoi)
        {
            SqliteCommand cmd = new SqliteCommand("select sno from cfgseat where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", snoi);
            object o = cmd.ExecuteScalar();
            cmd.Dispose();
            return o == null || o is DBNull ? "" : Convert.ToString(o);
        }

        // FormHouseAdd.cs
        /// <summary>
        /// Splits a '/'-separated seat list by seat type: [1] the seats whose type is kind, [0]
        /// the others (kind 1 parts 平面一般 from 平面子母, kind 3 機械升降 from 機械循環). Each part
        /// is '/'-separated again.
        /// </summary>
        public static string[] HouseSeatSplit(string seats, int kind)
        {
            string[] re = new string[2] { "", "" };
            foreach (string s in (seats ?? "").Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries))
            {
                SqliteCommand cmd = new SqliteCommand("select t from cfgseat where sno=@sno limit 1", conn);
                cmd.Parameters.AddWithValue("@sno", s);
                object o = cmd.ExecuteScalar();
                cmd.Dispose();
                int part = (o != null && Convert.ToInt32(o) == kind) ? 1 : 0;
                re[part] += (re[part].Length > 0 ? "/" : "") + s;
            }
            return re;
        }

        // FormHouseAdd.cs
        /// <summary>
        /// The seats of a '/'-separated list that are already registered to another household
        /// than hhn: [seat number, that household's number] each.
        /// </summary>
        public static List<string[]> SeatCheckHouse(string seats, string hhn)
        {
            List<string[]> re = new List<string[]>();
            foreach (string s in (seats ?? "").Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries))
            {
                SqliteCommand cmd = new SqliteCommand("select s.sno,h.hhn from cfgseat s,housemain h where s.hhn=h.idx and s.sno=@sno and h.hhn<>@hhn", conn);
                cmd.Parameters.AddWithValue("@sno", s);
                cmd.Parameters.AddWithValue("@hhn", hhn);
                re.AddRange(MdRows(cmd));
            }
            return re;
        }

        // FormSeatBike.cs, FormSeatCar.cs
        /// <summary>
        /// Adds (arps[0] = -1) or updates an own seat: [1] number, [2] own, [3] type, [4]
        /// household number, [5] fee adjustment, [6] note, [7-12] c1-c6. A new seat counts as paid
        /// to last month. Returns the seat's idx, -1 when the number is taken, -2 on failure.
        /// </summary>
        public static int SaveSeatCar(string[] arps)
        {
            int snoIdx = SqlFunc.GetNumIntNoErr(arps[0]);
            if (MdSeatNumberTaken(arps[1], snoIdx)) return -1;
            try
            {
                string sql;
                if (snoIdx < 0)
                    sql = "insert into cfgseat (own,t,sno,hhn,plus,note,c1,c2,c3,c4,c5,c6,payto,payto2) values (@own,@t,@sno,@hhn,@plus,@note,@c1,@c2,@c3,@c4,@c5,@c6,@payto,@payto)";
                else
                    sql = "update cfgseat set own=@own,t=@t,sno=@sno,hhn=@hhn,plus=@plus,note=@note,c1=@c1,c2=@c2,c3=@c3,c4=@c4,c5=@c5,c6=@c6 where idx=@idx";
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@idx", snoIdx);
                cmd.Parameters.AddWithValue("@own", SqlFunc.GetNumIntNoErr(arps[2]));
                cmd.Parameters.AddWithValue("@t", SqlFunc.GetNumIntNoErr(arps[3]));
                cmd.Parameters.AddWithValue("@sno", arps[1]);
                cmd.Parameters.AddWithValue("@hhn", MdHouseIdx(arps[4]));
                cmd.Parameters.AddWithValue("@plus", SqlFunc.GetNumIntNoErr(arps[5]));
                cmd.Parameters.AddWithValue("@note", arps[6] ?? "");
                for (int i = 0; i < 6; i++) cmd.Parameters.AddWithValue("@c" + (i + 1), arps[7 + i] ?? "");
                cmd.Parameters.AddWithValue("@payto", SqlFunc.TimeAddMonth(-1));
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return snoIdx < 0 ? MdLastRowId() : snoIdx;
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("SaveSeatCar:" + ex.Message, 900);
                return -2;
            }
        }

        // FormSeatBikeP.cs, FormSeatCarP.cs
        /// <summary>
        /// Adds (arps[0] = -1) or updates a public (or own) seat: [1] number, [2] own, [3] type,
        /// [4] stop, [5] household number, [6]/[7] lease start/end (ROC year/month), [8] rent
        /// adjustment, [9] note, [10-15] c1-c6. A new seat counts as paid to last month. Returns
        /// the seat's idx, -1 when the number is taken, -2 on failure.
        /// </summary>
        public static int SaveSeatCarP(string[] arps)
        {
            int snoIdx = SqlFunc.GetNumIntNoErr(arps[0]);
            if (MdSeatNumberTaken(arps[1], snoIdx)) return -1;
            try
            {
                string sql;
                if (snoIdx < 0)
                    sql = "insert into cfgseat (own,t,sno,stop,hhn,hires,hiree,plus,note,c1,c2,c3,c4,c5,c6,payto,payto2) values (@own,@t,@sno,@stop,@hhn,@hires,@hiree,@plus,@note,@c1,@c2,@c3,@c4,@c5,@c6,@payto,@payto)";
                else
                    sql = "update cfgseat set own=@own,t=@t,sno=@sno,stop=@stop,hhn=@hhn,hires=@hires,hiree=@hiree,plus=@plus,note=@note,c1=@c1,c2=@c2,c3=@c3,c4=@c4,c5=@c5,c6=@c6 where idx=@idx";
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@idx", snoIdx);
                cmd.Parameters.AddWithValue("@sno", arps[1]);
                cmd.Parameters.AddWithValue("@own", SqlFunc.GetNumIntNoErr(arps[2]));
                cmd.Parameters.AddWithValue("@t", SqlFunc.GetNumIntNoErr(arps[3]));
                cmd.Parameters.AddWithValue("@stop", SqlFunc.GetNumIntNoErr(arps[4]));
                cmd.Parameters.AddWithValue("@hhn", MdHouseIdx(arps[5]));
                cmd.Parameters.AddWithValue("@hires", MdRocYMToTime(arps[6]));
                cmd.Parameters.AddWithValue("@hiree", MdRocYMToTime(arps[7]));
                cmd.Parameters.AddWithValue("@plus", SqlFunc.GetNumIntNoErr(arps[8]));
                cmd.Parameters.AddWithValue("@note", arps[9] ?? "");
                for (int i = 0; i < 6; i++) cmd.Parameters.AddWithValue("@c" + (i + 1), arps[10 + i] ?? "");
                cmd.Parameters.AddWithValue("@payto", SqlFunc.TimeAddMonth(-1));
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return snoIdx < 0 ? MdLastRowId() : snoIdx;
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("SaveSeatCarP:" + ex.Message, 900);
                return -2;
            }
        }

        // FormSeat.cs
        /// <summary>
        /// Adds (arps[0] = -1) or updates an other (kind 2, own 2, t 5) seat: [1] number, [2]
        /// name, [3] stop (0 in use, 1 stopped), [4] household number, [5]/[6] start/end (ROC
        /// year/month), [7] rent, [8] note. Returns the seat's idx, -1 when the number is taken,
        /// -2 on failure.
        /// </summary>
        public static int SaveSeatOther(string[] arps)
        {
            int snoIdx = SqlFunc.GetNumIntNoErr(arps[0]);
            if (MdSeatNumberTaken(arps[1], snoIdx)) return -1;
            try
            {
                string sql;
                if (snoIdx < 0)
                    sql = "insert into cfgseat (own,t,sno,sname,stop,hhn,hires,hiree,plus,note,payto,payto2) values (2,5,@sno,@sname,@stop,@hhn,@hires,@hiree,@plus,@note,@payto,@payto)";
                else
                    sql = "update cfgseat set sno=@sno,sname=@sname,stop=@stop,hhn=@hhn,hires=@hires,hiree=@hiree,plus=@plus,note=@note where idx=@idx";
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@idx", snoIdx);
                cmd.Parameters.AddWithValue("@sno", arps[1]);
                cmd.Parameters.AddWithValue("@sname", arps[2] ?? "");
                cmd.Parameters.AddWithValue("@stop", SqlFunc.GetNumIntNoErr(arps[3]));
                cmd.Parameters.AddWithValue("@hhn", MdHouseIdx(arps[4]));
                cmd.Parameters.AddWithValue("@hires", MdRocYMToTime(arps[5]));
                cmd.Parameters.AddWithValue("@hiree", MdRocYMToTime(arps[6]));
                cmd.Parameters.AddWithValue("@plus", SqlFunc.GetNumIntNoErr(arps[7]));
                cmd.Parameters.AddWithValue("@note", arps[8] ?? "");
                cmd.Parameters.AddWithValue("@payto", SqlFunc.TimeAddMonth(-1));
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return snoIdx < 0 ? MdLastRowId() : snoIdx;
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("SaveSeatOther:" + ex.Message, 900);
                return -2;
            }
        }

        private static int MdLastRowId()
        {
            SqliteCommand cmd = new SqliteCommand("select last_insert_rowid()", conn);
            int re = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return re;
        }

        //===================================== vendors and customers 廠商

        // GetComInfo/GetComList layout: [0] idx [1] ctype [2..20] the 19 SaveCompany fields
        // [21] addtime [22] hide.
        private const string MdComCols = "idx,ctype,cns,cman,tel,stime,etime,fixname,fixgold,ptype,bank,breach,accno,fullname,f12,f13,f14,f15,email,f17,f18,addtime,hide";
        private static readonly string[] MdComFields = { "cns", "cman", "tel", "stime", "etime", "fixname", "fixgold", "ptype", "bank", "breach", "accno", "fullname", "f12", "f13", "f14", "f15", "email", "f17", "f18" };

        // FormCompanyAdd.cs
        /// <summary>
        /// How many other live vendors (not idx, not deleted) use this short name.
        /// </summary>
        public static int GetComCnsCount(string cname, int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from cfgcoms where cns=@cns and idx<>@idx and del=0", conn);
            cmd.Parameters.AddWithValue("@cns", cname);
            cmd.Parameters.AddWithValue("@idx", idx);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n;
        }

        // FormCBalance.cs, FormCGet.cs
        /// <summary>
        /// A customer's bills not yet received (outlay rows of the vendor with pay=0): [0] idx
        /// [1] vtime [2] item [3] amount.
        /// </summary>
        public static List<string[]> GetComGetList(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select idx,vtime,cn,gold from outlay where cid=@cid and pay=0 order by vtime,idx", conn);
            cmd.Parameters.AddWithValue("@cid", idx);
            return MdRows(cmd);
        }

        // FormOutLayed.cs, FormCBalance.cs, GlobalState.cs, FormCompanyAdd.cs, FormOutlay.cs
        /// <summary>
        /// One vendor in the layout above; every entry "" when idx is unknown.
        /// </summary>
        public static string[] GetComInfo(int idx)
        {
            string[] re = new string[23];
            for (int i = 0; i < re.Length; i++) re[i] = "";
            SqliteCommand cmd = new SqliteCommand("select " + MdComCols + " from cfgcoms where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            List<string[]> rows = MdRows(cmd);
            if (rows.Count > 0) re = rows[0];
            return re;
        }

        // FormCompany.cs
        /// <summary>
        /// Live vendors: sqlType 0 those shown (廠商列表), 1 the hidden ones (隱藏); payables first.
        /// </summary>
        public static List<string[]> GetComList(int sqlType)
        {
            SqliteCommand cmd = new SqliteCommand("select " + MdComCols + " from cfgcoms where del=0 and hide=@hide order by ctype,idx", conn);
            cmd.Parameters.AddWithValue("@hide", sqlType == 1 ? 1 : 0);
            return MdRows(cmd);
        }

        // FormCPay.cs, FormCBalance.cs
        /// <summary>
        /// A vendor's bills (outlay rows of the vendor): [0] idx [1] vtime [2] item [3] amount
        /// [4] pay method.
        /// </summary>
        public static List<string[]> GetComPayList(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select idx,vtime,cn,gold,ptype from outlay where cid=@cid order by vtime,idx", conn);
            cmd.Parameters.AddWithValue("@cid", idx);
            return MdRows(cmd);
        }

        // FormCPay.cs
        /// <summary>
        /// The item lines of one bill (outlaynote of outlay idx): [0] text [1] amount.
        /// </summary>
        public static List<string[]> GetComPayListNote(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select cn,gold from outlaynote where oidx=@oidx order by n,idx", conn);
            cmd.Parameters.AddWithValue("@oidx", idx);
            return MdRows(cmd);
        }

        // FormCompanyAdd.cs
        /// <summary>
        /// Number of bills (outlay rows) recorded for the vendor.
        /// </summary>
        public static int GetComPayReCord(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("select count(*) from outlay where cid=@cid", conn);
            cmd.Parameters.AddWithValue("@cid", idx);
            int n = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            return n;
        }

        // FormCBalance.cs
        /// <summary>
        /// Balance overview (使用記錄): sqlType 0 the shown vendors, 1 the hidden ones; [0] idx [1]
        /// ctype [2] short name [3]/[4] contract start/end [5] contact [6] phone [7] total of the
        /// bills not yet paid or received.
        /// </summary>
        public static List<string[]> GetComSums(int sqlType)
        {
            SqliteCommand cmd = new SqliteCommand("select c.idx,c.ctype,c.cns,c.stime,c.etime,c.cman,c.tel,(select ifnull(sum(o.gold),0) from outlay o where o.cid=c.idx and o.pay=0) from cfgcoms c where c.del=0 and c.hide=@hide order by c.ctype,c.idx", conn);
            cmd.Parameters.AddWithValue("@hide", sqlType == 1 ? 1 : 0);
            List<string[]> rows = MdRows(cmd);
            foreach (string[] row in rows) row[7] = SqlFunc.GetNumTag(row[7]);
            return rows;
        }

        // FormCompanyAdd.cs
        /// <summary>
        /// Deletes a vendor: the row stays, marked del=1, so its past bills keep their name.
        /// </summary>
        public static void DelCompany(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("update cfgcoms set del=1 where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        // FormCompanyAdd.cs
        public static void HideCompany(int idx, bool hide)
        {
            SqliteCommand cmd = new SqliteCommand("update cfgcoms set hide=@hide where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@hide", hide ? 1 : 0);
            cmd.Parameters.AddWithValue("@idx", idx);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        // FormCompanyAdd.cs
        /// <summary>
        /// Adds (idx -1) or updates a vendor: kind 0 payable, 1 receivable; contents[0..18] go to
        /// the 19 fields in GetComInfo order. Returns the vendor's idx, or -1 on failure.
        /// </summary>
        public static int SaveCompany(string[] contents, int kind, int idx)
        {
            try
            {
                string sql;
                if (idx < 0)
                    sql = "insert into cfgcoms (ctype," + string.Join(",", MdComFields) + ",hide,del,addtime) values (@ctype,@" + string.Join(",@", MdComFields) + ",0,0,datetime('now','localtime'))";
                else
                {
                    sql = "update cfgcoms set ";
                    for (int i = 0; i < MdComFields.Length; i++) sql += (i > 0 ? "," : "") + MdComFields[i] + "=@" + MdComFields[i];
                    sql += " where idx=@idx";
                }
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@idx", idx);
                cmd.Parameters.AddWithValue("@ctype", kind);
                for (int i = 0; i < MdComFields.Length; i++)
                {
                    string v = i < contents.Length && contents[i] != null ? contents[i] : "";
                    if (MdComFields[i] == "fixgold" || MdComFields[i] == "ptype")
                        cmd.Parameters.AddWithValue("@" + MdComFields[i], SqlFunc.GetNumIntNoErr(v));
                    else
                        cmd.Parameters.AddWithValue("@" + MdComFields[i], v);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return idx < 0 ? MdLastRowId() : idx;
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("SaveCompany:" + ex.Message, 900);
                return -1;
            }
        }

        // FormCBalance.cs
        /// <summary>
        /// Marks a customer's bill (outlay idx) received. 1, or -1 when there is no such bill.
        /// </summary>
        public static int SetCBalanceGet(int idx)
        {
            return MdSetOutlayPaid(idx);
        }

        // FormCBalance.cs
        /// <summary>
        /// Marks a vendor's bill (outlay idx) paid. 1, or -1 when there is no such bill.
        /// </summary>
        public static int SetCBalancePay(int idx)
        {
            return MdSetOutlayPaid(idx);
        }

        private static int MdSetOutlayPaid(int idx)
        {
            SqliteCommand cmd = new SqliteCommand("update outlay set pay=1 where idx=@idx", conn);
            cmd.Parameters.AddWithValue("@idx", idx);
            int n = cmd.ExecuteNonQuery();
            cmd.Dispose();
            return n > 0 ? 1 : -1;
        }
    }
}
