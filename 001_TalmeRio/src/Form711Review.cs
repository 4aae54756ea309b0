/*
 * Shows the pending write-off (銷帳) records in a WebView2 panel as generated HTML, with a read-only
 * message box and one confirm button, as a single shared instance in `Core`. `ShowWindow` creates
 * the form on first use and calls `PreviewAcc`, which loads the latest result and stores
 * `isPayList` and `pnoi`. Every later step reads those two fields, so `PreviewAcc` must run first.
 * The page's scripts call the `HtmlCall` host object, and the static entry points `FixOK`,
 * `BnBackHde` and `BnBackHdeYes` reach the instance. After each action `SM4ReviewCheck(pnoi)`
 * counts the remaining records, and a count of 0 ends the run through `FinAcc`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class Form711Review : Form
    {
        // 此視窗直接給acc方法叫用
        public static Form711Review Core = null;

        // 此視窗自身用的元件
        // ImgBn 為自行繪製元件
        private ImgBn[] bnsMain;

        // P1分頁 TextBox
        // 以txsP1[欄位號碼] 代表
        private TextBoxPro[] txsP1;

        // 全域變數
        private int needAccNums = 0;

        // html是否可以使用的旗號
        private bool initOk = false;

        // 是否為 繳款單銷帳處理清單中的呼叫
        private bool isPayList;

        // 統計表上傳銷帳和繳款銷帳用的key
        private int pnoi;

        /// <summary>
        /// The order matters: `InitializeComponent` must create `wv1` before it is used. `Core` is
        /// set here, so the static entry points also work when the form is built directly rather
        /// than through `ShowWindow`.
        /// </summary>
        public Form711Review()
        {
            InitializeComponent();

            MdiParent = FormMain.Core;

            // This is not awaited. Until the completion handler sets `initOk`, `UpdateHtml`
            // returns without rendering, and the handler then renders once the browser is ready.
            wv1.EnsureCoreWebView2Async(null);

            Core = this;

            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();

            // 主按鈕
            bnsMain = new ImgBn[1];
            // The shared button registry is cleared before this form's button is added. The button
            // is then registered, its images are loaded from `21sm.zip` and its pointers are set
            // up, in that order.
            ResBox.Clear();
            bnsMain[0] = new ImgBn("hint_a1", new Size(130, 40), new Point(290, 378));

            // 共用圖片按鈕製作
            for (int i = 0; i < 1; i++)
            {
                Controls.Add(bnsMain[i]);
                // The index string is passed back as `t` to `BnMainAcc`, where index 0 runs
                // `BnYes`.
                bnsMain[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
                bnsMain[i].BackColor = Color.Transparent;
            }

            // 讀取主按鈕壓縮檔
            ResBox.ImgBnRun("21sm.zip");

            // 共用圖片按鈕Mouse pointer初始化
            ResBox.ImgBnInit();

            // 共用輸入框
            txsP1 = new TextBoxPro[1];
            // This box shows `items[1]` from `PreviewAcc`, set read-only there.
            txsP1[0] = ToolUI.MakeTextBoxPro(new Size(500, 120), new Point(105, 252), Color.FromArgb(255, 73, 83, 108), Color.FromArgb(255, 218, 218, 218), 14, 1, true, true, 2, 1000, 0, 0);
            Controls.Add(txsP1[0].txtBox);

            // 共用輸入框初始化
            txsP1[0].Init(0, "", KeyPressType.All, false, false);
        }

        public void CloseAll()
        {
            Hide();
        }

        // 銷帳時指定計算結果 fix按鈕處理
        // For JS傳值
        public static void FixOK()
        {
            // If the form was never created, this does nothing.
            if (Form711Review.Core != null) Form711Review.Core.ForFixOK();
        }

        /// <summary>
        /// `SM4ReviewCheck` returns how many records still need handling for key `pnoi`. At 0 the
        /// run ends; otherwise the page is rebuilt so handled rows disappear.
        /// </summary>
        public void ForFixOK()
        {
            // 回傳還需銷帳的筆數，所有筆數都處理完畢時，回傳值會0
            int x = SqliteFunc.SM4ReviewCheck(pnoi);

            if (x == 0)
            {
                FinAcc();
            }
            else
            {
                UpdateHtml();
            }
        }


        // 顯示視窗主函式，回傳是否有待處理的銷帳任務
        public static bool ShowWindow(bool isp = true)
        {
            // Later calls reuse the same instance, so `PreviewAcc` overwrites the `isPayList` and
            // `pnoi` left by any earlier run.
            if (Form711Review.Core == null) Form711Review.Core = new Form711Review();

            bool x = Form711Review.Core.PreviewAcc(isp);
            // When nothing is pending, `PreviewAcc` has already called `FinAcc`, so the window is
            // not shown.
            if (!x) return false;

            Form711Review.Core.Location = new Point(605, 320);

            Form711Review.Core.Show();
            Form711Review.Core.BringToFront();

            return x;
        }

        // 檢查是否還有未處理完的任務
        public static bool CheckUploadTaskFin(bool isPayList = true)
        {
            // `items[0]` is read as a count. The method returns true when it is above zero, that
            // is, while records are still pending.
            string[] items = SqliteFunc.SM4GetPayListLastResult(isPayList);
            if (SqlFunc.GetNumIntNoErr(items[0]) > 0) return true;
            return false;
        }

        public static void BnBackHde(int n)
        {
            // `Core` must already exist, through `ShowWindow` or the constructor.
            Core.BackHdeAcc(n);
        }

        public void BackHdeAcc(int n)
        {
            // Answering No returns before any database change.
            if (FormAlert.Show("確定要退絀額嗎?", false) == DialogResult.No)
            {
                return;
            }

            // A positive result means the database step succeeded. The page is refreshed first,
            // then the remaining count decides whether the run ends.
            int isOk = SqliteFunc.SM4ReviewBackHde(n);
            if (isOk > 0)
            {
                SUpdateHtml();

                // 回傳還需銷帳的筆數，所有筆數都處理完畢時才會關閉此視窗
                int x = SqliteFunc.SM4ReviewCheck(pnoi);

                if (x == 0)
                {
                    FinAcc();
                }
            }
            else
            {
                FormAlert.Show("失敗!!", true);
            }
        }

        public static void BnBackHdeYes(int n)
        {
            Core.BackHdeAccYes(n);
        }

        public void BackHdeAccYes(int n)
        {

            if (FormAlert.Show("確定要退絀額嗎?", false) == DialogResult.No)
            {
                return;
            }

            int isOk = SqliteFunc.SM4ReviewBackHdeYes(n);
            if(isOk > 0)
            {
                // Unlike `BackHdeAcc`, this variant also refreshes `FormInComeMain`'s page before
                // this one.
                FormInComeMain.SUpdateHtml(false);
                SUpdateHtml();

                // 回傳還需銷帳的筆數，所有筆數都處理完畢時才會關閉此視窗
                int x = SqliteFunc.SM4ReviewCheck(pnoi);

                if (x == 0)
                {
                    FinAcc();
                }
            }
            else
            {
                FormAlert.Show("失敗!!", true);
            }
        }

        // 撈取最新的待處理銷帳資料，沒有待處理資料時結束銷帳
        public bool PreviewAcc(bool isp = true)
        {
            // Stored for `FinAcc`, `HmtlMake` and the choice of script calls.
            isPayList = isp;

            // `items[0]` is the pending count, `items[1]` the text for the message box, and
            // `items[2]` the key kept in `pnoi`.
            string[] items = SqliteFunc.SM4GetPayListLastResult(isPayList);

            // For example, `items[0]` = "0" calls `FinAcc` and returns false, so `ShowWindow` does
            // not show the window.
            if (SqlFunc.GetNumIntNoErr(items[0]) == 0)
            {
                FinAcc();
                return false;
            }

            // The mask shown here is hidden again by `FinAcc` or `BnYes`.
            FormMask.ShowWindow(this);
            txsP1[0].SetValueAndReadOnly(items[1]);
            pnoi = SqlFunc.GetNumIntNoErr(items[2]);

            UpdateHtml();

            return true;
        }

        // 結束銷帳後的處理
        public void FinAcc()
        {
            // 繳款單銷帳
            if (isPayList)
            {
                // The pay-list path closes silently. The statistics path shows a completion alert
                // and refreshes `FormInComeMain`.
                Hide();
                FormMask.HideWindow();
            }
            // 統計表上傳銷帳
            else
            {
                FormAlert.Show("統計表上傳已處理完成!!", true);
                Hide();
                FormMask.HideWindow();
                FormInComeMain.SUpdateHtml(false);
            }
        }

        // 主BN全開方法
        private void BnMainAcc(string t, string arp)
        {
            // `t` is the index string registered with `SetEvent`.
            int n = Convert.ToInt32(t);
            switch (n)
            {
                case 0:
                    BnYes();
                    break;
            }
        }

        // 執行確認完成銷帳作業
        private void BnYes()
        {
            // `needAccNums` is the row count from the last rendered page, so the button closes
            // only when that page showed no records. If 2 rows were rendered, the alert is shown
            // instead.
            if (needAccNums == 0)
            {
                Hide();
                FormMask.HideWindow();
                // 按確定鈕就是視為全部已銷帳完畢
                // 離開視窗前再更新一次
                SqliteFunc.SM4ReviewCheck(pnoi);
                FormInComeMain.SUpdateHtml(false);

                // 繳款單銷帳
                if (isPayList)
                {
                    FormAlert.ShowMsg("(2)已更新繳款住戶繳至月份及絀額，(3)讀取報表檔案完成入帳。", true);
                }
            }
            else FormAlert.Show("尚有銷帳記錄未處理，請先處理完!!", true);
        }

        /*20230619 為了使到主視窗可以操縱網頁元件，開放更新表格內容 */
        public static void SUpdateHtml()
        {
            if (Core == null) return;
            Core.UpdateHtml();
        }

        // 產生html 更新銷帳記錄面板
        private void UpdateHtml()
        {
            // Before WebView2 initialization succeeds, rendering is skipped. The init handler
            // calls this again later.
            if (!initOk) return; // 瀏覽器是否可以使用

            // The host object is registered on every render. The page reaches it as
            // `window.chrome.webview.hostObjects.HtmlCall`.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());

            // This maps host "talmerio" to HtmlPathRoot, so the relative img/ paths resolve
            // through the base href.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, Microsoft.Web.WebView2.Core.CoreWebView2HostResourceAccessKind.Allow);

            // This replaces the whole page with the freshly built HTML.
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        // 製作網頁
        private string HmtlMake()
        {
            List<string[]> items = new List<string[]>();
            // 依銷帳類型取回還需銷帳的清單
            if (isPayList)
            {
                items = SqliteFunc.GetSMPayListReview(pnoi);
            }
            else
            {
                items = SqliteFunc.GetSMPayYesReview(pnoi);
            }

            // 記下還需銷帳的筆數
            needAccNums = items.Count;

            // The head, styles, body and scripts are appended to the prefix from
            // `HtmlFunc.GetHtml`.
            string html = HtmlFunc.GetHtml();

            // base-href是參考其他網址檔使用
            // target設定為_blank 原本按a按下網址後會開啟新的IE視窗，但因為此介面是在web2上面，所以會看不到，
            // 也無法按上一頁，所以這個設定是開啟新的Tab頁
            html += "<head><base href='http://talmerio' target='_blank'>";

            html += "<style>";
            // 捲軸顏色
            html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            html += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            html += ".hhn{color:#000000;font-size:20pt;text-align:center;font-weight: bold;}";
            html += ".cc{color:#5E97A5;font-size:12pt;text-align:center;font-weight: bold; background-color:#E8E8E8}";
            html += ".title{color:#FA860A;font-size:12pt;text-align:center;font-weight: bold;}";
            html += ".tsum{color:#FA860A;font-size:12pt;text-align:center;font-weight: bold;background-color:#E8E8E8}";
            html += ".arm{color:#505D60;font-size:12pt;text-align:center;font-weight: bold;background-color:#E8E8E8}";
            html += ".gold{color:red;font-size:12pt;text-align:center;font-weight: bold; background-color:#E8E8E8}";
            // 每筆記錄的底線及滑鼠移過的底色
            html += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += "</style>";
            html += "</head>";

            html += "<body class=bodyset oncontextmenu =\"return false\">";

            html += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            html += "<table border=0 width=100%>";
            html += "<tr><td>";
            // Each record becomes one nested table from `HtmlMakePanelOne`. With no records, only
            // the empty frame is produced.
            foreach (string[] arps in items)
            {
                html += HtmlMakePanelOne(arps);
            }
            html += "</table>";
            html += "</td></tr>";
            html += "</table>";

            // js程式部份有區分，繳款單銷帳、繳款銷帳
            if (isPayList)
            {
                // `spd(n)` and `sp(n)` receive a record key. Pay-list mode calls
                // `Form711ReviewBackHde`/`Form711ReviewFix`; the other mode calls the `Yes`
                // variants.
                html += "<script type=\"text/javascript\">async function spd(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
                html += "await hobj.Form711ReviewBackHde(n);";
                html += "}";
                html += "async function sp(n){var hobj = window.chrome.webview.hostObjects.HtmlCall; ";
                html += "await hobj.Form711ReviewFix(n);";
                html += "}";
            }
            else
            {
                html += "<script type=\"text/javascript\">async function spd(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
                html += "await hobj.Form711ReviewBackHdeYes(n);";
                html += "}";
                html += "async function sp(n){var hobj = window.chrome.webview.hostObjects.HtmlCall; ";
                html += "await hobj.Form711ReviewFixYes(n);";
                html += "}";
            }
            // Each pair swaps a button image on hover. They are called as `cf.call(this)`, so
            // `this` is the img element.
            html += "function rf(){this.setAttribute('src', 'img/bill_b7_1.png');}";
            html += "function cf(){this.setAttribute('src','img/bill_b7_2.png');}";

            html += "function rf2(){this.setAttribute('src', 'img/bill_b8_1.png');}";
            html += "function cf2(){this.setAttribute('src','img/bill_b8_2.png');}";

            // The shared helper scripts go inside the same script tag.
            html += HtmlFunc.GetScriptBind();
            html += HtmlFunc.GetScriptImgBn();
            html += "</script>";



            html += "</body></html>";

            return html;
        }

        // 製作明細資料包 arps為銷帳記錄資料庫所取回的每一筆記錄
        private string HtmlMakePanelOne(string[] arps)
        {
            // arps[0] key	arps[1] 項目名稱
            // arps[3] 大於0時輸出退絀額按鈕

            int i = SqlFunc.GetNumIntNoErr(arps[3]);
            // Each row is an outer cell with the `tdw` hover style, holding the optional back
            // button, the fix button and the item name.
            string html = "<table border=0 width=100%><tr><td  class=tdw>";
            html += "<table border=0 width=100%>";

            html += "<tr>";
            // For example, `arps[3]` = "5" gives the back button, while "0" or non-numeric text
            // gives an empty cell of the same width.
            if (i > 0)
            {
                html += "<td width=62px rowspan=2 align=right><img src=\"img/bill_b7_1.png\" onclick=\"spd(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";
            }
            else
            {
                html += "<td width=62px rowspan=2 align=right>&nbsp;</td>";
            }
            html += "<td width=62px rowspan=2 align=right><img src=\"img/bill_b8_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cf2.call(this)\" onmouseout=\"rf2.call(this)\"></td>";
            html += "</tr>";
            // The item name is HTML-encoded before display.
            html += "<tr><td>" + System.Net.WebUtility.HtmlEncode(arps[1]) + "</td>";
            html += "</tr>";

            html += "</table>";
            html += "</td></tr></table>";

            return html;
        }

        
        // 以下都是html及wv瀏覽器控制用的
        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure `initOk` stays false, so the page is never rendered.
            if (!e.IsSuccess) return;
            initOk = true;
            // `PreviewAcc` may already have run before the browser was ready, so the page is
            // rendered now.
            UpdateHtml();
        }
    }
}
