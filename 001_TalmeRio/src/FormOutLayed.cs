/*
 * Records expenses and settles them into monthly deduction batches, with the expense list drawn as
 * generated HTML in a WebView2 control. Pop-up panels for the entry form, company picker,
 * installments, quick creation and settlement are hidden by moving them to x=10000 and shown by
 * moving them to fixed points. Image-button clicks carry string tags that handler switches parse.
 * The entry form keeps its state in shared fields (mode, record ids, company, notes) that ShowOne
 * and P1SetMode load and SaveAcc writes through SqliteFunc. Saves, deletions, settlements and
 * status changes then call UpdateHtml to rebuild the page, whose script calls back through the
 * HtmlCall host object.
 */
using TalmeRio.Properties;
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// A single instance is published through Core by the constructor. Other forms and the static
    /// SUpdateHtml reach this screen through that field instead of holding their own reference.
    /// </summary>
    public class FormOutLayed : Form
    {
        /// <summary>
        /// Holds the most recently constructed instance. SUpdateHtml builds one on demand only when
        /// forced; otherwise it skips the refresh while this is null.
        /// </summary>
        public static FormOutLayed Core;
        #region "初始化原件"
        /// <summary>
        /// Four panel1 backgrounds loaded from 9b2.zip in the order listed in the constructor.
        /// P1SetMode uses index 0 for mode 1, 1 for mode 2, 2 for mode 3 and 3 for mode 0.
        /// </summary>
        private Image[] imgBacks;
        /// <summary>
        /// Three buttons placed directly on the form. Index 0 opens the settlement panel, 1 scrolls
        /// the web list to the top and 2 scrolls it to the bottom, as dispatched by BnMainAcc.
        /// </summary>
        private ImgBn[] bns;
        // 分期控制項
        private ImgBn[] bnsRPay;
        /// <summary>
        /// Per-installment amount input on panelRPay, limited to numeric keys. RPayAcc reads it
        /// with GetValue and rejects zero or negative results.
        /// </summary>
        private TextBoxPro txsRPay;
        // 快速建立支出控制項
        private ImgBn[] bnsFast;
        /// <summary>
        /// Year/month input on panelFast. BnFastAcc first checks the raw text for a slash and a
        /// length above two, then validates the GetSaveValue form with SqlFunc.CheckDateTime.
        /// </summary>
        private TextBoxPro txsFast;
        // 廠商載入控制項
        private string[] comSave;
        /// <summary>
        /// Rebuilt by ReFreshLeft on every ShowWindow. The previous instance is disposed first so
        /// panels do not pile up on the form.
        /// </summary>
        private PanelLeft panelLeft;
        // 廠商選單控制項
        private ImgBn[] bnsOpt;
        /// <summary>
        /// Indexes into bnsOpt that also serve as click tags. 0 to 14 are the fifteen company slots
        /// of one page (three columns of five), 15 to 17 load pages 0 to 2, and 18 opens the
        /// add-company form. BnAccOpt switches on these same values after parsing the tag.
        /// </summary>
        private const int 
            FormOutLay_BNOpt0 = 0,
            FormOutLay_BNOpt1 = 1,
            FormOutLay_BNOpt2 = 2,
            FormOutLay_BNOpt3 = 3,
            FormOutLay_BNOpt4 = 4,
            FormOutLay_BNOpt5 = 5,
            FormOutLay_BNOpt6 = 6,
            FormOutLay_BNOpt7 = 7,
            FormOutLay_BNOpt8 = 8,
            FormOutLay_BNOpt9 = 9,
            FormOutLay_BNOpt10 = 10,
            FormOutLay_BNOpt11 = 11,
            FormOutLay_BNOpt12 = 12,
            FormOutLay_BNOpt13 = 13,
            FormOutLay_BNOpt14 = 14,
            FormOutLay_BNOpt15 = 15,
            FormOutLay_BNOpt16 = 16,
            FormOutLay_BNOpt17 = 17,
            FormOutLay_BNOpt18 = 18;
        // 基本控制項
        private ImgBn[] bnsAdd;
        /// <summary>
        /// Twenty-five boxes on panel1. 0 is a header, 1 to 3 are the mode-0 fields, and 4 to 21
        /// form six note rows of three boxes each: row number, description and amount at 4+3i, 5+3i
        /// and 6+3i (row 2 is 10, 11, 12). 22 shows the page, 23 the item count and 24 the amount
        /// total.
        /// </summary>
        private TextBoxPro[] txsAdd;
        /// <summary>
        /// Indexes into bnsAdd and txsAdd. BNAdd1 to BNAdd4 are the four mutually exclusive mode
        /// tabs for modes 0 to 3; 5 is the company button, 6 and 7 page the notes, 8 saves and
        /// starts a new entry, 9 saves and closes, 10 deletes, 11 opens company details and 12 is
        /// the paid toggle. Some of these constants are also used as plain numbers elsewhere:
        /// FormOutLay_BNAdd2 indexes bnsRPay, and FormOutLay_TXAdd21 serves as the x coordinate 21.
        /// </summary>
        private const int
            FormOutLay_BNAdd0 = 0,
            FormOutLay_BNAdd1 = 1,
            FormOutLay_BNAdd2 = 2,
            FormOutLay_BNAdd3 = 3,
            FormOutLay_BNAdd4 = 4,
            FormOutLay_BNAdd5 = 5,
            FormOutLay_BNAdd6 = 6,
            FormOutLay_BNAdd7 = 7,
            FormOutLay_BNAdd8 = 8,
            FormOutLay_BNAdd9 = 9,
            FormOutLay_BNAdd10 = 10,
            FormOutLay_BNAdd11 = 11,
            FormOutLay_BNAdd12 = 12,
            FormOutLay_TXAdd0 = 0,
            FormOutLay_TXAdd1 = 1,
            FormOutLay_TXAdd2 = 2,
            FormOutLay_TXAdd3 = 3,
            FormOutLay_TXAdd4 = 4,
            FormOutLay_TXAdd5 = 5,
            FormOutLay_TXAdd6 = 6,
            FormOutLay_TXAdd7 = 7,
            FormOutLay_TXAdd8 = 8,
            FormOutLay_TXAdd9 = 9,
            FormOutLay_TXAdd10 = 10,
            FormOutLay_TXAdd11 = 11,
            FormOutLay_TXAdd12 = 12,
            FormOutLay_TXAdd13 = 13,
            FormOutLay_TXAdd14 = 14,
            FormOutLay_TXAdd15 = 15,
            FormOutLay_TXAdd16 = 16,
            FormOutLay_TXAdd17 = 17,
            FormOutLay_TXAdd18 = 18,
            FormOutLay_TXAdd19 = 19,
            FormOutLay_TXAdd20 = 20,
            FormOutLay_TXAdd21 = 21,
            FormOutLay_TXAdd22 = 22,
            FormOutLay_TXAdd23 = 23,
            FormOutLay_TXAdd24 = 24; 
        
        // 支出金額 控制項
        private TextBoxPro[] txsAddB;
        /// <summary>
        /// Mode 1 fields: 0 item, 1 payment-type text filled from the company's pay type, 2 an
        /// upper-cased code, 3 date, and 4 the amount. The amount shows either the notes total or
        /// "installment/total", and its text is always written by code, never typed.
        /// </summary>
        private const int
            FormOutLay_TXAddB0 = 0,
            FormOutLay_TXAddB1 = 1,
            FormOutLay_TXAddB2 = 2,
            FormOutLay_TXAddB3 = 3,
            FormOutLay_TXAddB4 = 4; 

        // 支出現金 控制項
        private TextBoxPro[] txsAddC;
        /// <summary>
        /// Mode 2 fields: 0 item, 1 the fixed read-only text 現金, 2 code, 3 date and 4 amount.
        /// SaveAcc stores the amount in both s[4] and s[6] and refuses zero.
        /// </summary>
        private const int
            FormOutLay_TXAddC0 = 0,
            FormOutLay_TXAddC1 = 1,
            FormOutLay_TXAddC2 = 2,
            FormOutLay_TXAddC3 = 3,
            FormOutLay_TXAddC4 = 4; 

        // 其他支出 控制項
        private TextBoxPro[] txsAddD;
        /// <summary>
        /// D0 (item) and D1 (amount) belong to mode 3. D2 is the large memo box shown in modes 0, 2
        /// and 3 and hidden in mode 1, where the note rows take its place.
        /// </summary>
        private const int
            FormOutLay_TXAddD0 = 0,
            FormOutLay_TXAddD1 = 1,
            FormOutLay_TXAddD2 = 2;
        // 結算控制項
        private System.Windows.Forms.TextBox[] txsSettle;
        // 結算控制項
        private ImgBn bnsSettle;
        /// <summary>
        /// bnsSettle (tag "0") runs SavePack and bnsSettleX (tag "1") only hides panelSettle;
        /// bnSettleAcc dispatches both. Their companion txsSettle holds the settlement month in [0]
        /// and, in [1], the last list number to include.
        /// </summary>
        private ImgBn bnsSettleX;
        #endregion

        #region "各種變數"
        /// <summary>
        /// Selected company id, or -1 when none is selected. SaveAcc refuses modes 0 and 1 while it
        /// is negative, and the company-detail button passes it to FormCompanyAdd.ShowOne.
        /// </summary>
        private int comIdxNow = -1;
        /// <summary>
        /// Pay-type code of the selected company as text; OptCompany maps "0" to "3" to their
        /// labels. SaveAcc stores it in s[7] for mode 1. It is "-1" when nothing is picked.
        /// </summary>
        private string comPayTypeNow = "-1";
        /// <summary>
        /// Record id that a mode-1 save overwrites when canEdit is set. For an installment row,
        /// ShowOne points this at the record named in vs[12] rather than the row itself.
        /// </summary>
        private int idxMainNow = -1;
        /// <summary>
        /// Id of the record opened by ShowOne, or -1 for a fresh entry. DelAcc deletes it, and
        /// saves in modes 0, 2 and 3 target it when isReadMode is set.
        /// </summary>
        private int IdxNow = -1;
        /// <summary>
        /// Settlement batch that new records attach to. It stays -1 until AddOne sets it and is
        /// passed unchanged to every SaveOutLay call after that.
        /// </summary>
        private int idxPack = -1;
        /// <summary>
        /// Current entry mode as set by P1SetMode. SaveAcc branches on it to decide which boxes
        /// make up the record.
        /// </summary>
        private int p1ModeNow = -1;
        /// <summary>
        /// notePageNow is the zero-based notes page (0 to 3, six rows each, so keys 1 to 24).
        /// notePageSum counts the pages reached. rpay is the per-installment amount, 0 when not
        /// split. sumMoney is the notes total recomputed by SaveNote. isc comes from vs[14] and is
        /// sent back in s[11].
        /// </summary>
        private int notePageNow = 0,notePageSum = 1,rpay = 0,sumMoney = 0,isc = 0;
        /// <summary>
        /// isReadMode is set while an existing record is open and blocks the mode tabs. canEdit
        /// gates the company picker and the Leave handlers that copy note boxes into notes.
        /// </summary>
        private bool isReadMode = false, canEdit = false;
        /// <summary>
        /// Mirror of vs[13] for the open record. BnAccAdd uses it to restore the paid toggle after
        /// any click, so the toggle cannot be changed from this panel.
        /// </summary>
        private bool isOptedForIsPay = false;

        /// <summary>
        /// List filter passed to GetOuylayList and GetOutlayPacks, set from the key of the
        /// left-panel tag that was clicked. The values "0" and "4" also make HmtlMake render
        /// settled batches above the open list.
        /// </summary>
        private string sqlArp = "0";
        #endregion

        #region "字典轉換"
        /// <summary>
        /// Maps the 1-based number shown beside each unsettled row to that row's record id.
        /// HmtlMake rebuilds it on every render, so the numbers typed into the settlement panel
        /// refer to the list currently displayed.
        /// </summary>
        Dictionary<int,System.Int32> settleInfos = new Dictionary<int, System.Int32>();
        #endregion

        /// <summary>
        /// Display positions for panel1, panelOpt, panelRPay and panelFast. Hiding moves a panel to
        /// x=10000, so whether a panel shows depends on which position it was given last.
        /// </summary>
        Point posP1 = new Point(267 , 294);
        Point posOpt = new Point(700, 300);
        Point posRPay = new Point(500, 320);
        Point posFast = new Point(1485, 475);
        /// <summary>
        /// Mode-1 note rows keyed by 1-based row number (page*6 + row + 1), each holding
        /// [description, amount as integer text]. SaveNote fills it from the boxes; NoteUp and
        /// NoteNext draw from it.
        /// </summary>
        Dictionary<int, string[]> notes = new Dictionary<int, string[]>();

        /// <summary>
        /// Becomes true only after WebView2 reports a successful initialization. UpdateHtml returns
        /// early until then because CoreWebView2 is not yet usable.
        /// </summary>
        bool initOk = false;

        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and its descendants bottom-to-top through
        /// an off-screen buffer. This limits flicker when the many overlapping image buttons and
        /// panels are moved in and out of view.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// Build order matters. The designer controls must exist before the Init* methods add
        /// children to panel1, panelOpt and panelSettle, and those children must exist before
        /// PanelRight.Init and OptPage touch them. WebView2 is only started here; the first page is
        /// drawn by the initialization handler.
        /// </summary>
        public FormOutLayed()
        {
            InitializeComponent();
            // The returned task is not awaited. wv1_CoreWebView2InitializationCompleted runs when
            // it finishes, sets initOk and performs the first UpdateHtml.
            wv1.EnsureCoreWebView2Async(null, null);
            Core= this;
            // ToolFunc supplies both the form's AutoScaleDimensions and the WebView2 zoom factor,
            // so the pixel positions used below and the web list follow the configured scaling.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            InitAdd();
            InitAddB();
            InitAddC();
            InitAddD();
            
            InitOpt();
            InitSettlePanel();
            imgBacks = ResBoxLoader.LoadImgs(new string[] { "exp_back1", "exp_back2", "exp_back3", "exp_back7" }, "9b2.zip");
            // Only the values 0, 1 and 2 of these constants matter here. Each button's tag is its
            // index, which BnMainAcc parses back with Convert.ToInt32.
            bns = new ImgBn[3];
            bns[(int)FormOutLay_BNAdd0] = new ImgBn("exp_b8"
                    , new Size(120, 78)
                    , new Point(1485, 10));
            bns[(int)FormOutLay_BNAdd1] = new ImgBn("inc_a6"
                    , new Size(40, 40)
                    , new Point(1485, 800));
            bns[(int)FormOutLay_BNAdd2] = new ImgBn("inc_a5"
                    , new Size(40, 40)
                    , new Point(1485, 850));
            // Each button group follows the same sequence: ResBox.Clear, ImgBnAdd for each button,
            // ImgBnRun with the group's own archive, then ImgBnInit. This group loads from 9a.zip.
            ResBox.Clear();
            for (int i = 0; i < 3; i++)
            {
                bns[i].SetEvent(this.BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }

            ResBox.ImgBnRun("9a.zip");
            ResBox.ImgBnInit();

            // The same box factory and layout are used for txsFast below. Both sit at (66, 72)
            // inside their own panel, so they do not collide.
            txsRPay = ToolUI.MakeTextBoxPro(new Size(150, 25), new Point(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            txsRPay.Init(0, "", KeyPressType.NumKeyPress, true);
            this.panelRPay.Controls.Add(txsRPay.txtBox);
            bnsRPay = new ImgBn[3];
            bnsRPay[(int)0] = new ImgBn("public_b1"
                    , new Size(50, 28)
                    , new Point(211, 1));
            bnsRPay[(int)1] = new ImgBn("public_b10"
                    , new Size(160, 50)
                    , new Point(62, 150));
            bnsRPay[(int)2] = new ImgBn("exp_a5"
                    , new Size(130, 36)
                    , new Point(300, 300));
            // bnsRPay[2] is the button that opens panelRPay. It lives on panel1 rather than
            // panelRPay, so the loop below only places indexes 0 and 1 and this one is added to
            // panel1 separately.
            bnsRPay[(int)2].BackColor = Color.Transparent;
            ResBox.Clear();
            for (int i = 0; i < 2; i++)
            {
                bnsRPay[i].SetEvent(this.BnRPayAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsRPay[i]);
                this.panelRPay.Controls.Add(bnsRPay[i]);
            }
            // Its tag "2" makes BnRPayAcc call SaveNote before showing the panel, so sumMoney is
            // current when the installment is entered.
            bnsRPay[2].SetEvent(this.BnRPayAcc, 2.ToString());
            ResBox.ImgBnAdd(ref bnsRPay[2]);
            this.panel1.Controls.Add(bnsRPay[2]);

            ResBox.ImgBnRun("9rp.zip");
            ResBox.ImgBnInit();


            txsFast = ToolUI.MakeTextBoxPro(new Size(150, 25), new Point(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 10, 0, 0);
            // Uses year-month key filtering. BnFastAcc validates the value again before creating
            // anything.
            txsFast.Init(1, "", KeyPressType.YearMonthKeyPress, true, true);
            this.panelFast.Controls.Add(txsFast.txtBox);
            bnsFast = new ImgBn[2];
            bnsFast[(int)0] = new ImgBn("public_b1"
                    , new Size(50, 28)
                    , new Point(211, 1));
            bnsFast[(int)1] = new ImgBn("public_b15"
                    , new Size(160, 50)
                    , new Point(62, 150));
            ResBox.Clear();
            for (int i = 0; i < 2; i++)
            {
                bnsFast[i].BackColor = Color.Transparent;
                bnsFast[i].SetEvent(this.BnFastAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsFast[i]);
                this.panelFast.Controls.Add(bnsFast[i]);
            }

            ResBox.ImgBnRun("9k.zip");
            ResBox.ImgBnInit();

            // PanelRight is initialized here and again on each ShowWindow, pointing it at this
            // form both times.
            PanelRight.Init(this);
            // Preloads company page 0 into the selector buttons without showing panelOpt.
            // isShow=false keeps the panel where it is.
            OptPage(0, false);


            // Final pop-up sizes are set after the Init* methods have placed their children. Every
            // pop-up is then parked at x=10000 until a handler moves it to its display position.
            this.panel1.Size =  new Size(1386, 452);
            this.panel1.Location = new Point(10000, 0);
            this.panelRPay.Size =  new Size(262, 241);
            this.panelRPay.Location = new Point(10000, 0);
            
            this.panelOpt.Size =  new Size(526, 346);
            this.panelOpt.Location = new Point(10000, 0);
            this.panelFast.Size =  new Size(262, 241);
            this.panelFast.Location = new Point(10000, 0);
        }

        /// <summary>
        /// Rebuilds the left filter panel. Each tag's key is handed back as t to BnLeftAcc when
        /// clicked and becomes sqlArp.
        /// </summary>
        public void ReFreshLeft()
        {
            if (panelLeft != null) panelLeft.Dispose();
            Dictionary<int, string> tags = new Dictionary<int, string>();
            tags.Add(1, "本月未結");
            tags.Add(2, "廠商");
            tags.Add(3, "其他");
            tags.Add(0, "前一月");
            tags.Add(4, "前三月");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(tags, this.BnLeftAcc);
            this.Controls.Add(panelLeft);
        }
        /// <summary>
        /// Round-trips the tag through int so sqlArp always holds a plain integer string. A
        /// non-numeric tag would make Convert.ToInt32 throw.
        /// </summary>
        private void BnLeftAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            sqlArp = n.ToString();
            UpdateHtml();
        }

        /// <summary>
        /// Hides by moving off-screen rather than calling Hide, so the form stays shown and the
        /// WebView2 keeps its current page.
        /// </summary>
        public void CloseAll()
        {
            this.Location = new Point(10000, 0);
        }

        /// <summary>
        /// Moves the form to its working position below the top area, then rebuilds the left panel
        /// and reinitializes PanelRight on each display.
        /// </summary>
        public void ShowWindow()
        {
            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();
            ReFreshLeft();
            PanelRight.Init(this);
        }

        /// <summary>
        /// Handles the three form-level buttons by their index tag: 0 opens settlement, 1 and 2 run
        /// scroll scripts in the page.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: SettleAcc();break;
                // ExecuteScriptAsync is not awaited. The scroll happens whenever the page
                // processes the script.
                case 1: string script1 = @"window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(script1);
                    break;
                case 2: string script2 = @"window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(script2);break;
            }
        }

        /// <summary>
        /// Tag 0 closes the quick-create panel. Tag 1 validates a year/month, confirms, and asks
        /// SqliteFunc to generate the month's company expenses in one step.
        /// </summary>
        private void BnFastAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0 :
                    panelFast.Location = new System.Drawing.Point(10000, 0) ;
                    break;
                case 1 :
                    /* 快速建立支出 */
                    string v0 = txsFast.Text; ;
                    // A cheap shape check before the confirmation dialog: text of two characters
                    // or fewer, or text without a slash, is rejected. For example "11" fails here,
                    // while "12/05" moves on to the full date check.
                    if (v0.Length <= 2 || !v0.Contains("/")) {
                        FormAlert.Show("請輸入正確年月份!!", true);
                        return;
                    }
                    string contentFast = "確定要快速建立合約支出?";
                    DialogResult resultFast = FormAlert.Show(contentFast, false);
                    if (resultFast == DialogResult.No) return;

                    string msgs;
                    // The stored form of the value, not the displayed text, is what CheckDateTime
                    // validates and AutoMakeComOutLays receives.
                    string v1 = txsFast.GetSaveValue();
                    if (!SqlFunc.CheckDateTime(v1)) {
                        FormAlert.Show("請輸入正確年月份!!", true);
                        return;
                    }
                    // A negative result means failure. Otherwise msgs carries a summary that is
                    // shown as is before both this list and the balance screen are refreshed.
                    int rsSum = SqliteFunc.AutoMakeComOutLays(v1, out msgs);
                    if (rsSum < 0)
                    {
                        FormAlert.Show("快速產生資料失敗!!", true);
                        return;
                    }
                    else {
                        FormAlert.ShowMsg(msgs, true);
                        this.UpdateHtml();
                        // The balance screen is refreshed only if it has already been created.
                        if (FormCBalance.Core != null) FormCBalance.Core.UpdateHtml();
                        panelFast.Location = new System.Drawing.Point(10000, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Tag 0 closes panelRPay, 1 confirms and applies the split, and 2 opens the panel after
        /// saving the notes. The confirmation text warns that a split cannot be modified
        /// afterwards.
        /// </summary>
        private void BnRPayAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    panelRPay.Location = new System.Drawing.Point(10000, 0);
                    break;
                case 1:
                    if (FormAlert.Show("分期之後將無法修改，確定分期?", false) == DialogResult.No)
                    {
                        return;
                    }
                    RPayAcc();
                    break;
                // SaveNote runs first so sumMoney matches the notes on screen. RPayAcc compares
                // the entered installment against that total.
                case 2: SaveNote(); panelRPay.Location = this.posRPay;panelRPay.BringToFront(); break;
                case 3:
                    SaveNote();
                    UnRPayAcc();
                    break;
            }

        }
        /// <summary>
        /// Validates the installment against the notes total. For example, with sumMoney 1200 an
        /// entry of 300 is accepted, 1200 or more is refused, and 0 or non-numeric input is refused
        /// first. On success it stores rpay and hides both the panel and the split button.
        /// </summary>
        private void RPayAcc()
        {
            int n = SqlFunc.GetNumIntNoErr(txsRPay.GetValue()); 
            if (n <= 0)
            {
                FormAlert.Show("請先輸入 單筆分期金額!!", true);
            }
            else
            {
                if (sumMoney <= 0)
                {
                    FormAlert.Show("總金額不得分期!!", true);
                }
                else if (n >= sumMoney)
                {
                    FormAlert.Show("不可大於總金額!!", true);
                }
                else
                {
                    // The amount box becomes the two GetNumTag values joined by a slash,
                    // installment first and total second, and is made read-only.
                    string s = SqlFunc.GetNumTag(n, false) + "/" + SqlFunc.GetNumTag(sumMoney ,false);
                    txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly(s);
                    rpay = n;
                    // bnsRPay[FormOutLay_BNAdd2] is bnsRPay[2], the split button on panel1. Hiding
                    // it prevents a second split until UnRPayAcc shows it again.
                    bnsRPay[FormOutLay_BNAdd2].Visible = false;
                    panelRPay.Location = new System.Drawing.Point(10000, 0);
                }
            }
        }
        /// <summary>
        /// Reverses RPayAcc on screen only: the split button returns, the amount box shows the
        /// plain total, and rpay goes back to 0 so SaveNote and SaveAcc treat the entry as unsplit.
        /// </summary>
        private void UnRPayAcc()
        {
            bnsRPay[FormOutLay_BNAdd2].Visible = true;
            txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly(SqlFunc.GetNumTag(sumMoney, false));
            rpay = 0;
        }

        /// <summary>
        /// Opens record n in panel1. vs comes from GetOutlayOne and vS from GetComInfo for the
        /// company in vs[2]. P1SetMode runs first and resets IdxNow, idxMainNow, isReadMode,
        /// canEdit and the visible boxes, so the assignments below must come after it.
        /// </summary>
        public void ShowOne(int n)
        {
            // Fields read below: vs[1] mode, vs[2] company id, vs[3] item, vs[4] date, vs[5]
            // amount, vs[6] installment amount (above 0 means split), vs[7] the figure shown after
            // the slash, vs[8] pay type, vs[9] code, vs[10] memo, vs[12] the record that owns the
            // notes, vs[13] paid flag and vs[14] isc.
            string[] vs = SqliteFunc.GetOutlayOne(n);
            string[] vS = SqliteFunc.GetComInfo(Convert.ToInt32(vs[2]));
            int pMode = Convert.ToInt32(vs[1]);
            comIdxNow = Convert.ToInt32(vs[2]);
            P1SetMode(pMode);
            // idxMainNow and isReadMode are set after P1SetMode because that call has just reset
            // them to -1 and false.
            idxMainNow = n;
            isReadMode = true;
            // All four mode tabs are hidden, and only the record's own tab is shown again in the
            // branches below, so an opened record cannot be switched to another mode.
            bnsAdd[FormOutLay_BNAdd1].Visible = false;
            bnsAdd[FormOutLay_BNAdd2].Visible = false;
            bnsAdd[FormOutLay_BNAdd3].Visible = false;
            bnsAdd[FormOutLay_BNAdd4].Visible = false;
            canEdit = true;
            if (vs[11] == "1") canEdit = false;
            if (vs[15] == "1") canEdit = false;
            canEdit = false;
            if (pMode != 0)
                if (vs[13] == "1") canEdit = false;
            // isc is read after P1SetMode, which zeroes it, so the record's value survives into
            // the next save.
            isc = SqlFunc.GetNumIntNoErr(vs[14]);

            // Read-only branch: each field is filled with SetValueAndReadOnly, and
            // save-and-continue, save-and-close, delete and the split button are hidden at the
            // end.
            if (!canEdit)
            {
                if (pMode == 0)
                {
                    this.bnsAdd[FormOutLay_BNAdd1].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd1].SetOpted();

                    this.txsAdd[FormOutLay_TXAdd1].SetValueAndReadOnly(vs[3]);
                    this.txsAdd[FormOutLay_TXAdd2].SetValueAndReadOnly( SqlFunc.TimeToRocYMD(vs[4]) );
                    this.txsAdd[FormOutLay_TXAdd3].SetValueAndReadOnly( vs[5] );

                    this.txsAddD[FormOutLay_TXAddD2].SetValueAndReadOnly(vs[10]);
                    this.bnsAdd[FormOutLay_BNAdd11].Visible = true;
                }
                else if (pMode == 1)
                {
                    this.bnsAdd[FormOutLay_BNAdd2].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd2].SetOpted();

                    this.txsAddB[FormOutLay_TXAddB0].SetValueAndReadOnly(vs[3]);
                    // Pay-type codes "0" to "3" map to 現金, 繳款單, 匯款 and 自動扣款. Any other code leaves
                    // the box with its previous text.
                    switch(vs[8])
                    {
                        case "0": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("現金");break;
                        case "1": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("繳款單"); break;
                        case "2": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("匯款"); break;
                        case "3": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("自動扣款"); break;
                    }

                    this.txsAddB[FormOutLay_TXAddB2].SetValueAndReadOnly(vs[9]);
                    this.txsAddB[FormOutLay_TXAddB3].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(vs[4]));
                    // Notes may belong to another record. For a split row (vs[6] above 0) they are
                    // read from vs[12], falling back to n itself when vs[12] is 0.
                    int dn = n;
                    if (SqlFunc.GetNumIntNoErr(vs[6]) > 0)
                    {
                        string ok = SqlFunc.GetNumTag(vs[5] , false) + "/" + SqlFunc.GetNumTag(vs[7], false);
                        this.txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly(ok);

                        dn = Convert.ToInt32(vs[12]);
                        if (dn == 0) dn = n;
                    }
                    else
                    {
                        this.txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly(vs[5]);
                    }

                    // notes is replaced by the dictionary GetOuylayOneNote returns. NoteUp then
                    // draws page notePageNow, which P1SetMode reset to 0 for mode 1, before the
                    // rows are locked.
                    notes.Clear();
                    notes = SqliteFunc.GetOuylayOneNote(dn);
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = "";
                        this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = "";
                    }
                    NoteUp();
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[FormOutLay_TXAdd5 + i * 3].ReadOnly = true;
                        this.txsAdd[FormOutLay_TXAdd6 + i * 3].ReadOnly = true;
                    }

                    this.bnsAdd[FormOutLay_BNAdd11].Visible = true;
                    
                }
                else if (pMode == 2)
                {
                    this.bnsAdd[FormOutLay_BNAdd3].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd3].SetOpted();

                    this.txsAddC[FormOutLay_TXAddC0].SetValueAndReadOnly(vs[3]);
                    this.txsAddC[FormOutLay_TXAddC1].SetValueAndReadOnly( "現金");
                    this.txsAddC[FormOutLay_TXAddC2].SetValueAndReadOnly( vs[9]);
                    this.txsAddC[FormOutLay_TXAddC3].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(vs[4]));
                    this.txsAddC[FormOutLay_TXAddC4].SetValueAndReadOnly(vs[5]);

                    this.txsAddD[FormOutLay_TXAddD2].SetValueAndReadOnly(vs[10]);
                    this.bnsAdd[FormOutLay_BNAdd11].Visible = false;
                }
                else if (pMode == 3)
                {
                    this.bnsAdd[FormOutLay_BNAdd4].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd4].SetOpted();

                    this.txsAddD[FormOutLay_TXAddD0].SetValueAndReadOnly(vs[3]);
                    this.txsAddD[FormOutLay_TXAddD1].SetValueAndReadOnly(vs[5]);
                    this.txsAddD[FormOutLay_TXAddD2].SetValueAndReadOnly(vs[10]);
                    this.bnsAdd[FormOutLay_BNAdd11].Visible = false;
                } 
                // The company button is labelled with vS[2] from GetComInfo rather than with
                // anything from the selector.
                this.bnsAdd[FormOutLay_BNAdd5].SetLabelText(vS[2]);
                this.bnsAdd[FormOutLay_BNAdd8].Visible = false;
                this.bnsAdd[FormOutLay_BNAdd9].Visible = false;
                this.bnsAdd[FormOutLay_BNAdd10].Visible = false;
                this.bnsRPay[FormOutLay_BNAdd2].Visible = false;
            }else
            {
                if (pMode == 0)
                {
                    this.bnsAdd[FormOutLay_BNAdd1].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd1].SetOpted();

                    this.txsAdd[FormOutLay_TXAdd1].SetValueAndNotReadOnly(vs[3]);
                    this.txsAdd[FormOutLay_TXAdd2].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(vs[4]));
                    this.txsAdd[FormOutLay_TXAdd3].SetValueAndNotReadOnly(vs[5]);

                    this.txsAddD[FormOutLay_TXAddD2].SetValueAndNotReadOnly(vs[10]);
                    this.bnsAdd[FormOutLay_BNAdd11].Visible = true;
                }
                else if (pMode == 1)
                {
                    this.bnsAdd[FormOutLay_BNAdd2].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd2].SetOpted();

                    this.txsAddB[FormOutLay_TXAddB0].SetValueAndNotReadOnly(vs[3]);
                    switch (vs[8])
                    {
                        case "0": this.txsAddB[FormOutLay_TXAddB1].SetValueAndNotReadOnly("現金"); break;
                        case "1": this.txsAddB[FormOutLay_TXAddB1].SetValueAndNotReadOnly("繳款單"); break;
                        case "2": this.txsAddB[FormOutLay_TXAddB1].SetValueAndNotReadOnly("匯款"); break;
                        case "3": this.txsAddB[FormOutLay_TXAddB1].SetValueAndNotReadOnly("自動扣款"); break;
                    }

                    this.txsAddB[FormOutLay_TXAddB2].SetValueAndNotReadOnly(vs[9]);
                    this.txsAddB[FormOutLay_TXAddB3].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(vs[4]));

                    int dn = n;
                    // rpay is restored from vs[6]. A later SaveNote therefore keeps showing
                    // installment/total, and SaveAcc sends the same installment back.
                    rpay = SqlFunc.GetNumIntNoErr(vs[6]);
                    if ( rpay > 0)
                    {
                        string ok = SqlFunc.GetNumTag(vs[5], false) + "/" + SqlFunc.GetNumTag(vs[7], false) ;
                        this.txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly(ok);

                        dn = Convert.ToInt32(vs[12]);
                        // idxMainNow is redirected to the record that owns the notes, so a mode-1
                        // save writes to that record rather than to the row that was clicked.
                        this.idxMainNow = dn;
                        if (dn == 0)
                        {
                            dn = n;
                            this.idxMainNow = dn;
                        }
                    }
                    else
                    {
                        this.txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly(vs[5]);
                    }

                    notes.Clear();
                    notes = SqliteFunc.GetOuylayOneNote(dn);
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = "";
                        this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = "";
                    }
                    NoteUp();
                    for (int i = 0; i < 6; i++)
                    {
                        this.txsAdd[FormOutLay_TXAdd5 + i * 3].ReadOnly = false;
                        this.txsAdd[FormOutLay_TXAdd6 + i * 3].ReadOnly = false;
                    }

                    this.bnsAdd[FormOutLay_BNAdd11].Visible = true;

                }
                else if (pMode == 2)
                {
                    this.bnsAdd[FormOutLay_BNAdd3].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd3].SetOpted();

                    this.txsAddC[FormOutLay_TXAddC0].SetValueAndNotReadOnly(vs[3]);
                    this.txsAddC[FormOutLay_TXAddC1].SetValueAndNotReadOnly("現金");
                    this.txsAddC[FormOutLay_TXAddC2].SetValueAndNotReadOnly(vs[9]);
                    this.txsAddC[FormOutLay_TXAddC3].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(vs[4]));
                    this.txsAddC[FormOutLay_TXAddC4].SetValueAndNotReadOnly(vs[5]);

                    this.txsAddD[FormOutLay_TXAddD2].SetValueAndNotReadOnly(vs[10]);
                    this.bnsAdd[FormOutLay_BNAdd11].Visible = false;
                }
                else if (pMode == 3)
                {
                    this.bnsAdd[FormOutLay_BNAdd4].Visible = true;
                    this.bnsAdd[FormOutLay_BNAdd4].SetOpted();

                    this.txsAddD[FormOutLay_TXAddD0].SetValueAndNotReadOnly(vs[3]);
                    this.txsAddD[FormOutLay_TXAddD1].SetValueAndNotReadOnly(vs[5]);
                    this.txsAddD[FormOutLay_TXAddD2].SetValueAndNotReadOnly(vs[10]);
                    this.bnsAdd[FormOutLay_BNAdd11].Visible = false;
                }
                this.bnsAdd[FormOutLay_BNAdd5].SetLabelText(vS[2]);
                this.bnsAdd[FormOutLay_BNAdd8].Visible = false;
                this.bnsAdd[FormOutLay_BNAdd9].Visible = false;
                // Delete becomes available for an editable record, while save-and-continue and
                // save-and-close start hidden.
                this.bnsAdd[FormOutLay_BNAdd10].Visible = true;

                this.bnsRPay[FormOutLay_BNAdd2].Visible = false;

                // Split records keep the split button hidden. Unsplit records get save-and-close
                // back, and the split button returns only in mode 1.
                if (SqlFunc.GetNumIntNoErr(vs[6]) > 0) {
                    this.bnsRPay[FormOutLay_BNAdd2].Visible = false;
                }else
                {
                    this.bnsAdd[FormOutLay_BNAdd9].Visible = true;
                    if (pMode == 1)
                    {
                        this.bnsRPay[FormOutLay_BNAdd2].Visible = true;
                    }
                }
            }

            // Syncs the paid toggle and isOptedForIsPay with vs[13]. BnAccAdd later restores the
            // toggle from this flag after any click.
            if (vs[13] == "1")
            {
                isOptedForIsPay = true;
                this.bnsAdd[FormOutLay_BNAdd12].SetOpted();
            }
            else
            {
                isOptedForIsPay = false;
                this.bnsAdd[FormOutLay_BNAdd12].SetOptNot();
            }

            if (vs[11] == "1")
            {
                bnsAdd[FormOutLay_BNAdd12].SetHoldBaseMode(false);
            }
            else
            {
                bnsAdd[FormOutLay_BNAdd12].SetHoldBaseMode(false);
            }
            // The toggle is synced above but stays hidden for both read-only and editable records.
            bnsAdd[FormOutLay_BNAdd12].Visible = false; 
            // IdxNow is assigned last because P1SetMode cleared it at the start. DelAcc and the
            // mode 0, 2 and 3 saves rely on it.
            IdxNow = n;
            // The panel is shown at posP1 and brought to the front so it covers the web list.
            this.panel1.Location = posP1;
            this.panel1.BringToFront();

        }

        /// <summary>
        /// Applies selector slot n. An empty name marks an unused slot and clears the selection
        /// (comIdxNow -1, comPayTypeNow "-1", blank pay-type box). Otherwise it takes the id, name
        /// and pay type from the slot's arp. Both paths close panelOpt.
        /// </summary>
        private void OptCompany(int n)
        {
            this.comSave = this.bnsOpt[n].GetArp();
            if (this.comSave[1] == "")
            {
                comIdxNow = -1;
                comPayTypeNow = "-1";
                this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("");
                panelOpt.Location = new System.Drawing.Point(10000, 0);
            }
            else
            {
                this.comIdxNow = SqlFunc.GetNumIntNoErr(this.comSave[0]);
                this.bnsAdd[FormOutLay_BNAdd5].SetLabelText(this.comSave[1]);
                this.comPayTypeNow = this.comSave[2];
                // The company's pay-type code fills the mode-1 pay-type box read-only, so the user
                // cannot type a different type.
                switch (this.comPayTypeNow)
                {
                    case "0": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("現金"); break;
                    case "1": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("繳款單"); break;
                    case "2": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("匯款"); break;
                    case "3": this.txsAddB[FormOutLay_TXAddB1].SetValueAndReadOnly("自動扣款"); break;
                }
                panelOpt.Location = new System.Drawing.Point(10000 , 0);
            }
        }

        /// <summary>
        /// Loads company page n into the fifteen slot buttons. GetComOutLayPerPage must return at
        /// least 15 rows of [id, name, pay type]. Each slot gets the name as its label and the
        /// whole row as its arp for OptCompany. isShow=false fills the buttons without showing the
        /// panel.
        /// </summary>
        private void OptPage(int n, bool isShow = true)
        {
            string[,] ret = SqliteFunc.GetComOutLayPerPage(n);
            for (int i = 0; i < 15; i++)
            {
                string[] ss = new string[3];
                ss[0] = ret[i,0];
                ss[1] = ret[i, 1];
                ss[2] = ret[i, 2];
                this.bnsOpt[i].SetLabelText(ss[1]);
                this.bnsOpt[i].SetArp(ss);
            }

            if (isShow)
            {
                panelOpt.Location = this.posOpt;
                panelOpt.BringToFront();
            }
        }


        /// <summary>
        /// Resets panel1 for a fresh entry in mode t. It clears record ids, edit flags and isc,
        /// shows only the boxes of that mode with empty values, chooses the background, restores
        /// save buttons and shows the panel. ShowOne calls it and then overrides parts of this
        /// state.
        /// </summary>
        private void P1SetMode(int t)
        {
            // A request for mode 0 is handled as mode 1. For example, AddOne's P1SetMode(0) opens
            // the notes layout with p1ModeNow set to 1.
            if (t == 0 ) t = 1;
            IdxNow = -1;
            idxMainNow = -1;
            isReadMode = false;
            canEdit = true;
            p1ModeNow = t;
            isc = 0;
            // Tabs for modes 1 and 2 are shown and the mode-3 tab hidden. ShowOne hides the tabs
            // again when it opens an existing record.
            this.bnsAdd[FormOutLay_BNAdd2].Visible = true;
            this.bnsAdd[FormOutLay_BNAdd3].Visible = true;
            this.bnsAdd[FormOutLay_BNAdd4].Visible = false;
            // Mode 1 starts with an empty notes dictionary on page 0, unlocks and blanks all six
            // rows, and shows the row numbers, paging buttons and summary boxes. NoteUp then
            // renders row numbers 1 to 6.
            if (t == 1)
            {
                notes.Clear();
                notePageNow = 0;
                notePageSum = 1;
                for (int i = 0; i < 6; i++)
                {
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].ReadOnly = false;
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].ReadOnly = false;
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].SetValueAndNotReadOnly("");
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].SetValueAndNotReadOnly("");

                    this.txsAdd[FormOutLay_TXAdd4 + i * 3].Visible = true;
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].Visible = true;
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].Visible = true;
                }
                this.bnsAdd[FormOutLay_BNAdd6].Visible = true;
                this.bnsAdd[FormOutLay_BNAdd7].Visible = true;
                this.txsAdd[FormOutLay_TXAdd22].Visible = true;
                this.txsAdd[FormOutLay_TXAdd23].Visible = true;
                this.txsAdd[FormOutLay_TXAdd24].Visible = true;
                NoteUp();
                // The split button is offered only in mode 1; other modes hide it below.
                this.bnsRPay[FormOutLay_BNAdd2].Visible = true;

                this.txsAddD[FormOutLay_TXAddD2].Visible = false;
                this.txsAddD[FormOutLay_TXAddD2].SetValueAndNotReadOnly("");
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    this.txsAdd[FormOutLay_TXAdd4 + i * 3].Visible = false;
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].Visible = false;
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].Visible = false;
                }
                this.bnsAdd[FormOutLay_BNAdd6].Visible = false;
                this.bnsAdd[FormOutLay_BNAdd7].Visible = false;
                this.txsAdd[FormOutLay_TXAdd22].Visible = false;
                this.txsAdd[FormOutLay_TXAdd23].Visible = false;
                this.txsAdd[FormOutLay_TXAdd24].Visible = false;
                this.bnsRPay[FormOutLay_BNAdd2].Visible = false;

                this.txsAddD[FormOutLay_TXAddD2].Visible = true;
                this.txsAddD[FormOutLay_TXAddD2].SetValueAndNotReadOnly("");
            }

            // The company button is shown only for modes up to 1. When a company was picked
            // earlier, its name and arp are carried over to the button.
            if (t > 1)
            {
                this.bnsAdd[FormOutLay_BNAdd5].Visible = false;
            }
            else
            {
                if (comSave != null)
                {
                    this.bnsAdd[FormOutLay_BNAdd5].SetArp(comSave);
                    this.bnsAdd[FormOutLay_BNAdd5].SetLabelText(comSave[1]);
                }
                this.bnsAdd[FormOutLay_BNAdd5].Visible = true;
            }
            // Each group of mode fields is hidden unless it belongs to t; the matching group is
            // blanked and shown by the branches below.
            if (t != 0)
            {
                this.txsAdd[FormOutLay_TXAdd1].Visible = false ;
                this.txsAdd[FormOutLay_TXAdd2].Visible = false;
                this.txsAdd[FormOutLay_TXAdd3].Visible = false;
            }
            if (t != 1)
            {
                this.txsAddB[FormOutLay_TXAddB0].Visible = false;
                this.txsAddB[FormOutLay_TXAddB1].Visible = false;
                this.txsAddB[FormOutLay_TXAddB2].Visible = false;
                this.txsAddB[FormOutLay_TXAddB3].Visible = false;
                this.txsAddB[FormOutLay_TXAddB4].Visible = false;
            }
            if (t != 2)
            {
                this.txsAddC[FormOutLay_TXAddC0].Visible = false;
                this.txsAddC[FormOutLay_TXAddC1].Visible = false;
                this.txsAddC[FormOutLay_TXAddC2].Visible = false;
                this.txsAddC[FormOutLay_TXAddC3].Visible = false;
                this.txsAddC[FormOutLay_TXAddC4].Visible = false;
            }
            if (t != 3)
            {   
                this.txsAddD[FormOutLay_TXAddD0].Visible = false;
                this.txsAddD[FormOutLay_TXAddD1].Visible = false;
            }
            if (t == 0)
            {
                this.panel1.BackgroundImage = this.imgBacks[3];
                this.bnsAdd[FormOutLay_BNAdd1].SetOpted();
                this.txsAdd[FormOutLay_TXAdd1].SetValueAndNotReadOnly("");
                this.txsAdd[FormOutLay_TXAdd2].SetValueAndNotReadOnly("");
                this.txsAdd[FormOutLay_TXAdd3].SetValueAndNotReadOnly("");

                this.txsAdd[FormOutLay_TXAdd1].Visible = true;
                this.txsAdd[FormOutLay_TXAdd2].Visible = true;
                this.txsAdd[FormOutLay_TXAdd3].Visible = true;
            }
            else if (t == 1)
            {
                this.panel1.BackgroundImage = this.imgBacks[0];
                this.bnsAdd[FormOutLay_BNAdd2].SetOpted();
                this.txsAddB[FormOutLay_TXAddB0].SetValueAndNotReadOnly("");
                this.txsAddB[FormOutLay_TXAddB2].SetValueAndNotReadOnly("");
                this.txsAddB[FormOutLay_TXAddB3].SetValueAndNotReadOnly("");
                // The amount starts as "0" and read-only. SaveNote overwrites it as note rows are
                // entered.
                this.txsAddB[FormOutLay_TXAddB4].SetValueAndReadOnly("0");

                this.txsAddB[FormOutLay_TXAddB0].Visible = true;
                this.txsAddB[FormOutLay_TXAddB1].Visible = true;
                this.txsAddB[FormOutLay_TXAddB2].Visible = true;
                this.txsAddB[FormOutLay_TXAddB3].Visible = true;
                this.txsAddB[FormOutLay_TXAddB4].Visible = true;

                // A fresh mode-1 entry starts unsplit, so SaveNote shows just the total.
                this.rpay = 0;
            }
            else if (t == 2)
            {
                this.panel1.BackgroundImage = this.imgBacks[1];
                this.bnsAdd[FormOutLay_BNAdd3].SetOpted();
                this.txsAddC[FormOutLay_TXAddC0].SetValueAndNotReadOnly("");
                // Mode 2 always carries the fixed payment text 現金, written read-only.
                this.txsAddC[FormOutLay_TXAddC1].SetValueAndReadOnly("現金");
                this.txsAddC[FormOutLay_TXAddC2].SetValueAndNotReadOnly("");
                this.txsAddC[FormOutLay_TXAddC3].SetValueAndNotReadOnly("");
                this.txsAddC[FormOutLay_TXAddC4].SetValueAndNotReadOnly("");

                this.txsAddC[FormOutLay_TXAddC0].Visible = true;
                this.txsAddC[FormOutLay_TXAddC1].Visible = true;
                this.txsAddC[FormOutLay_TXAddC2].Visible = true;
                this.txsAddC[FormOutLay_TXAddC3].Visible = true;
                this.txsAddC[FormOutLay_TXAddC4].Visible = true;
            }
            else if (t == 3)
            {
                this.panel1.BackgroundImage = this.imgBacks[2];
                this.bnsAdd[FormOutLay_BNAdd4].SetOpted();
                this.txsAddD[FormOutLay_TXAddD0].SetValueAndNotReadOnly("");
                this.txsAddD[FormOutLay_TXAddD1].SetValueAndNotReadOnly("");
                this.txsAddD[FormOutLay_TXAddD2].SetValueAndNotReadOnly("");

                this.txsAddD[FormOutLay_TXAddD0].Visible = true;
                this.txsAddD[FormOutLay_TXAddD1].Visible = true;
            }
            // Save-and-continue and save-and-close are shown and delete is hidden, since a fresh
            // entry has nothing to delete yet.
            this.bnsAdd[FormOutLay_BNAdd8].Visible = true;
            this.bnsAdd[FormOutLay_BNAdd9].Visible = true;
            this.bnsAdd[FormOutLay_BNAdd10].Visible = false;
            // The company-detail button follows the company button: it is shown only for modes up
            // to 1.
            if (t > 1)
            {
                this.bnsAdd[FormOutLay_BNAdd11].Visible = false;
            }
            else
            {
                this.bnsAdd[FormOutLay_BNAdd11].Visible = true;
            }
            // The paid toggle is always hidden for a fresh entry; only ShowOne sets its state.
            bnsAdd[FormOutLay_BNAdd12].SetHoldBaseMode(false);
            bnsAdd[FormOutLay_BNAdd12].Visible = false;
            this.panel1.Location = posP1;
            this.panel1.BringToFront();
        }

        /// <summary>
        /// Steps back one page, clamped at 0, and redraws. Page p shows keys p*6+1 to p*6+6, so
        /// page 1 shows 7 to 12. ShowOne and P1SetMode call it on page 0, where the clamp makes it
        /// a plain redraw. Unlike NoteNext, it does not call SaveNote first.
        /// </summary>
        private void NoteUp()
        {
            notePageNow--;
            if (notePageNow < 0) notePageNow = 0;
            int f = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                this.txsAdd[FormOutLay_TXAdd4 + i * 3].Text = f.ToString();
                if (notes.ContainsKey(f))
                {
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = notes[f][0];
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = notes[f][1];
                }
                else
                {
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = "";
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = "";
                }

                f++;
            }
            // The count and total cover every page in notes, not only the six visible rows. The
            // page label uses a fixed "/4" because paging stops at page 3.
            int ss = 0;
            foreach (KeyValuePair<int, string[]> entry in notes)
            {
                ss = ss + SqlFunc.GetNumIntNoErr(entry.Value[1]);
            }
            this.txsAdd[FormOutLay_TXAdd23].Text = "總項次:" + notes.Count.ToString();
            this.txsAdd[FormOutLay_TXAdd22].Text = (notePageNow + 1).ToString() + "/4";
            this.txsAdd[FormOutLay_TXAdd24].Text = "金額合計:" + SqlFunc.GetNumTag(ss, false);
        }

        /// <summary>
        /// Saves the visible page, then advances unless already on page 3. This caps the notes at
        /// 24 rows, keys 1 to 24.
        /// </summary>
        private void NoteNext()
        {
            SaveNote();
            if (notePageNow >= 3)  return;
            int f = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = "";
                this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = "";
            }
            notePageNow++;
            // notePageSum grows only when a page is reached for the first time. Moving back and
            // forward again does not raise it.
            if (notePageSum < notePageNow + 1) notePageSum++;
            f = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                this.txsAdd[FormOutLay_TXAdd4 + i * 3].Text = f.ToString();
                if (notes.ContainsKey(f))
                {
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = notes[f][0];
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = notes[f][1];
                }
                else
                {
                    this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text = "";
                    this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text = "";
                }

                f++;
            }
            int ss = 0;
            foreach (KeyValuePair<int, string[]> entry in notes)
            {
                ss = ss + SqlFunc.GetNumIntNoErr(entry.Value[1]);
            }


            this.txsAdd[FormOutLay_TXAdd23].Text = "總項次:" + notes.Count.ToString();
            this.txsAdd[FormOutLay_TXAdd22].Text = (notePageNow + 1).ToString() + "/4";
            this.txsAdd[FormOutLay_TXAdd24].Text = "金額合計:" + SqlFunc.GetNumTag(ss, false);
        }

        /// <summary>
        /// Copies the six visible rows into notes under keys notePageNow*6+1 to +6. A row with a
        /// description is stored with its amount parsed to an integer, and a row with an empty
        /// description is removed even if it has an amount. For example, on page 0 the rows "A"/300
        /// and ""/50 store key 1 as ["A","300"] and drop key 2. It then recomputes sumMoney and
        /// refreshes the labels.
        /// </summary>
        private void SaveNote()
        {
            int f = notePageNow * 6 + 1;
            for (int i = 0; i < 6; i++)
            {
                if (this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text.Length > 0)
                {
                    string[] saves = new string[2];
                    saves[0] = this.txsAdd[FormOutLay_TXAdd5 + i * 3].Text;
                    saves[1] = SqlFunc.GetNumIntNoErr(this.txsAdd[FormOutLay_TXAdd6 + i * 3].Text).ToString();
                    notes[f] = saves;
                }
                else
                {
                    notes.Remove(f);
                }

                f++;
            }

            sumMoney = 0;
            foreach (KeyValuePair<int, string[]> entry in notes)
            {
                sumMoney = sumMoney + SqlFunc.GetNumIntNoErr(entry.Value[1]);
            }

            this.txsAdd[FormOutLay_TXAdd23].Text = "總項次:" + notes.Count.ToString();
            this.txsAdd[FormOutLay_TXAdd24].Text = "金額合計:" + SqlFunc.GetNumTag(sumMoney, false);

            // With a split in place the amount box shows installment/total; otherwise it shows the
            // plain total. The total moves with every note edit while the installment stays fixed.
            if (rpay > 0)
            {
                this.txsAddB[FormOutLay_TXAddB4].Text = SqlFunc.GetNumTag(rpay, false) + "/" + SqlFunc.GetNumTag(sumMoney, false);
            }else this.txsAddB[FormOutLay_TXAddB4].Text = SqlFunc.GetNumTag(sumMoney, false);
        }


        /// <summary>
        /// Validates and saves the panel in the current mode. Returns 1 on success and -1 on any
        /// validation or database failure; BnAccAdd then decides whether to reset or close. Every
        /// mode fills the same 12-slot array: 0 mode, 1 company id, 2 item, 3 date, 4 and 6 amount,
        /// 5 installment, 7 pay type, 8 code, 9 memo, 10 a per-mode constant, 11 isc.
        /// </summary>
        private int SaveAcc()
        {
            int rs = -1;
            string[] s = new string[12];
            if (p1ModeNow == 0)
            {
                s[0] = p1ModeNow.ToString();
                s[1] = comIdxNow.ToString();
                s[2] = txsAdd[FormOutLay_TXAdd1].GetSaveValue();
                s[3] = txsAdd[FormOutLay_TXAdd2].GetSaveValue();
                s[4] = txsAdd[FormOutLay_TXAdd3].GetSaveValue();
                s[5] = "0";
                s[6] = txsAdd[FormOutLay_TXAdd3].GetSaveValue();
                s[7] = "";
                s[8] = "";
                s[9] = txsAddD[FormOutLay_TXAddD2].GetSaveValue();
                s[10] = "100";
                s[11] = isc.ToString();
                // The checks run after s is filled, in this order: company, item, date present,
                // date format. The first failure alerts and returns -1 without writing anything.
                if (comIdxNow < 0)
                {
                    FormAlert.Show("請先選擇廠商!!",true);
                    return -1;
                }
                if (s[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                if (s[3].Length == 0)
                {
                    FormAlert.Show("請先輸入 扣款日期!!", true);
                    return -1;
                }
                bool c = SqlFunc.CheckDateTime(s[3]);
                if (!c)
                {
                    FormAlert.Show("請先輸入正確日期!!", true);
                    return -1;
                }

                // -1 asks SqliteFunc for a new record. An opened record is updated in place, and
                // the same applies in modes 2 and 3.
                int idx = -1;
                if (isReadMode) idx = this.IdxNow;

                rs = SqliteFunc.SaveOutLay1(s,idx,idxPack ,1); 
            }else if (p1ModeNow == 1)
            {
                // SaveNote first pulls rows that exist only in the boxes into notes, so the sum
                // saved in s[4] and s[6] matches the notes passed to SaveOutLay2.
                this.SaveNote();
                int sum = 0;
                foreach (KeyValuePair<int, string[]> entry in notes)
                {
                    sum = sum + SqlFunc.GetNumIntNoErr(entry.Value[1]);
                }
                s[0] = p1ModeNow.ToString();
                s[1] = comIdxNow.ToString();
                s[2] = txsAddB[FormOutLay_TXAddB0].GetSaveValue();
                s[3] = txsAddB[FormOutLay_TXAddB3].GetSaveValue();
                s[4] = sum.ToString();
                s[5] = rpay.ToString();
                s[6] = sum.ToString();
                s[7] = comPayTypeNow;
                s[8] = txsAddB[FormOutLay_TXAddB2].GetSaveValue().Trim();
                s[9] = txsAddD[FormOutLay_TXAddD2].GetSaveValue();
                // s[10] is "1" when isc is 1 and "10" otherwise; modes 0, 2 and 3 always send
                // "100".
                if(isc == 1) {
                    s[10] = "1";
                }else
                {
                    s[10] = "10";
                }
                
                s[11] = isc.ToString();
                // Mode 1 requires at least one note row before the company, item and date are
                // checked.
                if (notes.Count == 0)
                {
                    FormAlert.Show("請先輸入 內容!!", true);
                    return -1;
                }
                if (comIdxNow < 0)
                {
                    FormAlert.Show("請先選擇廠商!!", true);
                    return -1;
                }
                if (s[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                if (s[3].Length == 0)
                {
                    FormAlert.Show("請先輸入 日期!!", true);
                    return -1;
                }
                bool c = SqlFunc.CheckDateTime(s[3]);
                if (!c)
                {
                    MessageBox.Show("請先輸入正確日期!!");
                    return -1;
                }

                int idx = -1;
                // Mode 1 picks its target through canEdit and idxMainNow, which ShowOne may have
                // pointed at the record that owns the notes.
                if (canEdit) idx = idxMainNow;

                // Unlike the other modes, the notes dictionary is saved together with the record.
                rs = SqliteFunc.SaveOutLay2(s, notes, idx, idxPack);

            }else if (p1ModeNow == 2)
            {
                s[0] = p1ModeNow.ToString();
                s[1] = "0";
                s[2] = txsAddC[FormOutLay_TXAddC0].GetSaveValue();
                s[3] = txsAddC[FormOutLay_TXAddC3].GetSaveValue();
                s[4] = txsAddC[FormOutLay_TXAddC4].GetSaveValue();
                s[5] = "0";
                s[6] = txsAddC[FormOutLay_TXAddC4].GetSaveValue();
                s[7] = "0";
                s[8] = txsAddC[FormOutLay_TXAddC2].GetSaveValue();
                s[9] = txsAddD[FormOutLay_TXAddD2].GetSaveValue();
                s[10] = "100";
                s[11] = isc.ToString();
                if (s[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                if (s[3].Length == 0)
                {
                    FormAlert.Show("請先輸入 日期!!", true);
                    return -1;
                }
                // Mode 2 refuses a zero amount. Text that GetNumIntNoErr cannot parse is treated
                // the same way if it yields 0.
                if(SqlFunc.GetNumIntNoErr(s[6]) == 0)
                {
                    FormAlert.Show("金額不可為零!!", true);
                    return -1;
                }
                bool c = SqlFunc.CheckDateTime(s[3]);
                if (!c)
                {
                    MessageBox.Show("請先輸入正確日期!!");
                    return -1;
                }

                int idx = -1;
                if (isReadMode) idx = this.IdxNow;

                rs = SqliteFunc.SaveOutLay1(s, idx, idxPack, 0); 
            }else if (p1ModeNow == 3)
            {
                s[0] = p1ModeNow.ToString();
                s[1] = "0";
                s[2] = txsAddD[FormOutLay_TXAddD0].GetSaveValue();
                // Mode 3 has no date box. The record is dated today as yyyy-MM-dd, and the check
                // below runs on that generated value.
                s[3] = DateTime.Now.ToString("yyyy-MM-dd");
                s[4] = txsAddD[FormOutLay_TXAddD1].GetSaveValue();
                s[5] = "0";
                s[6] = txsAddD[FormOutLay_TXAddD1].GetSaveValue();
                s[7] = "0";
                s[8] = "";
                s[9] = txsAddD[FormOutLay_TXAddD2].GetSaveValue();
                s[10] = "100";
                s[11] = isc.ToString();
                if (s[2].Length == 0)
                {
                    FormAlert.Show("請先輸入 請款項目!!", true);
                    return -1;
                }
                bool c = SqlFunc.CheckDateTime(s[3]);
                if (!c)
                {
                    MessageBox.Show("請先輸入正確日期!!");
                    return -1;
                }

                int idx = -1;
                if (isReadMode) idx = this.IdxNow;

                rs = SqliteFunc.SaveOutLay1(s, idx, idxPack, 0); 
            }

            // On success both this list and the company screen are rebuilt, so the new amounts
            // appear in both.
            if (rs < 0) {
                FormAlert.Show("存檔錯誤!!", true);
                return -1;
            }
            else 
            {
                this.UpdateHtml();
                FormCompany.SUpdateHtml();
                return 1;
            }
        }

        /// <summary>
        /// Deletes the record opened by ShowOne (IdxNow) after confirmation. On success it hides
        /// panel1 and refreshes this list and the company screen; on failure the panel stays open.
        /// </summary>
        private void DelAcc()
        {
            string content = "確定刪除?";
            DialogResult result = FormAlert.Show(content, false);
            if (result == DialogResult.No) return;

            int rs = SqliteFunc.DelOutlay(IdxNow);
            if (rs < 0) {
                FormAlert.Show("刪除出錯!!", true);
            }
            else
            {
                this.panel1.Location = new System.Drawing.Point(10000, 0);
                this.UpdateHtml();
                FormCompany.SUpdateHtml();
            }
        }

        /// <summary>
        /// Opens the settlement panel with the item-number box cleared. The month box keeps
        /// whatever was last entered.
        /// </summary>
        private void SettleAcc()
        {
            txsSettle[1].Text = "";
            this.panelSettle.Location = new System.Drawing.Point(1485, 0);
        }

        /// <summary>
        /// Settles the displayed unsettled list into a batch for a month. It checks that rows
        /// exist, that the month is valid, that the item number is at most 40, that the month is
        /// not earlier than the last batch and is not already settled. It then backs up the data
        /// and saves, and returns at the first failed check.
        /// </summary>
        private void SavePack()
        {
            // settleInfos reflects the last HmtlMake under the current filter, so an empty list
            // leaves nothing to settle.
            if (settleInfos.Count == 0) {
                FormAlert.Show("無收入資料!!",true);
                return;
            }
            if (txsSettle[0].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算月份!!", true);
                return;
            }
            else
            {
                bool c = SqlFunc.CheckDateTime(txsSettle[0].Text);
                if (!c)
                {
                    MessageBox.Show("請先輸入正確月份格式!!");
                    return;
                }
            }

            if (txsSettle[1].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算至項次!!", true);
                return;
            }
            else
            {
                // The upper limit is 40 items. The message asks the user to merge expenses of the
                // same company instead.
                if (SqlFunc.GetNumIntNoErr(txsSettle[1].Text) > 40)
                {
                    FormAlert.Show("扣款上限顯示40筆，請合併同廠商支出項目", true);
                    return;
                }
            }

            if (!SqlFunc.CheckDateTime(txsSettle[0].Text))
            {
                this.txsSettle[0].Text = SqlFunc.BeRocYMNotNull(this.txsSettle[0].Text);
            }
            // ParseExact below needs exactly yyyy-MM-dd. RocToTimeBe must produce that form, or
            // ParseExact throws a FormatException.
            string t = SqlFunc.RocToTimeBe(txsSettle[0].Text);


            string dFormat = "yyyy-MM-dd";
            DateTime d1 = DateTime.ParseExact(t, dFormat, null
                                        , System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            // A month earlier than the last settlement is refused. The same month passes this
            // comparison and is then caught by CheckOutlayLastPack.
            string[] v0 = SqliteFunc.GetOutlayLastPackTime(true);
            DateTime d2 = DateTime.ParseExact(v0[0], dFormat, null
                                        , System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            if (d1 < d2) {
                FormAlert.Show("結算月份不可比上次舊!!", true);
                return;
            }
            bool b = SqliteFunc.CheckOutlayLastPack(t, true);
            if (b)
            {
                FormAlert.Show("月份" + txsSettle[0].Text + "已結算，無法結算!!", true);
                return;
            }
            // num is the list number typed in, at most 40. It is passed with settleInfos so the
            // store can resolve the displayed numbers to record ids.
            int num = Convert.ToInt32(txsSettle[1].Text);
            // A backup labelled with the month is taken before the batch is written.
            SqliteFunc.ForBackup("支出扣款" + txsSettle[0].Text ,false);
            int rs = SqliteFunc.SaveOutlayPack(txsSettle[0].Text, settleInfos, num, true);
            // Only a positive result closes the panel and refreshes this list and the balance
            // screen; any other result leaves the panel open.
            if (rs > 0)
            {
                this.panelSettle.Location = new System.Drawing.Point(10000, 0);
                FormAlert.ShowMsg("結算扣款統計完成", true);
                this.UpdateHtml();
                FormCBalance.SUpdateHtml();
            }
        }

        /// <summary>
        /// Removes settlement batch pno after confirmation. The removal is refused when
        /// CheckOutlayCanUnPackForIncome reports true, with the message that income has already
        /// been settled.
        /// </summary>
        public void Unpack(int pno)
        {
            string content = "確定要取消結算?";
            DialogResult result = FormAlert.Show(content, false);
            if (result == DialogResult.No) return;
                bool b = SqliteFunc.CheckOutlayCanUnPackForIncome(pno, true);
                if (b)
                {
                    FormAlert.Show("收入已結算，無法取消結算!!", true);
                    return;
                }
            int rs = SqliteFunc.DelOutlayPack(pno, true);
            if (rs < 0) {
                FormAlert.Show("取消結算出錯!!", true);
            }else this.UpdateHtml();

        }

        /// <summary>
        /// Opens a blank entry tied to batch pno. P1SetMode(0) runs as mode 1, idxPack makes the
        /// following saves carry pno, and the header box shows 補增支出.
        /// </summary>
        public void AddOne(int pno)
        {
            this.P1SetMode(0);
            this.idxPack = pno;
            this.txsAdd[0].Text = "補增支出";
        }

        /// <summary>
        /// Refuses to print a batch with more than 40 expenses, then shows it in FormViewOutlayed,
        /// creating that form on first use.
        /// </summary>
        public void PrintPack(int pno)
        {
            int n = SqliteFunc.GetPdfOutlayCounts(pno, true);
            if (n > 40)
            {
                FormAlert.Show("支出超過40筆，請合併同廠商支出項目", true);
                return;
            }
            if (FormViewOutlayed.Core == null) FormViewOutlayed.Core = new FormViewOutlayed();
            FormViewOutlayed.Core.ShowWindow(pno);
        }

        /// <summary>
        /// Marks record idx as paid after confirmation. Records of mode 3 use
        /// SetOutlayPayForSubsits with the amount from vs[5] and a confirmation that mentions
        /// creating the advance ledger; others use SetOutlayPay(idx, 1).
        /// </summary>
        public void SetPay(int idx)
        {
            string[] vs = SqliteFunc.GetOutlayOne(idx);
            string content = "確定設為 已支出?";
            bool isP = false;
            if (vs[1] == "3")
            {
                content = "確定設為 已支出 (並產生預支款帳簿)?";
                isP = true;
            }
            DialogResult result = FormAlert.Show(content, false);
            if (result == DialogResult.No) return;

            int rs;
            if (isP)
            {
                rs = SqliteFunc.SetOutlayPayForSubsits(idx, SqlFunc.GetNumIntNoErr(vs[5]));
            }else
            {
                rs = SqliteFunc.SetOutlayPay(idx, 1);
            }
            
            if (rs < 0) {
                FormAlert.Show("更改已支出錯!! [" + idx.ToString() + "]", true);
            }
            else {
                // After a mode-3 record is paid, the main form's advance button state is refreshed
                // before the list.
                if (vs[1] == "3") FormMain.Core.CheckSubsistBn(false);
                UpdateHtml();
            }
        }

        /// <summary>
        /// Clears the paid mark with SetOutlayPay(idx, 0). Mode-3 records are refused before any
        /// confirmation is asked.
        /// </summary>
        public void SetNoPay(int idx)
        {
            string[] vs = SqliteFunc.GetOutlayOne(idx);
            if (vs[1] == "3") {
                FormAlert.Show("預支款不可以取消已支出!!", true);
                return;
            }
            string content = "確定取消 已支出?";
            DialogResult result = FormAlert.Show(content, false);
            if (result == DialogResult.No) return;

            int rs = SqliteFunc.SetOutlayPay(idx, 0);
            if (rs < 0) {
                FormAlert.Show("更改已支出錯!! [" + idx.ToString() + "]", true);
            }
            else UpdateHtml();
        }

        /// <summary>
        /// Postpones one item's deduction through SetOutlayPackKick after confirmation. The page
        /// offers this only on the last batch, as decided in HmtlMake.
        /// </summary>
        public void SetUnPackOne(int idx)
        {
            DialogResult result = FormAlert.Show("確定要 延期扣款?", false);
            if (result == DialogResult.No) return;
            int rs = SqliteFunc.SetOutlayPackKick(idx, true);
            if (rs < 0) {
                 FormAlert.Show("更改延期扣款 出錯!! [" + idx.ToString() + "]", true);
            }
            else UpdateHtml();
        }

        /// <summary>
        /// Reloads selector page 0 and shows panelOpt, so a newly added company can be picked
        /// straight away.
        /// </summary>
        public void AfterAddCom()
        {
            OptPage(0, true);
        }

        #region "初始化"

        /// <summary>
        /// Creates the 19 selector buttons on panelOpt: fifteen company slots, three page buttons
        /// and the add-company button. All load from 9k.zip, and each is tagged with its own index
        /// for BnAccOpt.
        /// </summary>
        private void InitOpt()
        {
            // FormOutLay_TXAdd19 equals 19, giving one slot for each of FormOutLay_BNOpt0 to
            // FormOutLay_BNOpt18.
            bnsOpt = new ImgBn[(int)FormOutLay_TXAdd19];
            ResBox.Clear();
            // Slots form a grid with columns at x = 21, 183 and 345 and rows at y = 21, 73, 125,
            // 177 and 229, each 52 apart. The four bottom buttons sit on one row at y = 289.
            bnsOpt[(int)FormOutLay_BNOpt0] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(FormOutLay_TXAdd21, FormOutLay_TXAdd21));
            bnsOpt[(int)FormOutLay_BNOpt1] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(FormOutLay_TXAdd21, 73));
            bnsOpt[(int)FormOutLay_BNOpt2] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(FormOutLay_TXAdd21, 125));
            bnsOpt[(int)FormOutLay_BNOpt3] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(FormOutLay_TXAdd21, 177));
            bnsOpt[(int)FormOutLay_BNOpt4] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(FormOutLay_TXAdd21, 229));
            bnsOpt[(int)FormOutLay_BNOpt5] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(183, FormOutLay_TXAdd21));
            bnsOpt[(int)FormOutLay_BNOpt6] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(183, 73));
            bnsOpt[(int)FormOutLay_BNOpt7] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(183, 125));
            bnsOpt[(int)FormOutLay_BNOpt8] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(183, 177));
            bnsOpt[(int)FormOutLay_BNOpt9] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(183, 229));
            bnsOpt[(int)FormOutLay_BNOpt10] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(345, FormOutLay_TXAdd21));
            bnsOpt[(int)FormOutLay_BNOpt11] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(345, 73));
            bnsOpt[(int)FormOutLay_BNOpt12] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(345, 125));
            bnsOpt[(int)FormOutLay_BNOpt13] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(345, 177));
            bnsOpt[(int)FormOutLay_BNOpt14] = new ImgBn("public_a3"
                    , new Size(160, 50)
                    , new Point(345, 229));
            bnsOpt[(int)FormOutLay_BNOpt15] = new ImgBn("public_a5"
                    , new Size(118  , 36)
                    , new Point(FormOutLay_TXAdd21, 289));
            bnsOpt[(int)FormOutLay_BNOpt16] = new ImgBn("public_a6"
                    , new Size(118, 36)
                    , new Point(143, 289));
            bnsOpt[(int)FormOutLay_BNOpt17] = new ImgBn("public_a7"
                    , new Size(118, 36)
                    , new Point(265, 289));
            bnsOpt[(int)FormOutLay_BNOpt18] = new ImgBn("exp_b4"
                    , new Size(118, 36)
                    , new Point(387, 289));
            // Tags are the slot constants turned into strings, so BnAccOpt can switch on the same
            // constants after Convert.ToInt32.
            bnsOpt[(int)FormOutLay_BNOpt0].SetEvent(this.BnAccOpt, FormOutLay_BNOpt0 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt0]);
            bnsOpt[(int)FormOutLay_BNOpt1].SetEvent(this.BnAccOpt, FormOutLay_BNOpt1 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt1]);
            bnsOpt[(int)FormOutLay_BNOpt2].SetEvent(this.BnAccOpt, FormOutLay_BNOpt2 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt2]);
            bnsOpt[(int)FormOutLay_BNOpt3].SetEvent(this.BnAccOpt, FormOutLay_BNOpt3 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt3]);
            bnsOpt[(int)FormOutLay_BNOpt4].SetEvent(this.BnAccOpt, FormOutLay_BNOpt4 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt4]);
            bnsOpt[(int)FormOutLay_BNOpt5].SetEvent(this.BnAccOpt, FormOutLay_BNOpt5 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt5]);
            bnsOpt[(int)FormOutLay_BNOpt6].SetEvent(this.BnAccOpt, FormOutLay_BNOpt6 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt6]);
            bnsOpt[(int)FormOutLay_BNOpt7].SetEvent(this.BnAccOpt, FormOutLay_BNOpt7 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt7]);
            bnsOpt[(int)FormOutLay_BNOpt8].SetEvent(this.BnAccOpt, FormOutLay_BNOpt8 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt8]);
            bnsOpt[(int)FormOutLay_BNOpt9].SetEvent(this.BnAccOpt, FormOutLay_BNOpt9 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt9]);
            bnsOpt[(int)FormOutLay_BNOpt10].SetEvent(this.BnAccOpt, FormOutLay_BNOpt10 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt10]);
            bnsOpt[(int)FormOutLay_BNOpt11].SetEvent(this.BnAccOpt, FormOutLay_BNOpt11 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt11]);
            bnsOpt[(int)FormOutLay_BNOpt12].SetEvent(this.BnAccOpt, FormOutLay_BNOpt12 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt12]);
            bnsOpt[(int)FormOutLay_BNOpt13].SetEvent(this.BnAccOpt, FormOutLay_BNOpt13 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt13]);
            bnsOpt[(int)FormOutLay_BNOpt14].SetEvent(this.BnAccOpt, FormOutLay_BNOpt14 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt14]);
            bnsOpt[(int)FormOutLay_BNOpt15].SetEvent(this.BnAccOpt, FormOutLay_BNOpt15 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt15]);
            bnsOpt[(int)FormOutLay_BNOpt16].SetEvent(this.BnAccOpt, FormOutLay_BNOpt16 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt16]);
            bnsOpt[(int)FormOutLay_BNOpt17].SetEvent(this.BnAccOpt, FormOutLay_BNOpt17 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt17]);
            bnsOpt[(int)FormOutLay_BNOpt18].SetEvent(this.BnAccOpt, FormOutLay_BNOpt18 + "");
            ResBox.ImgBnAdd(ref bnsOpt[(int)FormOutLay_BNOpt18]);
            ResBox.ImgBnRun("9k.zip");
            ResBox.ImgBnInit();
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt0]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt1]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt2]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt3]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt4]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt5]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt6]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt7]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt8]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt9]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt10]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt11]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt12]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt13]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt14]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt15]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt16]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt17]);
            panelOpt.Controls.Add(this.bnsOpt[(int)FormOutLay_BNOpt18]);
            // Only slot 0 gets a transparent background here; the other selector buttons keep
            // their defaults.
            this.bnsOpt[(int)FormOutLay_BNOpt0].BackColor = Color.Transparent;

        }

        /// <summary>
        /// Slots 0 to 14 pick a company, 15 to 17 load pages 0 to 2 and show the panel, and 18
        /// opens FormCompanyAdd, creating it on first use.
        /// </summary>
        private void BnAccOpt(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormOutLay_BNOpt0: OptCompany(FormOutLay_BNOpt0); break;
                case FormOutLay_BNOpt1: OptCompany(FormOutLay_BNOpt1); break;
                case FormOutLay_BNOpt2: OptCompany(FormOutLay_BNOpt2); break;
                case FormOutLay_BNOpt3: OptCompany(FormOutLay_BNOpt3); break;
                case FormOutLay_BNOpt4: OptCompany(FormOutLay_BNOpt4); break;
                case FormOutLay_BNOpt5: OptCompany(FormOutLay_BNOpt5); break;
                case FormOutLay_BNOpt6: OptCompany(FormOutLay_BNOpt6); break;
                case FormOutLay_BNOpt7: OptCompany(FormOutLay_BNOpt7); break;
                case FormOutLay_BNOpt8: OptCompany(FormOutLay_BNOpt8); break;
                case FormOutLay_BNOpt9: OptCompany(FormOutLay_BNOpt9); break;
                case FormOutLay_BNOpt10: OptCompany(FormOutLay_BNOpt10); break;
                case FormOutLay_BNOpt11: OptCompany(FormOutLay_BNOpt11); break;
                case FormOutLay_BNOpt12: OptCompany(FormOutLay_BNOpt12); break;
                case FormOutLay_BNOpt13: OptCompany(FormOutLay_BNOpt13); break;
                case FormOutLay_BNOpt14: OptCompany(FormOutLay_BNOpt14); break;
                case FormOutLay_BNOpt15: OptPage(0);break;
                case FormOutLay_BNOpt16: OptPage(1);break;
                case FormOutLay_BNOpt17: OptPage(2 );break;
                case FormOutLay_BNOpt18:
                    if (FormCompanyAdd.Core == null) FormCompanyAdd.Core =new FormCompanyAdd();
                    FormCompanyAdd.Core.ShowWindow(true, true);
                    break;
            }
        }

        /// <summary>
        /// Builds panel1's thirteen buttons and twenty-five text boxes. It wires
        /// Enter-to-next-field, key filters and Leave handlers, and makes the four mode tabs
        /// mutually exclusive. The boxes are created here, but P1SetMode decides which are visible.
        /// </summary>
        private void InitAdd()
        {
            bnsAdd = new ImgBn[13];
            ResBox.Clear();
            // Mode tabs stack down the left at x=21, 52 pixels apart; save, continue, delete and
            // company-detail buttons stack at x=1235.
            bnsAdd[(int)FormOutLay_BNAdd0] = new ImgBn("public_b1"
                    , new Size(50, 28)
                    , new Point(1335, 1));
            bnsAdd[(int)FormOutLay_BNAdd1] = new ImgBn("exp_a8"
                    , new Size(130, 50)
                    , new Point(FormOutLay_TXAdd21, 51));
            bnsAdd[(int)FormOutLay_BNAdd2] = new ImgBn("exp_a1"
                    , new Size(130, 50)
                    , new Point(FormOutLay_TXAdd21, 103));
            bnsAdd[(int)FormOutLay_BNAdd3] = new ImgBn("exp_a2"
                    , new Size(130, 50)
                    , new Point(FormOutLay_TXAdd21, 155));
            bnsAdd[(int)FormOutLay_BNAdd4] = new ImgBn("exp_a3"
                    , new Size(130, 50)
                    , new Point(FormOutLay_TXAdd21, 207));
            bnsAdd[(int)FormOutLay_BNAdd5] = new ImgBn("exp_a4"
                    , new Size(200, 40)
                    , new Point(267, 51));

            bnsAdd[(int)FormOutLay_BNAdd6] = new ImgBn("early_a5"
                    , new Size(70, 38)
                    , new Point(725, 409));
            bnsAdd[(int)FormOutLay_BNAdd7] = new ImgBn("early_a6"
                    , new Size(70, 38)
                    , new Point(880, 409));
            bnsAdd[(int)FormOutLay_BNAdd8] = new ImgBn("public_b2"
                    , new Size(130, 74)
                    , new Point(1235, 51));
            bnsAdd[(int)FormOutLay_BNAdd9] = new ImgBn("public_b3"
                    , new Size(130, 74)
                    , new Point(1235, 135));
            bnsAdd[(int)FormOutLay_BNAdd10] = new ImgBn("public_b4"
                    , new Size(130, 50)
                    , new Point(1235, 219));
            bnsAdd[(int)FormOutLay_BNAdd11] = new ImgBn("exp_a7"
                    , new Size(130, 50)
                    , new Point(1235, 317));
            // The paid toggle is made an on/off button after ImgBnInit. BnAccAdd forces it back to
            // isOptedForIsPay on every click.
            bnsAdd[(int)FormOutLay_BNAdd12] = new ImgBn("com_a2"
                    , new Size(40, 38)
                    , new Point(271, 405)); 
            bnsAdd[(int)FormOutLay_BNAdd0].SetEvent(this.BnAccAdd, FormOutLay_BNAdd0 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd0]);
            bnsAdd[(int)FormOutLay_BNAdd1].SetEvent(this.BnAccAdd, FormOutLay_BNAdd1 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd1]);
            bnsAdd[(int)FormOutLay_BNAdd2].SetEvent(this.BnAccAdd, FormOutLay_BNAdd2 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd2]);
            bnsAdd[(int)FormOutLay_BNAdd3].SetEvent(this.BnAccAdd, FormOutLay_BNAdd3 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd3]);
            bnsAdd[(int)FormOutLay_BNAdd4].SetEvent(this.BnAccAdd, FormOutLay_BNAdd4 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd4]);
            bnsAdd[(int)FormOutLay_BNAdd5].SetEvent(this.BnAccAdd, FormOutLay_BNAdd5 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd5]);
            bnsAdd[(int)FormOutLay_BNAdd6].SetEvent(this.BnAccAdd, FormOutLay_BNAdd6 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd6]);
            bnsAdd[(int)FormOutLay_BNAdd7].SetEvent(this.BnAccAdd, FormOutLay_BNAdd7 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd7]);
            bnsAdd[(int)FormOutLay_BNAdd8].SetEvent(this.BnAccAdd, FormOutLay_BNAdd8 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd8]);
            bnsAdd[(int)FormOutLay_BNAdd9].SetEvent(this.BnAccAdd, FormOutLay_BNAdd9 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd9]);
            bnsAdd[(int)FormOutLay_BNAdd10].SetEvent(this.BnAccAdd, FormOutLay_BNAdd10 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd10]);
            bnsAdd[(int)FormOutLay_BNAdd11].SetEvent(this.BnAccAdd, FormOutLay_BNAdd11 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd11]);
            bnsAdd[(int)FormOutLay_BNAdd12].SetEvent(this.BnAccAdd, FormOutLay_BNAdd12 + "");
            ResBox.ImgBnAdd(ref bnsAdd[(int)FormOutLay_BNAdd12]);
            ResBox.ImgBnRun("9k.zip");
            ResBox.ImgBnInit();
            bnsAdd[(int)FormOutLay_BNAdd12].SetOnOff();
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd0]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd1]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd2]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd3]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd4]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd5]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd6]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd7]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd8]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd9]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd10]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd11]);
            this.panel1.Controls.Add(this.bnsAdd[(int)FormOutLay_BNAdd12]);

            txsAdd = new TextBoxPro[25];
            // The note rows use three columns: a 46-wide number box, a 541x54 description box and
            // a 103-wide amount box. Rows are spaced 55 pixels apart from y=85, with each
            // description 10 pixels higher than its row.
            txsAdd[(int)FormOutLay_TXAdd0] = ToolUI.MakeTextBoxPro(new Size(70, 25),
                    new Point(2, 5), Color.FromArgb(255,255,255,255), Color.FromArgb(255,223,113,83), 12, 2, true, false, 2, 0, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd1] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 106), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 1, 1);
            txsAdd[(int)FormOutLay_TXAdd2] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 145), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 2, 0);
            txsAdd[(int)FormOutLay_TXAdd3] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 184), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, true, false, 0, 30, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd4] = ToolUI.MakeTextBoxPro(new Size(46, 25),
                    new Point(482, 85), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 4, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd5] = ToolUI.MakeTextBoxPro(new Size(541, 54),
                    new Point(537, 75), Color.FromArgb(255,74,74,74), Color.FromArgb(255, 226, 226, 226), 14, 1,false,true, 0, 400, 10, 1);
            txsAdd[(int)FormOutLay_TXAdd6] = ToolUI.MakeTextBoxPro(new Size(103, 25),
                    new Point(1087, 85), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 2, false,false,2, 10,11, 0); 

            txsAdd[(int)FormOutLay_TXAdd7] = ToolUI.MakeTextBoxPro(new Size(46, 25),
                    new Point(482, 140), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 4, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd8] = ToolUI.MakeTextBoxPro(new Size(541, 54),
                    new Point(537, 130), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1, false, true,0, 400,12, 1);
            txsAdd[(int)FormOutLay_TXAdd9] = ToolUI.MakeTextBoxPro(new Size(103, 25),
                    new Point(1087, 140), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 2, false, false, 2, 10,13, 0);
            
            txsAdd[(int)FormOutLay_TXAdd10] = ToolUI.MakeTextBoxPro(new Size(46, 25),
                    new Point(482, 195), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 4, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd11] = ToolUI.MakeTextBoxPro(new Size(541, 54),
                    new Point(537, 185), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1, false, true,0, 400,14, 1);
            txsAdd[(int)FormOutLay_TXAdd12] = ToolUI.MakeTextBoxPro(new Size(103, 25),
                    new Point(1087, 195), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 2, false, false, 2, 10,15, 0); 

            txsAdd[(int)FormOutLay_TXAdd13] = ToolUI.MakeTextBoxPro(new Size(46, 25),
                    new Point(482, 250), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 4, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd14] = ToolUI.MakeTextBoxPro(new Size(541, 54),
                    new Point(537, 240), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1, false, true,0, 400,16, 1);
            txsAdd[(int)FormOutLay_TXAdd15] = ToolUI.MakeTextBoxPro(new Size(103, 25),
                    new Point(1087, 250), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 2, false,false,2, 10,17, 0); 

            txsAdd[(int)FormOutLay_TXAdd16] = ToolUI.MakeTextBoxPro(new Size(46, 25),
                    new Point(482, 305), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 4, 0, 0);

            txsAdd[(int)FormOutLay_TXAdd17] = ToolUI.MakeTextBoxPro(new Size(541, 54),
                    new Point(537, 295), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1,false,true, 0, 400,18, 1);
            txsAdd[(int)FormOutLay_TXAdd18] = ToolUI.MakeTextBoxPro(new Size(103, 25),
                    new Point(1087, 305), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 2, false, false, 2, 10,19, 0); 

            txsAdd[(int)FormOutLay_TXAdd19] = ToolUI.MakeTextBoxPro(new Size(46, 25),
                    new Point(482, 360), Color.FromArgb(255,26,118,144), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 4, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd20] = ToolUI.MakeTextBoxPro(new Size(541, 54),
                    new Point(537, 350), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1, false,true,0,400,20,1);
            txsAdd[(int)FormOutLay_TXAdd21] = ToolUI.MakeTextBoxPro(new Size(103, 25),
                    new Point(1087, 360), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 2, false, false, 2, 10,21, 0); 
            txsAdd[(int)FormOutLay_TXAdd22] = ToolUI.MakeTextBoxPro(new Size(77, 25),
                    new Point(799, 418), Color.FromArgb(255, 55, 61, 91), Color.FromArgb(255, 218, 218, 218), 14, 2, true, false, 2, 6, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd23] = ToolUI.MakeTextBoxPro(new Size(160, 25),
                    new Point(480, 409), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 12, 2, true, false, 0, 20, 0, 0);
            txsAdd[(int)FormOutLay_TXAdd24] = ToolUI.MakeTextBoxPro(new Size(160, 25),
                    new Point(1032, 409), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 12, 2, true, false, 0, 20, 0, 0);


            // Enter moves focus forward on the editable boxes. Row-number and summary boxes are
            // left out.
            this.txsAdd[(int)FormOutLay_TXAdd1].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd2].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd5].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd6].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd8].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd9].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd11].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd12].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd14].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd15].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd17].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd18].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAdd[(int)FormOutLay_TXAdd20].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);

            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd0].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd1].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd2].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd3].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd4].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd5].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd6].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd7].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd8].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd9].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd10].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd11].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd12].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd13].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd14].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd15].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd16].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd17].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd18].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd19].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd20].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd21].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd22].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd23].txtBox);
            this.panel1.Controls.Add(this.txsAdd[(int)FormOutLay_TXAdd24].txtBox);

            // Amount boxes get numeric key filtering and TXAdd2 gets year-month filtering. Every
            // other box accepts all keys.
            this.txsAdd[(int)FormOutLay_TXAdd0].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd1].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd2].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            this.txsAdd[(int)FormOutLay_TXAdd3].Init(0, "", KeyPressType.NumKeyPress,true);
            this.txsAdd[(int)FormOutLay_TXAdd4].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd5].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd6].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAdd[(int)FormOutLay_TXAdd7].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd8].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd9].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAdd[(int)FormOutLay_TXAdd10].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd11].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd12].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAdd[(int)FormOutLay_TXAdd13].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd14].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd15].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAdd[(int)FormOutLay_TXAdd16].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd17].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd18].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAdd[(int)FormOutLay_TXAdd19].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd20].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd21].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAdd[(int)FormOutLay_TXAdd22].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd23].Init(0, "", KeyPressType.All);
            this.txsAdd[(int)FormOutLay_TXAdd24].Init(0, "", KeyPressType.All);

            // The loop covers indexes 0 to 11, so the paid toggle at 12 keeps its default
            // background.
            for (int i = 0; i < 12; i++)
            {
                bnsAdd[(int)i].BackColor = Color.Transparent;
            }
            // Each of tabs 1 to 4 is paired through AddXOR with the other three; bnsAdd[2], for
            // example, is linked to 1, 3 and 4. As a result only one mode tab shows as selected.
            for (int i = 0; i < 4; i++)
            {
                bnsAdd[1+i].SetOnOff();
                for (int j = 0; j < 4; j++)
                {
                    if (i == j) {
                        continue; }
                    else bnsAdd[1+i].AddXOR(bnsAdd[1+j]);
                }
            }

            // Leaving any description or amount box triggers TxtBox_Leave. This keeps notes, the
            // totals and the mode-1 amount in step with typing while editing is allowed.
            this.txsAdd[FormOutLay_TXAdd5].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd8].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd11].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd14].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd17].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd20].txtBox.Leave += this.TxtBox_Leave;

            this.txsAdd[FormOutLay_TXAdd6].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd9].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd12].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd15].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd18].txtBox.Leave += this.TxtBox_Leave;
            this.txsAdd[FormOutLay_TXAdd21].txtBox.Leave += this.TxtBox_Leave;


            // The mode-0 tab starts hidden. ShowOne shows it only for a record that is already in
            // mode 0.
            this.bnsAdd[FormOutLay_BNAdd1].Visible = false;
        }

        /// <summary>
        /// Copies the visible note rows into notes only while canEdit is set, so a read-only
        /// record's dictionary is never rewritten from its locked boxes.
        /// </summary>
        private void TxtBox_Leave(object sender, EventArgs e)
        {
            if(this.canEdit)this.SaveNote();
        }

        /// <summary>
        /// Dispatches panel1 button tags. Mode tabs are ignored while a record is open, and the
        /// company picker while editing is off. Save tags reset the same mode on success (8) or
        /// close the panel (9); a failed save leaves everything as it is.
        /// </summary>
        private void BnAccAdd(string t , string arp)
        {
            switch (Convert.ToInt32 (t))
            {
                case FormOutLay_BNAdd0:
                    this.panel1.Location = new System.Drawing.Point(10000, 0);
                    this.panelOpt.Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormOutLay_BNAdd1:
                    if (isReadMode) return;
                    P1SetMode(0);
                    break;
                case FormOutLay_BNAdd2:
                    if (isReadMode) return;
                    P1SetMode(1);
                    break;
                case FormOutLay_BNAdd3:
                    if (isReadMode) return;
                    P1SetMode(2);
                    break;
                case FormOutLay_BNAdd4:
                    if (isReadMode) return;
                    P1SetMode(3);
                    break;
                case FormOutLay_BNAdd5:
                    if (!canEdit) return;
                    panelOpt.Location = posOpt;
                    panelOpt.BringToFront(); 
                    break;

                case FormOutLay_BNAdd6:
                    NoteUp();
                    break;
                case FormOutLay_BNAdd7:
                    NoteNext();
                    break;

                case FormOutLay_BNAdd8: 
                    int ret = SaveAcc();
                    if (ret < 0) { break; }
                    // Passing p1ModeNow back to P1SetMode clears the fields for the next entry of
                    // the same kind while keeping the company chosen earlier.
                    this.P1SetMode(this.p1ModeNow);
                    break;
                case FormOutLay_BNAdd9:
                    int ret2 = SaveAcc();
                    if (ret2 < 0) { break; }
                    this.panel1.Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormOutLay_BNAdd10: DelAcc(); break;
                case FormOutLay_BNAdd11:
                    if (FormCompanyAdd.Core == null) FormCompanyAdd.Core =new FormCompanyAdd();
                    FormCompanyAdd.Core.ShowOne(comIdxNow);
                    break;
                // The toggle is restored to the record's stored state whatever the click did, and
                // a message says that the passbook deduction settlement must be cancelled before
                // it can be ticked.
                case FormOutLay_BNAdd12:
                    if (isOptedForIsPay)
                    {
                        this.bnsAdd[FormOutLay_BNAdd12].SetOpted();
                    }else
                    {
                        this.bnsAdd[FormOutLay_BNAdd12].SetOptNot();
                    }
                    FormAlert.ShowMsg("請先取消存摺扣款結算才能勾選", true);
                    break;
            }
        }
        /// <summary>
        /// Creates the five mode-1 boxes on panel1. The code box is forced to upper case and the
        /// date box uses year-month filtering.
        /// </summary>
        private void InitAddB()
        {
            txsAddB = new TextBoxPro[5];
            txsAddB[(int)FormOutLay_TXAddB0] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 106), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 1, 1);
            txsAddB[(int)FormOutLay_TXAddB1] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 145), Color.FromArgb(255, 68,101,140), Color.FromArgb(255, 218, 218, 218), 14, 1, false, false, 2, 10, 0, 0);
            txsAddB[(int)FormOutLay_TXAddB2] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 184), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 2, 0);
            txsAddB[(int)FormOutLay_TXAddB3] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 223), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 3, 0);
            txsAddB[(int)FormOutLay_TXAddB4] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 262), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 218, 218, 218), 14, 1, false, false, 2, 10,4, 0); 

            this.txsAddB[(int)FormOutLay_TXAddB0].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAddB[(int)FormOutLay_TXAddB2].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAddB[(int)FormOutLay_TXAddB3].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);

            this.panel1.Controls.Add(this.txsAddB[(int)FormOutLay_TXAddB0].txtBox);
            this.panel1.Controls.Add(this.txsAddB[(int)FormOutLay_TXAddB1].txtBox);
            this.panel1.Controls.Add(this.txsAddB[(int)FormOutLay_TXAddB2].txtBox);
            this.panel1.Controls.Add(this.txsAddB[(int)FormOutLay_TXAddB3].txtBox);
            this.panel1.Controls.Add(this.txsAddB[(int)FormOutLay_TXAddB4].txtBox);

            this.txsAddB[(int)FormOutLay_TXAddB0].Init(0, "", KeyPressType.All);
            this.txsAddB[(int)FormOutLay_TXAddB1].Init(0, "", KeyPressType.All);
            this.txsAddB[(int)FormOutLay_TXAddB2].Init(0, "", KeyPressType.EngNumMinusKeyPress);
            this.txsAddB[(int)FormOutLay_TXAddB3].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            this.txsAddB[(int)FormOutLay_TXAddB4].Init(0, "", KeyPressType.NumKeyPress,true);
            // CharacterCasing.Upper turns typed letters into capitals, so codes are saved in upper
            // case.
            this.txsAddB[(int)FormOutLay_TXAddB2].txtBox.CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// Creates the five mode-2 boxes at the same x as mode 1 but from y=62. Only one group is
        /// visible at a time, so the overlap is invisible.
        /// </summary>
        private void InitAddC()
        {
            txsAddC = new TextBoxPro[5];
            txsAddC[(int)FormOutLay_TXAddC0] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 62), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 1,1);
            txsAddC[(int)FormOutLay_TXAddC1] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 102), Color.FromArgb(255, 68, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1,true,false, 2, 6,0,0); 
            txsAddC[(int)FormOutLay_TXAddC2] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 140), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 2, 0);
            txsAddC[(int)FormOutLay_TXAddC3] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 179), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 10, 3, 0);
            txsAddC[(int)FormOutLay_TXAddC4] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 218), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false,false, 0, 10,4, 0); 

            this.txsAddC[(int)FormOutLay_TXAddC0].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAddC[(int)FormOutLay_TXAddC2].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.txsAddC[(int)FormOutLay_TXAddC3].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);

            this.panel1.Controls.Add(this.txsAddC[(int)FormOutLay_TXAddC0].txtBox);
            this.panel1.Controls.Add(this.txsAddC[(int)FormOutLay_TXAddC1].txtBox);
            this.panel1.Controls.Add(this.txsAddC[(int)FormOutLay_TXAddC2].txtBox);
            this.panel1.Controls.Add(this.txsAddC[(int)FormOutLay_TXAddC3].txtBox);
            this.panel1.Controls.Add(this.txsAddC[(int)FormOutLay_TXAddC4].txtBox);

            this.txsAddC[(int)FormOutLay_TXAddC0].Init(0, "", KeyPressType.All);
            this.txsAddC[(int)FormOutLay_TXAddC1].Init(0, "", KeyPressType.All);
            this.txsAddC[(int)FormOutLay_TXAddC2].Init(0, "", KeyPressType.EngNumMinusKeyPress);
            this.txsAddC[(int)FormOutLay_TXAddC3].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            this.txsAddC[(int)FormOutLay_TXAddC4].Init(0, "", KeyPressType.NumKeyPress, true);
            this.txsAddC[(int)FormOutLay_TXAddC2].txtBox.CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// Creates the mode-3 item and amount boxes and the shared memo box D2. D2 sits at x=482,
        /// where mode 1 shows its note rows instead.
        /// </summary>
        private void InitAddD()
        {
            txsAddD = new TextBoxPro[3];
            txsAddD[(int)FormOutLay_TXAddD0] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 62), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 4, 1, 1);
            txsAddD[(int)FormOutLay_TXAddD1] = ToolUI.MakeTextBoxPro(new Size(190, 25),
                    new Point(272, 102), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false,false,0, 10, 2, 0); 
            txsAddD[(int)FormOutLay_TXAddD2] = ToolUI.MakeTextBoxPro(new Size(708, 156),
                    new Point(482, 79), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1, false, true,0,1000, 0, 1);

            this.txsAddD[(int)FormOutLay_TXAddD0].txtBox.KeyDown += new KeyEventHandler(FormOutLay_EnterKeyDown);
            this.panel1.Controls.Add(this.txsAddD[(int)FormOutLay_TXAddD0].txtBox);
            this.panel1.Controls.Add(this.txsAddD[(int)FormOutLay_TXAddD1].txtBox);
            this.panel1.Controls.Add(this.txsAddD[(int)FormOutLay_TXAddD2].txtBox);

            this.txsAddD[(int)FormOutLay_TXAddD0].Init(0, "", KeyPressType.All);
            this.txsAddD[(int)FormOutLay_TXAddD1].Init(0, "", KeyPressType.NumKeyPress,true);
            this.txsAddD[(int)FormOutLay_TXAddD2].Init(0, "", KeyPressType.All);
        }

        /// <summary>
        /// Sizes and parks panelSettle, adds its two buttons from 2settle.zip, and creates the
        /// month and item-number boxes as plain TextBoxes with their own key, focus and click
        /// handlers.
        /// </summary>
        private void InitSettlePanel()
        {
            panelSettle.Size = new Size(262  , 331);
            panelSettle.Location = new System.Drawing.Point(10000, 0);

            ResBox.Clear();
            bnsSettle = new ImgBn("public_b9"
                    , new Size(160, 50)
                    , new Point(61, 238));
            bnsSettleX = new ImgBn("public_b1"
                    , new Size(50, 28)
                    , new Point(211, 1));
            bnsSettle.BackColor = Color.Transparent ;
            bnsSettle.SetEvent(this.bnSettleAcc, "0");
            bnsSettleX.BackColor = Color.Transparent;
            bnsSettleX.SetEvent(this.bnSettleAcc, "1");
            ResBox.ImgBnAdd(ref bnsSettle);
            ResBox.ImgBnAdd(ref bnsSettleX);
            this.panelSettle.Controls.Add(this.bnsSettle);
            this.panelSettle.Controls.Add(this.bnsSettleX);
            ResBox.ImgBnRun("2settle.zip");
            ResBox.ImgBnInit();


            // These are plain TextBoxes rather than TextBoxPro, so key filtering is done by the
            // handlers wired below.
            txsSettle = new System.Windows.Forms.TextBox[2];
            txsSettle[(int)0] = ToolUI.MakeTextBox(new System.Drawing.Size(150, 1),
                    new System.Drawing.Point(66, 72), System.Drawing.Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 7,1, 0);
            txsSettle[(int)1] = ToolUI.MakeTextBox(new System.Drawing.Size(150, 1),
                    new System.Drawing.Point(66, 162), System.Drawing.Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2,4, 2, 0);

            this.panelSettle.Controls.Add(this.txsSettle[0]);
            this.panelSettle.Controls.Add(this.txsSettle[1]);

            this.txsSettle[(int)0].KeyDown += new KeyEventHandler(Settle_EnterKeyDown);
            this.txsSettle[(int)1].KeyDown += new KeyEventHandler(Settle_EnterKeyDown);

            // [1] gets two KeyPress handlers. Both run in subscription order and each assigns
            // Handled, so the later Settle_PureNumKeyPress decides, accepting only digits and
            // backspace.
            this.txsSettle[(int)1].KeyPress += new KeyPressEventHandler(Settle_OnlyNumKeyPress);
            this.txsSettle[(int)0].KeyPress += new KeyPressEventHandler(Settle_PureYearMKeyPress);
            this.txsSettle[(int)1].KeyPress += new KeyPressEventHandler(Settle_PureNumKeyPress);

            // Leaving the month box normalizes it with BeRocYMNotNull. Clicking either box empties
            // it for fresh input.
            this.txsSettle[(int)0].Leave += new EventHandler(this.SettleMonth_Leave);
            this.txsSettle[(int)0].Click += new System.EventHandler(this.SettleMonth_Click);
            this.txsSettle[(int)1].Click += new System.EventHandler(this.SettleIdx_Click);
        }

        /// <summary>
        /// Tag "0" runs SavePack, which hides the panel only on success; any other tag just hides
        /// it.
        /// </summary>
        private void bnSettleAcc(string t, string arp)
        {
            if (t == "0")
            {
                SavePack();
            }
            else
            {
                this.panelSettle.Location = new System.Drawing.Point(10000, 0);
            }
        }

        /// <summary>
        /// Same Enter behaviour as FormOutLay_EnterKeyDown, attached to the two plain settlement
        /// boxes.
        /// </summary>
        private void Settle_EnterKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                /*获取从指定的控件开始，指定方向上的下一个可选择控件 
                 * this.ActiveControl：指定的控件
                 * true：是否向前移动或向后移动的布尔值。true 表示向前移动； false 表示向后移动。 
                 * true：当到达列表中的任一端时，是一定要进行环绕，即继续从列表的另一端进行搜索 
                 * true：确定是否搜索子控件的布尔值
                 * true: 确定是否包含当前指定的控件
                 */
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// A character passes when it is a digit 48 to 57, backspace (8) or '.' (46). For example,
        /// 'a' sets Handled to true and is dropped.
        /// </summary>
        private void Settle_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            //这是允许输入0-9数字,小数点，退格键
            if (!((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8)
                || e.KeyChar == 46)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// A character passes when it is a digit, backspace or '/' (47). For example, "12/05" can
        /// be typed while '-' is dropped.
        /// </summary>
        private void Settle_PureYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            //这是允许输入年月 id='/'都允许
            if (!((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8)
                || e.KeyChar == 47)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Only digits and backspace pass, so the item number cannot hold a sign or a decimal
        /// point.
        /// </summary>
        private void Settle_PureNumKeyPress(object sender, KeyPressEventArgs e)
        {
            //这是允许输入0--9数字 
            if (!(e.KeyChar < 48 || e.KeyChar > 57) || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// The month is normalized when focus leaves, so SavePack normally sees the normalized
        /// text.
        /// </summary>
        private void SettleMonth_Leave(object sender, EventArgs e)
        {
            this.txsSettle[0].Text = SqlFunc.BeRocYMNotNull(this.txsSettle[0].Text);
        }
        private void SettleMonth_Click(object sender, EventArgs e)
        {
            this.txsSettle[0].Text = "";
        }
        private void SettleIdx_Click(object sender, EventArgs e)
        {
            this.txsSettle[1].Text = "";
        }
        #endregion

        # region "custom Panel Control's EnterKeyDown"
        //在这里对Enter按键进行统一处理，把光标移动到下一个控件
        private void FormOutLay_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // Wired to the TextBoxPro inner boxes in InitAdd, InitAddB, InitAddC and InitAddD.
            if (e.KeyCode == Keys.Return)
            {
                /*获取从指定的控件开始，指定方向上的下一个可选择控件 
                 * this.ActiveControl：指定的控件
                 * true：是否向前移动或向后移动的布尔值。true 表示向前移动； false 表示向后移动。 
                 * true：当到达列表中的任一端时，是一定要进行环绕，即继续从列表的另一端进行搜索 
                 * true：确定是否搜索子控件的布尔值
                 * true: 确定是否包含当前指定的控件
                 */
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }


        #endregion

        #region "from SQL SELECT"
        /// <summary>
        /// Static entry point for other forms. With forceValue the form is created if missing;
        /// otherwise nothing happens until an instance exists.
        /// </summary>
        public static void SUpdateHtml(bool forceValue = false)
        {
            if (forceValue) if (Core == null) Core = new FormOutLayed();
            if (Core == null) return;
            Core.UpdateHtml();
        }

        /// <summary>
        /// Rebuilds the whole page. It re-registers a fresh HtmlCall host object, maps the virtual
        /// host talmerio to GlobalState.HtmlPathRoot, and navigates to the string from HmtlMake.
        /// Calls made before initialization return immediately.
        /// </summary>
        public void UpdateHtml()
        {
            if (!initOk) return;
            // The host object has to be in place before the page loads, because the page's script
            // looks up HtmlCall through window.chrome.webview.hostObjects.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio",
                              GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            // Each refresh loads a new document, so scroll position resets. The page's
            // DOMContentLoaded script then scrolls to the bottom.
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        /// <summary>
        /// Builds the page. For filters "0" and "4" it first lists the settlement batches, each
        /// with its rows and a footer. It then lists the unsettled rows with numbers and a running
        /// total, rebuilding settleInfos on the way. Last come the script functions that call
        /// HtmlCall, plus the hover image swaps.
        /// </summary>
        private string HmtlMake()
        {
            // Rows of the unsettled list under the current filter. Index 0 is the id, 1 the mode,
            // 5 the amount, and the other fields are used by HtmlMakePanelOne.
            List<string[]> vs = SqliteFunc.GetOuylayList(sqlArp, true);
            string html =HtmlFunc.GetHtml();
            // The page comes from NavigateToString and has no URL of its own. The base href makes
            // relative img/ paths resolve against the virtual host talmerio, which UpdateHtml maps
            // to GlobalState.HtmlPathRoot.
            html += "<head><base href='http://talmerio' target='_blank'>";
            html += "<style>";
            html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            html += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            html += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            html += ".tbn{border: 0;background-color:#df7153;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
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
            html += ".tdw{background-color:#DCE4E1;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += "</style>";
            html += "</head>";
            html += "<body class=bodyset oncontextmenu =\"return false\">";
            html += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>"+
                "<tr><td style='background-color:#cac9c9;'>";
            // Settled batches are listed only for the filters "0" and "4", above the unsettled
            // list.
            if (sqlArp == "0" || sqlArp == "4")
            {
                string[] lastPackTime = SqliteFunc.GetOutlayLastPackTime(true);
                List<string[]> packs = SqliteFunc.GetOutlayPacks(this.sqlArp, true);
                // sumP counts down so the last batch in the list reaches 0. Only that batch, and
                // only when its arps[3] is 0, offers the postpone button on its rows.
                int sumP = packs.Count;
                foreach (string[] arps in packs)
                {
                    sumP--;
                    string td = "";
                    td += "<table border=0 width=100%>";
                    td += "<tr><td>";
                    int[] m = new int[] { 0, 0, 0 };
                    int coms = 0;
                    bool showDelayBn = false;
                    if (sumP == 0 && SqlFunc.GetNumIntNoErr(arps[3]) == 0) showDelayBn = true;
                    List<string[]> pnoInfos = SqliteFunc.GetOutlayPno(Convert.ToInt32(arps[0]), true);
                    foreach (string[] arpPnos in pnoInfos)
                    {
                        // Rows with an empty id are skipped and do not advance the row number.
                        if (arpPnos[0] == "") continue;
                        {
                            coms += 1;
                            // m[0] sums rows whose arpPnos[13] is "0" and m[1] the rest, while
                            // m[2] sums all of them. For example, 300 with flag 0 and 200 with
                            // flag 1 give {300, 200, 500}. Only m[2] appears in the footer.
                            if (arpPnos[13] == "0")
                            {
                                m[0] += SqlFunc.GetNumIntNoErr(arpPnos[5]);
                            }
                            else
                            {
                                m[1] += SqlFunc.GetNumIntNoErr(arpPnos[5]);
                            }
                            m[2] += SqlFunc.GetNumIntNoErr(arpPnos[5]);
                            td += HtmlMakePanelPackOne(arpPnos, coms, showDelayBn);
                        }
                    }
                    td += "</td></tr>";
                    // The footer takes the row count from pnoInfos.Count, which also counts any
                    // skipped empty rows.
                    td += "<tr><td>" + HtmlMakePanelPnoOne(arps, m, lastPackTime, pnoInfos.Count) + "</td></tr>";
                    td += "</table>";
                    html += td;
                }
            }
            // Cleared and refilled here, so SavePack always works on the numbering of the latest
            // render.
            this.settleInfos.Clear();

            html += "<table border=0 width=100%>";
            html += "<tr><td>";
            // n is the display number and sum the running total. For example, amounts 100 and 250
            // show running totals 100 and 350.
            int n = 1, sum = 0;
            foreach (string[] arps in vs)
            {
                // Rows with an empty mode are left out of both the numbering and the total.
                if (arps[1] == "") continue;
                // n grows by one per kept row, so keys never repeat and Add cannot hit a
                // duplicate.
                settleInfos.Add(n, Convert.ToInt32( arps[0]));
                sum = sum + SqlFunc.GetNumIntNoErr(arps[5]);
                html += HtmlMakePanelOne(arps, n , sum);
                n++;
            }
            // The right panel receives the total of the unsettled rows only; settled batches are
            // not included.
            PanelRight.UpdateOutlay(sum);

            html += "</td></tr>";
            html += "</table>";

            html += "</td></tr>";
            html += "</table>";
            // sp passes a record id, while spu and spp pass a batch id and sk a row id. Each
            // awaits the matching HtmlCall method.
            html += "<script type=\"text/javascript\">";
            html += "async function sp(n){";
            html += "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.FormOutlayedShow(n);";
            html += "}";
            html += "async function spu(n){";
            html += "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayedUnpack(n);";
            html += "}";
            html += "async function spp(n){";
            html += "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayedPrint(n);";
            html += "}";
            html += "async function spay(n){";
            html += "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayedSetPay(n);";
            html += "}";
            html += "async function snpay(n){";
            html += "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayedSetNoPay(n);";
            html += "}";
            html += "async function sk(n){";
            html += "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.OutlayedSetUnPackOne(n);";
            html += "}";
            // The hover functions swap an image's src between state files and are called as
            // fn.call(this) from onmouseover and onmouseout.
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

            html += "function rfk(){this.setAttribute('src', 'img/exp_b9_1.png');}";
            html += "function cfk(){this.setAttribute('src','img/exp_b9_2.png');}";
            html += "function dfk(){this.setAttribute('src','img/exp_b9_3.png');}";

            html += HtmlFunc.GetScriptBind();
            html += HtmlFunc.GetScriptImgBn();
            // After load the page jumps to the bottom, where the newest unsettled rows appear.
            html += "document.addEventListener(\"DOMContentLoaded\", function() {" +
                    "window.scrollTo(0, document.body.scrollHeight);});";
            html += "</script>";
            html += "</body></html>";

            return html;
        }


        /// <summary>
        /// Renders one unsettled row: a numbered button that calls sp with the id, then a header
        /// for the mode, date, item, notes or memo, amount and running total. Empty fields in arps
        /// are first replaced with a space, which changes the caller's array.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int nIdx, int sums)
        {
            for (int i = 0; i < arps.Length; i++) if (arps[i] == "") arps[i] = " ";
            int payMode = Convert.ToInt32(arps[1]);
            string td = "<table border=0 width=100%><tr><td  class=tdw> "; 

            td += "<table border=0 width=100%><tr>";
            // arps[13] equal to "1" switches the number button to the tbn2 style; otherwise it
            // uses tbn.
            if (arps[13] == "1")
            {
                td += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            }else
            td += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            // The header depends on mode. Mode 0 shows the company and 帳戶扣款. Mode 1 shows the
            // company and its code, or the pay-type label when the code is blank. Mode 2 shows
            // 其他支出 and its code or 收據. Mode 3 shows 預支款.
            if (arps[1] == "0")
            {
                td += "<td width=196px><font class=com>" + System.Net.WebUtility.HtmlEncode(arps[12]) + "</font><br><font class=note>帳戶扣款";
            }else if (arps[1] == "1")
            {
                td += "<td width=196px><font class=com>" + System.Net.WebUtility.HtmlEncode(arps[12]) + "</font><br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    switch(arps[8])
                    {
                        case "0": td += "現金";break;
                        case "1": td += "繳款單"; break;
                        case "2": td += "匯款"; break;
                        case "3": td += "自動扣款"; break;
                    }
                }
                else
                {
                    td += System.Net.WebUtility.HtmlEncode(arps[9]);
                }
            }else if (arps[1] == "2")
            {
                td += "<td width=196px><font class=com>其他支出</font><br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    td += "收據";
                }
                else
                {
                    td += System.Net.WebUtility.HtmlEncode(arps[9]);
                }
            } else if (arps[1] == "3")
            {
                td += "<td width=196px><font class=com>預支款</font><font class=note>";
            }
            td +=  "<br>" + SqlFunc.TimeToRocMD(arps[4]) + "</font></td>";


            td += "<td width=2px class=barw></td>";

            td += "<td width=460px class=note>"; ;
            int notesID = 0;
            // Notes are read from the row's own id when arps[11] is "0", and otherwise from the
            // record named in arps[11]. This matches how ShowOne follows vs[12].
            if (arps[11] == "0")
            {
                notesID = Convert.ToInt32(arps[0]);
            }else
            {
                notesID = Convert.ToInt32(arps[11]);
            }


            td = td + System.Net.WebUtility.HtmlEncode(arps[3]) + "<br>";
            // Mode 1 lists each note as description(amount), followed by arps[10] in the rpay
            // style. Other modes show only arps[10].
            if (arps[1] == "1")
            {
                Dictionary<int, string[]> vs = SqliteFunc.GetOuylayOneNote(notesID);
                string s = "";
                foreach (KeyValuePair<int, string[]> item in vs)
                {
                    if (s.Length > 0) s +=  "<br>";
                    s = s + System.Net.WebUtility.HtmlEncode(item.Value[0]) + "(" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(item.Value[1]) ,false) + ")";
                }
                td += s;

                if (arps[10].Length > 0)
                {
                    td = td + "<br><font class=rpay>" + System.Net.WebUtility.HtmlEncode(arps[10]) + "</font>";
                }
            }
            else
            {
                td += System.Net.WebUtility.HtmlEncode(arps[10]);
            }


            td = td + "</td><td width=130px class=gold>" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(arps[5]), false) + "</td>";
            td += "<td width=2px class=barw></td>";
            td = td + "<td width=200px class=sums>" + sums.ToString() + "</td>";
            td += "</tr></table>";


            td += "</td></tr></table>";
            return td;
        }

        /// <summary>
        /// Renders one row inside a settled batch. It differs from HtmlMakePanelOne in its
        /// background style, in using arps[15] for the button style, in reserving 30 pixels of
        /// height per note, and in optionally adding the postpone button that calls sk.
        /// </summary>
        private string HtmlMakePanelPackOne(string[] arps ,int nIdx, bool showDelayBn = false)
        {

            for (int i = 0; i < arps.Length; i++) if (arps[i] == "") arps[i] = " ";
            int payMode = Convert.ToInt32(arps[1]);
            string td = "<table border=0 width=100%><tr><td  class=tdws> ";

            td += "<table border=0 width=100%><tr>";
            if (arps[15] == "1")
            {
                td += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            }
            else
                td += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            if (arps[1] == "0")
            {
                td += "<td width=196px><font class=com>" + System.Net.WebUtility.HtmlEncode(arps[12]) + "</font><br><font class=note>帳戶扣款";
            }
            else if (arps[1] == "1")
            {
                td += "<td width=196px><font class=com>" + System.Net.WebUtility.HtmlEncode(arps[12]) + "</font><br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    switch (arps[8])
                    {
                        case "0": td += "現金"; break;
                        case "1": td += "繳款單"; break;
                        case "2": td += "匯款"; break;
                        case "3": td += "自動扣款"; break;
                    }
                }
                else
                {
                    td += System.Net.WebUtility.HtmlEncode(arps[9]);
                }
            }
            else if (arps[1] == "2")
            {
                td += "<td width=196px><font class=com>其他支出</font><br><font class=note>";
                if (arps[9].Trim() == "")
                {
                    td += "收據";
                }
                else
                {
                    td += System.Net.WebUtility.HtmlEncode(arps[9]);
                }
            }
            else if (arps[1] == "3")
            {
                td += "<td width=196px><font class=com>預支款</font><font class=note>";
            }
            td += "<br>" + SqlFunc.TimeToRocMD(arps[4]) + "</font></td>";


            td += "<td width=2px class=barw></td>";

            td += "<td width=460px class=note>"; ;
            int notesID = 0;
            if (arps[11] == "0")
            {
                notesID = Convert.ToInt32(arps[0]);
            }
            else
            {
                notesID = Convert.ToInt32(arps[11]);
            }


            td = td + System.Net.WebUtility.HtmlEncode(arps[3]) + "<br>";
            int rows = 0;
            if (arps[1] == "1")
            {
                Dictionary<int, string[]> vs = SqliteFunc.GetOuylayOneNote(notesID);
                string s = "";
                foreach (KeyValuePair<int, string[]> item in vs)
                {
                    rows++;
                    if (s.Length > 0) s += "<br>";
                    s = s + System.Net.WebUtility.HtmlEncode(item.Value[0]) + "(" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(item.Value[1]), false) + ")";
                }
                td += s;

                if (arps[10].Length > 0)
                {
                    td = td + "<br><font class=rpay>" + System.Net.WebUtility.HtmlEncode(arps[10]) + "</font>";
                }
            }
            else
            {
                td += System.Net.WebUtility.HtmlEncode(arps[10]);
            }

            


            td = td + "</td><td width=130px class=gold>" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(arps[5]), false) + "</td>";
            td += "<td width=2px class=barw></td>";
            // The last cell is rows*30 pixels high, so three notes give 90px. Rows outside mode 1
            // have no notes and get height 0.
            td = td + "<td width=185px height="+(rows*30).ToString() +"px><font style='width:85px;display: inline-block;'>&nbsp;</font>";
            if(showDelayBn) td = td + " <img src=\"img/exp_b9_1.png\" onclick=\"sk(" + arps[0] + ");\"  onmouseover=\"cfk.call(this)\" onmouseout=\"rfk.call(this)\">";
            td += "</td>";
            td += "</tr></table>";


            td += "</td></tr></table>";
            return td;
        }

        /// <summary>
        /// Builds a batch footer showing the month from arps[2], the row count ns and the total
        /// sums[2]. The print button is always shown. The cancel button (spu) appears only when
        /// this batch's time equals the latest settlement time in lastPack[0].
        /// </summary>
        private string HtmlMakePanelPnoOne(string[] arps ,int[] sums ,string[] lastPack, int ns)
        {
            string td = "";
            td += "<table border=0 width=100% cellpadding=0 cellspacing=0><tr><td width=90px class=pmb> ";
            td = td + "<font class=pm>&nbsp;" + SqlFunc.TimeToM(arps[2]).ToString() + "月</font></td>";

            td = td + "<td colspan=7 class=pmb><font class=pmc>扣款結算：" + ns.ToString() + "筆  " + sums[2].ToString() + "元</font></td>";
            if (lastPack[0] == arps[2])
            {
                td += "<td width=450px align=right class=pmb>";
                td = td + " <img src=\"img/creport_a3_1.png\" onclick=\"spu(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"> <img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
            }else
            {
                td = td + "<td width=450px align=right class=pmb><img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
            }
            td += "</td></tr></table>";

            return td;
        }

        /// <summary>
        /// Runs once WebView2 has started. On failure initOk stays false and the list is never
        /// drawn. On success it enables UpdateHtml and draws the first page.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            this.initOk = true;
            UpdateHtml();
        }
        #endregion

        #region "Windows Code"

        /// <summary>
        /// Disposes the designer's component container, if any, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelOpt = new System.Windows.Forms.Panel();
            this.panelRPay = new System.Windows.Forms.Panel();
            this.panelSettle = new System.Windows.Forms.Panel();
            this.panelFast = new System.Windows.Forms.Panel();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new System.Drawing.Point(460, 0);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(1020, 900);
            this.panelWeb.TabIndex = 0;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.wv1.CreationProperties = null;
            this.wv1.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wv1.Location = new System.Drawing.Point(0, 0);
            this.wv1.Name = "wv1";
            this.wv1.Size = new System.Drawing.Size(1020, 900);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            //
            // panel1
            //
            this.panel1.Location = new System.Drawing.Point(37, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 1;
            // 
            // panelOpt
            // 
            this.panelOpt.BackgroundImage = global::TalmeRio.Properties.Resources.exp_back6;
            this.panelOpt.Location = new System.Drawing.Point(37, 176);
            this.panelOpt.Name = "panelOpt";
            this.panelOpt.Size = new System.Drawing.Size(200, 100);
            this.panelOpt.TabIndex = 2;
            // 
            // panelRPay
            // 
            this.panelRPay.BackgroundImage = global::TalmeRio.Properties.Resources.exp_back5;
            this.panelRPay.Location = new System.Drawing.Point(37, 323);
            this.panelRPay.Name = "panelRPay";
            this.panelRPay.Size = new System.Drawing.Size(200, 100);
            this.panelRPay.TabIndex = 3;
            // 
            // panelSettle
            // 
            this.panelSettle.BackgroundImage = global::TalmeRio.Properties.Resources.pocket_back2;
            this.panelSettle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelSettle.Location = new System.Drawing.Point(37, 459);
            this.panelSettle.Name = "panelSettle";
            this.panelSettle.Size = new System.Drawing.Size(200, 100);
            this.panelSettle.TabIndex = 4;
            // 
            // panelFast
            // 
            this.panelFast.BackgroundImage = global::TalmeRio.Properties.Resources.exp_back8;
            this.panelFast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelFast.Location = new System.Drawing.Point(37, 602);
            this.panelFast.Name = "panelFast";
            this.panelFast.Size = new System.Drawing.Size(200, 100);
            this.panelFast.TabIndex = 5;
            // 
            // FormOutLay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelFast);
            this.Controls.Add(this.panelSettle);
            this.Controls.Add(this.panelRPay);
            this.Controls.Add(this.panelOpt);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "FormOutLay";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormOutLay";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// panelWeb holds wv1 at x=460. The other panels are the pop-ups that the constructor
        /// resizes and parks off-screen.
        /// </summary>
        private Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private Panel panel1;
        private Panel panelOpt;
        private Panel panelRPay;
        private Panel panelSettle;
        private Panel panelFast;
        /// <summary>
        /// Stays null unless the designer adds components, which Dispose checks for.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

    }
}
