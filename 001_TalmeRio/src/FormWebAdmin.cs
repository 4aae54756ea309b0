using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace TalmeRio
{
    // The admin site's pages: its sign-in and its DB list, SiteRoot show.php, opened by
    // GlobalFunc.SiteDbList. A window of its own, since no community is open while the list is shown.
    // The page's script reaches the program through the host object HtmlCall: ForSiteCall2("listfirst",
    // jwt) after the sign-in, then list, open, up, lastdb and rdb (GlobalFunc.SiteCall).
    public class FormWebAdmin : Form
    {
        public static FormWebAdmin Core;
        private WebView2 wv1;
        private bool initOk = false;
        private string url;

        public FormWebAdmin()
        {
            Core = this;
            wv1 = new WebView2();
            ((ISupportInitialize)wv1).BeginInit();
            SuspendLayout();
            wv1.Dock = DockStyle.Fill;
            wv1.DefaultBackgroundColor = Color.White;
            wv1.CoreWebView2InitializationCompleted += wv1_CoreWebView2InitializationCompleted;
            Controls.Add(wv1);
            Text = PublicVar.appTitle + " - 管理網站";
            ClientSize = new Size(1280, 860);
            StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)wv1).EndInit();
            ResumeLayout(false);
            FormClosed += (s, e) => { if (Core == this) Core = null; };
            wv1.EnsureCoreWebView2Async();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
        }

        // GlobalFunc.cs: SiteDbList
        public static void ShowWindow(string url)
        {
            if (Core == null || Core.IsDisposed) Core = new FormWebAdmin();
            Core.url = url;
            Core.Show();
            Core.BringToFront();
            Core.Navigate();
        }

        private void Navigate()
        {
            if (!initOk || url == null) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.Navigate(url);
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            Navigate();
        }
    }
}
