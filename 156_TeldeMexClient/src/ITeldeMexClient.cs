/*
 * Exposes the client to COM as a dispatch-only interface, so callers such as scripts bind members
 * by name at run time rather than through a vtable. It mirrors the wrapper's operations with
 * camel-cased names and pairs most of them with a variant, usually C-suffixed. It adds Configure,
 * which takes an address string and a port.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace TeldeMex.Client
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITeldemexClient
    {
        string Path { get; set; }
        string Name { get; set; }

        void aggiungiLotto(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, out int nErrore);
        void aggiungiLottoC(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, out int nErrore);
        void AggiungiLottoTrust(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, int TotNRE, int N, int Protocollo, string NRE, out int nErrore);
        void AggiungiLottoTrustC(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, int TotNRE, int N, int Protocollo, string NRE, out int nErrore);
        /// <summary>
        /// The counts and the status come back through ref rather than out. A C# caller must pass
        /// assigned variables, and COM marshals each value in both directions.
        /// </summary>
        string dammiNRE(string CFMedico, ref int nRimaste, ref int nTotali, ref int nErrore);
        string dammiNRC(string CFMedico, ref int nRimaste, ref int nTotali, ref int nErrore);
        void AggiungiNreToCache(string cfMedico, DateTime data, string nre, out int nErrore);
        void AggiungiNrcToCache(string cfMedico, DateTime data, string nre, out int nErrore);
        string dammiLastError();
        string dammiLastErrorC();
        string infoErrore(int nErrore);
        string infoErroreC(int nErrore);
        string infoLotto(string CFMedico, out int nErrore, out int nRimaste);
        string infoLottoC(string CFMedico, out int nErrore, out int nRimaste);
        /// <summary>
        /// Takes the same parameters as the wrapper's obsolete PrendiLottoSAC overload, with no
        /// certificate and no isNRC flag.
        /// </summary>
        int prendiLottoSAC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd);
        /// <summary>
        /// The certificate is declared object rather than X509Certificate2, so a dispatch caller
        /// can pass any value and nothing at the interface checks its type.
        /// </summary>
        int prendiLottoC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd, object SSLClientCertificate);
        bool usaProxy { get; set; }
        string proxyUser { get; set; }
        string proxyPwd { get; set; }
        string proxyServer { get; set; }
        void Configure(string ipaddress, int port);
    }
}
