namespace TalmeRio
{
    partial class FormHBalance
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
            this.panelTM = new System.Windows.Forms.Panel();
            this.panelMinus = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelSet = new System.Windows.Forms.Panel();
            this.panelAdd = new System.Windows.Forms.Panel();
            this.panelPrint = new System.Windows.Forms.Panel();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.panelMain.SuspendLayout();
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
            // panelTM
            // 
            this.panelTM.BackgroundImage = global::TalmeRio.Properties.Resources.change_back2;
            this.panelTM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelTM.Location = new System.Drawing.Point(27, 342);
            this.panelTM.Name = "panelTM";
            this.panelTM.Size = new System.Drawing.Size(200, 100);
            this.panelTM.TabIndex = 4;
            // 
            // panelMinus
            // 
            this.panelMinus.BackgroundImage = global::TalmeRio.Properties.Resources.change_back5;
            this.panelMinus.Location = new System.Drawing.Point(27, 174);
            this.panelMinus.Name = "panelMinus";
            this.panelMinus.Size = new System.Drawing.Size(200, 100);
            this.panelMinus.TabIndex = 3;
            // 
            // panelMain
            // 
            this.panelMain.BackgroundImage = global::TalmeRio.Properties.Resources.change_back1;
            this.panelMain.Controls.Add(this.panelSet);
            this.panelMain.Location = new System.Drawing.Point(390, 304);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(855, 471);
            this.panelMain.TabIndex = 1;
            // 
            // panelSet
            // 
            this.panelSet.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panelSet.Location = new System.Drawing.Point(379, 185);
            this.panelSet.Name = "panelSet";
            this.panelSet.Size = new System.Drawing.Size(188, 102);
            this.panelSet.TabIndex = 0;
            // 
            // panelAdd
            // 
            this.panelAdd.BackgroundImage = global::TalmeRio.Properties.Resources.change_back4;
            this.panelAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelAdd.Location = new System.Drawing.Point(27, 28);
            this.panelAdd.Name = "panelAdd";
            this.panelAdd.Size = new System.Drawing.Size(200, 100);
            this.panelAdd.TabIndex = 2;
            // 
            // panelPrint
            // 
            this.panelPrint.BackgroundImage = global::TalmeRio.Properties.Resources.bull_back1;
            this.panelPrint.Location = new System.Drawing.Point(271, 28);
            this.panelPrint.Name = "panelPrint";
            this.panelPrint.Size = new System.Drawing.Size(200, 100);
            this.panelPrint.TabIndex = 5;
            // 
            // FormHBalance
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(202, 201, 201);
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelPrint);
            this.Controls.Add(this.panelTM);
            this.Controls.Add(this.panelMinus);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelAdd);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "FormHBalance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormHBalance";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelAdd;
        private System.Windows.Forms.Panel panelMinus;
        private System.Windows.Forms.Panel panelSet;
        private System.Windows.Forms.Panel panelTM;
        private System.Windows.Forms.Panel panelPrint;
    }
}
