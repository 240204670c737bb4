// Plain stand-in for the FO.NET fork (Eu.Teltaza.MilleCommons.Fonet), the XSL-FO engine the FO
// engine (185) drives; no registry serves it. Render reads the XSL-FO and writes a PDF holding the
// text of its blocks, one line each (Helvetica 10pt, a new A4 page every 60 lines): no layout,
// tables, fonts or images. Options are kept but change nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Eu.Teltaza.MilleCommons.Fonet.Render.Pdf;

namespace Eu.Teltaza.MilleCommons.Fonet
{
    public class FonetException : Exception
    {
        public FonetException(string message) : base(message) { }
        public FonetException(string message, Exception inner) : base(message, inner) { }
    }

    public class FonetEventArgs : EventArgs
    {
        public FonetEventArgs(string message) { Message = message; }
        public string Message { get; }
        public string GetMessage() { return Message; }
    }

    public delegate void FonetEventHandler(object driver, FonetEventArgs e);

    public class FonetDriver
    {
        public event FonetEventHandler OnError;

        public PdfRendererOptions Options { get; set; } = new PdfRendererOptions();

        /// <summary>Whether Render closes the output stream when done.</summary>
        public bool CloseOnExit { get; set; } = true;

        public static FonetDriver Make() { return new FonetDriver(); }

        public void Render(Stream inputFile, Stream outputFile)
        {
            XDocument fo;
            try { fo = XDocument.Load(inputFile); }
            catch (Exception ex)
            {
                OnError?.Invoke(this, new FonetEventArgs(ex.Message));
                throw new FonetException(ex.Message, ex);
            }
            var lines = fo.Descendants().Where(e => e.Name.LocalName == "block" && !e.Elements().Any(c => c.Name.LocalName == "block"))
                .Select(e => string.Concat(e.DescendantNodes().OfType<XText>().Select(t => t.Value)).Trim()).ToList();
            WritePdf(lines, outputFile);
            if (CloseOnExit) outputFile.Close();
        }

        private static void WritePdf(List<string> lines, Stream output)
        {
            var pages = new List<List<string>>();
            for (int i = 0; i == 0 || i < lines.Count; i += 60) pages.Add(lines.Skip(i).Take(60).ToList());
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 10 Tf 12 TL 50 800 Td\n");
                foreach (string line in page)
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objects.Count + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new MemoryStream();
            var enc = Encoding.GetEncoding(1252);
            Action<string> write = s => { byte[] b = enc.GetBytes(s); pdf.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++) { offsets.Add(pdf.Position); write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n"); }
            long xref = pdf.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            pdf.Position = 0;
            pdf.CopyTo(output);
            output.Flush();
        }
    }
}

namespace Eu.Teltaza.MilleCommons.Fonet.Render.Pdf
{
    public enum FontType { Link, Embed, Subset }

    public class PdfRendererOptions
    {
        public bool Kerning { get; set; }
        public FontType FontType { get; set; } = FontType.Link;
    }
}
