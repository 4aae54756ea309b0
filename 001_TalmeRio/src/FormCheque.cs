/*
 * Lists cheques from SqliteFunc.GetInComesFake as generated HTML in a WebView2, inside an MDI
 * child of FormMain.Core. Each cheque row has two buttons that call ChequeAcc or ChequeAcc2 on the
 * HtmlCall host object. RunGo records a cheque id and shows panelQ, a confirmation panel. Only
 * that panel's confirm button runs RunGo2, which calls SaveCheque and, for two error statuses,
 * offers SaveChequeToGold after an OK/Cancel prompt. Successful cashing refreshes this list,
 * FormInComeMain and PanelRight. The confirmation panel is shown and dismissed by moving it
 * between an on-screen point and x = 10000.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    public partial class FormCheque : Form
    {
        private ImgBn[] bnsMain;
        private ImgBn[] bnsAlert;
        /// <summary>
        /// Set after the first render in the init handler. ShowWindow re-renders only when this is
        /// true, because CoreWebView2 cannot be used before initialization completes.
        /// </summary>
        private bool isInit = false;
        protected override CreateParams CreateParams
        {
            get
            {
                //避免內含圖片閃爍問題
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        public FormCheque()
        {
            InitializeComponent();
            // Makes the form an MDI child of FormMain.Core, so its Location values are relative to
            // that parent's client area.
            MdiParent = FormMain.Core;
            wv1.EnsureCoreWebView2Async();
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            // InitAlert runs its own ResBox Clear/Add/Run/Init batch to the end before the
            // ResBox.Clear below starts the batch for the close button. This keeps the two button
            // sets in separate loads.
            InitAlert();
            bnsMain = new ImgBn[1];
            ResBox.Clear();

            bnsMain[0] = new ImgBn("public_b1", new Size(48, 26), new Point(560 , 1));
            this.Controls.Add(bnsMain[0]);
            bnsMain[0].SetEvent(BnMainAcc, "0");
            ResBox.ImgBnAdd(ref bnsMain[0]);
            
            ResBox.ImgBnRun("2x.zip");
            ResBox.ImgBnInit();
        }
        /// <summary>
        /// Builds the two buttons of panelQ. Tag "0" confirms and tag "1" cancels, and BnAlertAcc
        /// handles both.
        /// </summary>
        private void InitAlert()
        {
            bnsAlert = new ImgBn[2];
            ResBox.Clear();
            bnsAlert[0] = new ImgBn("hint_a1", new Size(130, 40), new Point(60, 209));

            bnsAlert[1] = new ImgBn("hint_a2", new Size(130, 40), new Point(211, 209));
            panelQ.Controls.Add(bnsAlert[0]);
            panelQ.Controls.Add(bnsAlert[1]);
            bnsAlert[0].SetEvent(BnAlertAcc, "0");
            bnsAlert[1].SetEvent(BnAlertAcc, "1");
            ResBox.ImgBnAdd(ref bnsAlert[0]);
            ResBox.ImgBnAdd(ref bnsAlert[1]);
            ResBox.ImgBnRun("1.zip");
            ResBox.ImgBnInit();
        }
        void BnAlertAcc(string t, string arp)
        {
            // Both branches park panelQ at x = 10000 first. Only confirm goes on to RunGo2, which
            // uses the id saved by RunGo.
            if (t == "0")
            {
                panelQ.Location = new Point(10000, 0);
                RunGo2();
            }
            else
            {
                panelQ.Location = new Point(10000, 0);
            }
        }
        void BnMainAcc(string t, string arp)
        {
            // The close button hides the whole form; it is not moved off-screen like panelQ.
            CloseAll();
        }
        public void CloseAll()
        {
            this.Hide();
        }
        public void ShowWindow(bool needRefresh=false)
        {
            // Re-renders only when asked and after initialization. panelQ is always parked, so a
            // confirmation left open from an earlier visit does not reappear.
            if (needRefresh) if (isInit) UpdateHtml();
            this.Location = new Point(655, 221);
            this.Show();
            this.BringToFront();
            panelQ.Location = new Point(10000, 0);
        }
        /// <summary>
        /// Cheque id chosen by RunGo and read by RunGo2; it is -1 until RunGo is called.
        /// </summary>
        private int icno = -1;
        /// <summary>
        /// Saves nothing itself. It stores the id and moves panelQ into view, and the save waits
        /// for the confirm button.
        /// </summary>
        public void RunGo(int idx)
        {
            icno = idx;
            panelQ.Location = new Point(100, 170);
        }
        private void RunGo2()
        {
            int r;
            string errmsg = "";
            int[] golds = new int[4] { -1, -1, -1, -1 };
            // SaveCheque returns a status and fills errmsg and golds. Any r >= 0, including 0,
            // takes the success branch below.
            r = SqliteFunc.SaveCheque(icno, out errmsg, out golds);

            if (r < 0)
            {
                // For -100, the message from SaveCheque is shown with OK/Cancel. On OK the cheque
                // goes through SaveChequeToGold with golds[0] and golds[3]. If that returns r > 0,
                // this list, FormInComeMain and PanelRight are all refreshed.
                if (r == -100)
                {
                    DialogResult dr = MessageBox.Show(errmsg, "社區E助理", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        r = SqliteFunc.SaveChequeToGold(icno, golds[0], golds[3]);
                        if (r > 0)
                        {
                            FormAlert.ShowMsg( "支票轉絀額完成‧", true);
                            UpdateHtml();
                            FormInComeMain.SUpdateHtml(false);
                            PanelRight.UpdateInfo(4);
                        }
                        else
                        {
                            FormAlert.Show( "支票轉絀額錯誤!!", true);
                        }
                    }
                    

                }
                else if (r == -101)
                {
                    // For -101, a fixed question is asked instead. A positive SaveChequeToGold
                    // result here refreshes PanelRight only.
                    DialogResult dr = MessageBox.Show("區權會折扣已經使用!!是否將本單兌現金額入絀額?", "社區E助理", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        r = SqliteFunc.SaveChequeToGold(icno, golds[0], golds[3]);
                        if (r > 0)
                        {
                            FormAlert.ShowMsg( "支票轉絀額完成‧", true);
                            PanelRight.UpdateInfo(4);
                        }
                        else
                        {
                            FormAlert.Show( "支票轉絀額錯誤!!", true);
                        }
                    }
                    
                    
                }
                else if (r == -999)
                {
                    
                }
                else
                {
                    // Any other negative status shows errmsg. -999 is matched above and shows
                    // nothing.
                    FormAlert.Show( errmsg, true);
                }
                
                return;
            }
            else
            {
                FormAlert.ShowMsg( "支票兌現完成‧", true);
                UpdateHtml();
                FormInComeMain.SUpdateHtml(false);
                PanelRight.UpdateInfo(4);
            }
            
            
        }
        private void UpdateHtml()
        {
            // The host object and the folder mapping are set before NavigateToString, so sp/sp2
            // and the img/ paths work on the freshly loaded page.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        private string HmtlMake()
        {
            // Each row needs at least 13 fields, and 14 when field 1 is "3", because
            // HtmlMakePanelOne reads up to index 13.
            List<string[]> lss = SqliteFunc.GetInComesFake();
            string s = HtmlFunc.GetHtml();

            s += "<head><base href='http://talmerio' target='_blank'>";
            s += "<style>.hr{border-top: 1px solid #BCBCBC;height:2px}";
            s += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;font-weight:bold;}";

            s += ".vno{color:red;font-size:14pt;font-weight: bold;}";
            s += ".vtime{color:#7D898B;font-size:14pt;font-weight: bold;}";
            s += ".hhn{color:#000000;font-size:14pt;font-weight: bold;}";
            s += ".hhnc{color:#505D60;font-size:14pt;font-weight: bold;}";
            s += ".tno{color:#8d18b5;font-size:16pt;text-align:right;font-weight: bold;}";
            s += ".ttime{color:#FA860A;font-size:16pt;text-align:right;font-weight: bold;}";
            s += ".gold{color:#FA860A;font-size:16pt;text-align:right;font-weight: bold;}";
            s += ".tbn{align:center;border: 0;background-color:#7DA94E;color:#000;border-radius:5px;cursor: pointer;width:140px;height:40px;font-size:18px;}";
            s += ".tbn:hover{align:center;color:#003C9D;background-color:#fff;border: 2px #7DA94E solid;}";
            s += ".tbn2{align:center;border: 0;background-color:#ffc7c0;color:#000;border-radius:5px;cursor: pointer;width:140px;height:40px;font-size:18px;}";
            s += ".tbn2:hover{align:center;color:#003C9D;background-color:#fff;border: 2px #ffc7c0 solid;}";
            s += ".tdw{background-color:#e8e8e8}";
            s += ".tdw:hover{background-color:#f6f6f6}";
            s += "</style>";
            s += "</head>";

            s += "<body style='background-color:#e8e8e8' oncontextmenu =\"return false\">";





            s += "<table border=0 width=100%>";
            s += "<tr><td width=150px align=center>支票內容</td><td width=250px align=center>收據內容</td><td width=150px align=center>操作</td></tr>";
            s += "<tr><td colspan=3>";
            foreach (string[] arps in lss)
            {
                s += HtmlMakePanelOne(arps);
            }
            s += "</td></tr>";
            s += "</table>";
            // sp and sp2 pass a cheque id to ChequeAcc and ChequeAcc2 on the HtmlCall host object.
            s += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
                s += "await hobj.ChequeAcc(n);";
            s += "}async function sp2(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s += "await hobj.ChequeAcc2(n);";
            s += "}";
            s += HtmlFunc.GetScriptBind();
            s += HtmlFunc.GetScriptImgBn();
            s += "</script>";
            s += "</body></html>";
            return s;
        }
        private string HtmlMakePanelOne(string[] arps)
        {
            string s;
            // Empty fields become a single space in the caller's own array. As a result, field 1
            // is never empty when it is compared below.
            for(int i=0;i<arps.Length;i++)
            {
                if (arps[i] == "") arps[i] = " ";   
            }
            s = "<table border=0 width=100%><tr><td  class=tdw>";
            s += "<table width=100% border=1 class=cb><tr>";
            // The left cell shows field 11, then the date in field 12 via TimeToRocYMD, then field
            // 9 parsed with GetNumIntNoErr and formatted by GetNumTag.
            s += "<td width=150px><font class=tno>" + WebUtility.HtmlEncode(arps[11]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocYMD(arps[12]) + "</font><br><font class=gold>" + SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(arps[9]), false) + "</font></td>";
            s += "<td width=250px><font class=hhn>" + WebUtility.HtmlEncode(arps[5]) + "<br>" + SqlFunc.TimeToRocYMD(arps[4]) + "</font><br><font class=vno>"+WebUtility.HtmlEncode(arps[3])+ "</font><br>";
            // Field 1 picks the last line of the middle cell. "0", "1" and "2" show a fixed label
            // plus MBiToString(field 8). "3" shows fields 2 and 13 joined by '-', so "A" and "B"
            // give A-B.
            if (arps[1] == "0") { s += "<font class=hhnc>管理費" + SqlFunc.MBiToString(arps[8]) + "</font></td>"; }
            else if (arps[1] == "1") { s += "<font class=hhnc>汽車租金" + SqlFunc.MBiToString(arps[8]) + "</font></td>"; }
            else if (arps[1] == "2") { s += "<font class=hhnc>機車租金" + SqlFunc.MBiToString(arps[8]) + "</font></td>"; }
            else if (arps[1] == "3") { s += "<font class=hhnc>" + WebUtility.HtmlEncode(arps[2]) + "-"+WebUtility.HtmlEncode(arps[13]) + "</font></td>"; }
            // Example: arps[0] = "12" wires the cash button to sp(12) and the void button to
            // sp2(12).
            s += "<td width=150px align=center><input type=button class=tbn value='兌現' onclick=\"sp(" + arps[0] + ");\"><br><br>";
            s += "<input type=button class=tbn2 value='作廢' onclick=\"sp2(" + arps[0] + ");\"></td>";
            s += "</tr></table>";
            s += "</td></tr></table>";
            
            return s;
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // Renders before setting isInit. A failed initialization leaves isInit false, so
            // ShowWindow never tries to re-render.
            if (!e.IsSuccess) return;
            UpdateHtml();
            isInit = true;
        }
    }
}
