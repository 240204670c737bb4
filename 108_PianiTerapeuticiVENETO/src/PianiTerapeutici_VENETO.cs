/*
 * Implements a regional variant of the therapeutic-plan service manager by overriding the base
 * class's four core operations: listing protocols, viewing a plan, transmitting a plan and
 * cancelling one. Each operation takes its endpoint from a regional property, using a fixed
 * address when the property is empty. It then blanks the request's pinCode and passes the request
 * to SendCore. SendCore gets a SAML assertion for the doctor, builds the envelope through
 * CreateSoapMessage, sends it over mutual TLS and loops while the authentication layer reports an
 * invalid two-factor session. Responses are stripped of namespaces and read by local element name
 * into receipt objects. SetCredentials must run before any send, because SendCore dereferences the
 * credential and region/ASL fields it fills.
 */
using Beans;
using DAO;
using DAO.Millewin;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Resources.Properties;
using Eu.Teltaza.MilleCommons.Utility;
using MilleAuth;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using PianiTerapeutici_MELSARIX;
using PianiTerapeutici_MELSARIX.AnnullaPTReference;
using PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference;
using PianiTerapeutici_MELSARIX.TrasmissionePTReference;
using PianiTerapeutici_MELSARIX.VisualizzaPTReference;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Utility;
using Utility.SoapClient;
using DAOManagerProxy = DAO.Millewin.ManagerProxy;
using Utils = Utility.Tools;

namespace PianiTerapeutici_VENETO
{
    /// <summary>
    /// Per-doctor state lives in instance fields: SetCredentials writes the credentials and
    /// region/ASL codes, SendCore writes Assertion, and the InviaPiano/AnnullaPT wrappers write the
    /// certificate flag, so every call reads whatever the last writer left.
    /// </summary>
    public class PianiTerapeutici_VENETO : PianiTerapeutici_MELSARIX.PTServiceManager
    {
        /// <summary>
        /// One client instance is used both to send every request and to insert the SAML assertion
        /// into the envelope in CreateSoapMessage.
        /// </summary>
        private SoapBaseClient client = new SoapBaseClient();
        /// <summary>
        /// Each operation has a SOAP action and a request namespace. The action is passed to
        /// SendSoapMessage, and its last path segment names the debug log entries. The request
        /// namespace becomes the default namespace of the serialized request and is bound to the
        /// elen prefix.
        /// </summary>
        private readonly string MELSARIX26_action = @"http://visualizzazionepianoterapeuticoaifa.wsdl.sanita.finanze.it/VisualizzazionePianoTerapeuticoAifa";
        private readonly string MELSARIX26_defaultNamespace_ricevuta = "http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it";
        private readonly string MELSARIX26_defaultNamespace_richiesta = "http://visualizzazionepianoterapeuticoaifarichiesta.xsd.sanita.finanze.it";
        private readonly string MELSARIX27_action = @"http://elencoprotocollipianiterapeutici.wsdl.sanita.finanze.it/ElencoProtocolliPianiTerapeutici";
        private readonly string MELSARIX27_defaultNamespace_ricevuta = "http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it";
        private readonly string MELSARIX27_defaultNamespace_richiesta = "http://elencoprotocollipianiterapeuticirichiesta.xsd.sanita.finanze.it";
        private readonly string MELSARIX_Trasmissione_action = @"http://trasmissionepianiterapeuticiaifa.wsdl.sanita.finanze.it/TrasmissionePianiTerapeuticiAifa";
        private readonly string MELSARIX_Trasmissione_defaultNamespace_ricevuta = "http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it";
        private readonly string MELSARIX_Trasmissione_defaultNamespace_richiesta = "http://trasmissionepianiterapeuticiaifarichiesta.xsd.sanita.finanze.it";
        private readonly string MELSARIX_Annulla_action = @"http://annullamentopianoterapeuticoaifa.wsdl.sanita.finanze.it/AnnullamentoPianoTerapeuticoAifa";
        private readonly string MELSARIX_Annulla_defaultNamespace_ricevuta = "http://annullamentopianoterapeuticoaifaricevuta.xsd.sanita.finanze.it";
        private readonly string MELSARIX_Annulla_defaultNamespace_richiesta = "http://annullamentopianoterapeuticoaifarichiesta.xsd.sanita.finanze.it";
        /// <summary>
        /// Key used both to fetch credentials in SetCredentials and to tag request/response entries
        /// in the debug log.
        /// </summary>
        private static readonly string projectId = "VENETO";

        #region Effettua chiamata SOAP

