/*
 * Builds a yearly income, outlay and balance report as a PDF and shows it in a borderless viewer
 * form with image buttons for saving, page jumps, zoom and paging. ShowWindow runs first: it
 * passes the local ATLock check, then loads the year's months, item names and amounts into the
 * shared fields through SqliteFunc.GetPdfYearDats. MakePDF then has MakePdfA5 compose three
 * QuestPDF pages from those fields and renders them into memory. The result is loaded into the
 * PdfiumViewer control, and MakePDF maps the page buttons to pages through cfgBns. Every button
 * click comes back through BnAccV1, which sends it to the save, print, page or zoom helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;

using QuestPDF;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using QuestPDF.Helpers;
using PdfiumViewer;

using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;

namespace TalmeRio
{
    public partial class FormViewYear : Form
    {
        /// <summary>
        /// Set to the most recently constructed instance so other code can reach this form without
        /// holding a reference to it.
        /// </summary>
        public static FormViewYear Core;

        /// <summary>
        /// Screen position the form returns to each time the report is shown; MakePDF and
        /// ShowWindow both move the form here before showing it.
        /// </summary>
        private System.Drawing.Point posMain = new System.Drawing.Point(126, 0);

        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and all of its child controls
        /// double-buffered in one pass. This limits flicker when the many image buttons and the PDF
        /// viewer repaint together.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Turn on WS_EX_COMPOSITED style bit
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        #region 多頁用變數

        /// <summary>
        /// Maps a page-button slot to a PDF page index. MakePDF rebuilds it each time, so for n
        /// page entries it holds 0→0, 1→1 … n→n. ShowPage subtracts one from its argument before
        /// looking a slot up here.
        /// </summary>
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// Set once in FormViewYear_Load so the first DisplayRectangleChanged event from the viewer
        /// is swallowed; every later event refreshes the page counter.
        /// </summary>
        bool pdfLoding = false;

        #endregion

        #region 共用變數

        private List<string[]> dats;
        /// <summary>
        /// Year/month argument handed to ShowWindow. It is passed back to SqliteFunc and used to
        /// build the report titles and the default save file name.
        /// </summary>
        private string ymsArps;
        /// <summary>
        /// Month keys for the report, filled by GetPdfYearDats. Their order sets the month columns
        /// of all three tables. Each key must be unique, because the per-month totals are built
        /// with Dictionary.Add.
        /// </summary>
        private List<string> ymDats;
        /// <summary>
        /// Income item names with an integer value. MakePdfA5 prints a row only for items whose
        /// value is above zero, but it counts every item, printed or not, when it splits income
        /// into two groups.
        /// </summary>
        private Dictionary<string, int> titleItems;
        /// <summary>
        /// Income amounts per month key, then per item name. A month or item that is missing is
        /// printed as an empty cell.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> incomesDats;
        /// <summary>
        /// Outlay item names in row order. Unlike income items, every entry gets a row.
        /// </summary>
        private List<string> titleItemOutlays;
        /// <summary>
        /// Outlay amounts per month key, then per item name, read the same way as incomesDats.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> outlayesDats;
        /// <summary>
        /// Bank balance per month key, printed as the fourth row of the summary page.
        /// </summary>
        private Dictionary<string, int> bankDats;

        #endregion

        #region V1變數

        /// <summary>
        /// The 47 image buttons. Index 0-4 is the right-hand column, 5 is a hidden header, 6-41 are
        /// the page buttons, 42-44 are zoom and 45-46 step pages.
        /// </summary>
        ImgBn[] bnsV1;

        /// <summary>
        /// Two text boxes: index 0 shows the report title and index 1 shows the "page/total"
        /// counter.
        /// </summary>
        TextBoxPro[] txsV1;

        /// <summary>
        /// Button indexes into bnsV1. Each is also turned into the string tag that the click
        /// handler hands back to BnAccV1.
        /// </summary>
        private const int FormViewYear_BNV10 = 0;
        private const int FormViewYear_BNV11 = 1;
        private const int FormViewYear_BNV12 = 2;
        private const int FormViewYear_BNV13 = 3;
        private const int FormViewYear_BNV14 = 4;
        private const int FormViewYear_BNV15 = 5;
        private const int FormViewYear_BNV16 = 6;
        private const int FormViewYear_BNV17 = 7;
        private const int FormViewYear_BNV18 = 8;
        private const int FormViewYear_BNV19 = 9;
        private const int FormViewYear_BNV110 = 10;
        private const int FormViewYear_BNV111 = 11;
        private const int FormViewYear_BNV112 = 12;
        private const int FormViewYear_BNV113 = 13;
        private const int FormViewYear_BNV114 = 14;
        private const int FormViewYear_BNV115 = 15;
        private const int FormViewYear_BNV116 = 16;
        private const int FormViewYear_BNV117 = 17;
        private const int FormViewYear_BNV118 = 18;
        private const int FormViewYear_BNV119 = 19;
        private const int FormViewYear_BNV120 = 20;
        private const int FormViewYear_BNV121 = 21;
        private const int FormViewYear_BNV122 = 22;
        private const int FormViewYear_BNV123 = 23;
        private const int FormViewYear_BNV124 = 24;
        private const int FormViewYear_BNV125 = 25;
        private const int FormViewYear_BNV126 = 26;
        private const int FormViewYear_BNV127 = 27;
        private const int FormViewYear_BNV128 = 28;
        private const int FormViewYear_BNV129 = 29;
        private const int FormViewYear_BNV130 = 30;
        private const int FormViewYear_BNV131 = 31;
        private const int FormViewYear_BNV132 = 32;
        private const int FormViewYear_BNV133 = 33;
        private const int FormViewYear_BNV134 = 34;
        private const int FormViewYear_BNV135 = 35;
        private const int FormViewYear_BNV136 = 36;
        private const int FormViewYear_BNV137 = 37;
        private const int FormViewYear_BNV138 = 38;
        private const int FormViewYear_BNV139 = 39;
        private const int FormViewYear_BNV140 = 40;
        private const int FormViewYear_BNV141 = 41;
        private const int FormViewYear_BNV142 = 42;
        private const int FormViewYear_BNV143 = 43;
        private const int FormViewYear_BNV144 = 44;
        private const int FormViewYear_BNV145 = 45;
        private const int FormViewYear_BNV146 = 46;

        /// <summary>
        /// Indexes into txsV1: 0 is the title box and 1 is the page counter box.
        /// </summary>
        private const int FormViewYear_TXV10 = 0;    
        private const int FormViewYear_TXV11 = 1;    
        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();

        private const int FONT_SIZE = 10;

        #endregion

        /// <summary>
        /// InitializeComponent must run first so pv1 and the form's Controls collection exist
        /// before InitV1 adds the buttons and text boxes beside the viewer.
        /// </summary>
        public FormViewYear()
        {
            InitializeComponent();

            FormViewYear.Core = this;

            // The designer sets AutoScaleMode to Dpi; the dimensions are replaced here, after
            // InitializeComponent, with the value ToolFunc reports for the current display.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();   //解析度
            InitV1();
        }
        #region 頂層函數

        /// <summary>
        /// Entry point for showing the report. It does nothing visible except an alert when the
        /// ATLock check or the data load fails. Otherwise it rebuilds the PDF from fresh data and
        /// brings the form to the front.
        /// </summary>
        public void ShowWindow(string arp)
        {
            // A failed local check stops here, before any data is loaded, so the fields keep their
            // previous contents.
            if (ATLock.CheckLocal(true) == false)
            {
                FormAlert.Show(ATLock.msg, true);                
                return;
            }
            this.ymsArps = arp;
            // All six data fields are replaced by the out parameters before MakePDF reads them. A
            // negative count is treated as failure and no PDF is built.
            int c = SqliteFunc.GetPdfYearDats(ymsArps,out ymDats, out titleItems, out incomesDats, out titleItemOutlays, out outlayesDats,out bankDats);
            if (c < 0)
            {
                FormAlert.Show("年月資料錯誤!!",true);
                return;
            }
            // MakePDF also shows the form; the repeated Location/Show/BringToFront below has the
            // same end result.
            int i = MakePDF();

            this.Location = posMain;
            Show();
            BringToFront();
        }

        #endregion

        #region V1函數

        /// <summary>
        /// Builds the button panel to the right of the viewer. Buttons are created, given click
        /// handlers and registered with ResBox. ResBox then runs on "16v.zip" and initialises.
        /// After that the page buttons are grouped, the buttons are added to the form, and finally
        /// the two text boxes are added.
        /// </summary>
        private void InitV1()
        {
            bnsV1 = new ImgBn[47];
            ResBox.Clear();
            // Right-hand column of 90×90 buttons at x=1561. The first three sit 105 px apart from
            // y=16, and the last two are lower down at y=829 and y=934.
            bnsV1[FormViewYear_BNV10] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));
            bnsV1[FormViewYear_BNV11] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121));
            bnsV1[FormViewYear_BNV12] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226));
            bnsV1[FormViewYear_BNV13] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));
            bnsV1[FormViewYear_BNV14] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934));

            // Index 5 uses its own image and sits above the page buttons at y=120; it is hidden at
            // the end of InitV1.
            bnsV1[FormViewYear_BNV15] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120));
            // Page buttons 6 to 23 form the left column at x=1046, 44 px apart from y=170. Button
            // 23 therefore sits at 170 + 17×44 = 918.
            bnsV1[FormViewYear_BNV16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170));
            bnsV1[FormViewYear_BNV17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214));
            bnsV1[FormViewYear_BNV18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258));
            bnsV1[FormViewYear_BNV19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302));
            bnsV1[FormViewYear_BNV110] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346));
            bnsV1[FormViewYear_BNV111] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390));
            bnsV1[FormViewYear_BNV112] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434));
            bnsV1[FormViewYear_BNV113] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478));
            bnsV1[FormViewYear_BNV114] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522));
            bnsV1[FormViewYear_BNV115] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566));
            bnsV1[FormViewYear_BNV116] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610));
            bnsV1[FormViewYear_BNV117] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654));
            bnsV1[FormViewYear_BNV118] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698));
            bnsV1[FormViewYear_BNV119] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742));
            bnsV1[FormViewYear_BNV120] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786));
            bnsV1[FormViewYear_BNV121] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830));
            bnsV1[FormViewYear_BNV122] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874));
            bnsV1[FormViewYear_BNV123] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918));
            // Page buttons 24 to 41 repeat the same 18 rows in a second column at x=1296 (1046
            // plus the 240 px width plus a 10 px gap).
            bnsV1[FormViewYear_BNV124] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170));
            bnsV1[FormViewYear_BNV125] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214));
            bnsV1[FormViewYear_BNV126] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258));
            bnsV1[FormViewYear_BNV127] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302));
            bnsV1[FormViewYear_BNV128] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346));
            bnsV1[FormViewYear_BNV129] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390));
            bnsV1[FormViewYear_BNV130] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434));
            bnsV1[FormViewYear_BNV131] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478));
            bnsV1[FormViewYear_BNV132] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522));
            bnsV1[FormViewYear_BNV133] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566));
            bnsV1[FormViewYear_BNV134] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610));
            bnsV1[FormViewYear_BNV135] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654));
            bnsV1[FormViewYear_BNV136] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698));
            bnsV1[FormViewYear_BNV137] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742));
            bnsV1[FormViewYear_BNV138] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786));
            bnsV1[FormViewYear_BNV139] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830));
            bnsV1[FormViewYear_BNV140] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874));
            bnsV1[FormViewYear_BNV141] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918));

            // Zoom buttons 42-44 are 50 px wide at 52 px steps from x=1046, along the bottom edge
            // at y=976.
            bnsV1[FormViewYear_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
            bnsV1[FormViewYear_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
            bnsV1[FormViewYear_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
            // Previous/next buttons leave room for the page counter box. Previous ends at
            // 1208+70=1278, the counter box runs from 1279 to 1338, and next starts at 1340.
            bnsV1[FormViewYear_BNV145] = new ImgBn("report_c4", new Size(70, 38), new Point(1208, 982));
            bnsV1[FormViewYear_BNV146] = new ImgBn("report_c5", new Size(70, 38), new Point(1340, 982));

            // Every button routes its click to BnAccV1 with its own index as the tag string, so
            // the switch there is the only dispatch point.
            bnsV1[0].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV10.ToString());
            ResBox.ImgBnAdd(ref bnsV1[0]);
            bnsV1[1].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV11.ToString());
            ResBox.ImgBnAdd(ref bnsV1[1]);
            bnsV1[2].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV12.ToString());
            ResBox.ImgBnAdd(ref bnsV1[2]);
            bnsV1[3].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV13.ToString());
            ResBox.ImgBnAdd(ref bnsV1[3]);
            bnsV1[4].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV14.ToString());
            ResBox.ImgBnAdd(ref bnsV1[4]);
            bnsV1[5].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV15.ToString());
            ResBox.ImgBnAdd(ref bnsV1[5]);
            bnsV1[6].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV16.ToString());
            ResBox.ImgBnAdd(ref bnsV1[6]);
            bnsV1[7].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV17.ToString());
            ResBox.ImgBnAdd(ref bnsV1[7]);
            bnsV1[8].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV18.ToString());
            ResBox.ImgBnAdd(ref bnsV1[8]);
            bnsV1[9].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV19.ToString());
            ResBox.ImgBnAdd(ref bnsV1[9]);
            bnsV1[10].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV110.ToString());
            ResBox.ImgBnAdd(ref bnsV1[10]);
            bnsV1[11].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV111.ToString());
            ResBox.ImgBnAdd(ref bnsV1[11]);
            bnsV1[12].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV112.ToString());
            ResBox.ImgBnAdd(ref bnsV1[12]);
            bnsV1[13].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV113.ToString());
            ResBox.ImgBnAdd(ref bnsV1[13]);
            bnsV1[14].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV114.ToString());
            ResBox.ImgBnAdd(ref bnsV1[14]);
            bnsV1[15].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV115.ToString());
            ResBox.ImgBnAdd(ref bnsV1[15]);
            bnsV1[16].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV116.ToString());
            ResBox.ImgBnAdd(ref bnsV1[16]);
            bnsV1[17].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV117.ToString());
            ResBox.ImgBnAdd(ref bnsV1[17]);
            bnsV1[18].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV118.ToString());
            ResBox.ImgBnAdd(ref bnsV1[18]);
            bnsV1[19].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV119.ToString());
            ResBox.ImgBnAdd(ref bnsV1[19]);
            bnsV1[20].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV120.ToString());
            ResBox.ImgBnAdd(ref bnsV1[20]);
            bnsV1[21].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV121.ToString());
            ResBox.ImgBnAdd(ref bnsV1[21]);
            bnsV1[22].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV122.ToString());
            ResBox.ImgBnAdd(ref bnsV1[22]);
            bnsV1[23].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV123.ToString());
            ResBox.ImgBnAdd(ref bnsV1[23]);
            bnsV1[24].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV124.ToString());
            ResBox.ImgBnAdd(ref bnsV1[24]);
            bnsV1[25].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV125.ToString());
            ResBox.ImgBnAdd(ref bnsV1[25]);
            bnsV1[26].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV126.ToString());
            ResBox.ImgBnAdd(ref bnsV1[26]);
            bnsV1[27].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV127.ToString());
            ResBox.ImgBnAdd(ref bnsV1[27]);
            bnsV1[28].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV128.ToString());
            ResBox.ImgBnAdd(ref bnsV1[28]);
            bnsV1[29].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV129.ToString());
            ResBox.ImgBnAdd(ref bnsV1[29]);
            bnsV1[30].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV130.ToString());
            ResBox.ImgBnAdd(ref bnsV1[30]);
            bnsV1[31].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV131.ToString());
            ResBox.ImgBnAdd(ref bnsV1[31]);
            bnsV1[32].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV132.ToString());
            ResBox.ImgBnAdd(ref bnsV1[32]);
            bnsV1[33].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV133.ToString());
            ResBox.ImgBnAdd(ref bnsV1[33]);
            bnsV1[34].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV134.ToString());
            ResBox.ImgBnAdd(ref bnsV1[34]);
            bnsV1[35].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV135.ToString());
            ResBox.ImgBnAdd(ref bnsV1[35]);
            bnsV1[36].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV136.ToString());
            ResBox.ImgBnAdd(ref bnsV1[36]);
            bnsV1[37].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV137.ToString());
            ResBox.ImgBnAdd(ref bnsV1[37]);
            bnsV1[38].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV138.ToString());
            ResBox.ImgBnAdd(ref bnsV1[38]);
            bnsV1[39].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV139.ToString());
            ResBox.ImgBnAdd(ref bnsV1[39]);
            bnsV1[40].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV140.ToString());
            ResBox.ImgBnAdd(ref bnsV1[40]);
            bnsV1[41].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV141.ToString());
            ResBox.ImgBnAdd(ref bnsV1[41]);
            bnsV1[42].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV142.ToString());
            ResBox.ImgBnAdd(ref bnsV1[42]);
            bnsV1[43].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV143.ToString());
            ResBox.ImgBnAdd(ref bnsV1[43]);
            bnsV1[44].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV144.ToString());
            ResBox.ImgBnAdd(ref bnsV1[44]);
            bnsV1[45].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV145.ToString());
            ResBox.ImgBnAdd(ref bnsV1[45]);
            bnsV1[46].SetEvent(new TwoStringDelegate(BnAccV1), FormViewYear_BNV146.ToString());
            ResBox.ImgBnAdd(ref bnsV1[46]);

            // Runs only after all 47 buttons have been handed to ResBox.ImgBnAdd, and ImgBnInit
            // follows it.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();

            // FormViewYear_BNV136 is used here as the count 36, not as a button. The loop covers
            // exactly the page buttons 6 to 41.
            for (int i = 0; i < FormViewYear_BNV136; ++i)
            {
                // Page buttons are given a transparent background and switched into on/off mode
                // before being linked.
                bnsV1[6 + i].BackColor = Color.Transparent;
                bnsV1[6 + i].SetOnOff();
                // Each of the 36 page buttons is linked through AddXOR to the other 35, for 36×35
                // = 1260 links in all, so the page buttons act as one group.
                for (int j = 0; j < FormViewYear_BNV136; ++j)
                {

                    if (i == j) continue;
                    bnsV1[6 + i].AddXOR(bnsV1[6 + j]);

                }
            }

            // Buttons 0 and 3 are hidden before they are added, and BnAccV1 has empty cases for
            // them.
            bnsV1[0].Visible = false;
            bnsV1[3].Visible = false;

            // All 47 buttons go onto the form itself, not into the viewer, so they stay beside the
            // PDF whatever the zoom or page.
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
            Controls.Add(bnsV1[10]);
            Controls.Add(bnsV1[11]);
            Controls.Add(bnsV1[12]);
            Controls.Add(bnsV1[13]);
            Controls.Add(bnsV1[14]);
            Controls.Add(bnsV1[15]);
            Controls.Add(bnsV1[16]);
            Controls.Add(bnsV1[17]);
            Controls.Add(bnsV1[18]);
            Controls.Add(bnsV1[19]);
            Controls.Add(bnsV1[20]);
            Controls.Add(bnsV1[21]);
            Controls.Add(bnsV1[22]);
            Controls.Add(bnsV1[23]);
            Controls.Add(bnsV1[24]);
            Controls.Add(bnsV1[25]);
            Controls.Add(bnsV1[26]);
            Controls.Add(bnsV1[27]);
            Controls.Add(bnsV1[28]);
            Controls.Add(bnsV1[29]);
            Controls.Add(bnsV1[30]);
            Controls.Add(bnsV1[31]);
            Controls.Add(bnsV1[32]);
            Controls.Add(bnsV1[33]);
            Controls.Add(bnsV1[34]);
            Controls.Add(bnsV1[35]);
            Controls.Add(bnsV1[36]);
            Controls.Add(bnsV1[37]);
            Controls.Add(bnsV1[38]);
            Controls.Add(bnsV1[39]);
            Controls.Add(bnsV1[40]);
            Controls.Add(bnsV1[41]);
            Controls.Add(bnsV1[42]);
            Controls.Add(bnsV1[43]);
            Controls.Add(bnsV1[44]);
            Controls.Add(bnsV1[45]);
            Controls.Add(bnsV1[46]);


            // MakeTextBoxPro builds each box, but only its inner txtBox is added to Controls; the
            // TextBoxPro wrapper is kept in txsV1 for later SetValueAndReadOnly calls.
            txsV1 = new TextBoxPro[2];
            txsV1[FormViewYear_TXV10] = ToolUI.MakeTextBoxPro(new Size(480, 40), new Point(1051, 42), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(45))))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226))))), 22f, 1, false, false, 2, 20);
            // The counter box sits between the previous and next buttons and is filled by
            // Renderer_DisplayRectangleChanged.
            txsV1[FormViewYear_TXV11] = ToolUI.MakeTextBoxPro(new Size(60, 40), new Point(1279, 991), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(61)))), ((int)(((byte)(68)))), ((int)(((byte)(101))))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232))))), 14f, 1, true, false, 2, 6);

            Controls.Add(txsV1[FormViewYear_TXV10].txtBox);
            Controls.Add(txsV1[FormViewYear_TXV11].txtBox);

            txsV1[FormViewYear_TXV10].Init(0, "", KeyPressType.All, false, false);
            txsV1[FormViewYear_TXV11].Init(0, "", KeyPressType.All, false, false);

            // Buttons 5 and 1 are hidden last. This leaves save (2) and move-away (4) as the
            // visible right-hand buttons, so printing is not reachable from the panel.
            bnsV1[5].Visible = false;
            bnsV1[1].Visible = false;
        }

        /// <summary>
        /// Click dispatcher for all 47 buttons. t is the index tag set in InitV1 and is parsed back
        /// to an int, so any tag not in 0-46 falls through the switch and does nothing; arp is
        /// ignored.
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                // Indexes 0 and 3 are handled as no-ops.
                case FormViewYear_BNV10:
                    break;
                //檢視
                case FormViewYear_BNV11:
                    {
                        ShowPrint();
                    }
                    break;
                //儲存
                case FormViewYear_BNV12:
                    {
                        SavePDF();
                    }
                    break;
                //離開
                case FormViewYear_BNV13:
                    break;
                //整個畫面
                case FormViewYear_BNV14:
                    {
                        // Moves the form to x=10000, far off any normal screen, instead of closing
                        // or hiding it. The form stays alive, and ShowWindow or MakePDF brings it
                        // back to posMain.
                        this.Location = new System.Drawing.Point(10000, 0);
                    }
                    break;
                //左第一
                case FormViewYear_BNV15:
                    {
                        // Button n for n from 5 to 41 calls ShowPage(n-5). After ShowPage
                        // subtracts one, button 6 opens page 0, button 7 page 1, and so on through
                        // button 41 at slot 35.
                        ShowPage(0);
                    }
                    break;
                //左第二
                case FormViewYear_BNV16:
                    {
                        ShowPage(1);
                    }
                    break;
                //左第三
                case FormViewYear_BNV17:
                    {
                        ShowPage(2);
                    }
                    break;
                //左第四
                case FormViewYear_BNV18:
                    {
                        ShowPage(3);
                    }
                    break;
                //左第五
                case FormViewYear_BNV19:
                    {
                        ShowPage(4);
                    }
                    break;
                //左第六
                case FormViewYear_BNV110:
                    {
                        ShowPage(5);
                    }
                    break;
                //左第七
                case FormViewYear_BNV111:
                    {
                        ShowPage(6);
                    }
                    break;
                //左第八
                case FormViewYear_BNV112:
                    {
                        ShowPage(7);
                    }
                    break;
                //左第九
                case FormViewYear_BNV113:
                    {
                        ShowPage(8);
                    }
                    break;
                //左第十
                case FormViewYear_BNV114:
                    {
                        ShowPage(9);
                    }
                    break;
                //左第十一
                case FormViewYear_BNV115:
                    {
                        ShowPage(10);
                    }
                    break;
                //左第十二
                case FormViewYear_BNV116:
                    {
                        ShowPage(11);
                    }
                    break;
                //左第十三
                case FormViewYear_BNV117:
                    {
                        ShowPage(12);
                    }
                    break;
                //左第十四
                case FormViewYear_BNV118:
                    {
                        ShowPage(13);
                    }
                    break;
                //左第十五
                case FormViewYear_BNV119:
                    {
                        ShowPage(14);
                    }
                    break;
                //左第十六
                case FormViewYear_BNV120:
                    {
                        ShowPage(15);
                    }
                    break;

                case FormViewYear_BNV121:
                    {
                        ShowPage(16);
                    }
                    break;

                case FormViewYear_BNV122:
                    {
                        ShowPage(17);
                    }
                    break;

                case FormViewYear_BNV123:
                    {
                        ShowPage(18);
                    }
                    break;

                case FormViewYear_BNV124:
                    {
                        ShowPage(19);
                    }
                    break;

                case FormViewYear_BNV125:
                    {
                        ShowPage(20);
                    }
                    break;

                case FormViewYear_BNV126:
                    {
                        ShowPage(21);
                    }
                    break;

                case FormViewYear_BNV127:
                    {
                        ShowPage(22);
                    }
                    break;

                case FormViewYear_BNV128:
                    {
                        ShowPage(23);
                    }
                    break;

                case FormViewYear_BNV129:
                    {
                        ShowPage(24);
                    }
                    break;

                case FormViewYear_BNV130:
                    {
                        ShowPage(25);
                    }
                    break;

                case FormViewYear_BNV131:
                    {
                        ShowPage(26);
                    }
                    break;

                case FormViewYear_BNV132:
                    {
                        ShowPage(27);
                    }
                    break;

                case FormViewYear_BNV133:
                    {
                        ShowPage(28);
                    }
                    break;

                case FormViewYear_BNV134:
                    {
                        ShowPage(29);
                    }
                    break;

                case FormViewYear_BNV135:
                    {
                        ShowPage(30);
                    }
                    break;

                case FormViewYear_BNV136:
                    {
                        ShowPage(31);
                    }
                    break;

                case FormViewYear_BNV137:
                    {
                        ShowPage(32);
                    }
                    break;

                case FormViewYear_BNV138:
                    {
                        ShowPage(33);
                    }
                    break;

                case FormViewYear_BNV139:
                    {
                        ShowPage(34);
                    }
                    break;

                case FormViewYear_BNV140:
                    {
                        ShowPage(35);
                    }
                    break;

                case FormViewYear_BNV141:
                    {
                        ShowPage(36);
                    }
                    break;
                //置中
                case FormViewYear_BNV142:
                    {
                        ShowCenter();
                    }
                    break;
                //等寬
                case FormViewYear_BNV143:
                    {
                        ShowWidth();
                    }
                    break;
                //等高
                case FormViewYear_BNV144:
                    {
                        ShowHeight();
                    }
                    break;
                //上一頁
                case FormViewYear_BNV145:
                    {
                        // Stepping back stops at page 0, so clicking on the first page leaves it
                        // unchanged.
                        int x = pv1.Renderer.Page;
                        if (x > 0) pv1.Renderer.Page = x - 1;
                    }
                    break;
                //下一頁
                case FormViewYear_BNV146:
                    {
                        // Stepping forward stops at the last page. For example, with 3 pages the
                        // valid indexes are 0-2, and a click while on page 2 does nothing.
                        int x1 = pv1.Renderer.Page;
                        int count = pv1.Document.PageCount;
                        if (x1 < count - 1) pv1.Renderer.Page = x1 + 1;
                    }
                    break;
            }
        }
        private void FormViewYear_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// The DisplayRectangleChanged handler is attached here, when the form first loads, after
        /// the flag is set. The first change raised after that is therefore skipped.
        /// </summary>
        private void FormViewYear_Load(object sender, EventArgs e)
        {
            pdfLoding = true;
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        /// <summary>
        /// Keeps the counter text box in step with the viewer's current page, using a 1-based page
        /// number over the page count.
        /// </summary>
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            // The first event after loading only clears the flag and leaves the counter untouched.
            if (pdfLoding == true)
            {
                pdfLoding = false;             
                
            }
            else
            {

                if (pv1.Document == null) return;
                // Shows the 0-based page index as 1-based. For example, index 2 of a 3-page
                // document becomes "3/3". There is no update while no document is loaded.
                txsV1[FormViewYear_TXV11].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
            }
        }

        /// <summary>
        /// Asks for a file path and writes the PDF currently shown in the viewer there. If the base
        /// folder exists, it first makes sure a per-year and per-month folder exists beneath it and
        /// uses that as the dialog's start folder.
        /// </summary>
        private void SavePDF()
        {
            SaveFileDialog sfd = new SaveFileDialog();

            // FormViewYear_BNV112 is used here as the index 12 into cfgapp. The folders nest as
            // base, then cfgapp[3], then the current ROC year, then the current month.
            string apppath = GlobalState.cfgapp[FormViewYear_BNV112];
            string apppath2 = apppath + "\\" + GlobalState.cfgapp[3];
            string apppath2_1 = apppath2 + "\\" + SqlFunc.TimeToRocY(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            string apppath2_2 = apppath2_1 + "\\" + SqlFunc.TimeToM(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            // Subfolders are created only when the base folder from cfgapp already exists.
            // Otherwise the dialog opens at its default location and no folders are made. They are
            // created parent first so each exists before its child is checked.
            if (Directory.Exists(apppath))
            {
                if (!Directory.Exists(apppath2)) Directory.CreateDirectory(apppath2);
                if (!Directory.Exists(apppath2_1)) Directory.CreateDirectory(apppath2_1);
                if (!Directory.Exists(apppath2_2)) Directory.CreateDirectory(apppath2_2);
                sfd.InitialDirectory = (apppath2_2);
            }

            // The suggested name joins a fixed prefix, the report's year/month text from ymsArps
            // and, in brackets, the current ROC year/month from TimeToRocYMForFile.
            // FormViewYear_BNV112 is passed only for its value 12.
            sfd.FileName = "年度總表" + SqlFunc.RocYMsToCString(ymsArps,FormViewYear_BNV112) + "[" + SqlFunc.TimeToRocYMForFile(DateTime.Now.ToString("yyyy-MM-dd")) + "].pdf";
            sfd.Title= "選擇存檔位置";
            sfd.Filter = "PDF Files (*.pdf)|*.*";
            // Only an OK result writes a file, and pv1.Document is saved as it stands, so the file
            // matches what the viewer shows. Cancelling writes nothing.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string fileSave = sfd.FileName;
                pv1.Document.Save(fileSave);
            }
        }

        /// <summary>
        /// Takes a button-relative number and subtracts one before the cfgBns lookup. ShowPage(1)
        /// reads slot 0 (page 0), and ShowPage(36) reads slot 35, which exists only when MakePDF
        /// registered at least 35 page entries.
        /// </summary>
        private void ShowPage(int ptype)
        {
            ptype -= 1;
            pv1.Renderer.Page = cfgBns[ptype];
        }
        
        /// <summary>
        /// Runs the save dialog first, then the print dialog. Cancelling the save does not stop the
        /// print step.
        /// </summary>
        private void ShowPrint()
        {
            SavePDF();
            PrintDialog printDialog = new PrintDialog();
            // Turning off AllowCurrentPage removes the current-page choice from the print dialog;
            // the print job comes from PdfiumViewer's own print document for the loaded PDF.
            printDialog.AllowCurrentPage = false;
            printDialog.Document = pv1.Document.CreatePrintDocument() ;

            if (printDialog.ShowDialog()==DialogResult.OK)
            {
                printDialog.Document.Print();
            }
        }

        /// <summary>
        /// Resets the viewer to a zoom factor of 1, replacing the 0.6 that MakePDF sets after
        /// loading.
        /// </summary>
        private void ShowCenter()
        {
            pv1.Renderer.Zoom = 1;
        }
        /// <summary>
        /// Steps the viewer zoom in by one of PdfiumViewer's own increments.
        /// </summary>
        private void ShowWidth()
        {
            pv1.Renderer.ZoomIn();
        }
        /// <summary>
        /// Steps the viewer zoom out by one of PdfiumViewer's own increments.
        /// </summary>
        private void ShowHeight()
        {
            pv1.Renderer.ZoomOut();
            
        }

        #endregion

        #region 載入PDF

        /// <summary>
        /// Builds the report, loads it into the viewer and rebuilds the page buttons. The loading
        /// window is shown first and hidden at the end, and the whole build runs on the calling
        /// thread. It returns 1 on every path that finishes.
        /// </summary>
        private int MakePDF()
        {
            FormLoading.ShowWindow(); //loading
            Thread.Sleep(100); //給loading畫面時間顯示
            // PdfVars is reset before generation. The type list 5, 6, 9 matches the numbers passed
            // to PageVars in the three page headers of MakePdfA5.
            PdfVars.Init();
            PdfVars.SetType(new int[] { 5, 6, 9 });

            int pageCount = 0;
            int nowIndex = 0;
            // Cleared before rebuilding, because the Add calls below would throw on the keys left
            // over from an earlier ShowWindow call.
            cfgBns.Clear();
            // MakePdfA5 also sets the title text box, and its pages are composed from the shared
            // data fields loaded by ShowWindow.
            var pdf1 = MakePdfA5();
            //建立MemoryStream，將PDF內容寫入記憶體
            System.IO.MemoryStream stream = new System.IO.MemoryStream();

            // Merge PDFs
            var documents = new MergedDocument(
                DocumentMetadata.Default,
                new[] { pdf1 });
            // Writes the merged output into the memory stream; PdfiumViewer then loads the
            // document from that same stream, so nothing is written to disk until SavePDF.
            documents.GeneratePdf(stream);
            //設置PdfViewer的Document來源
            pv1.Document = PdfiumViewer.PdfDocument.Load(stream);

            // All 36 page buttons are hidden first, so buttons left over from a longer earlier
            // report do not stay visible.
            for (int i = 0; i < FormViewYear_BNV136; i++)
            {
                bnsV1[6 + i].Visible=false;
            }

            // Slot 0 points at page 0, which is where the first page button lands through
            // ShowPage.
            cfgBns.Add(0, 0);
            // PageInfos is read after GeneratePdf, once the PageVars header components have been
            // laid out. Each entry labels and shows the next page button, and slot k maps to page
            // k.
            foreach (string p in PdfVars.PageInfos)
            {
                pageCount++;
                // pageCount is already increased before this check, but the break happens before
                // any Add. At most 36 buttons are labelled and cfgBns holds at most slots 0-36.
                if (nowIndex >= FormViewYear_BNV136)
                {
                    break;
                }
                bnsV1[6 + nowIndex].SetLabelText(p);
                bnsV1[6 + nowIndex].Visible = true;
                nowIndex++;

                cfgBns.Add(nowIndex, pageCount);
            }
            
            // Starts at 60% zoom; the zoom buttons change it from here.
            pv1.Renderer.Zoom = 0.6;

            FormLoading.HideWindow();
            this.Location = posMain;
            Show();
            this.BringToFront();
            return 1;
        }

        /// <summary>
        /// Builds a one-page cover from a background image file under GlobalState.HtmlPathRoot and
        /// three centred lines: the text from cfgapp[3], the current ROC year and month, and
        /// cfgapp[2].
        /// </summary>
        private Document MakePDfTitle()
        {
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {

                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));


                    // FitUnproportionally stretches the image to the whole page, ignoring its
                    // aspect ratio.
                    page.Background().Image(GlobalState.HtmlPathRoot+ "img\\pdfBack.png").FitUnproportionally();

                    page.Content().Column(x =>
                    {
                        // Empty items of height 145, 190 and 390 act as vertical spacers that push
                        // the three text lines down the page.
                        x.Item().Height(145).Text("");
                        x.Item().AlignCenter().Text("" + GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190).Text("");
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(DateTime.Now.ToString("yyyy-MM-dd")) + "份" ).FontSize(26).FontColor("#175160");
                        x.Item().Height(390).Text("");
                        x.Item().AlignCenter().Text("" + GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                    });
                });
            });
            return document;
        }

        #region 書表模式

        /// <summary>
        /// Composes three landscape A4 pages in order: income per item and month, outlay per item
        /// and month, and a yearly summary. The summary reads totals that the first two pages leave
        /// in the shared local variables, so the page order must stay as it is.
        /// </summary>
        private Document MakePdfA5()
        {
            #region 共用區域
            // Month key → that month's total, filled by the subtotal rows of pages one and two and
            // read by rows 1-3 of the summary page.
            var sumIncomeDats = new Dictionary<string, int>();
            var sumOutlayDats = new Dictionary<string, int>();

            // Yearly income split by item position: the first three titleItems entries go into
            // sumLastIncomeSoild and all later ones into sumLastOthers. Only printed items are
            // counted, so the two parts add up to the summary's total income.
            var sumLastIncomeSoild = 0;
            var sumLastOthers = 0;
            #endregion

            // The viewer's title box is set as soon as composition starts, independent of how the
            // PDF is later generated.
            txsV1[FormViewYear_TXV10].SetValueAndReadOnly("年度總報表");
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    //範圍尺寸調整A4
                    page.Size(PageSizes.A4.Landscape());

                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));

                    page.Header().Column(column =>
                    {
                        // The number given to PageVars matches one of the types registered by
                        // PdfVars.SetType in MakePDF.
                        column.Item().Dynamic(new PageVars("年度收入總表", 5));
                        // SkipOnce leaves this 50-point spacer off the first page of the section
                        // and keeps it on later pages, where the dynamic header repeats.
                        column.Item().SkipOnce().Height(50);
                    });

                    page.Content().Column(x =>
                    {
                        x.Item().Padding(10).Text("");

                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // Title row in a 1:4:1 grid: an empty left cell, the centred title
                                // and a right-aligned date stamp.
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                columns.RelativeColumn(1);
                            });

                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text("");
                            // FormViewYear_BNV112 is passed only as the number 12, the same
                            // argument the save file name uses.
                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text(GlobalState.cfgapp[3] + " (" + SqlFunc.RocYMsToCString(ymsArps, FormViewYear_BNV112) + ")年度收入總表").FontSize(24);

                            table.Cell().Border(0).AlignRight().AlignBottom().Padding(3).Text(SqlFunc.RocNowYMD() + "製表").FontSize(14);
                        });

                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // One narrow number column, a wide name column, one width-2 column
                                // per month and a width-2 total. With 12 months the widths sum to
                                // 1+4+24+2 = 31, so names get 4/31 of the table.
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                for (int i = 0; i < ymDats.Count; i++) columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                            });

                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("項次").FontSize(10);
                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("收入項目").FontSize(10);
                            // Every month key is entered at 0 here before any row is read, so the
                            // later += on a month key always finds its entry.
                            var sumIncomeMonth = new Dictionary<string, int>();

                            for (int i = 0; i < ymDats.Count; i++)
                            {
                                sumIncomeMonth.Add(ymDats[i], 0);
                                table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text(SqlFunc.TimeToRocYM(ymDats[i])).FontSize(10);

                            }
                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("合計").FontSize(10);

                            // x1 counts every titleItems entry, including skipped ones, and drives
                            // the income split. x2 counts only printed rows and is the number
                            // shown in the first column.
                            int x1 = 1;
                            int x2 = 1;
                            // Example: items A(1), B(0), C(2), D(3). A is row 1 and counts as the
                            // first group, B is skipped but takes x1=2, C is row 2 in the first
                            // group, and D has x1=4, so it is row 3 and counts as other income.
                            foreach (KeyValuePair<string, int> item in titleItems)
                            {
                                if (item.Value > 0) //只有存在的標題值才會列出來
                                {
                                    var sum = 0;
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingHorizontal(5).Text(x2.ToString()).Bold().FontSize(10);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingLeft(3).Text(item.Key).Bold().FontSize(10);



                                    // Inside this loop ymDats names the current month string, not
                                    // the list field; the list itself is enumerated once when the
                                    // loop starts.
                                    foreach (var ymDats in ymDats)
                                    {

                                        var v = "";
                                        var dollar = 0;

                                        if (this.incomesDats.ContainsKey(ymDats))
                                        {
                                            var dicM = this.incomesDats[ymDats];

                                            if (dicM.ContainsKey(item.Key))
                                            {
                                                dollar = dicM[item.Key];
                                                sum += dollar;
                                                //加總把臨時值直接加起與年分的加總陣列有關，所以加總陣列一定有值
                                                sumIncomeMonth[ymDats] += dollar;

                                            }

                                            // A cell stays blank when the month or the item has no
                                            // entry or the amount is zero, but the row total cell
                                            // is always filled, even with zero.
                                            if (dollar != 0) v = SqlFunc.GetNumTag(dollar, false);
                                        }


                                        table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(v).Bold().FontSize(10);
                                    }
                                    // The row total covers only months present in ymDats, because
                                    // amounts under other month keys are never read.
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sum, false)).Bold().FontSize(10);

                                    //最後收入統計
                                    if (x1 < 4)
                                    {
                                        sumLastIncomeSoild += sum;
                                    }
                                    else
                                    {
                                        sumLastOthers += sum;
                                    }
                                    x2++;

                                }
                                // x1 increases whether or not the item was printed, so the
                                // position split depends on each item's place in titleItems.
                                x1++;
                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").Text("");
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Text("小計").FontSize(10);

                            // Subtotal row: each month's column total, then their sum. Each month
                            // total is also copied into sumIncomeDats for the summary page.
                            var sumIM = 0;

                            foreach (string k1 in ymDats)
                            {
                                sumIM += sumIncomeMonth[k1];
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sumIncomeMonth[k1], false)).FontSize(10);
                                //最後月收入統計
                                sumIncomeDats.Add(k1, sumIncomeMonth[k1]);

                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sumIM, false)).FontSize(10);
                        });
                    });

                    page.Footer().Padding(5).Text("");
                });

                // Outlay page with the same layout as the income page, but every titleItemOutlays
                // entry is printed and numbered, and no split is kept.
                container.Page(page =>
                {
                    //範圍尺寸調整A4
                    page.Size(PageSizes.A4.Landscape());

                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));



                    page.Header().Column(column =>
                    {
                        // Type number 6, matching the second entry registered with
                        // PdfVars.SetType.
                        column.Item().Dynamic(new PageVars("年度支出總表", 6));
                        column.Item().SkipOnce().Height(50);
                    });

                    page.Content().Column(x =>
                    {
                        x.Item().Padding(10).Text("");

                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                columns.RelativeColumn(1);
                            });

                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text("");
                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text(GlobalState.cfgapp[3] + " (" + SqlFunc.RocYMsToCString(ymsArps, FormViewYear_BNV112) + ")年度支出總表").FontSize(24);

                            table.Cell().Border(0).AlignRight().AlignBottom().Padding(3).Text(SqlFunc.RocNowYMD() + "製表").FontSize(14);
                        });

                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                for (int i = 0; i < ymDats.Count; i++) columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                            });

                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("項次").FontSize(10);
                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("支出項目").FontSize(10);
                            var sumOutlayMonth = new Dictionary<string, int>();

                            for (int i = 0; i < ymDats.Count; i++)
                            {
                                sumOutlayMonth.Add(ymDats[i], 0);
                                table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text(SqlFunc.TimeToRocYM(ymDats[i])).FontSize(10);

                            }
                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("合計").FontSize(10);
                            var x1 = 1;
                            // Row numbers start at 1 and follow titleItemOutlays order with no
                            // gaps, because no entry is filtered out.
                            foreach (string k in titleItemOutlays)
                            {
                                var sum = 0;
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingHorizontal(5).Text(x1.ToString()).Bold().FontSize(10);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingLeft(3).Text(k).Bold().FontSize(10);

                                foreach (string m in ymDats)
                                {
                                    var v = "";
                                    var dollar = 0;
                                    // Amounts are read as on the income page: a missing month or
                                    // item, or zero, leaves the cell blank but still adds nothing
                                    // to the totals.
                                    var ym = m;
                                    if (this.outlayesDats.ContainsKey(ym))
                                    {
                                        var dicM = this.outlayesDats[ym];

                                        if (dicM.ContainsKey(k))
                                        {
                                            dollar = dicM[k];
                                            sum += dollar;
                                            sumOutlayMonth[m] += dollar;
                                        }
                                        if (dollar != 0) v = SqlFunc.GetNumTag(dollar, false);
                                    }


                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(v).Bold().FontSize(10);
                                }

                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sum, false)).Bold().FontSize(10);
                                x1++;
                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").Text("").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Text("小計").FontSize(10);
                            // Per-month outlay totals are copied into sumOutlayDats here. This
                            // must happen before the summary page is composed, which reads them in
                            // row 2 and row 3.
                            var sumOM = 0;

                            foreach (string k1 in ymDats)
                            {
                                sumOM += sumOutlayMonth[k1];
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sumOutlayMonth[k1], false)).FontSize(10);
                                //最後月支出統計
                                sumOutlayDats.Add(k1, sumOutlayMonth[k1]);
                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sumOM, false)).FontSize(10);
                        });
                    });

                    page.Footer().Padding(5).Text("");
                });

                // Filled while the summary table is composed and read by the text block under it.
                // sumLastIncome and sumLastOutlay take the row totals, and lastBank is left
                // holding the value of the last month.
                var sumLastIncome = 0;
                var sumLastOutlay = 0;
                var lastBank = 0;

                container.Page(page =>
                {
                    //範圍尺寸調整A4
                    page.Size(PageSizes.A4.Landscape());

                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));



                    page.Header().Column(column =>
                    {
                        // Type number 9, the last entry registered with PdfVars.SetType.
                        column.Item().Dynamic(new PageVars("年度收支統計總表", 9));
                        column.Item().SkipOnce().Height(50);
                    });

                    page.Content().Column(x =>
                    {
                        x.Item().Padding(10).Text("");

                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                columns.RelativeColumn(1);
                            });

                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text("");
                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text(GlobalState.cfgapp[3] + " (" + SqlFunc.RocYMsToCString(ymsArps, FormViewYear_BNV112) + ")年度收支統計總表").FontSize(24);

                            table.Cell().Border(0).AlignRight().AlignBottom().Padding(3).Text(SqlFunc.RocNowYMD() + "製表").FontSize(14);
                        });

                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                for (int i = 0; i < ymDats.Count; i++) columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                            });

                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("項次").FontSize(10);
                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("項目").FontSize(10);
                            var sumCountMonth = new Dictionary<string, int>();

                            for (int i = 0; i < ymDats.Count; i++)
                            {
                                sumCountMonth.Add(ymDats[i], 0);
                                table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text(SqlFunc.TimeToRocYM(ymDats[i])).FontSize(10);

                            }
                            table.Cell().Background("#e0e0e0").Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(3).Text("合計").FontSize(10);

                            // One running sum is reused for rows 1-3, and it is reset before rows
                            // 2 and 3.
                            var sum = 0;
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingHorizontal(5).Text("1").Bold().FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingLeft(3).Text("當月收入").Bold().FontSize(10);



                            // Row 1 repeats the income page's monthly subtotals, so its total
                            // equals that page's grand total.
                            foreach (var ymDats in ymDats)
                            {

                                var v = "";
                                var dollar = 0;

                                if (sumIncomeDats.ContainsKey(ymDats))
                                {
                                    dollar = sumIncomeDats[ymDats];
                                    sum += dollar;
                                    if (dollar != 0) v = SqlFunc.GetNumTag(dollar, false);
                                }

                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(v).Bold().FontSize(10);

                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sum, false)).Bold().FontSize(10);

                            // Kept for the yearly income line and the average monthly income below
                            // the table.
                            sumLastIncome = sum;

                            sum = 0;
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingHorizontal(5).Text("2").Bold().FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingLeft(3).Text("當月支出").Bold().FontSize(10);

                            foreach (var ymDats in ymDats)
                            {

                                var v = "";
                                var dollar = 0;

                                if (sumOutlayDats.ContainsKey(ymDats))
                                {
                                    dollar = sumOutlayDats[ymDats];
                                    sum += dollar;
                                    if (dollar != 0) v = SqlFunc.GetNumTag(dollar, false);
                                }

                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(v).Bold().FontSize(10);

                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sum, false)).Bold().FontSize(10);
                            // Kept for the yearly outlay line, the yearly balance and the average
                            // monthly outlay.
                            sumLastOutlay = sum;

                            sum = 0;
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingHorizontal(5).Text("3").Bold().FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingLeft(3).Text("當月結餘").Bold().FontSize(10);
                            foreach (var ymDats in ymDats)
                            {

                                var v = "";
                                var dollar = 0;
                                // Row 3 is income minus outlay per month, with a missing side
                                // counted as 0. For example, income 50000 and outlay 32000 give
                                // 18000. A negative result is printed as it is.
                                var dollarI = 0;
                                var dollarO = 0;

                                if (sumIncomeDats.ContainsKey(ymDats)) dollarI = sumIncomeDats[ymDats];
                                if (sumOutlayDats.ContainsKey(ymDats)) dollarO = sumOutlayDats[ymDats];

                                dollar = dollarI - dollarO;
                                sum += dollar;
                                if (dollar != 0) v = SqlFunc.GetNumTag(dollar, false);

                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(v).Bold().FontSize(10);

                            }
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(SqlFunc.GetNumTag(sum, false)).Bold().FontSize(10);

                            // Row 4 lists each month's bank balance from bankDats and ends with an
                            // empty cell instead of a total.
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingHorizontal(5).Text("4").Bold().FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingLeft(3).Text("社區資產(存簿結餘)").Bold().FontSize(10);
                            foreach (var ym in ymDats)
                            {

                                var v = "";
                                var dollar = 0;

                                if (this.bankDats.ContainsKey(ym))
                                {
                                    dollar = this.bankDats[ym];
                                    sum += dollar;
                                    if (dollar != 0) v = SqlFunc.GetNumTag(dollar, false);
                                }

                                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingRight(2).Text(v).Bold().FontSize(10);
                                // Assigned on every month, so after the loop lastBank holds the
                                // final month's balance, or 0 when that month has no bank entry.
                                lastBank = dollar;
                            }


                            table.Cell().Border(0.25f).BorderColor("#000000").Text("");
                        });

                        x.Item().Text("");

                        // Summary text block in a 1:8:1 grid. The two empty RowSpan(8) cells fill
                        // the side columns, and the seven text lines stack down the middle column.
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(8);
                                columns.RelativeColumn(1);
                            });

                            table.Cell().RowSpan(8).Text("");
                            // Total income is shown with its two parts, the first three title
                            // items and the rest, taken from sumLastIncomeSoild and sumLastOthers.
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("年度總收入：" + SqlFunc.GetNumTag(sumLastIncome, false) + " (管理費、清潔費、租金收入：" + SqlFunc.GetNumTag(sumLastIncomeSoild, false) + "  其他：" + SqlFunc.GetNumTag(sumLastOthers, false) + ")").Bold().FontSize(16);
                            table.Cell().RowSpan(8).Text("");
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("年度總支出：" + SqlFunc.GetNumTag(sumLastOutlay, false)).Bold().FontSize(16);
                            // Yearly balance is income minus outlay, the same value as the total
                            // of summary row 3.
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("年度結餘：" + SqlFunc.GetNumTag(sumLastIncome - sumLastOutlay, false)).Bold().FontSize(16);
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("––––––––––––––––––––––––––––––––").Bold().FontSize(16);
                            // Integer division truncates, so 600005 over 12 months prints 50000.
                            // ymDats must hold at least one month here, since a count of 0 throws
                            // when dividing.
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("平均月收入：" + SqlFunc.GetNumTag((sumLastIncome / this.ymDats.Count), false)).Bold().FontSize(16);
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("平均月支出：" + SqlFunc.GetNumTag((sumLastOutlay / this.ymDats.Count), false)).Bold().FontSize(16);
                            table.Cell().Border(0).AlignLeft().AlignMiddle().BorderColor("#000000").Text("––––––––––––––––––––––––––––––––").Bold().FontSize(16);

                        });
                    });

                    page.Footer().Padding(5).Text("");
                });
            });
            // The returned document is generated later by MakePDF through
            // MergedDocument.GeneratePdf.
            return document;
        }

        #endregion
        #endregion
    }
}
