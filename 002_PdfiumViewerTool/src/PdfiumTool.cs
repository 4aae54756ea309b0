/*
 * Renders PDF pages to JPEG files, one file per page, using PdfiumViewer. An instance loads the
 * document once in its constructor and keeps it open until Dispose, and its two PDFtoImg overloads
 * convert all pages or a single page through RenderPage and GetPageImage. The static PDFtoImg
 * overload opens and closes its own document and uses the static render helpers instead. Every
 * overload reports failure by returning false rather than throwing.
 */
using PdfiumViewer;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PdfiumViewerTool
{
    public class PdfiumTool : IDisposable
    {
        private PdfDocument _pdf;
        private PdfDocument pdf
        {
            get
            {
                return this._pdf;
            }
        }
        /// <summary>
        /// Holds the page count read once in the constructor, and the all-pages loop uses it as its
        /// upper bound.
        /// </summary>
        public int _pdfPage;
        public int pdfPage
        {
            get
            {
                return this._pdfPage;
            }
        }

        public PdfiumTool(string PdfPath)
        {
            this._pdf = PdfDocument.Load(PdfPath);
            this._pdfPage = this.pdf.PageCount;
        }
        /// <summary>
        /// Setting the field to null makes a second Dispose call do nothing. After Dispose, the
        /// instance PDFtoImg methods fail on the null document and return false.
        /// </summary>
        public void Dispose()
        {
            if (this._pdf != null)
            {
                this._pdf.Dispose();
                this._pdf = null;
            }
        }
        /// <summary>
        /// Writes each page to ImgPath as "&lt;page&gt;.jpg", with page numbers starting at 1, and
        /// overwrites existing files. If a later page fails, the files already written stay on
        /// disk.
        /// </summary>
        public bool PDFtoImg(string ImgPath)
        {
            bool result = true;
            try
            {
                System.Collections.Generic.IList<SizeF> pageSizes = this.pdf.PageSizes;
                if (!System.IO.Directory.Exists(ImgPath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(ImgPath);
                    }
                    catch (System.Exception ex)
                    {
                        // The wrapped exception is caught by the outer catch, so the caller still
                        // only receives false.
                        throw new System.ApplicationException("建立上传文件夹失败！", ex);
                    }
                }
                for (int i = 1; i <= this.pdfPage; i++)
                {
                    Size size = default(Size);
                    // The cast truncates before doubling. For example, a 595.3 by 841.9 point page
                    // gives 1190 by 1682 pixels.
                    size.Height = (int)pageSizes[i - 1].Height * 2;
                    size.Width = (int)pageSizes[i - 1].Width * 2;
                    // The pixel width is passed as the dpi argument, so the 600 default never
                    // takes effect for these calls.
                    this.RenderPage(this.pdf, i, size, string.Concat(new object[]
					{
						ImgPath,
						Path.DirectorySeparatorChar,
						i,
						".jpg"
					}), size.Width);
                }
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// p is a 1-based page number. A value below 1 or above the page count makes the PageSizes
        /// indexer throw, and the method then returns false.
        /// </summary>
        public bool PDFtoImg(int p, string ImgPath)
        {
            bool result = true;
            try
            {
                System.Collections.Generic.IList<SizeF> pageSizes = this.pdf.PageSizes;
                Size size;
                if (!System.IO.Directory.Exists(ImgPath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(ImgPath);
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.ApplicationException("建立上传文件夹失败！", ex);
                    }
                }
                size = default(Size);
                size.Height = (int)pageSizes[p - 1].Height * 2;
                size.Width = (int)pageSizes[p - 1].Width * 2;
                this.RenderPage(this.pdf, p, size, string.Concat(new object[]
					{
						ImgPath,
						Path.DirectorySeparatorChar,
						p,
						".jpg"
					}), size.Width);
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Opens the output file before rendering, so if rendering fails, an empty or truncated
        /// file can be left at outputPath.
        /// </summary>
        private void RenderPage(PdfDocument pdf, int pageNumber, Size size, string outputPath, int dpi = 600)
        {
            using (FileStream fileStream = new FileStream(outputPath, FileMode.Create))
            {
                using (Image image = this.GetPageImage(pageNumber, size, pdf, dpi))
                {
                    image.Save(fileStream, ImageFormat.Jpeg);
                }
            }
        }
        private Image GetPageImage(int pageNumber, Size size, PdfDocument document, int dpi)
        {
            // Converts the 1-based page number to PdfiumViewer's 0-based page index. The same dpi
            // value is used for both the horizontal and vertical resolution.
            return document.Render(pageNumber - 1, size.Width, size.Height, (float)dpi, (float)dpi, PdfRenderFlags.None);
        }
        public static bool PDFtoImg(string PdfPath, string ImgPath)
        {
            bool result = true;
            try
            {
                // This overload loads and disposes its own document, so it needs no instance. The
                // instance methods keep their document open until Dispose.
                using (PdfDocument pdfDocument = PdfDocument.Load(PdfPath))
                {
                    int pageCount = pdfDocument.PageCount;
                    System.Collections.Generic.IList<SizeF> pageSizes = pdfDocument.PageSizes;
                    if (!System.IO.Directory.Exists(ImgPath))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(ImgPath);
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.ApplicationException("建立上传文件夹失败！", ex);
                        }
                    }
                    // This loop uses the local page count and does not read the instance field, so
                    // it works without a constructed PdfiumTool.
                    for (int i = 1; i <= pageCount; i++)
                    {
                        Size size = default(Size);
                        size.Height = (int)pageSizes[i - 1].Height * 2;
                        size.Width = (int)pageSizes[i - 1].Width * 2;
                        PdfiumTool.RenderPageStatic(pdfDocument, i, size, string.Concat(new object[]
						{
							ImgPath,
							Path.DirectorySeparatorChar,
							i,
							".jpg"
						}), size.Width);
                    }
                }
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Same behaviour as RenderPage, but static so that the static PDFtoImg overload can call
        /// it.
        /// </summary>
        private static void RenderPageStatic(PdfDocument pdf, int pageNumber, Size size, string outputPath, int dpi = 600)
        {
            using (FileStream fileStream = new FileStream(outputPath, FileMode.Create))
            {
                using (Image image = PdfiumTool.GetPageImageStatic(pageNumber, size, pdf, dpi))
                {
                    image.Save(fileStream, ImageFormat.Jpeg);
                }
            }
        }
        private static Image GetPageImageStatic(int pageNumber, Size size, PdfDocument document, int dpi)
        {
            // Uses the same 1-based to 0-based conversion as GetPageImage.
            return document.Render(pageNumber - 1, size.Width, size.Height, (float)dpi, (float)dpi, PdfRenderFlags.None);
        }
    }
}
