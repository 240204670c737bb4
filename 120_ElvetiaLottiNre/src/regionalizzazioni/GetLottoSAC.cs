/*
 * Fetches an NRE batch from the SAC web service, either at the national address or at a url chosen
 * by the factory. PrendiLotto builds the service proxy with credentials and a client certificate
 * chosen per region, replaces the process-wide default proxy, sends the request and logs the
 * traced SOAP exchange. A failed call maps its message to a negative LottiNreException code. A
 * null result is recovered by parsing the traced response by hand, and an outcome other than "00"
 * is thrown as code -9.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Microsoft.Win32;
using DAO;
using DAO.Millewin;
using log4net;
using Elvetia.Log;
using Elvetia.LottiNre.RichiestaLottoServiceReference;
using TraceExtension;


namespace Elvetia.LottiNre.regionalizzazioni
{
    /// <summary>
    /// Client for the national SAC service, also reused at another url by Veneto (NRC), Evralia and
    /// Umbria.
    /// </summary>
    public class GetLottoSAC : AbstractGetLotto
    {
        /// <summary>
        /// Fallback used by both constructors when no url is configured or passed.
        /// </summary>
        private const string LOTTI_URL = "https://mirservice.sanita.finanze.it/ricettaElettronicaServicesWeb/services/nreRichiestaLottoPort";

        private string url;
        /// <summary>
        /// Set only by the second constructor. When it is null, GetRegionalSSLClientCertificate
        /// chooses a certificate by region.
        /// </summary>
        private X509Certificate2 SSLClientCertificate;
        /// <summary>
        /// Uses the national mw_gate value "sac_nre_url", else LOTTI_URL. With no certificate
        /// passed, only Evralia gets one, from GetRegionalSSLClientCertificate.
        /// </summary>
        public GetLottoSAC(bool isNRC = false) : base(isNRC)
        {
            // The lookup is national rather than per region, so every region built through this
            // constructor gets the same url.
            url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(
                "mw_gate",
                "sac_nre_url");

            if (string.IsNullOrEmpty(url))
            {
                url = LOTTI_URL;
            }
        }

        /// <summary>
        /// An empty customUrl also falls back to LOTTI_URL, and the certificate may be null.
        /// </summary>
        public GetLottoSAC(String customUrl, X509Certificate2 customSSLClientCertificate = null, bool isNRC=false) : base(isNRC)
        {
            url = customUrl;
            if (string.IsNullOrEmpty(url))
            {
                url = LOTTI_URL;
            }
            SSLClientCertificate = customSSLClientCertificate;
        }

        /// <summary>
        /// Order is: the explicit certificate, then Evralia's store certificate if Demat Millelight
        /// is on, then Evralia's PFX file. Other regions get null and no client certificate.
        /// </summary>
        private X509Certificate2 GetRegionalSSLClientCertificate(string codRegione)
        {
            X509Certificate2 cert = null;
            if (SSLClientCertificate != null)
            {
                cert = SSLClientCertificate;
            }
            else if (codRegione.Equals(GetLottoFactory.EVRALIA) &&
                                IsDematMillelight((string)ManagerProxy.getInstance().
                                    PropertiesManager.getResourceForRegion(
                                        "mw_gate",
                                        "Evralia_Demat_Millelight", codRegione)))
            {
                // If the key is missing, the cast value is null and the flag is false. PrendiLotto
                // reports any exception from this setup as code -8.
                bool Cert_store_location_for_local_debug =
                            "1".Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate",
                            "Cert_store_location_for_local_debug", codRegione));

                string Evralia_Certificate_SerialNumber = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate",
                    "Evralia_Certificate_SerialNumber", codRegione);

                // An empty serial number yields null, and the request is then sent without a
                // client certificate.
                cert = LoadCertificate(Cert_store_location_for_local_debug, Evralia_Certificate_SerialNumber);
            }
            else if (codRegione.Equals(GetLottoFactory.EVRALIA))
            {
                // The region code is empty, so the "mw_gate\X1V1_EVRALIA" section is read without
                // a region.
                string pfxFileName = (string)GetX1V1Resource("mw_gate", "client_certificate_sap", "EVRALIA", "");
                if (string.IsNullOrEmpty(pfxFileName))
                {
                    pfxFileName = "sapbz.sabes.pfx";
                }
                string pfxFilePassword = (string)GetX1V1Resource("mw_gate", "client_certificate_password_sap", "EVRALIA", "");
                if (string.IsNullOrEmpty(pfxFilePassword))
                {
                    pfxFilePassword = "PFX_PASSWORD_PLACEHOLDER";
                }

                string clsidLabel = string.Empty;
                // The PFX folder comes from the registry: first the CLSID registered for the
                // server class, then the directory of that CLSID's LocalServer32 executable. For
                // example, an executable in C:\App gives C:\App\cert\BZ\ plus the file name.
                using (RegistryKey clsidKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\Millewin.Server\CLSID"))
                {
                    if (clsidKey != null)
                    {
                        // GetValue with an empty name reads the key's default value, falling back
                        // to "" when it is missing.
                        clsidLabel = clsidKey.GetValue("", "").ToString();
                        clsidKey.Close();
                    }
                }

                string serverPath = string.Empty;
                using (RegistryKey millewinKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Classes\CLSID\{0}\LocalServer32", clsidLabel)))
                {
                    if (millewinKey != null)
                    {
                        // When either key is missing, serverPath stays empty and the file path
                        // becomes "\cert\BZ\..." relative to the current drive root.
                        serverPath = Path.GetDirectoryName(millewinKey.GetValue("", "").ToString());
                        millewinKey.Close();
                    }
                }

                pfxFileName = serverPath + "\\cert\\BZ\\" + pfxFileName;

                // Throws if the file is missing or the password does not match, and PrendiLotto
                // reports that as code -8.
                cert = new X509Certificate2(pfxFileName, pfxFilePassword);
            }
            return cert;
        }

        private object GetX1V1Resource(string key, string name, string projectId, string regionCode)
        {
            // Example: key "mw_gate" with projectId "EVRALIA" gives the section
            // "mw_gate\X1V1_EVRALIA".
            const String x1v1SubKey = @"\X1V1_";
            string x1V1Key = key + x1v1SubKey + projectId;
            return ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(x1V1Key, name, regionCode);
        }

        private static bool IsDematMillelight(string DematMillelight)
        {
            if (string.IsNullOrEmpty(DematMillelight)) return false;
            // A substring test on this list: "True" and "si" are found and return true, while "no"
            // is not found and returns false.
            var IsMatMillelight = "1|True|true|yes|si";
            return IsMatMillelight.Contains(DematMillelight);
        }

        private X509Certificate2 LoadCertificate(bool Cert_store_location_for_local_debug,
                                       string s_Evralia_Certificate_SerialNumber)
        {
            X509Certificate2 cert = null;
            string Evralia_Certificate_SerialNumber = s_Evralia_Certificate_SerialNumber;
            if (!string.IsNullOrEmpty(Evralia_Certificate_SerialNumber))
            {
                cert = ManagerProxy.getInstance().CertManager.getResourceFromStore(Evralia_Certificate_SerialNumber, Cert_store_location_for_local_debug);
            }
            return cert;
        }

        public override LottoRicevutaNRE PrendiLotto(String cfMedico, String codRegione, String identificativoLotto, String user, String pwd, string ProxyServer = "", string ProxyUser = "", string ProxyPassword = "")
        {
            logger.Debug("PrendiLottoSAC START");
            // A process-wide protocol setting, also written by the other regional clients.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            nreRichiestaLottoPort service = null;

            // Setup failures, including certificate loading, become code -8 before any network
            // call is made.
            try
            {
                service = new nreRichiestaLottoPort();
                service.Url = url;
                service.Username = user;
                service.Password = pwd;
                X509Certificate2 clientCert = GetRegionalSSLClientCertificate(codRegione);
                if (clientCert != null)
                    service.ClientCertificates.Add(clientCert);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                throw new LottiNreException(-8, ex.Message);
            }

            // The default proxy is reset on every call, so a proxy set by an earlier call never
            // carries over. Credentials are added when ProxyUser is non-empty, even if the
            // password is empty.
            System.Net.WebRequest.DefaultWebProxy = null;
            if (!string.IsNullOrEmpty(ProxyServer))
            {
                WebProxy myProxy = new WebProxy(ProxyServer, true);

                if (!string.IsNullOrEmpty(ProxyUser))
                {
                    myProxy.Credentials = new NetworkCredential(ProxyUser, ProxyPassword);
                }
                System.Net.WebRequest.DefaultWebProxy = myProxy;
            }

            // Stays null if the call throws or the proxy returns no object.
            LottoRicevutaNRE result = null;

            try
            {
                LottoRichiestaNRE richiestaLotto = new LottoRichiestaNRE();
                richiestaLotto.CFMedico = cfMedico;
                richiestaLotto.CodRegione = codRegione;
                richiestaLotto.IdentificativoLotto = identificativoLotto;

                result = service.richiestaLotto(richiestaLotto);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                // The code is taken from the message text; for example "Password scaduta" gives
                // -14, and unrecognised text gives -8.
                int Errore = DecodeErrorCodeFromMessage(ex.Message);
                logger.Debug(String.Format("cfMedico {0}, codRegione {1} url {2}", cfMedico, codRegione, url));
                throw new LottiNreException(Errore, "Richiesta Lotto al SAC fallita.\nDescrizione eccezione: " + ex.Message);
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    // Each trace goes both to the debug log manager and to the request logger, on
                    // success and on failure.
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "NRE", "PrendiLotto", ".xml");
                    LoggerObject log = new LoggerObject(TraceExtension.TraceExtension.XmlRequest.InnerXml, cfMedico, codRegione);
                    loggerRequest.Info(log);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "NRE", "PrendiLotto", ".xml");
                    LoggerObject log = new LoggerObject(TraceExtension.TraceExtension.XmlResponse.InnerXml, cfMedico, codRegione);
                    loggerRequest.Info(log);
                }
            }

            // Reached only when the call did not throw. If it returned null but a response was
            // traced, that XML is parsed by hand, and exceptions from the parsing are not wrapped.
            if (result == null && TraceExtension.TraceExtension.XmlResponse != null)
            {
                result = InternalParseRicevutaManualmente(TraceExtension.TraceExtension.XmlResponse);
            }

            if (result == null)
            {
                logger.Error("Richiesta lotto: Risposta nulla");
                throw new LottiNreException(-9, "Richiesta lotto: Risposta nulla");
            }
            // Example: CodEsito "4" with Esito "X" throws code -9 with the text "X (4)", and a
            // null Esito gives " (4)".
            if (!"00".Equals(result.CodEsito))
            {
                logger.Error("Richiesta lotto: Esito non buono. Ricevuto codice " + result.CodEsito);
                string EsitoError = string.IsNullOrEmpty(result.Esito) ? "": result.Esito ;
                throw new LottiNreException(-9, EsitoError+ " (" + result.CodEsito + ")");
            }
            return result;
        }

        /// <summary>
        /// The checks run in order and the first match wins, so a message containing both "rejected
        /// by policy" and "password scaduta" gives -13. Comparison is case-insensitive.
        /// </summary>
        private int DecodeErrorCodeFromMessage(string message)
        {
            if (message.ToLower().Contains("rejected by policy"))
            {
                return -13;
            }

            if (message.ToLower().Contains("password scaduta"))
            {
                return -14;
            }
            if (message.ToLower().Contains("utente scaduto") || message.ToLower().Contains("utente disabilitato"))
            {
                return -15;
            }
            if (message.ToLower().Contains("credenziali invalide"))
            {
                return -12;
            }

            if (message.ToLower().Contains("utente non valido"))
            {
                return -17;
            }
            return -8;
        }

        /// <summary>
        /// Cerca di leggere a mano la ricevuta.
        /// </summary>
        private LottoRicevutaNRE InternalParseRicevutaManualmente(XmlDocument xmlDoc)
        {
            LottoRicevutaNRE result = new LottoRicevutaNRE();
            // The prefixes cover the SOAP envelope, the two namespaces the response element may
            // use, and the namespace of the receipt fields.
            XmlNamespaceManager NSMgr = new XmlNamespaceManager(xmlDoc.NameTable);
            NSMgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            NSMgr.AddNamespace("ns3", "http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it");
            NSMgr.AddNamespace("p666", "http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it/wsdl/");
            NSMgr.AddNamespace("p328", "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it");

            XmlNode node1 = xmlDoc.SelectSingleNode("//" + "soapenv:Envelope" + "/" + "soapenv:Body", NSMgr);
            XmlNode node_T = null;
            // The response element is looked for under either prefix. If neither is found, the
            // fields are read directly under Body.
            if (node1.SelectSingleNode("p666:richiestaLottoResponse", NSMgr) != null)
            {
                node_T = node1.SelectSingleNode("p666:richiestaLottoResponse", NSMgr);
            }
            else if (node1.SelectSingleNode("ns3:richiestaLottoResponse", NSMgr) != null)
            {
                node_T = node1.SelectSingleNode("ns3:richiestaLottoResponse", NSMgr);
            }
            else
            {
                node_T = node1;
            }

            // The receipt wrapper is optional: fields are read from it when present, otherwise
            // from the current node.
            if (node_T.SelectSingleNode("p328:LottoRicevutaNRE", NSMgr) != null)
            {
                node_T = node_T.SelectSingleNode("p328:LottoRicevutaNRE", NSMgr);
            }

            XmlNode node_Esito = node_T.SelectSingleNode("p328:CodEsito", NSMgr);
            result.CodEsito = node_Esito.InnerText;
            // Only "00" reads the four batch fields. Any other code reads only Esito, which
            // PrendiLotto then reports with code -9.
            if ("00".Equals(result.CodEsito))
            {
                result.CodRegione = node_T.SelectSingleNode("p328:CodRegione", NSMgr).InnerText;
                result.CodRagLotto = node_T.SelectSingleNode("p328:CodRagLotto", NSMgr).InnerText;
                result.IdentificativoLotto = node_T.SelectSingleNode("p328:IdentificativoLotto", NSMgr).InnerText;
                result.CodLotto = node_T.SelectSingleNode("p328:CodLotto", NSMgr).InnerText;
            }
            else
            {
                result.Esito = node_T.SelectSingleNode("p328:Esito", NSMgr).InnerText;
            }
            return result;
        }
    }
}
