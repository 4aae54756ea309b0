namespace TalmeRio
{
    partial class FormCBalance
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelPay = new System.Windows.Forms.Panel();
            this.panelPayWeb = new System.Windows.Forms.Panel();
            this.wvPay = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelGet = new System.Windows.Forms.Panel();
            this.panelGetWeb = new System.Windows.Forms.Panel();
            this.wvGet = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.panelPay.SuspendLayout();
            this.panelPayWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvPay)).BeginInit();
            this.panelGet.SuspendLayout();
            this.panelGetWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvGet)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new System.Drawing.Point(460, 0);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(1020, 900);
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
            this.wv1.Size = new System.Drawing.Size(1020, 900);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // panelPay
            // 
            this.panelPay.BackgroundImage = global::TalmeRio.Properties.Resources.change2_back1;
            this.panelPay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelPay.Controls.Add(this.panelPayWeb);
            this.panelPay.Location = new System.Drawing.Point(29, 12);
            this.panelPay.Name = "panelPay";
            this.panelPay.Size = new System.Drawing.Size(596, 348);
            this.panelPay.TabIndex = 1;
            // 
            // panelPayWeb
            // 
            this.panelPayWeb.Controls.Add(this.wvPay);
            this.panelPayWeb.Location = new System.Drawing.Point(8, 38);
            this.panelPayWeb.Name = "panelPayWeb";
            this.panelPayWeb.Size = new System.Drawing.Size(580, 250);
            this.panelPayWeb.TabIndex = 0;
            // 
            // wvPay
            // 
            this.wvPay.AllowExternalDrop = true;
            this.wvPay.CreationProperties = null;
            this.wvPay.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wvPay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wvPay.Location = new System.Drawing.Point(0, 0);
            this.wvPay.Name = "wvPay";
            this.wvPay.Size = new System.Drawing.Size(580, 250);
            this.wvPay.TabIndex = 0;
            this.wvPay.ZoomFactor = 1D;
            this.wvPay.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wvPay_CoreWebView2InitializationCompleted);
            // 
            // panelGet
            // 
            this.panelGet.BackgroundImage = global::TalmeRio.Properties.Resources.change2_back2;
            this.panelGet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelGet.Controls.Add(this.panelGetWeb);
            this.panelGet.Location = new System.Drawing.Point(29, 366);
            this.panelGet.Name = "panelGet";
            this.panelGet.Size = new System.Drawing.Size(596, 348);
            this.panelGet.TabIndex = 2;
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
            this.wvGet.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wvGet_CoreWebView2InitializationCompleted);
            // 
            // FormCBalance
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelGet);
            this.Controls.Add(this.panelPay);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "FormCBalance";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormCBalance";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.panelPay.ResumeLayout(false);
            this.panelPayWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wvPay)).EndInit();
            this.panelGet.ResumeLayout(false);
            this.panelGetWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wvGet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private System.Windows.Forms.Panel panelPay;
        private System.Windows.Forms.Panel panelGet;
        private System.Windows.Forms.Panel panelPayWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wvPay;
        private System.Windows.Forms.Panel panelGetWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wvGet;
    }
}
