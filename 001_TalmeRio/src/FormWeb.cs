using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace TalmeRio
{
    // In-app browser for the portal pages: G5/0 API (index.html), G5/1 DOC (doc.html) and G4/5 ATlock.
    // A page of FormMain: an MDI child over the page area, as the other pages; FormMain
    // hides it on every page switch.
    public class FormWeb : Form
    {
        // The one open window; ShowWindow makes it.
        static FormWeb core;
        private WebView2 wv1;
        private bool initOk = false;
        protected string url;

        public FormWeb()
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
        public static void ShowWindow(FormMain main, string url)
        {
            if (core == null || core.IsDisposed) core = new FormWeb();
            if (core.MdiParent != main) core.MdiParent = main;
            // G4/5 gives the bare host name ("portal.example"): the site's own address.
            core.url = url.Contains("://") ? url : "https://" + url;
            core.Location = new Point(PublicVar.subFormX, PublicVar.subFormY);
            core.Show();
            core.BringToFront();
            core.Navigate();
        }

        // FormMain.cs calls this on every page switch, so it does not throw: with no window open
        // there is nothing to hide.
        public static void HideWindow()
        {
            if (core != null && !core.IsDisposed)
            {
                core.Hide();
            }
        }

        protected void Navigate()
        {
            if (initOk && url != null) wv1.CoreWebView2.Navigate(url);
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            Navigate();
        }
    }
}
