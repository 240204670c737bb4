/*
 * Sends regional dematerialized prescriptions and their cancellations to SOAP services as a
 * subclass of DEMAT_MELSARIX; non-SSN prescriptions with a dataset version of 3.x go to the base
 * class instead. The cyvinia.xsl stylesheet turns middleware XML into an invioPrescrittoRichiesta
 * document. SendDematPrescription checks the credential lock, FillInvioPrescrittoRichiesta parses
 * that document into the proxy request, and CallPrescriptionServiceCore encrypts the PIN, sets up
 * transport, calls the service and maps result codes and exceptions to a ServerResponseStatusType.
 * Cancellation takes the same steps through annullaPrescritto. Inherited metadata and credentials
 * are shared, and every call changes process-wide ServicePointManager and WebRequest settings.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using System.Net.Security;
using Eu.Teltaza.MilleDemat.DematData;
using Eu.Teltaza.MilleDemat.InvioDematServiceReference;
using Eu.Teltaza.MilleDemat.AnnullaDematServiceReference1;
using System.Net;
using System.IO;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Web.Services.Protocols;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using System.Xml.Xsl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
namespace Eu.Teltaza.MilleDemat
{
    //=================================================================================================================
    public class TORLATIX : DEMAT_MELSARIX
    //=================================================================================================================
    {
        //-------------------------------------------------------------------------------------------------------------
        #region [ Override ]
        //-------------------------------------------------------------------------------------------------------------
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            // The try exists only to log a failure of the base initialization under this method's
            // name before the exception goes back to the caller.
            try
            {
                // The base initialization runs first, so the flag assigned on the next line is the
                // value left in place, whatever the base sets for it.
                base.Init(projectId, sessionParameters);

                // Per stare più tranquilli le RICHIESTE DI ASINCRONIA DEVONO ESSER ATTIVE !!!!!!
                asyncNorvatecQueueManagment = true;
            }
            catch (Exception e)
            {
                // MethodInfo.GetCurrentMethod().Name resolves to Init here, so the log entry names
                // the method that failed.
                LogError(MethodInfo.GetCurrentMethod().Name, e);

                // The exception is rethrown, so a failed initialization still stops the caller
                // instead of leaving a half-initialized object in use.
                throw e;
            }
        }
        /// <summary>
        /// Answers no to the base-class question of whether a rejected demat prescription is to be
        /// printed but not sent.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
            => false;
        /// <summary>
        /// Reads the IUP from readOnlyMetadata.NreForDemat and puts a hyphen in place of the
        /// character at index 5. For example, ABCDEFGHIJ becomes ABCDE-GHIJ: Substring(0, 5) keeps
        /// the first five characters, the hyphen follows, and Substring(6) supplies the rest. A
        /// value of six characters ends with the hyphen. A non-empty value shorter than six
        /// characters makes Substring(6) throw ArgumentOutOfRangeException.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            //variabili di appoggio
            string _iupForDemat = string.Empty;
            // Both out parameters are set empty before any work, because no path in this method
            // produces a message.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            //ottengo l'IUP dalla textbox delle impostazioni (quella salvata nelle impostazioni dell'utente -parametri regionali-) da cui lo andrò a leggere
            _iupForDemat = readOnlyMetadata.NreForDemat;
            // NotUsedNreForDemat is cleared on every call, whether or not an IUP is then found.
            responseMetadata.NotUsedNreForDemat = String.Empty;

            // A null or empty value skips the reformat and is returned exactly as read, so a null
            // from the metadata comes back as null.
            if (!string.IsNullOrEmpty(_iupForDemat))
            {
                //modifica campo codice fiscale titoalre per richieste IUP e INPS
                _iupForDemat = _iupForDemat.Substring(0, 5) + "-" + _iupForDemat.Substring(6);
            }

            //ritorno l'IUP che ho letto
            return _iupForDemat;
        }
#region [ IS THIS DEMAT PRESCRIPTION ALLOWED ]
/// <summary>
/// Every prescription is accepted: the XML argument is not inspected.
/// </summary>
protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription)
{
    return true;
}
#endregion ------------------------------------------------------------------------------------------------------
        /// <summary>
        /// No separate login step is asked for. The credentials go with each service call instead,
        /// because CallPrescriptionServiceCore and CallCancellationServiceCore put them on the
        /// proxy.
        /// </summary>
        protected override bool IsLoginRequested() {
            return false;
        }
        #region TEST ONLY  --> GetExternalPrescription non è mai publico!
        /// <summary>
        /// Public wrapper over the protected builder for tests. It goes through the same dispatch,
        /// so depending on find_nonSsn and the dataset version it can return either base-format or
        /// regional XML.
        /// </summary>
        public string TESTGetExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage) {
            return GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
        }
        #endregion
        /// <summary>
        /// Datasets of version "3.x" for a non-SSN prescription go through the base DEMAT_MELSARIX path;
        /// every other case uses the regional format. CallPrescriptionService,
        /// CallCancellationService and GetXmlExternalCancellation test the same condition, and they
        /// must stay alike so XML built by one path is never sent through the other.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage) {
            // Dematerialization Requirement #5 - NIN ed INPS NRE
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("3.")) {
                // Base-format XML; the messages are whatever the base implementation sets.
                return base.GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
            }
            else {
                // Regional format built through cyvinia.xsl.
                return GetXmlExternalPrescriptionCore(xmlMwPrescription, out notifyMessage, out internalMessage);
            }
        }
        /// <summary>
        /// This builds the regional request XML with cyvinia.xsl, then changes pinCode,
        /// tipoPrescrizione and, in some cases, the two fiscal-code fields. Both messages are
        /// always empty on return, and failures come out as exceptions.
        /// </summary>
        protected string GetXmlExternalPrescriptionCore(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            // Get the XSL stylesheet for transforming.
            Type type = MilleUtils.GetXsl("cyvinia.xsl");

            //Get public key
            X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(responseMetadata.RegionalParameters.GetParameter("CertificatoDemat")));
            // These debug calls carry no text and only mark how far the method got, between
            // certificate load, key extraction, sanitizing and transform.
            this.LogDebug("GetXmlExternalPrescription", null, "");
            // The CertificatoDemat parameter must hold a base64 certificate with an RSA key. A
            // missing parameter or bad base64 throws from Convert, and a key that is not an
            // RSACryptoServiceProvider makes the cast throw InvalidCastException.
            var pubKey = (RSACryptoServiceProvider)certificate.PublicKey.Key;
            this.LogDebug("GetXmlExternalPrescription", null, "");

            // Sanitize the input xml to avoid problems in the trasformation 
            xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);
            // The parameter has been reassigned, so the logging further down records the sanitized
            // text, not the caller's original.
            this.LogDebug("GetXmlExternalPrescription", null, "");

            // Get the Prescription as Xml DOM
            XmlDocument inputXml = new XmlDocument();

            // The resolver is built over the project's resource manager and passed to the
            // transform together with the stylesheet type.
            XmlEmbeddedResourcesResolver resolver = new XmlEmbeddedResourcesResolver(
                                                        Properties.Resources.ResourceManager);

            // The transform output must be well-formed XML, or LoadXml throws XmlException. All
            // XPath lookups below assume that its root element is invioPrescrittoRichiesta.
            inputXml.LoadXml(MilleUtils.TransformXml(xmlMwPrescription, type, resolver));
            this.LogDebug("GetXmlExternalPrescription", null, "");

            // The PIN is encrypted in place only when the node exists and has text; a missing or
            // empty pinCode is left as the transform wrote it. FillInvioPrescrittoRichiesta does
            // not read this node and encrypts credenzialiPerDemat.Pincode again for the actual
            // request.
            XmlNode node = inputXml.SelectSingleNode("/invioPrescrittoRichiesta/pinCode");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                node.InnerText = MilleUtils.EncryptBase64(pubKey, node.InnerText);
            }
            this.LogDebug("GetXmlExternalPrescription", null, "");

            // Whatever the stylesheet wrote into tipoPrescrizione is overwritten with
            // intestatarioRicetta.CodiceAsl; the step is skipped if the element is absent.
            XmlNode nodePrescr = inputXml.SelectSingleNode("/invioPrescrittoRichiesta/tipoPrescrizione");
            if (nodePrescr != null) {
                nodePrescr.InnerText = intestatarioRicetta.CodiceAsl;
            }

            // Dematerialization Requirement #5 - NIN ed INPS NRE
            bool useIntestatarioVsFirmatario = true;

            // The option matters only for users of type Affidatario. For them only the exact,
            // case-sensitive text Si keeps the default; any other value, null included, leads to
            // the replacements below. All other user types keep true.
            if(utenteCorrente.Tipo == TipoUtente.Affidatario) {
                useIntestatarioVsFirmatario = (readOnlyMetadata.OPZIONE_firmatario_ha_suoi_nre == "Si");
            }

            // Moreover if the impeganitiva is not of the prescriber himself...
            // Replace Demat codice fiscale of "titolare ASSISTITO"
            if (!useIntestatarioVsFirmatario) {
                // cercaMd1
                XmlNode node2 = inputXml.SelectSingleNode("/invioPrescrittoRichiesta/cfMedico1");
                // cfMedico1 takes the fiscal code of titolareAssistito.
                // FillInvioPrescrittoRichiesta and CallCancellationServiceCore later read this
                // element as the doctor's code.
                if (node2 != null) {
                    node2.InnerText = titolareAssistito.CodiceFiscale;
                }

                // Replace Demat codice fiscale of "titolare RICETTA"
                XmlNode node4 = inputXml.SelectSingleNode("/invioPrescrittoRichiesta/codSpecializzazione");
                // As the code stands, the codSpecializzazione element receives
                // firmatarioRicetta.CodiceFiscale. FillInvioPrescrittoRichiesta copies that value
                // straight into request.codSpecializzazione.
                if (node4 != null) {
                    node4.InnerText = firmatarioRicetta.CodiceFiscale;
                }
            }

            notifyMessage = "";
            internalMessage = "";

            // The sanitized input and the final document are both written to the log file before
            // returning; the third argument is passed as true for both.
            LogFile(xmlMwPrescription, "xmlMwPrescription", true);
            LogFile(inputXml, "xmlExternalPrescription", true);

            // InnerXml gives the document without added formatting. FillInvioPrescrittoRichiesta
            // and CallCancellationServiceCore parse this string by the same
            // /invioPrescrittoRichiesta paths.
            return inputXml.InnerXml;
        }

        /// <summary>
        /// Entry point for sending a built prescription. It refuses locked credentials, then hands
        /// the XML to CallPrescriptionService, whose dispatch picks the base or regional sender,
        /// and turns a lock request from the call into metadata.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)

        //-------------------------------------------------------------------------------------------------------------
        {
            // Receives the flag the service call raises on expired, failed or invalid-URL
            // credential errors.
            bool lockCredenziali = false;

            // The out parameters need a value on the early-return path below as well.
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // With locked credentials no network call is made: both messages carry
            // MSG_SERV_CRED_LOCKED and the status is SERVER_ERROR.
            if (IsCredenzialiLocked(credenzialiPerDemat))
            {
                internalMessage = DematSirpeMessage.MSG_SERV_CRED_LOCKED;

                notifyMessage = internalMessage;

                return ServerResponseStatusType.SERVER_ERROR;
            }

            // The call goes through the dispatching method, not the Core one, so the credential
            // check above also guards the base-class path.
            ServerResponseStatusType status = CallPrescriptionService(xmlExternalPrescription,
                                                                      out lockCredenziali,
                                                                      out xmlInternalResponse,
                                                                      out notifyMessage,
                                                                      out internalMessage);

            // The metadata flag is only ever set to true here, never reset, so an earlier true
            // stays in place after a later successful call.
            if (lockCredenziali)
            {
                responseMetadata.RequestedActionLockCredentials = true;
            }

            // The status from the service call is passed on unchanged.
            return status;
        }

        /// <summary>
        /// Fixed server identifier handed to the base class; nothing else in this class reads it.
        /// </summary>
        protected override string GetNomeServer()
        {
            return "PIE";
        }

        /// <summary>
        /// Opens the file read-only and returns a buffer sized to its length, filled by one Read
        /// call. The length is cast to int, so this works for files whose size fits in an int. A
        /// missing path throws from the FileStream constructor.
        /// </summary>
        internal static byte[] ReadFileBytes(string path) {
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
            int filelength = (int) file.Length;
            byte[] data = new byte[filelength];
            filelength = file.Read(data, 0, filelength);
            file.Close();
            return data;
        }

        /// <summary>
        /// Returns the text of the first node matching the XPath, or an empty string when nothing
        /// matches or the text is empty, so callers never get null. For example, a missing nre
        /// element gives an empty string.
        /// </summary>
        internal static string GetNodeText(XmlDocument doc, string xpath) {
            string elementText = string.Empty;
            // The null test comes first, so InnerText is never read on a missing node. The XPath
            // is evaluated again for each access.
            if (doc.SelectSingleNode(xpath) != null && !String.IsNullOrEmpty(doc.SelectSingleNode(xpath).InnerText)) {
                elementText = doc.SelectSingleNode(xpath).InnerText;
            }
            return elementText;
        }

        /// <summary>
        /// Returns the text of the first child element named tag, or an empty string when that text
        /// is empty. The child must exist: node[tag] is null for a missing child, and reading
        /// InnerText then throws NullReferenceException.
        /// </summary>
        internal static string GetChildText(XmlNode node, string tag) {
            string elementText = string.Empty;
            if (!String.IsNullOrEmpty(node[tag].InnerText)) {
                elementText = node[tag].InnerText;
            }
            return elementText;
        }

        //-------------------------------------------------------------------------------------------------------------
        private InvioDematServiceReference.InvioPrescrittoRichiesta
                       FillInvioPrescrittoRichiesta(string xmlExternalPrescription, string longPinCode)
        //-------------------------------------------------------------------------------------------------------------
        {
            // Turns the regional XML back into the typed proxy request. Fields read directly
            // through SelectSingleNode(...).InnerText are mandatory and throw
            // NullReferenceException when absent. Fields read through GetNodeText are assigned
            // only when they have text, so an empty or missing element leaves the proxy property
            // at its default instead of an empty string.
            InvioPrescrittoRichiesta request = new InvioPrescrittoRichiesta();

            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException on malformed input. This method is called before the try
            // in CallPrescriptionServiceCore, so such errors reach the caller without being mapped
            // to a status.
            doc.LoadXml(xmlExternalPrescription);

            //Get public key
            X509Certificate2 certificate = new X509Certificate2(
                Convert.FromBase64String(responseMetadata.RegionalParameters.GetParameter("CertificatoDemat")));
            // The key comes from the same CertificatoDemat parameter as in
            // GetXmlExternalPrescriptionCore, with the same cast rule.
            var pubKey = (RSACryptoServiceProvider)certificate.PublicKey.Key;

            // The PIN sent is encrypted here from the longPinCode argument; any pinCode value
            // already present in the XML is ignored.
            request.pinCode = MilleUtils.EncryptBase64(pubKey, longPinCode);

            // cfMedico1, codRegione, codASLAo and codSpecializzazione must be present in the XML,
            // or these lines throw.
            request.cfMedico1 = doc.SelectSingleNode("/invioPrescrittoRichiesta/cfMedico1").InnerText;
            request.codRegione = doc.SelectSingleNode("/invioPrescrittoRichiesta/codRegione").InnerText;
            request.codASLAo = doc.SelectSingleNode("/invioPrescrittoRichiesta/codASLAo").InnerText;
            request.codSpecializzazione = doc.SelectSingleNode("/invioPrescrittoRichiesta/codSpecializzazione").InnerText;

            // assegno il secondo cfMeidico solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc,"/invioPrescrittoRichiesta/cfMedico2")))
                request.cfMedico2 = GetNodeText(doc, "/invioPrescrittoRichiesta/cfMedico2");

            // assegno il codStruttura solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/codStruttura")))
                request.codStruttura = GetNodeText(doc, "/invioPrescrittoRichiesta/codStruttura");

            // assegno testata1 solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/testata1")))
                request.testata1 = GetNodeText(doc, "/invioPrescrittoRichiesta/testata1");

            // assegno testata2 solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/testata2")))
                request.testata2 = GetNodeText(doc, "/invioPrescrittoRichiesta/testata2");

            // assegno il nre solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/nre")))
                request.nre = GetNodeText(doc, "/invioPrescrittoRichiesta/nre");

            // tipoPrescrizione, dataCompilazione and tipoVisita are mandatory in the same way;
            // empty text is copied as an empty string.
            request.tipoPrescrizione = doc.SelectSingleNode("/invioPrescrittoRichiesta/tipoPrescrizione")
                                        .InnerText;
            request.dataCompilazione = doc.SelectSingleNode("/invioPrescrittoRichiesta/dataCompilazione")
                                          .InnerText;
            request.tipoVisita = doc.SelectSingleNode("/invioPrescrittoRichiesta/tipoVisita")
                                    .InnerText;

            // assegno tipoRic solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/tipoRic")))
                request.tipoRic = GetNodeText(doc, "/invioPrescrittoRichiesta/tipoRic");

            // assegno codiceAss solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/codiceAss")))
                request.codiceAss = GetNodeText(doc, "/invioPrescrittoRichiesta/codiceAss");

            // assegno cognNome solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/cognNome")))
                request.cognNome = GetNodeText(doc, "/invioPrescrittoRichiesta/cognNome");

            // assegno indirizzo solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/indirizzo")))
                request.indirizzo = GetNodeText(doc, "/invioPrescrittoRichiesta/indirizzo");

            // assegno oscuramDati solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/oscuramDati")))
                request.oscuramDati = GetNodeText(doc, "/invioPrescrittoRichiesta/oscuramDati");

            // assegno numTessSasn solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/numTessSasn")))
                request.numTessSasn = GetNodeText(doc, "/invioPrescrittoRichiesta/numTessSasn");

            // assegno socNavigaz solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/socNavigaz")))
                request.socNavigaz = GetNodeText(doc, "/invioPrescrittoRichiesta/socNavigaz");

            // assegno ricettaInterna solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/ricettaInterna")))
                request.ricettaInterna = GetNodeText(doc, "/invioPrescrittoRichiesta/ricettaInterna");

            // assegno codEsenzione solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty( GetNodeText( doc, "/invioPrescrittoRichiesta/codEsenzione" ) ) )
                request.codEsenzione = GetNodeText( doc, "/invioPrescrittoRichiesta/codEsenzione" );

            // assegno nonEsente solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/nonEsente")))
                request.nonEsente = GetNodeText(doc, "/invioPrescrittoRichiesta/nonEsente");

            // assegno reddito solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/reddito")))
                request.reddito = GetNodeText(doc, "/invioPrescrittoRichiesta/reddito");

            // assegno codDiagnosi solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/codDiagnosi")))
                request.codDiagnosi = GetNodeText(doc, "/invioPrescrittoRichiesta/codDiagnosi");

            // assegno descrizioneDiagnosi solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/descrizioneDiagnosi")))
                request.descrizioneDiagnosi = GetNodeText(doc, "/invioPrescrittoRichiesta/descrizioneDiagnosi");

            // dispReg sits between the two styles: the element must exist or this throws, but
            // empty text leaves request.dispReg unset rather than empty.
            if (doc.SelectSingleNode("/invioPrescrittoRichiesta/dispReg").InnerText.Length > 0)
            {
                request.dispReg = doc.SelectSingleNode("/invioPrescrittoRichiesta/dispReg").InnerText;
            }

            // assegno provAssistito solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/provAssistito")))
                request.provAssistito = GetNodeText(doc, "/invioPrescrittoRichiesta/provAssistito");

            // assegno aslAssistito solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/aslAssistito")))
                request.aslAssistito = GetNodeText(doc, "/invioPrescrittoRichiesta/aslAssistito");

            // assegno indicazionePrescr solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/indicazionePrescr")))
                request.indicazionePrescr = GetNodeText(doc, "/invioPrescrittoRichiesta/indicazionePrescr");

            // assegno altro solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/altro")))
                request.altro = GetNodeText(doc, "/invioPrescrittoRichiesta/altro");

            // assegno classePriorita solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/classePriorita")))
                request.classePriorita = GetNodeText(doc, "/invioPrescrittoRichiesta/classePriorita");

            // assegno statoEstero solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/statoEstero")))
                request.statoEstero = GetNodeText(doc, "/invioPrescrittoRichiesta/statoEstero");

            // assegno istituzCompetente solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/istituzCompetente")))
                request.istituzCompetente = GetNodeText(doc, "/invioPrescrittoRichiesta/istituzCompetente");

            // assegno numIdentPers solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/numIdentPers")))
                request.numIdentPers = GetNodeText(doc, "/invioPrescrittoRichiesta/numIdentPers");

            // assegno numIdentTess solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/numIdentTess")))
                request.numIdentTess = GetNodeText(doc, "/invioPrescrittoRichiesta/numIdentTess");

            // assegno dataNascitaEstero solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/dataNascitaEstero")))
                request.dataNascitaEstero = GetNodeText(doc, "/invioPrescrittoRichiesta/dataNascitaEstero");

            // assegno dataScadTessera solo se il campo contiene dti, in caso contrario a volte avevamo problemi
            if (!String.IsNullOrEmpty(GetNodeText(doc, "/invioPrescrittoRichiesta/dataScadTessera")))
                request.dataScadTessera = GetNodeText(doc, "/invioPrescrittoRichiesta/dataScadTessera");

            // The detail list element is mandatory. ChildNodes counts every child node, not only
            // elements, and the array gets one slot per child.
            XmlNodeList nodesPrescr =
                doc.SelectSingleNode("/invioPrescrittoRichiesta/ElencoDettagliPrescrizioni").ChildNodes;

            // Riempio la lista di prestazioni
            request.ElencoDettagliPrescrizioni = new dettaglioPrescrizioneType[nodesPrescr.Count];

            // Array index y follows document order. For example, three detail elements fill slots
            // 0, 1 and 2, in the order they appear.
            for (int y = 0; y < nodesPrescr.Count; y++)
            {
                // Each child is read with GetChildText, so for the optional fields below the child
                // element has to exist even when it is empty.
                XmlNode node = nodesPrescr[y];
                dettaglioPrescrizioneType det = new dettaglioPrescrizioneType();

                // Clonazione il codice MW per gestire prescrizioni con prestazioni libere o generiche
                if (!String.IsNullOrEmpty(GetChildText(node, "codProdPrest")))
                    det.codProdPrest = GetChildText(node, "codProdPrest");

                // assegno descrProdPrest solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "descrProdPrest")))
                    det.descrProdPrest = GetChildText(node, "descrProdPrest");

                // assegno codGruppoEquival solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "codGruppoEquival")))
                    det.codGruppoEquival = GetChildText(node, "codGruppoEquival");

                // assegno descrGruppoEquival solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "descrGruppoEquival")))
                    det.descrGruppoEquival = GetChildText(node, "descrGruppoEquival");

                // assegno testoLibero solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "testoLibero")))
                    det.testoLibero = GetChildText(node, "testoLibero");

                // assegno descrTestoLiberoNote solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "descrTestoLiberoNote")))
                    det.descrTestoLiberoNote = GetChildText(node, "descrTestoLiberoNote");

                // assegno nonSost solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "nonSost")))
                    det.nonSost = GetChildText(node, "nonSost");

                // assegno motivazNote solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "motivazNote")))
                    det.motivazNote = GetChildText(node, "motivazNote");

                // assegno codMotivazione solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "codMotivazione")))
                    det.codMotivazione = GetChildText(node, "codMotivazione");

                // assegno notaProd solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "notaProd")))
                    det.notaProd = GetChildText(node, "notaProd");

                // assegno quantita solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "quantita")))
                    det.quantita = GetChildText(node, "quantita");

                // assegno prescrizione1 solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "prescrizione1")))
                    det.prescrizione1 = GetChildText(node, "prescrizione1");

                // assegno prescrizione2 solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "prescrizione2")))
                    det.prescrizione2 = GetChildText(node, "prescrizione2");

                // assegno codCatalogoPrescr solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "codCatalogoPrescr")))
                    det.codCatalogoPrescr = GetChildText(node, "codCatalogoPrescr");

                // assegno tipoAccesso solo se il campo contiene dti, in caso contrario a volte avevamo problemi
                if (!String.IsNullOrEmpty(GetChildText(node, "tipoAccesso")))
                    det.tipoAccesso = GetChildText(node, "tipoAccesso");

                // numeroNota, condErogabilita, approprPrescrittiva and patologia are always
                // assigned. An empty element gives an empty string here, while the fields above
                // stay at their default.
                det.numeroNota = GetChildText(node, "numeroNota");

                det.condErogabilita = GetChildText(node, "condErogabilita");
                det.approprPrescrittiva = GetChildText(node, "approprPrescrittiva");
                det.patologia = GetChildText(node, "patologia");

                // Each detail is stored at its own index, so the request keeps the order of the
                // source XML.
                request.ElencoDettagliPrescrizioni[y] = det;
            }

            // The request has its PIN already encrypted; the caller still has to set up the
            // service endpoint and transport.
            return request;
        }

        #region Servizio Prescrizioni

        // > #REWORK_ASYNC
        // i metodi synchronous, non dovrebbero essere più utilizzati
        public ServerResponseStatusType CallPrescriptionService(string xmlExternalPrescription,
                                                                out bool lockCredenziali,
                                                                out string xmlInternalResponse,
                                                                out string notifyMessage,
                                                                out string internalMessage)
        {
            // find_nonSsn() is evaluated first, and DataSetVersion is read only when it returns
            // true. A null DataSetVersion on that path throws NullReferenceException.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("3."))

                // nonSsn and data set version 3
                return base.CallPrescriptionService(xmlExternalPrescription,
                                                    out lockCredenziali,
                                                    out xmlInternalResponse,
                                                    out notifyMessage,
                                                    out internalMessage);
            else
                // ssn for NRE
                return CallPrescriptionServiceCore(xmlExternalPrescription,
                                                   out lockCredenziali,
                                                   out xmlInternalResponse,
                                                   out notifyMessage,
                                                   out internalMessage);
        }

        /// <summary>
        /// Regional send. It builds the request, sets process-wide TLS and proxy settings, calls
        /// invioPrescritto and maps codEsitoInserimento: 0 gives OK, 1 gives IN_ERROR, and 2 or any
        /// other code gives SERVER_ERROR. Exceptions raised in the try are matched by message text;
        /// expired password, failed authentication, failed login and invalid URL also set
        /// lockCredenziali. The finally block logs the traced SOAP request and response.
        /// </summary>
        public ServerResponseStatusType CallPrescriptionServiceCore(string xmlExternalPrescription,
                                                                    out bool lockCredenziali,
                                                                    out string xmlInternalResponse,
                                                                    out string notifyMessage,
                                                                    out string internalMessage)
        {
            // Both debug calls only mark progress and carry no text.
            LogDebug("CallPrescriptionService", null, "");

            // Stays false unless one of the credential branches in the catch sets it.
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            LogDebug("CallPrescriptionService", null, "");

            // This runs before the try, so a missing mandatory element or a bad certificate throws
            // straight to the caller, and the finally logging does not run.
            InvioPrescrittoRichiesta request = FillInvioPrescrittoRichiesta(xmlExternalPrescription,
                                                                           credenzialiPerDemat.Pincode);

            // The callback is process-wide and replaces any other callback installed in the
            // process. It accepts a server certificate only when SslPolicyErrors is None.
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, serverCertificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // The static protocol setting allows TLS 1.0, 1.1 and 1.2 for every later connection
            // opened in the process, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;

            InvioDematServiceReference.demInvioPrescritto service = new InvioDematServiceReference.
                                                                    demInvioPrescritto();
            // The endpoint comes from the UrlDemat regional parameter; a null or empty value falls
            // back to the fixed address on the next lines.
            string server = responseMetadata.RegionalParameters.GetParameter("UrlDemat");
            if (string.IsNullOrEmpty(server))
            {
                server = "https://v33";
            }

            service.Url = server;
            LogDebug("creato il service    " + service.Url, null, "");

            // StartsWith here is case-sensitive, so only a lowercase https prefix attaches the
            // CertificatoDemat certificate as a client certificate; any other URL takes the else
            // branch.
            if (server.StartsWith("https"))
            {
                X509Certificate2 cert = new X509Certificate2(
                    Convert.FromBase64String(responseMetadata.RegionalParameters.GetParameter("CertificatoDemat")));
                if (cert != null)
                {
                    service.ClientCertificates.Add(cert);
                }
            }
            else
            {
                service.UseDefaultCredentials = true;
            }

            // The username and password are set twice: as HTTP network credentials and as the
            // proxy's own Username and Password properties.
            NetworkCredential networkCredential = new NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);
            service.Credentials = networkCredential;
            service.Username = credenzialiPerDemat.Username;
            service.Password = credenzialiPerDemat.Password;

            // Timeout is in milliseconds, so a call that takes longer than 10 seconds throws
            // inside the try and is handled by the catch below.
            service.Timeout = 10000;

            // Proxy
            WebRequest.DefaultWebProxy = null;
            // The static default proxy is reset to null just before this, so no proxy is used
            // unless ProxyServer is set. The change affects every WebRequest in the process that
            // uses the default proxy.
            if (!String.IsNullOrEmpty(credenzialiPerDemat.ProxyServer))
            {
                // The second argument, true, makes local addresses bypass the proxy.
                WebProxy proxy = new WebProxy(credenzialiPerDemat.ProxyServer, true);

                // Explicit proxy credentials are used only when both username and password are
                // non-empty; otherwise the proxy gets the default credentials of the process.
                if (!String.IsNullOrEmpty(credenzialiPerDemat.ProxyUsername) &&
                    !String.IsNullOrEmpty(credenzialiPerDemat.ProxyPassword))
                {
                    NetworkCredential nc = new
                    NetworkCredential(credenzialiPerDemat.ProxyUsername, credenzialiPerDemat.ProxyPassword);

                    proxy.Credentials = nc;
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }

                // The proxy is installed as the process default rather than on this service
                // object.
                WebRequest.DefaultWebProxy = proxy;
            }

            try {
                // Synchronous SOAP call. Any exception it throws, including timeouts and SOAP
                // faults, goes to the catch.
                InvioPrescrittoRicevuta response = service.invioPrescritto(request);

                string invioMsgOK = string.Empty;
                string invioMsgKO = string.Empty;
                string invioMsgKOIst = string.Empty;
                string invioMsgKONoPres = string.Empty;
                string notaWarn = string.Empty;
                // The communication list may be null. When a code appears more than once, the last
                // message with that code wins. Unknown codes are ignored.
                if (response.ElencoComunicazioni != null) {
                    foreach (InvioDematServiceReference.comunicazioneType comunicazione in response.ElencoComunicazioni) {
                        switch (comunicazione.codice) {
                            case "IPCOD001":
                                // Only the opening CDATA marker is removed from the messages of
                                // IPCOD001 and IPCOD002; the codes IPCOD003 and IPCOD004 are kept
                                // as received.
                                invioMsgOK = comunicazione.messaggio.Replace("<![CDATA[", string.Empty);
                                break;
                            case "IPCOD002":
                                invioMsgKO = comunicazione.messaggio.Replace("<![CDATA[", string.Empty);
                                break;
                            case "IPCOD003":
                                invioMsgKOIst = comunicazione.messaggio;
                                break;
                            case "IPCOD004":
                                invioMsgKONoPres = comunicazione.messaggio;
                                break;
                        }
                    }
                }

                // Extra values passed to GetXmlInternalResponseEx. The keys are distinct literals,
                // so Dictionary.Add does not throw on duplicates.
                Dictionary<string, string> outTags = new Dictionary<string, string>();
                string notaWarn_progrPresc = "";
                string notaWarn_codProdPrest = "";
                string notaWarn_tipoAmbulatorio = "";

                // Each note appends its field followed by MessageSeparator, so every joined string
                // ends with a separator. Two notes with progrPresc 1 and 2 give 1, separator, 2,
                // separator. With no notes the strings stay empty.
                if (response.ElencoNota != null) {
                    foreach (notaType nota in response.ElencoNota) {
                        notaWarn_progrPresc = notaWarn_progrPresc + nota.progrPresc + MessageSeparator;
                        notaWarn_codProdPrest = notaWarn_codProdPrest + nota.codProdPrest + MessageSeparator;
                        notaWarn_tipoAmbulatorio = notaWarn_tipoAmbulatorio + nota.tipoAmbulatorio + MessageSeparator;
                    }
                }

                outTags.Add("PrescriptionWarning[progrPresc]", notaWarn_progrPresc);
                outTags.Add("PrescriptionWarning[codProdPrest]", notaWarn_codProdPrest);
                outTags.Add("PrescriptionWarning[tipoAmbulatorio]", notaWarn_tipoAmbulatorio);
                outTags.Add("invioMsgKONoPres", invioMsgKONoPres);
                outTags.Add("invioMsgKOIst", invioMsgKOIst);

                // notaWarn is passed as an empty string to both response builders below.
                notaWarn = string.Empty;

                // The result code is compared as a string. A null code falls to the default
                // branch.
                switch (response.codEsitoInserimento)
                {
                    case "0":
                        {
                            //prescritto06 inserito correttamente

                            internalMessage = string.Empty;
                            notifyMessage = string.Empty;

                            // TryParseExact with the day-first pattern dd/MM/yyyy and a null
                            // provider (current culture). A date it cannot parse leaves
                            // expirationDate at DateTime.MinValue without throwing.
                            DateTime expirationDate;
                            DateTime.TryParseExact(response.dataInserimento,
                                                   "dd/MM/yyyy",
                                                   null,
                                                   DateTimeStyles.None,
                                                   out expirationDate);

                            // The internal response carries the authentication code, the NRE, the
                            // parsed date, the OK and KO messages and the extra tags built above.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(response.codAutenticazione,
                                                                                      response.nre,
                                                                                      expirationDate,
                                                                                      notaWarn,
                                                                                      invioMsgOK,
                                                                                      invioMsgKO,
                                                                                      outTags);

                            return ServerResponseStatusType.OK;
                        }

                    // Code 1 means validation failed. The error entries are joined one per line
                    // with no leading newline, skipping codEsito 192. For errors A, 192 and B the
                    // message is two lines, A - text and B - text. A null error list throws inside
                    // the try and ends in the catch.
                    case "1":
                        {
                            //controllo fallito
                            notifyMessage = string.Empty;

                            foreach (InvioDematServiceReference.erroreRicettaType errore in response.ElencoErroriRicette)
                            {
                                if (errore.codEsito != "192")
                                {
                                    notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ?
                                                                     string.Empty :
                                                                     Environment.NewLine) + errore.codEsito +
                                                    " - " + errore.esito;
                                }
                            }

                            // The user and the log get the same joined text.
                            internalMessage = notifyMessage;

                            DateTime expirationDate;
                            DateTime.TryParseExact(response.dataInserimento,
                                                   "dd/MM/yyyy",
                                                   null,
                                                   DateTimeStyles.None,
                                                   out expirationDate);

                            // A response XML is still built for this code, so the NRE and
                            // communications returned with the rejection are passed on.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(response.codAutenticazione,
                                                                                      response.nre,
                                                                                      expirationDate,
                                                                                      notaWarn,
                                                                                      invioMsgOK,
                                                                                      invioMsgKO,
                                                                                      outTags);

                            // IN_ERROR sets this case apart from the service-level failures below,
                            // which return SERVER_ERROR.
                            return ServerResponseStatusType.IN_ERROR;
                        }

                    // Code 2 keeps every error entry, with no code skipped, and produces no
                    // response XML.
                    case "2": {
                        //ragg servizio, acquisizione del pin fallito
                        notifyMessage = String.Empty;
                        foreach (InvioDematServiceReference.erroreRicettaType errore in response.ElencoErroriRicette) {
                            notifyMessage = notifyMessage + (String.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine)
                                                          + errore.codEsito + " - " + errore.esito;
                        }

                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return ServerResponseStatusType.SERVER_ERROR;
                    }

                    // Any other code, or a null one, is appended to MSG_SERV_NON_RAGG_ERRORE_GEN;
                    // a null code appends nothing.
                    default:
                        //errore altro (servizio non raggiungibile, xml non valido, ecc.ecc.)
                        notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_ERRORE_GEN + response.codEsitoInserimento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return ServerResponseStatusType.SERVER_ERROR;
                }
            }
            catch (Exception exc)
            {
                // The full exception is logged before the message is matched.
                this.LogError("CallPrescriptionService", exc);

                // The checks run in order and the first match wins. Both sides are lowercased, so
                // matching ignores case; a message that contains two of the texts takes the
                // earlier branch.
                if (exc.Message != null)
                {
                    if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_NO_AUTH.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_EXPIRED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_PASSW_EXPIRED;
                        // An expired password also asks for the credentials to be locked, through
                        // SendDematPrescription.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_USER_DISABLED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_USER_DISABLED;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_AUTH_FAILED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        // Failed authentication locks the credentials, while a
                        // missing-authorization message above returns the same status without
                        // locking.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_LOGIN_FAILED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        // A failed login is treated like failed authentication: same user message,
                        // and the credentials are locked.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains("service_down"))
                    {
                        internalMessage = exc.Message;
                        // A message containing service_down is reported to the user with the
                        // authentication-error text.
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_URLNOTVALID.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = exc.Message;
                        // For an invalid URL the user sees the raw exception text, and the
                        // credentials are locked as well.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_NO_RESPONSE.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_TIMEOUT;

                        // This is the only text match that returns TIMEOUT.
                        return ServerResponseStatusType.TIMEOUT;
                    }
                }

                // Reached only when no text matched. A SoapHeaderException returns TIMEOUT with
                // MSG_SERV_IN_FAULT; any other exception returns NOT_REACHABLE.
                if (exc is SoapHeaderException)
                {
                    // Logged with a null exception; the full exception was already logged at the
                    // top of the catch.
                    LogError("CallPrescriptionService", null);

                    internalMessage = exc.Message;
                    notifyMessage = DematSirpeMessage.MSG_SERV_IN_FAULT;

                    return ServerResponseStatusType.TIMEOUT;
                }
                else
                {
                    internalMessage = exc.Message;
                    notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG;

                    return ServerResponseStatusType.NOT_REACHABLE;
                }
            }
            finally
            {
                // The finally block runs after every return and exception inside the try. The
                // traced documents are read through the type, not an instance, and are logged only
                // when set.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                              "CallPrescriptionService",
                              "SaveInvioPrescrizione");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                               "CallPrescriptionService",
                               "SaveInvioPrescrizione");
                }
            }
        }

        /// <summary>
        /// Scans every running process and compares its name, lowercased, for the lowercased
        /// argument as a substring; for example, note matches notepad. Each match overwrites the
        /// result, so the last match in enumeration order wins, even when its MainWindowHandle is
        /// IntPtr.Zero. With no match the result is IntPtr.Zero.
        /// </summary>
        public static IntPtr WinGetHandle(string wName)
        {
            IntPtr hWnd = IntPtr.Zero;

            foreach (Process pList in Process.GetProcesses())
            {
                if (pList.ProcessName.ToLower().Contains(wName.ToLower()))
                    hWnd = pList.MainWindowHandle;
            }

            return hWnd;
        }

        #endregion Servizio Prescrizioni

        #region Servizio Annullamenti

        // #REWORK_ASYNC 
        // i metodi synchronous, non dovrebbero essere più utilizzati
        public ServerResponseStatusType CallCancellationService(string xmlExternalPrescription,
                                                                out bool lockCredenziali,
                                                                out string xmlInternalResponse,
                                                                out string notifyMessage,
                                                                out string internalMessage)
        {
            // This is the same test as in CallPrescriptionService, so a cancellation follows the
            // same route as the prescription it cancels.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("3."))
                // data set version 3 e non ssn
                return base.CallCancellationService(xmlExternalPrescription,
                                                    out lockCredenziali,
                                                    out xmlInternalResponse,
                                                    out notifyMessage,
                                                    out internalMessage);
            else
                // per NRE
                return CallCancellationServiceCore(xmlExternalPrescription,
                                                   out lockCredenziali,
                                                   out xmlInternalResponse,
                                                   out notifyMessage,
                                                   out internalMessage);
        }

        /// <summary>
        /// Regional cancellation. It reads cfMedico1 and nre from prescription-format XML, encrypts
        /// the PIN, sets the same process-wide transport settings as the send path and calls
        /// annullaPrescritto. codEsitoAnnullamento 0 gives OK, 1 gives IN_ERROR, and 2 or any other
        /// code gives SERVER_ERROR. Exceptions are matched by message text as in
        /// CallPrescriptionServiceCore, but with no SoapHeaderException branch.
        /// </summary>
        public ServerResponseStatusType CallCancellationServiceCore(string xmlExternalPrescription,
                                                                    out bool lockCredenziali,
                                                                    out string xmlInternalResponse,
                                                                    out string notifyMessage,
                                                                    out string internalMessage)
        {
            // Stays false unless a credential branch in the catch sets it.
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            //Construct the request for the DEMAT call: 
            XmlDocument doc = new XmlDocument();
            // The input has to use the prescription layout, because GetXmlExternalCancellationCore
            // passes it through unchanged. Parse errors and missing elements here throw before the
            // try.
            doc.LoadXml(xmlExternalPrescription);

            AnnullaDematServiceReference1.AnnullaPrescrittoRichiesta request = new AnnullaDematServiceReference1.AnnullaPrescrittoRichiesta();

            //Get public key
            X509Certificate2 certificate = new X509Certificate2(
                Convert.FromBase64String(responseMetadata.RegionalParameters.GetParameter("CertificatoDemat")));

            // Same certificate parameter and cast rule as the send path; a failure here also
            // throws to the caller.
            var rsaKey = (RSACryptoServiceProvider)certificate.PublicKey.Key;

            // The PIN comes from the stored credentials, not from the XML.
            request.pinCode = MilleUtils.EncryptBase64(rsaKey, credenzialiPerDemat.Pincode);
            // cfMedico1 must exist in the XML, or NullReferenceException is thrown here.
            request.cfMedico = doc.SelectSingleNode("/invioPrescrittoRichiesta/cfMedico1").InnerText;

            // The NRE of the prescription to cancel; the element is mandatory.
            request.nre = doc.SelectSingleNode("/invioPrescrittoRichiesta/nre").InnerText;

            // Chiamata Demat Cyvinia  -------------------------------------------------------------------
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, serverCertificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // Same static TLS setting as on the send path, applied again because it is
            // process-wide and could have been changed between calls.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;
            // --- End ------------------------------------------------------------------------------------

            AnnullaDematServiceReference1.demAnnullaPrescritto service = new AnnullaDematServiceReference1.
                                                                         demAnnullaPrescritto();

            // The endpoint comes from the same UrlDemat parameter as the send path, but the
            // fallback address differs from the one used there.
            string server = responseMetadata.RegionalParameters.GetParameter("UrlDemat");
            if (string.IsNullOrEmpty(server))
            {
                server = "https://antani";
            }

            // The value chosen above is assigned unchanged.
            service.Url = server;
            LogDebug("creato il service   " + service.Url, null, "");

            // The client certificate is attached under the same case-sensitive https prefix test
            // as on the send path.
            if (server.StartsWith("https"))
            {
                X509Certificate2 cert = new X509Certificate2(
                    Convert.FromBase64String(responseMetadata.RegionalParameters.GetParameter("CertificatoDemat")));
                if (cert != null)
                {
                    service.ClientCertificates.Add(cert);
                }
            }
            else
            {
                service.UseDefaultCredentials = true;
            }

            // As on the send path, the credentials go both to Credentials and to the proxy's
            // Username and Password.
            NetworkCredential networkCredential =
                new NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);

            service.Credentials = networkCredential;
            service.Username = credenzialiPerDemat.Username;
            service.Password = credenzialiPerDemat.Password;

            // Calls longer than 10 seconds throw inside the try.
            service.Timeout = 10000;

            // Proxy
            WebRequest.DefaultWebProxy = null;
            // Same process-wide proxy handling as the send path: the default is cleared first and
            // replaced only when ProxyServer is set.
            if (!String.IsNullOrEmpty(credenzialiPerDemat.ProxyServer))
            {
                WebProxy proxy = new WebProxy(credenzialiPerDemat.ProxyServer, true);

                if (!String.IsNullOrEmpty(credenzialiPerDemat.ProxyUsername) &&
                    !String.IsNullOrEmpty(credenzialiPerDemat.ProxyPassword))
                {
                    NetworkCredential nc = new
                    NetworkCredential(credenzialiPerDemat.ProxyUsername, credenzialiPerDemat.ProxyPassword);

                    proxy.Credentials = nc;
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }

                WebRequest.DefaultWebProxy = proxy;
            }

            try
            {
                // Any exception from the synchronous call goes to the catch.
                AnnullaPrescrittoRicevuta response = service.annullaPrescritto(request);

                switch (response.codEsitoAnnullamento)
                {
                    // Success: the response XML carries only the NRE and DateTime.Now, the local
                    // time of the call, not a date from the server.
                    case "0":
                        {
                            internalMessage = string.Empty;
                            notifyMessage = string.Empty;

                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(string.Empty,
                                                                                    response.nre,
                                                                                    DateTime.Now,
                                                                                    string.Empty,
                                                                                    string.Empty,
                                                                                    string.Empty);

                            return ServerResponseStatusType.OK;
                        }

                    // Code 1 joins the error entries one per line, skipping codEsito 191 instead
                    // of the 192 skipped on the send path. A null list throws into the catch.
                    case "1":
                        {
                            notifyMessage = string.Empty;

                            foreach (AnnullaDematServiceReference1.erroreRicettaType errore in response.ElencoErroriRicette)
                            {
                                if (errore.codEsito != "191")
                                {
                                    notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ?
                                                                     string.Empty :
                                                                     Environment.NewLine) + errore.codEsito +
                                                    " - " + errore.esito;
                                }
                            }

                            internalMessage = notifyMessage;

                            // As on the send path, a response XML is still built for the
                            // rejection, so the NRE is passed on.
                            xmlInternalResponse = MilleUtils.GetXmlInternalResponse(string.Empty,
                                                                                    response.nre,
                                                                                    DateTime.Now,
                                                                                    string.Empty,
                                                                                    string.Empty,
                                                                                    string.Empty);

                            return ServerResponseStatusType.IN_ERROR;
                        }

                    // Code 2 keeps every error entry and produces no response XML.
                    case "2":
                        {
                            notifyMessage = string.Empty;

                            foreach (AnnullaDematServiceReference1.erroreRicettaType errore in response.ElencoErroriRicette)
                            {
                                notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ?
                                                                 string.Empty :
                                                                 Environment.NewLine) + errore.codEsito +
                                                " - " + errore.esito;
                            }

                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";

                            return ServerResponseStatusType.SERVER_ERROR;
                        }

                    default:
                        {
                            // A null code appends nothing to the message.
                            notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_ERRORE_GEN + "" + response.codEsitoAnnullamento;
                            internalMessage = notifyMessage;
                            xmlInternalResponse = "";

                            return ServerResponseStatusType.SERVER_ERROR;
                        }
                }
            }
            catch (Exception exc)
            {
                // The message is put into the log text and the exception argument is null, so the
                // stack trace is not passed to LogError.
                this.LogError("CallPrestazioneService " + exc.Message, null);

                // Same ordered, case-insensitive matching as on the send path; the first match
                // wins.
                if (exc.Message != null)
                {
                    if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_NO_AUTH.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_EXPIRED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_PASSW_EXPIRED;
                        // An expired password asks SendDematCancellation to lock the credentials.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_USER_DISABLED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_USER_DISABLED;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_AUTH_FAILED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        // Failed authentication locks the credentials.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_LOGIN_FAILED.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        // A failed login locks the credentials, as on the send path.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains("service_down"))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_URLNOTVALID.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = exc.Message;
                        // For an invalid URL the user sees the raw exception text, and the
                        // credentials are locked.
                        lockCredenziali = true;

                        return ServerResponseStatusType.SERVER_ERROR;
                    }
                    else if (exc.Message.ToLower().Contains(DematSirpeMessage.ERR_WSE_NO_RESPONSE.ToLower()))
                    {
                        internalMessage = exc.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_TIMEOUT;

                        // The only branch of this catch that returns TIMEOUT.
                        return ServerResponseStatusType.TIMEOUT;
                    }
                }

                // Every unmatched exception, SoapHeaderException included, ends here as
                // NOT_REACHABLE.
                internalMessage = exc.Message;
                notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG;

                return ServerResponseStatusType.NOT_REACHABLE;
            }
            finally
            {
                // Runs after every outcome of the try. Each traced document is logged only when
                // set.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                              "CallCancellationService",
                              "AnnullaPrescritto");
                }

                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                               "CallPrescriptionService",
                               "AnnullaPrescritto");
                }
            }
        }

        #endregion Servizio Annullamenti

        /// <summary>
        /// Answers yes to the base-class question of whether a prescription that timed out must be
        /// cancelled.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return true;
        }

        protected override bool IsIupRequiredForRed()
        {
            // The value is trimmed and lowercased before the comparison, so a value of RED padded
            // with spaces matches. A null Concesso_ssn throws NullReferenceException.
            return (this.prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "red");
        }

        protected override bool IsIupRequiredForDemat()
        {
            // An IUP is required for every prescription that find_nonSsn does not flag, whatever
            // the dataset version.
            return !find_nonSsn();
        }

        protected override string GetXmlExternalCancellation(string xmlMwCancellation,
                                                             out string notifyMessage,
                                                             out string internalMessage)
        {
            // Same routing test as the other three dispatchers, so the cancellation XML is built
            // in the format its sender expects.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith("3."))
                return base.GetXmlExternalCancellation(xmlMwCancellation,
                                                       out notifyMessage,
                                                       out internalMessage);
            else
                return GetXmlExternalCancellationCore(xmlMwCancellation,
                                                      out notifyMessage,
                                                      out internalMessage);
        }
        /// <summary>
        /// The middleware XML is returned unchanged, so CallCancellationServiceCore reads cfMedico1
        /// and nre from it by the invioPrescrittoRichiesta paths.
        /// </summary>
        protected string GetXmlExternalCancellationCore(string xmlMwCancellation,
                                                        out string notifyMessage,
                                                        out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return xmlMwCancellation;
        }

        /// <summary>
        /// Mirrors SendDematPrescription for cancellations: it refuses locked credentials, calls
        /// the dispatching CallCancellationService and turns a lock request into metadata.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation,
                                                                          GenesisType genesisType,
                                                                          out string xmlInternalResponse,
                                                                          out string notifyMessage,
                                                                          out string internalMessage)

        //-------------------------------------------------------------------------------------------------------------
        {
            bool lockCredenziali = false;

            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // With locked credentials no cancellation is sent; the status is SERVER_ERROR and both
            // messages carry MSG_SERV_CRED_LOCKED.
            if (IsCredenzialiLocked(credenzialiPerDemat))
            {
                internalMessage = DematSirpeMessage.MSG_SERV_CRED_LOCKED;

                notifyMessage = internalMessage;

                return ServerResponseStatusType.SERVER_ERROR;
            }

            // The dispatching method is called, so the lock check above covers both the base and
            // the regional cancellation.
            ServerResponseStatusType status = CallCancellationService(xmlExternalCancellation,
                                                                      out lockCredenziali,
                                                                      out xmlInternalResponse,
                                                                      out notifyMessage,
                                                                      out internalMessage);
            // As on the send path, the metadata flag is only ever raised here, never cleared.
            if (lockCredenziali)
            {
                responseMetadata.RequestedActionLockCredentials = true;
            }

            return status;
        }

#endregion
    }
}
