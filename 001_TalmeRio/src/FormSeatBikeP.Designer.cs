using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    partial class FormSeatBikeP
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panel1.Location = new System.Drawing.Point(231, 93);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(188, 102);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panel3.Location = new System.Drawing.Point(231, 146);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(188, 102);
            this.panel3.TabIndex = 1;
            // 
            // FormSeatBikeP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.car_back3;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(962, 439);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormSeatBikeP";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormSeatBikeP";
            this.ResumeLayout(false);

        }

        private Panel panel1;
        private Panel panel3;
    }
}
