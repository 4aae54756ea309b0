// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: the public types the app names (interfaces, Size, Unit, TextStyle, settings, metadata).
using System;
using System.IO;
using QuestPDF.Infrastructure;
using QuestPDF.Layout;
using SkiaSharp;

namespace QuestPDF
{
    /// <summary>Library-wide settings. License is only remembered; nothing is checked.</summary>
    public static class Settings
    {
        public static LicenseType? License { get; set; }
        public static bool CheckIfAllTextGlyphsAreAvailable { get; set; } = true;
        public static bool EnableDebugging { get; set; }
    }
}

namespace QuestPDF.Infrastructure
{
    public enum LicenseType { Community, Professional, Enterprise }

    public enum Unit { Point, Millimetre }

    /// <summary>Anything that can be placed in a container (elements made by CreateElement, for instance).</summary>
    public interface IElement { }

    /// <summary>A slot that receives exactly one element through the fluent extension methods.</summary>
    public interface IContainer { }

    public interface IDocumentContainer { }

    /// <summary>A document: its metadata and its pages, composed into a container.</summary>
    public interface IDocument
    {
        DocumentMetadata GetMetadata();
        void Compose(IDocumentContainer container);
    }

    /// <summary>A reusable piece of layout.</summary>
    public interface IComponent
    {
        void Compose(IContainer container);
    }

    /// <summary>A component composed again for every page it appears on.</summary>
    public interface IDynamicComponent<TState> where TState : struct
    {
        TState State { get; set; }
        DynamicComponentComposeResult Compose(DynamicContext context);
    }

    /// <summary>An element made by DynamicContext.CreateElement, with its measured size.</summary>
    public interface IDynamicElement : IElement
    {
        Size Size { get; }
    }

    public class DynamicComponentComposeResult
    {
        public IElement Content { get; set; }
        public bool HasMoreContent { get; set; }
    }

    /// <summary>What a dynamic component knows while it is composed for one page.</summary>
    public class DynamicContext
    {
        private readonly Ctx ctx;
        private readonly TextStyle style;

        internal DynamicContext(Ctx ctx, Size available, TextStyle style)
        {
            this.ctx = ctx;
            this.style = style;
            AvailableSize = available;
        }

        public int PageNumber => ctx.PageNumber;
        public int TotalPages => ctx.TotalPages;
        public Size AvailableSize { get; }

        public IDynamicElement CreateElement(Action<IContainer> content)
        {
            var root = new DynamicElement();
            content?.Invoke(root);
            root.ApplyStyle(style);
            var plan = root.Measure(ctx, AvailableSize);
            root.Size = plan.Kind == Fit.Wrap ? new Size(0, 0) : new Size(plan.W, plan.H);
            root.Repeat();
            return root;
        }
    }

    public struct Size
    {
        public readonly float Width;
        public readonly float Height;

        public Size(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public override string ToString() => $"(W: {Width}, H: {Height})";
    }

    /// <summary>Document properties written into the PDF's information dictionary.</summary>
    public class DocumentMetadata
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; } = "TalmeRio QuestPDF replacement (SkiaSharp)";
        public DateTime CreationDate { get; set; } = DateTime.Now;
        public DateTime ModifiedDate { get; set; } = DateTime.Now;

        public static DocumentMetadata Default => new DocumentMetadata();
    }

    /// <summary>Settings for GenerateImages: the resolution of the PNG pages.</summary>
    public class ImageGenerationSettings
    {
        public int RasterDpi { get; set; } = 144;
    }

    /// <summary>An image kept as encoded bytes (PNG, JPEG, ...).</summary>
    public class Image
    {
        internal SKImage SkImage { get; }

        private Image(SKImage image) { SkImage = image; }

        public static Image FromBinaryData(byte[] imageData)
        {
            var image = SKImage.FromEncodedData(imageData);
            if (image == null) throw new ArgumentException("The image data could not be decoded.", nameof(imageData));
            return new Image(image);
        }
    }

    /// <summary>
    /// Text style. Immutable: FontSize/FontFamily (QuestPDF.Fluent) return changed copies. Values not
    /// set are taken from the enclosing DefaultTextStyle, then from the library defaults.
    /// </summary>
    public class TextStyle
    {
        internal float? Size;
        internal string Family;
        internal string Color;
        internal bool? Bold;
        internal bool? Underline;

        internal TextStyle() { }

        internal static readonly TextStyle Empty = new TextStyle();
        internal static readonly TextStyle LibraryDefault = new TextStyle { Size = 12, Color = "#000000", Bold = false, Underline = false };

        internal TextStyle With(Action<TextStyle> change)
        {
            var copy = (TextStyle)MemberwiseClone();
            change(copy);
            return copy;
        }

        /// <summary>This style, with every unset value taken from the parent.</summary>
        internal TextStyle InheritFrom(TextStyle parent)
        {
            if (parent == null) return this;
            return new TextStyle
            {
                Size = Size ?? parent.Size,
                Family = Family ?? parent.Family,
                Color = Color ?? parent.Color,
                Bold = Bold ?? parent.Bold,
                Underline = Underline ?? parent.Underline,
            };
        }
    }

    internal static class UnitExtensions
    {
        internal static float ToPoints(this float value, Unit unit) =>
            unit == Unit.Millimetre ? value * 72f / 25.4f : value;
    }
}

namespace QuestPDF.Elements
{
    using QuestPDF.Infrastructure;

    /// <summary>Draws with SkiaSharp directly; the canvas origin is the element's top-left corner.</summary>
    public delegate void DrawOnCanvas(SKCanvas canvas, Size availableSpace);

    /// <summary>A table cell: a container that also takes ColumnSpan/RowSpan.</summary>
    public interface ITableCellContainer : IContainer { }

    /// <summary>A horizontal or vertical line, whose colour LineColor sets.</summary>
    public interface ILine { }
}

namespace QuestPDF.Drawing
{
    /// <summary>Fonts registered for FontFamily(name); families not registered come from the system.</summary>
    public static class FontManager
    {
        public static void RegisterFont(Stream stream)
        {
            var typeface = Fonts.Load(stream);
            Fonts.Register(typeface.FamilyName, typeface);
        }

        public static void RegisterFontWithCustomName(string fontName, Stream stream)
        {
            Fonts.Register(fontName, Fonts.Load(stream));
        }
    }
}
