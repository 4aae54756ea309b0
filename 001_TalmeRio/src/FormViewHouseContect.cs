/*
 * Builds a residents' contact list as a PDF in memory with QuestPDF, shows it in a PdfiumViewer
 * control, and lets the user jump between pages, zoom, print or save it. ShowWindow checks ATLock
 * first. SetInfo then loads rows from SqliteFunc.GetPdfHouseContect into dats, and MakePDF renders
 * the document from MakePdfA5 into a MemoryStream that becomes pv1.Document. MakePDF also labels
 * up to 36 image buttons from PdfVars.PageInfos and records in cfgBns which renderer page each one
 * opens. Every image button reports its index to BnAccV1, whose switch routes it to printing,
 * saving, closing, paging or zooming. The button array, the page map and the viewer document are
 * shared state, so InitV1 must run before MakePDF, and MakePDF must run before any print, save or
 * page command.
 */
namespace TalmeRio {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;
    using QuestPDF.Fluent;
    using PdfiumViewer;
    
    /// <summary>
    /// Borderless report window holding one PDF viewer plus an array of image buttons. The close
    /// button hides the form by moving it off-screen instead of closing it, so one instance keeps
    /// its controls and document between uses.
    /// </summary>
    public class FormViewHouseContect : Form {
        /// <summary>
        /// Set in the constructor to the instance being built; each construction overwrites it with
        /// the new instance.
        /// </summary>
        public static FormViewHouseContect Core;
        /// <summary>
        /// Screen position used whenever the window is shown. ShowWindow and MakePDF both move the
        /// form back here after the close button has pushed it to x = 10000.
        /// </summary>
        private System.Drawing.Point posMain = new Point(126, 0);
        /// <summary>
        /// Rows read by SetInfo and consumed by MakePdfA5. Each row is indexed from 0 through 8
        /// there, so every row needs at least nine entries.
        /// </summary>
        private List<string[]> dats;
        /// <summary>
        /// Maps a 0-based page-button slot (button index minus BNV16) to a renderer page index.
        /// MakePDF rebuilds it on each run and ShowPage reads it.
        /// </summary>
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// Raised by the Load handler so that the first display change after the handler is
        /// attached is ignored instead of writing the page counter.
        /// </summary>
        private bool pdfLoding = false;
        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        /// <summary>
        /// Font size applied to every column title and data cell of the contact table in MakePdfA5.
        /// </summary>
        private float fontSizeBase = 12f; 
        //
        private ImgBn[] bnsV1;
        /// <summary>
        /// Two text boxes: slot 0 shows the report title, and slot 1 shows the page counter written
        /// by Renderer_DisplayRectangleChanged.
        /// </summary>
        private TextBoxPro[] txsV1;
        //
        #region BNV //Button編號
        private const int FormViewHouseContect_BNV10 = 0;
        /// <summary>
        /// Each constant is the previous one plus one, so the values run from 0 to 46 and double as
        /// indexes into bnsV1. The suffix after BNV1 is the value: BNV15 is 5, BNV110 is 10 and
        /// BNV146 is 46. Inserting a constant in the middle renumbers everything after it,
        /// including the page range BNV16 to BNV141 that BnAccV1 and MakePDF compute offsets from.
        /// </summary>
        private const int FormViewHouseContect_BNV11 = FormViewHouseContect_BNV10 + 1;
        private const int FormViewHouseContect_BNV12 = FormViewHouseContect_BNV11 + 1;
        private const int FormViewHouseContect_BNV13 = FormViewHouseContect_BNV12 + 1;
        private const int FormViewHouseContect_BNV14 = FormViewHouseContect_BNV13 + 1;
        private const int FormViewHouseContect_BNV15 = FormViewHouseContect_BNV14 + 1;
        private const int FormViewHouseContect_BNV16 = FormViewHouseContect_BNV15 + 1;
        private const int FormViewHouseContect_BNV17 = FormViewHouseContect_BNV16 + 1;
        private const int FormViewHouseContect_BNV18 = FormViewHouseContect_BNV17 + 1;
        private const int FormViewHouseContect_BNV19 = FormViewHouseContect_BNV18 + 1;
        private const int FormViewHouseContect_BNV110 = FormViewHouseContect_BNV19 + 1;
        private const int FormViewHouseContect_BNV111 = FormViewHouseContect_BNV110 + 1;
        private const int FormViewHouseContect_BNV112 = FormViewHouseContect_BNV111 + 1;
        private const int FormViewHouseContect_BNV113 = FormViewHouseContect_BNV112 + 1;
        private const int FormViewHouseContect_BNV114 = FormViewHouseContect_BNV113 + 1;
        private const int FormViewHouseContect_BNV115 = FormViewHouseContect_BNV114 + 1;
        private const int FormViewHouseContect_BNV116 = FormViewHouseContect_BNV115 + 1;
        private const int FormViewHouseContect_BNV117 = FormViewHouseContect_BNV116 + 1;
        private const int FormViewHouseContect_BNV118 = FormViewHouseContect_BNV117 + 1;
        private const int FormViewHouseContect_BNV119 = FormViewHouseContect_BNV118 + 1;
        private const int FormViewHouseContect_BNV120 = FormViewHouseContect_BNV119 + 1;
        private const int FormViewHouseContect_BNV121 = FormViewHouseContect_BNV120 + 1;
        private const int FormViewHouseContect_BNV122 = FormViewHouseContect_BNV121 + 1;
        private const int FormViewHouseContect_BNV123 = FormViewHouseContect_BNV122 + 1;
        private const int FormViewHouseContect_BNV124 = FormViewHouseContect_BNV123 + 1;
        private const int FormViewHouseContect_BNV125 = FormViewHouseContect_BNV124 + 1;
        private const int FormViewHouseContect_BNV126 = FormViewHouseContect_BNV125 + 1;
        private const int FormViewHouseContect_BNV127 = FormViewHouseContect_BNV126 + 1;
        private const int FormViewHouseContect_BNV128 = FormViewHouseContect_BNV127 + 1;
        private const int FormViewHouseContect_BNV129 = FormViewHouseContect_BNV128 + 1;
        private const int FormViewHouseContect_BNV130 = FormViewHouseContect_BNV129 + 1;
        private const int FormViewHouseContect_BNV131 = FormViewHouseContect_BNV130 + 1;
        private const int FormViewHouseContect_BNV132 = FormViewHouseContect_BNV131 + 1;
        private const int FormViewHouseContect_BNV133 = FormViewHouseContect_BNV132 + 1;
        private const int FormViewHouseContect_BNV134 = FormViewHouseContect_BNV133 + 1;
        private const int FormViewHouseContect_BNV135 = FormViewHouseContect_BNV134 + 1;
        private const int FormViewHouseContect_BNV136 = FormViewHouseContect_BNV135 + 1;
        private const int FormViewHouseContect_BNV137 = FormViewHouseContect_BNV136 + 1;
        private const int FormViewHouseContect_BNV138 = FormViewHouseContect_BNV137 + 1;
        private const int FormViewHouseContect_BNV139 = FormViewHouseContect_BNV138 + 1;
        private const int FormViewHouseContect_BNV140 = FormViewHouseContect_BNV139 + 1;
        private const int FormViewHouseContect_BNV141 = FormViewHouseContect_BNV140 + 1;
        private const int FormViewHouseContect_BNV142 = FormViewHouseContect_BNV141 + 1;
        private const int FormViewHouseContect_BNV143 = FormViewHouseContect_BNV142 + 1;
        private const int FormViewHouseContect_BNV144 = FormViewHouseContect_BNV143 + 1;
        private const int FormViewHouseContect_BNV145 = FormViewHouseContect_BNV144 + 1;
        private const int FormViewHouseContect_BNV146 = FormViewHouseContect_BNV145 + 1;
        #endregion
        //TXV //Txbox編號
        private const int FormViewHouseContect_TXV10 = 0;
        /// <summary>
        /// Slot 1 of txsV1; slot 0 is TXV10.
        /// </summary>
        private const int FormViewHouseContect_TXV11 = FormViewHouseContect_TXV10 + 1;
        //
        private PdfViewer pv1; 
        //
        protected override CreateParams CreateParams {
            // Adds one extended-style bit to the parameters Windows uses when it creates the
            // form's handle. It takes effect only when the handle is created, and all other base
            // parameters are kept.
            get {
                var c = base.CreateParams;
                c.ExStyle |= 0x02000000;
                return c;
            }
        }
        /// <summary>
        /// Builds the designer controls first so that pv1 exists, records this instance in Core,
        /// applies the scaling setting from ToolFunc, and then creates the buttons and text boxes.
        /// No PDF is built here; that waits for ShowWindow.
        /// </summary>
        public FormViewHouseContect() {
            InitializeComponent();
            Core = this;
            // Applied after InitializeComponent, which has already chosen Dpi as the
            // AutoScaleMode.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1(); //按鈕，必須在InitializeComponent後執行
        }
        /// <summary>
        /// Entry point for showing the report. The ATLock check gates everything; after it, each
        /// call reads the database again and rebuilds the whole document.
        /// </summary>
        public void ShowWindow() {
            // When CheckLocal fails, the alert shows ATLock.msg and the method returns before any
            // data is read, leaving any earlier document in the viewer.
            if (!ATLock.CheckLocal(true)) {
                FormAlert.Show(ATLock.msg, true);
                return;
            }
            // MakePDF already shows the form at posMain at its end; the lines below place it and
            // raise it again at the same spot.
            int b = SetInfo();
            this.Location = posMain;
            Show();
            this.BringToFront();
        }
        #region V1
        /// <summary>
        /// Creates all 47 image buttons and both text boxes, registers each button with ResBox, and
        /// adds everything to the form. It is called once from the constructor; a second call would
        /// add a second set of control instances to Controls.
        /// </summary>
        private void InitV1() {
            // The size 47 is FormViewHouseContect_BNV146 + 1. A new button needs a new constant and a
            // larger array.
            bnsV1 = new ImgBn[47]; //初始化
            
            // Called before any ImgBnAdd below, so this form's button registration starts from a
            // cleared ResBox.
            ResBox.Clear();
            #region 按鈕組
            // Right-hand column at x = 1561 holds 90×90 buttons: BNV10, BNV11 and BNV12 sit at y
            // 16, 121 and 226, and BNV13 and BNV14 sit at y 829 and 934.
            bnsV1[FormViewHouseContect_BNV10] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16)); 
            bnsV1[FormViewHouseContect_BNV11] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121)); 
            bnsV1[FormViewHouseContect_BNV12] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226)); 
            bnsV1[FormViewHouseContect_BNV13] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829)); 
            bnsV1[FormViewHouseContect_BNV14] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934)); 

            // BNV15 sits above the page list at y 120 and is hidden at the end of this method.
            bnsV1[FormViewHouseContect_BNV15] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120)); 
            // Left page column: BNV16 to BNV123 are 18 buttons at x = 1046, running from y 170
            // down in steps of 44, so the last one is at 170 + 17 × 44 = 918.
            bnsV1[FormViewHouseContect_BNV16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170)); 
            bnsV1[FormViewHouseContect_BNV17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214)); 
            bnsV1[FormViewHouseContect_BNV18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258)); 
            bnsV1[FormViewHouseContect_BNV19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302)); 
            bnsV1[FormViewHouseContect_BNV110] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346)); 
            bnsV1[FormViewHouseContect_BNV111] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390)); 
            bnsV1[FormViewHouseContect_BNV112] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434)); 
            bnsV1[FormViewHouseContect_BNV113] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478)); 
            bnsV1[FormViewHouseContect_BNV114] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522)); 
            bnsV1[FormViewHouseContect_BNV115] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566)); 
            bnsV1[FormViewHouseContect_BNV116] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610)); 
            bnsV1[FormViewHouseContect_BNV117] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654)); 
            bnsV1[FormViewHouseContect_BNV118] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698)); 
            bnsV1[FormViewHouseContect_BNV119] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742)); 
            bnsV1[FormViewHouseContect_BNV120] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786)); 
            bnsV1[FormViewHouseContect_BNV121] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830)); 
            bnsV1[FormViewHouseContect_BNV122] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874)); 
            bnsV1[FormViewHouseContect_BNV123] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918)); 
            // Right page column: BNV124 to BNV141 repeat the same 18 rows at x = 1296, which gives
            // 36 page buttons in all.
            bnsV1[FormViewHouseContect_BNV124] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170)); 
            bnsV1[FormViewHouseContect_BNV125] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214)); 
            bnsV1[FormViewHouseContect_BNV126] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258)); 
            bnsV1[FormViewHouseContect_BNV127] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302)); 
            bnsV1[FormViewHouseContect_BNV128] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346)); 
            bnsV1[FormViewHouseContect_BNV129] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390)); 
            bnsV1[FormViewHouseContect_BNV130] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434)); 
            bnsV1[FormViewHouseContect_BNV131] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478)); 
            bnsV1[FormViewHouseContect_BNV132] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522)); 
            bnsV1[FormViewHouseContect_BNV133] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566)); 
            bnsV1[FormViewHouseContect_BNV134] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610)); 
            bnsV1[FormViewHouseContect_BNV135] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654)); 
            bnsV1[FormViewHouseContect_BNV136] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698)); 
            bnsV1[FormViewHouseContect_BNV137] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742)); 
            bnsV1[FormViewHouseContect_BNV138] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786)); 
            bnsV1[FormViewHouseContect_BNV139] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830)); 
            bnsV1[FormViewHouseContect_BNV140] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874)); 
            bnsV1[FormViewHouseContect_BNV141] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918)); 

            // Viewer controls along the bottom: three 50×50 buttons at x 1046, 1098 and 1150, then
            // the 70×38 previous and next buttons at x 1208 and 1340. The gap between those last
            // two holds the page counter text box at x 1279.
            bnsV1[FormViewHouseContect_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
            bnsV1[FormViewHouseContect_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
            bnsV1[FormViewHouseContect_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
            bnsV1[FormViewHouseContect_BNV145] = new ImgBn("report_c4", new Size(70, 38), new Point(1208, 982));
            bnsV1[FormViewHouseContect_BNV146] = new ImgBn("report_c5", new Size(70, 38), new Point(1340, 982));

            
            // Each button gets BnAccV1 as its handler and its own index as a string, which BnAccV1
            // converts back with Convert.ToInt32. The ref argument hands the array slot itself to
            // ResBox.ImgBnAdd.
            bnsV1[FormViewHouseContect_BNV10].SetEvent(BnAccV1, FormViewHouseContect_BNV10.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV10]);
            bnsV1[FormViewHouseContect_BNV11].SetEvent(BnAccV1, FormViewHouseContect_BNV11.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV11]);
            bnsV1[FormViewHouseContect_BNV12].SetEvent(BnAccV1, FormViewHouseContect_BNV12.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV12]);
            bnsV1[FormViewHouseContect_BNV13].SetEvent(BnAccV1, FormViewHouseContect_BNV13.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV13]); 
            bnsV1[FormViewHouseContect_BNV14].SetEvent(BnAccV1, FormViewHouseContect_BNV14.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV14]);
            bnsV1[FormViewHouseContect_BNV15].SetEvent(BnAccV1, FormViewHouseContect_BNV15.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV15]);
            bnsV1[FormViewHouseContect_BNV16].SetEvent(BnAccV1, FormViewHouseContect_BNV16.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV16]);
            bnsV1[FormViewHouseContect_BNV17].SetEvent(BnAccV1, FormViewHouseContect_BNV17.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV17]);
            bnsV1[FormViewHouseContect_BNV18].SetEvent(BnAccV1, FormViewHouseContect_BNV18.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV18]);
            bnsV1[FormViewHouseContect_BNV19].SetEvent(BnAccV1, FormViewHouseContect_BNV19.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV19]);
            bnsV1[FormViewHouseContect_BNV110].SetEvent(BnAccV1, FormViewHouseContect_BNV110.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV110]);
            bnsV1[FormViewHouseContect_BNV111].SetEvent(BnAccV1, FormViewHouseContect_BNV111.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV111]);
            bnsV1[FormViewHouseContect_BNV112].SetEvent(BnAccV1, FormViewHouseContect_BNV112.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV112]);
            bnsV1[FormViewHouseContect_BNV113].SetEvent(BnAccV1, FormViewHouseContect_BNV113.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV113]);
            bnsV1[FormViewHouseContect_BNV114].SetEvent(BnAccV1, FormViewHouseContect_BNV114.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV114]);
            bnsV1[FormViewHouseContect_BNV115].SetEvent(BnAccV1, FormViewHouseContect_BNV115.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV115]);
            bnsV1[FormViewHouseContect_BNV116].SetEvent(BnAccV1, FormViewHouseContect_BNV116.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV116]);
            bnsV1[FormViewHouseContect_BNV117].SetEvent(BnAccV1, FormViewHouseContect_BNV117.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV117]);
            bnsV1[FormViewHouseContect_BNV118].SetEvent(BnAccV1, FormViewHouseContect_BNV118.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV118]);
            bnsV1[FormViewHouseContect_BNV119].SetEvent(BnAccV1, FormViewHouseContect_BNV119.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV119]);
            bnsV1[FormViewHouseContect_BNV120].SetEvent(BnAccV1, FormViewHouseContect_BNV120.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV120]);
            bnsV1[FormViewHouseContect_BNV121].SetEvent(BnAccV1, FormViewHouseContect_BNV121.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV121]);
            bnsV1[FormViewHouseContect_BNV122].SetEvent(BnAccV1, FormViewHouseContect_BNV122.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV122]);
            bnsV1[FormViewHouseContect_BNV123].SetEvent(BnAccV1, FormViewHouseContect_BNV123.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV123]);
            bnsV1[FormViewHouseContect_BNV124].SetEvent(BnAccV1, FormViewHouseContect_BNV124.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV124]);
            bnsV1[FormViewHouseContect_BNV125].SetEvent(BnAccV1, FormViewHouseContect_BNV125.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV125]);
            bnsV1[FormViewHouseContect_BNV126].SetEvent(BnAccV1, FormViewHouseContect_BNV126.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV126]);
            bnsV1[FormViewHouseContect_BNV127].SetEvent(BnAccV1, FormViewHouseContect_BNV127.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV127]);
            bnsV1[FormViewHouseContect_BNV128].SetEvent(BnAccV1, FormViewHouseContect_BNV128.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV128]);
            bnsV1[FormViewHouseContect_BNV129].SetEvent(BnAccV1, FormViewHouseContect_BNV129.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV129]);
            bnsV1[FormViewHouseContect_BNV130].SetEvent(BnAccV1, FormViewHouseContect_BNV130.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV130]);
            bnsV1[FormViewHouseContect_BNV131].SetEvent(BnAccV1, FormViewHouseContect_BNV131.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV131]);
            bnsV1[FormViewHouseContect_BNV132].SetEvent(BnAccV1, FormViewHouseContect_BNV132.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV132]);
            bnsV1[FormViewHouseContect_BNV133].SetEvent(BnAccV1, FormViewHouseContect_BNV133.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV133]);
            bnsV1[FormViewHouseContect_BNV134].SetEvent(BnAccV1, FormViewHouseContect_BNV134.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV134]);
            bnsV1[FormViewHouseContect_BNV135].SetEvent(BnAccV1, FormViewHouseContect_BNV135.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV135]);
            bnsV1[FormViewHouseContect_BNV136].SetEvent(BnAccV1, FormViewHouseContect_BNV136.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV136]);
            bnsV1[FormViewHouseContect_BNV137].SetEvent(BnAccV1, FormViewHouseContect_BNV137.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV137]);
            bnsV1[FormViewHouseContect_BNV138].SetEvent(BnAccV1, FormViewHouseContect_BNV138.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV138]);
            bnsV1[FormViewHouseContect_BNV139].SetEvent(BnAccV1, FormViewHouseContect_BNV139.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV139]);
            bnsV1[FormViewHouseContect_BNV140].SetEvent(BnAccV1, FormViewHouseContect_BNV140.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV140]);
            bnsV1[FormViewHouseContect_BNV141].SetEvent(BnAccV1, FormViewHouseContect_BNV141.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV141]);
            bnsV1[FormViewHouseContect_BNV142].SetEvent(BnAccV1, FormViewHouseContect_BNV142.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV142]);
            bnsV1[FormViewHouseContect_BNV143].SetEvent(BnAccV1, FormViewHouseContect_BNV143.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV143]);
            bnsV1[FormViewHouseContect_BNV144].SetEvent(BnAccV1, FormViewHouseContect_BNV144.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV144]);
            bnsV1[FormViewHouseContect_BNV145].SetEvent(BnAccV1, FormViewHouseContect_BNV145.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV145]);
            bnsV1[FormViewHouseContect_BNV146].SetEvent(BnAccV1, FormViewHouseContect_BNV146.ToString()); 
            ResBox.ImgBnAdd(ref bnsV1[FormViewHouseContect_BNV146]);
            
            ResBox.ImgBnRun("16v.zip"); // 必須先執行，置換按鈕文字圖
            ResBox.ImgBnInit(); // 必須最後執行
            
            // FormViewHouseContect_BNV136 is used here as a count, not as a button. Its value is 36, the
            // number of page buttons from BNV16 (index 6) to BNV141 (index 41).
            for (int a1 = 0; a1 < FormViewHouseContect_BNV136; a1++) { 
                // Page buttons get a transparent background and are made on/off buttons with
                // SetOnOff.
                bnsV1[FormViewHouseContect_BNV16 + a1].BackColor = Color.Transparent;
                bnsV1[FormViewHouseContect_BNV16 + a1].SetOnOff();
                // Each of the 36 page buttons is then passed every other page button through
                // AddXOR, skipping itself, which makes 36 × 35 = 1260 calls in total.
                for (int a2 = 0; a2 < FormViewHouseContect_BNV136; a2++) {
                    if (a1 == a2) continue;
                    bnsV1[FormViewHouseContect_BNV16 + a1].AddXOR(bnsV1[FormViewHouseContect_BNV16 + a2]);
                }
            }
            bnsV1[FormViewHouseContect_BNV10].Visible = false;//下載
            bnsV1[FormViewHouseContect_BNV13].Visible = false;//消除
            
            // All 47 buttons are added to Controls in index order, hidden ones included, so their
            // Visible flag can be switched later without adding them again.
            Controls.Add(bnsV1[FormViewHouseContect_BNV10]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV11]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV12]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV13]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV14]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV15]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV16]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV17]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV18]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV19]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV110]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV111]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV112]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV113]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV114]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV115]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV116]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV117]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV118]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV119]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV120]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV121]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV122]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV123]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV124]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV125]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV126]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV127]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV128]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV129]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV130]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV131]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV132]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV133]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV134]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV135]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV136]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV137]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV138]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV139]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV140]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV141]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV142]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV143]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV144]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV145]);
            Controls.Add(bnsV1[FormViewHouseContect_BNV146]);
            
            #endregion
            #region TXV
            // The size 2 is FormViewHouseContect_TXV11 + 1.
            txsV1 = new TextBoxPro[2];
            // Title box, 480×40 at (1051, 42), above the page list. MakePdfA5 writes the report
            // title into it and makes it read-only.
            txsV1[FormViewHouseContect_TXV10] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(480, 40),
                new System.Drawing.Point(1051, 42),
                System.Drawing.Color.FromArgb(255, 45, 45, 45), System.Drawing.Color.FromArgb(255, 226, 226, 226),
                22f, 1, false, false, 2, 20, 0, 0);
            // Page counter box, 60×40 at (1279, 991), between the previous and next buttons.
            // Renderer_DisplayRectangleChanged writes the page/total text here.
            txsV1[FormViewHouseContect_TXV11] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(60, 40),
                new System.Drawing.Point(1279, 991),
                System.Drawing.Color.FromArgb(255, 61, 68, 101), System.Drawing.Color.FromArgb(255, 232, 232, 232),
                14f, 1, true, false, 2, 6, 0, 0);
            
            // The form hosts the inner txtBox of each TextBoxPro, not the TextBoxPro itself.
            Controls.Add(txsV1[FormViewHouseContect_TXV10].txtBox);
            Controls.Add(txsV1[FormViewHouseContect_TXV11].txtBox);
            
            // Both boxes start empty; their content is set later through SetValueAndReadOnly.
            txsV1[FormViewHouseContect_TXV10].Init(0, "", KeyPressType.All, false, false);
            txsV1[FormViewHouseContect_TXV11].Init(0, "", KeyPressType.All, false, false);
            
            bnsV1[FormViewHouseContect_BNV15].Visible = false; //report_b1隱藏
            bnsV1[FormViewHouseContect_BNV11].Visible = false; //列印隱藏
            #endregion
        }
        /// <summary>
        /// Single click handler for every button in bnsV1. The switch expects t to be the index
        /// string that InitV1 passed to SetEvent, and each case compares it against the same BNV
        /// constants used as array indexes.
        /// </summary>
        private void BnAccV1(string t, string arp) {
            switch (Convert.ToInt32(t)) { // 這裡是依照上方設定的按鈕編號
                case FormViewHouseContect_BNV10://下載PDF
                    break;
                case FormViewHouseContect_BNV11://列印
                    ShowPrint();
                    break;
                case FormViewHouseContect_BNV12://儲存PDF
                    SavePDF();
                    break;
                case FormViewHouseContect_BNV13://消除
                    break;
                case FormViewHouseContect_BNV14://關閉
                    // Closing only moves the form to x = 10000, outside the visible screen. The
                    // form, its buttons and the loaded PDF stay alive, and ShowWindow brings the
                    // form back to posMain.
                    Location = new Point(10000, 0);
                    break;
                case FormViewHouseContect_BNV15:
                    ShowPage(FormViewHouseContect_BNV15 - FormViewHouseContect_BNV16 + 1);
                    break;
                // Page buttons map to a 1-based button number by index − BNV16 + 1: BNV16 (6)
                // gives 1, BNV17 (7) gives 2, and BNV141 (41) gives 36. ShowPage subtracts the 1
                // again before reading cfgBns.
                case FormViewHouseContect_BNV16:
                    ShowPage(FormViewHouseContect_BNV16 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV17:
                    ShowPage(FormViewHouseContect_BNV17 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV18:
                    ShowPage(FormViewHouseContect_BNV18 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV19:
                    ShowPage(FormViewHouseContect_BNV19 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV110:
                    ShowPage(FormViewHouseContect_BNV110 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV111:
                    ShowPage(FormViewHouseContect_BNV111 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV112:
                    ShowPage(FormViewHouseContect_BNV112 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV113:
                    ShowPage(FormViewHouseContect_BNV113 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV114:
                    ShowPage(FormViewHouseContect_BNV114 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV115:
                    ShowPage(FormViewHouseContect_BNV115 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV116:
                    ShowPage(FormViewHouseContect_BNV116 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV117:
                    ShowPage(FormViewHouseContect_BNV117 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV118:
                    ShowPage(FormViewHouseContect_BNV118 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV119:
                    ShowPage(FormViewHouseContect_BNV119 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV120:
                    ShowPage(FormViewHouseContect_BNV120 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV121:
                    ShowPage(FormViewHouseContect_BNV121 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV122:
                    ShowPage(FormViewHouseContect_BNV122 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV123:
                    ShowPage(FormViewHouseContect_BNV123 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV124:
                    ShowPage(FormViewHouseContect_BNV124 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV125:
                    ShowPage(FormViewHouseContect_BNV125 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV126:
                    ShowPage(FormViewHouseContect_BNV126 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV127:
                    ShowPage(FormViewHouseContect_BNV127 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV128:
                    ShowPage(FormViewHouseContect_BNV128 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV129:
                    ShowPage(FormViewHouseContect_BNV129 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV130:
                    ShowPage(FormViewHouseContect_BNV130 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV131:
                    ShowPage(FormViewHouseContect_BNV131 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV132:
                    ShowPage(FormViewHouseContect_BNV132 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV133:
                    ShowPage(FormViewHouseContect_BNV133 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV134:
                    ShowPage(FormViewHouseContect_BNV134 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV135:
                    ShowPage(FormViewHouseContect_BNV135 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV136:
                    ShowPage(FormViewHouseContect_BNV136 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV137:
                    ShowPage(FormViewHouseContect_BNV137 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV138:
                    ShowPage(FormViewHouseContect_BNV138 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV139:
                    ShowPage(FormViewHouseContect_BNV139 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV140:
                    ShowPage(FormViewHouseContect_BNV140 - FormViewHouseContect_BNV16 + 1);
                    break;
                case FormViewHouseContect_BNV141:
                    ShowPage(FormViewHouseContect_BNV141 - FormViewHouseContect_BNV16 + 1);
                    break;
                // The three view buttons change only the renderer's zoom; see ShowCenter,
                // ShowWidth and ShowHeight.
                case FormViewHouseContect_BNV142://回中心
                    ShowCenter();
                    break;
                case FormViewHouseContect_BNV143://符合寬度
                    ShowWidth();
                    break;
                case FormViewHouseContect_BNV144://符合高度
                    ShowHeight();
                    break;
                case FormViewHouseContect_BNV145://上一頁
                    // Renderer.Page is 0-based, so the previous button does nothing on the first
                    // page.
                    int pageABL = pv1.Renderer.Page;
                    if (pageABL > 0) pv1.Renderer.Page = pageABL - 1;
                    break;
                case FormViewHouseContect_BNV146://下一頁
                    // Stops at the last page: with 3 pages, PageCount − 1 is 2, so on page index 2
                    // the test 2 < 2 fails and the page stays where it is.
                    int pageABN = pv1.Renderer.Page;
                    int pageABC = pv1.Document.PageCount;
                    if (pageABN < pageABC - 1) pv1.Renderer.Page = pageABN + 1;
                    break;
            }
        }
        private void FormViewHouseContect_EnterKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// Runs when the form is first shown. The flag is raised before the handler is attached, so
        /// the first DisplayRectangleChanged that reaches the handler is swallowed.
        /// </summary>
        private void FormViewHouseContect_Load(object sender, EventArgs e) {
            pdfLoding = true;
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        /// <summary>
        /// Keeps the page counter in step with the viewer. Every later display change, including
        /// page moves from the buttons, rewrites the text box.
        /// </summary>
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e) {
            if (pdfLoding) { pdfLoding = false; return; }
            // Without a loaded document there is no page count to show, so the box is left
            // unchanged.
            if (pv1.Document == null) return;
            // Renderer.Page is 0-based and the counter is 1-based, so page index 0 of a 4-page
            // document shows as 1/4.
            txsV1[FormViewHouseContect_TXV11].SetValueAndReadOnly((pv1.Renderer.Page+1) + "/" + pv1.Document.PageCount);
        }
        /// <summary>
        /// Saves the PDF currently loaded in pv1 to a file the user picks. pv1.Document must
        /// already be set, which MakePDF does.
        /// </summary>
        private void SavePDF() {
            SaveFileDialog dlg = new SaveFileDialog();
            // FormViewHouseContect_BNV112 has the value 12, so this reads cfgapp[12] as the base save
            // folder.
            string p1 = GlobalState.cfgapp[FormViewHouseContect_BNV112];
            // The suggested folder is base\cfgapp[3]\year\month, where the year and month parts
            // come from SqlFunc.TimeToRocY and SqlFunc.TimeToM for today's date.
            string path1 = p1 + "\\" + GlobalState.cfgapp[3];
            string path2 = path1 + "\\" + SqlFunc.TimeToRocY(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            string path3 = path2 + "\\" + SqlFunc.TimeToM(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            // The subfolders are created one level at a time, and only when the base folder from
            // cfgapp already exists. Otherwise InitialDirectory is left unset and the dialog opens
            // at its own default.
            if (Directory.Exists(p1)) {
                if (!Directory.Exists(path1)) Directory.CreateDirectory(path1);
                if (!Directory.Exists(path2)) Directory.CreateDirectory(path2);
                if (!Directory.Exists(path3)) Directory.CreateDirectory(path3);
                dlg.InitialDirectory = path3;
            }
            // The default file name carries the date text from SqlFunc.GetRocYMDForFile, so saves
            // made on different days get different names.
            dlg.FileName = "住戶通訊名單[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            dlg.Title = "選擇存檔位置"; // 设置对话框的标题
            dlg.Filter = "PDF Files (*.pdf)|*.*"; // 筛选文件类型
            if (dlg.ShowDialog() == DialogResult.OK) {
                string p = dlg.FileName; // 用户选择的文件路径和文件名
                // Writes the in-memory document as it was generated; nothing is rebuilt from the
                // database for the save.
                pv1.Document.Save(p);
            }
        }
        /// <summary>
        /// Reloads the rows into dats and rebuilds the PDF. MakePDF returns 1, and that value is
        /// passed through as the result.
        /// </summary>
        private int SetInfo() {
            dats = SqliteFunc.GetPdfHouseContect();
            int a = MakePDF();
            return a;
        }
        /// <summary>
        /// Turns a 1-based button number into a renderer page. After the − 1, cfgBns holds keys
        /// from 0 up to the number of labelled buttons, and each key k maps to k, so slot 2 opens
        /// page index 2. A key missing from cfgBns makes the indexer throw KeyNotFoundException.
        /// </summary>
        private void ShowPage(int ptype) {
            ptype = ptype - 1;
            pv1.Renderer.Page = cfgBns[ptype];
        }
        /// <summary>
        /// Prints the loaded document through the standard print dialog, which needs pv1.Document
        /// as set by MakePDF. With AllowCurrentPage false, the dialog offers no current-page
        /// option.
        /// </summary>
        private void ShowPrint() {
            PrintDialog dlg = new PrintDialog();
            dlg.AllowCurrentPage = false;
            // CreatePrintDocument builds a PrintDocument from the Pdfium document, and the dialog
            // writes the chosen printer settings into it before Print is called.
            dlg.Document = pv1.Document.CreatePrintDocument();
            if (dlg.ShowDialog() == DialogResult.OK) {
                dlg.Document.Print(); // 使用用户选择的打印机打印
            }
        }
        /// <summary>
        /// Resets the renderer to zoom 1.
        /// </summary>
        private void ShowCenter() {
            pv1.Renderer.Zoom = 1;
        }
        /// <summary>
        /// Zooms the renderer in by one step through ZoomIn.
        /// </summary>
        private void ShowWidth() {
            pv1.Renderer.ZoomIn();
        }
        /// <summary>
        /// Zooms the renderer out by one step through ZoomOut.
        /// </summary>
        private void ShowHeight() {
            pv1.Renderer.ZoomOut();
        }
        /// <summary>
        /// Generates the report and loads it into the viewer. Order matters here: PdfVars is reset
        /// before QuestPDF generates the document, and PdfVars.PageInfos is read only after
        /// GeneratePdf has run, to label the page buttons and fill cfgBns. The loading window
        /// covers the whole build and is hidden before the form is placed and shown.
        /// </summary>
        private int MakePDF() {
            FormLoading.ShowWindow();
            // The UI thread sleeps 100 ms after the loading window is shown and before generation
            // starts.
            System.Threading.Thread.Sleep(100);
            PdfVars.Init();
            // Type 5 is also the number that MakePdfA5 passes to PageVars in the page header.
            PdfVars.SetType(new int[] { 5 });

            int sumCount = 0;
            int a1 = 0;
            // Emptied so that keys from the previous run cannot collide with the Add calls below,
            // since Dictionary.Add throws on a duplicate key.
            cfgBns.Clear();
            // The whole PDF lives in this stream; nothing is written to disk until SavePDF.
            MemoryStream ms = new MemoryStream();

            QuestPDF.Fluent.Document qpdfA1 = MakePdfA5();
            // MakePdfA5 supplies the only document in the merge, so the output is that document
            // with default metadata.
            MergedDocument mpdf = new MergedDocument(QuestPDF.Infrastructure.DocumentMetadata.Default, new QuestPDF.Infrastructure.IDocument[] { qpdfA1 });
            mpdf.GeneratePdf(ms);
            // Replaces the viewer's document with the one just generated.
            pv1.Document = PdfDocument.Load(ms);
            // All 36 page buttons are hidden first, so buttons left over from a longer previous
            // report do not stay visible.
            for (int a = 0; a < FormViewHouseContect_BNV136; a++) {
                bnsV1[FormViewHouseContect_BNV16 + a].Visible = false;
            }
            // Key 0 maps to page 0 before the loop. Each pass below adds key a1 with value
            // sumCount, and both have grown by one per pass, so with k entries in PageInfos the
            // map ends with keys 0 to k, each mapping to itself.
            cfgBns.Add(0, 0);
            foreach (string pageInfo in PdfVars.PageInfos) {
                sumCount = sumCount + 1;
                // At most 36 entries are shown. When a1 reaches 36 the loop stops, so a 40-entry
                // PageInfos labels slots 0 to 35 and leaves cfgBns with keys 0 to 36.
                if (a1 >= FormViewHouseContect_BNV136) break;
                // Slot a1 gets the entry's text as its label and is made visible, in PageInfos
                // order from BNV16 onward.
                bnsV1[FormViewHouseContect_BNV16 + a1].SetLabelText(pageInfo);
                bnsV1[FormViewHouseContect_BNV16 + a1].Visible = true;
                a1 = a1 + 1;
                cfgBns.Add(a1, sumCount);
            }
            
            // Hides the loading window before the form is moved to posMain and brought to the
            // front.
            FormLoading.HideWindow();
            Location = posMain;
            Show();
            this.BringToFront();
            return 1;
        }
        private QuestPDF.Fluent.Document MakePDfTitle() {
            var document = QuestPDF.Fluent.Document.Create(container => {
                container.Page(page => {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
                    page.Content().Column(x => {
                        x.Item().Height(145).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190).Text("");
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(DateTime.Now.ToString("yyyy-MM-dd")) + "份").FontSize(26).FontColor("#175160");
                        x.Item().Height(390).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                    });
                });
            });
            return document;
        }

        /// <summary>
        /// Describes the contact report from dats as a QuestPDF document. It also writes the report
        /// title into the title text box, so txsV1 must already exist; InitV1 creates it in the
        /// constructor.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfA5() {
            txsV1[FormViewHouseContect_TXV10].SetValueAndReadOnly("住戶通訊名單");
            var document = QuestPDF.Fluent.Document.Create((QuestPDF.Infrastructure.IDocumentContainer container) => {
                container.Page(page => {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // The header is repeated on each page: first the PageVars dynamic item, then a
                    // 50-point spacer that SkipOnce leaves out on its first appearance, so page 1
                    // has no spacer and later pages do.
                    page.Header().Column(column => {
                        column.Item().Dynamic(new PageVars("住戶通訊名單", 5));
                        column.Item().SkipOnce().Height(50);
                    });
                    // The content is a padded spacer, then a one-row title table, then the contact
                    // table, which QuestPDF continues onto further pages as space runs out.
                    page.Content().Column(x => {
                        x.Item().Padding(10).Text("");
                        // Relative widths 1 : 4 : 1 give the title the middle two-thirds of the
                        // width, with the empty left cell balancing the date cell on the right.
                        x.Item().PaddingHorizontal(10).Table(table => {
                            table.ColumnsDefinition(columns => {
                                columns.RelativeColumn();
                                columns.RelativeColumn(4);
                                columns.RelativeColumn();
                            });
                            table.Cell().AlignCenter().AlignMiddle().Border(0).Padding(3).Text("");
                            table.Cell().AlignCenter().AlignMiddle().Border(0).Padding(3).Text(GlobalState.cfgapp[3] + "-住戶通訊名單").FontSize(24);
                            // The date text from SqlFunc.RocNowYMD is aligned to the right and to
                            // the bottom of the row.
                            table.Cell().AlignRight().AlignBottom().Border(0).Padding(3).Text(SqlFunc.RocNowYMD() + "製表").FontSize(14);
                        });
                        x.Item().PaddingHorizontal(10).Table(table => {
                            // Seven columns with weights 1, 1, 3, 3, 3, 3, 3 sum to 17, so each
                            // narrow column gets 1/17 of the width and each wide one 3/17. Cells
                            // fill left to right, seven per row, so each data row below must add
                            // exactly seven cells or every later cell shifts into the wrong
                            // column.
                            table.ColumnsDefinition(columns => {
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                            });
                            //Header
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Padding(3).Text("項次").FontSize(fontSizeBase);
                            // The column titles are plain cells, not table.Header, so they appear
                            // only once above the first row and do not repeat on later pages.
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Text("棟梯").FontSize(fontSizeBase);
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Text("戶號").FontSize(fontSizeBase);
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Text("聯絡1").FontSize(fontSizeBase);
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Text("聯絡2").FontSize(fontSizeBase);
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Text("聯絡3").FontSize(fontSizeBase);
                            table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").Text("備註").FontSize(fontSizeBase);
                            //
                            foreach (var mDats in dats) {
                                // In each data row, entries 0, 1 and 2 fill the first three
                                // columns.
                                table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").PaddingVertical(5).Text(mDats[0]).FontSize(fontSizeBase).Bold();
                                table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").PaddingVertical(5).Text(mDats[1]).FontSize(fontSizeBase).Bold();
                                table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").PaddingVertical(5).Text(mDats[2]).FontSize(fontSizeBase).Bold();
                                // Each contact column is a one-column nested table stacking two
                                // entries: column 4 shows entries 3 and 6, column 5 shows entries
                                // 4 and 7, and column 6 shows entries 5 and 8.
                                table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Table(table2 => {
                                    table2.ColumnsDefinition(columns => {
                                        columns.RelativeColumn();
                                    });
                                    table2.Cell().AlignCenter().AlignMiddle().Border(0).BorderColor("#000000").PaddingVertical(1).Text(mDats[3]).FontSize(fontSizeBase).Bold();
                                    table2.Cell().AlignCenter().AlignMiddle().Border(0).BorderColor("#000000").PaddingVertical(1).Text(mDats[6]).FontSize(fontSizeBase).Bold();
                                });
                                table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Table(table2 => {
                                    table2.ColumnsDefinition(columns => {
                                        columns.RelativeColumn();
                                    });
                                    table2.Cell().AlignCenter().AlignMiddle().Border(0).BorderColor("#000000").PaddingVertical(1).Text(mDats[4]).FontSize(fontSizeBase).Bold();
                                    table2.Cell().AlignCenter().AlignMiddle().Border(0).BorderColor("#000000").PaddingVertical(1).Text(mDats[7]).FontSize(fontSizeBase).Bold();
                                });
                                table.Cell().AlignCenter().AlignMiddle().Border(0.25f).BorderColor("#000000").Table(table2 => {
                                    table2.ColumnsDefinition(columns => {
                                        columns.RelativeColumn();
                                    });
                                    table2.Cell().AlignCenter().AlignMiddle().Border(0).BorderColor("#000000").PaddingVertical(1).Text(mDats[5]).FontSize(fontSizeBase).Bold();
                                    table2.Cell().AlignCenter().AlignMiddle().Border(0).BorderColor("#000000").PaddingVertical(1).Text(mDats[8]).FontSize(fontSizeBase).Bold();
                                });
                                // The seventh cell holds empty text, which keeps the count at
                                // seven cells per row.
                                table.Cell().AlignMiddle().AlignRight().Border(0.25f).BorderColor("#000000").PaddingVertical(5).PaddingRight(5).Text("");

                            }
                        });
                    });
                    // The footer holds only an empty padded text.
                    page.Footer().Padding(5).Text("");
                });
            });
            return document;
        }
        #endregion
        /// <summary>
        /// Disposes the components container, if there is one, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer

        /// <summary>
        /// Designer container. InitializeComponent never assigns it, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Creates the PdfiumViewer control pv1 at (10, 10) with size 1000×1000, left of the button
        /// columns that start at x = 1046. It sets up a borderless 1667×1040 client area with the
        /// background image, and wires the Load event to FormViewHouseContect_Load.
        /// </summary>
        private void InitializeComponent()
        {
            pv1 = new PdfiumViewer.PdfViewer();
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
            this.Load += new System.EventHandler(this.FormViewHouseContect_Load);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
