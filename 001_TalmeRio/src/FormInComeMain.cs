/*
 * Builds the main income screen, a form that pairs a WebView2 page with image-button menus and
 * input panels that are parked far off-screen until needed. The constructor loads the artwork,
 * creates the buttons, tip pictures and panels, and then applies the settlement-mode setting,
 * which needs the main buttons to exist already. Main-menu clicks come into BnMainAcc by button
 * index, which runs a settlement, opens another window, shows the entry panel in one of two
 * groups, or scrolls the web page. PageDown saves the current entry, reapplies the current mode
 * and moves the focus. The left panel's choice is kept in sqlArp before the HTML is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Net.Http;
using System.Web;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormInComeMain : Form
    {
        public FormInComeMain()
        {
            // The designer controls must exist before anything below touches wv1 or the panels.
            InitializeComponent();
            // This call is not awaited, so the browser core finishes starting up later and the
            // constructor carries on at once.
            wv1.EnsureCoreWebView2Async();
            // Publishing the instance here lets static helpers such as SSettleModeCfg reach this
            // form.
            Core = this;
            this.BackColor = Color.FromArgb(255, 202, 201, 201);
            // Form scaling and web zoom both come from ToolFunc helpers, so the native and web
            // content scale by separately configured factors.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();

            hmTool = new HouseMonth();
            // The first argument subtracts 1911 from the four-digit current year.
            hmTool.Init(Convert.ToInt32(DateTime.Now.ToString("yyyy")) - 1911, 100, 150);
            hmToolBat = new HouseMonthBat();

            // The position of each name in this list is its index in imgBacks. Index 10 to 12 are
            // the tip backgrounds and index 13 to 16 are the artwork for the bnEx buttons, so
            // reordering the list changes which picture each control gets.
            imgBacks = ResBoxLoader.LoadImgs(new string[] {
                "Receipt_back1","Receipt_back2","Receipt_back3",
                "Receipt_back4","Receipt_back5","Receipt_back6",
                "transfer_back1","transfer_back2","transfer_back3",
                "transfer_back4","Receipt_c4","Receipt_c5",
                "transfer_back8",
                "carico_a1_1","carico_a1_2","carico_a2_1","carico_a2_2"
            }, "2p1.zip");

            // bnEx[0] uses image 14 for its first two states and image 13 for the third; bnEx[1]
            // uses images 15, 16 and 15.
            bnEx = new ImgBn[2];
            bnEx[0] = new ImgBn(imgBacks[14], imgBacks[14], imgBacks[13],
                new Size(240, 41), new Point(0, 0));
            bnEx[1] = new ImgBn(imgBacks[15], imgBacks[16], imgBacks[15],
                new Size(40, 41), new Point(0, 0));
            // Only bnEx[0] gets SetOnOff, and it happens once, at construction.
            bnEx[0].SetOnOff();

            tips = new PictureBox[3];
            for (int i = 0; i < 3; i++) tips[i] = new PictureBox();
            tips[0].BackgroundImage = imgBacks[10];
            tips[1].BackgroundImage = imgBacks[11];
            tips[2].BackgroundImage = imgBacks[12];
            tips[0].Size = new Size(214, 148);
            tips[1].Size = new Size(214, 124);
            tips[2].Size = new Size(164, 96);
            // TipsHide parks all three tips at x=10000. Show() only makes them visible controls,
            // so they stay out of view until something moves them back on-screen.
            TipsHide(); tips[0].Show(); tips[1].Show(); tips[2].Show();
            tips[0].BackColor = System.Drawing.Color.Transparent;
            tips[1].BackColor = System.Drawing.Color.Transparent;
            tips[2].BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(tips[0]);
            this.Controls.Add(tips[1]);
            this.Controls.Add(tips[2]);

            // These initialisers run before the panels below are sized and placed.
            InitMans();
            InitMonth();
            InitPanel1();
            InitSettle();
            PanelRight.Init(this);

            bnsMain = new ImgBn[8];
            // Clearing ResBox first means the ImgBnRun and ImgBnInit calls below work only on the
            // eight main buttons added in this loop.
            ResBox.Clear();
            // bnsMain[0] and bnsMain[1] share position (1485, 10). SettleModeCfg shows only one of
            // them at a time, so they never overlap on screen.
            bnsMain[0] = new ImgBn("inc_a1",
                new System.Drawing.Size(120, 78),
                new Point(1485, 010));
            bnsMain[1] = new ImgBn("inc_a8",
                new System.Drawing.Size(120, 78),
                new Point(1485, 010));
            bnsMain[2] = new ImgBn("inc_a7",
                new System.Drawing.Size(120, 88),
                new Point(1485, 098));
            bnsMain[3] = new ImgBn("inc_a2",
                new System.Drawing.Size(120, 70),
                new Point(1485, 550));
            bnsMain[4] = new ImgBn("inc_a3",
                new System.Drawing.Size(120, 70),
                new Point(1485, 630));
            bnsMain[5] = new ImgBn("inc_a4",
                new System.Drawing.Size(120, 80),
                new Point(1485, 710));
            bnsMain[6] = new ImgBn("inc_a6",
                new System.Drawing.Size(40, 40),
                new Point(1485, 800));
            bnsMain[7] = new ImgBn("inc_a5",
                new System.Drawing.Size(40, 40),
                new Point(1485, 850));
            // Each button's index, as a string, is the tag that BnMainAcc later parses to choose
            // an action.
            for (int i = 0; i < 8; i++)
            {
                this.Controls.Add(bnsMain[i]);
                bnsMain[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
            }
            // The images for the buttons registered above are loaded from this archive, and only
            // after that does ImgBnInit run.
            ResBox.ImgBnRun("2m.zip");

            ResBox.ImgBnInit();

            panel1.Size = new Size(1280, 378);
            // Panel1SetMode runs here with false as its second argument, before panel1 is shown.
            // The menu actions and PageDown pass true.
            Panel1SetMode(6, false);
            panelMans.Size = new Size(222, 344);
            // A location of x=10000 is how this form hides a panel, and every panel here starts
            // there. Showing one means moving it back on-screen, as BnMainAcc does with panel1.
            panelMans.Location = new Point(10000, 0);
            panelBank.Size = new Size(1108, 651);//635+16
            panelCDay.Size = new Size(262, 370);
            panelCount.Size = new Size(262, 242);
            panelMonth.Size = new Size(427, 328);
            panel1.Location = new Point(10000, 0);
            panelBank.Location = new Point(10000, 0);
            panelCDay.Location = new Point(10000, 0);
            panelCount.Location = new Point(10000, 0);
            panelMonth.Location = new Point(10000, 0);

            panelCars.BackColor = Color.FromArgb(255, 226, 226, 226);
            panelCars.Size = new Size(310, 220);
            panelCars.Location = new Point(700, 52);
            // panelCars is a child of panel1, so it moves and hides together with panel1.
            panel1.Controls.Add(panelCars);

            // This has to come after bnsMain is filled, because SettleModeCfg sets the visibility
            // of its first three entries.
            SettleModeCfg();

            // With KeyPreview on, the form sees PageDown before the focused text box does.
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(FormInComeMain_KeyDown);
        }

        private void FormInComeMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.PageDown)//下壹步
            {
                // A negative result from SavePAcc stops the step. The key is then not marked
                // handled, and the mode and focus stay as they are.
                if (SavePAcc() < 0) return;
                // Passing the current p1Mode again re-applies the same mode after the save.
                Panel1SetMode(p1Mode, true);
                e.Handled = true;
                // Which field gets the focus depends on the group in p1Main and the mode in
                // p1Mode. Group 0 sends mode 0 to txsP1[2] and modes 1 to 3 to txsP1[14].
                if (p1Main == 0)
                {
                    switch (p1Mode)
                    {
                        case 0: this.ActiveControl = txsP1[2]; break;//登記人姓名-欄位
                        case 1://現金
                            this.ActiveControl = txsP1[14]; break;
                        case 2://補收
                            this.ActiveControl = txsP1[14]; break;
                        case 3://十元
                            this.ActiveControl = txsP1[14]; break;
                    }
                }
                else
                {
                    // In group 1, modes 6 to 8 focus txsP1[25] and mode 9 focuses txsP1[39]. Any
                    // mode not listed in either switch leaves the focus where it was.
                    switch (p1Mode)
                    {
                        case 6://定位費停車代收入
                            this.ActiveControl = txsP1[25]; break;
                        case 7://寄車證掛失補發工本費 
                            this.ActiveControl = txsP1[25]; break;
                        case 8://轉期及補收停車費收入
                            this.ActiveControl = txsP1[25]; break;
                        case 9://基金利息
                            this.ActiveControl = txsP1[39]; break;
                    }
                }
            }
        }

        public void ReFreshLeft()
        {
            // Any earlier left panel is disposed before a new one is built, so repeated refreshes
            // do not stack panels on the form.
            if (panelLeft!=null) panelLeft.Dispose();
            // Keys 0 to 6 are the values handed back to BnLeftAcc as strings. Keys 0 and 6 are
            // added after 1 to 5.
            Dictionary<int, string> lists = new Dictionary<int, string>();
            lists.Add(1, "本月未結"); lists.Add(2, "超商"); lists.Add(3, "匯款"); lists.Add(4, "收據"); lists.Add(5, "今日");
            lists.Add(0, "前一月"); lists.Add(6, "前三月");
            panelLeft = new PanelLeft();
            // BnLeftAcc is passed in as the callback that receives the chosen key.
            panelLeft.ShowLeftInfo(lists, BnLeftAcc);
            this.Controls.Add(panelLeft);
        }

        private void BnLeftAcc(string t,string arp)
        {
            // Parsing and re-formatting normalises the key, so "03" is stored as "3". Text that is
            // not a number makes Convert.ToInt32 throw before sqlArp or the page changes.
            int v = Convert.ToInt32(t);
            sqlArp = v.ToString();
            // UpdateHtml runs after sqlArp is set, so the refreshed page uses the new selection.
            UpdateHtml();
        }

        /// <summary>
        /// Holds the most recently constructed instance, and stays null until the first constructor
        /// runs.
        /// </summary>
        public static FormInComeMain Core = null;

        public static void SSettleModeCfg()
        {
            // Nothing happens when no form has been constructed yet.
            if (Core == null) return;
            Core.SettleModeCfg();
        }
        public void SettleModeCfg()
        {
            // Only the exact string "1" selects the mode that shows buttons 1 and 2. Any other
            // value, including an empty one, shows button 0 alone.
            if (GlobalState.cfgapp[9] == "1")
            {
                bnsMain[0].Visible = false;
                bnsMain[1].Visible = true;
                bnsMain[2].Visible = true;
            }
            else
            {
                bnsMain[0].Visible = true;
                bnsMain[1].Visible = false;
                bnsMain[2].Visible = false;
            }
        }

        //外觀
        //--------------------------------------------------------------
        private System.Drawing.Image[] imgBacks;

        /// <summary>
        /// Holds three pictures that start parked off-screen. They are shown by moving them, not by
        /// toggling Visible.
        /// </summary>
        private PictureBox[] tips;

        private void TipsHide()
        {
            // x=10000 is the same off-screen position used for the panels.
            tips[0].Location = new Point(10000, 0);
            tips[1].Location = new Point(10000, 0);
            tips[2].Location = new Point(10000, 0);
        }

        /// <summary>
        /// Slots 0 to 7 match the action numbers handled in BnMainAcc.
        /// </summary>
        private ImgBn[] bnsMain;

        private void BnMainAcc(string t, string arp)
        {
            // The tag is the button index set in the constructor, so it always parses to a number
            // from 0 to 7.
            int z = Convert.ToInt32(t);
            switch (z)
            {
                case 0: SettleAll(); break;
                case 1: SettleMonth(); break;
                case 2: SettleDay(); break;
                // While GlobalState.lockSuper is set, this button only shows an alert and opens no
                // window.
                case 3:
                    if (GlobalState.lockSuper)
                    {
                        FormAlert.Show("權限未開放", true);
                    }
                    else Form711Func.ShowWindow();
                    break;
                // Cases 4 and 5 differ only in the group they set and the starting mode: group 1
                // starts at mode 6 and group 0 at mode 0. In both, UIBaseReset runs first, and
                // panel1 is then moved on-screen to (320, 331) and raised above other controls.
                case 4://收入登錄
                    UIBaseReset();
                    p1Main = 1;
                    Panel1SetMode(6, true);
                    panel1.Location = new Point(320, 331);
                    panel1.BringToFront();
                    break;
                case 5://經常性(定不定期)
                    UIBaseReset();
                    p1Main = 0;
                    Panel1SetMode(0, true);
                    panel1.Location = new Point(320, 331);
                    panel1.BringToFront();
                    break;
                case 6://最上
                    {
                        // Cases 6 and 7 run a scroll script in the page and do not wait for it or
                        // read its result.
                        String ss6 = "window.scrollTo(0, 0);";
                        wv1.CoreWebView2.ExecuteScriptAsync(ss6);
                    }
                    break;
                case 7://最下
                    {
                        String ss7 = "window.scrollTo(0, document.body.scrollHeight);";
                        wv1.CoreWebView2.ExecuteScriptAsync(ss7);
                    }
                    break;
            }
        }
        //現金登記----------------------------------------------------
        private ImgBn[] bnEx;//進階模式
        /// <summary>
        /// Holds 0 or 1 as set by BnMainAcc. It decides which focus table PageDown uses.
        /// </summary>
        private int p1Main = 0;//目前p1模式大分類
        /// <summary>
        /// Holds the current panel mode, the value PageDown passes back to Panel1SetMode.
        /// </summary>
        private int p1Mode = 0;//目前p1模式
        private int p1KindPageNow = 0;//目前Kind顯示頁面序
        private int p1Opt2 = 0;
        private int p1Opt3 = 0;
        private int p1Opt4 = 0;
        private int p1Opt2Bank = 0;
        private int p1OptOtherNo = 0;
        private string hhnNow = "";
        private int hhnGold = 0;
        private int p1Opt2Bk = 0;
        private int p1Opt2BkBank = 0;
        /// <summary>
        /// These three start at -1 rather than 0, which is outside any array index.
        /// </summary>
        private int inComeID = -1;
        private int carIdxNow = -1;
        private int carNoNow = -1;
        private int carOptNumNow = 0;

        private HouseMonth hmTool;
        private HouseMonthBat hmToolBat;
        /// <summary>
        /// Starts as "1" and is replaced by BnLeftAcc with the normalised key chosen in the left
        /// panel.
        /// </summary>
        private string sqlArp = "1";

        private string[] feeInfos;
        private double[] washSeatFees;
        private double[] sumSeatTypeFees;

        private PanelLeft panelLeft;

        //-----------------------------------------------------------------
        private const int FormInComeMain_BN0 = 0;
        /// <summary>
        /// Each BN and TX constant equals the number in its name, from 0 to 48 for BN and 0 to 52
        /// for TX.
        /// </summary>
        private const int FormInComeMain_BN1 = 1;
        private const int FormInComeMain_BN2 = 2;
        private const int FormInComeMain_BN3 = 3;
        private const int FormInComeMain_BN4 = 4;
        private const int FormInComeMain_BN5 = 5;
        private const int FormInComeMain_BN6 = 6;
        private const int FormInComeMain_BN7 = 7;
        private const int FormInComeMain_BN8 = 8;
        private const int FormInComeMain_BN9 = 9;
        private const int FormInComeMain_BN10 = 10;
        private const int FormInComeMain_BN11 = 11;
        private const int FormInComeMain_BN12 = 12;
        private const int FormInComeMain_BN13 = 13;
        private const int FormInComeMain_BN14 = 14;
        private const int FormInComeMain_BN15 = 15;
        private const int FormInComeMain_BN16 = 16;
        private const int FormInComeMain_BN17 = 17;
        private const int FormInComeMain_BN18 = 18;
        private const int FormInComeMain_BN19 = 19;
        private const int FormInComeMain_BN20 = 20;
        private const int FormInComeMain_BN21 = 21;
        private const int FormInComeMain_BN22 = 22;
        private const int FormInComeMain_BN23 = 23;
        private const int FormInComeMain_BN24 = 24;
        private const int FormInComeMain_BN25 = 25;
        private const int FormInComeMain_BN26 = 26;
        private const int FormInComeMain_BN27 = 27;
        private const int FormInComeMain_BN28 = 28;
        private const int FormInComeMain_BN29 = 29;
        private const int FormInComeMain_BN30 = 30;
        private const int FormInComeMain_BN31 = 31;
        private const int FormInComeMain_BN32 = 32;
        private const int FormInComeMain_BN33 = 33;
        private const int FormInComeMain_BN34 = 34;
        private const int FormInComeMain_BN35 = 35;
        private const int FormInComeMain_BN36 = 36;
        private const int FormInComeMain_BN37 = 37;
        private const int FormInComeMain_BN38 = 38;
        private const int FormInComeMain_BN39 = 39;
        private const int FormInComeMain_BN40 = 40;
        private const int FormInComeMain_BN41 = 41;
        private const int FormInComeMain_BN42 = 42;
        private const int FormInComeMain_BN43 = 43;
        private const int FormInComeMain_BN44 = 44;
        private const int FormInComeMain_BN45 = 45;
        private const int FormInComeMain_BN46 = 46;
        private const int FormInComeMain_BN47 = 47;
        private const int FormInComeMain_BN48 = 48;
        private const int FormInComeMain_TX0 = 0;
        private const int FormInComeMain_TX1 = 1;
        private const int FormInComeMain_TX2 = 2;
        private const int FormInComeMain_TX3 = 3;
        private const int FormInComeMain_TX4 = 4;
        private const int FormInComeMain_TX5 = 5;
        private const int FormInComeMain_TX6 = 6;
        private const int FormInComeMain_TX7 = 7;
        private const int FormInComeMain_TX8 = 8;
        private const int FormInComeMain_TX9 = 9;
        private const int FormInComeMain_TX10 = 10;
        private const int FormInComeMain_TX11 = 11;
        private const int FormInComeMain_TX12 = 12;
        private const int FormInComeMain_TX13 = 13;
        private const int FormInComeMain_TX14 = 14;
        private const int FormInComeMain_TX15 = 15;
        private const int FormInComeMain_TX16 = 16;
        private const int FormInComeMain_TX17 = 17;
        private const int FormInComeMain_TX18 = 18;
        private const int FormInComeMain_TX19 = 19;
        private const int FormInComeMain_TX20 = 20;
        private const int FormInComeMain_TX21 = 21;
        private const int FormInComeMain_TX22 = 22;
        private const int FormInComeMain_TX23 = 23;
        private const int FormInComeMain_TX24 = 24;
        private const int FormInComeMain_TX25 = 25;
        private const int FormInComeMain_TX26 = 26;
        private const int FormInComeMain_TX27 = 27;
        private const int FormInComeMain_TX28 = 28;
        private const int FormInComeMain_TX29 = 29;
        private const int FormInComeMain_TX30 = 30;
        private const int FormInComeMain_TX31 = 31;
        private const int FormInComeMain_TX32 = 32;
        private const int FormInComeMain_TX33 = 33;
        private const int FormInComeMain_TX34 = 34;
        private const int FormInComeMain_TX35 = 35;
        private const int FormInComeMain_TX36 = 36;
        private const int FormInComeMain_TX37 = 37;
        private const int FormInComeMain_TX38 = 38;
        private const int FormInComeMain_TX39 = 39;
        private const int FormInComeMain_TX40 = 40;
        private const int FormInComeMain_TX41 = 41;
        private const int FormInComeMain_TX42 = 42;
        private const int FormInComeMain_TX43 = 43;
        private const int FormInComeMain_TX44 = 44;
        private const int FormInComeMain_TX45 = 45;
        private const int FormInComeMain_TX46 = 46;
        private const int FormInComeMain_TX47 = 47;
        private const int FormInComeMain_TX48 = 48;
        private const int FormInComeMain_TX49 = 49;
        private const int FormInComeMain_TX50 = 50;
        private const int FormInComeMain_TX51 = 51;
        private const int FormInComeMain_TX52 = 52;
        //-----------------------------------------------------------------
        private ImgBn[] bnsP1;
        /// <summary>
        /// PageDown focuses entries 2, 14, 25 and 39, so this array must have at least 40 entries
        /// by the time the key is pressed.
        /// </summary>
        private TextBox[] txsP1;
        private bool isClickMonth = false;
        private bool isViewInfo = false;
        private bool isCarInfoSetup = false;
        private bool canSend = false;

        private bool isClickEditItemForOtherIncome = false;
        private bool isClickBankForSettle = false;

        /// <summary>
        /// Created at declaration, so this dictionary exists before any other method runs.
        /// </summary>
        private Dictionary<int, int> settleInfos = new Dictionary<int, int>();

        //-----------------------------------------------------------------
        private bool isSettleDayAndMonth = false;

        //員工----------------------
        private ImgBn[] bnsMans;
        /// <summary>
        /// These text boxes and the TXMans constants (0 to 4) belong to panelMans, which starts
        /// off-screen at 222 by 344.
        /// </summary>
        private TextBox[] txsMans;
        //-----------------------------------------------------------------
        private const int FormInComeMain_BNMans0 = 0;
        //-----------------------------------------------------------------
        private const int FormInComeMain_TXMans0 = 0;
        private const int FormInComeMain_TXMans1 = 1;
        private const int FormInComeMain_TXMans2 = 2;
        private const int FormInComeMain_TXMans3 = 3;
        private const int FormInComeMain_TXMans4 = 4;
        //取得大版-----------------------
        private ImgBn[] bnsMonth;
        private TextBox[] txsMonth;
        //-----------------------------------------------------------------
        private const int FormInComeMain_BNMonth0 = 0;
        /// <summary>
        /// Each BNMonth constant (0 to 15) and TXMonth constant (0 to 2) equals the number in its
        /// name.
        /// </summary>
        private const int FormInComeMain_BNMonth1 = 1;
        private const int FormInComeMain_BNMonth2 = 2;
        private const int FormInComeMain_BNMonth3 = 3;
        private const int FormInComeMain_BNMonth4 = 4;
        private const int FormInComeMain_BNMonth5 = 5;
        private const int FormInComeMain_BNMonth6 = 6;
        private const int FormInComeMain_BNMonth7 = 7;
        private const int FormInComeMain_BNMonth8 = 8;
        private const int FormInComeMain_BNMonth9 = 9;
        private const int FormInComeMain_BNMonth10 = 10;
        private const int FormInComeMain_BNMonth11 = 11;
        private const int FormInComeMain_BNMonth12 = 12;
        private const int FormInComeMain_BNMonth13 = 13;
        private const int FormInComeMain_BNMonth14 = 14;
        private const int FormInComeMain_BNMonth15 = 15;
        //-----------------------------------------------------------------
        private const int FormInComeMain_TXMonth0 = 0;
        private const int FormInComeMain_TXMonth1 = 1;
        private const int FormInComeMain_TXMonth2 = 2;
        //車子---------------------------
        private ImgBn[] carsBn;
        /// <summary>
        /// These car buttons are kept apart from bnEx and bnsMain.
        /// </summary>
        private ImgBn[] carsShowBn;

        //--------------------------------
        private bool initOk = false;

        private ImgBn[] bnsSettle;
        private TextBox[] txsSettle;

        /// <summary>
        /// The WebView2 and panels below are the controls that the constructor sizes and places.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panelWeb;
        private Panel panelBank;
        private Panel panel1;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private Panel panelMans;
        private Panel panelCDay;
        private Panel panelCount;
        private Panel panelMonth;
        /// <summary>
        /// A flow layout panel placed inside panel1 at (700, 52) with a fixed 310 by 220 size.
        /// </summary>
        private FlowLayoutPanel panelCars;

    }
}
