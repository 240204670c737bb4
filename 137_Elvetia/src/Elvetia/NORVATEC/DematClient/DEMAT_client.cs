/*
 * Routes each queued prescription row either to the dematerialized path (DoDematManager.DoDemat)
 * or to the non-dematerialized one (DoRedManager.DoRed), and provides the helpers those paths
 * share. The choice is made by IsDemat from the row's dataset version and its DataExt parameters
 * "Progetto", "Servizio" and "ConcessoSsn". Other helpers supply what a submission needs: the
 * IDemat implementation for a project, an authentication certificate, the signer and holder users,
 * credentials, the prescription XML, and NRE/NRC numbers taken from or returned to a
 * TeldemexClient cache. Failures are mostly recorded on the row through DeleteDoDemat,
 * WarningDoDemat, AbortDoDemat and SuspendDoDemat, which change its Status, Info, Note, DataExt
 * and TimeLast in place, so callers read the row afterwards.
 */
namespace Elvetia.NORVATEC.DematClient
{
    using Beans.Commons;
    using DAO.Millewin;
    using Eu.Teltaza.MilleCommons.Beans.Beans;

    public static class DEMAT_client
    {
        /// <summary>
        /// The log delegate is fetched from DaoTools on every access and is not cached. When it is
        /// null, every Log* method below does nothing because of the ?. invoke.
        /// </summary>
        public static Eu.Teltaza.MilleCommons.Beans.LogExFunction GetLogFunction => DAO.Millewin.DaoTools.GetLogFunction("DEMAT_service");
        public static Eu.Teltaza.MilleCommons.Beans.LogFileFunction GetLogFileFunction(string projectId) => DAO.Millewin.DaoTools.GetLogFileFunction(projectId);
        /// <summary>
        /// Writes through the project's file log delegate to the given relative file name, and is
        /// skipped silently when no delegate is returned.
        /// </summary>
        internal static void LogFile(string projectId, string logString, string relFileName, bool bOverwriteMode) => GetLogFileFunction(projectId)?.Invoke(logString, relFileName, bOverwriteMode);
        /// <summary>
        /// When loggerName is empty, the logger name is the name of the method one stack frame up,
        /// which is the method that called LogDebug. The four methods below work the same way and
        /// differ only in the level passed.
        /// </summary>
        internal static void LogDebug(string logString, System.Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogLevel.Debug, !string.IsNullOrEmpty(loggerName) ? loggerName : new System.Diagnostics.StackFrame(1).GetMethod().Name, ex);
        internal static void LogInfo(string logString, System.Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogLevel.Info, !string.IsNullOrEmpty(loggerName) ? loggerName : new System.Diagnostics.StackFrame(1).GetMethod().Name, ex);
        internal static void LogWarn(string logString, System.Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogLevel.Warn, !string.IsNullOrEmpty(loggerName) ? loggerName : new System.Diagnostics.StackFrame(1).GetMethod().Name, ex);
        internal static void LogError(string logString, System.Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error, !string.IsNullOrEmpty(loggerName) ? loggerName : new System.Diagnostics.StackFrame(1).GetMethod().Name, ex);
        internal static void LogFatal(string logString, System.Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, Eu.Teltaza.MilleCommons.Beans.LogLevel.Fatal, !string.IsNullOrEmpty(loggerName) ? loggerName : new System.Diagnostics.StackFrame(1).GetMethod().Name, ex);
        /// <summary>
        /// Rows whose DataSetVersion starts with "3." are returned unchanged. Otherwise the row
        /// returned by the chosen manager replaces the input. dematInstance is passed by ref, so
        /// any instance DoDemat assigns reaches the caller for later rows.
        /// </summary>
        public static Beans.QueueRow DoDematNoLegacy(Beans.QueueRow prescriptionRow, Utility.GateParameters glb_params, ref Eu.Teltaza.MilleCommons.Contract.IDemat dematInstance)
        {
            if (!prescriptionRow.DataSetVersion.StartsWith("3."))
            {
                // IsDemat may already have deleted or aborted the row and then returns false, so
                // such a row still goes to DoRed.
                if (IsDemat(prescriptionRow, glb_params))
                {
                    prescriptionRow = DoDematManager.DoDemat(prescriptionRow, glb_params, ref dematInstance);
                }
                else
                {
                    prescriptionRow = DoRedManager.DoRed(prescriptionRow, glb_params);
                }
            }
            return prescriptionRow;
        }
        /// <summary>
        /// The project settings are read only when projectId matches, because &amp;&amp;
        /// short-circuits. A null setting value is not equal to "no", so it also selects the
        /// built-in class.
        /// </summary>
        public static Eu.Teltaza.MilleCommons.Contract.IDemat GetDematInstance(string assemblyName, string fileName, string fileFolder, string projectId, string regione)
        {
            // MELSARIX and SOLE are also chosen by the filename-based overload. SISS and TOSCANA are
            // chosen only here, and only when their "no_legacy" setting is not "no". Any other
            // case loads the type named by assemblyName from the file in fileFolder.
            if (projectId.Equals("MELSARIX"))
            {
                // A regione of "150" selects DEMAT_GALVEVIA. Any other value, null included,
                // selects DEMAT_MELSARIX.
                return "150".Equals(regione) ? new Eu.Teltaza.MilleDemat.DEMAT_GALVEVIA() : (Eu.Teltaza.MilleCommons.Contract.IDemat)new Eu.Teltaza.MilleDemat.DEMAT_MELSARIX();
            }
            else if (projectId.Equals("SOLE") && (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SOLE_WS_attiva_demat_no_legacy") != "no")
            {
                return new Eu.Teltaza.MilleDemat.DEMAT_SOLE();
            }
            else if (projectId.Equals("SISS") && (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SISS_attiva_demat_no_legacy") != "no")
            {
                return new Eu.Teltaza.MilleDemat.DEMAT_NORNEZA();
            }
            else if (projectId.Equals("TOSCANA") && (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "TOSCANA_attiva_demat_no_legacy") != "no")
            {
                return new Eu.Teltaza.MilleDemat.DEMAT_TOSCANA();
            }
            else if (System.IO.File.Exists(System.IO.Path.Combine(fileFolder, fileName)))
            {
                // If the named type is not in the assembly, GetType returns null and
                // CreateInstance throws ArgumentNullException. If the type does not implement
                // IDemat, the "as" cast returns null.
                return System.Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(fileFolder, fileName)).GetType(assemblyName)) as Eu.Teltaza.MilleCommons.Contract.IDemat;
            }
            else
            {
                // Reached only when no built-in class matched and the file does not exist in
                // fileFolder.
                throw new System.Exception("Missing " + fileName + " file in working directory");
            }
        }

        /// <summary>
        /// Same selection as the overload above, but the project id comes from the file name. For
        /// example, "DEMAT_SOLE.dll" gives "SOLE", while "DEMAT_NORNEZA.dll" maps to "SISS", which
        /// this overload does not test, so it loads from the file.
        /// </summary>
        public static Eu.Teltaza.MilleCommons.Contract.IDemat GetDematInstance(string assemblyName, string fileName, string fileFolder, string regione)
        {
            string projectId = GetProjectIdFromFilename(fileName);
            if (projectId.Equals("MELSARIX"))
            {
                return "150".Equals(regione) ? new Eu.Teltaza.MilleDemat.DEMAT_GALVEVIA() : (Eu.Teltaza.MilleCommons.Contract.IDemat)new Eu.Teltaza.MilleDemat.DEMAT_MELSARIX();
            }
            else if (projectId.Equals("SOLE") && (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "SOLE_WS_attiva_demat_no_legacy") != "no")
            {
                return new Eu.Teltaza.MilleDemat.DEMAT_SOLE();
            }
            else if (System.IO.File.Exists(System.IO.Path.Combine(fileFolder, fileName)))
            {
                return System.Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(fileFolder, fileName)).GetType(assemblyName)) as Eu.Teltaza.MilleCommons.Contract.IDemat;
            }
            else
            {
                throw new System.Exception("Missing " + fileName + " file in working directory");
            }
        }