        /// <summary>
        /// Built once when the instance is created; GetPatient hands these parameters to the user
        /// and patient adapters.
        /// </summary>
        private readonly DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        private IUser user = null;

        /// <summary>
        /// Set at the start of every SendCore attempt, before CreateSoapMessage runs, because
        /// CreateSoapMessage adds an assertion only when this field is non-empty.
        /// </summary>
        private string Assertion = null;

        // Le credenziali della richiesta e quelle del SoapClient sono istanziate in base al dotore di turno
        // (decodificato da user o cfMedico)
        private Beans.Credenziali credentialsWithProxy = null;
        // inoltre popolo anche i 2 codici Regione e ASL del dottore di turno
        // tali info servono per caricare i file di configurazione della macchina gredenziale X509, se richiesti.
        private string codiceRegioneForLoadConfiguration = null;
        /// <summary>
        /// Both codes are read by SendCore for the assertion request, the mutual-TLS certificate
        /// configuration and the two-factor check; they stay null until SetCredentials runs.
        /// </summary>
        private string codiceAslForLoadConfiguration = null;

        /// <summary>
        /// Holds only patients whose regional identifier is set and differs from their fiscal code;
        /// see AddPatientToCache.
        /// </summary>
        private List<IPaziente> patientCache = new List<IPaziente>();

        /// <summary>
        /// True only while an InviaPiano or AnnullaPT call is inside its base implementation;
        /// GetCertificate reads it to choose the certificate.
        /// </summary>
        private bool recuperaCertificatoInvioAnnullamento = false;

        /// <summary>
        /// Returns the embedded resource certificate when the flag is false. While a transmission
        /// or cancellation is running, it returns the certificate the certificate manager loads for
        /// the path passed to getResourceForAsl.
        /// </summary>
        public override X509Certificate2 GetCertificate()
        {
            X509Certificate2 crt = null;
            if (!recuperaCertificatoInvioAnnullamento)
            {
                // prendi il certificato per la chiamata asincrona di visualizzazione
                crt = new X509Certificate2(Resources.fse);
            }
            else
            {
                // prendi il certificato per la chiamata dell'annullamento
                crt = DAOManagerProxy.getInstance().CertManager.getResourceForAsl("SOGEI\\Veneto_CF_Demat_No_SSN.cer", null, null);
            }
            return crt;
        }

        public override ElencoProtocolliPianiTerapeuticiRicevuta ElencoPTCore(ElencoProtocolliPianiTerapeuticiRichiesta request, string cfAssistitoInChiaro, string url)
        {
            // The incoming url argument is replaced: the endpoint comes from the PT_elenco region
            // property, and the fixed address is used when the lookup yields null or an empty
            // string.
            url = DAOManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_elenco", "") as string;
            if (string.IsNullOrEmpty(url))
            {
                url = "https://sar.azero.veneto.it/elencoProtocolliPianiTerapeutici";
            }


            // pinCode is sent empty; each of the four operations does the same before sending.
            request.pinCode = string.Empty;

            // The plaintext patient code goes to SendCore only for the login and MPI lookup; the
            // request object is serialized as it is.
            string soapResponse = SendCore(request, MELSARIX27_action, url, request.cfMedico, cfAssistitoInChiaro, MELSARIX27_defaultNamespace_richiesta);

            ElencoProtocolliPianiTerapeuticiRicevuta output = new ElencoProtocolliPianiTerapeuticiRicevuta();
            XDocument xmlDocument = XDocument.Parse(soapResponse);
            // After this call every element has a plain local name, which is what lets the
            // Descendants("name") lookups below match; with namespaced names they would all return
            // null.
            RemoveNamespaces(xmlDocument.Root);
            // Each field is the first match in document order, or null when absent. For codEsito
            // that can be the one inside an Errore element if it comes before the top-level one.
            output.protocolloTransazione = xmlDocument.Descendants("protocolloTransazione").FirstOrDefault()?.Value;
            output.timestamp = xmlDocument.Descendants("timestamp").FirstOrDefault()?.Value;
            output.codEsito = xmlDocument.Descendants("codEsito").FirstOrDefault()?.Value;

            // Each listaProtocolliPT element becomes one array entry in document order; for
            // example, three elements give an array of length 3 filled at indexes 0 to 2. No
            // elements give an empty array, not null.
            IEnumerable<XElement> listaPT = (from e in xmlDocument.Descendants("listaProtocolliPT") select e);
            output.listaProtocolliPT = new listaProtocolliPTType[listaPT.Count()];
            int i = 0;
            foreach (XElement elem in listaPT)
            {
                output.listaProtocolliPT[i] = new listaProtocolliPTType();
                output.listaProtocolliPT[i].numProtocollo = elem.Descendants("numProtocollo").FirstOrDefault()?.Value;
                output.listaProtocolliPT[i].dataInizioValidita = elem.Descendants("dataInizioValidita").FirstOrDefault()?.Value;
                output.listaProtocolliPT[i].dataFineValidita = elem.Descendants("dataFineValidita").FirstOrDefault()?.Value;
                output.listaProtocolliPT[i].argomento = elem.Descendants("argomento").FirstOrDefault()?.Value;
                output.listaProtocolliPT[i].stato = elem.Descendants("stato").FirstOrDefault()?.Value;

                i++;
            }

            // elencoErrori stays null unless an esito element has text; when it has, a single
            // error entry is built from the first esito, the first codEsito under an Errore
            // element and the first tipoErrore.
            var esito = xmlDocument.Descendants("esito").FirstOrDefault()?.Value;
            if (!String.IsNullOrEmpty(esito))
            {
                output.elencoErrori = new ElencoProtocolliPTReference.erroreType[1];
                output.elencoErrori[0] = new ElencoProtocolliPTReference.erroreType();
                output.elencoErrori[0].esito = esito;
                output.elencoErrori[0].codEsito = xmlDocument.Descendants("Errore").Descendants("codEsito").FirstOrDefault()?.Value;
                output.elencoErrori[0].tipoErrore = xmlDocument.Descendants("tipoErrore").FirstOrDefault()?.Value;
            }
            return output;
        }

