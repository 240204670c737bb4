/*
 * Turns XML parameter strings sent by a COM host into calls to six remote web services, and
 * returns each outcome as a small XML document rooted at a Result element. Each of the six
 * operations follows the same path. It logs the request with password and pinCode masked, runs
 * verificaDati, and reads the Parameters element. It then fills a request object and points a
 * generated SOAP client, or for metadata a raw HttpWebRequest, at a registry-configured or default
 * URL. Finally it maps the reply's Esito and error list into Esito, erroreOp and erroreOpSiFse
 * elements. Failures become the same Result shape through GetGenericErrorXml and SvRAKgACH, which
 * may also lock the stored password for the IdUtenteMw set earlier in the call. The logger and the
 * TraceExtension request/response capture are static shared state: verificaDati resets the
 * capture, and the finally blocks of the generated-client methods log whatever it then holds.
 */
using System; using System.Collections.Generic; using System.Globalization; using System.IO; using System.Net; using System.Net.Security; using System.Reflection; using System.Runtime.InteropServices; using System.Text; using System.Text.RegularExpressions;
using System.Web; using System.Windows.Forms; using System.Xml; using log4net; using Microsoft.Win32; using TraceExtension; using String = System.String;
using DAO;
using DAO.Millewin;

using FSEINI.fseComunicazioneConsensi;
using FSEINI.fseRecuperoDocumento;
using FSEINI.fseRecuperoInformativa;
using FSEINI.fseRicercaDocumenti;
using FSEINI.fseStatoConsensi;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Log;
using Millewin.Contract;
using FseGateway;