        public static string GetProjectIdFromFilename(string fileName)
        {
            // The first six characters of the bare file name are dropped without checking that
            // they are "DEMAT_". For example, "C:\\x\\DEMAT_DOGE.dll" becomes "DEMAT_DOGE" and
            // then "DOGE". A name shorter than six characters makes Substring throw.
            string projectId = System.IO.Path.GetFileNameWithoutExtension(fileName).Substring("DEMAT_".Length);
            // Only these two renames exist: "DOGE" becomes "VENETO" and "NORNEZA" becomes "SISS".
            // Every other id is returned as read.
            projectId = projectId.Equals("DOGE") ? "VENETO" : projectId.Equals("NORNEZA") ? "SISS" : projectId;
            return projectId;
        }
        /// <summary>
        /// Returns null for every project other than MELSARIX, EVRALIA and TOSCANA, and also for
        /// TOSCANA when an access token is given.
        /// </summary>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificatoAutenticazionePerDemat(string projectId, Eu.Teltaza.MilleCommons.Beans.Credentials credenzialiPerDemat, Utility.GateParameters glb_params, string accessToken)
        {
            // The current user is read before branching, even when no certificate will be
            // produced.
            Beans.User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificatoAutenticazionePerDemat = null;
            if (projectId.Equals("MELSARIX") || projectId.Equals("EVRALIA"))
            {
                // For MELSARIX and EVRALIA a certificate is read only in CNS mode, which is selected by
                // the password value and compared without regard to case. Otherwise null is
                // returned.
                if (credenzialiPerDemat.Password.ToLower() == "cns_mode")
                {
                    certificatoAutenticazionePerDemat = DoDematManager.ManageCNS(utenteCorrente.CodiceFiscale, glb_params);
                }
            }
            else if (string.IsNullOrEmpty(accessToken) && projectId.Equals("TOSCANA"))
            {
                try
                {
                    // ToscanaCom.dll is looked up in the application base directory and used
                    // through reflection and dynamic, so this project needs no compile-time
                    // reference to it.
                    var toscanaComPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ToscanaCom.dll");
                    if (!System.IO.File.Exists(toscanaComPath))
                    {
                        throw new System.IO.FileNotFoundException("L'assembly ToscanaCom.dll non è stato trovato nel percorso: " + toscanaComPath);
                    }
                    var assembly = System.Reflection.Assembly.LoadFrom(toscanaComPath);
                    var toscanaType = assembly.GetType("ToscanaCom.ToscanaManager");
                    if (toscanaType == null)
                    {
                        throw new System.TypeLoadException("Impossibile trovare il tipo 'ToscanaCom.ToscanaManager' nell'assembly.");
                    }
                    dynamic toscanaInstance = System.Activator.CreateInstance(toscanaType);
                    // The out info from GetCertificate is discarded. The dynamic result is
                    // converted to X509Certificate2 at run time, so a result of another type fails
                    // here and is wrapped by the catch below.
                    dynamic result = toscanaInstance.GetCertificate(utenteCorrente.CodiceFiscale, false, out object certificateOutInfo);
                    certificatoAutenticazionePerDemat = result;
                }
                catch (System.Exception ex)
                {
                    // Every failure in the block, including the two exceptions thrown above, is
                    // rethrown with the original kept as the inner exception.
                    throw new System.Exception("Errore durante il caricamento dinamico di ToscanaCom.dll: " + ex.Message, ex);
                }
            }
            return certificatoAutenticazionePerDemat;
        }

