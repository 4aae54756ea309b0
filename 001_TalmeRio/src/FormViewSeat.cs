/*
 * Builds a parking-seat list as a PDF and shows it in an embedded PdfiumViewer, with buttons for
 * jumping to entries, paging, zoom, save and print. ShowWindow checks ATLock, stores the mode and
 * calls SetInfo. SetInfo picks the report title, loads rows through SqliteFunc.GetPdfSeat and
 * calls MakePDF. MakePDF composes the document in MakePdfA5, renders it into a memory stream and
 * loads it into pv1, then labels up to 36 list buttons from PdfVars.PageInfos and fills cfgBns
 * with button-to-page indices. All 47 image buttons report clicks to BnAccV1, passing their array
 * index as text, and the page counter box is refreshed from the renderer's DisplayRectangleChanged
 * event.
 */
using TalmeRio.Properties;
using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Size = System.Drawing.Size;

namespace TalmeRio
{
    // 一般列印
    public partial class FormViewSeat : Form
    {
        /// <summary>
        /// Static handle to the most recently constructed instance. The constructor assigns it, so
        /// constructing a second form replaces the reference.
        /// </summary>
        public static FormViewSeat Core;
        /// <summary>
        /// Rows returned by SqliteFunc.GetPdfSeat for the current mode. MakePdfA5 reads indices 0
        /// to 6 of every row, so each array needs at least seven elements or building the table
        /// throws IndexOutOfRangeException.
        /// </summary>
        private List<string[]> dats; // 顯示資料
        //====================================================

