using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace TalmeRio
{
    partial class FormViewInCome
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pv1 = new PdfiumViewer.PdfViewer();
            this.SuspendLayout();
            // 
            // pv1
            // 
            this.pv1.Location = new System.Drawing.Point(10, 10);
            this.pv1.Name = "pv1";
            this.pv1.Size = new System.Drawing.Size(1000, 1000);
            this.pv1.TabIndex = 0;
            // 
            // FormViewInCome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImage = global::TalmeRio.Properties.Resources.report_back1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1667, 1040);
            this.Controls.Add(this.pv1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormViewInCome";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormViewInCome";
            this.Load += new System.EventHandler(this.FormViewInCome_Load);
            this.ResumeLayout(false);

        }

        #endregion
        internal static Image ImageWithTransparency(string fileName, float transparency)
        {
            var data = SKImage.FromEncodedData(fileName);

            var surface = SKSurface.Create(data.Width, data.Height, SKColorType.Rgba8888, SKAlphaType.Premul);
            var canvas = surface.Canvas;
            var paint = new SKPaint
            {
                ColorFilter = SKColorFilter.CreateBlendMode(SKColors.White.WithAlpha((byte)(transparency * 255)), SKBlendMode.DstIn)
            };

            canvas.DrawImage(data, new SKPoint(0, 0), paint);

            var bytes = surface
                .Snapshot()
                .Encode(SKEncodedImageFormat.Png, 100)
                .ToArray();

            return Image.FromBinaryData(bytes);
        }

    }
}
