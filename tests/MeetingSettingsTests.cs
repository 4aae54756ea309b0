/*
 * These tests drive the meeting, basic-data, fee and report settings forms through their buttons
 * and the page calls their HTML makes, then check the database rows, the in-memory globals and the
 * last HTML shown. Each test starts with Fresh(), builds its form and calls Pump() before touching
 * controls. Dialogs returns the texts of the alerts raised during an action, and its file or
 * folder argument answers the chooser. Dates typed into forms use the year minus 1911 and stored
 * months use first-of-month keys, so every expected date is computed from the current clock.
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
using Xunit;
using static TalmeRio.Tests.TestUi;

namespace TalmeRio.Tests
{
    /// <summary>
    /// Owners' meetings (FormMeeting, FormMeetlogInfo), basic data (FormCfgBase),
    /// fees and discounts (FormCfgs, FormCfgHelp) and report options with the vendor workbook
    /// (FormCfgReport), each through the buttons and page calls the program uses.
    /// </summary>
    public class MeetingSettingsTests
    {
        /// <summary>
        /// Year counted from 1911, the form the screens accept and print. For example, 2025 gives
        /// 114, which the vendor export checks as "114/1/1".
        /// </summary>
        static readonly int RocY = DateTime.Now.Year - 1911;
        /// <summary>
        /// Year and unpadded month shifted by add months. For example, in March 2025, RocMonth(2)
        /// gives "114/5".
        /// </summary>
        static string RocMonth(int add) { DateTime d = DateTime.Now.AddMonths(add); return (d.Year - 1911) + "/" + d.Month; }
        /// <summary>
        /// First-of-month key used in cfgsmonth.m. For example, in March 2025, MonthKey(2) gives
        /// "2025-05-01".
        /// </summary>
        static string MonthKey(int add) { return DateTime.Now.AddMonths(add).ToString("yyyy-MM") + "-01"; }

        // ---- helpers ----







        static void AddHouses()
        {
            // Insert order matters: A1 and A2 are the first rows, which the meetlog checks later
            // name as hhn 1 and 2. The areas A and B become the list's tabs.
            var c = Conn.CreateCommand();
            c.CommandText = "insert into housemain (area,hhn,owner) values ('A','A1','王一'),('A','A2','王二'),('B','B1','李三')";
            c.ExecuteNonQuery();
        }

        /// <summary>Through the meeting form: 啟動會議 (name, date), then the discount rules.</summary>
        static void StartMeeting(FormMeeting f)
        {
            F<ImgBn[]>(f, "bnsMain")[0].PerformClick();
            TextBox[] t1 = F<TextBox[]>(f, "txsMeetlog1");
            t1[0].Text = "年度區權會";
            // The previous year's March 15, which the setup stores as a plain date in cfgs v8. In
            // 2025 it is typed as 113/3/15 and stored as 2024-03-15.
            t1[1].Text = (RocY - 1) + "/3/15";
            F<ImgBn[]>(f, "bnsMeetlog1")[1].PerformClick();
            TextBox[] t2 = F<TextBox[]>(f, "txsMeetlog2");
            t2[0].Text = "500";      // on site: 500 off
            t2[3].Text = "1";        // by proxy: one month off ...
            F<ImgBn[]>(f, "bnsMeetlog2")[3].PerformClick(); // ... with the cleaning fee
            t2[4].Text = "12";       // valid 12 months
            // Saving the rules sets cfgs b1 to 1 for the 'meet' row, the flag that later checks
            // read as "setup in progress".
            F<ImgBn[]>(f, "bnsMeetlog2")[1].PerformClick();
        }

        // ---- G3: meetings ----

        [Fact]
        public void MeetingIsStartedActivatedOnceListedPrintedAndDeleted()
        {
            Fresh();
            AddHouses();
            var f = new FormMeeting();
            Pump();
            StartMeeting(f);
            Assert.Equal("1", Q("select b1 from cfgs where cfgtype='meet'"));
            Assert.Equal((DateTime.Now.Year - 1) + "-03-15", Q("select v8 from cfgs where cfgtype='meet'"));
            ImgBn[] b3 = F<ImgBn[]>(f, "bnsMeetlog3");
            b3[21].PerformClick();   // row 1 (A1) on site
            b3[25].PerformClick();   // row 2 (A2) by proxy; B1 stays absent
            // Field 61 summarises the attendance as it is marked: one on site, one by proxy, and
            // the unmarked B1 counted absent.
            Assert.Contains("年度區權會\r\n" + (RocY - 1) + "年3月\r\n出席1\r\n委託1\r\n缺席1", F<TextBox[]>(f, "txsMeetlog3")[61].Text);

            // Activation asks first and then confirms. Dialogs answers the question so the second
            // text appears.
            var alerts = Dialogs(() => b3[86].PerformClick());
            Assert.Equal(new[] { "啟用後將計算住戶折扣，無法修改刪除名單，確認啟用?", "啟用完成" }, alerts);
            // The meeting row keeps the three attendance counts, the 12-month validity and state
            // 1.
            Assert.Equal("年度區權會|1|1|1|12|1", Q("select cn||'|'||n1||'|'||n2||'|'||n0||'|'||mcount||'|'||state from meetmain"));
            // One discount row per household that attended. On site gives t 1 with 500 off, and
            // proxy gives t 2 with one month off. The absent household gets no row.
            Assert.Equal("1:1:500:0,2:2:0:1", Q("select group_concat(hhn||':'||t||':'||gold||':'||m) from (select * from meetlog order by hhn)"));
            // Activation empties the attendance draft.
            Assert.Equal("0", Q("select count(*) from meethouse"));
            string page = System.Net.WebUtility.HtmlDecode(Web(f).LastHtml);   // the name is HTML-encoded (Mono encodes every CJK character)
            Assert.Contains("年度區權會折扣", page);
            Assert.Contains("2戶", page);
            Assert.Contains("折500", page);
            // The discount runs from the meeting month to twelve months later. In 2025 that is
            // 113/3-114/3.
            Assert.Contains((RocY - 1) + "/3-" + RocY + "/3", page);

            // Activating again (the setup is spent) is refused: no second meeting, no new discounts.
            Dialogs(() => b3[86].PerformClick());
            Assert.Equal("1", Q("select count(*) from meetmain"));
            Assert.Equal("2", Q("select count(*) from meetlog"));

            // The list's button opens the discount list; print; delete (a used discount stays).
            string ino = Q("select idx from meetmain");
            // Same call the list row's button makes. It passes the meeting's idx and leaves the
            // list in FormMeetlogInfo.Core.
            Web(f).InvokeHost("HtmlCall", "FormMeetlogShow", ino);
            Pump();
            FormMeetlogInfo info = FormMeetlogInfo.Core;
            string list = System.Net.WebUtility.HtmlDecode(Web(info).LastHtml);
            Assert.Contains("<td class=tno width=10%>A1</td><td class=tno width=20%>王一</td>", list);
            Assert.Contains("出席 折500", list);
            Assert.Contains("委託 折扣1個月含清潔費", list);
            ImgBn[] ib = F<ImgBn[]>(info, "bns");
            ib[1].PerformClick();
            // PrintUICount counts the print dialogs the page opened.
            Assert.Equal(1, Web(info).PrintUICount);
            var c = Conn.CreateCommand();
            // Marks A1's discount as used on invoice 9, so deleting the meeting has to keep that
            // row.
            c.CommandText = "update meetlog set used=1, icno=9 where hhn=1";
            c.ExecuteNonQuery();
            Dialogs(() => ib[2].PerformClick());
            Assert.Equal("0", Q("select count(*) from meetmain"));
            // Only the used row (hhn 1) survives, while the meeting itself is gone.
            Assert.Equal("1", Q("select hhn from meetlog"));
            Assert.DoesNotContain("年度區權會折扣", System.Net.WebUtility.HtmlDecode(Web(f).LastHtml));
        }

        [Fact]
        public void AttendanceDraftIsKeptAndTheSetupDeleted()
        {
            Fresh();
            AddHouses();
            var f = new FormMeeting();
            Pump();
            StartMeeting(f);
            ImgBn[] b3 = F<ImgBn[]>(f, "bnsMeetlog3");
            // Tab labels come from the households' areas, with 全部 first.
            Assert.Equal(new[] { "全部", "A", "B" }, Enumerable.Range(1, 3).Select(i => b3[i].GetLabelText()));
            b3[83].PerformClick();   // all present
            b3[85].PerformClick();   // save the draft
            // A saved draft is three meethouse rows in state 0, one per household.
            Assert.Equal("3", Q("select count(*) from meethouse where state=0"));

            // Starting again reloads the saved attendance, so all three show as present.
            StartMeeting(f);         // the draft comes back with the setup
            Assert.Contains("出席3", F<TextBox[]>(f, "txsMeetlog3")[61].Text);
            b3[3].PerformClick();    // tab B: one household
            // Tab B filters the rows down to B1 alone.
            Assert.Equal("B1", F<TextBox[]>(f, "txsMeetlog3")[1].Text);

            Dialogs(() => b3[88].PerformClick());
            Assert.Equal("0", Q("select count(*) from meethouse"));
            // Deleting the setup removes the draft and clears both the started flag and v5.
            Assert.Equal("0|", Q("select b1||'|'||v5 from cfgs where cfgtype='meet'"));
            // With no setup left, RunMakeMeet refuses with -1.
            Assert.Equal(-1, SqliteFunc.RunMakeMeet(3, 0, 0));
        }

        // ---- G4/0: basic data ----

        [Fact]
        public void BasicDataIsEditedFromItsPage()
        {
            Fresh();
            var f = new FormCfgBase();
            f.ShowWindow(false);
            Pump();
            Assert.Contains("基本資料", Web(f).LastHtml);
            // Opens the edit panel through the page call its HTML makes.
            Web(f).InvokeHost("HtmlCall", "FormCfgBaseShow", 1);
            TextBox[] t = F<TextBox[]>(f, "txs");
            t[0].Text = "";
            // An empty name is refused with a prompt and nothing is written.
            Assert.Equal(new[] { "請輸入 社區名稱!!" }, Dialogs(() => F<ImgBn[]>(f, "bns")[1].PerformClick()));
            t[0].Text = "幸福社區";
            t[2].Text = "台北市信義路1號";
            F<ImgBn[]>(f, "bns")[1].PerformClick();
            Assert.Equal("幸福社區|台北市信義路1號", Q("select cmn||'|'||caddr from cfgapp"));
            // Saving also refreshes the cached cfgapp, so other screens see the new name without a
            // reload.
            Assert.Equal("幸福社區", GlobalState.cfgapp[3]);
            Assert.Contains("台北市信義路1號", System.Net.WebUtility.HtmlDecode(Web(f).LastHtml));
        }

        // ---- G4/1: fees and discounts ----

        static FormCfgs OpenCfgs()
        {
            var f = new FormCfgs();
            f.ShowWindow();
            Pump();
            return f;
        }

        static void Panel(FormCfgs f, int n)
        {
            Web(f).InvokeHost("HtmlCall", "FormCfgShow", n);
        }

        [Fact]
        public void FeeChangeIsScheduledReviewedCancelledAndRefusedWhenPast()
        {
            Fresh();
            FormCfgs f = OpenCfgs();
            Assert.Contains("await hobj.FormCfgShow(n);", Web(f).LastHtml);
            Panel(f, 1);
            TextBox[] t = F<TextBox[]>(f, "txs");
            t[0].Text = "3000"; t[1].Text = "2500"; t[2].Text = ""; t[6].Text = "55.5"; t[3].Text = "1000";
            t[10].Text = RocMonth(-1);
            // A change dated last month is refused at the button.
            Assert.Equal(new[] { "年月必須大於本月!!" }, Dialogs(() => F<ImgBn[]>(f, "bns")[3].PerformClick()));
            // The save routine refuses the same past month directly with -1, whatever the values.
            Assert.Equal(-1, SqliteFunc.CfgSave1(new[] { "1", "1", "1", "1", "1", "1", "1", "1", "0", "0", RocMonth(-1) }, false));
            // Both refusals leave a single hpay row.
            Assert.Equal("1", Q("select count(*) from cfgsmonth where cfgtype='hpay'"));

            Panel(f, 1);
            t[0].Text = "3000"; t[1].Text = "2500"; t[2].Text = ""; t[6].Text = "55.5"; t[3].Text = "1000";
            // Two months ahead passes the month check and is stored as a pending change.
            t[10].Text = RocMonth(2);
            F<ImgBn[]>(f, "bns")[3].PerformClick();
            // The typed values land in v1..v4 of the row keyed to that future month, together with
            // the flag columns.
            Assert.Equal("3000|2500|55.5|1000|1|1|0|1", Q("select v1||'|'||v2||'|'||v3||'|'||v4||'|'||b1||'|'||b2||'|'||b3||'|'||b4 from cfgsmonth where cfgtype='hpay' and m='" + MonthKey(2) + "'"));
            // sp(11) appears in the page while a change is pending and opens its review panel.
            Assert.Contains("sp(11)", Web(f).LastHtml);

            Panel(f, 11);
            TextBox[] t2 = F<TextBox[]>(f, "txs2");
            Assert.Equal(RocMonth(2) + "更新-管理費", t2[0].Text);
            Assert.Equal("每坪55.5", t2[3].Text);
            // Cancelling deletes the pending row and takes the sp(11) marker off the page.
            F<ImgBn[]>(f, "bns2")[2].PerformClick();
            Assert.Equal("1", Q("select count(*) from cfgsmonth where cfgtype='hpay'"));
            Assert.DoesNotContain("sp(11)", Web(f).LastHtml);
        }

        [Fact]
        public void SeatFeesPrepaymentTiersAndRentsAreSaved()
        {
            Fresh();
            FormCfgs f = OpenCfgs();
            TextBox[] t = F<TextBox[]>(f, "txs");
            ImgBn[] b = F<ImgBn[]>(f, "bns");

            Panel(f, 2);
            t[11].Text = "300"; t[12].Text = "200"; t[16].Text = RocMonth(1);
            b[5].PerformClick();
            // The seat cleaning fees are stored as b1 and b2 of the row keyed to next month.
            Assert.Equal("300|200|0", Q("select b1||'|'||b2||'|'||b3 from cfgsmonth where cfgtype='hwash' and m='" + MonthKey(1) + "'"));
            Assert.Contains("sp(12)", Web(f).LastHtml);
            Panel(f, 12);
            Assert.Equal(RocMonth(1) + "更新-自有車位清潔費", F<TextBox[]>(f, "txs2")[7].Text);
            F<ImgBn[]>(f, "bns2")[5].PerformClick();
            // No hwash row dated after 1911-01-01 remains, so the pending change is gone. Rows
            // keyed at that date or earlier fall outside this count.
            Assert.Equal("0", Q("select count(*) from cfgsmonth where cfgtype='hwash' and m>'1911-01-01'"));

            Panel(f, 3);
            t[17].Text = "12"; t[18].Text = ""; t[19].Text = "9"; t[32].Text = RocMonth(1);
            b[7].PerformClick();     // tier 1 with seats
            b[18].PerformClick();
            // Reads back the pending tier values: the first three fields as typed (the empty one
            // kept empty), plus re[12] set by the tier button.
            string[] re = SqliteFunc.GetCfgPanelRe3();
            Assert.Equal(new[] { "12", "", "9" }, re.Take(3));
            Assert.Equal("1", re[12]);
            Assert.Contains("sp(13)", Web(f).LastHtml);

            Panel(f, 4);             // no month: the rents apply from this month
            t[33].Text = "1500"; t[45].Text = "300";
            b[25].PerformClick();
            // Without a month the rents are keyed to the current month.
            Assert.Equal("1500|300", Q("select v1||'|'||v5 from cfgsmonth where cfgtype='hpseat' and m='" + MonthKey(0) + "'"));
            Assert.Contains("<td width=130px>1500</td>", Web(f).LastHtml);
            // GetCfgNow sees the new rent at once, at seat slot 5.
            Assert.Equal(1500, FeeBox.GetCfgNow().cfgSeats[5]);
        }

        [Fact]
        public void MeetingDiscountConfigAndActivityDiscount()
        {
            Fresh();
            FormCfgs f = OpenCfgs();
            TextBox[] t = F<TextBox[]>(f, "txs");
            ImgBn[] b = F<ImgBn[]>(f, "bns");

            Panel(f, 5);
            t[49].Text = "300"; t[50].Text = ""; t[51].Text = ""; t[52].Text = "2";
            b[30].PerformClick();
            // The on-site and proxy discounts go to the 'hameet' row, with the empty field stored
            // empty.
            Assert.Equal("300||2", Q("select v1||'|'||v3||'|'||v4 from cfgs where cfgtype='hameet'"));
            Assert.Equal(300, GlobalState.cfgTicketSolid[0]);
            // Saving also refreshes the cached discount arrays used when bills are computed.
            Assert.Equal(2, GlobalState.cfgTicketMonth[1]);

            Panel(f, 6);
            t[56].Text = "春節優惠"; t[57].Text = "200";
            b[34].PerformClick();
            Assert.Equal("春節優惠|200", Q("select v1||'|'||v2 from cfgs where cfgtype='hdiscount'"));
            Panel(f, 6);
            // The clear button empties the activity name rather than deleting the row.
            b[35].PerformClick();
            Assert.Equal("", Q("select v1 from cfgs where cfgtype='hdiscount'"));
        }

        [Fact]
        public void FeeMonthRules()
        {
            Fresh();
            string[] rent = { "800", "0", "0", "0", "0", "0", "0", "0", "0", "0", "" };
            rent[10] = RocMonth(-1);
            Assert.Equal(-1, SqliteFunc.CfgSave4(rent, false));          // dated in the past
            Assert.Equal(1, SqliteFunc.CfgSave4(rent, true));            // isNow: this month
            rent[0] = "900";
            Assert.Equal(1, SqliteFunc.CfgSave4(rent, true));            // same month replaced
            // Still one row for this month, holding 900: a second save for the same month replaces
            // the first.
            Assert.Equal("1|900", Q("select count(*)||'|'||max(v1) from cfgsmonth where cfgtype='hpseat' and m='" + MonthKey(0) + "'"));
            rent[10] = "abc";
            // A month that cannot be parsed is refused.
            Assert.Equal(-1, SqliteFunc.CfgSave4(rent, false));
            rent[0] = "1000"; rent[10] = RocMonth(3);
            Assert.Equal(1, SqliteFunc.CfgSave4(rent, false));
            rent[0] = "950"; rent[10] = RocMonth(1);
            Assert.Equal(1, SqliteFunc.CfgSave4(rent, false));
            // In force stays this month's; the review shows the furthest pending change and deleting
            // removes that one only.
            Assert.Equal(new[] { "900", RocMonth(3) }, new[] { SqliteFunc.GetCfgPanel4()[0], SqliteFunc.GetCfgPanel4()[10] });
            // The review shows the later of the two pending months, +3 with 1000.
            Assert.Equal("1000", SqliteFunc.GetCfgPanelRe4()[0]);
            SqliteFunc.DelCfgRe4();
            // After the deletion the remaining pending change, +1 with 950, is the one reviewed.
            Assert.Equal(new[] { "950", RocMonth(1) }, new[] { SqliteFunc.GetCfgPanelRe4()[0], SqliteFunc.GetCfgPanelRe4()[10] });
        }

        [Fact]
        public void RoundingModelIsChosen()
        {
            Fresh();
            FormCfgs f = OpenCfgs();
            Panel(f, 1);
            FormCfgHelp.ShowWindow(false);
            // One click on the B1 model updates four places: the 'nuke' row, GlobalState.nukeVer,
            // field 8 of the open fee form and that form's page.
            F<Button>(FormCfgHelp.Core, "bnB1").PerformClick();
            Assert.Equal("B1", Q("select v1 from cfgs where cfgtype='nuke'"));
            Assert.Equal("B1", GlobalState.nukeVer);
            Assert.Equal("B1", F<TextBox[]>(f, "txs")[8].Text);
            Assert.Contains("B1<br>", Web(f).LastHtml);
        }

        // ---- G4/2: report and accounting options, vendor workbook ----

        static FormCfgReport OpenReport()
        {
            var f = new FormCfgReport();
            f.ShowWindow(false);
            Pump();
            return f;
        }

        [Fact]
        public void ReportOptionsTitlesFolderAndNoteAreSaved()
        {
            Fresh();
            FormCfgReport f = OpenReport();
            // The page starts with monthly settlement shown.
            Assert.Contains("使用月報表作帳", Web(f).LastHtml);
            Web(f).InvokeHost("HtmlCall", "FormCfgReportShow", 1);
            ImgBn[] b = F<ImgBn[]>(f, "bnsP1");
            b[2].PerformClick();     // day and month settlement
            b[9].PerformClick();     // order by number
            F<TextBoxPro[]>(f, "txsP1")[1].Text = "車位費";
            b[1].PerformClick();
            // Day-and-month settlement sets cfgapp.useday to 1.
            Assert.Equal("1", Q("select useday from cfgapp"));
            // The order-by-number choice goes to report b3, and the typed title goes to the
            // 'replace' row.
            Assert.Equal("1|車位費", Q("select b3||'|'||(select v1 from cfgs where cfgtype='replace') from cfgs where cfgtype='report'"));
            Assert.Contains("使用日報表作帳", Web(f).LastHtml);

            b[14].PerformClick();    // the year-report note
            F<TextBoxPro[]>(f, "txsP1")[3].Text = "本年度結餘轉入";
            b[16].PerformClick();
            Assert.Equal("本年度結餘轉入", Q("select v2 from cfgs where cfgtype='yearion'"));

            Web(f).InvokeHost("HtmlCall", "FormCfgReportShow", 2);   // income categories
            TextBox[] k = F<TextBox[]>(f, "txsKind");
            k[0].Text = "租金收入"; k[30].Text = "1"; k[75].Text = "停車場租金";
            F<ImgBn[]>(f, "bnsKind")[1].PerformClick();
            // Field 0 names category idx 1. Fields 30 and 75 fill n and cn of its item idx 1001.
            Assert.Equal("租金收入|1|停車場租金", Q("select (select cn from cfgkind where idx=1)||'|'||n||'|'||cn from cfgkind where idx=1001"));

            string dir = Path.Combine(Directory.GetCurrentDirectory(), "pdfs");
            Directory.CreateDirectory(dir);
            // The folder chooser is answered with dir, which is saved as savepath and shown on the
            // page.
            Dialogs(() => Web(f).InvokeHost("HtmlCall", "FormCfgReportShow", 4), folder: dir);
            Assert.Equal(dir, Q("select savepath from cfgapp"));
            Assert.Contains(dir, Web(f).LastHtml);

            Web(f).InvokeHost("HtmlCall", "FormCfgReportShow", 3);
            F<TextBox[]>(f, "txsP3")[0].Text = "主委/財委";
            F<ImgBn[]>(f, "bnsP3")[1].PerformClick();
            // The signature title is stored in cfgapp.rtitle.
            Assert.Equal("主委/財委", Q("select rtitle from cfgapp"));
            Assert.Contains("主委/財委", Web(f).LastHtml);
        }

        /// <summary>
        /// Writes a 廠商資料 sheet with data from row 1 on, leaving row 0 for headers as in the
        /// downloaded file. The upload counts records from that first data row.
        /// </summary>
        static void WriteBook(string path, params string[][] rows)
        {
            var wb = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var s = wb.CreateSheet("廠商資料");
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) NPOIFunc.PutCell(s, r + 1, c, rows[r][c]);
            using (var fs = new FileStream(path, FileMode.Create)) wb.Write(fs);
        }

        [Fact]
        public void VendorWorkbookIsDownloadedAndUploadedAndABadRowRefusesTheWholeFile()
        {
            Fresh();
            var c = Conn.CreateCommand();
            // One existing vendor with payment type 2, dated 2025. The uploads later replace it.
            c.CommandText = "insert into cfgcoms (ctype,cns,cman,tel,fullname,ptype,stime,etime,fixname,fixgold,bank,breach,accno) "
                + "values (0,'清潔','陳先生','02-1234','清潔股份有限公司',2,'2025-01-01','2025-12-31','清潔費',12000,'台銀','信義','123')";
            c.ExecuteNonQuery();
            FormCfgReport f = OpenReport();
            // The template ships beside the exe (xls/com.xlsx), whose folder is the program's root.
            string bin = Path.GetDirectoryName(new Uri(typeof(MeetingSettingsTests).Assembly.CodeBase).LocalPath);
            Directory.CreateDirectory("xls");
            // The download reads its template from xls/com.xlsx under the working folder.
            File.Copy(Path.Combine(bin, "xls", "com.xlsx"), Path.Combine("xls", "com.xlsx"), true);

            string down = Path.Combine(Directory.GetCurrentDirectory(), "down.xlsx");
            Dialogs(() =>
            {
                Web(f).InvokeHost("HtmlCall", "XlsComDown");
                // Polls up to 300 times, 10 ms apart (about three seconds), pumping messages until
                // the file appears.
                for (int i = 0; i < 300 && !File.Exists(down); i++) { Application.DoEvents(); Thread.Sleep(10); }
                Pump();
            }, file: down);
            NPOI.SS.UserModel.ISheet s;
            using (var fs = new FileStream(down, FileMode.Open, FileAccess.Read)) s = new NPOI.XSSF.UserModel.XSSFWorkbook(fs).GetSheetAt(0);
            Assert.Equal("公司簡稱", NPOIFunc.GetCell(s, 0, 0));
            // The export shows the payment type one higher (2 becomes 3) and the start date as
            // "114/1/1".
            Assert.Equal("清潔|3|114/1/1|12000", string.Join("|", NPOIFunc.GetCell(s, 1, 0), NPOIFunc.GetCell(s, 1, 4), NPOIFunc.GetCell(s, 1, 5), NPOIFunc.GetCell(s, 1, 8)));

            string bad = Path.Combine(Directory.GetCurrentDirectory(), "bad.xlsx");
            // The second row's payment type 5 is out of range. The first row is fine, yet the
            // whole file is refused.
            WriteBook(bad, new[] { "保全", "林", "02-1", "", "1" }, new[] { "水電", "張", "02-2", "", "5" });
            var alerts = Dialogs(() => Web(f).InvokeHost("HtmlCall", "XlsComUp"), file: bad);
            Assert.Equal("第 2筆資料的 請款方式 錯誤!! \r\n請先修正文件後重新上傳‧", alerts.Last());
            // The refusal leaves the old vendor list untouched.
            Assert.Equal("清潔", Q("select group_concat(cns) from cfgcoms where del=0"));

            string good = Path.Combine(Directory.GetCurrentDirectory(), "good.xlsx");
            WriteBook(good, new[] { "保全", "林", "02-1", "保全公司", "1", "114/2", "", "保全費", "30000" }, new[] { "水電", "張", "02-2", "", "3" });
            alerts = Dialogs(() => Web(f).InvokeHost("HtmlCall", "XlsComUp"), file: good);
            Assert.Equal("廠商 上傳作業完成\r\n共計 2 筆", alerts.Last());
            // Uploaded types are stored one lower (1 becomes 0, 3 becomes 2), "114/2" becomes
            // 2025-02-01, and the empty fee is stored as 0.
            Assert.Equal("保全:0:2025-02-01:30000,水電:2::0", Q("select group_concat(cns||':'||ptype||':'||stime||':'||fixgold) from cfgcoms where del=0"));
            // A good upload marks the vendors already present as deleted instead of removing them.
            Assert.Equal("1", Q("select del from cfgcoms where cns='清潔'"));
        }
    }
}
