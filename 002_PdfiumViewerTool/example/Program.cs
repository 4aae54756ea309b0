// Example for 002_PdfiumViewerTool: writes each page of a PDF as <folder>/<page>.jpg at twice the page size in points.
// Usage: mono PdfToImages.exe file.pdf [folder] [page]   (folder defaults to the PDF's name without its extension)
using System;
using System.IO;
using PdfiumViewerTool;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0) { Console.Error.WriteLine("usage: PdfToImages file.pdf [folder] [page]"); return 2; }
        string folder = args.Length > 1 ? args[1] : Path.ChangeExtension(args[0], null);
        bool ok;
        if (args.Length > 2)
            using (var tool = new PdfiumTool(args[0])) ok = tool.PDFtoImg(int.Parse(args[2]), folder);   // one page, numbered from 1
        else
            ok = PdfiumTool.PDFtoImg(args[0], folder);                                                 // every page
        Console.WriteLine(ok ? "images written to " + folder : "failed");
        return ok ? 0 : 1;
    }
}
