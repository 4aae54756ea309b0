/*
 * Reads and writes setup data in a SQLite database through the class's shared connection conn:
 * house rows in housemain, seat rows in cfgseat, and bank rows in cfgbank with a banklog history.
 * Each numbered task has a Load/Check/Save/CheckTaskNum/GetTaskInfo group. Load turns slot numbers
 * into string arrays in the column order Save reads back. Check reports duplicated values,
 * CheckTaskNum compares a row count with a limit from cfgapp, and GetTaskInfo formats a progress
 * label. Seat rows share one table and are split by t (the Car methods and task 12 use t<4, the
 * Bike methods and task 13 use t=4) and, for tasks 12 and 13, by idx offsets of 10000 and 20000.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{

  internal static partial class SqliteFunc
  {
    //主畫面
    public static List<string[]> GetTaskMainCar()
    {
      // Returns one page of up to 10 rows with own = 1 and t below 4, ordered by idx. The page
      // number comes from GetTaskMainPageNoCar and becomes a row offset of pageno*10.
      int pageno = GetTaskMainPageNoCar();
      List<string[]> dats = new List<string[]>();
      SqliteCommand cmd = new SqliteCommand("select idx, t, sno, hhn, payto from cfgseat where own = 1 and t<4 order by idx limit 10 offset @offset", conn);
      cmd.Parameters.AddWithValue("@offset", pageno * 10);
      SqliteDataReader rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        string[] tmp = new string[5];
        for (int i = 0; i < tmp.Length; i++)
        {
          // A NULL column reaches the caller as "" instead of null, so every returned array holds
          // five strings.
          if (rdr.IsDBNull(i))
          {
            tmp[i] = "";
          }
          else
          {
            tmp[i] = rdr.GetString(i);
          }
        }
        dats.Add(tmp);
      }
      rdr.Close();
      cmd.Dispose();
      return dats;
    }

    //bike
    public static int GetTaskMainPageNoBike()
    {
      // Turns the count of rows with own = 1 and t = 4 into a zero-based page index by integer
      // division, so the bike list opens on its last page. For example, 25 rows give 25/10 = 2,
      // then offset 20, then a page of 5 rows. A count of 0 gives page 0.
      int ret = 0;
      SqliteCommand cmd = new SqliteCommand("select count(*) from cfgseat where own = 1  and t=4", conn);
      SqliteDataReader rdr = cmd.ExecuteReader();
      rdr.Read();
      if (rdr.GetInt32(0) == 0)
      {
        ret = 0;
      }
      else
      {
        ret = rdr.GetInt32(0) / 10;
      }
      rdr.Close();
      cmd.Dispose();
      return ret;
    }

    public static List<string[]> GetTaskMainBike()
    {
      // Same paging and NULL handling as GetTaskMainCar, restricted to t = 4, with the page taken
      // from GetTaskMainPageNoBike.
      int pageno = GetTaskMainPageNoBike();
      List<string[]> dats = new List<string[]>();
      SqliteCommand cmd = new SqliteCommand("select idx, t, sno, hhn, payto from cfgseat where own = 1 and t=4 order by idx limit 10 offset @offset", conn);
      cmd.Parameters.AddWithValue("@offset", pageno * 10);
      SqliteDataReader rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        string[] tmp = new string[5];
        for (int i = 0; i < tmp.Length; i++)
        {
          if (rdr.IsDBNull(i))
          {
            tmp[i] = "";
          }
          else
          {
            tmp[i] = rdr.GetString(i);
          }
        }
        dats.Add(tmp);
      }
      rdr.Close();
      cmd.Dispose();
      return dats;
    }


    //task11
    public static Dictionary<int, string[]> LoadTask11(int[] dats)
    {
      // Maps each requested housemain idx to its ten columns in the order usetype, hhn, cta1, hs,
      // n1..n5, payto. This is the same order SaveTask11 reads from dat[0..9], so a loaded map can
      // be edited and saved back.
      Dictionary<int, string[]> ret = new Dictionary<int, string[]>();
      try
      {
        for (int i = 0; i < dats.Length; i++)
        {
          SqliteCommand cmd = null;
          cmd = new SqliteCommand(@"SELECT usetype,hhn,cta1,hs,n1,n2,n3,n4,n5,payto FROM housemain where idx=@v1", conn);
          cmd.Parameters.AddWithValue("@v1", dats[i]);
          SqliteDataReader rdr = cmd.ExecuteReader();
          // An idx with no row still gets an entry of ten empty strings, so every requested id has
          // an entry unless an error stops the loop.
          if (rdr.HasRows)
          {
            rdr.Read();
            string[] ts = new string[10];
            for (int j = 0; j < 10; j++)
            {
              ts[j] = rdr.GetString(j);
            }
            // Dictionary.Add throws on a repeated id. That exception, like any database error, is
            // caught below and logged with code 1002, and the map built up to that point is
            // returned.
            ret.Add(dats[i], ts);
          }
          else
          {
            string[] ts = new string[10];
            for (int j = 0; j < 10; j++)
            {
              ts[j] = "";
            }
            ret.Add(dats[i], ts);
          }
          rdr.Close();
          cmd.Dispose();
        }
      }
      catch (Exception e)
      {
        ErrorFunc.LogError("[LoadTask11失敗]" + e.Message, 1002);
      }
      return ret;


    }

    /// <summary>
    /// Finds hhn values that occur in more than one housemain row and packs them into one string.
    /// It returns "0" when there are none, otherwise "1" followed by ",value" for each one;
    /// duplicates 12 and 15 give "1,12,15".
    /// </summary>
    public static string CheckTask11() {
      SqliteCommand cmd;
      SqliteDataReader rdr;
      cmd = new SqliteCommand("select hhn,count(hhn) as c from housemain group by hhn having c>1", conn);
      rdr = cmd.ExecuteReader();
      string ret="0";
      string tmpret = "";
      while (rdr.Read())
      {
        tmpret += ","+rdr.GetString(0);
      }     
      rdr.Close();
      cmd.Dispose();

      // tmpret is empty only when the query returned no groups, because each group adds at least a
      // comma; its length alone picks the flag.
      if (tmpret.Length > 0)
      {
        ret = "1" + tmpret;
      }
      else
      {
        ret = "0";
      }
      return ret;
    }

    /// <summary>
    /// Returns true when housemain already holds at least as many rows as cfgapp.cmhsize allows. If
    /// cfgapp has several rows, the last one read wins; if it has none, max stays 0 and the result
    /// is true.
    /// </summary>
    public static bool CheckTaskNum11()
    {
      bool ret = false;
      int max = 0;
      SqliteCommand cmd = new SqliteCommand("SELECT cmhsize FROM cfgapp", conn);
      SqliteDataReader rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        max = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();

      int nowpoint = -1;
      cmd = new SqliteCommand("select count(*) from housemain", conn);
      rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        nowpoint = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();




      if (nowpoint >= max) ret = true;
      return ret;
    }

    /// <summary>
    /// Applies edited rows in one transaction. Each row holds tmp[0]=idx, tmp[1]=t, tmp[2]=sno,
    /// tmp[3]=hhn, tmp[4]=payto, the order GetTaskMainCar returns. An edit becomes a delete then an
    /// insert, and the insert names no idx column, so the stored row's idx is whatever the database
    /// assigns rather than the old value.
    /// </summary>
    public static int SaveTaskMainCar(List<String[]> tmps)
    {
      using (SqliteTransaction tran = conn.BeginTransaction())
      {
        try
        {
          foreach (string[] tmp in tmps)
          {
            // A GetNumIntNoErr result above 0 marks an existing row to remove first; a tmp[0]
            // giving 0 or less is treated as new and skips the delete.
            if (SqlFunc.GetNumIntNoErr(tmp[0]) > 0)
            {
              SqliteCommand cmddel = new SqliteCommand(@"delete from cfgseat where idx=@v1", conn);
              cmddel.Transaction = tran;
              cmddel.Parameters.AddWithValue("@v1", tmp[0]);
              cmddel.ExecuteNonQuery();
            }
            // An empty sno leaves the row deleted and not re-added, so blanking tmp[2] on an
            // existing row removes it.
            if (tmp[2].Length > 0)
            {
              SqliteCommand cmdins = new SqliteCommand(@"insert into cfgseat (own,t,sno,hhn,payto,payto2) values(1,@v1,@v2,@v3,@v4,@v5)", conn);
              cmdins.Transaction = tran;
              cmdins.Parameters.AddWithValue("@v1", tmp[1]);
              cmdins.Parameters.AddWithValue("@v2", tmp[2]);
              cmdins.Parameters.AddWithValue("@v3", tmp[3]);
              cmdins.Parameters.AddWithValue("@v4", tmp[4]);
              // payto2 is written with the same value as payto.
              cmdins.Parameters.AddWithValue("@v5", tmp[4]);
              cmdins.ExecuteNonQuery();
            }
          }
          tran.Commit();
        }
        catch (Exception ex)
        {
          // Rollback undoes every delete and insert already made in this batch. The caller only
          // sees -1, and the error goes to the log with code 900.
          tran.Rollback();
          ErrorFunc.LogError("SaveTaskMainCar:" + ex.Message, 900);
          return -1;
        }
      }
      return 1;
    }

    /// <summary>
    /// Same delete-then-insert batch as SaveTaskMainCar, except t is fixed at 4 and tmp[1] is never
    /// read.
    /// </summary>
    public static int SaveTaskMainBike(List<String[]> tmps)
    {
      using (SqliteTransaction tran = conn.BeginTransaction())
      {
        try
        {
          foreach (string[] tmp in tmps)
          {
            if (SqlFunc.GetNumIntNoErr(tmp[0]) > 0)
            {
              SqliteCommand cmddel = new SqliteCommand(@"delete from cfgseat where idx=@v1", conn);
              cmddel.Transaction = tran;
              cmddel.Parameters.AddWithValue("@v1", tmp[0]);
              cmddel.ExecuteNonQuery();
            }
            if (tmp[2].Length > 0)
            {
              SqliteCommand cmdins = new SqliteCommand(@"insert into cfgseat (own,t,sno,hhn,payto,payto2) values(1,4,@v2,@v3,@v4,@v5)", conn);
              cmdins.Transaction = tran;
              cmdins.Parameters.AddWithValue("@v2", tmp[2]);
              cmdins.Parameters.AddWithValue("@v3", tmp[3]);
              cmdins.Parameters.AddWithValue("@v4", tmp[4]);
              cmdins.Parameters.AddWithValue("@v5", tmp[4]);
              cmdins.ExecuteNonQuery();
            }
          }

          tran.Commit();
        }
        catch (Exception ex)
        {
          tran.Rollback();
          ErrorFunc.LogError("SaveTaskMainBike:" + ex.Message, 900);
          return -1;
        }
      }
      return 1;
    }

    /// <summary>
    /// Saves bank settings keyed by cfgbank idx, with Value[0..4] = st, bank, breach, accno, gold,
    /// and rebuilds banklog from the same input in the same transaction.
    /// </summary>
    public static int SaveTaskMainBank(Dictionary<int, string[]> banks)
    {
      using (SqliteTransaction tran = conn.BeginTransaction())
      {
        try
        {
          // banklog is emptied first, so after a commit it holds exactly one row per entry in
          // banks.
          SqliteCommand cmdd = new SqliteCommand("delete from banklog", conn);
          cmdd.Transaction = tran;
          cmdd.ExecuteNonQuery();

          foreach (var kvp in banks)
          {
            // The update only touches existing cfgbank rows: a key with no matching row changes
            // nothing here but still gets a banklog row below. glast is reset to 0 and fixtime is
            // set to local time.
            SqliteCommand cmdu = new SqliteCommand(@"update cfgbank set st=@v1,bank=@v2,breach=@v3,accno=@v4,gold=@v5,glast=0,fixtime=datetime('now', 'localtime') where idx=@idx", conn);
            cmdu.Transaction = tran;
            cmdu.Parameters.AddWithValue("@idx", kvp.Key);
            cmdu.Parameters.AddWithValue("@v1", kvp.Value[0]);
            cmdu.Parameters.AddWithValue("@v2", kvp.Value[1]);
            cmdu.Parameters.AddWithValue("@v3", kvp.Value[2]);
            cmdu.Parameters.AddWithValue("@v4", kvp.Value[3]);
            cmdu.Parameters.AddWithValue("@v5", kvp.Value[4]);
            cmdu.ExecuteNonQuery();

          }

          //log表
          string ymd = SqlFunc.TimeNowYM() + "-01";
          // Every log row gets pno 0 and a logtime built from SqlFunc.TimeNowYM with "-01"
          // appended, so all rows saved within one month share the same logtime.
          foreach (var kvp in banks)
          {
            SqliteCommand cmdi = new SqliteCommand(@"insert into banklog (pno,bno,bank,gold,logtime) values(0,@bno,@bank,@gold,@logtime)", conn);
            cmdi.Transaction = tran;
            cmdi.Parameters.AddWithValue("@bno", kvp.Key);
            cmdi.Parameters.AddWithValue("@bank", kvp.Value[1]);
            cmdi.Parameters.AddWithValue("@gold", kvp.Value[4]);
            cmdi.Parameters.AddWithValue("@logtime", ymd);
            cmdi.ExecuteNonQuery();
          }

          tran.Commit();
        }
        catch (Exception ex)
        {
          tran.Rollback();
          ErrorFunc.LogError("SaveTaskMainBank:" + ex.Message, 900);
          return -1;
        }
      }
      return 1;
    }


    /// <summary>
    /// Inserts or updates housemain rows keyed by idx, where dat follows the LoadTask11 order. Any
    /// failure rolls back the whole batch, logs with code 900, shows the StepTask error and returns
    /// -1.
    /// </summary>
    public static int SaveTask11(Dictionary<int, string[]> dats)
    {
      int ret = -1;
      using (SqliteTransaction tran = conn.BeginTransaction())
      {
        try
        {
          foreach (var kvp in dats)
          {
            string[] dat = kvp.Value;
            // An entry with an empty hhn is skipped, not deleted, so the empty placeholders
            // LoadTask11 makes for missing rows pass through without touching the table.
            if (dat[1].Length == 0)
            {
              continue;
            }

            SqliteCommand cmd = null;
            //先檢查新增或修改
            cmd = new SqliteCommand(@"SELECT  idx FROM housemain where idx=@v1", conn);
            cmd.Transaction = tran;
            cmd.Parameters.AddWithValue("@v1", kvp.Key.ToString());
            SqliteDataReader rdr = cmd.ExecuteReader();
            if (rdr.HasRows)
            { //update
              // The lookup reader is closed and its command disposed before the write command is
              // built, so the following write runs with no open reader.
              rdr.Close();
              cmd.Dispose();
              string sqlupd = "update housemain set usetype=@v1,hhn=@v2,cta1=@v3,owner=@v4,hs=@v5,n1=@v6,n2=@v7,n3=@v8,n4=@v9,n5=@v10,payto=@v11,payto2=@v11 where idx=@v12";

              cmd = new SqliteCommand(sqlupd, conn);

              cmd.Transaction = tran;
              cmd.Parameters.AddWithValue("@v1", dat[0]);
              cmd.Parameters.AddWithValue("@v2", dat[1]);
              cmd.Parameters.AddWithValue("@v3", dat[2]);
              // owner gets the same value as cta1, and payto2 reuses @v11 so it always matches
              // payto.
              cmd.Parameters.AddWithValue("@v4", dat[2]);
              cmd.Parameters.AddWithValue("@v5", dat[3]);
              cmd.Parameters.AddWithValue("@v6", dat[4]);
              cmd.Parameters.AddWithValue("@v7", dat[5]);
              cmd.Parameters.AddWithValue("@v8", dat[6]);
              cmd.Parameters.AddWithValue("@v9", dat[7]);
              cmd.Parameters.AddWithValue("@v10", dat[8]);
              cmd.Parameters.AddWithValue("@v11", dat[9]);
              cmd.Parameters.AddWithValue("@v12", kvp.Key);

              cmd.ExecuteNonQuery();


            }
            else
            { //insert
              rdr.Close();
              cmd.Dispose();

              // The insert supplies idx explicitly, so the row keeps the slot number the caller
              // used, and starts gold at 0; the update path leaves gold unchanged.
              string sqlins = "insert into  housemain (idx,usetype,hhn,cta1,owner,hs,n1,n2,n3,n4,n5,payto,payto2,gold) values(@v12,@v1,@v2,@v3,@v4,@v5,@v6,@v7,@v8,@v9,@v10,@v11,@v11,0)";
              cmd = new SqliteCommand(sqlins, conn);

              cmd.Transaction = tran;
              cmd.Parameters.AddWithValue("@v1", dat[0]);
              cmd.Parameters.AddWithValue("@v2", dat[1]);
              cmd.Parameters.AddWithValue("@v3", dat[2]);
              cmd.Parameters.AddWithValue("@v4", dat[2]);
              cmd.Parameters.AddWithValue("@v5", dat[3]);
              cmd.Parameters.AddWithValue("@v6", dat[4]);
              cmd.Parameters.AddWithValue("@v7", dat[5]);
              cmd.Parameters.AddWithValue("@v8", dat[6]);
              cmd.Parameters.AddWithValue("@v9", dat[7]);
              cmd.Parameters.AddWithValue("@v10", dat[8]);
              cmd.Parameters.AddWithValue("@v11", dat[9]);
              cmd.Parameters.AddWithValue("@v12", kvp.Key);

              cmd.ExecuteNonQuery();

            }


          }
          tran.Commit();

          ret = 1;
        }
        catch (Exception ex)
        {

          tran.Rollback();
          ErrorFunc.LogError(ex.Message, 900);
          ErrorFunc.ShowErr(MessType.StepTask, -1);
          ret = -1;
        }
      }
      return ret;
    }

    //TASK INFO
    public static string GetTaskInfo11()
    {
      // Counts housemain rows and formats them as "已完成 《 n/max 》", with max taken from
      // GlobalState.PublicHouseMax rather than from cfgapp as in CheckTaskNum11. For example, 3
      // rows and a max of 50 give "已完成 《 3/50 》".
      int numnow = 0;
      SqliteCommand cmd = null;
      SqliteDataReader rdr;

      cmd = new SqliteCommand("select count(*) from housemain", conn);
      rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        numnow = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();

      string ret = "已完成 《 "+ numnow.ToString() + "/"+GlobalState.PublicHouseMax.ToString()+" 》";
      return ret;

    }

    /// <summary>
    /// Reads seat slots stored at cfgseat idx = slot + 10000, so slot 3 is row 10003. Each entry
    /// holds t, sno, house tag, payto, the order SaveTask12 expects.
    /// </summary>
    public static Dictionary<int, string[]> LoadTask12(int[] dats)
    {
      Dictionary<int, string[]> ret = new Dictionary<int, string[]>();
      try
      {
        for (int i = 0; i < dats.Length; i++)
        {
          SqliteCommand cmd = null;

          cmd = new SqliteCommand(@"SELECT t,sno,hhn,payto FROM cfgseat where idx=@v1", conn);
          cmd.Parameters.AddWithValue("@v1", dats[i] + 10000);

          SqliteDataReader rdr = cmd.ExecuteReader();

          if (rdr.HasRows)
          {
            rdr.Read();
            string[] ts = new string[4];
            ts[0] = rdr.GetString(0);
            ts[1] = rdr.GetString(1);
            ts[2] = rdr.GetString(2);
            // hhn is stored as a house id and shown as a tag through GetHouseTagFormID; an empty
            // hhn stays empty. Convert.ToInt32 throws on a non-numeric value, which ends the loop
            // through the catch below.
            if (ts[2].Length > 0)
            {
              ts[2] = GetHouseTagFormID(Convert.ToInt32(ts[2]));
            }
            ts[3] = rdr.GetString(3);
            ret.Add(dats[i], ts);
          }
          else
          {
            // A missing row yields t "0" followed by three empty strings.
            string[] ts = new string[4];
            ts[0] = "0";
            for (int j = 1; j < 4; j++)
            {
              ts[j] = "";
            }
            ret.Add(dats[i], ts);
          }
          rdr.Close();
          cmd.Dispose();
        }
      }
      catch (Exception e)
      {
        ErrorFunc.LogError("[LoadTask12失敗]" + e.Message, 1002);
      }


      return ret;
    }

    /// <summary>
    /// Same duplicate report as CheckTask11, but over sno across the whole cfgseat table. Seat rows
    /// of every t and idx band, including those written by SaveTaskMainCar and SaveTaskMainBike,
    /// are compared together.
    /// </summary>
    public static string CheckTask12()
    {
      SqliteCommand cmd;
      SqliteDataReader rdr;
      cmd = new SqliteCommand("select sno,count(sno) as c from cfgseat group by sno having c>1", conn);
      rdr = cmd.ExecuteReader();
      string ret = "0";
      string tmpret = "";
      while (rdr.Read())
      {
        tmpret += "," + rdr.GetString(0);
      }
      rdr.Close();
      cmd.Dispose();

      if (tmpret.Length > 0)
      {
        ret = "1" + tmpret;
      }
      else
      {
        ret = "0";
      }
      return ret;
    }

    /// <summary>
    /// Writes seat slots back at idx = key + 10000 with own = 1. The house tag in dat[2] is turned
    /// back into an id through GetHouseIDFormTag, and entries with an empty sno in dat[1] are
    /// skipped. Error handling matches SaveTask11.
    /// </summary>
    public static int SaveTask12(Dictionary<int, string[]> dats)
    {
      int ret = -1;
      using (SqliteTransaction tran = conn.BeginTransaction())
      {
        try
        {
          foreach (var kvp in dats)
          {
            string[] dat = kvp.Value;
            string sql;
            if (dat[1].Length == 0)
            {
              continue;
            }
            SqliteCommand cmd = null;

            cmd = new SqliteCommand(@"SELECT  idx FROM cfgseat where idx=@v1", conn);
            cmd.Transaction = tran;
            cmd.Parameters.AddWithValue("@v1", (kvp.Key + 10000).ToString());
            SqliteDataReader rdr = cmd.ExecuteReader();
            if (rdr.HasRows)
            { //update
              rdr.Close();
              cmd.Dispose();
              // payto2 is set from the same @v4 as payto, in both the update and the insert.
              sql = "update cfgseat set own=1,t=@v1,sno=@v2,hhn=@v3,payto=@v4,payto2=@v4 where idx=@v12";
              cmd = new SqliteCommand(sql, conn);

              cmd.Transaction = tran;
              cmd.Parameters.AddWithValue("@v1", dat[0]);
              cmd.Parameters.AddWithValue("@v2", dat[1]);
              cmd.Parameters.AddWithValue("@v3", GetHouseIDFormTag(dat[2]));
              cmd.Parameters.AddWithValue("@v4", dat[3]);
              cmd.Parameters.AddWithValue("@v12", kvp.Key + 10000);

              cmd.ExecuteNonQuery();


            }
            else
            { //insert


              rdr.Close();
              cmd.Dispose();

              sql = "insert into  cfgseat (idx,own,t,sno,hhn,payto,payto2) values(@v12,1,@v1,@v2,@v3,@v4,@v4)";
              cmd = new SqliteCommand(sql, conn);

              cmd.Transaction = tran;
              cmd.Parameters.AddWithValue("@v1", dat[0]);
              cmd.Parameters.AddWithValue("@v2", dat[1]);
              cmd.Parameters.AddWithValue("@v3", GetHouseIDFormTag(dat[2]));
              cmd.Parameters.AddWithValue("@v4", dat[3]);
              cmd.Parameters.AddWithValue("@v12", kvp.Key + 10000);

              cmd.ExecuteNonQuery();

            }


          }
          tran.Commit();

          ret = 1;
        }
        catch (Exception ex)
        {
          tran.Rollback();
          ErrorFunc.LogError(ex.Message, 900);
          ErrorFunc.ShowErr(MessType.StepTask, -1);
          ret = -1;
        }
      }
      return ret;
    }

    /// <summary>
    /// Returns true once the count of rows with own = 1 and t below 4 reaches cfgapp.pcarn. That
    /// count covers every such row, whether written by SaveTask12 or by SaveTaskMainCar.
    /// </summary>
    public static bool CheckTaskNum12()
    {
      bool ret = false;
      int max = 0;
      SqliteCommand cmd = new SqliteCommand("SELECT pcarn FROM cfgapp", conn);
      SqliteDataReader rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        max = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();

      int nowpoint = -1;
      cmd = new SqliteCommand("select count(*) from cfgseat where own=1 and t<4", conn);
      rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        nowpoint = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();




      if (nowpoint >= max) ret = true;
      return ret;


    }

    //TASK INFO
    public static string GetTaskInfo12()
    {
      // Counts the same rows as CheckTaskNum12 and formats them against GlobalState.PublicCarMax;
      // 4 rows against 20 give "已完成 《 4/20 》".
      int numnow = 0;
      SqliteCommand cmd = null;
      SqliteDataReader rdr;

      cmd = new SqliteCommand("select count(*) from cfgseat where own=1 and t<4", conn);
      rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        numnow = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();

     

      string ret = "已完成 《 " + numnow.ToString() + "/" +GlobalState.PublicCarMax.ToString()+ " 》";
      return ret;

    }

    /// <summary>
    /// Bike slots live at cfgseat idx = slot + 20000. Each entry holds sno, house tag, payto, and
    /// leaves out t because SaveTask13 always writes 4. A missing row gives three empty strings.
    /// </summary>
    public static Dictionary<int, string[]> LoadTask13(int[] dats)
    {
      Dictionary<int, string[]> ret = new Dictionary<int, string[]>();
      try
      {
        for (int i = 0; i < dats.Length; i++)
        {
          SqliteCommand cmd = null;

          cmd = new SqliteCommand(@"SELECT sno,hhn,payto FROM cfgseat where idx=@v1", conn);
          cmd.Parameters.AddWithValue("@v1", dats[i] + 20000);

          SqliteDataReader rdr = cmd.ExecuteReader();

          if (rdr.HasRows)
          {
            rdr.Read();
            string[] ts = new string[3];
            ts[0] = rdr.GetString(0);
            ts[1] = rdr.GetString(1);
            if (ts[1].Length > 0)
            {
              ts[1] = GetHouseTagFormID(Convert.ToInt32(ts[1]));
            }
            ts[2] = rdr.GetString(2);
            ret.Add(dats[i], ts);
          }
          else
          {
            string[] ts = new string[3];
            ts[0] = "";
            for (int j = 1; j < 3; j++)
            {
              ts[j] = "";
            }
            ret.Add(dats[i], ts);
          }
          rdr.Close();
          cmd.Dispose();
        }
      }
      catch (Exception e)
      {
        ErrorFunc.LogError("[LoadTask13失敗]" + e.Message, 1002);
      }


      return ret;
    }

    /// <summary>
    /// Gives the same result as CheckTask12: duplicated sno values over all of cfgseat, not only t
    /// = 4 rows.
    /// </summary>
    public static string CheckTask13()
    {
      SqliteCommand cmd;
      SqliteDataReader rdr;
      cmd = new SqliteCommand("select sno,count(sno) as c from cfgseat group by sno having c>1", conn);
      rdr = cmd.ExecuteReader();
      string ret = "0";
      string tmpret = "";
      while (rdr.Read())
      {
        tmpret += "," + rdr.GetString(0);
      }
      rdr.Close();
      cmd.Dispose();

      if (tmpret.Length > 0)
      {
        ret = "1" + tmpret;
      }
      else
      {
        ret = "0";
      }
      return ret;
    }

    /// <summary>
    /// Mirrors SaveTask12 in the 20000 band with t fixed at 4. Here the skip test is on dat[0],
    /// because sno is the first field in this layout.
    /// </summary>
    public static int SaveTask13(Dictionary<int, string[]> dats)
    {
      int ret = -1;
      using (SqliteTransaction tran = conn.BeginTransaction())
      {
        try
        {
          foreach (var kvp in dats)
          {
            string[] dat = kvp.Value;
            string sql;
            if (dat[0].Length == 0)
            {
              continue;
            }
            SqliteCommand cmd = null;

            cmd = new SqliteCommand(@"SELECT  idx FROM cfgseat where idx=@v1", conn);
            cmd.Transaction = tran;
            cmd.Parameters.AddWithValue("@v1", (kvp.Key + 20000).ToString());
            SqliteDataReader rdr = cmd.ExecuteReader();
            if (rdr.HasRows)
            { //update
              rdr.Close();
              cmd.Dispose();
              sql = "update cfgseat set own=1,t=4,sno=@v2,hhn=@v3,payto=@v4,payto2=@v4 where idx=@v12";
              cmd = new SqliteCommand(sql, conn);

              cmd.Transaction = tran;

              cmd.Parameters.AddWithValue("@v2", dat[0]);
              cmd.Parameters.AddWithValue("@v3", GetHouseIDFormTag(dat[1]));
              cmd.Parameters.AddWithValue("@v4", dat[2]);
              cmd.Parameters.AddWithValue("@v12", kvp.Key + 20000);

              cmd.ExecuteNonQuery();


            }
            else
            { //insert


              rdr.Close();
              cmd.Dispose();

              sql = "insert into  cfgseat (idx,own,t,sno,hhn,payto,payto2) values(@v12,1,4,@v2,@v3,@v4,@v4)";
              cmd = new SqliteCommand(sql, conn);

              cmd.Transaction = tran;

              cmd.Parameters.AddWithValue("@v2", dat[0]);
              cmd.Parameters.AddWithValue("@v3", GetHouseIDFormTag(dat[1]));
              cmd.Parameters.AddWithValue("@v4", dat[2]);
              cmd.Parameters.AddWithValue("@v12", kvp.Key + 20000);

              cmd.ExecuteNonQuery();

            }


          }
          tran.Commit();

          ret = 1;
        }
        catch (Exception ex)
        {
          tran.Rollback();
          ErrorFunc.LogError(ex.Message, 900);
          ErrorFunc.ShowErr(MessType.StepTask, -1);
          ret = -1;
        }
      }
      return ret;
    }

    /// <summary>
    /// Returns true once rows with own = 1 and t = 4 reach cfgapp.pbiken. With no cfgapp row, max
    /// stays 0 and the answer is true.
    /// </summary>
    public static bool CheckTaskNum13()
    {
      bool ret = false;
      int max = 0;
      SqliteCommand cmd = new SqliteCommand("SELECT pbiken FROM cfgapp", conn);
      SqliteDataReader rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        max = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();

      int nowpoint = -1;
      cmd = new SqliteCommand("select count(*) from cfgseat where own=1 and t=4", conn);
      rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        nowpoint = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();




      if (nowpoint >= max) ret = true;
      return ret;


    }

    //TASK INFO
    public static string GetTaskInfo13()
    {
      // Counts the same rows as CheckTaskNum13 and formats them against GlobalState.PublicBikeMax.
      int numnow = 0;
      SqliteCommand cmd = null;
      SqliteDataReader rdr;

      cmd = new SqliteCommand("select count(*) from cfgseat where own=1 and t=4", conn);
      rdr = cmd.ExecuteReader();
      while (rdr.Read())
      {
        numnow = rdr.GetInt32(0);
      }
      rdr.Close();
      cmd.Dispose();



      string ret = "已完成 《 " + numnow.ToString() + "/" + GlobalState.PublicBikeMax.ToString() + " 》";
      return ret;

    }




  }


}
