// HtmlToPdf: plain stand-in for the HTML-to-PDF engine the host's add-ons call (no registry serves one that
// runs here). It writes a one-page PDF holding the text of the HTML (tags dropped, lines kept), in Helvetica.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Utility
{
    public static partial class GenericUtils
    {
        public static void HtmlToPdf(byte[] html, string pdfPath)
        {
            HtmlToPdf(Encoding.UTF8.GetString(html ?? new byte[0]), pdfPath);
        }

        public static void HtmlToPdf(string html, string pdfPath)
        {
            string text = Regex.Replace(html ?? string.Empty, @"<(br|/p|/div|/tr|/h\d|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            StringBuilder content = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL\n");
            foreach (string line in text.Split('\n'))
            {
                string trimmed = line.Trim();
                if (trimmed.Length == 0)
                    continue;
                content.Append('(').Append(trimmed.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            }
            content.Append("ET");
            byte[] stream = Encoding.GetEncoding(1252).GetBytes(content.ToString());

            List<string> objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            using (MemoryStream pdf = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                Action<string> write = s => { byte[] b = Encoding.GetEncoding(1252).GetBytes(s); pdf.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(pdf.Position);
                    write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                offsets.Add(pdf.Position);
                write("5 0 obj\n<< /Length " + stream.Length + " >>\nstream\n");
                pdf.Write(stream, 0, stream.Length);
                write("\nendstream\nendobj\n");
                long xref = pdf.Position;
                write("xref\n0 6\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                    write(offset.ToString("0000000000") + " 00000 n \n");
                write("trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                File.WriteAllBytes(pdfPath, pdf.ToArray());
            }
        }
    }
}
