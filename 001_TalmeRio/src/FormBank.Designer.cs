namespace TalmeRio
{
    partial class FormBank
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
            this.panelBank = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelBank
            // 
            this.panelBank.BackgroundImage = global::TalmeRio.Properties.Resources.bank_back;
            this.panelBank.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelBank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBank.Location = new System.Drawing.Point(0, 0);
            this.panelBank.Name = "panelBank";
            this.panelBank.Size = new System.Drawing.Size(1108, 651);
            this.panelBank.TabIndex = 3;
            // 
            // FormBank
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1108, 651);
            this.Controls.Add(this.panelBank);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormBank";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormBank";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelBank;
    }
}
