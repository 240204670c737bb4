/*
 * Fetches a doctor's patient data from a remote patient service and returns it as MW-format XML,
 * or as a plain list for income-exempt patients. The data covers full lists, exemptions, choices
 * and revocations, and single records. Each public entry point branches on the project id.
 * GARROVO_FSE goes through a PatientServer core, which PatientServer_GetInstance configures
 * through AppSettings, using a Practitioner built from the user. Other projects use a
 * PatientsHandler from PatientsFactory, with its log delegates wired first. Core results are
 * mapped to PatientFull, serialized with DataContractSerializer and run through an XSL type, then
 * the #CFMEDICO# placeholder gets the doctor's fiscal code.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using PatientServer.Core;
using Newtonsoft.Json;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using Utility;
using Eu.Teltaza.MillePatients;
using System.Xml.Linq;
using System.Xml.Xsl;
using DAO.Millewin;
using System.Runtime.Serialization;
using System.Linq;
using System.Diagnostics;
using System.Configuration;
using Beans;
using Practitioner = RemoteServicesCommons.Models.Practitioner;


namespace Elvetia.NORVATEC.PatientsClient
{
    /// <summary>
    /// Static helper with no instance state. Everything it shares between calls lives outside it,
    /// in ConfigurationManager.AppSettings and in the static log delegates on MilleUtils, and calls
    /// made here rewrite both.
    /// </summary>
    public static class PATIENTS_client
    {
        /// <summary>
        /// Where the client starts: appSettings go through the secure proxy once for the process, so
        /// the GARROVO_FSE setup (PatientServer_GetInstance) can write the service settings into them.
        /// </summary>
        static PATIENTS_client()
        {
            CommonUtils.Settings.SecureConfigProxy.Configure();
        }

        /// <summary>
        /// Returns the doctor's full patient list as MW XML. On the GARROVO_FSE path only the user
        /// and credentials reach the service. authCert, timeout, forcedEndpoint,
        /// forcedResponseForDebug and tokenSAML are used only on the handler path.
        /// </summary>
        public static string GetXmlInFormatoMw_ListaAnagrafiche(string projectId, IUser titolare, ICredentials cred, X509Certificate2 authCert, int timeout = 0, string forcedEndpoint = "", string forcedResponseForDebug = "", string tokenSAML = null)
        {
            List<PatientFull> patients = null;
            // projectId must not be null, since Equals is called on it. The same holds for every
            // entry point below.
            if (projectId.Equals("GARROVO_FSE"))
            {
                // Region and MPI source codes are fixed for this project. The source code becomes
                // the key of IdAnagraficoDiProgetto on each returned patient.
                var regionCode = "020";
                var codiceFontePerSalvataggioIdAnagrafico = "020MPI";
                patients = PatientServer_GetListaAnagrafiche(projectId, regionCode, codiceFontePerSalvataggioIdAnagrafico, titolare, cred);
            }
            else
            {
                PatientsHandler h = PatientsFactory.GetInstance(projectId);
                // Both log delegates are set before the service call, so the handler logs under
                // PATIENTS_service and into this project's files.
                h.DelegateLogFunction = GetLogFunction();
                h.DelegateLogFileFunction = GetLogFileFunction(projectId);
                patients = h.GetPatientList(titolare.GetUserDemat(), cred, authCert, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML);
            }

            // The null-conditional skips serialization when no list came back, so the caller gets
            // null here, not the empty string that GetXmlInFormatoMw returns for a null list.
            string returnXmlString = patients?.GetXmlInFormatoMw();
            // Replace substitutes every occurrence of the placeholder, not only the first.
            return returnXmlString?.Replace("#CFMEDICO#", titolare.CodiceFiscale);

        }

        #region chiamate ad anagrafica

        /// <summary>
        /// Returns exemptions as MW XML. GARROVO_FSE asks the core only for the local patients of
        /// this doctor that already have an MPI. That path throws when the service answers with
        /// zero patients, so an empty result never reaches the caller as XML.
        /// </summary>
        public static string GetXmlInFormatoMw_ListaEsenzioni(string projectId, IUser titolare, ICredentials cred, X509Certificate2 authCert, int timeout = 0, string forcedEndpoint = "", string forcedResponseForDebug = "", string tokenSAML = null) {
            string returnXmlString;
            if (projectId.Equals("GARROVO_FSE"))
            {
                var regionCode = "020";
                var codiceFontePerSalvataggioIdAnagrafico = "020MPI";
                // Example: local rows with MPI "A", "" and " " give the list ["A"]. Blank MPIs
                // come from patients with no stored identifier for source 020MPI.
                var localCurrentPatientListMpi = GetlocalCurrentPatientList_NO_ADAPTER(titolare, "020MPI").Select(id => id.MPI).Where(mpi => !string.IsNullOrWhiteSpace(mpi)).ToList();
                returnXmlString = PatientServer_GetListaEsenzioni(projectId, regionCode, codiceFontePerSalvataggioIdAnagrafico, titolare, cred, localCurrentPatientListMpi);
            }
            else {
                PatientsHandler h = PatientsFactory.GetInstance(projectId);
                h.DelegateLogFunction = GetLogFunction();
                h.DelegateLogFileFunction = GetLogFileFunction(projectId);
                // The handler returns ExemptionOnPatient objects, so the exemption overload of
                // GetXmlInFormatoMw and its own XSL are used here. A null list becomes an empty
                // string.
                returnXmlString = h.GetExemptionList(titolare.GetUserDemat(), cred, authCert, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML).GetXmlInFormatoMw();
            }
            return returnXmlString;

        }

        /// <summary>
        /// Has no GARROVO_FSE branch: every project goes through its PatientsHandler. The exemption
        /// list is flattened into PazienteEsenteReddito rows instead of XML.
        /// </summary>
        public static List<PazienteEsenteReddito> GetListaPazientiEsentiReddito(string projectId, IUser titolare, ICredentials cred, X509Certificate2 authCert, int timeout = 0, string forcedEndpoint = "", string forcedResponseForDebug = "", string tokenSAML = null)
        {
            PatientsHandler h = PatientsFactory.GetInstance(projectId);
            h.DelegateLogFunction = GetLogFunction();
            h.DelegateLogFileFunction = GetLogFileFunction(projectId);
            return h.GetExemptionList(titolare.GetUserDemat(), cred, authCert, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML).GetListaInFormatoMw();
        }

        public static string GetXmlInFormatoMw_ListaScelteERevocheEAssenti(string projectId, IUser titolare, ICredentials cred, X509Certificate2 authCert, int timeout = 0, string forcedEndpoint = "", string forcedResponseForDebug = "", string tokenSAML = null)
        {
            // The MPI source code is set only for the GARROVO_FSE project. For any other project it
            // is empty, so the local query returns a blank MPI for every row, and the handler is
            // told that no MPI source is in use.
            var codiceFontePerSalvataggioIdAnagrafico = projectId.Equals("GARROVO_FSE") ? "020MPI" : string.Empty;
            // Read before branching, because both paths need the doctor's current local patients
            // to work out who is missing from the remote list.
            var localCurrentPatientList = GetlocalCurrentPatientList_NO_ADAPTER(titolare, codiceFontePerSalvataggioIdAnagrafico);
            Tuple<List<PatientFull>, List<PatientsHandler.PatientId>> patientsAndAssenti = null;
            if (projectId.Equals("GARROVO_FSE"))
            {
                var regionCode = "020";
                // The whole local list is passed, not just MPIs, so absent MPIs can be mapped back
                // to local codes and fiscal codes.
                patientsAndAssenti = PatientServer_GetListaScelteERevocheEAssenti(projectId, regionCode, codiceFontePerSalvataggioIdAnagrafico, titolare, cred, localCurrentPatientList);
            }
            else
            {
                PatientsHandler h = PatientsFactory.GetInstance(projectId);
                h.DelegateLogFunction = GetLogFunction();
                h.DelegateLogFileFunction = GetLogFileFunction(projectId);
                // On this branch the MPI source is always empty, so the flag passed is always
                // false.
                patientsAndAssenti = h.GetNewPatientList(localCurrentPatientList, !string.IsNullOrWhiteSpace(codiceFontePerSalvataggioIdAnagrafico),
                    titolare.GetUserDemat(), cred, authCert, timeout, forcedEndpoint, forcedResponseForDebug, tokenSAML);
            }
            // If the patient list is missing, the XML is null and the method returns null at once,
            // so the absent list is never used.
            string returnXmlString = patientsAndAssenti?.Item1?.GetXmlInFormatoMw()?.Replace("#CFMEDICO#", titolare.CodiceFiscale);
            List<PatientsHandler.PatientId> idAssenti = patientsAndAssenti?.Item2;
            if (returnXmlString == null) return null;

            //aggiungo la lista di codici mw degli assenti come attributo del tag Anagrafica
            //y stiamo sporcande la xml richiesta al NORVATEC (che viene passato integro al dll manager_...) per effetto di questo replace
            returnXmlString = returnXmlString.Replace("elenco_completo_assistiti=\"yes\"",
                $"elenco_completo_assistiti=\"no\" elenco_codici_mw_esa_dei_pazienti_assenti=\"{string.Join("|", idAssenti.Select(p => p.LocalPatientCode.StringToHex()).ToArray())}\"");

            return returnXmlString;
        }

        #endregion

        /// <summary>
        /// Returns one patient, looked up by fiscal code, as MW XML. Only GARROVO_FSE is supported.
        /// Any other project throws NotSupportedException before any service call.
        /// </summary>
        public static string GetXmlInFormatoMw_Anagrafica(string projectId, IUser titolare, Credenziali cred, X509Certificate2 authCert, string cfAssistito, int timeout = 0, string forcedEndpoint = "", string forcedResponseForDebug = "", string tokenSAML = null)
        {
            PatientFull patient = null;
            if (projectId.Equals("GARROVO_FSE")) {
                var regionCode = "020";
                var codiceFontePerSalvataggioIdAnagrafico = "020MPI";
                patient = PatientServer_GetAnagrafica(projectId, regionCode, codiceFontePerSalvataggioIdAnagrafico, titolare, cred, cfAssistito);
            }
            else {
                throw new NotSupportedException();
            }
            // The single record is wrapped in a one-element list, so the same serializer and
            // patient XSL as the list calls are reused.
            string returnXmlString = new List<PatientFull>() { patient }.GetXmlInFormatoMw();
            return returnXmlString?.Replace("#CFMEDICO#", titolare.CodiceFiscale);
        }

        /// <summary>
        /// Returns the exemptions of one patient, identified by MPI. It reuses the list call with a
        /// one-element MPI list, and forcedEndpoint, when not blank, replaces the configured
        /// exemption endpoint. Projects other than GARROVO_FSE throw NotSupportedException.
        /// </summary>
        public static string GetXmlInFormatoMw_Esenzione(string projectId, IUser titolare, Credenziali cred, X509Certificate2 authCert, string mpiAssistito, int timeout = 0, string forcedEndpoint = "", string forcedResponseForDebug = "", string tokenSAML = null)
        {
            string xmlString = null;
            if (projectId.Equals("GARROVO_FSE"))
            {
                var localMpiList = new List<string> { mpiAssistito };
                var regionCode = "020";
                var codiceFontePerSalvataggioIdAnagrafico = "020MPI";
                xmlString = PatientServer_GetListaEsenzioni(projectId, regionCode, codiceFontePerSalvataggioIdAnagrafico, titolare, cred, localMpiList, forcedEndpoint);
            }
            else
            {
                throw new NotSupportedException();
            }
            return xmlString;
        }
        
        [Obsolete("chiamata all'adapter deprecata a causa dei tempi eccessivi (fino a 25 secondi in LAN, su pc e rete NORVENTA)")]
        private static List<PatientsHandler.PatientId> GetlocalCurrentPatientList_ADAPTER(IUser titolare, string codiceFonteIdentificativoPrivato)
        {
            // Reads the doctor's patients through PazienteAdapter, filtered by the doctor's MW id
            // and Convenzione.S. It times the call and logs the duration.
            PazienteAdapter a = new PazienteAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
            var stopWatch = Stopwatch.StartNew();
            var paz = a.GetPatient(null, new List<string> { titolare.IdMw.IdStr }, null, null, null,
                                DateTime.Now, DateTime.Now, -1, null, Convenzione.S);
            stopWatch.Stop();
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Time of GetlocalCurrentPatientList_ADAPTER(): " + stopWatch.ElapsedMilliseconds, LogLevel.Info);

            // A null result from the adapter is passed on as null, not as an empty list.
            if (paz == null) return null;
            // The MPI is read by indexing IdentificativoEsterno with the source code. With no
            // source code, every patient gets an empty MPI.
            return paz.Select(p => new PatientsHandler.PatientId {
                MPI = !string.IsNullOrEmpty(codiceFonteIdentificativoPrivato) ? p.IdentificativoEsterno[codiceFonteIdentificativoPrivato] : string.Empty,
                FiscalCode = p.CodiceFiscale,
                LocalPatientCode = p.IdMw.IdStr,
                Surname = p.Cognome,
                Name = p.Nome,
                BirthDate = p.DataNascita
            }).ToList();
        }
        /// <summary>
        /// Builds the doctor's current patients with one SQL query. It keeps patients whose doctor
        /// has the given fiscal code and whose pa_convenzione is 'S', and excludes those with a
        /// past revocation or a past death date. Null or future dates keep the patient. It returns
        /// an empty list when no row matches.
        /// </summary>
        private static List<PatientsHandler.PatientId> GetlocalCurrentPatientList_NO_ADAPTER(IUser titolare, string codiceFonteIdentificativoPrivato)
        {
            var stopWatch = Stopwatch.StartNew();
            // With a source code, the MPI is the newest non-empty cart_virtual value for that
            // source. The value comes from the row with the latest data_upd, via limit 1. ilike
            // matches case-insensitively, and % or _ in the code act as wildcards. With no source
            // code, the column is an empty text cast, so every MPI is blank.
            var codiceFopMpi = !string.IsNullOrEmpty(codiceFonteIdentificativoPrivato) ? $"(select v.valore from cart_virtual v where p.codice = v.codice and v.valore > ' ' and v.item_id = 'identificativo' and v.virtual_id = 'identificativo_privato' and v.virtual_sub_id ilike '{EscapeSqlLiteral(codiceFonteIdentificativoPrivato)}' order by data_upd desc limit 1)" : "cast('' AS text)";
            // Both interpolated values pass through EscapeSqlLiteral, so an embedded quote is
            // doubled inside the literal.
            var query = $"select p.codice, {codiceFopMpi} AS mpi, p.codice_fiscale, p.cognome, p.nome, p.nascita from pazienti p join nos_002 n on p.codice = n.codice join users u on n.pa_medi = u.userid where u.ut_cf = '{EscapeSqlLiteral(titolare.CodiceFiscale)}' and p.pa_convenzione = 'S' and (n.pa_drevoca is null or n.pa_drevoca > now()) and (p.decesso is null or p.decesso > now()) ";
            List<PatientsHandler.PatientId> listPatients = new List<PatientsHandler.PatientId>();
            var factory = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            using (var dao = new MilleDbStorage(factory))
            {
                using (var connection = dao.ProviderFactory.CreateConnection())
                {
                    // The connection string is set explicitly from the DSN parameters. The factory
                    // only creates the provider's connection object.
                    connection.ConnectionString = factory.ConnectionString();
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = query;
                        using (var r = command.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                // Columns are read by position, so this mapping depends on the
                                // select order: codice, mpi, codice_fiscale, cognome, nome,
                                // nascita. A NULL column arrives as DBNull, whose ToString is
                                // empty, so a missing MPI becomes "" and callers treat it as
                                // blank.
                                PatientsHandler.PatientId item = new PatientsHandler.PatientId()
                                {
                                    LocalPatientCode = r[0].ToString(),
                                    MPI = r[1].ToString(),
                                    FiscalCode = r[2].ToString(),
                                    Surname = r[3].ToString(),
                                    Name = r[4].ToString(),
                                    BirthDate = GetDateTime(r[5].ToString())
                                };
                                listPatients.Add(item);
                            }
                        }
                    }
                }
            }
            // The elapsed milliseconds for opening, querying and reading are logged at Info level.
            stopWatch.Stop();
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Time of GetlocalCurrentPatientList_ADAPTER(): " + stopWatch.ElapsedMilliseconds, LogLevel.Info);

            return listPatients;
        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil inside a SQL string literal. A null
        /// value returns null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        #region dll PatientServer


        /// <param name="regionCode">
        /// es. per Valle d'Garrovo = 0) 020</param>
        private static List<PatientFull> PatientServer_GetListaAnagrafiche(string projectId, string regionCode, string codiceFontePerSalvataggioIdAnagrafico, IUser titolare, ICredentials cred)
        {
            var core = PatientServer_GetInstance(projectId, regionCode);
            var patientServicePractitioner = GetPatientServicePractitioner(titolare, projectId, cred);

            List<AnagPatient> patientList = null;
            try
            {
                patientList = core.GetPatients(patientServicePractitioner, null, true);
                LogFile(projectId, JsonConvert.SerializeObject(patientList), LogCommon.GetResponseFilename(nameof(AbstractCore.GetPatients), ".json"), false);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
            }

            return  patientList?.Select(p => GetPatientFull(p, codiceFontePerSalvataggioIdAnagrafico, assistitoSsn: "true")).ToList();
        }


        /// <param name="regionCode">
        /// es. per Valle d'Garrovo = 0) 020</param>
        private static string PatientServer_GetListaEsenzioni(string projectId, string regionCode, string codiceFontePerSalvataggioIdAnagrafico,
            IUser titolare, ICredentials cred, List<string> localMpiList, string forcedEndpoint = "")
        {
            // Must run before the override on the next line, because for GARROVO_FSE it rewrites
            // brinoria.exemptions from configuration. The override stays in AppSettings until the
            // next GARROVO_FSE call here rewrites it.
            var core = PatientServer_GetInstance(projectId, regionCode);
            // A forced endpoint replaces the configured exemption service for this call.
            if (!string.IsNullOrWhiteSpace(forcedEndpoint)) ConfigurationManager.AppSettings["brinoria.exemptions"] = forcedEndpoint;
            var patientServicePractitioner = GetPatientServicePractitioner(titolare, projectId, cred);
            List<AnagPatient> patientList = null;
            try
            {
                // Only the Patients part of the core's exemption result is kept. Exemptions travel
                // inside each AnagPatient and are copied by AddExemption.
                patientList = core.GetPatientsExemptions(patientServicePractitioner, localMpiList).Patients;
                LogFile(projectId, JsonConvert.SerializeObject(patientList), LogCommon.GetResponseFilename(nameof(AbstractCore.GetPatientsExemptions), ".json"), false);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
            }
            // An empty answer is treated as an error. The message includes how many MPIs were
            // sent, for example "Ricevuti 0 pazienti (mpi passati = 3 )".
            if (patientList.Count == 0) throw new Exception($"Ricevuti 0 pazienti (mpi passati = {localMpiList.Count} )");
            // The exemption XML is made with the patient XSL and then renamed. The opening tag
            // "<Anagrafica " (the trailing space keeps it to the tag itself), the closing tag and
            // the tipo_xml text become Esenzioni. Both list flags are switched from yes to no.
            string returnXmlString = patientList?.Select(p => GetPatientFull(p, codiceFontePerSalvataggioIdAnagrafico, assistitoSsn: "true")).ToList()
                   .GetXmlInFormatoMw()
                   .Replace("#CFMEDICO#", titolare.CodiceFiscale)
                   .Replace("<Anagrafica ", "<Esenzioni ")
                   .Replace("</Anagrafica>", "</Esenzioni>")
                   .Replace("<tipo_xml>Anagrafica</tipo_xml>", "<tipo_xml>Esenzioni</tipo_xml>")
                   .Replace("<tipo_xml>Anagrafica</tipo_xml>", "<tipo_xml>Esenzioni</tipo_xml>")
                   .Replace("elenco_completo_assistiti=\"yes\"", "elenco_completo_assistiti=\"no\"")
                   .Replace("spostare_assenti_in_registro=\"yes\"", "spostare_assenti_in_registro=\"no\"");
            return returnXmlString;
        }

        /// <param name="regionCode">
        /// es. per Valle d'Garrovo = 0) 020</param>
        private static Tuple<List<PatientFull>, List<PatientsHandler.PatientId>> PatientServer_GetListaScelteERevocheEAssenti(string projectId, string regionCode, string codiceFontePerSalvataggioIdAnagrafico,
            IUser titolare, ICredentials cred, List<PatientsHandler.PatientId> localCurrentPatientList)
        {
            // Works out new choices and absent patients in steps. First it finds new and revoked
            // patients by MPI, then it adds last choice dates. Local patients with no MPI and no
            // matching choice are added as absent. Finally, any absent patient with a last
            // revocation is moved into the choices list as a full record.
            var core = PatientServer_GetInstance(projectId, regionCode);
            var patientServicePractitioner = GetPatientServicePractitioner(titolare, projectId, cred);
            // Only non-blank MPIs are sent to the service. Local patients without an MPI are
            // handled separately further down.
            var localCurrentPatientListMpi = localCurrentPatientList.Select(id => id.MPI).Where(mpi => !string.IsNullOrWhiteSpace(mpi)).ToList();

            Tuple<List<AnagPatient>, List<string>> choicesAndRevocations = null;
            try
            {
                // The request is logged before the call, so it is on file even when the call
                // throws.
                LogFile(projectId, JsonConvert.SerializeObject(localCurrentPatientListMpi), LogCommon.GetRequestFilename(nameof(AbstractCore.GetNewPatientList), ".json"), false);
                // Item1 of NewAndRevokedPatients holds patient records and Item2 holds bare MPIs.
                // The MPIs are the patients the service reports as gone.
                choicesAndRevocations = core.GetNewPatientList(patientServicePractitioner, localCurrentPatientListMpi).NewAndRevokedPatients;
                LogFile(projectId, JsonConvert.SerializeObject(choicesAndRevocations), LogCommon.GetResponseFilename(nameof(AbstractCore.GetNewPatientList), ".json"), false);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
            }

            List<PatientFull> choices = choicesAndRevocations?.Item1?.Select(i => GetPatientFull(i, codiceFontePerSalvataggioIdAnagrafico, assistitoSsn: "true")).ToList();
            List<PatientsHandler.PatientId> idAssenti = choicesAndRevocations?.Item2?.Select(mpi =>
            {
                // Each returned MPI is matched to the first local patient with an equal MPI
                // (case-sensitive). That match supplies the local code and fiscal code carried by
                // the absent entry.
                var idsWithMpi = localCurrentPatientList.FirstOrDefault(id => id.MPI.Equals(mpi));
                return new PatientsHandler.PatientId { MPI = mpi, LocalPatientCode = idsWithMpi.LocalPatientCode, FiscalCode = idsWithMpi.FiscalCode };

            }).ToList();

            List<AnagPatient> lastChoice = null;
            try
            {
                // Last choice data is requested by the fiscal codes of all new patients.
                lastChoice = core.GetLastChoice(patientServicePractitioner, choices.Select(id => id.CodiceFiscale).ToList());
                LogFile(projectId, JsonConvert.SerializeObject(lastChoice), LogCommon.GetResponseFilename(nameof(AbstractCore.GetLastChoice), ".json"), false);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
            }

            foreach (var choice in lastChoice)
            {
                // IdAnagraficoDiProgetto holds the pair (source code, MPI) built in
                // GetPatientFull, so its inner Value is the MPI. Only the first patient with that
                // MPI is updated, and choices with no match keep the dates from the first call.
                var patient = choices.FirstOrDefault(p => p.IdAnagraficoDiProgetto.Value.Value == choice.Mpi);
                if (patient != null)
                {
                    patient.DataSceltaMMG = choice.PractitionerChoiceDate;
                    patient.DataFineAssistenzaSSN = choice.SSNAssistanceEndDate;
                }
            }

            //i pazienti assenti entrambi del title, assenti solo in title, nuovi sulla asl 
            //non riporta nessun dato di mpi ne di data di scelta o revoca e restituiranno 400 per errori di validazione
            //di pazienti.xsd quindi vengono classificati come assenti
            var idAssentiWithoutMpiAndWithFiscalCode = localCurrentPatientList.Where(id => !string.IsNullOrWhiteSpace(id.FiscalCode)
            && string.IsNullOrWhiteSpace(id.MPI)).ToList();

            // Fiscal codes of the new patients, used to leave out local patients the service has
            // just returned.
            var cfScelte = choices.Select(p => p.CodiceFiscale).ToList();

            // in alcune configurazioni asl la getNewPatientList non riporta anche queste scelte e viene registrata una 600 da PMS
            // per la mancanza di una revoca, la verità è che la iscrizione di queste scelte è impossibile oppure ammissibile
            // ma richiederebbe del tempo per l'iscrizione (circa 10 sec per paziente)

            var assentiWithFiscalCodeStillNotInAnagraficaProgetto = idAssentiWithoutMpiAndWithFiscalCode.Where(id => !cfScelte.Contains(id.FiscalCode)).ToList();

            // Example: local patients X and Y both lack an MPI, and Y is among the choices. Only X
            // joins idAssenti, keeping its local code and fiscal code with a blank MPI.
            idAssenti.AddRange(assentiWithFiscalCodeStillNotInAnagraficaProgetto);

            List<AnagPatient> lastRevocations = null;
            try
            {
                // Revocations are requested for every absent fiscal code, including the local ones
                // without an MPI added above.
                lastRevocations = core.GetLastRevocation(patientServicePractitioner, idAssenti.Select(id => id.FiscalCode).ToList());
                LogFile(projectId, JsonConvert.SerializeObject(lastRevocations), LogCommon.GetResponseFilename(nameof(AbstractCore.GetLastRevocation), ".json"), false);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
            }

            // Each revocation is turned into a full record with GetSinglePatient on the trimmed
            // fiscal code. The revocation date is copied in only when the record has none and the
            // revocation has one, and the record then joins choices.
            foreach (var revocation in lastRevocations)
            {
                AnagPatient p = null;
                try
                {
                    p = core.GetSinglePatient(patientServicePractitioner, revocation.FiscalCode.Trim(), true);
                    if (revocation.PractitionerRevocationDate != null)
                    {
                        if (p != null && p.PractitionerRevocationDate == null)
                            p.PractitionerRevocationDate = revocation.PractitionerRevocationDate;
                    }
                    LogFile(projectId, JsonConvert.SerializeObject(p), LogCommon.GetResponseFilename(nameof(AbstractCore.GetSinglePatient)+"_for_GetLastRevocation", ".json"), false);
                }
                catch (Exception ex)
                {
                    while (ex.InnerException != null) ex = ex.InnerException;
                    LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
                }

                // A fiscal code the service cannot return is skipped here. It is still removed
                // from the absent list below, so it appears in neither output.
                if (p == null) continue;
                var revokedPatient = GetPatientFull(p, codiceFontePerSalvataggioIdAnagrafico, assistitoSsn: "true");
                choices.Add(revokedPatient);
            }

            // Every absent entry whose fiscal code appears in a revocation is dropped. Example:
            // absent X and Z, with a revocation only for X, leaves just Z to go into the absent
            // attribute.
            idAssenti.RemoveAll(id => lastRevocations.Select(p => p.FiscalCode).Contains(id.FiscalCode));

            return new Tuple<List<PatientFull>, List<PatientsHandler.PatientId>>(choices, idAssenti);
        }

        /// <param name="regionCode">
        /// es. per Valle d'Garrovo = 0) 020</param>
        private static PatientFull PatientServer_GetAnagrafica(string projectId, string regionCode, string codiceFontePerSalvataggioIdAnagrafico, IUser titolare, Credenziali cred, string cfAssistito)
        {
            // Gets one patient by fiscal code. Surrounding spaces are trimmed, and cfAssistito
            // must not be null. A null answer from the service returns null.
            var core = PatientServer_GetInstance(projectId, regionCode);
            var patientServicePractitioner = GetPatientServicePractitioner(titolare, projectId, cred);

            AnagPatient patient = null;
            try
            {
                patient = core.GetSinglePatient(patientServicePractitioner, cfAssistito.Trim(), true);
                LogFile(projectId, JsonConvert.SerializeObject(patient), LogCommon.GetResponseFilename(nameof(AbstractCore.GetSinglePatient), ".json"), false);
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                LogError($"Eccezione in PatientServer.dll -> {ex.Message}", ex); throw ex;
            }
            
            if (patient == null) return null;
            return GetPatientFull(patient, codiceFontePerSalvataggioIdAnagrafico, assistitoSsn: "true");

        }

        private static AbstractCore PatientServer_GetInstance(string projectId, string regionCode)
        {
            // log4net is configured on every call, from logCfg/PatientServer.log.xml under the
            // application base directory.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "PatientServer.log.xml")));
            // For GARROVO_FSE the service settings are written into AppSettings before the core is
            // created, presumably for it to read. Each endpoint is taken in this order: the
            // explicit URL property, then url_base plus the path, then the built-in base plus the
            // path. The movement window defaults to "12" when it is not configured.
            if (projectId.Equals("GARROVO_FSE")) {
                string BRINORIA_USER_DEFAULT = "ZALVELIA";
                string BRINORIA_PWD_DEFAULT = "<BRINORIA_DEFAULT_PASSWORD>";
                string BRINORIA_URL_BASE = "https://patients-api.example";
                // Settings are read from the mw_gate resources under projectId plus a suffix. User
                // and password fall back to defaults only when the resource is null, so an empty
                // configured value is kept. The URLs also fall back when blank.
                string brinoria_user = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_zalvelia_user") ?? BRINORIA_USER_DEFAULT;
                string brinoria_pwd = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_zalvelia_pwd") ?? BRINORIA_PWD_DEFAULT;
                string url_SAAAC = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_url_SAAAC");
                string url_SAIA = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_url_SAIA");
                string url_SAASR = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_url_SAASR");
                string urlBase = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_url_base");
                // Example: with no _url_SAAAC and _url_base set to B, the patients endpoint
                // becomes B + "/sa4rest/mba/getAssistitiElenco". With neither set, the built-in
                // base is used.
                string endPointSAAAC = !string.IsNullOrWhiteSpace(url_SAAAC) ? url_SAAAC : string.IsNullOrWhiteSpace(urlBase) ? BRINORIA_URL_BASE + "/sa4rest/mba/getAssistitiElenco" : urlBase + "/sa4rest/mba/getAssistitiElenco";
                string endPointSAIA = !string.IsNullOrWhiteSpace(url_SAIA) ? url_SAIA : string.IsNullOrWhiteSpace(urlBase) ? BRINORIA_URL_BASE + "/sa4rest/mba/getAssistito" : urlBase + "/sa4rest/mba/getAssistito";
                string endPointSAASR = !string.IsNullOrWhiteSpace(url_SAASR) ? url_SAASR : string.IsNullOrWhiteSpace(urlBase) ? BRINORIA_URL_BASE + "/sa4rest/mba/getMovimentiElenco" : urlBase + "/sa4rest/mba/getMovimentiElenco";
                string mesiPerMovimentiElenco = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_SCELTE_E_REVOCHE_mesi_per_movimenti_elenco");
                string brinoria_mesi_per_movimenti_elenco = !string.IsNullOrWhiteSpace(mesiPerMovimentiElenco) ? mesiPerMovimentiElenco : "12";
                ConfigurationManager.AppSettings["brinoria.user"] = brinoria_user;
                ConfigurationManager.AppSettings["brinoria.password"] = brinoria_pwd;
                ConfigurationManager.AppSettings["brinoria.patients"] = endPointSAAAC;
                ConfigurationManager.AppSettings["brinoria.exemptions"] = endPointSAIA;
                ConfigurationManager.AppSettings["brinoria.movements"] = endPointSAASR;
                ConfigurationManager.AppSettings["brinoria.movements.months"] = brinoria_mesi_per_movimenti_elenco;
            }
            // The core is chosen by region code alone. projectId only decides whether the settings
            // above are written.
            return CoreFactory.GetCoreInstance(regionCode);
        }

        /// <summary>
        /// Builds the Practitioner sent with every core call. Normally it is built from the user's
        /// profile and the given credentials, with a fixed test identity as an alternative.
        /// </summary>
        private static Practitioner GetPatientServicePractitioner(this IUser user, string projectId, ICredentials cred)
        {
            // When a test doctor fiscal code is configured for GARROVO_FSE, fixed test credentials
            // are used in place of the logged-in user.
            string cf_medico_di_test = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_cf_medico_di_test");
            // The test identity needs both a configured test fiscal code and the GARROVO_FSE
            // project. It carries only credentials, county, ASL and fiscal code, with no name,
            // contacts or address.
            if (!string.IsNullOrWhiteSpace(cf_medico_di_test) && projectId.Equals("GARROVO_FSE"))
            {
                var practitioner = new Practitioner
                {
                    Credentials = new RemoteServicesCommons.Models.Credentials
                    {
                        Username = cf_medico_di_test,
                        Password = "<TEST_PASSWORD>",
                        Pincode = "<TEST_PINCODE>",
                    },
                    CountyCode = "020",
                    ASLCode = "201"
                };
                practitioner.FiscalCode = cf_medico_di_test;
                return practitioner;
            }

            // County and ASL codes come from the user's profile, not from the region code used to
            // pick the core.
            var clientPractitioner = new Practitioner
            {
                
                CountyCode = user.CodiceRegione,
                ASLCode = user.CodiceAsl,
                Credentials = new RemoteServicesCommons.Models.Credentials
                {
                    Username = cred.Username,
                    Password = cred.Password,
                    Pincode = cred.Pincode,
                },
                Surname = user.Cognome,
                Name = user.Nome,
                BirthDate = user.DataNascita,
                ContactPoints = new List<ContactPoint>
                {
                    new ContactPoint { Type = ContactPointType.EMAIL, Value = user.Email },
                    new ContactPoint { Type = ContactPointType.TELEPHONE, Value = !string.IsNullOrWhiteSpace(user.Cellulare)? user.Cellulare : user.Telefono },
                },
                Addresses = new List<RemoteServicesCommons.Models.Address>
                {
                    new RemoteServicesCommons.Models.Address {
                        // Every address field is guarded, so a user without a domicile or
                        // municipality sends an address of nulls rather than throwing.
                        AddressType = AddressType.DOMICILE, City = user.Domicilio?.Comune?.Nome, CadastralCode = user.Domicilio?.Comune?.CodiceCatastale, IstatCode = user.Domicilio?.Comune?.CodiceIstat, PostalCode = user.Domicilio?.Cap,  Street = user.Domicilio?.Via, StreetNumber = user.Domicilio?.Numero}
                }
            };
            clientPractitioner.FiscalCode = user.CodiceFiscale;
            return clientPractitioner;
        }

        private static PatientFull GetPatientFull(this AnagPatient patient_PS, string codiceFonteIdentificativoPrivato, string assistitoSsn)
        {
            // Only the first address of each type is used. A missing domicile or residence leaves
            // that side of the record null, through the null-conditionals below.
            RemoteServicesCommons.Models.Address domicilio = patient_PS.Addresses.FirstOrDefault(p => p.AddressType.Equals(AddressType.DOMICILE));
            RemoteServicesCommons.Models.Address residenza = patient_PS.Addresses.FirstOrDefault(p => p.AddressType.Equals(AddressType.RESIDENCE));
            PatientFull patient;

            try
            {
                // Names are uppercased. Gender "male" or "female" in any case maps to M or F, and
                // any other value or null gives no gender. County codes are padded to two digits
                // on the left, then with zeros on the right to three: "2" becomes "020", "20"
                // becomes "200", "020" stays "020".
                patient = new PatientFull
                {
                    AssistitoSsn = assistitoSsn,
                    CodiceFiscale = patient_PS.FiscalCode,
                    Cognome = patient_PS.Surname?.ToUpper(),
                    CodiceSanitario = patient_PS.HealthCode,
                    Nome = patient_PS.Name?.ToUpper(),
                    Sesso = patient_PS.Gender?.Equals("male", StringComparison.InvariantCultureIgnoreCase) == true ? Eu.Teltaza.MilleCommons.Beans.Sesso.M : (patient_PS.Gender?.Equals("female", StringComparison.InvariantCultureIgnoreCase) == true ? Eu.Teltaza.MilleCommons.Beans.Sesso.F : (Eu.Teltaza.MilleCommons.Beans.Sesso?)null),
                    DecessoData = patient_PS.DeceaseDate,
                    NascitaData = patient_PS.BirthDate,
                    NascitaComune = new Eu.Teltaza.MilleCommons.Beans.Comune
                    {
                        Nome = patient_PS.BirthCity,
                        CodiceIstat = patient_PS.BirthCityCode,
                        Provincia = patient_PS.BirthDistrict,
                        CodiceRegione = patient_PS.BirthCounty,
                    },
                    AslAppartenenza = new Eu.Teltaza.MilleCommons.Beans.Asl
                    {
                        Codice = patient_PS.BelongingAsl?.Code,
                        CodiceRegione = patient_PS.BelongingAsl?.RegionCode,
                        Provincia = patient_PS.BelongingAsl?.District,
                        Distretto = patient_PS.BelongingAsl?.AslDistrict
                    },
                    AslAssistenza = new Eu.Teltaza.MilleCommons.Beans.Asl
                    {
                        Codice = patient_PS.AssistanceAsl?.Code,
                        CodiceRegione = patient_PS.AssistanceAsl?.RegionCode,
                        Provincia = patient_PS.AssistanceAsl?.District,
                        Distretto = patient_PS.AssistanceAsl?.AslDistrict
                    },
                    Domicilio = new Eu.Teltaza.MilleCommons.Beans.Indirizzo
                    {
                        Comune = new Eu.Teltaza.MilleCommons.Beans.Comune
                        {
                            Nome = domicilio?.City,
                            CodiceCatastale = domicilio?.CadastralCode,
                            CodiceIstat = domicilio?.IstatCode,
                            Cap = domicilio?.PostalCode,
                            Provincia = domicilio?.District,
                            CodiceRegione = domicilio?.County?.PadLeft(2, '0').PadRight(3, '0')
                        },
                        Via = domicilio?.Street,
                        Numero = domicilio?.StreetNumber,
                        Cap = domicilio?.PostalCode,
                        Provincia = domicilio?.District
                    },
                    Residenza = new Eu.Teltaza.MilleCommons.Beans.Indirizzo
                    {
                        Comune = new Eu.Teltaza.MilleCommons.Beans.Comune
                        {
                            Nome = residenza?.City,
                            CodiceCatastale = residenza?.CadastralCode,
                            CodiceIstat = residenza?.IstatCode,
                            Cap = residenza?.PostalCode,
                            Provincia = residenza?.District,
                            CodiceRegione = residenza?.County?.PadLeft(2, '0').PadRight(3, '0')
                        },
                        Via = residenza?.Street,
                        Numero = residenza?.StreetNumber,
                        Cap = residenza?.PostalCode,
                        Provincia = residenza?.District
                    },
                    Telefono = patient_PS.ContactPoints.FirstOrDefault(cp => cp.Type.Equals(ContactPointType.TELEPHONE))?.Value,
                    Email = patient_PS.ContactPoints.FirstOrDefault(cp => cp.Type.Equals(ContactPointType.EMAIL))?.Value,
                    DataSceltaMMG = patient_PS.PractitionerChoiceDate,
                    DataRevocaMMG = patient_PS.PractitionerRevocationDate,
                    DataFineAssistenzaSSN = patient_PS.SSNAssistanceEndDate,
                    IdAnagraficoDiProgetto = new KeyValuePair<string, string>(codiceFonteIdentificativoPrivato, patient_PS.Mpi),
                };

                // Addresses, ContactPoints and Exemptions are enumerated without null checks, so
                // each must be non-null on the service patient.
                foreach (var exemption_PS in patient_PS.Exemptions)
                {
                    patient.AddExemption(exemption_PS);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return patient;
        }

        private static void AddExemption(this PatientFull patient, RemoteServicesCommons.Models.Exemption exemption_PS)
        {
            // Only the first condition code is kept as the ICD9-CM code, and an empty list leaves
            // it null. ConditionCodes must not be null, and the patient's Esenzioni collection
            // must already exist.
            var exemption = new Eu.Teltaza.MilleCommons.Beans.Exemption
            {
                Nome_esenzione = exemption_PS.Description,
                Codice_nazionale_esenzione = exemption_PS.NationalCode,
                Codice_regionale_esenzione = exemption_PS.CountyCode,
                Data_inizio_esenzione = exemption_PS.ReleaseDate,
                Data_scadenza_esenzione = exemption_PS.ExpireDate,
                Codice_icd9_cm = exemption_PS.ConditionCodes.FirstOrDefault()
            };

            patient.Esenzioni.Add(exemption);
        }

        #endregion

        #region Objects_XML
        /// <summary>
        /// Data la lista dei pazienti la ritorna rappresentata in XML in formato MW
        /// </summary>
        /// <param name="patientList">
        /// lista di oggetti PatientFull</param>
        private static string GetXmlInFormatoMw(this List<Eu.Teltaza.MilleCommons.Beans.PatientFull> patientList)
        {
            // A null list gives an empty string. Callers that use ?. never reach this and get null
            // instead.
            if (patientList == null) return string.Empty;
            string patientListXmlPS = patientList?.Serialize();
            var xslType = typeof(MW_ANAGRAFICA_OBJ_to_XML);
            // The serialized list is turned into MW XML by the MW_ANAGRAFICA_OBJ_to_XML stylesheet
            // type, using the manager's XmlResolver.
            return patientListXmlPS.TransformXml(xslType, ManagerProxy.getInstance().XmlResolver);
        }
        /// <summary>
        /// Data la lista degli oggetti degli exemptionOnPatient del PATIENT_SERVICE la ritorna rappresentata in XML in formato MW
        /// </summary>
        /// <param name="exemptionList">
        /// lista di oggetti ExemptionOnPatient</param>
        private static string GetXmlInFormatoMw(this List<ExemptionOnPatient> exemptionList)
        {
            string patientListXml = string.Empty;
            if (exemptionList == null) return string.Empty;
            try
            {
                // Serialized with XmlSerializer, not DataContractSerializer, and indented. The
                // MW_ESENZIONI_OBJ_to_XML stylesheet is then applied with no resolver.
                var xs = new XmlSerializer(typeof(List<Eu.Teltaza.MilleCommons.Beans.ExemptionOnPatient>));
                using (var stringWriter = new StringWriter())
                using (var writer = new XmlTextWriter(stringWriter) { Formatting = System.Xml.Formatting.Indented })
                {
                    xs.Serialize(writer, exemptionList);
                    patientListXml = stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            var xslType = typeof(MW_ESENZIONI_OBJ_to_XML);
            return patientListXml.TransformXml(xslType, null);
        }

        /// <summary>
        /// Dato un XDocument e un XSL, trasforma l'XML in base all'XSL
        /// </summary>
        /// <param name="xd">
        /// Documento xml iniziale da trasformare</param>      
        /// <param name="xslType">
        /// Tipo del Xsl di riferimento per la trasformazione</param>
        private static string TransformXml(XDocument xd, Type xslType)
        {
            string retXml;
            try
            {
                // Loads the stylesheet from a compiled XSL type and writes the result into a
                // StringBuilder with the XML declaration. A StringBuilder-backed writer declares
                // utf-16.
                XslCompiledTransform xslt = new XslCompiledTransform();
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.OmitXmlDeclaration = false;
                using (XmlWriter writer = XmlWriter.Create(sb, xmlWriterSettings))
                {
                    xslt.Load(xslType);
                    xslt.Transform(xd.CreateReader(), writer);
                    writer.Close();
                    writer.Flush();
                }
                retXml = sb.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retXml;
        }

        /// <summary>
        /// Data la lista degli oggetti degli exemptionOnPatient del PATIENT_SERVICE la ritorna rappresentata nel formato utilizzato in ZalveLia 
        /// per l'esenzione solo reddito
        /// </summary>
        /// <param name="exemptionList">
        /// Lista di oggetti ExemptionOnPatient</param>
        public static List<PazienteEsenteReddito> GetListaInFormatoMw(this List<ExemptionOnPatient> exemptionList)
        {
            // Flattens exemptions into income-exemption rows. A null list returns null, and a
            // missing patient leaves the name and ASL fields null.
            List<Beans.PazienteEsenteReddito> pazientiEsentiReddito_MW = null;
            if (exemptionList == null) return null;
            try
            {
                // A missing start date becomes DateTime.MinValue and a missing end date
                // DateTime.MaxValue, so an exemption without dates counts as valid at any date.
                pazientiEsentiReddito_MW = exemptionList.Select(pazese => new PazienteEsenteReddito
                {
                    CodiceFiscale = pazese.Patient?.CodiceFiscale,
                    Cognome = pazese.Patient?.Cognome,
                    Nome = pazese.Patient?.Nome,
                    CodiceAsl = pazese.Patient?.AslAppartenenza?.Codice,
                    CodiceRegione = pazese.Patient?.AslAppartenenza?.CodiceRegione,
                    CodiceEsenzione = pazese.Codice_nazionale_esenzione,
                    DataDa = pazese.Data_inizio_esenzione ?? DateTime.MinValue,
                    DataA = pazese.Data_scadenza_esenzione ?? DateTime.MaxValue,
                }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return pazientiEsentiReddito_MW;
        }

        private static DateTime? GetDateTime(string dateTimeString)
        {
            return dateTimeString.StringToDate();
        }
        #endregion

        #region serialize/deserialize
        /// <summary>
        /// Serializes the list with DataContractSerializer and returns the XML text.
        /// </summary>
        private static string Serialize(this List<Eu.Teltaza.MilleCommons.Beans.PatientFull> patientList)
        {
            string patientListXml;
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                using (StreamReader reader = new StreamReader(memoryStream))
                {
                    var ser = new DataContractSerializer(patientList.GetType());
                    ser.WriteObject(memoryStream, patientList);
                    // WriteObject leaves the stream at its end, so it is rewound before reading.
                    // Without this, ReadToEnd would return an empty string.
                    memoryStream.Position = 0;
                    patientListXml = reader.ReadToEnd();
                    // Removes the default namespace declaration the serializer writes, so the
                    // elements reach the transform with no namespace. Only this exact attribute
                    // text, with its trailing space, is matched.
                    patientListXml = patientListXml.Replace("xmlns=\"http://schemas.datacontract.org/2004/07/Eu.Dedalus.MilleCommons.Beans\" ", "");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return patientListXml;
        }
        #endregion

        #region log
        public static Eu.Teltaza.MilleCommons.Beans.LogExFunction GetLogFunction()
        {
            // Each call also stores the delegate in MilleUtils.DelegateLogFunction. Every log call
            // in this class therefore resets that static.
            var logFunc = DaoTools.GetLogFunction("PATIENTS_service");
            MilleUtils.DelegateLogFunction = logFunc;
            return logFunc;
        }

        public static Eu.Teltaza.MilleCommons.Beans.LogFileFunction GetLogFileFunction(string projectId)
        {
            // Also stores the delegate in MilleUtils.DelegateLogFileFunction, so the last project
            // id used decides where MilleUtils writes its files.
            var logFileFunction = GetLogFileFunctionForACNDUE_447(projectId);
            MilleUtils.DelegateLogFileFunction = logFileFunction;
            return logFileFunction;
        }

        private static Eu.Teltaza.MilleCommons.Beans.LogFileFunction GetLogFileFunctionForACNDUE_447(string projectId)
        {
            // The delegate captures projectId, and relFileName is placed under that project's
            // folder through LogCommon.GetProjectFilename.
            return new LogFileFunction((logString, relFileName, bOverwriteMode) =>
            {
                ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename(projectId, relFileName), bOverwriteMode);
                // For MELSARIX, the elenco assistiti response is also written, in overwrite mode, to a
                // fixed file that always holds the latest version received.
                if (projectId.Equals("MELSARIX") && relFileName.Equals("response/GetElencoAssistiti_response.xml"))
                {
                    // è per tenerla on line su ws produzione
                    string pathRelativoACNDUE_447 = @"\MELSARIX_response\ResponseElencoAssistiti_UltimaVersioneRicevuta.xml";
                    ManagerProxy.getInstance().DebugLogManager.LogFileForced(logString, pathRelativoACNDUE_447, true);
                }
            });
        }

        /// <summary>
        /// Builds a new file delegate for the project on each call, then writes with it.
        /// </summary>
        internal static void LogFile(string projectId, string logString, string relFileName, bool bOverwriteMode) { GetLogFileFunction(projectId)?.Invoke(logString, relFileName, bOverwriteMode); }

        /// <summary>
        /// With no logger name, the caller's method name from StackFrame(1) is used. The same holds
        /// for the other level methods below.
        /// </summary>
        internal static void LogDebug(string logString, Exception ex = null, string loggerName = "") { GetLogFunction()?.Invoke(logString, LogLevel.Debug, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex); }

        internal static void LogInfo(string logString, Exception ex = null, string loggerName = "") { GetLogFunction()?.Invoke(logString, LogLevel.Info, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex); }

        internal static void LogWarn(string logString, Exception ex = null, string loggerName = "") { GetLogFunction()?.Invoke(logString, LogLevel.Warn, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex); }

        internal static void LogError(string logString, Exception ex = null, string loggerName = "") { GetLogFunction()?.Invoke(logString, LogLevel.Error, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex); }

        internal static void LogFatal(string logString, Exception ex = null, string loggerName = "") { GetLogFunction()?.Invoke(logString, LogLevel.Fatal, !string.IsNullOrEmpty(loggerName) ? loggerName : new StackFrame(1).GetMethod().Name, ex); }
        #endregion


    }
}
