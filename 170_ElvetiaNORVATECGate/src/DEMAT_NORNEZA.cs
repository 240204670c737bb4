/*
 * Builds, sends and interprets one region's electronic prescriptions and their cancellations on
 * top of DEMAT_BASE, and answers the base class's fixed policy questions. A prescription goes
 * through GetXmlExternalPrescription, which checks the items, adds regional parameters and an
 * outcome flag, runs two XSLT stages and wraps the result as a white or red prescription.
 * SendDematPrescription then sends it through CallService, extracts the payload with
 * ProcessPrescriptionsResponseNEW and lets ProcessPrescriptionResponse map it to a
 * ServerResponseStatusType. Cancellations follow GetXmlExternalCancellation, SendDematCancellation
 * and ProcessCancellationResponse. State is shared through the inherited responseMetadata and
 * prescriptionData, and a DataSetVersion written here decides VersioneDataSet on the next build.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.SISS;
using Elvetia.NORVATEC.Utility;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Xml;
using Eu.Teltaza.MilleDemat;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;
using System.Diagnostics;
using GenericCode;
using Eu.Teltaza.MilleCommons.Utility.Configuration;
using PCS;


namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Regional gate whose overrides are called by DEMAT_BASE; the white or red choice made from
    /// prescriptionData.Impegnativa.Concesso_ssn must match between building the request and
    /// reading the reply.
    /// </summary>
    public class DEMAT_NORNEZA: DEMAT_BASE
    {

        #region Protected Methods

        /// <summary>
        /// Set to true by SendDematPrescription when the extracted service result contains
        /// "Errore", at the same moment DataSetVersion is changed.
        /// </summary>
        private bool segnalazioneOtticaUtilizzata = false;




        /// <summary>
        /// Runs the base initialisation first and then sets the connection-error handling, so these
        /// settings replace whatever base.Init assigned to the same fields.
        /// </summary>
        public override void Init(string projectId, Dictionary<string, object> sessionParameters)
        {
            try
            {
                // Chiama il metodo al base per l'inizializzazione 
                base.Init(projectId, sessionParameters);

                // On a connection error the project sends through the asynchronous queue; must
                // stay after base.Init or the base values would win.
                projectChooseTypesOnConnectionError = AsyncQueueManagementChoiceType.EnableAsyncSend;
                asyncNorvatecQueueManagment = true;

            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows it, so a failed Init still reaches the caller.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("DematException: during Init " + ex.Message, LogLevel.Error, "DLL DEMAT_NORNEZA\\Source", "DEMAT_PRIMA.cs Init", 42);
                throw ex;
            }

        }

        

        /// <summary>
        /// Demat prescriptions need no IUP here, which matches GetIupForDematPrescription returning
        /// an empty one.
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            return false;
        }

        /// <summary>
        /// Red prescriptions, unlike demat ones, require an IUP.
        /// </summary>
        protected override bool IsIupRequiredForRed()
        {
            return true;
        }

        /// <summary>
        /// A prescription that times out is not cancelled automatically.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return false;
        }


        /// <summary>
        /// A rejected demat prescription is still printed but not sent.
        /// </summary>
        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return true;
        }

        /// <summary>
        /// No login step is asked for before sending.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }

        /// <summary>
        /// Every demat prescription is accepted here whatever its XML contains.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre)
        {
            return true;
        }


        /// <summary>
        /// Produces no IUP: the IUP and both messages come back as empty strings.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            
            return string.Empty;
        }


        /// <summary>
        /// Returns the external request XML, or an empty string when the checks give "NOK" or any
        /// step throws. Checks and regional fields are written into xmlMwPrescription before the
        /// first XSLT, and the wrapper element is added only after it.
        /// </summary>
        protected override string GetXmlExternalPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string xmlExtRequest = string.Empty;

            // Written unchanged into TipologiaErogazioneRicetta before the first transform.
            var tipologiaErogazioneRicetta = 1; // 1  - PrestazioneAmbulatoriale

            try
            {
                var parametriSpecificiRegioni = responseMetadata.RegionalParameters;
                var rootPre = MilleUtils.DocumentElement(xmlMwPrescription);
                // Starts as "OK" and is only ever set to "NOK" below, so one failed check decides
                // the outcome.
                string esitoRicetta = "OK";
                // Once true it stays true, because each later assignment is guarded by the current
                // value being false.
                var flagErroreMappatura = false;
                var esercente = MilleUtils.GetValue(xmlMwPrescription, rootPre + "/Esercente");
                // Stays 0 unless the esercente is one of the two external values handled first;
                // used with occ in the empty-prescription test.
                var numeroPrestazioniCheAppartengonoAlMedesimoGruppo = 0;
                // Counts the PrestazioniRichieste wrappers in the original XML; the ASP-ESTERNO
                // branch uses this count as its loop bound.
                var occ = MilleUtils.GetOccurrences(xmlMwPrescription, rootPre + "/PrestazioniRichieste");


                // For these two esercente values each requested item must carry an outcome code
                // unless it belongs to group "0".
                if (esercente.Equals("MIL-ASP-ESTERNO") || esercente.Equals("PAVIA-ASP-ESTERNO"))
                {
                    string codiceEsito = string.Empty;
                    string descrizioneEsito = string.Empty;
                    var xmlMwPrescrizioneConPrestazioni = xmlMwPrescription;
                    // The items are counted and read on a copy whose wrapper tags have
                    // been removed, so that PrestazioneRichiesta can be addressed directly under
                    // the root. xmlMwPrescription itself is not altered by this step.
                    xmlMwPrescrizioneConPrestazioni = xmlMwPrescrizioneConPrestazioni.Replace("<PrestazioniRichieste>", "");
                    xmlMwPrescrizioneConPrestazioni = xmlMwPrescrizioneConPrestazioni.Replace("</PrestazioniRichieste>", "");
                    // Indexed elements are addressed by appending the 1-based index to the element
                    // name, so i = 2 reads PrestazioneRichiesta2/CodiceEsito.
                    numeroPrestazioniCheAppartengonoAlMedesimoGruppo = MilleUtils.GetOccurrences(xmlMwPrescrizioneConPrestazioni, rootPre + "/PrestazioneRichiesta");
                    for (var i = 1; i <= numeroPrestazioniCheAppartengonoAlMedesimoGruppo; i++)
                    {
                        codiceEsito = MilleUtils.GetValue(xmlMwPrescrizioneConPrestazioni, rootPre + "/PrestazioneRichiesta" + i + "/CodiceEsito");
                        descrizioneEsito = MilleUtils.GetValue(xmlMwPrescrizioneConPrestazioni, rootPre + "/PrestazioneRichiesta" + i + "/DescrizioneEsito");
                        // A failure while reading PrestazioneAssente is ignored and leaves the
                        // mapping-error flag as it was.
                        try
                        {
                            if (!flagErroreMappatura)
                                flagErroreMappatura = !String.IsNullOrEmpty(MilleUtils.GetValue(xmlMwPrescrizioneConPrestazioni, rootPre + "/PrestazioneRichiesta" + i + "/PrestazioneAssente"));
                        }
                        catch (Exception) { }

                        // Group "0" is the only group whose items may lack an outcome code; an
                        // empty group counts as non-zero.
                        string _gruppo = MilleUtils.GetValue(xmlMwPrescrizioneConPrestazioni, rootPre + "/PrestazioneRichiesta" + i + "/Gruppo");
                        // Example: an item with no CodiceEsito in group "2" is logged, sets "NOK"
                        // and stops the loop, so later items are not looked at.
                        if (String.IsNullOrEmpty(codiceEsito) && _gruppo != "0")
                        {
                            DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Esenzione non applicata alla prestazione " + descrizioneEsito, LogLevel.Debug, "DLL DEMAT_NORNEZA\\source", "DEMAT_PRIMA.cs GetXmlExternalPrescription", 135);
                            esitoRicetta = "NOK";
                            break; //basta un errore per bloccare
                        }
                    }

                }
                else if (esercente.Equals("ASP-ESTERNO"))
                {
                    // Any exception ends the loop early but keeps the outcome and mapping flag
                    // reached so far.
                    try
                    {
                        for (var i = 1; i <= occ; i++)
                        {
                            string prestazioneAssente = MilleUtils.GetValue(xmlMwPrescription, rootPre + "/Prestazione" + i + "/PrestazioneAssente");
                            string codicePrestazione = MilleUtils.GetValue(xmlMwPrescription, rootPre + "/Prestazione" + i + "/CodicePrestazione");
                            if (!String.IsNullOrEmpty(codicePrestazione))
                            {
                                int primaCifra;
                                if (int.TryParse(codicePrestazione.Substring(0, 1), out primaCifra))
                                {
                                    esitoRicetta = "NOK";
                                }
                            }
                            else
                            {
                                esitoRicetta = "NOK";
                            }
                            if (!flagErroreMappatura)
                                flagErroreMappatura = !String.IsNullOrEmpty(prestazioneAssente);
                        }
                    }
                    catch (Exception) { }
                }

                // A prescription with no items found by either count is refused; for other
                // esercente values this depends on occ alone.
                if ((numeroPrestazioniCheAppartengonoAlMedesimoGruppo == 0) && (occ == 0))
                {
                    esitoRicetta = "NOK";
                }

                // Only the prefix is compared, so any DataSetVersion starting with "17.0.0",
                // including the ones this class assigns after a refusal or a service error, gives
                // "S".
                if (responseMetadata.DataSetVersion.StartsWith("17.0.0"))
                {
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/VersioneDataSet", "S");
                }
                else
                {
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/VersioneDataSet", "N");
                }

                string _codiceSistemaDiPuntamento = parametriSpecificiRegioni.GetParameter("codiceSistemaPuntamento");
                string _codiceAzienda = parametriSpecificiRegioni.GetParameter("codiceAzienda");
                // Raw optical-signal parameter; it feeds FlagSegnalazioneOttica and is split below
                // into the five SegnalazioneOttica fields.
                string _segnalazioneOttica = parametriSpecificiRegioni.GetParameter("datiSegnalazioneOttica");
                string _flagIdentificazionePcs = parametriSpecificiRegioni.GetParameter("flagIdentificazionePcs");

                // With flagLeggiScelta containing "S", a mapping error found above forces the PCS
                // identification flag to "NOK", which in turn triggers the PCS lookup that
                // follows.
                if (responseMetadata.RegionalParameters.ContainsKey("flagLeggiScelta") &&
                    responseMetadata.RegionalParameters["flagLeggiScelta"].Contains("S"))
                {
                    if (flagErroreMappatura)
                    {
                        _flagIdentificazionePcs = "NOK";
                    }
                }

                #region Prescrizioni IdentificativoPaiSanitel e IdPCS

                string _identificativoPaiSanitel = string.Empty;
                string _idPcs = string.Empty;

                // The PCS service is called only when the flag is "NOK", using the system code and
                // the patient's fiscal code from the regional parameters.
                if (_flagIdentificazionePcs == "NOK")
                {
                    string _codiceFiscaleAssistito = parametriSpecificiRegioni.GetParameter("codiceFiscaleAssistito");
                    string _codicePuntamentoSistemaSelezionato = parametriSpecificiRegioni.GetParameter("codiceSistemaPuntamentoPcs");
                    CorePCS corePcs = new CorePCS();
                    _identificativoPaiSanitel = corePcs.GetPaiId(_codicePuntamentoSistemaSelezionato, _codiceFiscaleAssistito);
                    _idPcs = corePcs.GetPcsId(_codicePuntamentoSistemaSelezionato, _codiceFiscaleAssistito);
                }

                // Both identifiers are needed; if either is empty nothing about PCS is written to
                // the prescription.
                if (!string.IsNullOrEmpty(_identificativoPaiSanitel) && !string.IsNullOrEmpty(_idPcs))
                {
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/IdentificativoPaiSanitel", _identificativoPaiSanitel);
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/IdPCS", _idPcs);
                    // Prefixes the existing note; for example id "77" and note "controllo" give
                    // "PCS: 77 - controllo".
                    string notePrescrizione = "PCS: " + _idPcs + " - " + MilleUtils.GetValue(xmlMwPrescription, rootPre + "/Note");
                    xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/Note", notePrescrizione);
                }

                #endregion

                // The optical-signal parameter is expected to hold at least five '|'-separated
                // fields. With fewer, the index access throws and the outer catch returns no
                // request, so the prescription is not sent.
                string[] campiSegnalazioneOttica = _segnalazioneOttica.Split('|');

                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/SistemaDiPuntamento", _codiceSistemaDiPuntamento);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/FlagIdentificazionePcs", _flagIdentificazionePcs);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/CodiceAzienda", _codiceAzienda);
                // Holds bool.ToString(), so "True" or "False", and is true when "NOK" appears
                // anywhere in the raw parameter, not only in one field.
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/FlagSegnalazioneOttica", _segnalazioneOttica.Contains("NOK").ToString());
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/SegnalazioneOttica1", campiSegnalazioneOttica[0]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/SegnalazioneOttica2", campiSegnalazioneOttica[1]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/SegnalazioneOttica3", campiSegnalazioneOttica[2]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/SegnalazioneOttica4", campiSegnalazioneOttica[3]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/SegnalazioneOttica5", campiSegnalazioneOttica[4]);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/TipologiaErogazioneRicetta", tipologiaErogazioneRicetta.ToString());
                // Carries the outcome into the XML before the transform, so the XSLT output
                // reflects it even though a "NOK" request is not returned.
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, rootPre + "/EsitoRicetta", esitoRicetta);

                // First stage: an XSLT held as a resource and applied through the shared resolver.
                string xslt = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("DEMAT_TIPO_RICETTA_SISS_CONVENZIONATA");

                xmlMwPrescription = MilleUtils.TransformXml(xmlMwPrescription, xslt, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);

                // Page data is merged only when the transformed XML carries a pp.consenso_dati
                // element.
                if (xmlMwPrescription.Contains("<pp.consenso_dati>"))
                    xmlMwPrescription = sostituisciCDataConPI2(xmlMwPrescription);

                // The transforms have already run, so a transform failure reaches the catch before
                // this check; on "NOK" the new DataSetVersion makes the next build write
                // VersioneDataSet "S".
                if (esitoRicetta == "NOK")
                {
                    responseMetadata.DataSetVersion = "17.0.0-0";
                    return string.Empty;
                }

            }
            catch (Exception ex)
            {
                // The failure text goes only into internalMessage; notifyMessage stays empty and
                // no request is produced.
                internalMessage = ex.Message;
                return string.Empty;
            }

            // Strips the XML declaration so wrapping the document in another element still gives
            // well-formed XML.
            xmlMwPrescription = Regex.Replace(xmlMwPrescription, @"<\?xml[^>]*\?>", "");
            // A trimmed, case-insensitive "b" means white and any other value means red;
            // ProcessPrescriptionResponse uses the same test, so the reply is read the same way.
            if (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "b")
            {
                xmlMwPrescription = "<RicettaBianca>" + xmlMwPrescription + "</RicettaBianca>";
            }
            else
            {
                xmlMwPrescription = "<RicettaRossa>" + xmlMwPrescription + "</RicettaRossa>";
            }

            // Second stage: a compiled XSLT type; if it fails the error is logged and the empty
            // request is returned.
            Type xsltType = MilleUtils.GetXsl("DEMAT_PRE_EXT_LOM");
            try
            {
                xmlExtRequest = MilleUtils.TransformXml(xmlMwPrescription, xsltType, new XmlUrlResolver());
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(string.Format("DematExcption: XsltManager.TransformXml() --> {0}", ex.Message), LogLevel.Error, "DLL DEMAT_NORNEZA\\source", "DEMAT_PRIMA.cs Init", 272);

            }

            return xmlExtRequest;
        }

        /// <summary>
        /// Transforms the internal cancellation with the same stylesheet name, taking it from the
        /// resource manager when IsDematMillelight is true and through DaoTools otherwise.
        /// </summary>
        protected override string GetXmlExternalCancellation(string xmlMwCancellation, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            string ret = string.Empty;
            string xslt = "DEMAT_ABO_OUT_EXT_LOM";
            try
            {
                if (IsDematMillelight())
                {
                    string xsltDocument = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource(xslt);
                    ret = MilleUtils.TransformXml(xmlMwCancellation, xsltDocument, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
                }
                else
                {
                    ret = DAO.Millewin.DaoTools.XsltTransform(xmlMwCancellation, xslt, false);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed transform returns an empty string with empty
                // messages.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("DematException:" + ex.Message, LogLevel.Error, "DLL DEMAT_NORNEZA\\Source", "DEMAT_PRIMA.cs Init", 300);
            }
            return ret;
        }


        /// <summary>
        /// Sends the request, turns transport outcomes carried as strings into statuses and passes
        /// anything else to ProcessPrescriptionResponse.
        /// </summary>
        protected override ServerResponseStatusType SendDematPrescription(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {

            string providerMessage = string.Empty;
            string restituzioneServizioCallService = string.Empty;
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;


            // Fills an empty fiscal code of the current user from the regional parameters, which
            // changes the shared user object for later calls too.
            if (utenteCorrente.CodiceFiscale == "")
            {
                utenteCorrente.CodiceFiscale = responseMetadata.RegionalParameters.GetParameter("ident_utente_codfisc");
            }

            // A non-empty forced exchange file takes the place of the provider reply and no
            // service call is made.
            var forcedExchangeFile = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(base.projectId, "Sirio_sendricetta", true, 2);

            if (string.IsNullOrEmpty(forcedExchangeFile))
            {
                providerMessage = CallService(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage, "CallService",
                Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.GetParameter(responseMetadata.RegionalParameters, "AccessToken"));
            }
            else
            {
                providerMessage = forcedExchangeFile;
            }


            // notificatore di errore asincrono 
            if (providerMessage.Contains("<Errore>"))
            {
                // Two notifications with different icons are shown, and processing continues with
                // the same reply.
                Utility.NorvatecNotificationHelper.NotificaEvento(
                            Utility.NotificationIcons.EventNISS,
                            Utility.NotificationBackColor.ProblemIcon,
                            "", 
                            10000);
                Utility.NorvatecNotificationHelper.NotificaEvento(
                            Utility.NotificationIcons.EventESAT,
                            Utility.NotificationBackColor.ProblemIcon,
                            "", 
                            10000);
            }
            // Non-XML text such as "Timeout exception" from CallService fails to parse and comes
            // back unchanged, so the string checks below still match it.
            string estrazioneCDATA = ProcessPrescriptionsResponseNEW(providerMessage);


            // When nothing is extracted the result stays empty and is passed on as such.
            if (!String.IsNullOrEmpty(estrazioneCDATA))
                restituzioneServizioCallService = estrazioneCDATA;

            if (restituzioneServizioCallService == "Timeout exception")
            {
                return ServerResponseStatusType.TimeoutException;
            }
            // Covers both the CallService transport error and the empty-result case of
            // ProcessPrescriptionsResponseNEW; either one queues the prescription for asynchronous
            // sending.
            if (restituzioneServizioCallService == "Communication exception" || restituzioneServizioCallService.Contains("Communication exception"))
            {
                return ServerResponseStatusType.AddToAsync;
            }
            // A bare "Ok" result counts as accepted but occluded, without being parsed.
            if (restituzioneServizioCallService == "Ok")
            {
                return ServerResponseStatusType.AcceptedButOccluded;
            }
            // A result containing "Errore" clears flagSegnalazioneOttica and changes
            // DataSetVersion for the next build, then is still handed to
            // ProcessPrescriptionResponse.
            if (restituzioneServizioCallService.Contains("Errore"))
            {
                responseMetadata.RegionalParameters.AddParameter("flagSegnalazioneOttica", "");
                responseMetadata.DataSetVersion = "17.0.0-125598";
                segnalazioneOtticaUtilizzata = true;
            }

            return ProcessPrescriptionResponse(restituzioneServizioCallService, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }

        /// <summary>
        /// Works on the XML after the first transform and changes it only when Esercente is
        /// MIL-ASP-ESTERNO; otherwise it returns the document as reloaded.
        /// </summary>
        private string sostituisciCDataConPI2(string risChiamataCallService1)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(risChiamataCallService1);
            string root = doc.DocumentElement.Name;
            if (MilleUtils.GetValue(doc, root + "/Esercente").Equals("MIL-ASP-ESTERNO"))
            {
                try
                {
                    String pagineCodoFisc = "";
                    // Maps each doctor's fiscal code to the first page number seen for that
                    // doctor.
                    Dictionary<string, string> medicoPagina = new Dictionary<string, string>();
                    List<string> daRimuovere = new List<string>();
                    int occorrenze = MilleUtils.GetOccurrences(doc, root + "/PrestazioneRichiesta");
                    for (int i = 1; i <= occorrenze; i++)
                    {
                        string CodFisMed = MilleUtils.GetValue(doc, root + "/PrestazioneRichiesta" + i + "/CodFisMedPag");
                        string numeroPagina = MilleUtils.GetValue(doc, root + "/PrestazioneRichiesta" + i + "/NumeroPagina");
                        string NumFogPr = MilleUtils.GetValue(doc, root + "/NumeroPagina" + numeroPagina + "/NumFogPr");
                        string NumeroPagRic = MilleUtils.GetValue(doc, root + "/NumeroPagina" + numeroPagina + "/NumeroPagRic");
                        // Example: items 1 and 2 with the same doctor on pages 1 and 2, NumFogPr 3
                        // and 2, give page 1 NumFogPr 5 and put page 2 on the removal list.
                        if (medicoPagina.ContainsKey(CodFisMed))
                        {

                            daRimuovere.Add(numeroPagina);
                            int totali = Convert.ToInt32(MilleUtils.GetValue(doc, root + "/NumeroPagina" + medicoPagina[CodFisMed] + "/NumFogPr")) + Convert.ToInt32(NumFogPr);
                            MilleUtils.SetValue(doc, root + "/NumeroPagina" + medicoPagina[CodFisMed] + "/NumFogPr", totali.ToString());
                            string pagineRicetta = MilleUtils.GetValue(doc, root + "/NumeroPagina" + medicoPagina[CodFisMed] + "/" + "NumeroPagRic");
                            // NumeroPagRic is summed only when both values are present; otherwise
                            // the first page keeps its own count.
                            if ((!String.IsNullOrEmpty(pagineRicetta)) && (!String.IsNullOrEmpty(NumeroPagRic)))
                            {
                                int pagineTotali = Convert.ToInt32(pagineRicetta) + Convert.ToInt32(NumeroPagRic);
                                MilleUtils.SetValue(doc, root + "/NumeroPagina" + medicoPagina[CodFisMed] + "/NumeroPagRic", pagineTotali.ToString());
                            }

                        }
                        else
                        {
                            medicoPagina.Add(CodFisMed, numeroPagina);

                        }

                    }
                    // Pages are removed after the loop, so the lookups in the loop still find the
                    // pages being merged.
                    foreach (string daA in daRimuovere)
                    {
                        System.Xml.XmlNode d = doc.SelectSingleNode(root + "/NumeroPagina" + daA);
                        d.RemoveAll();
                        d.ParentNode.RemoveChild(d);
                    }
                }
                catch (Exception ex)
                {
                    // A non-numeric count or a missing page ends the merge; the error is logged
                    // and the partly merged document is still returned.
                    LogError(ex.Message, ex, "");
                }
            }
            return doc.InnerXml;
        }

        /// <summary>
        /// Sends the cancellation to aboErogazioneRicetta, extracts the SOAP result when it can and
        /// lets the user choose to queue a refused cancellation.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, 
            GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            ServerResponseStatusType responseStatus = ServerResponseStatusType.NotSet;
            string callServiceResponse = string.Empty;
            xmlInternalResponse = string.Empty;

            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            try
            {
                // Transport failures come back from CallService as text, which then fails LoadXml
                // below.
                callServiceResponse = CallService(xmlExternalCancellation, out xmlInternalResponse, out notifyMessage, out internalMessage, "aboErogazioneRicetta", Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.GetParameter(responseMetadata.RegionalParameters, "AccessToken"));

               

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(callServiceResponse);
               
                XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("ws3", "http://tempuri.org/");

                XmlNode nodoCurrent;
                // The SOAP version is chosen from the request text: a soapenv:Envelope request is
                // read with the SOAP 1.1 namespace and outputXml, any other with the SOAP 1.2
                // namespace and the return element.
                if (xmlExternalCancellation.Contains("soapenv:Envelope"))
                {
                    manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
                    nodoCurrent = doc.DocumentElement.SelectSingleNode("//soapenv:Body/aboErogazioneRicetta/outputXml", manager);
                }
                else
                {
                    manager.AddNamespace("soapenv", "http://www.w3.org/2003/05/soap-envelope");
                    nodoCurrent = doc.DocumentElement.SelectSingleNode("//soapenv:Body/aboErogazioneRicettaResponse/return", manager);
                }

                if (nodoCurrent != null)
                {
                    // With no matching node the raw reply is processed unchanged.
                    callServiceResponse = "<result>" + nodoCurrent.InnerXml + "</result>";
                }
                
            }
            catch (TimeoutException)
            {
                return ServerResponseStatusType.TimeoutException;
            }
            catch (Exception)
            { }


            // Processamento della risposta in funzione del risultato
            responseStatus = ProcessCancellationResponse(callServiceResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);

            // Se l'annullamento non è stato accettato chiede se inserirlo comunque nella coda asincrona
            if ((responseStatus != ServerResponseStatusType.Accepted) && (
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(Utility.UsedResources.LblAsyncCancelFromOptical, "DEMAT!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                responseStatus = ServerResponseStatusType.AcceptedWithErrors;


            return responseStatus;
        }




        /// <summary>
        /// Reads the reply as white or red with the same Concesso_ssn test used when the request
        /// was wrapped.
        /// </summary>
        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            ServerResponseStatusType ret;
            if (prescriptionData.Impegnativa.Concesso_ssn.Trim().ToLower() == "b")
                ret= ProcessPrescriptionResponseBianche(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
            else
                ret =  ProcessPrescriptionResponseRosse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage);
            return ret;

        }

        /// <summary>
        /// Reads a white-prescription reply through SissResponseBianche; its message fills both
        /// notifyMessage and internalMessage unless the outcome is unhandled.
        /// </summary>
        ServerResponseStatusType ProcessPrescriptionResponseBianche(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            DateTime timingResponse = DateTime.Now;
            Eu.Teltaza.MilleCommons.Utility.SissResponseBianche pi = new Eu.Teltaza.MilleCommons.Utility.SissResponseBianche(xmlServerResponse, "");
            Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType esito = pi.PrescriptionType();
            notifyMessage = pi.GetMessage;
            internalMessage = notifyMessage;

            switch (esito)
            {
                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.Accepted:
                    // Only an accepted white prescription returns internal data: nrbe, its PIN and
                    // the reminder, under the keys shown.
                    Dictionary<string, string> valoriRisposta = new Dictionary<string, string>();
                    valoriRisposta.Add("nrbe", pi.nrbe);
                    valoriRisposta.Add("pinNrbe", pi.pinNrbe);
                    valoriRisposta.Add("promemiaRE", pi.promemoriaRE);
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(valoriRisposta);

                    return ServerResponseStatusType.Accepted;
                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.AcceptedWithError:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.AcceptedWithErrors;
                // A missing send date and an occluded acceptance both give AcceptedButOccluded
                // with no internal data.
                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.OcclusaPerDataInvioMancante:
                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.AcceptedButOccluded:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.AcceptedButOccluded;
                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.Rejected:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.Rejected;
                // Any other outcome is rejected, and the not-managed label replaces the parsed
                // message.
                default:
                    notifyMessage = Eu.Teltaza.MilleCommons.Beans.UsedResources.LblNotificationNotManaged;
                    internalMessage = notifyMessage;
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.Rejected;

            }

        }

        /// <summary>
        /// Reads a red-prescription reply through SissResponse; accepted outcomes, with or without
        /// errors, build the same internal response and publish the same parameters.
        /// </summary>
        ServerResponseStatusType ProcessPrescriptionResponseRosse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            DateTime timingResponse = DateTime.Now;
            Eu.Teltaza.MilleCommons.Utility.SissResponse response = new Eu.Teltaza.MilleCommons.Utility.SissResponse(xmlServerResponse, string.Empty);
            Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType esito = response.PrescriptionType();
            notifyMessage = response.GetMessage;
            internalMessage = notifyMessage;


            switch (esito)
            {


                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.Accepted:
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(response.codiceAutenticazioneMELSARIX, response.numeroRicettaElettronica,
                       timingResponse, response.promemoriaRE, string.Empty, string.Empty);
                    // The returned identifier is stored only when non-empty, while the parameter
                    // for the closing form is written even when it is empty.
                    if (!String.IsNullOrEmpty(response.identificativoUnivoco))
                    {
                        this.responseMetadata.ReturnedIdentificativoUnivoco = response.identificativoUnivoco;
                    }
                    // Passa alcuni parametri alla maschera di chiusura, in questo caso il promemoria e il numero azienda.
                    responseMetadata.RegionalParameters.AddParameter("promemiaRE", response.promemoriaRE);
                    responseMetadata.RegionalParameters.AddParameter("aziendaCodicePuntamentoReturned", response.identificativoUnivoco);

                    return ServerResponseStatusType.Accepted;

                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.AcceptedWithError:
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(response.codiceAutenticazioneMELSARIX, response.numeroRicettaElettronica,
                       timingResponse, response.promemoriaRE, string.Empty, string.Empty);

                    if (!string.IsNullOrEmpty(response.identificativoUnivoco))
                    {
                        responseMetadata.ReturnedIdentificativoUnivoco = response.identificativoUnivoco;
                    }

                    // Passa alcuni parametri alla maschera di chiusura, in questo caso il promemoria e il numero azienda.
                    responseMetadata.RegionalParameters.AddParameter("promemiaRE", response.promemoriaRE);
                    responseMetadata.RegionalParameters.AddParameter("aziendaCodicePuntamentoReturned", response.identificativoUnivoco);
                    return ServerResponseStatusType.AcceptedWithErrors;

                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.OcclusaPerDataInvioMancante:
                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.AcceptedButOccluded:
                    xmlInternalResponse = "";
                    // For occluded replies the unique identifier goes into
                    // ReturnedAuthenticationCode, not ReturnedIdentificativoUnivoco.
                    this.responseMetadata.ReturnedAuthenticationCode = response.identificativoUnivoco;

                    return ServerResponseStatusType.AcceptedButOccluded;

                case Eu.Teltaza.MilleCommons.Utility.sissPrescriptionType.Rejected:
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.Rejected;
                default:
                    notifyMessage = Eu.Teltaza.MilleCommons.Beans.UsedResources.LblNotificationNotManaged;
                    internalMessage = notifyMessage;
                    xmlInternalResponse = "";
                    return ServerResponseStatusType.Rejected;

            }

        }


        /// <summary>
        /// Pulls the result out of a SOAP reply, passes other text through unchanged and reports an
        /// empty result as "Communication exception".
        /// </summary>
        protected string ProcessPrescriptionsResponseNEW(string xmlServerResponse)
        {
            string retVal = string.Empty;

            XmlNode findNode = null;
            try
            {
                //definisco risultato chiamata
                XmlDocument doc = new XmlDocument();
                // Non-XML text throws here; the catch leaves findNode null, so that text is
                // returned unchanged below.
                doc.LoadXml(xmlServerResponse);
                XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("ws3", "service.webprovider");
               

                // The envelope is detected by the literal prefix, and each prefix has its own
                // result path.
                if (xmlServerResponse.Contains("soap:Envelope"))
                {
                    manager.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                    findNode = doc.DocumentElement.SelectSingleNode("//soap:Body/getProviderInfoCDATA/out/result", manager);
                }
                else if (xmlServerResponse.Contains("soapenv:Envelope"))
                {
                    manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
                    findNode = doc.DocumentElement.SelectSingleNode("//soapenv:Body/getProviderInfoCDATAResponse/result", manager);

                }
                else if (!xmlServerResponse.Contains("<PortataRicette"))
                {
                    return "Communication exception";
                }
               
               
            }
            catch (Exception)
            { }


            if ((findNode != null) && (findNode.InnerText != string.Empty))
            {
                // Each child overwrites retVal, so with children A and B the result is "<result>"
                // plus B's inner XML plus "</result>".
                foreach (XmlNode n in findNode.ChildNodes)
                {
                    retVal = "<result>" + n.InnerXml + "</result>";
                }
            }
            else
            {
                string b = xmlServerResponse;
                // A result node that exists but is empty becomes "Communication exception", which
                // SendDematPrescription sends to the asynchronous queue.
                if (findNode != null && findNode.InnerText == string.Empty)
                    b = "Communication exception";
                retVal = b;
            }
            return retVal;
        }

        /// <summary>
        /// Chooses white or red by a literal substring, so a reply without standalone="yes"?&gt;
        /// directly before annullaRicettaBiancaResult is read as red.
        /// </summary>
        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse,out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            ServerResponseStatusType ret = ServerResponseStatusType.NotSet;

            try
            {
                if (xmlServerResponse.Contains("standalone=\"yes\"?><annullaRicettaBiancaResult"))
                {
                    
                    processCancellationResponseBianche(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage,out ret);
                   
                }
                else
                {
                    processCancellationResponseRosse(xmlServerResponse, out xmlInternalResponse, out notifyMessage, out internalMessage,out ret);
                }
            }
            catch (Exception ex)
            {

                // On any failure the messages are cleared, the error is logged and the status
                // stays NotSet.
                notifyMessage = "";
                internalMessage = "";
                xmlInternalResponse = string.Empty;
                LogError(ex.Message, ex, "");
                
            }

            return ret;
        }
        /// <summary>
        /// Red cancellation: only an esitoServizio of exactly "OK" is Accepted, and no internal
        /// response is ever returned.
        /// </summary>
        private static void processCancellationResponseRosse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage, out ServerResponseStatusType responseStatus)
        {
            DateTime timingResponse = DateTime.Now;
            Eu.Teltaza.MilleCommons.Utility.SissResponse response = new Eu.Teltaza.MilleCommons.Utility.SissResponse(xmlServerResponse, string.Empty);
            notifyMessage = response.GetMessage;
            internalMessage = notifyMessage;
            xmlInternalResponse = string.Empty;
            if (response.esitoServizio == "OK")
            {
                responseStatus = ServerResponseStatusType.Accepted;
            }
            else
            {
                responseStatus = ServerResponseStatusType.Rejected;
            }
        }
        /// <summary>
        /// White cancellation follows the same rule as the red one, but parses with
        /// SissResponseBianche.
        /// </summary>
        private static void processCancellationResponseBianche(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage, out ServerResponseStatusType responseStatus)
        {
            DateTime timingResponse = DateTime.Now;
            Eu.Teltaza.MilleCommons.Utility.SissResponseBianche response = new Eu.Teltaza.MilleCommons.Utility.SissResponseBianche(xmlServerResponse, string.Empty);
            notifyMessage = response.GetMessage;
            internalMessage = notifyMessage;
            xmlInternalResponse = string.Empty;
            if (response.esitoServizio == "OK")
            {
                responseStatus = ServerResponseStatusType.Accepted;
            }
            else
            {
                responseStatus = ServerResponseStatusType.Rejected;
            }
        }
        /// <summary>
        /// Logs the request, sends it and always logs the returned text in the finally block;
        /// transport failures come back as marker strings and are not thrown.
        /// </summary>
        public string CallService(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage, string serviceName, string accessToken)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            DateTime startPolling = DateTime.Now;
            xmlInternalResponse = string.Empty;
            string retValue = string.Empty;
            try
            {

                // salvo richiesta prima della chiamata
                DAO_BASE.DematLogManager.LogRequest(xmlExternalPrescription, "IdMessage", serviceName, true, "Debug");

                if (retValue == string.Empty)
                {
                    try
                    {

                        // A missing property gives null through the null-conditional chain, so the
                        // registry-timeout path is used.
                        string migrazione = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager
                                                                .getResourceForRegion("NORNEZA", "PropertiesParameters", "FlagMessageSendingSistemaPROD")?
                                                                .ToString();

                        // Only the exact value "N" uses ConsumeBase, passing the accessToken
                        // argument and the AccessToken regional parameter.
                        if (!string.IsNullOrEmpty(migrazione) && migrazione == "N")
                        {

                            string xmlResponseRequest = responseMetadata.RegionalParameters.GetParameter("AccessToken");

                            retValue = SissHelperBase.ConsumeBase(xmlExternalPrescription, accessToken, xmlResponseRequest, null);
                        }
                        else
                        {
                            // Defaults are used when the registry key or a value is missing, since
                            // the resulting exception is ignored; a value that is present but not
                            // numeric gives 0, because TryParse writes 0 when it fails.
                            int _timeOutMS = 90000;
                            int _maxTimeOutMS = 120000;
                            try
                            {
                                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Millewin\MilleData\Licenza\");
                                int.TryParse(key.GetValue("webServiceTimeout").ToString().Trim(), out _timeOutMS);
                                int.TryParse(key.GetValue("webServiceMaxTimeout").ToString().Trim(), out _maxTimeOutMS);
                            }
                            catch
                            {
                            }
                            retValue = SissRequest.SendData(xmlExternalPrescription, _timeOutMS, _maxTimeOutMS);
                        }

                    }
                    catch (System.TimeoutException)
                    {
                        // SendDematPrescription turns this exact text into TimeoutException.
                        retValue = "Timeout exception";
                    }
                    catch (System.Net.WebException x)
                    {
                        // Becomes AddToAsync in SendDematPrescription; the exception text also
                        // goes into both messages.
                        retValue = "Communication exception";
                        notifyMessage = x.Message;
                        internalMessage = internalMessage + x.Message;
                    }
                    catch (Exception e)
                    {
                        // Any other exception message is returned as if it were the reply and is
                        // then parsed like one.
                        retValue = e.Message;
                        notifyMessage = e.Message;
                        internalMessage = internalMessage + e.Message;
                    }

                }
            }
            finally
            {
                // logging
                DAO_BASE.DematLogManager.LogResponse(
                    retValue,
                    "IdMessage",
                    serviceName,
                    true,
                    "Debug");
            }
            return retValue;
        }

        #endregion Protected Methods
        #region private Methods



        #endregion

    }


}
