// Stand-in for the Gnostice document viewer control (a commercial rendering engine not served by
// any registry). It loads the document stream, tells its format from the first bytes and shows
// the text of RTF/plain documents; it does not render pages. Zoom and rotation only keep values.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Gnostice.Documents
{
    public static class Framework
    {
        public static string LicenseKey { get; private set; }

        public static void ActivateLicense(string key)
        {
            LicenseKey = key;
        }
    }

    public enum ZoomMode
    {
        Actual,
        FitPage,
        FitWidth,
        Custom
    }

    public class ZoomChangedEventArgs : EventArgs
    {
        public double ZoomPercent { get; set; }
    }

    public class Document
    {
        public Stream InputStream { get; internal set; }
        public string FileName { get; internal set; }
        public string FileExtension { get; internal set; }
    }
}

namespace Gnostice.Documents.Controls.WinForms
{
    public class ZoomSettings
    {
        public ZoomMode ZoomMode { get; set; } = ZoomMode.Actual;
        public double ZoomPercent { get; set; } = 100;
    }

    public class DocumentViewer : UserControl
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };

        public DocumentViewer()
        {
            Controls.Add(text);
        }

        public event EventHandler<ZoomChangedEventArgs> ZoomChanged;

        public ZoomSettings Zoom { get; } = new ZoomSettings();
        public Document ActiveDocument { get; private set; }
        public bool IsDocumentLoaded => ActiveDocument != null;
        public int Rotation { get; private set; }

        public void LoadDocument(Stream stream, string password) => LoadDocument(stream);

        public void LoadDocument(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var head = Encoding.ASCII.GetString(ms.ToArray(), 0, (int)Math.Min(8, ms.Length));
            var ext = head.StartsWith("{\\rtf") ? ".rtf" : head.StartsWith("%PDF") ? ".pdf" : head.StartsWith("PK") ? ".docx" : ".txt";
            ms.Position = 0;
            ActiveDocument = new Document { InputStream = ms, FileExtension = ext };
            text.Text = ext == ".pdf" || ext == ".docx" ? ext + " " + ms.Length + " bytes" : Encoding.Default.GetString(ms.ToArray());
        }

        public void CloseDocument()
        {
            ActiveDocument = null;
            text.Text = string.Empty;
        }

        public void ZoomIn() => SetZoom(Zoom.ZoomPercent + 10);
        public void ZoomOut() => SetZoom(Math.Max(10, Zoom.ZoomPercent - 10));
        public void RotatePagesClockwise90(string pages) => Rotation = (Rotation + 90) % 360;
        public void RotatePagesAntiClockwise90(string pages) => Rotation = (Rotation + 270) % 360;

        private void SetZoom(double percent)
        {
            Zoom.ZoomMode = ZoomMode.Custom;
            Zoom.ZoomPercent = percent;
            ZoomChanged?.Invoke(this, new ZoomChangedEventArgs { ZoomPercent = percent });
        }
    }
}
