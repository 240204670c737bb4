// Stand-in for pdflib, the PDF-writing library that no registry serves: the members InvaliditaCertificatePrinter (199)
// calls, drawn with PDFsharp. Coordinates as the callers use them: points from the top left corner, a text line's y is
// its baseline. The Times core fonts are drawn with DejaVu Serif.
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace pdflib
{
    public class PDF
    {
        internal readonly PdfDocument Document = new PdfDocument();
        internal readonly List<XGraphics> Pages = new List<XGraphics>();
        private readonly Stream stream;

        public PDF(Stream stream)
        {
            this.stream = stream;
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SerifFontResolver();
        }

        /// <summary>Ends the pages and writes the document to the stream, which stays open.</summary>
        public void Flush()
        {
            Pages.ForEach(g => g.Dispose());
            Pages.Clear();
            Document.Save(stream, false);
            stream.Flush();
        }

        private class SerifFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "DejaVuSerif-Bold" : "DejaVuSerif");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
            }
        }
    }

    public static class A4
    {
        public static readonly double[] PORTRAIT = { 595.0, 842.0 };
    }

    public static class RGB
    {
        public const int GRAY = 0x808080;
    }

    public enum CoreFont
    {
        TIMES_ROMAN,
        TIMES_BOLD
    }

    public class Page
    {
        internal readonly XGraphics Graphics;

        public Page(PDF pdf, double[] size)
        {
            PdfPage page = pdf.Document.AddPage();
            page.Width = XUnit.FromPoint(size[0]);
            page.Height = XUnit.FromPoint(size[1]);
            Graphics = XGraphics.FromPdfPage(page);
            pdf.Pages.Add(Graphics);
        }
    }

    public class Font
    {
        private readonly bool bold;
        internal XFont XFont { get; private set; }

        public Font(PDF pdf, CoreFont coreFont)
        {
            bold = coreFont == CoreFont.TIMES_BOLD;
            SetSize(12);
        }

        public void SetSize(double size)
        {
            XFont = new XFont("Times", size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }
    }

    public class TextLine
    {
        private readonly Font font;
        private readonly string text;
        private double x, y;

        public TextLine(Font font) : this(font, string.Empty) { }

        public TextLine(Font font, string text)
        {
            this.font = font;
            this.text = text;
        }

        public void SetPosition(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public void DrawOn(Page page)
        {
            page.Graphics.DrawString(text, font.XFont, XBrushes.Black, x, y);
        }
    }

    /// <summary>An unfilled rectangle.</summary>
    public class Box
    {
        private double x, y, width, height, lineWidth = 0.3;
        private XColor color = XColors.Black;

        public void SetPosition(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public void SetSize(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Red, green and blue from 0 to 1.</summary>
        public void SetColor(double[] rgb)
        {
            color = XColor.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }

        /// <summary>0xRRGGBB.</summary>
        public void SetColor(int rgb)
        {
            color = XColor.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        }

        public void SetLineWidth(double lineWidth)
        {
            this.lineWidth = lineWidth;
        }

        public void DrawOn(Page page)
        {
            page.Graphics.DrawRectangle(new XPen(color, lineWidth), x, y, width, height);
        }
    }
}
