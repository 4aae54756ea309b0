/*
 * Builds a full-screen-style WinForms page from 47 image buttons and two text boxes, and shows it
 * on demand. The constructor calls InitV1 once: it creates the buttons at fixed pixel positions,
 * hands each to ResBox (registration, then ImgBnRun on "16v.zip", then ImgBnInit), turns the 36
 * buttons in the two middle columns into on/off switches linked by AddXOR, and adds the text
 * boxes. ShowWindow is the public entry point. It checks ATLock, loads data through SetInfo, hides
 * some fixed buttons, and places the form at posMain. The static Core field exposes the instance
 * to other code, and the making flag blocks a second ShowWindow while one is still running.
 */
using System.Drawing.Imaging;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using PdfiumViewer;

namespace TalmeRio
{
    public partial class FormViewOutlayed : Form
    {
        /// <summary>
        /// Points at the most recently constructed instance, because the constructor overwrites it;
        /// other code can reach the form through it without holding a reference.
        /// </summary>
        public static FormViewOutlayed Core;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parameters = base.CreateParams;  //用双缓冲清除window的背景，减少闪烁  
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which makes Windows
                // paint the form and all its child controls into one off-screen buffer. That
                // matters here because nearly fifty child controls are repainted together, many of
                // them with transparent backgrounds.
                parameters.ExStyle |= 0x02000000;
                return parameters;
            }
        }
        #region idx
        private int idxNow;

        private string[] datMains;
        #region bnsV1
        /// <summary>
        /// Holds all 47 image buttons, indexed by the constants below. Slots 0–4 form the
        /// right-hand column, 5 is a header above the left column, 6–23 and 24–41 are the two
        /// 18-row switch columns, and 42–46 are the bottom row.
        /// </summary>
        private ImgBn[] bnsV1;
        /// <summary>
        /// Each constant equals its array slot, and the digits after the BNV1 prefix are the slot
        /// number: FormViewOutlayed_BNV123 is slot 23, not slot 1 of group 23.
        /// </summary>
        private const int FormViewOutlayed_BNV10 = 0;
        private const int FormViewOutlayed_BNV11 = 1;
        private const int FormViewOutlayed_BNV12 = 2;
        private const int FormViewOutlayed_BNV13 = 3;
        private const int FormViewOutlayed_BNV14 = 4;
        private const int FormViewOutlayed_BNV15 = 5;
        private const int FormViewOutlayed_BNV16 = 6;
        private const int FormViewOutlayed_BNV17 = 7;
        private const int FormViewOutlayed_BNV18 = 8;
        private const int FormViewOutlayed_BNV19 = 9;
        private const int FormViewOutlayed_BNV110 = 10;
        private const int FormViewOutlayed_BNV111 = 11;
        private const int FormViewOutlayed_BNV112 = 12;
        private const int FormViewOutlayed_BNV113 = 13;
        private const int FormViewOutlayed_BNV114 = 14;
        private const int FormViewOutlayed_BNV115 = 15;
        private const int FormViewOutlayed_BNV116 = 16;
        private const int FormViewOutlayed_BNV117 = 17;
        private const int FormViewOutlayed_BNV118 = 18;
        private const int FormViewOutlayed_BNV119 = 19;
        private const int FormViewOutlayed_BNV120 = 20;
        private const int FormViewOutlayed_BNV121 = 21;
        private const int FormViewOutlayed_BNV122 = 22;
        private const int FormViewOutlayed_BNV123 = 23;
        private const int FormViewOutlayed_BNV124 = 24;
        private const int FormViewOutlayed_BNV125 = 25;
        private const int FormViewOutlayed_BNV126 = 26;
        private const int FormViewOutlayed_BNV127 = 27;
        private const int FormViewOutlayed_BNV128 = 28;
        private const int FormViewOutlayed_BNV129 = 29;
        private const int FormViewOutlayed_BNV130 = 30;
        private const int FormViewOutlayed_BNV131 = 31;
        private const int FormViewOutlayed_BNV132 = 32;
        private const int FormViewOutlayed_BNV133 = 33;
        private const int FormViewOutlayed_BNV134 = 34;
        private const int FormViewOutlayed_BNV135 = 35;
        private const int FormViewOutlayed_BNV136 = 36;
        private const int FormViewOutlayed_BNV137 = 37;
        private const int FormViewOutlayed_BNV138 = 38;
        private const int FormViewOutlayed_BNV139 = 39;
        private const int FormViewOutlayed_BNV140 = 40;
        private const int FormViewOutlayed_BNV141 = 41;
        private const int FormViewOutlayed_BNV142 = 42;
        private const int FormViewOutlayed_BNV143 = 43;
        private const int FormViewOutlayed_BNV144 = 44;
        private const int FormViewOutlayed_BNV145 = 45;
        private const int FormViewOutlayed_BNV146 = 46;
        #endregion
        #region txsV1
        /// <summary>
        /// Two text boxes: slot 0 is the wide box at the top of the panel, slot 1 is the small box
        /// in the bottom row.
        /// </summary>
        private TextBoxPro[] txsV1;
        private const int FormViewOutlayed_TXV10 = 0;
        private const int FormViewOutlayed_TXV11 = 1;
        #endregion
        #endregion
        private PdfViewer pv1;
        /// <summary>
        /// Screen position ShowWindow assigns every time the form is shown, 126 px from the left
        /// edge at the very top.
        /// </summary>
        private Point posMain = new Point(126, 0);
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// making is set and cleared only inside ShowWindow, as a guard against nested calls.
        /// </summary>
        private bool making = false, pdfLoding = false;
        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Core is assigned before InitV1 runs, and the scaling factor is set before any button
        /// exists, so every control created in InitV1 starts under the configured
        /// AutoScaleDimensions.
        /// </summary>
        public FormViewOutlayed()
        {
            InitializeComponent();
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            InitV1();
        }

        /// <summary>
        /// Does nothing when the ATLock check fails (the user only sees an alert) or when a
        /// previous call has not yet finished. Otherwise it fills the form through SetInfo(idx) and
        /// brings it to the front; idx defaults to 0.
        /// </summary>
        public void ShowWindow(int idx = 0)
        {
            // Runs before the making flag is touched, so a failed check leaves the flag as it was
            // and a later call can still go ahead.
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true);
                return;
            }

            // The flag is raised here and lowered only at the end, so a re-entrant call made while
            // SetInfo or Show runs returns at once.
            if (making) return;
            making = true;

            // SetInfo receives the caller's idx. Its return value is kept in rLen, but nothing
            // below reads it.
            int rLen = SetInfo(idx);
            // Slots 0 and 3 of the right-hand column are hidden on every show, whatever SetInfo
            // did. InitV1 has already hidden slots 1 and 5, so after a show four fixed buttons are
            // out of sight unless other code reveals them.
            bnsV1[FormViewOutlayed_BNV10].Visible = false;
            bnsV1[FormViewOutlayed_BNV13].Visible = false;
            // The location is set before Show, so the form appears in place rather than moving
            // after it is drawn.
            Location = posMain;
            Show();
            BringToFront();

            making = false;
        }

        /// <summary>
        /// The order of steps matters. ResBox is cleared, then every button is created and
        /// registered, then ImgBnRun and ImgBnInit run, and only after that are the switch links
        /// and control parenting done.
        /// </summary>
        private void InitV1()
        {
            // Length 47 exactly covers slots 0–46; one more constant would need a larger array.
            bnsV1 = new ImgBn[47];
            // Clears ResBox so that only this form's 47 buttons are registered before ImgBnRun and
            // ImgBnInit below.
            ResBox.Clear();

            #region bnsV1 Create
            // The right-hand column is five 90x90 buttons at x 1561, spaced 105 px apart (16, 121,
            // 226). Slots 3 and 4 sit far lower, at y 829 and 934.
            bnsV1[FormViewOutlayed_BNV10] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));
            bnsV1[FormViewOutlayed_BNV11] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121));
            bnsV1[FormViewOutlayed_BNV12] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226));
            bnsV1[FormViewOutlayed_BNV13] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));
            bnsV1[FormViewOutlayed_BNV14] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934));
            // Header button of the left column, with its own image "report_b1". It sits 50 px
            // above the first switch row and is excluded from the switch loop, which starts at
            // slot 6.
            bnsV1[FormViewOutlayed_BNV15] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120));
            // Left switch column, slots 6–23, all using "report_b2". The row is y = 170 + 44 ×
            // (slot − 6), so slot 23 lands at 170 + 44 × 17 = 918.
            bnsV1[FormViewOutlayed_BNV16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170));
            bnsV1[FormViewOutlayed_BNV17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214));
            bnsV1[FormViewOutlayed_BNV18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258));
            bnsV1[FormViewOutlayed_BNV19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302));
            bnsV1[FormViewOutlayed_BNV110] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346));
            bnsV1[FormViewOutlayed_BNV111] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390));
            bnsV1[FormViewOutlayed_BNV112] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434));
            bnsV1[FormViewOutlayed_BNV113] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478));
            bnsV1[FormViewOutlayed_BNV114] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522));
            bnsV1[FormViewOutlayed_BNV115] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566));
            bnsV1[FormViewOutlayed_BNV116] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610));
            bnsV1[FormViewOutlayed_BNV117] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654));
            bnsV1[FormViewOutlayed_BNV118] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698));
            bnsV1[FormViewOutlayed_BNV119] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742));
            bnsV1[FormViewOutlayed_BNV120] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786));
            bnsV1[FormViewOutlayed_BNV121] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830));
            bnsV1[FormViewOutlayed_BNV122] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874));
            bnsV1[FormViewOutlayed_BNV123] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918));

            // Right switch column, slots 24–41, shifted 250 px right (1296 − 1046). It uses y =
            // 170 + 44 × (slot − 24), so slot k and slot k + 18 share a row, e.g. slots 6 and 24
            // both at y 170.
            bnsV1[FormViewOutlayed_BNV124] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170));
            bnsV1[FormViewOutlayed_BNV125] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214));
            bnsV1[FormViewOutlayed_BNV126] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258));
            bnsV1[FormViewOutlayed_BNV127] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302));
            bnsV1[FormViewOutlayed_BNV128] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346));
            bnsV1[FormViewOutlayed_BNV129] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390));
            bnsV1[FormViewOutlayed_BNV130] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434));
            bnsV1[FormViewOutlayed_BNV131] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478));
            bnsV1[FormViewOutlayed_BNV132] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522));
            bnsV1[FormViewOutlayed_BNV133] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566));
            bnsV1[FormViewOutlayed_BNV134] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610));
            bnsV1[FormViewOutlayed_BNV135] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654));
            bnsV1[FormViewOutlayed_BNV136] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698));
            bnsV1[FormViewOutlayed_BNV137] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742));
            bnsV1[FormViewOutlayed_BNV138] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786));
            bnsV1[FormViewOutlayed_BNV139] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830));
            bnsV1[FormViewOutlayed_BNV140] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874));
            bnsV1[FormViewOutlayed_BNV141] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918));

            // Bottom row: three 50x50 buttons at x 1046, 1098 and 1150, each 2 px apart, at y 976.
            bnsV1[FormViewOutlayed_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
            bnsV1[FormViewOutlayed_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
            bnsV1[FormViewOutlayed_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
            // Slots 45 and 46 are 70x38 and sit 6 px lower (y 982) than the square buttons. The 62
            // px gap between them (1278 to 1340) is filled by the small text box created below.
            bnsV1[FormViewOutlayed_BNV145] = new ImgBn("report_c4", new Size(70, 38), new Point(1208, 982));
            bnsV1[FormViewOutlayed_BNV146] = new ImgBn("report_c5", new Size(70, 38), new Point(1340, 982));


            #endregion
            #region bnsV1 SetEvent
            // Every button gets the same handler BnAccV1 and its own slot number as text, e.g.
            // "10" for FormViewOutlayed_BNV110. It is then registered with ResBox; the same
            // two-call pattern repeats for all 47 slots.
            bnsV1[FormViewOutlayed_BNV10].SetEvent(BnAccV1, FormViewOutlayed_BNV10.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV10]);
            bnsV1[FormViewOutlayed_BNV11].SetEvent(BnAccV1, FormViewOutlayed_BNV11.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV11]);
            bnsV1[FormViewOutlayed_BNV12].SetEvent(BnAccV1, FormViewOutlayed_BNV12.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV12]);
            bnsV1[FormViewOutlayed_BNV13].SetEvent(BnAccV1, FormViewOutlayed_BNV13.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV13]);
            bnsV1[FormViewOutlayed_BNV14].SetEvent(BnAccV1, FormViewOutlayed_BNV14.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV14]);
            bnsV1[FormViewOutlayed_BNV15].SetEvent(BnAccV1, FormViewOutlayed_BNV15.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV15]);
            bnsV1[FormViewOutlayed_BNV16].SetEvent(BnAccV1, FormViewOutlayed_BNV16.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV16]);
            bnsV1[FormViewOutlayed_BNV17].SetEvent(BnAccV1, FormViewOutlayed_BNV17.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV17]);
            bnsV1[FormViewOutlayed_BNV18].SetEvent(BnAccV1, FormViewOutlayed_BNV18.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV18]);
            bnsV1[FormViewOutlayed_BNV19].SetEvent(BnAccV1, FormViewOutlayed_BNV19.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV19]);
            bnsV1[FormViewOutlayed_BNV110].SetEvent(BnAccV1, FormViewOutlayed_BNV110.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV110]);
            bnsV1[FormViewOutlayed_BNV111].SetEvent(BnAccV1, FormViewOutlayed_BNV111.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV111]);
            bnsV1[FormViewOutlayed_BNV112].SetEvent(BnAccV1, FormViewOutlayed_BNV112.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV112]);
            bnsV1[FormViewOutlayed_BNV113].SetEvent(BnAccV1, FormViewOutlayed_BNV113.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV113]);
            bnsV1[FormViewOutlayed_BNV114].SetEvent(BnAccV1, FormViewOutlayed_BNV114.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV114]);
            bnsV1[FormViewOutlayed_BNV115].SetEvent(BnAccV1, FormViewOutlayed_BNV115.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV115]);
            bnsV1[FormViewOutlayed_BNV116].SetEvent(BnAccV1, FormViewOutlayed_BNV116.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV116]);
            bnsV1[FormViewOutlayed_BNV117].SetEvent(BnAccV1, FormViewOutlayed_BNV117.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV117]);
            bnsV1[FormViewOutlayed_BNV118].SetEvent(BnAccV1, FormViewOutlayed_BNV118.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV118]);
            bnsV1[FormViewOutlayed_BNV119].SetEvent(BnAccV1, FormViewOutlayed_BNV119.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV119]);
            bnsV1[FormViewOutlayed_BNV120].SetEvent(BnAccV1, FormViewOutlayed_BNV120.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV120]);
            bnsV1[FormViewOutlayed_BNV121].SetEvent(BnAccV1, FormViewOutlayed_BNV121.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV121]);
            bnsV1[FormViewOutlayed_BNV122].SetEvent(BnAccV1, FormViewOutlayed_BNV122.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV122]);
            bnsV1[FormViewOutlayed_BNV123].SetEvent(BnAccV1, FormViewOutlayed_BNV123.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV123]);

            bnsV1[FormViewOutlayed_BNV124].SetEvent(BnAccV1, FormViewOutlayed_BNV124.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV124]);
            bnsV1[FormViewOutlayed_BNV125].SetEvent(BnAccV1, FormViewOutlayed_BNV125.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV125]);
            bnsV1[FormViewOutlayed_BNV126].SetEvent(BnAccV1, FormViewOutlayed_BNV126.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV126]);
            bnsV1[FormViewOutlayed_BNV127].SetEvent(BnAccV1, FormViewOutlayed_BNV127.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV127]);
            bnsV1[FormViewOutlayed_BNV128].SetEvent(BnAccV1, FormViewOutlayed_BNV128.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV128]);
            bnsV1[FormViewOutlayed_BNV129].SetEvent(BnAccV1, FormViewOutlayed_BNV129.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV129]);
            bnsV1[FormViewOutlayed_BNV130].SetEvent(BnAccV1, FormViewOutlayed_BNV130.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV130]);
            bnsV1[FormViewOutlayed_BNV131].SetEvent(BnAccV1, FormViewOutlayed_BNV131.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV131]);
            bnsV1[FormViewOutlayed_BNV132].SetEvent(BnAccV1, FormViewOutlayed_BNV132.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV132]);
            bnsV1[FormViewOutlayed_BNV133].SetEvent(BnAccV1, FormViewOutlayed_BNV133.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV133]);
            bnsV1[FormViewOutlayed_BNV134].SetEvent(BnAccV1, FormViewOutlayed_BNV134.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV134]);
            bnsV1[FormViewOutlayed_BNV135].SetEvent(BnAccV1, FormViewOutlayed_BNV135.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV135]);
            bnsV1[FormViewOutlayed_BNV136].SetEvent(BnAccV1, FormViewOutlayed_BNV136.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV136]);
            bnsV1[FormViewOutlayed_BNV137].SetEvent(BnAccV1, FormViewOutlayed_BNV137.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV137]);
            bnsV1[FormViewOutlayed_BNV138].SetEvent(BnAccV1, FormViewOutlayed_BNV138.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV138]);
            bnsV1[FormViewOutlayed_BNV139].SetEvent(BnAccV1, FormViewOutlayed_BNV139.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV139]);
            bnsV1[FormViewOutlayed_BNV140].SetEvent(BnAccV1, FormViewOutlayed_BNV140.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV140]);
            bnsV1[FormViewOutlayed_BNV141].SetEvent(BnAccV1, FormViewOutlayed_BNV141.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV141]);

            bnsV1[FormViewOutlayed_BNV142].SetEvent(BnAccV1, FormViewOutlayed_BNV142.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV142]);
            bnsV1[FormViewOutlayed_BNV143].SetEvent(BnAccV1, FormViewOutlayed_BNV143.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV143]);
            bnsV1[FormViewOutlayed_BNV144].SetEvent(BnAccV1, FormViewOutlayed_BNV144.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV144]);
            bnsV1[FormViewOutlayed_BNV145].SetEvent(BnAccV1, FormViewOutlayed_BNV145.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV145]);
            bnsV1[FormViewOutlayed_BNV146].SetEvent(BnAccV1, FormViewOutlayed_BNV146.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewOutlayed_BNV146]);
            #endregion
            // Called only after all 47 buttons are registered, with the archive name "16v.zip";
            // ImgBnInit follows it, and the switch setup below comes after both.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();

            //开关Create and AddXOR
            for (int i = 0; i < 36; ++i)
            {
                // i runs 0–35, so slots 6–41 (both switch columns) are covered, while header slot
                // 5 and the bottom row are not. Their background is made transparent before
                // SetOnOff turns each into a switch.
                bnsV1[FormViewOutlayed_BNV16 + i].BackColor = Color.Transparent;
                bnsV1[FormViewOutlayed_BNV16 + i].SetOnOff();

                for (int ii = 0; ii < 36; ++ii)
                {
                    // Skips linking a button to itself, so each switch gets exactly 35 partners.
                    if (i == ii) continue;
                    // The links run both ways: when i = 0, slot 6 is linked to slots 7–41, and
                    // later each of those is linked back to slot 6. That makes 36 × 35 = 1260
                    // AddXOR calls in total.
                    bnsV1[FormViewOutlayed_BNV16 + i].AddXOR(bnsV1[FormViewOutlayed_BNV16 + ii]);
                }
            }

            // Adds all 47 buttons as children in slot order. None of their rectangles overlap each
            // other or the text boxes, so the order decides nothing visible.
            Controls.Add(bnsV1[FormViewOutlayed_BNV10]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV11]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV12]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV13]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV14]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV15]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV16]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV17]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV18]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV19]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV110]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV111]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV112]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV113]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV114]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV115]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV116]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV117]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV118]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV119]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV120]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV121]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV122]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV123]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV124]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV125]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV126]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV127]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV128]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV129]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV130]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV131]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV132]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV133]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV134]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV135]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV136]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV137]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV138]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV139]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV140]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV141]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV142]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV143]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV144]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV145]);
            Controls.Add(bnsV1[FormViewOutlayed_BNV146]);
            #region txsV1 Create
            // The two text boxes are created only after the buttons. MakeTextBoxPro receives each
            // box's size, position, background and text colours and font size (22 for the top box,
            // 14 for the bottom one), plus further options.
            txsV1 = new TextBoxPro[2];
            txsV1[FormViewOutlayed_TXV10] = ToolUI.MakeTextBoxPro(new Size(480, 40), new Point(1051, 42), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 22.0f, 1, false, false, 2, 20, 0, 0);
            // 60x40 at x 1279 spans 1279–1339, which sits between slot 45 (ending at 1278) and
            // slot 46 (starting at 1340).
            txsV1[FormViewOutlayed_TXV11] = ToolUI.MakeTextBoxPro(new Size(60, 40), new Point(1279, 991), Color.FromArgb(255, 61, 68, 101), Color.FromArgb(255, 232, 232, 232), 14.0f, 1, true, false, 2, 6, 0, 0);
            // The TextBoxPro wrapper is not itself a control; its txtBox member is what gets
            // parented to the form.
            Controls.Add(txsV1[FormViewOutlayed_TXV10].txtBox);
            Controls.Add(txsV1[FormViewOutlayed_TXV11].txtBox);
            #endregion
            #region txsV1 羁绊
            // Both boxes start with an empty value and KeyPressType.All, and take the same
            // remaining options.
            txsV1[FormViewOutlayed_TXV10].Init(0, "", KeyPressType.All, false, false);
            txsV1[FormViewOutlayed_TXV11].Init(0, "", KeyPressType.All, false, false);
            #endregion

            // The header and slot 1 start hidden; ShowWindow hides slots 0 and 3 on top of these.
            bnsV1[FormViewOutlayed_BNV15].Visible = false;
            bnsV1[FormViewOutlayed_BNV11].Visible = false;
        }
    }
}
