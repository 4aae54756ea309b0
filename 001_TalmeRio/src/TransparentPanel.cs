/*
 * Panel that skips the normal background fill and paints its BackgroundImage stretched over its
 * whole area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TalmeRio
{
    class TransparentPanel:Panel
    {
        /// <summary>
        /// Calls base.OnPaint in place of the background painting, so the default fill is not drawn
        /// and the Paint event is raised from here.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaint(e);  //must have
        }


        //backimage
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no image nothing is drawn. Otherwise the full image is scaled into a Width by
            // Height rectangle at the origin, ignoring its aspect ratio.
            if (BackgroundImage == null)
                return;

            //前,目的地起點
            Rectangle srcRect = new Rectangle
                (0, 0, Width, Height);

            //前,圖形開始拷貝的地方
            int vsrcX = 0;
            int vsrcY = 0;

            //前,圖形拷貝的寬高
            int vsrcWidth = BackgroundImage.Width;
            int vsrcHeight = BackgroundImage.Height;

            GraphicsUnit vsrcUnit = GraphicsUnit.Pixel;

            e.Graphics.DrawImage(BackgroundImage, srcRect,
                vsrcX, vsrcY,
                               vsrcWidth, vsrcHeight, vsrcUnit);

            //提供參考點用
            Rectangle destRect = new Rectangle
                (0, 0, Width, Height);

            e.Graphics.DrawImage(BackgroundImage, destRect,
                vsrcX, vsrcY,
                vsrcWidth, vsrcHeight, vsrcUnit);
        }
    }
}
