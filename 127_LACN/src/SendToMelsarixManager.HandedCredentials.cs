using System.Security.Cryptography.X509Certificates;
using Beans;

namespace LACN
{
    public partial class SendToMelsarixManager
    {
        // The form the queue plug-in (141 Plugin_ePrescription) calls: it hands in the Sistema TS credentials and the
        // smart-card certificate it has already read, which the send then uses instead of reading its own.
        private Credenziali handedCredenziali;
        private X509Certificate2 handedCertificate;

        public string SendToMelsarixDirect(ePrescription EP, Credenziali cred, X509Certificate2 authCert)
        {
            handedCredenziali = cred;
            handedCertificate = authCert;
            try
            {
                return SendToMelsarixDirect(EP);
            }
            finally
            {
                handedCredenziali = null;
                handedCertificate = null;
            }
        }
    }
}
