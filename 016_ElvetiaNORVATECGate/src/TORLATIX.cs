/*
 * Sends and cancels dematerialised prescriptions through two SOAP services, and gives fixed
 * answers to the questions its demat base class asks. Each of the four dispatching methods calls
 * find_nonSsn() and checks a DataSetVersion prefix; when both hold, the base class handles the
 * step, and otherwise a Core method in this class runs. On the send path, the internal
 * prescription XML goes through the "Demat" stylesheet and its nre is RSA-encrypted.
 * BuildPrescriptionRequest then copies node texts into the request object. Both service calls set
 * process-wide TLS, certificate-validation and proxy settings, turn result codes or exception
 * messages into a ServerResponseStatusType, and log the traced SOAP request and response.
 */
using DAO_BASE;
using System;
using System.Collections.Generic;
using System.Xml;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using System.Security.Cryptography;
using System.Globalization;
using DAO.Millewin;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// The overrides read inherited state: readOnlyMetadata, responseMetadata, credenzialiPerDemat,
    /// utenteCorrente, prescriptionData and the holder, titolare and signer beans. These are
    /// dereferenced without null checks, so they must be set before any of the methods runs. The
    /// class only reads them or sets properties on them; it never assigns the fields themselves.
    /// </summary>
    public class TORLATIX : Eu.Teltaza.MilleDemat.DEMAT_MELSARIX
    {
        /// <summary>
        /// This prefix is compared with StartsWith against responseMetadata.DataSetVersion. For
        /// example, a version "DATASET_VERSION_2" matches it, and if find_nonSsn() is also true,
        /// GetXmlExternalPrescription, CallPrescriptionService, CallCancellationService and
        /// GetXmlExternalCancellation all defer to the base class.
        /// </summary>
        private const string BaseServiceDataSetVersion = "DATASET_VERSION";

        /// <summary>
        /// base.Init runs first, so the queue flag is set only after the base has finished. If the
        /// base throws, the flag stays unset, and the exception is logged and rethrown to the
        /// caller.
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            try
            {
                base.Init(projectId, sessionParameters);
                // genera una eccezione di callback in caso di sospetto creazioni di thread in maniera autonoma (launchOperation))
                asyncNorvatecQueueManagment = true;
            }
            catch (Exception ex)
            {
                LogError("Init", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Determina se l'invio della prescrizione in DEMAT è abilitato o meno.
        /// </summary>
        /// <returns></returns>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }


        /// <summary>
        /// Takes the NRE from readOnlyMetadata and returns it with its sixth character replaced by
        /// a slash. As a side effect, every call clears NotUsedNreForDemat on the response
        /// metadata. This method never fills the two messages.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string NRE=readOnlyMetadata.NreForDemat; 
            // This is cleared before the NRE is checked, so it ends up empty even when no NRE is
            // available.
            responseMetadata.NotUsedNreForDemat = string.Empty;
            
            // Example: "12345X6789" becomes "12345/6789", and "123456" becomes "12345/" because
            // Substring(6) is then empty. A non-empty value shorter than six characters makes
            // Substring throw ArgumentOutOfRangeException. Null or empty is returned unchanged.
            if (!string.IsNullOrEmpty(NRE))
                NRE = NRE.Substring(0,5)+"/"+NRE.Substring(6);
            
            return NRE;
        }

        /// <summary>
        /// Does not look at its argument, so any input is accepted, including null or empty XML,
        /// and nothing is parsed.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescription)
        {
            return true;
        }

        /// <summary>
        /// Determina se l'invio della prescrizione in DEMAT necessita di autenticazione.
        /// </summary>
        /// <returns></returns>
        protected override bool IsLoginRequested()
        {
            return false;
        }

        /// <summary>
        /// Restituisce l'xml esterno (pronto per il webservice)
        /// </summary>
        /// <param name="xmlMwPrescription"></param>
        /// <returns></returns>
        public string TESTGetExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            // Goes through the overridden dispatcher, so the result depends on find_nonSsn() and
            // DataSetVersion exactly as it does during a real send.
            return GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);
        }


        /// <summary>
        /// The base implementation runs only when find_nonSsn() is true and DataSetVersion starts
        /// with the prefix. Because &amp;&amp; short-circuits, DataSetVersion is read only in that
        /// case; for SSN prescriptions the version is never touched.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith(BaseServiceDataSetVersion))
                return base.GetXmlExternalPrescription(xmlMwPrescription, out notifyMessage, out internalMessage);

            return GetXmlExternalPrescriptionCore(xmlMwPrescription, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// BuildPrescriptionRequest reads cfMedico1, codRegione, codASLAo, codSpecializzazione,
        /// tipoPrescrizione, dataCompilazione, tipoVisita, dispReg and ElencoDettagliPrescrizioni
        /// without null checks. Any XML passed to the send path therefore needs those nodes to come
        /// out of this transform.
        /// </summary>
        protected string GetXmlExternalPrescriptionCore(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            var xsl = MilleUtils.GetXsl("Demat");
            // This certificate supplies the RSA public key used to encrypt the nre here.
            // BuildPrescriptionRequest and the cancellation build load the same key again, to
            // encrypt the pin code.
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = CyviniaUtility.GetCriptoCertificateName();
            LogDebug("certificateName", null);
          
            // The cast requires the certificate's public key to be an RSACryptoServiceProvider.
            // Any other key type throws InvalidCastException before any XML work is done.
            var publicKey = (RSACryptoServiceProvider)certificate.PublicKey.Key;
            LogDebug("publicKey", null);

            // Cleaning is done on the input, before the XSL transform. The cleaned string, not the
            // original argument, is what gets written to the debug log further down.
            xmlMwPrescription = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);
            LogDebug("xml puliti", null);

            var doc = new XmlDocument();
            // The transform output is parsed into a DOM so that individual nodes can be rewritten
            // in place. The manager's XmlResolver is passed to the transform and resolves any
            // external references it meets.
            doc.LoadXml(MilleUtils.TransformXml(xmlMwPrescription, xsl, ManagerProxy.getInstance().XmlResolver));
            LogDebug("doc", null);

            // Only the first nre node in document order is encrypted, and only when it has text.
            // An absent or empty nre passes through unchanged. When encrypted, the Base64
            // ciphertext replaces the plain NRE in the outgoing XML.
            var node = doc.SelectSingleNode("//nre");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                node.InnerText = MilleUtils.EncryptBase64(publicKey, node.InnerText);
            }
            LogDebug("node encryption", null);

            var nodeAslAssist = doc.SelectSingleNode("//codAslAssistito");
            // Whenever this node exists, it is overwritten with the prescription holder's ASL
            // code, whatever value the stylesheet wrote.
            if (nodeAslAssist != null)
            {
                nodeAslAssist.InnerText = intestatarioRicetta.CodiceAsl;  //Codice ASL del SSP di residenza del TSA
            }

            // firmatarioMedico stays true for any user type other than Medico. For a Medico it is
            // true only when OPZIONE_firmatario_ha_suoi_nre equals "4". Example: a Medico with
            // option "2" gets false, so both doctor fiscal-code nodes are rewritten below. A
            // Medico with "4", or any non-Medico user, keeps the values the stylesheet produced.
            bool firmatarioMedico = true;
            if (utenteCorrente.Tipo == TipoUtente.Medico)
            {
                firmatarioMedico = (readOnlyMetadata.OPZIONE_firmatario_ha_suoi_nre == "4");
            }

            if (!firmatarioMedico) // nel caso di ruoli paramedici la richiesta associa al titolare dal codice fiscale
            {
                // cfMedico1 takes the titolare's fiscal code and cfMedico2 the signer's, each only
                // when its node exists in the transformed document.
                var nodeCfMed1 = doc.SelectSingleNode("//cfMedico1");
                if (nodeCfMed1 != null)
                {
                    nodeCfMed1.InnerText = titolareAssistito.CodiceFiscale; //L’elemento va impostato con il Codice Fiscale del Medico o con il Codice Fiscale del Medico di Riferimento del TSA. Se Medico e TSA coincidono indicare qui il CodFis del Medico
                }

                var nodeCfMed2 = doc.SelectSingleNode("//cfMedico2");
                if (nodeCfMed2 != null)
                {
                    nodeCfMed2.InnerText = firmatarioRicetta.CodiceFiscale; //Codice_fiscale del medico specialista che effettua la prescrizione
                }
            }

            // The messages are always returned empty; any failure above surfaces as an exception
            // rather than through these outputs.
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Two files are written under the same prefix: the cleaned input and the final
            // document, whose nre is already encrypted.
            ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwPrescription, "CYVINIA-", true);
            ManagerProxy.getInstance().DebugLogManager.LogFile(doc, "CYVINIA-", true);

            // The caller receives the encrypted nre, never the plain value taken from the internal
            // XML.
            return doc.InnerXml;
        }

        /// <summary>
        /// Invio dell'xml esterno al servizio
        /// </summary>
        /// <param name="xmlExternalPrescription">xml da inviare</param>
        /// <param name="xmlInternalResponse">output xml Internal Response </param>
        /// <param name="notifyMessage">messaggio da stampare in caso di errore</param>
        /// <param name="internalMessage">log scrivibile in MwUsage</param>
        /// <returns>Enum ServerResponseStatusType</returns>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // The outputs are cleared first, so the early return below hands back empty strings
            // apart from the lock message.
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            bool lockCredenziali = false;

            // Locked credentials stop the send with Error before any network call. Both messages
            // carry the key "MSG_CREDENZIALI_LOCKED".
            if (IsCredenzialiLocked(credenzialiPerDemat))
            {
                internalMessage = "MSG_CREDENZIALI_LOCKED";
                notifyMessage = internalMessage;
                return ServerResponseStatusType.Error;
            }

            // This goes through the dispatcher, so non-SSN prescriptions with a matching dataset
            // version use the base service call instead of the Core one.
            ServerResponseStatusType serverResponse = CallPrescriptionService(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
            // This method only ever sets the property to true and never resets it, so a lock
            // request raised earlier on the same responseMetadata stays in place.
            if (lockCredenziali)
            {
                responseMetadata.RequestedActionLockCredentials = true;
            }

            return serverResponse;
        }

        protected override string GetNomeServer()
        {
            return "Cyvinia";
        }

        /// <summary>
        /// Legge il contenuto di un file in un array di byte
        /// </summary>
        /// <param name="nameFile"></param>
        /// <returns></returns>
        internal static byte[] ReadFileBytes(String nameFile)
        {
            // Opens the file read-only and allocates a buffer of the file's full length. The
            // long-to-int cast limits this to files below 2 GB. A missing file throws from the
            // FileStream constructor.
            System.IO.FileStream FS = new System.IO.FileStream(nameFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            int dimFile = (int)FS.Length;
            byte[] returnValue = new byte[dimFile];
            dimFile = FS.Read(returnValue, 0, dimFile);
            FS.Close();
            return returnValue;
        }

        /// <summary>
        /// Restituisce il testo del nodo individuato dal percorso, o una stringa vuota
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        internal static string GetNodeText(XmlDocument doc, string path)
        {
            // Runs the XPath up to three times and returns the first match's text. It returns an
            // empty string when nothing matches or the text is empty, so callers can test the
            // result with IsNullOrEmpty.
            string value;
            value = string.Empty;
            if (doc.SelectSingleNode(path) != null && !string.IsNullOrEmpty(doc.SelectSingleNode(path).InnerText))
            {
                value = doc.SelectSingleNode(path).InnerText;
            }
            return value;
        }

        /// <summary>
        /// Restituisce il testo dell'elemento figlio indicato, o una stringa vuota
        /// </summary>
        /// <param name="nodo"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string GetChildText(XmlNode nodo, string name)
        {
            string value;
            value = string.Empty;
            // nodo[name] is the first child element with that name. If there is none, the indexer
            // returns null and reading InnerText throws NullReferenceException. Every name
            // requested must therefore exist in each detail node.
            if (!string.IsNullOrEmpty(nodo[name].InnerText))
            {
                value = nodo[name].InnerText;
            }

            return value;
        }

        /// <summary>
        /// Maps the external XML onto the send request. Mandatory fields are read directly and
        /// throw NullReferenceException when their node is absent. Optional fields go through
        /// GetNodeText and are assigned only when non-empty; otherwise their properties keep the
        /// new request's defaults. The XML is parsed again here, independently of any document
        /// built earlier.
        /// </summary>
        private Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRichiesta
            BuildPrescriptionRequest(string xmlExternalPrescription, string pinCode)
        {
            Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRichiesta invioPrescrittoRichiesta = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRichiesta();

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlExternalPrescription);

            var publicKey = (RSACryptoServiceProvider)CyviniaUtility.GetCriptoCertificateName().PublicKey.Key;
            // The pin is RSA-encrypted with the same certificate key as the nre and sent as
            // Base64. The plain pin never goes into the request.
            invioPrescrittoRichiesta.pinCode = MilleUtils.EncryptBase64(publicKey, pinCode);

            invioPrescrittoRichiesta.cfMedico1 = xmlDocument.SelectSingleNode("//cfMedico1").InnerText;
            invioPrescrittoRichiesta.codRegione = xmlDocument.SelectSingleNode("//codRegione").InnerText;
            invioPrescrittoRichiesta.codASLAo = xmlDocument.SelectSingleNode("//codASLAo").InnerText;
            invioPrescrittoRichiesta.codSpecializzazione = xmlDocument.SelectSingleNode("//codSpecializzazione").InnerText;

            // Each optional field calls GetNodeText twice, once to test and once to assign. Both
            // calls return the same text because the document is not modified in between.
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//cfMedico2"))) invioPrescrittoRichiesta.cfMedico2 = GetNodeText(xmlDocument, "//cfMedico2");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//codStruttura"))) invioPrescrittoRichiesta.codStruttura = GetNodeText(xmlDocument, "//codStruttura");

            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//testata1"))) invioPrescrittoRichiesta.testata1 = GetNodeText(xmlDocument, "//testata1");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//testata2"))) invioPrescrittoRichiesta.testata2 = GetNodeText(xmlDocument, "//testata2");

            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//nre"))) invioPrescrittoRichiesta.nre = GetNodeText(xmlDocument, "//nre");

            invioPrescrittoRichiesta.tipoPrescrizione = xmlDocument.SelectSingleNode("//tipoPrescrizione").InnerText;
            invioPrescrittoRichiesta.dataCompilazione = xmlDocument.SelectSingleNode("//dataCompilazione").InnerText;
            invioPrescrittoRichiesta.tipoVisita = xmlDocument.SelectSingleNode("//tipoVisita").InnerText;

            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//tipoRic"))) invioPrescrittoRichiesta.tipoRic = GetNodeText(xmlDocument, "//tipoRic");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//codiceAss"))) invioPrescrittoRichiesta.codiceAss = GetNodeText(xmlDocument, "//codiceAss");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//cognNome"))) invioPrescrittoRichiesta.cognNome = GetNodeText(xmlDocument, "//cognNome");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//indirizzo"))) invioPrescrittoRichiesta.indirizzo = GetNodeText(xmlDocument, "//indirizzo");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//oscuramDati"))) invioPrescrittoRichiesta.oscuramDati = GetNodeText(xmlDocument, "//oscuramDati");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//numTessSasn"))) invioPrescrittoRichiesta.numTessSasn = GetNodeText(xmlDocument, "//numTessSasn");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//socNavigaz"))) invioPrescrittoRichiesta.socNavigaz = GetNodeText(xmlDocument, "//socNavigaz");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//ricettaInterna"))) invioPrescrittoRichiesta.ricettaInterna = GetNodeText(xmlDocument, "//ricettaInterna");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//codEsenzione"))) invioPrescrittoRichiesta.codEsenzione = GetNodeText(xmlDocument, "//codEsenzione");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//nonEsente"))) invioPrescrittoRichiesta.nonEsente = GetNodeText(xmlDocument, "//nonEsente");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//reddito"))) invioPrescrittoRichiesta.reddito = GetNodeText(xmlDocument, "//reddito");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//codDiagnosi"))) invioPrescrittoRichiesta.codDiagnosi = GetNodeText(xmlDocument, "//codDiagnosi");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//descrizioneDiagnosi"))) invioPrescrittoRichiesta.descrizioneDiagnosi = GetNodeText(xmlDocument, "//descrizioneDiagnosi");
            // Unlike its neighbours, dispReg is read with SelectSingleNode directly. A missing
            // dispReg node throws, while an empty one is simply skipped.
            if (!string.IsNullOrEmpty(xmlDocument.SelectSingleNode("//dispReg").InnerText)) invioPrescrittoRichiesta.dispReg = xmlDocument.SelectSingleNode("//dispReg").InnerText;
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//provAssistito"))) invioPrescrittoRichiesta.provAssistito = GetNodeText(xmlDocument, "//provAssistito");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//aslAssistito"))) invioPrescrittoRichiesta.aslAssistito = GetNodeText(xmlDocument, "//aslAssistito");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//indicazionePrescr"))) invioPrescrittoRichiesta.indicazionePrescr = GetNodeText(xmlDocument, "//indicazionePrescr");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//altro"))) invioPrescrittoRichiesta.altro = GetNodeText(xmlDocument, "//altro");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//classePriorita"))) invioPrescrittoRichiesta.classePriorita = GetNodeText(xmlDocument, "//classePriorita");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//statoEstero"))) invioPrescrittoRichiesta.statoEstero = GetNodeText(xmlDocument, "//statoEstero");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//istituzCompetente"))) invioPrescrittoRichiesta.istituzCompetente = GetNodeText(xmlDocument, "//istituzCompetente");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//numIdentPers"))) invioPrescrittoRichiesta.numIdentPers = GetNodeText(xmlDocument, "//numIdentPers");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//numIdentTess"))) invioPrescrittoRichiesta.numIdentTess = GetNodeText(xmlDocument, "//numIdentTess");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//dataNascitaEstero"))) invioPrescrittoRichiesta.dataNascitaEstero = GetNodeText(xmlDocument, "//dataNascitaEstero");
            if (!string.IsNullOrEmpty(GetNodeText(xmlDocument, "//dataScadTessera"))) invioPrescrittoRichiesta.dataScadTessera = GetNodeText(xmlDocument, "//dataScadTessera");

            // The array has one slot per child node of ElencoDettagliPrescrizioni, and the loop
            // fills it by index, so child i becomes entry i. Example: three children give a
            // three-element array in document order.
            invioPrescrittoRichiesta.ElencoDettagliPrescrizioni = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.dettaglioPrescrizioneType[xmlDocument.SelectSingleNode("//ElencoDettagliPrescrizioni").ChildNodes.Count];

            XmlNodeList xmlNodeList = xmlDocument.SelectSingleNode("//ElencoDettagliPrescrizioni").ChildNodes;
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlNode nodo = xmlNodeList[i];
                Elvetia.NORVATEC.Gate.InvioDematServiceReference.dettaglioPrescrizioneType dettaglioPrescrizioneType = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.dettaglioPrescrizioneType();

                // Each GetChildText call needs its named child to exist in every detail node. This
                // holds even for fields left unassigned because their text turns out to be empty.
                if (!string.IsNullOrEmpty(GetChildText(nodo, "codProdPrest"))) dettaglioPrescrizioneType.codProdPrest = GetChildText(nodo, "codProdPrest");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "descrProdPrest"))) dettaglioPrescrizioneType.descrProdPrest = GetChildText(nodo, "descrProdPrest");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "codGruppoEquival"))) dettaglioPrescrizioneType.codGruppoEquival = GetChildText(nodo, "codGruppoEquival");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "descrGruppoEquival"))) dettaglioPrescrizioneType.descrGruppoEquival = GetChildText(nodo, "descrGruppoEquival");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "testoLibero"))) dettaglioPrescrizioneType.testoLibero = GetChildText(nodo, "testoLibero");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "descrTestoLiberoNote"))) dettaglioPrescrizioneType.descrTestoLiberoNote = GetChildText(nodo, "descrTestoLiberoNote");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "nonSost"))) dettaglioPrescrizioneType.nonSost = GetChildText(nodo, "nonSost");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "motivazNote"))) dettaglioPrescrizioneType.motivazNote = GetChildText(nodo, "motivazNote");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "codMotivazione"))) dettaglioPrescrizioneType.codMotivazione = GetChildText(nodo, "codMotivazione");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "notaProd"))) dettaglioPrescrizioneType.notaProd = GetChildText(nodo, "notaProd");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "quantita"))) dettaglioPrescrizioneType.quantita = GetChildText(nodo, "quantita");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "prescrizione1"))) dettaglioPrescrizioneType.prescrizione1 = GetChildText(nodo, "prescrizione1");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "prescrizione2"))) dettaglioPrescrizioneType.prescrizione2 = GetChildText(nodo, "prescrizione2");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "codCatalogoPrescr"))) dettaglioPrescrizioneType.codCatalogoPrescr = GetChildText(nodo, "codCatalogoPrescr");
                if (!string.IsNullOrEmpty(GetChildText(nodo, "tipoAccesso"))) dettaglioPrescrizioneType.tipoAccesso = GetChildText(nodo, "tipoAccesso");

                // These four fields are assigned unconditionally, so an empty child gives an empty
                // string rather than leaving the property unset, as happens for the fields above.
                dettaglioPrescrizioneType.numeroNota = GetChildText(nodo, "numeroNota");
                dettaglioPrescrizioneType.condErogabilita = GetChildText(nodo, "condErogabilita");
                dettaglioPrescrizioneType.approprPrescrittiva = GetChildText(nodo, "approprPrescrittiva");

                dettaglioPrescrizioneType.patologia = GetChildText(nodo, "patologia");

                invioPrescrittoRichiesta.ElencoDettagliPrescrizioni[i] = dettaglioPrescrizioneType;
            }
            return invioPrescrittoRichiesta;
        }


        /// <summary>
        /// Invio dell'xml esterno al servizio
        /// </summary>
        /// <param name="xmlExternalPrescription">xml da inviare</param>
        /// <param name="lockCredenziali"></param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage">messaggio da stampare in caso di errore</param>
        /// <param name="internalMessage">log scrivibile in MwUsage</param>
        /// <returns>Enum ServerResponseStatusType</returns>
        public ServerResponseStatusType CallPrescriptionService(string xmlExternalPrescription, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // Same routing rule as GetXmlExternalPrescription: the base call runs only when
            // find_nonSsn() is true and the dataset version carries the prefix.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith(BaseServiceDataSetVersion))
                return base.CallPrescriptionService(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);

            return CallPrescriptionServiceCore(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Core send. It builds the request, configures transport, calls invioPrescritto, and turns
        /// either codEsitoInserimento or the caught exception into a status. xmlInternalResponse is
        /// filled only for results "00" and "01"; every other path leaves it empty.
        /// </summary>
        public ServerResponseStatusType CallPrescriptionServiceCore(string xmlExternalPrescription, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            LogDebug("CallPrescriptionService - Invio risposta automatica!!!", null);

            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            LogDebug("CallPrescriptionService - buildDematJavaResponse!!!", null);

            DateTime dataInserimento;

            // The request is built before the try block. Malformed XML, a missing mandatory node
            // or a certificate problem therefore throws to the caller instead of being mapped to a
            // status, and the logging in finally does not run.
            var libero = BuildPrescriptionRequest(xmlExternalPrescription, credenzialiPerDemat.Pincode);

            // ServicePointManager settings are process-wide, so this callback and the protocol set
            // below apply to every later HTTPS request in the process, not only this call. The
            // callback accepts a server certificate only when no SSL policy error was reported.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender,
                                                                   System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                                                   System.Security.Cryptography.X509Certificates.X509Chain chain,
                                                                   System.Net.Security.SslPolicyErrors sslPolicyErrors)
            { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            // TLS 1.0, 1.1 and 1.2 are enabled together, replacing whatever protocol set the
            // process had before.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                               | System.Net.SecurityProtocolType.Tls11
                                                               | System.Net.SecurityProtocolType.Tls12;

            var invioDemat = new Elvetia.NORVATEC.Gate.InvioDematServiceReference.demInvioPrescritto();

            // The endpoint comes from the "URL" resource looked up with the current user's region
            // code. The cancellation path makes the identical lookup, so one configured value is
            // used for both services.
            string currentProject = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("URL",
                                                                                                                "Cyvinia", utenteCorrente.CodiceRegione);
            // An empty or missing setting falls back to a fixed HTTPS address for the send
            // service.
            if (string.IsNullOrEmpty(currentProject)) currentProject = "https://ricette.servizirl.it/demat/servizi/InvioDemat/";

            invioDemat.Url = currentProject;

            LogDebug("invioDemat.Url: " + currentProject, null);

            // Over HTTPS, the client certificate is attached when one is found; if none is found,
            // the call goes ahead without it. For any other scheme, the default credentials are
            // enabled instead.
            if (currentProject.StartsWith("https://"))
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificateSSL = CyviniaUtility.GetSSLCertificateName();

                if (certificateSSL != null)
                    invioDemat.ClientCertificates.Add(certificateSSL);
            }
            else
            {
                invioDemat.UseDefaultCredentials = true;
            }

            // The same username and password are given both as transport credentials and through
            // the service class's own Username and Password properties.
            System.Net.NetworkCredential networkCredential = new System.Net.NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);

            invioDemat.Credentials = networkCredential;

            invioDemat.Username = credenzialiPerDemat.Username;
            invioDemat.Password = credenzialiPerDemat.Password;
            // Timeout is in milliseconds, so 10000 allows the SOAP call 10 seconds.
            invioDemat.Timeout = 10000;

            // This is only a copy of the three proxy settings. It drives the checks below and is
            // not passed to the service.
            Beans.Credenziali credenzialiProxy = new Beans.Credenziali();
            credenzialiProxy.ProxyServer = credenzialiPerDemat.ProxyServer;
            credenzialiProxy.ProxyUsername = credenzialiPerDemat.ProxyUsername;
            credenzialiProxy.ProxyPassword = credenzialiPerDemat.ProxyPassword;

            // Reset the proxy because the last time they set up a 
            // proxy with credentials.
            System.Net.WebRequest.DefaultWebProxy = null;

            // If proxy server is defined
            if (!string.IsNullOrEmpty(credenzialiProxy.ProxyServer))
            {
                // BypassOnLocal is true, so local addresses skip the proxy. Proxy credentials are
                // set only when both the proxy username and password are non-empty; otherwise the
                // default credentials are sent to the proxy.
                System.Net.WebProxy proxy = new System.Net.WebProxy(credenzialiProxy.ProxyServer, true);
                // If proxyUsername and proxyPassword is defined.
                if (!string.IsNullOrEmpty(credenzialiProxy.ProxyUsername) && !string.IsNullOrEmpty(credenzialiProxy.ProxyPassword))
                    proxy.Credentials = new System.Net.NetworkCredential(credenzialiProxy.ProxyUsername, credenzialiProxy.ProxyPassword);
                else
                    proxy.UseDefaultCredentials = true;

                // DefaultWebProxy is process-wide, so this proxy stays in force for other requests
                // until the next service call resets it.
                System.Net.WebRequest.DefaultWebProxy = proxy;
            }

            try
            {
                // Any SOAP fault, network error or timeout from this call ends up in the catch
                // block below.
                Elvetia.NORVATEC.Gate.InvioDematServiceReference.InvioPrescrittoRicevuta invioPrescrittoRicevuta = invioDemat.invioPrescritto(libero);

                string comunicazioneCodice = string.Empty;
                string comunicazioneMessaggio = string.Empty;
                string ElencoComunicazioniMessaggioContinuativa = string.Empty;
                string ElencoComunicazioniMessaggioUrgentePreopOncologica = string.Empty;

                // Communications are scanned by code. A later entry with the same code overwrites
                // an earlier one, and codes not listed are ignored.
                if (invioPrescrittoRicevuta.ElencoComunicazioni != null)
                {
                    foreach (Elvetia.NORVATEC.Gate.InvioDematServiceReference.comunicazioneType comunicazione in invioPrescrittoRicevuta.ElencoComunicazioni)
                    {
                        switch (comunicazione.codice)
                        {
                            case "00001":
                                // Replace removes every occurrence of the label, not only a
                                // leading one. Example: "Codice Identificazione Visita: ABC"
                                // becomes "ABC"; a message without the label is kept whole.
                                comunicazioneCodice = comunicazione.messaggio.Replace("Codice Identificazione Visita: ", string.Empty);
                                break;
                            case "00003":
                                // Likewise, "Visita Urgente - " is removed wherever it occurs in
                                // the message.
                                comunicazioneMessaggio = comunicazione.messaggio.Replace("Visita Urgente - ", string.Empty);
                                break;
                            case "00005":
                                ElencoComunicazioniMessaggioContinuativa = comunicazione.messaggio;
                                break;
                            case "00007":
                                ElencoComunicazioniMessaggioUrgentePreopOncologica = comunicazione.messaggio;
                                break;
                        }
                    }
                }

                // The alert dictionary always holds the same five keys. They are filled with empty
                // strings when the service returned no notes or communications.
                var listAlert = new Dictionary<string, string>();

                string progrPresc = "";
                string codProdPrest = "";
                string tipoAmbulatorio = "";

                if (invioPrescrittoRicevuta.ElencoNota != null)
                {
                    foreach (Elvetia.NORVATEC.Gate.InvioDematServiceReference.notaType nota in invioPrescrittoRicevuta.ElencoNota) {
                        // Each note appends its value plus "__". Two notes with progrPresc "1" and
                        // "2" give "1__2__", with a trailing separator. The three strings stay
                        // aligned position by position.
                        progrPresc += nota.progrPresc + "__";
                        codProdPrest += nota.codProdPrest + "__";
                        tipoAmbulatorio += nota.tipoAmbulatorio + "__";
                    }
                }

                listAlert.Add("progrPresc", progrPresc);
                listAlert.Add("codProdPrest", codProdPrest);
                listAlert.Add("tipoAmbulatorio", tipoAmbulatorio);
                listAlert.Add("ElencoComunicazioniMessaggioContinuativa", ElencoComunicazioniMessaggioContinuativa);
                listAlert.Add("ElencoComunicazioniMessaggioUrgentePreopOncologica", ElencoComunicazioniMessaggioUrgentePreopOncologica);

                // "00" maps to Ok and "01" to Warning, both with an internal response. "02" maps
                // to Error without one. Any other code gives Error with the code appended to
                // "MSG_SERV_CODICE_INVIO_ERRATO"; for example, "99" gives
                // "MSG_SERV_CODICE_INVIO_ERRATO99".
                switch (invioPrescrittoRicevuta.codEsitoInserimento)
                {
                    case "00":
                        //Return parameters
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;
                        // Parsed as day/month/year with no time part. With a null provider, "/"
                        // stands for the current culture's date separator. If parsing fails,
                        // TryParseExact leaves DateTime.MinValue and the response is still built
                        // with it.
                        DateTime.TryParseExact(invioPrescrittoRicevuta.dataInserimento, "dd/MM/yyyy", null, DateTimeStyles.None, out dataInserimento);

                        // The internal response combines the receipt's authentication code and nre
                        // with the communication code, the communication message and the alert
                        // dictionary extracted above.
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(invioPrescrittoRicevuta.codAutenticazione,
                                                                                invioPrescrittoRicevuta.nre,
                                                                                dataInserimento, string.Empty, comunicazioneMessaggio,
                                                                                comunicazioneCodice, listAlert);

                        return ServerResponseStatusType.Ok;

                    case "01":
                        notifyMessage = string.Empty;
                        // Entries with codEsito "00" are skipped, and the rest are joined with ";"
                        // as "code - text". Errors 10/A, 00/ok and 20/B give "10 - A;20 - B". A
                        // null error list makes the foreach throw inside the try, and the catch
                        // then reports Unreachable.
                        foreach (Elvetia.NORVATEC.Gate.InvioDematServiceReference.erroreRicettaType erroreRicetta in invioPrescrittoRicevuta.ElencoErroriRicette)
                        {
                            if (erroreRicetta.codEsito != "00")
                                notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : ";") + (erroreRicetta.codEsito + " - " + erroreRicetta.esito);
                        }

                        //Return parameters
                        internalMessage = notifyMessage;

                        // This branch expects a time as well, in the format "dd/MM/yyyy hh:mm",
                        // where hh is the 12-hour clock. A value without the time part fails to
                        // parse and leaves DateTime.MinValue.
                        DateTime.TryParseExact(invioPrescrittoRicevuta.dataInserimento, "dd/MM/yyyy hh:mm", null, DateTimeStyles.None, out dataInserimento);

                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(invioPrescrittoRicevuta.codAutenticazione,
                                                                                invioPrescrittoRicevuta.nre,
                                                                                dataInserimento, string.Empty, comunicazioneMessaggio,
                                                                                comunicazioneCodice, listAlert);

                        return ServerResponseStatusType.Warning;

                    case "02":
                        notifyMessage = string.Empty;
                        // Every entry is included here, formatted as "code-text" with no spaces.
                        // Entries 10/A and 00/ok give "10-A;00-ok".
                        foreach (Elvetia.NORVATEC.Gate.InvioDematServiceReference.erroreRicettaType erroreRicetta in invioPrescrittoRicevuta.ElencoErroriRicette)
                        {
                            notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : ";") + (erroreRicetta.codEsito + "-" + erroreRicetta.esito);
                        }

                        //Return parameters
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";

                        return ServerResponseStatusType.Error;
                    default:
                        notifyMessage = "MSG_SERV_CODICE_INVIO_ERRATO" +
                            invioPrescrittoRicevuta.codEsitoInserimento;

                        //Return parameters
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";

                        return ServerResponseStatusType.Error;
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged before it is classified. The tests below compare
                // the lower-cased message with lower-case fragments, and the first match decides
                // the outcome.
                LogError("Exception.MSG", ex);

                #region "Evaluate Exception"
                // The fragments are tested in this order. An authentication error or an invalid
                // authentication code maps to the authentication message. An expired password,
                // credentials not validated, a doctor not authorised for the structure, and "error
                // invio parametri ricetta" also set lockCredenziali. A disabled user gives Error
                // without a lock. "control nonraggiunto web service" gives Timeout.
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("control opencard: error authentication."))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: error password expired."))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_PASSW_EXPIRED;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("error user disable"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: error matching code error not validated authentication anomaly"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: errore login medico non autorizzato per struttura"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: error matching code error invalid authentication code"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("error invio parametri ricetta"))
                    {
                        internalMessage = ex.Message;
                        // For this fragment the user sees the service's own text rather than a
                        // message key.
                        notifyMessage = ex.Message;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control nonraggiunto web service"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.Timeout;
                    }
                }
                #endregion

                // Reached only when no fragment matched. A SoapHeaderException is then reported as
                // Timeout, with the in-fault message.
                if (ex is System.Web.Services.Protocols.SoapHeaderException)
                {
                    LogError("CYVINIA::Catch::SoapHeaderException", null);

                    internalMessage = ex.Message;
                    notifyMessage = DematSirpeMessage.MSG_SERV_IN_FAULT;
                    return ServerResponseStatusType.Timeout;
                }

                // Every other exception falls through to Unreachable, including an HTTP request
                // timeout, whose message matches none of the fragments.
                internalMessage = ex.Message;
                notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusType.Unreachable;
            }
            finally
            {
                // Runs after every outcome of the try, returns included. The request and the
                // response are logged separately, each only when the trace holds it.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, projectId, "TORLATIX", true, "htmlDoc");
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, projectId, "TORLATIX", true, "htmlDoc");
            }
        }

        /// <summary>
        /// Walks all running processes and returns the main window handle of the last one whose
        /// name contains wName, ignoring case. Example: "myapp" matches a process named "MyApp32".
        /// Returns IntPtr.Zero when nothing matches or when the matching process has no main
        /// window.
        /// </summary>
        public static IntPtr WinGetHandle(string wName)
        {
            IntPtr hWnd = IntPtr.Zero;
            foreach (System.Diagnostics.Process pList in System.Diagnostics.Process.GetProcesses())
            {
                if (pList.ProcessName.ToLower().Contains(wName.ToLower()))
                {
                    hWnd = pList.MainWindowHandle;
                }
            }
            return hWnd;
        }


        /// <summary>
        /// Annullamento dell'xml esterno al servizio
        /// </summary>
        /// <param name="xmlExternalPrescription">xml da inviare</param>
        /// <param name="lockCredenziali"></param>
        /// <param name="xmlInternalResponse"></param>
        /// <param name="notifyMessage">messaggio da stampare in caso di errore</param>
        /// <param name="internalMessage">log scrivibile in MwUsage</param>
        /// <returns>Enum ServerResponseStatusType</returns>
        public ServerResponseStatusType CallCancellationService(string xmlExternalPrescription, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // Same routing rule as the send dispatcher.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith(BaseServiceDataSetVersion))
                return base.CallCancellationService(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);

            return CallCancellationServiceCore(xmlExternalPrescription, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Core cancel. The request carries only the encrypted pin, cfMedico and nre. Transport
        /// setup repeats the send path, using its own service class and fallback address.
        /// </summary>
        public ServerResponseStatusType CallCancellationServiceCore(string xmlExternalPrescription, out bool lockCredenziali, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            lockCredenziali = false;
            xmlInternalResponse = string.Empty;

            // Parsing and the two node reads happen before the try. Malformed XML or a missing
            // cfMedico or nre node therefore throws to the caller and skips the logging in
            // finally.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlExternalPrescription);

            var libero = new Elvetia.NORVATEC.Gate.AnnullaDematServiceReference1.AnnullaPrescrittoRichiesta();

            var publicKey = (RSACryptoServiceProvider)CyviniaUtility.GetCriptoCertificateName().PublicKey.Key;
            libero.pinCode = MilleUtils.EncryptBase64(publicKey, credenzialiPerDemat.Pincode);
            //Codice_fiscale del medico che effettua la prescrizione
            libero.cfMedico = doc.SelectSingleNode("//cfMedico").InnerText;
            //Numero Ricetta Elettronica univoco e sequenziale per le prescrizioni in tipologia DEMATERIALIZZATA.
            libero.nre = doc.SelectSingleNode("//nre").InnerText;

            // These are the same process-wide callback and protocol settings as on the send path;
            // whichever call ran last leaves them in place.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender,
                                                                   System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                                                   System.Security.Cryptography.X509Certificates.X509Chain chain,
                                                                   System.Net.Security.SslPolicyErrors sslPolicyErrors)
            { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                               | System.Net.SecurityProtocolType.Tls11
                                                               | System.Net.SecurityProtocolType.Tls12;

            var annullaDemat = new Elvetia.NORVATEC.Gate.AnnullaDematServiceReference1.demAnnullaPrescritto();

            string currentProject = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("URL",
                                                                                                                "Cyvinia", utenteCorrente.CodiceRegione);
            // Used only when the shared "URL" setting is empty. This fallback differs from the
            // send fallback only in its last path segment.
            if (string.IsNullOrEmpty(currentProject)) currentProject = "https://ricette.servizirl.it/demat/servizi/AnnullaDemat/";

            annullaDemat.Url = currentProject;

            LogDebug("annullaDemat.Url: " + annullaDemat.Url, null);

            if (currentProject.StartsWith("https://"))
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificateSSL = CyviniaUtility.GetSSLCertificateName();

                if (certificateSSL != null)
                    annullaDemat.ClientCertificates.Add(certificateSSL);
            }
            else
            {
                annullaDemat.UseDefaultCredentials = true;
            }

            System.Net.NetworkCredential networkCredential = new System.Net.NetworkCredential(credenzialiPerDemat.Username, credenzialiPerDemat.Password);
            annullaDemat.Credentials = networkCredential;

            annullaDemat.Username = credenzialiPerDemat.Username;
            annullaDemat.Password = credenzialiPerDemat.Password;

            // The same 10-second limit applies as for the send call.
            annullaDemat.Timeout = 10000;

            Beans.Credenziali credenzialiProxy = new Beans.Credenziali();
            credenzialiProxy.ProxyServer = credenzialiPerDemat.ProxyServer;
            credenzialiProxy.ProxyUsername = credenzialiPerDemat.ProxyUsername;
            credenzialiProxy.ProxyPassword = credenzialiPerDemat.ProxyPassword;

            // Reset the proxy because the last time they set up a 
            // proxy with credentials.
            System.Net.WebRequest.DefaultWebProxy = null;

            // If proxy server is defined
            if (!string.IsNullOrEmpty(credenzialiProxy.ProxyServer))
            {
                // Same proxy rules as on the send path. The proxy set here also becomes the
                // process default until the next call resets it.
                System.Net.WebProxy proxy = new System.Net.WebProxy(credenzialiProxy.ProxyServer, true);
                // If proxyUsername and proxyPassword is defined.
                if (!string.IsNullOrEmpty(credenzialiProxy.ProxyUsername) && !string.IsNullOrEmpty(credenzialiProxy.ProxyPassword))
                    proxy.Credentials = new System.Net.NetworkCredential(credenzialiProxy.ProxyUsername, credenzialiProxy.ProxyPassword);
                else
                    proxy.UseDefaultCredentials = true;

                System.Net.WebRequest.DefaultWebProxy = proxy;
            }

            try
            {
                var resulCancellazione = annullaDemat.annullaPrescritto(libero);

                // "00" returns Ok and "01" returns Warning, each with a response stamped with the
                // local DateTime.Now rather than a date from the receipt. "02" and unknown codes
                // return Error with no response.
                switch (resulCancellazione.codEsitoAnnullamento)
                {
                    case "00":
                        // Return parameters
                        internalMessage = String.Empty;
                        notifyMessage = String.Empty;
                        // Built with GetXmlInternalResponse, which takes no alert dictionary. Of
                        // the receipt's data, it carries only the nre.
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse(String.Empty, resulCancellazione.nre, DateTime.Now,
                                                                                String.Empty, String.Empty, String.Empty);
                        return ServerResponseStatusType.Ok;
                    case "01":
                        notifyMessage = String.Empty;
                        // Same formatting as the send path. In "01", entries with codEsito "00"
                        // are dropped; in "02", every entry is kept and formatted as "code-text".
                        foreach (Elvetia.NORVATEC.Gate.AnnullaDematServiceReference1.erroreRicettaType erroreRicetta in resulCancellazione.ElencoErroriRicette)
                        {
                            if (erroreRicetta.codEsito != "00")
                                notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : ";") + (erroreRicetta.codEsito + " - " + erroreRicetta.esito);
                        }
                        // Return parameters
                        internalMessage = notifyMessage;
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse(String.Empty, resulCancellazione.nre, DateTime.Now,
                                                                                String.Empty, String.Empty, String.Empty);
                        return ServerResponseStatusType.Warning;
                    case "02":
                        notifyMessage = String.Empty;
                        foreach (Elvetia.NORVATEC.Gate.AnnullaDematServiceReference1.erroreRicettaType erroreRicetta in resulCancellazione.ElencoErroriRicette)
                        {
                            notifyMessage += (string.IsNullOrEmpty(notifyMessage) ? string.Empty : ";") + (erroreRicetta.codEsito + "-" + erroreRicetta.esito);
                        }
                        // Return parameters
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return ServerResponseStatusType.Error;
                    default:
                        notifyMessage = "MSG_SERV_CODICE_INVIO_ERRATO" + resulCancellazione.codEsitoAnnullamento;
                        // Return parameters
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        return ServerResponseStatusType.Error;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the exception object as on the send path.
                LogError("CALLCANCELLAZIONESERVICE -  Exception.MSG: " + ex.Message, null);

                #region "Evaluate Exception"
                // The ordered fragment checks are the same as for sending, with two differences.
                // The first check looks for the patient-card retrieval error and maps it to the
                // authentication message. There is no SoapHeaderException branch, so such faults
                // end as Unreachable unless a fragment matches.
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("errore durante recupero paziente tessera con numero"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: error password expired."))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_PASSW_EXPIRED;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("error user disable"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: error matching code error not validated authentication anomaly"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: errore login medico non autorizzato per struttura"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control opencard: error matching code error invalid authentication code"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("error invio parametri ricetta"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = ex.Message;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("control nonraggiunto web service"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.Timeout;
                    }
                }
                #endregion

                // Anything unmatched, including HTTP timeouts, is reported as Unreachable.
                internalMessage = ex.Message;
                notifyMessage = DematSirpeMessage.MSG_SERV_NON_RAGG;
                return ServerResponseStatusType.Unreachable;
            }
            finally
            {
                // Same trace logging as the send path, under the same service name and project id.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, projectId, "TORLATIX", true, "htmlDoc");
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, projectId, "TORLATIX", true, "htmlDoc");
            }
        }


        /// <summary>
        /// Determina se eliminare l'iup in caso di timeout della ricetta
        /// </summary>
        /// <returns></returns>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            // Does not inspect the prescription, so every timeout gets the same answer.
            return true;
        }


        /// <summary>
        /// Determina se assegnare l'iup in caso SSN rosso (EMSF)
        /// </summary>
        /// <returns></returns>
        protected override bool IsIupRequiredForRed()
        {
            // Trim and lower-casing make the check tolerant: " N " and "n" both give true, while
            // "S" gives false. A null Concesso_ssn throws NullReferenceException.
            return prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "n";
        }


        /// <summary>
        /// Determina se assegnare l'iup in caso SSN verde (Dematerializzata)
        /// </summary>
        /// <returns></returns>
        protected override bool IsIupRequiredForDemat()
        {
            // Returns the negation of find_nonSsn(), the same test that, together with
            // DataSetVersion, sends the other steps to the base class.
            return !find_nonSsn();
        }


        /// <summary>
        /// Restituisce l'xml esterno (pronto per il webservice)
        /// </summary>
        /// <param name="xmlMwCancellation"></param>
        /// <returns></returns>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            // Same routing rule as the other dispatchers.
            if (find_nonSsn() && responseMetadata.DataSetVersion.StartsWith(BaseServiceDataSetVersion))
                return base.GetXmlExternalCancellation(xmlMwCancellation, out notifyMessage, out internalMessage);

            return GetXmlExternalCancellationCore(xmlMwCancellation, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// No transformation is done: the cancellation XML is passed on as received. It must
        /// therefore already contain the cfMedico and nre nodes that CallCancellationServiceCore
        /// reads.
        /// </summary>
        protected string GetXmlExternalCancellationCore(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return xmlMwCancellation;
        }


        /// <summary>
        /// Invio dell'xml esterno al servizio
        /// </summary>
        /// <param name="xmlExternalCancellation">xml da inviare</param>
        /// <param name="xmlInternalResponse">output xml Internal Response </param>
        /// <param name="notifyMessage">messaggio da stampare in caso di errore</param>
        /// <param name="internalMessage">log scrivibile in MwUsage</param>
        /// <returns>Enum ServerResponseStatusType</returns>
        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // Mirrors SendDematPrescription: the outputs are cleared, locked credentials stop the
            // call with Error, and a lock request from the service sets
            // RequestedActionLockCredentials.
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            bool lockCredenziali = false;

            if (IsCredenzialiLocked(credenzialiPerDemat))
            {
                internalMessage = "MSG_CREDENZIALI_LOCKED";
                notifyMessage = internalMessage;
                return ServerResponseStatusType.Error;
            }

            // Dispatches through CallCancellationService, so the base cancellation is used under
            // the same conditions as the base send.
            ServerResponseStatusType serverResponse = CallCancellationService(xmlExternalCancellation, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage);
            if (lockCredenziali)
            {
                responseMetadata.RequestedActionLockCredentials = true;
            }

            return serverResponse;
        }

    }
}
