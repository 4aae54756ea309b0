/*
 * Runs a full-screen household balance screen: a WebView2 list of households built as an HTML
 * string from SqliteFunc.GetHBanlanceList, plus floating WinForms panels for one household's
 * details, manual add and minus entries, three temporary-money slots and arrears printing. Panels
 * are shown by moving them to on-screen coordinates and hidden by moving them to x=10000, so every
 * control is built once in the constructor and stays alive. The page stays blank until
 * CoreWebView2 initialization completes and sets webInit. A row click passes the household id to
 * the HtmlCall host object. ShowInfoOne, also reachable through the static SShowInfoOne, fills the
 * detail panel and records hhniNow, which the add, minus, temp-money and edit actions then use.
 */
using Dapper;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormHBalance : Form
    {
        /// <summary>
        /// Adds one extended window style bit to the base CreateParams, which, as the existing
        /// comment says, is there against flicker. The OR keeps every style the base class already
        /// set.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                //開啟DoubleBuffered
                CreateParams c = base.CreateParams;
                c.ExStyle |= 0x02000000;//閃爍
                return c;
            }
        }
        /// <summary>
        /// Holds the last constructed instance; the static wrappers (SShowInfoOne, HideWindow,
        /// SUpdateHtml) return without doing anything while it is still null.
        /// </summary>
        public static FormHBalance Core;
        /// <summary>
        /// Each ImgBn array is one button group. A button's array index is passed to its handler as
        /// the string t, so an index here must match the case number in that group's switch.
        /// </summary>
        private ImgBn[] bnsMain;
        private ImgBn[] bnsAdd;
        private ImgBn[] bnsMinus;
        private ImgBn[] bnsSet;
        private ImgBn[] bnsPrint;
        private TextBox[] txsHBAdd;
        private TextBox[] txsHBMinus;
        /// <summary>
        /// List filter passed to SqliteFunc.GetHBanlanceList. BnLeftAcc sets it to "-1" for all
        /// rows or "1" to "4" for the other filters, and HmtlMake also treats "3" specially.
        /// </summary>
        private String sqlArp = "-1";
        /// <summary>
        /// Becomes true only in wv1_CoreWebView2InitializationCompleted on success. Until then
        /// UpdateHtml returns at once, so early refresh requests are dropped, not queued.
        /// </summary>
        private bool webInit = false;
        /// <summary>
        /// Ids of the three temporary-money slots of the household shown, taken from columns 1, 3
        /// and 5 of GetHBanlanceOne. They are indexed by optTmp (0 to 2) in TmpToPayTicket and
        /// TmpDel, and an empty string means the slot is empty.
        /// </summary>
        private string[] tmpMIdxs;
        private TextBoxPro[] txsPrint;
        private ImgBn[] bnsHBalance;
        private TextBox[] txsHBalance;
        private PanelLeft panelLeft;
        /// <summary>
        /// Named positions in bnsHBalance (0 to 7) and txsHBalance (0 to 6). The code below indexes
        /// these arrays with literal numbers equal to these values.
        /// </summary>
        private const int FormHBalance_BNHBalance0 = 0;
        private const int FormHBalance_BNHBalance1 = 1;
        private const int FormHBalance_BNHBalance2 = 2;
        private const int FormHBalance_BNHBalance3 = 3;
        private const int FormHBalance_BNHBalance4 = 4;
        private const int FormHBalance_BNHBalance5 = 5;
        private const int FormHBalance_BNHBalance6 = 6;
        private const int FormHBalance_BNHBalance7 = 7;
        private const int FormHBalance_TXHBalance0 = 0;
        private const int FormHBalance_TXHBalance1 = 1;
        private const int FormHBalance_TXHBalance2 = 2;
        private const int FormHBalance_TXHBalance3 = 3;
        private const int FormHBalance_TXHBalance4 = 4;
        private const int FormHBalance_TXHBalance5 = 5;
        private const int FormHBalance_TXHBalance6 = 6;
        public FormHBalance()
        {
            InitializeComponent();
            // Not awaited: the constructor goes on while the core starts, and the page is first
            // drawn from wv1_CoreWebView2InitializationCompleted. Until then wv1.CoreWebView2 is
            // null.
            wv1.EnsureCoreWebView2Async();// 非同步初始化 CoreWebView2
            Core = this;
            // Runs after InitializeComponent, so the configured scaling replaces the Dpi scaling
            // set in the designer; the WebView zoom likewise replaces the designer's 1.0.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            ReFreshLeft();
            // InitHBalance has to run before the lines further down that set ScrollBars on
            // txsHBalance[5] and [6]; that array is created only inside it.
            InitHBalance();
            ////////////////////////////////////////
            PanelRight.Init(this);
            /////////////
            bnsMain = new ImgBn[6];
            // Every button group follows the same steps: ResBox.Clear, then ImgBnAdd for each
            // button, then ImgBnRun with the group's zip name, then ImgBnInit. Clear comes first
            // so buttons from the previous group are not run again with this group's zip.
            ResBox.Clear();
            bnsMain[0] = new ImgBn("change_a1", new Size(120, 78), new Point(1485, 10));
            bnsMain[1] = new ImgBn("change_a2", new Size(120, 58), new Point(1485, 98));
            bnsMain[2] = new ImgBn("change_a4", new Size(120, 70), new Point(1485, 630));
            bnsMain[3] = new ImgBn("change_a5", new Size(120, 70), new Point(1485, 710));
            bnsMain[4] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bnsMain[5] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            // Index i becomes the event argument, so bnsMain[0] prints arrears, [1] opens
            // FormCfgTmpBill, [2] and [3] open the add and minus panels, and [4] and [5] scroll
            // the page to the top and to the bottom.
            for (int i = 0; i < 6; i++)
            {
                Controls.Add(bnsMain[i]);
                bnsMain[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
            }
            ResBox.ImgBnRun("12m.zip");
            ResBox.ImgBnInit();
            txsHBAdd = new TextBox[3];
            txsHBMinus = new TextBox[3];
            // Each add and minus panel has three boxes: [0] the household tag (forced to upper
            // case below), [1] the amount (numeric key filter) and [2] a multiline description.
            // SaveAdd and SaveMinus read the boxes by these indices.
            txsHBAdd[0] = ToolUI.MakeTextBox(new Size(290, 1), new Point(26, 61), Color.FromArgb(0xFF, 45, 45, 45), Color.FromArgb(0xFF, 226, 226, 226), 14f, 1, false, false, 0, 15, 1, 0);
            txsHBAdd[1] = ToolUI.MakeTextBox(new Size(290, 1), new Point(26, 123), Color.FromArgb(0xFF, 45, 45, 45), Color.FromArgb(0xFF, 226, 226, 226), 14f, 1, false, false, 0, 15, 2, 0);
            txsHBAdd[2] = ToolUI.MakeTextBox(new Size(290, 110), new Point(26, 180), Color.FromArgb(0xFF, 45, 45, 45), Color.FromArgb(0xFF, 226, 226, 226), 14f, 1, false, true, 0, 200, 3, 1);
            txsHBMinus[0] = ToolUI.MakeTextBox(new Size(290, 1), new Point(26, 61), Color.FromArgb(0xFF, 45, 45, 45), Color.FromArgb(0xFF, 226, 226, 226), 14f, 1, false, false, 0, 15, 1, 0);
            txsHBMinus[1] = ToolUI.MakeTextBox(new Size(290, 1), new Point(26, 123), Color.FromArgb(0xFF, 45, 45, 45), Color.FromArgb(0xFF, 226, 226, 226), 14f, 1, false, false, 0, 15, 2, 0);
            txsHBMinus[2] = ToolUI.MakeTextBox(new Size(290, 110), new Point(26, 180), Color.FromArgb(0xFF, 45, 45, 45), Color.FromArgb(0xFF, 226, 226, 226), 14f, 1, false, true, 0, 200, 3, 1);
            panelAdd.Controls.Add(txsHBAdd[0]); panelAdd.Controls.Add(txsHBAdd[1]); panelAdd.Controls.Add(txsHBAdd[2]);
            panelMinus.Controls.Add(txsHBMinus[0]); panelMinus.Controls.Add(txsHBMinus[1]); panelMinus.Controls.Add(txsHBMinus[2]);
            // Enter in any of the six boxes moves focus to the next tab stop, as Tab would.
            txsHBAdd[0].KeyDown += new KeyEventHandler(FormHBalance_EnterKeyDown);
            txsHBAdd[1].KeyDown += new KeyEventHandler(FormHBalance_EnterKeyDown);
            txsHBAdd[2].KeyDown += new KeyEventHandler(FormHBalance_EnterKeyDown);
            txsHBMinus[0].KeyDown += new KeyEventHandler(FormHBalance_EnterKeyDown);
            txsHBMinus[1].KeyDown += new KeyEventHandler(FormHBalance_EnterKeyDown);
            txsHBMinus[2].KeyDown += new KeyEventHandler(FormHBalance_EnterKeyDown);
            txsHBAdd[0].CharacterCasing = CharacterCasing.Upper;
            txsHBMinus[0].CharacterCasing = CharacterCasing.Upper;
            txsHBAdd[1].KeyPress += new KeyPressEventHandler(FormHBalance_OnlyNumKeyPress);
            txsHBMinus[1].KeyPress += new KeyPressEventHandler(FormHBalance_OnlyNumKeyPress);
            // Clicking the tag box clears the tag that HBAdd or HBMinus filled in, so another
            // household can be typed in.
            txsHBAdd[0].Click += new EventHandler(FormHBalance_Click);
            txsHBMinus[0].Click += new EventHandler(FormHBalanceMinus_Click);
            ///////////////////////////////////
            bnsAdd = new ImgBn[2];
            ResBox.Clear();
            // The add and minus panels share layout and image names. [0] at the top right closes
            // the panel and [1] saves it, through BnAddAcc and BnMinusAcc.
            bnsAdd[0] = new ImgBn("public_b1", new Size(50, 28), new Point(291, 1));
            bnsAdd[1] = new ImgBn("hint_a1", new Size(130, 40), new Point(191, 305));
            for (int i = 0; i < 2; i++)
            {
                panelAdd.Controls.Add(bnsAdd[i]);
                bnsAdd[i].SetEvent(BnAddAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsAdd[i]);
            }
            ResBox.ImgBnRun("12a.zip");
            ResBox.ImgBnInit();
            ///////////////////////////////////
            bnsMinus = new ImgBn[2];
            ResBox.Clear();
            bnsMinus[0] = new ImgBn("public_b1", new Size(50, 28), new Point(291, 1));
            bnsMinus[1] = new ImgBn("hint_a1", new Size(130, 40), new Point(191, 305));
            for (int i = 0; i < 2; i++)
            {
                panelMinus.Controls.Add(bnsMinus[i]);
                bnsMinus[i].SetEvent(BnMinusAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMinus[i]);
            }

            ResBox.ImgBnRun("12a.zip");
            ResBox.ImgBnInit();
            ///////////////////////////////////
            bnsSet = new ImgBn[2];
            ResBox.Clear();
            // panelSet is a child of panelMain and holds the two temporary-money actions: [0] runs
            // TmpToPayTicket and [1] runs TmpDel. [1] is hidden right after setup, so only the
            // transfer is offered.
            bnsSet[0] = new ImgBn("change_b6", new Size(158, 38), new Point(20, 10));
            bnsSet[1] = new ImgBn("change_b7", new Size(158, 38), new Point(20, 50));
            for (int i = 0; i < 2; i++)
            {
                panelSet.Controls.Add(bnsSet[i]);
                bnsSet[i].SetEvent(BnTmpMoneyAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsSet[i]);
                bnsSet[i].BackColor = Color.Transparent;
            }

            ResBox.ImgBnRun("12s.zip");
            ResBox.ImgBnInit();
            bnsSet[1].Visible = false;
            ///////////////////////////////////
            bnsPrint = new ImgBn[4];
            //列印欠款單
            ResBox.Clear();
            // Print panel buttons: [0] closes the panel, [1] prints, and [2] and [3] become on/off
            // toggles through SetOnOff below. BnPrintAcc reads those two toggles as ir1 and ir2.
            bnsPrint[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsPrint[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));
            bnsPrint[2] = new ImgBn("com_a2", new Size(40, 38), new Point(246, 205));
            bnsPrint[3] = new ImgBn("com_a2", new Size(40, 38), new Point(444, 205));
            for (int i = 0; i < 4; i++)
            {
                panelPrint.Controls.Add(bnsPrint[i]);
                bnsPrint[i].SetEvent(BnPrintAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsPrint[i]);
                bnsPrint[i].BackColor = Color.Transparent;
            }
            ResBox.ImgBnRun("12p.zip");
            ResBox.ImgBnInit();
            bnsPrint[2].SetOnOff();
            bnsPrint[3].SetOnOff();
            txsPrint = new TextBoxPro[1];
            // Single numeric field whose value is the sType passed to FormViewHde.ShowWindow;
            // values below 1 block printing.
            txsPrint[0] = ToolUI.MakeTextBoxPro(new Size(54, 44), new Point(183, 153), Color.FromArgb(0xFF, 159, 65, 183), Color.FromArgb(0xFF, 226, 226, 226), 16f, 1, false, false, 2, 2, 0, 0);
            txsPrint[0].Init(0, "", KeyPressType.NumKeyPress, false, false);
            panelPrint.Controls.Add(txsPrint[0].txtBox);
            ////////////////////////////////////////////
            txsHBalance[5].ScrollBars = ScrollBars.Vertical;
            txsHBalance[5].AutoSize = true;
            txsHBalance[6].ScrollBars = ScrollBars.Vertical;
            txsHBalance[6].AutoSize = true;
            // Sizes set here replace the 200x100 designer sizes. After this every floating panel
            // is parked at x=10000, so the form opens showing only the web list and the side
            // buttons.
            panelAdd.Size = new Size(342, 366);
            panelMinus.Size = new Size(342, 366);
            panelTM.Size = new Size(845, 760);
            panelAdd.Show();
            panelMinus.Show();
            panelAdd.BringToFront();
            panelMinus.BringToFront();
            panelMain.Location = new Point(10000, 0);
            panelAdd.Location = new Point(10000, 0);
            panelMinus.Location = new Point(10000, 0);
            panelSet.Location = new Point(10000, 0);
            panelTM.Location = new Point(10000, 0);
            panelSet.Show();
            panelPrint.Size = new Size(540, 330);
            panelPrint.Location = new Point(10000, 0);
        }

        /// <summary>
        /// Handlers for clicks on the tag boxes; they clear only the tag, not the amount or the
        /// description.
        /// </summary>
        private void FormHBalanceMinus_Click(object sender, EventArgs e)
        {
            txsHBMinus[0].Text = "";
        }

        private void FormHBalance_Click(object sender, EventArgs e)
        {
            txsHBAdd[0].Text = "";
        }

        /// <summary>
        /// The index arrives as a string; Convert.ToInt32 turns it back into the case number. Case
        /// 1 creates FormViewHde on first use, reads the numeric field, and keeps the panel open
        /// with no message when the value is below 1. Otherwise it passes the two toggle states (1
        /// meaning on) and hides the panel.
        /// </summary>
        private void BnPrintAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    panelPrint.Location = new Point(10000, 0);
                    break;
                case 1:
                    if (FormViewHde.Core == null) FormViewHde.Core = new FormViewHde();
                    int sType = SqlFunc.GetNumIntNoErr(txsPrint[0].Text);
                    if (sType < 1) return;
                    bool ir1 = false;
                    bool ir2 = false;
                    if (bnsPrint[2].GetOnOffState() == 1) ir1 = true;
                    if (bnsPrint[3].GetOnOffState() == 1) ir2 = true;
                    FormViewHde.Core.ShowWindow(sType, ir1, ir2);
                    panelPrint.Location = new Point(10000, 0);
                    break;
            }
        }

        /// <summary>
        /// Cases 2 and 3 put the add or minus panel at the same spot (789, 337) and park the other
        /// one, so only one of the two is on screen. Cases 4 and 5 run a scroll script on the page
        /// and use wv1.CoreWebView2 directly.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    PrintArrears();
                    break;
                case 1:
                    FormCfgTmpBill.ShowWindow();
                    break;
                case 2:
                    panelMinus.Location = new Point(10000, 0);
                    panelAdd.Location = new Point(789, 337);
                    panelAdd.BringToFront();
                    break;
                case 3:
                    panelAdd.Location = new Point(10000, 0);
                    panelMinus.Location = new Point(789, 337);
                    panelMinus.BringToFront();
                    break;
                case 4:
                    string js = $"window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(js);
                    break;
                case 5:
                    string js1 = $"window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(js1);
                    break;
            }
        }

        /// <summary>
        /// Index 0 closes the add panel with its boxes left as typed; index 1 runs SaveAdd, which
        /// closes the panel only on success.
        /// </summary>
        private void BnAddAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    panelAdd.Location = new Point(10000, 0);
                    break;
                case 1:
                    SaveAdd();
                    break;
            }
        }

        /// <summary>
        /// Same layout as BnAddAcc, for the minus panel and SaveMinus.
        /// </summary>
        private void BnMinusAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    panelMinus.Location = new Point(10000, 0);
                    break;
                case 1:
                    SaveMinus();
                    break;
            }
        }
        /// <summary>
        /// Index 0 turns the selected temporary-money slot into an outlay voucher and index 1 runs
        /// TmpDel. Both act on the slot chosen last through ShowPanelSet.
        /// </summary>
        private void BnTmpMoneyAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    TmpToPayTicket();
                    break;
                case 1:
                    TmpDel();
                    break;
            }
        }
        /// <summary>
        /// Hides the whole form by moving it off-screen; the form is not closed, and ShowWindow
        /// brings it back.
        /// </summary>
        public void CloseAll()
        {
            Location = new Point(10000, 0);
        }
        /// <summary>
        /// Rebuilds the page before the form moves back to (0, 140), the designer position, so the
        /// list shows current data. Show is still called in case the form was never shown.
        /// PanelRight is set up again on each show.
        /// </summary>
        public void ShowWindow()
        {
            UpdateHtml();
            Location = new Point(0, 140);
            Show();
            BringToFront();
            PanelRight.Init(this);
        }
        /// <summary>
        /// Has the same (index, arp) signature as the other button handlers; index 0 does nothing
        /// and any other index matches no case.
        /// </summary>
        private void BnAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    break;
            }
        }
        /// <summary>
        /// Static entry point that forwards to the live instance; nothing happens if no
        /// FormHBalance has been built yet.
        /// </summary>
        public static void SShowInfoOne(int idx)
        {
            if (Core == null) return;
            Core.ShowInfoOne(idx);
        }
        /// <summary>
        /// Id of the household in the detail panel, -1 until ShowInfoOne first runs. HBAdd,
        /// HBMinus, the temporary-money actions and the edit button all act on it.
        /// </summary>
        int hhniNow = -1;
        /// <summary>
        /// Maps the columns of GetHBanlanceOne: 7 to the tag box [0], 0 to box [4], and the amounts
        /// 2, 4 and 6 to boxes [1] to [3], whose ids 1, 3 and 5 go to tmpMIdxs. An empty id hides
        /// that slot's button, so a household with only its first slot filled shows just
        /// bnsHBalance[1]. The panel is moved on-screen last.
        /// </summary>
        public void ShowInfoOne(int idx)
        {
            hhniNow = idx;
            //欄位資訊
            string[] arp1 = SqliteFunc.GetHBanlanceOne(idx);
            //代扣款
            tmpMIdxs = new string[3] { arp1[1], arp1[3], arp1[5] };
            txsHBalance[1].Text = ""; txsHBalance[2].Text = ""; txsHBalance[3].Text = "";
            txsHBalance[0].Text = arp1[7];
            txsHBalance[4].Text = arp1[0];
            txsHBalance[1].Text = arp1[2];
            txsHBalance[2].Text = arp1[4];
            txsHBalance[3].Text = arp1[6];
            if (tmpMIdxs[0] == "")
            {
                bnsHBalance[1].Visible = false;
            }
            else
            {
                bnsHBalance[1].Visible = true;
            }
            if (tmpMIdxs[1] == "")
            {
                bnsHBalance[2].Visible = false;
            }
            else
            {
                bnsHBalance[2].Visible = true;
            }
            if (tmpMIdxs[2] == "")
            {
                bnsHBalance[3].Visible = false;
            }
            else
            {
                bnsHBalance[3].Visible = true;
            }
            //異動紀錄
            List<string[]> arpLogs = SqliteFunc.GetHBanlanceLog(idx);
            txsHBalance[5].Text = "";
            txsHBalance[6].Text = "";
            string s1 = "";//當月
            string s2 = "";//全部
            foreach (string[] arp in arpLogs)
            {
                if (SqlFunc.IsMonthNow(arp[4]))
                    s1 += GlobalState.HouseLogMix(Convert.ToInt32(arp[0]), arp[2], arp[4], Convert.ToInt32(arp[1])) + "\r\n";
                s2 += GlobalState.HouseLogMix(Convert.ToInt32(arp[0]), arp[2], arp[4], Convert.ToInt32(arp[1])) + "\r\n";
            }
            txsHBalance[5].Text = s1;
            txsHBalance[6].Text = s2;
            panelMain.Location = new Point(532, 284);
        }
        /// <summary>
        /// Static wrapper that parks the detail panel; nothing happens when no instance exists.
        /// </summary>
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.HideMain();
        }
        public void HideMain()
        {
            panelMain.Location = new Point(10000, 0);
        }
        /// <summary>
        /// Builds the detail panel's eight buttons and seven text boxes. Button [0] and button [6]
        /// both close the panel, [1] to [3] are the slot buttons that ShowInfoOne shows or hides,
        /// [4] and [5] open add and minus, and [7] opens FormHouseAdd.
        /// </summary>
        private void InitHBalance()
        {
            //初始化按鈕
            bnsHBalance = new ImgBn[8];
            ResBox.Clear();
            bnsHBalance[0] = new ImgBn("public_b1", new Size(50, 28), new Point(804, 1));
            bnsHBalance[1] = new ImgBn("public_a6", new Size(40, 40), new Point(236, 54));
            bnsHBalance[2] = new ImgBn("public_a6", new Size(40, 40), new Point(395, 54));
            bnsHBalance[3] = new ImgBn("public_a6", new Size(40, 40), new Point(554, 54));
            bnsHBalance[4] = new ImgBn("change_b4", new Size(130, 50), new Point(419, 140));
            bnsHBalance[5] = new ImgBn("change_b5", new Size(130, 50), new Point(553, 140));
            bnsHBalance[6] = new ImgBn("public_b7", new Size(130, 74), new Point(704, 47));
            bnsHBalance[7] = new ImgBn("public_a2", new Size(130, 50), new Point(704, 400));
            // The event argument is the literal index, which BnAccHBalance turns back into the
            // case number; registering each button with ResBox right after its event keeps the
            // order matching the array.
            bnsHBalance[0].SetEvent(BnAccHBalance, 0.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[0]);
            bnsHBalance[1].SetEvent(BnAccHBalance, 1.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[1]);
            bnsHBalance[2].SetEvent(BnAccHBalance, 2.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[2]);
            bnsHBalance[3].SetEvent(BnAccHBalance, 3.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[3]);
            bnsHBalance[4].SetEvent(BnAccHBalance, 4.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[4]);
            bnsHBalance[5].SetEvent(BnAccHBalance, 5.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[5]);
            bnsHBalance[6].SetEvent(BnAccHBalance, 6.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[6]);
            bnsHBalance[7].SetEvent(BnAccHBalance, 7.ToString());
            ResBox.ImgBnAdd(ref bnsHBalance[7]);
            ResBox.ImgBnRun("12k.zip");
            ResBox.ImgBnInit();
            panelMain.Controls.Add(bnsHBalance[0]);
            panelMain.Controls.Add(bnsHBalance[1]);
            panelMain.Controls.Add(bnsHBalance[2]);
            panelMain.Controls.Add(bnsHBalance[3]);
            panelMain.Controls.Add(bnsHBalance[4]);
            panelMain.Controls.Add(bnsHBalance[5]);
            panelMain.Controls.Add(bnsHBalance[6]);
            panelMain.Controls.Add(bnsHBalance[7]);
            ////////////////////////////
            //初始化文字框
            ////////////////////////////
            //戶號
            txsHBalance = new TextBox[7];
            txsHBalance[0] = ToolUI.MakeTextBox(new Size(140, 1), new Point(5, 5), Color.FromArgb(0xFF, 255, 255, 255), Color.FromArgb(0xFF, 31, 151, 119), 14f, 2, true, false, 0, 10, 0, 0);
            txsHBalance[1] = ToolUI.MakeTextBox(new Size(106, 45), new Point(126, 54), Color.FromArgb(0xFF, 59, 154, 108), Color.FromArgb(0xFF, 218, 218, 218), 12f, 1, true, true, 2, 16, 0, 0);
            txsHBalance[2] = ToolUI.MakeTextBox(new Size(106, 45), new Point(285, 54), Color.FromArgb(0xFF, 59, 154, 108), Color.FromArgb(0xFF, 218, 218, 218), 12f, 1, true, true, 2, 16, 0, 0);
            txsHBalance[3] = ToolUI.MakeTextBox(new Size(106, 45), new Point(444, 54), Color.FromArgb(0xFF, 59, 154, 108), Color.FromArgb(0xFF, 218, 218, 218), 12f, 1, true, true, 2, 16, 0, 0);
            txsHBalance[4] = ToolUI.MakeTextBox(new Size(150, 1), new Point(126, 155), Color.FromArgb(0xFF, 212, 58, 127), Color.FromArgb(0xFF, 218, 218, 218), 14f, 1, true, false, 2, 8, 0, 0);
            txsHBalance[5] = ToolUI.MakeTextBox(new Size(552, 70), new Point(126, 226), Color.FromArgb(0xFF, 68, 101, 140), Color.FromArgb(0xFF, 218, 218, 218), 14f, 1, true, true, 0, 1000, 0, 0);
            txsHBalance[6] = ToolUI.MakeTextBox(new Size(552, 130), new Point(126, 315), Color.FromArgb(0xFF, 68, 101, 140), Color.FromArgb(0xFF, 218, 218, 218), 14f, 1, true, true, 0, 2000, 0, 0);
            panelMain.Controls.Add(txsHBalance[0]);
            panelMain.Controls.Add(txsHBalance[1]);
            panelMain.Controls.Add(txsHBalance[2]);
            panelMain.Controls.Add(txsHBalance[3]);
            panelMain.Controls.Add(txsHBalance[4]);
            panelMain.Controls.Add(txsHBalance[5]);
            panelMain.Controls.Add(txsHBalance[6]);
        }
        /// <summary>
        /// Cases 1 to 3 pass the slot number 0 to 2 to ShowPanelSet; case 7 opens the edit form for
        /// hhniNow, which stays -1 until a household has been shown.
        /// </summary>
        private void BnAccHBalance(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0:
                    panelMain.Location = new Point(10000, 0);
                    break;
                case 1://暫收款子功能
                    ShowPanelSet(0);
                    break;
                case 2://住戶資料
                    ShowPanelSet(1);
                    break;
                case 3://欠款紀錄
                    ShowPanelSet(2);
                    break;
                case 4://加
                    HBAdd();
                    break;
                case 5://減
                    HBMinus();
                    break;
                case 6:
                    panelMain.Location = new Point(10000, 0);
                    break;
                case 7:
                    FormHouseAdd.ShowWindow(hhniNow);
                    break;
            }
        }
        /// <summary>
        /// 只能輸入數字
        /// </summary>
        private void FormHBalance_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // Keeps the key (Handled=false) for the digits 0 to 9, backspace (8) and '.' (46);
            // Handled=true swallows every other character before it reaches the box.
            if (!(((e.KeyChar < 48) || (e.KeyChar > 57)) && (e.KeyChar != 8)) || (e.KeyChar == 46))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 只能輸入英文及數字
        /// </summary>
        private void FormHBalance_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            //無線電碼
            if (!(((e.KeyChar < 97) || (e.KeyChar > 122)) && ((e.KeyChar < 65) || (e.KeyChar > 90)) &&
                ((e.KeyChar < 48) || (e.KeyChar > 57)) && ((e.KeyChar != '-') && (e.KeyChar != 8) && (e.KeyChar != 46))) || (e.KeyChar == 47))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 只能輸入數字及斜線
        /// </summary>
        private void FormHBalance_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            //年月
            if (!(((e.KeyChar < 48) || (e.KeyChar > 57)) && ((e.KeyChar != 8) && (e.KeyChar != 46))) || (e.KeyChar == 47))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 只能輸入英文及數字及斜線
        /// </summary>
        private void FormHBalance_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            //無線電碼
            if (!(((e.KeyChar < 97) || (e.KeyChar > 122)) && ((e.KeyChar < 65) || (e.KeyChar > 90)) &&
                ((e.KeyChar < 48) || (e.KeyChar > 57)) && ((e.KeyChar != '-') && (e.KeyChar != 8) && (e.KeyChar != 46))) || (e.KeyChar == 47))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 按鍵收到-Enter時當作Tab
        /// </summary>
        private void FormHBalance_EnterKeyDown(object sender, KeyEventArgs e)
        {

            //按Enter就跳到下一個欄位
            if (e.KeyCode == Keys.Enter)
            {
                // The arguments are forward, tab stops only, nested controls included, and wrap;
                // so Enter in the last box goes back to the first tab stop.
                SelectNextControl(this.ActiveControl, true, true, true, true);
            }

        }
        /// <summary>
        /// 只能輸入數字
        /// </summary>
        private void FormHBalanceTM_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // Same character set as FormHBalance_OnlyNumKeyPress: digits, backspace and '.'.
            if (!(((e.KeyChar < 48) || (e.KeyChar > 57)) && (e.KeyChar != 8)) || (e.KeyChar == 46))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 只能輸入英文及數字
        /// </summary>
        private void FormHBalanceTM_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            //無線電碼
            if (!(((e.KeyChar < 97) || (e.KeyChar > 122)) && ((e.KeyChar < 65) || (e.KeyChar > 90)) &&
                ((e.KeyChar < 48) || (e.KeyChar > 57)) && ((e.KeyChar != '-') && (e.KeyChar != 8) && (e.KeyChar != 46))) || (e.KeyChar == 47))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 只能輸入數字及斜線
        /// </summary>
        private void FormHBalanceTM_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            //年月
            if (!(((e.KeyChar < 48) || (e.KeyChar > 57)) && ((e.KeyChar != 8) && (e.KeyChar != 46))) || (e.KeyChar == 47))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 只能輸入英文及數字及斜線
        /// </summary>
        private void FormHBalanceTM_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            //無線電碼
            if (!(((e.KeyChar < 97) || (e.KeyChar > 122)) && ((e.KeyChar < 65) || (e.KeyChar > 90)) &&
                ((e.KeyChar < 48) || (e.KeyChar > 57)) && ((e.KeyChar != '-') && (e.KeyChar != 8) && (e.KeyChar != 46))) || (e.KeyChar == 47))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 按鍵收到-Enter時當作Tab
        /// </summary>
        private void FormHBalanceTM_EnterKeyDown(object sender, KeyEventArgs e)
        {

            //按Enter就跳到下一個欄位
            if (e.KeyCode == Keys.Enter)
            {
                // Same Enter-to-next-field behaviour as FormHBalance_EnterKeyDown, with
                // wrap-around at the end.
                SelectNextControl(this.ActiveControl, true, true, true, true);
            }

        }
        /// <summary>
        /// *增加
        /// </summary>
        private void HBAdd()
        {
            // Fills the tag box with the shown household's tag so the user only enters amount and
            // description; the minus panel is not moved off-screen here.
            txsHBAdd[0].Text = SqliteFunc.GetHouseTagFormID(hhniNow);
            panelAdd.Location = new Point(789, 337);
        }
        /// <summary>
        /// *減少
        /// </summary>
        private void HBMinus()
        {
            // Same as HBAdd, for the minus panel.
            txsHBMinus[0].Text = SqliteFunc.GetHouseTagFormID(hhniNow);
            panelMinus.Location = new Point(789, 337);
        }
        private void PrintArrears()
        {
            // Show is called as well as moving the panel, since showing it depends on both Visible
            // and position.
            panelPrint.Show();
            panelPrint.Location = new Point(690, 375);
        }
        /// <summary>
        /// Selected temporary-money slot, 0 to 2, or -1 when panelSet is closed.
        /// </summary>
        private int optTmp = -1;
        /// <summary>
        /// Toggles panelSet next to the slot button that opened it. For example, button 1 gives
        /// ShowPanelSet(0): panel at (280, 30) and optTmp=0. Button 1 again parks it and resets
        /// optTmp to -1, while button 2 instead moves it to (440, 30) with optTmp=1. The switch has
        /// no default, so any other idx puts the panel at (0, 0).
        /// </summary>
        private void ShowPanelSet(int idx)
        {
            if (optTmp == idx)
            {
                panelSet.Location = new Point(10000, 0);
                optTmp = -1;
            }
            else
            {
                optTmp = idx;
                Point op = new Point(0, 0);
                switch (idx)
                {
                    case 0:
                        op = new Point(280, 30);
                        break;
                    case 1:
                        op = new Point(440, 30);
                        break;
                    case 2:
                        op = new Point(600, 30);
                        break;
                }
                panelSet.Location = op;
                panelSet.BringToFront();
            }
        }
        void TmpToPayTicket()
        {
            // Parks panelSet first but leaves optTmp set, so the next ShowPanelSet with the same
            // slot is read as a second click and only resets optTmp.
            panelSet.Location = new Point(10000, 0);
            if (optTmp < 0) return;
            //確認是否有暫給款
            int idx = SqlFunc.GetNumIntNoErr(tmpMIdxs[optTmp]);
            // A non-positive parsed id means there is nothing to transfer, and the method returns
            // without a message.
            if (idx <= 0) return;
            int ir = SqliteFunc.SaveOutLayForTmpBill(idx);
            if (ir < 0)
            {
                FormAlert.Show("轉支出傳票失敗!!", true);
            }
            else
            {
                FormAlert.ShowMsg("轉支出傳票完成‧", true);
                // On success the household's temporary total is updated, then the detail panel,
                // this page and the outlay page are rebuilt in that order, so each one reads the
                // data already updated.
                SqliteFunc.UpdateHouseTmpMoney(hhniNow);
                ShowInfoOne(hhniNow);
                UpdateHtml();
                //支出表
                FormOutLay.SUpdateHtml(false);
            }
        }
        /// <summary>
        /// The early returns come before panelSet is parked, so with no slot or an empty id the
        /// menu stays open. Once the update has run, the refresh and panel hiding follow whether or
        /// not it reported an error.
        /// </summary>
        void TmpDel()
        {
            if (optTmp < 0) return;
            //確認是否有暫給款
            int idx = SqlFunc.GetNumIntNoErr(tmpMIdxs[optTmp]);
            if (idx <= 0) return;
            //更新暫收款
            int ir = SqliteFunc.UpdateInComeTmpMoneyPayed(idx);
            if (ir < 0) FormAlert.Show("暫存款更新出錯!!", true);
            panelSet.Location = new Point(10000, 0);
            //更新頭表暫給款金額
            SqliteFunc.UpdateHouseTmpMoney(hhniNow);
            ShowInfoOne(hhniNow);
            UpdateHtml();
            //支出表
            FormOutLay.SUpdateHtml(false);
        }

        /// <summary>
        /// Only the tag and the description are checked; the amount is whatever GetNumIntNoErr
        /// returns, and zero is accepted. The log text is "【手動】" + description + "增加[" +
        /// GetNumTag(amount, true) + "]".
        /// </summary>
        private void SaveAdd()
        {
            string tag = txsHBAdd[0].Text;
            //判斷戶號是否存在
            bool bl = SqliteFunc.CheckHhn(tag);
            if (!bl) { MessageBox.Show("填寫戶號不存在!!"); return; }
            int idx = SqliteFunc.GetHouseIDFormTag(tag);
            int mon = SqlFunc.GetNumIntNoErr(txsHBAdd[1].Text);
            if (txsHBAdd[2].Text.Length == 0) { MessageBox.Show("請填說明!!"); return; }
            string str = "【手動】" + txsHBAdd[2].Text + "增加[" + SqlFunc.GetNumTag(mon, true) + "]";
            int ir = SqliteFunc.SaveHBAdd(idx, mon, str, 100);
            if (ir < 0)
            {
                FormAlert.Show("新增餘額出錯!!", true);
            }
            else
            {
                panelAdd.Location = new Point(10000, 0);
                // Shows the household that was saved, which can differ from hhniNow if the user
                // changed the tag; ShowInfoOne then makes it the current one.
                ShowInfoOne(idx);
                UpdateHtml();
            }
        }

        /// <summary>
        /// Mirror of SaveAdd: the positive amount goes to SaveHBMinus, while the log text gets
        /// GetNumTag of the negated amount, so 300 is passed as 300 and tagged from -300.
        /// </summary>
        private void SaveMinus()
        {
            string tag = txsHBMinus[0].Text;
            //判斷戶號是否存在
            bool bl = SqliteFunc.CheckHhn(tag);
            if (!bl) { MessageBox.Show("填寫戶號不存在!!"); return; }
            int idx = SqliteFunc.GetHouseIDFormTag(tag);
            int mon = SqlFunc.GetNumIntNoErr(txsHBMinus[1].Text);
            if (txsHBMinus[2].Text.Length == 0) { MessageBox.Show("請填說明!!"); return; }
            string str = "【手動】" + txsHBMinus[2].Text + "減少[" + SqlFunc.GetNumTag(-mon, true) + "]";
            int ir = SqliteFunc.SaveHBMinus(idx, mon, str);
            if (ir < 0)
            {
                FormAlert.Show("新增欠額出錯!!", true);
            }
            else
            {
                panelMinus.Location = new Point(10000, 0);
                ShowInfoOne(idx);
                UpdateHtml();
            }
        }

        /// <summary>
        /// Disposes the previous panel before building a new one, so repeated calls do not stack
        /// left panels on the form. The dictionary keys 0 to 4 come back as t in BnLeftAcc.
        /// </summary>
        public void ReFreshLeft()
        {
            if (panelLeft != null) panelLeft.Dispose();

            Dictionary<int, string> arps = new Dictionary<int, string>();
            arps.Add(0, "全部");
            arps.Add(1, "紀錄住戶");
            arps.Add(2, "暫收款");
            arps.Add(3, "未繳月");
            arps.Add(4, "絀額");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(arps, BnLeftAcc);
            Controls.Add(panelLeft);
        }
        /// <summary>
        /// Turns the left menu index into the filter string and rebuilds the page right away; any
        /// other index leaves sqlArp unchanged but still rebuilds.
        /// </summary>
        private void BnLeftAcc(string t, string arp)
        {
            int optVal = Convert.ToInt32(t);
            switch (optVal)
            {
                case 0://全部
                    sqlArp = "-1";
                    break;
                case 1://紀錄住戶
                    sqlArp = "1";
                    break;
                case 2://暫收款
                    sqlArp = "2";
                    break;
                case 3://未繳月
                    sqlArp = "3";
                    break;
                case 4://絀額
                    sqlArp = "4";
                    break;
            }
            UpdateHtml();
        }
        /// <summary>
        /// Static refresh for other forms; it also parks the detail panel, whose content is not
        /// reloaded here.
        /// </summary>
        public static void SUpdateHtml()
        {
            if (Core == null) return;
            Core.UpdateHtml();
            Core.HideMain();
        }
        /// <summary>
        /// The host object is registered again on each refresh and NavigateToString replaces the
        /// whole page, so the scroll position goes back to the top.
        /// </summary>
        private void UpdateHtml()
        {
            if (!webInit) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // Maps the host name talmerio to GlobalState.HtmlPathRoot. With the base href in
            // HmtlMake, relative paths such as img/public_a6_1.png load from that folder.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake()
        {
            // Rows come already filtered by sqlArp. Under filter "3" rows whose GetArrearsMonth
            // result is 0 or less are dropped here as well, and tno counts only kept rows. So rows
            // with 0, 2 and 5 months show as numbers 1 and 2.
            List<string[]> arpss = SqliteFunc.GetHBanlanceList(sqlArp);
            string st = HtmlFunc.GetHtml();
            st += "<head><base href='http://talmerio' target='_blank'>";
            st += "<style>.bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}" +
                      ".hhn{color:#000000;font-size:24pt;text-align:center;font-weight: bold;}" +
                      ".cc{color:#1a7690;font-size:16pt;text-align:center;font-weight: bold; background-color:#E8E8E8}" +
                      ".title{color:#5e97a5;font-size:16pt;text-align:center;font-weight: bold;}" +
                      ".tsum{color:#FA860A;font-size:16pt;text-align:center;font-weight: bold;background-color:#E8E8E8}" +
                      ".arm{color:#505D60;font-size:16pt;text-align:center;font-weight: bold;background-color:#E8E8E8}" +
                      ".gold{color:red;font-size:16pt;text-align:center;font-weight: bold; background-color:#E8E8E8}" +
                      ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }" +
                      ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}" +
                      ".tno{vertical-align:text-top;font-size:12pt;color:#6C6C6C;font-weight: bold;}";
            st += "</style>";
            st += "</head>";
            st += "<body class=bodyset oncontextmenu =\"return false\">";
            st += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            st += "<table border=0 width=100%>";
            st += "<tr><td>";
            int tno = 1;
            foreach (string[] arps in arpss)
            {
                //未繳月
                if (sqlArp == "3")
                    if (SqlFunc.GetArrearsMonth(arps[7], "") <= 0)
                        continue;
                st += HtmlMakePanelOne(arps, tno);
                tno++;
            }
            st += "</table>";
            st += "</td></tr>";
            st += "</table>";
            // sp(n) forwards the clicked household id to the host object's FormHBalanceShow; rf
            // and cf swap the row image and are called with .call(this) so that this is the img
            // element.
            st += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            st += "await hobj.FormHBalanceShow(n);";
            st += "}";
            st += "function rf(){this.setAttribute('src', 'img/public_a6_1.png');}";
            st += "function cf(){this.setAttribute('src','img/public_a6_2.png');}";
            st += HtmlFunc.GetScriptBind();
            st += HtmlFunc.GetScriptImgBn();
            st += "</script>";
            st += "</body></html>";
            return st;
        }
        /// <summary>
        /// Column use: 0 is the id passed to sp, 1 the tag, 2 and 3 share one cell split by a line
        /// break, 5 the temporary amount, 4 the deficit, and 7 feeds GetArrearsMonth. A negative
        /// month count is shown as 0.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int tno)
        {
            string str = "<table border=0 width=100%><tr><td  class=tdw>";
            str += "<table border=0 width=100%><tr>";
            str += "<td class=tno width=30px height=60px rowspan=2>" + tno.ToString() + "</td><td width=150px rowspan=2 class=hhn>" + arps[1] + "</td>";
            str += "<td class=cc rowspan=2 width=200px>" + arps[2] + "<br>" + arps[3] + "</td>";
            str += "<td class=title width=100px>暫收款</td><td class=title width=100px>未繳月數</td><td class=title width=100px>住戶絀額</td>";
            str += "<td width=250px rowspan=2 align=right><img src=\"img/public_a6_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";
            str += "</tr><tr><td class=tsum>" + arps[5] + "</td>";
            int mon = SqlFunc.GetArrearsMonth(arps[7], "");
            if (mon < 0) mon = 0;
            str += "<td class=arm>" + mon.ToString() + "</td>";
            str += "<td class=gold>" + arps[4] + "</td>";
            str += "</tr></table>";
            str += "</td></tr></table>";
            return str;
        }
        /// <summary>
        /// On failure webInit stays false and every later UpdateHtml returns at once; on success
        /// the first page is built here.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            webInit = true;
            UpdateHtml();
        }
    }
}
