/*
 * Reverses or deletes an income record and takes its effect back out of the linked household's
 * gold balance, with a helper that tells whether an income row is the household's newest active
 * one. SMBackHde and SMBeDel follow the same path. Each reads the income row through the shared
 * connection and returns a negative code when the row is packed, has no household or is otherwise
 * ineligible. It then makes all writes inside one transaction, which also releases the linked
 * meetlog and paymonth rows. After a commit both call UpdateHousePayToNew for the household; after
 * a failure they roll back, log the error and return -9.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.Windows.Forms;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        /// <summary>
        /// Shared by every method here and must already be open, since readers and transactions are
        /// started on it directly.
        /// </summary>
        static SqliteConnection conn;
        /// <summary>
        /// Marks income row idx as reversed (ism=1) and adds x5 minus (x4 minus g7) to the
        /// household's gold. Returns 1 on success, -2 for a packed row, -3 when no row or household
        /// is found, -4 when the row is already reversed, and -9 when a write fails.
        /// </summary>
        public static int SMBackHde(int idx)
        {
            // 1. 更新 hhni 帳戶餘額

            int sosread = -1; int pack = 0; int hhni = -1; int vmm = -1;
            int rchecked = 0; int rest11 = 0; int rch6vm = 0; string statxt = ""; string vtime = ""; string vno = "";
            int hde = 0;int hde2 = 0; string m7 = ""; int g7 = 0; string histhm = "";
            SqliteCommand c = new SqliteCommand("select pnoy,pack,hhni,x5,vno,vtime,x3,hbb,hde,hde2,ism,g7,m7,x4,x1 from income where idx=@idx ", conn);
            c.Parameters.AddWithValue("@idx", idx);
            SqliteDataReader r = c.ExecuteReader();
            if(r.HasRows)
            {
                r.Read();
                if (!r.IsDBNull(0)) { sosread = r.GetInt32(0); }
                if (!r.IsDBNull(1)) { pack = r.GetInt32(1); }
                if (!r.IsDBNull(2)) { hhni = r.GetInt32(2); }
                if (!r.IsDBNull(3)) { vmm = r.GetInt32(3); }
                if (!r.IsDBNull(4)) { vno = r.GetString(4); }
                if (!r.IsDBNull(5)) { vtime = SqlFunc.TimeToRocYMD(r.GetString(5)); }
                if (!r.IsDBNull(6)) { statxt = r.GetString(6); }
                if (!r.IsDBNull(7)) { rch6vm = r.GetInt32(7); }
                if (!r.IsDBNull(8)) { hde = r.GetInt32(8); }
                if (!r.IsDBNull(9)) { hde2 = r.GetInt32(9); }
                if (!r.IsDBNull(10)) { rchecked = r.GetInt32(10); }
                if (!r.IsDBNull(11)) { g7= r.GetInt32(11); }
                if (!r.IsDBNull(12)) { m7 = r.GetString(12); }
                if (!r.IsDBNull(13)) { rest11 = r.GetInt32(13); }
                if (!r.IsDBNull(14)) { histhm = r.GetString(14); }
                // Whenever a row is found, sosread becomes 0 whatever pnoy held.
                sosread = 0;
            }
            r.Close();
            c.Dispose();
            // The checks run in this order, so a packed row reports -2 even if it is also already
            // reversed.
            if (pack == 1) { return -2; }
            if (hhni < 0) { return -3; }
            if (sosread < 0) { return sosread; }
            if (rchecked == 1) { return -4; }

            // Example: x5=500, x4=300, g7=100 gives -(300-100)+500 = 300 added to gold.
            int hdeca = (-(rest11 - g7) + vmm);

            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    c = new SqliteCommand("update income set ism=1,cs='',gtime1='',gtime2='',gtime3='' where idx=@idx", conn);
                    // Each command joins tr explicitly, because Microsoft.Data.Sqlite rejects a
                    // command run on a connection with a pending transaction unless its
                    // Transaction is set.
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@idx", idx);
                    c.ExecuteNonQuery();

                    // Runs even when hdeca is 0, which leaves gold unchanged; only the log entry
                    // below is skipped in that case.
                    c = new SqliteCommand("update housemain set gold=gold+@v  where idx=@hhni", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@v", hdeca);
                    c.Parameters.AddWithValue("@hhni", hhni);
                    c.ExecuteNonQuery();

                    if (hdeca != 0)
                    {
                        c = new SqliteCommand("insert into  houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7,@hde,@note,@icno,datetime('now', 'localtime'))", conn);
                        c.Transaction = tr;

                        // The log's gold column gets the row's hde negated, while hdeca itself
                        // appears only in the note through GetNumTag.
                        string hnote = "【" + histhm + "】B退絀額(" + statxt + ")(銷帳" + vno + ")[" + SqlFunc.GetNumTag(hdeca, true) + "]";

                        c.Parameters.AddWithValue("@hhni", hhni);
                        c.Parameters.AddWithValue("@hde", -hde);
                        c.Parameters.AddWithValue("@note", hnote);
                        c.Parameters.AddWithValue("@icno", idx);
                        c.ExecuteNonQuery();
                    }


                    // Clears the used flag on meetlog rows linked to this income through icno, in
                    // the same transaction as the balance change.
                    c = new SqliteCommand("update meetlog set used=0 where icno=@icno", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@icno", idx);
                    c.ExecuteNonQuery();


                    // Only paymonth rows with t=0 are reset.
                    c = new SqliteCommand("update paymonth set pay=0 where t=0 and icno=@icno", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@icno", idx);
                    c.ExecuteNonQuery();
                    tr.Commit();
                }
                catch (Exception er)
                {
                    // The rollback undoes the ism flag and the balance change together, so the row
                    // can still pass the -4 check on a later attempt.
                    tr.Rollback();
                    ErrorFunc.LogError("SMBackHde:" + er.Message, 900);
                    return -9;
                }
            }


            // Runs only after a successful commit, outside the transaction.
            UpdateHousePayToNew(hhni);
            return 1;
        }
        /// <summary>
        /// Returns true when the income row has type 3, 4, 5 or 9, is already reversed (ism=1), or
        /// is the household's newest row among those with pack=0, ism not 1 and a type outside that
        /// set.
        /// </summary>
        public static bool InComeIsLast(int incomeIdx)
        {
            bool v = false; int ism = -1; int hhni1 = 0; int t1 = -1;
            SqliteCommand c = new SqliteCommand("select hhni,ism,t from income where idx=@idx", conn);
            c.Parameters.AddWithValue("@idx", incomeIdx);
            SqliteDataReader r = c.ExecuteReader();
            if (r.HasRows)
            {
                r.Read();
                hhni1 = r.GetInt32(0);
                ism = r.GetInt32(1);
                t1 = r.GetInt32(2);
            }
            r.Close();
            c.Dispose();


            // A missing row leaves t1=-1, ism=-1 and hhni1=0, so the method falls through to the
            // query for household 0.
            if ((t1 == 3) || (t1 == 4) || (t1 == 5) || (t1 == 9))
            {
                return true;
            }

            if (ism == 1) { return true; }

            // addtime desc picks the newest row, and idx desc breaks ties; for example, rows 40
            // and 41 with the same addtime give 41. The parameter is named @idx but carries the
            // household id.
            c = new SqliteCommand("select idx from income where pack=0 and hhni=@idx and ism!=1 and t!=3 and t!=4 and t!=5 and t!=9 order by addtime desc,idx desc limit 1", conn);
            c.Parameters.AddWithValue("@idx", hhni1);
            r = c.ExecuteReader();
            if (r.HasRows)
            {
                r.Read();
                if (incomeIdx == r.GetInt32(0)) { v = true; }
            }
            r.Close();
            c.Dispose();

            return v;
        }
        /// <summary>
        /// Deletes income row idx and the supermain row with the same idx, and takes back what the
        /// row had added to the household's gold. Unlike SMBackHde, it also accepts rows that are
        /// already reversed. Returns 1, -2, -3 or -9 with the same meanings as SMBackHde.
        /// </summary>
        public static int SMBeDel(int idx)
        {
            int sosread = -1; int pack = 0; int hhni = -1; int vmm = -1;
            int rchecked = 0; int rest11 = 0; int rch6vm = 0; string statxt = ""; string vtime = ""; string vno = "";
            int hde = 0; int hde2 = 0; string m7 = ""; int g7 = 0;

            SqliteCommand c = new SqliteCommand("select pnoy,pack,hhni,x5,vno,vtime,x3,hbb,hde,hde2,ism,g7,m7,x4 from income where idx=@idx ", conn);
            c.Parameters.AddWithValue("@idx", idx);
            SqliteDataReader r = c.ExecuteReader();
            if (r.HasRows)
            {
                r.Read();
                if (!r.IsDBNull(0)) { sosread = r.GetInt32(0); }
                if (!r.IsDBNull(1)) { pack = r.GetInt32(1); }
                if (!r.IsDBNull(2)) { hhni = r.GetInt32(2); }
                if (!r.IsDBNull(3)) { vmm = r.GetInt32(3); }
                if (!r.IsDBNull(4)) { vno = r.GetString(4); }
                if (!r.IsDBNull(5)) { vtime = SqlFunc.TimeToRocYMD(r.GetString(5)); }
                if (!r.IsDBNull(6)) { statxt = r.GetString(6); }
                if (!r.IsDBNull(7)) { rch6vm = r.GetInt32(7); }
                if (!r.IsDBNull(8)) { hde = r.GetInt32(8); }
                if (!r.IsDBNull(9)) { hde2 = r.GetInt32(9); }
                if (!r.IsDBNull(10)) { rchecked = r.GetInt32(10); }
                if (!r.IsDBNull(11)) { g7 = r.GetInt32(11); }
                if (!r.IsDBNull(12)) { m7 = r.GetString(12); }
                if (!r.IsDBNull(13)) { rest11 = r.GetInt32(13); }
                sosread = 0;
            }
            r.Close();
            c.Dispose();
            if (pack == 1) { return -2; }
            if (hhni < 0) { return -3; }
            if (sosread < 0) { return sosread; }

            // For an unreversed row the amount removed is x4 minus g7. Once SMBackHde has run
            // (ism=1) it is x5, because that call already added x5-(x4-g7). Example with x5=500,
            // x4=300, g7=100: an unreversed row gives -200, and a reversed row gives +300 then
            // -500, the same net -200.
            int hdeo = rest11 - g7;
            if (rchecked == 1) { hdeo = vmm; }


            using (var tr = conn.BeginTransaction())
            {
                try
                {
                    c = new SqliteCommand("delete from income where idx=@idx", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@idx", idx);
                    c.ExecuteNonQuery();

                    c = new SqliteCommand("delete from supermain where idx=@idx", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@idx", idx);
                    c.ExecuteNonQuery();

                    // When hdeo is 0, both the balance update and the log entry are skipped.
                    if (hdeo != 0)
                    {
                        c = new SqliteCommand("update housemain set gold=gold-@hde  where idx=@hhni", conn);
                        c.Transaction = tr;
                        c.Parameters.AddWithValue("@hde", hdeo);
                        c.Parameters.AddWithValue("@hhni", hhni);
                        c.ExecuteNonQuery();

                        c = new SqliteCommand("insert into  houselog (hhn,t,gold,note,icno,addtime) values(@hhni,7," +
                            "@hde,@note,@icno,datetime('now', 'localtime'))", conn);
                        c.Transaction = tr;

                        // The log's gold column gets hde unchanged, while the note shows the
                        // removed amount negated.
                        string xnote = "退超商款 " + SqlFunc.GetNumTag(-hdeo, true) + "(" + statxt + ") 銷帳" + vno;

                        c.Parameters.AddWithValue("@hhni", hhni);
                        c.Parameters.AddWithValue("@hde", hde);
                        c.Parameters.AddWithValue("@note", xnote);
                        c.Parameters.AddWithValue("@icno",idx);
                        c.ExecuteNonQuery();
                    }

                    c = new SqliteCommand("update meetlog set used=0 where icno=@icno", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@icno", idx);
                    c.ExecuteNonQuery();


                    c = new SqliteCommand("update paymonth set pay=0 where t=0 and icno=@icno", conn);
                    c.Transaction = tr;
                    c.Parameters.AddWithValue("@icno", idx);
                    c.ExecuteNonQuery();
                    tr.Commit();
                }
                catch (Exception er)
                {
                    // Here the error is logged before the rollback; the caller still gets -9.
                    ErrorFunc.LogError("SMBeDel:" + er.Message, 900);
                    tr.Rollback();
                    return -9;
                }
            }


            // Recomputed only after a successful commit.
            UpdateHousePayToNew(hhni);
            return 1;
        }
    }
}
