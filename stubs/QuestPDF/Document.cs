// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: documents and pages, the page loop (header, content flowing over pages, footer,
// background), and the outputs: PDF through SkiaSharp's SKDocument.CreatePdf, PNG page images.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using QuestPDF.Layout;
using SkiaSharp;

namespace QuestPDF.Layout
{
    internal sealed class PageSet
    {
        public float Width = PageSizes.A4.Width, Height = PageSizes.A4.Height;
        public bool Continuous;
        public float MarginLeft, MarginTop, MarginRight, MarginBottom;
        public readonly Container Background = new Container(), Header = new Container(), Content = new Container(), Footer = new Container();
        public Func<TextStyle, TextStyle> Style;
    }

    internal sealed class DocumentContainer : IDocumentContainer
    {
        public readonly List<PageSet> Pages = new List<PageSet>();
    }

    internal static class Renderer
    {
        private const int MaxPagesPerSet = 5000;

        /// <summary>Builds the element tree: the document's Compose (and the page and component callbacks in it) runs here, once.</summary>
        private static DocumentContainer Build(IDocument document)
        {
            var container = new DocumentContainer();
            document.Compose(container);
            if (container.Pages.Count == 0) container.Pages.Add(new PageSet());   // keep the PDF valid: one blank page
            foreach (var set in container.Pages)
            {
                var style = set.Style?.Invoke(TextStyle.LibraryDefault) ?? TextStyle.LibraryDefault;
                foreach (var part in Parts(set)) part.ApplyStyle(style);
            }
            return container;
        }

        private static Container[] Parts(PageSet set) => new[] { set.Background, set.Header, set.Content, set.Footer };

        /// <summary>One layout pass over the built tree: hands each page to the callbacks; returns the page count.</summary>
        private static int Render(DocumentContainer container, Func<float, float, SKCanvas> beginPage, Action endPage, int totalPages)
        {
            foreach (var set in container.Pages)
                foreach (var part in Parts(set)) part.Reset();   // rewind what an earlier pass left behind
            var ctx = new Ctx { KnownTotalPages = totalPages };
            foreach (var set in container.Pages) RenderSet(ctx, set, beginPage, endPage);
            return ctx.PageNumber;
        }

        private static void RenderSet(Ctx c, PageSet set, Func<float, float, SKCanvas> beginPage, Action endPage)
        {
            // Layout of a page set stops after MaxPagesPerSet pages without any error, and content
            // that fits nowhere is measured and drawn forced. QuestPDF instead throws a
            // DocumentLayoutException when content cannot be placed on a page.
            for (int n = 0; n < MaxPagesPerSet; n++)
            {
                c.PageNumber++;
                float width = Math.Max(0, set.Width - set.MarginLeft - set.MarginRight);
                float height = set.Continuous ? Ctx.Unbounded : Math.Max(0, set.Height - set.MarginTop - set.MarginBottom);

                set.Header.Repeat();
                set.Footer.Repeat();
                var header = set.Header.MeasureForced(c, new Size(width, height), true);
                var footer = set.Footer.MeasureForced(c, new Size(width, Math.Max(0, height - header.H)), true);
                float contentHeight = Math.Max(0, height - header.H - footer.H);
                var content = set.Content.Measure(c, new Size(width, contentHeight));
                bool force = content.Kind == Fit.Wrap;
                if (force) content = set.Content.MeasureForced(c, new Size(width, contentHeight), true);

                float pageHeight = set.Height;
                if (set.Continuous)
                {
                    contentHeight = content.H;
                    pageHeight = Math.Min(14400, set.MarginTop + header.H + content.H + footer.H + set.MarginBottom);
                }

                var canvas = beginPage(set.Width, pageHeight);
                c.Canvas = canvas;
                set.Background.Repeat();
                if (set.Background.MeasureForced(c, new Size(set.Width, pageHeight), true).Kind != Fit.Wrap)
                    set.Background.DrawForced(c, new Size(set.Width, pageHeight), true);
                canvas.Save();
                canvas.Translate(set.MarginLeft, set.MarginTop);
                set.Header.DrawForced(c, new Size(width, header.H), true);
                canvas.Save();
                canvas.Translate(0, header.H);
                set.Content.DrawForced(c, new Size(width, contentHeight), force);
                canvas.Restore();
                canvas.Translate(0, pageHeight - set.MarginTop - set.MarginBottom - footer.H);
                set.Footer.DrawForced(c, new Size(width, footer.H), true);
                canvas.Restore();
                endPage();
                c.Canvas = null;

                if (content.Kind == Fit.Full) return;
            }
        }

        /// <summary>
        /// The tree is built once, then laid out twice: the first pass (drawing nothing) counts the pages
        /// for TotalPages, the second draws.
        /// </summary>
        internal static void RenderTwice(IDocument document, Func<float, float, SKCanvas> beginPage, Action endPage)
        {
            var container = Build(document);
            SKCanvas dry = null;
            int total = Render(container, (w, h) => dry = new SKNoDrawCanvas((int)Math.Ceiling(w), (int)Math.Ceiling(h)),
                () => { dry?.Dispose(); dry = null; }, 0);
            Render(container, beginPage, endPage, Math.Max(1, total));
        }