        /// <summary>
        /// Same flow as ElencoPTCore, with the PT_visualiza property and a fallback address. In
        /// addition, the patient code is encrypted into the request and the returned document is
        /// decoded.
        /// </summary>
        public override VisualizzazionePianoTerapeuticoAifaRicevuta VisualizzaPTCore(VisualizzazionePianoTerapeuticoAifaRichiesta request, string cfAssistitoInChiaro, string url)
        {
            url = DAOManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_visualizza", "") as string;
            if (string.IsNullOrEmpty(url))
            {
                url = "https://sar.azero.veneto.it/visualizzazionePianoTerapeuticoAifa";
            }

            // cripto il cfAssistito
            X509Certificate2 certificato = new X509Certificate2(Resources.fse);
            // The cast needs the certificate's public key to be exposed as an
            // RSACryptoServiceProvider; otherwise it throws InvalidCastException before anything
            // is sent.
            RSACryptoServiceProvider chiave = (RSACryptoServiceProvider)certificato.PublicKey.Key;

            // The request carries the base64 ciphertext of the patient code, while SendCore still
            // gets the plaintext for the assertion and MPI lookup.
            request.cfAssistito = MilleUtils.EncryptBase64(chiave, cfAssistitoInChiaro);
            request.pinCode = string.Empty;
            string soapResponse = SendCore(request, MELSARIX26_action, url, request.cfMedico, cfAssistitoInChiaro, MELSARIX26_defaultNamespace_richiesta);

            VisualizzazionePianoTerapeuticoAifaRicevuta output = new VisualizzazionePianoTerapeuticoAifaRicevuta();
            XDocument xmlDocument = XDocument.Parse(soapResponse);
            RemoveNamespaces(xmlDocument.Root);
            output.protocolloTransazione = xmlDocument.Descendants("protocolloTransazione").FirstOrDefault()?.Value;
            output.timestamp = xmlDocument.Descendants("timestamp").FirstOrDefault()?.Value;
            output.codEsito = xmlDocument.Descendants("codEsito").FirstOrDefault()?.Value;
            // documento is decoded from base64 only when it has text, so it stays null when the
            // element is missing or empty; text that is not valid base64 throws FormatException.
            if (!String.IsNullOrEmpty(xmlDocument.Descendants("documento").FirstOrDefault()?.Value))
            {
                output.documento = Convert.FromBase64String(xmlDocument.Descendants("documento").FirstOrDefault()?.Value);
            }

            var esito = xmlDocument.Descendants("esito").FirstOrDefault()?.Value;
            if (!String.IsNullOrEmpty(esito))
            {
                output.elencoErrori = new VisualizzaPTReference.erroreType[1];
                output.elencoErrori[0] = new VisualizzaPTReference.erroreType();
                output.elencoErrori[0].esito = esito;
                output.elencoErrori[0].codEsito = xmlDocument.Descendants("Errore").Descendants("codEsito").FirstOrDefault()?.Value;
                output.elencoErrori[0].tipoErrore = xmlDocument.Descendants("tipoErrore").FirstOrDefault()?.Value;
            }
            return output;
        }