        //====================
        /// <summary>
        /// 自行消除重複 Form 的 CreateParams 屬性
        /// </summary>
        protected override CreateParams CreateParams
        {
            // WinForms reads this whenever it creates the window handle, so the extra style is
            // applied on every handle creation.
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style. The window and all its
                // child controls are painted together with double buffering, which reduces flicker
                // across the many image buttons and the PDF viewer.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        //====================
        private Point posMain = new Point(126, 0);
        /// <summary>
        /// Report mode given to ShowWindow. SetInfo switches on this field instead of its own mod
        /// parameter, so it must be assigned before SetInfo runs. Modes 0 to 3 each pick a title;
        /// any other value leaves pdfTitleName as it was.
        /// </summary>
        private int modNow;  // 顯示方式
        //+++++++++++++
        //實際按鈕程式
        //+++++++++++++
        private ImgBn[] bnsV1;
        /// <summary>
        /// Two text boxes: index 0 shows the report title and index 1 shows the current page as
        /// "n/total".
        /// </summary>
        private TextBoxPro[] txsV1;
        /// <summary>
        /// Indices into bnsV1, which are also the case labels in BnAccV1, because each button
        /// passes its own index as a string. Some are also reused as plain numbers: BNV136 (36) is
        /// the count of list buttons starting at BNV16 (6), and BNV110 to BNV136 serve as the page
        /// arguments 10 to 36 in BnAccV1.
        /// </summary>
        private const int
           FormViewPCash_BNV10 = 0,
           FormViewPCash_BNV11 = 1,
           FormViewPCash_BNV12 = 2,
           FormViewPCash_BNV13 = 3,
           FormViewPCash_BNV14 = 4,
           FormViewPCash_BNV15 = 5,
           FormViewPCash_BNV16 = 6,
           FormViewPCash_BNV17 = 7,
           FormViewPCash_BNV18 = 8,
           FormViewPCash_BNV19 = 9,
           FormViewPCash_BNV110 = 10,
           FormViewPCash_BNV111 = 11,
           FormViewPCash_BNV112 = 12,
           FormViewPCash_BNV113 = 13,
           FormViewPCash_BNV114 = 14,
           FormViewPCash_BNV115 = 15,
           FormViewPCash_BNV116 = 16,
           FormViewPCash_BNV117 = 17,
           FormViewPCash_BNV118 = 18,
           FormViewPCash_BNV119 = 19,
           FormViewPCash_BNV120 = 20,
           FormViewPCash_BNV121 = 21,
           FormViewPCash_BNV122 = 22,
           FormViewPCash_BNV123 = 23,
           FormViewPCash_BNV124 = 24,
           FormViewPCash_BNV125 = 25,
           FormViewPCash_BNV126 = 26,
           FormViewPCash_BNV127 = 27,
           FormViewPCash_BNV128 = 28,
           FormViewPCash_BNV129 = 29,
           FormViewPCash_BNV130 = 30,
           FormViewPCash_BNV131 = 31,
           FormViewPCash_BNV132 = 32,
           FormViewPCash_BNV133 = 33,
           FormViewPCash_BNV134 = 34,
           FormViewPCash_BNV135 = 35,
           FormViewPCash_BNV136 = 36,
           FormViewPCash_BNV137 = 37,
           FormViewPCash_BNV138 = 38,
           FormViewPCash_BNV139 = 39,
           FormViewPCash_BNV140 = 40,
           FormViewPCash_BNV141 = 41,
           FormViewPCash_BNV142 = 42,  // 圖片
           FormViewPCash_BNV143 = 43,  // 圖片
           FormViewPCash_BNV144 = 44,  // 圖片
           FormViewPCash_BNV145 = 45,  // 圖片
           FormViewPCash_BNV146 = 46;  // 圖片

        // 文字區
        private const int
           FormViewPCash_TXV10 = 0,
           FormViewPCash_TXV11 = 1;

        /// <summary>
        /// Embedded viewer created in InitializeComponent at 1000 by 1000 pixels. Each MakePDF call
        /// replaces its Document, and its Renderer handles paging and zoom.
        /// </summary>
        private PdfiumViewer.PdfViewer pv1;
        //===================
        //按鈕對應PDF頁數
        //===================
        Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// Report title chosen by SetInfo. It is reused for the title text box, the PDF heading,
        /// the PageVars header and the default save file name.
        /// </summary>
        string pdfTitleName = "";
        /// <summary>
        /// Set true in the Load handler so that the first DisplayRectangleChanged event after
        /// subscription is ignored; that event clears it again.
        /// </summary>
        bool pdfLoding = false;
        //===================
        //2021/05/06 資訊相關
        //===================
        Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        //=====================================================
        //=====================================================
        //=====================================================
        public FormViewSeat()
        {
            // The designer controls, including pv1, must exist before InitV1 adds buttons and text
            // boxes to the same Controls collection.
            InitializeComponent();
            Core = this;
            // The scaling factor comes from ToolFunc.GetScalingFactorCfg and is applied after the
            // designer has set AutoScaleMode to Dpi.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }
        //====================================================
        //====================================================
        public void ShowWindow(int mod,int arp)
        {
            // If ATLock.CheckLocal(true) fails, its message is shown and the method returns at
            // once: the mode is not changed, no data is loaded and no PDF is built.
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true);
                return;
            }
            //=================================================
            modNow = mod;
            // SetInfo returns MakePDF's result, which is always 1. MakePDF has already moved,
            // shown and raised the form by the time this returns.
            int ret = SetInfo(mod, arp);
            // Repeats MakePDF's placement at posMain (126, 0), so the form ends up visible and in
            // front on every successful call.
            this.Location = posMain;
            this.Show();
            this.BringToFront();
        }
        //========================================================
        private void InitV1()
        {
            //===============================
            // 功能按鈕 0,2,3,4有提示字
            //===============================
            bnsV1 = new ImgBn[47];
            //========
            ResBox.Clear();
            //===============================
            bnsV1[FormViewPCash_BNV10] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));
            // Action column at x = 1561, with buttons 105 pixels apart. Index 1 prints, 2 saves
            // and 4 exits; indices 0 and 3 are hidden further down.
            bnsV1[FormViewPCash_BNV11] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121));   // 列印
            bnsV1[FormViewPCash_BNV12] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226));   // 存檔
            bnsV1[FormViewPCash_BNV13] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));
            bnsV1[FormViewPCash_BNV14] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934));   // 離開

            //====================================================================
            bnsV1[FormViewPCash_BNV15] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120));
            // List buttons 6 to 23 form the left column at x = 1046. It starts at y = 170 and
            // steps 44 pixels, so button 23 sits at y = 170 + 17 × 44 = 918.
            bnsV1[FormViewPCash_BNV16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170));  // pdf1
            bnsV1[FormViewPCash_BNV17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214));
            bnsV1[FormViewPCash_BNV18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258));
            bnsV1[FormViewPCash_BNV19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302));
            //右邊
            bnsV1[FormViewPCash_BNV110] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346));  // pdf6                        
            bnsV1[FormViewPCash_BNV111] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390));
            bnsV1[FormViewPCash_BNV112] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434));
            bnsV1[FormViewPCash_BNV113] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478));
            bnsV1[FormViewPCash_BNV114] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522)); // 10
            bnsV1[FormViewPCash_BNV115] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566));
            bnsV1[FormViewPCash_BNV116] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610));
            bnsV1[FormViewPCash_BNV117] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654));
            bnsV1[FormViewPCash_BNV118] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698));
            bnsV1[FormViewPCash_BNV119] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742));  // 15
            bnsV1[FormViewPCash_BNV120] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786));
            bnsV1[FormViewPCash_BNV121] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830));
            bnsV1[FormViewPCash_BNV122] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874));
            bnsV1[FormViewPCash_BNV123] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918));
            //pdf1 右邊
            bnsV1[FormViewPCash_BNV124] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170)); // 20
            // The right column at x = 1296 holds buttons 24 to 41 on the same 44-pixel grid.
            // Together the two columns give 36 slots, which matches the cap in MakePDF.
            bnsV1[FormViewPCash_BNV125] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214));
            bnsV1[FormViewPCash_BNV126] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258));
            bnsV1[FormViewPCash_BNV127] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302));
            bnsV1[FormViewPCash_BNV128] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346));
            //右邊
            bnsV1[FormViewPCash_BNV129] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390));  // 25
            bnsV1[FormViewPCash_BNV130] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434));
            bnsV1[FormViewPCash_BNV131] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478));
            bnsV1[FormViewPCash_BNV132] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522));
            bnsV1[FormViewPCash_BNV133] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566));
            bnsV1[FormViewPCash_BNV134] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610)); // 30
            bnsV1[FormViewPCash_BNV135] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654));
            bnsV1[FormViewPCash_BNV136] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698));
            bnsV1[FormViewPCash_BNV137] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742));
            bnsV1[FormViewPCash_BNV138] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786));
            //右邊
            bnsV1[FormViewPCash_BNV139] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830)); // 35            
            bnsV1[FormViewPCash_BNV140] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874));
            bnsV1[FormViewPCash_BNV141] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918));
            // 圖片 
            bnsV1[FormViewPCash_BNV142] = new ImgBn("report_c1", new Size( 50, 50), new Point(1046, 976));
            // Bottom toolbar: 42 resets zoom, 43 zooms in, 44 zooms out, 45 steps back a page and
            // 46 steps forward. The page counter box sits between 45 (ending at x = 1278) and 46
            // (starting at x = 1340).
            bnsV1[FormViewPCash_BNV143] = new ImgBn("report_c2", new Size( 50, 50), new Point(1098, 976));
            bnsV1[FormViewPCash_BNV144] = new ImgBn("report_c3", new Size( 50, 50), new Point(1150, 976));
            bnsV1[FormViewPCash_BNV145] = new ImgBn("report_c4", new Size( 70, 38), new Point(1208, 982));  // 圖片
            bnsV1[FormViewPCash_BNV146] = new ImgBn("report_c5", new Size( 70, 38), new Point(1340, 982));  // 圖片

            //====================
            bnsV1[FormViewPCash_BNV10].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV10.ToString());            
            // Every button gets the same handler. The second SetEvent argument is the button's
            // index as text, and BnAccV1 parses it back with Convert.ToInt32. ResBox.ImgBnAdd
            // registers each button by reference.
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV10]);
            bnsV1[FormViewPCash_BNV11].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV11.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV11]);
            bnsV1[FormViewPCash_BNV12].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV12.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV12]);
            bnsV1[FormViewPCash_BNV13].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV13.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV13]);
            bnsV1[FormViewPCash_BNV14].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV14.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV14]);
            bnsV1[FormViewPCash_BNV15].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV15.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV15]);
            //六張PDF
            bnsV1[FormViewPCash_BNV16].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV16.ToString());           
            // Buttons 6 to 41 are the 36 list buttons whose labels and visibility MakePDF sets
            // after each build.
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV16]);
            bnsV1[FormViewPCash_BNV17].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV17.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV17]);
            bnsV1[FormViewPCash_BNV18].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV18.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV18]);
            bnsV1[FormViewPCash_BNV19].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV19.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV19]);
            bnsV1[FormViewPCash_BNV110].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV110.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV110]);
            bnsV1[FormViewPCash_BNV111].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV111.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV111]);
            bnsV1[FormViewPCash_BNV112].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV112.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV112]);
            bnsV1[FormViewPCash_BNV113].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV113.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV113]);
            bnsV1[FormViewPCash_BNV114].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV114.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV114]);
            bnsV1[FormViewPCash_BNV115].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV115.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV115]);
            bnsV1[FormViewPCash_BNV116].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV116.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV116]);
            bnsV1[FormViewPCash_BNV117].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV117.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV117]);
            bnsV1[FormViewPCash_BNV118].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV118.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV118]);
            bnsV1[FormViewPCash_BNV119].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV119.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV119]);
            bnsV1[FormViewPCash_BNV120].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV120.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV120]);
            bnsV1[FormViewPCash_BNV121].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV121.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV121]);
            bnsV1[FormViewPCash_BNV122].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV122.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV122]);
            bnsV1[FormViewPCash_BNV123].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV123.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV123]);
            bnsV1[FormViewPCash_BNV124].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV124.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV124]);
            bnsV1[FormViewPCash_BNV125].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV125.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV125]);
            bnsV1[FormViewPCash_BNV126].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV126.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV126]);
            bnsV1[FormViewPCash_BNV127].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV127.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV127]);
            bnsV1[FormViewPCash_BNV128].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV128.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV128]);
            bnsV1[FormViewPCash_BNV129].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV129.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV129]);
            bnsV1[FormViewPCash_BNV130].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV130.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV130]);
            bnsV1[FormViewPCash_BNV131].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV131.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV131]);
            bnsV1[FormViewPCash_BNV132].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV132.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV132]);
            bnsV1[FormViewPCash_BNV133].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV133.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV133]);
            bnsV1[FormViewPCash_BNV134].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV134.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV134]);
            bnsV1[FormViewPCash_BNV135].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV135.ToString());           
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV135]);
            bnsV1[FormViewPCash_BNV136].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV136.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV136]);
            bnsV1[FormViewPCash_BNV137].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV137.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV137]);
            bnsV1[FormViewPCash_BNV138].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV138.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV138]);
            bnsV1[FormViewPCash_BNV139].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV139.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV139]);
            bnsV1[FormViewPCash_BNV140].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV140.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV140]);
            bnsV1[FormViewPCash_BNV141].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV141.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV141]);
            //================================================
            bnsV1[FormViewPCash_BNV142].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV142.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV142]);  // 圖片
            bnsV1[FormViewPCash_BNV143].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV143.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV143]);  // 圖片
            bnsV1[FormViewPCash_BNV144].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV144.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV144]);  // 圖片
            bnsV1[FormViewPCash_BNV145].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV145.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV145]);  // 圖片
            bnsV1[FormViewPCash_BNV146].SetEvent(new TwoStringDelegate(BnAccV1), FormViewPCash_BNV146.ToString());            
            ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV146]);  // 圖片
            //====================
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();

            // Loops over the 36 list buttons, indices 6 to 41. BNV136 is used here as the count
            // 36, not as a button index.
            for (int i = 0; i < FormViewPCash_BNV136; i++)
            {
                bnsV1[FormViewPCash_BNV16 + i].BackColor = Color.Transparent;

                // SetOnOff is called on each list button before it is linked to the others.
                bnsV1[FormViewPCash_BNV16 + i].SetOnOff();
                // Each list button gets AddXOR with every other list button, 36 × 35 = 1260 calls
                // in all. The i == j check keeps a button from being linked to itself.
                for (int j = 0; j < FormViewPCash_BNV136; j++)
                {
                    if (i == j)
                        continue;
                    bnsV1[FormViewPCash_BNV16 + i].AddXOR(bnsV1[FormViewPCash_BNV16 + j]);
                }
            }

            // 隱藏未使用的按鈕
            bnsV1[FormViewPCash_BNV10].Visible = false;
            // Buttons 0 and 3 have no action in BnAccV1.
            bnsV1[FormViewPCash_BNV13].Visible = false;

            // All 47 buttons are added, hidden ones included, so MakePDF only has to toggle
            // Visible later and never has to add controls again.
            this.Controls.AddRange(new Control[] {
                bnsV1[FormViewPCash_BNV10], bnsV1[FormViewPCash_BNV11],  bnsV1[FormViewPCash_BNV12],
                bnsV1[FormViewPCash_BNV13], bnsV1[FormViewPCash_BNV14],  bnsV1[FormViewPCash_BNV15],
                bnsV1[FormViewPCash_BNV16], bnsV1[FormViewPCash_BNV17],  bnsV1[FormViewPCash_BNV18],
                bnsV1[FormViewPCash_BNV19], bnsV1[FormViewPCash_BNV110], bnsV1[FormViewPCash_BNV111],
                bnsV1[FormViewPCash_BNV112], bnsV1[FormViewPCash_BNV113], bnsV1[FormViewPCash_BNV114],
                bnsV1[FormViewPCash_BNV115], bnsV1[FormViewPCash_BNV116], bnsV1[FormViewPCash_BNV117],
                bnsV1[FormViewPCash_BNV118], bnsV1[FormViewPCash_BNV119],
                bnsV1[FormViewPCash_BNV120], bnsV1[FormViewPCash_BNV121], bnsV1[FormViewPCash_BNV122],
                bnsV1[FormViewPCash_BNV123], bnsV1[FormViewPCash_BNV124], bnsV1[FormViewPCash_BNV125],
                bnsV1[FormViewPCash_BNV126], bnsV1[FormViewPCash_BNV127], bnsV1[FormViewPCash_BNV128],
                bnsV1[FormViewPCash_BNV129], bnsV1[FormViewPCash_BNV130], bnsV1[FormViewPCash_BNV131],
                bnsV1[FormViewPCash_BNV132], bnsV1[FormViewPCash_BNV133], bnsV1[FormViewPCash_BNV134],
                bnsV1[FormViewPCash_BNV135], bnsV1[FormViewPCash_BNV136], bnsV1[FormViewPCash_BNV137],
                bnsV1[FormViewPCash_BNV138], bnsV1[FormViewPCash_BNV139], bnsV1[FormViewPCash_BNV140],
                bnsV1[FormViewPCash_BNV141], bnsV1[FormViewPCash_BNV142], bnsV1[FormViewPCash_BNV143],
                bnsV1[FormViewPCash_BNV144], bnsV1[FormViewPCash_BNV145], bnsV1[FormViewPCash_BNV146]
            });

            // 依個人辨識度更改文字顏色
            txsV1 = new TextBoxPro[2];
            // Title box above the list columns, 480 by 40. MakePdfA5 writes pdfTitleName into it
            // through SetValueAndReadOnly.
            txsV1[FormViewPCash_TXV10] = ToolUI.MakeTextBoxPro(
               new Size(480, 40), new Point(1051, 42),
               Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226),
               22f, 1, false, false, 2, 20);
            // Only the inner txtBox control is put on the form.
            this.Controls.Add(txsV1[FormViewPCash_TXV10].txtBox);

            // 依個人辨識度更改文字顏色
            txsV1[FormViewPCash_TXV11] = ToolUI.MakeTextBoxPro(
               new Size(60, 40), new Point(1279, 991),
               Color.FromArgb(255, 61, 68, 101), Color.FromArgb(255, 232, 232, 232),
               14f, 1, true, false, 2, 6);
            // Page counter box, 60 by 40, between the previous and next buttons.
            // Renderer_DisplayRectangleChanged writes "page/total" into it.
            this.Controls.Add(txsV1[FormViewPCash_TXV11].txtBox);

            // Both boxes are initialised after they are on the form, with empty text and
            // KeyPressType.All.
            txsV1[FormViewPCash_TXV10].Init(FormViewPCash_TXV10, "", KeyPressType.All);
            txsV1[FormViewPCash_TXV11].Init(FormViewPCash_TXV10, "", KeyPressType.All);

            // Button 5 is hidden, so the list buttons from 6 onward are the visible route into
            // ShowPage.
            bnsV1[FormViewPCash_BNV15].Visible = false;

            // PDF有鎖讓其鈕隱藏
            bnsV1[FormViewPCash_BNV11].Visible = false;
        }
        //===================
        // 實際按鈕執行程式
        //===================
        private void BnAccV1(string t, string arp)
        {
            // t is the index string given at SetEvent time, and each case matches one bnsV1 index.
            switch (Convert.ToInt32(t))
            {
                // Buttons 0 and 3 do nothing.
                case FormViewPCash_BNV10:
                    break;
                case FormViewPCash_BNV11: // 直接列印
                    ShowPrint();
                    break;
                case FormViewPCash_BNV12: // 存檔PDF
                    SavePDF();
                    break;
                case FormViewPCash_BNV13:
                    break;
                case FormViewPCash_BNV14:
                    // 跳離視窗
                    this.Location = new Point(10000, 0);
                    break;
                case FormViewPCash_BNV15:
                    ShowPage(0);
                    break;
                // List button k (6 to 41) calls ShowPage(k − 5), so button 6 passes 1 and button
                // 41 passes 36. From BNV115 on, the constants used as arguments are just those
                // numbers: BNV115 (15) calls ShowPage(FormViewPCash_BNV110), which is
                // ShowPage(10).
                case FormViewPCash_BNV16:
                    ShowPage(1);
                    break;

                // 右邊
                case FormViewPCash_BNV17:
                    ShowPage(2);
                    break;
                case FormViewPCash_BNV18:
                    ShowPage(3);
                    break;
                case FormViewPCash_BNV19:
                    ShowPage(4);
                    break;
                case FormViewPCash_BNV110:
                    ShowPage(5);
                    break;
                case FormViewPCash_BNV111:
                    ShowPage(6);
                    break;
                case FormViewPCash_BNV112:
                    ShowPage(7);
                    break;
                case FormViewPCash_BNV113:
                    ShowPage(8);
                    break;
                case FormViewPCash_BNV114:
                    ShowPage(9);
                    break;
                case FormViewPCash_BNV115:
                    ShowPage(FormViewPCash_BNV110);
                    break;
                case FormViewPCash_BNV116:
                    ShowPage(FormViewPCash_BNV111);
                    break;
                case FormViewPCash_BNV117:
                    ShowPage(FormViewPCash_BNV112);
                    break;
                case FormViewPCash_BNV118:
                    ShowPage(FormViewPCash_BNV113);
                    break;
                case FormViewPCash_BNV119:
                    ShowPage(FormViewPCash_BNV114);
                    break;
                case FormViewPCash_BNV120:
                    ShowPage(FormViewPCash_BNV115);
                    break;
                case FormViewPCash_BNV121:
                    // Button 21 passes the literal 16, the same as k − 5.
                    ShowPage(16);
                    break;
                case FormViewPCash_BNV122:
                    ShowPage(FormViewPCash_BNV117);
                    break;
                case FormViewPCash_BNV123:
                    ShowPage(FormViewPCash_BNV118);
                    break;
                case FormViewPCash_BNV124:
                    ShowPage(FormViewPCash_BNV119);
                    break;
                case FormViewPCash_BNV125:
                    ShowPage(FormViewPCash_BNV120);
                    break;
                case FormViewPCash_BNV126:
                    ShowPage(FormViewPCash_BNV121);
                    break;
                case FormViewPCash_BNV127:
                    ShowPage(FormViewPCash_BNV122);
                    break;
                case FormViewPCash_BNV128:
                    ShowPage(FormViewPCash_BNV123);
                    break;
                case FormViewPCash_BNV129:
                    ShowPage(FormViewPCash_BNV124);
                    break;
                case FormViewPCash_BNV130:
                    ShowPage(FormViewPCash_BNV125);
                    break;
                case FormViewPCash_BNV131:
                    ShowPage(FormViewPCash_BNV126);
                    break;
                case FormViewPCash_BNV132:
                    ShowPage(FormViewPCash_BNV127);
                    break;
                case FormViewPCash_BNV133:
                    ShowPage(FormViewPCash_BNV128);
                    break;
                case FormViewPCash_BNV134:
                    ShowPage(FormViewPCash_BNV129);
                    break;

                case FormViewPCash_BNV135:
                    ShowPage(FormViewPCash_BNV130);
                    break;
                case FormViewPCash_BNV136:
                    ShowPage(FormViewPCash_BNV131);
                    break;
                case FormViewPCash_BNV137:
                    ShowPage(FormViewPCash_BNV132);
                    break;
                case FormViewPCash_BNV138:
                    ShowPage(FormViewPCash_BNV133);
                    break;
                case FormViewPCash_BNV139:
                    ShowPage(FormViewPCash_BNV134);
                    break;
                case FormViewPCash_BNV140:
                    ShowPage(FormViewPCash_BNV135);
                    break;
                case FormViewPCash_BNV141:
                    ShowPage(FormViewPCash_BNV136);
                    break;

                // 圖片
                case FormViewPCash_BNV142:
                    // Bottom zoom buttons: 42 sets the zoom back to 1, 43 zooms in and 44 zooms
                    // out.
                    ShowCenter();
                    break;
                case FormViewPCash_BNV143:
                    ShowWidth();
                    break;
                case FormViewPCash_BNV144:
                    ShowHeight();
                    break;
                case FormViewPCash_BNV145:
                    // Renderer.Page is zero-based, so stepping back stops at page 0.
                    int page1 = pv1.Renderer.Page;
                    if (page1 > 0)
                        pv1.Renderer.Page = page1 - 1;
                    break;
                case FormViewPCash_BNV146:
                    // Stepping forward stops at PageCount − 1. In a 12-page document, index 11
                    // (shown as 12/12) does not move further.
                    int page2 = pv1.Renderer.Page;
                    int page3 = pv1.Document.PageCount;
                    if (page2 < (page3 - 1))
                        pv1.Renderer.Page = page2 + 1;
                    break;
            }
        }
        //===============
        // Enter 轉換
        //===============
        private void FormViewPCash_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the next control in tab order: forward, tab stops only,
            // including nested controls, and wrapping at the end.
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        void FormViewPCash_Load(object sender, EventArgs e)
        {
            // The flag is raised before subscribing so that the next DisplayRectangleChanged is
            // ignored.
            pdfLoding = true;
            // Load fires on the first Show. MakePDF calls Show only after pv1.Document is set, so
            // this subscription comes after the first document has been loaded.
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            // The first event after Load only clears the flag.
            if (pdfLoding)
            {
                pdfLoding = false;  // 排除初始化時運作
                return;
            }
            // With no document there is nothing to count. Renderer.Page is zero-based, so the box
            // shows Page + 1: index 2 in a 12-page document reads "3/12".
            if (pv1.Document == null)
                return;

            // 頁數
            txsV1[FormViewPCash_TXV11].SetValueAndReadOnly(
                (pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
        }
        //================
        // 存檔
        //================
        private void SavePDF()
        {
            // The default folder is root\cfgapp[3]\year\month. The year and month come from
            // SqlFunc.TimeToRocY and SqlFunc.TimeToM of today's date in yyyy-MM-dd form.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            string root = GlobalState.cfgapp[12];
            string dir1 = root + "\\" + GlobalState.cfgapp[3];
            string dir2 = dir1 + "\\" + SqlFunc.TimeToRocY(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            string dir3 = dir2 + "\\" + SqlFunc.TimeToM(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            // Subfolders are created only when the configured root (cfgapp[12]) already exists;
            // otherwise the dialog opens without an InitialDirectory. Each level is checked on its
            // own, so an existing year folder simply gains a new month folder.
            if (Directory.Exists(root))
            {
                if (!Directory.Exists(dir1)) Directory.CreateDirectory(dir1);
                if (!Directory.Exists(dir2)) Directory.CreateDirectory(dir2);
                if (!Directory.Exists(dir3)) Directory.CreateDirectory(dir3);
                saveFileDialog1.InitialDirectory = dir3;
            }

            // The default name is the report title followed by SqlFunc.GetRocYMDForFile() in
            // square brackets, with a .pdf extension.
            saveFileDialog1.FileName = pdfTitleName + "[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            saveFileDialog1.Title = "選擇存檔位置";
            // The pattern after the bar is *.*, so the dialog lists every file under the PDF
            // label.
            saveFileDialog1.Filter = "PDF Files (*.pdf)|*.*";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filePath = saveFileDialog1.FileName;
                // Writes the document currently in the viewer, which is the output of the last
                // MakePDF. Cancelling the dialog writes nothing.
                pv1.Document.Save(filePath);
            }
        }
        //===================
        // 取出相關運作資料
        //===================
        private int SetInfo(int mod, int arp)
        {
            // Switches on modNow, which ShowWindow sets to the same value as mod just before this
            // call.
            switch (modNow)
            {
                case 0:
                    pdfTitleName = "公設汽車位名單";
                    break;
                case 1:
                    pdfTitleName = "公設機車位名單";
                    break;
                case 2:
                    pdfTitleName = "全部汽車位名單";
                    break;
                case 3:
                    pdfTitleName = "全部機車位名單";
                    break;
            }
            // mod and arp go straight to SqliteFunc.GetPdfSeat. The rows replace dats before
            // MakePDF reads them.
            dats = SqliteFunc.GetPdfSeat(mod, arp);
            // Returns MakePDF's result, which is always 1.
            int ret = MakePDF();
            return ret;
        }
        //================
        // 跳至指定頁
        //================
        private void ShowPage(int ptype)
        {
            // List buttons pass 1-based numbers, but cfgBns keys start at 0, hence the decrement.
            // Button 8 calls ShowPage(3), which reads cfgBns[2].
            ptype--;
            // MakePDF stores cfgBns[k] = k, so the value is a zero-based page index: cfgBns[2] = 2
            // moves the renderer to the third page. Keys exist from 0 up to the number of labelled
            // buttons, which covers every visible list button.
            pv1.Renderer.Page = cfgBns[ptype];
        }
        //=================
        // 列印
        //=================
        private void ShowPrint()
        {
            PrintDialog printDialog = new PrintDialog();
            // The dialog offers all pages or a page range; the current-page choice is turned off.
            printDialog.AllowCurrentPage = false;
            // The print document is built from whatever pv1 holds at the moment of the click.
            printDialog.Document = pv1.Document.CreatePrintDocument();
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // Printing starts only when the dialog returns OK.
                printDialog.Document.Print();
            }
        }
        //=================
        // 認值縮放
        //=================
        private void ShowCenter()
        {
            // Sets the zoom back to 1, whatever zoom the user had reached.
            pv1.Renderer.Zoom = 1;
        }
        //=================
        // 放大
        //=================
        private void ShowWidth()
        {
            // Zooms in one step, whatever the method name suggests.
            pv1.Renderer.ZoomIn();
        }
        //=================
        // 縮小
        //=================
        private void ShowHeight()
        {
            // Zooms out one step, whatever the method name suggests.
            pv1.Renderer.ZoomOut();
        }
        //===================================================================
        // 產生PDF 非常特別 1.先產生字體 2.產生PDF
        //===================================================================
        private int MakePDF()
        {
            // 顯示等待訊息
            FormLoading.ShowWindow();
            //======================
            Thread.Sleep(100);
            // PdfVars is reset and given the single type value 5 (FormViewPCash_BNV15) before
            // composing. PdfVars.PageInfos is read only after GeneratePdf has run.
            PdfVars.Init();
            PdfVars.SetType(new int[] {
                FormViewPCash_BNV15
            });

            // pageNum counts the PageInfos entries seen, and total counts the labelled buttons.
            int pageNum = 0;
            int total = 0;
            // Cleared on every build so that keys from an earlier report do not remain;
            // Dictionary.Add would throw ArgumentException on a duplicate key.
            cfgBns.Clear();
            // MakePdfA5 also writes the title into the title text box as a side effect.
            QuestPDF.Fluent.Document doc = MakePdfA5();
            var stream = new MemoryStream();
            // The merge wraps a single document with default metadata.
            MergedDocument merged = new MergedDocument(DocumentMetadata.Default, new IDocument[] { doc });
            // The whole PDF is generated synchronously on the UI thread into memory; nothing is
            // written to disk here.
            merged.GeneratePdf(stream);  // 就是在這邊浪費時間,沒辦法加速
            // The viewer's previous document is replaced by the one loaded from this stream.
            pv1.Document = PdfiumViewer.PdfDocument.Load(stream);
            //==========================
            // 先隱藏子頁面
            //==========================
            for (int i = 0; i < FormViewPCash_BNV136; i++)
            {
                // All 36 list buttons are hidden first, so buttons left over from a longer earlier
                // report disappear.
                bnsV1[FormViewPCash_BNV16 + i].Visible = false;
            }
            // 讓目錄跳至第一頁
            cfgBns.Add(0, 0);
            // Example with three entries: cfgBns becomes {0:0, 1:1, 2:2, 3:3} and buttons 6, 7 and
            // 8 get the three labels. Clicking button 7 calls ShowPage(2), which reads cfgBns[1] =
            // 1, the second page.
            foreach (var item in PdfVars.PageInfos)
            {
                pageNum++;
                // Stops after 36 labelled buttons. pageNum has already been incremented when the
                // break happens, but no key is added for it.
                if (total >= FormViewPCash_BNV136)
                {       
                    break;
                }
                // The button index is 6 + total, so the first entry goes to button 6.
                bnsV1[FormViewPCash_BNV16 + total].SetLabelText(item);
                bnsV1[FormViewPCash_BNV16 + total].Visible = true;
                total++;
                // 加速PDF定位
                cfgBns.Add(total,pageNum);
            }
            // The loading window is hidden before the form is moved and shown.
            FormLoading.HideWindow();
            //==============================================
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            // Always returns 1.
            return 1;
        }
        //====================
        // 產生暫存用文字
        //====================
        private QuestPDF.Fluent.Document MakePDfTitle()
        {
            // Composes one cover page: a background image stretched to the page, then centred text
            // lines separated by empty items of fixed height (145, 190 and 390 points).
            var document = QuestPDF.Fluent.Document.Create(document =>
            {
                // 透過 page.DefaultTextStyle 預設整份文件的字型
                document.Page(page =>
                {
                    // Every text on the cover uses the "chinesfont" family unless a call overrides
                    // it.
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));

                    //================
                    // 1.頁首 第一頁
                    //================
                    // 圖片來自已知路徑
                    page.Background().Image(GlobalState.HtmlPathRoot + @"img\pdfBack.png").FitUnproportionally();
                    // Items stack from top to bottom: the committee line built from cfgapp[3], a
                    // date line built from SqlFunc.TimeToRocCYM of today's date, and cfgapp[2] at
                    // the bottom.
                    page.Content().Column(x =>
                    {
                        // 空白行 , 有一行的標準高度
                        x.Item().Height(145).Text("");
                        // 大廈名+管理委員會
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        // 空白行 , 有一行的標準高度
                        x.Item().Height(190).Text("");
                        // 大標語
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(DateTime.Now.ToString("yyyy-MM-dd")) + "份").FontSize(26).FontColor("#175160");
                        // 空白行 , 有一行的標準高度
                        x.Item().Height(390).Text("");

                        // 大廈號
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                    });
                });
            });
            // Returns the composed document without rendering it.
            return document;
        }
        //===================================================
        // 產生PDF
        //===================================================
        private QuestPDF.Fluent.Document MakePdfA5()
        {
            // The title text box gets pdfTitleName here, not in SetInfo.
            txsV1[FormViewPCash_TXV10].SetValueAndReadOnly(pdfTitleName);
            // Uses a single page definition. QuestPDF repeats the header and footer on each page
            // and flows the table across as many pages as the rows need.
            var document = QuestPDF.Fluent.Document.Create(container =>
            {
                // 透過 page.DefaultTextStyle 預設整份文件的字型
                container.Page(page =>
                {
                    // Every text in the report uses the "chinesfont" family unless a call
                    // overrides it.
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    //=============================
                    // 1. Page Header 的部分是個 Column（垂直排列）
                    //=============================
                    page.Header().Column(column =>
                    {
                        // 先放一個用來放總頁數的地方
                        // Dynamic 它會拿到當下的“總頁數”
                        column.Item().Dynamic(new PageVars(pdfTitleName, 5));
                        // 第一頁略過
                        column.Item().SkipOnce().Height(50);
                    });
                    //============
                    // 2.空白行
                    //============
                    page.Content().Column(x =>
                    {
                        // An empty padded item adds space above the heading table.
                        x.Item().Padding(10).Text("");
                        // 表格欄數
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            // The heading row has three cells with widths in the ratio 1:4:1:
                            // blank on the left, the title centred, and the date text aligned to
                            // the bottom right.
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(4);
                                columns.RelativeColumn(1);
                            });
                            // 定義第一行:表頭前有空白
                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text("");
                            // 表頭(包含空白)
                            table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text(GlobalState.cfgapp[3] + "-" + pdfTitleName).FontSize(24);
                            // 表尾,製表人
                            table.Cell().Border(0).AlignRight().AlignBottom().Padding(3).Text(SqlFunc.RocNowYMD() + "製表").FontSize(14);
                        });
                        //==================
                        // 3.顯示表格
                        //==================
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            // ColumnsDefinition 先定義欄位寬
                            table.ColumnsDefinition(columns =>
                            {
                                // Ten relative columns make 1 + 9 × 2 = 19 parts, so the first
                                // column gets 1/19 of the width and each of the others gets 2/19.
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                            });
                            //===============================
                            // 表頭0
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Padding(3).Text($"項次").FontSize(12);
                            // 表頭1
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"車位號").FontSize(12);
                            // 表頭2
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"類別").FontSize(12);
                            // 表頭3
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"戶號").FontSize(12);
                            // 表頭4
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"姓名").FontSize(12);
                            // 表頭5
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"金額").FontSize(12);
                            // 表頭6
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"已繳至").FontSize(12);
                            // 表頭7
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"").FontSize(12);
                            // 表頭8
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"").FontSize(12);
                            // 表頭9
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text($"").FontSize(12);
                            //==================================
                            // 表身
                            int index = 1;
                            // Each row adds exactly 10 cells (7 data plus 3 blank) to match the 10
                            // columns. Cells fill from left to right, so any other count would
                            // shift every later row. The header cells above are ordinary cells, so
                            // they appear once at the start of the table and are not repeated on
                            // each page.
                            foreach (string[] item in dats)
                            {
                                // 7項資料
                                for (int i = 0; i < 7; i++)
                                {
                                    // Fields 0 to 6 of the row fill the first seven columns, from
                                    // 項次 to 已繳至, in bold at size 12.
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(2).Text(item[i]).FontSize(12).Bold();
                                }
                                // Three blank bordered cells complete the row under the three
                                // unnamed header columns.
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(2).Text($"").FontSize(12).Bold();
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(2).Text($"").FontSize(12).Bold();
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Padding(2).Text($"").FontSize(12).Bold();
                                index++;
                            }
                        });
                    });
                    //===================
                    // 4.頁尾
                    //===================
                    page.Footer().Padding(5).Text("");
                });
            });
            // Returns the composed document without rendering it; MakePDF does the rendering.
            return document;
        }
    }
}
