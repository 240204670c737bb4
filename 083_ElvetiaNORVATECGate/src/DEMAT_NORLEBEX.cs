/*
 * Sends, cancels and displays electronic prescriptions for one regional service, on top of the
 * workflow hooks of DEMAT_BASE. The prescription XML first goes through a stylesheet and
 * encryption in GetXmlExternalPrescription. The send and cancel hooks then choose between two SOAP
 * service families: the NSSN family when find_nonSsn() is true and the response dataset version
 * starts with "3.", the standard family otherwise. Each service method builds a typed request from
 * the XML, calls the service with a client certificate, and turns the returned result code into a
 * ServerResponseStatusType plus user and internal messages. All of them share _norlebexUtils,
 * which is built lazily by ReinizializzaServizi from card data read from a file, from the session
 * or from regional parameters. They also change process-wide ServicePointManager and proxy
 * settings before each call.
 */
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using PelleRa;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_NORLEBEX : DEMAT_BASE
    {
        /// <summary>
        /// Built only by ReinizializzaServizi, and every service method checks it for null first.
        /// Once it is set it is reused for the rest of the object's life. Card data loaded later
        /// does not reach it unless it is set back to null.
        /// </summary>
        private Main _norlebexUtils;
        /// <summary>
        /// PIN taken from the deserialized card data, or passed in directly. A non-empty value
        /// makes checkConfigFS and checkConfigSC skip all loading, so the first value found stays
        /// in use.
        /// </summary>
        private String codiceDatoPerDatiTessera;
        /// <summary>
        /// Card serial number, paired with the PIN field. ReinizializzaServizi hands both to
        /// SetCardData with the PIN first.
        /// </summary>
        private String tipoDatiTessera;

        /// <summary>
        /// Runs the base initialisation first and then turns on asynchronous queue management.
        /// Because of this order, the value set here replaces anything base.Init assigned to the
        /// flag.
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            try
            {
                base.Init(projectId, sessionParameters);
                this.asyncNorvatecQueueManagment = true;
            }
            catch (Exception e)
            {
                // Any failure from base.Init or the flag assignment is logged under the "Init" tag
                // and then thrown again, so the caller still sees the exception.
                this.LogError("Init", e);
                throw e;
            }
        }

        #region DEMAT

        /// <summary>
        /// The IUP requirement for sending is the opposite of find_nonSsn(): a non-SSN prescription
        /// needs no IUP, and any other prescription does.
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            return false == this.find_nonSsn();
        }

        /// <summary>
        /// Red prescriptions always need an IUP, whatever the prescription content.
        /// </summary>
        protected override bool IsIupRequiredForRed()
        {
            return true;
        }

        /// <summary>
        /// Constant answer: a prescription timeout always asks for cancellation.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return true;
        }

        /// <summary>
        /// Constant answer: a rejected prescription is never marked as print-only.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }

        /// <summary>
        /// Every prescription passes this check; the XML argument is not read.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(String xmlMwPrescriptionPre)
        {
            return true;
        }

        /// <summary>
        /// Constant false: this gateway asks for no login step through this hook.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }

        /// <summary>
        /// Turns the internal prescription XML into the service's request XML. It sanitizes the
        /// input, applies the DEMAT_PRESCRIZIONE_NORLEBEX stylesheet, encrypts the prescription
        /// payload, then overwrites the ASL code and, in some cases, the patient and doctor fiscal
        /// codes. Both out messages always come back empty. Failures in the certificate load, the
        /// transform or LoadXml are not caught here and reach the caller.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription,
                                                             out String notifyMessage,
                                                             out String internalMessage)
        {
            XmlDocument xmlPresDoc;
            // The stylesheet is found by name and comes back as a Type, which TransformXml takes
            // in place of a file path.
            Type xslPres = MilleUtils.GetXsl("DEMAT_PRESCRIZIONE_NORLEBEX");
            // The key file path is anchored to the application base directory, so it does not
            // depend on the current working directory.
            var certFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"),
                                                          "DEMAT_NRE_PUBLIC.bin");

            LogDebug("GetXmlExternalPrescription - Inizio prima", null);
            // The crypto provider is created before any transformation work starts. If the key
            // file cannot be read, the method stops before the input is even sanitized.
            var crypto = Utility.GenericUtils.GetCryptoProvider(certFile);
            LogDebug("GetXmlExternalPrescription - determinato certificato", null);
            // The sanitized text replaces the parameter itself. The transform and the debug log at
            // the end therefore both see the cleaned form, not the caller's original string.
            xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);
            LogDebug("GetXmlExternalPrescription - Sanitized", null);
            xmlPresDoc = new XmlDocument();
            // The transform output must be well-formed XML, because LoadXml throws on anything
            // else and nothing here catches it.
            xmlPresDoc.LoadXml(MilleUtils.TransformXml(xmlMwPrescription,
                                                       xslPres,
                                                       DAO.Millewin.ManagerProxy.getInstance().XmlResolver));
            LogDebug("GetXmlExternalPrescription - Completata la trasformazione della prescrizione tramite il foglio di stile", null);

            //codificare in base64 e NrE
            var prescrizioneXmlNode = xmlPresDoc.SelectSingleNode("ricetta/prescrizione");
            // Only a present, non-empty ricetta/prescrizione element is replaced by its encrypted
            // Base64 form. A missing or empty element stays as the stylesheet produced it.
            if (prescrizioneXmlNode != null && string.IsNullOrEmpty(prescrizioneXmlNode.InnerText) == false)
            {
                prescrizioneXmlNode.InnerText = MilleUtils.EncryptBase64(crypto, prescrizioneXmlNode.InnerText);
            }
            LogDebug("GetXmlExternalPrescription - criptata prescrizione", null);

            // Whatever ASL code the stylesheet wrote, it is replaced with the prescription owner's
            // code. This happens only when the element exists, and a missing element is not added.
            var codice_aslXmlNode = xmlPresDoc.SelectSingleNode("ricetta/codice_asl");
            if (codice_aslXmlNode != null)
            {
                codice_aslXmlNode.InnerText = this.intestatarioRicetta.CodiceAsl;
            }

            // Starts as true, so any user type other than InternalDoctor keeps the stylesheet's
            // fiscal codes unchanged.
            bool firmatario_ha_suoi_nre = true;
            if (this.utenteCorrente.Tipo == TipoUtente.InternalDoctor)
            {
                // Only the exact string "S" counts as true. For example "s", "N", an empty value
                // or null all give false, and then the two fiscal codes below are overwritten.
                firmatario_ha_suoi_nre = ("S" == this.readOnlyMetadata.OPZIONE_firmatario_ha_suoi_nre);
            }
            // When the signer has no NRE codes of their own, the patient code becomes the holder's
            // fiscal code and the first doctor code becomes the signer's. Each replacement happens
            // only if its element is present.
            if (!firmatario_ha_suoi_nre)
            {
                var cfAssistito = xmlPresDoc.SelectSingleNode("ricetta/cf_assistito");
                if (cfAssistito != null)
                {
                    cfAssistito.InnerText = this.titolareAssistito.CodiceFiscale;
                }
                var cf_medico1 = xmlPresDoc.SelectSingleNode("ricetta/cf_medico1");
                if (cf_medico1 != null)
                {
                    cf_medico1.InnerText = this.firmatarioRicetta.CodiceFiscale;
                }
            }

            // Nothing in this path produces a message: the out parameters are set to empty just
            // before returning.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Both the sanitized input and the final document are written to the debug log before
            // returning. The log therefore shows the encrypted prescription, not the plain one.
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwPrescription, "xmlMwPrescription", true);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(xmlPresDoc, "prescrizioneXmlNode", true);
            return xmlPresDoc.InnerXml;
        }

        /// <summary>
        /// Cancellation XML passes through unchanged. The cancel service methods therefore read
        /// ricetta/cfMedico, ricetta/nre, ricetta/nrbe and ricetta/codicePaziente straight from the
        /// caller's document.
        /// </summary>
        protected override String GetXmlExternalCancellation(String xmlMwCancellation,
                                                             out String notifyMessage,
                                                             out String internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            return xmlMwCancellation;
        }

        /// <summary>
        /// Chooses the service family for a send. For example, with find_nonSsn() true and
        /// DataSetVersion "3.2" the NSSN method is called. With "2.9", or with find_nonSsn() false,
        /// the standard method is called. The out values come from whichever method runs.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(String xmlExternalPrescription,
                                                                          out String xmlInternalResponse,
                                                                          out String notifyMessage,
                                                                          out String internalMessage)
        {
            xmlInternalResponse = String.Empty;
            notifyMessage = String.Empty;
            internalMessage = String.Empty;

            ServerResponseStatusType ret = default(ServerResponseStatusType);

            // The && stops after a false find_nonSsn(), so DataSetVersion is read only for non-SSN
            // prescriptions.
            if (find_nonSsn() && 
                responseMetadata.DataSetVersion.StartsWith("3.")) //modello NRE regionale = nuovo modello tessera sanitaria
            {
                ret = CallPrescriptionServiceNSSN(
                    xmlExternalPrescription,

           out xmlInternalResponse,
           out notifyMessage,
           out internalMessage);
            }
            else
            {
                ret = CallPrescriptionService(
                    xmlExternalPrescription,

           out xmlInternalResponse,
           out notifyMessage,
           out internalMessage);
            }
            return ret;
        }

        /// <summary>
        /// Turns a card-data XML string into a CardData object through XmlSerializer.
        /// Encoding.ASCII turns any character outside ASCII into '?' before parsing. Text that is
        /// not valid CardData XML makes Deserialize throw InvalidOperationException, which goes
        /// back to the caller.
        /// </summary>
        private CardData DeserializeCardData(String datiTessera)
        {
            var cardDataStream = new MemoryStream(Encoding.ASCII.GetBytes(datiTessera));
            var x = new XmlSerializer(typeof(CardData));
            return (CardData)x.Deserialize(cardDataStream);
        }

        /// <summary>
        /// Rebuilds the services for the logged-in user, using that user's fiscal code and ASL
        /// code.
        /// </summary>
        private void ReinizializzaServizi()
        {
            ReinizializzaServizi(this.utenteCorrente.CodiceFiscale, this.utenteCorrente.CodiceAsl);
        }

        /// <summary>
        /// Passing an empty serial and PIN makes the full overload look up card data from
        /// configuration rather than use explicit values.
        /// </summary>
        private void ReinizializzaServizi(string cf_medico, string ce_asl)
        {
            ReinizializzaServizi(cf_medico, ce_asl, string.Empty, string.Empty);
        }

        /// <summary>
        /// Creates a new helper object, loads card data into it, and initialises the regional
        /// services for the given doctor and ASL. An empty serial selects configuration lookup. A
        /// non-empty serial, as DematVisualization passes, is used directly as serial, together
        /// with the given PIN.
        /// </summary>
        private void ReinizializzaServizi(string cf_medico, string ce_asl, string serial, string pin)
        {
            // The doctor's fiscal code goes to checkConfigFS as its file name, so the card file is
            // looked up as config\ plus that code. checkConfigSC runs only when checkConfigFS
            // returns false. If sessionParameters is null, neither check runs and the card fields
            // keep their current values.
            if (string.IsNullOrEmpty(serial) && this.sessionParameters != null)
            {
                if (!checkConfigFS(cf_medico) && !checkConfigSC())
                {
                    throw new DematException(DematNorlebexMessage.MSG_SERV_READER_SC_ERROR, ApplicationDemat.DEMAT_NORLEBEX);
                }
            }
            else
            {
                // Explicit values replace any card data loaded earlier, so a later configuration
                // lookup finds the PIN already set and loads nothing.
                this.codiceDatoPerDatiTessera = pin;
                this.tipoDatiTessera = serial;
            }
            // A new helper replaces the old one on every call, and the card data must be set on it
            // before the services are initialised.
            this._norlebexUtils = new Main();
            this._norlebexUtils.SetCardData(this.codiceDatoPerDatiTessera,
                                        this.tipoDatiTessera);
            this._norlebexUtils.InizializzaNORLEBEXServices(cf_medico,
                                                    ce_asl);
        }

        /// <summary>
        /// Fills the card fields from the session or from regional parameters when no PIN is loaded
        /// yet. It either returns true or throws DematException when no card data can be found.
        /// Unlike checkConfigFS, it stores the PIN exactly as deserialized, without esa2string.
        /// </summary>
        private bool checkConfigSC()
        {
            if (String.IsNullOrEmpty(this.codiceDatoPerDatiTessera))
            {
                String cardData = null;
                // The session entry takes priority. The regional CODICETESSERA parameter is read
                // only when the session holds no card XML.
                if (!this.sessionParameters.ContainsKey(ESA_CNS_AUTH.SessionParameters.CARDDATAXML))
                {
                    cardData = this.responseMetadata.RegionalParameters.GetParameter(RegionalParametersNORLEBEX.CODICETESSERA);
                    if (!String.IsNullOrEmpty(cardData))
                    {
                        // Copying the regional value into the session means later calls, including
                        // checkConfigFS, find it there first and skip the other sources.
                        this.sessionParameters.Add(ESA_CNS_AUTH.SessionParameters.CARDDATAXML, cardData);
                    }
                }
                else
                {
                    cardData = (String)this.sessionParameters[ESA_CNS_AUTH.SessionParameters.CARDDATAXML];
                }

                // Covers both a missing regional parameter and a session entry holding an empty
                // string.
                if (String.IsNullOrEmpty(cardData))
                {
                    throw new DematException(DematNorlebexMessage.MSG_SERV_READER_SC_ERROR, ApplicationDemat.DEMAT_NORLEBEX);
                }

                // Only the PIN and serial number of the deserialized card are kept; the rest of
                // the object is dropped.
                var cardDataXml = DeserializeCardData(cardData);
                this.codiceDatoPerDatiTessera = cardDataXml.Pin;
                this.tipoDatiTessera = cardDataXml.SerialNumber;
            }
            return true;
        }

        /// <summary>
        /// Loads card data from the session or from a per-doctor file under config. It returns
        /// false only when neither source gives any text. A PIN that is already loaded returns true
        /// at once without touching either source.
        /// </summary>
        private Boolean checkConfigFS(String module_cm_path)
        {
            // An already loaded PIN, whichever method set it, makes both sources unnecessary.
            if (string.IsNullOrEmpty(this.codiceDatoPerDatiTessera))
            {
                String cardData = null;
                if (!this.sessionParameters.ContainsKey(ESA_CNS_AUTH.SessionParameters.CARDDATAXML))
                {
                    // Relative path, so it resolves against the process working directory rather
                    // than the application base directory used for the certificate file. A missing
                    // file leaves no card data and so reaches the false return.
                    cardData = File.Exists(@"config\" + module_cm_path) ? File.ReadAllText(@"config\" + module_cm_path) : null;
                    // File content is cached under the same session key that checkConfigSC reads.
                    // Whichever method loads card data first therefore sets it for the rest of the
                    // session.
                    if (!String.IsNullOrEmpty(cardData))
                    {
                        this.sessionParameters.Add(ESA_CNS_AUTH.SessionParameters.CARDDATAXML, cardData);
                    }
                }
                else
                {
                    cardData = (string)this.sessionParameters[ESA_CNS_AUTH.SessionParameters.CARDDATAXML];
                }

                // Empty file content counts as missing, just like a missing file, and leads to the
                // false return.
                if (!string.IsNullOrEmpty(cardData))
                {
                    // Only the length of the card XML is logged, not its content.
                    LogDebug(@"strCardData: " + cardData.Length, null);
                    var cardDataXml = DeserializeCardData(cardData);
                    this.codiceDatoPerDatiTessera = cardDataXml.Pin.esa2string();
                    this.tipoDatiTessera = cardDataXml.SerialNumber;
                    return true;
                }
                else
                {
                    LogDebug(@"cardData NULL", null);
                    return false;
                }
            }
            else
            {
                // Reached when a PIN from an earlier load or from explicit arguments is already
                // present.
                LogDebug(@"pin NULL", null);
                return true;
            }
        }

        /// <summary>
        /// Sends a prescription to the NSSN service. It parses the transformed XML, makes sure the
        /// helper exists, configures the SOAP client, and copies the fields into the request.
        /// Missing elements become null through the ?. lookups. The result code is then mapped to a
        /// status, and service exceptions are sorted by message text. Only the service call and the
        /// result mapping are inside the try block, so failures while parsing or building the
        /// request reach the caller as exceptions.
        /// </summary>
        public ServerResponseStatusType CallPrescriptionServiceNSSN(
            string xmlExternalPrescription,
            out String xmlInternalResponse,
            out String notifyMessage,
            out String internalMessage)
        {
            xmlInternalResponse = String.Empty;

            XmlDocument xmlPresDoc = new XmlDocument();
            // A malformed string makes LoadXml throw here, before any network work and outside the
            // exception mapping further down.
            xmlPresDoc.LoadXml(xmlExternalPrescription);

            // The helper is built on first use, from the current user's fiscal code and ASL code.
            if (this._norlebexUtils == null)
            {
                this.ReinizializzaServizi();
            }
            
            // Both assignments change ServicePointManager for the whole process, so every later
            // HTTPS request made through it uses this callback and these protocols. The callback
            // accepts a server certificate only when the TLS stack reports no policy errors at
            // all.
            ServicePointManager.ServerCertificateValidationCallback = delegate (Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            demInvioPrescrittoNSSNWebReference.invioPrescrittoRicettaBianca invioDemArg = new demInvioPrescrittoNSSNWebReference.invioPrescrittoRicettaBianca();

            // The same registry value overrides the endpoint for both service families. When it is
            // set, NSSN and standard calls go to the same address. When it is empty or missing,
            // each family falls back to its own built-in default.
            String strServUrlHiveTalvaZo = getKeyTalvaZoDemURL(@"DEMAT_NORLEBEX_URL");

            if (string.IsNullOrEmpty(strServUrlHiveTalvaZo))
            {
                strServUrlHiveTalvaZo = @"https://pec.regione.norlebex.it/demservizi/invokeListenerRicetteBianche";
            }
            invioDemArg.Url = strServUrlHiveTalvaZo;

            // The user agent and product code both come from the helper, which is why it must be
            // initialised before this point.
            invioDemArg.UserAgent = this._norlebexUtils.UserInfo.GetUserAgent();
            // The client certificate is the static authentication certificate held by
            // PelleRa.Main, not a value taken from this object or its arguments.
            invioDemArg.ClientCertificates.Add(global::PelleRa.Main.CertificatoDiAutenticazione);
            // Timeout is in milliseconds: 10000 gives ten seconds for the send, half the twenty
            // seconds used by cancellation and visualization.
            invioDemArg.Timeout = 10000; //10 secondi
            demInvioPrescrittoNSSNWebReference.InvioPrescrittoRicettaBiancaRichiesta invioReq =
                new demInvioPrescrittoNSSNWebReference.InvioPrescrittoRicettaBiancaRichiesta();

            invioReq.prodottoCme = this._norlebexUtils.UserInfo.ProdottoCME;
            // Fields assigned without a check get null when the element is missing and an empty
            // string when it is empty. Fields guarded by IsNullOrEmpty stay unset in both cases.
            invioReq.cfMedico = xmlPresDoc.SelectSingleNode("ricetta/cfMedico")?.InnerText;
            invioReq.codRegione = xmlPresDoc.SelectSingleNode("ricetta/codRegione")?.InnerText;
            invioReq.codASLAo = xmlPresDoc.SelectSingleNode("ricetta/codASLAo")?.InnerText;
            // This guarded pattern repeats for every optional field: the node is looked up twice,
            // and its text is assigned only when non-empty.
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codStruttura")?.InnerText) == false)
            {
                invioReq.codStruttura = xmlPresDoc.SelectSingleNode("ricetta/codStruttura")?.InnerText;
            }
            invioReq.codSpecializzazione = xmlPresDoc.SelectSingleNode("ricetta/codSpecializzazione")?.InnerText;

            invioReq.specialClinica = xmlPresDoc.SelectSingleNode("ricetta/specialClinica")?.InnerText;
            invioReq.numIscrizAlbo = xmlPresDoc.SelectSingleNode("ricetta/numIscrizAlbo")?.InnerText;
            invioReq.indirMedico = xmlPresDoc.SelectSingleNode("ricetta/indirMedico")?.InnerText;
            invioReq.telefMedico = xmlPresDoc.SelectSingleNode("ricetta/telefMedico")?.InnerText;
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/testata1")?.InnerText) == false)
            {
                invioReq.testata1 = xmlPresDoc.SelectSingleNode("ricetta/testata1")?.InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/testata2")?.InnerText) == false)
            {
                invioReq.testata2 = xmlPresDoc.SelectSingleNode("ricetta/testata2")?.InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codicePaziente")?.InnerText) == false)
            {
                invioReq.codicePaziente = xmlPresDoc.SelectSingleNode("ricetta/codicePaziente")?.InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/cognNome")?.InnerText) == false)
            {
                invioReq.cognNome = xmlPresDoc.SelectSingleNode("ricetta/cognNome")?.InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/indirizzo")?.InnerText) == false)
            {
                invioReq.indirizzo = xmlPresDoc.SelectSingleNode("ricetta/indirizzo")?.InnerText;
            }
            invioReq.tipoPrescrizione = xmlPresDoc.SelectSingleNode("ricetta/tipoPrescrizione")?.InnerText;
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codDiagnosi")?.InnerText) == false)
            {
                invioReq.codDiagnosi = xmlPresDoc.SelectSingleNode("ricetta/codDiagnosi")?.InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/descrDiagnosi")?.InnerText) == false)
            {
                invioReq.descrDiagnosi = xmlPresDoc.SelectSingleNode("ricetta/descrDiagnosi")?.InnerText;
            }
            // The compilation date is read from an element whose name has the siscoDateUS_OO
            // suffix, so the stylesheet must produce that exact name. The standard path reads a
            // different suffix.
            invioReq.dataCompilazione = xmlPresDoc.SelectSingleNode("ricetta/dataCompilazione.siscoraw.siscoDateUS_OO")?.InnerText;

            // Request options are always sent as null.
            invioReq.opzioniRequest = null;
            // The array length is the child count of the detail container, and every child node,
            // whatever its name, fills one slot in document order. If the container element is
            // missing, this line throws a NullReferenceException outside the try block.
            invioReq.dettaglioPrescrizioneRicettaBianca =
                new demInvioPrescrittoNSSNWebReference.dettaglioPrescrizioneRicettaBiancaType[xmlPresDoc.SelectSingleNode("ricetta/dettaglioPrescrizioneRicettaBianca")
                                                        .ChildNodes.Count];

            // k is the next free slot, and the loop visits the same child list that sized the
            // array, so every slot gets filled.
            Int32 k = 0;
            foreach (XmlNode node in xmlPresDoc.SelectSingleNode("ricetta/dettaglioPrescrizioneRicettaBianca")
                                       .ChildNodes)
            {
                demInvioPrescrittoNSSNWebReference.dettaglioPrescrizioneRicettaBiancaType dett =
                    new demInvioPrescrittoNSSNWebReference.dettaglioPrescrizioneRicettaBiancaType();

                if (String.IsNullOrEmpty(node.SelectSingleNode("codProdPrest")?.InnerText) == false)
                {
                    dett.codProdPrest = node.SelectSingleNode("codProdPrest")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("descrProdPrest")?.InnerText) == false)
                {
                    dett.descrProdPrest = node.SelectSingleNode("descrProdPrest")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("codGruppoEquival")?.InnerText) == false)
                {
                    dett.codGruppoEquival = node.SelectSingleNode("codGruppoEquival")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("descrGruppoEquival")?.InnerText) == false)
                {
                    dett.descrGruppoEquival = node.SelectSingleNode("descrGruppoEquival")?.InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("nonSost")?.InnerText) == false)
                {
                    // nonSostSpecified is true only for the exact text "1". For example, "0" still
                    // copies "0" into nonSost but leaves the Specified flag false.
                    dett.nonSostSpecified = (node.SelectSingleNode("nonSost").InnerText == "1") ? true : false;
                    dett.nonSost = node.SelectSingleNode("nonSost").InnerText;
                }
                int codMotivazNonSost;
                // The XML code is read as one-based and the enum as zero-based. For example, "1"
                // becomes enum value 0 and "3" becomes 2. A value of "0" gives -1, which is not
                // defined, so it is skipped. Non-numeric or missing text fails TryParse and also
                // leaves the default.
                if (int.TryParse(node.SelectSingleNode("codMotivazNonSost")?.InnerText, out codMotivazNonSost)
                    && Enum.IsDefined(typeof(demInvioPrescrittoNSSNWebReference.codMotivazNonSostType), codMotivazNonSost - 1))
                {
                    dett.codMotivazNonSost = (demInvioPrescrittoNSSNWebReference.codMotivazNonSostType)(codMotivazNonSost - 1);
                }

                // Only the exact text "S" gives tdlType.S. A missing element, "s", "N" or anything
                // else gives tdlType.N, so this field is always set.
                dett.tdl = node.SelectSingleNode("tdl")?.InnerText?.Equals("S") == true ? demInvioPrescrittoNSSNWebReference.tdlType.S : demInvioPrescrittoNSSNWebReference.tdlType.N;
                if (String.IsNullOrEmpty(node.SelectSingleNode("note")?.InnerText) == false)
                {
                    dett.descrTestoLiberoNote = node.SelectSingleNode("note")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("quantita")?.InnerText) == false)
                {
                    dett.quantita = node.SelectSingleNode("quantita")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("posologia")?.InnerText) == false)
                {
                    dett.posologia = node.SelectSingleNode("posologia")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("durataTrattamento")?.InnerText) == false)
                {
                    dett.durataTrattamento = node.SelectSingleNode("durataTrattamento")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("modalitaImpiego")?.InnerText) == false)
                {
                    dett.modalitaImpiego = node.SelectSingleNode("modalitaImpiego")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("preparazFarmaceutica")?.InnerText) == false)
                {
                    dett.preparazFarmaceutica = node.SelectSingleNode("preparazFarmaceutica")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("numRipetibilita")?.InnerText) == false)
                {
                    dett.numRipetibilita = node.SelectSingleNode("numRipetibilita")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("validitaFarm")?.InnerText) == false)
                {
                    dett.validitaFarm = node.SelectSingleNode("validitaFarm")?.InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("prescrizione1")?.InnerText) == false)
                {
                    dett.prescrizione1 = node.SelectSingleNode("prescrizione1")?.InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("prescrizione2")?.InnerText) == false)
                {
                    // The check uses the exact-case element name, but the value is read with a
                    // case-insensitive lookup. The value is therefore copied only when an element
                    // with exactly this casing exists and has text.
                    dett.prescrizione2 = node.GetCaseInsensitiveItemValue("prescrizione2");
                }

                invioReq.dettaglioPrescrizioneRicettaBianca[k] = dett;
                k++;
            }

            //Chiamata asmx sulla risorsa
            try
            {
                // Only from this call onward are exceptions caught and turned into statuses, and
                // the finally block logs the traced request and response.
                demInvioPrescrittoNSSNWebReference.InvioPrescrittoRicettaBiancaRicevuta invioRes =
                    invioDemArg.CallinvioPrescrittoRicettaBianca(invioReq);
                ServerResponseStatusType result = ServerResponseStatusType.OK;
                xmlInternalResponse = String.Empty;
                notifyMessage = String.Empty;
                internalMessage = String.Empty;
                #region COMUNICAZIONI
                // Communications are joined into one text. Entries with a message give "message -
                // code" plus a trailing newline. Entries with only a code give "Codice: code".
                // Entries with neither add nothing. For example, (m1,c1) and (m2,c2) give "m1 -
                // c1", a newline, another newline, "m2 - c2" and a final newline, because a
                // separator is added before every entry after the first.
                String comunicazioni = String.Empty;
                if (invioRes.comunicazione != null)
                {
                    foreach (demInvioPrescrittoNSSNWebReference.comunicazioneType comunicazioneType in invioRes.comunicazione)
                    {
                        string codice = comunicazioneType.codice;
                        string messaggio = comunicazioneType.messaggio;
                        // Only an exact empty string counts as no message. Whitespace text still
                        // takes this branch.
                        if (messaggio != String.Empty)
                        {
                            comunicazioni = comunicazioni + (!string.IsNullOrWhiteSpace(comunicazioni) ? Environment.NewLine : string.Empty) + messaggio + @" - " + codice + Environment.NewLine;
                        }
                        else if (codice != String.Empty)
                        {
                            comunicazioni = comunicazioni + (!string.IsNullOrWhiteSpace(comunicazioni) ? Environment.NewLine : string.Empty) +
                            @"Codice: " + codice;
                        }
                        else
                        {
                            comunicazioni += String.Empty;
                        }
                    }
                }
                #endregion
                // Error entries with code "00" are skipped. Each other entry adds "description -
                // code", then "(TipoErrore:t)" when a type is present, then "(ID:i)" unless the ID
                // is blank or "##_001". For example, esito "X", code "12", type "B" and ID
                // "##_002" give "X - 12(TipoErrore:B)(ID:##_002)". Entries after the first are
                // placed on a new line.
                String innErrTot = String.Empty;
                //lista errori
                foreach (demInvioPrescrittoNSSNWebReference.erroreRicettaType var in invioRes.erroreRicetta)
                {
                    string codiceErrore = var.codEsito;

                    if (!codiceErrore.Equals(@"00"))
                    {
                        string descrizione = var.esito;
                        var tipoErrore = var.tipoErrore;
                        var identificativoProdPrest = var.identificativoProdPrest;
                        string innErrIn = (!string.IsNullOrWhiteSpace(tipoErrore) ? "(TipoErrore:" + tipoErrore + ")" : string.Empty);
                        string identificativoProdPrestTemp = (!string.IsNullOrWhiteSpace(identificativoProdPrest) && !"##_001".Equals(identificativoProdPrest) ? "(ID:" + identificativoProdPrest + ")" : string.Empty);
                        if (descrizione != String.Empty)
                        {
                            innErrTot = innErrTot + (!string.IsNullOrWhiteSpace(innErrTot) ? Environment.NewLine : string.Empty) + descrizione + @" - " + codiceErrore + innErrIn + identificativoProdPrestTemp;
                            // Code 37995 adds an extra line saying the prescription was saved but
                            // not sent. This happens only in the branch with a description.
                            if (codiceErrore.Equals(@"37995"))
                            {
                                innErrTot = innErrTot + Environment.NewLine+@"(Prescrizione salvata ma non inviata)";
                            }
                        }
                        else if (codiceErrore != String.Empty)
                        {
                            innErrTot = innErrTot + (!string.IsNullOrWhiteSpace(innErrTot) ? Environment.NewLine : string.Empty) +
                            @"Codice: " + codiceErrore + innErrIn + identificativoProdPrestTemp;
                        }
                        else
                        {
                            innErrTot += String.Empty;
                        }
                    }
                    
                }
                String messaggioErrRit = @"Codice Errore => ";
                // Both "00" and "01" count as accepted and return the response data. Code "01"
                // turns the status into WARNING and fills the messages. "99999" and any other code
                // return KO with no response XML.
                switch (invioRes.codEsitoInserimento)
                {
                    case @"00": //Trasmissione avvenuta con successo
                    case @"01":
                        {
                            internalMessage = String.Empty;
                            notifyMessage = String.Empty;
                            result = ServerResponseStatusType.OK;
                            // With "01" and no details at all, the user message falls back to
                            // "Codice Errore => Non Trasm.". Otherwise it shows the errors and
                            // communications joined by newlines. The internal message always
                            // starts with the code text and adds the details only when there are
                            // some.
                            if (invioRes.codEsitoInserimento.Equals("01"))
                            {
                                String messaggioDaTrovareIn = @"Non Trasm.";
                                // Blank parts are filtered out before joining, so no separator
                                // appears when only one of the two texts has content.
                                String btnXmlResponseIn = String.Join(Environment.NewLine, new string[] { innErrTot, comunicazioni }.Where(s => !string.IsNullOrWhiteSpace(s)));
                                notifyMessage = String.IsNullOrWhiteSpace(btnXmlResponseIn) ? messaggioErrRit + messaggioDaTrovareIn : btnXmlResponseIn;
                                internalMessage = messaggioErrRit + messaggioDaTrovareIn + (!string.IsNullOrWhiteSpace(btnXmlResponseIn) ? @" [MESSAGGI DI DETTAGLIO: " + btnXmlResponseIn : String.Empty);
                                result = ServerResponseStatusType.WARNING;
                            }
                            // DATA_INSERIMENTO keeps only the first ten characters of the returned
                            // timestamp. PDF is the Base64 text of the reminder bytes.
                            // PRODOTTI_PRESTAZIONI repeats the joined communications. These lines
                            // run inside the try block, so an exception thrown here goes through
                            // the catch mapping below.
                            Dictionary<string, string> dici = new Dictionary<string, string>()
                            {
                                { @"NRBE", invioRes.nrbe},
                                { @"PIN_NRBE", invioRes.pinNrbe},
                                { @"DATA_INSERIMENTO", invioRes.dataInserimento.Substring(0, 10)},
                                { @"PDF", Convert.ToBase64String(invioRes.pdfPromemoria) },
                                { @"COGNOME_MEDICO", invioRes.cognomeMedico},
                                { @"NOME_MEDICO", invioRes.nomeMedico},
                                { @"PRODOTTI_PRESTAZIONI", comunicazioni }
                            };

                            // The same response XML is built for "00" and "01", so a warning still
                            // hands back NRBE, PIN and PDF to the caller.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(dici);
                            return result;
                        }
                    // For the generic error, the user sees the joined error list, or "Codice
                    // Errore => 99999" when the list is empty. The internal message always starts
                    // with the code.
                    case @"99999": //Errore generico
                        {
                            notifyMessage = String.IsNullOrWhiteSpace(innErrTot) ? messaggioErrRit + invioRes.codEsitoInserimento : innErrTot;
                            internalMessage = messaggioErrRit + invioRes.codEsitoInserimento + (!string.IsNullOrWhiteSpace(innErrTot) ? @" [MESSAGGI DI DETTAGLIO: " + innErrTot : String.Empty);
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                    // Any other code, including null, gives "Codice Errore => " followed by the
                    // code, with no error details.
                    default:
                        {
                            notifyMessage = messaggioErrRit + invioRes.codEsitoInserimento;
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                }
            }
            catch (Exception e)
            {
                // The exception is logged first. The regional flag is then set to "N" for every
                // exception, whichever branch below handles it.
                LogError(e.Message, e);
                this.responseMetadata.RegionalParameters.AddParameter(RegionalParametersNORLEBEX.TRASMISSIONE_SMARTCARD_ERRORE_BISOGNA_CHIUDERE_BROWSER,
                               "N");
                // The checks run in order on the lower-cased message and the first match wins. For
                // example, a message containing both "authentication" and "timeout" returns KO
                // with the authentication message, not TIMEOUT.
                if (e.Message.ToLower().Contains("authentication"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_AUTHENTICATION_ERROR;
                    return ServerResponseStatusType.KO;
                }
                if (e.Message.ToLower().Contains("utente disabilitato"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                    return ServerResponseStatusType.KO;
                }
                // A message about a missing https scheme is reported with the same user-disabled
                // text as an explicitly disabled user.
                if (e.Message.ToLower().Contains("without https"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                    return ServerResponseStatusType.KO;
                }
                if (e.Message.ToLower().Contains("could not establish connection") || e.Message.ToLower().Contains("non si ? in grado di connettersi"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                    return ServerResponseStatusType.KO;
                }
                // Timeout is the only case mapped to the TIMEOUT status; every other handled
                // message returns KO.
                if (e.Message.ToLower().Contains("timeout"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                    return ServerResponseStatusType.TIMEOUT;
                }
                //da server
                if (e.Message.ToLower().Contains("600:"))
                {
                    // Messages containing "600:" are loaded as a SOAP envelope, and the inner XML
                    // of Body/detail becomes both messages. If there is no detail node, the code
                    // falls through to the generic handling below.
                    var xmldoc = new XmlDocument();
                    xmldoc.LoadXml(e.Message);
                    var ns = new XmlNamespaceManager(xmldoc.NameTable);
                    ns.AddNamespace("soap", @"http://schemas.xmlsoap.org/soap/envelope/");
                    if (xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns) != null)
                    {
                        internalMessage = xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns).InnerXml;
                        notifyMessage = internalMessage;
                        return ServerResponseStatusType.KO;
                    }
                }
                // Anything not matched above is reported as an unreachable server, with
                // KO_COMPLETED and the raw exception text kept as the internal message.
                internalMessage = e.Message;
                notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusType.KO_COMPLETED;
            }
            finally
            {
                // Runs after the return value is chosen, in both the success and the exception
                // paths. It logs whatever the static trace properties hold, under a fixed literal
                // label rather than projectId, which the cancellation methods pass instead.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                                                        @"1.0.1.13",
                                                        @"TRASMISSIONE DEMAT NRE",
                                                        true,
                                                        @"Trasmissione Demat DEMAT_NORLEBEX");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                                                         @"1.0.1.13",
                                                         @"TRASMISSIONE DEMAT NRE",
                                                         true,
                                                         @"Trasmissione Demat DEMAT_NORLEBEX");
                }
            }
        }

        /// <summary>
        /// Sends a prescription to the standard service. It works like the NSSN send but reads
        /// different element names with direct .InnerText access, so every listed element must
        /// exist. A missing one throws NullReferenceException before the try block. The result
        /// mapping uses its own code set, "0", "999999999", "23006" or "23007", null and default,
        /// and the response XML is built with GetXmlInternalResponseEx.
        /// </summary>
        public ServerResponseStatusType CallPrescriptionService(
            string xmlExternalPrescription,
            out String xmlInternalResponse,
            out String notifyMessage,
            out String internalMessage)
        {
            xmlInternalResponse = String.Empty;
            XmlDocument xmlPresDoc = new XmlDocument();
            // As on the NSSN path, parsing and request building happen before the try block, so
            // their exceptions are not turned into statuses.
            xmlPresDoc.LoadXml(xmlExternalPrescription);

            if (this._norlebexUtils == null)
            {
                this.ReinizializzaServizi();
            }

            ServicePointManager.ServerCertificateValidationCallback = delegate (Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The same process-wide TLS settings are applied again just before this client is
            // created.
            demInvioPrescrittoWebReference.inboundGatewayInvioPrescrittoService_v10 invioDemArg = new demInvioPrescrittoWebReference.inboundGatewayInvioPrescrittoService_v10();

            // The registry override is shared with the NSSN path. Only the built-in default here
            // differs.
            String strServUrlHiveTalvaZo = getKeyTalvaZoDemURL(@"DEMAT_NORLEBEX_URL");

            if (string.IsNullOrEmpty(strServUrlHiveTalvaZo))
            {
                strServUrlHiveTalvaZo = @"https://pec.regione.norlebex.it/demservizi/invokeListenerService";
            }
            invioDemArg.Url = strServUrlHiveTalvaZo;

            invioDemArg.UserAgent = this._norlebexUtils.UserInfo.GetUserAgent();
            invioDemArg.ClientCertificates.Add(global::PelleRa.Main.CertificatoDiAutenticazione);
            invioDemArg.Timeout = 10000; //10 secondi
            demInvioPrescrittoWebReference.InvioPrescrittoRichiesta invioReq =
                new demInvioPrescrittoWebReference.InvioPrescrittoRichiesta();

            // Required fields are copied directly. An element that exists but is empty sends an
            // empty string, while optional fields further down stay unset when empty.
            invioReq.cfMedico1 = (String)xmlPresDoc.SelectSingleNode("ricetta/cf_medico1").InnerText;
            invioReq.codRegione = xmlPresDoc.SelectSingleNode("ricetta/codRegione").InnerText;
            invioReq.codASLAo = xmlPresDoc.SelectSingleNode("ricetta/codASLAo").InnerText;
            invioReq.codSpecializzazione = xmlPresDoc.SelectSingleNode("ricetta/codSpecializzazione").InnerText;
            // From here each optional element must still exist, because .InnerText is read without
            // a null check. Only its text may be empty.
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/cf_medico2").InnerText) == false)
            {
                invioReq.cfMedico2 = xmlPresDoc.SelectSingleNode("ricetta/cf_medico2").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codStruttura").InnerText) == false)
            {
                invioReq.codStruttura = xmlPresDoc.SelectSingleNode("ricetta/codStruttura").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/testata1").InnerText) == false)
            {
                invioReq.testata1 = xmlPresDoc.SelectSingleNode("ricetta/testata1").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/testata2").InnerText) == false)
            {
                invioReq.testata2 = xmlPresDoc.SelectSingleNode("ricetta/testata2").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/nre").InnerText) == false)
            {
                invioReq.nre = xmlPresDoc.SelectSingleNode("ricetta/nre").InnerText;
            }
            invioReq.tipoPrescrizione = xmlPresDoc.SelectSingleNode("ricetta/tipoPrescrizione").InnerText;
            // The compilation date uses the element with the siscoDateYY_MM_DD suffix, unlike the
            // NSSN request.
            invioReq.dataCompilazione = xmlPresDoc.SelectSingleNode("ricetta/dataCompilazione.siscoraw.siscoDateYY_MM_DD").InnerText;
            invioReq.tipoVisita = xmlPresDoc.SelectSingleNode("ricetta/tipoVisita").InnerText;
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/tipoRic").InnerText) == false)
            {
                invioReq.tipoRic = xmlPresDoc.SelectSingleNode("ricetta/tipoRic").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codice_assistito").InnerText) == false)
            {
                invioReq.codiceAss = xmlPresDoc.SelectSingleNode("ricetta/codice_assistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/cognome_assistito").InnerText) == false)
            {
                invioReq.cognNome = xmlPresDoc.SelectSingleNode("ricetta/cognome_assistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/indirizzo_assistito").InnerText) == false)
            {
                invioReq.indirizzo = xmlPresDoc.SelectSingleNode("ricetta/indirizzo_assistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/oscuramento_assistito").InnerText) == false)
            {
                invioReq.oscuramDati = xmlPresDoc.SelectSingleNode("ricetta/oscuramento_assistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codice_tesserino_sasn").InnerText) == false)
            {
                invioReq.numTessSasn = xmlPresDoc.SelectSingleNode("ricetta/codice_tesserino_sasn").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codice_assicurazione_medico").InnerText) == false)
            {
                invioReq.socNavigaz = xmlPresDoc.SelectSingleNode("ricetta/codice_assicurazione_medico").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/numeroNricettaInterna").InnerText) == false)
            {
                invioReq.ricettaInterna = xmlPresDoc.SelectSingleNode("ricetta/numeroNricettaInterna").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codiceTesseraEsenzione").InnerText) == false)
            {
                // The exemption code is the only field that has surrounding whitespace removed
                // before sending.
                invioReq.codEsenzione = xmlPresDoc.SelectSingleNode("ricetta/codiceTesseraEsenzione").InnerText.Trim();
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codiceNonEsente").InnerText) == false)
            {
                invioReq.nonEsente = xmlPresDoc.SelectSingleNode("ricetta/codiceNonEsente").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/redditoAssistito").InnerText) == false)
            {
                invioReq.reddito = xmlPresDoc.SelectSingleNode("ricetta/redditoAssistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/codDiagnosi").InnerText) == false)
            {
                invioReq.codDiagnosi = xmlPresDoc.SelectSingleNode("ricetta/codDiagnosi").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/descrizioneDiagnosi").InnerText) == false)
            {
                invioReq.descrizioneDiagnosi = xmlPresDoc.SelectSingleNode("ricetta/descrizioneDiagnosi").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/dispReg").InnerText) == false)
            {
                invioReq.dispReg = xmlPresDoc.SelectSingleNode("ricetta/dispReg").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/provAssistito").InnerText) == false)
            {
                invioReq.provAssistito = xmlPresDoc.SelectSingleNode("ricetta/provAssistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/aslAssistito").InnerText) == false)
            {
                invioReq.aslAssistito = xmlPresDoc.SelectSingleNode("ricetta/aslAssistito").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/indicazionePrescritt").InnerText) == false)
            {
                invioReq.indicazionePrescr = xmlPresDoc.SelectSingleNode("ricetta/indicazionePrescritt").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/altro").InnerText) == false)
            {
                invioReq.altro = xmlPresDoc.SelectSingleNode("ricetta/altro").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/classePriorita").InnerText) == false)
            {
                invioReq.classePriorita = xmlPresDoc.SelectSingleNode("ricetta/classePriorita").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/statoEstero").InnerText) == false)
            {
                invioReq.statoEstero = xmlPresDoc.SelectSingleNode("ricetta/statoEstero").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/istituzCompetente").InnerText) == false)
            {
                invioReq.istituzCompetente = xmlPresDoc.SelectSingleNode("ricetta/istituzCompetente").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/numIdentPers").InnerText) == false)
            {
                invioReq.numIdentPers = xmlPresDoc.SelectSingleNode("ricetta/numIdentPers").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/numIdentTess").InnerText) == false)
            {
                invioReq.numIdentTess = xmlPresDoc.SelectSingleNode("ricetta/numIdentTess").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/dataNascitaEstero").InnerText) == false)
            {
                invioReq.dataNascitaEstero = xmlPresDoc.SelectSingleNode("ricetta/dataNascitaEstero").InnerText;
            }
            if (String.IsNullOrEmpty(xmlPresDoc.SelectSingleNode("ricetta/dataScadTessera").InnerText) == false)
            {
                invioReq.dataScadTessera = xmlPresDoc.SelectSingleNode("ricetta/dataScadTessera").InnerText;
            }

            // The product code comes from the helper, so ReinizializzaServizi must have run, which
            // the null check above ensures.
            invioReq.prodottoCme = this._norlebexUtils.UserInfo.ProdottoCME;
            invioReq.ElencoDettagliPrescrizioni = new demInvioPrescrittoWebReference.elencoDettagliPrescrizioniType();
            // versioneCR is filled only when the prescription type is exactly "N"; for other types
            // it stays unset.
            if (invioReq.tipoPrescrizione.Equals(@"N"))
            {
                invioReq.ElencoDettagliPrescrizioni.versioneCR = this._norlebexUtils.UserInfo.VersioneCR;
            }
            // The array is sized from the child count of elencoDettagliPrescrizioni, and every
            // child node fills one slot in order, like the NSSN detail loop.
            invioReq.ElencoDettagliPrescrizioni.DettaglioPrescrizione =
                new demInvioPrescrittoWebReference.dettaglioPrescrizioneType[xmlPresDoc.SelectSingleNode("ricetta/elencoDettagliPrescrizioni")
                                                        .ChildNodes.Count];

            Int32 k = 0;
            foreach (XmlNode node in xmlPresDoc.SelectSingleNode("ricetta/elencoDettagliPrescrizioni")
                                       .ChildNodes)
            {
                demInvioPrescrittoWebReference.dettaglioPrescrizioneType dett =
                    new demInvioPrescrittoWebReference.dettaglioPrescrizioneType();

                // Every detail child must have each of the elements below, even if empty, because
                // .InnerText is read directly.
                if (String.IsNullOrEmpty(node.SelectSingleNode("codProdPrest").InnerText) == false)
                {
                    dett.codProdPrest = node.SelectSingleNode("codProdPrest").InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("descrProdPrest").InnerText) == false)
                {
                    dett.descrProdPrest = node.SelectSingleNode("descrProdPrest").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("codGruppoEquival").InnerText) == false)
                {
                    dett.codGruppoEquival = node.SelectSingleNode("codGruppoEquival").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("descrGruppoEquival").InnerText) == false)
                {
                    dett.descrGruppoEquival = node.SelectSingleNode("descrGruppoEquival").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("testoLibero").InnerText) == false)
                {
                    dett.testoLibero = node.SelectSingleNode("testoLibero").InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("descrTestoLiberoNote").InnerText) == false)
                {
                    dett.descrTestoLiberoNote = node.SelectSingleNode("descrTestoLiberoNote").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("nonSost").InnerText) == false)
                {
                    dett.nonSost = node.SelectSingleNode("nonSost").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("motivazNote").InnerText) == false)
                {
                    dett.motivazNote = node.SelectSingleNode("motivazNote").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("codMotivazione").InnerText) == false)
                {
                    dett.codMotivazione = node.SelectSingleNode("codMotivazione").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("notaProd").InnerText) == false)
                {
                    dett.notaProd = node.SelectSingleNode("notaProd").InnerText;
                }
                if (String.IsNullOrEmpty(node.SelectSingleNode("quantita").InnerText) == false)
                {
                    dett.quantita = node.SelectSingleNode("quantita").InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("prescrizione1").InnerText) == false)
                {
                    dett.prescrizione1 = node.SelectSingleNode("prescrizione1").InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("prescrizione2").InnerText) == false)
                {
                    dett.prescrizione2 = node.SelectSingleNode("prescrizione2").InnerText;
                }

                // The codUnitaMisura element is copied into the request's codCatalogoPrescr
                // property.
                if (String.IsNullOrEmpty(node.SelectSingleNode("codUnitaMisura").InnerText) == false)
                {
                    dett.codCatalogoPrescr = node.SelectSingleNode("codUnitaMisura").InnerText;
                }

                if (String.IsNullOrEmpty(node.SelectSingleNode("tipoAccesso").InnerText) == false)
                {
                    dett.tipoAccesso = node.SelectSingleNode("tipoAccesso").InnerText;
                }

                // These four values are copied without a non-empty check and through a
                // case-insensitive lookup. The condErogabilita lookup uses the name
                // "CondErogabilita" with a capital C.
                dett.numeroNota = node.GetCaseInsensitiveItemValue("numeroNota");
                dett.condErogabilita = node.GetCaseInsensitiveItemValue("CondErogabilita");
                dett.approprPrescrittiva = node.GetCaseInsensitiveItemValue("approprPrescrittiva");
                dett.patologia = node.GetCaseInsensitiveItemValue("patologia");

                invioReq.ElencoDettagliPrescrizioni.DettaglioPrescrizione[k] = dett;
                k++;
            }

            //Chiamata asmx sulla risorsa
            try
            {
                // The service call and result mapping below are inside the try block, so their
                // failures go through the message-based mapping in the catch.
                demInvioPrescrittoWebReference.InvioPrescrittoRicevuta invioRes =
                    invioDemArg.InvioPrescritto(invioReq);
                String descrizione = String.Empty;
                String messaggio = String.Empty;
                String comunicazioni = String.Empty;
                String prodEsenti = String.Empty;
        

                // Only four communication codes are used, and a later entry with the same code
                // replaces an earlier one. CP0001 and CP0002 have their fixed label prefix
                // removed. EP0004 and EP0005 are kept as they are.
                if (invioRes.ElencoComunicazioni != null)
                {
                    foreach (demInvioPrescrittoWebReference.comunicazioneType comunicazioneType in invioRes.ElencoComunicazioni)
                    {
                        // Codes not listed here are ignored.
                        switch (comunicazioneType.codice)
                        {
                            case @"CP0001":
                                descrizione = comunicazioneType.messaggio.Replace(@"Descrizione: ", string.Empty);
                                break;
                            case @"CP0002":
                                messaggio = comunicazioneType.messaggio.Replace(@"Messaggio informativo sul prodotto/prestazione: ", string.Empty);
                                break;
                            case @"EP0004":
                                comunicazioni = comunicazioneType.messaggio;
                                break;
                            case @"EP0005":
                                prodEsenti = comunicazioneType.messaggio;
                                break;
                        }
                    }
                }
                // Built before the result switch and passed to GetXmlInternalResponseEx on the
                // success and warning paths. The error paths do not use it.
                Dictionary<string, string> dici = new Dictionary<string, string>();
                string NOTA = @"";
                string PROGRESSIVO = @"";
                string TIPO_PERC = @"";
                // The note list becomes three parallel strings, each entry ending in "##". NOTA
                // holds progrPresc, PROGRESSIVO holds codProdPrest and TIPO_PERC holds
                // tipoAmbulatorio. For example, notes (p1,c1,t1) and (p2,c2,t2) give NOTA
                // "p1##p2##", PROGRESSIVO "c1##c2##" and TIPO_PERC "t1##t2##". With no notes, all
                // three stay empty.
                if (invioRes.ElencoNota != null)
                {
                    foreach (demInvioPrescrittoWebReference.notaType n in invioRes.ElencoNota)
                    {
                        NOTA = NOTA + n.progrPresc + "##";
                        PROGRESSIVO = PROGRESSIVO + n.codProdPrest + "##";
                        TIPO_PERC = TIPO_PERC + n.tipoAmbulatorio + "##";
                    }
                }
                // All five keys are always added, even with empty values, so the response XML has
                // the same set of keys every time.
                dici.Add(@"NOTA", NOTA);
                dici.Add(@"PROGRESSIVO", PROGRESSIVO);
                dici.Add(@"TIPO_PERC", TIPO_PERC);
                dici.Add(@"PITT_PDL_INTERESSATO", comunicazioni); 
                dici.Add(@"PROD_ESENTI", prodEsenti);
                // The success code here is "0", not the "00" and "01" pair of the NSSN service.
                // The "999999999" code still returns response data, but as WARNING.
                switch (invioRes.codEsitoInserimento)
                {
                    // Success leaves both messages empty and returns the authentication code, NRE,
                    // parsed date and the two cleaned communication texts.
                    case @"0": //Trasmissione avvenuta con successo
                        {
                            internalMessage = String.Empty;
                            notifyMessage = String.Empty;
                            DateTime dataInserimento;
                            // Only an eight-digit value in yyyyMMdd form parses. Any other text,
                            // or null, leaves dataInserimento as DateTime.MinValue, and that value
                            // is passed on without a check.
                            DateTime.TryParseExact(invioRes.dataInserimento, @"yyyyMMdd", null, DateTimeStyles.None, out dataInserimento);
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(invioRes.codAutenticazione,
                                invioRes.nre,
                                dataInserimento,
                                string.Empty,
                                messaggio,
                                descrizione, dici); return ServerResponseStatusType.OK;
                        }
                    // The warning lists every error except the generic 99999 as "code - text"
                    // lines, and the same text goes to both messages.
                    case @"999999999":
                        {
                            notifyMessage = string.Empty;
                            foreach (demInvioPrescrittoWebReference.erroreRicettaType var in invioRes.ElencoErroriRicette)
                            {
                                // If every error is 99999, the warning is returned with empty
                                // messages.
                                if (var.codEsito != @"99999")
                                {
                                    notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? string.Empty : Environment.NewLine) + var.codEsito + @" - " + var.esito;
                                }
                            }
                            internalMessage = notifyMessage;
                            DateTime dataInserimento;
                            DateTime.TryParseExact(invioRes.dataInserimento, @"yyyyMMdd", null, DateTimeStyles.None, out dataInserimento);
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(invioRes.codAutenticazione,
                                invioRes.nre,
                                dataInserimento,
                                string.Empty,
                                messaggio,
                                descrizione, dici);
                            return ServerResponseStatusType.WARNING;
                        }
                    // The regional flag starts at "0" here and is raised to "S" only when error
                    // 60121 is present. The exception path sets it to "N" instead.
                    case @"23006":
                    case @"23007":
                        {
                            notifyMessage = String.Empty;
                            bool istipologiaErroreErroreGenerico = false;
                            // The flag is written before the loop, so an earlier value from
                            // another call is always replaced for these two codes.
                            this.responseMetadata.RegionalParameters.AddParameter(RegionalParametersNORLEBEX.TRASMISSIONE_SMARTCARD_ERRORE_BISOGNA_CHIUDERE_BROWSER,
                                                      "0");
                            foreach (demInvioPrescrittoWebReference.erroreRicettaType var in invioRes.ElencoErroriRicette)
                            {
                                notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? string.Empty : Environment.NewLine) + var.codEsito + @" - " + var.esito;
                                long errorNum;
                                if (long.TryParse(var.codEsito, out errorNum))
                                {
                                    #region recupero
                                    // Numeric codes from 60120 to 60130 inclusive mark the failure
                                    // as retryable. For example, codes "10" and "60125" give
                                    // KO_RETRY. Non-numeric codes skip this check but still appear
                                    // in the message.
                                    if (errorNum >= 60120 && errorNum <= 60130)
                                    {
                                        istipologiaErroreErroreGenerico = true;
                                    }
                                    // 60121 is both retryable and the only code that sets the flag
                                    // to "S".
                                    if (errorNum == 60121)
                                    {
                                        this.responseMetadata.RegionalParameters.AddParameter(RegionalParametersNORLEBEX.TRASMISSIONE_SMARTCARD_ERRORE_BISOGNA_CHIUDERE_BROWSER,
                                                       "S");
                                    }
                                    #endregion
                                }
                            }
                            // The internal message takes the full error list before the retry case
                            // replaces the user message, so the details stay available internally.
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";

                            // Retryable failures show the generic retry text to the user and
                            // return KO_RETRY. Other failures show the error list and return KO.
                            if (istipologiaErroreErroreGenerico)
                            {
                                notifyMessage = DematNorlebexMessage.MSG_OPERATION_RETRY;
                                return ServerResponseStatusType.KO_RETRY;
                            }
                            else
                            {
                                return ServerResponseStatusType.KO;
                            }
                        }
                    // A null result code still lists the errors when the list exists.
                    case null:
                        {
                            //preparazione notifyMessage
                            notifyMessage = string.Empty;
                            internalMessage = string.Empty;
                            if (invioRes.ElencoErroriRicette != null)
                            {
                                foreach (demInvioPrescrittoWebReference.erroreRicettaType var in invioRes.ElencoErroriRicette)
                                {
                                    notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? string.Empty : System.Environment.NewLine) + var.codEsito + @" - " + var.esito;
                                }
                                internalMessage = notifyMessage;
                                xmlInternalResponse = "";
                            }
                            else
                            {
                                // Here the code is null, so the concatenation gives just "Codice
                                // Errore => " with nothing after it.
                                notifyMessage = @"Codice Errore => " + invioRes.codEsitoInserimento;
                                internalMessage = notifyMessage;
                                xmlInternalResponse = "";
                            }

                            return ServerResponseStatusType.KO;
                        }
                    // Any unlisted code is shown as "Codice Errore => " plus the code, with no
                    // error details.
                    default:
                        {
                            notifyMessage = @"Codice Errore => " + invioRes.codEsitoInserimento;
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                }
            }
            catch (Exception e)
            {
                // Same message-based mapping as the NSSN send: the flag is set to "N", the first
                // matching substring wins, and anything unmatched becomes KO_COMPLETED.
                LogError(e.Message, e);
                this.responseMetadata.RegionalParameters.AddParameter(RegionalParametersNORLEBEX.TRASMISSIONE_SMARTCARD_ERRORE_BISOGNA_CHIUDERE_BROWSER,
                               "N");
                if (e.Message.ToLower().Contains("authentication"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_AUTHENTICATION_ERROR;
                    return ServerResponseStatusType.KO;
                }
                if (e.Message.ToLower().Contains("utente disabilitato"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                    return ServerResponseStatusType.KO;
                }
                if (e.Message.ToLower().Contains("without https"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                    return ServerResponseStatusType.KO;
                }
                if (e.Message.ToLower().Contains("could not establish connection") || e.Message.ToLower().Contains("non si ? in grado di connettersi"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                    return ServerResponseStatusType.KO;
                }
                if (e.Message.ToLower().Contains("timeout"))
                {
                    internalMessage = e.Message;
                    notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                    return ServerResponseStatusType.TIMEOUT;
                }
                //da server
                if (e.Message.ToLower().Contains("600:"))
                {
                    var xmldoc = new XmlDocument();
                    xmldoc.LoadXml(e.Message);
                    var ns = new XmlNamespaceManager(xmldoc.NameTable);
                    ns.AddNamespace("soap", @"http://schemas.xmlsoap.org/soap/envelope/");
                    if (xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns) != null)
                    {
                        internalMessage = xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns).InnerXml;
                        notifyMessage = internalMessage;
                        return ServerResponseStatusType.KO;
                    }
                }
                // The fallback keeps the raw exception text internally but shows the
                // unreachable-server message to the user.
                internalMessage = e.Message;
                notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusType.KO_COMPLETED;
            }
            finally
            {
                // Logged under the "TRASMISSIONE DEMAT" label, so log entries tell this path apart
                // from the NSSN send.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                                                        @"1.0.1.13",
                                                        @"TRASMISSIONE DEMAT",
                                                        true,
                                                        @"Trasmissione Demat DEMAT_NORLEBEX");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                                                         @"1.0.1.13",
                                                         @"TRASMISSIONE DEMAT",
                                                         true,
                                                         @"Trasmissione Demat DEMAT_NORLEBEX");
                }
            }
        }

        /// <summary>
        /// Reads one named value under a fixed HKLM subkey, opened read-only. It returns the value
        /// as text, or an empty string when the key or the value is missing. On 64-bit Windows a
        /// 32-bit process reads the WOW6432Node view of that key, so the two bitnesses can see
        /// different values.
        /// </summary>
        private String getKeyTalvaZoDemURL(String name)
        {
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DaldeVel\TalvaZo_Desktop", false);
            if (rk != null)
            {
                // ToString is used, so a value stored as any registry type, not only a string,
                // still comes back as text.
                object oDemURL = rk.GetValue(name);
                if (oDemURL != null)
                {
                    return oDemURL.ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Chooses the cancellation service with the same rule as SendDematPrescription: NSSN when
        /// find_nonSsn() is true and DataSetVersion starts with "3.", standard otherwise.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation(String xmlExternalCancellation,
                                                                          GenesisType genesisType,
                                                                          out String xmlInternalResponse,
                                                                          out String notifyMessage,
                                                                          out String internalMessage)
        {
            xmlInternalResponse = String.Empty;
            notifyMessage = String.Empty;
            internalMessage = String.Empty;

            ServerResponseStatusType ret = default(ServerResponseStatusType);

            // As in the send, DataSetVersion is read only after find_nonSsn() returns true.
            if (find_nonSsn() && 
                responseMetadata.DataSetVersion.StartsWith("3.")) //modello NRE regionale = nuovo modello tessera sanitaria
            {
                ret = CallCancellationServiceNSSN(
                    xmlExternalCancellation,

           out xmlInternalResponse,
           out notifyMessage,
           out internalMessage);
            }
            else
            {
                ret = CallCancellationService(
                    xmlExternalCancellation,

           out xmlInternalResponse,
           out notifyMessage,
           out internalMessage);
            }
            return ret;
        }

        /// <summary>
        /// Cancels a prescription on the standard service by NRE. The input is the caller's
        /// cancellation XML, passed unchanged by GetXmlExternalCancellation despite the parameter
        /// name. Result codes "0" and "1" return response XML built with the current local time;
        /// "3", null and anything else return KO.
        /// </summary>
        public ServerResponseStatusType CallCancellationService(
            string xmlExternalPrescription,
            out String xmlInternalResponse,
            out String notifyMessage,
            out String internalMessage)
        {
            // The helper is built before anything else, so a card-data failure throws before the
            // XML is even parsed.
            if (this._norlebexUtils == null)
            {
                this.ReinizializzaServizi();
            }
            xmlInternalResponse = String.Empty;
            XmlDocument xmlPresDoc = new XmlDocument();
            xmlPresDoc.LoadXml(xmlExternalPrescription);

   demAnnullaPrescrittoWebReference.AnnullaPrescrittoRichiesta annullaReq =
                new demAnnullaPrescrittoWebReference.AnnullaPrescrittoRichiesta();

            // Both elements must exist, because .InnerText is read without a null check and these
            // lines run before the try block.
            annullaReq.cfMedico = (String)xmlPresDoc.SelectSingleNode("ricetta/cfMedico")
                                                                          .InnerText;
            annullaReq.nre = (String)xmlPresDoc.SelectSingleNode("ricetta/nre")
                                                                          .InnerText;

            // The request carries no encrypted patient data, only doctor, NRE and product code.
            annullaReq.prodottoCme = this._norlebexUtils.UserInfo.ProdottoCME;

            ServicePointManager.ServerCertificateValidationCallback = delegate (Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            demAnnullaPrescrittoWebReference.inboundGatewayAnnullaPrescrittoService_v10 annullaDemArg = new demAnnullaPrescrittoWebReference.inboundGatewayAnnullaPrescrittoService_v10();
            // Shares the send's registry override and its built-in default, so standard send and
            // cancel use the same endpoint.
            String strServUrlHiveTalvaZo = getKeyTalvaZoDemURL(@"DEMAT_NORLEBEX_URL");

            if (string.IsNullOrEmpty(strServUrlHiveTalvaZo))
            {
                strServUrlHiveTalvaZo = @"https://pec.regione.norlebex.it/demservizi/invokeListenerService";
            }
            annullaDemArg.Url = strServUrlHiveTalvaZo;

            annullaDemArg.UserAgent = this._norlebexUtils.UserInfo.GetUserAgent();
            annullaDemArg.ClientCertificates.Add(global::PelleRa.Main.CertificatoDiAutenticazione);
            // Cancellation allows twenty seconds, twice the send timeout.
            annullaDemArg.Timeout = 20000; //20 secondi
            try
            {
                demAnnullaPrescrittoWebReference.AnnullaPrescrittoRicevuta annullaRes =
                    annullaDemArg.AnnullaPrescritto(annullaReq);

                // Codes "0" and "1" both return response XML, as OK and WARNING respectively. "3"
                // and null return KO with error lists, and any other code returns KO with just the
                // code.
                switch (annullaRes.codEsitoAnnullamento)
                {
                    // No server date is used: the response XML is stamped with DateTime.Now, the
                    // local time when this code runs.
                    case @"0":
                        {
                            internalMessage = String.Empty;
                            notifyMessage = String.Empty;

                            // Only the NRE and the local timestamp are filled; the other arguments
                            // are empty strings.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(String.Empty,
                                                                                    annullaRes.nre,
                                                                                    DateTime.Now,
                                                                                    String.Empty,
                                                                                    String.Empty,
                                                                                    String.Empty);

                            return ServerResponseStatusType.OK;
                        }
                    // The generic 99999 entries are left out, so if they are the only errors, both
                    // messages stay empty while the status is WARNING.
                    case @"1":
                        {
                            notifyMessage = String.Empty;

                            foreach (demAnnullaPrescrittoWebReference.erroreRicettaType var in annullaRes.ElencoErroriRicette)
                            {
                                // The same filter as the send warning path.
                                if (var.codEsito != @"99999") //Errore generico
                                {
                                    notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine)
                                                                  + var.codEsito + @" - " + var.esito;
                                }
                            }

                            internalMessage = notifyMessage;
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(String.Empty,
                                                                                    annullaRes.nre,
                                                                                    DateTime.Now,
                                                                                    String.Empty,
                                                                                    String.Empty,
                                                                                    String.Empty);
                            return ServerResponseStatusType.WARNING;
                        }
                    // All errors, including 99999, are listed for this blocking outcome.
                    case @"3": //Errore bloccante: lo stato della prescrizione in cancellazione non è configurato sul sistema destinatario. Indirizzare il chiamante al canale di Supporto se il problema persiste
                        {
                            notifyMessage = String.Empty;
                            foreach (demAnnullaPrescrittoWebReference.erroreRicettaType var in annullaRes.ElencoErroriRicette)
                            {
                                notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine)
                                                              + var.codEsito + @" - " + var.esito;
                            }
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                    // Errors are listed when present. Otherwise the message is "Codice Errore => "
                    // with nothing after it, because the code is null.
                    case null:
                        {
                            notifyMessage = String.Empty;
                            internalMessage = String.Empty;
                            if (annullaRes.ElencoErroriRicette != null)
                            {
                                foreach (demAnnullaPrescrittoWebReference.erroreRicettaType var in annullaRes.ElencoErroriRicette)
                                {
                                    notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine)
                                                                  + var.codEsito + @" - " + var.esito;
                                }
                                internalMessage = notifyMessage;
                                xmlInternalResponse = "";
                            }
                            else
                            {
                                // The code is null here, so only the fixed prefix is shown.
                                notifyMessage = @"Codice Errore => " + annullaRes.codEsitoAnnullamento;
                                internalMessage = notifyMessage;
                                xmlInternalResponse = "";
                            }
                            return ServerResponseStatusType.KO;
                        }
                    default:
                        {
                            notifyMessage = @"Codice Errore => " + annullaRes.codEsitoAnnullamento;
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                }

            }
            catch (Exception e)
            {
                LogError(e.Message, e);
                // The switch has only a default branch, so every exception goes through the same
                // ordered substring checks as the send methods. Unlike them, this catch does not
                // touch the regional flag.
                switch (e.Message)
                {
                    default:
                        {
                            if (e.Message.ToLower().Contains("authentication"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_AUTHENTICATION_ERROR;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("utente disabilitato"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("without https"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("could not establish connection") || e.Message.ToLower().Contains("non si ? in grado di connettersi"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("timeout"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                                return ServerResponseStatusType.TIMEOUT;
                            }
                            //da server
                            if (e.Message.ToLower().Contains("600:"))
                            {
                                var xmldoc = new XmlDocument();
                                xmldoc.LoadXml(e.Message);
                                var ns = new XmlNamespaceManager(xmldoc.NameTable);
                                ns.AddNamespace("soap", @"http://schemas.xmlsoap.org/soap/envelope/");
                                if (xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns) != null)
                                {
                                    internalMessage = xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns).InnerXml;
                                    notifyMessage = internalMessage;
                                    return ServerResponseStatusType.KO;
                                }
                            }
                            internalMessage = e.Message;
                            notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                            return ServerResponseStatusType.KO_COMPLETED;
                        }
                }
            }
            finally
            {
                // Logged with base.projectId and the "ANNULLAMENTO DEMAT" label, unlike the send
                // methods' fixed literal.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                                                        base.projectId,
                                                        @"ANNULLAMENTO DEMAT",
                                                        true,
                                                        @"Annullamento Demat DEMAT_NORLEBEX");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                                                         base.projectId,
                                                         @"ANNULLAMENTO DEMAT",
                                                         true,
                                                         @"Annullamento Demat DEMAT_NORLEBEX");
                }
            }
        }

        /// <summary>
        /// Cancels a white prescription on the NSSN service by NRBE. The patient code is encrypted
        /// with a certificate key before sending. The result is mapped like the NSSN send: "00" and
        /// "01" return response XML, "99999" and anything else return KO, and exceptions go through
        /// the same ordered message checks.
        /// </summary>
        public ServerResponseStatusType CallCancellationServiceNSSN( 
            string xmlExternalPrescription,
            out String xmlInternalResponse,
            out String notifyMessage,
            out String internalMessage)
        {
            var retRes = ServerResponseStatusType.OK;

            if (this._norlebexUtils == null)
            {
                this.ReinizializzaServizi();
            }
            xmlInternalResponse = String.Empty;
            XmlDocument xmlPresDoc = new XmlDocument();
            xmlPresDoc.LoadXml(xmlExternalPrescription);

            // The public key comes from the certificate manager's "DEMAT_NRE" resource, not from
            // the key file in config that GetXmlExternalPrescription uses.
            var res = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForNation(@"DEMAT_NRE");
            // The cast requires the certificate's public key to be exposed as
            // RSACryptoServiceProvider; a different key type makes it throw before the try block.
            var crypto = (RSACryptoServiceProvider)res.PublicKey.Key;
             
            demAnnullaPrescrittoNSSNWebReference.AnnullaPrescrittoRicettaBiancaRichiesta annullaReq =
                new demAnnullaPrescrittoNSSNWebReference.AnnullaPrescrittoRicettaBiancaRichiesta();


            // The codicePaziente element must exist, and its plain text is encrypted and
            // Base64-encoded before being added to the request.
            String cpSorgente = xmlPresDoc.SelectSingleNode("ricetta/codicePaziente").InnerText;
            annullaReq.codicePaziente = MilleUtils.EncryptBase64(crypto, cpSorgente);

            annullaReq.cfMedico = (String)xmlPresDoc.SelectSingleNode("ricetta/cfMedico")
                                                                          .InnerText;
            // The white-prescription service identifies the prescription by NRBE, not NRE.
            annullaReq.nrbe = (String)xmlPresDoc.SelectSingleNode("ricetta/nrbe")
                                                                          .InnerText;

            annullaReq.prodottoCme = this._norlebexUtils.UserInfo.ProdottoCME;

            ServicePointManager.ServerCertificateValidationCallback = delegate (Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            demAnnullaPrescrittoNSSNWebReference.annullaPrescrittoRicettaBianca annullaDemArg = new demAnnullaPrescrittoNSSNWebReference.annullaPrescrittoRicettaBianca();
            // Falls back to the NSSN send's default endpoint when the registry value is empty, so
            // NSSN send and cancel also share an endpoint.
            String strServUrlHiveTalvaZo = getKeyTalvaZoDemURL(@"DEMAT_NORLEBEX_URL");

            if (string.IsNullOrEmpty(strServUrlHiveTalvaZo))
            {
                strServUrlHiveTalvaZo = @"https://pec.regione.norlebex.it/demservizi/invokeListenerRicetteBianche";
            }
            annullaDemArg.Url = strServUrlHiveTalvaZo;

            annullaDemArg.UserAgent = this._norlebexUtils.UserInfo.GetUserAgent();
            annullaDemArg.ClientCertificates.Add(global::PelleRa.Main.CertificatoDiAutenticazione);
            annullaDemArg.Timeout = 20000; //20 secondi
            try
            {
                demAnnullaPrescrittoNSSNWebReference.AnnullaPrescrittoRicettaBiancaRicevuta annullaRes = annullaDemArg.CallannullaPrescrittoRicettaBianca(annullaReq);
                String comunicazione = String.Empty;
                #region COMUNICAZIONI
                // Same joining rules as the send communications: "message - code" with a trailing
                // newline, "Codice: code" when only a code exists, and a newline before every
                // entry after the first.
                if (annullaRes.comunicazione != null)
                {
                    foreach (demAnnullaPrescrittoNSSNWebReference.comunicazioneType comunicazioneType in annullaRes.comunicazione)
                    {
                        string codice = comunicazioneType.codice;
                        string messaggio = comunicazioneType.messaggio;
                        if (messaggio != String.Empty)
                        {
                            comunicazione = comunicazione + (!string.IsNullOrWhiteSpace(comunicazione) ? Environment.NewLine : string.Empty) + messaggio + @" - " + codice + Environment.NewLine;
                        }
                        else if (codice != String.Empty)
                        {
                            comunicazione = comunicazione + (!string.IsNullOrWhiteSpace(comunicazione) ? Environment.NewLine : string.Empty) +
                            @"Codice: " + codice;
                        }
                        else
                        {
                            comunicazione += String.Empty;
                        }
                    }
                }
                #endregion

                // Builds the error text with the same format as the NSSN send: "00" entries are
                // skipped, and type and ID suffixes are added when present. There is no special
                // 37995 line on this path.
                String innErrTot = String.Empty;
                //lista errori
                foreach (demAnnullaPrescrittoNSSNWebReference.erroreRicettaType var in annullaRes.erroreRicetta)
                {
                    string codiceErrore = var.codEsito;

                    if (!codiceErrore.Equals(@"00"))
                    {
                        string descrizione = var.esito;
                        var tipoErrore = var.tipoErrore;
                        var identificativoProdPrest = var.identificativoProdPrest;
                        string innErrIn = (!string.IsNullOrWhiteSpace(tipoErrore) ? "(TipoErrore:" + tipoErrore + ")" : string.Empty);
                        string identificativoProdPrestTemp = (!string.IsNullOrWhiteSpace(identificativoProdPrest) && !"##_001".Equals(identificativoProdPrest) ? "(ID:" + identificativoProdPrest + ")" : string.Empty);
                        if (descrizione != String.Empty)
                        {
                            innErrTot = innErrTot + (!string.IsNullOrWhiteSpace(innErrTot) ? Environment.NewLine : string.Empty) + descrizione + @" - " + codiceErrore + innErrIn + identificativoProdPrestTemp ;
                        }
                        else if (codiceErrore != String.Empty)
                        {
                            innErrTot = innErrTot + (!string.IsNullOrWhiteSpace(innErrTot) ? Environment.NewLine : string.Empty) +
                            @"Codice: " + codiceErrore + innErrIn + identificativoProdPrestTemp;
                        }
                        else
                        {
                            innErrTot += String.Empty;
                        }
                    }

                }
                // This prefix is used for all code-only messages in this method.
                String messaggioErrCanc = @"Cod. Errore Cancellazione=> ";
                switch (annullaRes.codEsitoAnnullamento)
                {
                    // "01" gives WARNING with details, or with "Cod. Errore Cancellazione=> 01"
                    // when there are none. Both codes return response XML.
                    case @"00":
                    case @"01":
                        {
                            internalMessage = String.Empty;
                            notifyMessage = String.Empty;
                            retRes = ServerResponseStatusType.OK;
                            if (annullaRes.codEsitoAnnullamento.Equals(@"01"))
                            {
                                // Blank parts are dropped before joining, so a single non-empty
                                // part appears without an extra separator.
                                String final = string.Join(Environment.NewLine, new string[] { innErrTot, comunicazione }.Where(s => !string.IsNullOrWhiteSpace(s)));
                                notifyMessage = string.IsNullOrWhiteSpace(final) ? messaggioErrCanc + annullaRes.codEsitoAnnullamento : final;
                                internalMessage = messaggioErrCanc + annullaRes.codEsitoAnnullamento + (!string.IsNullOrWhiteSpace(final) ? @" [MESSAGGI DI DETTAGLIO: " + final : String.Empty);
                                retRes = ServerResponseStatusType.WARNING;
                            }

                            // Only three keys are returned here. DATA_INSERIMENTO takes the first
                            // ten characters of the receipt timestamp, not an insertion date.
                            Dictionary<string, string> dici = new Dictionary<string, string>()
                            {
                                { @"NRBE", annullaRes.nrbe},
                                { @"PIN_NRBE", annullaRes.pinNrbe},
                                { @"DATA_INSERIMENTO", annullaRes.dataRicezione.Substring(0, 10)}
                            };
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(dici);

                            return retRes;
                        }
                    // For the generic error the user sees the error list, or the prefixed code
                    // when the list is empty; no response XML is returned.
                    case @"99999": //Errore generico
                        {
                            notifyMessage = string.IsNullOrWhiteSpace(innErrTot) ? messaggioErrCanc + annullaRes.codEsitoAnnullamento : innErrTot;
                            internalMessage = messaggioErrCanc + annullaRes.codEsitoAnnullamento + (!string.IsNullOrWhiteSpace(innErrTot) ? @" [MESSAGGI DI DETTAGLIO: " + innErrTot : String.Empty);
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                    default:
                        {
                            notifyMessage = messaggioErrCanc + annullaRes.codEsitoAnnullamento;
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";
                            return ServerResponseStatusType.KO;
                        }
                }

            }
            catch (Exception e)
            {
                LogError(e.Message, e);
                // The default-only switch sends every exception through the ordered substring
                // checks, and anything unmatched ends as KO_COMPLETED.
                switch (e.Message)
                {
                    default:
                        {
                            if (e.Message.ToLower().Contains("authentication"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_AUTHENTICATION_ERROR;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("utente disabilitato"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("without https"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("could not establish connection") || e.Message.ToLower().Contains("non si ? in grado di connettersi"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                                return ServerResponseStatusType.KO;
                            }
                            if (e.Message.ToLower().Contains("timeout"))
                            {
                                internalMessage = e.Message;
                                notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                                return ServerResponseStatusType.TIMEOUT;
                            }
                            //da server
                            if (e.Message.ToLower().Contains("600:"))
                            {
                                var xmldoc = new XmlDocument();
                                xmldoc.LoadXml(e.Message);
                                var ns = new XmlNamespaceManager(xmldoc.NameTable);
                                ns.AddNamespace("soap", @"http://schemas.xmlsoap.org/soap/envelope/");
                                if (xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns) != null)
                                {
                                    internalMessage = xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns).InnerXml;
                                    notifyMessage = internalMessage;
                                    return ServerResponseStatusType.KO;
                                }
                            }
                            internalMessage = e.Message;
                            notifyMessage = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                            return ServerResponseStatusType.KO_COMPLETED;
                        }
                }
            }
            finally
            {
                // Logged with projectId and the "ANNULLAMENTO DEMAT NSSN" label.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                                                        base.projectId,
                                                        @"ANNULLAMENTO DEMAT NSSN",
                                                        true,
                                                        @"Annullamento Demat DEMAT_NORLEBEX");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                                                         base.projectId,
                                                         @"ANNULLAMENTO DEMAT NSSN",
                                                         true,
                                                         @"Annullamento Demat DEMAT_NORLEBEX");
                }
            }
        }

        #endregion

        #region VISUALIZZAZIONE

        /// <summary>
        /// Returns a readable status text for a prescription that was already sent. The text comes
        /// from one of the two lookup services, never a status code. Card data, doctor, identifiers
        /// and proxy settings all come from the encoded queue parameters rather than from the
        /// current user.
        /// </summary>
        public override string DematVisualization(
            string previewParameters,
            X509Certificate2 certificatoAutenticazionePerDemat,
            string urlVisualizzaDemat
            )
        {
            String outRichVisual = String.Empty;

            // Parameters arrive encoded in one string, and DecodeParameters turns them into a
            // dictionary read by name.
            Dictionary<String, QueueParameter> queueParameters = previewParameters.DecodeParameters();
            var cf_medico = queueParameters.GetParameter("CfMedico");
            var nre = queueParameters.GetParameter("NRE");
            var ce_asl = queueParameters.GetParameter("CeAsl");
            var tc = queueParameters.GetParameter("TipoCarta");
            // The PIN goes through esa2string before use, as the PIN in checkConfigFS does.
            var pin = queueParameters.GetParameter("Ppin").esa2string();
            var codicePazienteCriptatoNORLEBEX = queueParameters.GetParameter("CODICE_PAZIENTE_CRIPTATO_NORLEBEX");
            var nrbe = queueParameters.GetParameter("NRBE");

            // Proxy server, user name and password are collected here and applied by the called
            // service method.
            Credenziali credenziali = new Credenziali();
            credenziali.ProxyServer = queueParameters.GetParameter("proxyServer");
            credenziali.ProxyUsername = queueParameters.GetParameter("proxyUsername");
            credenziali.ProxyPassword = queueParameters.GetParameter("proxyPassword");

            // The card type is passed as the serial argument. A non-empty value therefore sets the
            // card fields directly, and an empty one falls back to configuration lookup with this
            // doctor's fiscal code.
            if (this._norlebexUtils == null)
            {
                ReinizializzaServizi(cf_medico, ce_asl, tc, pin);
            }

            // Only the tipo_prescr value matching RicettaRossaNorlebex.RICETTA_NORMALE_N is looked up
            // by NRBE on the white-prescription service; any other value, or a missing one, is
            // looked up by NRE.
            if (queueParameters.GetParameter("pitt_tipo_prescr")?.Equals(RicettaRossaNorlebex.RICETTA_NORMALE_N) == true)
            {
                outRichVisual = CallVisualizationServiceNSSN(
                    nrbe,
                    cf_medico,
                    codicePazienteCriptatoNORLEBEX,
                    credenziali,
                    certificatoAutenticazionePerDemat,
                    urlVisualizzaDemat
                    , base.DelegateLogFunction
                    , base.DelegateLogFileFunction
                    );
            }
            else
            {
                outRichVisual = CallVisualizationService(
                    nre,
                    cf_medico,
                    credenziali,
                    certificatoAutenticazionePerDemat,
                    urlVisualizzaDemat
                    , base.DelegateLogFunction
                    , base.DelegateLogFileFunction
                    );
            }

            return outRichVisual;
        }

        /// <summary>
        /// Looks up a standard prescription by NRE and returns its status as text. Unlike the send
        /// methods, the endpoint comes from the urlVisualizzaDemat argument, and errors come back
        /// as text instead of a status value.
        /// </summary>
        public String CallVisualizationService(
            String nre,
            String cfMedico,
            Credenziali cred,

    X509Certificate2 certificatoAutenticazionePerDemat,
            String urlVisualizzaDemat
        , LogExFunction Log, LogFileFunction LogFile)
        {
            string tmp_outcome = string.Empty;
            if (this._norlebexUtils == null)
            {
                this.ReinizializzaServizi();
            }
            demVisualizzaPrescrittoWebReference.VisualizzaPrescrittoRichiesta visualReq =
                new demVisualizzaPrescrittoWebReference.VisualizzaPrescrittoRichiesta();

            visualReq.cfMedico = cfMedico;
            visualReq.nre = nre;

            visualReq.prodottoCme = this._norlebexUtils.UserInfo.ProdottoCME;

            ServicePointManager.ServerCertificateValidationCallback = delegate (Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            demVisualizzaPrescrittoWebReference.inboundGatewayVisualizzaPrescrittoService_v10 visualDemArg = new demVisualizzaPrescrittoWebReference.inboundGatewayVisualizzaPrescrittoService_v10();

            // An empty argument falls back to the built-in print-service endpoint; the registry is
            // not read on this path.
            String strServUrlHiveTalvaZo = urlVisualizzaDemat;

            if (string.IsNullOrEmpty(strServUrlHiveTalvaZo))
            {
                strServUrlHiveTalvaZo = @"https://pec.regione.norlebex.it/demservizi/invokePrintService";
            }
            visualDemArg.Url = strServUrlHiveTalvaZo;

            visualDemArg.UserAgent = this._norlebexUtils.UserInfo.GetUserAgent();
            visualDemArg.ClientCertificates.Add(global::PelleRa.Main.CertificatoDiAutenticazione);
            // Visualization allows twenty seconds.
            visualDemArg.Timeout = 20000; //20 secondi

            // The default proxy is process-wide and is cleared first. Without a proxy server in
            // the credentials, this request and every later one that relies on the default proxy
            // go direct.
            System.Net.WebRequest.DefaultWebProxy = null;

            // The true flag bypasses the proxy for local addresses.
            if (!string.IsNullOrEmpty(cred.ProxyServer))
            {
                System.Net.WebProxy proxy = new System.Net.WebProxy(cred.ProxyServer, true);
                // Explicit credentials are used only when both user name and password are
                // non-empty. Otherwise the proxy uses the current Windows credentials.
                if (!string.IsNullOrEmpty(cred.ProxyUsername) && !string.IsNullOrEmpty(cred.ProxyPassword))
                {
                    proxy.Credentials = new System.Net.NetworkCredential(cred.ProxyUsername, cred.ProxyPassword);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
                System.Net.WebRequest.DefaultWebProxy = proxy;
            }

            try
            {
                demVisualizzaPrescrittoWebReference.VisualizzaPrescrittoRicevuta visualRes =
                    visualDemArg.VisualizzaPrescritto(visualReq);

                // "0" and "00" give a status description, and "00" also adds the non-generic
                // errors. "01" and "1" give only the error list. Anything else gives the code
                // text.
                switch (visualRes.codEsitoVisualizzazione)
                {
                    case @"0":
                    case @"00":
                        {
                            string tmp = "";

                            // Process states "1" to "10" each have a fixed meaning. Any other
                            // value leaves the meaning empty, but the raw state is still shown.
                            switch (visualRes.statoProcesso)
                            {
                                case "1":
                                    {
                                        tmp = "Sconosciuto";
                                        break;
                                    }
                                case "2":
                                    {
                                        tmp = "Presa in carico";
                                        break;
                                    }
                                case "3":
                                    {
                                        tmp = "Ricetta correttamente inserita su Sistema SSR con relativo Numero Ricetta Emessa (NRE)";
                                        break;
                                    }
                                case "4":
                                    {
                                        tmp = "Ricetta accettata dal Cittadino";
                                        break;
                                    }
                                case "5":
                                    {
                                        tmp = "Ricetta verificata da parte di tutti i sistemi coinvolti nell'erogazione - Ricetta erogata";
                                        break;
                                    }
                                case "6":
                                    {
                                        tmp = "Ricetta cancellata dal sistema SSR";
                                        break;
                                    }
                                case "7":
                                    {
                                        tmp = "Ricetta rifiutata dal Cittadino";
                                        break;
                                    }
                                case "8":
                                    {
                                        tmp = "Ricetta variata dal SSR";
                                        break;
                                    }
                                case "9":
                                    {
                                        tmp = "Ricetta inviata dal Cittadino e accettata dal Sistema SSR";
                                        break;
                                    }
                                case "10":
                                    {
                                        tmp = "Attenzione ricetta non trasmessa al SAC";
                                        break;
                                    }
                            }

                            // The result has a fixed first line, then the raw statoProcesso, then
                            // the meaning. For example, state "6" gives that line, then "6", then
                            // "Significato : Ricetta cancellata dal sistema SSR".
                            tmp_outcome = 
                                @"Inoltrato riepilogo della prescrizione al numero di fax: 0000000000" + Environment.NewLine
                                                    + visualRes.statoProcesso
                                                    + "\r\nSignificato : " + tmp
                                ;

                            // Only the two-digit "00" adds error lines. Each line skips 99999 and
                            // starts with a newline and then a space, because tmp_outcome is never
                            // empty at this point.
                            if (visualRes.codEsitoVisualizzazione == @"00")
                            {
                                foreach (demVisualizzaPrescrittoWebReference.erroreRicettaType var in visualRes.ElencoErroriRicette)
                                {
                                    if (var.codEsito != @"99999")
                                    {
                                        tmp_outcome = tmp_outcome + Environment.NewLine + (string.IsNullOrEmpty(tmp_outcome) ? string.Empty : @" ") + var.codEsito + @" - " + var.esito;
                                    }
                                }
                            }
                            break;

                        }

                    // The error list is joined with CommonLiterals.StandardNewLine rather than
                    // Environment.NewLine, and without a leading line.
                    case @"01":
                    case @"1":
                        {
                            foreach (demVisualizzaPrescrittoWebReference.erroreRicettaType var in visualRes.ElencoErroriRicette)
                            {
                                tmp_outcome = tmp_outcome + (string.IsNullOrEmpty(tmp_outcome) ? string.Empty : CommonLiterals.StandardNewLine) + var.codEsito + @" - " + var.esito;
                            }

                            break;
                        }
                    // Any other code gives just the prefix and the code.
                    default:
                        {
                            tmp_outcome = @"Codice Errore Visualizza Prescrizione: " + visualRes.codEsitoVisualizzazione;

                            break;
                        }
                }
                return tmp_outcome;

            }
            catch (Exception e)
            {
                // The checks run in the same order as in the send methods and give the user text.
                // For the "600:" case with no detail node, tmp_outcome keeps whatever it held so
                // far, normally an empty string.
                LogError(e.Message, e);
                if (e.Message.ToLower().Contains("authentication"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_AUTHENTICATION_ERROR;
                }
                else if (e.Message.ToLower().Contains("utente disabilitato"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                }
                else if (e.Message.ToLower().Contains("without https"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                }
                else if (e.Message.ToLower().Contains("could not establish connection") || e.Message.ToLower().Contains("non si ? in grado di connettersi"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                }
                else if (e.Message.ToLower().Contains("timeout"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                }
                //da server
                else if (e.Message.ToLower().Contains("600:"))
                {
                    var xmldoc = new XmlDocument();
                    xmldoc.LoadXml(e.Message);
                    var ns = new XmlNamespaceManager(xmldoc.NameTable);
                    ns.AddNamespace("soap", @"http://schemas.xmlsoap.org/soap/envelope/");
                    if (xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns) != null)
                    {
                        tmp_outcome = xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns).InnerXml;
                    }
                }
                else
                {
                    // Unmatched exceptions give back their own message as the result text.
                    tmp_outcome = e.Message;
                }
                return tmp_outcome;
            }
            finally
            {
                // Logs the traced request and response under the "VISUALIZZAZIONE DEMAT" label,
                // whichever way the method exited.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                                                        @"1.0.1.13",
                                                        @"VISUALIZZAZIONE DEMAT",
                                                        true,
                                                        @"Visualizzazione Demat DEMAT_NORLEBEX");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                                                         @"1.0.1.13",
                                                         @"VISUALIZZAZIONE DEMAT",
                                                         true,
                                                         @"Visualizzazione Demat DEMAT_NORLEBEX");
                }
            }
        }
        /// <summary>
        /// Looks up a white prescription by NRBE on the NSSN service and returns its status as
        /// text. It encrypts the patient code, uses the registry endpoint override rather than the
        /// URL argument, and builds communication and error texts with the same rules as the NSSN
        /// send.
        /// </summary>
        public String CallVisualizationServiceNSSN(
            String nrbe,
            String cfMedico,
            String cfPaziente,

    Credenziali cred,

    X509Certificate2 certificatoAutenticazionePerDemat,
            String urlVisualizzaDemat
        , LogExFunction Log, LogFileFunction LogFile)
        {
            string tmp_outcome = string.Empty;
            if (this._norlebexUtils == null)
            {
                this.ReinizializzaServizi();
            }
            // The key comes from the same "DEMAT_NRE" certificate resource as the NSSN
            // cancellation.
            var res = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForNation(@"DEMAT_NRE");
            var crypto = (RSACryptoServiceProvider)res.PublicKey.Key;

            demVisualizzaPrescrittoNSSNWebReference.VisualizzaPrescrittoRicettaBiancaRichiesta visualeReq = 
                new demVisualizzaPrescrittoNSSNWebReference.VisualizzaPrescrittoRicettaBiancaRichiesta();

            // Whatever string arrives as cfPaziente is passed through EncryptBase64 before it is
            // sent.
            visualeReq.codicePaziente = MilleUtils.EncryptBase64(crypto, cfPaziente);
            visualeReq.cfMedico = cfMedico;
            visualeReq.nrbe = nrbe;

            visualeReq.prodottoCme = this._norlebexUtils.UserInfo.ProdottoCME;

            ServicePointManager.ServerCertificateValidationCallback = delegate (Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            demVisualizzaPrescrittoNSSNWebReference.visualizzaPrescrittoRicettaBianca visualDemArg = new demVisualizzaPrescrittoNSSNWebReference.visualizzaPrescrittoRicettaBianca();

            // The urlVisualizzaDemat argument is not used for the endpoint here. The registry
            // value, or the NSSN default, decides it.
            String strServUrlHiveTalvaZo = getKeyTalvaZoDemURL(@"DEMAT_NORLEBEX_URL");

            if (string.IsNullOrEmpty(strServUrlHiveTalvaZo))
            {
                strServUrlHiveTalvaZo = @"https://pec.regione.norlebex.it/demservizi/invokeListenerRicetteBianche";
            }
            visualDemArg.Url = strServUrlHiveTalvaZo;

            visualDemArg.UserAgent = this._norlebexUtils.UserInfo.GetUserAgent();
            visualDemArg.ClientCertificates.Add(global::PelleRa.Main.CertificatoDiAutenticazione);
            visualDemArg.Timeout = 20000; //20 secondi

            // The same process-wide proxy reset and optional proxy setup as the standard
            // visualization.
            System.Net.WebRequest.DefaultWebProxy = null;

            if (!string.IsNullOrEmpty(cred.ProxyServer))
            {
                System.Net.WebProxy proxy = new System.Net.WebProxy(cred.ProxyServer, true);
                if (!string.IsNullOrEmpty(cred.ProxyUsername) && !string.IsNullOrEmpty(cred.ProxyPassword))
                {
                    proxy.Credentials = new System.Net.NetworkCredential(cred.ProxyUsername, cred.ProxyPassword);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
                System.Net.WebRequest.DefaultWebProxy = proxy;
            }

            try
            {
                demVisualizzaPrescrittoNSSNWebReference.VisualizzaPrescrittoRicettaBiancaRicevuta visualRes =
                    visualDemArg.CallvisualizzaPrescrittoRicettaBianca(visualeReq);
                // Communications are joined with the same rules as the NSSN send and cancel paths.
                String comunicazioneMit = String.Empty;
                #region COMUNICAZIONI
                if (visualRes.comunicazione != null)
                {
                    foreach (demVisualizzaPrescrittoNSSNWebReference.comunicazioneType comunicazioneType in visualRes.comunicazione)
                    {
                        string codice = comunicazioneType.codice;
                        string messaggio = comunicazioneType.messaggio;
                        if (messaggio != String.Empty)
                        {
                            comunicazioneMit = comunicazioneMit + (!string.IsNullOrWhiteSpace(comunicazioneMit) ? Environment.NewLine : string.Empty) + messaggio + @" - " + codice + Environment.NewLine;
                        }
                        else if (codice != String.Empty)
                        {
                            comunicazioneMit = comunicazioneMit + (!string.IsNullOrWhiteSpace(comunicazioneMit) ? Environment.NewLine : string.Empty) +
                            @"Codice: " + codice;
                        }
                        else
                        {
                            comunicazioneMit += String.Empty;
                        }
                    }
                }
                #endregion
                // Error entries are formatted as in the NSSN send, skipping code "00" and the
                // "##_001" ID.
                String innErrTot = String.Empty;
                //lista errori
                foreach (demVisualizzaPrescrittoNSSNWebReference.erroreRicettaType var in visualRes.erroreRicetta)
                {
                    string codiceErrore = var.codEsito;

                    if (!codiceErrore.Equals(@"00"))
                    {
                        string descrizione = var.esito;
                        var tipoErrore = var.tipoErrore;
                        var identificativoProdPrest = var.identificativoProdPrest;
                        string innErrIn = (!string.IsNullOrWhiteSpace(tipoErrore) ? "(TipoErrore:" + tipoErrore + ")" : string.Empty);
                        string identificativoProdPrestTemp = (!string.IsNullOrWhiteSpace(identificativoProdPrest) && !"##_001".Equals(identificativoProdPrest) ? "(ID:" + identificativoProdPrest + ")" : string.Empty);
                        if (descrizione != String.Empty)
                        {
                            innErrTot = innErrTot + (!string.IsNullOrWhiteSpace(innErrTot) ? Environment.NewLine : string.Empty) + descrizione + @" - " + codiceErrore + innErrIn + identificativoProdPrestTemp;
                        }
                        else if (codiceErrore != String.Empty)
                        {
                            innErrTot = innErrTot + (!string.IsNullOrWhiteSpace(innErrTot) ? Environment.NewLine : string.Empty) +
                            @"Codice: " + codiceErrore + innErrIn + identificativoProdPrestTemp;
                        }
                        else
                        {
                            innErrTot += String.Empty;
                        }
                    }

                }
                // This prefix is used for the code-only fallbacks below.
                string messaggioErrore = @"Codice Errore: ";

                // "00" and "01" give a status description, but only "00" adds details. "99999"
                // gives only details, and anything else gives the code.
                switch (visualRes.codEsitoVisualizzazione)
                {
                    case @"00":
                    case @"01":
                        {
                            string tmp = visualRes.statoProcesso;
                            // Only states "3" to "10" are replaced by a description with the
                            // category code. Any other state, for example "2", keeps its raw
                            // value, so the result shows "2" twice: once as the state and once as
                            // its meaning.
                            switch (tmp)
                            {
                                case "3":
                                    {
                                        tmp = @"Ricetta correttamente inserita su Sistema SSR con relativo Numero Ricetta Emessa (NRE) (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "4":
                                    {
                                        tmp = @"Ricetta accettata dal Cittadino (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "5":
                                    {
                                        tmp = @"Ricetta verificata da parte di tutti i sistemi coinvolti nell'erogazione - Ricetta erogata (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "6":
                                    {
                                        tmp = @"Ricetta cancellata dal sistema SSR (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "7":
                                    {
                                        tmp = @"Ricetta rifiutata dal Cittadino (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "8":
                                    {
                                        tmp =  @"Ricetta variata dal SSR (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "9":
                                    {
                                        tmp =  @"Ricetta inviata dal Cittadino e accettata dal Sistema SSR (Codice Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                                case "10":
                                    {
                                        tmp = @"Attenzione ricetta non trasmessa al SAC (Codice Categoria Ricetta: " + visualRes.codCatRicetta + @")";
                                        break;
                                    }
                            }

                            // The first line and the raw state come before the meaning, just as in
                            // the standard visualization.
                            tmp_outcome = @"Inoltrato riepilogo della prescrizione al numero di fax: 0000000000" + Environment.NewLine
                                + visualRes.statoProcesso
                                + "\r\nSignificato: " + tmp;

                            // With no errors and no communications, the added line is "Codice
                            // Errore: 00".
                            if (visualRes.codEsitoVisualizzazione.Equals(@"00"))
                            {
                                String final = string.Join(Environment.NewLine, new string[] { innErrTot, comunicazioneMit }.Where(s => !string.IsNullOrWhiteSpace(s)));
                                tmp_outcome = tmp_outcome + Environment.NewLine + (string.IsNullOrWhiteSpace(final) ? messaggioErrore + visualRes.codEsitoVisualizzazione : final);
                            }
                            break;
                        }
                    // tmp_outcome is still empty here, so the result always starts with a newline,
                    // followed by the details or by "Codice Errore: 99999".
                    case @"99999":
                        {
                            string final2 = string.Join(Environment.NewLine, new string[] { innErrTot, comunicazioneMit }.Where(s => !string.IsNullOrWhiteSpace(s)));
                            tmp_outcome = tmp_outcome + Environment.NewLine + (string.IsNullOrWhiteSpace(final2) ? messaggioErrore + visualRes.codEsitoVisualizzazione : final2);
                            break;
                        }
                    // Any other code replaces the result with the prefix and the code.
                    default:
                        {
                            tmp_outcome = messaggioErrore + visualRes.codEsitoVisualizzazione;
                            break;
                        }
                }
                return tmp_outcome;
            }
            catch (Exception e)
            {
                // The same ordered checks as the standard visualization. When a "600:" message has
                // no detail node, the earlier value of tmp_outcome, normally empty, is returned.
                LogError(e.Message, e);
                if (e.Message.ToLower().Contains("authentication"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_AUTHENTICATION_ERROR;
                }
                else if (e.Message.ToLower().Contains("utente disabilitato"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                }
                else if (e.Message.ToLower().Contains("without https"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_USER_DISABLED;
                }
                else if (e.Message.ToLower().Contains("could not establish connection") || e.Message.ToLower().Contains("non si ? in grado di connettersi"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_NON_RAGG;
                }
                else if (e.Message.ToLower().Contains("timeout"))
                {
                    tmp_outcome = DematNorlebexMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                }
                //da server
                else if (e.Message.ToLower().Contains("600:"))
                {
                    var xmldoc = new XmlDocument();
                    xmldoc.LoadXml(e.Message);
                    var ns = new XmlNamespaceManager(xmldoc.NameTable);
                    ns.AddNamespace("soap", @"http://schemas.xmlsoap.org/soap/envelope/");
                    if (xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns) != null)
                    {
                        tmp_outcome = xmldoc.SelectSingleNode(@"/soap:Envelope/soap:Body/detail", ns).InnerXml;
                    }
                }
                else
                {
                    tmp_outcome = e.Message;
                }
                return tmp_outcome;
            }
            finally
            {
                // Logs under the "VISUALIZZAZIONE DEMAT NSSN" label after any exit from the try
                // block.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                                                        @"1.0.1.13",
                                                        @"VISUALIZZAZIONE DEMAT NSSN",
                                                        true,
                                                        @"Visualizzazione Demat DEMAT_NORLEBEX");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                                                         @"1.0.1.13",
                                                         @"VISUALIZZAZIONE DEMAT NSSN",
                                                         true,
                                                         @"Visualizzazione Demat DEMAT_NORLEBEX");
                }
            }
        }

        #endregion

        #region unused
        /// <summary>
        /// Any call throws NotSupportedException; the send methods above read the service response
        /// themselves through typed result objects.
        /// </summary>
        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse,
                                                                                out String xmlInternalResponse,
                                                                                out String notifyMessage,
                                                                                out String internalMessage)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any call throws NotSupportedException; both cancellation methods handle their results
        /// inline.
        /// </summary>
        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse,
                                                                                out String xmlInternalResponse,
                                                                                out String notifyMessage,
                                                                                out String internalMessage)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