        /// <summary>
        /// Returns true only for rows meant for the dematerialized path. For a service it does not
        /// handle, it deletes the row and returns false; on an exception it aborts the row and
        /// returns false.
        /// </summary>
        private static bool IsDemat(Beans.QueueRow prescriptionRow, Utility.GateParameters glb_params)
        {
            bool isDemat = false;
            System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> dataExtRow = prescriptionRow.DataExt.DecodeParameters();

            string strProjectId = dataExtRow.GetParameter("Progetto");
            string strService = dataExtRow.GetParameter("Servizio");
            // The flag is true exactly when the parameter text is "false", ignoring case and
            // surrounding spaces. The same test recurs below and selects NRC over NRE.
            bool isConcessoSsn = dataExtRow.GetParameter("ConcessoSsn").Trim().ToLower() == "false";

            try
            {
                // A 2.x dataset version with the flag set always means demat. Otherwise the
                // service decides: SATPE and SAASPE also accept 2.x, and any other service deletes
                // the row.
                if (isConcessoSsn && prescriptionRow.DataSetVersion.StartsWith("2."))
                {
                    isDemat = true;
                }
                else
                {
                    if (strService == "SATPE")
                    {
                        Beans.User user = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);
                        // Example: version "1.4", service SATPE, project "siss", ConcessoSSN "SI"
                        // and an ordinary doctor give true through the SISS rule.
                        isDemat = prescriptionRow.DataSetVersion.StartsWith("2.") || IsExternalServiceTheSameForRedAndDemat(strProjectId, prescriptionRow, user);
                    }
                    else if (strService == "SAASPE")
                    {
                        // For SAASPE the project must be exactly "SISS". Unlike the SATPE rule,
                        // case matters here.
                        isDemat = prescriptionRow.DataSetVersion.StartsWith("2.") || strProjectId == "SISS";
                    }
                    else
                    {
                        DeleteDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, "tipo servizio (" + strService + ") non gestito", "RIGA ANNULLATA: tipo servizio (" + strService + ") non gestito");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The error is logged and the row is aborted. The method then still returns false,
                // so the caller sends the row to DoRed.
                LogError("problemi nella gestione prescrizione", ex);
                AbortDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, "problemi nella gestione prescrizione", "problemi nella gestione prescrizione: " + ex.Message);
            }

