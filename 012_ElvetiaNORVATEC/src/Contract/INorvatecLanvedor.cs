/*
 * Interface for a service that logs in with a PIN and certificate serial number, exposes separate
 * authentication and signature X509 certificates, and sends or cancels records as strings.
 */
using System.Security.Cryptography.X509Certificates;

namespace Elvetia.NORVATEC.Contract
{
    public interface iNorvatecLanvedor
    {
        string Login(string codiceFiscaleMedico, string codiceASL, string PinCertificato, string SerialNumberCertificato);

        X509Certificate2 GetAuthenticationCertificate();

        X509Certificate2 GetSignatureCertificate();

        string GetIUD(string codiceRegionaleMedico);

        string inviaMalattia(string codiceFiscale, string certificateData);

        string annullaMalattia(string codiceFiscale, string certificateData);
    }
}
