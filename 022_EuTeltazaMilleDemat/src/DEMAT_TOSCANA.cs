/*
 * Adapts the shared dematerialized-prescription flow to the Toscana region by overriding the base
 * hooks. Init first clears dated attachment files from a shared directory and records the
 * program's file version. GetXmlExternalPrescription reads the middleware CDA, checks the
 * PlanOfCare section for content and saves a copy to the temp folder. It then transforms the CDA
 * with an embedded stylesheet and stamps a fresh GUID and the current user's fiscal code into the
 * result. Cancellations pass through unchanged, and BuildRegionalDocument nests a prescription CDA
 * inside a fixed cancellation template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eu.Teltaza.MilleCommons.Utility;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.Properties;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;
using System.Text;
 
namespace Eu.Teltaza.MilleDemat
{
	public partial class DEMAT_TOSCANA  : DEMAT_BASE
	{
		
		public const string ID = "TOSCANA";
		
		private X509Certificate _crt = null;
		private string versione = null;
		
		public override void Init(string projectId, Dictionary<string, Object> sessionParameters)
		{
		    base.Init(projectId, sessionParameters);
		    // This is assigned after base.Init, so it overrides whatever the base initialization
		    // put in this field.
		    asyncNorvatecQueueManagment = true;

            // cancella i vecchi allegati salvati
            try
            {
                // Only files whose names contain the date of exactly two years ago, as yyyyMMdd,
                // match. Older dates are never matched again, so files from a day on which Init
                // did not run stay on the share.
                DateTime dt = DateTime.Now.AddYears(-2);
                string directory = "\\\\SRV-DB2\\Modello_1_2\\RicettaFile\\";
                string pattern = "*" + dt.ToString("yyyyMMdd") + "*";
                // An unreachable directory or a locked file throws out of the loop. Any remaining
                // matches are left, and the error is logged without stopping Init.
                foreach (string f in Directory.GetFiles(directory, pattern))
                    File.Delete(f);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, null, "");
            }

            try
		    {
		        // The relative file name is resolved against the process's current directory. A
		        // missing file throws, and the catch below falls back to the error text.
		        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo("DLLProvaSingola.dll");

		        versione = fvi.FileMajorPart + "." + fvi.FileMinorPart + "." + fvi.FileBuildPart + "." + fvi.FilePrivatePart;
		    }
		    catch(Exception ex)
		    {
		        LogError(ex.Message, null, "");
		        versione = "Errore nel reperimento della versione del programma";
		    }
		    
		}
		
		protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
		{
		    
    		notifyMessage = string.Empty;
		    internalMessage = string.Empty;
		    
		    // The IUP code is "02" when find_nonSsn reports true and "01" otherwise. Both messages
		    // are always returned empty.
		    if (find_nonSsn())
		        return "02";
		    
		    return "01";
		    
		}
		
		public override System.Type GetXslForMemo(string prescriptionType)
		{
			// The prescriptionType argument is ignored, so every prescription type gets the same
			// memo stylesheet.
			return MilleUtils.GetXsl("DEMAT_TOSCANA_to_PROMEMORIA");
		}
		
		protected override string GetXmlExternalPrescription(string xmlMwPrescriptionPre, out string notifyMessage, out string internalMessage)
		{
			LogDebug(xmlMwPrescriptionPre);
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlMwPrescriptionPre);
			
			// pdfNode is the text element of the PlanOfCare section. scannerNode is an img element
			// inside that same text, and it may exist even when the text is empty.
			XmlNode pdfNode = xmlDoc.SelectSingleNode("/CDA/component/structuredBody/component/section[code/@code=\"PlanOfCare\"]/text");
			XmlNode scannerNode = xmlDoc.SelectSingleNode("/CDA/component/structuredBody/component/section[code/@code=\"PlanOfCare\"]/text/img");
			
			// A missing text element is reported as "02" in both messages, and an empty string is
			// returned instead of a document.
			if(pdfNode == null)
			{
			    LogError("pdf non presente");
			    notifyMessage = "02";
			    internalMessage = notifyMessage;
				return string.Empty;
			}
			
			// This lookup sits outside the try. A CDA without an id extension throws here before
			// anything is logged or saved.
			string nome = xmlDoc.SelectSingleNode("/CDA/id/@extension").InnerText;
			//usare sempre la tmp del server di Automaton
			string tmpDirectory = Path.GetTempPath();
			string fileName = "Allegato_PrescrizionePdf_" + nome + ".pdf";
			string pdfFilePath = Path.Combine(tmpDirectory, fileName);
            
            try
            {
    		    string pdf = pdfNode.InnerText;
    		    string img = null;
    		    if (scannerNode != null)
    		    {
    		        // An img element without a src attribute makes the indexer return null. The
    		        // resulting exception is logged and rethrown by the catch below.
    		        img = scannerNode.Attributes["src"].Value;
    		    }
    		    
    		    // The text and the image source must not both be empty. Either one alone is enough
    		    // to continue.
    		    if (string.IsNullOrEmpty(pdf) && string.IsNullOrEmpty(img))
    		    {
    	    	    LogError("pdf e img non presenti");
    			    notifyMessage = "02";
    			    internalMessage = notifyMessage;
    				return string.Empty;
    		    }
    		    
    		    // The whole input document is written under the .pdf name. A later call for the
    		    // same id overwrites the earlier file.
    		    xmlDoc.Save(pdfFilePath);
    		    
                // Invalid characters are stripped only from the string sent to the transform. The
                // copy saved above keeps the original text.
                xmlMwPrescriptionPre = MilleUtils.RemoveXmlInvalidChar(xmlMwPrescriptionPre);
    			System.Type xslTosc = MilleUtils.GetXsl("DEMAT_TOSCANA/DEMAT_TOSCANA.2.10.fromXmlMwPrescriptionPre.xsl");
                XmlDocument pre = new XmlDocument();
                // The resolver is built over the project's resource manager and passed to the
                // transform together with the stylesheet.
                XmlEmbeddedResourcesResolver resolver = new XmlEmbeddedResourcesResolver(Properties.Resources.ResourceManager);
                pre.LoadXml(MilleUtils.TransformXml(xmlMwPrescriptionPre, xslTosc, resolver));
                // The transformed output uses the urn:hl7-org:v3 default namespace. XPath needs an
                // explicit prefix for it, so every query below uses cda:.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(pre.NameTable);
                nsmgr.AddNamespace("cda", "urn:hl7-org:v3");
                nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                nsmgr.AddNamespace("toscana", "http://www.regione.toscana.it/DematerializzazioneRicetta");

                XmlAttribute attidAtribute;
                XmlAttribute attsetIdAtribute;
                // The extra component carrying the image reference is added only when an img
                // source exists and IsCodiceFiscale accepts the section text.
                if (!string.IsNullOrEmpty(img) && IsCodiceFiscale(pdf))
                {
                    XmlNode linkNode = pre.SelectSingleNode("/cda:CDA/cda:component/cda:structuredBody/cda:component/cda:section[cda:code/@code=\"394802001\"]", nsmgr);
                    XmlNode componentNode = pre.SelectSingleNode("/cda:CDA/cda:component/cda:structuredBody/cda:component", nsmgr);

                    XmlElement newNode = pre.CreateElement("cda", "component", "urn:hl7-org:v3");
                    // The new component is placed right after the component that holds the
                    // 394802001 section. A missing section leaves linkNode null, and the
                    // failure goes to the catch below and is rethrown.
                    linkNode.ParentNode.ParentNode.InsertAfter(newNode, linkNode.ParentNode);

                    // Both attributes are created without a namespace, so they serialize as plain
                    // typeCode and externalRef on the new cda:component element.
                    XmlAttribute newAttribute1 = pre.CreateAttribute("typeCode");
                    newAttribute1.Value = "COMP";
                    newNode.Attributes.Append(newAttribute1);
                    XmlAttribute newAttribute2 = pre.CreateAttribute("externalRef");
                    newAttribute2.Value = img;
                    newNode.Attributes.Append(newAttribute2);
                }

                // One GUID serves both id and setId, so the two extensions are always equal.
                // SetNamedItem replaces any existing extension attribute on each element.
                Guid id = Guid.NewGuid();
                attidAtribute = pre.CreateAttribute("extension");
                attidAtribute.Value = id.ToString();
                attsetIdAtribute = pre.CreateAttribute("extension");
                attsetIdAtribute.Value = id.ToString();

                pre.SelectSingleNode("/cda:CDA/cda:id", nsmgr).Attributes.SetNamedItem(attidAtribute);
                pre.SelectSingleNode("/cda:CDA/cda:setId", nsmgr).Attributes.SetNamedItem(attsetIdAtribute);
                // This requires the transformed output to already carry an extension attribute on
                // the commissioner author id. Otherwise the indexer yields null and the assignment
                // throws.
                pre.SelectSingleNode("/cda:CDA/cda:author/cda:authorChoice/cda:commissionerAuthor/cda:id", nsmgr).Attributes["extension"].Value = utenteCorrente.CodiceFiscale;

                notifyMessage = string.Empty;
    			internalMessage = string.Empty;
                
 				return pre.InnerXml;
    			
            }
            catch (Exception ex) 
            {
                LogError(ex.Message);
                // Any failure after the temp save reaches here, is logged by message only and then
                // propagates to the caller. The early "02" returns inside the try never get here.
                throw ex;
            }
		}
        public static bool IsCodiceFiscale(string codice)
        {
            if (string.IsNullOrWhiteSpace(codice) || codice.Length != 16)
                return false;

            return System.Text.RegularExpressions.Regex.IsMatch(codice, @"^[A-Z]{6}[0-9]{2}[ABCDEHLMPRST]{1}[0-9]{2}[A-Z0-9]{4}$");
        }

        private string Base64AndCantiereFilter(string s)
        {
            // Backslashes are doubled first, e.g. a\b becomes a\\b. Each double quote then becomes
            // the literal text u0022.
            s = s.Replace("\\", "\\\\");
            s = s.Replace("\"", "u0022");
            return s;
        }

        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
		{
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // A cancellation needs no regional conversion: the input XML is returned as is, with
            // empty messages.
            return xmlMwCancellation;
        }

        /// <summary>
        /// Builds a cancellation CDA from a fixed literal template whose ids, codes and dates are
        /// not taken from the input. notifyMessage returns the prescription's id extension, and
        /// pdfFileName is not read.
        /// </summary>
        private string BuildRegionalDocument(string xmlMwPrescriptionPre, string pdfFileName, out string notifyMessage)
        {
            notifyMessage = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.AppendLine("<CDA xmlns:ns10=\"http://www.w3.org/1999/XSL/Transform\" xmlns:ns9=\"http://www.georchestra.org/ogc\" xmlns:ns12=\"http://www.opengis.net/wms\" xmlns:ns11=\"http://schemas.opengis.net/tms/1.0.0\" xmlns:ns2=\"http://axis.apache.org/driver/axis\" xmlns:ns1=\"http://axis.apache.org/driver/axis/Handler\" xmlns:nsku=\"http://www.w3.org/Math/MathML\" xmlns=\"urn:hl7-org:v3\" xmlns:ns7=\"http://localhost:9080\" xmlns:ns3=\"http://localhost:9080/sicurezza\" xmlns:ns13=\"http://www.opengis.net/wmts/1.0\" xmlns:ns4=\"http://localhost:9080/utenti\" xmlns:ns19=\"http://schemas.microsoft.com/2003/10/Serialization/\" xmlns:ns6=\"http://bean.appoggio.sicurezza.siarc.it/xsd\" xmlns:ns5=\"http://servizio.sicurezza.siarc.it\" xmlns:ns18=\"http://www.w3.org/TR/html4/loose.dtd\" xmlns:ns14=\"http://sicurezza.appoggio.service.siarc.it/xsd\" xmlns:ns8=\"http://bean.sicurezza.appoggio.sicurezza.siarc.it/xsd\" xmlns:ns16=\"http://www.w3.org/1999/xhtml\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:ns15=\"http://www.w3.org/2001/XMLSchema\" xmlns:ns17=\"http://www.w3.org/1999/XSL/Format\" xmlns:ns20=\"http://www.regione.toscana.it/DematerializzazioneRicetta\">");
            sb.AppendLine("    <id extension=\"123\" root=\"MOH-1-5-5-4-21465715\" />");
            sb.AppendLine("    <effectiveTime value=\"20151001\" />");
            sb.AppendLine("    <setId extension=\"123\" root=\"MOH-1-5-5-4-21465715\" />");
            sb.AppendLine("    <component>");
            sb.AppendLine("        <structuredBody>");
            sb.AppendLine("            <component>");
            sb.AppendLine("                <section>");
            sb.AppendLine("                    <code code=\"SSCBCP\" codeSystem=\"MOH-1_3_6_1_4_1_12559_11_2\" displayName=\"Ricetta medica cancellazione\" xsi:schemaLocation=\"http://schemas.microsoft.com/2003/10/Serialization/\" />");
            sb.AppendLine("                    <entry>");
            sb.AppendLine("                        <observation classCode=\"OBS\" moodCode=\"EVN\">");
            sb.AppendLine("                            <code code=\"1\" codeSystem=\"MOH-1-5-5-4-21465715\" displayName=\"Azione annulla DBCP\" />");
            sb.AppendLine("                            <author>");
            sb.AppendLine("                                <signer id=\"1\">");
            sb.AppendLine("                                    <code code=\"15000-6-1158-1\" codeSystem=\"MOH-1-5-5-4-21465715\" />");
            sb.AppendLine("                                </signer>");
            sb.AppendLine("                            </author>");
            sb.AppendLine("                            <location typeCode=\"LOC\">");
            sb.AppendLine("                                <healthCareFacility classCode=\"SDLOC\">");
            sb.AppendLine("                                    <id extension=\"12345678ABCDEFGHIJ\" root=\"MOH-1-5-5-4-21465715\" />");
            sb.AppendLine("                                    <code code=\"120_\" codeSystem=\"MOH-1_3_6_1_4_1_12559_11_12\" displayName=\"Indirizzo delle aree della ASL o ASM\" />");
            sb.AppendLine("                                </healthCareFacility>");
            sb.AppendLine("                            </location>");
            sb.AppendLine("                            <entryRelationship typeCode=\"DRIV\">");
            sb.AppendLine("                                <supply classCode=\"SPLY\" moodCode=\"INT\">");
            sb.AppendLine("                                    <id extension=\"3245445\" root=\"MOH-1-5-5-4-21465715\" />");
            sb.AppendLine("                                </supply>");
            sb.AppendLine("                            </entryRelationship>");
            sb.AppendLine("                            <entryRelationship typeCode=\"RSON\">");
            sb.AppendLine("                               <observation classCode=\"OBS\" moodCode=\"EVN\">");
            sb.AppendLine("                                     <code displayName=\"Motivo Annullamento\" codeSystemName=\"MOH-1-5-5-4-21465715\" code=\"35\" />");
            sb.AppendLine("                                     <value code=\"C\" displayName=\"Altro\" codeSystemName=\"MOH-1-5-5-4-21465715\" codeSystem=\"MOH-1-5-5-4-21465715\" xsi:type=\"CD\" />");
            sb.AppendLine("                               </observation>");
            sb.AppendLine("                            </entryRelationship>");
            sb.AppendLine("                        </observation>");
            sb.AppendLine("                    </entry>");
            sb.AppendLine("                </section>");
            sb.AppendLine("            </component>");
            sb.AppendLine("        </structuredBody>");
            sb.AppendLine("    </component>");
            sb.AppendLine("</CDA>");

            XmlDocument dom = new XmlDocument();
            dom.LoadXml(sb.ToString());
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(dom.NameTable);
            nsmgr.AddNamespace("hl7", "urn:hl7-org:v3");
            nsmgr.AddNamespace("ric", "http://www.regione.toscana.it/DematerializzazioneRicetta");
            nsmgr.AddNamespace("ns18", "http://www.w3.org/TR/html4/loose.dtd");
            nsmgr.AddNamespace("ns14", "http://sicurezza.appoggio.service.siarc.it/xsd");
            nsmgr.AddNamespace("ns15", "http://www.w3.org/2001/XMLSchema");
            // The hl7 prefix maps to the template's default namespace, so this selects the single
            // section element of the template.
            XPathNavigator toInsert = dom.CreateNavigator().SelectSingleNode("/hl7:CDA/hl7:component/hl7:structuredBody/hl7:component/hl7:section", nsmgr);

            XmlDocument ricetta = new XmlDocument();
            ricetta.LoadXml(xmlMwPrescriptionPre);
            // The input must have its root CDA in urn:hl7-org:v3 with an id carrying extension.
            // Otherwise SelectSingleNode or the indexer yields null and this line throws.
            notifyMessage = ricetta.SelectSingleNode("/hl7:CDA/hl7:id", nsmgr).Attributes["extension"].Value;
            XPathNavigator prov = ricetta.CreateNavigator();
            prov = prov.SelectSingleNode("/hl7:CDA", nsmgr);
            // Appending a navigator from another document inserts a copy of the whole prescription
            // CDA subtree as the last child of the section, after the template's entry.
            toInsert.AppendChild(prov);
            // The document's InnerXml includes the XML declaration that LoadXml kept from the
            // template's first line.
            string notXslDdocument = dom.InnerXml;
            LogDebug(notXslDdocument);
            return notXslDdocument;
		}
	}
}
