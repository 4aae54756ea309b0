using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalmeRio
{
    public class FormCopyRight : Form
    {
        public static FormCopyRight Core;
        ImgBn[] bnsMain;
        Panel panelWeb;
        WebView2 wv1;
        Label label1;
        bool initOk = false;
        System.ComponentModel.IContainer components = null;
        public FormCopyRight()
        {
            InitializeComponent();
            Core = this;
            wv1.EnsureCoreWebView2Async(null, null);
            bnsMain = new ImgBn[2];
            ResBox.Clear();
            bnsMain[0] = new ImgBn("star_b1", new Size(40, 38), new Point(10, 486));
            bnsMain[1] = new ImgBn("star_b7", new Size(60, 50), new Point(750, 480));
            for (int i = 0; i < 2; i++)
            {
                bnsMain[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);
                bnsMain[i].BackColor = Color.Transparent;
                Controls.Add(bnsMain[i]);
            }
            ResBox.ImgBnRun("22.zip");
            ResBox.ImgBnInit();
            // Button 0 is set up as an on/off toggle; BnAcc does nothing for its index.
            bnsMain[0].SetOnOff();
            bnsMain[0].Visible = true;
            bnsMain[1].Visible = true;
            label1.BackColor = Color.Transparent;
        }
        void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    break;
                case 1:
                    // The close button only hides the form and keeps Core, so ShowWindow shows
                    // this same instance again.
                    Hide();
                    break;
            }
        }
        public void ShowPanel()
        {
            Show(); Location = new Point(550, 270); BringToFront();
        }
        public static void ShowWindow()
        {
            if (Core == null) Core = new FormCopyRight();
            Core.ShowPanel();
        }
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.Close();
            Core = null;
        }
        public void UpdateHtml()
        {
            // UpdateHtml does not check initOk; in the code shown, its only caller is the handler
            // after a successful initialisation.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // Maps the host name talmerio to the HTML folder so the page can load local files by
            // that name.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        string HmtlMake()
        {
            string os = GlobalState.HtmlPathRoot + "copyright.htm";
            bool bE = File.Exists(os);
            // When the file is missing, an empty string is navigated to, which gives a blank page.
            if (!bE) return "";
            string sb = File.ReadAllText(os);
            return sb;
        }
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            initOk = e.IsSuccess;
            if (!initOk) return;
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

        private void InitializeComponent()
        {
            this.panelWeb = new Panel();
            this.wv1 = new WebView2();
            this.label1 = new Label();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new Point(13, 13);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new Size(795, 453);
            this.panelWeb.TabIndex = 0;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.CreationProperties = null;
            this.wv1.DefaultBackgroundColor = Color.White;
            this.wv1.Dock = DockStyle.Fill;
            this.wv1.Location = new Point(0, 0);
            this.wv1.Name = "wv1";
            this.wv1.Size = new Size(795, 453);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new EventHandler<CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Black;
            this.label1.Font = new Font("微軟正黑體", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(57, 490);
            this.label1.Name = "label1";
            this.label1.Size = new Size(123, 35);
            this.label1.TabIndex = 1;
            this.label1.Text = "同意條款";
            // 
            // FormCopyRight
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.star_back4;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(820, 540);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormCopyRight";
            this.ShowInTaskbar = false;
            this.Text = "FormCopyRight";
            this.TopMost = true;
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
