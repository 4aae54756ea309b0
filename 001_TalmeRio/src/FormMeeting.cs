/*
 * Runs a meeting workflow on a borderless form: a WebView2 page lists stored meeting records, and
 * three panels act as successive dialogs. Button 0 on the form calls Step1, which fills panel1
 * with a name and date; Save1 then opens panel2 for the discount settings and month count. Save2
 * loads the households into panel3, where each one gets state 0, 1 or 2 on pages of 20 rows.
 * Panels are shown and hidden by moving them, and the shared meetSetup array and hhnStates
 * dictionary carry data between the steps. Save3, RunMake or RunDel ends the flow, and the page is
 * rebuilt through UpdateHtml.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormMeeting : Form
    {
        /// <summary>
        /// Set to the most recently constructed instance inside the constructor. The static
        /// UpdateInfo reaches the form through this field and does nothing while it is still null.
        /// </summary>
        public static FormMeeting Core;
        #region 元件陣列選單
        /// <summary>
        /// Three image buttons placed on the form itself rather than on a panel. The constructor
        /// tags them "0", "1" and "2" to match their array indexes, and BnMainAcc switches on those
        /// tags.
        /// </summary>
        private ImgBn[] bnsMain;
        /// <summary>
        /// Constants named FormMeetlogN_TX… and FormMeetlogN_BN… serve as indexes into the
        /// txsMeetlogN and bnsMeetlogN arrays. The value decides which control is touched, whatever
        /// the digits in the name say, so renaming one is harmless but changing its value
        /// re-targets every use.
        /// </summary>
        private const int FormMeetlog2_TXMeetlog21 = 1;
        private const int FormMeetlog2_TXMeetlog22 = 2;
        private const int FormMeetlog2_TXMeetlog23 = 3;
        private const int FormMeetlog2_TXMeetlog24 = 4;
        /// <summary>
        /// Panel1 has two buttons (slot 0 closes the panel, slot 1 calls Save1) and two text boxes
        /// (slot 0 is the name Save1 requires, slot 1 is the date text Save1 checks with
        /// CheckDateTime).
        /// </summary>
        private const int FormMeetlog1_BNMeetlog10 = 0;
        private const int FormMeetlog1_BNMeetlog11 = 1;
        private const int FormMeetlog1_TXMeetlog10 = 0;
        private const int FormMeetlog1_TXMeetlog11 = 1;
        /// <summary>
        /// Holds the key of the last left-menu entry clicked, written as text by BnLeftAcc just
        /// before it rebuilds the page.
        /// </summary>
        private string sqlArp;
        /// <summary>
        /// Meeting settings loaded by Step1 and filled in by Save1 and Save2. Slots 0–3 hold the
        /// four amount and month boxes of panel2, 4 the name, 5 and 6 the two toggle states as
        /// text, 7 the date from RocToTimeBe, and 8 the month count. The array needs at least nine
        /// slots. UpdateSum reads it, so Step1 must run before anything that calls UpdateSum.
        /// </summary>
        private string[] meetSetup;
        /// <summary>
        /// Controls of panel1, created by InitMeetlog1 and reset by Step1 each time the flow
        /// starts.
        /// </summary>
        private ImgBn[] bnsMeetlog1;
        private TextBox[] txsMeetlog1;
        /// <summary>
        /// Controls of panel2, created by InitMeetlog2 and cleared by Save1 before the panel is
        /// shown.
        /// </summary>
        private ImgBn[] bnsMeetlog2;
        private TextBox[] txsMeetlog2;
        /// <summary>
        /// Panel2 button slots: 0 closes panels 1 and 2, 1 calls Save2, and 2 and 3 are on/off
        /// toggles whose states Save2 copies into meetSetup[5] and meetSetup[6].
        /// </summary>
        private const int FormMeetlog2_BNMeetlog20 = 0;
        private const int FormMeetlog2_BNMeetlog21 = 1;
        private const int FormMeetlog2_BNMeetlog22 = 2;
        private const int FormMeetlog2_BNMeetlog23 = 3;
        /// <summary>
        /// Panel2 text box slots: 0 and 1 are the attendance fixed amount and its month count, 2
        /// and 3 are the same pair for proxy (委託), and 4 is the valid month count that Save2 limits
        /// to 1–18. This reading follows the alert texts in Save2 and the output of UpdateSum.
        /// </summary>
        private const int FormMeetlog2_TXMeetlog20 = 0;

        /// <summary>
        /// 89 buttons on panel3: 0 exits, 1–20 select a household group, 21–80 are three state
        /// buttons per list row, 81 and 82 move back and forward a page, 83 and 84 set every
        /// household to state 0 or 2, 85 saves, 86 starts the discount run and 88 deletes.
        /// </summary>
        private ImgBn[] bnsMeetlog3;

        /// <summary>
        /// Text boxes of panel3. Slots 0–59 form 20 rows of three cells (row number plus two fields
        /// from the household list), slot 60 shows the page as current/max, and slot 61 holds the
        /// multi-line summary written by UpdateSum.
        /// </summary>
        private TextBox[] txsMeetlog3;

        /// <summary>
        /// Red label placed inside summary box 61. UpdateSum sets its text to 啟用(至 …), where the
        /// date is meetSetup[7] advanced by the month count in meetSetup[8].
        /// </summary>
        private Label txsStart;

        /// <summary>
        /// Several panel3 constants are also used as plain numbers. BNMeetlog378 (78) is the height
        /// of bnsMain[0], BNMeetlog368 (68) is both the top row's y and the red part of the row
        /// text colour, BNMeetlog362 (62) sizes txsMeetlog3, and others supply y positions.
        /// Changing a value here therefore also moves, resizes or recolours those controls.
        /// </summary>
        private const int FormMeetlog3_BNMeetlog30 = 0;

        private const int FormMeetlog3_BNMeetlog31 = 1;

        private const int FormMeetlog3_BNMeetlog32 = 2;

        private const int FormMeetlog3_BNMeetlog33 = 3;

        private const int FormMeetlog3_BNMeetlog34 = 4;

        private const int FormMeetlog3_BNMeetlog35 = 5;

        private const int FormMeetlog3_BNMeetlog36 = 6;

        private const int FormMeetlog3_BNMeetlog37 = 7;

        private const int FormMeetlog3_BNMeetlog38 = 8;

        private const int FormMeetlog3_BNMeetlog39 = 9;

        private const int FormMeetlog3_BNMeetlog310 = 10;

        private const int FormMeetlog3_BNMeetlog311 = 11;

        private const int FormMeetlog3_BNMeetlog312 = 12;

        private const int FormMeetlog3_BNMeetlog313 = 13;

        private const int FormMeetlog3_BNMeetlog314 = 14;

        private const int FormMeetlog3_BNMeetlog315 = 15;

        private const int FormMeetlog3_BNMeetlog316 = 16;

        private const int FormMeetlog3_BNMeetlog317 = 17;

        private const int FormMeetlog3_BNMeetlog318 = 18;

        private const int FormMeetlog3_BNMeetlog319 = 19;

        private const int FormMeetlog3_BNMeetlog320 = 20;

        /// <summary>
        /// BNMeetlog321 to BNMeetlog380 are the state buttons. Row r uses 21+3r for state 0, 22+3r
        /// for state 1 and 23+3r for state 2, so row 19 ends at index 80. UpdateList and the
        /// SetState methods depend on this stride of three.
        /// </summary>
        private const int FormMeetlog3_BNMeetlog321 = 21;

        private const int FormMeetlog3_BNMeetlog322 = 22;

        private const int FormMeetlog3_BNMeetlog323 = 23;

        private const int FormMeetlog3_BNMeetlog324 = 24;

        private const int FormMeetlog3_BNMeetlog325 = 25;

        private const int FormMeetlog3_BNMeetlog326 = 26;

        private const int FormMeetlog3_BNMeetlog327 = 27;

        private const int FormMeetlog3_BNMeetlog328 = 28;

        private const int FormMeetlog3_BNMeetlog329 = 29;

        private const int FormMeetlog3_BNMeetlog330 = 30;

        private const int FormMeetlog3_BNMeetlog331 = 31;

        private const int FormMeetlog3_BNMeetlog332 = 32;

        private const int FormMeetlog3_BNMeetlog333 = 33;

        private const int FormMeetlog3_BNMeetlog334 = 34;

        private const int FormMeetlog3_BNMeetlog335 = 35;

        private const int FormMeetlog3_BNMeetlog336 = 36;

        private const int FormMeetlog3_BNMeetlog337 = 37;

        private const int FormMeetlog3_BNMeetlog338 = 38;

        private const int FormMeetlog3_BNMeetlog339 = 39;

        private const int FormMeetlog3_BNMeetlog340 = 40;

        private const int FormMeetlog3_BNMeetlog341 = 41;

        private const int FormMeetlog3_BNMeetlog342 = 42;

        private const int FormMeetlog3_BNMeetlog343 = 43;

        private const int FormMeetlog3_BNMeetlog344 = 44;

        private const int FormMeetlog3_BNMeetlog345 = 45;

        private const int FormMeetlog3_BNMeetlog346 = 46;

        private const int FormMeetlog3_BNMeetlog347 = 47;

        private const int FormMeetlog3_BNMeetlog348 = 48;

        private const int FormMeetlog3_BNMeetlog349 = 49;

        private const int FormMeetlog3_BNMeetlog350 = 50;

        private const int FormMeetlog3_BNMeetlog351 = 51;

        private const int FormMeetlog3_BNMeetlog352 = 52;

        private const int FormMeetlog3_BNMeetlog353 = 53;

        private const int FormMeetlog3_BNMeetlog354 = 54;

        private const int FormMeetlog3_BNMeetlog355 = 55;

        private const int FormMeetlog3_BNMeetlog356 = 56;

        private const int FormMeetlog3_BNMeetlog357 = 57;

        private const int FormMeetlog3_BNMeetlog358 = 58;

        private const int FormMeetlog3_BNMeetlog359 = 59;

        private const int FormMeetlog3_BNMeetlog360 = 60;

        private const int FormMeetlog3_BNMeetlog361 = 61;

        private const int FormMeetlog3_BNMeetlog362 = 62;

        private const int FormMeetlog3_BNMeetlog363 = 63;

        private const int FormMeetlog3_BNMeetlog364 = 64;

        private const int FormMeetlog3_BNMeetlog365 = 65;

        private const int FormMeetlog3_BNMeetlog366 = 66;

        private const int FormMeetlog3_BNMeetlog367 = 67;

        private const int FormMeetlog3_BNMeetlog368 = 68;

        private const int FormMeetlog3_BNMeetlog369 = 69;

        private const int FormMeetlog3_BNMeetlog370 = 70;

        private const int FormMeetlog3_BNMeetlog371 = 71;

        private const int FormMeetlog3_BNMeetlog372 = 72;

        private const int FormMeetlog3_BNMeetlog373 = 73;

        private const int FormMeetlog3_BNMeetlog374 = 74;

        private const int FormMeetlog3_BNMeetlog375 = 75;

        private const int FormMeetlog3_BNMeetlog376 = 76;

        private const int FormMeetlog3_BNMeetlog377 = 77;

        private const int FormMeetlog3_BNMeetlog378 = 78;

        private const int FormMeetlog3_BNMeetlog379 = 79;

        private const int FormMeetlog3_BNMeetlog380 = 80;

        private const int FormMeetlog3_BNMeetlog381 = 81;

        private const int FormMeetlog3_BNMeetlog382 = 82;

        private const int FormMeetlog3_BNMeetlog383 = 83;

        private const int FormMeetlog3_BNMeetlog384 = 84;

        private const int FormMeetlog3_BNMeetlog385 = 85;

        private const int FormMeetlog3_BNMeetlog386 = 86;

        private const int FormMeetlog3_BNMeetlog387 = 87;

        private const int FormMeetlog3_BNMeetlog388 = 88;

        /// <summary>
        /// Row r's text cells are TXMeetlog30+3r, TXMeetlog31+3r and TXMeetlog32+3r. For r = 19
        /// that gives slots 57, 58 and 59, the last cells before the page indicator.
        /// </summary>
        private const int FormMeetlog3_TXMeetlog30 = 0;

        private const int FormMeetlog3_TXMeetlog31 = 1;

        private const int FormMeetlog3_TXMeetlog32 = 2;

        private const int FormMeetlog3_TXMeetlog33 = 3;

        private const int FormMeetlog3_TXMeetlog34 = 4;

        private const int FormMeetlog3_TXMeetlog35 = 5;

        private const int FormMeetlog3_TXMeetlog36 = 6;

        private const int FormMeetlog3_TXMeetlog37 = 7;

        private const int FormMeetlog3_TXMeetlog38 = 8;

        private const int FormMeetlog3_TXMeetlog39 = 9;

        private const int FormMeetlog3_TXMeetlog310 = 10;

        private const int FormMeetlog3_TXMeetlog311 = 11;

        private const int FormMeetlog3_TXMeetlog312 = 12;

        private const int FormMeetlog3_TXMeetlog313 = 13;

        private const int FormMeetlog3_TXMeetlog314 = 14;

        private const int FormMeetlog3_TXMeetlog315 = 15;

        private const int FormMeetlog3_TXMeetlog316 = 16;

        private const int FormMeetlog3_TXMeetlog317 = 17;

        private const int FormMeetlog3_TXMeetlog318 = 18;

        private const int FormMeetlog3_TXMeetlog319 = 19;

        private const int FormMeetlog3_TXMeetlog320 = 20;

        private const int FormMeetlog3_TXMeetlog321 = 21;

        private const int FormMeetlog3_TXMeetlog322 = 22;

        private const int FormMeetlog3_TXMeetlog323 = 23;

        private const int FormMeetlog3_TXMeetlog324 = 24;

        private const int FormMeetlog3_TXMeetlog325 = 25;

        private const int FormMeetlog3_TXMeetlog326 = 26;

        private const int FormMeetlog3_TXMeetlog327 = 27;

        private const int FormMeetlog3_TXMeetlog328 = 28;

        private const int FormMeetlog3_TXMeetlog329 = 29;

        private const int FormMeetlog3_TXMeetlog330 = 30;

        private const int FormMeetlog3_TXMeetlog331 = 31;

        private const int FormMeetlog3_TXMeetlog332 = 32;

        private const int FormMeetlog3_TXMeetlog333 = 33;

        private const int FormMeetlog3_TXMeetlog334 = 34;

        private const int FormMeetlog3_TXMeetlog335 = 35;

        private const int FormMeetlog3_TXMeetlog336 = 36;

        private const int FormMeetlog3_TXMeetlog337 = 37;

        private const int FormMeetlog3_TXMeetlog338 = 38;

        private const int FormMeetlog3_TXMeetlog339 = 39;

        private const int FormMeetlog3_TXMeetlog340 = 40;

        private const int FormMeetlog3_TXMeetlog341 = 41;

        private const int FormMeetlog3_TXMeetlog342 = 42;

        private const int FormMeetlog3_TXMeetlog343 = 43;

        private const int FormMeetlog3_TXMeetlog344 = 44;

        private const int FormMeetlog3_TXMeetlog345 = 45;

        private const int FormMeetlog3_TXMeetlog346 = 46;

        private const int FormMeetlog3_TXMeetlog347 = 47;

        private const int FormMeetlog3_TXMeetlog348 = 48;

        private const int FormMeetlog3_TXMeetlog349 = 49;

        private const int FormMeetlog3_TXMeetlog350 = 50;

        private const int FormMeetlog3_TXMeetlog351 = 51;

        private const int FormMeetlog3_TXMeetlog352 = 52;

        private const int FormMeetlog3_TXMeetlog353 = 53;

        private const int FormMeetlog3_TXMeetlog354 = 54;

        private const int FormMeetlog3_TXMeetlog355 = 55;

        private const int FormMeetlog3_TXMeetlog356 = 56;

        private const int FormMeetlog3_TXMeetlog357 = 57;

        private const int FormMeetlog3_TXMeetlog358 = 58;

        private const int FormMeetlog3_TXMeetlog359 = 59;

        /// <summary>
        /// Slot 60 is the page indicator and slot 61 the summary box. Neither belongs to the 20-row
        /// grid, so the row loops stop before them.
        /// </summary>
        private const int FormMeetlog3_TXMeetlog360 = 60;

        private const int FormMeetlog3_TXMeetlog361 = 61;
        #endregion
        #region 元件
        /// <summary>
        /// Left-side menu. Each call to ReFreshLeft disposes the current instance and creates a new
        /// one.
        /// </summary>
        PanelLeft panelLeft;
        #endregion

        /// <summary>
        /// Host panel for wv1. The designer places it at x 460 with a size of 1020×900, and wv1 is
        /// docked to fill it.
        /// </summary>
        System.Windows.Forms.Panel panelWeb;

        /// <summary>
        /// Its CoreWebView2 stays null until the initialisation started in the constructor
        /// completes. UpdateHtml checks for null, but the scroll cases in BnMainAcc call
        /// CoreWebView2 directly, so those buttons need initialisation to have finished.
        /// </summary>
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        /// <summary>
        /// The three dialog panels: panel1 for name and date, panel2 for discount settings, panel3
        /// for the household list. Each is hidden by moving it to x = 10000 and shown by moving it
        /// back into the 1920-wide client area.
        /// </summary>
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;

        /// <summary>
        /// Household count of the selected group, taken from the group button's Arp. It only feeds
        /// pageMax.
        /// </summary>
        int sumAreaNow = 0;
        /// <summary>
        /// Group key passed to SqliteFunc.GetMeetHouseList. The key "allDat" selects every
        /// household, and MenuBn maps a group named 全部 to it.
        /// </summary>
        string areaNow = "";
        /// <summary>
        /// Zero-based page index. UpdateList numbers the first row of a page as pageNow*20+1.
        /// </summary>
        int pageNow = 0;
        /// <summary>
        /// Number of pages: the ceiling of sumAreaNow / 20. For example, 45 households give 45/20 =
        /// 2.25, rounded up to 3 pages (indexes 0–2).
        /// </summary>
        int pageMax = 0;
        /// <summary>
        /// Maps a household id to its attendance state: 0 attend, 1 proxy, and any other value is
        /// counted as absent (the code writes 2). SetMenus fills it from storage. Edits here stay
        /// in memory until Save3 or RunMake passes the dictionary to SaveMeet.
        /// </summary>
        Dictionary<int, int> hhnStates = new Dictionary<int, int>();
        /// <summary>
        /// Maps a visible row index (0–19) to {household id, state from the list row}. UpdateList
        /// rebuilds it so the SetState methods can find the household currently shown on a row.
        /// </summary>
        Dictionary<int, int[]> pageHhnNows = new Dictionary<int, int[]>();
        #region 初始
        public FormMeeting()
        {
            InitializeComponent();
            // Starts WebView2 initialisation without awaiting it. Completion raises
            // CoreWebView2InitializationCompleted, and the handler builds the first page, because
            // CoreWebView2 is still null at this point.
            wv1.EnsureCoreWebView2Async();
            // Publishes this instance so the static UpdateInfo can reach it.
            Core = this;
            // WinForms scaling and the web zoom factor both come from ToolFunc configuration, so
            // the form's layout and the page content follow the same setting.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            bnsMain = new ImgBn[3];
            // Every group of image buttons follows the same ResBox sequence: Clear, ImgBnAdd for
            // each button, ImgBnRun with an archive name, then ImgBnInit. Each init method makes
            // later changes such as BackColor or SetOnOff only after ImgBnInit.
            ResBox.Clear();
            // The height comes from the constant FormMeetlog3_BNMeetlog378, whose value is 78, so
            // this button is 120×78.
            bnsMain[0] = new ImgBn("hhod_a1", new Size(120, FormMeetlog3_BNMeetlog378), new Point(1485, 10));
            bnsMain[1] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bnsMain[2] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            // Each main button is added to the form, given its loop index as the tag that
            // BnMainAcc switches on, and registered with ResBox.
            for (int i = 0; i < 3; i++)
            {
                this.Controls.Add(bnsMain[i]);
                bnsMain[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
            }
            // The main buttons use "11m.zip" here. Panels 1 and 2 pass "11k.zip" to ImgBnRun, and
            // panel3 passes "11v.zip".
            ResBox.ImgBnRun("11m.zip");
            ResBox.ImgBnInit();
            // All three panels are built here, before any handler can fire, because Step1, Save1,
            // SetMenus and UpdateList index straight into the arrays these methods fill.
            InitMeetlog1();
            InitMeetlog2();
            InitMeetlog3();
            // Panel3 is enlarged from its designer size of 544×447 so that the 20-row list,
            // reaching about y 880, and the right-hand buttons fit.
            panel3.Size = new Size(1092, 897);
            // All three panels start at x = 10000, far outside the 1920-pixel client width, which
            // is how this form hides them. Showing a panel means giving it an on-screen location
            // again.
            panel1.Location = new Point(10000, 0);
            panel2.Location = new Point(10000, 0);
            panel3.Location = new Point(10000, 0);
        }
        #endregion
        #region 主進入點
        /// <summary>
        /// Handles the three form-level buttons. Tag t is the index set in the constructor, so
        /// Convert.ToInt32 always gets "0", "1" or "2".
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:  //啟動會議
                    // Starts the flow by filling and showing panel1.
                    Step1();
                    break;
                case 1: //滑到最上面
                    // The scroll script runs in the page without waiting for its result; only the
                    // page scroll position changes.
                    string jsCodeTop = "window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(jsCodeTop);
                    break;
                case 2: //滑到最下層
                    string jsCodeBottom = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(jsCodeBottom);
                    break;
            }
        }
        /// <summary>
        /// Hides the whole form by moving it off-screen instead of closing it. The panels,
        /// hhnStates and the web view stay as they were, so ShowWindow can restore the form as it
        /// was.
        /// </summary>
        public void CloseAll()
        {
            Location = new Point(10000, 0);
        }
        /// <summary>
        /// Rebuilds the page first so the record list is current, then returns the form to (0,
        /// 140), the same point the designer sets, and brings it to the front.
        /// </summary>
        public void ShowWindow()
        {
            UpdateHtml();
            this.Location = new Point(0, 140);
            Show();
            this.BringToFront();
        }
        /// <summary>
        /// Accepts the digits 0–9, backspace (character 8) and '.', and swallows every other
        /// character by setting Handled. InitMeetlog2 attaches it to all five panel2 boxes.
        /// </summary>
        private void FormMeetlog1_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // 過濾非數字按鍵
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '.')
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// Accepts ASCII letters, digits, '-', '.', '/' and backspace, and swallows everything
        /// else.
        /// </summary>
        private void FormMeetlog1_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // 過濾非數字按鍵
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == 8 || e.KeyChar == '.' || e.KeyChar == '/')
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// Accepts digits, '.', '/' and backspace, which suits year/month input such as 112/05.
        /// </summary>
        private void FormMeetlog1_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            // 過濾非數字按鍵
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '.' || e.KeyChar == '/')
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// Accepts the same characters as FormMeetlog1_OnlyEngNumKeyPress.
        /// </summary>
        private void FormMeetlog1_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            // 過濾非數字按鍵
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == 8 || e.KeyChar == '.' || e.KeyChar == '/')
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// On Enter, moves focus to the next control with a tab stop, searching nested controls and
        /// wrapping around at the end. InitMeetlog1 attaches it only to the name box.
        /// </summary>
        private void FormMeetlog1_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        #endregion
        #region Meetlog1
        /// <summary>
        /// Builds panel1 with two buttons and two text boxes and registers the buttons with ResBox.
        /// The panel starts empty, and Step1 fills it each time the flow starts.
        /// </summary>
        private void InitMeetlog1()
        {
            bnsMeetlog1 = new ImgBn[2];
            ResBox.Clear();
            bnsMeetlog1[0] = new ImgBn("public_b1", new Size(50, 28), new Point(588, 1));
            bnsMeetlog1[1] = new ImgBn("hhod_a2", new Size(160, 50), new Point(240, 275));
            bnsMeetlog1[0].SetEvent(BnAccMeetlog1, FormMeetlog1_BNMeetlog10.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog1[0]);
            bnsMeetlog1[1].SetEvent(BnAccMeetlog1, FormMeetlog1_BNMeetlog11.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog1[1]);
            ResBox.ImgBnRun("11k.zip");
            ResBox.ImgBnInit();
            // Only the save button gets a transparent background; the close button keeps its
            // default.
            bnsMeetlog1[1].BackColor = Color.Transparent;
            panel1.Controls.Add(bnsMeetlog1[0]);
            panel1.Controls.Add(bnsMeetlog1[1]);

            txsMeetlog1 = new TextBox[2];
            // The name box's y position is the value of FormMeetlog3_BNMeetlog383, which is 83, so
            // it sits 90 pixels above the date box at y 173. The remaining MakeTextBox arguments
            // are passed as given.
            txsMeetlog1[FormMeetlog1_TXMeetlog10] = ToolUI.MakeTextBox(new Size(150, 1), new Point(245, FormMeetlog3_BNMeetlog383), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 1, 0);
            txsMeetlog1[FormMeetlog1_TXMeetlog11] = ToolUI.MakeTextBox(new Size(150, 1), new Point(245, 173), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, true, false, 2, 10, 2, 0);
            // Only the name box advances focus on Enter; the date box has no key handlers.
            txsMeetlog1[FormMeetlog1_TXMeetlog10].KeyDown += FormMeetlog1_EnterKeyDown;
            panel1.Controls.Add(txsMeetlog1[FormMeetlog1_TXMeetlog10]);
            panel1.Controls.Add(txsMeetlog1[FormMeetlog1_TXMeetlog11]);
        }
        /// <summary>
        /// Cancel only moves panel1 off-screen and leaves its text in place. Step1 overwrites both
        /// boxes the next time the flow starts.
        /// </summary>
        private void BnAccMeetlog1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormMeetlog1_BNMeetlog10: //取消
                    panel1.Location = new Point(10000, 0);
                    break;
                case FormMeetlog1_BNMeetlog11: //存檔
                    Save1();
                    break;
            }
        }
        #endregion
        #region Meetlog2
        /// <summary>
        /// Builds panel2: close and save buttons, two toggles, and five numeric boxes. The key
        /// handlers make the two boxes of each pair clear each other.
        /// </summary>
        private void InitMeetlog2()
        {
            bnsMeetlog2 = new ImgBn[4];
            ResBox.Clear();
            bnsMeetlog2[FormMeetlog2_BNMeetlog20] = new ImgBn("public_b1", new Size(50, 28), new Point(588, 1));
            bnsMeetlog2[FormMeetlog2_BNMeetlog21] = new ImgBn("hhod_a2", new Size(160, 50), new Point(240, 275));
            // Buttons 2 and 3 share one image and become on/off toggles through SetOnOff below.
            // Save2 stores their states in meetSetup[5] and meetSetup[6].
            bnsMeetlog2[FormMeetlog2_BNMeetlog22] = new ImgBn("bank_a3", new Size(58, 48), new Point(529, 60));
            bnsMeetlog2[FormMeetlog2_BNMeetlog23] = new ImgBn("bank_a3", new Size(58, 48), new Point(529, 109));
            bnsMeetlog2[FormMeetlog2_BNMeetlog20].SetEvent(BnAccMeetlog2, FormMeetlog2_BNMeetlog20.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog2[FormMeetlog2_BNMeetlog20]);
            bnsMeetlog2[FormMeetlog2_BNMeetlog21].SetEvent(BnAccMeetlog2, FormMeetlog2_BNMeetlog21.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog2[FormMeetlog2_BNMeetlog21]);
            bnsMeetlog2[FormMeetlog2_BNMeetlog22].SetEvent(BnAccMeetlog2, FormMeetlog2_BNMeetlog22.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog2[FormMeetlog2_BNMeetlog22]);
            bnsMeetlog2[FormMeetlog2_BNMeetlog23].SetEvent(BnAccMeetlog2, FormMeetlog2_BNMeetlog23.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog2[FormMeetlog2_BNMeetlog23]);
            ResBox.ImgBnRun("11k.zip");
            ResBox.ImgBnInit();
            bnsMeetlog2[1].BackColor = Color.Transparent;
            // SetOnOff comes after ImgBnInit, following the order used for every button group in
            // this form.
            bnsMeetlog2[FormMeetlog2_BNMeetlog22].SetOnOff();
            bnsMeetlog2[FormMeetlog2_BNMeetlog23].SetOnOff();
            // These four indexes use TX constants whose values are 0–3, so the buttons are added
            // in array order.
            panel2.Controls.Add(bnsMeetlog2[FormMeetlog2_TXMeetlog20]);
            panel2.Controls.Add(bnsMeetlog2[FormMeetlog2_TXMeetlog21]);
            panel2.Controls.Add(bnsMeetlog2[FormMeetlog2_TXMeetlog22]);
            panel2.Controls.Add(bnsMeetlog2[FormMeetlog2_TXMeetlog23]);

            // Five boxes: slots 0/1 and 2/3 are alternative pairs (fixed amount or month count)
            // for attendance and proxy, and slot 4 is the valid month count.
            txsMeetlog2 = new TextBox[5];
            txsMeetlog2[FormMeetlog2_TXMeetlog20] = ToolUI.MakeTextBox(new Size(126, 1), new Point(239, FormMeetlog3_BNMeetlog373), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            txsMeetlog2[FormMeetlog2_TXMeetlog21] = ToolUI.MakeTextBox(new Size(110, 1), new Point(374, FormMeetlog3_BNMeetlog373), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            txsMeetlog2[FormMeetlog2_TXMeetlog22] = ToolUI.MakeTextBox(new Size(126, 1), new Point(239, 122), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            txsMeetlog2[FormMeetlog2_TXMeetlog23] = ToolUI.MakeTextBox(new Size(110, 1), new Point(374, 122), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            txsMeetlog2[FormMeetlog2_TXMeetlog24] = ToolUI.MakeTextBox(new Size(150, 1), new Point(56, 212), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            // A key press in one box of a pair clears its partner, so normally at most one box per
            // pair holds text when Save2 runs. Save2 still checks both boxes.
            txsMeetlog2[FormMeetlog2_TXMeetlog20].KeyDown += FormMeeting1_KeyDown;
            txsMeetlog2[FormMeetlog2_TXMeetlog21].KeyDown += FormMeeting2_KeyDown;
            txsMeetlog2[FormMeetlog2_TXMeetlog22].KeyDown += FormMeeting3_KeyDown;
            txsMeetlog2[FormMeetlog2_TXMeetlog23].KeyDown += FormMeeting4_KeyDown;
            // Clicking the month-count box empties it before new input.
            txsMeetlog2[FormMeetlog2_TXMeetlog24].Click += FormMeeting2Tx5_Click;
            panel2.Controls.Add(txsMeetlog2[FormMeetlog2_TXMeetlog20]);
            panel2.Controls.Add(txsMeetlog2[FormMeetlog2_TXMeetlog21]);
            panel2.Controls.Add(txsMeetlog2[FormMeetlog2_TXMeetlog22]);
            panel2.Controls.Add(txsMeetlog2[FormMeetlog2_TXMeetlog23]);
            panel2.Controls.Add(txsMeetlog2[FormMeetlog2_TXMeetlog24]);
            // Every panel2 box accepts only digits, '.' and backspace.
            txsMeetlog2[FormMeetlog2_TXMeetlog20].KeyPress += new KeyPressEventHandler(FormMeetlog1_OnlyNumKeyPress);
            txsMeetlog2[FormMeetlog2_TXMeetlog21].KeyPress += new KeyPressEventHandler(FormMeetlog1_OnlyNumKeyPress);
            txsMeetlog2[FormMeetlog2_TXMeetlog22].KeyPress += new KeyPressEventHandler(FormMeetlog1_OnlyNumKeyPress);
            txsMeetlog2[FormMeetlog2_TXMeetlog23].KeyPress += new KeyPressEventHandler(FormMeetlog1_OnlyNumKeyPress);
            txsMeetlog2[FormMeetlog2_TXMeetlog24].KeyPress += new KeyPressEventHandler(FormMeetlog1_OnlyNumKeyPress);
        }
        private void FormMeeting2Tx5_Click(object sender, System.EventArgs e)
        {
            // Clearing on click means the old month count is lost as soon as the box is clicked,
            // even if nothing new is typed.
            txsMeetlog2[FormMeetlog2_TXMeetlog24].Text = "";
        }
        /// <summary>
        /// A key in the attendance amount box clears its month box and switches toggle 2 off. This
        /// matches case 22 in BnAccMeetlog2, which refuses to leave that toggle on while the amount
        /// is positive.
        /// </summary>
        private void FormMeeting1_KeyDown(object sender, KeyEventArgs e)
        {
            txsMeetlog2[FormMeetlog2_TXMeetlog21].Text = "";
            bnsMeetlog2[FormMeetlog2_BNMeetlog22].SetOptNot();
        }
        /// <summary>
        /// A key in the attendance month box clears the amount box, so only the month option
        /// remains.
        /// </summary>
        private void FormMeeting2_KeyDown(object sender, KeyEventArgs e)
        {
            txsMeetlog2[FormMeetlog2_TXMeetlog20].Text = "";
        }
        /// <summary>
        /// Same rule as FormMeeting1_KeyDown for the proxy pair: the month box is cleared and
        /// toggle 3 is switched off.
        /// </summary>
        private void FormMeeting3_KeyDown(object sender, KeyEventArgs e)
        {
            txsMeetlog2[FormMeetlog2_TXMeetlog23].Text = "";
            bnsMeetlog2[FormMeetlog2_BNMeetlog23].SetOptNot();
        }
        /// <summary>
        /// A key in the proxy month box clears the proxy amount box.
        /// </summary>
        private void FormMeeting4_KeyDown(object sender, KeyEventArgs e)
        {
            txsMeetlog2[FormMeetlog2_TXMeetlog22].Text = "";
        }
        /// <summary>
        /// Handles panel2's buttons by tag: close, save, and the two toggles.
        /// </summary>
        private void BnAccMeetlog2(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                // Closing panel2 also moves panel1 away, so both dialogs are gone after a close.
                case FormMeetlog2_BNMeetlog20: //取消
                    panel1.Location = new Point(10000, 0);
                    panel2.Location = new Point(10000, 0);
                    break;
                case FormMeetlog2_BNMeetlog21: //存檔
                    // Save2 validates everything and moves on to panel3 only when every check
                    // passes.
                    Save2();
                    break;
                // When the attendance amount box parses to an integer above zero, the toggle is
                // turned back off. The toggle can therefore stay on only while the month option is
                // in use.
                case FormMeetlog2_BNMeetlog22:
                    if (SqlFunc.GetNumIntNoErr(txsMeetlog2[FormMeetlog2_TXMeetlog20].Text) > 0) bnsMeetlog2[FormMeetlog2_BNMeetlog22].SetOptNot();
                    break;
                case FormMeetlog2_BNMeetlog23:
                    // Same rule for the proxy pair, checked against the proxy amount box.
                    if (SqlFunc.GetNumIntNoErr(txsMeetlog2[FormMeetlog2_TXMeetlog22].Text) > 0) bnsMeetlog2[FormMeetlog2_BNMeetlog23].SetOptNot();
                    break;
            }
        }
        #endregion
        #region Meetlog3
        /// <summary>
        /// Builds the panel3 editor: group selectors, a 20×3 grid of state toggles, paging and
        /// command buttons, row text boxes, a page indicator and a summary box. Nothing here loads
        /// data; SetMenus and UpdateList fill it later.
        /// </summary>
        private void InitMeetlog3()
        {
            bnsMeetlog3 = new ImgBn[89];
            ResBox.Clear();
            // Close button at the panel's top right, 1041 + 50 = 1091, which fits inside the
            // 1092-wide panel set in the constructor.
            bnsMeetlog3[FormMeetlog3_BNMeetlog30] = new ImgBn("public_b1", new Size(50, 28), new Point(1041, 1));
            // Group buttons 1–20 sit in one column at x 15, 42 pixels apart from y 43. The second
            // one's y comes from FormMeetlog3_BNMeetlog385, whose value is 85 = 43 + 42.
            bnsMeetlog3[FormMeetlog3_BNMeetlog31] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 43));
            bnsMeetlog3[FormMeetlog3_BNMeetlog32] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, FormMeetlog3_BNMeetlog385));
            bnsMeetlog3[FormMeetlog3_BNMeetlog33] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 127));
            bnsMeetlog3[FormMeetlog3_BNMeetlog34] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 169));
            bnsMeetlog3[FormMeetlog3_BNMeetlog35] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 211));
            bnsMeetlog3[FormMeetlog3_BNMeetlog36] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 253));
            bnsMeetlog3[FormMeetlog3_BNMeetlog37] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 295));
            bnsMeetlog3[FormMeetlog3_BNMeetlog38] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 337));
            bnsMeetlog3[FormMeetlog3_BNMeetlog39] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 379));
            bnsMeetlog3[FormMeetlog3_BNMeetlog310] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 421));
            bnsMeetlog3[FormMeetlog3_BNMeetlog311] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 463));
            bnsMeetlog3[FormMeetlog3_BNMeetlog312] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 505));
            bnsMeetlog3[FormMeetlog3_BNMeetlog313] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 547));
            bnsMeetlog3[FormMeetlog3_BNMeetlog314] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 589));
            bnsMeetlog3[FormMeetlog3_BNMeetlog315] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 631));
            bnsMeetlog3[FormMeetlog3_BNMeetlog316] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 673));
            bnsMeetlog3[FormMeetlog3_BNMeetlog317] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 715));
            bnsMeetlog3[FormMeetlog3_BNMeetlog318] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 757));
            bnsMeetlog3[FormMeetlog3_BNMeetlog319] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 799));
            bnsMeetlog3[FormMeetlog3_BNMeetlog320] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 841));
            // State buttons 21–80 come three to a row at x 706, 747 and 788. Rows run 39 pixels
            // apart from y 59, except for the 42-pixel step from 410 to 452.
            bnsMeetlog3[FormMeetlog3_BNMeetlog321] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 59));
            bnsMeetlog3[FormMeetlog3_BNMeetlog322] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 59));
            bnsMeetlog3[FormMeetlog3_BNMeetlog323] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 59));
            bnsMeetlog3[FormMeetlog3_BNMeetlog324] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 98));
            bnsMeetlog3[FormMeetlog3_BNMeetlog325] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 98));
            bnsMeetlog3[FormMeetlog3_BNMeetlog326] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 98));
            bnsMeetlog3[FormMeetlog3_BNMeetlog327] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 137));
            bnsMeetlog3[FormMeetlog3_BNMeetlog328] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 137));
            bnsMeetlog3[FormMeetlog3_BNMeetlog329] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 137));
            bnsMeetlog3[FormMeetlog3_BNMeetlog330] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 176));
            bnsMeetlog3[FormMeetlog3_BNMeetlog331] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 176));
            bnsMeetlog3[FormMeetlog3_BNMeetlog332] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 176));
            bnsMeetlog3[FormMeetlog3_BNMeetlog333] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 215));
            bnsMeetlog3[FormMeetlog3_BNMeetlog334] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 215));
            bnsMeetlog3[FormMeetlog3_BNMeetlog335] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 215));
            bnsMeetlog3[FormMeetlog3_BNMeetlog336] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 254));
            bnsMeetlog3[FormMeetlog3_BNMeetlog337] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 254));
            bnsMeetlog3[FormMeetlog3_BNMeetlog338] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 254));
            bnsMeetlog3[FormMeetlog3_BNMeetlog339] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 293));
            bnsMeetlog3[FormMeetlog3_BNMeetlog340] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 293));
            bnsMeetlog3[FormMeetlog3_BNMeetlog341] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 293));
            bnsMeetlog3[FormMeetlog3_BNMeetlog342] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 332));
            bnsMeetlog3[FormMeetlog3_BNMeetlog343] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 332));
            bnsMeetlog3[FormMeetlog3_BNMeetlog344] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 332));
            bnsMeetlog3[FormMeetlog3_BNMeetlog345] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 371));
            bnsMeetlog3[FormMeetlog3_BNMeetlog346] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 371));
            bnsMeetlog3[FormMeetlog3_BNMeetlog347] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 371));
            bnsMeetlog3[FormMeetlog3_BNMeetlog348] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 410));
            bnsMeetlog3[FormMeetlog3_BNMeetlog349] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 410));
            bnsMeetlog3[FormMeetlog3_BNMeetlog350] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 410));
            bnsMeetlog3[FormMeetlog3_BNMeetlog351] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 452));
            bnsMeetlog3[FormMeetlog3_BNMeetlog352] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 452));
            bnsMeetlog3[FormMeetlog3_BNMeetlog353] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 452));
            bnsMeetlog3[FormMeetlog3_BNMeetlog354] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 491));
            bnsMeetlog3[FormMeetlog3_BNMeetlog355] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 491));
            bnsMeetlog3[FormMeetlog3_BNMeetlog356] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 491));
            bnsMeetlog3[FormMeetlog3_BNMeetlog357] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 530));
            bnsMeetlog3[FormMeetlog3_BNMeetlog358] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 530));
            bnsMeetlog3[FormMeetlog3_BNMeetlog359] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 530));
            bnsMeetlog3[FormMeetlog3_BNMeetlog360] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 569));
            bnsMeetlog3[FormMeetlog3_BNMeetlog361] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 569));
            bnsMeetlog3[FormMeetlog3_BNMeetlog362] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 569));
            // From index 63 the indexes are written as literals; the rows keep the same
            // three-column pattern.
            bnsMeetlog3[63] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 608));
            bnsMeetlog3[64] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 608));
            bnsMeetlog3[65] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 608));
            bnsMeetlog3[66] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 647));
            bnsMeetlog3[67] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 647));
            bnsMeetlog3[68] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 647));
            bnsMeetlog3[69] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 686));
            bnsMeetlog3[70] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 686));
            bnsMeetlog3[71] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 686));
            bnsMeetlog3[72] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 725));
            bnsMeetlog3[73] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 725));
            bnsMeetlog3[74] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 725));
            bnsMeetlog3[75] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 764));
            bnsMeetlog3[76] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 764));
            bnsMeetlog3[77] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 764));
            bnsMeetlog3[78] = new ImgBn("hhod_b1", new Size(40, 38), new Point(706, 803));
            bnsMeetlog3[79] = new ImgBn("hhod_b1", new Size(40, 38), new Point(747, 803));
            bnsMeetlog3[80] = new ImgBn("hhod_b1", new Size(40, 38), new Point(788, 803));
            // Buttons 81 and 82 sit below the list for paging. Buttons 83–86 stack on the right,
            // and 87 and 88 sit at the bottom right.
            bnsMeetlog3[81] = new ImgBn("hhod_b2", new Size(118, 36), new Point(366, 846));
            bnsMeetlog3[82] = new ImgBn("hhod_b3", new Size(118, 36), new Point(671, 846));
            bnsMeetlog3[83] = new ImgBn("hhod_b4", new Size(130, 50), new Point(895, 242));
            bnsMeetlog3[84] = new ImgBn("hhod_b5", new Size(130, 50), new Point(895, 296));
            bnsMeetlog3[85] = new ImgBn("hhod_b7", new Size(130, 50), new Point(895, 351));
            // Button 86's height is the value of FormMeetlog3_BNMeetlog374, which is 74.
            bnsMeetlog3[FormMeetlog3_BNMeetlog386] = new ImgBn("hhod_b9", new Size(130, FormMeetlog3_BNMeetlog374), new Point(895, 404));
            bnsMeetlog3[FormMeetlog3_BNMeetlog387] = new ImgBn("hhod_b8", new Size(130, 50), new Point(895, 782));
            bnsMeetlog3[FormMeetlog3_BNMeetlog388] = new ImgBn("public_b4", new Size(130, 50), new Point(895, 836));
            // Button 85 (save), button 87 and button 88 (delete) start hidden.
            bnsMeetlog3[FormMeetlog3_BNMeetlog385].Visible = false;
            bnsMeetlog3[FormMeetlog3_BNMeetlog388].Visible = false;
            bnsMeetlog3[FormMeetlog3_BNMeetlog387].Visible = false;
            // Each button's tag is its own index as text, which is what BnAccMeetlog3 switches on.
            bnsMeetlog3[FormMeetlog3_BNMeetlog30].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog30.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog30]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog31].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog31.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog31]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog32].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog32.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog32]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog33].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog33.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog33]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog34].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog34.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog34]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog35].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog35.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog35]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog36].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog36.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog36]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog37].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog37.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog37]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog38].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog38.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog38]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog39].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog39.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog39]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog310].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog310.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog310]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog311].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog311.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog311]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog312].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog312.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog312]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog313].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog313.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog313]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog314].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog314.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog314]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog315].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog315.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog315]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog316].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog316.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog316]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog317].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog317.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog317]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog318].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog318.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog318]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog319].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog319.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog319]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog320].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog320.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog320]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog321].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog321.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog321]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog322].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog322.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog322]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog323].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog323.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog323]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog324].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog324.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog324]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog325].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog325.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog325]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog326].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog326.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog326]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog327].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog327.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog327]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog328].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog328.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog328]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog329].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog329.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog329]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog330].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog330.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog330]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog331].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog331.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog331]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog332].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog332.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog332]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog333].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog333.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog333]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog334].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog334.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog334]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog335].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog335.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog335]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog336].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog336.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog336]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog337].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog337.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog337]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog338].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog338.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog338]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog339].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog339.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog339]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog340].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog340.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog340]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog341].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog341.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog341]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog342].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog342.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog342]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog343].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog343.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog343]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog344].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog344.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog344]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog345].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog345.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog345]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog346].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog346.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog346]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog347].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog347.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog347]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog348].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog348.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog348]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog349].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog349.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog349]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog350].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog350.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog350]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog351].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog351.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog351]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog352].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog352.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog352]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog353].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog353.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog353]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog354].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog354.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog354]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog355].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog355.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog355]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog356].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog356.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog356]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog357].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog357.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog357]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog358].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog358.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog358]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog359].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog359.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog359]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog360].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog360.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog360]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog361].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog361.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog361]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog362].SetEvent(BnAccMeetlog3, FormMeetlog3_BNMeetlog362.ToString());
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog362]);
            // From 63 onward the tags are literal strings, still equal to the button's index.
            bnsMeetlog3[63].SetEvent(BnAccMeetlog3, "63");
            ResBox.ImgBnAdd(ref bnsMeetlog3[63]);
            bnsMeetlog3[64].SetEvent(BnAccMeetlog3, "64");
            ResBox.ImgBnAdd(ref bnsMeetlog3[64]);
            bnsMeetlog3[65].SetEvent(BnAccMeetlog3, "65");
            ResBox.ImgBnAdd(ref bnsMeetlog3[65]);
            bnsMeetlog3[66].SetEvent(BnAccMeetlog3, "66");
            ResBox.ImgBnAdd(ref bnsMeetlog3[66]);
            bnsMeetlog3[67].SetEvent(BnAccMeetlog3, "67");
            ResBox.ImgBnAdd(ref bnsMeetlog3[67]);
            bnsMeetlog3[68].SetEvent(BnAccMeetlog3, "68");
            ResBox.ImgBnAdd(ref bnsMeetlog3[68]);
            bnsMeetlog3[69].SetEvent(BnAccMeetlog3, "69");
            ResBox.ImgBnAdd(ref bnsMeetlog3[69]);
            bnsMeetlog3[70].SetEvent(BnAccMeetlog3, "70");
            ResBox.ImgBnAdd(ref bnsMeetlog3[70]);
            bnsMeetlog3[71].SetEvent(BnAccMeetlog3, "71");
            ResBox.ImgBnAdd(ref bnsMeetlog3[71]);
            bnsMeetlog3[72].SetEvent(BnAccMeetlog3, "72");
            ResBox.ImgBnAdd(ref bnsMeetlog3[72]);
            bnsMeetlog3[73].SetEvent(BnAccMeetlog3, "73");
            ResBox.ImgBnAdd(ref bnsMeetlog3[73]);
            bnsMeetlog3[74].SetEvent(BnAccMeetlog3, "74");
            ResBox.ImgBnAdd(ref bnsMeetlog3[74]);
            bnsMeetlog3[75].SetEvent(BnAccMeetlog3, "75");
            ResBox.ImgBnAdd(ref bnsMeetlog3[75]);
            bnsMeetlog3[76].SetEvent(BnAccMeetlog3, "76");
            ResBox.ImgBnAdd(ref bnsMeetlog3[76]);
            bnsMeetlog3[77].SetEvent(BnAccMeetlog3, "77");
            ResBox.ImgBnAdd(ref bnsMeetlog3[77]);
            bnsMeetlog3[78].SetEvent(BnAccMeetlog3, "78");
            ResBox.ImgBnAdd(ref bnsMeetlog3[78]);
            bnsMeetlog3[79].SetEvent(BnAccMeetlog3, "79");
            ResBox.ImgBnAdd(ref bnsMeetlog3[79]);
            bnsMeetlog3[80].SetEvent(BnAccMeetlog3, "80");
            ResBox.ImgBnAdd(ref bnsMeetlog3[80]);
            bnsMeetlog3[81].SetEvent(BnAccMeetlog3, "81");
            ResBox.ImgBnAdd(ref bnsMeetlog3[81]);
            bnsMeetlog3[82].SetEvent(BnAccMeetlog3, "82");
            ResBox.ImgBnAdd(ref bnsMeetlog3[82]);
            bnsMeetlog3[83].SetEvent(BnAccMeetlog3, "83");
            ResBox.ImgBnAdd(ref bnsMeetlog3[83]);
            bnsMeetlog3[84].SetEvent(BnAccMeetlog3, "84");
            ResBox.ImgBnAdd(ref bnsMeetlog3[84]);
            bnsMeetlog3[85].SetEvent(BnAccMeetlog3, "85");
            ResBox.ImgBnAdd(ref bnsMeetlog3[85]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog386].SetEvent(BnAccMeetlog3, "86");
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog386]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog387].SetEvent(BnAccMeetlog3, "87");
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog387]);
            bnsMeetlog3[FormMeetlog3_BNMeetlog388].SetEvent(BnAccMeetlog3, "88");
            ResBox.ImgBnAdd(ref bnsMeetlog3[FormMeetlog3_BNMeetlog388]);
            // Panel3 buttons go through ImgBnRun with "11v.zip", unlike panels 1 and 2, which use
            // "11k.zip".
            ResBox.ImgBnRun("11v.zip");
            ResBox.ImgBnInit();
            // Buttons 81–88 get transparent backgrounds after ImgBnInit, following the same order
            // as the other panels.
            bnsMeetlog3[FormMeetlog3_BNMeetlog381].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog382].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog383].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog384].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog385].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog386].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog387].BackColor = Color.Transparent;
            bnsMeetlog3[FormMeetlog3_BNMeetlog388].BackColor = Color.Transparent;
            // Group buttons 1–20 get transparent backgrounds as well.
            for (int i2 = 1; i2 <= 20; i2++)
            {
                bnsMeetlog3[i2].BackColor = Color.Transparent;
            }
            // Every state button, 21 through 80, becomes an on/off toggle.
            for (int i3 = 21; i3 <= FormMeetlog3_BNMeetlog380; i3++)
            {
                bnsMeetlog3[i3].SetOnOff();
            }
            // Each row's three state buttons (i4, i4+1, i4+2, starting at 21, 24, … 78) are linked
            // both ways with AddXOR, six links per row. The loop ends after 78, because 81 exceeds
            // 80.
            for (int i4 = 21; i4 <= FormMeetlog3_BNMeetlog380; i4 += 3)
            {
                bnsMeetlog3[i4].AddXOR(bnsMeetlog3[i4 + 1]);
                bnsMeetlog3[i4].AddXOR(bnsMeetlog3[i4 + 2]);
                bnsMeetlog3[i4 + 1].AddXOR(bnsMeetlog3[i4]);
                bnsMeetlog3[i4 + 1].AddXOR(bnsMeetlog3[i4 + 2]);
                bnsMeetlog3[i4 + 2].AddXOR(bnsMeetlog3[i4]);
                bnsMeetlog3[i4 + 2].AddXOR(bnsMeetlog3[i4 + 1]);
            }
            // Group buttons 1–20 also become toggles and start with an empty blue label. Each is
            // linked through AddXOR to the other 19, which makes 380 links. SetMenus later writes
            // their real labels.
            for (int jm = 0; jm < 20; jm++)
            {
                bnsMeetlog3[1 + jm].SetOnOff();
                bnsMeetlog3[1 + jm].SetLabel("", Color.Blue, 16);
                for (int jn = 0; jn < 20; jn++)
                {
                    // Skipping jm == jn keeps a button from being linked to itself.
                    if (jm == jn)
                    {

                    }
                    else bnsMeetlog3[1 + jm].AddXOR(bnsMeetlog3[1 + jn]);
                }
            }
            // Every button, hidden or not, is added to panel3, so the hidden ones exist and keep
            // their positions.
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog30]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog31]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog32]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog33]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog34]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog35]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog36]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog37]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog38]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog39]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog310]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog311]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog312]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog313]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog314]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog315]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog316]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog317]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog318]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog319]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog320]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog321]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog322]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog323]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog324]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog325]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog326]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog327]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog328]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog329]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog330]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog331]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog332]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog333]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog334]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog335]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog336]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog337]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog338]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog339]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog340]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog341]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog342]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog343]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog344]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog345]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog346]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog347]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog348]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog349]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog350]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog351]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog352]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog353]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog354]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog355]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog356]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog357]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog358]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog359]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog360]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog361]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog362]);
            panel3.Controls.Add(bnsMeetlog3[63]);
            panel3.Controls.Add(bnsMeetlog3[64]);
            panel3.Controls.Add(bnsMeetlog3[65]);
            panel3.Controls.Add(bnsMeetlog3[66]);
            panel3.Controls.Add(bnsMeetlog3[67]);
            panel3.Controls.Add(bnsMeetlog3[68]);
            panel3.Controls.Add(bnsMeetlog3[69]);
            panel3.Controls.Add(bnsMeetlog3[70]);
            panel3.Controls.Add(bnsMeetlog3[71]);
            panel3.Controls.Add(bnsMeetlog3[72]);
            panel3.Controls.Add(bnsMeetlog3[73]);
            panel3.Controls.Add(bnsMeetlog3[74]);
            panel3.Controls.Add(bnsMeetlog3[75]);
            panel3.Controls.Add(bnsMeetlog3[76]);
            panel3.Controls.Add(bnsMeetlog3[77]);
            panel3.Controls.Add(bnsMeetlog3[78]);
            panel3.Controls.Add(bnsMeetlog3[79]);
            panel3.Controls.Add(bnsMeetlog3[80]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog381]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog382]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog383]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog384]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog385]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog386]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog387]);
            panel3.Controls.Add(bnsMeetlog3[FormMeetlog3_BNMeetlog388]);
            // Sized by the constant's value, 62, which covers slots 0–61.
            txsMeetlog3 = new TextBox[FormMeetlog3_BNMeetlog362];
            // Row text boxes: slot 3r holds the row number (52 wide at x 331), and slots 3r+1 and
            // 3r+2 hold the two list fields at x 392 and 551. Rows are 39 pixels apart from y 68,
            // with a 42-pixel step between 419 and 461. The red part of the text colour is the
            // constant's value, 68.
            txsMeetlog3[FormMeetlog3_TXMeetlog30] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, FormMeetlog3_BNMeetlog368), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog31] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, FormMeetlog3_BNMeetlog368), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog32] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, FormMeetlog3_BNMeetlog368), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog33] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 107), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog34] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 107), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog35] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 107), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog36] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 146), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog37] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 146), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog38] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 146), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog39] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 185), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog310] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 185), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog311] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 185), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog312] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 224), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog313] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 224), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog314] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 224), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog315] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 263), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog316] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 263), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog317] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 263), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog318] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 302), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog319] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 302), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog320] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 302), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog321] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 341), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog322] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 341), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog323] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 341), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog324] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 380), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog325] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 380), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog326] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 380), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog327] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 419), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog328] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 419), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog329] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 419), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog330] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 461), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog331] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 461), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog332] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 461), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog333] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 500), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog334] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 500), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog335] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 500), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog336] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 539), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog337] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 539), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog338] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 539), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog339] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 578), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog340] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 578), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog341] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 578), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog342] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 617), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog343] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 617), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog344] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 617), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog345] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 656), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog346] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 656), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog347] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 656), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog348] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 695), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog349] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 695), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog350] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 695), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog351] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 734), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog352] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 734), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog353] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 734), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog354] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 773), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog355] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 773), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog356] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 773), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog357] = ToolUI.MakeTextBox(new Size(52, 1), new Point(331, 812), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 4, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog358] = ToolUI.MakeTextBox(new Size(150, 1), new Point(392, 812), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            txsMeetlog3[FormMeetlog3_TXMeetlog359] = ToolUI.MakeTextBox(new Size(150, 1), new Point(551, 812), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 10, 0, 0);
            // Page indicator between the back and forward buttons; UpdateList writes it as
            // current/max.
            txsMeetlog3[FormMeetlog3_TXMeetlog360] = ToolUI.MakeTextBox(new Size(179, 1), new Point(488, 855), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, 1, true, false, 2, 6, 0, 0);
            // Summary box, 216×174, at the upper right of panel3. Its text comes from UpdateSum,
            // one item per line.
            txsMeetlog3[FormMeetlog3_TXMeetlog361] = ToolUI.MakeTextBox(new Size(216, 174), new Point(852, 61), Color.FromArgb(255, FormMeetlog3_BNMeetlog368, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, true, 2, 200, 0, 0);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog30]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog31]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog32]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog33]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog34]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog35]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog36]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog37]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog38]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog39]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog310]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog311]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog312]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog313]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog314]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog315]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog316]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog317]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog318]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog319]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog320]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog321]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog322]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog323]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog324]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog325]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog326]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog327]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog328]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog329]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog330]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog331]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog332]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog333]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog334]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog335]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog336]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog337]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog338]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog339]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog340]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog341]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog342]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog343]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog344]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog345]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog346]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog347]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog348]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog349]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog350]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog351]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog352]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog353]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog354]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog355]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog356]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog357]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog358]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog359]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog360]);
            panel3.Controls.Add(txsMeetlog3[FormMeetlog3_TXMeetlog361]);

            // The label showing the valid-until date lives inside summary box 61 rather than on
            // panel3, so it sits at (20, 145) within that box and moves with it. UpdateSum sets
            // its text.
            txsStart = new Label();
            txsStart.AutoSize = true;
            txsStart.BackColor = Color.Transparent;
            txsStart.ForeColor = Color.Red;
            txsStart.Font = ToolFont.GetFont(14, FontStyle.Bold);
            txsStart.Location = new Point(20, 145);
            txsStart.TextAlign = ContentAlignment.MiddleCenter;
            txsMeetlog3[FormMeetlog3_TXMeetlog361].Controls.Add(txsStart);
        }
        /// <summary>
        /// Dispatches panel3 buttons by tag: 0 closes, 1–20 pick a group, 21–80 record a row state,
        /// and 81–88 run paging and meeting commands.
        /// </summary>
        private void BnAccMeetlog3(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: //離開
                    // Closing moves panel1 and panel3 away without saving. Edits in hhnStates
                    // remain in memory until Save3 or RunMake.
                    panel1.Location = new Point(10000, 0);
                    panel3.Location = new Point(10000, 0);
                    break;
                case 1:
                    // For tags 1–20, tag n selects group n−1 through MenuBn.
                    MenuBn(0);
                    break;
                case 2:
                    MenuBn(1);
                    break;
                case 3:
                    MenuBn(2);
                    break;
                case 4:
                    MenuBn(3);
                    break;
                case 5:
                    MenuBn(4);
                    break;
                case 6:
                    MenuBn(5);
                    break;
                case 7:
                    MenuBn(6);
                    break;
                case 8:
                    MenuBn(7);
                    break;
                case 9:
                    MenuBn(8);
                    break;
                case 10:
                    MenuBn(9);
                    break;
                case 11:
                    MenuBn(10);
                    break;
                case 12:
                    MenuBn(11);
                    break;
                case 13:
                    MenuBn(12);
                    break;
                case 14:
                    MenuBn(13);
                    break;
                case 15:
                    MenuBn(14);
                    break;
                case 16:
                    MenuBn(15);
                    break;
                case 17:
                    MenuBn(16);
                    break;
                case 18:
                    MenuBn(17);
                    break;
                case 19:
                    MenuBn(18);
                    break;
                case 20:
                    MenuBn(19);
                    break;
                case 21:
                    // For tags 21–80, row = (n−21)/3, and the remainder picks SetStateYes (0),
                    // SetStateBy (1) or SetStateNo (2). For example, 47 gives 26/3 = 8 with
                    // remainder 2, so it calls SetStateNo(8).
                    SetStateYes(0);
                    break;
                case 22:
                    SetStateBy(0);
                    break;
                case 23:
                    SetStateNo(0);
                    break;
                case 24:
                    SetStateYes(1);
                    break;
                case 25:
                    SetStateBy(1);
                    break;
                case 26:
                    SetStateNo(1);
                    break;
                case 27:
                    SetStateYes(2);
                    break;
                case 28:
                    SetStateBy(2);
                    break;
                case 29:
                    SetStateNo(2);
                    break;
                case 30:
                    SetStateYes(3);
                    break;
                case 31:
                    SetStateBy(3);
                    break;
                case 32:
                    SetStateNo(3);
                    break;
                case 33:
                    SetStateYes(4);
                    break;
                case 34:
                    SetStateBy(4);
                    break;
                case 35:
                    SetStateNo(4);
                    break;
                case 36:
                    SetStateYes(5);
                    break;
                case 37:
                    SetStateBy(5);
                    break;
                case 38:
                    SetStateNo(5);
                    break;
                case 39:
                    SetStateYes(6);
                    break;
                case 40:
                    SetStateBy(6);
                    break;
                case 41:
                    SetStateNo(6);
                    break;
                case 42:
                    SetStateYes(7);
                    break;
                case 43:
                    SetStateBy(7);
                    break;
                case 44:
                    SetStateNo(7);
                    break;
                case 45:
                    SetStateYes(8);
                    break;
                case 46:
                    SetStateBy(8);
                    break;
                case 47:
                    SetStateNo(8);
                    break;
                case 48:
                    SetStateYes(9);
                    break;
                case 49:
                    SetStateBy(9);
                    break;
                case 50:
                    SetStateNo(9);
                    break;
                case 51:
                    SetStateYes(10);
                    break;
                case 52:
                    SetStateBy(10);
                    break;
                case 53:
                    SetStateNo(10);
                    break;
                case 54:
                    SetStateYes(11);
                    break;
                case 55:
                    SetStateBy(11);
                    break;
                case 56:
                    SetStateNo(11);
                    break;
                case 57:
                    SetStateYes(12);
                    break;
                case 58:
                    SetStateBy(12);
                    break;
                case 59:
                    SetStateNo(12);
                    break;
                case 60:
                    SetStateYes(13);
                    break;
                case 61:
                    SetStateBy(13);
                    break;
                case 62:
                    SetStateNo(13);
                    break;
                case 63:
                    SetStateYes(14);
                    break;
                case 64:
                    SetStateBy(14);
                    break;
                case 65:
                    SetStateNo(14);
                    break;
                case 66:
                    SetStateYes(15);
                    break;
                case 67:
                    SetStateBy(15);
                    break;
                case 68:
                    SetStateNo(15);
                    break;
                case 69:
                    SetStateYes(16);
                    break;
                case 70:
                    SetStateBy(16);
                    break;
                case 71:
                    SetStateNo(16);
                    break;
                case 72:
                    SetStateYes(17);
                    break;
                case 73:
                    SetStateBy(17);
                    break;
                case 74:
                    SetStateNo(17);
                    break;
                case 75:
                    SetStateYes(18);
                    break;
                case 76:
                    SetStateBy(18);
                    break;
                case 77:
                    SetStateNo(18);
                    break;
                case 78:
                    SetStateYes(19);
                    break;
                case 79:
                    SetStateBy(19);
                    break;
                case 80:
                    SetStateNo(19);
                    break;
                case 81:  //前一頁
                    // Going back stops at page 0, so pressing it on the first page reloads the
                    // same rows.
                    pageNow--;
                    if (pageNow <= 0) pageNow = 0;
                    UpdateList();
                    break;
                case 82:  //後一頁
                    // Going forward stops at pageMax−1. With 3 pages, pressing it on page index 2
                    // raises pageNow to 3, which is then set back to 2.
                    pageNow++;
                    if (pageNow >= pageMax) pageNow = pageMax - 1;
                    UpdateList();
                    break;
                case 83: //全部設為出席
                    // The keys are copied into a list first, so the loop does not enumerate the
                    // dictionary it writes into. Every household, on every page, gets state 0.
                    List<int> li = new List<int>(hhnStates.Keys);
                    foreach (int key in li)
                    {
                        hhnStates[key] = 0;
                    }
                    // Both the totals and the visible page are redrawn after a bulk change so the
                    // buttons match hhnStates.
                    UpdateSum();
                    UpdateList();
                    break;
                case 84: //全部設為缺席
                    // Same as the previous case, but every household gets state 2.
                    List<int> li2 = new List<int>(hhnStates.Keys);
                    foreach (int key in li2)
                    {
                        hhnStates[key] = 2;
                    }
                    UpdateSum();
                    UpdateList();
                    break;
                case 85:  //存檔
                    // Writes the states and closes all three panels.
                    Save3();
                    break;
                case 86: //啟動
                    // Asks for confirmation, saves the states and calls SqliteFunc.RunMakeMeet
                    // with the three counts.
                    RunMake();
                    break;
                case 87:  //開啟
                    break;
                case 88:  //關閉
                    // Asks for confirmation and then deletes through SqliteFunc.DelMeet.
                    RunDel();
                    break;
            }
        }
        #endregion
        #region LEFT選單
        /// <summary>
        /// Replaces the left menu with a new PanelLeft that has one entry, key 0 labelled 全部, wired
        /// to BnLeftAcc. The old panel is disposed first, so repeated calls do not stack menus on
        /// the form.
        /// </summary>
        public void ReFreshLeft()
        {
            if (panelLeft != null) panelLeft.Dispose();
            Dictionary<int, string> vs = new Dictionary<int, string>();
            vs.Add(0, "全部");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(vs, BnLeftAcc);
            this.Controls.Add(panelLeft);
        }
        private void BnLeftAcc(string t, string arp)
        {
            // Stores the clicked entry's key as text in sqlArp and rebuilds the page. The only
            // entry ReFreshLeft creates has key 0, so t is "0".
            int fd = Convert.ToInt32(t);
            sqlArp = fd.ToString();
            UpdateHtml();
        }
        #endregion
        #region 功能

        //step1
        private void Step1()
        {
            // First step of the flow: reload the stored settings into meetSetup, clear the name
            // box, fill the date box with SqlFunc.GetRocYM(), and bring panel1 on screen.
            // meetSetup comes from storage here, so later steps and UpdateSum can read its slots.
            meetSetup = SqliteFunc.GetMeetSetup();
            txsMeetlog1[FormMeetlog1_TXMeetlog10].Text = "";
            txsMeetlog1[FormMeetlog1_TXMeetlog11].Text = SqlFunc.GetRocYM();
            // 420 + 220 and 300 + 47 give (640, 347). Save1 opens panel2 at the same point, so the
            // dialogs replace each other in place.
            panel1.Location = new Point(420 + 220, 300 + 47);
        }

        private void Save1()
        {
            string abc = txsMeetlog1[FormMeetlog1_TXMeetlog10].Text;
            // An empty name shows an alert and leaves panel1 open; nothing is saved.
            if (!(abc.Length > 0))
            {
                FormAlert.Show("請先輸入活動名稱!!", true);
                return;
            }
            string txt = txsMeetlog1[FormMeetlog1_TXMeetlog11].Text;
            // The date text must pass SqlFunc.CheckDateTime before anything is written; otherwise
            // an alert appears and panel1 stays open.
            bool antxt = SqlFunc.CheckDateTime(txt);
            if (!antxt)
            {
                FormAlert.Show("請先輸入正確會議日期!!", true);
                return;
            }
            // Storage gets RocToTime of the date text, while meetSetup[7] gets RocToTimeBe of the
            // same text. UpdateSum later formats slot 7 through TimeToRocYMD and ToRocCYM, and
            // adds months to it for the valid-until label.
            SqliteFunc.SaveStep1(abc, SqlFunc.RocToTime(txt));
            meetSetup[4] = abc;
            meetSetup[7] = SqlFunc.RocToTimeBe(txt);

            // All panel2 boxes and both toggles are reset, so a new meeting starts from blank
            // panel2 input rather than what was typed last time.
            txsMeetlog2[FormMeetlog2_TXMeetlog20].Text = "";
            txsMeetlog2[FormMeetlog2_TXMeetlog21].Text = "";
            txsMeetlog2[FormMeetlog2_TXMeetlog22].Text = "";
            txsMeetlog2[FormMeetlog2_TXMeetlog23].Text = "";
            txsMeetlog2[FormMeetlog2_TXMeetlog24].Text = "";
            bnsMeetlog2[FormMeetlog2_BNMeetlog22].SetOptNot();
            bnsMeetlog2[FormMeetlog2_BNMeetlog23].SetOptNot();
            txsMeetlog2[FormMeetlog2_TXMeetlog24].Text = "";
            // Swaps dialogs: panel1 leaves and panel2 takes its place at the same point.
            panel1.Location = new Point(10000, 0);
            panel2.Location = new Point(420 + 220, 300 + 47);
        }

        private void Save2()
        {
            // The attendance pair must pass three checks in order: at least one box holds text,
            // neither parses below zero, and at least one parses above zero. For example, "0" and
            // "0" pass the first two checks and fail the third.
            meetSetup[0] = txsMeetlog2[FormMeetlog2_TXMeetlog20].Text;
            meetSetup[1] = txsMeetlog2[FormMeetlog2_TXMeetlog21].Text;
            if (meetSetup[0] == "" && meetSetup[1] == "")
            {
                FormAlert.Show("出席固定折扣金額 或 出席折管理費 請選填一項!!", true);
                return;
            }
            if (SqlFunc.GetNumDoubleNoErr(meetSetup[0]) < 0 || SqlFunc.GetNumDoubleNoErr(meetSetup[1]) < 0)
            {
                FormAlert.Show("出席固定折扣金額 或 出席折管理費 皆不可小於零!!", true);
                return;
            }
            if (SqlFunc.GetNumDoubleNoErr(meetSetup[0]) <= 0 && SqlFunc.GetNumDoubleNoErr(meetSetup[1]) <= 0)
            {
                FormAlert.Show("出席固定折扣金額 或 出席折管理費 請選填一項並大於零!!", true);
                return;
            }
            // The proxy pair goes through the same three checks, each with its own alert.
            meetSetup[2] = txsMeetlog2[FormMeetlog2_TXMeetlog22].Text;
            meetSetup[3] = txsMeetlog2[FormMeetlog2_TXMeetlog23].Text;
            if (meetSetup[2] == "" && meetSetup[3] == "")
            {
                FormAlert.Show("委託固定折扣金額 或 委託折管理費 請選填一項!!", true);
                return;
            }
            if (SqlFunc.GetNumDoubleNoErr(meetSetup[2]) < 0 || SqlFunc.GetNumDoubleNoErr(meetSetup[3]) < 0)
            {
                FormAlert.Show("委託固定折扣金額 或 委託折管理費 皆不可小於零!!", true);
                return;
            }
            if (SqlFunc.GetNumDoubleNoErr(meetSetup[2]) <= 0 && SqlFunc.GetNumDoubleNoErr(meetSetup[3]) <= 0)
            {
                FormAlert.Show("委託固定折扣金額 或 委託折管理費 請選填一項並大於零!!", true);
                return;
            }
            // The valid month count must be between 1 and 18 inclusive; 0 or 19 shows the alert
            // and stops the save.
            int a = SqlFunc.GetNumIntNoErr(txsMeetlog2[FormMeetlog2_TXMeetlog24].Text);
            if (a < 1 || a > 18)
            {
                FormAlert.Show("請先輸入正確有效月數!!", true);
                return;
            }
            // Slot 8 takes the parsed integer as text, not the raw box text.
            meetSetup[8] = a.ToString();
            // Toggle states are stored as the text of GetOnOffState. UpdateSum compares slot 5
            // with "1".
            meetSetup[5] = bnsMeetlog2[2].GetOnOffState().ToString();
            meetSetup[6] = bnsMeetlog2[3].GetOnOffState().ToString();
            // Arguments are grouped per option set: attendance amount, months and toggle, then
            // proxy amount, months and toggle, then the month count.
            SqliteFunc.SaveStep2(meetSetup[0], meetSetup[1], meetSetup[5], meetSetup[2], meetSetup[3], meetSetup[6], meetSetup[8]);
            // UpdateSum runs here on the current hhnStates and runs again inside SetMenus after
            // the households are reloaded, so the final summary reflects the loaded states.
            UpdateSum();
            SetMenus();
            panel1.Location = new Point(10000, 0);
            panel2.Location = new Point(10000, 0);
            // After a successful save, panels 1 and 2 close and panel3 opens at (414, 2), already
            // filled by SetMenus.
            panel3.Location = new Point(414, 2);
        }

        private void Save3()
        {
            // Writes every household's state, then closes all three panels.
            SqliteFunc.SaveMeet(hhnStates);
            panel1.Location = new Point(10000, 0);
            panel2.Location = new Point(10000, 0);
            panel3.Location = new Point(10000, 0);
        }
        private void UpdateSum()
        {
            // Counts households per state: 0 adds to attendance, 1 adds to proxy, and any other
            // value adds to absent. The summary then lists the name, the date, the three counts
            // and the discount line.
            int[] arp = new int[3];
            foreach (var hh in hhnStates)
            {
                if (hh.Value == 0)
                {
                    arp[0]++;
                }
                else if (hh.Value == 1)
                {
                    arp[1]++;
                }
                else
                {
                    arp[2]++;
                }
            }
            // Resulting text, for example: name, date, 出席12, 委託3, 缺席5, one per line, then 折扣
            // followed by the amount or by the months plus 個月. 含清潔費 is appended on that same line
            // when slot 5 is "1".
            string tes = meetSetup[4] + "\r\n";
            tes += SqlFunc.ToRocCYM(SqlFunc.TimeToRocYMD(meetSetup[7])) + "\r\n";
            tes += "出席" + arp[0].ToString() + "\r\n";
            tes += "委託" + arp[1].ToString() + "\r\n";
            tes += "缺席" + arp[2].ToString() + "\r\n";
            // A positive fixed amount takes priority; otherwise the attendance months value from
            // slot 1 is shown.
            if (SqlFunc.GetNumDoubleNoErr(meetSetup[0]) > 0)
            {
                tes += "折扣" + meetSetup[0];
            }
            else
            {
                tes += "折扣" + meetSetup[1] + "個月";
            }
            // The cleaning-fee text depends only on toggle slot 5, whichever discount line was
            // printed.
            if (meetSetup[5] == "1")
            {
                tes += "含清潔費\r\n";
            }
            else
            {
                tes += "\r\n";
            }
            // Convert.ToInt32 needs slot 8 to hold integer text. Save2 writes it before UpdateSum
            // first runs, and panel3's handlers are reachable only after that.
            txsStart.Text = "啟用(至" + SqlFunc.TimeAddMonthToRocYM(meetSetup[7], Convert.ToInt32(meetSetup[8])) + ")";

            // The whole summary replaces box 61's text; the label inside the box is set
            // separately.
            txsMeetlog3[FormMeetlog3_TXMeetlog361].Text = tes;
        }


        private void SetMenus()
        {
            // hhnStates is replaced by the stored state of every household, which
            // SqliteFunc.GetMeetHouseAll returns as a fresh dictionary.
            hhnStates.Clear();
            hhnStates = SqliteFunc.GetMeetHouseAll();
            List<string[]> arp = SqliteFunc.GetMeetHouseGroup();
            // All 20 group buttons are hidden first, then one is shown for each group returned.
            // Only 20 group buttons exist, so the list must not hold more than 20 groups.
            for (int i = 0; i < 20; i++)
            {
                bnsMeetlog3[1 + i].Visible = false;
            }
            int kk = 0;
            foreach (string[] li in arp)
            {
                // Each group button keeps {group key, count} as its Arp. A key of "allDat" is
                // labelled 全部; any other key is shown as it is.
                string[] sets = new string[2] { li[0], li[1].ToString() };
                bnsMeetlog3[FormMeetlog3_BNMeetlog31 + kk].SetArp(sets);
                if (li[0] == "allDat")
                {
                    bnsMeetlog3[FormMeetlog3_BNMeetlog31 + kk].SetLabel("全部", Color.FromArgb(255, 39, 110, 130), 18);
                }
                else
                {
                    bnsMeetlog3[FormMeetlog3_BNMeetlog31 + kk].SetLabel(li[0], Color.FromArgb(255, 39, 110, 130), 18);
                }
                bnsMeetlog3[FormMeetlog3_BNMeetlog31 + kk].Visible = true;
                kk++;
            }
            // The first group is selected by default. Its count sets pageMax, and the list opens
            // on page 0 with group button 1 marked as selected.
            string[] al = bnsMeetlog3[FormMeetlog3_BNMeetlog31].GetArp();
            sumAreaNow = SqlFunc.GetNumIntNoErr(al[1]);
            areaNow = al[0];
            pageNow = 0;
            pageMax = (int)(Math.Ceiling((double)sumAreaNow / 20));
            bnsMeetlog3[FormMeetlog3_BNMeetlog31].SetOpted();
            UpdateSum();
            // Summary and list are both refreshed so panel3 opens showing the loaded states.
            UpdateList();
        }
        private void UpdateList()
        {
            // All 20 rows are blanked and their three buttons switched off first, so rows past the
            // end of a short last page stay empty.
            for (int i = 0; i < 20; i++)
            {
                txsMeetlog3[FormMeetlog3_TXMeetlog30 + i * 3].Text = "";
                txsMeetlog3[FormMeetlog3_TXMeetlog31 + i * 3].Text = "";
                txsMeetlog3[FormMeetlog3_TXMeetlog32 + i * 3].Text = "";
                bnsMeetlog3[FormMeetlog3_BNMeetlog321 + i * 3].SetOptNot();
                bnsMeetlog3[FormMeetlog3_BNMeetlog322 + i * 3].SetOptNot();
                bnsMeetlog3[FormMeetlog3_BNMeetlog323 + i * 3].SetOptNot();
            }
            // Fetches the rows of the current group and page from SqliteFunc.GetMeetHouseList.
            List<string[]> arp = SqliteFunc.GetMeetHouseList(areaNow, pageNow);
            // pageHhnNows is rebuilt, so a state button on row mm refers to the household now
            // shown on that row and not to one from a previous page.
            pageHhnNows.Clear();
            // aa numbers rows across pages; page index 1 starts at 21.
            int aa = pageNow * 20 + 1; //计数
            int mm = 0; //栏位编号
            foreach (string[] li in arp)
            {
                // li[0] is the household id, which Convert.ToInt32 requires as integer text, and
                // li[3] is its listed state; li[1] and li[2] fill the two text cells.
                pageHhnNows.Add(mm, new int[2] { Convert.ToInt32( li[0]), SqlFunc.GetNumIntNoErr(li[3]) });
                txsMeetlog3[FormMeetlog3_TXMeetlog30 + mm * 3].Text = aa.ToString();
                txsMeetlog3[FormMeetlog3_TXMeetlog31 + mm * 3].Text = li[1];
                txsMeetlog3[FormMeetlog3_TXMeetlog32 + mm * 3].Text = li[2];
                // The displayed state comes from hhnStates rather than li[3], so unsaved edits
                // survive paging and group changes. The id must be a key loaded by SetMenus, or
                // the dictionary indexer throws KeyNotFoundException.
                int setNow = hhnStates[Convert.ToInt32(li[0])];
                // Exactly one of the row's three buttons is switched on. Any state other than 0 or
                // 1 shows on the third button.
                if (setNow == 0)
                {
                    bnsMeetlog3[FormMeetlog3_BNMeetlog321 + mm * 3].SetOpted();
                    bnsMeetlog3[FormMeetlog3_BNMeetlog322 + mm * 3].SetOptNot();
                    bnsMeetlog3[FormMeetlog3_BNMeetlog323 + mm * 3].SetOptNot();
                }
                else if (setNow == 1)
                {
                    bnsMeetlog3[FormMeetlog3_BNMeetlog321 + mm * 3].SetOptNot();
                    bnsMeetlog3[FormMeetlog3_BNMeetlog322 + mm * 3].SetOpted();
                    bnsMeetlog3[FormMeetlog3_BNMeetlog323 + mm * 3].SetOptNot();
                }
                else
                {
                    bnsMeetlog3[FormMeetlog3_BNMeetlog321 + mm * 3].SetOptNot();
                    bnsMeetlog3[FormMeetlog3_BNMeetlog322 + mm * 3].SetOptNot();
                    bnsMeetlog3[FormMeetlog3_BNMeetlog323 + mm * 3].SetOpted();
                }
                mm++;
                aa++;
            }
            // For example, the second of three pages shows "2/3".
            txsMeetlog3[FormMeetlog3_TXMeetlog360].Text = (pageNow + 1).ToString() + "/" + pageMax.ToString();
        }
        private void MenuBn(int idx)
        {
            // Switches the list to group idx (button 1+idx). It reads that button's Arp, where
            // slot 0 is the key and slot 1 the count, then resets to page 0 and recomputes
            // pageMax.
            string[] al = bnsMeetlog3[FormMeetlog3_BNMeetlog31 + idx].GetArp();
            sumAreaNow = SqlFunc.GetNumIntNoErr(al[1]);
            areaNow = al[0];
            // A group key of 全部 is replaced by "allDat" before the list query, matching the key
            // SetMenus stores for the whole list.
            if (areaNow == "全部")
            {
                areaNow = "allDat";//跑全部
            }
            pageNow = 0;
            pageMax = (int)(Math.Ceiling((double)sumAreaNow / 20));
            UpdateList();
        }

        /// <summary>
        /// Records attendance (state 0) for the household on row idx, based on the row's first
        /// button.
        /// </summary>
        private void SetStateYes(int idx)
        {
            // A row past the end of the page has no pageHhnNows entry; its button is switched back
            // off and nothing is recorded.
            if (!pageHhnNows.ContainsKey(idx))
            {
                bnsMeetlog3[FormMeetlog3_BNMeetlog321 + idx * 3].SetOptNot();
            }
            else
            {
                // When GetOnOffState of the row's first button is 1, the household gets state 0
                // both in the row entry and in hhnStates.
                if (bnsMeetlog3[FormMeetlog3_BNMeetlog321 + idx * 3].GetOnOffState() == 1)
                {
                    //此戶设为出席
                    pageHhnNows[idx][1] = 0;
                    hhnStates[pageHhnNows[idx][0]] = 0;
                }
                else
                {
                    // When the first and second buttons both read 0, the row would have no choice.
                    // The third button is switched on and the household falls back to state 2.
                    if (bnsMeetlog3[FormMeetlog3_BNMeetlog321 + idx * 3].GetOnOffState() == 0
                        && bnsMeetlog3[FormMeetlog3_BNMeetlog322 + idx * 3].GetOnOffState() == 0)
                    {
                        bnsMeetlog3[FormMeetlog3_BNMeetlog323 + idx * 3].SetOpted();
                        pageHhnNows[idx][1] = 2;
                        hhnStates[pageHhnNows[idx][0]] = 2;

                    }
                }
                // Totals are refreshed after a press on a listed row.
                UpdateSum();
            }
        }
        /// <summary>
        /// Records proxy (state 1) for the household on row idx, following the same pattern as
        /// SetStateYes but based on the row's second button.
        /// </summary>
        private void SetStateBy(int idx)
        {
            if (!pageHhnNows.ContainsKey(idx))
            {
                bnsMeetlog3[FormMeetlog3_BNMeetlog322 + idx * 3].SetOptNot();
            }
            else
            {
                // When the second button reads 1, the household gets state 1.
                if (bnsMeetlog3[FormMeetlog3_BNMeetlog322 + idx * 3].GetOnOffState() == 1)
                {
                    //此戶设为委托
                    pageHhnNows[idx][1] = 1;
                    hhnStates[pageHhnNows[idx][0]] = 1;
                }
                else
                {
                    // When the second button is turned off and the first is also off, the row
                    // falls back to absent (state 2), exactly as in SetStateYes.
                    if (bnsMeetlog3[FormMeetlog3_BNMeetlog321 + idx * 3].GetOnOffState() == 0
                        && bnsMeetlog3[FormMeetlog3_BNMeetlog322 + idx * 3].GetOnOffState() == 0)
                    {
                        bnsMeetlog3[FormMeetlog3_BNMeetlog323 + idx * 3].SetOpted();
                        pageHhnNows[idx][1] = 2;
                        hhnStates[pageHhnNows[idx][0]] = 2;

                    }
                }
                UpdateSum();
            }
        }
        /// <summary>
        /// Records absence (state 2) for the household on row idx, based on the row's third button.
        /// </summary>
        private void SetStateNo(int idx)
        {
            if (!pageHhnNows.ContainsKey(idx))
            {
                bnsMeetlog3[FormMeetlog3_BNMeetlog323 + idx * 3].SetOptNot();
            }
            else
            {
                // When the third button reads 1, the household gets state 2.
                if (bnsMeetlog3[FormMeetlog3_BNMeetlog323 + idx * 3].GetOnOffState() == 1)
                {
                    //此戶设为缺席
                    pageHhnNows[idx][1] = 2;
                    hhnStates[pageHhnNows[idx][0]] = 2;
                }
                else
                {
                    // When the third button reads 0 and the first two are also off, the third is
                    // switched back on with state 2, so absence cannot be cleared without choosing
                    // another state.
                    if (bnsMeetlog3[FormMeetlog3_BNMeetlog321 + idx * 3].GetOnOffState() == 0
                        && bnsMeetlog3[FormMeetlog3_BNMeetlog322 + idx * 3].GetOnOffState() == 0)
                    {
                        bnsMeetlog3[FormMeetlog3_BNMeetlog323 + idx * 3].SetOpted();
                        pageHhnNows[idx][1] = 2;
                        hhnStates[pageHhnNows[idx][0]] = 2;

                    }
                }
                UpdateSum();
            }
        }
        //開始計算
        private void RunMake()
        {
            // FormAlert.Show with false returns a DialogResult; answering No leaves everything
            // unchanged.
            if (FormAlert.Show("啟用後將計算住戶折扣，無法修改刪除名單，確認啟用?", false) == DialogResult.No)
            {
                return;
            }
            // The states are saved before the discount run. A negative result from SaveMeet shows
            // an alert and stops before any discount is computed.
            int pick = SqliteFunc.SaveMeet(hhnStates);
            if (pick < 0)
            {
                FormAlert.Show("暫時存檔失敗!!", true);
                return;
            }

            //1.計算出出席,委託,缺席
            int[] arp = new int[3];
            // Counts follow the same rule as UpdateSum: 0 is attendance, 1 is proxy, and every
            // other value is absent.
            foreach (var hh in hhnStates)
            {
                if (hh.Value == 0)
                {
                    arp[0]++;
                }
                else if (hh.Value == 1)
                {
                    arp[1]++;
                }
                else
                {
                    arp[2]++;
                }
            }
            //2.计算折扣
            int tur = SqliteFunc.RunMakeMeet(arp[0], arp[1], arp[2]);
            // A positive result from RunMakeMeet shows a completion alert and closes panel3;
            // otherwise panel3 stays open. The page is rebuilt in both cases.
            if (tur > 0)
            {
                FormAlert.Show("啟用完成", true);
                panel3.Location = new Point(10000, 0);
            }
            UpdateHtml();
        }
        //刪除會議
        private void RunDel()
        {
            // Answering No to the confirmation stops before anything is deleted.
            if (FormAlert.Show("確定要刪除全部資料設定?", false) == DialogResult.No)
            {
                return;
            }
            // Deletion goes through SqliteFunc.DelMeet.
            int pick = SqliteFunc.DelMeet();
            // A positive result closes panels 1 and 3; otherwise the panels stay where they are.
            if (pick > 0)
            {
                panel1.Location = new Point(10000, 0);
                panel3.Location = new Point(10000, 0);
            }
        }
        #endregion
        #region 網頁
        /// <summary>
        /// Static entry point that lets other code rebuild this form's page. It does nothing before
        /// a form has been constructed.
        /// </summary>
        public static void UpdateInfo()
        {
            if (Core == null) return;
            Core.UpdateHtml();
        }
        private void UpdateHtml()
        {
            // Returns without doing anything until WebView2 initialisation has produced
            // CoreWebView2. The handler for initialisation completion calls this method again once
            // it exists.
            if (wv1.CoreWebView2 == null) return;
            // Exposes a new HtmlCall object to page script under the name HtmlCall. The page's sp
            // function reaches it through window.chrome.webview.hostObjects. Registration is
            // repeated on every rebuild.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // The host name talmerio maps to HtmlPathRoot. The base href in HmtlMake points at it,
            // so relative img/ paths load from that folder.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            // Loads the HTML string built by HmtlMake, so the page always reflects the records as
            // they are at the moment of the call.
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake()
        {
            // Builds the whole page: HtmlFunc's opening markup, a style block, one nested table
            // per record from SqliteFunc.GetMeetListLog, and a script block.
            List<string[]> recs = SqliteFunc.GetMeetListLog();
            string html = HtmlFunc.GetHtml();
            // target='_blank' sets the default target for links and forms on the page.
            html += "<head><base href='http://talmerio' target='_blank'>";
            html += "<style>";
            html += HtmlFunc.GetBodySetCSS();
            html += ".hr{margin:0px;height:1px;color:#BCBCBC;}";
            html += ".barw{color:#7D898B;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #ACC0D8 2px;}";
            html += ".cb{border-color:#bcbcbc;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}";
            html += ".tno{color:#1A7690;font-size:20pt;font-weight: bold;text-align:center;}";
            html += ".ct{color:#1A7690;font-size:16pt;font-weight: bold;text-align:center;}";
            html += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += "</style>";

            html += "</head>";
            html += "<body style='background-color:#e8e8e8;margin: 0;' oncontextmenu =\"return false\">";
            html += "<table border=0 width=100%>";
            html += "<tr><td>";
            // One panel per record, in the order GetMeetListLog returns them; with no records the
            // outer cell is left empty.
            foreach (string[] re1 in recs)
            {
                html += HtmlMakePanelOne(re1);
            }
            html += "</td></tr>";
            html += "</table>";
            // sp(n) awaits HtmlCall.FormMeetlogShow(n). Each record's image passes its id as n in
            // onclick.
            html += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.FormMeetlogShow(n);";
            html += "}";
            // rf restores image _1 and runs on mouseout; cf switches to image _2 and runs on
            // mouseover. Both are invoked with call(this), so this refers to the image element.
            html += "function rf(){this.setAttribute('src', 'img/report_b5_1.png');}";
            html += "function cf(){this.setAttribute('src','img/report_b5_2.png');}";
            // HtmlFunc.GetScriptBind adds its shared script inside the same script element.
            html += HtmlFunc.GetScriptBind();
            html += "</script>";

            html += "</body></html>";
            return html;
        }

        private string HtmlMakePanelOne(string[] arps)
        {
            // Renders one record from positional fields: 0 is the id used in onclick, 1 must be
            // integer text because Convert.ToInt32 throws otherwise, 2 is the name, 3 the start, 4
            // the household count, 7 the fixed discount, 8 the months, 11 the cleaning flag and 13
            // the end.
            int state = Convert.ToInt32(arps[1]);
            string[] argss = new string[5];
            string arg = "<table border=0 width=100%><tr><td  class=tdw>";
            arg += "<table border=0 width=100%><tr>";
            // The start time is shown in the first cell through SqlFunc.TimeToRocYM.
            arg += "<td align=center width=100px><font class=tno >" + SqlFunc.TimeToRocYM(arps[3]) + "</font></td>";
            // The name is HTML-encoded before insertion, so markup characters in it show as text.
            arg += "<td align=center width=150px><font class=tno >" + System.Net.WebUtility.HtmlEncode(arps[2]) + "折扣</font></td>";
            arg += "<td width=450px><table border=1 width=100% class=cb align=left><tr><td class=ct width=150px>" + arps[4] + "戶</td>";
            string zkv = "";
            // A positive fixed amount produces 折 followed by the amount. Otherwise the months text
            // plus 個月 is shown, with 含清潔費 added when arps[11] is "1".
            int dro = SqlFunc.GetNumIntNoErr(arps[7]);
            if (dro > 0)
            {
                zkv = "折" + dro;
            }
            else
            {
                zkv = "折扣" + arps[8] + "個月";
                if (arps[11] == "1") zkv += "含清潔費";
            }
            arg += "<td class=ct width=150px>" + zkv + "</td>";
            // The period cell joins the start and end times, both formatted through TimeToRocYM,
            // with a hyphen.
            arg += "<td class=ct width=150px>" + SqlFunc.TimeToRocYM(arps[3]) + "-" + SqlFunc.TimeToRocYM(arps[13]) + "</td></tr></table></td>";
            // arps[0] is written straight into the sp call, so it is expected to be a numeric id
            // that the page script can pass back.
            arg += "<td width=150px align=right><img src=\"img/report_b5_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";
            arg += "</tr></table>";
            arg += "</td></tr></table>";
            return arg;
        }
        #endregion
        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // Runs when the initialisation started in the constructor ends. On failure the web
            // view stays blank; on success the first page is built.
            if (!e.IsSuccess) return;
            UpdateHtml();
        }
    }
}
