/*
 * Lists house records from SQLite as an HTML page inside a WebView2 control, which sits on a
 * borderless MDI child form. The left panel's filter buttons set isArea and sqlArp, and every
 * change rebuilds the page through UpdateHtml, HmtlMake and HtmlMakePanelOne. UpdateHtml does
 * nothing until WebView2 initialization completes and sets initOk. One instance is kept in the
 * static Core: ShowWindow creates it on first use, and CloseForm only hides it off-screen. The
 * page calls back into the application through the HtmlCall host object, which its sp(n) script
 * uses.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using PdfiumViewer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.Http;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using static TalmeRio.HtmlFunc;

namespace TalmeRio {
    public class FormHouseMain : Form {
        /// <summary>
        /// Set by the constructor; the static helpers return early while it is null.
        /// </summary>
        public static FormHouseMain Core;

        private PanelLeft panelLeft;
        private ImgBn[] bns;
        private ImgBn[] bnSearch;

        /// <summary>
        /// Cleaning fee per house number (hhn), reloaded on every HmtlMake; houses missing from it
        /// show 0.
        /// </summary>
        private Dictionary<int, int>  seatFees;

        /// <summary>
        /// isAreas and leftDats are keyed by left-panel button index and filled together in
        /// ReFreshLeft, so each key present in one is present in the other.
        /// </summary>
        Dictionary<int, bool> isAreas;
        Dictionary<int, string> leftDats;
        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        /// <summary>
        /// Current filter passed to SqliteFunc.GetHouses; the defaults false and "0" match button
        /// 0, "全部".
        /// </summary>
        bool isArea = false;
        string sqlArp = "0";
        bool initOk = false;
        private System.ComponentModel.IContainer components = null;
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        public FormHouseMain() {
            InitializeComponent();
            Core = this;
            // Not awaited: initialization finishes later in
            // wv1_CoreWebView2InitializationCompleted_1, so the UpdateHtml reached through
            // ReFreshLeft below returns early because initOk is still false.
            this.wv1.EnsureCoreWebView2Async();

            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            this.wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            leftDats = new Dictionary<int, string>();
            isAreas = new Dictionary<int, bool>();
            ReFreshLeft();

            PanelRight.Init(this);

            // Each button's array index is passed to BnAcc as its string argument.
            bns = new ImgBn[3];
            bns[0] = new ImgBn("other_a4", new Size(120, 78), new Point(1485, 10));
            bns[1] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[2] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
           
            // ResBox is cleared before each group so that ImgBnRun and ImgBnInit act only on the
            // buttons added since then, each group under its own archive name.
            ResBox.Clear();
            for (int i = 0; i < 3; i++) {
                bns[i].SetEvent(new TwoStringDelegate(this.BnAcc), i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("3list.zip");
            ResBox.ImgBnInit();


            bnSearch = new ImgBn[1];
            bnSearch[0] = new ImgBn("other_a7", new Size(90, 50), new Point(1485, 100));
            ResBox.Clear();
            for (int i = 0; i < 1; i++) {
                bnSearch[i].SetEvent(new TwoStringDelegate(this.BnSearchAcc), i.ToString());
                ResBox.ImgBnAdd(ref bnSearch[i]);
                this.Controls.Add(bnSearch[i]);
            }
            ResBox.ImgBnRun("f.zip");
            ResBox.ImgBnInit();
        }
        /// <summary>
        /// Rebuilds the left panel and its lookup tables. With two seat titles A and B the keys
        /// become 0 "0", 1 A, 2 B, 3 "1", 4 "2", 5 "3", and only keys 1 and 2 have isAreas true.
        /// </summary>
        public void ReFreshLeft() {
            if (panelLeft != null) panelLeft.Dispose();
            List<string> leftTitles = SqliteFunc.GetLeftSeatNumsHouse();
            Dictionary<int, string>  arpTitles = new Dictionary<int, string>();
            leftDats.Clear();
            isAreas.Clear();
            isAreas.Add(0, false);
            leftDats.Add(0, "0");
            arpTitles.Add(0, "全部");

            int n = 1;
            foreach (string s in leftTitles) {
                isAreas.Add(n, true);
                leftDats.Add(n,s);
                arpTitles.Add(n, s);
                n++;
                // At most 18 titles are taken: after the 18th is added at key 18, n becomes 19 and
                // the loop stops, so the three fixed entries use keys 19 to 21.
                if (n > 18) {
                    break;
                }
            }
            isAreas.Add(n, false);
            leftDats.Add(n, "1");
            arpTitles.Add(n, "自住");
            n++;
            isAreas.Add(n, false);
            leftDats.Add(n, "2");
            arpTitles.Add(n, "承租");
            n++;
            isAreas.Add(n, false);
            leftDats.Add(n, "3");
            arpTitles.Add(n, "外住戶");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(arpTitles, this.BnLeftAcc);
            this.Controls.Add(panelLeft);
            panelLeft.SetOptd(0);
            UpdateHtml();
        }
        /// <summary>
        /// t is the button index as a string; an index missing from the dictionaries throws
        /// KeyNotFoundException.
        /// </summary>
        private void BnLeftAcc(string t, string arp) {
            int n = Convert.ToInt32(t);
            isArea = isAreas[n];
            sqlArp = leftDats[n];
            UpdateHtml();
        }
        /// <summary>
        /// Button 0 opens FormHouseAdd with -1, and buttons 1 and 2 scroll the page to its top or
        /// bottom through injected script.
        /// </summary>
        private void BnAcc(string t, string arp) {
            switch (Convert.ToInt32(t)) {
                case 0:
                    FormHouseAdd.ShowWindow(-1);
                    break;
                case 1://回頂
                    string script = "window.scrollTo(0, 0);";
                    this.wv1.CoreWebView2.ExecuteScriptAsync(script);
                    break;
                case 2://下拉
                    string script1 = "window.scrollTo(0, document.body.scrollHeight);";
                    this.wv1.CoreWebView2.ExecuteScriptAsync(script1);
                    break;
            }
        }
        private void BnSearchAcc(string t, string arp) {
            int n = Convert.ToInt32(t);
            switch (n) {
                case 0://尋找
                    // Sends Ctrl+F to the control that has focus, which opens the WebView2 find
                    // bar when the page holds focus.
                    SendKeys.Send("^f");
                break;
            }
        }
        public static void CloseAll() {
            if (Core == null)
                return;
            Core.CloseForm();
        }
        /// <summary>
        /// The form is hidden and moved off-screen rather than closed, so Core keeps the instance
        /// and its loaded page for the next ShowWindow.
        /// </summary>
        public void CloseForm() {
            this.Hide();
            this.Location = new Point(10000, 0);
        }
        /// <summary>
        /// Creates the single instance on first use and attaches it to FormMain.Core as an MDI
        /// child.
        /// </summary>
        public static void ShowWindow() {
            if (Core == null)
                Core = new FormHouseMain();
            Core.MdiParent = FormMain.Core;
            Core.ShowForm();
        }
        /// <summary>
        /// Rebuilds the page on each showing so data changed elsewhere is displayed.
        /// </summary>
        public void ShowForm() {
            UpdateHtml();
            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();

            Dictionary<int, string> arpType = new Dictionary<int, string>();
            arpType.Add(0, "全部");
            arpType.Add(1, "店面");
            arpType.Add(2, "住宅");
            arpType.Add(3, "辦公室");
            arpType.Add(4, "其他");
            arpType.Add(5, "重覆");

            PanelRight.Init(this);

        }
        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e) {
            if (!e.IsSuccess) return;
            UpdateHtml();
        }

        private void BnLeft(String t, string arp) {
            MessageBox.Show(t);
        }
        /// <summary>
        /// Static entry point that lets other code refresh the list without holding a reference;
        /// does nothing before the first ShowWindow.
        /// </summary>
        public static void SUpdateHtml() {
            if (Core == null)
                return;
            Core.UpdateHtml();
        }

        /// <summary>
        /// Registers the HtmlCall host object and maps the "talmerio" host to
        /// GlobalState.HtmlPathRoot on every call, then replaces the whole page with freshly
        /// generated HTML.
        /// </summary>
        public void UpdateHtml() {
            if (!initOk) return;
            this.wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            this.wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot,
                               Microsoft.Web.WebView2.Core.CoreWebView2HostResourceAccessKind.Allow);
            this.wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        /// <summary>
        /// Loads the fee table and the filtered house rows, then adds one numbered row per house
        /// (tno starts at 1) followed by the page scripts.
        /// </summary>
        private string HmtlMake() {
            seatFees = SqliteFunc.GetHouseSeatFees();
            List<string[]> arplist = SqliteFunc.GetHouses(isArea, sqlArp);
            string html = HtmlFunc.GetHtml();
            // NavigateToString pages have no origin of their own. This base matches the "talmerio"
            // virtual host mapped in UpdateHtml, so relative "img/..." paths load from
            // GlobalState.HtmlPathRoot.
            html = html + "<head><base href='http://talmerio' target='_blank'>";
            html = html + "<style>.hr{margin:0px;height:1px;color:#BCBCBC;}";
            html = html + ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight: bold;}";
            html = html + ".cbn{align:right;}";
            html = html + ".hhn{color:#000000;font-size:24pt;font-weight: bold;}";
            html = html + ".cn{color:#1A7690;font-size:16pt;text-align:center;font-weight: bold;}";
            html = html + ".fee{color:#3B9A6C;font-size:16pt;text-align:center;font-weight: bold;}";
            html = html + ".payto{color:#9F41B7;font-size:16pt;text-align:center;font-weight: bold;}";
            html = html + ".cm{color:#D43A7F;font-size:16pt;text-align:center;font-weight: bold;}";
            html = html + ".tno{vertical-align:text-top;font-size:12pt;color:#6C6C6C;font-weight: bold;}";
            html = html + ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html = html + ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html = html + "</style>";
            html = html + "</head>";
            html = html + "<body style='background-color:#e8e8e8;margin: 0;' oncontextmenu =\"return false\">";
            int tno = 1;

            // Maps each house number to the house number on the row before it in the list. Rows
            // with hhn 5, 8, 9 give 8→5 and 9→8; the first row adds nothing because lastHhn is
            // still -1, a previous hhn of 0 or less is skipped, and for a duplicate hhn the first
            // mapping is kept.
            GlobalState.hhnUps = new Dictionary<int, int>();
            int lastHhn = -1;
            foreach (string[] arps in arplist) {
               int ghhn=SqlFunc.GetNumIntNoErr(arps[12]);
               
                if(lastHhn>0) {
                    if (!GlobalState.hhnUps.ContainsKey(ghhn))
                        GlobalState.hhnUps.Add(ghhn, lastHhn);
                }
                html = html + HtmlMakePanelOne(arps, tno++);
                lastHhn = ghhn;
            }

            // sp(n) forwards a clicked house number to HtmlCall.FormHouseShow in the host
            // application.
            html = html + "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html = html + "await hobj.FormHouseShow(n);";
            html = html + "}";

            // Image swap handlers; the row markup invokes them with .call(this) so that this is
            // the clicked img element.
            html = html + "function rf(){this.setAttribute('src', 'img/public_a6_1.png');}";
            html = html + "function cf(){this.setAttribute('src','img/public_a6_2.png');}";
            html = html + "function df(){this.setAttribute('src','img/public_a6_3.png');}";
            html = html + "</script>";
            html = html + "</body></html>";
            return html;

        }
        /// <summary>
        /// Builds the table for one house row. Convert.ToInt32 throws here on a non-numeric
        /// arps[12].
        /// </summary>
        private string HtmlMakePanelOne(string []arps,int tno) {
            int hhn = Convert.ToInt32(arps[12]);
            string[] strss = new string[7];

            // arps[1] is the occupancy code: 0 self-occupied, 1 rented, 2 managed, anything else
            // unknown.
            switch (arps[1]) {
                case "0":
                    strss[0] = "自住";
                    break;
                case "1":
                    strss[0] = "承租";
                    break;
                case "2":
                    strss[0] = "代管";
                    break;
                default:
                    strss[0] = "不詳";
                    break;
            }
            strss[1] = "管理費&nbsp;";
            // Management fee is arps[5] plus FeeBox.GetHouseFee of arps[4] and arps[3].
            strss[1] += (SqlFunc.GetNumDoubleNoErr(arps[5]) + FeeBox.GetHouseFee(arps[4], SqlFunc.GetNumDoubleNoErr(arps[3]))).ToString();
            strss[2] = "清潔費&nbsp;";
            if (seatFees.ContainsKey(hhn)) {
                strss[2] += seatFees[hhn].ToString();
            } else {
                strss[2] += "0";
            }
            strss[3] = "繳至"+SqlFunc.TimeToRocYM(arps[11]);
            strss[4] = "絀額 " + SqliteFunc.GetHouseSurplus(Convert.ToInt32(arps[10]));

            // The arrears label appears only when the month count is positive; otherwise that cell
            // stays empty.
            int n = SqlFunc.GetArrearsMonth(arps[11]);
            strss[5] = "";
            if (n > 0) {
                strss[5] = "欠繳<br>" + n.ToString() + "個月";
            }
           
            strss[6] = "";

            string html = "<table border=0 width=100% class=tdw><tr><td>";
            //hhn//////////////////////////////////
            html = html + "<table border=0 width=173px height=60px><tr><td class=tno width=30px height=60px>"+tno.ToString()+"</td><td class=hhn>" + HttpUtility.HtmlEncode(arps[2]) + "</td></tr></table>";
            html += "</td><td>";
            // Database text is HTML-encoded before insertion, while the strss cells hold only
            // fixed labels and numbers and are inserted as they are.
            html = html + "<table border=1 class=cb><tr><td rowspan=2 class=cn width=150px height=60px>" + HttpUtility.HtmlEncode(arps[7])+"<br>"+ HttpUtility.HtmlEncode(arps[8]) + "</td><td width=85px class=cn>" + HttpUtility.HtmlEncode(arps[0]) + "</td></tr>";
            html = html + "<tr><td class=cn>" + strss[0] + "</td></tr></table>";
            html += "</td><td>";
            html = html + "<table border=1 class=cb><tr><td width=140px class=fee  height=30px>" + strss[1] + "</td><td width=140px class=payto>" + strss[3] + "</td></tr>";
            html = html + "<tr><td class=fee height=30px>" + strss[2] + "</td><td class=payto>" + strss[4] + "</td></tr></table>";
            html = html + "</td><td width=170px>" + strss[6] + "</td>";//備註
            html = html + "</td><td width=86px class=cm>" + strss[5] + "</td>";//欠費
            html += "</td><td width=52px>";
            // hhn is written unquoted into the onclick, so sp receives it as a number.
            html = html + "<img src = \"img/public_a6_1.png\" onclick=\"sp(" + hhn + ");\"  onmouseover=\"cf.call(this)\"";
            html = html + " onmouseout=\"rf.call(this)\"></td></tr>";
            html += "</td></tr></table>";
            html += "</td></tr></table>";

            return html;

        }

        /// <summary>
        /// This is the handler wired in InitializeComponent; setting initOk before UpdateHtml is
        /// what allows the first page to render.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted_1(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e) {
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        /// <summary>
        /// Disposes designer components before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the WebView2, docked to fill panelWeb, at x 460 beside the left panel, and wires
        /// the initialization-completed event to the _1 handler.
        /// </summary>
        private void InitializeComponent() {
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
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
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted_1);
            // 
            // FormHouseMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "FormHouseMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormHouseMain";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
        }
   
    }
}
