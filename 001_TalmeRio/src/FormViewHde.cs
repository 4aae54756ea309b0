/*
 * Shows a management-fee arrears report as a PDF in an embedded PdfiumViewer viewer, with image
 * buttons to save, zoom, page through it and jump to pages. ShowWindow checks ATLock, stores two
 * display flags and calls SetInfo. SetInfo loads the rows through SqliteFunc.GetPdfHde and passes
 * control to MakePDF. MakePDF builds the table document in MakePdfA5, renders it into a memory
 * stream and loads it into pv1. It then labels the jump buttons from PdfVars.PageInfos and records
 * in cfgBns which page each one opens. Every button click reaches BnAccV1 as a numeric tag, and
 * the page counter box is refreshed from the viewer's display-change event.
 */
using TalmeRio.Properties;
using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Size = System.Drawing.Size;

namespace TalmeRio
{
    public partial class FormViewHde : Form
    {
        /// <summary>
        /// Static handle to the most recently constructed instance; the constructor overwrites it
        /// each time a form is created.
        /// </summary>
        public static FormViewHde Core;
        /// <summary>
        /// Report rows filled by SetInfo and read by MakePdfA5; each row is read at t[0] to t[4],
        /// plus t[5] when the total column is shown.
        /// </summary>
        private List<string[]> dats;
        #region UI1888
        /// <summary>
        /// Screen position the form returns to whenever it is shown; the minimize button moves the
        /// form away, and ShowWindow or MakePDF sets Location back to this point.
        /// </summary>
        private System.Drawing.Point posMain = new System.Drawing.Point(126, 0);
        /// <summary>
        /// All 47 image buttons, indexed by the FormViewHde_BNV constants; slots 6 to 41 form the
        /// page-jump group.
        /// </summary>
        private ImgBn[] bnsV1;
        private TextBoxPro[] txsV1;
        /// <summary>
        /// Each button constant equals its slot in bnsV1, and its ToString() is the tag handed to
        /// BnAccV1, so constant, array slot and switch case must stay equal; for example slot 7 is
        /// tagged "7" and reaches the FormViewHde_BNV17 case.
        /// </summary>
        private const int FormViewHde_BNV10 = 0; //返回
        private const int FormViewHde_BNV11 = 1; //列印
        private const int FormViewHde_BNV12 = 2; //存檔
        private const int FormViewHde_BNV13 = 3;
        private const int FormViewHde_BNV14 = 4; //縮小
        private const int FormViewHde_BNV15 = 5; //頁碼一
        private const int FormViewHde_BNV16 = 6; //頁碼二
        private const int FormViewHde_BNV17 = 7; //合計
        private const int FormViewHde_BNV18 = 8; //備註
        private const int FormViewHde_BNV19 = 9;
        private const int FormViewHde_BNV110 = 10;
        private const int FormViewHde_BNV111 = 11;
        private const int FormViewHde_BNV112 = 12;
        private const int FormViewHde_BNV113 = 13;
        private const int FormViewHde_BNV114 = 14;
        private const int FormViewHde_BNV115 = 15;
        private const int FormViewHde_BNV116 = 16;
        private const int FormViewHde_BNV117 = 17;
        private const int FormViewHde_BNV118 = 18;
        private const int FormViewHde_BNV119 = 19;
        private const int FormViewHde_BNV120 = 20;
        private const int FormViewHde_BNV121 = 21;
        private const int FormViewHde_BNV122 = 22;
        private const int FormViewHde_BNV123 = 23;
        private const int FormViewHde_BNV124 = 24;
        private const int FormViewHde_BNV125 = 25;
        private const int FormViewHde_BNV126 = 26;
        private const int FormViewHde_BNV127 = 27;
        private const int FormViewHde_BNV128 = 28;
        private const int FormViewHde_BNV129 = 29;
        private const int FormViewHde_BNV130 = 30;
        private const int FormViewHde_BNV131 = 31;
        private const int FormViewHde_BNV132 = 32;
        private const int FormViewHde_BNV133 = 33;
        private const int FormViewHde_BNV134 = 34;
        private const int FormViewHde_BNV135 = 35;
        private const int FormViewHde_BNV136 = 36;
        private const int FormViewHde_BNV137 = 37;
        private const int FormViewHde_BNV138 = 38;
        private const int FormViewHde_BNV139 = 39;
        private const int FormViewHde_BNV140 = 40;
        private const int FormViewHde_BNV141 = 41;
        private const int FormViewHde_BNV142 = 42; //100%
        private const int FormViewHde_BNV143 = 43; //寬
        private const int FormViewHde_BNV144 = 44; //高
        private const int FormViewHde_BNV145 = 45; //上一頁
        private const int FormViewHde_BNV146 = 46; //下一頁

