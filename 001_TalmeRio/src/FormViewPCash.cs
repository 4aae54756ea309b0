/*
 * Builds a petty-cash report for one stored record and shows it in a borderless window. ShowWindow
 * passes the record index to SetInfo, which loads the main row through SqliteFunc and calls
 * MakePDF. MakePDF has MakePdfA5 lay out a QuestPDF document, renders it into memory and hands it
 * to the PdfiumViewer control pv1. It then uses PdfVars.PageInfos to label up to 36 image buttons,
 * whose clicks go through BnAccV1 and the cfgBns table to a viewer page. The close button only
 * moves the form off screen, and ShowWindow puts it back at posMain.
 */
namespace TalmeRio {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.IO;
  using System.Threading;
  using System.Windows.Forms;

  using QuestPDF.Fluent;
  using QuestPDF.Helpers;
  using QuestPDF.Infrastructure;

  using SkiaSharp;

  using TalmeRio.Properties;
  using PdfiumViewer;
  using Size = System.Drawing.Size;

  public class FormViewPCash : Form {
    /// <summary>
    /// Overrides the window creation parameters so every handle created for this form gets the
    /// extended style bit 0x02000000 on top of the base styles.
    /// </summary>
    protected override CreateParams CreateParams {
      get {
        CreateParams cp = base.CreateParams;
        cp.ExStyle |= 0x02000000;   // 注意這包denug會卡
        return cp;
      }
    }
    /// <summary>
    /// Static handle to the most recently constructed instance, set in the constructor.
    /// </summary>
    public static FormViewPCash Core;
    /// <summary>
    /// Screen position the form returns to in ShowWindow and MakePDF; the close button moves it to
    /// x=10000 instead.
    /// </summary>
    Point posMain = new Point(126, 0);
    /// <summary>
    /// Main row from SqliteFunc.GetPdfPCashMain. Index 0 feeds every TimeTo… call that names the
    /// period in titles, folders and the file name, and indexes 1 and 2 give the start and end of
    /// the accounting period printed on the detail table.
    /// </summary>
    string[] datMains = null;
    /// <summary>
    /// Record index passed to ShowWindow; MakePdfA5 also uses it for the surplus and detail
    /// queries.
    /// </summary>
    int idxNow;
    /// <summary>
    /// Maps a zero-based bookmark position to a zero-based viewer page. MakePDF always adds 0→0
    /// first and then fq→cq for each PageInfos entry, so with three entries it holds {0:0, 1:1,
    /// 2:2, 3:3}.
    /// </summary>
    Dictionary<int, int> cfgBns = new Dictionary<int, int>(); // 頁碼與比數
    /// <summary>
    /// True from Load until the first DisplayRectangleChanged event, which is then swallowed
    /// instead of updating the page counter.
    /// </summary>
    bool pdfLoding = false;

    /// <summary>
    /// Keyed rows read by MakePdfA7 in ascending key order; that method uses indexes 1, 2, 3 and 7
    /// of each row.
    /// </summary>
    Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();                   // 零用金支出主檔（管理費）
    Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();      // 廠商清單
    /// <summary>
    /// 47 image buttons indexed by the FormViewPCash_BNV1x constants; slots 6 to 41 are the
    /// bookmark buttons, labelled and shown anew for each report.
    /// </summary>
    ImgBn[] bnsV1;            // 按鈕
    /// <summary>
    /// Two text boxes, the report title and the "page/total" counter, both written only through
    /// SetValueAndReadOnly.
    /// </summary>
    TextBoxPro[] txsV1;
    /// <summary>
    /// Button slot indexes. The same values are passed as string tags to SetEvent and parsed back
    /// in BnAccV1, and InitV1 also reuses several of them as plain numbers for sizes, positions and
    /// colours.
    /// </summary>
    const int FormViewPCash_BNV10 = 0;    // 上一頁
    const int FormViewPCash_BNV11 = 1;    // 列印
    const int FormViewPCash_BNV12 = 2;    // 存檔
    const int FormViewPCash_BNV13 = 3;    // 黏存單
    const int FormViewPCash_BNV14 = 4;    // 關閉
    const int FormViewPCash_BNV15 = 5;    // 01
    const int FormViewPCash_BNV16 = 6;    // 02
    const int FormViewPCash_BNV17 = 7;    // 03
    const int FormViewPCash_BNV18 = 8;    // 04
    const int FormViewPCash_BNV19 = 9;    // 05
    const int FormViewPCash_BNV110 = 10;  // 06
    const int FormViewPCash_BNV111 = 11;  // 07
    const int FormViewPCash_BNV112 = 12;  // 08
    const int FormViewPCash_BNV113 = 13;  // 09
    const int FormViewPCash_BNV114 = 14;  // 10
    const int FormViewPCash_BNV115 = 15;  // 11
    const int FormViewPCash_BNV116 = 16;  // 12
    const int FormViewPCash_BNV117 = 17;  // 13
    const int FormViewPCash_BNV118 = 18;  // 14
    const int FormViewPCash_BNV119 = 19;  // 15
    const int FormViewPCash_BNV120 = 20;  // 16
    const int FormViewPCash_BNV121 = 21;  // 17
    const int FormViewPCash_BNV122 = 22;  // 18
    const int FormViewPCash_BNV123 = 23;  // 19
    const int FormViewPCash_BNV124 = 24;  // 20
    const int FormViewPCash_BNV125 = 25;  // 21
    const int FormViewPCash_BNV126 = 26;  // 22
    const int FormViewPCash_BNV127 = 27;  // 23
    const int FormViewPCash_BNV128 = 28;  // 24
    const int FormViewPCash_BNV129 = 29;  // 25
    const int FormViewPCash_BNV130 = 30;  // 26
    const int FormViewPCash_BNV131 = 31;  // 27
    const int FormViewPCash_BNV132 = 32;  // 28
    const int FormViewPCash_BNV133 = 33;  // 29
    const int FormViewPCash_BNV134 = 34;  // 30
    const int FormViewPCash_BNV135 = 35;  // 31
    const int FormViewPCash_BNV136 = 36;  // 32
    const int FormViewPCash_BNV137 = 37;  // 33
    const int FormViewPCash_BNV138 = 38;  // 34
    const int FormViewPCash_BNV139 = 39;  // 35
    const int FormViewPCash_BNV140 = 40;  // 36
    const int FormViewPCash_BNV141 = 41;  // 37
    const int FormViewPCash_BNV142 = 42;  // 置中
    const int FormViewPCash_BNV143 = 43;  // 展寬
    const int FormViewPCash_BNV144 = 44;  // 展高
    const int FormViewPCash_BNV145 = 45;  // 前一頁
    const int FormViewPCash_BNV146 = 46;  // 下一頁

