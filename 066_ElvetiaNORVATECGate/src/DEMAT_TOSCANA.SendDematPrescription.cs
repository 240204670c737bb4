/*
 * Wraps a prescription XML fragment in an HL7 ClinicalDocument envelope that carries a sha256
 * signature element, reads a card certificate for the current user, and sends a prescription
 * through one of two routes. SendDematPrescription clears its out strings and then hands the whole
 * call to the NSSN or SSN variant, depending on find_nonSsn. AppendPrescriptionToXmlAss builds the
 * envelope as text, parses it, and grafts the prescription under its content element.
 * InitializeToscanaComponents fills the shared fields DnBfQaMXX and xHkpcJMmg.
 */
using System;
using Eu.Teltaza.MilleDemat;
using System.Xml;
using System.Text;
using Eu.Teltaza.MilleCommons.Beans;
using ToscanaCom;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// The result is the InnerXml of the merged document, with no XML declaration; for input
        /// "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;" the element a ends up as the only child of content,
        /// placed after the signature holding hash as given.
        /// </summary>
        private string AppendPrescriptionToXmlAss(string prescrizione, string hash)
        {
            StringBuilder strBuilderClinicalDocument = new StringBuilder();
            strBuilderClinicalDocument.AppendLine("<ClinicalDocument xmlns=\"urn:hl7-org:v3\" ");
            strBuilderClinicalDocument.AppendLine("xmlns:dm=\"urn:dm\" ");
            strBuilderClinicalDocument.AppendLine("xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" ");
            strBuilderClinicalDocument.AppendLine("xmlns:sch=\"http://purl.oclc.org/dsdl/schematron\" ");
            strBuilderClinicalDocument.AppendLine("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");

            strBuilderClinicalDocument.AppendLine("<component><nonXMLBody><text mediaType=\"text/plain\">");
            strBuilderClinicalDocument.AppendLine("<signature algorithm=\"sha256\" contentType=\"text/plain\">" + hash + "</signature>");
            // The content element is left empty on purpose, so the prescription is added as a
            // parsed node rather than pasted in as text.
            strBuilderClinicalDocument.AppendLine("<content>");

            strBuilderClinicalDocument.AppendLine("</content></text></nonXMLBody></component>");
            strBuilderClinicalDocument.AppendLine("</ClinicalDocument>");

            XmlDocument xmlDocFull = new XmlDocument();
            xmlDocFull.LoadXml(strBuilderClinicalDocument.ToString());

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocFull.NameTable);
            // The envelope's elements are in the default urn:hl7-org:v3 namespace, so XPath needs
            // a prefix bound to that URI; this mapping rebinds dm for queries only and does not
            // change the xmlns:dm declaration in the text.
            namespaceManager.AddNamespace("dm", "urn:hl7-org:v3");
            namespaceManager.AddNamespace("emp", "http://emp.melsarix.gov.it/template/ricetta");
            namespaceManager.AddNamespace("ns1", "http://bodyprocess");
            namespaceManager.AddNamespace("ns2", "http://reusableprocess");
            namespaceManager.AddNamespace("ns3", "http://melsarix.gov.it/template/DatiAmministrativi");
            namespaceManager.AddNamespace("ns4", "http://melsarix.gov.it/template/DatiClinici");

            XmlNode insertRoot = xmlDocFull.SelectSingleNode("/dm:ClinicalDocument/dm:component/dm:nonXMLBody/dm:text/dm:content", namespaceManager);

            XmlDocument xmlInsert = new XmlDocument();
            // A malformed prescription makes LoadXml throw an XmlException, which reaches the
            // caller.
            xmlInsert.LoadXml(prescrizione);

            XmlNode importNode = xmlInsert.SelectSingleNode("//*", namespaceManager);
            // A node from another XmlDocument cannot be appended directly; ImportNode with deep
            // set to true copies it and its whole subtree into xmlDocFull.
            XmlNode childNode = xmlDocFull.ImportNode(importNode, true);
            insertRoot.AppendChild(childNode);

            string contenutoFinale = xmlDocFull.InnerXml;
            this.LogDebug(contenutoFinale, null, "");
            return contenutoFinale;

        }


        /// <summary>
        /// Returns true both after a fresh read and when the fields are already set; every failure
        /// surfaces as an exception, never as false.
        /// </summary>
        private bool InitializeToscanaComponents()
        {
            // The card certificate is read only once per instance; after a successful read, later
            // calls reuse DnBfQaMXX and skip the card.
            if (DnBfQaMXX == null || xHkpcJMmg == null)
            {
                try
                {
                    string statoUtente = utenteCorrente == null ? "null" : "valorizzato";
                    this.LogDebug("InitializeToscanaComponents - utenteCorrente: " + statoUtente, null, "");
                    this.LogDebug("InitializeToscanaComponents - codice fiscale: " + utenteCorrente.CodiceFiscale, null, "");

                    DnBfQaMXX = new CardData();

                    // Initialize the connection with the user card
                    xHkpcJMmg = oVKEfkmNq.GetCertificate(utenteCorrente.CodiceFiscale, false, ref DnBfQaMXX);
                }
                catch (Exception ex)
                {
                    this.LogError("Errore in InitializeToscanaComponents", ex, "");
                    throw;
                }
                // A null certificate with no exception becomes a DematException; since xHkpcJMmg
                // stays null, the next call tries the card again.
                if (xHkpcJMmg == null)
                {
                    throw new DematException("InitializeToscanaComponents", "Impossibile ottenere il certificato");
                }
            }

            return true;
        }

        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // The out parameters are assigned here first, and each branch method assigns them
            // again through its own out arguments.
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            if (find_nonSsn())
                return SendDematPrescriptionNSSN(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
            else
                return SendDematPrescriptionSSN(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
            
        }
    }
}
