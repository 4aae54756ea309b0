using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Web.WebView2.Core;
using System.Globalization;
using System.Net;

namespace TalmeRio
{
    public partial class FormOutLay : Form
    {
 
        #region 視窗切換面板等
        /// <summary>
        /// The single live instance, assigned in the constructor, so each new FormOutLay replaces
        /// the one before. SUpdateHtml reaches the screen through it and does nothing while it is
        /// null, unless forceValue is passed.
        /// </summary>
        public static FormOutLay Core;
        /// <summary>
        /// Background images for panel1, picked by P1SetMode: index 0 for mode 1, index 1 for mode
        /// 2, index 2 for mode 3 and index 3 for mode 0.
        /// </summary>
        private Image[] imgBacks;
        /// <summary>
        /// The five side buttons. Their index is passed to BnMainAcc: 0 opens the settle panel, 1 a
        /// new entry, 2 the fast-create panel, 3 scrolls the page to the top and 4 scrolls it to
        /// the bottom.
        /// </summary>
        private ImgBn[] bns;
        private ImgBn[] bnsPrint;
        /// <summary>
        /// Three installment buttons. 0 closes the installment popup and 1 applies the installment,
        /// and both sit on panelRPay. 2 is placed on panel1 and opens the popup.
        /// </summary>
        private ImgBn[] bnsRPay;
        /// <summary>
        /// Installment amount box on panelRPay, read by RPayAcc. Its key filter only admits numeric
        /// input.
        /// </summary>
        private TextBoxPro txsRPay;
        /// <summary>
        /// Fast-create buttons on panelFast: 0 closes the panel and 1 runs the bulk creation for
        /// the month typed in txsFast.
        /// </summary>
        private ImgBn[] bnsFast;
        private TextBoxPro txsFast;
        /// <summary>
        /// The arp triple of the last clicked company button, as OptPage stores it: [0] company id,
        /// [1] name, [2] pay-type code.
        /// </summary>
        private string[] comSave;
        /// <summary>
        /// Id of the chosen company, or -1 for none. SaveAcc refuses modes 0 and 1 while it is
        /// negative, and modes 2 and 3 always save company "0".
        /// </summary>
        private int comIdxNow = -1;
        /// <summary>
        /// Pay-type code of the chosen company, or "-1" for none. Mode 1 saves it as arps[7].
        /// </summary>
        private string comPayTypeNow = "-1";
        /// <summary>
        /// Record id that a mode-1 save overwrites, or -1 to insert. ShowOne points it at data1[12]
        /// for installment records, so a save of any part goes to that record.
        /// </summary>
        private int idxMainNow = -1;
        /// <summary>
        /// Id of the record opened by ShowOne, or -1 for a new one. The print button, DelAcc and
        /// saves in modes 0, 2 and 3 all use it.
        /// </summary>
        private int IdxNow = -1;
        /// <summary>
        /// Settlement number that a new record is attached to, passed as the last argument of the
        /// save calls. AddOne sets it and BnMainAcc case 1 resets it to -1. P1SetMode leaves it
        /// alone, so it must be set after that call.
        /// </summary>
        private int idxPack = -1;
        /// <summary>
        /// Current entry mode: 1 passbook with note rows, 2 cash, 3 advance. P1SetMode turns a
        /// request for 0 into 1, so after any P1SetMode call this holds 1, 2 or 3.
        /// </summary>
        private int p1ModeNow = -1;
        /// <summary>
        /// Zero-based note page, 0 to 3. Each page shows six rows, so page p covers row numbers
        /// p*6+1 to p*6+6.
        /// </summary>
        private int notePageNow = 0;
        private int notePageSum = 1;
        /// <summary>
        /// Installment amount, 0 when the record is not split. RPayAcc and ShowOne set it,
        /// UnRPayAcc and P1SetMode(1) clear it, and SaveNote reads it to choose how txsAddB[4] is
        /// displayed.
        /// </summary>
        private int rpay = 0;
        /// <summary>
        /// Sum of all note amounts. Only SaveNote recomputes it, which is why BnRPayAcc case 2
        /// calls SaveNote before RPayAcc compares against it.
        /// </summary>
        private int sumMoney = 0;
        /// <summary>
        /// Loaded from data1[14] by ShowOne and reset to 0 by P1SetMode. Every save stores it as
        /// arps[11], and in mode 1 it also chooses the value of arps[10].
        /// </summary>
        private int isc = 0;
        /// <summary>
        /// True once ShowOne has loaded a record. It stops BnAccAdd from switching the mode, and in
        /// modes 0, 2 and 3 it makes SaveAcc update IdxNow instead of inserting.
        /// </summary>
        private bool isReadMode = false;
        /// <summary>
        /// False when the loaded record is flagged as locked (see ShowOne). It blocks the company
        /// picker, and in mode 1 it decides whether SaveAcc updates idxMainNow.
        /// </summary>
        private bool canEdit = false;
        /// <summary>
        /// Left-panel filter key as a string, "0" to "4". It is passed to GetOuylayList and
        /// GetOutlayPacks, and "0" or anything from 4 upward also adds the settled-pack section to
        /// the page.
        /// </summary>
        private string sqlArp = "0";
        private PanelLeft panelLeft;
        /// <summary>
        /// Rebuilt on each HmtlMake. It maps each 1-based item number in the unsettled list to that
        /// record's id. SavePack hands it over together with the "settle up to item" number that
        /// the user types.
        /// </summary>
        private Dictionary<int, int> settleInfos = new Dictionary<int, int>();
        /// <summary>
        /// On-screen positions the popups jump to when shown. Every hide moves a panel to (10000,
        /// 0) instead.
        /// </summary>
        private Point posP1 = new Point(267, 294);
        private Point posOpt = new Point(700, 300);
        private Point posRPay = new Point(500, 320);
        private Point posFast = new Point(1485, 475);
        /// <summary>
        /// Note rows of a mode-1 record, keyed by row number 1 to 24 (four pages of six). Each
        /// value is { content, amount as an integer string }, as SaveNote writes it.
        /// </summary>
        private Dictionary<int, string[]> notes = new Dictionary<int, string[]>();
        public FormOutLay()
        {
            InitializeComponent();
            // The call is not awaited. The WebView is usable only after
            // wv1_CoreWebView2InitializationCompleted fires, and UpdateHtml checks initOk for that
            // reason.
            wv1.EnsureCoreWebView2Async();
            Core = this;
            // Scaling comes from configuration: one factor for the WinForms layout and a separate
            // zoom for the web page.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            this.wv1.ZoomFactor = (double)ToolFunc.GetScalingFactorCfgWeb();
            // The Init* calls build bnsAdd, txsAdd, txsAddB, txsAddC, txsAddD and bnsOpt. They
            // must run before OptPage below and before any button can reach P1SetMode or ShowOne,
            // which index into those arrays.
            InitAdd();
            InitAddB();
            InitAddC();
            InitAddD();
            InitOpt();
            InitSettlePanel();
            // Four panel1 backgrounds loaded in one call; their order fixes the indexes that
            // P1SetMode uses.
            imgBacks = ResBoxLoader.LoadImgs(new string[] { "exp_back1", "exp_back2", "exp_back3", "exp_back7" }, "9b.zip");
            bns = new ImgBn[5];
            bns[0] = new ImgBn("exp_b2", new Size(120, 78), new Point(1485, 10));
            bns[1] = new ImgBn("exp_b1", new Size(120, 80), new Point(1485, 630));
            bns[2] = new ImgBn("exp_b3", new Size(120, 70), new Point(1485, 720));
            bns[3] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[4] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            // Each button group repeats the same steps: ResBox.Clear, ImgBnAdd for each button,
            // ImgBnRun with an archive name, then ImgBnInit. A button belongs only to the batch it
            // was added to between a Clear and the following ImgBnRun.
            ResBox.Clear();
            for (int i = 0; i < 5; i++)
            {
                // The loop index becomes the string that SetEvent passes back to BnMainAcc as t.
                bns[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("9m.zip");
            ResBox.ImgBnInit();
            bnsPrint = new ImgBn[1];
            bnsPrint[0] = new ImgBn("public_b5", new Size(130, 36), new Point(302, 361));
            ResBox.Clear();
            for (int i = 0; i < 1; i++)
            {
                bnsPrint[i].SetEvent(BnPrintAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsPrint[i]);
                this.panel1.Controls.Add(bnsPrint[i]);
            }
            ResBox.ImgBnRun("9p.zip");
            ResBox.ImgBnInit();
            // The installment amount box. Its last Init argument and NumKeyPress type restrict it
            // to numbers, matching SqlFunc.GetNumIntNoErr in RPayAcc.
            txsRPay = ToolUI.MakeTextBoxPro(new Size(150, 25), new Point(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 2, 10, 0, 0);
            txsRPay.Init(0, "", KeyPressType.NumKeyPress, true, false);
            this.panelRPay.Controls.Add(txsRPay.txtBox);
            bnsRPay = new ImgBn[3];
            bnsRPay[0] = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bnsRPay[1] = new ImgBn("public_b10", new Size(160, 50), new Point(62, 150));
            bnsRPay[2] = new ImgBn("exp_a5", new Size(130, 36), new Point(300, 300));
            bnsRPay[2].BackColor = Color.Transparent;
            ResBox.Clear();
            // Only the first two installment buttons go onto panelRPay. The third is added to the
            // same ResBox batch but placed on panel1, where it opens the popup.
            for (int i = 0; i < 2; i++)
            {
                bnsRPay[i].SetEvent(BnRPayAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsRPay[i]);
                this.panelRPay.Controls.Add(bnsRPay[i]);
            }
            bnsRPay[2].SetEvent(BnRPayAcc, "2");
            ResBox.ImgBnAdd(ref bnsRPay[2]);
            this.panel1.Controls.Add(bnsRPay[2]);
            ResBox.ImgBnRun("9rp.zip");
            ResBox.ImgBnInit();
            txsFast = ToolUI.MakeTextBoxPro(new Size(150, 25), new Point(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 2, 10, 0, 0);
            // Year-month entry for fast create. BnFastAcc checks the raw text first and then the
            // converted save value.
            txsFast.Init(1, "", KeyPressType.YearMonthKeyPress, true, true);
            this.panelFast.Controls.Add(txsFast.txtBox);
            bnsFast = new ImgBn[2];
            bnsFast[0] = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bnsFast[1] = new ImgBn("public_b15", new Size(160, 50), new Point(62, 150));
            ResBox.Clear();
            // Both fast-create buttons are made transparent before they are added, so the panel
            // background shows through.
            for (int i = 0; i < 2; i++)
            {
                bnsFast[i].BackColor = Color.Transparent;
                bnsFast[i].SetEvent(BnFastAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsFast[i]);
                this.panelFast.Controls.Add(bnsFast[i]);
            }
            ResBox.ImgBnRun("9k.zip");
            ResBox.ImgBnInit();
            // PanelRight is set up here and set up again on every ShowWindow.
            PanelRight.Init(this);

            // Fills the company buttons with page 0 without bringing panelOpt forward, because the
            // panel is not shown yet.
            OptPage(0, false);
            // The designer sizes of the four popups are replaced here, and each popup starts
            // off-screen at x = 10000 until a button moves it in.
            panel1.Size = new Size(1386, 452);
            panel1.Location = new Point(10000, 0);
            panelRPay.Size = new Size(262, 241);
            panelRPay.Location = new Point(10000, 0);
            panelOpt.Size = new Size(526, 346);
            panelOpt.Location = new Point(10000, 0);
            panelFast.Size = new Size(262, 241);
            panelFast.Location = new Point(10000, 0);
        }
        /// <summary>
        /// Rebuilds the left filter panel from scratch on each ShowWindow and disposes of the
        /// previous one first, so only one PanelLeft is attached at a time. The integer keys are
        /// the values BnLeftAcc receives.
        /// </summary>
        public void ReFreshLeft()
        {
            if (panelLeft != null) panelLeft.Dispose();
            Dictionary<int, string> outs = new Dictionary<int, string>();
            outs.Add(1, "本月未結");
            outs.Add(2, "廠商");
            outs.Add(3, "其他");
            outs.Add(0, "前一月");
            outs.Add(4, "前三月");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(outs, BnLeftAcc);
            this.Controls.Add(panelLeft);
        }
        private void BnLeftAcc(string t, string arp)
        {
            // Convert.ToInt32 followed by ToString gives sqlArp the plain number text that
            // HmtlMake compares with "0" and parses again.
            int n = Convert.ToInt32(t);
            sqlArp = n.ToString();
            UpdateHtml();
        }
        public void CloseAll()
        {
            // Hiding only moves the form off-screen. It is not closed, so Core and all panel
            // contents stay as they were.
            this.Location = new Point(10000, 0);

        }
        public void ShowWindow()
        {
            // Showing restores the on-screen position and rebuilds the left and right panels. The
            // web page itself is not regenerated here.
            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();
            ReFreshLeft();
            PanelRight.Init(this);
        }
        #endregion

        #region 邊鈕處理
        private void BnMainAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            // Side-button dispatch; the index comes from the loop in the constructor.
            switch (n)
            {
                case 0:
                    // Opens the settle panel with an empty item number, leaving the month text as
                    // it was.
                    SettleAcc();
                    break;
                case 1:
                    // A fresh entry is not tied to any settlement, so idxPack is cleared before
                    // P1SetMode opens panel1 (mode 0 becomes mode 1 there).
                    idxPack = -1;
                    P1SetMode(0);
                    break;
                case 2:
                    panelFast.Location = posFast;
                    break;
                case 3:
                    {
                        // The scroll scripts are sent without awaiting a result, so the click
                        // returns at once.
                        string script = "window.scrollTo(0, 0);";
                        wv1.CoreWebView2.ExecuteScriptAsync(script);
                    }
                    break;
                case 4:
                    {
                        string script = "window.scrollTo(0, document.body.scrollHeight);";
                        wv1.CoreWebView2.ExecuteScriptAsync(script);
                    }
                    break;

            }
        }
        private void BnPrintAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            switch (n)
            {
                case 0:
                    // The single-record viewer is created on first use and reused afterwards. It
                    // prints the record opened by ShowOne, or -1 when none is open.
                    if (FormViewOutlayOne.Core == null) FormViewOutlayOne.Core = new FormViewOutlayOne();
                    FormViewOutlayOne.Core.ShowWindow(IdxNow);
                    break;

            }
        }
        private void BnFastAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            switch (n)
            {
                case 0:
                    // Closing only moves the panel away; the typed month stays for next time.
                    panelFast.Location = new Point(10000, 0);
                    break;
                case 1:
                    {
                        //檢查年月
                        string sqlMonth = txsFast.Text;
                        // A quick shape check on the raw text: it must be longer than two
                        // characters and contain '/'. So "5" or "0105" is rejected before the
                        // confirmation dialog appears.
                        if (sqlMonth.Length <= 2 || !sqlMonth.Contains("/"))
                        {
                            FormAlert.Show("請輸入正確年月份!!", true);
                            break;
                        }
                        string msg = "確定要快速建立合約支出?";
                        DialogResult result = FormAlert.Show(msg, false);
                        if (result == DialogResult.No) return;
                        string sqlMsg = "";
                        //存檔
                        string sqlMonth1 = txsFast.GetSaveValue();
                        if (!SqlFunc.CheckDateTime(sqlMonth1))
                        {
                            FormAlert.Show("請輸入正確年月份!!", true);
                            break;
                        }
                        // A negative result means failure. Otherwise sqlMsg carries the report
                        // that is shown to the user.
                        int re = SqliteFunc.AutoMakeComOutLays(sqlMonth1, out sqlMsg);
                        if (re < 0)
                        {
                            FormAlert.Show("快速產生資料失敗!!", true);
                            break;
                        }
                        FormAlert.ShowMsg(sqlMsg, true);
                        UpdateHtml();
                        // The balance form is refreshed only if it has been created.
                        if (FormCBalance.Core != null) FormCBalance.Core.UpdateHtml();
                        panelFast.Location = new Point(10000, 0);
                    }
                    break;

            }
        }
        private void BnRPayAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            // 0 closes the popup. 1 asks for confirmation, since an installment can't be edited
            // afterwards, then applies it. 2 calls SaveNote so sumMoney includes the current page,
            // then shows the popup. 3 saves the notes and removes the installment.
            switch (n)
            {
                case 0:
                    panelRPay.Location = new Point(10000, 0);
                    break;
                case 1:
                    if (FormAlert.Show("分期之後將無法修改，確定分期?", false) == DialogResult.No) break;
                    RPayAcc();
                    break;
                case 2:
                    SaveNote();
                    this.panelRPay.Location = posRPay;
                    this.panelRPay.BringToFront();
                    break;
                case 3:
                    SaveNote();
                    UnRPayAcc();
                    break;
            }
        }
        private void RPayAcc()
        {
            // Three rules in order: the installment must be positive, the note total must be
            // positive, and the installment must be below the total. With a total of 12000, an
            // entry of 3000 passes and 12000 is rejected. An empty box is caught by the first
            // rule.
            int rMoney = SqlFunc.GetNumIntNoErr(txsRPay.GetValue());
            if (rMoney <= 0)
            {
                FormAlert.Show("請先輸入 單筆分期金額!!", true);
                return;
            }
            if (sumMoney <= 0)
            {
                FormAlert.Show("總金額不得分期!!", true);
                return;
            }
            if (rMoney >= sumMoney)
            {
                FormAlert.Show("不可大於總金額!!", true);
                return;
            }
            // The amount field shows "installment/total", both formatted by GetNumTag and set
            // read-only. SaveNote keeps this format while rpay > 0.
            string sqlSpan = SqlFunc.GetNumTag(rMoney, false) + "/" + SqlFunc.GetNumTag(sumMoney, false);
            txsAddB[4].SetValueAndReadOnly(sqlSpan);
            rpay = rMoney;
            // The opener button is hidden so the split can't be applied a second time. UnRPayAcc
            // shows it again.
            bnsRPay[2].Visible = false;
            this.panelRPay.Location = new Point(10000, 0);
        }
        private void UnRPayAcc()
        {
            bnsRPay[2].Visible = true;
            // Puts the amount field back to the plain total and sets rpay to 0, so the next
            // SaveAcc stores arps[5] as "0".
            txsAddB[4].SetValueAndReadOnly(SqlFunc.GetNumTag(sumMoney, false));
            rpay = 0;
        }
        #endregion
        /// <summary>
        /// Loads outlay record n into panel1. P1SetMode lays out the record's mode, then every
        /// field is filled either read-only or editable depending on canEdit, the action buttons
        /// are set to match, and the panel is shown.
        /// </summary>
        public void ShowOne(int n)
        {
            string[] data1 = SqliteFunc.GetOutlayOne(n);
            // data1 indexes used below: [1] mode, [2] company id, [3] item, [4] date, [5] amount,
            // [6] installment, [7] total, [8] pay type, [9] code, [10] remark, [12] main record
            // id, [13] toggle state, [14] isc. data2 supplies [0] company id, [2] company name and
            // [9] pay type.
            string[] data2 = SqliteFunc.GetComInfo(Convert.ToInt32(data1[2]));
            int mode = Convert.ToInt32(data1[1]);
            comIdxNow = Convert.ToInt32(data1[2]);
            // P1SetMode resets IdxNow, idxMainNow, isReadMode and canEdit, so it has to come
            // before those are set here. IdxNow is assigned only at the very end for the same
            // reason.
            P1SetMode(mode);
            idxMainNow = n;
            isReadMode = true;
            // All four mode buttons are hidden; the branch for the record's mode shows only its
            // own button again.
            bnsAdd[1].Visible = false;
            bnsAdd[2].Visible = false;
            bnsAdd[3].Visible = false;
            bnsAdd[4].Visible = false;
            canEdit = true;
            // data1[11] and data1[15] are the two flags that the bnsAdd[12] hold messages further
            // down refer to. Either one locks the record. For modes other than 0, the toggle state
            // data1[13] locks it as well.
            if (data1[11] == "1") canEdit = false;
            if (data1[15] == "1") canEdit = false;
            isc = SqlFunc.GetNumIntNoErr(data1[14]);
            if (mode != 0)
            {
                if (data1[13] == "1") canEdit = false;
            }
            if (!canEdit)
            {
                if (mode == 0)
                {
                    bnsAdd[1].Visible = true;
                    bnsAdd[1].SetOpted();
                    txsAdd[1].SetValueAndReadOnly(data1[3]);
                    txsAdd[2].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(data1[4]));
                    txsAdd[3].SetValueAndReadOnly(data1[5]);
                    txsAddD[2].SetValueAndReadOnly(data1[10]);
                    bnsAdd[11].Visible = true;
                }
                else if (mode == 1)
                {
                    bnsAdd[2].Visible = true;
                    bnsAdd[2].SetOpted();
                    txsAddB[0].SetValueAndReadOnly(data1[3]);
                    // Pay-type codes map to labels: "0" cash, "1" payment slip, "2" remittance,
                    // "3" automatic deduction. Any other code leaves the field as P1SetMode
                    // emptied it.
                    switch (data1[8])
                    {
                        case "0":
                            txsAddB[1].SetValueAndReadOnly("現金");
                            break;
                        case "1":
                            txsAddB[1].SetValueAndReadOnly("繳款單");
                            break;
                        case "2":
                            txsAddB[1].SetValueAndReadOnly("匯款");
                            break;
                        case "3":
                            txsAddB[1].SetValueAndReadOnly("自動扣款");
                            break;
                    }
                    txsAddB[2].SetValueAndReadOnly(data1[9]);
                    txsAddB[3].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(data1[4]));
                    // Id whose notes are shown. For an installment record (data1[6] > 0) the
                    // amount shows data1[5]/data1[7] and the notes come from data1[12], or from n
                    // itself when that is 0.
                    int sohrt = n;
                    if (SqlFunc.GetNumIntNoErr(data1[6]) > 0)
                    {
                        string spanSql = SqlFunc.GetNumTag(data1[5], false) + "/" + SqlFunc.GetNumTag(data1[7], false);
                        txsAddB[4].SetValueAndReadOnly(spanSql);
                        sohrt = Convert.ToInt32(data1[12]);
                        if (sohrt == 0) sohrt = n;
                    }
                    else
                    {
                        txsAddB[4].SetValueAndReadOnly(data1[5]);
                    }
                    // The notes dictionary is replaced, the six visible rows are cleared, and
                    // NoteUp draws page 0, since P1SetMode reset notePageNow and NoteUp stops at
                    // 0.
                    notes.Clear();
                    notes = SqliteFunc.GetOuylayOneNote(sohrt);
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[5 + i * 3].Text = "";
                        this.txsAdd[6 + i * 3].Text = "";
                    }
                    NoteUp();
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[5 + i * 3].ReadOnly = true;
                        this.txsAdd[6 + i * 3].ReadOnly = true;
                    }
                    bnsAdd[11].Visible = true;
                }
                else if (mode == 2)
                {
                    bnsAdd[3].Visible = true;
                    bnsAdd[3].SetOpted();
                    txsAddC[0].SetValueAndReadOnly(data1[3]);
                    txsAddC[1].SetValueAndReadOnly("現金");
                    txsAddC[2].SetValueAndReadOnly(data1[9]);
                    txsAddC[3].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(data1[4]));
                    txsAddC[4].SetValueAndReadOnly(data1[5]);
                    txsAddD[2].SetValueAndReadOnly(data1[10]);
                    bnsAdd[11].Visible = false;
                }
                else if (mode == 3)
                {
                    bnsAdd[4].Visible = true;
                    bnsAdd[4].SetOpted();
                    txsAddD[0].SetValueAndReadOnly(data1[3]);
                    txsAddD[1].SetValueAndReadOnly(data1[5]);
                    txsAddD[2].SetValueAndReadOnly(data1[10]);
                    bnsAdd[11].Visible = false;
                }
                // Read-only view: the company name is shown, both save buttons and the installment
                // opener are hidden, and delete is offered only when both lock flags are "0". That
                // happens when the lock comes only from data1[13].
                bnsAdd[5].SetLabelText(data2[2]);
                bnsAdd[8].Visible = false;
                bnsAdd[9].Visible = false;
                bnsAdd[10].Visible = false;
                if (data1[11] == "0" && data1[15] == "0") bnsAdd[10].Visible = true;
                this.bnsRPay[2].Visible = false;
            }
            else
            {
                if (mode == 0)
                {
                    bnsAdd[1].Visible = true;
                    bnsAdd[1].SetOpted();
                    txsAdd[1].SetValueAndNotReadOnly(data1[3]);
                    txsAdd[2].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(data1[4]));
                    txsAdd[3].SetValueAndNotReadOnly(data1[5]);
                    txsAddD[2].SetValueAndNotReadOnly(data1[10]);
                    bnsAdd[11].Visible = true;
                }
                else if (mode == 1)
                {
                    bnsAdd[2].Visible = true;
                    bnsAdd[2].SetOpted();
                    txsAddB[0].SetValueAndNotReadOnly(data1[3]);
                    switch (data1[8])
                    {
                        case "0":
                            txsAddB[1].SetValueAndNotReadOnly("現金");
                            break;
                        case "1":
                            txsAddB[1].SetValueAndNotReadOnly("繳款單");
                            break;
                        case "2":
                            txsAddB[1].SetValueAndNotReadOnly("匯款");
                            break;
                        case "3":
                            txsAddB[1].SetValueAndNotReadOnly("自動扣款");
                            break;
                    }
                    txsAddB[2].SetValueAndNotReadOnly(data1[9]);
                    txsAddB[3].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(data1[4]));
                    int safsn = n;
                    // rpay is loaded so that a later SaveNote redraws the amount as
                    // "installment/total" and SaveAcc stores the same installment again.
                    rpay = SqlFunc.GetNumIntNoErr(data1[6]);
                    if (rpay > 0)
                    {
                        string spanSql = SqlFunc.GetNumTag(data1[5], false) + "/" + SqlFunc.GetNumTag(data1[7], false);
                        txsAddB[4].SetValueAndReadOnly(spanSql);
                        // For an installment record, the save target is data1[12] (or n when that
                        // is 0), so editing any part rewrites that main record together with its
                        // notes.
                        safsn = Convert.ToInt32(data1[12]);
                        idxMainNow = safsn;
                        if (safsn == 0)
                        {
                            safsn = n;
                            idxMainNow = safsn;
                        }
                    }
                    else
                    {
                        txsAddB[4].SetValueAndReadOnly(data1[5]);
                    }
                    notes.Clear();
                    notes = SqliteFunc.GetOuylayOneNote(safsn);
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[5 + i * 3].Text = "";
                        this.txsAdd[6 + i * 3].Text = "";
                    }
                    NoteUp();
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[5 + i * 3].ReadOnly = false;
                        this.txsAdd[6 + i * 3].ReadOnly = false;
                    }
                    bnsAdd[11].Visible = true;
                }
                else if (mode == 2)
                {
                    bnsAdd[3].Visible = true;
                    bnsAdd[3].SetOpted();
                    txsAddC[0].SetValueAndNotReadOnly(data1[3]);
                    txsAddC[1].SetValueAndNotReadOnly("現金");
                    txsAddC[2].SetValueAndNotReadOnly(data1[9]);
                    txsAddC[3].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(data1[4]));
                    txsAddC[4].SetValueAndNotReadOnly(data1[5]);
                    txsAddD[2].SetValueAndNotReadOnly(data1[10]);
                    bnsAdd[11].Visible = false;
                }
                else if (mode == 3)
                {
                    bnsAdd[4].Visible = true;
                    bnsAdd[4].SetOpted();
                    txsAddD[0].SetValueAndNotReadOnly(data1[3]);
                    txsAddD[1].SetValueAndNotReadOnly(data1[5]);
                    txsAddD[2].SetValueAndNotReadOnly(data1[10]);
                    bnsAdd[11].Visible = false;
                }
                // The company id and pay type come from the company record, so saving without
                // opening the picker again keeps them.
                comIdxNow = SqlFunc.GetNumIntNoErr(data2[0]);
                comPayTypeNow = data2[9];
                bnsAdd[5].SetLabelText(data2[2]);
                // Save-and-new is hidden in edit mode. Save-and-close is offered only when the
                // record is not split, and the installment opener only for a non-split mode-1
                // record.
                bnsAdd[8].Visible = false;
                bnsAdd[9].Visible = false;
                bnsAdd[10].Visible = true;
                this.bnsRPay[2].Visible = false;
                if (SqlFunc.GetNumIntNoErr(data1[6]) > 0)
                {
                    bnsRPay[2].Visible = false;
                }
                else
                {
                    bnsAdd[9].Visible = true;
                    if (mode == 1)
                    {
                        bnsRPay[2].Visible = true;
                    }
                }
            }
            // The bnsAdd[12] toggle is held with a message while either lock flag is set;
            // otherwise it is released. Its on/off state then mirrors data1[13].
            if (data1[15] == "1")
            {
                bnsAdd[12].SetHoldBaseModeMsg("請先取消存摺扣款結算才能勾選");
            }
            else if (data1[11] == "1")
            {
                bnsAdd[12].SetHoldBaseModeMsg("請先取消支出結算才能勾選");
            }
            else
            {
                bnsAdd[12].SetHoldBaseMode(false);
            }
            if (data1[13]=="1")
            {
                bnsAdd[12].SetOpted();
            }
            else
            {
                bnsAdd[12].SetOptNot();
            }
            // Set last, because P1SetMode cleared it above. The print button and DelAcc read it
            // afterwards.
            IdxNow = n;
            panel1.Location = posP1;
            panel1.BringToFront();
        }

        /// <summary>
        /// 空廠商
        /// </summary>
        private void OptCompanyEmpty()
        {
            // Clears the company choice: id -1, pay type "-1", empty label and an empty read-only
            // pay-type field. SaveAcc then blocks modes 0 and 1 until a company is picked.
            comIdxNow = -1;
            comPayTypeNow = "-1";
            bnsAdd[5].SetLabelText("");
            txsAddB[1].SetValueAndReadOnly("");
        }

        /// <summary>
        /// 關係廠商選擇
        /// </summary>
        /// <param name="n"></param>
        private void OptCompany(int n)
        {
            // A button on a page slot with no company has an empty or null name. Clicking it
            // clears the selection instead of picking an empty company, and the picker closes
            // either way.
            comSave = this.bnsOpt[n].GetArp();
            if (comSave[1] == "" || comSave[1] == null)
            {
                OptCompanyEmpty();
                this.panelOpt.Location = new Point(10000, 0);
                return;
            }
            // GetNumIntNoErr converts the id text, and comIdxNow holds the result until the next
            // pick or reset.
            comIdxNow = SqlFunc.GetNumIntNoErr( comSave[0]);
            bnsAdd[5].SetLabelText(comSave[1]);
            comPayTypeNow = comSave[2];
            // Same code-to-label mapping as in ShowOne. An unknown code leaves the previous
            // pay-type text in place.
            switch (comPayTypeNow)
            {
                case "0":
                    txsAddB[1].SetValueAndReadOnly("現金");
                    break;
                case "1":
                    txsAddB[1].SetValueAndReadOnly("繳款單");
                    break;
                case "2":
                    txsAddB[1].SetValueAndReadOnly("匯款");
                    break;
                case "3":
                    txsAddB[1].SetValueAndReadOnly("自動扣款");
                    break;
            }
            this.panelOpt.Location = new Point(10000, 0);
        }

        /// <summary>
        /// 廠商分頁
        /// </summary>
        /// <param name="n"></param>
        /// <param name="isShow"></param>
        private void OptPage(int n, bool isShow = true)
        {
            // Fetches company page n and copies the first three columns of each of its 15 rows
            // into the slot buttons as label and arp. Pages 0 to 2 are reachable through buttons
            // 15 to 17.
            string[,] data = SqliteFunc.GetComOutLayPerPage(n);
            for (int i = 0; i < 15; i++)
            {
                string[] comdata = new string[3];
                comdata[0] = data[i, 0];
                comdata[1] = data[i, 1];
                comdata[2] = data[i, 2];
                bnsOpt[i].SetLabelText(comdata[1]);
                bnsOpt[i].SetArp(comdata);
            }
            // At startup isShow is false, so the buttons are filled without the panel appearing.
            if (isShow)
            {
                this.panelOpt.Location = posOpt;
                this.panelOpt.BringToFront();
            }
        }

        /// <summary>
        /// 彈出視窗
        /// </summary>
        /// <param name="t"></param>
        private void P1SetMode(int t)
        {
            // Resets the edit state for a new record and lays out panel1 for mode t. Mode 0 is
            // served as mode 1. It shows that mode's fields empty and editable and its button
            // selected, shows save and hides delete, sets the bnsAdd[12] toggle to released and
            // off, and then brings panel1 on screen.
            if (t == 0) t = 1;
            IdxNow = -1;
            idxMainNow = -1;
            isReadMode = false;
            canEdit = true;
            p1ModeNow = t;
            isc = 0;
            bnsAdd[2].Visible = true;
            bnsAdd[3].Visible = true;
            bnsAdd[4].Visible = false;
            // Mode 1 uses the note grid: notes and paging are reset, all six rows are cleared and
            // made editable, the paging controls are shown, and NoteUp draws row numbers 1 to 6.
            // The remark box txsAddD[2] is hidden in this mode.
            if (t == 1)
            {
                notes.Clear();
                notePageNow = 0;
                notePageSum = 1;
                for (int i = 0; i < 6; i++)
                {
                    this.txsAdd[5 + i * 3].ReadOnly = false;
                    this.txsAdd[6 + i * 3].ReadOnly = false;
                    this.txsAdd[5 + i * 3].SetValueAndNotReadOnly("");
                    this.txsAdd[6 + i * 3].SetValueAndNotReadOnly("");
                    this.txsAdd[4 + i * 3].Visible = true;
                    this.txsAdd[5 + i * 3].Visible = true;
                    this.txsAdd[6 + i * 3].Visible = true;
                }
                bnsAdd[6].Visible = true;
                bnsAdd[7].Visible = true;
                txsAdd[22].Visible = true;
                txsAdd[23].Visible = true;
                txsAdd[24].Visible = true;
                this.NoteUp();
                bnsRPay[2].Visible = true;
                txsAddD[2].Visible = false;
                txsAddD[2].SetValueAndNotReadOnly("");
            }
            else
            {
                // Other modes hide the note grid, the paging controls and the installment opener,
                // and show the remark box with empty text.
                for (int i = 0; i < 6; i++)
                {
                    this.txsAdd[4 + i * 3].Visible = false;
                    this.txsAdd[5 + i * 3].Visible = false;
                    this.txsAdd[6 + i * 3].Visible = false;
                }
                bnsAdd[6].Visible = false;
                bnsAdd[7].Visible = false;
                txsAdd[22].Visible = false;
                txsAdd[23].Visible = false;
                txsAdd[24].Visible = false;
                bnsRPay[2].Visible = false;
                txsAddD[2].Visible = true;
                txsAddD[2].SetValueAndNotReadOnly("");
            }
            // Only mode 1 shows the company picker, and it starts with no company chosen. Modes 2
            // and 3 hide the picker.
            if (t > 1)
            {
                //不要
                bnsAdd[5].Visible = false;
            }
            else
            {
                this.OptCompanyEmpty();
                bnsAdd[5].Visible = true;
            }
            // The following blocks hide the fields of every mode except the current one. The
            // branch further down then fills and shows the current mode's own fields.
            if (t != 0)
            {
                txsAdd[1].Visible = false;
                txsAdd[2].Visible = false;
                txsAdd[3].Visible = false;
            }
            if (t != 1)
            {
                txsAddB[0].Visible = false;
                txsAddB[1].Visible = false;
                txsAddB[2].Visible = false;
                txsAddB[3].Visible = false;
                txsAddB[4].Visible = false;
            }
            if (t != 2)
            {
                txsAddC[0].Visible = false;
                txsAddC[1].Visible = false;
                txsAddC[2].Visible = false;
                txsAddC[3].Visible = false;
                txsAddC[4].Visible = false;
            }
            if (t != 3)
            {
                txsAddD[0].Visible = false;
                txsAddD[1].Visible = false;
            }
            if (t == 0)
            {
                this.panel1.BackgroundImage = imgBacks[3];
                bnsAdd[1].SetOpted();
                txsAdd[1].SetValueAndNotReadOnly("");
                txsAdd[2].SetValueAndNotReadOnly("");
                txsAdd[3].SetValueAndNotReadOnly("");
                txsAdd[1].Visible = true;
                txsAdd[2].Visible = true;
                txsAdd[3].Visible = true;
            }
            else if (t == 1)
            {
                // Mode 1 starts with amount "0" and read-only, because the amount is always
                // derived from the notes by SaveNote. rpay is cleared so no old installment
                // carries over.
                this.panel1.BackgroundImage = imgBacks[0];
                bnsAdd[2].SetOpted();
                txsAddB[0].SetValueAndNotReadOnly("");
                txsAddB[2].SetValueAndNotReadOnly("");
                txsAddB[3].SetValueAndNotReadOnly("");
                txsAddB[4].SetValueAndReadOnly("0");
                txsAddB[0].Visible = true;
                txsAddB[1].Visible = true;
                txsAddB[2].Visible = true;
                txsAddB[3].Visible = true;
                txsAddB[4].Visible = true;
                rpay = 0;
            }
            else if (t == 2)
            {
                // Mode 2 fixes the pay type to cash, read-only, and leaves the item, code, date
                // and amount empty for input.
                this.panel1.BackgroundImage = imgBacks[1];
                bnsAdd[3].SetOpted();
                txsAddC[0].SetValueAndNotReadOnly("");
                txsAddC[1].SetValueAndReadOnly("現金");
                txsAddC[2].SetValueAndNotReadOnly("");
                txsAddC[3].SetValueAndNotReadOnly("");
                txsAddC[4].SetValueAndNotReadOnly("");
                txsAddC[0].Visible = true;
                txsAddC[1].Visible = true;
                txsAddC[2].Visible = true;
                txsAddC[3].Visible = true;
                txsAddC[4].Visible = true;
            }
            else if (t == 3)
            {
                // Mode 3 has only an item and an amount; SaveAcc uses today's date for it.
                this.panel1.BackgroundImage = imgBacks[2];
                bnsAdd[4].SetOpted();
                txsAddD[0].SetValueAndNotReadOnly("");
                txsAddD[1].SetValueAndNotReadOnly("");
                txsAddD[2].SetValueAndNotReadOnly("");
                txsAddD[0].Visible = true;
                txsAddD[1].Visible = true;
            }
            // New records get both save buttons and no delete. The company-detail button
            // (bnsAdd[11]) is shown only for mode 1.
            bnsAdd[8].Visible = true;
            bnsAdd[9].Visible = true;
            bnsAdd[10].Visible = false;
            if (t > 1)
            {
                bnsAdd[11].Visible = false;
            }
            else
            {
                bnsAdd[11].Visible = true;
            }
            bnsAdd[12].SetHoldBaseMode(false);
            bnsAdd[12].SetOptNot();
            panel1.Location = posP1;
            panel1.BringToFront();
        }
        private void NoteUp()
        {
            // Moves one page back, stopping at 0, and redraws the row numbers and texts from
            // notes. For example, page 2 goes to page 1 and shows rows 7 to 12. The item count and
            // total cover all pages but do not change sumMoney.
            notePageNow--;
            if (notePageNow < 0) notePageNow = 0;
            int idx = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                txsAdd[4 + i * 3].Text = idx.ToString();
                if (notes.ContainsKey(idx))
                {
                    txsAdd[5 + i * 3].Text = notes[idx][0];
                    txsAdd[6 + i * 3].Text = notes[idx][1];
                }
                else
                {
                    txsAdd[5 + i * 3].Text = "";
                    txsAdd[6 + i * 3].Text = "";
                }
                idx++;
            }
            int sums = 0;
            foreach (KeyValuePair<int, string[]> kp in notes)
            {
                sums += SqlFunc.GetNumIntNoErr(kp.Value[1]);
            }
            txsAdd[23].Text = "總項次:" + notes.Count.ToString();
            // Page label out of a fixed four pages, e.g. "2/4" on page 1.
            txsAdd[22].Text = (notePageNow + 1).ToString() + "/4";
            txsAdd[24].Text = "金額合計:" + SqlFunc.GetNumTag(sums, false);
        }
        private void NoteNext()
        {
            // The visible page is stored into notes before anything else, so typing is kept even
            // when page 3 (the last) refuses to advance.
            this.SaveNote();
            if (notePageNow >= 3) return;
            int idx = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                txsAdd[5 + i * 3].Text = "";
                txsAdd[6 + i * 3].Text = "";
            }
            // Advancing from page 0 shows rows 7 to 12, each filled from notes or left empty when
            // that row number has no entry.
            notePageNow++;
            if (notePageSum < notePageNow + 1) notePageSum++;
            idx = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                txsAdd[4 + i * 3].Text = idx.ToString();
                if (notes.ContainsKey(idx))
                {
                    txsAdd[5 + i * 3].Text = notes[idx][0];
                    txsAdd[6 + i * 3].Text = notes[idx][1];
                }
                else
                {
                    txsAdd[5 + i * 3].Text = "";
                    txsAdd[6 + i * 3].Text = "";
                }
                idx++;
            }
            int sums = 0;
            foreach (KeyValuePair<int, string[]> kp in notes)
            {
                sums += SqlFunc.GetNumIntNoErr(kp.Value[1]);
            }
            txsAdd[23].Text = "總項次:" + notes.Count.ToString();
            txsAdd[22].Text = (notePageNow + 1).ToString() +"/4";
            txsAdd[24].Text = "金額合計:" + SqlFunc.GetNumTag(sums,false);
        }
        private void SaveNote()
        {
            // Copies the six visible rows into notes under their row numbers (page p gives p*6+1
            // onward). A row with empty content removes its key, even if an amount was typed.
            // Amounts are kept as integer text from GetNumIntNoErr.
            int idx = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                if (txsAdd[5 + i * 3].Text.Length > 0)
                {
                    string[] data = new string[2];
                    data[0] = txsAdd[5 + i * 3].Text;
                    data[1] = SqlFunc.GetNumIntNoErr(txsAdd[6 + i * 3].Text).ToString();
                    notes[idx] = data;
                }
                else
                {
                    notes.Remove(idx);
                }
                idx++;
            }
            // sumMoney is the total over all pages. For rows 1 (100) and 2 (250) it is 350, and
            // the amount field shows that total, or "installment/350" while rpay > 0.
            sumMoney = 0;
            foreach (KeyValuePair<int, string[]> kp in notes)
            {
                sumMoney += SqlFunc.GetNumIntNoErr(kp.Value[1]);
            }
            txsAdd[23].Text = "總項次:" + notes.Count.ToString();
            txsAdd[24].Text = "金額合計:" + SqlFunc.GetNumTag(sumMoney, false);
            if (rpay > 0)
            {
                txsAddB[4].Text = SqlFunc.GetNumTag(rpay, false) + "/" + SqlFunc.GetNumTag(sumMoney, false);
            }
            else
            {
                txsAddB[4].Text = SqlFunc.GetNumTag(sumMoney, false);
            }
        }
        #region 存檔
        /// <summary>
        /// 存檔
        /// </summary>
        /// <returns></returns>
        private int SaveAcc()
        {
            // Builds a 13-field array for the current mode, checks it, saves it and refreshes.
            // Returns 1, or -1 after an alert. Layout: [0] mode, [1] company id, [2] item, [3]
            // date, [4] and [6] amount, [5] installment, [7] pay type, [8] code, [9] remark, [10]
            // mode-specific constant, [11] isc, [12] toggle state.
            int re = -1;
            string[] arps = new string[13];
            // The bnsAdd[12] toggle state is recorded the same way for every mode.
            arps[12] = bnsAdd[12].GetOnOffState().ToString();
            if (p1ModeNow == 0)
            {
                //一般
                arps[0] = p1ModeNow.ToString();
                arps[1] = comIdxNow.ToString();
                arps[2] = txsAdd[1].GetSaveValue();
                arps[3] = txsAdd[2].GetSaveValue();
                arps[4] = txsAdd[3].GetSaveValue();
                arps[5] = "0";
                arps[6] = txsAdd[3].GetSaveValue();
                arps[7] = "";
                arps[8] = "";
                arps[9] = txsAddD[2].GetSaveValue();
                arps[10] = "100";
                arps[11] = isc.ToString();
                //檢查
                if (comIdxNow < 0)
                {
                    FormAlert.Show("請先選擇廠商!!", true);
                    return -1;
                }
                // The checks run in order and stop at the first failure. An empty date and the
                // date "1911-01-01" are both rejected as missing before the format check.
                if (arps[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                if (arps[3].Length == 0 || arps[3] == "1911-01-01")
                {
                    FormAlert.Show("請先輸入 扣款日期!!", true);
                    return -1;
                }
                bool isCheck = SqlFunc.CheckDateTime(arps[3]);
                if (!isCheck)
                {
                    FormAlert.Show("請先輸入正確日期!!", true);
                    return -1;
                }
                int idOne = -1;
                // With a record loaded this updates IdxNow; otherwise -1 inserts a new record
                // under idxPack.
                if (isReadMode) idOne = IdxNow;
                re = SqliteFunc.SaveOutLay1(arps, idOne, idxPack, 1);
            }
            else if (p1ModeNow == 1)
            {
                //存摺
                SaveNote();
                int sums = 0;
                foreach (KeyValuePair<int, string[]> kp in notes)
                {
                    sums += SqlFunc.GetNumIntNoErr(kp.Value[1]);
                }
                arps[0] = p1ModeNow.ToString();
                arps[1] = comIdxNow.ToString();
                arps[2] = txsAddB[0].GetSaveValue();
                arps[3] = txsAddB[3].GetSaveValue().Trim();
                arps[4] = sums.ToString();
                arps[5] = rpay.ToString();
                arps[6] = sums.ToString();
                arps[7] = comPayTypeNow;
                arps[8] = txsAddB[2].GetSaveValue().Trim();
                arps[9] = txsAddD[2].GetSaveValue();
                if(isc==1)
                {
                    arps[10] = "1";//target
                }
                else
                {
                     arps[10] = "10";//target
                }
                arps[11] = isc.ToString();
                // Checks in order: at least one note, each note with non-blank content and a
                // non-zero amount (the failing row number is shown), a company, an item, a
                // non-negative total, and a non-empty valid date.
                if (notes.Count == 0)
                {
                    FormAlert.Show("請先輸入 內容!!", true);
                    return -1;
                }
                foreach (KeyValuePair<int, string[]> kp in notes)
                {
                    if (kp.Value[0].Trim().Length == 0)
                    {
                        FormAlert.Show("項次[ " + kp.Key.ToString()+" ]內容空白!!",true);
                        return -1;
                    }
                    if (SqlFunc.GetNumIntNoErr(kp.Value[1]) == 0)
                    {
                        FormAlert.Show("項次[ " + kp.Key.ToString() + " ]金額不可為零!!", true);
                        return -1;
                    }
                }
                if (comIdxNow < 0)
                {
                    FormAlert.Show("請先選擇廠商!!", true);
                    return -1;
                }
                if (arps[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                if (sums < 0)
                {
                    FormAlert.Show("總金額不可以是負的!!", true);
                    return -1;
                }
                if (arps[3].Length == 0 || arps[3] == "1911-01-01")
                {
                    FormAlert.Show("請先輸入 日期!!", true);
                    return -1;
                }
                bool isCheck = SqlFunc.CheckDateTime(arps[3]);
                if (!isCheck)
                {
                    MessageBox.Show("請先輸入正確日期!!");
                    return -1;
                }
                int idOne = -1;
                // Mode 1 decides on canEdit and idxMainNow instead of isReadMode. For a new record
                // idxMainNow is -1, so this still inserts.
                if (canEdit) idOne = idxMainNow;
                re = SqliteFunc.SaveOutLay2(arps, notes, idOne, idxPack);
            }
            else if (p1ModeNow == 2)
            {
                //現金
                arps[0] = p1ModeNow.ToString();
                // Cash records carry no company and always save pay type "0".
                arps[1] = "0";
                arps[2] = txsAddC[0].GetSaveValue();
                arps[3] = txsAddC[3].GetSaveValue().Trim();
                arps[4] = txsAddC[4].GetSaveValue();
                arps[5] = "0";
                arps[6] = txsAddC[4].GetSaveValue();
                arps[7] = "0";
                arps[8] = txsAddC[2].GetSaveValue();
                arps[9] = txsAddD[2].GetSaveValue();
                arps[10] = "100";
                arps[11] = isc.ToString();
                if (arps[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                if (arps[3].Length == 0)
                {
                    FormAlert.Show("請先輸入 日期!!", true);
                    return -1;
                }
                // The amount must be non-zero. Negative amounts are not rejected by this check.
                if(SqlFunc.GetNumIntNoErr( arps[6])==0)
                {
                    FormAlert.Show("金額不可為零!!", true);
                    return -1;
                }
                bool isCheck = SqlFunc.CheckDateTime(arps[3]);
                if (!isCheck)
                {   
                    MessageBox.Show("請先輸入正確日期!!");
                    return -1;
                }
                int idOne = -1;
                if (isReadMode) idOne = IdxNow;
                re = SqliteFunc.SaveOutLay1(arps, idOne, idxPack, 0);
            }
            else if (p1ModeNow == 3)
            {
                //預支
                arps[0] = p1ModeNow.ToString();
                arps[1] = "0";
                arps[2] = txsAddD[0].GetSaveValue();
                // Advance records are always dated today in yyyy-MM-dd form, so the date check
                // below gets a value it can parse.
                arps[3] = System.DateTime.Now.ToString("yyyy-MM-dd");
                arps[4] = txsAddD[1].GetSaveValue();
                arps[5] = "0";
                arps[6] = txsAddD[1].GetSaveValue();
                arps[7] = "0";
                arps[8] = "";
                arps[9] = txsAddD[2].GetSaveValue();
                arps[10] = "100";
                arps[11] = isc.ToString();
                if (arps[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                bool isCheck = SqlFunc.CheckDateTime(arps[3]);
                if (!isCheck)
                {
                    MessageBox.Show("請先輸入正確日期!!");
                    return -1;
                }
                int idOne = -1;
                if (isReadMode) idOne = IdxNow;
                re = SqliteFunc.SaveOutLay1(arps, idOne, idxPack, 0);
            }
            // A failed save keeps the panel and its input as they are. On success the outlay page
            // and the company form are both refreshed.
            if (re < 0)
            {
                FormAlert.Show("存檔錯誤!!", true);
                return -1;
            }
            UpdateHtml();
            FormCompany.SUpdateHtml();
            return 1;
        }
        #endregion
        #region 刪除
        /// <summary>
        /// 刪除
        /// </summary>
        private void DelAcc()
        {
            // Deletes the record opened by ShowOne after confirmation, and hides panel1 only after
            // the delete succeeds.
            DialogResult result = FormAlert.Show("確定刪除?", false);
            if (result == DialogResult.No) return;
            int re = SqliteFunc.DelOutlay(IdxNow);
            if (re < 0)
            {
                FormAlert.Show("刪除出錯!!", true);
                return;
            }
            this.panel1.Location = new Point(10000, 0);
            UpdateHtml();
            FormCompany.SUpdateHtml();
        }
        #endregion
        #region 結算
        /// <summary>
        /// 結算
        /// </summary>
        private void SettleAcc()
        {
            // Only the item number is cleared; the month typed last time stays. The panel appears
            // at the side-button column.
            txsSettle[1].Text = "";
            this.panelSettle.Location = new Point(1485, 0);
        }

        /// <summary>
        /// 結算存檔
        /// </summary>
        private void SavePack()
        {
            // Checks before settling, in order: there is at least one unsettled item in
            // settleInfos, and a month and an item number have been entered, with the month
            // passing CheckDateTime.
            if (settleInfos.Count == 0)
            {
                FormAlert.Show("無收入資料!!", true);
                return;
            }
            if (txsSettle[0].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算月份!!", true);
                return;
            }
            bool isCheckA = SqlFunc.CheckDateTime(txsSettle[0].Text);
            if (!isCheckA)
            {
                MessageBox.Show("請先輸入正確月份格式!!");
                return;
            }
            if (txsSettle[1].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算至項次!!", true);
                return;
            }
            if (!SqlFunc.CheckDateTime(txsSettle[0].Text))
            {
                txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
            }
            // The month text is converted to yyyy-MM-dd for the date comparisons below, while
            // SaveOutlayPack further down receives the original text.
            string sqlMonth = SqlFunc.RocToTimeBe(txsSettle[0].Text);

            // ParseExact throws a FormatException unless both strings are exactly in yyyy-MM-dd
            // form.
            DateTime timeSett = DateTime.ParseExact(sqlMonth, "yyyy-MM-dd", null, DateTimeStyles.AllowWhiteSpaces);
            string[]  retOu = SqliteFunc.GetOutlayLastPackTime(false);
            DateTime timePack = DateTime.ParseExact(retOu[0], "yyyy-MM-dd", null, DateTimeStyles.AllowWhiteSpaces);
            // A settlement may not be dated before the latest existing one. An equal date passes
            // here and is then checked by CheckOutlayLastPack.
            if (timeSett < timePack)
            {
                FormAlert.Show("結算月份不可比上次舊!!",true);
                return;
            }
            bool isCheck = SqliteFunc.CheckOutlayLastPack(sqlMonth, false);
            if (isCheck)
            {
                FormAlert.Show("月份" + txsSettle[0].Text + "已結算，無法結算!!", true);
                return;
            }
            // The typed number is the last list item to include; SaveOutlayPack receives it
            // together with the whole item-to-id map.
            int idx = Convert.ToInt32(txsSettle[1].Text);
            // A backup labelled with the month is taken before the settlement is written.
            SqliteFunc.ForBackup("支出結算" + txsSettle[0].Text, false);
            int result = SqliteFunc.SaveOutlayPack(txsSettle[0].Text, settleInfos, idx, false);
            // Only a positive result closes the panel and refreshes this page and the balance
            // form. Any other result leaves the panel open without a message.
            if (result > 0)
            {
                panelSettle.Location = new Point(10000, 0);
                FormAlert.ShowMsg("結算統計完成", true);
                UpdateHtml();
                FormCBalance.SUpdateHtml();
            }
        }

        /// <summary>
        /// 取消結算
        /// </summary>
        /// <param name="pno"></param>
        public void Unpack(int pno)
        {
            // Undoing settlement pno requires confirmation and two checks against later
            // settlements, one for income and one for deductions, before DelOutlayPack runs.
            DialogResult result = FormAlert.Show("確定要取消結算?", false);
            if (result == DialogResult.No) return;
            //檢查收入是否有被結算
            bool isCheck = SqliteFunc.CheckOutlayCanUnPackForIncome(pno, false);
            if (isCheck)
            {
                FormAlert.Show("收入已結算，無法取消結算!!",true);
                return;
            }
            //檢查是否有被支出
            bool isCheck2 = SqliteFunc.CheckOutlayedCanUnPackForOutlay(pno);
            if(isCheck2)
            {
                FormAlert.Show("扣款已結算，無法取消結算!!", true);
                return;
            }
            int re = SqliteFunc.DelOutlayPack(pno, false);
            if (re < 0)
            {
                FormAlert.Show("取消結算出錯!!", true);
                return;
            }
            UpdateHtml();
        }

        /// <summary>
        /// 結算後新增
        /// </summary>
        /// <param name="pno"></param>
        public void AddOne(int pno)
        {
            // Opens a new entry first, because P1SetMode does not touch idxPack. The next save is
            // then attached to settlement pno, and txsAdd[0] shows the header text.
            this.P1SetMode(0);
            this.idxPack = pno;
            this.txsAdd[0].Text = "補增支出";

        }

        /// <summary>
        /// 結算後列印
        /// </summary>
        /// <param name="pno"></param>
        public void PrintPack(int pno)
        {
            // Printing is refused when the settlement holds more than 40 records; otherwise the
            // settlement viewer, created on first use, shows it.
            int counts = SqliteFunc.GetPdfOutlayCounts(pno, false);
            if (counts > 40)
            {
                FormAlert.Show("支出超過40筆，請合併同廠商支出項目", true);
                return;
            }
            if (FormViewOutlay.Core == null) FormViewOutlay.Core = new FormViewOutlay();
            FormViewOutlay.Core.ShowWindow(pno);
        }
        #endregion
        #region 支出已結算
        /// <summary>
        /// 設定已支出
        /// </summary>
        /// <param name="idx"></param>
        public void SetPay(int idx)
        {
            // Marks record idx as paid. For mode "3" (advance) records it first requires
            // SubsistCanCreateCheck, saves through SetOutlayPayForSubsits with the record's amount
            // data[5], and afterwards updates the main form's button.
            string[] data = SqliteFunc.GetOutlayOne(idx);
            string msg = "確定設為 已支出?";
            bool hisSub = false;
            if (data[1] == "3")
            {
                if (!SqliteFunc.SubsistCanCreateCheck()) { FormAlert.Show("尚未關閉預支款前不可再建立!!", true); return; }
                msg = "確定設為 已支出 (並產生預支款帳簿)?";
                hisSub = true;
            }
            DialogResult result = FormAlert.Show(msg, false);
            if (result == DialogResult.No) return;
            int re;
            if (hisSub == true)
            {
                re = SqliteFunc.SetOutlayPayForSubsits(idx, SqlFunc.GetNumIntNoErr(data[5]));
            }
            else
            {
                re = SqliteFunc.SetOutlayPay(idx, 1);
            }
            if (re < 0)
            {
                FormAlert.Show("更改已支出錯!! [" + idx.ToString() + "]", true);
                return;
            }
            if(data[1]=="3") FormMain.Core.CheckSubsistBn(false);

            UpdateHtml();
        }
        /// <summary>
        /// 設定已支出取消
        /// </summary>
        /// <param name="idx"></param>
        public void SetNoPay(int idx)
        {
            // Advance (mode "3") records can't be set back to unpaid; other records go through
            // SetOutlayPay with 0.
            string[] data = SqliteFunc.GetOutlayOne(idx);
            if (data[1] == "3")
            {
                FormAlert.Show("預支款不可以取消已支出!!", true);
                return;
            }
            DialogResult result = FormAlert.Show("確定取消 已支出?", false);
            if (result == DialogResult.No) return;
            int re = SqliteFunc.SetOutlayPay(idx, 0);
            if (re < 0)
            {
                FormAlert.Show("更改已支出錯!! [" + idx.ToString() + "]", true);
                return;
            }
            UpdateHtml();
        }
        /// <summary>
        /// 設定延期支出
        /// </summary>
        /// <param name="idx"></param>
        public void SetUnPackOne(int idx)
        {
            // Moves record idx out of its settlement after confirmation; the page offers this
            // button only on the last settlement (see HmtlMake).
            DialogResult result = FormAlert.Show("確定要 延期支出?", false);
            if (result == DialogResult.No) return;
            int re = SqliteFunc.SetOutlayPackKick(idx, false);
            if(re<0)
            {
                FormAlert.Show("更改延期支出 出錯!! [" + idx.ToString() + "]", true);
                return;
            }
            UpdateHtml();
        }
        #endregion
        #region 其他
        /// <summary>
        /// 新增關係廠商後顯示第一頁
        /// </summary>
        public void AfterAddCom()
        {
            // Reloads company page 0 and brings the picker to the front.
            OptPage(0, true);
        }
        #endregion
        #region 關係廠商
        /// <summary>
        /// Company picker buttons: 0 to 14 are slots in three columns of five, 15 to 17 switch to
        /// pages 0 to 2, and 18 opens the add-company form.
        /// </summary>
        private ImgBn[] bnsOpt;
        private const int FormOutLay_BNOpt0 = 0;
        private const int FormOutLay_BNOpt1 = 1;
        private const int FormOutLay_BNOpt2 = 2;
        private const int FormOutLay_BNOpt3 = 3;
        private const int FormOutLay_BNOpt4 = 4;
        private const int FormOutLay_BNOpt5 = 5;
        private const int FormOutLay_BNOpt6 = 6;
        private const int FormOutLay_BNOpt7 = 7;
        private const int FormOutLay_BNOpt8 = 8;
        private const int FormOutLay_BNOpt9 = 9;
        private const int FormOutLay_BNOpt10 = 10;
        private const int FormOutLay_BNOpt11 = 11;
        private const int FormOutLay_BNOpt12 = 12;
        private const int FormOutLay_BNOpt13 = 13;
        private const int FormOutLay_BNOpt14 = 14;
        private const int FormOutLay_BNOpt15 = 15;
        private const int FormOutLay_BNOpt16 = 16;
        private const int FormOutLay_BNOpt17 = 17;
        private const int FormOutLay_BNOpt18 = 18;
        /// <summary>
        /// 關係廠商初始化
        /// </summary>
        private void InitOpt()
        {
            // All 19 buttons are added to one ResBox batch, so their images are set up together
            // before they are added to panelOpt.
            bnsOpt = new ImgBn[19];
            ResBox.Clear();
            bnsOpt[0] = new ImgBn("public_a3", new Size(160, 50), new Point(21, 21));
            bnsOpt[1] = new ImgBn("public_a3", new Size(160, 50), new Point(21, 73));
            bnsOpt[2] = new ImgBn("public_a3", new Size(160, 50), new Point(21, 125));
            bnsOpt[3] = new ImgBn("public_a3", new Size(160, 50), new Point(21, 177));
            bnsOpt[4] = new ImgBn("public_a3", new Size(160, 50), new Point(21, 229));
            bnsOpt[5] = new ImgBn("public_a3", new Size(160, 50), new Point(183, 21));
            bnsOpt[6] = new ImgBn("public_a3", new Size(160, 50), new Point(183, 73));
            bnsOpt[7] = new ImgBn("public_a3", new Size(160, 50), new Point(183, 125));
            bnsOpt[8] = new ImgBn("public_a3", new Size(160, 50), new Point(183, 177));
            bnsOpt[9] = new ImgBn("public_a3", new Size(160, 50), new Point(183, 229));
            bnsOpt[10] = new ImgBn("public_a3", new Size(160, 50), new Point(345, 21));
            bnsOpt[11] = new ImgBn("public_a3", new Size(160, 50), new Point(345, 73));
            bnsOpt[12] = new ImgBn("public_a3", new Size(160, 50), new Point(345, 125));
            bnsOpt[13] = new ImgBn("public_a3", new Size(160, 50), new Point(345, 177));
            bnsOpt[14] = new ImgBn("public_a3", new Size(160, 50), new Point(345, 229));
            bnsOpt[15] = new ImgBn("public_a5", new Size(118, 36), new Point(21, 289));
            bnsOpt[16] = new ImgBn("public_a6", new Size(118, 36), new Point(143, 289));
            bnsOpt[17] = new ImgBn("public_a7", new Size(118, 36), new Point(265, 289));
            bnsOpt[18] = new ImgBn("exp_b4", new Size(118, 36), new Point(387, 289));
            bnsOpt[0].SetEvent(BnAccOpt, 0.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[0]);
            bnsOpt[1].SetEvent(BnAccOpt, 1.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[1]);
            bnsOpt[2].SetEvent(BnAccOpt, 2.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[2]);
            bnsOpt[3].SetEvent(BnAccOpt, 3.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[3]);
            bnsOpt[4].SetEvent(BnAccOpt, 4.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[4]);
            bnsOpt[5].SetEvent(BnAccOpt, 5.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[5]);
            bnsOpt[6].SetEvent(BnAccOpt, 6.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[6]);
            bnsOpt[7].SetEvent(BnAccOpt, 7.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[7]);
            bnsOpt[8].SetEvent(BnAccOpt, 8.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[8]);
            bnsOpt[9].SetEvent(BnAccOpt, 9.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[9]);
            bnsOpt[10].SetEvent(BnAccOpt, 10.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[10]);
            bnsOpt[11].SetEvent(BnAccOpt, 11.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[11]);
            bnsOpt[12].SetEvent(BnAccOpt, 12.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[12]);
            bnsOpt[13].SetEvent(BnAccOpt, 13.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[13]);
            bnsOpt[14].SetEvent(BnAccOpt, 14.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[14]);
            bnsOpt[15].SetEvent(BnAccOpt, 15.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[15]);
            bnsOpt[16].SetEvent(BnAccOpt, 16.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[16]);
            bnsOpt[17].SetEvent(BnAccOpt, 17.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[17]);
            bnsOpt[18].SetEvent(BnAccOpt, 18.ToString());
            ResBox.ImgBnAdd(ref bnsOpt[18]);
            ResBox.ImgBnRun("9k.zip");
            ResBox.ImgBnInit();
            this.panelOpt.Controls.Add(bnsOpt[0]);
            this.panelOpt.Controls.Add(bnsOpt[1]);
            this.panelOpt.Controls.Add(bnsOpt[2]);
            this.panelOpt.Controls.Add(bnsOpt[3]);
            this.panelOpt.Controls.Add(bnsOpt[4]);
            this.panelOpt.Controls.Add(bnsOpt[5]);
            this.panelOpt.Controls.Add(bnsOpt[6]);
            this.panelOpt.Controls.Add(bnsOpt[7]);
            this.panelOpt.Controls.Add(bnsOpt[8]);
            this.panelOpt.Controls.Add(bnsOpt[9]);
            this.panelOpt.Controls.Add(bnsOpt[10]);
            this.panelOpt.Controls.Add(bnsOpt[11]);
            this.panelOpt.Controls.Add(bnsOpt[12]);
            this.panelOpt.Controls.Add(bnsOpt[13]);
            this.panelOpt.Controls.Add(bnsOpt[14]);
            this.panelOpt.Controls.Add(bnsOpt[15]);
            this.panelOpt.Controls.Add(bnsOpt[16]);
            this.panelOpt.Controls.Add(bnsOpt[17]);
            this.panelOpt.Controls.Add(bnsOpt[18]);
            bnsOpt[0].BackColor = Color.Transparent;
        }
        /// <summary>
        /// 選擇關係廠商
        /// </summary>
        /// <param name="t"></param>
        private void BnAccOpt(string t, string arp)
        {
            // Slots 0 to 14 pick the company on that button, 15 to 17 reload the slots from pages
            // 0 to 2 and show the picker, and 18 opens the add-company form, created on first use.
            int n = Convert.ToInt32(t);
            switch (n)
            {
                case 0:
                    OptCompany(0);
                    break;
                case 1:
                    OptCompany(1);
                    break;
                case 2:
                    OptCompany(2);
                    break;
                case 3:
                    OptCompany(3);
                    break;
                case 4:
                    OptCompany(4);
                    break;
                case 5:
                    OptCompany(5);
                    break;
                case 6:
                    OptCompany(6);
                    break;
                case 7:
                    OptCompany(7);
                    break;
                case 8:
                    OptCompany(8);
                    break;
                case 9:
                    OptCompany(9);
                    break;
                case 10:
                    OptCompany(10);
                    break;
                case 11:
                    OptCompany(11);
                    break;
                case 12:
                    OptCompany(12);
                    break;
                case 13:
                    OptCompany(13);
                    break;
                case 14:
                    OptCompany(14);
                    break;
                case 15:
                    OptPage(0);
                    break;
                case 16:
                    OptPage(1);
                    break;
                case 17:
                    OptPage(2);
                    break;
                case 18:
                    if (FormCompanyAdd.Core == null) FormCompanyAdd.Core = new FormCompanyAdd();
                    FormCompanyAdd.Core.ShowWindow(true,true);
                    break;

            }
        }
        #endregion
        #region 零用金
        /// <summary>
        /// Entry boxes on panel1: [0] header text, [1] to [3] mode-0 item, date and amount. For
        /// note row i (0 to 5), [4+3i] is the row number, [5+3i] the content and [6+3i] the amount.
        /// [22] is the page label, [23] the item count and [24] the total.
        /// </summary>
        private TextBoxPro[] txsAdd;
        private const int FormOutLay_BNAdd0 = 0;
        private const int FormOutLay_BNAdd1 = 1;
        private const int FormOutLay_BNAdd2 = 2;
        private const int FormOutLay_BNAdd3 = 3;
        private const int FormOutLay_BNAdd4 = 4;
        private const int FormOutLay_BNAdd5 = 5;
        private const int FormOutLay_BNAdd6 = 6;
        private const int FormOutLay_BNAdd7 = 7;
        private const int FormOutLay_BNAdd8 = 8;
        private const int FormOutLay_BNAdd9 = 9;
        private const int FormOutLay_BNAdd10 = 10;
        private const int FormOutLay_BNAdd11 = 11;
        private const int FormOutLay_BNAdd12 = 12;
        private const int FormOutLay_TXAdd0 = 0;
        private const int FormOutLay_TXAdd1 = 1;
        private const int FormOutLay_TXAdd2 = 2;
        private const int FormOutLay_TXAdd3 = 3;
        private const int FormOutLay_TXAdd4 = 4;
        private const int FormOutLay_TXAdd5 = 5;
        private const int FormOutLay_TXAdd6 = 6;
        private const int FormOutLay_TXAdd7 = 7;
        private const int FormOutLay_TXAdd8 = 8;
        private const int FormOutLay_TXAdd9 = 9;
        private const int FormOutLay_TXAdd10 = 10;
        private const int FormOutLay_TXAdd11 = 11;
        private const int FormOutLay_TXAdd12 = 12;
        private const int FormOutLay_TXAdd13 = 13;
        private const int FormOutLay_TXAdd14 = 14;
        private const int FormOutLay_TXAdd15 = 15;
        private const int FormOutLay_TXAdd16 = 16;
        private const int FormOutLay_TXAdd17 = 17;
        private const int FormOutLay_TXAdd18 = 18;
        private const int FormOutLay_TXAdd19 = 19;
        private const int FormOutLay_TXAdd20 = 20;
        private const int FormOutLay_TXAdd21 = 21;
        private const int FormOutLay_TXAdd22 = 22;
        private const int FormOutLay_TXAdd23 = 23;
        private const int FormOutLay_TXAdd24 = 24;
        /// <summary>
        /// 視窗1 零用金
        /// </summary>
        private ImgBn[] bnsAdd;
        /// <summary>
        /// 零用金初始化
        /// </summary>
        private void InitAdd()
        {
            // panel1 buttons, by index as BnAccAdd receives them: 0 close, 1 to 4 select mode 0 to
            // 3, 5 company picker, 6 and 7 note page back and forward, 8 save and start a new
            // record, 9 save and close, 10 delete, 11 company detail, 12 on/off toggle.
            bnsAdd = new ImgBn[13];
            ResBox.Clear();
            bnsAdd[0] = new ImgBn("public_b1", new Size(50, 28), new Point(1335, 1));
            bnsAdd[1] = new ImgBn("exp_a8", new Size(130, 50), new Point(21, 51));
            bnsAdd[2] = new ImgBn("exp_a1", new Size(130, 50), new Point(21, 103));
            bnsAdd[3] = new ImgBn("exp_a2", new Size(130, 50), new Point(21, 155));
            bnsAdd[4] = new ImgBn("exp_a3", new Size(130, 50), new Point(21, 207));
            bnsAdd[5] = new ImgBn("exp_a4", new Size(200, 40), new Point(267, 51));
            bnsAdd[6] = new ImgBn("early_a5", new Size(70, 38), new Point(725, 409));
            bnsAdd[7] = new ImgBn("early_a6", new Size(70, 38), new Point(880, 409));
            bnsAdd[8] = new ImgBn("public_b2", new Size(130, 74), new Point(1235, 51));
            bnsAdd[9] = new ImgBn("public_b3", new Size(130, 74), new Point(1235, 135));
            bnsAdd[10] = new ImgBn("public_b4", new Size(130, 50), new Point(1235, 219));
            bnsAdd[11] = new ImgBn("exp_a7", new Size(130, 50), new Point(1235, 317));
            bnsAdd[12] = new ImgBn("com_a2", new Size(40, 38), new Point(271, 405));
            bnsAdd[0].SetEvent(BnAccAdd, 0.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[0]);
            bnsAdd[1].SetEvent(BnAccAdd, 1.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[1]);
            bnsAdd[2].SetEvent(BnAccAdd, 2.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[2]);
            bnsAdd[3].SetEvent(BnAccAdd, 3.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[3]);
            bnsAdd[4].SetEvent(BnAccAdd, 4.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[4]);
            bnsAdd[5].SetEvent(BnAccAdd, 5.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[5]);
            bnsAdd[6].SetEvent(BnAccAdd, 6.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[6]);
            bnsAdd[7].SetEvent(BnAccAdd, 7.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[7]);
            bnsAdd[8].SetEvent(BnAccAdd, 8.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[8]);
            bnsAdd[9].SetEvent(BnAccAdd, 9.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[9]);
            bnsAdd[10].SetEvent(BnAccAdd, 10.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[10]);
            bnsAdd[11].SetEvent(BnAccAdd, 11.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[11]);
            bnsAdd[12].SetEvent(BnAccAdd, 12.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[12]);
            ResBox.ImgBnRun("9k.zip");
            ResBox.ImgBnInit();
            // bnsAdd[12] becomes an on/off toggle; SaveAcc reads its state into arps[12].
            bnsAdd[12].SetOnOff();
            this.panel1.Controls.Add(bnsAdd[0]);
            this.panel1.Controls.Add(bnsAdd[1]);
            this.panel1.Controls.Add(bnsAdd[2]);
            this.panel1.Controls.Add(bnsAdd[3]);
            this.panel1.Controls.Add(bnsAdd[4]);
            this.panel1.Controls.Add(bnsAdd[5]);
            this.panel1.Controls.Add(bnsAdd[6]);
            this.panel1.Controls.Add(bnsAdd[7]);
            this.panel1.Controls.Add(bnsAdd[8]);
            this.panel1.Controls.Add(bnsAdd[9]);
            this.panel1.Controls.Add(bnsAdd[10]);
            this.panel1.Controls.Add(bnsAdd[11]);
            this.panel1.Controls.Add(bnsAdd[12]);

            // txsAdd[0] and the row-number, page, count and total boxes are display fields; the
            // content and amount rows take input.
            txsAdd = new TextBoxPro[25];
            txsAdd[0] = ToolUI.MakeTextBoxPro(new Size(70, 25), new Point(2, 5), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 223, 113, 83), 12, DockStyle.Bottom, true, false, 2, 0, 0, 0);
            txsAdd[1] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 106), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 1, 1);
            txsAdd[2] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 145), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 2, 0);
            txsAdd[3] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 184), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, true, false, 0, 30, 0, 0);
            txsAdd[4] = ToolUI.MakeTextBoxPro(new Size(46, 25), new Point(482, 85), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 4, 0, 0);
            txsAdd[5] = ToolUI.MakeTextBoxPro(new Size(541, 54), new Point(537, 75), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 400, 10, 1);
            txsAdd[6] = ToolUI.MakeTextBoxPro(new Size(103, 25), new Point(1087, 85), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Bottom, false, false, 2, 10, 11, 0);
            txsAdd[7] = ToolUI.MakeTextBoxPro(new Size(46, 25), new Point(482, 140), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 4, 0, 0);
            txsAdd[8] = ToolUI.MakeTextBoxPro(new Size(541, 54), new Point(537, 130), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 400, 12, 1);
            txsAdd[9] = ToolUI.MakeTextBoxPro(new Size(103, 25), new Point(1087, 140), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Bottom, false, false, 2, 10, 13, 0);
            txsAdd[10] = ToolUI.MakeTextBoxPro(new Size(46, 25), new Point(482, 195), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 4, 0, 0);
            txsAdd[11] = ToolUI.MakeTextBoxPro(new Size(541, 54), new Point(537, 185), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 400, 14, 1);
            txsAdd[12] = ToolUI.MakeTextBoxPro(new Size(103, 25), new Point(1087, 195), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Bottom, false, false, 2, 10, 15, 0);
            txsAdd[13] = ToolUI.MakeTextBoxPro(new Size(46, 25), new Point(482, 250), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 4, 0, 0);
            txsAdd[14] = ToolUI.MakeTextBoxPro(new Size(541, 54), new Point(537, 240), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 400, 16, 1);
            txsAdd[15] = ToolUI.MakeTextBoxPro(new Size(103, 25), new Point(1087, 250), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Bottom, false, false, 2, 10, 17, 0);
            txsAdd[16] = ToolUI.MakeTextBoxPro(new Size(46, 25), new Point(482, 305), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 4, 0, 0);
            txsAdd[17] = ToolUI.MakeTextBoxPro(new Size(541, 54), new Point(537, 295), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 400, 18, 1);
            txsAdd[18] = ToolUI.MakeTextBoxPro(new Size(103, 25), new Point(1087, 305), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Bottom, false, false, 2, 10, FormOutLay_TXAdd19, 0);
            txsAdd[19] = ToolUI.MakeTextBoxPro(new Size(46, 25), new Point(482, 360), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 4, 0, 0);
            txsAdd[20] = ToolUI.MakeTextBoxPro(new Size(541, 54), new Point(537, 350), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 400, FormOutLay_TXAdd20, 1);
            txsAdd[21] = ToolUI.MakeTextBoxPro(new Size(103, 25), new Point(1087, 360), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Bottom, false, false, 2, 10, FormOutLay_TXAdd21, 0);
            txsAdd[22] = ToolUI.MakeTextBoxPro(new Size(77, 25), new Point(799, 418), Color.FromArgb(255, 55, 61, 91), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Bottom, true, false, 2, 6, 0, 0);
            txsAdd[23] = ToolUI.MakeTextBoxPro(new Size(160, 25), new Point(480, 409), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 12, DockStyle.Bottom, true, false, 0, FormOutLay_TXAdd20, 0, 0);
            txsAdd[24] = ToolUI.MakeTextBoxPro(new Size(160, 25), new Point(1032, 409), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 12, DockStyle.Bottom, true, false, 0, FormOutLay_TXAdd20, 0, 0);
            // Pressing Enter in these boxes moves the focus to the next control.
            txsAdd[1].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[2].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[5].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[6].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[8].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[9].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[11].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[12].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[14].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[15].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[17].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAdd[18].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
          
            txsAdd[20].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);

            panel1.Controls.Add(txsAdd[0].txtBox);
            panel1.Controls.Add(txsAdd[1].txtBox);
            panel1.Controls.Add(txsAdd[2].txtBox);
            panel1.Controls.Add(txsAdd[3].txtBox);
            panel1.Controls.Add(txsAdd[4].txtBox);
            panel1.Controls.Add(txsAdd[5].txtBox);
            panel1.Controls.Add(txsAdd[6].txtBox);
            panel1.Controls.Add(txsAdd[7].txtBox);
            panel1.Controls.Add(txsAdd[8].txtBox);
            panel1.Controls.Add(txsAdd[9].txtBox);
            panel1.Controls.Add(txsAdd[10].txtBox);
            panel1.Controls.Add(txsAdd[11].txtBox);
            panel1.Controls.Add(txsAdd[12].txtBox);
            panel1.Controls.Add(txsAdd[13].txtBox);
            panel1.Controls.Add(txsAdd[14].txtBox);
            panel1.Controls.Add(txsAdd[15].txtBox);
            panel1.Controls.Add(txsAdd[16].txtBox);
            panel1.Controls.Add(txsAdd[17].txtBox);
            panel1.Controls.Add(txsAdd[18].txtBox);
            panel1.Controls.Add(txsAdd[19].txtBox);
            panel1.Controls.Add(txsAdd[20].txtBox);
            panel1.Controls.Add(txsAdd[21].txtBox);
            panel1.Controls.Add(txsAdd[22].txtBox);
            panel1.Controls.Add(txsAdd[23].txtBox);
            panel1.Controls.Add(txsAdd[24].txtBox);
            txsAdd[0].Init(0, "", KeyPressType.All, false, false);
            txsAdd[1].Init(0, "", KeyPressType.All, false, false);
            // The mode-0 date box uses the year-month key filter and its own Init settings.
            txsAdd[2].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            txsAdd[3].Init(0, "", KeyPressType.NumKeyPress, true, false);
            txsAdd[4].Init(0, "", KeyPressType.All, false, false);
            txsAdd[5].Init(0, "", KeyPressType.All, false, false);
            // Row amounts allow digits, minus and dot, but SaveNote keeps only the integer from
            // GetNumIntNoErr.
            txsAdd[6].Init(0, "", KeyPressType.NumMinusDotKeyPress, true, false);
            txsAdd[7].Init(0, "", KeyPressType.All, false, false);
            txsAdd[8].Init(0, "", KeyPressType.All, false, false);
            txsAdd[9].Init(0, "", KeyPressType.NumMinusDotKeyPress, true, false);
            txsAdd[10].Init(0, "", KeyPressType.All, false, false);
            txsAdd[11].Init(0, "", KeyPressType.All, false, false);
            txsAdd[12].Init(0, "", KeyPressType.NumMinusDotKeyPress, true, false);
            txsAdd[13].Init(0, "", KeyPressType.All, false, false);
            txsAdd[14].Init(0, "", KeyPressType.All, false, false);
            txsAdd[15].Init(0, "", KeyPressType.NumMinusDotKeyPress, true, false);
            txsAdd[16].Init(0, "", KeyPressType.All, false, false);
            txsAdd[17].Init(0, "", KeyPressType.All, false, false);
            txsAdd[18].Init(0, "", KeyPressType.NumMinusDotKeyPress, true, false);
            txsAdd[19].Init(0, "", KeyPressType.All, false, false);
            txsAdd[20].Init(0, "", KeyPressType.All, false, false);
            txsAdd[21].Init(0, "", KeyPressType.NumMinusDotKeyPress, true, false);
            txsAdd[22].Init(0, "", KeyPressType.All, false, false);
            txsAdd[23].Init(0, "", KeyPressType.All, false, false);
            txsAdd[24].Init(0, "", KeyPressType.All, false, false);
            // The first twelve buttons are made transparent; bnsAdd[12] keeps its own background.
            for (int i = 0; i < 12; i++)
            {
                bnsAdd[i].BackColor = Color.Transparent;
            }
            //互斥
            for (int i = 0; i < 4; i++)
            {
                // Each of the mode buttons 1 to 4 becomes a toggle linked by AddXOR to the other
                // three, so selecting one mode clears the others.
                bnsAdd[1 + i].SetOnOff();
                for (int k = 0; k < 4; k++)
                {
                    if (i == k) continue;
                    bnsAdd[1 + i].AddXOR(bnsAdd[1 + k]);
                }
            }
            txsAdd[5].txtBox.Leave += TxtBox_Leave;
            txsAdd[8].txtBox.Leave += TxtBox_Leave;
            txsAdd[11].txtBox.Leave += TxtBox_Leave;
            txsAdd[14].txtBox.Leave += TxtBox_Leave;
            txsAdd[17].txtBox.Leave += TxtBox_Leave;
            txsAdd[20].txtBox.Leave += TxtBox_Leave;

            txsAdd[6].txtBox.Leave += TxtBox_Leave;
            txsAdd[9].txtBox.Leave += TxtBox_Leave;
            txsAdd[12].txtBox.Leave += TxtBox_Leave;
            txsAdd[15].txtBox.Leave += TxtBox_Leave;
            txsAdd[18].txtBox.Leave += TxtBox_Leave;
            txsAdd[21].txtBox.Leave += TxtBox_Leave;

           

            // The mode-0 button starts hidden. Only ShowOne makes it visible again, for a mode-0
            // record.
            bnsAdd[1].Visible = false;
        }
        private void TxtBox_Leave(object sender, EventArgs e)
        {
          
        }
        private void BnAccAdd(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            // Mode buttons 1 to 4 do nothing while a record is open (isReadMode), and the company
            // picker does nothing when canEdit is false.
            switch (n)
            {
                case 0:
                    panel1.Location = new Point(10000, 0);
                    this.panelOpt.Location = new Point(10000, 0);
                    break;
                case 1:
                    if (this.isReadMode) return;
                    this.P1SetMode(0);
                    break;
                case 2:
                    if (this.isReadMode) return;
                    this.P1SetMode(1);
                    break;
                case 3:
                    if (this.isReadMode) return;
                    this.P1SetMode(2);
                    break;
                case 4:
                    if (this.isReadMode) return;
                    this.P1SetMode(3);
                    break;
                case 5:
                    if (!canEdit) return;
                    this.panelOpt.Location = this.posOpt;
                    this.panelOpt.BringToFront();
                    break;
                case 6:
                    // The page is stored before moving back; NoteNext stores it by itself.
                    SaveNote();
                    NoteUp();
                    break;
                case 7:
                    NoteNext();
                    break;
                case 8:
                    // After a successful save the panel is reset to the same mode for the next
                    // entry. Case 9 closes it instead.
                    int re = this.SaveAcc();
                    if (re < 0) break;
                    this.P1SetMode(this.p1ModeNow);
                    break;
                case 9:
                    int re1 = this.SaveAcc();
                    if (re1 < 0) break;
                    panel1.Location = new Point(10000, 0);
                    break;
                case 10:
                    DelAcc();
                    break;
                case 11:
                    if (FormCompanyAdd.Core == null) FormCompanyAdd.Core = new FormCompanyAdd();
                    FormCompanyAdd.Core.ShowOne(comIdxNow);
                    break;
                case 12:
                    // When the toggle is held, a click only shows the hold message. Otherwise the
                    // user confirms, since the change can't be undone, and the toggle ends up on
                    // for Yes and off for No.
                    if (bnsAdd[12].GetHoldBaseMsgState())
                    {
                        FormAlert.ShowMsg(  bnsAdd[12].GetHoldBaseMsg(),true);
                    }
                    else
                    {
                        DialogResult result = FormAlert.Show("勾選後將無法取消，若需修改請刪除後新增支出。", false);
                        if (result == DialogResult.No)
                        {
                            bnsAdd[12].SetOptNot();
                        }
                        else
                        {
                            bnsAdd[12].SetOpted();
                        }
                    }
                    break;

            }
        }
        #endregion
        #region 存摺支出
        private TextBoxPro[] txsAddB;
        private const int FormOutLay_TXAddB0 = 0;
        private const int FormOutLay_TXAddB1 = 1;
        private const int FormOutLay_TXAddB2 = 2;
        private const int FormOutLay_TXAddB3 = 3;
        private const int FormOutLay_TXAddB4 = 4;
        /// <summary>
        /// 存摺支出初始化
        /// </summary>
        private void InitAddB()
        {
            // Passbook fields: [0] item, [1] pay type (read-only, filled from the company), [2]
            // upper-cased code, [3] date, [4] amount (read-only, set by SaveNote or RPayAcc).
            txsAddB = new TextBoxPro[5];
            txsAddB[0] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 106), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 1, 1);
            txsAddB[1] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 145), Color.FromArgb(255, 68, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Top, false, false, 2, 10, 0, 0);
            txsAddB[2] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 184), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 11, 2, 0);
            txsAddB[3] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 223), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 3, 0);
            txsAddB[4] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 262), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Top, false, false, 2, 10, 4, 0);
            txsAddB[0].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAddB[2].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAddB[3].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            panel1.Controls.Add(txsAddB[0].txtBox);
            panel1.Controls.Add(txsAddB[1].txtBox);
            panel1.Controls.Add(txsAddB[2].txtBox);
            panel1.Controls.Add(txsAddB[3].txtBox);
            panel1.Controls.Add(txsAddB[4].txtBox);
            txsAddB[0].Init(0, "", KeyPressType.All, false, false);
            txsAddB[1].Init(0, "", KeyPressType.All, false, false);
            txsAddB[2].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsAddB[3].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            txsAddB[4].Init(0, "", KeyPressType.NumKeyPress, true, false);
            // Letters typed into the code box are converted to upper case by the TextBox itself.
            txsAddB[2].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsAddB[3].txtBox.Leave += TxtBoxDt_Leave1;
        }
        private void TxtBoxDt_Leave1(object sender, EventArgs e)
        {
            // Leaving the date box normalises the text with BeRocYMDNotNull; SaveAcc later reads
            // the converted value through GetSaveValue.
            txsAddB[3].Text = SqlFunc.BeRocYMDNotNull(txsAddB[3].Text);
        }
        #endregion
        #region 現金支出
        private TextBoxPro[] txsAddC;
        private const int FormOutLay_TXAddC0 = 0;
        private const int FormOutLay_TXAddC1 = 1;
        private const int FormOutLay_TXAddC2 = 2;
        private const int FormOutLay_TXAddC3 = 3;
        private const int FormOutLay_TXAddC4 = 4;
        /// <summary>
        /// 現金支出初始化
        /// </summary>
        private void InitAddC()
        {
            // Cash fields use the same layout as the passbook ones; [1] is always set read-only to
            // cash by P1SetMode and ShowOne.
            txsAddC = new TextBoxPro[5];
            txsAddC[0] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 62), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 1, 1);
            txsAddC[1] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 102), Color.FromArgb(255, 68, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, DockStyle.Top, true, false, 2, 6, 0, 0);
            txsAddC[2] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 140), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 11, 2, 0);
            txsAddC[3] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 179), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 3, 0);
            txsAddC[4] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 218), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 4, 0);
            txsAddC[0].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAddC[2].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);
            txsAddC[3].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);


            panel1.Controls.Add(txsAddC[0].txtBox);
            panel1.Controls.Add(txsAddC[1].txtBox);
            panel1.Controls.Add(txsAddC[2].txtBox);
            panel1.Controls.Add(txsAddC[3].txtBox);
            panel1.Controls.Add(txsAddC[4].txtBox);
            txsAddC[0].Init(0, "", KeyPressType.All, false, false);
            txsAddC[1].Init(0, "", KeyPressType.All, false, false);
            txsAddC[2].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsAddC[3].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            txsAddC[4].Init(0, "", KeyPressType.NumKeyPress, true, false);
            txsAddC[2].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsAddC[3].txtBox.Leave += TxtBoxDtC3_Leave1;

        }
        private void TxtBoxDtC3_Leave1(object sender, EventArgs e)
        {
            // Same date normalisation on leave as for the passbook date box.
            txsAddC[3].Text = SqlFunc.BeRocYMDNotNull(txsAddC[3].Text);
        }
        #endregion
        #region 預支款
        private TextBoxPro[] txsAddD;
        private const int FormOutLay_TXAddD0 = 0;
        private const int FormOutLay_TXAddD1 = 1;
        private const int FormOutLay_TXAddD2 = 2;
        /// <summary>
        /// 預支款
        /// </summary>
        private void InitAddD()
        {
            // Advance fields: [0] item and [1] amount. [2] is the multi-line remark box that every
            // mode saves as arps[9]; it is visible in all modes except 1.
            txsAddD = new TextBoxPro[3];
            txsAddD[0] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 62), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 4, 1, 1);
            txsAddD[1] = ToolUI.MakeTextBoxPro(new Size(190, 25), new Point(272, 102), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 0, 10, 2, 0);
            txsAddD[2] = ToolUI.MakeTextBoxPro(new Size(708, 156), new Point(482, 79), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, true, 0, 1000, 0, 1);
            txsAddD[0].txtBox.KeyDown += new KeyEventHandler(this.FormOutLay_EnterKeyDown);

            panel1.Controls.Add(txsAddD[0].txtBox);
            panel1.Controls.Add(txsAddD[1].txtBox);
            panel1.Controls.Add(txsAddD[2].txtBox);
            txsAddD[2].SetNoLeaveEvent();
            txsAddD[0].Init(0, "", KeyPressType.All, false, false);
            txsAddD[1].Init(0, "", KeyPressType.NumKeyPress, true, false);
            txsAddD[2].Init(0, "", KeyPressType.All, false, false);

        }
        #endregion
        #region 結算相關
        private TextBox[] txsSettle;
        private ImgBn bnsSettle;
        private ImgBn bnsSettleX;
        /// <summary>
        /// 初始化結算面板
        /// </summary>
        private void InitSettlePanel()
        {
            // The settle panel is created off-screen; SettleAcc moves it in.
            panelSettle.Size = new Size(262, 331);
            panelSettle.Location = new Point(10000, 0);
            ResBox.Clear();
            bnsSettle = new ImgBn("public_b9", new Size(160, 50), new Point(61, 238));
            bnsSettleX = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bnsSettle.BackColor = Color.Transparent;
            bnsSettle.SetEvent(bnSettleAcc, "0");
            bnsSettleX.BackColor = Color.Transparent;
            bnsSettleX.SetEvent(bnSettleAcc, "1");
            // Both settle buttons make up one ResBox batch.
            ResBox.ImgBnAdd(ref bnsSettle);
            ResBox.ImgBnAdd(ref bnsSettleX);

            panelSettle.Controls.Add(bnsSettle);
            panelSettle.Controls.Add(bnsSettleX);
            ResBox.ImgBnRun("2settle.zip");
            ResBox.ImgBnInit();
            txsSettle = new TextBox[2];
            // Two plain TextBoxes: [0] settlement month, [1] number of the last list item to
            // settle.
            txsSettle[0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 2, 7, 1, 0);
            txsSettle[1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 162), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, DockStyle.Top, false, false, 2, 4, 2, 0);
            panelSettle.Controls.Add(txsSettle[0]);
            panelSettle.Controls.Add(txsSettle[1]);
            txsSettle[0].KeyDown += new KeyEventHandler(this.Settle_EnterKeyDown);
            txsSettle[1].KeyDown += new KeyEventHandler(this.Settle_EnterKeyDown);

            // Two KeyPress handlers are attached to the item box and run in the order they were
            // added. The later one sets Handled last, so only digits and backspace get through.
            txsSettle[1].KeyPress += new KeyPressEventHandler(this.Settle_OnlyNumKeyPress);
            txsSettle[0].KeyPress += new KeyPressEventHandler(this.Settle_PureYearMKeyPress);
            txsSettle[1].KeyPress += new KeyPressEventHandler(this.Settle_PureNumKeyPress);
            txsSettle[0].Leave += SettleMonth_Leave;
            txsSettle[0].Click += new EventHandler(this.SettleMonth_Click);
            txsSettle[1].Click += new EventHandler(this.SettleIdx_Click);


        }

        /// <summary>
        /// 結算事件
        /// </summary>
        private void bnSettleAcc(string t, string arp)
        {
            // "0" runs SavePack, which closes the panel on success; any other value just closes
            // it.
            if (t == "0")
            {
                SavePack();
            }
            else
            {
                panelSettle.Location = new Point(10000, 0);
            }
        }

        /// <summary>
        /// Enter鍵進下一個
        /// </summary>
        private void Settle_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // SelectNextControl moves forward over tab stops, into nested controls, and wraps back
            // to the first control.
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// 只許數字按鍵檢查
        /// </summary>
        private void Settle_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // Key char 8 is backspace. Digits and '.' pass; every other key is swallowed by
            // setting Handled.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 日期年月按鍵檢查
        /// </summary>
        private void Settle_PureYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, backspace and '/' are allowed for the month text.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 只許數字按鍵檢查
        /// </summary>
        private void Settle_PureNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 對正日期後加1號
        /// </summary>
        private void SettleMonth_Leave(object sender, EventArgs e)
        {
            // When the month box loses focus, its text is replaced with the result of
            // BeRocYMNotNull.
            txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
        }

        /// <summary>
        /// 日期清空
        /// </summary>
        private void SettleMonth_Click(object sender, EventArgs e)
        {
            // Clicking the month box clears it, so a new month is always typed from scratch.
            txsSettle[0].Text = "";
        }

        /// <summary>
        /// 項次清空
        /// </summary>
        private void SettleIdx_Click(object sender, EventArgs e)
        {
            // Clicking the item box clears it as well.
            txsSettle[1].Text = "";
        }
        private void FormOutLay_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // Same Enter-to-next-control behaviour, used by the entry boxes on panel1.
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        #endregion
        #region  網頁相關

        public static void SUpdateHtml(bool forceValue = false)
        {
            // With forceValue the form is created if it does not exist yet, and the constructor
            // assigns Core. Without it, nothing happens until the screen has been built.
            if (forceValue) if (Core == null) Core = new FormOutLay();
            if (Core == null) return;
            Core.UpdateHtml();
        }
        /// <summary>
        /// Set once WebView2 initialization succeeds. Before that CoreWebView2 is not available, so
        /// UpdateHtml does nothing.
        /// </summary>
        private bool initOk = false;
        public void UpdateHtml()
        {
            if (!initOk) return;
            // A new HtmlCall object is registered under the name that the page scripts use, and
            // the virtual host "talmerio" is mapped to GlobalState.HtmlPathRoot. With the page's
            // base href, relative img/ links then load from that folder.
            this.wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            this.wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            // Each refresh replaces the whole page with a freshly built HTML string, so any scroll
            // position is lost; the page script scrolls back to the bottom.
            this.wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake()
        {
            // Builds the page: the settled packs first (for filters "0" and 4 and up), then the
            // unsettled list with a running total, then the scripts the row buttons call. It also
            // rebuilds settleInfos as it goes.
            List<string[]> ous = SqliteFunc.GetOuylayList(this.sqlArp, false);
            string html = HtmlFunc.GetHtml();
            // The base element makes relative image URLs resolve against the mapped virtual host
            // and opens links in a new target.
            html += "<head><base href='http://talmerio' target='_blank'>";
            html += "<style>";
            html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            html += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            html += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            html += ".tbn{border: 0;background-color:#df7153  ;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            html += ".tbn:hover{color:#df7153;background-color:#fff;border: 2px #df7153 solid;}";
            html += ".tbn2{border: 0;background-color:#a3659c  ;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            html += ".tbn2:hover{color:#a3659c;background-color:#fff;border: 2px #a3659c solid;}";
            html += ".com{color:#5363a0;font-size:20pt;text-align:right;font-weight: bold;}";
            html += ".ctime{color:#adadad;font-size:14pt;font-weight: bold;text-align:center;}";
            html += ".note{color:#4a4a4a;font-size:14pt;font-weight: bold;}";
            html += ".gold{color:#fa860a;font-size:20pt;font-weight: bold;text-align:right;}";
            html += ".sums{color:#5e97a5;font-size:20pt;font-weight: bold;text-align:right;}";
            html += ".rpay{color:#c400fc;font-size:14pt;font-weight: bold;}";
            html += ".pm{color:#c0d6db;font-size:20pt;font-weight: bold;}";
            html += ".pmc{color:#D0EAF0;font-size:14pt;font-weight: bold;}";
            html += ".pmb{background-color:#276e82;font-size:14pt;font-weight: bold;height:45px}";
            html += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += "</style>";
            html += "</head>";
            html += "<body class=bodyset oncontextmenu =\"return false\">";
            html += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            // Settled packs are listed only for filter "0" and filters from 4 upward;
            // GetNumIntNoErr parses the key for that comparison.
            if (sqlArp == "0" || SqlFunc.GetNumIntNoErr(sqlArp) >= 4)
            {
                string[] lastPack = SqliteFunc.GetOutlayLastPackTime(false);
                List<string[]> packs = SqliteFunc.GetOutlayPacks(sqlArp, false);
                int nCnt = packs.Count;
                foreach (string[] data in packs)
                {
                    // nCnt counts down, so it reaches 0 on the last pack in the list. Only that
                    // pack can offer the per-record delay button.
                    nCnt--;
                    string hstr = "";
                    hstr += "<table border=0 width=100%>";
                    hstr += "<tr><td>";
                    int[] su = new int[3] { 0, 0, 0 };
                    int n = 0;
                    bool sppRpay = false;
                    bool delayShow = false;
                    if (SqlFunc.GetNumIntNoErr(data[3]) > 0) sppRpay = true;
                    List<string[]> packDatas = SqliteFunc.GetOutlayPno(Convert.ToInt32(data[0]), false);
                    // The delay button appears only on the last pack, and only when that pack's
                    // data[3] is 0.
                    if (nCnt == 0 && SqlFunc.GetNumIntNoErr(data[3]) == 0) delayShow = true;
                    foreach (string[] data2 in packDatas)
                    {
                        // Rows with an empty id are skipped, and n numbers only the rows actually
                        // shown, starting from 1.
                        if (data2[0] == "") continue;
                        n++;
                        // su[0] totals rows whose data2[13] is "0", su[1] the others, and su[2]
                        // all of them. The pack header shows only su[2].
                        if (data2[13] == "0")
                        {
                            su[0] += SqlFunc.GetNumIntNoErr(data2[5]);
                        }
                        else
                        {
                            su[1] += SqlFunc.GetNumIntNoErr(data2[5]);
                        }
                        su[2] += SqlFunc.GetNumIntNoErr(data2[5]);
                        hstr += HtmlMakePanelPackOne(data2, n, delayShow);
                    }
                    hstr += "</td></tr>";
                    hstr += "<tr><td>" + HtmlMakePanelPnoOne(data, su, lastPack, packDatas.Count) + "</td></tr>";
                    hstr += "</table>";
                    html += hstr;
                }
            }
            // settleInfos is rebuilt with the list, so the item numbers typed into the settle
            // panel always refer to the page as last drawn.
            settleInfos.Clear();
            html += "<table border=0 width=100%>";
            html += "<tr><td>";
            int idx = 1;
            int sumToday = 0;
            foreach (string[] data in ous)
            {
                if (data[1] == "") continue;
                // Item numbers start at 1 and count only rows that are not skipped. Add throws if
                // a number were repeated, but idx increases on each added row.
                settleInfos.Add(idx, Convert.ToInt32(data[0]));
                // Running total shown in each row: amounts 100, then 250, then 50 display 100, 350
                // and 400.
                sumToday += SqlFunc.GetNumIntNoErr(data[5]);
                html += HtmlMakePanelOne(data, idx,sumToday);
                idx++;
            }
            html += "</td></tr>";
            html += "</table>";
            html += "</td></tr>";
            html += "</table>";
            // Each helper passes a record or pack id to the host object method of the same name.
            // sp opens a record, spu undoes a settlement, spp prints one, spi adds to one, spay
            // and snpay set paid and unpaid, and sk delays a record.
            html += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.FormOutlayShow(n);";
            html += "}";
            html += "async function spu(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayUnpack(n);";
            html += "}";
            html += "async function spp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayPrint(n);";
            html += "}";
            html += "async function spi(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayAdd(n);";
            html += "}";
            html += "async function spay(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlaySetPay(n);";
            html += "}";
            html += "async function snpay(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlaySetNoPay(n);";
            html += "}";
            html += "async function sk(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlaySetUnPackOne(n);";
            html += "}";
            // Hover handlers swap an image's src between its _1, _2 and _3 versions; they are
            // called with the image as this through .call(this).
            html += "function rf(){this.setAttribute('src', 'img/creport_a1_1.png');}";
            html += "function cf(){this.setAttribute('src','img/creport_a1_2.png');}";
            html += "function df(){this.setAttribute('src','img/creport_a1_3.png');}";
            html += "function rfp(){this.setAttribute('src', 'img/creport_a2_1.png');}";
            html += "function cfp(){this.setAttribute('src','img/creport_a2_2.png');}";
            html += "function dfp(){this.setAttribute('src','img/creport_a2_3.png');}";
            html += "function rfa(){this.setAttribute('src', 'img/exp_b5_1.png');}";
            html += "function cfa(){this.setAttribute('src','img/exp_b5_2.png');}";
            html += "function dfa(){this.setAttribute('src','img/exp_b5_3.png');}";
            html += "function rfs(){this.setAttribute('src', 'img/exp_b6_1.png');}";
            html += "function cfs(){this.setAttribute('src','img/exp_b6_2.png');}";
            html += "function dfs(){this.setAttribute('src','img/exp_b6_3.png');}";
            html += "function rfk(){this.setAttribute('src', 'img/exp_b7_1.png');}";
            html += "function cfk(){this.setAttribute('src','img/exp_b7_2.png');}";
            html += "function dfk(){this.setAttribute('src','img/exp_b7_3.png');}";
            html += HtmlFunc.GetScriptBind();
            html += HtmlFunc.GetScriptImgBn();
            // Once the page has loaded, it scrolls to the bottom so the newest unsettled rows are
            // visible.
            html += "document.addEventListener(\"DOMContentLoaded\", function() {window.scrollTo(0, document.body.scrollHeight);});";
            html += "</script>";
            html += "</body></html>";

            return html;
        }
        
        private string HtmlMakePanelOne(string[] arps, int nIdx, int sums)
        {
            // Every field is HTML-encoded in place, so the caller's array is changed. Empty fields
            // become a single space, which keeps the Trim() checks below working.
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "") arps[i] = " ";
                else arps[i] = WebUtility.HtmlEncode(arps[i]);
            }
            int mode = Convert.ToInt32(arps[1]);
            string str = "<table border=0 width=100%><tr><td  class=tdw> ";
            str += "<table border=0 width=100%><tr>";
            // Records whose arps[13] is "1" get the tbn2 button style instead of tbn. Either
            // button calls sp with the record id.
            if (arps[13] == "1")
            {
                str += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            }
            else
            {
                str += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            }
            // The second column depends on the mode: the company name with a fixed label for mode
            // 0, the company name with the code or pay-type label for mode 1, a fixed label with
            // the code or a receipt label for mode 2, and a fixed label for mode 3, followed by
            // the month and day.
            if (arps[1] == "0")
            {
                str += "<td width=196px><font class=com>" + arps[12] + "</font>" +
                      "<br><font class=note>帳戶扣款";
            }
            else if (arps[1] == "1")
            {
                str += "<td width=196px><font class=com>" + arps[12] + "</font>" +
                      "<br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    switch (arps[8])
                    {
                        case "0":
                            str += "現金";
                            break;
                        case "1":
                            str += "繳款單";
                            break;
                        case "2":
                            str += "匯款";
                            break;
                        case "3":
                            str += "自動扣款";
                            break;
                    }
                }
                else
                {
                    str += arps[9];
                }
            }
            else if (arps[1] == "2")
            {
                str += "<td width=196px><font class=com>其他支出</font>" +
                      "<br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    str += "收據";
                }
                else
                {
                    str += arps[9];
                }
            }
            else if (arps[1] == "3")
            {
                str += "<td width=196px><font class=com>預支款</font>" +
                      "<font class=note>";
            }
            str += "<br>" + SqlFunc.TimeToRocMD(arps[4]) + "</font></td>";

            str += "<td width=2px class=barw></td>";

            str += "<td width=460px class=note>";

            // Id whose notes are listed: the record itself when arps[11] is "0", otherwise the id
            // in arps[11].
            int idOne = 0;
            if (arps[11] == "0")
            {
                idOne = Convert.ToInt32(arps[0]);
            }
            else
            {
                idOne = Convert.ToInt32(arps[11]);
            }
            str += arps[3];
            // In this list arps[14] "1" adds the red paid mark.
            if (arps[14] == "1") str += "<font color=#e00000>(已付款)</font>";
            str += "<br>";
            // Mode-1 rows list each note as "content(amount)", one per line, with arps[10] below
            // in the installment style. Other modes show arps[10] as plain text.
            if (arps[1] == "1")
            {
                Dictionary<int, string[]> notes = SqliteFunc.GetOuylayOneNote(idOne);
                string ns = "";
                foreach (KeyValuePair<int, string[]> kp in notes)
                {
                    if (ns.Length > 0) ns += "<br>";
                    ns += WebUtility.HtmlEncode(kp.Value[0]) + "(" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(kp.Value[1]), false) + ")";
                }
                str += ns;
                if (arps[10].Length > 0)
                {
                    str += "<br><font class=rpay>" + arps[10] + "</font>";
                }
            }
            else
            {
                str += arps[10];
            }

            str += "</td>";
            // The amount column formats arps[5] with GetNumTag, and the last column shows the
            // running total passed in by HmtlMake as a plain number.
            str += "<td width=130px class=gold>" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(arps[5]), false) + "</td>";
            str += "<td width=2px class=barw></td>";
            str += "<td width=200px class=sums>" + sums.ToString() + "</td>";
            str += "</tr></table>";
            str += "</td></tr></table>";
            return str;
        }
        /// <summary>
        /// Builds one row of a settled pack. It follows HtmlMakePanelOne with different column
        /// meanings: arps[15] picks the button style and arps[13] the paid mark. The last cell
        /// holds an optional delay button instead of a running total.
        /// </summary>
        private string HtmlMakePanelPackOne(string[] arps, int nIdx,bool showDelayBn=false)
        {
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "") arps[i] = " ";
                else arps[i] = WebUtility.HtmlEncode(arps[i]);
            }
            int mode = Convert.ToInt32(arps[1]);
            string str = "<table border=0 width=100%><tr><td  class=tdws> ";
            str += "<table border=0 width=100%><tr>";
            if (arps[15] == "1")
            {
                str += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            }
            else
            {
                str += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            }
            if (arps[1] == "0")
            {
                str += "<td width=196px><font class=com>" + arps[12] + "</font>" +
                      "<br><font class=note>帳戶扣款";
            }
            else if (arps[1] == "1")
            {
                str += "<td width=196px><font class=com>" + arps[12] + "</font>" +
                      "<br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    switch (arps[8])
                    {
                        case "0":
                            str += "現金";
                            break;
                        case "1":
                            str += "繳款單";
                            break;
                        case "2":
                            str += "匯款";
                            break;
                        case "3":
                            str += "自動扣款";
                            break;
                    }
                }
                else
                {
                    str += arps[9];
                }
            }
            else if (arps[1] == "2")
            {
                str += "<td width=196px><font class=com>其他支出</font>" +
                      "<br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    str += "收據";
                }
                else
                {
                    str += arps[9];
                }
            }
            else if (arps[1] == "3")
            {
                str += "<td width=196px><font class=com>預支款</font>" +
                      "<font class=note>";
            }
            str += "<br>" + SqlFunc.TimeToRocMD(arps[4]) + "</font></td>";

            str += "<td width=2px class=barw></td>";

            str += "<td width=460px class=note>";

            int idOne = 0;
            if (arps[11] == "0")
            {
                idOne = Convert.ToInt32(arps[0]);
            }
            else
            {
                idOne = Convert.ToInt32(arps[11]);
            }
            str += arps[3];
            if (arps[13] == "1") str += "<font color=#e00000>(已付款)</font>";
            str += "<br>";
            // cnt counts the notes listed, and only mode-1 rows have notes.
            int cnt = 0;
            if (arps[1] == "1")
            {
                Dictionary<int, string[]> notes = SqliteFunc.GetOuylayOneNote(idOne);
                string ns = "";
                bool px = true;
                foreach (KeyValuePair<int, string[]> kp in notes)
                {
                    cnt++;
                    if (ns.Length > 0) ns += "<br>";
                    ns += WebUtility.HtmlEncode(kp.Value[0]) + "(" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(kp.Value[1]), false) + ")";
                }
                str += ns;
                if (arps[10].Length > 0)
                {
                    str += "<br><font class=rpay>" + arps[10] + "</font>";
                }
            }
            else
            {
                str += arps[10];
            }

            str += "</td>";
            str += "<td width=130px class=gold>" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(arps[5]), false) + "</td>";
            str += "<td width=2px class=barw></td>";
            // The last cell is 30 px tall per note, e.g. 3 notes give 90 px. Rows without notes
            // get a height of 0 px and take the height of the other cells.
            str += "<td width=185px height=" + (cnt * 30).ToString() + "px><font style='width:85px;display: inline-block;'>&nbsp;</font>";
            // The delay button calls sk with the record id and uses the exp_b7 hover images.
            if (showDelayBn) str += " <img src=\"img/exp_b7_1.png\" onclick=\"sk(" + arps[0] + ");\"  onmouseover=\"cfk.call(this)\" onmouseout=\"rfk.call(this)\">";
            str += "</td>";
            str += "</tr></table>";
            str += "</td></tr></table>";
            return str;
        }
        /// <summary>
        /// Builds a pack header: the month from arps[2], the shown record count ns and the total
        /// sums[2], then the action images.
        /// </summary>
        private string HtmlMakePanelPnoOne(string[] arps, int[] sums, string[] lastPack, int ns)
        {
            string str = "";
            str += "<table border=0 width=100% cellpadding=0 cellspacing=0><tr><td width=90px class=pmb> ";
            str += "<font class=pm>&nbsp;" + SqlFunc.TimeToM(arps[2]).ToString() + "月</font></td>";
            str += "<td colspan=7 class=pmb>" +
                "<font class=pmc>支出結算：" + ns.ToString() + "筆  " + sums[2].ToString() + "元" +
                "</font></td>";
            // Only the pack whose date equals the latest settlement date gets the undo-settlement
            // button next to print, so settlements can only be undone from the newest one back.
            if (lastPack[0] == arps[2])
            {
                str += "<td width=450px align=right class=pmb>";
                str += " <img src=\"img/creport_a3_1.png\" onclick=\"spu(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">" +
                      " <img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
            }
            else
            {
                str += "<td width=450px align=right class=pmb>";
                str += "<img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";

            }
            str += "</td></tr></table>";
            return str;
        }
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // If initialization fails the page is never drawn, because initOk stays false.
            if (!e.IsSuccess) return;
            this.initOk = true;
            // The first page is drawn here, since every UpdateHtml call before this point returned
            // at once.
            UpdateHtml();
        }
        #endregion


    }
}
