/*
 * Parses an XML service reply into result fields, warning and error lists and a readable message,
 * then classifies the outcome as a prescription type. The constructor loads the XML, registers two
 * namespace prefixes, the second built around the servizio name, and checks several optional nodes
 * in a fixed order, so later nodes overwrite fields set by earlier ones. Warnings and errors are
 * appended to the message as they are read, while a fault node replaces it. PrescriptionType reads
 * the parsed state afterwards and may overwrite the message again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Utility
{
    public class SissResponse
    {
        /// <summary>
        /// Public result fields start as empty strings and stay empty when their nodes are absent,
        /// since every read goes through ReadNodeText.
        /// </summary>
        public string identificativoUnivoco;
        public string numeroRicettaElettronica;
        public string promemoriaRE;
        public string codiceAutenticazioneMELSARIX;
        public string esitoServizio;
        private string invocationInfo;
        private string extraInfo;
        private string extraCode;
        private string faultString;
        private string faultCode;
        /// <summary>
        /// Backing field for GetMessage; the constructor never initialises it, so it stays null
        /// until a warning, error or fault text is added.
        /// </summary>
        private string message;
        /// <summary>
        /// Warnings from the back-warning node, which decide between Promemoria and
        /// PromemoriaConWarning.
        /// </summary>
        private List<sissWarning> warningList;
        /// <summary>
        /// Warnings nested under the root result node, which decide between Rossa and
        /// RossaDowngrade.
        /// </summary>
        private List<sissWarning> rootWarningList;
        /// <summary>
        /// Parsed exceptions; any entry makes PrescriptionType return Errore.
        /// </summary>
        private List<sissError> errorList;


        /// <summary>
        /// Read-only outside the class; the constructor and PrescriptionType build or replace its
        /// text.
        /// </summary>
        public string GetMessage
        {
            get
            {
                return message;
            }

            private set
            {
                message = value;
            }
        }

        /// <summary>
        /// Lists are created before parsing so that they are empty, not null, when their nodes are
        /// missing.
        /// </summary>
        public SissResponse(string xmlResponse, string servizio)
        {
            //global init
            identificativoUnivoco = string.Empty;
            numeroRicettaElettronica = string.Empty;
            promemoriaRE = string.Empty;
            codiceAutenticazioneMELSARIX = string.Empty;
            esitoServizio = string.Empty;

            invocationInfo = string.Empty;
            extraInfo = string.Empty;
            extraCode = string.Empty;
            faultString = string.Empty;
            faultCode = string.Empty;
            warningList = new List<sissWarning>();
            rootWarningList = new List<sissWarning>();
            errorList = new List<sissError>();

            //Init
            XmlDocument xmlDoc = new XmlDocument();
            // Malformed XML throws here, before any node is inspected, so no object is created.
            xmlDoc.LoadXml(xmlResponse);

            XmlNamespaceManager nmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nmgr.AddNamespace(ResourceLookup.Decoder.oj3EhGSpW3(291744254 ^ 291737050), ResourceLookup.Decoder.oj3EhGSpW3(-1444977722 ^ -1444984834));
            // The second namespace URI embeds servizio between two fixed parts, so this prefix
            // resolves to a namespace specific to that service.
            nmgr.AddNamespace(ResourceLookup.Decoder.oj3EhGSpW3(349631192 ^ 349623894), ResourceLookup.Decoder.oj3EhGSpW3(unchecked(1068919409 + -215771142) ^ 853157631) + servizio + ResourceLookup.Decoder.oj3EhGSpW3(-1030676675 ^ -1030678043));

            // When present, the root result node supplies esitoServizio, invocationInfo,
            // identificativoUnivoco, numeroRicettaElettronica, promemoriaRE and
            // codiceAutenticazioneMELSARIX.
            XmlNode nRicetta = xmlDoc.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(-1429226769 ^ -1429233693), nmgr);
            if (nRicetta != null)
            {
                //Root node Data: esito e identificativo
                esitoServizio = ReadNodeText(nRicetta, ResourceLookup.Decoder.oj3EhGSpW3(-472405931 ^ -472412875), nmgr);
                invocationInfo = ReadNodeText(nRicetta, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-668973142 - -1646987558) ^ 978023854), nmgr);
                identificativoUnivoco = ReadNodeText(nRicetta, ResourceLookup.Decoder.oj3EhGSpW3(489420459 >> 6 ^ 7637610), nmgr);
                numeroRicettaElettronica = ReadNodeText(nRicetta, ResourceLookup.Decoder.oj3EhGSpW3(-1529489281 ^ -1529479775), nmgr);
                promemoriaRE = ReadNodeText(nRicetta, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-413256537 - 820005221) ^ -1233269424), nmgr);
                codiceAutenticazioneMELSARIX = ReadNodeText(nRicetta, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(1496294120 + 1161549322) ^ -1637130532), nmgr);
                //Warning
                XmlNode nFault = nRicetta.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(~-2031678740 ^ 2031670131), nmgr);
                if (nFault != null)
                {
                    string delimiter = string.Empty;
                    foreach (XmlNode nWarning in nFault.ChildNodes)
                    {
                        sissWarning cWarning = new sissWarning();
                        cWarning.descWarning = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(1949463201 ^ 1949455409), nmgr);
                        cWarning.nomeCampo = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(1467461932 ^ 1467455468), nmgr);
                        rootWarningList.Add(cWarning);
                        GetMessage += delimiter + cWarning.ToString();
                        delimiter = ResourceLookup.Decoder.oj3EhGSpW3(-490469633 ^ -490463213);
                    }
                }
            }

            // This node is read after the root node and overwrites esitoServizio and promemoriaRE
            // when present.
            XmlNode nToken = xmlDoc.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(-1406356379 << 4 ^ -1026858844), nmgr);
            if (nToken != null)
            {
                esitoServizio = ReadNodeText(nToken, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-794223301 - 774630986) ^ -1568863343), nmgr);
                promemoriaRE = ReadNodeText(nToken, ResourceLookup.Decoder.oj3EhGSpW3(-1444977722 ^ -1444985388), nmgr);
            }

            // When present, this node's outcome overwrites any earlier esitoServizio value.
            XmlNode nAnnulla = xmlDoc.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-(-546861691)) ^ 546854221), nmgr);
            if (nAnnulla != null)
            {
                esitoServizio = ReadNodeText(nAnnulla, ResourceLookup.Decoder.oj3EhGSpW3(-1139998973 ^ -1140008349), nmgr);
            }

            // Each child yields a fully populated warning in warningList. The delimiter restarts
            // empty here, so the first warning is appended directly after any earlier root-warning
            // text.
            XmlNode nBackWarning = xmlDoc.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(-1532915401 ^ -1109860441 ^ 427387156), nmgr);
            if (nBackWarning != null)
            {
                string delimiter = string.Empty;
                foreach (XmlNode nWarning in nBackWarning.ChildNodes)
                {
                    sissWarning cWarning = new sissWarning();
                    cWarning.codiceWarning = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(~-752912666 ^ 752922275), nmgr);
                    cWarning.descWarning = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-859590015 - -1327932625) ^ 468349066), nmgr);
                    cWarning.nomeCampo = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(832408663 + -1876193989) ^ -1043775904), nmgr);
                    cWarning.valoreCampo = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(639812166 ^ 639822414), nmgr);
                    cWarning.descWarningCampo = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(-2057681969 ^ -2057671699), nmgr);
                    cWarning.codiceWarningCampo = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(210563448 << 6 ^ 591164998), nmgr);
                    cWarning.ReferenceCode = ReadNodeText(nWarning, ResourceLookup.Decoder.oj3EhGSpW3(-1119640834 ^ -1119647088), nmgr);
                    warningList.Add(cWarning);
                    GetMessage += delimiter + cWarning.ToString();
                    delimiter = ResourceLookup.Decoder.oj3EhGSpW3(-2057484741 ^ -2057477929);
                }
            }

            XmlNode nEccezione = xmlDoc.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(54872254 ^ 54878406), nmgr);
            if (nEccezione != null)
            {
                // This lookup uses the namespace manager, and a missing child leaves the error list
                // empty.
                XmlNode nError = nEccezione.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(103801042 >> 3 ^ 12965034), nmgr);
                string delimiter = string.Empty;
                if (nError != null)
                foreach (XmlNode nErr in nError.ChildNodes)
                {
                    // Each child becomes a sissError with seven fields, added to errorList and
                    // appended to the message the same way as the warnings.
                    sissError cErr = new sissError();
                    cErr.codiceEccezione = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(-1240116874 ^ -1240106586), nmgr);
                    cErr.descEccezione = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(~315887145 ^ -315893468), nmgr);
                    cErr.nomeCampo = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(-490469633 ^ -490462963), nmgr);
                    cErr.valoreCampo = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(2113717477 ^ 2113727725), nmgr);
                    cErr.descEccezioneCampo = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(1967508599 ^ 1967514983), nmgr);
                    cErr.codiceEccezioneCampo = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(1822185523 ^ 1822191883), nmgr);
                    cErr.ErrorReferenceCode = ReadNodeText(nErr, ResourceLookup.Decoder.oj3EhGSpW3(-1695183637 ^ -1695177595), nmgr);
                    errorList.Add(cErr);
                    GetMessage += delimiter + cErr.ToString();
                    delimiter = ResourceLookup.Decoder.oj3EhGSpW3(-1559131459 ^ -1559122863);
                }
            }

            // Searched from the document element. When found, the message is replaced rather than
            // appended, which drops any warning and error text gathered above.
            XmlNode nErrore = xmlDoc.DocumentElement.SelectSingleNode(ResourceLookup.Decoder.oj3EhGSpW3(-91573700 ^ 1021191250 ^ -967524598), nmgr);
            if (nErrore != null)
            {
                faultString = ReadNodeText(nErrore, ResourceLookup.Decoder.oj3EhGSpW3(-1030676675 ^ -1030670691), nmgr);
                faultCode = ReadNodeText(nErrore, ResourceLookup.Decoder.oj3EhGSpW3(unchecked(-1119184574 - 1570105770) ^ 1605666338), nmgr);

                // A fault whose text contains this string gets a fixed message; any other fault
                // shows faultCode, a separator, then faultString.
                if (nErrore.InnerText.Contains(ResourceLookup.Decoder.oj3EhGSpW3(-1761091022 ^ -1761096734)))
                {
                    GetMessage = ResourceLookup.Decoder.oj3EhGSpW3(-1498228802 ^ -1498218922);
                    return;
                }
                else
                {
                    GetMessage = faultCode + ResourceLookup.Decoder.oj3EhGSpW3(287166560 ^ 287177586) + faultString;
                    return;
                }
            }
        }

        /// <summary>
        /// Checks run in order: errors, then a non-empty faultCode, then the field combinations
        /// below. For example, an identifier and number with no authentication code match neither
        /// combination and yield Errore.
        /// </summary>
        public sissPrescriptionType PrescriptionType()
        {
            if (errorList.Count > 0) return sissPrescriptionType.Errore;
            if (faultCode != string.Empty) return sissPrescriptionType.Errore;
            // Identifier only, without prescription number and MELSARIX code, means Rossa, downgraded
            // when root warnings exist.
            if (!string.IsNullOrEmpty(identificativoUnivoco) &&
                string.IsNullOrEmpty(numeroRicettaElettronica) &&
                string.IsNullOrEmpty(codiceAutenticazioneMELSARIX))
            {
                if (rootWarningList.Count == 0)
                {
                    // Overwrites whatever message the constructor built.
                    GetMessage = ResourceLookup.Decoder.oj3EhGSpW3(1875087146 << 1 ^ -544787124);
                    return sissPrescriptionType.Rossa;
                }
                return sissPrescriptionType.RossaDowngrade;
            }
            // All three values are present; only warningList, not rootWarningList, decides whether
            // warnings are reported.
            if (!string.IsNullOrEmpty(identificativoUnivoco) &&
                !string.IsNullOrEmpty(numeroRicettaElettronica) &&
                !string.IsNullOrEmpty(codiceAutenticazioneMELSARIX))
            {
                if (warningList.Count == 0)
                    return sissPrescriptionType.Promemoria;
                return sissPrescriptionType.PromemoriaConWarning;
            }
            return sissPrescriptionType.Errore;
        }

        /// <summary>
        /// Returns the inner text of the first node matching targetPath. A missing node makes
        /// SelectSingleNode return null; the resulting exception is caught and the empty string is
        /// returned instead, as it also is for an invalid path.
        /// </summary>
        private static string ReadNodeText(XmlNode parentNode, string targetPath, XmlNamespaceManager nmgr)
        {
            try
            {
                return parentNode.SelectSingleNode(targetPath, nmgr).InnerText;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
