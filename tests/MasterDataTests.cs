/*
 * xUnit tests for the household, parking-seat, vendor/customer and balance forms, each run against
 * a freshly reset database. Each test seeds rows with small SQL insert helpers and opens the real
 * forms. It then drives them the way the program does: button clicks, private handlers called by
 * reflection, or page calls made through InvokeHost. Alerts answers any modal FormAlert that
 * appears along the way. Results are checked two ways: row values read back with Q, and the
 * rendered HTML read with Page. Forms are shared through static Core fields and GlobalState, so
 * each test calls Fresh first and reuses or creates those instances as needed.
 */
using System;
using System.Collections.Generic;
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
    /// Households (FormHouseMain, FormHouseAdd, FormHouseArea, FormPayList,
    /// FormKeySno), car and bike seats (FormCar, FormBike, FormSeatCarP, FormSeatCar, FormSeatBikeP,
    /// FormSeatBike, FormSeat), vendors and customers (FormCompany, FormCompanyAdd, FormCPay, FormCGet)
    /// and the balance overview (FormCBalance), each through the button or page call the program uses.
    /// </summary>
    public class MasterDataTests
    {
        /// <summary>
        /// Includes both public and non-public instance members, so reflection finds event handlers
        /// and fields whatever their access level.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        // ---- helpers ----




        static void Fresh()
        {
            // Every test calls this before seeding rows or opening forms.
            TestUi.Fresh();
            FormHouseAdd.ForceRefreshNext();        // no household of an earlier database is reloaded
        }




        /// <summary>Runs action, answering each FormAlert it shows (Yes, or No); returns their texts.</summary>
        static List<string> Alerts(Action action, bool yes = true)
        {
            var texts = new List<string>();
            // A WinForms Timer raises Tick on the UI thread through the message loop. That loop
            // keeps running while a modal FormAlert is shown inside action, so the alert can be
            // answered from here without another thread.
            var t = new System.Windows.Forms.Timer { Interval = 20 };
            // Captured by the lambda and set in the finally block, so a tick that arrives after
            // disposal does nothing.
            bool disposed = false;
            t.Tick += (s, e) =>
            {
                if (disposed) return;   // Mono can still tick a disposed Timer: never answer a later test's alert
                // The open forms are copied to a list first, because answering an alert can close
                // it and change Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Skips every form that is not a visible, modal FormAlert, so the test's own
                    // forms are never touched.
                    if (!(f is FormAlert) || !f.Visible || !f.Modal) continue;
                    // The alert's message sits in its first text box. Texts are recorded in the
                    // order shown, which lets tests compare them against an exact expected array.
                    texts.Add(F<TextBox[]>(f, "txsAlert")[0].Text);
                    // A visible third button marks a message-only alert. Such an alert gets "1"
                    // even when yes is true; for example, yes=true on a question alert passes "0",
                    // but on a message-only alert passes "1".
                    bool msgOnly = F<ImgBn[]>(f, "bnsAlert")[2].Visible;
                    typeof(FormAlert).GetMethod("BnAlertAcc", NP).Invoke(f, new object[] { !msgOnly && yes ? "0" : "1", "" });
                }
            };
            t.Start();
            // The timer is stopped and disposed even when action throws, so it cannot answer an
            // alert from a later test.
            try { action(); }
            finally { disposed = true; t.Stop(); t.Dispose(); }
            return texts;
        }

        /// <summary>
        /// The value returned by Add is used by the tests as the household idx. A negative gold
        /// shows up as a deficit in the list, e.g. -1200 appears as "-1,200". payto is the first
        /// day of the current month.
        /// </summary>
        static int House(string hhn, string area = "A棟", int gold = 0) =>
            Add($"insert into housemain (area,hhn,owner,cta1,hs,usetype,gold,payto) values ('{area}','{hhn}','屋主{hhn}','聯絡{hhn}',30,1,{gold},'{DateTime.Now:yyyy-MM}-01')");

        /// <summary>
        /// hhni -1 means the seat has no household. In these tests own 0, 1 and 2 open the own,
        /// public and other seat forms, and t 4 marks a motorbike seat.
        /// </summary>
        static int Seat(string sno, int own, int t, int hhni = -1) =>
            Add($"insert into cfgseat (own,t,sno,hhn,payto) values ({own},{t},'{sno}',{hhni},'{DateTime.Now:yyyy-MM}-01')");

        /// <summary>
        /// ctype 0 is a payable vendor and ctype 1 a receivable customer. hide 1 keeps the vendor
        /// out of the default list.
        /// </summary>
        static int Vendor(string cns, int ctype = 0, int hide = 0) =>
            Add($"insert into cfgcoms (ctype,cns,cman,tel,stime,etime,ptype,hide) values ({ctype},'{cns}','陳先生','0222','1911-01-01','1911-01-01',0,{hide})");

        /// <summary>
        /// Writes an open bill (pay 0) dated today. Passing pay 1 writes it already settled.
        /// </summary>
        static int Bill(int cid, string item, int gold, int pay = 0) =>
            Add($"insert into outlay (t,cid,cn,vtime,gold,pay) values (1,{cid},'{item}','{DateTime.Now:yyyy-MM-dd}',{gold},{pay})");

        /// <summary>
        /// ShowWindow(-1) opens the shared household form for a new entry. Text box 1 is the
        /// household number, 2 the size (hs) and 8 the owner, as the saved-row query in
        /// HouseholdIsAdded confirms. The form comes back unsaved; the caller saves it with button
        /// 10 or Save.
        /// </summary>
        static FormHouseAdd NewHouseForm(string hhn, string area, string hs)
        {
            FormHouseAdd.ShowWindow(-1);
            FormHouseAdd f = FormHouseAdd.Core;
            Tx(f)[1].Text = hhn;
            f.SetArea(area);
            Tx(f)[2].Text = hs;
            Tx(f)[8].Text = "林大明";
            return f;
        }

        // ---- G2/0 households ----

        [Fact]
        public void HouseholdListFiltersByAreaAndShowsFeeAndBalance()
        {
            Fresh();
            int a1 = House("A1", "A棟", -1200);
            House("B1", "B棟");
            // Assigns a seat to A1 so the list has a household with a seat beside one without.
            Seat("C1", 0, 0, a1);
            var f = new FormHouseMain();
            Pump();
            string all = Page(f);
            Assert.Contains(">A1<", all);
            Assert.Contains(">B1<", all);
            Assert.Contains("絀額 -1,200", all);
            // A left-button index selects an area filter, and the page is rebuilt with only
            // matching households.
            Call(f, "BnLeftAcc", "2", "");          // 0 全部, 1 A棟, 2 B棟
            Assert.DoesNotContain(">A1<", Page(f));
            Assert.Contains(">B1<", Page(f));
        }

        [Fact]
        public void HouseholdIsAddedFromTheForm()
        {
            Fresh();
            FormHouseAdd f = NewHouseForm("A101", "A棟", "32.5");
            // The household form opens at a fixed client size of 1280x619.
            Assert.Equal(new System.Drawing.Size(1280, 619), f.ClientSize);
            // No alert means a new household saves without asking for confirmation.
            Assert.Empty(Alerts(() => Click(f, "bns", 10)));   // 編輯完成
            Assert.Equal("1", Q("select count(*) from housemain where hhn='A101' and area='A棟' and hs=32.5 and owner='林大明'"));
            // A household saved from the form gets today's date as payto, unlike the House helper,
            // which uses the first of the month.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Q("select payto from housemain where hhn='A101'"));
        }

        [Fact]
        public void HouseholdIsEditedFromTheListWithAnOwnerChangeNote()
        {
            Fresh();
            int a1 = House("A1");
            var list = new FormHouseMain();
            Pump();
            // Simulates the list page calling its host with the household idx, which loads that
            // household into FormHouseAdd.Core.
            Web(list).InvokeHost("HtmlCall", "FormHouseShow", a1);
            FormHouseAdd f = FormHouseAdd.Core;
            Assert.Equal("屋主A1", Tx(f)[8].Text);
            Tx(f)[8].Text = "新屋主";
            List<string> said = Alerts(() => Click(f, "bns", 10));
            // Changing the owner asks exactly one confirmation before saving.
            Assert.Equal(new[] { "確定更新所有權人?" }, said);
            Assert.Equal("新屋主", Q($"select owner from housemain where idx={a1}"));
            // The change is logged in houselog with t 14, keyed by the household idx, as "old >>
            // new".
            Assert.Equal("更新所有權人 屋主A1 >> 新屋主", Q($"select note from houselog where hhn={a1} and t=14"));
        }

        [Fact]
        public void AreaNamesAreSavedAndPicked()
        {
            Fresh();
            FormHouseAdd.ShowWindow(-1);
            FormHouseArea.ShowWindow(false);
            FormHouseArea f = FormHouseArea.Core;
            Tx(f)[0].Text = "A棟";
            Tx(f)[1].Text = "B棟";
            Click(f, "bns", 2);                       // 存檔
            // The three area slots v1 to v3 are joined; the third is empty, so the result ends in
            // "|".
            Assert.Equal("A棟|B棟|", Q("select v1||'|'||v2||'|'||v3 from cfgs where cfgtype='area'"));
            Assert.Equal(new[] { "A棟", "B棟", "" }, SqliteFunc.GetArea().Take(3));
            Click(f, "bns", 4);                       // area 2 → the household form
            Assert.Equal("B棟", F<string>(FormHouseAdd.Core, "areaOpt"));
        }

        [Fact]
        public void HouseholdPaymentsAreListed()
        {
            Fresh();
            int a1 = House("A1");
            // Seeds one income row dated today for A1, with amount 3600 and the current month in
            // md.
            Add($"insert into income (t,hhn,hhni,vno,vtime,md,gold,ty) values (0,'A1',{a1},'R0012','{DateTime.Now:yyyy-MM-dd}','{SqlFunc.MBiNow()}',3600,0)");
            FormHouseAdd.ShowWindow(a1);
            Click(FormHouseAdd.Core, "bns", 12);      // 住戶繳費記錄
            Pump();
            // FormPayList keeps its instance in a non-public static Core field, so reflection is
            // used to read it.
            var pay = (FormPayList)typeof(FormPayList).GetField("Core", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("A1住戶繳費記錄", F<Label>(pay, "labelTitle").Text);
            string html = Page(pay);
            Assert.Contains("R0012", html);
            // The fee label is built from the same current-month value, converted by MBiToRocYM.
            Assert.Contains("管理費" + SqlFunc.MBiToRocYM(SqlFunc.MBiNow()), html);
            Assert.Contains("3,600", html);
        }

        [Fact]
        public void SeatOpensByItsNumber()
        {
            Fresh();
            int p = Seat("P7", 1, 0);
            int o = Seat("X9", 2, 5);
            FormHouseAdd.ShowWindow(-1);
            Click(FormHouseAdd.Core, "bns", 6);       // 車位 keypad
            // Button 6 of the household form opens the seat-number keypad; button 1 of the keypad
            // looks up the typed number.
            Tx(GlobalState.formKeySno)[0].Text = "P7";
            Click(GlobalState.formKeySno, "bns", 1);
            // A public car seat (own 1, t 0) opens FormSeatCarP with its number in text box 1.
            Assert.Equal("P7", Tx(GlobalState.formSeatCarP)[1].Text);
            Click(FormHouseAdd.Core, "bns", 6);
            Tx(GlobalState.formKeySno)[0].Text = "X9";
            Click(GlobalState.formKeySno, "bns", 1);  // a kind-2 seat opens FormSeat, no "無此車位號"
            Assert.Equal("X9", Tx(GlobalState.formSeat)[2].Text);
        }

        // ---- G2/1 and G2/2 seats ----

        [Fact]
        public void CarSeatListFiltersAndOpensASeat()
        {
            Fresh();
            int a1 = House("A1");
            int c1 = Seat("C1", 0, 2, a1);
            Seat("P1", 1, 0);
            Seat("M1", 1, 4);
            FormCar.ShowWindow();
            Pump();
            FormCar f = FormCar.Core;
            string html = Page(f);
            Assert.Contains(">C1<", html);
            Assert.Contains(">P1<", html);
            // C1 and P1 (t 2 and t 0) are listed, but M1 (t 4) is not.
            Assert.DoesNotContain(">M1<", html);      // a motorbike seat
            Call(f, "BnLeftAcc", "5", "");            // 空車位
            // Filter 5 keeps only seats without a household, so the assigned C1 drops out and P1
            // stays.
            Assert.DoesNotContain(">C1<", Page(f));
            Assert.Contains(">P1<", Page(f));
            Web(f).InvokeHost("HtmlCall", "FormSeatCarShow", c1);
            // Opening a seat from the page fills its number and the household number that hhn
            // resolves to.
            Assert.Equal("C1", Tx(GlobalState.formSeatCar)[3].Text);
            Assert.Equal("A1", Tx(GlobalState.formSeatCar)[4].Text);
        }

        [Fact]
        public void PublicCarSeatIsAddedFromTheCarList()
        {
            Fresh();
            int a1 = House("A1");
            FormCar.ShowWindow();
            Pump();
            Call(FormCar.Core, "BnLeftAcc", "0", "");  // 全部
            Click(FormCar.Core, "bns", 0);            // 新增
            FormSeatCarP f = GlobalState.formSeatCarP;
            Tx(f)[1].Text = "P10";
            // The household is typed by number, and saving resolves it to that household's idx.
            Tx(f)[5].Text = "A1";
            Tx(f)[8].Text = "100";
            Assert.Empty(Alerts(() => Click(f, "bns", 4)));    // 編輯完成
            // A new public seat is stored with own 1, t 0, the household idx, a plus of 100, and a
            // payto one month back as given by TimeAddMonth(-1).
            Assert.Equal($"1|0|{a1}|100|{SqlFunc.TimeAddMonth(-1)}", Q("select own||'|'||t||'|'||hhn||'|'||plus||'|'||payto from cfgseat where sno='P10'"));
            Assert.Contains(">P10<", Page(FormCar.Core));
        }

        [Fact]
        public void OwnCarSeatIsEditedWithItsHouseholdAndFee()
        {
            Fresh();
            int a1 = House("A1");
            int c1 = Seat("C1", 0, 0);
            GlobalState.ShowSeat(c1);
            FormSeatCar f = GlobalState.formSeatCar;
            Tx(f)[4].Text = "A1";
            Tx(f)[16].Text = "50";
            Assert.Empty(Alerts(() => Click(f, "bns", 3)));    // 編輯完成
            Assert.Equal($"0|{a1}|50", Q($"select own||'|'||hhn||'|'||plus from cfgseat where idx={c1}"));
            FormHouseAdd.ShowWindow(a1);               // the household shows the seat's cleaning fee
            // The household form shows the base fee for own 0, t 0 plus the seat's plus of 50.
            Assert.Equal((FeeBox.GetCfgSeatFee(0, 0) + 50).ToString(), Tx(FormHouseAdd.Core)[6].Text);
        }

        [Fact]
        public void BikeSeatListShowsEmptySeats()
        {
            Fresh();
            int a1 = House("A1");
            Seat("M1", 0, 4, a1);
            Seat("M2", 1, 4);
            var f = new FormBike();
            f.ShowWindow();
            Pump();
            Assert.Contains(">M1<", Page(f));
            // For bikes the empty-seat filter is index 3; M1 is assigned and drops out, while M2
            // has no household and stays.
            Call(f, "BnLeftAcc", "3", "");             // 空車位
            Assert.DoesNotContain(">M1<", Page(f));
            Assert.Contains(">M2<", Page(f));
        }

        [Fact]
        public void PublicBikeSeatIsAdded()
        {
            Fresh();
            var list = new FormBike();
            Pump();
            Click(list, "bns", 0);                     // 新增
            FormSeatBikeP f = GlobalState.formSeatBikeP;
            Tx(f)[1].Text = "M5";
            List<string> said = Alerts(() => Click(f, "bns", 4));
            // Saving without a household asks once; the answer is Yes, so the seat is stored with
            // hhn -1.
            Assert.Equal(new[] { "無戶號 或 此戶號不存在!! 確定不設定戶號嗎?" }, said);
            Assert.Equal("1|4|-1", Q("select own||'|'||t||'|'||hhn from cfgseat where sno='M5'"));
        }

        [Fact]
        public void OwnBikeSeatIsAddedThenSavedAgainWithF2()
        {
            Fresh();
            // The new form is stored in GlobalState before ShowAdd, so the program's other seat
            // calls find this instance.
            FormSeatBike f = GlobalState.formSeatBike = new FormSeatBike();
            f.ShowAdd();
            Tx(f)[3].Text = "M7";
            Tx(f)[16].Text = "10";
            var f2 = new KeyEventArgs(Keys.F2);
            // The first save's alerts are answered but not checked.
            Alerts(() => Call(f, "Form_KeyDown", f, f2));       // 存檔, the form stays open
            Tx(f)[16].Text = "20";
            Assert.Equal(new[] { "無戶號 或 此戶號不存在!! 確定不設定戶號嗎?" }, Alerts(() => Call(f, "Form_KeyDown", f, f2)));
            // The second F2 save updates the same row instead of inserting another: one row, with
            // plus 20.
            Assert.Equal("1|20", Q("select count(*)||'|'||max(plus) from cfgseat where sno='M7'"));
        }

        [Fact]
        public void OtherSeatIsStopped()
        {
            Fresh();
            // Seeds an "other" seat (own 2) with a name and hire dates directly, since the Seat
            // helper sets neither.
            int x = Add("insert into cfgseat (own,t,sno,sname,hhn,payto,hires,hiree) values (2,5,'X1','倉庫',-1,'1911-01-01','2024-03-01','2025-02-01')");
            GlobalState.ShowSeat(x);
            FormSeat f = GlobalState.formSeat;
            Assert.Equal("倉庫", Tx(f)[1].Text);
            Call(f, "BnAcc2", "1", "");                // 停止使用
            Click(f, "bns", 2);                        // 編輯完成
            // Stopping sets stop to 1 while sname and hires are kept.
            Assert.Equal("1|倉庫|2024-03-01", Q($"select stop||'|'||sname||'|'||hires from cfgseat where idx={x}"));
        }

        // ---- G2/3 vendors and customers, G2/4 balance overview ----

        [Fact]
        public void VendorListShowsShownOrHiddenVendors()
        {
            Fresh();
            Vendor("清潔公司");
            Vendor("保全公司", 0, 1);
            var f = new FormCompany();
            Pump();
            Call(f, "BnLeftAcc", "0", "");
            Assert.Contains("清潔公司", Page(f));
            Assert.DoesNotContain("保全公司", Page(f));
            // Filter 1 shows hidden vendors, so the hide=1 vendor appears only here.
            Call(f, "BnLeftAcc", "1", "");             // 隱藏
            Assert.Contains("保全公司", Page(f));
        }

        [Fact]
        public void PayableVendorIsAddedWithAContract()
        {
            Fresh();
            var list = new FormCompany();
            Pump();
            Click(list, "bns", 0);                     // 新增廠商
            FormCompanyAdd f = FormCompanyAdd.Core;
            TextBoxPro[] t = F<TextBoxPro[]>(f, "txsCPay");
            t[1].Text = "電梯公司";
            t[2].Text = "王經理";
            t[3].Text = "0233";
            // The start and end months, typed as 113/1 and 113/12, are expected to be stored as
            // 2024-01-01 and 2024-12-01.
            t[4].Text = "113/1";
            t[5].Text = "113/12";
            t[6].Text = "電梯保養";
            t[7].Text = "5000";
            // Option button 2 sets ptype 2.
            Click(f, "bnsOpt", 2);                     // 匯款
            Assert.Empty(Alerts(() => Click(f, "bnsCPay", 1)));   // 存檔
            Assert.Equal("0|王經理|2024-01-01|2024-12-01|電梯保養|5000|2", Q("select ctype||'|'||cman||'|'||stime||'|'||etime||'|'||fixname||'|'||fixgold||'|'||ptype from cfgcoms where cns='電梯公司'"));
            Assert.Contains("電梯公司", Page(list));
        }

        [Fact]
        public void ReceivableCustomerIsAdded()
        {
            Fresh();
            var list = new FormCompany();
            Pump();
            // Core may be null when no earlier test created the form; if so, it is created and
            // stored.
            FormCompanyAdd f = FormCompanyAdd.Core ?? (FormCompanyAdd.Core = new FormCompanyAdd());
            // These arguments open the receivable page, whose fields are txsCRev and whose save
            // stores ctype 1.
            f.ShowWindow(false, false);
            TextBoxPro[] t = F<TextBoxPro[]>(f, "txsCRev");
            t[1].Text = "基地台";
            t[2].Text = "張先生";
            t[3].Text = "0912";
            t[6].Text = "基地台租金";
            t[7].Text = "8000";
            t[9].Text = "700-123";
            t[10].Text = "甲";
            t[11].Text = "乙";
            Click(f, "bnsOpt2", 1);                    // 匯款
            Assert.Empty(Alerts(() => Click(f, "bnsCRev", 1)));   // 存檔
            Assert.Equal("1|張先生|基地台租金|8000|1|700-123", Q("select ctype||'|'||cman||'|'||fixname||'|'||fixgold||'|'||ptype||'|'||accno from cfgcoms where cns='基地台'"));
            // Reloading the saved customer must put f12 and f13 back in t[10] and t[11], or the
            // second save would overwrite them.
            f.ShowOne(int.Parse(Q("select idx from cfgcoms where cns='基地台'")));   // edited and saved again: the fields stay in place
            Assert.Equal("甲", t[10].Text);
            Assert.Empty(Alerts(() => Click(f, "bnsCRev", 1)));
            Assert.Equal("甲|乙", Q("select f12||'|'||f13 from cfgcoms where cns='基地台'"));
        }

        [Fact]
        public void VendorIsDeletedOnlyWithoutRecordsAndCanBeHidden()
        {
            Fresh();
            int v = Vendor("水電行");
            int w = Vendor("園藝社");
            Bill(v, "修水管", 800);
            FormCompanyAdd f = FormCompanyAdd.Core ?? (FormCompanyAdd.Core = new FormCompanyAdd());
            new FormCompany();
            f.ShowOne(v);
            // Delete is refused while outlay rows point at the vendor, and del stays 0.
            Assert.Equal(new[] { "有記錄不可刪除!!" }, Alerts(() => Click(f, "bnsCPay", 3)));
            Assert.Equal("0", Q($"select del from cfgcoms where idx={v}"));
            Click(f, "bnsCPay", 4);                    // 隱藏
            Assert.Equal("1", Q($"select hide from cfgcoms where idx={v}"));
            f.ShowOne(w);
            // A vendor with no records asks for confirmation and is then marked del 1.
            Assert.Equal(new[] { "確定要刪除?" }, Alerts(() => Click(f, "bnsCPay", 3)));
            Assert.Equal("1", Q($"select del from cfgcoms where idx={w}"));
            // v is hidden and w is deleted, so the shown payable list is empty.
            Assert.Empty(SqliteFunc.GetComList(0));
        }

        [Fact]
        public void VendorPaymentsAndCustomerReceiptsAreShown()
        {
            Fresh();
            int v = Vendor("清潔公司");
            int o = Bill(v, "三月清潔", 12000, 1);
            // Adds a detail line under the paid bill; the payment page lists it with a formatted
            // amount.
            Add($"insert into outlaynote (oidx,n,cn,gold) values ({o},1,'樓梯間',2000)");
            int c = Vendor("廣告商", 1);
            Bill(c, "看板租金", 3000);
            FormCompanyAdd f = FormCompanyAdd.Core ?? (FormCompanyAdd.Core = new FormCompanyAdd());
            f.ShowOne(v);
            Click(f, "bnsCPay", 2);                    // 付款記錄
            Pump();
            string pay = Page(FormCPay.Core, "wvPay");
            Assert.Contains("三月清潔", pay);
            Assert.Contains("樓梯間 $2,000", pay);
            Assert.Contains("12,000", pay);
            f.ShowOne(c);
            Click(f, "bnsCRev", 2);                    // 收款記錄
            Pump();
            // The receipt page shows the open customer bill with its amount unformatted.
            Assert.Contains("看板租金$3000", Page(FormCGet.Core, "wvGet"));
        }

        [Fact]
        public void CustomerBillIsMarkedReceived()
        {
            Fresh();
            int c = Vendor("廣告商", 1);
            int o = Bill(c, "看板租金", 3000);
            GlobalState.ShowComPayGet(c);
            Pump();
            // Simulates the receipts page calling its host with the bill idx.
            List<string> said = Alerts(() => Web(FormCGet.Core, "wvGet").InvokeHost("HtmlCall", "CBalanceSetGet", o));
            Assert.Equal(new[] { "確定要設定 已收款?" }, said);
            Assert.Equal("1", Q($"select pay from outlay where idx={o}"));
            // The bill is now received, so the open receivable list for the customer is empty.
            Assert.Empty(SqliteFunc.GetComGetList(c));
        }

        [Fact]
        public void BalanceOverviewShowsOpenAmountsAndMarksABillPaid()
        {
            Fresh();
            int v = Vendor("清潔公司");
            int o = Bill(v, "四月清潔", 12000);
            Bill(v, "五月清潔", 500);
            var f = new FormCBalance();
            f.ShowWindow();
            Pump();
            Assert.Contains("清潔公司", Page(f));
            // The overview sums open bills per vendor: 12000 + 500 shows as 12,500.
            Assert.Contains("12,500", Page(f));
            Web(f).InvokeHost("HtmlCall", "FormCBalancePGShow", v);
            Assert.Contains("四月清潔$12000", Page(f, "wvPay"));
            Alerts(() => Web(f, "wvPay").InvokeHost("HtmlCall", "CBalanceSetPay", o));
            Assert.Equal("1", Q($"select pay from outlay where idx={o}"));
            // After bill o is marked paid, only the 500 bill remains open.
            Assert.Contains(">500<", Page(FormCBalance.Core));
        }

        // ---- rules and error paths ----

        [Fact]
        public void NewHouseholdIsRefusedWhenItsNumberExistsOrInTheTestEdition()
        {
            Fresh();
            House("A1");
            FormHouseAdd f = NewHouseForm("A1", "A棟", "20");
            int re = 0;
            Assert.Equal(new[] { "戶號 已存在!!" }, Alerts(() => re = f.Save()));
            // Save returns -1 when the household number already exists.
            Assert.Equal(-1, re);
            string ver = GlobalState.cfgapp[0];
            // Sets the application setting that the expected alert ties to the test edition;
            // finally restores it so later tests are unaffected.
            GlobalState.cfgapp[0] = "TT01";
            try
            {
                f = NewHouseForm("A2", "A棟", "20");
                Assert.Equal(new[] { "測試版不可新增住戶!!詳情請詢問服務人員" }, Alerts(() => re = f.Save()));
                // That refusal returns -99.
                Assert.Equal(-99, re);
            }
            finally { GlobalState.cfgapp[0] = ver; }
            // Neither attempt added a row; only the seeded household exists.
            Assert.Equal("1", Q("select count(*) from housemain"));
        }

        [Fact]
        public void SeatNumberMustBeUnique()
        {
            Fresh();
            Seat("P1", 1, 0);
            // The form may not exist yet if no earlier test opened it.
            if (GlobalState.formSeatCarP == null) GlobalState.formSeatCarP = new FormSeatCarP();
            FormSeatCarP f = GlobalState.formSeatCarP;
            f.ShowAdd();
            Tx(f)[1].Text = "P1";
            // A duplicate seat number is refused, and no second row is written.
            Assert.Equal(new[] { "車位號重覆!!" }, Alerts(() => Click(f, "bns", 4)));
            Assert.Equal("1", Q("select count(*) from cfgseat"));
        }

        [Fact]
        public void VendorShortNameMustBeUniqueAndAtMost45AreShown()
        {
            Fresh();
            for (int i = 1; i <= 45; i++) Vendor("廠商" + i);
            int hidden = Vendor("隱藏廠商", 0, 1);
            var list = new FormCompany();
            Pump();
            // With 45 shown vendors, the add button is refused; the hidden vendor does not count
            // toward the limit.
            Assert.Equal(new[] { "顯示廠商已達45個，請先隱藏廠商" }, Alerts(() => Click(list, "bns", 0)));
            FormCompanyAdd f = FormCompanyAdd.Core ?? (FormCompanyAdd.Core = new FormCompanyAdd());
            f.ShowOne(hidden);
            // Un-hiding (button 5) is refused at the limit, and hide stays 1.
            Assert.Equal(new[] { "顯示廠商已達45個，請先隱藏廠商" }, Alerts(() => Click(f, "bnsCPay", 5)));
            Assert.Equal("1", Q($"select hide from cfgcoms where idx={hidden}"));
            F<TextBoxPro[]>(f, "txsCPay")[1].Text = "廠商1";
            // Saving a short name that another vendor already uses is refused, and the stored name
            // is left unchanged.
            Assert.Equal(new[] { "公司簡稱重覆!!" }, Alerts(() => Click(f, "bnsCPay", 1)));
            Assert.Equal("隱藏廠商", Q($"select cns from cfgcoms where idx={hidden}"));
        }
    }
}
