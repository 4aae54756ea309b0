// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: Column, Row and Table layout, with page flow (items and table rows move to the next page).
using System;
using System.Collections.Generic;
using System.Linq;
using QuestPDF.Infrastructure;

namespace QuestPDF.Layout
{
    /// <summary>Items stacked vertically; the items that do not fit go on the next page.</summary>
    internal sealed class ColumnElement : Element
    {
        public readonly List<Container> Items = new List<Container>();
        public float Spacing;
        private int first;

        // Calls visit(index, top, plan) for each item placed on this page; returns the column's plan.
        private Plan Walk(Ctx c, Size s, Action<int, float, Plan> visit)
        {
            float y = 0, w = 0;
            bool any = false;
            for (int i = first; i < Items.Count; i++)
            {
                float top = any ? y + Spacing : y;
                var p = Items[i].MeasureForced(c, new Size(s.Width, Math.Max(0, s.Height - top)), c.Force && !any);
                if (p.Kind == Fit.Wrap || (any && top > s.Height + Ctx.Eps))
                    return any ? Plan.Partial(w, y) : Plan.Wrap;
                visit?.Invoke(i, top, p);
                any = true;
                y = top + p.H;
                w = Math.Max(w, p.W);
                if (p.Kind == Fit.Partial) return Plan.Partial(w, y);
            }
            return Plan.Full(w, y);
        }

        public override Plan Measure(Ctx c, Size s) => Walk(c, s, null);

        public override void Draw(Ctx c, Size s)
        {
            var placed = new List<(int I, float Top, Plan P)>();
            Walk(c, s, (i, top, p) => placed.Add((i, top, p)));
            bool force = c.Force;
            foreach (var (i, top, p) in placed)
            {
                c.Canvas.Save();
                c.Canvas.Translate(0, top);
                Items[i].DrawForced(c, new Size(s.Width, p.H), force && i == placed[0].I);
                c.Canvas.Restore();
                if (p.Kind == Fit.Full) first = i + 1;
            }
        }

        public override void ApplyStyle(TextStyle style) { foreach (var i in Items) i.ApplyStyle(style); }
        public override void Repeat() { first = 0; foreach (var i in Items) i.Repeat(); }
        public override void Reset() { first = 0; foreach (var i in Items) i.Reset(); }
    }

    /// <summary>Items side by side: constant widths, and relative shares of the rest.</summary>
    internal sealed class RowElement : Element
    {
        public readonly List<(Container Item, bool Relative, float Size)> Items = new List<(Container, bool, float)>();
        public float Spacing;
        private bool[] done;

        private float[] Widths(float total)
        {
            float constant = Items.Where(i => !i.Relative).Sum(i => i.Size) + Spacing * Math.Max(0, Items.Count - 1);
            float relative = Items.Where(i => i.Relative).Sum(i => i.Size);
            float share = relative > 0 ? Math.Max(0, total - constant) / relative : 0;
            return Items.Select(i => i.Relative ? i.Size * share : i.Size).ToArray();
        }

        private bool Done(int i) => done != null && done[i];