    /// <summary>
    /// Slot indexes into txsV1.
    /// </summary>
    const int FormViewPCash_TXV10 = 0;    // 報表標題
    const int FormViewPCash_TXV11 = 1;    // 頁碼
    /// <summary>
    /// PdfiumViewer control created in InitializeComponent; it holds the rendered report together
    /// with its page and zoom state.
    /// </summary>
    PdfViewer pv1;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// InitializeComponent runs first, so pv1 and the Load handler exist before InitV1 builds the
    /// buttons and text boxes.
    /// </summary>
    public FormViewPCash() {
      InitializeComponent();
      Core = this;
      // Replaces the auto-scale base with the value from ToolFunc.GetScalingFactorCfg after the
      // designer settings, which use AutoScaleMode.Dpi, have been applied.
      AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

#region 畫面初始化
      InitV1();
#endregion
    }

    /// <summary>
    /// 顯示視窗
    /// </summary>
    public void ShowWindow(int idx = 0) {
      // 檢查鎖定
      if (ATLock.CheckLocal(true) == false) {
        // 警告訊息
        FormAlert.Show(ATLock.msg, true);
        return;
      }
      // Only reached when ATLock.CheckLocal(true) passes; otherwise the alert shows ATLock.msg and
      // no data is loaded. SetInfo reloads the row for idx and rebuilds the whole PDF on every
      // call, and MakePDF itself already moves the form to posMain and shows it.
      int k = SetInfo(idx);
      Location = posMain;
      Show();
      BringToFront();
    }
        