        /// <summary>
        /// Sets the certificate flag for the length of the base transmission, and the finally block
        /// clears it even when the base call throws, so later view and list calls get the default
        /// certificate again.
        /// </summary>
        public override XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
        {
            XmlDocument ret = null;
            try
            {
                // Forzo l'utilizzo del CF di un dottore "gettone"
                recuperaCertificatoInvioAnnullamento = true;
                ret = base.InviaPiano(xdResponseMw, utente, paziente, tipoPiano, protocollo, tipoScheda, xmlData, xmlDatiAggiuntivi, out lockCredenziali);
            }
            finally
            {
                recuperaCertificatoInvioAnnullamento = false;
            }
            return ret;
        }

        /// <summary>
        /// Renames the root and all its descendants to their local names so callers can look up
        /// elements without namespaces. Attributes are left untouched.
        /// </summary>
        private static void RemoveNamespaces(XElement element)
        {
            element.Name = element.Name.LocalName; // Supprimer le préfixe de l'élément
            foreach (var child in element.Descendants())
            {
                child.Name = child.Name.LocalName; // Supprimer le préfixe des éléments enfants
            }
        }

        #endregion
        #region Trasmissione

        /// <summary>
        /// Same flow as the other core operations, with the PT_invia property. It also reads
        /// dataInserimento, numProtocollo and the base64 pdf, which stays null when empty.
        /// </summary>
        public override TrasmissionePianiTerapeuticiAifaRicevuta InviaPianoCore(string url, string cfAssistitoInChiaro, TrasmissionePianiTerapeuticiAifaRichiesta request)
        {
            url = DAOManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_invia", string.Empty) as string;
            if (string.IsNullOrEmpty(url))
            {
                url = "https://sar.azero.veneto.it/trasmissionePianiTerapeuticiAifa";
            }
            request.pinCode = string.Empty;

            request.pinCode = string.Empty;

            string soapResponse = SendCore(request, MELSARIX_Trasmissione_action, url, request.cfMedico, cfAssistitoInChiaro, MELSARIX_Trasmissione_defaultNamespace_richiesta);

            TrasmissionePianiTerapeuticiAifaRicevuta output = new TrasmissionePianiTerapeuticiAifaRicevuta(); 
            XDocument xmlDocument = XDocument.Parse(soapResponse);
            RemoveNamespaces(xmlDocument.Root);

            output.protocolloTransazione = xmlDocument.Descendants("protocolloTransazione").FirstOrDefault()?.Value;
            output.timestamp = xmlDocument.Descendants("timestamp").FirstOrDefault()?.Value;
            output.codEsito = xmlDocument.Descendants("codEsito").FirstOrDefault()?.Value;
            output.dataInserimento = xmlDocument.Descendants("dataInserimento").FirstOrDefault()?.Value;
            output.numProtocollo = xmlDocument.Descendants("numProtocollo").FirstOrDefault()?.Value;

            if (!String.IsNullOrEmpty(xmlDocument.Descendants("pdf").FirstOrDefault()?.Value))
            {
                output.pdf = Convert.FromBase64String(xmlDocument.Descendants("pdf").FirstOrDefault()?.Value);
            }

            var esito = xmlDocument.Descendants("esito").FirstOrDefault()?.Value;
            if (!String.IsNullOrEmpty(esito))
            {
                output.elencoErrori = new TrasmissionePTReference.erroreType[1];
                output.elencoErrori[0] = new TrasmissionePTReference.erroreType();
                output.elencoErrori[0].esito = esito;
                output.elencoErrori[0].codEsito = xmlDocument.Descendants("Errore").Descendants("codEsito").FirstOrDefault()?.Value;
                output.elencoErrori[0].tipoErrore = xmlDocument.Descendants("tipoErrore").FirstOrDefault()?.Value;
            }
            return output;

        }

        #endregion

        #region Annullamento

