/*
 * Builds the PrescriptionDemat container for one queued prescription in three steps: actors,
 * metadata, then prescription data. Each step decodes the row's DataExt parameters again and fills
 * one part of the container. SetActors must run first, because the metadata and data steps read
 * prescriptionDemat.Actors (signer, credentials holder, patient). SetPrescriptionMetadata may
 * write back to the row: it stores a freshly built PublImpegnativa into DataExt and writes an
 * error text into Info. It then merges configuration values into RegionalParameters.
 * SetPrescriptionData parses the prescription XML and maps its nodes onto typed objects through
 * the reflection helper DeserializeNode.
 */
using Beans;
using Beans.Commons;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleAuth;
using Elvetia.Security;
using PCS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Utility;

namespace Elvetia.NORVATEC.DematClient
{
    /// <summary>
    /// Estensioni per la bean to PrescriptionDemat, il contenitore di dati usato per l'invio alla demat
    /// </summary>
    internal static class PrescriptionDematExtensionMethods
    {
        #region "Attori coinvolti"

        /// <summary>
        /// Valorizzazione Actors
        /// </summary>
        /// <param name="prescriptionDemat"></param>
        /// <param name="prescriptionRow"></param>
        /// <param name="glb_params"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        internal static bool SetActors(this PrescriptionDemat prescriptionDemat, QueueRow prescriptionRow, GateParameters glb_params, out string errorMessage)
        {
            // Stays null on every path except the one where GetAuth2F fills it; a false return
            // with a message only comes from the two-factor branch below.
            errorMessage = null;

            try
            {
                // Parameters are decoded here and again in each other step; none of the steps
                // shares a decoded dictionary.
                var xmlParams = prescriptionRow.DataExt.DecodeParameters();
                // Upper-cased once so every project comparison below can use upper-case literals;
                // "veneto" and "VENETO" take the same branch.
                var progetto = xmlParams.GetParameter("Progetto").ToUpper();
                var regioneDaParams = xmlParams.GetParameter("Regione");
                var fasciaC = xmlParams.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
                var accessToken = xmlParams.GetParameter("AccessToken");

                // paziente
                Patient paziente = DEMAT_client_safe.safe_GetPaziente(glb_params, xmlParams);

                // COPPIA DI UTENTI DA IDENTIFICARE
                User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params); //MW_UtenteCorrente;
                // These three roles come from glb_params plus the row parameters and may be null,
                // which is why the Actors initializer below converts them with ?.GetUserDemat().
                User titolareAssistito = DEMAT_client.GetTitolareAssistitoFromGlbParams(glb_params, xmlParams);
                User firmatarioRicetta = DEMAT_client.GetFirmatarioRicettaFromGlbParams(glb_params, xmlParams);
                User intestatarioRicetta = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, xmlParams);
                // The credentials chosen here feed both the certificate lookup and, through
                // setCredenzialiPerDemat, the two-factor client; the VENETO branch also reads
                // their CodiceFiscaleIntestatario.
                Eu.Teltaza.MilleCommons.Beans.Credentials credenzialiPerDemat = DEMAT_client_safe.safe_GetCredenzialiPerDemat(glb_params, xmlParams);
                // The certificate depends on the project, the credentials and the AccessToken
                // parameter, so a row without a token still reaches this call with a null or empty
                // token.
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificatoAutenticazionePerDemat = DEMAT_client.GetCertificatoAutenticazionePerDemat(progetto, credenzialiPerDemat, glb_params, accessToken);

                // AUTH2F
                var auth2f = string.Empty;
                // Project-specific extra values for the two-factor client; stays empty for
                // projects other than VENETO, UMBRIA and QUAVETIA with a primary-care physician.
                var dictExtraParams = new Dictionary<string, string>();
                if ("VENETO".Equals(progetto))
                {
                    // The option is looked up for the credentials holder's fiscal code, so the
                    // same holder gets the same pre-merger ASL code in this step and in
                    // SetPrescriptionMetadata.
                    var codiceAslPreAccorpamento = DEMAT_client_safe.safe_GetOpzionePerAssociante(glb_params, xmlParams, credenzialiPerDemat.CodiceFiscaleIntestatario, "codice_asl_pre_accorpamento");
                    dictExtraParams.Add("codice_asl_pre_accorpamento", codiceAslPreAccorpamento);
                }
                else if ("UMBRIA".Equals(progetto))
                {
                    // Taken straight from the row parameters, with no configuration lookup, unlike
                    // the VENETO value.
                    var codiceStrutturaFirmatario = xmlParams.GetParameter("CodiceStrutturaFirmatarioPrescrizioneMw");
                    dictExtraParams.Add("codice_struttura_firmatario", codiceStrutturaFirmatario);
                }
                else if ("QUAVETIA".Equals(progetto) && utenteCorrente.Tipo == TipoUtente.Medico_di_cure_primarie)
                {
                    // Only filled when the current user is a primary-care physician; for other
                    // QUAVETIA users the dictionary stays empty.
                    string cfTitolare = titolareAssistito.CodiceFiscale;
                    dictExtraParams.Add("codice_fiscale_titolare", cfTitolare);
                }

                // The credentials and regional values must be handed to the client before the
                // service lookup and the token request below, which run against that configured
                // state.
                IAuth auth2FclientIntegration = Aut2FManager.getIAuth(glb_params);
                auth2FclientIntegration.setCredenzialiPerDemat(credenzialiPerDemat);
                auth2FclientIntegration.setRegionalParams(dictExtraParams);

                var auth2FService = auth2FclientIntegration.GetAuth2FService(xmlParams);
                // The answer is a string mode: "yes" makes the token mandatory, "optional" asks
                // for it but tolerates its absence, and any other value skips the request so
                // Auth2F stays empty.
                var isAuth2FActive = auth2FclientIntegration.IsAuth2FActive(progetto, auth2FService, utenteCorrente.CodiceRegione);
                // Example: mode "yes" with a blank token returns false; mode "optional" with a
                // blank token carries on with an empty Auth2F; mode "no" never calls GetAuth2F.
                if (new string[] { "yes", "optional" }.Contains(isAuth2FActive))
                {
                    // The out parameter overwrites errorMessage, so the caller sees the two-factor
                    // client's message when false is returned.
                    auth2f = auth2FclientIntegration.GetAuth2F(progetto, auth2FService, utenteCorrente, out errorMessage);

                    if (string.IsNullOrWhiteSpace(auth2f) && !"optional".Equals(isAuth2FActive))
                    {
                        // Leaves prescriptionDemat.Actors unset, so the later steps must not run
                        // after a false result.
                        return false;
                    }
                }

                // Valorizzazione prescriptionDemat
                prescriptionDemat.Actors = new Actors()
                {
                    Paziente = paziente,
                    UtenteCorrente = utenteCorrente?.GetUserDemat(),
                    TitolareAssistito = titolareAssistito?.GetUserDemat(),
                    FirmatarioRicetta = firmatarioRicetta?.GetUserDemat(),
                    IntestatarioRicetta = intestatarioRicetta?.GetUserDemat(),
                    CredenzialiPerDemat = credenzialiPerDemat,
                    CertificatoAutenticazionePerDemat = certificatoAutenticazionePerDemat,
                    Auth2F = auth2f
                };
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reached after Actors has been assigned; every failure other than the mandatory
            // two-factor case surfaces as an exception, not as false.
            return true;
        }

