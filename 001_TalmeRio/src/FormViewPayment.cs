/*
 * Builds a set of payment notices as a PDF from the rows stored for one key, shows the PDF in an
 * embedded PdfiumViewer control, and drives it through a panel of image buttons. ShowWindow stores
 * the caller's key and note plus a hide flag, fetches the rows, then MakePDF has MakePdfA5 lay
 * them out two per landscape A4 page with QuestPDF, loads the bytes into the viewer and labels up
 * to 36 page buttons. BnAccV1 receives every button click by numeric tag and routes it to save,
 * print, page jumps, zoom or previous/next page. pdfArps, pdfHide, showDats and cfgBns are shared
 * across these steps, so ShowWindow must set them before MakePDF reads them.
 */
using PdfiumViewer;
using QuestPDF.Drawing;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using static PdfiumViewer.PdfRenderer;
using Size = System.Drawing.Size;

namespace TalmeRio
{
    public class FormViewPayment : Form
    {
        /// <summary>
        /// Points at the most recently constructed instance, because every constructor run
        /// overwrites it; as a public static it is how other code can reach the form.
        /// </summary>
        public static FormViewPayment Core;
        /// <summary>
        /// Screen position used whenever the form is shown. The cancel button moves the form to x
        /// 10000 instead of closing it, and ShowWindow and MakePDF both move it back here.
        /// </summary>
        private Point posMain = new Point(126, 0);
        private string ymsArps;
        /// <summary>
        /// Rows returned by SqliteFunc.GetPdfPayment for pdfArps[0]. MakePdfA5 reads indices 0
        /// through 7 of each row, so every row needs at least eight elements or the indexing fails
        /// while the page is described.
        /// </summary>
        private List<string[]> showDats;
        /// <summary>
        /// Caller-supplied arguments. Index 0 is the query key, and it also appears in the notice
        /// title, the title text box and the suggested save file name. Index 1 is note text,
        /// trimmed in ShowWindow and printed in a fixed-height box on every notice.
        /// </summary>
        private string[] pdfArps;
        /// <summary>
        /// When true, each notice leaves out its total-due table and gets a 50-point blank cell in
        /// its place.
        /// </summary>
        private bool pdfHide;
        //---------------------------------------------------------------------
        private ImgBn[] bnsV1;
        /// <summary>
        /// Two text boxes, indexed by the TXV constants: the read-only report title and the
        /// "current/total" page counter.
        /// </summary>
        private TextBoxPro[] txsV1;
        /// <summary>
        /// Indices 0–4 are the five large action buttons on the right edge, 5 is a hidden header
        /// button, 6–41 are the 36 page buttons in two columns of 18, and 42–46 are the zoom and
        /// previous/next buttons along the bottom. Each value is also the string tag its button
        /// passes back to BnAccV1, so renumbering a constant changes routing.
        /// </summary>
        private const int FormViewPayment_BNV10 = 0;  //確定
        private const int FormViewPayment_BNV11 = 1;  //列印
        private const int FormViewPayment_BNV12 = 2;  //儲存
        private const int FormViewPayment_BNV13 = 3;  //寄送
        private const int FormViewPayment_BNV14 = 4;  //取消
        private const int FormViewPayment_BNV15 = 5;
        private const int FormViewPayment_BNV16 = 6;
        private const int FormViewPayment_BNV17 = 7;
        private const int FormViewPayment_BNV18 = 8;
        private const int FormViewPayment_BNV19 = 9;
        private const int FormViewPayment_BNV110 = 10;
        private const int FormViewPayment_BNV111 = 11;
        private const int FormViewPayment_BNV112 = 12;
        private const int FormViewPayment_BNV113 = 13;
        private const int FormViewPayment_BNV114 = 14;
        private const int FormViewPayment_BNV115 = 15;
        private const int FormViewPayment_BNV116 = 16;
        private const int FormViewPayment_BNV117 = 17;
        private const int FormViewPayment_BNV118 = 18;
        private const int FormViewPayment_BNV119 = 19;
        private const int FormViewPayment_BNV120 = 20;
        private const int FormViewPayment_BNV121 = 21;
        private const int FormViewPayment_BNV122 = 22;
        private const int FormViewPayment_BNV123 = 23;
        private const int FormViewPayment_BNV124 = 24;
        private const int FormViewPayment_BNV125 = 25;
        private const int FormViewPayment_BNV126 = 26;
        private const int FormViewPayment_BNV127 = 27;
        private const int FormViewPayment_BNV128 = 28;
        private const int FormViewPayment_BNV129 = 29;
        private const int FormViewPayment_BNV130 = 30;
        private const int FormViewPayment_BNV131 = 31;
        private const int FormViewPayment_BNV132 = 32;
        private const int FormViewPayment_BNV133 = 33;
        private const int FormViewPayment_BNV134 = 34;
        private const int FormViewPayment_BNV135 = 35;
        private const int FormViewPayment_BNV136 = 36;
        private const int FormViewPayment_BNV137 = 37;
        private const int FormViewPayment_BNV138 = 38;
        private const int FormViewPayment_BNV139 = 39;
        private const int FormViewPayment_BNV140 = 40;
        private const int FormViewPayment_BNV141 = 41;
        private const int FormViewPayment_BNV142 = 42;
        private const int FormViewPayment_BNV143 = 43;
        private const int FormViewPayment_BNV144 = 44;
        private const int FormViewPayment_BNV145 = 45;
        private const int FormViewPayment_BNV146 = 46;
        private const int FormViewPayment_TXV10 = 0; //報表標題
        private const int FormViewPayment_TXV11 = 1; //報表位置
        private System.ComponentModel.IContainer components = null;
        //---------------------------------------------------------------------
        public FormViewPayment()
        {
            // InitializeComponent has to run first: it creates pv1 and sets the form's size, style
            // and Load handler, all of which InitV1 and MakePDF build on.
            InitializeComponent();
            Core = this;
            // Replaces the scaling dimensions with a configured value after the designer code has
            // set AutoScaleMode to Dpi.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// 顯示PDF縮圖
        /// </summary>
        /// <param name="arps"></param>
        public void ShowWindow(string[] arps, bool isHide)
        {
            // The lock check runs before any state changes. On failure the alert shows ATLock.msg,
            // and the form keeps whatever document it built last.
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg , true);
                return;
            }
            // The array reference is stored, not copied, so the Trim below also changes element 1
            // of the caller's own array.
            pdfArps = arps;
            pdfHide = isHide;
            pdfArps[1] = pdfArps[1].Trim();
            // Rows must be fetched before MakePDF, because MakePdfA5 pairs them up from showDats.
            showDats = SqliteFunc.GetPdfPayment(pdfArps[0]);
            // MakePDF always returns 1 and already positions and shows the form. The result here
            // is not inspected, and the statements after it repeat the positioning and showing.
            int backInt = MakePDF();
            this.Location = posMain;
            this.Show();
            this.BringToFront();
        }
        //---------------------------------------------------------------------
        #region HOME
        //---------------------------
        private const int FONT_SIZE = 10;
        /// <summary>
        /// Embedded PdfiumViewer control created in InitializeComponent. Its Renderer is cast to
        /// CustomScrollControl for the display-change event and to PanningZoomingScrollControl for
        /// zooming.
        /// </summary>
        private PdfViewer pv1;

