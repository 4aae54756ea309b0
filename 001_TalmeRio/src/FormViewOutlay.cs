/*
 * Builds a borderless window at a fixed position, holding 47 image buttons and two text inputs
 * placed at absolute pixel coordinates, and shows it on request. The constructor runs the designer
 * setup, publishes the instance through the static Core field, applies a configured scaling base,
 * and then calls InitV1. InitV1 creates every button and gives each the shared handler BnAccV1
 * with its array index as a string tag. It registers the buttons with ResBox and links the 36
 * buttons of the two-column grid to one another before adding everything to the form. ShowWindow
 * is the display entry point: it checks ATLock, guards against overlapping calls with the making
 * flag, fills content through SetInfo, hides two side buttons and brings the window to the front.
 * Later code reaches the controls through bnsV1 and txsV1 by the index constants declared here.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TalmeRio
{
    public partial class FormViewOutlay : Form
    {
        /// <summary>
        /// WinForms reads CreateParams when it creates the window handle, so the extra style is
        /// part of the window from its first creation.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which makes the form
                // and all of its child controls paint through one off-screen buffer. OR-ing it in
                // keeps whatever extended styles the base Form already set.
                cp.ExStyle |= 0x02000000; //启用双缓冲
                return cp;
            }
        }

        /// <summary>
        /// Static handle to the most recently constructed instance, assigned in the constructor. If
        /// a second FormViewOutlay is created, Core points to the new one.
        /// </summary>
        public static FormViewOutlay Core;

        /// <summary>
        /// Location applied on every ShowWindow call. The designer sets StartPosition to Manual, so
        /// this value is honoured instead of being replaced by automatic placement.
        /// </summary>
        private System.Drawing.Point posMain = new System.Drawing.Point(126, 0);

        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        private int idxNow;
        private string[] datMains;
        /// <summary>
        /// Re-entry guard for ShowWindow. While it is true, further ShowWindow calls return
        /// immediately without doing anything.
        /// </summary>
        private bool making = false;
        private bool pdfLoding = false;
        #region 报告数据
        /// <summary>
        /// 人员基本信息
        /// </summary>
        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        /// <summary>
        /// 人员数据信息
        /// </summary>
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        /// <summary>
        /// 人员基本信息已医生修改
        /// </summary>
        private Dictionary<int, string[]> outlayMed = new Dictionary<int, string[]>();
        /// <summary>
        /// 人员数据信息已医生修改
        /// </summary>
        private Dictionary<int, List<string[]>> comInfosed = new Dictionary<int, List<string[]>>();

        #endregion

        /// <summary>
        /// The order matters: InitializeComponent must run first, or its 96×96 AutoScaleDimensions
        /// would overwrite the configured value set on the next lines. InitV1 runs last, so the
        /// controls are built on a form whose scaling base is already in place.
        /// </summary>
        public FormViewOutlay()
        {
            InitializeComponent();
            Core = this;
            // AutoScaleMode stays Dpi from the designer, so this value becomes the reference DPI
            // that WinForms compares with the current DPI when scaling the form.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }

        #region 窗口及控件定义 V1
        /// <summary>
        /// Holds the 47 image buttons, indexed by the FormViewOutlay_BNV1* constants. It is filled
        /// and wired once in InitV1.
        /// </summary>
        private ImgBn[] bnsV1;
        private TextBoxPro[] txsV1;
        /// <summary>
        /// Button slots 0 to 46 follow creation order. The wiring sequence hands out tags in the
        /// same order, so each constant equals its button's tag; for example, FormViewOutlay_BNV124
        /// is slot 24, and BnAccV1 receives "24" for that button.
        /// </summary>
        private const int FormViewOutlay_BNV10 = 0;
        private const int FormViewOutlay_BNV11 = 1;
        private const int FormViewOutlay_BNV12 = 2;
        private const int FormViewOutlay_BNV13 = 3;
        private const int FormViewOutlay_BNV14 = 4;
        private const int FormViewOutlay_BNV15 = 5;
        private const int FormViewOutlay_BNV16 = 6;
        private const int FormViewOutlay_BNV17 = 7;
        private const int FormViewOutlay_BNV18 = 8;
        private const int FormViewOutlay_BNV19 = 9;
        private const int FormViewOutlay_BNV110 = 10;
        private const int FormViewOutlay_BNV111 = 11;
        private const int FormViewOutlay_BNV112 = 12;
        private const int FormViewOutlay_BNV113 = 13;
        private const int FormViewOutlay_BNV114 = 14;
        private const int FormViewOutlay_BNV115 = 15;
        private const int FormViewOutlay_BNV116 = 16;
        private const int FormViewOutlay_BNV117 = 17;
        private const int FormViewOutlay_BNV118 = 18;
        private const int FormViewOutlay_BNV119 = 19;
        private const int FormViewOutlay_BNV120 = 20;
        private const int FormViewOutlay_BNV121 = 21;
        private const int FormViewOutlay_BNV122 = 22;
        private const int FormViewOutlay_BNV123 = 23;
        private const int FormViewOutlay_BNV124 = 24;
        private const int FormViewOutlay_BNV125 = 25;
        private const int FormViewOutlay_BNV126 = 26;
        private const int FormViewOutlay_BNV127 = 27;
        private const int FormViewOutlay_BNV128 = 28;
        private const int FormViewOutlay_BNV129 = 29;
        private const int FormViewOutlay_BNV130 = 30;
        private const int FormViewOutlay_BNV131 = 31;
        private const int FormViewOutlay_BNV132 = 32;
        private const int FormViewOutlay_BNV133 = 33;
        private const int FormViewOutlay_BNV134 = 34;
        private const int FormViewOutlay_BNV135 = 35;
        private const int FormViewOutlay_BNV136 = 36;
        private const int FormViewOutlay_BNV137 = 37;
        private const int FormViewOutlay_BNV138 = 38;
        private const int FormViewOutlay_BNV139 = 39;
        private const int FormViewOutlay_BNV140 = 40;
        private const int FormViewOutlay_BNV141 = 41;
        private const int FormViewOutlay_BNV142 = 42;
        private const int FormViewOutlay_BNV143 = 43;
        private const int FormViewOutlay_BNV144 = 44;
        private const int FormViewOutlay_BNV145 = 45;
        private const int FormViewOutlay_BNV146 = 46;
        /// <summary>
        /// Slots in txsV1 for the two text inputs created at the end of InitV1.
        /// </summary>
        private const int FormViewOutlay_TXV10 = 0;
        private const int FormViewOutlay_TXV11 = 1;

        /// <summary>
        /// Builds every control in a fixed order. It creates the buttons, wires and registers them
        /// with ResBox, runs ImgBnRun and ImgBnInit, links the grid buttons, adds the buttons to
        /// Controls, builds the text boxes, and finally sets the initial visibility.
        /// </summary>
        private void InitV1()
        {
            // Running index for the wiring sequence below. It advances by one per button and ends
            // at 47.
            int bnidx = 0;
            #region 图片按钮
            // The length 47 must be the highest constant (46) plus one. Any new button needs a
            // larger array, a constant, a creation line, a wiring pair and a Controls.Add line.
            bnsV1 = new ImgBn[47];
            ResBox.Clear();
            // Slots 0 to 4 form a 90×90 column at x=1561. The first three sit 105 pixels apart (y
            // 16, 121, 226), and the last two sit near the bottom (y 829, 934).
            bnsV1[FormViewOutlay_BNV10] = new ImgBn("report_a1", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 16));
            bnsV1[FormViewOutlay_BNV11] = new ImgBn("report_a2", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 121));
            bnsV1[FormViewOutlay_BNV12] = new ImgBn("report_a4", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 226));
            bnsV1[FormViewOutlay_BNV13] = new ImgBn("report_a6", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 829));
            bnsV1[FormViewOutlay_BNV14] = new ImgBn("report_a7", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 934));
            // Slot 5 is a single 240×40 button at (1046, 120), just above the two grid columns. It
            // is not part of the 36-button group that is linked further down.
            bnsV1[FormViewOutlay_BNV15] = new ImgBn("report_b1", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 120));
            // Slots 6 to 23 form the left grid column at x=1046, spaced 44 pixels apart: 170 +
            // 17×44 = 918, which gives 18 rows.
            bnsV1[FormViewOutlay_BNV16] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 170));
            bnsV1[FormViewOutlay_BNV17] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 214));
            bnsV1[FormViewOutlay_BNV18] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 258));
            bnsV1[FormViewOutlay_BNV19] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 302));
            bnsV1[FormViewOutlay_BNV110] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 346));
            bnsV1[FormViewOutlay_BNV111] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 390));
            bnsV1[FormViewOutlay_BNV112] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 434));
            bnsV1[FormViewOutlay_BNV113] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 478));
            bnsV1[FormViewOutlay_BNV114] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 522));
            bnsV1[FormViewOutlay_BNV115] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 566));
            bnsV1[FormViewOutlay_BNV116] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 610));
            bnsV1[FormViewOutlay_BNV117] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 654));
            bnsV1[FormViewOutlay_BNV118] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 698));
            bnsV1[FormViewOutlay_BNV119] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 742));
            bnsV1[FormViewOutlay_BNV120] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 786));
            bnsV1[FormViewOutlay_BNV121] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 830));
            bnsV1[FormViewOutlay_BNV122] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 874));
            bnsV1[FormViewOutlay_BNV123] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 918));
            // Slots 24 to 41 repeat the same 18 rows at x=1296, so grid row r holds slot 6+r on
            // the left and slot 24+r on the right.
            bnsV1[FormViewOutlay_BNV124] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 170));
            bnsV1[FormViewOutlay_BNV125] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 214));
            bnsV1[FormViewOutlay_BNV126] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 258));
            bnsV1[FormViewOutlay_BNV127] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 302));
            bnsV1[FormViewOutlay_BNV128] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 346));
            bnsV1[FormViewOutlay_BNV129] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 390));
            bnsV1[FormViewOutlay_BNV130] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 434));
            bnsV1[FormViewOutlay_BNV131] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 478));
            bnsV1[FormViewOutlay_BNV132] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 522));
            bnsV1[FormViewOutlay_BNV133] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 566));
            bnsV1[FormViewOutlay_BNV134] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 610));
            bnsV1[FormViewOutlay_BNV135] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 654));
            bnsV1[FormViewOutlay_BNV136] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 698));
            bnsV1[FormViewOutlay_BNV137] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 742));
            bnsV1[FormViewOutlay_BNV138] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 786));
            bnsV1[FormViewOutlay_BNV139] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 830));
            bnsV1[FormViewOutlay_BNV140] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 874));
            bnsV1[FormViewOutlay_BNV141] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 918));
            // Bottom strip: slots 42 to 44 are 50×50 buttons spaced 52 pixels apart at y=976.
            // Slots 45 and 46 are 70×38 buttons at y=982, with the second text box placed in the
            // gap between them.
            bnsV1[FormViewOutlay_BNV142] = new ImgBn("report_c1", new System.Drawing.Size(50, 50), new System.Drawing.Point(1046, 976));
            bnsV1[FormViewOutlay_BNV143] = new ImgBn("report_c2", new System.Drawing.Size(50, 50), new System.Drawing.Point(1098, 976));
            bnsV1[FormViewOutlay_BNV144] = new ImgBn("report_c3", new System.Drawing.Size(50, 50), new System.Drawing.Point(1150, 976));
            bnsV1[FormViewOutlay_BNV145] = new ImgBn("report_c4", new System.Drawing.Size(70, 38), new System.Drawing.Point(1208, 982));
            bnsV1[FormViewOutlay_BNV146] = new ImgBn("report_c5", new System.Drawing.Size(70, 38), new System.Drawing.Point(1340, 982));

            // The array element is chosen before the argument is evaluated, so both use the old
            // bnidx. Trace for the first pair: bnidx is 0, slot 0 gets tag "0", and bnidx becomes
            // 1. The next line then uses bnidx - 1 to register that same slot 0 with ResBox.
            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            // The element is passed by ref, so ResBox receives the array slot itself rather than a
            // copy of the variable.
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            // This last pair wires slot 46 and leaves bnidx at 47, the array length. One more pair
            // without enlarging the array would throw IndexOutOfRangeException.
            bnsV1[bnidx].SetEvent(BnAccV1, (bnidx++).ToString());
            ResBox.ImgBnAdd(ref bnsV1[bnidx - 1]);

            // ImgBnRun and then ImgBnInit are called only after all 47 ImgBnAdd registrations are
            // done, and before the grid linking and before any button is added to Controls.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();

            // j runs from 0 to 35, which covers slots 6 to 41, exactly the two grid columns. Each
            // grid button is linked through AddXOR to the other 35, giving 36 × 35 = 1260 links.
            // For example, j=0 (slot 6) is linked to slots 7 through 41.
            for (int j = 0; j < 36; j++)
            {
                // Only the grid buttons get a transparent background. Slots 0 to 5 and 42 to 46
                // keep whatever ImgBn sets by default.
                bnsV1[6 + j].BackColor = System.Drawing.Color.Transparent;

                bnsV1[6 + j].SetOnOff();
                for (int i = 0; i < 36; i++)
                {
                    // Skipping i == j keeps a button from being linked to itself.
                    if (j == i)
                        continue;
                    bnsV1[6 + j].AddXOR(bnsV1[6 + i]);
                }
            }

            #region 图片按钮条目添加
            // Adding a button to Controls is what puts it on the form. The cast is needed because
            // the array element type is ImgBn. Each new slot needs its own line here, or it is
            // created and wired but never displayed.
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV10]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV11]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV12]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV13]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV14]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV15]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV16]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV17]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV18]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV19]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV110]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV111]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV112]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV113]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV114]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV115]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV116]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV117]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV118]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV119]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV120]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV121]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV122]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV123]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV124]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV125]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV126]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV127]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV128]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV129]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV130]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV131]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV132]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV133]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV134]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV135]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV136]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV137]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV138]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV139]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV140]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV141]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV142]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV143]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV144]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV145]);
            this.Controls.Add((Control)bnsV1[FormViewOutlay_BNV146]);

            #endregion
            #endregion
            #region 文本输入框
            // The two text inputs are created after the buttons. Their positions fit into gaps
            // left by the button layout.
            txsV1 = new TextBoxPro[2];
            // Input 0 is 480×40 at (1051, 42), spanning x 1051 to 1531, which lies within the
            // 1046–1536 width of the two grid columns beneath it.
            txsV1[FormViewOutlay_TXV10] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(480, 40), new System.Drawing.Point(1051, 42),
                System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(45))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226))))),
                22F, 1, false, false, 2, 20, 0, 0);
            // Input 1 is 60×40 at (1279, 991). It fills the gap between slot 45, which ends at x =
            // 1208 + 70 = 1278, and slot 46, which starts at x=1340.
            txsV1[FormViewOutlay_TXV11] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(60, 40), new System.Drawing.Point(1279, 991),
                System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))), ((int)(((byte)(101))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232))))),
                14F, 1, true, false, 2, 6, 0, 0);

            // The wrapped txtBox is the control that goes on the form; later code reaches it
            // through txsV1 and the TXV constants.
            this.Controls.Add(txsV1[FormViewOutlay_TXV10].txtBox);
            this.Controls.Add(txsV1[FormViewOutlay_TXV11].txtBox);

            // Both inputs are initialised with empty text and KeyPressType.All, after their txtBox
            // controls are already on the form.
            txsV1[FormViewOutlay_TXV10].Init(0, "", KeyPressType.All, false, false);
            txsV1[FormViewOutlay_TXV11].Init(0, "", KeyPressType.All, false, false);



            #endregion
            #region 其他属性的设置
            // Slot 1 (report_a2, at y=121 in the right-hand column) starts hidden. ShowWindow
            // never makes it visible again.
            bnsV1[FormViewOutlay_BNV11].Visible = false;


            #endregion
        }
        private PdfiumViewer.PdfViewer pv1;

        /// <summary>
        /// Entry point for displaying the window; idx is passed straight to SetInfo. Nothing
        /// becomes visible unless the ATLock check passes and no other call is already in progress.
        /// </summary>
        public void ShowWindow(int idx = 0)
        {
            // The lock check runs before making is touched. On failure the user sees ATLock.msg in
            // an alert, the method returns, and the form's state is left unchanged.
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true);
                return;
            }
            // A call that arrives while making is still true is dropped rather than queued, so
            // content is never filled twice at the same time.
            if (making)
                return;
            making = true;
            // Content is filled before the window is shown, so the form does not appear with stale
            // data.
            int num = SetInfo(idx);

            // Slots 0 and 3 (report_a1 at the top of the right-hand column, report_a6 near its
            // bottom) are hidden on every show, whatever their state was before.
            bnsV1[FormViewOutlay_BNV10].Visible = false;
            bnsV1[FormViewOutlay_BNV13].Visible = false;
            // Location is set before Show, so the window first appears at posMain (126, 0) rather
            // than moving after it is drawn.
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            // The guard is cleared only after SetInfo, Show and BringToFront have all returned.
            making = false;
        }
        #endregion
    }
}
