/*
 * Handles the form's workbook and step-page work: it stores a blank payment template, lists and
 * deletes past payment batches, exports and imports the household code sheet through NPOI, and
 * builds the step page shown in the WebView2 control. HmtlMake produces the page as one string.
 * UpdateHtml loads it only after the WebView2 initialization handler has set initOk, and the
 * page's buttons call back through the host object registered as HtmlCall. Xls711Down only enables
 * a timer whose tick runs Xls711DownRun, and the xlsDowning flag makes a second run return at once
 * while one is in progress. UploadEmpty refreshes the page afterward so the step-four status
 * matches the files on disk.
 */
using Microsoft.Web.WebView2.Core;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class Form711 : Form
    {
        /// <summary>
        /// True when either the .xls or the .xlsx template path exists. Both paths are checked
        /// because UploadEmpty keeps only the format that was uploaded last.
        /// </summary>
        private bool IsUploadEmptyPay()
        {
            bool ok = false;
            if (File.Exists(GlobalState.EXCELEmpty)) ok = true;
            if (File.Exists(GlobalState.EXCELEmptyX)) ok = true;
            return ok;
        }

        private void UploadEmpty()
        {
            string filepath;

            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                filepath = openFileDialog.FileName;

                string type="";
                // The extension comparison is exact and case-sensitive, so a name ending in
                // ".XLSX" leaves type empty and is rejected as unsupported.
                if (Path.GetExtension(filepath) == ".xls")
                {
                    type = GlobalState.EXCELEmpty;
                }
                else if (Path.GetExtension(filepath) == ".xlsx")
                {
                    type = GlobalState.EXCELEmptyX;
                }

                if (type.Length == 0)
                {
                    FormAlert.Show("不支援的檔案格式!!", true);
                    return;
                }

                // Both fixed paths are cleared before the copy so only one format remains on disk;
                // File.Delete does not throw when a path is absent.
                File.Delete(GlobalState.EXCELEmpty);
                File.Delete(GlobalState.EXCELEmptyX);
                File.Copy(filepath, type);

                FormAlert.Show("上傳空白表單完成", true);
            }

            // This runs even when the dialog is cancelled, so the read-only status box reports
            // whatever is currently stored.
            if (IsUploadEmptyPay() == true)
            {
                txsB5[53].SetValueAndReadOnly("上傳完成");
            }
            else
            {
                txsB5[53].SetValueAndReadOnly("未上傳檔案");
            }

            // The step page is rebuilt because its step-four status depends on IsUploadEmptyPay.
            UpdateHtml();
        }

        private void LastPayShow()
        {           

            // The list is filled before panelB9 is moved to a fixed spot and brought in front of
            // the other controls.
            LastPayDelListRefresh();

            panelB9.Location = new Point(609, 326);
            panelB9.BringToFront();
        }

        /// <summary>
        /// Rebuilds the delete list of up to five payment batches. Every slot is first cleared and
        /// its button hidden. Then each log row with a non-empty payment month (column 3) fills the
        /// slot that matches its position in the result. Buttons 3 to 7 belong to slots 0 to 4.
        /// </summary>
        private void LastPayDelListRefresh()
        {
            for (int i = 0; i < 5; i++)
            {
                bnsB9[3 + i].Visible = false;
                txsB9[i].SetValueAndReadOnly("");
            }

            List<string[]> db = SqliteFunc.GetSMPayMakeLog(false);

            int j = 0;
            foreach (string[] arp in db)
            {
                // j still advances for skipped rows. For example, if the second row has an empty
                // month, slot 1 stays blank and the third row goes to slot 2.
                if (arp[3].Length > 0)
                {
                    txsB9[j].SetValueAndReadOnly(arp[3]);
                    bnsB9[3 + j].Visible = true;
                    string mg = "產生日期:" + arp[0];
                    mg += "\r\n繳費年月" + arp[3];
                    if (arp[4].Length > 0) mg += "\r\n備註:" + arp[4];
                    mg += "\r\n確定要要刪除?";

                    // BnDelAcc reads this pair back: element 0 is the confirmation text and
                    // element 1 is the batch id taken from column 5.
                    string[] arpx = { mg, arp[5] };
                    bnsB9[3 + j].SetArp(arpx);
                }
                j++;
            }
        }

        /// <summary>
        /// Deletes the batch shown in slot n once the user confirms the message stored on its
        /// button. The batch is refused when any of its entries are already paid. The list is
        /// redrawn only when SmDelPno reports a count above zero.
        /// </summary>
        private void BnDelAcc(int n)
        {
            string[] arp = bnsB9[3 + n].GetArp();
            // The id is converted before the prompt, so a non-numeric value does not stop the
            // confirmation from appearing.
            int np = SqlFunc.GetNumIntNoErr(arp[1]);
            if (FormAlert.Show(arp[0], false) == DialogResult.No) return;

            int c = SqliteFunc.GetSMPayListPayedCount(np);
            if (c > 0)
            {
                FormAlert.Show("該筆資料有 " + c.ToString() + " 筆，已經付款不可刪除!!", true);
                return;
            }

            int cz = SqliteFunc.SmDelPno(np);
            if (cz > 0)
            {
                FormAlert.Show("刪除完成‧", true);
                LastPayDelListRefresh();
            }
            else
            {
                FormAlert.Show("刪除失敗!!!", true);
            }
        }

        public void Xls711Down()
        {
            // Only enables the timer; the export dialog and file work run later from Ter_Tick.
            timerForXlsDown.Enabled = true;
        }

        private void Ter_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so each Xls711Down call produces exactly one export, not
            // one per interval.
            timerForXlsDown.Enabled = false;
            Xls711DownRun();
        }

        /// <summary>
        /// Copies the template workbook from the raw Excel root to a path the user picks, fills its
        /// first sheet from SqliteFunc.GetXlsData711, and writes it back to the same path. Each
        /// early return clears xlsDowning so that a later call can run again.
        /// </summary>
        public void Xls711DownRun()
        {
            if (xlsDowning) return;
            xlsDowning = true;

            string dbfile = GlobalState.EXCELRootRaw + "711.xlsx";
            string filepath = "";

            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog() // 建立 SaveFileDialog 物件
                {
                    FileName = "住戶超商編號.xlsx",
                    Title = "選擇存檔位置"
                };
                if (saveFileDialog.ShowDialog() == DialogResult.OK) // 若使用者按下 OK
                {
                    filepath = saveFileDialog.FileName;
                }
                else
                {
                    xlsDowning = false;
                    return;
                }

                // Any existing file at the chosen path is removed before the template is copied
                // over it. If the template is missing, the copy throws and the catch below reports
                // it.
                File.Delete(filepath);
                File.Copy(dbfile, filepath);
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError(ex.Message, 711);
                FormAlert.Show("範本檔案不存在!!", true);
                xlsDowning = false;
                return;
            }


            IWorkbook xlsTemp;

            using (var fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                // The reader is chosen from the template path's extension. That path ends in
                // ".xlsx", so the XSSF branch is the one taken.
                if (Path.GetExtension(dbfile) == ".xls")
                {
                    xlsTemp = new HSSFWorkbook(fs);
                }
                else if (Path.GetExtension(dbfile) == ".xlsx")
                {
                    xlsTemp = new XSSFWorkbook(fs);
                }
                else
                {
                    FormAlert.Show("不支援的檔案格式!!", true);
                    xlsDowning = false;
                    return;
                }
            }

            ISheet sheet;
            //讀取第一個工作頁
            try
            {
                sheet = xlsTemp.GetSheetAt(0);
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError(ex.Message, 711);
                FormAlert.Show("工作頁範本讀取異常!!", true);
                xlsDowning = false;
                return;
            }

            try
            {

                List<string[]> db = SqliteFunc.GetXlsData711();

                // Row 0 of the template is kept as its header. Records fill rows from index 1 on,
                // columns 0 to 5, so three records land in rows 1, 2 and 3.
                int row = 1;
                foreach (string[] arp in db)
                {
                    for (int i = 0; i < 6; i++) NPOIFunc.PutCell(sheet, row, i, arp[i]);
                    row++;
                }

                // FileMode.Create truncates the copied file, so the in-memory workbook replaces it
                // completely; the read stream was already closed by the earlier using block.
                using (FileStream file = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                {
                    xlsTemp.Write(file);
                }
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError(ex.Message, 711);
                FormAlert.Show("下載失敗或取消!!", true);
                xlsDowning = false;
            }

            xlsDowning = false;
        }


        /// <summary>
        /// Imports household codes from a workbook the user picks, after warning that existing
        /// codes will be overwritten. Rows 1 to LastRowNum are read six cells each. The first
        /// column is swapped for the index returned by CheckHhnAndGetIdx, and all rows go to
        /// Xls711Upload in one call.
        /// </summary>
        public void Xls711Up()
        {
            if (FormAlert.Show("本次作業將覆蓋原先建立的 超商編號 資料，確定要繼續上傳資料嗎?", false) == DialogResult.No)
            {
                return;
            }


            string filepath;

            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                filepath = openFileDialog.FileName;
            }
            else
            {
                return;
            }

            // A locked file stops the import with a message before any stream is opened.
            if (NPOIFunc.IsFileLocked(filepath))
            {
                FormAlert.Show("該檔案開啟中!!請先關閉", true);
                FormAlert.Show("該檔案開啟中!!請先關閉", true);
                return;
            }


            IWorkbook xlsTemp;

            using (var fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                // As in UploadEmpty, only the exact lowercase extensions are accepted.
                if (Path.GetExtension(filepath) == ".xls")
                {
                    xlsTemp = new HSSFWorkbook(fs);
                }
                else if (Path.GetExtension(filepath) == ".xlsx")
                {
                    xlsTemp = new XSSFWorkbook(fs);
                }
                else
                {
                    FormAlert.Show("不支援的檔案格式!!", true);
                    return;
                }
            }

            ISheet sheet;
            //讀取第一個工作頁
            try
            {
                sheet = xlsTemp.GetSheetAt(0);

            }
            catch (Exception ex)
            {
                ErrorFunc.LogError(ex.Message, 711);
                FormAlert.Show("工作頁第一頁無資料!!", true);
                return;
            }


            // LastRowNum is a zero-based, inclusive index, which is why the loop uses <=. A header
            // row plus two data rows gives 2.
            int rows = sheet.LastRowNum; //總行數

            List<string[]> ok = new List<string[]>();
            List<string> check = new List<string>();

            int startRow = 1;
            for (int i = startRow; i <= rows; i++)
            {
                string[] arp = new string[6];
                for (int j = 0; j < arp.Length; j++)
                {
                    arp[j] = NPOIFunc.GetCell(sheet, i, j);
                }

                // A blank first cell skips the row without adding to the duplicate list, so empty
                // lines between data rows are allowed.
                if (arp[0].Length == 0) continue;

                // The message uses the zero-based sheet index i, so the first data row below the
                // header is reported as 1.
                if (check.Contains(arp[0]))
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的戶號重覆《 " + arp[0] + " 》錯誤!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                check.Add(arp[0]);

                // A negative index means the household number was not found. Nothing has been
                // written at this point, so returning leaves the stored codes unchanged.
                int hhidx = SqliteFunc.CheckHhnAndGetIdx(arp[0]);
                if (hhidx < 0)
                {
                    FormAlert.Show("第 " + i.ToString() + "筆資料的戶號《 " + arp[0] + " 》不存在!! \r\n請先修正文件後重新上傳‧", true);
                    return;
                }
                arp[0] = hhidx.ToString();


                ok.Add(arp);
            }

            // A sheet that has only a header, or only blank first cells, uploads nothing.
            if (ok.Count == 0)
            {
                FormAlert.Show("總戶數為零，資料有錯!!", true);
                return;
            }

            // Only a negative result is treated as failure. The success message counts ok.Count,
            // not t.
            int t = SqliteFunc.Xls711Upload(ok);

            if (t < 0)
            {
                FormAlert.Show("上傳失敗，資料有錯!!", true);
                return;
            }

            string mg = "超商編號 上傳作業完成\r\n共計戶號 " + ok.Count.ToString() + " 筆";
            FormAlert.ShowMsg(mg, true);
        }


        /// <summary>
        /// Returns until the WebView2 core is ready, because CoreWebView2 is used directly. Each
        /// call registers a new HtmlCall object and maps the virtual host "talmerio" to the HTML
        /// root folder, so the page's relative img/ paths resolve through its base href. The page
        /// is then replaced with freshly generated markup.
        /// </summary>
        public void UpdateHtml()
        {
            if (!initOk) return;

            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());

            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "talmerio", GlobalState.HtmlPathRoot,
                CoreWebView2HostResourceAccessKind.Allow);

            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        /// <summary>
        /// Builds the whole step page as one string: a head with a base href and styles, a table
        /// with one row per setup step, and a script block. Each step row shows a status cell and
        /// an image button. Each button awaits a method on the HtmlCall host object, and sp(n)
        /// passes its step number to Form711Cfg. The hover handlers swap the image suffix _1 for _2
        /// and back.
        /// </summary>
        private string HmtlMake()
        {
            string htmlx = HtmlFunc.GetHtml();

            htmlx += "<head><base href='http://talmerio' target='_blank'>";
            htmlx += "<style>";
            htmlx += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            htmlx += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            htmlx += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            htmlx += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}";
            htmlx += ".updn{color:#d43a7f;font-size:18pt;font-weight: bold;background-color:#F0f0f0;}";
            htmlx += ".main{color:#175160;font-size:20pt;text-align:left;font-weight: bold;}";
            htmlx += ".sub{color:#3b9a6c;font-size:16pt;font-weight: bold;text-align:left;}";
            htmlx += ".hc{color:#1A7690;font-size:16pt;font-weight: bold;text-align:center}";
            htmlx += ".note{color:#1A7690;font-size:16pt;font-weight: bold;text-align:left}";
            htmlx += "</style>";
            htmlx += "</head>";
            htmlx += "<body class=bodyset>";
            htmlx += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            htmlx += "<table border=0 width=100% style='background-color:#fff;margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";

            // nums[0] to nums[2] drive steps one to three: zero shows the not-set label, and any
            // other value shows the set label.
            int[] nums = SqliteFunc.GetCfgSM();

            htmlx += "<tr><td class=main width=350px>步驟一、設定超商編號</td><td> </td><td><table border=1 width=200px class=cb><tr><td class=hc>";
            if (nums[0] == 0) htmlx += "未設定"; else htmlx += "已設定";
            htmlx += "</td></tr></table></td>";
            htmlx += "<td align=right width=250px><img src=\"img/bill_a1_1.png\" onclick=\"sp(1);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";

            htmlx += "<tr><td colspan=9></td></tr><tr><td colspan=9><p class=barh>&nbsp;</p></td></tr><tr><td colspan=9></td></tr>";


            htmlx += "<tr><td class=main width=350px>步驟二、收入統計表設定<br><font class=sub>實際匯入銀行資料</font></td><td> </td><td><table border=1 width=200px class=cb><tr><td class=hc>";
            if (nums[1] == 0) htmlx += "未設定"; else htmlx += "已設定";
            htmlx += "</td></tr></table></td>";
            htmlx += "<td align=right width=350px><img src=\"img/bill_a1_1.png\" onclick=\"sp(3);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";

            htmlx += "<tr><td colspan=9></td></tr><tr><td colspan=9><p class=barh>&nbsp;</p></td></tr><tr><td colspan=9></td></tr>";

            htmlx += "<tr><td class=main width=250px>步驟三、繳款清冊報表設定<br><font class=sub>住戶繳費至超商資料</font></td><td> </td><td><table border=1 width=200px class=cb><tr><td class=hc>";
            if (nums[2] == 0) htmlx += "未設定"; else htmlx += "已設定";
            htmlx += "</td></tr></table></td>";
            htmlx += "<td align=right width=350px><img src=\"img/bill_a1_1.png\" onclick=\"sp(4);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";

            htmlx += "<tr><td colspan=9></td></tr><tr><td colspan=9><p class=barh>&nbsp;</p></td></tr><tr><td colspan=9></td></tr>";



            htmlx += "<tr><td class=main width=250px>步驟四、繳費單輸出設定</td><td> </td><td><table border=1 width=200px class=cb><tr><td class=hc>";
            // Step four counts as set only when a template file exists and nums[3] is exactly 1, a
            // stricter test than the zero check used for the first three steps.
            if (IsUploadEmptyPay() == true && nums[3] == 1) htmlx += "已設定"; else htmlx += "未設定";
            htmlx += "</td></tr></table></td>";
            htmlx += "<td align=right width=350px><img src=\"img/bill_a1_1.png\" onclick=\"sp(5);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";
            htmlx += "<tr><td class=main width=250px>繳費單批次</td><td> </td><td></td><td align=right width=350px><img src=\"img/bill_a1_1.png\" onclick=\"sp(9);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";


            string[] tmx = SqliteFunc.GetSM711();
            string fsz = "合作金庫";
            // Only tmx[0] equal to "2" selects the second label; every other value shows the
            // first.
            if (tmx[0] == "2") fsz = "智生活";

            htmlx += "<tr><td class=main width=250px>超商設定選項</td><td> </td><td><table border=1 width=200px class=cb><tr><td class=hc>";
            htmlx += fsz;
            htmlx += "</td></tr></table></td>";
            htmlx += "<td align=right width=350px><img src=\"img/bill_a1_1.png\" onclick=\"sp(711);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";


            htmlx += "<tr><td class=main width=250px>備份說明</td><td> </td><td><table border=1 width=200px class=cb><tr><td class=note>";
            string[] arpx = SqliteFunc.GetSM6();
            htmlx += SqlFunc.TextBoxToHtmlBR(arpx[1]);
            htmlx += "</td></tr></table></td>";
            htmlx += "<td align=right width=250px><img src=\"img/bill_a2_1.png\" onclick=\"spw();\"  onmouseover=\"cf2.call(this)\" onmouseout=\"rf2.call(this)\">&nbsp;<img src=\"img/bill_a1_1.png\" onclick=\"sp(6);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">&nbsp;</td></tr>";


            htmlx += "<tr><td class=updn width=450px colspan=3>使用文件快速建立超商編號</td>";
            htmlx += "<td style=\"bold;background-color:#F0f0f0;\" align=right width=250px><img src=\"img/task_b3_1.png\" onclick=\"sp711dn();\"  onmouseover=\"cf4.call(this)\" onmouseout=\"rf4.call(this)\">&nbsp;";
            htmlx += "<img src=\"img/task_b4_1.png\" onclick=\"sp711up();\"  onmouseover=\"cf5.call(this)\" onmouseout=\"rf5.call(this)\">&nbsp;</td></tr>";


            htmlx += "</table>";
            htmlx += "</td></tr>";
            htmlx += "</table>";


            // Host object methods are reached through window.chrome.webview.hostObjects as
            // asynchronous proxies, so each button's handler awaits its call.
            htmlx += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmlx += "await hobj.Form711Cfg(n);";
            htmlx += "}";

            htmlx += "async function spw(){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmlx += "await hobj.Form711ShowWeb();";
            htmlx += "}";

            htmlx += "async function sp711dn(){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmlx += "await hobj.Xls711Down();";
            htmlx += "}";
            htmlx += "async function sp711up(){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmlx += "await hobj.Xls711Up();";
            htmlx += "}";

            htmlx += "function rf(){this.setAttribute('src', 'img/bill_a1_1.png');}";
            htmlx += "function cf(){this.setAttribute('src','img/bill_a1_2.png');}";
            htmlx += "function df(){this.setAttribute('src','img/bill_a1_3.png');}";
            htmlx += "function rf2(){this.setAttribute('src', 'img/bill_a2_1.png');}";
            htmlx += "function cf2(){this.setAttribute('src','img/bill_a2_2.png');}";
            htmlx += "function df2(){this.setAttribute('src','img/bill_a2_3.png');}";
            htmlx += "function rf3(){this.setAttribute('src', 'img/bill_a10_1.png');}";
            htmlx += "function cf3(){this.setAttribute('src','img/bill_a10_2.png');}";
            htmlx += "function df3(){this.setAttribute('src','img/bill_a10_3.png');}";
            htmlx += "function rf4(){this.setAttribute('src', 'img/task_b3_1.png');}";
            htmlx += "function cf4(){this.setAttribute('src','img/task_b3_2.png');}";
            htmlx += "function df4(){this.setAttribute('src','img/task_b3_3.png');}";
            htmlx += "function rf5(){this.setAttribute('src', 'img/task_b4_1.png');}";
            htmlx += "function cf5(){this.setAttribute('src','img/task_b4_2.png');}";
            htmlx += "function df5(){this.setAttribute('src','img/task_b4_3.png');}";

            // The shared script pieces are appended inside the same script element, before it is
            // closed.
            htmlx += HtmlFunc.GetScriptBind();
            htmlx += HtmlFunc.GetScriptImgBn();
            htmlx += "</script>";
            htmlx += "</body></html>";

            return htmlx;
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // A failed initialization leaves initOk false, so every later UpdateHtml call returns
            // without touching the control.
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        /// <summary>
        /// Releases the designer components when disposing, then lets the base Form release the
        /// rest.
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
        /// Lays out a borderless 1920 by 900 form. A 1020 by 900 WebView2 panel sits at x 460, and
        /// eleven 200 by 100 image panels sit in two columns at x 25 and x 240. panelB9 starts at
        /// (240, 516) until LastPayShow moves it. Wiring CoreWebView2InitializationCompleted here
        /// is what later sets initOk.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelB9 = new System.Windows.Forms.Panel();
            this.panelB8 = new System.Windows.Forms.Panel();
            this.panelB7 = new System.Windows.Forms.Panel();
            this.panelB6 = new System.Windows.Forms.Panel();
            this.panelB5 = new System.Windows.Forms.Panel();
            this.panelB4 = new System.Windows.Forms.Panel();
            this.panelB3 = new System.Windows.Forms.Panel();
            this.panelB2 = new System.Windows.Forms.Panel();
            this.panelB1 = new System.Windows.Forms.Panel();
            this.panelB10 = new System.Windows.Forms.Panel();
            this.panelB711 = new System.Windows.Forms.Panel();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new System.Drawing.Point(460, 0);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(1020, 900);
            this.panelWeb.TabIndex = 0;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.CreationProperties = null;
            this.wv1.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wv1.Location = new System.Drawing.Point(0, 0);
            this.wv1.Name = "wv1";
            this.wv1.Size = new System.Drawing.Size(1020, 900);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // panelB9
            // 
            this.panelB9.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back9;
            this.panelB9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB9.Location = new System.Drawing.Point(240, 516);
            this.panelB9.Name = "panelB9";
            this.panelB9.Size = new System.Drawing.Size(200, 100);
            this.panelB9.TabIndex = 9;
            // 
            // panelB8
            // 
            this.panelB8.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back8;
            this.panelB8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB8.Location = new System.Drawing.Point(240, 398);
            this.panelB8.Name = "panelB8";
            this.panelB8.Size = new System.Drawing.Size(200, 100);
            this.panelB8.TabIndex = 8;
            // 
            // panelB7
            // 
            this.panelB7.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back7;
            this.panelB7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB7.Location = new System.Drawing.Point(240, 271);
            this.panelB7.Name = "panelB7";
            this.panelB7.Size = new System.Drawing.Size(200, 100);
            this.panelB7.TabIndex = 7;
            // 
            // panelB6
            // 
            this.panelB6.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back6;
            this.panelB6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB6.Location = new System.Drawing.Point(240, 152);
            this.panelB6.Name = "panelB6";
            this.panelB6.Size = new System.Drawing.Size(200, 100);
            this.panelB6.TabIndex = 6;
            // 
            // panelB5
            // 
            this.panelB5.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back5;
            this.panelB5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB5.Location = new System.Drawing.Point(240, 34);
            this.panelB5.Name = "panelB5";
            this.panelB5.Size = new System.Drawing.Size(200, 100);
            this.panelB5.TabIndex = 5;
            // 
            // panelB4
            // 
            this.panelB4.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back4;
            this.panelB4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB4.Location = new System.Drawing.Point(25, 398);
            this.panelB4.Name = "panelB4";
            this.panelB4.Size = new System.Drawing.Size(200, 100);
            this.panelB4.TabIndex = 4;
            // 
            // panelB3
            // 
            this.panelB3.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back3;
            this.panelB3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB3.Location = new System.Drawing.Point(25, 271);
            this.panelB3.Name = "panelB3";
            this.panelB3.Size = new System.Drawing.Size(200, 100);
            this.panelB3.TabIndex = 3;
            // 
            // panelB2
            // 
            this.panelB2.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back2;
            this.panelB2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB2.Location = new System.Drawing.Point(25, 152);
            this.panelB2.Name = "panelB2";
            this.panelB2.Size = new System.Drawing.Size(200, 100);
            this.panelB2.TabIndex = 2;
            // 
            // panelB1
            // 
            this.panelB1.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back1;
            this.panelB1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB1.Location = new System.Drawing.Point(25, 34);
            this.panelB1.Name = "panelB1";
            this.panelB1.Size = new System.Drawing.Size(200, 100);
            this.panelB1.TabIndex = 1;
            // 
            // panelB10
            // 
            this.panelB10.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back10;
            this.panelB10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB10.Location = new System.Drawing.Point(240, 635);
            this.panelB10.Name = "panelB10";
            this.panelB10.Size = new System.Drawing.Size(200, 100);
            this.panelB10.TabIndex = 10;
            // 
            // panelB711
            // 
            this.panelB711.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back13;
            this.panelB711.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelB711.Location = new System.Drawing.Point(25, 516);
            this.panelB711.Name = "panelB711";
            this.panelB711.Size = new System.Drawing.Size(200, 100);
            this.panelB711.TabIndex = 10;

            // Form711 - Form Configuration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(202, 201, 201);
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelB711);
            this.Controls.Add(this.panelB10);
            this.Controls.Add(this.panelB9);
            this.Controls.Add(this.panelB8);
            this.Controls.Add(this.panelB7);
            this.Controls.Add(this.panelB6);
            this.Controls.Add(this.panelB5);
            this.Controls.Add(this.panelB4);
            this.Controls.Add(this.panelB3);
            this.Controls.Add(this.panelB2);
            this.Controls.Add(this.panelB1);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "Form711";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form711";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
