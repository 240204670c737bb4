/*
 * Wraps several SOAP web services behind one COM-visible class. Each service method follows the
 * same path: it loads endpoint settings from a mapped configuration file and builds a WCF channel
 * from a named endpoint. It then adds an HTTP Basic Authorization header through an
 * OperationContextScope, calls one operation and checks the reply's error fields. The reply comes
 * back either as XML text or as a proxy object. RicercaAssistito calls EsenzioniPatologiaAssistito
 * and EsenzioniRedditoAssistito and merges their results, the string overload of
 * InserimentoAssistito parses XML into a DTO and forwards to the DTO overload, and the methods
 * returning XML share the static ToXml.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Configuration;
using System.ServiceModel.Configuration;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SAR_Lazio.NreService;
using SAR_Lazio.ListaEsentiRedditoService;
using SAR_Lazio.ListaAssistitiMedicoService;
using SAR_Lazio.sarServiceStatoInvii;
using SAR_Lazio.sarAnaliticoStatoInvii;
using SAR_Lazio.InserimentoAssistitoService;
using SAR_Lazio.RicercaAssistitoService;

namespace SAR_Lazio
{
    /// <summary>
    /// COM clients reach this class through the ProgId LazioCom. ClassInterfaceType.None means no
    /// class interface is generated, so the members callable from COM are those of ILazio, declared
    /// as the default interface.
    /// </summary>
    [ComVisible(true), ProgId("LazioCom"), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ILazio))]
    public class SAR_Lazio_Services : ILazio
    {
        /// <summary>
        /// Requests a lot using the doctor's fiscal code, the region code and the lot identifier.
        /// It returns the serialized LottoRicevutaNRE receipt, or "&lt;EMPTY&gt;&lt;/EMPTY&gt;"
        /// when the receipt is null.
        /// </summary>
        public string RichiestaLottoNRE(string codiceFiscaleMedico, string codiceRegione, string identificativoLotto, string username, string password)
        {

            // The request DTO is filled before any network setup, so a configuration failure below
            // never sees a half-built request.
            LottoRichiestaNRE lottoReq = new LottoRichiestaNRE();
            lottoReq.CFMedico = codiceFiscaleMedico;
            lottoReq.CodRegione = codiceRegione;
            lottoReq.IdentificativoLotto = identificativoLotto;

            // ServerCertificateValidationCallback is a static on ServicePointManager, so this
            // assignment applies to every HTTPS connection in the process, not only this call.
            // Each service method reassigns the same lambda, which accepts a server certificate
            // only when SslPolicyErrors is None.
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            // A DLL loaded by a host process would otherwise read the host executable's config.
            // Opening a mapped file lets the bindings and endpoints for these services live in
            // SarLazio.dll.config.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            // The name must match an endpoint element for the richiestaLottoPT contract in that
            // file. The null endpoint address means the address also comes from the configuration.
            ConfigurationChannelFactory<richiestaLottoPT> factory = new ConfigurationChannelFactory<richiestaLottoPT>("nreRichiestaLottoPort", config, null);
            // These UserName credentials are used only if the configured binding's security asks
            // for them; the same pair is also sent below as an explicit Basic header.
            factory.Credentials.UserName.UserName = username;
            factory.Credentials.UserName.Password = password;
            

            richiestaLottoPT client;

            // Disposing the factory at the end of this block closes it together with the channel
            // it created, including when the call throws.
            using (factory)
            {
                client = factory.CreateChannel();

                // While the scope is open, OperationContext.Current refers to this channel's
                // context. The message property added inside the scope is therefore attached to
                // the calls made on client within it, so the scope must exist before the property
                // is added.
                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    // The header value is "Basic " plus Base64 of the UTF-8 bytes of
                    // username:password; for example "user" and "pw" give "user:pw", which encodes
                    // to "dXNlcjpwdw==", so the header is "Basic dXNlcjpwdw==".
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    // The HTTP transport copies the headers of an HttpRequestMessageProperty,
                    // stored under the key HttpRequestMessageProperty.Name, onto the outgoing HTTP
                    // request. This is how the Authorization header reaches the server regardless
                    // of the binding's own credential handling.
                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    // Add throws if a property with this name is already present, so the header is
                    // added once per scope.
                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    richiestaLottoRequest request = new richiestaLottoRequest(lottoReq);

                    // The call blocks until the service replies or the binding's timeout expires;
                    // faults surface as exceptions and leave this method through the using blocks.
                    var response = client.richiestaLotto(request);

                    return ToXml(response.LottoRicevutaNRE);                    
                }

            }
        }

        /// <summary>
        /// Looks up a patient by fiscal code and, if found, returns one XML document holding the
        /// registry data plus disease and income exemptions fetched from two other services.
        /// codFiscMed is used only for those two follow-up calls. No factory credentials are set
        /// here, so authentication rests on the Basic header alone.
        /// </summary>
        public string RicercaAssistito(string username, string password, string codFiscMed, string codiceFiscale)
        {
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            // Uses the endpoint named RicercaAssistito in the same mapped config file.
            ConfigurationChannelFactory<RicercaAssistitoService.RicercaAssistito> factory = new ConfigurationChannelFactory<RicercaAssistitoService.RicercaAssistito>("RicercaAssistito", config, null);

            RicercaAssistitoService.RicercaAssistito client;

            using (factory)
            {
                client = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    // Only the codiceFiscale field of the search DTO is filled; every other search
                    // field is left as the DTO's constructor sets it.
                    interrogaArchivioRequest request = new interrogaArchivioRequest();
                    RicercaAssistitoService.AssistitoDTO search = new RicercaAssistitoService.AssistitoDTO();
                    //ricerca per codice fiscale
                    search.codiceFiscale = codiceFiscale;
                    request.objTS = search;

                    //chiamata al servizio
                    var response = client.interrogaArchivio(request);

                    //gestione errori
                    if (response.interrogaArchivioReturn.isOperazioneValida == false)
                    {

                        // The error text joins every descrizioneMessaggio, each followed by
                        // "\n\r"; for example, messages "A" and "B" give "A\n\rB\n\r", and the
                        // result becomes the exception message.
                        var mess = string.Empty;
                        foreach (var item in response.interrogaArchivioReturn.listaMessaggi)
                        {
                            mess += item.descrizioneMessaggio + "\n\r";

                        }

                        // The exception is thrown inside both using blocks, so the scope and the
                        // factory are disposed on the way out.
                        throw (new Exception(mess));
                    }

                    //oggetto di restituzione
                    AssistitoEsenzioni assistito = new AssistitoEsenzioni();
                    // Anagrafica receives the whole interrogaArchivioReturn object, so its
                    // validity flag and message list are serialized along with the patient data.
                    assistito.Anagrafica = response.interrogaArchivioReturn;
                    //chiamata servizio esenzioni patologia
                    try
                    {
                        // The nested call builds its own factory, channel and scope while this
                        // method's scope is still open; the inner scope replaces
                        // OperationContext.Current and restores it when disposed. Any exception
                        // from it, not only a missing-exemption error, is swallowed, leaving
                        // EsenzioniPatologia as AssistitoEsenzioni initialized it.
                        assistito.EsenzioniPatologia = EsenzioniPatologiaAssistito(username, password, codFiscMed, codiceFiscale);
                    }
                    catch (Exception)
                    {
                        //gestione errori
                        //se non ci sono esenzioni di patologia restituiamo 0 elementi
                    }


                    //chiamata servizio esenzioni reddito
                    try
                    {
                        // Only the esenzioni collection of the returned DTO is kept. An exception
                        // from the call, including one thrown while reading esenzioni from a null
                        // result, is swallowed by the catch below.
                        assistito.EsenzioniReddito = EsenzioniRedditoAssistito(username, password, codFiscMed, codiceFiscale).esenzioni;
                    }
                    catch (Exception)
                    {
                        //gestione errori
                        //se non ci sono esenzioni di redito restituiamo 0 elementi
                    }


                    // Serialized by ToXml with the runtime type AssistitoEsenzioni, so element
                    // names follow that class and the proxy types it contains.
                    return ToXml(assistito);

                }

            }
        }


        /// <summary>
        /// Returns a summary of submission states between two dates for an encoded PIN, as
        /// hand-built XML with the records sorted by protocol number, highest first. It signals two
        /// cases by exception message, "MA03" and "NO_RESULT", which callers can compare against
        /// Exception.Message.
        /// </summary>
        public string StatoSinteticoInvii(string iniRange, string fineRange, string encPin, string username, string password)
        {
            // The range strings and the PIN are passed through unchanged; their format is whatever
            // the service expects.
            ElencoSinteticoStatoInviiDTO search = new ElencoSinteticoStatoInviiDTO();
            search.dataIniRange = iniRange;
            search.dataFineRange = fineRange;
            search.pinCodeIn = encPin;

            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            // Uses the endpoint ElencoSinteticoStatoInvii; credentials are set both on the factory
            // and, below, as a Basic header.
            ConfigurationChannelFactory<ElencoSinteticoStatoInvii> factory = new ConfigurationChannelFactory<ElencoSinteticoStatoInvii>("ElencoSinteticoStatoInvii", config, null);
            factory.Credentials.UserName.UserName = username;
            factory.Credentials.UserName.Password = password;

            ElencoSinteticoStatoInvii client;

            using (factory)
            {
                client = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    visualizzaElencoStatoInviiRequest request = new visualizzaElencoStatoInviiRequest(search);

                    try
                    {
                        // Everything from the call to the returned string runs inside this try, so
                        // a failure in sorting or XML building also goes through the Abort path.
                        var response = client.visualizzaElencoStatoInvii(request);

                        // Only the first message is inspected. If its code is MA03 the call ends
                        // with an exception carrying just that code; any other code, or a list
                        // that is null or empty, lets processing continue to the records.
                        if (response.visualizzaElencoStatoInviiReturn.listaMessaggi != null
                            && response.visualizzaElencoStatoInviiReturn.listaMessaggi.Count() > 0
                            && response.visualizzaElencoStatoInviiReturn.listaMessaggi.FirstOrDefault().codiceMessaggio == "MA03")
                        {
                            throw (new Exception("MA03"));
                        }

                        // A null or empty record array is reported as the exception "NO_RESULT"
                        // rather than as an empty XML list.
                        if (response.visualizzaElencoStatoInviiReturn.arrayRecordStatoInvii == null || response.visualizzaElencoStatoInviiReturn.arrayRecordStatoInvii.Count() == 0)
                        {
                            throw (new Exception("NO_RESULT"));
                        }

                        // The sort compares protocolloSac as integers, so "9", "10" and "100" come
                        // out as 100, 10, 9, where a string sort would give 9, 100, 10.
                        // Convert.ToInt32 turns null into 0 and throws on non-numeric text or
                        // values beyond the int range. The sort runs lazily when the foreach below
                        // first enumerates it.
                        var ordered = response.visualizzaElencoStatoInviiReturn.arrayRecordStatoInvii.OrderByDescending(rec => Convert.ToInt32(rec.protocolloSac));

                        XDocument document = new XDocument();
                        // The output shape is ElencoSinteticoStatoInviiDTO containing one
                        // arrayRecordStatoInvii, which holds an ElencoStatoInviiRecord with
                        // dataInvio, protocolloSac and statoInvio for each record.
                        XElement data_root = new XElement("ElencoSinteticoStatoInviiDTO");
                        data_root.Add(new XElement("arrayRecordStatoInvii"));
                        foreach (var rec in ordered)
                        {
                            XElement record = new XElement("ElencoStatoInviiRecord");
                            record.Add(new XElement("dataInvio", rec.dataInvio));
                            record.Add(new XElement("protocolloSac", rec.protocolloSac));
                            record.Add(new XElement("statoInvio", rec.statoInvio));
                            data_root.Element("arrayRecordStatoInvii").Add(record);
                        }
                        document.Add(data_root);

                        // XDocument.ToString returns indented XML without an XML declaration.
                        return document.ToString();
                    }
                    catch (Exception)
                    {
                        // Abort moves the factory straight to the Closed state without waiting for
                        // pending work. The rethrow then keeps the original exception and stack
                        // trace for the caller.
                        factory.Abort();
                        throw;
                    }
                    finally
                    {
                        // Runs on success and after Abort; on an already closed factory Close does
                        // nothing, and the enclosing using then disposes it once more.
                        factory.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns per-prescription outcomes between two dates, each with its list of errors, as
        /// hand-built XML sorted by protocol number, highest first. "MA03" and "NO_RESULT" are
        /// signalled by exception message as in StatoSinteticoInvii, but without an explicit Abort;
        /// disposal is left to the using blocks.
        /// </summary>
        public string StatoAnaliticoInvii(string iniRange, string fineRange, string encPin, string username, string password)
        {
            ElencoAnaliticoEsitoRicetteDTO search = new ElencoAnaliticoEsitoRicetteDTO();
            search.dataIniRange = iniRange;
            search.dataFineRange = fineRange;
            search.pinCodeIn = encPin;

            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            ConfigurationChannelFactory<ElencoAnaliticoEsitoRicette> factory = new ConfigurationChannelFactory<ElencoAnaliticoEsitoRicette>("ElencoAnaliticoEsitoRicette", config, null);
            factory.Credentials.UserName.UserName = username;
            factory.Credentials.UserName.Password = password;

            ElencoAnaliticoEsitoRicette client;

            using (factory)
            {
                client = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    visualizzaElencoStatoRicetteRequest request = new visualizzaElencoStatoRicetteRequest(search);

                    var response = client.visualizzaElencoStatoRicette(request);

                    // As in the summary list, only the first message's code is compared with MA03.
                    if (response.visualizzaElencoStatoRicetteReturn.listaMessaggi != null
                        && response.visualizzaElencoStatoRicetteReturn.listaMessaggi.Count() > 0
                        && response.visualizzaElencoStatoRicetteReturn.listaMessaggi.FirstOrDefault().codiceMessaggio == "MA03")
                    {
                        throw (new Exception("MA03"));
                    }

                    if (response.visualizzaElencoStatoRicetteReturn.elencoEsitoRicetteRecords == null || response.visualizzaElencoStatoRicetteReturn.elencoEsitoRicetteRecords.Count() == 0)
                    {
                        throw (new Exception("NO_RESULT"));
                    }

                    // Same integer ordering as StatoSinteticoInvii; for example protocols "7" and
                    // "12" come out as 12 then 7.
                    var ordered = response.visualizzaElencoStatoRicetteReturn.elencoEsitoRicetteRecords.OrderByDescending(rec => Convert.ToInt32(rec.protocolloSac));

                    XDocument document = new XDocument();
                    XElement data_root = new XElement("ElencoAnaliticoEsitoRicetteDTO");
                    data_root.Add(new XElement("elencoEsitoRicetteRecords"));
                    foreach (var rec in ordered)
                    {
                        // Each ElencoEsitoRicetteRecord holds dataAccoglienza, protocolloSac and
                        // codRicetta, followed by an errori element.
                        XElement record = new XElement("ElencoEsitoRicetteRecord");
                        record.Add(new XElement("dataAccoglienza", rec.dataAccoglienza));
                        record.Add(new XElement("protocolloSac", rec.protocolloSac));
                        record.Add(new XElement("codRicetta", rec.codRicetta));

                        // The errori element is added even when the record has no errors, in which
                        // case it serializes as an empty <errori /> element; each error becomes an
                        // Errori child with codice and descrizione.
                        XElement errori = new XElement("errori");
                        foreach (var erroreRec in rec.errori)
                        {
                            XElement errore = new XElement("Errori");
                            errore.Add(new XElement("codice", erroreRec.codice));
                            errore.Add(new XElement("descrizione", erroreRec.descrizione));
                            errori.Add(errore);
                        }
                        record.Add(errori);

                        data_root.Element("elencoEsitoRicetteRecords").Add(record);

                    }
                    document.Add(data_root);

                    return document.ToString();

                }

            }
        }

        /// <summary>
        /// Builds the insertion DTO from an XML string and forwards to the DTO overload. Each XPath
        /// is relative to the loaded root element, so the text must have a root whose child is
        /// Elenco_pazienti. Only the first matching PAZIENTE is read.
        /// </summary>
        public string InserimentoAssistito(string username, string password, string xmlAssistitoMw)
        {
            // An empty string is rejected as well as null, both before any parsing or network
            // work.
            if (string.IsNullOrEmpty(xmlAssistitoMw))
                throw new ArgumentNullException("xmlAssistito", "Anagrafica assistito non valorizzata");

            var assistito = new InserimentoAssistitoService.AssistitoDTO();

            XmlReader myReader = XmlReader.Create(new StringReader(xmlAssistitoMw));
            // XElement.Load throws XmlException if the text is not well-formed XML, before any
            // service is contacted.
            XElement elem = XElement.Load(myReader);

            // Each of these thirteen paths must exist: XPathSelectElement returns null for a
            // missing element, and reading Value on it throws NullReferenceException, so the
            // service is not called.
            assistito.capResidenza = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/PERSONA/RESIDENZA/INDIRIZZO/cap").Value;
            assistito.codiceAslAssistenza = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/ASL_DI_ASSISTENZA/ASL/codice_asl").Value;
            assistito.codiceAslResidenzaAsl = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/ASL_DI_APPARTENENZA/ASL/codice_asl").Value;
            assistito.codiceAssistito = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/codice_sanitario").Value;
            assistito.codiceComuneResidenza = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/PERSONA/RESIDENZA/INDIRIZZO/codice_comune_istat").Value;
            assistito.codiceFiscale = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale").Value;
            assistito.codiceFiscaleMedico = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/MMG/PERSONA/codice_fiscale").Value;
            assistito.codiceRegioneAssistenza = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/ASL_DI_ASSISTENZA/ASL/codice_regione").Value;
            assistito.codiceRegioneResidenzaAsl = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/ASL_DI_APPARTENENZA/ASL/codice_regione").Value;
            assistito.cognome = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/PERSONA/cognome").Value;
            assistito.cognomeMedico = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/MMG/PERSONA/cognome").Value;
            assistito.comuneNascita = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/PERSONA/NASCITA/comune").Value;
            assistito.comuneResidenza = elem.XPathSelectElement("Elenco_pazienti/PAZIENTE/PERSONA/RESIDENZA/INDIRIZZO/comune").Value;

            // The parsed DTO goes to the overload below, which does the network work.
            return InserimentoAssistito(username, password, assistito);
        }

        /// <summary>
        /// Sends an already filled DTO to the insertion service. It throws with the joined message
        /// descriptions when the service marks the operation invalid; otherwise it returns the
        /// first message's description, or an empty string when there are no messages.
        /// </summary>
        public string InserimentoAssistito(string username, string password, InserimentoAssistitoService.AssistitoDTO assistito)
        {
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            // Uses the endpoint InserisciAssistito; as in RicercaAssistito, only the Basic header
            // carries the credentials.
            ConfigurationChannelFactory<InserimentoAssistitoService.InserisciAssistito> factory = new ConfigurationChannelFactory<InserimentoAssistitoService.InserisciAssistito>("InserisciAssistito", config, null);

           
            using (factory)
            {
                var client = factory.CreateChannel();

                //applico credenziali di accesso
                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    //richiesta al servizio
                    inserisciAssistitoRequest request = new inserisciAssistitoRequest();
                    request.objTS = assistito;

                    //risposta del servizio
                    inserisciAssistitoResponse response = client.inserisciAssistito(request);

                    //controllo errori
                    if (response.inserisciAssistitoReturn.isOperazioneValida == false)
                    {
                        //errore
                        string mess = string.Empty;
                        // Messages are joined with "\n\r" after each one, as in RicercaAssistito.
                        foreach (var item in response.inserisciAssistitoReturn.listaMessaggi)
                        {
                            mess += item.descrizioneMessaggio + "\n\r";
                        }

                        throw new Exception(mess);
                    }


                    // On success the first message's text is the whole result; for example, a
                    // single success message "OK" returns "OK", and any later messages are
                    // dropped.
                    string descrizione = string.Empty;
                    if (response.inserisciAssistitoReturn.listaMessaggi.Count() > 0)
                        descrizione = response.inserisciAssistitoReturn.listaMessaggi[0].descrizioneMessaggio;

                    return descrizione;

                }

            }
        }


        /// <summary>
        /// Lists the patients of a doctor, identified by PIN, fiscal code, region and local health
        /// unit codes. It returns the serialized visualizzaElencoAssistitiReturn or throws with the
        /// joined messages when the operation is marked invalid.
        /// </summary>
        public string ListaAssistitiMedico(string username, string password, string pinCode, string codFiscMed, string codRegMed, string codAslMed)
        {
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            ConfigurationChannelFactory<ElencoAssistiti> factory = new ConfigurationChannelFactory<ElencoAssistiti>("ElencoAssistitiPort", config, null);

            using (factory)
            {
                var client = factory.CreateChannel();

                //applico credenziali di accesso
                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    //compilo la richiesta
                    visualizzaElencoAssistitiRequest request = new visualizzaElencoAssistitiRequest();
                    // The request wraps its DTO two levels deep, so both wrapper objects must be
                    // created before the four fields can be set.
                    request.visualizzaElencoAssistiti = new visualizzaElencoAssistiti();
                    request.visualizzaElencoAssistiti.elencoAssistitiDTO = new ElencoAssistitiDTO();
                    request.visualizzaElencoAssistiti.elencoAssistitiDTO.pinCodeIn = pinCode;
                    request.visualizzaElencoAssistiti.elencoAssistitiDTO.codFiscMed = codFiscMed;
                    request.visualizzaElencoAssistiti.elencoAssistitiDTO.codRegMedIn = codRegMed;
                    request.visualizzaElencoAssistiti.elencoAssistitiDTO.codAslMedIn = codAslMed;

                    //chiamata al servizio
                    var response = client.visualizzaElencoAssistiti(request);

                    //controllo errori
                    if (response.visualizzaElencoAssistitiResponse.visualizzaElencoAssistitiReturn.isOperazioneValida == false)
                    {
                        //errori
                        string mess = string.Empty;
                        // The list is read from the doubly wrapped response, the same path used
                        // for the validity check above.
                        foreach (var item in response.visualizzaElencoAssistitiResponse.visualizzaElencoAssistitiReturn.listaMessaggi)
                        {
                            mess += item.descrizioneMessaggio + "\n\r";

                        }

                        throw (new Exception(mess));
                    }

                    // The serialized object includes the validity flag and messages together with
                    // the patient list.
                    return ToXml(response.visualizzaElencoAssistitiResponse.visualizzaElencoAssistitiReturn);
                    
                }

            }
        }


        /// <summary>
        /// Fetches the list of patients exempt on income grounds. The request is sent with no
        /// fields set here, so what is returned depends only on the credentials and the configured
        /// endpoint.
        /// </summary>
        public string ListaEsentiRedditoMedico(string username, string password)
        {
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            ConfigurationChannelFactory<ListaEsentiRedditoService.ListaEsentiRedditoService> factory = new ConfigurationChannelFactory<ListaEsentiRedditoService.ListaEsentiRedditoService>("ListaEsentiReddito", config, null);

            
            using (factory)
            {
                var client = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    //compilo il messaggio per daspecifico
                    listaEsentiPerRedditoRequest request = new listaEsentiPerRedditoRequest();

                    //chiamo il servizio
                    var response = client.listaEsentiPerReddito(request);

                    //controllo errori
                    if (!string.IsNullOrEmpty(response.listaEsentiPerRedditoReturn.codiceErrore))
                    {
                        var errore = string.Empty;

                        //errore generico senza messaggi
                        errore = response.listaEsentiPerRedditoReturn.descrizioneErrore + "(" + response.listaEsentiPerRedditoReturn.codiceErrore + ")";

                        throw (new Exception(errore));

                    }


                    // Only assistitiEsenti is serialized; if it is null, ToXml returns
                    // "<EMPTY></EMPTY>".
                    return ToXml(response.listaEsentiPerRedditoReturn.assistitiEsenti);
                    
                }

            }
        }


        /// <summary>
        /// Returns the proxy DTO itself instead of XML, which lets RicercaAssistito place its
        /// esenzioni directly into the combined result.
        /// </summary>
        public SAR_Lazio.EsenzioniRedditoAssistitoService.AssistitoEseRedditoDTO EsenzioniRedditoAssistito(string username, string password, string codFiscMed, string codFiscAss)
        {
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            ConfigurationChannelFactory<EsenzioniRedditoAssistitoService.InterrogaAssEseRed> factory = new ConfigurationChannelFactory<EsenzioniRedditoAssistitoService.InterrogaAssEseRed>("InterrogaAssEseRed", config, null);

            
            using (factory)
            {
                var client = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    //compilo il messaggio
                    EsenzioniRedditoAssistitoService.interrogaAssEseRedditoRequest request = new EsenzioniRedditoAssistitoService.interrogaAssEseRedditoRequest();

                    // The doctor's and the patient's fiscal codes are the only request fields set.
                    request.cfMedico = codFiscMed;

                    //richiedo le esenzioni per ln dll'assfistito
                    request.cfAssistito = codFiscAss;

                    //chiamo il servizio
                    var response = client.interrogaAssEseReddito(request);

                    //controllo errori
                    if (!string.IsNullOrEmpty(response.interrogaAssEseRedditoReturn.codErrore))
                    {
                        var errore = response.interrogaAssEseRedditoReturn.descErrore;

                        throw (new Exception(errore));

                    }


                    // The DTO is returned as received; it is not checked for null here.
                    return response.interrogaAssEseRedditoReturn.assistitoEseReddito;
                    
                }

            }
        }


        /// <summary>
        /// Fetches a patient's disease exemptions. The call counts as successful only when
        /// codiceEsito is exactly "000"; any other value, including null, throws with
        /// descrizioneEsito. On success the whole result object is returned, so the caller also
        /// receives the outcome fields.
        /// </summary>
        public SAR_Lazio.EsenzioniPatologiaAssistitoService.RisultatoEsenzioniPatologiaAssistito EsenzioniPatologiaAssistito(string username, string password, string codFiscMed, string codFiscAss)
        {
            ServicePointManager.ServerCertificateValidationCallback = (obj, X509certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = "SarLazio.dll.config" }, ConfigurationUserLevel.None);
            // Uses the endpoint EsenzioniPatologiaAssistitoServicePort; credentials travel only in
            // the Basic header.
            ConfigurationChannelFactory<EsenzioniPatologiaAssistitoService.EsenzioniPatologiaAssistitoService> factory = new ConfigurationChannelFactory<EsenzioniPatologiaAssistitoService.EsenzioniPatologiaAssistitoService>("EsenzioniPatologiaAssistitoServicePort", config, null);

            using (factory)
            {
                var client = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)client))
                {
                    string authInfo = username + ":" + password;
                    authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
                    string authorizationHeader = "Basic " + authInfo;

                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers[HttpRequestHeader.Authorization] = authorizationHeader;

                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, requestMessage);

                    //compilo il messaggio
                    EsenzioniPatologiaAssistitoService.esenzioniPatologiaPerAssistitoRequest request = new EsenzioniPatologiaAssistitoService.esenzioniPatologiaPerAssistitoRequest();

                    // The request carries a nested esenzioniPatologiaPerAssistito object holding
                    // both fiscal codes, built with an object initializer.
                    request.esenzioniPatologiaPerAssistito = new EsenzioniPatologiaAssistitoService.esenzioniPatologiaPerAssistito() { codiceFiscaleAssistito = codFiscAss, codiceFiscaleMedico = codFiscMed };

                    //chiamo il servizio
                    var response = client.esenzioniPatologiaPerAssistito(request);

                    //controllo errori
                    if (response.esenzioniPatologiaPerAssistitoResponse.@return.codiceEsito != "000")
                    {
                        var errore = response.esenzioniPatologiaPerAssistitoResponse.@return.descrizioneEsito;

                        throw (new Exception(errore));

                    }


                    return response.esenzioniPatologiaPerAssistitoResponse.@return;
                    
                }

            }
        }

        /// <summary>
        /// Serializes any object with XmlSerializer. Null becomes the fixed text
        /// "&lt;EMPTY&gt;&lt;/EMPTY&gt;" instead of an exception.
        /// </summary>
        public static string ToXml(Object objToSerialize)
        {
            if (objToSerialize == null)
                return "<EMPTY></EMPTY>";

            // The serializer is built for the runtime type, not the declared Object, so a proxy
            // instance is written with its own element names. A type XmlSerializer cannot handle
            // throws InvalidOperationException here.
            System.Xml.Serialization.XmlSerializer xml = new System.Xml.Serialization.XmlSerializer(objToSerialize.GetType());
            using (StringWriter strmWriter = new StringWriter())
            {
                // A StringWriter reports UTF-16 as its encoding, so the XML declaration in the
                // result names utf-16, even though the method returns a .NET string.
                xml.Serialize(strmWriter, objToSerialize);
                return strmWriter.ToString();
            }
        }

    }
}
