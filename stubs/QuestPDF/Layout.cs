// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: the layout engine's base (measure/draw protocol) and the single-child elements.
//
// Protocol: Measure(ctx, available) says whether the element fits (Full), fits in part and continues
// on the next page (Partial) or cannot start here (Wrap); it changes nothing. Draw(ctx, size) draws at
// the canvas origin and advances the element's page-flow state. Repeat() rewinds that state for
// content drawn on every page (page header/footer/background, table header/footer), except the
// ShowOnce/SkipOnce flags. Reset() rewinds all of it, those flags included, and is called between
// the layout passes of one generation (the tree is built once). ctx.Force is set only along the first item of a page that would not fit
// even on an empty page: leaves then report Full at a clipped size instead of Wrap, so layout moves on.
using System;
using System.Collections.Generic;
using QuestPDF.Elements;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace QuestPDF.Layout
{
    internal enum Fit { Wrap, Partial, Full }

    internal struct Plan
    {
        public Fit Kind;
        public float W, H;
        public static readonly Plan Wrap = new Plan { Kind = Fit.Wrap };
        public static Plan Full(float w, float h) => new Plan { Kind = Fit.Full, W = w, H = h };
        public static Plan Partial(float w, float h) => new Plan { Kind = Fit.Partial, W = w, H = h };
        public static Plan Of(Fit kind, float w, float h) => new Plan { Kind = kind, W = w, H = h };
    }

    internal sealed class Ctx
    {
        public SKCanvas Canvas;
        public int PageNumber;
        public int KnownTotalPages;   // 0 during the counting pass
        public bool Force;
        public int TotalPages => KnownTotalPages > 0 ? KnownTotalPages : Math.Max(1, PageNumber);

        public const float Eps = 0.01f;
        public const float Unbounded = 100000f;   // height given to continuous pages
        public static bool IsUnbounded(float h) => h > Unbounded / 2;
    }

    internal abstract class Element : IElement
    {
        public abstract Plan Measure(Ctx c, Size s);
        public abstract void Draw(Ctx c, Size s);
        public virtual void ApplyStyle(TextStyle style) { }
        public virtual void Repeat() { }

        /// <summary>Rewinds all layout state (ShowOnce/SkipOnce and dynamic components too) for a new layout pass.</summary>
        public virtual void Reset() => Repeat();

        public Plan MeasureForced(Ctx c, Size s, bool force)
        {
            var old = c.Force;
            c.Force = force;
            try { return Measure(c, s); } finally { c.Force = old; }
        }

        public void DrawForced(Ctx c, Size s, bool force)
        {
            var old = c.Force;
            c.Force = force;
            try { Draw(c, s); } finally { c.Force = old; }
        }

        public void DrawAt(Ctx c, float x, float y, Size s, bool clip = false)
        {
            c.Canvas.Save();
            c.Canvas.Translate(x, y);
            if (clip) c.Canvas.ClipRect(new SKRect(0, 0, s.Width, s.Height));
            Draw(c, s);
            c.Canvas.Restore();
        }

        /// <summary>A leaf of size (w, h): Full when it fits, clipped when forced, else Wrap.</summary>
        protected static Plan Leaf(Ctx c, Size s, float w, float h)
        {
            w = Math.Min(w, s.Width);
            if (h <= s.Height + Ctx.Eps) return Plan.Full(w, h);
            return c.Force ? Plan.Full(w, Math.Max(0, s.Height)) : Plan.Wrap;
        }

        internal static SKColor ParseColor(string color, SKColor fallback)
        {
            if (string.IsNullOrEmpty(color)) return fallback;
            return SKColor.TryParse(color.Trim(), out var parsed) ? parsed : fallback;
        }
    }

    internal sealed class Empty : Element
    {
        public override Plan Measure(Ctx c, Size s) => Plan.Full(0, 0);
        public override void Draw(Ctx c, Size s) { }
    }

    /// <summary>A slot holding one child; the base of all single-child elements.</summary>
    internal class Container : Element, IContainer
    {
        public Element Child = new Empty();
        public override Plan Measure(Ctx c, Size s) => Child.Measure(c, s);
        public override void Draw(Ctx c, Size s) => Child.Draw(c, s);
        public override void ApplyStyle(TextStyle style) => Child.ApplyStyle(style);
        public override void Repeat() => Child.Repeat();
        public override void Reset() => Child.Reset();
    }

    internal sealed class DynamicElement : Container, IDynamicElement
    {
        public Size Size { get; set; }
    }

    internal sealed class TableCell : Container, ITableCellContainer
    {
        public int ColSpan = 1, RowSpan = 1, Row, Col;
        public bool Done;
    }

    internal sealed class PaddingElement : Container
    {
        public float L, T, R, B;

        public override Plan Measure(Ctx c, Size s)
        {
            var inner = new Size(Math.Max(0, s.Width - L - R), s.Height - T - B);
            if (inner.Height < -Ctx.Eps && !c.Force) return Plan.Wrap;
            var p = Child.Measure(c, new Size(inner.Width, Math.Max(0, inner.Height)));
            if (p.Kind == Fit.Wrap) return p;
            return Plan.Of(p.Kind, Math.Min(s.Width, p.W + L + R), Math.Min(Math.Max(s.Height, 0), p.H + T + B));
        }

        public override void Draw(Ctx c, Size s) =>
            Child.DrawAt(c, L, T, new Size(Math.Max(0, s.Width - L - R), Math.Max(0, s.Height - T - B)));
    }

    internal sealed class BackgroundElement : Container
    {
        public string Color;

        public override void Draw(Ctx c, Size s)
        {
            using (var paint = new SKPaint { Color = ParseColor(Color, SKColors.Transparent), Style = SKPaintStyle.Fill })
                c.Canvas.DrawRect(0, 0, s.Width, s.Height, paint);
            Child.Draw(c, s);
        }
    }

    /// <summary>Border lines centred on the edges; they take no space.</summary>
    internal sealed class BorderElement : Container
    {
        public float L, T, R, B;
        public string Color = "#000000";

        public override void Draw(Ctx c, Size s)
        {
            Child.Draw(c, s);
            if (L <= 0 && T <= 0 && R <= 0 && B <= 0) return;
            using (var paint = new SKPaint { Color = ParseColor(Color, SKColors.Black), Style = SKPaintStyle.Fill, IsAntialias = false })
            {
                if (L > 0) c.Canvas.DrawRect(-L / 2, -T / 2, L, s.Height + T / 2 + B / 2, paint);
                if (R > 0) c.Canvas.DrawRect(s.Width - R / 2, -T / 2, R, s.Height + T / 2 + B / 2, paint);
                if (T > 0) c.Canvas.DrawRect(-L / 2, -T / 2, s.Width + L / 2 + R / 2, T, paint);
                if (B > 0) c.Canvas.DrawRect(-L / 2, s.Height - B / 2, s.Width + L / 2 + R / 2, B, paint);
            }
        }
    }

    /// <summary>Places the child at its measured size inside the given space, on one axis each.</summary>
    internal sealed class AlignElement : Container
    {
        public int Horizontal;   // 0 none, 1 left, 2 center, 3 right
        public int Vertical;     // 0 none, 1 top, 2 middle, 3 bottom

        public override void Draw(Ctx c, Size s)
        {
            var p = Child.Measure(c, s);
            if (p.Kind == Fit.Wrap) return;
            float w = s.Width, h = s.Height, x = 0, y = 0;
            if (Horizontal != 0)
            {
                w = Math.Min(p.W, s.Width);
                x = Horizontal == 2 ? (s.Width - w) / 2 : Horizontal == 3 ? s.Width - w : 0;
            }
            if (Vertical != 0)
            {
                h = Math.Min(p.H, s.Height);
                y = Vertical == 2 ? (s.Height - h) / 2 : Vertical == 3 ? s.Height - h : 0;
            }
            Child.DrawAt(c, x, y, new Size(w, h));
        }
    }

    /// <summary>Width/Height/MinHeight constraints.</summary>
    internal sealed class ConstrainedElement : Container
    {
        public float? MinW, MaxW, MinH, MaxH;

        private Size Inner(Size s) => new Size(Math.Min(s.Width, MaxW ?? float.MaxValue), Math.Min(s.Height, MaxH ?? float.MaxValue));

        private Plan Plan(Ctx c, Size s, out bool forced)
        {
            forced = false;
            if (MinH.HasValue && MinH.Value > s.Height + Ctx.Eps && !c.Force) return Layout.Plan.Wrap;
            var inner = Inner(s);
            var p = Child.Measure(c, inner);
            if (p.Kind == Fit.Wrap)
            {
                // The child does not fit a fixed height that itself fits: a further page would not
                // help, so draw the child clipped to the box.
                if (!(MaxH.HasValue && MaxH.Value <= s.Height + Ctx.Eps) && !c.Force) return p;
                forced = true;
                p = Child.MeasureForced(c, inner, true);
                if (p.Kind == Fit.Wrap) p = Layout.Plan.Full(0, 0);
            }
            float w = Math.Max(p.W, MinW ?? 0), h = Math.Max(p.H, MinH ?? 0);
            if (MaxW.HasValue) w = Math.Min(w, MaxW.Value);
            if (MaxH.HasValue) h = Math.Min(h, MaxH.Value);
            return Layout.Plan.Of(p.Kind, Math.Min(w, s.Width), Math.Min(h, Math.Max(0, s.Height)));
        }

        public override Plan Measure(Ctx c, Size s) => Plan(c, s, out _);

        public override void Draw(Ctx c, Size s)
        {
            var p = Plan(c, s, out var forced);
            if (p.Kind == Fit.Wrap) return;
            var inner = Inner(s);
            if (!forced) { Child.Draw(c, inner); return; }
            c.Canvas.Save();
            c.Canvas.ClipRect(new SKRect(0, 0, inner.Width, inner.Height));
            Child.DrawForced(c, inner, true);
            c.Canvas.Restore();
        }
    }

    internal sealed class ExtendElement : Container
    {
        public bool Horizontal, Vertical;

        public override Plan Measure(Ctx c, Size s)
        {
            var p = Child.Measure(c, s);
            if (p.Kind == Fit.Wrap) return p;
            return Plan.Of(p.Kind, Horizontal ? s.Width : p.W,
                Vertical && !Ctx.IsUnbounded(s.Height) ? Math.Max(p.H, s.Height) : p.H);
        }
    }

    /// <summary>ShowEntire (never split) and EnsureSpace (split only with MinHeight left).</summary>
    internal sealed class KeepTogetherElement : Container
    {
        public float? MinHeight;   // null: ShowEntire

        public override Plan Measure(Ctx c, Size s)
        {
            var p = Child.Measure(c, s);
            if (p.Kind != Fit.Partial || c.Force) return p;
            if (MinHeight == null || s.Height < MinHeight.Value) return Plan.Wrap;
            return p;
        }
    }

    /// <summary>ShowOnce: the child until it has been drawn completely once. SkipOnce: nothing the first time, then the child.</summary>
    internal sealed class OnceElement : Container
    {
        public bool Skip;
        private bool flipped;   // ShowOnce: child done; SkipOnce: first showing skipped

        private bool Hidden => Skip ? !flipped : flipped;

        public override Plan Measure(Ctx c, Size s) => Hidden ? Plan.Full(0, 0) : Child.Measure(c, s);

        public override void Draw(Ctx c, Size s)
        {
            if (Skip)
            {
                if (!flipped) { flipped = true; return; }
                Child.Draw(c, s);
                return;
            }
            if (flipped) return;
            var p = Child.Measure(c, s);
            Child.Draw(c, s);
            if (p.Kind == Fit.Full) flipped = true;
        }

        public override void Reset() { flipped = false; base.Reset(); }
    }

    internal sealed class ScaleToFitElement : Container
    {
        private float Scale(Ctx c, Size s, out Plan plan)
        {
            plan = Child.Measure(c, s);
            if (plan.Kind == Fit.Full) return 1;
            float lo = 0.05f, hi = 1, best = 0;
            Plan bestPlan = Plan.Wrap;
            for (int i = 0; i < 12; i++)
            {
                float mid = (lo + hi) / 2;
                var p = Child.Measure(c, new Size(s.Width / mid, s.Height / mid));
                if (p.Kind == Fit.Full) { best = mid; bestPlan = p; lo = mid; } else hi = mid;
            }
            plan = bestPlan;
            return best;
        }

        public override Plan Measure(Ctx c, Size s)
        {
            float k = Scale(c, s, out var p);
            if (k <= 0) return c.Force ? Plan.Full(s.Width, Math.Max(0, s.Height)) : Plan.Wrap;
            return Plan.Full(p.W * k, p.H * k);
        }

        public override void Draw(Ctx c, Size s)
        {
            float k = Scale(c, s, out _);
            if (k <= 0) return;
            c.Canvas.Save();
            c.Canvas.Scale(k);
            Child.Draw(c, new Size(s.Width / k, s.Height / k));
            c.Canvas.Restore();
        }
    }

    /// <summary>Applies a DefaultTextStyle change to the text inside.</summary>
    internal sealed class TextStyleElement : Container
    {
        public Func<TextStyle, TextStyle> Change;
        public override void ApplyStyle(TextStyle style) => Child.ApplyStyle(Change?.Invoke(style ?? TextStyle.Empty) ?? style);
    }

    /// <summary>Ends the page once.</summary>
    internal sealed class PageBreakElement : Element
    {
        private bool broken;
        public override Plan Measure(Ctx c, Size s) => broken ? Plan.Full(0, 0) : Plan.Partial(0, 0);
        public override void Draw(Ctx c, Size s) => broken = true;
        public override void Repeat() => broken = false;
    }

    internal sealed class CanvasElement : Element
    {
        public DrawOnCanvas Handler;

        public override Plan Measure(Ctx c, Size s) => Plan.Full(s.Width, Ctx.IsUnbounded(s.Height) ? 0 : s.Height);

        public override void Draw(Ctx c, Size s)
        {
            c.Canvas.Save();
            Handler?.Invoke(c.Canvas, s);
            c.Canvas.Restore();
        }
    }

    internal sealed class LineElement : Element, ILine
    {
        public bool Vertical;
        public float Thickness;
        public string Color = "#000000";

        public override Plan Measure(Ctx c, Size s) =>
            Vertical ? Leaf(c, s, Thickness, 0) : Leaf(c, s, s.Width, Thickness);

        public override void Draw(Ctx c, Size s)
        {
            using (var paint = new SKPaint { Color = ParseColor(Color, SKColors.Black), Style = SKPaintStyle.Fill })
            {
                if (Vertical) c.Canvas.DrawRect(0, 0, Thickness, s.Height, paint);
                else c.Canvas.DrawRect(0, 0, s.Width, Thickness, paint);
            }
        }
    }

    internal enum ImageScaling { FitWidth, FitArea, FitUnproportionally }

    internal sealed class ImageElement : Element
    {
        public SKImage Image;
        public ImageScaling Scaling = ImageScaling.FitWidth;

        private Size Target(Size s)
        {
            float iw = Math.Max(1, Image.Width), ih = Math.Max(1, Image.Height);
            bool unbounded = Ctx.IsUnbounded(s.Height);
            switch (Scaling)
            {
                case ImageScaling.FitUnproportionally:
                    return new Size(s.Width, unbounded ? s.Width * ih / iw : s.Height);
                case ImageScaling.FitArea:
                    float k = unbounded ? s.Width / iw : Math.Min(s.Width / iw, s.Height / ih);
                    return new Size(iw * k, ih * k);
                default:
                    return new Size(s.Width, s.Width * ih / iw);
            }
        }

        public override Plan Measure(Ctx c, Size s)
        {
            var t = Target(s);
            return Leaf(c, s, t.Width, t.Height);
        }

        public override void Draw(Ctx c, Size s)
        {
            var t = Target(s);
            using (var paint = new SKPaint { FilterQuality = SKFilterQuality.High, IsAntialias = true })
                c.Canvas.DrawImage(Image, new SKRect(0, 0, t.Width, t.Height), paint);
        }
    }

    /// <summary>Layers drawn on top of each other; the primary layer gives the size and pages.</summary>
    internal sealed class LayersElement : Element
    {
        public readonly List<(Container Layer, bool Primary)> Layers = new List<(Container, bool)>();

        private Element Primary => Layers.Find(l => l.Primary).Layer;

        public override Plan Measure(Ctx c, Size s)
        {
            var primary = Primary;
            if (primary != null) return primary.Measure(c, s);
            float w = 0, h = 0;
            foreach (var l in Layers)
            {
                var p = l.Layer.MeasureForced(c, s, true);
                w = Math.Max(w, p.W);
                h = Math.Max(h, p.H);
            }
            return Plan.Full(w, h);
        }

        public override void Draw(Ctx c, Size s)
        {
            foreach (var l in Layers)
            {
                if (l.Primary) { l.Layer.Draw(c, s); continue; }
                l.Layer.Repeat();
                var p = l.Layer.MeasureForced(c, s, true);
                if (p.Kind == Fit.Wrap) continue;
                c.Canvas.Save();
                c.Canvas.ClipRect(new SKRect(0, 0, s.Width, s.Height));
                l.Layer.DrawForced(c, s, true);
                c.Canvas.Restore();
            }
        }

        public override void ApplyStyle(TextStyle style) { foreach (var l in Layers) l.Layer.ApplyStyle(style); }
        public override void Repeat() { foreach (var l in Layers) l.Layer.Repeat(); }
        public override void Reset() { foreach (var l in Layers) l.Layer.Reset(); }
    }

    /// <summary>
    /// Hosts a dynamic component: composed once for each page it is laid out on, in each of the two
    /// layout passes (counting, drawing). State changes made by Compose are kept only when the page is drawn;
    /// Reset (between passes) gives the component back the state it had when it was placed.
    /// </summary>
    internal sealed class DynamicHost<TState> : Element where TState : struct
    {
        private readonly IDynamicComponent<TState> component;
        private TextStyle style = TextStyle.Empty;
        private bool done;
        private int cachedPage = -1;
        private Element content;
        private bool hasMore;
        private TState stateAfter;
        private readonly TState initialState;

        public DynamicHost(IDynamicComponent<TState> component)
        {
            this.component = component;
            initialState = component.State;
        }

        private void Compose(Ctx c, Size s)
        {
            if (content != null && cachedPage == c.PageNumber) return;
            var before = component.State;
            var result = component.Compose(new DynamicContext(c, s, style));
            stateAfter = component.State;
            component.State = before;   // committed only when the page is drawn
            content = result?.Content as Element ?? new Empty();
            hasMore = result?.HasMoreContent ?? false;
            cachedPage = c.PageNumber;
        }

        public override Plan Measure(Ctx c, Size s)
        {
            if (done) return Plan.Full(0, 0);
            Compose(c, s);
            var p = content.Measure(c, s);
            if (p.Kind == Fit.Wrap) return p;
            return hasMore ? Plan.Partial(p.W, p.H) : p;
        }

        public override void Draw(Ctx c, Size s)
        {
            if (done) return;
            Compose(c, s);
            var p = content.Measure(c, s);
            content.Draw(c, s);
            component.State = stateAfter;
            content = null;
            cachedPage = -1;
            if (!hasMore && p.Kind == Fit.Full) done = true;
        }

        public override void ApplyStyle(TextStyle style) => this.style = style ?? TextStyle.Empty;
        public override void Repeat() { done = false; content = null; }

        public override void Reset()
        {
            Repeat();
            cachedPage = -1;
            component.State = initialState;
        }
    }
}
