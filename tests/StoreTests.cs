/*
 * Drives the convenience-store billing flow end to end against a freshly reset database, then
 * checks the resulting rows with SQL through Q. Each test builds a community, works the forms
 * through their button and text-box arrays or the page's host calls, and asserts on the alert
 * texts that Dialogs collects. The helpers share the static Month and Today strings and the global
 * fee-to-debt flag. ImportList and ImportStatement save a column layout first and then feed a
 * temporary workbook from Book, so the layout always matches the rows. Bills must exist through
 * MakeBills before any payment list, statement or hand entry can match against them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.Core;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// The convenience-store collection: the setup steps of Form711, the
    /// store-number workbook, bill batches, Form711Func (bills, payment-list and bank-statement
    /// imports), the review and Form711Keyin, each through the buttons and page calls the program
    /// uses, on a fresh community.
    /// </summary>
    public class StoreTests
    {
        /// <summary>
        /// Both values are captured once, when the class is first used, so every test in a run
        /// compares against the same month and day strings. Month is the form SqlFunc.GetRocYM
        /// returns, which is the form in which bills store gtime1.
        /// </summary>
        static readonly string Month = SqlFunc.GetRocYM();
        /// <summary>
        /// Written as the pay and credit dates in the generated payment-list and statement rows.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyy/MM/dd");

        // ---- helpers ----





        /// <summary>A fresh community with households A1, A2 (area A) and B1 (area B), store member
        /// numbers 11, 12 and 21, a fixed fee of 1000, paid up to last month.</summary>
        static void Community(bool houses = true)
        {
            // With houses false the community stays empty, which is enough for the setup-step
            // tests that only save configuration.
            Fresh();
            if (!houses) return;
            // payto is set to the first day of the previous month, as yyyy-MM-01. This matches the
            // bill tests, which expect exactly one 1000 bill per household for the current month.
            string paid = DateTime.Now.AddMonths(-1).ToString("yyyy-MM") + "-01";
            Exec("insert into housemain (idx,area,hhn,owner,cta1,sm1,payto) values (1,'A','A1','王一','王一','11','" + paid + "'),(2,'A','A2','王二','王二','12','" + paid + "'),(3,'B','B1','李三','李三','21','" + paid + "')");
            Exec("update cfgsmonth set v1='1000',b1=1 where cfgtype='hpay'");
            // Runs after the cfgsmonth update, so whatever FeeBox loads already includes the 1000
            // fee.
            FeeBox.Init();
        }


        static T Open<T>(Func<T> make) where T : Form
        {
            T f = make();
            // Pumps messages up to 50 times, with 2 ms sleeps, until the page has rendered. The
            // form is returned even if LastHtml is still null when the loop ends.
            for (int i = 0; i < 50 && Web(f)?.LastHtml == null; i++) { Application.DoEvents(); Thread.Sleep(2); }
            return f;
        }

        static Form711 Open711() => Open<Form711>(() => new Form711());

        /// <summary>The state shown beside a setup step of the Form711 page.</summary>
        static string Step(Form711 f, string step)
        {
            // The page is regenerated first, so settings saved just before are reflected in
            // LastHtml.
            f.UpdateHtml();
            string h = Web(f).LastHtml;
            int i = h.IndexOf(step);
            // Whichever of 已設定 or 未設定 appears first after the step label decides the result. For
            // example, with 已設定 at offset 120 and 未設定 at 300 the step reads as set. If neither
            // appears, it reads as 未設定.
            int a = h.IndexOf("已設定", i), b = h.IndexOf("未設定", i);
            return a >= 0 && (b < 0 || a < b) ? "已設定" : "未設定";
        }

        static void Type(TextBoxPro[] txs, params (int i, string v)[] vals)
        {
            // Indices are positions in the form's TextBoxPro array, not column or field numbers.
            foreach (var (i, v) in vals) txs[i].Text = v;
        }

        static string Book(params string[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), "st_" + Guid.NewGuid().ToString("N") + ".xlsx");
            var wb = new XSSFWorkbook();
            ISheet sh = wb.CreateSheet("s");
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) sh.CreateRow(r).CreateCell(c);
            // The second pass stores every value as a string cell, so amounts such as 1000 reach
            // the importers as text.
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sh.GetRow(r);
                for (int c = 0; c < rows[r].Length; c++) (row.GetCell(c) ?? row.CreateCell(c)).SetCellValue(rows[r][c]);
            }
            // The file is left in the temp folder under a random name, so parallel tests never
            // collide on it.
            using (var fs = new FileStream(path, FileMode.Create)) wb.Write(fs);
            return path;
        }

        // A bank statement with the store payment Q100 (1,000), then the hand entry of Form711Keyin
        // for this month's fee, typing each pay number in turn.
        static (TextBoxPro[] tx, ImgBn[] bn) HandEntry(params string[] payNos)
        {
            Community();
            var fn = MakeBills();
            // The statement holds the one payment Q100 from payer 11, and fee-to-debt is off.
            ImportStatement(fn, false, new[] { Today, Today, "7-11", "11", "Q100", "1000", "1000" });
            // bns[15] of Form711Func opens Form711Keyin, whose Core is read only after the click.
            Dialogs(() => F<ImgBn[]>(fn, "bns")[15].PerformClick());
            var k = Form711Keyin.Core;
            var tx = F<TextBoxPro[]>(k, "txsB11");
            var bn = F<ImgBn[]>(k, "bnsB11");
            Dialogs(() =>
            {
                bn[1].PerformClick();
                bn[7].PerformClick();
                tx[7].Text = SqlFunc.GetRocYMD();
                tx[8].Text = SqlFunc.GetRocYMD();
                tx[11].Text = Month;
                // Each assignment changes the box again, so the form reacts to every pay number in
                // turn and the last one stays shown.
                foreach (string p in payNos) tx[10].Text = p;
            });
            return (tx, bn);
        }

        /// <summary>Bills for all households this month through Form711Func (產生繳費單).</summary>
        static Form711Func MakeBills()
        {
            Dialogs(() => Form711Func.ShowWindow());
            var fn = Form711Func.Core;
            // bns[12] generates the bills. Core is returned so the import helpers can call into
            // the same form.
            Dialogs(() => F<ImgBn[]>(fn, "bns")[12].PerformClick());
            return fn;
        }

        /// <summary>Step three layout (pay date, way, payer no, bill no, due, paid in A-F from row 2),
        /// then the store payment list imported.</summary>
        static List<string> ImportList(Form711Func fn, params string[][] rows)
        {
            // A2 to F2 point at the first data row, because Book writes the header on sheet row 1.
            SqliteFunc.Sm4Save(new[] { "1", "A2", "B2", "C2", "D2", "E2", "F2", "", null });
            string path = Book(new[] { new[] { "繳費日期", "繳費方式", "客戶編號", "銷帳編號", "應收", "實收" } }.Concat(rows).ToArray());
            var alerts = Dialogs(() => fn.ImportPayList(path));
            // Lets queued UI work finish, such as showing the review window after unmatched rows.
            Pump();
            return alerts;
        }

        /// <summary>Step two layout (pay date, credit date, way, payer no, bill no, due, paid in A-G),
        /// store fee 15, then the bank statement imported.</summary>
        static List<string> ImportStatement(Form711Func fn, bool feeToDebt, params string[][] rows)
        {
            // Positions 8 to 10 hold the three handling fees read back by SMHandFee, here 15, 0
            // and 0.
            SqliteFunc.Sm3Save(new[] { "1", "A2", "B2", "C2", "D2", "E2", "F2", "G2", "15", "0", "0", "0" });
            // Set before each import, so it applies to every statement row of that import.
            GlobalState.superMainFeeToDebt = feeToDebt;
            string path = Book(new[] { new[] { "繳費日期", "入帳日期", "繳費方式", "客戶編號", "銷帳編號", "應收", "實收" } }.Concat(rows).ToArray());
            var alerts = Dialogs(() => fn.ImportPayYes(path));
            Pump();
            return alerts;
        }

        // ---- jobs ----

        [Fact]
        public void Step1MemberNumbersSavedPerArea()
        {
            // Member numbers show zero-padded in the setup grid, so "11" appears in tx[60] as
            // "011".
            Community();
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 1);
            var tx = F<TextBoxPro[]>(f, "txsB1");
            Assert.Equal(new[] { "1", "A1", "王一", "011", "2", "A2" }, new[] { tx[0].Text, tx[1].Text, tx[2].Text, tx[60].Text, tx[3].Text, tx[4].Text });
            // Offsets 60, 80 and 100 take member numbers for the first listed household, and 61
            // and 81 for the second. The asserts show 100 lands in sm3 and that sm4, left
            // untouched, saves as empty.
            Type(tx, (60, "31"), (80, "32"), (61, "33"), (81, "34"), (100, "35"));
            Dialogs(() => F<ImgBn[]>(f, "bnsB1")[24].PerformClick());
            Assert.Equal("31|32|35|", Q("select sm1||'|'||sm2||'|'||sm3||'|'||sm4 from housemain where idx=1"));
            Assert.Equal("33|34", Q("select sm1||'|'||sm2 from housemain where idx=2"));
            Assert.Equal("已設定", Step(f, "步驟一"));
        }

        /// <summary>
        /// bn[3] is clicked before saving. It turns on fee-to-debt, which is stored in sm3hfd as
        /// b1=1 and also set in GlobalState.
        /// </summary>
        [Fact]
        public void Step2StatementLayoutAndFeeToDebt()
        {
            Community(false);
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 3);
            Type(F<TextBoxPro[]>(f, "txsB3"), (0, "1"), (1, "A2"), (2, "B2"), (3, "C2"), (4, "D2"), (5, "E2"), (6, "F2"), (7, "G2"), (8, "15"), (9, "10"), (10, "8"));
            var bn = F<ImgBn[]>(f, "bnsB3");
            bn[3].PerformClick();
            Assert.Equal(new[] { "設定完成" }, Dialogs(() => bn[1].PerformClick()));
            // Sheet, first cell, last cell and the three fees land in v1, v2, v8 and v9 to v11 of
            // the sm3 row.
            Assert.Equal("1|A2|G2|15|10|8", Q("select v1||'|'||v2||'|'||v8||'|'||v9||'|'||v10||'|'||v11 from cfgs where cfgtype='sm3'"));
            Assert.Equal(new[] { 15, 10, 8 }, SqliteFunc.SMHandFee());
            Assert.True(GlobalState.superMainFeeToDebt);
            Assert.Equal("1", Q("select b1 from cfgs where cfgtype='sm3hfd'"));
            Assert.Equal("已設定", Step(f, "步驟二"));
        }

        [Fact]
        public void Step3PayListLayout()
        {
            Community(false);
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 4);
            Type(F<TextBoxPro[]>(f, "txsB4"), (0, "2"), (1, "A3"), (2, "B3"), (3, "C3"), (4, "D3"), (5, "E3"), (6, "F3"));
            Assert.Equal(new[] { "設定完成" }, Dialogs(() => F<ImgBn[]>(f, "bnsB4")[1].PerformClick()));
            // Only the first seven entries are compared: the sheet and the six column cells.
            Assert.Equal(new[] { "2", "A3", "B3", "C3", "D3", "E3", "F3" }, SqliteFunc.GetSM4().Take(7));
            Assert.Equal("已設定", Step(f, "步驟三"));
        }

        [Fact]
        public void Step4SlipCellsAndBlankForm()
        {
            Community(false);
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 5);
            var tx = F<TextBoxPro[]>(f, "txsB5");
            var bn = F<ImgBn[]>(f, "bnsB5");
            // The upload goes through a file picker answered with a one-cell workbook, and tx[53]
            // then reports completion.
            Dialogs(() => bn[1].PerformClick(), file: Book(new[] { "繳費單" }));
            Assert.Equal("上傳完成", tx[53].Text);
            Type(tx, (0, "A1"), (6, "B2"), (55, "C3"), (11, "D4"), (12, "電話"), (13, "02-1234"));
            Assert.Equal(new[] { "設定完成" }, Dialogs(() => bn[2].PerformClick()));
            // tx[55] is stored as v13, and v15 reads 1 without being typed. The extra label row
            // from tx[11] to tx[13] is saved separately and read back through GetSM52.
            Assert.Equal("A1|B2|C3|1", Q("select v1||'|'||v7||'|'||v13||'|'||v15 from cfgs where cfgtype='sm5'"));
            Assert.Equal(new[] { "D4", "電話", "02-1234" }, SqliteFunc.GetSM52()[0]);
            Assert.Equal("已設定", Step(f, "步驟四"));
        }

        [Fact]
        public void CollectionBank()
        {
            Community(false);
            var f = Open711();
            // Host code 711 opens the collection-bank choice, and bn[3] changes the selection
            // before bn[1] saves it as "2".
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 711);
            var bn = F<ImgBn[]>(f, "bnsB711");
            bn[3].PerformClick();
            Dialogs(() => bn[1].PerformClick());
            Assert.Equal("2", Q("select v1 from cfgs where cfgtype='sm711'"));
            Assert.Contains("智生活", Web(f).LastHtml);
        }

        [Fact]
        public void PaymentSiteAndBackupNote()
        {
            Community(false);
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 6);
            Type(F<TextBoxPro[]>(f, "txsB6"), (0, "https://pay.example"), (1, "每月備份"));
            Dialogs(() => F<ImgBn[]>(f, "bnsB6")[2].PerformClick());
            Assert.Equal(new[] { "https://pay.example", "每月備份" }, SqliteFunc.GetSM6());
            f.UpdateHtml();
            // The search starts at the backup-note heading, so the match must come from that
            // section of the page.
            Assert.Contains("每月備份", Web(f).LastHtml.Substring(Web(f).LastHtml.IndexOf("備份說明")));
        }

        [Fact]
        public void StoreNumberWorkbookDownAndUp()
        {
            Community();
            // The template is copied from the test binaries into a relative xls folder, so
            // xls/711.xlsx resolves from the current directory.
            string bin = Path.GetDirectoryName(typeof(StoreTests).Assembly.Location);
            Directory.CreateDirectory("xls");
            File.Copy(Path.Combine(bin, "xls", "711.xlsx"), Path.Combine("xls", "711.xlsx"), true);
            var f = Open711();
            string down = Path.Combine(Path.GetTempPath(), "st_" + Guid.NewGuid().ToString("N") + ".xlsx");
            Dialogs(() => f.Xls711DownRun(), file: down);
            IWorkbook wb;
            using (var fs = new FileStream(down, FileMode.Open)) wb = new XSSFWorkbook(fs);
            ISheet sh = wb.GetSheetAt(0);
            // Sheet row 1 is the first household: its number, owner and sm1.
            Assert.Equal(new[] { "A1", "王一", "11" }, new[] { 0, 1, 2 }.Select(c => NPOIFunc.GetCell(sh, 1, c)));
            NPOIFunc.PutCell(sh, 1, 2, "41");
            // Columns 2 and 5 map to sm1 and sm4, as the assert on household 1 shows.
            NPOIFunc.PutCell(sh, 1, 5, "44");
            using (var fs = new FileStream(down, FileMode.Create)) wb.Write(fs);
            var alerts = Dialogs(() => Web(f).InvokeHost("HtmlCall", "Xls711Up"), file: down);
            // All three households are counted, although only A1 was edited, and B1 keeps its 21.
            Assert.Equal("超商編號 上傳作業完成\r\n共計戶號 3 筆", alerts.Last());
            Assert.Equal("41|44", Q("select sm1||'|'||sm4 from housemain where idx=1"));
            Assert.Equal("21", Q("select sm1 from housemain where idx=3"));
        }

        [Fact]
        public void BillBatchListedAndDeleted()
        {
            Community();
            MakeBills();
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 9);
            // The batch box shows this month's batch created by MakeBills.
            Assert.Equal(Month, F<TextBoxPro[]>(f, "txsB9")[0].Text);
            var alerts = Dialogs(() => F<ImgBn[]>(f, "bnsB9")[3].PerformClick());
            Assert.Equal("刪除完成‧", alerts.Last());
            // Deleting a batch removes both its superlog entry and all its supermain bills, then
            // clears the box.
            Assert.Equal("0|0", Q("select (select count(*) from superlog)||'|'||(select count(*) from supermain)"));
            Assert.Equal("", F<TextBoxPro[]>(f, "txsB9")[0].Text);
        }

        [Fact]
        public void BillsMadeAndWrittenOnTheBlankForm()
        {
            Community();
            File.Copy(Book(new[] { "繳費單" }), GlobalState.EXCELEmptyX, true);
            var cells = new string[20];
            for (int i = 0; i < 20; i++) cells[i] = "";
            // Cells 0, 6 and 12 receive the payer number, the due amount and the paid amount on
            // the bill form, and the extra row writes the phone value into D2.
            cells[0] = "A2"; cells[6] = "B2"; cells[12] = "C2"; cells[14] = "1";
            SqliteFunc.Sm5Save(cells, new List<string[]> { new[] { "D2", "電話", "02-1234" } });
            var fn = MakeBills();
            Assert.Equal("3|1000|" + Month, Q("select count(*)||'|'||max(sm)||'|'||max(gtime1) from supermain where pay=0"));
            string result = F<TextBoxPro[]>(fn, "txs")[5].Text;
            Assert.StartsWith("產生繳費單 3 張", result);
            // The file path follows the label 繳費單檔案 and a space, which is 5 characters plus one,
            // hence the offset of 6.
            string file = result.Substring(result.IndexOf("繳費單檔案 ") + 6);
            IWorkbook wb;
            using (var fs = new FileStream(file, FileMode.Open)) wb = new XSSFWorkbook(fs);
            // One sheet per bill, so three households give three sheets.
            Assert.Equal(3, wb.NumberOfSheets);
            ISheet sh = wb.GetSheetAt(0);
            Assert.Equal(new[] { "A1", "1000", "1000", "02-1234" }, new[] { 0, 1, 2, 3 }.Select(c => NPOIFunc.GetCell(sh, 1, c)));
        }

        [Fact]
        public void PayListImportedAndUnknownPayerReviewed()
        {
            Community();
            var fn = MakeBills();
            ImportList(fn, new[] { Today, "7-11", "11", "P001", "1000", "1000" }, new[] { Today, "7-11", "99", "P002", "500", "500" });
            // Payer 11 is A1's sm1, so P001 settles A1's bill with fixtype 2 and marks this month
            // as paid in paymonth.
            Assert.Equal("1|2|P001", Q("select pay||'|'||fixtype||'|'||vno from supermain where hhni=1 and pay=1"));
            Assert.Equal("1", Q("select pay from paymonth where t=0 and hhn=1 and m='" + DateTime.Now.ToString("yyyy-MM") + "-01'"));
            // Payer 99 matches no household, so its row is kept with hhni -1 and listed for
            // review.
            Assert.Equal("1|-1", Q("select count(*)||'|'||hhni from supermain where vno='P002'"));
            var rv = Form711Review.Core;
            Assert.True(rv.Visible);
            Assert.Contains("P002", Web(rv).LastHtml);
        }

        [Fact]
        public void StatementPostsReceiptAndFeeGoesToDebt()
        {
            Community();
            Exec("update housemain set idx=9 where idx=3");   // B1's bill idx (3) is not its household idx
            var fn = MakeBills();
            ImportList(fn, new[] { Today, "7-11", "11", "P001", "1000", "1000" }, new[] { Today, "7-11", "21", "P009", "1000", "1000" });
            // The paid column already shows 15 less than due, as 1000 minus 15 gives 985. With
            // fee-to-debt on, that 15 is also charged to the household as -15.
            ImportStatement(fn, true, new[] { Today, Today, "7-11", "11", "P001", "1000", "985" }, new[] { Today, Today, "7-11", "21", "P009", "1000", "985" },
                new[] { Today, Today, "7-11", "99", "X999", "500", "485" });
            Assert.Equal("711|985|1", Q("select t||'|'||gold||'|'||hhni from income where vno='P001'"));
            Assert.Equal("B1", Q("select hhn from income where vno='P009'"));
            // The X999 row has no household, so no income row may share its bill idx.
            Assert.Equal("0", Q("select count(*) from income where idx in (select idx from supermain where vno='X999')"));   // an idx of its own
            Assert.Equal("1", Q("select ic from supermain where vno='P001'"));
            // Household 1 started at 0 here, so only the store fee remains on its balance.
            Assert.Equal("-15", Q("select gold from housemain where idx=1"));
            Assert.Equal("超商手續費[-15]", Q("select note from houselog where hhn=1 and gold=-15"));
        }

        [Fact]
        public void ReviewRefundAndFix()
        {
            Community();
            var fn = MakeBills();
            // P003 is underpaid, at 700 against 715, for payer 12 (A2). P002 is from an unknown
            // payer. Each leaves a supererr row in batch 1.
            ImportList(fn, new[] { Today, "7-11", "12", "P003", "715", "700" }, new[] { Today, "7-11", "99", "P002", "500", "500" });
            var rv = Form711Review.Core;
            int refund = int.Parse(Q("select idx from supererr where bn=1 and hhni=2"));
            int fix = int.Parse(Q("select idx from supererr where bn=1 and hhni=-1"));
            // Handing the refund back credits the 700 actually received to A2's balance and logs
            // it as type 7, then drops P003 from the review page.
            Dialogs(() => Web(rv).InvokeHost("HtmlCall", "Form711ReviewBackHde", refund));
            Assert.Equal("700", Q("select gold from housemain where idx=2"));   // the amount received, as logged
            Assert.Equal("700", Q("select gold from houselog where t=7 and hhn=2"));
            Assert.DoesNotContain("P003", Web(rv).LastHtml);

            Web(rv).InvokeHost("HtmlCall", "Form711ReviewFix", fix);
            var k = Form711Keyin.Core;
            var tx = F<TextBoxPro[]>(k, "txsB11");
            // Typing B1 assigns the unknown payment to household 3. bn[1] then loads its bill, and
            // bn[14] saves the fix.
            Dialogs(() => tx[9].Text = "B1");
            F<ImgBn[]>(k, "bnsB11")[1].PerformClick();
            Dialogs(() => tx[11].Text = Month);
            Dialogs(() => F<ImgBn[]>(k, "bnsB11")[14].PerformClick());
            Assert.Equal("3|1|2", Q("select hhni||'|'||pay||'|'||fixtype from supermain where vno='P002'"));
            Assert.Equal("0", Q("select count(*) from supererr where bn=1 and fix=0"));
            // Once no unfixed supererr rows remain, the review window hides.
            Assert.False(rv.Visible);
        }

        [Fact]
        public void StorePaymentKeyedInViewedAndDeleted()
        {
            var (tx, bn) = HandEntry("Q100");
            // Pay number Q100 comes from payer 11, so the form fills in household A1.
            Assert.Equal("A1", tx[9].Text);
            Dialogs(() => bn[14].PerformClick());
            string icno = Q("select idx from income where vno='Q100'");
            // The saved income row takes the same idx as the supermain row it settles.
            Assert.Equal(Q("select idx from supermain where vno='Q100'") + "|A1", icno + "|" + Q("select hhn from income where vno='Q100'"));

            // Reloads the entry by income idx into the same Form711Keyin boxes. bn[17] then
            // deletes it, undoing the income, the bill row and the balance.
            new HtmlCall().Form711KeyShow(int.Parse(icno));
            Assert.Equal("Q100", tx[10].Text);
            Dialogs(() => bn[17].PerformClick());
            Assert.Equal("0|0|0", Q("select (select count(*) from income)||'|'||(select count(*) from supermain where vno='Q100')||'|'||(select gold from housemain where idx=1)"));
        }

        // ---- rules and error paths ----

        [Fact]
        public void RefusedPayNumberIsNotBookedOnTheBillLookedUpBefore()
        {
            // The third value differs from the second only by a trailing space, so X999 is looked
            // up again. Saving must not fall back to Q100's bill, which was found first.
            var (tx, bn) = HandEntry("Q100", "X999", "X999 ");   // X999 refused, then previewed again
            Assert.Equal(new[] { "資料不齊全!!" }, Dialogs(() => bn[14].PerformClick()));
            Assert.Equal("0", Q("select count(*) from income"));
        }

        [Fact]
        public void MemberNumbersMustBeUniqueAndGiven()
        {
            Community();
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 1);
            var tx = F<TextBoxPro[]>(f, "txsB1");
            var save = F<ImgBn[]>(f, "bnsB1")[24];
            // 21 repeats B1's sm1, so the first column is rejected as a duplicate before anything
            // is saved.
            Type(tx, (60, "21"), (80, "32"), (61, "33"), (81, "34"));
            Assert.Equal(new[] { "會員編號(1) 有重覆!! [21]" }, Dialogs(() => save.PerformClick()));
            // After fixing the duplicate, a blank second-column number is refused as blank or 0.
            Type(tx, (60, "31"), (81, ""));
            Assert.Equal(new[] { "會員編號(2) 不可空白或0，請正確填寫!!" }, Dialogs(() => save.PerformClick()));
            // Neither failed save wrote anything: the sm1 values and cfgsm1 are unchanged.
            Assert.Equal("11|12|0", Q("select (select sm1 from housemain where idx=1)||'|'||(select sm1 from housemain where idx=2)||'|'||(select cfgsm1 from cfgapp)"));
        }

        [Fact]
        public void LayoutSheetAndCellsAreChecked()
        {
            Community(false);
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 3);
            var tx = F<TextBoxPro[]>(f, "txsB3");
            var save = F<ImgBn[]>(f, "bnsB3")[1];
            Type(tx, (0, "0"), (1, "A2"), (2, "B2"), (3, "C2"), (4, "D2"), (5, "E2"), (6, "F2"), (7, "G2"));
            // Sheet 0 is refused, and then a cell written as "2A" is refused for the pay-date
            // field.
            Assert.Equal(new[] { "填入的工作頁錯誤!!" }, Dialogs(() => save.PerformClick()));
            Type(tx, (0, "1"), (1, "2A"));
            Assert.Equal(new[] { "填入的 繳費日期 錯誤!!" }, Dialogs(() => save.PerformClick()));
            // v2 stays empty and cfgsm2 stays 0, so a refused layout is not stored even in part.
            Assert.Equal("|0", Q("select v2||'|'||(select cfgsm2 from cfgapp) from cfgs where cfgtype='sm3'"));
        }

        [Fact]
        public void StoreNumberWorkbookWithUnknownHouseholdWritesNothing()
        {
            Community();
            var f = Open711();
            string up = Book(new[] { "戶號", "姓名", "1", "2", "3", "4" }, new[] { "A1", "王一", "51", "", "", "" }, new[] { "Z9", "某", "52", "", "", "" });
            var alerts = Dialogs(() => Web(f).InvokeHost("HtmlCall", "Xls711Up"), file: up);
            // Z9 is on the second data row. The whole upload stops there, and A1's 51 from the
            // first row is not written either.
            Assert.StartsWith("第 2筆資料的戶號《 Z9 》不存在!!", alerts.Last());
            Assert.Equal("11", Q("select sm1 from housemain where idx=1"));
        }

        [Fact]
        public void BatchWithAPaidBillIsNotDeleted()
        {
            Community();
            MakeBills();
            // One of the three bills is marked paid, which is enough to block deleting the batch.
            Exec("update supermain set pay=1 where hhni=2");
            var f = Open711();
            Web(f).InvokeHost("HtmlCall", "Form711Cfg", 9);
            var alerts = Dialogs(() => F<ImgBn[]>(f, "bnsB9")[3].PerformClick());
            Assert.Equal("該筆資料有 1 筆，已經付款不可刪除!!", alerts.Last());
            // The batch log and all three bills remain.
            Assert.Equal("1|3", Q("select (select count(*) from superlog)||'|'||(select count(*) from supermain)"));
        }

        [Fact]
        public void ReimportedPaymentsAreNotSettledTwice()
        {
            Community();
            var fn = MakeBills();
            string[] row = { Today, "7-11", "11", "P001", "1000", "1000" };
            ImportList(fn, row);
            ImportList(fn, row);
            Assert.Equal("1", Q("select count(*) from supermain where vno='P001'"));
            // The second list import only records an error row of type 1 and adds no second bill.
            Assert.Equal("銷帳編號已處理!!", Q("select ers from supererr where t=1 order by idx desc limit 1"));
            string[] st = { Today, Today, "7-11", "11", "P001", "1000", "1000" };
            ImportStatement(fn, false, st);
            var alerts = ImportStatement(fn, false, st);
            // The second statement import counts P001 as already posted and skips it, so income
            // keeps one row.
            Assert.EndsWith("已入帳略過 1 筆", alerts.Last());
            Assert.Equal("1", Q("select count(*) from income where vno='P001'"));
        }
    }
}
