// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: fonts (registered families, system families, per-character fallback so CJK text never
// draws as boxes) and the text element (spans, page numbers, inline elements, line breaking, paging).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace QuestPDF.Layout
{
    internal static class Fonts
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, List<SKTypeface>> Registered = new Dictionary<string, List<SKTypeface>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, SKTypeface> Resolved = new Dictionary<string, SKTypeface>();
        private static readonly Dictionary<(int, bool), SKTypeface> Fallbacks = new Dictionary<(int, bool), SKTypeface>();
        [ThreadStatic] private static Dictionary<(SKTypeface, float, bool), SKPaint> paints;

        internal static SKTypeface Load(Stream stream)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            var typeface = SKTypeface.FromData(SKData.CreateCopy(bytes.ToArray()), 0);
            if (typeface == null) throw new ArgumentException("The stream does not hold a font Skia can read.");
            return typeface;
        }

        internal static void Register(string name, SKTypeface typeface)
        {
            lock (Gate)
            {
                if (!Registered.TryGetValue(name, out var list)) Registered[name] = list = new List<SKTypeface>();
                list.Add(typeface);
                Resolved.Clear();
            }
        }

        private static bool IsBold(SKTypeface t) => t.FontWeight >= (int)SKFontStyleWeight.SemiBold;

        internal static SKTypeface Resolve(string family, bool bold)
        {
            string key = (family ?? "") + (bold ? "|b" : "|n");
            lock (Gate)
            {
                if (Resolved.TryGetValue(key, out var found)) return found;
                SKTypeface result = null;
                if (family != null && Registered.TryGetValue(family, out var list))
                    result = list.FirstOrDefault(t => IsBold(t) == bold) ?? list[0];
                if (result == null && !string.IsNullOrEmpty(family))
                {
                    var match = SKFontManager.Default.MatchFamily(family, bold ? SKFontStyle.Bold : SKFontStyle.Normal);
                    if (match != null && string.Equals(match.FamilyName, family, StringComparison.OrdinalIgnoreCase)) result = match;
                }
                if (result == null) result = SKTypeface.FromFamilyName(null, bold ? SKFontStyle.Bold : SKFontStyle.Normal) ?? SKTypeface.Default;
                Resolved[key] = result;
                return result;
            }
        }

        /// <summary>The primary typeface when it has the character, else a system font that has it.</summary>
        internal static SKTypeface ForChar(SKTypeface primary, int codepoint, bool bold)
        {
            if (codepoint < 0x20 || primary.ContainsGlyph(codepoint)) return primary;
            lock (Gate)
            {
                if (!Fallbacks.TryGetValue((codepoint, bold), out var t))
                {
                    t = SKFontManager.Default.MatchCharacter(null, bold ? SKFontStyle.Bold : SKFontStyle.Normal, null, codepoint);
                    Fallbacks[(codepoint, bold)] = t;
                }
                // When no system font has the character either, the primary typeface is returned
                // and the character is drawn with it anyway;
                // Settings.CheckIfAllTextGlyphsAreAvailable is never read in this stub, unlike
                // QuestPDF, which throws when that setting is on and a glyph is unavailable.
                return t ?? primary;
            }
        }

        internal static SKPaint Paint(SKTypeface typeface, float size, bool bold)
        {
            if (paints == null) paints = new Dictionary<(SKTypeface, float, bool), SKPaint>();
            if (!paints.TryGetValue((typeface, size, bold), out var paint))
            {
                paint = new SKPaint
                {
                    Typeface = typeface,
                    TextSize = size,
                    FakeBoldText = bold && !IsBold(typeface),
                    IsAntialias = true,
                    SubpixelText = true,
                    TextEncoding = SKTextEncoding.Utf16,
                };
                paints[(typeface, size, bold)] = paint;
            }
            return paint;
        }
    }

    /// <summary>One span of a text block: a string, a page number or an inline element.</summary>
    internal sealed class TextItem
    {
        public string Text = "";
        public int PageNumber;          // 0: plain text, 1: current page, 2: total pages
        public Container Inline;        // TextDescriptor.Element()
        public TextStyle Own = TextStyle.Empty;
        public TextStyle Style = TextStyle.LibraryDefault;
    }

    internal sealed class TextElement : Element
    {
        public readonly List<TextItem> Items = new List<TextItem>();
        private int firstLine;
        private (float W, int Page, int Total) cacheKey = (-1, 0, 0);
        private List<Line> cache;

        private sealed class Run { public string Text; public SKPaint Paint; public float W; }

        private sealed class Atom
        {
            public TextItem Item;
            public List<Run> Runs = new List<Run>();
            public float W, Ascent, Descent;
            public bool Space, NewLine;
            public Size InlineSize;
        }

        private sealed class Line
        {
            public List<Atom> Atoms = new List<Atom>();
            public float W, Ascent, Descent;
            public float H => Ascent + Descent;
        }

        public override void ApplyStyle(TextStyle style)
        {
            foreach (var item in Items)
            {
                item.Style = item.Own.InheritFrom(style).InheritFrom(TextStyle.LibraryDefault);
                item.Inline?.ApplyStyle(item.Style);
            }
        }

        public override void Repeat()
        {
            firstLine = 0;
            foreach (var item in Items) item.Inline?.Repeat();
        }

        public override void Reset()
        {
            firstLine = 0;
            cache = null;
            cacheKey = (-1, 0, 0);
            foreach (var item in Items) item.Inline?.Reset();
        }

        private static bool BreaksAnywhere(int cp) =>
            (cp >= 0x2E80 && cp <= 0x9FFF) || (cp >= 0xAC00 && cp <= 0xD7AF) || (cp >= 0xF900 && cp <= 0xFAFF) ||
            (cp >= 0xFF00 && cp <= 0xFFEF) || cp >= 0x20000;

        private static Atom MakeAtom(TextItem item, string text)
        {
            var st = item.Style;
            float size = st.Size ?? 12;
            bool bold = st.Bold ?? false;
            var primary = Fonts.Resolve(st.Family, bold);
            var atom = new Atom { Item = item };
            var metrics = Fonts.Paint(primary, size, bold).FontMetrics;
            atom.Ascent = -metrics.Ascent;
            atom.Descent = metrics.Descent;
            var sb = new StringBuilder();
            SKTypeface current = null;
            void Flush()
            {
                if (sb.Length == 0) return;
                var paint = Fonts.Paint(current, size, bold);
                var run = new Run { Text = sb.ToString(), Paint = paint, W = paint.MeasureText(sb.ToString()) };
                atom.Runs.Add(run);
                atom.W += run.W;
                if (current != primary)
                {
                    var m = paint.FontMetrics;
                    atom.Ascent = Math.Max(atom.Ascent, -m.Ascent);
                    atom.Descent = Math.Max(atom.Descent, m.Descent);
                }
                sb.Clear();
            }
            for (int i = 0; i < text.Length; i++)
            {
                int cp = char.IsSurrogatePair(text, i) ? char.ConvertToUtf32(text[i], text[i + 1]) : text[i];
                var t = Fonts.ForChar(primary, cp, bold);
                if (t != current) { Flush(); current = t; }
                sb.Append(text[i]);
                if (cp > 0xFFFF) sb.Append(text[++i]);
            }
            Flush();
            return atom;
        }

        // Splits the spans into words (Latin), single characters (CJK), spaces and line breaks.
        private List<Atom> Atoms(Ctx c, float width)
        {
            var atoms = new List<Atom>();
            foreach (var item in Items)
            {
                if (item.Inline != null)
                {
                    var p = item.Inline.MeasureForced(c, new Size(width, Ctx.Unbounded), true);
                    var sz = p.Kind == Fit.Wrap ? new Size(0, 0) : new Size(p.W, p.H);
                    atoms.Add(new Atom { Item = item, W = sz.Width, Ascent = sz.Height, InlineSize = sz });
                    continue;
                }
                string text = item.PageNumber == 1 ? c.PageNumber.ToString() : item.PageNumber == 2 ? c.TotalPages.ToString() : item.Text ?? "";
                int i = 0;
                while (i < text.Length)
                {
                    char ch = text[i];
                    if (ch == '\r') { i++; continue; }
                    if (ch == '\n') { var nl = MakeAtom(item, ""); nl.NewLine = true; atoms.Add(nl); i++; continue; }
                    int start = i;
                    if (ch == ' ' || ch == '\t' || ch == '\u3000')
                    {
                        while (i < text.Length && (text[i] == ' ' || text[i] == '\t' || text[i] == '\u3000')) i++;
                        var sp = MakeAtom(item, text.Substring(start, i - start).Replace('\t', ' '));
                        sp.Space = true;
                        atoms.Add(sp);
                        continue;
                    }
                    int cp = char.IsSurrogatePair(text, i) ? char.ConvertToUtf32(text, i) : ch;
                    if (BreaksAnywhere(cp))
                        i += cp > 0xFFFF ? 2 : 1;
                    else
                        while (i < text.Length && text[i] != ' ' && text[i] != '\t' && text[i] != '\n' && text[i] != '\r' && text[i] != '\u3000' &&
                               !BreaksAnywhere(char.IsSurrogatePair(text, i) ? char.ConvertToUtf32(text, i) : text[i])) i++;
                    atoms.Add(MakeAtom(item, text.Substring(start, i - start)));
                }
                if (text.Length == 0 && Items.Count == 1) atoms.Add(MakeAtom(item, ""));
            }
            return atoms;
        }

        private List<Line> Lines(Ctx c, float width)
        {
            bool pageDependent = Items.Any(x => x.PageNumber != 0 || x.Inline != null);
            var key = (width, pageDependent ? c.PageNumber : 0, pageDependent ? c.TotalPages : 0);
            if (cache != null && cacheKey.Equals(key)) return cache;

            var lines = new List<Line>();
            var line = new Line();
            float pending = 0;   // width of spaces waiting for a following word
            void Close(Atom metricsFrom)
            {
                if (line.Atoms.Count(a => !a.Space) == 0 && metricsFrom != null)
                {
                    line.Ascent = Math.Max(line.Ascent, metricsFrom.Ascent);
                    line.Descent = Math.Max(line.Descent, metricsFrom.Descent);
                }
                while (line.Atoms.Count > 0 && line.Atoms[line.Atoms.Count - 1].Space) line.Atoms.RemoveAt(line.Atoms.Count - 1);
                lines.Add(line);
                line = new Line();
                pending = 0;
            }
            void Add(Atom a)
            {
                line.Atoms.Add(a);
                line.W += pending + a.W;
                pending = 0;
                line.Ascent = Math.Max(line.Ascent, a.Ascent);
                line.Descent = Math.Max(line.Descent, a.Descent);
            }
            Atom last = null;
            foreach (var atom in Atoms(c, width))
            {
                last = atom;
                if (atom.NewLine) { Close(atom); continue; }
                if (atom.Space)
                {
                    if (line.Atoms.Count > 0) { line.Atoms.Add(atom); pending += atom.W; }
                    continue;
                }
                if (line.Atoms.Count > 0 && line.W + pending + atom.W > width + Ctx.Eps) Close(null);
                if (line.Atoms.Count == 0 && atom.W > width + Ctx.Eps && atom.Runs.Sum(r => r.Text.Length) > 1)
                {
                    foreach (var piece in SplitWord(atom))
                    {
                        if (line.Atoms.Count > 0 && line.W + piece.W > width + Ctx.Eps) Close(null);
                        Add(piece);
                    }
                    continue;
                }
                Add(atom);
            }
            if (last == null && Items.Count > 0 && Items[0].Inline == null) last = MakeAtom(Items[0], "");
            if (line.Atoms.Count > 0 || lines.Count == 0 || (last != null && last.NewLine)) Close(last);
            cache = lines;
            cacheKey = key;
            return lines;
        }

        private static IEnumerable<Atom> SplitWord(Atom atom)
        {
            foreach (var run in atom.Runs)
                for (int i = 0; i < run.Text.Length; i++)
                {
                    int n = char.IsSurrogatePair(run.Text, i) ? 2 : 1;
                    string s = run.Text.Substring(i, n);
                    i += n - 1;
                    float w = run.Paint.MeasureText(s);
                    var piece = new Atom { Item = atom.Item, W = w, Ascent = atom.Ascent, Descent = atom.Descent };
                    piece.Runs.Add(new Run { Text = s, Paint = run.Paint, W = w });
                    yield return piece;
                }
        }

        private int Fitting(List<Line> lines, float height, out float used)
        {
            used = 0;
            int k = 0;
            for (int i = firstLine; i < lines.Count; i++)
            {
                if (used + lines[i].H > height + Ctx.Eps) break;
                used += lines[i].H;
                k++;
            }
            return k;
        }

        public override Plan Measure(Ctx c, Size s)
        {
            var lines = Lines(c, s.Width);
            int remaining = lines.Count - firstLine;
            if (remaining <= 0) return Plan.Full(0, 0);
            float width = lines.Max(l => l.W);
            int k = Fitting(lines, s.Height, out float used);
            if (k == 0)
            {
                if (!c.Force) return Plan.Wrap;
                return Plan.Of(remaining == 1 ? Fit.Full : Fit.Partial, Math.Min(width, s.Width), Math.Max(0, s.Height));
            }
            return Plan.Of(k == remaining ? Fit.Full : Fit.Partial, Math.Min(width, s.Width), used);
        }

        public override void Draw(Ctx c, Size s)
        {
            var lines = Lines(c, s.Width);
            if (firstLine >= lines.Count) return;
            int k = Fitting(lines, s.Height, out _);
            if (k == 0 && c.Force) k = 1;
            float y = 0;
            for (int i = firstLine; i < firstLine + k; i++)
            {
                var line = lines[i];
                float x = 0, baseline = y + line.Ascent;
                foreach (var atom in line.Atoms)
                {
                    if (atom.Item.Inline != null)
                        atom.Item.Inline.DrawAt(c, x, baseline - atom.InlineSize.Height, atom.InlineSize);
                    else if (!atom.Space)
                        DrawAtom(c, atom, x, baseline);
                    x += atom.W;
                }
                y += line.H;
            }
            firstLine += k;
        }

        private static void DrawAtom(Ctx c, Atom atom, float x, float baseline)
        {
            var st = atom.Item.Style;
            var color = ParseColor(st.Color, SKColors.Black);
            float start = x;
            foreach (var run in atom.Runs)
            {
                var paint = run.Paint;
                var old = paint.Color;
                paint.Color = color;
                c.Canvas.DrawText(run.Text, x, baseline, paint);
                paint.Color = old;
                x += run.W;
            }
            if (st.Underline == true && atom.W > 0)
            {
                float size = st.Size ?? 12;
                using (var line = new SKPaint { Color = color, Style = SKPaintStyle.Fill })
                    c.Canvas.DrawRect(start, baseline + size * 0.1f, atom.W, Math.Max(0.5f, size * 0.06f), line);
            }
        }
    }
}