            return isDemat;
        }
        /// <summary>
        /// True only for project SISS in any case, with the row's ConcessoSSN property not "NO",
        /// and the user not a MedicoSpecializzando unless IsSostitutoCensitoAsl is set.
        /// </summary>
        private static bool IsExternalServiceTheSameForRedAndDemat(string projectId, Beans.QueueRow prescriptionRow, Beans.User user)
        {
            if (!projectId.ToUpper().Equals("SISS"))
            {
                return false;
            }
            if (prescriptionRow.ConcessoSSN == "NO")
            {
                return false;
            }
            if (user.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MedicoSpecializzando && !user.IsSostitutoCensitoAsl)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the id in "IdTitolareAssistitoMw". When GetIdMw returns null, the id is looked up
        /// from the patient through mw_GetIdTitolareFromIdPaziente.
        /// </summary>
        internal static Beans.User GetTitolareAssistitoFromGlbParams(Utility.GateParameters glb_params, System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Beans.IdMwUser idMwTitolare = Beans.IdMwUser.GetIdMw(parametri.GetParameter("IdTitolareAssistitoMw"));
            if (idMwTitolare == null)
            {
                idMwTitolare = DEMAT_client_safe.mw_GetIdTitolareFromIdPaziente(glb_params, parametri);
            }
            return DEMAT_client_safe.safe_GetProfessionistaByIdMw(glb_params, idMwTitolare);
        }

        /// <summary>
        /// For a service other than SATPE, or when the current user is a patient, the signer is
        /// loaded from "IdFirmatarioPrescrizioneMw". Otherwise the current user signs.
        /// </summary>
        internal static Beans.User GetFirmatarioRicettaFromGlbParams(Utility.GateParameters glb_params, System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Beans.User firmatario;

            Beans.IdMwUser idMwFirmatario = Beans.IdMwUser.GetIdMw(parametri.GetParameter("IdFirmatarioPrescrizioneMw"));
            bool isNotSatpe = !parametri.GetParameter("Servizio").Equals("SATPE");
            Beans.User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);

            if (isNotSatpe || utenteCorrente.Tipo.Equals(Eu.Teltaza.MilleCommons.Beans.TipoUtente.Paziente))
            {
                firmatario = DEMAT_client_safe.safe_GetProfessionistaByIdMw(glb_params, idMwFirmatario);
            }
            else
            {
                firmatario = utenteCorrente;
                // When the current user differs from the signer named in the parameters, the
                // change of signer is recorded in the database. The signer returned is still the
                // current user.
                if (!utenteCorrente.IdMw.IdEsa.Equals(idMwFirmatario.IdEsa))
                {
                    DEMAT_client_safe.mw_RegistroNelDbCambioDelFirmatario(glb_params, parametri);
                }
            }
            return firmatario;
        }