        #endregion "Attori coinvolti"

        #region "Parametri prescrizione"

        /// <summary>
        /// Valorizzazione PrescriptionMetadata
        /// </summary>
        /// <param name="prescriptionDemat"></param>
        /// <param name="prescriptionRow"></param>
        /// <param name="glb_params"></param>
        /// <returns></returns>
        internal static bool SetPrescriptionMetadata(this PrescriptionDemat prescriptionDemat, QueueRow prescriptionRow, GateParameters glb_params)
        {
            try
            {
                // Decoded again here, and this dictionary may be extended with PublImpegnativa and
                // written back to the row further down.
                var xmlParams = prescriptionRow.DataExt.DecodeParameters();
                var progetto = xmlParams.GetParameter("Progetto").ToUpper();
                var idImpegnativaMw = xmlParams.GetParameter("IdImpegnativaMw");
                var stampaFac = xmlParams.GetParameter("Stampa_facsimile")?.Trim()?.ToLower();
                var idAssistitoMw = new IdMwPatient(xmlParams.GetParameter("IdAssistitoMw"));
                // Any value other than exactly "SI" counts as fascia C, so "si", "NO" or an empty
                // string all select the non-SSN path.
                bool fasciaC = !prescriptionRow.ConcessoSSN.Equals("SI");
                // A row counts as a cancellation whenever its Servizio, read through
                // DecodeFromParamsXml, is anything other than "SATPE"; SATPE rows are sends.
                bool isCancellation = !prescriptionRow.DataExt.DecodeFromParamsXml().GetParameter("Servizio").Equals("SATPE");

                // When present, the value is used as it is; when empty, the prescription XML is
                // generated below and cached in the row.
                var publImpegnativa = xmlParams.GetParameter("PublImpegnativa");
                // PublImpegnativa potrebbe non arrivare calcolata
                if (string.IsNullOrEmpty(publImpegnativa))
                {
                    // Only sends stamp the current date (yyyy-MM-dd) into the extended
                    // prescription under "DATA"; a cancellation keeps the date already stored.
                    if (!isCancellation)
                    {
                        DEMAT_client_safe.mw_SetExtendedImpegnativa(glb_params, xmlParams, "DATA", DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                    // The XML is built after the date stamp so that it can include the date just
                    // written.
                    publImpegnativa = DEMAT_client.GetXmlMwPrescriptionPre(prescriptionRow, glb_params);
                    byte[] byteContentFile = Encoding.UTF8.GetBytes(publImpegnativa);
                    // Stored as Base64 of the UTF-8 bytes, matching the encoded form expected for
                    // PublImpegnativa.
                    String base64Impegnativa = Convert.ToBase64String(byteContentFile, 0, byteContentFile.Length);
                    xmlParams.AddParameter("PublImpegnativa", base64Impegnativa);

                    // Re-encoding DataExt makes the added parameter visible to every later decode
                    // of this row, including RegionalParameters below and the decode in
                    // SetPrescriptionData.
                    prescriptionRow.DataExt = xmlParams.EncodeParameters();
                }

                // Stays empty for cancellations and for projects that need no number; only a send
                // that needs one can stop the method here.
                var nrxForDemat = string.Empty;
                if (!isCancellation && IsNrxRequiredForDemat(progetto, fasciaC))
                {
                    // VENETO rows forced to demat may use a pre-assigned IUP instead of asking for
                    // a new number; see GetNrxForDematService.
                    nrxForDemat = GetNrxForDematService(prescriptionRow, glb_params);

                    if (string.IsNullOrEmpty(nrxForDemat))
                    {
                        // Info is replaced, not appended to, and the false result tells the caller
                        // that no number was available at this workstation.
                        prescriptionRow.Info = "NRE mancanti sulla postazione" + Environment.NewLine;
                        return false;
                    }
                }

                // The three cancellation identifiers default to empty strings so that sends carry
                // empty values, not nulls.
                var nreForCancellation = string.Empty;
                var nrbeForCancellation = string.Empty;
                var pinNrbeForCancellation = string.Empty;
                if (isCancellation)
                {
                    // Taken as stored in the row parameters; nothing here checks that they are
                    // present.
                    nreForCancellation = xmlParams.GetParameter("Nre");
                    nrbeForCancellation = xmlParams.GetParameter("Nrbe");
                    pinNrbeForCancellation = xmlParams.GetParameter("PinNrbe");
                }

                // PrescriptionMetadata
                prescriptionDemat.PrescriptionMetadata = new PrescriptionMetadata()
                {
                    IsCancellation = isCancellation,
                    NreForDemat = nrxForDemat,
                    NreForCancellation = nreForCancellation,
                    NrbeForCancellation = nrbeForCancellation,
                    PinNrbeForCancellation = pinNrbeForCancellation,

                    PrescriptionRowId = prescriptionRow.Id,
                    ConcessoSSN = prescriptionRow.ConcessoSSN,
                    StampaFacsimile = stampaFac,
                    DataSetVersion = prescriptionRow.DataSetVersion,
                    Status = prescriptionRow.Status,
                    RegionalParameters = prescriptionRow.DataExt.DecodeFromParamsXml()
                };

                // A regional flag read with an empty region code; only when it converts to true is
                // a fixed IsMillelight = TRUE entry added.
                var isEnableMillelight = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "Demat_Millelight", "");
                // The ?. means a missing setting gives null, which is not equal to true, so the
                // entry is skipped.
                if (isEnableMillelight?.StringToLogic() == true)
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("IsMillelight", "TRUE");

                // RegionalParameters
                var utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

                // The four test URLs are national settings, read the same way whatever the user's
                // region.
                prescriptionDemat.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_invio_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "MELSARIX_urltest_invio_demat");
                prescriptionDemat.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_invio_demat_non_ssn = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "MELSARIX_urltest_invio_demat_non_ssn");
                prescriptionDemat.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_annulla_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "MELSARIX_urltest_annulla_demat");
                prescriptionDemat.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_annulla_demat_non_ssn = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "MELSARIX_urltest_annulla_demat_non_ssn");
                // These two options are read for the current user's region code, so users in
                // different regions can get different values.
                prescriptionDemat.PrescriptionMetadata.OPZIONE_demat_versione_promemoria = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "DEMAT_VERSIONE_PROMEMORIA", utenteCorrente.CodiceRegione);
                prescriptionDemat.PrescriptionMetadata.OPZIONE_demat_nonssn_timeout = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "DEMAT_NonSSN_timeout_secondi", utenteCorrente.CodiceRegione);
                // Reads prescriptionDemat.Actors, so SetActors must already have run;
                // FirmatarioRicetta must be non-null here.
                prescriptionDemat.PrescriptionMetadata.OPZIONE_firmatario_ha_suoi_nre = DEMAT_client_safe.safe_GetOpzionePerAssociante(glb_params, xmlParams, prescriptionDemat.Actors.FirmatarioRicetta.CodiceFiscale, "ho_miei_nre");
                // Same option name and holder as in SetActors, so the value matches the one given
                // to the two-factor client.
                prescriptionDemat.PrescriptionMetadata.OPZIONE_codice_asl_pre_accorpamento = DEMAT_client_safe.safe_GetOpzionePerAssociante(glb_params, xmlParams, prescriptionDemat.Actors.CredenzialiPerDemat.CodiceFiscaleIntestatario, "codice_asl_pre_accorpamento");
                // A field stored on the extended prescription, read back under "PROTOCOLLO".
                prescriptionDemat.PrescriptionMetadata.LAZIO_protocolloImpegnativa = DEMAT_client_safe.safe_GetExtendedImpegnativa(glb_params, xmlParams, "PROTOCOLLO");
                // Only SOLE rows look up the prepopulation version, using the assisted person's
                // holder fiscal code; every other project gets an empty string.
                prescriptionDemat.PrescriptionMetadata.SOLE_prepopolamentoVersione = string.IsNullOrWhiteSpace(progetto) ||
                    !progetto.Equals("SOLE")
                    ? string.Empty
                    : DEMAT_client_safe.safe_GetOpzionePerAssociante(glb_params, xmlParams, prescriptionDemat.Actors.TitolareAssistito.CodiceFiscale, "SOLE_prepopolamento_versione");
                // Only LANVEDOR rows look up the LANVEDOR_CUR option, keyed on the prescription
                // holder; other projects get an empty string.
                prescriptionDemat.PrescriptionMetadata.LANVEDOR_intestatarioRicetta_OpzioneLanvedorCur =
                    string.IsNullOrWhiteSpace(progetto) || !progetto.Equals("LANVEDOR")
                    ? string.Empty
                    : DEMAT_client_safe.safe_GetOpzionePerAssociante(glb_params, xmlParams, prescriptionDemat.Actors.IntestatarioRicetta.CodiceFiscale, "LANVEDOR_CUR");

                // Endpoint di test per la Galvevia (SORESA)
                prescriptionDemat.PrescriptionMetadata.OPZIONE_GALVEVIA_urltest_invio_demat_nssn = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SORESA_urltest_invio_demat_nssn");
                // Like the SORESA send URL above, this is a national setting; both stay null or
                // empty when unset.
                prescriptionDemat.PrescriptionMetadata.OPZIONE_GALVEVIA_urltest_annulla_demat_non_ssn = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SORESA_urltest_annulla_demat_nssn");

                // An empty value or "0" means no override, so the key is left out; for example
                // "15000" is added as timeout_annulla_NonSSN = "15000".
                var parameterValue = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "DEMAT_annulla_NonSSN_timeout_ms", utenteCorrente.CodiceRegione);

                if (!String.IsNullOrEmpty(parameterValue) && parameterValue != "0")
                {
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("timeout_annulla_NonSSN", parameterValue);
                }

                // The same rule applies to the SSN cancellation timeout, which goes into its own
                // key.
                parameterValue = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "DEMAT_annulla_SSN_timeout_ms", utenteCorrente.CodiceRegione);

                if (!String.IsNullOrEmpty(parameterValue) && parameterValue != "0")
                {
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("timeout_annulla_SSN", parameterValue);
                }

                // Metadati aggiuntivi
                var xMcchnIdntfctr = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr");
                // Each of these five keys is added only when the row parameters did not already
                // supply it, so a value coming from DataExt takes precedence.
                if (!prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("nome_prodotto"))
                {
                    // The fixed product name literal is the fallback when the row gives none.
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("nome_prodotto", "millewin");
                }
                if (!prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("versione_prodotto"))
                {
                    // The version helpers are called only when the key is missing, so rows that
                    // carry their own version avoid the call.
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("versione_prodotto", MilleUtils.GetVersionMw_NOT_SAFE());
                }
                if (!prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("versione_rc"))
                {
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("versione_rc", MilleUtils.GetVersionRC_NOT_SAFE());
                }
                if (!prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("mac_address"))
                {
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("mac_address", MilleUtils.GetMacAddress());
                }
                if (!prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("postazione_mw"))
                {
                    // The workstation identifier read above from the OPZIONI section is used only
                    // as this fallback.
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("postazione_mw", xMcchnIdntfctr);
                }

                // Each regional helper runs after the generic keys and refreshes only its own
                // keys; at most one of the three matches a given project.
                if ("SISS".Equals(progetto))
                {
                    AddToMetadata_RegionalParametersForSISS(prescriptionDemat, prescriptionRow, glb_params, utenteCorrente.CodiceRegione);
                }

                if ("TOSCANA".Equals(progetto))
                {
                    AddToMetadata_RegionalParametersForTOSCANA(prescriptionDemat, prescriptionRow, glb_params, utenteCorrente.CodiceRegione);
                }

                if ("CYVINIA".Equals(progetto))
                {
                    AddToMetadata_RegionalParametersForCYVINIA(prescriptionDemat, prescriptionRow, glb_params, utenteCorrente.CodiceRegione);
                }

                // A national list that is added only when set and not already supplied by the row.
                var cftfFiglio = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DM_elenco_cf_fittizi");

                if (!string.IsNullOrWhiteSpace(cftfFiglio) && !prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("elenco_cf_fittizi"))
                    prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("elenco_cf_fittizi", cftfFiglio);

                // Endpoint principale di invio
                var endpointDemat = string.Empty;

                // Only MELSARIX and LANVEDOR get an availability endpoint; other projects get an empty
                // string. fasciaC selects the non-SSN key, and a blank setting falls back to the
                // built-in address.
                if (progetto == "MELSARIX" || progetto == "LANVEDOR")
                {
                    endpointDemat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", fasciaC ? "MELSARIX_urltest_visua_demat_non_ssn" : "MELSARIX_urltest_visua_demat");

                    if (string.IsNullOrEmpty(endpointDemat))
                    {
                        endpointDemat = "https://demservice.sanita.finanze.it/DemRicettaPrescrittoServicesWeb/services/demVisualizzaPrescritto";
                    }
                }

                // Assigned for every project, so projects other than MELSARIX and LANVEDOR always
                // carry an empty endpoint.
                prescriptionDemat.PrescriptionMetadata.EndpointPrescriptionAvailibility = endpointDemat;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // A true result means the metadata is fully built; the only false return is the
            // missing-number case above.
            return true;
        }

        /// <summary>
        /// Parametri aggiuntivi SISS
        /// </summary>
        /// <param name="regionCode"></param>
        /// <param name="prescriptionDemat"></param>
        /// <param name="prescriptionRow"></param>
        /// <param name="glb_params"></param>
        /// <returns></returns>
        private static void AddToMetadata_RegionalParametersForSISS(this PrescriptionDemat prescriptionDemat, QueueRow prescriptionRow, GateParameters glb_params, string regionCode)
        {
            // Blocco per parametro di override di base URL per Regioni
            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_forcedBaseUrl"))
            {
                // Removing any incoming value first means a blank setting leaves the key absent,
                // and the Add below never meets an existing key.
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_forcedBaseUrl");
            }

            // The base URL override is a national setting; the next three SISS settings are read
            // for the fixed region code "030", not for the regionCode argument.
            var siss_baseUrlOverride = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SISS_base_url");

            if (!string.IsNullOrWhiteSpace(siss_baseUrlOverride))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_forcedBaseUrl", siss_baseUrlOverride);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_nuovaModalita"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_nuovaModalita");
            }

            // The key contains an accented character, so the stored setting name must match it
            // exactly.
            var siss_nuovaModalita = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_nuova_modalità", "030");

            if (!string.IsNullOrWhiteSpace(siss_nuovaModalita))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_nuovaModalita", siss_nuovaModalita);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_GSSC2019"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_GSSC2019");
            }

            // Same remove-then-add rule: a row value for SISS_GSSC2019 is always replaced by the
            // configured one, or dropped if the setting is blank.
            var siss_gssc2019 = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_GSSC2019", "030");

            if (!string.IsNullOrWhiteSpace(siss_gssc2019))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_GSSC2019", siss_gssc2019);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_genera_promemoria"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_genera_promemoria");
            }

            // Whether a reminder is generated follows the "030" regional setting, not any value
            // that came in with the row.
            var siss_genera_promemoria = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_genera_promemoria", "030");

            if (!string.IsNullOrWhiteSpace(siss_genera_promemoria))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_genera_promemoria", siss_genera_promemoria);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_non_unire_gruppi_cicli"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_non_unire_gruppi_cicli");
            }

            // The last SISS flag follows the same pattern; after this point none of the five SISS
            // keys can hold a value taken from the row.
            var siss_non_unire_gruppi_cicli = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_non_unire_gruppi_cicli", "030");

            if (!string.IsNullOrWhiteSpace(siss_non_unire_gruppi_cicli))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_non_unire_gruppi_cicli", siss_non_unire_gruppi_cicli);
            }

            //  PAI
            var xmlParams = prescriptionRow.DataExt.DecodeParameters();
            // PAI detection only runs for SATPE services, which SetPrescriptionMetadata treats as
            // sends, so cancellations never get PAI counters.
            if (xmlParams.ContainsKey("Servizio") && xmlParams["Servizio"].Value == "SATPE")
            {
                // The light prescription XML is a string; DocumentElement, GetValue and
                // GetOccurrences work on it with slash-separated paths under the root element.
                var tmpSat = DEMAT_client_safe.safe_GeneraPublImpegnativaStringLight(glb_params, xmlParams);
                var elementImpegnativa = tmpSat.DocumentElement();
                var isInsertPai = false;
                // Type "A" or "V" scans test prescriptions, "F" scans drug prescriptions, and any
                // other type leaves isInsertPai false.
                var codTipoImpegnativa = tmpSat.GetValue(elementImpegnativa + "/Elenco_impegnative/IMPEGNATIVA/tipo_impegnativa");

                if (codTipoImpegnativa.Equals("A") || codTipoImpegnativa.Equals("V"))
                {
                    // Renaming lets one loop cover the "varie" list as well:
                    // Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA becomes
                    // Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO, and the count
                    // includes both.
                    var xmlWithic = tmpSat.Replace("_VARIA", "_ACCERTAMENTO");
                    xmlWithic = xmlWithic.Replace("_varie", "_accertamenti");
                    var countAcc = xmlWithic.GetOccurrences(elementImpegnativa + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");

                    // Indices run from 1 to the count, matching the [i] form used in the path; for
                    // three items the paths end in [1], [2] and [3].
                    for (int i = 1; i <= countAcc; i++)
                    {
                        // The try sits inside the loop, so a failed lookup for one item is ignored
                        // and the next item is still checked.
                        try
                        {
                            // Once one pai_protocollo has been found the flag stays true and later
                            // lookups are skipped.
                            if (!isInsertPai)
                                isInsertPai = !string.IsNullOrEmpty(xmlWithic.GetValue(elementImpegnativa + "/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO[" + i + "]/pai_protocollo"));
                        }
                        catch (Exception)
                        {
                        }
                    }

                }
                else if (codTipoImpegnativa.Equals("F"))
                {
                    // Here the try wraps the whole loop, so the first failing lookup stops the
                    // scan of the remaining drugs.
                    try
                    {
                        var countFar = tmpSat.GetOccurrences(elementImpegnativa + "/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");
                        for (int i = 1; i <= countFar; i++)
                        {
                            // Every drug value is read, but only the first non-empty one changes
                            // the flag.
                            var paiVal = tmpSat.GetValue(elementImpegnativa + "/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO[" + i + "]/pai_protocollo");
                            if (!isInsertPai)
                                isInsertPai = !string.IsNullOrEmpty(paiVal);


                        }

                    }
                    catch (Exception)
                    {
                    }
                }

                //Controllo prima che non sia già stato impostato (quindi con valori negativi)
                var isPAI = prescriptionDemat.PrescriptionMetadata.RegionalParameters.GetParameter("PrescrizionePAI");
                // A value already present in PrescrizionePAI is kept; it only becomes "true" when
                // the secondary SAR project mentions PAI and a protocol was found.
                if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.GetParameter("ProgettoPerInvioSecondarioSAR").Contains("PAI"))
                {
                    if (isInsertPai)
                    {
                        isPAI = "true";
                    }
                }




                // Only the exact string "true" triggers the lookup; "TRUE" or "True" coming from
                // the row do not.
                if (isPAI == "true")
                {
                    var codiceMWDottore = xmlParams.GetParameter("IdFirmatarioPrescrizioneMw");
                    var codiceMwPaziente = xmlParams.GetParameter("IdAssistitoMw");
                    // Both identifiers are looked up for the same patient and signing doctor taken
                    // from the row parameters.
                    var coreCpcs = new CorePCS();
                    var idPai = coreCpcs.GetPaiId(codiceMwPaziente, codiceMWDottore);
                    var idPcs = coreCpcs.GetPcsId(codiceMwPaziente, codiceMWDottore);
                    // Both must be non-blank; if either is missing, any existing counter and
                    // protocol keys are left as they were.
                    if (!String.IsNullOrWhiteSpace(idPai) && !String.IsNullOrWhiteSpace(idPcs))
                    {
                        if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_contatorePai"))
                        {
                            // Removing first means Add cannot meet an existing SISS_contatorePai
                            // entry.
                            prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_contatorePai");
                        }
                        prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_contatorePai", idPai);

                        if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("SISS_nrProtocollo"))
                        {
                            prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("SISS_nrProtocollo");
                        }
                        // The PCS id goes into SISS_nrProtocollo and the PAI id into
                        // SISS_contatorePai; the two are set together.
                        prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("SISS_nrProtocollo", idPcs);
                    }

                }
            }
        }

        /// <summary>
        /// Parametri aggiuntivi Toscana
        /// </summary>
        /// <param name="regionCode"></param>
        /// <param name="prescriptionDemat"></param>
        /// <param name="prescriptionRow"></param>
        /// <param name="glb_params"></param>
        /// <returns></returns>
        private static void AddToMetadata_RegionalParametersForTOSCANA(this PrescriptionDemat prescriptionDemat, QueueRow prescriptionRow, GateParameters glb_params, string regionCode)
        {
            // Blocco per parametri di override degli URL di base per Regioni
            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("TOSCANA_url_SEND_demat"))
            {
                // Every Toscana value is read from the "mw_gate\TOSCANA" section for the caller's
                // regionCode and replaces any value the row supplied.
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("TOSCANA_url_SEND_demat");
            }

            // SSN send URL; a blank setting leaves TOSCANA_url_SEND_demat absent, not empty.
            var tos_url_SEND_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\TOSCANA", "url_eprescription_demat", regionCode);

            if (!string.IsNullOrWhiteSpace(tos_url_SEND_demat))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_url_SEND_demat", tos_url_SEND_demat);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("TOSCANA_url_DELETE_demat"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("TOSCANA_url_DELETE_demat");
            }

            // SSN cancellation URL, under its own setting name and key.
            var tos_url_DELETE_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\TOSCANA", "url_eprescription_demat_delete", regionCode);

            if (!string.IsNullOrWhiteSpace(tos_url_DELETE_demat))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_url_DELETE_demat", tos_url_DELETE_demat);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("TOSCANA_url_SEND_demat_non_ssn"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("TOSCANA_url_SEND_demat_non_ssn");
            }

            // The non-SSN send and cancellation URLs use setting names ending in _nssn, mapped to
            // keys ending in _non_ssn.
            var tos_url_SEND_demat_non_ssn = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\TOSCANA", "url_eprescription_demat_nssn", regionCode);

            if (!string.IsNullOrWhiteSpace(tos_url_SEND_demat_non_ssn))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_url_SEND_demat_non_ssn", tos_url_SEND_demat_non_ssn);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("TOSCANA_url_DELETE_demat_non_ssn"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("TOSCANA_url_DELETE_demat_non_ssn");
            }

            var tos_url_DELETE_demat_non_ssn = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\TOSCANA", "url_eprescription_demat_delete_nssn", regionCode);

            if (!string.IsNullOrWhiteSpace(tos_url_DELETE_demat_non_ssn))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_url_DELETE_demat_non_ssn", tos_url_DELETE_demat_non_ssn);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("TOSCANA_timeout_SEND_demat"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("TOSCANA_timeout_SEND_demat");
            }

            // Send and cancellation timeouts are kept as the raw strings from configuration,
            // without any number check.
            var tos_timeout_SEND_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\TOSCANA", "timeout_demat", regionCode);

            if (!string.IsNullOrWhiteSpace(tos_timeout_SEND_demat))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_timeout_SEND_demat", tos_timeout_SEND_demat);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("TOSCANA_timeout_DELETE_demat"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("TOSCANA_timeout_DELETE_demat");
            }

            // The cancellation timeout is stored under TOSCANA_timeout_DELETE_demat only when the
            // setting is not blank.
            var tos_timeout_DELETE_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\TOSCANA", "timeout_demat_canc", regionCode);

            if (!string.IsNullOrWhiteSpace(tos_timeout_DELETE_demat))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_timeout_DELETE_demat", tos_timeout_DELETE_demat);
            }
        }

        /// <summary>
        /// Parametri aggiuntivi Cyvinia
        /// </summary>
        /// <param name="regionCode"></param>
        /// <param name="prescriptionDemat"></param>
        /// <param name="prescriptionRow"></param>
        /// <param name="glb_params"></param>
        /// <returns></returns>
        private static void AddToMetadata_RegionalParametersForCYVINIA(this PrescriptionDemat prescriptionDemat, QueueRow prescriptionRow, GateParameters glb_params, string regionCode)
        {
            // Blocco per parametri di override degli URL di base per Regioni
            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("CYVINIA_url_SEND_demat"))
            {
                // The CYVINIA URL keys are filled from settings named SIRPE_* in the plain mw_gate
                // section, for the caller's regionCode.
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("CYVINIA_url_SEND_demat");
            }

            var pie_url_SEND_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SIRPE_url_invio_demat", regionCode);

            if (!string.IsNullOrWhiteSpace(pie_url_SEND_demat))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("CYVINIA_url_SEND_demat", pie_url_SEND_demat);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("CYVINIA_url_DELETE_demat"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("CYVINIA_url_DELETE_demat");
            }

            // The cancellation URL follows the same remove-then-add rule as the send URL.
            var pie_url_DELETE_demat = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SIRPE_url_annulla_demat", regionCode);

            if (!string.IsNullOrWhiteSpace(pie_url_DELETE_demat))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("CYVINIA_url_DELETE_demat", pie_url_DELETE_demat);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("CYVINIA_base64CriptoCertificate"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("CYVINIA_base64CriptoCertificate");
            }

            // The certificate is exported as PFX bytes and carried as Base64 text inside the
            // string parameters.
            var pie_cert_cripto = Convert.ToBase64String(DAO.Millewin.CyviniaUtility.GetCriptoCertificateName().Export(X509ContentType.Pfx));

            if (!string.IsNullOrWhiteSpace(pie_cert_cripto))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("CYVINIA_base64CriptoCertificate", pie_cert_cripto);
            }

            if (prescriptionDemat.PrescriptionMetadata.RegionalParameters.ContainsKey("CYVINIA_base64SslCertificate"))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Remove("CYVINIA_base64SslCertificate");
            }

            // The SSL certificate may be absent; null gives a null Base64 string, so the key is
            // simply not added.
            var pie_cert_ssl = DAO.Millewin.CyviniaUtility.GetSSLCertificateName();
            var pie_cert_ssl_base64 = pie_cert_ssl != null ? Convert.ToBase64String(pie_cert_ssl.Export(X509ContentType.Pfx)) : null;
            if (!string.IsNullOrWhiteSpace(pie_cert_ssl_base64))
            {
                prescriptionDemat.PrescriptionMetadata.RegionalParameters.Add("CYVINIA_base64SslCertificate", pie_cert_ssl_base64);
            }
        }

        #endregion "Parametri prescrizione"

        #region "Dati prescrizione estratti dal base64"

        /// <summary>
        /// Valorizzazione PrescriptionData
        /// </summary>
        /// <param name="prescriptionDemat"></param>
        /// <param name="prescriptionRow"></param>
        /// <param name="glb_params"></param>
        /// <returns></returns>
        internal static bool SetPrescriptionData(this PrescriptionDemat prescriptionDemat, QueueRow prescriptionRow, GateParameters glb_params)
        {
            try
            {
                // Decoded again after SetPrescriptionMetadata may have re-encoded DataExt, so this
                // step sees any PublImpegnativa that was added there.
                var xmlParams = prescriptionRow.DataExt.DecodeParameters();
                var progetto = xmlParams.GetParameter("Progetto").ToUpper();
                var regioneDaParams = xmlParams.GetParameter("Regione");

                // If no XML comes back, PrescriptionData stays unset and the method still returns
                // true.
                var tmpMW = DEMAT_client_safe.safe_GeneraPublImpegnativaStringLight(glb_params, xmlParams);

                if (!string.IsNullOrEmpty(tmpMW))
                {
                    //Modifiche su PublImpegnativa per specifiche su DEMAT
                    var tmpRicetta = SetPrescriptionData_UpdatePublImpegnativa(tmpMW, xmlParams);

                    // PrescriptionData
                    prescriptionDemat.PrescriptionData = new PrescriptionData();

                    // Informazioni sul catalogo
                    XDocument xDocPublImp = XDocument.Parse(tmpRicetta);
                    // The catalogue name and version come from the first matching element anywhere
                    // in the document; null when absent.
                    prescriptionDemat.PrescriptionData.CatalogoNome = xDocPublImp.Descendants("descrizione_catalogo").FirstOrDefault()?.Value;
                    prescriptionDemat.PrescriptionData.CatalogoVersione = xDocPublImp.Descendants("versione_catalogo").FirstOrDefault()?.Value;

                    // Impegnativa
                    prescriptionDemat.PrescriptionData.Impegnativa = new ImpegnativaDemat();

                    // Only the first IMPEGNATIVA is mapped; its rows (RIGA_*) are the source of
                    // the quantities used below.
                    var xmlNodeImpegnativa = xDocPublImp.Descendants("IMPEGNATIVA").ElementAt(0);
                    DeserializeNode(xmlNodeImpegnativa, prescriptionDemat.PrescriptionData.Impegnativa);

                    // Esenzione nell'impegnativa
                    var esenzioni = xmlNodeImpegnativa.Descendants("ESENZIONE");
                    // Only the first ESENZIONE inside the prescription is attached here; the
                    // separate list from Elenco_esenzioni is built further down.
                    if (esenzioni.Any())
                    {
                        prescriptionDemat.PrescriptionData.Impegnativa.Esenzione = new Exemption();
                        DeserializeNode(esenzioni.FirstOrDefault(), prescriptionDemat.PrescriptionData.Impegnativa.Esenzione);
                    }

                    // Accertamenti
                    var accertamentiXmlNodes = xDocPublImp.Descendants("PRESCRIZIONE_ACCERTAMENTO").Concat(xDocPublImp.Descendants("PRESCRIZIONE_VARIA"));
                    if (accertamentiXmlNodes.Any())
                    {
                        prescriptionDemat.PrescriptionData.Impegnativa.Accertamenti = new List<AccertamentoDemat>();

                        foreach (var accertXmlNode in accertamentiXmlNodes)
                        {

                            //Blocco per quantita da inserire sull riga
                            var io_id_prescrizione = (string)accertXmlNode.Attribute("io_id_prescrizione");
                            var io_id_problema = (string)accertXmlNode.Attribute("io_id_problema");
                            var quantita = 0;

                            var isPrelievo = false;
                            var isTracciante = false;

                            // TryParse leaves 0 when no matching row exists or its text is not a
                            // whole number, and 0 sends the code into the fallback below.
                            int.TryParse(
                                xmlNodeImpegnativa.Descendants("RIGA_IMPEGNATIVA")
                                .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione))
                                .Select(node => (string)node.Element("quantita"))
                                .FirstOrDefault(),
                                out quantita);
                            // Example: a RIGA_IMPEGNATIVA quantita of "2" gives 2 and leaves both
                            // flags false, even if prelievo or tracciante rows exist for the same
                            // id.
                            if (quantita.Equals(0))
                            {
                                // When the main row gave no quantity, the quantity is taken from
                                // the first matching RIGA_PRELIEVO row instead, and stays 0 if
                                // there is none.
                                int.TryParse(
                                    xmlNodeImpegnativa.Descendants("RIGA_PRELIEVO")
                                    .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione))
                                    .Select(node => (string)node.Element("quantita"))
                                    .FirstOrDefault(),
                                    out quantita);
                                // The prelievo and tracciante flags only record that matching rows
                                // exist, and they are checked only in this fallback.
                                if (xmlNodeImpegnativa.Descendants("RIGA_PRELIEVO")
                                    .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione)).Count() > 0)
                                {
                                    isPrelievo = true;
                                }
                                if (xmlNodeImpegnativa.Descendants("RIGA_TRACCIANTE")
                                 .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione)).Count() > 0)
                                {
                                    isTracciante = true;
                                }
                            }

                            //Blocco per sedute da inserire sulla riga
                            var sedute = 0;
                            // Sessions come only from RIGA_IMPEGNATIVA and stay 0 when the row or
                            // its sedute element is missing.
                            int.TryParse(
                                xmlNodeImpegnativa.Descendants("RIGA_IMPEGNATIVA")
                                .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione))
                                .Select(node => (string)node.Element("sedute"))
                                .FirstOrDefault(),
                                out sedute);

                            var isVaria = accertXmlNode.Name.LocalName.Equals("PRESCRIZIONE_VARIA") ? true : false;

                            // Code and code type come from the first CODICE_PRESCRIZIONE under
                            // this item; each is null when missing.
                            CodicePrescrizioneDemat codicePrescrizioneDemat = new CodicePrescrizioneDemat(
                                accertXmlNode
                                .Descendants("CODICE_PRESCRIZIONE")
                                .Select(node => (string)node.Element("codice"))
                                .FirstOrDefault(),
                                accertXmlNode
                                .Descendants("CODICE_PRESCRIZIONE")
                                .Select(node => (string)node.Element("tipo_codice"))
                                .FirstOrDefault()
                                );
                            // Allergens are collected from the whole prescription, not from this
                            // item, so every test in the prescription gets the same list.
                            var listaAllergeni = xmlNodeImpegnativa
                                .Descendants("ALLERGENI")
                                .Select(

                                node =>
                                    new AllergeneDemat((string)node.Element("oid"), (string)node.Element("codice"), (string)node.Element("valore"))
                                ).ToList();

                            AccertamentoDemat accertamento = new AccertamentoDemat();
                            // Reflection mapping runs first; the explicit assignments below then
                            // replace whatever it put into those properties.
                            DeserializeNode(accertXmlNode, accertamento);

                            //Correzioni sulla ricetta per problemi di UAT Emilia
                            if (accertXmlNode.Descendants("Trasporto") != null && accertXmlNode.Descendants("Trasporto").Count() > 0)
                            {
                                accertamento.IsTrasporto = true;
                                accertamento.Trasporto = new Trasporto();

                                var mySerializer = new XmlSerializer(typeof(Trasporto));
                                // The first Trasporto element is serialized back to text and read
                                // with XmlSerializer, so its layout must match the Trasporto
                                // class.
                                using (TextReader reader = new StringReader(accertXmlNode.Descendants("Trasporto").FirstOrDefault().ToString()))
                                {
                                    accertamento.Trasporto = (Trasporto)mySerializer.Deserialize(reader);
                                }
                                // A missing round-trip value defaults to the string "false".
                                if (accertamento.Trasporto.Andata_ritorno == null)
                                {
                                    accertamento.Trasporto.Andata_ritorno = "false";
                                }
                            }

                            // Telematic transmission defaults to a tv element equal to "true";
                            // flag_1 is read once from the whole prescription and must be "T".
                            var trasmissioneTelematica = accertXmlNode.Descendants("tv").FirstOrDefault()?.Value == "true";
                            var valoreFlag1 = xmlNodeImpegnativa.Descendants("flag_1").FirstOrDefault()?.Value == "T";
                            if (regioneDaParams.Equals("070"))
                            {
                                // For region "070" the name test replaces the tv test: a
                                // nome_prescrizione starting with "TELE 2" counts as telematic,
                                // and a missing name gives false.
                                trasmissioneTelematica = accertXmlNode.Descendants("nome_prescrizione").FirstOrDefault()?.Value.StartsWith("TELE 2") ?? false;
                            }
                            // Example: region "070", a name starting with "TELE 2" and flag_1 "T"
                            // give true; the same item with flag_1 "F" gives false.
                            accertamento.IsTelevisita = trasmissioneTelematica && valoreFlag1;

                            accertamento.Quantita_da_riga_impegnativa = quantita;
                            accertamento.Sedute_da_riga_impegnativa = sedute;
                            accertamento.Attribute_io_id_problema = io_id_problema;
                            accertamento.IsVaria = isVaria;
                            accertamento.IsPrelievo = isPrelievo;
                            accertamento.IsTracciante = isTracciante;
                            accertamento.Codice_prescrizione = codicePrescrizioneDemat;
                            accertamento.Allergeni = listaAllergeni;

                            // The extra optional tags are gathered after the main mapping, so they
                            // never overwrite mapped properties.
                            AddToData_AdditionalFieldsForAccertamento(accertXmlNode, accertamento);

                            prescriptionDemat.PrescriptionData.Impegnativa.Accertamenti.Add(accertamento);
                        }
                    }

                    // Farmaci
                    var farmaciXmlNodes = xDocPublImp.Descendants("PRESCRIZIONE_FARMACO");
                    if (farmaciXmlNodes.Any())
                    {
                        prescriptionDemat.PrescriptionData.Impegnativa.Farmaci = new List<FarmacoDemat>();

                        foreach (var farmacoXmlNode in farmaciXmlNodes)
                        {
                            // START Blocco per quantita da inserire sull riga
                            var io_id_prescrizione = (string)farmacoXmlNode.Attribute("io_id_prescrizione");
                            var io_id_problema = (string)farmacoXmlNode.Attribute("io_id_problema");

                            // Tdl is read from the IMPEGNATIVA that contains the matching row; a
                            // missing tdl element gives "false", while no matching row gives null.
                            var tdl = xmlNodeImpegnativa.Descendants("RIGA_IMPEGNATIVA")
                                .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione))
                                .Ancestors("IMPEGNATIVA")
                                .Select(node => (string)node.Element("tdl") ?? "false")
                                .FirstOrDefault();

                            var quantita = 0;
                            // The quantity prefers quantita_numero and falls back to quantita; a
                            // missing or non-numeric value gives 0.
                            int.TryParse(
                                xmlNodeImpegnativa.Descendants("RIGA_IMPEGNATIVA")
                                .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione))
                                .Select(node => (string)(node.Element("quantita_numero") ?? node.Element("quantita")))
                                .FirstOrDefault(),
                                out quantita);

                            int? ripetibilita = null; // Valore di default
                            int numRipetibilita = 1;
                            // A missing or non-numeric repeat count gives null, not 0; for example
                            // "3" gives 3 and no element gives null.
                            if (!int.TryParse(
                                xmlNodeImpegnativa.Descendants("RIGA_IMPEGNATIVA")
                                .Where(node => ((string)node.Attribute("io_id_prescrizione")).Equals(io_id_prescrizione))
                                .Select(node => (string)node.Element("numero_ripetibilita"))
                                .FirstOrDefault(),
                                out numRipetibilita))
                            {
                                ripetibilita = null;
                            }
                            else
                            {
                                ripetibilita = numRipetibilita;
                            }
                            // END

                            // Si cambia il valore assegnato nella deserializzazione con la quantità corretta da IMPEGNATIVA
                            FarmacoDemat farmaco = new FarmacoDemat();
                            // The quantity, repeat count, problem id and Tdl assigned below
                            // override anything the reflection mapping put there.
                            DeserializeNode(farmacoXmlNode, farmaco);

                            farmaco.Quantita_da_riga_impegnativa = quantita;
                            farmaco.Numero_ripetibilita_da_riga_impegnativa = ripetibilita;
                            farmaco.Attribute_io_id_problema = io_id_problema;
                            farmaco.Tdl = tdl;

                            prescriptionDemat.PrescriptionData.Impegnativa.Farmaci.Add(farmaco);
                        }
                    }

                    // Problemi
                    var problemiXmlNodes = xDocPublImp.Descendants("PROBLEMA");
                    // Each list is created only when at least one node exists, so Problemi,
                    // Consensi and Esenzioni stay null for a prescription without them.
                    if (problemiXmlNodes.Any())
                    {
                        prescriptionDemat.PrescriptionData.Problemi = new List<ProblemaDemat>();

                        foreach (var problemaXmlNode in problemiXmlNodes)
                        {
                            ProblemaDemat problema = new ProblemaDemat();
                            DeserializeNode(problemaXmlNode, problema);

                            prescriptionDemat.PrescriptionData.Problemi.Add(problema);
                        }
                    }

                    // Consensi
                    var consensiXmlNodes = xDocPublImp.Descendants("AUTORIZZAZIONE_PRIVACY");
                    if (consensiXmlNodes.Any())
                    {
                        prescriptionDemat.PrescriptionData.Consensi = new List<ConsensoDemat>();

                        foreach (var consensoXmlNode in consensiXmlNodes)
                        {
                            ConsensoDemat consenso = new ConsensoDemat();
                            DeserializeNode(consensoXmlNode, consenso);

                            prescriptionDemat.PrescriptionData.Consensi.Add(consenso);
                        }
                    }

                    // Esenzioni
                    var esenzioniXmlNodes = xDocPublImp.Descendants("Elenco_esenzioni").Descendants("ESENZIONE");
                    if (esenzioniXmlNodes.Any())
                    {
                        prescriptionDemat.PrescriptionData.Esenzioni = new List<Exemption>();

                        foreach (var exemptionXmlNode in esenzioniXmlNodes)
                        {
                            Exemption esenzione = new Exemption();
                            DeserializeNode(exemptionXmlNode, esenzione);

                            prescriptionDemat.PrescriptionData.Esenzioni.Add(esenzione);
                        }
                    }

                    // Writing the three snapshots cannot abort the step: any failure, including
                    // one in the rebuilt XML, is logged and ignored.
                    try
                    {
                        DEMAT_client.LogFile(progetto, tmpMW, "DEMAT_xml_OLD.xml", true);
                        DEMAT_client.LogFile(progetto, tmpRicetta, "DEMAT_xml_OLD_post_update.xml", true);
                        // The rebuilt XML needs Actors.Paziente from SetActors; a failure there is
                        // caught by the surrounding log handler.
                        DEMAT_client.LogFile(progetto, prescriptionDemat.PrescriptionData.GetPublImpegnativaXml(prescriptionDemat.Actors.Paziente), "DEMAT_xml_NEW.xml", true);
                    }
                    catch (Exception ex)
                    {
                        DEMAT_client.LogError("Eccezione nel salvataggio file di log: " + ex.Message, ex, "");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // True is returned even when no XML was produced and PrescriptionData was never
            // created.
            return true;
        }

        #endregion "Dati prescrizione estratti dal base64"

        #region Private

        /// <summary>
        /// Popolamento campi aggiuntivi (tutti opzionali) dell'accertamento prevista specifica UAT Jalvebex A.00.00.23
        /// </summary>
        /// <param name="accertXmlNode"></param>
        /// <param name="accertamentoDemat"></param>
        private static void AddToData_AdditionalFieldsForAccertamento(XElement accertXmlNode, AccertamentoDemat accertamentoDemat)
        {
            // Only these three tag names are copied, and only when their text is not blank.
            string[] additionalTags = new string[] { "percorso_grafico", "sub_codice_rao", "descrizione_rao" };
            // Descendants are searched at any depth and kept in document order; a tag that appears
            // twice gives two pairs with the same key.
            accertamentoDemat.AdditionalFields = accertXmlNode.Descendants()
                .Where(tag => additionalTags.Contains(tag.Name.LocalName) && !string.IsNullOrWhiteSpace(tag.Value))
                .Select(tag => new KeyValuePair<string, string>(tag.Name.LocalName, tag.Value))
                .ToList();
        }

        /// <summary>
        /// Aggiornamento Ricetta per specifica SAR
        /// </summary>
        /// <param name="xmlImpegnativaMw"></param>
        /// <param name="parametri"></param>
        /// <returns></returns>
        private static string SetPrescriptionData_UpdatePublImpegnativa(string xmlImpegnativaMw, Dictionary<string, QueueParameter> parametri)
        {
            // These values come straight from the row parameters and are inserted as text; only
            // Prenota decides whether the booking elements are added.
            string prenota = parametri.GetParameter("Prenota");
            string sms_number = parametri.GetParameter("SMS_number");
            string email = parametri.GetParameter("EMAIL_address");
            string nota_cup = parametri.GetParameter("NOTA_CUP");

            XDocument xDoc = XDocument.Parse(xmlImpegnativaMw);
            if (xDoc != null)
            {
                // Only the exact value "1" turns booking on.
                if (prenota.Equals("1"))
                {
                    // Each AddFirst puts its element at the front, so the final order inside
                    // IMPEGNATIVA is nota_cup, prenotazione_email, prenotazione_sms, prenota.
                    xDoc.Descendants("Elenco_impegnative")?.Descendants("IMPEGNATIVA")?.FirstOrDefault()?.AddFirst(new XElement("prenota", "true"));
                    xDoc.Descendants("Elenco_impegnative")?.Descendants("IMPEGNATIVA")?.FirstOrDefault()?.AddFirst(new XElement("prenotazione_sms", sms_number));
                    xDoc.Descendants("Elenco_impegnative")?.Descendants("IMPEGNATIVA")?.FirstOrDefault()?.AddFirst(new XElement("prenotazione_email", email));
                    xDoc.Descendants("Elenco_impegnative")?.Descendants("IMPEGNATIVA")?.FirstOrDefault()?.AddFirst(new XElement("nota_cup", nota_cup));
                }
                // Drugs without a non-blank mesi_validita get one derived from codice_ter; drugs
                // that already have it are left unchanged.
                foreach (var farmNodes in xDoc.Descendants("Elenco_prescrizioni_farmaci")?.Descendants("PRESCRIZIONE_FARMACO"))
                {
                    if (string.IsNullOrWhiteSpace(farmNodes.Descendants("mesi_validita").FirstOrDefault()?.Value))
                    {
                        var codterElm = farmNodes.Descendants("codice_ter").FirstOrDefault();
                        if (!string.IsNullOrWhiteSpace(codterElm?.Value))
                        {
                            // The validity is codice_ter with every "M" removed; for example "M6"
                            // becomes "6".
                            farmNodes?.AddFirst(new XElement("mesi_validita", codterElm.Value.Replace("M", "")));
                        }
                    }

                }
                // The document is written back through XDocument.ToString, so the returned text
                // has no XML declaration.
                xmlImpegnativaMw = xDoc.ToString();
            }

            return xmlImpegnativaMw;
        }

        /// <summary>
        /// Mapping impegnativa tramite Reflection
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="objNode"></param>
        private static void DeserializeNode(XElement xmlNode, object objNode)
        {
            // Every public property of the target is set, so a property without a matching element
            // or attribute is set to null.
            foreach (PropertyInfo prop in objNode.GetType().GetProperties())
            {
                // Lower-casing the property name means it only matches lower-case element and
                // attribute names; for example property Tipo_codice looks for element tipo_codice.
                string propNameToLower = prop.Name.ToLower();

                if (propNameToLower.StartsWith("attribute_"))
                {
                    // A property named Attribute_io_id_problema reads the attribute io_id_problema
                    // from this node itself, not from its descendants.
                    prop.SetValue(objNode, xmlNode.Attributes(propNameToLower.Substring("attribute_".Length)).FirstOrDefault()?.Value);
                }
                else if (prop.PropertyType.Equals(typeof(DateTime?)))
                {
                    // Nullable DateTime properties are converted with StringToDate; a missing
                    // element gives null.
                    prop.SetValue(objNode, xmlNode.Descendants(propNameToLower).FirstOrDefault()?.Value.StringToDate());
                }
                else
                {
                    // Any other property receives the text of the first descendant with that name,
                    // at any depth, so a nested element with the same name can be picked up.
                    prop.SetValue(objNode, xmlNode.Descendants(propNameToLower).FirstOrDefault()?.Value);
                }
            }
        }

        private static bool IsNrxRequiredForDemat(string projectId, bool fasciaC)
        {
            // For fascia C the project does not matter: only a national setting equal to "yes"
            // (exact, case-sensitive) requires a number, and a missing setting gives false.
            if (fasciaC)
            {
                return ((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DEMAT_fascia_c_attiva_scarico_lotti_nrc"))?.Equals("yes") ?? false;
            }

            // For SSN prescriptions only these seven projects need a number to send to demat; for
            // example "SISS" returns false here but true in IsNrxRequiredForRed.
            if (new[] { "EVRALIA", "NORLEBEX", "CYVINIA", "VENETO" }.Contains(projectId) ||
                new[] { "ABRUZZO", "CALSAVIO", "UMBRIA" }.Contains(projectId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rule for fascia C as the demat check, with a longer list of projects that need a
        /// number for the other channel.
        /// </summary>
        public static bool IsNrxRequiredForRed(string projectId, bool fasciaC)
        {
            if (fasciaC)
            {
                return ((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DEMAT_fascia_c_attiva_scarico_lotti_nrc"))?.Equals("yes") ?? false;
            }

            // Fourteen projects qualify here, including every project in the demat list.
            if (new[] { "QUAVETIA", "EVRALIA", "NORLEBEX", "TELBELIA", "LANVEDOR", "SISS", "SOLE", "TOSCANA" }.Contains(projectId) ||
                new[] { "OBDALIN", "CYVINIA", "VENETO" }.Contains(projectId) ||
                new[] { "ABRUZZO", "CALSAVIO", "UMBRIA" }.Contains(projectId))
            {
                return true;
            }

            return false;
        }

        private static string GetNrxForDematService(QueueRow prescriptionRow, GateParameters glb_params)
        {
            var xmlParams = prescriptionRow.DataExt.DecodeParameters();
            // Project, ForcedDemat and the pre-assigned IUP are all read from the row's own
            // parameters.
            var progetto = xmlParams.GetParameter("Progetto").ToUpper();
            var forcedDemat = false;
            // A missing or unparsable ForcedDemat counts as false; bool.TryParse accepts "true" or
            // "True" but not "1".
            bool.TryParse(xmlParams.GetParameter("ForcedDemat"), out forcedDemat);
            var iupPreassegnato = xmlParams.GetParameter("IupPreassegnato");

            // The pre-assigned IUP is used only when all three conditions hold: VENETO project,
            // forced demat and a non-empty IUP.
            if (progetto.Equals("VENETO") & forcedDemat && !String.IsNullOrEmpty(iupPreassegnato))
            {
                return iupPreassegnato;
            }
            else
            {
                // Every other case asks for a number through safe_GetNRx; an empty result makes
                // SetPrescriptionMetadata return false.
                return DEMAT_client_safe.safe_GetNRx(glb_params, prescriptionRow);
            }
        }

        #endregion Private
    }
}