        /// <summary>
        /// Same flow with the PT_annulla property. The receipt has only the transaction fields and
        /// the optional single error entry.
        /// </summary>
        public override AnnullamentoPianoTerapeuticoAifaRicevuta AnnullaPTCore(string url, string cfAssistitoInChiaro, AnnullamentoPianoTerapeuticoAifaRichiesta request)
        {
            url = DAOManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_annulla", string.Empty) as string;
            if (string.IsNullOrEmpty(url))
            {
                url = "https://sar.azero.veneto.it/annullamentoPianoTerapeuticoAifa";
            }
            request.pinCode = string.Empty;

            string soapResponse = SendCore(request, MELSARIX_Annulla_action, url, request.cfMedico, cfAssistitoInChiaro, MELSARIX_Annulla_defaultNamespace_richiesta);

            AnnullamentoPianoTerapeuticoAifaRicevuta output = new AnnullamentoPianoTerapeuticoAifaRicevuta();
            XDocument xmlDocument = XDocument.Parse(soapResponse);
            RemoveNamespaces(xmlDocument.Root);

            output.protocolloTransazione = xmlDocument.Descendants("protocolloTransazione").FirstOrDefault()?.Value;
            output.timestamp = xmlDocument.Descendants("timestamp").FirstOrDefault()?.Value;
            output.codEsito = xmlDocument.Descendants("codEsito").FirstOrDefault()?.Value;

            var esito = xmlDocument.Descendants("esito").FirstOrDefault()?.Value;
            if (!String.IsNullOrEmpty(esito))
            {
                output.elencoErrori = new AnnullaPTReference.erroreType[1];
                output.elencoErrori[0] = new AnnullaPTReference.erroreType();
                output.elencoErrori[0].esito = esito;
                output.elencoErrori[0].codEsito = xmlDocument.Descendants("Errore").Descendants("codEsito").FirstOrDefault()?.Value;
                output.elencoErrori[0].tipoErrore = xmlDocument.Descendants("tipoErrore").FirstOrDefault()?.Value;
            }
            return output;
        }

        /// <summary>
        /// Like InviaPiano, sets the certificate flag only for the base cancellation call and
        /// always clears it afterwards.
        /// </summary>
        public override XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            XmlDocument ret = null;
            try
            {
                // Forzo l'utilizzo del CF di un dottore "gettone"
                recuperaCertificatoInvioAnnullamento = true;
                ret = base.AnnullaPT(xdResponseMw, utente, paziente, protocollo, out lockCredenziali);
            }
            finally
            {
                recuperaCertificatoInvioAnnullamento = false;
            }
            return ret;
        }

        #endregion

        #region Metodi Utility

        /// <summary>
        /// Rewrites the text only when it contains one of the four receipt names, then deserializes
        /// with XmlSerializer. For a transmission or cancellation receipt, the default declaration
        /// xmlns="ns" first becomes xmlns:ns4="ns", so those elements leave the default namespace
        /// before prefixes are added.
        /// </summary>
        private static T DeserializeResponse<T>(string responseMessage, string defaultNamespace)
        {
            if (responseMessage.Contains("VisualizzazionePianoTerapeuticoAifaRicevuta") || responseMessage.Contains("ElencoProtocolliPianiTerapeuticiRicevuta") || responseMessage.Contains("TrasmissionePianiTerapeuticiAifaRicevuta") || responseMessage.Contains("AnnullamentoPianoTerapeuticoAifaRicevuta"))
            {
                if (responseMessage.Contains("TrasmissionePianiTerapeuticiAifaRicevuta") || responseMessage.Contains("AnnullamentoPianoTerapeuticoAifaRicevuta"))
                {
                    responseMessage = responseMessage.Replace("xmlns=\"" + defaultNamespace + "\"", "xmlns:ns4=\"" + defaultNamespace + "\"");
                }
                responseMessage = AddNamespacePrefixes(responseMessage, defaultNamespace);
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader textReader = new StringReader(responseMessage))
            {
                return (T)serializer.Deserialize(textReader);
            }
        }

