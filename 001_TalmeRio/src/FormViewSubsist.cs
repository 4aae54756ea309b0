/*
 * Shows a report, built from database rows, as a PDF inside a borderless form with its own
 * image-button panel. ShowWindow first passes a gate check. SetInfo then loads the main record for
 * the given index into datMains, and MakePDF builds a QuestPDF document through MakePdfA5, renders
 * it into a memory stream and hands it to the PdfiumViewer control pv1. After rendering, MakePDF
 * labels up to 36 mutually exclusive jump buttons from PdfVars.PageInfos and records in cfgBns
 * which viewer page each one opens. BnAccV1 routes every button click by its array index to
 * saving, printing, zooming, stepping pages or jumping through ShowPage. The page counter text box
 * is refreshed from the viewer's DisplayRectangleChanged event, and the first firing after Load is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using SkiaSharp;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using QuestPDF.Helpers;

namespace TalmeRio
{
    public partial class FormViewSubsist : Form
    {
        /// <summary>
        /// Static handle to an instance of this form; it stays null until the constructor runs, and
        /// then holds the most recently constructed instance.
        /// </summary>
        public static FormViewSubsist Core = null;
        /// <summary>
        /// Adds WS_EX_COMPOSITED to the window's extended style, so Windows paints the form and all
        /// its child controls bottom-to-top with double buffering; this cuts flicker across the 47
        /// image buttons and the viewer.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; //WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// Record index passed to ShowWindow; SetInfo stores it here before MakePDF runs, because
        /// MakePdfA5 reads it to fetch the detail rows.
        /// </summary>
        private int idxNow;
        /// <summary>
        /// Screen position the form is moved back to each time it is shown; the hide button moves
        /// it away instead of closing it.
        /// </summary>
        private System.Drawing.Point posMain = new System.Drawing.Point(126, 0);
        /// <summary>
        /// All 47 image buttons, indexed by the FormViewSubsist_BNV1 constants; the same index is
        /// the string each button passes to BnAccV1 when clicked.
        /// </summary>
        private ImgBn[] bnsV1;
        /// <summary>
        /// Two text boxes: slot 0 shows the report title and slot 1 shows the "current/total" page
        /// counter.
        /// </summary>
        private TextBoxPro[] txsV1;
        /// <summary>
        /// Fields of the main record returned by GetPdfSubsistMain; [0] is the report date, [1] and
        /// [2] bound the accounting period, and [3] is text placed in titles and the save file
        /// name. It stays null until SetInfo runs, so SavePDF and the PDF builders need SetInfo to
        /// have run first.
        /// </summary>
        string[] datMains = null;
        /// <summary>
        /// These indices double as plain numbers elsewhere in the file.
        /// cfgapp[FormViewSubsist_BNV112] reads config slot 12, datMains[FormViewSubsist_TXV10] reads
        /// slot 0, and ShowPage receives values from this list. Renumbering them changes those
        /// reads as well as the button wiring.
        /// </summary>
        const int FormViewSubsist_BNV10 = 0, FormViewSubsist_BNV11 = 1, FormViewSubsist_BNV12 = 2, FormViewSubsist_BNV13 = 3, FormViewSubsist_BNV14 = 4, FormViewSubsist_BNV15 = 5, FormViewSubsist_BNV16 = 6, FormViewSubsist_BNV17 = 7, FormViewSubsist_BNV18 = 8, FormViewSubsist_BNV19 = 9, FormViewSubsist_BNV110 = 10, FormViewSubsist_BNV111 = 11, FormViewSubsist_BNV112 = 12, FormViewSubsist_BNV113 = 13, FormViewSubsist_BNV114 = 14, FormViewSubsist_BNV115 = 15, FormViewSubsist_BNV116 = 16, FormViewSubsist_BNV117 = 17, FormViewSubsist_BNV118 = 18, FormViewSubsist_BNV119 = 19, FormViewSubsist_BNV120 = 20, FormViewSubsist_BNV121 = 21, FormViewSubsist_BNV122 = 22, FormViewSubsist_BNV123 = 23, FormViewSubsist_BNV124 = 24, FormViewSubsist_BNV125 = 25, FormViewSubsist_BNV126 = 26, FormViewSubsist_BNV127 = 27, FormViewSubsist_BNV128 = 28, FormViewSubsist_BNV129 = 29, FormViewSubsist_BNV130 = 30, FormViewSubsist_BNV131 = 31, FormViewSubsist_BNV132 = 32, FormViewSubsist_BNV133 = 33, FormViewSubsist_BNV134 = 34, FormViewSubsist_BNV135 = 35, FormViewSubsist_BNV136 = 36, FormViewSubsist_BNV137 = 37, FormViewSubsist_BNV138 = 38, FormViewSubsist_BNV139 = 39, FormViewSubsist_BNV140 = 40, FormViewSubsist_BNV141 = 41, FormViewSubsist_BNV142 = 42, FormViewSubsist_BNV143 = 43, FormViewSubsist_BNV144 = 44, FormViewSubsist_BNV145 = 45, FormViewSubsist_BNV146 = 46;
        /// <summary>
        /// Maps (ShowPage argument − 1) to a zero-based viewer page; it is rebuilt by MakePDF after
        /// every render, with key 0 fixed to page 0 and keys 1..count added for the labelled
        /// buttons.
        /// </summary>
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// Text box indices; slot 0 is also used as the datMains index of the report date.
        /// </summary>
        const int FormViewSubsist_TXV10 = 0, FormViewSubsist_TXV11 = 1;
        /// <summary>
        /// PdfiumViewer control created in InitializeComponent; its Document is replaced on every
        /// MakePDF call.
        /// </summary>
        private PdfiumViewer.PdfViewer pv1;
        /// <summary>
        /// Set in Load so that Renderer_DisplayRectangleChanged ignores exactly one event, the
        /// first one after the handler is attached.
        /// </summary>
        private bool pdfLoding = false;

        /// <summary>
        /// Rows for the cash receipt pages, keyed by an integer that MakePdfA7 sorts by; each value
        /// needs at least eight fields, because [1], [2], [3] and [7] are read.
        /// </summary>
        Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();

        /// <summary>
        /// InitializeComponent must run before InitV1, because it creates pv1 and sets
        /// AutoScaleMode to Dpi; the scaling dimensions from ToolFunc are applied after it so that
        /// they are not overwritten by designer defaults.
        /// </summary>
        public FormViewSubsist()
        {
            InitializeComponent();
            // Publishes this instance through the static Core field before the buttons are built.
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }
        /// <summary>
        /// Entry point for showing a report; idx selects the main record. When the gate check
        /// fails, the form is not rebuilt or shown, and only the alert appears.
        /// </summary>
        public void ShowWindow(int idx = 0)
        {
            // ATLock.CheckLocal(true) decides whether the report may be shown; on failure its
            // message text, ATLock.msg, is shown in a blocking alert.
            if (ATLock.CheckLocal(true))
            {
                // SetInfo rebuilds the whole document for idx on every call; its return value,
                // always 1 from MakePDF, is not used here. MakePDF already positions and shows the
                // form, so the next three lines repeat that on an already visible form.
                int k = SetInfo(idx);

                Location = posMain;
                Show();
                BringToFront();
            }
            else
            {
                FormAlert.Show(ATLock.msg, true);
            }
        }
        /// <summary>
        /// Builds the button panel in a fixed order: create all 47 buttons, register each with
        /// ResBox together with its click handler, run and init ResBox, link the 36 jump buttons as
        /// a radio group, add the buttons to Controls, and create the two text boxes. ResBox.Clear
        /// must come first so that buttons from an earlier form do not stay registered.
        /// </summary>
        private void InitV1()
        {
            bnsV1 = new ImgBn[47];
            ResBox.Clear();
            // Indices 0 to 4 are 90×90 buttons down the right edge at x = 1561: indices 0 to 2
            // near the top and indices 3 and 4 near the bottom.
            bnsV1[0] = new ImgBn("report_a1", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 16));
            bnsV1[1] = new ImgBn("report_a2", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 121));
            bnsV1[2] = new ImgBn("report_a4", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 226));
            bnsV1[3] = new ImgBn("report_a6", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 829));
            bnsV1[4] = new ImgBn("report_a7", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 934));
            // Index 5 sits alone above the jump columns at y = 120 and is hidden at the end of
            // InitV1.
            bnsV1[5] = new ImgBn("report_b1", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 120));
            // Indices 6 to 23 form the left jump column at x = 1046, stepping 44 px from y = 170
            // down to y = 918, which is 18 buttons.
            bnsV1[6] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 170));
            bnsV1[7] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 214));
            bnsV1[8] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 258));
            bnsV1[9] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 302));
            bnsV1[FormViewSubsist_BNV110] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 346));
            bnsV1[FormViewSubsist_BNV111] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 390));
            bnsV1[FormViewSubsist_BNV112] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 434));
            bnsV1[FormViewSubsist_BNV113] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 478));
            bnsV1[FormViewSubsist_BNV114] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 522));
            bnsV1[FormViewSubsist_BNV115] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 566));
            bnsV1[FormViewSubsist_BNV116] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 610));
            bnsV1[FormViewSubsist_BNV117] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 654));
            bnsV1[FormViewSubsist_BNV118] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 698));
            bnsV1[FormViewSubsist_BNV119] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 742));
            bnsV1[FormViewSubsist_BNV120] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 786));
            bnsV1[FormViewSubsist_BNV121] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 830));
            bnsV1[FormViewSubsist_BNV122] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 874));
            bnsV1[FormViewSubsist_BNV123] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 918));
            // Indices 24 to 41 form the right jump column at x = 1296 with the same y positions,
            // giving 36 jump buttons in total with the left column.
            bnsV1[FormViewSubsist_BNV124] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 170));
            bnsV1[FormViewSubsist_BNV125] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 214));
            bnsV1[FormViewSubsist_BNV126] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 258));
            bnsV1[FormViewSubsist_BNV127] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 302));
            bnsV1[FormViewSubsist_BNV128] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 346));
            bnsV1[FormViewSubsist_BNV129] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 390));
            bnsV1[FormViewSubsist_BNV130] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 434));
            bnsV1[FormViewSubsist_BNV131] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 478));
            bnsV1[FormViewSubsist_BNV132] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 522));
            bnsV1[FormViewSubsist_BNV133] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 566));
            bnsV1[FormViewSubsist_BNV134] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 610));
            bnsV1[FormViewSubsist_BNV135] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 654));
            bnsV1[FormViewSubsist_BNV136] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 698));
            bnsV1[FormViewSubsist_BNV137] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 742));
            bnsV1[FormViewSubsist_BNV138] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 786));
            bnsV1[FormViewSubsist_BNV139] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 830));
            bnsV1[FormViewSubsist_BNV140] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 874));
            bnsV1[FormViewSubsist_BNV141] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 918));
            // Indices 42 to 44 are the three 50×50 zoom buttons along the bottom; indices 45 and
            // 46 are the previous and next page buttons, which sit either side of the page counter
            // box at x = 1279.
            bnsV1[FormViewSubsist_BNV142] = new ImgBn("report_c1", new System.Drawing.Size(50, 50), new System.Drawing.Point(1046, 976));
            bnsV1[FormViewSubsist_BNV143] = new ImgBn("report_c2", new System.Drawing.Size(50, 50), new System.Drawing.Point(1098, 976));
            bnsV1[FormViewSubsist_BNV144] = new ImgBn("report_c3", new System.Drawing.Size(50, 50), new System.Drawing.Point(1150, 976));
            bnsV1[FormViewSubsist_BNV145] = new ImgBn("report_c4", new System.Drawing.Size(70, 38), new System.Drawing.Point(1208, 982));
            bnsV1[FormViewSubsist_BNV146] = new ImgBn("report_c5", new System.Drawing.Size(70, 38), new System.Drawing.Point(1340, 982));
            // Each button's tag is its own index as a string; BnAccV1 turns it back into the index
            // with Convert.ToInt32. A button registered with a different string would fall through
            // the switch or trigger another button's action.
            bnsV1[FormViewSubsist_BNV10].SetEvent(BnAccV1, FormViewSubsist_BNV10.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV10]);
            bnsV1[FormViewSubsist_BNV11].SetEvent(BnAccV1, FormViewSubsist_BNV11.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV11]);
            bnsV1[FormViewSubsist_BNV12].SetEvent(BnAccV1, FormViewSubsist_BNV12.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV12]);
            bnsV1[FormViewSubsist_BNV13].SetEvent(BnAccV1, FormViewSubsist_BNV13.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV13]);
            bnsV1[FormViewSubsist_BNV14].SetEvent(BnAccV1, FormViewSubsist_BNV14.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV14]);
            bnsV1[FormViewSubsist_BNV15].SetEvent(BnAccV1, FormViewSubsist_BNV15.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV15]);
            bnsV1[FormViewSubsist_BNV16].SetEvent(BnAccV1, FormViewSubsist_BNV16.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV16]);
            bnsV1[FormViewSubsist_BNV17].SetEvent(BnAccV1, FormViewSubsist_BNV17.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV17]);
            bnsV1[FormViewSubsist_BNV18].SetEvent(BnAccV1, FormViewSubsist_BNV18.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV18]);
            bnsV1[FormViewSubsist_BNV19].SetEvent(BnAccV1, FormViewSubsist_BNV19.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV19]);
            bnsV1[FormViewSubsist_BNV110].SetEvent(BnAccV1, FormViewSubsist_BNV110.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV110]);
            bnsV1[FormViewSubsist_BNV111].SetEvent(BnAccV1, FormViewSubsist_BNV111.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV111]);
            bnsV1[FormViewSubsist_BNV112].SetEvent(BnAccV1, FormViewSubsist_BNV112.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV112]);
            bnsV1[FormViewSubsist_BNV113].SetEvent(BnAccV1, FormViewSubsist_BNV113.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV113]);
            bnsV1[FormViewSubsist_BNV114].SetEvent(BnAccV1, FormViewSubsist_BNV114.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV114]);
            bnsV1[FormViewSubsist_BNV115].SetEvent(BnAccV1, FormViewSubsist_BNV115.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV115]);
            bnsV1[FormViewSubsist_BNV116].SetEvent(BnAccV1, FormViewSubsist_BNV116.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV116]);
            bnsV1[FormViewSubsist_BNV117].SetEvent(BnAccV1, FormViewSubsist_BNV117.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV117]);
            bnsV1[FormViewSubsist_BNV118].SetEvent(BnAccV1, FormViewSubsist_BNV118.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV118]);
            bnsV1[FormViewSubsist_BNV119].SetEvent(BnAccV1, FormViewSubsist_BNV119.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV119]);
            bnsV1[FormViewSubsist_BNV120].SetEvent(BnAccV1, FormViewSubsist_BNV120.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV120]);
            bnsV1[FormViewSubsist_BNV121].SetEvent(BnAccV1, FormViewSubsist_BNV121.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV121]);
            bnsV1[FormViewSubsist_BNV122].SetEvent(BnAccV1, FormViewSubsist_BNV122.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV122]);
            bnsV1[FormViewSubsist_BNV123].SetEvent(BnAccV1, FormViewSubsist_BNV123.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV123]);
            bnsV1[FormViewSubsist_BNV124].SetEvent(BnAccV1, FormViewSubsist_BNV124.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV124]);
            bnsV1[FormViewSubsist_BNV125].SetEvent(BnAccV1, FormViewSubsist_BNV125.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV125]);
            bnsV1[FormViewSubsist_BNV126].SetEvent(BnAccV1, FormViewSubsist_BNV126.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV126]);
            bnsV1[FormViewSubsist_BNV127].SetEvent(BnAccV1, FormViewSubsist_BNV127.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV127]);
            bnsV1[FormViewSubsist_BNV128].SetEvent(BnAccV1, FormViewSubsist_BNV128.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV128]);
            bnsV1[FormViewSubsist_BNV129].SetEvent(BnAccV1, FormViewSubsist_BNV129.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV129]);
            bnsV1[FormViewSubsist_BNV130].SetEvent(BnAccV1, FormViewSubsist_BNV130.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV130]);
            bnsV1[FormViewSubsist_BNV131].SetEvent(BnAccV1, FormViewSubsist_BNV131.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV131]);
            bnsV1[FormViewSubsist_BNV132].SetEvent(BnAccV1, FormViewSubsist_BNV132.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV132]);
            bnsV1[FormViewSubsist_BNV133].SetEvent(BnAccV1, FormViewSubsist_BNV133.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV133]);
            bnsV1[FormViewSubsist_BNV134].SetEvent(BnAccV1, FormViewSubsist_BNV134.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV134]);
            bnsV1[FormViewSubsist_BNV135].SetEvent(BnAccV1, FormViewSubsist_BNV135.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV135]);
            bnsV1[FormViewSubsist_BNV136].SetEvent(BnAccV1, FormViewSubsist_BNV136.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV136]);
            bnsV1[FormViewSubsist_BNV137].SetEvent(BnAccV1, FormViewSubsist_BNV137.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV137]);
            bnsV1[FormViewSubsist_BNV138].SetEvent(BnAccV1, FormViewSubsist_BNV138.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV138]);
            bnsV1[FormViewSubsist_BNV139].SetEvent(BnAccV1, FormViewSubsist_BNV139.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV139]);
            bnsV1[FormViewSubsist_BNV140].SetEvent(BnAccV1, FormViewSubsist_BNV140.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV140]);
            bnsV1[FormViewSubsist_BNV141].SetEvent(BnAccV1, FormViewSubsist_BNV141.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV141]);
            bnsV1[FormViewSubsist_BNV142].SetEvent(BnAccV1, FormViewSubsist_BNV142.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV142]);
            bnsV1[FormViewSubsist_BNV143].SetEvent(BnAccV1, FormViewSubsist_BNV143.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV143]);
            bnsV1[FormViewSubsist_BNV144].SetEvent(BnAccV1, FormViewSubsist_BNV144.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV144]);
            bnsV1[FormViewSubsist_BNV145].SetEvent(BnAccV1, FormViewSubsist_BNV145.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV145]);
            bnsV1[FormViewSubsist_BNV146].SetEvent(BnAccV1, FormViewSubsist_BNV146.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewSubsist_BNV146]);
            // ImgBnRun and ImgBnInit run only after every button has been registered through
            // ImgBnAdd.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();
            // Makes buttons 6 to 41 toggles, each XOR-linked to the other 35, so switching one on
            // switches the rest off. That is 36 × 35 = 1260 links; the j == own-position check
            // keeps a button from being linked to itself.
            for (int i = FormViewSubsist_BNV16; i < FormViewSubsist_BNV16 + 36; i++)
            {
                bnsV1[i].BackColor = System.Drawing.Color.Transparent;
                bnsV1[i].SetOnOff();
                for (int j = 0; j < 36; j++)
                {
                    if (i - FormViewSubsist_BNV16 == j)
                    {
                        continue;
                    }
                    bnsV1[i].AddXOR(bnsV1[FormViewSubsist_BNV16 + j]);
                }
            }
            // Buttons 0 and 3 have no action in BnAccV1 and are hidden before being added to the
            // form.
            bnsV1[FormViewSubsist_BNV10].Visible = false;
            bnsV1[FormViewSubsist_BNV13].Visible = false;
            Controls.Add(bnsV1[FormViewSubsist_BNV10]);
            Controls.Add(bnsV1[FormViewSubsist_BNV11]);
            Controls.Add(bnsV1[FormViewSubsist_BNV12]);
            Controls.Add(bnsV1[FormViewSubsist_BNV13]);
            Controls.Add(bnsV1[FormViewSubsist_BNV14]);
            Controls.Add(bnsV1[FormViewSubsist_BNV15]);
            Controls.Add(bnsV1[FormViewSubsist_BNV16]);
            Controls.Add(bnsV1[FormViewSubsist_BNV17]);
            Controls.Add(bnsV1[FormViewSubsist_BNV18]);
            Controls.Add(bnsV1[FormViewSubsist_BNV19]);
            Controls.Add(bnsV1[FormViewSubsist_BNV110]);
            Controls.Add(bnsV1[FormViewSubsist_BNV111]);
            Controls.Add(bnsV1[FormViewSubsist_BNV112]);
            Controls.Add(bnsV1[FormViewSubsist_BNV113]);
            Controls.Add(bnsV1[FormViewSubsist_BNV114]);
            Controls.Add(bnsV1[FormViewSubsist_BNV115]);
            Controls.Add(bnsV1[FormViewSubsist_BNV116]);
            Controls.Add(bnsV1[FormViewSubsist_BNV117]);
            Controls.Add(bnsV1[FormViewSubsist_BNV118]);
            Controls.Add(bnsV1[FormViewSubsist_BNV119]);
            Controls.Add(bnsV1[FormViewSubsist_BNV120]);
            Controls.Add(bnsV1[FormViewSubsist_BNV121]);
            Controls.Add(bnsV1[FormViewSubsist_BNV122]);
            Controls.Add(bnsV1[FormViewSubsist_BNV123]);
            Controls.Add(bnsV1[FormViewSubsist_BNV124]);
            Controls.Add(bnsV1[FormViewSubsist_BNV125]);
            Controls.Add(bnsV1[FormViewSubsist_BNV126]);
            Controls.Add(bnsV1[FormViewSubsist_BNV127]);
            Controls.Add(bnsV1[FormViewSubsist_BNV128]);
            Controls.Add(bnsV1[FormViewSubsist_BNV129]);
            Controls.Add(bnsV1[FormViewSubsist_BNV130]);
            Controls.Add(bnsV1[FormViewSubsist_BNV131]);
            Controls.Add(bnsV1[FormViewSubsist_BNV132]);
            Controls.Add(bnsV1[FormViewSubsist_BNV133]);
            Controls.Add(bnsV1[FormViewSubsist_BNV134]);
            Controls.Add(bnsV1[FormViewSubsist_BNV135]);
            Controls.Add(bnsV1[FormViewSubsist_BNV136]);
            Controls.Add(bnsV1[FormViewSubsist_BNV137]);
            Controls.Add(bnsV1[FormViewSubsist_BNV138]);
            Controls.Add(bnsV1[FormViewSubsist_BNV139]);
            Controls.Add(bnsV1[FormViewSubsist_BNV140]);
            Controls.Add(bnsV1[FormViewSubsist_BNV141]);
            Controls.Add(bnsV1[FormViewSubsist_BNV142]);
            Controls.Add(bnsV1[FormViewSubsist_BNV143]);
            Controls.Add(bnsV1[FormViewSubsist_BNV144]);
            Controls.Add(bnsV1[FormViewSubsist_BNV145]);
            Controls.Add(bnsV1[FormViewSubsist_BNV146]);
            // Only the inner txtBox of each TextBoxPro is added to Controls, and the wrapper is
            // kept in txsV1 for SetValueAndReadOnly calls.
            txsV1 = new TextBoxPro[2];
            // Title box, 480 px wide, above the jump columns at (1051, 42); MakePdfA5 fills it
            // with the report title.
            txsV1[FormViewSubsist_TXV10] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(480, 40), new System.Drawing.Point(1051, 42), System.Drawing.Color.FromArgb(255, 45, 45, 45), System.Drawing.Color.FromArgb(255, 226, 226, 226), 22, 1, false, false, 2, 20, 0, 0);
            // Page counter box, 60 px wide, between the previous and next buttons;
            // Renderer_DisplayRectangleChanged writes "page/total" into it.
            txsV1[FormViewSubsist_TXV11] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(60, 40), new System.Drawing.Point(1279, 991), System.Drawing.Color.FromArgb(255, 61, 68, 101), System.Drawing.Color.FromArgb(255, 232, 232, 232), 14, 1, true, false, 2, 6, 0, 0);
            Controls.Add(txsV1[FormViewSubsist_TXV10].txtBox);
            Controls.Add(txsV1[FormViewSubsist_TXV11].txtBox);
            // 設定事件
            txsV1[FormViewSubsist_TXV10].Init(0, "", KeyPressType.All, false, false);
            txsV1[FormViewSubsist_TXV11].Init(0, "", KeyPressType.All, false, false);

            // Hiding button 5, which jumps to the first cfgBns entry, and button 1, which prints,
            // leaves those actions reachable only from code.
            bnsV1[FormViewSubsist_BNV15].Visible = false;
            bnsV1[FormViewSubsist_BNV11].Visible = false;
        }
        /// <summary>
        /// Click handler shared by all buttons; t is the clicked button's index. Jump buttons
        /// follow the rule button index − 5 = ShowPage argument, so button 6 calls ShowPage(1) and
        /// button 41 calls ShowPage(36).
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormViewSubsist_BNV10:
                    break;
                case FormViewSubsist_BNV11:
                    ShowPrint();
                    break;
                case FormViewSubsist_BNV12:
                    SavePDF();
                    break;
                case FormViewSubsist_BNV13:
                    break;
                case FormViewSubsist_BNV14:
                    // Moves the form to x = 10000, outside the visible screen area, instead of
                    // closing it, so the instance and its loaded document stay alive for the next
                    // ShowWindow call, which resets the location.
                    Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormViewSubsist_BNV15:
                    ShowPage(FormViewSubsist_BNV10);
                    break;
                case FormViewSubsist_BNV16:
                    // Example: button 6 → ShowPage(1) → cfgBns[0] = 0, so the viewer opens the
                    // first page.
                    ShowPage(FormViewSubsist_BNV11);
                    break;
                case FormViewSubsist_BNV17:
                    // Example: button 7 → ShowPage(2) → cfgBns[1], which MakePDF set to 1 for the
                    // first PageInfos entry, so the viewer opens the second page.
                    ShowPage(FormViewSubsist_BNV12);
                    break;
                case FormViewSubsist_BNV18:
                    ShowPage(FormViewSubsist_BNV13);
                    break;
                case FormViewSubsist_BNV19:
                    ShowPage(FormViewSubsist_BNV14);
                    break;
                case FormViewSubsist_BNV110:
                    ShowPage(FormViewSubsist_BNV15);
                    break;
                case FormViewSubsist_BNV111:
                    ShowPage(FormViewSubsist_BNV16);
                    break;
                case FormViewSubsist_BNV112:
                    ShowPage(FormViewSubsist_BNV17);
                    break;
                case FormViewSubsist_BNV113:
                    ShowPage(FormViewSubsist_BNV18);
                    break;
                case FormViewSubsist_BNV114:
                    ShowPage(FormViewSubsist_BNV19);
                    break;
                case FormViewSubsist_BNV115:
                    ShowPage(FormViewSubsist_BNV110);
                    break;
                case FormViewSubsist_BNV116:
                    ShowPage(FormViewSubsist_BNV111);
                    break;
                case FormViewSubsist_BNV117:
                    ShowPage(FormViewSubsist_BNV112);
                    break;
                case FormViewSubsist_BNV118:
                    ShowPage(FormViewSubsist_BNV113);
                    break;
                case FormViewSubsist_BNV119:
                    ShowPage(FormViewSubsist_BNV114);
                    break;
                case FormViewSubsist_BNV120:
                    ShowPage(FormViewSubsist_BNV115);
                    break;
                case FormViewSubsist_BNV121:
                    ShowPage(FormViewSubsist_BNV116);
                    break;
                case FormViewSubsist_BNV122:
                    ShowPage(FormViewSubsist_BNV117);
                    break;
                case FormViewSubsist_BNV123:
                    ShowPage(FormViewSubsist_BNV118);
                    break;
                case FormViewSubsist_BNV124:
                    ShowPage(FormViewSubsist_BNV119);
                    break;
                case FormViewSubsist_BNV125:
                    ShowPage(FormViewSubsist_BNV120);
                    break;
                case FormViewSubsist_BNV126:
                    ShowPage(FormViewSubsist_BNV121);
                    break;
                case FormViewSubsist_BNV127:
                    ShowPage(FormViewSubsist_BNV122);
                    break;
                case FormViewSubsist_BNV128:
                    ShowPage(FormViewSubsist_BNV123);
                    break;
                case FormViewSubsist_BNV129:
                    ShowPage(FormViewSubsist_BNV124);
                    break;
                case FormViewSubsist_BNV130:
                    ShowPage(FormViewSubsist_BNV125);
                    break;
                case FormViewSubsist_BNV131:
                    ShowPage(FormViewSubsist_BNV126);
                    break;
                case FormViewSubsist_BNV132:
                    ShowPage(FormViewSubsist_BNV127);
                    break;
                case FormViewSubsist_BNV133:
                    ShowPage(FormViewSubsist_BNV128);
                    break;
                case FormViewSubsist_BNV134:
                    ShowPage(FormViewSubsist_BNV129);
                    break;
                case FormViewSubsist_BNV135:
                    ShowPage(FormViewSubsist_BNV130);
                    break;
                case FormViewSubsist_BNV136:
                    ShowPage(FormViewSubsist_BNV131);
                    break;
                case FormViewSubsist_BNV137:
                    ShowPage(FormViewSubsist_BNV132);
                    break;
                case FormViewSubsist_BNV138:
                    ShowPage(FormViewSubsist_BNV133);
                    break;
                case FormViewSubsist_BNV139:
                    ShowPage(FormViewSubsist_BNV134);
                    break;
                case FormViewSubsist_BNV140:
                    ShowPage(FormViewSubsist_BNV135);
                    break;
                case FormViewSubsist_BNV141:
                    ShowPage(FormViewSubsist_BNV136);
                    break;
                case FormViewSubsist_BNV142:
                    // The three zoom buttons map to reset-to-100%, zoom in and zoom out, in that
                    // order; see the three Show methods below.
                    ShowCenter();
                    break;
                case FormViewSubsist_BNV143:
                    ShowWidth();
                    break;
                case FormViewSubsist_BNV144:
                    ShowHeight();
                    break;
                case FormViewSubsist_BNV145:
                    // Renderer.Page is zero-based; on the first page (0) nothing happens.
                    int nowPage1 = pv1.Renderer.Page;
                    if (nowPage1 > 0)
                        pv1.Renderer.Page = nowPage1 - 1;
                    break;
                case FormViewSubsist_BNV146:
                    // Moves forward only while the current page is below the last index: with 5
                    // pages, page 4 is the last and the button does nothing there.
                    int nowPage2 = pv1.Renderer.Page;
                    int pageCount = pv1.Document.PageCount;
                    if (nowPage2 < pageCount - 1)
                        pv1.Renderer.Page = nowPage2 + 1;
                    break;
            }
        }

        /// <summary>
        /// Pressing Enter moves focus to the next tab-stop control inside nested containers,
        /// wrapping from the last control to the first.
        /// </summary>
        private void FormViewSubsist_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// The flag is raised before the handler is attached, so the first DisplayRectangleChanged
        /// after Load is consumed without writing the counter.
        /// </summary>
        private void FormViewSubsist_Load(object sender, EventArgs e)
        {
            pdfLoding = true;
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        /// <summary>
        /// Keeps the page counter in sync with the viewer; any scroll, zoom or page change that
        /// alters the display rectangle refreshes it.
        /// </summary>
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            // Consumes one event and clears the flag, so every later event updates the counter.
            if (pdfLoding == true)
            {
                pdfLoding = false;
                return;
            }

            // Without a loaded document, PageCount cannot be read, so the counter is left as it
            // is. Page is zero-based, so the third of 10 pages shows as "3/10".
            if (pv1.Document == null) return;

            // 取得目前頁數
            txsV1[FormViewSubsist_TXV11].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
        }
        /// <summary>
        /// Saves the document already shown in pv1, not a freshly generated one, through a save
        /// dialog that opens in a per-year, per-month folder under a configured root.
        /// </summary>
        private void SavePDF()
        {
            SaveFileDialog sfdlg = new SaveFileDialog();

            // Folder chain root\cfgapp[3]\year\month, where the year and month come from the
            // report date in datMains[0].
            string Path2 = GlobalState.cfgapp[FormViewSubsist_BNV112];
            string Path3 = Path2 + "\\" + GlobalState.cfgapp[3];
            string Path4 = Path3 + "\\" + SqlFunc.TimeToRocY(datMains[0]).ToString();
            string Path5 = Path4 + "\\" + SqlFunc.TimeToM(datMains[0]).ToString();
            // Subfolders are created only when the configured root already exists; otherwise the
            // dialog opens in its default directory and no folders are made.
            if (Directory.Exists(Path2))
            {
                if (!Directory.Exists(Path3)) Directory.CreateDirectory(Path3);
                if (!Directory.Exists(Path4)) Directory.CreateDirectory(Path4);
                if (!Directory.Exists(Path5)) Directory.CreateDirectory(Path5);

                sfdlg.InitialDirectory = Path5;
            }

            // The file name joins datMains[3], the fixed report label, the report month from
            // datMains[0] and, in brackets, the value from GetRocYMDForFile.
            sfdlg.FileName = datMains[3] + "預支款報表" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月份[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            sfdlg.Title = "選擇存檔位置";// 設定對話框標題
            sfdlg.Filter = "PDF Files (*.pdf)|*.*";// 設定檔案類別顯示於對話方塊的「另存新檔」類型

            // Cancelling the dialog writes nothing.
            if (sfdlg.ShowDialog() == DialogResult.OK)
            {
                string filePath = sfdlg.FileName;

                pv1.Document.Save(filePath);
            }
        }
        /// <summary>
        /// Must run before any PDF builder or SavePDF, because it sets idxNow and datMains, which
        /// they read; returns MakePDF's result, which is always 1.
        /// </summary>
        private int SetInfo(int idx)
        {
            idxNow = idx;
            datMains = SqliteFunc.GetPdfSubsistMain(idxNow);

            int k = MakePDF();

            return k;
        }
        /// <summary>
        /// Subtracts one before the lookup, because BnAccV1 passes button index − 5 while cfgBns
        /// keys start at 0. Example: ShowPage(3) reads cfgBns[2] = 2 and opens the third page. A
        /// key not present in cfgBns raises KeyNotFoundException.
        /// </summary>
        private void ShowPage(int ptype)
        {
            ptype = ptype - 1;

            pv1.Renderer.Page = cfgBns[ptype];
        }
        /// <summary>
        /// Prints through the Windows print dialog using a PrintDocument built from the loaded PDF;
        /// "current page" is turned off in the dialog, and printing starts only on OK.
        /// </summary>
        private void ShowPrint()
        {
            PrintDialog printDialog = new PrintDialog();

            printDialog.AllowCurrentPage = false;
            printDialog.Document = pv1.Document.CreatePrintDocument();

            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDialog.Document.Print();
            }
        }
        /// <summary>
        /// Resets the viewer to 100% zoom.
        /// </summary>
        private void ShowCenter()
        {
            pv1.Renderer.Zoom = 1d;
        }
        /// <summary>
        /// Zooms in one step through the renderer's ZoomIn.
        /// </summary>
        private void ShowWidth()
        {
            pv1.Renderer.ZoomIn();
        }
        /// <summary>
        /// Zooms out one step through the renderer's ZoomOut.
        /// </summary>
        private void ShowHeight()
        {
            pv1.Renderer.ZoomOut();
        }
        /// <summary>
        /// Rebuilds the whole report: it shows the loading window, generates the PDF into memory,
        /// loads it into pv1, then relabels the jump buttons and rebuilds cfgBns from
        /// PdfVars.PageInfos before showing the form. It always returns 1.
        /// </summary>
        private int MakePDF()
        {
            FormLoading.ShowWindow();
            // Blocks the UI thread for 100 ms right after the loading window is shown and before
            // the long generation step.
            Thread.Sleep(100);

            PdfVars.Init();
            // The type numbers 5 and 6 match the numbers passed to PageVars in the two page
            // sections of MakePdfA5.
            PdfVars.SetType(new int[] { 5, 6 });

            int trueCn = 0;
            int count = 0;
            // Cleared first because Dictionary.Add throws on a duplicate key, and every render
            // adds keys 0..count again.
            cfgBns.Clear();

            // MakePdfA5 also writes the title text box and reads idxNow and datMains, so SetInfo's
            // assignments must come before this call.
            QuestPDF.Fluent.Document pdfObj1 = MakePdfA5();

            var stream = new MemoryStream();
            // Wraps the single document in a MergedDocument, which produces one PDF from the array
            // of documents.
            MergedDocument mdgo = new MergedDocument(DocumentMetadata.Default, new IDocument[] { pdfObj1 });

            mdgo.GeneratePdf(stream);
            // The viewer loads from the memory stream that GeneratePdf has just written.
            pv1.Document = PdfiumViewer.PdfDocument.Load(stream);

            // All 36 jump buttons are hidden first, so buttons beyond this report's entry count
            // stay hidden after a smaller report replaces a larger one.
            for (int i = FormViewSubsist_BNV16; i < FormViewSubsist_BNV16 + 36; i++)
            {
                bnsV1[i].Visible = false;
            }
            // Key 0 → page 0 serves the first jump button: ShowPage(1) looks up key 0.
            cfgBns.Add(FormViewSubsist_BNV10, FormViewSubsist_BNV10);

            // PdfVars.PageInfos is read only after GeneratePdf has run. Each entry labels the next
            // jump button in order: entry 1 labels button 6, entry 2 labels button 7, and so on.
            foreach (string item in PdfVars.PageInfos)
            {
                trueCn++;
                // Caps the buttons at 36; trueCn is incremented before this check, so it still
                // counts the entry at which the loop stops.
                if (count >= 36) break;

                bnsV1[FormViewSubsist_BNV16 + count].SetLabelText(item);
                bnsV1[FormViewSubsist_BNV16 + count].Visible = true;
                ++count;

                // With count and trueCn both advancing by one per entry, this stores n → n. After
                // three entries, cfgBns is {0:0, 1:1, 2:2, 3:3}, and button 6 + k opens zero-based
                // page k.
                cfgBns.Add(count, trueCn);
            }



            FormLoading.HideWindow();

            // The form is positioned and shown here even when MakePDF is not reached through
            // ShowWindow.
            Location = posMain;
            Show();
            BringToFront();
            return 1;
        }

        /// <summary>
        /// Builds a single cover page with a background image stretched to fill the page. Blank
        /// spacer items of 145, 190 and 390 pt place three centred lines vertically: cfgapp[3] with
        /// the committee label, the report month, and cfgapp[2].
        /// </summary>
        QuestPDF.Fluent.Document MakePDfTitle()
        {
            QuestPDF.Fluent.Document dg1 = Document.Create(document =>
            {
                document.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // The background image path is resolved under GlobalState.HtmlPathRoot, and
                    // FitUnproportionally stretches the image to the page without keeping its
                    // aspect ratio.
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
                    page.Content().Column(x =>
                    {
                        x.Item().Height(145.0f).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontColor("#000000").FontSize(24);
                        x.Item().Height(190.0f).Text("");
                        // FormViewSubsist_TXV10 is 0, so this reads the same report date as
                        // datMains[0].
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(datMains[FormViewSubsist_TXV10]) + "份").FontColor("#175160").FontSize(26);
                        x.Item().Height(390.0f).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontColor("#000000").FontSize(24);
                    });
                });
            });

            return dg1;
        }
        /// <summary>
        /// 預支款明細表
        /// </summary>
        /// <returns></returns>
        QuestPDF.Fluent.Document MakePdfA5()
        {
            // GetPdfSubsistDat fills the rows and, through the ref array, four totals; only
            // sums[0] is printed, in the total row. Each row needs at least six fields, because
            // data[0] to data[5] are read below.
            int[] sums = new int[4];
            List<string[]> dats = SqliteFunc.GetPdfSubsistDat(idxNow, ref sums);
            // Writes the title box as a side effect of building the document: "<report month>
            // <datMains[3]>" followed by the fixed report label.
            txsV1[FormViewSubsist_TXV10].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(datMains[FormViewSubsist_TXV10]) + " " + datMains[3] + "預支款報表");
            // Two page sections: a detail table that flows over as many pages as the rows need,
            // then a page holding a single bordered box for pasting receipts.
            QuestPDF.Fluent.Document dg1 = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Column(column =>
                    {
                        // The same number, 5, is passed to PdfVars.SetType in MakePDF.
                        column.Item().Dynamic(new PageVars("預支款明細表", 5));
                        // SkipOnce leaves out the 50 pt spacer on the first page of this section
                        // and keeps it on every later page, so continuation pages get room under
                        // the header.
                        column.Item().SkipOnce().Height(50.0f);
                    });
                    page.Content().Column(x =>
                    {
                        x.Item().Padding(10.0f).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(datMains[FormViewSubsist_TXV10]) + " " + datMains[3] + "預支款明細表").FontSize(20);
                        // The accounting period runs from datMains[1] to datMains[2], each
                        // formatted by TimeToRocYMD.
                        x.Item().PaddingRight(10.0f).AlignRight().Text("帳務期間：" + SqlFunc.TimeToRocYMD(datMains[1]) + " - " + SqlFunc.TimeToRocYMD(datMains[2])).FontSize(10);

                        x.Item().PaddingHorizontal(10.0f).Table((table) =>
                        {
                            // Seven relative columns summing to 28 units; the description column
                            // gets 11/28 of the table width, about 39%.
                            table.ColumnsDefinition(column =>
                            {
                                column.RelativeColumn(2);
                                column.RelativeColumn(2);
                                column.RelativeColumn(4);
                                column.RelativeColumn(11);
                                column.RelativeColumn(3);
                                column.RelativeColumn(3);
                                column.RelativeColumn(3);
                            });

                            // Caption row spanning all seven columns.
                            table.Cell().ColumnSpan(7).Border(0.25f).BorderColor("#000000").Padding(5).AlignCenter().Text("預支金額").FontSize(12);

                            // Header row; QuestPDF places cells left to right and wraps every
                            // seven cells, so each row below must add exactly seven cells or the
                            // columns shift.
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Padding(3).AlignCenter().AlignMiddle().Text("項次").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("日期").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("單據").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("支出項目").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("收入").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("支出").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("備註").FontSize(10);

                            // Seven cells per row: data[0] to data[5] fill the first six columns,
                            // and the remarks column is always blank.
                            foreach (var data in dats)
                            {
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(data[0]).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(data[1]).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Text(data[2]).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingVertical(5).PaddingLeft(5).Text(data[3]).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text(data[4]).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text(data[5]).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text("").Bold().FontSize(12);
                            }
                            //===============================
                            table.Cell().ColumnSpan(5).Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignRight().AlignMiddle().Padding(5).Text("合計     ").FontSize(12);
                            // The total row is a 5-column label plus this cell and the next one,
                            // seven cells in all, so sums[0] lands under the sixth column, which
                            // is headed expense.
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text(SqlFunc.GetNumTag(sums[0])).Bold().FontSize(12);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text("").Bold().FontSize(12);
                            //---------------------------------------------------------------------
                            table.Cell().ColumnSpan(5).Border(0.0f).AlignRight().AlignMiddle().Padding(5).Text("製表：").FontSize(12);
                            table.Cell().Border(0.0f).Text("");
                            table.Cell().Border(0.0f).Text("");
                        });
                    });
                    page.Footer().Padding(10.0f).Text("");
                });
                // Second section with its own header; its content is one bordered table cell.
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Column(x =>
                    {
                        // The same number, 6, is passed to PdfVars.SetType in MakePDF.
                        x.Item().Dynamic(new PageVars("預支款單據黏存單", 6));
                        x.Item().Padding(10.0f).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(datMains[FormViewSubsist_TXV10]) + " " + datMains[3] + "預支款單據黏存單").FontSize(20);
                    });
                    page.Content().Column(x =>
                    {
                        x.Item().PaddingHorizontal(10.0f).PaddingBottom(10.0f).Border(0.25f).BorderColor("#000000").Table(table =>
                        {
                            table.ColumnsDefinition(column =>
                            {
                                column.RelativeColumn(1);
                            });

                            table.Cell().Row(row =>
                            {
                                // ExtendVertical stretches the row to the remaining height of the
                                // page, so the bordered box fills the space left below the header.
                                row.RelativeItem(1).Padding(10).ExtendVertical();
                            });
                        });
                    });
                    page.Footer().Padding(10.0f).Text("");
                });
            });

            return dg1;
        }
        /// <summary>
        /// 零用金單據黏存單
        /// </summary>
        /// <returns></returns>
        QuestPDF.Fluent.Document MakePdfA6()
        {
            // Builds a numbered pasting sheet: a two-column table of numbered rows with page
            // breaks, followed by a bordered box that stretches to the end of the page.
            QuestPDF.Fluent.Document dg1 = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Column(x =>
                    {
                        // Header type 6, the same as the pasting page in MakePdfA5.
                        x.Item().Dynamic(new PageVars("零用金單據黏存單", 6));
                        x.Item().Padding(10.0f).Text("");
                        x.Item().AlignCenter().Text("XXX社區111年12月 零用金單據黏存單").FontSize(20);
                    });
                    //==============================
                    page.Content().Column(x =>
                    {
                        // A narrow number column (1) beside a wide blank column (16).
                        x.Item().PaddingHorizontal(10.0f).Table(table =>
                        {
                            table.ColumnsDefinition(column =>
                            {
                                column.RelativeColumn(1);
                                column.RelativeColumn(16);
                            });

                            int trueCn = 0;
                            // FormViewSubsist_BNV140 is used here as the number 40, so rows are
                            // numbered 1 to 39.
                            for (int kk = 1; kk < FormViewSubsist_BNV140; kk++)
                            {
                                table.Cell().Border(0.25f).BorderColor("#bdbdbd").MinHeight(25).AlignCenter().AlignMiddle().Text(kk.ToString()).Bold().FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#bdbdbd").Text("");

                                ++trueCn;

                                // FormViewSubsist_BNV130 is used as the number 30. After every 30
                                // rows, a 2-column cell inserts a page break and the counter
                                // resets: rows 1–30 are on the first page and rows 31–39 on the
                                // next.
                                if (trueCn >= FormViewSubsist_BNV130)
                                {
                                    table.Cell().ColumnSpan(2).PageBreak();
                                    trueCn = 0;
                                }
                            }
                        });

                        x.Item().PaddingHorizontal(10.0f).PaddingBottom(10.0f).Border(1.0f).BorderColor("#bdbdbd").Table(table =>
                        {
                            table.ColumnsDefinition(column =>
                            {
                                column.RelativeColumn(1);
                            });

                            table.Cell().Row(row =>
                            {
                                // ExtendVertical makes the closing box take all space left on its
                                // page.
                                row.RelativeItem(1).Padding(10).ExtendVertical();
                            });
                        });
                    });
                });
            });

            return dg1;
        }
        /// <summary>
        /// 現金簽收單
        /// </summary>
        /// <returns></returns>
        QuestPDF.Fluent.Document MakePdfA7()
        {
            // One receipt page per outlayM entry, in ascending key order, skipping entries whose
            // field [7] is not "0".
            QuestPDF.Fluent.Document dg1 = Document.Create(container =>
            {
                foreach (var p in outlayM.OrderBy(i => i.Key))
                {
                    int n = p.Key;
                    // mDat is declared inside the loop body, so each page lambda captures its own
                    // row, not the last one.
                    string[] mDat = outlayM[n];

                    // The comparison is an exact string match: "0" prints, while values such as
                    // "00" or "" are skipped.
                    if (mDat[7] != "0") continue;

                    container.Page(page =>
                    {
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Text(x =>
                        {
                            // Header type 7 for these pages.
                            x.Element().Dynamic(new PageVars("現金簽收單", 7));
                        });

                        page.Footer().Column(x =>
                        {
                            x.Item().AlignCenter().Text("裁切線").FontSize(10);
                            // Draws a 1 pt dashed line across the footer with SkiaSharp, under the
                            // "cutting line" label.
                            x.Item().Height(1).Canvas((canvas, space) =>
                            {
                                // Stroke width equals the 1 pt canvas height, and the dash array
                                // {1, 3} draws 1 unit and leaves a 3 unit gap, repeating.
                                SKPaint skPaint = new SKPaint
                                {
                                    StrokeWidth = space.Height,
                                    PathEffect = SKPathEffect.CreateDash(new float[] { 1, 3 }, 0)
                                };
                                canvas.DrawLine(0, 0, space.Width, 0, skPaint);
                            });

                            x.Item().AlignCenter().Text(" ").FontSize(10);
                            // Date row in four columns, 4:3:3:3: a label followed by blank year,
                            // month and day fields, inset 180 pt on each side.
                            x.Item().PaddingHorizontal(180.0f).Table(handler =>
                            {
                                handler.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(4);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                });

                                handler.Cell().ColumnSpan(4).Border(0.0f).AlignCenter().Text("現 金 簽 收 單").FontSize(20);
                                // Two 1 pt rules, each in its own 3 pt cell, form a double line
                                // under the form title.
                                handler.Cell().ColumnSpan(4).Border(0.0f).Height(3.0f).LineHorizontal(1.0f).LineColor("#616161");
                                handler.Cell().ColumnSpan(4).Border(0.0f).Height(3.0f).LineHorizontal(1.0f).LineColor("#616161");
                                handler.Cell().Border(0.0f).PaddingVertical(5.0f).Text("領款日期：").FontSize(14);
                                handler.Cell().Border(0.0f).PaddingVertical(5.0f).AlignRight().Text("年").FontSize(14);
                                handler.Cell().Border(0.0f).PaddingVertical(5.0f).AlignRight().Text("月").FontSize(14);
                                handler.Cell().Border(0.0f).PaddingVertical(5.0f).AlignRight().Text("日").FontSize(14);
                            });

                            // Two-column detail table, 1:4: a label cell followed by a value cell,
                            // five rows in all.
                            x.Item().PaddingTop(5.0f).PaddingHorizontal(80.0f).Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(4);
                                });
                                //===
                                table.Cell().Border(1.0f).AlignMiddle().AlignCenter().Padding(10.0f).Text("項目").FontSize(16);
                                table.Cell().Border(1.0f).AlignMiddle().AlignLeft().Padding(10.0f).Text(mDat[1]).FontSize(16);
                                //===
                                table.Cell().Border(1.0f).AlignMiddle().AlignCenter().Padding(10.0f).Text("領款內容").FontSize(16);
                                table.Cell().Border(1.0f).AlignMiddle().AlignLeft().Padding(10.0f).Text(mDat[2]).FontSize(16);
                                //===
                                table.Cell().Border(1.0f).AlignMiddle().AlignCenter().Padding(10.0f).Text("金額").FontSize(16);
                                // The amount is built from three text spans, and only the
                                // converted value from GetCNum(mDat[3]) with its unit is
                                // underlined.
                                table.Cell().Border(1f).AlignMiddle().AlignLeft().Padding(10.0f).Text((TextDescriptor text) =>
                                {
                                    text.Span("新台幣 ").FontSize(16);
                                    text.Span(SqlFunc.GetCNum(mDat[3]) + "元").Underline().FontSize(16);
                                    text.Span(" 整").FontSize(16);
                                });
                                //===
                                table.Cell().Border(1.0f).AlignMiddle().AlignCenter().Padding(10.0f).Text("領款人").FontSize(16);
                                // The signature cell is 80 pt tall, and the 50 pt top padding
                                // pushes the "(signature)" mark toward the bottom of the cell.
                                table.Cell().Border(1.0f).AlignRight().Height(80.0f).Padding(5.0f).PaddingTop(50.0f).Text("(簽章)").FontSize(12);
                                //===
                                table.Cell().Border(1f).AlignMiddle().AlignCenter().Padding(10.0f).Text("備註").FontSize(16);
                                table.Cell().Border(1f).AlignMiddle().AlignCenter().Padding(10.0f).Text("").FontSize(16);
                            });

                            x.Item().AlignCenter().Text("本簽收單請於廠商簽領完畢後，貼回傳票以作憑證。").FontSize(10);
                            x.Item().PaddingVertical(20.0f);
                        });
                    });
                }
            });

            return dg1;
        }
        /// <summary>
        /// Splits an integer into eight digit slots aligned to the right, with empty strings where
        /// there is no digit. Example: "1234" → "XXXX1234" → ["", "", "", "", "1", "2", "3", "4"].
        /// </summary>
        string[] GetListNum(string numberString)
        {
            // Parsing removes leading zeros ("0042" becomes "42"). Non-numeric text throws
            // FormatException, values outside the Int32 range throw OverflowException, and null
            // becomes "0".
            numberString = Convert.ToInt32(numberString).ToString();
            string[] spl = new string[8];
            for (int i = 0; i < 8; i++)
            {
                spl[i] = "";
            }

            // Pads on the left with "X" markers up to eight characters. With more than eight
            // digits, cutLen is negative, nothing is added, and the loop below reads only the
            // first eight characters.
            int cutLen = 8 - numberString.Length;
            for (int i = 0; i < cutLen; i++)
            {
                numberString = "X" + numberString;
            }

            // Any character that is not a marker is copied, so "-5" gives "-" in slot 6 and "5" in
            // slot 7.
            for (int i = 0; i < 8; i++)
            {
                if (numberString.Substring(i, 1) != "X")
                {
                    spl[i] = numberString.Substring(i, 1);
                }
            }

            return spl;
        }

        #region ===========
        /// <summary>
        /// Designer container for components; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Releases the designer components only on an explicit dispose, then lets the base Form
        /// release the window and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the 1000×1000 viewer at (10, 10) and sets up a borderless 1667×1040 form that is
        /// hidden from the taskbar and placed manually; it also attaches the Load handler that arms
        /// the page counter's skip flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.pv1 = new PdfiumViewer.PdfViewer();
            this.SuspendLayout();
            // 
            // pv1
            // 
            this.pv1.Location = new System.Drawing.Point(10, 10);
            this.pv1.Name = "pv1";
            this.pv1.Size = new System.Drawing.Size(1000, 1000);
            this.pv1.TabIndex = 0;
            // 
            // FormViewPCash
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImage = global::TalmeRio.Properties.Resources.report_back1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1667, 1040);
            this.Controls.Add(this.pv1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormViewPCash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormViewPCash";
            this.Load += new System.EventHandler(this.FormViewSubsist_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
