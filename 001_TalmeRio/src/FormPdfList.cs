/*
 * Shows a borderless list of report rows, read through SqliteFunc, as generated HTML inside a
 * WebView2 control; clicking a row's image calls back into the host through the HtmlCall object.
 * The constructor starts WebView2 initialization without waiting and adds two image buttons that
 * scroll the page by script. When initialization succeeds, initOk is set and UpdateHtml renders
 * the page. ShowWindow stores pdfType (0 to 4), re-renders and moves the form on screen, while
 * CloseAll parks it off screen at x=10000 instead of hiding it. HmtlMake and HtmlMakePanelOne both
 * branch on pdfType, so each row's onclick name (sp or spd) matches a script function emitted for
 * that type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    public class FormPdfList : Form
    {
        /// <summary>
        /// Static handle to the most recently constructed instance, assigned in the constructor.
        /// </summary>
        public static FormPdfList Core; //子畫面 this變數

        private ImgBn[] bns;

        protected override CreateParams CreateParams//防止Flick
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which makes the window
                // paint itself and its children double-buffered.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private int pdfType = 0;
        /// <summary>
        /// Gates UpdateHtml, because wv1.CoreWebView2 is null until initialization completes and
        /// any call on it before then would throw.
        /// </summary>
        private bool initOk = false;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;

        public FormPdfList()
        {
            InitializeComponent();
            // Not awaited, so the result arrives later through
            // wv1_CoreWebView2InitializationCompleted, which performs the first render.
            wv1.EnsureCoreWebView2Async(null, null);

            Core = this; //子畫面this
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();//調整視窗大小(顯示比例)
            wv1.ZoomFactor = (double)ToolFunc.GetScalingFactorCfgWeb();

            bns = new ImgBn[2];
            bns[0] = new ImgBn("inc_a6", new Size(40, 40), new Point(1865 - 380, 800));
            bns[1] = new ImgBn("inc_a5", new Size(40, 40), new Point(1865 - 380, 850));

            // The ResBox button list is cleared before this form's two buttons are registered,
            // then loaded and positioned.
            ResBox.Clear();//按鈕清除
            for (int i = 0; i < 2; i++)
            {
                bns[i].SetEvent(new TwoStringDelegate(BnMainAcc), i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("16.zip");
            ResBox.ImgBnInit();//按鈕定位

            // The form starts off screen and only appears when ShowWindow moves it to (0, 140).
            this.Location = new Point(10000, 0);
        }

        /// <summary>
        /// Parses its first argument as the button index: "0" scrolls the page to the top and "1"
        /// to the bottom, and any other value does nothing.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: //上
                    string f = "window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(f);
                    break;
                case 1: //下
                    string h = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(h);
                    break;
            }
        }
        public void CloseAll()
        { 
            this.Location = new Point(10000, 0);
        }
        public void ShowWindow(int showType = 0)
        {
            // Must be set before UpdateHtml, because HmtlMake reads it. If WebView2 is not ready
            // yet, the render deferred to the init handler still uses this value.
            pdfType = showType;
            UpdateHtml();
            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();

            PanelRight.Init(this);// 所有子畫面font
        }
        public void UpdateHtml()
        {
            if (!initOk)
                return;

            // Re-registered on every render. Page scripts reach it as
            // window.chrome.webview.hostObjects.HtmlCall.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // Maps the host name talmerio to the HTML folder, so the page's base href lets
            // relative paths such as img/report_b5_1.png load local files.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake()
        {
            // Case 4 reuses the outlay query with true passed in. Each returned row is consumed by
            // HtmlMakePanelOne.
            List<string[]> arps = null;
            switch (pdfType)
            {
                case 0:
                    arps = SqliteFunc.GetPdfPcashList();
                    break;
                case 1:
                    arps = SqliteFunc.GetPdfOutlayList();
                    break;
                case 2:
                    arps = SqliteFunc.GetPdfIncomeList();
                    break;
                case 3:
                    arps = SqliteFunc.GetPdfSubsistList();
                    break;
                case 4:
                    arps = SqliteFunc.GetPdfOutlayList(true);
                    break;
            }

            string s = HtmlFunc.GetHtml();
            s += "<head><base href='http://talmerio' target='_blank'>";
            s += "<style>" +
                ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}" +
                "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}" +
                ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}" +
                ".btime{color:#4a4a4a;font-size:20pt;text-align:center;font-weight: bold;}" +
                ".tt{color:#1a7690;font-size:16pt;font-weight: bold;text-align:center;background-color:#dadada;border-color:#bcbcbc;}" +
                ".gold{color:#ef0e0e;font-size:16pt;font-weight: bold;text-align:center;background-color:#dadada;border-color:#bcbcbc;}" +

                ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }" +
                ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}" +

                ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }" +
                ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}" +
                "</style>";
            s += "</head>";

            s += "<body class=bodyset oncontextmenu =\"return false\">";
            s += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            s += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
            s += "<tr><td>";
            int n = 1;

            foreach (string[] arp in arps)
            {
                // Rows with an empty second field, the time shown in the first column, are left
                // out.
                if (arp[1] == "")
                    continue;

                s += HtmlMakePanelOne(arp);
                n++;
            }

            s += "</td></tr>";
            s += "</table>";
            s += "</td></tr>";
            s += "</table>";

            // sp(n) forwards the clicked row's id to the host method for the current pdfType. For
            // type 2, sp is closed early and spd is opened, so the brace appended after the switch
            // closes whichever function was opened last.
            s += "<script type=\"text/javascript\">" +
                "async function sp(n){" +
                "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            switch (pdfType)
            {
                case 0:
                    s += "await hobj.FormPdfPCashShow(n);";
                    break;
                case 1:
                    s += "await hobj.FormPdfOutlayShow(n);";
                    break;
                case 2:
                    s += "await hobj.InComePrint(n);";
                    s += "}" +
                    "async function spd(n){" +
                    "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
                    s += "await hobj.InComePrintDay(n);";
                    break;
                case 3:
                    s += "await hobj.SubsistPrint(n);";
                    break;
                case 4:
                    s += "await hobj.FormPdfOutlayedShow(n);";
                    break;
            }
            // rf and cf swap the image on mouseout and mouseover. They are invoked with
            // .call(this), so this is the img element.
            s += "}" +
                "function rf(){this.setAttribute('src', 'img/report_b5_1.png');}" +
                "function cf(){this.setAttribute('src','img/report_b5_2.png');}" +
                "function df(){this.setAttribute('src','img/report_b5_3.png');}";
            s += HtmlFunc.GetScriptBind();
            s += HtmlFunc.GetScriptImgBn();
            s += "</script>";

            s += "</body></html>";
            return s;
        }
        private string HtmlMakePanelOne(string[] arps)
        {
            // Replaces empty fields with a space in the caller's own array. Field layout: [0] id
            // for onclick, [1] time, [2] count, [3] amount, [4] type-specific label.
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "")
                    arps[i] = " ";
            }

            string s = "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td  class=tdw>";
            s += "<table border=0 width=100%><tr>";
            s += "<td width=150px class=btime>" + SqlFunc.TimeToRocCYM(arps[1]) + "</td>";

            string z = "";

            string j = "sp";
            switch (pdfType)
            {
                case 0:
                    z = "零用金";
                    break;
                case 1:
                    z = "支出";
                    break;
                case 2:
                    // For type 2, the code "999" labels the row 收支 and keeps sp. Any other code,
                    // e.g. "3", gives the label "日3" and the click handler spd.
                    if (arps[4] == "999")
                    { 
                        z = "收支";
                    }
                    else
                    {

                        z = "日" + arps[4];
                        j = "spd";
                    }
                    break;
                case 3:
                    // Type 3 uses the row's fifth field directly as the label.
                    z = arps[4];
                    break;
                case 4:
                    z = "扣款";
                    break;
            }

            s += "<td width=200px class=btime>" + z + "報表</td>";
            s += "<td width=400px>";
            s += "<table border=1 width=150px class=cb align=left><tr><td class=tt>" + z+ " " + arps[2] + " 筆</td><tr>";
            // The amount is parsed with GetNumIntNoErr and its absolute value is shown, so "-1200"
            // and "1200" display the same formatted figure.
            s += "<tr><td class=gold>" + SqlFunc.GetNumTag(Math.Abs(SqlFunc.GetNumIntNoErr(arps[3]))) + "</td><tr></table>";
            s += "</td>";
            // arps[0] is written unquoted into the call, e.g. sp(42), so the host method receives
            // it as a script literal.
            s += "<td width=150px><img src=\"img/report_b5_1.png\" onclick=\"" + j + "(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";
            s += "</tr></table>";
            s += "</td></tr></table>";
            
            return s;
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure initOk stays false, UpdateHtml keeps returning early, and the view stays
            // empty.
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// A 1020x900 panel at x=460 holds the docked WebView2 inside a 1920x900 borderless form.
        /// Manual StartPosition makes the Location values set in code take effect.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(202, 201, 201);
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(1920, 900);
            this.Controls.Add(this.panelWeb);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormPdfOutlay";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FormPdfMain";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
