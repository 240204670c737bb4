// Also stands in for Elvetia.PdfiumViewer, the maker's variant of the same library (ElvetiaPdfRenderer.cs).
// Stand-in for PdfiumViewer's PdfDocument (the library wraps the native pdfium, which is not
// available here). It loads the file, counts its pages from the PDF page objects and prints
// one sheet per page naming the file and the page; it does not draw the page content.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private readonly string _path;
        private readonly byte[] _bytes;

        protected PdfDocument(string path, byte[] bytes)
        {
            var text = Encoding.ASCII.GetString(bytes);
            if (!text.StartsWith("%PDF"))
                throw new InvalidDataException("Not a PDF file: " + path);
            _path = path;
            _bytes = bytes;
            PageCount = Math.Max(1, Regex.Matches(text, @"/Type\s*/Page(?!s)").Count);
        }

        public int PageCount { get; }

        public static PdfDocument Load(string path)
        {
            return new PdfDocument(path, File.ReadAllBytes(path));
        }

        public void Save(Stream stream)
        {
            stream.Write(_bytes, 0, _bytes.Length);
        }

        public PrintDocument CreatePrintDocument()
        {
            var page = 0;
            var document = new PrintDocument { DocumentName = Path.GetFileName(_path) };
            document.BeginPrint += (s, e) => page = 0;
            document.PrintPage += (s, e) =>
            {
                page++;
                using (var font = new Font(FontFamily.GenericSansSerif, 10))
                    e.Graphics.DrawString(document.DocumentName + " - " + page + "/" + PageCount, font, Brushes.Black, e.MarginBounds.Location);
                e.HasMorePages = page < PageCount;
            };
            return document;
        }

        public void Dispose()
        {
        }
    }
}
