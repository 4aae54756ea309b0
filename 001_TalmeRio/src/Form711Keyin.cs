/*
 * Runs one reused entry window for house fee payments made through several channels, in four modes
 * picked by the static Show methods: a read-only view of a stored record (editMode 0), a new entry
 * (1), a correction of a review record (2) and a merged correction (3). Each Panel method sets
 * editMode, calls UIReset and fills the inputs from a stored row. Edits to the inputs and clicks
 * on the item and channel buttons call PreviewHelp (or PreviewHelpYes in mode 3). It checks the
 * inputs, asks GlobalState.GetHouseFeeSuperTotal for the fee split and stores what a save needs in
 * forFixSaves and the out lists. The save button passes those prepared values to the SqliteFunc
 * call for the current mode, so a save writes what the last successful preview produced.
 */
#pragma warning disable CS8632, CS8625, CS8602, CS8618
using Dapper;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Web;
using Microsoft.Web.WebView2.Core;
using System.Net.Http;

namespace TalmeRio
{
    public class Form711Keyin : Form
    {
        /// <summary>
        /// Adds WS_EX_COMPOSITED to the window's extended style, so Windows paints the form and its
        /// child controls in one double-buffered pass; this keeps the many overlapping image
        /// buttons and text boxes from flickering when their visibility or labels change.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// The one shared instance. Every Show method creates it only when it is null, and the
        /// constructor also stores itself here, so later calls reuse the same controls and state.
        /// CloseWindow only hides the form, so the instance lives on between uses.
        /// </summary>
        public static Form711Keyin Core;

        /// <summary>
        /// 0 is the read-only view (PanelAcc), 1 a new entry (PanelAccAdd), 2 a correction
        /// (PanelAccFix) and 3 a merged correction (PanelAccFixYes). It must be set before UIReset
        /// runs, because UIReset shows the skip button only in mode 2. PreviewHelp, HhnAcc and the
        /// save button all branch on it.
        /// </summary>
        private int editMode = 0;

        /// <summary>
        /// Index passed to the two correction panels; it names the review record for SM4ReviewFix,
        /// SmSaveHandYes and SmSaveSkip.
        /// </summary>
        private int superErrIdx = -1;
        /// <summary>
        /// Record index used by delete, balance return and the saves. PanelAcc takes it from its
        /// argument, the correction panels from column 0 of the stored row, and add mode from
        /// column 4 of the payment-number lookup.
        /// </summary>
        private int superMainIdx = -1;

        /// <summary>
        /// Two backgrounds loaded in the constructor: [0] for the view and correction panels, [1]
        /// for the add and merged-correction panels.
        /// </summary>
        private Image[] imgBacks;

        /// <summary>
        /// House balance from column 26 of the house row, read by HhnAcc and shown in the balance
        /// box.
        /// </summary>
        private int hhnGold = 0;
        /// <summary>
        /// Taken from column 4 of the correction record by PanelAccFix.
        /// </summary>
        private int goldNow = 0;
        /// <summary>
        /// Labels of the six channel buttons at slots 6 to 11, in button order.
        /// </summary>
        private string[] arpBns;
        /// <summary>
        /// Parallel to arpBns: true for the four middle channels, which put handFee into an
        /// add-mode preview; the first and last channel add no fee.
        /// </summary>
        private bool[] arpIsSuper;
        /// <summary>
        /// Fee per payment. It is read from SqliteFunc.SMHandFee()[0] in the constructor and again
        /// in PanelAccAdd. PanelAccFixYes overwrites it with the stored record's own fee, and
        /// PreviewHelpYes uses this field directly.
        /// </summary>
        private int handFee;

        /// <summary>
        /// Values prepared by the last successful preview and passed whole to the save calls. Slot
        /// 0 holds the house index and acts as the completeness marker. Slots 6 to 11 hold the six
        /// fee amounts and 12 the surplus or shortfall. 16 to 18 are the month texts, 19 the pay
        /// date, 20 the on/off string, 21 the fee and 22 the channel label, 2 the house tag (modes 1
        /// and 3). Slots 1, 3 to 5 and 14 are
        /// not written by this window.
        /// </summary>
        private string[] forFixSaves = new string[36];

        /// <summary>
        /// Tag for which TxtBox_Leave last ran the lookup. Leaving the box again with the same tag
        /// of three or more characters skips the lookup, so tabbing through the form does not
        /// reopen the house log each time. UIReset clears it.
        /// </summary>
        private string lookingLastHhn = "";
        /// <summary>
        /// Set true when a correction panel fills the house tag read-only from a valid stored
        /// house, and false when the record holds no house ("-1").
        /// </summary>
        private bool lockHhn = false;
        /// <summary>
        /// Numeric id of the current house. PreviewHelp outside add mode, SendOK and SendOKYes stop
        /// while it is zero or negative. The tag box handlers, the payment-number lookup and the
        /// panels set it.
        /// </summary>
        private int hhniNow = 0;
        /// <summary>
        /// Stored record loaded by a correction panel. Its columns differ by source: in mode 2
        /// (SM4ReviewGetOne) [6] is the channel label, [7] the total paid and [8] the amount; in
        /// mode 3 (SM4ReviewGetOneYes) the same three are [5], [6] and [7].
        /// </summary>
        private string[] superMain;

        /// <summary>
        /// Index into arpBns of the channel chosen in add mode, or -1 when none is on.
        /// </summary>
        private int payType = 0;
        /// <summary>
        /// Filled as out arguments by GetHouseFeeSuperTotal during a preview and handed, with
        /// washSeatFees and sumSeatTypeFees, to SmSaveHand or SmSaveHandYes. They belong to the
        /// same preview as forFixSaves, and every preview that reaches that call replaces them.
        /// </summary>
        private List<int> housem = new List<int>();
        private List<int> houseArr = new List<int>();
        private Dictionary<int, List<int>> carm = new Dictionary<int, List<int>>();
        private Dictionary<int, List<int>> carArr = new Dictionary<int, List<int>>();
        private Dictionary<int, List<int>> bikem = new Dictionary<int, List<int>>();
        private Dictionary<int, List<int>> bikeArr = new Dictionary<int, List<int>>();
        /// <summary>
        /// Payment number last looked up in add mode. The lookup runs again only when the typed
        /// number differs from it. A failed lookup, UIReset and HhnAcc clear it, and the cleared
        /// value makes the next preview look the number up again.
        /// </summary>
        private string vnoNow = "";
        /// <summary>
        /// House tag returned by the payment-number lookup; the add-mode preview stops when the tag
        /// in use differs from it.
        /// </summary>
        private string hhnForAdd = "";

        /// <summary>
        /// House tag used by the merged correction: PreviewHelpYes reads it from the tag box and
        /// empties it when the tag fails CheckHhn.
        /// </summary>
        private string hhnNow;

        /// <summary>
        /// The 19 image buttons and 18 text boxes built by InitB11, addressed through the constants
        /// below.
        /// </summary>
        private ImgBn[] bnsB11;
        private TextBoxPro[] txsB11;

        /// <summary>
        /// Button slots as BnAccB11 uses them: 0 closes, 1 to 5 are the item toggles, 6 to 11 the
        /// six channel buttons, 12 a sixth on/off toggle, 13 saves and starts the next entry, 14
        /// saves by mode, 15 returns the balance, 16 opens the house editor, 17 deletes and 18
        /// skips.
        /// </summary>
        private const int Form711Keyin_BNB110 = 0;
        private const int Form711Keyin_BNB111 = 1;
        private const int Form711Keyin_BNB112 = 2;
        private const int Form711Keyin_BNB113 = 3;
        private const int Form711Keyin_BNB114 = 4;
        private const int Form711Keyin_BNB115 = 5;
        private const int Form711Keyin_BNB116 = 6;
        private const int Form711Keyin_BNB117 = 7;
        private const int Form711Keyin_BNB118 = 8;
        private const int Form711Keyin_BNB119 = 9;
        private const int Form711Keyin_BNB1110 = 10;
        private const int Form711Keyin_BNB1111 = 11;
        private const int Form711Keyin_BNB1112 = 12;
        private const int Form711Keyin_BNB1113 = 13;
        private const int Form711Keyin_BNB1114 = 14;
        private const int Form711Keyin_BNB1115 = 15;
        private const int Form711Keyin_BNB1116 = 16;
        private const int Form711Keyin_BNB1117 = 17;
        private const int Form711Keyin_BNB1118 = 18;

        /// <summary>
        /// Text box slots: 7 and 8 hold the pay and posting dates, 9 the house tag, 10 the payment
        /// number, 11 to 13 the month ranges for management fee, car rent and motorbike rent, 14
        /// the amount, 15 the preview or message panel, and 16 and 17 the house balance and
        /// paid-through month. Slots 1 to 6 are created hidden.
        /// </summary>
        private const int Form711Keyin_TXB110 = 0;
        private const int Form711Keyin_TXB111 = 1;
        private const int Form711Keyin_TXB112 = 2;
        private const int Form711Keyin_TXB113 = 3;
        private const int Form711Keyin_TXB114 = 4;
        private const int Form711Keyin_TXB115 = 5;
        private const int Form711Keyin_TXB116 = 6;
        private const int Form711Keyin_TXB117 = 7;
        private const int Form711Keyin_TXB118 = 8;
        private const int Form711Keyin_TXB119 = 9;
        private const int Form711Keyin_TXB1110 = 10;
        private const int Form711Keyin_TXB1111 = 11;
        private const int Form711Keyin_TXB1112 = 12;
        private const int Form711Keyin_TXB1113 = 13;
        private const int Form711Keyin_TXB1114 = 14;
        private const int Form711Keyin_TXB1115 = 15;
        private const int Form711Keyin_TXB1116 = 16;
        private const int Form711Keyin_TXB1117 = 17;

        /// <summary>
        /// Further out results of the fee calculation, passed to the save calls with the six lists
        /// above.
        /// </summary>
        private double[] washSeatFees;
        private double[] sumSeatTypeFees;

