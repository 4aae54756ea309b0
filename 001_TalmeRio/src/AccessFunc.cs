/*
 * Reads and rewrites invoice records in an Access database over one shared OLE DB connection. Each
 * public method opens that connection on first use and then reads rows into the Invoice,
 * InvoiceLock, InvoiceMain and InvoiceAcc item types. PayMuti splits one ungrouped invoice row
 * into several installment rows under a new group number. PayMutiBack merges a whole group back
 * into a single ungrouped row. The two operations form a pair, told apart by the billgroup column:
 * 0 means ungrouped and a positive value names an installment group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace TalmeRio
{
    public static class AccessFunc
    {
        /// <summary>
        /// Shared by every method and created lazily: each method calls Init only while this is
        /// still null, so the connection is opened once and stays open.
        /// </summary>
        static System.Data.OleDb.OleDbConnection conn;
        /// <summary>
        /// Builds the ACE OLE DB connection string, replaces any earlier connection with a new one
        /// and opens it; it returns 1 whenever Open does not throw.
        /// </summary>
        public static int Init()
        {
            string connString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=D:\working\TalmeRio\cfmain.accdb;";
            connString += "Persist Security Info=True; jet oledb:Database Password=<database-password>";
            conn = new System.Data.OleDb.OleDbConnection(connString);
            conn.Open();
            return 1;
        }
        /// <summary>
        /// Returns every invoiceLock row keyed by billgroup; Add throws if two rows share a
        /// billgroup, so the key is expected to be unique in the table.
        /// </summary>
        public static Dictionary<int, InvoiceLock> GetInvoiceLocks()
        {
            if (conn == null)
                Init();
            Dictionary<int, InvoiceLock> locks = new Dictionary<int, InvoiceLock>();
            System.Data.OleDb.OleDbDataAdapter adapt = new System.Data.OleDb.OleDbDataAdapter("select * from invoiceLock", conn);
            DataTable dt = new DataTable();
            adapt.Fill(dt);
            foreach (System.Data.DataRow row in dt.Rows)
            {
                InvoiceLock item = new InvoiceLock();
                // Values go through ToString and int.Parse, so a DBNull or non-numeric cell throws
                // a FormatException instead of yielding 0.
                item.billgroup = int.Parse(row["billgroup"].ToString());
                item.mutis = int.Parse(row["mutis"].ToString());
                item.usenum = int.Parse(row["usenum"].ToString());
                locks.Add(item.billgroup, item);
            }
            return locks;
        }
        /// <summary>
        /// Maps every invoice row to a display item; the method does no filtering or sorting, so
        /// the order is whatever the query returns.
        /// </summary>
        public static List<Invoice> GetInvoices()
        {
            if (conn == null)
                Init();
            List<Invoice> invoices = new List<Invoice>();
            System.Data.OleDb.OleDbDataAdapter adapt = new System.Data.OleDb.OleDbDataAdapter("select * from invoice", conn);
            DataTable dt = new DataTable();
            adapt.Fill(dt);
            int n = 1;
            foreach (System.Data.DataRow row in dt.Rows)
            {
                Invoice item = new Invoice();
                item.id = int.Parse(row["識別碼"].ToString());
                item.check = false;
                // The 1-based number is the row's position in this result, not a stored key; the
                // key is kept separately in id.
                item.no = n;
                n++;
                item.dtk = ((DateTime)row["dtk"]).ToString("MM/dd");
                item.cname = row["cname"].ToString();
                // The displayed title is the stored title, a fixed label and the installment
                // sequence, so a row with billgs 2 ends in the label followed by 2.
                item.title = row["title"].ToString() + "分期" + row["billgs"].ToString();
                item.billgroup = int.Parse(row["billgroup"].ToString());
                item.bill = int.Parse(row["bill"].ToString());
                // Ungrouped rows get the label for splitting and grouped rows the label for
                // undoing a split, which lines up with PayMuti and PayMutiBack rejecting the
                // opposite case.
                if (item.billgroup == 0)
                {
                    item.bnt = "分期";
                }
                else
                {
                    item.bnt = "取消分期";
                }
                invoices.Add(item);
            }
            return invoices;

        }
        /// <summary>
        /// Lists every invoicemain row; its title and dtk both come from dtk as month/day text.
        /// </summary>
        public static List<InvoiceMain> GetInvoiceMain()
        {
            if (conn == null)
                Init();
            List<InvoiceMain> invoices = new List<InvoiceMain>();
            System.Data.OleDb.OleDbDataAdapter adapt = new System.Data.OleDb.OleDbDataAdapter("select * from invoicemain", conn);
            DataTable dt = new DataTable();
            adapt.Fill(dt);
            foreach (System.Data.DataRow row in dt.Rows)
            {
                InvoiceMain item = new InvoiceMain();
                item.gid = int.Parse(row["gid"].ToString());
                item.title = ((DateTime)row["dtk"]).ToString("MM/dd") + "月份廠商請款明細";
                item.dtk = ((DateTime)row["dtk"]).ToString("MM/dd");
                item.billsum = int.Parse(row["billsum"].ToString());
                invoices.Add(item);
            }
            return invoices;

        }
        /// <summary>
        /// Lists the InvoiceAcc rows for one gid; the value is passed as a parameter rather than
        /// joined into the SQL text.
        /// </summary>
        public static List<InvoiceAcc> GetInvoiceAacc(int gid)
        {
            if (conn == null)
            {
                Init();
            }
            List<InvoiceAcc> invoices = new List<InvoiceAcc>();
            System.Data.OleDb.OleDbCommand oleCmd = new System.Data.OleDb.OleDbCommand("select * from InvoiceAcc where gid=@gid", conn);
            oleCmd.Parameters.AddWithValue("@gid", gid);
            System.Data.OleDb.OleDbDataAdapter adapt = new System.Data.OleDb.OleDbDataAdapter(oleCmd);
            DataTable dt = new DataTable();
            adapt.Fill(dt);
            int n = 1;
            foreach (System.Data.DataRow row in dt.Rows)
            {
                InvoiceAcc item = new InvoiceAcc();
                item.no = n;
                n++;
                item.title = ((DateTime)row["dtk"]).ToString("MM/dd") + "月份廠商請款明細";
                item.dtk = ((DateTime)row["dtk"]).ToString("MM/dd");
                item.bill = int.Parse(row["bill"].ToString());
                invoices.Add(item);
            }
            return invoices;

        }
        /// <summary>
        /// Returns -1 when the row is missing or its billgroup is null, -2 when it already belongs
        /// to a group, and 1 after the split.
        /// </summary>
        public static int PayMuti(int idx, int mutiNum)
        {
            if (conn == null)
                Init();
            int ret = 0;
            Invoice invoice = new Invoice();
            string cmdstr = "select billgroup,cid,cname,title,content,dtk,bill from invoice where 識別碼=@idx";
            System.Data.OleDb.OleDbCommand oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            oleCmd.Parameters.AddWithValue("@idx", idx);
            System.Data.OleDb.OleDbDataReader rows = oleCmd.ExecuteReader();
            // IsDBNull(0) checks billgroup, the first selected column, before GetInt32 reads it.
            if (!rows.Read() || rows.IsDBNull(0))
            {
                rows.Close();
                return -1;
            }
            int cid = rows.GetInt32(1);
            invoice.cname = rows.GetString(2);
            invoice.title = rows.GetString(3);
            string content = rows.GetString(4);
            DateTime dtk = rows.GetDateTime(5);
            invoice.bill = rows.GetInt32(6);
            // The amounts are computed before the group check, so GetMutiPay is called even for
            // rows later rejected with -2; the loop below reads bills[k] for every k below
            // mutiNum, so the result needs at least mutiNum entries.
            int[] bills = ToolFunc.GetMutiPay(invoice.bill, mutiNum);
            int billgroup = rows.GetInt32(0);
            if (billgroup > 0)
            {
                rows.Close();
                return -2;
            }
            rows.Close();
            oleCmd.Dispose();
            cmdstr = "select max(billgroup) from invoice";
            oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            rows = oleCmd.ExecuteReader();
            rows.Read();
            // The new group number is one above the current highest billgroup; if the highest is
            // 7, the new rows get 8.
            int gid = rows.GetInt32(0) + 1;
            rows.Close();
            oleCmd.Dispose();
            // OLE DB binds parameters by position, not by name, so the AddWithValue calls must
            // stay in the same order as the column list.
            for (int k = 0; k < mutiNum; k++)
            {
                cmdstr = "insert into invoice (cid,cname,title,content,dtk,bill,billgroup,billgs,dtc) values(";
                cmdstr += "@cid,@cname,@title,@content,@dtk,@bill,@billgroup,@billgs,@dtc)";
                oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
                oleCmd.Parameters.AddWithValue("@cid", cid);
                oleCmd.Parameters.AddWithValue("@cname", invoice.cname);
                oleCmd.Parameters.AddWithValue("@title", invoice.title);
                oleCmd.Parameters.AddWithValue("@content", content);
                // Dates are sent as text in 12-hour form with an AM/PM designator, so the database
                // has to parse that culture-dependent text back into a date.
                oleCmd.Parameters.AddWithValue("@dtk", dtk.ToString("yyyy/MM/dd tt hh:mm:ss"));
                oleCmd.Parameters.AddWithValue("@bill", bills[k]);
                oleCmd.Parameters.AddWithValue("@billgroup", gid);
                // billgs numbers the installments from 1, so three installments are stored as 1, 2
                // and 3.
                oleCmd.Parameters.AddWithValue("@billgs", k + 1);
                oleCmd.Parameters.AddWithValue("@dtc", DateTime.Now.ToString("yyyy/MM/dd tt hh:mm:ss"));
                oleCmd.ExecuteNonQuery();
            }
            oleCmd.Dispose();
            // The original row is deleted only after all installment rows are inserted, and no
            // transaction surrounds these steps.
            cmdstr = "delete from invoice where 識別碼=@idx";
            oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            oleCmd.Parameters.AddWithValue("@idx", idx);
            oleCmd.ExecuteNonQuery();
            oleCmd.Dispose();
            ret = 1;
            return ret;
        }
        /// <summary>
        /// Returns -1 when the row is missing or its billgroup is null, -2 when it is ungrouped, -3
        /// when the group sum is null, and 1 after the merge.
        /// </summary>
        public static int PayMutiBack(int idx)
        {
            if (conn == null)
                Init();
            int ret = 0;
            Invoice invoice = new Invoice();
            string cmdstr = "select billgroup,cid,cname,title,content,dtk,bill from invoice where 識別碼=@idx";
            System.Data.OleDb.OleDbCommand oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            oleCmd.Parameters.AddWithValue("@idx", idx);
            System.Data.OleDb.OleDbDataReader rows = oleCmd.ExecuteReader();
            if (!rows.Read() || rows.IsDBNull(0))
            {
                rows.Close();
                return -1;
            }
            // The merged row copies customer, title, content and dtk from the chosen row only;
            // values that differ on other rows in the group are not kept.
            int cid = rows.GetInt32(1);
            invoice.cname = rows.GetString(2);
            invoice.title = rows.GetString(3);
            string content = rows.GetString(4);
            DateTime dtk = rows.GetDateTime(5);
            int bill = 0;
            int billgroup = rows.GetInt32(0);
            if (billgroup == 0)
            {
                rows.Close();
                return -2;
            }
            rows.Close();
            oleCmd.Dispose();
            // The sum is converted to text in SQL and parsed back with int.Parse; for installments
            // of 400, 300 and 300 the merged bill is 1000.
            cmdstr = "select str(sum(bill)) from invoice where billgroup=@billgroup";
            oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            oleCmd.Parameters.AddWithValue("@billgroup", billgroup);
            rows = oleCmd.ExecuteReader();
            rows.Read();
            if (rows.IsDBNull(0))
            {
                rows.Close();
                return -3;

            }
            bill = int.Parse(rows.GetString(0));
            rows.Close();
            oleCmd.Dispose();
            cmdstr = "insert into invoice (cid,cname,title,content,dtk,bill,billgroup,billgs,dtc) values(";
            cmdstr += "@cid,@cname,@title,@content,@dtk,@bill,@billgroup,@billgs,@dtc)";
            oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            oleCmd.Parameters.AddWithValue("@cid", cid);
            oleCmd.Parameters.AddWithValue("@cname", invoice.cname);
            oleCmd.Parameters.AddWithValue("@title", invoice.title);
            oleCmd.Parameters.AddWithValue("@content", content);
            oleCmd.Parameters.AddWithValue("@dtk", dtk.ToString("yyyy/MM/dd tt hh:mm:ss"));
            oleCmd.Parameters.AddWithValue("@bill", bill);
            // A billgroup and billgs of 0 mark the merged row as ungrouped again, so PayMuti can
            // split it later.
            oleCmd.Parameters.AddWithValue("@billgroup", 0);
            oleCmd.Parameters.AddWithValue("@billgs", 0);
            oleCmd.Parameters.AddWithValue("@dtc", DateTime.Now.ToString("yyyy/MM/dd tt hh:mm:ss"));
            oleCmd.ExecuteNonQuery();
            oleCmd.Dispose();
            // Deleting by billgroup removes every installment row of the group, including the row
            // passed as idx, while the new row with billgroup 0 is left in place.
            cmdstr = "delete from invoice where billgroup=@billgroup";
            oleCmd = new System.Data.OleDb.OleDbCommand(cmdstr, conn);
            oleCmd.Parameters.AddWithValue("@billgroup", billgroup);
            oleCmd.ExecuteNonQuery();
            oleCmd.Dispose();
            ret = 1;
            return ret;
        }

    }
}
