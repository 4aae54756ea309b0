/*
 * Shows a borderless MDI child window that lists the payment records for one index as an HTML
 * table inside a WebView2 control. The constructor registers the single close button through
 * ResBox, starts WebView2 initialisation in the background and parks the form off-screen at x
 * 10000. ShowWindow stores the index, rebuilds the page and moves the form to posPay. Rendering
 * waits on initPayOk, which only the initialisation-completed handler sets, so a page requested
 * before that is skipped and the handler later renders it from the stored idxNow. HmtlMakePay
 * builds the page around SqliteFunc rows, and HtmlMakePanelOne turns each record and its note
 * lines into one table row.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace TalmeRio
{
    public class FormCPay : Form
    {
        /// <summary>
        /// Holds the most recently constructed instance; CloseWindow returns without doing anything
        /// while it is null.
        /// </summary>
        public static FormCPay Core;
        ImgBn[] bnsSub;
        Panel panelPay;
        Panel panelPayWeb;
        WebView2 wvPay;
        /// <summary>
        /// ORs one extra extended-style bit into the base parameters, so the existing style bits
        /// are kept.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        /// <summary>
        /// On-screen position used by ShowWindow; until then the form sits at x 10000, out of view.
        /// </summary>
        Point posPay = new Point(470, 300);
        /// <summary>
        /// Stays -1 until ShowWindow sets it, and is the key passed to GetComPayList.
        /// </summary>
        int idxNow = -1;
        /// <summary>
        /// Set only after WebView2 initialisation succeeds; before that, CoreWebView2 is not ready
        /// and UpdateHtmlPay returns at once.
        /// </summary>
        bool initPayOk = false;
        System.ComponentModel.IContainer components = null;
        public FormCPay()
        {
            InitializeComponent();
            MdiParent = FormMain.Core;
            // Initialisation runs asynchronously and ends in
            // wvPay_CoreWebView2InitializationCompleted, which does the first render.
            wvPay.EnsureCoreWebView2Async(null, null);
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wvPay.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            bnsSub = new ImgBn[1];
            // ResBox is used in a fixed order: Clear, then ImgBnAdd for each button, then ImgBnRun
            // with the archive, then ImgBnInit.
            ResBox.Clear();
            bnsSub[0] = new ImgBn("public_b1", new Size(50, 28), new Point(929, 1));
            for (int i = 0; i < bnsSub.Length; i++)
            {
                bnsSub[i].BackColor = Color.Transparent;
                // Every button hides the form; bnSubAcc ignores the index string passed here.
                bnsSub[i].SetEvent(bnSubAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsSub[i]);
            }
            Controls.Add(bnsSub[0]);
            ResBox.ImgBnRun("14k.zip");
            ResBox.ImgBnInit();
            Location = new Point(10000, 0);
        }
        public void ShowWindow(int idx)
        {
            idxNow = idx;
            // The page is rebuilt before the form is shown, so the new index's rows appear as soon
            // as it is visible.
            UpdateHtmlPay();
            Location = posPay; Show(); BringToFront();
        }
        public static void CloseWindow()
        {
            if (Core == null) return;
            Core.Hide();
        }
        private void bnSubAcc(string t, string arp)
        {
            Hide();
        }
        public void UpdateHtmlPay()
        {
            if (!initPayOk) return;
            // The host object is reached from the page as
            // window.chrome.webview.hostObjects.HtmlCall, the name the sp script uses.
            wvPay.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wvPay.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wvPay.CoreWebView2.NavigateToString(HmtlMakePay());
        }
        string HmtlMakePay()
        {
            // Each row holds: [0] the record key for its notes, [1] the date, [2] the item, [3]
            // the amount and [4] the payment-method code.
            List<string[]> lst = SqliteFunc.GetComPayList(idxNow);
            string s = HtmlFunc.GetHtml();
            // The base href matches the talmerio virtual host, so paths such as img/exp_b6_1.png
            // load from HtmlPathRoot.
            s = s + "<head><base href='http://talmerio' target='_blank'>";
            s += "<style>";
            s += HtmlFunc.GetBodySetCSSForWhileBack();
            s += ".cb{border-color:#939292;border-style:solid;border-width:0;padding:0px;border-collapse:collapse;margin: 0;}";
            s += ".ch{color:#057595;font-size:14pt;font-weight: bold;text-align:center;margin: 0;border-width:0}";
            s += ".ct{color:#175160;font-size:14pt;font-weight: bold;text-align:center;margin: 0;}";
            s += ".cl{color:#4a4a4a;font-size:14pt;font-weight: bold;text-align:left;margin: 0;}";
            s += ".cg{color:#fc8504;font-size:14pt;font-weight: bold;text-align:center;margin: 0;}";
            s += ".tdw{background-color:#dcdbdb; }";
            s += ".tdw:hover{background-color:#f6f6f6;}";
            s += "</style>";
            s = s + "</head>";
            s = s + "<body class=bodyset oncontextmenu =\"return false\">";
            s = s + "<table border=1 width=98% class=cb style='margin: auto;'>";
            s = s + "<tr border=0><td width=130px class=ch>日期</td><td width=130px class=ch>請款項目</td><td class=ch>內容說明</td><td width=80px class=ch>金額</td><td width=80px class=ch>繳款方式</td></tr>";
            foreach (string[] arps in lst)
            {
                // Rows with an empty date field produce no table row.
                if (arps[1] == "")
                {
                    continue;
                }
                else s += HtmlMakePanelOne(arps);
            }
            s = s + "</table>";
            // sp awaits CBalanceSetPay on the host object with the number it is given.
            s = s + "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s = s + "await hobj.CBalanceSetPay(n);";
            s = s + "}";
            // The three handlers swap an image's src through this; the relative paths resolve
            // through the base href.
            s = s + "function rfy(){this.setAttribute('src', 'img/exp_b6_1.png');}";
            s = s + "function cfy(){this.setAttribute('src','img/exp_b6_2.png');}";
            s = s + "function dfy(){this.setAttribute('src','img/exp_b6_3.png');}";
            s += HtmlFunc.GetScriptBind();
            s += HtmlFunc.GetScriptImgBn();
            s = s + "</script>";
            s = s + "<br><br><br><br><br>";
            s = s + "</body></html>";
            return s;
        }
        string HtmlMakePanelOne(string[] arps)
        {
            // The notes for one record are looked up by arps[0], converted to an integer with
            // GetNumIntNoErr.
            List<string[]> lstN = SqliteFunc.GetComPayListNote(SqlFunc.GetNumIntNoErr(arps[0]));
            string s = "<tr class=tdw>";
            s = s + "<td align=center class=ct>" + SqlFunc.TimeToRocYMD(arps[1]) + "</td>";
            // Free-text fields are HTML-encoded, while the date and the amounts go through the
            // SqlFunc formatters.
            s = s + "<td align=left class=ct>" + WebUtility.HtmlEncode(arps[2]) + "</td>";
            s += "<td align=left class=cl>";
            for (int i = 0; i < lstN.Count; i++)
            {
                string[] arpsN = lstN[i];
                // Each note becomes "text $amount", and a <br> goes between notes but not after
                // the last one.
                s = s + WebUtility.HtmlEncode(arpsN[0]) + " $" + SqlFunc.GetNumTag(arpsN[1], false);
                if ((i + 1) < lstN.Count) s += "<br>";
            }
            s += "</td>";
            s = s + "<td align=center class=cg>" + SqlFunc.GetNumTag(arps[3], false) + "</td>";
            s += "<td align=center class=ct>";
            // Codes "0", "1" and "2" become the cash, payment-slip and remittance labels; any
            // other code leaves the cell empty.
            switch (arps[4])
            {
                case "0":
                    s += "現金";
                    break;
                case "1":
                    s += "繳款單";
                    break;
                case "2":
                    s += "匯款";
                    break;
            }
            s += "</td></tr>";
            return s;
        }

        private void wvPay_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure initPayOk stays false, so every later UpdateHtmlPay call returns without
            // rendering.
            if (!e.IsSuccess) return;
            initPayOk = true;
            UpdateHtmlPay();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelPay = new Panel();
            this.panelPayWeb = new Panel();
            this.wvPay = new WebView2();
            this.panelPay.SuspendLayout();
            this.panelPayWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvPay)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPay
            // 
            this.panelPay.BackgroundImageLayout = ImageLayout.None;
            this.panelPay.Controls.Add(this.panelPayWeb);
            this.panelPay.Location = new Point(0, 30);
            this.panelPay.Name = "panelPay";
            this.panelPay.Size = new Size(980, 596);
            this.panelPay.TabIndex = 2;
            // 
            // panelPayWeb
            // 
            this.panelPayWeb.Controls.Add(this.wvPay);
            this.panelPayWeb.Dock = DockStyle.Fill;
            this.panelPayWeb.Location = new Point(0, 0);
            this.panelPayWeb.Name = "panelPayWeb";
            this.panelPayWeb.Size = new Size(980, 596);
            this.panelPayWeb.TabIndex = 0;
            // 
            // wvPay
            // 
            this.wvPay.AllowExternalDrop = true;
            this.wvPay.CreationProperties = null;
            this.wvPay.DefaultBackgroundColor = Color.White;
            this.wvPay.Dock = DockStyle.Fill;
            this.wvPay.Location = new Point(0, 0);
            this.wvPay.Name = "wvPay";
            this.wvPay.Size = new Size(980, 596);
            this.wvPay.TabIndex = 0;
            this.wvPay.ZoomFactor = 1D;
            this.wvPay.CoreWebView2InitializationCompleted += new EventHandler<CoreWebView2InitializationCompletedEventArgs>(this.wvPay_CoreWebView2InitializationCompleted);
            // 
            // FormCPay
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = Properties.Resources.repair_back2;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(980, 596);
            this.Controls.Add(this.panelPay);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormCPay";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FormCPay";
            this.panelPay.ResumeLayout(false);
            this.panelPayWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wvPay)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
