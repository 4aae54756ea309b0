/*
 * Runs a petty-cash screen with three parts: an entry panel (panel1) for one record in one of five
 * kinds, a settlement panel (panelSettle), and a WebView2 page listing records and settlement
 * packs. The page is rebuilt from SqliteFunc queries as one HTML string by HmtlMake. HmtlMake also
 * refills the four settleInfos dictionaries that SaveP2 reads, so a settlement always uses the
 * numbering of the last rendered page. Panels are shown and hidden by moving them between an
 * on-screen point and x=10000, not through Visible. The page calls back through the HtmlCall host
 * object, passing record or pack ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;

namespace TalmeRio
{
    public partial class FormPettyCash : Form
    {
        /// <summary>
        /// Set to the most recently constructed instance in the constructor, so other code can
        /// reach the form without a reference.
        /// </summary>
        public static FormPettyCash Core;
        
        private PanelLeft panelLeft;
        /// <summary>
        /// [0] is the settlement month box and [1] is the "settle up to item number" box;
        /// SettleCheck1 and SaveP2 read both.
        /// </summary>
        private TextBox[] txsSettle;
        /// <summary>
        /// Confirm and close buttons on panelSettle; both are routed to bnSettleAcc with tags "0"
        /// and "1".
        /// </summary>
        private ImgBn bnsSettle, bnsSettleX;
        /// <summary>
        /// Indexes 0 to 10 are filled in Init, and each index equals the FormPCash_BN constant
        /// passed back to BnAcc. 1 to 5 pick the record kind, 6 and 7 save, 8 deletes, 0 and 9
        /// close, and 10 settles.
        /// </summary>
        private ImgBn[] bns;
        /// <summary>
        /// [0] record id (always read-only), [1] text used only for kind 0, [2] date, [3] amount,
        /// [4] description; ShowOne and SaveP1 use this same order.
        /// </summary>
        private TextBox[] txs;
        /// <summary>
        /// [0] is the panel1 background for kind 0 and [1] for every other kind; the array is
        /// replaced by the images loaded in the constructor.
        /// </summary>
        private Image[] imgBacks = new Image[2];

        /// <summary>
        /// Four buttons placed directly on the form; their tag is their index, and BnMainAcc
        /// dispatches on it.
        /// </summary>
        private ImgBn[] bnsMain = new ImgBn[4];

        /// <summary>
        /// These values serve both as indexes into bns and as the tag strings handed to BnAcc;
        /// BnMainAcc reuses 0 to 3 for its own four buttons.
        /// </summary>
        const int FormPCash_BN0 = 0;
        const int FormPCash_BN1 = 1;
        const int FormPCash_BN2 = 2;
        const int FormPCash_BN3 = 3;
        const int FormPCash_BN4 = 4;
        const int FormPCash_BN5 = 5;
        const int FormPCash_BN6= 6;
        const int FormPCash_BN7 = 7;
        const int FormPCash_BN8 = 8;
        const int FormPCash_BN9 = 9;
        const int FormPCash_BN10 = 10;

        const int FormPCash_TX0 = 0;
        const int FormPCash_TX1 = 1;
        const int FormPCash_TX2 = 2;
        const int FormPCash_TX3 = 3;
        const int FormPCash_TX4 = 4;

        /// <summary>
        /// Id of the record last opened by ShowOne, which DelP1 deletes; stays -1 until a record is
        /// opened.
        /// </summary>
        int idxNow = -1;
        /// <summary>
        /// Current record kind, 0 to 4, set by Panel1SetMode and saved as the first field by
        /// SaveP1; -1 before any kind is picked.
        /// </summary>
        int optnow = -1;

        /// <summary>
        /// Becomes true only when WebView2 initialization succeeds; until then UpdateHtml returns
        /// at once, because CoreWebView2 cannot be used before that.
        /// </summary>
        bool initOk = false;

        /// <summary>
        /// Key of the chosen left-panel entry ("1" or "0"), passed to GetPCashPacks; HmtlMake emits
        /// settled pack blocks only when it is "0".
        /// </summary>
        string sqlArp = "0";

        /// <summary>
        /// All four are keyed by the 1-based row number shown on the page for each unsettled
        /// record. settleInfos holds the record id, settleInfos2 the amount, settleInfos3 the
        /// running balance after that row, and settleInfos4 the opening balance, which is the same
        /// for every row.
        /// </summary>
        Dictionary<int, int> settleInfos = new Dictionary<int, int>();
        Dictionary<int, int> settleInfos2 = new Dictionary<int, int>();
        Dictionary<int, int> settleInfos3 = new Dictionary<int, int>();
        Dictionary<int, int> settleInfos4 = new Dictionary<int, int>();
        /// <summary>
        /// The order matters: Init must create bns before the loops below touch bns[1] to bns[10].
        /// EnsureCoreWebView2Async, called just above, only starts WebView2 setup; the first page
        /// is drawn later in wv1_CoreWebView2InitializationCompleted. Settings are read from
        /// configuration: the DPI scaling and the web zoom factor.
        /// </summary>
        public FormPettyCash()
        {
            InitializeComponent();
            Core = this;

            //桌面版
            this.wv1.EnsureCoreWebView2Async();
            GlobalState.formPettyCash = this;

            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb(); ;

            Init();
            InitSettlePanel();

            PanelRight.Init(this);

            // The two names load in order into imgBacks[0] and imgBacks[1], which Panel1SetMode
            // and ShowOne switch between.
            imgBacks = ResBoxLoader.LoadImgs(
                        lisName: new[]{
                            "pocket_back1",      "pocket_back1a" },
                        theFilePath: @"7b.zip");
            // Each image-button batch here and in Init and InitSettlePanel follows the same
            // sequence: Clear, one ImgBnAdd per button, ImgBnRun with an archive name, then
            // ImgBnInit.
            ResBox.Clear();
            bnsMain = new ImgBn[4];
            ResBox.Clear();
            // The y coordinate of this button is the constant FormPCash_BN10, so it sits at y=10
            // above the other three.
            bnsMain[0] = new ImgBn("pocket_b2", new Size(120, 78), new Point(1485, FormPCash_BN10));
            bnsMain[1] = new ImgBn("pocket_b1", new Size(120, 80), new Point(1485, 710));
            bnsMain[2] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bnsMain[3] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));

            for (int i = 0; i < 4; i++)
            {
                this.Controls.Add(bnsMain[i]);
                bnsMain[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
            }

            ResBox.ImgBnRun(@"7m.zip");
            ResBox.ImgBnInit();


            // Makes the backgrounds of bns[1] to bns[10] transparent; bns[0] keeps its default.
            for (var i = 0; i < FormPCash_BN10; i++)
            {
                bns[1 + i].BackColor = Color.Transparent;
            }

            // Turns the five kind buttons bns[1] to bns[5] into on/off buttons. Each one is given
            // the other four through AddXOR, for example bns[1] gets bns[2] to bns[5].
            for (int i = 0; i < 5; i++)
            {
                bns[1 + i].SetOnOff();
                for (int j = 0; j < 5; j++)
                {
                    if (i == j) continue;
                    bns[1 + i].AddXOR(bns[1 + j]);
                }
            }
            // Both panels get their working size and are parked off-screen at x=10000 until a
            // button moves them into view.
            panel1.Size = new Size(1252, 378);
            panel1.Location = new Point(10000, 0);

            panelSettle.Size = new Size(262, 331);
            panelSettle.Location = new Point(10000, 0);
        }
        /// <summary>
        /// Creates the shared FormViewPCash on first use through its static Core and reuses it for
        /// later calls, then shows pack pno.
        /// </summary>
        public void PrintPack(int pno)
        {
            if (FormViewPCash.Core == null)
                FormViewPCash.Core = new FormViewPCash();
            FormViewPCash.Core.ShowWindow(pno);
        }
        /// <summary>
        /// Hides both panels and the form itself by moving them off-screen; ShowWindow brings the
        /// form back to y=140.
        /// </summary>
        public void CloseAll()
        {
            panel1.Location = new Point(10000, 0);
            panelSettle.Location = new Point(10000, 0);
            this.Location = new Point(10000, 0);
        }
        /// <summary>
        /// The left panel and the right panel are rebuilt on each show; the page is rebuilt only
        /// when needRefresh is true.
        /// </summary>
        public void ShowWindow(bool needRefresh = false)
        {
            if (needRefresh) UpdateHtml();

            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();

            ReFreshLeft();
            PanelRight.Init(this);
        }
        /// <summary>
        /// Tag "0" opens the settlement panel, "1" opens a new kind-0 entry, and "2" and "3" scroll
        /// the page to the top or bottom. Scrolling uses CoreWebView2, so WebView2 initialization
        /// must already have finished.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormPCash_BN0:
                    SettleAcc();
                    break;
                case FormPCash_BN1:
                    Panel1SetMode(0);
                    break;
                case FormPCash_BN2:
                    string js1 = "window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(js1);
                    break;
                case FormPCash_BN3:
                    string js = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(js);
                    break;
            }
        }
        /// <summary>
        /// The previous PanelLeft is disposed before a new one is added, so repeated shows do not
        /// stack panels. Each dictionary key becomes the tag that BnLeftAcc receives.
        /// </summary>
        public void ReFreshLeft()
        {
            if (panelLeft != null) panelLeft.Dispose();

            Dictionary<int, string> lefts = new Dictionary<int, string>();
            lefts.Add(1, "本月未結");
            lefts.Add(0, "前一月");

            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(lefts, BnLeftAcc);
            this.Controls.Add(panelLeft);
        }
        /// <summary>
        /// The key becomes sqlArp, which picks which packs HmtlMake queries and shows; the page is
        /// then rebuilt.
        /// </summary>
        private void BnLeftAcc(string t, string arp)
        {
            int i = Convert.ToInt32(t);
            sqlArp = i.ToString();
            UpdateHtml();
        }

        /// <summary>
        /// Uses the same image-batch sequence as the constructor, with its own archive. Box [0]
        /// (month) accepts digits, backspace and '/', and is normalized when focus leaves it. Box
        /// [1] (item number) has two KeyPress handlers. Both set e.Handled on every key, and
        /// Settle_PureNumKeyPress runs second, so its result wins: '.' is rejected and only digits
        /// and backspace get through. Clicking either box clears it.
        /// </summary>
        private void InitSettlePanel()
        {
            ResBox.Clear();
            bnsSettle = new ImgBn("public_b9", new Size(160, 50), new Point(61, 238));
            bnsSettleX = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bnsSettle.BackColor = Color.Transparent;
            bnsSettle.SetEvent(bnSettleAcc, "0");
            bnsSettleX.BackColor = Color.Transparent;
            bnsSettleX.SetEvent(bnSettleAcc, "1");
            ResBox.ImgBnAdd(ref bnsSettle);
            ResBox.ImgBnAdd(ref bnsSettleX);
            panelSettle.Controls.Add(bnsSettle);
            panelSettle.Controls.Add(bnsSettleX);
            ResBox.ImgBnRun(@"2settle.zip");
            ResBox.ImgBnInit();

            txsSettle = new TextBox[2];
            txsSettle[0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 7, 1, 0);
            txsSettle[1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 162), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 2, 0);

            panelSettle.Controls.Add(txsSettle[0]);
            panelSettle.Controls.Add(txsSettle[1]);
            txsSettle[0].KeyDown += Settle_EnterKeyDown;
            txsSettle[1].KeyDown += Settle_EnterKeyDown;
            txsSettle[1].KeyPress += Settle_OnlyNumKeyPress;
            txsSettle[0].KeyPress += Settle_PureYearMKeyPress;
            txsSettle[1].KeyPress += Settle_PureNumKeyPress;

            txsSettle[0].Leave += SettleMonth_Leave;
            txsSettle[0].Click += SettleMonth_Click;
            txsSettle[1].Click += SettleIdx_Click;
        }
        /// <summary>
        /// "0" runs the settlement through SaveP2; any other tag only hides the panel.
        /// </summary>
        private void bnSettleAcc(string t, string arp)
        {
            if (t == "0")
            {
                SaveP2();
            }
            else
            {
                panelSettle.Location = new Point(10000, 0);
            }
        }
        /// <summary>
        /// Enter moves focus to the next tab stop, searching nested controls and wrapping at the
        /// end, so the boxes can be filled in sequence.
        /// </summary>
        private void Settle_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// Key codes 48 to 57 are the ASCII digits, 8 is backspace and 46 is '.'; setting Handled
        /// to true drops any other key.
        /// </summary>
        private void Settle_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 46)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts digits, backspace and '/', so a month such as a year and month separated by '/'
        /// can be typed.
        /// </summary>
        private void Settle_PureYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts only digits and backspace.
        /// </summary>
        private void Settle_PureNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Rewrites the typed month through SqlFunc.BeRocYMNotNull whenever focus leaves the box.
        /// </summary>
        private void SettleMonth_Leave(object sender, EventArgs e)
        {
            txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
        }
        private void SettleMonth_Click(object sender, EventArgs e)
        {
            txsSettle[0].Text = "";
        }
        private void SettleIdx_Click(object sender, EventArgs e)
        {
            txsSettle[1].Text = "";
        }

        /// <summary>
        /// Creates an array of length FormPCash_BN10 + 4 but fills only indexes 0 to 10. Each
        /// button's tag is its own index, so BnAcc can switch on the constants. Only bns[0] to
        /// bns[8] are placed on panel1 here.
        /// </summary>
        private void Init()
        {
            bns = new ImgBn[FormPCash_BN10 + 4];
            ResBox.Clear();

            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(1201, 1));
            bns[1] = new ImgBn("pocket_a1", new Size(130, 50), new Point(21, 51));
            bns[2] = new ImgBn("pocket_a2", new Size(130, 50), new Point(21, 103));
            bns[3] = new ImgBn("pocket_a3", new Size(130, 50), new Point(21, 155));
            bns[4] = new ImgBn("pocket_a5", new Size(130, 50), new Point(21, 207));
            bns[5] = new ImgBn("pocket_a6", new Size(130, 50), new Point(21, 259));
            bns[6] = new ImgBn("public_b2", new Size(130, 74), new Point(1101, 51));
            bns[7] = new ImgBn("public_b3", new Size(130, 74), new Point(1101, 135));
            bns[8] = new ImgBn("public_b4", new Size(130, 50), new Point(1101, 219));
            bns[9] = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bns[FormPCash_BN10] = new ImgBn("pocket_b3", new Size(160, 50), new Point(61, 148));


            bns[0].SetEvent(BnAcc, ((int)FormPCash_BN0).ToString());
            ResBox.ImgBnAdd(ref bns[0]);
            bns[1].SetEvent(BnAcc, ((int)FormPCash_BN1).ToString());
            ResBox.ImgBnAdd(ref bns[1]);
            bns[2].SetEvent(BnAcc, ((int)FormPCash_BN2).ToString());
            ResBox.ImgBnAdd(ref bns[2]);
            bns[3].SetEvent(BnAcc, ((int)FormPCash_BN3).ToString());
            ResBox.ImgBnAdd(ref bns[3]);
            bns[4].SetEvent(BnAcc, ((int)FormPCash_BN4).ToString());
            ResBox.ImgBnAdd(ref bns[4]);
            bns[5].SetEvent(BnAcc, ((int)FormPCash_BN5).ToString());
            ResBox.ImgBnAdd(ref bns[5]);
            bns[6].SetEvent(BnAcc, ((int)FormPCash_BN6).ToString());
            ResBox.ImgBnAdd(ref bns[6]);
            bns[7].SetEvent(BnAcc, ((int)FormPCash_BN7).ToString());
            ResBox.ImgBnAdd(ref bns[7]);
            bns[8].SetEvent(BnAcc, ((int)FormPCash_BN8).ToString());
            ResBox.ImgBnAdd(ref bns[8]);
            bns[9].SetEvent(BnAcc, ((int)FormPCash_BN9).ToString());
            ResBox.ImgBnAdd(ref bns[9]);
            bns[FormPCash_BN10].SetEvent(BnAcc, ((int)FormPCash_BN10).ToString());
            ResBox.ImgBnAdd(ref bns[FormPCash_BN10]);

            ResBox.ImgBnRun(@"7k.zip");
            ResBox.ImgBnInit();

            panel1.Controls.Add(bns[0]);
            panel1.Controls.Add(bns[1]);
            panel1.Controls.Add(bns[2]);
            panel1.Controls.Add(bns[3]);
            panel1.Controls.Add(bns[4]);
            panel1.Controls.Add(bns[5]);
            panel1.Controls.Add(bns[6]);
            panel1.Controls.Add(bns[7]);
            panel1.Controls.Add(bns[8]);


            // Box [4] is the large multi-line description box. Enter moves focus only from boxes
            // [1] to [3]. Key filters: [3] accepts digits, '.', '-' and backspace; [0] and [1]
            // accept letters, digits, '-', '.', '/' and backspace; [2] accepts digits, '.', '/'
            // and backspace. Box [1] converts input to upper case, and box [2] is normalized as a
            // date when focus leaves it.
            txs = new TextBox[5];
            txs[0] = ToolUI.MakeTextBox(new Size(64, 1), new Point(5, 5), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 227, 166, 34), 14, 2, true, false, 2, 4, 0, 0);
            txs[1] = ToolUI.MakeTextBox(new Size(190, 1), new Point(272, 62), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 1, 0);
            txs[2] = ToolUI.MakeTextBox(new Size(190, 1), new Point(272, 101), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 2, 0);
            txs[3] = ToolUI.MakeTextBox(new Size(190, 1), new Point(272, 140), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 3, 0);
            txs[4] = ToolUI.MakeTextBox(new Size(574, 248), new Point(482, 56), Color.FromArgb(255, 74, 74, 74), Color.FromArgb(255, 226, 226, 226), 14, 1, false, true, 0, 2000, 4, 1);
            txs[1].KeyDown += FormPCash_EnterKeyDown;
            txs[2].KeyDown += FormPCash_EnterKeyDown;
            txs[3].KeyDown += FormPCash_EnterKeyDown;

            panel1.Controls.Add(txs[0]);
            panel1.Controls.Add(txs[1]);
            panel1.Controls.Add(txs[2]);
            panel1.Controls.Add(txs[3]);
            panel1.Controls.Add(txs[4]);
            txs[3].KeyPress += FormPCash_OnlyNumBarKeyPress;
            txs[0].KeyPress += FormPCash_OnlyEngNumKeyPress;
            txs[1].KeyPress += FormPCash_OnlyEngNumKeyPress;
            txs[2].KeyPress += FormPCash_OnlyYearMKeyPress;

            txs[1].CharacterCasing = CharacterCasing.Upper;
            txs[2].Leave += FormPettyCash_Leave;

        }
        /// <summary>
        /// Handles leaving the date box txs[2], not the form, and rewrites its text through
        /// BeRocYMDNotNull.
        /// </summary>
        private void FormPettyCash_Leave(object sender, EventArgs e)
        {
            txs[2].Text = SqlFunc.BeRocYMDNotNull(txs[2].Text);
        }
        /// <summary>
        /// BN1 to BN5 open an empty entry of kind 0 to 4. BN6 saves and, on success, reopens an
        /// empty entry of the same kind for the next record. BN7 saves and hides panel1. BN8
        /// deletes the record opened by ShowOne. BN0 and BN9 close panel1 and panelSettle, and BN10
        /// runs the settlement.
        /// </summary>
        private void BnAcc(string t, string arp)
        {
            
            switch (Convert.ToInt32(t))
            {
                case FormPCash_BN0:
                    panel1.Location = new Point(10000, 0);
                    break;
                case FormPCash_BN1:
                    Panel1SetMode(0);
                    break;
                case FormPCash_BN2:
                    Panel1SetMode(1);
                    break;
                case FormPCash_BN3:
                    Panel1SetMode(2);
                    break;
                case FormPCash_BN4:
                    Panel1SetMode(3);
                    break;
                case FormPCash_BN5:
                    Panel1SetMode(4);
                    break;
                case FormPCash_BN6://續打
                    int aint = SaveP1();
                    if (aint > 0) Panel1SetMode(optnow);
                    break;
                case FormPCash_BN7://存檔
                    if (SaveP1() > 0) panel1.Location = new Point(10000, 0);
                    break;
                case FormPCash_BN8://刪除
                    DelP1();
                    break;
                case FormPCash_BN9:
                    panelSettle.Location = new Point(10000, 0);
                    break;
                case FormPCash_BN10:
                    SaveP2();
                    break;
            }
        }
        /// <summary>
        /// Accepts digits, backspace and '.'.
        /// </summary>
        private void FormPCash_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 46)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same as the digit filter but also accepts '-', so a negative amount can be typed.
        /// </summary>
        private void FormPCash_OnlyNumBarKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 46 || e.KeyChar == '-')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts ASCII letters, digits, '-', '/', '.' and backspace.
        /// </summary>
        private void FormPCash_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == 8 || e.KeyChar == 46 || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts digits, '.', '/' and backspace for date entry.
        /// </summary>
        private void FormPCash_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8 || e.KeyChar == 46 || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts exactly the same characters as FormPCash_OnlyEngNumKeyPress.
        /// </summary>
        private void FormPCash_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == 8 || e.KeyChar == 46 || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Enter moves focus to the next tab stop, wrapping at the end.
        /// </summary>
        private void FormPCash_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// Only the item-number box is cleared; the month typed last time is kept for the next
        /// settlement.
        /// </summary>
        private void SettleAcc()
        {
            txsSettle[1].Text = "";
            panelSettle.Location = new Point(1485, 0);
        }

        /// <summary>
        /// A negative tar keeps the current optnow, so the screen can be reset without changing
        /// kind. Kind 0 uses background 0 and shows txs[1]; every other kind uses background 1 and
        /// hides it. All boxes are cleared, and kind 4 gets a fixed description text. The kind and
        /// save buttons are shown, delete is hidden and the input boxes become editable, which is
        /// the reverse of ShowOne's read-only view.
        /// </summary>
        private void Panel1SetMode(int tar)
        {
            if (tar >= 0) optnow = tar;
            if (optnow == 0)
            {
                panel1.BackgroundImage = imgBacks[0];
                txs[1].Visible = true;
            }
            else
            {
                panel1.BackgroundImage = imgBacks[1];
                txs[1].Visible = false;
            }

            bns[1 + optnow].SetOpted();

            txs[0].Text = "";
            txs[1].Text = "";
            txs[2].Text = "";
            txs[3].Text = "";
            txs[4].Text = "";
            if (optnow == 4) txs[4].Text = "回補零用金";
            bns[1].Visible = true;
            bns[2].Visible = true;
            bns[3].Visible = true;
            bns[4].Visible = true;
            bns[5].Visible = true;
            bns[6].Visible = true;
            bns[7].Visible = true;
            bns[8].Visible = false;
            txs[0].ReadOnly = true;
            txs[1].ReadOnly = false;
            txs[2].ReadOnly = false;
            txs[3].ReadOnly = false;
            txs[4].ReadOnly = false;
            panel1.Location = new Point(334, 331);

            panel1.BringToFront();
        }

        /// <summary>
        /// Returns 1 after a successful save and -1 on any validation or storage failure. Checks
        /// run in order: date empty, date invalid, amount empty, description empty, and the first
        /// failure stops the save. For kind 0 an empty txs[1] is replaced by a fixed text before
        /// the checks.
        /// </summary>
        private int SaveP1()
        {
            string[] seek = new string[5];

            seek[0] = optnow.ToString();
            seek[1] = txs[1].Text;
            seek[2] = txs[2].Text;
            seek[3] = txs[3].Text;
            seek[4] = txs[4].Text;

            if (optnow == 0)
            {//發票
                if (seek[1].Length == 0) seek[1] = "發票";
            }

            if (seek[2].Length == 0)
            {
                FormAlert.Show("請先輸入 日期!!", true);
                return -1;
            }
            else if (!SqlFunc.CheckDateTime(seek[2]))
            {
                MessageBox.Show("請先輸入正確日期!!");
                return -1;
            }
            else if (seek[3].Length == 0)
            {
                FormAlert.Show("請先輸入 金額合計!!", true);
                return -1;
            }
            else if (seek[4].Length == 0)
            {
                FormAlert.Show("請先輸入 單據內容說明!!", true);
                return -1;
            }
            else
            {
                // The date is stored in the form produced by RocToTimeBe, and the amount as the
                // integer string from GetNumIntNoErr.
                seek[2] = SqlFunc.RocToTimeBe(seek[2]);

                seek[3] = SqlFunc.GetNumIntNoErr(seek[3]).ToString();

                // Kind 4 is stored with its sign flipped: "500" is saved as "-500" and "-500" as
                // "500". HmtlMakePanelOne flips it back for display, so "-500" is listed as
                // "+500". Subtracting the stored -500 raises the running balance by 500.
                if (optnow == 4)
                {
                    if (seek[3].Contains("-"))
                        seek[3] = Math.Abs(SqlFunc.GetNumIntNoErr(seek[3])).ToString();
                    else
                        seek[3] = "-" + seek[3];
                }

                int aint = SqliteFunc.SavePCash(seek);
                if (aint < 0)
                {
                    FormAlert.Show("零用金存檔錯誤!!", true);
                    return -1;
                }

                // After a save, the page and the settleInfos numbering are rebuilt, and the right
                // panel is told to refresh.
                UpdateHtml();

                PanelRight.UpdateInfo(5);
                return 1;
            }
        }

        /// <summary>
        /// SettleCheck1 must pass first. Walking settleInfos2, the loop stops at the first key
        /// above the typed item number. It adds only positive amounts, so kind-4 entries stored as
        /// negative are skipped, and it keeps the balance and opening balance of the last included
        /// row. Example: opening balance 1000, rows 100, -500 and 200 give balances 900, 1400 and
        /// 1200. Settling to item 2 gives tar[1]=100, tar[0]=1400 and tar[3]=1000.
        /// </summary>
        private void SaveP2()
        {
            if (SettleCheck1() < 0) return;

            int lastCheckIdx = Convert.ToInt32(txsSettle[1].Text);

            int[] tar = new int[4];
            //取結算結餘
            string[] lists3 = SqliteFunc.GetPCash();
            int aintNowTotalCredit = 0;
            int aintPreTotalCredit = 0;
            int aintInPrice = 0;

            foreach (var pair in settleInfos2)
            {
                if (pair.Key > lastCheckIdx) break;
                if (pair.Value > 0) aintNowTotalCredit += pair.Value;
                aintPreTotalCredit = settleInfos3[pair.Key];
                aintInPrice = settleInfos4[pair.Key];
            }

            tar[0] = aintPreTotalCredit;
            tar[1] = aintNowTotalCredit;
            tar[2] = SqlFunc.GetNumIntNoErr(lists3[1]);
            tar[3] = aintInPrice;

            // The whole settleInfos map of record ids is passed along with lastCheckIdx; a result
            // above 0 counts as success and rebuilds the page.
            int aint = SqliteFunc.SavePCashPack(txsSettle[0].Text, settleInfos, lastCheckIdx, tar);
            if (aint > 0)
            {
                panelSettle.Location = new Point(10000, 0);
                FormAlert.ShowMsg("結算統計完成", true);
                UpdateHtml();
            }
        }
        /// <summary>
        /// Returns 1 when a settlement may run and -1 after showing the reason. It requires at
        /// least one unsettled row, then a month that is present and valid, then an item number.
        /// </summary>
        private int SettleCheck1()
        {
            if (settleInfos.Count == 0)
            {
                FormAlert.Show("無收入資料!!", true);
                return -1;
            }
            else if (txsSettle[0].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算月份!!", true);
                return -1;
            }
            else if (!SqlFunc.CheckDateTime(txsSettle[0].Text))
            {
                MessageBox.Show("請先輸入正確月份!!");
                return -1;
            }
            else if (txsSettle[1].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算至項次!!", true);
                return -1;
            }

            if (!SqlFunc.CheckDateTime(txsSettle[0].Text))
            {
                txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
            }
            // ParseExact needs both RocToTimeBe's result and the stored last pack time in exactly
            // yyyy-MM-dd form, with surrounding whitespace allowed; any other form throws
            // FormatException. A month earlier than the last pack is rejected, but the same month
            // passes this check.
            string time = SqlFunc.RocToTimeBe(txsSettle[0].Text);
            DateTime sqltime = DateTime.ParseExact(time, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            string[] lasts = SqliteFunc.GetPCashLastPackTime();

            DateTime sqltime2 = DateTime.ParseExact(lasts[0], "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            if (sqltime < sqltime2)
            {
                FormAlert.Show("結算月份不可比上次舊!!", true);
                return -1;
            }

            // A month that CheckPCashLastPack reports as already packed is rejected.
            bool billok = SqliteFunc.CheckPCashLastPack(time);
            if (billok)
            {
                FormAlert.Show("月份" + txsSettle[0].Text + "已彙整，無法結算!!", true);
                return -1;
            }

            return 1;
        }
        /// <summary>
        /// Returns 0 when the user answers No, -1 when the delete fails and 1 on success. It
        /// deletes idxNow, the record last opened by ShowOne.
        /// </summary>
        private int DelP1()
        {
            DialogResult d = FormAlert.Show("確定要刪除?", false);

            if (d == DialogResult.No) return 0;
            int aint = SqliteFunc.DelPCash(idxNow);
            if (aint < 0)
            {
                FormAlert.Show("刪除出錯!!", true);
                return -1;
            }

            panel1.Location = new Point(10000, 0);

            UpdateHtml();

            return 1;
        }
        /// <summary>
        /// Cancels settlement pack pno after confirmation and rebuilds the page on success; a
        /// failure only shows a message.
        /// </summary>
        public void DelPno(int pno)
        {
            DialogResult d = FormAlert.Show("確定要取消結算? ", false);

            if (d == DialogResult.No) return;
            int aint = SqliteFunc.DelPCashPack(pno);
            if (aint < 0)
            {
                FormAlert.Show("取消失敗!!", true);
                return;
            }

            UpdateHtml();
        }
        /// <summary>
        /// Reads the record's fields by index: [0] id, [1] kind "0" to "4", [2] kind-0 text, [3]
        /// date, [4] amount, [5] description. Only the button of the record's kind stays visible
        /// and selected, and a kind outside 0 to 4 leaves all five hidden. All boxes become
        /// read-only, the save buttons are hidden and the delete button is shown.
        /// </summary>
        public void ShowOne(int idx)
        {
            idxNow = idx;
            string[] lists = SqliteFunc.GetPCashOne(idx);

            if (lists[1] == "0")
            {
                panel1.BackgroundImage = imgBacks[0];
                txs[1].Visible = true;
            }
            else
            {
                panel1.BackgroundImage = imgBacks[1];
                txs[1].Visible = false;
            }
            bns[1].Visible = false;
            bns[2].Visible = false;
            bns[3].Visible = false;
            bns[4].Visible = false;
            bns[5].Visible = false;
            switch (lists[1])
            {
                case "0":
                    bns[1].SetOpted();
                    bns[1].Visible = true;
                    break;
                case "1":
                    bns[2].SetOpted();
                    bns[2].Visible = true;
                    break;
                case "2":
                    bns[3].SetOpted();
                    bns[3].Visible = true;
                    break;
                case "3":
                    bns[4].SetOpted();
                    bns[4].Visible = true;
                    break;
                case "4":
                    bns[5].SetOpted();
                    bns[5].Visible = true;
                    break;
            }
            txs[0].Text = lists[0];
            txs[1].Text = lists[2];
            txs[2].Text = SqlFunc.TimeToRocYMD(lists[3]);
            txs[3].Text = lists[4];
            txs[4].Text = lists[5];
            txs[0].ReadOnly = true;
            txs[1].ReadOnly = true;
            txs[2].ReadOnly = true;
            txs[3].ReadOnly = true;
            txs[4].ReadOnly = true;
            bns[6].Visible = false;
            bns[7].Visible = false;
            bns[8].Visible = true;

            panel1.Location = new Point(334, 331);
            panel1.BringToFront();
        }
        public void UpdateHtml()
        {
            if (!initOk) return;

            // The host object must be present for the sp, spu and spp scripts to reach HtmlCall.
            // The folder mapping lets "img/..." paths load through the talmerio host named in the
            // base tag.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "talmerio",
                GlobalState.HtmlPathRoot,
                CoreWebView2HostResourceAccessKind.Allow);

            // The whole page is regenerated from the database on every call, which also renumbers
            // the rows and refills the settleInfos maps.
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        /// <summary>
        /// Builds the full page as one string. First come the settled packs from
        /// GetPCashPacks(sqlArp), each with its records and a header. Then the unsettled records
        /// from GetPCashList are listed with a running balance. Last come the scripts that call
        /// HtmlCall.
        /// </summary>
        private string HmtlMake()
        {
            List<string[]> lists = SqliteFunc.GetPCashList();
            string[] lists2 = SqliteFunc.GetPCash();
            int aintSumCredit = SqlFunc.GetNumIntNoErr(lists2[1]);
            int aintSumCredit2 = aintSumCredit;

            string info = HtmlFunc.GetHtml();

            // The base href points at the virtual host mapped in UpdateHtml, so relative "img/..."
            // sources load from GlobalState.HtmlPathRoot.
            info += "<head><base href='http://talmerio' target='_blank'>";

            info += "<style>";
            info += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            info += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            info += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            info += ".pm{color:#FFFFFF;font-size:20pt;font-weight: bold;}";
            info += ".pmc{color:#D0EAF0;font-size:14pt;font-weight: bold;}";
            info += ".pmb{background-color:#276e82;font-size:12pt;font-weight: bold;height:45px ;margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;}";
            info += ".vno{color:#4a4a4a;font-size:14pt;font-weight: bold;}";
            info += ".vno2{color:#7e1ce4;font-size:14pt;font-weight: bold;}";
            info += ".vtime{color:#7D898B;font-size:14pt;font-weight: bold;}";
            info += ".gold{color:#FA860A;font-size:20pt;text-align:right;font-weight: bold;}";
            info += ".gold2{color:#7e1ce4;font-size:20pt;text-align:right;font-weight: bold;}";
            info += ".sums{color:#5e97a5;font-size:20pt;text-align:right;font-weight: bold;}";
            info += ".sums2{color:#ef0e0e;font-size:20pt;text-align:right;font-weight: bold;}";
            info += ".tbn{border: 0;background-color:#e3a622;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            info += ".tbn:hover{color:#003C9D;background-color:#fff;border: 2px #e3a622 solid;}";

            info += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            info += ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            info += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            info += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            info += "</style>";
            info += "</head>";
            info += "<body class=bodyset oncontextmenu =\"return false\">";

            info += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";

            string[] lastts = SqliteFunc.GetPCashLastPackTime();
            List<string[]> lists3 = SqliteFunc.GetPCashPacks(sqlArp);
            int asumPack = 0;
            if (lists3.Count > 1) asumPack = SqlFunc.GetNumIntNoErr(lists3[0][3]);
            string[] lists5 = SqliteFunc.GetPCash();
            int aint1 = SqlFunc.GetNumIntNoErr(lists5[0]);
            int aint2 = 0;
            int t = 1;
            // For each pack, the running balance starts from arp[6], and each record amount is
            // subtracted from it. Positive amounts are added into ai as the pack's spending. Pack
            // blocks are appended to info only when sqlArp is "0"; for any other key the balances
            // are still computed but the markup is discarded.
            foreach (string[] arp in lists3)
            {
                aint2 = SqlFunc.GetNumIntNoErr(arp[6]);
                asumPack = aint2;
                string orp = "";
                if (sqlArp == "0")
                {
                    orp += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
                    orp += "<tr><td>";
                }

                int id = 0;
                List<string[]> lists4 = SqliteFunc.GetPCashePno(Convert.ToInt32(arp[0]));
                int ai = 0;
                foreach (string[] ars in lists4)
                {
                    // Rows with an empty kind field are skipped in both loops, so they get no
                    // number and take no part in the balance.
                    if (ars[1] == "") continue;
                    id++;
                    int root = SqlFunc.GetNumIntNoErr(ars[4]);
                    asumPack -= root;
                    if (root > 0) ai += root;
                    if (lists4.Count > 0)
                    {
                        orp += HtmlMakePanelOne(ars, asumPack, id, true);
                    }
                }
                if (sqlArp == "0") orp += "</td></tr>";


                string a5 = "0";

                // a5 is "1" only for the pack whose id matches the last pack's id from
                // GetPCashLastPackTime, so only the newest pack offers the cancel icon.
                if (arp[0] == lastts[2]) a5 = "1";

                // asums is the first GetPCash figure minus the pack's closing balance, clamped at
                // 0. For example, 5000 - 1200 gives 3800, while 1000 - 1200 gives 0.
                int asums = aint1 - asumPack;
                if (asums < 0) asums = 0;

                if (sqlArp == "0")
                {
                    string[] asn = { SqlFunc.GetNumTag(ai, false), SqlFunc.GetNumTag(asumPack, false), SqlFunc.GetNumTag(asums, false), a5 };
                    orp += "<tr><td>" + HtmlMakePanelPnoOne(arp, asn) + "</td></tr>";
                    orp += "</table>";
                    info += orp;
                }
                // After the last pack, the balance is reset to that pack's arp[3]. This becomes
                // the opening balance aint2 for the unsettled list; with no packs it stays 0.
                if (t == lists3.Count) asumPack = SqlFunc.GetNumIntNoErr(arp[3]);
                t++;
            }

            aint2 = asumPack;

            info += "<table width=100% style='margin:0;padding:0'>";
            info += "<tr><td>";

            // aintIdx grows only for rendered rows, so the number on each row's button matches the
            // settleInfos keys and the item number typed in the settlement box.
            int aintIdx = 1;
            settleInfos.Clear();
            settleInfos2.Clear();
            settleInfos3.Clear();
            settleInfos4.Clear();
            foreach (string[] s in lists)
            {
                if (s[1] == "") continue;

                settleInfos.Add(aintIdx, Convert.ToInt32(s[0]));
                settleInfos2.Add(aintIdx, Convert.ToInt32(s[4]));
                settleInfos4.Add(aintIdx, aint2);

                int root = SqlFunc.GetNumIntNoErr(s[4]);

                asumPack -= root;

                info += HtmlMakePanelOne(s, asumPack, aintIdx, false);
                settleInfos3.Add(aintIdx, asumPack);
                aintIdx++;
            }

            info += "</td></tr>";
            info += "</table>";
            info += "</td></tr>";
            info += "</table>";

            // sp, spu and spp pass a record or pack id to HtmlCall's PCashOneShow, PCashPnoDel and
            // PCashPrint. The next functions swap an image's src and are called with .call(this)
            // from the hover handlers.
            info += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            info += "await hobj.PCashOneShow(n);";
            info += "}";

            info += "async function spu(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            info += "await hobj.PCashPnoDel(n);";
            info += "}";

            info += "async function spp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            info += "await hobj.PCashPrint(n);";
            info += "}";

            info += "function rf(){this.setAttribute('src', 'img/creport_a1_1.png');}";
            info += "function cf(){this.setAttribute('src','img/creport_a1_2.png');}";
            info += "function df(){this.setAttribute('src','img/creport_a1_3.png');}";

            info += "function rfp(){this.setAttribute('src', 'img/creport_a2_1.png');}";
            info += "function cfp(){this.setAttribute('src','img/creport_a2_2.png');}";
            info += "function dfp(){this.setAttribute('src','img/creport_a2_3.png');}";

            info += HtmlFunc.GetScriptBind();
            info += HtmlFunc.GetScriptImgBn();

            // Once loaded, the page scrolls to the bottom so the newest unsettled rows are in
            // view.
            info += "document.addEventListener(\"DOMContentLoaded\", function() {window.scrollTo(0, document.body.scrollHeight);});";

            info += "</script>";

            info += "</body></html>";

            return info;
        }
        /// <summary>
        /// Empty fields in arps are replaced with " " in the caller's array itself before use. The
        /// row's button shows nIdx and calls sp with the record id. Kind 0 shows its own text as
        /// the label, and kinds 1 to 4 show fixed labels. A negative running balance uses the red
        /// class sums2. A true settled value turns the class tdw into tdws, giving rows inside
        /// packs a different background.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int sumCredit, int nIdx, bool settled = false)
        {
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "") arps[i] = " ";
            }

            int optno = Convert.ToInt32(arps[1]);

            string info = "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td  class=tdw";
            if (settled) info += "s";
            info += "> ";
            info += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr>";
            info += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";

            if (arps[1] == "0")
            {
                info += "<td width=150px><font class=vno>" + arps[2] + "</font><br><font class=vtime>" + SqlFunc.TimeToRocMD(arps[3]) + "</font></td>";
            }
            else if (arps[1] == "1")
            {
                info += "<td width=150px><font class=vno>收據</font><br><font class=vtime>" + SqlFunc.TimeToRocMD(arps[3]) + "</font></td>";
            }
            else if (arps[1] == "2")
            {
                info += "<td width=150px><font class=vno>購買證明</font><br><font class=vtime>" + SqlFunc.TimeToRocMD(arps[3]) + "</font></td>";
            }
            else if (arps[1] == "3")
            {
                info += "<td width=150px><font class=vno>簽領單</font><br><font class=vtime>" + SqlFunc.TimeToRocMD(arps[3]) + "</font></td>";
            }
            else if (arps[1] == "4")
            {
                info += "<td width=150px><font class=vno>回補零用金</font><br><font class=vtime>" + SqlFunc.TimeToRocMD(arps[3]) + "</font></td>";
            }
            info += "<td class=barw></td>";

            if (arps[1] == "4")
            {
                info += "<td width=550px class=vno2>" + SqlFunc.TextBoxToHtmlBR(arps[5]) + "</td>";
                info += "<td class=barw></td>";
                if (arps[4].Contains("-"))
                    info += "<td width=150px class=gold2>+" + arps[4].Replace("-", "") + "</td>";
                else
                    info += "<td width=150px class=gold2>-" + arps[4] + "</td>";
            }
            else
            {
                info += "<td width=550px class=vno>" + SqlFunc.TextBoxToHtmlBR(arps[5]) + "</td>";
                info += "<td class=barw></td>";
                info += "<td width=150px class=gold>" + arps[4] + "</td>";            
            }
            info += "<td class=barw></td>";

            if (sumCredit < 0)
                info += "<td width=150px class=sums2>" + SqlFunc.GetNumTag(sumCredit.ToString(), false) + "</td>";
            else
                info += "<td width=150px class=sums>" + SqlFunc.GetNumTag(sumCredit.ToString(), false) + "</td>";

            info += "</tr></table>";
            info += "</td></tr></table>";
            return info;
        }
        /// <summary>
        /// The header shows the month from arps[7] and the record count arps[1], followed by
        /// pack[0] to pack[2] as formatted by the caller. The print icon (spp) is always present;
        /// the cancel icon (spu) appears only when pack[3] is "1", which marks the newest pack.
        /// </summary>
        private string HtmlMakePanelPnoOne(string[] arps, string[] pack)
        {
            string info = "";
            info += "<table border=0 width=100% cellpadding=0 cellspacing=0 style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><td width=90px class=pmb> ";
            info += "<font class=pm>&nbsp;" + SqlFunc.TimeToM(arps[7]).ToString() + "月</font></td>";
            info += "<td colspan=7 class=pmb><font class=pmc>零用金結算" + arps[1] + "筆 支出$" + pack[0] + " 餘額$" + pack[1] + " 請款$" + pack[2] + "</font></td>";

            if (pack[3] == "1")
            {
                info += "<td width=300px align=right class=pmb><img src=\"img/creport_a1_1.png\" onclick=\"spu(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;<img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
            }
            else
            {
                info += "<td width=300px align=right class=pmb><img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
            }
            info += "</td></tr></table>";
            return info;
        }

        /// <summary>
        /// If initialization fails, initOk stays false and the page is never drawn; on success this
        /// draws the first page.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }
    }
}
