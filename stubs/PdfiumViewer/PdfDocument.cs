// Replacement for PdfiumViewer written for this project (not its code): a PDF document opened by pdfium.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    /// <summary>How a page is rendered; the values are pdfium's render flags.</summary>
    [Flags]
    public enum PdfRenderFlags
    {
        None = 0,
        /// <summary>Draw annotations (form fields, stamps).</summary>
        Annotations = 0x01,
        /// <summary>Render for a printer.</summary>
        ForPrinting = 0x800,
    }

    /// <summary>A loaded PDF, as the viewer sees it.</summary>
    public interface IPdfDocument : IDisposable
    {
        int PageCount { get; }
        /// <summary>Each page's size in points (1/72 inch).</summary>
        IList<SizeF> PageSizes { get; }
        Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags);
        void Save(string path);
        void Save(Stream stream);
        PrintDocument CreatePrintDocument();
    }

    /// <summary>A PDF held in memory and opened by pdfium.</summary>
    public class PdfDocument : IPdfDocument
    {
        readonly byte[] data;
        GCHandle pin;      // pdfium reads the bytes for as long as the document is open
        IntPtr doc;

        public int PageCount { get; }
        public IList<SizeF> PageSizes { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        PdfDocument(byte[] data)
        {
            this.data = data;
            lock (Native.Sync)
            {
                pin = GCHandle.Alloc(data, GCHandleType.Pinned);
                doc = Native.FPDF_LoadMemDocument(pin.AddrOfPinnedObject(), data.Length, null);
                if (doc == IntPtr.Zero)
                {
                    long error = Native.FPDF_GetLastError().ToInt64();
                    pin.Free();
                    throw new IOException("pdfium could not open the PDF (error " + error + ")");
                }
                PageCount = Native.FPDF_GetPageCount(doc);
                var sizes = new SizeF[PageCount];
                for (int i = 0; i < sizes.Length; i++)
                {
                    Native.FPDF_GetPageSizeByIndex(doc, i, out double w, out double h);
                    sizes[i] = new SizeF((float)w, (float)h);
                }
                PageSizes = Array.AsReadOnly(sizes);
            }
        }

        public static PdfDocument Load(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            Native.Init();
            return new PdfDocument(data);
        }

        /// <summary>Reads the whole stream; a seekable stream is read from its start (callers pass a MemoryStream just written).</summary>
        public static PdfDocument Load(Stream stream)
        {
            var copy = stream as MemoryStream;
            if (copy == null)
            {
                if (stream.CanSeek) stream.Position = 0;
                stream.CopyTo(copy = new MemoryStream());
            }
            Native.Init();
            return new PdfDocument(copy.ToArray());
        }

        /// <summary>Renders page (zero-based) stretched to width × height pixels on white; dpiX/dpiY only tag the image.</summary>
        public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            try
            {
                RenderInto(bitmap, page, 0, 0, width, height, flags);
                bitmap.SetResolution(dpiX, dpiY);
                return bitmap;
            }
            catch { bitmap.Dispose(); throw; }
        }

        /// <summary>Renders the part of a page drawn at pageWidth × pageHeight that starts at (left, top) into the whole bitmap.</summary>
        internal void RenderInto(Bitmap bitmap, int page, int left, int top, int pageWidth, int pageHeight, PdfRenderFlags flags)
        {
            if (page < 0 || page >= PageCount) throw new ArgumentOutOfRangeException(nameof(page));
            var bits = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                lock (Native.Sync)
                {
                    if (doc == IntPtr.Zero) throw new ObjectDisposedException(nameof(PdfDocument));
                    IntPtr p = Native.FPDF_LoadPage(doc, page);
                    if (p == IntPtr.Zero) throw new IOException("pdfium could not load page " + page);
                    IntPtr b = Native.FPDFBitmap_CreateEx(bitmap.Width, bitmap.Height, Native.FPDFBitmap_BGRA, bits.Scan0, bits.Stride);
                    Native.FPDFBitmap_FillRect(b, 0, 0, bitmap.Width, bitmap.Height, 0xFFFFFFFF);
                    Native.FPDF_RenderPageBitmap(b, p, -left, -top, pageWidth, pageHeight, 0, (int)flags);
                    Native.FPDFBitmap_Destroy(b);
                    Native.FPDF_ClosePage(p);
                }
            }
            finally { bitmap.UnlockBits(bits); }
        }

        /// <summary>Writes the PDF as it was loaded.</summary>
        public void Save(string path) => File.WriteAllBytes(path, data);
        public void Save(Stream stream) => stream.Write(data, 0, data.Length);

        /// <summary>A print job of the pages rendered by pdfium, each fitted to the paper; honours a page range chosen in the dialog.</summary>
        public PrintDocument CreatePrintDocument() => new PdfPrintDocument(this);

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        ~PdfDocument() => Dispose(false);

        protected virtual void Dispose(bool disposing)
        {
            lock (Native.Sync)
            {
                if (doc == IntPtr.Zero) return;
                Native.FPDF_CloseDocument(doc);
                doc = IntPtr.Zero;
                pin.Free();
            }
        }

        class PdfPrintDocument : PrintDocument
        {
            const int Dpi = 200;
            readonly PdfDocument pdf;
            int page, last;

            public PdfPrintDocument(PdfDocument pdf) { this.pdf = pdf; DocumentName = "PDF"; }

            protected override void OnBeginPrint(PrintEventArgs e)
            {
                var ps = PrinterSettings;
                bool some = ps.PrintRange == PrintRange.SomePages;
                page = some ? Math.Max(ps.FromPage, 1) - 1 : 0;
                last = some ? Math.Min(ps.ToPage, pdf.PageCount) - 1 : pdf.PageCount - 1;
                e.Cancel = page > last;
                base.OnBeginPrint(e);
            }

            protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
            {
                SizeF size = pdf.PageSizes[Math.Min(page, pdf.PageCount - 1)];
                e.PageSettings.Landscape = size.Width > size.Height;
                base.OnQueryPageSettings(e);
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                // the page fitted into the paper (hundredths of an inch), kept in proportion and centred
                SizeF size = pdf.PageSizes[page];
                Rectangle paper = e.PageBounds;
                float scale = Math.Min(paper.Width / (size.Width * 100f / 72), paper.Height / (size.Height * 100f / 72));
                var target = new RectangleF(0, 0, size.Width * 100f / 72 * scale, size.Height * 100f / 72 * scale);
                target.X = paper.X + (paper.Width - target.Width) / 2;
                target.Y = paper.Y + (paper.Height - target.Height) / 2;
                int w = Math.Max(1, (int)(target.Width * Dpi / 100)), h = Math.Max(1, (int)(target.Height * Dpi / 100));
                using (Image image = pdf.Render(page, w, h, Dpi, Dpi, PdfRenderFlags.Annotations | PdfRenderFlags.ForPrinting))
                    e.Graphics.DrawImage(image, target);
                e.HasMorePages = ++page <= last;
                base.OnPrintPage(e);
            }
        }
    }
}
