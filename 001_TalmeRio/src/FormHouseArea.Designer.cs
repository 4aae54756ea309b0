namespace TalmeRio
{
    partial class FormHouseArea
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
            this.picNo = new System.Windows.Forms.PictureBox();
            this.picKeyin = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKeyin)).BeginInit();
            this.SuspendLayout();
            // 
            // picNo
            // 
            this.picNo.Image = global::TalmeRio.Properties.Resources.area_back3;
            this.picNo.Location = new System.Drawing.Point(705, 159);
            this.picNo.Name = "picNo";
            this.picNo.Size = new System.Drawing.Size(100, 50);
            this.picNo.TabIndex = 0;
            this.picNo.TabStop = false;
            this.picNo.Visible = false;
            // 
            // picKeyin
            // 
            this.picKeyin.Image = global::TalmeRio.Properties.Resources.area_back2;
            this.picKeyin.Location = new System.Drawing.Point(705, 71);
            this.picKeyin.Name = "picKeyin";
            this.picKeyin.Size = new System.Drawing.Size(100, 50);
            this.picKeyin.TabIndex = 1;
            this.picKeyin.TabStop = false;
            this.picKeyin.Visible = false;
            // 
            // FormHouseArea
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.area_back2;
            this.ClientSize = new System.Drawing.Size(838, 306);
            this.Controls.Add(this.picKeyin);
            this.Controls.Add(this.picNo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(250, 80);
            this.Name = "FormHouseArea";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormHouseArea";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKeyin)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picNo;
        private System.Windows.Forms.PictureBox picKeyin;
    }
}