        /// <summary>
        /// Hidden button that flips GlobalState.PayFullLog and redraws the preview.
        /// </summary>
        private Button bnShowMode;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the form once. After the designer setup it joins FormMain.Core as an MDI child,
        /// registers itself as Core, loads the two backgrounds, builds the image buttons and text
        /// boxes in InitB11 and reads the default fee. InitB11 must run before any Panel method,
        /// since every panel addresses bnsB11 and txsB11.
        /// </summary>
        public Form711Keyin()
        {
            InitializeComponent();

            this.MdiParent = FormMain.Core;
            Core = this;
            // The scaling factor comes from configuration; InitializeComponent has already set
            // AutoScaleMode to Dpi.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            // Both backgrounds come from one archive, in the order the imgBacks indexes expect.
            imgBacks = ResBoxLoader.LoadImgs(new string[] { "bill_back11", "bill_back11b" }, "2smb.zip");
            InitB11();

            // Only the first value returned by SMHandFee is used.
            int[] hand = SqliteFunc.SMHandFee();
            handFee = hand[0];
        }

        /// <summary>
        /// Opens a stored record read-only. With a negative index PanelAcc only sets editMode to 0,
        /// and the form shows whatever it held before. The location is set after Show, so the child
        /// window is placed at the fixed point each time.
        /// </summary>
        public static void ShowWindow(int idx = -1)
        {
            if (Core == null) Core = new Form711Keyin();

            Core.PanelAcc(idx);

            Core.Show();
            Core.Location = new Point(324, 350);
            Core.BringToFront();
        }

        /// <summary>
        /// Opens a review record for correction in mode 2.
        /// </summary>
        public static void ShowWindowFix(int idx = -1)
        {
            if (Core == null) Core = new Form711Keyin();

            Core.PanelAccFix(idx);

            Core.Show();
            Core.Location = new Point(324, 350);
            Core.BringToFront();
        }

        /// <summary>
        /// Opens a review record for the merged correction in mode 3.
        /// </summary>
        public static void ShowWindowFixYes(int idx = -1)
        {
            if (Core == null) Core = new Form711Keyin();

            Core.PanelAccFixYes(idx);

            Core.Show();
            Core.Location = new Point(324, 350);
            Core.BringToFront();
        }


        /// <summary>
        /// Opens a blank entry in mode 1.
        /// </summary>
        public static void ShowWindowAdd()
        {
            if (Core == null) Core = new Form711Keyin();

            Core.PanelAccAdd();

            Core.Show();
            Core.Location = new Point(324, 350);
            Core.BringToFront();
        }

        /// <summary>
        /// Creates the controls in a fixed order. Each button is built, wired to BnAccB11 with its
        /// own slot number as the tag string and registered with ResBox. ImgBnRun and ImgBnInit
        /// then process the registered set, and only after that are the buttons added to the form.
        /// ResBox.Clear at the start drops earlier registrations.
        /// </summary>
        private void InitB11()
        {
            bnsB11 = new ImgBn[19];

            ResBox.Clear();

            bnsB11[Form711Keyin_BNB110] = new ImgBn("public_b1", new Size(50, 28), new Point(1229, 1));
            bnsB11[Form711Keyin_BNB111] = new ImgBn("bill_b1", new Size(130, 50), new Point(21, 51));
            bnsB11[Form711Keyin_BNB112] = new ImgBn("bill_b2", new Size(130, 50), new Point(21, 103));
            bnsB11[Form711Keyin_BNB113] = new ImgBn("bill_b3", new Size(130, 50), new Point(21, 155));
            bnsB11[Form711Keyin_BNB114] = new ImgBn("bill_b4", new Size(130, 50), new Point(21, 207));
            bnsB11[Form711Keyin_BNB115] = new ImgBn("bill_b5", new Size(130, 50), new Point(21, 259));

            // The six channel buttons share one image; the panels give them their labels through
            // SetLabel.
            bnsB11[Form711Keyin_BNB116] = new ImgBn("Receipt_a13", new Size(130, 50), new Point(153, 51));
            bnsB11[Form711Keyin_BNB117] = new ImgBn("Receipt_a13", new Size(130, 50), new Point(153, 103));
            bnsB11[Form711Keyin_BNB118] = new ImgBn("Receipt_a13", new Size(130, 50), new Point(153, 155));
            bnsB11[Form711Keyin_BNB119] = new ImgBn("Receipt_a13", new Size(130, 50), new Point(153, 207));
            bnsB11[Form711Keyin_BNB1110] = new ImgBn("Receipt_a13", new Size(130, 50), new Point(153, 259));
            bnsB11[Form711Keyin_BNB1111] = new ImgBn("Receipt_a13", new Size(130, 50), new Point(153, 311));

            bnsB11[Form711Keyin_BNB1112] = new ImgBn("Receipt_a7", new Size(130, 50), new Point(883, 51));

            bnsB11[Form711Keyin_BNB1113] = new ImgBn("public_b2", new Size(130, 74), new Point(1129, 51));
            bnsB11[Form711Keyin_BNB1114] = new ImgBn("public_b3", new Size(130, 74), new Point(1129, 135));

            bnsB11[Form711Keyin_BNB1115] = new ImgBn("bill_b6", new Size(130, 50), new Point(1129, 219));
            bnsB11[Form711Keyin_BNB1116] = new ImgBn("public_a2", new Size(130, 50), new Point(1129, 317));
            bnsB11[Form711Keyin_BNB1117] = new ImgBn("public_b4", new Size(130, 50), new Point(1129, 159));
            bnsB11[Form711Keyin_BNB1118] = new ImgBn("bill_b10a", new Size(130, 50), new Point(1129, 237));

            // The tag passed to SetEvent is the slot number as text, and BnAccB11 turns it back
            // into a number with Convert.ToInt32 to pick the action.
            bnsB11[Form711Keyin_BNB110].SetEvent(BnAccB11, "" + Form711Keyin_BNB110);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB110]);

