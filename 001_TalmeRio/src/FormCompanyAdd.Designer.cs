namespace TalmeRio
{
    partial class FormCompanyAdd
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
            this.panelOpt = new System.Windows.Forms.Panel();
            this.panelOpt2 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelOpt
            // 
            this.panelOpt.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_3;
            this.panelOpt.Location = new System.Drawing.Point(437, 209);
            this.panelOpt.Name = "panelOpt";
            this.panelOpt.Size = new System.Drawing.Size(188, 144);
            this.panelOpt.TabIndex = 0;
            // 
            // panelOpt2
            // 
            this.panelOpt2.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_3;
            this.panelOpt2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelOpt2.Location = new System.Drawing.Point(437, 209);
            this.panelOpt2.Name = "panelOpt2";
            this.panelOpt2.Size = new System.Drawing.Size(188, 144);
            this.panelOpt2.TabIndex = 2;
            // 
            // FormCompanyAdd
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1093, 546);
            this.ControlBox = false;
            this.Controls.Add(this.panelOpt);
            this.Controls.Add(this.panelOpt2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormCompanyAdd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormCompanyAdd";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelOpt;
        private System.Windows.Forms.Panel panelOpt2;
    }
}
