// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: the fluent API the app calls (container extensions and descriptors), which builds the
// element tree of QuestPDF.Layout.
using System;
using System.IO;
using QuestPDF.Elements;
using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent
{
    public static class ContainerExtensions
    {
        internal static Container Slot(IContainer container) =>
            container as Container ?? throw new ArgumentException("Not a container of this library.", nameof(container));

        internal static T Put<T>(IContainer container, T element) where T : Element
        {
            Slot(container).Child = element;
            return element;
        }

        // ---- text ----
        public static TextSpanDescriptor Text(this IContainer element, string text)
        {
            var item = new TextItem { Text = text ?? "" };
            var block = new TextElement();
            block.Items.Add(item);
            Put(element, block);
            return new TextSpanDescriptor(item);
        }

        public static TextSpanDescriptor Text(this IContainer element, object text) => element.Text(text?.ToString() ?? "");

        public static void Text(this IContainer element, Action<TextDescriptor> content)
        {
            var block = Put(element, new TextElement());
            content?.Invoke(new TextDescriptor(block));
        }

        public static IContainer DefaultTextStyle(this IContainer element, Func<TextStyle, TextStyle> handler) =>
            Put(element, new TextStyleElement { Change = handler });

        // ---- borders, background, padding ----
        private static BorderElement BorderOf(IContainer element) =>
            element as BorderElement ?? Put(element, new BorderElement());

        public static IContainer Border(this IContainer element, float value, Unit unit = Unit.Point)
        {
            var b = BorderOf(element);
            b.L = b.T = b.R = b.B = value.ToPoints(unit);
            return b;
        }

        public static IContainer BorderTop(this IContainer element, float value, Unit unit = Unit.Point) { var b = BorderOf(element); b.T = value.ToPoints(unit); return b; }
        public static IContainer BorderBottom(this IContainer element, float value, Unit unit = Unit.Point) { var b = BorderOf(element); b.B = value.ToPoints(unit); return b; }
        public static IContainer BorderLeft(this IContainer element, float value, Unit unit = Unit.Point) { var b = BorderOf(element); b.L = value.ToPoints(unit); return b; }
        public static IContainer BorderRight(this IContainer element, float value, Unit unit = Unit.Point) { var b = BorderOf(element); b.R = value.ToPoints(unit); return b; }
        public static IContainer BorderColor(this IContainer element, string color) { var b = BorderOf(element); b.Color = color; return b; }

        public static IContainer Background(this IContainer element, string color) => Put(element, new BackgroundElement { Color = color });

        private static IContainer Pad(IContainer element, float l, float t, float r, float b) =>
            Put(element, new PaddingElement { L = l, T = t, R = r, B = b });

        public static IContainer Padding(this IContainer element, float value, Unit unit = Unit.Point) { var v = value.ToPoints(unit); return Pad(element, v, v, v, v); }
        public static IContainer PaddingVertical(this IContainer element, float value, Unit unit = Unit.Point) { var v = value.ToPoints(unit); return Pad(element, 0, v, 0, v); }
        public static IContainer PaddingHorizontal(this IContainer element, float value, Unit unit = Unit.Point) { var v = value.ToPoints(unit); return Pad(element, v, 0, v, 0); }
        public static IContainer PaddingLeft(this IContainer element, float value, Unit unit = Unit.Point) => Pad(element, value.ToPoints(unit), 0, 0, 0);
        public static IContainer PaddingRight(this IContainer element, float value, Unit unit = Unit.Point) => Pad(element, 0, 0, value.ToPoints(unit), 0);
        public static IContainer PaddingTop(this IContainer element, float value, Unit unit = Unit.Point) => Pad(element, 0, value.ToPoints(unit), 0, 0);
        public static IContainer PaddingBottom(this IContainer element, float value, Unit unit = Unit.Point) => Pad(element, 0, 0, 0, value.ToPoints(unit));

        // ---- alignment ----
        private static IContainer Align(IContainer element, int h, int v) => Put(element, new AlignElement { Horizontal = h, Vertical = v });
        public static IContainer AlignLeft(this IContainer element) => Align(element, 1, 0);
        public static IContainer AlignCenter(this IContainer element) => Align(element, 2, 0);
        public static IContainer AlignRight(this IContainer element) => Align(element, 3, 0);
        public static IContainer AlignTop(this IContainer element) => Align(element, 0, 1);
        public static IContainer AlignMiddle(this IContainer element) => Align(element, 0, 2);
        public static IContainer AlignBottom(this IContainer element) => Align(element, 0, 3);

        // ---- size ----
        public static IContainer Height(this IContainer element, float value, Unit unit = Unit.Point)
        {
            var v = value.ToPoints(unit);
            return Put(element, new ConstrainedElement { MinH = v, MaxH = v });
        }

        public static IContainer Width(this IContainer element, float value, Unit unit = Unit.Point)
        {
            var v = value.ToPoints(unit);
            return Put(element, new ConstrainedElement { MinW = v, MaxW = v });
        }

        public static IContainer MinHeight(this IContainer element, float value, Unit unit = Unit.Point) =>
            Put(element, new ConstrainedElement { MinH = value.ToPoints(unit) });

        public static IContainer Extend(this IContainer element) => Put(element, new ExtendElement { Horizontal = true, Vertical = true });
        public static IContainer ExtendVertical(this IContainer element) => Put(element, new ExtendElement { Vertical = true });
        public static IContainer ExtendHorizontal(this IContainer element) => Put(element, new ExtendElement { Horizontal = true });
        public static IContainer ScaleToFit(this IContainer element) => Put(element, new ScaleToFitElement());

        // ---- paging ----
        public static IContainer ShowEntire(this IContainer element) => Put(element, new KeepTogetherElement());
        public static IContainer EnsureSpace(this IContainer element, float minHeight = 150) => Put(element, new KeepTogetherElement { MinHeight = minHeight });
        public static IContainer ShowOnce(this IContainer element) => Put(element, new OnceElement());
        public static IContainer SkipOnce(this IContainer element) => Put(element, new OnceElement { Skip = true });
        public static void PageBreak(this IContainer element) => Put(element, new PageBreakElement());

        // ---- composition ----
        public static IContainer Element(this IContainer parent, Func<IContainer, IContainer> handler) => handler == null ? parent : handler(parent);
        public static void Element(this IContainer parent, Action<IContainer> handler) => handler?.Invoke(parent);

        public static void Component<T>(this IContainer element, T component) where T : IComponent => component?.Compose(element);

        public static void Dynamic<TState>(this IContainer element, IDynamicComponent<TState> dynamicElement) where TState : struct =>
            Put(element, new DynamicHost<TState>(dynamicElement));

        public static void Column(this IContainer element, Action<ColumnDescriptor> handler)
        {
            var column = Put(element, new ColumnElement());
            handler?.Invoke(new ColumnDescriptor(column));
        }

        public static void Row(this IContainer element, Action<RowDescriptor> handler)
        {
            var row = Put(element, new RowElement());
            handler?.Invoke(new RowDescriptor(row));
        }

        public static void Table(this IContainer element, Action<TableDescriptor> handler)
        {
            var table = Put(element, new TableElement());
            handler?.Invoke(new TableDescriptor(table));
        }

        public static void Layers(this IContainer element, Action<LayersDescriptor> handler)
        {
            var layers = Put(element, new LayersElement());
            handler?.Invoke(new LayersDescriptor(layers));
        }

        // ---- drawing ----
        public static ILine LineHorizontal(this IContainer element, float size, Unit unit = Unit.Point) =>
            Put(element, new LineElement { Thickness = size.ToPoints(unit) });

        public static ILine LineVertical(this IContainer element, float size, Unit unit = Unit.Point) =>
            Put(element, new LineElement { Thickness = size.ToPoints(unit), Vertical = true });

        public static void LineColor(this ILine descriptor, string color)
        {
            if (descriptor is LineElement line) line.Color = color;
        }

        /// <summary>An image file; Windows-style '\' separators are also tried as '/'.</summary>
        public static ImageDescriptor Image(this IContainer parent, string filePath)
        {
            string path = filePath;
            // If the path contains '\' and a file exists with those replaced by '/', that file is
            // used. QuestPDF passes the path on as given.
            if (path != null && path.IndexOf('\\') >= 0 && File.Exists(path.Replace('\\', '/'))) path = path.Replace('\\', '/');
            if (path == null || !File.Exists(path)) throw new FileNotFoundException("Image file not found.", filePath);
            var image = SkiaSharp.SKImage.FromEncodedData(path) ?? throw new ArgumentException("The image could not be decoded: " + filePath);
            return new ImageDescriptor(Put(parent, new ImageElement { Image = image }));
        }

        public static void Canvas(this IContainer element, DrawOnCanvas handler) => Put(element, new CanvasElement { Handler = handler });

        // ---- table cells ----
        public static ITableCellContainer ColumnSpan(this ITableCellContainer tableCellContainer, uint value)
        {
            if (tableCellContainer is TableCell cell) cell.ColSpan = (int)Math.Max(1, value);
            return tableCellContainer;
        }

        public static ITableCellContainer RowSpan(this ITableCellContainer tableCellContainer, uint value)
        {
            if (tableCellContainer is TableCell cell) cell.RowSpan = (int)Math.Max(1, value);
            return tableCellContainer;
        }
    }

    public static class TextStyleExtensions
    {
        public static TextStyle FontFamily(this TextStyle style, string value) => (style ?? TextStyle.Empty).With(s => s.Family = value);
        public static TextStyle FontSize(this TextStyle style, float value) => (style ?? TextStyle.Empty).With(s => s.Size = value);
    }

    public static class TextSpanDescriptorExtensions
    {
        public static T FontSize<T>(this T descriptor, float value) where T : TextSpanDescriptor { descriptor.Change(s => s.Size = value); return descriptor; }
        public static T Bold<T>(this T descriptor) where T : TextSpanDescriptor { descriptor.Change(s => s.Bold = true); return descriptor; }
        public static T FontColor<T>(this T descriptor, string color) where T : TextSpanDescriptor { descriptor.Change(s => s.Color = color); return descriptor; }
        public static T Underline<T>(this T descriptor, bool value = true) where T : TextSpanDescriptor { descriptor.Change(s => s.Underline = value); return descriptor; }
    }

    public class TextSpanDescriptor
    {
        internal readonly TextItem Item;
        internal TextSpanDescriptor(TextItem item) { Item = item; }
        internal void Change(Action<TextStyle> change) => Item.Own = Item.Own.With(change);
    }

    public class TextPageNumberDescriptor : TextSpanDescriptor
    {
        internal TextPageNumberDescriptor(TextItem item) : base(item) { }
    }

    public class TextDescriptor
    {
        private readonly TextElement block;
        internal TextDescriptor(TextElement block) { this.block = block; }

        private TextItem Add(TextItem item) { block.Items.Add(item); return item; }

        public TextSpanDescriptor Span(string text) => new TextSpanDescriptor(Add(new TextItem { Text = text ?? "" }));
        public TextSpanDescriptor Line(string text) => Span((text ?? "") + "\n");
        public TextPageNumberDescriptor CurrentPageNumber() => new TextPageNumberDescriptor(Add(new TextItem { PageNumber = 1 }));
        public TextPageNumberDescriptor TotalPages() => new TextPageNumberDescriptor(Add(new TextItem { PageNumber = 2 }));

        /// <summary>An element placed inline in the text, at its measured size.</summary>
        public IContainer Element() => Add(new TextItem { Inline = new Container() }).Inline;
    }

    public class ColumnDescriptor
    {
        private readonly ColumnElement column;
        internal ColumnDescriptor(ColumnElement column) { this.column = column; }

        public IContainer Item()
        {
            var item = new Container();
            column.Items.Add(item);
            return item;
        }

        public void Spacing(float value, Unit unit = Unit.Point) => column.Spacing = value.ToPoints(unit);
    }

    public class RowDescriptor
    {
        private readonly RowElement row;
        internal RowDescriptor(RowElement row) { this.row = row; }

        private IContainer Add(bool relative, float size)
        {
            var item = new Container();
            row.Items.Add((item, relative, size));
            return item;
        }

        public IContainer ConstantItem(float size, Unit unit = Unit.Point) => Add(false, size.ToPoints(unit));
        public IContainer RelativeItem(float size = 1) => Add(true, size);
        public void Spacing(float value, Unit unit = Unit.Point) => row.Spacing = value.ToPoints(unit);
    }

    public class TableDescriptor
    {
        private readonly TableElement table;
        internal TableDescriptor(TableElement table) { this.table = table; }

        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler) =>
            handler?.Invoke(new TableColumnsDefinitionDescriptor(table));

        public ITableCellContainer Cell()
        {
            var cell = new TableCell();
            table.Body.Add(cell);
            return cell;
        }

        /// <summary>Cells repeated at the top of the table on every page.</summary>
        public void Header(Action<TableCellDescriptor> handler) => handler?.Invoke(new TableCellDescriptor(table.Header));

        /// <summary>Cells repeated at the bottom of the table on every page.</summary>
        public void Footer(Action<TableCellDescriptor> handler) => handler?.Invoke(new TableCellDescriptor(table.Footer));
    }

    public class TableCellDescriptor
    {
        private readonly System.Collections.Generic.List<TableCell> cells;
        internal TableCellDescriptor(System.Collections.Generic.List<TableCell> cells) { this.cells = cells; }

        public ITableCellContainer Cell()
        {
            var cell = new TableCell();
            cells.Add(cell);
            return cell;
        }
    }

    public class TableColumnsDefinitionDescriptor
    {
        private readonly TableElement table;
        internal TableColumnsDefinitionDescriptor(TableElement table) { this.table = table; }

        public void RelativeColumn(float width = 1) => table.Columns.Add((true, width));
        public void ConstantColumn(float width, Unit unit = Unit.Point) => table.Columns.Add((false, width.ToPoints(unit)));
    }

    public class LayersDescriptor
    {
        private readonly LayersElement layers;
        internal LayersDescriptor(LayersElement layers) { this.layers = layers; }

        private IContainer Add(bool primary)
        {
            var layer = new Container();
            layers.Layers.Add((layer, primary));
            return layer;
        }

        public IContainer Layer() => Add(false);
        public IContainer PrimaryLayer() => Add(true);
    }

    public class ImageDescriptor
    {
        private readonly ImageElement image;
        internal ImageDescriptor(ImageElement image) { this.image = image; }

        public ImageDescriptor FitArea() { image.Scaling = ImageScaling.FitArea; return this; }
        public ImageDescriptor FitUnproportionally() { image.Scaling = ImageScaling.FitUnproportionally; return this; }
    }
}
