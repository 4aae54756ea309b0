/*
 * Builds a borderless settings window: a WebView2 summary page on the right, plus pop-up panels
 * for report options, income voucher categories, a signature title and a document folder, and
 * Excel export and import of the vendor list. The constructor starts WebView2 setup and builds
 * every panel. Once the browser core is ready, UpdateHtml renders the page, whose buttons call
 * methods on the HtmlCall host object. Panels are hidden and shown by moving them to x=10000 and
 * back, not by toggling visibility. P1Show, P1KindShow and P3Show load current values from
 * GlobalState or SQLite before moving their panel on screen. The Save methods validate, write to
 * SQLite, and on success update globals and hide the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using System.IO;
using NPOI.HSSF.Util;

namespace TalmeRio
{
    public partial class FormCfgReport : Form
    {
        #region 系統基本function
        /// <summary>
        /// Static handle to the instance built most recently, assigned in the constructor, so other
        /// code can reach the form through the type. It is null until the first construction and is
        /// replaced if a second instance is ever created.
        /// </summary>
        public static FormCfgReport Core;
        public FormCfgReport()
        {
            // The designer controls must exist first, because every step below touches wv1, the
            // panels or the button arrays those controls host.
            InitializeComponent();
            Core = this;
            // Starts WebView2 core creation without awaiting it. CoreWebView2 stays null until
            // wv1_CoreWebView2InitializationCompleted runs and sets initOk; until then UpdateHtml
            // returns without doing anything, so the page first appears from that event, not from
            // here.
            wv1.EnsureCoreWebView2Async();
            // Scaling is applied twice and separately: AutoScaleDimensions drives WinForms scaling
            // of the native controls, while ZoomFactor scales only the HTML rendered inside wv1.
            // Both factors come from ToolFunc.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            // The timer is created stopped with a 10 ms interval, and the Tick handler is attached
            // once here. Only XlsComDown starts it, and Ter_Tick stops it again before running the
            // export, so each request gives a single export.
            timerForXlsDown.Enabled = false;
            timerForXlsDown.Interval = 10;
            timerForXlsDown.Tick += Ter_Tick;
            // The three Init methods each clear ResBox, queue their own image buttons, load the
            // images from a zip and initialise them. They must run before the bnsP1 calls below,
            // because bnsP1 is only allocated inside InitP1.
            InitP1();
            InitP3();
            InitKind();
            // Buttons 2–13 and 17–20 of panel1 become on/off toggles. Buttons 2/3, 6/7, 8/9 and
            // 12/13 are each registered with their partner through AddXOR. Buttons 4, 5, 10, 11
            // and 17–20 get no partner. P1Show sets these states from stored settings, and SaveP1
            // reads them back with GetOnOffState.
            bnsP1[2].SetOnOff();
            bnsP1[3].SetOnOff();
            bnsP1[4].SetOnOff();
            bnsP1[5].SetOnOff();
            bnsP1[2].AddXOR(bnsP1[3]);
            bnsP1[3].AddXOR(bnsP1[2]);

            bnsP1[6].SetOnOff();
            bnsP1[7].SetOnOff();
            bnsP1[6].AddXOR(bnsP1[7]);
            bnsP1[7].AddXOR(bnsP1[6]);

            bnsP1[8].SetOnOff();
            bnsP1[9].SetOnOff();
            bnsP1[8].AddXOR(bnsP1[9]);
            bnsP1[9].AddXOR(bnsP1[8]);

            bnsP1[10].SetOnOff();
            bnsP1[11].SetOnOff();

            bnsP1[12].SetOnOff();
            bnsP1[13].SetOnOff();
            bnsP1[12].AddXOR(bnsP1[13]);
            bnsP1[13].AddXOR(bnsP1[12]);

            bnsP1[17].SetOnOff();
            bnsP1[18].SetOnOff();

            bnsP1[19].SetOnOff();
            bnsP1[20].SetOnOff();

            // The designer gives all four panels 200×100. These sizes fit the coordinates used by
            // the Init methods: for example panel1's close button sits at x=862 with width 50,
            // which ends at 912, inside the 913 width.
            panel1.Size = new System.Drawing.Size(913, 682);
            panel3.Size = new System.Drawing.Size(871, 454);

            panelKind.Size = new System.Drawing.Size(1362, 774);
            panelNote.Size = new System.Drawing.Size(596, 348);

            // Every panel starts off screen at x=10000. Showing one means moving it to an
            // on-screen point (P1Show uses 606,193, P3Show 524,293), and closing means moving it
            // back to this point.
            panel1.Location = new System.Drawing.Point(10000, 0);
            panel3.Location = new System.Drawing.Point(10000, 0);
            panelNote.Location = new System.Drawing.Point(10000, 0);
            panelKind.Location = new System.Drawing.Point(10000, 0);


        }
        #endregion
        #region 下載廠商範本檔: XlsComDown()
        /// <summary>
        /// A WinForms timer, so its Tick runs on the UI thread, where XlsComDownRun can show a
        /// SaveFileDialog and alerts.
        /// </summary>
        private System.Windows.Forms.Timer timerForXlsDown=new System.Windows.Forms.Timer();

        /// <summary>
        /// Only arms the timer and returns at once. The export itself runs in XlsComDownRun on the
        /// next tick, after the current call has finished. Calling this again before the tick only
        /// re-enables a running timer, so the two calls still give one export.
        /// </summary>
        public void XlsComDown()
        {
            timerForXlsDown.Enabled=true;
        }

        /// <summary>
        /// Disables the timer before running the export. The modal save dialog inside XlsComDownRun
        /// would otherwise let further ticks fire and open more dialogs.
        /// </summary>
        private void Ter_Tick(object sender, System.EventArgs e)
        {
            
            timerForXlsDown.Enabled=false;
            XlsComDownRun();

        }

        /// <summary>
        /// Exports the vendor list. It copies the com.xlsx template to a path the user picks,
        /// reopens the copy with NPOI, writes one vendor per row into the first sheet and saves it
        /// back. Every failure ends with an alert and returns; the copied file may already exist at
        /// that point.
        /// </summary>
        public void XlsComDownRun()
        {
            // The template is EXCELRootRaw followed by "com.xlsx", so EXCELRootRaw must end with a
            // path separator or already include the file-name prefix.
            string rootpath= TalmeRio.GlobalState.EXCELRootRaw + "com.xlsx";
            var outpath = "";
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "廠商資料表.xlsx";
            saveFileDialog.Title = "選擇存檔位置";
            saveFileDialog.Filter = "XLSX Files (*.xlsx)|*.*";
            // Cancelling the dialog returns before any file is touched.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                outpath = saveFileDialog.FileName;
            }
            else
            {
                return;
            }
            NPOI.SS.UserModel.IWorkbook wb1;
            try
            {
                // File.Delete does not throw when the target is absent, so a first save goes
                // straight to Copy. Copy throws when the template is missing or the target cannot
                // be written. A failure in either call ends in the "template missing" alert, with
                // error code 300 logged.
                File.Delete(outpath);
                File.Copy(rootpath, outpath);
            }
            catch (Exception err)
            {
                ErrorFunc.LogError(err.Message, 300);
                FormAlert.Show("範本檔案不存在!!", true);
                return;
            }
            // The workbook is read from the copy, not the template. The read stream is disposed at
            // the end of this block, so the same path can be reopened with FileMode.Create further
            // down.
            using (FileStream fi1 = new FileStream(outpath, FileMode.Open, FileAccess.Read))
            {
                // The reader is chosen from the template's extension: ".xls" loads with HSSF and
                // ".xlsx" with XSSF. Any other extension alerts and returns, leaving the copied
                // file in place unfilled.
                if (Path.GetExtension(rootpath) == ".xls")
                {
                    wb1 = new NPOI.HSSF.UserModel.HSSFWorkbook(fi1);
                }
                else if (Path.GetExtension(rootpath) == ".xlsx")
                {
                    wb1 = new NPOI.XSSF.UserModel.XSSFWorkbook(fi1);
                }
                else
                {
                    FormAlert.Show("不支援的檔案格式!!", true);
                    return;
                }
            }
            NPOI.SS.UserModel.ISheet s1;
            try
            {
                // Only the first sheet is used. A workbook without sheets makes GetSheetAt throw,
                // which is reported as a template read error.
                s1 = wb1.GetSheetAt(0);
            }
            catch (Exception err)
            {
                ErrorFunc.LogError(err.Message, 300);
                FormAlert.Show("工作頁範本讀取異常!!", true);
                return;
            }
            try
            {
                // Row 0 is left as the template header, and records start at row 1. Each record
                // fills columns 0–11 from e[0] to e[11], so every record must have at least 12
                // values. With three records from GetXlsDataCom, rows 1, 2 and 3 are written.
                var decdata = SqliteFunc.GetXlsDataCom();
                int r = 1;
                foreach (var e in decdata)
                {
                    for (int i = 0; i < 12; i++) NPOIFunc.PutCell(s1, r, i, e[i]);
                    r++;
                }
                // FileMode.Create truncates the copied file and writes the whole workbook back.
                // The result is the template's formatting and header plus the filled rows.
                using (FileStream fil = new FileStream(outpath,FileMode.Create, FileAccess.Write))
                {
                    wb1.Write(fil);
                }
            }
            catch (Exception err)
            {
                // A failure while reading data, filling cells or writing logs code 711 and shows a
                // single message for both failure and cancellation.
                ErrorFunc.LogError(err.Message, 711);
                FormAlert.Show("下載失敗或取消!!", true);
                return;
            }
        }
        #endregion
        #region 上傳廠商資料X: XlsComUp();
        /// <summary>
        /// Imports the vendor list from the first sheet of a chosen .xls or .xlsx file, replacing
        /// the stored vendors. Each row is read into a 12-column string array, validated and
        /// normalised in place. The first bad row stops everything with a message giving its row
        /// index. XlsComUpload is only called once every row has passed.
        /// </summary>
        public void XlsComUp()
        {
            // The user must confirm that existing vendor data will be cleared; answering No
            // returns before the file dialog opens.
            if (FormAlert.Show("本次作業將清空並覆蓋原先建立的 廠商 資料，確定要繼續上傳資料嗎?", false)
                                            == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            var outpath = "";
            OpenFileDialog saveFileDialog = new OpenFileDialog();
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                outpath = saveFileDialog.FileName;
            }
            else
            {
                return;
            }
            // A file that is still open in another program is refused before any read.
            if (NPOIFunc.IsFileLocked(outpath))
            {
                FormAlert.Show("該檔案開啟中!!請先關閉", true);
                return;
            }

            NPOI.SS.UserModel.IWorkbook wb1;
            // Here the reader is chosen by the selected file's own extension, compared exactly
            // against ".xls" and ".xlsx". Any other value stops with the unsupported-format alert.
            using (FileStream fi1 = new FileStream(outpath, FileMode.Open, FileAccess.Read))
            {
                if (Path.GetExtension(outpath) == ".xls")
                {
                    wb1 = new NPOI.HSSF.UserModel.HSSFWorkbook(fi1);
                }
                else if (Path.GetExtension(outpath) == ".xlsx")
                {
                    wb1 = new NPOI.XSSF.UserModel.XSSFWorkbook(fi1);
                }
                else
                {
                    FormAlert.Show("不支援的檔案格式!!", true);
                    return;
                }
            }
            NPOI.SS.UserModel.ISheet s1;
            try
            {
                s1 = wb1.GetSheetAt(0);
            }
            catch (Exception err)
            {
                ErrorFunc.LogError(err.Message, 711);
                FormAlert.Show("工作頁第一頁無資料!!", true);
                return;
            }

            // LastRowNum is the index of the last row, so the loop runs from index 1 up to it
            // inclusive. Row 0 is treated as the header and never validated.
            var maxrows = s1.LastRowNum;
            var uraw1 = new List<string[]>();
            var unames=new List<string>();
            int emptyrow = 0;
            for (int i = 1; i <= maxrows; i++)
            {
                #region 讀取工作日表資料
                // All 12 columns are read as strings through NPOIFunc.GetCell. The checks below
                // call Length on them, so GetCell is expected to return non-null text for empty
                // cells.
                var rw1 = new string[12];
                for (int j = 0; j < 12; j++)
                {
                    rw1[j] = NPOIFunc.GetCell(s1, i, j);
                }
                #endregion

                #region 檢查資料正確性
                //累計兩行空值時結束讀取
                if (rw1[0].Length == 0) {
                    // A row whose first column is empty is skipped. The counter is never reset, so
                    // the second such row anywhere in the sheet ends the import, not only two
                    // blank rows in a row. Example: with blank rows at indices 3 and 7, rows 1, 2,
                    // 4, 5 and 6 are read, and row 7 and everything after it are ignored.
                    emptyrow++;
                    if (emptyrow > 1) break;
                    continue;
                }
                if (rw1[0].Length <= 0)
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的 公司簡稱 未填!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                // Contact (column 1), phone (column 2) and billing method (column 4) are required.
                // An empty one stops the import, and the message shows the sheet row index i,
                // which counts from 1 below the header and includes skipped blank rows.
                if (rw1[1].Length <= 0)
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的 聯絡人 未填!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                if (rw1[2].Length <= 0)
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的 電話 未填!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                if (rw1[4].Length <= 0)
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的 請款方式 未填!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                // Column 0 must be unique within the file. unames collects every accepted value,
                // so a repeat later in the sheet is rejected. The comparison is exact, so values
                // differing only in spaces or case both pass.
                if (unames.Contains(rw1[0]))
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的公司全名重覆《 " + rw1[0] + " 》錯誤!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                unames.Add(rw1[0]);
                // Billing method must parse to 1, 2 or 3 and is stored zero-based: "1" becomes "0"
                // and "3" becomes "2". Text that GetNumIntNoErr turns into any number outside 1–3
                // is rejected.
                var ncl = SqlFunc.GetNumIntNoErr(rw1[4]);
                if (ncl < 1 || ncl > 3)
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的 請款方式 錯誤!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                rw1[4] = (ncl - 1).ToString();
                // Contract start (column 5) is optional. Five or more characters are converted by
                // SqlFunc.RocToTime, must then pass CheckDateTime, and the converted string
                // replaces the cell text. One to four characters are rejected as a bad year-month.
                // An empty cell stays empty.
                if (rw1[5].Length >= 5) {
                    var str = SqlFunc.RocToTime(rw1[5]);
                    var bl = SqlFunc.CheckDateTime(str);
                    if (!bl)
                    {
                        FormAlert.Show("第 " + i.ToString() + "筆資料的 合約起始 錯誤!! \r\n請先修正文件後重新上傳‧", true);
                        return;
                    }
                    rw1[5] = str;
                }
                else
                {
                    if (rw1[5].Length > 0) {
                        FormAlert.Show("第 " + i.ToString() + "筆資料的 合約起始 年月錯誤!! \r\n請先修正文件後重新上傳‧", true);
                        return;
                    }
                }
                // Contract end (column 6) follows the same rules as column 5: convert and check
                // when at least five characters long, reject one to four characters, keep empty as
                // empty.
                if (rw1[6].Length >= 5)
                {
                    var str = SqlFunc.RocToTime(rw1[6]);
                    var bl = SqlFunc.CheckDateTime(str);
                    if (!bl)
                    {
                        FormAlert.Show("第 " + i.ToString() + "筆資料的 合約到期 錯誤!! \r\n請先修正文件後重新上傳‧", true);
                        return;
                    }
                    rw1[6] = str;
                }
                else
                {
                    if (rw1[6].Length > 0)
                    {
                        FormAlert.Show("第 " + i.ToString() + "筆資料的 合約到期 年月錯誤!! \r\n請先修正文件後重新上傳‧", true);
                        return;
                    }
                }
                // Column 8 is passed through GetNumIntNoErr and stored as an integer string,
                // whatever the cell held.
                rw1[8] = SqlFunc.GetNumIntNoErr(rw1[8]).ToString();
                uraw1.Add(rw1);
                #endregion
            }
            // A sheet with no accepted rows, for example one whose first two data rows are blank,
            // is refused rather than clearing the existing vendors with nothing.
            if (uraw1.Count == 0)
            {
                FormAlert.Show("廠商筆數為零，資料有錯!!", true);
                return;
            }
            // XlsComUpload receives every validated row at once. A negative result is the only
            // failure signal checked here, and it produces a generic data-error alert.
            var r1 = SqliteFunc.XlsComUpload(uraw1);
            if (r1 < 0)
            {
                FormAlert.Show("廠商上傳失敗，資料有錯!!", true);
                return;
            }
            // The success message reports uraw1.Count, which counts the rows accepted, not the
            // rows scanned.
            var str2 = "廠商 上傳作業完成\r\n共計 "+uraw1.Count.ToString()+" 筆";
            FormAlert.ShowMsg(str2, true);
        }
        #endregion
        #region 公用
        /// <summary>
        /// Maps a panel number to a Show method: 1 report options, 2 income categories, 3 signature
        /// title, 4 document folder picker. These match the sp(1) to sp(4) buttons written by
        /// HmtlMake. Any other number does nothing.
        /// </summary>
        public void ShowPanel(int idx)
        {
            switch (idx)
            {
                case 1:
                    P1Show();
                    break;
                case 2:
                    P2Show();
                    break;
                case 3:
                    P3Show();
                    break;
                case 4:
                    P4Show();
                    break;
            }
        }
        /// <summary>
        /// Hides the whole form by moving it off screen, without closing or disposing it. Child
        /// panels keep their own positions, so a panel left open reappears when ShowWindow brings
        /// the form back.
        /// </summary>
        public void CloseAll()
        {
            this.Location = new System.Drawing.Point(10000, 0);
        }
        /// <summary>
        /// Puts the form back at 0,140, its designer position, and raises it above sibling windows.
        /// needRefresh rebuilds the HTML first, which only takes effect once WebView2 has finished
        /// initialising.
        /// </summary>
        public void ShowWindow(bool needRefresh=false)
        {
            if (needRefresh) this.UpdateHtml();
            this.Location = new System.Drawing.Point(0, 140);
            this.Show();         // 先顯示視窗
            this.BringToFront(); // 視窗置頂
        }
        #endregion
        #region 產生WEB:UpdateHtml()
        /// <summary>
        /// Set only when WebView2 initialisation succeeds. Until then CoreWebView2 is null, and
        /// UpdateHtml must not touch it.
        /// </summary>
        bool initOk = false;
        /// <summary>
        /// Regenerates and loads the summary page. It is called after initialisation, after SaveP1,
        /// SaveP3 and P4Show, and from ShowWindow on request. Before initialisation it silently
        /// does nothing, and the page is then built by the initialisation handler instead.
        /// </summary>
        public void UpdateHtml()
        {
            if (!initOk) return;
            // Exposes a new HtmlCall object under the name the page script reads from
            // window.chrome.webview.hostObjects.HtmlCall. The sp, spcdn and spcup functions depend
            // on that name.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            // The page is loaded from a string rather than a file. Relative URLs therefore work
            // only because of the base tag and the host mapping above.
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        /// <summary>
        /// Runs once the EnsureCoreWebView2Async call from the constructor completes. On failure
        /// initOk stays false, so every later UpdateHtml call is skipped and the page area stays
        /// blank.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        /// <summary>
        /// Builds the whole settings page as one HTML string. It has four setting rows (bookkeeping
        /// mode, income voucher setup, signature title, document folder) and a vendor template row.
        /// Each row has an image button that calls the host object, plus small hover scripts that
        /// swap button images. Values come from GlobalState.cfgapp and are inserted as raw text.
        /// </summary>
        private string HmtlMake()
        {
            var data1 = SqliteFunc.GetInComes("");
            string msg;
            msg = HtmlFunc.GetHtml();
            // The base href ties every relative image path to the talmerio virtual host, and
            // target _blank applies to links on the page.
            msg += "<head><base href='http://talmerio' target='_blank'>";
            msg += "<style>.hr{border-top: 1px solid #BCBCBC;height:2px}";
            msg += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}"; 
            msg += ".barw{color:#7D898B;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #BCBCBC 2px;}";
            msg += ".barh { width: 1000px; height: 3px; border-top: solid #BCBCBC 1px; } ";
            msg += ".main{color:#175160;font-size:20pt;text-align:left;font-weight: bold;}";
            msg += ".ht{background-color:#DADADA;color:#1A7690;font-size:16pt;text-align:center;font-weight: bold; width:100px;}";
            msg += ".hc{background-color:#DADADA;color:#3B9A6C;font-size:16pt;text-align:left;font-weight: bold;}";
            msg += ".updn{color:#d43a7f;font-size:16pt;font-weight: bold;background-color:#F0f0f0;}";
            msg += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            msg += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            msg += "</style>";
            msg += "</head>";
            // Returning false from oncontextmenu suppresses the browser's right-click menu on the
            // page.
            msg += "<body style='background-color:#e8e8e8;margin: 0;' oncontextmenu =\"return false\">";

            msg += "<table border=0 width=100% style='background-color:#fff;margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
            msg += "<tr><td class=main width=200px>作帳選項</td><td><table border=1 width=500px class=cb><tr><td class=hc>";
            // cfgapp[9] selects the label: "0" shows the monthly-report wording, and any other
            // value shows the daily one. SaveP1 stores the state of toggle 2 here, so toggle 2 on
            // gives the daily wording.
            if (GlobalState.cfgapp[9] == "0")
            {
                msg += "使用月報表作帳";
            }
            else
            {
                msg += "使用日報表作帳";
            }
            msg += "</td></tr></table></td>";
            // Each image calls sp(n) on click, with n matching the ShowPanel cases; cf and rf swap
            // the image on hover and back.
            msg += "<td align=right width=250px><img src=\"img2/cost_d2_1.png\" onclick=\"sp(1);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr>";
            msg += "<tr><td colspan=9></td></tr><tr><td colspan=9><p class=barh>&nbsp;</p></td></tr><tr><td colspan=9></td></tr>";

            msg += "<tr><td class=main width=200px>收入傳票設定</td><td class=hc>請填入《傳票名稱》再填入《收入項目及對應編號》<br>即可分類新傳票</td>";
            msg += "<td align=right width=250px><img src=\"img2/cost_d2_1.png\" onclick=\"sp(2);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr>";
            msg += "<tr><td colspan=9></td></tr><tr><td colspan=9><p class=barh>&nbsp;</p></td></tr><tr><td colspan=9></td></tr>";

            
            msg += "<tr><td class=main width=200px>委員簽章職稱</td><td><table border=1 width=100% class=cb><tr><td class=hc>";
            // cfgapp[11] is the signature title saved by SaveP3. It is inserted without HTML
            // escaping, so markup characters in the title are parsed as markup.
            msg += GlobalState.cfgapp[11] + "</td></tr></table></td>";
            msg += "<td align=right width=250px><img src=\"img2/cost_d2_1.png\" onclick=\"sp(3);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr>";
            msg += "<tr><td colspan=9></td></tr><tr><td colspan=9><p class=barh>&nbsp;</p></td></tr><tr><td colspan=9></td></tr>";


            msg += "<tr><td class=main width=200px>文件儲存位置</td><td><table border=1 width=100% class=cb><tr><td class=hc>";
            // cfgapp[12] is the folder chosen in P4Show, shown as saved. Its button calls sp(4),
            // which opens a folder dialog instead of a panel.
            msg += GlobalState.cfgapp[12] + "</td></tr></table></td>";
            msg += "<td align=right width=250px><img src=\"img2/cost_d3_1.png\" onclick=\"sp(4);\"  onmouseover=\"cf2.call(this)\" onmouseout=\"rf2.call(this)\"></td></tr>";

            // The vendor row has two buttons: spcdn asks the host object for the template
            // download, and spcup for the upload.
            msg += "<tr><td class=updn width=450px  >使用文件快速建立廠商名單</td>";
            msg += "<td colspan=2 style=\"bold;background-color:#F0f0f0;\" align=right width=250px><img src=\"img/task_b3_1.png\" onclick=\"spcdn();\"  onmouseover=\"cf4.call(this)\" onmouseout=\"rf4.call(this)\">&nbsp;";
            msg += "<img src=\"img/task_b4_1.png\" onclick=\"spcup();\"  onmouseover=\"cf5.call(this)\" onmouseout=\"rf5.call(this)\">&nbsp;</td></tr>";
            msg += "</table>";

            // sp awaits FormCfgReportShow(n) on the host object. spcdn and spcup take a parameter
            // but ignore it and call XlsComDown and XlsComUp.
            msg += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            msg += "await hobj.FormCfgReportShow(n);";
            msg += "}";
            msg += "async function spcdn(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            msg += "await hobj.XlsComDown();";
            msg += "}";
            msg += "async function spcup(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            msg += "await hobj.XlsComUp();";
            msg += "}";
            // The hover helpers rely on being invoked with .call(this), so this is the image
            // element. cf and cf2 switch to the _2 image on mouse-over, rf and rf2 restore _1 on
            // mouse-out, and df and df2 set a _3 image.
            msg += "function rf(){this.setAttribute('src', 'img2/cost_d2_1.png');}";
            msg += "function cf(){this.setAttribute('src','img2/cost_d2_2.png');}";
            msg += "function df(){this.setAttribute('src','img2/cost_d2_3.png');}";
            msg += "function rf2(){this.setAttribute('src', 'img2/cost_d3_1.png');}";
            msg += "function cf2(){this.setAttribute('src','img2/cost_d3_2.png');}";
            msg += "function df2(){this.setAttribute('src','img2/cost_d3_3.png');}";
            // Shared script fragments from HtmlFunc are appended inside the same script block
            // before it is closed.
            msg += HtmlFunc.GetScriptBind();
            msg += HtmlFunc.GetScriptImgBn();

            msg += "</script>";

            msg += "</body></html>";
            return msg;
        }
        #endregion
        #region 公用函數
        /// <summary>
        /// Indexes into bnsP1, 0 through 20; the array is sized BNP292 + 1 = 21. The number in each
        /// name is not its index (BNP12 is 2, BNP292 is 20), and BnAccP1 switches on the index
        /// strings given to SetEvent, not on these names.
        /// </summary>
        const int FormCfgReport_BNP10 = 0;  //關閉dlg
        const int FormCfgReport_BNP11 = 1;  //確認dlg
        const int FormCfgReport_BNP12 = 2;
        const int FormCfgReport_BNP13 = 3;
        const int FormCfgReport_BNP14 = 4;
        const int FormCfgReport_BNP15 = 5;
        const int FormCfgReport_BNP16 = 6;
        const int FormCfgReport_BNP17 = 7;
        const int FormCfgReport_BNP18 = 8;
        const int FormCfgReport_BNP19 = 9;
        const int FormCfgReport_BNP20 = 10;
        const int FormCfgReport_BNP21 = 11;
        const int FormCfgReport_BNP22 = 12;
        const int FormCfgReport_BNP23 = 13;
        const int FormCfgReport_BNP24 = 14;
        const int FormCfgReport_BNP25 = 15;
        const int FormCfgReport_BNP26 = 16;
        const int FormCfgReport_BNP27 = 17;
        const int FormCfgReport_BNP28 = 18;
        const int FormCfgReport_BNP29 = 19;
        const int FormCfgReport_BNP292 = 20;
        #endregion
        #region P1:資料表panel資料
        /// <summary>
        /// Creates the 21 image buttons of the report options panel and the note panel, registers
        /// them with ResBox, loads their images from 20.zip, and adds the option text boxes. It
        /// must run before anything indexes bnsP1, txsP1 or txsP1b.
        /// </summary>
        private void InitP1()
        {
            bnsP1 = new ImgBn[FormCfgReport_BNP292 + 1];

            // ResBox is cleared first, so only this method's buttons go through the ImgBnRun and
            // ImgBnInit calls that follow; InitP3 and InitKind repeat the same sequence for their
            // own buttons.
            ResBox.Clear();
            bnsP1[FormCfgReport_BNP10] = new ImgBn("public_b1", new Size(50, 28),
            new System.Drawing.Point(862, 1));
            bnsP1[FormCfgReport_BNP11] = new ImgBn("public_b7", new Size(130, 74),
            new System.Drawing.Point(762, 59));
            // The hhod_b1 buttons are the toggles, 50 pixels apart in a column at x=42 with a few
            // at other columns. Their on/off behaviour is set up afterwards in the constructor.
            bnsP1[FormCfgReport_BNP12] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(42, 61));
            bnsP1[FormCfgReport_BNP13] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(42, 111));
            bnsP1[FormCfgReport_BNP14] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(42, 161));
            bnsP1[FormCfgReport_BNP15] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(42, 211));
            bnsP1[FormCfgReport_BNP16] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(42, 261));
            bnsP1[FormCfgReport_BNP17] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(42, 311));
            bnsP1[FormCfgReport_BNP18] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(190, 361));
            bnsP1[FormCfgReport_BNP19] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(359, 361));
            bnsP1[FormCfgReport_BNP20] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(42, 532));
            bnsP1[FormCfgReport_BNP21] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(42, 582));
            bnsP1[FormCfgReport_BNP22] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(42, 632));
            bnsP1[FormCfgReport_BNP23] = new ImgBn("hhod_b1", new Size(40, 38),
                            new System.Drawing.Point(296, 632));
            // Index 14 is the cost_d4 button; BnAccP1 case 14 uses it to open the note panel.
            bnsP1[FormCfgReport_BNP24] = new ImgBn("cost_d4", new Size(110, 40),
                            new System.Drawing.Point(393, 632));

            // Indexes 15 and 16 belong to the note panel: 15 closes it (public_b1, the same image
            // as the main close button) and 16 saves the note. Both are placed in panelNote's
            // coordinates.
            bnsP1[FormCfgReport_BNP25] = new ImgBn("public_b1", new Size(50, 28),
            new System.Drawing.Point(545, 1));

            bnsP1[FormCfgReport_BNP26] = new ImgBn("hint_a1", new Size(130, 40),
                                new System.Drawing.Point(233, 296));
            bnsP1[FormCfgReport_BNP27] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(446, 261));
            bnsP1[FormCfgReport_BNP28] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(446, 311));
            bnsP1[FormCfgReport_BNP29] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(619, 364));
            bnsP1[FormCfgReport_BNP292] = new ImgBn("hhod_b1", new Size(40, 38),
                                new System.Drawing.Point(619, 414));

            
            // SetEvent gives each button BnAccP1 and its own index as a string. BnAccP1 parses
            // that string back to an int, so the id must stay the plain array index.
            bnsP1[0].SetEvent(BnAccP1, "0");
            ResBox.ImgBnAdd(ref bnsP1[0]);
            bnsP1[1].SetEvent(BnAccP1, "1");
            ResBox.ImgBnAdd(ref bnsP1[1]);
            
            bnsP1[2].SetEvent(BnAccP1, "2");
            ResBox.ImgBnAdd(ref bnsP1[2]);
            bnsP1[3].SetEvent(BnAccP1, "3");
            ResBox.ImgBnAdd(ref bnsP1[3]);
            bnsP1[4].SetEvent(BnAccP1, "4");
            ResBox.ImgBnAdd(ref bnsP1[4]);
            bnsP1[5].SetEvent(BnAccP1, "5");
            ResBox.ImgBnAdd(ref bnsP1[5]);
            bnsP1[6].SetEvent(BnAccP1, "6");
            ResBox.ImgBnAdd(ref bnsP1[6]);
            bnsP1[7].SetEvent(BnAccP1, "7");
            ResBox.ImgBnAdd(ref bnsP1[7]);
            bnsP1[8].SetEvent(BnAccP1, "8");
            ResBox.ImgBnAdd(ref bnsP1[8]);
            bnsP1[9].SetEvent(BnAccP1, "9");
            ResBox.ImgBnAdd(ref bnsP1[9]);
            bnsP1[10].SetEvent(BnAccP1, "10");
            ResBox.ImgBnAdd(ref bnsP1[10]);
            bnsP1[11].SetEvent(BnAccP1, "11");
            ResBox.ImgBnAdd(ref bnsP1[11]);
            
            bnsP1[12].SetEvent(BnAccP1, "12");
            ResBox.ImgBnAdd(ref bnsP1[12]);
            bnsP1[13].SetEvent(BnAccP1, "13");
            ResBox.ImgBnAdd(ref bnsP1[13]);

            bnsP1[14].SetEvent(BnAccP1, "14");
            ResBox.ImgBnAdd(ref bnsP1[14]);

            bnsP1[15].SetEvent(BnAccP1, "15");
            ResBox.ImgBnAdd(ref bnsP1[15]);

            bnsP1[16].SetEvent(BnAccP1, "16");
            ResBox.ImgBnAdd(ref bnsP1[16]);

            bnsP1[17].SetEvent(BnAccP1, "17");
            ResBox.ImgBnAdd(ref bnsP1[17]);
            bnsP1[18].SetEvent(BnAccP1, "18");
            ResBox.ImgBnAdd(ref bnsP1[18]);

            bnsP1[19].SetEvent(BnAccP1, "19");
            ResBox.ImgBnAdd(ref bnsP1[19]);
            bnsP1[20].SetEvent(BnAccP1, "20");
            ResBox.ImgBnAdd(ref bnsP1[20]);

            // Images load only after all 21 buttons are queued, and the buttons are placed into
            // panels only after ImgBnInit.
            ResBox.ImgBnRun("20.zip");
            ResBox.ImgBnInit();
            // panel1 receives indexes 0–14 and 17–20, while 15 and 16 go to panelNote.
            panel1.Controls.Add(bnsP1[0]);
            panel1.Controls.Add(bnsP1[1]);
            panel1.Controls.Add(bnsP1[2]);
            panel1.Controls.Add(bnsP1[3]);
            panel1.Controls.Add(bnsP1[4]);
            panel1.Controls.Add(bnsP1[5]);
            panel1.Controls.Add(bnsP1[6]);
            panel1.Controls.Add(bnsP1[7]);
            panel1.Controls.Add(bnsP1[8]);
            panel1.Controls.Add(bnsP1[9]);
            panel1.Controls.Add(bnsP1[10]);
            panel1.Controls.Add(bnsP1[11]);
            panel1.Controls.Add(bnsP1[12]);
            panel1.Controls.Add(bnsP1[13]);
            panel1.Controls.Add(bnsP1[14]);
            panel1.Controls.Add(bnsP1[17]);
            panel1.Controls.Add(bnsP1[18]);
            panel1.Controls.Add(bnsP1[19]);
            panel1.Controls.Add(bnsP1[20]);
            panelNote.Controls.Add(bnsP1[FormCfgReport_BNP25]);
            panelNote.Controls.Add(bnsP1[FormCfgReport_BNP26]);

            // txsP1 holds the month-count field (0), two replacement-word fields (1 and 2) and the
            // multi-line note editor (3). The numeric arguments to MakeTextBoxPro are passed as
            // they stand.
            txsP1 = new TextBoxPro[4];
            txsP1[0] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(44, 34),
                new System.Drawing.Point(448, 213),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, false, 2, 1, 0, 0);
            txsP1[1] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(203, 432),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, false, 0, 8, 0, 1);
            txsP1[2] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(203, 482),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, false, 0, 8, 0, 1);
            txsP1[3] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(568, 241),
                new System.Drawing.Point(15, 42),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, true, 0, 250, 0, 1);

            // txsP1b holds five more replacement-word fields stacked 42 pixels apart at x=735.
            // Together with txsP1[1] and txsP1[2] they map to pdfReplaces[0..6].
            txsP1b = new TextBoxPro[5];
            txsP1b[0] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(735, 466),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, true, 0, 8, 0, 1);
            txsP1b[1] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(735, 508),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, true, 0, 8, 0, 1);
           
            txsP1b[2] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(735, 550),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, true, 0, 8, 0, 1);
            txsP1b[3] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(735, 592),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, true, 0, 8, 0, 1);
            txsP1b[4] = ToolUI.MakeTextBoxPro(new System.Drawing.Size(154, 34),
                new System.Drawing.Point(735, 634),
                System.Drawing.Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0),
                System.Drawing.Color.FromArgb((byte)255, (byte)226, (byte)226, (byte)226),
                 14F, 1, false, true, 0, 8, 0, 1);

            // All five txsP1b boxes and txsP1[0] to txsP1[2] go on panel1. Only txsP1[3], the note
            // editor, goes on panelNote.
            for (int i = 0; i < txsP1b.Length; i++) panel1.Controls.Add(txsP1b[i].txtBox);
            for (int i = 0; i < txsP1.Length-1; i++) panel1.Controls.Add(txsP1[i].txtBox);
                panelNote.Controls.Add(txsP1[3].txtBox);
            // Only the month-count field gets the numeric key-press filter through Init; the other
            // fields keep MakeTextBoxPro's setup.
            txsP1[0].Init(0, "", KeyPressType.NumKeyPress, false, false);


        }
        /// <summary>
        /// Loads saved report options into the toggles and text boxes, then moves panel1 on screen.
        /// Partnered toggles are only ever set to "opted" on one side, so the other side's state is
        /// left to the AddXOR link. Year income/expense display explicitly sets both 12 and 13.
        /// </summary>
        private void P1Show()
        {
            // cfgapp[9] equal to "1" selects toggle 2, and any other value selects toggle 3, which
            // is the reverse of how SaveP1 derives cfgapp[9] from toggle 2.
            if (GlobalState.cfgapp[9] == "1")
            {
                bnsP1[2].SetOpted();
            }
            else
            {
                bnsP1[3].SetOpted();
            }
            // GetPdfCfgShowSystemVarAndHde returns two flags, read as dat[0] for toggle 4 and
            // dat[1] for toggle 5. SaveP1 saves them back as s2 and s3.
            var dat = SqliteFunc.GetPdfCfgShowSystemVarAndHde();

            if (dat[0])
            {
                bnsP1[4].SetOpted();
            }else
            {
                bnsP1[4].SetOptNot();
            }

            if (dat[1])
            {
                bnsP1[5].SetOpted();
            }
            else
            {
                bnsP1[5].SetOptNot();
            }

            if (GlobalState.pdfmsame)
            {
                bnsP1[7].SetOpted();
            }
            else
            {
                bnsP1[6].SetOpted();
            }

            // numNoShowMonths is shown as plain digits; SaveP1 parses it back with GetNumIntNoErr.
            txsP1[0].Text = GlobalState.numNoShowMonths.ToString();


            if (GlobalState.pdforderbyNo)
            {
                bnsP1[9].SetOpted();
            }
            else
            {
                bnsP1[8].SetOpted();
            }
            if (GlobalState.pdforShowSoidAndOtherSum)
            {
                bnsP1[10].SetOpted();
            }
            else
            {
                bnsP1[10].SetOptNot();
            }
            if (GlobalState.pdforShowInoSum)
            {
                bnsP1[11].SetOpted();
            }
            else
            {
                bnsP1[11].SetOptNot();
            }
            if (GlobalState.pdfkomu)
            {
                bnsP1[17].SetOpted();
            }
            else
            {
                bnsP1[17].SetOptNot();
            }
            if (GlobalState.pdfshowPayRate)
            {
                bnsP1[18].SetOpted();
            }
            else
            {
                bnsP1[18].SetOptNot();
            }
            if (GlobalState.pdfShowSumLists)
            {
                bnsP1[19].SetOpted();
            }
            else
            {
                bnsP1[19].SetOptNot();
            }
            if (GlobalState.pdfShowSumListsTrasns)
            {
                bnsP1[20].SetOpted();
            }else
            {
                bnsP1[20].SetOptNot();
            }

            // pdforShowYearIO has three states: "1" turns on toggle 12, "2" turns on toggle 13,
            // and anything else leaves both off. SaveP1 produces the same three values.
            if (GlobalState.pdforShowYearIO == "1")
            {
                bnsP1[12].SetOpted();
                bnsP1[13].SetOptNot();
            }else if (GlobalState.pdforShowYearIO == "2")
            {
                bnsP1[12].SetOptNot();
                bnsP1[13].SetOpted();
            }
            else
            {
                bnsP1[12].SetOptNot();
                bnsP1[13].SetOptNot();
            }
            // pdfReplaces[0] and [1] fill txsP1[1] and [2], and pdfReplaces[2] to [6] fill
            // txsP1b[0] to [4]; SaveP1 builds s9 in this same order. The boxes are also made
            // editable here.
            txsP1[1].SetValueAndNotReadOnly(GlobalState.pdfReplaces[0]);
            txsP1[2].SetValueAndNotReadOnly(GlobalState.pdfReplaces[1]);
            for (int y = 2; y < 7; y++)
            {
                txsP1b[y - 2].SetValueAndNotReadOnly(GlobalState.pdfReplaces[y]);
            }

            // Moving the panel on screen is the last step, so it appears with its values already
            // filled.
            panel1.Location = new System.Drawing.Point(606, 193);
        }
        /// <summary>
        /// txsP1 is the month count, two replacement words and the note editor; txsP1b is the five
        /// other replacement words. Both are filled by InitP1.
        /// </summary>
        TextBoxPro[] txsP1;
        TextBoxPro[] txsP1b;
        /// <summary>
        /// bnsP1 holds the 21 image buttons of panel1 and panelNote, indexed by the
        /// FormCfgReport_BNP constants.
        /// </summary>
        ImgBn[] bnsP1;
        /// <summary>
        /// Click handler for every bnsP1 button. t is the index string given in SetEvent. Index 0
        /// closes panel1 without saving, 1 saves through SaveP1, and 14–16 drive the note panel.
        /// </summary>
        private void BnAccP1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    panel1.Location = new System.Drawing.Point(10000, 0);
                    break;
                case 1:
                    SaveP1();
                    break;
                // Toggle clicks need no action here, because SaveP1 reads each toggle's state when
                // saving. Toggles without a case, such as 6, 7, 12, 13 and 17–20, simply fall
                // through the switch.
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 14:
                    // The note editor is loaded from GlobalState.pdforAccoutNote each time the
                    // panel opens, so unsaved edits from an earlier opening are replaced.
                    var strnode = GlobalState.pdforAccoutNote;
                    txsP1[3].Text = strnode;
                    panelNote.Location = new Point(662, 326);
                    panelNote.Show();
                    break;
                case 15:
                    panelNote.Location = new Point(10000, 0);
                    break;
                case 16:
                    // Saving also hides the note panel, inside SavePNote.
                    SavePNote();
                    break;
            }
        }
        #endregion
        #region P2: 收入項目頁面
        /// <summary>
        /// Indexes for the income category panel: bnsKind 0 closes and 1 saves. In txsKind, boxes
        /// 0–29 are thirty single names stored under keys 1–30. Boxes 30–74 hold the code and
        /// 75–119 the name of the 45 pairs stored under keys 1001–1045, with box 30+i on the same
        /// row as box 75+i.
        /// </summary>
        const int FormInComeMain_BNKind0 = 0;
        const int FormInComeMain_BNKind1 = 1;
        const int FormInComeMain_TXKind0 = 0;
        const int FormInComeMain_TXKind1 = 1;
        const int FormInComeMain_TXKind2 = 2;
        const int FormInComeMain_TXKind3 = 3;
        const int FormInComeMain_TXKind4 = 4;
        const int FormInComeMain_TXKind5 = 5;
        const int FormInComeMain_TXKind6 = 6;
        const int FormInComeMain_TXKind7 = 7;
        const int FormInComeMain_TXKind8 = 8;
        const int FormInComeMain_TXKind9 = 9;
        const int FormInComeMain_TXKind10 = 10;
        const int FormInComeMain_TXKind11 = 11;
        const int FormInComeMain_TXKind12 = 12;
        const int FormInComeMain_TXKind13 = 13;
        const int FormInComeMain_TXKind14 = 14;
        const int FormInComeMain_TXKind15 = 15;
        const int FormInComeMain_TXKind16 = 16;
        const int FormInComeMain_TXKind17 = 17;
        const int FormInComeMain_TXKind18 = 18;
        const int FormInComeMain_TXKind19 = 19;
        const int FormInComeMain_TXKind20 = 20;
        const int FormInComeMain_TXKind21 = 21;
        const int FormInComeMain_TXKind22 = 22;
        const int FormInComeMain_TXKind23 = 23;
        const int FormInComeMain_TXKind24 = 24;
        const int FormInComeMain_TXKind25 = 25;
        const int FormInComeMain_TXKind26 = 26;
        const int FormInComeMain_TXKind27 = 27;
        const int FormInComeMain_TXKind28 = 28;
        const int FormInComeMain_TXKind29 = 29;
        const int FormInComeMain_TXKind30 = 30;
        const int FormInComeMain_TXKind31 = 31;
        const int FormInComeMain_TXKind32 = 32;
        const int FormInComeMain_TXKind33 = 33;
        const int FormInComeMain_TXKind34 = 34;
        const int FormInComeMain_TXKind35 = 35;
        const int FormInComeMain_TXKind36 = 36;
        const int FormInComeMain_TXKind37 = 37;
        const int FormInComeMain_TXKind38 = 38;
        const int FormInComeMain_TXKind39 = 39;
        const int FormInComeMain_TXKind40 = 40;
        const int FormInComeMain_TXKind41 = 41;
        const int FormInComeMain_TXKind42 = 42;
        const int FormInComeMain_TXKind43 = 43;
        const int FormInComeMain_TXKind44 = 44;
        const int FormInComeMain_TXKind45 = 45;
        const int FormInComeMain_TXKind46 = 46;
        const int FormInComeMain_TXKind47 = 47;
        const int FormInComeMain_TXKind48 = 48;
        const int FormInComeMain_TXKind49 = 49;
        const int FormInComeMain_TXKind50 = 50;
        const int FormInComeMain_TXKind51 = 51;
        const int FormInComeMain_TXKind52 = 52;
        const int FormInComeMain_TXKind53 = 53;
        const int FormInComeMain_TXKind54 = 54;
        const int FormInComeMain_TXKind55 = 55;
        const int FormInComeMain_TXKind56 = 56;
        const int FormInComeMain_TXKind57 = 57;
        const int FormInComeMain_TXKind58 = 58;
        const int FormInComeMain_TXKind59 = 59;
        const int FormInComeMain_TXKind60 = 60;
        const int FormInComeMain_TXKind61 = 61;
        const int FormInComeMain_TXKind62 = 62;
        const int FormInComeMain_TXKind63 = 63;
        const int FormInComeMain_TXKind64 = 64;
        const int FormInComeMain_TXKind65 = 65;
        const int FormInComeMain_TXKind66 = 66;
        const int FormInComeMain_TXKind67 = 67;
        const int FormInComeMain_TXKind68 = 68;
        const int FormInComeMain_TXKind69 = 69;
        const int FormInComeMain_TXKind70 = 70;
        const int FormInComeMain_TXKind71 = 71;
        const int FormInComeMain_TXKind72 = 72;
        const int FormInComeMain_TXKind73 = 73;
        const int FormInComeMain_TXKind74 = 74;
        const int FormInComeMain_TXKind75 = 75;
        const int FormInComeMain_TXKind76 = 76;
        const int FormInComeMain_TXKind77 = 77;
        const int FormInComeMain_TXKind78 = 78;
        const int FormInComeMain_TXKind79 = 79;
        const int FormInComeMain_TXKind80 = 80;
        const int FormInComeMain_TXKind81 = 81;
        const int FormInComeMain_TXKind82 = 82;
        const int FormInComeMain_TXKind83 = 83;
        const int FormInComeMain_TXKind84 = 84;
        const int FormInComeMain_TXKind85 = 85;
        const int FormInComeMain_TXKind86 = 86;
        const int FormInComeMain_TXKind87 = 87;
        const int FormInComeMain_TXKind88 = 88;
        const int FormInComeMain_TXKind89 = 89;
        const int FormInComeMain_TXKind90 = 90;
        const int FormInComeMain_TXKind91 = 91;
        const int FormInComeMain_TXKind92 = 92;
        const int FormInComeMain_TXKind93 = 93;
        const int FormInComeMain_TXKind94 = 94;
        const int FormInComeMain_TXKind95 = 95;
        const int FormInComeMain_TXKind96 = 96;
        const int FormInComeMain_TXKind97 = 97;
        const int FormInComeMain_TXKind98 = 98;
        const int FormInComeMain_TXKind99 = 99;
        const int FormInComeMain_TXKind100 = 100;
        const int FormInComeMain_TXKind101 = 101;
        const int FormInComeMain_TXKind102 = 102;
        const int FormInComeMain_TXKind103 = 103;
        const int FormInComeMain_TXKind104 = 104;
        const int FormInComeMain_TXKind105 = 105;
        const int FormInComeMain_TXKind106 = 106;
        const int FormInComeMain_TXKind107 = 107;
        const int FormInComeMain_TXKind108 = 108;
        const int FormInComeMain_TXKind109 = 109;
        const int FormInComeMain_TXKind110 = 110;
        const int FormInComeMain_TXKind111 = 111;
        const int FormInComeMain_TXKind112 = 112;
        const int FormInComeMain_TXKind113 = 113;
        const int FormInComeMain_TXKind114 = 114;
        const int FormInComeMain_TXKind115 = 115;
        const int FormInComeMain_TXKind116 = 116;
        const int FormInComeMain_TXKind117 = 117;
        const int FormInComeMain_TXKind118 = 118;
        const int FormInComeMain_TXKind119 = 119;
        /// <summary>
        /// bnsKind holds the close (0) and save (1) buttons of panelKind.
        /// </summary>
        ImgBn[] bnsKind;
        /// <summary>
        /// txsKind holds the 120 plain TextBoxes laid out as described by the TXKind constants;
        /// P1KindShow and P1KindSave address them only by index arithmetic.
        /// </summary>
        TextBox[] txsKind;
        /// <summary>
        /// Builds panelKind: two buttons loaded from 2kind.zip and 120 text boxes in a grid of 15
        /// rows spaced 39 pixels apart from y=84. Then it attaches Enter-to-next-field handlers and
        /// numeric-only input to parts of the grid.
        /// </summary>
        private void InitKind()
        {
            bnsKind = new ImgBn[2];
            ResBox.Clear();
            bnsKind[FormInComeMain_BNKind0] = new ImgBn("public_b1", new Size(50, 28),
            new System.Drawing.Point(1311, 1));
            bnsKind[FormInComeMain_BNKind1] = new ImgBn("public_b7", new Size(130, 74),
            new System.Drawing.Point(1201, 669));
            bnsKind[0].SetEvent(BnAccKind, FormInComeMain_BNKind0.ToString());
            ResBox.ImgBnAdd(ref bnsKind[0]);
            bnsKind[1].SetEvent(BnAccKind, FormInComeMain_BNKind1.ToString());
            ResBox.ImgBnAdd(ref bnsKind[1]);
            ResBox.ImgBnRun("2kind.zip");
            ResBox.ImgBnInit();
            panelKind.Controls.Add(bnsKind[0]);
            panelKind.Controls.Add(bnsKind[1]);
            txsKind = new TextBox[120];
            // Boxes 0–14 form the first name column at x=86 and boxes 15–29 the second at x=306.
            // The argument before the last grows with the index; it is passed to MakeTextBox as it
            // stands.
            txsKind[0] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 84),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 192, 220, 228),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[1] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 123),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 1, 1
            );
            txsKind[2] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 162),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 2, 1
            );
            txsKind[3] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 201),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 3, 1
            );
            txsKind[4] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 240),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 148, 4, 1
            );
            txsKind[5] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 279),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 5, 1
            );
            txsKind[6] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 318),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 6, 1
            );
            txsKind[7] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 357),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 7, 1
            );
            txsKind[8] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 396),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 8, 1
            );
            txsKind[9] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 435),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 9, 1
            );
            txsKind[10] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 474),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 10, 1
            );
            txsKind[11] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 513),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 11, 1
            );
            txsKind[12] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 552),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 12, 1
            );
            txsKind[13] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 591),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 13, 1
            );
            txsKind[14] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(86, 630),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 14, 1
            );
            txsKind[15] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 84),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 15, 1
            );
            txsKind[16] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 123),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 16, 1
            );
            txsKind[17] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 162),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 17, 1
            );
            txsKind[18] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 201),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 18, 1
            );
            txsKind[19] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 240),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 19, 1
            );
            txsKind[20] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 279),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 20, 1
            );
            txsKind[21] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 318),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 21, 1
            );
            txsKind[22] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 357),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 22, 1
            );
            txsKind[23] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 396),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 23, 1
            );
            txsKind[24] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 435),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 24, 1
            );
            txsKind[25] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 474),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 25, 1
            );
            txsKind[26] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 513),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 26, 1
            );
            txsKind[27] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 552),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 27, 1
            );
            txsKind[28] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 591),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 28, 1
            );
            txsKind[29] = ToolUI.MakeTextBox(
            new System.Drawing.Size(150, 1),
            new Point(306, 630),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 219, 229, 232),
            14F,
            1, false, false, 0, 14, 29, 1
            );
            // Boxes 30–74 are the narrow code column, width 61, at x=506, 786 and 1066, fifteen
            // per column. Box 30+i sits on the same row as name box 75+i.
            txsKind[30] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 84),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 0, 0
            );
            txsKind[31] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 123),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 0, 0
            );
            txsKind[32] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 162),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 0, 0
            );
            txsKind[33] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 201),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 0, 0
            );
            txsKind[34] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 240),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 0, 0
            );
            txsKind[35] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 279),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 0, 0
            );
            txsKind[36] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 318),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 30, 0
            );
            txsKind[37] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 357),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 31, 0
            );
            txsKind[38] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 396),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 32, 0
            );
            txsKind[39] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 435),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 33, 0
            );
            txsKind[40] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 474),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 34, 0
            );
            txsKind[41] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 513),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 35, 0
            );
            txsKind[42] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 552),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 36, 0
            );
            txsKind[43] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 591),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 37, 0
            );
            txsKind[44] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(506, 630),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 38, 0
            );
            txsKind[45] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 84),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 39, 0
            );
            txsKind[46] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 123),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 40, 0
            );
            txsKind[47] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 162),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 41, 0
            );
            txsKind[48] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 201),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 42, 0
            );
            txsKind[49] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 240),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 43, 0
            );
            txsKind[50] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 279),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 44, 0
            );
            txsKind[51] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 318),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 45, 0
            );
            txsKind[52] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 357),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 46, 0
            );
            txsKind[53] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 396),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 47, 0
            );
            txsKind[54] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 435),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 48, 0
            );
            txsKind[55] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 474),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 49, 0
            );
            txsKind[56] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 513),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 50, 0
            );
            txsKind[57] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 552),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 51, 0
            );
            txsKind[58] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 591),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 52, 0
            );
            txsKind[59] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(786, 630),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 53, 0
            );
            txsKind[60] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 84),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 54, 0
            );
            txsKind[61] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 123),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 55, 0
            );
            txsKind[62] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 162),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 56, 0
            );
            txsKind[63] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 201),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 57, 0
            );
            txsKind[64] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 240),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 58, 0
            );
            txsKind[65] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 279),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 59, 0
            );
            txsKind[66] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 318),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 60, 0
            );
            txsKind[67] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 357),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 61, 0
            );
            txsKind[68] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 396),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 2, 2, 62, 0
            );
            // Boxes 69–74 use a darker background and set the first boolean argument to true,
            // unlike the code boxes above them; boxes 114–119 do the same in the name column.
            txsKind[69] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 435),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 2, 2, 63, 0
            );
            txsKind[70] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 474),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 2, 2, 64, 0
            );
            txsKind[71] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 513),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 2, 2, 65, 0
            );
            txsKind[72] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 552),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 2, 2, 66, 0
            );
            txsKind[73] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 591),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 2, 2, 67, 0
            );
            txsKind[74] = ToolUI.MakeTextBox(
            new System.Drawing.Size(61, 1),
            new Point(1066, 630),
            Color.FromArgb(255, 159, 65, 183),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 2, 2, 68, 0
            );
            // Boxes 75–119 are the wide name column, width 190, at x=576, 856 and 1136. Each sits
            // to the right of its code box in the same row.
            txsKind[75] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 84),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[76] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 123),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[77] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 162),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[78] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 201),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[79] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 240),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[80] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 279),
            Color.FromArgb(255, 26, 118, 144),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 0, 1
            );
            txsKind[81] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 318),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 69, 1
            );
            txsKind[82] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 357),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 70, 1
            );
            txsKind[83] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 396),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 71, 1
            );
            txsKind[84] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 435),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 72, 1
            );
            txsKind[85] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 474),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 73, 1
            );
            txsKind[86] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 513),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 74, 1
            );
            txsKind[87] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 552),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 75, 1
            );
            txsKind[88] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 591),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 76, 1
            );
            txsKind[89] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(576, 630),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 77, 1
            );
            txsKind[90] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 84),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 78, 1
            );
            txsKind[91] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 123),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 79, 1
            );
            txsKind[92] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 162),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 80, 1
            );
            txsKind[93] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 201),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 81, 1
            );
            txsKind[94] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 240),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 82, 1
            );
            txsKind[95] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 279),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 83, 1
            );
            txsKind[96] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 318),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 84, 1
            );
            txsKind[97] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 357),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 85, 1
            );
            txsKind[98] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 396),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 86, 1
            );
            txsKind[99] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 435),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 87, 1
            );
            txsKind[100] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 474),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 88, 1
            );
            txsKind[101] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 513),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 89, 1
            );
            txsKind[102] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 552),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 90, 1
            );
            txsKind[103] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 591),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 91, 1
            );
            txsKind[104] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(856, 630),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 92, 1
            );
            txsKind[105] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 84),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 93, 1
            );
            txsKind[106] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 123),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 94, 1
            );
            txsKind[107] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 162),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 95, 1
            );
            txsKind[108] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 201),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 96, 1
            );
            txsKind[109] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 240),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 97, 1
            );
            txsKind[110] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 279),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 98, 1
            );
            txsKind[111] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 318),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 99, 1
            );
            txsKind[112] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 357),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 100, 1
            );
            txsKind[113] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 396),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 14, 101, 1
            );
            txsKind[114] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 435),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 0, 14, 102, 1
            );
            txsKind[115] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 474),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 0, 14, 103, 1
            );
            txsKind[116] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 513),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 0, 14, 104, 1
            );
            txsKind[117] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 552),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 0, 14, 105, 1
            );
            txsKind[118] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 591),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 0, 14, 106, 1
            );
            txsKind[119] = ToolUI.MakeTextBox(
            new System.Drawing.Size(190, 1),
            new Point(1136, 630),
            Color.FromArgb(255, 45, 45, 45),
            Color.FromArgb(255, 214, 214, 214),
            14F,
            1, true, false, 0, 14, 107, 1
            );

            // Enter in these boxes moves focus to the next tab stop, wrapping at the end, through
            // FormInComeMain_EnterKeyDown.
            txsKind[1].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[2].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[3].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[4].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[5].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[6].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[7].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[8].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[9].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[10].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[11].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[12].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[13].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[14].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[15].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[16].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[17].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[18].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[19].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[20].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[21].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[22].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[23].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[24].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[25].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[26].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[27].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[28].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[36].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[37].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[38].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[39].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[40].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[41].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[42].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[43].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[44].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[45].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[46].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[47].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[48].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[49].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[50].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[51].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[52].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[53].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[54].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[55].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[56].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[57].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[58].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[59].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[60].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[61].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[62].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[63].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[64].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[65].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[66].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[67].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[68].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[69].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[70].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[71].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[72].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[73].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[81].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[82].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[83].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[84].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[85].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[86].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[87].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[88].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[89].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[90].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[91].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[92].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[93].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[94].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[95].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[96].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[97].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[98].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[99].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[100].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[101].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[102].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[103].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[104].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[105].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[106].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[107].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[108].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[109].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[110].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[111].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[112].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[113].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[114].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[115].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[116].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[117].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);
            txsKind[118].KeyDown += new KeyEventHandler(this.FormInComeMain_EnterKeyDown);

            // All 120 boxes are added to panelKind, whether or not they got key handlers above.
            panelKind.Controls.Add(txsKind[0]);
            panelKind.Controls.Add(txsKind[1]);
            panelKind.Controls.Add(txsKind[2]);
            panelKind.Controls.Add(txsKind[3]);
            panelKind.Controls.Add(txsKind[4]);
            panelKind.Controls.Add(txsKind[5]);
            panelKind.Controls.Add(txsKind[6]);
            panelKind.Controls.Add(txsKind[7]);
            panelKind.Controls.Add(txsKind[8]);
            panelKind.Controls.Add(txsKind[9]);
            panelKind.Controls.Add(txsKind[10]);
            panelKind.Controls.Add(txsKind[11]);
            panelKind.Controls.Add(txsKind[12]);
            panelKind.Controls.Add(txsKind[13]);
            panelKind.Controls.Add(txsKind[14]);
            panelKind.Controls.Add(txsKind[15]);
            panelKind.Controls.Add(txsKind[16]);
            panelKind.Controls.Add(txsKind[17]);
            panelKind.Controls.Add(txsKind[18]);
            panelKind.Controls.Add(txsKind[19]);
            panelKind.Controls.Add(txsKind[20]);
            panelKind.Controls.Add(txsKind[21]);
            panelKind.Controls.Add(txsKind[22]);
            panelKind.Controls.Add(txsKind[23]);
            panelKind.Controls.Add(txsKind[24]);
            panelKind.Controls.Add(txsKind[25]);
            panelKind.Controls.Add(txsKind[26]);
            panelKind.Controls.Add(txsKind[27]);
            panelKind.Controls.Add(txsKind[28]);
            panelKind.Controls.Add(txsKind[29]);
            panelKind.Controls.Add(txsKind[30]);
            panelKind.Controls.Add(txsKind[31]);
            panelKind.Controls.Add(txsKind[32]);
            panelKind.Controls.Add(txsKind[33]);
            panelKind.Controls.Add(txsKind[34]);
            panelKind.Controls.Add(txsKind[35]);
            panelKind.Controls.Add(txsKind[36]);
            panelKind.Controls.Add(txsKind[37]);
            panelKind.Controls.Add(txsKind[38]);
            panelKind.Controls.Add(txsKind[39]);
            panelKind.Controls.Add(txsKind[40]);
            panelKind.Controls.Add(txsKind[41]);
            panelKind.Controls.Add(txsKind[42]);
            panelKind.Controls.Add(txsKind[43]);
            panelKind.Controls.Add(txsKind[44]);
            panelKind.Controls.Add(txsKind[45]);
            panelKind.Controls.Add(txsKind[46]);
            panelKind.Controls.Add(txsKind[47]);
            panelKind.Controls.Add(txsKind[48]);
            panelKind.Controls.Add(txsKind[49]);
            panelKind.Controls.Add(txsKind[50]);
            panelKind.Controls.Add(txsKind[51]);
            panelKind.Controls.Add(txsKind[52]);
            panelKind.Controls.Add(txsKind[53]);
            panelKind.Controls.Add(txsKind[54]);
            panelKind.Controls.Add(txsKind[55]);
            panelKind.Controls.Add(txsKind[56]);
            panelKind.Controls.Add(txsKind[57]);
            panelKind.Controls.Add(txsKind[58]);
            panelKind.Controls.Add(txsKind[59]);
            panelKind.Controls.Add(txsKind[60]);
            panelKind.Controls.Add(txsKind[61]);
            panelKind.Controls.Add(txsKind[62]);
            panelKind.Controls.Add(txsKind[63]);
            panelKind.Controls.Add(txsKind[64]);
            panelKind.Controls.Add(txsKind[65]);
            panelKind.Controls.Add(txsKind[66]);
            panelKind.Controls.Add(txsKind[67]);
            panelKind.Controls.Add(txsKind[68]);
            panelKind.Controls.Add(txsKind[69]);
            panelKind.Controls.Add(txsKind[70]);
            panelKind.Controls.Add(txsKind[71]);
            panelKind.Controls.Add(txsKind[72]);
            panelKind.Controls.Add(txsKind[73]);
            panelKind.Controls.Add(txsKind[74]);
            panelKind.Controls.Add(txsKind[75]);
            panelKind.Controls.Add(txsKind[76]);
            panelKind.Controls.Add(txsKind[77]);
            panelKind.Controls.Add(txsKind[78]);
            panelKind.Controls.Add(txsKind[79]);
            panelKind.Controls.Add(txsKind[80]);
            panelKind.Controls.Add(txsKind[81]);
            panelKind.Controls.Add(txsKind[82]);
            panelKind.Controls.Add(txsKind[83]);
            panelKind.Controls.Add(txsKind[84]);
            panelKind.Controls.Add(txsKind[85]);
            panelKind.Controls.Add(txsKind[86]);
            panelKind.Controls.Add(txsKind[87]);
            panelKind.Controls.Add(txsKind[88]);
            panelKind.Controls.Add(txsKind[89]);
            panelKind.Controls.Add(txsKind[90]);
            panelKind.Controls.Add(txsKind[91]);
            panelKind.Controls.Add(txsKind[92]);
            panelKind.Controls.Add(txsKind[93]);
            panelKind.Controls.Add(txsKind[94]);
            panelKind.Controls.Add(txsKind[95]);
            panelKind.Controls.Add(txsKind[96]);
            panelKind.Controls.Add(txsKind[97]);
            panelKind.Controls.Add(txsKind[98]);
            panelKind.Controls.Add(txsKind[99]);
            panelKind.Controls.Add(txsKind[100]);
            panelKind.Controls.Add(txsKind[101]);
            panelKind.Controls.Add(txsKind[102]);
            panelKind.Controls.Add(txsKind[103]);
            panelKind.Controls.Add(txsKind[104]);
            panelKind.Controls.Add(txsKind[105]);
            panelKind.Controls.Add(txsKind[106]);
            panelKind.Controls.Add(txsKind[107]);
            panelKind.Controls.Add(txsKind[108]);
            panelKind.Controls.Add(txsKind[109]);
            panelKind.Controls.Add(txsKind[110]);
            panelKind.Controls.Add(txsKind[111]);
            panelKind.Controls.Add(txsKind[112]);
            panelKind.Controls.Add(txsKind[113]);
            panelKind.Controls.Add(txsKind[114]);
            panelKind.Controls.Add(txsKind[115]);
            panelKind.Controls.Add(txsKind[116]);
            panelKind.Controls.Add(txsKind[117]);
            panelKind.Controls.Add(txsKind[118]);
            panelKind.Controls.Add(txsKind[119]);

            // Code boxes 36–74 accept only digits, backspace and '.', using
            // FormInComeMain_OnlyNumKeyPress. Pasted text is not filtered by a KeyPress handler.
            txsKind[36].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[37].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[38].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[39].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[40].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[41].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[42].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[43].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[44].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[45].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[46].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[47].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[48].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[49].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[50].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[51].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[52].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[53].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[54].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[55].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[56].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[57].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[58].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[59].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[60].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[61].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[62].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[63].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[64].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[65].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[66].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[67].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[68].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[69].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[70].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[71].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[72].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[73].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
            txsKind[74].KeyPress += new KeyPressEventHandler(this.FormInComeMain_OnlyNumKeyPress);
        }
        /// <summary>
        /// Close hides panelKind without saving; save calls P1KindSave, which hides the panel only
        /// when the save succeeds.
        /// </summary>
        private void BnAccKind(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormInComeMain_BNKind0:
                    panelKind.Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormInComeMain_BNKind1:
                    P1KindSave();
                    break;
            }
        }
        /// <summary>
        /// Fills the category boxes from the stored dictionary and brings panelKind on screen,
        /// above the other panels. Boxes whose key is not in the data keep whatever text they
        /// already had.
        /// </summary>
        private void P1KindShow()
        {
            var dec1 = SqliteFunc.GetInComeKind();
            foreach (var e in dec1)
            {
                // Keys below 1000 are single names: key k goes to box k−1 and only Value[1] is
                // used, so key 1 fills box 0 and key 30 fills box 29. Keys from 1001 fill a pair:
                // key 1003 puts Value[0] into code box 32 and Value[1] into name box 77. Keys
                // outside 1–30 and 1001–1045 fall outside the 120-box array.
                if (e.Key < 1000)
                {
                    txsKind[e.Key - 1].Text = e.Value[1];
                }
                else
                {
                    txsKind[FormInComeMain_TXKind30 + e.Key - 1001].Text = e.Value[0];
                    txsKind[FormInComeMain_TXKind75 + e.Key - 1001].Text = e.Value[1];
                }

            }
            // The panel is placed at 279,150 and raised with BringToFront, since it overlaps the
            // area where the other panels appear.
            panelKind.Location = new System.Drawing.Point(279, 150);
            panelKind.BringToFront();
        }
        /// <summary>
        /// Writes all 75 category entries every time, including empty boxes. Keys 1–30 get "0" as
        /// Value[0] and the name box text as Value[1]. Keys 1001–1045 get code and name from box
        /// 30+i and box 75+i, which is the reverse of the P1KindShow mapping.
        /// </summary>
        private void P1KindSave()
        {
            Dictionary<int, string[]> dec1 = new Dictionary<int, string[]>();
            // The bound is TXKind30, which is 30, so i runs 0–29 and the keys are 1–30.
            for (int i = 0; i < FormInComeMain_TXKind30; i++)
            {
                string[] sd1= new string[2];
                sd1[0] = "0";
                sd1[1] = txsKind[i].Text;
                dec1.Add(i + 1, sd1);
            }
            // The bound is TXKind45, which is 45 pairs, so i = 0 reads boxes 30 and 75 into key
            // 1001, and i = 44 reads boxes 74 and 119 into key 1045.
            for (int i = 0; i < FormInComeMain_TXKind45; i++)
            {
                string[] sd1 = new string[2];
                sd1[0] = txsKind[FormInComeMain_TXKind30 + i].Text;
                sd1[1] = txsKind[FormInComeMain_TXKind75 + i].Text;

                dec1.Add(i + 1001, sd1);
            }
            // On a negative result the panel stays open with the user's edits, and a plain
            // MessageBox is used instead of FormAlert.
            if (SqliteFunc.SaveInComeKind(dec1) < 0)
            {
                MessageBox.Show("存檔錯誤!!");
                return;
            }
            panelKind.Location = new System.Drawing.Point(10000, 0);
        }
        
        #region 字串過濾

        /// <summary>
        /// Accepts digits 0–9, backspace (char 8) and '.' (char 46) and suppresses every other
        /// typed character by setting Handled.
        /// </summary>
        private void FormCfgReport_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 ||
                 e.KeyChar == (char)46)
            {
                //e.KeyChar 數值 46為 .
                e.Handled = false; //接受輸入 true代表攔截輸入
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts ASCII letters, digits, backspace, '.', '/' and '-'; everything else typed is
        /// suppressed.
        /// </summary>
        private void FormCfgReport_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') ||
                (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 || e.KeyChar == (char)46 ||
                e.KeyChar == (char)47 || e.KeyChar == (char)45)
            {
                //e.KeyChar數值 46為 . 45為- 47為/
                e.Handled = false; //接受輸入 true代表攔截輸入
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts digits, backspace, '.' and '/'; other characters are suppressed.
        /// </summary>
        private void FormCfgReport_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 ||
                 e.KeyChar == (char)46 || e.KeyChar == (char)47)
            {
                //e.KeyChar 數值 46為 . 47為/
                e.Handled = false; //接受輸入 true代表攔截輸入
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts the same set as FormCfgReport_OnlyEngNumKeyPress: ASCII letters, digits,
        /// backspace, '.', '/' and '-'.
        /// </summary>
        private void FormCfgReport_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') ||
                (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 || e.KeyChar == (char)46 ||
                e.KeyChar == (char)47 || e.KeyChar == (char)45)
            {
                //e.KeyChar數值 46為 . 45為- 47為/
                e.Handled = false; //接受輸入 true代表攔截輸入
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// On Enter, SelectNextControl moves forward from the active control, counting only tab
        /// stops, including nested controls, and wrapping to the first control after the last.
        /// </summary>
        private void FormCfgReport_EnterKeyDown(object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// Filter used by the category code boxes 36–74. It accepts digits, backspace and '.',
        /// which is the same set as FormCfgReport_OnlyNumKeyPress.
        /// </summary>
        private void FormInComeMain_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8 ||
                 e.KeyChar == (char)46)
            {
                //e.KeyChar 數值 46為 .
                e.Handled = false; //接受輸入 true代表攔截輸入
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Handler attached to the category boxes. It does the same focus move as
        /// FormCfgReport_EnterKeyDown and starts from this form's ActiveControl.
        /// </summary>
        private void FormInComeMain_EnterKeyDown(object sender,
           System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        #endregion

        #endregion
        #region P3:收支科表 顯示
        /// <summary>
        /// bnsP3 indexes: 0 closes panel3 and 1 saves the signature title.
        /// </summary>
        const int FormCfgReport_BNP30 = 0;
        const int FormCfgReport_BNP31 = 1;
        /// <summary>
        /// Builds panel3 with a close button and a save button, loaded from 20.zip after ResBox is
        /// cleared again, and one text box for the signature title.
        /// </summary>
        private void InitP3()
        {
            bnsP3 = new ImgBn[FormCfgReport_BNP31 + 1];

            ResBox.Clear();
            bnsP3[FormCfgReport_BNP30] = new ImgBn("public_b1", new Size(50, 28),
            new System.Drawing.Point(820, 1));
            bnsP3[FormCfgReport_BNP31] = new ImgBn("public_b7", new Size(130, 74),
            new System.Drawing.Point(720, 59));

            bnsP3[0].SetEvent(BnAccP3, FormCfgReport_BNP30.ToString());
            ResBox.ImgBnAdd(ref bnsP3[0]);
            bnsP3[1].SetEvent(BnAccP3, FormCfgReport_BNP31.ToString());
            ResBox.ImgBnAdd(ref bnsP3[1]);

            // The same 20.zip as InitP1 is loaded again, because ResBox.Clear dropped the earlier
            // queue.
            ResBox.ImgBnRun("20.zip");
            ResBox.ImgBnInit();
            panel3.Controls.Add(bnsP3[0]);
            panel3.Controls.Add(bnsP3[1]);

            // txsP3 has a single entry, the title box at index FormCfgReport_TXP30 (0), which
            // P3Show fills and SaveP3 reads.
            txsP3 = new TextBox[FormCfgReport_TXP30 +1];

            txsP3[FormCfgReport_TXP30] = ToolUI.MakeTextBox(
            new System.Drawing.Size(594, 1),
            new Point(64, 97),
            Color.FromArgb(255, 0, 0, 0),
            Color.FromArgb(255, 226, 226, 226),
            14F,
            1, false, false, 0, 80, 0, 1
            );
            panel3.Controls.Add(txsP3[0]);

        }
        /// <summary>
        /// The only index used in txsP3, the signature title box.
        /// </summary>
        const int FormCfgReport_TXP30 = 0;
        TextBox[] txsP3;
        ImgBn[] bnsP3;
        /// <summary>
        /// Index 0 hides panel3 without saving; index 1 calls SaveP3, which hides it only on
        /// success.
        /// </summary>
        private void BnAccP3(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    panel3.Location = new System.Drawing.Point(10000, 0);
                    break;
                case 1:
                    SaveP3();
                    break;
            }
        }
        #endregion

        #region 共用函數
        /// <summary>
        /// The income category panel has no separate show logic; it is loaded and shown by
        /// P1KindShow.
        /// </summary>
        private void P2Show()
        {
            P1KindShow();
        }
        /// <summary>
        /// Loads the current signature title from cfgapp[11] into the text box, then moves panel3
        /// on screen.
        /// </summary>
        private void P3Show()
        {

            txsP3[FormCfgReport_TXP30].Text = GlobalState.cfgapp[11];
            panel3.Location = new System.Drawing.Point(524, 293);
        }
        /// <summary>
        /// Lets the user pick the document folder. It opens a FolderBrowserDialog, keeps the chosen
        /// path only if it exists, stores it in cfgapp[12] and SQLite, and re-renders the page so
        /// the new path shows.
        /// </summary>
        private void P4Show()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            // The dialog result is not checked. A cancelled dialog leaves SelectedPath empty,
            // Directory.Exists returns false, and the user gets the wrong-location alert.
            fbd.ShowDialog();
            string selectedFolderPath = fbd.SelectedPath;
            if (!Directory.Exists(selectedFolderPath))
            {
                FormAlert.Show("存檔位置錯誤!!", true);
                return;
            }
            // The in-memory value is set before CfgSavePath, and CfgSavePath's result is not
            // checked, so the page shows the new path either way.
            GlobalState.cfgapp[12] = selectedFolderPath;
            SqliteFunc.CfgSavePath(selectedFolderPath);
            UpdateHtml();
        }

        /// <summary>
        /// Saves the report options. It reads the toggles and text fields into strings, checks the
        /// seven replacement words for clashes, and writes everything with SaveCfgAppUseDay. On
        /// success it refreshes the matching GlobalState fields, hides panel1, calls
        /// FormInComeMain.SSettleModeCfg and re-renders the page.
        /// </summary>
        private void SaveP1()
        {
            
            // GetOnOffState is compared with 1 further down, so "1" means on. s1 (toggle 2)
            // becomes cfgapp[9]; s2 and s3 (toggles 4 and 5) match the flags P1Show read from
            // GetPdfCfgShowSystemVarAndHde; s4 (toggle 7) is the pdfmsame flag.
            var s1 = bnsP1[2].GetOnOffState().ToString();
            var s2 = bnsP1[4].GetOnOffState().ToString();
            var s3 = bnsP1[5].GetOnOffState().ToString();
            var s4 = bnsP1[7].GetOnOffState().ToString();
            
            // The month count is normalised through GetNumIntNoErr and written back to the box, so
            // the box shows exactly the integer that is saved.
            var s7 = SqlFunc.GetNumIntNoErr(txsP1[0].Text);
            txsP1[0].Text = s7.ToString();
            var s8 = bnsP1[9].GetOnOffState().ToString();
            var s20 = bnsP1[10].GetOnOffState().ToString();
            var s21 = bnsP1[11].GetOnOffState().ToString();
            var s22 = bnsP1[12].GetOnOffState().ToString();
            var s23 = bnsP1[17].GetOnOffState().ToString();
            var s24 = bnsP1[18].GetOnOffState().ToString();
            var s25 = bnsP1[19].GetOnOffState().ToString();
            var s26 = bnsP1[20].GetOnOffState().ToString();

            // Year income/expense display is encoded as "1" when toggle 12 is on and "2" when
            // toggle 13 is on. If both report on, 13 wins because it is checked last.
            if (bnsP1[13].GetOnOffState() == 1) s22 = "2";

            // pdfReplaces[2..6] are set from txsP1b here, before the duplicate check below; a
            // rejected save returns after this assignment.
            for (int ie = 2; ie < 7; ie++)
            {
                GlobalState.pdfReplaces[ie] = txsP1b[ie - 2].GetSaveValue().Trim();
            }
            // pdfmsame is updated before SaveCfgAppUseDay runs, so it changes even when the
            // database write fails.
            GlobalState.pdfmsame = false;
            if (s4 == "1") GlobalState.pdfmsame = true;
            // s9 follows the pdfReplaces order: [0] and [1] from txsP1[1] and [2], [2] to [6] from
            // txsP1b[0] to [4]. Each value is trimmed.
            string[] s9 = new string[7] { txsP1[1].GetSaveValue().Trim(), txsP1[2].GetSaveValue().Trim(),
                                        txsP1b[0].GetSaveValue().Trim(),txsP1b[1].GetSaveValue().Trim(),
                                        txsP1b[2].GetSaveValue().Trim(),txsP1b[3].GetSaveValue().Trim(),
                                        txsP1b[4].GetSaveValue().Trim()
                                        };
            // Each non-empty word must differ from the literal default term and from the six other
            // words. Empty entries may repeat. Example: "A" in s9[0] and "A" in s9[3] is rejected,
            // while two empty boxes pass. At most 7×6 comparisons are made.
            for (int i=0;i<7; i++)
            {
                if (s9[i] != "")
                {
                    if (s9[i] == "管理費(含清潔費)")
                    {
                        FormAlert.Show("替代用詞不可重覆!!", true);
                        return;
                    }
                    for (int j = 0; j < 7; j++)
                    {
                        if (i == j) continue;
                        if (s9[i] == s9[j])
                        {
                            FormAlert.Show("替代用詞不可重覆!!", true);
                            return;
                        }
                    }
                }
               
            }
            // The toggle strings, month count, replacement words and year display code are passed
            // together; a negative return means the save failed.
            var rr = SqliteFunc.SaveCfgAppUseDay( s1,
                s2, s3, s4,
                s7, s8,
                s9, s20, s21, s22, s23, s24, s25, s26);
            if (rr < 0)
            {
                FormAlert.Show("作帳選項 存檔失敗!!", true);
            }
            else
            {
                // Only after a successful write are these globals refreshed:
                // pdforShowSoidAndOtherSum (toggle 10), pdforShowInoSum (toggle 11),
                // pdforShowYearIO ("0", "1" or "2"), cfgapp[9] and pdfkomu (toggle 17).
                if (s20 == "1")
                {
                    GlobalState.pdforShowSoidAndOtherSum = true;
                }
                else
                {
                    GlobalState.pdforShowSoidAndOtherSum = false;
                }
                if (s21 == "1")
                {
                    GlobalState.pdforShowInoSum = true;
                }
                else
                {
                    GlobalState.pdforShowInoSum = false;
                }
                if (s22 == "1")
                {
                    GlobalState.pdforShowYearIO = s22;
                }
                else
                {
                    GlobalState.pdforShowYearIO = s22;
                }

                // cfgapp[9] takes toggle 2's state, which drives the monthly/daily label in
                // HmtlMake and the toggle choice in P1Show.
                GlobalState.cfgapp[9] = s1;
                if (s23 == "1")
                {
                    GlobalState.pdfkomu = true;
                }
                else
                {
                    GlobalState.pdfkomu = false;
                }

                panel1.Location = new System.Drawing.Point(10000, 0);
                // FormInComeMain.SSettleModeCfg is called after the globals above change and
                // before the page is rebuilt.
                FormInComeMain.SSettleModeCfg();

                UpdateHtml();
            }
        }
        /// <summary>
        /// Saves the signature title. Empty text is refused with the panel left open. On success it
        /// reloads the whole cfgapp array from SQLite, not just entry 11, then hides panel3 and
        /// re-renders the page.
        /// </summary>
        private void SaveP3()
        {
            string txt1 = txsP3[FormCfgReport_TXP30].Text;
            if (txt1.Length == 0)
            {
                FormAlert.Show("報表簽章欄位職稱 不可空白!!", true);
            }
            else
            {
                var rt = SqliteFunc.SaveCfgAppRTitle(txt1);
                if (rt < 0)
                {
                    FormAlert.Show("報表簽章欄位職稱 存檔錯誤!!", true);
                }
                else
                {
                    // Reloading with GetCfgApp replaces every cfgapp entry with the stored values,
                    // including cfgapp[9] and cfgapp[12].
                    GlobalState.cfgapp = SqliteFunc.GetCfgApp();
                    panel3.Location = new System.Drawing.Point(10000, 0);
                    UpdateHtml();
                }
            }
        }
        /// <summary>
        /// Saves the note editor's text with SaveReportYearIONote and hides panelNote. The result
        /// of the save is not checked, and GlobalState.pdforAccoutNote, which case 14 reloads from,
        /// is not changed here.
        /// </summary>
        private void SavePNote()
        {
            var s1 = txsP1[3].GetSaveValue();
            SqliteFunc.SaveReportYearIONote(s1);
            panelNote.Location = new Point(10000, 0);
        }
        #endregion
    }
}
