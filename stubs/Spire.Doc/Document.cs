// Stand-in for Spire.Doc (not served by any registry): a document loaded from RTF and saved as
// PDF, the one use its callers make of it. The RTF is read for its text (paragraphs, \'xx in Windows-1252 and
// \uN characters; font, colour and picture groups are skipped) and laid out on A4 pages with
// PDFsharp in DejaVu Sans.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Spire.Doc
{
    public enum FileFormat
    {
        PDF,
    }

    public class Document
    {
        private readonly List<string> _paragraphs = new List<string>();

        public void LoadRtf(Stream stream)
        {
            string rtf = new StreamReader(stream, Encoding.Default).ReadToEnd();
            _paragraphs.Clear();
            _paragraphs.AddRange(RtfText(rtf).Split('\n'));
        }

        private static readonly string[] SkippedGroups = { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "*" };

        private static string RtfText(string rtf)
        {
            StringBuilder text = new StringBuilder();
            Stack<bool> skip = new Stack<bool>();
            bool skipping = false;
            int i = 0;
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (c == '{') { skip.Push(skipping); i++; continue; }
                if (c == '}') { skipping = skip.Count > 0 && skip.Pop(); i++; continue; }
                if (c == '\r' || c == '\n') { i++; continue; }
                if (c != '\\') { if (!skipping) text.Append(c); i++; continue; }
                i++;
                if (i >= rtf.Length) break;
                char n = rtf[i];
                if (n == '\\' || n == '{' || n == '}') { if (!skipping) text.Append(n); i++; continue; }
                if (n == '\'')
                {
                    if (!skipping && i + 2 < rtf.Length)
                        text.Append(Encoding.GetEncoding(1252).GetString(new[] { Convert.ToByte(rtf.Substring(i + 1, 2), 16) }));
                    i += 3;
                    continue;
                }
                if (n == '*') { skipping = true; i++; continue; }
                int start = i;
                while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                string word = rtf.Substring(start, i - start);
                int numStart = i;
                if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) { i++; while (i < rtf.Length && char.IsDigit(rtf[i])) i++; }
                string number = rtf.Substring(numStart, i - numStart);
                if (i < rtf.Length && rtf[i] == ' ') i++;
                if (Array.IndexOf(SkippedGroups, word) >= 0) skipping = true;
                if (skipping) continue;
                if (word == "par" || word == "line") text.Append('\n');
                else if (word == "tab") text.Append('\t');
                else if (word == "u" && number.Length > 0)
                {
                    text.Append((char)(short)int.Parse(number));
                    if (i < rtf.Length && rtf[i] == '?') i++;
                }
            }
            return text.ToString().TrimEnd('\n');
        }

        public void SaveToStream(Stream stream, FileFormat fileFormat)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            PdfDocument pdf = new PdfDocument();
            XFont font = new XFont("DejaVu Sans", 11);
            double margin = 56.7, lineHeight = font.GetHeight();
            PdfPage page = null;
            XGraphics g = null;
            double y = 0;
            foreach (string paragraph in _paragraphs)
            {
                foreach (string line in Wrap(paragraph, font, 595.28 - 2 * margin))
                {
                    if (page == null || y + lineHeight > 841.89 - margin)
                    {
                        g?.Dispose();
                        page = pdf.AddPage();
                        page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(595.28, 841.89));
                        g = XGraphics.FromPdfPage(page);
                        y = margin;
                    }
                    g.DrawString(line, font, XBrushes.Black, new XRect(margin, y, 595.28 - 2 * margin, lineHeight), XStringFormats.TopLeft);
                    y += lineHeight;
                }
            }
            if (page == null) pdf.AddPage();
            g?.Dispose();
            pdf.Save(stream, false);
        }

        private static IEnumerable<string> Wrap(string paragraph, XFont font, double width)
        {
            XGraphics measure = XGraphics.CreateMeasureContext(new XSize(width, 100), XGraphicsUnit.Point, XPageDirection.Downwards);
            string line = "";
            foreach (string word in paragraph.Split(' '))
            {
                string next = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && measure.MeasureString(next, font).Width > width)
                {
                    yield return line;
                    line = word;
                }
                else line = next;
            }
            yield return line;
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
