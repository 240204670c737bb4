namespace Utility
{
    using System.Xml;
    using System.Collections.Generic;

    /// <summary>
    /// Classe che si occupa di elaborare i dati arrivati con la risposta del web-service
    /// SISS. Può trattarci di un errore oppure di una risposta positiva, in entrambi i casi si popolano
    /// i campi.
    /// </summary>
    public class SissResponseBianche
    {
        /// <summary>
        /// Codice RE della ricetta
        /// </summary>
        public string PrescriptionNumber;

        /// <summary>
        /// Pin della ricetta
        /// </summary>
        public string pinNrbe;

        /// <summary>
        /// Promemoria della ricetta se è in pre-prenotazione RE
        /// </summary>
        public string promemoriaRE;

        public string GetMessage { get; private set; }

        /// <summary>
        /// Esito del servizio
        /// </summary>
        public string esitoServizio;

        // Campi descrittivi dell'errore
        private string esito;
        private string tipoChiamata;
        private string errDescrizioneServer;
        private string ServerErrDescr;
        private string ServerErrCode;

        /// <summary>
        /// warning
        /// </summary>
        private List<sissWarning> warningsList;

        private List<sissWarning> warningsCampo;

        /// <summary>
        /// Lista degli errori
        /// </summary>
        private List<sissError> errorList;

        /// <summary>
        /// Costruttore predefinito: carica l'xml, associa i valori giusti e carica i dati di errore
        /// se presenti
        /// </summary>
        /// <param name="xmlResponse"></param>
        public SissResponseBianche(string xmlResponse, string servizio)
        {
            // Inizializzazioni campi
            this.GetMessage = string.Empty;
            this.PrescriptionNumber = string.Empty;
            this.pinNrbe = string.Empty;
            this.promemoriaRE = string.Empty;
            this.esitoServizio = string.Empty;
            this.esito = string.Empty;
            this.tipoChiamata = string.Empty;
            this.errDescrizioneServer = string.Empty;
            this.ServerErrDescr = string.Empty;

            this.ServerErrCode = string.Empty;
            this.warningsList = new List<sissWarning>();
            this.warningsCampo = new List<sissWarning>();
            this.errorList = new List<sissError>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlResponse);

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("ns2", "urn:ns2" + servizio + "Request");

            // The Body is searched anywhere in the document, so a reply without a SOAP envelope
            // leaves every field empty and the type falls to Errore.
            XmlNode returnNode = doc.SelectSingleNode("//SOAP-ENV:Body", ns);
            if (returnNode != null)
            {
                // Read first from the Body; the ImmagazzinamentoLocale and PreSIRE blocks below
                // overwrite esitoServizio when present, so the last block found wins.
                this.esitoServizio = SelectNodeText(returnNode, "ns2:EsitoServizio", ns);
                this.esito = SelectNodeText(returnNode, "ns2:ImmagazzinamentoLocale/ns2:Esito", ns);
                this.PrescriptionNumber = SelectNodeText(returnNode, "ns2:ImmagazzinamentoLocale/ns2:NRBE", ns);
                this.pinNrbe = SelectNodeText(returnNode, "ns2:ImmagazzinamentoLocale/ns2:PinNRBE", ns);
                this.promemoriaRE = SelectNodeText(returnNode, "ns2:PromemoriaRE/ns2:PromemoriaRE", ns);
            }

            // Le due voci potrebbero apparire singolarmente in risposta per servizi diversi, per cui vengono gestiti separatamente.
            XmlNode immagazzinamentoLocaleNode = doc.SelectSingleNode("//SOAP-ENV:Body/ns2:ImmagazzinamentoLocale", ns);
            // When this block exists, its values replace those read from the Body, even with an
            // empty string if the inner element is absent.
            if (immagazzinamentoLocaleNode != null)
            {
                this.esitoServizio = SelectNodeText(immagazzinamentoLocaleNode, "ns2:EsitoServizio", ns);
                this.promemoriaRE = SelectNodeText(immagazzinamentoLocaleNode, "ns2:PromemoriaRE/ns2:PromemoriaRE", ns);
            }

            // Checked after ImmagazzinamentoLocale, so if both blocks are in the reply the PreSIRE
            // outcome is the one kept.
            XmlNode preSIRENode = doc.SelectSingleNode("//SOAP-ENV:Body/ns2:PreSIRE", ns);
            if (preSIRENode != null)
            {
                this.esitoServizio = SelectNodeText(preSIRENode, "ns2:EsitoServizio", ns);
            }

            XmlNode warningsNode = doc.SelectSingleNode("//SOAP-ENV:Body/ns2:WarningList", ns);
            if (warningsNode != null)
            {
                // Empty before the first item and a newline after it, so the joined message has no
                // leading separator: two warnings give "w1\nw2".
                string prefix = string.Empty;

                // ChildNodes also yields whitespace and comment nodes; these still become warnings
                // with all fields empty, and they count toward PromemoriaConWarning.
                foreach (XmlNode warningNode in warningsNode.ChildNodes)
                {
                    sissWarning warning = new sissWarning();
                    warning.codiceWarning = SelectNodeText(warningNode, "ns2:codice", ns);
                    warning.descWarning = SelectNodeText(warningNode, "ns2:descrizione", ns);
                    warning.nomeCampo = SelectNodeText(warningNode, "ns2:nomeCampo", ns);
                    warning.valoreCampo = SelectNodeText(warningNode, "ns2:valoreCampo", ns);
                    warning.descWarningCampo = SelectNodeText(warningNode, "ns2:descrizioneWarning", ns);
                    warning.codiceWarningCampo = SelectNodeText(warningNode, "ns2:codiceWarning", ns);
                    warning.ReferenceCode = SelectNodeText(warningNode, "ns2:ROI", ns);

                    this.warningsList.Add(warning);
                    // Warnings are appended to any text already in GetMessage, so exceptions read
                    // later are added after them.
                    this.GetMessage = this.GetMessage + prefix + warning.ToString();
                    prefix = "\n";
                }
            }
            XmlNode exceptionListNode = doc.SelectSingleNode("//SOAP-ENV:Body/ns2:ExceptionList", ns);
            if (exceptionListNode != null)
            {
                // Every exception inside this list is read; a list with no exception adds nothing.
                string prefix = string.Empty;
                foreach (XmlNode exceptionNode in exceptionListNode.SelectNodes(".//ns2:exception", ns))
                foreach (XmlNode node in exceptionNode.ChildNodes)
                {
                    sissError e = new sissError();
                    e.codiceEccezione = SelectNodeText(node, "ns2:codice", ns);
                    e.descEccezione = SelectNodeText(node, "ns2:descrizione", ns);
                    e.nomeCampo = SelectNodeText(node, "ns2:nomeCampo", ns);
                    e.valoreCampo = SelectNodeText(node, "ns2:valoreCampo", ns);
                    e.descEccezioneCampo = SelectNodeText(node, "ns2:descrizioneEccezione", ns);
                    e.codiceEccezioneCampo = SelectNodeText(node, "ns2:codiceEccezione", ns);
                    e.ErrorReferenceCode = SelectNodeText(node, "ns2:ROI", ns);

                    this.errorList.Add(e);
                    this.GetMessage = this.GetMessage + prefix + e.ToString();
                    prefix = "\n";
                }
            }

            // Read last on purpose: a SOAP Fault replaces the whole message built from warnings
            // and exceptions.
            XmlNode envelopeBodyNode = doc.DocumentElement.SelectSingleNode("//SOAP-ENV:Body", ns);
            if (envelopeBodyNode != null)
            {
                // faultcode and faultstring are read without a prefix, so they only match elements
                // in no namespace.
                this.ServerErrCode = SelectNodeText(envelopeBodyNode, "SOAP-ENV:Fault/faultcode", ns);
                this.ServerErrDescr = SelectNodeText(envelopeBodyNode, "SOAP-ENV:Fault/faultstring", ns);
                if (!string.IsNullOrEmpty(this.ServerErrDescr))
                {
                    // Example: faultstring "Server error" with faultcode "SOAP-ENV:Server" gives
                    // "Server error:SOAP-ENV:Server".
                    this.GetMessage = this.ServerErrDescr + ":" + this.ServerErrCode;
                }
            }
        }

        /// <summary>
        /// In base al contenuto della classe determina la tipologia, se si tratta di una risposta ok,
        /// oppure errore oppure di un'eccezione ricevuta dal web-service
        /// </summary>
        /// <returns>Ritorna la tipologia della risposta</returns>
        public sissPrescriptionType PrescriptionType()
        {
            // Checks run in order of severity: exceptions, then a SOAP Fault, then the presence of
            // the prescription number.
            if (this.errorList.Count > 0)
            {
                return sissPrescriptionType.Errore;
            }

            // Only the fault description is tested; a fault with a code but no description is not
            // seen as an error here.
            if (this.ServerErrDescr != string.Empty)
            {
                return sissPrescriptionType.Errore;
            }

            // A prescription number with no exceptions and no fault is the only way to get a
            // non-error type; any warning turns it into PromemoriaConWarning.
            if (!string.IsNullOrEmpty(this.PrescriptionNumber))
            {
                if (this.warningsList.Count == 0)
                {
                    return sissPrescriptionType.Promemoria;
                }

                return sissPrescriptionType.PromemoriaConWarning;
            }

            // No number, no exception and no fault still count as an error, which covers empty or
            // unexpected replies.
            return sissPrescriptionType.Errore;
        }

        /// <summary>
        /// Restituisce il testo del nodo indicato, stringa vuota se il nodo non è presente
        /// </summary>
        private static string SelectNodeText(XmlNode node, string xpath, XmlNamespaceManager ns)
        {
            // Any failure, including a missing node (null reference), returns an empty string, so
            // callers never get null.
            try
            {
                return node.SelectSingleNode(xpath, ns).InnerText;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }
}
