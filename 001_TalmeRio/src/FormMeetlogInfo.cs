/*
 * Shows one meeting log's discount list as an HTML table inside a WebView2 on a borderless MDI
 * child form, with image buttons that hide it, print it or delete the log. A single shared
 * instance is created by the first ShowWindow call and reused after that; ShowOne stores the
 * chosen index and rebuilds the page. The WebView2 core loads asynchronously, so UpdateHtml does
 * nothing until it exists and is called again once initialization finishes. Rows come from
 * SqliteFunc.GetMeetlogInfo, and each cell is HTML-encoded before it is added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    public partial class FormMeetlogInfo : Form
    {
        /// <summary>
        /// The shared instance set in the constructor; ShowWindow creates a form only while this is
        /// null.
        /// </summary>
        public static FormMeetlogInfo Core;
        private ImgBn[] bns;
        /// <summary>
        /// Stays -1 until ShowOne sets it, and selects both the rows that are shown and the record
        /// that Del removes.
        /// </summary>
        private int inoNow = -1;
        /// <summary>
        /// Never assigned here, so the page heading is cfgapp[3] followed by a space and the fixed
        /// suffix.
        /// </summary>
        private string titleName = "";
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Composited painting double-buffers the form together with its child controls,
                // which keeps the overlapping image buttons from flickering over the background
                // image.
                cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        public FormMeetlogInfo()
        {
            InitializeComponent();
            Core = this;
            Core.MdiParent = FormMain.Core;
            // Not awaited: the constructor goes on at once, and
            // wv1_CoreWebView2InitializationCompleted draws the page when the core is ready.
            wv1.EnsureCoreWebView2Async();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            ResBox.Clear();
            // Each button's array index is passed to SetEvent as its tag string, which BnAcc gets
            // back as t: 0 hides the form, 1 opens the print dialog and 2 deletes the log.
            bns = new ImgBn[3];
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(929, 1));
            bns[1] = new ImgBn("hhod_b8", new Size(130, 50), new Point(829, 49));
            bns[2] = new ImgBn("public_b4", new Size(130, 50), new Point(689, 49));
            for (int i = 0; i < bns.Length; i++)
            {
                Controls.Add(bns[i]);
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
            }
            ResBox.ImgBnRun("11i.zip");
            ResBox.ImgBnInit();
        }
        public static void ShowWindow(int idx)
        {
            if (Core == null) Core = new FormMeetlogInfo();
            Core.ShowOne(idx);
        }
        public void ShowOne(int idx)
        {
            Show();
            // The form is moved to the same fixed point every time it is shown.
            Location = new Point(470, 242);
            BringToFront();
            inoNow = idx;
            UpdateHtml();
        }
        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    Hide();
                    break;
                case 1:
                    wv1.CoreWebView2.ShowPrintUI();
                    break;
                case 2:
                    Del();
                    break;
            }
        }
        private void Del()
        {
            // Nothing is deleted if the user answers No; after a delete the form hides and
            // FormMeeting.UpdateInfo refreshes the meeting view.
            if (FormAlert.Show("確定要刪除嗎? \r\n(已使用不會刪除)", false) == DialogResult.No) return;
            SqliteFunc.DelMeetMainAndLog(inoNow);
            Hide();
            FormMeeting.UpdateInfo();
        }
        private void UpdateHtml()
        {
            // If the core is not ready yet, the initialization handler calls this again once it
            // is.
            if (wv1.CoreWebView2 == null) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // The virtual host name "talmerio" is mapped to GlobalState.HtmlPathRoot, so with the
            // base href below, relative links and resources in the page load from that folder.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake()
        {
            List<string[]> data = SqliteFunc.GetMeetlogInfo(inoNow);

            // CSS 樣式
            string html = HtmlFunc.GetHtml();
            html += "<head><base href='http://talmerio' target='_blank'>";
            html += "<style>.hr{margin:0px;height:1px;color:#BCBCBC;}";
            html += ".barw{color:#7D898B;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #ACC0D8 2px;}";
            html += ".cb{border-color:#000;border-style:solid;border-width:1px;padding:0px;border-collapse:collapse;}";
            html += ".bhtitle{color:#848484;font-size:20pt;font-weight: bold;text-align:center;}";
            html += ".htitle{color:#848484;font-size:14pt;font-weight: bold;text-align:center;background-color:#dadada;}";
            html += ".tno{color:#848484;font-size:14pt;font-weight: bold;text-align:center;}";
            html += "</style>";
            html += "</head>";
            html += "<body class=bodyset oncontextmenu =\"return false\">";
            html += "<center><font class=bhtitle>" + GlobalState.cfgapp[3] + " " + titleName + " 折扣名單</font></center><br>";
            html += "<table border=1 width=100% class=cb>";
            html += "<tr>";
            html += "<td class=htitle width=10%>序號</td>";
            html += "<td class=htitle width=10%>棟別</td>";
            html += "<td class=htitle width=10%>戶號</td>";
            html += "<td class=htitle width=20%>姓名</td>";
            html += "<td class=htitle width=20%>折扣</td>";
            html += "<td class=htitle width=10%>使用</td>";
            html += "<td class=htitle width=20%>備註</td>";
            html += "</tr>";
            foreach (string[] oneRecord in data) html += HtmlMakePanelOne(oneRecord);
            html += "</table>";
            html += "</body></html>";
            return html;
        }
        /// <summary>
        /// Needs at least seven fields: indices 0, 1, 2, 3, 5 and 6 fill the first six columns,
        /// index 4 is not shown, and the last (note) column is always blank.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps)
        {
            string str = "";
            str += "<tr class=tdw>";
            str += "<td class=tno width=10%>" + WebUtility.HtmlEncode(arps[0]) + "</td>";
            str += "<td class=tno width=10%>" + WebUtility.HtmlEncode(arps[1]) + "</td>";
            str += "<td class=tno width=10%>" + WebUtility.HtmlEncode(arps[2]) + "</td>";
            str += "<td class=tno width=20%>" + WebUtility.HtmlEncode(arps[3]) + "</td>";
            str += "<td class=tno width=20%>" + WebUtility.HtmlEncode(arps[5]) + "</td>";
            str += "<td class=tno width=10%>" + WebUtility.HtmlEncode(arps[6]) + "</td>";
            str += "<td class=tno width=20%>&nbsp;</td>";
            str += "</tr>";
            return str;
        }
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // If initialization fails, no page is drawn and the web area stays empty.
            if (!e.IsSuccess) return;
            UpdateHtml();
        }
    }
}
