/*
 * Exposes the connector to COM clients through a single string-in, string-out entry point. The
 * caller passes an event name and a payload, and GetSerializedResult sends the payload to the
 * matching ServiceConnector operation. A payload is handled in one of four ways: JSON turned into
 * a request object, pipe-separated fields taken by position, Base64 decoded to bytes, or a plain
 * string passed through. Most results and most caught exceptions come back as JSON text, so
 * success and failure share one return value. One ServiceConnector is created on the first call
 * and kept for every later call on the same COM instance.
 */
using System;
using System.Runtime.InteropServices;

namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach the
    /// members only through IServiceConnector. The ProgId lets late-bound clients create the object
    /// by name.
    /// </summary>
    [ComVisible(true)]
    [ProgId("PridaLixConnector")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServiceCom : IServiceConnector
    {
        /// <summary>
        /// COM activation by ProgId needs a public parameterless constructor. Nothing is set up
        /// here; the connector is built lazily on the first GetSerializedResult call.
        /// </summary>
        public ServiceCom()
        {
        }

        /// <summary>
        /// Holds the single connector shared by all events on this COM object. It is null until the
        /// first call, then created once and reused. There is no locking, so two first calls
        /// running at the same time could each create one.
        /// </summary>
        private ServiceConnector ServiceConnector { get; set; }
        /// <summary>
        /// Dispatches on the exact, case-sensitive event name. Unknown names return an empty
        /// string. Each case returns directly, so nothing runs after the case that matches.
        /// </summary>
        public string GetSerializedResult(string evento, string dati)
        {
            // Only failures that escape a case reach the outer catch: first-call setup, the
            // SIST_LOGIN case (which has no catch of its own), and the two direct string returns
            // if their result cannot be turned into a string.
            try
            {
                // The lazy setup runs before the switch, so even the first event, whatever it is,
                // finds a connector instance to call.
                if (ServiceConnector == null)
                {
                    ServiceConnector = new ServiceConnector();
                    // Fetches the default login values as one pipe-separated string. If it is null
                    // or empty, the connector is still created but Init is skipped, so Init first
                    // runs when a SIST_LOGIN event arrives.
                    var pluginConfig = global::Utility.NorvatecNotificationHelper.NotificaEvento("DICTIONARY_GET", "SIST_LOGIN", string.Empty);
                    if (!string.IsNullOrEmpty(pluginConfig))
                    {
                        // The configuration file is looked for next to the application, joined
                        // with a Windows backslash. SIST_LOGIN builds the same path.
                        var configPath = $@"{Utility.AppPath()}\SistTelbelia.dll.config";
                        // Takes the first three pipe-separated fields. For "a|b|c|d", Init gets a,
                        // b and c, and d is ignored. With fewer than three fields the indexing
                        // throws, and the exception goes to the outer catch. The converted return
                        // value of Init is discarded here.
                        ServiceConnector.Init(configPath, pluginConfig.Split('|')[0], pluginConfig.Split('|')[1], pluginConfig.Split('|')[2]).ToString();
                    }
                }
                switch (evento)
                {
                    // SIST_LOGIN calls Init with three fields from the payload instead of the
                    // fetched values. On a first call this can mean Init runs twice: once from the
                    // fetched values, then from the payload.
                    case "SIST_LOGIN":
                        {
                            var configPath = $@"{Utility.AppPath()}\SistTelbelia.dll.config";
                            // A payload with fewer than three pipe-separated fields throws outside
                            // any inner catch, so the exception leaves the method. On success the
                            // caller receives the string form of Init's result, not JSON.
                            return ServiceConnector.Init(configPath ,(string)dati.Split('|')[0], (string)dati.Split('|')[1], (string)dati.Split('|')[2]).ToString();
                        }
                    case "SIST_ChkPrescrizioneDemat":
                        try
                        {
                            // The JSON payload is deserialized into the typed request first, so
                            // malformed JSON fails before any service call. That failure is
                            // reported the same way as a service error.
                            CVPServiceDemat.chkPrescrizioneRequest request = Utility.DeserializeObjectFromJson<CVPServiceDemat.chkPrescrizioneRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.ChkPrescrizioneDemat(request));
                        }
                        catch (Exception ex)
                        {
                            // The exception is serialized and returned as an ordinary result. The
                            // COM caller must inspect the JSON to tell an error from a reply.
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_ChkPrescrizioneDematNSSN":
                        try
                        {
                            // Uses the NSSN request type, not the request type used by the case
                            // above.
                            CVPServiceDematNSSN.chkPrescrizioneNSSNRequest request = Utility.DeserializeObjectFromJson<CVPServiceDematNSSN.chkPrescrizioneNSSNRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.ChkPrescrizioneDematNSSN(request));
                        }
                        catch (Exception ex)
                        {

                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_ChkPrescrizione":
                        try
                        {
                            // Uses the same request type as SIST_ChkPrescrizioneDemat but calls
                            // ChkPrescrizione, so one payload shape serves both events.
                            CVPServiceDemat.chkPrescrizioneRequest request = Utility.DeserializeObjectFromJson<CVPServiceDemat.chkPrescrizioneRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.ChkPrescrizione(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetRuoliStruttureOperatore":
                        try
                        {
                            // Takes no input; the payload is ignored.
                            return Utility.SerializeObjectToJson(ServiceConnector.GetRuoliStruttureOperatore());
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetVaccinazione":
                        try
                        {
                            // Because the request is dynamic, the SetVaccinazione overload is
                            // chosen at run time from the deserialized object. A binding failure
                            // throws and is serialized like any other error. The other dynamic
                            // cases below work the same way.
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetVaccinazione(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_UpdateDocument":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.UpdateDocument(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetVaccinazioni":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.GetVaccinazioni(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_DeleteVaccinazione":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.DeleteVaccinazione(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_UpdateVaccinazione":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.UpdateVaccinazione(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetRegistraPrescrizione":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetRegistraPrescrizione(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetRegistraPrescrizioneNSSN":
                        try
                        {
                            // Typed like the other NSSN cases, so the JSON must match
                            // setRegistraPrescrizioneNSSNRequest rather than being bound at run
                            // time.
                            CVPServiceDematNSSN.setRegistraPrescrizioneNSSNRequest request = Utility.DeserializeObjectFromJson<CVPServiceDematNSSN.setRegistraPrescrizioneNSSNRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetRegistraPrescrizioneNSSN(request));
                        }
                        catch (Exception ex)
                        {


                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetAssistibileInAnagrafe":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.GetAssistibileInAnagrafe(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetListaAssistitiMedico":
                        try
                        {
                            // The raw payload string is passed through without parsing.
                            return Utility.SerializeObjectToJson(ServiceConnector.GetListaAssistitiMedico(dati));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_RegistraCertificato":
                        try
                        {
                            // The payload is Base64 text, and this variable holds the decoded
                            // bytes, not the text. Invalid Base64 throws FormatException, which is
                            // returned as serialized JSON.
                            var certificatoBase64 = Convert.FromBase64String(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.RegistraCertificato(certificatoBase64));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_AnnullaCertificato":
                        try
                        {
                            // The raw payload is passed as is; no JSON or field splitting is
                            // applied.
                            return Utility.SerializeObjectToJson(ServiceConnector.AnnullaCertificato(dati));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetEsenzioni":
                        try
                        {
                            return Utility.SerializeObjectToJson(ServiceConnector.GetEsenzioni(dati));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetElencoPianoTerapeutico":
                        try
                        {
                            // The payload must match the getElencoPianoTerapeuticoDemRequest
                            // shape.
                            AAGCServiceNew.getElencoPianoTerapeuticoDemRequest request = Utility.DeserializeObjectFromJson<AAGCServiceNew.getElencoPianoTerapeuticoDemRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.GetElencoPianoTerapeutico(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetPianoTerapeutico":
                        try
                        {
                            // Deserialized into getPianoTerapeuticoDem2, the same family of types
                            // used by the annul and set cases for the same plan.
                            AAGCServiceNew.getPianoTerapeuticoDem2 request = Utility.DeserializeObjectFromJson<AAGCServiceNew.getPianoTerapeuticoDem2>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.GetPianoTerapeutico(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetPrescrizioniIdentificate":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            // The event name starts with upper-case Get, while the connector
                            // method it calls starts with lower-case get. The other
                            // identified-prescription cases follow the same pattern.
                            return Utility.SerializeObjectToJson(ServiceConnector.getPrescrizioniIdentificate(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetPrescrizioneIdentificata":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.getPrescrizioneIdentificata(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetPrescrizioneIdentificataNSSN":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.getPrescrizioneIdentificataNSSN(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetAnnullaPianoTerapeutico":
                        try
                        {
                            AAGCServiceNew.setAnnullaPianoTerapeuticoDem2 request = Utility.DeserializeObjectFromJson<AAGCServiceNew.setAnnullaPianoTerapeuticoDem2>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetAnnullaPianoTerapeutico(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetElencoPAI":
                        try
                        {
                            // The event SIST_GetElencoPAI calls GetElencoPAIDomiciliare with
                            // search criteria, while SIST_GetElencoPAIPaziente below calls
                            // GetElencoPAI.
                            AAGCServiceNew.getElencoPAIDomiciliareCriteriRicerca request = Utility.DeserializeObjectFromJson<AAGCServiceNew.getElencoPAIDomiciliareCriteriRicerca>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.GetElencoPAIDomiciliare(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetElencoPAIPaziente":
                        try
                        {
                            // Expects an elencoPAIRequest payload, unlike the criteria object of
                            // the case above.
                            AAGCServiceNew.elencoPAIRequest request = Utility.DeserializeObjectFromJson<AAGCServiceNew.elencoPAIRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.GetElencoPAI(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetPianoAssistenzialeDomiciliare":
                        try
                        {
                            // The payload string is passed straight through to the connector.
                            return Utility.SerializeObjectToJson(ServiceConnector.GetPianoAssistenzialeDomiciliare(dati));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetInsertPrestazioneAggiuntivaMedicoBase":
                        try
                        {
                            AAGCServiceNew.insertPrestazioneAggiuntivaRequest request = Utility.DeserializeObjectFromJson<AAGCServiceNew.insertPrestazioneAggiuntivaRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetInsertPrestazioneAggiuntivaMedicoBase(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetAccessoDomiciliare":
                        try
                        {
                            AAGCServiceNew.accessoDomiciliareRequest request = Utility.DeserializeObjectFromJson<AAGCServiceNew.accessoDomiciliareRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetAccessoDomiciliare(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetPianoTerapeutico":
                        try
                        {
                            AAGCServiceNew.setPianoTerapeuticoDem2 request = Utility.DeserializeObjectFromJson<AAGCServiceNew.setPianoTerapeuticoDem2>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetPianoTerapeutico(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetListaEsenti":
                        try
                        {
                            // Takes no input; whatever payload was sent is ignored.
                            return Utility.SerializeObjectToJson(ServiceConnector.GetListaEsenti());
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetAssistibili":
                        try
                        {
                            // Splits the payload into four positional fields. For "a|b|c|d" the
                            // call gets a, b, c, d in that order. Missing fields throw
                            // IndexOutOfRangeException, which is returned as serialized JSON.
                            return Utility.SerializeObjectToJson(ServiceConnector.GetAssistibili(dati.Split('|')[0], dati.Split('|')[1], dati.Split('|')[2], dati.Split('|')[3]));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_GetListaScelteRevoche":
                        try
                        {
                            // Needs two pipe-separated fields; for "x|y" the call gets x and y.
                            // Any later fields are ignored.
                            return Utility.SerializeObjectToJson(ServiceConnector.GetListaScelteRevoche(dati.Split('|')[0], dati.Split('|')[1]));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetAnnullaPrescrizione":
                        try
                        {
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetAnnullaPrescrizione(request));
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_SetAnnullaPrescrizioneNSSN":
                        try
                        {

                            // Typed NSSN request, unlike the dynamic request used by the non-NSSN
                            // annul case above.
                            CVPServiceDematNSSN.setAnnullaPrescrizioneNSSNRequest request = Utility.DeserializeObjectFromJson<CVPServiceDematNSSN.setAnnullaPrescrizioneNSSNRequest>(dati);
                            return Utility.SerializeObjectToJson(ServiceConnector.SetAnnullaPrescrizioneNSSN(request));
                        }
                        catch (Exception ex)
                        {


                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_FSE_SendSoap":
                        try
                        {
                            // SendSoap's result is returned without JSON serialization. Because
                            // the request is dynamic, the result is converted to string at run
                            // time.
                            var request = Utility.DeserializeObjectFromJson<dynamic>(dati);
                            return ServiceConnector.SendSoap(request);
                        }
                        catch (Exception ex)
                        {
                            return Utility.SerializeObjectToJson(ex);
                        }
                    case "SIST_FIRMA":
                        try
                        {
                            // The signing result is returned as is, not serialized.
                            return ServiceConnector.Firma(dati);
                        }
                        catch (Exception ex)
                        {
                            // Unlike the other cases, a signing failure is only logged under the
                            // "Firma_error" label. The caller receives an empty string, the same
                            // as for an unknown event, rather than a serialized exception.
                            Logger.LogResponse(ex.Message, "Firma_error");
                            return string.Empty;
                        }
                    // An unrecognized event name yields an empty string instead of an error.
                    default: return string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Failures from first-call setup or SIST_LOGIN are rethrown here to the COM
                // caller, not converted to JSON.
                throw ex;
            }
        }
    }
}
