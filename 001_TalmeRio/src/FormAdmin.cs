/*
 * Runs a hidden admin window: a WebView2 page for license and database-list actions, plus direct
 * reads and writes on a chosen SQLite file. On load only tx1 is visible, and double-clicking the
 * form with the unlock text in tx1 reveals every other control. bnSend dispatches on tx1's text,
 * either rendering the database list or sending a login request, and both need initOk, which is
 * set only after WebView2 finishes starting. For file edits, buttonOptDb opens a file into the
 * static conn first; then buttonOptR shows the rows matching tx3 and buttonOptW writes tx4 into
 * their paid-to fields. Core holds the single open instance and is reset when the form closes.
 */
using Microsoft.Web.WebView2.Core;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormAdmin : Form
    {
      /// <summary>
      /// The one live window; ShowWindow reuses it and FormAdmin_FormClosed sets it back to null so
      /// a closed, disposed form is never shown again.
      /// </summary>
      public static FormAdmin Core = null;
        /// <summary>
        /// Static, so the opened file outlives any one window; it is assigned only by
        /// buttonOptDb_Click, and the read and write handlers stop with an alert while it is null.
        /// </summary>
        static Microsoft.Data.Sqlite.SqliteConnection conn;
        /// <summary>
        /// True only after CoreWebView2InitializationCompleted reports success; until then
        /// wv1.CoreWebView2 cannot be used, so bnSend and HtmlLogin return early.
        /// </summary>
        bool initOk = false;
        /// <summary>
        /// Set in HtmlLogin by Random.Next(1000, 9999), whose exclusive upper bound gives 1000 to
        /// 9998.
        /// </summary>
        int hideCode = 0;
        bool authPass = false;

        public FormAdmin()
        {
            InitializeComponent();
            // Starts WebView2 creation without awaiting it; completion arrives later through
            // wv1_CoreWebView2InitializationCompleted.
            wv1.EnsureCoreWebView2Async();
            // Registers the instance even when the constructor is called directly instead of
            // through ShowWindow.
            Core = this;
            BackColor = Color.FromArgb(255, 202, 201, 201);

            // Replaces the 96x96 DPI scaling that InitializeComponent set, so it must run after
            // that call. The zoom set on the next line is overwritten by GlobalState.zoomFactor
            // once initialization succeeds.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            // In test mode tx1 is prefilled with the list command, so bnSend renders the database
            // list without typing.
            if (GlobalState.IsTestMode)  tx1.Text = "<ADMIN_LIST_CODE>";
        }

        /// <summary>
        /// Creates the window lazily on first call or after it was closed, then shows it and raises
        /// it above other windows.
        /// </summary>
        public static void ShowWindow()
        {
            if (Core == null) Core = new FormAdmin();

            Core.Show();
            Core.BringToFront();
        }

        private void FormAdmin_Load(object sender, EventArgs e)
        {

            // Gives the combo box a first selection, because the read and write handlers call
            // SelectedItem.ToString().
            cboxOpt.SelectedIndex = 0;
            // Hides everything except tx1; FormAdmin_DoubleClick makes exactly this set visible
            // again.
            tx2.Visible=false;
            tx3.Visible = false;
            tx4.Visible = false;
            bnSend.Visible = false;
            buttonOptDb.Visible = false;
            buttonOptW.Visible = false;
            buttonOptR.Visible = false;
            cboxOpt.Visible=false;
            txtOpt.Visible = false;
            panel1.Visible = false;
        }

        private void bnSend_Click(object sender, EventArgs e)
        {
            // Returns silently before WebView2 is ready, so an early click does nothing.
            if (!initOk) return;
            // The command is chosen by exact text match on tx1; any other text does nothing.
            if (tx1.Text == "<ADMIN_LIST_CODE>")
            {
                 wv1.CoreWebView2.NavigateToString(HmtlMakeListDb());
            }
            else if (tx1.Text == "<ADMIN_LOGIN_CODE>")
            {
                HtmlLogin();
            }
          
        }

        /// <summary>
        /// Checks a serial-number change with the remote service, then applies it to local database
        /// entry dbno. Entry 1's first two fields address the request; entry dbno supplies the
        /// current serial. tx3 is the new serial and tx4 the accompanying code, both upper-cased.
        /// </summary>
        public void FixSn(int dbno)
        {
            if (dbno == 1) FormAlert.Show("不可以修位置1 !!");
            var tmppp = SqliteFunc.DbMainGetDb(1);  
            
            var tmp = SqliteFunc.DbMainGetDb(dbno);

            string hc1 = tx3.Text.ToUpper();
            string hc = tx4.Text.ToUpper();

            // Both values are required; an empty one stops before any dialog or request.
            if (hc1 == "" || hc == "")
            {
                FormAlert.Show("請先輸入參數!!");
                return;
            }

            // For example dbno 3 with tx3 "ab12" shows position 3, the current serial from tmp[0],
            // the new serial "AB12" and tx4's code, each on its own line.
            string msgs = "確認修改序號?\r\nDB位置:" + dbno.ToString()+
                "\r\n序號:" + tmp[0] + 
                "\r\n修改序號為:" + hc1 +
                "\r\n編號:" +hc;
            // The confirmation dialog returns a DialogResult; answering No abandons the change
            // before anything is sent.
            if (FormAlert.Show(msgs, false) == DialogResult.No) { return; }

            Dictionary<string, string> par = new Dictionary<string, string>();
            par.Add("opt", "fixsn");
            par.Add("snsc", tmp[0]);
            par.Add("sntar", tx3.Text.ToUpper());
            par.Add("dbsc", dbno.ToString());
            par.Add("v1", tx1.ToString());
            // The reply is text; "-1" is treated as no network and shown as a message page in wv1.
            var ret1 = ATLock.CheckNetTool(tmppp[0], tmppp[1], par);
            if (ret1 == "-1") { wv1.CoreWebView2.NavigateToString(HmtlMakeMsg("沒有連網路!!")); return; }
            // The reply is '#'-separated with at least four fields; the first is a status number
            // and the second a message.
            var pp1 = ret1.Split('#');
            if (pp1.Length < 4) { FormAlert.Show("錯誤!!"); return; }
            // A negative status shows the service's message; only status 1 changes the local
            // database, and any other value ends without a message.
            int rr1 = SqlFunc.GetNumIntNoErr(pp1[0]);
            if (rr1 < 0) { FormAlert.Show(pp1[1]);  return; }
            if (rr1 == 1)
            {
                // Writes the new serial and code into entry dbno; success is reported only when
                // the call returns 1.
                int rrr = SqliteFunc.DbMainFixSn(dbno, hc1, hc);
                if (rrr == 1) FormAlert.Show("修改完畢~");
            }
        }

        /// <summary>
        /// Sends a login request built from database entry 1 and shows the second field of the
        /// '#'-separated reply in an alert.
        /// </summary>
        public void HtmlLogin()
        {
            if (!initOk) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", (string)GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);

            Random r = new Random(Guid.NewGuid().GetHashCode());
            hideCode = r.Next(1000, 9999);
            string hc = ATLock.GetHC(true);

            var myAssembly = System.Reflection.Assembly.GetEntryAssembly();
            var myAppVersion = myAssembly.GetName().Version;

            var tmp = SqliteFunc.DbMainGetDb(1);
            Dictionary<string, string> par = new Dictionary<string, string>();
            par.Add("opt", "login");
            var ret1 = ATLock.CheckNetTool(tmp[0], tmp[1], par);
            // "-1".Split('#') gives a single field, so after this message page the length check
            // below also shows the error alert.
            if (ret1 == "-1") { wv1.CoreWebView2.NavigateToString(HmtlMakeMsg("沒有連網路!!")); }
            var pp1 = ret1.Split('#');
            if (pp1.Length < 4) { FormAlert.Show("錯誤!!"); return; }
            else FormAlert.Show(pp1[1]);
          
        }

        /// <summary>
        /// Builds a page that shows one HTML-encoded message as a centered heading, re-registering
        /// the same host object and folder mapping so the page's relative URLs resolve.
        /// </summary>
        string HmtlMakeMsg(string msg)
        {
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", (string)GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);

            string html = HtmlFunc.GetHtml();
            // The base element sends relative URLs to the mapped talmerio host and opens links in
            // a new target.
            html += "<head><base href='http://talmerio' target='_blank'>";
            html += "<style>";
            html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            html += "</head>";
            html += "<body class=bodyset oncontextmenu =\"return false\">";
            html += "<center><h1>"+System.Net.WebUtility.HtmlEncode(msg)+"</h1></center>";
            html += "</body></html>";
            return html;
        }

        /// <summary>
        /// Builds the database list page from SqliteFunc.GetDbList: one nested table per entry,
        /// with position t[1], serial t[2], name t[3] and a status label from t[4], each text field
        /// HTML-encoded.
        /// </summary>
        string HmtlMakeListDb()
        {  
            
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", (string)GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);

            string html = HtmlFunc.GetHtml();
            html += "<head><base href='http://talmerio' target='_blank'>";
            html += "<style>";
            html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            html += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            html += ".barw{color:#7D898B;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #BCBCBC 2px;}";
            html += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += "</style>";
            html += "</head>";
            html += "<body>";
            html += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            html += "<tr><td width=10%>位置</td><td width=10%>序號</td><td width=40%>社區名</td><td width=20%>狀態</td><td width=20%>選項</td></tr>";

            List<String[]> tmp = SqliteFunc.GetDbList();
            foreach (var t in tmp)
            {
                string strin = "<tr><td colspan=5>";
                strin += "<table border=1 width=100% class=tdws>";
                strin += "<tr><td width=10%>" + System.Net.WebUtility.HtmlEncode(t[1]) + "</td><td width=10%>" + System.Net.WebUtility.HtmlEncode(t[2]) + "</td><td width=40%>" + System.Net.WebUtility.HtmlEncode(t[3]) + "</td>";
                // Status codes -3 to 1 map to labels; any other value adds no status cell, so that
                // row's button moves into the status column.
                switch (t[4])  
                {
                    case "-3":
                        strin += "<td width=20%>序號異常</td>";
                        break;
                    case "-2":
                        strin += "<td width=20%>停用</td>";
                        break;
                    case "-1":
                        strin += "<td width=20%>到期,不可用</td>";
                        break;
                    case "0":
                        strin += "<td width=20%>到期,可用</td>";
                        break;
                    case "1":
                        strin += "<td width=20%>正常</td>";
                        break;
                }
                // The position goes through GetNumIntNoErr before entering the script call, so the
                // onclick gets an integer literal, e.g. position "3" gives sp(3), which calls
                // HtmlCall.AdminToolFix(3).
                strin += "<td><button onclick='sp(" + SqlFunc.GetNumIntNoErr(t[1]).ToString() + ")'>修改序號</td></td></tr>";
                strin += "</table></td></tr>";
                html += strin;
            }
            html += "</table>";
            // sp and sppd forward their argument to host-object methods; await waits for the call
            // through the WebView2 host proxy to finish.
            html += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.AdminToolFix(n);";
            html += "}";
            html += "async function sppd(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.InComePrintDay(n);";
            html += "}";
            // Helper scripts from HtmlFunc go inside the same script element, before it is closed.
            html += HtmlFunc.GetScriptBind();
            html += HtmlFunc.GetScriptImgBn();
            html += "</script>";
            html += "</body></html>";
            return html;
        }

        private void wv1_ZoomFactorChanged(object sender, EventArgs e)
        {
            var num1 = wv1.ZoomFactor;
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure initOk stays false, so every WebView2 action on this form stays disabled.
            if (!e.IsSuccess) return;
            initOk = true;
            wv1.ZoomFactor = (double)GlobalState.zoomFactor;
        }

        private void FormAdmin_FormClosed(object sender, FormClosedEventArgs e)
        {
            Core = null;
        }

        /// <summary>
        /// Lets the user pick a SQLite file and opens it into conn for the read and write buttons.
        /// </summary>
        private void buttonOptDb_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                openFileDialog.Filter = "SQLite database files (*.db)|*.db;*.sqlite|All files (*.*)|*.*";
                openFileDialog.Title = "選擇 DB 資料庫檔案";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string dbPath = openFileDialog.FileName;
                    // The path is shown before the open attempt, so it stays visible even when
                    // opening fails.
                    txtOpt.Text = "DB位置: " + dbPath;

                    try
                    {
                        // If opening throws, this assignment never happens and conn keeps whatever
                        // file was open before.
                        conn = SqliteFunc.OpenDbFile(dbPath, null);
                    }
                    catch (Exception eee)
                    {
                        FormAlert.Show("DB錯誤無法開啟!!" + eee.Message);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Finds the record whose key equals tx3 for the selected kind, sets its payto to tx4, then
        /// sets pay to 0 in matching paymonth rows. Households use housemain and t=0; parking seats
        /// use cfgseat, with own telling owned and public seats apart, and t=1.
        /// </summary>
        private void buttonOptW_Click(object sender, EventArgs e)
        {
            if(conn==null) { FormAlert.Show("DB未選!!"); return ;}
            string cbt = cboxOpt.SelectedItem.ToString();
          
            // Stays -1 when no row matches, which skips the updates and selects the not-found
            // alert at the end.
            int rr1 = -1;
            string sql = "";
            if (cbt == "管理費")
            {
                Microsoft.Data.Sqlite.SqliteCommand cmd=new Microsoft.Data.Sqlite.SqliteCommand( "select idx from housemain where hhn=@v",conn);
                cmd.Parameters.AddWithValue("@v", tx3.Text.ToUpper());
                Microsoft.Data.Sqlite.SqliteDataReader sqlite_datareader1 = cmd.ExecuteReader();
                // If several rows match, the loop keeps the last idx read.
                while (sqlite_datareader1.Read()) { rr1 = sqlite_datareader1.GetInt32(0); }
                sqlite_datareader1.Close(); cmd.Dispose();
                // Only a positive idx counts as found, so an idx of 0 is treated like no match.
                if (rr1 > 0)
                {
                    sql = "update housemain set payto=@v1 where idx=@v2";
                    var updata = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                    updata.Parameters.AddWithValue("@v1", tx4.Text.ToUpper());
                    updata.Parameters.AddWithValue("@v2", rr1);
                    updata.ExecuteNonQuery();

                    // paymonth rows are matched on the looked-up idx through @v and on m greater
                    // than tx4's text through @vm; t=0 limits this to household rows.
                    sql = "update paymonth set pay=0 where t=0 and hhn=@v and m>@vm";
                    var updata1 = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                    updata1.Parameters.AddWithValue("@vm", tx4.Text.ToUpper());
                    updata1.Parameters.AddWithValue("@v", rr1);
                    updata1.ExecuteNonQuery();
                }
            }
            else if (cbt == "自有車位")
            {
                // Same flow as the household branch, but searching cfgseat rows with own=0 by seat
                // number.
                Microsoft.Data.Sqlite.SqliteCommand cmd = new Microsoft.Data.Sqlite.SqliteCommand("select idx from cfgseat where own=0 and sno=@v", conn);
                cmd.Parameters.AddWithValue("@v", tx3.Text.ToUpper());
                Microsoft.Data.Sqlite.SqliteDataReader sqlite_datareader1 = cmd.ExecuteReader();
                while (sqlite_datareader1.Read()) { rr1 = sqlite_datareader1.GetInt32(0); }
                sqlite_datareader1.Close(); cmd.Dispose();
                if (rr1 > 0)
                {
                    sql = "update cfgseat set payto=@v1 where own=0  and idx=@v2";
                    var updata = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                    updata.Parameters.AddWithValue("@v1", tx4.Text.ToUpper());
                    updata.Parameters.AddWithValue("@v2", rr1);
                    updata.ExecuteNonQuery();

                    sql = "update paymonth set pay=0 where t=1 and sno=@v and m>@vm";
                    var updata1 = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                    updata1.Parameters.AddWithValue("@vm", tx4.Text.ToUpper());
                    updata1.Parameters.AddWithValue("@v", rr1);
                    updata1.ExecuteNonQuery();
                }
            }
            else if (cbt == "公有車位")
            {
                // The own=1 branch, with the same seat-table flow as above.
                Microsoft.Data.Sqlite.SqliteCommand cmd = new Microsoft.Data.Sqlite.SqliteCommand("select idx from cfgseat where own=1 and sno=@v", conn);
                cmd.Parameters.AddWithValue("@v", tx3.Text.ToUpper());
                Microsoft.Data.Sqlite.SqliteDataReader sqlite_datareader1 = cmd.ExecuteReader();
                while (sqlite_datareader1.Read()) { rr1 = sqlite_datareader1.GetInt32(0); }
                sqlite_datareader1.Close(); cmd.Dispose();
                if (rr1 > 0)
                {
                    sql = "update cfgseat set payto=@v1 where own=1  and idx=@v2";
                    var updata = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                    updata.Parameters.AddWithValue("@v1", tx4.Text.ToUpper());
                    updata.Parameters.AddWithValue("@v2", rr1);
                    updata.ExecuteNonQuery();

                    sql = "update paymonth set pay=0 where t=1 and sno=@v and m>@vm";
                    var updata1 = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                    updata1.Parameters.AddWithValue("@vm", tx4.Text.ToUpper());
                    updata1.Parameters.AddWithValue("@v", rr1);
                    updata1.ExecuteNonQuery();
                }
            }

           
            // The alert depends only on whether a record was found, not on how many paymonth rows
            // changed.
            if (rr1 > 0) { FormAlert.Show("Run完~"); }
            else { FormAlert.Show("無符合戶號或車號資料!!"); }
        }

        /// <summary>
        /// Shows every row matching tx3 for the selected kind as an HTML table in wv1. Households
        /// list idx, hhn and both paid-to fields; seats also list the seat number and household
        /// idx.
        /// </summary>
        private void buttonOptR_Click(object sender, EventArgs e)
        {
            if (conn == null) { FormAlert.Show("DB未選!!"); return; }

            string cbt = cboxOpt.SelectedItem.ToString();

            string sqlr = "";
            string sqlp = "";
            string html = HtmlFunc.GetHtml();
            if (cbt == "管理費")
            {
                sqlr = "select idx,hhn,payto,payto2 from housemain where hhn=@v";
                sqlp = "";

                var sql =sqlr;
                Microsoft.Data.Sqlite.SqliteCommand cmd = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@v", tx3.Text.ToUpper());
                Microsoft.Data.Sqlite.SqliteDataReader r = cmd.ExecuteReader();
                html += "<body><table width=90% border=1 cellspacing=0 cellpadding=0>";
                html += "<tr><td>idx</td><td>hhn</td><td>繳至</td><td>繳至2</td><tr>";  
                while (r.Read())
                {
                    string[] D = new string[4];
                    for (int i = 0; i < D.Length; i++)
                    {
                        // NULL columns become empty strings so every cell gets text, and each
                        // value is HTML-encoded before it goes into the page.
                        if (r.IsDBNull(i)) { D[i] = ""; }
                        else { D[i] = r.GetString(i); }
                    }
                    html += "<tr><td align=center>" + System.Net.WebUtility.HtmlEncode(D[0]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[1]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[2]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[3]) + "</td></tr>";
                }
                html += "</table>";
                r.Close(); cmd.Dispose();
            }
            else if (cbt == "自有車位")
            {
                sqlr = "select idx,sno,hhn,payto,payto2 from cfgseat  where own=0 and sno=@v";
                sqlp = " own=1";

                var sql = sqlr;
                Microsoft.Data.Sqlite.SqliteCommand cmd = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@v", tx3.Text.ToUpper());
                Microsoft.Data.Sqlite.SqliteDataReader r = cmd.ExecuteReader();
                html += "<body><table width=90% border=1 cellspacing=0 cellpadding=0>";
                html += "<tr><td>idx</td><td>車號</td><td>住戶idx</td><td>繳至</td><td>繳至2</td><tr>";

                while (r.Read())
                {
                    string[] D = new string[5];
                    for (int i = 0; i < D.Length; i++)
                    {
                        if (r.IsDBNull(i)) { D[i] = ""; }
                        else { D[i] = r.GetString(i); }
                    }
                    html += "<tr><td align=center>" + System.Net.WebUtility.HtmlEncode(D[0]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[1]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[2]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[3]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[4]) + "</td></tr>";
                }
                
                html += "</table>";
                r.Close(); cmd.Dispose();
            }
            else if (cbt == "公有車位")
            {
                sqlr = "select idx,sno,hhn,payto,payto2 from cfgseat where own=1 and sno=@v";
                sqlp = " own=0";

                var sql = sqlr;
                Microsoft.Data.Sqlite.SqliteCommand cmd = new Microsoft.Data.Sqlite.SqliteCommand(sql, conn);
                cmd.Parameters.AddWithValue("@v", tx3.Text.ToUpper());
                Microsoft.Data.Sqlite.SqliteDataReader r = cmd.ExecuteReader();
                html += "<body><table width=90% border=1 cellspacing=0 cellpadding=0>";
                html += "<tr><td>idx</td><td>車號</td><td>住戶idx</td><td>繳至</td><td>繳至2</td><tr>";

                while (r.Read())
                {
                    string[] D = new string[5];
                    for (int i = 0; i < D.Length; i++)
                    {
                        if (r.IsDBNull(i)) { D[i] = ""; }
                        else { D[i] = r.GetString(i); }
                    }
                    html += "<tr><td align=center>"+ System.Net.WebUtility.HtmlEncode(D[0]) + "</td><td align=center>"+ System.Net.WebUtility.HtmlEncode(D[1]) + "</td><td align=center>"+ System.Net.WebUtility.HtmlEncode(D[2]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[3]) + "</td><td align=center>" + System.Net.WebUtility.HtmlEncode(D[4]) + "</td></tr>";
                }

                html += "</table>";
                r.Close(); cmd.Dispose();
            }
            else
            {
                // A selection outside the three kinds shows an alert and leaves the current page
                // in place.
                FormAlert.Show("無此選擇!!");
                return;
            }
            // Every branch above adds its table to the same prefix from HtmlFunc.GetHtml, and the
            // result is loaded in one navigation.
            wv1.CoreWebView2.NavigateToString(html);
        }

        private void tx1_TextChanged(object sender, EventArgs e)
        {

        }

        private void FormAdmin_DoubleClick(object sender, EventArgs e)
        {
            // The unlock text is cleared once it matches, so tx1 is empty before its next use as a
            // command.
            if (tx1.Text == "<ADMIN_UNLOCK_CODE>")
            {
                tx1.Text = "";
                tx2.Visible = true;
                tx3.Visible = true;
                tx4.Visible = true;
                bnSend.Visible = true; buttonOptDb.Visible = true;
                buttonOptW.Visible = true;
                buttonOptR.Visible = true;
                cboxOpt.Visible = true;
                txtOpt.Visible = true;
                panel1.Visible = true;
            }
        }
    }
}
