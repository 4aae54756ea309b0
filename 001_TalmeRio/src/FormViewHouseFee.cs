/*
 * Builds a resident management-fee listing as a PDF and shows it in an embedded viewer. ShowWindow
 * checks ATLock, then SetInfo loads rows from SqliteFunc.GetPdfHouseFee into dats, and MakePDF
 * renders them with QuestPDF into a memory stream that the PdfiumViewer control pv1 loads. InitV1
 * builds a fixed panel of image buttons that all report to one handler, BnAccV1. That handler
 * dispatches on each button's numeric tag to print, save, hide the form, jump to a page, zoom or
 * step through pages. After each render the page buttons are relabelled from PdfVars.PageInfos,
 * cfgBns maps button order to viewer pages, and a text box shows the current page as "n/total".
 */
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Web.UI;
using System.Windows.Forms;
using Size = System.Drawing.Size;

namespace TalmeRio
{
    /// <summary>
    /// Borderless report window; every visible action goes through the image buttons in bnsV1
    /// rather than standard menus or toolbars.
    /// </summary>
    public class FormViewHouseFee : Form
    {
        /// <summary>
        /// Set in the constructor, so it refers to whichever instance was constructed most
        /// recently; other code can reach the form through it.
        /// </summary>
        public static FormViewHouseFee Core;
        /// <summary>
        /// Rows returned by SqliteFunc.GetPdfHouseFee; MakePdfA5 reads indexes 0 to 10 of each
        /// array, so every row needs at least 11 entries.
        /// </summary>
        List<string[]> dats;

        //-----------
        //初始化V1
        //-----------
        ImgBn[] bnsV1;
        /// <summary>
        /// Two boxes: index 0 holds the report title and index 1 the "page/total" indicator.
        /// </summary>
        TextBoxPro[] txsV1;

        /// <summary>
        /// InitializeComponent must run before InitV1, because the buttons are added after pv1
        /// exists and later code relies on pv1 when rendering.
        /// </summary>
        public FormViewHouseFee()
        {
            InitializeComponent();
            Core = this;
            // Scaling comes from ToolFunc's configuration instead of the designer value, so the
            // pixel positions hard-coded in InitV1 scale with it under AutoScaleMode.Dpi.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitV1();
        }