        /// <summary>
        /// The holder is found by its id first and by its fiscal code second. When neither
        /// parameter has a value, the holder stays null.
        /// </summary>
        internal static Beans.User GetIntestatarioRicettaFromGlbParams(Utility.GateParameters glb_params, System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            Beans.User intestatario = null;
            string codiceFiscaleIntestatario = parametri.GetParameter("CodiceFiscaleIntestatarioPrescrizioneMw");
            Beans.IdMwUser idMwIntestatario = Beans.IdMwUser.GetIdMw(parametri.GetParameter("IdIntestatarioMw"));
            if (!string.IsNullOrEmpty(idMwIntestatario?.IdEsa))
            {
                intestatario = DEMAT_client_safe.safe_GetProfessionistaByIdMw(glb_params, idMwIntestatario);
            }
            else if (!string.IsNullOrEmpty(codiceFiscaleIntestatario))
            {
                intestatario = DEMAT_client_safe.safe_GetProfessionistaByCF(glb_params, codiceFiscaleIntestatario);
                if (intestatario == null)
                {
                    DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: non è stato possibile individuare nella base dati il medico passato da mw come intestatario della prescrizione originale (cf = " + codiceFiscaleIntestatario + ")");
                    // When no professional matches the fiscal code, a User carrying only that
                    // fiscal code is returned, so callers can still use CodiceFiscale.
                    intestatario = new Beans.User
                    {
                        CodiceFiscale = codiceFiscaleIntestatario
                    };
                }
            }

            // For ConcessoSsn "false", a holder whose IdMw differs from the current user's is
            // replaced by the current user, and the change is recorded. The check is skipped when
            // the holder's IdMw is null.
            if (parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false")
            {
                Beans.User utenteCorrente = DEMAT_client_safe.safe_GetUtenteCorrente(glb_params);
                if (intestatario.IdMw != null && !utenteCorrente.IdMw.IdEsa.Equals(intestatario.IdMw.IdEsa))
                {
                    intestatario = utenteCorrente;
                    DEMAT_client_safe.mw_RegistroNelDbCambioDellIntestatario(glb_params, parametri);
                }
            }
            return intestatario;
        }

        /// <summary>
        /// Parameter keys are built from the credential id, so an id of "sogei" reads "sogei_uid",
        /// "sogei_pwd" and "sogei_pin".
        /// </summary>
        internal static Eu.Teltaza.MilleCommons.Beans.Credentials GetCredenzialiFromQueueParameters(System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> parametri, string idCredenziali, string codiceFiscaleIntestatario)
        {
            Eu.Teltaza.MilleCommons.Beans.Credentials credenziali = new Eu.Teltaza.MilleCommons.Beans.Credentials();
            credenziali.IdCredenziali = idCredenziali;
            credenziali.CodiceFiscaleIntestatario = codiceFiscaleIntestatario;
            credenziali.Username = parametri.GetParameter(idCredenziali + "_uid");
            credenziali.Password = parametri.GetParameter(idCredenziali + "_pwd");
            credenziali.Pincode = parametri.GetParameter(idCredenziali + "_pin");
            // ProxyEnabled is the negation of StrToYesNo applied to the proxydisabled option with
            // true as its second argument. The proxy fields are filled only when the proxy is
            // enabled and otherwise keep the Credentials defaults.
            credenziali.ProxyEnabled = !Utility.GenericUtils.StrToYesNo(parametri.GetParameter("OPZIONI\\proxydisabled"), true);
            if (credenziali.ProxyEnabled)
            {
                credenziali.ProxyServer = parametri.GetParameter("OPZIONI\\proxyserver");
                credenziali.ProxyUsername = parametri.GetParameter("OPZIONI\\proxyusername");
                credenziali.ProxyPassword = parametri.GetParameter("OPZIONI\\proxypassword");
            }

            return credenziali;
        }
        /// <summary>
        /// Returns the prescription XML, or an empty string after the row has been aborted or
        /// deleted here, so callers must test for empty before going on.
        /// </summary>
        internal static string GetXmlMwPrescriptionPre(Beans.QueueRow prescriptionRow, Utility.GateParameters glb_params)
        {
            string xml_mw_prescription_pre;
            System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> prescriptionParameters = prescriptionRow.DataExt.DecodeParameters();

            string idAssistitoMw = prescriptionParameters.GetParameter("IdAssistitoMw");
            string idImpegnativaMw = prescriptionParameters.GetParameter("IdImpegnativaMw");

            try
            {
                // Example: with only IdImpegnativaMw missing, the abort text ends "IdImpegnativaMw
                // assente in Parameters".
                if (string.IsNullOrEmpty(idAssistitoMw) || string.IsNullOrEmpty(idImpegnativaMw))
                {
                    string missingElement;
                    if (string.IsNullOrEmpty(idAssistitoMw))
                    {
                        missingElement = string.IsNullOrEmpty(idImpegnativaMw) ? "IdAssistitoMw e IdImpegnativaMw assenti" : "IdAssistitoMw assente";
                    }
                    else
                    {
                        missingElement = "IdImpegnativaMw assente";
                    }
                    AbortDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, "problemi nel recupero dati dematerializzata", "problemi nel recupero dati dematerializzata: " + missingElement + " in Parameters");
                    return string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                LogError("fallita verify required data: " + ex.Message, ex);
                // Errors from the check above are logged and then thrown again to the caller.
                throw ex;
            }
            try
            {
                string publ = prescriptionParameters.GetParameter("PublImpegnativaMirapico");
                // When the row carries no base64 prescription, it is regenerated from the
                // database. When it does carry one, the decoded XML is also written to
                // temp\norvatec_message_in under the prescription id, and that folder must already
                // exist.
                if (string.IsNullOrEmpty(publ))
                {
                    xml_mw_prescription_pre = DEMAT_client_safe.safe_GeneraPublImpegnativaStringLight(glb_params, prescriptionParameters);
                }
                else
                {
                    xml_mw_prescription_pre = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(publ));
                    // The file is named after the row's PrescriptionId and sits under the
                    // application startup folder.
                    string logPath = System.IO.Path.Combine(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "temp\\norvatec_message_in"), prescriptionRow.PrescriptionId + ".xml");
                    System.IO.File.WriteAllText(logPath, xml_mw_prescription_pre);
                }
                // Every XML obtained, from either source, is written to the debug log file before
                // it is checked.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(xml_mw_prescription_pre, "norvatec_mw_prescription_pre.xml", true);
                // An empty XML is taken to mean that the prescription was already deleted in the
                // database, so the row is marked Deleted.
                if (xml_mw_prescription_pre == string.Empty)
                {
                    DeleteDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, "invio fallito: la prescrizione risulta già cancellata nel db", "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db): xml vuoto");
                    return string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                LogError("fallita get prescription da mw: " + ex.Message, ex);
                // Every failure in this block, including a bad base64 value or a failed file
                // write, becomes a new exception that keeps only the message text.
                throw new System.Exception("fallita get prescription da mw: " + ex.Message);
            }
            try
            {
                // The patient id is read at <root>/Elenco_pazienti/PAZIENTE/id_paziente_mw, where
                // the root name comes from the document itself. An empty value deletes the row,
                // just as an empty XML does.
                if (Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetValue(xml_mw_prescription_pre, Eu.Teltaza.MilleCommons.Utility.MilleUtils.DocumentElement(xml_mw_prescription_pre) + "/Elenco_pazienti/PAZIENTE/id_paziente_mw") == string.Empty)
                {
                    DeleteDoDemat(prescriptionRow, System.Reflection.MethodBase.GetCurrentMethod().Name, "invio fallito: la prescrizione risulta già cancellata nel db", "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db): idAssistito vuoto");
                    return string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                LogError("fallita verify prescription: " + ex.Message, ex);
                throw ex;
            }

            return xml_mw_prescription_pre;
        }

