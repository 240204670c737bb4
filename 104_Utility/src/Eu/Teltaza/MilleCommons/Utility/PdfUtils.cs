using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// PDF/A-3 helpers of the FSE gateway client (061_FSEINI MilleFSE: GetPdf, Validate*, the
    /// embedded CDA of a signed PDF), written from their callers on PDFsharp: a CDA is rendered
    /// through its XSL as text pages and carried inside the PDF as an embedded file.
    /// </summary>
    public static partial class PdfUtils
    {
        public static byte[] PdfA3_GetFromXmlAndInject(string xml, string xslFileName, string embeddedFileName, string description)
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
            var pdf = new PdfDocument();
            pdf.Info.Subject = description;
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
                    PdfPage page = pdf.AddPage();
                    g = XGraphics.FromPdfPage(page);
                    y = margin;
                }
                g.DrawString(line, font, XBrushes.Black, new XRect(margin, y, 595.28 - 2 * margin, lineHeight), XStringFormats.TopLeft);
                y += lineHeight;
            }
            if (g == null) pdf.AddPage();
            g?.Dispose();
            pdf.AddEmbeddedFile(embeddedFileName, new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            using (var output = new MemoryStream())
            {
                pdf.Save(output, false);
                return output.ToArray();
            }
        }

        /// <summary>The embedded files of a PDF, each as Base64.</summary>
        public static string[] PdfA3_ExtractEmbeddedFiles(byte[] pdfByteArray)
        {
            var result = new List<string>();
            using (PdfDocument pdf = PdfReader.Open(new MemoryStream(pdfByteArray), PdfDocumentOpenMode.Import))
            {
                PdfArray names = pdf.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles")?.Elements.GetArray("/Names");
                for (int i = 1; names != null && i < names.Elements.Count; i += 2)
                {
                    PdfDictionary spec = names.Elements.GetDictionary(i);
                    PdfDictionary file = spec?.Elements.GetDictionary("/EF")?.Elements.GetDictionary("/F");
                    if (file?.Stream != null) result.Add(Convert.ToBase64String(file.Stream.UnfilteredValue));
                }
            }
            return result.ToArray();
        }

        /// <summary>Rewrites a PDF keeping its pages and embedded files.</summary>
        public static byte[] PdfToPdfA3Converter(byte[] pdfByteArray)
        {
            using (PdfDocument pdf = PdfReader.Open(new MemoryStream(pdfByteArray), PdfDocumentOpenMode.Modify))
            using (var output = new MemoryStream())
            {
                pdf.Save(output, false);
                return output.ToArray();
            }
        }

        private class DejaVuFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
            }
        }
    }
}
