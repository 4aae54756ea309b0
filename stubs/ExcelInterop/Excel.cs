// Stand-in for Microsoft.Office.Interop.Excel: Excel is a host program (a COM server) and is not present
// here. These are the members ExcelFunc.cs calls, as plain classes over an in-memory workbook: cells keep
// their value, formula (not evaluated) and format; column widths and merged areas are kept; SaveAs writes
// the first sheet's values as a UTF-8 CSV file (".csv" added when the name has no extension); Quit does
// nothing and Hwnd is 0. Note that ExcelFunc creates the application through COM
// (Marshal.GetTypeFromCLSID), which does not reach this assembly on Linux; create `new Application()`.
// In the real library the indexed members return object/dynamic; here Cells[r, c] returns a Range, and a
// string converts to a Range so that `app.Cells[r, c] = "text"` stores the text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlExclusive = 3, xlNoChange = 1, xlShared = 2 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118, xlDouble = -4119, xlLineStyleNone = -4142, xlSlantDashDot = 13 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public Workbooks Workbooks { get; }
        public int Hwnd => 0;
        internal Worksheet ActiveSheet { get; set; }
        /// <summary>Cells of the active sheet.</summary>
        public Range Cells => (ActiveSheet ?? throw new InvalidOperationException("no workbook is open")).Cells;
        public void Quit() { }
    }

    public class Workbooks
    {
        readonly Application app;
        readonly List<Workbook> books = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }
        public Workbook Add(object Template)
        {
            var b = new Workbook(app);
            books.Add(b);
            app.ActiveSheet = b.First;
            return b;
        }
        public Workbook this[object Index] => books[Convert.ToInt32(Index) - 1];
    }

    public interface _Workbook
    {
        void Activate();
        Sheets Worksheets { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public class Workbook : _Workbook
    {
        readonly Application app;
        internal Workbook(Application app) { this.app = app; Worksheets = new Sheets(app, this); }
        internal Worksheet First => (Worksheet)Worksheets[1];
        public Sheets Worksheets { get; }
        public void Activate() { app.ActiveSheet = First; }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            string path = Convert.ToString(Filename);
            if (Path.GetExtension(path) == "") path += ".csv";
            File.WriteAllText(path, First.ToCsv(), new UTF8Encoding(true));
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets
    {
        readonly List<Worksheet> sheets = new List<Worksheet>();
        internal Sheets(Application app, Workbook book) { sheets.Add(new Worksheet(app, "Sheet1")); }
        /// <summary>As in Excel, the one-based index or the sheet's name; the result is cast by the caller.</summary>
        public object this[object Index] => Index is string n ? sheets.First(s => s.Name == n) : sheets[Convert.ToInt32(Index) - 1];
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        void Activate();
        Range Cells { get; }
        RangeIndexer Range { get; }
    }

    internal class Cell
    {
        public object Value, Formula, FontSize, FontColor, FontBold, InteriorColor, LineStyle;
        public bool Merged;
    }

    public class Worksheet : _Worksheet
    {
        readonly Application app;
        internal readonly Dictionary<(int, int), Cell> cells = new Dictionary<(int, int), Cell>();
        internal readonly Dictionary<int, object> widths = new Dictionary<int, object>();

        internal Worksheet(Application app, string name)
        {
            this.app = app;
            Name = name;
            Cells = new Range(this, 1, 1, 1048576, 16384);
            Range = new RangeIndexer(this);
        }

        public string Name { get; set; }
        public void Activate() { app.ActiveSheet = this; }
        public Range Cells { get; }
        /// <summary>Range[cell1, cell2]: the area between two Range objects or "A1" addresses.</summary>
        public RangeIndexer Range { get; }

        internal Cell At(int r, int c)
        {
            if (!cells.TryGetValue((r, c), out Cell x)) cells[(r, c)] = x = new Cell();
            return x;
        }

        internal string ToCsv()
        {
            var sb = new StringBuilder();
            var used = cells.Where(k => k.Value.Value != null || k.Value.Formula != null).Select(k => k.Key).ToList();
            int rows = used.Count == 0 ? 0 : used.Max(k => k.Item1), cols = used.Count == 0 ? 0 : used.Max(k => k.Item2);
            for (int r = 1; r <= rows; r++)
            {
                for (int c = 1; c <= cols; c++)
                {
                    if (c > 1) sb.Append(',');
                    string v = cells.TryGetValue((r, c), out Cell x) ? Convert.ToString(x.Value ?? x.Formula) ?? "" : "";
                    sb.Append(v.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v);
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        internal static int Column(object col)
        {
            if (!(col is string s)) return Convert.ToInt32(col);
            int n = 0;
            foreach (char ch in s.Trim().ToUpperInvariant()) n = n * 26 + (ch - 'A' + 1);
            return n;
        }

        internal Range Address(string a)
        {
            string letters = new string(a.TakeWhile(char.IsLetter).ToArray());
            int r = int.Parse(a.Substring(letters.Length)), c = Column(letters);
            return new Range(this, r, c, r, c);
        }
    }

    public class RangeIndexer
    {
        readonly Worksheet sheet;
        internal RangeIndexer(Worksheet sheet) { this.sheet = sheet; }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                Range a = Cell1 as Range ?? sheet.Address(Convert.ToString(Cell1));
                Range b = Cell2 == null || Cell2 == Type.Missing ? a : Cell2 as Range ?? sheet.Address(Convert.ToString(Cell2));
                return new Range(sheet, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
            }
        }
    }

    public class Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;
        readonly object looseValue;        // a Range made from a string (see the conversion below)

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            Sheet = sheet; R1 = r1; C1 = c1; R2 = r2; C2 = c2;
            Font = new Font(this); Interior = new Interior(this); Borders = new Borders(this);
        }

        Range(object value) { looseValue = value; }

        /// <summary>Lets `Cells[r, c] = "text"` compile as it does against the real (dynamic) indexer.</summary>
        public static implicit operator Range(string value) => new Range((object)value);

        internal IEnumerable<Cell> All()
        {
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++) yield return Sheet.At(r, c);
        }

        /// <summary>Relative to this range's top-left cell, as Excel's Cells[row, column]; column may be a letter.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = R1 + Convert.ToInt32(RowIndex) - 1, c = C1 + Worksheet.Column(ColumnIndex) - 1;
                return new Range(Sheet, r, c, r, c);
            }
            set { this[RowIndex, ColumnIndex].Value = value == null ? null : value.Sheet == null ? value.looseValue : value.Value; }
        }

        /// <summary>The top-left cell's value; setting writes every cell of the range.</summary>
        public object Value
        {
            get => Sheet.At(R1, C1).Value;
            set { foreach (Cell x in All()) { x.Value = value; x.Formula = null; } }
        }

        /// <summary>Kept as text; not evaluated.</summary>
        public object Formula
        {
            get => Sheet.At(R1, C1).Formula ?? Sheet.At(R1, C1).Value;
            set { foreach (Cell x in All()) x.Formula = value; }
        }

        public Font Font { get; }
        public Interior Interior { get; }
        public Borders Borders { get; }
        public Range Columns => this;

        public object ColumnWidth
        {
            get => Sheet.widths.TryGetValue(C1, out object w) ? w : 8.43;
            set { for (int c = C1; c <= C2; c++) Sheet.widths[c] = value; }
        }

        /// <summary>Sets each column's width to its longest text.</summary>
        public object AutoFit()
        {
            for (int c = C1; c <= C2; c++)
            {
                int len = 0;
                for (int r = R1; r <= R2; r++)
                    if (Sheet.cells.TryGetValue((r, c), out Cell x)) len = Math.Max(len, (Convert.ToString(x.Value) ?? "").Length);
                Sheet.widths[c] = (double)Math.Max(len, 1);
            }
            return true;
        }

        public object Select() => true;
        public void Merge(object Across = null) { foreach (Cell x in All()) x.Merged = true; }
    }

    public class Font
    {
        readonly Range r;
        internal Font(Range r) { this.r = r; }
        public object Size { get => r.Sheet.At(r.R1, r.C1).FontSize; set { foreach (var x in r.All()) x.FontSize = value; } }
        public object Color { get => r.Sheet.At(r.R1, r.C1).FontColor; set { foreach (var x in r.All()) x.FontColor = value; } }
        public object Bold { get => r.Sheet.At(r.R1, r.C1).FontBold; set { foreach (var x in r.All()) x.FontBold = value; } }
    }

    public class Interior
    {
        readonly Range r;
        internal Interior(Range r) { this.r = r; }
        public object Color { get => r.Sheet.At(r.R1, r.C1).InteriorColor; set { foreach (var x in r.All()) x.InteriorColor = value; } }
    }

    public class Borders
    {
        readonly Range r;
        internal Borders(Range r) { this.r = r; }
        public object LineStyle { get => r.Sheet.At(r.R1, r.C1).LineStyle; set { foreach (var x in r.All()) x.LineStyle = value; } }
    }
}
