namespace TalmeRio
{
    partial class FormCfgHelp
    {
        /// <summary>
        /// 必要的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.bnC1 = new System.Windows.Forms.Button();
            this.bnC2 = new System.Windows.Forms.Button();
            this.bnC3 = new System.Windows.Forms.Button();
            this.bnA1 = new System.Windows.Forms.Button();
            this.bnA2 = new System.Windows.Forms.Button();
            this.bnA3 = new System.Windows.Forms.Button();
            this.bnA4 = new System.Windows.Forms.Button();
            this.bnB1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bnC1
            // 
            this.bnC1.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnC1.ForeColor = System.Drawing.Color.Red;
            this.bnC1.Location = new System.Drawing.Point(469, 45);
            this.bnC1.Name = "bnC1";
            this.bnC1.Size = new System.Drawing.Size(64, 52);
            this.bnC1.TabIndex = 3;
            this.bnC1.Text = "C1";
            this.bnC1.UseVisualStyleBackColor = true;
            this.bnC1.Click += new System.EventHandler(this.bnC1_Click);
            // 
            // bnC2
            // 
            this.bnC2.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnC2.ForeColor = System.Drawing.Color.Red;
            this.bnC2.Location = new System.Drawing.Point(469, 103);
            this.bnC2.Name = "bnC2";
            this.bnC2.Size = new System.Drawing.Size(64, 52);
            this.bnC2.TabIndex = 4;
            this.bnC2.Text = "C2";
            this.bnC2.UseVisualStyleBackColor = true;
            this.bnC2.Click += new System.EventHandler(this.bnC2_Click);
            // 
            // bnC3
            // 
            this.bnC3.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnC3.ForeColor = System.Drawing.Color.Red;
            this.bnC3.Location = new System.Drawing.Point(469, 163);
            this.bnC3.Name = "bnC3";
            this.bnC3.Size = new System.Drawing.Size(64, 52);
            this.bnC3.TabIndex = 5;
            this.bnC3.Text = "C3";
            this.bnC3.UseVisualStyleBackColor = true;
            this.bnC3.Click += new System.EventHandler(this.bnC3_Click);
            // 
            // bnA1
            // 
            this.bnA1.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnA1.ForeColor = System.Drawing.Color.Red;
            this.bnA1.Location = new System.Drawing.Point(15, 43);
            this.bnA1.Name = "bnA1";
            this.bnA1.Size = new System.Drawing.Size(64, 52);
            this.bnA1.TabIndex = 0;
            this.bnA1.Text = "A1";
            this.bnA1.UseVisualStyleBackColor = true;
            this.bnA1.Click += new System.EventHandler(this.bnA1_Click);
            // 
            // bnA2
            // 
            this.bnA2.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnA2.ForeColor = System.Drawing.Color.Red;
            this.bnA2.Location = new System.Drawing.Point(15, 103);
            this.bnA2.Name = "bnA2";
            this.bnA2.Size = new System.Drawing.Size(64, 52);
            this.bnA2.TabIndex = 1;
            this.bnA2.Text = "A2";
            this.bnA2.UseVisualStyleBackColor = true;
            this.bnA2.Click += new System.EventHandler(this.bnA2_Click);
            // 
            // bnA3
            // 
            this.bnA3.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnA3.ForeColor = System.Drawing.Color.Red;
            this.bnA3.Location = new System.Drawing.Point(15, 163);
            this.bnA3.Name = "bnA3";
            this.bnA3.Size = new System.Drawing.Size(64, 52);
            this.bnA3.TabIndex = 2;
            this.bnA3.Text = "A3";
            this.bnA3.UseVisualStyleBackColor = true;
            this.bnA3.Click += new System.EventHandler(this.bnA3_Click);
            // 
            // bnA4
            // 
            this.bnA4.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnA4.ForeColor = System.Drawing.Color.Red;
            this.bnA4.Location = new System.Drawing.Point(15, 223);
            this.bnA4.Name = "bnA4";
            this.bnA4.Size = new System.Drawing.Size(64, 52);
            this.bnA4.TabIndex = 6;
            this.bnA4.Text = "A4";
            this.bnA4.UseVisualStyleBackColor = true;
            this.bnA4.Click += new System.EventHandler(this.bnA4_Click);
            // 
            // bnB1
            // 
            this.bnB1.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnB1.ForeColor = System.Drawing.Color.Red;
            this.bnB1.Location = new System.Drawing.Point(15, 405);
            this.bnB1.Name = "bnB1";
            this.bnB1.Size = new System.Drawing.Size(64, 52);
            this.bnB1.TabIndex = 7;
            this.bnB1.Text = "B1";
            this.bnB1.UseVisualStyleBackColor = true;
            this.bnB1.Click += new System.EventHandler(this.bnB1_Click);
            // 
            // FormCfgHelp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.cost_back122;
            this.ClientSize = new System.Drawing.Size(920, 650);
            this.Controls.Add(this.bnB1);
            this.Controls.Add(this.bnA4);
            this.Controls.Add(this.bnA3);
            this.Controls.Add(this.bnA2);
            this.Controls.Add(this.bnA1);
            this.Controls.Add(this.bnC3);
            this.Controls.Add(this.bnC2);
            this.Controls.Add(this.bnC1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(500, 215);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCfgHelp";
            this.ShowInTaskbar = false;
            this.Text = "FormCfgHelp";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bnC1;
        private System.Windows.Forms.Button bnC2;
        private System.Windows.Forms.Button bnC3;
        private System.Windows.Forms.Button bnA1;
        private System.Windows.Forms.Button bnA2;
        private System.Windows.Forms.Button bnA3;
        private System.Windows.Forms.Button bnA4;
        private System.Windows.Forms.Button bnB1;
    }
}
