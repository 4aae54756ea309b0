// Replacement for PdfiumViewer written for this project (not its code): the page view, drawing pages rendered by pdfium.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace PdfiumViewer
{
    /// <summary>Shows a document's pages one below the other. At Zoom 1 the widest page fills the view's width.
    /// Page Up/Down, Home and End go from page to page.</summary>
    public class PdfRenderer : PanningZoomingScrollControl
    {
        const int Gap = 8;
        IPdfDocument document;
        Rectangle[] pages = new Rectangle[0];   // each page's place in the drawn area
        int page;
        bool paging;

        public PdfRenderer() => BackColor = Color.FromArgb(128, 128, 128);

        public IPdfDocument Document => document;

        /// <summary>Shows a document (or nothing, for null) from its first page.</summary>
        public void Load(IPdfDocument document)
        {
            this.document = document;
            page = 0;
            pages = new Rectangle[0];
            Relayout();
        }

        /// <summary>The zero-based page in view; setting it scrolls that page's top into view.</summary>
        public int Page
        {
            get => page;
            set
            {
                if (pages.Length == 0) return;
                page = Math.Max(0, Math.Min(pages.Length - 1, value));
                paging = true;
                ScrollPosition = new Point(ScrollPosition.X, pages[page].Top - Gap);
                paging = false;
            }
        }

        /// <summary>Lays the pages out for the current zoom and view, keeping the same spot of the current page in view.</summary>
        void Relayout()
        {
            Point scroll = ScrollPosition;
            Size view = ViewSize;
            double within = pages.Length > page ? (scroll.Y - pages[page].Top + Gap) / (double)(pages[page].Height + Gap) : 0;
            double across = DisplaySize.Width > 0 ? (scroll.X + view.Width / 2.0) / DisplaySize.Width : 0.5;

            var sizes = document?.PageSizes ?? new SizeF[0];
            double scale = Zoom * Math.Max(50, view.Width - 2 * Gap) / Math.Max(1f, sizes.Select(s => s.Width).DefaultIfEmpty(1f).Max());
            int width = Math.Max(view.Width, (int)Math.Round(sizes.Select(s => s.Width).DefaultIfEmpty(0f).Max() * scale) + 2 * Gap), y = Gap;
            pages = new Rectangle[sizes.Count];
            for (int i = 0; i < pages.Length; i++)
            {
                int w = Math.Max(1, (int)Math.Round(sizes[i].Width * scale)), h = Math.Max(1, (int)Math.Round(sizes[i].Height * scale));
                pages[i] = new Rectangle((width - w) / 2, y, w, h);
                y += h + Gap;
            }
            if (pages.Length > page)
                scroll = new Point((int)(across * width - view.Width / 2.0), pages[page].Top - Gap + (int)Math.Round(within * (pages[page].Height + Gap)));
            paging = true;
            SetView(new Size(width, pages.Length == 0 ? 0 : y), scroll);
            paging = false;
        }

        protected override void OnScrolled()
        {
            if (paging || pages.Length == 0) return;
            // the page a third of the way down the view; at the bottom, the last page
            Point scroll = ScrollPosition;
            int probe = scroll.Y + ViewSize.Height / 3;
            page = scroll.Y > 0 && scroll.Y >= DisplaySize.Height - ViewSize.Height ? pages.Length - 1
                 : Math.Max(0, Array.FindLastIndex(pages, r => r.Top <= probe));
        }

        protected override void OnZoomChanged(EventArgs e)
        {
            Relayout();
            base.OnZoomChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.PageUp: Page = page - 1; break;
                case Keys.PageDown: Page = page + 1; break;
                case Keys.Home: Page = 0; break;
                case Keys.End: Page = pages.Length - 1; break;
            }
        }

        /// <summary>Draws only the visible part of each visible page, rendered by pdfium at the size shown.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            var view = new Rectangle(ScrollPosition, ViewSize);
            for (int i = 0; i < pages.Length && document != null; i++)
            {
                Rectangle r = pages[i], part = Rectangle.Intersect(r, view);
                if (part.Width <= 0 || part.Height <= 0) continue;
                var at = new Point(part.X - view.X, part.Y - view.Y);
                try
                {
                    if (document is PdfDocument pdf)
                        using (var bitmap = new Bitmap(part.Width, part.Height, PixelFormat.Format32bppArgb))
                        {
                            pdf.RenderInto(bitmap, i, part.X - r.X, part.Y - r.Y, r.Width, r.Height, PdfRenderFlags.Annotations);
                            g.DrawImageUnscaled(bitmap, at);
                        }
                    else
                        using (Image image = document.Render(i, r.Width, r.Height, 96, 96, PdfRenderFlags.Annotations))
                            g.DrawImage(image, new Rectangle(at, part.Size), new Rectangle(part.X - r.X, part.Y - r.Y, part.Width, part.Height), GraphicsUnit.Pixel);
                }
                catch (ObjectDisposedException) { g.FillRectangle(Brushes.White, new Rectangle(at, part.Size)); }
                g.DrawRectangle(Pens.DimGray, r.X - view.X - 1, r.Y - view.Y - 1, r.Width + 1, r.Height + 1);
            }
            base.OnPaint(e);
        }
    }
}
