// Replacement for the QuestPDF library, written for TalmeRio from the app's calls
// and QuestPDF's public documented behaviour. It is not QuestPDF's code.
// This file: page sizes and the colour constants the app uses (Material Design palette values).
namespace QuestPDF.Helpers
{
    public class PageSize
    {
        public readonly float Width;
        public readonly float Height;

        public PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }

    public static class PageSizes
    {
        public static PageSize A4 => new PageSize(595.28f, 841.89f);
    }

    public static class PageSizeExtensions
    {
        public static PageSize Landscape(this PageSize size) =>
            new PageSize(System.Math.Max(size.Width, size.Height), System.Math.Min(size.Width, size.Height));
    }

    public static class Colors
    {
        public static class Grey
        {
            public const string Lighten4 = "#F5F5F5";
            public const string Lighten2 = "#E0E0E0";
            public const string Lighten1 = "#BDBDBD";
            public const string Medium = "#9E9E9E";
            public const string Darken3 = "#424242";
            public const string Darken4 = "#212121";
        }

        public static class LightGreen
        {
            public const string Lighten4 = "#DCEDC8";
        }
    }
}
