namespace TalmeRio
{
    partial class FormCfgReport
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

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.panelWeb = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelKind = new System.Windows.Forms.Panel();
            this.panelNote = new System.Windows.Forms.Panel();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new System.Drawing.Point(460, 0);
            this.panelWeb.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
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
            this.panel1.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back14;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Location = new System.Drawing.Point(61, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back15;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel3.Location = new System.Drawing.Point(61, 166);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(200, 100);
            this.panel3.TabIndex = 2;
            // 
            // panelKind
            // 
            this.panelKind.BackgroundImage = global::TalmeRio.Properties.Resources.control_back1;
            this.panelKind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelKind.Location = new System.Drawing.Point(61, 335);
            this.panelKind.Name = "panelKind";
            this.panelKind.Size = new System.Drawing.Size(200, 100);
            this.panelKind.TabIndex = 7;
            // 
            // panelNote
            // 
            this.panelNote.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back16;
            this.panelNote.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelNote.Location = new System.Drawing.Point(61, 470);
            this.panelNote.Name = "panelNote";
            this.panelNote.Size = new System.Drawing.Size(200, 100);
            this.panelNote.TabIndex = 8;
            // 
            // FormCfgReport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelNote);
            this.Controls.Add(this.panelKind);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微軟正黑體 Light", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormCfgReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormTPL";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelKind;
        private System.Windows.Forms.Panel panelNote;
    }
}
