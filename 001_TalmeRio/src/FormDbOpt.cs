/*
 * Shows a borderless form where the user picks, adds or restores a database entry from a WebView2
 * grid of buttons built from SqliteFunc.GetDbList. The constructor places four image buttons on
 * the form and two inside panelSn. panelSn is a serial-entry panel holding an uppercase text box,
 * and it is shown or hidden by moving it between (325, 300) and x 10000. Button 0 toggles whether
 * sf.txt exists in the working directory, and that file's presence sets the button's starting
 * state. The static OptDb opens the chosen entry, closes this form and hands control to
 * FormInit.RunBase. FormClosed clears Core, so ShowWindow creates a new form after each close.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace TalmeRio
{
    public class FormDbOpt : Form
    {
        /// <summary>
        /// Set in the constructor and cleared in FormDbOpt_FormClosed; ShowWindow builds a new form
        /// only while it is null.
        /// </summary>
        public static FormDbOpt Core;
        ImgBn[] bnsMain;
        TextBoxPro[] txsP1;
        Panel panelWeb;
        WebView2 wv1;
        Panel panelSn;
        /// <summary>
        /// Stays false until WebView2 initialisation succeeds; UpdateHtml returns early while it is
        /// false.
        /// </summary>
        bool initOk = false;
        System.ComponentModel.IContainer components = null;
        public FormDbOpt()
        {
            InitializeComponent();
            wv1.EnsureCoreWebView2Async(null, null);
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            bnsMain = new ImgBn[6];
            ResBox.Clear();
            bnsMain[0] = new ImgBn("star_b1", new Size(40, 38), new Point(10, 746));
            bnsMain[1] = new ImgBn("star_b2", new Size(140, 50), new Point(780, 740));
            bnsMain[2] = new ImgBn("star_b6", new Size(140, 50), new Point(630, 740));
            bnsMain[3] = new ImgBn("star_b7", new Size(60, 50), new Point(930, 740));
            bnsMain[4] = new ImgBn("star_c1", new Size(110, 54), new Point(55, 122));
            bnsMain[5] = new ImgBn("star_c2", new Size(110, 54), new Point(186, 122));
            for (int i = 0; i < 6; i++)
            {
                bnsMain[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
                bnsMain[i].BackColor = Color.Transparent;
            }
            // Buttons 0 to 3 belong to the form, and buttons 4 and 5 are placed in panelSn so they
            // move with it.
            for (int i = 0; i < 4; i++) Controls.Add(bnsMain[i]);
            panelSn.Controls.Add(bnsMain[4]);
            panelSn.Controls.Add(bnsMain[5]);
            ResBox.ImgBnRun("22.zip");
            ResBox.ImgBnInit();
            bnsMain[0].SetOnOff();
            txsP1 = new TextBoxPro[1];
            // The serial text box is added to panelSn, and CharacterCasing.Upper makes any typed
            // letters uppercase.
            txsP1[0] = ToolUI.MakeTextBoxPro(new Size(234, 44), new Point(58, 49), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 16F, 1, false, false, 0, 12, 0, 0);
            txsP1[0].Init(0, "點此輸入序號", KeyPressType.EngNumFlagKeyPress, false, false);
            txsP1[0].SetWatermarkFontColor(Color.Red);
            txsP1[0].txtBox.CharacterCasing = CharacterCasing.Upper;
            panelSn.Controls.Add(txsP1[0].txtBox);
            // The relative path resolves against the current working directory, the same file
            // SetShowFirst writes and deletes.
            bool bS = File.Exists("sf.txt");
            if (bS) bnsMain[0].SetOpted();
            // The serial panel starts off-screen; TransDb moves it into view.
            panelSn.Location = new Point(10000, 0);
        }
        void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    SetShowFirst();
                    break;
                case 1:
                    AddDb();
                    break;
                case 2:
                    TransDb();
                    break;
                case 3:
                    // Close raises FormClosed, which clears Core before FormInit's window is shown
                    // again.
                    Close();
                    FormInit.Core.Show();
                    break;
                case 4:
                    SnSave();
                    break;
                case 5:
                    panelSn.Location = new Point(10000, 0);
                    break;
            }
        }
        public void ShowPanel()
        {
            Show(); Location = new Point(460, 140); BringToFront();
        }
        public static void ShowWindow()
        {
            if (Core == null) Core = new FormDbOpt();
            Core.ShowPanel();
        }
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.Close();
        }
        private void SetShowFirst()
        {
            // The toggle state is compared as a string. For "1", a line "1" is appended to sf.txt,
            // which creates the file if needed. Any other state deletes the file, and File.Delete
            // does not throw when it is already missing.
            string t = bnsMain[0].GetOnOffState().ToString();
            if (t == "1")
            {
                StreamWriter sw = new StreamWriter("sf.txt", true);
                sw.WriteLine("1");
                sw.Close();
            }
            else
            {
                File.Delete("sf.txt");
            }
        }
        private void AddDb()
        {
            int iE = SqliteFunc.MutiDbAdd();
            // A negative result from MutiDbAdd shows the alert and leaves the page as it is;
            // otherwise the page is rebuilt to show the new entry.
            if (iE < 0)
            {
                FormAlert.Show("尚有待驗證社區不可再新增!!", true);
            }
            else UpdateHtml();
        }
        private void TransDb()
        {
            panelSn.Show();
            panelSn.Location = new Point(325, 300);
            panelSn.BringToFront();
        }
        /// <summary>
        /// The order is InitOpt for the chosen number, then HideWindow, which closes the form and
        /// so clears Core, and then RunBase on FormInit.
        /// </summary>
        public static void OptDb(int n)
        {
            SqliteFunc.InitOpt(n);
            HideWindow();
            FormInit.Core.RunBase();
        }
        private void SnSave()
        {
            // The panel is moved away before RestoreDbStart receives the typed serial.
            panelSn.Location = new Point(10000, 0);
            SqliteFunc.RestoreDbStart(txsP1[0].Text);
        }
        public void UpdateHtml()
        {
            if (!initOk) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        string HmtlMake()
        {
            string s = HtmlFunc.GetHtml();
            // This matches the talmerio virtual host mapping, so relative paths resolve under
            // HtmlPathRoot.
            s += "<head><base href='http://talmerio' target='_blank'>";
            s = s + "<style>";
            s = s + ".bodyset{overflow-y:scroll;background-color:#012832;margin: 0;}";
            s = s + "::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            s = s + ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 5px;}";
            s = s + ".bnt{border: 1;background-color:#c6d7dc;border-radius:10px;cursor: pointer;width:315px;height:60px;}";
            s = s + ".bnt:hover{background-color:#a6c2ca;border: 2px #7f8ad0 solid;}";
            s = s + ".pm{color:#000;font-size:18pt;font-weight: bold;}";
            s = s + ".pmc{color:#02647d;font-size:12pt;font-weight: bold;}";
            s = s + ".tdw{background-color:#000040}";
            s = s + "</style>";
            s = s + "</head>";
            s = s + "<body class=bodyset oncontextmenu =\"return false\">";
            s = s + "<table border=0 width=100% style='margin:0;padding:1;border-collapse: collapse;border-spacing:1;border:none;'><tr><td style='background-color:##012832;'>";
            s = s + "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
            s = s + "<tr><td>";
            bool bFd = false;
            int ip = 0;
            // Each row supplies [1] the number shown on the button and passed to sp, [3] the
            // display name and [4] the status code.
            List<string[]> lst = SqliteFunc.GetDbList();
            foreach (string[] arps in lst)
            {
                if (ip == 0)
                {
                    s = s + "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr>";
                }
                int iSta = SqlFunc.GetNumIntNoErr(arps[4]);
                // Entries with a status below -1 are left out entirely.
                if (iSta < -1)
                {
                    continue;
                }
                else
                {
                    // Only the first entry with status 0 is shown, because bFd is set when it is
                    // drawn. For statuses 0, 1, 0, the first two become buttons and the third is
                    // skipped.
                    if ((iSta == 0 & bFd) == true)
                    {
                        continue;
                    }
                    string stasta = "";
                    string name = WebUtility.HtmlEncode(arps[3]);
                    // Statuses -1, 0 and 1 add a bracketed label after the name; a status above 1
                    // leaves the label text empty.
                    switch (iSta)
                    {
                        case -1:
                            stasta = name + " [待連線]";
                            break;
                        case 0:
                            stasta = name + " [待驗證]";
                            bFd = true;
                            break;
                        case 1:
                            stasta = name + " [生效中]";
                            break;
                    }
                    // onclick passes the integer form of arps[1] to sp, while the label shows the
                    // HTML-encoded raw text.
                    s = s + "<td class=tdw><button class=bnt onclick=\"sp(" + SqlFunc.GetNumIntNoErr(arps[1]).ToString() + ");\"><font class=pm>" + WebUtility.HtmlEncode(arps[1]) + "</font><br><font class=pmc>" + stasta + "</font></button></td>";
                    ip++;
                    // Three buttons make a row: after the third, ip goes back to 0 and the next
                    // entry opens a new row. With five entries, for example, the rows hold three
                    // and two buttons.
                    if (ip == 3)
                    {
                        s = s + "</tr>";
                        ip = 0;
                    }
                }
            }
            if (ip != 3) s = s + "</tr>";
            s = s + "</table>";
            s = s + "</td></tr>";
            s = s + "</table>";
            s = s + "</td></tr>";
            s = s + "</table>";
            // sp forwards the clicked number to OptDb on the HtmlCall host object.
            s = s + "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s = s + "await hobj.OptDb(n);";
            s = s + "}";
            s += HtmlFunc.GetScriptBind();
            s += HtmlFunc.GetScriptImgBn();
            s = s + "</script>";
            s = s + "</body></html>";
            return s;
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure initOk stays false, and the page is never built.
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        private void FormDbOpt_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing Core lets the next ShowWindow call create a new form instead of reusing
            // this closed one.
            Core = null;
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
            this.panelWeb = new Panel();
            this.panelSn = new Panel();
            this.wv1 = new WebView2();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.panelSn);
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new Point(12, 12);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new Size(976, 716);
            this.panelWeb.TabIndex = 0;
            // 
            // panelSn
            // 
            this.panelSn.BackgroundImage = Properties.Resources.star_back3;
            this.panelSn.BackgroundImageLayout = ImageLayout.None;
            this.panelSn.Location = new Point(312, 336);
            this.panelSn.Name = "panelSn";
            this.panelSn.Size = new Size(350, 200);
            this.panelSn.TabIndex = 1;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.BackColor = Color.FromArgb(1, 40, 50);
            this.wv1.BackgroundImageLayout = ImageLayout.None;
            this.wv1.CreationProperties = null;
            this.wv1.DefaultBackgroundColor = Color.White;
            this.wv1.Dock = DockStyle.Fill;
            this.wv1.Location = new Point(0, 0);
            this.wv1.Name = "wv1";
            this.wv1.Size = new Size(976, 716);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new EventHandler<CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // FormDbOpt
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = Properties.Resources.star_back2;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(1000, 800);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormDbOpt";
            this.ShowIcon = false;
            this.Text = "社區選單";
            this.FormClosed += new FormClosedEventHandler(this.FormDbOpt_FormClosed);
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
