/*
 * Declares a disposable contract whose implementer is set up through the proxy properties and
 * Path/Name, then driven through the lot and NRE methods. Most methods report a status number
 * through out nErrore. InfoErrore takes such a number back, and DammiNRE returns nRimaste and
 * nTotali counts alongside its string.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace TeldeMex.Client
{
    public interface ILottiWrapper : IDisposable
    {
        bool UsaProxy { get; set; }
        string ProxyUser { get; set; }
        string ProxyPwd { get; set; }
        string ProxyServer { get; set; }
        string Path { get; set; }
        string Name { get; set; }

        void AggiungiLotto(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, out int nErrore);
        void AggiungiLottoTrust(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, int TotNRE, int N, int Protocollo, string NRE, out int nErrore);
        string DammiNRE(string CFMedico, out int nRimaste, out int nTotali, out int nErrore);
        void AggiungiNreToCache(string cfMedico, DateTime data, string nre, out int nErrore);
        string DammiLastError();
        string InfoErrore(int nErrore);
        string InfoLotto(string CFMedico, out int nErrore, out int nRimaste);

        /// <summary>
        /// Passing false to Obsolete makes calls to this overload a compiler warning rather than an
        /// error. The overload below adds a client certificate and the isNRC flag.
        /// </summary>
        [System.Obsolete("Usare PrendiLottoSAC con parametro aggiuntivo bool isNRC", false)]
        int PrendiLottoSAC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd);
        int PrendiLottoSAC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd, X509Certificate2 SSLClientCertificate, bool isNRC);

    }
}