        /// <summary>
        /// Returns null when the server address cannot be read or the client cannot be built. The
        /// two callers below use the result without testing it, so such a failure surfaces inside
        /// their own catch blocks.
        /// </summary>
        private static TeldeMex.Client.TeldemexClient GetTeldeMexClientNRx(Utility.GateParameters glb_params, System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            TeldeMex.Client.TeldemexClient clientLottiNRx = null;
            try
            {
                System.Tuple<string, string> ipServer = DEMAT_client_safe.safe_GetNRxServerIp(glb_params, parametri);
                // Item1 is passed as the server address and Item2 is converted to an int port, so
                // a non-numeric Item2 throws here.
                clientLottiNRx = new TeldeMex.Client.TeldemexClient(ipServer.Item1, System.Convert.ToInt32(ipServer.Item2));
            }
            catch (System.Exception ex)
            {
                LogError("Eccezione nel recupero dati (TeldemexClient) (1): " + ex.Message, ex);
            }
            return clientLottiNRx;
        }

        /// <summary>
        /// Hands an unused NRE or NRC number back to the holder's cache. Every error is logged and
        /// none is thrown.
        /// </summary>
        internal static void AddNRxToTeldemexClient(Utility.GateParameters glb_params, System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> parametri, string notUsedNrxForDemat)
        {
            try
            {
                bool isConcessoSsn = parametri.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
                string nrxName = isConcessoSsn ? "NRC" : "NRE";

                Beans.User intestatario = GetIntestatarioRicettaFromGlbParams(glb_params, parametri);

                int idLottoNRx;
                TeldeMex.Client.TeldemexClient clientLottiNRx = GetTeldeMexClientNRx(glb_params, parametri);
                if (isConcessoSsn)
                {
                    clientLottiNRx.AggiungiNrcToCache(intestatario.CodiceFiscale, System.DateTime.Now, notUsedNrxForDemat, out idLottoNRx);
                }
                else
                {
                    clientLottiNRx.AggiungiNreToCache(intestatario.CodiceFiscale, System.DateTime.Now, notUsedNrxForDemat, out idLottoNRx);
                }
                // A nonzero out value is treated as an error code and only logged.
                if (idLottoNRx != 0)
                {
                    LogError(string.Format("restituzione {0} non utilizzato fallita (codice errore = {1})", nrxName, idLottoNRx));
                }
            }
            catch (System.Exception ex)
            {
                LogError("Eccezione nel salvataggio dati (AggiungiNrxToCache) (1): " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns a number for the holder, or an empty string when none is available or any step
        /// fails. Failures are logged, never thrown.
        /// </summary>
        internal static string GetNRxFromTeldemexClient(Utility.GateParameters glb_params, Beans.QueueRow prescriptionRow)
        {
            string nrxNumber = string.Empty;

            try
            {
                System.Collections.Generic.Dictionary<string, Beans.Commons.QueueParameter> prescriptionParameters = prescriptionRow.DataExt.DecodeParameters();

                bool isConcessoSsn = prescriptionParameters.GetParameter("ConcessoSsn").Trim().ToLower() == "false";
                string nrxName = isConcessoSsn ? "NRC" : "NRE";
                Eu.Teltaza.MilleCommons.Beans.Credentials credenzialiPerNrx = DEMAT_client_safe.safe_GetCredenzialiPerNRx(glb_params, prescriptionParameters);
                Beans.User intestatario = GetIntestatarioRicettaFromGlbParams(glb_params, prescriptionParameters);
                int numeroNRxDisponibili = 0;
                int numeroLottiRx = 0;
                int numeroLottiSac = 0;

                // Without a holder fiscal code, no cache is contacted. A null holder throws inside
                // the try and ends in the catch below.
                if (!string.IsNullOrEmpty(intestatario.CodiceFiscale))
                {
                    TeldeMex.Client.TeldemexClient clientLottiNRx = GetTeldeMexClientNRx(glb_params, prescriptionParameters);

                    LogInfo("GetNRxFromTeldemexclient(): clientLottiNRx.dammiNRx(" + intestatario.CodiceFiscale + ")");
                    if (isConcessoSsn)
                    {
                        nrxNumber = clientLottiNRx.dammiNRC(intestatario.CodiceFiscale, ref numeroNRxDisponibili, ref numeroLottiRx, ref numeroLottiSac);
                    }
                    else
                    {
                        nrxNumber = clientLottiNRx.dammiNRE(intestatario.CodiceFiscale, ref numeroNRxDisponibili, ref numeroLottiRx, ref numeroLottiSac);
                    }

                    System.Tuple<string, string> opzioniScaricoAutomatico = DEMAT_client_safe.safe_GetNRxOpzioniPerScaricoAutomatico(glb_params, prescriptionParameters);
                    string scaricaNuoviLottiNRX = opzioniScaricoAutomatico.Item1;
                    string numeroNRxTraEmailDaScaricare = opzioniScaricoAutomatico.Item2;

                    if (Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToLogic(scaricaNuoviLottiNRX) && !string.IsNullOrEmpty(numeroNRxTraEmailDaScaricare))
                    {
                        // The download threshold is 20 when the option is "0" and 200 for any
                        // other non-empty value. Example: 150 available with option "5" gives 150
                        // ≤ 200, so a new batch is downloaded.
                        int sogliaNRxPerScaricoAutomatico = "0".Equals(numeroNRxTraEmailDaScaricare) ? 20 : 200;
                        if (numeroNRxDisponibili <= sogliaNRxPerScaricoAutomatico)
                        {
                            LogInfo("Call Scarica lotto " + nrxName);
                            // The "_BLOCKED" password marks locked credentials, so no batch is
                            // requested with them.
                            if (!credenzialiPerNrx.Password.Equals("_BLOCKED"))
                            {
                                int error;
                                if (isConcessoSsn)
                                {
                                    error = clientLottiNRx.prendiLottoC(intestatario.CodiceFiscale, intestatario.CodiceRegione, numeroNRxTraEmailDaScaricare, null, credenzialiPerNrx.Username, credenzialiPerNrx.Password, null);
                                }
                                else
                                {
                                    error = clientLottiNRx.prendiLottoSAC(intestatario.CodiceFiscale, intestatario.CodiceRegione, numeroNRxTraEmailDaScaricare, null, credenzialiPerNrx.Username, credenzialiPerNrx.Password);
                                }
                                if (credenzialiPerNrx.IdCredenziali == "sogei")
                                {
                                    // For "sogei" credentials, these three codes lock the password
                                    // remotely and locally. The local lock is written back into
                                    // DataExt so later decodes of the row see "_BLOCKED".
                                    if (error == -12 || error == -14 || error == -15)
                                    {
                                        DEMAT_client_safe.mw_LockPassword(glb_params, "sogei", string.Empty);
                                        //blocco la pwd in locale
                                        prescriptionParameters.AddParameter("lockCredenziali", "sogei_pwd");
                                        prescriptionParameters.AddParameter("sogei_pwd", "_BLOCKED");
                                        prescriptionRow.DataExt = prescriptionParameters.EncodeParameters();
                                    }
                                }
                                // A second attempt is made only when the first found no number and
                                // the download did not return -1.
                                if (error != -1 && string.IsNullOrEmpty(nrxNumber))
                                {
                                    if (isConcessoSsn)
                                    {
                                        nrxNumber = clientLottiNRx.dammiNRC(intestatario.CodiceFiscale, ref numeroNRxDisponibili, ref numeroLottiRx, ref numeroLottiSac);
                                    }
                                    else
                                    {
                                        nrxNumber = clientLottiNRx.dammiNRE(intestatario.CodiceFiscale, ref numeroNRxDisponibili, ref numeroLottiRx, ref numeroLottiSac);
                                    }
                                }
                            }
                        }
                    }

                    clientLottiNRx = null;

                    // When no number was found, nrxNumber stays empty whether or not the user
                    // confirms the exit at the warning, and the caller sees that no number is available.
                    if (nrxNumber == string.Empty && !DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.ShowWarningAndAskConfirmationToExit("ATTENZIONE: terminati " + nrxName + " disponibili su questa postazione." + System.Environment.NewLine + "L'impegnativa corrente non è stata inviata." + System.Environment.NewLine + System.Environment.NewLine + "Scaricare lotto " + nrxName + ".", string.Empty, string.Empty, true))
                    {
                        nrxNumber = string.Empty;
                    }

                    if (!string.IsNullOrEmpty(nrxNumber))
                    {
                        // Logged only when a number was found. The warning below covers every
                        // empty case.
                        LogDebug(nrxName + " founded for " + intestatario.Cognome + " - {nrxName}: " + nrxNumber);
                    }
                    else
                    {
                        LogWarn("nessun " + nrxName + " trovato: verificare di avere scaricato un lotto " + nrxName + ".");
                    }
                }
                else
                {
                    LogWarn("imposssibile recuperare " + nrxName + ": assente codice fiscale dell'intestatario (" + intestatario.Cognome + " " + intestatario.Nome + ").");
                }
            }
            catch (System.Exception ex)
            {
                LogError("problemi nel recupero NRE/NRC (" + ex.Message + ")", ex);
            }
            return nrxNumber;
        }

        /// <summary>
        /// Marks the row Deleted, puts the upper-cased internal message in Note, and appends it to
        /// Info without clearing earlier text.
        /// </summary>
        private static void DeleteDoDemat(Beans.QueueRow row, string functionName, string notifyMessage, string internalMessage)
        {
            if (!string.IsNullOrEmpty(internalMessage))
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, internalMessage);
            }
            row.Note = internalMessage.ToUpper();
            row.Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Deleted;
            row.Info += internalMessage + System.Environment.NewLine;
            row.TimeLast = System.DateTime.Now;
        }

        /// <summary>
        /// Replaces Info and updates TimeLast but leaves Status unchanged, so the row carries on in
        /// its current state.
        /// </summary>
        internal static void WarningDoDemat(Beans.QueueRow row, string functionName, string notifyMessage, string internalMessage)
        {
            if (!string.IsNullOrEmpty(internalMessage))
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, internalMessage);
            }
            row.Info = internalMessage;
            row.TimeLast = System.DateTime.Now;
        }

        /// <summary>
        /// Always sets Status to Error and DataSetVersion to "0.0", so the "2." tests in IsDemat no
        /// longer match this row. notifyMessage "inserimento dati" switches to suspension-style
        /// info.
        /// </summary>
        public static void AbortDoDemat(Beans.QueueRow row, string functionName, string notifyMessage, string internalMessage)
        {
            // Example: notifyMessage "x" with service SATPE gives "INVIO FALLITO:
            // x.\r\nL'impegnativa verrà stampata ma non inviata.", while SAASPE gives
            // "CANCELLAZIONE FALLITA: x.".
            string infoMessage = row.DataExt.DecodeParameters().GetParameter("Servizio").Equals("SAASPE") ? "CANCELLAZIONE FALLITA: " + notifyMessage + "." : "INVIO FALLITO: " + notifyMessage + ".\r\nL'impegnativa verrà stampata ma non inviata.";

            if (!string.IsNullOrEmpty(internalMessage))
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, notifyMessage + " - " + internalMessage, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error);
            }

            if (!"inserimento dati".Equals(notifyMessage))
            {
                row.Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Error;
                row.Info += infoMessage + "\r\n";
                // Only "demat annullata" also sets Printed.
                if ("demat annullata".Equals(notifyMessage))
                    row.Printed = true;
                row.DataSetVersion = "0.0";
                row.TimeLast = System.DateTime.Now;
            }
            else
            {
                row.Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Error;
                Eu.Teltaza.MilleCommons.Beans.AsyncQueueManagementChoiceType asyncQueueManagementChoiceType = Eu.Teltaza.MilleCommons.Beans.AsyncQueueManagementChoiceType.DaverificareManuale;
                // Here Info is replaced rather than appended, and the suspension keys are added to
                // DataExt.
                row.Info = Eu.Teltaza.MilleDemat.Utility.DematUtils.GetRowInfoForSuspended(asyncQueueManagementChoiceType, internalMessage);
                row.DataExt = row.DataExt.AddToParamsXml("asyncQueueManagementChoiceType", ((int)asyncQueueManagementChoiceType).ToString());
                row.DataExt = row.DataExt.AddToParamsXml("SuspensionGenesisType", Eu.Teltaza.MilleCommons.Beans.GenesisType.VisVerificaManualeInvioDemat.ToString());
                row.DataExt = row.DataExt.AddToParamsXml("SuspensionGenesisMessage", internalMessage);
                row.DataSetVersion = "0.0";
                row.TimeLast = System.DateTime.Now;
            }
        }

        /// <summary>
        /// Pauses the row and records the suspension keys in DataExt. Unlike AbortDoDemat, it
        /// leaves DataSetVersion alone. Only two notifyMessage values are accepted; any other
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SuspendDoDemat(Beans.QueueRow row, string functionName, string notifyMessage, string internalMessage)
        {
            if ("demat annullata".Equals(notifyMessage))
            {
                Eu.Teltaza.MilleCommons.Beans.AsyncQueueManagementChoiceType asyncQueueManagementChoiceType = Eu.Teltaza.MilleCommons.Beans.AsyncQueueManagementChoiceType.InviaADemat;
                row.Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Paused;
                row.Info = Eu.Teltaza.MilleDemat.Utility.DematUtils.GetRowInfoForSuspended(asyncQueueManagementChoiceType, internalMessage);
                // AddToParamsXml returns the updated text, so each result is assigned back to
                // DataExt before the next key is added.
                row.DataExt = row.DataExt.AddToParamsXml("asyncQueueManagementChoiceType", ((int)asyncQueueManagementChoiceType).ToString());
                row.DataExt = row.DataExt.AddToParamsXml("SuspensionGenesisType", Eu.Teltaza.MilleCommons.Beans.GenesisType.ErroreVisIntegrazione.ToString());
                row.DataExt = row.DataExt.AddToParamsXml("SuspensionGenesisMessage", internalMessage);
                row.TimeLast = System.DateTime.Now;
            }
            else if ("inserimento dati".Equals(notifyMessage))
            {
                // The two accepted cases differ only in the choice type: InviaADemat for "demat
                // annullata" and DaverificareManuale here.
                Eu.Teltaza.MilleCommons.Beans.AsyncQueueManagementChoiceType asyncQueueManagementChoiceType = Eu.Teltaza.MilleCommons.Beans.AsyncQueueManagementChoiceType.DaverificareManuale;
                row.Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.Paused;
                row.Info = Eu.Teltaza.MilleDemat.Utility.DematUtils.GetRowInfoForSuspended(asyncQueueManagementChoiceType, internalMessage);
                row.DataExt = row.DataExt.AddToParamsXml("asyncQueueManagementChoiceType", ((int)asyncQueueManagementChoiceType).ToString());
                row.DataExt = row.DataExt.AddToParamsXml("SuspensionGenesisType", Eu.Teltaza.MilleCommons.Beans.GenesisType.ErroreVisIntegrazione.ToString());
                row.DataExt = row.DataExt.AddToParamsXml("SuspensionGenesisMessage", internalMessage);
                row.TimeLast = System.DateTime.Now;
            }
            else
            {
                throw new System.ArgumentOutOfRangeException(nameof(notifyMessage));
            }
        }
    }
}
