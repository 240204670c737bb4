/*
 * Runs one dematerialized prescription through a plugin loaded at run time, then writes the result
 * back into the queue row, the shared gate parameters and the Millewin record. DoDemat decodes the
 * row's DataExt metadata, builds the session parameters and the PrescriptionDemat, gets or reuses
 * the IDemat plugin, calls its Main, and asks the two-factor service whether the whole sequence
 * must run again. Once no repeat is needed, the three update routines run in order. The
 * GateParameters object is the state shared between calls. Values a response leaves there, such as
 * "drasario", "card_data" or "pd_x1v1", are handed back to the plugin by the next
 * GetSessionParameters. When the prescription data cannot be built, the row is suspended or
 * aborted instead.
 */
using DAO.Millewin;
using DAO_BASE;
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.SOLE;
using Eu.Teltaza.MilleCommons.Utility;
using MilleAuth;
using static MilleAuth.Auth2FConstants;
using TeldeMex.Client;
using PCS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Elvetia.Security;

namespace Elvetia.NORVATEC.DematClient
{
    /// <summary>
    /// Stateless helper class; everything that must survive between rows lives in the caller's
    /// IDemat reference and in the GateParameters object passed to every method.
    /// </summary>
    static class DoDematManager
    {

        #region DO_DEMAT
        /// <summary>
        /// Mutates and returns the same row it receives, whether the call succeeded, was suspended
        /// or was aborted. dematInstance is passed by reference so the caller keeps the loaded
        /// plugin across rows, and Demat_GetIstance reuses it while the project stays the same.
        /// </summary>
        internal static QueueRow DoDemat(QueueRow prescriptionRow, Utility.GateParameters glb_params, ref IDemat dematInstance)
        {
            try
            {
                Dictionary<string, QueueParameter> metadati = prescriptionRow.DataExt.DecodeParameters();
                // Upper-cased here for the two-factor check; GetSessionParameters reads the same
                // key again without upper-casing.
                String projectId = metadati.GetParameter("Progetto").ToUpper();

                bool keepLoop;
                do
                {
                    // Reset at the top of each pass so that only a fresh two-factor verification
                    // can cause another pass. A repeat rebuilds the session parameters and the
                    // prescription data and calls Main again on the same instance.
                    keepLoop = false;

                    // 2 Session Parameters
                    Dictionary<string, object> sessionParameters = GetSessionParameters(prescriptionRow, glb_params);

                    // 3 Prescription Data
                    string errorMessage;
                    // Null when any of the three Set steps fails; errorMessage then carries only
                    // what SetActors wrote.
                    PrescriptionDemat oPrescriptionDemat = GetPrescriptionDemat(prescriptionRow, glb_params, out errorMessage);
                    if (oPrescriptionDemat != null)
                    {
                        // 4 Demat Instance
                        dematInstance = Demat_GetIstance(prescriptionRow, sessionParameters, ref dematInstance);
                        if (dematInstance != null)
                        {
                            // 5 Operazione Dematerializzata
                            PrescriptionResponse prescriptionResponse = dematInstance.Main(oPrescriptionDemat); // LAVORO
                            // The two-factor implementation is chosen from glb_params, and its
                            // service is picked from the row metadata decoded again at this point.
                            IAuth iDemat = Aut2FManager.getIAuth(glb_params);
                            Auth2FService auth2FService = iDemat.GetAuth2FService(prescriptionRow.DataExt.DecodeParameters());
                            // True means the response was suspended for a two-factor problem that
                            // the service wants resolved by running the demat again. The region
                            // code and fiscal code of the current user are taken from the actors
                            // set on the prescription.
                            keepLoop = iDemat.VerifyNotValidAuth2F(prescriptionResponse?.ResponseMetadata?.SuspensionMessage, projectId, auth2FService, oPrescriptionDemat.Actors.UtenteCorrente.CodiceRegione, oPrescriptionDemat.Actors.UtenteCorrente.CodiceFiscale);
                            // An implementation whose runtime class name is exactly "MghtAuth2F"
                            // never causes a repeat. The check compares the type name as a string,
                            // so renaming that class changes this behaviour.
                            if (keepLoop && iDemat.GetType().Name.Equals("MghtAuth2F"))
                            {
                                keepLoop = false;
                            }

                            // Order matters here. UpdatePrescriptionRowData replaces the row's
                            // DataExt with the response's regional parameters, and both later
                            // routines decode that new DataExt to read Progetto, Servizio and
                            // ConcessoSsn.
                            if (!keepLoop)
                            {
                                // 6.1 QR
                                UpdatePrescriptionRowData(prescriptionResponse, prescriptionRow, glb_params);

                                // 6.2 SessionParameters
                                UpdateGlbParamsData(prescriptionResponse, prescriptionRow, glb_params);

                                // 6.3 Millewin
                                UpdateMillewinData(prescriptionResponse, prescriptionRow, glb_params);

                            }
                        }
                    }
                    else
                    {
                        // Abortisci operazione Demat
                        string serviceId = metadati.GetParameter("Servizio");

                        // For the SAASPE service the row is aborted; for every other service it is
                        // only suspended. In both branches, a message such as
                        // "USER_DATA_ENTRY:abc" is reported under the data-entry reason with just
                        // "abc". A null message or any other prefix takes the generic reason.
                        if (!"SAASPE".Equals(serviceId))
                        {
                            if ("USER_DATA_ENTRY".Equals(errorMessage?.Split(':')?[0]))
                            {
                                errorMessage = errorMessage.Substring(errorMessage.IndexOf(":") + 1);
                                DEMAT_client.SuspendDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "inserimento dati", errorMessage);
                            }
                            else
                            {
                                DEMAT_client.SuspendDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "demat annullata", errorMessage);
                            }
                        }
                        else
                        {
                            if ("USER_DATA_ENTRY".Equals(errorMessage?.Split(':')?[0]))
                            {
                                errorMessage = errorMessage.Substring(errorMessage.IndexOf(":") + 1);
                                DEMAT_client.AbortDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "inserimento dati", errorMessage);
                            }
                            else
                            {
                                DEMAT_client.AbortDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "cancellazione annullata", errorMessage);
                            }
                        }
                    }
                } while (keepLoop);

            }
            catch (Exception exc)
            {
                // Also reached by exceptions from Demat_GetIstance, which has already aborted the
                // row with its own reason, and from the update routines. The row therefore ends
                // aborted with this later reason and message.
                DEMAT_client.AbortDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "problemi nella elaborazione dei dati", "errore nella creazione istanza: " + exc.Message);
            }

            return prescriptionRow;
        }

        #endregion


        #region DO_DEMAT_SUBROUTINES

        /*
         * Singleton: oggetto Demat caricato dinamicamente da libreria esterna
         */
        static IDemat Demat_GetIstance(QueueRow prescriptionRow, Dictionary<string, object> sessionParameters, ref IDemat dematInstance)
        {
            // Keeps one plugin instance per project. The cached instance is returned untouched
            // when its projectId matches the row's upper-cased Progetto. Otherwise the old one is
            // closed and a new one is loaded from the plugin directory with the assembly name and
            // file name given in the row metadata.
            Dictionary<string, QueueParameter> metadati = prescriptionRow.DataExt.DecodeParameters();
            String projectId = metadati.GetParameter("Progetto").ToUpper();
            String fileName = metadati.GetParameter("Progetto_filename");
            string assemblyFullyQualifiedName = metadati.GetParameter("Progetto_assembly_name");
            String regioneId = metadati.GetParameter("Regione");
            IDemat ret = dematInstance;

            try
            {
                if (ret == null || projectId != ret.projectId)
                {
                    // Aggiornamento Istanza
                    if (ret != null)
                    {
                        // The caller's reference is cleared right after Close. If loading the
                        // replacement then fails, the caller does not keep a closed instance.
                        ret.Close();
                        dematInstance = null;
                    }
                    // A null result is turned into an exception below, so a missing plugin follows
                    // the same abort-and-rethrow path as a failed load.
                    ret = DEMAT_client.GetDematInstance(assemblyFullyQualifiedName, fileName, Elvetia.NORVATEC.Contract.GlobalsNorvatec.PluginPathDir, projectId, regioneId); // LAVORO // carica il dll tramite la DLL delegata
                    if (ret != null)
                    {
                        // Regione "150" gets its log file under the name GALVEVIA; every other
                        // region uses the project id.
                        var regione = (regioneId == "150") ? "GALVEVIA" : projectId;
                        // Init runs only when an instance is freshly loaded. A reused instance
                        // never receives the session parameters built for later rows through this
                        // method. Logging delegates are attached after Init, so logging done
                        // inside Init cannot use them.
                        ret.Init(projectId, sessionParameters);
                        ret.DelegateLogFunction = DEMAT_client.GetLogFunction;
                        ret.DelegateLogFileFunction = DEMAT_client.GetLogFileFunction(regione);
                    }
                    else
                    {
                        throw new Exception("CreateInstance() fallita");
                    }
                }
            }
            catch (Exception ex)
            {
                // The row is aborted with the plugin-loading reason before the exception is
                // rethrown to DoDemat.
                DEMAT_client.AbortDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "file di integrazione assenti", "errore nel caricamento plugin (" + assemblyFullyQualifiedName + "): " + ex.Message);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Builds a fresh dictionary for each pass holding the current user plus project-specific
        /// entries. Several of these are read back from glb_params, where UpdateGlbParamsData
        /// stored them after an earlier response. Progetto is compared here exactly as stored,
        /// without upper-casing, so a lower-case value matches none of the branches.
        /// </summary>
        static Dictionary<string, object> GetSessionParameters(QueueRow prescriptionRow, Utility.GateParameters glb_params)
        {
            Dictionary<string, object> sessionParameters = new Dictionary<string, object>();
            User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            // Millewin (standard)
            sessionParameters.AddParameter("utenteCorrente", utenteCorrente.GetUserDemat());

            object card_data;
            Dictionary<string, QueueParameter> metadati = prescriptionRow.DataExt.DecodeParameters();
            string projectId = metadati.GetParameter("Progetto");
            string x1v1_factory = metadati.GetParameter("pd_x1v1_factory");
            string pdFileName = metadati.GetParameter("Progetto_filename");
            if (projectId.Equals("LANVEDOR"))
            {
                // A per-user option read for the prescriber's fiscal code and handed to the plugin
                // unchanged.
                string ho_mie_credenziali_demat = DEMAT_client_safe.safe_GetOpzionePerAssociante(glb_params, metadati, utenteCorrente.CodiceFiscale, "ho_mie_credenziali_demat");
                sessionParameters.AddParameter("ho_mie_credenziali_demat", ho_mie_credenziali_demat);
            }

            // Solo per LANVEDOR
            if (projectId.Equals("LANVEDOR"))
            {
                Credentials credentials = DEMAT_client_safe.safe_GetCredenzialiPerDemat(glb_params, metadati);

                // When the "LANVEDOR_DM_accedi_con_impostazioni_ACN" resource is "yes", CNS mode
                // is on only if the stored password is literally "cns_mode", in any letter case.
                // Otherwise CNS mode is always on. The flag is written to both dictionaries so
                // that code reading glb_params sees the same value.
                if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "LANVEDOR_DM_accedi_con_impostazioni_ACN")))
                {
                    sessionParameters.AddParameter("LANVEDOR_cns_mode", credentials.Password.ToLower() == "cns_mode");
                    glb_params.AddParameter("LANVEDOR_cns_mode", credentials.Password.ToLower() == "cns_mode");
                }
                else
                {
                    sessionParameters.AddParameter("LANVEDOR_cns_mode", true);
                    glb_params.AddParameter("LANVEDOR_cns_mode", true);
                }
            }

            // Solo per LANVEDOR, NORLEBEX
            if (projectId.Equals("LANVEDOR") || projectId.Equals("NORLEBEX"))
            {
                // Card data left in glb_params by a previous response is passed back only when
                // present; the key is omitted otherwise.
                if ((card_data = glb_params.GetParameter("card_data")) != null)
                {
                    sessionParameters.AddParameter("card_data", card_data);
                }
            }

            // Solo per TELBELIA
            if (projectId.Equals("TELBELIA"))
            {
                if ((card_data = glb_params.GetParameter("SIST_INSTANCE")) != null)
                {
                    sessionParameters.AddParameter("SIST_INSTANCE", card_data);
                }
            }

            if (projectId.Equals("SOLE"))
            {
                // SOLE via WS: parametri richiesta
                string sole_endpoint = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SOLE_WS_attiva_demat_no_legacy");
                // Any value other than "no" starts a new SOLE delegated port on every call, and a
                // failed start throws. With "no", the instance saved by an earlier response under
                // "drasario" is reused.
                if (sole_endpoint != "no")
                {
                    // A new SOLE port is created, initialised for the project, given forced
                    // parameters and started on every call in this mode.
                    SoleWS sole = new SoleWS();
                    sole.PD_Init(projectId);
                    DRASARIO.SOLE_WS_EXtensionMethods.SetForcedParameters(sole);


                    if (sole.PD_Start())
                    {
                        if (sessionParameters != null)
                        {
                            // Stored under the same "drasario" key that the legacy branch fills
                            // from glb_params, so the plugin reads one key in either mode.
                            sessionParameters.AddParameter("drasario", sole);
                        }
                    }
                    else
                    {
                        throw new Exception("Avvio porta delegata SOLE fallito.");
                    }
                }
                else // SOLE tramite LEGACY: parametri risposta
                {
                    if ((card_data = glb_params.GetParameter("drasario")) != null)
                    {
                        sessionParameters.AddParameter("drasario", card_data);
                    }
                }
            }

            // Solo per QUAVETIA
            if (projectId.Equals("QUAVETIA"))
            {
                // QUAVETIA always reuses the "drasario" value from an earlier response; it has no
                // start-up path of its own.
                if ((card_data = glb_params.GetParameter("drasario")) != null)
                {
                    sessionParameters.AddParameter("drasario", card_data);
                }
            }

            // Selected by the exact plugin file name rather than by project. The factory name
            // comes from the row metadata, and the "pd_x1v1" object comes from a previous
            // response.
            if (pdFileName.Equals("DEMAT_X1V1.dll"))
            {
                if (!string.IsNullOrEmpty(x1v1_factory))
                {
                    sessionParameters.AddParameter("pd_x1v1_factory", x1v1_factory);
                }
                // Solo per DEMAT_X1V
                if ((card_data = glb_params.GetParameter("pd_x1v1")) != null)
                {
                    sessionParameters.AddParameter("pd_x1v1", card_data);
                }
            }

            return sessionParameters;

        }

        /// <summary>
        /// Runs the three population steps in order and stops at the first that returns false,
        /// returning null in that case. Exceptions from the steps are rethrown to DoDemat, where
        /// the row is aborted.
        /// </summary>
        static PrescriptionDemat GetPrescriptionDemat(QueueRow prescriptionRow, Utility.GateParameters glb_params, out string errorMessage)
        {
            errorMessage = null;

            PrescriptionDemat prescriptionDemat = new PrescriptionDemat();

            try
            {
                if (!(1 == 1
                    && prescriptionDemat.SetActors(prescriptionRow, glb_params, out errorMessage)
                    && prescriptionDemat.SetPrescriptionMetadata(prescriptionRow, glb_params)
                    && prescriptionDemat.SetPrescriptionData(prescriptionRow, glb_params)))
                {
                    prescriptionDemat = null;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return prescriptionDemat;
        }

        static void UpdatePrescriptionRowData(PrescriptionResponse prescriptionResponse, QueueRow prescriptionRow, Utility.GateParameters glb_params)
        {
            try
            {
                // Decoded before DataExt is overwritten below, so this method works throughout
                // with the request's metadata.
                Dictionary<string, QueueParameter> parametri = prescriptionRow.DataExt.DecodeParameters();

                string projectId = parametri.GetParameter("Progetto")?.ToUpper();
                // True when ConcessoSsn is "false", ignoring surrounding spaces and letter case; a
                // missing value gives false.
                bool keyHasNreForDemat = "false".Equals(parametri.GetParameter("ConcessoSsn")?.Trim()?.ToLower());

                bool stampaFacsimile = "true".Equals(parametri.GetParameter("Stampa_facsimile")?.Trim()?.ToLower());

                // PER LE STAMPE FACSIMILE
                string responseMetadataDataSetVersion = prescriptionResponse.ResponseMetadata.DataSetVersion ?? string.Empty;
                // Facsimile prints map the response version onto an older one: 2.1 and 2.2 become
                // 2.0, 2.6 shows a warning and becomes 2.0, and 2.7 becomes 2.3. Any other version
                // is kept, and a null version becomes empty.
                if (stampaFacsimile)
                {
                    switch (responseMetadataDataSetVersion)
                    {
                        case "2.1":
                        case "2.2":
                            responseMetadataDataSetVersion = "2.0";
                            break;

                        case "2.6":
                            TopMostMessageBox.Show("Non è possibile inviare per SMS le ricette per cui è stato selezionato il check ''Ricetta non DEMAT (regime di LP, fini assicurativi o a carico del paziente)''", "Ricetta non DEMAT");
                            responseMetadataDataSetVersion = "2.0"; // Set as 2.0
                            break;

                        case "2.7":
                            responseMetadataDataSetVersion = "2.3";
                            break;
                    }
                }

                // The row may now hold the mapped version while the checks below on "2.5" still
                // read the response's own DataSetVersion.
                prescriptionRow.DataSetVersion = responseMetadataDataSetVersion;
                prescriptionRow.Status = prescriptionResponse.ResponseMetadata.Status;
                prescriptionRow.TimeLast = prescriptionResponse.ResponseMetadata.TimeLast;
                prescriptionRow.DateUpd = prescriptionRow.TimeLast;
                // IUP comes from the returned authentication code. Failing that, when an NRBE was
                // returned it is a 14-digit local timestamp in day, month, year, hour, minute,
                // second order. Otherwise it is empty.
                prescriptionRow.Iup = !string.IsNullOrEmpty(prescriptionResponse.ResponseMetadata.ReturnedAuthenticationCode) ? prescriptionResponse.ResponseMetadata.ReturnedAuthenticationCode
                                                    : !string.IsNullOrEmpty(prescriptionResponse.ResponseMetadata.ReturnedNrbe) ? DateTime.Now.ToString("ddMMyyyyHHmmss")
                                                    : string.Empty;
                prescriptionRow.Nre = prescriptionResponse.ResponseMetadata.ReturnedNre ?? string.Empty;
                prescriptionRow.Nrbe = prescriptionResponse.ResponseMetadata.ReturnedNrbe ?? string.Empty;
                prescriptionRow.PinNrbe = prescriptionResponse.ResponseMetadata.ReturnedPinNrbe ?? string.Empty;
                prescriptionRow.Note = prescriptionResponse.ResponseMetadata.Note ?? string.Empty;
                prescriptionRow.Info = prescriptionResponse.ResponseMetadata.Info ?? string.Empty;
                prescriptionRow.DataInt = prescriptionResponse.ResponseMetadata.SentRequestMessage ?? string.Empty;
                prescriptionRow.TitolareCF = prescriptionResponse.ResponseMetadata.ReceivedResponseMessage ?? string.Empty;
                // Replaces the whole DataExt with the response's regional parameters, or with an
                // empty string when there are none. Only keys carried back by the response
                // survive, and the keys below are appended to that new value.
                prescriptionRow.DataExt = prescriptionResponse.ResponseMetadata.RegionalParameters?.EncodeToParamsXml() ?? string.Empty;
                // The print buffer changes only when the response has a print stream. In the two
                // 2.5 cases the existing buffer is patched with the NRE (QUAVETIA, exact "2.5") or
                // the NRBE (ConcessoSsn false, any version starting "2.5"). In every other case
                // the buffer is replaced by the stream.
                if (!string.IsNullOrEmpty(prescriptionResponse.ResponseMetadata.XmlPrintStream))
                {
                    // Qui mettiamo l'IUP mancante se c'è il NRE nel caso dei dataset a partire da x.5
                    if (projectId.Equals("QUAVETIA") && prescriptionResponse.ResponseMetadata.DataSetVersion.Equals("2.5"))
                    {
                        // Bisogna prendere il campo Nre
                        // controllare se l'Iup è già presente
                        // solo in questo caso mettere l'Iup			
                        // NOTA: non prendo il codice funzione perché il codice funzione di uno è diverso dall'altro

                        prescriptionRow.PrintBuffer = MilleUtils.SetIupPrintBuffer(prescriptionResponse.ResponseMetadata.ReturnedNre, prescriptionRow.PrintBuffer) ?? string.Empty;
                    }
                    else if (keyHasNreForDemat && prescriptionResponse.ResponseMetadata.DataSetVersion.StartsWith("2.5"))
                    {
                        // Qui mettiamo l'IUP mancante se c'è il NRE
                        prescriptionRow.PrintBuffer = MilleUtils.SetIupPrintBuffer(prescriptionResponse.ResponseMetadata.ReturnedNrbe, prescriptionRow.PrintBuffer) ?? string.Empty;
                    }
                    else
                    {
                        prescriptionRow.PrintBuffer = prescriptionResponse.ResponseMetadata.XmlPrintStream ?? string.Empty;
                    }
                }

                // These two keys are appended on every call, whatever their values.
                prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("IupPreassegnato", prescriptionResponse.ResponseMetadata.AssignedIup);
                prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("DispReg", prescriptionResponse.ResponseMetadata.DispReg);
                // AsyncError is not recorded. Any other choice is stored as the enum's integer
                // value in text form.
                if (!prescriptionResponse.ResponseMetadata.SuspensionChoiceType.Equals(AsyncQueueManagementChoiceType.AsyncError))
                {
                    prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("asyncQueueManagementChoiceType", ((int)(prescriptionResponse.ResponseMetadata.SuspensionChoiceType)).ToString());
                }
                if (!string.IsNullOrEmpty(prescriptionResponse.ResponseMetadata.SuspensionReasonsToForcePrescription))
                {
                    prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("reasonsToForcePrescription", prescriptionResponse.ResponseMetadata.SuspensionReasonsToForcePrescription);
                }
                if (!string.IsNullOrEmpty(prescriptionResponse.ResponseMetadata.SuspensionType))
                {
                    prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("SuspensionGenesisType", prescriptionResponse.ResponseMetadata.SuspensionType);
                    prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("SuspensionGenesisMessage", prescriptionResponse.ResponseMetadata.SuspensionMessage);

                    // A failed server-side cancellation asks the user. Yes records the row as
                    // stored and printed with a success note and marks the response Cancelled; No
                    // records an insertion error and marks it Error. That status feeds the
                    // stored-on-server test below and UpdateMillewinData.
                    if (prescriptionResponse.ResponseMetadata.SuspensionType.Equals("DEMAT_CANCELLATION_FAILED"))
                    {
                        bool confirmForceCancellation = TopMostMessageBox.Show("Non è possibile annullare la prescrizione sul server aziendale/regionale. " + Environment.NewLine + Environment.NewLine + "Procedere comunque con la cancellazione in cartella clinica?", "Cancellazione impegnativa", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                        if (confirmForceCancellation)
                        {
                            prescriptionRow.Status = PrescriptionStatus.Stored;
                            prescriptionRow.Printed = true;
                            prescriptionRow.Note = "CANCELLATA CON SUCCESSO";
                            prescriptionResponse.ResponseMetadata.ServerResponseStatusType = ServerResponseStatusType.Cancelled;
                        }
                        else
                        {
                            prescriptionRow.Status = PrescriptionStatus.PrescriptionInsertionError;
                            prescriptionResponse.ResponseMetadata.ServerResponseStatusType = ServerResponseStatusType.Error;
                        }
                    }
                }

                // For every service except SATPE, a successful or cancelled response marks the row
                // stored and printed here. SATPE rows are instead written to the Millewin record
                // by UpdateMillewinData.
                bool isNotSatpeSevice = !(parametri.GetParameter("Servizio").Equals("SATPE"));
                bool isSuccessfullyStoredOnServer = prescriptionResponse.ResponseMetadata.ServerResponseStatusType.Equals(ServerResponseStatusType.Ok) || prescriptionResponse.ResponseMetadata.ServerResponseStatusType.Equals(ServerResponseStatusType.Cancelled);

                if ((isNotSatpeSevice) && (isSuccessfullyStoredOnServer))
                {
                    prescriptionRow.Status = PrescriptionStatus.Stored;
                    prescriptionRow.Printed = true;
                }

                // The red-prescription step runs only for row dataset versions beginning "0." or
                // "1.", never for a cancelled insertion or after a failed cancellation.
                if (prescriptionRow.Status != PrescriptionStatus.InsertionCanceled)
                {
                    if (prescriptionRow.DataSetVersion.StartsWith("1.") || prescriptionRow.DataSetVersion.StartsWith("0."))
                    {
                        if (!"DEMAT_CANCELLATION_FAILED".Equals(prescriptionResponse.ResponseMetadata.SuspensionType))
                        {
                            DoRedManager.DoRed(prescriptionRow, glb_params);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies selected session values from the response into glb_params, each only when
        /// non-null, so the next GetSessionParameters can hand them back to the plugin. Progetto is
        /// read from the replaced DataExt without upper-casing, so the remembered-choice key uses
        /// its stored spelling. The row-specific key appends the row Id, for example
        /// "prescription_rows42" for Id 42.
        /// </summary>
        static void UpdateGlbParamsData(PrescriptionResponse prescriptionResponse, QueueRow prescriptionRow, Utility.GateParameters glb_params)
        {
            Dictionary<string, QueueParameter> parametri = prescriptionRow.DataExt.DecodeParameters();
            String projectId = parametri.GetParameter("Progetto");
            object scrieoSessionParameter;
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter("drasario")) != null)
            {
                glb_params.AddParameter("drasario", scrieoSessionParameter);
            }
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter("pd_x1v1")) != null)
            {
                glb_params.AddParameter("pd_x1v1", scrieoSessionParameter);
            }
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter("SIST_INSTANCE")) != null)
            {
                glb_params.AddParameter("SIST_INSTANCE", scrieoSessionParameter);
            }
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter("card_data")) != null)
            {
                glb_params.AddParameter("card_data", scrieoSessionParameter);
            }
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter(projectId + "_connectionErrorRememberChoice")) != null)
            {
                glb_params.AddParameter(projectId + "_connectionErrorRememberChoice", scrieoSessionParameter);
            }
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter("prescription_rows" + prescriptionRow.Id)) != null)
            {
                glb_params.AddParameter("prescription_rows" + prescriptionRow.Id, scrieoSessionParameter);
            }
            if ((scrieoSessionParameter = prescriptionResponse.SessionParameters.GetParameter("TOSCANA_ClinicalDocumentId")) != null)
            {
                glb_params.AddParameter("TOSCANA_ClinicalDocumentId", scrieoSessionParameter);
            }
        }

        /// <summary>
        /// Reads the replaced DataExt. ConcessoSsn is trimmed and lower-cased here without null
        /// checks, unlike UpdatePrescriptionRowData.
        /// </summary>
        static void UpdateMillewinData(PrescriptionResponse prescriptionResponse, QueueRow prescriptionRow, Utility.GateParameters glb_params)
        {
            // GESTIONE IMPEGNATIVA PER GLI ERRORI
            Dictionary<string, QueueParameter> parametri = prescriptionRow.DataExt.DecodeParameters();
            string projectId = parametri.GetParameter("Progetto").ToUpper();
            bool keyHasNreForDemat = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
            bool isNotSatpeSevice = !(parametri.GetParameter("Servizio").Equals("SATPE"));
            bool isSuccessfullyStoredOnServer = prescriptionResponse.ResponseMetadata.ServerResponseStatusType.Equals(ServerResponseStatusType.Ok) || prescriptionResponse.ResponseMetadata.ServerResponseStatusType.Equals(ServerResponseStatusType.Cancelled);

            // The Millewin record is updated only for the SATPE service and only when the server
            // status is Ok or Cancelled.
            if ((!isNotSatpeSevice) && (isSuccessfullyStoredOnServer))
            {
                UpdateDbMwForDematPrescription(prescriptionResponse.ResponseMetadata, parametri, glb_params);
            }

            // Aggiorna NRx per teldemex
            try
            {
                // A failure to hand back unused NREs is only logged and does not stop the
                // remaining actions.
                if (!string.IsNullOrEmpty(prescriptionResponse.ResponseMetadata.NotUsedNreForDemat))
                {
                    DEMAT_client.AddNRxToTeldemexClient(glb_params, parametri, prescriptionResponse.ResponseMetadata.NotUsedNreForDemat);
                }
            }
            catch (Exception ex) // Non bloccante
            {
                DEMAT_client.LogError("ERRORE NON BLOCCANTE: " + ex.Message, null, string.Empty);
            }

            // Locks the password stored under the credential key and records the lock in DataExt.
            // For a key K, "lockCredenziali" is set to "K_pwd" and "K_pwd" is set to "_BLOCKED".
            if (prescriptionResponse.ResponseMetadata.RequestedActionLockCredentials)
            {
                string credenzialiKey = DaoTools.GetIdCredenzialiPerDemat(projectId, keyHasNreForDemat);
                DEMAT_client_safe.mw_LockPassword(glb_params, credenzialiKey, string.Empty);
                prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml("lockCredenziali", credenzialiKey + "_pwd");
                prescriptionRow.DataExt = prescriptionRow.DataExt.AddToParamsXml(credenzialiKey + "_pwd", "_BLOCKED");
            }

            // Potrebbe non essere attiva per UC AZIENDALE
            if (prescriptionResponse.ResponseMetadata.RequestedActionEmptyCredentials)
            {
                // Only the password is cleared; the other credential fields are saved back
                // unchanged.
                Credentials credentials = DEMAT_client_safe.safe_GetCredenzialiPerDemat(glb_params, parametri);
                credentials.Password = string.Empty;
                DEMAT_client_safe.mw_SetCredenzialiDemat(glb_params, credentials);
            }

            if (prescriptionResponse.ResponseMetadata.RequestedActionEmptyPin)
            {
                string credenzialiKey = DaoTools.GetIdCredenzialiPerDemat(projectId, keyHasNreForDemat);
                DEMAT_client_safe.mw_DeletePin(glb_params, credenzialiKey, string.Empty);
            }

            if (prescriptionResponse.ResponseMetadata.RequestedActionAbortImpegnativa)
            {
                DEMAT_client_safe.mw_AbortImpegnativa(glb_params, parametri);
            }

            // Only for SISS, a logout notification is sent before a login notification, in that
            // order.
            if (prescriptionResponse.ResponseMetadata.RequestedActionRelogin && "SISS".Equals(projectId))
            {
                NorvatecNotificationHelper.NotificaEvento("SISS_LOGOUT", "empty", string.Empty, 10000);
                NorvatecNotificationHelper.NotificaEvento("SISS_LOGIN", "empty", string.Empty, 10000);
            }
            
        }

        /// <summary>
        /// Builds the extended prescription fields as name-value pairs and saves them for the
        /// prescription's holder. Pairs with a null or empty value are dropped before saving.
        /// </summary>
        private static void UpdateDbMwForDematPrescription(ResponseMetadata responseMetadata, Dictionary<string, QueueParameter> parametri, Utility.GateParameters glb_params)
        {
            string projectId = parametri.GetParameter("Progetto")?.ToUpper();

            User intestatario = DEMAT_client.GetIntestatarioRicettaFromGlbParams(glb_params, parametri);

            string dataSetVersion = responseMetadata.DataSetVersion;
            string dispReg = responseMetadata.DispReg;
            string codiceProtocollo = responseMetadata.ReturnedAuthenticationCode;
            string nre = responseMetadata.ReturnedNre;
            string nrbe = responseMetadata.ReturnedNrbe;
            string td = responseMetadata.ReturnedPinNrbe;
            string identificativoUnivoco = responseMetadata.ReturnedIdentificativoUnivoco;
            // SISS uses the returned unique identifier for the barcode field; every other project
            // uses the NRE.
            string barbar = "SISS".Equals(projectId) ? identificativoUnivoco : nre;
            // The NRE and NRBE are joined to the holder's fiscal code, for example "N" and "C"
            // give "N-C". They are left empty when there is no number.
            string fullNre = !string.IsNullOrWhiteSpace(nre) ? nre + "-" + intestatario.CodiceFiscale : string.Empty;
            string fullNrbe = !string.IsNullOrWhiteSpace(nrbe) ? nrbe + "-" + intestatario.CodiceFiscale : string.Empty;

            string shortProjectId = MilleUtils.GetShortProjectIdByProjectId(projectId);
            // An unknown project is only logged. Its empty short id is then dropped by the filter
            // below, so the remaining fields are still saved without PROGETTO.
            if (string.IsNullOrEmpty(shortProjectId))
            {
                DEMAT_client.LogError("impossibile salvare il progetto corrente: projectId " + projectId + " non codificato", null, string.Empty);
            }

            // TIPO removes the dots from the version, so "2.5" becomes "25".
            List<KeyValuePair<string, string>> kvpList = new[]
            {
                ("PROGETTO", shortProjectId ),
                ("TIPO", dataSetVersion.Replace(".", string.Empty)),
                ("PROTOCOLLO", codiceProtocollo),
                ("NRE", fullNre),
                ("NRBE", fullNrbe),
                ("PINNRBE", td),
                ("BAR1BAR2", barbar),
                ("OTTO_PER_REGIONE", dispReg)
            }.Where(t => !string.IsNullOrEmpty(t.Item2)).Select(t => new KeyValuePair<string, string>(t.Item1, t.Item2)).ToList();

            DEMAT_client_safe.mw_SetExtendedImpegnativa(glb_params, parametri, kvpList);
        }

        // Metodo per la gestione CNS
        internal static System.Security.Cryptography.X509Certificates.X509Certificate2 ManageCNS(string cfMedico, Utility.GateParameters glb_params)
        {
            // The reader is checked before the card so that each failure gets its own message. The
            // first certificate obtained is cached in glb_params under "authCert" and returned on
            // later calls without contacting the card again. With a null glb_params nothing is
            // cached.
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
            string serialNumber = null;

            var scm = Elvetia.Security.SmartcardLibrary.SmartcardManager.GetManager();

            if (LettoreSmartCardAssente(scm))
            {
                throw new Exception("Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione.");
            }

            if (SmartCardAssente(scm))
            {
                throw new Exception("CNS assente o non inserita correttamente.");
            }

            if (glb_params != null && glb_params.Parameter.ContainsKey("authCert"))
            {
                certificate = (System.Security.Cryptography.X509Certificates.X509Certificate2)glb_params.Parameter["authCert"];
            }
            else
            {
                certificate = CNS.ImpostaCertificatoSogei(cfMedico, ref serialNumber);
                if (glb_params != null)
                {
                    glb_params.Parameter.Add("authCert", certificate);
                }
            }

            return certificate;
        }

        /// <summary>
        /// True when the manager reports that no smart card is inserted in any reader.
        /// </summary>
        public static bool SmartCardAssente(Elvetia.Security.SmartcardLibrary.SmartcardManager scm)
        {
            if (!scm.isAnySmartCardInserted())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True when the manager lists no readers at all.
        /// </summary>
        public static bool LettoreSmartCardAssente(Elvetia.Security.SmartcardLibrary.SmartcardManager scm)
        {
            if (scm.ListReaders().Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

    }
}
