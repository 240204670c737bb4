using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Eu.Teltaza.MilleCommons.Utility
{
    public static partial class PdfUtils
    {
        /// <summary>
        /// The PDF of an XML document rendered through its XSL (RalreDor's CDA before signing,
        /// MilleImporter's reports): the transformed text in A4 pages, nothing embedded.
        /// </summary>
        public static byte[] XmlToPdfA2(string xml, string xslFileName)
        {
            var xsl = new XslCompiledTransform();
            xsl.Load(xslFileName);
            var html = new StringWriter();
            using (var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                xsl.Transform(reader, null, html);
            }
            string text = Regex.Replace(html.ToString(), @"<(br|/p|/tr|/h\d|/div|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", string.Empty));

            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            using (var pdf = new PdfDocument())
            {
                var font = new XFont("DejaVu Sans", 10);
                double margin = 50, lineHeight = font.GetHeight(), y = 0;
                XGraphics g = null;
                foreach (string raw in text.Split('\n'))
                {
                    string line = raw.Trim();
                    if (line.Length == 0) continue;
                    if (g == null || y + lineHeight > 841.89 - margin)
                    {
                        g?.Dispose();
                        g = XGraphics.FromPdfPage(pdf.AddPage());
                        y = margin;
                    }
                    g.DrawString(line, font, XBrushes.Black, new XRect(margin, y, 595.28 - 2 * margin, lineHeight), XStringFormats.TopLeft);
                    y += lineHeight;
                }
                if (g == null) pdf.AddPage();
                g?.Dispose();
                using (var output = new MemoryStream())
                {
                    pdf.Save(output, false);
                    return output.ToArray();
                }
            }
        }
    }
}
