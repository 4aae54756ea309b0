/*
 * Drives the income screen the way a user does, typing into text boxes, calling its private leave
 * and focus handlers, and clicking ImgBn buttons found by reflection, then reads the results back
 * from SQL and from the decoded page. Community builds a fee setup with one household, Form opens
 * a fresh screen in cash or bank mode, and TypeFee fills a fee receipt. Answer wraps every action
 * that may open a modal box and answers it on a 20 ms timer. Shared static state
 * (FormInComeMain.Core, GlobalState.cfgapp, lockSuper) is reset or restored by each test that
 * touches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Microsoft.Web.WebView2.Core;
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// Income (G0/0 進帳, FormInComeMain): receipts by cash and by bank, the list page,
    /// viewing and deleting, payees, settlements and their cancelling, cheques, income categories,
    /// bank accounts, the petty-cash quota and the store window's opener; each through the button or
    /// page call the program uses, on a fresh community database.
    /// </summary>
    public class IncomeTests
    {
        /// <summary>
        /// Public is included as well, so one lookup finds public and private, instance and static
        /// fields.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        // ---- helpers ----

        static object F(object o, string name)
        {
            // Walks up the base types, because GetField does not return private fields declared on
            // a base class; a Type argument reads a static field with a null target.
            for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, NP);
                if (fi != null) return fi.GetValue(o is Type ? null : o);
            }
            // A renamed field ends the test with its name instead of a null later on.
            throw new MissingFieldException(name);
        }

        static ImgBn Bn(object o, string field, int i) => ((ImgBn[])F(o, field))[i];
        /// <summary>
        /// txsP1 is the receipt panel's box array and the most used one.
        /// </summary>
        static TextBox[] Tx(object o, string field = "txsP1") => (TextBox[])F(o, field);



        /// <summary>
        /// Runs act, answering each modal box it opens (a FormAlert with yes or no, a message box
        /// with OK or Cancel); returns their texts.
        /// </summary>
        static List<string> Answer(Action act, bool yes = true)
        {
            var seen = new List<string>();
            var t = new Timer { Interval = 20 };
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's box
                // OpenForms is copied first, because answering closes a form and would change the
                // collection mid-enumeration.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only visible modal forms are answered; the main screen and other open
                    // windows are left alone.
                    if (!f.Visible || !f.Modal) continue;
                    if (f is FormAlert)
                    {
                        seen.Add(Tx(f, "txsAlert")[0].Text);
                        // A box whose third button is visible is taken as message-only and is
                        // always answered with "1", whatever yes says.
                        bool msgOnly = Bn(f, "bnsAlert", 2).Visible;
                        Call(f, "BnAlertAcc", !msgOnly && yes ? "0" : "1", "");
                    }
                    else
                    {
                        // A message box: its text is kept in a field of the box (Mono draws it).
                        seen.Add(string.Join(" ", f.GetType().GetFields(NP).Where(x => x.FieldType == typeof(string))
                            .Select(x => x.GetValue(f) as string).Where(x => !string.IsNullOrEmpty(x))));
                        // Captions are matched in English and Chinese, with the & accelerator
                        // marker stripped.
                        string[] names = yes ? new[] { "OK", "Yes", "確定", "是" } : new[] { "Cancel", "No", "取消", "否" };
                        Button b = Descend(f).OfType<Button>().FirstOrDefault(x => names.Contains(x.Text.Replace("&", "")));
                        // With no matching button the box is closed so the modal loop still ends.
                        if (b != null) b.PerformClick(); else f.Close();
                    }
                }
            };
            t.Start();
            // The timer stops even when act throws, so it cannot answer a box opened by the next
            // test.
            try { act(); } finally { disposed = true; t.Stop(); t.Dispose(); }
            return seen;
        }

        /// <summary>
        /// Depth-first and parent-first, so buttons nested in panels of the box are found too.
        /// </summary>
        static IEnumerable<Control> Descend(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descend(x)));

        static readonly int Y = DateTime.Now.Year - 1911;   // the typed months take this ROC year

        /// <summary>
        /// A community whose fee is 35.5 a ping (rounded per household and month, model A1) and whose
        /// public car seats rent at 1500, with household A1 (30.3 ping) paid up to February.
        /// </summary>
        static int Community()
        {
            TestDb.NewCommunity();
            // 35.5 a ping with b1 = 0; for A1 (30.3 ping) 35.5 × 30.3 = 1075.65, which becomes
            // 1076 a month in the tests below.
            Add("update cfgsmonth set v1='35.5',b1=0 where cfgtype='hpay'");
            Add("update cfgsmonth set v1='1500' where cfgtype='hpseat'");
            Add("update cfgs set v1='A1' where cfgtype='nuke'");
            Add("update cfgs set v1='王收',v2='李收' where cfgtype='mans'");
            // The rows are changed directly in SQL, so the global caches are reloaded afterwards;
            // reloading first would keep the old values.
            GlobalState.NukeConfig();
            GlobalState.RefreshConfig();
            // February of the current year, e.g. "2024-02-01", so March is the first unpaid month.
            string feb = (Y + 1911) + "-02-01";
            return Add($"insert into housemain (area,hhn,owner,hs,usetype,gold,payto,payto2) values ('A','A1','王大明',30.3,0,0,'{feb}','{feb}')");
        }

        static FormInComeMain Form(int main = 5)
        {
            // Core is cleared so each test gets a new screen instead of the one left by an earlier
            // test.
            FormInComeMain.Core = null;
            var f = new FormInComeMain();
            DoEvents(5);
            Bn(f, "bnsMain", main).PerformClick();       // 5 經常性 (cash), 4 收入登錄 (bank)
            return f;
        }

        /// <summary>Types a mode-0 fee receipt as the user does (leaving each box updates the preview).</summary>
        static void TypeFee(FormInComeMain f, string vno, string months, string pay, string cheque = "")
        {
            var t = Tx(f);
            // [1] voucher number, [2] 10 March of the current ROC year, [3] household tag.
            t[1].Text = vno; t[2].Text = Y + "/3/10"; t[3].Text = "A1";
            // Leaving the tag box loads the household, which the month box needs before the fee
            // can be worked out.
            Call(f, "FormInComeMainHhn_Leave", null, EventArgs.Empty);
            t[4].Text = months;
            // Losing focus turns the typed months into the amount due shown in box 8.
            Call(f, "FormInComeMain_LostFocus", null, EventArgs.Empty);
            t[5].Text = pay; t[6].Text = cheque;
            Bn(f, "bnsP1", 7).PerformClick();            // payee 王收
            // Leaving again after the payee click refreshes the preview with every field filled
            // in.
            Call(f, "FormInComeMainHhn_Leave", null, EventArgs.Empty);
        }

        /// <summary>
        /// M(3) gives "2024-03-01" in 2024, the format of payto columns.
        /// </summary>
        static string M(int month) => (Y + 1911) + "-" + month.ToString("00") + "-01";

        // ---- jobs ----

        [Fact]
        public void FeeReceiptForSeveralMonthsWritesIncomeMonthsLogAndBalance()
        {
            int a1 = Community();
            var f = Form();
            TypeFee(f, "A0001", "3-5", "3000");
            // 35.5 × 30.3 = 1075.65, rounded to 1076 a month by model A1: 3 months 3228.
            Assert.Contains("應繳 3228", Tx(f)[8].Text);
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));       // 存檔
            // hde is paid minus due, 3000 - 3228 = -228; md lists each month as ROC year × 12 +
            // month, in 2024 113 × 12 + 3 = 1359, then 1360 and 1361.
            Assert.Equal("0|A0001|王收|3000|-228|" + string.Join(",", new[] { 3, 4, 5 }.Select(m => (Y * 12 + m).ToString())),
                Val("select t||'|'||vno||'|'||an||'|'||gold||'|'||hde||'|'||md from income"));
            Assert.Equal("3", Val($"select count(*) from paymonth where t=0 and hhn={a1} and pay=1"));
            // payto moves to May and the shortfall -228 becomes the household balance, logged in
            // houselog.
            Assert.Equal(M(5) + "|-228", Val($"select payto||'|'||gold from housemain where idx={a1}"));
            Assert.Equal("管理費少繳[-228]", Val("select note from houselog where t=1"));
            string page = Decoded(f);
            Assert.Contains($"管理費{Y}/3-{Y}/5", page);
            Assert.Contains("3,000", page);
            // PanelRight.sumIncome is static and shows the running income total.
            Assert.Equal(3000, PanelRight.sumIncome);
            // After saving, the voucher number box is advanced to the next number.
            Assert.Equal("A0002", Tx(f)[1].Text);                              // next voucher number
        }

        [Fact]
        public void ReceiptNeedsAVoucherNumberAndConsecutiveMonths()   // the rules
        {
            Community();
            var f = Form();
            TypeFee(f, "", "", "3228");
            // The month picker refuses a run with a gap (March and May without April).
            Bn(f, "bnsP1", 13).PerformClick();
            Bn(f, "bnsMonth", 3 + 2).PerformClick();
            Bn(f, "bnsMonth", 3 + 4).PerformClick();
            List<string> said = Answer(() => Bn(f, "bnsMonth", 15).PerformClick());
            Assert.Contains(said, s => s.Contains("點選月份必須為連續"));
            // After the refusal the picker stays open instead of being moved out to x = 10000.
            Assert.NotEqual(10000, ((Panel)F(f, "panelMonth")).Location.X);
            Bn(f, "bnsMonth", 3 + 3).PerformClick();                            // add April
            Assert.Empty(Answer(() => Bn(f, "bnsMonth", 15).PerformClick()));
            // Once April is added the confirmed run is written back as "3-5".
            Assert.Equal("3-5", Tx(f)[4].Text);
            // Without a voucher number nothing is saved.
            Assert.Equal(new[] { "請輸入收據編號!!" }, Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            Assert.Equal("0", Val("select count(*) from income"));
        }

        [Fact]
        public void MonthPickedInAYearAfterThePaidUpYearShowsPicked()   // the month picker's rule
        {
            var hm = new HouseMonth();
            // The picker is set to the current ROC year while the paid-up date lies in the year
            // before.
            hm.Init(DateTime.Now.Year - 1911);
            hm.SetDat(new DateTime(DateTime.Now.Year - 1, 12, 1));          // paid up to last December
            hm.GetMonthState();
            hm.OptMonth(0);
            // State 1 for index 0 shows the picked month even though the paid-up date is in an
            // earlier year.
            Assert.Equal(1, hm.GetMonthState()[0]);
        }

        [Fact]
        public void CarRentReceiptPaysTheSeatMonths()
        {
            int a1 = Community();
            // A public seat (own 1, t 0) rented to A1 and paid up to February like the household.
            int seat = Add($"insert into cfgseat (own,t,sno,hhn,payto,payto2) values (1,0,'P01',{a1},'{M(2)}','{M(2)}')");
            var f = Form();
            Bn(f, "bnsP1", 2).PerformClick();                                  // 汽車租金
            var t = Tx(f);
            t[1].Text = "A0101"; t[2].Text = Y + "/3/10"; t[3].Text = "A1";
            Call(f, "FormInComeMainHhn_Leave", null, EventArgs.Empty);         // lists the seats
            t[4].Text = "3-4";
            Call(f, "FormInComeMain_LostFocus", null, EventArgs.Empty);
            t[5].Text = "3000";
            // Two months at 1500 make 3000, which the seat box shows first.
            Assert.StartsWith("3000", t[46].Text);
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            // t = 1 marks car rent; paying exactly 3000 leaves hde 0, and snoi ties the income to
            // the seat.
            Assert.Equal("1|3000|0|" + seat, Val("select t||'|'||gold||'|'||hde||'|'||snoi from income"));
            Assert.Equal("2", Val($"select count(*) from paymonth where t=1 and sno={seat} and pay=1"));
            // One paymonth row per month (t = 1), and the seat's payto moves to April.
            Assert.Equal(M(4), Val($"select payto from cfgseat where idx={seat}"));
            Assert.Contains($"汽車租金{Y}/3-{Y}/4", Decoded(f));
        }

        [Fact]
        public void OtherIncomeByCategoryAndTemporaryReceipt()
        {
            int a1 = Community();
            var f = Form();
            Bn(f, "bnsP1", 4).PerformClick();                                  // 其他
            // Income categories (the panel's kind button opens FormCfgKind): category 2 場地, item
            // 1001 場地費 under it; the six base titles (1040-1045) are given category 1.
            Bn(f, "bnsP1", 38).PerformClick();
            var k = FormCfgKind.Core;
            Tx(k, "txsKind")[1].Text = "場地";
            Tx(k, "txsKind")[30].Text = "2";
            Tx(k, "txsKind")[75].Text = "場地費";
            for (int i = 39; i < 45; i++) Tx(k, "txsKind")[30 + i].Text = "1";
            Assert.Empty(Answer(() => Bn(k, "bnsKind", 1).PerformClick()));
            Assert.Equal("2|場地費", Val("select n||'|'||cn from cfgkind where idx=1001"));
            // The income panel's button 20 now carries the new item name, so saving the categories
            // refreshes the panel.
            Assert.Equal("場地費", Bn(f, "bnsP1", 20).GetArp()[1]);
            // Saving brings up the temporary-receipt settings: 場地費 is ticked there.
            ((Dictionary<int, CheckBox>)F(FormCfgTmpBill.Core, "cks"))[1001].Checked = true;
            // Saving the ticked item makes income of this kind a temporary receipt.
            Bn(FormCfgTmpBill.Core, "bns", 1).PerformClick();

            Bn(f, "bnsP1", 20).PerformClick();                                 // 場地費
            var t = Tx(f);
            // The other-income fields: [13] voucher, [14] date, [16] a note, [17] amount, [18]
            // household tag.
            t[13].Text = "A0201"; t[14].Text = Y + "/3/10"; t[16].Text = "會議室"; t[17].Text = "500"; t[18].Text = "A1";
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            // t = 3 for other income, category 2, istmp 1 because the item was ticked as
            // temporary.
            Assert.Equal("3|2|場地費|500|1", Val("select t||'|'||ino||'|'||iname||'|'||gold||'|'||istmp from income"));
            Assert.Equal("500", Val($"select tmpgold from housemain where idx={a1}"));
            // The balance page lists the new receipt's idx as the household's first open receipt.
            Assert.Equal(Val("select idx from income"), SqliteFunc.GetHBanlanceOne(a1)[1]);   // the balance page lists it as open
            Assert.Contains("場地費-會議室", Decoded(f));
        }

        [Fact]
        public void VoidAndZeroNotesCarryNoMoney()
        {
            Community();
            var f = Form();
            Bn(f, "bnsP1", 5).PerformClick();                                  // 收據作廢
            Tx(f)[21].Text = "A0301"; Tx(f)[48].Text = Y + "/3/10";
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            Bn(f, "bnsP1", 6).PerformClick();                                  // 零元單
            Tx(f)[21].Text = "A0302"; Tx(f)[22].Text = Y + "/3/10"; Tx(f)[49].Text = "補發收據";
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            // A void receipt (t = 4) and a zero note (t = 5) are both saved with gold 0.
            Assert.Equal("4:0,5:0", Val("select group_concat(t||':'||gold) from (select t,gold from income order by idx)"));
            string page = Decoded(f);
            Assert.Contains("收據作廢", page);
            Assert.Contains("補發收據", page);
        }

        [Fact]
        public void BankIncomeRecordsTheBankAndAccount()
        {
            int a1 = Community();
            // Bank row 1 is put in use so its button appears on the bank panel.
            Add("update cfgbank set st=1,bank='台灣銀行',gold=50000 where idx=1");
            var f = Form(4);                                                   // 收入登錄: 管理費 by bank
            Bn(f, "bnsP1", 40).PerformClick();                                 // 台灣銀行
            var t = Tx(f);
            // Bank mode uses other boxes: [25] date, [26] the remittance account number, [29] tag,
            // [30] months, [27] amount.
            t[25].Text = Y + "/3/10"; t[26].Text = "12345"; t[29].Text = "A1";
            Call(f, "FormInComeMainHhn_Leave", null, EventArgs.Empty);
            t[30].Text = "3";
            Call(f, "FormInComeMain_LostFocus", null, EventArgs.Empty);
            // One month at 1076 pays exactly, so hde is 0 and payto moves to March.
            t[27].Text = "1076";
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            // t = 6 marks bank income, with the bank name in fd and the account number in an.
            Assert.Equal("6|台灣銀行|12345|1076|0", Val("select t||'|'||fd||'|'||an||'|'||gold||'|'||hde from income"));
            Assert.Equal(M(3), Val($"select payto from housemain where idx={a1}"));
            Assert.Contains("匯款<br>12345", Decoded(f));
        }

        [Fact]
        public void ReceiptIsViewedFromTheListAndDeleted()
        {
            int a1 = Community();
            var f = Form();
            TypeFee(f, "A0001", "3-5", "3000");
            Answer(() => Bn(f, "bnsP1", 16).PerformClick());
            int idx = Convert.ToInt32(Val("select idx from income"));
            // The list page's call is made through the page host, the same way a click on sp(n)
            // reaches the form.
            Web(f).InvokeHost("HtmlCall", "FormInComeShow", idx);             // sp(n) on the list page
            Assert.Equal("A0001", Tx(f)[1].Text);
            // A viewed receipt is read-only; it can only be deleted.
            Assert.True(Tx(f)[1].ReadOnly);
            List<string> said = Answer(() => Bn(f, "bnsP1", 18).PerformClick());   // 刪除
            Assert.Equal(new[] { "確定要刪除嗎?", "刪除完成。" }, said);
            Assert.Equal("0", Val("select count(*) from income"));
            // Deleting undoes the paid months and puts payto back to February with a balance of 0.
            Assert.Equal("0", Val("select count(*) from paymonth where pay<>0"));
            Assert.Equal(M(2) + "|0", Val($"select payto||'|'||gold from housemain where idx={a1}"));
            Assert.DoesNotContain("A0001", Decoded(f));
        }

        [Fact]
        public void PayeeNamesAreEdited()
        {
            Community();
            var f = Form();
            Bn(f, "bnsP1", 12).PerformClick();                                 // 收款人
            // A third payee is typed beside the two set up by Community and saved by bnsMans[0].
            Tx(f, "txsMans")[2].Text = "陳收";
            Bn(f, "bnsMans", 0).PerformClick();
            Assert.Equal("王收|李收|陳收", Val("select v1||'|'||v2||'|'||v3 from cfgs where cfgtype='mans'"));
            // Payee button 9 is relabelled with the new name without reopening the screen.
            Assert.Equal("陳收", Bn(f, "bnsP1", 9).GetLabelText());
        }

        /// <summary>Three cash receipts of A1 for March, April and May, one each.</summary>
        static FormInComeMain ThreeReceipts()
        {
            var f = Form();
            for (int m = 3; m <= 5; m++)
            {
                // Each receipt pays exactly one month's 1076, so none changes the household
                // balance.
                TypeFee(f, "A000" + m, m.ToString(), "1076");
                Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            }
            return f;
        }

        [Fact]
        public void DaySettlementPacksUpToTheChosenItemAndIsCancelled()
        {
            Community();
            // cfgapp[9] = "1" selects day plus month settlement, and SettleModeCfg below applies
            // it to the open screen.
            GlobalState.cfgapp[9] = "1";                                       // day + month settlement
            var f = ThreeReceipts();
            f.SettleModeCfg();
            Bn(f, "bnsMain", 2).PerformClick();                                // 日結算 (this month)
            Tx(f, "txsSettle")[0].Text = Y + "/" + DateTime.Now.Month;
            // Settles the current month up to item 2, so only the first two receipts are packed.
            Tx(f, "txsSettle")[1].Text = "2";
            Bn(f, "bnsSettle", 4).PerformClick();                              // bank data checked
            Assert.Equal(new[] { "結算完成" }, Answer(() => Bn(f, "bnsSettle", 1).PerformClick()));
            string pno = Val("select idx from incomepack");
            Assert.Equal("A0003,A0004", Val($"select group_concat(vno) from (select vno from income where pack=1 and pno={pno} order by vno)"));
            Assert.Equal("A0005", Val("select vno from income where pack=0"));
            // The day pack: first of the month, tns 1, two receipts, 2 × 1076 = 2152.
            Assert.Equal(M(DateTime.Now.Month) + "|1|2|2152", Val("select ttime||'|'||tns||'|'||ns||'|'||gs from incomepack"));
            Assert.Contains("共2筆", Decoded(f));

            Bn(f, "bnsMain", 1).PerformClick();                                // 彙整統計表 (no outlay: confirm)
            Answer(() => Bn(f, "bnsSettle", 3).PerformClick());
            // The month roll-up is the row with tns = 999; ism 1 and icno pointing to the day pack
            // tie it to that pack.
            string month = Val("select idx from incomepack where tns=999");
            Assert.Equal("1|" + pno + "|2", Val($"select ism||'|'||icno||'|'||ns from incomepack where idx={month}"));

            Answer(() => Web(f).InvokeHost("HtmlCall", "InComePnoDel", Convert.ToInt32(month)));   // spu: the roll-up
            Answer(() => Web(f).InvokeHost("HtmlCall", "InComePnoDel", Convert.ToInt32(pno)));     // then the day pack
            Assert.Equal("0", Val("select count(*) from incomepack"));
            // Removing the roll-up and then the day pack leaves no pack and all three receipts
            // unsettled.
            Assert.Equal("3", Val("select count(*) from income where pack=0 and pno=0"));
        }

        [Fact]
        public void OneStepSettlementOfTheMonth()
        {
            Community();
            // cfgapp[9] = "0" selects one-step settlement.
            GlobalState.cfgapp[9] = "0";
            var f = ThreeReceipts();
            f.SettleModeCfg();
            Bn(f, "bnsMain", 0).PerformClick();                                // 結算
            Tx(f, "txsSettle")[0].Text = Y + "/3";
            Tx(f, "txsSettle")[1].Text = "3";
            Bn(f, "bnsSettle", 4).PerformClick();
            List<string> said = Answer(() => Bn(f, "bnsSettle", 1).PerformClick());
            Assert.Equal("結算統計完成", said.Last());
            // One step writes the month pack at once: tns 999, ism 0, three receipts, 3 × 1076 =
            // 3228.
            Assert.Equal("999|0|3|3228", Val("select tns||'|'||ism||'|'||ns||'|'||gs from incomepack"));
            Assert.Equal("0", Val("select count(*) from income where pack=0"));
            // The month is settled: a second settlement of it is refused.
            TypeFee(f, "A0006", "6", "1076");
            Answer(() => Bn(f, "bnsP1", 16).PerformClick());
            Bn(f, "bnsMain", 0).PerformClick();
            Tx(f, "txsSettle")[0].Text = Y + "/3";
            Tx(f, "txsSettle")[1].Text = "1";
            Bn(f, "bnsSettle", 4).PerformClick();
            Assert.Contains(Answer(() => Bn(f, "bnsSettle", 1).PerformClick()), s => s.Contains("已彙整，無法結算"));
        }

        [Fact]
        public void ChequeWaitsIsCashedOrItsMonthsGoToTheBalance()
        {
            int a1 = Community();
            var f = Form();
            TypeFee(f, "A0001", "3", "1076", "CH01");
            Assert.Empty(Answer(() => Bn(f, "bnsP1", 16).PerformClick()));
            // A cheque payment is kept as a pending income row (fake 1, ty 5) plus an incomefake
            // row, and pays no month until cashed.
            int chq = Convert.ToInt32(Val("select idx from income where fake=1 and ty=5"));
            Assert.Equal("1", Val($"select count(*) from incomefake where icno={chq}"));
            Assert.Equal("0", Val("select count(*) from paymonth"));

            GlobalState.ShowCheque();
            DoEvents(5);
            Assert.Contains("CH01", Decoded(GlobalState.formCheque));
            // Cashing asks for a confirmation on bnsAlert[0] of the cheque window.
            Web(GlobalState.formCheque).InvokeHost("HtmlCall", "ChequeAcc", chq);   // 兌現, then confirm
            Assert.Equal(new[] { "支票兌現完成‧" }, Answer(() => Bn(GlobalState.formCheque, "bnsAlert", 0).PerformClick()));
            // Cashing writes a real income row (t 6, pt 1) and only then moves payto to March.
            Assert.Equal("6|1", Val("select t||'|'||pt from income where fake=0"));
            Assert.Equal(M(3), Val($"select payto from housemain where idx={a1}"));

            // A cheque for April, then April paid in cash: cashing the cheque finds April paid and
            // offers to put the cheque into the balance instead.
            TypeFee(f, "A0002", "4", "1076", "CH02");
            Answer(() => Bn(f, "bnsP1", 16).PerformClick());
            int chq2 = Convert.ToInt32(Val("select idx from income where fake=1 and ty=5"));
            TypeFee(f, "A0003", "4", "1076");
            Answer(() => Bn(f, "bnsP1", 16).PerformClick());
            Web(GlobalState.formCheque).InvokeHost("HtmlCall", "ChequeAcc", chq2);
            List<string> said = Answer(() => Bn(GlobalState.formCheque, "bnsAlert", 0).PerformClick());
            Assert.Contains(said, s => s.Contains("支票轉絀額完成"));
            // April was already paid in cash, so cashing the second cheque puts its 1076 into the
            // balance instead.
            Assert.Equal("1076", Val($"select gold from housemain where idx={a1}"));

            // A third cheque is voided (作廢).
            TypeFee(f, "A0004", "5", "1076", "CH03");
            Answer(() => Bn(f, "bnsP1", 16).PerformClick());
            int chq3 = Convert.ToInt32(Val("select idx from income where fake=1 and ty=5"));
            Answer(() => Web(GlobalState.formCheque).InvokeHost("HtmlCall", "ChequeAcc2", chq3));
            // Voiding sets ty to 6 and takes the cheque off the pending list.
            Assert.Equal("6", Val($"select ty from income where idx={chq3}"));
            Assert.DoesNotContain("CH03", Decoded(GlobalState.formCheque));
        }

        [Fact]
        public void BankAccountsAndPettyCashQuotaAreSaved()
        {
            Community();
            FormBank.ShowWindow();
            var b = FormBank.Core;
            Tx(b, "txsBank")[0].Text = "台灣銀行";
            Tx(b, "txsBank")[2].Text = "001-22";
            // [0] bank name, [2] account number, [30] balance; bnsBank[1] marks the account in use
            // and bnsBank[21] saves.
            Tx(b, "txsBank")[30].Text = "80000";
            Bn(b, "bnsBank", 1).PerformClick();                                // in use
            Bn(b, "bnsBank", 21).PerformClick();                               // 存檔
            Assert.Equal("1|台灣銀行|001-22|80000", Val("select st||'|'||bank||'|'||accno||'|'||gold from cfgbank where idx=1"));
            // Saving the account updates the static bank total shown on the right panel.
            Assert.Equal(80000, PanelRight.bankNow);
            Assert.Equal("台灣銀行", SqliteFunc.GetInComeBanks()[0][1]);

            GlobalState.ShowPCashQuota();
            var q = GlobalState.formPettyCashQuota;
            ((TextBox)F(q, "txs")).Text = "5000";
            Bn(q, "bns", 1).PerformClick();
            Assert.Equal("5000", Val("select v1 from cfgs where cfgtype='pcquota'"));
        }

        [Fact]
        public void StoreWindowIsClosedWhileLocked()
        {
            Community();
            var f = Form();
            // lockSuper is global, so it is restored in finally; left set it would lock later
            // tests out.
            GlobalState.lockSuper = true;
            try
            {
                Assert.Equal(new[] { "權限未開放" }, Answer(() => Bn(f, "bnsMain", 3).PerformClick()));
            }
            finally { GlobalState.lockSuper = false; }
        }
    }
}