    #region 基本功能
    /// <summary>
    /// 初始化 Ver.1
    /// </summary>
    void InitV1() {
      // Slots 0–4 are the right-hand action column, 5–41 the bookmark column pair, 42–44 the zoom
      // buttons and 45–46 previous/next page.
      bnsV1 = new ImgBn[47];
      // Empties the ResBox registry before this form registers its own buttons with ImgBnAdd.
      ResBox.Clear();

      // 90×90 action buttons stacked at x=1561; the jump from y=226 to y=829 leaves the middle of
      // that column empty.
      bnsV1[0] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));                   // 上一頁
      bnsV1[1] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121));                  // 列印
      bnsV1[2] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226));                  // 存檔
      bnsV1[3] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));                  // 黏存單
      bnsV1[4] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934));                  // 關閉
      // Bookmark buttons are 240 wide and FormViewPCash_BNV140, i.e. 40, high. Slot 5 sits at
      // y=120 above the rest and is hidden at the end of InitV1.
      bnsV1[5] = new ImgBn("report_b1", new Size(240, FormViewPCash_BNV140), new Point(1046, 120));  // 01
      // Slots 6–23 fill the left column at x=1046 from y=170 to y=918 in 44-pixel steps, and slots
      // 24–41 repeat the same y values at x=1296, giving 36 bookmark positions.
      bnsV1[6] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 170));  // 02
      bnsV1[7] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 214));  // 03
      bnsV1[8] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 258));  // 04
      bnsV1[9] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 302));  // 05
      bnsV1[FormViewPCash_BNV110] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 346));   // 06
      bnsV1[FormViewPCash_BNV111] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 390));   // 07
      bnsV1[FormViewPCash_BNV112] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 434));   // 08
      bnsV1[FormViewPCash_BNV113] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 478));   // 09
      bnsV1[FormViewPCash_BNV114] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 522));   // 10
      bnsV1[FormViewPCash_BNV115] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 566));   // 11
      bnsV1[FormViewPCash_BNV116] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 610));   // 12
      bnsV1[FormViewPCash_BNV117] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 654));   // 13
      bnsV1[FormViewPCash_BNV118] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 698));   // 14
      bnsV1[FormViewPCash_BNV119] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 742));   // 15
      bnsV1[FormViewPCash_BNV120] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 786));   // 16
      bnsV1[FormViewPCash_BNV121] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 830));   // 17
      bnsV1[FormViewPCash_BNV122] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 874));   // 18
      bnsV1[FormViewPCash_BNV123] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1046, 918));   // 19
      bnsV1[FormViewPCash_BNV124] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 170));   // 20
      bnsV1[FormViewPCash_BNV125] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 214));   // 21
      bnsV1[FormViewPCash_BNV126] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 258));   // 22
      bnsV1[FormViewPCash_BNV127] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 302));   // 23
      bnsV1[FormViewPCash_BNV128] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 346));   // 24
      bnsV1[FormViewPCash_BNV129] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 390));   // 25
      bnsV1[FormViewPCash_BNV130] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 434));   // 26
      bnsV1[FormViewPCash_BNV131] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 478));   // 27
      bnsV1[FormViewPCash_BNV132] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 522));   // 28
      bnsV1[FormViewPCash_BNV133] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 566));   // 29
      bnsV1[FormViewPCash_BNV134] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 610));   // 30
      bnsV1[FormViewPCash_BNV135] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 654));   // 31
      bnsV1[FormViewPCash_BNV136] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 698));   // 32
      bnsV1[FormViewPCash_BNV137] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 742));   // 33
      bnsV1[FormViewPCash_BNV138] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 786));   // 34
      bnsV1[FormViewPCash_BNV139] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 830));   // 35
      bnsV1[FormViewPCash_BNV140] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 874));   // 36
      bnsV1[FormViewPCash_BNV141] = new ImgBn("report_b2", new Size(240, FormViewPCash_BNV140), new Point(1296, 918));   // 37
      // Zoom buttons are 50×50 at y=976. Previous/next are 70 wide and FormViewPCash_BNV138, i.e.
      // 38, high, with the page counter box between them at x=1279.
      bnsV1[FormViewPCash_BNV142] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));                       // 置中
      bnsV1[FormViewPCash_BNV143] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));                       // 展寬
      bnsV1[FormViewPCash_BNV144] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));                       // 展高
      bnsV1[FormViewPCash_BNV145] = new ImgBn("report_c4", new Size(70, FormViewPCash_BNV138), new Point(1208, 982));         // 前一頁
      bnsV1[FormViewPCash_BNV146] = new ImgBn("report_c5", new Size(70, FormViewPCash_BNV138), new Point(1340, 982));         // 下一頁

      // Each button reports its own slot number as a string tag to BnAccV1, which converts it back
      // with Convert.ToInt32.
      bnsV1[0].SetEvent(BnAccV1, FormViewPCash_BNV10.ToString());
      ResBox.ImgBnAdd(ref bnsV1[0]);
      bnsV1[1].SetEvent(BnAccV1, FormViewPCash_BNV11.ToString());
      ResBox.ImgBnAdd(ref bnsV1[1]);
      bnsV1[2].SetEvent(BnAccV1, FormViewPCash_BNV12.ToString());
      ResBox.ImgBnAdd(ref bnsV1[2]);
      bnsV1[3].SetEvent(BnAccV1, FormViewPCash_BNV13.ToString());
      ResBox.ImgBnAdd(ref bnsV1[3]);
      bnsV1[4].SetEvent(BnAccV1, FormViewPCash_BNV14.ToString());
      ResBox.ImgBnAdd(ref bnsV1[4]);
      bnsV1[5].SetEvent(BnAccV1, FormViewPCash_BNV15.ToString());
      ResBox.ImgBnAdd(ref bnsV1[5]);
      bnsV1[6].SetEvent(BnAccV1, FormViewPCash_BNV16.ToString());
      ResBox.ImgBnAdd(ref bnsV1[6]);
      bnsV1[7].SetEvent(BnAccV1, FormViewPCash_BNV17.ToString());
      ResBox.ImgBnAdd(ref bnsV1[7]);
      bnsV1[8].SetEvent(BnAccV1, FormViewPCash_BNV18.ToString());
      ResBox.ImgBnAdd(ref bnsV1[8]);
      bnsV1[9].SetEvent(BnAccV1, FormViewPCash_BNV19.ToString());
      ResBox.ImgBnAdd(ref bnsV1[9]);
      bnsV1[FormViewPCash_BNV110].SetEvent(BnAccV1, FormViewPCash_BNV110.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV110]);
      bnsV1[FormViewPCash_BNV111].SetEvent(BnAccV1, FormViewPCash_BNV111.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV111]);
      bnsV1[FormViewPCash_BNV112].SetEvent(BnAccV1, FormViewPCash_BNV112.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV112]);
      bnsV1[FormViewPCash_BNV113].SetEvent(BnAccV1, FormViewPCash_BNV113.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV113]);
      bnsV1[FormViewPCash_BNV114].SetEvent(BnAccV1, FormViewPCash_BNV114.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV114]);
      bnsV1[FormViewPCash_BNV115].SetEvent(BnAccV1, FormViewPCash_BNV115.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV115]);
      bnsV1[FormViewPCash_BNV116].SetEvent(BnAccV1, FormViewPCash_BNV116.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV116]);
      bnsV1[FormViewPCash_BNV117].SetEvent(BnAccV1, FormViewPCash_BNV117.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV117]);
      bnsV1[FormViewPCash_BNV118].SetEvent(BnAccV1, FormViewPCash_BNV118.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV118]);
      bnsV1[FormViewPCash_BNV119].SetEvent(BnAccV1, FormViewPCash_BNV119.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV119]);
      bnsV1[FormViewPCash_BNV120].SetEvent(BnAccV1, FormViewPCash_BNV120.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV120]);
      bnsV1[FormViewPCash_BNV121].SetEvent(BnAccV1, FormViewPCash_BNV121.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV121]);
      bnsV1[FormViewPCash_BNV122].SetEvent(BnAccV1, FormViewPCash_BNV122.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV122]);
      bnsV1[FormViewPCash_BNV123].SetEvent(BnAccV1, FormViewPCash_BNV123.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV123]);
      bnsV1[FormViewPCash_BNV124].SetEvent(BnAccV1, FormViewPCash_BNV124.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV124]);
      bnsV1[FormViewPCash_BNV125].SetEvent(BnAccV1, FormViewPCash_BNV125.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV125]);
      bnsV1[FormViewPCash_BNV126].SetEvent(BnAccV1, FormViewPCash_BNV126.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV126]);
      bnsV1[FormViewPCash_BNV127].SetEvent(BnAccV1, FormViewPCash_BNV127.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV127]);
      bnsV1[FormViewPCash_BNV128].SetEvent(BnAccV1, FormViewPCash_BNV128.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV128]);
      bnsV1[FormViewPCash_BNV129].SetEvent(BnAccV1, FormViewPCash_BNV129.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV129]);
      bnsV1[FormViewPCash_BNV130].SetEvent(BnAccV1, FormViewPCash_BNV130.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV130]);
      bnsV1[FormViewPCash_BNV131].SetEvent(BnAccV1, FormViewPCash_BNV131.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV131]);
      bnsV1[FormViewPCash_BNV132].SetEvent(BnAccV1, FormViewPCash_BNV132.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV132]);
      bnsV1[FormViewPCash_BNV133].SetEvent(BnAccV1, FormViewPCash_BNV133.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV133]);
      bnsV1[FormViewPCash_BNV134].SetEvent(BnAccV1, FormViewPCash_BNV134.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV134]);
      bnsV1[FormViewPCash_BNV135].SetEvent(BnAccV1, FormViewPCash_BNV135.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV135]);
      bnsV1[FormViewPCash_BNV136].SetEvent(BnAccV1, FormViewPCash_BNV136.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV136]);
      bnsV1[FormViewPCash_BNV137].SetEvent(BnAccV1, FormViewPCash_BNV137.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV137]);
      bnsV1[FormViewPCash_BNV138].SetEvent(BnAccV1, FormViewPCash_BNV138.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV138]);
      bnsV1[FormViewPCash_BNV139].SetEvent(BnAccV1, FormViewPCash_BNV139.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV139]);
      bnsV1[FormViewPCash_BNV140].SetEvent(BnAccV1, FormViewPCash_BNV140.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV140]);
      bnsV1[FormViewPCash_BNV141].SetEvent(BnAccV1, FormViewPCash_BNV141.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV141]);
      bnsV1[FormViewPCash_BNV142].SetEvent(BnAccV1, FormViewPCash_BNV142.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV142]);
      bnsV1[FormViewPCash_BNV143].SetEvent(BnAccV1, FormViewPCash_BNV143.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV143]);
      bnsV1[FormViewPCash_BNV144].SetEvent(BnAccV1, FormViewPCash_BNV144.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV144]);
      bnsV1[FormViewPCash_BNV145].SetEvent(BnAccV1, FormViewPCash_BNV145.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV145]);
      bnsV1[FormViewPCash_BNV146].SetEvent(BnAccV1, FormViewPCash_BNV146.ToString());
      ResBox.ImgBnAdd(ref bnsV1[FormViewPCash_BNV146]);
      // ImgBnRun and ImgBnInit are called only after every button has been registered with
      // ImgBnAdd, and the on/off setup below runs after them.
      ResBox.ImgBnRun(@"16v.zip");
      ResBox.ImgBnInit();
      // Turns the 36 bookmark buttons (slots 6–41) into on/off buttons with a transparent
      // background and links each one to the other 35 through AddXOR. The inner loop skips only
      // the button itself, so 36 × 35 = 1260 links are made.
      for (int i = 0; i < FormViewPCash_BNV136; i++) {
        bnsV1[FormViewPCash_BNV16 + i].BackColor = Color.Transparent;
        bnsV1[FormViewPCash_BNV16 + i].SetOnOff();
        for (int j = 0; j < FormViewPCash_BNV136; j++) {
          if (i == j) continue;
          bnsV1[FormViewPCash_BNV16 + i].AddXOR(bnsV1[FormViewPCash_BNV16 + j]);
        }
      }
      // Slots 0 and 3 are hidden but keep their handlers; BnAccV1 does nothing for either tag.
      bnsV1[0].Visible = false;
      bnsV1[3].Visible = false;

      Controls.Add(bnsV1[FormViewPCash_BNV10]);
      Controls.Add(bnsV1[FormViewPCash_BNV11]);
      Controls.Add(bnsV1[FormViewPCash_BNV12]);
      Controls.Add(bnsV1[FormViewPCash_BNV13]);
      Controls.Add(bnsV1[FormViewPCash_BNV14]);
      Controls.Add(bnsV1[FormViewPCash_BNV15]);
      Controls.Add(bnsV1[FormViewPCash_BNV16]);
      Controls.Add(bnsV1[FormViewPCash_BNV17]);
      Controls.Add(bnsV1[FormViewPCash_BNV18]);
      Controls.Add(bnsV1[FormViewPCash_BNV19]);
      Controls.Add(bnsV1[FormViewPCash_BNV110]);
      Controls.Add(bnsV1[FormViewPCash_BNV111]);
      Controls.Add(bnsV1[FormViewPCash_BNV112]);
      Controls.Add(bnsV1[FormViewPCash_BNV113]);
      Controls.Add(bnsV1[FormViewPCash_BNV114]);
      Controls.Add(bnsV1[FormViewPCash_BNV115]);
      Controls.Add(bnsV1[FormViewPCash_BNV116]);
      Controls.Add(bnsV1[FormViewPCash_BNV117]);
      Controls.Add(bnsV1[FormViewPCash_BNV118]);
      Controls.Add(bnsV1[FormViewPCash_BNV119]);
      Controls.Add(bnsV1[FormViewPCash_BNV120]);
      Controls.Add(bnsV1[FormViewPCash_BNV121]);
      Controls.Add(bnsV1[FormViewPCash_BNV122]);
      Controls.Add(bnsV1[FormViewPCash_BNV123]);
      Controls.Add(bnsV1[FormViewPCash_BNV124]);
      Controls.Add(bnsV1[FormViewPCash_BNV125]);
      Controls.Add(bnsV1[FormViewPCash_BNV126]);
      Controls.Add(bnsV1[FormViewPCash_BNV127]);
      Controls.Add(bnsV1[FormViewPCash_BNV128]);
      Controls.Add(bnsV1[FormViewPCash_BNV129]);
      Controls.Add(bnsV1[FormViewPCash_BNV130]);
      Controls.Add(bnsV1[FormViewPCash_BNV131]);
      Controls.Add(bnsV1[FormViewPCash_BNV132]);
      Controls.Add(bnsV1[FormViewPCash_BNV133]);
      Controls.Add(bnsV1[FormViewPCash_BNV134]);
      Controls.Add(bnsV1[FormViewPCash_BNV135]);
      Controls.Add(bnsV1[FormViewPCash_BNV136]);
      Controls.Add(bnsV1[FormViewPCash_BNV137]);
      Controls.Add(bnsV1[FormViewPCash_BNV138]);
      Controls.Add(bnsV1[FormViewPCash_BNV139]);
      Controls.Add(bnsV1[FormViewPCash_BNV140]);
      Controls.Add(bnsV1[FormViewPCash_BNV141]);
      Controls.Add(bnsV1[FormViewPCash_BNV142]);
      Controls.Add(bnsV1[FormViewPCash_BNV143]);
      Controls.Add(bnsV1[FormViewPCash_BNV144]);
      Controls.Add(bnsV1[FormViewPCash_BNV145]);
      Controls.Add(bnsV1[FormViewPCash_BNV146]);

      txsV1 = new TextBoxPro[2];
      // Title box is 480×40 at (1051, 42), where 42 comes from FormViewPCash_BNV142. Its grey
      // foreground uses FormViewPCash_BNV145, i.e. 45 = 0x2d, for each channel, and the corner
      // radius is FormViewPCash_BNV120, i.e. 20.
      txsV1[FormViewPCash_TXV10] = ToolUI.MakeTextBoxPro(
        new Size(480, FormViewPCash_BNV140),                                       // 大小
        new Point(1051, FormViewPCash_BNV142),                                        // 座標
        Color.FromArgb(0xff, FormViewPCash_BNV145, FormViewPCash_BNV145, FormViewPCash_BNV145),    // 顏色(前景)2d2d2d
        Color.FromArgb(0xff, 0xe2, 0xe2, 0xe2),                       // 顏色(背景)e2e2e2
        22,                                                                      // 文字大小
        1,                                                                      // 最大輸入長度
        false,                                                                    // 是否有邊框
        false,                                                                   // 是否多行
        0x02,                                                                    // 抗鋸齒模式
        FormViewPCash_BNV120,                                                                   // 圓角
        0,                                                                    // 標籤寬度
        0);                                                                     // 標籤高度
      // Page counter box, 60×40 with a border, placed between the previous and next buttons;
      // Renderer_DisplayRectangleChanged writes "current/total" into it.
      txsV1[FormViewPCash_TXV11] = ToolUI.MakeTextBoxPro(
        new Size(60, FormViewPCash_BNV140),                                       // 大小
        new Point(1279, 991),                                        // 座標
        Color.FromArgb(0xff, 0x3d, 0x44, 0x65),    // 顏色(前景)3d4465
        Color.FromArgb(0xff, 0xe8, 0xe8, 0xe8),                       // 顏色(背景)e8e8e8
        14,                                                                      // 文字大小
        1,                                                                      // 最大輸入長度
        true,                                                                    // 是否有邊框
        false,                                                                   // 是否多行
        0x02,                                                                    // 抗鋸齒模式
        6,                                                                   // 圓角
        0,                                                                    // 標籤寬度
        0);                                                                     // 標籤高度
      // Only the inner txtBox of each TextBoxPro is added to the form's controls.
      Controls.Add(txsV1[FormViewPCash_TXV10].txtBox);
      Controls.Add(txsV1[FormViewPCash_TXV11].txtBox);

      // Both boxes start with an empty value; their text is set later with SetValueAndReadOnly.
      foreach (TextBoxPro tp in txsV1) {
        tp.Init(0, "", KeyPressType.All, false, false);
      }
      // The print button and the first bookmark slot start hidden. MakePDF only toggles slots
      // 6–41, so these two stay hidden.
      bnsV1[5].Visible = false;
      bnsV1[1].Visible = false;

    }

    /// <summary>
    /// 簡易判斷功能
    /// </summary>
    /// <param name="t"></param>
    void BnAccV1(string t, string arp) {
      // Dispatches on the slot number carried in the tag; arp is not read. Tags outside 0–46 match
      // no case and do nothing, and Convert.ToInt32 throws on a non-numeric tag.
      switch (Convert.ToInt32(t)) {
        case FormViewPCash_BNV10:
          break;
        case FormViewPCash_BNV11:
          ShowPrint();
          break;
        case FormViewPCash_BNV12:
          SavePDF();
          break;
        case FormViewPCash_BNV13:
          break;
        case FormViewPCash_BNV14:
          // Closing only moves the form to x=10000, off the visible screen. The instance and its
          // loaded PDF stay, and ShowWindow or MakePDF restore Location to posMain.
          Location = new Point(10000, 0);
          break;
        case FormViewPCash_BNV15:
          ShowPage(FormViewPCash_BNV10);
          break;
        // Bookmark slots pass their own number minus 5 to ShowPage, which subtracts one more
        // before the cfgBns lookup: slot 6 → ShowPage(1) → cfgBns[0] → page 0, and slot 7 →
        // ShowPage(2) → cfgBns[1] → page 1.
        case FormViewPCash_BNV16:
          ShowPage(FormViewPCash_BNV11);
          break;
        case FormViewPCash_BNV17:
          ShowPage(FormViewPCash_BNV12);
          break;
        case FormViewPCash_BNV18:
          ShowPage(FormViewPCash_BNV13);
          break;
        case FormViewPCash_BNV19:
          ShowPage(FormViewPCash_BNV14);
          break;
        case FormViewPCash_BNV110:
          ShowPage(FormViewPCash_BNV15);
          break;
        case FormViewPCash_BNV111:
          ShowPage(FormViewPCash_BNV16);
          break;
        case FormViewPCash_BNV112:
          ShowPage(FormViewPCash_BNV17);
          break;
        case FormViewPCash_BNV113:
          ShowPage(FormViewPCash_BNV18);
          break;
        case FormViewPCash_BNV114:
          ShowPage(FormViewPCash_BNV19);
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
          ShowPage(FormViewPCash_BNV116);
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
        // Zoom controls: ShowCenter resets the zoom to 1, ShowWidth zooms in and ShowHeight zooms
        // out.
        case FormViewPCash_BNV142:
          ShowCenter();
          break;
        case FormViewPCash_BNV143:
          ShowWidth();
          break;
        case FormViewPCash_BNV144:
          ShowHeight();
          break;
        case FormViewPCash_BNV145: {
            // 前一頁
            int pno = pv1.Renderer.Page;
            if (pno > 0) pv1.Renderer.Page = pno - 1;
            break;
          }
        case FormViewPCash_BNV146: {
            // 後一頁
            int pno = pv1.Renderer.Page;
            // The last valid page is PageCount − 1; with 10 pages the next button stops at page 9.
            int pcount = pv1.Document.PageCount;
            if (pno < pcount - 1) pv1.Renderer.Page = pno + 1;
            break;

          }
      }
    }


    /// <summary>
    /// On Return, moves focus to the next control in tab order among tab stops, searching nested
    /// controls and wrapping around after the last one.
    /// </summary>
    private void FormViewPCash_EnterKeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return) {
        this.SelectNextControl(this.ActiveControl, true, true, true, true);
      }
    }
    #endregion

    private void FormViewPCash_Load(object sender, EventArgs e) {
      // Sets the skip flag before subscribing, so the first DisplayRectangleChanged after loading
      // does not write the counter.
      pdfLoding = true;
      pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
    }

    /// <summary>
    /// Keeps the counter box in step with the viewer: page index 2 of a 10-page document shows
    /// "3/10". The first event after Load only clears pdfLoding, and without a loaded document
    /// nothing is written.
    /// </summary>
    private void Renderer_DisplayRectangleChanged(object sender, EventArgs e) {
      if (pdfLoding) {
        pdfLoding = false;
        return;
      }
      if (pv1.Document == null) return;
      txsV1[FormViewPCash_TXV11].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
    }

    // 存檔
    void SavePDF() {
      // Builds the suggested folder as cfgapp[12]\cfgapp[3]\<TimeToRocY year>\<TimeToM month> from
      // datMains[0], where 12 comes from FormViewPCash_BNV112. The subfolders are created only
      // when cfgapp[12] already exists; otherwise the dialog opens at its default directory.
      SaveFileDialog fileSelect = new SaveFileDialog();

      string rootPath = GlobalState.cfgapp[FormViewPCash_BNV112];
      string selP = rootPath + @"\" + GlobalState.cfgapp[3];
      string selY = selP + @"\" + SqlFunc.TimeToRocY(datMains[0]).ToString();
      string selM = selY + @"\" + SqlFunc.TimeToM(datMains[0]).ToString();
      if (Directory.Exists(rootPath)) {
        if (!Directory.Exists(selP)) Directory.CreateDirectory(selP);
        if (!Directory.Exists(selY)) Directory.CreateDirectory(selY);
        if (!Directory.Exists(selM)) Directory.CreateDirectory(selM);
        fileSelect.InitialDirectory = selM;
      }
      // The suggested name joins the period from TimeToRocYMForFile with the current value from
      // GetRocYMDForFile. The filter's label names *.pdf, but its pattern matches every file.
      fileSelect.FileName = "零用金報表" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月份[" + SqlFunc.GetRocYMDForFile() + "].pdf";
      fileSelect.Title = "選擇存檔位置";
      fileSelect.Filter = "PDF Files (*.pdf)|*.*";
      if (fileSelect.ShowDialog() == DialogResult.OK) {
        //将文件另存至指定路径  
        string strFilePath = fileSelect.FileName;
        // Saves the PDF loaded in the viewer, so the file matches what is on screen; cancelling
        // the dialog writes nothing.
        pv1.Document.Save(strFilePath);
      }
    }

    /// <summary>
    /// Stores the index, loads its main row into datMains and rebuilds the report. datMains has to
    /// be loaded before MakePDF because the title, period and paths read it; MakePDF always returns
    /// 1.
    /// </summary>
    int SetInfo(int idx) {
      idxNow = idx;
      datMains = SqliteFunc.GetPdfPCashMain(idxNow);

      int retV =  MakePDF();
      return retV;
    }

    void ShowPage(int ptype) {
      // Takes the value from BnAccV1 (slot number minus 5) and subtracts one to get the bookmark
      // position, then jumps to the page cfgBns holds for it. A position with no entry in cfgBns
      // raises KeyNotFoundException.
      ptype--;
      pv1.Renderer.Page = cfgBns[ptype];
    }

    void ShowPrint() {
      // Prints through a PrintDocument created from the loaded PDF, so printing reflects the last
      // MakePDF call. With AllowCurrentPage off, the dialog offers no current-page option.
      PrintDialog printDialog = new PrintDialog();
      printDialog.AllowCurrentPage = false;

      printDialog.Document = pv1.Document.CreatePrintDocument();
      if (printDialog.ShowDialog() == DialogResult.OK)
      {
        printDialog.Document.Print();
      }
    }

    void ShowCenter() {
      // Zoom is a scale factor on the renderer, and 1 is its base scale.
      pv1.Renderer.Zoom = 1;
    }

    void ShowWidth() {
      pv1.Renderer.ZoomIn();
    }

    void ShowHeight() {
      pv1.Renderer.ZoomOut();
    }

    /// <summary>
    /// Runs the whole pipeline: loading screen, PdfVars setup, QuestPDF generation into a
    /// MemoryStream and loading of that stream into pv1. It then rebuilds the bookmark buttons and
    /// cfgBns from PdfVars.PageInfos before showing the form.
    /// </summary>
    int MakePDF() {
      // 轉場一下
      FormLoading.ShowWindow();
      // The 100 ms sleep blocks the UI thread right after FormLoading.ShowWindow, holding the
      // loading window on screen briefly before generation starts.
      Thread.Sleep(100); // 稍微拖延一下露臉

      // PdfVars is reset and given the page types to track before any PageVars component is laid
      // out; 5 and 6 match the PageVars types used by the two page sections of MakePdfA5.
      PdfVars.Init();
      PdfVars.SetType(new int[] { 5, 6 });    // 5:支出傳票 6:零用金單據黏存單
      int cq = 0; // 頁次
      int fq = 0; // 格次
      // cfgBns is emptied here and refilled below from PageInfos.
      cfgBns.Clear();
      var document2 = MakePdfA5();
      // GeneratePdf writes the merged document into this stream, and Pdfium loads the PDF from it
      // without a temporary file.
      MemoryStream s1 = new MemoryStream();     // 用串流方法，免得壓縮格式不同會瀨江
      // A MergedDocument holding a single entry; documents added to the array would be appended in
      // array order.
      MergedDocument mergedDocument1 = new MergedDocument(
          QuestPDF.Infrastructure.DocumentMetadata.Default,
          new QuestPDF.Infrastructure.IDocument[] { document2 }
      );
      mergedDocument1.GeneratePdf(s1);
      pv1.Document = PdfiumViewer.PdfDocument.Load(s1);

      // Hides all 36 bookmark buttons first, so slots left over from a previous, longer report do
      // not stay visible.
      for (int i = 0; i < FormViewPCash_BNV136; i++) {
        bnsV1[FormViewPCash_BNV16 + i].Visible = false;
      }
      // Entry 0 → page 0 is always present. Each PageInfos entry labels and shows the next button,
      // then adds fq→cq after both counters are incremented, so the entry at position k labels
      // slot 6+k and its click reaches cfgBns[k] = page k. With more than 36 entries the loop
      // stops at the 37th, after cq has already counted it.
      cfgBns.Add(FormViewPCash_BNV10, FormViewPCash_BNV10);        // 首頁
      foreach (string v1 in PdfVars.PageInfos) {
        cq++;
        if (fq >= FormViewPCash_BNV136) break;
        bnsV1[FormViewPCash_BNV16 + fq].SetLabelText(v1);
        bnsV1[FormViewPCash_BNV16 + fq].Visible = true;
        fq++;
        cfgBns.Add(fq, cq);
      }

      // The loading window is hidden only after the PDF has been loaded and the buttons rebuilt.
      FormLoading.HideWindow();

      // Positioning and showing here means a SetInfo call alone leaves the form visible in front.
      Location = posMain;
      Show();
      BringToFront();
      return 1;
    }

    // 標題頁===========================================                                                                                             
    QuestPDF.Fluent.Document MakePDfTitle() {
      // Cover page: committee name from cfgapp[3], the period from datMains[0] and cfgapp[2],
      // spaced apart by empty items 145, 190 and 390 points tall.
      var document = Document.Create(container => {
        container.Page(page => {
          page.DefaultTextStyle(x => x.FontFamily(@"chinesfont"));
          // The background path is GlobalState.HtmlPathRoot followed by img\pdfBack.png, and
          // FitUnproportionally stretches the image to the page without keeping its proportions.
          page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
          page.Content().Column(x => {
            x.Item().Height(145).Text("");

            x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
            x.Item().Height(190).Text("");
            x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(datMains[0]) + "份").FontSize(26).FontColor("#175160");
            x.Item().Height(390).Text("");
            x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
          }
               );
        });
      });
      return document;
    }

    // A4副檔名的支出傳票==========================================================                                                                             
    Document MakePdfA4() {
      // Builds a voucher page from a fixed row list and a fixed total. Each row holds an item
      // number, item text, count and an amount string that GetListNum splits into eight digit
      // cells.
      List<string[]> datMains = new List<string[]>();
      datMains.Add(new string[] { @"1", @"12月零用金回補", @"10", @"7200" });
      string[] mainInfos = new string[] { "4680" };
      var document = Document.Create(container =>
      {
        container.Page(page => {
          page.DefaultTextStyle(x => x.FontFamily(@"chinesfont"));
          page.Header().Text(text => {
            // The header is a dynamic PageVars component created with type 4.
            text.Element().Dynamic(new PageVars("零用金支出傳票", 4));
          });
          page.Content().Column(x => {

            x.Item().Padding(10).Text("");
            x.Item().AlignCenter().Text(@"支出傳票").FontSize(20);

            x.Item().PaddingHorizontal(10).Table(table => {
              // Eleven relative columns totalling 2+12+4+8 = 26 units; the last eight, one unit
              // each, hold one digit apiece under the place headings below.
              table.ColumnsDefinition(columns => {
                columns.RelativeColumn(2);     //  1
                columns.RelativeColumn(12);     //  2
                columns.RelativeColumn(4);     //  3
                columns.RelativeColumn(1);   //  4
                columns.RelativeColumn(1);     //  5
                columns.RelativeColumn(1);     //  6
                columns.RelativeColumn(1);   //  7
                columns.RelativeColumn(1);   //  8
                columns.RelativeColumn(1);   //  9
                columns.RelativeColumn(1);   //  10
                columns.RelativeColumn(1);   //  11
              }
                                       );
              // The first row spans 1 + 2 + 8 = 11 columns and is followed by a 5-point spacer
              // across all 11.
              table.Cell().Border(0).Background("#000000").AlignCenter().Text(@"12").FontColor("#ffffff").FontSize(16);
              table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft().PaddingLeft(5).Text(@"零用金").FontSize(16);
              table.Cell().ColumnSpan(8).Border(0).Background("#e0e0e0").AlignRight().AlignMiddle().Text(@"製表日期：111/12/30");
              table.Cell().ColumnSpan(11).Border(0).Height(5);

              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"項次").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"項目").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"筆   數").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"千").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"百").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"十").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"萬").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"千").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"百").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"十").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(@"元").FontSize(10);

              foreach (var line in datMains) {
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(line[0]).Bold().FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignLeft().PaddingLeft(5).Text(line[1]).Bold().FontSize(12);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().PaddingLeft(5).Text(line[2]).Bold().FontSize(12);
                // GetListNum right-aligns the amount into eight cells: "7200" gives four empty
                // cells and then 7, 2, 0, 0, which land under the last four headings 千, 百, 十 and
                // 元.
                string[] nums = GetListNum(line[3]);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[0]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[1]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[2]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[3]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[4]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[5]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[6]).FontSize(14);
                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(nums[7]).FontSize(14);
              }

              // The total row spans the first three columns and splits the total the same way, so
              // "4680" fills the last four digit cells.
              string[] mnums = GetListNum(mainInfos[0]);
              table.Cell().ColumnSpan(3).Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text(@"合  計").FontSize(10);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[0]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[1]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[2]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[3]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[4]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[5]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[6]).FontSize(14);
              table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text(mnums[7]).FontSize(14);
              table.Cell().ColumnSpan(11).Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Padding(5).Text(@"〈現金請領〉").FontSize(14);
            });

            x.Item().PaddingHorizontal(10).Border(1).BorderColor("#bdbdbd").Table(table => {

              // Signature row: cfgapp[11] is split on "/" with empty pieces dropped, and each
              // piece gets an equal column and a 50-point cell, so "A/B//C" gives three columns.
              string[] rsTmp = GlobalState.cfgapp[11].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
              table.ColumnsDefinition(columns => {
                for (int i = 0; i < rsTmp.Count(); i++) {
                  columns.RelativeColumn();
                }
              }
                                       );
              foreach (string j in rsTmp) {
                table.Cell().AlignCenter().Height(50).Text(j);
              }
            }
                                     );
            // A single-column table whose one row stretches with ExtendVertical to fill the
            // remaining content height, holding grey centred text.
            x.Item().PaddingHorizontal(10).Border(1).BorderColor("#bdbdbd").Table(table => {
              table.ColumnsDefinition(columns => {
                columns.RelativeColumn();
              }
                                       );
              table.Cell().Row(row => {
                row.RelativeItem().PaddingTop(5).ExtendVertical().AlignCenter().Text(@"明細表如附件").FontSize(20).FontColor("#bdbdbd");
              }
                       );
            }
                                     );
          }
               );
          // Two equal footer cells on a light grey background, one left-aligned and one
          // right-aligned.
          page.Footer().Padding(10).Table(table => {
            table.ColumnsDefinition(columns => {
              columns.RelativeColumn();
              columns.RelativeColumn();
            }
                                     );
            table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text("零用金");
            table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text(@"委員會簽章頁");
          }
               );
        }
             );
      }
           );
      return document;
    }

    // A5副檔名的明細表==============================================
    Document MakePdfA5() {
      // lastSurplus and the detail rows come from SqliteFunc for idxNow. GetPdfPCashDat fills sums
      // through ref, and only sums[0] is printed below.
      int lastSurplus = SqliteFunc.GetPCashLastSurplus(idxNow);          //上次結轉
      int[] sums = { 0, 0, 0 };     //總計（明細使用）
      List<string[]> dats = SqliteFunc.GetPdfPCashDat(idxNow, lastSurplus, ref sums);
      // Also writes the on-screen title box, so building the document updates the form as a side
      // effect.
      txsV1[FormViewPCash_TXV10].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(datMains[0]) + @" 零用金報表");
      var document = Document.Create(container => {
        container.Page(page => {
          page.DefaultTextStyle(x => x.FontFamily(@"chinesfont"));
          page.Header().Column(
              column =>
              {
                // PageVars type 5 marks these pages. SkipOnce leaves out the 50-point spacer the
                // first time the header renders, so only the following pages get that extra space
                // below the header.
                column.Item().Dynamic(new PageVars("零用金支出明細表", 5));
                column.Item().SkipOnce().Height(50);
              }
              );

          page.Content().Column(x => {
            x.Item().Padding(10).Text("");
            x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + @" " + SqlFunc.TimeToRocCYM(datMains[0]) + @" 零用金支出明細表").FontSize(20);

            // Period range from datMains[1] to datMains[2], each formatted by TimeToRocYMD.
            x.Item().AlignRight().PaddingRight(10).Text(@"帳務期間：" + SqlFunc.TimeToRocYMD(datMains[1]) + " - " + SqlFunc.TimeToRocYMD(datMains[2])).FontSize(10);

            x.Item().PaddingHorizontal(10).Table(table => {
              // Seven columns in the ratio 2:2:4:11:3:3:3 (28 units), so the item text column
              // takes 11/28 of the width.
              table.ColumnsDefinition(columns => {
                columns.RelativeColumn(2);     //  1
                columns.RelativeColumn(2);     //  2
                columns.RelativeColumn(4);     //  3
                columns.RelativeColumn(11);     //  4
                columns.RelativeColumn(3);   //  5
                columns.RelativeColumn(3);     //  6
                columns.RelativeColumn(3);   //  7
              }
                                       );

              // The opening row spans all seven columns and shows lastSurplus formatted by
              // GetNumTag.
              table.Cell().ColumnSpan(7).Border(0.25f).BorderColor("#000000").AlignCenter().Padding(5).Text(@"上期零用金結餘(" + SqlFunc.GetNumTag(lastSurplus) + ")").FontSize(12);

              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Padding(3).Text(@"項次").FontSize(10);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text(@"日期").FontSize(10);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text(@"單據").FontSize(10);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text(@"支出項目").FontSize(10);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text(@"收入").FontSize(10);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text(@"支出").FontSize(10);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().AlignMiddle().Text(@"備註").FontSize(10);


              // Each data row fills the first six columns from line[0] to line[5], and the remark
              // column is always blank, so every row needs at least six entries.
              foreach (var line in dats) {
                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(line[0]).Bold().FontSize(12);
                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(line[1]).Bold().FontSize(12);
                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().AlignMiddle().PaddingVertical(5).Text(line[2]).Bold().FontSize(12);
                table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().AlignMiddle().PaddingVertical(5).PaddingLeft(5).Text(line[3]).Bold().FontSize(12);
                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text(line[4]).Bold().FontSize(12);
                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text(line[5]).Bold().FontSize(12);
                table.Cell().Border(0.25f).BorderColor("#000000").AlignRight().AlignMiddle().PaddingVertical(5).PaddingRight(5).Text("").Bold().FontSize(12);
              }
              // The label spans the first five columns, so sums[0] lands in the sixth column (支出)
              // and the remark column stays blank.
              table.Cell().ColumnSpan(5).Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignRight().AlignMiddle().Padding(5).Text(@"合計     ").FontSize(12);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text(SqlFunc.GetNumTag(sums[0])).Bold().FontSize(12);
              table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text("").Bold().FontSize(12);
              // The closing row again spans 5 + 1 + 1 = 7 columns to keep the grid aligned.
              table.Cell().ColumnSpan(5).Border(0).AlignRight().AlignMiddle().Padding(5).Text(@"製表：").FontSize(12);
              table.Cell().Border(0).Text("");
              table.Cell().Border(0).Text("");
            }
                                     );
          }
               );

          // Empty padded footer.
          page.Footer().Padding(10).Text("");

        }
             );

        // Second page section, placed after all the detail pages: a header with PageVars type 6
        // and a title, then one bordered cell that stretches to the bottom of the content area.
        container.Page(page => {
          page.DefaultTextStyle(x => x.FontFamily(@"chinesfont"));
          page.Header().Column(
              column =>
              {
                column.Item().Dynamic(new PageVars("零用金單據黏存單", 6));
                column.Item().Padding(10).Text("");
                column.Item().AlignCenter().Text(GlobalState.cfgapp[3] + @" " + SqlFunc.TimeToRocCYM(datMains[0]) + @" 零用金單據黏存單").FontSize(20);
              }
              );

          page.Content().Column(x =>
          {
            x.Item().PaddingHorizontal(10).PaddingBottom(10).Border(0.25f).BorderColor("#000000").Table(table => {
              table.ColumnsDefinition(columns => {
                columns.RelativeColumn();
              }
                                       );
              table.Cell().Border(1).Row(row => {
                row.RelativeItem().Padding(10).ExtendVertical();
              }
                       );
            }
                                     );
          }
               );
          page.Footer().Padding(10).Text("");
        }
             );

      }
           );
      return document;
    }

    // A7副檔名的支出傳票黏存單=======================================
    Document MakePdfA7() {
      // Builds one page per outlayM entry in ascending key order, skipping entries whose index 7
      // is not "0"; when no entry qualifies, no page is added.
      var document = Document.Create(container => {
        foreach (var ft in outlayM.OrderBy(i => i.Key)) {
          int idx = ft.Key;
          string[] mDat = outlayM[idx];
          if (mDat[7] != @"0") continue;
          container.Page(page => {
            page.DefaultTextStyle(x => x.FontFamily(@"chinesfont"));
            page.Header().Text(text =>
            {
              // The header is a dynamic PageVars component created with type 7.
              text.Element().Dynamic(new PageVars("現金簽收單", 7));
            }
                              );
            // Everything on the page sits in the footer, so the slip is drawn at the bottom of the
            // page under a labelled cut line.
            page.Footer().Column(x => {
              x.Item().AlignCenter().Text("裁切線").FontSize(10);
              x.Item().Height(1)
                  .Canvas((canvas, space) => {
                    // The dash pattern is 1 unit on and 3 off, and the stroke is as thick as the
                    // 1-point item height; the line runs across the full available width.
                    SKPaint paint = new SKPaint {
                      StrokeWidth = space.Height,
                      PathEffect = SKPathEffect.CreateDash(new float[] { 1, 3 }, 0f)
                    };
                    canvas.DrawLine(0f, 0, space.Width, 0, paint);
                  });

              x.Item().AlignCenter().Text(@" ").FontSize(10);
              // Title and date row in four columns with the ratio 4:3:3:3, indented 180 points on
              // both sides; the two ruled cells under the title draw a double line.
              x.Item().PaddingHorizontal(180).Table(handler => {
                handler.ColumnsDefinition(columns => {
                  columns.RelativeColumn(4);     //  1
                  columns.RelativeColumn(3);     //  2
                  columns.RelativeColumn(3);     //  3
                  columns.RelativeColumn(3);     //  4
                }
                );
                handler.Cell().ColumnSpan(4).Border(0).AlignCenter().Text("現 金 簽 收 單").FontSize(20);
                handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");
                handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");
                handler.Cell().Border(0).PaddingVertical(5).Text("領款日期：").FontSize(14);
                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("年").FontSize(14);
                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("月").FontSize(14);
                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("日").FontSize(14);
              }
                                      );
              // Item, content, amount, payee and remark rows in a 1:4 table; mDat[1] and mDat[2]
              // fill the item and content cells.
              x.Item().PaddingHorizontal(80).PaddingTop(5).Table(table => {
                table.ColumnsDefinition(columns => {
                  columns.RelativeColumn();     //  1
                  columns.RelativeColumn(4);     //  2
                }
                                       );
                table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text(@"項目").FontSize(16);
                table.Cell().Border(1).AlignLeft().AlignMiddle().Padding(10).Text(mDat[1]).FontSize(16);
                table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text(@"領款內容").FontSize(16);
                table.Cell().Border(1).AlignLeft().AlignMiddle().Padding(10).Text(mDat[2]).FontSize(16);
                table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text(@"金額").FontSize(16);
                // The amount from mDat[3] is converted by SqlFunc.GetCNum and underlined between
                // fixed prefix and suffix text.
                table.Cell().Border(1).AlignLeft().AlignMiddle().Padding(10).Text(text => {

                  text.Span("新台幣 ").FontSize(16);
                  text.Span(SqlFunc.GetCNum(mDat[3]) + "元").Underline(true).FontSize(16);
                  text.Span(" 整").FontSize(16);

                }
                                     );
                table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text(@"領款人").FontSize(16);
                table.Cell().Border(1).AlignRight().Height(80).Padding(5).PaddingTop(50).Text(@"(簽章)").FontSize(12);
                table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text(@"備註").FontSize(16);
                table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text(@"").FontSize(16);
              }
                                     );
              x.Item().AlignCenter().Text(@"本簽收單請於廠商簽領完畢後，貼回傳票以作憑證。").FontSize(10);
              x.Item().PaddingVertical(20);
            }
                                   );
          }
               );
        }
      }
           );
      return document;
    }

    /// <summary>
    /// Splits a whole number into eight right-aligned digit strings for the digit-column tables;
    /// leading positions that hold no digit are empty strings.
    /// </summary>
    string[] GetListNum(string numberString) {
      // Parsing and printing again drops leading zeros and surrounding spaces, so "007200" becomes
      // "7200". Non-numeric text throws FormatException, and values beyond the int range throw
      // OverflowException.
      numberString = Convert.ToInt32(numberString).ToString();
      string[] retNum = new string[8];
      for (int i = 0; i < 8; i++) retNum[i] = "";

      // "7200" has length 4, so four X markers are prepended to give "XXXX7200". A negative value
      // keeps its sign as a cell, so "-5" becomes "XXXXXX-5". With more than eight characters
      // leftZ is negative, nothing is padded and only the first eight characters are used.
      int leftZ = 8 - numberString.Length;
      for (int i = 0; i < leftZ; i++) numberString = "X" + numberString;

      // Positions still holding the marker stay empty, so "XXXX7200" yields "", "", "", "", "7",
      // "2", "0", "0".
      for (int i = 0; i < 8; i++) if (numberString.Substring(i, 1) != "X") retNum[i] = numberString.Substring(i, 1);

      return retNum;
    }

    /// <summary>
    /// Disposes the designer component container, when there is one, before the base form.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up a 1000×1000 PDF viewer at (10,10) on a borderless 1667×1040 form with a fixed
    /// background image, a manual start position and neither a taskbar entry nor an icon. It also
    /// attaches the Load handler that arms the page-counter skip.
    /// </summary>
    private void InitializeComponent() {
      pv1 = new PdfViewer();
      SuspendLayout();
      pv1.Location = new Point(10, 10);
      pv1.Name = "pv1";
      pv1.Size = new Size(1000, 1000);
      pv1.TabIndex = 0;
      AutoScaleMode = AutoScaleMode.Dpi;
      BackColor = Color.FromArgb(202, 201, 201);
      BackgroundImage = Resources.report_back1;
      BackgroundImageLayout = ImageLayout.None;
      ClientSize = new Size(1667, 1040);
      Controls.Add(pv1);
      DoubleBuffered = true;
      FormBorderStyle = FormBorderStyle.None;
      Name = "FormViewPCash";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;
      Text = "FormViewPCash";
      Load += FormViewPCash_Load;
      ResumeLayout(false);
    }
  }
}
