/*
 * Exposes to COM callers a set of operations that call regional health web services: batch and
 * prescription-status queries, a substitute-physician check, prescription file upload,
 * patient-summary upload, document listing and display, the 59 bis and lifestyle data flows, and
 * registry (anagrafe) lookups. Nearly every call first sets process-wide state: the TLS protocol
 * list, the server-certificate callback and often WebRequest.DefaultWebProxy. Whichever call runs
 * last decides those settings for the whole process. Endpoint URLs are read from the registry
 * through GetReg, with a built-in fallback when the value is missing. Login must run before any
 * method that reads MainObj.UserInfo. The two flow senders build a request object, serialize it,
 * post it through CallSoapService and then fetch the outcome text through GetEsitoFlussi59Bis.
 */
namespace PelleRa
{
    using System;
    using System.Collections.Generic; //Utilizzo di dizionario
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Web;
    using System.Web.Services;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using Elvetia.Log;
    using Elvetia.Millewin.Contract;
    using DAO.Millewin;

    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IServizi)), ComVisible(true), ProgId("PelleRaCom")]

    public class Servizi : IServizi, LACN.I59BisNORLEBEXSender
    {
        /// <summary>
        /// Shared by every instance and reassigned by each constructor call. The static
        /// GetBodyFromMIME writes to it in its catch block, so at least one instance must have been
        /// constructed before that method can log an error.
        /// </summary>
        private static log4net.ILog log;
        /// <summary>
        /// Holds the Main created by Login. Methods that read MainObj.UserInfo throw a
        /// NullReferenceException on an instance where Login has not run.
        /// </summary>
        private Main _Main;

        /// <summary>
        /// Tells the shared send and outcome code which flow it is handling. invioRichiesta2XML
        /// uses it to choose the saved file name and the option key, and GetEsitoFlussi59Bis
        /// receives it to choose which response segment to extract.
        /// </summary>
        public enum TipoFlusso { MMG_ART59BIS, MMG_STILIVITA, GREZZO_ART50 };

        #region Properties
        /// <summary>
        /// Private wrapper over _Main; Login is the only place shown that sets it.
        /// </summary>
        private Main MainObj
        {
            get { return _Main; }
            set { _Main = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the log configuration path as the SRTSExt folder under the application base
        /// directory plus LogCom.xml. It registers that file with LoggerManager under the NewMille
        /// repository, then takes the InvioSar.Servizi logger from that repository into the static
        /// log field.
        /// </summary>
        public Servizi()
        {
            string logFile = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SRTSExt"), "LogCom.xml");
            LoggerManager.AddToLogger("NewMille", new System.IO.FileInfo(logFile));
            log = log4net.LogManager.GetLogger("NewMille", "InvioSar.Servizi");
        }

        /// <summary>
        /// Starts a session by creating a new Main and asking it to initialise the services for the
        /// given physician tax code and ASL code. The method returns the string Main produces. A
        /// failure is logged and rethrown with a bare throw, so the original stack trace is kept.
        /// Each call replaces MainObj, so a second Login discards the earlier Main and its
        /// UserInfo.
        /// </summary>
        public string Login(string codiceFiscaleMedico, string codiceASL)
        {
            try
            {
                log.Debug("Inizio InizializzaNORLEBEX");
                log.Debug("codiceASL:" + codiceASL);
                MainObj = new Main();
                string Codify = MainObj.InizializzaNORLEBEXServices(codiceFiscaleMedico, codiceASL);
                log.Debug("Fine InizializzaNORLEBEX");
                return Codify;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Gestire lista medici sostituiti
        /// </summary>
        /// <param name="CFMedico"></param>
        /// <param name="CodRegione"></param>
        /// <param name="ProxyServer"></param>
        /// <param name="ProxyUsername"></param>
        /// <param name="ProxyPassword"></param>
        /// <returns></returns>

        public string AcquisizioneLotti(string CFMedico, string CodRegione, string IdentificativoLotto, string ProxyServer, string ProxyUsername, string ProxyPassword)
        {
            // Fetches a batch receipt for a physician, region and batch identifier, and returns
            // the whole receipt serialized as XML. The two ServicePointManager lines are
            // process-wide: the callback accepts a server certificate only when no SSL policy
            // error is reported, and TLS 1.0, 1.1 and 1.2 are enabled for all later requests in
            // the process, not only this one.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            RichiestaLottoReference.RichiestaLotto oRichiestaLottoWS = new RichiestaLottoReference.RichiestaLotto();

            // GetReg returns an empty string when the registry key or the value is missing, so the
            // built-in endpoint is used unless the registry value is configured.
            string urlRichiestaLottoSVIL = GetReg("URL_RichiestaLottoSVIL");
            if (string.IsNullOrEmpty(urlRichiestaLottoSVIL)) urlRichiestaLottoSVIL = "https://servizil2sanita.norlebex.it/RichiestaLotto/RichiestaLotto.asmx";
            oRichiestaLottoWS.Url = urlRichiestaLottoSVIL;

            // CertificatoDiAutenticazione is read through the Main type rather than MainObj, so
            // every service call presents the same client certificate whatever Main instance Login
            // created.
            oRichiestaLottoWS.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            // UserInfo comes from the Main built by Login; this line throws a
            // NullReferenceException when Login has not been called on this instance.
            oRichiestaLottoWS.UserAgent = MainObj.UserInfo.GetUserAgent();
            log.Debug("certificato aggiunto");
            // Replaces the process-wide default proxy. GetProxy returns null when ProxyServer is
            // empty, and a null DefaultWebProxy makes web requests go out with no proxy.
            WebRequest.DefaultWebProxy = GetProxy(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {
                RichiestaLottoReference.RichiestaLotto1 rl = new RichiestaLottoReference.RichiestaLotto1();
                rl.CFMedico = CFMedico;
                rl.CodRegione = CodRegione;
                rl.IdentificativoLotto = IdentificativoLotto;
                rl.prodottoCme = MainObj.UserInfo.ProdottoCME;
                rl.versioneAddon = MainObj.UserInfo.VersioneAddOn;

                // Product code and add-on version come from the logged-in UserInfo and travel
                // inside the request object.
                RichiestaLottoReference.RicevutaLotto retVal = oRichiestaLottoWS.richiestaLotto(rl);

                // Success is exactly the string "0". Any other value, including null, throws an
                // exception carrying the service's Esito text.
                if (retVal.CodEsito != "0")
                {
                    throw new Exception(retVal.Esito);
                }
                else
                {
                    // The success result is the whole receipt serialized by XmlSerializer. Because
                    // the writer is a StringWriter, the XML declaration in the returned text names
                    // utf-16 encoding.
                    XmlSerializer xsSubmit = new XmlSerializer(retVal.GetType());
                    using (var sww = new System.IO.StringWriter())
                    {
                        xsSubmit.Serialize(sww, retVal);
                        return sww.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
            finally
            {
                // Runs after both success and failure. Whatever request and response XML the SOAP
                // trace extension currently holds is written to the debug log under the SRTSExt /
                // InvioSar category. Each check is separate, so a captured request is logged even
                // when no response exists.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }
        }

        /// <summary>
        /// visualInvii
        /// </summary>
        /// <param name="protocollo"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <param name="ProxyServer"></param>
        /// <param name="ProxyUsername"></param>
        /// <param name="ProxyPassword"></param>
        /// <returns></returns>
        public string ElencoAnaliticoEsitoRicette(string protocollo, string dataDa, string dataA, string ProxyServer, string ProxyUsername, string ProxyPassword)
        {
            // Queries the analytic prescription-outcome list, either by protocol or by date range,
            // sorts the records newest first and returns them as a hand-built XML string. The TLS
            // and certificate-callback settings here are process-wide, as in the other calls.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ElencoAnaliticoEsitoRicetteReference.ElencoAnaliticoEsitoRicette wsRicette = new ElencoAnaliticoEsitoRicetteReference.ElencoAnaliticoEsitoRicette();

            string urlElencoSintenticoStatoInviiSVIL = GetReg("URL_InvioSAR_visualElencoAnaliticoInviiSVIL");
            if (string.IsNullOrEmpty(urlElencoSintenticoStatoInviiSVIL)) urlElencoSintenticoStatoInviiSVIL = "https://invioelenco2sanita.norlebex.it/InvioRicetteWeb/ElencoAnaliticoEsitoRicette/ElencoAnaliticoEsitoRicette.asmx";
            wsRicette.Url = urlElencoSintenticoStatoInviiSVIL;

            wsRicette.UserAgent = MainObj.UserInfo.GetUserAgent();

            wsRicette.ClientCertificates.Add(Main.CertificatoDiAutenticazione);

            System.Net.WebRequest.DefaultWebProxy = GetProxy(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {

                ElencoAnaliticoEsitoRicetteReference.ElencoAnaliticoEsitoRicetteDTO v = new ElencoAnaliticoEsitoRicetteReference.ElencoAnaliticoEsitoRicetteDTO();
                // A non-empty protocol takes precedence. The date range is then not sent at all,
                // even when dataDa and dataA are filled. Dates pass through as strings, with no
                // parsing or validation here.
                if (!string.IsNullOrEmpty(protocollo))
                {
                    v.protocolloSac = protocollo;
                }
                else
                {
                    v.dataIniRange = dataDa;
                    v.dataFineRange = dataA;
                }

                // This service takes product code and add-on version as separate call arguments,
                // while the batch and status services carry them inside the request object.
                ElencoAnaliticoEsitoRicetteReference.ElencoAnaliticoEsitoRicetteDTO vres = wsRicette.visualizzaElencoStatoRicette(v, MainObj.UserInfo.ProdottoCME, MainObj.UserInfo.VersioneAddOn);

                // When a message list is present, only its first entry is checked: any code other
                // than OK aborts with that entry's description. A null listaMessaggi is treated as
                // success.
                if (vres.listaMessaggi != null && vres.listaMessaggi[0].codiceMessaggio != "OK")
                {
                    log.Debug("Errore visualizzaElencoStatoInvii");
                    log.Debug("Errore:" + vres.listaMessaggi[0].descrizioneMessaggio);
                    throw new Exception(vres.listaMessaggi[0].descrizioneMessaggio);
                }

                // A null record array and an empty one both end in the 'Nessun record trovato'
                // exception. Callers therefore receive an exception for an empty result, not an
                // empty XML table.
                if (vres.elencoEsitoRicetteRecords != null && vres.elencoEsitoRicetteRecords.Length != 0)
                {
                    //Ordino i risultati in maniera dscendente per data
                    List<ElencoAnaliticoEsitoRicetteReference.ElencoEsitoRicetteRecord> recordStatoInviiOrdinati = new List<ElencoAnaliticoEsitoRicetteReference.ElencoEsitoRicetteRecord>(vres.elencoEsitoRicetteRecords);
                    // Sorts in descending order by dataAccoglienza compared as text, breaks ties
                    // by protocolloSac, then flips the sign. Example: two records with the same
                    // date and protocols "10" and "9" compare as "10" before "9" in text order, so
                    // after negation "9" comes first. Dates are ordered chronologically only when
                    // the service's date strings sort that way as text.
                    recordStatoInviiOrdinati.Sort(delegate(ElencoAnaliticoEsitoRicetteReference.ElencoEsitoRicetteRecord r1, ElencoAnaliticoEsitoRicetteReference.ElencoEsitoRicetteRecord r2) { int res = r1.dataAccoglienza.CompareTo(r2.dataAccoglienza); if (res == 0) res = r1.protocolloSac.CompareTo(r2.protocolloSac); return -res; });

                    //Ciclo i record e li serializzo
                    XmlDocument xmlDoc = new XmlDocument();
                    // The output shape is NewDataSet, then Table, then one
                    // elencoEsitoRicetteRecordXML element per record in sorted order. Changing
                    // these element names changes the string returned to COM callers.
                    XmlNode root = xmlDoc.CreateElement("NewDataSet");
                    XmlNode dataroot = xmlDoc.CreateElement("Table");

                    foreach (ElencoAnaliticoEsitoRicetteReference.ElencoEsitoRicetteRecord r in recordStatoInviiOrdinati)
                    {
                        XmlNode node = xmlDoc.CreateElement("elencoEsitoRicetteRecordXML");

                        XmlNode child = xmlDoc.CreateElement("dataAccoglienza");
                        child.InnerText = r.dataAccoglienza;
                        node.AppendChild(child);

                        child = xmlDoc.CreateElement("protocollo");
                        child.InnerText = r.protocolloSac;
                        node.AppendChild(child);

                        child = xmlDoc.CreateElement("ricetta");
                        child.InnerText = r.codRicetta;
                        node.AppendChild(child);

                        // Each entry of r.errori becomes an err element with codice and messaggio
                        // children. A record whose error array is empty still gets an empty errori
                        // element, so every record carries the same four children.
                        XmlNode errChild = xmlDoc.CreateElement("errori");
                        foreach (ElencoAnaliticoEsitoRicetteReference.Errori err in r.errori)
                        {
                            XmlNode errNode = xmlDoc.CreateElement("err");
                            child = xmlDoc.CreateElement("codice");
                            child.InnerText = err.codice;
                            errNode.AppendChild(child);

                            child = xmlDoc.CreateElement("messaggio");
                            child.InnerText = err.descrizione;
                            errNode.AppendChild(child);

                            errChild.AppendChild(errNode);
                        }

                        node.AppendChild(errChild);

                        dataroot.AppendChild(node);
                    }

                    root.AppendChild(dataroot);
                    xmlDoc.AppendChild(root);

                    log.Debug("visualizzaElencoStatoInvii:" + xmlDoc.InnerXml);
                    return xmlDoc.InnerXml;

                }
                else
                {
                    log.Debug("vres.elencoEsitoRicetteRecords.Length == 0");
                    throw new Exception("Nessun record trovato");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // When the exception wraps another one, only the inner exception is rethrown. COM
                // callers then see the underlying cause and its message rather than the wrapper.
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }
        }

        /// <summary>
        /// visualInvii
        /// </summary>
        /// <param name="protocollo"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <param name="ProxyServer"></param>
        /// <param name="ProxyUsername"></param>
        /// <param name="ProxyPassword"></param>
        /// <returns></returns>
        public string ElencoSintenticoStatoInvii(string protocollo, string dataDa, string dataA, string ProxyServer, string ProxyUsername, string ProxyPassword)
        {
            // Follows the same pattern as the analytic list, but for the synthetic send-status
            // service. The request fields go inside a visualizzaElencoStatoInvii wrapper together
            // with product code and add-on version, and each result row carries only the send
            // date, protocol and status.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ElencoSinteticoStatoInviiReference.ElencoSinteticoStatoInvii wsInvii = new ElencoSinteticoStatoInviiReference.ElencoSinteticoStatoInvii();

            string urlElencoSintenticoStatoInviiSVIL = GetReg("URL_InvioSAR_visualElencoSintetico");
            if (string.IsNullOrEmpty(urlElencoSintenticoStatoInviiSVIL)) urlElencoSintenticoStatoInviiSVIL = "https://invioelenco2sanita.norlebex.it/ElencoSinteticoStatoInvii/ElencoSinteticoStatoInvii.asmx";
            wsInvii.Url = urlElencoSintenticoStatoInviiSVIL;

            wsInvii.UserAgent = MainObj.UserInfo.GetUserAgent();

            wsInvii.ClientCertificates.Add(Main.CertificatoDiAutenticazione);

            System.Net.WebRequest.DefaultWebProxy = GetProxy(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {
                ElencoSinteticoStatoInviiReference.visualizzaElencoStatoInvii visInvii = new ElencoSinteticoStatoInviiReference.visualizzaElencoStatoInvii();
                visInvii.elencoSinteticoStatoInviiDTO = new ElencoSinteticoStatoInviiReference.ElencoSinteticoStatoInviiDTO();
                // Protocol again wins over the date range; with a protocol set, the date fields
                // stay unset in the DTO.
                if (!string.IsNullOrEmpty(protocollo))
                {
                    visInvii.elencoSinteticoStatoInviiDTO.protocolloSac = protocollo;
                }
                else
                {
                    visInvii.elencoSinteticoStatoInviiDTO.dataIniRange = dataDa;
                    visInvii.elencoSinteticoStatoInviiDTO.dataFineRange = dataA;
                }
                visInvii.prodottoCme = MainObj.UserInfo.ProdottoCME;
                visInvii.versioneAddon = MainObj.UserInfo.VersioneAddOn;

                // The response wraps the useful data in visualizzaElencoStatoInviiReturn, which
                // holds both the message list checked next and the record array.
                ElencoSinteticoStatoInviiReference.visualizzaElencoStatoInviiResponse resInvii = wsInvii.visualizzaElencoStatoInvii(visInvii);

                //Controllo errori WS
                if (resInvii.visualizzaElencoStatoInviiReturn.listaMessaggi != null && resInvii.visualizzaElencoStatoInviiReturn.listaMessaggi[0].codiceMessaggio != "OK")
                {
                    // When the first message is not OK, its description is logged at debug level
                    // and then used as the exception text.
                    log.Debug("Errore visualizzaElencoStatoInvii");
                    log.Debug("Errore:" + resInvii.visualizzaElencoStatoInviiReturn.listaMessaggi[0].descrizioneMessaggio);
                    throw new Exception(resInvii.visualizzaElencoStatoInviiReturn.listaMessaggi[0].descrizioneMessaggio);
                }

                // Only a null array fails here, with the message 'aggiornare sar'. An empty array
                // passes and produces a Table element with no rows, unlike the analytic list,
                // which rejects empty arrays as well.
                if (resInvii.visualizzaElencoStatoInviiReturn.arrayRecordStatoInvii != null)
                {
                    //Ordino i risultati in maniera dscendente per data
                    List<ElencoSinteticoStatoInviiReference.ElencoStatoInviiRecord> recordStatoInviiOrdinati = new List<ElencoSinteticoStatoInviiReference.ElencoStatoInviiRecord>(resInvii.visualizzaElencoStatoInviiReturn.arrayRecordStatoInvii);
                    // Sorts descending by dataInvio as text, then by protocolloSac, with the same
                    // sign flip as the analytic list's sort.
                    recordStatoInviiOrdinati.Sort(delegate(ElencoSinteticoStatoInviiReference.ElencoStatoInviiRecord r1, ElencoSinteticoStatoInviiReference.ElencoStatoInviiRecord r2) { int res = r1.dataInvio.CompareTo(r2.dataInvio); if (res == 0) res = r1.protocolloSac.CompareTo(r2.protocolloSac); return -res; });

                    //Ciclo i record e li serializzo
                    XmlDocument xmlDoc = new XmlDocument();
                    // The output shape is NewDataSet, then Table, then one
                    // elencoStatoInviiRecordXML per record with dataInvio, protocollo and stato
                    // children, in sorted order.
                    XmlNode root = xmlDoc.CreateElement("NewDataSet");
                    XmlNode dataroot = xmlDoc.CreateElement("Table");

                    foreach (ElencoSinteticoStatoInviiReference.ElencoStatoInviiRecord r in recordStatoInviiOrdinati)
                    {
                        XmlNode node = xmlDoc.CreateElement("elencoStatoInviiRecordXML");

                        XmlNode child = xmlDoc.CreateElement("dataInvio");
                        child.InnerText = r.dataInvio;
                        node.AppendChild(child);

                        XmlNode child1 = xmlDoc.CreateElement("protocollo");
                        child1.InnerText = r.protocolloSac;
                        node.AppendChild(child1);

                        XmlNode child2 = xmlDoc.CreateElement("stato");
                        child2.InnerText = r.statoInvio;
                        node.AppendChild(child2);

                        dataroot.AppendChild(node);
                    }

                    root.AppendChild(dataroot);
                    xmlDoc.AppendChild(root);

                    log.Debug("visualizzaElencoStatoInvii:" + xmlDoc.InnerXml);
                    return xmlDoc.InnerXml;

                }
                else
                {
                    log.Debug("resInvii.visualizzaElencoStatoInviiReturn.arrayRecordStatoInvii == null");
                    throw new Exception("aggiornare sar");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }
        }


        /// <summary>
        /// Opens the substitute-verification form modally for the given user id and passes it the
        /// proxy built from the three proxy strings. The call blocks until the user closes the
        /// form.
        /// </summary>
        public void VerificaSostituto(string userId, string ProxyServer, string ProxyUsername, string ProxyPassword)
        {
            frmVerificaSostituto d = new frmVerificaSostituto(new Beans.IdMwUser(userId), GetProxy(ProxyServer, ProxyUsername, ProxyPassword));
            d.ShowDialog();
        }

        /// <summary>
        /// Checks a substitute physician's position against the holder's tax code and ASL code
        /// through the authorisation service, and returns the service receipt unchanged. Unlike the
        /// other calls, it takes a ready WebProxy, uses a fixed user agent and never reads MainObj,
        /// so it works without Login.
        /// </summary>
        public gestoreAutorizzazioniReference.VerificaPosizioneMedicoSostitutoRicevuta callServiceAutorizzazioni(string cfSostituto, string cfTitolare, string aslTitolare, WebProxy Proxy)
        {
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            gestoreAutorizzazioniReference.GestoreAutorizzazioniService oGestoreAutorizzazioniWS = new gestoreAutorizzazioniReference.GestoreAutorizzazioniService();
            string gestoreAutorizzazioniSVIL = GetReg("URL_GestoreAutorizzazioniSVIL");
            if (string.IsNullOrEmpty(gestoreAutorizzazioniSVIL)) gestoreAutorizzazioniSVIL = "https://servizil2sanita.norlebex.it/mmgservice/GestoreAutorizzazioniService.svc";
            oGestoreAutorizzazioniWS.Url = gestoreAutorizzazioniSVIL;
            oGestoreAutorizzazioniWS.UserAgent = "GestoreAutorizzazioni";

            oGestoreAutorizzazioniWS.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            // The supplied proxy becomes the process-wide default; a null Proxy leaves requests
            // with no proxy.
            System.Net.WebRequest.DefaultWebProxy = Proxy;
            try
            {
                gestoreAutorizzazioniReference.VerificaPosizioneMedicoSostitutoRichiesta oVerificaPosizioneMedicoSostitutoRichiesta = new gestoreAutorizzazioniReference.VerificaPosizioneMedicoSostitutoRichiesta();

                oVerificaPosizioneMedicoSostitutoRichiesta.cfMedicoSostituto = cfSostituto;
                oVerificaPosizioneMedicoSostitutoRichiesta.cfMedicoTitolare = cfTitolare;
                oVerificaPosizioneMedicoSostitutoRichiesta.codASLAo = aslTitolare;

                gestoreAutorizzazioniReference.VerificaPosizioneMedicoSostitutoRicevuta RispostaWS = oGestoreAutorizzazioniWS.VerificaPosizioneMedicoSostituto(oVerificaPosizioneMedicoSostitutoRichiesta);

                return RispostaWS;

            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }
        }

        /// <summary>
        /// Uploads a prescription file to the send service and returns the protocol from the
        /// receipt. It has no try/catch, so exceptions reach the caller exactly as thrown. It sets
        /// no proxy, so it uses whatever WebRequest.DefaultWebProxy the process currently holds,
        /// which may have been set by an earlier call in this class.
        /// </summary>
        public string InvioRicette(string filename, UserInformation userInfo)
        {
            string InvioSAR = GetReg("URL_InvioSarSVIL");
            if (string.IsNullOrEmpty(InvioSAR)) InvioSAR = "https://invio2sanita.norlebex.it/InvioSARServices/invioTelematicoSanita.asmx";

            log.Debug("url" + InvioSAR);
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            InvioSarServiceReference.invioTelematicoSanitaService InvioSARService = new InvioSarServiceReference.invioTelematicoSanitaService();
            InvioSARService.Url = InvioSAR;
            log.Debug("url" + InvioSARService.Url);
            InvioSARService.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            InvioSarServiceReference.ParametriInvio prametriInvio = new InvioSarServiceReference.ParametriInvio();
            // The attachment name sent to the service is fixed, whatever the name of the local
            // file.
            prametriInvio.nomeFileAllegato = "MMG_116.xml";
            InvioSarServiceReference.RicevutaSAC ricevutaSAC = null;

            log.Debug("Invio file");
            // The file named by filename is encoded by GenericUtils.EncodeAsBinary before the
            // upload, and userInfo is passed straight to the generated proxy method.
            ricevutaSAC = InvioSARService.inviaFileSanita(prametriInvio, Utility.GenericUtils.EncodeAsBinary(filename), userInfo);

            // Putting the literal "0" first means a null codiceEsito is simply unequal rather than
            // throwing. Any code other than "0" throws with the receipt's description.
            if (!"0".Equals(ricevutaSAC.codiceEsito))
            {
                string errorMessage = ricevutaSAC.descrizioneEsito;
                throw new Exception(errorMessage);
            }

            return ricevutaSAC.protocollo;
        }



        /// <summary>
        /// Uploads a patient summary. It renders the supplied HTML to a PDF on disk, packs the XML,
        /// the PDF and a stylesheet into one labelled Base64 text, and inserts it through the FSE
        /// service. On success it returns the raw response XML captured by the trace extension.
        /// Otherwise it throws with all error and warning messages joined.
        /// </summary>
        public string InvioPatientSummary(string ProxyServer, string ProxyUsername, string ProxyPassword, string xmlPS, string htmlPS, string cfAssistito, string cfUtente, string idStruttura, string oscuramento)
        {
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            FSEWebReference.FSESecureWS FSEWS = new FSEWebReference.FSESecureWS();

            string urlFSE = GetReg("URL_FSE_GetEntry");
            if (string.IsNullOrEmpty(urlFSE)) urlFSE = "https://fse-test.example/NotificaPSService_bck.asmx";
            FSEWS.Url = urlFSE;

            FSEWS.UserAgent = "FSE";
            FSEWS.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            System.Net.WebRequest.DefaultWebProxy = GetProxy(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(FSEWebReference.PatientSummaryResponse));
                FSEWebReference.PatientSummaryResponse ri = new FSEWebReference.PatientSummaryResponse();

                FSEWebReference.PatientSummaryRequest richiesta = new FSEWebReference.PatientSummaryRequest();
                richiesta.idAssistito = cfAssistito;
                richiesta.utente = new FSEWebReference.Utente();
                richiesta.utente.idUtente = cfUtente;
                richiesta.utente.idStruttura = idStruttura;
                richiesta.utente.applicazioneChiamante = "MilleWin";
                richiesta.documento = new FSEWebReference.DocumentoPatientSummary();


                //Recupero il CDA2.css dal mill patch
                string path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                // The stylesheet text is loaded from the XSLT resource manager and sent with the
                // document.
                string cdaCss = ManagerProxy.getInstance().XsltManager.getResource("20_504.XSL/cda2.css");
                string pdfPath = path + "\\temp.pdf";

                // The PDF is written as temp.pdf in the executable's folder. Deleting any existing
                // copy first means the bytes read below come from this rendering; a failed
                // rendering then fails on the read instead of picking up an older file.
                if (System.IO.File.Exists(pdfPath))
                    System.IO.File.Delete(pdfPath);


                // The HTML string is converted to ISO-8859-1 bytes before rendering, so characters
                // outside Latin-1 cannot be carried into the PDF.
                byte[] htmlBytes = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(htmlPS);
                Utility.GenericUtils.HtmlToPdf(htmlBytes, pdfPath);

                string xmlPSB64 = string.Empty;
                byte[] arrayXml = System.Text.Encoding.UTF8.GetBytes(xmlPS);
                // InsertLineBreaks wraps the Base64 text every 76 characters with CRLF; the PDF
                // and CSS blocks below use the same option.
                xmlPSB64 = Convert.ToBase64String(arrayXml, 0, arrayXml.Length, Base64FormattingOptions.InsertLineBreaks);

                string pdfB64 = string.Empty;
                byte[] arraySource = System.IO.File.ReadAllBytes(pdfPath);
                pdfB64 = Convert.ToBase64String(arraySource, Base64FormattingOptions.InsertLineBreaks);

                string stileB64 = string.Empty;
                byte[] arrayStile = System.Text.Encoding.UTF8.GetBytes(cdaCss);
                stileB64 = Convert.ToBase64String(arrayStile, 0, arrayStile.Length, Base64FormattingOptions.InsertLineBreaks);

                string psB64 = string.Empty;
                // The payload has three sections, each a label line, then its Base64 block, then a
                // newline: PatientSummary for the XML, PDF_AllegatoSAC for the rendered PDF and
                // CSS_AllegatoSAC for the stylesheet. Example: a 3-byte XML encodes to 4 Base64
                // characters, so the text starts with PatientSummary, a newline, those 4
                // characters and a newline, followed by the PDF label.
                psB64 = "PatientSummary" + Environment.NewLine + xmlPSB64 + Environment.NewLine
                        + "PDF_AllegatoSAC" + Environment.NewLine + pdfB64 + Environment.NewLine
                        + "CSS_AllegatoSAC" + Environment.NewLine + stileB64 + Environment.NewLine;

                // Encoding.Default is the system ANSI code page in .NET Framework. The text holds
                // only labels, Base64 characters and newlines, so the bytes are the same under any
                // ASCII-compatible code page.
                byte[] arraydoc = System.Text.Encoding.Default.GetBytes(psB64);

                richiesta.documento.documento = arraydoc;
                // Only the exact string "Si" sets oscuramento to true; "si", "SI", null and every
                // other value send false.
                if (oscuramento == "Si")
                    richiesta.documento.oscuramento = true;
                else
                    richiesta.documento.oscuramento = false;
                richiesta.documento.firmato = false;
                // The contact date is the local clock at the time of sending, not a value supplied
                // by the caller.
                richiesta.documento.dataContatto = DateTime.Now;

                // Clearing the trace first makes XmlResponse, returned on success, belong to this
                // insert call.
                TraceExtension.TraceExtension.ClearAll();
                ri = FSEWS.insertPatientSummary(richiesta);

                // codiceRitorno 0 is the only success value here; any other value builds the error
                // text and throws.
                if (ri.codiceRitorno == 0)
                {
                    return TraceExtension.TraceExtension.XmlResponse.InnerXml;
                }
                else
                {
                    // Errors come first, then warnings, each as 'codice: descrizione' on its own
                    // line. Example: two errors and one warning give three lines, joined with
                    // Environment.NewLine and no trailing newline.
                    string res = string.Empty;
                    foreach (FSEWebReference.Messaggio msg in ri.errori)
                    {
                        if (res != string.Empty) res += Environment.NewLine;
                        res += msg.codice + ": " + msg.descrizione;
                    }
                    foreach (FSEWebReference.Messaggio msg in ri.avvisi)
                    {
                        if (res != string.Empty) res += Environment.NewLine;
                        res += msg.codice + ": " + msg.descrizione;
                    }
                    throw new Exception(res);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }
        }


        /// <summary>
        /// Lists the FSE entries of a patient, filters them by document type, sorts them newest
        /// first and returns the list as XML without the service namespace. The reason given for
        /// the access (motivazione) is sent as the presaInCarico reason, and the user is identified
        /// by tax code, facility id and a fixed calling-application name.
        /// </summary>
        public string FSE_GetEntry(string ProxyServer, string ProxyUsername, string ProxyPassword, string cfAssistito, string cfUtente, string idStruttura, string motivazione, string tipoDocumento)
        {

            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            FSEWebReference.FSESecureWS FSEWS = new FSEWebReference.FSESecureWS();

            // Uses the same registry value as InvioPatientSummary, but with a different built-in
            // fallback endpoint.
            string urlFSE = GetReg("URL_FSE_GetEntry");
            if (string.IsNullOrEmpty(urlFSE)) urlFSE = "https://servizil2sanita.norlebex.it/SecureFSE/FSESecureWS224.asmx";
            FSEWS.Url = urlFSE;

            FSEWS.UserAgent = "ElencoReferti";

            FSEWS.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            System.Net.WebRequest.DefaultWebProxy = GetProxy(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(FSEWebReference.PatientSummaryResponse));
                FSEWebReference.EntriesResponse ri = new FSEWebReference.EntriesResponse();

                FSEWebReference.EntriesRequest richiesta = new FSEWebReference.EntriesRequest();
                richiesta.idAssistito = cfAssistito;
                richiesta.utente = new FSEWebReference.Utente();
                richiesta.utente.idUtente = cfUtente;
                richiesta.utente.idStruttura = idStruttura;
                richiesta.utente.applicazioneChiamante = "MilleWin";
                richiesta.presaInCarico = new FSEWebReference.PresaInCarico();
                richiesta.presaInCarico.motivazione = motivazione;

                TraceExtension.TraceExtension.ClearAll();
                ri = FSEWS.getEntries(richiesta);
                // A null response is turned into an explicit exception instead of failing on the
                // property reads below.
                if (ri == null)
                {
                    throw new Exception("Messaggio del SAC nullo");
                }

                string res = string.Empty;
                // Only -1 is treated as failure here. Any other return code, including 0, moves on
                // to the entries check with no message text collected.
                if (ri.codiceRitorno == -1)
                {
                    foreach (FSEWebReference.Messaggio msg in ri.errori)
                    {
                        if (res != string.Empty) res += Environment.NewLine;
                        res += msg.codice + ": " + msg.descrizione;
                    }
                    foreach (FSEWebReference.Messaggio msg in ri.avvisi)
                    {
                        if (res != string.Empty) res += Environment.NewLine;
                        res += msg.codice + ": " + msg.descrizione;
                    }

                    if (ri.codiceRitorno == -1)
                    {
                        throw new Exception(res);
                    }
                }

                // An empty entries array is reported as the 'Nessun record trovato' exception, not
                // returned as an empty list.
                if (ri.entries.Length == 0)
                {
                    throw new Exception("Nessun record trovato");
                }
                else
                {
                    // When a document type is given, the filter keeps only entries whose first
                    // metadata item has exactly that type, and skips entries with no metadata.
                    // Without a type, it keeps every entry except the patient summary and one
                    // other fixed type code.
                    List<FSEWebReference.Entry> listaEntries = new List<FSEWebReference.Entry>(ri.entries);
                    //Ordino la lista in base alla data del referto dal più recente
                    if (!string.IsNullOrEmpty(tipoDocumento))
                    {
                        listaEntries = listaEntries.FindAll(delegate(FSEWebReference.Entry x) { return x.metadatiDocumento.Length > 0 && x.metadatiDocumento[0].tipoDocumento == tipoDocumento; });
                    }
                    else
                    {
                        listaEntries = listaEntries.FindAll(delegate(FSEWebReference.Entry x) { return x.metadatiDocumento[0].tipoDocumento != "PatientSummary" && x.metadatiDocumento[0].tipoDocumento != "1.2.3.4.5.6.7.892"; });
                    }
                    // Comparing y to x sorts newest first by the first metadata item's
                    // dataDocumento. Example: values t1 < t3 < t2 come out in the order t2, t3,
                    // t1.
                    listaEntries.Sort(delegate(FSEWebReference.Entry x, FSEWebReference.Entry y) { return DateTime.Compare(y.metadatiDocumento[0].dataDocumento, x.metadatiDocumento[0].dataDocumento); });

                    XmlSerializer xsSubmit = new XmlSerializer(listaEntries.GetType());
                    using (var sww = new System.IO.StringWriter())
                    {
                        xsSubmit.Serialize(sww, listaEntries);
                        // The filtered list is serialized whole. The service's default namespace
                        // attribute is then removed from the text by an exact string match, so the
                        // caller gets unqualified element names.
                        return sww.ToString().Replace(" xmlns=\"http://localhost/SecureFSE/FSESecureWS/f0230vmc/entries\"", string.Empty);
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }

        }

        /// <summary>
        /// Fetches one document by document id and repository id, then hands its bytes to
        /// ShowReferto, which writes the file and opens it. The method always returns an empty
        /// string on success; its real effect is the opened file.
        /// </summary>
        public string FSE_GetContenutoDocumento(string ProxyServer, string ProxyUsername, string ProxyPassword, string cfAssistito, string cfUtente, string idStruttura, string idDocumento, string idRepository, string formatoDocumento, string tipoDocumento, string motivazione)
        {
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            FSEWebReference.FSESecureWS FSEWS = new FSEWebReference.FSESecureWS();

            string urlFSE = GetReg("URL_FSE_GetEntry");
            if (string.IsNullOrEmpty(urlFSE)) urlFSE = "https://servizil2sanita.norlebex.it/SecureFSE/FSESecureWS224.asmx";
            FSEWS.Url = urlFSE;

            FSEWS.UserAgent = "ElencoReferti";

            FSEWS.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            System.Net.WebRequest.DefaultWebProxy = GetProxy(ProxyServer, ProxyUsername, ProxyPassword);
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(FSEWebReference.PatientSummaryResponse));
                FSEWebReference.ContenutoDocumentoResponse risposta = new FSEWebReference.ContenutoDocumentoResponse();

                FSEWebReference.ContenutoDocumentoRequest ri = new FSEWebReference.ContenutoDocumentoRequest();
                ri.idAssistito = cfAssistito;
                ri.utente = new FSEWebReference.Utente();
                ri.utente.idUtente = cfUtente;
                ri.utente.idStruttura = idStruttura;
                ri.utente.applicazioneChiamante = "MilleWin";
                ri.presaInCarico = new FSEWebReference.PresaInCarico();
                ri.presaInCarico.motivazione = "Motivazione importazione dati ricette da 12 mesi";
                ri.documento = new FSEWebReference.ChiaveDocumento();
                ri.documento.idDocumento = idDocumento;
                ri.documento.idRepository = idRepository;

                TraceExtension.TraceExtension.ClearAll();


                // When the debug message manager supplies a forced exchange file for
                // SRTSExt/InvioSar, that XML is deserialized as the response and the web service
                // is not called at all.
                string xml1 = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SRTSExt", "InvioSar", true);
                if (!string.IsNullOrEmpty(xml1))
                {
                    XmlSerializer xsSubmit = new XmlSerializer(typeof(FSEWebReference.ContenutoDocumentoResponse));
                    using (System.IO.StringReader sww = new System.IO.StringReader(xml1))
                    {
                        risposta = (FSEWebReference.ContenutoDocumentoResponse)xsSubmit.Deserialize(sww);
                    }
                }
                else
                {
                    risposta = FSEWS.getContenutoDocumento(ri);
                }


                string res = string.Empty;
                // Only -1 is treated as failure; the error and warning messages are joined one per
                // line in that order and thrown.
                if (risposta.codiceRitorno == -1)
                {
                    foreach (FSEWebReference.Messaggio msg in risposta.errori)
                    {
                        if (res != string.Empty) res += Environment.NewLine;
                        res += msg.codice + ": " + msg.descrizione;
                    }
                    foreach (FSEWebReference.Messaggio msg in risposta.avvisi)
                    {
                        if (res != string.Empty) res += Environment.NewLine;
                        res += msg.codice + ": " + msg.descrizione;
                    }

                    if (risposta.codiceRitorno == -1)
                    {
                        throw new Exception(res);
                    }
                }


                // The document bytes are in risposta.documento.documento. Any failure while
                // decoding or opening them surfaces through this method's catch block.
                ShowReferto(idRepository, formatoDocumento, risposta.documento.documento, cfAssistito, tipoDocumento);


                return string.Empty;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SRTSExt", "InvioSar", "auto", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SRTSExt", "InvioSar", "auto", false);
            }

        }

        /// <summary>
        /// Turns fetched document bytes into a file in the temp folder named file_ plus a new GUID,
        /// then opens it with the program registered for its extension. The bytes first go through
        /// optional gzip inflation and a Base64 round-trip. A switch on formatoDocumento then
        /// chooses how to unwrap them and which extension to append.
        /// </summary>
        public void ShowReferto(string idRepository, string formatoDocumento, byte[] documento, string cfAssistito, string tipoDocumento)
        {
            //*********************
            //Cancellazione temporanei

            try
            {
                string[] lstTemp = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "*.*");
                foreach (string t in lstTemp)
                {
                    System.IO.File.Delete(t);
                }
            }
            catch (Exception)
            { }
            //**********************
            string c = string.Empty;
            // For any repository other than "ws", the document is gzip-compressed. It is inflated
            // into a memory stream and kept in c as Base64 text, which the next step decodes back
            // into bytes.
            if (idRepository != "ws")
            {
                using (var gzip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(documento), System.IO.Compression.CompressionMode.Decompress))
                {
                    byte[] tmp = new byte[4096];
                    using (var resultStream = new System.IO.MemoryStream())
                    {
                        int len = 0;

                        do
                        {
                            // Read can return fewer bytes than requested, so only len bytes of
                            // each 4096-byte chunk are copied. The loop ends when Read returns 0.
                            len = gzip.Read(tmp, 0, 4096);
                            if (len > 0)
                            {
                                resultStream.Write(tmp, 0, len);
                            }
                        } while (len > 0);
                        c = System.Convert.ToBase64String(resultStream.ToArray());
                    }
                }
            }

            byte[] documentoBin = System.Convert.FromBase64String(c);
            // The extension is appended per format below; the mm2 branch builds a different name
            // and the default branch appends formatoDocumento itself.
            string filePath = System.IO.Path.GetTempPath() + "file_" + System.Guid.NewGuid().ToString();

            Elvetia.NORVATEC.Framework.NorvatecViewer clsNorvatecViewer = new Elvetia.NORVATEC.Framework.NorvatecViewer();

            switch (formatoDocumento)
            {

                // For text/xml, the PKCS#7 envelope is stripped and the MIME body is split into
                // parts. Part 0 is used as the XML and part 1 as its XSLT. The transformed output
                // is rendered to PDF by the FO engine with the "fop" renderer. A body with fewer
                // than two MIME parts throws ArgumentOutOfRangeException.
                case "text/xml":
                    byte[] body = Utility.GenericUtils.extract_from_mime_pkcs7(documentoBin);
                    List<byte[]> parts = GetBodyFromMIME(body);
                    string Xml = System.Text.Encoding.UTF8.GetString(parts[0]);
                    string Xslt = System.Text.Encoding.UTF8.GetString(parts[1]);

                    string HTML_result = Eu.Teltaza.MilleCommons.Utility.MilleUtils.TransformXml(Xml, Xslt, null);
                    byte[] HTML_binary = System.Text.Encoding.Default.GetBytes(HTML_result);

                    ElveTia.Fo.FOEngine FOEngine = new ElveTia.Fo.FOEngine();
                    byte[] foByteArray = FOEngine.RenderToStream("fop", HTML_binary);
                    filePath += ".Pdf";
                    System.IO.File.WriteAllBytes(filePath, foByteArray);

                    break;
                // For text/plain, the bytes are Base64 text, and the decoded content is scanned
                // line by line, with empty lines dropped. The first line containing the marker,
                // compared in lower case, opens a block. The following lines up to the next marker
                // line are joined and decoded into the PDF. Example: lines M, A, B, M, C give A+B
                // as the PDF's Base64. With no marker line, the document is reported as
                // unavailable.
                case "text/plain":


                    byte[] buffer = System.Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(documentoBin));
                    string s = System.Text.Encoding.UTF8.GetString(buffer);
                    string[] lines = s.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    bool found = false;
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (lines[i].ToLower().Contains("papresscript_64"))
                        {
                            string errMsg = string.Empty;
                            found = true;
                            for (int j = i + 1; j < lines.Length; j++)
                            {
                                if (lines[j].ToLower().Contains("papresscript_64"))
                                {
                                    break;
                                }

                                errMsg += lines[j];
                            }

                            byte[] presscript_buffer = System.Convert.FromBase64String(errMsg);
                            filePath += ".Pdf";
                            System.IO.File.WriteAllBytes(filePath, presscript_buffer);
                            break;

                        }
                    }
                    if (!found)
                    {
                        throw new Exception("Il Referto non è disponibile");
                    }
                    break;

                // For text/html, the bytes are Base64 text; they are decoded once more and written
                // with the .Html extension.
                case "text/html":
                    byte[] b = System.Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(documentoBin));

                    filePath += ".Html";
                    System.IO.File.WriteAllBytes(filePath, b);
                    break;
                // For application/pdf, only the PKCS#7 envelope is removed; the inner bytes are
                // written as they are.
                case "application/pdf":

                    byte[] bin1 = Utility.GenericUtils.extract_from_mime_pkcs7(documentoBin);
                    filePath += ".Pdf";
                    System.IO.File.WriteAllBytes(filePath, bin1);
                    break;
                // For mm2, the PKCS#7 content is written under a new name made only of a GUID and
                // .pdf, without the file_ prefix used by the other branches.
                case "mm2":
                    byte[] myArray = Utility.GenericUtils.extract_from_mime_pkcs7(documentoBin);

                    filePath = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".pdf";
                    System.IO.File.WriteAllBytes(filePath, myArray);

                    break;
                // Any other format string becomes the file extension. A value containing
                // characters that are invalid in file names is rejected before the path is built.
                // This branch writes the bytes as received in documento.
                default:
                    if (!string.IsNullOrEmpty(formatoDocumento) && formatoDocumento.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                    {
                        throw new Exception("Formato documento non valido");
                    }
                    filePath += formatoDocumento;
                    System.IO.File.WriteAllBytes(filePath, documento);
                    break;

            }
            // Process.Start with a file path opens the file with the application associated with
            // its extension; the method returns without waiting for that application.
            System.Diagnostics.Process.Start(filePath);

        }

        /// <summary>
        /// Splits a MIME message into the content bytes of each part, in the order MimeManager
        /// returns them; ShowReferto relies on that order for the XML and XSLT parts. Any exception
        /// is logged through the static log and rethrown.
        /// </summary>
        public static List<byte[]> GetBodyFromMIME(byte[] mimeBinary)
        {

            List<byte[]> listResult = new List<byte[]>();

            try
            {

                List<MimeKit.MimePart> ml = Eu.Teltaza.MilleCommons.Utility.MIME.MimeManager.GetMimePartList(mimeBinary);

                foreach (MimeKit.MimePart mimeSingle in ml)
                {


                    // Content.Stream holds the content as stored in the message, without MimeKit
                    // decoding, so the transfer encoding is undone by hand below.
                    System.IO.MemoryStream binaryContent = new System.IO.MemoryStream();
                    mimeSingle.Content.Stream.CopyTo(binaryContent);

                    byte[] buffer = binaryContent.ToArray();

                    string encoding = String.Empty;

                    // Looks up the header first by its HeaderId and then by its literal name. When
                    // neither is found, encoding stays empty.
                    int ind = mimeSingle.Headers.IndexOf(MimeKit.HeaderId.ContentTransferEncoding);
                    if (ind < 0) ind = mimeSingle.Headers.IndexOf("Content-Transfer-Encoding");
                    if (ind >= 0)
                    {
                        encoding = mimeSingle.Headers[ind].Value;
                    }


                    // Only a base64 transfer encoding, matched without regard to case, is decoded.
                    // Quoted-printable or other encodings, and parts with no such header, are
                    // returned as stored.
                    byte[] bin = String.Equals(encoding, "base64", StringComparison.CurrentCultureIgnoreCase) ? System.Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(buffer)) : buffer;

                    listResult.Add(bin);
                }


            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
            return listResult;
        }


        /// <summary>
        /// Builds a lifestyle flow request from the given patients and sends it through
        /// invioRichiesta2XML, returning the outcome text that method yields. Building the request
        /// already advances and saves the stored request counter, even if the send then fails.
        /// </summary>
        public string InvioStiliVita(Dictionary<string, Beans.PazienteMW> assistiti, Beans.User user, IMillewin Millewin, DateTime DataDa, DateTime DataA)
        {

            PelleRa.Flussi59BisReference.invioFlussoRequest invioRichiesta;
            invioRichiesta = createRequestFromAssistito(assistiti, user, Millewin, DataDa, DataA);
            return invioRichiesta2XML(invioRichiesta, user, Millewin, DataDa, DataA, Servizi.TipoFlusso.MMG_STILIVITA);

        }


        /// <summary>
        /// Maps the physician and each patient's lifestyle checks (Accertamenti) onto the generated
        /// flow request. It allocates one Assistito per dictionary entry and one Rilevazione per
        /// check, numbers both from 1, and derives type, level and detail from each check's code
        /// and short value.
        /// </summary>
        private PelleRa.Flussi59BisReference.invioFlussoRequest createRequestFromAssistito(Dictionary<string, Beans.PazienteMW> assistiti, Beans.User user, IMillewin Millewin, DateTime DataDa, DateTime DataA)
        {
            PelleRa.Flussi59BisReference.invioFlussoRequest richiesta = new PelleRa.Flussi59BisReference.invioFlussoRequest();
            PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1 op = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1();
            PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_NORLEBEX op1 = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_NORLEBEX();
            // The request nests as richiesta.Item = op1 and op1.Item = op, with the payload under
            // op.MMG_STILIVITA_NORLEBEX; the serialized XML follows this chain.
            op1.Item = op;
            op.MMG_STILIVITA_NORLEBEX = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEX();


            // The request id is a counter kept in the SAR options. A missing value gives 1;
            // otherwise the stored value plus one is used, so a stored 41 becomes 42. The new
            // value is saved at once, before any send, so a failed send still consumes the number.
            // A non-numeric stored value makes Convert.ToInt64 throw.
            string IDRichiesta = Millewin.GetOpzione(Beans.TipoOpzione.SAR, "LAST_MMG_STILIVITA");
            if (string.IsNullOrEmpty(IDRichiesta)) IDRichiesta = "1";
            else
                IDRichiesta = (Convert.ToInt64(IDRichiesta) + 1).ToString();

            Millewin.SetOpzione(Beans.TipoOpzione.SAR, "LAST_MMG_STILIVITA", IDRichiesta);
            op.MMG_STILIVITA_NORLEBEX.IdRichiesta = Convert.ToInt64(IDRichiesta);

            op.MMG_STILIVITA_NORLEBEX.DataOraProduzione = System.DateTime.Now;
            // Periodo here is only the two-digit month of DataDa, while the 59 bis flow sends
            // month and year.
            op.MMG_STILIVITA_NORLEBEX.Periodo = DataDa.ToString("MM");
            // Region code and ASL code are joined with no separator.
            op.MMG_STILIVITA_NORLEBEX.CodiceRegioneAsl = user.CodiceRegione + user.CodiceAsl;
            op.MMG_STILIVITA_NORLEBEX.Medico = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedico();
            // The regional physician code is left-padded with zeros to five characters, so "123"
            // becomes "00123"; longer codes are kept unchanged.
            op.MMG_STILIVITA_NORLEBEX.Medico.CodiceRegionaleMedico = user.CodiceRegionale.PadLeft(5, '0');
            op.MMG_STILIVITA_NORLEBEX.Medico.CodiceFiscaleMedico = user.CodiceFiscale;
            op.MMG_STILIVITA_NORLEBEX.Medico.CognomeMedico = user.Cognome;
            op.MMG_STILIVITA_NORLEBEX.Medico.NomeMedico = user.Nome;


            int i = 0;
            // The array is sized from the dictionary count and filled in enumeration order.
            // IdRecordAssistito is 1-based, so the first patient gets 1.
            op.MMG_STILIVITA_NORLEBEX.Medico.Assistito = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistito[assistiti.Count];
            foreach (KeyValuePair<string, Beans.PazienteMW> p in assistiti)
            {
                PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistito assistito = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistito();
                assistito.IdRecordAssistito = i + 1;
                assistito.DatiAnagraficiAssistito = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistito();
                // SSN is the starting value. The switch maps the listed convention details to
                // other codes and leaves every other value, including unknown ones, as SSN.
                PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.SSN;

                switch (p.Value.DettaglioConvenzione)
                {
                    case Beans.TipoAssistito.EC: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.EE; break;
                    case Beans.TipoAssistito.C: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.UE; break;
                    case Beans.TipoAssistito.AIRE: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.NA; break;
                    case Beans.TipoAssistito.EC_T: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.ND; break;
                    case Beans.TipoAssistito.STPX: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.NE; break;
                    case Beans.TipoAssistito.STP_CM: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.NX; break;
                    case Beans.TipoAssistito.C_T:
                    case Beans.TipoAssistito.SSN_STP_Z:
                    case Beans.TipoAssistito.RNSTP: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.ST; break;
                    default: break;
                }
                assistito.DatiAnagraficiAssistito.TipologiaAssistito = t;


                assistito.DatiAnagraficiAssistito.IdAssistito = p.Value.CodiceFiscale;
                assistito.DatiAnagraficiAssistito.CognomeAssistito = p.Value.Cognome;
                assistito.DatiAnagraficiAssistito.NomeAssistito = p.Value.Nome;
                // DataNascita is nullable; .Value throws InvalidOperationException for a patient
                // with no birth date, which aborts the whole build.
                assistito.DatiAnagraficiAssistito.DataNascitaAssistito = p.Value.DataNascita.Value;
                // Any value other than Maschio, including an unset one, is sent as F.
                assistito.DatiAnagraficiAssistito.SessoAssistito = (p.Value.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.Maschio) ? PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito.M : PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito.F;
                assistito.DatiAnagraficiAssistito.StatoEstero = p.Value.CodiceNazioneTessera;
                assistito.DatiAnagraficiAssistito.IstituzCompetente = p.Value.IdentificativoIstituzioneTessera;
                assistito.DatiAnagraficiAssistito.NumIdentPers = p.Value.IdentificativoPersonaleTessera;
                assistito.DatiAnagraficiAssistito.NumIdentTess = p.Value.CodiceTesseraSanitaria;
                // The card expiry is set only when present; otherwise the field keeps its default
                // value.
                if (p.Value.ScadenzaTesseraSantiaria.HasValue)
                    assistito.DatiAnagraficiAssistito.DataScadTessera = p.Value.ScadenzaTesseraSantiaria.Value;




                // One Rilevazione is created per check, numbered from 1 again for each patient.
                assistito.StiliDiVita = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazione[p.Value.Accertamenti.Count];
                int k = 0;
                foreach (Beans.Accertamento a in p.Value.Accertamenti)
                {
                    PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazione stile = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazione();
                    stile.IdRecordSV = k + 1;
                    stile.DataRilevazione = a.DataRegistrazione.Value;
                    // Item01 is both the starting value and the value for FVSP01 and FVSP03, so a
                    // check with an unlisted code is sent as Item01.
                    PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita tipologia = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita.Item01;
                    switch (a.CodiceAccertamento)
                    {
                        case "FVSP01":
                        case "FVSP03":
                            tipologia = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita.Item01; break;
                        case "17":
                        case "18":
                            tipologia = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita.Item02; break;
                        case "FVSP04":
                        case "FVSP05":
                            tipologia = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita.Item03; break;
                        case "FVSP02":
                        case "FVSP01_01":
                            tipologia = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_STILIVITA_FVGV1MMG_STILIVITA_NORLEBEXMedicoAssistitoRilevazioneTipologiaStiliVita.Item04; break;
                    }
                    stile.TipologiaStiliVita = tipologia;

                    string livello = string.Empty;
                    // Livello is derived from the check code. For FVSP01, only the first character
                    // of ValoreBreve matters: 0 or 1, 2 and 3 give three different labels, and any
                    // other character leaves it empty. An empty ValoreBreve makes Substring throw.
                    // Unlisted codes leave Livello as an empty string.
                    switch (a.CodiceAccertamento)
                    {
                        case "FVSP01":
                            {
                                string primoCarattere = a.ValoreBreve.Substring(0, 1);
                                if (primoCarattere == "0" || primoCarattere == "1")
                                    livello = "Peso state";
                                else if (primoCarattere == "2")
                                    livello = "Sovrappeso";
                                else if (primoCarattere == "3")
                                    livello = "Obeso";
                            }
                            break;
                        case "FVSP03": livello = "Livello non definito"; break;
                        case "17": livello = "Non fumatore"; break;
                        case "18": livello = "Fumatore"; break;
                        case "FVSP04":
                            // FVSP04 compares ValoreBreve with fixed short values. Letter codes
                            // match only in the upper-case or lower-case form listed, not mixed
                            // case. Anything unmatched gets the absent-hypercholesterolaemia
                            // label.
                            if (a.ValoreBreve == "1639")
                                livello = "Presente Ipercolesterolemia";
                            else if (a.ValoreBreve == "CS" || a.ValoreBreve == "cs" || a.ValoreBreve == "41" || a.ValoreBreve == "78891" || a.ValoreBreve == "1012")
                                livello = "Colesterolo nella norma";
                            else if (a.ValoreBreve == "IC" || a.ValoreBreve == "ic")
                                livello = "Ipercolesterolemia";
                            else if (a.ValoreBreve == "IS" || a.ValoreBreve == "is" || a.ValoreBreve == "40")
                                livello = "Ipercolesterolemia sospetta";
                            else
                                livello = "Assente Ipercolesterolemia";
                            break;
                        case "FVSP05": livello = "Colesterolo non rilevato"; break;
                        case "FVSP02": livello = "Attività fisica"; break;
                        case "FVSP01_01": livello = "Attività fisica settimanale"; break;
                    }
                    stile.Livello = livello;

                    string valoreDettaglio = string.Empty;
                    switch (a.CodiceAccertamento)
                    {
                        case "FVSP02":
                            valoreDettaglio = a.ValoreBreve;
                            break;
                        // The weekly value is divided by 7 and formatted with one decimal, so 14
                        // becomes 2.0 and 10 becomes 1.4. Parsing and formatting use the current
                        // culture, so the decimal separator may be a comma. A value that cannot be
                        // parsed gives 0.0.
                        case "FVSP01_01":
                            float tempo = 0;
                            if (float.TryParse(a.ValoreBreve, out tempo))
                                tempo = (tempo / 7);

                            valoreDettaglio = tempo.ToString("0.0");
                            break;
                    }
                    stile.ValoreDettaglio = valoreDettaglio;


                    // Descrizione carries the check's Risultato text. ValoreDettaglio is filled
                    // only for FVSP02 and FVSP01_01 and stays empty for the other codes.
                    stile.Descrizione = a.Risultato;

                    assistito.StiliDiVita[k] = stile;
                    k++;
                }

                op.MMG_STILIVITA_NORLEBEX.Medico.Assistito[i] = assistito;
                i++;

            }
            richiesta.Item = op1;
            return richiesta;

        }
        /// <summary>
        /// Serializes a flow request, posts it to the flow endpoint, reads the outcome fields from
        /// the SOAP response and, on a positive outcome, stores the flow id and protocol and logs
        /// the sent XML. It then returns the short outcome text from GetEsitoFlussi59Bis. A
        /// negative outcome or a SOAP fault throws. Proxy settings come from the PROXY options, and
        /// the timeout comes from GetTimeout.
        /// </summary>
        private string invioRichiesta2XML(PelleRa.Flussi59BisReference.invioFlussoRequest richiesta, Beans.User user, IMillewin Millewin, DateTime DataDa, DateTime DataA, Servizi.TipoFlusso FlussoTipo)
        {
            string XMLFlusso = string.Empty;
            XmlSerializer ser = new XmlSerializer(typeof(PelleRa.Flussi59BisReference.invioFlussoRequest));
            using (System.IO.StringWriter sww = new System.IO.StringWriter())
            {
                // Supplying only the xsd prefix stops the serializer from adding its default xsi
                // declaration, and the writer settings omit the XML declaration. The Replace also
                // removes a utf-16 declaration if one appears.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("xsd", "http://www.w3.org/2001/XMLSchema");
                using (XmlWriter writer = XmlWriter.Create(sww, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    ser.Serialize(writer, richiesta, ns);
                }
                XMLFlusso = sww.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", string.Empty);

                // The service namespace is removed only where the attribute appears with a space
                // on both sides; the resulting text is sent as the request body.
                XMLFlusso = XMLFlusso.ToString().Replace(" xmlns=\"http://localhost/invioFlussoOP_service\" ", string.Empty);

            }

            string endPointURL = GetReg("URL_MMG_ART59BIS");
            if (string.IsNullOrEmpty(endPointURL)) endPointURL = "http://localhost/invioFlussoOPa_service/OPservice.asmx";

            string proxyServer = Millewin.GetOpzione(Beans.TipoOpzione.PROXY, "FLUSSO_MMG_ART59BIS_");
            string proxyUsername = Millewin.GetOpzione(Beans.TipoOpzione.PROXY, "LAST_MMG_ART59BIS");
            string proxyPassword = Millewin.GetOpzione(Beans.TipoOpzione.PROXY, "MedicoCF");

            try
            {


                // The timeout is in milliseconds, taken from the TimeOut registry value, with two
                // minutes when that value is not set.
                int timeoutSoap = GetTimeout();

                PelleRa.Flussi59BisReference.invioFlussoResponse baseResponse = new PelleRa.Flussi59BisReference.invioFlussoResponse();

                // With methodAndAction set, the body is sent as text/xml with SOAPAction
                // invioFlussoOP_service, and request debug logging is on. CallSoapService turns
                // HTTP error responses into exceptions, so the fault check below handles faults
                // that arrive with status 200 or 202.
                string responseXML = CallSoapService(Main.CertificatoDiAutenticazione, XMLFlusso, endPointURL, timeoutSoap, "invioFlussoOP_service", proxyServer, proxyUsername, proxyPassword, true, true);

                // A fault found by plain text search is logged in full, and its faultstring
                // becomes the exception message.
                if (responseXML.Contains("soap:Fault"))
                {
                    log.Error(responseXML);
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml(responseXML);
                    System.Xml.XmlNode n = xDoc.DocumentElement.SelectSingleNode("//soap:Fault");
                    if (n == null)
                    {
                        throw new Exception("Errore Generico");
                    }
                    else
                    {
                        throw new Exception(n.SelectSingleNode("faultstring").InnerText);
                    }
                }

                //Rimozione Header Soap
                responseXML = Utility.XmlParser.GetXml_SEGMENT(responseXML, "soap:Envelope", false);
                // The envelope and body wrappers are cut away by GetXml_SEGMENT. Each field is
                // then extracted as a segment, loaded into an XmlDocument and reduced to its inner
                // text.
                responseXML = Utility.XmlParser.GetXml_SEGMENT(responseXML, "soap:Body", false);


                XmlDocument oDoc = new XmlDocument();
                // The four values read are the outcome, the error details, the protocol and the
                // flow id; the last two form the stored reference on success.
                string esitoElab = Utility.XmlParser.GetXml_SEGMENT(responseXML, "<esitoElaborazione>", false);
                oDoc.LoadXml(esitoElab);
                esitoElab = oDoc.InnerText;

                string note = Utility.XmlParser.GetXml_SEGMENT(responseXML, "<dettaglioErrori>", false);
                oDoc.LoadXml(note);
                note = oDoc.InnerText;

                string protocollo = Utility.XmlParser.GetXml_SEGMENT(responseXML, "<protocollo>", false);
                oDoc.LoadXml(protocollo);
                protocollo = oDoc.InnerText;

                string _idFlusso = Utility.XmlParser.GetXml_SEGMENT(responseXML, "<idFlusso>", false);
                oDoc.LoadXml(_idFlusso);
                _idFlusso = oDoc.InnerText;


                // Only the exact text POSITIVO counts as success. The option key joins the flow
                // name and DataDa formatted as MMyyyy, so month 03 gives a suffix of six digits
                // starting with 03. The stored value is idFlusso_protocollo, and a second positive
                // send for the same month overwrites it.
                if (esitoElab == "POSITIVO")
                {
                    string pathSaveRisposta = string.Empty;
                    if (FlussoTipo == Servizi.TipoFlusso.MMG_ART59BIS)
                    {
                        // Output goes to a per-physician folder, Logs plus the tax code, under the
                        // startup path, created when missing. The file is named with the period as
                        // MMyyyy plus the flow name, for example a name ending in
                        // _MMG_ART59BIS.xml.
                        pathSaveRisposta = System.IO.Path.Combine(Application.StartupPath, "Logs\\" + user.CodiceFiscale) + "\\" + DataDa.ToString("MMyyyy") + "_MMG_ART59BIS.xml";
                        if (!System.IO.Directory.Exists(System.IO.Path.Combine(Application.StartupPath, "Logs\\" + user.CodiceFiscale)))
                            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.StartupPath, "Logs\\" + user.CodiceFiscale));
                        Millewin.SetOpzione(Beans.TipoOpzione.SAR, "FLUSSO_MMG_ART59BIS_" + DataDa.ToString("MMyyyy"), _idFlusso + "_" + protocollo);
                    }
                    else if (FlussoTipo == Servizi.TipoFlusso.MMG_STILIVITA)
                    {
                        pathSaveRisposta = System.IO.Path.Combine(Application.StartupPath, "Logs\\" + user.CodiceFiscale) + "\\" + DataDa.ToString("MMyyyy") + "_MMG_STILIVITA.xml";
                        if (!System.IO.Directory.Exists(System.IO.Path.Combine(Application.StartupPath, "Logs\\" + user.CodiceFiscale)))
                            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.StartupPath, "Logs\\" + user.CodiceFiscale));
                        Millewin.SetOpzione(Beans.TipoOpzione.SAR, "FLUSSO_MMG_STILIVITA_" + DataDa.ToString("MMyyyy"), _idFlusso + "_" + protocollo);
                    }

                    // Points the InvioSar log file at the per-month path, then logs the sent XML
                    // through the InvioSarXml logger together with the physician's tax code and
                    // region code.
                    LoggerManager.ChangeLoggerFileName("SRTSExt", "InvioSar", pathSaveRisposta);

                    log4net.ILog logXml = log4net.LogManager.GetLogger("InvioSarXml", "Servizi");
                    logXml.Info(new LoggerObject(XMLFlusso, user.CodiceFiscale, user.CodiceRegione));

                    // The return value becomes the short outcome message from GetEsitoFlussi59Bis.
                    // In synthetic mode that method returns a generic message, instead of
                    // throwing, for errors raised inside its try block.
                    XMLFlusso = GetEsitoFlussi59Bis(protocollo, _idFlusso, user.CodiceFiscale, true, proxyServer, proxyUsername, proxyPassword, FlussoTipo);

                }
                else
                {
                    // Any other outcome throws with the outcome text and the dettaglioErrori text
                    // joined by a space.
                    throw new Exception(esitoElab + " " + note);
                }

                return XMLFlusso;

            }
            catch (Exception ex)
            {
                log.Error(ex);
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            finally
            {
            }
        }




        /// <summary>
        /// Builds the 59 bis request from the patient list and sends it through the shared
        /// invioRichiesta2XML path. The LAST_MMG_ART59BIS counter is advanced while the request is
        /// built.
        /// </summary>
        public string InvioFlussi59Bis(List<Beans.Assistito59Bis> assistiti,
            Beans.User User, IMillewin Millewin, DateTime DataDa, DateTime DataA)
        {
            PelleRa.Flussi59BisReference.invioFlussoRequest request = createRequestFromAssistiti59Bis(assistiti, User, Millewin, DataDa, DataA);
            return invioRichiesta2XML(request, User, Millewin, DataDa, DataA, Servizi.TipoFlusso.MMG_ART59BIS);

        }

        //###########################################################################################
        //METODO PER LA CONVERSIONE DA LIST DI ASSISTITI59BIS A XML RICHIESTA INVIO59BIS          ###
        //###########################################################################################
        private PelleRa.Flussi59BisReference.invioFlussoRequest createRequestFromAssistiti59Bis(List<Beans.Assistito59Bis> assistiti,
            Beans.User User, IMillewin Millewin, DateTime DataDa, DateTime DataA)
        {
            // Maps the physician and each patient's admissions, visits and PPIP services onto the
            // 59 bis flow request. It uses the same request nesting, counter handling and
            // patient-type mapping as the lifestyle builder, but sends month and year as the
            // period plus a regional patient id.
            PelleRa.Flussi59BisReference.invioFlussoRequest richiesta = new PelleRa.Flussi59BisReference.invioFlussoRequest();
            PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1 op = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1();
            PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BIS op1 = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BIS();
            op1.Item = op;
            op.MMG_ART59BIS = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BIS();

            //Recupero idRichiesta:
            //Se non  esiste un idRichiesta vuol dire che  il primo invio e allora assegno 1
            //Se  esiste lo recupero lo incremento e l'aggiorno
            string IDRichiesta = Millewin.GetOpzione(Beans.TipoOpzione.SAR, "LAST_MMG_ART59BIS");
            if (string.IsNullOrEmpty(IDRichiesta)) IDRichiesta = "1";
            else
                IDRichiesta = (Convert.ToInt64(IDRichiesta) + 1).ToString();

            // This counter is separate from the lifestyle flow's counter. Each flow numbers its
            // own requests 1, 2, 3 and so on, saved before the send.
            Millewin.SetOpzione(Beans.TipoOpzione.SAR, "LAST_MMG_ART59BIS", IDRichiesta);
            op.MMG_ART59BIS.IdRichiesta = Convert.ToInt64(IDRichiesta);

            op.MMG_ART59BIS.DataOraProduzione = System.DateTime.Now;
            // Periodo is month and year of DataDa, so a March period gives "03" followed by the
            // four-digit year.
            op.MMG_ART59BIS.Periodo = DataDa.ToString("MMyyyy");
            op.MMG_ART59BIS.CodiceRegioneAsl = User.CodiceRegione + User.CodiceAsl;
            op.MMG_ART59BIS.Medico = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedico();
            op.MMG_ART59BIS.Medico.CodiceRegionaleMedico = User.CodiceRegionale.PadLeft(5, '0');
            op.MMG_ART59BIS.Medico.CodiceFiscaleMedico = User.CodiceFiscale;
            op.MMG_ART59BIS.Medico.CognomeMedico = User.Cognome;
            op.MMG_ART59BIS.Medico.NomeMedico = User.Nome;


            int i = 0;
            op.MMG_ART59BIS.Medico.Assistito = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistito[assistiti.Count];
            foreach (Beans.Assistito59Bis p in assistiti)
            {
                PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistito assistito = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistito();
                assistito.IdRecordAssistito = i + 1;
                assistito.DatiAnagraficiAssistito = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistito();
                PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.SSN;

                switch (p.DettaglioConvenzione)
                {
                    case Beans.TipoAssistito.EC: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.EE; break;
                    case Beans.TipoAssistito.C: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.UE; break;
                    case Beans.TipoAssistito.AIRE: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.NA; break;
                    case Beans.TipoAssistito.EC_T: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.ND; break;
                    case Beans.TipoAssistito.STPX: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.NE; break;
                    case Beans.TipoAssistito.STP_CM: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.NX; break;
                    case Beans.TipoAssistito.C_T:
                    case Beans.TipoAssistito.SSN_STP_Z:
                    case Beans.TipoAssistito.RNSTP: t = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoTipologiaAssistito.ST; break;
                    default: break;
                }
                assistito.DatiAnagraficiAssistito.TipologiaAssistito = t;


                assistito.DatiAnagraficiAssistito.IdAssistito = p.CodiceFiscale;
                // IdRegionaleAssistito comes from the IdentificativoEsterno dictionary when that
                // key is present, and is an empty string otherwise.
                assistito.DatiAnagraficiAssistito.IdRegionaleAssistito = (p.IdentificativoEsterno.ContainsKey("IdRegionaleAssistito"))?p.IdentificativoEsterno["IdRegionaleAssistito"] : string.Empty;
                assistito.DatiAnagraficiAssistito.CognomeAssistito = p.Cognome;
                assistito.DatiAnagraficiAssistito.NomeAssistito = p.Nome;
                assistito.DatiAnagraficiAssistito.DataNascitaAssistito = p.DataNascita.Value;
                assistito.DatiAnagraficiAssistito.SessoAssistito = (p.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.Maschio) ? PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito.M : PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiAnagraficiAssistitoSessoAssistito.F;
                assistito.DatiAnagraficiAssistito.StatoEstero = p.CodiceNazioneTessera;
                assistito.DatiAnagraficiAssistito.IstituzCompetente = p.IdentificativoIstituzioneTessera;
                assistito.DatiAnagraficiAssistito.NumIdentPers = p.IdentificativoPersonaleTessera;
                assistito.DatiAnagraficiAssistito.NumIdentTess = p.CodiceTesseraSanitaria;
                if (p.ScadenzaTesseraSantiaria.HasValue)
                    assistito.DatiAnagraficiAssistito.DataScadTessera = p.ScadenzaTesseraSantiaria.Value;


                // rcv, acc and ppip restart at zero for each patient. Each IdRecordArt59BIS is
                // their sum plus one, which gives one running number across admissions, then
                // accesses, then PPIP items. Example: 2 admissions, 1 visit and 1 PPIP get ids 1,
                // 2, 3 and 4.
                int rcv = 0;
                int acc = 0;
                int ppip = 0;
                assistito.DatiArt59BIS = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BIS();
                assistito.DatiArt59BIS.RichiestaRicovero = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicovero[p.Ricoveri.Count];
                foreach (Beans.Ricovero r in p.Ricoveri)
                {
                    PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicovero ricovero = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicovero();
                    ricovero.IdRecordArt59BIS = rcv + acc + ppip + 1;
                    ricovero.DataRicovero = r.DataEffettuazione;
                    // TipologiaRicovero is set only for P, S, Y and U; any other value keeps the
                    // enum's default.
                    switch (r.Tipo)
                    {
                        case Beans.TipoRicovero.P:
                            ricovero.TipologiaRicovero = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero.P;
                            break;
                        case Beans.TipoRicovero.S:
                            ricovero.TipologiaRicovero = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero.S;
                            break;
                        case Beans.TipoRicovero.Y:
                            ricovero.TipologiaRicovero = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero.Y;
                            break;
                        case Beans.TipoRicovero.U:
                            ricovero.TipologiaRicovero = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroTipologiaRicovero.U;
                            break;
                    }
                    ricovero.Motivo = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivo();
                    ricovero.Motivo.DiagnosiICD9 = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISRichiestaRicoveroMotivoDiagnosiICD9();
                    // With an ICD9 code, both the code and the hypothesis text go in DiagnosiICD9.
                    // Without one, the hypothesis goes in as free text, and DiagnosiICD9 is sent
                    // as an empty object.
                    if (!string.IsNullOrEmpty(r.Motivo.CodiceICD9))
                    {
                        ricovero.Motivo.DiagnosiICD9.CodiceDiagnosiICD9 = r.Motivo.CodiceICD9;
                        ricovero.Motivo.DiagnosiICD9.DescrDiagnosiICD9 = r.Motivo.Ipotesi;
                    }
                    else
                    {
                        ricovero.Motivo.DiagnosiTestoLibero = r.Motivo.Ipotesi;
                    }

                    assistito.DatiArt59BIS.RichiestaRicovero[rcv] = ricovero;
                    rcv++;
                }

                assistito.DatiArt59BIS.Accesso = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccesso[p.Visite.Count];
                foreach (Beans.Visita v in p.Visite)
                {
                    PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccesso accesso = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccesso();
                    accesso.IdRecordArt59BIS = rcv + acc + ppip + 1;
                    accesso.DataAccesso = v.DataEffettuazione;
                    // Every visit counts as one access; Quantita is always 1.
                    accesso.Quantita = 1;
                    switch (v.Tipologia)
                    {
                        case Beans.Tipologia.TVisita:
                            // A visit whose exact runtime type is PPIP maps three codes to Item07,
                            // Item08 and Item09. A PPIP with any other code leaves
                            // TipologiaAccesso unset. Ordinary visits get Item01. The check
                            // compares types with ==, so subclasses of PPIP take the
                            // ordinary-visit branch.
                            if (typeof(Beans.PPIP) == v.GetType())
                            {
                                if (((Beans.PPIP)v).Codice == "94.38.1")
                                {
                                    accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item07;
                                }
                                else if (((Beans.PPIP)v).Codice == "94.38.2")
                                {
                                    accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item08;
                                }
                                else if (((Beans.PPIP)v).Codice == "94.39.1")
                                {
                                    accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item09;
                                }
                            }
                            else
                            {
                                accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item01;
                            }
                            break;
                        case Beans.Tipologia.Adi:
                            accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item02;
                            break;
                        case Beans.Tipologia.DentroOrarioStudio:
                            accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item03;
                            break;
                        case Beans.Tipologia.FuoriOrarioStudio:
                            accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item04;
                            break;
                        // Festive maps to Item06 and night to Item05, so the item numbers do not
                        // follow the order of the cases.
                        case Beans.Tipologia.FestOrarioStudio:
                            accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item06;
                            break;
                        case Beans.Tipologia.NotturnoOrarioNotturno:
                            accesso.TipologiaAccesso = PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoTipologiaAccesso.Item05;
                            break;
                    }
                    accesso.Motivo = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivo();
                    accesso.Motivo.DiagnosiICD9 = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISAccessoMotivoDiagnosiICD9();
                    // Every access sends the fixed free text "Nessuna informazione" together with
                    // an empty ICD9 object, whatever the visit's content.
                    accesso.Motivo.DiagnosiTestoLibero = "Nessuna informazione";

                    assistito.DatiArt59BIS.Accesso[acc] = accesso;
                    acc++;
                }


                assistito.DatiArt59BIS.Ppip = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISPpip[p.Ppips.Count];
                foreach (Beans.PPIP pp in p.Ppips)
                {
                    PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISPpip ppip1 = new PelleRa.Flussi59BisReference.invioFlussoRequestOP_MMG_ART59BISV1MMG_ART59BISMedicoAssistitoDatiArt59BISPpip();
                    ppip1.IdRecordArt59BIS = rcv + acc + ppip + 1;
                    ppip1.DataPpip = pp.DataEffettuazione;
                    string tipo;
                    string descrizione;

                    // The type label and the description come from the GetDatiPPIP table; an
                    // unknown code gives two empty strings.
                    GetDatiPPIP(pp.Codice, out tipo, out descrizione);
                    ppip1.TipologiaPpip = tipo;
                    ppip1.DescrizionePpip = descrizione;

                    ppip1.Quantita = 1;
                    assistito.DatiArt59BIS.Ppip[ppip] = ppip1;
                    ppip++;
                }

                op.MMG_ART59BIS.Medico.Assistito[i] = assistito;
                i++;

            }
            richiesta.Item = op1;
            return richiesta;
        }
        /// <summary>
        /// Looks up a PPIP code in a fixed table. The type label is either "Best practice - " or
        /// "PPIP - " followed by the code itself, paired with a fixed description. Both outputs
        /// start as empty strings, so an unlisted code returns two empty strings.
        /// </summary>
        private void GetDatiPPIP(string codice, out string tipologiaPPIP, out string descrPPIP)
        {
            tipologiaPPIP = string.Empty;
            descrPPIP = string.Empty;
            switch (codice)
            {
                case "94.38.1":
                    tipologiaPPIP = "Best practice - 94.38.1";
                    descrPPIP = "Colloquio ed Esame Clinico per  Sospetto clinico di Tabagismo/Alcolismo";
                    break;
                case "94.38.2":
                    tipologiaPPIP = "Best practice - 94.38.2";
                    descrPPIP = "Colloquio ed Esame Clinico per Rilevazione STILI di VITA ALCOL/FUM-DIETA-ATTIVIT";
                    break;
                case "94.39.1":
                    tipologiaPPIP = "Best practice - 94.39.1";
                    descrPPIP = "Colloquio Motivazionale Breve (BMI con peso/altezza) per Tabagismo/Alcolismo";
                    break;
                case "94.38.4":
                    tipologiaPPIP = "Best practice - 94.38.4";
                    descrPPIP = "Colloquio ed Esame Clinico per Rilevazione STILI di VITA ATTIVIT FISICA";
                    break;
                case "94.38.3":
                    tipologiaPPIP = "Best practice - 94.38.3";
                    descrPPIP = "Colloquio ed Esame Clinico per Rilevazione STILI di VITA ABITUDINE ALIMENTARE";
                    break;
                case "93.1":
                    tipologiaPPIP = "PPIP - 93.1";
                    descrPPIP = "Valutazione neurologica clinica e strumentale (I livello)";
                    break;
                case "93.42.1.1":
                    tipologiaPPIP = "PPIP - 93.42.1.1";
                    descrPPIP = "Trattamento di Mantenimento in Gabinetto Medico (PROTOCOLLO RIDOTTO)";
                    break;
                case "93.42.1.2":
                    tipologiaPPIP = "PPIP - 93.42.1.2";
                    descrPPIP = "Trattamento di Mantenimento al Domicilio (PROTOCOLLO RIDOTTO)";
                    break;
                case "93.43.1":
                    tipologiaPPIP = "PPIP - 93.43.1";
                    descrPPIP = "Trattamento di Mantenimento al Domicilio in teleassistenza (PROTOCOLLO RIDOTTO)";
                    break;
                case "95.1":
                    tipologiaPPIP = "PPIP - 95.1";
                    descrPPIP = "Terapia del dolore episodico e cronico nell’anziano a cura del MMG";
                    break;
                case "94.36.1":
                    tipologiaPPIP = "PPIP - 94.36.1";
                    descrPPIP = "Valutazione Multidimensionale integrata - I LIVELLO";
                    break;
                case "93.55.1":
                    tipologiaPPIP = "PPIP - 93.55.1";
                    descrPPIP = "TRATTAMENTO ASSISTENZIALE PER ALLETTATI";
                    break;
                case "96.1":
                    tipologiaPPIP = "PPIP - 96.1";
                    descrPPIP = "Monitoraggio della terapia con farmaci antipertensivi per via sistemica nell'anziano a cura del MMG";
                    break;
                case "93.56.1":
                    tipologiaPPIP = "PPIP - 93.56.1";
                    descrPPIP = "Trattamento infermieristico domiciliare in paziente in ADI";
                    break;
                case "93.44.1":
                    tipologiaPPIP = "PPIP - 93.44.1";
                    descrPPIP = "Trattamento riabilitativo";
                    break;
                case "93.48.1":
                    tipologiaPPIP = "PPIP - 93.48.1";
                    descrPPIP = "Valutazione riabilitativa";
                    break;
                case "93.51.1":
                    tipologiaPPIP = "PPIP - 93.51.1";
                    descrPPIP = "INTERVENTO PSICO-EDUCAZIONALE FAMIGLIA - 93.51.1";
                    break;
                case "93.52.1":
                    tipologiaPPIP = "PPIP - 93.52.1";
                    descrPPIP = "PSICOTERAPIA DI GRUPPO CON FAMIGLIARI (1◦)";
                    break;
                case "93.52.2":
                    tipologiaPPIP = "PPIP - 93.52.2";
                    descrPPIP = "PSICOTERAPIA DI GRUPPO CON FAMIGLIARI (Successive)";
                    break;
                case "93.53.1":
                    tipologiaPPIP = "PPIP - 93.53.1";
                    descrPPIP = "CONSULENZA API ALLA FAMIGLIA";
                    break;
                case "71.5":
                    tipologiaPPIP = "PPIP - 71.5";
                    descrPPIP = "REINASIA NASALE";
                    break;
                case "93.51.2":
                    tipologiaPPIP = "PPIP - 93.51.2";
                    descrPPIP = "PSICOTERAPIA DI GRUPPO CON FAMIGLIARI (II Intervento)";
                    break;
                case "93.51.3":
                    tipologiaPPIP = "PPIP - 93.51.3";
                    descrPPIP = "PSICOTERAPIA DI GRUPPO CON FAMIGLIARI (III Intervento)";
                    break;
                case "96.2":
                    tipologiaPPIP = "PPIP - 96.2";
                    descrPPIP = "Monitoraggio della terapia con farmaci antidiabetici orali e/o con altri farmaci per via sistemica nell'anziano a cura del MMG";
                    break;
                case "96.3":
                    tipologiaPPIP = "PPIP - 96.3";
                    descrPPIP = "Monitoraggio della terapia con farmaci anticoagulanti e/o antiaggreganti per via sistemica nell'anziano a cura del MMG";
                    break;
                case "96.4":
                    tipologiaPPIP = "PPIP - 96.4";
                    descrPPIP = "Monitoraggio della terapia con farmaci immunosoppressori per via sistemica nell'anziano a cura del MMG";
                    break;
                case "93.50.1":
                    tipologiaPPIP = "PPIP - 93.50.1";
                    descrPPIP = "Colloquio pre-ricovero e valutazione ambientale e delle dinamiche familiari";
                    break;
                case "93.49.1":
                    tipologiaPPIP = "PPIP - 93.49.1";
                    descrPPIP = "Valutazione sociale";
                    break;
            }
        }

        //###########################################################################################
        //METODOLOGIA PER OTTENERE IL RELATIVO ESITO DI UN INVIO FLUSSI59BIS DATO IL RELATIVO        ##
        //IDENTIFICATIVO DI FLUSSO E IDENTIFICATIVO DI RICHIESTA OVVERO IL RELATIVO PROTOCOLLO      ##
        //###########################################################################################
        public void ShowEsitoFlussi59Bis(IMillewin Millewin, Utility.DBConnectionParams connectionParams)
        {
            // Opens the outcome form modally for the 59 bis flow, with the options interface and
            // database connection parameters supplied by the caller.
            frmEsitoFlussi frm = new frmEsitoFlussi(Millewin, connectionParams,Servizi.TipoFlusso.MMG_ART59BIS);
            frm.ShowDialog();
        }
        /// <summary>
        /// Opens the same outcome form modally, but set to the lifestyle flow type.
        /// </summary>
        public void ShowEsitoStiliVita(IMillewin Millewin, Utility.DBConnectionParams connectionParams)
        {
            frmEsitoFlussi frm = new frmEsitoFlussi(Millewin, connectionParams,Servizi.TipoFlusso.MMG_STILIVITA);
            frm.ShowDialog();
        }

        /// <summary>
        /// Asks the flow service for the outcome of a sent flow, identified by flow id, request id
        /// and physician tax code. In synthetic mode it returns only the outcome description, with
        /// a help referral appended when the outcome is not positive, and returns a generic message
        /// instead of throwing for errors inside its try block. Otherwise it returns the full SOAP
        /// response or throws.
        /// </summary>
        public string GetEsitoFlussi59Bis(string IdFlusso, string IdRichiesta, string cfMedico, bool messaggioSintetico, string proxyServer, string proxyUsername, string proxyPassword,TipoFlusso tipoFlusso)
        {
            PelleRa.Flussi59BisReference.esitoFlussoRequest esitoRequest = new PelleRa.Flussi59BisReference.esitoFlussoRequest();
            // Convert.ToInt64 runs before the try, so non-numeric ids throw straight to the caller
            // even in synthetic mode; a null id converts to 0.
            esitoRequest.IdFlusso = Convert.ToInt64(IdFlusso);
            esitoRequest.IdRichiesta = Convert.ToInt64(IdRichiesta);
            esitoRequest.CodiceFiscaleMedico = cfMedico;

            string strRequest = string.Empty;
            XmlSerializer ser = new XmlSerializer(typeof(PelleRa.Flussi59BisReference.esitoFlussoRequest));
            using (System.IO.StringWriter sww = new System.IO.StringWriter())
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("xsd", "http://www.w3.org/2001/XMLSchema");
                using (XmlWriter writer = XmlWriter.Create(sww, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                {
                    ser.Serialize(writer, esitoRequest, ns);
                }
                strRequest = sww.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", string.Empty);
                // As in the send path, the XML declaration is removed and the default namespace
                // attribute is stripped by exact string match.
                strRequest = strRequest.ToString().Replace(" xmlns=\"http://localhost/esitoFlussoServices/servicesInput\"", string.Empty);
            }


            string endPointURL = GetReg("URL_MMG_ART59BIS");
            if (string.IsNullOrEmpty(endPointURL)) endPointURL = "http://localhost/invioFlussoOPa_service/OPservice.asmx";

            try
            {
                PelleRa.Flussi59BisReference.invioFlussoResponse baseResponse = new PelleRa.Flussi59BisReference.invioFlussoResponse();
                // This call uses a fixed timeout of 60000 ms, one minute, instead of the registry
                // timeout, and sends with SOAPAction esito.
                string responseXML = CallSoapService(Main.CertificatoDiAutenticazione, strRequest, endPointURL, 60000, "esito", proxyServer, proxyUsername, proxyPassword, true, true);
                if (responseXML.Contains("soap:Fault"))
                {
                    log.Error(responseXML);
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml(responseXML);
                    System.Xml.XmlNode n = xDoc.DocumentElement.SelectSingleNode("//soap:Fault");
                    if (n == null)
                    {
                        throw new Exception("Errore Generico");
                    }
                    else
                    {
                        throw new Exception(n.SelectSingleNode("faultstring").InnerText);
                    }
                }

                // Synthetic mode extracts the outcome and its description. Full mode returns the
                // raw response text unchanged.
                if (messaggioSintetico)
                {
                    //Rimozione Header Soap
                    responseXML = Utility.XmlParser.GetXml_SEGMENT(responseXML, "soap:Envelope", false);
                    // Both flow types extract the same esitoDettaglioElaborazione segment.
                    if(tipoFlusso == TipoFlusso.MMG_ART59BIS)
                        responseXML = Utility.XmlParser.GetXml_SEGMENT(responseXML, "esitoDettaglioElaborazione", false);
                    else if(tipoFlusso==TipoFlusso.MMG_STILIVITA)
                        responseXML = Utility.XmlParser.GetXml_SEGMENT(responseXML, "esitoDettaglioElaborazione", false);

                    XmlDocument oDoc = new XmlDocument();
                    string esitoElab = Utility.XmlParser.GetXml_SEGMENT(responseXML, "<esitoElaborazione>", false);
                    oDoc.LoadXml(esitoElab);
                    esitoElab = oDoc.InnerText;

                    string note = Utility.XmlParser.GetXml_SEGMENT(responseXML, "<descrizioneEsito>", false);
                    oDoc.LoadXml(note);
                    note = oDoc.InnerText;


                    // The comparison is done in lower case, so POSITIVO and positivo both count as
                    // positive. Any other outcome gets the help referral appended after a newline.
                    if (esitoElab.ToLower() != "positivo")
                    {
                        note = note + Environment.NewLine + "Per ulteriori informazioni relative al codice di errore, consultare il portale di assistenza www.sistemats.it";
                    }

                    strRequest = note;
                }
                else
                {
                    // Full mode returns the response as received, including the SOAP envelope.
                    strRequest = responseXML;
                }
                return strRequest;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Full mode throws a new exception whose message is "Codice di errore: " plus the
                // original message. Synthetic mode swallows the error and returns a fixed generic
                // message, so its callers never see the cause.
                if (!messaggioSintetico)
                {
                    throw new Exception("Codice di errore: " + ex.Message);
                }
                else
                {
                    strRequest = "Si e' verificato un errore inatteso." + Environment.NewLine + "Per ulteriori informazioni relative al codice di errore, consultare il portale di assistenza www.sistemats.it";
                    return strRequest;
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sends an HL7 message to a registry service and returns the decoded response text. It
        /// picks the client certificate, logs the request, calls CallSoapService unless a forced
        /// exchange file supplies the response, and logs the response. For the assisted-persons
        /// service it can truncate the result to a configured maximum number of records. Errors are
        /// logged, with the HTTP code when CallSoapService supplies one, and rethrown.
        /// </summary>
        public string AnagraficheService(string cfMedico, string url, string servicename, string messageId, int timeout, string message_hl7, string ProxyServer, string ProxyUsername, string ProxyPassword)
        {

            X509Certificate2 usedCert = null;

            try
            {
                try
                {
                    // When the NORLEBEX_MMG_SPECIFIC_USE_MEDICAL_CERT property is TRUE
                    // (case-insensitive), a per-physician .p12 file named after the tax code is
                    // loaded from the base directory. Any failure there, such as a missing file,
                    // is swallowed.
                    string forSpecificMedicalCert = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("NORLEBEX_MMG_SPECIFIC_USE_MEDICAL_CERT", "NORLEBEX");
                    if (!string.IsNullOrEmpty(forSpecificMedicalCert) && forSpecificMedicalCert.ToUpper().Equals("TRUE"))
                    {
                        string physicianCertPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Certificato-" + cfMedico + ".p12");
                        usedCert = new X509Certificate2(physicianCertPath, @"<CERTIFICATE_PASSWORD>");
                    }
                    else
                    {
                        usedCert = Main.CertificatoDiAutenticazione;
                    }
                }
                catch (Exception)
                { }
            }
            finally
            {
                // Whether the property is off, loading failed or an exception was swallowed,
                // usedCert ends up as the shared authentication certificate when nothing else was
                // loaded.
                if (usedCert == null)
                {
                    usedCert = Main.CertificatoDiAutenticazione;
                }
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // AppendLine adds Environment.NewLine, so the request body ends with a line break
            // before CallSoapService writes it.
            sb.AppendLine(message_hl7);
            string request = sb.ToString();

            // The logged form wraps the request in an element named after the service; only the
            // unwrapped request is sent.
            string body = "<" + servicename + ">" + request + "</" + servicename + ">";
            WriteLog(cfMedico, "chiamataAnagrafeWS", body);
            try
            {
                // A forced exchange file for SRTSExt and this service name replaces the network
                // call entirely; its text then goes through the same decoding and truncation.
                string xmlresult = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("SRTSExt", servicename, true);
                if (string.IsNullOrEmpty(xmlresult))
                {
                    // With methodAndAction false the body is sent as application/soap+xml. With
                    // debuglog false, the request is not written to the debug log, although
                    // CallSoapService still logs the response.
                    xmlresult = CallSoapService(usedCert, request, url, timeout, servicename, ProxyServer, ProxyUsername, ProxyPassword, false, false);
                }
                // HtmlDecode turns entity-escaped markup back into raw text. The following Replace
                // then changes carriage-return character references into line-feed references.
                xmlresult = System.Web.HttpUtility.HtmlDecode(xmlresult);                
                xmlresult = xmlresult.Replace("&#xD;", "&#10;");
                
                body = "<" + servicename + "Result>" + xmlresult + "</" + servicename + "Result>";
                WriteLog(cfMedico, "resultAnagrafeWS", body);

                try
                {
                    // For a service whose name contains anagrafeassistiticcservice
                    // (case-insensitive), with a positive maximum set in the registry, the number
                    // of <tessSanitaria> openings is counted. When the count exceeds the maximum,
                    // the text is cut just after the opening tag of the Nth occurrence and a
                    // closing RISULTATO_ANAGRAFE_CCandCS tag is appended. Example: maximum 2 and 5
                    // occurrences keep text up to and including the second <tessSanitaria>. A
                    // non-numeric maximum makes int.Parse throw.
                    string maxResString = GetReg("NORLEBEX_MMG_ANAGRAFICHE_MAX_RESULT_NUMBER");
                    if (servicename.ToLower().Contains("anagrafeassistiticcservice") && !string.IsNullOrEmpty(maxResString))
                    {
                        int numberMax = int.Parse(maxResString);
                        if (numberMax > 0)
                        {
                            int occurrences = System.Text.RegularExpressions.Regex.Matches(xmlresult, "<tessSanitaria>").Count;
                            if (occurrences > numberMax)
                            {
                                int occ_count = 0;
                                int lastIndex = 0;
                                while (occ_count < numberMax)
                                {
                                    lastIndex = xmlresult.IndexOf("<tessSanitaria>", lastIndex);
                                    lastIndex += "<tessSanitaria>".Length;
                                    occ_count++;
                                }

                                xmlresult = xmlresult.Substring(0, lastIndex) + "</RISULTATO_ANAGRAFE_CCandCS>";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A truncation error is logged and rethrown; the outer catch below then writes
                    // it to the registry log as an error as well.
                    log.Error(ex);
                    throw ex;
                }



                return xmlresult;

            }
            catch (System.Web.HttpException x)
            {
                // CallSoapService raises HttpException when the server answered with an error. Its
                // status code and fault text are logged as an HttpException element, and the
                // exception is rethrown unchanged.
                body = "<HttpException HttpCode=" + x.GetHttpCode().ToString() + ">" + x.Message + "</HttpException>";
                WriteLog(cfMedico, "errore", body);
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with its message only and rethrown unchanged.
                body = "<Exception>" + ex.Message + "</Exception>";
                WriteLog(cfMedico, "errore", body);
                throw;
            }

        }

        /// <summary>
        /// Writes one entry to the registry log. The log4net thread context property
        /// ApplicationMessage is set to the tax code and operation joined by '|'. The log file is
        /// registered with LoggerManager on every call, and the given SOAP text is logged at Info
        /// level.
        /// </summary>
        private void WriteLog(string cfMedico, string operazione, string soap)
        {
            string body = cfMedico + "|" + operazione;

            ((log4net.Util.ContextPropertiesBase)log4net.ThreadContext.Properties)["ApplicationMessage"] = body;
            // The log file is LogAnagraficheNORLEBEX.xml inside the SRTSExt folder under the
            // application base directory.
            string logFile = System.IO.Path.Combine(System.IO.Path.Combine
                (AppDomain.CurrentDomain.BaseDirectory, "SRTSExt"), "LogAnagraficheNORLEBEX.xml");
            LoggerManager.AddToLogger("SRTSExt", new System.IO.FileInfo(logFile));
            log4net.ILog xml_log1 = log4net.LogManager.GetLogger("SRTSExt", "LogAnagraficheNORLEBEX");
            xml_log1.Info(soap);
        }

        /// <summary>
        /// Posts a raw SOAP body over HTTPS with a client certificate and returns the response
        /// text. Status 200 and 202 return the body. An HTTP error response becomes an
        /// HttpException carrying the status code and, when a SOAP fault is present, its
        /// faultstring. A failure with no response becomes a plain Exception with the transport
        /// message. The response is always written to the debug log under the operation name.
        /// </summary>
        private string CallSoapService(X509Certificate certificate, string body, string url, int timeout, string soapactionfolder, string proxyServer, string proxyUsername, string proxyPassword, bool methodAndAction, bool debuglog)
        {

            // The operation name used for logging is the part after the last '/', so "a/b/Op"
            // gives "Op"; a value without '/' is used whole.
            string operation = soapactionfolder;
            if (soapactionfolder.Contains("/"))
                operation = soapactionfolder.Substring(soapactionfolder.LastIndexOf("/") + 1);

            // This sets the same process-wide certificate callback and TLS list as the other
            // service calls.
            ServicePointManager.ServerCertificateValidationCallback = delegate(object s, X509Certificate cert, X509Chain chain,
                                                                          System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            };

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            // KeepAlive false closes the connection after each call instead of reusing it.
            webRequest.KeepAlive = false;
            // The timeout is in milliseconds; callers pass either the registry value or a fixed
            // 60000.
            webRequest.Timeout = timeout;

            webRequest.Method = "POST";

            // methodAndAction selects the SOAP 1.1 content type, text/xml; otherwise the SOAP 1.2
            // type, application/soap+xml, is used. In both cases the SOAPAction header carries
            // soapactionfolder in full.
            if (methodAndAction)
            {
                webRequest.ContentType = "text/xml; charset=UTF-8";
            }
            else
            {
                webRequest.ContentType = "application/soap+xml; charset=UTF-8";
            }
            webRequest.Headers.Add("SOAPAction", soapactionfolder);


            webRequest.ClientCertificates.Add(certificate);
            // The proxy is set on this request only; a null proxy from GetProxy means the request
            // goes out without a proxy.
            webRequest.Proxy = GetProxy(proxyServer, proxyUsername, proxyPassword);

            // GetRequestStream opens the connection before the try. Connection failures at this
            // point therefore propagate as a raw WebException, without the HttpException
            // conversion below.
            Stream requestStream = webRequest.GetRequestStream();

            // With debuglog set, the request text, framed by marker lines and the SOAPAction, goes
            // to the debug request log under the operation name.
            if (debuglog)
            {
                string s = "IniBody";

                s += Environment.NewLine + "SOAPAction: " + soapactionfolder + Environment.NewLine;

                s += "*****SOAP Request*****";
                s += body;
                s += "*****End Soap Request*****";
                s += "FinBody";
                body = s;

                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(body, "SRTSExt", operation, "auto", false);
            }

            // StreamWriter on a stream writes UTF-8 without a byte-order mark, and WriteLine adds
            // a trailing newline after the body.
            using (StreamWriter soapwriter = new StreamWriter(requestStream))
            {
                soapwriter.WriteLine(body);
                soapwriter.Close();
            }

            try
            {
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {

                    // The request stream is closed quietly on every exit path; errors while
                    // closing are ignored.
                    try { if (requestStream != null) requestStream.Close(); }
                    catch { }

                    //Response can't be null
                    if (webResponse == null)
                        throw new Exception("Stream di risposta nullo");

                    // Only 200 and 202 are accepted. Other success codes such as 204 throw with
                    // the status description.
                    if (webResponse.StatusCode != HttpStatusCode.OK && webResponse.StatusCode != HttpStatusCode.Accepted)
                        throw new Exception(webResponse.StatusDescription);

                    using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                    {
                        //Reading ws response
                        string cmdText = sr.ReadToEnd();

                        //Only for debug purpose
                        DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(cmdText, "SRTSExt", operation, "auto", false);

                        //Returning for further use
                        return cmdText;
                    }
                }
            }
            catch (WebException we)
            {
                try { if (requestStream != null) requestStream.Close(); }
                catch { }
                // No response object means nothing came back from the server (for example a
                // timeout or a failed connection), so only the exception message is rethrown.
                if (we.Response == null)
                    throw new Exception(we.Message);

                using (WebResponse exceptionResponse = we.Response)
                {
                    string response = null;

                    using (Stream eStream = exceptionResponse.GetResponseStream())
                    {
                        StreamReader reader = new StreamReader(eStream);
                        response = reader.ReadToEnd();
                    }

                    // Reads the HTTP status from the error response, which then becomes the
                    // HttpException code.
                    HttpWebResponse r = (HttpWebResponse)exceptionResponse;
                    if (r == null)
                        throw new Exception(response);

                    HttpStatusCode code = r.StatusCode;

                    // The Fault element is found by local name, so any namespace prefix matches.
                    // When it is found, the exception text becomes only its faultstring; otherwise
                    // the whole response body is used.
                    if (response.Contains("soap:Fault"))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.LoadXml(response);
                        System.Xml.XmlNode n = xDoc.DocumentElement.SelectSingleNode("//*[local-name()='Fault']");
                        if (n != null)
                        {
                            response = n.SelectSingleNode("faultstring").InnerText;
                        }                        
                    }

                    // HttpException carries the status code to AnagraficheService, which logs it
                    // separately from other errors.
                    throw new HttpException((int)code, response);
                }
            }
            catch (Exception)
            {
                // Any other failure, including ones thrown above in the try block, closes the
                // request stream and is rethrown unchanged.
                try { if (requestStream != null) requestStream.Close(); }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Reads a string value from a fixed subkey under HKEY_LOCAL_MACHINE, opened read-only. A
        /// missing key or value gives an empty string, which every caller treats as "use the
        /// built-in default". Non-string values are returned through ToString.
        /// </summary>
        private string GetReg(string key)
        {
            Microsoft.Win32.RegistryKey LocalMachine = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey rkNew = LocalMachine.OpenSubKey("Software\\DEDALUS\\SRTSExt", false);
            if (rkNew != null)
            {
                object ret = rkNew.GetValue(key);

                return (ret == null) ? string.Empty : ret.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns null when no proxy server is given, which callers use as "no proxy".
        /// </summary>
        private static System.Net.WebProxy GetProxy(string proxyServer, string proxyUsername, string proxyPassword)
        {

            System.Net.WebProxy wpSecurity = null;
            if (!string.IsNullOrEmpty(proxyServer))
            {
                // The second argument turns on BypassOnLocal, so local addresses skip the proxy.
                // Credentials are set only when both username and password are non-empty;
                // otherwise the default network credentials of the current user are used.
                wpSecurity = new System.Net.WebProxy(proxyServer, true);
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword))
                {
                    wpSecurity.Credentials = new System.Net.NetworkCredential(proxyUsername, proxyPassword);
                }
                else
                {
                    wpSecurity.UseDefaultCredentials = true;
                }
            }

            return wpSecurity;
        }

        /// <summary>
        /// The registry value TimeOut is in seconds. Example: "30" gives 30000 ms. An empty value,
        /// "0" or a non-numeric value gives the default of 120000 ms.
        /// </summary>
        private int GetTimeout()
        {
            string s = GetReg("TimeOut");
            if (!string.IsNullOrEmpty(s) && s!= "0" && Utility.GenericUtils.IsNumeric(s))
            {
                return (Convert.ToInt32(s) * 1000);
            }
            else
                return 120000; // 2 minuti

        }
        #endregion
    }
}