namespace FSEINI
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (IFseDocumentService))]
    [ComVisible(true)]
    [ProgId("FSEINICom")]
    public partial class Core : IFseDocumentService
    {
        /// <summary>
        /// Static, so every Core instance writes through the same log4net logger; each constructor
        /// call assigns it again with the same named logger.
        /// </summary>
        private static ILog logger ;
        private string _idUtenteMw;
        /// <summary>
        /// Assigned from the idUtenteMw request element near the start of every service operation,
        /// after passing through esa2string. GetGenericErrorXml hands this value to
        /// EncryptedCredentialsWrapper.LockPassword, so it must be set before any path that can
        /// reach that method; until then it holds the empty string set by the constructor.
        /// </summary>
        public string IdUtenteMw { get => _idUtenteMw;
            set => _idUtenteMw = value.esa2string(); }
        /// <summary>
        /// Registers a log file under the application base directory, in Log\FseIni.log, under the
        /// name "FseClient", and only then asks LogManager for the logger by that same name.
        /// Reversing the two steps would look up the logger before the file is attached.
        /// </summary>
        public Core()
        {
            _idUtenteMw = string.Empty;
             string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "FseIni.log");

            LoggerManager.AddToLogger("FseClient", new FileInfo(path));
            logger = LogManager.GetLogger("FseClient", "FseClient");
        }
        
        
        /// <summary>
        /// Shows the given text in a modal message box and does nothing else; the calling thread
        /// stays blocked until the box is closed.
        /// </summary>
        public void Init(String input)
        {
            MessageBox.Show(input);
        }

        /// <summary>
        /// Fetches an information document and its forms from the remote service and writes both as
        /// files at paths named in the request. It returns a Result document with Esito,
        /// idInformativa, erroreOp, erroreOpSiFse and the serialized reply. The outer try has only
        /// a finally, so exceptions thrown before the inner try reach the caller after the trace
        /// logging runs. Examples are a bad URL or proxy address.
        /// </summary>
        public String RecuperoInformativa(string xmlRequest)
        {
            String stack = "Core.RecuperoInformativa";
            // MaskCredentials replaces only the password and pinCode element contents, so the rest
            // of the request, including proxy settings, appears in the debug log as sent.
            logger.Debug(stack + ".Request: " + MaskCredentials(xmlRequest));
            //verifica username-pwd-xml
            String erroreWs = verificaDati(xmlRequest, stack);
            // A non-empty value is already a complete Result document with Esito "MWIN". It is
            // returned unchanged, before any parsing below or the finally block is reached.
            if (!string.IsNullOrEmpty(erroreWs)) return erroreWs;
            
            // The request is parsed a second time here, after verificaDati. The indexer reads
            // below sit outside any try, so a missing required element throws a
            // NullReferenceException straight to the COM caller.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            String usernameMW = xmlNode["username"].InnerText;
            String password = xmlNode["password"].InnerText;
            String pinCode = xmlNode["pinCode"].InnerText;
            String identificativoOrganizzazione = xmlNode["identificativoOrganizzazione"].InnerText;
            string identificativoInformativa = xmlNode["idInformativa"].InnerText;
            string nomeInformativa = xmlNode["nomeInformativa"].InnerText;
            string nomeModulistica = xmlNode["nomeModulistica"].InnerText;
            var webProxy = xmlNode["proxyUri"].InnerText;
            var proxyUser = xmlNode["proxyUsr"].InnerText;
            var proxyPwd = xmlNode["proxyPwd"].InnerText;

            this.IdUtenteMw = xmlNode["idUtenteMw"].InnerText;
            // idNosologico is the only optional element here; the null-conditional leaves it null
            // when the element is absent instead of throwing.
            var idNosologico = xmlNode["idNosologico"]?.InnerText;

            var recuperoInformativaRequest = new RecuperoInformativaRichiesta();
            try
            {
                recuperoInformativaRequest.IdentificativoUtente = usernameMW;
                recuperoInformativaRequest.pinCode = pinCode;
                recuperoInformativaRequest.IdentificativoOrganizzazione = identificativoOrganizzazione;
                recuperoInformativaRequest.RuoloUtente = WebserviceSettings.RuoloUtente;
                recuperoInformativaRequest.TipoAttivita = WebserviceSettings.TipoAttivita;
                recuperoInformativaRequest.IdentificativoInformativa = identificativoInformativa;

                // The single option pairs the configured TipoIdentificativo key with idNosologico,
                // and it is sent only when that value is not blank. Otherwise OpzioniRequest stays
                // unset.
                if (!string.IsNullOrWhiteSpace(idNosologico))
                {
                    var tipoId = WebserviceSettings.TipoIdentificativo;
                    var valoreId = idNosologico;
                    recuperoInformativaRequest.OpzioniRequest = new[]
                    {
                        new FSEINI.fseRecuperoInformativa.opzioniType() {chiave = tipoId, valore = valoreId}
                    };
                }

                // Both settings are process-wide in ServicePointManager and affect every later
                // HTTP call in the host process. Certificates are accepted only when there are no
                // SSL policy errors, and only TLS 1.2 is offered.
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                var fseRecuperoInformativa = new FSEINI.fseRecuperoInformativa.fseRecuperoInformativa();

                // A value stored under the service's registry key takes precedence.
                // ReadValueRegistry returns an empty string when the key or value is missing,
                // which selects the default URI from WebserviceSettings.
                String url = ReadValueRegistry(WebserviceSettings.KeyFseRecuperoInformativa);
                if (String.IsNullOrEmpty(url))
                {
                    url = WebserviceSettings.fseRecuperoInformativaUri;
                }

                fseRecuperoInformativa.Url = url;
                // Timeout is in milliseconds, so the call gives up after 30 seconds. The consent
                // calls below use 10 seconds.
                fseRecuperoInformativa.Timeout = 30000;


                logger.Debug(stack + ".URL: " + url);

                // The username and password from the request become the service credentials for
                // Basic authentication against the final URL; new Uri throws for a malformed URL.
                NetworkCredential netCred = new NetworkCredential(usernameMW, password);
                Uri uri = new Uri(fseRecuperoInformativa.Url);
                ICredentials credentials = netCred.GetCredential(uri, "Basic");
                fseRecuperoInformativa.Credentials = credentials;
                fseRecuperoInformativa.PreAuthenticate = true;

                // A proxy is configured only when proxyUri is non-empty, and then always with the
                // proxyUsr and proxyPwd values, even if those are empty.
                if (!String.IsNullOrEmpty(webProxy))
                {
                    var proxy = new WebProxy();
                    proxy.Address = new Uri(webProxy);
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPwd);
                    fseRecuperoInformativa.Proxy = proxy;
                }
                string stached_data = string.Empty;
                
                try
                {
                        RecuperoInformativaRicevuta recuperoInformativaResponse;
                        // When GetForcedExchangeFile returns non-blank text, that text is
                        // deserialized as the reply, and neither the web service nor the request
                        // and response debug logging runs. Otherwise the request is logged, sent,
                        // and the reply logged.
                        stached_data = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(WebserviceSettings.ForcedExchangeFilePa, WebserviceSettings.ForcedExchangeFileAction, true, TransactionSteps.IPCRESPONSE);
                        if (string.IsNullOrWhiteSpace(stached_data))
                            {
                                ManagerProxy.getInstance().DebugLogManager.LogRequest(recuperoInformativaRequest.Serialize(), LogConstants.IPCCODATTIVITA, "fseRecuperoInformativa.recuperoInformativa", WebserviceSettings.KeyFseRecuperoInformativa);
                                logger.Debug(stack + ".WS request");
                                recuperoInformativaResponse = fseRecuperoInformativa.recuperoInformativa(recuperoInformativaRequest);
                                logger.Debug(stack + ".WS response");
                                ManagerProxy.getInstance().DebugLogManager.LogResponse(recuperoInformativaResponse.Serialize(), LogConstants.IPCCODATTIVITA, "fseRecuperoInformativa.recuperoInformativa", WebserviceSettings.KeyFseRecuperoInformativa);
                                
                            }
                            else
                                recuperoInformativaResponse = stached_data.Deserialize<RecuperoInformativaRicevuta>();
                        
                    XmlDocument responseDocument = new XmlDocument();
                    XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                    responseDocument.AppendChild(node);

                    XmlNode parentNode = responseDocument.CreateElement("Result");

                    // Esito drives every branch below. Only "OK", "KO" and "Warning" are expected;
                    // any other value ends up as a message in erroreOpSiFse.
                    var esitoRecupero = recuperoInformativaResponse.Esito;
                    string erroreOp = string.Empty;
                    string erroreOpSiFse = string.Empty;
                    string idInformativa = string.Empty;
                    // Files are replaced on both "OK" and "KO". File.Delete does not throw when a
                    // file is absent. If the reply carries no Informativa or Modulistica bytes,
                    // WriteAllBytes throws and the inner catch turns that into an error document.
                    if (esitoRecupero == "OK" || esitoRecupero == "KO")
                    {
                        File.Delete(nomeInformativa);
                        File.Delete(nomeModulistica);
                        File.WriteAllBytes(nomeInformativa, recuperoInformativaResponse.Informativa);
                        File.WriteAllBytes(nomeModulistica, recuperoInformativaResponse.Modulistica);
                        idInformativa = recuperoInformativaResponse.IdentificativoInformativa;
                    }

                    // For "KO" each error except code "TV1" is formatted and the results are
                    // joined with newlines. For example, errors (X1, "a") and (TV1, "b") give
                    // "a<br>Cod. X1<br>". A null ElencoErrori leaves erroreOp empty.
                    if (esitoRecupero == "KO" && recuperoInformativaResponse.ElencoErrori != null)
                    {
                        foreach (var errore in recuperoInformativaResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOp = erroreOp + (string.IsNullOrEmpty(erroreOp) ? string.Empty : "\n") + formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }

                    // "Warning" errors use the same filtering and joining but go to erroreOpSiFse,
                    // so a caller can tell a failure from a warning by which element is filled.
                    if (esitoRecupero == "Warning" && recuperoInformativaResponse.ElencoErrori != null)
                    {
                        foreach (var errore in recuperoInformativaResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOpSiFse = erroreOpSiFse + (string.IsNullOrEmpty(erroreOpSiFse) ? string.Empty : "\n") +
                                              formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }
                    

                    // Any Esito outside the three known values, including null, replaces
                    // erroreOpSiFse with a fixed prefix followed by that value.
                    if (esitoRecupero != "OK" && esitoRecupero != "KO" && esitoRecupero != "Warning")
                    {
                        erroreOpSiFse = "Esito comunicazione consenso: " + esitoRecupero;
                    }

                    // Element order in Result is Esito, idInformativa, erroreOp, erroreOpSiFse,
                    // Response; the host reads these elements by name from the returned XML.
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", recuperoInformativaResponse.Esito));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "idInformativa", idInformativa));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOp", erroreOp));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOpSiFse", erroreOpSiFse));
                    // CreateXmlNode sets InnerText, so the serialized reply is stored as escaped
                    // text inside Response, not as child elements; a reader has to parse that text
                    // again.
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Response", recuperoInformativaResponse.Serialize()));
                    responseDocument.AppendChild(parentNode);
                    logger.Debug(stack + ".Response: " + responseDocument.InnerXml);
                    return responseDocument.InnerXml;
                }
                catch (Exception ex)
                {
                    // The exception itself is serialized into the response debug log before the
                    // generic error document is built. GetGenericErrorXml needs a non-null
                    // message, hence the check.
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Serialize(), LogConstants.IPCCODATTIVITA, "fseRecuperoInformativa.recuperoInformativa", WebserviceSettings.KeyFseRecuperoInformativa);
                    logger.Error(stack + ".Exception: ", ex);
                    if (ex.Message != null)
                    {
                        logger.Error(ex.Message);
                        return GetGenericErrorXml(ex.Message);
                    }
                    return "";
                }
            }
            finally
            {
                // Runs on every exit from the outer try, including after the catch above. It logs
                // whatever TraceExtension captured under the Extraction key, which verificaDati
                // reset at the start of this call. GetCurrentMethod().Name yields this method's
                // own name as the log label.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, LogConstants.IPCCODATTIVITA, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseRecuperoInformativaExtraction);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, LogConstants.IPCCODATTIVITA, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseRecuperoInformativaExtraction);
            }
        }
        
        /// <summary>
        /// Sends the patient's consent values, up to three of them, together with the
        /// information-document id, and returns Esito, erroreOp, erroreOpSiFse and the serialized
        /// reply. Unlike the other generated-client methods, the outer try has its own catch.
        /// Exceptions thrown before the inner try therefore become a fixed generic error document
        /// instead of reaching the caller.
        /// </summary>
        public String ComunicazioneConsensi(string xmlRequest)
        {
            // verificaDati compares this exact string, without the final "i", to decide that
            // tesseraSanitaria is required. Changing one without the other silently drops that
            // check.
            String stack = "Core.ComunicazioneConsens";
            logger.Debug(stack + ".Request: " + MaskCredentials(xmlRequest));
            //verifica username-pwd-xml
            String erroreWs = verificaDati(xmlRequest, stack);
            if (!string.IsNullOrEmpty(erroreWs)) return erroreWs;
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            String usernameMW = xmlNode["username"].InnerText;
            String password = xmlNode["password"].InnerText;
            String pinCode = xmlNode["pinCode"].InnerText;
            String identificativoOrganizzazione = xmlNode["identificativoOrganizzazione"].InnerText;
            string tesseraSanitaria = xmlNode["tesseraSanitaria"].InnerText;
            // The value is discarded; the read's only effect is that a missing
            // codiceSoggettoOperante element throws here.
            _ = xmlNode["codiceSoggettoOperante"].InnerText;

            string consensoFse = xmlNode["consensoFse"].InnerText;
            string dataConsenso = xmlNode["dataConsenso"].InnerText;
            string consensoDossier = xmlNode["consensoDossier"].InnerText;
            string dataRevocaFse = xmlNode["dataRevocaFse"].InnerText;
            string consensoApp = xmlNode["consensoApp"].InnerText;
            string dataConsensoDossier = xmlNode["dataConsensoDossier"].InnerText;
            string idInformativa = xmlNode["idInformativa"].InnerText;
            var webProxy = xmlNode["proxyUri"].InnerText;
            var proxyUser = xmlNode["proxyUsr"].InnerText;
            var proxyPwd = xmlNode["proxyPwd"].InnerText;

            this.IdUtenteMw = xmlNode["idUtenteMw"].InnerText;

            // Both identifiers are optional and default to the empty string, so the code below can
            // treat absent and empty alike.
            string IdentificativoAssistitoConsenso = xmlNode["IdentificativoAssistitoConsenso"]?.InnerText ?? string.Empty;
            string IdentificativoGenitoreConsenso = xmlNode["IdentificativoGenitoreConsenso"]?.InnerText ?? string.Empty;

            // A value in the exact round-trip format with seven fraction digits and an offset is
            // parsed into machine local time, moved back one minute, and rewritten without
            // fractions, followed by a literal Z. For example, a time part of
            // T10:30:00.0000000+01:00 on a machine at UTC+1 becomes T10:29:00Z. Values in any
            // other format pass through unchanged.
            dataConsenso = (DateTime.TryParseExact(dataConsenso, "yyyy-MM-ddTHH:mm:ss.fffffffzzz", CultureInfo.InvariantCulture, DateTimeStyles.None, out var valueDate) ? valueDate.AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:ssZ") : dataConsenso);
            dataRevocaFse = (DateTime.TryParseExact(dataRevocaFse, "yyyy-MM-ddTHH:mm:ss.fffffffzzz", CultureInfo.InvariantCulture, DateTimeStyles.None, out var valueDate1) ? valueDate1.AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:ssZ") : dataRevocaFse);
            dataConsensoDossier = (DateTime.TryParseExact(dataConsensoDossier, "yyyy-MM-ddTHH:mm:ss.fffffffzzz", CultureInfo.InvariantCulture, DateTimeStyles.None, out var valueDate2) ? valueDate2.AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:ssZ") : dataConsensoDossier);


            var comunicazioneConsensiRequest = new ComunicazioneConsensiRichiesta();
            try
            {
                comunicazioneConsensiRequest.IdentificativoUtente = usernameMW;
                comunicazioneConsensiRequest.pinCode = pinCode;
                comunicazioneConsensiRequest.IdentificativoOrganizzazione = identificativoOrganizzazione;
                comunicazioneConsensiRequest.RuoloUtente = WebserviceSettings.RuoloUtente;
                comunicazioneConsensiRequest.ContestoOperativo = WebserviceSettings.ContestoOperativo;
                comunicazioneConsensiRequest.PresaInCarico = WebserviceSettings.PresaInCarico;
                comunicazioneConsensiRequest.TipoAttivita = WebserviceSettings.TipoAttivita;
                comunicazioneConsensiRequest.IdentificativoAssistitoConsenso = tesseraSanitaria;
                // Both parent fields get the same value: IdentificativoAssistitoConsenso when it
                // is not blank, otherwise IdentificativoGenitoreConsenso. Both may end up empty.
                comunicazioneConsensiRequest.IdentificativoGenitoreConsenso = string.IsNullOrWhiteSpace(IdentificativoAssistitoConsenso) ? IdentificativoGenitoreConsenso :IdentificativoAssistitoConsenso;
                comunicazioneConsensiRequest.IdentificativoAssistitoGenitoreTutore = string.IsNullOrWhiteSpace(IdentificativoAssistitoConsenso) ? IdentificativoGenitoreConsenso : IdentificativoAssistitoConsenso;
                // Builds zero, one or two options, each of tipo "GVT". With both values A and G
                // the list is (IdAssistitoConsenso, A) then (IdGenitoreTutoreOpzionale, G). With
                // only G it is a single (IdAssistitoConsenso, G). With neither, OpzioniRequest is
                // left unset.
                if (!string.IsNullOrWhiteSpace(IdentificativoAssistitoConsenso) || !string.IsNullOrWhiteSpace(IdentificativoGenitoreConsenso))
                {
                    List<FSEINI.fseComunicazioneConsensi.opzioniType> opzioni = new List<FSEINI.fseComunicazioneConsensi.opzioniType>();
                    if (!string.IsNullOrWhiteSpace(IdentificativoAssistitoConsenso))
                    {
                        var tipoId = WebserviceSettings.IdAssistitoConsenso;
                        var valoreId = IdentificativoAssistitoConsenso;
                        var tipo = "GVT";
                        opzioni.Add(new FSEINI.fseComunicazioneConsensi.opzioniType() { chiave = tipoId, valore = valoreId, tipo = tipo });
                    }
                    if (!string.IsNullOrWhiteSpace(IdentificativoGenitoreConsenso))
                    {
                        // The parent value takes over the IdAssistitoConsenso key when no
                        // assisted-person identifier was given, so that key is always present when
                        // any option is sent.
                        var tipoId = string.IsNullOrWhiteSpace(IdentificativoAssistitoConsenso) ? WebserviceSettings.IdAssistitoConsenso : WebserviceSettings.IdGenitoreTutoreOpzionale;
                        var valoreId = IdentificativoGenitoreConsenso;
                        var tipo = "GVT";
                        opzioni.Add(new FSEINI.fseComunicazioneConsensi.opzioniType() { chiave = tipoId, valore = valoreId, tipo = tipo });
                    }
                    comunicazioneConsensiRequest.OpzioniRequest = opzioni.ToArray();
                }

                // The array always has three slots. Slot 0 takes consensoFse dated by
                // dataConsenso. Slot 1 takes consensoDossier dated by dataRevocaFse. Slot 2 is
                // filled only when consensoApp is non-empty and otherwise stays null inside the
                // array sent to the service.
                FSEINI.fseComunicazioneConsensi.consensoType[] consensi = new FSEINI.fseComunicazioneConsensi.consensoType[3];
                var consFse = new FSEINI.fseComunicazioneConsensi.consensoType();
                consFse.CodiceConsenso = WebserviceSettings.CodConsensoFse;
                consFse.ValoreConsenso = consensoFse;
                consFse.Data = dataConsenso;
                consensi[0] = consFse;
                var consDossier = new FSEINI.fseComunicazioneConsensi.consensoType();
                consDossier.CodiceConsenso = WebserviceSettings.CodConsensoDossier;
                consDossier.ValoreConsenso = consensoDossier;
                consDossier.Data = dataRevocaFse;
                consensi[1] = consDossier;

                if (!String.IsNullOrEmpty(consensoApp))
                {
                    var consApp = new FSEINI.fseComunicazioneConsensi.consensoType();
                    consApp.CodiceConsenso = WebserviceSettings.CodConsensoApp;
                    consApp.ValoreConsenso = consensoApp;
                    // The app consent takes its date from dataConsensoDossier, after the same
                    // one-minute conversion applied above.
                    consApp.Data = dataConsensoDossier;
                    consensi[2] = consApp;
                }

                comunicazioneConsensiRequest.ListaConsensi = consensi;

                comunicazioneConsensiRequest.IdentificativoInformativa = idInformativa;

                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                var fseComunicazioneConsensi = new FSEINI.fseComunicazioneConsensi.fseComunicazioneConsensi();

                String url = ReadValueRegistry(WebserviceSettings.KeyFseComunicazioneConsensi);
                if (String.IsNullOrEmpty(url))
                {
                    url = WebserviceSettings.fseComunicazioneConsensiUri;
                }

                fseComunicazioneConsensi.Url = url;
                // Timeout is 10 seconds, a third of the document and information calls.
                fseComunicazioneConsensi.Timeout = 10000;

                logger.Debug(stack + ".URL: " + url);

                NetworkCredential netCred = new NetworkCredential(usernameMW, password);
                Uri uri = new Uri(fseComunicazioneConsensi.Url);
                ICredentials credentials = netCred.GetCredential(uri, "Basic");
                fseComunicazioneConsensi.Credentials = credentials;
                fseComunicazioneConsensi.PreAuthenticate = true;

                if (!String.IsNullOrEmpty(webProxy))
                {
                    var proxy = new WebProxy();
                    proxy.Address = new Uri(webProxy);
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPwd);
                    fseComunicazioneConsensi.Proxy = proxy;
                }

                string stached_data = string.Empty;
                try
                {
                    ComunicazioneConsensiRicevuta comunicazioneConsensiResponse;
                    // Same forced-exchange switch as in RecuperoInformativa: stored text replaces
                    // the live call and skips its request/response logging.
                    stached_data = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(WebserviceSettings.ForcedExchangeFilePa, WebserviceSettings.ForcedExchangeFileAction, true, TransactionSteps.IPCRESPONSE);
                    if (string.IsNullOrWhiteSpace(stached_data))
                    {
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(comunicazioneConsensiRequest.Serialize(), LogConstants.IPCCONSENSO, "fseComunicazioneConsensi.comunicazioneConsensi", WebserviceSettings.KeyFseComunicazioneConsensi);
                        logger.Debug(stack + ".WS request");
                        comunicazioneConsensiResponse = fseComunicazioneConsensi.comunicazioneConsensi(comunicazioneConsensiRequest);
                        logger.Debug(stack + ".WS response");
                        ManagerProxy.getInstance().DebugLogManager.LogResponse(comunicazioneConsensiResponse.Serialize(), LogConstants.IPCCONSENSO, "fseComunicazioneConsensi.comunicazioneConsensi", WebserviceSettings.KeyFseComunicazioneConsensi);
                    }
                    else
                        comunicazioneConsensiResponse = stached_data.Deserialize<ComunicazioneConsensiRicevuta>();
                    
                    
                    String erroreOp = string.Empty;
                    String erroreAss = string.Empty;
                    XmlDocument responseDocument = new XmlDocument();
                    XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                    responseDocument.AppendChild(node);

                    XmlNode parentNode = responseDocument.CreateElement("Result");
                    // "KO" errors, except "TV1", go to erroreOp and "Warning" errors to erroreAss,
                    // which is written out as erroreOpSiFse. Both are joined with newlines through
                    // formatError.
                    if (comunicazioneConsensiResponse.Esito == "KO" && comunicazioneConsensiResponse.ElencoErrori != null)
                    {
                        foreach (var errore in comunicazioneConsensiResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOp = erroreOp + (string.IsNullOrEmpty(erroreOp) ? string.Empty : "\n") + formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }

                    if (comunicazioneConsensiResponse.Esito == "Warning" && comunicazioneConsensiResponse.ElencoErrori != null)
                    {
                        foreach (var errore in comunicazioneConsensiResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreAss = erroreAss + (string.IsNullOrEmpty(erroreAss) ? string.Empty : "\n") +
                                            formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }

                    // Unknown Esito values, including null, overwrite erroreAss with the fixed
                    // prefix plus the value.
                    if (comunicazioneConsensiResponse.Esito != "OK" && comunicazioneConsensiResponse.Esito != "KO" && comunicazioneConsensiResponse.Esito != "Warning")
                    {
                        erroreAss = "Esito comunicazione consenso: " + comunicazioneConsensiResponse.Esito;
                    }

                    // This Result has no idInformativa element; order is Esito, erroreOp,
                    // erroreOpSiFse, Response.
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", comunicazioneConsensiResponse.Esito));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOp", erroreOp));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOpSiFse", erroreAss));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Response", comunicazioneConsensiResponse.Serialize()));
                    responseDocument.AppendChild(parentNode);

                    logger.Debug(stack + ".Response: " + responseDocument.InnerXml);
                    return responseDocument.InnerXml;
                }
                catch (Exception ex)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Serialize(), LogConstants.IPCCONSENSO, "fseComunicazioneConsensi.comunicazioneConsensi", WebserviceSettings.KeyFseComunicazioneConsensi);
                    logger.Error(stack + ".Exception: ", ex);
                    if (ex.Message != null)
                    {
                        logger.Error(ex.Message);
                        return GetGenericErrorXml(ex.Message);
                    }
                    return "";
                }
            }
            catch(Exception ex)
            {
                ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Serialize(), LogConstants.IPCCONSENSO, "fseComunicazioneConsensi.comunicazioneConsensi", WebserviceSettings.KeyFseComunicazioneConsensi);
                logger.Error(stack + ".Exception: ", ex);
                if (ex.Message != null)
                {
                    logger.Error(ex.Message);
                    return GetGenericErrorXml("Errore di sistema. ");
                }
                return "";
            }
            finally
            {
                // Logs the TraceExtension capture for this call under the consent Extraction key,
                // on every exit from the outer try.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, LogConstants.IPCCONSENSO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseComunicazioneConsensiExtraction);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, LogConstants.IPCCONSENSO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseComunicazioneConsensiExtraction);
            }
        }


        /// <summary>
        /// Queries the current consent state for a patient. It returns the consents that carry a
        /// date, the current information-document id, and the usual Esito and error elements.
        /// Exceptions raised before the inner try reach the caller after the finally block runs.
        /// </summary>
        public String StatoConsensi(string xmlRequest)
        {
            String stack = "Core.StatoConsensi";
            logger.Debug(stack + ".Request: " + MaskCredentials(xmlRequest));
            //verifica username-pwd-xml
            String erroreWs = verificaDati(xmlRequest, stack);
            if (!string.IsNullOrEmpty(erroreWs)) return erroreWs;
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            String usernameMW = xmlNode["username"].InnerText;
            String password = xmlNode["password"].InnerText;
            String pinCode = xmlNode["pinCode"].InnerText;
            String identificativoOrganizzazione = xmlNode["identificativoOrganizzazione"].InnerText;
            string tesseraSanitaria = xmlNode["tesseraSanitaria"].InnerText;
            // Unlike idNosologico, this element is required: reading it throws when it is absent,
            // even if idNosologico is supplied.
            string IdentificativoAssistitoGenitoreTutoreObbligatorio = xmlNode["IdentificativoAssistitoGenitoreTutoreObbligatorio"].InnerText;
            var webProxy = xmlNode["proxyUri"].InnerText;
            var proxyUser = xmlNode["proxyUsr"].InnerText;
            var proxyPwd = xmlNode["proxyPwd"].InnerText;

            this.IdUtenteMw = xmlNode["idUtenteMw"].InnerText;
            var idNosologico = xmlNode["idNosologico"]?.InnerText;


            var statoConsensiRequest = new StatoConsensiRichiesta();
            try
            {
                statoConsensiRequest.IdentificativoUtente = usernameMW;
                statoConsensiRequest.pinCode = pinCode;
                statoConsensiRequest.IdentificativoOrganizzazione = identificativoOrganizzazione;
                statoConsensiRequest.RuoloUtente = WebserviceSettings.RuoloUtente;
                statoConsensiRequest.PresaInCarico = WebserviceSettings.PresaInCarico;
                statoConsensiRequest.TipoAttivita = WebserviceSettings.TipoAttivita;
                // A non-blank idNosologico takes precedence over
                // IdentificativoAssistitoGenitoreTutoreObbligatorio as the parent/guardian
                // identifier; tesseraSanitaria is always the assisted-person identifier.
                statoConsensiRequest.IdentificativoAssistitoGenitoreTutore =
                    String.IsNullOrWhiteSpace(idNosologico)
                        ? IdentificativoAssistitoGenitoreTutoreObbligatorio
                        : idNosologico;
                statoConsensiRequest.IdentificativoAssistitoConsenso = tesseraSanitaria;

                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                
                var fseStatoConsensi = new FSEINI.fseStatoConsensi.fseStatoConsensi();

                String url = ReadValueRegistry(WebserviceSettings.KeyFseStatoConsensi);
                if (String.IsNullOrEmpty(url))
                {
                    url = WebserviceSettings.fseStatoConsensiUri;
                }

                fseStatoConsensi.Url = url;
                // 10-second timeout, as for the other consent call.
                fseStatoConsensi.Timeout = 10000;

                logger.Debug(stack + ".URL: " + url);

                NetworkCredential netCred = new NetworkCredential(usernameMW, password);
                Uri uri = new Uri(fseStatoConsensi.Url);
                ICredentials credentials = netCred.GetCredential(uri, "Basic");
                fseStatoConsensi.Credentials = credentials;
                fseStatoConsensi.PreAuthenticate = true;

                if (!String.IsNullOrEmpty(webProxy))
                {
                    var proxy = new WebProxy();
                    proxy.Address = new Uri(webProxy);
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPwd);
                    fseStatoConsensi.Proxy = proxy;
                }

                string stached_data = string.Empty;

                try
                {
                    StatoConsensiRicevuta statoConsensiResponse;
                    // Same forced-exchange switch: non-blank stored text is deserialized as the
                    // reply and the service is not contacted.
                    stached_data = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(WebserviceSettings.ForcedExchangeFilePa, WebserviceSettings.ForcedExchangeFileAction, true, TransactionSteps.IPCRESPONSE);
                    if(string.IsNullOrWhiteSpace(stached_data))
                    {
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(statoConsensiRequest.Serialize(), LogConstants.IPCCONSENSO, "fseStatoConsensi.statoConsensi", WebserviceSettings.KeyFseStatoConsensi);
                        logger.Debug(stack + ".WS request");
                        statoConsensiResponse = fseStatoConsensi.statoConsensi(statoConsensiRequest);
                        logger.Debug(stack + ".WS response");
                        ManagerProxy.getInstance().DebugLogManager.LogResponse(statoConsensiResponse.Serialize(), LogConstants.IPCCONSENSO, "fseStatoConsensi.statoConsensi", WebserviceSettings.KeyFseStatoConsensi);
                    }
                    else
                        statoConsensiResponse = stached_data.Deserialize<StatoConsensiRicevuta>();
                    
                    String erroreOp = string.Empty;
                    String erroreAss = string.Empty;
                    String idInformativa = string.Empty;

                    XmlDocument responseDocument = new XmlDocument();
                    XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                    responseDocument.AppendChild(node);

                    XmlNode parentNode = responseDocument.CreateElement("Result");
                    // listaConsensi is added only for "OK" and "KO". It is added even when empty
                    // or when the reply has no list, so for those two outcomes the element is
                    // always present.
                    if (statoConsensiResponse.Esito == "OK" || statoConsensiResponse.Esito == "KO")
                    {
                        XmlNode listaConsensiNode = responseDocument.CreateElement("listaConsensi");
                        if (statoConsensiResponse.ListaConsensi != null)
                        {
                            foreach (var consenso in statoConsensiResponse.ListaConsensi)
                            {
                                // Consents without a Data value are left out of the result
                                // entirely, not written with an empty date.
                                if (consenso.Data != null)
                                {
                                    XmlNode consensoNode = responseDocument.CreateElement("consenso");
                                    consensoNode.AppendChild(CreateXmlNode(responseDocument, "CodiceConsenso", consenso.CodiceConsenso));
                                    consensoNode.AppendChild(CreateXmlNode(responseDocument, "ValoreConsenso", consenso.ValoreConsenso));
                                    consensoNode.AppendChild(CreateXmlNode(responseDocument, "Data", consenso.Data));
                                    listaConsensiNode.AppendChild(consensoNode);
                                }
                            }
                        }

                        parentNode.AppendChild(listaConsensiNode);
                        // idInformativa stays empty unless the reply names a current information
                        // document and Esito is "OK" or "KO".
                        if (statoConsensiResponse.IdentificativoInformativaCorrente != null)
                        {
                            idInformativa = statoConsensiResponse.IdentificativoInformativaCorrente;
                        }
                    }

                    // Same error split as the other operations: "KO" errors go to erroreOp,
                    // "Warning" errors to erroreAss, and code "TV1" is skipped.
                    if (statoConsensiResponse.Esito == "KO" && statoConsensiResponse.ElencoErrori != null)
                    {
                        foreach (var errore in statoConsensiResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOp = erroreOp + (string.IsNullOrEmpty(erroreOp) ? string.Empty : "\n") + formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }

                    if (statoConsensiResponse.Esito == "Warning" && statoConsensiResponse.ElencoErrori != null)
                    {
                        foreach (var errore in statoConsensiResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreAss = erroreAss + (string.IsNullOrEmpty(erroreAss) ? string.Empty : "\n") + formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }
                    if (statoConsensiResponse.Esito != "OK" && statoConsensiResponse.Esito != "KO" && statoConsensiResponse.Esito != "Warning")
                    {
                        erroreAss = "Esito comunicazione consenso: " + statoConsensiResponse.Esito;
                    }

                    
                    // Here idInformativa comes before Esito. Result order is listaConsensi (when
                    // present), idInformativa, Esito, erroreOp, erroreOpSiFse, Response.
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "idInformativa", idInformativa));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", statoConsensiResponse.Esito));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOp", erroreOp));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOpSiFse", erroreAss));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Response", statoConsensiResponse.Serialize()));
                    responseDocument.AppendChild(parentNode);
                    logger.Debug(stack + ".Response: " + responseDocument.InnerXml);
                    return responseDocument.InnerXml;
                }
                catch (Exception ex)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Serialize(), LogConstants.IPCCONSENSO, "fseStatoConsensi.statoConsensi", WebserviceSettings.KeyFseStatoConsensi);
                    logger.Error(stack + ".Exception: ", ex);
                    if (ex.Message != null)
                    {
                        logger.Error(ex.Message);
                        return GetGenericErrorXml(ex.Message);
                    }
                    return "";
                }
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, LogConstants.IPCCONSENSO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseStatoConsensiExtraction);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, LogConstants.IPCCONSENSO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseStatoConsensiExtraction);
            }
        }

        /// <summary>
        /// Searches the patient's documents, optionally within a date range and limited to a set of
        /// top-level document types. It returns a documentList with selected metadata per document,
        /// plus Esito, errors and the serialized reply.
        /// </summary>
        public String RicercaDocumenti(string xmlRequest)
        {
            String stack = "Core.RicercaDocumenti";
            logger.Debug(stack + ".Request: " + MaskCredentials(xmlRequest));
            //verifica username-pwd-xml
            String erroreWs = verificaDati(xmlRequest, stack);
            if (!string.IsNullOrEmpty(erroreWs)) return erroreWs;
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            String usernameMW = xmlNode["username"].InnerText;
            String password = xmlNode["password"].InnerText;
            String pinCode = xmlNode["pinCode"].InnerText;
            String identificativoOrganizzazione = xmlNode["identificativoOrganizzazione"].InnerText;
            _ = xmlNode["codiceSoggettoOperante"].InnerText;
            String idAssistito = xmlNode["tesseraSanitaria"].InnerText;
            var webProxy = xmlNode["proxyUri"].InnerText;
            var proxyUser = xmlNode["proxyUsr"].InnerText;
            var proxyPwd = xmlNode["proxyPwd"].InnerText;
            // The three optional filters fall back to the empty string when their element is
            // missing, so the checks below only need IsNullOrEmpty.
            String requestedTags = GetOptionalNodeText(xmlNode, "tags");
            var dataRicercaDA = GetOptionalNodeText(xmlNode, "dataRicercaDA");
            var dataRicercaA = GetOptionalNodeText(xmlNode, "dataRicercaA");

            this.IdUtenteMw = xmlNode["idUtenteMw"].InnerText;

            //Applicativo richiedente
            var idAppRichiedente = "YOUR_APP_ID";
            var fornitoreAppRichiedente = "YOUR_VENDOR_NAME";
            // The resource value is cast directly to string, so the resource must hold a string or
            // null; any other type throws here, outside the try.
            var versioneApplicativoRichiedente = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("FseRicercaDocumentiSettings", "ApplicativoRichiedente");

            var ricercaDocumentiRequest = new RicercaDocumentiRichiesta();
            try
            {
                ricercaDocumentiRequest.IdentificativoUtente = usernameMW;
                ricercaDocumentiRequest.pinCode = pinCode;
                ricercaDocumentiRequest.IdentificativoOrganizzazione = identificativoOrganizzazione;
                ricercaDocumentiRequest.RuoloUtente = WebserviceSettings.RuoloUtente;
                ricercaDocumentiRequest.ContestoOperativo = WebserviceSettings.ContestoOperativo;
                ricercaDocumentiRequest.IdentificativoAssistito = idAssistito;
                ricercaDocumentiRequest.PresaInCarico = WebserviceSettings.PresaInCarico;
                ricercaDocumentiRequest.IdentificativoApplicativoRichiedente = idAppRichiedente;
                ricercaDocumentiRequest.FornitoreApplicativoRichiedente = fornitoreAppRichiedente;
                ricercaDocumentiRequest.VersioneApplicativoRichiedente = versioneApplicativoRichiedente;

                // Each bound is expected as a bare day value and gets a fixed time suffix: the
                // start of day for DA and the last second of the day for A. For example, a day D
                // becomes DT00:00:00Z and DT23:59:59Z, so the range covers whole days.
                if (!String.IsNullOrEmpty(dataRicercaDA))
                {
                    ricercaDocumentiRequest.DataRicercaDA = dataRicercaDA + "T00:00:00Z";
                }

                if (!String.IsNullOrEmpty(dataRicercaA))
                {
                    ricercaDocumentiRequest.DataRicercaA = dataRicercaA + "T23:59:59Z";
                }

                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                
                var fseRicercaDocumenti = new FSEINI.fseRicercaDocumenti.fseRicercaDocumenti();

                String url = ReadValueRegistry(WebserviceSettings.KeyFseRicercaDocumenti);
                if (String.IsNullOrEmpty(url))
                {
                    url = WebserviceSettings.fseRicercaDocumentiUri;
                }
                fseRicercaDocumenti.Url = url;
                // 30-second timeout, the same as the information and document retrieval calls.
                fseRicercaDocumenti.Timeout = 30000;

                logger.Debug(stack + ".URL: " + url);

                NetworkCredential netCred = new NetworkCredential(usernameMW, password);
                Uri uri = new Uri(fseRicercaDocumenti.Url);
                ICredentials credentials = netCred.GetCredential(uri, "Basic");
                fseRicercaDocumenti.Credentials = credentials;
                fseRicercaDocumenti.PreAuthenticate = true;

                if (!String.IsNullOrEmpty(webProxy))
                {
                    var proxy = new WebProxy();
                    proxy.Address = new Uri(webProxy);
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPwd);
                    fseRicercaDocumenti.Proxy = proxy;
                }
                string stached_data = string.Empty;

                try
                {
                    RicercaDocumentiRicevuta ricercaDocumentiResponse;
                    stached_data = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(WebserviceSettings.ForcedExchangeFilePa, WebserviceSettings.ForcedExchangeFileAction, true, TransactionSteps.IPCRESPONSE);
                    if (string.IsNullOrWhiteSpace(stached_data))
                    {
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(ricercaDocumentiRequest.Serialize(), LogConstants.IPCDOCUMENTO, "fseRicercaDocumenti.ricercaDocumenti", WebserviceSettings.KeyFseRicercaDocumenti);
                        logger.Debug(stack + ".WS request");
                        ricercaDocumentiResponse = fseRicercaDocumenti.ricercaDocumenti(ricercaDocumentiRequest);
                        logger.Debug(stack + ".WS response");
                        ManagerProxy.getInstance().DebugLogManager.LogResponse(ricercaDocumentiResponse.Serialize(), LogConstants.IPCDOCUMENTO, "fseRicercaDocumenti.ricercaDocumenti", WebserviceSettings.KeyFseRicercaDocumenti);
                    }
                    else
                        ricercaDocumentiResponse = stached_data.Deserialize<RicercaDocumentiRicevuta>();
                    
                    string erroreOp = string.Empty;
                    string erroreWarnig = string.Empty;

                    XmlDocument responseDocument = new XmlDocument();
                    XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                    responseDocument.AppendChild(node);

                    XmlNode parentNode = responseDocument.CreateElement("Result");
                    // documentList is built only for "OK" and "KO". Each Metadato entry becomes
                    // one documento element with twelve fixed child fields, written in the order
                    // shown.
                    if (ricercaDocumentiResponse.Esito == "OK" || ricercaDocumentiResponse.Esito == "KO")
                    {
                        XmlNode documentList = responseDocument.CreateElement("documentList");
                        if (ricercaDocumentiResponse.Metadato != null)
                        {
                            foreach (var metadato in ricercaDocumentiResponse.Metadato)
                            {
                                var isRequestedTag = true;
                                // The filter is a plain substring test on the tags text, with each
                                // type wrapped in dashes. For tags "-A-B-", types A and B pass and
                                // C does not. A list written as "A-B" would match neither A nor B,
                                // because neither has a dash on both sides. An empty tags value
                                // lets every document through.
                                if (!String.IsNullOrEmpty(requestedTags))
                                {
                                    isRequestedTag = requestedTags.Contains("-" + metadato.TipologiaDocumentoAlto + "-");
                                }
                                if (isRequestedTag)
                                {
                                    XmlNode tagNode = responseDocument.CreateElement("documento");
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "TipologiaDocumentoAlto", metadato.TipologiaDocumentoAlto));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "TipologiaDocumentoMedio", metadato.TipologiaDocumentoMedio));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "TipologiaDocumentoBasso", metadato.TipologiaDocumentoBasso));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "TipologiaStrutturaProdDoc", metadato.TipologiaStrutturaProdDoc));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "TipoMime", metadato.TipoMime));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "IdentificativoUnivocoDocumento", metadato.IdentificativoUnivocoDocumento));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "IdentificativoDocumento", metadato.IdentificativoDocumento));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "IdentificativoRepository", metadato.IdentificativoRepository));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "IdentificativoOrgDoc", metadato.IdentificativoOrgDoc));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "DataInizioPrestazione", metadato.DataInizioPrestazione));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "IstituzioneAutore", metadato.IstituzioneAutore));
                                    tagNode.AppendChild(CreateXmlNode(responseDocument, "CodiceFiscaleAutore", metadato.CodiceFiscaleAutore));
                                    documentList.AppendChild(tagNode);
                                }
                            }
                        }

                        parentNode.AppendChild(documentList);
                    }
                    // "KO" errors go to erroreOp and "Warning" errors to erroreWarnig, which is
                    // written out as erroreOpSiFse; code "TV1" is skipped in both.
                    if (ricercaDocumentiResponse.Esito == "KO" && ricercaDocumentiResponse.ElencoErrori != null)
                    {
                        foreach (var errore in ricercaDocumentiResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOp = erroreOp + (string.IsNullOrEmpty(erroreOp) ? string.Empty : "\n") +
                                           formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }
                    if (ricercaDocumentiResponse.Esito == "Warning" && ricercaDocumentiResponse.ElencoErrori != null)
                    {
                        foreach (var errore in ricercaDocumentiResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreWarnig = erroreWarnig + (string.IsNullOrEmpty(erroreWarnig) ? string.Empty : "\n") +
                                               formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }
                    if (ricercaDocumentiResponse.Esito != "OK" && ricercaDocumentiResponse.Esito != "KO" && ricercaDocumentiResponse.Esito != "Warning")
                    {
                        erroreWarnig = "Esito comunicazione consenso: " + ricercaDocumentiResponse.Esito;
                    }

                    // Result order is documentList (for OK/KO), Esito, erroreOp, erroreOpSiFse,
                    // Response.
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", ricercaDocumentiResponse.Esito));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOp", erroreOp));
                    parentNode.AppendChild(CreateXmlNode(responseDocument,
                        "erroreOpSiFse", erroreWarnig));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Response",
                        ricercaDocumentiResponse.Serialize()));
                    responseDocument.AppendChild(parentNode);
                    logger.Debug(stack + ".Response: " + responseDocument.InnerXml);
                    return responseDocument.InnerXml;
                }
                catch (Exception ex)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Serialize(), LogConstants.IPCDOCUMENTO, "fseRicercaDocumenti.ricercaDocumenti", WebserviceSettings.KeyFseRicercaDocumenti);
                    logger.Error(stack + ".Exception: ", ex);
                    if (ex.Message != null)
                    {
                        logger.Error(ex.Message);
                        return GetGenericErrorXml(ex.Message);
                    }
                    return "";
                }
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, LogConstants.IPCDOCUMENTO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseRicercaDocumentiExtraction);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, LogConstants.IPCDOCUMENTO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseRicercaDocumentiExtraction);
            }
        }
        
        /// <summary>
        /// Downloads one document identified by organisation, repository and document id, and
        /// returns its bytes base64-encoded in AttachmentDocument alongside the usual Esito and
        /// error elements.
        /// </summary>
        public String RecuperoDocumento(string xmlRequest)
        {
            String stack = "Core.RecuperoDocumento";
            logger.Debug(stack + ".Request: " + MaskCredentials(xmlRequest));
            //verifica username-pwd-xml
            String erroreWs = verificaDati(xmlRequest, stack);
            if (!string.IsNullOrEmpty(erroreWs)) return erroreWs;
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            String usernameMW = xmlNode["username"].InnerText;
            String password = xmlNode["password"].InnerText;
            String pinCode = xmlNode["pinCode"].InnerText;
            String identificativoOrganizzazione = xmlNode["identificativoOrganizzazione"].InnerText;
            _ = xmlNode["codiceSoggettoOperante"].InnerText;
            String idAssistito = xmlNode["tesseraSanitaria"].InnerText;
            var webProxy = xmlNode["proxyUri"].InnerText;
            var proxyUser = xmlNode["proxyUsr"].InnerText;
            var proxyPwd = xmlNode["proxyPwd"].InnerText;

            // All three identifiers are required elements; a missing one throws before the try
            // below.
            String idDocumento = xmlNode["idDocumento"].InnerText;
            String idRepository = xmlNode["idRepository"].InnerText;
            String idStruttura = xmlNode["idStruttura"].InnerText;

            this.IdUtenteMw = xmlNode["idUtenteMw"].InnerText;

            //Applicativo richiedente
            var idAppRichiedente = "YOUR_APP_ID";
            var fornitoreAppRichiedente = "YOUR_VENDOR_NAME";
            var versioneApplicativoRichiedente = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("FseRecuperoDocumentiSettings", "ApplicativoRichiedente");


            var recuperoRequest = new RecuperoDocumentoRichiesta();
            try
            {
                recuperoRequest.IdentificativoUtente = usernameMW;
                recuperoRequest.pinCode = pinCode;
                recuperoRequest.IdentificativoOrganizzazione = identificativoOrganizzazione;
                recuperoRequest.RuoloUtente = WebserviceSettings.RuoloUtente;
                recuperoRequest.ContestoOperativo = WebserviceSettings.ContestoOperativo;
                recuperoRequest.IdentificativoAssistito = idAssistito;
                recuperoRequest.PresaInCarico = WebserviceSettings.PresaInCarico;
                recuperoRequest.IdentificativoApplicativoRichiedente = idAppRichiedente;
                recuperoRequest.FornitoreApplicativoRichiedente = fornitoreAppRichiedente;
                recuperoRequest.VersioneApplicativoRichiedente = versioneApplicativoRichiedente;
                // idStruttura goes into IdentificativoOrgDoc, the same field that RicercaDocumenti
                // returns per document, so a search result can feed this call directly.
                recuperoRequest.IdentificativoOrgDoc = idStruttura;
                recuperoRequest.IdentificativoRepository = idRepository;
                recuperoRequest.IdentificativoDocumento = idDocumento;

                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                
                var fseRecuperoDocumento = new FSEINI.fseRecuperoDocumento.fseRecuperoDocumento();


                String url = ReadValueRegistry(WebserviceSettings.KeyFseRecuperoDocumenti);
                if (String.IsNullOrEmpty(url))
                {
                    url = WebserviceSettings.fseRecuperoDocumentiUri;
                }

                fseRecuperoDocumento.Url = url;
                fseRecuperoDocumento.Timeout = 30000;

                logger.Debug(stack + ".URL: " + url);

                NetworkCredential netCred = new NetworkCredential(usernameMW, password);
                Uri uri = new Uri(fseRecuperoDocumento.Url);
                ICredentials credentials = netCred.GetCredential(uri, "Basic");

                fseRecuperoDocumento.Credentials = credentials;
                fseRecuperoDocumento.PreAuthenticate = true;

                if (!String.IsNullOrEmpty(webProxy))
                {
                    var proxy = new WebProxy();
                    proxy.Address = new Uri(webProxy);
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPwd);
                    fseRecuperoDocumento.Proxy = proxy;
                }

                string stached_data;

                try
                {
                    RecuperoDocumentoRicevuta recuperoResponse;
                    // Same forced-exchange switch; when it applies, the stored reply replaces the
                    // download.
                    stached_data = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(WebserviceSettings.ForcedExchangeFilePa, WebserviceSettings.ForcedExchangeFileAction, true, TransactionSteps.IPCRESPONSE);
                    if (string.IsNullOrWhiteSpace(stached_data))
                    {
                        ManagerProxy.getInstance().DebugLogManager.LogRequest(recuperoRequest.Serialize(), LogConstants.IPCDOCUMENTO, "fseRecuperoDocumento.recuperoDocumento", WebserviceSettings.KeyFseRecuperoDocumenti);
                        logger.Debug(stack + ".WS request");
                        recuperoResponse = fseRecuperoDocumento.recuperoDocumento(recuperoRequest);
                        logger.Debug(stack + ".WS response");
                        ManagerProxy.getInstance().DebugLogManager.LogResponse(recuperoResponse.Serialize(), LogConstants.IPCDOCUMENTO, "fseRecuperoDocumento.recuperoDocumento", WebserviceSettings.KeyFseRecuperoDocumenti);
                    }
                    else
                        recuperoResponse = stached_data.Deserialize<RecuperoDocumentoRicevuta>();
                        

                    string erroreOpSiFse = string.Empty;
                    string erroreOp = string.Empty;
                    string base64 = string.Empty;

                    XmlDocument responseDocument = new XmlDocument();
                    XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                    responseDocument.AppendChild(node);

                    XmlNode parentNode = responseDocument.CreateElement("Result");
                    // Encoded for both "OK" and "KO". If Documento is null, Convert.ToBase64String
                    // throws and the inner catch returns a generic error document instead.
                    if (recuperoResponse.Esito == "OK" || recuperoResponse.Esito == "KO")
                    {
                        base64 = Convert.ToBase64String(recuperoResponse.Documento);
                    }

                    if (recuperoResponse.Esito == "KO" && recuperoResponse.ElencoErrori != null)
                    {
                        foreach (var errore in recuperoResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOp = erroreOp + (string.IsNullOrEmpty(erroreOp) ? string.Empty : "\n") + formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }
                    if (recuperoResponse.Esito == "Warning" && recuperoResponse.ElencoErrori != null)
                    {
                        foreach (var errore in recuperoResponse.ElencoErrori)
                        {
                            if (errore.codEsito != "TV1")
                            {
                                erroreOpSiFse = erroreOpSiFse + (string.IsNullOrEmpty(erroreOpSiFse) ? string.Empty : "\n") + formatError(errore.codEsito, errore.esito);
                            }
                        }
                    }
                    if (recuperoResponse.Esito != "OK" && recuperoResponse.Esito != "KO" && recuperoResponse.Esito != "Warning")
                    {
                        erroreOpSiFse = "Esito comunicazione consenso: " + recuperoResponse.Esito;
                    }

                    // Result order is Esito, erroreOp, erroreOpSiFse, AttachmentDocument,
                    // Response; AttachmentDocument is empty unless Esito was "OK" or "KO".
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", recuperoResponse.Esito));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOp", erroreOp));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOpSiFse", erroreOpSiFse));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "AttachmentDocument", base64));
                    parentNode.AppendChild(CreateXmlNode(responseDocument, "Response", recuperoResponse.Serialize()));
                    responseDocument.AppendChild(parentNode);

                    logger.Debug(stack + ".Response: " + responseDocument.InnerXml);
                    return responseDocument.InnerXml;
                }
                catch (Exception ex)
                {
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Serialize(), LogConstants.IPCDOCUMENTO, "fseRecuperoDocumento.recuperoDocumento", WebserviceSettings.KeyFseRecuperoDocumenti);
                    logger.Error(stack + ".Exception: ", ex);
                    if (ex.Message != null)
                    {
                        logger.Error(ex.Message);
                        return GetGenericErrorXml(ex.Message);
                    }
                    return "";
                }
            }
            finally
            {
                // Uses the fully qualified ManagerProxy, which resolves to the same DAO.Millewin
                // type the other methods reach through their using directive.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, LogConstants.IPCDOCUMENTO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseRecuperoDocumentiExtraction);

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, LogConstants.IPCDOCUMENTO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseRecuperoDocumentiExtraction);
            }
        }

        /// <summary>
        /// Sends document metadata by building a SOAP envelope by hand and posting it with
        /// HttpWebRequest, not through a generated client. The reply is parsed by
        /// fseComunicazioneMetadati_parse_response. There is no finally block, so the
        /// TraceExtension capture is not logged for this operation. Exceptions before the final try
        /// reach the caller directly, such as bad base64 text, a missing payload folder or a
        /// malformed URL.
        /// </summary>
        public String ComunicazioneMetadati(string xmlRequest)
        {
            String stack = "Core.ComunicazioneMetadatiRequest";
            logger.Debug(stack + ".Request: " + MaskCredentials(xmlRequest));
            //verifica username-pwd-xml
            String erroreWs = verificaDati(xmlRequest, stack);
            if (!string.IsNullOrEmpty(erroreWs)) return erroreWs;
            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            String usernameMW = xmlNode["username"].InnerText;
            String password = xmlNode["password"].InnerText;
            // These values are discarded. Each read only makes a missing element throw, and proxy
            // settings are not applied to this request.
            _ = xmlNode["pinCode"].InnerText;
            _ = xmlNode["identificativoOrganizzazione"].InnerText;
            _ = xmlNode["codiceSoggettoOperante"].InnerText;
            _ = xmlNode["tesseraSanitaria"].InnerText;
            _ = xmlNode["proxyUri"].InnerText;
            _ = xmlNode["proxyUsr"].InnerText;
            _ = xmlNode["proxyPwd"].InnerText;
            String metadatoBase64 = xmlNode["metadatoBase64"].InnerText;
            this.IdUtenteMw = xmlNode["idUtenteMw"].InnerText;


            // metadatoBase64 must be valid base64 of UTF-8 text; invalid input throws a
            // FormatException to the caller.
            Byte[] bytes = Convert.FromBase64String(metadatoBase64);
            string metadato = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

            // The path is the executable's folder joined with a fixed name. When a file exists
            // there, its whole text replaces the decoded metadato after a modal message box, which
            // blocks until dismissed.
            var outFileName = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "NomeDellaCartellaDaCercare"));

            if (File.Exists(outFileName))
            {
                MessageBox.Show("File presente in cartella Lib: " + outFileName);
                metadato = File.ReadAllText(outFileName);
            }

            // Same process-wide TLS and certificate settings as the other operations, set before
            // the request object is created.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string url = ReadValueRegistry(WebserviceSettings.KeyFseComunicazioneMetadati);
            if (String.IsNullOrEmpty(url))
            {
                url = WebserviceSettings.fseComunicazioneMetadatiUri;
            }

            logger.Debug(stack + ".URL: " + url);

            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            // Timeout is 40 seconds, the longest of all six calls.
            httpWebRequest.Timeout = 40000;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/soap+xml; charset =\"utf - 8\"";

            httpWebRequest.Headers.Add("SOAPAction", "");

            // The Authorization header carries the base64 of the UTF-8 bytes of username, colon
            // and password, written as shown.
            string authInfo = ", Basic " +
                              Convert.ToBase64String(
                                  new UTF8Encoding().GetBytes(usernameMW + ":" + password),
                                  Base64FormattingOptions.None);
            httpWebRequest.Headers.Add("Authorization", authInfo);
            StringBuilder sb = new StringBuilder();

            // Opens the envelope and body and starts the metadato CDATA section. The metadata text
            // and the closing tags are added through the payload file below, not through this
            // builder.
            sb.Append(
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:ns=\"http://fseservices.ini.it/\">");
            sb.Append("<soap:Header/>");
            sb.Append("<soap:Body>");
            sb.Append("<ns:ComunicazioneMetadati>");
            sb.Append(WriteIfRatherThanNone(xmlRequest));
            sb.Append("<metadato>");
            sb.Append("<![CDATA[");

            // The envelope is assembled in a file under the base directory's XmlFileFseIni folder,
            // overwritten on every call. That folder must already exist, or WriteAllText throws to
            // the caller. The three steps must run in this order so the metadata lands between the
            // CDATA opening and the closing tags.
            string payloadPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlFileFseIni"), "FseIniClientPayload.xml");
            File.WriteAllText(payloadPath, sb.ToString());
            // The metadata is appended raw inside the CDATA section, so it is not escaped.
            File.AppendAllText(payloadPath, metadato);
            File.AppendAllText(payloadPath, "]]></metadato></ns:ComunicazioneMetadati></soap:Body></soap:Envelope>");
            // The request body is exactly the file's bytes. WriteAllText and AppendAllText write
            // UTF-8 by default, so the body is UTF-8 text.
            byte[] requestBytesRet = File.ReadAllBytes(payloadPath);
            try {
                // The full payload, including the metadata, is written to the debug log under the
                // metadata Extraction key before sending.
                ManagerProxy.getInstance().DebugLogManager.LogRequest(File.ReadAllText(payloadPath), LogConstants.IPCMETADATO, MethodBase.GetCurrentMethod().Name, WebserviceSettings.KeyFseComunicazioneMetadatiExtraction);
                return fseComunicazioneMetadatiRequest(requestBytesRet, httpWebRequest);
            }
            catch (Exception ex)
            {
                // Receives every exception from sending or from the status mapping in
                // fseComunicazioneMetadatiRequest, and turns the message into a Result document
                // through GetGenericErrorXml.
                logger.Error(stack + ".Exception: ", ex);
                if (ex.Message != null)
                {
                    logger.Error(ex.Message);
                    return GetGenericErrorXml(ex.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Writes the prepared body to the request, waits for the reply, and hands a 200 response's
        /// text to the parser. Any other outcome becomes an exception thrown back to
        /// ComunicazioneMetadati. The body is written before the try, so a failure opening the
        /// request stream, such as a connection error, also propagates unchanged.
        /// </summary>
        private string fseComunicazioneMetadatiRequest(byte[] requestBytes, HttpWebRequest request)
        {
            String stack = "Core.fseComunicazioneMetadatiRequest";

            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(requestBytes, 0, requestBytes.Length);
                stream.Close();
            }

            var result = String.Empty;

            try
            {
                logger.Debug(stack + ".WS request");
                // HttpWebRequest throws a WebException for error statuses, so this block sees only
                // replies the framework treats as successful. The explicit check rejects any of
                // those that is not exactly 200, using the status description as the message.
                using (HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse())
                {
                    logger.Debug(stack + ".WS response");
                    if (httpResponse != null)
                    {
                        if (httpResponse.StatusCode != HttpStatusCode.OK)
                        {
                            throw new Exception(httpResponse.StatusDescription);
                        }
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            result = streamReader.ReadToEnd();
                            ManagerProxy.getInstance().DebugLogManager.LogResponse(result, LogConstants.IPCMETADATO, stack, WebserviceSettings.KeyFseComunicazioneMetadatiExtraction);
                            // The raw reply is logged before parsing. The parser returns an empty
                            // string instead of throwing when the reply cannot be read, so that
                            // empty string can reach the COM caller as the result.
                            return fseComunicazioneMetadati_parse_response(result);
                        }
                    }
                    else
                    {
                        throw new Exception("Servizio FSE : errore sistemistico ");
                    }
                }
            }
            catch (WebException webEx)
            {
                // Tries to close the request stream and ignores any failure, because
                // GetRequestStream itself may throw once the request has ended.
                try
                {
                    if (request.GetRequestStream() != null)
                    {
                        request.GetRequestStream().Close();
                    }
                }
                catch
                {
                }
                // No response object means the failure happened before any HTTP reply, such as a
                // timeout or a refused connection; only the WebException message is passed on.
                if (webEx.Response == null)
                {
                    throw new Exception(webEx.Message);
                }
                using (WebResponse response = webEx.Response)
                {
                    HttpStatusCode statusCode = ((HttpWebResponse)response).StatusCode;
                    string data = null;
                    using (Stream stream = response.GetResponseStream())
                    {
                        data = new StreamReader(stream).ReadToEnd();
                    }

                    // Maps the error status to the exception thrown next. 500 and any unlisted
                    // code raise an HttpException whose message is the response body. 503 uses a
                    // fixed unreachable-service text, and 404 reuses the WebException message.
                    // These throws leave the method directly, because a sibling catch below does
                    // not catch exceptions raised inside this catch block.
                    switch (statusCode)
                    {
                        case HttpStatusCode.InternalServerError:
                            throw new HttpException((int)statusCode, data);
                        case HttpStatusCode.ServiceUnavailable:
                            throw new HttpException((int)statusCode, "Servizio FSE non raggiungibile");
                        case HttpStatusCode.NotFound:
                            throw new Exception(webEx.Message);
                        default:
                            throw new HttpException((int)statusCode, data);
                    }
                }
            }
            catch (Exception ex)
            {
                // Handles non-WebException failures from the try body, such as the non-200 check,
                // with the same stream cleanup before rethrowing to ComunicazioneMetadati.
                try
                {
                    if (request.GetRequestStream() != null)
                    {
                        request.GetRequestStream().Close();
                    }
                }
                catch
                {
                }
                throw ex;
            }

        }

        /// <summary>
        /// Reads Esito, the returned document id and the error list from the raw SOAP reply and
        /// repackages them in the same Result shape as the other operations. The raw reply is
        /// stored in Response as escaped text. Any failure, including a missing Esito element, is
        /// logged and yields an empty string, not an error document.
        /// </summary>
        private string fseComunicazioneMetadati_parse_response(string fseResponse)
        {
            String stack = "Core.fseComunicazioneMetadati_parse_response";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(fseResponse);
                
                // The prefixes are registered for the queries, but the paths below use unprefixed
                // names, which in XPath match only elements in no namespace.
                XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
                manager.AddNamespace("ns0", "http://fseservices.ini.it/");
                manager.AddNamespace("ns1", "http://HL7schemas.hl7it.org/hl7/HL7ITV2007/");
                manager.AddNamespace("ns3", "http://schemas.ihe.net/ihe-connect");

                string esito = string.Empty;
                string erroreOp = string.Empty;
                string erroreOpSiFse = string.Empty;
                string idDoc = string.Empty;
                XmlDocument responseDocument = new XmlDocument();
                XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                responseDocument.AppendChild(node);
                XmlNode parentNode = responseDocument.CreateElement("Result");
                
                // "//Esito" takes the first Esito element anywhere in the reply. If none exists,
                // SelectSingleNode returns null and InnerText throws into the catch below.
                esito = doc.SelectSingleNode("//Esito", manager).InnerText;
                // An unknown Esito skips document and error extraction and only sets the
                // fixed-prefix message, matching the other operations.
                if (esito != "OK" && esito != "KO" && esito != "Warning")
                {
                    erroreOpSiFse = "Esito comunicazione consenso: " + esito;
                }
                else
                {
                    if (esito == "OK" || esito == "KO")
                    {
                        // The document id is read only for "OK" and "KO"; it stays empty when no
                        // Documento element exists.
                        XmlNode documentNode = doc.SelectSingleNode("//Documento", manager);
                        if (documentNode != null)
                        {
                            idDoc = documentNode.InnerText;
                        }
                    }
                    if (esito == "KO")
                    {
                        // Each erroreType must contain both a codEsito and an esito child, or the
                        // read throws and the whole parse returns an empty string. Codes equal to
                        // "TV1" are skipped as elsewhere.
                        foreach (XmlNode errore in doc.SelectNodes("//elencoErrori/erroreType", manager))
                        {
                            string codeEsit = errore.SelectSingleNode("codEsito", manager).InnerText;
                            if (codeEsit != "TV1")
                            {
                                String esitoErrore = errore.SelectSingleNode("esito", manager).InnerText;
                                erroreOp = erroreOp + (string.IsNullOrEmpty(erroreOp) ? string.Empty : "\n") + formatError(codeEsit, esitoErrore);
                            }
                        }
                    }
                    else if (esito == "Warning")
                    {
                        foreach (XmlNode errore in doc.SelectNodes("//elencoErrori/erroreType", manager))
                        {
                            string codeEsit = errore.SelectSingleNode("codEsito", manager).InnerText;
                            if (codeEsit != "TV1")
                            {
                                String esitoErrore = errore.SelectSingleNode("esito", manager).InnerText;
                                erroreOpSiFse = erroreOpSiFse + (string.IsNullOrEmpty(erroreOpSiFse) ? string.Empty : "\n") + formatError(codeEsit, esitoErrore);
                            }
                        }
                    }
                }
                // Result order is Esito, erroreOp, erroreOpSiFse, idDocumento, Response.
                parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", esito));
                parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOp", erroreOp));
                parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOpSiFse", erroreOpSiFse));
                parentNode.AppendChild(CreateXmlNode(responseDocument, "idDocumento", idDoc));
                parentNode.AppendChild(CreateXmlNode(responseDocument, "Response", fseResponse));
                responseDocument.AppendChild(parentNode);
                logger.Debug(stack + ".Response: " + responseDocument.InnerXml);
                return responseDocument.InnerXml;
            }
            catch (Exception ex)
            {
                logger.Error(stack + ".Exception: ", ex);
                if (ex.Message != null)
                {
                    logger.Error(ex.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Runs before every service operation. It returns an empty string when the call may
        /// proceed, or a complete Result document (Esito "MWIN") explaining why not. The stack
        /// argument chooses which extra fields are required, so each caller's stack text must match
        /// the strings compared here.
        /// </summary>
        private string verificaDati(string xmlRequest, string stack)
        {
            // Resets the shared TraceExtension capture so the finally blocks of the calling
            // operation log only what this call produces.
            TraceExtension.TraceExtension.ClearAll();
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml is outside the try, so text that is not well-formed XML throws to the COM
            // caller instead of returning an error document.
            xmlDoc.LoadXml(xmlRequest);
            XmlNode xmlNode = xmlDoc.SelectSingleNode("//Parameters");
            string erroreWs = string.Empty;
            string errore = string.Empty;
            try
            {
                string password = xmlNode["password"].InnerText;
                // The password field may carry one of two fixed texts in place of a real password.
                // These are compared upper-cased, so any letter case matches, and each maps to the
                // expired-password or invalid-credentials message without contacting the service.
                if (password.ToUpper() == "PASSWORD SCADUTA")
                {
                    return SvRAKgACH(FSEINIMessage.MSG_SERV_PASSW_EXPIRED);
                }
                if (password.ToUpper() == "CREDENZIALI NON VALIDE")
                {
                    return SvRAKgACH(FSEINIMessage.MSG_SERV_CRED_NOT_VALID);
                }
                // Both consent operations require a non-empty tesseraSanitaria;
                // "Core.ComunicazioneConsens" is the exact, shortened stack text that
                // ComunicazioneConsensi passes.
                if (stack == "Core.StatoConsensi" || stack == "Core.ComunicazioneConsens")
                {
                    if (string.IsNullOrEmpty(xmlNode["tesseraSanitaria"].InnerText))
                    {
                        return SvRAKgACH("Identificativo assistito non valorizzato.");
                    }
                }
                // The document and metadata operations require codiceSoggettoOperante;
                // "Core.ComunicazioneMetadatiRequest" is the stack text used by
                // ComunicazioneMetadati.
                if (stack == "Core.RicercaDocumenti" || stack == "Core.RecuperoDocumento" || stack == "Core.ComunicazioneMetadatiRequest")
                {
                    if (string.IsNullOrEmpty(xmlNode["codiceSoggettoOperante"].InnerText))
                    {
                        return SvRAKgACH("Codice soggetto operante non valorizzato.");
                    }
                }
                // Only the metadata operation checks that metadatoBase64 is non-empty; whether it
                // is valid base64 is left to the caller's decode.
                if (stack == "Core.ComunicazioneMetadatiRequest" && string.IsNullOrEmpty(xmlNode["metadatoBase64"].InnerText))
                {
                    return SvRAKgACH("Metadato non valorizzato.");
                }
            }
            catch (Exception ex)
            {
                // Reached when a checked element is missing, because its indexer returns null. The
                // exception message is prefixed and returned as an error document, not thrown.
                errore = "Errore nella lettura dei parametri: " + ex.Message;
                logger.Error(errore);
                return SvRAKgACH(errore);
            }
            return erroreWs;
        }

        /// <summary>
        /// Builds the minimal error Result: an Esito, defaulting to "MWIN" so the host can tell a
        /// local rejection from a service reply, and the message in erroreOpSiFse. There is no
        /// erroreOp or Response element.
        /// </summary>
        private string SvRAKgACH(string msg, string esito = "MWIN")
        {
            XmlDocument responseDocument = new XmlDocument();
            XmlNode node = responseDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            responseDocument.AppendChild(node);

            XmlNode parentNode = responseDocument.CreateElement("Result");
            parentNode.AppendChild(CreateXmlNode(responseDocument, "Esito", esito));
            parentNode.AppendChild(CreateXmlNode(responseDocument, "erroreOpSiFse", msg));
            responseDocument.AppendChild(parentNode);
            return responseDocument.InnerXml;
        }

        /// <summary>
        /// Converts an exception message into an error Result. The message is lowercased and tested
        /// with Contains against the FSEINIMessage texts in the order written, and the first match
        /// supplies the user-facing text. msg must not be null, which is why every caller checks
        /// ex.Message first.
        /// </summary>
        private string GetGenericErrorXml(string msg)
        {
            bool recuperoVuotoFlag = false;
            string erroreStr = string.Empty;
            if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_AUTHENTICATION_ERROR))
            {
                erroreStr = FSEINIMessage.MSG_SERV_AUTHENTICATION_ERROR;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_PASSW_EXPIRED))
            {
                recuperoVuotoFlag = true;
                erroreStr = FSEINIMessage.MSG_SERV_PASSW_EXPIRED;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_USER_DISABLED))
            {
                erroreStr = FSEINIMessage.MSG_SERV_USER_DISABLED;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_CRED_NOT_VALID))
            {
                recuperoVuotoFlag = true;
                erroreStr = FSEINIMessage.MSG_SERV_CRED_NOT_VALID;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_USER_DISABLED))
            {
                recuperoVuotoFlag = true;
                erroreStr = FSEINIMessage.MSG_SERV_USER_DISABLED;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_CRED_NOT_VALID))
            {
                recuperoVuotoFlag = true;
                erroreStr = FSEINIMessage.MSG_SERV_CRED_NOT_VALID;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_AUTHENTICATION_ERROR))
            {
                erroreStr = FSEINIMessage.MSG_SERV_AUTHENTICATION_ERROR;
            }
            else if (msg.ToLower().Contains(FSEINIMessage.MSG_SERV_NON_RAGG.ToLower())
                || msg.ToLower().Contains(FSEINIMessage.MSG_SERV_NON_RAGG_TIMEOUT))
            {
                // Either the processing-time text or the unreachable-service text in the message
                // produces the same unreachable-service message.
                erroreStr = FSEINIMessage.MSG_SERV_NON_RAGG_TIMEOUT;
            }
            else
            {
                // Unmatched messages are passed through with an "ERRORE - " prefix. For example,
                // "xyz" yields erroreOpSiFse "ERRORE - xyz" under Esito "MWIN".
                erroreStr = "ERRORE - " + msg;
            }

            // Set only by the expired-password and invalid-credentials branches. The stored
            // password for the current IdUtenteMw is then locked, so the host stops reusing it.
            if (recuperoVuotoFlag == true)
            {
                EncryptedCredentialsWrapper.LockPassword("password", IdUtenteMw);
            }

            return SvRAKgACH(erroreStr);
        }
        
        
        
        /// <summary>
        /// Formats one service error as its text, an HTML line break, "Cod. " with the code, and
        /// another break. For example, ("X1", "msg") yields "msg&lt;br&gt;Cod. X1&lt;br&gt;".
        /// Callers join several of these with "\n".
        /// </summary>
        private string formatError(string codEsit, string esitoErrore)
        {
            return esitoErrore + "<br>" + "Cod. " + codEsit + "<br>";
        }
        
        
        /// <summary>
        /// Looks up a named value under a fixed subkey of HKEY_LOCAL_MACHINE, opened read-only. It
        /// returns the value's ToString text, or the empty string when the subkey or the value is
        /// missing; callers treat empty as "use the default URI".
        /// </summary>
        private string ReadValueRegistry(String pKey)
        {
            var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MedicalMedic_Millewin_Config", false);
            if (key != null)
            {
                Object o = key.GetValue(pKey);
                if (o != null)
                {
                    return o.ToString();
                }
                return String.Empty;
            }
            return String.Empty;
        }
        

        private string GetOptionalNodeText(XmlNode node, string key)
        {
            // The leading "//" makes the search start from the document root, not from node. The
            // first element with that name anywhere in the request is used, and a missing element
            // yields the empty string.
            XmlNode child = node.SelectSingleNode("//" + key);
            if (child == null) return String.Empty;
            return child.InnerText;
        }

        /// <summary>
        /// Creates an element with the given name and text. Setting InnerText escapes markup
        /// characters, so values holding XML, such as the serialized replies, are kept as text
        /// rather than nested elements.
        /// </summary>
        private static XmlNode CreateXmlNode(XmlDocument document, string name, string value)
        {
            XmlElement rt = document.CreateElement(name);
            rt.InnerText = value;
            return rt;
        }

        /// <summary>
        /// Masks credentials before logging. Each &lt;password&gt; or &lt;pinCode&gt; element's
        /// content becomes "***"; for example, &lt;pinCode&gt;abc&lt;/pinCode&gt; becomes
        /// &lt;pinCode&gt;***&lt;/pinCode&gt;. Singleline lets the content span lines, and the lazy
        /// match with the \1 back-reference ends at the nearest closing tag of the same name. Null
        /// or empty input is returned unchanged.
        /// </summary>
        private static string MaskCredentials(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            return Regex.Replace(xml, "<(password|pinCode)>.*?</\\1>", "<$1>***</$1>", RegexOptions.Singleline);
        }
        
        
        /// <summary>
        /// Holds the user-facing message texts. verificaDati returns some of them directly, and
        /// GetGenericErrorXml both searches exception messages for them and returns them. The
        /// fields are public and static, so a change anywhere in the process affects every Core
        /// instance.
        /// </summary>
        public static class FSEINIMessage
        {
            public static string MSG_SERV_NON_RAGG;
            public static string MSG_SERV_NON_RAGG_TIMEOUT;
            public static string MSG_SERV_CRED_NOT_VALID;
            public static string MSG_SERV_AUTHENTICATION_ERROR;
            public static string MSG_SERV_PASSW_EXPIRED;
            public static string MSG_SERV_USER_DISABLED;

            /// <summary>
            /// Assigns every message once, before the first access to any field. The
            /// password-expired text spans two lines through Environment.NewLine, while several
            /// others end in "\n".
            /// </summary>
            static FSEINIMessage()
            {
                FSEINIMessage.MSG_SERV_NON_RAGG = "Tempo massimo per l'elaborazione superato.\n";
                FSEINIMessage.MSG_SERV_NON_RAGG_TIMEOUT = "Servizio FSE momentaneamente non raggiungibile.\n";
                FSEINIMessage.MSG_SERV_CRED_NOT_VALID = "Credenziali FSE non valide. Ripetere l'accesso.";
                FSEINIMessage.MSG_SERV_AUTHENTICATION_ERROR = "Errore di autenticazione.\n";
                FSEINIMessage.MSG_SERV_PASSW_EXPIRED = "Password FSE scaduta." + Environment.NewLine +
                                                       "Aggiornarla nella propria area riservata FSE o recarsi presso gli uffici competenti della ASL.";
                FSEINIMessage.MSG_SERV_USER_DISABLED =
                    "Utente non abilitato all'utilizzo dei servizi FSE - erogati dalla Intest. Fiduciario - sulla piattaforma OTTIMIS.";
            }
        }
    }
}
