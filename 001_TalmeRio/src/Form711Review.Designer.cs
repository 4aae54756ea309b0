namespace TalmeRio
{
    partial class Form711Review
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelWeb;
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
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new System.Drawing.Point(6, 34);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(698, 213);
            this.panelWeb.TabIndex = 0;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.CreationProperties = null;
            this.wv1.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wv1.Location = new System.Drawing.Point(0, 0);
            this.wv1.Name = "wv1";
            this.wv1.Size = new System.Drawing.Size(698, 213);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // Form711Review
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back12;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(710, 439);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form711Review";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form711Review";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
