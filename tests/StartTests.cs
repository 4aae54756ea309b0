/*
 * Drives the program's startup forms end to end. Each test gets a fresh temporary root as its
 * working directory, clicks buttons and sends WebView2 host calls to the real forms, and then
 * checks the results. The checks go through SQL on the open community database and through the
 * static state in SqliteFunc and GlobalState. That state and each form's Core singleton are
 * static, so the constructor and Dispose reset them around every test. Helpers build the common
 * path: open the menu, create community 1 through first-run setup, open the wizard, and press its
 * save button while capturing any alert.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.WinForms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// The start: the community menu and its registry, a new
    /// community's database, the show-first file, the first-run setup, the setup wizard and the
    /// backups. Each test runs in its own working directory (the program's root), behind the
    /// licence and expiry checks of FormMain_Load.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Unique per test and made the working directory, so the registry, db/&lt;slot&gt;
        /// folders, sf.txt and backups all land here.
        /// </summary>
        readonly string root;
        /// <summary>
        /// Restored in Dispose before the root is deleted, because a directory cannot easily be
        /// removed while it is the current one.
        /// </summary>
        readonly string oldDir;
        readonly FormInit init;

        public StartTests()
        {
            oldDir = Directory.GetCurrentDirectory();
            SQLitePCL.Batteries_V2.Init();          // from the test folder, where Mono finds libsqlite3mc.so
            // The Guid in N form gives a folder name without dashes that no other test shares.
            root = Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Directory.SetCurrentDirectory(root);
            // SqliteFunc keeps the community and registry connections in static state, so
            // connections left by an earlier test are closed before this one starts.
            SqliteFunc.CloseDb();
            SqliteFunc.DbMainClose();
            // Admin mode and the wizard step are global; resetting them keeps an earlier test's
            // progress from steering this one's forms.
            GlobalState.adminMode = false;
            GlobalState.cfgStepNo = 0;
            // Created only after the working directory points at root.
            init = new FormInit();
        }

        public void Dispose()
        {
            // ToList takes a snapshot first, because closing a form removes it from
            // Application.OpenForms while the loop walks it.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is FormDbOpt || f is FormFirst || f is FormTaskMain || f is FormCopyRight || f is FormCfgHelp) f.Close();
            }
            // Clearing the Core singletons makes the next test see these forms as not open.
            FormCfgHelp.Core = null;
            FormCopyRight.Core = null;
            init.Close();
            // Connections are closed before the delete so open database files do not block
            // removing the folder.
            SqliteFunc.CloseDb();
            SqliteFunc.DbMainClose();
            ErrorFunc.LogForder = null;             // LoadBase pointed the log at this folder
            GlobalState.DBNowRoot = null;
            Directory.SetCurrentDirectory(oldDir);
            // A failed delete is ignored so cleanup never fails a test.
            try { Directory.Delete(root, true); } catch (Exception) { }
        }

        // ---- helpers --------------------------------------------------------------------------


        static ImgBn Bn(object o, string name, int i) => ((ImgBn[])F(o, name))[i];



        /// <summary>
        /// Runs a scalar query on the shared connection and returns its text; a null result gives
        /// an empty string. Tests join several columns with || so one comparison checks a whole
        /// row.
        /// </summary>
        static string Val(string sql)
        {
            // Invariant culture keeps numbers in the same form whatever the machine's locale is.
            using (var c = new SqliteCommand(sql, Conn)) return Convert.ToString(c.ExecuteScalar(), CultureInfo.InvariantCulture);
        }


        /// <summary>The community menu as FormInit shows it, with its page ready.</summary>
        static FormDbOpt Menu()
        {
            FormDbOpt.ShowWindow();
            // Pumps the message loop at most 50 times while the WebView2 core is still null, then
            // returns even if it never became ready.
            for (int i = 0; i < 50 && ((WebView2)F(FormDbOpt.Core, "wv1")).CoreWebView2 == null; i++) Application.DoEvents();
            return FormDbOpt.Core;
        }

        /// <summary>A new community in slot 1 through the menu (sp(1)), first-run data saved.</summary>
        FormFirst NewCommunity(int houses, int cars, int bikes)
        {
            // Opening slot 1 of a fresh registry leads to FormFirst, because the community has no
            // first-run data yet.
            var menu = Menu();
            ((WebView2)F(menu, "wv1")).CoreWebView2.InvokeHost("HtmlCall", "OptDb", 1);
            FormFirst first = FormFirst.Core;
            // Called before SaveFirst; without a chosen model SaveFirst returns -5, as
            // FirstRunSavesTheRoundingChoiceAndBasics shows.
            first.SetNuke();
            // The boxes hold name, household count, car seat count and bike seat count, in that
            // order, matching cfgapp's cmn, cmhsize, pcarn and pbiken.
            var txs = (TextBox[])F(first, "txs");
            txs[0].Text = "測試社區";
            txs[1].Text = houses.ToString();
            txs[2].Text = cars.ToString();
            txs[3].Text = bikes.ToString();
            // 1 means saved; the message is not needed on success.
            Assert.Equal(1, first.SaveFirst(out string msg));
            return first;
        }

        /// <summary>The wizard as FormMain_Load opens it while cfgStepNo &lt; 50.</summary>
        static FormTaskMain Wizard()
        {
            // The wizard opens on the step stored in GlobalState.cfgStepNo, which SaveFirst has
            // just set.
            var w = new FormTaskMain();
            w.ShowWindow();
            DoEvents(10);
            return w;
        }

        /// <summary>
        /// Presses the page's save button (bnPage index 2) and returns the first alert, or an empty
        /// string when none appeared, so an empty result means a silent save.
        /// </summary>
        static string SaveClick(FormTaskMain w)
        {
            List<string> seen = Alerts(() => Bn(w, "bnPage", 2).PerformClick());
            return seen.Count > 0 ? seen[0] : "";
        }

        // ---- S.2 / S.3: add a community and open it ------------------------------------------

        [Fact]
        public void AddCommunityAndOpenIt()
        {
            // A new registry starts with slot 1 marked [待連線].
            var menu = Menu();
            Assert.Contains("[待連線]", Html(menu));                     // slot 1 of the new registry
            // Adding a community appends slot 2, marked [待驗證], with an sp(2) call in the menu
            // page.
            Bn(menu, "bnsMain", 1).PerformClick();                          // 新增社區
            Assert.Contains("[待驗證]", Html(menu));
            Assert.Contains("sp(2)", Html(menu));

            ((WebView2)F(menu, "wv1")).CoreWebView2.InvokeHost("HtmlCall", "OptDb", 2);

            // Each slot's database lives at db/<slot>/efast.db under the root.
            string db = Path.Combine(root, "db", "2", "efast.db");
            Assert.True(File.Exists(db));
            Assert.Equal(2, SqliteFunc.cfgDbNo);
            // DBNowRoot ends with the directory separator, so callers can append file names
            // directly.
            Assert.Equal(Path.Combine(root, "db", "2") + Path.DirectorySeparatorChar, GlobalState.DBNowRoot);
            Assert.NotNull(FormFirst.Core);                                 // a new community: first-run setup
            Assert.True(FormFirst.Core.Visible);
            // Opening a community closes the menu and clears its Core.
            Assert.Null(FormDbOpt.Core);
            // the full schema, with its seed rows
            Assert.Equal("10", Val("select count(*) from cfgbank"));
            Assert.True(int.Parse(Val("select count(*) from sqlite_master where type='table'")) >= 30);
            // NaturalSort orders house numbers naturally
            foreach (string h in new[] { "A10", "B1", "A2", "a1" })
                new SqliteCommand("insert into housemain (hhn) values('" + h + "')", Conn).ExecuteNonQuery();
            // The inserts above join the house number into the SQL text, which works only for
            // these fixed values.
            var order = new List<string>();
            using (var r = new SqliteCommand("select hhn from housemain order by NaturalSort(hhn)", Conn).ExecuteReader())
                while (r.Read()) order.Add(r.GetString(0));
            // The expected order ignores case and compares digit runs by value, so a1 comes before
            // A2 and A2 before A10.
            Assert.Equal(new[] { "a1", "A2", "A10", "B1" }, order);
            // the file is encrypted: a plain open without the password cannot read it
            SqliteFunc.CloseDb();
            // The plain connection gives no password, and Pooling=False keeps it from sharing a
            // pooled handle with the program's own connection.
            using (var plain = new SqliteConnection("Data Source=" + db + ";Pooling=False"))
            {
                plain.Open();
                Assert.ThrowsAny<SqliteException>(() => new SqliteCommand("select count(*) from sqlite_master", plain).ExecuteScalar());
            }
        }

        [Fact]
        public void RefuseSecondPendingCommunity()
        {
            var menu = Menu();
            Bn(menu, "bnsMain", 1).PerformClick();
            // A second add while slot 2 is still pending raises exactly one alert and adds
            // nothing.
            List<string> seen = Alerts(() => Bn(menu, "bnsMain", 1).PerformClick());
            Assert.Equal(new[] { "尚有待驗證社區不可再新增!!" }, seen);
            // Field 4 of a registry row is 0 only for the pending slot, and there is exactly one
            // such row.
            Assert.Single(SqliteFunc.GetDbList(), r => r[4] == "0");
            Assert.Equal(2, SqliteFunc.GetDbList().Count);
        }

        // ---- S.4: restore by serial number -------------------------------------------------------

        [Fact]
        public void RestoreBySerialNumberStopsAtTheLicenceServer()
        {
            var menu = Menu();
            Bn(menu, "bnsMain", 1).PerformClick();                          // slot 2
            // Gives slot 2 a serial and key, so the serial check below has something to match.
            Assert.Equal(1, SqliteFunc.DbMainFixSn(2, "ab123456", "K1"));   // as FormAdmin does after the server agrees
            // The serial input box of the restore panel.
            var box = ((TextBoxPro[])F(menu, "txsP1"))[0];

            Bn(menu, "bnsMain", 2).PerformClick();                          // 轉移/序號: the panel comes up
            box.Text = "";
            // An empty serial is refused before anything else.
            Assert.Equal(new[] { "請輸入序號!!" }, Alerts(() => Bn(menu, "bnsMain", 4).PerformClick()));
            box.Text = "AB123456";
            // The typed AB123456 matches the stored ab123456, so the serial check ignores case.
            Assert.Equal(new[] { "此序號已在社區選單中!!" }, Alerts(() => Bn(menu, "bnsMain", 4).PerformClick()));
            box.Text = "ZX987654";
            // An unknown serial reaches the licence server check and produces a single refusal
            // alert, which leaves the registry unchanged.
            List<string> seen = Alerts(() => Bn(menu, "bnsMain", 4).PerformClick());
            Assert.Single(seen);
            Assert.Contains("授權伺服器拒絕", seen[0]);
            Assert.Equal(2, SqliteFunc.GetDbList().Count);                  // nothing added
            // DbMainFixSn returns -1 for slot 1, whatever serial is given.
            Assert.Equal(-1, SqliteFunc.DbMainFixSn(1, "XX", "YY"));        // position 1 is never changed
        }

        // ---- S.5: the show-first toggle ----------------------------------------------------------

        [Fact]
        public void ShowFirstToggleDecidesTheStart()
        {
            // a community opened before (FormMain_Load marks it last)
            SqliteFunc.InitOpt(1);
            // LoadBase and DbMainUpdateLastDb mark community 1 as the last one opened, which
            // StartUp later falls back to.
            FormInit.LoadBase();
            SqliteFunc.DbMainUpdateLastDb();
            SqliteFunc.CloseDb();

            var menu = Menu();
            // The first menu button toggles sf.txt in the root.
            Bn(menu, "bnsMain", 0).PerformClick();
            Assert.True(File.Exists(Path.Combine(root, "sf.txt")));
            menu.Close();
            // StartUp reads sf.txt: while it exists, the menu opens and no community is loaded.
            init.StartUp();                                                 // sf.txt: the menu first
            Assert.NotNull(FormDbOpt.Core);
            Assert.Null(FormFirst.Core);

            Bn(FormDbOpt.Core, "bnsMain", 0).PerformClick();                // switched off
            Assert.False(File.Exists(Path.Combine(root, "sf.txt")));
            FormDbOpt.HideWindow();
            // Without sf.txt, StartUp opens the last community, and because it has no first-run
            // data, FormFirst follows.
            init.StartUp();                                                 // the community opened last
            Assert.True(SqliteFunc.IsDbOpen());
            Assert.Equal(1, SqliteFunc.cfgDbNo);
            Assert.NotNull(FormFirst.Core);
        }

        // ---- S.6: first-run setup and its rounding choice ----------------------------------------

        [Fact]
        public void FirstRunSavesTheRoundingChoiceAndBasics()
        {
            var menu = Menu();
            ((WebView2)F(menu, "wv1")).CoreWebView2.InvokeHost("HtmlCall", "OptDb", 1);
            FormFirst first = FormFirst.Core;
            var txs = (TextBox[])F(first, "txs");
            txs[0].Text = "幸福社區";
            txs[1].Text = "120";
            txs[2].Text = "40";
            txs[3].Text = "60";
            // SaveFirst returns -5 and a message while no fee calculation model is chosen.
            Assert.Equal(-5, first.SaveFirst(out string msg));             // no model picked yet
            Assert.Equal("請選擇 管理費計算模式!!", msg);

            // The first button of FormFirst opens FormCfgHelp. Its A3 button stores the model in
            // the cfgs row of type nuke, in GlobalState.nukeVer and in FormFirst's label.
            Bn(first, "bns", 0).PerformClick();                             // 選擇模式 → FormCfgHelp
            DoEvents(10);
            var bnA3 = (Button)F(FormCfgHelp.Core, "bnA3");
            bnA3.PerformClick();
            DoEvents(10);
            Assert.Equal("A3", Val("select v1 from cfgs where cfgtype='nuke'"));
            Assert.Equal("A3", GlobalState.nukeVer);
            Assert.Equal("A3", ((Label)F(first, "lbNuke")).Text);

            // After a successful save, cfgapp holds the four basics and step 11, and registry
            // field 3 of slot 1 takes the community name.
            Assert.Equal(1, first.SaveFirst(out msg));
            Assert.Equal("幸福社區|120|40|60|11", Val("select cmn||'|'||cmhsize||'|'||pcarn||'|'||pbiken||'|'||stepno from cfgapp"));
            Assert.Equal(11, GlobalState.cfgStepNo);
            Assert.Equal("幸福社區", SqliteFunc.GetDbList().First(r => r[1] == "1")[3]);
        }

        // ---- S.7-11: the setup wizard ------------------------------------------------------------

        [Fact]
        public void WizardSavesHouseholds()
        {
            NewCommunity(12, 0, 0);
            var w = Wizard();
            // After first-run setup, the wizard starts on the households step.
            Assert.Equal(FormTaskMain.StepHouse, w.StepNow);
            // Each grid row takes a type, a lowercase house number, a name, a size and a ROC
            // pay-to month; the page shows 10 rows.
            for (int i = 0; i < 10; i++)
            {
                w.SetCell(i, 1, "0");
                w.SetCell(i, 2, "a" + (i + 1));
                w.SetCell(i, 3, "住戶" + (i + 1));
                w.SetCell(i, 4, "30.5");
                w.SetCell(i, 5, "113/1");
            }
            Assert.Equal("", SaveClick(w));
            Assert.Equal("10", Val("select count(*) from housemain"));
            // The house number is stored uppercased (a3 becomes A3), 113/1 becomes 2024-01-01, and
            // the idx equals the row's position.
            Assert.Equal("A3|住戶3|2024-01-01|30.5", Val("select hhn||'|'||cta1||'|'||payto||'|'||hs from housemain where idx=3"));
            // Progress shows saved households against the total of 12.
            Assert.Contains("10/12", GlobalState.formTaskInfo.GetInfo());

            // The next page shows households 11 and 12 in grid rows 0 and 1.
            Bn(w, "bnPage", 1).PerformClick();                              // page 2: households 11-12
            w.SetCell(0, 2, "A1");
            w.SetCell(1, 2, "B12");
            // A1 is already saved on page 1; the duplicate is named and nothing is saved until it
            // is changed.
            Assert.Equal("戶號重複: A1", SaveClick(w));
            w.SetCell(0, 2, "B11");
            Assert.Equal("", SaveClick(w));
            Assert.Equal("12", Val("select count(*) from housemain"));
            // Once all 12 households are in, the step advances to 12.
            Assert.Equal(12, GlobalState.cfgStepNo);                        // every household in: next step
        }

        [Fact]
        public void WizardSavesCarSeats()
        {
            NewCommunity(1, 2, 0);
            var w = Wizard();
            // The household is saved first, because the seats below refer to it by house number.
            w.SetCell(0, 2, "A1");
            SaveClick(w);
            w.ShowStep(FormTaskMain.StepCar);
            w.SetCell(0, 1, "2");
            w.SetCell(0, 2, "p1");
            w.SetCell(0, 3, "Z9");
            // An unknown house number is refused and named in the alert.
            Assert.Equal("查無此戶號!! [ Z9 ]", SaveClick(w));
            w.SetCell(0, 3, "a1");
            w.SetCell(0, 4, "113/5");
            w.SetCell(1, 2, "P2");
            Assert.Equal("", SaveClick(w));
            // The first car seat gets idx 10001. Its number p1 is stored uppercased, column 1
            // becomes t, the house number is stored as the household's idx (1), and 113/5 becomes
            // 2024-05-01.
            Assert.Equal("1|2|P1|1|2024-05-01", Val("select own||'|'||t||'|'||sno||'|'||hhn||'|'||payto from cfgseat where idx=10001"));
            // A seat row without a house number stores -1.
            Assert.Equal("-1", Val("select hhn from cfgseat where idx=10002"));
            Assert.Equal(13, GlobalState.cfgStepNo);
        }

        [Fact]
        public void WizardSavesBikeSeats()
        {
            NewCommunity(1, 0, 2);
            var w = Wizard();
            w.SetCell(0, 2, "A1");
            SaveClick(w);
            w.ShowStep(FormTaskMain.StepBike);
            w.SetCell(0, 1, "m1");
            w.SetCell(0, 2, "A1");
            w.SetCell(1, 1, "M1");
            // m1 and M1 count as the same seat number.
            Assert.Equal("車位號重複: M1", SaveClick(w));
            w.SetCell(1, 1, "M2");
            w.SetCell(1, 3, "112/12");
            Assert.Equal("", SaveClick(w));
            // Bike seats start at idx 20001 with t 4; 112/12 becomes 2023-12-01 below.
            Assert.Equal("1|4|M1|1", Val("select own||'|'||t||'|'||sno||'|'||hhn from cfgseat where idx=20001"));
            Assert.Equal("2023-12-01", Val("select payto from cfgseat where idx=20002"));
            Assert.Equal(14, GlobalState.cfgStepNo);
        }

        [Fact]
        public void WizardSavesBanksAndFinishes()
        {
            NewCommunity(1, 0, 0);
            var w = Wizard();
            w.SetCell(0, 2, "A1");
            SaveClick(w);
            // The sixth step button finishes the setup, and it is refused while no bank account is
            // saved.
            List<string> seen = Alerts(() => Bn(w, "bnSteps", 5).PerformClick());   // 完成設定 before the banks
            Assert.Equal(new[] { "請先完成 銀行帳戶 設定!!" }, seen);

            w.ShowStep(FormTaskMain.StepBank);
            // The bank columns hold state (1 enabled), bank, branch, account and amount; 15,000 is
            // stored as 15000.
            w.SetCell(0, 1, "1");
            w.SetCell(0, 2, "台灣銀行");
            w.SetCell(0, 3, "信義分行");
            w.SetCell(0, 4, "012-345");
            w.SetCell(0, 5, "15,000");
            w.SetCell(1, 1, "1");
            // An enabled account without a bank name is refused and its position is named; state 0
            // lets the row pass empty.
            Assert.Equal("帳戶 2 請輸入銀行!!", SaveClick(w));
            w.SetCell(1, 1, "0");
            Assert.Equal("", SaveClick(w));
            Assert.Equal("1|台灣銀行|信義分行|012-345|15000", Val("select st||'|'||bank||'|'||breach||'|'||accno||'|'||gold from cfgbank where idx=1"));
            // After the bank save, banklog holds 10 rows.
            Assert.Equal("10", Val("select count(*) from banklog"));

            // Finishing now raises no alert, sets step 50 in cfgapp and in memory, and closes the
            // wizard.
            Assert.Empty(Alerts(() => Bn(w, "bnSteps", 5).PerformClick()));
            Assert.Equal("50", Val("select stepno from cfgapp"));
            Assert.Equal(50, GlobalState.cfgStepNo);
            Assert.Null(FormTaskMain.Core);                                 // the menus take its place
        }

        [Fact]
        public void WizardImportsTheCommunityFromExcel()
        {
            NewCommunity(2, 0, 0);
            var w = Wizard();
            // Row 0 gets type 1 and a name, and row 1 gets a pay-to month; both are checked after
            // the round trip.
            w.SetCell(0, 1, "1");
            w.SetCell(0, 2, "A1");
            w.SetCell(0, 3, "王一");
            w.SetCell(1, 2, "A2");
            w.SetCell(1, 5, "113/3");
            SaveClick(w);
            w.ShowStep(FormTaskMain.StepExcel);

            string xls = Path.Combine(root, "社區資料表.xlsx");
            // ExportXls returns 1 on success and writes the community name at cell (0,1) and one
            // row per household from row 4.
            Assert.Equal(1, w.ExportXls(xls, out string msg));
            IWorkbook wb;
            using (var fs = File.OpenRead(xls)) wb = new XSSFWorkbook(fs);
            ISheet sh = wb.GetSheetAt(0);
            Assert.Equal("測試社區", NPOIFunc.GetCell(sh, 0, 1));
            Assert.Equal("A1", NPOIFunc.GetCell(sh, 4, 3));
            Assert.Equal("0", NPOIFunc.GetCell(sh, 4, 1));                  // types 0 and 1 swap in the workbook
            // The pay-to month stays in ROC form in the workbook.
            Assert.Equal("113/3", NPOIFunc.GetCell(sh, 5, 14));
            NPOIFunc.PutCell(sh, 0, 1, "匯入社區");
            // Row 6 adds household c3 with pay-to 113/6, seat S1 in column 9, seats P1/P2 split on
            // the slash in column 15 with their month 113/7 in column 19, and bike seat M1 in
            // column 20.
            string[] row = { "3", "", "B", "c3", "李三", "李三", "0912", "25", "地址3", "S1", "", "", "", "", "113/6", "P1/P2", "", "", "", "113/7", "M1", "" };
            for (int j = 0; j < row.Length; j++) NPOIFunc.PutCell(sh, 6, j, row[j]);
            using (var fs = File.Create(xls)) wb.Write(fs);

            // ImportXls rewrites the community from the workbook: the new name, 3 households and
            // the seat counts 2 and 1 go into cfgapp and the registry.
            Assert.Equal(1, w.ImportXls(xls, out msg));
            Assert.Equal("匯入社區|3|2|1", Val("select cmn||'|'||cmhsize||'|'||pcarn||'|'||pbiken from cfgapp"));
            // The type exported as 0 for row 0 comes back as 1, so the swap is undone on import.
            Assert.Equal("1|A1|王一", Val("select usetype||'|'||hhn||'|'||cta1 from housemain where idx=1"));
            Assert.Equal("C3|2024-06-01", Val("select hhn||'|'||payto from housemain where idx=3"));
            // S1 is stored with own 0, t 0, and household idx 3.
            Assert.Equal("0|0|3", Val("select own||'|'||t||'|'||hhn from cfgseat where sno='S1'"));
            Assert.Equal("1|0|2024-07-01", Val("select own||'|'||t||'|'||payto from cfgseat where sno='P2'"));
            Assert.Equal("1|4", Val("select own||'|'||t from cfgseat where sno='M1'"));
            Assert.Equal("匯入社區", SqliteFunc.GetDbList().First(r => r[1] == "1")[3]);
            // After an import, the wizard step is set to the banks step.
            Assert.Equal(FormTaskMain.StepBank, GlobalState.cfgStepNo);
        }

        // ---- S.19: backups, and the licence that stays refused ---------------------------------

        [Fact]
        public void BackupsAreWrittenAndKept()
        {
            NewCommunity(5, 0, 0);
            new SqliteCommand("insert into housemain (idx,hhn) values(1,'A1')", Conn).ExecuteNonQuery();
            // Backup folders are named by the 3-digit ROC year plus MMdd, e.g. 113 and 0305 give
            // 1130305.
            string day = (DateTime.Now.Year - 1911).ToString("000") + DateTime.Now.ToString("MMdd");
            string folder = Path.Combine(root, "db", "1", "backup", day);

            // A daily backup is written only once per day, so the second call adds no file; a
            // non-daily one writes its own file beside it.
            SqliteFunc.ForBackup("每日啟動", true);
            SqliteFunc.ForBackup("每日啟動", true);                           // once a day
            SqliteFunc.ForBackup("支出結算", false);
            string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(s => s).ToArray();
            Assert.Equal(2, files.Length);
            Assert.Contains("daily_每日啟動.db", files);
            // In sorted order the non-daily file comes before daily_每日啟動.db; it opens through
            // OpenDbFile and holds the inserted row.
            Assert.EndsWith("_支出結算.db", files[0]);
            using (var c = SqliteFunc.OpenDbFile(Path.Combine(folder, files[0]), null))
                Assert.Equal("A1", Convert.ToString(new SqliteCommand("select hhn from housemain where idx=1", c).ExecuteScalar()));

            // 31 dated folders in early 2021 plus today's make 32.
            for (int i = 1; i <= 31; i++)
            {
                DateTime d = new DateTime(2021, 1, 1).AddDays(i);
                Directory.CreateDirectory(Path.Combine(root, "db", "1", "backup", (d.Year - 1911).ToString("000") + d.ToString("MMdd")));
            }
            // 30 folders remain after the check, and today's is among them.
            SqliteFunc.BackupCountCheck();                                  // FormMain's constructor: 30 days kept
            string[] left = Directory.GetDirectories(Path.Combine(root, "db", "1", "backup"));
            Assert.Equal(30, left.Length);
            Assert.Contains(folder, left);

            // admin mode: the upload copy of ms/<sn>/efast.db
            GlobalState.adminModeSn = "SN1";
            Directory.CreateDirectory(Path.Combine(root, "ms", "SN1"));
            File.Copy(Path.Combine(folder, files[0]), Path.Combine(root, "ms", "SN1", "efast.db"));
            // In admin mode, ForCopy copies ms/<sn>/efast.db into its tmp folder and returns 1.
            Assert.Equal(1, SqliteFunc.ForCopy());
            Assert.True(File.Exists(Path.Combine(root, "ms", "SN1", "tmp", "efast.db")));
        }

        [Fact]
        public void LicenceStaysRefused()
        {
            NewCommunity(5, 0, 0);
            // Slot 1 of a new registry is not licensed, whichever argument CheckLocal gets, and
            // its message states so.
            Assert.False(ATLock.CheckLocal(false));
            Assert.Equal("此社區授權待連線!!", ATLock.msg);     // slot 1 of a new registry
            Assert.False(ATLock.CheckLocal(true));
            // Uploading raises exactly one alert, which begins with the failure text.
            List<string> seen = Alerts(() => ATLock.UploadDb());
            Assert.Single(seen);
            Assert.StartsWith("資料上傳失敗!!", seen[0]);
            // A login call to the network tool with these values returns a result that starts with
            // -2#.
            Assert.StartsWith("-2#", ATLock.CheckNetTool("AB", "K", new Dictionary<string, string> { { "opt", "login" } }));
        }
    }
}
