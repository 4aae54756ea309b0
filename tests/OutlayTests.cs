/*
 * Drives the petty-cash, outlay and deduction forms as a user or their pages would, then checks
 * the SQLite tables and each form's page text. Each test opens a form with Open, which waits for
 * its WebView2, then presses buttons or calls page methods. Any confirmation alert raised
 * meanwhile is answered by Answer's timer. Outlays are mostly seeded with Other and settled
 * through Settle, so the pack counts, totals and surpluses asserted follow directly from the
 * amounts each test enters. N and Rows read the results back through Conn.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.WinForms;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// Petty cash (G0/1 FormPettyCash), outlays (G0/2 FormOutLay) and deductions (G0/3
    /// FormOutLayed), each through the buttons or the HtmlCall methods the pages call.
    /// </summary>
    public class OutlayTests
    {
        static readonly string RocYM = SqlFunc.GetRocYM();        // this month, so the packs are on the default page
        static readonly string RocDay = SqlFunc.GetRocYMD();

        /// <summary>
        /// xUnit creates a new instance for every test, so TestDb.NewCommunity runs before each
        /// one.
        /// </summary>
        public OutlayTests() { TestDb.NewCommunity(); }

        // ---- helpers --------------------------------------------------------------------------


        static long N(string sql)
        {
            // Returns the first column of the first row as a long, for counts, ids and single
            // values. A query with no row gives 0, because ExecuteScalar then returns null and
            // Convert maps null to 0.
            using (var c = new SqliteCommand(sql, Conn)) return Convert.ToInt64(c.ExecuteScalar());
        }


        /// <summary>
        /// Without an index it reads a single ImgBn field; with one, it reads that element of an
        /// ImgBn array field.
        /// </summary>
        static ImgBn Bn(object o, string name, int i = -1) => i < 0 ? (ImgBn)F(o, name) : ((ImgBn[])F(o, name))[i];
        static void Type(object o, string name, int i, string text)
        {
            // The element is read through Array because the field may be a TextBoxPro[] or a
            // TextBox[]. The next line sets Text through whichever type the element turns out to
            // be.
            object box = ((Array)F(o, name)).GetValue(i);
            if (box is TextBoxPro p) p.Text = text; else ((TextBox)box).Text = text;
        }

        static T Open<T>() where T : Form, new()
        {
            T f = new T();
            // Pumps messages until the form's WebView2 has its CoreWebView2, giving up after 50
            // passes and returning the form either way.
            for (int i = 0; i < 50 && ((WebView2)F(f, "wv1")).CoreWebView2 == null; i++) Application.DoEvents();
            return f;
        }


        /// <summary>Runs act, answering every FormAlert it shows (yes or no); returns their texts.</summary>
        static List<string> Answer(bool yes, Action act)
        {
            var seen = new List<string>();
            // This is a WinForms timer, so its ticks run on the UI thread only while act pumps
            // messages, as a modal alert's loop does. Each alert is therefore found and answered
            // from inside its own modal loop.
            var t = new Timer { Interval = 20 };
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's alert
                foreach (Form f in Application.OpenForms)
                {
                    if (!(f is FormAlert a) || !a.Visible) continue;
                    seen.Add(((TextBox[])F(a, "txsAlert"))[0].Text);
                    // BnAlertAcc is invoked by reflection with "0" for yes and "1" for no.
                    a.GetType().GetMethod("BnAlertAcc", Any).Invoke(a, new object[] { yes ? "0" : "1", "" });
                    // Only one alert is answered per tick; an alert raised in reply to it is
                    // answered on a later tick.
                    break;
                }
            };
            t.Start();
            // The timer is stopped and disposed even when act throws; in that case the exception
            // propagates and no list is returned.
            try { act(); } finally { disposed = true; t.Stop(); t.Dispose(); }
            return seen;
        }

        static int Vendor(string name, int fixGold = 0, string fixName = "")
        {
            // Adds a vendor row with ctype 0 and ptype 2. A non-zero fixGold together with a
            // fixName gives the vendor a monthly contract, which ContractOutlaysAreMadeOnceAMonth
            // relies on.
            Exec("insert into cfgcoms (ctype,cns,fixname,fixgold,ptype) values (0,'" + name + "','" + fixName + "'," + fixGold + ",2)");
            // The highest idx is taken to be the row just inserted, and the tests compare it with
            // outlay.cid.
            return (int)N("select max(idx) from cfgcoms");
        }

        /// <summary>An "other" outlay (type 2) saved as FormOutLay's SaveAcc does.</summary>
        static int Other(string item, int gold)
        {
            // The 13 fields are positional: the type "2" comes first, and the amount appears
            // twice, as the fifth and seventh fields. The date is today's ROC date converted with
            // RocToTime. The tests use the returned int as the new outlay's idx.
            return SqliteFunc.SaveOutLay1(new[] { "2", "0", item, SqlFunc.RocToTime(RocDay), gold.ToString(), "0", gold.ToString(), "0", "", "", "100", "0", "0" }, -1, -1, 0);
        }

        static void PettyEntry(FormPettyCash f, int type, string gold, string note)
        {
            // Type n uses button 1 + n, so type 0 is button 1 and the refill, type 4, is button 5.
            // Fields 2, 3 and 4 take the date, the amount and the note, and button 7 saves after
            // its confirmation is answered yes.
            Bn(f, "bns", 1 + type).PerformClick();
            Type(f, "txs", 2, RocDay); Type(f, "txs", 3, gold); Type(f, "txs", 4, note);
            Answer(true, () => Bn(f, "bns", 7).PerformClick());
        }

        static void Settle(Form f, string item)
        {
            // Field 0 is the month to settle, and field 1 is how many items go into the pack. The
            // tests show these are the first that many unsettled items, in the order they were
            // entered.
            Type(f, "txsSettle", 0, RocYM); Type(f, "txsSettle", 1, item);
            Answer(true, () => Bn(f, "bnsSettle").PerformClick());
        }

        // ---- G0/1 petty cash ----------------------------------------------------

        [Fact]
        public void PettyCashEntryIsSavedAndListed()
        {
            var f = Open<FormPettyCash>();
            PettyEntry(f, 0, "300", "文具");
            // Type 0 is stored with no='發票', the amount as a positive 300, and pack 0 until it is
            // settled.
            Assert.Equal(1, N("select count(*) from pcash where t=0 and no='發票' and gold=300 and note='文具' and pack=0"));
            Assert.Contains("文具", Decoded(f));
            Assert.Contains("-300", Decoded(f));   // balance after the entry, from 0
        }

        [Fact]
        public void PettyCashEntryIsDeleted()
        {
            var f = Open<FormPettyCash>();
            PettyEntry(f, 1, "120", "郵資");
            // pcash holds only this row, so N returns its idx. PCashOneShow loads it into the
            // form, and button 8 then deletes it.
            long idx = N("select idx from pcash");
            CallPage(f, "PCashOneShow", (int)idx);
            Answer(true, () => Bn(f, "bns", 8).PerformClick());
            Assert.Equal(0, N("select count(*) from pcash"));
            Assert.DoesNotContain("郵資", Decoded(f));
        }

        [Fact]
        public void PettyCashSettlesUpToTheChosenItem()
        {
            var f = Open<FormPettyCash>();
            PettyEntry(f, 4, "5000", "回補零用金");   // a refill is stored negative
            PettyEntry(f, 0, "300", "文具");
            PettyEntry(f, 2, "200", "茶水");
            Bn(f, "bnsMain", 0).PerformClick();
            // Settling 2 packs the refill and 文具. gs counts only the spending (300), and the
            // surplus is 5000 − 300 = 4700. 茶水 stays outside the pack with pack=0.
            Settle(f, "2");
            Assert.Equal(1, N("select count(*) from pcashpack where ns=2 and gs=300 and surplus=4700"));
            Assert.Equal(2, N("select count(*) from pcash where pack=1"));
            Assert.Equal(0, N("select pack from pcash where note='茶水'"));
            Assert.Contains("零用金結算2筆 支出$300 餘額$4,700", Decoded(f));
            // The second value of GetPCash is the balance after the pack, equal to its surplus.
            Assert.Equal("4700", SqliteFunc.GetPCash()[1]);
        }

        [Fact]
        public void PettyCashSettlementIsCancelled()
        {
            var f = Open<FormPettyCash>();
            PettyEntry(f, 0, "300", "文具");
            Settle(f, "1");
            long pno = N("select idx from pcashpack");
            // PCashPnoDel takes the pack's idx; cancelling deletes the pack and clears both pack
            // and pno on its entries.
            Answer(true, () => CallPage(f, "PCashPnoDel", (int)pno));
            Assert.Equal(0, N("select count(*) from pcashpack"));
            Assert.Equal(0, N("select count(*) from pcash where pack=1 or pno>0"));
            Assert.DoesNotContain("零用金結算", Decoded(f));
        }

        // ---- G0/2 outlays -------------------------------------------------------

        [Fact]
        public void VendorOutlayIsSavedWithItsNoteLines()
        {
            int com = Vendor("清潔公司");
            var f = Open<FormOutLay>();
            Bn(f, "bns", 1).PerformClick();
            Bn(f, "bnsOpt", 0).PerformClick();
            Type(f, "txsAddB", 0, "清潔費"); Type(f, "txsAddB", 3, RocDay);
            Type(f, "txsAdd", 5, "五月清潔"); Type(f, "txsAdd", 6, "12000");
            Bn(f, "bnsAdd", 7).PerformClick();                                   // next note page
            Type(f, "txsAdd", 5, "加班"); Type(f, "txsAdd", 6, "500");
            Bn(f, "bnsAdd", 6).PerformClick();                                   // back: page 2 is kept
            Answer(true, () => Bn(f, "bnsAdd", 9).PerformClick());
            // The saved total is the sum of both note pages, 12000 + 500 = 12500. cid is the
            // vendor's idx, and each note line gets its own outlaynote row.
            Assert.Equal(1, N("select count(*) from outlay where t=1 and cid=" + com + " and cn='清潔費' and gold=12500 and ptype=2 and pack=0"));
            Assert.Equal(1, N("select count(*) from outlaynote where cn='五月清潔' and gold=12000"));
            Assert.Equal(1, N("select count(*) from outlaynote where cn='加班' and gold=500"));
            Assert.Contains("清潔公司", Decoded(f));
            Assert.Contains("五月清潔(12,000)", Decoded(f));
        }

        [Fact]
        public void OtherOutlayIsSaved()
        {
            var f = Open<FormOutLay>();
            Bn(f, "bns", 1).PerformClick();
            // bnsAdd 3 switches to the "other" outlay fields txsAddC: 0 is the item, 2 the
            // reference stored as cn2, 3 the date and 4 the amount.
            Bn(f, "bnsAdd", 3).PerformClick();
            Type(f, "txsAddC", 0, "電費"); Type(f, "txsAddC", 2, "R123"); Type(f, "txsAddC", 3, RocDay); Type(f, "txsAddC", 4, "3500");
            Answer(true, () => Bn(f, "bnsAdd", 9).PerformClick());
            // With no vendor, t is 2 and cid is 0; vtime is today's date in GetTimeYMD form.
            Assert.Equal(1, N("select count(*) from outlay where t=2 and cid=0 and cn='電費' and cn2='R123' and gold=3500 and vtime='" + SqlFunc.GetTimeYMD() + "'"));
            Assert.Contains("其他支出</font><br><font class=note>R123", Decoded(f));
        }

        [Fact]
        public void OutlayIsDeleted()
        {
            int idx = Other("電費", 3500);
            var f = Open<FormOutLay>();
            CallPage(f, "FormOutlayShow", idx);
            // FormOutlayShow loads the outlay into the form, and bnsAdd 10 deletes it once the
            // confirmation is answered.
            Answer(true, () => Bn(f, "bnsAdd", 10).PerformClick());
            Assert.Equal(0, N("select count(*) from outlay"));
            Assert.DoesNotContain("電費", Decoded(f));
        }

        [Fact]
        public void ContractOutlaysAreMadeOnceAMonth()
        {
            Vendor("保全公司", 30000, "保全費");
            Vendor("無合約", 0);
            var f = Open<FormOutLay>();
            Bn(f, "bns", 2).PerformClick();
            ((TextBoxPro)F(f, "txsFast")).Text = RocYM;
            // The button is pressed twice for the same month. The counts below stay at one outlay
            // and one note line of 30000, so the second run adds nothing. Only the first run's
            // alerts are checked. The vendor with fixGold 0 gets no outlay.
            var seen = Answer(true, () => Bn(f, "bnsFast", 1).PerformClick());
            Answer(true, () => Bn(f, "bnsFast", 1).PerformClick());
            Assert.Equal(1, N("select count(*) from outlay where t=1 and cn='保全費' and gold=30000 and vtime='" + SqlFunc.GetTimeYM() + "'"));
            Assert.Equal(1, N("select count(*) from outlaynote where cn='保全費' and gold=30000"));
            Assert.Contains(seen, m => m.Contains("建立合約支出 1 筆"));
            Assert.Contains("保全費(30,000)", Decoded(f));
        }

        [Fact]
        public void OutlaysSettleUpToTheChosenItem()
        {
            Other("電費", 3500); Other("水費", 800); Other("瓦斯", 200);
            var f = Open<FormOutLay>();
            Bn(f, "bns", 0).PerformClick();
            // With three outlays, settling 2 packs 電費 and 水費 (3500 + 800 = 4300). The pack's ttime
            // and each packed row's ptime are set to this month, and 瓦斯 stays unpacked.
            Settle(f, "2");
            Assert.Equal(1, N("select count(*) from outlaypack where ns=2 and gs=4300 and ttime='" + SqlFunc.GetTimeYM() + "'"));
            Assert.Equal(2, N("select count(*) from outlay where pack=1 and pno>0 and ptime='" + SqlFunc.GetTimeYM() + "'"));
            Assert.Equal(0, N("select pack from outlay where cn='瓦斯'"));
            Assert.Contains("支出結算：2筆  4300元", Decoded(f));
        }

        [Fact]
        public void OutlaySettlementIsCancelled()
        {
            Other("電費", 3500);
            var f = Open<FormOutLay>();
            Settle(f, "1");
            // OutlayUnpack takes the pack's idx; afterwards no outlay keeps pack or pno.
            Answer(true, () => CallPage(f, "OutlayUnpack", (int)N("select idx from outlaypack")));
            Assert.Equal(0, N("select count(*) from outlaypack"));
            Assert.Equal(0, N("select count(*) from outlay where pack=1 or pno>0"));
            Assert.DoesNotContain("支出結算", Decoded(f));
        }

        [Fact]
        public void OutlayIsAddedToASettledPack()
        {
            Other("電費", 3500);
            var f = Open<FormOutLay>();
            Settle(f, "1");
            int pno = (int)N("select idx from outlaypack");
            // OutlayAdd opens the add form against pack pno, so the saved outlay joins that pack.
            // The pack grows to 2 items and 3500 + 500 = 4000.
            CallPage(f, "OutlayAdd", pno);
            Bn(f, "bnsAdd", 3).PerformClick();
            Type(f, "txsAddC", 0, "補電費"); Type(f, "txsAddC", 3, RocDay); Type(f, "txsAddC", 4, "500");
            Answer(true, () => Bn(f, "bnsAdd", 9).PerformClick());
            Assert.Equal(1, N("select count(*) from outlay where cn='補電費' and pack=1 and pno=" + pno));
            Assert.Equal(1, N("select count(*) from outlaypack where ns=2 and gs=4000"));
            Assert.Contains("支出結算：2筆  4000元", Decoded(f));
        }

        [Fact]
        public void PaidAndUnpaidGoBackToThePageTheyCameFrom()
        {
            int idx = Other("電費", 3500);
            var outlay = Open<FormOutLay>();
            var deduct = Open<FormOutLayed>();
            // OutlaySetPay sets pay to 1, and the outlay page then tags the item as paid.
            Answer(true, () => CallPage(outlay, "OutlaySetPay", idx));
            Assert.Equal(1, N("select pay from outlay where idx=" + idx));
            Assert.Contains("電費<font color=#e00000>(已付款)</font>", Decoded(outlay));

            string before = Decoded(outlay);
            // Clearing the payment from the deduction form resets pay on the same row.
            Answer(true, () => CallPage(deduct, "OutlayedSetNoPay", idx));
            Assert.Equal(0, N("select pay from outlay where idx=" + idx));
            Assert.Contains("spay(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;await hobj.OutlayedSetPay(n);", Decoded(deduct));
            Assert.Equal(before, Decoded(outlay));    // the deduction page re-rendered, not the outlay page

            Exec("update outlay set t=3 where idx=" + idx);   // paying an advance opens its fund, and it stays paid
            Assert.True(SqliteFunc.SetOutlayPayForSubsits(idx, 3500) > 0);
            Assert.Equal(1, N("select count(*) from subsistmain where cn='電費' and gold=3500 and state=0"));
            int second = Other("瓦斯費", 800);   // while that fund is open, paying another advance is refused
            Exec("update outlay set t=3 where idx=" + second);
            // The refusal comes back as alert text, and the second outlay's pay stays 0.
            Assert.Contains("尚未關閉預支款前不可再建立!!", Answer(true, () => CallPage(outlay, "OutlaySetPay", second)));
            Assert.Equal(0, N("select pay from outlay where idx=" + second));
            // Cancelling payment on the advance is refused, so its pay stays 1.
            Assert.Contains("預支款不可以取消已支出!!", Answer(true, () => CallPage(outlay, "OutlaySetNoPay", idx)));
            Assert.Equal(1, N("select pay from outlay where idx=" + idx));
        }

        [Fact]
        public void SettledOutlayIsPostponed()
        {
            Other("電費", 3500); Other("水費", 800);
            var f = Open<FormOutLay>();
            Settle(f, "2");
            int idx = (int)N("select idx from outlay where cn='水費'");
            // The page offers sk(idx) for each settled outlay.
            Assert.Contains("sk(" + idx + ")", Decoded(f));
            // Postponing 水費 clears its pack and pno, so the pack shrinks from 2 items and 4300 to
            // 1 item and 3500.
            Answer(true, () => CallPage(f, "OutlaySetUnPackOne", idx));
            Assert.Equal(0, N("select pack+pno from outlay where idx=" + idx));
            Assert.Equal(1, N("select count(*) from outlaypack where ns=1 and gs=3500"));
        }

        // ---- G0/3 deductions ----------------------------------------------------

        [Fact]
        public void DeductionViewShowsAnOutlayReadOnly()
        {
            int idx = Other("電費", 3500);
            var f = Open<FormOutLayed>();
            Assert.Contains("電費", Decoded(f));
            // FormOutlayedShow fills the same item field as the outlay form, but the delete
            // button, bnsAdd 10, stays hidden.
            CallPage(f, "FormOutlayedShow", idx);
            var item = (TextBoxPro)((Array)F(f, "txsAddC")).GetValue(0);
            Assert.Equal("電費", item.Text);
            Assert.False(Bn(f, "bnsAdd", 10).Visible);
        }

        [Fact]
        public void DeductionsSettleOnTheirOwnTrack()
        {
            Other("電費", 3500); Other("水費", 800);
            var f = Open<FormOutLayed>();
            Settle(f, "1");
            Assert.Equal(1, N("select count(*) from outlayedpack where ns=1 and gs=3500"));
            // Settling on the deduction form sets isde and dno and writes an outlayedpack, while
            // pack stays 0, so the outlay track is untouched.
            Assert.Equal(1, N("select count(*) from outlay where isde=1 and dno>0 and pack=0"));
            Assert.Contains("扣款結算：1筆  3500元", Decoded(f));
        }

        [Fact]
        public void DeductionSettlementIsCancelled()
        {
            Other("電費", 3500);
            var f = Open<FormOutLayed>();
            Settle(f, "1");
            // OutlayedUnpack takes the deduction pack's idx, and cancelling clears isde and dno on
            // every outlay.
            Answer(true, () => CallPage(f, "OutlayedUnpack", (int)N("select idx from outlayedpack")));
            Assert.Equal(0, N("select count(*) from outlayedpack"));
            Assert.Equal(0, N("select count(*) from outlay where isde=1 or dno>0"));
        }

        [Fact]
        public void SettledDeductionIsPostponed()
        {
            Other("電費", 3500); Other("水費", 800);
            var f = Open<FormOutLayed>();
            Settle(f, "2");
            int idx = (int)N("select idx from outlay where cn='電費'");
            // Postponing 電費 from the 2-item deduction pack leaves 1 item of 800.
            Answer(true, () => CallPage(f, "OutlayedSetUnPackOne", idx));
            Assert.Equal(0, N("select isde+dno from outlay where idx=" + idx));
            Assert.Equal(1, N("select count(*) from outlayedpack where ns=1 and gs=800"));
        }

        // ---- rules and error paths -----------------------------------------------------------

        [Fact]
        public void EmptyAmountsAreRefused()
        {
            var p = Open<FormPettyCash>();
            Bn(p, "bns", 1).PerformClick();
            Type(p, "txs", 2, RocDay); Type(p, "txs", 4, "文具");
            // Petty cash refuses to save without an amount, and the outlay form below refuses a
            // zero amount. Neither table gets a row.
            Assert.Contains("請先輸入 金額合計!!", Answer(true, () => Bn(p, "bns", 7).PerformClick()));
            var f = Open<FormOutLay>();
            Bn(f, "bnsAdd", 3).PerformClick();
            Type(f, "txsAddC", 0, "電費"); Type(f, "txsAddC", 3, RocDay);
            Assert.Contains("金額不可為零!!", Answer(true, () => Bn(f, "bnsAdd", 9).PerformClick()));
            Assert.Equal(0, N("select count(*) from pcash") + N("select count(*) from outlay"));
        }

        [Fact]
        public void InstalmentSplitsTheTotalIntoMonthlyRecords()
        {
            Vendor("電梯公司");
            var f = Open<FormOutLay>();
            Bn(f, "bns", 1).PerformClick();
            Bn(f, "bnsOpt", 0).PerformClick();
            // "113/1/31" is an ROC date: year 113 + 1911 = 2024, so the first instalment falls on
            // 2024-01-31.
            Type(f, "txsAddB", 0, "電梯大修"); Type(f, "txsAddB", 3, "113/1/31");
            Type(f, "txsAdd", 5, "更換鋼索"); Type(f, "txsAdd", 6, "12000");
            Bn(f, "bnsRPay", 2).PerformClick();
            ((TextBoxPro)F(f, "txsRPay")).Text = "5000";
            // 5000 is the amount per instalment, set before the outlay itself is saved.
            Answer(true, () => Bn(f, "bnsRPay", 1).PerformClick());
            Answer(true, () => Bn(f, "bnsAdd", 9).PerformClick());
            long main = N("select min(idx) from outlay");
            // 12000 at 5000 a month gives 5000, 5000 and the remaining 2000. Each later record
            // falls on the next month's end (2024-02-29, 2024-03-31) and points to the first
            // through oidx, while the first itself has oidx 0.
            Assert.Equal("5000,2024-01-31,0,分期 1/3|5000,2024-02-29," + main + ",分期 2/3|2000,2024-03-31," + main + ",分期 3/3",
                string.Join("|", Rows("select gold,vtime,oidx,note from outlay where rgold=5000 and sgold=12000 order by idx")));
            // The note line is stored once, against the first record only.
            Assert.Equal(1, N("select count(*) from outlaynote where oidx=" + main));
            Assert.Contains("更換鋼索(12,000)<br><font class=rpay>分期 3/3", Decoded(f));
        }

        [Fact]
        public void SettlementGuards()
        {
            Other("電費", 3500); Other("水費", 800);
            var f = Open<FormOutLay>();
            Settle(f, "1");
            // Settling the same month again is refused.
            Assert.Contains("月份" + RocYM + "已結算，無法結算!!", Answer(true, () => Bn(f, "bnsSettle").PerformClick()));
            Type(f, "txsSettle", 0, SqlFunc.GetRocYM(-1));
            // A month earlier than the last settlement is refused as well.
            Assert.Contains("結算月份不可比上次舊!!", Answer(true, () => Bn(f, "bnsSettle").PerformClick()));

            int pno = (int)N("select idx from outlaypack");
            // Settling 2 on the deduction track covers the outlay already in the outlay pack, so
            // cancelling that outlay pack is refused.
            Settle(Open<FormOutLayed>(), "2");   // the deduction track settles the same outlay
            Assert.Contains("扣款已結算，無法取消結算!!", Answer(true, () => CallPage(f, "OutlayUnpack", pno)));
            // The income pack goes in this month or the next, depending on pdfmsame. The check
            // then returns true for the deduction pack, and the outlay pack is left in place.
            string incomeMonth = GlobalState.pdfmsame ? SqlFunc.GetTimeYM() : SqlFunc.TimeAddMonth(SqlFunc.GetTimeYM(), 1);
            Exec("insert into incomepack (tns,ttime) values (999,'" + incomeMonth + "')");
            Assert.True(SqliteFunc.CheckOutlayCanUnPackForIncome((int)N("select idx from outlayedpack"), true));
            Assert.Equal(1, N("select count(*) from outlaypack"));
        }

        static List<string> Rows(string sql)
        {
            var rows = new List<string>();
            using (var c = new SqliteCommand(sql, Conn))
            using (var r = c.ExecuteReader())
                while (r.Read())
                {
                    var v = new string[r.FieldCount];
                    // Every column is read with GetString and joined with commas, so rows compare
                    // as plain text in query order.
                    for (int i = 0; i < v.Length; i++) v[i] = r.GetString(i);
                    rows.Add(string.Join(",", v));
                }
            return rows;
        }
    }
}