        /// <summary>
        /// Recursively moves the element and its children into no namespace, then drops xmlns
        /// attributes and other namespace declarations. A leaf is renamed only when it is in a
        /// namespace; an element with children is always renamed, and then each child is visited.
        /// </summary>
        private static void RemoveDefaultNamespace(XElement element)
        {
            if (!element.HasElements)
            {
                if (element.Name.Namespace != XNamespace.None)
                {
                    element.Name = XNamespace.None.GetName(element.Name.LocalName);
                }
            }
            else
            {
                element.Name = XNamespace.None.GetName(element.Name.LocalName);

                foreach (XElement child in element.Elements())
                {
                    RemoveDefaultNamespace(child);
                }
            }

            // Rimuovi eventuali dichiarazioni di namespace sugli attributi
            element.Attributes("xmlns").Remove();
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                {
                    attribute.Remove();
                }
            }
        }

        /// <summary>
        /// Parses the text, removes the default namespace when any xmlns=" occurs, then looks up
        /// the prefix bound to defaultNamespace on the root. It then prefixes a fixed set of tag
        /// names by plain text replacement.
        /// </summary>
        private static string AddNamespacePrefixes(string responseMessage, string defaultNamespace)
        {
            // Carica il documento XML
            XDocument document = XDocument.Parse(responseMessage);

            // Verifica se esiste la convenzione xmlns=""
            if (responseMessage.Contains("xmlns=\""))
            {
                RemoveDefaultNamespace(document.Root);
            }

            // Crea un oggetto XmlDocument per poter lavorare con XPath
            XmlDocument doc = new XmlDocument();
            // Later Contains checks and replacements work on this re-serialized text, which no
            // longer has the declarations removed above.
            responseMessage = document.ToString();

            // Carica l'XML nel documento XmlDocument
            doc.LoadXml(document.ToString());

            // Ottieni il nodo radice del documento XML
            string ns = getNamespacePrefix(doc.DocumentElement, defaultNamespace);

            // Aggiungi i prefissi ai tag specificati
            List<string> listTag = new List<string>();
            // The tag set depends on which receipt name the text contains. A cancellation receipt
            // matches none of these branches, so only codEsito and elencoErrori get prefixes.
            if (responseMessage.Contains("VisualizzazionePianoTerapeuticoAifaRicevuta"))
            {
                listTag.AddRange(new[] { "protocolloTransazione", "timestamp", "documento" });
            }
            else if (responseMessage.Contains("ElencoProtocolliPianiTerapeuticiRicevuta"))
            {
                listTag.AddRange(new[] { "protocolloTransazione", "timestamp" });
            }
            else if (responseMessage.Contains("TrasmissionePianiTerapeuticiAifaRicevuta"))
            {
                listTag.AddRange(new[] { "protocolloTransazione", "timestamp", "dataInserimento", "numProtocollo", "pdf" });
            }

            // Rimuovo le solite eccezioni
            foreach (var tag in listTag)
            {
                // A plain substring replace, so it hits opening and closing tags alike and any
                // other text holding the name; for example, with ns = "ns4", "<timestamp>" becomes
                // "<ns4:timestamp>" and "</timestamp>" becomes "</ns4:timestamp>".
                responseMessage = responseMessage.Replace(tag, ns + ":" + tag);
            }
            // Aggiungi i prefissi ai tag specificati
            // Attenzione recupero i tag che non hanno prefisso nel namespace considerato
            responseMessage = Regex.Replace(responseMessage, @"(?<!\b\w+:)\bcodEsito\b", ns + ":codEsito");

            responseMessage = Regex.Replace(responseMessage, @"(?<!\b\w+:)\belencoErrori\b", ns + ":elencoErrori");

            return responseMessage;
        }

        /// <summary>
        /// Returns the prefix of the first local declaration whose URI equals namespaceUrl; a
        /// default declaration is reported under an empty key. Returns an empty string when nothing
        /// matches.
        /// </summary>
        public static string getNamespacePrefix(XmlNode xDoc, string namespaceUrl)
        {
            XmlNode root = xDoc;
            // A node is examined only when it has a parent. For a document element, the parent is
            // the XmlDocument, whose own parent is null, so only the root's own declarations are
            // searched.
            while (root.ParentNode != null)
            {
                var namespaces = root.CreateNavigator().GetNamespacesInScope(XmlNamespaceScope.Local);
                foreach (var ns in namespaces)
                {
                    if (ns.Value == namespaceUrl)
                    {
                        return ns.Key;
                    }
                }
                root = root.ParentNode;
            }
            return "";
        }
        #endregion

        /// <summary>
        /// Works out the patient identifier for login, then on each attempt gets a fresh assertion,
        /// builds and logs the envelope, and sends it with a mutual-TLS certificate. It returns
        /// only the SOAP body of the reply.
        /// </summary>
        private string SendCore<T>(T request, string Action, string url, string cfMedico, string cfAssistito, string defaultNamespace)
        {
            string cfPatientForLogin = cfAssistito;
            // When the national property is exactly "yes", login uses the patient's VENETO
            // identifier from the patient record instead of the plaintext code. If the patient is
            // not found or the identifier is blank, an error is logged and the send goes on with a
            // null or blank identifier.
            if ("yes".Equals(DAOManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "VENETO_attiva_mpi_per_autenticazione")))
            {
                string msgPatientNotFound;
                var mwPatient = GetPatient(cfMedico, cfAssistito, out msgPatientNotFound);
                cfPatientForLogin = mwPatient?.IdentificativoEsterno.Where(i => i.Key.Equals("VENETO")).Select(i => i.Value).FirstOrDefault();
                if (mwPatient == null)
                {
                    logHelper?.LogError(msgPatientNotFound);
                }
                else if (string.IsNullOrWhiteSpace(cfPatientForLogin))
                {
                    logHelper?.LogError("Anagrafica non allineata: MPI paziente non valorizzato");
                }
            }

            string responseMessage = string.Empty;
            bool repeatOperation;
            // Repeats only when a failed send is recognized as an invalid two-factor
            // authentication; any other failure leaves the method by throwing.
            do
            {
                repeatOperation = false;

                // A new assertion is requested on every attempt, so a retry after a rejected
                // two-factor session sends fresh authentication; the doctor's code fills all three
                // doctor parameters.
                var authInfo = MilleAuthHelper.GetSamlAssertionAuth2F_VENETO("PianiTerapeutici", url, credentialsWithProxy.GetCredenzialiDemat("VENETO", cfMedico), cfMedico, cfMedico, cfMedico, cfPatientForLogin, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                Assertion = authInfo?.Assertion;

                string request_XmlContent = CreateSoapMessage(request, defaultNamespace);
                DAOManagerProxy.getInstance().DebugLogManager.LogRequest(request_XmlContent, projectId, Action.Split('/').Last());
                // The client certificate for mutual TLS comes from the configuration loaded for
                // the doctor's region and ASL, with strict validation when that load asks for it.
                bool loadStrictValidationCertificate = SoapConfigurationManager.LoadConfigurationForGetCertificate("DOGE", codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration);
                X509Certificate2 certForSSLMutualAuthentication = SoapConfigurationManager.GetX509Certificate("DOGE", "", null, loadStrictValidationCertificate);
                try
                {
                    // Sent as SOAP 1.1 with a timeout value of 12000 and the certificate chosen
                    // above.
                    responseMessage = client.SendSoapMessage(request_XmlContent, Action, url, SoapVersion.SOAP11, 12000, null, null, certForSSLMutualAuthentication, null, "DEMAT_INVIA");
                }
                catch (WebException ex)
                {
                    // Network-level failures are not retried; the error text is logged by the
                    // finally block, and the exception is rethrown wrapped in a generic connection
                    // message.
                    responseMessage = ex.Message;
                    throw new Exception("Problemi di connessione al server!", ex);
                }
                catch (Exception e)
                {
                    responseMessage = e.Message;
                    // For any other failure, the authentication layer decides from the message
                    // text whether the two-factor session was invalid; if it was, the loop
                    // repeats, otherwise the exception is rethrown.
                    repeatOperation = ((IAuth)new MwinAuth2F()).VerifyNotValidAuth2F(e.Message, "VENETO", "PianiTerapeutici", codiceRegioneForLoadConfiguration, cfMedico);
                    if (!repeatOperation)
                    {
                        throw e;
                    }
                }
                finally
                {
                    // Runs on success and on failure alike, so the debug log always gets either
                    // the reply or the error message under the same action name as the request.
                    DAOManagerProxy.getInstance().DebugLogManager.LogResponse(responseMessage, projectId, Action.Split('/').Last());
                }
                // On a retry this runs on the error message, but the result is overwritten by the
                // next attempt.
                responseMessage = Utils.GetSoapBody(responseMessage);

            } while (repeatOperation);
            return responseMessage;
        }

        /// <summary>
        /// Must be called before any core operation. It stores the user, reads username and
        /// password for this project (without encrypted access) into credentialsWithProxy, and
        /// takes the ASL and region codes from the user.
        /// </summary>
        public override void SetCredentials(IUser utente)
        {
            user = utente;

            //recupero le credenziali
            var accessoConDatiCifrati = false;

            string username, password;
            X509Certificate2 cert;
            var credenziali = EncryptedCredentialsWrapper.GetCredenziali(projectId, accessoConDatiCifrati, string.Empty, utente, out cert, "_uid", true);
            username = credenziali.Username;
            password = credenziali.Password;

            credentialsWithProxy = new Beans.Credenziali();
            credentialsWithProxy.Username = username;
            credentialsWithProxy.Password = password;

            // This cast fails if the user does not implement INorvatecUser.
            codiceAslForLoadConfiguration = ((INorvatecUser)utente).CodiceAsl;
            codiceRegioneForLoadConfiguration = ((INorvatecUser)utente).CodiceRegione;
        }

        /// <summary>
        /// Wraps the serialized request in a SOAP 1.1 envelope whose Body declares the elen prefix
        /// for defaultNamespace. It renames the request's root element to use that prefix, then
        /// inserts the current Assertion when there is one.
        /// </summary>
        public string CreateSoapMessage<T>(T prescritto, string defaultNamespace)
        {
            StringBuilder request_XmlContent = new StringBuilder();
            request_XmlContent.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">");
            request_XmlContent.Append("<soap:Body xmlns:elen=\"" + defaultNamespace + "\">");

            string requestString = string.Empty;
            XmlSerializerNamespaces xmlNamespaces = new XmlSerializerNamespaces();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            // Without this, the serializer would write an XML declaration in the middle of the
            // envelope, inside soap:Body.
            xmlWriterSettings.OmitXmlDeclaration = true; // Rimuove la dichiarazione XML standard

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, xmlWriterSettings))
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                    // Mapping the empty prefix to defaultNamespace makes the serializer declare it
                    // as the root's default namespace, so child elements inherit it without
                    // prefixes.
                    xmlNamespaces.Add(string.Empty, defaultNamespace);
                    serializer.Serialize(xmlWriter, prescritto, xmlNamespaces);

                    requestString = textWriter.ToString();
                }
            }
            // xmlNs is the opening root tag without its ">", for example "<Richiesta xmlns=...";
            // the opening and closing tags are then given the elen prefix. The closing-tag replace
            // searches for the root element name alone, without the attributes of the opening tag.
            string xmlNs = xmlNs = requestString.Substring(0, requestString.IndexOf(">"));
            requestString = requestString.Replace(xmlNs, "<elen:" + xmlNs.Substring(1));
            // rootName is the tag text up to the first space; for example,
            // "<ElencoProtocolliPianiTerapeuticiRichiesta xmlns=..." gives
            // "ElencoProtocolliPianiTerapeuticiRichiesta", and its closing tag becomes
            // "</elen:ElencoProtocolliPianiTerapeuticiRichiesta>".
            string rootName = xmlNs.Substring(1).Split(' ')[0];
            requestString = requestString.Replace("</" + rootName + ">", "</elen:" + rootName + ">");

            request_XmlContent.Append(requestString);
            request_XmlContent.Append("</soap:Body>");
            request_XmlContent.Append("</soap:Envelope>");

            string requestMessage = request_XmlContent.ToString();
            // With no assertion, the envelope is returned without authentication; SendCore sets
            // Assertion before calling this, so the order of those two steps matters.
            if (!string.IsNullOrEmpty(Assertion))
            {
                requestMessage = client.InsertAuthentication(requestMessage, Assertion);
            }

            return requestMessage;
        }

        /// <summary>
        /// Looks in the cache by fiscal code first. On a miss, it resolves the doctor by fiscal
        /// code, then fetches the patient under that doctor's identifier, caching the result when
        /// one is found; msgPatientNotFound is filled by the adapter.
        /// </summary>
        private IPaziente GetPatient(string cfMedico, string cfAssistito, out string msgPatientNotFound)
        {
            msgPatientNotFound = null;
            IPaziente mwPatient = patientCache?.Find(p => p.CodiceFiscale == cfAssistito);
            if (mwPatient != null)
                return mwPatient;

            var adaptMwUser = new UserAdapter(_connectionParams);
            IUser mwUser = adaptMwUser.GetUserFromCF(cfMedico);

            var adaptMWPatient = new PazienteAdapter(_connectionParams);
            mwPatient = ((IPatientAdapter<IPaziente>)adaptMWPatient).GetPatientFromCF(mwUser.IdMw.IdStr, cfAssistito, true, ref msgPatientNotFound);
            if (mwPatient != null)
                AddPatientToCache(mwPatient);
            return mwPatient;
        }

        /// <summary>
        /// Adds the patient only when not already present and their VENETO identifier is set and
        /// differs from the fiscal code; for example, a code "X" with identifier "X" is not cached,
        /// but identifier "Y" is, so unqualified patients are looked up again on every call.
        /// </summary>
        private void AddPatientToCache(IPaziente mwPatient)
        {
            if(mwPatient != null && !patientCache.Contains(mwPatient))
            {
                string cfMpi = string.Empty;
                if (mwPatient.IdentificativoEsterno.ContainsKey("VENETO"))
                {
                    cfMpi = mwPatient.IdentificativoEsterno["VENETO"];
                }
                if(!String.IsNullOrEmpty(cfMpi) && !cfMpi.Equals(mwPatient.CodiceFiscale))
                {
                   patientCache.Add(mwPatient);
                }
            }
        }
    }
}