        internal static void WritePdf(IDocument document, Stream stream)
        {
            var meta = document.GetMetadata() ?? DocumentMetadata.Default;
            var pdfMeta = new SKDocumentPdfMetadata
            {
                Title = meta.Title,
                Author = meta.Author,
                Subject = meta.Subject,
                Keywords = meta.Keywords,
                Creator = meta.Creator,
                Producer = meta.Producer,
                Creation = meta.CreationDate,
                Modified = meta.ModifiedDate,
                RasterDpi = 300,
                EncodingQuality = 90,
            };
            using (var wstream = new SKManagedWStream(stream, false))
            using (var pdf = SKDocument.CreatePdf(wstream, pdfMeta))
            {
                RenderTwice(document, (w, h) => pdf.BeginPage(w, h), () => pdf.EndPage());
                pdf.Close();
            }
            stream.Flush();
        }

        internal static List<byte[]> Images(IDocument document, ImageGenerationSettings settings)
        {
            float scale = (settings?.RasterDpi ?? 144) / 72f;
            var images = new List<byte[]>();
            SKSurface surface = null;
            RenderTwice(document,
                (w, h) =>
                {
                    surface = SKSurface.Create(new SKImageInfo(Math.Max(1, (int)Math.Ceiling(w * scale)), Math.Max(1, (int)Math.Ceiling(h * scale))));
                    surface.Canvas.Clear(SKColors.White);
                    surface.Canvas.Scale(scale);
                    return surface.Canvas;
                },
                () =>
                {
                    using (var image = surface.Snapshot())
                    using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                        images.Add(data.ToArray());
                    surface.Dispose();
                });
            return images;
        }
    }
}

namespace QuestPDF.Fluent
{
    /// <summary>A document made from a composition callback.</summary>
    public class Document : IDocument
    {
        private readonly Action<IDocumentContainer> content;
        private Document(Action<IDocumentContainer> content) { this.content = content; }

        public static Document Create(Action<IDocumentContainer> handler) => new Document(handler);

        /// <summary>
        /// Metadata here is always DocumentMetadata.Default. In QuestPDF, Document.WithMetadata can
        /// set it, and GetMetadata returns what was set.
        /// </summary>
        public DocumentMetadata GetMetadata() => DocumentMetadata.Default;
        public void Compose(IDocumentContainer container) => content?.Invoke(container);
    }

    public static class DocumentContainerExtensions
    {
        public static IDocumentContainer Page(this IDocumentContainer document, Action<PageDescriptor> handler)
        {
            var set = new PageSet();
            handler?.Invoke(new PageDescriptor(set));
            ((DocumentContainer)document).Pages.Add(set);
            return document;
        }
    }

    public class PageDescriptor
    {
        private readonly PageSet set;
        internal PageDescriptor(PageSet set) { this.set = set; }

        public void Size(PageSize pageSize)
        {
            set.Width = pageSize.Width;
            set.Height = pageSize.Height;
            set.Continuous = false;
        }

        /// <summary>A page of the given width whose height grows with the content (up to the PDF limit).</summary>
        public void ContinuousSize(float width, Unit unit = Unit.Point)
        {
            set.Width = width.ToPoints(unit);
            set.Continuous = true;
        }

        public void Margin(float value, Unit unit = Unit.Point) { MarginVertical(value, unit); MarginHorizontal(value, unit); }
        public void MarginHorizontal(float value, Unit unit = Unit.Point) => set.MarginLeft = set.MarginRight = value.ToPoints(unit);
        public void MarginVertical(float value, Unit unit = Unit.Point) => set.MarginTop = set.MarginBottom = value.ToPoints(unit);

        public void DefaultTextStyle(Func<TextStyle, TextStyle> handler) => set.Style = handler;

        /// <summary>Drawn under everything, over the whole page (margins not applied).</summary>
        public IContainer Background() => set.Background;
        public IContainer Header() => set.Header;
        public IContainer Content() => set.Content;
        public IContainer Footer() => set.Footer;
    }

    public static class GenerateExtensions
    {
        public static byte[] GeneratePdf(this IDocument document)
        {
            using (var stream = new MemoryStream())
            {
                Renderer.WritePdf(document, stream);
                return stream.ToArray();
            }
        }

        public static void GeneratePdf(this IDocument document, string filePath)
        {
            using (var stream = File.Create(filePath)) Renderer.WritePdf(document, stream);
        }

        public static void GeneratePdf(this IDocument document, Stream stream) => Renderer.WritePdf(document, stream);

        /// <summary>Every page as PNG bytes.</summary>
        public static IEnumerable<byte[]> GenerateImages(this IDocument document, ImageGenerationSettings settings = null) =>
            Renderer.Images(document, settings);

        /// <summary>Writes the PDF to a temporary file and opens it with the default program, if there is one.</summary>
        public static void GeneratePdfAndShow(this IDocument document)
        {
            var path = Path.Combine(Path.GetTempPath(), $"QuestPDF Document {Guid.NewGuid():N}.pdf");
            document.GeneratePdf(path);
            try { Process.Start(new ProcessStartInfo(path) { UseShellExecute = true }); }
            catch (Exception) { }
        }
    }
}

namespace QuestPDF.Previewer
{
    using QuestPDF.Fluent;

    public static class PreviewerExtensions
    {
        /// <summary>
        /// Plain stand-in: the real previewer is a separate desktop program reached over a local port,
        /// which does not exist here. The document is generated and opened like GeneratePdfAndShow.
        /// </summary>
        public static void ShowInPreviewer(this IDocument document, int port = 12500) => document.GeneratePdfAndShow();
    }
}
