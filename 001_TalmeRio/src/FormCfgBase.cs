/*
 * Shows the community's basic data as an HTML page in a WebView2 and edits seven of those values
 * in a separate panel. The page's edit image calls back through the HtmlCall host object into
 * ShowPanel, which fills the boxes from GlobalState.cfgapp. Save writes the boxes through
 * SqliteFunc.SaveCfgAppBase, copies them into cfgapp and redraws the page. cfgIdx, captions and
 * txs are index-aligned, so changing one of them means changing all three.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    // Basic data settings, G4/0. FormMain makes it an MDI child; HtmlCall reaches it through
    // GlobalState.formCfgBase (FormCfgBaseShow). Laid out like FormCfgReport: a page listing the
    // community's basic data (cfgapp) with an edit button, sp(1), that opens the edit panel.
    // Edited: [3] community name, [2] the line under it on report covers, [4] address, [5] phone,
    // [6] fax, [7] e-mail, [10] note. Shown only: [8] households, [14] car and [15] motorbike seats.
    public class FormCfgBase : Form
    {
        private Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        /// <summary>
        /// The edit panel is never hidden with Visible: it is parked at x=10000 and moved on screen
        /// to show it.
        /// </summary>
        private Panel panel1;
        private ImgBn[] bns;
        /// <summary>
        /// txs[i] edits cfgapp[cfgIdx[i]] and is labelled captions[i].
        /// </summary>
        private TextBox[] txs;
        // cfgapp indexes of the seven boxes, and their captions.
        private static readonly int[] cfgIdx = { 3, 2, 4, 5, 6, 7, 10 };
        private static readonly string[] captions = { "社區名稱", "報表副標題", "地址", "電話", "傳真", "電子信箱", "備註" };

        public FormCfgBase()
        {
            // Registered first, so that HtmlCall can reach this form as soon as the page exists.
            GlobalState.formCfgBase = this;
            panelWeb = new Panel();
            wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)wv1).BeginInit();
            SuspendLayout();
            panelWeb.Location = new Point(460, 0);
            panelWeb.Size = new Size(1020, 900);
            wv1.Dock = DockStyle.Fill;
            wv1.DefaultBackgroundColor = Color.White;
            wv1.CoreWebView2InitializationCompleted += wv1_CoreWebView2InitializationCompleted;
            panelWeb.Controls.Add(wv1);
            panel1.BackColor = Color.FromArgb(255, 240, 240, 240);
            panel1.Size = new Size(700, 420);
            // Starts off screen; ShowPanel brings it into view.
            panel1.Location = new Point(10000, 0);
            Controls.Add(panel1);
            Controls.Add(panelWeb);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(202, 201, 201);
            ClientSize = new Size(1920, 900);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 140);
            ((System.ComponentModel.ISupportInitialize)wv1).EndInit();
            ResumeLayout(false);

            // Initialization runs asynchronously, and CoreWebView2 stays null until
            // wv1_CoreWebView2InitializationCompleted fires. Until then UpdateHtml does nothing,
            // and the handler draws the first page.
            wv1.EnsureCoreWebView2Async();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();

            // 0 closes the edit panel, 1 saves it (the images FormCfgReport's panels use).
            bns = new ImgBn[2];
            // The buttons are registered, their images are loaded from "20.zip" and the buttons
            // are initialized in that order, before they are placed on panel1.
            ResBox.Clear();
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(645, 1));
            bns[1] = new ImgBn("public_b7", new Size(130, 74), new Point(560, 40));
            for (int i = 0; i < bns.Length; i++)
            {
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
            }
            ResBox.ImgBnRun("20.zip");
            ResBox.ImgBnInit();
            panel1.Controls.Add(bns[0]);
            panel1.Controls.Add(bns[1]);

            txs = new TextBox[cfgIdx.Length];
            for (int i = 0; i < txs.Length; i++)
            {
                Label lb = new Label();
                lb.AutoSize = true;
                lb.BackColor = Color.Transparent;
                lb.Font = ToolFont.GetFont(14, FontStyle.Bold);
                lb.ForeColor = Color.FromArgb(255, 23, 81, 96);
                lb.Text = captions[i];
                lb.Location = new Point(20, 45 + i * 50);
                panel1.Controls.Add(lb);
                txs[i] = ToolUI.MakeTextBox(new Size(360, 1), new Point(170, 45 + i * 50), Color.FromArgb(255, 0, 0, 0),
                    Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, i == 6 ? 200 : 80, i + 1, 0);
                // Enter moves focus to the next box, like Tab.
                txs[i].KeyDown += Txs_KeyDown;
                panel1.Controls.Add(txs[i]);
            }
        }

        // FormMain.cs. isFirst opens the edit panel at once.
        public void ShowWindow(bool isFirst)
        {
            // The page is rebuilt on every show, so it reflects the current cfgapp.
            UpdateHtml();
            Location = new Point(0, 140);
            Show();
            BringToFront();
            if (isFirst) ShowPanel(1);
        }

        // HtmlCall.cs: FormCfgBaseShow(idx). 1 opens the edit panel; other values do nothing.
        public void ShowPanel(int idx)
        {
            if (idx != 1) return;
            // The boxes are refilled from cfgapp each time the panel opens, so edits left in a
            // panel closed without saving are thrown away.
            for (int i = 0; i < txs.Length; i++) txs[i].Text = GlobalState.cfgapp[cfgIdx[i]];
            panel1.Location = new Point(560, 200);
            panel1.BringToFront();
        }

        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Closing only parks the panel; nothing is saved.
                    panel1.Location = new Point(10000, 0);
                    break;
                case 1:
                    Save();
                    break;
            }
        }

        /// <summary>
        /// The community name may not be empty (it titles every report and names the save folder).
        /// </summary>
        private void Save()
        {
            string[] v = new string[txs.Length];
            // Values are trimmed, and v[0] is the community name because cfgIdx[0] is 3.
            for (int i = 0; i < txs.Length; i++) v[i] = txs[i].Text.Trim();
            if (v[0].Length == 0)
            {
                FormAlert.Show("請輸入 社區名稱!!", true);
                return;
            }
            // A negative result means the save failed. cfgapp and the page then keep their old
            // values, and the panel stays open with the edits.
            if (SqliteFunc.SaveCfgAppBase(v) < 0)
            {
                FormAlert.Show("基本資料 存檔失敗!!", true);
                return;
            }
            // cfgapp is updated only after the database save succeeds, so the in-memory copy and
            // the stored data stay in step.
            for (int i = 0; i < txs.Length; i++) GlobalState.cfgapp[cfgIdx[i]] = v[i];
            panel1.Location = new Point(10000, 0);
            UpdateHtml();
        }

        private void Txs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }

        private void UpdateHtml()
        {
            if (wv1.CoreWebView2 == null) return;
            // Re-registers HtmlCall on each redraw so the page script's hostObjects.HtmlCall is
            // available.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // Maps the virtual host "talmerio" to HtmlPathRoot, so the page's base href resolves
            // img2/ images from that folder.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        private string HmtlMake()
        {
            string[] c = GlobalState.cfgapp;
            string msg = HtmlFunc.GetHtml();
            msg += "<head><base href='http://talmerio' target='_blank'>";
            msg += "<style>" + HtmlFunc.GetBodySetCSS();
            msg += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}";
            msg += ".main{color:#175160;font-size:20pt;text-align:left;font-weight: bold;}";
            msg += ".ht{color:#1A7690;font-size:16pt;text-align:center;font-weight: bold; width:160px;}";
            msg += ".hc{color:#3B9A6C;font-size:16pt;text-align:left;font-weight: bold;}";
            msg += "</style></head>";
            msg += "<body class=bodyset oncontextmenu =\"return false\">";
            msg += "<table border=0 width=100%><tr><td class=main width=200px>基本資料</td><td><table border=1 width=600px class=cb>";
            for (int i = 0; i < cfgIdx.Length; i++)
            {
                // Values are HTML-encoded, so characters such as < or & in community data show as
                // text.
                msg += "<tr><td class=ht>" + captions[i] + "</td><td class=hc>" + WebUtility.HtmlEncode(c[cfgIdx[i]]) + "</td></tr>";
            }
            // Households and the car and motorbike seat counts come from cfgapp[8], [14] and [15]
            // and are shown but not edited here.
            msg += "<tr><td class=ht>戶數</td><td class=hc>" + WebUtility.HtmlEncode(c[8]) + "</td></tr>";
            msg += "<tr><td class=ht>汽車位</td><td class=hc>" + WebUtility.HtmlEncode(c[14]) + "</td></tr>";
            msg += "<tr><td class=ht>機車位</td><td class=hc>" + WebUtility.HtmlEncode(c[15]) + "</td></tr>";
            msg += "</table></td>";
            // Clicking the image runs sp(1), which calls FormCfgBaseShow(1) on the host and ends
            // in ShowPanel(1); cf and rf swap the hover image.
            msg += "<td align=right valign=top width=250px><img src=\"img2/cost_d2_1.png\" onclick=\"sp(1);\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr></table>";
            // Host object calls return promises, hence the async function with await.
            msg += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            msg += "await hobj.FormCfgBaseShow(n);";
            msg += "}";
            msg += "function rf(){this.setAttribute('src', 'img2/cost_d2_1.png');}";
            msg += "function cf(){this.setAttribute('src','img2/cost_d2_2.png');}";
            msg += "function df(){this.setAttribute('src','img2/cost_d2_3.png');}";
            msg += HtmlFunc.GetScriptBind();
            msg += HtmlFunc.GetScriptImgBn();
            msg += "</script>";
            msg += "</body></html>";
            return msg;
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // If initialization fails, the view stays blank and no page is drawn.
            if (!e.IsSuccess) return;
            UpdateHtml();
        }
    }
}
