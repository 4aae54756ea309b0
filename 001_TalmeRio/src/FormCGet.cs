/*
 * Shows a borderless, top-most list window whose rows come from SqliteFunc.GetComGetList for the
 * index given to ShowWindow, rendered as generated HTML in a WebView2. The constructor starts
 * WebView2 initialization and parks the form at x = 10000. The completion handler sets initGetOk
 * and renders once, and each later ShowWindow call re-renders and moves the form to posGet.
 * Clicking a row's image runs the page's sp function, which calls CBalanceSetGet on the HtmlCall
 * host object with that row's first field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    public partial class FormCGet : Form
    {
        /// <summary>
        /// Static handle to the most recently constructed instance, assigned in the constructor.
        /// </summary>
        public static FormCGet Core;
        /// <summary>
        /// Index passed to GetComGetList. It stays -1 until ShowWindow runs, so a render triggered
        /// by initialization before that asks for -1.
        /// </summary>
        private int idxNow = -1;
        private ImgBn[] bnsSub;
        private Point posGet = new Point(662, 300);
        /// <summary>
        /// Set only after WebView2 initialization succeeds. UpdateHtmlGet returns early until then
        /// because CoreWebView2 is not ready yet.
        /// </summary>
        private bool initGetOk = false;
        
        public FormCGet()
        {
            InitializeComponent();
            wvGet.EnsureCoreWebView2Async();
            Core = this;
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wvGet.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            bnsSub = new ImgBn[4];
            ResBox.Clear();
            bnsSub[0] = new ImgBn("public_b1", new Size(50, 28), new Point(545, 1));

            bnsSub[1] = new ImgBn("hint_a1", new Size(130, 40), new Point(233, 298));
            // Only indexes 0 and 1 are created. Both share bnSubAcc, get their index as the tag
            // string, and are registered with ResBox between Clear and ImgBnRun/ImgBnInit.
            for (int i = 0; i < 2; i++)
            {
                bnsSub[i].BackColor = Color.Transparent;
                bnsSub[i].SetEvent(bnSubAcc, i + "");
                ResBox.ImgBnAdd(ref bnsSub[i]);

            }
            panelGet.Controls.Add(bnsSub[0]);
            panelGet.Controls.Add(bnsSub[1]);
            ResBox.ImgBnRun("14k.zip");
            ResBox.ImgBnInit();
            // Starts at x = 10000, so the form exists but stays out of view until ShowWindow moves
            // it.
            this.Location = new Point(10000, 0);
        }
        void bnSubAcc(string t, string arp)
        {
            // Either button closes the window the same way: it parks the form at x = 10000 instead
            // of hiding it, and the tag is ignored.
            this.Location = new Point(10000, 0);
        }
        public void ShowWindow(int idx)
        {
            idxNow = idx;
            // If initialization is still pending, this call returns early and the completion
            // handler renders with the index stored just above.
            UpdateHtmlGet();
            
            this.Location = posGet;
            this.Show();
            this.BringToFront();
        }
        public void UpdateHtmlGet()
        {
            if (!initGetOk) return;
            wvGet.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wvGet.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wvGet.CoreWebView2.NavigateToString(HmtlMakeGet());
        }
        private string HmtlMakeGet()
        {
            List<string[]> lss = SqliteFunc.GetComGetList(idxNow);
            string s = HtmlFunc.GetHtml();

            s += "<head><base href='http://talmerio' target='_blank'>";
            s += "<style>";
            s += HtmlFunc.GetBodySetCSS();
            s += ".cb{border-color:#BCBCBC;border-style:solid;border-width:0;padding:0px;border-collapse:collapse;margin: 0;}";
            s += ".time{color:#175160;font-size:20pt;font-weight: bold;text-align:center;}";
            s += ".ct{color:#175160;font-size:20pt;font-weight: bold;text-align:left;}";
            s += ".tdw{background-color:#dadada;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; margin: 0;}";
            s += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;margin: 0;}";
            s += "</style>";
            s += "</head>";
            s += "<body class=bodyset oncontextmenu =\"return false\">";
            s += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            s += "<table border=1 width=100% class=cb>";
            
            foreach (string[] arps in lss)
            {
                // Rows with an empty field 1 are skipped. Every rendered row passes ispay=false,
                // so each one gets the clickable image.
                if (arps[1] == "") continue;
                
                s += HtmlMakePanelOnePG(arps,false);
            }
            s += "</table>";
            s += "</td></tr>";
            s += "</table>";
            
            s += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s += "await hobj.CBalanceSetGet(n);";
            s += "}";
            // rfy, cfy and dfy swap the image source. They are invoked with .call(this), so this
            // is the img element.
            s += "function rfy(){this.setAttribute('src', 'img/public_c2_1.png');}";
            s += "function cfy(){this.setAttribute('src','img/public_c2_2.png');}";
            s += "function dfy(){this.setAttribute('src','img/public_c2_3.png');}";
            s += HtmlFunc.GetScriptBind();
            s += HtmlFunc.GetScriptImgBn();
            s += "</script>";
            s += "</body></html>";
            return s;
        }
        private string HtmlMakePanelOnePG(string[] arps, bool ispay = true)
        {
            string s = "<tr class=tdw>";

            s += "<td width=60px align=center class=time>" + SqlFunc.TimeToRocYM(arps[1]) + "</td>";
            s += "<td align=left class=ct>" + WebUtility.HtmlEncode(arps[2]) + "$" + WebUtility.HtmlEncode(arps[3]);
            if (ispay)
            {
            }
            else
            {
                // Example: arps[0] = "7" produces onclick sp(7), which awaits
                // HtmlCall.CBalanceSetGet(7).
                s += "<img align=right src=\"img/public_c2_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cfy.call(this)\" onmouseout=\"rfy.call(this)\"></td>";
            }


            s += "</td></tr>";
            return s;
        }

        private void wvGet_CoreWebView2InitializationCompleted_1(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // A failed initialization leaves initGetOk false, so every later UpdateHtmlGet call is
            // skipped.
            if (!e.IsSuccess) return;
            initGetOk = true;
            UpdateHtmlGet();
        }
    }
}
