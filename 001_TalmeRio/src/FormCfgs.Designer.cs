namespace TalmeRio
{
    partial class FormCfgs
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
            this.panel5f = new System.Windows.Forms.Panel();
            this.panel4f = new System.Windows.Forms.Panel();
            this.panel3f = new System.Windows.Forms.Panel();
            this.panel2f = new System.Windows.Forms.Panel();
            this.panel1f = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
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
            // panel5f
            // 
            this.panel5f.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back11;
            this.panel5f.Location = new System.Drawing.Point(286, 271);
            this.panel5f.Name = "panel5f";
            this.panel5f.Size = new System.Drawing.Size(200, 41);
            this.panel5f.TabIndex = 14;
            // 
            // panel4f
            // 
            this.panel4f.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back10;
            this.panel4f.Location = new System.Drawing.Point(286, 196);
            this.panel4f.Name = "panel4f";
            this.panel4f.Size = new System.Drawing.Size(200, 47);
            this.panel4f.TabIndex = 13;
            // 
            // panel3f
            // 
            this.panel3f.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back9;
            this.panel3f.Location = new System.Drawing.Point(286, 135);
            this.panel3f.Name = "panel3f";
            this.panel3f.Size = new System.Drawing.Size(200, 42);
            this.panel3f.TabIndex = 12;
            // 
            // panel2f
            // 
            this.panel2f.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back8;
            this.panel2f.Location = new System.Drawing.Point(286, 62);
            this.panel2f.Name = "panel2f";
            this.panel2f.Size = new System.Drawing.Size(200, 53);
            this.panel2f.TabIndex = 11;
            // 
            // panel1f
            // 
            this.panel1f.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back7;
            this.panel1f.Location = new System.Drawing.Point(286, 3);
            this.panel1f.Name = "panel1f";
            this.panel1f.Size = new System.Drawing.Size(200, 51);
            this.panel1f.TabIndex = 10;
            // 
            // panel9
            // 
            this.panel9.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2a;
            this.panel9.Location = new System.Drawing.Point(21, 722);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(310, 166);
            this.panel9.TabIndex = 9;
            // 
            // panel8
            // 
            this.panel8.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_3;
            this.panel8.Location = new System.Drawing.Point(21, 561);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(188, 144);
            this.panel8.TabIndex = 8;
            // 
            // panel7
            // 
            this.panel7.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_3;
            this.panel7.Location = new System.Drawing.Point(21, 391);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(188, 144);
            this.panel7.TabIndex = 7;
            // 
            // panel6
            // 
            this.panel6.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back6;
            this.panel6.Location = new System.Drawing.Point(21, 337);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(200, 48);
            this.panel6.TabIndex = 6;
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back5;
            this.panel5.Location = new System.Drawing.Point(21, 261);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 51);
            this.panel5.TabIndex = 5;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back4;
            this.panel4.Location = new System.Drawing.Point(21, 196);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 47);
            this.panel4.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back3;
            this.panel3.Location = new System.Drawing.Point(21, 122);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(200, 55);
            this.panel3.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back2;
            this.panel2.Location = new System.Drawing.Point(21, 62);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 45);
            this.panel2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back1;
            this.panel1.Location = new System.Drawing.Point(21, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 47);
            this.panel1.TabIndex = 2;
            // 
            // FormCfgs
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(202, 201, 201);
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panel5f);
            this.Controls.Add(this.panel4f);
            this.Controls.Add(this.panel3f);
            this.Controls.Add(this.panel2f);
            this.Controls.Add(this.panel1f);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelWeb);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormCfgs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "管理費設定";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormCfgs_Load);
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelWeb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel1f;
        private System.Windows.Forms.Panel panel2f;
        private System.Windows.Forms.Panel panel3f;
        private System.Windows.Forms.Panel panel4f;
        private System.Windows.Forms.Panel panel5f;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
    }
}
