/*
 * Turns one queued prescription row into a PrescriptionDemat by filling its actors, its
 * transmission metadata and its clinical data. Each part is read from the row's encoded parameter
 * string (DataExt) plus the gateway parameters. The three fill methods are extension methods on
 * PrescriptionDemat and share state only through the prescription object and the row.
 * FillPrescriptionMetadata and FillPrescriptionData both dereference prescription.Actors, so
 * TryFillActors has to succeed first. FillPrescriptionMetadata can rewrite row.DataExt and
 * row.Info, and later readers of DataExt see those changes, while FillPrescriptionData maps the
 * prescription XML into typed objects through a reflection helper.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using System.Xml.Linq;

using MilleAuth;

using Beans.Commons;

using Eu.Teltaza.MilleCommons.Beans;

using Eu.Teltaza.MilleCommons.Utility;

using Elvetia.NORVATEC.DematClient;

using DAO.Millewin;

using Eu.Teltaza.MilleCommons.Beans.Beans;


using System.Reflection;

using System.Xml.Serialization;

using System.IO;

using System.Security.Cryptography.X509Certificates;

namespace PrescriptionDematImport

{
    /// <summary>
    /// Stateless holder of extension and helper methods; nothing is cached between calls, so
    /// DataExt is decoded again at every place it is read.
    /// </summary>
    internal static class PrescriptionDematBuilder

    {

        /// <summary>
        /// Resolves the patient, users, credentials and authentication certificate from the gateway
        /// and row parameters, may obtain a second-factor token, and stores them all in
        /// prescription.Actors. Returns false only when a required second factor could not be
        /// obtained; in that case Actors is left untouched and errorMessage holds whatever
        /// GetAuth2F wrote. Any exception is rethrown to the caller rather than turned into false.
        /// </summary>
        internal static bool TryFillActors(this PrescriptionDemat prescription, Beans.QueueRow row, Utility.GateParameters gateParameters, out string errorMessage)

        {

            // The out parameter has to be assigned before any return; null means no error on the
            // success path.
            errorMessage = null;

            try

            {

                Patient patient = DematClientSupport.GlbParamsHelper.GetPatientFromGlbParams(gateParameters, QueueParameterExtensionMethods.DecodeParameters(row.DataExt));

                Beans.User currentUser = DematClientSupport.GlbParamsHelper.GetCurrentUser(gateParameters);

                Beans.User titolareAssistito = DEMAT_client.GetTitolareAssistitoFromGlbParams(gateParameters, QueueParameterExtensionMethods.DecodeParameters(row.DataExt));

                Beans.User firmatarioRicetta = DEMAT_client.GetFirmatarioRicettaFromGlbParams(gateParameters, QueueParameterExtensionMethods.DecodeParameters(row.DataExt));

                Beans.User getIntestatarioRicettaFromGlbParams = DEMAT_client.GetIntestatarioRicettaFromGlbParams(gateParameters, QueueParameterExtensionMethods.DecodeParameters(row.DataExt));

                Credentials credenziali = DematClientSupport.GlbParamsHelper.GetCredenzialiPerDemat(gateParameters, QueueParameterExtensionMethods.DecodeParameters(row.DataExt));

                // The certificate depends on the upper-cased SACO parameter and on the credentials
                // resolved just above, so the credentials must be read first.
                System.Security.Cryptography.X509Certificates.X509Certificate2 getCertificatoAutenticazionePerDemat = DEMAT_client.GetCertificatoAutenticazionePerDemat(QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "SACO").ToUpper(), credenziali, gateParameters);

                string auth2F = string.Empty;

                // Second-factor authentication is attempted only when FirstDload equals "true"
                // after trimming and lower-casing, so " TRUE " qualifies; for any other value
                // auth2F stays empty and the actors are filled without it.
                bool queueParameter = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "FirstDload").Trim().ToLower() == "true";

                if (queueParameter)

                {

                    // Regional parameters for the auth service. Which single key is added depends
                    // on the demat type below, and any other type sends an empty dictionary.
                    Dictionary<string, string> parameters = new Dictionary<string, string>();

                    string dematType = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "SACO").ToUpper();

                    if ("AUT".Equals(dematType))

                    {

                        string codRegAo = DematClientSupport.GlbParamsHelper.GetUserOption(gateParameters, QueueParameterExtensionMethods.DecodeParameters(row.DataExt), credenziali.CodiceFiscaleIntestatario, "OPZIONE_codice_asl_pre_accorpamento");

                        parameters.Add("OPZIONE_codice_asl_pre_accorpamento", codRegAo);

                    }

                    else if ("PS".Equals(dematType))

                    {

                        string codice_regionale_ospedale = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "Codice_Regionale_Ospedale");

                        parameters.Add("id_ospedale_adt", codice_regionale_ospedale);

                    }

                    else if ("SAC".Equals(dematType) && currentUser.Tipo == TipoUtente.PRESCRITTORE)

                    {

                        // The assistito's fiscal code is sent only for SAC rows whose current user
                        // is a prescriber.
                        string codiceFiscaleAssistito = titolareAssistito.CodiceFiscale;

                        parameters.Add("codiceFiscaleAssistito", codiceFiscaleAssistito);

                    }

                    // The auth object is given the credentials and regional parameters before it
                    // is asked which 2F service applies and whether 2F is active, so these calls
                    // keep this order.
                    IAuth call = IAuthManager.getInstance(gateParameters);

                    call.setCredenzialiPerDemat(credenziali);

                    call.setRegionalParams(parameters);

                    Auth2FConstants.Auth2FService get2FMethod = call.GetAuth2FService(QueueParameterExtensionMethods.DecodeParameters(row.DataExt));

                    string is2FActive = call.IsAuth2FActive(dematType, get2FMethod, currentUser.CodiceRegione);

                    // Only "BASIC" and "OPTIONAL" trigger a token request; any other answer skips
                    // 2F entirely.
                    if (new string[] { "BASIC", "OPTIONAL" }.Contains(is2FActive))

                    {

                        auth2F = call.GetAuth2F(dematType, get2FMethod, currentUser, ref errorMessage);

                        // An empty token aborts only under BASIC. Example: BASIC with a blank
                        // token returns false, while OPTIONAL with a blank token goes on to the
                        // Actors assignment with an empty Auth2F.
                        if (string.IsNullOrWhiteSpace(auth2F) && !"OPTIONAL".Equals(is2FActive))

                        {

                            return false;

                        }

                    }

                }

                // Each user is converted with GetUserDemat only when present, so a missing user
                // becomes a null actor instead of failing here; the patient, credentials and
                // certificate are stored as returned.
                prescription.Actors = new Actors()

                {

                    Paziente = patient,

                    UtenteCorrente = currentUser != null ? Beans.UserExtensionMethods.GetUserDemat(currentUser) : null,

                    TitolareAssistito = titolareAssistito != null ? Beans.UserExtensionMethods.GetUserDemat(titolareAssistito) : null,

                    FirmatarioRicetta = firmatarioRicetta != null ? Beans.UserExtensionMethods.GetUserDemat(firmatarioRicetta) : null,

                    IntestatarioRicetta = getIntestatarioRicettaFromGlbParams != null ? Beans.UserExtensionMethods.GetUserDemat(getIntestatarioRicettaFromGlbParams) : null,

                    CredenzialiPerDemat = credenziali,

                    CertificatoAutenticazionePerDemat = getCertificatoAutenticazionePerDemat,

                    Auth2F = auth2F,

                };

            }

            catch (Exception ex)

            {

                throw ex;

            }

            return true;

        }

        /// <summary>
        /// Fills prescription.PrescriptionMetadata from the row, its parameters and configuration
        /// resources. Needs prescription.Actors with non-null FirmatarioRicetta and
        /// CredenzialiPerDemat, plus TitolareAssistito for PS rows and IntestatarioRicetta for DA
        /// rows. Returns false without assigning metadata when an NRE is required but none is
        /// obtained. By then the row's DataExt may already have been rewritten.
        /// </summary>
        internal static bool FillPrescriptionMetadata(this PrescriptionDemat prescription, Beans.QueueRow row, Utility.GateParameters gateParameters)

        {

            try

            {

                Dictionary<string, QueueParameter> queueParameters = QueueParameterExtensionMethods.DecodeParameters(row.DataExt);

                string dematType = QueueParameterExtensionMethods.GetParameter(queueParameters, "SACO").ToUpper();

                string idRicettaSalute = QueueParameterExtensionMethods.GetParameter(queueParameters, "Id_Ricetta_Salute");

                Beans.IdMwPatient idMwPatient = new Beans.IdMwPatient(QueueParameterExtensionMethods.GetParameter(queueParameters, "PatientId"));

                // Any ConcessoSSN value other than "2" counts as SSN-covered; for example, "1"
                // gives true and "2" gives false.
                bool concessoSSN = !row.ConcessoSSN.Equals("2");

                // A row is a cancellation whenever IsCancellation decodes to anything other than
                // the "|None|" marker.
                bool isCancellation = !row.DataExt.DecodeFromParamsXml().GetParameter("IsCancellation").Equals("|None|");

                string standInBase64 = QueueParameterExtensionMethods.GetParameter(queueParameters, "standInDemat");

                // The standInDemat parameter is computed once per row. When it is absent it is
                // fetched and stored base64-encoded back into DataExt, so later runs on the same
                // row find it and skip this block.
                if (string.IsNullOrEmpty(standInBase64))

                {

                    if (!isCancellation)

                    {

                        // The demat start time is stamped in local time, and only for
                        // non-cancellation rows.
                        DematClientSupport.GlbParamsHelper.SetGlbParam(gateParameters, queueParameters, "InizioDemat", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    }

                    standInBase64 = DEMAT_client.GetStandInDemat(row, gateParameters);

                    // The fetched value is UTF-8 encoded and then base64-encoded; for example, a
                    // fetched "abc" is stored as "YWJj".
                    byte[] standInBytes = Encoding.UTF8.GetBytes(standInBase64);

                    string base64String = Convert.ToBase64String(standInBytes, 0, standInBytes.Length);

                    queueParameters.AddParameter("standInDemat", base64String);

                    // Writing the updated dictionary back into row.DataExt makes the new parameter
                    // visible to the later DecodeFromParamsXml call and to every later reader of
                    // the row.
                    row.DataExt = QueueParameterExtensionMethods.EncodeParameters(queueParameters);

                }

                string nreForDemat = string.Empty;

                // Cancellations never request an NRE; other rows request one only when
                // IsNreForDematRequired says so.
                if (!isCancellation && IsNreForDematRequired(dematType, concessoSSN))

                {

                    nreForDemat = GetNreForDemat(row, gateParameters);

                    if (string.IsNullOrEmpty(nreForDemat))

                    {

                        // The message replaces any previous text in row.Info, so the caller can
                        // report why the row stopped.
                        row.Info = "Non è stato possibile reperire un NRE valido per la Demat" + Environment.NewLine;

                        return false;

                    }

                }

                string nreForCancellation = string.Empty;

                string nrbeForCancellation = string.Empty;

                string pinNrbeForCancellation = string.Empty;

                // Cancellation identifiers are read only for cancellations; otherwise the three
                // values stay empty strings, not null.
                if (isCancellation)

                {

                    nreForCancellation = QueueParameterExtensionMethods.GetParameter(queueParameters, "NreForCancellation");

                    nrbeForCancellation = QueueParameterExtensionMethods.GetParameter(queueParameters, "NrbeForCancellation");

                    pinNrbeForCancellation = QueueParameterExtensionMethods.GetParameter(queueParameters, "PinNrbeForCancellation");

                }

                prescription.PrescriptionMetadata = new PrescriptionMetadata();

                prescription.PrescriptionMetadata.IsCancellation = isCancellation;

                prescription.PrescriptionMetadata.NreForDemat = nreForDemat;

                prescription.PrescriptionMetadata.NreForCancellation = nreForCancellation;

                prescription.PrescriptionMetadata.NrbeForCancellation = nrbeForCancellation;

                prescription.PrescriptionMetadata.PinNrbeForCancellation = pinNrbeForCancellation;

                prescription.PrescriptionMetadata.PrescriptionRowId = row.Id;

                prescription.PrescriptionMetadata.concessoSSN = row.ConcessoSSN;

                prescription.PrescriptionMetadata.DataSetVersion = row.DataSetVersion;

                prescription.PrescriptionMetadata.Status = row.Status;

                // Decoded from the current DataExt, so it includes standInDemat if that parameter
                // was just added above.
                prescription.PrescriptionMetadata.RegionalParameters = row.DataExt.DecodeFromParamsXml();

                // Read with an empty region code, unlike the options below that use the current
                // user's region.
                string limitDematRegionalCache = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DEMAT", "OPZIONE_limit_demat_regional_config_cache", "");

                if (limitDematRegionalCache != null && limitDematRegionalCache.StringToLogic())

                {

                    prescription.PrescriptionMetadata.RegionalParameters.Add("limitDematRegionalCache", "true");

                }

                // Read again from the gateway rather than from Actors; its CodiceRegione selects
                // the regional resources below.
                Beans.User currentUser = DematClientSupport.GlbParamsHelper.GetCurrentUser(gateParameters);

                prescription.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_invio_demat = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", "OPZIONE_MELSARIX_urltest_invio_demat");

                prescription.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_invio_demat_non_ssn = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", "OPZIONE_MELSARIX_urltest_invio_demat_non_ssn");

                prescription.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_annulla_demat = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", "OPZIONE_MELSARIX_urltest_annulla_demat");

                prescription.PrescriptionMetadata.OPZIONE_MELSARIX_urltest_annulla_demat_non_ssn = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", "OPZIONE_MELSARIX_urltest_annulla_demat_non_ssn");

                prescription.PrescriptionMetadata.OPZIONE_demat_versione_promemoria = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DEMAT", "OPZIONE_demat_versione_promemoria", currentUser.CodiceRegione);

                prescription.PrescriptionMetadata.OPZIONE_demat_nonssn_timeout = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DEMAT", "OPZIONE_demat_nonssn_timeout", currentUser.CodiceRegione);

                // These options are looked up by actor fiscal code, which is why Actors must
                // already be filled when this method runs.
                prescription.PrescriptionMetadata.OPZIONE_firmatario_ha_suoi_nre = DematClientSupport.GlbParamsHelper.GetUserOption(gateParameters, queueParameters, prescription.Actors.FirmatarioRicetta.CodiceFiscale, "OPZIONE_firmatario_ha_suoi_nre");

                prescription.PrescriptionMetadata.OPZIONE_codice_asl_pre_accorpamento = DematClientSupport.GlbParamsHelper.GetUserOption(gateParameters, queueParameters, prescription.Actors.CredenzialiPerDemat.CodiceFiscaleIntestatario, "OPZIONE_codice_asl_pre_accorpamento");

                prescription.PrescriptionMetadata.LAZIO_protocolloImpegnativa = DematClientSupport.GlbParamsHelper.GetRegionalOption(gateParameters, queueParameters, "LAZIO_protocolloImpegnativa");

                prescription.PrescriptionMetadata.SOLE_OPZIONE_mcchn_idntfctr = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("SOLE", "OPZIONE_mcchn_idntfctr");

                // The assistito's option is read only for PS rows and the IntestatarioRicetta
                // option only for DA rows. All other types get an empty string and never touch
                // those actors.
                prescription.PrescriptionMetadata.SOLE_prepopolamentoVersione = !dematType.Equals("PS") ? string.Empty : DematClientSupport.GlbParamsHelper.GetUserOption(gateParameters, queueParameters, prescription.Actors.TitolareAssistito.CodiceFiscale, "codiceFiscaleAssistito");

                prescription.PrescriptionMetadata.LANVEDOR_intestatarioRicetta_OpzioneLanvedorCur = !dematType.Equals("DA") ? string.Empty : DematClientSupport.GlbParamsHelper.GetUserOption(gateParameters, queueParameters, prescription.Actors.IntestatarioRicetta.CodiceFiscale, "OPZIONE_OpzioneLanvedorCur");

                string accessoVoucherPerDemat = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DEMAT", "TOSCANA_demat_accesso_voucher", currentUser.CodiceRegione);

                // Regional options are forwarded only when set and not "0". The variable is reused
                // for the Telbelia option below.
                if (!string.IsNullOrEmpty(accessoVoucherPerDemat) && accessoVoucherPerDemat != "0")

                {

                    prescription.PrescriptionMetadata.RegionalParameters.Add("TOSCANA_demat_accesso_voucher", accessoVoucherPerDemat);

                }

                accessoVoucherPerDemat = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("DEMAT", "TELBELIA_visualizza_stampa_cup_anche_attesa", currentUser.CodiceRegione);

                if (!string.IsNullOrEmpty(accessoVoucherPerDemat) && accessoVoucherPerDemat != "0")

                {

                    prescription.PrescriptionMetadata.RegionalParameters.Add("TELBELIA_visualizza_stampa_cup_anche_attesa", accessoVoucherPerDemat);

                }

                // Only PS and DA rows get an availability endpoint, and the SSN flag picks the
                // resource key; for example, a PS row with ConcessoSSN "2" reads the non-SSN key.
                // Other types keep an empty string.
                string endpointPrescriptionAvailibility = string.Empty;

                if (dematType == "PS" || dematType == "DA")

                {

                    endpointPrescriptionAvailibility = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", concessoSSN ? "urlreprice_multi_invio_demat" : "urlreprice_multi_invio_demat_non_ssn");

                    if (string.IsNullOrEmpty(endpointPrescriptionAvailibility))

                    {

                        endpointPrescriptionAvailibility = "urlreprice_multi_invio_demat";

                    }

                }

                prescription.PrescriptionMetadata.EndpointPrescriptionAvailibility = endpointPrescriptionAvailibility;

            }

            catch (Exception ex)

            {

                throw ex;

            }

            return true;

        }

        /// <summary>
        /// Builds prescription.PrescriptionData from the XML returned by GetPublImpegnativaXml.
        /// When that XML is null or empty nothing is assigned and true is still returned. Otherwise
        /// the XML is first normalised by DefaultPrescriptionXMLFromPublXML. The first Impegnativa,
        /// its exemptions, visits and exams, drugs, problems and consents are then mapped into
        /// typed objects. Logging reads prescription.Actors.Paziente, so TryFillActors should run
        /// first.
        /// </summary>
        internal static bool FillPrescriptionData(this PrescriptionDemat prescription, Beans.QueueRow row, Utility.GateParameters gateParameters)

        {

            try

            {

                Dictionary<string, QueueParameter> queueParameters = QueueParameterExtensionMethods.DecodeParameters(row.DataExt);

                string dematType = QueueParameterExtensionMethods.GetParameter(queueParameters, "SACO").ToUpper();

                string publImpegnativaXml = DematClientSupport.GlbParamsHelper.GetPublImpegnativaXml(gateParameters, queueParameters);

                if (!string.IsNullOrEmpty(publImpegnativaXml))

                {

                    string defaultPrescriptionXml = DefaultPrescriptionXMLFromPublXML(publImpegnativaXml, queueParameters);

                    prescription.PrescriptionData = new PrescriptionData();

                    XDocument prescriptionDataDoc = XDocument.Parse(defaultPrescriptionXml);

                    // Catalog and Version come from their first occurrence anywhere in the
                    // document and become null when absent.
                    prescription.PrescriptionData.CatalogoNome = prescriptionDataDoc.Descendants("Catalog").FirstOrDefault()?.Value;

                    prescription.PrescriptionData.CatalogoVersione = prescriptionDataDoc.Descendants("Version").FirstOrDefault()?.Value;

                    prescription.PrescriptionData.Impegnativa = new ImpegnativaDemat();

                    // ElementAt(0) requires at least one Impegnativa; a document without one
                    // throws, and the outer catch rethrows the exception.
                    XElement impegnativaConcreta = prescriptionDataDoc.Descendants("Impegnativa").ElementAt(0);

                    SetPropertiesFromXElement(impegnativaConcreta, prescription.PrescriptionData.Impegnativa);

                    IEnumerable<XElement> entitlement = impegnativaConcreta.Descendants("Entitlement");

                    // Only the first Entitlement of this Impegnativa becomes Esenzione; the list
                    // across all Impegnativa elements is built separately further down.
                    if (entitlement.Any())

                    {

                        prescription.PrescriptionData.Impegnativa.Esenzione = new Exemption();

                        SetPropertiesFromXElement(entitlement.FirstOrDefault(), prescription.PrescriptionData.Impegnativa.Esenzione);

                    }

                    // Concat yields every Visite element before any Esami element, so Accertamenti
                    // keeps that order.
                    var accertamentiXElement = prescriptionDataDoc.Descendants("Visite").Concat(prescriptionDataDoc.Descendants("Esami"));

                    if (accertamentiXElement.Any())

                    {

                        prescription.PrescriptionData.Impegnativa.Accertamenti = new List<AccertamentoDemat>();

                        foreach (XElement el in accertamentiXElement)

                        {

                            // NreUid links this element to the Prescription, Visits, Diagnosis,
                            // ProtocolDescription and Tracer elements looked up below.
                            string uuid = (string)el.Attribute("NreUid");

                            string prestazioneMwid = (string)el.Attribute("NreMWId");

                            int PIQuantita = 0;

                            int PISedute = 0;

                            bool PIIsPrelievo = false;

                            bool PIIsTracciante = false;

                            // The quantity comes from the Prescription with the same NreUid. When
                            // that quantity is missing or not an integer, TryParse leaves 0, which
                            // triggers the Visits fallback. Example: a Quantity of "2" sets 2 and
                            // skips the fallback, while "x" leaves 0.
                            int.TryParse(impegnativaConcreta.Descendants("Prescription").Where(node => ((string)node.Attribute("NreUid")).Equals(uuid)).Select((Func<XElement, string>)((XElement node) => (string)node.Element("Quantity"))).FirstOrDefault(), out PIQuantita);

                            if (PIQuantita.Equals(0))

                            {

                                // The withdrawal and tracer flags are set only on this fallback
                                // path, so an element whose Prescription quantity parsed as
                                // non-zero never gets them.
                                int.TryParse(impegnativaConcreta.Descendants("Visits").Where(node => ((string)node.Attribute("NreUid")).Equals(uuid)).Select((Func<XElement, string>)((XElement node) => (string)node.Element("Quantity"))).FirstOrDefault(), out PIQuantita);

                                if (impegnativaConcreta.Descendants("ProtocolDescription").Count(node => ((string)node.Attribute("NreUid")).Equals(uuid)) > 0)

                                {

                                    PIIsPrelievo = true;

                                }

                                if (impegnativaConcreta.Descendants("Tracer").Count(node => ((string)node.Attribute("NreUid")).Equals(uuid)) > 0)

                                {

                                    PIIsTracciante = true;

                                }

                            }

                            // Sessions come from the Diagnosis with the same NreUid; an absent or
                            // non-numeric value gives 0.
                            int.TryParse(impegnativaConcreta.Descendants("Diagnosis").Where(node => ((string)node.Attribute("NreUid")).Equals(uuid)).Select((Func<XElement, string>)((XElement node) => (string)node.Element("Quantity"))).FirstOrDefault(), out PISedute);

                            // The element comes from the Visite or Esami sequences, so its local
                            // name is compared here against "Visite".
                            bool IsVaria = el.Name.LocalName.Equals("Visite") ? true : false;

                            // The code and description are read from the first Prescription nested
                            // inside this element, and each is null when absent.
                            CodicePrescrizioneDemat codice_prescrizione = new CodicePrescrizioneDemat(el.Descendants("Prescription").Select((Func<XElement, string>)((XElement node) => (string)node.Element("Code"))).FirstOrDefault(), el.Descendants("Prescription").Select((Func<XElement, string>)((XElement node) => (string)node.Element("Description"))).FirstOrDefault());

                            // Allergens are collected from the whole Impegnativa, not from this
                            // element, so every item receives a fresh list with the same
                            // allergens.
                            List<AllergeneDemat> allergeni = impegnativaConcreta.Descendants("Allergen").Select((Func<XElement, AllergeneDemat>)((XElement node) => new AllergeneDemat((string)node.Element("CodeBenefitsMapping"), (string)node.Element("Description"), (string)node.Element("Code")))).ToList();

                            AccertamentoDemat item = new AccertamentoDemat();

                            // Generic properties are mapped by the reflection helper first; the
                            // explicit assignments that follow overwrite any values it set for the
                            // same properties.
                            SetPropertiesFromXElement(el, item);

                            // Only the first Transfer element is deserialized. Its markup has to
                            // match the XmlSerializer layout of Trasporto, or Deserialize throws.
                            if (el.Descendants("Transfer") != null && el.Descendants("Transfer").Count() > 0)

                            {

                                item.IsTrasporto = true;

                                item.Trasporto = new Trasporto();

                                XmlSerializer trasportoSerializer = new XmlSerializer(typeof(Eu.Teltaza.MilleCommons.Beans.Trasporto));

                                using (TextReader reader = new StringReader(el.Descendants("Transfer").FirstOrDefault().ToString()))

                                {

                                    item.Trasporto = (Trasporto)trasportoSerializer.Deserialize(reader);

                                }

                                // A missing round-trip flag is set to the string "false", so
                                // consumers never see null there.
                                if (item.Trasporto.Andata_ritorno == null)

                                {

                                    item.Trasporto.Andata_ritorno = "false";

                                }

                            }

                            // Televisit is true only when this element's first IsTelevisit and the
                            // first IsTelevisit under the Impegnativa are both exactly "true";
                            // "True" or a missing element yields false.
                            bool isTelevisita = el.Descendants("IsTelevisit").FirstOrDefault()?.Value == "true";

                            bool pieceTelevisita = impegnativaConcreta.Descendants("IsTelevisit").FirstOrDefault()?.Value == "true";

                            item.IsTelevisita = isTelevisita && pieceTelevisita;

                            item.Quantita_da_riga_impegnativa = PIQuantita;

                            item.Sedute_da_riga_impegnativa = PISedute;

                            item.IsVaria = IsVaria;

                            item.IsPrelievo = PIIsPrelievo;

                            item.IsTracciante = PIIsTracciante;

                            item.Codice_prescrizione = codice_prescrizione;

                            item.Allergeni = allergeni;

                            prescription.PrescriptionData.Impegnativa.Accertamenti.Add(item);

                        }

                    }

                    var Farmaci = prescriptionDataDoc.Descendants("Pharmas");

                    if (Farmaci.Any())

                    {

                        prescription.PrescriptionData.Impegnativa.Farmaci = new List<FarmacoDemat>();

                        foreach (XElement el in Farmaci)

                        {

                            string uuid = (string)el.Attribute("NreUid");

                            string prescriptionMWId = (string)el.Attribute("NreMWId");

                            // Tdl is the PresMWId of the Impegnativa that encloses the matching
                            // Prescription, or "true" when that Impegnativa has no PresMWId. With
                            // no matching Prescription it is null.
                            string tdl = impegnativaConcreta.Descendants("Prescription").Where(node => ((string)node.Attribute("NreUid")).Equals(uuid)).Ancestors("Impegnativa").Select((Func<XElement, string>)((XElement node) => (string)node.Element("PresMWId") ?? "true")).FirstOrDefault();

                            int piQt = 0;

                            // ValueCool is preferred, and Quantity is used only when no ValueCool
                            // element exists; an existing but non-numeric ValueCool leaves 0.
                            int.TryParse(impegnativaConcreta.Descendants("Prescription").Where(node => ((string)node.Attribute("NreUid")).Equals(uuid)).Select((Func<XElement, string>)((XElement node) => (string)(node.Element("ValueCool") ?? node.Element("Quantity")))).FirstOrDefault(), out piQt);

                            int piNQt;

                            // Repeatability stays null when ValueDose is absent or not an integer,
                            // so callers can tell "not given" from 0; for example, "3" becomes 3.
                            int? rPPiNr = (int.TryParse(impegnativaConcreta.Descendants("Prescription").Where(node => ((string)node.Attribute("NreUid")).Equals(uuid)).Select((Func<XElement, string>)((XElement node) => (string)node.Element("ValueDose"))).FirstOrDefault(), out piNQt) ? new int?(piNQt) : null);

                            FarmacoDemat item = new FarmacoDemat();

                            SetPropertiesFromXElement(el, item);

                            item.Quantita_da_riga_impegnativa = piQt;

                            item.Numero_ripetibilita_da_riga_impegnativa = rPPiNr;

                            item.Tdl = tdl;

                            prescription.PrescriptionData.Impegnativa.Farmaci.Add(item);

                        }

                    }

                    var Problemi = prescriptionDataDoc.Descendants("Pathology");

                    if (Problemi.Any())

                    {

                        prescription.PrescriptionData.Problemi = new List<ProblemaDemat>();

                        foreach (XElement el in Problemi)

                        {

                            ProblemaDemat item = new ProblemaDemat();

                            SetPropertiesFromXElement(el, item);

                            prescription.PrescriptionData.Problemi.Add(item);

                        }

                    }

                    var Consensi = prescriptionDataDoc.Descendants("Consenses");

                    if (Consensi.Any())

                    {

                        prescription.PrescriptionData.Consensi = new List<ConsensoDemat>();

                        foreach (XElement el in Consensi)

                        {

                            ConsensoDemat item = new ConsensoDemat();

                            SetPropertiesFromXElement(el, item);

                            prescription.PrescriptionData.Consensi.Add(item);

                        }

                    }

                    // Unlike Esenzione above, this list gathers the Entitlement elements under
                    // every Impegnativa in the document.
                    var Esenzioni = prescriptionDataDoc.Descendants("Impegnativa").Descendants("Entitlement");

                    if (Esenzioni.Any())

                    {

                        prescription.PrescriptionData.Esenzioni = new List<Exemption>();

                        foreach (XElement el in Esenzioni)

                        {

                            Exemption item = new Exemption();

                            SetPropertiesFromXElement(el, item);

                            prescription.PrescriptionData.Esenzioni.Add(item);

                        }

                    }

                    // Logging failures are caught and recorded here, so they cannot fail the data
                    // build.
                    try

                    {

                        DEMAT_client.LogDematXml(dematType, publImpegnativaXml, "xml", true);

                        DEMAT_client.LogDematXml(dematType, defaultPrescriptionXml, "JSON", true);

                        // The third log regenerates XML from the newly built PrescriptionData and
                        // the patient in Actors; a missing Actors fails only this logging step.
                        DEMAT_client.LogDematXml(dematType, prescription.PrescriptionData.GetPublImpegnativaXml(prescription.Actors.Paziente), "Symbolic_NRE", true);

                    }

                    catch (Exception ex)

                    {

                        DEMAT_client.LogException("Exception durante il log in DB delle XML Dedicate: " + ex.Message, ex, "");

                    }

                }

            }

            catch (Exception ex)

            {

                throw ex;

            }

            return true;

        }

        /// <summary>
        /// Normalises the prescription XML before mapping. For one specific NRType value it
        /// prepends four type elements to the first Impegnativa. It also gives every Pharmas
        /// element under a Prescription a Description when the first one is missing or blank.
        /// XDocument.Parse throws on malformed input.
        /// </summary>
        private static string DefaultPrescriptionXMLFromPublXML(string publImpegnativa, Dictionary<string, QueueParameter> rParams)

        {

            // All four values are read every time but used only in the NRType branch.
            string NRType = QueueParameterExtensionMethods.GetParameter(rParams, "NRType");

            string NReType = QueueParameterExtensionMethods.GetParameter(rParams, "NReType");

            string TDL = QueueParameterExtensionMethods.GetParameter(rParams, "TDL");

            string LinesType = QueueParameterExtensionMethods.GetParameter(rParams, "LinesType");

            XDocument doc = XDocument.Parse(publImpegnativa);

            if (doc != null)

            {

                if (NRType.Equals("8662984"))

                {

                    XElement impegnativa = doc.Descendants("PublImpegnativa")?.Descendants("Impegnativa").FirstOrDefault();

                    // Each AddFirst inserts at the front, so the final child order is
                    // Introduction, LineType, NreType, NrType, then the existing children. With no
                    // Impegnativa under PublImpegnativa nothing is added.
                    impegnativa?.AddFirst(new XElement("NrType", "Farm"));

                    impegnativa?.AddFirst(new XElement("NreType", NReType));

                    impegnativa?.AddFirst(new XElement("LineType", TDL));

                    impegnativa?.AddFirst(new XElement("Introduction", LinesType));

                }

                IEnumerable<XElement> prescriptions = doc.Descendants("Prescription");

                if (prescriptions != null)

                {

                    foreach (XElement el in prescriptions.Descendants("Pharmas"))

                    {

                        // When the first Description is missing or blank, a new first-child
                        // Description is built from the first Code with every "|" removed; for
                        // example, Code "AB|12|" gives "AB12". An existing blank Description stays
                        // after the new one, and a blank Code adds nothing.
                        if (string.IsNullOrWhiteSpace(el.Descendants("Description").FirstOrDefault()?.Value))

                        {

                            XElement QD_value = el.Descendants("Code").FirstOrDefault();

                            if (!string.IsNullOrWhiteSpace(QD_value?.Value))

                            {

                                el?.AddFirst(new XElement("Description", QD_value.Value.Replace("|", "")));

                            }

                        }

                    }

                    // The result is the re-serialized XDocument, so its formatting can differ from
                    // the input even when nothing was added, and XDocument.ToString omits any XML
                    // declaration.
                    publImpegnativa = doc.ToString();

                }

            }

            return publImpegnativa;

        }

        /// <summary>
        /// Copies values from an XML element into the public properties of s, matching on the
        /// lower-cased property name. A property whose name starts with "attribute" reads the
        /// attribute named by the rest of the name; for example, AttributeNreUid reads nreuid.
        /// DateTime? properties are parsed with StringToDate, and all others receive the raw
        /// string, so they must accept a string. Every property is assigned, so a missing node sets
        /// null and overwrites any earlier value.
        /// </summary>
        private static void SetPropertiesFromXElement(XElement node, object s)

        {

            foreach (PropertyInfo prop in s.GetType().GetProperties())

            {

                string name = prop.Name.ToLower();

                if (name.StartsWith("attribute"))

                {

                    prop.SetValue(s, node.Attributes(name.Substring("attribute".Length)).FirstOrDefault()?.Value);

                }

                else if (prop.PropertyType.Equals(typeof(DateTime?)))

                {

                    // Descendants searches the whole subtree and XML names are case-sensitive.
                    // Only a lower-case element such as <codice> matches a property named Codice,
                    // and the first match at any depth wins.
                    prop.SetValue(s, node.Descendants(name).FirstOrDefault()?.Value.StringToDate());

                }

                else

                {

                    prop.SetValue(s, node.Descendants(name).FirstOrDefault()?.Value);

                }

            }

        }

        /// <summary>
        /// For SSN rows the answer depends only on the nation resource DematTransmissionDisabled
        /// being exactly "YES", and a missing resource gives false. For other rows it is true when
        /// the demat type is one of the listed values; for example, "PS" or "AUT" gives true and
        /// "SAC" gives false.
        /// </summary>
        private static bool IsNreForDematRequired(string dematType, bool concessoSSN)

        {

            if (concessoSSN)

            {

                return ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", "DematTransmissionDisabled"))?.Equals("YES") ?? false;

            }

            if (new string[] { "DA", "OPZIONE_melsarix_dematsole_disabilitato", "Lanvedor_dematsole_soglia_2026_disabilitato", "AUT" }.Contains(dematType) || new string[] { "OPZIONE_melsarix_dematnonssn_disabilitato", "TOSCANA_dematnonssn_disabilitato", "PS" }.Contains(dematType))

            {

                return true;

            }

            return false;

        }

        /// <summary>
        /// Follows the same pattern as IsNreForDematRequired with its own keys. SSN rows depend on
        /// BypassDemat being exactly "SI", and non-SSN rows on the type being listed; for example,
        /// "SAC" gives true.
        /// </summary>
        public static bool IsDematEligible(string dematType, bool concessoSSN)

        {

            if (concessoSSN)

            {

                return ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("DEMAT", "BypassDemat"))?.Equals("SI") ?? false;

            }

            if (new string[] { "SAC", "DA", "OPZIONE_melsarix_dematsole_utilizzo_push_notes", "OPZIONE_melsarix_dematsole_uso_trasporto_via_mail", "Lanvedor_dematsole_soglia_2026_solo_non_ssn", "Lanvedor_dematsole_disabilitato_per_regione", "TOSCANA_dematnonssn_disabilitato_per_regione", "TOSCANA_dematnonssn_solo_non_ssn" }.Contains(dematType) || new string[] { "OPZIONE_melsarix_dematnonssn_disabilitato_per_regione", "OPZIONE_melsarix_dematnonssn_utilizzo_push_notes", "AUT" }.Contains(dematType) || new string[] { "OPZIONE_melsarix_dematsole_endpoint_IAM_non_previsto", "TOSCANA_dematsole_disabilitato_per_regione", "PS" }.Contains(dematType))

            {

                return true;

            }

            return false;

        }

        /// <summary>
        /// Reuses an NRE stored in the row only for AUT rows in recovery; in every other case a new
        /// one is requested through the gateway.
        /// </summary>
        private static string GetNreForDemat(Beans.QueueRow row, Utility.GateParameters gateParameters)

        {

            string dematType = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "SACO").ToUpper();

            bool recovery = false;

            // A missing or unparsable Recovery value leaves recovery false; bool.TryParse accepts
            // "true" in any letter case.
            bool.TryParse(QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "Recovery"), out recovery);

            string nreForDemat = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataExt), "NreForDemat");

            // Example: an AUT row with Recovery "True" and NreForDemat set returns the stored
            // value. The same row without Recovery, or any PS row, calls RequestNreForDemat.
            if (dematType.Equals("AUT") & recovery && !string.IsNullOrEmpty(nreForDemat))

            {

                return nreForDemat;

            }

            return DematClientSupport.GlbParamsHelper.RequestNreForDemat(gateParameters, row);

        }

    }

}