            bnsB11[Form711Keyin_BNB111].SetEvent(BnAccB11, "" + Form711Keyin_BNB111);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB111]);

            bnsB11[Form711Keyin_BNB112].SetEvent(BnAccB11, "" + Form711Keyin_BNB112);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB112]);

            bnsB11[Form711Keyin_BNB113].SetEvent(BnAccB11, "" + Form711Keyin_BNB113);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB113]);

            bnsB11[Form711Keyin_BNB114].SetEvent(BnAccB11, "" + Form711Keyin_BNB114);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB114]);

            bnsB11[Form711Keyin_BNB115].SetEvent(BnAccB11, "" + Form711Keyin_BNB115);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB115]);

            bnsB11[Form711Keyin_BNB116].SetEvent(BnAccB11, "" + Form711Keyin_BNB116);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB116]);

            bnsB11[Form711Keyin_BNB117].SetEvent(BnAccB11, "" + Form711Keyin_BNB117);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB117]);

            bnsB11[Form711Keyin_BNB118].SetEvent(BnAccB11, "" + Form711Keyin_BNB118);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB118]);

            bnsB11[Form711Keyin_BNB119].SetEvent(BnAccB11, "" + Form711Keyin_BNB119);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB119]);

            bnsB11[Form711Keyin_BNB1110].SetEvent(BnAccB11, "" + Form711Keyin_BNB1110);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1110]);

            bnsB11[Form711Keyin_BNB1111].SetEvent(BnAccB11, "" + Form711Keyin_BNB1111);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1111]);

            bnsB11[Form711Keyin_BNB1112].SetEvent(BnAccB11, "" + Form711Keyin_BNB1112);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1112]);

            bnsB11[Form711Keyin_BNB1113].SetEvent(BnAccB11, "" + Form711Keyin_BNB1113);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1113]);

            bnsB11[Form711Keyin_BNB1114].SetEvent(BnAccB11, "" + Form711Keyin_BNB1114);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1114]);

            bnsB11[Form711Keyin_BNB1115].SetEvent(BnAccB11, "" + Form711Keyin_BNB1115);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1115]);

            bnsB11[Form711Keyin_BNB1116].SetEvent(BnAccB11, "" + Form711Keyin_BNB1116);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1116]);

            bnsB11[Form711Keyin_BNB1117].SetEvent(BnAccB11, "" + Form711Keyin_BNB1117);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1117]);

            bnsB11[Form711Keyin_BNB1118].SetEvent(BnAccB11, "" + Form711Keyin_BNB1118);
            ResBox.ImgBnAdd(ref bnsB11[Form711Keyin_BNB1118]);

            ResBox.ImgBnRun("2sm.zip");
            ResBox.ImgBnInit();

            Controls.Add(bnsB11[Form711Keyin_BNB110]);
            Controls.Add(bnsB11[Form711Keyin_BNB111]);
            Controls.Add(bnsB11[Form711Keyin_BNB112]);
            Controls.Add(bnsB11[Form711Keyin_BNB113]);
            Controls.Add(bnsB11[Form711Keyin_BNB114]);
            Controls.Add(bnsB11[Form711Keyin_BNB115]);
            Controls.Add(bnsB11[Form711Keyin_BNB116]);
            Controls.Add(bnsB11[Form711Keyin_BNB117]);
            Controls.Add(bnsB11[Form711Keyin_BNB118]);
            Controls.Add(bnsB11[Form711Keyin_BNB119]);
            Controls.Add(bnsB11[Form711Keyin_BNB1110]);
            Controls.Add(bnsB11[Form711Keyin_BNB1111]);
            Controls.Add(bnsB11[Form711Keyin_BNB1112]);
            Controls.Add(bnsB11[Form711Keyin_BNB1113]);
            Controls.Add(bnsB11[Form711Keyin_BNB1114]);
            Controls.Add(bnsB11[Form711Keyin_BNB1115]);
            Controls.Add(bnsB11[Form711Keyin_BNB1116]);
            Controls.Add(bnsB11[Form711Keyin_BNB1117]);
            Controls.Add(bnsB11[Form711Keyin_BNB1118]);

            // Eighteen text boxes. Each TextBoxPro wraps a WinForms TextBox in txtBox, and that
            // inner box is what goes into Controls and raises the key and text events.
            txsB11 = new TextBoxPro[18];

            txsB11[Form711Keyin_TXB110] = ToolUI.MakeTextBoxPro(new Size(64, 24), new Point(5, 5), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 28, 97, 156), 14, 2, true, false, 0, 4, 0, 0);
            txsB11[Form711Keyin_TXB111] = ToolUI.MakeTextBoxPro(new Size(122, 22), new Point(157, 65), Color.FromArgb(255, 61, 93, 101), Color.FromArgb(255, 180, 209, 215), 14, 2, true, false, 2, 12, 0, 0);
            txsB11[Form711Keyin_TXB112] = ToolUI.MakeTextBoxPro(new Size(122, 22), new Point(157, 116), Color.FromArgb(255, 61, 93, 101), Color.FromArgb(255, 180, 209, 215), 14, 2, true, false, 2, 12, 0, 0);
            txsB11[Form711Keyin_TXB113] = ToolUI.MakeTextBoxPro(new Size(122, 22), new Point(157, 169), Color.FromArgb(255, 61, 93, 101), Color.FromArgb(255, 180, 209, 215), 14, 2, true, false, 2, 12, 0, 0);
            txsB11[Form711Keyin_TXB114] = ToolUI.MakeTextBoxPro(new Size(122, 22), new Point(157, 221), Color.FromArgb(255, 61, 93, 101), Color.FromArgb(255, 180, 209, 215), 14, 2, true, false, 2, 12, 0, 0);
            txsB11[Form711Keyin_TXB115] = ToolUI.MakeTextBoxPro(new Size(122, 22), new Point(157, 273), Color.FromArgb(255, 61, 93, 101), Color.FromArgb(255, 180, 209, 215), 14, 2, true, false, 2, 12, 0, 0);
            txsB11[Form711Keyin_TXB116] = ToolUI.MakeTextBoxPro(new Size(122, 22), new Point(157, 325), Color.FromArgb(255, 61, 93, 101), Color.FromArgb(255, 180, 209, 215), 14, 2, true, false, 2, 12, 0, 0);

            txsB11[Form711Keyin_TXB117] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 54), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 1, 0);
            txsB11[Form711Keyin_TXB118] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 93), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 2, 0);
            txsB11[Form711Keyin_TXB119] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 132), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 3, 0);
            txsB11[Form711Keyin_TXB1110] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 171), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 30, 4, 0);
            txsB11[Form711Keyin_TXB1111] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 210), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 13, 5, 0);
            txsB11[Form711Keyin_TXB1112] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 249), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 13, 6, 0);
            txsB11[Form711Keyin_TXB1113] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 288), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 13, 7, 0);
            txsB11[Form711Keyin_TXB1114] = ToolUI.MakeTextBoxPro(new Size(194, 34), new Point(401, 327), Color.FromArgb(255, 253, 129, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 12, 8, 0);


            txsB11[Form711Keyin_TXB1115] = ToolUI.MakeTextBoxPro(new Size(255, 267), new Point(613, 56), Color.FromArgb(255, 68, 101, 140), Color.FromArgb(255, 218, 218, 218), 14, 1, true, true, 0, 1000, 0, 0);


            txsB11[Form711Keyin_TXB1116] = ToolUI.MakeTextBoxPro(new Size(124, 44), new Point(886, 232), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 12, 2, true, true, 2, 40, 0, 0);
            txsB11[Form711Keyin_TXB1117] = ToolUI.MakeTextBoxPro(new Size(124, 44), new Point(886, 281), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 12, 2, true, true, 2, 40, 0, 0);

            // Slots 1 to 6 sit beside the item buttons but stay hidden; no panel here shows them.
            txsB11[Form711Keyin_TXB111].Visible = false;
            txsB11[Form711Keyin_TXB112].Visible = false;
            txsB11[Form711Keyin_TXB113].Visible = false;
            txsB11[Form711Keyin_TXB114].Visible = false;
            txsB11[Form711Keyin_TXB115].Visible = false;
            txsB11[Form711Keyin_TXB116].Visible = false;


            // Enter in the date, tag, payment-number and month boxes moves focus to the next
            // control instead of being typed.
            txsB11[Form711Keyin_TXB117].txtBox.KeyDown += Form711Keyin_EnterKeyDown;
            txsB11[Form711Keyin_TXB118].txtBox.KeyDown += Form711Keyin_EnterKeyDown;
            txsB11[Form711Keyin_TXB119].txtBox.KeyDown += Form711Keyin_EnterKeyDown;
            txsB11[Form711Keyin_TXB1110].txtBox.KeyDown += Form711Keyin_EnterKeyDown;
            txsB11[Form711Keyin_TXB1111].txtBox.KeyDown += Form711Keyin_EnterKeyDown;
            txsB11[Form711Keyin_TXB1112].txtBox.KeyDown += Form711Keyin_EnterKeyDown;
            txsB11[Form711Keyin_TXB1113].txtBox.KeyDown += Form711Keyin_EnterKeyDown;


            Controls.Add(txsB11[Form711Keyin_TXB110].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB111].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB112].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB113].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB114].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB115].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB116].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB117].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB118].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB119].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1110].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1111].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1112].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1113].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1114].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1115].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1116].txtBox);
            Controls.Add(txsB11[Form711Keyin_TXB1117].txtBox);

            txsB11[Form711Keyin_TXB110].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB111].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB112].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB113].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB114].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB115].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB116].Init(0, "", KeyPressType.All, false, false);

            txsB11[Form711Keyin_TXB117].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            txsB11[Form711Keyin_TXB118].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            txsB11[Form711Keyin_TXB119].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB1110].Init(0, "", KeyPressType.EngNumMinusSlashKeyPress, false, false);
            txsB11[Form711Keyin_TXB1111].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
            txsB11[Form711Keyin_TXB1112].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
            txsB11[Form711Keyin_TXB1113].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
            txsB11[Form711Keyin_TXB1114].Init(0, "", KeyPressType.NumKeyPress, true, false);

            txsB11[Form711Keyin_TXB1115].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB1116].Init(0, "", KeyPressType.All, false, false);
            txsB11[Form711Keyin_TXB1117].Init(0, "", KeyPressType.All, false, false);


            // House tags and payment numbers become upper case as they are typed, so the lookups
            // and the add-mode tag comparison get one spelling.
            txsB11[Form711Keyin_TXB119].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB11[Form711Keyin_TXB1110].txtBox.CharacterCasing = CharacterCasing.Upper;

            // Item buttons 1 to 5 toggle on and off. Button 4 can also lock and starts on, and
            // UIReset leaves it alone while it clears the other four.
            bnsB11[Form711Keyin_BNB111].SetOnOff();
            bnsB11[Form711Keyin_BNB112].SetOnOff();
            bnsB11[Form711Keyin_BNB113].SetOnOff();
            bnsB11[Form711Keyin_BNB114].SetOnOff();
            bnsB11[Form711Keyin_BNB115].SetOnOff();

            bnsB11[Form711Keyin_BNB114].SetCanLock();
            bnsB11[Form711Keyin_BNB114].SetOpted();
            for (int i = 0; i < bnsB11.Length; i++)
            {
                bnsB11[i].BackColor = Color.Transparent;
            }

            // Channel labels and fee flags are parallel arrays by index, one per channel button
            // from slot 6. The buttons start hidden until a panel shows them.
            arpBns = new string[] { "ATM", "7-11", "全家", "OK", "萊爾富", "臨櫃" };
            arpIsSuper = new bool[] { false, true, true, true, true, false };
            bnsB11[Form711Keyin_BNB116].Visible = false;
            bnsB11[Form711Keyin_BNB117].Visible = false;
            bnsB11[Form711Keyin_BNB118].Visible = false;
            bnsB11[Form711Keyin_BNB119].Visible = false;
            bnsB11[Form711Keyin_BNB1110].Visible = false;
            bnsB11[Form711Keyin_BNB1111].Visible = false;
            // Each channel button becomes a lockable toggle, linked through AddXOR to each of the
            // other five. PreviewHelp scans them in order and keeps the last one that is on, so if
            // several were on, the highest index would win.
            for (int i = 0; i < arpBns.Length; i++)
            {
                bnsB11[Form711Keyin_BNB116 + i].SetCanLock();
                bnsB11[Form711Keyin_BNB116 + i].SetOnOff();
                for(int j = 0; j < arpBns.Length; j++)
                {
                    if (i != j)
                    {
                        bnsB11[Form711Keyin_BNB116 + i].AddXOR(bnsB11[Form711Keyin_BNB116 + j]);
                    }
                }
            }

            // Slot 12 is a plain toggle; its state becomes the sixth flag of the on/off string.
            bnsB11[Form711Keyin_BNB1112].SetOnOff();

            txsB11[Form711Keyin_TXB1115].ShowScrollBar(true);

            // Both leaving the tag box and each change to it run the house lookup. The
            // payment-number, month and amount boxes rerun the preview on every change.
            txsB11[Form711Keyin_TXB119].txtBox.Leave += TxtBox_Leave;
            txsB11[Form711Keyin_TXB119].txtBox.TextChanged += TxtBoxHhn_TextChanged;
            txsB11[Form711Keyin_TXB1110].txtBox.TextChanged += TxtBox_TextChanged;
            txsB11[Form711Keyin_TXB1111].txtBox.TextChanged += TxtBox_TextChanged;
            txsB11[Form711Keyin_TXB1112].txtBox.TextChanged += TxtBox_TextChanged;
            txsB11[Form711Keyin_TXB1113].txtBox.TextChanged += TxtBox_TextChanged;
            txsB11[Form711Keyin_TXB1114].txtBox.TextChanged += TxtBox_TextChanged;
        }

        /// <summary>
        /// Checks the tag on every keystroke. An unknown tag only shows a message and leaves
        /// hhniNow as it was. A known tag sets hhniNow and goes through HhnAcc, which opens the
        /// house log and redraws the preview.
        /// </summary>
        private void TxtBoxHhn_TextChanged(object? sender, EventArgs e)
        {
            string hhnTmp = txsB11[Form711Keyin_TXB119].Text;
            bool hhnCheck = SqliteFunc.CheckHouseID(hhnTmp);
            if (!hhnCheck)
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("戶號不存在!!!!");
            }
            else
            {
                hhniNow = SqliteFunc.GetHouseIDFormTag(hhnTmp);
                HhnAcc();
            }
        }

        /// <summary>
        /// Blocks a nested PreviewHelp while one is running. Each exit clears it except the
        /// view-mode return, which leaves it set until the next UIReset. HhnAcc clears it before
        /// its own call so that call runs.
        /// </summary>
        private bool isPreviewHelping = false;
        /// <summary>
        /// Does the same lookup as the text change, run when focus leaves the tag box. A tag of
        /// three or more characters is remembered, so leaving again with it unchanged does nothing.
        /// Shorter tags are never remembered and are checked every time.
        /// </summary>
        private void TxtBox_Leave(object? sender, EventArgs e)
        {
            string hhnTmp = txsB11[Form711Keyin_TXB119].Text;
            if (lookingLastHhn == hhnTmp && hhnTmp.Length > 2) return;
            if (lookingLastHhn != hhnTmp && hhnTmp.Length > 2)
                lookingLastHhn = hhnTmp;

            bool hhnCheck = SqliteFunc.CheckHouseID(hhnTmp);
            if (!hhnCheck)
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("戶號不存在!!!!");
            }
            else
            {
                hhniNow = SqliteFunc.GetHouseIDFormTag(hhnTmp);
                HhnAcc();
            }
        }

        /// <summary>
        /// Any edit of the payment number, months or amount recomputes the preview.
        /// </summary>
        private void TxtBox_TextChanged(object? sender, EventArgs e)
        {
            PreviewHelp();
        }

        /// <summary>
        /// Dispatches a click by the slot number carried in t. Item and channel buttons only redraw
        /// the preview; PreviewHelp reads their on/off states from the buttons themselves.
        /// </summary>
        private void BnAccB11(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case Form711Keyin_BNB110:
                    CloseWindow();
                    break;
                case Form711Keyin_BNB111:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB112:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB113:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB114:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB115:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB116:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB117:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB118:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB119:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB1110:
                    PreviewHelp();
                    break;
                case Form711Keyin_BNB1111:
                    PreviewHelp();
                    break;
                // Slot 12 does nothing on click; the next preview reads its state.
                case Form711Keyin_BNB1112:
                    break;
                // Save and continue: after a positive add result the panel is reset for the next
                // entry and the income list is refreshed.
                case Form711Keyin_BNB1113:
                    int result1 = SendOKForAdd();
                    if (result1 > 0)
                    {
                        PanelAccAdd();
                        FormInComeMain.SUpdateHtml(false);
                    }
                    break;
                // The save action depends on the mode. In add mode the window closes only on a
                // positive result, but the income list is refreshed either way. Modes 2 and 3
                // close themselves from SendOK and SendOKYes when the save does not fail.
                case Form711Keyin_BNB1114:
                    if (editMode == 1)
                    {
                        int result = SendOKForAdd();
                        if (result > 0)
                            CloseWindow();

                        FormInComeMain.SUpdateHtml(false);
                    }
                    else if (editMode == 2)
                    {
                        SendOK();
                    }
                    else if (editMode == 3)
                    {
                        SendOKYes();
                    }
                    break;
                case Form711Keyin_BNB1115:
                    BackToHde();
                    break;
                case Form711Keyin_BNB1116:
                    // The house editor opens only once a house is known.
                    if (hhniNow > 0) FormHouseAdd.ShowWindow(hhniNow);
                    break;
                case Form711Keyin_BNB1117:
                    SendDel();
                    break;
                case Form711Keyin_BNB1118:
                    SendSkip();
                    break;
            }
        }

        /// <summary>
        /// SelectNextControl is called forward, on tab stops only, into nested controls and with
        /// wrap-around, so Enter works like Tab through the inputs.
        /// </summary>
        private void Form711Keyin_EnterKeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Returns the panel to a blank state before a mode fills it. It clears the preview and
        /// balance boxes, turns off item toggles 1, 2, 3 and 5 and the sixth toggle, and hides the
        /// channel and action buttons. It also empties forFixSaves so an earlier preview cannot be
        /// saved. The calling panel overwrites the input box texts. The skip button comes back here
        /// in mode 2, which is why each panel sets editMode before this call.
        /// </summary>
        public void UIReset()
        {
            lookingLastHhn = "";

            txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("");

            txsB11[Form711Keyin_TXB1116].SetValueAndReadOnly("");
            txsB11[Form711Keyin_TXB1117].SetValueAndReadOnly("");

            bnsB11[Form711Keyin_BNB111].SetOptNot();
            bnsB11[Form711Keyin_BNB112].SetOptNot();
            bnsB11[Form711Keyin_BNB113].SetOptNot();
            bnsB11[Form711Keyin_BNB115].SetOptNot();
  
            bnsB11[Form711Keyin_BNB1112].SetOptNot();

            bnsB11[Form711Keyin_BNB1112].Visible = false;

            bnsB11[Form711Keyin_BNB116 + 0].Visible = false;
            bnsB11[Form711Keyin_BNB116 + 1].Visible = false;
            bnsB11[Form711Keyin_BNB116 + 2].Visible = false;
            bnsB11[Form711Keyin_BNB116 + 3].Visible = false;
            bnsB11[Form711Keyin_BNB116 + 4].Visible = false;
            bnsB11[Form711Keyin_BNB116 + 5].Visible = false;

            bnsB11[Form711Keyin_BNB1113].Visible = false;
            bnsB11[Form711Keyin_BNB1114].Visible = false;
            bnsB11[Form711Keyin_BNB1115].Visible = false;
            bnsB11[Form711Keyin_BNB1118].Visible = false;

            if (editMode == 2) bnsB11[Form711Keyin_BNB1118].Visible = true;

            vnoNow = "";

            for (int i = 0; i < forFixSaves.Length; i++) forFixSaves[i] = "";

            isPreviewHelping = false;

            hhnForAdd = "";
        }

        /// <summary>
        /// Shows a stored record read-only. Among its columns the row holds the payment number at
        /// [0], house id at [1], on/off flags at [2], the two dates at [3] and [4], channel label
        /// at [5], total and amount at [6] and [7], month ranges at [8] to [10] and six fee amounts
        /// at [13] to [18]. The back-to-balance button appears only when [19] is "0".
        /// </summary>
        public void PanelAcc(int idx = -1)
        {
            editMode = 0;
            if (idx < 0)
                return;
            UIReset();

            BackgroundImage = imgBacks[0];
            string[] row = SqliteFunc.SM4ReviewGetOneLook(idx);
            superMainIdx = idx;
            hhniNow = SqlFunc.GetNumIntNoErr(row[1]);
            bool[] tmpOn = SqlFunc.GetSMArpMain(row[2]);
            // Sums the six fee amounts; for example 500, 300, 0, 0, 0 and 0 give 800.
            int allGold = SqlFunc.GetNumIntNoErr(row[13]);
            for (int i = 1; i < 6; i++)
            {
                allGold += SqlFunc.GetNumIntNoErr(row[13 + i]);
            }
            // Total minus amount, which is the fee: 1015 - 1000 = 15. SMMixInfo gets it in the
            // place where the previews pass the fee.
            int realPayForGold = SqlFunc.GetNumIntNoErr(row[6]) - SqlFunc.GetNumIntNoErr(row[7]);
            string show = GlobalState.SMMixInfo(SqlFunc.GetNumIntNoErr(row[7]), allGold, realPayForGold, row[11]);

            // Restores the item toggles from the stored flags; UIReset has already turned toggles
            // 1, 2, 3 and 5 off.
            if (tmpOn[0]) bnsB11[Form711Keyin_BNB111].SetOpted();
            if (tmpOn[1]) bnsB11[Form711Keyin_BNB112].SetOpted();
            if (tmpOn[2]) bnsB11[Form711Keyin_BNB113].SetOpted();
            if (tmpOn[3]) bnsB11[Form711Keyin_BNB114].SetOpted();
            if (tmpOn[4]) bnsB11[Form711Keyin_BNB115].SetOpted();
            if (tmpOn[5]) bnsB11[Form711Keyin_BNB1112].SetOptNot();

            bnsB11[Form711Keyin_BNB116].Visible = true;
            // Only the first channel button is shown, relabelled with the stored channel and
            // switched on.
            bnsB11[Form711Keyin_BNB116].SetLabel(row[5], Color.FromArgb(255, 61, 93, 101), Form711Keyin_BNB1118);
            bnsB11[Form711Keyin_BNB116].SetOpted();
            txsB11[Form711Keyin_TXB117].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(row[3]));
            txsB11[Form711Keyin_TXB118].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(row[4]));
            txsB11[Form711Keyin_TXB119].SetValueAndReadOnly(SqliteFunc.GetHouseTagFormID(hhniNow));
            txsB11[Form711Keyin_TXB1110].SetValueAndReadOnly(row[0]);
            txsB11[Form711Keyin_TXB1111].SetValueAndReadOnly(row[8]);
            txsB11[Form711Keyin_TXB1112].SetValueAndReadOnly(row[9]);
            txsB11[Form711Keyin_TXB1113].SetValueAndReadOnly(row[10]);
            txsB11[Form711Keyin_TXB1114].SetValueAndReadOnly(row[7]);
            txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly(show);

            // The house row gives the balance at [26] and the paid-through time at [27], shown in
            // the two side boxes.
            string[] houseRow = SqliteFunc.GetHouse(hhniNow);

            if (row[19] == "0")
                bnsB11[Form711Keyin_BNB1115].Visible = true;

            int hhnGold = SqlFunc.GetNumIntNoErr(houseRow[26]);
            txsB11[Form711Keyin_TXB1116].SetValueAndReadOnly("住戶絀額\r\n" + SqlFunc.GetNumMark(hhnGold));

            txsB11[Form711Keyin_TXB1117].SetValueAndReadOnly("管理費繳至\r\n" + SqlFunc.TimeToRocYM(houseRow[27]));
            
            // Shows the delete button, which sends this record to SendDel.
            bnsB11[Form711Keyin_BNB1117].Visible = true;
        }

        /// <summary>
        /// Loads a record for the merged correction. The payment number, dates and amount come from
        /// the record and are read-only, and the month ranges start blank for the user to fill. The
        /// house tag is editable unless the record holds a house id that CheckHhni accepts; in that
        /// case it is filled read-only. realGold and handFee are taken from the record here so
        /// PreviewHelpYes works with its amount and fee.
        /// </summary>
        public void PanelAccFixYes(int idx = -1)   //4合併修正
        {
            editMode = 3;
            UIReset();

            BackgroundImage = imgBacks[1];
            superMain = SqliteFunc.SM4ReviewGetOneYes(idx);
            superErrIdx = idx;
            vnoNow = superMain[2];
            realGold = SqlFunc.GetNumIntNoErr(superMain[7]);

            superMainIdx = SqlFunc.GetNumIntNoErr(superMain[0]);
            hhniNow = SqlFunc.GetNumIntNoErr(superMain[1]);
            // Fee of the stored record: the total at [6] minus the amount at [7], e.g. 1015 - 1000
            // = 15. This replaces the value read from SMHandFee until PanelAccAdd reads it again.
            handFee = SqlFunc.GetNumIntNoErr(superMain[6]) - SqlFunc.GetNumIntNoErr(superMain[7]);

            bnsB11[Form711Keyin_BNB111].SetOptNot();
            bnsB11[Form711Keyin_BNB112].SetOptNot();
            bnsB11[Form711Keyin_BNB113].SetOptNot();
            bnsB11[Form711Keyin_BNB114].SetOpted();
            bnsB11[Form711Keyin_BNB115].SetOptNot();
            
            bnsB11[Form711Keyin_BNB1112].SetOptNot();

            bnsB11[Form711Keyin_BNB116].Visible = true;
            bnsB11[Form711Keyin_BNB116].SetLabel(superMain[5], Color.FromArgb(255, 61, 93, 101), Form711Keyin_BNB1118);
            bnsB11[Form711Keyin_BNB116].SetOpted();
            txsB11[Form711Keyin_TXB117].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(superMain[3]));
            txsB11[Form711Keyin_TXB118].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(superMain[4]));

            // Fee settings follow the month of the stored pay date, or the current month when that
            // date fails CheckDateTime.
            string tDate = superMain[3];
            int mbi = SqlFunc.MBiNow();
            if (SqlFunc.CheckDateTime(tDate))  //沒這行無法做到日期選好然後再做數值計算
            {
                mbi = SqlFunc.TimeToMbi(tDate);
            }
            FeeBox.SetTmpCfg(mbi);

            // The tag box is first emptied and opened, then locked below only for a valid stored
            // house.
            txsB11[Form711Keyin_TXB119].SetValueAndNotReadOnly("");

            int hhni = SqlFunc.GetNumIntNoErr(superMain[1]);  //hhni之前已撈
            if (hhni > 0)
            {
                if (SqliteFunc.CheckHhni(hhni))
                {
                    hhniNow = hhni;
                    lockHhn = true;
                    hhnNow = SqliteFunc.GetHouseTagFormID(hhni);
                    txsB11[Form711Keyin_TXB119].SetValueAndReadOnly(hhnNow);
                }
            }

            txsB11[Form711Keyin_TXB1110].SetValueAndReadOnly(superMain[2]);
            txsB11[Form711Keyin_TXB1111].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1112].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1113].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1114].SetValueAndReadOnly(superMain[7]);
            txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("");

            bnsB11[Form711Keyin_BNB1113].Visible = false;
            // Save, house editor and skip are offered; the balance-return button stays hidden.
            bnsB11[Form711Keyin_BNB1114].Visible = true;
            bnsB11[Form711Keyin_BNB1115].Visible = false;
            bnsB11[Form711Keyin_BNB1116].Visible = true;
            bnsB11[Form711Keyin_BNB1118].Visible = true;
        }

        /// <summary>
        /// Loads a review record for correction. A stored house id of "-1" leaves the tag box open
        /// for typing. Otherwise the tag is filled read-only and HhnAcc runs at once, and its
        /// preview stops at the request to pick a month item because UIReset has turned items 1 to
        /// 3 off. The posting date starts blank and read-only, and the month ranges start blank and
        /// editable.
        /// </summary>
        public void PanelAccFix(int idx = -1)  //4修正
        {
            editMode = 2;
            UIReset();

            BackgroundImage = imgBacks[0];
            superErrIdx = idx;
            superMain = SqliteFunc.SM4ReviewGetOne(idx);
            txsB11[Form711Keyin_TXB1110].SetValueAndReadOnly(superMain[2]);
            txsB11[Form711Keyin_TXB117].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(superMain[3]));

            string tDate = superMain[3];
            int mbi = SqlFunc.MBiNow();
            if (SqlFunc.CheckDateTime(tDate))  //沒這行無法做到日期選好然後再做數值計算
            {
                mbi = SqlFunc.TimeToMbi(tDate);
            }

            // Sets the fee configuration for the record's month before HhnAcc can trigger a
            // preview below.
            FeeBox.SetTmpCfg(mbi);

            goldNow = SqlFunc.GetNumIntNoErr(superMain[4]);
            txsB11[Form711Keyin_TXB1114].SetValueAndReadOnly(superMain[8]);
            superMainIdx = SqlFunc.GetNumIntNoErr(superMain[0]);
            txsB11[Form711Keyin_TXB118].SetValueAndReadOnly("");

            if (superMain[1] == "-1")
            {
                lockHhn = false;
                txsB11[Form711Keyin_TXB119].SetValueAndNotReadOnly("");
            }
            else
            {
                lockHhn = true;
                hhniNow = SqlFunc.GetNumIntNoErr(superMain[1]);
                string tmp = SqliteFunc.GetHouseTagFormID(hhniNow);
                txsB11[Form711Keyin_TXB119].SetValueAndReadOnly(tmp);
                HhnAcc();
            }

            txsB11[Form711Keyin_TXB1111].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1112].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1113].SetValueAndNotReadOnly("");

            bnsB11[Form711Keyin_BNB1113].Visible = false;
            bnsB11[Form711Keyin_BNB1114].Visible = true;
            bnsB11[Form711Keyin_BNB1115].Visible = false;
            bnsB11[Form711Keyin_BNB1116].Visible = true;

            // Only the first channel button stays, relabelled with the stored channel at [6] and
            // switched on, so a correction keeps the channel of the record.
            for (int i = 1; i < 6; i++)
            {
                bnsB11[Form711Keyin_BNB116 + i].Visible = false;
            }

            bnsB11[Form711Keyin_BNB116].Visible = true;
            bnsB11[Form711Keyin_BNB116].SetLabel(superMain[6], Color.FromArgb(255, 61, 93, 101), Form711Keyin_BNB1118);
            bnsB11[Form711Keyin_BNB116].SetOpted();
        }

        /// <summary>
        /// Prepares a blank entry. The fee settings go back to the current month, and the fee per
        /// payment is read again because a merged correction may have replaced handFee. All six
        /// channel buttons are shown off with their labels. The amount box stays read-only because
        /// the payment-number lookup fills it.
        /// </summary>
        public void PanelAccAdd()  //新增
        {
            FeeBox.SetTmpCfgNow(false);

            handFee = SqliteFunc.SMHandFee()[0];

            editMode = 1;
            UIReset();

            BackgroundImage = imgBacks[1];
            bnsB11[Form711Keyin_BNB111].SetOptNot();
            bnsB11[Form711Keyin_BNB112].SetOptNot();
            bnsB11[Form711Keyin_BNB113].SetOptNot();
            // Item 4 starts on; the other item toggles and the sixth toggle start off.
            bnsB11[Form711Keyin_BNB114].SetOpted();
            bnsB11[Form711Keyin_BNB115].SetOptNot();

            bnsB11[Form711Keyin_BNB1112].SetOptNot();

            for (int i = 0; i < 6; i++)
            {
                bnsB11[Form711Keyin_BNB116 + i].SetLabel(arpBns[i], Color.FromArgb(255, 61, 93, 101), Form711Keyin_BNB1118);
                bnsB11[Form711Keyin_BNB116 + i].SetCanLock();
                bnsB11[Form711Keyin_BNB116 + i].SetOptNot();
                bnsB11[Form711Keyin_BNB116 + i].Visible = true;
            }

            txsB11[Form711Keyin_TXB117].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB118].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB119].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1110].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1111].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1112].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1113].SetValueAndNotReadOnly("");
            txsB11[Form711Keyin_TXB1114].SetValueAndReadOnly("");
            txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("");

            bnsB11[Form711Keyin_BNB1113].Visible = false;
            bnsB11[Form711Keyin_BNB1114].Visible = true;
            bnsB11[Form711Keyin_BNB1115].Visible = false;
            bnsB11[Form711Keyin_BNB1116].Visible = true;
        }

        /// <summary>
        /// Amount paid without the fee: from the payment-number lookup in add mode, from
        /// superMain[8] in mode 2 and from superMain[7] in mode 3.
        /// </summary>
        private int realGold = 0;

        /// <summary>
        /// Validates the inputs for the current mode, computes the fee split, fills forFixSaves for
        /// the save calls and writes a summary or the first failing message into the panel. The
        /// checks run in this order: house known (except in add mode), at least one of items 1 to
        /// 3, then in add mode the channel, payment number, lookup and both dates, then each
        /// selected month range, then the fee calculation.
        /// </summary>
        private void PreviewHelp()
        {
            if (isPreviewHelping) return;
            isPreviewHelping = true;

            // The read-only view has nothing to compute; this return leaves the guard set.
            if (editMode == 0) return;

            if (editMode == 3)
            {
                PreviewHelpYes();
                return;
            }

            // In add mode the house comes from the payment-number lookup further down, so a
            // missing house is allowed here.
            if (hhniNow <= 0 && editMode != 1)
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請先輸入戶號!!");
                isPreviewHelping = false;
                return;
            }

            string hhn = txsB11[Form711Keyin_TXB119].Text;

            // At least one of the three month items must be on; items 4 and 5 and the sixth toggle
            // on their own are not enough.
            if (bnsB11[Form711Keyin_BNB111].GetOnOffState() == 0 &&
                bnsB11[Form711Keyin_BNB112].GetOnOffState() == 0 &&
                bnsB11[Form711Keyin_BNB113].GetOnOffState() == 0
                )
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請先選擇管理費或租金!!");
                isPreviewHelping = false;
                return;
            }

            int tmpHandFee = 0;
            string tmpPayNo = "";
            // After this clearing, any later failure leaves slot 0 empty and the saves refuse with
            // their incomplete-data message. The earlier returns keep whatever a previous preview
            // stored.
            for (int i = 0; i < forFixSaves.Length; i++) forFixSaves[i] = "";

            if (editMode == 1)
            {
                // Picks the channel and its fee. A channel flagged in arpIsSuper adds handFee and
                // the others add 0, so with handFee 15 the second channel gives tmpHandFee 15 and
                // the first gives 0.
                payType = -1;
                for (int i = 0; i < arpBns.Length; i++)
                {
                    if (bnsB11[Form711Keyin_BNB116 + i].GetOnOffState() == 1)
                    {
                        payType = i;
                        if (arpIsSuper[i]) tmpHandFee = handFee;

                        forFixSaves[22] = arpBns[i];
                    }
                }

                if (payType == -1)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請先選擇繳費方式!!");
                    isPreviewHelping = false;
                    return;
                }

                tmpPayNo = txsB11[Form711Keyin_TXB1110].GetSaveValue().Trim();
                if (tmpPayNo.Length == 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(銷帳編號)");
                    isPreviewHelping = false;
                    return;
                }

                // The lookup runs only when the number has changed since the last one. It returns
                // a status at [0] (negative means unusable), the amount at [1], house tag at [2],
                // house id at [3] and record index at [4]. The tag and amount boxes are filled
                // from it read-only.
                if (vnoNow != tmpPayNo)
                {
                    vnoNow = tmpPayNo;
                    txsB11[Form711Keyin_TXB1110].SetValueAndNotReadOnly(vnoNow);

                    string[] rem = SqliteFunc.SmGetX5(tmpPayNo);
                    if (SqlFunc.GetNumIntNoErr(rem[0]) < 0)
                    {
                        txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("銷帳編號 不可使用!!");
                        vnoNow = "";
                        isPreviewHelping = false;
                        return;
                    }

                    hhniNow = SqlFunc.GetNumIntNoErr(rem[3]);

                    realGold = SqlFunc.GetNumIntNoErr(rem[1]);
                    superMainIdx = SqlFunc.GetNumIntNoErr(rem[4]);
                    hhn = rem[2];
                    hhnForAdd = hhn;
                    txsB11[Form711Keyin_TXB119].SetValueAndReadOnly(hhn);
                    txsB11[Form711Keyin_TXB1114].SetValueAndReadOnly("" + realGold);
                }

                // Both dates are checked only in add mode; the correction modes skip these checks.
                if (!txsB11[Form711Keyin_TXB117].CheckValue())
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(繳費日期)");
                    isPreviewHelping = false;
                    return;
                }

                if (!txsB11[Form711Keyin_TXB118].CheckValue())
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(入帳日期)");
                    isPreviewHelping = false;
                    return;
                }
            }
            else if (editMode == 2)
            {
                // Correction mode takes fee and amount from the record: [7] total minus [8]
                // amount, for example 1015 - 1000 = 15.
                tmpHandFee = SqlFunc.GetNumIntNoErr(superMain[7]) - SqlFunc.GetNumIntNoErr(superMain[8]);
                realGold = SqlFunc.GetNumIntNoErr(superMain[8]);
            }

            bool[] tmpOn = new bool[6];
            string[] roomFeeString = new string[3] { "", "", "" };
            if (bnsB11[Form711Keyin_BNB111].GetOnOffState() == 1) tmpOn[0] = true;
            if (bnsB11[Form711Keyin_BNB112].GetOnOffState() == 1) tmpOn[1] = true;
            if (bnsB11[Form711Keyin_BNB113].GetOnOffState() == 1) tmpOn[2] = true;
            if (bnsB11[Form711Keyin_BNB114].GetOnOffState() == 1) tmpOn[3] = true;
            if (bnsB11[Form711Keyin_BNB115].GetOnOffState() == 1) tmpOn[4] = true;
            if (bnsB11[Form711Keyin_BNB1112].GetOnOffState() == 1) tmpOn[5] = true;

            // Packs the six flags as comma-separated 0/1, first flag first; items 1 and 4 on give
            // "1,0,0,1,0,0".
            string newonoff = "0";  //順向對照字串, sz改以
            if (tmpOn[0])
                newonoff = "1";
            for (int i = 1; i < 6; i++)
            {
                if (tmpOn[i])
                {
                    newonoff += ",1";
                }
                else
                {
                    newonoff += ",0";
                }
            }

            // Each selected item needs a month range that RocYMsToMBis accepts, and a negative
            // first element marks it unreadable. Unselected items keep an empty string.
            if (bnsB11[Form711Keyin_BNB111].GetOnOffState() == 1)
            {
                roomFeeString[0] = txsB11[Form711Keyin_TXB1111].Text;
                int[] rm = SqlFunc.RocYMsToMBis(roomFeeString[0]);
                if (rm[0] < 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(管理費月份)");
                    isPreviewHelping = false;
                    return;
                }
            }

            if (bnsB11[Form711Keyin_BNB112].GetOnOffState() == 1)
            {
                roomFeeString[1] = txsB11[Form711Keyin_TXB1112].Text;
                int[] rm = SqlFunc.RocYMsToMBis(roomFeeString[1]);
                if (rm[0] < 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(租汽車月份)");
                    isPreviewHelping = false;
                    return;
                }
            }

            if (bnsB11[Form711Keyin_BNB113].GetOnOffState() == 1)
            {
                roomFeeString[2] = txsB11[Form711Keyin_TXB1113].Text;
                int[] rm = SqlFunc.RocYMsToMBis(roomFeeString[2]);
                if (rm[0] < 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(租機車月份)");
                    isPreviewHelping = false;
                    return;
                }
            }

            // Fee settings follow the month of the pay date when it converts to a valid time,
            // otherwise the current month.
            string tmpHhnTerm = SqlFunc.RocToTime(txsB11[Form711Keyin_TXB117].Text);
            int tmpMbi = SqlFunc.MBiNow();
            if (SqlFunc.CheckDateTime(tmpHhnTerm))
            {
                tmpMbi = SqlFunc.TimeToMbi(tmpHhnTerm);  //用於設定費金
            }

            // Returns a status at [0], with a message at [1] on failure. On success [2] to [7] are
            // the six fee amounts and [17] is the figure used when the payment falls short of
            // their sum; other columns are copied into save slots as they are. Being out
            // arguments, the lists are replaced whenever the call returns, even with an error
            // status.
            string[] rows = GlobalState.GetHouseFeeSuperTotal(tmpMbi, txsB11[Form711Keyin_TXB117].Text, hhn, tmpOn, roomFeeString, true, out housem, out houseArr, out carm, out carArr, out bikem, out bikeArr, out washSeatFees, out sumSeatTypeFees);
            if (SqlFunc.GetNumIntNoErr(rows[0]) < 0)
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly(rows[1]);
                isPreviewHelping = false;
            }
            else
            {
                int allGolds = SqlFunc.GetNumIntNoErr(rows[2]) + SqlFunc.GetNumIntNoErr(rows[3]) + SqlFunc.GetNumIntNoErr(rows[4]);
                allGolds += SqlFunc.GetNumIntNoErr(rows[5]) + SqlFunc.GetNumIntNoErr(rows[6]) + SqlFunc.GetNumIntNoErr(rows[7]);
                int remGold = SqlFunc.GetNumIntNoErr(rows[17]);
                int tmpHhniNow = SqlFunc.GetNumIntNoErr(rows[10]);
                forFixSaves[35] = rows[18];
                int gold = 0;
                // Add mode fills the save slots from the calculation, the typed inputs and the
                // lookup: 23 holds amount plus fee, 24 the amount, 25 the payment number, 26 the
                // posting date, 33 the record index from the lookup and 34 the remGold figure.
                if (editMode == 1)
                {
                    // The tag in use must still be the one the payment number belongs to, which
                    // catches a tag typed over the looked-up one.
                    if (hhnForAdd != hhn)
                    {
                        txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("戶號與銷帳編號的不符!!");
                        isPreviewHelping = false;
                        return;
                    }
                    // Every branch yields payment plus fee minus either allGolds or remGold, the
                    // change of the balance (as PreviewHelpYes): realGold 3000, fee 15 and
                    // allGolds 2800 give 215.
                    if (realGold + tmpHandFee >= allGolds)
                    {
                        gold = realGold + tmpHandFee - allGolds;
                    }
                    else if (realGold + tmpHandFee >= remGold)
                    {
                        gold = realGold + tmpHandFee - remGold;
                    }
                    else //有餘額
                    {
                        gold = realGold + tmpHandFee - remGold;
                    }

                    forFixSaves[33] = "" + superMainIdx;
                    forFixSaves[34] = "" + remGold;
                    forFixSaves[0] = "" + hhniNow;
                    forFixSaves[2] = hhn;
                    forFixSaves[6] = rows[2];
                    forFixSaves[7] = rows[3];
                    forFixSaves[8] = rows[4];
                    forFixSaves[9] = rows[5];
                    forFixSaves[10] = rows[6];
                    forFixSaves[11] = rows[7];
                    forFixSaves[12] = "" + gold;//超出或不足
                    forFixSaves[13] = rows[8];
                    forFixSaves[15] = rows[9];
                    forFixSaves[16] = roomFeeString[0];
                    forFixSaves[17] = roomFeeString[1];
                    forFixSaves[18] = roomFeeString[2];
                    forFixSaves[19] = SqlFunc.RocToTime(txsB11[Form711Keyin_TXB117].Text);
                    forFixSaves[20] = newonoff;
                    forFixSaves[21] = "" + tmpHandFee;
                    forFixSaves[27] = rows[11];
                    forFixSaves[28] = rows[12];
                    forFixSaves[29] = rows[13];
                    forFixSaves[30] = rows[14];
                    forFixSaves[31] = rows[15];
                    forFixSaves[32] = rows[16];
                    forFixSaves[23] = "" + (realGold + tmpHandFee);
                    forFixSaves[24] = "" + realGold; ;
                    forFixSaves[25] = tmpPayNo;

                    forFixSaves[26] = SqlFunc.RocToTime(txsB11[Form711Keyin_TXB118].Text);
                }
                else if (editMode == 2)
                {
                    // Same branches as add mode, then the amount is taken off again. For example
                    // realGold 1000, fee 15 and allGolds 900 give 115, then 115 - 1000 = -885 in
                    // slot 12.
                    if (realGold + tmpHandFee >= allGolds)
                    {
                        gold = realGold + tmpHandFee - allGolds;
                    }
                    else if (realGold + tmpHandFee >= remGold)
                    {
                        gold = realGold + tmpHandFee - remGold;
                    }
                    else //有餘額
                    {
                        gold = realGold + tmpHandFee - remGold;
                    }
                    gold -= realGold;

                    for (int i = 0; i < forFixSaves.Length; i++) forFixSaves[i] = "";

                    // Fills the calculated slots as add mode does, but takes channel, total,
                    // amount and payment number (slots 22 to 25) from the stored record, and
                    // leaves slots 2, 26, 33 and 34 empty.
                    forFixSaves[0] = "" + hhniNow;
                    forFixSaves[6] = rows[2];
                    forFixSaves[7] = rows[3];
                    forFixSaves[8] = rows[4];
                    forFixSaves[9] = rows[5];
                    forFixSaves[10] = rows[6];
                    forFixSaves[11] = rows[7];
                    forFixSaves[12] = "" + gold;
                    forFixSaves[13] = rows[8];
                    forFixSaves[15] = rows[9];
                    forFixSaves[16] = roomFeeString[0];
                    forFixSaves[17] = roomFeeString[1];
                    forFixSaves[18] = roomFeeString[2];
                    forFixSaves[19] = SqlFunc.RocToTime(txsB11[Form711Keyin_TXB117].Text);
                    forFixSaves[20] = newonoff;
                    forFixSaves[21] = "" + tmpHandFee;
                    forFixSaves[27] = rows[11];
                    forFixSaves[28] = rows[12];
                    forFixSaves[29] = rows[13];
                    forFixSaves[30] = rows[14];
                    forFixSaves[31] = rows[15];
                    forFixSaves[32] = rows[16];

                    forFixSaves[22] = superMain[6];
                    forFixSaves[23] = "" + superMain[7];
                    forFixSaves[24] = "" + superMain[8];
                    forFixSaves[25] = superMain[2];
                }

                // Summary built from the amount, the sum of the six fees, the fee and calculation
                // column 9.
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly(GlobalState.SMMixInfo(realGold, allGolds, tmpHandFee, rows[9]));
                isPreviewHelping = false;
            }
        }

        /// <summary>
        /// Preview for the merged correction. It follows PreviewHelp's item and month checks, then
        /// requires the typed tag to pass CheckHhn instead of using the payment-number lookup. It
        /// uses the handFee and realGold that PanelAccFixYes took from the record. The fee
        /// calculation gets the current month for its settings, while the pay date text goes in as
        /// a separate argument.
        /// </summary>
        private void PreviewHelpYes() //4合併操作
        {
            if (bnsB11[Form711Keyin_BNB111].GetOnOffState() == 0 &&
                bnsB11[Form711Keyin_BNB112].GetOnOffState() == 0 &&
                bnsB11[Form711Keyin_BNB113].GetOnOffState() == 0
                )
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請先選擇管理費或租金!!");
                isPreviewHelping = false;
                return;
            }

            // Cleared only after the item check, as in PreviewHelp, so a missing item keeps the
            // earlier slots.
            for (int i = 0; i < forFixSaves.Length; i++) forFixSaves[i] = "";

            bool[] tmpOn = new bool[6];
            string[] roomFeeString = new string[3] { "", "", "" };
            if (bnsB11[Form711Keyin_BNB111].GetOnOffState() == 1) tmpOn[0] = true;
            if (bnsB11[Form711Keyin_BNB112].GetOnOffState() == 1) tmpOn[1] = true;
            if (bnsB11[Form711Keyin_BNB113].GetOnOffState() == 1) tmpOn[2] = true;
            if (bnsB11[Form711Keyin_BNB114].GetOnOffState() == 1) tmpOn[3] = true;
            if (bnsB11[Form711Keyin_BNB115].GetOnOffState() == 1) tmpOn[4] = true;
            if (bnsB11[Form711Keyin_BNB1112].GetOnOffState() == 1) tmpOn[5] = true;

            string newonoff = "0";  //順向對照字串, sz改以
            if (tmpOn[0])
                newonoff = "1";
            for (int i = 1; i < 6; i++)
            {
                if (tmpOn[i])
                {
                    newonoff += ",1";
                }
                else
                {
                    newonoff += ",0";
                }
            }

            if (bnsB11[Form711Keyin_BNB111].GetOnOffState() == 1)
            {
                roomFeeString[0] = txsB11[Form711Keyin_TXB1111].Text;
                int[] rm = SqlFunc.RocYMsToMBis(roomFeeString[0]);
                if (rm[0] < 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(管理費月份)");
                    isPreviewHelping = false;
                    return;
                }
            }

            if (bnsB11[Form711Keyin_BNB112].GetOnOffState() == 1)
            {
                roomFeeString[1] = txsB11[Form711Keyin_TXB1112].Text;
                int[] rm = SqlFunc.RocYMsToMBis(roomFeeString[1]);
                if (rm[0] < 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(租汽車月份)");
                    isPreviewHelping = false;
                    return;
                }
            }

            if (bnsB11[Form711Keyin_BNB113].GetOnOffState() == 1)
            {
                roomFeeString[2] = txsB11[Form711Keyin_TXB1113].Text;
                int[] rm = SqlFunc.RocYMsToMBis(roomFeeString[2]);
                if (rm[0] < 0)
                {
                    txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫(租機車月份)");
                    isPreviewHelping = false;
                    return;
                }
            }

            string tmpHhnTerm = txsB11[Form711Keyin_TXB117].Text;
            // hhnNow is taken from the box here and cleared when the tag is rejected; this method
            // does not change hhniNow.
            hhnNow = txsB11[Form711Keyin_TXB119].Text;
            bool hhnTrue = SqliteFunc.CheckHhn(hhnNow);
            if (!hhnTrue)
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly("請正確填寫戶號");
                isPreviewHelping = false;
                hhnNow = "";
                return;
            }

            string[] rows = GlobalState.GetHouseFeeSuperTotal(SqlFunc.MBiNow(), tmpHhnTerm, hhnNow, tmpOn, roomFeeString, true, out housem, out houseArr, out carm, out carArr, out bikem, out bikeArr,out washSeatFees, out sumSeatTypeFees);
            if (SqlFunc.GetNumIntNoErr(rows[0]) < 0)
            {
                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly(rows[1]);
                isPreviewHelping = false;
                return;
            }
            else
            {
                int allGolds = SqlFunc.GetNumIntNoErr(rows[2]) + SqlFunc.GetNumIntNoErr(rows[3]) + SqlFunc.GetNumIntNoErr(rows[4]);
                allGolds += SqlFunc.GetNumIntNoErr(rows[5]) + SqlFunc.GetNumIntNoErr(rows[6]) + SqlFunc.GetNumIntNoErr(rows[7]);
                int remGold = SqlFunc.GetNumIntNoErr(rows[17]);
                int tmpHhniNow = SqlFunc.GetNumIntNoErr(rows[10]);

                forFixSaves[35] = rows[18];

                int gold = 0;
                // A case that falls to the second branch: realGold 2000, fee 15, allGolds 2500 and
                // remGold 1800 fail the first test (2015 < 2500) and give 2015 - 1800 = 215.
                if (realGold + handFee >= allGolds)
                {
                    gold = realGold + handFee - allGolds;
                }
                else if (realGold + handFee >= remGold)
                {
                    gold = realGold + handFee - remGold;
                }
                else //有餘額
                {
                    gold = realGold + handFee - remGold;
                }

                // The slot layout matches add mode, except that channel, total, amount and payment
                // number (slots 22 to 25) come from superMain columns 5, 6, 7 and 2.
                forFixSaves[33] = "" + superMainIdx;
                forFixSaves[34] = "" + remGold;
                forFixSaves[0] = "" + hhniNow;
                forFixSaves[2] = hhnNow;
                forFixSaves[6] = rows[2];
                forFixSaves[7] = rows[3];
                forFixSaves[8] = rows[4];
                forFixSaves[9] = rows[5];
                forFixSaves[10] = rows[6];
                forFixSaves[11] = rows[7];
                forFixSaves[12] = "" + gold; ;//超出或不足
                forFixSaves[13] = rows[8];
                forFixSaves[15] = rows[9];
                forFixSaves[16] = roomFeeString[0];
                forFixSaves[17] = roomFeeString[1];
                forFixSaves[18] = roomFeeString[2];
                forFixSaves[19] = SqlFunc.RocToTime(txsB11[Form711Keyin_TXB117].Text);
                forFixSaves[20] = newonoff;
                forFixSaves[21] = "" + handFee;
                forFixSaves[27] = rows[11];
                forFixSaves[28] = rows[12];
                forFixSaves[29] = rows[13];
                forFixSaves[30] = rows[14];
                forFixSaves[31] = rows[15];
                forFixSaves[32] = rows[16];
                forFixSaves[22] = superMain[5];
                forFixSaves[23] = "" + superMain[6];
                forFixSaves[24] = "" + superMain[7];
                forFixSaves[25] = superMain[2];

                forFixSaves[26] = SqlFunc.RocToTime(txsB11[Form711Keyin_TXB118].Text);

                txsB11[Form711Keyin_TXB1115].SetValueAndReadOnly(GlobalState.SMMixInfo(realGold, allGolds, handFee, rows[9]));
                isPreviewHelping = false;
            }
        }

        //用戶號查地上物
        private void HhnAcc()
        {
            // Refreshes everything tied to hhniNow: the balance and paid-through boxes from the
            // house row, the house log window and the preview. It clears vnoNow so an add-mode
            // preview looks the payment number up again, and clears the guard so its PreviewHelp
            // call runs. Focus returns to this form after the log window opens. Nothing happens in
            // view mode.
            if (editMode == 0) return;

            string[] houseRow = SqliteFunc.GetHouse(hhniNow);
            hhnGold = SqlFunc.GetNumIntNoErr(houseRow[26]);
            txsB11[Form711Keyin_TXB1116].SetValueAndReadOnly("住戶絀額\r\n" + SqlFunc.GetNumMark(hhnGold));

            txsB11[Form711Keyin_TXB1117].SetValueAndReadOnly("管理費繳至\r\n" + SqlFunc.TimeToRocYM(houseRow[27]));

            FormHouseLog.ShowWindow(hhniNow);
            Focus();

            vnoNow = "";
            isPreviewHelping = false;
            PreviewHelp();
        }

        /// <summary>
        /// After confirmation, runs SMBackHde on superMainIdx's record, but only when InComeIsLast
        /// says it is the house's last record. A positive result refreshes the income and balance
        /// views and hides the form. Results -1, -2 and -4 show their own messages (missing record,
        /// already settled, empty bill), and any other value shows a general failure.
        /// </summary>
        public void BackToHde()
        {
            DialogResult dr = FormAlert.Show("確定要退絀額嗎?", false);
            if (dr == DialogResult.No) return;

            bool isLast = SqliteFunc.InComeIsLast(superMainIdx);
            if(!isLast)
            {
                FormAlert.ShowMsg("非此住戶最後一筆帳，不可退絀額!!", true);
                return;
            }

            int result = SqliteFunc.SMBackHde(superMainIdx);
            if (result > 0)
            {
                FormInComeMain.SUpdateHtml(false);
                FormHBalance.SUpdateHtml();

                Hide();
            }
            else if (result == -1)
            {
                FormAlert.Show("資料不存在!!", true);
            }
            else if (result == -2)
            {
                FormAlert.Show("已結算不可以退絀額!!", true);
            }
            else if (result == -4)
            {
                FormAlert.Show("空帳單不可以退絀額!!", true);
            }
            else
            {
                FormAlert.Show("退絀額失敗!!", true);
            }
        }

        /// <summary>
        /// Saves the merged correction from the prepared slots and lists. It needs a house id above
        /// zero and a filled slot 0, which a successful PreviewHelpYes provides. A negative result
        /// shows an error; otherwise the window closes, the income list is refreshed, the review
        /// list is told through FixOK and the house log is closed.
        /// </summary>
        public void SendOKYes()
        {
            if (hhniNow <= 0)
            {
                FormAlert.Show("戶號不正確!!", true);
                return;
            }

            if (forFixSaves[0] == "" || forFixSaves[0] == null)
            {
                FormAlert.Show("資料不齊全!!", true);
                return;
            }

            int result = SqliteFunc.SmSaveHandYes(superErrIdx, hhniNow, forFixSaves,
                housem, houseArr, carm, carArr, bikem, bikeArr,
                washSeatFees, sumSeatTypeFees
            );

            if (result < 0)
            {
                FormAlert.Show("請點選繳費項目或填入正確月份!![ERR]", true);
            }
            else
            {
                CloseWindow();

                FormInComeMain.SUpdateHtml(false);
                Form711Review.FixOK();
                FormHouseLog.CloseWindow();
            }
        }

        /// <summary>
        /// Writes a correction through SM4ReviewFix with the review index, the record index and the
        /// prepared slots; the calculated lists are not passed. A non-negative result closes the
        /// window and tells Form711Review through FixOK.
        /// </summary>
        public void SendOK()
        {
            if (hhniNow <= 0)
            {
                FormAlert.Show("戶號不正確!!", true);
                return;
            }

            if (forFixSaves[0] == "" || forFixSaves[0] == null)
            {
                FormAlert.Show("資料不齊全!!", true);
                return;
            }

            int result = SqliteFunc.SM4ReviewFix(superErrIdx, superMainIdx, forFixSaves);

            if (result < 0)
            {
                FormAlert.Show("請點選繳費項目或填入正確月份!!", true);
            }
            else
            {
                CloseWindow();

                Form711Review.FixOK();
            }
        }

        /// <summary>
        /// Runs a fresh preview first so the save matches the current inputs, then returns -999
        /// when slot 0 is empty. On success UpdateHousePayToNew runs for the house before the
        /// confirmation message. The SmSaveHand result is returned in both cases so the caller can
        /// decide whether to close or reset.
        /// </summary>
        public int SendOKForAdd()
        {
            PreviewHelp();
            if (forFixSaves[0] == "" || forFixSaves[0] == null)
            {
                FormAlert.Show("資料不齊全!!", true);
                return -999;
            }

            int result = SqliteFunc.SmSaveHand(hhniNow, forFixSaves,
                housem, houseArr, carm, carArr, bikem, bikeArr,
                washSeatFees, sumSeatTypeFees
            );

            if (result < 0)
            {
                FormAlert.Show("請點選繳費項目或填入正確月份!![ERR]", true);
                return result;
            }
            else
            {
                SqliteFunc.UpdateHousePayToNew(hhniNow);
                FormAlert.Show("新增超商完成。", true);
                return result;
            }
        }

        /// <summary>
        /// After confirmation, passes superErrIdx to SmSaveSkip, then closes and tells the review
        /// list through FixOK.
        /// </summary>
        private void SendSkip()
        {
            DialogResult dr = FormAlert.Show("確定要取消此筆記錄嗎?", false);
            if (dr == DialogResult.No) return;

            SqliteFunc.SmSaveSkip(superErrIdx);
            FormAlert.ShowMsg("取消完成。", true);
            CloseWindow();
            Form711Review.FixOK();
        }

        /// <summary>
        /// Deletes superMainIdx's record after confirmation, and only when it is the house's last
        /// record. SMBeDel returns a positive value on success, -1 when the record is missing and
        /// -2 when it is settled; any other value falls to the general failure message.
        /// </summary>
        private void SendDel()
        {
            DialogResult dr = FormAlert.Show("確定要刪除嗎?", false);
            if (dr == DialogResult.No) return;

            bool isLast = SqliteFunc.InComeIsLast(superMainIdx);
            if (!isLast)
            {
                FormAlert.ShowMsg("非此住戶最後一筆帳，不可刪除!!", true);
                return;
            }

            int result = SqliteFunc.SMBeDel(superMainIdx);
            if (result > 0)
            {
                FormAlert.ShowMsg("刪除完成。", true);
                FormInComeMain.SUpdateHtml(false);
                FormHBalance.SUpdateHtml();

                Hide();
            }
            else if (result == -1)
            {
                FormAlert.Show("資料不存在!!", true);
            }
            else if (result == -2)
            {
                FormAlert.Show("已結算不可以刪除!!", true);
            }
            else
            {
                FormAlert.Show("退絀額失敗!!", true);
            }
        }

        /// <summary>
        /// Closes the house log and hides the form; the instance stays in Core for the next Show
        /// call.
        /// </summary>
        private void CloseWindow()
        {
            FormHouseLog.CloseWindow();
            Hide();
        }

        /// <summary>
        /// Flips the global full-log flag and redraws the preview with it.
        /// </summary>
        private void bnShowMode_Click(object sender, EventArgs e)
        {
            GlobalState.PayFullLog = !GlobalState.PayFullLog;
            PreviewHelp();
        }

        /// <summary>
        /// Disposes the designer container; the image buttons and text boxes sit in Controls and
        /// are disposed with the form by the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: the hidden toggle button, DPI scaling, the first background, a
        /// 1280 by 378 borderless client area kept out of the taskbar, and double buffering. Each
        /// panel later replaces the background with one of the loaded images.
        /// </summary>
        private void InitializeComponent()
        {
            bnShowMode = new Button();
            SuspendLayout();

            bnShowMode.BackColor = Color.Peru;
            bnShowMode.Font = new Font("微軟正黑體", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            bnShowMode.Location = new Point(896, 170);
            bnShowMode.Name = "bnShowMode";
            bnShowMode.Size = new Size(150, 44);
            bnShowMode.TabIndex = 0;
            bnShowMode.Text = "顯示切換";
            bnShowMode.UseVisualStyleBackColor = false;
            bnShowMode.Visible = false;
            bnShowMode.Click += bnShowMode_Click;

            AutoScaleMode = AutoScaleMode.Dpi;
            BackgroundImage = TalmeRio.Properties.Resources.bill_back11;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(1280, 378);
            Controls.Add(bnShowMode);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "Form711Keyin";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Form711Keyin";
            ResumeLayout(false);
        }
    }
}
