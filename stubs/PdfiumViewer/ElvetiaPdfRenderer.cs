// Stand-in for Elvetia.PdfiumViewer (the maker's variant of PdfiumViewer over the native pdfium,
// not available here): a renderer control that holds the loaded document, its zoom and rotation
// and shows the page count; a search manager that only keeps its options (no text layer here).
using System;
using System.IO;
using System.Windows.Forms;

namespace Elvetia.PdfiumViewer
{
    public enum PdfRotation
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public enum PdfViewerZoomMode
    {
        FitHeight,
        FitWidth,
        FitBest
    }

    public class PdfDocument : global::PdfiumViewer.PdfDocument
    {
        private PdfDocument(string name, byte[] bytes) : base(name, bytes)
        {
        }

        public static new PdfDocument Load(string path) => new PdfDocument(path, File.ReadAllBytes(path));

        public static PdfDocument Load(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return new PdfDocument("document.pdf", ms.ToArray());
        }
    }

    public class PdfRenderer : Control
    {
        public PdfDocument Document { get; private set; }
        public double Zoom { get; set; } = 1;
        public PdfViewerZoomMode ZoomMode { get; set; } = PdfViewerZoomMode.FitHeight;
        public PdfRotation Rotation { get; set; }

        public void Load(PdfDocument document)
        {
            Document = document;
            Text = document.PageCount + " pages";
            Invalidate();
        }

        public void ClosePdf()
        {
            Document?.Dispose();
            Document = null;
            Text = string.Empty;
        }

        public void ZoomIn() => Zoom *= 1.2;
        public void ZoomOut() => Zoom /= 1.2;
        public void RotateLeft() => Rotation = (PdfRotation)(((int)Rotation + 3) % 4);
        public void RotateRight() => Rotation = (PdfRotation)(((int)Rotation + 1) % 4);
        public void CopySelection() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }
    }

    public class PdfSearchManager
    {
        private readonly PdfRenderer renderer;

        public PdfSearchManager(PdfRenderer renderer)
        {
            this.renderer = renderer;
        }

        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool HighlightAllMatches { get; set; }

        public bool Search(string text) => false;
        public bool FindNext(bool forward) => false;
        public void Reset() { }
    }
}
