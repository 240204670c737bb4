using System;
using System.IO;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace MilleHL7
{
    /// <summary>
    /// Puts a CDA inside the PDF that renders it (as RalreDor does before sending the PDF to be
    /// signed): the XML is carried as the embedded file CDA.xml, pages left as they are.
    /// </summary>
    public class CdaInjection : IDisposable
    {
        public const string EmbeddedFileName = "CDA.xml";

        public byte[] inject(byte[] pdf, string cdaXml)
        {
            using (PdfDocument document = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Modify))
            using (var output = new MemoryStream())
            {
                document.AddEmbeddedFile(EmbeddedFileName, new MemoryStream(Encoding.UTF8.GetBytes(cdaXml)));
                document.Save(output, false);
                return output.ToArray();
            }
        }

        public void Dispose()
        {
        }
    }
}
