/*
 * Builds a fixed-layout window of 47 image buttons and two text boxes at absolute pixel positions,
 * and shows it on request. The constructor runs designer setup, publishes the instance through the
 * static Core field, applies the configured scaling and then calls InitV1. InitV1 creates the
 * buttons and registers each with ResBox before the image archive is run. It then links the 36
 * grid buttons to each other as on/off toggles and adds everything to Controls. ShowWindow passes
 * a lock check and a busy flag, fills the view through SetInfo, hides two side buttons and places
 * the form at posMain.
 */
using System.Collections.Generic;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// Assigned in the constructor, so it always refers to the most recently constructed
        /// instance of this form.
        /// </summary>
        public static FormViewInCome Core;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Adds WS_EX_COMPOSITED to the window's extended style, so Windows paints the form and all
        /// its child controls bottom-to-top into one off-screen buffer. This keeps the many
        /// overlapping image buttons from flickering while they repaint.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // base.CreateParams is taken first so that every style set by the framework is
                // kept and only the composited bit is added on top.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // 开启双缓冲
                return cp;
            }
        }

        #region 参数
        /// <summary>
        /// Screen position the form is moved to each time ShowWindow displays it: 126 pixels from
        /// the left, flush with the top.
        /// </summary>
        private Point posMain = new Point(126, 0);
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>() { };

        private int idxNow;
        private string[] datMains;
        #endregion



        #region 控件
        #region 按键
        /// <summary>
        /// Holds all 47 image buttons, indexed 0 to 46. Each button's click reports its own index
        /// back to BnAccV1.
        /// </summary>
        private ImgBn[] bnsV1;
        /// <summary>
        /// Two text-box wrappers: slot 0 is the wide box at the top, slot 1 is the small box in the
        /// bottom control row.
        /// </summary>
        private TextBoxPro[] txsV1;

        /// <summary>
        /// Busy flag for ShowWindow. While it is true, a further call returns at once instead of
        /// rebuilding the view.
        /// </summary>
        private bool making = false;

        /// <summary>
        /// Named indices into bnsV1; every constant equals the slot number, so the last one,
        /// FormViewInCome_BNV146 = 46, is the 47th slot. Some are also reused as plain pixel
        /// values: BNV140 (40) as the grid button height, BNV138 (38) as a bottom-row height and
        /// BNV120 (20) as a text-box argument.
        /// </summary>
        private const int FormViewInCome_BNV10 = 0;
        private const int FormViewInCome_BNV11 = 1;
        private const int FormViewInCome_BNV12 = 2;
        private const int FormViewInCome_BNV13 = 3;
        private const int FormViewInCome_BNV14 = 4;
        private const int FormViewInCome_BNV15 = 5;
        private const int FormViewInCome_BNV16 = 6;
        private const int FormViewInCome_BNV17 = 7;
        private const int FormViewInCome_BNV18 = 8;
        private const int FormViewInCome_BNV19 = 9;
        private const int FormViewInCome_BNV110 = 10;
        private const int FormViewInCome_BNV111 = 11;
        private const int FormViewInCome_BNV112 = 12;
        private const int FormViewInCome_BNV113 = 13;
        private const int FormViewInCome_BNV114 = 14;
        private const int FormViewInCome_BNV115 = 15;
        private const int FormViewInCome_BNV116 = 16;
        private const int FormViewInCome_BNV117 = 17;
        private const int FormViewInCome_BNV118 = 18;
        private const int FormViewInCome_BNV119 = 19;
        private const int FormViewInCome_BNV120 = 20;
        private const int FormViewInCome_BNV121 = 21;
        private const int FormViewInCome_BNV122 = 22;
        private const int FormViewInCome_BNV123 = 23;
        private const int FormViewInCome_BNV124 = 24;
        private const int FormViewInCome_BNV125 = 25;
        private const int FormViewInCome_BNV126 = 26;
        private const int FormViewInCome_BNV127 = 27;
        private const int FormViewInCome_BNV128 = 28;
        private const int FormViewInCome_BNV129 = 29;
        private const int FormViewInCome_BNV130 = 30;
        private const int FormViewInCome_BNV131 = 31;
        private const int FormViewInCome_BNV132 = 32;
        private const int FormViewInCome_BNV133 = 33;
        private const int FormViewInCome_BNV134 = 34;
        private const int FormViewInCome_BNV135 = 35;
        private const int FormViewInCome_BNV136 = 36;
        private const int FormViewInCome_BNV137 = 37;
        private const int FormViewInCome_BNV138 = 38;
        private const int FormViewInCome_BNV139 = 39;
        private const int FormViewInCome_BNV140 = 40;
        private const int FormViewInCome_BNV141 = 41;
        private const int FormViewInCome_BNV142 = 42;
        private const int FormViewInCome_BNV143 = 43;
        private const int FormViewInCome_BNV144 = 44;
        private const int FormViewInCome_BNV145 = 45;
        private const int FormViewInCome_BNV146 = 46;
        /// <summary>
        /// Named indices into txsV1, equal to slots 0 and 1.
        /// </summary>
        private const int FormViewInCome_TXV10 = 0;
        private const int FormViewInCome_TXV11 = 1;
        /// <summary>
        /// Builds every control of the form in a fixed order: create the buttons, attach click
        /// events and register them with ResBox, run and initialise ResBox, set up the toggle grid,
        /// add to Controls, then create the text boxes. Each button must be registered before
        /// ImgBnRun and ImgBnInit run, because those two calls come after all 47 registrations in
        /// this sequence.
        /// </summary>
        private void InitV1()
        {
            bnsV1 = new ImgBn[47];

            // Empties ResBox first, so the registrations below start from nothing rather than
            // adding to entries left by an earlier build.
            ResBox.Clear();

            // Right-hand column of 90x90 buttons at x = 1561. The top three step down by 105
            // pixels (y = 16, 121, 226), leaving a 15-pixel gap; slots 3 and 4 sit lower, at y =
            // 829 and 934.
            bnsV1[0] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));
            bnsV1[1] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 16 + 105));
            bnsV1[2] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 16 + 105 * 2));
            bnsV1[3] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));
            bnsV1[4] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 829 + 105));

            // Slot 5 is a single 240x40 header button at (1046, 120), directly above the grid. It
            // takes no part in the toggle grouping below.
            bnsV1[5] = new ImgBn("report_b1", new Size(240, FormViewInCome_BNV140), new Point(1046, 120));
            // Slots 6 to 41 form a 2x18 grid of 240x40 buttons. Row k sits at y = 170 + 44k,
            // leaving 4 pixels between rows; the last row is at 170 + 44*17 = 918. Slots 6 to 23
            // form the left column at x = 1046.
            bnsV1[6] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50));
            bnsV1[7] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44));
            bnsV1[8] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 2));
            bnsV1[9] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 3));
            bnsV1[FormViewInCome_BNV110] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 4));
            bnsV1[FormViewInCome_BNV111] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 5));
            bnsV1[FormViewInCome_BNV112] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 6));
            bnsV1[FormViewInCome_BNV113] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 7));
            bnsV1[FormViewInCome_BNV114] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 8));
            bnsV1[FormViewInCome_BNV115] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 9));
            bnsV1[16] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 10));
            bnsV1[FormViewInCome_BNV117] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 11));
            bnsV1[FormViewInCome_BNV118] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 12));
            bnsV1[FormViewInCome_BNV119] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 13));
            bnsV1[FormViewInCome_BNV120] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 14));
            bnsV1[FormViewInCome_BNV121] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 15));
            bnsV1[FormViewInCome_BNV122] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 16));
            bnsV1[FormViewInCome_BNV123] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1046, 120 + 50 + 44 * 17));
            // Slots 24 to 41 form the right column at x = 1296, 250 pixels to the right, which
            // leaves a 10-pixel gap beside the 240-wide left column. Rows line up with the left
            // column.
            bnsV1[FormViewInCome_BNV124] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50));
            bnsV1[FormViewInCome_BNV125] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44));
            bnsV1[FormViewInCome_BNV126] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 2));
            bnsV1[FormViewInCome_BNV127] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 3));
            bnsV1[FormViewInCome_BNV128] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 4));
            bnsV1[FormViewInCome_BNV129] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 5));
            bnsV1[FormViewInCome_BNV130] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 6));
            bnsV1[FormViewInCome_BNV131] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 7));
            bnsV1[FormViewInCome_BNV132] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 8));
            bnsV1[FormViewInCome_BNV133] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 9));
            bnsV1[FormViewInCome_BNV134] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 10));
            bnsV1[FormViewInCome_BNV135] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 11));
            bnsV1[FormViewInCome_BNV136] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 12));
            bnsV1[FormViewInCome_BNV137] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 13));
            bnsV1[FormViewInCome_BNV138] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 14));
            bnsV1[FormViewInCome_BNV139] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 15));
            bnsV1[FormViewInCome_BNV140] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 16));
            bnsV1[FormViewInCome_BNV141] = new ImgBn("report_b2", new Size(240, FormViewInCome_BNV140), new Point(1296, 120 + 50 + 44 * 17));

            // Bottom control row at y = 976. Three 50x50 buttons at x = 1046, 1098 and 1150 are
            // spaced 52 pixels apart.
            bnsV1[FormViewInCome_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
            bnsV1[FormViewInCome_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
            bnsV1[FormViewInCome_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
            // Slots 45 and 46 are 70x38 and sit at y = 982. The first spans x 1208 to 1278, and
            // the small text box from x = 1279 to 1339 fits exactly before the second at 1340.
            bnsV1[FormViewInCome_BNV145] = new ImgBn("report_c4", new Size(70, FormViewInCome_BNV138), new Point(1208, 982));
            bnsV1[FormViewInCome_BNV146] = new ImgBn("report_c5", new Size(70, FormViewInCome_BNV138), new Point(1340, 982));

            // Every button gets the same handler, BnAccV1, with its own array index passed as a
            // string, e.g. "5" for the header. The handler tells buttons apart only by that
            // string, so each index here must match the slot it is attached to.
            bnsV1[0].SetEvent(BnAccV1, ((int)0).ToString());
            // The button is passed by ref into ResBox. ResBox.ImgBnAdd is called once per slot, 47
            // times in all, before the archive is run.
            ResBox.ImgBnAdd(ref bnsV1[0]);
            bnsV1[1].SetEvent(BnAccV1, ((int)1).ToString());
            ResBox.ImgBnAdd(ref bnsV1[1]);
            bnsV1[2].SetEvent(BnAccV1, ((int)2).ToString());
            ResBox.ImgBnAdd(ref bnsV1[2]);
            bnsV1[3].SetEvent(BnAccV1, ((int)3).ToString());
            ResBox.ImgBnAdd(ref bnsV1[3]);
            bnsV1[4].SetEvent(BnAccV1, ((int)4).ToString());
            ResBox.ImgBnAdd(ref bnsV1[4]);

            bnsV1[5].SetEvent(BnAccV1, ((int)5).ToString());
            ResBox.ImgBnAdd(ref bnsV1[5]);
            bnsV1[6].SetEvent(BnAccV1, ((int)6).ToString());
            ResBox.ImgBnAdd(ref bnsV1[6]);
            bnsV1[7].SetEvent(BnAccV1, ((int)7).ToString());
            ResBox.ImgBnAdd(ref bnsV1[7]);
            bnsV1[8].SetEvent(BnAccV1, ((int)8).ToString());
            ResBox.ImgBnAdd(ref bnsV1[8]);
            bnsV1[9].SetEvent(BnAccV1, ((int)9).ToString());
            ResBox.ImgBnAdd(ref bnsV1[9]);
            bnsV1[FormViewInCome_BNV110].SetEvent(BnAccV1, ((int)FormViewInCome_BNV110).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV110]);
            bnsV1[FormViewInCome_BNV111].SetEvent(BnAccV1, ((int)FormViewInCome_BNV111).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV111]);
            bnsV1[FormViewInCome_BNV112].SetEvent(BnAccV1, ((int)FormViewInCome_BNV112).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV112]);
            bnsV1[FormViewInCome_BNV113].SetEvent(BnAccV1, ((int)FormViewInCome_BNV113).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV113]);
            bnsV1[FormViewInCome_BNV114].SetEvent(BnAccV1, ((int)FormViewInCome_BNV114).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV114]);
            bnsV1[FormViewInCome_BNV115].SetEvent(BnAccV1, ((int)FormViewInCome_BNV115).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV115]);
            bnsV1[16].SetEvent(BnAccV1, ((int)16).ToString());
            ResBox.ImgBnAdd(ref bnsV1[16]);
            bnsV1[FormViewInCome_BNV117].SetEvent(BnAccV1, ((int)FormViewInCome_BNV117).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV117]);
            bnsV1[FormViewInCome_BNV118].SetEvent(BnAccV1, ((int)FormViewInCome_BNV118).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV118]);
            bnsV1[FormViewInCome_BNV119].SetEvent(BnAccV1, ((int)FormViewInCome_BNV119).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV119]);
            bnsV1[FormViewInCome_BNV120].SetEvent(BnAccV1, ((int)FormViewInCome_BNV120).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV120]);
            bnsV1[FormViewInCome_BNV121].SetEvent(BnAccV1, ((int)FormViewInCome_BNV121).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV121]);
            bnsV1[FormViewInCome_BNV122].SetEvent(BnAccV1, ((int)FormViewInCome_BNV122).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV122]);
            bnsV1[FormViewInCome_BNV123].SetEvent(BnAccV1, ((int)FormViewInCome_BNV123).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV123]);
            bnsV1[FormViewInCome_BNV124].SetEvent(BnAccV1, ((int)FormViewInCome_BNV124).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV124]);
            bnsV1[FormViewInCome_BNV125].SetEvent(BnAccV1, ((int)FormViewInCome_BNV125).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV125]);
            bnsV1[FormViewInCome_BNV126].SetEvent(BnAccV1, ((int)FormViewInCome_BNV126).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV126]);
            bnsV1[FormViewInCome_BNV127].SetEvent(BnAccV1, ((int)FormViewInCome_BNV127).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV127]);
            bnsV1[FormViewInCome_BNV128].SetEvent(BnAccV1, ((int)FormViewInCome_BNV128).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV128]);
            bnsV1[FormViewInCome_BNV129].SetEvent(BnAccV1, ((int)FormViewInCome_BNV129).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV129]);
            bnsV1[FormViewInCome_BNV130].SetEvent(BnAccV1, ((int)FormViewInCome_BNV130).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV130]);
            bnsV1[FormViewInCome_BNV131].SetEvent(BnAccV1, ((int)FormViewInCome_BNV131).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV131]);
            bnsV1[FormViewInCome_BNV132].SetEvent(BnAccV1, ((int)FormViewInCome_BNV132).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV132]);
            bnsV1[FormViewInCome_BNV133].SetEvent(BnAccV1, ((int)FormViewInCome_BNV133).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV133]);
            bnsV1[FormViewInCome_BNV134].SetEvent(BnAccV1, ((int)FormViewInCome_BNV134).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV134]);
            bnsV1[FormViewInCome_BNV135].SetEvent(BnAccV1, ((int)FormViewInCome_BNV135).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV135]);
            bnsV1[FormViewInCome_BNV136].SetEvent(BnAccV1, ((int)FormViewInCome_BNV136).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV136]);
            bnsV1[FormViewInCome_BNV137].SetEvent(BnAccV1, ((int)FormViewInCome_BNV137).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV137]);
            bnsV1[FormViewInCome_BNV138].SetEvent(BnAccV1, ((int)FormViewInCome_BNV138).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV138]);
            bnsV1[FormViewInCome_BNV139].SetEvent(BnAccV1, ((int)FormViewInCome_BNV139).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV139]);
            bnsV1[FormViewInCome_BNV140].SetEvent(BnAccV1, ((int)FormViewInCome_BNV140).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV140]);
            bnsV1[FormViewInCome_BNV141].SetEvent(BnAccV1, ((int)FormViewInCome_BNV141).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV141]);

            bnsV1[FormViewInCome_BNV142].SetEvent(BnAccV1, ((int)FormViewInCome_BNV142).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV142]);
            bnsV1[FormViewInCome_BNV143].SetEvent(BnAccV1, ((int)FormViewInCome_BNV143).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV143]);
            bnsV1[FormViewInCome_BNV144].SetEvent(BnAccV1, ((int)FormViewInCome_BNV144).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV144]);
            bnsV1[FormViewInCome_BNV145].SetEvent(BnAccV1, ((int)FormViewInCome_BNV145).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV145]);
            bnsV1[FormViewInCome_BNV146].SetEvent(BnAccV1, ((int)FormViewInCome_BNV146).ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewInCome_BNV146]);

            // Runs ResBox on the archive "16v.zip" and then initialises it. Both calls come only
            // after all 47 buttons are registered.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();

            // Sets up the 36 grid buttons in slots 6 to 41: index 6 + i with i from 0 to 35. Slot
            // 5, the header, is outside this range.
            for (int i = 0; i < 36; i++)
            {
                // Transparent background lets the form's own painting show around the button
                // image. SetOnOff is applied to each grid button.
                bnsV1[6+i].BackColor = Color.Transparent;
                bnsV1[6+i].SetOnOff();
                // Each grid button is passed every other grid button through AddXOR, skipping
                // itself when i == n. That is 35 links per button and 36 * 35 = 1260 calls in
                // total.
                for (int n = 0; n < 36; n++)
                {
                    if (i == n) continue;
                    bnsV1[6+i].AddXOR(bnsV1[6+n]);
                }
            }

            // Buttons are added in slot order. In WinForms, controls added earlier sit higher in
            // the z-order, so slot 0 ends up on top of later controls wherever they overlap.
            Controls.Add(bnsV1[0]);
            Controls.Add(bnsV1[1]);
            Controls.Add(bnsV1[2]);
            Controls.Add(bnsV1[3]);
            Controls.Add(bnsV1[4]);

            Controls.Add(bnsV1[5]);
            Controls.Add(bnsV1[6]);
            Controls.Add(bnsV1[7]);
            Controls.Add(bnsV1[8]);
            Controls.Add(bnsV1[9]);
            Controls.Add(bnsV1[FormViewInCome_BNV110]);
            Controls.Add(bnsV1[FormViewInCome_BNV111]);
            Controls.Add(bnsV1[FormViewInCome_BNV112]);
            Controls.Add(bnsV1[FormViewInCome_BNV113]);
            Controls.Add(bnsV1[FormViewInCome_BNV114]);
            Controls.Add(bnsV1[FormViewInCome_BNV115]);
            Controls.Add(bnsV1[16]);
            Controls.Add(bnsV1[FormViewInCome_BNV117]);
            Controls.Add(bnsV1[FormViewInCome_BNV118]);
            Controls.Add(bnsV1[FormViewInCome_BNV119]);
            Controls.Add(bnsV1[FormViewInCome_BNV120]);
            Controls.Add(bnsV1[FormViewInCome_BNV121]);
            Controls.Add(bnsV1[FormViewInCome_BNV122]);
            Controls.Add(bnsV1[FormViewInCome_BNV123]);
            Controls.Add(bnsV1[FormViewInCome_BNV124]);
            Controls.Add(bnsV1[FormViewInCome_BNV125]);
            Controls.Add(bnsV1[FormViewInCome_BNV126]);
            Controls.Add(bnsV1[FormViewInCome_BNV127]);
            Controls.Add(bnsV1[FormViewInCome_BNV128]);
            Controls.Add(bnsV1[FormViewInCome_BNV129]);
            Controls.Add(bnsV1[FormViewInCome_BNV130]);
            Controls.Add(bnsV1[FormViewInCome_BNV131]);
            Controls.Add(bnsV1[FormViewInCome_BNV132]);
            Controls.Add(bnsV1[FormViewInCome_BNV133]);
            Controls.Add(bnsV1[FormViewInCome_BNV134]);
            Controls.Add(bnsV1[FormViewInCome_BNV135]);
            Controls.Add(bnsV1[FormViewInCome_BNV136]);
            Controls.Add(bnsV1[FormViewInCome_BNV137]);
            Controls.Add(bnsV1[FormViewInCome_BNV138]);
            Controls.Add(bnsV1[FormViewInCome_BNV139]);
            Controls.Add(bnsV1[FormViewInCome_BNV140]);
            Controls.Add(bnsV1[FormViewInCome_BNV141]);

            Controls.Add(bnsV1[FormViewInCome_BNV142]);
            Controls.Add(bnsV1[FormViewInCome_BNV143]);
            Controls.Add(bnsV1[FormViewInCome_BNV144]);
            Controls.Add(bnsV1[FormViewInCome_BNV145]);
            Controls.Add(bnsV1[FormViewInCome_BNV146]);

            //文本框

            txsV1 = new TextBoxPro[2];
            // Top text box: 480x40 at (1051, 42), dark fill with light text and a 22-point font.
            // The trailing argument reuses BNV120 as the value 20.
            txsV1[0] = ToolUI.MakeTextBoxPro(new Size(480, FormViewInCome_BNV140), new Point(1051, 42), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 22.0F, 1, false, false, 2, FormViewInCome_BNV120);
            // Small bottom text box: 60x40 at (1279, 991), between slots 45 and 46, with a
            // 14-point font and a trailing argument of 6.
            txsV1[1] = ToolUI.MakeTextBoxPro(new Size(60, FormViewInCome_BNV140), new Point(1279, 991), Color.FromArgb(255, 61, 68, 101), Color.FromArgb(255, 232, 232, 232), 14.0F, 1, true, false, 2, 6);
            // The wrapper itself is not a control; its inner txtBox is what gets added to the
            // form.
            Controls.Add(txsV1[0].txtBox);
            Controls.Add(txsV1[1].txtBox);
            // Both boxes are initialised with an empty string and KeyPressType.All, and they are
            // added to Controls before Init runs.
            txsV1[0].Init(0, "", KeyPressType.All, false, false);
            txsV1[1].Init(0, "", KeyPressType.All, false, false);

            // Slot 1 starts hidden once the build is complete. Nothing in the code shown here
            // makes it visible again.
            bnsV1[1].Visible = false;

        }
        #endregion
        #region 信息
        /// <summary>
        /// Lookup tables keyed by int: outlayM holds one string array per key, and comInfos holds a
        /// list of string arrays per key.
        /// </summary>
        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        #endregion
        #region 打印
        /// <summary>
        /// PDF viewer field from the PdfiumViewer library, paired with the pdfLoding flag. Neither
        /// is assigned in the code shown here.
        /// </summary>
        PdfiumViewer.PdfViewer pv1;

        bool pdfLoding = false;


        #endregion
        #endregion

        /// <summary>
        /// Construction order matters. InitializeComponent creates the designer parts first, Core
        /// is published, AutoScaleDimensions is set from configuration, and only then does InitV1
        /// add all custom controls.
        /// </summary>
        public FormViewInCome()
        {
            InitializeComponent();
            // Set before InitV1 runs, so Core already points at this instance while the controls
            // are being built.
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }

        /// <summary>
        /// Shows the form for index idx, which defaults to 0. It returns without showing if the
        /// lock check fails, if a show is already under way, or if SetInfo returns a negative
        /// value.
        /// </summary>
        public void ShowWindow(int idx = 0)
        {
            // The lock check runs before the busy flag is touched. A failure shows ATLock.msg in
            // an alert and leaves making unchanged.
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true);
                return;
            }

            // Blocks a nested call to ShowWindow while one is already running. The flag is cleared
            // on both exits below.
            if (making) return;
            making = true;

            // SetInfo fills the view for idx. A negative result aborts, and the form is neither
            // moved nor shown.
            var c = SetInfo(idx);
            if (c < 0)
            {
                // The flag must be reset here as well, or every later call would stop at the busy
                // check.
                making = false;
                return;
            }

            // Hides slots 0 and 3 from the right-hand column every time the form is shown.
            bnsV1[0].Visible = false;
            bnsV1[3].Visible = false;

            // The form is moved to posMain before Show, so it appears at (126, 0) each time.
            // BringToFront raises it even if it was already visible.
            Location = posMain;
            Show();
            BringToFront();
            making = false;
        }
    }
}
