// Stand-in for Elvetia.PdfStamperXml, the PDF engine that wrote the fields of a "documento/campi" XML onto a PDF
// template. Only the member the INAIL wizard (041) names; its one caller (PreparaSalvaPDF) is no longer reached, the
// PDF button only tells that the function was withdrawn. No PDF engine here: the call is refused.
using System;

namespace Elvetia.PdfStamperXml
{
    public interface iPdfStamper
    {
        void StampTextFromXml(string xml, string pdfTemplate, string outputFile, bool openFile);
    }

    public class PdfStamperXml : iPdfStamper
    {
        public void StampTextFromXml(string xml, string pdfTemplate, string outputFile, bool openFile)
        {
            throw new NotSupportedException("Nessun motore PDF per stampare " + pdfTemplate + " in " + outputFile);
        }
    }
}
