using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    partial class FormMeetlogInfo
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;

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
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new Point(21, 109);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new Size(938, 446);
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
            this.wv1.Size = new Size(938, 446);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // FormMeetlogInfo
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.hhod_back4;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(978, 566);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormMeetlogInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FormMeetlogInfo";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
