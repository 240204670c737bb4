// Added: the SISS (Lombardy) sender of illness certificates the forms call when frmMain.SissActive is set, missing from
// the first commit with the regional transport it used (no SISS certificate service or stand-in is in the repo, and
// SissUtils, which builds its XML, is left out: see MilleACN.csproj). Only the called signature: it sends nothing and says so.
using Elvetia.Millewin.Contract;
using IllnessCertificate;

namespace MilleACN.SissTranslate
{
    public class CertificatoMalattia
    {
        public void _send_data_to_siss(IllnessCertificateData data, string action, string idPaziente, IMillewin millewin, out bool succeeded)
        {
            succeeded = false;
            throw new System.NotSupportedException("Invio certificati tramite SISS non disponibile");
        }
    }
}
