using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace TalmeRio
{
    /// <summary>
    /// 字型工具: hands out the program's UI font (微軟正黑體, Traditional Chinese charset 136) in a
    /// given size and style. Fonts are cached by size and style and shared by every control that
    /// asks for them, so callers must not dispose them.
    /// </summary>
    public static class ToolFont
    {
        /// <summary>
        /// The family the screens were designed with.
        /// </summary>
        public const string UiFontName = "微軟正黑體";

        /// <summary>
        /// Families tried, in order, when the design family is not installed (for example under
        /// Mono on Linux). The last ones cover CJK text on Debian.
        /// </summary>
        private static readonly string[] fallbackNames =
        {
            "Microsoft JhengHei", "Microsoft JhengHei UI", "WenQuanYi Micro Hei", "WenQuanYi Zen Hei",
            "Noto Sans CJK TC", "Noto Sans TC", "AR PL UMing TW", "Droid Sans Fallback"
        };

        private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();
        private static readonly object lockObj = new object();
        private static string familyName;

        /// <summary>
        /// Font of the UI family, size in points, with the given style. The same object is returned
        /// for the same size and style.
        /// </summary>
        public static Font GetFont(float size, FontStyle style)
        {
            if (size <= 0 || float.IsNaN(size) || float.IsInfinity(size))
            {
                size = 9f;
            }
            string key = size.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + "|" + (int)style;
            lock (lockObj)
            {
                Font f;
                if (fonts.TryGetValue(key, out f))
                {
                    return f;
                }
                f = new Font(GetFamilyName(), size, style, GraphicsUnit.Point, 136);
                fonts[key] = f;
                return f;
            }
        }

        /// <summary>
        /// The installed family used for the UI: 微軟正黑體 when present, otherwise the first
        /// installed fallback, otherwise the design name (GDI+ then substitutes its default).
        /// </summary>
        public static string GetFamilyName()
        {
            if (familyName != null)
            {
                return familyName;
            }
            string found = UiFontName;
            try
            {
                HashSet<string> installed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (InstalledFontCollection ifc = new InstalledFontCollection())
                {
                    foreach (FontFamily ff in ifc.Families)
                    {
                        installed.Add(ff.Name);
                    }
                }
                if (!installed.Contains(UiFontName))
                {
                    foreach (string n in fallbackNames)
                    {
                        if (installed.Contains(n))
                        {
                            found = n;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Enumerating fonts can fail on a machine without a font setup; the design name
                // is kept and GDI+ substitutes.
            }
            familyName = found;
            return familyName;
        }
    }
}
