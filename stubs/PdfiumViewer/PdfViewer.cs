// Replacement for PdfiumViewer written for this project (not its code): the viewer control the report forms place.
using System.ComponentModel;
using System.Windows.Forms;

namespace PdfiumViewer
{
    /// <summary>A PDF viewer: a <see cref="PdfRenderer"/> filling the control. The forms bring their own buttons.</summary>
    public class PdfViewer : UserControl
    {
        public PdfViewer()
        {
            Renderer = new PdfRenderer { Dock = DockStyle.Fill, Name = "Renderer" };
            Controls.Add(Renderer);
        }

        /// <summary>The page view: current page, zoom, scrolling.</summary>
        public PdfRenderer Renderer { get; }

        /// <summary>The document shown; setting it shows the new one from its first page. The caller keeps ownership.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPdfDocument Document { get => Renderer.Document; set => Renderer.Load(value); }
    }
}
