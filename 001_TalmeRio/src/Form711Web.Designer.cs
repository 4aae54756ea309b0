namespace TalmeRio
{
	partial class Form711Web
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
			// Form711Web
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackgroundImage = global::TalmeRio.Properties.Resources.bill_back6;
			this.ClientSize = new System.Drawing.Size(932, 532);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form711Web";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Form711Web";
			this.ResumeLayout(false);
		}
	}
}