        /// <summary>
        /// Slots in txsV1: 0 is the report title box filled by MakePdfA5, 1 is the page counter box
        /// filled when the viewer's display changes.
        /// </summary>
        private const int FormViewHde_TXV10 = 0;
        private const int FormViewHde_TXV11 = 1;
        #endregion
        #region PDF 繪製
        private PdfViewer pv1;
        #endregion
        #region 訊息入口
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORs a fixed extended-style flag into the parameters WinForms builds for this
                // form's window; the getter runs when the handle is created, so the flag is
                // present from creation on.
                cp.ExStyle |= 0x2000000;
                return cp;
            }
        }
        #endregion
        #region 初始化
        /// <summary>
        /// Maps a page-jump key to a zero-based viewer page; ShowPage subtracts one from its
        /// argument to get the key, and MakePDF rebuilds the whole map for every report.
        /// </summary>
        private Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// When true, the total-owed column is left out of the column list, the header row and
        /// every data row of the table in MakePdfA5.
        /// </summary>
        private bool hideSumBill = false;
        /// <summary>
        /// Passed through to SqliteFunc.GetPdfHde when the rows are loaded; nothing else in this
        /// form reads it.
        /// </summary>
        private bool haveNowMonth = false;
        private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        /// <summary>
        /// InitializeComponent runs first so pv1 exists; then the static handle is set, the
        /// configured scaling factor is applied, and the buttons and text boxes are built once for
        /// the form's lifetime.
        /// </summary>
        public FormViewHde()
        {
            InitializeComponent();
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }
        /// <summary>
        /// Entry point for each report view. If ATLock.CheckLocal fails, the alert shows ATLock.msg
        /// and nothing is built or shown. The flags are stored before SetInfo because the row query
        /// and the table layout both read them; the value SetInfo returns is not used.
        /// </summary>
        public void ShowWindow(int ms, bool hideSumBillTmp,bool haveNowMonthTmp)
        {
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true);
                return;
            }
            hideSumBill = hideSumBillTmp;
            haveNowMonth = haveNowMonthTmp;
            var ret = SetInfo(ms);
            Location = posMain;
            Show();
            BringToFront();
        }
        #region 初始化V1888
        /// <summary>
        /// Builds the button set in stages: construct all 47, register each with its click tag in
        /// ResBox, run ResBox's image setup, link the page buttons into one group, then add
        /// everything to Controls and create the two text boxes.
        /// </summary>
        private void InitV1()
        {
            bnsV1 = new ImgBn[47];
            #region  建構
            ResBox.Clear();
            // Slots 0 to 4 are 90x90 side buttons in one column at x 1561; slots 5 to 41 are
            // 240x40 page buttons in two columns at x 1046 and x 1296, rows 44 apart from y 170;
            // slots 42 to 46 are the zoom and previous/next controls along the bottom.
            bnsV1[0] = new ImgBn("report_a1", new Size(90, 90), new System.Drawing.Point(1561, 16));
            bnsV1[1] = new ImgBn("report_a2", new Size(90, 90), new System.Drawing.Point(1561, 121));
            bnsV1[2] = new ImgBn("report_a4", new Size(90, 90), new System.Drawing.Point(1561, 226));
            bnsV1[3] = new ImgBn("report_a6", new Size(90, 90), new System.Drawing.Point(1561, 829));
            bnsV1[4] = new ImgBn("report_a7", new Size(90, 90), new System.Drawing.Point(1561, 934));
            bnsV1[5] = new ImgBn("report_b1", new Size(240, 40), new System.Drawing.Point(1046, 120));
            bnsV1[6] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 170));
            bnsV1[7] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 214));
            bnsV1[8] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 258));
            bnsV1[9] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 302));
            bnsV1[10] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 346));
            bnsV1[11] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 390));
            bnsV1[12] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 434));
            bnsV1[13] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 478));
            bnsV1[14] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 522));
            bnsV1[15] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 566));
            bnsV1[16] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 610));
            bnsV1[17] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 654));
            bnsV1[18] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 698));
            bnsV1[19] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 742));
            bnsV1[20] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 786));
            bnsV1[21] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 830));
            bnsV1[22] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 874));
            bnsV1[23] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1046, 918));
            bnsV1[24] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 170));
            bnsV1[25] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 214));
            bnsV1[26] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 258));
            bnsV1[27] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 302));
            bnsV1[28] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 346));
            bnsV1[29] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 390));
            bnsV1[30] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 434));
            bnsV1[31] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 478));
            bnsV1[32] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 522));
            bnsV1[33] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 566));
            bnsV1[34] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 610));
            bnsV1[35] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 654));
            bnsV1[36] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 698));
            bnsV1[37] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 742));
            bnsV1[38] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 786));
            bnsV1[39] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 830));
            bnsV1[40] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 874));
            bnsV1[41] = new ImgBn("report_b2", new Size(240, 40), new System.Drawing.Point(1296, 918));
            bnsV1[42] = new ImgBn("report_c1", new Size(50, 50), new System.Drawing.Point(1046, 976));
            bnsV1[43] = new ImgBn("report_c2", new Size(50, 50), new System.Drawing.Point(1098, 976));
            bnsV1[44] = new ImgBn("report_c3", new Size(50, 50), new System.Drawing.Point(1150, 976));
            bnsV1[45] = new ImgBn("report_c4", new Size(70, 38), new System.Drawing.Point(1208, 982));
            bnsV1[46] = new ImgBn("report_c5", new Size(70, 38), new System.Drawing.Point(1340, 982));
            #endregion
            #region 事件
            // Each button gets BnAccV1 as handler with its own index as tag and is registered with
            // ResBox by reference; every registration precedes ImgBnRun and ImgBnInit below.
            bnsV1[(int)0].SetEvent(BnAccV1, FormViewHde_BNV10.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)0]);
            bnsV1[(int)1].SetEvent(BnAccV1, FormViewHde_BNV11.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)1]);
            bnsV1[(int)2].SetEvent(BnAccV1, FormViewHde_BNV12.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)2]);
            bnsV1[(int)3].SetEvent(BnAccV1, FormViewHde_BNV13.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)3]);
            bnsV1[(int)4].SetEvent(BnAccV1, FormViewHde_BNV14.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)4]);
            bnsV1[(int)5].SetEvent(BnAccV1, FormViewHde_BNV15.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)5]);
            bnsV1[(int)6].SetEvent(BnAccV1, FormViewHde_BNV16.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)6]);
            bnsV1[(int)7].SetEvent(BnAccV1, FormViewHde_BNV17.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)7]);
            bnsV1[(int)8].SetEvent(BnAccV1, FormViewHde_BNV18.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)8]);
            bnsV1[(int)9].SetEvent(BnAccV1, FormViewHde_BNV19.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)9]);
            bnsV1[(int)10].SetEvent(BnAccV1, FormViewHde_BNV110.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)10]);
            bnsV1[(int)11].SetEvent(BnAccV1, FormViewHde_BNV111.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)11]);
            bnsV1[(int)12].SetEvent(BnAccV1, FormViewHde_BNV112.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)12]);
            bnsV1[(int)13].SetEvent(BnAccV1, FormViewHde_BNV113.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)13]);
            bnsV1[(int)14].SetEvent(BnAccV1, FormViewHde_BNV114.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)14]);
            bnsV1[(int)15].SetEvent(BnAccV1, FormViewHde_BNV115.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)15]);
            bnsV1[(int)16].SetEvent(BnAccV1, FormViewHde_BNV116.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)16]);
            bnsV1[(int)17].SetEvent(BnAccV1, FormViewHde_BNV117.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)17]);
            bnsV1[(int)18].SetEvent(BnAccV1, FormViewHde_BNV118.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)18]);
            bnsV1[(int)19].SetEvent(BnAccV1, FormViewHde_BNV119.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)19]);
            bnsV1[(int)20].SetEvent(BnAccV1, FormViewHde_BNV120.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)20]);
            bnsV1[(int)21].SetEvent(BnAccV1, FormViewHde_BNV121.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)21]);
            bnsV1[(int)22].SetEvent(BnAccV1, FormViewHde_BNV122.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)22]);
            bnsV1[(int)23].SetEvent(BnAccV1, FormViewHde_BNV123.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)23]);
            bnsV1[(int)24].SetEvent(BnAccV1, FormViewHde_BNV124.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)24]);
            bnsV1[(int)25].SetEvent(BnAccV1, FormViewHde_BNV125.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)25]);
            bnsV1[(int)26].SetEvent(BnAccV1, FormViewHde_BNV126.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)26]);
            bnsV1[(int)27].SetEvent(BnAccV1, FormViewHde_BNV127.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)27]);
            bnsV1[(int)28].SetEvent(BnAccV1, FormViewHde_BNV128.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)28]);
            bnsV1[(int)29].SetEvent(BnAccV1, FormViewHde_BNV129.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)29]);
            bnsV1[(int)30].SetEvent(BnAccV1, FormViewHde_BNV130.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)30]);
            bnsV1[(int)31].SetEvent(BnAccV1, FormViewHde_BNV131.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)31]);
            bnsV1[(int)32].SetEvent(BnAccV1, FormViewHde_BNV132.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)32]);
            bnsV1[(int)33].SetEvent(BnAccV1, FormViewHde_BNV133.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)33]);
            bnsV1[(int)34].SetEvent(BnAccV1, FormViewHde_BNV134.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)34]);
            bnsV1[(int)35].SetEvent(BnAccV1, FormViewHde_BNV135.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)35]);
            bnsV1[(int)36].SetEvent(BnAccV1, FormViewHde_BNV136.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)36]);
            bnsV1[(int)37].SetEvent(BnAccV1, FormViewHde_BNV137.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)37]);
            bnsV1[(int)38].SetEvent(BnAccV1, FormViewHde_BNV138.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)38]);
            bnsV1[(int)39].SetEvent(BnAccV1, FormViewHde_BNV139.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)39]);
            bnsV1[(int)40].SetEvent(BnAccV1, FormViewHde_BNV140.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)40]);
            bnsV1[(int)41].SetEvent(BnAccV1, FormViewHde_BNV141.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)41]);
            bnsV1[(int)42].SetEvent(BnAccV1, FormViewHde_BNV142.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)42]);
            bnsV1[(int)43].SetEvent(BnAccV1, FormViewHde_BNV143.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)43]);
            bnsV1[(int)44].SetEvent(BnAccV1, FormViewHde_BNV144.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)44]);
            bnsV1[(int)45].SetEvent(BnAccV1, FormViewHde_BNV145.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)45]);
            bnsV1[(int)46].SetEvent(BnAccV1, FormViewHde_BNV146.ToString());
            ResBox.ImgBnAdd(ref bnsV1[(int)46]);
            #endregion
            #region RUN
            // ImgBnRun receives the archive name and ImgBnInit follows it, both after the last
            // ImgBnAdd, so every button is already in ResBox when they run.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();
            #endregion
            #region 單選
            // Turns slots 6 to 41 into on/off buttons and links each one to the other 35 with
            // AddXOR, forming the single-choice group the region names; 36 buttons give 36 x 35 =
            // 1260 links.
            for (int i = 0; i < 36; i++)
            {
                bnsV1[6 + i].BackColor = System.Drawing.Color.Transparent;
                bnsV1[6 + i].SetOnOff();
                for (int c = 0; c < 36; c++)
                {
                    if (i == c)
                        continue;
                    bnsV1[6 + i].AddXOR(bnsV1[6 + c]);
                }
            }
            #endregion
            #region 控制項加入
            // Slots 0 and 3 are hidden before being added; slots 1 and 5 are hidden at the end of
            // this method, so their switch cases in BnAccV1 stay in place but the buttons start
            // invisible.
            bnsV1[0].Visible = false;
            bnsV1[3].Visible = false;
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
            #endregion
            #region 文字方塊
            // Slot 0 is a wide title box at the top of the button panel; slot 1 is a small box
            // placed between the previous and next buttons that shows the page counter.
            txsV1 = new TextBoxPro[2];
            txsV1[0] = ToolUI.MakeTextBoxPro(new Size(480, 40), new System.Drawing.Point(1051, 42), System.Drawing.Color.FromArgb(255, 45, 45, 45), System.Drawing.Color.FromArgb(255, 226, 226, 226), 22F, 1, false, false, 2, 20, 0, 0);
            txsV1[1] = ToolUI.MakeTextBoxPro(new Size(60, 40), new System.Drawing.Point(1279, 991), System.Drawing.Color.FromArgb(255, 61, 68, 101), System.Drawing.Color.FromArgb(255, 232, 232, 232), 14F, 1, true, false, 2, 6, 0, 0);
            Controls.Add(txsV1[0].txtBox);
            Controls.Add(txsV1[1].txtBox);
            txsV1[0].Init(0, "", KeyPressType.All, false, false);
            txsV1[1].Init(0, "", KeyPressType.All, false, false);
            #endregion
            bnsV1[5].Visible = false;
            bnsV1[1].Visible = false;
        }

        #endregion
        #region 事件處理
        /// <summary>
        /// Receives the tag set in InitV1 as t and converts it back to an index; arp is not read.
        /// Slots 6 to 41 call ShowPage with 1 to 36, and ShowPage subtracts one before its lookup,
        /// so slot 6 + k opens the page stored under key k.
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormViewHde_BNV10: //返回
                    break;
                case FormViewHde_BNV11: //列印
                    ShowPrint();
                    break;
                case FormViewHde_BNV12: //存檔
                    SavePDF();
                    break;
                case FormViewHde_BNV13:
                    break;
                case FormViewHde_BNV14: //縮小
                    // Moves the form off screen to x 10000 instead of hiding it; the next
                    // ShowWindow or MakePDF sets Location back to posMain.
                    Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormViewHde_BNV15: //頁碼一
                    ShowPage(0);
                    break;
                case FormViewHde_BNV16: //頁碼二
                    ShowPage(1);
                    break;
                case FormViewHde_BNV17: //合計
                    ShowPage(2);
                    break;
                case FormViewHde_BNV18: //備註
                    ShowPage(3);
                    break;
                case FormViewHde_BNV19:
                    ShowPage(4);
                    break;
                case FormViewHde_BNV110:
                    ShowPage(5);
                    break;
                case FormViewHde_BNV111:
                    ShowPage(6);
                    break;
                case FormViewHde_BNV112:
                    ShowPage(7);
                    break;
                case FormViewHde_BNV113:
                    ShowPage(8);
                    break;
                case FormViewHde_BNV114:
                    ShowPage(9);
                    break;
                case FormViewHde_BNV115:
                    ShowPage(10);
                    break;
                case FormViewHde_BNV116:
                    ShowPage(11);
                    break;
                case FormViewHde_BNV117:
                    ShowPage(12);
                    break;
                case FormViewHde_BNV118:
                    ShowPage(13);
                    break;
                case FormViewHde_BNV119:
                    ShowPage(14);
                    break;
                case FormViewHde_BNV120:
                    ShowPage(15);
                    break;
                case FormViewHde_BNV121:
                    ShowPage(16);
                    break;
                case FormViewHde_BNV122:
                    ShowPage(17);
                    break;
                case FormViewHde_BNV123:
                    ShowPage(18);
                    break;
                case FormViewHde_BNV124:
                    ShowPage(19);
                    break;
                case FormViewHde_BNV125:
                    ShowPage(20);
                    break;
                case FormViewHde_BNV126:
                    ShowPage(21);
                    break;
                case FormViewHde_BNV127:
                    ShowPage(22);
                    break;
                case FormViewHde_BNV128:
                    ShowPage(23);
                    break;
                case FormViewHde_BNV129:
                    ShowPage(24);
                    break;
                case FormViewHde_BNV130:
                    ShowPage(25);
                    break;
                case FormViewHde_BNV131:
                    ShowPage(26);
                    break;
                case FormViewHde_BNV132:
                    ShowPage(27);
                    break;
                case FormViewHde_BNV133:
                    ShowPage(28);
                    break;
                case FormViewHde_BNV134:
                    ShowPage(29);
                    break;
                case FormViewHde_BNV135:
                    ShowPage(30);
                    break;
                case FormViewHde_BNV136:
                    ShowPage(31);
                    break;
                case FormViewHde_BNV137:
                    ShowPage(32);
                    break;
                case FormViewHde_BNV138:
                    ShowPage(33);
                    break;
                case FormViewHde_BNV139:
                    ShowPage(34);
                    break;
                case FormViewHde_BNV140:
                    ShowPage(35);
                    break;
                case FormViewHde_BNV141:
                    ShowPage(36);
                    break;
                case FormViewHde_BNV142: //100%
                    ShowCenter();
                    break;
                case FormViewHde_BNV143: //寬
                    ShowWidth();
                    break;
                case FormViewHde_BNV144: //高
                    ShowHeight();
                    break;
                case FormViewHde_BNV145:  //上一頁
                    // Renderer.Page is zero-based, so the first page is 0 and going back stops
                    // there.
                    int tok = pv1.Renderer.Page;
                    if (tok > 0) pv1.Renderer.Page = tok - 1;
                    break;
                case FormViewHde_BNV146:  //下一頁
                    // Stops at PageCount - 1; with 3 pages, pressing next on page 2 does nothing.
                    int toc = pv1.Renderer.Page;
                    int cnt = pv1.Document.PageCount;
                    if (toc < cnt - 1) pv1.Renderer.Page = toc + 1;
                    break;
            }
        }
        /// <summary>
        /// On Enter, moves focus to the next tab-stop control, descending into containers and
        /// wrapping around after the last one.
        /// </summary>
        private void FormViewHde_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        #endregion
        #region PDF
        /// <summary>
        /// Set on Load so the first DisplayRectangleChanged after loading is swallowed; later
        /// changes update the page counter.
        /// </summary>
        private bool pdfLoding = false;
        private void FormViewHde_Load(object sender, EventArgs e)
        {
            pdfLoding = true;
            // Subscribes when the form loads, after pdfLoding has been set, so the skip flag is
            // already true for the first event.
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        /// <summary>
        /// Writes the counter as current/total, adding one to the zero-based page: page 0 of a
        /// 3-page document shows 1/3. Returns without writing while pv1 has no document.
        /// </summary>
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            if (pdfLoding)
            {
                pdfLoding = false;
                return;
            }
            if (pv1.Document == null)
                return;
            txsV1[(int)FormViewHde_TXV11].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
        }
        /// <summary>
        /// Proposes a folder built from cfgapp[12], cfgapp[3], the year from TimeToRocY and the
        /// month from TimeToM. The PDF already loaded in pv1 is written out as it is, so nothing is
        /// rebuilt when saving.
        /// </summary>
        private void SavePDF()
        {
            // SaveFile
            SaveFileDialog sfd = new SaveFileDialog();
            var cfgRoot = GlobalState.cfgapp[12];
            var cfg_y = cfgRoot + "\\" + GlobalState.cfgapp[(int)3];
            var cfg_roc_y = cfg_y + "\\" + SqlFunc.TimeToRocY(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            var cfg_m = cfg_roc_y + "\\" + SqlFunc.TimeToM(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            // Only the three levels under the root are created, parent before child; if cfgRoot is
            // missing nothing is created and InitialDirectory stays at the dialog's default.
            if (Directory.Exists(cfgRoot))
            {
                if (!Directory.Exists(cfg_y)) Directory.CreateDirectory(cfg_y);
                if (!Directory.Exists(cfg_roc_y)) Directory.CreateDirectory(cfg_roc_y);
                if (!Directory.Exists(cfg_m)) Directory.CreateDirectory(cfg_m);
                sfd.InitialDirectory = cfg_m;
            }
            // The default name carries the date from GetRocYMDForFile, so saves on different days
            // get different names.
            sfd.FileName = "管理費欠繳明細表[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            sfd.Title = "選擇存檔位置";
            sfd.Filter = "PDF Files (*.pdf)|*.*";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string path = sfd.FileName;
                // Runs only when the dialog returns OK; cancelling leaves no file written.
                pv1.Document.Save(path);
            }
        }
        /// <summary>
        /// 建立版面
        /// </summary>
        private int SetInfo(int ms)
        {
            // Loads rows with the caller's ms and the stored haveNowMonth, then builds and shows
            // the PDF; returns MakePDF's value, which is 1 on every path it has.
            dats = SqliteFunc.GetPdfHde(ms, haveNowMonth);
            var ret = MakePDF();
            return ret;
        }
        #endregion
        /// <summary>
        /// Turns a 1-based argument into a cfgBns key and jumps to the stored page. Example: slot 7
        /// calls ShowPage(2), key 1 holds page 1, and the viewer shows the second page. The key
        /// must have been added by MakePDF or the dictionary lookup throws.
        /// </summary>
        private void ShowPage(int ptype)
        {
            ptype--;
            pv1.Renderer.Page = cfgBns[ptype];
        }
        /// <summary>
        /// Prints the loaded PDF through the print document Pdfium creates from it; the
        /// current-page choice is turned off in the dialog, and Print runs only on OK.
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
        private void ShowCenter()
        {
            // Resets the renderer to zoom 1.0 no matter how many zoom steps came before.
            pv1.Renderer.Zoom = 1.0;
        }
        private void ShowWidth()
        {
            // Zooms in by one renderer step.
            pv1.Renderer.ZoomIn();
        }
        private void ShowHeight()
        {
            // Zooms out by one renderer step.
            pv1.Renderer.ZoomOut();
        }
        /// <summary>
        /// Renders the report into memory, loads it into pv1, then shows one page button per
        /// PdfVars.PageInfos entry, up to 36, labelled with that entry. cfgBns maps key 0 to page 0
        /// and key n to page n for each labelled button, so slot 6 + k opens page k.
        /// </summary>
        private int MakePDF()
        {

            // The loading window stays up through rendering and is hidden just before the form is
            // shown; the 100 ms Sleep blocks the calling thread before any work starts.
            FormLoading.ShowWindow();
            System.Threading.Thread.Sleep(100);
            // PdfVars.Init and SetType both run before GeneratePdf, the step after which
            // PdfVars.PageInfos is read.
            PdfVars.Init();
            int[] listTypes = new[] {
                5,
                6
            };
            PdfVars.SetType(listTypes);
            int cnt = 0;
            int cnt1 = 0;
            // Cleared because MakePDF runs on every ShowWindow, and Add would throw on keys left
            // over from the previous report.
            cfgBns.Clear();
            var pdfCover = MakePdfA5();
            var myStream = new System.IO.MemoryStream();
            // Wraps the single report document in a MergedDocument with default metadata and
            // writes the PDF bytes into myStream, which pv1 then loads.
            MergedDocument mergedDocument = new MergedDocument(DocumentMetadata.Default, new IDocument[] { pdfCover });
            mergedDocument.GeneratePdf(myStream);
            
            // The newly loaded document takes the place of the previous report in the viewer, and
            // every later button action works on it.
            pv1.Document = PdfiumViewer.PdfDocument.Load(myStream);
            // Hides every page button first, so buttons left visible by an earlier report with
            // more entries do not remain.
            for (int i = 0; i < 36; i++)
            {
                bnsV1[6 + i].Visible = false;
            }
            int cnt2 = 0;
            cfgBns.Add(0, 0);
            cnt2++;
            // The cap check sits after cnt++ but before labelling, so at most 36 buttons are used
            // and cnt1 never indexes past slot 41. With 3 entries, slots 6 to 8 get labels and
            // cfgBns ends as {0:0, 1:1, 2:2, 3:3}.
            foreach (var t in PdfVars.PageInfos)
            {
                cnt++;
                if (cnt1 >= 36)
                    break;
                bnsV1[6 + cnt1].SetLabelText(t);
                bnsV1[6 + cnt1].Visible = true;
                cnt1++;
                cfgBns.Add(cnt2, cnt);
                cnt2++;
            }
            FormLoading.HideWindow();
            Location = posMain;
            Show();
            BringToFront();
            return 1;
        }
        /// <summary>
        /// Builds a cover page: a background image stretched to the page, then three centred lines
        /// separated by empty blocks 145, 190 and 390 high: cfgapp[3] with the committee title, the
        /// current year and month from TimeToRocCYM, and cfgapp[2].
        /// </summary>
        private Document MakePDfTitle()
        {
            Document result = Document.Create(document =>
            {
                document.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + @"img\pdfBack.png").FitUnproportionally();
                    page.Content().Column(x =>
                    {
                        x.Item().Height(145).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[(int)3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190).Text("");
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(DateTime.Now.ToString("yyyy-MM-dd")) + "份").FontSize(26).FontColor("#175160");
                        x.Item().Height(390).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[(int)2]).FontSize(24).FontColor("#000000");
                    });
                });
            }
            );
            return result;
        }
        /// <summary>
        /// Fills the title box with this month's heading, then describes the report: header with
        /// PageVars and a spacer, a centred title, the table of dats rows, and a closing note with
        /// cfgapp[3] and today's date. QuestPDF runs the layout handler when MakePDF calls
        /// GeneratePdf, so dats and hideSumBill are read at that point.
        /// </summary>
        private Document MakePdfA5()
        {
            txsV1[FormViewHde_TXV10].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(DateTime.Now.ToString("yyyy-MM-dd")) + " 管理費欠繳明細表");
            Document result = Document.Create(container =>
            {
                container.Page(page =>
                {
                    #region  Basic
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    #endregion
                    page.Header().Column(column =>
                    {
                        // SkipOnce leaves the 50-high spacer off the first page only, so every
                        // later page gets extra space under the header.
                        column.Item().Dynamic(new PageVars("欠繳明細表", 5));
                        column.Item().SkipOnce().Height(50);
                    });
                    page.Content().Column(x =>
                    {
                        #region 表格製作
                        x.Item().Padding(10).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[(int)3] + " 管理費欠繳明細表").FontSize(24);
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            #region table建構
                            // Relative widths 1,3,3,3,3,2,3,2 sum to 20, so the number column
                            // takes 1/20 of the table; with hideSumBill the total's 3 is dropped
                            // and the sum is 17. QuestPDF wraps the cells below into rows by this
                            // column count, so the same test must guard the header and row cells,
                            // or every later cell shifts over.
                            table.ColumnsDefinition(c =>
                            {
                                c.RelativeColumn(1);
                                c.RelativeColumn(3);
                                c.RelativeColumn(3);
                                c.RelativeColumn(3);
                                c.RelativeColumn(3);
                                c.RelativeColumn(2);
                                if(!hideSumBill)
                                  c.RelativeColumn(3);
                                c.RelativeColumn(2);
                            });
                            // Header cells share border, grey background and centring; only the
                            // first has Padding(3), and the rest size from their text.
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Padding(3).Text("項次").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("戶號").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("姓名").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("單月應繳").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("上期繳至").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("欠繳月數").FontSize(10);
                            if(!hideSumBill)
                               table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("欠款合計").FontSize(10);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("備註").FontSize(10);
                            #endregion
                            // Row numbers start at 1 and follow the order of dats; an empty dats
                            // leaves only the header row.
                            int cnt = 1;
                            foreach (string[] t in dats)
                            {
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(cnt.ToString()).Bold().FontSize(12);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(t[0]).Bold().FontSize(16);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(t[1]).Bold().FontSize(16);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignMiddle().AlignRight().PaddingRight(5).Text(t[2]).Bold().FontSize(16);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).PaddingLeft(5).Text(t[3]).Bold().FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text(t[4]).Bold().FontSize(16);
                                // Same condition as in the column list and header; t[5] is read
                                // only here, so rows need six entries only when the total is
                                // shown.
                                if(!hideSumBill)
                                  table.Cell().Border(0.25f).BorderColor("#000000").AlignMiddle().AlignRight().PaddingVertical(5).PaddingRight(5).Text(t[5]).Bold().FontSize(16);
                                // The remarks column is always printed blank.
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignMiddle().AlignRight().PaddingVertical(5).PaddingRight(5).Text("").Bold().FontSize(12);
                                cnt++;
                            }
                        });
                        #endregion
                        x.Item().AlignCenter().Text("請住戶儘速繳納管理費，如有疑問請至管理中心洽詢").FontSize(16);
                        x.Item().AlignCenter().Text("").FontSize(16);
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[(int)3] + "管理委員會    " + SqlFunc.RocNowYMDDot()).FontSize(16);
                    });
                    // The footer holds only empty text with padding 5, reserving a strip at the
                    // bottom of each page.
                    page.Footer().Padding(5).Text("");
                });
            }
            );
            return result;
        }
        #endregion
        #region UI_Desinger
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the designer components when present, then lets the base form dispose itself
        /// and its child controls, pv1 included.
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
        /// Creates pv1 at (10,10) sized 1000x1000 on a borderless 1667x1040 form kept out of the
        /// taskbar and positioned manually, and hooks FormViewHde_Load, which attaches the page
        /// counter handler.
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
            this.Load += new System.EventHandler(this.FormViewHde_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
