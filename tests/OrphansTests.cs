using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.Core;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// Code that nothing in the program starts. Each is run through the
    /// form's own handler (seat sign-up and sign-down of FormSeatCarP, the seat keypad FormKeySeat,
    /// the rental-seat list FormRent, the receipt-list template FormTPL) or the library call
    /// (ToolFunc.GetMutiPay behind AccessFunc.PayMuti, ExcelFunc.MakeExcel).
    /// </summary>
    public class OrphansTests
    {
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        // ---- helpers ----








        /// <summary>Runs action, answering each FormAlert it shows (Yes); returns their texts.</summary>
        static List<string> Alerts(Action action)
        {
            var texts = new List<string>();
            var t = new System.Windows.Forms.Timer { Interval = 20 };
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's alert
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!(f is FormAlert) || !f.Visible || !f.Modal) continue;
                    texts.Add(F<TextBox[]>(f, "txsAlert")[0].Text);
                    typeof(FormAlert).GetMethod("BnAlertAcc", NP).Invoke(f, new object[] { "0", "" });
                }
            };
            t.Start();
            try { action(); }
            finally { disposed = true; t.Stop(); t.Dispose(); }
            return texts;
        }

        static int House(string hhn, int gold = 0) =>
            Add($"insert into housemain (area,hhn,owner,hs,usetype,gold,payto) values ('A棟','{hhn}','屋主{hhn}',30,1,{gold},'{DateTime.Now:yyyy-MM}-01')");

        static int Seat(string sno, int own, int t, int hhni, string payto, int plus = 0) =>
            Add($"insert into cfgseat (own,t,sno,hhn,payto,plus,c1) values ({own},{t},'{sno}',{hhni},'{payto}',{plus},'ABC-123')");

        static string Month(int plus) => SqlFunc.TimeAddMonth(plus);

        /// <summary>The public car seat's form, opened as the car list opens it.</summary>
        static FormSeatCarP OpenSeat(int snoi)
        {
            GlobalState.ShowSeat(snoi);
            return GlobalState.formSeatCarP;
        }

        // ---- seat sign-up and sign-down (FormSeatCarP SeatUp, SeatDownNow, SeatDownLast) ----

        [Fact]
        public void PublicSeatIsSignedUpAndDownWithItsArrearsCharged()
        {
            Fresh();
            int a1 = House("A1");
            int p = Seat("P1", 1, 0, -1, Month(-1), 200);
            FormSeatCarP f = OpenSeat(p);
            Tx(f)[5].Text = "A1";
            Assert.Equal(new[] { "本月開始計費" }, Alerts(() => Call(f, "SeatUp")));
            Assert.Equal($"{a1}|{Month(-1)}", Q($"select hhn||'|'||payto from cfgseat where idx={p}"));
            Assert.Equal("租用車位 P1", Q($"select note from houselog where hhn={a1} and t=30"));

            // Three months unpaid: signing down now takes them from the household's balance.
            Add($"update cfgseat set payto='{Month(-3)}' where idx={p}");
            int rent = FeeBox.GetCfgSeatFee(1, 0) + 200;
            List<string> said = Alerts(() => Call(OpenSeat(p), "SeatDownNow"));
            Assert.Single(said);
            Assert.StartsWith("停用車位 P1，", said[0]);
            Assert.EndsWith("租金欠繳[" + SqlFunc.GetNumTag(-3 * rent, true) + "]", said[0]);
            Assert.Equal((-3 * rent).ToString(), Q($"select gold from housemain where idx={a1}"));
            Assert.Equal("-1|", Q($"select hhn||'|'||c1 from cfgseat where idx={p}"));
            Assert.Equal("2", Q($"select count(*) from houselog where hhn={a1} and t=30"));
        }

        [Fact]
        public void SeatSignUpAndDownRefuseOrRefundAsTheSeatStands()
        {
            Fresh();
            int a1 = House("A1");
            int p = Seat("P1", 1, 0, -1, Month(0), 150);
            FormSeatCarP f = OpenSeat(p);

            Tx(f)[5].Text = "";
            Assert.Equal(new[] { "請先輸入戶號!!" }, Alerts(() => Call(f, "SeatUp")));
            Tx(f)[5].Text = "Z9";
            Assert.Equal(new[] { "查無戶號" }, Alerts(() => Call(f, "SeatUp")));
            Assert.Equal(new[] { "無住戶資料!!" }, Alerts(() => Call(f, "SeatDownNow")));
            Assert.Equal(-2, SqliteFunc.SeatSignDown(9999, false, out string none));
            Assert.Equal("無此車位資料!!", none);
            Assert.Equal("0", Q("select count(*) from houselog where t=30"));

            // Paid through this month: the seat is linked, payto is kept and charging starts next month.
            Tx(f)[5].Text = "A1";
            Assert.Equal(new[] { "本月租金已繳，下月開始計費" }, Alerts(() => Call(f, "SeatUp")));
            Assert.Equal($"{a1}|{Month(0)}", Q($"select hhn||'|'||payto from cfgseat where idx={p}"));

            // Signing down as of last month with this month paid gives one month back.
            int rent = FeeBox.GetCfgSeatFee(1, 0) + 150;
            List<string> said = Alerts(() => Call(OpenSeat(p), "SeatDownLast"));
            Assert.EndsWith("租金溢繳[" + SqlFunc.GetNumTag(rent, true) + "]", said.Single());
            Assert.Equal(rent.ToString(), Q($"select gold from housemain where idx={a1}"));
        }

        // ---- the seat keypad (FormKeySeat) ----

        [Fact]
        public void SeatKeypadSendsTheCleanedListToItsCaller()
        {
            Fresh();
            var pad = new FormKeySeat();
            var got = new List<string>();
            pad.Show("汽車位", "A1//B2/A1/", "3", (t, v) => got.Add(t + ":" + v));
            Assert.Equal("A1//B2/A1/", Tx(pad)[0].Text);
            Click(pad, "bns", 4);                     // 確定
            Assert.Equal(new[] { "3:A1/B2" }, got);
            Assert.False(pad.Visible);

            pad.Show("汽車位", "//", "3", (t, v) => got.Add(t + ":" + v));
            Click(pad, "bns", 4);                     // only separators: an empty list
            pad.Show("汽車位", "C1", "4", (t, v) => got.Add(t + ":" + v));
            Click(pad, "bns", 5);                     // 取消 sends nothing
            Assert.Equal(new[] { "3:A1/B2", "3:" }, got);
            pad.Dispose();
        }

        // ---- the rental-seat list (FormRent) ----

        [Fact]
        public void RentalSeatListCountsAndFiltersTheRentalSeats()
        {
            Fresh();
            int a1 = House("A1");
            Seat("R1", 2, 5, a1, Month(-1));
            int r2 = Seat("R2", 2, 5, -1, Month(-1));
            Seat("C1", 0, 0, -1, Month(-1));
            var f = new FormRent();
            Pump();
            var entries = F<Dictionary<int, ImgBn>>(F<PanelLeft>(f, "panelLeft"), "entries");
            Assert.Equal(new[] { "全部出租位2", "空出租位1" }, entries.Values.Select(b => F<string>(b, "labelText")));

            entries[0].PerformClick();                // 全部出租位
            string all = Page(f);
            Assert.Contains(">R1<", all);
            Assert.Contains(">R2<", all);
            Assert.DoesNotContain(">C1<", all);
            Assert.Contains(">A1<", all);
            Assert.Contains("ABC-123", all);

            entries[1].PerformClick();                // 空出租位
            Assert.DoesNotContain(">R1<", Page(f));
            Assert.Contains(">R2<", Page(f));
            Assert.Contains("空車位", Page(f));
            F<Microsoft.Web.WebView2.WinForms.WebView2>(f, "wv1").CoreWebView2.InvokeHost("HtmlCall", "FormSeatCarShow", r2);
            Assert.Equal("R2", Tx(GlobalState.formSeat)[2].Text);   // the row's button opens the seat
            f.Dispose();
        }

        // ---- the receipt-list template (FormTPL) ----

        [Fact]
        public void ReceiptTemplateListsTheOpenReceiptsWithARunningTotal()
        {
            Fresh();
            int a1 = House("A1");
            string m = SqlFunc.MBiNow().ToString();
            Add($"insert into income (t,hhn,hhni,vno,vtime,md,gold,ty,fake) values (0,'A1',{a1},'R0001','{DateTime.Now:yyyy-MM-dd}','{m}',1200,0,0)");
            Add($"insert into income (t,hhn,hhni,vno,vtime,md,gold,ty,fake) values (1,'A1',{a1},'R0002','{DateTime.Now:yyyy-MM-dd}','{m}',800,0,0)");
            var f = new FormTPL();
            Pump();
            string html = Page(f);
            Assert.Contains("R0001", html);
            Assert.Contains("管理費" + SqlFunc.MBiToString(m), html);
            Assert.Contains("汽車租金" + SqlFunc.MBiToString(m), html);
            Assert.Contains(">2,000<", html);          // the running total after the second receipt
            f.Dispose();
        }

        // ---- invoice instalments (AccessFunc.PayMuti splits the bill with GetMutiPay) ----

        [Fact]
        public void InstalmentsGiveTheRemainderToTheLast()
        {
            Assert.Equal(new[] { 33, 33, 34 }, ToolFunc.GetMutiPay(100, 3));
            Assert.Equal(new[] { 30, 30, 30 }, ToolFunc.GetMutiPay(90, 3));
            Assert.Equal(new[] { 7 }, ToolFunc.GetMutiPay(7, 1));
        }

        // ---- ExcelFunc.MakeExcel through the Excel stand-in ----

        [Fact]
        public void MakeExcelWritesTheSampleSheet()
        {
            string dir = Path.Combine(Path.GetTempPath(), "talmerio_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "D:", "downloads"));   // D:\downloads, as Mono maps it
            string old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                ExcelFunc.MakeExcel();
                string[] rows = File.ReadAllLines(Path.Combine(dir, "D:", "downloads", "test.csv"));
                Assert.Equal(new[] { "名稱,數量", "AA,10", "BB,20", "CC,30", "總計,=SUM(B2:B4)" }, rows);
            }
            finally { Directory.SetCurrentDirectory(old); }
        }
    }
}
