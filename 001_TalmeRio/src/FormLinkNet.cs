using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace TalmeRio
{
    // The link-net page, G5/2 (job 137): the portal's link page beside G5/0 API (index.html) and G5/1
    // DOC (doc.html), in a page of FormMain (FormMain makes it an MDI child after ShowWindow).
    public class FormLinkNet : Form
    {
        // FormMain.cs sets its MdiParent after ShowWindow.
        public static FormLinkNet Core;
        private WebView2 wv1;
        private bool initOk = false;
        private string url;

        public FormLinkNet()
        {
            wv1 = new WebView2();
            ((ISupportInitialize)wv1).BeginInit();
            SuspendLayout();
            wv1.Dock = DockStyle.Fill;
            wv1.DefaultBackgroundColor = Color.White;
            wv1.CoreWebView2InitializationCompleted += wv1_CoreWebView2InitializationCompleted;
            Controls.Add(wv1);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(202, 201, 201);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(PublicVar.subFormW, PublicVar.subFormH);
            Location = new Point(PublicVar.subFormX, PublicVar.subFormY);
            ((ISupportInitialize)wv1).EndInit();
            ResumeLayout(false);
            wv1.EnsureCoreWebView2Async();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
        }

        // FormMain.cs
        public static void ShowWindow()
        {
            if (Core == null || Core.IsDisposed) Core = new FormLinkNet();
            // The r value changes from call to call so the web view does not reuse a cached copy.
            Core.url = "https://portal.example/v1/tm/link.html?r=" + DateTime.Now.ToString("yyyyMMddhhmmss");
            Core.Location = new Point(PublicVar.subFormX, PublicVar.subFormY);
            Core.Show();
            Core.BringToFront();
            Core.Navigate();
        }

        private void Navigate()
        {
            if (initOk && url != null) wv1.CoreWebView2.Navigate(url);
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            initOk = true;
            Navigate();
        }
    }
}
