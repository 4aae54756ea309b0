namespace TalmeRio
{
    partial class FormAdmin
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.bnSend = new System.Windows.Forms.Button();
            this.tx1 = new Sunny.UI.UITextBox();
            this.tx2 = new Sunny.UI.UITextBox();
            this.tx3 = new Sunny.UI.UITextBox();
            this.tx4 = new Sunny.UI.UITextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.buttonOptDb = new System.Windows.Forms.Button();
            this.txtOpt = new System.Windows.Forms.TextBox();
            this.buttonOptW = new System.Windows.Forms.Button();
            this.buttonOptR = new System.Windows.Forms.Button();
            this.cboxOpt = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // bnSend
            // 
            this.bnSend.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.bnSend.Location = new System.Drawing.Point(1270, 14);
            this.bnSend.Name = "bnSend";
            this.bnSend.Size = new System.Drawing.Size(181, 68);
            this.bnSend.TabIndex = 1;
            this.bnSend.Text = "送出指令";
            this.bnSend.UseVisualStyleBackColor = true;
            this.bnSend.Click += new System.EventHandler(this.bnSend_Click);
            // 
            // tx1
            // 
            this.tx1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tx1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.tx1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.tx1.Location = new System.Drawing.Point(13, 11);
            this.tx1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tx1.MinimumSize = new System.Drawing.Size(1, 16);
            this.tx1.Name = "tx1";
            this.tx1.PasswordChar = '*';
            this.tx1.ShowText = false;
            this.tx1.Size = new System.Drawing.Size(585, 29);
            this.tx1.TabIndex = 5;
            this.tx1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tx1.Watermark = "參數1";
            this.tx1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tx1.TextChanged += new System.EventHandler(this.tx1_TextChanged);
            // 
            // tx2
            // 
            this.tx2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tx2.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.tx2.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.tx2.Location = new System.Drawing.Point(606, 11);
            this.tx2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tx2.MinimumSize = new System.Drawing.Size(1, 16);
            this.tx2.Name = "tx2";
            this.tx2.ShowText = false;
            this.tx2.Size = new System.Drawing.Size(657, 29);
            this.tx2.TabIndex = 6;
            this.tx2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tx2.Watermark = "參數2";
            this.tx2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tx3
            // 
            this.tx3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tx3.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.tx3.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.tx3.Location = new System.Drawing.Point(13, 50);
            this.tx3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tx3.MinimumSize = new System.Drawing.Size(1, 16);
            this.tx3.Name = "tx3";
            this.tx3.ShowText = false;
            this.tx3.Size = new System.Drawing.Size(585, 29);
            this.tx3.TabIndex = 7;
            this.tx3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tx3.Watermark = "參數3";
            this.tx3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tx4
            // 
            this.tx4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tx4.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.tx4.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.tx4.Location = new System.Drawing.Point(606, 50);
            this.tx4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tx4.MinimumSize = new System.Drawing.Size(1, 16);
            this.tx4.Name = "tx4";
            this.tx4.ShowText = false;
            this.tx4.Size = new System.Drawing.Size(657, 29);
            this.tx4.TabIndex = 8;
            this.tx4.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.tx4.Watermark = "參數4";
            this.tx4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.wv1);
            this.panel1.Location = new System.Drawing.Point(13, 121);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1438, 805);
            this.panel1.TabIndex = 9;
            // 
            // wv1
            // 
            this.wv1.AllowExternalDrop = true;
            this.wv1.CreationProperties = null;
            this.wv1.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wv1.Location = new System.Drawing.Point(0, 0);
            this.wv1.Name = "wv1";
            this.wv1.Size = new System.Drawing.Size(1438, 805);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.ZoomFactorChanged += new System.EventHandler<System.EventArgs>(this.wv1_ZoomFactorChanged);
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            // 
            // buttonOptDb
            // 
            this.buttonOptDb.Location = new System.Drawing.Point(13, 88);
            this.buttonOptDb.Name = "buttonOptDb";
            this.buttonOptDb.Size = new System.Drawing.Size(112, 23);
            this.buttonOptDb.TabIndex = 10;
            this.buttonOptDb.Text = "選檔案";
            this.buttonOptDb.UseVisualStyleBackColor = true;
            this.buttonOptDb.Click += new System.EventHandler(this.buttonOptDb_Click);
            // 
            // txtOpt
            // 
            this.txtOpt.Location = new System.Drawing.Point(374, 93);
            this.txtOpt.Name = "txtOpt";
            this.txtOpt.ReadOnly = true;
            this.txtOpt.Size = new System.Drawing.Size(889, 22);
            this.txtOpt.TabIndex = 11;
            // 
            // buttonOptW
            // 
            this.buttonOptW.Location = new System.Drawing.Point(132, 88);
            this.buttonOptW.Name = "buttonOptW";
            this.buttonOptW.Size = new System.Drawing.Size(46, 23);
            this.buttonOptW.TabIndex = 12;
            this.buttonOptW.Text = "寫";
            this.buttonOptW.UseVisualStyleBackColor = true;
            this.buttonOptW.Click += new System.EventHandler(this.buttonOptW_Click);
            // 
            // buttonOptR
            // 
            this.buttonOptR.Location = new System.Drawing.Point(184, 88);
            this.buttonOptR.Name = "buttonOptR";
            this.buttonOptR.Size = new System.Drawing.Size(46, 23);
            this.buttonOptR.TabIndex = 13;
            this.buttonOptR.Text = "讀";
            this.buttonOptR.UseVisualStyleBackColor = true;
            this.buttonOptR.Click += new System.EventHandler(this.buttonOptR_Click);
            // 
            // cboxOpt
            // 
            this.cboxOpt.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboxOpt.FormattingEnabled = true;
            this.cboxOpt.Items.AddRange(new object[] {
            "管理費",
            "公有車位"});
            this.cboxOpt.Location = new System.Drawing.Point(237, 88);
            this.cboxOpt.Name = "cboxOpt";
            this.cboxOpt.Size = new System.Drawing.Size(121, 24);
            this.cboxOpt.TabIndex = 14;
            // 
            // FormAdmin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1784, 961);
            this.Controls.Add(this.cboxOpt);
            this.Controls.Add(this.buttonOptR);
            this.Controls.Add(this.buttonOptW);
            this.Controls.Add(this.txtOpt);
            this.Controls.Add(this.buttonOptDb);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tx4);
            this.Controls.Add(this.tx3);
            this.Controls.Add(this.tx2);
            this.Controls.Add(this.tx1);
            this.Controls.Add(this.bnSend);
            this.Name = "FormAdmin";
            this.Text = "工程表單";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAdmin_FormClosed);
            this.Load += new System.EventHandler(this.FormAdmin_Load);
            this.DoubleClick += new System.EventHandler(this.FormAdmin_DoubleClick);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bnSend;
        private Sunny.UI.UITextBox tx1;
        private Sunny.UI.UITextBox tx2;
        private Sunny.UI.UITextBox tx3;
        private Sunny.UI.UITextBox tx4;
        private System.Windows.Forms.Panel panel1;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private System.Windows.Forms.Button buttonOptDb;
        private System.Windows.Forms.TextBox txtOpt;
        private System.Windows.Forms.Button buttonOptW;
        private System.Windows.Forms.Button buttonOptR;
        private System.Windows.Forms.ComboBox cboxOpt;
    }
}