        /// <summary>
        /// 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which makes the window paint
        /// itself and all child controls in one bottom-to-top pass.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // 啟用雙緩衝，解決閃爍
                return cp;
            }
        }
        /// <summary>
        /// On-screen position used whenever the form is shown; hiding moves it far off-screen
        /// instead of closing it, so it can be brought back to this point.
        /// </summary>
        Point posMain = new Point(126 * 1, 0 * 1);
        /// <summary>
        /// Maps a zero-based page-button slot to the viewer page it opens; rebuilt by MakePDF on
        /// every render.
        /// </summary>
        Dictionary<int, int> cfgBns = new Dictionary<int, int>();
        /// <summary>
        /// Used as the PDF heading, the header text and the default file name in SavePDF.
        /// </summary>
        string pdfTitleName = "";
        /// <summary>
        /// Number of months passed to ShowWindow; MakePdfA5 uses it to label the multi-month column
        /// and to decide whether that header cell is drawn.
        /// </summary>
        int arpMonth = 1;
        float fontSizeBase = 12f;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Refuses to open when ATLock.CheckLocal(true) fails and shows ATLock.msg instead.
        /// Otherwise it stores the title and month count first, because MakePdfA5 reads both while
        /// building the document. Example: ms = 3 gives a title ending "(3個月)" and a column header
        /// "3個月".
        /// </summary>
        public void ShowWindow(int ms, bool showPayed, bool hideNoPay)
        {
            if (!ATLock.CheckLocal(true))
            {
                FormAlert.Show(ATLock.msg, true);
                return;
            }
            pdfTitleName = "住戶管理費名單(" + ms + "個月)";
            arpMonth = ms;
            // SetInfo reloads the data and regenerates the PDF each call, so reopening with
            // different flags always shows fresh content; the return value is not checked here.
            int ok = SetInfo(ms, showPayed, hideNoPay);
            this.Location = posMain;
            this.Show();
            this.BringToFront();
        }

        //-----------
        //初始元件
        //-----------
        void InitV1()
        {
            // 47 buttons, indexes 0 to 46. The index is also the tag that BnAccV1 switches on, so
            // array position, tag and behaviour must stay in step.
            bnsV1 = new ImgBn[46 + 1];
            //---------尋找 bm 圖片------
            ResBox.Clear();
            // Indexes 0 to 4 are the large 90x90 column at x = 1561; in BnAccV1, 1 prints, 2 saves
            // and 4 hides, while 0 and 3 do nothing.
            bnsV1[0] = new ImgBn("report_a1", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 16));
            bnsV1[1] = new ImgBn("report_a2", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 121));
            bnsV1[2] = new ImgBn("report_a4", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 226));
            bnsV1[3] = new ImgBn("report_a6", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 829));
            bnsV1[4] = new ImgBn("report_a7", new System.Drawing.Size(90, 90), new System.Drawing.Point(1561, 934));


            // Indexes 6 to 41 are 36 page buttons in two columns of 18 on a 44-pixel pitch.
            // Indexes 6 to 23 sit at x = 1046 from y = 170 to 918, and indexes 24 to 41 sit at x =
            // 1296 over the same rows.
            bnsV1[5] = new ImgBn("report_b1", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 120));
            bnsV1[6] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 170));
            bnsV1[7] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 214));
            bnsV1[8] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 258));
            bnsV1[9] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 302));
            bnsV1[10] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 346));
            bnsV1[11] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 390));
            bnsV1[12] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 434));
            bnsV1[13] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 478));
            bnsV1[14] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 522));
            bnsV1[15] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 566));
            bnsV1[16] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 610));
            bnsV1[17] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 654));
            bnsV1[18] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 698));
            bnsV1[19] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 742));
            bnsV1[20] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 786));
            bnsV1[21] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 830));
            bnsV1[22] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 874));
            bnsV1[23] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1046, 918));
            bnsV1[24] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 170));
            bnsV1[25] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 214));
            bnsV1[26] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 258));
            bnsV1[27] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 302));
            bnsV1[28] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 346));
            bnsV1[29] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 390));
            bnsV1[30] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 434));
            bnsV1[31] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 478));
            bnsV1[32] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 522));
            bnsV1[33] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 566));
            bnsV1[34] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 610));
            bnsV1[35] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 654));
            bnsV1[36] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 698));
            bnsV1[37] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 742));
            bnsV1[38] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 786));
            bnsV1[39] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 830));
            bnsV1[40] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 874));
            bnsV1[41] = new ImgBn("report_b2", new System.Drawing.Size(240, 40), new System.Drawing.Point(1296, 918));
            // Indexes 42 to 44 are reset zoom, zoom in and zoom out. Index 45 (previous page, x
            // 1208 to 1278) and index 46 (next page, from x 1340) flank the page indicator box
            // placed at x 1279 with width 60.
            bnsV1[42] = new ImgBn("report_c1", new System.Drawing.Size(50, 50), new System.Drawing.Point(1046, 976));
            bnsV1[43] = new ImgBn("report_c2", new System.Drawing.Size(50, 50), new System.Drawing.Point(1098, 976));
            bnsV1[44] = new ImgBn("report_c3", new System.Drawing.Size(50, 50), new System.Drawing.Point(1150, 976));
            bnsV1[45] = new ImgBn("report_c4", new System.Drawing.Size(70, 30), new System.Drawing.Point(1208, 982));
            bnsV1[46] = new ImgBn("report_c5", new System.Drawing.Size(70, 30), new System.Drawing.Point(1340, 982));

            // Each button is given BnAccV1 with its own index as the tag string, then registered
            // with ResBox. Registration has to happen before ImgBnRun and ImgBnInit below.
            bnsV1[0].SetEvent(BnAccV1, 0.ToString());
            ResBox.ImgBnAdd(ref bnsV1[0]);
            bnsV1[1].SetEvent(BnAccV1, 1.ToString());
            ResBox.ImgBnAdd(ref bnsV1[1]);
            bnsV1[2].SetEvent(BnAccV1, 2.ToString());
            ResBox.ImgBnAdd(ref bnsV1[2]);
            bnsV1[3].SetEvent(BnAccV1, 3.ToString());
            ResBox.ImgBnAdd(ref bnsV1[3]);
            bnsV1[4].SetEvent(BnAccV1, 4.ToString());
            ResBox.ImgBnAdd(ref bnsV1[4]);
            bnsV1[5].SetEvent(BnAccV1, 5.ToString());
            ResBox.ImgBnAdd(ref bnsV1[5]);
            bnsV1[6].SetEvent(BnAccV1, 6.ToString());
            ResBox.ImgBnAdd(ref bnsV1[6]);
            bnsV1[7].SetEvent(BnAccV1, 7.ToString());
            ResBox.ImgBnAdd(ref bnsV1[7]);
            bnsV1[8].SetEvent(BnAccV1, 8.ToString());
            ResBox.ImgBnAdd(ref bnsV1[8]);
            bnsV1[9].SetEvent(BnAccV1, 9.ToString());
            ResBox.ImgBnAdd(ref bnsV1[9]);
            bnsV1[10].SetEvent(BnAccV1, 10.ToString());
            ResBox.ImgBnAdd(ref bnsV1[10]);
            bnsV1[11].SetEvent(BnAccV1, 11.ToString());
            ResBox.ImgBnAdd(ref bnsV1[11]);
            bnsV1[12].SetEvent(BnAccV1, 12.ToString());
            ResBox.ImgBnAdd(ref bnsV1[12]);
            bnsV1[13].SetEvent(BnAccV1, 13.ToString());
            ResBox.ImgBnAdd(ref bnsV1[13]);
            bnsV1[14].SetEvent(BnAccV1, 14.ToString());
            ResBox.ImgBnAdd(ref bnsV1[14]);
            bnsV1[15].SetEvent(BnAccV1, 15.ToString());
            ResBox.ImgBnAdd(ref bnsV1[15]);
            bnsV1[16].SetEvent(BnAccV1, 16.ToString());
            ResBox.ImgBnAdd(ref bnsV1[16]);
            bnsV1[17].SetEvent(BnAccV1, 17.ToString());
            ResBox.ImgBnAdd(ref bnsV1[17]);
            bnsV1[18].SetEvent(BnAccV1, 18.ToString());
            ResBox.ImgBnAdd(ref bnsV1[18]);
            bnsV1[19].SetEvent(BnAccV1, 19.ToString());
            ResBox.ImgBnAdd(ref bnsV1[19]);
            bnsV1[20].SetEvent(BnAccV1, 20.ToString());
            ResBox.ImgBnAdd(ref bnsV1[20]);
            bnsV1[21].SetEvent(BnAccV1, 21.ToString());
            ResBox.ImgBnAdd(ref bnsV1[21]);
            bnsV1[22].SetEvent(BnAccV1, 22.ToString());
            ResBox.ImgBnAdd(ref bnsV1[22]);
            bnsV1[23].SetEvent(BnAccV1, 23.ToString());
            ResBox.ImgBnAdd(ref bnsV1[23]);
            bnsV1[24].SetEvent(BnAccV1, 24.ToString());
            ResBox.ImgBnAdd(ref bnsV1[24]);
            bnsV1[25].SetEvent(BnAccV1, 25.ToString());
            ResBox.ImgBnAdd(ref bnsV1[25]);
            bnsV1[26].SetEvent(BnAccV1, 26.ToString());
            ResBox.ImgBnAdd(ref bnsV1[26]);
            bnsV1[27].SetEvent(BnAccV1, 27.ToString());
            ResBox.ImgBnAdd(ref bnsV1[27]);
            bnsV1[28].SetEvent(BnAccV1, 28.ToString());
            ResBox.ImgBnAdd(ref bnsV1[28]);
            bnsV1[29].SetEvent(BnAccV1, 29.ToString());
            ResBox.ImgBnAdd(ref bnsV1[29]);
            bnsV1[30].SetEvent(BnAccV1, 30.ToString());
            ResBox.ImgBnAdd(ref bnsV1[30]);
            bnsV1[31].SetEvent(BnAccV1, 31.ToString());
            ResBox.ImgBnAdd(ref bnsV1[31]);
            bnsV1[32].SetEvent(BnAccV1, 32.ToString());
            ResBox.ImgBnAdd(ref bnsV1[32]);
            bnsV1[33].SetEvent(BnAccV1, 33.ToString());
            ResBox.ImgBnAdd(ref bnsV1[33]);
            bnsV1[34].SetEvent(BnAccV1, 34.ToString());
            ResBox.ImgBnAdd(ref bnsV1[34]);
            bnsV1[35].SetEvent(BnAccV1, 35.ToString());
            ResBox.ImgBnAdd(ref bnsV1[35]);
            bnsV1[36].SetEvent(BnAccV1, 36.ToString());
            ResBox.ImgBnAdd(ref bnsV1[36]);
            bnsV1[37].SetEvent(BnAccV1, 37.ToString());
            ResBox.ImgBnAdd(ref bnsV1[37]);
            bnsV1[38].SetEvent(BnAccV1, 38.ToString());
            ResBox.ImgBnAdd(ref bnsV1[38]);
            bnsV1[39].SetEvent(BnAccV1, 39.ToString());
            ResBox.ImgBnAdd(ref bnsV1[39]);
            bnsV1[40].SetEvent(BnAccV1, 40.ToString());
            ResBox.ImgBnAdd(ref bnsV1[40]);
            bnsV1[41].SetEvent(BnAccV1, 41.ToString());
            ResBox.ImgBnAdd(ref bnsV1[41]);
            bnsV1[42].SetEvent(BnAccV1, 42.ToString());
            ResBox.ImgBnAdd(ref bnsV1[42]);
            bnsV1[43].SetEvent(BnAccV1, 43.ToString());
            ResBox.ImgBnAdd(ref bnsV1[43]);
            bnsV1[44].SetEvent(BnAccV1, 44.ToString());
            ResBox.ImgBnAdd(ref bnsV1[44]);
            bnsV1[45].SetEvent(BnAccV1, 45.ToString());
            ResBox.ImgBnAdd(ref bnsV1[45]);
            bnsV1[46].SetEvent(BnAccV1, 46.ToString());
            ResBox.ImgBnAdd(ref bnsV1[46]);

            // Called only after all 47 buttons are registered, so these two steps act on the
            // complete set.
            ResBox.ImgBnRun("16v.zip");
            ResBox.ImgBnInit();

            //----------
            for (int i = 6; i <= 41; i++)
            {
                // Each of the 36 page buttons is made transparent, switched to on/off mode, and
                // linked by AddXOR to the other 35 page buttons (j skips i itself).
                bnsV1[i].BackColor = Color.Transparent;
                bnsV1[i].SetOnOff();
                for (int j = 6; j <= 41; j++)
                {
                    if (i == j)
                        continue;
                    else
                        bnsV1[i].AddXOR(bnsV1[j]);
                }
            }
            // Buttons 0 and 3 are hidden here, and 1 and 5 at the end of this method, so the print
            // and slot-5 tags are not reachable by clicking this panel.
            bnsV1[0].Visible = false;
            bnsV1[3].Visible = false;


            this.Controls.Add(bnsV1[0]);
            this.Controls.Add(bnsV1[1]);
            this.Controls.Add(bnsV1[2]);
            this.Controls.Add(bnsV1[3]);
            this.Controls.Add(bnsV1[4]);
            this.Controls.Add(bnsV1[5]);
            this.Controls.Add(bnsV1[6]);
            this.Controls.Add(bnsV1[7]);
            this.Controls.Add(bnsV1[8]);
            this.Controls.Add(bnsV1[9]);
            this.Controls.Add(bnsV1[10]);
            this.Controls.Add(bnsV1[11]);
            this.Controls.Add(bnsV1[12]);
            this.Controls.Add(bnsV1[13]);
            this.Controls.Add(bnsV1[14]);
            this.Controls.Add(bnsV1[15]);
            this.Controls.Add(bnsV1[16]);
            this.Controls.Add(bnsV1[17]);
            this.Controls.Add(bnsV1[18]);
            this.Controls.Add(bnsV1[19]);
            this.Controls.Add(bnsV1[20]);
            this.Controls.Add(bnsV1[21]);
            this.Controls.Add(bnsV1[22]);
            this.Controls.Add(bnsV1[23]);
            this.Controls.Add(bnsV1[24]);
            this.Controls.Add(bnsV1[25]);
            this.Controls.Add(bnsV1[26]);
            this.Controls.Add(bnsV1[27]);
            this.Controls.Add(bnsV1[28]);
            this.Controls.Add(bnsV1[29]);
            this.Controls.Add(bnsV1[30]);
            this.Controls.Add(bnsV1[31]);
            this.Controls.Add(bnsV1[32]);
            this.Controls.Add(bnsV1[33]);
            this.Controls.Add(bnsV1[34]);
            this.Controls.Add(bnsV1[35]);
            this.Controls.Add(bnsV1[36]);
            this.Controls.Add(bnsV1[37]);
            this.Controls.Add(bnsV1[38]);
            this.Controls.Add(bnsV1[39]);
            this.Controls.Add(bnsV1[40]);
            this.Controls.Add(bnsV1[41]);
            this.Controls.Add(bnsV1[42]);
            this.Controls.Add(bnsV1[43]);
            this.Controls.Add(bnsV1[44]);
            this.Controls.Add(bnsV1[45]);
            this.Controls.Add(bnsV1[46]);

            // The title box spans x 1051 to 1531 at y 976, and the narrower indicator box sits
            // between the previous and next buttons.
            txsV1 = new TextBoxPro[2];
            txsV1[0] = ToolUI.MakeTextBoxPro(new Size(480, 40), new System.Drawing.Point(1051, 976), System.Drawing.Color.FromArgb(255, 145, 145, 145), System.Drawing.Color.FromArgb(255, 226, 226, 226), 22F, 1, false, false, 2, 120, 0, 0);
            txsV1[1] = ToolUI.MakeTextBoxPro(new Size(60, 40), new Point(1279, 991), System.Drawing.Color.FromArgb(255, 61, 68, 101), System.Drawing.Color.FromArgb(255, 232, 232, 232), 14F, 1, true, false, 2, 6, 0, 0);

            this.Controls.Add(txsV1[0].txtBox);
            this.Controls.Add(txsV1[1].txtBox);
            // Both boxes are initialised empty; MakePdfA5 and Renderer_DisplayRectangleChanged
            // later fill them through SetValueAndReadOnly.
            txsV1[0].Init(0, "", KeyPressType.All, false, false);
            txsV1[1].Init(0, "", KeyPressType.All, false, false);

            bnsV1[5].Visible = false;
            bnsV1[1].Visible = false;
        }

        /// <summary>
        /// Receives the button tag as t; arp is not read. Tags 5 to 41 call ShowPage(t - 5), and
        /// ShowPage subtracts one more before looking up cfgBns. Example: tag 30 calls
        /// ShowPage(25), which reads key 24 and opens zero-based page 24. Tags 45 and 46 step one
        /// page and are clamped to the range 0 to PageCount - 1.
        /// </summary>
        void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    break;
                case 1://開始列印
                    ShowPrint();
                    break;
                case 2://開始存檔
                    SavePDF();
                    break;
                case 3:
                    break;
                case 4://開始隱藏
                    // Hides the form by moving it to x = 10000 rather than closing it, so its
                    // controls and loaded document stay alive until ShowWindow or MakePDF moves it
                    // back to posMain.
                    this.Location = new Point(10000, 0);
                    break;

                case 5:
                    ShowPage(0);
                    break;
                case 6:
                    ShowPage(1);
                    break;
                case 7:
                    ShowPage(2);
                    break;
                case 8:
                    ShowPage(3);
                    break;
                case 9:
                    ShowPage(4);
                    break;
                case 10:
                    ShowPage(5);
                    break;
                case 11:
                    ShowPage(6);
                    break;
                case 12:
                    ShowPage(7);
                    break;
                case 13:
                    ShowPage(8);
                    break;
                case 14:
                    ShowPage(9);
                    break;
                case 15:
                    ShowPage(10);
                    break;

                case 16:
                    ShowPage(11);
                    break;
                case 17:
                    ShowPage(12);
                    break;
                case 18:
                    ShowPage(13);
                    break;
                case 19:
                    ShowPage(14);
                    break;
                case 20:
                    ShowPage(15);
                    break;
                case 21:
                    ShowPage(16);
                    break;
                case 22:
                    ShowPage(17);
                    break;
                case 23:
                    ShowPage(18);
                    break;
                case 24:
                    ShowPage(19);
                    break;
                case 25:
                    ShowPage(20);
                    break;
                case 26:
                    ShowPage(21);
                    break;
                case 27:
                    ShowPage(22);
                    break;
                case 28:
                    ShowPage(23);
                    break;
                case 29:
                    ShowPage(24);
                    break;
                case 30:
                    ShowPage(25);
                    break;
                case 31:
                    ShowPage(26);
                    break;

                case 32:
                    ShowPage(27);
                    break;
                case 33:
                    ShowPage(28);
                    break;
                case 34:
                    ShowPage(29);
                    break;
                case 35:
                    ShowPage(30);
                    break;
                case 36:
                    ShowPage(31);
                    break;
                case 37:
                    ShowPage(32);
                    break;
                case 38:
                    ShowPage(33);
                    break;
                case 39:
                    ShowPage(34);
                    break;
                case 40:
                    ShowPage(35);
                    break;
                case 41:
                    ShowPage(36);
                    break;

                case 42:
                    ShowCenter();
                    break;
                case 43:
                    ShowWidth();
                    break;
                case 44:
                    ShowHeight();
                    break;
                case 45:
                    {
                        // Already on the first page (0), so nothing happens; only pages above 0
                        // step back.
                        int page = pv1.Renderer.Page;
                        if (page > 0)
                            pv1.Renderer.Page = page - 1;
                        break;
                    }
                case 46:
                    {
                        // Steps forward only while the current zero-based page is below PageCount
                        // - 1. Example: with 4 pages the last index is 3, so pressing next on page
                        // 3 does nothing.
                        int page = pv1.Renderer.Page;
                        int count = pv1.Document.PageCount;
                        if (page < count - 1)
                            pv1.Renderer.Page = page + 1;
                        break;
                    }
            }
        }


        /// <summary>
        /// Makes the Return key move focus to the next control in tab order, the same as Tab,
        /// instead of being handled by the focused control.
        /// </summary>
        void FormViewPCash_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(
                    this.ActiveControl,
                    true,    // 正序
                    true,    // 包含子控制項
                    true,    // 包含 TabStop=false 的
                    true     // 會自動 wrap 回到第一個控制項
                );
            }
        }

        /// <summary>
        /// Viewer that displays the generated PDF; Renderer gives the current page and zoom, and
        /// Document gives the page count and the save and print sources.
        /// </summary>
        PdfiumViewer.PdfViewer pv1;

        /// <summary>
        /// True from Load until the first DisplayRectangleChanged event, which the handler below
        /// consumes without updating the indicator.
        /// </summary>
        private bool pdfLoding = false;
        /// <summary>
        /// Subscribes through a cast to CustomScrollControl, because in PdfiumViewer the
        /// DisplayRectangleChanged event is declared on that base class of the renderer.
        /// </summary>
        private void FormViewPCash_Load(object sender, EventArgs e)
        {
            pdfLoding = true;
            ((PdfiumViewer.CustomScrollControl)this.pv1.Renderer).DisplayRectangleChanged += this.Renderer_DisplayRectangleChanged;
        }
        /// <summary>
        /// Runs on every scroll, page or zoom change of the viewer. The first event after Load is
        /// swallowed by the flag, and nothing is written while no document is loaded.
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
            // Converts the zero-based page to one-based for display. Example: renderer page 2 of a
            // 5-page document shows "3/5".
            txsV1[1].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
        }


        /// <summary>
        /// The suggested folder is cfgapp[12] \ cfgapp[3] \ ROC year \ month of today, and missing
        /// levels are created. That happens only when the cfgapp[12] root already exists; otherwise
        /// the dialog opens without an initial directory and nothing is created.
        /// </summary>
        private void SavePDF()
        {
            SaveFileDialog s = new SaveFileDialog();
            string dircr = GlobalState.cfgapp[12];
            string dircm = dircr + "\\" + GlobalState.cfgapp[3];
            string yDir = dircm + "\\" + SqlFunc.TimeToRocY(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            string mDir = yDir + "\\" + SqlFunc.TimeToM(DateTime.Now.ToString("yyyy-MM-dd")).ToString();
            if (System.IO.Directory.Exists(dircr))
            {
                if (!System.IO.Directory.Exists(dircm))
                    System.IO.Directory.CreateDirectory(dircm);
                if (!System.IO.Directory.Exists(yDir))
                    System.IO.Directory.CreateDirectory(yDir);
                if (!System.IO.Directory.Exists(mDir))
                    System.IO.Directory.CreateDirectory(mDir);
                s.InitialDirectory = mDir;
            }

            // Default name is the title plus a bracketed ROC date stamp from
            // SqlFunc.GetRocYMDForFile, for example the title followed by "[...].pdf".
            s.FileName = this.pdfTitleName + "[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            s.Title = "選擇存檔位置";
            s.Filter = "PDF Files (*.pdf)|*.pdf"; // 僅篩選PDF檔
            if (s.ShowDialog() == DialogResult.OK)
            {
                string targetPath = s.FileName;
                // Writes out the document currently loaded in the viewer, so the saved file
                // matches what is on screen rather than a fresh render.
                pv1.Document.Save(targetPath);
            }
        }

        /// <summary>
        /// The parameters are passed straight to the query; the data is stored in dats before
        /// MakePDF because MakePdfA5 reads that field while building the table.
        /// </summary>
        int SetInfo(int ms, bool showPayed, bool hideNoPay)
        {
            //每一項要顯示的欄位
            dats = SqliteFunc.GetPdfHouseFee(ms, showPayed, hideNoPay);
            // In the shown code MakePDF always returns 1.
            int ok = MakePDF(); ;
            return ok;
        }

        /// <summary>
        /// ptype is one-based relative to the first page button, so it is decremented to the cfgBns
        /// key. Example: ShowPage(1) from tag 6 reads key 0, which MakePDF always sets to page 0.
        /// </summary>
        void ShowPage(int ptype)
        {
            ptype--;
            pv1.Renderer.Page = cfgBns[ptype];
        }


        void ShowPrint()
        {
            // AllowCurrentPage is off, so the dialog offers all pages or a page range; the print
            // job comes from the loaded PDF via CreatePrintDocument.
            System.Windows.Forms.PrintDialog printDlg = new PrintDialog();
            printDlg.AllowCurrentPage = false;
            printDlg.Document = pv1.Document.CreatePrintDocument();

            if (printDlg.ShowDialog() == DialogResult.OK)
            {
                printDlg.Document.Print();
            }
        }
        /// <summary>
        /// Resets the zoom factor to 1.0 (actual size).
        /// </summary>
        private void ShowCenter()
        {
            ((PdfiumViewer.PanningZoomingScrollControl)this.pv1.Renderer).Zoom = 1.0;
        }
        /// <summary>
        /// Despite its name, this zooms in one step.
        /// </summary>
        private void ShowWidth()
        {
            ((PdfiumViewer.PanningZoomingScrollControl)this.pv1.Renderer).ZoomIn();
        }
        /// <summary>
        /// Despite its name, this zooms out one step.
        /// </summary>
        private void ShowHeight()
        {
            ((PdfiumViewer.PanningZoomingScrollControl)this.pv1.Renderer).ZoomOut();
        }

        Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();
        Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();
        /// <summary>
        /// Shows the loading window, renders the report, loads it into pv1, then rebuilds the page
        /// buttons and shows the form at posMain. PdfVars is reset and configured before MakePdfA5
        /// builds the document, and PdfVars.PageInfos is read only after GeneratePdf has run.
        /// </summary>
        int MakePDF()
        {
            FormLoading.ShowWindow();
            // Pauses 100 ms after showing the loading window and before the blocking render on
            // this same thread.
            Thread.Sleep(100);

            PdfVars.Init();
            PdfVars.SetType(new int[] { 5, 6 });

            int allcount = 0;
            int sharecount = 0;
            // Cleared before rebuilding so Add below cannot hit duplicate keys on a second render.
            cfgBns.Clear();


            Document doc3 = MakePdfA5();
            var stream = new MemoryStream();

            //-------合併文件
            MergedDocument mdoc = new MergedDocument(DocumentMetadata.Default, new IDocument[] { doc3 });
            // The merge wraps a single document here; the result is written into the memory
            // stream, which pv1 then loads.
            mdoc.GeneratePdf(stream);
            pv1.Document = PdfiumViewer.PdfDocument.Load(stream);

            //----------更新頁次按鈕
            for (int i = 0; i < 36; i++)
            {
                // All 36 page buttons are hidden first, so any left over from a longer previous
                // report disappear.
                bnsV1[6 + i].Visible = false;
            }
            // Key 0 always maps to page 0, so the first page button works even if PageInfos is
            // empty.
            cfgBns.Add(0, 0);
            // Each PageInfos entry labels the next page button and then adds key sharecount mapped
            // to allcount. Both counters advance together, so key k maps to page k. Example: the
            // second entry shows button 7 and adds 1 mapped to 1, and button 7 calls ShowPage(2),
            // which opens page 1. At most 36 entries get a button.
            foreach (string t in PdfVars.PageInfos)
            {
                allcount++;
                if (sharecount >= 36)
                    break;//超過36
                bnsV1[6 + sharecount].SetLabelText(t);
                bnsV1[6 + sharecount].Visible = true;
                sharecount++;
                cfgBns.Add(sharecount, allcount);
            }

            FormLoading.HideWindow();
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            return 1;
        }
        /// <summary>
        /// Builds a separate single-page cover: full-page background image, the committee name from
        /// cfgapp[3], the ROC year-month of today and cfgapp[2], spaced by blank items 145, 190 and
        /// 390 points high.
        /// </summary>
        Document MakePDfTitle()
        {
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
                    page.Content()
                        .Column(x =>
                        {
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
        /// Builds the report document; no page size is set, so the library default applies. It also
        /// puts the fixed title into txsV1[0] as a side effect. The header holds a PageVars dynamic
        /// component built with the title and 5. Content is a title strip and then the main table,
        /// and the footer is a blank 5-point padded band.
        /// </summary>
        Document MakePdfA5()
        {
            txsV1[0].SetValueAndReadOnly("住戶管理費名單");
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header()
                    .Column(column =>
                    {
                        column.Item().Dynamic(new PageVars(pdfTitleName, 5));
                        // In QuestPDF, SkipOnce suppresses the item the first time it appears, so
                        // this 50-point spacer adds header space on every page except the first.
                        column.Item().SkipOnce().Height(50);
                    });

                    page.Content()
                        .Column(x =>
                        {
                            x.Item().Padding(10).Text("");
                            //表單框
                            x.Item().PaddingHorizontal(10).Table(table =>
                            {
                                // Ratios 1:4:1 give the centre cell two thirds of the width for
                                // the title; the right cell holds the ROC date with the "made on"
                                // suffix, aligned bottom-right.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(4);
                                    columns.RelativeColumn(1);
                                });

                                table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text("");
                                table.Cell().Border(0).AlignCenter().AlignMiddle().Padding(3).Text(GlobalState.cfgapp[3] + "-" + pdfTitleName).FontSize(20);
                                table.Cell().Border(0).AlignRight().AlignBottom().Padding(3).Text(SqlFunc.RocNowYMD() + "製表").FontSize(14);
                            });
                            //表單框-------實際表單
                            x.Item().PaddingHorizontal(10).Table(table =>
                            {
                                // Nine columns with ratios 1,1,2,2,2,2,2,2,2, so 16 units in
                                // total. Because cells fill the table left to right, each header
                                // row and each data row must add exactly nine cells.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                });
                                //第一排
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Padding(3).Text("項次").FontSize(fontSizeBase);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("棟梯").FontSize(fontSizeBase);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("戶號").FontSize(fontSizeBase);
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("姓名").FontSize(fontSizeBase);
                                // Stacked two-line header made as a one-column nested table; the
                                // same pattern is used for the other multi-line headers and data
                                // cells.
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Table(table2 =>
                                {
                                    table2.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                    });
                                    //子排
                                    table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text("單月基本").Bold().FontSize(fontSizeBase);
                                    table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text("管理、清潔").Bold().FontSize(fontSizeBase);
                                });
                                // With a positive month count the header row is index, block,
                                // unit, name, the monthly cell, the N-month cell, the paid-to cell
                                // and two blanks, which makes nine.
                                if (arpMonth > 0)
                                {
                                    table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Table(table2 =>
                                    {
                                        table2.ColumnsDefinition(columns =>
                                        {
                                            columns.RelativeColumn(1);
                                        });
                                        //子排
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(arpMonth + "個月").Bold().FontSize(fontSizeBase);
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text("管理、清潔").Bold().FontSize(fontSizeBase);
                                    });
                                }
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Table(table2 =>
                                {
                                    table2.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                    });
                                    //子排
                                    table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text("繳至月份").Bold().FontSize(fontSizeBase);
                                    table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text("多收、少收").Bold().FontSize(fontSizeBase);
                                });
                                // With arpMonth equal to 0 the N-month header is skipped, and this
                                // extra blank keeps the header row at nine cells.
                                if (arpMonth == 0)
                                    table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("");
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("");
                                table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text("");
                                //----------第二排-------

                                int xc = 1;
                                // Each row fills nine cells: [0] to [3] in the first four columns,
                                // [4]/[5], [6]/[7] and [8]/[9] as stacked pairs, [10] in the
                                // eighth column and a blank ninth. When arpMonth is positive the
                                // pairs sit under the monthly, N-month and paid-to headers.
                                foreach (string[] mDats in dats)
                                {
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(mDats[0]).Bold().FontSize(fontSizeBase);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(mDats[1]).Bold().FontSize(fontSizeBase);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(mDats[2]).Bold().FontSize(fontSizeBase);
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(mDats[3]).Bold().FontSize(fontSizeBase);
                                    //---------子排-------

                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().ShowEntire().Table(table2 =>
                                    {
                                        table2.ColumnsDefinition(columns =>
                                        {
                                            columns.RelativeColumn(1);
                                        });
                                        //子排
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(mDats[4]).Bold().FontSize(fontSizeBase);
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(mDats[5]).Bold().FontSize(fontSizeBase);
                                    });
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().ShowEntire().Table(table2 =>
                                    {
                                        table2.ColumnsDefinition(columns =>
                                        {
                                            columns.RelativeColumn(1);
                                        });
                                        //子排
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(mDats[6]).Bold().FontSize(fontSizeBase);
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(mDats[7]).Bold().FontSize(fontSizeBase);
                                    });

                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().ShowEntire().Table(table2 =>
                                    {
                                        table2.ColumnsDefinition(columns =>
                                        {
                                            columns.RelativeColumn(1);
                                        });
                                        //子排
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(mDats[8]).Bold().FontSize(fontSizeBase);
                                        table2.Cell().Border(0).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(1).Text(mDats[9]).Bold().FontSize(fontSizeBase);
                                    });
                                    // Unlike the other data cells, this one has no padding, bold
                                    // or explicit size, so it uses the page's default text style.
                                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().Text(mDats[10]);
                                    //--------
                                    table.Cell().Border(0.25f).BorderColor("#000000").Text("");
                                }
                            });
                        });
                    page.Footer().Padding(5).Text("");
                });
            });
            return document;
        }

        /// <summary>
        /// Releases the designer container; the controls added to Controls are released by the base
        /// Form disposal.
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
        /// Positions pv1 at (10,10) with size 1000x1000, to the left of the button panel that
        /// starts at x = 1046. StartPosition is Manual, so the Location assignments made elsewhere
        /// take effect. Load is wired to FormViewPCash_Load, which attaches the page indicator
        /// handler.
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
            // FormViewHouseFee
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(202, 201, 201);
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
            this.Load += new System.EventHandler(this.FormViewPCash_Load);
            this.ResumeLayout(false);
        }
    }
}