        public override Plan Measure(Ctx c, Size s)
        {
            var widths = Widths(s.Width);
            float h = 0;
            bool partial = false;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Done(i)) continue;
                var p = Items[i].Item.Measure(c, new Size(widths[i], s.Height));
                if (p.Kind == Fit.Wrap) return Plan.Wrap;
                partial |= p.Kind == Fit.Partial;
                h = Math.Max(h, p.H);
            }
            float w = Items.Any(i => i.Relative) ? s.Width : Math.Min(s.Width, widths.Sum() + Spacing * Math.Max(0, Items.Count - 1));
            return Plan.Of(partial ? Fit.Partial : Fit.Full, w, h);
        }

        public override void Draw(Ctx c, Size s)
        {
            if (done == null) done = new bool[Items.Count];
            var widths = Widths(s.Width);
            float x = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                if (!done[i])
                {
                    var p = Items[i].Item.Measure(c, new Size(widths[i], s.Height));
                    if (p.Kind != Fit.Wrap)
                    {
                        Items[i].Item.DrawAt(c, x, 0, new Size(widths[i], s.Height));
                        if (p.Kind == Fit.Full) done[i] = true;
                    }
                }
                x += widths[i] + Spacing;
            }
        }

        public override void ApplyStyle(TextStyle style) { foreach (var i in Items) i.Item.ApplyStyle(style); }
        public override void Repeat() { done = null; foreach (var i in Items) i.Item.Repeat(); }
        public override void Reset() { done = null; foreach (var i in Items) i.Item.Reset(); }
    }

    /// <summary>Cells placed on a grid; bands of rows joined by row spans move to the next page together.</summary>
    internal sealed class TableElement : Element
    {
        public readonly List<(bool Relative, float Size)> Columns = new List<(bool, float)>();
        public readonly List<TableCell> Body = new List<TableCell>(), Header = new List<TableCell>(), Footer = new List<TableCell>();
        private Grid body, header, footer;
        private int nextBand;
        private bool started;

        private sealed class Grid
        {
            public List<TableCell> Cells;
            public List<List<TableCell>> Bands = new List<List<TableCell>>();
            public List<int> BandStart = new List<int>();
            public List<int> BandRows = new List<int>();

            public Grid(List<TableCell> cells, int columns)
            {
                Cells = cells;
                var taken = new HashSet<(int, int)>();
                int r = 0, col = 0, rows = 0;
                foreach (var cell in cells)
                {
                    int cs = Math.Min(Math.Max(1, cell.ColSpan), columns), rs = Math.Max(1, cell.RowSpan);
                    while (true)
                    {
                        if (col + cs > columns) { r++; col = 0; continue; }
                        bool free = true;
                        for (int k = 0; k < cs && free; k++) free = !taken.Contains((r, col + k));
                        if (free) break;
                        col++;
                    }
                    cell.Row = r; cell.Col = col; cell.ColSpan = cs; cell.RowSpan = rs;
                    for (int a = 0; a < rs; a++)
                        for (int b = 0; b < cs; b++) taken.Add((r + a, col + b));
                    col += cs;
                    rows = Math.Max(rows, r + rs);
                }
                var byRow = cells.GroupBy(x => x.Row).ToDictionary(g => g.Key, g => g.ToList());
                for (int start = 0; start < rows;)
                {
                    int end = start + 1;
                    for (int row = start; row < end; row++)
                        if (byRow.TryGetValue(row, out var list))
                            foreach (var cell in list) end = Math.Max(end, cell.Row + cell.RowSpan);
                    var band = new List<TableCell>();
                    for (int row = start; row < end; row++)
                        if (byRow.TryGetValue(row, out var list)) band.AddRange(list);
                    Bands.Add(band);
                    BandStart.Add(start);
                    BandRows.Add(end - start);
                    start = end;
                }
            }
        }

        private void Place()
        {
            if (body != null) return;
            int n = Math.Max(1, Columns.Count);
            body = new Grid(Body, n);
            header = new Grid(Header, n);
            footer = new Grid(Footer, n);
        }

        private float[] ColumnWidths(float total)
        {
            if (Columns.Count == 0) return new[] { total };
            float constant = Columns.Where(x => !x.Relative).Sum(x => x.Size);
            float relative = Columns.Where(x => x.Relative).Sum(x => x.Size);
            float share = relative > 0 ? Math.Max(0, total - constant) / relative : 0;
            return Columns.Select(x => x.Relative ? x.Size * share : x.Size).ToArray();
        }

        private static float CellWidth(float[] widths, TableCell cell)
        {
            float w = 0;
            for (int k = cell.Col; k < cell.Col + cell.ColSpan && k < widths.Length; k++) w += widths[k];
            return w;
        }

        // Row heights of one band; null when the band does not fit in availableHeight.
        private static float[] BandHeights(Ctx c, Grid g, int band, float[] widths, float available, bool force,
            out bool partial, Dictionary<TableCell, Plan> plans)
        {
            partial = false;
            int start = g.BandStart[band];
            var heights = new float[g.BandRows[band]];
            foreach (var cell in g.Bands[band].OrderBy(x => x.RowSpan))
            {
                if (cell.Done) continue;
                var p = cell.MeasureForced(c, new Size(CellWidth(widths, cell), Math.Max(0, available)), force);
                if (p.Kind == Fit.Wrap) return null;
                if (p.Kind == Fit.Partial)
                {
                    if (!force) return null;
                    partial = true;
                }
                plans?.Add(cell, p);
                int r = cell.Row - start, last = Math.Min(heights.Length, r + cell.RowSpan) - 1;
                float sum = 0;
                for (int k = r; k <= last; k++) sum += heights[k];
                if (p.H > sum) heights[last] += p.H - sum;
            }
            float total = heights.Sum();
            if (total > available + Ctx.Eps)
            {
                if (!force) return null;
                heights[heights.Length - 1] = Math.Max(0, heights[heights.Length - 1] - (total - available));
            }
            return heights;
        }

        private float FixedHeight(Ctx c, Grid g, float[] widths, float available)
        {
            float h = 0;
            for (int b = 0; b < g.Bands.Count; b++)
                h += BandHeights(c, g, b, widths, Math.Max(0, available - h), true, out _, null)?.Sum() ?? 0;
            return h;
        }

        private struct Layout
        {
            public float HeaderH, FooterH, Used;
            public int Bands;          // bands placed on this page
            public bool LastPartial;   // the last placed band continues on the next page
            public Plan Plan;
        }

        private Layout Compute(Ctx c, Size s, float[] widths, List<(int Band, float[] Heights, Dictionary<TableCell, Plan> Plans)> placed)
        {
            Place();
            var l = new Layout();
            float width = Columns.Any(x => x.Relative) || Columns.Count == 0 ? s.Width : Math.Min(s.Width, widths.Sum());
            if (started && nextBand >= body.Bands.Count) { l.Plan = Plan.Full(0, 0); return l; }
            foreach (var cell in Header.Concat(Footer)) cell.Repeat();
            l.HeaderH = FixedHeight(c, header, widths, s.Height);
            l.FooterH = FixedHeight(c, footer, widths, Math.Max(0, s.Height - l.HeaderH));
            float available = s.Height - l.HeaderH - l.FooterH;
            if (available < -Ctx.Eps && !c.Force) { l.Plan = Plan.Wrap; return l; }
            for (int b = nextBand; b < body.Bands.Count; b++)
            {
                bool force = c.Force && b == nextBand;
                var plans = placed != null ? new Dictionary<TableCell, Plan>() : null;
                var heights = BandHeights(c, body, b, widths, available - l.Used, force, out bool partial, plans);
                if (heights == null) break;
                placed?.Add((b, heights, plans));
                l.Used += heights.Sum();
                l.Bands++;
                if (partial) { l.LastPartial = true; break; }
            }
            bool remaining = nextBand < body.Bands.Count;
            if (remaining && l.Bands == 0) { l.Plan = Plan.Wrap; return l; }
            bool complete = nextBand + l.Bands >= body.Bands.Count && !l.LastPartial;
            l.Plan = Plan.Of(complete ? Fit.Full : Fit.Partial, width, Math.Min(Math.Max(0, s.Height), l.HeaderH + l.Used + l.FooterH));
            return l;
        }

        public override Plan Measure(Ctx c, Size s) => Compute(c, s, ColumnWidths(s.Width), null).Plan;

        public override void Draw(Ctx c, Size s)
        {
            var widths = ColumnWidths(s.Width);
            var placed = new List<(int Band, float[] Heights, Dictionary<TableCell, Plan> Plans)>();
            var l = Compute(c, s, widths, placed);
            if (l.Plan.Kind == Fit.Wrap || (started && nextBand >= body.Bands.Count)) return;
            started = true;
            float y = DrawFixed(c, header, widths, 0, s.Height);
            foreach (var (band, heights, plans) in placed)
            {
                int start = body.BandStart[band];
                foreach (var cell in body.Bands[band])
                {
                    if (cell.Done || !plans.ContainsKey(cell)) continue;
                    int r = cell.Row - start;
                    float top = y, h = 0;
                    for (int k = 0; k < r; k++) top += heights[k];
                    for (int k = r; k < r + cell.RowSpan && k < heights.Length; k++) h += heights[k];
                    bool force = c.Force && band == nextBand;
                    c.Canvas.Save();
                    c.Canvas.Translate(widths.Take(cell.Col).Sum(), top);
                    cell.DrawForced(c, new Size(CellWidth(widths, cell), h), force);
                    c.Canvas.Restore();
                    if (plans[cell].Kind == Fit.Full) cell.Done = true;
                }
                y += heights.Sum();
            }
            nextBand += l.LastPartial ? l.Bands - 1 : l.Bands;
            foreach (var (band, _, _) in placed)
                if (band < nextBand) foreach (var cell in body.Bands[band]) cell.Done = false;
            DrawFixed(c, footer, widths, y, s.Height - y);
        }

        private float DrawFixed(Ctx c, Grid g, float[] widths, float y, float available)
        {
            foreach (var cell in g.Cells) cell.Repeat();
            float y0 = y;
            for (int b = 0; b < g.Bands.Count; b++)
            {
                var heights = BandHeights(c, g, b, widths, Math.Max(0, available - (y - y0)), true, out _, null);
                if (heights == null) continue;
                int start = g.BandStart[b];
                foreach (var cell in g.Bands[b])
                {
                    int r = cell.Row - start;
                    float top = y, h = 0;
                    for (int k = 0; k < r; k++) top += heights[k];
                    for (int k = r; k < r + cell.RowSpan && k < heights.Length; k++) h += heights[k];
                    c.Canvas.Save();
                    c.Canvas.Translate(widths.Take(cell.Col).Sum(), top);
                    cell.DrawForced(c, new Size(CellWidth(widths, cell), h), true);
                    c.Canvas.Restore();
                }
                y += heights.Sum();
            }
            return y;
        }

        public override void ApplyStyle(TextStyle style)
        {
            foreach (var cell in Body.Concat(Header).Concat(Footer)) cell.ApplyStyle(style);
        }

        public override void Repeat()
        {
            nextBand = 0;
            started = false;
            foreach (var cell in Body.Concat(Header).Concat(Footer)) { cell.Done = false; cell.Repeat(); }
        }

        public override void Reset()
        {
            nextBand = 0;
            started = false;
            foreach (var cell in Body.Concat(Header).Concat(Footer)) { cell.Done = false; cell.Reset(); }
        }
    }
}
