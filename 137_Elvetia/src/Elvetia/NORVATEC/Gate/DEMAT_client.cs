/*
 * Routes a queued prescription row down either the dematerialized path or the red-prescription
 * path, and supplies the helpers those paths need: loading an IDemat implementation, choosing
 * credential ids, credential holders, credentials and a CNS certificate per project id, building
 * the prescription XML, and getting an NRE number from a TeldemexClient. Most helpers read their
 * inputs from the parameters decoded from the row's DataExt, and Millewin options or DaoTools fill
 * in the rest. Failures are not thrown back to the caller in most paths; instead DeleteDoDemat,
 * WarningDoDemat or AbortDoDemat write Status, Info, Note or TimeLast on the same QueueRow that
 * the caller goes on to use. The demat credential helpers are meant to be chained: credentials id,
 * then holder, then credentials, then certificate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using log4net;
using Elvetia.Millewin.Contract;
using Utility;
using Beans;
using Beans.Commons;
using TeldeMex.Client;
using Elvetia.NORVATEC.DematClient;

namespace Elvetia.NORVATEC.Gate
{
    public static class DEMAT_client
    {

        private static ILog logger = LogManager.GetLogger(typeof(DEMAT_client));

        #region delegates to DEMAT_NO_LEGACY
        /// <summary>
        /// Builds a new delegate on each call. The delegate writes the full message to the debug
        /// log under the "DEMAT_service" source. It then shows a possibly shortened copy through
        /// the debug message manager.
        /// </summary>
        internal static LogExFunction GetDelegateLogFunction(string projectId)
        {
            return delegate (string logString, LogLevel logLevel, string loggerName, Exception ex)
            {
                // Nothing is logged when there is neither text nor an exception.
                if (!string.IsNullOrEmpty(logString) || ex != null)
                {
                    // string.Join turns a null element into an empty string. With text "abc" and
                    // exception message "boom" the result is "abc", a newline, then "boom". With
                    // no exception it is "abc" followed by a trailing newline.
                    string fullString = string.Join(Environment.NewLine, new[] { logString, ex?.Message });
                    ManagerProxy.getInstance().DebugLogManager.Log(fullString, logLevel, "DEMAT_service", loggerName);
                    const int maxLength = 1000;
                    // Only the on-screen copy is shortened; the log file got the full text. A
                    // 1500-character string becomes its first 1000 characters plus " [...]". A
                    // string of exactly 1000 characters is not below the limit, so it also gets
                    // the marker.
                    fullString = fullString.Length < maxLength ? fullString : fullString.Substring(0, maxLength) + " [...]";
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, fullString, logLevel);
                }
            };
        }

        internal static LogFileFunction GetDelegateLogFileFunction(string projectId)
        {
            return delegate(string logString, string relFileName, bool bOverwriteMode)
            {
                // relFileName is resolved against the project through LogCommon.GetProjectFilename
                // before the overwrite flag is passed on.
                ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename(projectId, relFileName), bOverwriteMode);
            };
        }

        internal static void LogFile(string projectId, string logString, string relFileName, bool bOverwriteMode)
        {
            GetDelegateLogFileFunction(projectId)?.Invoke(logString, relFileName, bOverwriteMode);
        }

        /// <summary>
        /// When loggerName is null or empty, which is the default, the logger name becomes the name
        /// of the method that called LogDebug, read from the caller's stack frame. The Info, Warn,
        /// Error and Fatal variants below work the same way and differ only in the level.
        /// </summary>
        internal static void LogDebug(string projectId, string logString, Exception? ex = null, string? loggerName = "")
        {
            GetDelegateLogFunction(projectId)?.Invoke(logString, LogLevel.Debug, !string.IsNullOrEmpty(loggerName) ? loggerName!: (new StackFrame(1)).GetMethod().Name, ex);
        }

        internal static void LogInfo(string projectId, string logString, Exception? ex = null, string? loggerName = "")
        {
            GetDelegateLogFunction(projectId)?.Invoke(logString, LogLevel.Info, !string.IsNullOrEmpty(loggerName) ? loggerName!: (new StackFrame(1)).GetMethod().Name, ex);
        }

        internal static void LogWarn(string projectId, string logString, Exception? ex = null, string? loggerName = "")
        {
            GetDelegateLogFunction(projectId)?.Invoke(logString, LogLevel.Warn, !string.IsNullOrEmpty(loggerName) ? loggerName!: (new StackFrame(1)).GetMethod().Name, ex);
        }

        internal static void LogError(string projectId, string logString, Exception? ex = null, string? loggerName = "")
        {
            GetDelegateLogFunction(projectId)?.Invoke(logString, LogLevel.Error, !string.IsNullOrEmpty(loggerName) ? loggerName!: (new StackFrame(1)).GetMethod().Name, ex);
        }

        internal static void LogFatal(string projectId, string logString, Exception? ex = null, string? loggerName = "")
        {
            GetDelegateLogFunction(projectId)?.Invoke(logString, LogLevel.Fatal, !string.IsNullOrEmpty(loggerName) ? loggerName!: (new StackFrame(1)).GetMethod().Name, ex);
        }
        #endregion

        #region DEMAT_METHODS
        /// <summary>
        /// Manages the dematerialized or the red prescription
        /// </summary>
        public static QueueRow DoDematNoLegacy(QueueRow prescriptionRow, GateParameters glb_params, ref IDemat? dematInstance)
        {
            // IsDemat can return false after it has already marked the row as ERROR (unknown
            // service) or DEMO (exception). In those cases the row still goes on to DoRed with
            // those changes applied.
            if (IsDemat(prescriptionRow, glb_params))
            {
                // The ref argument lets DoDemat assign a new instance into the caller's variable.
                // The null-forgiving operator only silences the nullability warning.
                prescriptionRow = DoDematManager.DoDemat(prescriptionRow, glb_params, ref dematInstance!);
            }
            else
            {
                prescriptionRow = DoRedManager.DoRed(prescriptionRow, glb_params);
            }
            return prescriptionRow;
        }
        
        /// <summary>
        /// Get an instance of the dematerialization class
        /// </summary>
        public static IDemat? GetDematInstance(string assemblyName, string fileName, string fileFolder)
        {
            // Stays null if the loaded type does not implement IDemat, because of the as cast. If
            // assemblyName is not found, GetType returns null and Activator.CreateInstance throws.
            IDemat? dematInstance = null;

            // For example, "DEMAT_MELSARIX.dll" gives "MELSARIX", which selects the built-in class
            // below.
            var projectId = GetProjectIdFromFilename(fileName);
            // Only MELSARIX uses the built-in implementation; every other project loads its type by
            // name from the file found in fileFolder.
            if (projectId.Equals("MELSARIX"))
            {
                LogDebug(projectId, $"DEMAT_NO_LEGACY attivata per il progetto corrente ({projectId})");
                dematInstance = new DEMAT_MELSARIX();
            }
            else
            {
                LogDebug(projectId, $"DEMAT_NO_LEGACY non gestita per il progetto corrente ({projectId}): utilizzo assembly LEGACY");

                // Checking first turns a missing file into an exception that names the file.
                // Assembly.LoadFile also needs the combined path to be absolute.
                if (!File.Exists(Path.Combine(fileFolder, fileName)))
                {
                    throw new Exception("Missing " + fileName + " file in working directory");
                }

                // Istanziazione dinamica dell'assembly per la DEMAT
                Assembly assembly = Assembly.LoadFile(Path.Combine(fileFolder, fileName));
                var dematType = assembly.GetType(assemblyName);
                dematInstance = Activator.CreateInstance(dematType) as IDemat;
            }
            return dematInstance;
        }

        public static string GetProjectIdFromFilename(string fileName)
        {
            // The file name must begin with "DEMAT_"; the rest becomes the project id. For
            // example, "DEMAT_DOGE.dll" gives "DOGE", which is then mapped to "VENETO", and
            // "DEMAT_NORNEZA" maps to "SISS". Names shorter than the prefix make Substring
            // throw.
            var projectId = Path.GetFileNameWithoutExtension(fileName).Substring("DEMAT_".Length);
            // The comparisons are ordinal and case-sensitive, so "doge" is returned unchanged. Any
            // id other than the two listed passes through as is.
            projectId = projectId.Equals("DOGE") ? "VENETO" : projectId.Equals("NORNEZA") ? "SISS" : projectId;
            return projectId;
        }

        public static string GetIdCredenzialiPerDemat(string projectId)
        {
            var idCredenzialiPerDemat = string.Empty;
            // MELSARIX and LANVEDOR share the "sogei" credentials; any other project uses its own id as
            // the credentials key.
            if (projectId.Equals("MELSARIX") || projectId.Equals("LANVEDOR"))
            {
                idCredenzialiPerDemat = "sogei";
            }
            else
            {
                idCredenzialiPerDemat = projectId;
            }
            return idCredenzialiPerDemat;
        }

        public static User GetIntestatarioCredenzialiPerDemat(IMillewin millewin, User utenteCorrente, User titolareAssistito, string projectId, string idCredenzialiPerDemat)
        {
            User intestatarioCredenzialiPerDemat;
            // These six projects use the logged-in user as the credential holder. Every other
            // project asks DaoTools for the DEMAT-type holder, based on the current user, the
            // patient's titolare and the credentials id.
            if (projectId.Equals("MELSARIX") || projectId.Equals("LANVEDOR") || projectId.Equals("CYVINIA") || projectId.Equals("OBDALIN") || projectId.Equals("EVRALIA") || projectId.Equals("LAZIO"))
            {
                intestatarioCredenzialiPerDemat = utenteCorrente;
            }
            else
            {
                intestatarioCredenzialiPerDemat = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.DEMAT, utenteCorrente, titolareAssistito, idCredenzialiPerDemat, millewin);
            }
            return intestatarioCredenzialiPerDemat;
        }

        public static Credenziali GetCredenzialiPerDemat(IMillewin millewin, User intestatarioCredenzialiPerDemat, string projectId, string idCredenzialiPerDemat)
        {
            Credenziali credenzialiPerDemat;
            // Only EVRALIA reads its credentials straight from computer options. All others go
            // through DaoTools with the holder's tax code and the proxy flag set to true.
            if (projectId.Equals("EVRALIA"))
            {
                credenzialiPerDemat = EVRALIA_GetCredenzialiWithProxyByMillewin(millewin);
            }
            else
            {
                credenzialiPerDemat = DaoTools.GetCredenzialsWithProxyByMillewin(idCredenzialiPerDemat, intestatarioCredenzialiPerDemat.CodiceFiscale, true, millewin);
            }
            return credenzialiPerDemat;
        }

        private static Credenziali EVRALIA_GetCredenzialiWithProxyByMillewin(IMillewin millewin)
        {
            string passwordSplitted = "";
            // The password is stored split across numbered options starting at "EVRALIA_pwd_1".
            // Pieces are concatenated in order until the first missing or empty one, up to 99
            // pieces.
            for (int i = 1; i < 100; i++)
            {
                string opzione = millewin.GetOpzione(TipoOpzione.COMPUTER, "EVRALIA_pwd_" + i);
                // With EVRALIA_pwd_1 = "ab", EVRALIA_pwd_2 = "cd" and EVRALIA_pwd_3 empty, the
                // loop stops at i = 3 and the password is "abcd". If piece 1 is empty, the
                // password is the empty string.
                if (opzione == null || opzione.Length == 0) break;
                passwordSplitted += opzione;
            }

            Credenziali credenziali = new Credenziali();
            // The username comes from a single option; the pincode is always empty for this
            // project.
            credenziali.Username = millewin.GetOpzione(TipoOpzione.COMPUTER, "EVRALIA_uid_1");
            credenziali.Password = passwordSplitted;
            credenziali.Pincode = String.Empty;
            // The proxy is on only when the proxydisabled option is exactly "no". Any other value,
            // null included, leaves the proxy off and the three proxy fields unset.
            credenziali.ProxyEnabled = millewin.GetOpzione(TipoOpzione.OPZIONI, "OPZIONI\\proxydisabled") == "no";
            if (credenziali.ProxyEnabled)
            {
                credenziali.ProxyServer = millewin.GetOpzione(TipoOpzione.OPZIONI, "OPZIONI\\proxyserver");
                credenziali.ProxyUsername = millewin.GetOpzione(TipoOpzione.OPZIONI, "OPZIONI\\proxyusername");
                credenziali.ProxyPassword = millewin.GetOpzione(TipoOpzione.OPZIONI, "OPZIONI\\proxypassword");
            }
            return credenziali;
        }

        public static X509Certificate2? GetCertificatoAutenticazionePerDemat(string projectId, string codiceFiscaleUtenteCorrente,
            Credenziali credenzialiPerDemat, GateParameters glb_params)
        {
            X509Certificate2? certificatoAutenticazione = null;
            // A certificate is produced only for MELSARIX or EVRALIA, and only when the password
            // matches "cns_mode" in any letter case. In every other case the result is null.
            if (projectId.Equals("MELSARIX") || projectId.Equals("EVRALIA"))
            {
                if (credenzialiPerDemat.Password.ToLower() == "cns_mode")
                {
                    certificatoAutenticazione = DoDematManager.ManageCNS(codiceFiscaleUtenteCorrente, glb_params);
                }
            }
            return certificatoAutenticazione;
        }
        #endregion


        #region DEMAT_FUNCTIONS

        /// <summary>
        /// Check if the row contain a demat request
        /// </summary>
        private static bool IsDemat(QueueRow prescriptionRow, GateParameters glb_params)
        {
            var dematMode = false;
            // The project id read here serves only the SISS check and the error log. The service
            // name decides the branch.
            var parametri = prescriptionRow.DataExt.DecodeParameters();
            var projectId = parametri.GetParameter("Progetto");
            string description = parametri.GetParameter("Servizio");
            try
            {
                if (description == "SATPE")
                {
                    // The "datamanager" parameter is cast to IMillewin. If the cast fails, the
                    // exception lands in the catch below and the row is aborted.
                    var millewin = (IMillewin)glb_params.GetParameter("datamanager");
                    // For SATPE, a dataset version starting with "2." is enough. Failing that,
                    // demat mode is still chosen when IsExternalServiceTheSameForRedAndDemat says
                    // red and demat share the same service.
                    if (prescriptionRow.DataSetVersion.StartsWith("2.")
                        || IsExternalServiceTheSameForRedAndDemat(projectId, prescriptionRow, (User)millewin.User))
                    {
                        dematMode = true;
                    }
                    else
                    {
                        dematMode = false;
                    }
                }
                else if (description == "SAASPE")
                {
                    // SAASPE depends on the dataset version alone. "2.1" selects demat, while
                    // "1.0" or the "0.0" set by AbortDoDemat does not.
                    if (prescriptionRow.DataSetVersion.StartsWith("2."))
                    {
                        dematMode = true;
                    }
                    else
                    {
                        dematMode = false;
                    }
                }
                else
                {
                    // Any other service marks the row as ERROR and leaves dematMode false, so the
                    // caller still passes the row on to DoRed.
                    DeleteDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "tipo servizio (" + description + ") non gestito", "RIGA ANNULLATA: tipo servizio (" + description + ") non gestito");
                }
            }
            catch (Exception ex)
            {
                GetDelegateLogFunction(projectId).Invoke("problemi nella gestione prescrizione", LogLevel.Error, string.Empty, ex);
                // Aborting sets the row to DEMO with version "0.0" and returns false, so the
                // prescription is handled as red.
                AbortDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "problemi nella gestione prescrizione", "problemi nella gestione prescrizione: " + ex.Message);
            }
            return dematMode;
        }

        private static bool IsExternalServiceTheSameForRedAndDemat(string projectId, QueueRow prescriptionRow, User user)
        {
            // True only when all three checks pass: the project is SISS in any case, ConcessoSSN
            // is not exactly "NO", and the user is not a base doctor unless a registered ASL
            // substitute. For example, a SISS specialist with ConcessoSSN "SI" gives true.
            if (!projectId.ToUpper().Equals("SISS"))
            {
                return false;
            }

            if (prescriptionRow.ConcessoSSN == "NO")
            {
                return false;
            }

            if (user.Tipo == TipoUtente.MEDICO_BASE && !user.IsSostitutoCensitoAsl)
            {
                return false;
            }
            return true;
        }

        internal static User GetTitolareAssistitoFromParams(IMillewin millewin, Dictionary<string, QueueParameter> parametri)
        {
            IdMwPatient idMwAssistito = new IdMwPatient(parametri.GetParameter("IdAssistitoMw"));
            IdMwUser idMwTitolare = IdMwUser.GetIdMw(parametri.GetParameter("IdTitolareAssistitoMw"));
            // A null id means the gate did not pass the titolare. The titolare is then looked up
            // from the patient id and resolved again into an IdMwUser.
            if (idMwTitolare == null)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Id titolare NON passato dal gate: lo determino autonomamente");
                var mwid = millewin.GetIdTitolareFromIdPaziente(idMwAssistito);
                idMwTitolare = IdMwUser.GetIdMw(mwid);
            }
            return millewin.GetProfessionista(idMwTitolare);
                
        }

        internal static User GetFirmatarioRicettaFromParams(IMillewin millewin, Dictionary<string, QueueParameter> parametri)
        {
            var idImpegnativaMw = parametri.GetParameter("IdImpegnativaMw");
            var idMwAssistito = new IdMwPatient(parametri.GetParameter("IdAssistitoMw"));
            var idMwFirmatario = IdMwUser.GetIdMw(parametri.GetParameter("IdFirmatarioPrescrizioneMw"));
            User? firmatarioRicetta;
            // A specialist signs as the professional whose id came with the parameters. Any other
            // user signs as the logged-in user.
            if (millewin.User.Tipo.Equals(TipoUtente.SPECIALISTA))
            {
                firmatarioRicetta = millewin.GetProfessionista(idMwFirmatario);
            }
            else
            {
                firmatarioRicetta = (User)millewin.User;

                // When the logged-in user differs from the signer the gate passed, the FIRMATARIO
                // field of the prescription is rewritten in Millewin. Calling this method can
                // therefore change stored data.
                if (!firmatarioRicetta.IdMw.IdEsa.Equals(idMwFirmatario.IdEsa))
                {
                    User firmatarioOriginale = millewin.GetProfessionista(idMwFirmatario);
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Il medico " + firmatarioRicetta.Nome + " " + firmatarioRicetta.Cognome +
                        " ha preso in carico una ricetta inizialmente destinata al collega " + firmatarioOriginale.Nome + " " + firmatarioOriginale.Cognome +
                        ". Dato che il firmatario è colui che valida e invia la ricetta, cambio il firmatario sia nel tracciato che in Millewin.");
                    millewin.SetExtendedImpegnativa(idMwAssistito, idImpegnativaMw, "FIRMATARIO", firmatarioRicetta.IdMw.IdEsa);
                }
            }
            return firmatarioRicetta;
        }

        internal static User GetIntestatarioRicettaFromParams(IMillewin millewin, Dictionary<string, QueueParameter> parametri, User titolareAssistito, User firmatarioRicetta)
        {
            IdMwPatient idMwAssistito = new IdMwPatient(parametri.GetParameter("IdAssistitoMw"));
            IdMwUser idMwIntestatario = IdMwUser.GetIdMw(parametri.GetParameter("IdIntestatarioMw"));
            string cfIntestatario = parametri.GetParameter("CodiceFiscaleIntestatarioPrescrizioneMw");
            User? intestatarioRicetta;
            // A tax code passed by Millewin takes priority. If no professional matches it, the
            // method returns null after logging an error, so callers can receive null.
            if (!string.IsNullOrEmpty(cfIntestatario))
            {
                IdMwUser? idMw = millewin.GetIdMwProfessionistaByCodiceFiscale(cfIntestatario);
                if (idMw != null)
                {
                    intestatarioRicetta = millewin.GetProfessionista(idMw);
                }
                else
                {
                    intestatarioRicetta = null;
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg($"ATTENZIONE: non è stato possibile individuare nella base dati il medico passato da mw come intestatario della prescrizione originale (cf = {cfIntestatario})", LogLevel.Error);
                }
            }
            else
            {
                // Without a tax code, DaoTools computes the RICETTA-type holder from the signer,
                // the titolare and the patient's IdEsa.
                intestatarioRicetta = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.RICETTA, firmatarioRicetta, titolareAssistito, string.Empty, millewin, false, idMwAssistito.IdEsa);
                // A mismatch with the holder id passed by Millewin is only logged. The computed
                // holder is still returned.
                if (!string.IsNullOrEmpty(idMwIntestatario?.IdEsa) && !intestatarioRicetta.IdMw.IdEsa.Equals(idMwIntestatario.IdEsa))
                {
                    User intestatarioOriginale = millewin.GetProfessionista(idMwIntestatario);
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: il medico intestatario " + intestatarioOriginale.Nome + " " + intestatarioOriginale.Cognome +
                        " passato da mw non corrisponde con quello previsto " + intestatarioRicetta.Nome + " " + intestatarioRicetta.Cognome + ".", LogLevel.Error);
                }
            }

            return intestatarioRicetta;
        }

        /// <summary>
        /// Works in three stages, each with its own try/catch. An exception in a stage is logged
        /// and rethrown as a new Exception whose message starts with the stage name. An empty
        /// return means the row has already been marked DEMO or ERROR, so callers need to check for
        /// it.
        /// </summary>
        internal static string GetXmlMwPrescriptionPre(QueueRow prescriptionRow, IMillewin millewin)
        {
            var parametri = prescriptionRow.DataExt.DecodeParameters();
            var idAssistitoMw = parametri.GetParameter("IdAssistitoMw");
            var idImpegnativaMw = parametri.GetParameter("IdImpegnativaMw");
            string xmlMwPrescriptionPre = string.Empty;
            string noteInternal;

            // Verify required data
            try
            {
                if (string.IsNullOrEmpty(idAssistitoMw) || string.IsNullOrEmpty(idImpegnativaMw))
                {
                    // Both ids missing gives "IdAssistitoMw e IdImpegnativaMw assenti"; only the
                    // patient id missing gives "IdAssistitoMw assente"; only the prescription id
                    // missing gives "IdImpegnativaMw assente".
                    noteInternal = string.IsNullOrEmpty(idAssistitoMw) ? string.IsNullOrEmpty(idImpegnativaMw) ? "IdAssistitoMw e IdImpegnativaMw assenti" : "IdAssistitoMw assente" : "IdImpegnativaMw assente";
                    AbortDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "problemi nel recupero dati dematerializzata", "problemi nel recupero dati dematerializzata: " + noteInternal + " in Parameters");
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error("fallita verify required data: " + e.Message, e);
                throw new Exception("fallita verify required data: " + e.Message);
            }

            // Thro Millewin: impegnativa
            try
            {
                var publImpegnativaMirapicoEncoded = parametri.GetParameter("PublImpegnativaMirapico");
                // Without pre-encoded data the prescription XML is generated from the database for
                // the signer. Otherwise the Base64 UTF-8 payload is decoded and also saved under
                // temp\norvatec_message_in, named after the prescription id.
                if (string.IsNullOrEmpty(publImpegnativaMirapicoEncoded))
                {
                    User firmatarioRicetta = GetFirmatarioRicettaFromParams(millewin, parametri);
                    xmlMwPrescriptionPre = millewin.GeneraPublImpegnativaStringLight(idAssistitoMw, idImpegnativaMw, firmatarioRicetta.IdMw.IdEsa);
                }
                else
                {
                    xmlMwPrescriptionPre = Encoding.UTF8.GetString(Convert.FromBase64String(publImpegnativaMirapicoEncoded));
                    // File.WriteAllText does not create folders, so a missing
                    // temp\norvatec_message_in folder throws. That exception surfaces as "fallita
                    // get prescription da mw".
                    File.WriteAllText(Path.Combine(Path.Combine(Application.StartupPath, "temp\\norvatec_message_in"), prescriptionRow.PrescriptionId + ".xml"), xmlMwPrescriptionPre);
                }

                // LOG norvatec_mw_prescription_pre.xml
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMwPrescriptionPre, "norvatec_mw_prescription_pre.xml", true);

                // xml vuoto: la prescrizione risulta già cancellata nel db
                if (xmlMwPrescriptionPre == string.Empty)
                {
                    // An empty XML marks the row as ERROR, not DEMO, since there is nothing left
                    // to send or print.
                    DeleteDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "invio fallito: la prescrizione risulta già cancellata nel db", "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db): xml vuoto");
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error("fallita get prescription da mw: " + e.Message, e);
                throw new Exception("fallita get prescription da mw: " + e.Message);
            }

            // Verify get prescription: idAssistito
            try
            {
                // The path is built from the XML's own root element name, so any root is accepted
                // as long as it has Elenco_pazienti/PAZIENTE/id_paziente_mw below it.
                if (MilleUtils.GetValue(xmlMwPrescriptionPre, MilleUtils.DocumentElement(xmlMwPrescriptionPre) + "/Elenco_pazienti/PAZIENTE/id_paziente_mw") == string.Empty)
                {
                    DeleteDoDemat(prescriptionRow, MethodBase.GetCurrentMethod().Name, "invio fallito: la prescrizione risulta già cancellata nel db", "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db): idAssistito vuoto");
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error("fallita verify prescription: " + e.Message, e);
                throw new Exception("fallita verify prescription: " + e.Message);
            }
            return xmlMwPrescriptionPre;
        }

        /// <summary>
        /// Marks a row as failed for good. Status becomes ERROR, Note holds the upper-cased
        /// internal message, and that message is appended to Info. notifyMessage plays no part
        /// here.
        /// </summary>
        private static void DeleteDoDemat(QueueRow row, string functionName, string? notifyMessage, string? internalMessage)
        {
            if (!string.IsNullOrEmpty(internalMessage))
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, internalMessage);
            }
            row.Note = internalMessage.ToUpper();
            row.Status = PrescriptionStatus.ERROR;
            row.Info += internalMessage + Environment.NewLine;
            row.TimeLast = DateTime.Now;
        }

        /// <summary>
        /// Unlike the other two, this replaces Info instead of appending to it, and leaves Status
        /// unchanged.
        /// </summary>
        internal static void WarningDoDemat(QueueRow row, string functionName, string? notifyMessage, string? internalMessage)
        {
            if (!string.IsNullOrEmpty(internalMessage))
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, internalMessage);
            }
            row.Info = internalMessage;
            row.TimeLast = DateTime.Now;
        }

        public static void AbortDoDemat(QueueRow row, string functionName, string notifyMessage, string? internalMessage)
        {
            // This text is what the row shows to the user. It says the prescription will be
            // printed but not sent.
            var message = "INVIO FALLITO: " + notifyMessage + ".\r\n" + "L'impegnativa verrà stampata ma non inviata.";
            if (!string.IsNullOrEmpty(internalMessage))
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, internalMessage, LogLevel.Error);
            }
            row.Status = PrescriptionStatus.DEMO;
            row.Info += message + "\r\n";
            // Resetting the version to "0.0" means the "2." checks in IsDemat no longer select
            // demat mode for this row.
            row.DataSetVersion = "0.0";
            row.TimeLast = DateTime.Now;
        }

        internal static string GetNreFromTeldemexClient(QueueRow prescriptionRow, IMillewin millewin)
        {
            var parametri = prescriptionRow.DataExt.DecodeParameters();
            // The project id is upper-cased here, so the comparisons in GetIdCredenzialiPerNre
            // match "melsarix" as well.
            var projectId = parametri.GetParameter("Progetto").ToUpper();
            var idCredenzialiPerNre = GetIdCredenzialiPerNre(projectId);

            var intestatarioCredenzialiPerNre = GetIntestatarioCredenzialiPerNre(millewin, parametri);
            var credenzialiPerNre = GetCredenzialiPerNre(millewin, intestatarioCredenzialiPerNre, idCredenzialiPerNre);
            
            // Calls the overload below with the holder and credentials resolved from the row.
            return GetNreFromTeldemexClient(intestatarioCredenzialiPerNre, credenzialiPerNre, prescriptionRow, millewin);
        }

        internal static string GetNreFromTeldemexClient(User intestatarioCredenzialiPerNre, Credenziali credenzialiPerNre, QueueRow prescriptionRow, IMillewin millewin)
        {
            string nre = string.Empty;
            // These three counters are filled by dammiNRE through ref. Only minNRERowCounter is
            // used afterwards, to decide whether to download a batch.
            int minNRERowCounter = 0;
            int minNRERowMillisecondsLeft = 0;
            int minNRERowLottoPending = 0;

            try
            {
                // Without the holder's tax code no request is made, and the method returns an
                // empty string after a warning.
                if (!string.IsNullOrEmpty(intestatarioCredenzialiPerNre.CodiceFiscale))
                {
                    TeldemexClient clientLottiNRE = GetTeldeMexClient(millewin);
                    logger.Info("GetNreFromTeldemexclient(): clientLottiNRE.dammiNRE(" + intestatarioCredenzialiPerNre.CodiceFiscale + ")");
                    nre = clientLottiNRE.dammiNRE(intestatarioCredenzialiPerNre.CodiceFiscale, ref minNRERowCounter, ref minNRERowMillisecondsLeft, ref minNRERowLottoPending);

                    // verifica se č nel caso automatico e in automatico
                    var auto = millewin.GetOpzionePerAssociante(intestatarioCredenzialiPerNre.CodiceFiscale, "NRE_auto");
                    var idEff = millewin.GetOpzionePerAssociante(intestatarioCredenzialiPerNre.CodiceFiscale, "NRE_id_eff");
                    // Automatic mode needs NRE_auto to be true and NRE_id_eff to be non-empty. The
                    // limit is then 20 when NRE_id_eff is "0" and 200 otherwise. For example, with
                    // "0" and a counter of 15 a batch is downloaded, but with a counter of 50 it
                    // is not.
                    if (auto.StringToLogic() && !string.IsNullOrEmpty(idEff))
                    {
                        int limit = "0".Equals(idEff) ? 20 : 200;
                        // se si è nel caso di start di scarico lotto
                        if (minNRERowCounter <= limit)
                        {
                            logger.Info("Call Scarica lotto SAC");
                            // A password already set to "_BLOCKED" skips the batch download
                            // entirely.
                            if (!credenzialiPerNre.Password.Equals("_BLOCKED"))
                            {
                                int rval = clientLottiNRE.prendiLottoSAC(intestatarioCredenzialiPerNre.CodiceFiscale, intestatarioCredenzialiPerNre.CodiceRegione, idEff, null, credenzialiPerNre.Username, credenzialiPerNre.Password);

                                // se sogei e ci sono problemi nello scarico del lotto
                                if (credenzialiPerNre.IdCredenziali == "sogei")
                                {
                                    // For "sogei" credentials and these return codes, "_BLOCKED"
                                    // is stored under the computer option "sogei_pwd". The
                                    // lockCredenziali and sogei_pwd parameters are also written
                                    // back into the row's DataExt.
                                    if (rval == -12 || rval == -14 || rval == -15)
                                    {
                                        millewin.SetOpzione(TipoOpzione.COMPUTER, credenzialiPerNre.IdCredenziali + "_pwd", "_BLOCKED");
                                        var parametri2 = prescriptionRow.DataExt.DecodeParameters();
                                        parametri2.AddParameter("lockCredenziali", "sogei_pwd");
                                        parametri2.AddParameter("sogei_pwd", "_BLOCKED");
                                        prescriptionRow.DataExt = parametri2.EncodeParameters();
                                    }
                                }

                                // The second dammiNRE call happens only when the first returned
                                // nothing and the download result was not -1.
                                if ((rval != -1) && string.IsNullOrEmpty(nre))     // se scarico lotto OK ripeto la chiamata
                                {
                                    nre = clientLottiNRE.dammiNRE(intestatarioCredenzialiPerNre.CodiceFiscale, ref minNRERowCounter, ref minNRERowMillisecondsLeft, ref minNRERowLottoPending);
                                }
                            }
                        }
                    }

                    clientLottiNRE = null;

                    // nessun nre trovato
                    if (nre == string.Empty && !ManagerProxy.getInstance().DebugMessageManager.ShowWarningAndAskConfirmationToExit("ATTENZIONE: terminati NRE disponibili su questa postazione." + Environment.NewLine
                            + "L'impegnativa corrente non è stata inviata." + Environment.NewLine + Environment.NewLine + "Scaricare lotto NRE.", string.Empty, string.Empty, true))
                    {
                        nre = string.Empty;
                    }

                    // Reached whenever no number was found, so the caller receives an empty string.
                    if (nre == string.Empty)
                    {
                        logger.Warn("nessun NRE trovato: verificare di avere scaricato un lotto NRE.");
                    }
                }
                else
                {
                    logger.Warn("imposssibile recuperare NRE: assente codice fiscale dell'intestatario (" + intestatarioCredenzialiPerNre.Cognome + " " + intestatarioCredenzialiPerNre.Nome + ").");
                }
            }
            catch (Exception e)
            {
                logger.Error("problemi nel recupero nre (" + e.Message + ")", e);
            }

            logger.Debug("NRE founded " + intestatarioCredenzialiPerNre.Cognome + " NRE: " + nre);
            return nre;
        }

        public static TeldemexClient GetTeldeMexClient(IMillewin millewin)
        {
            // When the option is missing, the address falls back to the Millewin server IP and the
            // port to 10083. A non-numeric port option makes Convert.ToInt32 throw.
            var serverIp = millewin.GetOpzione(TipoOpzione.OPZIONI, "OPZIONI\\NRE_server_ip");
            var serverPort = millewin.GetOpzione(TipoOpzione.OPZIONI, "OPZIONI\\NRE_server_port");
            if (string.IsNullOrEmpty(serverIp))
            {
                serverIp = GenericUtils.GetMillewinServerIp();
            }
            if (string.IsNullOrEmpty(serverPort))
            {
                serverPort = "10083";
            }
            return new TeldemexClient(serverIp, Convert.ToInt32(serverPort));
        }

        private static string GetIdCredenzialiPerNre(string projectId)
        {
            string idCredenzialiPerNre;
            // MELSARIX and VENETO take numbers with the "sogei" credentials; this list differs from the
            // one in GetIdCredenzialiPerDemat.
            if (projectId.Equals("MELSARIX") || projectId.Equals("VENETO"))
            {
                idCredenzialiPerNre = "sogei";
            }
            else
            {
                // For example, "LANVEDOR" uses "LANVEDOR" here but "sogei" in
                // GetIdCredenzialiPerDemat.
                idCredenzialiPerNre = projectId;
            }

            return idCredenzialiPerNre;
        }

        internal static User GetIntestatarioCredenzialiPerNre(IMillewin millewin, Dictionary<string, QueueParameter> parametri)
        {
            // The order matters: the holder is computed from the titolare and the signer.
            // Resolving the signer can update FIRMATARIO in Millewin, and the result can be null
            // when a passed tax code is not found.
            User titolareAssistito = GetTitolareAssistitoFromParams(millewin, parametri);
            User firmatarioRicetta = GetFirmatarioRicettaFromParams(millewin, parametri);
            return GetIntestatarioRicettaFromParams(millewin, parametri, titolareAssistito, firmatarioRicetta);
        }

        private static Credenziali GetCredenzialiPerNre(IMillewin millewin, User intestatarioCredenzialiPerNre, string idCredenzialiPerNre)
        {
            // The proxy flag is always true, matching the non-EVRALIA demat path.
            return DaoTools.GetCredenzialsWithProxyByMillewin(idCredenzialiPerNre, intestatarioCredenzialiPerNre.CodiceFiscale, true, millewin);
        }
        #endregion
    }
}
