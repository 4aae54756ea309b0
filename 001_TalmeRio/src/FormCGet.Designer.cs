namespace TalmeRio
{
    partial class FormCGet
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panelGet = new System.Windows.Forms.Panel();
            this.panelGetWeb = new System.Windows.Forms.Panel();
            this.wvGet = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelGet.SuspendLayout();
            this.panelGetWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvGet)).BeginInit();
            this.SuspendLayout();
            // 
            // panelGet
            // 
            this.panelGet.BackgroundImage = global::TalmeRio.Properties.Resources.change2_back2;
            this.panelGet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelGet.Controls.Add(this.panelGetWeb);
            this.panelGet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGet.Location = new System.Drawing.Point(0, 0);
            this.panelGet.Name = "panelGet";
            this.panelGet.Size = new System.Drawing.Size(596, 348);
            this.panelGet.TabIndex = 3;
            // 
            // panelGetWeb
            // 
            this.panelGetWeb.Controls.Add(this.wvGet);
            this.panelGetWeb.Location = new System.Drawing.Point(8, 38);
            this.panelGetWeb.Name = "panelGetWeb";
            this.panelGetWeb.Size = new System.Drawing.Size(580, 250);
            this.panelGetWeb.TabIndex = 1;
            // 
            // wvGet
            // 
            this.wvGet.AllowExternalDrop = true;
            this.wvGet.CreationProperties = null;
            this.wvGet.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wvGet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wvGet.Location = new System.Drawing.Point(0, 0);
            this.wvGet.Name = "wvGet";
            this.wvGet.Size = new System.Drawing.Size(580, 250);
            this.wvGet.TabIndex = 0;
            this.wvGet.ZoomFactor = 1D;
            this.wvGet.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wvGet_CoreWebView2InitializationCompleted_1);
            // 
            // FormCGet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(596, 348);
            this.Controls.Add(this.panelGet);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormCGet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormCGet";
            this.TopMost = true;
            this.panelGet.ResumeLayout(false);
            this.panelGetWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wvGet)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelGet;
        private System.Windows.Forms.Panel panelGetWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wvGet;
    }
}
