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

        private PdfDocument(string path, int pageCount)
        {
            _path = path;
            PageCount = pageCount;
        }

        public int PageCount { get; }

        public static PdfDocument Load(string path)
        {
            var text = Encoding.ASCII.GetString(File.ReadAllBytes(path));
            if (!text.StartsWith("%PDF"))
                throw new InvalidDataException("Not a PDF file: " + path);
            return new PdfDocument(path, Math.Max(1, Regex.Matches(text, @"/Type\s*/Page(?!s)").Count));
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
