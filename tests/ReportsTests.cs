/*
 * Tests the program's PDF report viewers end to end. Each test starts a fresh community with
 * Community, enters data through the program's own SqliteFunc save methods or through direct SQL,
 * then runs a viewer's SetInfo or MakePDF by reflection through Build. Build saves the loaded
 * PdfiumViewer document to a temp file, turns it into text with the external pdftotext tool, and
 * strips all white space, so assertions match column values run together, such as "合計750". Dialogs
 * wraps any call that opens modal windows: it answers them from a timer and records their texts.
 * Houses, Outlays and Income all write to the same database, so they must run after Community, and
 * their dates come from Day and Roc.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// The PDF reports and their viewers: each is built from a fresh
    /// community's data behind the viewer's ATLock.CheckLocal(true) (SetInfo / MakePDF, as ShowWindow
    /// calls them), read back with pdftotext, and checked against what was entered.
    /// </summary>
    public class ReportsTests
    {
        /// <summary>
        /// Read once when the class loads, so every date helper in a run works from the same month.
        /// </summary>
        static readonly DateTime Now = DateTime.Now;
        /// <summary>
        /// Builds day d of the current month first and then adds m months, so Day(12, -1) is the
        /// 12th of last month. d must exist in the current month, which is why the tests use days
        /// up to 16.
        /// </summary>
        static string Day(int d, int m = 0) => new DateTime(Now.Year, Now.Month, d).AddMonths(m).ToString("yyyy-MM-dd");
        /// <summary>
        /// Gives the year and month in the Republic of China calendar (Gregorian year minus 1911),
        /// with no padding. Year 2000, month 7 with m = -1 gives "89/6".
        /// </summary>
        static string Roc(int m = 0) { var t = Now.AddMonths(m); return (t.Year - 1911) + "/" + t.Month; }

        /// <summary>A fresh community (TestDb), with the report art of htm\ in its working folder.</summary>
        static void Community()
        {
            TestDb.NewCommunity();
            // Sets the community name. Every report title asserted below begins with it.
            GlobalState.cfgapp[3] = "測試社區";
            // The source is the htm folder next to the assembly that holds SqliteFunc. Every file
            // under it is copied into htm under the current directory, keeping its subfolders.
            string from = Path.Combine(Path.GetDirectoryName(typeof(SqliteFunc).Assembly.Location), "htm");
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // from.Length + 1 also skips the path separator, so only the relative path is
                // appended under the destination htm.
                string to = Path.Combine(Directory.GetCurrentDirectory(), "htm", f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                // An existing file is kept. File.Copy without overwrite would throw on a second
                // Community call in the same run.
                if (!File.Exists(to)) File.Copy(f, to);
            }
        }


        /// <summary>
        /// Returns the highest idx in a table, which is how the helpers find the pack just saved.
        /// max over an empty table is NULL, which Rows turns into "".
        /// </summary>
        static int Max(string table) => SqlFunc.GetNumIntNoErr(Rows("select max(idx) from " + table)[0][0]);

        /// <summary>
        /// Reads every row of a query on the shared connection Conn as strings, one array per row,
        /// with NULL columns given as "".
        /// </summary>
        static List<string[]> Rows(string sql)
        {
            var rows = new List<string[]>();
            using (var cmd = new SqliteCommand(sql, Conn))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? "" : r.GetString(i)).ToArray());
            return rows;
        }

        /// <summary>
        /// Reads a field by name using the binding flags Any, so the tests can reach a viewer's
        /// private controls and arrays. A misspelled name returns a null FieldInfo and throws.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        /// <summary>The text of the PDF loaded in a viewer form, without white space.</summary>
        static string Text(Form form)
        {
            // A new GUID name for each call, so one build cannot read another build's file.
            string pdf = Path.Combine(Path.GetTempPath(), "rep-" + Guid.NewGuid().ToString("N") + ".pdf");
            // pv1 is the viewer's PdfViewer. Its loaded document is written out because pdftotext
            // reads from a file.
            Field<PdfiumViewer.PdfViewer>(form, "pv1").Document.Save(pdf);
            // Removing all white space makes the checks independent of layout spacing: adjacent
            // cells and rows run together, as in "合計750".
            return Regex.Replace(PdfToText(pdf), @"\s+", "");
        }

        static string PdfToText(string pdf)
        {
            // pdftotext must be on the PATH. -layout keeps the table columns in reading order, the
            // trailing "-" sends the text to standard output, and the output is decoded as UTF-8
            // so the Chinese text survives.
            var psi = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = System.Text.Encoding.UTF8 };
            // Standard output is read to the end before WaitForExit, so a full pipe cannot stall
            // the child process.
            using (var p = Process.Start(psi)) { string s = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return s; }
        }

        /// <summary>Builds a report as its ShowWindow does after the licence check and returns its text.</summary>
        static string Build(Form form, string method, params object[] args)
        {
            // Call invokes the named method with args by reflection. This leaves the built PDF in
            // pv1, where Text reads it.
            Call(form, method, args);
            return Text(form);
        }

        /// <summary>
        /// Runs act while answering the modal dialogs it opens: a file or print dialog is accepted
        /// (its accept button), any other (FormAlert) closed. Returns each dialog's texts.
        /// </summary>
        static List<string> Dialogs(Action act)
        {
            var seen = new List<string>();
            // Holds the dialogs already answered, so a dialog still visible on the next tick is
            // not clicked twice.
            var done = new HashSet<Form>();
            // A WinForms Timer ticks through the UI message loop. It only fires while act is
            // pumping messages, as a modal ShowDialog does.
            var timer = new Timer { Interval = 150 };
            bool disposed = false;
            timer.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never close a later test's dialog
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only visible modal forms count. done.Add returns false for a form already
                    // handled.
                    if (!f.Modal || !f.Visible || !done.Add(f)) continue;
                    // Records the form's type name followed by all of its nested control texts.
                    // The tests search these for messages and for captions such as "Print".
                    seen.Add(f.GetType().Name + ":" + Texts(f));
                    // A form with an AcceptButton, such as a file or print dialog, is accepted by
                    // clicking that button. Any other form is closed.
                    if (f.AcceptButton is Button b) b.PerformClick(); else f.Close();
                }
                // Forms that are now hidden leave done, so a later dialog that reuses the same
                // instance is answered again.
                done.RemoveWhere(f => !f.Visible);
            };
            timer.Start();
            // The flag is set before the timer stops, so a tick already queued does nothing. The
            // timer is disposed even if act throws.
            try { act(); } finally { disposed = true; timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>
        /// Joins a control's Text with the texts of all its descendants, depth first and with no
        /// separators.
        /// </summary>
        static string Texts(Control c) => c.Text + string.Concat(c.Controls.Cast<Control>().Select(Texts));

        // ---- data entered through the program's own save code ------------------------------

        static void Houses()
        {
            // Sets the monthly fee (hpay) to 1000 and reloads the configuration so the fee reports
            // see it.
            Exec("update cfgsmonth set v1='1000',b1=1 where cfgtype='hpay'");
            GlobalState.RefreshConfig();
            // Two households. A1 is paid up to four months ago with gold -500. A2 is paid a year
            // ahead with gold 200. The fee list later shows these as 少收500 and 多收200.
            Exec($"insert into housemain(idx,area,hhn,hs,usetype,owner,cta1,ctb1,payto,gold,note) values" +
                $"(1,'A','A1',30,0,'王小明','王小明','0912-000111','{Day(1, -4)}',-500,'分期中')," +
                $"(2,'A','A2',25,0,'李大華','李大華','','{Day(1, 12)}',200,'')");
        }

        /// <summary>A payable vendor paid by transfer and its outlays of last month, settled (支出 and 扣款): returns the two pack idxs.</summary>
        static int[] Outlays(int extra = 0)
        {
            // The vendor's fields include a bank, branch, account and account name. The reports
            // print these on the vendor's transfer lines.
            int com = SqliteFunc.SaveCompany(new[] { "清潔公司", "陳先生", "02-1234", "", "", "", "", "2", "土地銀行", "信義", "999-888", "清潔股份有限公司" }, 0, -1);
            var ids = new List<int>
            {
                SqliteFunc.SaveOutLay2(new[] { "1", com.ToString(), "垃圾袋", Day(12, -1), "1000", "0", "1000", "", "", "", "100", "0" },
                    new Dictionary<int, string[]> { { 1, new[] { "大垃圾袋", "600" } }, { 2, new[] { "小垃圾袋", "400" } } }, -1, -1),
                SqliteFunc.SaveOutLay1(new[] { "1", com.ToString(), "清潔費", Day(10, -1), "5000", "0", "5000", "", "", "二月份", "100", "0" }, -1, -1, 1),
                SqliteFunc.SaveOutLay1(new[] { "2", "0", "茶水", Day(15, -1), "500", "0", "500", "0", "", "會議茶水", "100", "0" }, -1, -1, 0),
            };
            // extra adds outlays of 10 each. Outlays(38) gives 3 + 38 = 41 outlays, one more than
            // the 40 a pack may print.
            for (int i = 0; i < extra; i++)
                ids.Add(SqliteFunc.SaveOutLay1(new[] { "2", "0", "雜支" + i, Day(16, -1), "10", "0", "10", "0", "", "", "100", "0" }, -1, -1, 0));
            // The settle map is keyed by 1-based position, for example {1: bags, 2: fee, 3: tea}.
            var settle = ids.Select((id, i) => new { k = i + 1, id }).ToDictionary(x => x.k, x => x.id);
            // Packs the same outlays twice for last month, with the last flag false and then true.
            // The tests use the first as the outlay pack and the second as the deduction pack.
            return new[] { SqliteFunc.SaveOutlayPack(Roc(-1), settle, ids.Count, false), SqliteFunc.SaveOutlayPack(Roc(-1), settle, ids.Count, true) };
        }

        /// <summary>Receipts of this month (a fee receipt and other items), settled as the month (SaveInComePack3) or a day; returns the pack.</summary>
        static int Income(bool month, int others = 1)
        {
            // The bank starts at 45000. SaveTaskMainBank records that as the last settled balance,
            // and the bank is then moved to 48000. The monthly report therefore shows 45,000, a
            // change of 3,000, and 48,000.
            Exec("update cfgbank set st=1,bank='台灣銀行',gold=45000 where idx=1");
            SqliteFunc.SaveTaskMainBank(new Dictionary<int, string[]> { { 1, new[] { "1", "台灣銀行", "大安", "123-456", "45000" } } });
            Exec("update cfgbank set gold=48000 where idx=1");
            // next is the idx for the next income row. After the loop, next - 1 is the number of
            // rows.
            int next = 1;
            // One fee receipt of 1500 for A1 (t = 0), with md set to the current month.
            Exec($"insert into income(idx,t,ino,iname,vno,vtime,hhn,hhni,gold,md,fake,ty) values({next++},0,0,'管理費','A001','{Day(5)}','A1',1,1500,'{SqlFunc.MBiNow()}',0,1)");
            for (int i = 0; i < others; i++)
                Exec($"insert into income(idx,t,ino,iname,vno,vtime,hhn,hhni,gold,fake,ty) values({next++},3,0,'場地租借{(i == 0 ? "" : i.ToString())}','B{i}','{Day(6)}','A2',2,{1000 + i},0,1)");
            // Each row settles under its own idx, at position i.
            var settle = Enumerable.Range(1, next - 1).ToDictionary(i => i, i => i);
            // month chooses the month pack (SaveInComePack3). Otherwise the day pack
            // (SaveInComePack1) is used, which the day report reads.
            if (month) SqliteFunc.SaveInComePack3(Roc(), settle, next - 1);
            else SqliteFunc.SaveInComePack1(Roc(), settle, next - 1);
            // The pack just made is taken as the highest incomepack idx.
            return Max("incomepack");
        }

        // ---- one test a report -------------------------------------------------------------

        [Fact]
        public void PettyCashReportListsThePackAndSavesIntoTheMonthFolder()
        {
            Community();
            // Three petty cash entries this month: 300 and 450 spent, and a -1000 refill. The
            // report's total of 750 is 300 + 450.
            int a = SqliteFunc.SavePCash(new[] { "0", "AB12345678", Day(3), "300", "文具" });
            int b = SqliteFunc.SavePCash(new[] { "1", "", Day(5), "450", "清潔用品" });
            int c = SqliteFunc.SavePCash(new[] { "4", "", Day(6), "-1000", "回補零用金" });
            // Positions 1 to 3 of the pack map to the three entries, in the order they were saved.
            int pno = SqliteFunc.SavePCashPack(Roc(), new Dictionary<int, int> { { 1, a }, { 2, b }, { 3, c } }, 3, new[] { 250, 750, 0, 0 });
            var form = new FormViewPCash();
            string s = Build(form, "SetInfo", pno);
            Assert.Contains("測試社區" + SqlFunc.TimeToRocCYM(Day(1)) + "零用金支出明細表", s);
            Assert.Contains("上期零用金結餘(0)", s);
            Assert.Contains("文具", s);   // the invoice number, its column narrow, wraps
            // With white space removed, the first row's amount 300 runs into the second row's
            // cells. This checks both rows and their order.
            Assert.Contains("300212/5收據清潔用品450", s);
            Assert.Contains("回補零用金回補零用金1,000", s);
            Assert.Contains("合計750", s);

            // 存檔: the dialog opens in <root>\<community>\<ROC year>\<month> with the report's name.
            string root = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // Points cfgapp[12] at a new temp root. The save button bnsV1[2] opens a file dialog
            // there, which Dialogs accepts.
            GlobalState.cfgapp[12] = root;
            Dialogs(() => Field<ImgBn[]>(form, "bnsV1")[2].PerformClick());
            // The expected file name combines the report month and today's date, each in the
            // program's file format.
            string name = "零用金報表" + SqlFunc.TimeToRocYMForFile(Day(1)) + "月份[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            string saved = Path.Combine(root, "測試社區", (Now.Year - 1911).ToString(), Now.Month.ToString(), name);
            Assert.True(File.Exists(saved), saved);
            // Reads the saved file back to show it holds the same report.
            Assert.Contains("合計750", Regex.Replace(PdfToText(saved), @"\s+", ""));
        }

        [Fact]
        public void AdvanceFundReportListsThePackUnderTheFundsName()
        {
            Community();
            // A fund of 20000. The entries 2000 + 1500 = 3500 leave 16500, and both figures are
            // passed to the pack below.
            int fund = SqliteFunc.SubsitsCreate("修繕基金", 20000);
            int a = SqliteFunc.SaveSubsist(fund, new[] { "1", "", Day(3), "2000", "水電修理" }, -1);
            int b = SqliteFunc.SaveSubsist(fund, new[] { "3", "", Day(4), "1500", "油漆" }, -1);
            // The lowest subsist idx is packed first. The report shows it as the fund's 20,000
            // advance line.
            int first = SqlFunc.GetNumIntNoErr(Rows("select min(idx) from subsist")[0][0]);
            int pno = SqliteFunc.SaveSubsistPack(Roc(), new Dictionary<int, int> { { 1, first }, { 2, a }, { 3, b } }, 3, fund, new[] { 16500, 3500, 0, 0 });
            string s = Build(new FormViewSubsist(), "SetInfo", pno);
            Assert.Contains("修繕基金預支款明細表", s);
            Assert.Contains("預支款修繕基金預支款20,000", s);
            Assert.Contains("收據水電修理2,000", s);
            Assert.Contains("簽領單油漆1,500", s);
            Assert.Contains("合計3,500", s);
            int[] sums = null;   // the balance the report carries equals the page's surplus: the advance counts once
            // sums starts as null and is filled by GetPdfSubsistDat through ref.
            SqliteFunc.GetPdfSubsistDat(pno, ref sums);
            Assert.Equal(16500, sums[2]);
        }

        [Fact]
        public void OutlayReportGivesOneVoucherAVendorAndACashSlip()
        {
            Community();
            int[] packs = Outlays();
            string s = Build(new FormViewOutlay(), "SetInfo", packs[0]);
            // The title month is last month, because Outlays dates every outlay there.
            Assert.Contains("中華民國" + SqlFunc.TimeToRocCYM(Day(1, -1)) + "份", s);
            // 清潔公司: its two outlays on one voucher (the bag's item lines), total 6,000, by transfer.
            Assert.Contains("清潔公司製表日期", s);
            Assert.Contains("1清潔費清潔股份有限公司5000", s);
            Assert.Contains("2垃圾袋大垃圾袋600小垃圾袋400合計6000", s);
            Assert.Contains("《銀行匯款》土地銀行信義-999-888清潔股份有限公司", s);
            // 茶水: a voucher of its own, paid in cash, with its signed slip.
            Assert.Contains("1茶水會議茶水500合計500", s);
            Assert.Contains("項目茶水領款內容會議茶水金額新台幣500元整", s);
            Assert.Contains("測試社區" + SqlFunc.TimeToRocCYM(Day(1, -1)) + "支出明細表", s);
            // 6,500 is 5,000 + 1,000 + 500.
            Assert.Contains("支出合計6,500", s);
            Assert.Contains("測試社區" + SqlFunc.TimeToRocCYM(Day(1, -1)) + "支出匯款名單", s);
            // Only the vendor appears on the transfer list, with its 6,000 total and account.
            Assert.Contains("清潔公司二月份6,000土地銀行信義999-888", s);
        }

        [Fact]
        public void OutlayVoucherPrintsOneOutlayWithItsLines()
        {
            Community();
            Outlays();
            var form = new FormViewOutlayOne();
            // Outlay idx 1 is the bag outlay, the first one Outlays saves in a fresh database.
            string s = Build(form, "SetInfo", 1);
            Assert.Contains("清潔公司製表日期", s);
            Assert.Contains("1垃圾袋大垃圾袋600小垃圾袋400合計1000", s);
            Assert.Contains("《銀行匯款》土地銀行信義999-888", s);
            Assert.Contains("主任委員財務委員監察委員", s);
            // dats[1] holds the outlay's name, which completes the voucher's title.
            Assert.Equal("支出傳票-垃圾袋", "支出傳票-" + Field<string[]>(form, "dats")[1]);
        }

        [Fact]
        public void DeductionReportGroupsByVendorWithTheTransferNotes()
        {
            Community();
            int[] packs = Outlays();
            // packs[1] is the pack saved with the true flag, which this viewer renders as the
            // deduction report.
            string s = Build(new FormViewOutlayed(), "SetInfo", packs[1]);
            Assert.Contains("測試社區管理委員會著領明細表", s);
            Assert.Contains("費用項目單據日期清潔公司", s);
            // The row starts with the outlay's date in ROC form, followed by its name, note and
            // amount.
            Assert.Contains(SqlFunc.TimeToRocCYMD(Day(10, -1)) + "清潔費二月份$5,000", s);
            Assert.Contains("費用項目單據日期其他支出", s);
            Assert.Contains("茶水會議茶水$500", s);
            Assert.Contains("月匯款備註真實姓名個人備註匯款備註清潔股份有限公司清潔公司二月份", s);
            Assert.Contains("測試社區" + SqlFunc.TimeToRocCYM(Day(1, -1)) + "扣款明細表", s);
            Assert.Contains("扣款合計6,500", s);
            Assert.Contains("測試社區" + SqlFunc.TimeToRocCYM(Day(1, -1)) + "支出匯款名單", s);
            Assert.Contains("銀行匯款清潔股份有限公司999-8886,000", s);
        }

        [Fact]
        public void MonthlyReportShowsTheIncomeBalancesAndBanks()
        {
            Community();
            Houses();
            Outlays();   // last month's outlays: the month report lists them
            int pno = Income(true);
            // Core is cleared first, so the NotNull below shows that FormPdfIncomeShow opened the
            // viewer.
            FormViewInCome.Core = null;
            var seen = Dialogs(() => new HtmlCall().FormPdfIncomeShow(pno));   // a page's call opens this viewer
            // The viewer's licence check shows ATLock.msg in a dialog, which Dialogs closed.
            Assert.Contains(seen, d => d.Contains(ATLock.msg));
            Assert.NotNull(FormViewInCome.Core);
            var form = new FormViewInCome();
            string s = Build(form, "SetInfo", pno);
            // SetInfo returns 1 for a pack within the limits. -999 is its refusal, checked in
            // PackLimitsRefuseOversizedReports.
            Assert.Equal(1, (int)Call(form, "SetInfo", pno));
            Assert.Contains("中華民國" + SqlFunc.TimeToRocCYM(Day(1)) + "份", s);
            Assert.Contains("現金(收據)收入2500", s);
            Assert.Contains("管理費(含清潔費)", s);
            Assert.Contains("場地租借", s);
            Assert.Contains("A1分期中-500", s);   // 住戶絀額: the households' balances
            Assert.Contains("A2200", s);
            Assert.Contains("台灣銀行45,0003,00048,000", s);   // the bank: last settled, change, now
            Assert.Contains("場地租借1,0002,500", s);   // the red total under 收入明細: the month's income
            Assert.Contains("2,500元", s);   // 本期收入
            Assert.Contains("6,500元", s);   // 本期支出: the outlays the 收支總表 lists
            Assert.Contains("收支總表", s);
            Assert.Contains("清潔公司-清潔費5,000", s);
            Assert.Contains("收入合計2,500支出合計6,500", s);
        }

        [Fact]
        public void DayReportShowsTheVoucherAndTheReceipts()
        {
            Community();
            Houses();
            // false makes Income settle a day pack, which is what the day report reads.
            int pno = Income(false);
            string s = Build(new FormViewInComeDay(), "SetInfo", pno);
            Assert.Contains("日報表(一)", s);
            Assert.Contains("收入傳票", s);
            Assert.Contains("管理費(含清潔費)11500", s);
            Assert.Contains("場地租借11000合計2500", s);
            // The accounting period runs from the first receipt (the 5th) to the last (the 6th).
            Assert.Contains("帳務期間" + SqlFunc.TimeToRocYMD(Day(5)) + "-" + SqlFunc.TimeToRocYMD(Day(6)), s);
        }

        [Fact]
        public void YearReportSumsTheMonthsIncomeAndDeductions()
        {
            Community();
            Houses();
            Outlays();
            Income(true);
            // The range runs from last month to this month, so it covers both the outlays and the
            // income.
            string ms = Roc(-1) + "-" + Roc();
            // GetPdfYearDats returns 1 when it finds data and hands out the seven arrays the year
            // viewer reads.
            Assert.Equal(1, SqliteFunc.GetPdfYearDats(ms, out var ym, out var titles, out var incomes, out var outTitles, out var outlays, out var banks));
            var form = new FormViewYear();
            // Each array is set on the viewer's private field of the given name before MakePDF
            // reads them.
            foreach (var f in new object[][] { new object[] { "ymsArps", ms }, new object[] { "ymDats", ym }, new object[] { "titleItems", titles }, new object[] { "incomesDats", incomes },
                new object[] { "titleItemOutlays", outTitles }, new object[] { "outlayesDats", outlays }, new object[] { "bankDats", banks } })
                form.GetType().GetField((string)f[0], Any).SetValue(form, f[1]);
            string s = Build(form, "MakePDF");
            Assert.Contains("年度收入總表", s);
            Assert.Contains("場地租借1,0001,000", s);
            Assert.Contains("年度支出總表", s);
            Assert.Contains("清潔公司6,0006,000", s);
            Assert.Contains("茶水500500", s);
            // The year totals: 2,500 is this month's income and 6,500 is last month's outlays.
            Assert.Contains("年度總收入：2,500", s);
            Assert.Contains("年度總支出：6,500", s);
        }

        [Fact]
        public void ArrearsListCountsTheMonthsOwed()
        {
            Community();
            Houses();
            // A second fee row, priced 1250 from next month.
            Exec($"insert into cfgsmonth (cfgtype,m,v1,b1) values('hpay','{Day(1, 1)}','1250',1)");
            FeeBox.SetTmpCfg(SqlFunc.MBiNow() + 1);   // a receipt priced for next month: the list still uses this month's fee
            // SetTmpCfgNow switches the temporary configuration back to this month, where the fee
            // is 1000.
            FeeBox.SetTmpCfgNow();
            Assert.Equal(1000, FeeBox.cfgsForTmp.cfgHouses[0]);
            // The configuration is left at next month's price, so the list below must not take its
            // fee from cfgsForTmp.
            FeeBox.SetTmpCfg(SqlFunc.MBiNow() + 1);
            var form = new FormViewHde();
            form.GetType().GetField("haveNowMonth", Any).SetValue(form, true);
            string s = Build(form, "SetInfo", 2);
            // A1 paid up to 4 months ago: 4 months of 1,000 owed, plus its 500 debt.
            Assert.Contains("1A1王小明1,000" + SqlFunc.TimeToRocYM(Day(1, -4)) + "44,500", s);
            // A2 is paid ahead, so it is not among the households in arrears.
            Assert.DoesNotContain("A2", s);
            Assert.Empty(SqliteFunc.GetPdfHde(5, true));
            Assert.Equal("3", SqliteFunc.GetPdfHde(3, false)[0][4]);
        }

        [Fact]
        public void ResidentListsShowTheHouseholdsAndSeats()
        {
            Community();
            Houses();
            // Seat B1-01 belongs to household 1, paid up to last month. The seat list should show
            // it next to A1.
            Exec($"insert into cfgseat(own,t,sno,hhn,payto) values(1,0,'B1-01',1,'{Day(1, -1)}')");
            string fee = Build(new FormViewHouseFee(), "SetInfo", 0, false, false);
            Assert.Contains("A1王小明1,000", fee);
            // Houses' gold values -500 and 200 appear as an underpayment and an overpayment.
            Assert.Contains("少收500", fee);
            Assert.Contains("多收200", fee);
            string contact = Build(new FormViewHouseContect(), "SetInfo");
            // Parentheses around the phone number are removed before matching.
            Assert.Contains("A1王小明0912-000111", contact.Replace("(", "").Replace(")", ""));
            var seat = new FormViewSeat();
            seat.GetType().GetField("modNow", Any).SetValue(seat, 0);
            string seats = Build(seat, "SetInfo", 0, 0);
            Assert.Contains("B1-01", seats);
            Assert.Contains("A1", seats);
        }

        [Fact]
        public void PaymentNoticeKeepsItsTextAndListsWhoOwes()
        {
            Community();
            Houses();
            var commonly = new FormPdfCommonly();
            // Types the notice's month and text into the payment boxes. BnPaymentAcc then runs
            // with its dialogs answered.
            Field<TextBoxPro[]>(commonly, "txsPayment")[0].Text = Roc();
            Field<TextBoxPro[]>(commonly, "txsPayment")[1].Text = "請於月底前繳費";
            var seen = Dialogs(() => Call(commonly, "BnPaymentAcc", "1", ""));
            // The text is written to b2.txt in the community root, so it is kept for later
            // notices.
            Assert.Equal("請於月底前繳費", File.ReadAllText(GlobalState.DBNowRoot + "b2.txt").Trim());
            Assert.Contains(seen, d => d.Contains(ATLock.msg));   // the viewer's own licence check stays
            var form = new FormViewPayment();
            // pdfArps (the month and text) and showDats (the rows from GetPdfPayment for this
            // month) are the inputs MakePDF reads.
            form.GetType().GetField("pdfArps", Any).SetValue(form, new[] { Roc(), "請於月底前繳費" });
            form.GetType().GetField("showDats", Any).SetValue(form, SqliteFunc.GetPdfPayment(Roc()));
            string s = Build(form, "MakePDF");
            Assert.Contains("A1", s);
            Assert.Contains("請於月底前繳費", s);
            // A2's owner is paid ahead, so the notice leaves that name out.
            Assert.DoesNotContain("李大華", s);
        }

        // ---- the rules the reports rest on ---------------------------------------------------

        [Fact]
        public void PackLimitsRefuseOversizedReports()
        {
            Community();
            // More than 40 outlays in a pack: the outlay page refuses to open the report.
            int[] packs = Outlays(38);
            // Both packs hold the 3 + 38 = 41 outlays.
            Assert.Equal(41, SqliteFunc.GetPdfOutlayCounts(packs[0], false));
            Assert.Equal(41, SqliteFunc.GetPdfOutlayCounts(packs[1], true));
            var seen = Dialogs(() => new FormOutLay().PrintPack(packs[0]));
            Assert.Contains(seen, d => d.Contains("支出超過40筆"));
            // A null Core shows that PrintPack did not open the viewer.
            Assert.Null(FormViewOutlay.Core);
            // More than 20 income items in a pack: the financial report is refused.
            int pno = Income(true, 21);
            int result = 0;
            seen = Dialogs(() => result = (int)Call(new FormViewInCome(), "SetInfo", pno));
            Assert.Equal(-999, result);
            Assert.Contains(seen, d => d.Contains("收入超過20項"));
        }

        [Fact]
        public void PrintSendsTheVoucherToThePrinter()
        {
            Community();
            Outlays();
            var form = new FormViewOutlayOne();
            Call(form, "SetInfo", 1);
            // Makes a print document from the loaded voucher PDF. PrintPage is counted to confirm
            // exactly one page goes out.
            var doc = Field<PdfiumViewer.PdfViewer>(form, "pv1").Document.CreatePrintDocument();
            int pages = 0;
            doc.PrintPage += (s, e) => pages++;
            // Needs an installed printer. The message names what the machine must provide.
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer (cups with printer-driver-cups-pdf, cupsd running)");
            doc.Print();
            Assert.Equal(1, pages);
            // The viewer's print button: the print dialog is accepted and the job goes out.
            var seen = Dialogs(() => Field<ImgBn[]>(form, "bnsV1")[1].PerformClick());
            // The print dialog's texts include "Print" and the name of the default printer.
            Assert.Contains(seen, d => d.Contains("Print") && d.Contains(new PrinterSettings().PrinterName));
        }
    }
}
