/*
 * Builds an income report as a PDF with QuestPDF and shows it in a PdfiumViewer control on a
 * borderless 1667 × 1040 window. ShowWindow passes a record index to SetInfo, which loads the main
 * record, writes the title box and calls MakePDF. MakePDF gets the page content from MakePdfA1,
 * renders it into memory and loads it into the viewer. It then labels up to 36 section buttons and
 * records in cfgBns the page each one opens. Every image button sends its own index to BnAccV1,
 * which prints, saves, hides the window, jumps to a section, zooms or steps pages. SavePDF and the
 * page counter rely on datMains, tns and the viewer document left by the last build, so they work
 * only after a report has been made.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfiumViewer;
using QuestPDF.Fluent;
using TalmeRio.Properties;


namespace TalmeRio
{
    public class FormViewInComeDay : Form
    {
        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed instance of
        /// this form and stays null until one has been built.
        /// </summary>
        public static FormViewInComeDay Core = null;
        /// <summary>
        /// Record index last passed to SetInfo. MakePdfA1 reads it for its per-record queries, so
        /// it must be set before MakePDF runs.
        /// </summary>
        int idxNow = 0;

        /// <summary>
        /// Fields of the main record from SqliteFunc.GetPdfInComeMain. Element 0 is the date behind
        /// the title box, the report headings, the save folders and the file name. Elements 1 and 2
        /// bound the accounting period printed on the daily report page.
        /// </summary>
        string[] datMains;
        /// <summary>
        /// Set from element 12 of the record that MakePdfA1 loads and used in the saved file name,
        /// so SavePDF always uses the value from the last report that was built.
        /// </summary>
        string tns;
        /// <summary>
        /// Adds the composited extended window style. Windows then paints the form and all its
        /// child controls bottom to top with double buffering, which keeps the many overlapping
        /// image buttons from flickering when they repaint together.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// All 47 image buttons, indexed by the BNV constants. 0 to 4 form the column at the right
        /// edge, and 5 is a wide button that SetInfo hides. 6 to 41 are the 36 section buttons in
        /// two columns, and 42 to 46 control zoom and paging.
        /// </summary>
        ImgBn[] bnsV1;
        /// <summary>
        /// Two text boxes: element 0 shows the report title, and element 1 shows the current page
        /// and the page count between the previous and next buttons.
        /// </summary>
        TextBoxPro[] txsV1;

        /// <summary>
        /// Button indices 0 to 46. Each value is a slot in bnsV1 and also the text handed back to
        /// BnAccV1. In a few places (button size, loop bounds, array indexes) a constant is used
        /// only as a plain number.
        /// </summary>
        private const int FormViewInComeDay_BNV10 = 0;
        private const int FormViewInComeDay_BNV11 = 1;
        private const int FormViewInComeDay_BNV12 = 2;
        private const int FormViewInComeDay_BNV13 = 3;
        private const int FormViewInComeDay_BNV14 = 4;
        private const int FormViewInComeDay_BNV15 = 5;
        private const int FormViewInComeDay_BNV16 = 6;
        private const int FormViewInComeDay_BNV17 = 7;
        private const int FormViewInComeDay_BNV18 = 8;
        private const int FormViewInComeDay_BNV19 = 9;
        private const int FormViewInComeDay_BNV110 = 10;
        private const int FormViewInComeDay_BNV111 = 11;
        private const int FormViewInComeDay_BNV112 = 12;
        private const int FormViewInComeDay_BNV113 = 13;
        private const int FormViewInComeDay_BNV114 = 14;
        private const int FormViewInComeDay_BNV115 = 15;
        private const int FormViewInComeDay_BNV116 = 16;
        private const int FormViewInComeDay_BNV117 = 17;
        private const int FormViewInComeDay_BNV118 = 18;
        private const int FormViewInComeDay_BNV119 = 19;
        private const int FormViewInComeDay_BNV120 = 20;
        private const int FormViewInComeDay_BNV121 = 21;
        private const int FormViewInComeDay_BNV122 = 22;
        private const int FormViewInComeDay_BNV123 = 23;
        private const int FormViewInComeDay_BNV124 = 24;
        private const int FormViewInComeDay_BNV125 = 25;
        private const int FormViewInComeDay_BNV126 = 26;
        private const int FormViewInComeDay_BNV127 = 27;
        private const int FormViewInComeDay_BNV128 = 28;
        private const int FormViewInComeDay_BNV129 = 29;
        private const int FormViewInComeDay_BNV130 = 30;
        private const int FormViewInComeDay_BNV131 = 31;
        private const int FormViewInComeDay_BNV132 = 32;
        private const int FormViewInComeDay_BNV133 = 33;
        private const int FormViewInComeDay_BNV134 = 34;
        private const int FormViewInComeDay_BNV135 = 35;
        private const int FormViewInComeDay_BNV136 = 36;
        private const int FormViewInComeDay_BNV137 = 37;
        private const int FormViewInComeDay_BNV138 = 38;
        private const int FormViewInComeDay_BNV139 = 39;
        private const int FormViewInComeDay_BNV140 = 40;
        private const int FormViewInComeDay_BNV141 = 41;
        private const int FormViewInComeDay_BNV142 = 42;
        private const int FormViewInComeDay_BNV143 = 43;
        private const int FormViewInComeDay_BNV144 = 44;
        private const int FormViewInComeDay_BNV145 = 45;
        private const int FormViewInComeDay_BNV146 = 46;

        /// <summary>
        /// Indices into txsV1: 0 is the title box and 1 is the page counter.
        /// </summary>
        private const int FormViewInComeDay_TXV10 = 0;
        private const int FormViewInComeDay_TXV11 = 1;

        /// <summary>
        /// Viewer that holds the generated PDF. Paging, zoom, printing and saving all act on its
        /// Renderer and Document.
        /// </summary>
        private PdfViewer pv1;

        /// <summary>
        /// Where the form sits when shown. Hiding is done by moving the form to x = 10000 rather
        /// than closing it, so the same instance and viewer are reused on the next ShowWindow.
        /// </summary>
        private Point posMain = new Point(126, 0);
        /// <summary>
        /// Maps a section slot to a zero-based viewer page, where slot k belongs to button 6 + k.
        /// MakePDF adds 0 → 0 and then one entry per labeled button, with the value growing in step
        /// with the key. With three section labels it holds {0:0, 1:1, 2:2, 3:3}, so button 8 (slot
        /// 2) opens page 2.
        /// </summary>
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();

        /// <summary>
        /// Set for the duration of ShowWindow, so a second call that arrives while a report is
        /// being built returns at once.
        /// </summary>
        bool making = false;
        /// <summary>
        /// Raised in the Load handler so that Renderer_DisplayRectangleChanged skips the first
        /// display change it receives.
        /// </summary>
        bool pdfLoding = false;

        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so pv1 exists before anything else touches it. Then this
        /// instance is stored in Core and the configured scaling factor is applied. InitV1 comes
        /// last and creates the buttons and text boxes on top of the viewer.
        /// </summary>
        public FormViewInComeDay()
        {
            InitializeComponent();
            Core = this;
            // AutoScaleMode is Dpi (set in InitializeComponent), so these dimensions are the
            // design-time DPI that WinForms compares with the current DPI when it scales the form.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }
        /// <summary>
        /// Entry point for showing the report for record idx. When ATLock.CheckLocal(true) returns
        /// false, it shows ATLock.msg in an alert and builds nothing. While a previous call is
        /// still building, it returns immediately.
        /// </summary>
        public void ShowWindow(int idx = 0)
        {
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true); return;
            }
            if (making) { return; }
            making = true;
            // Builds and loads the report. MakePDF already brings the form into view at its end,
            // and the lines below position it again after hiding two buttons.
            int gtot = SetInfo(idx);
            if (gtot < 0) { making = false; }
            // Buttons 0 and 3 are hidden on every show, although InitV1 added them to the form as
            // visible controls.
            bnsV1[FormViewInComeDay_BNV10].Visible = false;
            bnsV1[FormViewInComeDay_BNV13].Visible = false;
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            // Cleared on every path that gets past the guards, so the next ShowWindow call can
            // build again.
            making = false;
        }
        /// <summary>
        /// Creates the 47 image buttons at fixed pixel positions and wires each to BnAccV1 with its
        /// own index. It registers them with ResBox, links the section buttons as a mutually
        /// exclusive group, adds everything to the form and builds the two text boxes.
        /// </summary>
        private void InitV1()
        {
            bnsV1 = new ImgBn[47];
            // ResBox is cleared before this form registers its buttons. ImgBnRun and ImgBnInit are
            // called further down, only after all 47 ImgBnAdd calls.
            ResBox.Clear();

            // FormViewInComeDay_BNV16 is 6, so these buttons are 6 × 15 = 90 pixels square.
            bnsV1[0] = new ImgBn("report_a1", new Size(FormViewInComeDay_BNV16 * 15, FormViewInComeDay_BNV16 * 15), new Point(1561, 16));
            bnsV1[1] = new ImgBn("report_a2", new Size(FormViewInComeDay_BNV16 * 15, FormViewInComeDay_BNV16 * 15), new Point(1561, 121));
            bnsV1[2] = new ImgBn("report_a4", new Size(FormViewInComeDay_BNV16 * 15, FormViewInComeDay_BNV16 * 15), new Point(1561, 226));
            bnsV1[3] = new ImgBn("report_a6", new Size(FormViewInComeDay_BNV16 * 15, FormViewInComeDay_BNV16 * 15), new Point(1561, 829));
            bnsV1[4] = new ImgBn("report_a7", new Size(FormViewInComeDay_BNV16 * 15, FormViewInComeDay_BNV16 * 15), new Point(1561, 934));
            // Wide button 5 sits just above the two columns of section buttons. SetInfo hides it
            // each time a report is set.
            bnsV1[5] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120));

            // Section buttons 6 to 23 form the left column at x = 1046, and 24 to 41 form the
            // right column at x = 1296. Each starts at y = 170 and steps 44 pixels down, so both
            // columns hold 18 buttons and end at y = 918.
            bnsV1[6] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170));
            bnsV1[7] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214));
            bnsV1[8] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258));
            bnsV1[9] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302));
            bnsV1[10] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346));

            bnsV1[FormViewInComeDay_BNV111] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390));
            bnsV1[12] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434));
            bnsV1[13] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478));
            bnsV1[14] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522));
            bnsV1[15] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566));

            bnsV1[16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610));
            bnsV1[17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654));
            bnsV1[18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698));
            bnsV1[19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742));
            bnsV1[20] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786));

            bnsV1[21] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830));
            bnsV1[22] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874));
            bnsV1[23] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918));
            bnsV1[24] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170));
            bnsV1[25] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214));

            bnsV1[26] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258));
            bnsV1[27] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302));
            bnsV1[28] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346));
            bnsV1[29] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390));
            bnsV1[FormViewInComeDay_BNV130] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434));

            bnsV1[FormViewInComeDay_BNV131] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478));
            bnsV1[FormViewInComeDay_BNV132] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522));
            bnsV1[FormViewInComeDay_BNV133] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566));
            bnsV1[FormViewInComeDay_BNV134] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610));
            bnsV1[FormViewInComeDay_BNV135] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654));

            bnsV1[FormViewInComeDay_BNV136] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698));
            bnsV1[FormViewInComeDay_BNV137] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742));
            bnsV1[FormViewInComeDay_BNV138] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786));
            bnsV1[FormViewInComeDay_BNV139] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830));
            bnsV1[FormViewInComeDay_BNV140] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874));

            bnsV1[FormViewInComeDay_BNV141] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918));

            // Buttons 42 to 44 change zoom, and 45 and 46 step pages. The 60-pixel page counter
            // made below fits exactly between 45, which ends at x = 1278, and 46, which starts at
            // x = 1340.
            bnsV1[FormViewInComeDay_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
            bnsV1[FormViewInComeDay_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
            bnsV1[FormViewInComeDay_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
            bnsV1[FormViewInComeDay_BNV145] = new ImgBn("report_c4", new Size(70, 38), new Point(1208, 982));
            bnsV1[FormViewInComeDay_BNV146] = new ImgBn("report_c5", new Size(70, 38), new Point(1340, 982));


            // Each button is given BnAccV1 and its own index as text. BnAccV1 parses that text
            // with Convert.ToInt32 and switches on it, so a button's slot, its text and its case
            // label must agree.
            bnsV1[0].SetEvent(BnAccV1, FormViewInComeDay_BNV10.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV10]);
            bnsV1[1].SetEvent(BnAccV1, FormViewInComeDay_BNV11.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV11]);
            bnsV1[2].SetEvent(BnAccV1, FormViewInComeDay_BNV12.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV12]);
            bnsV1[3].SetEvent(BnAccV1, FormViewInComeDay_BNV13.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV13]);
            bnsV1[4].SetEvent(BnAccV1, FormViewInComeDay_BNV14.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV14]);
            bnsV1[5].SetEvent(BnAccV1, FormViewInComeDay_BNV15.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV15]);

            bnsV1[6].SetEvent(BnAccV1, FormViewInComeDay_BNV16.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV16]);
            bnsV1[7].SetEvent(BnAccV1, FormViewInComeDay_BNV17.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV17]);
            bnsV1[8].SetEvent(BnAccV1, FormViewInComeDay_BNV18.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV18]);
            bnsV1[9].SetEvent(BnAccV1, FormViewInComeDay_BNV19.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV19]);
            bnsV1[10].SetEvent(BnAccV1, FormViewInComeDay_BNV110.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV110]);

            bnsV1[FormViewInComeDay_BNV111].SetEvent(BnAccV1, FormViewInComeDay_BNV111.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV111]);
            bnsV1[FormViewInComeDay_BNV112].SetEvent(BnAccV1, FormViewInComeDay_BNV112.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV112]);
            bnsV1[FormViewInComeDay_BNV113].SetEvent(BnAccV1, FormViewInComeDay_BNV113.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV113]);
            bnsV1[FormViewInComeDay_BNV114].SetEvent(BnAccV1, FormViewInComeDay_BNV114.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV114]);
            bnsV1[FormViewInComeDay_BNV115].SetEvent(BnAccV1, FormViewInComeDay_BNV115.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV115]);

            bnsV1[16].SetEvent(BnAccV1, FormViewInComeDay_BNV116.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV116]);
            bnsV1[FormViewInComeDay_BNV117].SetEvent(BnAccV1, FormViewInComeDay_BNV117.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV117]);
            bnsV1[FormViewInComeDay_BNV118].SetEvent(BnAccV1, FormViewInComeDay_BNV118.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV118]);
            bnsV1[FormViewInComeDay_BNV119].SetEvent(BnAccV1, FormViewInComeDay_BNV119.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV119]);
            bnsV1[FormViewInComeDay_BNV120].SetEvent(BnAccV1, FormViewInComeDay_BNV120.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV120]);

            bnsV1[FormViewInComeDay_BNV121].SetEvent(BnAccV1, FormViewInComeDay_BNV121.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV121]);
            bnsV1[FormViewInComeDay_BNV122].SetEvent(BnAccV1, FormViewInComeDay_BNV122.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV122]);
            bnsV1[FormViewInComeDay_BNV123].SetEvent(BnAccV1, FormViewInComeDay_BNV123.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV123]);
            bnsV1[FormViewInComeDay_BNV124].SetEvent(BnAccV1, FormViewInComeDay_BNV124.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV124]);
            bnsV1[FormViewInComeDay_BNV125].SetEvent(BnAccV1, FormViewInComeDay_BNV125.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV125]);

            bnsV1[FormViewInComeDay_BNV126].SetEvent(BnAccV1, FormViewInComeDay_BNV126.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV126]);
            bnsV1[FormViewInComeDay_BNV127].SetEvent(BnAccV1, FormViewInComeDay_BNV127.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV127]);
            bnsV1[FormViewInComeDay_BNV128].SetEvent(BnAccV1, FormViewInComeDay_BNV128.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV128]);
            bnsV1[FormViewInComeDay_BNV129].SetEvent(BnAccV1, FormViewInComeDay_BNV129.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV129]);
            bnsV1[FormViewInComeDay_BNV130].SetEvent(BnAccV1, FormViewInComeDay_BNV130.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV130]);

            bnsV1[FormViewInComeDay_BNV131].SetEvent(BnAccV1, FormViewInComeDay_BNV131.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV131]);
            bnsV1[FormViewInComeDay_BNV132].SetEvent(BnAccV1, FormViewInComeDay_BNV132.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV132]);
            bnsV1[FormViewInComeDay_BNV133].SetEvent(BnAccV1, FormViewInComeDay_BNV133.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV133]);
            bnsV1[FormViewInComeDay_BNV134].SetEvent(BnAccV1, FormViewInComeDay_BNV134.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV134]);
            bnsV1[FormViewInComeDay_BNV135].SetEvent(BnAccV1, FormViewInComeDay_BNV135.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV135]);

            bnsV1[FormViewInComeDay_BNV136].SetEvent(BnAccV1, FormViewInComeDay_BNV136.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV136]);
            bnsV1[FormViewInComeDay_BNV137].SetEvent(BnAccV1, FormViewInComeDay_BNV137.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV137]);
            bnsV1[FormViewInComeDay_BNV138].SetEvent(BnAccV1, FormViewInComeDay_BNV138.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV138]);
            bnsV1[FormViewInComeDay_BNV139].SetEvent(BnAccV1, FormViewInComeDay_BNV139.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV139]);
            bnsV1[FormViewInComeDay_BNV140].SetEvent(BnAccV1, FormViewInComeDay_BNV140.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV140]);

            bnsV1[FormViewInComeDay_BNV141].SetEvent(BnAccV1, FormViewInComeDay_BNV141.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV141]);

            bnsV1[FormViewInComeDay_BNV142].SetEvent(BnAccV1, FormViewInComeDay_BNV142.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV142]);
            bnsV1[FormViewInComeDay_BNV143].SetEvent(BnAccV1, FormViewInComeDay_BNV143.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV143]);
            bnsV1[FormViewInComeDay_BNV144].SetEvent(BnAccV1, FormViewInComeDay_BNV144.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV144]);
            bnsV1[FormViewInComeDay_BNV145].SetEvent(BnAccV1, FormViewInComeDay_BNV145.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV145]);
            bnsV1[FormViewInComeDay_BNV146].SetEvent(BnAccV1, FormViewInComeDay_BNV146.ToString()); ResBox.ImgBnAdd(ref bnsV1[FormViewInComeDay_BNV146]);

            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();


            // 報表加互斥
            for (int t = 0; t < FormViewInComeDay_BNV136; t++)
            {
                // BNV136 is used here as the count 36. Each of buttons 6 to 41 becomes a
                // transparent on/off toggle, and the inner loop links it to the other 35 buttons,
                // for 36 × 35 = 1260 AddXOR calls. The t == j skip keeps a button from being
                // linked to itself.
                bnsV1[6 + t].BackColor = Color.Transparent;
                bnsV1[6 + t].SetOnOff();
                for (int j = 0; j < FormViewInComeDay_BNV136; j++)
                {
                    if (t == j)
                    {
                        continue;
                    }
                    bnsV1[6 + t].AddXOR(bnsV1[6 + j]);
                }
            }


            // Controls are added in index order, after every button has been registered with
            // ResBox and grouped.
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV10]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV11]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV12]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV13]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV14]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV15]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV16]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV17]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV18]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV19]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV110]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV111]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV112]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV113]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV114]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV115]);

            this.Controls.Add(bnsV1[16]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV117]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV118]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV119]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV120]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV121]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV122]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV123]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV124]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV125]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV126]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV127]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV128]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV129]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV130]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV131]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV132]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV133]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV134]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV135]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV136]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV137]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV138]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV139]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV140]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV141]);

            this.Controls.Add(bnsV1[FormViewInComeDay_BNV142]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV143]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV144]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV145]);
            this.Controls.Add(bnsV1[FormViewInComeDay_BNV146]);


            // Title box: 480 × 40 at the top of the button area, dark on light gray. Page counter:
            // 60 × 40, placed between the paging buttons at the bottom.
            txsV1 = new TextBoxPro[2];
            txsV1[0] = ToolUI.MakeTextBoxPro(new Size(480, 40), new Point(1051, 42),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 22, 1, false, false, 2, 20, 0, 0);
            txsV1[1] = ToolUI.MakeTextBoxPro(new Size(60, 40), new Point(1279, 991),
                Color.FromArgb(255, 61, 68, 101), Color.FromArgb(255, 232, 232, 232), 14, 1, true, false, 2, 6, 0, 0);
            this.Controls.Add(txsV1[0].txtBox);
            this.Controls.Add(txsV1[1].txtBox);

            // Both boxes start empty. SetInfo fills the title box, and
            // Renderer_DisplayRectangleChanged fills the counter, each through
            // SetValueAndReadOnly.
            txsV1[0].Init(0, "", KeyPressType.All, false, false);
            txsV1[1].Init(0, "", KeyPressType.All, false, false);
            bnsV1[FormViewInComeDay_BNV11].Visible = false; // 列印
        }
        /// <summary>
        /// Dispatcher for every image button, with t being the button's index as text. Section
        /// button n calls ShowPage(n − 5): for example, button 6 calls ShowPage(1) and button 41
        /// calls ShowPage(36).
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            int thit = Convert.ToInt32(t);
            switch (thit)
            {
                case FormViewInComeDay_BNV10:
                    break;
                case FormViewInComeDay_BNV11: // 列印
                    ShowPrint();
                    break;
                case FormViewInComeDay_BNV12: // 匯出PDF
                    SavePDF();
                    break;
                case FormViewInComeDay_BNV13:
                    break;
                case FormViewInComeDay_BNV14: // 收入傳票關閉
                    // Hides the form without closing it by moving it far to the right. ShowWindow
                    // later moves it back to posMain.
                    this.Location = new Point(10000, 0);
                    break;

                case FormViewInComeDay_BNV15:
                    ShowPage(FormViewInComeDay_BNV10);
                    break;
                // From here on, button n calls ShowPage(n − 5), and ShowPage subtracts one more.
                // So button n reads cfgBns[n − 6], which is its own slot.
                case FormViewInComeDay_BNV16:
                    ShowPage(FormViewInComeDay_BNV11);
                    break;
                case FormViewInComeDay_BNV17:
                    ShowPage(FormViewInComeDay_BNV12);
                    break;
                case FormViewInComeDay_BNV18:
                    ShowPage(FormViewInComeDay_BNV13);
                    break;
                case FormViewInComeDay_BNV19:
                    ShowPage(FormViewInComeDay_BNV14);
                    break;
                case FormViewInComeDay_BNV110:
                    ShowPage(FormViewInComeDay_BNV15);
                    break;
                case FormViewInComeDay_BNV111:
                    ShowPage(FormViewInComeDay_BNV16);
                    break;

                case FormViewInComeDay_BNV112:
                    ShowPage(FormViewInComeDay_BNV17);
                    break;
                case FormViewInComeDay_BNV113:
                    ShowPage(FormViewInComeDay_BNV18);
                    break;
                case FormViewInComeDay_BNV114:
                    ShowPage(FormViewInComeDay_BNV19);
                    break;
                case FormViewInComeDay_BNV115:
                    ShowPage(FormViewInComeDay_BNV110);
                    break;
                case FormViewInComeDay_BNV116:
                    ShowPage(FormViewInComeDay_BNV111);
                    break;

                case FormViewInComeDay_BNV117:
                    ShowPage(FormViewInComeDay_BNV112);
                    break;
                case FormViewInComeDay_BNV118:
                    ShowPage(FormViewInComeDay_BNV113);
                    break;
                case FormViewInComeDay_BNV119:
                    ShowPage(FormViewInComeDay_BNV114);
                    break;
                case FormViewInComeDay_BNV120:
                    ShowPage(FormViewInComeDay_BNV115);
                    break;
                case FormViewInComeDay_BNV121:
                    ShowPage(FormViewInComeDay_BNV116);
                    break;

                case FormViewInComeDay_BNV122:
                    ShowPage(FormViewInComeDay_BNV117);
                    break;
                case FormViewInComeDay_BNV123:
                    ShowPage(FormViewInComeDay_BNV118);
                    break;
                case FormViewInComeDay_BNV124:
                    ShowPage(FormViewInComeDay_BNV119);
                    break;
                case FormViewInComeDay_BNV125:
                    ShowPage(FormViewInComeDay_BNV120);
                    break;
                case FormViewInComeDay_BNV126:
                    ShowPage(FormViewInComeDay_BNV121);
                    break;

                case FormViewInComeDay_BNV127:
                    ShowPage(FormViewInComeDay_BNV122);
                    break;
                case FormViewInComeDay_BNV128:
                    ShowPage(FormViewInComeDay_BNV123);
                    break;
                case FormViewInComeDay_BNV129:
                    ShowPage(FormViewInComeDay_BNV124);
                    break;
                case FormViewInComeDay_BNV130:
                    ShowPage(FormViewInComeDay_BNV125);
                    break;
                case FormViewInComeDay_BNV131:
                    ShowPage(FormViewInComeDay_BNV126);
                    break;

                case FormViewInComeDay_BNV132:
                    ShowPage(FormViewInComeDay_BNV127);
                    break;
                case FormViewInComeDay_BNV133:
                    ShowPage(FormViewInComeDay_BNV128);
                    break;
                case FormViewInComeDay_BNV134:
                    ShowPage(FormViewInComeDay_BNV129);
                    break;
                case FormViewInComeDay_BNV135:
                    ShowPage(FormViewInComeDay_BNV130);
                    break;
                case FormViewInComeDay_BNV136:
                    ShowPage(FormViewInComeDay_BNV131);
                    break;

                case FormViewInComeDay_BNV137:
                    ShowPage(FormViewInComeDay_BNV132);
                    break;
                case FormViewInComeDay_BNV138:
                    ShowPage(FormViewInComeDay_BNV133);
                    break;
                case FormViewInComeDay_BNV139:
                    ShowPage(FormViewInComeDay_BNV134);
                    break;
                case FormViewInComeDay_BNV140:
                    ShowPage(FormViewInComeDay_BNV135);
                    break;
                case FormViewInComeDay_BNV141:
                    ShowPage(FormViewInComeDay_BNV136);
                    break;

                // Button 42 resets zoom to 1, 43 zooms in one step and 44 zooms out one step,
                // through the three helpers below.
                case FormViewInComeDay_BNV142:
                    ShowCenter();
                    break;
                case FormViewInComeDay_BNV143:
                    ShowWidth();
                    break;
                case FormViewInComeDay_BNV144:
                    ShowHeight();
                    break;
                // Previous page. The viewer's page number is zero-based, and nothing changes when
                // the current page is already 0.
                case FormViewInComeDay_BNV145:
                    int cpage = pv1.Renderer.Page;
                    if (cpage > 0)
                        pv1.Renderer.Page = cpage - 1;
                    break;
                // Next page. It stops at PageCount − 1, so with 5 pages, index 4 is the last page
                // reachable.
                case FormViewInComeDay_BNV146:
                    int cpage2 = pv1.Renderer.Page;
                    int pageCount = pv1.Document.PageCount;
                    if (cpage2 < pageCount - 1)
                        pv1.Renderer.Page = cpage2 + 1;
                    break;
            }
        }







        /// <summary>
        /// When Return is pressed, moves focus to the next control: forward, only among tab stops,
        /// into nested containers, and wrapping past the last control.
        /// </summary>
        private void FormViewInComeDay_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// Runs once when the form first loads. The flag is raised before subscribing, so the first
        /// display-rectangle change after loading is skipped.
        /// </summary>
        private void FormViewInComeDay_Load(object sender, EventArgs e)
        {
            pdfLoding = true;
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        /// <summary>
        /// Keeps the page counter in step with the viewer. After the first event is skipped, each
        /// change writes the one-based current page over the page count, so zero-based page 2 of 7
        /// shows "3/7". Nothing is written while the viewer has no document.
        /// </summary>
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            if (pdfLoding)
            {
                pdfLoding = false;
                return;
            }
            // 確保 pdfViewer 有加載 PDF
            if (pv1.Document == null)
                return;

            // 獲取當前頁數和總頁數
            int currentPage = pv1.Renderer.Page;
            int pageCount = pv1.Document.PageCount;

            // 顯示當前頁數和總頁數
            txsV1[1].SetValueAndReadOnly($"{currentPage + 1}/{pageCount}");
        }
        /// <summary>
        /// Opens a save dialog prefilled with a folder and file name derived from the current
        /// report. It then writes the document now loaded in the viewer to the chosen path, so the
        /// saved file is the PDF on screen rather than a fresh build.
        /// </summary>
        private void SavePDF()
        {
            SaveFileDialog save = new SaveFileDialog();
            // FormViewInComeDay_BNV112 is used here only as the number 12, as the index into cfgapp.
            string rootDirectory = GlobalState.cfgapp[FormViewInComeDay_BNV112];
            // The folder chain is the root, then cfgapp[3], then SqlFunc.TimeToRocY of
            // datMains[0], then SqlFunc.TimeToM of datMains[0], one level nested in the previous.
            string subDirectory = rootDirectory + @"\" + GlobalState.cfgapp[3];
            string subDirectory2 = subDirectory + @"\" + SqlFunc.TimeToRocY(datMains[0]).ToString();
            string subDirectory3 = subDirectory2 + @"\" + SqlFunc.TimeToM(datMains[0]).ToString();
            // Subfolders are created one level at a time, and only when the root folder already
            // exists. Otherwise InitialDirectory is left unset and the dialog opens at its default
            // location.
            if (System.IO.Directory.Exists(rootDirectory))
            {
                if (!System.IO.Directory.Exists(subDirectory))
                    System.IO.Directory.CreateDirectory(subDirectory);
                if (!System.IO.Directory.Exists(subDirectory2))
                    System.IO.Directory.CreateDirectory(subDirectory2);
                if (!System.IO.Directory.Exists(subDirectory3))
                    System.IO.Directory.CreateDirectory(subDirectory3);
                save.InitialDirectory = subDirectory3;
            }
            // The name joins a fixed prefix, TimeToRocYMForFile of datMains[0], a fixed word, tns,
            // and GetRocYMDForFile in square brackets, ending in .pdf. tns comes from the most
            // recent MakePdfA1 run.
            save.FileName = "日報表" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月份" + tns + "[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            save.Title = "選擇存檔位置";
            save.Filter = "PDF Files (*.pdf)|*.*";
            // Nothing is written when the dialog is cancelled.
            if (save.ShowDialog() == DialogResult.OK)
            {
                string path = save.FileName;
                pv1.Document.Save(path);
            }
        }
        /// <summary>
        /// Stores idx for MakePdfA1, loads the main record into datMains and writes the title from
        /// its date, then builds the PDF. datMains must be loaded first because the page builders
        /// inside MakePDF read it. Returns whatever MakePDF returns.
        /// </summary>
        private int SetInfo(int idx)
        {
            idxNow = idx;
            bnsV1[FormViewInComeDay_BNV15].Visible = false;
            datMains = SqliteFunc.GetPdfInComeMain(idx, true);
            txsV1[FormViewInComeDay_TXV10].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(datMains[0]) + " 財務報表");
            int gtot = MakePDF();
            return gtot;
        }

        /// <summary>
        /// Turns a value from BnAccV1 into a viewer page through cfgBns. ptype 1 reads slot 0,
        /// which MakePDF always maps to page 0, and ptype 2 reads slot 1, the page of the first
        /// labeled section.
        /// </summary>
        private void ShowPage(int ptype)
        {
            pv1.Renderer.Page = cfgBns[ptype - 1];
        }
        /// <summary>
        /// Prints through a standard print dialog built on the print document that PdfiumViewer
        /// creates from the loaded PDF. Choosing the current page is switched off, and nothing
        /// prints unless the user confirms.
        /// </summary>
        private void ShowPrint()
        {
            var printDialog = new PrintDialog
            {
                AllowCurrentPage = false,
                Document = pv1.Document.CreatePrintDocument() // 设置打印文档
            };

            // 显示打印对话框，并获取用户选择的页面
            DialogResult result = printDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // 开始打印
                printDialog.Document.Print();
            }
        }
        private void ShowCenter()
        {
            // Button 42 lands here and sets the zoom factor back to 1.
            pv1.Renderer.Zoom = 1;
        }
        /// <summary>
        /// Called for button 43; it steps the viewer's zoom in.
        /// </summary>
        private void ShowWidth()
        {
            pv1.Renderer.ZoomIn();
        }
        /// <summary>
        /// Called for button 44; it steps the viewer's zoom out.
        /// </summary>
        private void ShowHeight()
        {
            pv1.Renderer.ZoomOut();
        }

        /// <summary>
        /// Builds the whole report and loads it into the viewer, then rebuilds the section buttons
        /// from PdfVars.PageInfos. While this runs the form is parked at x = 10000, and it is
        /// brought back to posMain at the end. It always returns FormViewInComeDay_BNV11, which is 1.
        /// </summary>
        private int MakePDF()
        {
            // The form is moved off-screen while the loading window is up. The 100 ms sleep blocks
            // the UI thread right after FormLoading.ShowWindow returns.
            this.Location = new Point(10000, 0);
            FormLoading.ShowWindow(); System.Threading.Thread.Sleep(100);


            // PdfVars is reset and given its type list before MakePdfA1 builds anything. The
            // numbers 30, 40, 50 and 100 that MakePdfA1 passes to PageVars all appear in this
            // list.
            PdfVars.Init();
            PdfVars.SetType(new[] { 2, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 });

            // gpn and gidx both start at 0 and advance together in the loop below, so every value
            // stored in cfgBns equals its key.
            int gpn = 0;
            int gidx = 0;
            cfgBns.Clear();

            // The database queries inside MakePdfA1 run here. The page-building lambdas it passes
            // to Document.Create run only when QuestPDF generates the PDF on the next lines.
            var document = MakePdfA1();

            // The single document is wrapped in a MergedDocument with default metadata and
            // rendered into a memory stream, and PdfiumViewer loads the PDF from that stream.
            // Nothing reaches disk until SavePDF is used.
            MemoryStream ms = new MemoryStream();
            MergedDocument merged = new MergedDocument(QuestPDF.Infrastructure.DocumentMetadata.Default, new[] { document });
            merged.GeneratePdf(ms);
            pv1.Document = PdfDocument.Load(ms);

            // All 36 section buttons are hidden first, so buttons labeled by an earlier, longer
            // report are not left showing.
            for (int t = 0; t < FormViewInComeDay_BNV136; t++)
            {
                bnsV1[6 + t].Visible = false;
            }
            // Slot 0 always maps to page 0, whatever PageInfos contains.
            cfgBns.Add(FormViewInComeDay_BNV10, FormViewInComeDay_BNV10);
            // PdfVars.PageInfos is read only after generation, once the page lambdas have run.
            // Each entry labels and shows the next section button, and the loop stops after 36
            // entries, so at most buttons 6 to 41 are used. Two entries label buttons 6 and 7 and
            // add 1 → 1 and 2 → 2.
            foreach (string ss in PdfVars.PageInfos)
            {
                gpn++;
                if (gidx >= FormViewInComeDay_BNV136)
                {
                    break;
                }
                bnsV1[6 + gidx].SetLabelText(ss);
                bnsV1[6 + gidx].Visible = true;
                gidx++;
                cfgBns.Add(gidx, gpn);
            }



            // Hides the loading window and brings the form back to posMain in front of other
            // windows.
            FormLoading.HideWindow();
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            return FormViewInComeDay_BNV11;
        }
        /// <summary>
        /// Builds a single cover page with an image from HtmlPathRoot stretched over the whole
        /// background. Three centred lines follow: cfgapp[3] with a fixed suffix, the year-month of
        /// datMains[0] and cfgapp[2]. Empty spacer items 145, 190 and 390 points tall push each
        /// line down.
        /// </summary>
        private QuestPDF.Fluent.Document MakePDfTitle()
        {
            var result = QuestPDF.Fluent.Document.Create(document =>
            {
                document.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + @"img\pdfIncome.png").FitUnproportionally();
                    page.Content().Column(x =>
                    {
                        x.Item().Height(145).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190).Text("");
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(datMains[0]) + "份").FontSize(26).FontColor("#175160");
                        x.Item().Height(390).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                    });
                });
            });
            return result;
        }
        /// <summary>
        /// Loads the record for idxNow and runs all queries up front, then returns a document whose
        /// pages are composed later, during generation. In order, it adds a voucher page from
        /// kindDetails when that has entries, and a daily report page when c4Part, c9Part or c8Part
        /// has rows. That page is followed by a paste page when c4Part has rows, and the document
        /// ends with one voucher page per key of itemOthers.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfA1()
        {
            string[] dat = SqliteFunc.GetInComePackOne(idxNow);
            // Kept in the field so SavePDF can use it in the file name.
            tns = dat[12];
            string[] mainDats = new string[3] { "", "", "" };
            mainDats[0] = SqlFunc.TimeToM(dat[11]).ToString() + "-" + dat[12];
            // mainDats[1] appears in the first voucher's top band and footer, and mainDats[2] in
            // the daily report title. Both wrap SqlFunc.GetCSNum of the same record field in
            // parentheses.
            mainDats[1] = "日報表(" + SqlFunc.GetCSNum(dat[12]) + ")";
            mainDats[2] = "收入日報表(" + SqlFunc.GetCSNum(dat[12]) + ")";


            
            Dictionary<int, List<string[]>> kindDetails;

            Dictionary<int, string[]> c4Part = new Dictionary<int, string[]>();
            Dictionary<int, string[]> c9Part = new Dictionary<int, string[]>();
            Dictionary<int, string[]> c8Part = new Dictionary<int, string[]>();
            List<string[]> c711Part = new List<string[]>();
            int[] c2SeatGGSums;
            Dictionary<int, List<string[]>> itemOthers;
            Dictionary<int, string> kindPdfs;
            // A single query for idxNow fills the kind names, the voucher details, the per-kind
            // items, the three detail sets, the manually entered payment list and the parking sums
            // that the pages below draw.
            int gtot = SqliteFunc.GetInComePnoForPdfDay(idxNow, out kindPdfs, out kindDetails, out itemOthers, out c4Part, out c9Part, out c8Part, out c711Part, out c2SeatGGSums);
            string[] datCBank = new string[10];


            List<int[]> byItemOutlays = SqliteFunc.GetInComeOutlaysForMonth(dat[11]);
            // FormViewInComeDay_BNV115 is used here only as the number 15, as the index into dat.
            List<string[]> dbank = SqliteFunc.GetInComePackBacnk(Convert.ToInt32(dat[FormViewInComeDay_BNV115]), dat[11]);
            Dictionary<int, List<string>> c4Total;
            int[] c8wh;
            List<string[]> c2m = SqliteFunc.GetInComePdfC2(dat[11], out c4Total, out c8wh);
            bool[] showVarAndHde = SqliteFunc.GetPdfCfgShowSystemVarAndHde();
            List<string[]> fakeList = SqliteFunc.GetInComesFakeForC2();
            // Everything inside this lambda runs when QuestPDF composes the document. It uses the
            // values captured above, not fresh queries.
            var result = QuestPDF.Fluent.Document.Create(document =>
            {
                // Voucher page. Its rows come only from the list stored under key 0 of
                // kindDetails.
                if (kindDetails.Count > 0)
                {
                    document.Page(page =>
                    {
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        // Header: a PageVars dynamic element given a title and a number. Then
                        // comes a 10-point gap that QuestPDF shows only on this section's first
                        // page, and a 20-point gap on every later page.
                        page.Header().Column(column =>
                        {
                            column.Item().Dynamic(new PageVars("收入傳票", 30));
                            column.Item().ShowOnce().Height(10);
                            column.Item().SkipOnce().Height(20);
                            
                        });
                        page.Content().Column(x =>
                        {
                            x.Item().Padding(10).Text("");
                            x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(datMains[0]) + " 收入傳票").FontSize(22);
                            x.Item().PaddingHorizontal(10).Table(table =>
                            {
                                // Eleven columns: item number, item name and count, then eight
                                // one-unit columns for the place-value cells that
                                // SqlFunc.GetListNum returns, headed by place names ending in 元.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(2f);
                                    columns.RelativeColumn(13f);
                                    columns.RelativeColumn(3f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                });

                                // Top band: the date from datMains[0] in a black cell, mainDats[1]
                                // across 2 columns and the print date across 8, filling all 11
                                // columns. The next cell spans all 11 as a 5-point spacer.
                                table.Cell().Border(0).Background("#000000").AlignCenter().Text(datMains[0]).FontColor("#ffffff").FontSize(16);
                                table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft().PaddingLeft(5).Text(mainDats[1]).FontSize(16);
                                table.Cell().ColumnSpan(8).Border(0).Background("#e0e0e0").AlignRight().AlignMiddle().Text("製表日期:" + SqlFunc.RocNowYMD());
                                table.Cell().ColumnSpan(11).Border(0).Height(5);

                                // Column headings. The outer cells get 1-point top, left and right
                                // borders, while inner lines stay at 0.25.
                                table.Cell().Border(0.25f).BorderTop(1).BorderLeft(1).BorderColor("#000000").AlignCenter().Text("項次").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("項目").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("筆   數").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("萬").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderRight(1).BorderColor("#000000").AlignCenter().Text("元").FontSize(10);

                                // wtot sums the row amounts, and gi numbers the rows from 1.
                                int wtot = 0; int gi = 1;




                                if (kindDetails.Count > 0)
                                {
                                    // Each row shows the number, stt[0] as the item, stt[1] as the
                                    // count and stt[2] split into the eight place cells. The
                                    // amount is added to wtot through GetNumIntNoErr.
                                    foreach (string[] stt in kindDetails[0])
                                    {
                                        table.Cell().Border(0.25f).BorderLeft(1).BorderColor("#000000").AlignCenter().Text(gi.ToString()).FontSize(14).Bold();
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().PaddingLeft(5).Text(stt[0]).FontSize(12).Bold();
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().PaddingLeft(5).Text(stt[1]).FontSize(12).Bold();
                                        string[] listNum = SqlFunc.GetListNum(stt[2]);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[0]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[1]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[2]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[3]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[4]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[5]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[6]).FontSize(14);
                                        table.Cell().Border(0.25f).BorderRight(1).BorderColor("#000000").AlignCenter().Text(listNum[7]).FontSize(14);
                                        wtot += SqlFunc.GetNumIntNoErr(stt[2]);
                                        gi++;
                                    }
                                }
                                // Total row: the label spans the first three columns, and the
                                // eight place cells show GetListNum of wtot, making 3 + 8 = 11
                                // cells.
                                string[] strh = SqlFunc.GetListNum(wtot.ToString());
                                table.Cell().ColumnSpan(3).Border(0.25f).BorderLeft(1).BorderColor("#000000").Background("#e0e0e0")
                                    .AlignRight().AlignMiddle().PaddingRight(5).Text("合  計").FontSize(10);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[0]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[1]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[2]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[3]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[4]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[5]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[6]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").BorderRight(1).Background("#e0e0e0").AlignCenter().Text(strh[7]).FontSize(14);

                            });

                            // Signature strip: cfgapp[11] is split on '/' with empty parts
                            // dropped, and each part gets an equal column 80 points tall. The
                            // first cell carries the left border and the last the right, so
                            // "A//B/C" gives three columns A, B and C. With only one part, only
                            // the left-border branch runs.
                            x.Item().PaddingHorizontal(10).Border(0.25f).BorderColor("#000000").Height(80).Table(table =>
                            {
                                string[] rs = GlobalState.cfgapp[11].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                                table.ColumnsDefinition(columns =>
                                {
                                    for (int i = 0; i < rs.Count(); i++)
                                    {
                                        columns.RelativeColumn(1f);
                                    }
                                });
                                int gi = 0;
                                foreach (string ss in rs)
                                {
                                    if (gi == 0)
                                    {
                                        table.Cell().Border(0).BorderLeft(1).AlignCenter().Height(80).Text(ss);
                                    }
                                    else if (gi == rs.Length - 1)
                                    {
                                        table.Cell().Border(0).BorderRight(1).AlignCenter().Height(80).Text(ss);
                                    }
                                    else
                                    {
                                        table.Cell().Border(0).AlignCenter().Height(80).Text(ss);
                                    }
                                    gi++;
                                }
                            });
                            // Paste area: one row whose cell extends vertically over the rest of
                            // the page, with a light gray label.
                            x.Item().PaddingHorizontal(10).Border(0.25f).BorderColor("#000000").Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                });
                                table.Cell().Row(row =>
                                {
                                    row.RelativeItem(1).BorderLeft(1).BorderRight(1).BorderBottom(1).PaddingTop(5).ExtendVertical().AlignCenter().Text("單據黏貼處").FontSize(20).FontColor("#bdbdbd");
                                });
                            });
                        });
                        // Footer: mainDats[1] on the left and a fixed label on the right, each
                        // half the page width.
                        page.Footer().Padding(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                            });
                            table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text(mainDats[1]);
                            table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員簽章頁");
                        });
                    });
                }
                // Daily report page, built when at least one of the three detail sets has rows.
                // Each set's table below appears only when that set is not empty.
                if (c4Part.Count > 0 || c9Part.Count > 0 || c8Part.Count > 0)
                {
                    document.Page(page =>
                    {
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Column(column =>
                        {
                            // Same header pattern as the voucher page, with the number 40 and a
                            // 50-point gap on later pages.
                            column.Item().Dynamic(new PageVars("收入日報表", 40));
                            column.Item().ShowOnce().Height(10);
                            column.Item().SkipOnce().Height(50);
                        });
                        page.Content().Column(x =>
                        {
                            x.Item().Padding(10).Text("");
                            x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(datMains[0]) + " " + mainDats[2]).FontSize(22);
                            // Accounting period from datMains[1] to datMains[2], each formatted by
                            // TimeToRocYMD.
                            x.Item().AlignRight().PaddingRight(20).Text("帳務期間" + SqlFunc.TimeToRocYMD(datMains[1]) + "-" + SqlFunc.TimeToRocYMD(datMains[2])).FontSize(12);
                            if (c4Part.Count > 0)
                            {
                                // c4Part table: seven columns in the ratio 1:2:3:3:8:2:2.
                                x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(8);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                    });
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("日期").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("編號").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("收入項目").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註/驗算").FontSize(10);
                                    int wn = 0; int wg = 1;
                                    // Row cells: the number; _stt[0] as the date; _stt[1] over
                                    // _stt[2] and _stt[3] over _stt[4] as stacked one-column
                                    // sub-tables trimmed by GetStringMaxWidth to 10; _stt[5] as
                                    // the item; _stt[6] printed as given; and _stt[9] as the note.
                                    // ShowEntire keeps the marked cells from being split across a
                                    // page break.
                                    foreach (var item in c4Part)
                                    {
                                        string[] _stt = item.Value;
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(wg.ToString());
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[0]);
                                        table.Cell().ShowEntire().Border(0.25f).AlignMiddle().AlignCenter().Table(table2 =>
                                        {
                                            table2.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1f);
                                            });
                                            table2.Cell().Border(0f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[1], 10, false));
                                            table2.Cell().Border(0f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[2], 10, false));
                                        });
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Table(table2 =>
                                        {
                                            table2.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1f);
                                            });
                                            table2.Cell().Border(0f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[3], 10, false));
                                            table2.Cell().Border(0f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[4], 10, false));
                                        });
                                        table.Cell().ShowEntire().Border(0.25f).PaddingLeft(3).ShowEntire().AlignMiddle().AlignLeft().Text(_stt[5]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignRight().Text(_stt[6]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[9]).FontSize(10);

                                        // The total is summed from _stt[8], while the amount
                                        // column above prints _stt[6].
                                        wn += SqlFunc.GetNumIntNoErr(_stt[8]);
                                        wg++;
                                    }
                                    // Total row: the label across five columns, GetNumTag of the
                                    // sum, and an empty note cell, seven cells in all.
                                    table.Cell().ColumnSpan(5).Border(0.25f).AlignRight().Background("#eeeeee").Text("合計").FontSize(12);
                                    table.Cell().Border(0.25f).AlignRight().Background("#eeeeee").Text(SqlFunc.GetNumTag(wn, false)).FontSize(12);
                                    table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("").FontSize(10);
                                });
                            }
                            if (c9Part.Count > 0)
                            {
                                // c9Part table with the same widths. The third column holds the
                                // bank name _stt[1], and the stacked cell shows _stt[2] over
                                // _stt[3].
                                x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(8);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                    });
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("日期").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("匯款銀行").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("收入項目").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註/驗算").FontSize(10);
                                    int wn = 0; int wg = 1;
                                    foreach (var item in c9Part)
                                    {
                                        string[] _stt = item.Value;
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(wg.ToString());
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[0]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[1]);
                                        table.Cell().ShowEntire().Border(0.25f).AlignMiddle().AlignCenter().Table(table2 =>
                                        {
                                            table2.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1f);
                                            });
                                            table2.Cell().Border(0f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[2], 10, false));
                                            table2.Cell().Border(0f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[3], 10, false));
                                        });
                                        table.Cell().ShowEntire().Border(0.25f).PaddingLeft(3).ShowEntire().AlignMiddle().AlignLeft().Text(_stt[4]);
                                        // Here the printed amount and the summed value both come
                                        // from _stt[5].
                                        table.Cell().Border(0.25f).AlignMiddle().AlignRight().Text(SqlFunc.GetNumTag(_stt[5], false));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[7]).FontSize(10);

                                        wn += SqlFunc.GetNumIntNoErr(_stt[5]);
                                        wg++;
                                    }
                                    table.Cell().ColumnSpan(5).Border(0.25f).AlignRight().Background("#eeeeee").Text("合計").FontSize(12);
                                    table.Cell().Border(0.25f).AlignRight().Background("#eeeeee").Text(SqlFunc.GetNumTag(wn, false)).FontSize(12);
                                    table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("");
                                });
                            }

                            if (c8Part.Count > 0)
                            {
                                // c8Part table: nine columns, with the fifth twice as wide. Row
                                // fields 0 to 8 go into the columns in order, some trimmed by
                                // GetStringMaxWidth and the amounts formatted by GetNumTag.
                                x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                    });
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("繳款日期").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("繳費").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("住戶").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("銷帳編號").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("應收").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("手續費").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("實收").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註").FontSize(10);
                                    int[] c8tot = new int[3] { 0, 0, 0 };
                                    foreach (var item in c8Part)
                                    {
                                        string[] _stt = item.Value;
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[0]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[1], 6, true));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[2], 10, false));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(SqlFunc.GetStringMaxWidth(_stt[3], 10, false));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[4]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingHorizontal(3).AlignRight().Text(SqlFunc.GetNumTag(_stt[5], false));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(_stt[6]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingHorizontal(3).AlignRight().Text(SqlFunc.GetNumTag(_stt[7], false));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().PaddingHorizontal(3).Text(_stt[8]).FontSize(10);

                                        // c8tot collects the receivable (_stt[5]), fee (_stt[6])
                                        // and received (_stt[7]) columns. The total row spans five
                                        // columns and then adds the three totals and a blank, 5 +
                                        // 4 = 9 cells.
                                        c8tot[0] += SqlFunc.GetNumIntNoErr(_stt[5]);
                                        c8tot[1] += SqlFunc.GetNumIntNoErr(_stt[6]);
                                        c8tot[2] += SqlFunc.GetNumIntNoErr(_stt[7]);
                                    }
                                    table.Cell().ColumnSpan(5).Border(0.25f).AlignRight().Background("#eeeeee").Text("合計").FontSize(12);
                                    table.Cell().Border(0.25f).AlignRight().Background("#eeeeee").Text(SqlFunc.GetNumTag(c8tot[0], false)).FontSize(12);
                                    table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text(SqlFunc.GetNumTag(c8tot[1], false)).FontSize(12);
                                    table.Cell().Border(0.25f).AlignRight().Background("#eeeeee").Text(SqlFunc.GetNumTag(c8tot[2], false)).FontSize(12);
                                    table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("");
                                });
                                // Print date below the c8Part table, added only when that table is
                                // drawn.
                                x.Item().PaddingHorizontal(10).PaddingTop(5).AlignRight().Border(0).Text("製表日期:" + SqlFunc.RocNowYMD());
                            }
                            
                            // A note with element 1 of c2SeatGGSums, added only when that sum is
                            // positive.
                            if (c2SeatGGSums[1] > 0)
                            {
                                x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Text("(機械車位專款統計$" + SqlFunc.GetNumTag(c2SeatGGSums[1], false) + ")");
                            }
                            // c711Part gets a heading and a seven-column table with no totals row.
                            // Amounts go through GetNumTag, and notes are trimmed to width 10.
                            if (c711Part.Count > 0)
                            {
                                x.Item().AlignCenter().PaddingTop(5).Text("手動輸入超商繳款").FontSize(20);
                                x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(5);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(4);
                                        columns.RelativeColumn(4);
                                    });

                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("繳款日期").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("帳號(銷帳編號)").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("住戶").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("繳費月份").FontSize(10);
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註").FontSize(10);
                                    foreach (string[] ss in c711Part)
                                    {
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(ss[0]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(ss[1]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(ss[2]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(ss[3]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingHorizontal(3).AlignRight().Text(SqlFunc.GetNumTag(ss[4], false));
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(ss[5]);
                                        table.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(SqlFunc.GetStringMaxWidth(ss[6], 10, true));
                                    }
                                });
                            }
                        });
                        // Empty footer with 10 points of padding.
                        page.Footer().Padding(10).Text("");
                    });
                    // Extra page holding one bordered box at least 730 points tall. It is added
                    // right after the daily report page whenever c4Part has rows.
                    if (c4Part.Count > 0)
                    {
                        document.Page(page =>
                        {
                            page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                            page.Header().Column(column =>
                            {
                                column.Item().Dynamic(new PageVars("收據黏存單", 50));
                                column.Item().ShowOnce().Height(10);
                                column.Item().SkipOnce().Height(20);
                            });
                            page.Content().Column(x =>
                            {
                                x.Item().Padding(10).Text("");
                                x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " 單據黏貼處").FontSize(22);
                                x.Item().PaddingHorizontal(10).Padding(10).Border(0).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                    });

                                    table.Cell().Border(1).MinHeight(730).Text("");
                                });
                            });
                        });
                    }

                }
                // One voucher page per key of itemOthers, titled from kindPdfs. The page lambdas
                // run later, during generation, so each closure needs its own one and typeName. A
                // foreach variable and a local declared in the loop body are fresh on every pass,
                // so each page keeps its own key.
                foreach (var one in itemOthers)
                {
                    // Every key in itemOthers needs an entry in kindPdfs, because it is read
                    // through the indexer.
                    string typeName = kindPdfs[one.Key];

                    document.Page(page =>
                    {
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Column(column =>
                        {
                            // PageVars here gets the kind name with a fixed suffix and the number
                            // 100.
                            column.Item().Dynamic(new PageVars(typeName + "收入傳票", 100));
                            column.Item().ShowOnce().Height(10);
                            column.Item().SkipOnce().Height(20);
                        });
                        page.Content().Column(x =>
                        {
                            x.Item().Padding(10).Text("");
                            x.Item().AlignCenter().Text(typeName + "收入傳票").FontSize(22);
                            x.Item().PaddingHorizontal(10).Table(table =>
                            {
                                // Twelve columns: the voucher layout with a category column and a
                                // date column added. The top band therefore spans 1 + 2 + 9
                                // columns and the spacer spans 12.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(2f);
                                    columns.RelativeColumn(3f);
                                    columns.RelativeColumn(3f);
                                    columns.RelativeColumn(13f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                    columns.RelativeColumn(1f);
                                });

                                table.Cell().Border(0).Background("#000000").AlignCenter().Text(one.Key.ToString()).FontColor("#ffffff").FontSize(16);
                                table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft().PaddingLeft(5).Text(typeName).FontSize(16);
                                table.Cell().ColumnSpan(9).Border(0).Background("#e0e0e0").AlignRight().AlignMiddle().Text("製表日期:" + SqlFunc.RocNowYMD());
                                table.Cell().ColumnSpan(12).Border(0).Height(5);

                                table.Cell().Border(0.25f).BorderTop(1).BorderLeft(1).BorderColor("#000000").AlignCenter().Text("項次").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("收入類別").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("日期").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("收入項目").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("萬").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                                table.Cell().Border(0.25f).BorderTop(1).BorderRight(1).BorderColor("#000000").AlignCenter().Text("元").FontSize(10);

                                int wtot = 0; int gi = 1;
                                // Rows: stt[0] as the category, stt[1] as the date, stt[2] as the
                                // item, and stt[3] split into place cells and summed into wtot.
                                foreach (string[] stt in itemOthers[one.Key])
                                {
                                    table.Cell().Border(0.25f).BorderLeft(1).BorderColor("#000000").AlignCenter().Text(gi.ToString()).FontSize(14).Bold();
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().PaddingLeft(5).Text(stt[0]).FontSize(12).Bold();
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().PaddingLeft(5).Text(stt[1]).FontSize(12).Bold();
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().PaddingLeft(5).Text(stt[2]).FontSize(12).Bold();
                                    string[] listNum = SqlFunc.GetListNum(stt[3]);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[0]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[1]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[2]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[3]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[4]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[5]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(listNum[6]).FontSize(14);
                                    table.Cell().Border(0.25f).BorderRight(1).BorderColor("#000000").AlignCenter().Text(listNum[7]).FontSize(14);
                                    wtot += SqlFunc.GetNumIntNoErr(stt[3]);
                                    gi++;
                                }
                                // Total row: the label spans four columns, followed by eight place
                                // cells, 12 cells in all.
                                string[] strh = SqlFunc.GetListNum(wtot.ToString());
                                table.Cell().ColumnSpan(4).Border(0.25f).BorderLeft(1).BorderColor("#000000").Background("#e0e0e0")
                                    .AlignRight().AlignMiddle().PaddingRight(5).Text("合  計").FontSize(10);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[0]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[1]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[2]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[3]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[4]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[5]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(strh[6]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").BorderRight(1).Background("#e0e0e0").AlignCenter().Text(strh[7]).FontSize(14);

                            });

                            // Same signature strip as on the first voucher page, built from
                            // cfgapp[11].
                            x.Item().PaddingHorizontal(10).Border(0.25f).BorderColor("#000000").Height(80).Table(table =>
                            {
                                string[] rs = GlobalState.cfgapp[11].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                                table.ColumnsDefinition(columns =>
                                {
                                    for (int i = 0; i < rs.Count(); i++)
                                    {
                                        columns.RelativeColumn(1f);
                                    }
                                });
                                int gi = 0;
                                foreach (string ss in rs)
                                {
                                    if (gi == 0)
                                    {
                                        table.Cell().Border(0).BorderLeft(1).AlignCenter().Height(80).Text(ss);
                                    }
                                    else if (gi == rs.Length - 1)
                                    {
                                        table.Cell().Border(0).BorderRight(1).AlignCenter().Height(80).Text(ss);
                                    }
                                    else
                                    {
                                        table.Cell().Border(0).AlignCenter().Height(80).Text(ss);
                                    }
                                    gi++;
                                }
                            });
                            x.Item().PaddingHorizontal(10).Border(0.25f).BorderColor("#000000").Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                });
                                table.Cell().Row(row =>
                                {
                                    row.RelativeItem(1).BorderLeft(1).BorderRight(1).BorderBottom(1).PaddingTop(5).ExtendVertical().AlignCenter().Text("單據黏貼處").FontSize(20).FontColor("#bdbdbd");
                                });
                            });
                        });
                        // Footer shows the kind name in place of mainDats[1].
                        page.Footer().Padding(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                            });
                            table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text(typeName);
                            table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員簽章頁");
                        });
                    });
                }
            });
            return result;
        }

        /// <summary>
        /// Disposes the designer container when disposing, then lets Form release its own resources
        /// and child controls.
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
        /// Designer setup: the viewer at (10, 10), 1000 × 1000, on a borderless 1667 × 1040 form
        /// with DPI scaling and a background image. The form uses a manual start position, has no
        /// taskbar entry, and wires the Load handler that hooks up the page counter.
        /// </summary>
        private void InitializeComponent()
        {
            this.pv1 = new PdfViewer();
            this.SuspendLayout();
            // 
            // pv1
            // 
            this.pv1.Location = new Point(10, 10);
            this.pv1.Name = "pv1";
            this.pv1.Size = new Size(1000, 1000);
            this.pv1.TabIndex = 0;
            // 
            // FormViewInComeDay
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(202, 201, 201);
            this.BackgroundImage = Resources.report_back1;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(1667, 1040);
            this.Controls.Add(this.pv1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormViewInCome";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FormViewInCome";
            this.Load += new EventHandler(this.FormViewInComeDay_Load);
            this.ResumeLayout(false);
        }

    }
}
