/*
 * Shows a list of company records in a WebView2 page, with image buttons on the right and a left
 * panel whose two entries choose which list query runs. The constructor starts WebView2
 * initialization without awaiting it, and nothing is rendered until the completion handler sets
 * initOk and calls UpdateHtml. Each render builds one HTML string from the rows returned by
 * SqliteFunc.GetComList(sqlType), registers an HtmlCall host object so a row's icon can call
 * FormComShow with that row's id, and navigates to the string. Other code can trigger a re-render
 * through the static Core instance via SUpdateHtml.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace TalmeRio {
    public partial class FormCompany : Form {
        /// <summary>
        /// Holds the most recently constructed instance for SUpdateHtml; it is null until the
        /// constructor runs.
        /// </summary>
        public static FormCompany Core;
        private ImgBn[] bns;
        private ImgBn[] bnSearch;

        private PanelLeft panelLeft;

        /// <summary>
        /// Holds the key of the chosen left-panel entry (0 or 1, as offered by ReFreshLeft) and is
        /// passed to GetComList on every render.
        /// </summary>
        private int sqlType = 0;

        /// <summary>
        /// Becomes true only after WebView2 initialization succeeds. Until then UpdateHtml returns
        /// at once, because CoreWebView2 cannot be used before initialization.
        /// </summary>
        private bool initOk = false;

        public FormCompany() {
            InitializeComponent();

            // Completion is reported through wv1_CoreWebView2InitializationCompleted_1, which
            // InitializeComponent wires up, and that handler does the first render.
            wv1.EnsureCoreWebView2Async();
            Core = this;
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            PanelRight.Init(this);

            bns = new ImgBn[4];
            bns[0] = new ImgBn("repair_a2", new Size(120, 78), new Point(1485, 10));
            bns[1] = new ImgBn("repair_a4", new Size(120, 78), new Point(1485, 100));
            bns[2] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[3] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));

            ResBox.Clear();
            for (int i = 0; i < 4; i++) {
                // The tag is the array index as a string, and BnMainAcc converts it back with
                // Convert.ToInt32 to pick the action, so button order must match the switch cases.
                bns[i].SetEvent(BnMainAcc, i + "");
                ResBox.ImgBnAdd(ref bns[i]);
                Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("10.zip");
            ResBox.ImgBnInit();

            bnSearch = new ImgBn[1];
            // Uses the same point as bns[1], which is hidden further down, so the search button
            // takes over that slot.
            bnSearch[0] = new ImgBn("other_a7", new Size(90, 50), new Point(1485, 100));
            ResBox.Clear();
            for (int i = 0; i < 1; i++) {
                bnSearch[i].SetEvent(BnSearchAcc, i + "");
                ResBox.ImgBnAdd(ref bnSearch[i]);
                Controls.Add(bnSearch[i]);
            }
            ResBox.ImgBnRun("f.zip");
            ResBox.ImgBnInit();


            bns[1].Visible = false;

            ReFreshLeft();
        }
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// Tag "0" sends Ctrl+F to the active window through SendKeys, which only reaches the
        /// page's find feature when the page has focus.
        /// </summary>
        private void BnSearchAcc(string t, string arp) {
            switch (Convert.ToInt32(t)) {
                case 0:
                    //搜尋
                    SendKeys.Send("^f");
                    break;
            }
        }
        private void BnMainAcc(string t, string arp) {
            switch (Convert.ToInt32(t)) {
                case 0:
                    int paycount = SqliteFunc.GetComPayCount();
                    // The cap is inclusive: a count of 44 still opens the add form, while 45 or
                    // more shows the alert and stops.
                    if (paycount >= 45) {
                        FormAlert.Show("顯示廠商已達45個，請先隱藏廠商", true);
                        return;
                    }
                    // FormCompanyAdd is created lazily and then reused through its static Core
                    // field, so later clicks show the same window again.
                    if (FormCompanyAdd.Core == null)
                        FormCompanyAdd.Core = new FormCompanyAdd();
                    FormCompanyAdd.Core.ShowWindow(true, false);
                    break;
                case 1:
                    if (FormCompanyAdd.Core == null)
                        FormCompanyAdd.Core = new FormCompanyAdd();
                    FormCompanyAdd.Core.ShowWindow(false, false);
                    break;
                case 2:
                    //TOP
                    string ss = "window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(ss);
                    break;
                case 3:
                    //bottom
                    string sss = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(sss);
                    break;
            }
        }
        public void CloseAll() {
        }

        /// <summary>
        /// Puts the form back at the same point the designer uses and re-runs PanelRight.Init, so
        /// the right panel is set up again each time the form is shown.
        /// </summary>
        public void ShowWindow() {
            this.Location = new Point(0, 140);
            Show();
            BringToFront();
            PanelRight.Init(this);
        }

        public void ReFreshLeft() {
            // Disposing the old panel detaches it from Controls, so repeated calls replace the
            // panel instead of stacking a new one on top.
            if (panelLeft != null)
                panelLeft.Dispose();
            // The dictionary keys become the tags passed to BnLeftAcc. Key 0 lists companies and
            // key 1 lists hidden ones.
            Dictionary<int, string> dp = new Dictionary<int, string>();
            dp.Add(0, "廠商列表");
            dp.Add(1, "隱藏");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(dp, BnLeftAcc);
            Controls.Add(panelLeft);
        }
        private void BnLeftAcc(string t, string arp) {
            // For example, clicking the second entry passes "1", which sets sqlType to 1 and
            // re-renders the page from the hidden-company query.
            int combonum = Convert.ToInt32(t);
            sqlType = combonum;
            UpdateHtml();
        }

        public static void SUpdateHtml() {
            if (Core == null) return;
            Core.UpdateHtml();
        }
        public void UpdateHtml() {
            if (!initOk) return;
            // The host object is registered again on every render. The page's sp function reaches
            // it through chrome.webview.hostObjects.HtmlCall.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // The host "talmerio" must match the base href written by HmtlMake, so that relative
            // paths like img/... load from GlobalState.HtmlPathRoot.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake() {
            List<string[]> arpR = SqliteFunc.GetComList(sqlType);
            string Html = HtmlFunc.GetHtml();
            // Relative image paths such as img/... resolve against the mapped virtual host, and
            // target='_blank' applies to links that set no target of their own.
            Html += "<head><base href='http://talmerio' target='_blank'>";
            Html += "<style>";
            Html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            Html += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            Html += ".cb{border-color:#bdbcbc;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}";
            Html += ".tb{border-color:#bdbcbc;background-color:#DADADA;border-left: 1px solid #000; border-right: 1px solid #bdbcbc;}";
            Html += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            Html += ".com{color:#6450d8;font-size:20pt;text-align:right;font-weight: bold;}";
            Html += ".com2{color:#8b71b3;font-size:20pt;text-align:right;font-weight: bold;}";
            Html += ".tno{vertical-align:text-top;font-size:16pt;color:#6C6C6C;font-weight: bold;}";
            Html += ".content{font-size:14pt;font-weight: bold;}";
            Html += ".ccn{color:#1a7690;font-size:16pt;font-weight: bold;text-align:center;}";
            Html += ".note{color:#3f454c;font-size:16pt;font-weight: bold;}";
            Html += ".dtime{color:#9f41b7;font-size:16pt;font-weight: bold;text-align:center;}";
            Html += ".tdw2{background-color:#e8e8e8}";
            Html += ".tdw2:hover{background-color:#f6f6f6}";
            Html += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            Html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            Html += "</style>";
            Html += "</head>";
            Html += "<body class=bodyset oncontextmenu =\"return false\">";

            Html += "<table border=0 width=100%>";
            Html += "<tr><td>";
            // Only rows that are rendered take a number. For example, rows whose column 1 is "0",
            // "" and "1" are shown as 1 and 2, and the empty one is skipped.
            int tno = 1;
            foreach (string[] arps in arpR) {
                if (arps[1] == "") continue;
                Html += HtmlMakePanelOne(arps, tno);
                tno++;
            }
            Html += "</td></tr>";

            Html += "</table>";

            Html += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            Html += "await hobj.FormComShow(n);";
            Html += "}";

            // These functions swap the icon image. The markup calls them with .call(this), so this
            // refers to the img element.
            Html += "function rf(){this.setAttribute('src', 'img/public_a6_1.png');}";
            Html += "function cf(){this.setAttribute('src','img/public_a6_2.png');}";
            Html += "function df(){this.setAttribute('src','img/public_a6_3.png');}";
            Html += HtmlFunc.GetScriptBind();
            Html += HtmlFunc.GetScriptImgBn();
            Html += "</script>";

            Html += "</body></html>";
            return Html;
        }
        private string HtmlMakePanelOne(string[] arps, int tno) {
            // Empty fields are replaced with a space in the row array itself, which also changes
            // the caller's row. Afterwards no field equals the empty string.
            for (int i = 0; i < arps.Length; i++) {
                if (arps[i] == "")
                    arps[i] = " ";
            }
            Convert.ToInt32(arps[1]);
            string rp = "<table border=0 width=100%><tr><td  class=tdw> ";
            rp += "<table border=0 width=100%><tr><td class=tno width=30px>" + tno;
            rp += "</td>";
            // A positive number in column 8 adds an icon whose image depends on column 1 and uses
            // the com name style. Otherwise a spacer cell and the com2 style are used instead.
            if (SqlFunc.GetNumIntNoErr(arps[8]) > 0) {
                if (arps[1] == "0")
                    rp += "<td width=58px align=center><img src=img\\repair_a3.png></td>";
                else
                    rp += "<td width=58px align=center><img src=img\\repair_a3_2.png></td>";
                rp += "<td width=196px><font class=com>" + WebUtility.HtmlEncode(arps[2]) + "</font><br></td>";
            } else {
                rp += "<td width=60px>&nbsp;</td>";
                rp += "<td width=196px><font class=com2>" + WebUtility.HtmlEncode(arps[2]) + "</font><br></td>";
            }

            rp += "<td><table border=1 width=100% class=cb><tr><td width=150px class=ccn>" + WebUtility.HtmlEncode(arps[3]) + "<br>" + WebUtility.HtmlEncode(arps[4]) + "</td>";
            SqlFunc.TimeToRocYMDBe(arps[21]);
            rp += "<td width=400px class=content>" + WebUtility.HtmlEncode(arps[19]) + "</td><td width=188px class=dtime>";
            // When the date matches the compared sentinel the cell stays blank. Any other value is
            // converted with TimeToRocYM and followed by the expiry text.
            if (arps[6] != "1911-01-01")
                rp += WebUtility.HtmlEncode(SqlFunc.TimeToRocYM(arps[6])) + " 到期";
            else
                rp += "&nbsp;";
            rp += "</td>";
            rp += "</tr></table></td>";
            // Column 0 is inserted into the script call without encoding, so it has to be a valid
            // JavaScript literal, such as a numeric id.
            rp += "<td width=55px align=center><img src=\"img/public_a6_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";
            rp += "</tr></table>";
            rp += "</td></tr></table>";
            return rp;
        }

        private void wv1_CoreWebView2InitializationCompleted_1(object sender, CoreWebView2InitializationCompletedEventArgs e) {
            // If initialization fails, initOk stays false and every later UpdateHtml call does
            // nothing.
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }
    }
}
