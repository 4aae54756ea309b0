/*
 * Runs the admin site server on a free loopback port and drives the program's site features
 * through HtmlCall, the admin form and the main menus, as their pages and buttons would. The
 * constructor makes a fresh community, points GlobalFunc.SiteRoot at the new server and clears the
 * token. Dispose closes the forms, stops the server and restores the globals and working directory
 * it changed. Most site tests start with SignedIn, which copies the community database to ms/<sn>
 * under the exe folder, opens the list, signs in over HTTP and hands the token to the program.
 * Where the licence server is reached it refuses, and the tests check its message.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using TalmeRio.AdminSite;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// The admin site (the replacement in stubs/AdminSite, started here
    /// on 127.0.0.1 and stopped at the end) with the program's list, download, open and upload; the
    /// engineering tool; the exit backup and the data upload; the portal pages. Behind the licence
    /// and expiry checks: the site's pages call HtmlCall as their script would.
    /// </summary>
    public class SiteTests : IDisposable
    {
        const string Pw = "pw1";
        readonly string oldDir, oldRoot, root, exeDir, communityDb;
        readonly bool msExisted;
        /// <summary>
        /// A random upper-case serial per test, so the folders under ms belong to this test alone.
        /// </summary>
        readonly string sn = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        readonly FormInit init;
        SiteServer site;

        public SiteTests()
        {
            oldDir = Directory.GetCurrentDirectory();
            root = TestDb.NewCommunity();
            communityDb = Path.Combine(GlobalState.DBNowRoot, "efast.db");
            init = new FormInit();
            exeDir = AppDomain.CurrentDomain.BaseDirectory;
            msExisted = Directory.Exists(Path.Combine(exeDir, "ms"));
            site = NewSite();
            oldRoot = GlobalFunc.SiteRoot;
            GlobalFunc.SiteRoot = site.Root;
            GlobalFunc.Site_JWT = "";
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Only the form types these tests open are closed.
                if (f is FormWebAdmin || f is FormFirst || f is FormAdmin || f is FormCfgHelp) f.Close();
            }
            FormAdmin.Core = null;
            init.Close();
            site.Stop();
            GlobalFunc.SiteRoot = oldRoot;
            GlobalFunc.Site_JWT = "";
            GlobalState.adminMode = false;
            GlobalState.adminModeSn = "x";
            Directory.SetCurrentDirectory(oldDir);
            string ms = Path.Combine(exeDir, "ms");
            // If ms existed before the test, only this serial's folder and its log folder are
            // removed; otherwise the whole ms folder, made during the test, goes.
            foreach (string d in msExisted ? new[] { Path.Combine(ms, sn), Path.Combine(ms, "log", sn) } : new[] { ms })
            {
                // Deletion errors are ignored so that a locked file cannot fail the test run.
                try { Directory.Delete(d, true); } catch (Exception) { }
            }
            try { Directory.Delete(root, true); } catch (Exception) { }
        }

        // ---- helpers --------------------------------------------------------------------------

        SiteServer NewSite()
        {
            // Binding port 0 lets the OS pick a free port; the port is read and released for the
            // server to use.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // Site data lives under root/site, so a second NewSite in the same test finds what the
            // first one stored.
            var s = new SiteServer(port, Path.Combine(root, "site"), "admin", Pw);
            s.Start();
            return s;
        }



        static CoreWebView2 Web(Form f)
        {
            // Same wait as OutlayTests.Open: at most 50 message pumps. The result is null if the
            // core never appears.
            for (int i = 0; i < 50 && F<WebView2>(f, "wv1").CoreWebView2 == null; i++) Application.DoEvents();
            return F<WebView2>(f, "wv1").CoreWebView2;
        }



        /// <summary>The sign-in as the site's form posts it: the token its page hands to the program, or null.</summary>
        string SignIn(string pw)
        {
            using (var wc = new WebClient())
            {
                byte[] r = wc.UploadValues(site.Root + "login.php", new NameValueCollection { { "user", "admin" }, { "pw", pw } });
                // The token is taken only from a page whose script also hands it on with
                // ForSiteCall2('listfirst', jwt). A refused sign-in has no such script and gives
                // null.
                Match m = Regex.Match(Encoding.UTF8.GetString(r), "var jwt='([^']+)';.*ForSiteCall2\\('listfirst',jwt\\)");
                return m.Success ? m.Groups[1].Value : null;
            }
        }

        /// <summary>A page of the site as the signed-in browser (token in its cookie) gets it.</summary>
        static string Fetch(string url, string token)
        {
            using (var wc = new WebClient())
            {
                // The token is sent as the jwt cookie; a null token fetches the page as a
                // signed-out browser.
                if (token != null) wc.Headers[HttpRequestHeader.Cookie] = "jwt=" + token;
                return Encoding.UTF8.GetString(wc.DownloadData(url));
            }
        }

        /// <summary>This community's database as a downloaded one (ms/&lt;sn&gt;/efast.db); the working directory is the exe folder, as the program runs.</summary>
        string PutLocalDb()
        {
            Directory.SetCurrentDirectory(exeDir);
            string local = Path.Combine(exeDir, "ms", sn, "efast.db");
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            // Overwrites any copy left by an earlier step.
            File.Copy(communityDb, local, true);
            return local;
        }

        /// <summary>The list (its 重新整理 button), the sign-in, and the token handed to the program.</summary>
        (CoreWebView2 web, string token, string local) SignedIn()
        {
            string local = PutLocalDb();
            // ForSiteCall("list") shows FormWebAdmin on the list. After the HTTP sign-in,
            // ForSiteCall2 with "listfirst" hands the token over as the page's script does.
            new HtmlCall().ForSiteCall("list");
            CoreWebView2 web = Web(FormWebAdmin.Core);
            string token = SignIn(Pw);
            web.InvokeHost("HtmlCall", "ForSiteCall2", "listfirst", token);
            return (web, token, local);
        }

        /// <summary>A FormMain whose menus are as FormMain_Load builds them (rows 7, 5, 5, 1, 6, 3).</summary>
        static FormMain NewMain()
        {
            var main = new FormMain();
            var rows = new[] { 7, 5, 5, 1, 6, 3 };
            // Six rows give six main buttons, and bnMenus gets one array per row with 7, 5, 5, 1,
            // 6 and 3 buttons, which OptMain and OptMenu index into.
            typeof(FormMain).GetField("bnMains", Any).SetValue(main, rows.Select(_ => new ImgBn("", new System.Drawing.Size(120, 36), new System.Drawing.Point(0, 0))).ToArray());
            typeof(FormMain).GetField("bnMenus", Any).SetValue(main, rows.Select(n => Enumerable.Range(0, n).Select(_ => new ImgBn("", new System.Drawing.Size(108, 92), new System.Drawing.Point(0, 47))).ToArray()).ToArray());
            return main;
        }

        static FormAdmin NewAdmin(string code)
        {
            // Core is cleared first, so ShowWindow starts from no admin form.
            FormAdmin.Core = null;
            FormAdmin.ShowWindow();
            FormAdmin a = FormAdmin.Core;
            Web(a);
            F<Sunny.UI.UITextBox>(a, "tx1").Text = "<ADMIN_UNLOCK_CODE>";
            Call(a, "OnDoubleClick", EventArgs.Empty);                      // reveals the tools
            F<Sunny.UI.UITextBox>(a, "tx1").Text = code;
            return a;
        }

        // ---- the admin site ------------------------------------------------------

        [Fact]
        public void SignInHandsTheTokenToTheProgramAndListsTheLocalDbs()
        {
            string local = PutLocalDb();
            new HtmlCall().ForSiteCall("list");
            CoreWebView2 web = Web(FormWebAdmin.Core);
            // Before sign-in, the list address serves the sign-in page and no community database
            // is open.
            Assert.StartsWith(site.Root + "show.php?sns=", web.Source);
            Assert.Contains("管理網站登入", Fetch(web.Source, null));              // signed out: the sign-in
            Assert.False(SqliteFunc.IsDbOpen());                                  // no community stays open

            string token = SignIn(Pw);
            web.InvokeHost("HtmlCall", "ForSiteCall2", "listfirst", token);

            Assert.True(GlobalState.adminMode);
            Assert.Equal(token, GlobalFunc.Site_JWT);
            string page = Fetch(web.Source, token);
            // The list shows the local copy along with its file's last write time.
            Assert.Contains("<td>" + sn + "</td><td>" + File.GetLastWriteTime(local).ToString("yyyy-MM-dd HH:mm:ss") + "</td>", page);
            Assert.Contains("sc2('open','" + sn + "')", page);
            Assert.Contains("尚無上傳的資料庫", page);
        }

        [Fact]
        public void UploadStoresTheDbAndTheListOffersItBack()
        {
            var (web, token, local) = SignedIn();
            List<string> shown = Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "up", sn, ""));

            StoredDb d = Assert.Single(site.Databases);
            Assert.Equal(sn, d.Sn);
            // The site stores exactly the bytes of the local copy.
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(site.DbFile(d.Idx)));
            Assert.True(File.Exists(Path.Combine(exeDir, "ms", sn, "tmp", "efast.db")));     // ForCopy's copy went up
            Assert.NotEmpty(shown);
            // Every alert shown carries the stored time, and the list then shows that same time.
            Assert.All(shown, t => Assert.Equal("上傳完成: " + sn + " " + d.Time.ToString("yyyy-MM-dd HH:mm:ss"), t));
            string page = Fetch(web.Source, token);
            Assert.Contains("<td>" + sn + "</td><td>" + d.Time.ToString("yyyy-MM-dd HH:mm:ss") + "</td>", page);
            Assert.Contains("sc3('lastdb','" + d.Idx + "','" + sn + "')", page);
        }

        [Fact]
        public void DownloadReplacesTheLocalDbWithTheStoredOne()
        {
            var (web, token, local) = SignedIn();
            Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "up", sn, ""));
            StoredDb d = site.Databases.Single();
            // The local file is overwritten with junk so that only a real download can make it
            // match again.
            File.WriteAllText(local, "stale");

            // The serial is passed in lower case and still finds the local folder.
            web.InvokeHost("HtmlCall", "ForSiteCall3", "lastdb", d.Idx.ToString(), sn.ToLowerInvariant());

            Assert.Equal(File.ReadAllBytes(site.DbFile(d.Idx)), File.ReadAllBytes(local));
            // %2c is the URL-encoded comma after the serial.
            Assert.StartsWith(site.Root + "show.php?sns=" + sn + "%2c", web.Source);          // the list again
        }

        [Fact]
        public void OpenStartsTheDownloadedCommunityInAdminMode()
        {
            var (web, token, local) = SignedIn();
            web.InvokeHost("HtmlCall", "ForSiteCall2", "open", sn);

            Assert.True(SqliteFunc.IsDbOpen());
            // DBNowRoot ends with a directory separator.
            Assert.Equal(Path.Combine(exeDir, "ms", sn) + Path.DirectorySeparatorChar, GlobalState.DBNowRoot);
            Assert.Equal(sn, GlobalState.adminModeSn);
            Assert.Equal("0", Val("select count(*) from housemain"));
            Assert.True(FormFirst.Core != null && FormFirst.Core.Visible);         // a new community: its first-run setup
            Assert.False(ATLock.CheckLocal(true));                                 // signed in: the licence server still refuses
            Assert.Contains("未授權", ATLock.msg);
            GlobalFunc.Site_JWT = "";
            Assert.False(ATLock.CheckLocal(true));
            Assert.Equal("管理者尚未登入!!", ATLock.msg);
        }

        [Fact]
        public void UploadErrorsAreShown()
        {
            var (web, token, local) = SignedIn();
            GlobalFunc.Site_JWT = token.Substring(0, token.Length - 2) + "xx";      // a forged token: the reply is an error line
            // The same error is shown twice, and the site stores nothing.
            Assert.Equal(new[] { "登入逾時，請重新登入!!", "登入逾時，請重新登入!!" },
                Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "up", sn, "")));
            Assert.Empty(site.Databases);

            GlobalFunc.Site_JWT = token;
            // A serial with no local database gives a single alert.
            Assert.Equal(new[] { "無資料可上傳!!" }, Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "up", "NODB1", "")));
            site.Stop();
            // With the server stopped, the upload reports a connection failure.
            Assert.Equal(new[] { "連線失敗，請確認網路連線!!" }, Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "up", sn, "")));
        }

        [Fact]
        public void FailedDownloadsLeaveNoDbAndABadFileIsWipedOnOpen()
        {
            var (web, token, local) = SignedIn();
            Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "up", sn, ""));
            string idx = site.Databases.Single().Idx.ToString();

            List<string> shown = Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "rdb", "999", sn));   // not on the site (404)
            Assert.StartsWith("下載替換資料失敗，請檢查網路後重試!![", Assert.Single(shown));
            // A failed download removes the local file rather than leaving it stale.
            Assert.False(File.Exists(local));

            site.Stop();                                                                // the site is gone
            shown = Alerts(() => web.InvokeHost("HtmlCall", "ForSiteCall3", "lastdb", idx, sn));
            Assert.StartsWith("下載替換資料失敗，請檢查網路後重試!![", Assert.Single(shown));
            Assert.False(File.Exists(local));

            File.WriteAllText(local, "not a database");
            web.InvokeHost("HtmlCall", "ForSiteCall2", "open", sn);
            Assert.False(File.Exists(local));                                          // -9: the folder is emptied
            Assert.False(SqliteFunc.IsDbOpen());
        }

        [Fact]
        public void SiteRefusesWithoutSignInAndKeepsItsStoreOverARestart()
        {
            Assert.Null(SignIn("wrong"));
            Assert.Contains("帳號或密碼錯誤!!", Encoding.UTF8.GetString(new WebClient().UploadValues(site.Root + "login.php",
                new NameValueCollection { { "user", "admin" }, { "pw", "wrong" } })));
            string token = SignIn(Pw);
            // Keeps the token's first and last parts but replaces the middle one. Under JWT the
            // signature then no longer matches, so CheckToken refuses it.
            string forged = token.Substring(0, token.IndexOf('.')) + ".eyJzdWIiOiJ4IiwiZXhwIjo5OTk5OTk5OTk5fQ." + token.Split('.')[2];
            Assert.Null(site.CheckToken(forged));
            Assert.Equal("admin", site.CheckToken(token));

            string file = Path.Combine(root, "up.db");
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            // Posts the file as a multipart upload to upDb.php with the given query.
            string Up(string q) { using (var wc = new WebClient()) return Encoding.UTF8.GetString(wc.UploadFile(site.Root + "upDb.php?" + q, file)); }
            // Replies take the form "code#message": -1 for a bad token, -2 for a serial with path
            // characters, and 1 on success. "a1" is stored as "A1".
            Assert.Equal("-1#登入逾時，請重新登入!!", Up("sn=A1&jwt=" + forged));
            Assert.Equal("-2#序號錯誤!!", Up("sn=../x&jwt=" + token));
            Assert.StartsWith("1#上傳完成: A1 ", Up("sn=a1&jwt=" + token));
            using (var wc = new WebClient())
            {
                // A plain body with no file part gives -3.
                Assert.Equal("-3#沒有收到資料庫檔案!!", wc.UploadString(site.Root + "upDb.php?sn=A1&jwt=" + token, "x"));
                // Downloading without a token is refused with 403.
                var e = Assert.Throws<WebException>(() => wc.DownloadData(site.Root + "dnDb.php?idx=1&jwt="));
                Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)e.Response).StatusCode);
            }

            site.Stop();
            site = NewSite();                                                             // the same folder
            StoredDb d = Assert.Single(site.Databases);
            Assert.Equal("A1", d.Sn);
            // IssueToken makes a valid token directly, without going through the sign-in form.
            Assert.Contains("sc3('lastdb','1','A1')", Fetch(site.Root + "show.php?sns=", site.IssueToken("admin")));
            using (var wc = new WebClient()) Assert.Equal(new byte[] { 1, 2, 3 }, wc.DownloadData(site.Root + "dnDb.php?idx=1&jwt=" + site.IssueToken("admin")));
        }

        // ---- the engineering tool ----------------------------------------------

        [Fact]
        public void EngineeringToolListsSlotsAndTheLicenceServerRefusesItsCommands()
        {
            FormAdmin a = NewAdmin("<ADMIN_LIST_CODE>");
            // bnSend sends the list code, and the page shows the slots.
            F<Button>(a, "bnSend").PerformClick();
            CoreWebView2 web = Web(a);
            Assert.Contains("<td width=10%>1</td><td width=10%></td>", web.LastHtml);
            Assert.Contains("到期,可用", web.LastHtml);                               // slot 1 awaits verification (state 0)

            F<Sunny.UI.UITextBox>(a, "tx3").Text = "sn0002";
            F<Sunny.UI.UITextBox>(a, "tx4").Text = "abcd";
            // AdminToolFix 1 raises three alerts in order: slot 1 cannot be changed, then the
            // confirmation, then the licence server's refusal. DbMainGetDb(1) stays empty.
            List<string> shown = Alerts(() => web.InvokeHost("HtmlCall", "AdminToolFix", 1));   // 修改序號
            Assert.Equal("不可以修位置1 !!", shown[0]);
            Assert.StartsWith("確認修改序號?", shown[1]);
            Assert.Equal("授權伺服器拒絕: 序號 未授權!!", shown[2]);
            Assert.Equal(new[] { "", "" }, SqliteFunc.DbMainGetDb(1));
        }

        [Fact]
        public void EngineeringToolRewritesAHouseholdsPaidUpMonth()
        {
            // Household A1 is paid up to 2024-06-01, with March and May marked paid.
            Val("insert into housemain (hhn,payto) values('A1','2024-06-01')");
            string h = Val("select idx from housemain where hhn='A1'");
            Val("insert into paymonth (t,hhn,m,pay) values(0," + h + ",'2024-03-01',1),(0," + h + ",'2024-05-01',1)");
            FormAdmin a = NewAdmin("");
            Assert.Equal(new System.Drawing.Size(1784, 961), a.ClientSize);
            Assert.Empty(Dialogs(() => F<Button>(a, "buttonOptDb").PerformClick(), file: communityDb));   // 選檔案
            F<ComboBox>(a, "cboxOpt").SelectedIndex = 0;                                 // 管理費
            F<Sunny.UI.UITextBox>(a, "tx3").Text = "a1";
            F<Sunny.UI.UITextBox>(a, "tx4").Text = "2024-04-01";

            // Setting the paid-up month to 2024-04-01 with the lower-case "a1" rewrites payto.
            // Ordered by month, March keeps pay 1 and May drops to 0.
            Assert.Equal(new[] { "Run完~" }, Alerts(() => F<Button>(a, "buttonOptW").PerformClick()));
            Assert.Equal("2024-04-01", Val("select payto from housemain where idx=" + h));
            Assert.Equal("1,0", Val("select group_concat(pay) from (select pay from paymonth order by m)"));
            F<Button>(a, "buttonOptR").PerformClick();
            Assert.Contains("<td align=center>A1</td><td align=center>2024-04-01</td>", Web(a).LastHtml);

            F<Sunny.UI.UITextBox>(a, "tx3").Text = "Z9";
            Assert.Equal(new[] { "無符合戶號或車號資料!!" }, Alerts(() => F<Button>(a, "buttonOptW").PerformClick()));
            ((IDisposable)typeof(FormAdmin).GetField("conn", Any).GetValue(null)).Dispose();
            typeof(FormAdmin).GetField("conn", Any).SetValue(null, null);
        }

        // ---- exit backup, data upload and the portal pages -----------------

        [Fact]
        public void ExitDialogBackupCopiesTheDbAndTheServerRefusesTheUpload()
        {
            FormMain main = NewMain();
            var seen = new List<string>();
            bool asked = false, yesNo = false;
            var t = new Timer { Interval = 20 };
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's dialog
                // Both alert forms are read from their static form fields on every tick.
                var alert = (Form)typeof(FormAlert).GetField("form", Any).GetValue(null);
                var exit = (Form)typeof(FormAlertAdmin).GetField("form", Any).GetValue(null);
                // Plain alerts are answered with "0" after their text is recorded.
                if (alert != null && alert.Visible) { seen.Add(AlertText(alert)); Call(alert, "BnAlertAcc", "0", ""); }
                else if (exit != null && exit.Visible && !asked) { asked = true; yesNo = F<ImgBn[]>(exit, "bnsAlert").Take(2).All(b => b.Visible); exit.BeginInvoke(new Action(() => Call(exit, "BnAlertAcc", "3", ""))); }   // 備份
                else if (exit != null && exit.Visible && seen.Count == 2) Call(exit, "BnAlertAcc", "1", "");     // then 不關閉
            };
            t.Start();
            try { Call(main, "BnTopAcc", "1", ""); } finally { disposed = true; t.Stop(); t.Dispose(); }

            Assert.True(yesNo);                                                         // 確定要關閉? offers Yes and No
            Assert.Equal("確定要備份資料嗎?", seen[0]);
            Assert.Equal("資料上傳失敗!!\r\n授權伺服器拒絕: 序號 未授權!!", seen[1]);
            // Even though the upload failed, the backup leaves exactly one *_資料上傳.db file under
            // the backup folder.
            Assert.Single(Directory.GetFiles(SqliteFunc.BackupRootFolder(), "*_資料上傳.db", SearchOption.AllDirectories));
            Assert.True(SqliteFunc.IsDbOpen());                                        // not closed
            main.Dispose();
        }

        [Fact]
        public void DataUploadAndPortalPagesFromTheMenus()
        {
            FormMain main = NewMain();
            // optMainNow picks the menu row that OptMenu indexes into.
            typeof(FormMain).GetField("optMainNow", Any).SetValue(main, 4);
            List<string> shown = Alerts(() => main.OptMenu(4));                          // G4/4 資料上傳
            Assert.Equal("資料上傳失敗!!\r\n授權伺服器拒絕: 序號 未授權!!", Assert.Single(shown));
            Assert.Single(Directory.GetFiles(SqliteFunc.BackupRootFolder(), "*_資料上傳.db", SearchOption.AllDirectories));

            // FormWeb keeps its form in a static core field.
            Form Web0() => (Form)typeof(FormWeb).GetField("core", Any).GetValue(null);
            main.OptMenu(5);                                                            // G4/5 ATlock
            Assert.Equal("https://portal.example", Web(Web0()).Source);
            // The portal opens as an MDI child of main.
            Assert.Same(main, Web0().MdiParent);

            // OptMain(5) switches to row 5, and the OptMenu calls after it pick items there. Each
            // page's address ends with r= and 14 digits.
            main.OptMain(5);                                                            // G5/0 API
            Assert.Matches("^https://portal\\.example/v1/tm/index\\.html\\?r=\\d{14}$", Web(Web0()).Source);
            main.OptMenu(1);                                                            // G5/1 DOC
            Assert.Matches("^https://portal\\.example/v1/tm/doc\\.html\\?r=\\d{14}$", Web(Web0()).Source);
            main.OptMenu(2);                                                            // G5/2 link net
            // The link page opens in FormLinkNet, which is also an MDI child of main.
            Assert.Matches("^https://portal\\.example/v1/tm/link\\.html\\?r=\\d{14}$", Web(FormLinkNet.Core).Source);
            Assert.Same(main, FormLinkNet.Core.MdiParent);
            main.Dispose();
        }
    }
}
