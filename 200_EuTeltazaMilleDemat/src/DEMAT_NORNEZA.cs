/*
 * Builds the outgoing prescription and cancellation requests for a regional
 * electronic-prescription service, sends them, and maps the replies to the platform's status
 * values. GetXmlExternalPrescription adds a computed delivery style and regional parameters to the
 * middleware XML. It can also merge repeated services, then applies two XSL transforms.
 * SendDematPrescription posts the result through CallService, reduces the SOAP reply with
 * ProcessPrescriptionsResponseNEW and hands it to the white or SSN response parser. Cancellations
 * follow the same path through GetXmlExternalCancellation, SendDematCancellation and
 * ProcessCancellationResponse. The useNewPrintTemplate field is set while the prescription is
 * built and read later when merging, unwrapping and parsing, so the build step must run before
 * sending.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Constants;
using Eu.Teltaza.MilleCommons.SISS;
using Eu.Teltaza.MilleCommons.Utility;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.Text.RegularExpressions;

namespace Eu.Teltaza.MilleDemat
{
    public class DEMAT_NORNEZA : DEMAT_BASE
    {
        /// <summary>
        /// Set only when the processed reply contains a technical-error text, together with
        /// switching the dataset version to NIR and clearing the 2D barcode template parameter.
        /// </summary>
        private bool technicalErrorOccurred;
        /// <summary>
        /// Computed in GetXmlExternalPrescription from the PrintTemplate parameter. It picks the
        /// print XSL, the SOAP namespace for newlabel="true" replies and the status code handed to
        /// the SSN parser. Together with the SSN parameter, it also decides how repeated services
        /// are merged.
        /// </summary>
        private bool useNewPrintTemplate;

        /// <summary>
        /// Runs the base initialisation first, so the values set next are not overwritten by it.
        /// Connection errors are then handled only by waiting, and the asynchronous queue is
        /// switched on. Any exception is logged and rethrown, so a failed Init still reaches the
        /// caller.
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            try
            {
                base.Init(projectId, sessionParameters);
                this.projectChooseTypesOnConnectionError = AsyncQueueManagementChoiceType.onlyWaitingTime;
                this.asyncNorvatecQueueManagment = true;
            }
            catch (Exception e)
            {
                if (this.DelegateLogHelper != null) this.DelegateLogHelper.LogError("Exception occurred. Info: " + e.Message, null, "");
                throw e;
            }
        }

        /// <summary>
        /// Demat prescriptions go out without an IUP, which is why GetIupForDematPrescription
        /// returns only empty strings. RED prescriptions do require one.
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            return false;
        }

        protected override bool IsIupRequiredForRed()
        {
            return true;
        }

        /// <summary>
        /// A prescription timeout does not lead to a cancellation here.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return false;
        }

        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return true;
        }

        /// <summary>
        /// No login step and no per-prescription filter: every demat prescription passed in is
        /// accepted by IsThisDematPrescriptionAllowed.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }

        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre)
        {
            return true;
        }

        /// <summary>
        /// Returns empty strings for the IUP and both messages, because IsIupRequiredForDemat
        /// answers false.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = String.Empty;
            internalMessage = String.Empty;
            return String.Empty;
        }

        /// <summary>
        /// Produces the external request XML in two stages. First the middleware XML is enriched
        /// and run through the TRBR transform. Then characters outside XML 1.0 are removed, a root
        /// wrapper is chosen from Concesso_ssn, and the new or old print XSL is applied. The result
        /// is an empty string in three cases: the style resolves to NON DEFINITO, a step of the
        /// first stage throws (its text goes to internalMessage), or the final transform throws
        /// (logged only).
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = String.Empty;
            internalMessage = String.Empty;
            string xmlExternalPrescription = String.Empty;
            // Written unchanged into Impegnativa/DenErogato, so that field always carries "1".
            int lottiType = 1;

            try
            {
                // Impostazione del template di stampa
                var printTemplate = this.responseMetadata.RegionalParameters.GetParameter(ConstKeyParam.PrintTemplate);
                // Compares the lower-cased parameter with a fixed value. A missing or empty
                // parameter gives false, which selects the old print XSL, the "SRV" status code
                // and the older newlabel namespace.
                this.useNewPrintTemplate = (!String.IsNullOrEmpty(printTemplate)) && printTemplate.ToLower() == "pmNMaND4Iy8NpmApsnKqHj0af5AJys2yxiBV";

                // Same regional parameter map as above; the reads that follow all come from it.
                Dictionary<string, string> Parameters = this.responseMetadata.RegionalParameters;

                var root = MilleUtils.DocumentElement(xmlMwPrescription);
                // Default style, kept unless one of the branches below replaces it. It ends up in
                // Impegnativa/NuovoStileErog.
                var stileErogato = "EROGATO";
                var descStileErogato = MilleUtils.GetValue(xmlMwPrescription, root + "Impegnativa/stile_erog");
                int numRicUx = 0;
                // Counts DettagliImp occurrences in the unmodified XML; this count drives the NON
                // PUNTUALE loop. numRicUx is filled only in the AUTORIZZATO branch and stays 0
                // otherwise.
                var tracciato470 = MilleUtils.GetOccurrences(xmlMwPrescription, root + "DettagliImp");

                if (descStileErogato.Equals("AUTORIZZATO") || descStileErogato.Equals("AUTORIZZATO CORSIA PREFERENZIALE"))
                {
                    var xmlMwPrescriptionTemp = string.Empty;
                    var nuovoStileErogatoTemp = string.Empty;
                    // Adjacent DettagliImp elements get a ^^^ separator between them, and "|2"
                    // becomes "^2". This altered copy is used only to count and read details in
                    // this branch; the original XML is what continues to the output.
                    var xmlMwPrescriptionTwo = xmlMwPrescription.Replace("</DettagliImp><DettagliImp>", "</DettagliImp>^^^<DettagliImp>");
                    xmlMwPrescriptionTwo = xmlMwPrescriptionTwo.Replace("|2", "^2");
                    numRicUx = MilleUtils.GetOccurrences(xmlMwPrescriptionTwo, root + "DettagliImp");

                    // Stops at the first detail that has no tmp_massimo_cup and whose erogabile is
                    // not "1", downgrading the style to NON PUNTUALE. Example: detail 1 has a
                    // time, detail 2 has none and erogabile "0", so the style becomes NON PUNTUALE
                    // at i = 2.
                    for (int i = 1; i <= numRicUx; i++)
                    {
                        xmlMwPrescriptionTemp = MilleUtils.GetValue(xmlMwPrescriptionTwo, root + "DettagliImp" + i.ToString() + "/tmp_massimo_cup");
                        nuovoStileErogatoTemp = MilleUtils.GetValue(xmlMwPrescriptionTwo, root + "DettagliImp" + i.ToString() + "/nuovo_stile_erog");
                        var erogabileTemp = MilleUtils.GetValue(xmlMwPrescriptionTwo, root + "DettagliImp" + i.ToString() + "/erogabile");
                        
                        if (string.IsNullOrEmpty(xmlMwPrescriptionTemp) && erogabileTemp != "1")
                        {
                            DelegateLogHelper?.LogInfo("Il Tempo massimo per l'erogazione è superato. Segnaposto " + nuovoStileErogatoTemp + " cambio di stile in NON PUNTUALE", null, "");
                            stileErogato = "NON PUNTUALE";
                            break;
                        }
                    }
                }
                else if (descStileErogato.Equals("NON PUNTUALE"))
                {
                    try
                    {
                        // Visits every detail, and later details overwrite earlier results. A time
                        // whose first character is a digit gives AUTORIZZATO CORSIA PREFERENZIALE,
                        // an empty time gives AUTORIZZATO, and a time starting with any other
                        // character leaves the value alone. Example: times "5..." then "" end as
                        // AUTORIZZATO. Exceptions are swallowed, keeping the value reached so far.
                        for (int i = 1; i <= tracciato470; i++)
                        {
                            var tmpDataCode = MilleUtils.GetValue(xmlMwPrescription, root + "DettagliImp" + i.ToString() + "/tmp_massimo_cup");
                            if (!String.IsNullOrEmpty(tmpDataCode))
                            {
                                int time;
                                if (int.TryParse(tmpDataCode.Substring(0,1), out time)) {
                                    stileErogato = "AUTORIZZATO CORSIA PREFERENZIALE";
                                }
                            }
                            else
                            {
                                stileErogato = "AUTORIZZATO";
                            }
                        }
                    }
                    catch (Exception) { }     
                }

                // With no DettagliImp at all the style becomes NON DEFINITO, which later makes the
                // method return no request. Outside the AUTORIZZATO branch numRicUx is 0, so the
                // test then depends only on tracciato470.
                if (numRicUx == 0 && tracciato470 == 0)
                {
                    stileErogato = "NON DEFINITO";
                }

                // The original stile_erog is overwritten with a fixed value chosen by the dataset
                // version. The computed style is stored separately in NuovoStileErog below.
                if (responseMetadata.DataSetVersion.StartsWith("NIR"))
                {
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/stile_erog", "NON PUNTUALE");
                }
                else
                {
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/stile_erog", "NON DEFINITO");
                }

                string regData = Parameters.GetParameter(ConstKeyParamRegional.DateFormat);
                string dataGenMelsarix = Parameters.GetParameter(ConstKeyParamRegional.XmlExternalIupDataGenerazioneMELSARIX);
                string dataProt = Parameters.GetParameter(ConstKeyParamRegional.XmlExternalIupDataProtocollo);
                string regCodAislForDate = Parameters.GetParameter(ConstKeyParamRegional.XmlExternalIupCodiceAsl);
                string regProtocollo = Parameters.GetParameter(ConstKeyParamRegional.XmlExternalIupNumeroProtocollo);
                string dateProt = Parameters.GetParameter(ConstKeyParamRegional.XmlExternalIupDataProtocolloProva);
                string regAuthenticationCode = Parameters.GetParameter(ConstKeyParamRegional.UniqueIdentificationString);

                // Runs only when both parameters are non-blank. The internal id is built from the
                // cod_sistema value just written. Example: XmlExternalIupDataProtocolloProva "X1"
                // and UniqueIdentificationString "ABC" give cod_sistema "X1" and IDussjInterno
                // "P-ABC-X1".
                if (!String.IsNullOrWhiteSpace(dateProt) && !String.IsNullOrWhiteSpace(regAuthenticationCode))
                {
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/cod_sistema", dateProt);
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/data_sistema", regAuthenticationCode);
                    string protocollo = "P-" + regAuthenticationCode + "-" + MilleUtils.GetValue(xmlMwPrescription, root + "Impegnativa/cod_sistema");
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/IDussjInterno", protocollo);
                }

                // The protocol-date parameter is expected to hold at least five pipe-separated
                // parts. With fewer parts, the indexing below throws and the outer catch returns
                // no request, so the prescription is not sent.
                string[] regCodAislSplit = dataProt.Split('|');

                // Each regional value goes into the Impegnativa field named in its own call, which
                // is not always the field its variable name suggests. Check the call, not the
                // variable, before changing a mapping.
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/DataNecessitaForm", regData);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/DataGenDettImpegnativa", regCodAislForDate);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/DataProtocolloDettImpegnativa", dataGenMelsarix);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/CodAslErogazioneDett", dataProt.Contains("7").ToString());
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/CodSistemaDett", regCodAislSplit[0]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/CodAslErogazioneDettDist", regCodAislSplit[1]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/IdUnivoco", regCodAislSplit[2]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/CodBranca", regCodAislSplit[3]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/TipoDettImpegnativa", regCodAislSplit[4]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/DenErogato", lottiType.ToString());
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/NuovoStileErog", stileErogato);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, root + "Impegnativa/NumeroProtocollo", regProtocollo);

                // The TRBR transform runs before the NON DEFINITO check, so it also runs, and can
                // throw, for prescriptions that end up not being sent.
                var XslHandle2 = MilleUtils.GetXsl(MilleTransformValues.MilleToPolarisTRBR);
                xmlMwPrescription = MilleUtils.TransformXml(xmlMwPrescription, XslHandle2, new XmlUrlResolver());

                // Only output whose declaration is directly followed by an XdeIup2XML root goes
                // through duplicate merging and declaration removal. A parse failure inside that
                // call ends in the catch below.
                if(xmlMwPrescription.Contains(@"""?><XdeIup2XML"))
                    xmlMwPrescription = RemoveXdeIup2XmlProcessingIstruction(xmlMwPrescription);

                // NON DEFINITO switches the dataset version to NIR and returns nothing, so the
                // caller gets an empty request.
                if(stileErogato== "NON DEFINITO")
                {
                    responseMetadata.DataSetVersion = "NIR";
                    return String.Empty;
                }
            }
            catch (Exception ex)
            {
                // Any failure in enrichment, in splitting the protocol parameter or in the first
                // transform ends here. The exception text becomes internalMessage, notifyMessage
                // stays empty and no request is produced.
                internalMessage = ex.Message;
                return String.Empty;
            }

            // Removes every UTF-16 code unit outside the XML 1.0 ranges. Surrogate code units fall
            // outside them as well, so characters beyond the basic multilingual plane are dropped
            // too.
            xmlMwPrescription = System.Text.RegularExpressions.Regex.Replace(xmlMwPrescription, @"[^\u0009\u000A\u000D\u0020-\uD7FF\uE000-\uFFFD]", "");


            // Concesso_ssn equal to "false", ignoring case and surrounding spaces, selects the
            // other-regions wrapper; any other value uses impegnativa_cronica. This line is
            // outside any try, so a null Concesso_ssn throws to the caller.
            if(prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "false") {
                xmlMwPrescription = 
                    "<impegnativa_cronica_altreregioni versione=\"1.0\">" +
                    xmlMwPrescription + 
                    "</impegnativa_cronica_altreregioni>";
            }
            else {
                xmlMwPrescription =
                    "<impegnativa_cronica versione=\"1.0\">" +
                    xmlMwPrescription +
                    "</impegnativa_cronica>";
            }

            System.Type XslHandle;
            // The flag computed at the start of the method picks between the current and the old
            // Polaris XSL.
            if(this.useNewPrintTemplate) {
                XslHandle = MilleUtils.GetXsl(MilleTransformValues.MilleToPolaris);
            }
            else {
                XslHandle = MilleUtils.GetXsl(MilleTransformValues.MilleToPolarisOld);
            }

            try
            {
                // A failed final transform is only logged, and the empty initial value is returned
                // with both messages still empty.
                xmlExternalPrescription = MilleUtils.TransformXml(xmlMwPrescription, XslHandle, new XmlUrlResolver());
            }
            catch (Exception ex)
            {
                if (DelegateLogHelper != null) DelegateLogHelper.LogError(String.Format("Exception GetXmlExternalPrescription: {0}", ex.Message), null, "");
            }

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Parses the transformed XML and, when stile_erog is AUTORIZZATO, merges
        /// DettagliPrestazioni rows that share a cod_prest into the first such row. It returns
        /// InnerXml without the declaration. A malformed input throws from LoadXml, outside the
        /// try, into the caller's catch.
        /// </summary>
        private string RemoveXdeIup2XmlProcessingIstruction(string xmlMwPrescription)
        {
            System.Xml.XmlDocument doc = new XmlDocument();
            
            doc.LoadXml(xmlMwPrescription);
            string ret = doc.DocumentElement.Name;
            string regCheckStatotutario = responseMetadata.RegionalParameters.GetParameter(ConstKeyParamRegional.SSN);
            // True only when the SSN parameter is "true" in any case and the new print template is
            // active. When true, repeated rows whose combined cancelled quantity is non-zero stay
            // separate instead of being merged.
            bool regStatutario = ((!String.IsNullOrEmpty(regCheckStatotutario)) && regCheckStatotutario.ToLower() == "true");
            regStatutario = regStatutario && this.useNewPrintTemplate;

            if (MilleUtils.GetValue(doc, ret + "/Impegnativa/stile_erog").Equals("AUTORIZZATO"))
            {
                try
                {
                    Dictionary<string, string> dicDataCodes = new Dictionary<string, string>();
                    List<string> dataCodesToRemove = new List<string>();

                    // cod_prest and id_prest are read by position i. The quantities, and the
                    // stored first row, are addressed by putting an id_prest value in the path.
                    int nOccurrences = MilleUtils.GetOccurrences(doc, ret + "/DettagliImp/DettagliPrestazioni");

                    for (int i = 1; i <= nOccurrences; i++)
                    {
                        string currDataCode = MilleUtils.GetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + i.ToString() + "/cod_prest");
                        string currId = MilleUtils.GetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + i.ToString() + "/id_prest");
                        string currQuantity = MilleUtils.GetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + currId + "/qta_pres");
                        string currCancelledQuantity = MilleUtils.GetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + currId + "/qta_ann");


                        // For a repeated code, the cancelled quantities are summed only when both
                        // are present; otherwise quantity stays 0. If the sum is 0, or
                        // regStatutario is false, the repeat is queued for removal and its
                        // qta_pres is added to the first row's. Example: first row qta_pres 2,
                        // repeat qta_pres 3, no qta_ann gives quantity 0, so the first row gets 5
                        // and the repeat is removed. A non-numeric quantity throws into the catch
                        // below.
                        if (dicDataCodes.ContainsKey(currDataCode))
                        {
                            string prevQuantityStored = MilleUtils.GetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + dicDataCodes[currDataCode] + "/qta_ann");

                            int quantity = 0;
                            if (!String.IsNullOrEmpty(prevQuantityStored) && !String.IsNullOrEmpty(currCancelledQuantity))
                                quantity = Convert.ToInt32(prevQuantityStored) + Convert.ToInt32(currCancelledQuantity);

                            if (quantity == 0 || !regStatutario)
                            {
                                dataCodesToRemove.Add(currId);

                                int newQuantity = Convert.ToInt32(MilleUtils.GetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + dicDataCodes[currDataCode] + "/qta_pres")) + Convert.ToInt32(currQuantity);
                                
                                // aggiorno quantità del dataCode memorizzato

                                MilleUtils.SetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + dicDataCodes[currDataCode] + "/qta_pres", newQuantity.ToString());

                                if (!String.IsNullOrEmpty(prevQuantityStored) && !String.IsNullOrEmpty(currCancelledQuantity))
                                {
                                    MilleUtils.SetValue(doc, ret + "/DettagliImp/DettagliPrestazioni/" + dicDataCodes[currDataCode] + "/qta_ann", quantity.ToString());
                                }
                            }
                        }
                        else
                        {
                            // First sighting of a code records its id_prest; later rows with the
                            // same code merge into that row.
                            dicDataCodes.Add(currDataCode, currId);
                        }
                    }

                    // Elimino dal tracciato i dataCodes accorpati
                    foreach (string dc in dataCodesToRemove)
                    {
                        // Nodes are matched by id_prest text, the value queued for each merged
                        // duplicate; if none is found, n is null and the catch below ends the removals.
                        XmlNode n = doc.SelectSingleNode(ret + "/DettagliImp/DettagliPrestazioni[id_prest/text()[.= '" + dc + "']]");
                        // RemoveAll clears the node's children and attributes, and the node itself
                        // is then detached from its parent.
                        n.RemoveAll();
                        n.ParentNode.RemoveChild(n);
                    }

                }
                catch (Exception ex)
                {
                    // A failure in merging or removal is only logged. Execution continues to the
                    // declaration removal, so the method still returns XML.
                    LogError(ex.Message, ex, "");
                }

            }
            // Runs whatever the style, so the returned string has no XML declaration at its start.
            if (doc.FirstChild is XmlDeclaration)
                doc.RemoveChild(doc.FirstChild);
            return doc.InnerXml;
        }

        /// <summary>
        /// Transforms the cancellation with the annulment XSL; both IsDematMillelight cases use the
        /// same transform. A failure is logged and an empty string is returned, with both messages
        /// left empty.
        /// </summary>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out String notifyMessage, out String internalMessage)
        {
            notifyMessage = String.Empty;
            internalMessage = String.Empty;
            string xmlExternalPrescription = String.Empty;
            string transformXslName = MilleTransformValues.MilleToPolarisAnnullamento;

            try
            {
                if (base.IsDematMillelight())
                {
                    Type XslHandle = MilleUtils.GetXsl(transformXslName);
                    xmlExternalPrescription = MilleUtils.TransformXml(xmlMwCancellation, XslHandle, new XmlUrlResolver());
                }
                else
                {
                    Type XslHandle = MilleUtils.GetXsl(transformXslName);
                    xmlExternalPrescription = MilleUtils.TransformXml(xmlMwCancellation, XslHandle, new XmlUrlResolver());
                }
            }
            catch (Exception ex)
            {
                if (DelegateLogHelper != null) DelegateLogHelper.LogError("Exception GetXmlExternalCancellation: " + ex.Message, null, "");
            }

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Sends the built request, turns the reply into a status text and maps known error codes
        /// to statuses. All other replies go to ProcessPrescriptionResponse.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            string xmlServerResponse = String.Empty;
            string coreStatus = String.Empty;
            xmlInternalResponse = String.Empty;
            notifyMessage = String.Empty;
            internalMessage = String.Empty;

            // When the user's fiscal code equals the fixed value checked here, it is replaced with
            // the UserFiscalCode regional parameter before sending. The change remains on
            // utenteCorrente after this call.
            if (this.utenteCorrente.CodiceFiscale == "000000000000000X")
            {
                this.utenteCorrente.CodiceFiscale = this.responseMetadata.RegionalParameters.GetParameter(ConstKeyParamRegional.UserFiscalCode);
            }

            string accessToken = String.Empty;

            // accessToken is still empty here. CallService therefore receives the AccessMode
            // parameter as its last argument, and uses that argument as the token only in
            // CooperazioneConRegole mode.
            if (String.IsNullOrEmpty(accessToken))
            {
                //modalita regionale: StandAlone(default)/CooperazioneConRegole/Cooperazione
                xmlServerResponse = CallService(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage, ServicesNames.MDemat_SaveUpdate, this.responseMetadata.RegionalParameters.GetParameter(ConstKeyParamRegional.AccessMode));
            }
            else
            {
                xmlServerResponse = accessToken;
            }


            // An authentication-error marker anywhere in the raw reply asks the caller to log in
            // again; processing of the reply still continues below.
            if (xmlServerResponse.Contains("XDE_IUP_StatoErroreAutenticazione"))
            {
                this.responseMetadata.RequestedActionRelogin = true;
            }

            // The reply is reduced to a <response> fragment, a GESTIONEOK result, the validation
            // marker or the raw text, and that value becomes coreStatus.
            string responseProcessed = this.ProcessPrescriptionsResponseNEW(xmlServerResponse);
            if (!String.IsNullOrEmpty(responseProcessed))
                coreStatus = responseProcessed;

            // The equality tests match only when the whole processed text is the code, while the
            // Contains tests also match inside a larger reply. On a technical error, the 2D
            // barcode template is cleared and the version switched to NIR before the normal
            // parsing runs.
            if (coreStatus == "ER-112-018")
                return ServerResponseStatusType.serviceIsNotReachable;
            else if (coreStatus == "ER-112-016" || coreStatus.Contains("ER-112-016"))
                return ServerResponseStatusType.providedDataAreNotCorrect;
            else if (coreStatus == "Errore Generico")
                return ServerResponseStatusType.prescriptionLoadServiceError;
            else if (coreStatus.Contains("Errore tecnico"))
            {
                this.responseMetadata.RegionalParameters.AddParameter(ConstKeyParamRegional.PrintTemplateBarcodeTwoD, "");
                this.responseMetadata.DataSetVersion = "NIR";
                this.technicalErrorOccurred = true;
                return ProcessPrescriptionResponse(coreStatus, out xmlInternalResponse, out notifyMessage, out internalMessage);
            }

            return ProcessPrescriptionResponse(coreStatus, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Sends the cancellation, then unwraps the SOAP body. The namespace depends on whether the
        /// request contains CANCELLAZIONE_IMP_ELE_32. When the Return node is found, its inner XML
        /// is wrapped in &lt;response&gt;. Otherwise, or when parsing fails, the raw reply text is
        /// passed on unchanged.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation
                            (string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out String notifyMessage, out String internalMessage)
        {
            string xmlServerResponse = String.Empty;
            xmlInternalResponse = String.Empty;
            notifyMessage = String.Empty;
            internalMessage = String.Empty;

            try
            {
                //modalita regionale: STANDALONE(default)/COOPERAZIONE
                xmlServerResponse = CallService(xmlExternalCancellation, out xmlInternalResponse, out notifyMessage, out internalMessage, ServicesNames.MDemat_CancelATerMessagePrescrizione, responseMetadata.RegionalParameters.GetParameter(ConstKeyParamRegional.AccessMode));

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlServerResponse);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

                XmlNode xn;
                if (xmlExternalCancellation.Contains("CANCELLAZIONE_IMP_ELE_32"))
                {
                    nsmgr.AddNamespace("ns2", "http://collaudo.giunta.regione.norneza.it/Cancellazione");
                    xn = doc.DocumentElement.SelectSingleNode("/soap:Envelope/soap:Body/ns2:ElaboraXmlFile_Response/ns2:ElaboraXmlFile_Return", nsmgr);
                }
                else
                {
                    nsmgr.AddNamespace("tns", "http://tempuri.org/");
                    xn = doc.DocumentElement.SelectSingleNode("/soap:Envelope/soap:Body/tns:ElaboraXmlFile_Response/tns:ElaboraXmlFile_Return", nsmgr);
                }
                if (xn != null)
                {
                    xmlServerResponse = "<response>" + xn.InnerXml + "</response>";
                }

            }
            catch (TimeoutException) {
                // A timeout skips reply parsing and reports the service as unreachable.
                return ServerResponseStatusType.serviceIsNotReachable;
            }
            catch (Exception) { }


            // The reply, unwrapped or raw, is classified by ProcessCancellationResponse, which
            // also fills the out messages used below.
            ServerResponseStatusType ret = ProcessCancellationResponse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);

            if (ret != ServerResponseStatusType.ok)
            {
                // genesisType is a by-value parameter, so this assignment only feeds the
                // suspension type recorded on responseMetadata; the caller's variable is
                // unchanged.
                genesisType = GenesisType.SendMessageOxygenStop;
                this.responseMetadata.SuspensionType = genesisType.ToString();
                this.responseMetadata.SuspensionMessage = notifyMessage;
            }

            return ret;

        }

        /// <summary>
        /// Concesso_ssn "false", ignoring case and spaces, routes the reply to the
        /// white-prescription parser; every other value goes to the SSN parser. A null Concesso_ssn
        /// throws from Trim.
        /// </summary>
        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        { 
                if (this.prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "false")
                {
                    return ProcessWhitePrescriptionResponse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
                }

                return ProcessEsenzioneReceivedResponseNEW(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Parses with code "20". ok returns internal XML with the NRBE, PIN_NRBE and PROMEMORIA_RE
        /// keys. okWithPrint maps to prescriptionSigningRotineError, allert and unknown to
        /// prescriptionLoadServiceError, and error to serviceIsWorkingBad. Any other value also
        /// gives serviceIsWorkingBad and replaces both messages with the XML-format error text.
        /// </summary>
        private ServerResponseStatusType ProcessWhitePrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            SissResponseBianche message = new SissResponseBianche(xmlServerResponse, "20");
            sissPrescriptionType responseResult = message.PrescriptionType();
            notifyMessage = message.GetMessage;
            internalMessage = notifyMessage;

            switch (responseResult)
            {
                case sissPrescriptionType.ok:
                    Dictionary<string, string> newInternalValues = new Dictionary<string, string>();
                    newInternalValues.Add("NRBE", message.nrbe);
                    newInternalValues.Add("PIN_NRBE", message.pinNrbe);
                    newInternalValues.Add("PROMEMORIA_RE", message.promemoriaRE);
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(newInternalValues);
                    return ServerResponseStatusType.ok;

                case sissPrescriptionType.okWithPrint:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.prescriptionSigningRotineError;

                case sissPrescriptionType.allert:
                case sissPrescriptionType.unknown:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.prescriptionLoadServiceError;
                case sissPrescriptionType.error:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.serviceIsWorkingBad;

                default:
                    notifyMessage = MilleKeysValues.XMLERRORFORMAT;
                    internalMessage = notifyMessage;
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.serviceIsWorkingBad;
            }
        }

        /// <summary>
        /// Parses with "SRV", or "SRV2" under the new print template. ok and okWithPrint build the
        /// same internal XML and store the reminder and unique id in the regional parameters; they
        /// differ only in the returned status. allert and unknown record the id as the returned
        /// authentication code.
        /// </summary>
        private ServerResponseStatusType ProcessEsenzioneReceivedResponseNEW(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            Dictionary<string, string> dicInternalValues = new Dictionary<string, string>();
            // One timestamp, taken before parsing, is written into the internal response.
            DateTime now = DateTime.Now;
            string statoPrescr = "SRV";
            if (this.useNewPrintTemplate)
                statoPrescr = "SRV2";
            SissResponse message = new SissResponse(xmlServerResponse, statoPrescr);
            sissPrescriptionType responseResult = message.PrescriptionType();
            notifyMessage = message.GetMessage;
            internalMessage = notifyMessage;

            switch (responseResult)
            {
                case sissPrescriptionType.ok:
                    dicInternalValues.Add("IDENTIFICATIVO_UNIVOCO", message.identificativoUnivoco);
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(message.codiceAutenticazioneMELSARIX, message.numeroRicettaElettronica, now, message.promemoriaRE, String.Empty, String.Empty, dicInternalValues);
                    // An empty id leaves ReturnedIdentificativoUnivoco untouched, but it is still
                    // passed to AddParameter for UniqueIdentificationString.
                    if (!String.IsNullOrEmpty(message.identificativoUnivoco))
                    {
                        responseMetadata.ReturnedIdentificativoUnivoco = message.identificativoUnivoco;
                    }
                    responseMetadata.RegionalParameters.AddParameter(ConstKeyParamRegional.ConfirmMessage, message.promemoriaRE);
                    responseMetadata.RegionalParameters.AddParameter(ConstKeyParamRegional.UniqueIdentificationString, message.identificativoUnivoco);
                    return ServerResponseStatusType.ok;

                case sissPrescriptionType.okWithPrint:
                    dicInternalValues.Add("IDENTIFICATIVO_UNIVOCO", message.identificativoUnivoco);
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(message.codiceAutenticazioneMELSARIX, message.numeroRicettaElettronica, now, message.promemoriaRE, String.Empty, String.Empty, dicInternalValues);
                    if (!String.IsNullOrEmpty(message.identificativoUnivoco))
                    {
                        responseMetadata.ReturnedIdentificativoUnivoco = message.identificativoUnivoco;
                    }
                    responseMetadata.RegionalParameters.AddParameter(ConstKeyParamRegional.ConfirmMessage, message.promemoriaRE);
                    responseMetadata.RegionalParameters.AddParameter(ConstKeyParamRegional.UniqueIdentificationString, message.identificativoUnivoco);
                    return ServerResponseStatusType.prescriptionSigningRotineError;

                case sissPrescriptionType.allert:
                case sissPrescriptionType.unknown:
                    xmlInternalResponse = "";
                    responseMetadata.ReturnedAuthenticationCode = message.identificativoUnivoco;
                    return ServerResponseStatusType.prescriptionLoadServiceError;
                case sissPrescriptionType.error:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.serviceIsWorkingBad;

                default:
                    notifyMessage = MilleKeysValues.XMLERRORFORMAT;
                    internalMessage = notifyMessage;
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.serviceIsWorkingBad;
            }
        }

        /// <summary>
        /// Picks the namespace from the newlabel marker: "true" uses one of two namespaces
        /// depending on useNewPrintTemplate, and "false" uses tempuri. With neither marker and no
        /// XDE_IUP_ text, the validation marker is returned. A parse failure, such as CallService's
        /// non-XML error text, is swallowed and the raw text is returned.
        /// </summary>
        protected string ProcessPrescriptionsResponseNEW(string xmlServerResponse)
        {
            string rispostaPulita = String.Empty;
            XmlNode xnBody = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlServerResponse);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

                if (xmlServerResponse.Contains("newlabel=\"true\">"))
                {
                    if (this.useNewPrintTemplate) {
                        nsmgr.AddNamespace("ns2", "http://regione.norneza.it/wsrl/Svr_AnnullaDematRicette");
                    }
                    else {
                        nsmgr.AddNamespace("ns2", "http://collaudo.giunta.regione.norneza.it/wsrl");
                    }
                    xnBody = doc.DocumentElement.SelectSingleNode("/soap:Envelope/soap:Body/ns2:ElaboraXmlFile_Response/ns2:ElaboraXmlFile_Return", nsmgr);
                }
                else if (xmlServerResponse.Contains("newlabel=\"false\">"))
                {
                    nsmgr.AddNamespace("ns3", "http://tempuri.org/");
                    xnBody = doc.DocumentElement.SelectSingleNode("/soap:Envelope/soap:Body/ns3:ElaboraXmlFile_Response/ns3:ElaboraXmlFile_Return", nsmgr);
                }
                else if (!xmlServerResponse.Contains("XDE_IUP_"))
                {
                    return "VALIDATION_SERVICE_RESPONSE";
                }
            }
            catch (Exception) { }


            // Each child replaces rispostaPulita, so only the last child's inner XML survives.
            // Example: children A then B give <response> plus B's inner XML plus </response>.
            if (xnBody != null && xnBody.InnerText != String.Empty)
            {
                foreach (XmlNode xn in xnBody.ChildNodes)
                {
                    rispostaPulita = "<response>" + xn.InnerXml + "</response>";
                }
            }
            else
            {
                string result = xmlServerResponse;
                // An empty Return node counts as success without a payload and becomes GESTIONEOK;
                // ProcessCancellationResponse routes that text to the white parser.
                if (xnBody!=null && xnBody.InnerText == String.Empty)
                    result = "<result>GESTIONEOK</result>";
                rispostaPulita = result;
            } 

            return rispostaPulita;
        }

        /// <summary>
        /// A GESTIONEOK text goes to the white parser, and everything else goes to the SISS parser
        /// with "ANN". On an exception, the messages are cleared, the error is logged and the
        /// status stays default(ServerResponseStatusType), the enum's zero value.
        /// </summary>
        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out String notifyMessage, out String internalMessage)
        {
            ServerResponseStatusType statusValue = default(ServerResponseStatusType);

            try
            {
                if (xmlServerResponse.Contains("<result>GESTIONEOK</result>"))
                {
                    ProcessWhiteCancellationResponse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage, out statusValue);
                }
                else
                {
                    ProcessSissCancellationResponse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage, out statusValue);
                }
            }
            catch (Exception ex)
            {
                notifyMessage = "";
                internalMessage = "";
                xmlInternalResponse = String.Empty;
                this.LogError(ex.Message, ex, "");
            }

            return statusValue;
        }

        /// <summary>
        /// Only esitoServizio exactly "OK" counts as success. Both messages carry the parser's
        /// text, and no internal XML is returned.
        /// </summary>
        private static void ProcessSissCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out String notifyMessage, out String internalMessage, out ServerResponseStatusType statusValue)
        {
            SissResponse message = new SissResponse(xmlServerResponse, "ANN");
            notifyMessage = message.GetMessage;
            internalMessage = notifyMessage;
            xmlInternalResponse = String.Empty;

            if (message.esitoServizio == "OK")
            {
                statusValue = ServerResponseStatusType.ok;
            }
            else
            {
                statusValue = ServerResponseStatusType.serviceIsWorkingBad;
            }
        }

        /// <summary>
        /// Same outcome rule as the SISS variant, but with the white-prescription parser, which is
        /// reached for GESTIONEOK replies.
        /// </summary>
        private static void ProcessWhiteCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out String notifyMessage, out String internalMessage, out ServerResponseStatusType statusValue)
        {
            SissResponseBianche message = new SissResponseBianche(xmlServerResponse, "ANN");
            notifyMessage = message.GetMessage;
            internalMessage = notifyMessage;
            xmlInternalResponse = String.Empty;

            if (message.esitoServizio == "OK")
            {
                statusValue = ServerResponseStatusType.ok;
            }
            else
            {
                statusValue = ServerResponseStatusType.serviceIsWorkingBad;
            }
        }

        /// <summary>
        /// Logs the request, sends it, logs whatever came back in the finally block, and returns it
        /// as text. Failures are converted to text instead of being thrown, so callers get either
        /// the service reply or an error string.
        /// </summary>
        public string CallService(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage, string serviceName, string accessToken)
        {
            notifyMessage = String.Empty;
            internalMessage = String.Empty;
            xmlInternalResponse = String.Empty;
            String xmlFromSissProcessed = String.Empty;

            try
            {
                if (this.DelegateLogHelper != null) this.DelegateLogHelper.LogRequest(xmlExternalPrescription, serviceName, "XML-IN");
                if (xmlFromSissProcessed == String.Empty)
                {
                    try
                    {
                        string additionalParameter = responseMetadata.RegionalParameters.GetParameter(ConstKeyParamRegional.AccessMode);
                        // Only the exact mode "CooperazioneConRegole" uses the helper, passing
                        // accessToken and a SOAP action read from the CallTimeout parameter. Every
                        // other mode, including an empty one, posts directly through
                        // SissRequest.SendData with the two numeric arguments as given.
                        if (!String.IsNullOrEmpty(additionalParameter) && additionalParameter == "CooperazioneConRegole")
                        {
                            var soapAction = responseMetadata.RegionalParameters.GetParameter(ConstKeyParamRegional.CallTimeout);
                            xmlFromSissProcessed = SissHelperBase.ConsumeBase(xmlExternalPrescription, accessToken, soapAction, this.DelegateLogHelper);
                        }
                        else
                        {
                            xmlFromSissProcessed = SissRequest.SendData(xmlExternalPrescription, 90000, 120000);
                        }
                    }
                    catch (TimeoutException)
                    {
                        // A timeout returns a constant message and leaves both messages empty.
                        xmlFromSissProcessed = MilleKeysValues.ERROR_TIMEOUT_MESSAGE;
                    }
                    catch (WebException ex)
                    {
                        // A WebException returns a constant message and appends the exception text
                        // to both messages.
                        xmlFromSissProcessed = MilleKeysValues.ERROR_WEB_EXCEPTION_MESSAGE;
                        notifyMessage += ex.Message;
                        internalMessage = internalMessage + ex.Message;
                    }
                    catch (Exception ex)
                    {
                        // For any other exception the exception text itself becomes the reply. The
                        // callers' XML parsing of it then fails and falls back to raw handling.
                        xmlFromSissProcessed = ex.Message;
                        notifyMessage += ex.Message;
                        internalMessage = internalMessage + ex.Message;
                    }
                }
            }
            finally
            {
                // Runs on every path, so error strings are logged as responses too.
                if (this.DelegateLogHelper != null) this.DelegateLogHelper.LogResponse(xmlFromSissProcessed, serviceName, "XML-OUT");
            }

            return xmlFromSissProcessed;
        }

        
    }
}
