/*
 * Writes a small two-page PDF to the temp folder and checks PdfiumTool's page-to-JPEG conversion
 * and the PdfViewer control against it. Because each page's size and box position are known,
 * AssertPages can check the image size, a white corner and the box colour at the centre. The
 * viewer test checks paging, clamping, zoom steps and a byte-for-byte save. Each test uses its own
 * uniquely named PDF and folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using PdfiumViewer;
using PdfiumViewerTool;
using Xunit;

namespace TalmeRio.Tests
{
    /// <summary>
    /// 002_PdfiumViewerTool's jobs (PDF pages to JPEG files, rendered by pdfium through the PdfiumViewer
    /// replacement) and the viewer control the report forms use.
    /// </summary>
    public class PdfiumToolTests
    {
        /// <summary>Writes a 2-page PDF: page 1 is 200×100 pt with a black box in its middle, page 2 is 150×120 pt with a blue one.</summary>
        internal static string TwoPagePdf()
        {
            // Length is the content's character count, which equals its byte count because the
            // file is written as ASCII.
            string Stream(string s) => $"<< /Length {s.Length} >>\nstream\n{s}\nendstream";
            string[] objs =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R 5 0 R] /Count 2 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] /Contents 4 0 R >>",
                Stream("0 0 0 rg 50 25 100 50 re f"),
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 150 120] /Contents 6 0 R >>",
                Stream("0 0 1 rg 25 30 100 60 re f"),
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            // Each object's offset is recorded before the object is appended. Objects are numbered
            // i + 1, so the references 2 0 R to 6 0 R match the array order.
            var offsets = objs.Select((o, i) => { int at = pdf.Length; pdf.Append($"{i + 1} 0 obj\n{o}\nendobj\n"); return at; }).ToList();
            int xref = pdf.Length;
            // The xref table holds the free entry 0 plus one entry per object. Each offset is
            // padded to 10 digits, so every entry is the fixed 20 bytes the PDF format expects.
            pdf.Append($"xref\n0 {objs.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            // startxref points at the xref table's offset, taken just before the table was
            // written.
            pdf.Append($"trailer\n<< /Size {objs.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            string path = Path.Combine(Path.GetTempPath(), "pdfium-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        static string NewFolder() => Path.Combine(Path.GetTempPath(), "pdfium-" + Guid.NewGuid().ToString("N"));

        /// <summary>Checks dir holds exactly the named page images, each twice its page's size in points, with the page's box drawn.</summary>
        static void AssertPages(string dir, params int[] pages)
        {
            // The file names must match exactly once sorted, so no other file may be in dir.
            Assert.Equal(pages.Select(p => p + ".jpg"), Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            foreach (int p in pages)
                using (var image = new Bitmap(Path.Combine(dir, p + ".jpg")))
                {
                    // At twice the point size, page 1 (200×100) gives 400×200 and page 2 (150×120)
                    // gives 300×240.
                    Assert.Equal(p == 1 ? new Size(400, 200) : new Size(300, 240), image.Size);
                    // The centre lies inside each box: page 1's spans x 50–150 and y 25–75, and
                    // page 2's spans x 25–125 and y 30–90.
                    Color corner = image.GetPixel(5, 5), box = image.GetPixel(image.Width / 2, image.Height / 2);
                    Assert.True(corner.R > 230 && corner.G > 230 && corner.B > 230, "white margin: " + corner);
                    // Thresholds rather than exact colours are used, so JPEG noise is allowed:
                    // near-black on page 1, blue (high B, low R) on page 2.
                    Assert.True(p == 1 ? box.R < 40 && box.B < 40 : box.R < 60 && box.B > 200, "box: " + box);
                }
        }

        [Fact]
        public void AllPagesBecomeJpegsOfTwiceThePageSize()
        {
            string pdf = TwoPagePdf(), dir = NewFolder();
            var tool = new PdfiumTool(pdf);
            Assert.Equal(2, tool.pdfPage);
            Assert.True(tool.PDFtoImg(dir));
            AssertPages(dir, 1, 2);
            // Converting page 2 alone overwrites 2.jpg and leaves 1.jpg as it was.
            Assert.True(tool.PDFtoImg(2, dir));   // one page again: overwrites 2.jpg
            AssertPages(dir, 1, 2);
        }

        [Fact]
        public void PageOutsideTheDocumentGivesFalseAndWritesNothing()
        {
            var tool = new PdfiumTool(TwoPagePdf());
            string dir = NewFolder();
            // Pages count from 1, so 0 and 3 are both outside this two-page document and add no
            // file.
            Assert.False(tool.PDFtoImg(0, dir));
            Assert.False(tool.PDFtoImg(3, dir));
            Assert.Empty(Directory.GetFiles(dir));
            Assert.True(tool.PDFtoImg(2, dir));
            AssertPages(dir, 2);
        }

        [Fact]
        public void StaticOverloadConvertsFromAPath()
        {
            string dir = NewFolder();
            Assert.True(PdfiumTool.PDFtoImg(TwoPagePdf(), dir));
            AssertPages(dir, 1, 2);
            // A path that does not exist gives false rather than an exception.
            Assert.False(PdfiumTool.PDFtoImg(Path.Combine(dir, "missing.pdf"), NewFolder()));
        }

        [Fact]
        public void ViewerShowsPagesZoomsAndSaves()
        {
            string pdf = TwoPagePdf(), copy = pdf + ".saved.pdf";
            using (var viewer = new PdfViewer { Size = new Size(500, 400) })
            using (var doc = PdfDocument.Load(new MemoryStream(File.ReadAllBytes(pdf)) { Position = 10 }))
            {
                int changes = 0;
                ((CustomScrollControl)viewer.Renderer).DisplayRectangleChanged += (s, e) => changes++;
                viewer.Document = doc;
                Assert.Equal(2, viewer.Document.PageCount);
                Assert.Equal(new SizeF(150, 120), doc.PageSizes[1]);
                Assert.Equal(0, viewer.Renderer.Page);
                viewer.Renderer.Page = 1;
                Assert.Equal(1, viewer.Renderer.Page);
                viewer.Renderer.Page = 5;                       // kept within the document
                Assert.Equal(1, viewer.Renderer.Page);
                Assert.True(changes >= 2);

                viewer.Renderer.Zoom = 0.6;
                ((PanningZoomingScrollControl)viewer.Renderer).ZoomIn();
                // ZoomIn multiplies by 1.2 (0.6 × 1.2 = 0.72), and ZoomOut divides back to 0.6.
                Assert.Equal(0.72, viewer.Renderer.Zoom, 3);
                viewer.Renderer.ZoomOut();
                Assert.Equal(0.6, viewer.Renderer.Zoom, 3);
                Assert.Equal(1, viewer.Renderer.Page);          // zooming keeps the page

                viewer.Document.Save(copy);
                // Saving writes exactly the bytes the document was loaded from.
                Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(copy));
                Assert.NotNull(viewer.Document.CreatePrintDocument());
            }
        }
    }
}
