using System.Security.Cryptography.X509Certificates;
using CertificateSigning;
using CredentialModels;
using DRASARIO.QUAVETIA_mmg_services;

namespace DRASARIO
{
    /// <summary>
    /// QUAVETIA credentials and signed sending, as DRASARIO calls them: the names DRASARIO uses for
    /// the members of CertificateSigning.MmgServiceHelper, which holds the logic.
    /// </summary>
    internal static class QUAVETIA_WS
    {
        /// <summary>The project id names the log source and the folder of the cached credentials.</summary>
        internal static string ProjectId
        {
            get => MmgServiceHelper.GetLogSource();
            set => MmgServiceHelper.SetLogSource(value);
        }

        internal static InfoUserAuthentication QUAVETIA_GetAuthCache(string cf) => MmgServiceHelper.LoadUserAuthentication(cf);

        internal static void QUAVETIA_SetAuthCache(string cf, string pwd, X509Certificate2 cert, int cacheValidity) => MmgServiceHelper.SaveUserAuthentication(cf, pwd, cert, cacheValidity);

        internal static X509Certificate2 QUAVETIA_GetCertificateLocally(string userName, string password, string regione, string asl) => MmgServiceHelper.GetCertificateFromManager(userName, password, regione, asl);

        internal static MMGService QUAVETIA_GetClient(string url, string cf, string password) => MmgServiceHelper.CreateServiceClient(url, cf, password);

        internal static string QUAVETIA_GetPassword(MMGService mmg, string cf) => mmg.RequestPassword(cf);

        internal static X509Certificate2 QUAVETIA_GetCertificate(MMGService mmg, string cf, string pwd, string regione, string asl) => mmg.GetOrFetchCertificate(cf, pwd, regione, asl);

        internal static int QUAVETIA_WS_GetCacheValidity(MMGService mmg, string cf) => mmg.GetCacheValidity(cf);

        internal static string QUAVETIA_WS_SendMessage(bool isSync, string servizio, string mittenteCF, string xmlExternalPrescription, string wsUrl, X509Certificate2 cert, int timeout, string pwd)
            => MmgServiceHelper.SendSignedMessage(isSync, servizio, mittenteCF, xmlExternalPrescription, wsUrl, cert, timeout, pwd);
    }
}
