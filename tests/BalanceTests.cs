/*
 * Drives the household balance, temporary-receipt settings and advance-fund screens the way a user
 * does, then checks the outcome in the database and in the rendered page. Each test rebuilds the
 * community database, seeds rows with Exec or SqliteFunc, builds the form, pumps messages with
 * DoEvents, and clicks ImgBn buttons reached by reflection through F<T>. Results are read back
 * with Val (one SQL value) and Html (the page the form wrote). Alert boxes are answered by an
 * Alerts timer, which has to be running before the click that opens a box, since only its ticks
 * answer it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.WinForms;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// Household balances, debts and credits, temporary receipts and their
    /// settings (FormHBalance, FormCfgTmpBill), and the advance fund (FormSubsist), each driven
    /// through the button or page call the program itself uses, on a fresh community database.
    /// </summary>
    public class BalanceTests
    {
        /// <summary>
        /// Every test calls this first, so counts such as select count(*) from outlay see only the
        /// rows that test made.
        /// </summary>
        static void NewCommunity() => TestDb.NewCommunity();

        // ---- helpers ----------------------------------------------------------------------





        static int AddHouse(string tag, int gold)
        {
            // AddHouse("A1", -500) inserts hhn 'A1', owner '王A1', gold -500 and payto the first
            // day of the current month; the tag is written straight into the SQL text.
            Exec($"insert into housemain (area,hhn,owner,gold,payto) values('A','{tag}','王{tag}',{gold},'{DateTime.Now:yyyy-MM}-01')");
            // last_insert_rowid is kept per SQLite connection, so this idx is right only when Val
            // runs on the connection Exec wrote with; tests use it as houselog.hhn and
            // income.hhni.
            return Convert.ToInt32(Val("select last_insert_rowid()"));
        }




        /// <summary>Answers every FormAlert shown while it lives (Yes, or No) and keeps their texts.</summary>
        sealed class Alerts : IDisposable
        {
            /// <summary>
            /// Texts are kept in the order the boxes appeared, because tests compare the whole list
            /// against an expected array.
            /// </summary>
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// A WinForms timer ticks on the UI thread and only while messages are pumped, for
            /// example by a modal loop or DoEvents; every 20 ms it checks for a box.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 20 };
            bool done;

            public Alerts(bool yes = true)
            {
                timer.Tick += (s, e) =>
                {
                    if (done) return; // a tick still queued after Dispose
                    // FormAlert keeps the box on screen in its private static field "form"; a null
                    // or hidden form means there is nothing to answer on this tick.
                    var form = (FormAlert)typeof(FormAlert).GetField("form", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    if (form == null || !form.Visible) return;
                    // The message is read from the first alert text box before answering, since
                    // answering may close or reuse the box.
                    Texts.Add(F<TextBox[]>(form, "txsAlert")[0].Text);
                    // Yes is sent to the private BnAlertAcc as "0" and no as "1", with an empty
                    // second argument.
                    typeof(FormAlert).GetMethod("BnAlertAcc", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { yes ? "0" : "1", "" });
                };
                // Started in the constructor, so a box opened by the very next click is already
                // being watched.
                timer.Start();
            }

            /// <summary>
            /// done is set before Stop, so a tick already queued returns at the check above instead
            /// of answering a box from a later test.
            /// </summary>
            public void Dispose() { done = true; timer.Stop(); timer.Dispose(); }
        }

        static FormSubsist NewSubsistPage()
        {
            // FormSubsist works with FormMain.Core (the tests read GetSubsistName from it), so one
            // main form is built if none exists yet.
            if (FormMain.Core == null) new FormMain();
            var f = new FormSubsist();
            // WebView2 raises CoreWebView2InitializationCompleted through a post to the UI
            // thread's SynchronizationContext, so it only runs once queued messages are processed.
            DoEvents(5);
            f.ShowWindow(0);
            return f;
        }

        // ---- FormHBalance (G0/4 戶數) -------------------------------------------------------

        [Fact]
        public void ListFiltersAndOpensOneHousehold()
        {
            NewCommunity();
            // Only A1 is in debt (-500) while B2 stands at 0, so the debt filter below must keep
            // A1 and drop B2.
            int a = AddHouse("A1", -500);
            AddHouse("B2", 0);
            // The log row uses the manual-entry note format that the minus button writes, so the
            // detail view has a note to show.
            Exec($"insert into houselog (hhn,t,gold,note,addtime) values({a},100,-500,'【手動】清潔費減少[-500]',datetime('now','localtime'))");
            var f = new FormHBalance();
            DoEvents(5);
            // Before any filter both households are listed; >tag< matches the tag as a whole cell
            // text.
            Assert.Contains(">A1<", Html(f));
            Assert.Contains(">B2<", Html(f));

            // 絀額: only the household in debt, with its balance and the call that opens it.
            F<Dictionary<int, ImgBn>>(F<PanelLeft>(f, "panelLeft"), "entries")[4].PerformClick();
            Assert.Contains(">A1<", Html(f));
            Assert.DoesNotContain(">B2<", Html(f));
            Assert.Contains("<td class=gold>-500</td>", Html(f));
            // sp(idx) is the page call that opens one household; its presence shows the row is
            // clickable.
            Assert.Contains("sp(" + a + ")", Html(f));

            // Opening household a fills txsHBalance: [0] the tag, [4] the balance and [5] the log
            // notes.
            CallPage(f, "FormHBalanceShow", a);
            var txs = F<TextBox[]>(f, "txsHBalance");
            Assert.Equal("A1", txs[0].Text);
            Assert.Equal("-500", txs[4].Text);
            Assert.Contains("清潔費減少[-500]", txs[5].Text);
            // Three temporary-receipt slots, all empty because A1 has no receipt with istmp = 1.
            Assert.Equal(new[] { "", "", "" }, F<string[]>(f, "tmpMIdxs"));
        }

        [Fact]
        public void DebtThenCreditOnOneHousehold()
        {
            NewCommunity();
            int a = AddHouse("A1", 0);
            var f = new FormHBalance();
            DoEvents(5);

            var minus = F<TextBox[]>(f, "txsHBMinus");
            // The minus panel takes the tag, the amount and a note; the amount is typed unsigned
            // and stored negative.
            minus[0].Text = "A1"; minus[1].Text = "500"; minus[2].Text = "修繕分攤";
            F<ImgBn[]>(f, "bnsMinus")[1].PerformClick();
            // 0 - 500 = -500 is written straight to housemain.gold.
            Assert.Equal("-500", Val($"select gold from housemain where idx={a}"));

            var add = F<TextBox[]>(f, "txsHBAdd");
            add[0].Text = "A1"; add[1].Text = "300"; add[2].Text = "退款";
            // The add panel on the same household: -500 + 300 = -200.
            F<ImgBn[]>(f, "bnsAdd")[1].PerformClick();

            Assert.Equal("-200", Val($"select gold from housemain where idx={a}"));
            // Both log rows have t = 100 and a signed gold; the note is 【手動】, the typed note, 減少
            // or 增加, and the signed amount in brackets, read in idx order.
            Assert.Equal("100|-500|【手動】修繕分攤減少[-500];100|300|【手動】退款增加[+300]",
                Val($"select group_concat(t||'|'||gold||'|'||note,';') from (select * from houselog where hhn={a} order by idx)"));
            // The open detail view and the list both show -200 without reopening the household.
            Assert.Equal("-200", F<TextBox[]>(f, "txsHBalance")[4].Text);
            Assert.Contains("<td class=gold>-200</td>", Html(f));
        }

        [Fact]
        public void TemporaryReceiptBecomesOutlayAndAnotherIsCleared()
        {
            NewCommunity();
            int a = AddHouse("A1", 0);
            // Two open temporary receipts (istmp = 1) of 20000 and 3000 for A1, tied to the
            // household through hhni.
            Exec($"insert into income (idx,t,hhn,hhni,iname,vno,vtime,gold,istmp) values(101,3,'A1',{a},'裝潢保證金','R7','2024-05-02',20000,1)," +
                 $"(102,3,'A1',{a},'鑰匙押金','R8','2024-05-03',3000,1)");
            // Recomputes housemain.tmpgold from those receipts: 20000 + 3000 = 23000, the sum the
            // list then shows.
            SqliteFunc.UpdateHouseTmpMoney(a);
            var f = new FormHBalance();
            DoEvents(5);
            F<Dictionary<int, ImgBn>>(F<PanelLeft>(f, "panelLeft"), "entries")[2].PerformClick();
            Assert.Contains("<td class=tsum>23000</td>", Html(f));

            CallPage(f, "FormHBalanceShow", a);
            // 2024-05-02 is shown as the ROC date 113/5/2 (2024 - 1911 = 113), with the amount on
            // a second line with thousands separators.
            Assert.Equal("113/5/2 裝潢保證金\r\n$20,000", F<TextBox[]>(f, "txsHBalance")[1].Text);
            // Slots hold the income idx of each open receipt in date order, with the unused third
            // slot empty.
            Assert.Equal(new[] { "101", "102", "" }, F<string[]>(f, "tmpMIdxs"));
            var slots = F<ImgBn[]>(f, "bnsHBalance");

            // 轉支出傳票 on the first slot.
            using (var al = new Alerts())
            {
                slots[1].PerformClick();
                // Turning the chosen receipt into an outlay voucher answers with exactly one
                // completion box.
                F<ImgBn[]>(f, "bnsSet")[0].PerformClick();
                Assert.Equal(new[] { "轉支出傳票完成‧" }, al.Texts);
            }
            // The outlay row takes t = 2, the receipt name with 退還 added, the full 20000, pay 0
            // and the household tag in cn2.
            Assert.Equal("2|裝潢保證金退還|20000|0|A1", Val("select t||'|'||cn||'|'||gold||'|'||pay||'|'||cn2 from outlay"));
            Assert.Equal("1", Val("select isfin from income where idx=101"));
            // Only the 3000 receipt is still open, so tmpgold drops from 23000 to 3000.
            Assert.Equal("3000", Val($"select tmpgold from housemain where idx={a}"));
            Assert.StartsWith("113/5/3 鑰匙押金", F<TextBox[]>(f, "txsHBalance")[1].Text);
            // The remaining receipt 102 moves up into the first slot.
            Assert.Equal(new[] { "102", "", "" }, F<string[]>(f, "tmpMIdxs"));

            // The clear button (hidden on the panel) on the same slot, reopened.
            slots[1].PerformClick();
            // A second click on the slot, as the earlier comment says, opens the panel again.
            slots[1].PerformClick();
            // Clearing marks receipt 102 finished without writing an outlay row, hence the outlay
            // count stays at 1 and tmpgold falls to 0.
            F<ImgBn[]>(f, "bnsSet")[1].PerformClick();
            Assert.Equal("1", Val("select isfin from income where idx=102"));
            Assert.Equal("0", Val($"select tmpgold from housemain where idx={a}"));
            Assert.Equal("1", Val("select count(*) from outlay"));
            Assert.Equal(new[] { "", "", "" }, F<string[]>(f, "tmpMIdxs"));
        }

        [Fact]
        public void TemporaryBillItemsAreSavedAndShownAgain()
        {
            NewCommunity();
            // Giving kind 1001 n = 3 and a name makes it appear as a named checkbox; 1002 is left
            // with empty text.
            Exec("update cfgkind set n=3, cn='裝潢保證金' where idx=1001");
            var f = new FormHBalance();
            // bnsMain[1] opens the settings window, reached afterwards through its static Core.
            F<ImgBn[]>(f, "bnsMain")[1].PerformClick();

            var cfg = FormCfgTmpBill.Core;
            var cks = F<Dictionary<int, CheckBox>>(cfg, "cks");
            Assert.Equal("裝潢保證金", cks[1001].Text);
            Assert.Equal("", cks[1002].Text);
            cks[1001].Checked = true;
            F<ImgBn[]>(cfg, "bns")[1].PerformClick();
            // The ticked kind idx is saved in cfgs under cfgtype 'tmpbill', field v1.
            Assert.Equal("1001", Val("select v1 from cfgs where cfgtype='tmpbill'"));

            cks[1001].Checked = false;
            FormCfgTmpBill.ShowWindow();
            // Unticking and showing the window again ticks 1001 once more, so the boxes are loaded
            // from the saved row and not kept from the last edit.
            Assert.True(cks[1001].Checked);
        }

        // ---- FormSubsist (G0/5 預支款) --------------------------------------------------------

        [Fact]
        public void AdvanceFundIsCreatedAndASecondIsRefusedWhileOpen()
        {
            NewCommunity();
            var f = NewSubsistPage();
            var bns = F<ImgBn[]>(f, "bns");
            var txs = F<TextBoxPro[]>(f, "txsCreates");
            using (var al = new Alerts())
            {
                bns[5].PerformClick();
                // The create panel is moved into view at (1200, 550) when opened.
                Assert.Equal(new Point(1200, 550), F<Panel>(f, "panelCreate").Location);
                txs[0].Text = "管理室"; txs[1].Text = "10000";
                bns[7].PerformClick();
                Assert.Empty(al.Texts);
                // The new fund is open (state 0) and its advance is logged in subsist as t = 4
                // with a negative gold of -10000.
                Assert.Equal("管理室|10000|0", Val("select cn||'|'||gold||'|'||state from subsistmain"));
                Assert.Equal("4|-10000", Val("select t||'|'||gold from subsist"));
                Assert.Equal("管理室", FormMain.Core.GetSubsistName(0));
                // With no spending yet the page total equals the full 10000.
                Assert.Contains("class=sums>10000</td>", Html(f));

                bns[5].PerformClick();
                txs[0].Text = "第二筆"; txs[1].Text = "500";
                bns[7].PerformClick();
                // While the first fund is open, the two clicks for a second fund leave the refusal
                // text twice and write nothing.
                Assert.Equal(new[] { "尚未關閉預支款前不可再建立!!", "尚未關閉預支款前不可再建立!!" }, al.Texts);
            }
            Assert.Equal("1", Val("select count(*) from subsistmain"));
        }

        [Fact]
        public void AdvanceFundEntryIsRecordedOpenedAndDeleted()
        {
            NewCommunity();
            // Creates the fund directly so the test starts at adding an entry.
            SqliteFunc.SubsitsCreate("管理室", 10000);
            var f = NewSubsistPage();
            F<ImgBn[]>(f, "bns")[2].PerformClick();
            var txs = F<TextBoxPro[]>(f, "txsAdd");
            // txsAdd holds [1] the number, [2] an ROC date, [3] the amount and [4] a note.
            txs[1].Text = "AB-1"; txs[2].Text = "113/5/2"; txs[3].Text = "1200"; txs[4].Text = "文具";
            F<ImgBn[]>(f, "bnsAdd")[6].PerformClick();

            // The ROC date 113/5/2 is stored as 2024-05-02; t = 0 marks a spending entry and pack
            // 0 means not yet settled.
            Assert.Equal("0|AB-1|2024-05-02|1200|文具|0", Val("select t||'|'||no||'|'||vtime||'|'||gold||'|'||note||'|'||pack from subsist where t=0"));
            string idx = Val("select idx from subsist where t=0");
            Assert.Contains("sp(" + idx + ")", Html(f));
            // 10000 - 1200 = 8800 remaining.
            Assert.Contains("class=sums>8800</td>", Html(f));

            CallPage(f, "FormSubsistShow", Convert.ToInt32(idx));
            Assert.Equal("AB-1", txs[1].Text);
            using (var al = new Alerts())
                F<ImgBn[]>(f, "bnsAdd")[7].PerformClick();
            Assert.Equal("0", Val("select count(*) from subsist where t=0"));
            Assert.DoesNotContain("AB-1", Html(f));
        }

        [Fact]
        public void SettlementUpToAnItemIsRefusedForAnOldOrSettledMonthAndCancelled()
        {
            NewCommunity();
            int o = SqliteFunc.SubsitsCreate("管理室", 10000);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            SqliteFunc.SaveSubsist(o, new[] { "1", "", today, "1500", "清潔用品" }, -1);
            SqliteFunc.SaveSubsist(o, new[] { "3", "", today, "700", "茶水" }, -1);
            var f = NewSubsistPage();
            var set = F<TextBox[]>(f, "txsSettle");
            var go = F<ImgBn>(f, "bnsSettle");
            // The ROC year and month without padding, e.g. June 2024 gives "113/6".
            string rocNow = (DateTime.Now.Year - 1911) + "/" + DateTime.Now.Month;
            var last = DateTime.Now.AddMonths(-1);
            string rocLast = (last.Year - 1911) + "/" + last.Month;

            using (var al = new Alerts())
            {
                // Settles the current month up to item 2; one confirmation box and one completion
                // box appear.
                set[0].Text = rocNow; set[1].Text = "2";
                go.PerformClick();
                Assert.Equal(new[] { "請確認本次結算項目及金額是否正確!", "結算統計完成" }, al.Texts);
                al.Texts.Clear();

                set[0].Text = rocNow; set[1].Text = "1";
                go.PerformClick();
                set[0].Text = rocLast; set[1].Text = "1";
                go.PerformClick();
                // Settling the same month again, or an earlier month, is refused in that order,
                // and each refusal leaves one box.
                Assert.Equal(new[] { "月份" + rocNow + "已結算，無法結算!!", "結算月份不可比上次舊!!" }, al.Texts);
            }
            // Items 1-2 (the advance and 1500) settled; 700 stays open, from the balance 8500.
            string pno = Val("select idx from subsistpack");
            // One pack: 2 items, 1500 spent, 10000 - 1500 = 8500 left, quota 10000, cash 0, dated
            // the first day of this month.
            Assert.Equal("2|1500|8500|1500|10000|0|" + DateTime.Now.ToString("yyyy-MM") + "-01",
                Val("select ns||'|'||gs||'|'||surplus||'|'||pay||'|'||quota||'|'||cash||'|'||ttime from subsistpack"));
            Assert.Equal("0", Val("select pack from subsist where gold=700"));
            Assert.Contains("spu(" + pno + ")", Html(f));
            Assert.Contains("共2筆  支出金額：1500 剩餘金額：8500", Html(f));
            // The page total still subtracts the open 700: 10000 - 1500 - 700 = 7800.
            Assert.Contains("class=sums>7800</td>", Html(f));

            using (new Alerts())
                CallPage(f, "SubsistUnpack", Convert.ToInt32(pno));
            Assert.Equal("0", Val("select count(*) from subsistpack"));
            Assert.Equal("0", Val("select count(*) from subsist where pack=1 or pno>0"));
        }

        [Fact]
        public void AdvanceFundClosesOnlyWhenAllIsSettled()
        {
            NewCommunity();
            int o = SqliteFunc.SubsitsCreate("管理室", 10000);
            var f = NewSubsistPage();
            var bns = F<ImgBn[]>(f, "bns");
            using (var al = new Alerts())
            {
                // Closing is refused even with no spending, because the fund's own advance row is
                // not yet settled.
                bns[1].PerformClick();
                Assert.Equal(new[] { "有資料尚未結算不可關閉預支款!!" }, al.Texts);
                al.Texts.Clear();

                var set = F<TextBox[]>(f, "txsSettle");
                // Item 9 lies past the single existing row, so the settlement covers everything
                // and closing is then allowed.
                set[0].Text = (DateTime.Now.Year - 1911) + "/" + DateTime.Now.Month; set[1].Text = "9";
                F<ImgBn>(f, "bnsSettle").PerformClick();
                bns[1].PerformClick();
                Assert.Equal(new[] { "請確認本次結算項目及金額是否正確!", "結算統計完成", "確定要 關閉預支款?", "關閉預支款完成" }, al.Texts);
            }
            // state 1 marks the fund closed, which frees SubsistCanCreateCheck for a new one and
            // leaves an empty page.
            Assert.Equal("1", Val($"select state from subsistmain where idx={o}"));
            Assert.True(SqliteFunc.SubsistCanCreateCheck());
            Assert.Equal("", Html(f));
        }

        [Fact]
        public void MainMenuLabelsTheOpenFundsButton()
        {
            NewCommunity();
            SqliteFunc.SubsitsCreate("管理室", 10000);
            if (FormMain.Core == null) new FormMain();
            var menus = new ImgBn[6][];
            // Six menu groups with 7, 5, 5, 1, 5 and 3 buttons; only group 0's buttons 5 and 6 are
            // checked below.
            foreach (var (g, n) in new[] { (0, 7), (1, 5), (2, 5), (3, 1), (4, 5), (5, 3) })
            {
                menus[g] = new ImgBn[n];
                // Buttons are laid out 124 pixels apart from x = 220, e.g. button 2 at x = 468.
                for (int i = 0; i < n; i++) menus[g][i] = new ImgBn("", new Size(108, 92), new Point(220 + 124 * i, 47));
            }
            // The private bnMenus is replaced, so CheckSubsistBn labels these buttons and the test
            // can read their labels.
            typeof(FormMain).GetField("bnMenus", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(FormMain.Core, menus);

            FormMain.Core.CheckSubsistBn(false);
            Assert.Equal("管理室\r\n預支款", menus[0][5].GetLabelText());
            // The button after the fund is unlabelled but stays visible.
            Assert.Equal("", menus[0][6].GetLabelText() ?? "");
            Assert.True(menus[0][6].Visible);
        }
    }
}
