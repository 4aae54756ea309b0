// Replacement for PdfiumViewer written for this project (not its code): the pdfium calls it needs.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    /// <summary>P/Invoke into libpdfium.so. pdfium is not thread-safe: every call runs inside <c>lock (Native.Sync)</c>.
    /// <see cref="Init"/> must run before any method that calls pdfium is first compiled: Mono binds a DllImport
    /// when it compiles its caller, so PdfDocument.Load calls Init before the constructor runs.</summary>
    internal static class Native
    {
        public static readonly object Sync = new object();
        static bool initialised;

        /// <summary>Loads libpdfium.so and starts pdfium once; loading a page before FPDF_InitLibrary crashes the process.</summary>
        public static void Init()
        {
            lock (Sync)
            {
                if (initialised) return;
                Preload();
                Start();
                initialised = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Start() => FPDF_InitLibrary();

        /// <summary>Mono looks for libpdfium.so beside the running copy of this assembly, which a test runner may have
        /// shadow-copied elsewhere; so load the one beside the original (or the program's folder) by its full path first.</summary>
        static void Preload()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix) return;
            foreach (string dir in new[] { Path.GetDirectoryName(new Uri(typeof(Native).Assembly.CodeBase).LocalPath), AppDomain.CurrentDomain.BaseDirectory })
            {
                string so = Path.Combine(dir, "libpdfium.so");
                if (!File.Exists(so)) continue;
                try { if (dlopen(so, 2 | 0x100) != IntPtr.Zero) return; }   // RTLD_NOW | RTLD_GLOBAL
                catch (DllNotFoundException) { return; }
            }
        }

        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string file, int mode);

        public const int FPDFBitmap_BGRA = 4;

        [DllImport("pdfium")] static extern void FPDF_InitLibrary();
        [DllImport("pdfium")] public static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);
        [DllImport("pdfium")] public static extern IntPtr FPDF_GetLastError();
        [DllImport("pdfium")] public static extern void FPDF_CloseDocument(IntPtr document);
        [DllImport("pdfium")] public static extern int FPDF_GetPageCount(IntPtr document);
        [DllImport("pdfium")] public static extern int FPDF_GetPageSizeByIndex(IntPtr document, int index, out double width, out double height);
        [DllImport("pdfium")] public static extern IntPtr FPDF_LoadPage(IntPtr document, int index);
        [DllImport("pdfium")] public static extern void FPDF_ClosePage(IntPtr page);
        [DllImport("pdfium")] public static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
        [DllImport("pdfium")] public static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
        [DllImport("pdfium")] public static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        [DllImport("pdfium")] public static extern void FPDFBitmap_Destroy(IntPtr bitmap);
    }
}
