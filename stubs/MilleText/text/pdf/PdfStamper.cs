// Stand-in for the MilleText PDF library (not served by any registry): reader, stamper and
// content layer as its callers use them, doing the work with PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Pdf.IO;

namespace MilleText.text.pdf
{
    /// <summary>
    /// Holds the bytes of an existing PDF for a PdfStamper.
    /// </summary>
    public class PdfReader
    {
        internal readonly byte[] Bytes;

        public PdfReader(byte[] pdfIn)
        {
            Bytes = pdfIn ?? throw new ArgumentNullException(nameof(pdfIn));
        }
    }

    /// <summary>
    /// Changes an existing PDF and writes the result to the output stream on Close.
    /// Pages are numbered from 1.
    /// </summary>
    public class PdfStamper : IDisposable
    {
        private readonly PdfDocument _document;
        private readonly Stream _os;
        private readonly Dictionary<int, PdfContentByte> _overContent = new Dictionary<int, PdfContentByte>();
        private bool _closed;

        public PdfStamper(PdfReader reader, Stream os)
        {
            _document = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(reader.Bytes), PdfDocumentOpenMode.Modify);
            _os = os;
        }

        /// <summary>
        /// When true, form fields are drawn into the page content and the form is removed on Close.
        /// </summary>
        public bool FormFlattening { get; set; }

        /// <summary>
        /// The layer drawn over the page's own content; the same object for the same page.
        /// </summary>
        public PdfContentByte GetOverContent(int pageNum)
        {
            PdfContentByte cb;
            if (!_overContent.TryGetValue(pageNum, out cb))
            {
                PdfPage page = _document.Pages[pageNum - 1];
                cb = new PdfContentByte(XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append), page.Height.Point);
                _overContent.Add(pageNum, cb);
            }
            return cb;
        }

        /// <summary>
        /// Writes the document to the output stream, then closes that stream.
        /// </summary>
        public void Close()
        {
            if (_closed) return;
            _closed = true;
            foreach (PdfContentByte cb in _overContent.Values)
                cb.Graphics.Dispose();
            if (FormFlattening && _document.Internals.Catalog.Elements.ContainsKey("/AcroForm"))
                _document.Flatten();
            _document.Save(_os, true);
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// Drawing layer of one page; coordinates are PDF points from the bottom-left corner.
    /// </summary>
    public class PdfContentByte
    {
        internal readonly XGraphics Graphics;
        private readonly double _pageHeight;

        internal PdfContentByte(XGraphics graphics, double pageHeight)
        {
            Graphics = graphics;
            _pageHeight = pageHeight;
        }

        /// <summary>
        /// Draws the image at its absolute position, in its scaled size.
        /// </summary>
        public void AddImage(MilleText.text.Image image)
        {
            using (XImage ximage = XImage.FromStream(new MemoryStream(image.Data)))
            {
                Graphics.DrawImage(ximage, image.AbsoluteX, _pageHeight - image.AbsoluteY - image.ScaledHeight, image.ScaledWidth, image.ScaledHeight);
            }
        }
    }
}
