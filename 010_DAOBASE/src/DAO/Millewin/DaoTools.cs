/*
 * Static helpers shared by the data-access layer: per-project logging delegates, audit-table
 * inserts, deletion of a stored prescription with its linked rows, and the build of outgoing
 * documents for regional services. GetCdaVeneto turns a prescription XML into a CDA: it resolves
 * the signing and owning doctors through GetIntestatarioCorrente, runs two XSLT passes through
 * XsltTransform, and adds stylesheet instructions via RegionalizzaCdaVeneto and GetXsltPerCda.
 * GetMetadatiIHE builds the ebXML registry metadata for such a document. Credential and proxy
 * helpers decide which stored credentials and proxy options apply to a send, and the contact
 * helpers parse patient and referent addresses from the prescription XML and let the user pick or
 * type one. The LOINC helpers map a LOINC code to internal analytes and then to the best-covered
 * parent exam, and the static logger created by the static constructor is the error channel the
 * document builders write to before they throw.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using Elvetia.Millewin.Contract;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.Log;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;
using Microsoft.Win32;
using System.Net;
using System.Data.Common;
using Newtonsoft.Json;
using Beans.Beans;
using System.Linq;
using System.Security.Authentication;
using log4net;
using System.Reflection;

namespace DAO.Millewin
{
    public static partial class DaoTools
    {
        /// <summary>
        /// Error channel for the CDA and metadata builders; each error line starts with the calling
        /// method's name, obtained through reflection. It is assigned only in the static
        /// constructor, so it is ready before any static method runs.
        /// </summary>
        private static log4net.ILog toolsLogger;

        /// <summary>
        /// Runs once, before the first use of any DaoTools member, so every method below can log
        /// without setup of its own. The configuration file is looked up relative to the
        /// application base directory, not the working directory, so logCfg\DAO_BASE.log.xml must
        /// sit beside the executable.
        /// </summary>
        static DaoTools()
        {
            // configura il logger

            #region Configura il logger
            string logCfgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg");
            string logCfgFullFilename = Path.Combine(logCfgPath, "DAO_BASE.log.xml");
            // Registers the configuration under the repository name "DAO_BASE"; the GetLogger call
            // below must use the same repository name, or the logger would come from a repository
            // this file never configured.
            LoggerManager.AddToLogger("DAO_BASE", new FileInfo(logCfgFullFilename));
            toolsLogger = log4net.LogManager.GetLogger("DAO_BASE", "ToolsLogger");
            #endregion Configura il logger
        }

        /// <summary>
        /// Returns a closure that captures repoName; the caller later supplies the text, level,
        /// logger name and optional exception. Each call sends the full message to the file log and
        /// a shortened copy to the debug message window, so the two outputs can differ in length.
        /// </summary>
        public static Eu.Teltaza.MilleCommons.Beans.LogExFunction GetLogFunction(string repoName)
        {
            return delegate (string logString, Eu.Teltaza.MilleCommons.Beans.LogLevel logLevel, string loggerName, Exception ex)
            {
                // Nothing is written only when the text is null or empty and there is also no
                // exception; an exception alone is still logged.
                if (!string.IsNullOrEmpty(logString) || ex != null)
                {
                    // With no exception the null-conditional chain yields null, the ?? turns it
                    // into true, and only logString is kept. With an exception whose message
                    // differs, both are joined on a new line: "Save failed" and "Timeout" give
                    // "Save failed\nTimeout". A null logString is treated as empty by string.Join,
                    // so the result then starts with a line break. A non-blank stack trace is
                    // appended after an empty line and a "STACK TRACE:" header.
                    string message = 
                        ((ex?.Message?.Equals(logString) ?? true) ? logString : string.Join(Environment.NewLine, new string[] { logString, ex?.Message }))
                        + (!string.IsNullOrWhiteSpace(ex?.StackTrace) ? Environment.NewLine + Environment.NewLine + "STACK TRACE:" + Environment.NewLine + ex?.StackTrace : string.Empty);
                    // The untruncated message, stack trace included, goes to the log manager under
                    // repoName and the caller's logger name.
                    ManagerProxy.getInstance().DebugLogManager.Log(message, logLevel, repoName, loggerName);

                    int stringMaxLength = 1000;
                    // Messages shorter than 1000 characters pass unchanged; any other is cut to
                    // its first 1000 characters plus " [...]". A 1500-character message becomes
                    // 1006 characters, and one of exactly 1000 also gets the marker because the
                    // test is strict.
                    message = message.Length < stringMaxLength ? message : message.Substring(0, stringMaxLength) + " [...]";
                    // The shortened copy feeds the on-screen debug message manager, keyed by the
                    // logger name.
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, message, logLevel);
                }
            };
        }

        /// <summary>
        /// Returns a closure that writes a whole string to a file. The relative name is turned into
        /// a per-project path by LogCommon.GetProjectFilename with the captured projectId, and the
        /// overwrite flag is passed through unchanged.
        /// </summary>
        public static Eu.Teltaza.MilleCommons.Beans.LogFileFunction GetLogFileFunction(string projectId)
        {
            return delegate (string logString, string relFileName, bool bOverwriteMode)
            {
                ManagerProxy.getInstance().DebugLogManager.LogFile(
                    logString,
                    LogCommon.GetProjectFilename(projectId, relFileName), 
                    bOverwriteMode);
            };
        }

        public static Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper GetLogHelper(string projectIdForLog, string projectIdForLogFile = null)
        {
            // When no separate file project is given, file output uses the same project id as log
            // output; GetLogHelper("MilleLoincAnaliti") binds both delegates to
            // "MilleLoincAnaliti".
            projectIdForLogFile = projectIdForLogFile ?? projectIdForLog;
            return new Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper(DaoTools.GetLogFunction(projectIdForLog), DaoTools.GetLogFileFunction(projectIdForLogFile));
        }

        /// <summary>
        /// Appends one row to log_accessi describing an access by the given user. The storage is
        /// opened and disposed per call, so each insert uses its own connection, and any database
        /// error reaches the caller. selectedUser must be non-null and carry an IdMw, since its
        /// fields are read directly.
        /// </summary>
        public static void DB_InsertIntoTableLogAccessi(IUser selectedUser, string applicazione, string operazione, string esito, string descrizione, string fail_code, DBConnectionParams ConnectionParams)
        {
            using (MilleDbStorage stor = new MilleDbStorage(ConnectionParams))
            {
                // Machine identifier from the nation-level OPZIONI properties. It is stored next
                // to the Windows machine name, so a row records both the configured workstation
                // identity and the host the insert ran on.
                string machine_id = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr");
                string machineName = Environment.MachineName;

                // The column list and the value list must stay in the same order: eleven columns
                // and eleven quoted values. Each value goes through GenericUtils.ToQuote, and the
                // user id is written in its IdStr form.
                string qs =
                    "INSERT INTO log_accessi (userid, cognome, nome, cf, esito, macchina_id, nome_computer, operazione, descrizione, fail_code, applicazione)" +
                    " VALUES (" +
                    GenericUtils.ToQuote(selectedUser.IdMw.IdStr) + ", " +
                    GenericUtils.ToQuote(selectedUser.Cognome) + ", " +
                    GenericUtils.ToQuote(selectedUser.Nome) + ", " +
                    GenericUtils.ToQuote(selectedUser.CodiceFiscale) + ", " +
                    GenericUtils.ToQuote(esito) + ", " +
                    GenericUtils.ToQuote(machine_id) + ", " +
                    GenericUtils.ToQuote(machineName) + ", " +
                    GenericUtils.ToQuote(operazione) + ", " +
                    GenericUtils.ToQuote(descrizione) + ", " +
                    GenericUtils.ToQuote(fail_code) + ", " +
                    GenericUtils.ToQuote(applicazione) +
                    ")";

                stor.SqlExecute(qs);
            }
        }

        /// <summary>
        /// Appends one row to log_operazioni for an operation by a user, optionally about a
        /// patient. The raw userId string is wrapped in IdMwUser so the stored value has the same
        /// IdStr form that log_accessi uses.
        /// </summary>
        public static void DB_InsertIntoTableLogOperazioni(string userId, string codice, string cfPaziente, string operazione, string descrizione, DBConnectionParams ConnectionParams)
        {
            using (MilleDbStorage stor = new MilleDbStorage(ConnectionParams))
            {
                string machine_id = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr");
                string machineName = Environment.MachineName;

                // Seven columns are matched by seven values in the same order. An empty or null
                // codice or cfPaziente is written as the SQL null keyword rather than a quoted
                // empty string, so those columns stay NULL instead of ''.
                string qs =
                    "INSERT INTO log_operazioni (" +
                    "   operazione, descrizione, userid, codice, cf_paziente, macchina_id, nome_computer" +
                    ")" +
                    "VALUES (" +
                    GenericUtils.ToQuote(operazione) + ", " +
                    GenericUtils.ToQuote(descrizione) + ", " +
                    GenericUtils.ToQuote((new IdMwUser(userId)).IdStr) + ", " +
                    (string.IsNullOrEmpty(codice) ? "null" : GenericUtils.ToQuote(codice)) + ", " +
                    (string.IsNullOrEmpty(cfPaziente) ? "null" : GenericUtils.ToQuote(cfPaziente)) + ", " +
                    GenericUtils.ToQuote(machine_id) + ", " +
                    GenericUtils.ToQuote(machineName) + 
                    ")";

                stor.SqlExecute(qs);
            }
        }

        /// <summary>
        /// Deletes a prescription header and, row by row, the clinical record each row points to. A
        /// prescription that cannot be found is not an error: nothing is deleted. Any failure is
        /// shown in the debug window with the prescription id and then rethrown, so callers still
        /// get the original exception.
        /// </summary>
        public static void CancellaImpegnativaInMillewin(string prescriptionId, IdMwPatient idMwPatient, IdMwUser idMwUser)
        {
            try
            {
                // Connection parameters are rebuilt from the DSN connection string on every call,
                // and the same parameters are shared by all adapters opened below.
                DBConnectionParams conParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (ImpegnativaAdapter adapter = new ImpegnativaAdapter(conParams))
                {
                    // The lookup uses both the prescription id and the patient's IdStr, so an id
                    // that belongs to another patient yields null and skips the whole deletion.
                    Impegnativa imp = adapter.GetImpegnativaByID(prescriptionId, idMwPatient.IdStr);
                    if (imp != null)
                    {
                        // EnableRegister is called before the update timestamp is set, the same
                        // order used for each row in the loop below.
                        imp.EnableRegister();
                        imp.DataAggiornamento = DateTime.Now;
                            
                        // The header is deleted first. The rows are then read from
                        // imp.ListaIdDettagli, already loaded in memory, so the loop does not need
                        // the header to still exist in the database.
                        adapter.Delete(new List<Impegnativa>() { imp }, idMwUser, true);

                        foreach (RigaImpegnativa riga in imp.ListaIdDettagli)
                        {
                            riga.EnableRegister();
                            riga.DataAggiornamento = DateTime.Now;

                            // The prescription type decides which adapter handles each row's
                            // IdPrescrizione: therapy for pharmaceutical, exam for specialist,
                            // rehabilitation request for rehabilitative. Rows of any other type
                            // have no linked record removed.
                            if (imp.TipoRicetta.Equals(TipoImpegnativa.Farmaceutica))
                            {
                                // A new adapter is opened and disposed for each row, so a
                                // prescription with many rows opens as many short-lived adapters.
                                using (TerapiaAdapter terapiaAdapter = new TerapiaAdapter(conParams))
                                {
                                    Terapia terapiaById = terapiaAdapter.GetTerapiaByID(riga.IdPrescrizione, idMwPatient.IdStr);
                                    terapiaAdapter.Delete(new List<Terapia>() { terapiaById }, idMwUser, true);
                                }
                            }
                            else if (imp.TipoRicetta.Equals(TipoImpegnativa.Specialistica))
                            {
                                using (AccertamentoPrescrAdapter accertamentoAdapter = new AccertamentoPrescrAdapter(conParams))
                                {
                                    Accertamento acc = accertamentoAdapter.GetAccertamentoByID(riga.IdPrescrizione, idMwPatient.IdStr);
                                    // Exams that already carry a short or normal result value are
                                    // kept; only exams with both values blank are deleted together
                                    // with the prescription.
                                    if (string.IsNullOrWhiteSpace(acc?.ValoreBreve) && string.IsNullOrWhiteSpace(acc?.ValoreNormale))
                                    {
                                        accertamentoAdapter.Delete(new List<Accertamento>() { acc }, idMwUser, true);
                                    }                                    
                                }
                            }
                            else if (imp.TipoRicetta.Equals(TipoImpegnativa.Riabilitativa))
                            {
                                using (RiabilitazioneAdapter adapter2 = new RiabilitazioneAdapter(conParams))
                                {
                                    // Rehabilitation requests are fetched by the row's
                                    // prescription id and deleted without further checks, as
                                    // therapies are.
                                    Richiesta rich = adapter2.GetRiabilitazioneByID(riga.IdPrescrizione, idMwPatient.IdStr);
                                    adapter2.Delete(new List<Richiesta>() { rich }, idMwUser, true);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: cancellazione impegnativa " + prescriptionId + " dal db di Millewin fallita (" + e.Message + ").");
                // The bare throw keeps the original stack trace for the caller after the debug
                // message has been shown.
                throw;
            }
        }

        /// <summary>
        /// Produces the CDA text for one prescription from queue parameters. The prescription XML
        /// is read from Base64 or regenerated, checked, enriched with the doctors involved and the
        /// additional id, transformed twice by XSLT, refused if it is free text, and then given
        /// stylesheet instructions. Intermediate documents go to log files at each stage.
        /// CDACommonDataException is thrown when the prescription no longer exists, or when it is
        /// free text and free text is not allowed.
        /// </summary>
        public static string GetCdaVeneto(Dictionary<string, QueueParameter> parametri, string idProgetto, IMillewin millewin)
        {
            // 20151026 - utilizzo di DocumentElement.Name al posto del nome del root tag, storicamente "CDA2_X1V1_MW_INPUT" 
            string servizioUpper = (idProgetto.Equals("MILLEBRIDGE")) ? 
                idProgetto : parametri.GetParameter("Progetto").ToUpper();
            // Servizio picks the stylesheet lookup in RegionalizzaCdaVeneto. Only SATPS, SATSSI,
            // SATPE and SATCER have a mapping, and any other value ends with no stylesheet
            // instruction.
            string servizio = parametri.GetParameter("Servizio");
            string idImpegnativaMw = parametri.GetParameter("IdImpegnativaMw");
            string idAssistitoMw = parametri.GetParameter("IdAssistitoMw");
            IdMwUser idIntestatarioMw = IdMwUser.GetIdMw(parametri.GetParameter("IdIntestatarioMw"));
            string tipoImp = parametri.GetParameter("TipoImpegnativa");
            string invioConTestoLibero = parametri.GetParameter("InviaRicetteATestoLibero");
            // The prescription arrives Base64-encoded in PublImpegnativa, and the bytes are read
            // as ISO-8859-1 on the next line. A null parameter makes Convert.FromBase64String
            // throw.
            string base64PublImpegnativa = parametri.GetParameter("PublImpegnativa");

            string publImpegnativa = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(base64PublImpegnativa));
            // An empty PublImpegnativa decodes to zero bytes and so to an empty string, which
            // triggers regeneration from the database.
            if (string.IsNullOrEmpty(publImpegnativa))
            {
                // The fallback regenerates the XML from the patient and prescription ids through
                // Globals.Millewin, the shared instance, not through the millewin parameter.
                publImpegnativa = Globals.Millewin.GeneraPublImpegnativaString(idAssistitoMw, idImpegnativaMw);
            }

            XmlDocument publImpegnativaXd = new XmlDocument();
            publImpegnativaXd.LoadXml(publImpegnativa);
            // Every XPath below is prefixed with this root name, so the code works with whatever
            // root element the generator emits.
            string norvatecRootTag = publImpegnativaXd.DocumentElement.Name;

            // [Novembre 2018] - creazione del corrispondente CDA
            string norvatecPazienteId_xp = norvatecRootTag + "/" + "Elenco_pazienti/PAZIENTE/id_paziente_mw";
            // An empty patient id means the generator found no prescription. The document is saved
            // to a log file whose name comes from the prescription id passed through
            // Tools.ConvertToHexIfNeeded, and then the exception is raised, so the XML that was
            // produced can still be inspected.
            if (MilleUtils.GetValue(publImpegnativaXd, norvatecPazienteId_xp) == String.Empty)
            {
                toolsLogger.Error(MethodBase.GetCurrentMethod().Name + ": GeneraPublImpegnativaString(" + idAssistitoMw + ", " + idImpegnativaMw + ") fallita (prescrizione già cancellata nel db)");
                ManagerProxy.getInstance().DebugLogManager.LogFile(publImpegnativaXd.OuterXml, "GeneraPublImpegnativaString_" + Tools.ConvertToHexIfNeeded(idImpegnativaMw, 7) + ".xml");
                throw new CDACommonDataException("la prescrizione risulta già cancellata nel db");
            }

            // [Febbraio 2017] Le email non sono più usate per individuare il medico firmatario.
            // L'individuazione del medico firmatario avviene ora sulla base di id_mw.
            IdMwUser idFirmatarioMw = IdMwUser.GetIdMw(MilleUtils.GetValue(publImpegnativaXd, norvatecRootTag + "/Elenco_impegnative/IMPEGNATIVA/id_medico_titolare_mw"));
            // The titolare and the signing doctor are read separately from the prescription XML.
            // The owner for the submission is then decided by GetIntestatarioCorrente, with
            // INTESTATARIO_INVIO_FROM_NORVATEC, the signer as inviante and the titolare as titolare.
            User firmatario = millewin.GetProfessionista(idFirmatarioMw);
            // The prescription's signer is read from a different element than the titolare, and
            // both ids go through GetProfessionista. The signer's fiscal code later becomes the
            // prefix of an NRE-based additional id.
            IdMwUser idFirmatarioEnteErogatoreMw = IdMwUser.GetIdMw(MilleUtils.GetValue(publImpegnativaXd, norvatecRootTag + "/Elenco_impegnative/IMPEGNATIVA/id_medico_firmatario_impegnativa_mw"));
            User firmatarioEnteErogatore = millewin.GetProfessionista(idFirmatarioEnteErogatoreMw);
            // The empty credential-source code is not read by the INTESTATARIO_INVIO_FROM_NORVATEC
            // branch, which decides only from the sender's user type and the ho_miei_nre option.
            User intestatarioCorrente = DaoTools.GetIntestatarioCorrente(IntestatarioTypes.INTESTATARIO_INVIO_FROM_NORVATEC, firmatarioEnteErogatore, firmatario, String.Empty, millewin);

            // The document is replaced by the post-processed version. The XPaths below still use
            // norvatecRootTag taken from the original XML, so this step must keep the same root
            // element name. The parameters go through an encode/decode round trip, so
            // GetMwPrescriptionPost receives their decoded form.
            publImpegnativaXd = MilleUtils.GetMwPrescriptionPost(
                servizioUpper, publImpegnativa, parametri.EncodeParameters().DecodeParameters(),
                UserExtensionMethods.GetUserDemat(firmatario),
                UserExtensionMethods.GetUserDemat(firmatarioEnteErogatore),
                UserExtensionMethods.GetUserDemat(intestatarioCorrente));

            #region Aggiunta Id_aggiuntivo richiesto per la creazione del CDA ai sensi dell’intesa stato regione del 10-05-16 art 50 comma 8

            // The additional id prefers Nre and falls back to IupPreassegnato when Nre is missing
            // or empty.
            string idAggiuntivo = parametri.GetParameter("Nre");
            if (string.IsNullOrEmpty(idAggiuntivo))
            {
                idAggiuntivo = parametri.GetParameter("IupPreassegnato");
            }
            if (!string.IsNullOrEmpty(idAggiuntivo))
            {
                // A 16-character value is treated as an NRE and prefixed with the issuing signer's
                // fiscal code, so a 16-character fiscal code plus a 16-character NRE gives a
                // 32-character attribute. Any other length is taken as an IUP and written as it
                // is.
                if (idAggiuntivo.Length == 16)
                {
                    // NRE

                    MilleUtils.SetValue(publImpegnativaXd, norvatecRootTag + "/Elenco_impegnative/IMPEGNATIVA/@id_aggiuntivo", firmatarioEnteErogatore.CodiceFiscale + idAggiuntivo);
                }
                else
                {
                    // IUP

                    MilleUtils.SetValue(publImpegnativaXd, norvatecRootTag + "/Elenco_impegnative/IMPEGNATIVA/@id_aggiuntivo", idAggiuntivo);
                }
            }
            else
            {
                // When both ids are missing this is only reported; the CDA is still produced,
                // without id_aggiuntivo.
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("NRE non trovato nei parametri");
            }

            #endregion

            // The first pass reshapes request elements into exam prescriptions, so the emptiness
            // test below sees the reshaped lists.
            publImpegnativaXd = DaoTools.XsltTransform(publImpegnativaXd, "MW_RICHIESTE_to_ACCERTAMENTI.xsl");
            // A prescription with neither an exam list nor a drug list is free text. It is refused
            // only when InviaRicetteATestoLibero is exactly "false"; a missing parameter or any
            // other value lets it through.
            if (
                (MilleUtils.GetOccurrences(publImpegnativaXd, norvatecRootTag + "/Elenco_prescrizioni_accertamenti") == 0) &&
                (MilleUtils.GetOccurrences(publImpegnativaXd, norvatecRootTag + "/Elenco_prescrizioni_farmaci") == 0) &&
                (invioConTestoLibero == "false")
            )
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": ricetta a testo libero");
                throw new CDACommonDataException("ricetta a testo libero");
            }

            // Snapshot of the document after enrichment and the first transform, before it becomes
            // a CDA.
            ManagerProxy.getInstance().DebugLogManager.LogFile(publImpegnativaXd.InnerXml, "CdaVeneto_mw_prescription_post.xml");

            // The second pass turns the prescription document into the CDA. Its output root
            // differs, so from here on only RegionalizzaCdaVeneto changes the document.
            publImpegnativaXd = DaoTools.XsltTransform(publImpegnativaXd, "MW_PUBL_IMPEGNATIVA_to_CDA2_X1V1.xsl");

            // regionalizzazione
            publImpegnativaXd = RegionalizzaCdaVeneto(publImpegnativaXd, idProgetto, servizio);

            ManagerProxy.getInstance().DebugLogManager.LogFile(publImpegnativaXd.InnerXml, "CdaVeneto_external_prescription.xml");

            // OuterXml is returned so that the xml-stylesheet processing instructions inserted
            // before the root are part of the string.
            return publImpegnativaXd.OuterXml;
        }

        /// <summary>
        /// Regionalizzazione: aggiunge al documento i riferimenti agli xslt di visualizzazione
        /// </summary>
        /// <param name="xmlEndDoc"></param>
        /// <param name="idProgetto"></param>
        /// <param name="servizio"></param>
        public static XmlDocument RegionalizzaCdaVeneto(XmlDocument xmlEndDoc, string idProgetto, string servizio)
        {
            // Any exception here, including an unknown service or a missing registry entry raised
            // by GetXsltPerCda, is logged and swallowed. The document is then returned with
            // whatever instructions were inserted before the failure, possibly none.
            try
            {
                switch (idProgetto)
                {
                    // JALVEBEX gets two instructions, titled PRINT and VIEW. Each has its own
                    // registry key suffix: "_PRINT" and "_VIEW", or "_<type>_PRINT" and
                    // "_<type>_VIEW" for SATPE.
                    case "JALVEBEX":
                        string modalitaStampa = "PRINT";
                        string modalitaVisualizzazione = "VIEW";

                        string suffissoStampa = "_" + modalitaStampa;
                        string suffissoVisualizzazione = "_" + modalitaVisualizzazione;

                        // Only for SATPE is the prescription type added to the suffix. It is read
                        // by local name from the code attribute of the root's child named code,
                        // which avoids needing the CDA namespace; a code X gives "_X_PRINT" and
                        // "_X_VIEW".
                        if (servizio == "SATPE")
                        {
                            // Il suffisso aggiuntivo corrisponde al tipo di ricetta
                            string tipoRicetta = MilleUtils.GetValue(xmlEndDoc, "/*/*[local-name()='code']/@code");
                            suffissoStampa = "_" + tipoRicetta + suffissoStampa;
                            suffissoVisualizzazione = "_" + tipoRicetta + suffissoVisualizzazione;
                        }

                        string xslPathPrint = GetXsltPerCda(idProgetto, servizio, suffissoStampa);
                        // A missing or empty registry path for a mode means no instruction is
                        // added for that mode, and the other mode is still tried.
                        if (!string.IsNullOrEmpty(xslPathPrint))
                        {
                            XmlProcessingInstruction xslPrint = xmlEndDoc.CreateProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + xslPathPrint + "\" title=\"" + modalitaStampa + "\"");
                            // Each instruction is inserted immediately before the root, so the
                            // VIEW instruction ends up after the PRINT one: PRINT, VIEW, root.
                            xmlEndDoc.InsertBefore(xslPrint, xmlEndDoc.DocumentElement);
                        }
                        string xslPathView = GetXsltPerCda(idProgetto, servizio, suffissoVisualizzazione);
                        if (!string.IsNullOrEmpty(xslPathView))
                        {
                            XmlProcessingInstruction xslview = xmlEndDoc.CreateProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + xslPathView + "\" title=\"" + modalitaVisualizzazione + "\"");
                            xmlEndDoc.InsertBefore(xslview, xmlEndDoc.DocumentElement);
                        }
                        break;
                    default:
                        // Every other project gets one untitled instruction looked up with no
                        // suffix; CALEIDO with SATPE, for example, reads CALEIDO_xsl_path_pe.
                        string xslPath = GetXsltPerCda(idProgetto, servizio, string.Empty);
                        if (!string.IsNullOrEmpty(xslPath))
                        {
                            XmlProcessingInstruction xml_stylesheet = xmlEndDoc.CreateProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + xslPath + "\"");
                            xmlEndDoc.InsertBefore(xml_stylesheet, xmlEndDoc.DocumentElement);
                        }
                        break;
                }
            }
            catch (Exception)
            {
                toolsLogger.Error(MethodBase.GetCurrentMethod().Name + ": xslt di visualizzazione non trovato");
            }
            return xmlEndDoc;
        }

        /// <summary>
        /// Maps the service to a document-type tag and reads
        /// HKLM\SOFTWARE\Elvetia-Teltaza\mw_gate\&lt;progetto&gt;_xsl_path_&lt;tipo&gt;&lt;suffisso&gt;.
        /// For example, UMBRIA with SATPS and no suffix reads "UMBRIA_xsl_path_ps". The value is
        /// returned in lower case.
        /// </summary>
        private static string GetXsltPerCda(string idProgetto, string servizio, string suffisso)
        {
            string xslPath = null;
            string tipoDocumento = null;
            // attenzione alla conformità di queste sigle con StorageManager.myGetXslPath
            if (servizio == "SATPS")
            {
                tipoDocumento = "ps";
            }
            else if (servizio == "SATSSI")
            {
                tipoDocumento = "ssi";
            }
            else if (servizio == "SATPE")
            {
                tipoDocumento = "pe";
            }
            else if (servizio == "SATCER")
            {
                tipoDocumento = "cer";
            }
            else
            {
                // An unknown service ends the lookup with an exception. RegionalizzaCdaVeneto
                // catches it, so the CDA then goes out without stylesheet instructions.
                toolsLogger.Error(MethodBase.GetCurrentMethod().Name + ": tipo servizio (" + servizio + ") non previsto");
                throw new Exception("tipo servizio (" + servizio + ") non previsto");
            }

            // The key is opened read-only, since it is only read. A missing key or value ends in
            // the catch below and is rethrown as a configuration error.
            RegistryKey rkLmMwRoot = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\mw_gate", false);
            try
            {
                // A null key from OpenSubKey, or a missing value, makes this line throw, and that
                // is what sends control to the catch below.
                xslPath = rkLmMwRoot.GetValue(idProgetto + "_xsl_path_" + tipoDocumento + suffisso).ToString().ToLower();
            }
            catch (Exception)
            {
                toolsLogger.Error(MethodBase.GetCurrentMethod().Name + ": eccezione");
                // The message names only the project and document type and leaves out the suffix,
                // so a JALVEBEX print or view lookup reports the same text as the plain one.
                throw new Exception("errore di configurazione: xslt (" + idProgetto + "_xsl_path_" + tipoDocumento + ") non trovato nei registri");
            }
            return xslPath;
        }

        /// <summary>
        /// Fills Intestazione/MEDICO_INVIANTE of an input document with the signing doctor's
        /// identity, ASL and region. When the signer is the logged-in user, matched by IdEsa, the
        /// current user object is used directly instead of a lookup.
        /// </summary>
        private static void AddFirmatario(XmlDocument cdaXd, IdMwUser idFirmatario, IMillewin millewin)
        {
            string cdaRootTag = cdaXd.DocumentElement.Name;

            string notaInviante = ("medico firmatario (nel caso di utenti collaboratori è il medico che appare nel timbro, negli altri casi è l''utente corrente)");

            IUser firmatario = new Beans.User();
            if (idFirmatario.IdEsa.Equals(millewin.User.IdMw.IdEsa))
            {
                firmatario = millewin.User;
            }
            else
            {
                firmatario = millewin.GetProfessionista(idFirmatario);
            }

            // Seven values are written under the same root prefix: the note goes to an attribute,
            // the rest to element paths.
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/@nota", notaInviante);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/MMG/codice_regionale_mmg", firmatario.CodiceRegionale);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/codice_fiscale", firmatario.CodiceFiscale);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/cognome", firmatario.Cognome);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/MMG/PERSONA/nome_persona", firmatario.Nome);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/MMG/ASL_DI_CONVENZIONE/ASL/codice_asl", firmatario.CodiceAsl);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INVIANTE/MMG/ASL_DI_CONVENZIONE/ASL/codice_regione", firmatario.CodiceRegione);
        }

        /// <summary>
        /// Same as AddFirmatario but for Intestazione/MEDICO_INTESTATARIO, the doctor who owns the
        /// NRE batches. The current user is reused when the IdEsa matches.
        /// </summary>
        private static void AddIntestatario(XmlDocument cdaXd, IdMwUser idIntestatarioMw, IMillewin millewin)
        {
            string cdaRootTag = cdaXd.DocumentElement.Name;

            string notaIntestatario = ("medico censito dalla ASL, INTESTATARIO dei lotti NRE (coincide con firmatario tranne che nel caso di sostituti ''puri'')");

            IUser intestatario = new Beans.User();
            if (idIntestatarioMw.IdEsa.Equals(millewin.User.IdMw.IdEsa))
            {
                intestatario = millewin.User;
            }
            else
            {
                intestatario = millewin.GetProfessionista(idIntestatarioMw);
            }

            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/@nota", notaIntestatario);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/MMG/codice_regionale_mmg", intestatario.CodiceRegionale);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/MMG/PERSONA/codice_fiscale", intestatario.CodiceFiscale);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/MMG/PERSONA/cognome", intestatario.Cognome);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/MMG/PERSONA/nome_persona", intestatario.Nome);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/MMG/ASL_DI_CONVENZIONE/ASL/codice_asl", intestatario.CodiceAsl);
            MilleUtils.SetValue(cdaXd, cdaRootTag + "/Intestazione/MEDICO_INTESTATARIO/MMG/ASL_DI_CONVENZIONE/ASL/codice_regione", intestatario.CodiceRegione);
        }

        /// <summary>
        /// Fino al 23 novembre 2017 si presumeva veneto, da tale data in avanti regionalizzato.
        /// </summary>
        /// <param name="idAssistitoMw"></param>
        /// <param name="xmlAssistitoMw"></param>
        /// <param name="intestatarioMw"></param>
        /// <param name="idProgetto"></param>
        /// <param name="servizio"></param>
        /// <param name="document"></param>
        /// <param name="documentTypes"></param>
        /// <param name="regParams"></param>
        /// <returns></returns>
        public static string GetMetadatiIHE(string idAssistitoMw, string xmlAssistitoMw, Practitioner intestatarioMw, string idProgetto, string servizio, string document, DocumentTypes documentTypes, Dictionary<string, string> regParams)
        {
            #region Controlli preliminari

            // Builds the registry submission metadata for one document. The patient XML goes
            // through two XSLT passes. Fresh UUIDs then link the package, its document entry,
            // their classifications and the association. The submission-set uniqueId is built per
            // project, and the document uniqueId and the class, type and content-type codes come
            // from the CDA and a per-project table. The patient XML is the only input checked up
            // front; null or empty stops here.
            if (string.IsNullOrEmpty(xmlAssistitoMw))
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": xml dell'anagrafica non definito");
                throw new Exception("xml dell'anagrafica non definito");
            }

            #endregion

            #region Trasforma xmlAssistitoMw nello schema IHE accettato da JPR

            XmlDocument xmlMetadatiIHE;
            try
            {
                // The patient XML is first mapped to an anagrafica schema. The stylesheet location
                // comes from XsltManager, and external references are resolved through the shared
                // XmlResolver.
                string myXsltPath = ManagerProxy.getInstance().XsltManager.getResource("MW_PUBL_PAZIENTE_to_ANAGRAFICA.xsl");
                string xmlMetadatiIHE_as_string = MilleUtils.TransformXml(xmlAssistitoMw, myXsltPath, ManagerProxy.getInstance().XmlResolver);

                xmlMetadatiIHE = new XmlDocument();
                xmlMetadatiIHE.LoadXml(xmlMetadatiIHE_as_string);
                string machine_id = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr");
                // The sending-software block is added from regParams before the project id is
                // written into it, so SOFTWARE_INVIANTE exists when SetValue targets id_progetto.
                xmlMetadatiIHE = MilleUtils.AddSoftwareInvianteToMwPrescriptionXd_SAFE(xmlMetadatiIHE, regParams);

                MilleUtils.SetValue(xmlMetadatiIHE, MilleUtils.DocumentElement(xmlMetadatiIHE) + "/Intestazione/SOFTWARE_INVIANTE/id_progetto", idProgetto);

                // The second pass turns the enriched anagrafica into the registry submission
                // skeleton. It is reparsed so the XPath edits below work on a fresh document.
                myXsltPath = ManagerProxy.getInstance().XsltManager.getResource("TODO_X1V1_MW_to_SATCPR.xsl");
                xmlMetadatiIHE_as_string = MilleUtils.TransformXml(xmlMetadatiIHE.OuterXml, myXsltPath, ManagerProxy.getInstance().XmlResolver);

                xmlMetadatiIHE = new XmlDocument();
                xmlMetadatiIHE.LoadXml(xmlMetadatiIHE_as_string);
            }
            catch (Exception e)
            {
                // Each stage logs with its own number, from 2 to 8, before rethrowing, so the log
                // shows which stage failed.
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 2 (" + e.Message + ")");
                throw e;
            }

            #endregion

            #region Definisce la sigla regione/asl dell'intestatario

            string msdUserNamespace;
            string codiceRegionaleIntestatario;
            string codiceAslIntestatario;
            try
            {
                if (intestatarioMw != null)
                {
                    // Leading zeros are stripped from the region and regional codes before they
                    // enter the uniqueId, so "050" becomes "50". The ASL code is kept as it is. A
                    // null code stays null through the null-conditional.
                    msdUserNamespace = intestatarioMw.CodiceRegione?.TrimStart('0');
                    codiceRegionaleIntestatario = intestatarioMw.CodiceRegionale?.TrimStart('0');
                    codiceAslIntestatario = intestatarioMw.CodiceAsl;
                }
                else
                {
                    // A null holder stops the build, since the codes above are needed for the
                    // default submission-set uniqueId.
                    toolsLogger.Error(MethodBase.GetCurrentMethod().Name + ": intestatario invio non definito");
                    throw new Exception("intestatario invio non definito");
                }
            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 3 (" + e.Message + ")");
                throw e;
            }

            #endregion

            #region Emetter <ExternalIdentifier id="XDSSubmissionSet.uniqueId"
            XmlNamespaceManager nsmgr;
            string rootTag;
            try
            {
                // Every XPath below resolves the lcm and rim prefixes through this manager, and
                // rootTag points at RegistryObjectList under the document element.
                nsmgr = new XmlNamespaceManager(xmlMetadatiIHE.NameTable);
                nsmgr.AddNamespace("lcm", "urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0");
                nsmgr.AddNamespace("rim", "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0");
                rootTag = xmlMetadatiIHE.DocumentElement.Name + "/rim:RegistryObjectList";
            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 4 (" + e.Message + ")");
                throw e;
            }
            #endregion

            #region Emetter <ExternalIdentifier id="XDSDocumentEntry.entryUUID"
            try
            {
                // One fresh urn:uuid identifies the registry package. Every Classification and
                // ExternalIdentifier under it, plus the top-level Classification and the
                // Association's source, must point back to the same id, so it is written into
                // each. XPath positions start at 1, hence the loops run from 1 to the count.
                string entryUUID_unique_value = "urn:uuid:" + Guid.NewGuid().ToString();
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/@id", entryUUID_unique_value);
                int number_of_occurrences_of_RegistryPackage_rim_Classification = MilleUtils.GetOccurrences(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:Classification");
                for (int i = 1; i <= number_of_occurrences_of_RegistryPackage_rim_Classification; ++i)
                {
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:Classification[" + i.ToString() + "]/@classifiedObject", entryUUID_unique_value);
                }
                int index_of_SubmissionSet_uniqueId = 0;
                int number_of_occurrences_of_RegistryPackage_rim_ExternalIdentifier = MilleUtils.GetOccurrences(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:ExternalIdentifier");
                for (int i = 1; i <= number_of_occurrences_of_RegistryPackage_rim_ExternalIdentifier; ++i)
                {
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:ExternalIdentifier[" + i.ToString() + "]/@registryObject", entryUUID_unique_value);
                    // While the identifiers are stamped, the loop records which one is named
                    // XDSSubmissionSet.uniqueId. If several match the last one wins, and if none
                    // matches the build stops below.
                    if (MilleUtils.GetValue(
                        xmlMetadatiIHE,
                        nsmgr,
                        rootTag + "/rim:RegistryPackage/rim:ExternalIdentifier[" + i.ToString() +
                        "]/rim:Name/rim:LocalizedString/@value") == "XDSSubmissionSet.uniqueId"
                    )
                    {
                        index_of_SubmissionSet_uniqueId = i;
                    }
                }
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:Classification/@classifiedObject", entryUUID_unique_value);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:Association/@sourceObject", entryUUID_unique_value);

                // A second fresh id names the document entry. Its classifications and identifiers
                // point to it, and the Association's target is set to it, so the association links
                // package to document entry.
                string value_for_xdsDocumentEntry_entryUUID = "urn:uuid:" + Guid.NewGuid().ToString();
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/@id", value_for_xdsDocumentEntry_entryUUID);
                number_of_occurrences_of_RegistryPackage_rim_Classification = MilleUtils.GetOccurrences(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification");
                for (int i = 1; i <= number_of_occurrences_of_RegistryPackage_rim_Classification; ++i)
                {
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[" + i.ToString() + "]/@classifiedObject", value_for_xdsDocumentEntry_entryUUID);
                }
                number_of_occurrences_of_RegistryPackage_rim_ExternalIdentifier = MilleUtils.GetOccurrences(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:ExternalIdentifier");
                for (int i = 1; i <= number_of_occurrences_of_RegistryPackage_rim_ExternalIdentifier; ++i)
                {
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:ExternalIdentifier[" + i.ToString() + "]/@registryObject", value_for_xdsDocumentEntry_entryUUID);
                }
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:Association/@targetObject", value_for_xdsDocumentEntry_entryUUID);

                // A fifteen-character numeric extension and the fixed sequence "2", used only by
                // the default uniqueId branch below.
                string OID_Extension = Tools.GetNumericalId(15);
                string myAltSequence = "2";
                string value_for_SubmissionSet_uniqueId = string.Empty;
                // GARROVO_FSE builds the uniqueId from the patient's fiscal code and a timestamp.
                // Without a fiscal code, a random number from 0 to 999 takes its place.
                if (idProgetto.Equals("GARROVO_FSE"))
                {
                    // Local timestamp in yyyyMMdd.HHmmss form: eight digits, a dot and six digits.
                    string aqString = DateTime.Now.ToString("yyyyMMdd.HHmmss");
                    string cfInt = MilleUtils.GetValue(xmlAssistitoMw, "Publ_Paziente/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
                    if (string.IsNullOrEmpty(cfInt))
                    {
                        cfInt = new Random().Next(0, 1000).ToString();
                    }
                    // The uniqueId is a fixed prefix, a caret, then the fiscal code or the random
                    // number, a dot and the timestamp.
                    value_for_SubmissionSet_uniqueId = "2.16.840.1.113883.2.9.2.20.4.3" + "^" + cfInt + "." + aqString;
                }
                else if (idProgetto.Equals("UMBRIA"))
                {
                    string aaString = "1";
                    string bbString = "2";
                    // UMBRIA: fixed prefix, the constants 1 and 2, the holder's fiscal code, then
                    // date and time as two dot-separated parts.
                    value_for_SubmissionSet_uniqueId = "2.16.840.1.113883.2.9.2.100.4.5." + aaString + "." + bbString + "." + intestatarioMw.CodiceFiscale + "." + DateTime.Now.ToString("yyyyMMdd") + "." + DateTime.Now.ToString("HHmmss");
                }
                else
                {
                    // The default uniqueId is built from the holder's codes. For instance, region
                    // "050", ASL "101" and regional code "00123" give
                    // 2.16.840.1.113883.2.9.50.4.21.101.2.123, then a dot and the 15-digit
                    // extension.
                    value_for_SubmissionSet_uniqueId = "2.16.840.1.113883." + "2.9." + msdUserNamespace + ".4.21." + codiceAslIntestatario + "." + myAltSequence + "." + codiceRegionaleIntestatario + "." + OID_Extension;
                }
                // The uniqueId is written into the identifier found in the loop above. Without one
                // the submission set cannot be identified, and the build stops.
                if (index_of_SubmissionSet_uniqueId != 0)
                {
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:ExternalIdentifier[" + index_of_SubmissionSet_uniqueId.ToString() + "]/@value", value_for_SubmissionSet_uniqueId);
                }
                else
                {
                    toolsLogger.Error(MethodBase.GetCurrentMethod().Name + ": SubmissionSet_uniqueId non definito");
                    throw new Exception("SubmissionSet_uniqueId non definito");
                }
            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 5 (" + e.Message + ")");
                throw e;
            }
            #endregion

            #region Emetter <ExtrinsicObject...etc...
            string value_for_xdsDocumentEntry_uniqueId;        // mandatory (codice di creazione dell'oggetto, dato dalla concatenazione in modo opportuno del codice azienda del sistema emittente (codice ASL di appartenenza del medico prescrittore), dell'OID associato al medico prescrittore e di un numero univoco conosciuto solo al medico prescrittore )
            string value_for_documentCode;                          // codice del tipo di documento estratto dal CDA
            string value_for_codeName = string.Empty;               // mandatory (for Regional Policies)
            string value_for_codeName2 = string.Empty;              // mandatory (for Regional Policies)
            string value_for_codeName3 = string.Empty;              // mandatory (for Regional Policies)
            string value_for_codeMetadataFragment = string.Empty;   // mandatory (for Regional Policies)
            string value_for_codeMetadataFragment2 = string.Empty;  // mandatory (for Regional Policies)
            string value_for_codeMetadataFragment3 = string.Empty;  // mandatory (for Regional Policies)
            string value_for_codeMetadataFragment4 = string.Empty;  // mandatory (for Regional Policies)
            string value_for_codeName4 = string.Empty;              // mandatory (for Regional Policies)
            string value_for_codeName5 = string.Empty;              // mandatory (for Regional Policies)
            try
            {
                // Only a CDA document is parsed. Its code and id drive the document uniqueId and,
                // in the tables below, the SATPE type labels.
                if (documentTypes == DocumentTypes.CDA)
                {
                    XmlDocument xdDocument = new XmlDocument();
                    xdDocument.LoadXml(document);
                    XmlNamespaceManager nsmgr4code = new XmlNamespaceManager(xdDocument.NameTable);
                    nsmgr4code.AddNamespace("dns", "urn:hl7-org:v3");
                    nsmgr4code.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchemainstance");

                    // The root name is prefixed with dns so the XPath resolves in the HL7 v3
                    // namespace. This assumes the CDA root is written without a prefix of its own.
                    string dnsCdaRootTag = "dns:" + xdDocument.DocumentElement.Name;

                    value_for_documentCode = MilleUtils.GetValue(xdDocument, nsmgr4code, dnsCdaRootTag + "/dns:code/@code");
                    string value_for_cdaId_root = MilleUtils.GetValue(xdDocument, nsmgr4code, dnsCdaRootTag + "/dns:id/@root");
                    string value_for_cdaId_extension = MilleUtils.GetValue(xdDocument, nsmgr4code, dnsCdaRootTag + "/dns:id/@extension");

                    // ABRUZZO uses the CDA id extension alone. The others use root^extension, or
                    // just the root when the extension is empty, so root "1.2.3" with extension
                    // "456" gives "1.2.3^456".
                    if (idProgetto == "ABRUZZO")
                    {
                        value_for_xdsDocumentEntry_uniqueId = value_for_cdaId_extension;       // mandatory, "uniqueIdValue" as assigned by the structured document's author to the Document
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(value_for_cdaId_extension))
                        {
                            value_for_xdsDocumentEntry_uniqueId = value_for_cdaId_root + "^" + value_for_cdaId_extension;
                        }
                        else
                        {
                            value_for_xdsDocumentEntry_uniqueId = value_for_cdaId_root; 
                        }
                    }

                    // [Febbraio 2020] Per Garrovo FSE ci attendeva di gestire un confidentialityCode differente in accordo a IHE.
                    // E' del tutto arbitraria la scelta di aggiornare i metadati con i valori estratti dal CDA per i soli tag proposti
                    // Inoltre, sono previsti ulteriori campi per il codice del sistema di codifica (statico 2.16.840.1.113883.5.25) e
                    // le etichette per i codici di sicurezza (R, N, V).
                    if (idProgetto == "GARROVO_FSE")
                    {
                        // For GARROVO_FSE, the confidentiality code and its display name are copied
                        // from the CDA into the classification that has this scheme, with the
                        // fixed coding scheme 2.16.840.1.113883.5.25.
                        string confidentialityCode = MilleUtils.GetValue(xdDocument, nsmgr4code, dnsCdaRootTag + "/dns:confidentialityCode/@code");
                        string confidentialityCodeDescription = MilleUtils.GetValue(xdDocument, nsmgr4code, dnsCdaRootTag + "/dns:confidentialityCode/@displayName");
                        MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f\"]" + "/@nodeRepresentation", confidentialityCode);
                        MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f\"]" + "/rim:Name/rim:LocalizedString/@value", confidentialityCodeDescription);
                        MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", "2.16.840.1.113883.5.25");
                    }
                }
                else
                {
                    value_for_xdsDocumentEntry_uniqueId = "TODO";       // mandatory, "uniqueIdValue" as assigned by the structured document's author to the Document
                    value_for_documentCode = "TODO";        // mandatory, code of the document type
                }

            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 6 (" + e.Message + ")");
                throw e;
            }

            #endregion

            #region Codici

            // LE VOCI <LocalizedString> ASCRITTE A UN <CODE> VANNO INTESE COME PRIVE DI SIGNIFICATO
            try
            {
                // Each project branch fills some of the eleven value_for_* strings, and anything
                // left unset stays empty yet is still written by the update section. codeName,
                // codeName2 and codeName3 go to the ExtrinsicObject classification with scheme
                // 41a5887f…. codeMetadataFragment 1 to 3 go to the one with scheme f0306f51….
                // codeMetadataFragment4, codeName4 and codeName5 go to the RegistryPackage
                // classification with scheme aa543740…. In each triple the first value is the node
                // code, the second the display name, the third the coding scheme.
                string codePrefix;
                string codeNameGeneric;
                // An unknown project reaches the final else and stops the build. A known project
                // with an unknown service leaves the service-specific values empty.
                if (idProgetto == "ABRUZZO")
                {

                    #region Codici progetto Abruzzo

                    // ABRUZZO uses the same class code for every service, while the service and,
                    // for SATPE, the document code pick the type and content type. SATPE with
                    // 57832-8 gives type "57832-8" labelled "Prescrizione Specialistica" and
                    // content type RMMG_130_ctc004. An unlisted code keeps only the type code.
                    codePrefix = "RMMG_130";
                    codeNameGeneric = "RMMG_130";
                    value_for_codeName2 = "Clinical Patient Record";
                    value_for_codeName = "Clinical Patient Record";
                    value_for_codeName3 = codeNameGeneric + " " + "classCodes";

                    if (servizio == "SATPS")
                    {
                        value_for_codeMetadataFragment2 = "Patient Summary";
                        value_for_codeMetadataFragment = "MMG-PatientSummary";
                        value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";
                        value_for_codeName4 = value_for_codeMetadataFragment2;

                        value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc001";
                        value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                    }
                    else if (servizio == "SATSSI")
                    {
                        value_for_codeMetadataFragment2 = "Scheda Sanitaria Individuale";
                        value_for_codeMetadataFragment = "MMG-SSI";
                        value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";
                        value_for_codeName4 = value_for_codeMetadataFragment2;

                        value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc002";
                        value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                    }
                    else if (servizio == "SATPE")
                    {
                        value_for_codeMetadataFragment = value_for_documentCode;
                        if (value_for_documentCode == "57833-6")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Farmaceutica";
                            value_for_codeMetadataFragment3 = "LOINC";
                            value_for_codeName4 = value_for_codeMetadataFragment2;

                            value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc003";
                            value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        }
                        else if (value_for_documentCode == "57832-8")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Specialistica";
                            value_for_codeMetadataFragment3 = "LOINC";
                            value_for_codeName4 = value_for_codeMetadataFragment2;

                            value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc004";
                            value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        }
                        else if (value_for_documentCode == "57831-0")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Riabilitativa";
                            value_for_codeMetadataFragment3 = "LOINC";
                            value_for_codeName4 = value_for_codeMetadataFragment2;

                            value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc005";
                            value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        }
                        else if (value_for_documentCode == "57830-2")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione di Ricovero";
                            value_for_codeMetadataFragment3 = "LOINC";
                            value_for_codeName4 = value_for_codeMetadataFragment2;

                            value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc006";
                            value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        }
                        else if (value_for_documentCode == "57829-4")
                        {
                            value_for_codeMetadataFragment2 = "Presidi e Ausili";
                            value_for_codeMetadataFragment3 = "LOINC";
                            value_for_codeName4 = value_for_codeMetadataFragment2;

                            value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc007";
                            value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        }
                        else if (value_for_documentCode == "57834-4")
                        {
                            value_for_codeMetadataFragment2 = "Richiesta Trasporto";
                            value_for_codeMetadataFragment3 = "LOINC";
                            value_for_codeName4 = value_for_codeMetadataFragment2;

                            value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc008";
                            value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        }
                    }

                    #endregion

                }
                else if (idProgetto == "DOGE" || idProgetto == "DOGE_DALBENO" || idProgetto == "DOGE_SOLINFO" || idProgetto == "DOGE_SIGMA" 
                    || idProgetto == "PD_ULSS16" || idProgetto == "PD_ULSS15" || idProgetto == "INTEROSP" 
                    || idProgetto == "VI_ULSS5" || idProgetto == "TORTONA" || (idProgetto == "EVRALIA" && servizio != "SATPS"))
                {
                    #region Codici progetto DOGE

                    // DOGE and the listed variants: for SATPE the content type is fixed and the
                    // document code chooses the type and class pairs. 57832-8 gives type
                    // doge_tc003 "Prescrizione Specialistica", class doge_cc002 and content
                    // doge_ctc003, while an unlisted code leaves type label and class empty.
                    // EVRALIA lands here for every service except SATPS.
                    codeNameGeneric = "DOGE";
                    codePrefix = "doge";

                    if (servizio == "SATPS")
                    {
                        value_for_codeName4 = "MMG";
                        value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc_0130";
                        value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes v1";

                        value_for_codeMetadataFragment2 = "Patient Summary";
                        value_for_codeMetadataFragment = "MMG-PatientSummary";
                        value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";
                    }
                    else if (servizio == "SATSSI")
                    {
                        value_for_codeName4 = "MMG";

                        value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc_0130";
                        value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes v1";

                        value_for_codeMetadataFragment2 = "Scheda Sanitaria Individuale";
                        value_for_codeMetadataFragment = "MMG-SSI";
                        value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";
                    }
                    else if (servizio == "SATPE")
                    {
                        // attenzione alla conformità di queste sigle con StorageManager.myGetXslPath
                        value_for_codeName4 = "Prescrizione Elettronica";
                        value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc003";
                        value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes";
                        if (value_for_documentCode == "57833-6")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Farmaceutica";
                            value_for_codeMetadataFragment = codePrefix + "_" + "tc004";
                            value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";

                            value_for_codeName2 = "Prescrizione Farmaceutica";
                            value_for_codeName = codePrefix + "_" + "cc003";
                            value_for_codeName3 = codeNameGeneric + " " + "classCodes";
                        }
                        else if (value_for_documentCode == "57832-8")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Specialistica";
                            value_for_codeMetadataFragment = codePrefix + "_" + "tc003";
                            value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";

                            value_for_codeName2 = "Prescrizione Specialistica";
                            value_for_codeName = codePrefix + "_" + "cc002";
                            value_for_codeName3 = codeNameGeneric + " " + "classCodes";
                        }
                        else if (value_for_documentCode == "57831-0")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Riabilitativa";
                            value_for_codeMetadataFragment = codePrefix + "_" + "tc007";
                            value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";

                            value_for_codeName2 = "Prescrizione Riabilitativa";
                            value_for_codeName = codePrefix + "_" + "cc007";
                            value_for_codeName3 = codeNameGeneric + " " + "classCodes";
                        }
                        else if (value_for_documentCode == "57830-2")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione di Ricovero";
                            value_for_codeMetadataFragment = codePrefix + "_" + "tc008";
                            value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";

                            value_for_codeName2 = "Prescrizione di Ricovero";
                            value_for_codeName = codePrefix + "_" + "cc008";
                            value_for_codeName3 = codeNameGeneric + " " + "classCodes";
                        }
                        else if (value_for_documentCode == "57829-4")
                        {
                            value_for_codeMetadataFragment2 = "Prescrizione Presidi Ausili";
                            value_for_codeMetadataFragment = codePrefix + "_" + "tc009";
                            value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";

                            value_for_codeName2 = "Prescrizione Presidi Ausili";
                            value_for_codeName = codePrefix + "_" + "cc009";
                            value_for_codeName3 = codeNameGeneric + " " + "classCodes";
                        }
                        else if (value_for_documentCode == "57834-4")
                        {
                            value_for_codeMetadataFragment2 = "Richiesta di Trasporto";
                            value_for_codeMetadataFragment = codePrefix + "_" + "tc010";
                            value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes";

                            value_for_codeName2 = "Richiesta di Trasporto";
                            value_for_codeName = codePrefix + "_" + "cc010";
                            value_for_codeName3 = codeNameGeneric + " " + "classCodes";
                        }
                    }

                    #endregion

                }
                else if (idProgetto == "UMBRIA" || idProgetto == "JALVEBEX" || idProgetto == "CALEIDO" || idProgetto == "MILLEBRIDGE"
                    || idProgetto == "AGRIGENTO" || idProgetto == "GARROVO_FSE" || idProgetto == "CALSAVIO" || (idProgetto == "EVRALIA" && servizio == "SATPS"))
                {
                    #region Codici progetti Umbria, Jalvebex, Caleido, Agrigento
                    // UMBRIA uses its own naming and the "100" prefix; the other projects in this
                    // group share the X1V1 naming and the "x1v1" prefix.
                    if (idProgetto == "UMBRIA")
                    {
                        codeNameGeneric = "Regione Umbria";
                        codePrefix = "100";
                    }
                    else
                    {
                        codeNameGeneric = "X1V1";
                        codePrefix = "x1v1";
                    }

                    // The content type defaults to MMG with prefix_ctc_0130 for every service in
                    // this group; only the UMBRIA and CALSAVIO SATPS branch below replaces it.
                    value_for_codeName4 = "MMG";
                    value_for_codeMetadataFragment4 = codePrefix + "_" + "ctc_0130";
                    value_for_codeName5 = codeNameGeneric + " " + "contentTypeCodes v1";
                    if (servizio == "SATPS")
                    {
                        // UMBRIA and CALSAVIO override the class, type and content-type values set
                        // just above. They also rewrite the classification with scheme
                        // a09d5840..., each with its own values.
                        if (idProgetto == "UMBRIA" || idProgetto == "CALSAVIO")
                        {
                            value_for_codeName2 = "Sommario";
                            value_for_codeName = "SUM";
                            value_for_codeName3 = "2.16.840.1.113883.2.9.3.3.6.1.5";
                            value_for_codeMetadataFragment2 = "Profilo Sanitario Sintetico";
                            value_for_codeMetadataFragment = "60591-5";
                            value_for_codeMetadataFragment3 = "2.16.840.1.113883.6.1";

                            value_for_codeName4 = "Consulto";
                            value_for_codeMetadataFragment4 = "CON";
                            value_for_codeName5 = "2.16.840.1.113883.2.9.3.3.6.1.4";

                            if (idProgetto == "UMBRIA")
                            {
                                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/@nodeRepresentation", "2.16.840.1.113883.2.9.10.2.4.1.1");
                                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/rim:Name/rim:LocalizedString/@value", "Profilo Sanitario Sintetico");
                                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", "2.16.840.1.113883.2.9.3.3.6.1.6");
                            }
                            else if (idProgetto == "CALSAVIO")
                            {
                                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/@nodeRepresentation", "CDAR2/IHE 1.0");
                                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/rim:Name/rim:LocalizedString/@value", "CDAR2");
                                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", "RegioneCalsavio");
                            }
                        }
                        else
                        {
                            // Other projects in this group keep the default content type and get a
                            // Patient Summary type code.
                            value_for_codeMetadataFragment2 = "Patient Summary";
                            value_for_codeMetadataFragment = "60591-5";
                            value_for_codeMetadataFragment3 = "2.16.840.1.113883.6.1";
                        }
                    }
                    else if (servizio == "SATSSI")
                    {
                        value_for_codeMetadataFragment2 = "Profilo Sanitario Sintetico";
                        value_for_codeMetadataFragment = "60591-3";
                        value_for_codeMetadataFragment3 = "2.16.840.1.113883.6.1";
                    }
                    else if (servizio == "SATCER")
                    {
                        // SATCER sets only the type code, so the class code values stay empty.
                        value_for_codeMetadataFragment2 = "Certificato di Malattia";
                        value_for_codeMetadataFragment = codePrefix + "_" + "tc_030001";
                        value_for_codeMetadataFragment3 = codeNameGeneric + " " + "typeCodes v1";
                    }
                    else if (servizio == "SATPE")
                    {
                        // The SATPE class code is the same for every prescription type. The type
                        // code starts as the CDA document code, and GARROVO_FSE replaces it below.
                        value_for_codeName2 = "Prescrizione";
                        value_for_codeName = codePrefix + "_" + "cc_2001";
                        value_for_codeName3 = codeNameGeneric + " " + "classCodes v1";
                        value_for_codeMetadataFragment = value_for_documentCode;

                        if (idProgetto == "GARROVO_FSE")
                        {
                            MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/@nodeRepresentation", "PDF");
                            MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/rim:Name/rim:LocalizedString/@value", "PDF");
                            MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", "2.16.840.1.113883.2.9.3.3.6.1.6");
                            // In GARROVO_FSE every code other than 57833-6 is labelled as a
                            // specialist reminder.
                            if (value_for_documentCode == "57833-6")
                            {
                                value_for_codeMetadataFragment2 = "Promemoria Prescrizione Farmaceutica";
                                value_for_codeMetadataFragment = "x1v1_tc_700000";
                            }
                            else
                            {
                                value_for_codeMetadataFragment2 = "Promemoria Prescrizione Specialistica";
                                value_for_codeMetadataFragment = "x1v1_tc_700001";
                            }
                            value_for_codeMetadataFragment3 = "X1V1 typeCodes v1";
                        }
                        else
                        {
                            // Outside GARROVO_FSE the document code stays the type code and only
                            // its label depends on it. An unlisted code leaves the label empty.
                            value_for_codeMetadataFragment3 = "2.16.840.1.113883.6.1";
                            if (value_for_documentCode == "57833-6")
                            {
                                value_for_codeMetadataFragment2 = "Prescrizione farmaceutica";
                            }
                            else if (value_for_documentCode == "57832-8")
                            {
                                value_for_codeMetadataFragment2 = "Prescrizione specialistica";
                            }
                            else if (value_for_documentCode == "57831-0")
                            {
                                value_for_codeMetadataFragment2 = "Prescrizione riabilitativa";
                            }
                            else if (value_for_documentCode == "57830-2")
                            {
                                value_for_codeMetadataFragment2 = "Prescrizione ricovero";
                            }
                            else if (value_for_documentCode == "57829-4")
                            {
                                value_for_codeMetadataFragment2 = "Prescrizione presidi/ausili";
                            }
                            else if (value_for_documentCode == "57834-4")
                            {
                                value_for_codeMetadataFragment2 = "Prescrizione di trasporto";
                            }
                        }
                    }

                    #endregion

                }
                else
                {
                    // Projects not listed in any branch cannot get metadata. The exception is
                    // logged again as stage 7 by the catch below.
                    toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": progetto (" + idProgetto + ") non implementato");
                    throw new Exception("progetto (" + idProgetto + ") non implementato");
                }
            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 7 (" + e.Message + ")");
                throw e;
            }

            #endregion

            #region Aggiornamento metadati
            try
            {
                // The document uniqueId goes into the identifier selected by its name,
                // XDSDocumentEntry.uniqueId, not by its position as the submission-set one was.
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:ExternalIdentifier[rim:Name/rim:LocalizedString/@value=\"XDSDocumentEntry.uniqueId\"]/@value", value_for_xdsDocumentEntry_uniqueId);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a\"]" + "/@nodeRepresentation", value_for_codeName);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a\"]" + "/rim:Name/rim:LocalizedString/@value", value_for_codeName2);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", value_for_codeName3);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:f0306f51-975f-434e-a61c-c59651d33983\"]" + "/@nodeRepresentation", value_for_codeMetadataFragment);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:f0306f51-975f-434e-a61c-c59651d33983\"]" + "/rim:Name/rim:LocalizedString/@value", value_for_codeMetadataFragment2);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:f0306f51-975f-434e-a61c-c59651d33983\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", value_for_codeMetadataFragment3);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:Classification[@classificationScheme=\"urn:uuid:aa543740-bdda-424e-8c96-df4873be8500\"]" + "/@nodeRepresentation", value_for_codeMetadataFragment4);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:Classification[@classificationScheme=\"urn:uuid:aa543740-bdda-424e-8c96-df4873be8500\"]" + "/rim:Name/rim:LocalizedString/@value", value_for_codeName4);
                MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:RegistryPackage/rim:Classification[@classificationScheme=\"urn:uuid:aa543740-bdda-424e-8c96-df4873be8500\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", value_for_codeName5);
            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 8 (" + e.Message + ")");
                throw e;
            }
            #endregion
            #region Aggiornamento Metadati Umbria
            try
            {
                //Stato processo
                if (idProgetto.Equals("UMBRIA"))
                {
                    // UMBRIA only: SATPE documents get state 3 with the label "Ricetta da
                    // erogare", and every other service gets state 4 with the annulled label.
                    string stato = (servizio == "SATPE") ? "3" : "4";
                    string statoDescrizione = (servizio == "SATPE") ?
                        "Ricetta da erogare" :
                        "Ricetta annullata dal prescrittore";
                    string codingSchemeStato = "XDSDocumentEntry.statoProcesso";
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:8caa0d47-e7b0-41c2-b49a-1e273d48966f\"]" + "/@nodeRepresentation", stato);
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:8caa0d47-e7b0-41c2-b49a-1e273d48966f\"]" + "/rim:Name/rim:LocalizedString/@value", statoDescrizione);
                    MilleUtils.SetValue(xmlMetadatiIHE, nsmgr, rootTag + "/rim:ExtrinsicObject/rim:Classification[@classificationScheme=\"urn:uuid:8caa0d47-e7b0-41c2-b49a-1e273d48966f\"]" + "/rim:Slot[@name=\"codingScheme\"]" + "/rim:ValueList/rim:Value", codingSchemeStato);
                }
            }
            catch (Exception e)
            {
                toolsLogger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name + ": eccezione 8 (" + e.Message + ")");
                throw e;
            }

            #endregion

            return xmlMetadatiIHE.OuterXml;
        }

        /// <summary>
        /// attenzione: restituisce null se intestatarioType == IntestatarioTypes.UNDEFINED
        /// </summary>
        /// <param name="intestatarioType"></param>
        /// <param name="medicoInviante"></param>
        /// <param name="titolareAssistito"></param>
        /// <param name="codiceFonteCredenziali"></param>
        /// <param name="millewin"></param>
        /// <returns></returns>
        public static User GetIntestatarioCorrente(IntestatarioTypes intestatarioType, User medicoInviante, User titolareAssistito, string codiceFonteCredenziali, IMillewin millewin, bool isPinRequired = false, string idAssistitoMw = "")
        {
            // medicoInviante must be non-null for every type, since its Tipo is read before the
            // switch. Only TipoUtente.Utente counts as not a substitute, and any other user type
            // takes the substitute paths below.
            User intestatarioCorrente = null;
            bool medicoInvianteIsNotSostituto = ((medicoInviante.Tipo == TipoUtente.Utente));

            switch (intestatarioType)
            {
                // These three types, plus UNDEFINED and SAT59BIS through the default branch,
                // return null after a debug message, so callers must be ready for null.
                case IntestatarioTypes.INTESTATARIO_FIRMA:
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: tipo intestatario " + intestatarioType + " non gestito.");
                    break;
                case IntestatarioTypes.INTESTATARIO_GATE:
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: tipo intestatario " + intestatarioType + " non gestito.");
                    break;
                case IntestatarioTypes.INTESTATARIO_MELSARIX:
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: tipo intestatario " + intestatarioType + " non gestito.");
                    break;
                case IntestatarioTypes.INTESTATARIO_INVIO_FROM_NORVATEC:
                    {
                        if (medicoInvianteIsNotSostituto)
                        {
                            intestatarioCorrente = medicoInviante;
                        }
                        else
                        {
                            // A substitute keeps the NRE ownership for himself only when the
                            // ho_miei_nre option for his fiscal code is exactly "true". Otherwise
                            // the owner is resolved from the patient's holder.
                            bool sostitutoVuoleVedereSoloMieiNre = millewin.GetOpzionePerAssociante(medicoInviante.CodiceFiscale, "ho_miei_nre") == "true";
                            intestatarioCorrente = sostitutoVuoleVedereSoloMieiNre ? medicoInviante : GetIntestatarioPerSostitutoNonIntestatario(titolareAssistito, millewin, idAssistitoMw);
                        }
                        break;
                    }

                case IntestatarioTypes.INTESTATARIO_CREDENZIALI_EFFETTIVO:
                case IntestatarioTypes.DEMAT:
                    {
                        // Without a credential-source code no credentials can be read, and the
                        // result stays null.
                        if (string.IsNullOrEmpty(codiceFonteCredenziali))
                        {
                            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Impossibile recuperare INTESTATARIO_CREDENZIALI in assenza del codice fonte");
                        }
                        else
                        {
                            X509Certificate2 cert;
                            // For a substitute, complete credentials under his fiscal code, with a
                            // PIN when isPinRequired is set, mean he sends in his own name. A
                            // non-substitute is chosen whatever the check returns.
                            bool mfCredentialsAreValid = DaoTools.IsCredenzialiComplete(
                                EncryptedCredentialsWrapper.GetCredenziali(codiceFonteCredenziali, isPinRequired, medicoInviante.CodiceFiscale, millewin.User, out cert),
                                isPinRequired);

                            intestatarioCorrente = medicoInvianteIsNotSostituto ? medicoInviante : mfCredentialsAreValid ? medicoInviante : GetIntestatarioPerSostitutoNonIntestatario(titolareAssistito, millewin, idAssistitoMw);
                        }
                        break;
                    }

                case IntestatarioTypes.Prevalente:
                    // The sender when he holds his own patients, otherwise the patient's holder.
                    intestatarioCorrente = medicoInvianteIsNotSostituto ? medicoInviante : titolareAssistito;
                    break;

                case IntestatarioTypes.INTESTATARIO_CREDENZIALI_POTENZIALE:
                    {
                        // A substitute registered with the ASL counts as owner in his own right;
                        // other substitutes fall back to the holder resolution.
                        bool medicoInvianteIsSostitutoCensitoAsl = medicoInviante.IsSostitutoCensitoAsl;

                        intestatarioCorrente = medicoInvianteIsNotSostituto ? medicoInviante : medicoInvianteIsSostitutoCensitoAsl ? medicoInviante : GetIntestatarioPerSostitutoNonIntestatario(titolareAssistito, millewin, idAssistitoMw);

                        break;
                    }

                default:
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: tipo intestatario " + intestatarioType + " non gestito.");
                    break;
            }
            return intestatarioCorrente;
        }

        /// <summary>
        /// Resolves the owning doctor for a substitute who cannot own the submission. A holder who
        /// is not a guest is used directly, and a guest holder is replaced by the patient's
        /// original reference holder. With no holder and a substitute logged in, the master holder
        /// configured for that user is used; otherwise the result is null.
        /// </summary>
        private static User GetIntestatarioPerSostitutoNonIntestatario(User titolareAssistito, IMillewin millewin, string idAssistitoMw)
        {
            User titolareEffettivo = null;
            User titolareOriginario = null;

            // A holder counts as present only when his IdEsa is non-empty; a null holder counts as
            // absent through the null-conditional.
            if (!string.IsNullOrEmpty(titolareAssistito?.IdMw.IdEsa) && titolareAssistito.SonoOspite)
            {
                // When a patient id is given, that patient is selected first, because the
                // attribute read next comes from the currently selected patient. With an empty id
                // the read uses whichever patient is already selected.
                if (!string.IsNullOrEmpty(idAssistitoMw))
                {
                    millewin.SelectSingleLight(new IdMwPatient(idAssistitoMw));
                }
                string idMwTitolareOriginario = millewin.LeggiAttributo("id_titolare_riferimento");
                titolareOriginario = millewin.GetProfessionista(IdMwUser.GetIdMw(idMwTitolareOriginario));
            }

            if (!string.IsNullOrEmpty(titolareAssistito?.IdMw.IdEsa) && !titolareAssistito.SonoOspite)
            {
                titolareEffettivo = titolareAssistito;
            }
            else if (!string.IsNullOrEmpty(titolareAssistito?.IdMw.IdEsa) && titolareAssistito.SonoOspite)
            {
                titolareEffettivo = titolareOriginario;
            }
            else if (millewin.User.Tipo == TipoUtente.Sostituto)
            {
                // userid_titolare_master is the user-level option naming the holder this
                // substitute works for.
                IdMwUser userIdMwTitolareMaster = new IdMwUser(millewin.GetOpzione(TipoOpzione.Utente, "userid_titolare_master"));
                titolareEffettivo = millewin.GetProfessionista(userIdMwTitolareMaster);
            }

            return titolareEffettivo;
        }

        /// <summary>
        /// Maps twelve structure codes to district names. Any other code, null included, gives an
        /// empty string and a debug message.
        /// </summary>
        public static string GetDescrizioneStrutturaDaCodiceStruttura(string codiceStruttura)
        {
            string descrizioneStruttura = string.Empty;

            switch (codiceStruttura)
            {
                case "100102":
                    descrizioneStruttura = "Distretto Alto Tevere Umbro";
                    break;
                case "100103":
                    descrizioneStruttura = "Distretto Alto Chiascio";
                    break;
                case "100203":
                    descrizioneStruttura = "Distretto di Perugia";
                    break;
                case "100204":
                    descrizioneStruttura = "Distretto di Assisi";
                    break;
                case "100206":
                    descrizioneStruttura = "Distretto Trasimeno";
                    break;
                case "100207":
                    descrizioneStruttura = "Distretto Todi-Marsciano";
                    break;
                case "100301":
                    descrizioneStruttura = "Distretto Valnerina";
                    break;
                case "100303":
                    descrizioneStruttura = "Distretto di Foligno";
                    break;
                case "100304":
                    descrizioneStruttura = "Distretto di Spoleto";
                    break;
                case "100410":
                    descrizioneStruttura = "Distretto di Orvieto";
                    break;
                case "100411":
                    descrizioneStruttura = "Distretto Narni-Amelia";
                    break;
                case "100412":
                    descrizioneStruttura = "Distretto di Terni";
                    break;
                default:
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("ATTENZIONE: codice struttura " + codiceStruttura + " non gestito.");
                    break;
            }

            return descrizioneStruttura;
        }

        /// <summary>
        /// Permette di estrarre i valori di uno specifico dizionario FSE. Ex. GetFseDictionary("typeCodes")
        /// </summary>
        /// <param name="dictionaryName"></param>
        /// <returns></returns>
        public static string GetFseDictionary(string dictionaryName) => ManagerProxy.getInstance().XsltManager.getResource("..\\FSE_2.0\\fse_" + dictionaryName + ".json");

        /// <summary>
        /// Costruisce la mappatura (coppie chiave-valore) di un dato dominio FSE a partire da un nome di dizionario
        /// </summary>
        /// <param name="dictionaryName"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetFseCodeToDescriptionDictionary(string dictionaryName)
        {
            // The dictionary is reread and reparsed on every call, so each list and lookup helper
            // below reads the resource once per call.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(GetFseDictionary(dictionaryName));
        }

        /// <summary>
        /// Costruisce la mappatura (coppie inverse valore-chiave) di un dato dominio FSE a partire da un nome di dizionario
        /// </summary>
        /// <param name="dictionaryName"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetFseDescriptionToCodeDictionary(string dictionaryName)
        {
            // Inverts code→description into description→code. When several codes share a
            // description, GroupBy keeps them in enumeration order and First takes the earliest,
            // so {"A":"X","B":"X"} gives {"X":"A"}.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(GetFseDictionary(dictionaryName))
                .GroupBy(kvp => kvp.Value).ToDictionary(kv => kv.Key, kv => kv.First().Key);
        }

        /// <summary>
        /// Codes only; the matching descriptions come from the DescriptionList helper, which parses
        /// the file again.
        /// </summary>
        public static List<string> GetTypeCodeList() => GetFseCodeToDescriptionDictionary("typeCodes").Keys.ToList();

        public static List<string> GetTypeCodeDescriptionList() => GetFseCodeToDescriptionDictionary("typeCodes").Values.ToList();

        public static List<string> GetActiveTypeCodeList() => GetFseCodeToDescriptionDictionary("activeTypeCodes").Keys.ToList();

        public static List<string> GetActiveTypeCodeDescriptionList() => GetFseCodeToDescriptionDictionary("activeTypeCodes").Values.ToList();

        public static List<string> GetManagedTypeCodeList() => GetFseCodeToDescriptionDictionary("managedTypeCodes").Keys.ToList();

        public static List<string> GetManagedTypeCodeDescriptionList() => GetFseCodeToDescriptionDictionary("managedTypeCodes").Values.ToList();

        public static List<string> GetClassCodeList() => GetFseCodeToDescriptionDictionary("classCodes").Keys.ToList();

        public static List<string> GetClassCodeDescriptionList() => GetFseCodeToDescriptionDictionary("classCodes").Values.ToList();

        public static List<string> GetPracticeSettingCodeList() => GetFseCodeToDescriptionDictionary("practiceSettingCodes").Keys.ToList();

        public static List<string> GetPracticeSettingCodeDescriptionList() => GetFseCodeToDescriptionDictionary("practiceSettingCodes").Values.ToList();

        /// <summary>
        /// Returns null for an unknown code. A null code makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetTypeCodeValue(string code) => GetFseCodeToDescriptionDictionary("typeCodes").TryGetValue(code, out string c) ? c : null;

        /// <summary>
        /// Reverse lookup through the inverted dictionary; returns null when no code has this
        /// description.
        /// </summary>
        public static string GetTypeCodeKey(string description) => GetFseDescriptionToCodeDictionary("typeCodes").TryGetValue(description, out string c) ? c : null;

        public static string GetClassCodeValue(string code) => GetFseCodeToDescriptionDictionary("classCodes").TryGetValue(code, out string c) ? c : null;

        public static string GetClassCodeKey(string description) => GetFseDescriptionToCodeDictionary("classCodes").TryGetValue(description, out string c) ? c : null;

        public static string GetPracticeSettingCodeValue(string code) => GetFseCodeToDescriptionDictionary("practiceSettingCodes").TryGetValue(code, out string c) ? c : null;

        public static string GetPracticeSettingCodeKey(string description) => GetFseDescriptionToCodeDictionary("practiceSettingCodes").TryGetValue(description, out string c) ? c : null;

        public static string GetActiveTypeCodeValue(string code) => GetFseCodeToDescriptionDictionary("activeTypeCodes").TryGetValue(code, out string c) ? c : null;

        public static string GetActiveTypeCodeKey(string description) => GetFseDescriptionToCodeDictionary("activeTypeCodes").TryGetValue(description, out string c) ? c : null;

        public static string GetManagedTypeCodeValue(string code) => GetFseCodeToDescriptionDictionary("managedTypeCodes").TryGetValue(code, out string c) ? c : null;

        public static string GetManagedTypeCodeKey(string description) => GetFseDescriptionToCodeDictionary("managedTypeCodes").TryGetValue(description, out string c) ? c : null;

        /// <summary>
        /// Reads the stored credentials for the id and fiscal code, then adds proxy settings from
        /// application options. The certificate output is discarded.
        /// </summary>
        public static Beans.Credenziali GetCredenzialsWithProxyByMillewin(string idCredenziali, string codiceFiscaleIntestatario, bool isPinRequired, IMillewin millewin)
        {
            Beans.Credenziali credenziali = EncryptedCredentialsWrapper.GetCredenziali(idCredenziali, isPinRequired, codiceFiscaleIntestatario, millewin.User, out X509Certificate2 c);
            // The proxy is enabled only when proxydisabled is exactly "no". A missing option
            // leaves it disabled and the proxy fields as GetCredenziali returned them.
            credenziali.ProxyEnabled = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxydisabled") == "no");
            if (credenziali.ProxyEnabled)
            {
                credenziali.ProxyServer = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxyserver"));
                credenziali.ProxyUsername = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxyusername"));
                credenziali.ProxyPassword = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxypassword"));
            }
            return credenziali;
        }

        /// <summary>
        /// Builds a WebProxy from per-user options in the database, or returns null when the proxy
        /// is disabled or its option is missing. The options read are those of the user linked to
        /// this workstation's machine identifier.
        /// </summary>
        public static WebProxy GetProxy(DBConnectionParams backEnd)
        {
            // Local reader for one option. It maps the workstation's machine identifier from the
            // registry to a user id, through the user_opzioni row whose value equals it, and then
            // reads the requested option for that user. A new storage is opened per option, so one
            // GetProxy call can open up to four.
            string get_opzione(string chiave, DBConnectionParams _backEnd)
            {
                string toRet = string.Empty;

                string userIdMillewin = string.Empty;

                using (Microsoft.Win32.RegistryKey rkLmMwOpzioni = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\OPZIONI"))
                {
                    if (rkLmMwOpzioni != null)
                    {
                        // A missing registry key or value leaves the identifier empty or null.
                        // ToQuote below turns null into an empty quoted literal.
                        userIdMillewin = rkLmMwOpzioni.GetValue("mcchn_idntfctr") as string;
                    }
                }

                using (MilleDbStorage mdbStorage = new MilleDbStorage(_backEnd))
                {
                    List<MilleBridge.DBModel.user_opzioni> user_opzioni = mdbStorage.GetGenericUserOpzioni(" opzione = 'opzioni\\mcchn_idntfctr' and valore = " + userIdMillewin.ToQuote());

                    // Only a single matching row is taken as the user. With none or several, the
                    // lookup below keeps using the raw machine identifier as the user id.
                    if (user_opzioni.Count == 1)
                    {
                        userIdMillewin = user_opzioni[0].userid;
                    }
                    // The key is compared in lower case, the same form used for the mcchn_idntfctr
                    // lookup above.
                    chiave = chiave.ToLower();

                    // Takes the first matching value, or null when the user has no such option.
                    toRet = mdbStorage.GetGenericUserOpzioni(" userid = " + userIdMillewin.ToQuote() + " AND opzione = '" + chiave + "'").FirstOrDefault()?.valore;
                }

                return toRet;
            }

            WebProxy toRet = null;
            if ("no".Equals(get_opzione("OPZIONI\\proxydisabled", backEnd)))
            {
                string proxyServer = get_opzione("OPZIONI\\proxyserver", backEnd);
                string proxyPwd = get_opzione("OPZIONI\\proxypassword", backEnd);
                string proxyUsername = get_opzione("OPZIONI\\proxyusername", backEnd);

                // bypassOnLocal is true, so local addresses skip the proxy.
                toRet = new WebProxy(proxyServer, true);
                // Explicit credentials are set only when both name and password are present;
                // otherwise the process's default network credentials are used.
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPwd))
                {
                    toRet.Credentials = new NetworkCredential(proxyUsername, proxyPwd);
                }
                else
                {
                    toRet.UseDefaultCredentials = true;
                }
            }

            return toRet;
        }

        /// <summary>
        /// Resolves whose credentials apply with the INTESTATARIO_CREDENZIALI_EFFETTIVO rule, using
        /// projectId as the credential source, then loads that doctor's credentials. projectId must
        /// be non-empty, since an empty one makes the resolver return null before CodiceFiscale is
        /// read.
        /// </summary>
        public static Beans.Credenziali GetCredenziali(string projectId, User utenteCorrenteMw, IdMwUser idTitolareAssistitoMw, bool isPinRequired, IMillewin millewin)
        {
            User titolareAssistito = null;
            // With no holder id the holder stays null. A substitute without complete credentials
            // is then resolved through the master-holder option in
            // GetIntestatarioPerSostitutoNonIntestatario.
            if (!string.IsNullOrEmpty(idTitolareAssistitoMw.IdEsa))
            {
                titolareAssistito = millewin.GetProfessionista(idTitolareAssistitoMw);
            }

            string codiceFScredenzialiEffettivo = GetIntestatarioCorrente(IntestatarioTypes.INTESTATARIO_CREDENZIALI_EFFETTIVO, utenteCorrenteMw, titolareAssistito, projectId, millewin).CodiceFiscale;
            return EncryptedCredentialsWrapper.GetCredenziali(projectId, isPinRequired, codiceFScredenzialiEffettivo, millewin.User, out X509Certificate2 c);
        }

        public static bool IsCredenzialiComplete(Beans.Credenziali credenziali, bool isPinRequired)
        {
            // Username and password must be non-empty, and the PIN is checked only when required.
            // A set with an empty PIN is complete for isPinRequired false and incomplete for true.
            return (!string.IsNullOrEmpty(credenziali.Username) && !string.IsNullOrEmpty(credenziali.Password) && (!isPinRequired || !string.IsNullOrEmpty(credenziali.Pincode)));
        }

        /// <summary>
        /// Decides which credential set is used for dematerialised prescriptions. MELSARIX and LANVEDOR
        /// always use "sogei". CYVINIA and UMBRIA use it only for fascia C. Every other project
        /// uses its own id.
        /// </summary>
        public static string GetIdCredenzialiPerDemat(string projectId, bool fasciaC)
        {
            string toRet;
            if (projectId.Equals("MELSARIX") || projectId.Equals("LANVEDOR"))
            {
                toRet = "sogei";
            }
            else if (projectId.Equals("CYVINIA") || projectId.Equals("UMBRIA"))
            {
                // UMBRIA with fasciaC true uses "sogei", and with false it uses "UMBRIA".
                toRet = fasciaC ? "sogei" : projectId;
            }
            else
            {
                toRet = projectId;
            }
            return toRet;
        }

        /// <summary>
        /// For NRx the rule is the reverse: fascia C always uses the project's own credentials,
        /// while MELSARIX and VENETO otherwise use "sogei".
        /// </summary>
        public static string GetIdCredenzialiPerNRx(string projectId, bool fasciaC)
        {
            string toRet;
            if (fasciaC)
            {
                toRet = projectId;
            }
            else if (projectId.Equals("MELSARIX") || projectId.Equals("VENETO"))
            {
                // Unlike GetIdCredenzialiPerDemat, this branch lists VENETO and not LANVEDOR, so
                // LANVEDOR uses its own id here.
                toRet = "sogei";
            }
            else
            {
                toRet = projectId;
            }
            return toRet;
        }

        public static Eu.Teltaza.MilleCommons.Beans.Credentials GetCredenzialiPerDemat(string projectId, bool fasciaC, string codiceFiscaleIntestatario, IMillewin millewin)
        {
            // The id is either "sogei" or the project itself, depending on the fascia and the
            // project.
            string idCredenziali = GetIdCredenzialiPerDemat(projectId, fasciaC);
            Beans.Credenziali credenziali;

            // EVRALIA does not use the encrypted store: its credentials are assembled from user
            // options.
            if (idCredenziali.ToUpper().Equals("EVRALIA")) 
            {
                credenziali = EVRALIA_GetCredenzialiPerDemat(millewin);
            }
            else
            {
                // Every non-EVRALIA set is read with PIN required set to true.
                credenziali = DaoTools.GetCredenzialsWithProxyByMillewin(idCredenziali, codiceFiscaleIntestatario, true, millewin);
            }

            // The credential id and the holder's fiscal code travel with the converted
            // credentials.
            return CredenzialiExtensionMethods.GetCredenzialiDemat(credenziali, idCredenziali, codiceFiscaleIntestatario);
        }


        /// <summary>
        /// The password is stored in chunks, EVRALIA_pwd_1, EVRALIA_pwd_2 and so on, which are
        /// joined in order up to the first empty or missing chunk, with at most 99 chunks. For
        /// example, "ab" and "cd" followed by an empty pwd_3 give "abcd".
        /// </summary>
        private static Beans.Credenziali EVRALIA_GetCredenzialiPerDemat(IMillewin millewin)
        {
            string pwdAssembbled = "";
            // At most 99 chunks are read, for i from 1 to 99.
            for (int i = 1; i < 100; i++)
            {
                string password_i = millewin.GetOpzione(TipoOpzione.Utente, "EVRALIA_pwd_" + i);
                if (password_i == null || password_i.Length == 0)
                    break;

                pwdAssembbled += password_i;
            }

            var c = new Beans.Credenziali();
            // The username comes from the single option EVRALIA_uid_1, and the PIN is always
            // empty.
            c.Username = millewin.GetOpzione(TipoOpzione.Utente, "EVRALIA_uid_1");
            c.Password = pwdAssembbled;
            c.Pincode = string.Empty;

            // Same proxy rule as GetCredenzialsWithProxyByMillewin: enabled only on exactly "no".
            c.ProxyEnabled = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxydisabled") == "no");
            if (c.ProxyEnabled)
            {
                c.ProxyServer = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxyserver"));
                c.ProxyUsername = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxyusername"));
                c.ProxyPassword = (millewin.GetOpzione(TipoOpzione.Applicazione, "OPZIONI\\proxypassword"));
            }

            return (c);
        }

        public static void RemoveTokenFromDictionary(string tokenName, string cfIntestatario)
        {
            // Delegates to the shared token manager, where the token is keyed by its name and the
            // holder's fiscal code.
            ManagerProxy.getInstance().TokenManager.RemoveToken(tokenName, cfIntestatario);
        }

        /// <summary>
        /// Returns "Setup: &lt;Setup_MW&gt; - Patch: &lt;Patch_MW&gt;" from the VERSIONI registry
        /// key. It returns an empty string when the key is missing or either value is absent, since
        /// ToString on a missing value throws and the catch returns "".
        /// </summary>
        public static string GetSetupVersion()
        {
            if (setupVersion == string.Empty)
            {
                try
                {
                    RegistryKey rkVersioni = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\VERSIONI", false);
                    if (rkVersioni == null)
                    {
                        return "";
                    }
                    string patchMW = rkVersioni.GetValue("Patch_MW").ToString();
                    string setupMW = rkVersioni.GetValue("Setup_MW").ToString();

                    return string.Format("Setup: {0} - Patch: {1}", setupMW, patchMW);
                }
                catch (Exception)
                {
                    return "";
                }
            }
            return "";
        }

        private static string setupVersion = string.Empty;

        public static void LaunchDebugger()
        {
            // The debugger is launched only when develop_auto_launch_debugger is exactly "yes" and
            // no debugger is attached yet, so repeated calls do not prompt twice.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "develop_auto_launch_debugger")))
            {
                if (!Debugger.IsAttached)
                {
                    Debugger.Launch();
                }
            }
        }

        /// <summary>
        /// Registra l'addon indicato (per l'invio NRE)
        /// </summary>
        /// <param name="addonId">ID addon (preceduto da 0)</param>
        /// <param name="cfIntestatario">Codice fiscale che verrà aggiunto al codice di attivazione</param>
        /// <param name="activationCode">Codice di attivazione</param>
        public static void RegisterAddon(string addonId, string cfIntestatario, string activationCode)
        {
            // Leading zeros are dropped, so addonId "012" gives ELEM_12.
            string regAddonId = "Gestore_Invio_Ricezione\\JAMCLIENT\\ELEM_" + addonId.TrimStart('0');
            //enable | 1
            if (ManagerProxy.getInstance().PropertiesManager.getResourceForNation(regAddonId, "tipo_trasmissione") != null)
            {
                // Only addons whose key already has tipo_trasmissione are enabled; others are left
                // untouched.
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation(regAddonId, "Enable", "1");

                //license_key | codice di attivazione
                //tenabled | 1

                if (!string.IsNullOrWhiteSpace(activationCode) && activationCode.Length >= 9 && !activationCode.Equals("CODICE_UNICO_REGIONALE"))
                {
                    // The license is written per user. The holder's fiscal code is inserted after
                    // the first nine characters of the activation code, so "ABCDEFGHIJK" with
                    // "XYZ" becomes "ABCDEFGHIXYZJK". Codes shorter than nine characters, or equal
                    // to the CODICE_UNICO_REGIONALE placeholder, only get the addon enabled.
                    regAddonId += "\\Conn\\Users\\" + cfIntestatario;
                    ManagerProxy.getInstance().PropertiesManager.setResourceForNation(regAddonId, "license_key", (activationCode.Substring(0, 9)) + cfIntestatario + activationCode.Substring(9));
                    ManagerProxy.getInstance().PropertiesManager.setResourceForNation(regAddonId, "tenabled", "1");
                }
            }
        }

        /// <summary>
        /// Picks an e-mail address for a notification about the prescription, or asks for one,
        /// adding the patient's name to the prompt when it is known. Returns whether the user
        /// confirmed, with the address in selectedAddress.
        /// </summary>
        public static bool GetEmailAddress(string xmlPublImpegnativa, Silent silent, bool askToSave, out string selectedAddress, string defaultEmailAddress = "")
        {
            // The XML is parsed here only for the patient's name; GetContactAddress parses it
            // again to build the choices.
            List<Contact> allContacts = DaoTools.ExtractContactsFromPublImpegnativa(xmlPublImpegnativa);
            Contact patient = allContacts?.FirstOrDefault(c => c.role.Equals("assistito"));
            // A patient named <name> gives " relativa all'assistito <name>:", otherwise just ":".
            string includePaziente = !string.IsNullOrWhiteSpace(patient?.fullName) ? " relativa all'assistito " + patient?.fullName + ":" : ":";

            return DaoTools.GetContactAddress("Selezionare l'indirizzo e-mail per l'invio della notifica" + includePaziente,
                     "Inserire l'indirizzo e-mail per l'invio della notifica" + includePaziente, "E-MAIL", "e-mail",
                     xmlPublImpegnativa, silent, askToSave, out selectedAddress, "Invia e-mail", "Non inviare e-mail", defaultEmailAddress);
        }

        /// <summary>
        /// Same flow as GetEmailAddress, for mobile numbers with the "cellulare" tag.
        /// </summary>
        public static bool GetSmsNumber(string xmlPublImpegnativa, Silent silent, bool askToSave, out string selectedAddress, string defaultSmsNumber = "")
        {
            List<Contact> allContacts = DaoTools.ExtractContactsFromPublImpegnativa(xmlPublImpegnativa);
            Contact patient = allContacts?.FirstOrDefault(c => c.role.Equals("assistito"));
            string includePaziente = !string.IsNullOrWhiteSpace(patient?.fullName) ? " relativa all'assistito " + patient?.fullName + ":" : ":";

            return DaoTools.GetContactAddress("Selezionare il numero di cellulare per l'invio dell'SMS" + includePaziente,
                     "Inserire il numero di cellulare per l'invio dell'SMS" + includePaziente, "SMS", "cellulare",
                     xmlPublImpegnativa, silent, askToSave, out selectedAddress, "Invia SMS", "Non inviare SMS", defaultSmsNumber);
        }

        /// <summary>
        /// String-tag wrapper. The tag is mapped to ContactAddressType by turning hyphens into
        /// underscores and upper-casing, so "e-mail" becomes E_MAIL. If that fails, TryParse leaves the enum's
        /// default value.
        /// </summary>
        public static bool GetContactAddress(string message, string messageToUseIfNoValidAddress, string title,
            string contactTypeTag, string xmlPublImpegnativa, Silent silent, bool askToSave, out string selectedAddress,
            string buttonOkText = "Ok", string buttonCancelText = "Cancel", string defaultAddress = "", int textBoxLength = 250)
        {
            // The list has the patient first, then the referents. The indices returned by the core
            // overload refer to this list.
            List<Contact> allContacts = DaoTools.ExtractContactsFromPublImpegnativa(xmlPublImpegnativa);
            _ = Enum.TryParse(contactTypeTag.Replace("-", "_").ToUpper(), out Tools.ContactAddressType addressType);

            bool dialogResultOk = DaoTools.GetContactAddress(
                                message, messageToUseIfNoValidAddress, title, addressType, allContacts,
                                silent, askToSave, out int selectedIndex, out string typedText,
                                buttonOkText, buttonCancelText, defaultAddress, textBoxLength);

            // An index inside the contact list means an existing contact was picked, and its
            // address of this type is returned. Anything else, such as -1 or the contact count
            // used for the typed option, returns the typed text. After a cancel the address can
            // still be filled, so callers must check the return value.
            selectedAddress = (0 <= selectedIndex && selectedIndex <= allContacts.Count - 1) ? allContacts[selectedIndex].contactAddresses[addressType] : typedText;
            return dialogResultOk;
        }

        /// <summary>
        /// Core chooser. It builds one option per contact with a valid address of this type plus a
        /// final free-text option, then either picks silently or shows a dialog until typed text is
        /// valid. selectedIndex refers to contacts and typedText holds the free text. A typed
        /// address can then be saved into one contact's record.
        /// </summary>
        public static bool GetContactAddress(string message, string messageToUseIfNoValidAddress, string title,
            Tools.ContactAddressType addressType, List<Contact> contacts, Silent silent, bool askToSave,
            out int selectedIndex, out string typedText, string buttonOkText = "Ok", string buttonCancelText = "Cancel", 
            string defaultAddress = "", int textBoxLength = 250)
        {
            // 'selectedOption' sarà usato come indice nell'array dei radiobutton corrispondenti ai contatti (in addressOption)
            int selectedOption = string.IsNullOrWhiteSpace(defaultAddress) ? 0 : -1;

            // The first contact with role assistito or paziente is the patient. When any valid
            // address exists the list must contain one, because its isUnderage is read in the
            // loop.
            Contact patient = contacts.FirstOrDefault(c => c.role.Equals("assistito") || c.role.Equals("paziente"));
            List<string> addressDisplayOptions = new List<string>();
            // Maps each option label to a contact index. Options are shown in insertion order, so
            // a chosen position maps back to a contact through ElementAt.
            Dictionary<string, int> addressOption = new Dictionary<string, int>();
            List<Contact> validContacts = new List<Contact>();
            int maxLengthChoose = 0;
            int maxLengthUpdate = 0;

            for (int iContact = 0; iContact < contacts.Count; iContact++)
            {
                string fullName = contacts[iContact].fullName?.Trim();
                string role = contacts[iContact].role?.Trim();
                string contactAddress = contacts[iContact].contactAddresses[addressType]?.Trim();
                bool isUnderage = contacts[iContact].isUnderage;

                // Label suffix: a non-patient role is shown without underscores, so "care_giver"
                // becomes " (caregiver)". An underage patient gets " (assistito minorenne)" and an
                // adult patient gets nothing.
                string roleString = (!string.IsNullOrWhiteSpace(role) && !role.Equals("assistito") && !role.Equals("paziente")) ?
                    " (" + role.Replace("_", "") + ")" : isUnderage ? " (assistito minorenne)" : string.Empty;

                if (!string.IsNullOrWhiteSpace(contactAddress) && ToolsExtensionMethods.IsValid(addressType, contactAddress, out string choose, out string update))
                {
                    // Parents' addresses are offered only when the patient is a minor.
                    if (patient.isUnderage || !(new string[] { "padre", "madre" }).Contains(role))
                    {
                        // Two contacts with the same label and address would give the same key,
                        // and Add would throw.
                        addressOption.Add(fullName + roleString + ":" + "   " + contactAddress, iContact);
                        validContacts.Add(contacts[iContact]);

                        int lenghtToAdd = (fullName + roleString + ":").Length;
                        maxLengthChoose = lenghtToAdd > maxLengthChoose ? lenghtToAdd : maxLengthChoose;
                        // A default address equal to a contact's address preselects that contact's
                        // option.
                        if (!string.IsNullOrWhiteSpace(defaultAddress) && defaultAddress.Equals(contactAddress))
                        {
                            selectedOption = addressOption.Count - 1;
                        }
                    }
                }

                // Every contact, valid or not, gets a display line, so addressDisplayOptions keeps
                // the same indices as contacts for the update dialog below.
                string textbox = !string.IsNullOrWhiteSpace(contactAddress) ? contactAddress : "[vuoto]";
                addressDisplayOptions.Add(fullName + roleString + ":" + "   " + textbox);

                int lenghtToAddUpdate = (fullName + roleString + ":").Length;
                maxLengthUpdate = lenghtToAddUpdate > maxLengthUpdate ? lenghtToAddUpdate : maxLengthUpdate;
            }

            addressOption.Add((addressOption.Count > 0 ? "Altro recapito: " : ""), addressOption.Count); //hack: termina con ":" in modo che "Pippo:ReadOnlyTextBox" sia without ReadOnlyTextBox
            int lenghtToAdd2 = "Altro recapito:".Length;
            maxLengthChoose = lenghtToAdd2 > maxLengthChoose ? lenghtToAdd2 : maxLengthChoose;

            // With no default address the first option is preselected. A default that matches no
            // contact selects the free-text option, which the dialog prefills with the default.
            selectedOption = selectedOption > -1 ? selectedOption : addressOption.Count - 1; //sempre l'ultima voce se non specificata un'altra alternativa
            // Pads after the colon so all options line up. A key whose colon is at index i gets
            // the colon followed by maxLengthChoose − i − 1 spaces, which puts the following text
            // at column maxLengthChoose. The empty key has no colon and stays unchanged.
            addressOption = addressOption.ToDictionary(kv => kv.Key.Replace(":", ":".PadRight(maxLengthChoose - kv.Key.IndexOf(":"))), kv => kv.Value);
            addressDisplayOptions = addressDisplayOptions.Select(i => i.Replace(":", ":".PadRight(maxLengthUpdate - i.IndexOf(":")))).ToList();

            bool buttonOkPressed;
            bool isTextBoxChosen = false;
            // Silent picking runs always for Silent.Always, and for IfNotAmbiguous only when the
            // single valid contact is the patient. The pick follows a fixed priority of patient,
            // caregiver, guardian, father, mother; other roles are never picked silently.
            if (silent.Equals(Silent.Always) || (silent.Equals(Silent.IfNotAmbiguous) &&
                validContacts.Count == 1 && (validContacts[0].role.Equals("assistito") || validContacts[0].role.Equals("paziente"))))
            {
                // Inizializza la selezione in base a chi è il paziente in primo piano

                Contact defaultContact = validContacts.FirstOrDefault(c => c.role.Equals("assistito") || c.role.Equals("paziente")) ??
                    validContacts.FirstOrDefault(c => c.role.StartsWith("care_giver")) ??
                    validContacts.FirstOrDefault(c => c.role.StartsWith("tutore")) ??
                    validContacts.FirstOrDefault(c => c.role.Equals("padre")) ??
                    validContacts.FirstOrDefault(c => c.role.Equals("madre"));

                // No eligible contact gives a negative result and index -1. Otherwise the index is
                // found in the full contact list by idMw.
                bool isDefaultContactValid = (defaultContact != null);
                buttonOkPressed = isDefaultContactValid;
                selectedIndex = isDefaultContactValid ? contacts.FindIndex(c => c.idMw.Equals(defaultContact.idMw)) : -1;
                typedText = string.Empty;
            }
            else
            {
                // Chiede all'utente qual e' il recapito che deve usare

                int iTextBox = (addressOption.Count - 1);
                // Only the last option gets a text box; the zero lengths for the others leave them
                // as plain choices.
                int[] textBoxLenght = new int[addressOption.Count];
                textBoxLenght[iTextBox] = textBoxLength;

                bool isTextBoxValid = false;
                do
                {
                    // When only the free-text option exists, the alternative prompt asking the
                    // user to type an address is shown.
                    string message2Show = ((addressOption.Count > 1) ? message : messageToUseIfNoValidAddress);

                    buttonOkPressed = (DialogResult.OK == TopMostMessageBox.Show(
                        message2Show,
                        title,
                        addressOption.Select(i => i.Key).ToArray(),
                        textBoxLenght,
                        out int res,
                        out typedText,
                        MessageBoxButtons.OKCancel,
                        new[] { buttonOkText, buttonCancelText }, selectedOption,
                        defaultAddress,
                        ""));

                    // Options before the text box map back to their contact index. The text box
                    // maps to the contact count, just past the last contact, which the string
                    // overload reads as "use the typed text".
                    selectedIndex = (res < iTextBox) ? addressOption.ElementAt(res).Value : addressDisplayOptions.Count;

                    // Free text counts as chosen only with OK on the last option and a text-box
                    // length above zero.
                    isTextBoxChosen = buttonOkPressed && res == iTextBox && textBoxLength > 0;

                    // valida l'input dell'utente finale
                    if (isTextBoxChosen && string.IsNullOrWhiteSpace(typedText))
                    {
                        TopMostMessageBox.Show("Inserire un recapito valido", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (isTextBoxChosen && !ToolsExtensionMethods.IsValid(addressType, typedText, out string newChoose, out string newUpdate))
                    {
                        // An invalid typed value reopens the dialog with the text prefilled and
                        // the text box preselected, after showing the validator's message.
                        TopMostMessageBox.Show(newChoose, "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        defaultAddress = typedText;
                        selectedOption = iTextBox;
                    }
                    else
                    {
                        // Any other case, including Cancel, ends the loop.
                        isTextBoxValid = true;
                    }

                    // A cancel button labelled "annulla", in any case, clears the selection to -1;
                    // with other labels the index from the dialog stays.
                    if (buttonCancelText.ToLower().Equals("annulla") && !buttonOkPressed)
                    {
                        selectedIndex = -1;
                    }

                } while (!isTextBoxValid);
            }

            // Saving is offered only for a typed address and only when askToSave is set.
            if (isTextBoxChosen && askToSave)
            {
                // Salvataggio del contatto nel db di Millewin

                if (!(addressType.Equals(Tools.ContactAddressType.E_MAIL) || addressType.Equals(Tools.ContactAddressType.CELLULARE) || addressType.Equals(Tools.ContactAddressType.FISSO)))
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(string.Format("Non è consentito il salvataggio del contatto nel db: tipo recapito non gestito {0}", addressType), Eu.Teltaza.MilleCommons.Beans.LogLevel.Warn);
                }
                else
                {
                    bool updateDb;
                    bool cancel;
                    bool dialogResult = false;
                    do
                    {
                        // The dialog's OK button means "send without updating" and Cancel means
                        // "update and send", so cancel being true is the request to update. The
                        // loop repeats until the user sends without updating or confirms an
                        // update.
                        cancel = TopMostMessageBox.Show("Desideri aggiornare in anagrafica uno dei seguenti recapiti, sovrascrivendolo con il nuovo valore inserito: " + typedText + "?",
                            title, addressDisplayOptions.ToArray(), new int[addressDisplayOptions.Count], out int updateIndex, out _, MessageBoxButtons.OKCancel,
                            new[] { "Invia senza aggiornare il recapito in anagrafica", "Aggiorna il recapito in anagrafica e invia" }, -1, "", "") == DialogResult.Cancel;

                        // An update requested without choosing a row shows a warning, and the
                        // dialog appears again.
                        if (cancel && updateIndex.Equals(-1))
                        {
                            TopMostMessageBox.Show("Selezionare il recapito da aggiornare", title);
                        }
                        else if (cancel)
                        {
                            string fullName = contacts[updateIndex].fullName;
                            string role = contacts[updateIndex].role;
                            string currentValue = !string.IsNullOrWhiteSpace(contacts[updateIndex].contactAddresses[addressType]) ? contacts[updateIndex].contactAddresses[addressType] : "[vuoto]";
                            string updatedField = "\"" + addressType.ToString().Replace("_", " ") + "\"";
                            // The confirmation shows the old and the new value; answering No
                            // repeats the first dialog.
                            updateDb = dialogResult = (TopMostMessageBox.Show("Nell'anagrafica di " + fullName + " (" + role + "), il recapito " + updatedField +
                                ": \n\n     " + currentValue + " \n\nverrà aggiornato con il nuovo valore: \n\n     " +
                                typedText + Environment.NewLine + Environment.NewLine + "Confermi?", "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                == DialogResult.Yes);

                            if (updateDb)
                            {
                                // salva il recapito nel db
                                DBConnectionParams ConParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                                using (MilleDbStorage storage = new MilleDbStorage(ConParams))
                                {
                                    // The contact's idMw is converted with HexToString before the
                                    // patient lookup, and a blank result skips the save.
                                    string idmw = contacts[updateIndex].idMw.HexToString();
                                    if (!string.IsNullOrWhiteSpace(idmw))
                                    {
                                        PazienteAdapter adp = new PazienteAdapter(ConParams);
                                        IPaziente info = adp.GetPatientFromId(idmw);
                                        if (addressType.Equals(Tools.ContactAddressType.E_MAIL))
                                        {
                                            info.Email = typedText;
                                        }
                                        else if (addressType.Equals(Tools.ContactAddressType.CELLULARE))
                                        {
                                            info.Cellulare = typedText;
                                        }
                                        else if (addressType.Equals(Tools.ContactAddressType.FISSO))
                                        {
                                            info.Telefono = typedText;
                                        }
                                        else
                                        {
                                            ManagerProxy.getInstance().DebugMessageManager.MsgDbg(string.Format("Contatto non salvato nel db: tipo contatto non gestito ({0})", addressType), Eu.Teltaza.MilleCommons.Beans.LogLevel.Warn);
                                        }
                                        // The record is stored with the one changed field; all
                                        // other fields come from the patient as loaded.
                                        adp.StorePatient(info, false, false);
                                    }

                                }
                            }
                        }

                    } while (cancel && !dialogResult);
                }
            }

            return buttonOkPressed;
        }

        /// <summary>
        /// One addressable person from the prescription XML. Contacts built by
        /// ExtractContactsFromPublImpegnativa carry exactly three address keys, E_MAIL, CELLULARE
        /// and FISSO, so looking up any other type throws KeyNotFoundException.
        /// </summary>
        public class Contact
        {
            public string fullName;
            public string idMw;
            public string role;
            public Dictionary<Tools.ContactAddressType, string> contactAddresses;
            public bool isUnderage;
        }

        /// <summary>
        /// Returns the patient first, always at index 0, followed by each referent under
        /// Elenco_riferimenti. A null or empty string throws ArgumentNullException, and malformed
        /// XML makes XDocument.Parse throw.
        /// </summary>
        public static List<Contact> ExtractContactsFromPublImpegnativa(string xmlPublImpegnativa)
        {
            List<Contact> toRet = new List<Contact>();
            if (!string.IsNullOrEmpty(xmlPublImpegnativa))
            {
                XDocument xDoc = XDocument.Parse(xmlPublImpegnativa);
                if (xDoc != null)
                {
                    // The patient is the first PAZIENTE under any Elenco_pazienti. When there is
                    // none, every field below becomes null or empty, but the contact is still
                    // added.
                    XElement paziente = xDoc.Descendants("Elenco_pazienti")?.Descendants("PAZIENTE").FirstOrDefault();
                    string nascita = paziente?.Descendants("PERSONA")?.Descendants("NASCITA")?.Descendants("data_evento").FirstOrDefault()?.Value.Trim();
                    string paziente_mail = paziente?.Descendants("PERSONA")?.Descendants("e-mail").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                    string paziente_cell = paziente?.Descendants("PERSONA")?.Descendants("telefono_cellulare").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                    string paziente_tel = paziente?.Descendants("PERSONA")?.Descendants("numero_telefono").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                    Dictionary<Tools.ContactAddressType, string> address = new Dictionary<Tools.ContactAddressType, string>(){
                        { Tools.ContactAddressType.E_MAIL, paziente_mail},
                        { Tools.ContactAddressType.CELLULARE, paziente_cell},
                        { Tools.ContactAddressType.FISSO, paziente_tel}};

                    // The full name is the capitalised first name, a space and the upper-case
                    // surname, and the id comes from an id_paziente_mw element or, failing that,
                    // an attribute of that name. The patient is a minor when birth date plus 18
                    // years is after today, so someone turning 18 today is an adult. A missing or
                    // unparsable date also counts as adult.
                    toRet.Add(new Contact()
                    {
                        fullName =
                            Tools.CapitalizeWords(paziente?.Descendants("PERSONA")?.Descendants("nome_persona").FirstOrDefault()?.Value.Trim()) + " " +
                            paziente?.Descendants("PERSONA")?.Descendants("cognome").FirstOrDefault()?.Value?.Trim().ToUpper(),
                        idMw =
                            (paziente?.Descendants("id_paziente_mw").FirstOrDefault()?.Value ??
                            paziente?.Attribute("id_paziente_mw")?.Value)?.Trim(),
                        role = "assistito",
                        contactAddresses = address,
                        isUnderage = DateTime.TryParse(nascita, out DateTime birth) && birth.AddYears(18) > DateTime.Today
                    });

                    // Referents take their role from tipo_riferimento and are never marked as
                    // minors.
                    IEnumerable<XElement> referents = xDoc.Descendants("Elenco_riferimenti")?.Descendants("PAZIENTE");
                    if (referents.Any())
                    {
                        foreach (var r in referents)
                        {
                            string mail = r?.Descendants("PERSONA")?.Descendants("e-mail").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                            string cell = r?.Descendants("PERSONA")?.Descendants("telefono_cellulare").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                            string tel = r?.Descendants("PERSONA")?.Descendants("numero_telefono").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                            Dictionary<Tools.ContactAddressType, string> contactAddress = new Dictionary<Tools.ContactAddressType, string>(){
                                    { Tools.ContactAddressType.E_MAIL, mail},
                                    { Tools.ContactAddressType.CELLULARE, cell},
                                    { Tools.ContactAddressType.FISSO, tel}};
                            toRet.Add(new Contact()
                            {
                                fullName =
                                    Tools.CapitalizeWords(r?.Descendants("PERSONA")?.Descendants("nome_persona").FirstOrDefault()?.Value?.Trim()) + " " +
                                    r?.Descendants("PERSONA")?.Descendants("cognome").FirstOrDefault()?.Value?.Trim()?.ToUpper(),
                                idMw =
                                    r?.Descendants("id_paziente_mw").FirstOrDefault()?.Value?.Trim(),
                                role =
                                    r?.Attribute("tipo_riferimento")?.Value?.Trim(),
                                contactAddresses = contactAddress,
                                isUnderage = false 
                            });
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentNullException();
            }
            return toRet;
        }
        /// <summary>
        /// Determines the valid contacts based on the provided list of contacts.
        /// </summary>
        /// <param name="contacts">The list of contacts to process.</param>
        /// <returns>A list of valid phone contacts.</returns>
        public static List<Contact> GetValidPhoneContacts(List<Contact> contacts)
        {
            // The list must contain a contact with role assistito, since its isUnderage is read
            // for every contact. The role "paziente", accepted by GetContactAddress, is not
            // recognised here.
            Contact patient = contacts.FirstOrDefault(c => c.role.Equals("assistito"));
            List<Contact> filteredContacts = new List<Contact>();
            foreach (var c in contacts)
            {
                var role = c.role?.Trim();
                var mobile = c.contactAddresses[Tools.ContactAddressType.CELLULARE];
                var phone = c.contactAddresses[Tools.ContactAddressType.FISSO];
                // Parents are kept only for a minor patient. A contact counts when its mobile is
                // valid or, failing that, its landline, and it is added once either way.
                if (patient.isUnderage || !(new string[] { "padre", "madre" }).Contains(role))
                {
                    if (!string.IsNullOrWhiteSpace(mobile) && ToolsExtensionMethods.IsValid(Tools.ContactAddressType.CELLULARE, mobile, out _, out _))
                    {
                        filteredContacts.Add(c);
                    }
                    else if (!string.IsNullOrWhiteSpace(phone) && ToolsExtensionMethods.IsValid(Tools.ContactAddressType.FISSO, phone, out _, out _))
                    {
                        filteredContacts.Add(c);
                    }
                }
            }
            return filteredContacts;
        }
        /// <summary>
        /// Filters the list of contacts based on their email validity and returns a filtered list of contacts.
        /// </summary>
        /// <param name="contacts">The list of contacts to be filtered.</param>
        /// <returns>The filtered list of contacts with valid email addresses.</returns>
        public static List<Contact> GetValidEmailContacts(List<Contact> contacts)
        {
            Contact patient = contacts.FirstOrDefault(c => c.role.Equals("assistito"));
            List<Contact> filteredContacts = new List<Contact>();
            foreach (var c in contacts)
            {
                var role = c.role?.Trim();
                var mail = c.contactAddresses[Tools.ContactAddressType.E_MAIL];
                // Same parent rule as the phone filter, but only the e-mail address is checked.
                if (patient.isUnderage || !(new string[] { "padre", "madre" }).Contains(role))
                {
                    if (!string.IsNullOrWhiteSpace(mail) && ToolsExtensionMethods.IsValid(Tools.ContactAddressType.E_MAIL, mail, out _, out _))
                    {
                        filteredContacts.Add(c);
                    }
                }
            }
            return filteredContacts;
        }

        /// <summary>
        /// Owner-resolution rules for GetIntestatarioCorrente. Only
        /// INTESTATARIO_INVIO_FROM_NORVATEC, INTESTATARIO_CREDENZIALI_EFFETTIVO, DEMAT, Prevalente
        /// and INTESTATARIO_CREDENZIALI_POTENZIALE produce a user; the others give null.
        /// </summary>
        public enum IntestatarioTypes
        {
            UNDEFINED,
            INTESTATARIO_FIRMA,
            INTESTATARIO_GATE,
            INTESTATARIO_MELSARIX,
            INTESTATARIO_INVIO_FROM_NORVATEC,
            INTESTATARIO_CREDENZIALI_EFFETTIVO,
            INTESTATARIO_CREDENZIALI_POTENZIALE,
            SAT59BIS,
            DEMAT,
            Prevalente
        }

        /// <summary>
        /// GetMetadatiIHE parses the document only for CDA, to derive the uniqueId and the document
        /// code.
        /// </summary>
        public enum DocumentTypes
        {
            CDA,
            XML_ANNULLAMENTO_DEMAT,
            XML_ANNULLAMENTO_DPCM,
            // A demat prescription sent through the X1V1 gateway (015 DEMAT_X1V1).
            RichiestaDemat
        };

        /// <summary>
        /// Controls GetContactAddress: Never always shows the dialog, and Always picks by role
        /// priority without asking. IfNotAmbiguous picks silently only when the patient is the
        /// single valid contact.
        /// </summary>
        public enum Silent
        {
            Never,
            Always,
            IfNotAmbiguous
        }

        /// <summary>
        /// Applica la trasformazione xsl corrispondente a xsltRelFileName al documento xml inputXdom. 
        /// La procedura effettua il LogFile sia di input che di output.
        /// </summary>
        public static XmlDocument XsltTransform(XmlDocument inputXdom, string xsltRelFileName)
        {
            // Logs the input, transforms it, then logs the output. These overloads share the file
            // names norvatec_xml_input.xml and norvatec_xml_output.xml, except for the HTML
            // variant's output.
            ManagerProxy.getInstance().DebugLogManager.LogFile(inputXdom, "norvatec_xml_input.xml");
            XmlDocument res = Tools.XsltTransformCore(inputXdom, xsltRelFileName);
            ManagerProxy.getInstance().DebugLogManager.LogFile(res, "norvatec_xml_output.xml");
            return res;
        }
        /// <summary>
        /// Applica la trasformazione xsl corrispondente a xsltRelFileName al documento xml inputXdom. 
        /// La procedura effettua il LogFile sia di input che di output.
        /// </summary>
        public static XmlDocument XsltTransformWithEnableDocumentFunction(XmlDocument inputXdom, string xsltRelFileName)
        {
            ManagerProxy.getInstance().DebugLogManager.LogFile(inputXdom, "norvatec_xml_input.xml");
            XmlDocument res = Tools.XsltTransformWithEnableDocumentFunctionCore(inputXdom, xsltRelFileName);
            ManagerProxy.getInstance().DebugLogManager.LogFile(res, "norvatec_xml_output.xml");
            return res;
        }

        /// <summary>
        /// Applica la trasformazione xsl corrispondente a xsltRelFileName al documento xml inputXdom. 
        /// La procedura effettua il LogFile sia di input che di output.
        /// </summary>
        public static XmlDocument XsltTransformWithEnableDocumentFunction(XmlDocument inputXdom, XmlReader xslt)
        {
            ManagerProxy.getInstance().DebugLogManager.LogFile(inputXdom, "norvatec_xml_input.xml");
            XmlDocument res = Tools.XsltTransformWithEnableDocumentFunctionCore(inputXdom, xslt);
            ManagerProxy.getInstance().DebugLogManager.LogFile(res, "norvatec_xml_output.xml");
            return res;
        }
        /// <summary>
        /// Applica la trasformazione xsl corrispondente a xsltRelFileName al documento xml inputXdom. 
        /// La procedura effettua il LogFile sia di input che di output.
        /// </summary>
        public static string XsltTransform(string xml, string xsltRelFileName, bool enableDocumentFunction = false)
        {
            ManagerProxy.getInstance().DebugLogManager.LogFile(xml, "norvatec_xml_input.xml");
            string res = Tools.XsltTransformCore(xml, xsltRelFileName, enableDocumentFunction);
            ManagerProxy.getInstance().DebugLogManager.LogFile(res, "norvatec_xml_output.xml");
            return res;
        }
        /// <summary>
        /// Applica la trasformazione xsl corrispondente a xsltRelFileName al documento xml inputXdom. 
        /// La procedura effettua il LogFile sia di input che di output.
        /// </summary>
        public static string XsltTransformToHtml(string xml, string xsltRelFileName, bool enableDocumentFunction = false)
        {
            ManagerProxy.getInstance().DebugLogManager.LogFile(xml, "norvatec_xml_input.xml");
            // The output is logged with an .html extension, and the transform call receives only
            // the XML and the stylesheet name.
            string res = Tools.XsltTransformString(xml, xsltRelFileName);
            ManagerProxy.getInstance().DebugLogManager.LogFile(res, "norvatec_xml_output.html");
            return res;
        }
        
        /// <summary>
        /// Verifica se la sincronizzazione è abilitata, per l'utente e per il progetto corrente
        /// </summary>
        /// <param name="userIdStr"></param>
        /// <param name="dbParams"></param>
        /// <returns></returns>
        public static bool IsSyncEnabled(string userIdStr, DBConnectionParams dbParams)
        {
            using (MilleDbStorage storage = new MilleDbStorage(dbParams))
            {
                bool bIsSyncBeEnabled;
                // The global SYNC_Enabled property is read from the root section, and a missing or
                // non-boolean value counts as false. The storage then combines it with the user's
                // own setting.
                if (!bool.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SYNC_Enabled"), out bIsSyncBeEnabled))
                    bIsSyncBeEnabled = false;
                return storage.IsSyncEnabled(userIdStr, bIsSyncBeEnabled);
            }
        }

        internal static string ToQuote(this string stringToQuote)
        {
            // Wraps the text in single quotes and doubles any quote inside, so O'Neil becomes
            // 'O''Neil'. A null string gives '' because the null-conditional yields null and
            // concatenation treats it as empty.
            return ("'" + stringToQuote?.Replace("'", "''") + "'");
        }

        #region Loinc

        /// <summary>
        /// One LOINC-to-analyte mapping row: the internal analyte code, and whether it is ignored
        /// when looking for a parent exam.
        /// </summary>
        public class AnalitaResult
        {
            public string codice_mw { get; set; }
            public bool to_ignore { get; set; }
        }

        /// <summary>
        /// Replaced on each GetAnalitaMw call. GetPadreMw also writes one message through it, so
        /// that message is dropped when GetAnalitaMw has not run yet.
        /// </summary>
        public static DelegateLogHelper LogHelperLoinc { get; set; }

        /// <summary>
        /// Returns every analyte mapped to a LOINC code for a region, falling back to the rows with
        /// regione '000' only when the region has none. With rows for "050" and "000", regione
        /// "050" returns only the 050 rows and regione "080" returns the 000 rows.
        /// </summary>
        public static List<AnalitaResult> GetAnalitaMw(string codiceLoinc, string regione)
        {
            LogHelperLoinc = DaoTools.GetLogHelper("MilleLoincAnaliti");
            LogHelperLoinc?.LogDebug("Avvio ricerca Analiti");

            List<AnalitaResult> results = new List<AnalitaResult>();

            try
            {

                var dbParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (var storage = new MilleDbStorage(dbParams))
                using (var connection = storage.ProviderFactory.CreateConnection())
                {
                    try { connection.ConnectionString = dbParams.ConnectionString(); } catch (Exception) { }
                    connection.Open();
                    // The two halves are joined with UNION ALL, and the NOT EXISTS guard makes
                    // them mutually exclusive, so duplicates can come only from duplicate rows in
                    // the table.
                    string query = @"
                            SELECT codice_analita, da_ignorare
                            FROM loinc_mapping
                            WHERE codice_loinc = " + codiceLoinc.ToQuote() + @"
                                AND regione = " + regione.ToQuote() + @"

                            UNION ALL

                            SELECT codice_analita, da_ignorare
                            FROM loinc_mapping
                            WHERE codice_loinc = " + codiceLoinc.ToQuote() + @"
                                AND regione = '000'
                                AND NOT EXISTS (
                                SELECT 1
                                FROM loinc_mapping
                                WHERE codice_loinc = " + codiceLoinc.ToQuote() + @"
                                    AND regione = " + regione.ToQuote() + @"
                                );";

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = query;

                        var paramCodiceLoinc = command.CreateParameter();
                        paramCodiceLoinc.ParameterName = "@codiceLoinc";
                        paramCodiceLoinc.Value = codiceLoinc;
                        command.Parameters.Add(paramCodiceLoinc);

                        var paramRegione = command.CreateParameter();
                        paramRegione.ParameterName = "@regione";
                        paramRegione.Value = regione;
                        command.Parameters.Add(paramRegione);

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 0 must be text and column 1 boolean; any other column
                                // type makes GetString or GetBoolean throw.
                                results.Add(new AnalitaResult { codice_mw = reader.GetString(0), to_ignore = reader.GetBoolean(1) });
                                LogHelperLoinc?.LogDebug($"Trovato Analita: codice_mw={reader.GetString(0)}, to_ignore={reader.GetBoolean(1)}.");
                            }
                            // HasRows is checked after reading and is false only when the query
                            // returned no rows.
                            if (!reader.HasRows)
                                LogHelperLoinc?.LogDebug($"Nessun risultato trovato per {codiceLoinc} in regione {regione}.");
                        }
                    }
                }
            }
            catch (Exception) { throw; }

            return results;
        }

        public static DelegateLogHelper LogHelperPadre { get; set; }

        /// <summary>
        /// Picks the parent exam best covered by the given analytes. Parent codes are collected for
        /// each analyte not flagged to ignore and counted. Each parent's count of present children
        /// is then checked against a size-adjusted minimum, and the highest share among qualifying
        /// parents wins. Returns an empty string when no parent qualifies.
        /// </summary>
        public static string GetPadreMw(List<List<AnalitaResult>> allAnaliti, string regione)
        {
            LogHelperPadre = DaoTools.GetLogHelper("MilleLoincPadri");
            LogHelperPadre?.LogDebug("Avvio ricerca Padre degli analiti.");

            string soglia = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "soglia_loinc");
            // soglia_loinc is a percentage, parsed with the current culture. A blank or unparsable
            // value falls back to 100, which means every child must be present.
            double thresholdPercSoglia = !string.IsNullOrWhiteSpace(soglia) && double.TryParse(soglia, out double parsedSoglia)
                    ? parsedSoglia
                    : 100;

            LogHelperPadre?.LogDebug($"La soglia considerata è {thresholdPercSoglia}.");

            List<string> codiciPadri = new List<string>();
            string padreCorrente;
            string possibilePadre = string.Empty;
            int totaleFigliPresenti = 0;

            try
            {

                var dbParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

                using (var storage = new MilleDbStorage(dbParams))
                using (var connection = storage.ProviderFactory.CreateConnection())
                {
                    // One connection is opened and shared by every query in the loops below.
                    connection.ConnectionString = dbParams.ConnectionString();
                    connection.Open();

                    // 1. prende i codici dei padri in analiti_mapping per motore e regione corrispondenti al mapping dell'analita specifico
                    foreach (var analita in allAnaliti.SelectMany(list => list).Where(r => !r.to_ignore).ToList())
                    {
                        string queryPadri = @"
                                SELECT codice_esame_padre
                                FROM analiti_mapping
                                WHERE codice_analita = " + analita.codice_mw.ToQuote() + @"
                                  AND regione = " + regione.ToQuote() + @"

                                UNION ALL

                                SELECT codice_esame_padre
                                FROM analiti_mapping
                                WHERE codice_analita = " + analita.codice_mw.ToQuote() + @"
                                  AND regione = '000'
                                  AND NOT EXISTS (
                                      SELECT 1
                                      FROM analiti_mapping
                                      WHERE codice_analita = " + analita.codice_mw.ToQuote() + @"
                                        AND regione = " + regione.ToQuote() + @"
                                  );";

                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = queryPadri;
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    codiciPadri.Add(reader.GetString(0));
                                }
                            }
                        }
                    }

                    // A parent code appears once per analyte entry pointing to it, so the group
                    // size is the number of given children under that parent. Groups are visited
                    // from most to least frequent.
                    var padriOccorrenze = codiciPadri
                        .GroupBy(x => x)
                        .OrderByDescending(g => g.Count())
                        .Select(g => new { Padre = g.Key, Count = g.Count() })
                        .ToList();

                    float percentuale = 0, maxPercentuale = 0;

                    foreach (var padreCodiceConta in padriOccorrenze)
                    {
                        padreCorrente = padreCodiceConta.Padre;
                        int figliPresenti = padreCodiceConta.Count;

                        // 2. Per ciascuno trova quanti figli contiene totalmente (ogni padre figlio di padri deve essere unico)
                        if (!string.IsNullOrEmpty(padreCorrente))
                        {
                            string queryFigli = @"
                                SELECT COUNT(*)
                                FROM analiti_mapping
                                WHERE codice_esame_padre = " + padreCorrente.ToQuote();

                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText = queryFigli;
                                // The total child count for this parent is taken over all regions.
                                object result = command.ExecuteScalar();
                                if (result != null && int.TryParse(result.ToString(), out int totalCount))
                                {
                                    totaleFigliPresenti = totalCount;
                                }
                            }

                            // 3. trova quindi la percentuale dei figli totali presenti nel padre (dei figli verificati)

                            percentuale = ((float)figliPresenti / (float)totaleFigliPresenti) * 100;
                            LogHelperPadre?.LogDebug($"[Padre {padreCorrente}] ha una percentuale di figli presenti pari a {percentuale:0.00}%.");
                        }

                        // ----------------------------------------------------------
                        // 4. Se maggiore della soglia (valore configurabile in mw_gate) utilizza quel padre unico o il migliore (casistica in cui la soglia sia raggiunta da due o con % differenti).
                        // * Aggiungo un calcolo aggiuntivo per il numero di esami completati
                        // Formula: double mediaPonderata = X*primoElemento + X*secondoElemento + ...(sommatoria) + ... X*ultimoElemento / N*X;

                        double minimoFigliPresenti = 10;
                        double percEsitoThreshold = thresholdPercSoglia / 100;
                        // Size adjustment, with p the threshold fraction and n the total children:
                        // adattatore = max(0, (1 − p)(1 − √(n/10))). It is positive only when n is
                        // below 10, which loosens the requirement for small parents. For n of 10
                        // or more the minimum is simply ceil(p·n).
                        double adattatore = Math.Max(0, (1 - percEsitoThreshold) * (1 - Math.Sqrt(totaleFigliPresenti / minimoFigliPresenti)));

                        double extraNumeroEsame = percEsitoThreshold - adattatore;
                        // At least one child is always required. With threshold 80, n = 4 gives
                        // adattatore ≈ 0.0735 and a minimum of ceil(0.7265·4) = 3, while n = 40
                        // needs ceil(0.8·40) = 32.
                        double thresholdFigliPresentiTotail = Math.Max(1, (int)Math.Ceiling(extraNumeroEsame * totaleFigliPresenti));

                        // Among parents meeting the minimum count, the highest percentage wins,
                        // and a tie keeps the earlier, more frequent parent because the comparison
                        // is strict. A parent with 3 of 4 children present wins at 75% even under
                        // an 80 threshold, since only the count is measured against the threshold.
                        if (percentuale > maxPercentuale && figliPresenti >= thresholdFigliPresentiTotail)
                        {
                            possibilePadre = padreCorrente;
                            maxPercentuale = percentuale;

                            LogHelperLoinc?.LogDebug($"Aggiornamento del possibile padre con {possibilePadre} e percentuale corrispondente {maxPercentuale}%.");
                        }
                    }

                    if (string.IsNullOrEmpty(possibilePadre))
                    {
                        LogHelperPadre?.LogDebug($"Non abbastanza figli corrispondenti.");
                    }                    
                }
            }
            catch (Exception) { throw; }

            // Empty when no parent qualified.
            return possibilePadre;
        }

        #endregion

    }
}
