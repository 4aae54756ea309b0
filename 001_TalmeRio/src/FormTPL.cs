/*
 * Shows a list of income records as generated HTML in a WebView2 control that fills a borderless
 * window. The constructor starts WebView2 setup without waiting for it; the
 * InitializationCompleted handler then sets initOk and does the first render. Until initOk is set,
 * UpdateHtml does nothing. Each render registers an HtmlCall host object, maps the "talmerio" host
 * to the HTML root folder and loads one page built from the rows of SqliteFunc.GetInComes. The
 * page's buttons call back into HtmlCall. CloseAll and ShowWindow hide and show the form by moving
 * it off screen and back, not by closing it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    public class FormTPL : Form
    {
        private Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        /// <summary>
        /// Set only after WebView2 reports a successful start; CoreWebView2 cannot be used before
        /// that, so UpdateHtml checks this flag first.
        /// </summary>
        bool initOk = false;
        private System.ComponentModel.IContainer components = null;

        public FormTPL()
        {
            InitializeComponent();
            // Starts WebView2 setup without awaiting it, so the first render happens later in
            // wv1_CoreWebView2InitializationCompleted.
            wv1.EnsureCoreWebView2Async();
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            // Runs after InitializeComponent, so this configured zoom replaces the designer value
            // of 1.
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
        }
        public void CloseAll()
        {
            // Hides the form by moving it to x = 10000, off any normal screen area; the form and
            // its WebView2 stay alive and can be shown again by ShowWindow.
            this.Location = new System.Drawing.Point(10000, 0);
        }

        /// <summary>
        /// Puts the form back at (0, 140), where the designer first places it, and rebuilds the
        /// page first only when needRefresh is true.
        /// </summary>
        public void ShowWindow(bool needRefresh = false)
        {
            if (needRefresh) UpdateHtml();
            this.Location = new System.Drawing.Point(0, 140);
            this.Show();
            this.BringToFront();
        }

        public void UpdateHtml()
        {
            if (!initOk) return;
            // Every refresh registers a new HtmlCall instance under the same name; the page
            // scripts sp and spu look it up through window.chrome.webview.hostObjects.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping(
        "talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        private string HmtlMake()
        {
            List<string[]> arp = SqliteFunc.GetInComes("");
            int sumCredit = 0;

            String s1 = HtmlFunc.GetHtml();
            // The base href sends relative URLs to the mapped talmerio host, and target _blank
            // makes links open in a new window.
            s1 += "<head><base href='http://talmerio' target='_blank'>";
            s1 += "<style>";
            s1 += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            s1 += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";

            s1 += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            s1 += ".tbn{border: 0;background-color:#7f8ad0;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            s1 += ".tbn:hover{color:#7f8ad0;background-color:#fff;border: 2px #7f8ad0 solid;}";
            s1 += ".bno{color:#4a4a4a;font-size:16pt;text-align:right;font-weight: bold;}";
            s1 += ".btime{color:#adadad;font-size:12pt;font-weight: bold;text-align:center;}";
            s1 += ".note{color:#4a4a4a;font-size:12pt;font-weight: bold;}";
            s1 += ".gold{color:#fa860a;font-size:16pt;font-weight: bold;text-align:right;}";
            s1 += ".sums{color:#5e97a5;font-size:16pt;font-weight: bold;text-align:right;}";
            s1 += ".sums2{color:#ef0e0e;font-size:16pt;font-weight: bold;text-align:right;}";
            s1 += ".pm{color:#c0d6db;font-size:20pt;font-weight: bold;}";
            s1 += ".pmc{color:#D0EAF0;font-size:12pt;font-weight: bold;}";
            s1 += ".pmb{background-color:#276e82;font-size:12pt;font-weight: bold;height:45px}";

            s1 += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            s1 += ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            s1 += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            s1 += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            s1 += "</style>";

            s1 += "</head>";
            s1 += "<body class=bodyset>";
            s1 += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";

            s1 += "<table border=0 width=100% class=cb>";
            s1 += "<tr><td>";
            // iop is the number on each row's button, and Pno holds the item[5] value of the last
            // counted row.
            int iop=0;
            string Pno = "";
            int PnoNum = -1;
            foreach (var item in arp)
            {
                // Rows with an empty item[1] are skipped; this also keeps Convert.ToInt32 in
                // HtmlMakePanelOne from failing on an empty type.
                if (item[1] == "") continue;

                // iop goes up when item[5] differs from the previous row's value, and also when it
                // repeats but item[17], read as an integer, differs from PnoNum.
                if (Pno != item[5])
                {
                    Pno = item[5];
                    iop += 1;
                }else if (PnoNum != Convert.ToInt32(item[17]))
                {
                    iop += 1;
                }

                // Running total: rows with item[17] = "1" add nothing. For amounts 100 then 200
                // with item[17] "0" then "1", both rows show 100.
                if(item[17] != "1") sumCredit += SqlFunc.GetNumIntNoErr(item[11]);
                s1 += HtmlMakePanelOne(item, sumCredit, iop);
            }
            s1 += "</td></tr>";
            s1 += "</table>";

            s1 += "</td></tr>";
            s1 += "</table>";

            s1 += "<script type=\"text/javascript\">";
            // sp and spu pass a record id to the host methods FormInComeShow and InComePnoDel; the
            // row buttons call sp with arps[0].
            s1 += "async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s1 += "await hobj.FormInComeShow(n);";
            s1 += "}";
            s1 += "async function spu(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s1 += "await hobj.InComePnoDel(n);";
            s1 += "}";
            // These functions set the src of the element they are called on, switching between
            // three images in each of the creport_a1 and creport_a2 sets.
            s1 += "function rf(){this.setAttribute('src', 'img/creport_a1_1.png');}";
            s1 += "function cf(){this.setAttribute('src','img/creport_a1_2.png');}";
            s1 += "function df(){this.setAttribute('src','img/creport_a1_3.png');}";
            s1 += "function rfp(){this.setAttribute('src', 'img/creport_a2_1.png');}";
            s1 += "function cfp(){this.setAttribute('src','img/creport_a2_2.png');}";
            s1 += "function dfp(){this.setAttribute('src','img/creport_a2_3.png');}";

            s1 += HtmlFunc.GetScriptBind();

            s1 += HtmlFunc.GetScriptImgBn();
            s1 += "</script>";
            s1 += "</body></html>";
            return s1;
        }

        /// <summary>
        /// Builds one row as a nested table: button and reference, a bar, arps[7], type text and
        /// amount, a bar, payment method, a bar, and the running total. Fields used by position:
        /// [1] type, [16] payment code, [17] flag, [11] amount.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int sumCredit,int nIdx, bool settled = false)
        {
            // Blank fields become a single space. The change is made in the caller's array, so a
            // blank arps[16] ends up in the cash branch.
            for (int i=0; i < arps.Length; i++) { if (arps[i] == "") arps[i] = " "; }
            int paytype = Convert.ToInt32(arps[1]);
            string[] bnc = new string[5];
            if (paytype <= 5) { bnc[0] = "tbn"; }

            string s = "<table border=0 width=100%><tr><td  class=tdw";
            if (settled) s += "s";
            s += "> ";
            s += "<table border=0 width=100%><tr>";

            // Rows with flag "0" and payment code "1" get a tbn4 button and show arps[13] and
            // arps[14] in place of arps[5] and arps[6].
            if (arps[17] == "0" && arps[16] == "1")
            {
                s += "<td width=60px><input type=button class=tbn4 value='" + nIdx + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                s += "<td width=210px><font class=tno2>" + WebUtility.HtmlEncode(arps[13]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[14]) + "</font></td>";
            }
            else { 
                // Other rows get a tbn button for types up to 5 and a tbn2 button for higher
                // types.
                if(Convert.ToInt32(arps[1]) <=5) 
                {
						s += "<td width=60px><input type=button class=tbn value='" + nIdx + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                        s += "<td width=210px><font class=tno>" + WebUtility.HtmlEncode(arps[5]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
				}
				else
				{
						s += "<td width=60px><input type=button class=tbn2 value='" + nIdx + "' onclick=\"sp(" + arps[0] + ");\"></td>";
				        s += "<td width=210px><font class=tno3>" + WebUtility.HtmlEncode(arps[5]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
				}
			}

            s += "<td width=2px class=barw></td>";
            s += "<td width=100px class=hhn>" + WebUtility.HtmlEncode(arps[7]) + "</td>";

            // Types 0–3 share their text with types 6–9. For those types, a flag of "1" shows "-"
            // in place of the arps[11] amount. Types 4 and 5 always show "-", and any other type
            // adds no text or amount cell.
            if (arps[1] == "0" || arps[1] == "6")
            {
                s += "<td width=300px><font class=hhnc>管理費" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
                if (arps[17] == "1") { s += "<td width=100px class=gold>-</td>"; }
                else { s += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>"; }

            }
            else if (arps[1] == "1" || arps[1] == "7")
            {
                s += "<td width=300px><font class=hhnc>汽車租金" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
                if (arps[17] == "1") { s += "<td width=100px class=gold>-</td>"; }
                else { s += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>"; }
            }
            else if (arps[1] == "2" || arps[1] == "8")
            {
                s += "<td width=300px><font class=hhnc>機車租金" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
                if (arps[17] == "1") { s += "<td width=100px class=gold>-</td>"; }
                else { s += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>"; }
            }
            else if (arps[1] == "3" || arps[1] == "9")
            {
                s += "<td width=300px><font class=hhnc>" + WebUtility.HtmlEncode(arps[4]) + "-" + WebUtility.HtmlEncode(arps[15]) + "</font></td>";
                if (arps[17] == "1") { s += "<td width=100px class=gold>-</td>"; }
                else { s += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>"; }
            }
            else if (arps[1] == "4")
            {
                s += "<td width=300px><font class=hhnc>收據作廢</font></td>";
                s += "<td width=100px class=gold>-</td>";
            }
            else if (arps[1] == "5")
            {
                s += "<td width=300px><font class=hhnc>" + WebUtility.HtmlEncode(arps[15]) + "</font></td>";
                s += "<td width=100px class=gold>-</td>";
            }
            
			s += "<td width=2px class=barw></td>";

                // Types above 5 are always labelled as remittance. Otherwise arps[16] chooses the
                // label: "1" gives cheque, or cheque cashed unless the flag is "1"; "2"
                // remittance, "3" convenience store, "4" the note alone, "5"/"6" cheque, "7"
                // cheque cashed, and any other value cash.
                string payNote = WebUtility.HtmlEncode(arps[2]);
                if (paytype > 5)
                {
                    s += "<td width=75px class=sc>匯款<br>" + payNote + "</td>";
                }
                else if(arps[16] == "1")
                {
                    if (arps[17] == "1")
                    { s += "<td width=75px class=sc>支票<br>" + payNote + "</td>"; }
                    else
                    { s += "<td width=75px class=sc>支票兌現<br>" + payNote + "</td>"; }
                    
                }
                else if (arps[16] == "2")
                {
                    s += "<td width=75px class=sc>匯款<BR>" + payNote + "</td>";
                }
                else if (arps[16] == "3")
                {
                    s += "<td width=75px class=sc>超商<BR>" + payNote + "</td>";
                }
                else if (arps[16] == "4")
                {
                    s += "<td width=75px class=sc>" + payNote + "</td>";
                }
                else if (arps[16] == "5")
                {
                    s += "<td width=75px class=sc>支票<BR>" + payNote + "</td>";
                }
                else if (arps[16] == "6")
                {
                    s += "<td width=75px class=sc>支票<BR>" + payNote + "</td>";
                }
                else if (arps[16] == "7")
                {
                    s += "<td width=75px class=sc>支票兌現<BR>" + payNote + "</td>";
                }
                else
                {
                    s += "<td width=75px class=sc>現金<BR>" + payNote + "</td>";
                }
            s += "<td class=barw></td>";
            // Shows the running total handed in by HmtlMake, not this row's own amount.
            s += "<td width=130px class=sums>" + SqlFunc.GetNumTag(sumCredit.ToString(), false) + "</td>";
            s += "</tr></table>";
            s += "</td></tr></table>";
            return s;
        }


        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // If WebView2 fails to start, initOk stays false and the page is never rendered.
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
        /// Designer layout: a 1920 × 900 borderless form kept out of the taskbar, holding a 1020 ×
        /// 900 panel at x = 460 that the WebView2 fills completely; the InitializationCompleted
        /// handler is attached here.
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
            this.panelWeb.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(1020, 900);
            this.panelWeb.TabIndex = 0;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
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
            // FormTPL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.Font = ToolFont.GetFont(10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormTPL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormTPL";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
