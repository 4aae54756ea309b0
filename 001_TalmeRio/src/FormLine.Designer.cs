namespace TalmeRio
{
    partial class FormLine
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
            this.SuspendLayout();
            // 
            // FormLine
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources._47vip_2;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(400, 500);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLine";
            this.ShowInTaskbar = false;
            this.Text = "FormLine";
            this.TopMost = true;
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FormLine_MouseClick);
            this.ResumeLayout(false);
        }
    }
}
