namespace TalmeRio
{
    partial class FormOutLay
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelOpt = new System.Windows.Forms.Panel();
            this.panelRPay = new System.Windows.Forms.Panel();
            this.panelSettle = new System.Windows.Forms.Panel();
            this.panelFast = new System.Windows.Forms.Panel();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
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
            this.wv1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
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
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(37, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 1;
            // 
            // panelOpt
            // 
            this.panelOpt.BackgroundImage = global::TalmeRio.Properties.Resources.exp_back6;
            this.panelOpt.Location = new System.Drawing.Point(37, 176);
            this.panelOpt.Name = "panelOpt";
            this.panelOpt.Size = new System.Drawing.Size(200, 100);
            this.panelOpt.TabIndex = 2;
            // 
            // panelRPay
            // 
            this.panelRPay.BackgroundImage = global::TalmeRio.Properties.Resources.exp_back5;
            this.panelRPay.Location = new System.Drawing.Point(37, 323);
            this.panelRPay.Name = "panelRPay";
            this.panelRPay.Size = new System.Drawing.Size(200, 100);
            this.panelRPay.TabIndex = 3;
            // 
            // panelSettle
            // 
            this.panelSettle.BackgroundImage = global::TalmeRio.Properties.Resources.pocket_back2;
            this.panelSettle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelSettle.Location = new System.Drawing.Point(37, 459);
            this.panelSettle.Name = "panelSettle";
            this.panelSettle.Size = new System.Drawing.Size(200, 100);
            this.panelSettle.TabIndex = 4;
            // 
            // panelFast
            // 
            this.panelFast.BackgroundImage = global::TalmeRio.Properties.Resources.exp_back8;
            this.panelFast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelFast.Location = new System.Drawing.Point(37, 602);
            this.panelFast.Name = "panelFast";
            this.panelFast.Size = new System.Drawing.Size(200, 100);
            this.panelFast.TabIndex = 5;
            // 
            // FormOutLay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelFast);
            this.Controls.Add(this.panelSettle);
            this.Controls.Add(this.panelRPay);
            this.Controls.Add(this.panelOpt);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelWeb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "FormOutLay";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormOutLay";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelOpt;
        private System.Windows.Forms.Panel panelRPay;
        private System.Windows.Forms.Panel panelSettle;
        private System.Windows.Forms.Panel panelFast;
    }
}
