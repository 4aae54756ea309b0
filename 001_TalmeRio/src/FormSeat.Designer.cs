namespace TalmeRio
{
    partial class FormSeat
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel3.Location = new System.Drawing.Point(490, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(188, 102);
            this.panel3.TabIndex = 0;
            // 
            // FormSeat
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.other_back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(702, 389);
            this.Controls.Add(this.panel3);
            this.DoubleBuffered = true;
            this.Font = ToolFont.GetFont(10f, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(479, 290);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormSeat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormSeat";
            this.Load += new System.EventHandler(this.FormSeat_Load);
            this.ResumeLayout(false);
        }
    }
}
