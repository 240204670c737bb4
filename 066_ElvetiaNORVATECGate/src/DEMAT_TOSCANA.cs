using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using ToscanaCom;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Gate di dematerializzazione per la Regione Toscana.
    /// </summary>
    public class DEMAT_TOSCANA : DEMAT_BASE
    {
        #region Constants
        /// <summary>
        /// Identificativo univoco per il DEMAT in esame.
        /// </summary>
        public const string ID = "TOSCANA";
        #endregion

        #region Variables
        /// <summary>
        /// Rappresenta i dati verso la tessera sanitaria (solo per estere TEAM).
        /// </summary>
        private CardData cardData;
        /// <summary>
        /// Property Manager STS
        /// </summary>
        private ToscanaManager oToscanaManager;
        /// <summary>
        /// Certificato
        /// </summary>
        private X509Certificate certificate;
        /// <summary>
        /// Dettagli sulla versione Toscana
        /// </summary>
        private string VersioneTosc;
        #endregion

        #region Initialization
        /// <summary>
        /// Inizializza la gate.
        /// </summary>
        /// <param name="projectId">Identificativo corrente.</param>
        /// <param name="sessionParameters">Lista di parametri (chiave/valore)
        /// contenete le informazioni di sessione (es: medico, azienda, etc).</param>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            // The base initialisation runs first so that logging and session data are ready for
            // the steps below.
            base.Init(projectId, sessionParameters);

            // This gate marks its queue handling as asynchronous before any other setup runs.
            asyncNorvatecQueueManagment = true;

            // Any failure during cleanup is only logged, so a locked or missing file never stops
            // the gate from initialising.
            try
            {
                //  Cancello file popolati (ID + fileDate.Year-2 + TXT)
                string TEMPDIR = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The filter matches only files named with this gate's ID followed by the year two
                // years before now, for example "TOSCANA2022*.TXT" when run during 2024. Files
                // from older or newer years are left alone.
                string norvatecFilter = ID + DateTime.Now.AddYears(-2).ToString("yyyy") + "*.TXT";
                // The search is non-recursive and covers only the application data folder, not the
                // temp path where the MWDem copy is written.
                string[] delFiles = Directory.GetFiles(TEMPDIR, norvatecFilter);
                foreach (string delFile in delFiles)
                {
                    File.Delete(delFile);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
            }
            //  Recupero info sulle versioni fp_mw_toscana e dematerializzazione
            try
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(GetType().Assembly.Location);
                VersioneTosc = fvi.FileMajorPart + "." + fvi.FileMinorPart + "." + fvi.FileBuildPart + "." + fvi.FilePrivatePart;
            }
            catch (Exception x)
            {
                LogError(x.Message);
                // If the version cannot be read, "1.0" keeps the field non-null for later use.
                VersioneTosc = "1.0";
            }
        }
        #endregion

        #region DEMAT_BASE Overriding
        /// <summary>
        /// Restituisce una stringa formattata correttamente per essere usata nella prescrizione XML per 
        /// visualizzare il campo IUP.
        /// Restituisce stringa vuota se non riesce a compilare il campo o se non trova il numero IUP.
        /// </summary>
        /// <param name="notifyMessage">Messaggio da restituire alla sessione.</param>
        /// <param name="internalMessage">Messaggio di errore interno in caso la query fallisca o non restituisca dati validi.</param>
        /// <returns></returns>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // Both branches return an empty string, so the call to find_nonSsn is the only effect
            // of this check.
            if (find_nonSsn())
            {
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region Transformation Xml Methods
        /// <summary>
        /// Restituisce il tipo di XSL da utilizzare per la trasformazione della ricetta dematerializzata.
        /// </summary>
        /// <returns>Tipo di XSL da utilizzare.</returns>
        public override Type GetXslForMemo(string prescriptionType)
        {

            // The same stylesheet is returned whatever prescriptionType is passed.
            return MilleUtils.GetXsl("Elvetia.NORVATEC.Gate.gate.xsl_TOSCANA.ricettamedica_prn.xsl");
        }

        /// <summary>
        /// Genera l'XML esterno per la dematerializzazione di una prescrizione.
        /// </summary>
        /// <param name="xmlMwPrescriptionPre">Xml contenente la ricetta dematerializzata interna.</param>
        /// <param name="notifyMessage">Messaggio da restituire alla medesima (messaggio all'utente).</param>
        /// <param name="internalMessage">Messaggio di errore interno.</param>
        /// <returns>Xml esterno.</returns>
        protected override string GetXmlExternalPrescription(string xmlMwPrescriptionPre, out string notifyMessage, out string internalMessage)
        {
            LogDebug(xmlMwPrescriptionPre, null);

            XmlDocument docXmlFrom = new XmlDocument();
            docXmlFrom.LoadXml(xmlMwPrescriptionPre);
            // This node is required: without it the prescription is refused with an internal error
            // before anything is saved.
            XmlNode removeCodiceFiscale = docXmlFrom.SelectSingleNode("/MWDem/prescrizione/paziente_ref/cognome_nome_assistito");
            XmlNode idSanitaria = docXmlFrom.SelectSingleNode("/MWDem/prescrizione/paziente_ref/id_sanitaria");
            if (removeCodiceFiscale == null)
            {
                LogError("Non trovo il nodo 'cognome_nome_assistito'");
                notifyMessage = Strings.ERROR_INTERNAL;
                internalMessage = notifyMessage;
                return string.Empty;
            }

            //Per generare Ticket Salute
            string PersonalID = docXmlFrom.SelectSingleNode("//*[local-name()='PersonalID']").InnerText;
            // The ticket copy goes to the temp path and is named after the PersonalID, so a later
            // save for the same patient overwrites the earlier file.
            string appData = Path.GetTempPath();
            string nomeFileMwDemXml = @"MWDem" + PersonalID + @".xml";
            string fullPathFileMwDemXml = Path.Combine(appData, nomeFileMwDemXml);

            try
            {
                //  Caricamento dei dati MWDem nel file system per generazione ticket salute
                string idSanitariaValue = removeCodiceFiscale.InnerText;
                string idEstero = null;
                // The foreign id is read only when the id_sanitaria node exists; otherwise it
                // stays null and counts as missing.
                if (idSanitaria != null)
                {
                    idEstero = idSanitaria.Attributes["IDEstero"].Value;
                }
                // The prescription is rejected only when both the name/tax code text and the
                // foreign id are empty; either one alone is enough to continue.
                if (string.IsNullOrEmpty(idSanitariaValue) && string.IsNullOrEmpty(idEstero))
                {
                    LogError("Non trovo nessun nodo 'idSanitaria'");
                    notifyMessage = Strings.REASON_PRESC_ID_MISSING;
                    internalMessage = notifyMessage;
                    return string.Empty;
                }
                // The input document is saved only after at least one patient identifier has been
                // found, so no file is written for a rejected prescription.
                docXmlFrom.Save(fullPathFileMwDemXml);

                // Invalid XML characters are stripped from the string before the transform; the
                // saved copy above is taken from the document loaded earlier.
                xmlMwPrescriptionPre = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescriptionPre);
                Type xslSendToSac = MilleUtils.GetXsl("Elvetia.NORVATEC.Gate.ws_common.intgr_mMwDemTO_TOSCANA_1-\">>_20rev.xsl");
                XmlDocument RxDOC_PRE = new XmlDocument();

                RxDOC_PRE.LoadXml(MilleUtils.TransformXml(xmlMwPrescriptionPre, xslSendToSac, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));

                XmlNamespaceManager ns = new XmlNamespaceManager(RxDOC_PRE.NameTable);
                ns.AddNamespace("ps", "urn:hl7-org:pharm:datatypes");
                ns.AddNamespace("na", "urn:toscana");
                ns.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
                ns.AddNamespace("TE", RxDOC_PRE.DocumentElement.NamespaceURI);

                // The foreign reference is added only when a foreign id exists and the name field
                // also passes the tax code pattern.
                if (!string.IsNullOrEmpty(idEstero) && IsCodiceFiscale(removeCodiceFiscale.InnerText))
                {
                    XmlNode promemoriaSalute1 = RxDOC_PRE.SelectSingleNode(@"TE:TessPaz/TE:PromemoriaSalute", ns);
                    XmlNode promemoriaSalute2 = RxDOC_PRE.SelectSingleNode(@"TE:TessPaz/na:FormattedReferenceNumber", ns);

                    // The new element uses the "na" prefix, and the third argument is taken as its
                    // namespace URI exactly as written.
                    XmlElement formattedReferenceNumber = RxDOC_PRE.CreateElement("na", "FormattedReferenceNumber", "urn:toscana");

                    // The element is placed right after the existing FormattedReferenceNumber
                    // child of TessPaz.
                    promemoriaSalute2.ParentNode.InsertAfter(formattedReferenceNumber, promemoriaSalute2);

                    XmlAttribute attribute1 = RxDOC_PRE.CreateAttribute("name");
                    attribute1.Value = "ARTICOLO50";

                    formattedReferenceNumber.Attributes.Append(attribute1);

                    XmlAttribute attribute2 = RxDOC_PRE.CreateAttribute("reference");
                    attribute2.Value = idEstero;

                    formattedReferenceNumber.Attributes.Append(attribute2);
                }

                // One GUID per call is written to both DocumentUniqueID and RID, so the two
                // attributes always carry the same value.
                Guid RicettaID = Guid.NewGuid();

                XmlAttribute attrDocumentUniqueID = RxDOC_PRE.CreateAttribute("DocumentUniqueID");
                attrDocumentUniqueID.Value = RicettaID.ToString();
                XmlAttribute attrRID = RxDOC_PRE.CreateAttribute("RID");
                attrRID.Value = RicettaID.ToString();

                // SetNamedItem replaces an attribute of the same name if the transform already
                // produced one, rather than adding a duplicate.
                RxDOC_PRE.SelectSingleNode("//na:NonStandardDocument/Prescription/DocumentationOfService/DocumentationProcessID", ns).Attributes.SetNamedItem(attrDocumentUniqueID);
                RxDOC_PRE.SelectSingleNode("//na:NonStandardDocument/Prescription/DocumentationOfService/DocumentationProcessID", ns).Attributes.SetNamedItem(attrRID);

                // This sets an existing attribute, so the transform output must already contain
                // RTXAuthorINI on this node.
                RxDOC_PRE.SelectSingleNode("//na:NonStandardDocument/Prescription/DocumentationOfService/DocumentationProcessID", ns).Attributes["RTXAuthorINI"].Value = utenteCorrente.CodiceFiscale;


                // The out messages are cleared only on the success path; every early return above
                // sets both to the same text.
                notifyMessage = string.Empty;
                internalMessage = string.Empty;
                return RxDOC_PRE.InnerXml;
            }
            catch (Exception e)
            {
                // The error is logged here and then passed on to the caller.
                LogError(e.Message);
                throw e;
            }
        }

        public static bool IsCodiceFiscale(string codice)
        {
            // Anything that is not exactly 16 characters is rejected before the pattern is tried.
            if (string.IsNullOrWhiteSpace(codice) || codice.Length != 16) return false;

            // The pattern expects letters and digits at fixed positions: six letters, two digits,
            // a letter, two digits, a letter, three digits, a letter.
            return Regex.IsMatch(codice, @"^[a-z]{6}\d\d[a-z]\d\d[a-z]\d\d\d[a-z]$", RegexOptions.IgnoreCase);
        }

        #endregion

        /// <summary>
        /// Si occupa della rimozione di caratteri nei codici che contengono stringe quali " - "
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private string RemoveCharFromCode(string code)
        {
            // Spaces are removed first, then each hyphen becomes its percent-encoded form, so "AB
            // - 12" becomes "AB%2D12".
            code = code.Replace(" ", string.Empty);
            code = code.Replace("-", @"%2D");
            return code;
        }
        /// <summary>
        /// Restituisce xml annullo (e lo stesso xml in formato stringa) da inviare alla gate per dematerializzare il 
        /// messaggio di cancellazione già attivo.
        /// </summary>
        /// <param name="xmlMwCancellation">Xml contenente il messaggio di cancellazione interno.</param>
        /// <param name="notifyMessage">Messaggio da restituire alla medesima (messaggio all'utente).</param>
        /// <param name="internalMessage">Messaggio di errore interno.</param>
        /// <returns>Xml esterno annullo.</returns>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // The cancellation message is passed through unchanged.
            return xmlMwCancellation;
        }

        /// <summary>
        /// Estrae da sitarda il prescrittore
        /// </summary>
        /// <param name="xmlRisposta">Xml da cui estrarre i dati del prescrittore</param>
        /// <param name="idProvider">ID VALDERA PROVIDER</param>
        /// <param name="notifyMessage">Tipo di notifica letto dalla risposta</param>
        /// <returns>Xml con risultato query sitard</returns>
        private string GetDatiPrescrittore(string xmlRisposta, string idProvider, out string notifyMessage)
        {
            notifyMessage = string.Empty;
            StringBuilder stb = new StringBuilder();
            // The request template leaves every input field empty or nil except the provider id.
            stb.AppendLine("<Notification xmlns=\"http://schemas.xmlsoap.org/soap/envelope/\">");
            stb.AppendLine("<DatiPrescrittore xmlns=\"http://sac.sanita.finanze.it/Notification\">");

            stb.AppendLine("<in_INPUT_CF></in_INPUT_CF>");
            stb.AppendLine("<in_INPUT_NUMERO_SCHEDA_SAN_ESTERO></in_INPUT_NUMERO_SCHEDA_SAN_ESTERO>");
            stb.AppendLine("<in_INPUT_COGNOME></in_INPUT_COGNOME>");
            stb.AppendLine("<in_INPUT_NOME></in_INPUT_NOME>");
            stb.AppendLine("<in_INPUT_SESSO></in_INPUT_SESSO>");
            stb.AppendLine("<in_INPUT_COGNOME_MADRE></in_INPUT_COGNOME_MADRE>");
            stb.AppendLine("<in_INPUT_NOME_MADRE></in_INPUT_NOME_MADRE>");
            stb.AppendLine("<in_INPUT_SESSO_MADRE></in_INPUT_SESSO_MADRE>");
            stb.AppendLine("<in_INPUT_CODICE_LUOGO_NASCITA></in_INPUT_CODICE_LUOGO_NASCITA>");
            stb.AppendLine("<in_INPUT_LUOGO_NASCITA></in_INPUT_LUOGO_NASCITA>");
            stb.AppendLine("<in_INPUT_PROVINCIA_LUOGO_NASCITA></in_INPUT_PROVINCIA_LUOGO_NASCITA>");
            stb.AppendLine("<in_INPUT_STATO_LUOGO_NASCITA></in_INPUT_STATO_LUOGO_NASCITA>");
            stb.AppendLine("<in_INPUT_DATA_NASCITA xsi:nil=\"true\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"/>");
            stb.AppendLine("<in_INPUT_DATA_VALIDITA xsi:nil=\"true\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"/>");
            stb.AppendLine("<in_INPUT_DATA_SCADENZA xsi:nil=\"true\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"/>");
            // The provider id is inserted as raw text, so characters that are special in XML would
            // make the template fail to load.
            stb.AppendLine("<in_INPUT_ID_USL_ASSIST_PRIMARIA>" + idProvider + "</in_INPUT_ID_USL_ASSIST_PRIMARIA>");
            stb.AppendLine("<in_INPUT_ETICHETTA_ASSISTITO></in_INPUT_ETICHETTA_ASSISTITO>");
            stb.AppendLine("<in_INPUT_DATA_INIZIO_ASSISTENZA xsi:nil=\"true\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"/>");
            stb.AppendLine("<in_INPUT_DATA_FINE_ASSISTENZA xsi:nil=\"true\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"/>");
            stb.AppendLine("<in_INPUT_SCELTA_REVOCA></in_INPUT_SCELTA_REVOCA>");

            stb.AppendLine("</DatiPrescrittore>");
            stb.AppendLine("</Notification>");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(stb.ToString());
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("n", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("ax", "http://sac.sanita.finanze.it/Notification");
            ns.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            XPathNavigator navigator = doc.CreateNavigator().SelectSingleNode("//n:Notification", ns);

            XmlDocument xmlDocRequest = new XmlDocument();
            xmlDocRequest.LoadXml(xmlRisposta);

            // The notification type is read from the response before the prescriber data is
            // copied, so a response without notifyMessage fails here.
            notifyMessage = xmlDocRequest.SelectSingleNode("//ax:notifyMessage", ns).Attributes["type"].Value;

            XPathNavigator navigatorInDoc = xmlDocRequest.CreateNavigator().SelectSingleNode("//ax:DatiPrescrittore", ns);

            // The DatiPrescrittore node from the response is appended as a child of the
            // Notification root, after the template's own DatiPrescrittore block.
            navigator.AppendChild(navigatorInDoc);

            string SitardXml = doc.InnerXml;

            LogDebug(SitardXml, null);
            return SitardXml;
        }
    }
}