        /// <summary>
        /// Adds the Win32 extended style WS_EX_COMPOSITED (0x02000000). This makes Windows paint
        /// the form and all of its child controls bottom-to-top in one double-buffered pass, which
        /// keeps repaints of the many image buttons over the background image from flickering.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams handleParam = base.CreateParams;
                handleParam.ExStyle |= 0x02000000;
                return handleParam;
            }
        }
        /// <summary>
        /// Maps a page-button number to a zero-based viewer page. MakePDF seeds key 0 and then adds
        /// one key per labelled button with an equal value, so with 4 page entries it holds {0:0,
        /// 1:1, 2:2, 3:3, 4:4}. ShowPage subtracts one from the button's number before the lookup.
        /// </summary>
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        //-----------------------------------
        bool pdfLoding = false;
        //---------------------------------------------------------------------
        private void InitV1()
        {
            // 47 slots, one more than the largest index, 46.
            bnsV1 = new ImgBn[(int)(FormViewPayment_BNV146 + 1)];
            // Every button is registered with ResBox before ImgBnRun("16v.zip") and ImgBnInit are
            // called. Keep any new button's ImgBnAdd above those two calls.
            ResBox.Clear();
            // Five 90×90 action buttons stacked at x 1561: confirm, print and save at y 16, 121
            // and 226, then send and cancel near the bottom at y 829 and 934.
            bnsV1[FormViewPayment_BNV10] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));
            bnsV1[FormViewPayment_BNV11] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121));
            bnsV1[FormViewPayment_BNV12] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226));
            bnsV1[FormViewPayment_BNV13] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));
            bnsV1[FormViewPayment_BNV14] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934));
            //
            bnsV1[FormViewPayment_BNV15] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120));
            bnsV1[FormViewPayment_BNV16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170));
            bnsV1[FormViewPayment_BNV17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214));
            bnsV1[FormViewPayment_BNV18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258));
            bnsV1[FormViewPayment_BNV19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302));
            bnsV1[FormViewPayment_BNV110] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346));
            bnsV1[FormViewPayment_BNV111] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390));
            bnsV1[FormViewPayment_BNV112] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434));
            bnsV1[FormViewPayment_BNV113] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478));
            bnsV1[FormViewPayment_BNV114] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522));
            bnsV1[FormViewPayment_BNV115] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566));
            bnsV1[FormViewPayment_BNV116] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610));
            bnsV1[FormViewPayment_BNV117] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654));
            bnsV1[FormViewPayment_BNV118] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698));
            bnsV1[FormViewPayment_BNV119] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742));
            bnsV1[FormViewPayment_BNV120] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786));
            bnsV1[FormViewPayment_BNV121] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830));
            bnsV1[FormViewPayment_BNV122] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874));
            bnsV1[FormViewPayment_BNV123] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918));
            //
            bnsV1[FormViewPayment_BNV124] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170));
            bnsV1[FormViewPayment_BNV125] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214));
            bnsV1[FormViewPayment_BNV126] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258));
            bnsV1[FormViewPayment_BNV127] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302));
            bnsV1[FormViewPayment_BNV128] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346));
            bnsV1[FormViewPayment_BNV129] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390));
            bnsV1[FormViewPayment_BNV130] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434));
            bnsV1[FormViewPayment_BNV131] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478));
            bnsV1[FormViewPayment_BNV132] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522));
            bnsV1[FormViewPayment_BNV133] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566));
            bnsV1[FormViewPayment_BNV134] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610));
            bnsV1[FormViewPayment_BNV135] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654));
            bnsV1[FormViewPayment_BNV136] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698));
            bnsV1[FormViewPayment_BNV137] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742));
            bnsV1[FormViewPayment_BNV138] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786));
            bnsV1[FormViewPayment_BNV139] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830));
            bnsV1[FormViewPayment_BNV140] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874));
            bnsV1[FormViewPayment_BNV141] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918));
            //
            bnsV1[FormViewPayment_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
            bnsV1[FormViewPayment_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
            bnsV1[FormViewPayment_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
            bnsV1[FormViewPayment_BNV145] = new ImgBn("report_c4", new Size(70, 38), new Point(1208, (979 + 3)));
            bnsV1[FormViewPayment_BNV146] = new ImgBn("report_c5", new Size(70, 38), new Point(1340, (979 + 3)));
            //
            bnsV1[FormViewPayment_BNV10].SetEvent(this.BnAccV1, FormViewPayment_BNV10.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV10]);
            bnsV1[FormViewPayment_BNV11].SetEvent(this.BnAccV1, FormViewPayment_BNV11.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV11]);
            bnsV1[FormViewPayment_BNV12].SetEvent(this.BnAccV1, FormViewPayment_BNV12.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV12]);
            bnsV1[FormViewPayment_BNV13].SetEvent(this.BnAccV1, FormViewPayment_BNV13.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV13]);
            bnsV1[FormViewPayment_BNV14].SetEvent(this.BnAccV1, FormViewPayment_BNV14.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV14]);
            //
            bnsV1[FormViewPayment_BNV15].SetEvent(this.BnAccV1, FormViewPayment_BNV15.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV15]);
            bnsV1[FormViewPayment_BNV16].SetEvent(this.BnAccV1, FormViewPayment_BNV16.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV16]);
            bnsV1[FormViewPayment_BNV17].SetEvent(this.BnAccV1, FormViewPayment_BNV17.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV17]);
            bnsV1[FormViewPayment_BNV18].SetEvent(this.BnAccV1, FormViewPayment_BNV18.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV18]);
            bnsV1[FormViewPayment_BNV19].SetEvent(this.BnAccV1, FormViewPayment_BNV19.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV19]);
            bnsV1[FormViewPayment_BNV110].SetEvent(this.BnAccV1, FormViewPayment_BNV110.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV110]);
            bnsV1[FormViewPayment_BNV111].SetEvent(this.BnAccV1, FormViewPayment_BNV111.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV111]);
            bnsV1[FormViewPayment_BNV112].SetEvent(this.BnAccV1, FormViewPayment_BNV112.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV112]);
            bnsV1[FormViewPayment_BNV113].SetEvent(this.BnAccV1, FormViewPayment_BNV113.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV113]);
            bnsV1[FormViewPayment_BNV114].SetEvent(this.BnAccV1, FormViewPayment_BNV114.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV114]);
            bnsV1[FormViewPayment_BNV115].SetEvent(this.BnAccV1, FormViewPayment_BNV115.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV115]);
            bnsV1[FormViewPayment_BNV116].SetEvent(this.BnAccV1, FormViewPayment_BNV116.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV116]);
            bnsV1[FormViewPayment_BNV117].SetEvent(this.BnAccV1, FormViewPayment_BNV117.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV117]);
            bnsV1[FormViewPayment_BNV118].SetEvent(this.BnAccV1, FormViewPayment_BNV118.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV118]);
            bnsV1[FormViewPayment_BNV119].SetEvent(this.BnAccV1, FormViewPayment_BNV119.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV119]);
            bnsV1[FormViewPayment_BNV120].SetEvent(this.BnAccV1, FormViewPayment_BNV120.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV120]);
            bnsV1[FormViewPayment_BNV121].SetEvent(this.BnAccV1, FormViewPayment_BNV121.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV121]);
            bnsV1[FormViewPayment_BNV122].SetEvent(this.BnAccV1, FormViewPayment_BNV122.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV122]);
            bnsV1[FormViewPayment_BNV123].SetEvent(this.BnAccV1, FormViewPayment_BNV123.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV123]);
            bnsV1[FormViewPayment_BNV124].SetEvent(this.BnAccV1, FormViewPayment_BNV124.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV124]);
            bnsV1[FormViewPayment_BNV125].SetEvent(this.BnAccV1, FormViewPayment_BNV125.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV125]);
            bnsV1[FormViewPayment_BNV126].SetEvent(this.BnAccV1, FormViewPayment_BNV126.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV126]);
            bnsV1[FormViewPayment_BNV127].SetEvent(this.BnAccV1, FormViewPayment_BNV127.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV127]);
            bnsV1[FormViewPayment_BNV128].SetEvent(this.BnAccV1, FormViewPayment_BNV128.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV128]);
            bnsV1[FormViewPayment_BNV129].SetEvent(this.BnAccV1, FormViewPayment_BNV129.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV129]);
            bnsV1[FormViewPayment_BNV130].SetEvent(this.BnAccV1, FormViewPayment_BNV130.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV130]);
            bnsV1[FormViewPayment_BNV131].SetEvent(this.BnAccV1, FormViewPayment_BNV131.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV131]);
            bnsV1[FormViewPayment_BNV132].SetEvent(this.BnAccV1, FormViewPayment_BNV132.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV132]);
            bnsV1[FormViewPayment_BNV133].SetEvent(this.BnAccV1, FormViewPayment_BNV133.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV133]);
            bnsV1[FormViewPayment_BNV134].SetEvent(this.BnAccV1, FormViewPayment_BNV134.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV134]);
            bnsV1[FormViewPayment_BNV135].SetEvent(this.BnAccV1, FormViewPayment_BNV135.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV135]);
            bnsV1[FormViewPayment_BNV136].SetEvent(this.BnAccV1, FormViewPayment_BNV136.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV136]);
            bnsV1[FormViewPayment_BNV137].SetEvent(this.BnAccV1, FormViewPayment_BNV137.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV137]);
            bnsV1[FormViewPayment_BNV138].SetEvent(this.BnAccV1, FormViewPayment_BNV138.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV138]);
            bnsV1[FormViewPayment_BNV139].SetEvent(this.BnAccV1, FormViewPayment_BNV139.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV139]);
            bnsV1[FormViewPayment_BNV140].SetEvent(this.BnAccV1, FormViewPayment_BNV140.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV140]);
            bnsV1[FormViewPayment_BNV141].SetEvent(this.BnAccV1, FormViewPayment_BNV141.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV141]);
            bnsV1[FormViewPayment_BNV142].SetEvent(this.BnAccV1, FormViewPayment_BNV142.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV142]);
            bnsV1[FormViewPayment_BNV143].SetEvent(this.BnAccV1, FormViewPayment_BNV143.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV143]);
            bnsV1[FormViewPayment_BNV144].SetEvent(this.BnAccV1, FormViewPayment_BNV144.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV144]);
            bnsV1[FormViewPayment_BNV145].SetEvent(this.BnAccV1, FormViewPayment_BNV145.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV145]);
            bnsV1[FormViewPayment_BNV146].SetEvent(this.BnAccV1, FormViewPayment_BNV146.ToString());
            ResBox.ImgBnAdd(ref bnsV1[FormViewPayment_BNV146]);
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();
            //
            for (int i = 0; i < 36; i++)
            {
                bnsV1[6 + i].BackColor = Color.Transparent;
                bnsV1[6 + i].SetOnOff();
                for (int j = 0; j < 36; j++)
                {
                    if (i != j)
                        bnsV1[6 + i].AddXOR(bnsV1[6 + j]);
                }
            }
            // Confirm and send stay hidden, and their BnAccV1 cases do nothing.
            bnsV1[FormViewPayment_BNV10].Visible = false;
            bnsV1[FormViewPayment_BNV13].Visible = false;
            // All 47 buttons are added to Controls only after ResBox.ImgBnInit has run over them.
            this.Controls.Add(bnsV1[FormViewPayment_BNV10]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV11]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV12]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV13]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV14]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV15]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV16]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV17]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV18]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV19]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV110]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV111]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV112]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV113]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV114]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV115]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV116]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV117]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV118]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV119]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV120]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV121]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV122]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV123]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV124]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV125]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV126]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV127]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV128]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV129]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV130]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV131]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV132]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV133]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV134]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV135]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV136]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV137]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV138]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV139]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV140]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV141]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV142]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV143]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV144]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV145]);
            this.Controls.Add(bnsV1[FormViewPayment_BNV146]);
            //
            txsV1 = new TextBoxPro[2];
            txsV1[FormViewPayment_TXV10] = ToolUI.MakeTextBoxPro(new Size(480, 40), new Point(1051, 42), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 22f, 1, false, false, 2, 20, 0, 0);
            txsV1[FormViewPayment_TXV11] = ToolUI.MakeTextBoxPro(new Size(60, 40), new Point(1279, 991), Color.FromArgb(255, 61, 68, 101), Color.FromArgb(255, 232, 232, 232), 14f, 1, true, false, 2, 6, 0, 0);
            this.Controls.Add(txsV1[FormViewPayment_TXV10].txtBox);
            this.Controls.Add(txsV1[FormViewPayment_TXV11].txtBox);
            // Both boxes start empty; MakePdfA5 and the renderer's display-change handler later
            // fill them through SetValueAndReadOnly.
            txsV1[FormViewPayment_TXV10].Init(0, "", KeyPressType.All, false, false);
            txsV1[FormViewPayment_TXV11].Init(0, "", KeyPressType.All, false, false);

            // The header button in slot 5 and the print button stay hidden, so slots 6–41 are the
            // only page buttons a user can click.
            bnsV1[FormViewPayment_BNV15].Visible = false;
            bnsV1[FormViewPayment_BNV11].Visible = false;
        }
        /// <summary>
        /// Receives every button click. t is the index tag set in InitV1, and arp is not read. A
        /// page button in slot n (6–41) calls ShowPage(n − 5), so the first page button, slot 6,
        /// calls ShowPage(1) and the last, slot 41, calls ShowPage(36).
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormViewPayment_BNV10: //確定 
                    break;
                case FormViewPayment_BNV11: //列印
                    ShowPrint();
                    break;
                case FormViewPayment_BNV12: //儲存
                    SavePDF();
                    break;
                case FormViewPayment_BNV13: //寄送
                     
                    break;
                case FormViewPayment_BNV14: //取消
                    // Moving the form far off screen keeps the instance and its loaded document
                    // alive. The next ShowWindow rebuilds the document and moves the form back to
                    // posMain.
                    this.Location = new Point(10000, 0);
                    break;
                // Slot 5 is hidden in InitV1; the visible page buttons start with the next case.
                case FormViewPayment_BNV15:
                    ShowPage(0);
                    break;
                case FormViewPayment_BNV16:
                    ShowPage(1);
                    break;
                case FormViewPayment_BNV17:
                    ShowPage(2);
                    break;
                case FormViewPayment_BNV18:
                    ShowPage(3);
                    break;
                case FormViewPayment_BNV19:
                    ShowPage(4);
                    break;
                case FormViewPayment_BNV110:
                    ShowPage(5);
                    break;
                case FormViewPayment_BNV111:
                    ShowPage(6);
                    break;
                case FormViewPayment_BNV112:
                    ShowPage(7);
                    break;
                case FormViewPayment_BNV113:
                    ShowPage(8);
                    break;
                case FormViewPayment_BNV114:
                    ShowPage(9);
                    break;
                case FormViewPayment_BNV115:
                    ShowPage(10);
                    break;
                case FormViewPayment_BNV116:
                    ShowPage(11);
                    break;
                case FormViewPayment_BNV117:
                    ShowPage(12);
                    break;
                case FormViewPayment_BNV118:
                    ShowPage(13);
                    break;
                case FormViewPayment_BNV119:
                    ShowPage(14);
                    break;
                case FormViewPayment_BNV120:
                    ShowPage(15);
                    break;
                case FormViewPayment_BNV121:
                    ShowPage(16);
                    break;
                case FormViewPayment_BNV122:
                    ShowPage(17);
                    break;
                case FormViewPayment_BNV123:
                    ShowPage(18);
                    break;
                case FormViewPayment_BNV124:
                    ShowPage(19);
                    break;
                case FormViewPayment_BNV125:
                    ShowPage(20);
                    break;
                case FormViewPayment_BNV126:
                    ShowPage(21);
                    break;
                case FormViewPayment_BNV127:
                    ShowPage(22);
                    break;
                case FormViewPayment_BNV128:
                    ShowPage(23);
                    break;
                case FormViewPayment_BNV129:
                    ShowPage(24);
                    break;
                case FormViewPayment_BNV130:
                    ShowPage(25);
                    break;
                case FormViewPayment_BNV131:
                    ShowPage(26);
                    break;
                case FormViewPayment_BNV132:
                    ShowPage(27);
                    break;
                case FormViewPayment_BNV133:
                    ShowPage(28);
                    break;
                case FormViewPayment_BNV134:
                    ShowPage(29);
                    break;
                case FormViewPayment_BNV135:
                    ShowPage(30);
                    break;
                case FormViewPayment_BNV136:
                    ShowPage(31);
                    break;
                case FormViewPayment_BNV137:
                    ShowPage(32);
                    break;
                case FormViewPayment_BNV138:
                    ShowPage(33);
                    break;
                case FormViewPayment_BNV139:
                    ShowPage(34);
                    break;
                case FormViewPayment_BNV140:
                    ShowPage(35);
                    break;
                case FormViewPayment_BNV141:
                    ShowPage(36);
                    break;
                // Zoom buttons act on the renderer's PanningZoomingScrollControl base. Slot 42
                // sets the zoom to 1.0 through ShowCenter, slot 43 calls ZoomIn through ShowWidth,
                // and slot 44 calls ZoomOut through ShowHeight.
                case FormViewPayment_BNV142: //縮放到適合(100%)
                    ShowCenter();
                    break;
                case FormViewPayment_BNV143:
                    ShowWidth();
                    break;
                case FormViewPayment_BNV144:
                    ShowHeight();
                    break;
                case FormViewPayment_BNV145: //上一頁
                    // Renderer.Page is zero-based, so the previous button stops at page 0.
                    int backInt = pv1.Renderer.Page;
                    if (backInt > 0)
                        pv1.Renderer.Page = backInt - 1;
                    break;
                case FormViewPayment_BNV146: //下一頁
                    // Next stops at PageCount − 1. With 3 pages, on page 2 the test 2 < 2 fails
                    // and the page stays put.
                    int backInt2 = pv1.Renderer.Page;
                    int maxInt = pv1.Document.PageCount;
                    if (backInt2 < maxInt - 1)
                        pv1.Renderer.Page = backInt2 + 1;
                    break;
                default:
                    break;
            }
        }
        //---------------------------------------------------------------------

        private void FormViewPayment_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // Makes Enter act like Tab: SelectNextControl moves focus forward among tab-stop
            // controls, including nested ones, and wraps from the last control back to the first.
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        //---------------------------------------------------------------------
        private void FormViewPayment_Load(object sender, EventArgs e)
        {
            // Runs on the first Show, which MakePDF triggers after the document is loaded, and
            // Load fires only once per form, so the handler is subscribed once. Raising pdfLoding
            // makes the next DisplayRectangleChanged from the renderer be ignored; later changes
            // refresh the page counter. The cast works because PdfiumViewer's renderer derives
            // from CustomScrollControl.
            pdfLoding = true;
            ((CustomScrollControl)pv1.Renderer).DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        //---------------------------------------------------------------------
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            // The first change after Load is swallowed and clears the flag; every later change
            // rewrites the counter.
            if (pdfLoding)
            {
                pdfLoding = false;
            }
            else
            {
                // Guards against a renderer event that arrives before any document is loaded.
                if (pv1.Document == null)
                    return;
                // Shows the one-based page over the total. For example, renderer page 0 of a
                // 4-page document displays "1/4".
                txsV1[FormViewPayment_TXV11].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
            }
        }
        //---------------------------------------------------------------------
        private void SavePDF()
        {
            // Suggests a folder and a file name, then writes the viewer's loaded document to the
            // chosen path. The folder is cfgapp[12]\cfgapp[3]\ followed by the values
            // SqlFunc.TimeToRocY and SqlFunc.TimeToM return for today's date. These levels are
            // created only when the root cfgapp[12] already exists; otherwise the dialog opens at
            // its default location.
            SaveFileDialog s = new SaveFileDialog();
            string rootDatPath = GlobalState.cfgapp[12];
            string rootDatPath2 = rootDatPath + "\\" + GlobalState.cfgapp[3];
            string rootDatPath3 = rootDatPath2 + "\\" + SqlFunc.TimeToRocY(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            string rootDatPath4 = rootDatPath3 + "\\" + SqlFunc.TimeToM(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            if (Directory.Exists(rootDatPath))
            {
                if (!Directory.Exists(rootDatPath2))
                    Directory.CreateDirectory(rootDatPath2);
                if (!Directory.Exists(rootDatPath3))
                    Directory.CreateDirectory(rootDatPath3);
                if (!Directory.Exists(rootDatPath4))
                    Directory.CreateDirectory(rootDatPath4);
                s.InitialDirectory = rootDatPath4;
            }
            // Order matters: "-" becomes "~" before "/" becomes "-". A key such as "112/01-112/03"
            // turns into "112-01~112-03" and loses the "/" that Windows file names reject.
            // Swapping the two replacements would give "112~01~112~03".
            string saveStr = pdfArps[0].Replace("-", "~");
            saveStr = saveStr.Replace("/", "-");
            // The suggested name is 繳款單, then the cleaned key, then the value of
            // SqlFunc.TimeToRocYMForFile for today in square brackets, then .pdf.
            s.FileName = "繳款單" + saveStr + "[" + SqlFunc.TimeToRocYMForFile(DateTime.Now.ToString("yyyy-MM-dd")) + "].pdf";
            s.Title = "選擇存檔位置";
            s.Filter = "PDF Files (*.pdf)|*.*";
            // Cancelling the dialog writes nothing. On OK, Save writes the PdfiumViewer document
            // that MakePDF loaded.
            if (s.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = s.FileName;
                pv1.Document.Save(fileName);
            }
        }
        //---------------------------------------------------------------------
        private void ShowPage(int ptype)
        {
            // Callers pass a one-based button number, and subtracting one gives the cfgBns key.
            // ShowPage(1) looks up key 0, which MakePDF always seeds with 0, so the first page
            // button opens the first page. Keys exist only up to the number of labelled buttons,
            // so only visible buttons should call this.
            ptype--;
            pv1.Renderer.Page = cfgBns[ptype];
        }
        //---------------------------------------------------------------------
        private void ShowPrint()
        {
            // Printing first runs SavePDF, so the save dialog appears before the print dialog.
            // Cancelling the save dialog still goes on to printing.
            SavePDF();
            //
            PrintDialog p = new PrintDialog();
            // AllowCurrentPage false removes the "current page" choice. The print document comes
            // from PdfiumViewer's CreatePrintDocument on the loaded document.
            p.AllowCurrentPage = false;
            p.Document = pv1.Document.CreatePrintDocument();
            if (p.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                p.Document.Print();
            }
        }
        //---------------------------------------------------------------------
        private void ShowCenter()
        {
            ((PanningZoomingScrollControl)pv1.Renderer).Zoom = 1.0d;
        }
        //---------------------------------------------------------------------
        private void ShowWidth()
        {
            ((PanningZoomingScrollControl)pv1.Renderer).ZoomIn();
        }
        //---------------------------------------------------------------------
        private void ShowHeight()
        {
            ((PanningZoomingScrollControl)pv1.Renderer).ZoomOut();
        }
        //---------------------------------------------------------------------
        private int MakePDF()
        {
            // Shows the loading window, builds the notices with MakePdfA5, renders them through a
            // single-entry MergedDocument into a MemoryStream and loads that stream into pv1. The
            // 100 ms sleep blocks the calling thread right after the loading window is shown. The
            // method ends by hiding that window and showing the form, and it returns 1 on every
            // path.
            FormLoading.ShowWindow();
            Thread.Sleep(100);
            //---------------------------------------------------------------------
            PdfVars.Init();
            PdfVars.SetType(new int[] { 5, 6, 9 }); //計費收入,公用基金,業務報表-明細
            //---------------------------------------------------------------------
            int currPageInt = 0;
            int totalPageInt = 0;
            // Clearing first is required because Dictionary.Add throws on a duplicate key, and
            // MakePDF runs again on every ShowWindow.
            cfgBns.Clear();

            //---------------------------------------------------------------------
            var document = MakePdfA5();
            MemoryStream ms = new MemoryStream();
            MergedDocument backMod = new MergedDocument(DocumentMetadata.Default,
            new[]
            {
                document,
            });
            // GeneratePdf runs the QuestPDF layout, including the Dynamic header components
            // MakePdfA5 adds, and writes the PDF bytes into ms.
            backMod.GeneratePdf(ms);
            //---------------------------------------------------------------------
            pv1.Document = PdfDocument.Load(ms);
            // All 36 page buttons are hidden first, so a shorter document does not leave the
            // previous document's labels visible.
            for (int i = 0; i < 36; i++)
            {
                bnsV1[6 + i].Visible = false;
            }
            // Key 0 lets ShowPage(1) resolve, since the loop's first entry is key 1.
            cfgBns.Add(0, 0);
            //---------------------------------------------------------------------
            int maxPdfCt = 36;
            // Labels at most 36 buttons. With 5 entries, slots 6–10 become visible and cfgBns
            // holds {0:0, 1:1, 2:2, 3:3, 4:4, 5:5}. With 40 entries the loop stops on the 37th,
            // leaving slots 6–41 labelled and keys 0–36.
            foreach (var dats in PdfVars.PageInfos)
            {
                currPageInt++;
                if (totalPageInt >= maxPdfCt)
                    break;
                bnsV1[6 + totalPageInt].SetLabelText(dats);
                bnsV1[6 + totalPageInt].Visible = true;
                totalPageInt++;
                cfgBns.Add(totalPageInt, currPageInt); //把圖示數字對應實際第幾頁
            }
            ((PanningZoomingScrollControl)pv1.Renderer).Zoom = 0.6d;

            FormLoading.HideWindow();
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            return 1;
        }
        //---------------------------------------------------------------------
        private Document MakePDfTitle()
        {
            // Describes a single cover page. A background image from HtmlPathRoot +
            // img\pdfBack.png is stretched over the whole page. Three centred lines follow:
            // cfgapp[3] with 管理委員會, the year and month from SqlFunc.TimeToRocCYM, and cfgapp[2].
            // Blank spacer items 145, 190 and 390 points high separate them.
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    // All text on the cover uses the font family name "chinesfont", the same name
                    // the notice pages use.
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
                    page.Content().Column(x =>
                    {
                        x.Item().Height(145).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190).Text("");
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(DateTime.Now.ToString("yyyy-MM-dd")) + "份").FontSize(26).FontColor("#175160");
                        x.Item().Height(390).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000"); //管理室電話
                    });
                });
            });
            return document;
        }
        //---------------------------------------------------------------------
        private Document MakePdfA5()
        {            
            // This title is printed at the top of every notice. The read-only title box shows
            // 繳費通知單 followed by the key.
            string titleMsg = "(" + pdfArps[0] + ")繳費通知單";
            txsV1[FormViewPayment_TXV10].SetValueAndReadOnly("繳費通知單" + pdfArps[0]);
            var document = Document.Create(container =>
            {
                // Rows are paired: showCt is 1 for a left notice and 2 for a right one. A page is
                // described after each right row and after the final row. With 3 rows, row 0 goes
                // left, row 1 goes right and page 1 is drawn; row 2 goes left and, being last,
                // draws page 2 with an empty right half. With no rows the loop describes no pages.
                int showCt = 0;
                bool haveRightDat = false;
                string[] showLeft = new string[8];
                // showLeft, showRight and haveRightDat are captured by the page lambdas. Each page
                // has to be described inside its own iteration, before the next row overwrites
                // them.
                string[] showRight = new string[8];
                for (int j = 0; j < showDats.Count; j++)
                {
                    showCt++;
                    bool needDraw = false;
                    string[] dats = showDats[j];
                    if (showCt == 1)
                    {
                        showLeft = dats;
                        haveRightDat = false;
                    }
                    else
                    {
                        showRight = dats;
                        haveRightDat = true;
                        needDraw = true;
                        showCt = 0;
                    }
                    // The last row always forces a page, which covers an odd row count that leaves
                    // a lone left notice.
                    if (j == showDats.Count - 1)
                        needDraw = true;
                    if (!needDraw)
                        continue;

                    if (needDraw)
                    {
                        container.Page(page =>
                        {
                            // Each page is landscape A4 with a header, the two-notice content and
                            // an empty footer.
                            page.Size(PageSizes.A4.Landscape());
                            page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                            page.Header().Column(column =>
                            {
                                // The header holds a PageVars dynamic component with the 繳費通知單
                                // label and 5, then a 50-point spacer that SkipOnce leaves out of
                                // the first page only.
                                column.Item().Dynamic(new PageVars("繳費通知單",5));
                                column.Item().SkipOnce().Height(50);
                            });
                            page.Content().Column(x =>
                            {
                                x.Item().Padding(10).Text("");
                                // The outer table has three relative columns, 8:1:8. Inside the
                                // 20-point horizontal padding each notice takes 8/17 of the width,
                                // and the middle 1/17 is a blank gutter cell. Cells fill left to
                                // right, so the order left notice, gutter, right notice must be
                                // kept.
                                x.Item().PaddingHorizontal(20).Table(t =>
                                {
                                    t.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(8);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(8);
                                    });
                                    t.Cell().Border(0).Table(t2=>
                                    {
                                        t2.ColumnsDefinition(columns =>
                                        {
                                            columns.RelativeColumn(1);
                                        });
                                        // A bordered box holds the notice body in one column: the
                                        // title, a blank line, row[0] with row[1] in parentheses,
                                        // row[2], the fee table, the total table and the note.
                                        t2.Cell().Border(0.25f).PaddingHorizontal(5).Table(t3 =>
                                        {
                                            t3.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1);
                                            });
                                            t3.Cell().Border(0).AlignCenter().AlignMiddle().Padding(10).Text(titleMsg).FontSize(22).Bold();
                                            t3.Cell().Border(0).Text("");
                                            t3.Cell().Border(0).AlignCenter().AlignMiddle().Text(showLeft[0] + "(" + showLeft[1] + ")").FontSize(16);
                                            t3.Cell().Border(0).AlignCenter().AlignMiddle().Text(showLeft[2]).FontSize(16);
                                            // Four columns at 3:4:3:4 hold label/value pairs, so
                                            // the four pairs wrap into two rows. Management fee
                                            // and cleaning fee come first, then paid-up-to and
                                            // previous arrears, taken from row indices 3 to 6.
                                            t3.Cell().Border(0).AlignCenter().AlignMiddle().Padding(5).Table(t4 =>
                                            {
                                                t4.ColumnsDefinition(columns =>
                                                {
                                                    columns.RelativeColumn(3);
                                                    columns.RelativeColumn(4);
                                                    columns.RelativeColumn(3);
                                                    columns.RelativeColumn(4);
                                                });
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("管理費").FontSize(14);
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showLeft[3]).FontSize(14); ;
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("清潔費").FontSize(14);
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showLeft[4]).FontSize(14); ;
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("前期繳至").FontSize(14);
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showLeft[5]).FontSize(14); ;
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("前期欠繳").FontSize(14);
                                                t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showLeft[6]).FontSize(14);
                                            });
                                            // The total due, row index 7, sits in a 3:11 table.
                                            // With pdfHide set, a 50-point blank cell takes its
                                            // place and index 7 is not read.
                                            if (!pdfHide)
                                            {
                                                t3.Cell().Border(0).AlignCenter().AlignMiddle().Padding(5).Table(t4 =>
                                                {
                                                    t4.ColumnsDefinition(columns =>
                                                    {
                                                        columns.RelativeColumn(3);
                                                        columns.RelativeColumn(11);
                                                    });
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("合計應繳").FontSize(14);
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showLeft[7]).FontSize(14); ;
                                                });
                                            }
                                            else
                                            {
                                                t3.Cell().Border(0).Height(50).Text("");
                                            }
                                            // pdfArps[1] goes in a 250-point-high box; ScaleToFit
                                            // shrinks the text so it stays within that fixed
                                            // height.
                                            t3.Cell().Border(0).Height(250).ScaleToFit().Padding(10).Text(pdfArps[1]).FontSize(14);
                                        });
                                        // Below the bordered box, aligned to the bottom: cfgapp[3]
                                        // with 管理委員會, then the value of SqlFunc.RocNowYMD.
                                        t2.Cell().Border(0).PaddingHorizontal(5).AlignCenter().AlignBottom().Text(GlobalState.cfgapp[3] + "管理委員會 " + SqlFunc.RocNowYMD()).FontSize(14);
                                    });
                                    t.Cell().Border(0).Text("");
                                    // A lone final row still needs a third cell, here empty text,
                                    // so the three-column table row stays complete.
                                    if (!haveRightDat)
                                    {
                                        t.Cell().Border(0).Text("");
                                    }
                                    else
                                    {
                                        // The right notice repeats the left layout using
                                        // showRight, so a change to one half has to be copied to
                                        // the other.
                                        t.Cell().Border(0).Table(t2 =>
                                        {
                                            t2.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1);
                                            });
                                            t2.Cell().Border(0.25f).PaddingHorizontal(5).Table(t3 =>
                                            {
                                                t3.ColumnsDefinition(columns =>
                                                {
                                                    columns.RelativeColumn(1);
                                                });
                                                t3.Cell().Border(0).AlignCenter().AlignMiddle().Padding(10).Text(titleMsg).FontSize(22).Bold();
                                                t3.Cell().Border(0).Text("");
                                                t3.Cell().Border(0).AlignCenter().AlignMiddle().Text(showRight[0] + "(" + showRight[1] + ")").FontSize(16);
                                                t3.Cell().Border(0).AlignCenter().AlignMiddle().Text(showRight[2]).FontSize(16);
                                                t3.Cell().Border(0).AlignCenter().AlignMiddle().Padding(5).Table(t4 =>
                                                {
                                                    t4.ColumnsDefinition(columns =>
                                                    {
                                                        columns.RelativeColumn(3);
                                                        columns.RelativeColumn(4);
                                                        columns.RelativeColumn(3);
                                                        columns.RelativeColumn(4);
                                                    });
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("管理費").FontSize(14);
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showRight[3]).FontSize(14); ;
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("清潔費").FontSize(14);
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showRight[4]).FontSize(14); ;
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("前期繳至").FontSize(14);
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showRight[5]).FontSize(14); ;
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("前期欠繳").FontSize(14);
                                                    t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showRight[6]).FontSize(14);
                                                });
                                                if (!pdfHide)
                                                {
                                                    t3.Cell().Border(0).AlignCenter().AlignMiddle().Padding(5).Table(t4 =>
                                                    {
                                                        t4.ColumnsDefinition(columns =>
                                                        {
                                                            columns.RelativeColumn(3);
                                                            columns.RelativeColumn(11);
                                                        });
                                                        t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("合計應繳").FontSize(14);
                                                        t4.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text(showRight[7]).FontSize(14); ;
                                                    });
                                                }
                                                else
                                                {
                                                    t3.Cell().Border(0).Height(50).Text("");
                                                }
                                                t3.Cell().Border(0).Height(250).ScaleToFit().Padding(10).Text(pdfArps[1]).FontSize(14);
                                            });
                                            t2.Cell().Border(0).PaddingHorizontal(5).AlignCenter().AlignBottom().Text(GlobalState.cfgapp[3] + "管理委員會 " + SqlFunc.RocNowYMD()).FontSize(14);
                                        });
                                    }
                                });
                            });
                            // The footer is an empty text item with 5 points of padding.
                            page.Footer().Padding(5).Text("");
                        });
                        //---------------------------------------------------------------------
                    }
                }
            });
            return document;
        }
        //---------------------------------------------------------------------
        #endregion

        //---------------------------
        //---------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when it is present, then lets the base Form dispose
            // its child controls, including pv1, the buttons and the text boxes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //---------------------------------------------------------------------
        private void InitializeComponent()
        {
            pv1 = new PdfViewer();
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
            this.Load += new System.EventHandler(this.FormViewPayment_Load);
            this.ResumeLayout(false);

        }
    }
}
