using System.Text;

namespace IllnessCertificate
{
    public partial class IllnessCertificatePrinter
    {
        // Missing from the part: the byte form of Print that MedicalCertificate.GetCertificateToByte calls.
        public byte[] PrintToByte(IllnessCertificateData data, bool soloCopiaLavoratore, bool annullamento)
        {
            return Encoding.UTF8.GetBytes(Print(data, soloCopiaLavoratore, annullamento));
        }
    }
}
