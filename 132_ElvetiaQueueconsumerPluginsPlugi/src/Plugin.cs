/*
 * Moves queue entries for prescription documents through a two-stage send: PrepareSend shapes the
 * row and its parameters, then SendDocument hands the row to the base consumer and acts on the
 * status it leaves. When json_request is "false", the legacy print path builds a printable
 * document from a base64 JSON request via two XSL transforms and barcode fields. Otherwise the
 * patient named in request_xml is checked against the stored patient, and after a successful
 * non-legacy send the XML is attached to the patient as a temporary file. Rows that fail or finish
 * are set to status "7" and saved through QueueConsumerDao on the plugin's Connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Elvetia.Queue.Consumer;
using Utility;

namespace Elvetia.Queueconsumer.Plugins.Plugin_X1V1_GARROVO_FSE
{
    /// <summary>
    /// Overrides the X1V1 base hooks. Both hooks read their switches from the same parameter
    /// dictionary, and PrepareSend writes "true" into its legacy entry when json_request is
    /// "false".
    /// </summary>
    public class Plugin : PluginBaseX1V1
    {
        #region Private Members

        /// <summary>
        /// One log4net logger shared by all instances; errors in both send stages are logged here
        /// before the row status is changed or the exception is rethrown.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(Plugin));
        /// <summary>
        /// Not read or written by any member shown here.
        /// </summary>
        private string _mail_to_notify;
        private string _subject;
        /// <summary>
        /// Rebuilt on every checkTsCode call from the current Connection, so it never carries a
        /// stale connection between rows.
        /// </summary>
        private IPatientAdapter<Beans.IPaziente> _patientAdapter;

        #endregion


        #region public Methods

        /// <summary>
        /// Sets the identifiers before base.SetUserMessages runs, because that call takes projectId
        /// as its argument.
        /// </summary>
        public Plugin()
        {
            projectId = "1802932358";
            regionCode = "919140854";
            // Stored as 30 * 1000, i.e. 30000.
            this._short_interval_check_queue = 30 * 1000;
            _x1v1.Init("1802932358", regionCode);
            base.SetUserMessages(projectId);
        }

        /// <summary>
        /// Returns the same literal the constructor assigns to projectId and passes to Init; the
        /// two must be kept in step.
        /// </summary>
        protected override string GetProjectId()
        {
            return "1802932358";
        }


        /// <summary>
        /// Returns the value named t under key o when it converts to a non-empty string, and the
        /// fallback u otherwise. A missing value makes ToString throw on null, so the catch writes
        /// an empty string under t and u is returned. A value that exists but is empty returns u
        /// and writes nothing.
        /// </summary>
        private String GetRegistryValue(Microsoft.Win32.RegistryKey o, String t, String u)
        {
            try
            {
                string x = o.GetValue(t).ToString();
                if (!String.IsNullOrEmpty(x))
                    return x;
            }
            catch (Exception)
            {
                // After this write, later reads find an empty string and take the non-throwing
                // path to u.
                o.SetValue(t, ""); //in caso di KeyNotFound se faccio la getValue
            }
            return u;
        }
        
        /// <summary>
        /// Runs the legacy branch or the patient check, then base.SendDocument, then
        /// post-processing driven by row.Status. Status "0" means sent, "1" means an error whose
        /// text is in Response, and "7" is what this method writes to end processing of the row.
        /// </summary>
        protected override void SendDocument(QueueEntry row,
            System.Collections.Generic.Dictionary<string, QueueParameter> parametri)
        {
            string legacy = parametri.GetParameter("legacy");

            string external_code = parametri.GetParameter("external_code");

            string jsonRequest = parametri.GetParameter("json_request");


            // Legacy branch. info_prescription is rewritten, e.g. "1234-5" becomes "Ricetta N.
            // 1234". A value with no dash is prefixed unchanged.
            if (jsonRequest == "false")
            {
                var value = parametri.GetParameter("info_prescription");
                if (value.Contains("-"))
                {
                    value = value.Split('-')[0];
                }

                parametri.AddParameter("info_prescription", "Ricetta N. " + value);
            }
            else
            {
                // json_request is replaced by "info" and the parameters are re-encoded into
                // DataSend before the send, so the outgoing data carries "info" and not the
                // incoming value.
                jsonRequest = "info";
                parametri.AddParameter("json_request", jsonRequest);

                row.DataSend = parametri.EncodeParameters();

                // Verifica corrispondenza dati assistiti
                string tsCode, cf;
                Beans.IPaziente mwpatient;
                // The out values are empty strings when request_xml has no matching address lines.
                // An empty tsCode or cf then fails the comparison below unless the stored
                // patient's value is also empty.
                checkTsCode(parametri, external_code, out tsCode, out cf, out mwpatient);

                try
                {
                    // A patient with no "TS" external identifier, or a null patient, throws here.
                    // That lands in the catch and the row gets the "Errore in verifica" response
                    // and not the mismatch response.
                    if (!mwpatient.IdentificativoEsterno["TS"].Equals(tsCode) || !mwpatient.CodiceFiscale.Equals(cf))
                    {
                        row.Data = string.Empty;
                        row.Status = "7";
                        row.Response = "Codice fiscale o codice fiscale errati";

                        using (MilleBridge.Queue.QueueConsumerDao dao = new MilleBridge.Queue.QueueConsumerDao(this.Connection))
                        {
                            dao.Update(row);
                        }

                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure ends the row at status "7" with the exception message appended
                    // to the response. The inner catch only logs when saving the row fails, so the
                    // method still returns without sending.
                    _log.Error(ex);

                    try
                    {
                        row.Data = string.Empty;
                        row.Status = "7";
                        row.Response = "Errore in verifica dati assistito:" + ex.Message;

                        using (MilleBridge.Queue.QueueConsumerDao dao = new MilleBridge.Queue.QueueConsumerDao(this.Connection))
                        {
                            dao.Update(row);
                        }
                    }
                    catch (Exception exx)
                    {
                        _log.Error(exx);
                    }
                    return;       
                }
            }

            // The legacy flag used below is the value read at entry. AddParameter calls above do
            // not change that local.
            base.SendDocument(row, parametri);

            // The attachment is written only for a successful non-legacy send. Failures are logged
            // and do not change the status set next.
            if (row.Status == "0" && legacy != "true")
            {
                try
                {
                    string filename = GetTempFilePath(".xml");

                    // Necessario per generare file con codifica UTF-8 dall'encoding impostato di default da C# .NET
                    string xmlStr = row.Data;
                    // Falls back to the binary blob decoded as UTF-8 when Data is null or empty.
                    if (string.IsNullOrEmpty(xmlStr))
                    {
                        byte[] blob = row.Blob;
                        xmlStr = Encoding.GetEncoding("utf-8").GetString(blob);
                    }

                    // Writes the text as UTF-8 whatever the platform default encoding is, as the
                    // comment above requires.
                    File.WriteAllText(filename, xmlStr, Encoding.GetEncoding("UTF-8"));
                    
                    // Attaches the file to the patient identified by external_code with the
                    // current time. The file is only needed for this call and is removed after it.
                    Elvetia.Millewin.Contract.Globals.Millewin.InserisciCertificatoConAllegato(external_code, "Ticket", "Ricetta Specialistica", "Ricetta su Azienda Esempio", filename, DateTime.Now, null, null, null);
                    
                    File.Delete(filename);
                    
                }
                catch (Exception ex)
                {
                    _log.Error(this, ex);
                }
            }

            // A failed send is only logged. The row keeps status "1" and is not saved again here.
            if (row.Status == "1")
            {
                _log.Error(row.Response);
            }

            // Runs after the attachment attempt whether or not it succeeded, so every successful
            // non-legacy row ends at "7".
            if (row.Status == "0" && legacy != "true")
            {
                row.Status = "7";
                using (MilleBridge.Queue.QueueConsumerDao dao = new MilleBridge.Queue.QueueConsumerDao(this.Connection))
                {
                    dao.Update(row);
                }
            }
        }

        /// <summary>
        /// Reads the TS patient code and the tax code from request_xml and loads the stored patient
        /// for ext_code. request_xml must be well-formed XML or LoadXml throws to the caller.
        /// </summary>
        private void checkTsCode(Dictionary<string, QueueParameter> parametri, string ext_code, out string tsCode, out string cf,
            out Beans.IPaziente mwpatient)
        {
            string extId = "TS_PATIENT_CODE";
            string cfGoogle = parametri.GetParameter("request_xml");
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(cfGoogle);
            System.Xml.XmlNamespaceManager xmlnsManager = new System.Xml.XmlNamespaceManager(doc.NameTable);
            xmlnsManager.AddNamespace("gs1", "urn:ihe:iti:xdw:2011");
            xmlnsManager.AddNamespace("ns2", "urn:hl7-org:v3");
            // The path starts from the root element's qualified name, so it matches only address
            // lines under recipients/intendedRecipient of the root element itself.
            string path = doc.DocumentElement.Name + "/" +
                          "gs1:recipients/gs1:intendedRecipient/gs1:addr/ns2:streetAddressLine/text()";
                          
            // Takes the address line that begins with "TS_PATIENT_CODE".
            string tsCodeRaw = Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetValue(doc, xmlnsManager, path + "[starts-with(.,'" + extId + "')]");
            tsCode = string.Empty;
            if (!string.IsNullOrEmpty(tsCodeRaw))
            {
                var tsCodeTemp = tsCodeRaw.Split('^');
                tsCode = tsCodeTemp[0];
                // Keeps the part before the first '^' and removes every "TS_PATIENT_CODE=" and
                // "T=", e.g. "TS_PATIENT_CODE=T=123^X" gives "123".
                tsCode = tsCode.Replace(extId + "=", string.Empty).Replace("T=", string.Empty);
            }

            string codiceFiscaleRaw = Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetValue(doc, xmlnsManager, path + "[starts-with(.,'TaxID')]");
            cf = string.Empty;
            if (!string.IsNullOrEmpty(codiceFiscaleRaw))
            {
                // Needs at least one '|' in the line, or the [1] index throws. For
                // "TaxID=x|NI$ABC123^^" the second part "NI$ABC123^^" is cut at '^' to
                // "NI$ABC123", and "NI$" is then removed, giving "ABC123".
                var cfTemp = codiceFiscaleRaw.Split('|')[1].Split('^');
                cf = cfTemp[0];
                cf = cf.Replace("TaxID=", string.Empty).Replace("NI$", string.Empty);
            }

            // ext_code is passed through IdMwPatient, and its IdStr form is used as the lookup
            // key.
            _patientAdapter = new PazienteAdapter(this.Connection);
            mwpatient = _patientAdapter.GetPatientFromId(new Beans.IdMwPatient(ext_code).IdStr);
        }

        /// <summary>
        /// Each call gives a new name in the system temp folder, e.g. "&lt;temp&gt;/&lt;new
        /// guid&gt;.xml", so concurrent rows do not share a file.
        /// </summary>
        private static string GetTempFilePath(string extension)
        {
            string baseDir = System.IO.Path.GetTempPath();
            string file_name = Guid.NewGuid().ToString() + extension;
            return System.IO.Path.Combine(baseDir, file_name);
        }

        /// <summary>
        /// Returns false and saves the row at status "7" when preparation fails. Exceptions are
        /// logged and rethrown with the row unchanged by this method.
        /// </summary>
        protected override bool PrepareSend(QueueEntry row,
            System.Collections.Generic.Dictionary<string, QueueParameter> parametri)
        {
            try
            {
                string legacy = parametri.GetParameter("legacy");
                string jsonRequest = parametri.GetParameter("json_request");
                // parametri must already contain a "legacy" entry, or this indexer throws
                // KeyNotFoundException.
                if (jsonRequest == "false")
                {
                    legacy = "true";
                    parametri["legacy"].Value = "true";
                }

                // Non-legacy Data that does not start with '<' is taken as base64 and replaced by
                // its UTF-8 text. Data that is not valid base64 makes FromBase64String throw.
                if (!row.Data.StartsWith("<") && legacy != "true")
                {
                    byte[] blob = System.Convert.FromBase64String(row.Data);
                    string xmlStr = Encoding.GetEncoding("utf-8").GetString(blob);
                    row.Data = xmlStr;
                }

                if (legacy == "true")
                {
                    // The return value is not used. The call only runs for its effect, with the
                    // row's CertificateName.
                    Elvetia.Millewin.Contract.Globals.Millewin.GetIdPrivatoMedTrackPaziente("9140182754",
                        row.CertificateName);
                }

                
                
                // The base preparation always runs. The legacy block below only adds work when it
                // succeeds.
                bool result = base.PrepareSend(row, parametri);

                if (legacy == "true")
                {
                    if (result)
                    {
                        var strXmlForPrint = string.Empty;
                        // json_request "false" builds the print source here. Any other value takes
                        // the ready-made documents_to_print parameter.
                        if (jsonRequest == "false")
                        {
                            var codUoErogatrice = parametri.GetParameter("codice_uo_erogatrice");
                            var codStrutturaErogatrice =
                                parametri.GetParameter("codice_struttura_erogatrice");
                            
                            var IdUser =
                                new Beans.IdMwUser(parametri.GetParameter("id_user"));
                            var user = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(IdUser);
                            
                            // request_json is base64 of UTF-8 text, and the decoded text is the
                            // input to the first XSL transform in getTsCodeFrom.
                            var decodedRequest = Encoding.GetEncoding("utf-8")
                                .GetString(System.Convert.FromBase64String(parametri.GetParameter("request_json")));
                            var base64RiferimentoTs =
                                getTsCodeFrom(decodedRequest, codStrutturaErogatrice, codUoErogatrice,
                                    user.Cognome, user.Nome, "","","");
                            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(base64RiferimentoTs);
                            // The transformed XML is base64-encoded again so it fits the
                            // "mime;base64,data" form that GetPrintStream reads.
                            base64RiferimentoTs = System.Convert.ToBase64String(toEncodeAsBytes, 0, toEncodeAsBytes.Length);

                            // Builds an XML entry followed by an empty PDF entry, e.g.
                            // "application/xml;base64,PHg+,application/pdf;base64,".
                            strXmlForPrint = "application/xml;base64," + base64RiferimentoTs +
                                             ",application/pdf;base64,";
                        }
                        else
                        {
                            strXmlForPrint = parametri.GetParameter("documents_to_print");
                        }

                        // From here, success depends only on having something to print. An empty
                        // print source makes the row fail even though base preparation passed.
                        result = false;
                        if (!string.IsNullOrEmpty(strXmlForPrint))
                        {
                            var docToPrint = Utility.GenericUtils.GetPrintStream(strXmlForPrint);
                            var bytesStream = Utility.GenericUtils.base64Decode(docToPrint.Value);
                            // Any content type other than application/pdf is rendered to PDF
                            // through FOEngine, so the bytes stored below are always PDF output.
                            if (docToPrint.Key != "application/pdf")
                                bytesStream = (new ElveTia.Fo.FOEngine()).RenderToStream("application/pdf",
                                    bytesStream);

                            var Xml = System.Text.Encoding.GetEncoding("utf-8").GetString(bytesStream);

                            row.Data = Xml;
                            result = true;
                        }
                    }
                }

                // Covers a failed base preparation in both modes and an empty print source in
                // legacy mode.
                if (!result)
                {
                    row.Status = "7";
                    using (MilleBridge.Queue.QueueConsumerDao dao = new MilleBridge.Queue.QueueConsumerDao(this.Connection))
                    {
                        dao.Update(row);
                    }
                }

                return result;

            }
            catch (Exception ex)
            {
                _log.Error(this, ex);
                // Rethrows so the base consumer still sees the failure. The row status is not
                // changed on this path.
                throw;
            }
        }

        /// <summary>
        /// Removes characters that are invalid in XML before the transform, then loads the
        /// transform output into a new document. A subclass may override this to change how the
        /// prescription is converted.
        /// </summary>
        protected virtual System.Xml.XmlDocument GetXmlExternalPrescriptionForMemo(string xmlMwPrescription,
            Type xslForExternalPrescription)
        {
            xmlMwPrescription = Eu.Teltaza.MilleCommons.Utility.MilleUtils.RemoveXmlInvalidChar(xmlMwPrescription);

            System.Xml.XmlDocument xmlExternalPrescription = new System.Xml.XmlDocument();
            xmlExternalPrescription.LoadXml(Eu.Teltaza.MilleCommons.Utility.MilleUtils.TransformXml(xmlMwPrescription, xslForExternalPrescription, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Turns the decoded request into print XML. It first runs the modified stylesheet, then
        /// overwrites codes and appends facility, barcode, prescriber and ward elements, and
        /// finally runs the second stylesheet and returns its text.
        /// </summary>
        private string getTsCodeFrom(string
            strXmlDocSoleServizio, string codStrutturaErogatrice, string codUoErogatrice
            , string cognome, string nome, string ambulatorio, string idMemo, string reparto)
        {
            Type xslTipoCertificato = MilleUtils.GetXsl("SolwiEventToMemo.XSLTemplate.SampleEventPublishing_To_IPSantePrescriptionMemo.xslt");
            Type xslGetXml = MilleUtils.GetXsl("SolwiEventToMemo.XSLTemplate.SampleEventPublishing_To_IPSantePrescriptionMemo_Modified.xslt");
            // Both parts come from codUoErogatrice, which must have at least five characters, e.g.
            // "1234567" gives "12345" and "67".
            var codUoErogatriceTmp = codUoErogatrice.Substring(0, 5);
            var codStrutturaErogatriceTmp = codUoErogatrice.Substring(5);
            System.Xml.XmlDocument xmlDoc = GetXmlExternalPrescriptionForMemo(strXmlDocSoleServizio, xslGetXml);
            // The ns2 and urn1 prefixes of the paths below are the ones the stylesheet's output
            // declares on its root element.
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager.AddNamespace("ns2", xmlDoc.DocumentElement.GetNamespaceOfPrefix("ns2"));
            xmlnsManager.AddNamespace("urn1", xmlDoc.DocumentElement.GetNamespaceOfPrefix("urn1"));

            // Each replacement is skipped when its node is absent. repeatNumber receives the full
            // codUoErogatrice, not the five-character part.
            var node = xmlDoc.SelectSingleNode("//ns2:prescription/ns2:entry/ns2:supply/urn1:repeatNumber", xmlnsManager);
            if (node != null)
            {
                node.InnerText = codUoErogatrice;
            }

            node = xmlDoc.SelectSingleNode("//ns2:prescription/ns2:entry/ns2:supply/ns2:product/ns2:manufacturedProduct/urn1:playingEntity/urn1:code", xmlnsManager);
            if (node != null)
            {
                node.InnerText = codStrutturaErogatrice;
            }

            XmlNode codiceTessera = xmlDoc.CreateElement("urn1:healthCareFacilityCode");
            XmlNode codiceReparto = xmlDoc.CreateElement("urn1:healthCareFacilityDetailCode");
            XmlNode codiceTesseraBarCode = xmlDoc.CreateElement("urn1:healthCareFacilityEquipmentCode");
            XmlNode codiceRepartoBarCode = xmlDoc.CreateElement("urn1:healthCareFacilityEquipmentCodeDetail");
            XmlNode identifierRicetta = xmlDoc.CreateElement("urn1:identifier");
            XmlNode barCodeRicetta = xmlDoc.CreateElement("urn1:simpleIdentifier");
            XmlNode identifierNRE = xmlDoc.CreateElement("urn1:identifier2");
            XmlNode barCodeNRE = xmlDoc.CreateElement("urn1:simpleIdentifier2");

            // Pads with fixed prefix and suffix, e.g. "12345" gives "0001234599999", and "67"
            // gives "0006799991" for the ward.
            codiceTessera.InnerText = "000" + codUoErogatriceTmp + "99999";
            codiceReparto.InnerText = "000" + codStrutturaErogatriceTmp + "99991";
            codiceTesseraBarCode.InnerText = MilleUtils.Code128(codUoErogatriceTmp, MilleUtils.C128StartType.CodeSetA);
            // When the code set A output contains "Ã", the barcode is encoded again with code set
            // C. The same rule is used for every barcode below.
            if (codiceTesseraBarCode.InnerText.Contains("Ã"))
                codiceTesseraBarCode.InnerText = MilleUtils.Code128(codUoErogatriceTmp, MilleUtils.C128StartType.CodeSetC);
            codiceRepartoBarCode.InnerText = MilleUtils.Code128(codStrutturaErogatriceTmp, MilleUtils.C128StartType.CodeSetA);
            if (codiceRepartoBarCode.InnerText.Contains("Ã"))
                codiceRepartoBarCode.InnerText = MilleUtils.Code128(codStrutturaErogatriceTmp, MilleUtils.C128StartType.CodeSetC);

            node = xmlDoc.SelectSingleNode("//ns2:supplyRequest/urn1:identifier", xmlnsManager);
            if (node != null)
            {
                var strIdentifier = node.InnerText;
                identifierRicetta.InnerText = "TS-progr=" + strIdentifier + "|CL";
                barCodeRicetta.InnerText = MilleUtils.Code128(strIdentifier, MilleUtils.C128StartType.CodeSetA);
                if (barCodeRicetta.InnerText.Contains("Ã"))
                    barCodeRicetta.InnerText = MilleUtils.Code128(strIdentifier, MilleUtils.C128StartType.CodeSetC);
            }

            node = xmlDoc.SelectSingleNode("//ns2:supplyRequest/ns2:reason", xmlnsManager);
            // Falls back to supply/repeatNumber when reason is missing or empty. That node was
            // overwritten above, so the fallback NRE is codUoErogatrice.
            if (node == null || string.IsNullOrEmpty(node.InnerText))
            {
                node = xmlDoc.SelectSingleNode("//ns2:supply/urn1:repeatNumber", xmlnsManager);
            }

            if (node != null)
            {
                var strIdentifier = node.InnerText;
                identifierNRE.InnerText = "NRE=" + strIdentifier + "|CL";
                barCodeNRE.InnerText = MilleUtils.Code128(strIdentifier, MilleUtils.C128StartType.CodeSetA);
                if (barCodeNRE.InnerText.Contains("Ã"))
                    barCodeNRE.InnerText = MilleUtils.Code128(strIdentifier, MilleUtils.C128StartType.CodeSetC);
            }

            // Every element is appended to the first healthCareFacility node, which must exist or
            // these calls throw. The identifier and barcode elements are appended even when their
            // source nodes were missing and their text is still empty.
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(codiceTessera);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(codiceReparto);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(codiceTesseraBarCode);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(codiceRepartoBarCode);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(identifierRicetta);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(barCodeRicetta);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(identifierNRE);
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(barCodeNRE);
            XmlNode prescriptorCodiceFiscale = xmlDoc.CreateElement("urn1:prescriptorCodiceFiscale");
            // Holds surname and given name joined by '^', e.g. "Rossi^Mario".
            prescriptorCodiceFiscale.InnerText = cognome + "^" + nome;
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(prescriptorCodiceFiscale);

            var nodePrescriptorRelatedPartyFunctionRole = xmlDoc.CreateElement("urn1:prescriptorRelatedPartyFunctionRole");
            nodePrescriptorRelatedPartyFunctionRole.InnerText = "MMG";
            xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(nodePrescriptorRelatedPartyFunctionRole);

            // The user id element is added only when the registry value is non-empty.
            if (!String.IsNullOrEmpty(Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Utility.Tools.RegistryMwGateKey(), "UserId")))
            {
                XmlNode userIdXNode = xmlDoc.CreateElement("urn1:userId");
                userIdXNode.InnerText = Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Utility.Tools.RegistryMwGateKey(), "UserId");

                xmlDoc.SelectSingleNode("//urn1:healthCareFacility", xmlnsManager).AppendChild(userIdXNode);
            }

            
            // A trailing '|' is dropped so that Split does not yield an empty last entry. idMemo
            // is trimmed the same way.
            if (ambulatorio.EndsWith("|"))
            {
                ambulatorio = ambulatorio.Substring(0,ambulatorio.Length - 1);
            }

            if (idMemo.EndsWith("|"))
            {
                idMemo = idMemo.Substring(0,idMemo.Length - 1);
            }

            if (reparto.EndsWith("|"))
            {
                reparto = reparto.Substring(0,reparto.Length - 1);
            }
            
            var objRepartoId = ambulatorio.Split('|');
            var objRepartoDesc = reparto.Split('|');
            
            var nodeProducts = xmlDoc.SelectSingleNode("//ns2:prescription/ns2:entry/ns2:supply", xmlnsManager);
            var productCount = 0;
            // Products are counted from 1. A numeric ambulatorio entry n sends the reparto entry
            // at the same position to product n, e.g. ambulatorio "2|3" with reparto "A|B" gives
            // product 2 "A" and product 3 "B". With the empty strings passed by PrepareSend, no
            // entry parses and nothing is added.
            foreach (XmlNode product in nodeProducts.ChildNodes)
            {
                productCount++;
                var i = 0;
                while (i < objRepartoId.Length)
                {
                    int intValue;
                    // Non-numeric entries, and entries with no matching description, are skipped.
                    if (Int32.TryParse(objRepartoId[i], out intValue))
                    {
                        if (i < objRepartoDesc.Length)
                        {
                            var nodeDescrizioneReparto = xmlDoc.CreateElement("urn1:descrizioneReparto");
                            nodeDescrizioneReparto.InnerText = objRepartoDesc[i];
                            if (productCount == intValue)
                            {
                                product.AppendChild(nodeDescrizioneReparto);
                                break;
                            }
                        }
                    }

                    i++;
                }
                
            }

            // Writes both the intermediate and the final XML to the debug log before the text is
            // returned.
            var logManager = DAO.Millewin.ManagerProxy.getInstance().DebugLogManager;
            logManager.LogFile(xmlDoc.InnerXml, "PROVA_XML_TEMP", true);
            XmlDocument xmlDocXslTipoCertificato = new XmlDocument();
            xmlDocXslTipoCertificato.LoadXml(Eu.Teltaza.MilleCommons.Utility.MilleUtils.TransformXml(xmlDoc.InnerXml, xslTipoCertificato, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));
            var xmlReturned = xmlDocXslTipoCertificato.InnerXml;
            logManager.LogFile(xmlReturned, "PROVA_XML", true);
            return xmlReturned;
        }

        #endregion


        #region ISettings Members

        /// <summary>
        /// Changes the in-memory setting only. Save_LockService is needed to make it persist.
        /// </summary>
        public override void Set_LockService(bool lockService)
        {
            Elvetia.Queueconsumer.Plugins.Plugin_X1V1_GARROVO_FSE.Properties.Settings.Default.LockService = lockService;
        }

        public override bool Get_LockService()
        {
            return Elvetia.Queueconsumer.Plugins.Plugin_X1V1_GARROVO_FSE.Properties.Settings.Default.LockService;
        }

        /// <summary>
        /// Saves every user-scoped setting in this assembly's Settings, not only LockService.
        /// </summary>
        public override void Save_LockService()
        {
            Elvetia.Queueconsumer.Plugins.Plugin_X1V1_GARROVO_FSE.Properties.Settings.Default.Save();
        }

        #endregion


        #region Plugin Members

        /// <summary>
        /// Adds nothing to the base shutdown.
        /// </summary>
        public override void Stop()
        {
            //stop and deinit plugin
            base.Stop();
        }

        #endregion
    }
}
