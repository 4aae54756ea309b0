namespace TalmeRio
{
    partial class FormPdfCommonly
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
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelPayment = new System.Windows.Forms.Panel();
            this.panelBike = new System.Windows.Forms.Panel();
            this.panelCar = new System.Windows.Forms.Panel();
            this.panelPBike = new System.Windows.Forms.Panel();
            this.panelPCar = new System.Windows.Forms.Panel();
            this.panelHouseFee = new System.Windows.Forms.Panel();
            this.panelPrint = new System.Windows.Forms.Panel();
            this.panelYear = new System.Windows.Forms.Panel();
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
            // panelPayment
            // 
            this.panelPayment.BackgroundImage = global::TalmeRio.Properties.Resources.com_back9;
            this.panelPayment.Location = new System.Drawing.Point(248, 260);
            this.panelPayment.Name = "panelPayment";
            this.panelPayment.Size = new System.Drawing.Size(200, 100);
            this.panelPayment.TabIndex = 12;
            // 
            // panelBike
            // 
            this.panelBike.BackgroundImage = global::TalmeRio.Properties.Resources.com_back8;
            this.panelBike.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelBike.Location = new System.Drawing.Point(248, 141);
            this.panelBike.Name = "panelBike";
            this.panelBike.Size = new System.Drawing.Size(200, 100);
            this.panelBike.TabIndex = 11;
            // 
            // panelCar
            // 
            this.panelCar.BackgroundImage = global::TalmeRio.Properties.Resources.com_back7;
            this.panelCar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelCar.Location = new System.Drawing.Point(248, 23);
            this.panelCar.Name = "panelCar";
            this.panelCar.Size = new System.Drawing.Size(200, 100);
            this.panelCar.TabIndex = 10;
            // 
            // panelPBike
            // 
            this.panelPBike.BackgroundImage = global::TalmeRio.Properties.Resources.com_back6;
            this.panelPBike.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelPBike.Location = new System.Drawing.Point(13, 512);
            this.panelPBike.Name = "panelPBike";
            this.panelPBike.Size = new System.Drawing.Size(200, 100);
            this.panelPBike.TabIndex = 9;
            // 
            // panelPCar
            // 
            this.panelPCar.BackgroundImage = global::TalmeRio.Properties.Resources.com_back5;
            this.panelPCar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelPCar.Location = new System.Drawing.Point(12, 382);
            this.panelPCar.Name = "panelPCar";
            this.panelPCar.Size = new System.Drawing.Size(200, 100);
            this.panelPCar.TabIndex = 8;
            // 
            // panelHouseFee
            // 
            this.panelHouseFee.BackgroundImage = global::TalmeRio.Properties.Resources.com_back3;
            this.panelHouseFee.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelHouseFee.Location = new System.Drawing.Point(12, 249);
            this.panelHouseFee.Name = "panelHouseFee";
            this.panelHouseFee.Size = new System.Drawing.Size(200, 100);
            this.panelHouseFee.TabIndex = 7;
            // 
            // panelPrint
            // 
            this.panelPrint.BackgroundImage = global::TalmeRio.Properties.Resources.bull_back1;
            this.panelPrint.Location = new System.Drawing.Point(12, 127);
            this.panelPrint.Name = "panelPrint";
            this.panelPrint.Size = new System.Drawing.Size(200, 100);
            this.panelPrint.TabIndex = 6;
            // 
            // panelYear
            // 
            this.panelYear.BackgroundImage = global::TalmeRio.Properties.Resources.com_back1;
            this.panelYear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelYear.Location = new System.Drawing.Point(12, 12);
            this.panelYear.Name = "panelYear";
            this.panelYear.Size = new System.Drawing.Size(200, 100);
            this.panelYear.TabIndex = 1;
            // 
            // FormPdfCommonly
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelPayment);
            this.Controls.Add(this.panelBike);
            this.Controls.Add(this.panelCar);
            this.Controls.Add(this.panelPBike);
            this.Controls.Add(this.panelPCar);
            this.Controls.Add(this.panelHouseFee);
            this.Controls.Add(this.panelPrint);
            this.Controls.Add(this.panelYear);
            this.Controls.Add(this.panelWeb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormPdfCommonly";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormPdfMain";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private System.Windows.Forms.Panel panelYear;
        private System.Windows.Forms.Panel panelPrint;
        private System.Windows.Forms.Panel panelHouseFee;
        private System.Windows.Forms.Panel panelPCar;
        private System.Windows.Forms.Panel panelPBike;
        private System.Windows.Forms.Panel panelCar;
        private System.Windows.Forms.Panel panelBike;
        private System.Windows.Forms.Panel panelPayment;
    }
}
