/*
 * Exposes a COM-visible gateway that links local patient and physician records with a remote
 * care-plan service through an IFhirGateway proxy. Login has to run first. It configures the
 * static logger, loads the user, picks the proxy, subscribes and loads the catalogue.
 * GetContextId, OpenSwitchContext, PaiManager, SendPatientInfo and InsertInRegistry all read the
 * user or proxy set there. Care-plan and context ids are kept in two places: a DataStorage record
 * per patient and physician, and MilleDbStorage options under the keys "PAI" and "PCSID".
 * PaiManager pulls a bundle of care plans, matches them to local patients, saves ids and
 * appointment context, enrols patients in the "PCSREG" registry and returns a localized summary of
 * its counts.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using log4net;
using Beans;
using Beans.Interface;
using MilleBridge;
using MilleBridge.Adapter;
using Elvetia.Log;
using MilleBridge.Adapter.Interface;
using Hl7.Fhir.Utility;
using RestSharp;
using Utility;
using Millewin;
using DAO.Millewin;
using PcsIntegration;
using FhirIntegration;

namespace PCS
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ProgId("PCSCom")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPcsGateway))]
    public partial class CorePCS : IPcsGateway
    {
        /// <summary>The proxy.</summary>
        private IFhirGateway proxy;

        /// <summary>The user.</summary>
        private IUser user;

        /// <summary>
        /// Created on the first PaiManager call; connectionParams is shared by every adapter and
        /// storage lookup in this class.
        /// </summary>
        private IPatientAdapter<IPazienteBase> patientAdapter;
        /// <summary>
        /// Option store for the "PAI" and "PCSID" values of each patient; every method that uses it
        /// creates it lazily when it is still null.
        /// </summary>
        private MilleDbStorage dbStorage;
        private readonly DBConnectionParams connectionParams;
        /// <summary>
        /// Service catalogue loaded into memory at the end of a successful Login; it stays null
        /// until then.
        /// </summary>
        private List<Data.CatalogoItem> catalogItems = null;
        
        /// <summary>The log.</summary>
        private static ILog log;

        #region Private Methods

        /// <summary>Gets the proxy.</summary>
        private IFhirGateway GetProxy() => proxy;

        /// <summary>Sets the proxy.</summary>
        private void SetProxy(IFhirGateway value) => proxy = value;

        /// <summary>Gets the user.</summary>
        private IUser GetUser() => user;

        /// <summary>Sets the user.</summary>
        private void SetUser(IUser value) => user = value;

        /// <summary>The pcs password.</summary>
        private string password;

        /// <summary>The pcs username.</summary>
        private string username;

        /// <summary>
        /// Credentials handed to PcsDedalusProxy; Login may replace them with the ones stored on
        /// the user record.
        /// </summary>
        private string GetPassword() => password;

        private void SetPassword(string value) => password = value;

        private string GetUsername() => username;

        private void SetUsername(string value) => username = value;
        #endregion

        #region Public Methods


        /// <summary>
        /// Reads the context id straight from DataStorage, without the option lookup that GetPcsId
        /// does. Any failure returns an empty string, and it uses log?. because log stays null
        /// until Login has configured it.
        /// </summary>
        public string GetContextId(string id_paziente)
        {
            try
            {
                var storage = Dao.PCS.DataStorage.Get(Beans.IdMwPatient.GetIdMw(id_paziente), this.GetUser().IdMw, connectionParams);
                return storage.ContextID;
            }
            catch (Exception ex)
            {
                log?.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Prefers the "PAI" option and falls back to DataStorage, copying that value into the
        /// option. For example, with an empty option and CarePlanID "CP1", it writes "CP1" and
        /// returns it, and later calls return the option value. An empty CarePlanID is written and
        /// returned as well, so the next call falls back again.
        /// </summary>
        public string GetPaiId(string id_paziente_mw, string id_medico_mw)
        {
            if (dbStorage == null)
                dbStorage = new MilleDbStorage(connectionParams);
            var patientId = Beans.IdMwPatient.GetIdMw(id_paziente_mw);
            var userId = Beans.IdMwPatient.GetIdMw(id_medico_mw);
            Dao.PCS.DataStorage storage = Dao.PCS.DataStorage.Get(patientId, userId, connectionParams);
            string caLocal = dbStorage.POPT_Get(patientId.IdStr, "PAI");
            if(string.IsNullOrEmpty(caLocal))
            {
                dbStorage.POPT_Set(userId.IdStr, patientId.IdStr, "PAI", storage.CarePlanID);
                return storage.CarePlanID;
            }
            else
            {
                return caLocal;
            }
        }

        /// <summary>
        /// Same option-first lookup as GetPaiId, but for the "PCSID" option and
        /// DataStorage.ContextID.
        /// </summary>
        public string GetPcsId(string id_paziente_mw, string id_medico_mw)
        {
            if (dbStorage == null)
                dbStorage = new MilleDbStorage(connectionParams);
            var patientId = Beans.IdMwPatient.GetIdMw(id_paziente_mw);
            var userId = Beans.IdMwPatient.GetIdMw(id_medico_mw);
            Dao.PCS.DataStorage storage = Dao.PCS.DataStorage.Get(patientId, userId, connectionParams);
            string caLocal = dbStorage.POPT_Get(patientId.IdStr, "PCSID");
            if (string.IsNullOrEmpty(caLocal))
            {
                dbStorage.POPT_Set(userId.IdStr, patientId.IdStr, "PCSID", storage.ContextID);
                return storage.ContextID;
            }
            else
            {
                return caLocal;
            }
        }

        /// <summary>
        /// The blank-argument checks throw before the try, so those errors reach the caller. Any
        /// later failure is only logged and can leave the user, proxy or catalogue unset.
        /// </summary>
        public void Login(string username, string password, string idMedico, enIntegrationType integreationType)
        {
            if (string.IsNullOrWhiteSpace(username))
            {
                throw new ArgumentException("Username non valido", "username");
            }

            if (string.IsNullOrWhiteSpace(password))
            {
                throw new ArgumentException("Password non valida", "password");
            }

            try
            {

                if (log == null)
                {

                    // The logger is static and configured once per process, from
                    // PCS.log4net.config in the ProgramData folder under the application base
                    // directory.
                    string logFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProgramData"), "PCS.log4net.config");
                    LoggerManager.AddToLogger("Logger", new FileInfo(logFile));
                    log = LogManager.GetLogger("Logger", "Logger");
                }

                SetUsername(username);
                SetPassword(password);
             
                IUserAdapter<IUser> userAdapter = new UserAdapter(connectionParams);
                var userId = Beans.IdMwUser.GetIdMw(idMedico);
                this.SetUser(userAdapter.GetUserFromId(userId.IdStr));
                // For this exact username, the credentials stored on the loaded user replace the
                // ones passed in, before the proxy is built.
                if (username.Equals("360TELTAZA"))
                {
                    SetUsername(GetUser().RrsnetUsername);
                    SetPassword(GetUser().RrsnetPassword);
                }

                // GPG uses GpcProxy with the user. PCS, PCSv2 and any other value use
                // PcsDedalusProxy with the credentials and fiscal code. The hard cast to
                // INorvatecUser throws if the user lacks that interface, and the catch below logs
                // it.
                switch (integreationType)
                {
                    case enIntegrationType.GPG:
                        SetProxy(new GpcProxy(GetUser(), log));
                        break;
                    case enIntegrationType.PCS: //Default fallback
                    case enIntegrationType.PCSv2:

                    default:
                        SetProxy(new PcsDedalusProxy(this.GetUsername(), this.GetPassword(), ((INorvatecUser)this.GetUser()).CodiceFiscale, log));
                    break;
                }
                
                //Senza questo non funziona, va inizializzata 1 volta la connessione verso il server
                this.LaunchSubscribe(((INorvatecUser)this.GetUser()).CodiceFiscale);

                // Bisogna caricare il catalogo delle prestazioni in memoria
                this.catalogItems = Data.CatalogoItem.GetCatalogoPrestazioni();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// In the regional case, documento is read as "patientId|physicianId" and is replaced by
        /// the stored "PAI" option before the browser opens. Otherwise it is passed through
        /// unchanged with the flag false.
        /// </summary>
        public void OpenSwitchContext(string documento, bool base64Token)
        {
            string codAzienda = string.Empty;
            try
            {
                // If the lookup throws, codAzienda stays empty.
                codAzienda = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("COD_AZIENDA", "localizzazione", "");
            }
            catch (Exception)
            {

            }
            // This tests for a substring of one semicolon-joined string, so partial codes also
            // match. An empty codAzienda also matches, because String.Contains("") is true, so a
            // failed lookup takes this branch.
            if ("040;JALVEBEX;REGIONALE PALERMO".Contains(codAzienda))
            {
                if (dbStorage == null)
                    dbStorage = new MilleDbStorage(connectionParams);

                // A documento without '|' makes index 1 throw IndexOutOfRangeException, and
                // nothing here catches it.
                var id_paziente_mw  = Beans.IdMwPatient.GetIdMw(documento.Split('|')[0]);
                var userId          = Beans.IdMwPatient.GetIdMw(documento.Split('|')[1]);
                Dao.PCS.DataStorage storage = Dao.PCS.DataStorage.Get(id_paziente_mw, userId, connectionParams);

                documento = dbStorage.POPT_Get(id_paziente_mw.IdStr, "PAI");
                GetProxy().OpenBrowserContext(documento, base64Token, true);
            }
            else
            {
                GetProxy().OpenBrowserContext(documento, base64Token, false);
            }
        }



        /// <summary>
        /// Runs one sync pass and returns a localized message built from the two counters. Failures
        /// inside a single patient or care plan are caught per item, so the rest of the pass still
        /// runs.
        /// </summary>
        public string PaiManager()
        {
            log.Debug("PaiMAnager");
            if (patientAdapter == null)
                patientAdapter = new PazienteBaseAdapter(connectionParams);
            if (dbStorage == null)
                dbStorage = new MilleDbStorage(connectionParams);
            string result = null;
            // ps counts care-plan status updates and p counts stored appointment contexts; both
            // feed the result message.
            int ps = 0;
            int p = 0;

            // A pcs_path of "DEBUG" disables appending local care plans. A server_mode of
            // "FORCE_START" reads a care plan from a forced exchange file instead of pulling from
            // the server.
            string pcs_path = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("PCS_Path", null, "");
            string server_mode = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("server_mode", null, "");

            try
            {

                IRegistriAdapter<Registro> mwRegistry = new RegistriAdapter(connectionParams);
                Bundle bundle = new Bundle();
                var localRegistry = new Dictionary<IIdMw, string>();
                var fiscalCodes = new List<IIdMw>();
                
                mwRegistry.GetRegistroByCodiceRegistro("PCSREG", null, GetUser().IdMw.IdStr).Select(_ => _.IdPazienteMw).ToList();

                if (server_mode == "FORCE_START")
                {
                    // The forced file is parsed as a single FHIR XML CarePlan and becomes the only
                    // entry of the bundle.
                    string localString = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile("PCSGPC", "", true);
                    FhirXmlParser parser = new FhirXmlParser();
                    var carePlanLocal = parser.Parse<CarePlan>(localString);


                    bundle.Entry.Add(new Bundle.EntryComponent() { Resource = carePlanLocal });
                }
                else
                {
                    bundle = GetProxy().PullFromServer(((INorvatecUser)GetUser()).CodiceFiscale);
                }

                // Maps local patient ids to fiscal codes. An empty bundle leaves the map empty, so
                // the loop below does nothing, including appending.
                if (bundle != null && bundle.Entry.Count > 0)
                    localRegistry = BuildPatientCodeMap(bundle);

                Dictionary<CarePlan, List<object>> anomalies = new Dictionary<CarePlan, List<object>>();

                if (bundle != null)
                {
                    foreach (var registro in localRegistry)
                    {
                        try
                        {
                            log.Debug("localreg.IdMw " + registro.Key.IdStr);
                            var store = Dao.PCS.DataStorage.Get(registro.Key, this.GetUser().IdMw, connectionParams);

                            // An empty fiscal code in the map falls back to the one kept in
                            // DataStorage.
                            string tempFiscalCode = string.IsNullOrEmpty(registro.Value) ? store.CodiceFiscalePaziente : registro.Value;
                            log.Debug("tempFiscalCode " + tempFiscalCode);
                            // Outside DEBUG, a patient with no CarePlanID and no care plan in the
                            // bundle for its fiscal code gets one appended from the local store,
                            // so the loop below can handle it.
                            if (pcs_path != "DEBUG" && string.IsNullOrEmpty(store.CarePlanID) && bundle.Entry.FindAll(_ => _.IsCarePlan.GetValueOrDefault(false) && _.IsCarePlanTargetPatient(tempFiscalCode)).Count == 0)
                                AppendCarePlanToBundle(bundle, store, registro.Key);

                            // Recreated for each registry entry, so it only stops a second
                            // Proposal care plan for the same patient from being saved in this
                            // pass.
                            List<string> elaboratedCF = new List<string>(); //lista dei pazienti precedentemente elaborati
                            foreach (var entry in bundle.Entry.FindAll(_ => _.IsCarePlan.GetValueOrDefault(false) && _.IsCarePlanTargetPatient(tempFiscalCode)))
                            {
                                var carePlanPAI = (CarePlan)entry.Resource;
                                try
                                {
                                    log.Debug(carePlanPAI.Intent);
                                    // For a Proposal, CarePlanID takes the resource Id and then
                                    // the first identifier value when present, so the identifier
                                    // wins. For example, Id "abc" with identifier "PAI-9" gives
                                    // "PAI-9". This branch does not write the "PAI" option.
                                    if (carePlanPAI.Intent == CarePlan.CarePlanIntent.Proposal && !elaboratedCF.Contains(store.CodiceFiscalePaziente))
                                    {
                                        log.Debug("PAI SAVE " + store.CodiceFiscalePaziente);
                                        elaboratedCF.Add(store.CodiceFiscalePaziente);

                                        // p is replaced by the value StoreAppointmentContext
                                        // returns.
                                        p = StoreAppointmentContext(p, store, carePlanPAI, bundle, registro.Key.IdStr);

                                        if (!string.IsNullOrEmpty(carePlanPAI.Id))
                                        {
                                            store.CarePlanID = carePlanPAI.Id;
                                        }
                                        if ((carePlanPAI.Identifier != null) && (carePlanPAI.Identifier.Count > 0))
                                        {
                                            if (carePlanPAI.Identifier[0]?.Value != null)
                                            {
                                                store.CarePlanID = carePlanPAI.Identifier[0]?.Value;
                                            }
                                        }

                                        InsertInRegistry(store, registro.Key.IdStr);
                                        SendPatientInfo(registro.Key.IdStr, store);

                                    }

                                    // For Plan or Order, the entry is annotated with the local
                                    // patient id, the status counter and anomalies are updated,
                                    // and the resulting id is written to the "PAI" option as well.
                                    if (carePlanPAI.Intent == CarePlan.CarePlanIntent.Plan || carePlanPAI.Intent == CarePlan.CarePlanIntent.Order)
                                    {


                                        log.Debug("PAI SAVE PROPOSALüORDER " + store.CodiceFiscalePaziente);
                                        entry.AddAnnotation(registro.Key.IdStr);
                                        ps = UpdateCarePlanStatuses(ps, carePlanPAI, anomalies, bundle);

                                        // Assigned unconditionally here, so a care plan without Id
                                        // or identifier sets CarePlanID to null.
                                        store.CarePlanID = carePlanPAI.Id;
                                        if ((carePlanPAI.Identifier != null) && (carePlanPAI.Identifier.Count > 0))
                                        {
                                            if (carePlanPAI.Identifier[0]?.Value != null)
                                            {
                                                store.CarePlanID = carePlanPAI.Identifier[0]?.Value;
                                            }
                                        }
                                        dbStorage.POPT_Set(this.GetUser().IdMw.IdStr, registro.Key.IdStr, "PAI", store.CarePlanID);
                                        StoreAppointmentContext(p, store, carePlanPAI, bundle, registro.Key.IdStr);
                                        InsertInRegistry(store, registro.Key.IdStr);

                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex);
                                    log.Error(carePlanPAI.Id);
                                }
                                finally
                                {
                                    // The store is saved after every care plan, even after an
                                    // exception, so changes made before the failure persist.
                                    Dao.PCS.DataStorage.Set(registro.Key, this.GetUser().IdMw, store, connectionParams);
                                }

                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // anomalies is filled by UpdateCarePlanStatuses and is synced only when it holds
                // at least one care plan.
                if (anomalies.Count > 0)
                {
                    SyncCarePlanExchange(anomalies);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // Both counters at zero give the "PROPOSTA_STABILITA" text. Otherwise, with p=2 and
            // ps=1 for example, the message is the CAMBIAMENTI text, then "2", then the PROPOSTE
            // text, then "1".
            if (ps == 0 && p == 0)
            {
                result = MilleBridge.RisorseLinguisticheXmlUtility.findStringValue("PROPOSTA_STABILITA", "it");
            }
            else
            {
                result = MilleBridge.RisorseLinguisticheXmlUtility.findStringValue("CAMBIAMENTI", "it") + p.ToString() + MilleBridge.RisorseLinguisticheXmlUtility.findStringValue("PROPOSTE", "it") + ps.ToString();
            }

            return result;
        }

        /// <summary>
        /// Records the outcome on the store without saving it; in PaiManager the finally block
        /// saves it. An exception leaves the flag unchanged and returns false.
        /// </summary>
        public bool SendPatientInfo(string id_paziente, Dao.PCS.DataStorage store)
        {
            var result = false;
            try
            {
                result = this.GetProxy().SendPatient(id_paziente);
                store.IsPatientInfoSent = result;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Writes the id to both DataStorage and the "PAI" option, so GetPaiId returns it
        /// afterwards. Ids are trimmed first. A null id throws inside the try and is logged along
        /// with the patient id.
        /// </summary>
        public void SetPaiId(string id_paziente_mw, string id_medico_mw, string id_pai)
        {
            if (dbStorage == null)
                dbStorage = new MilleDbStorage(connectionParams);

            try
            {
                var pt1 = Beans.IdMwPatient.GetIdMw(id_paziente_mw.Trim());
                var user = Beans.IdMwPatient.GetIdMw(id_medico_mw.Trim());
                Dao.PCS.DataStorage store = Dao.PCS.DataStorage.Get(pt1, user, connectionParams);

                store.CarePlanID = id_pai;
                Dao.PCS.DataStorage.Set(pt1, user, store, connectionParams);
                dbStorage.POPT_Set(user.IdStr, pt1.IdStr, "PAI", id_pai);
            }
            catch (Exception ex)
            {
                log.Error("id_paziente_mw: " + id_paziente_mw);
                log.Error(ex);
            }
        }

        /// <summary>
        /// Same as SetPaiId, but for ContextID and the "PCSID" option.
        /// </summary>
        public void SetPcsId(string id_paziente_mw, string id_medico_mw, string id_pcs)
        {
            if (dbStorage == null)
                dbStorage = new MilleDbStorage(connectionParams);

            try
            {
                var pt1 = Beans.IdMwPatient.GetIdMw(id_paziente_mw.Trim());
                var user = Beans.IdMwPatient.GetIdMw(id_medico_mw.Trim());

                Dao.PCS.DataStorage store = Dao.PCS.DataStorage.Get(pt1, user, connectionParams);

                store.ContextID = id_pcs;
                Dao.PCS.DataStorage.Set(pt1, user, store, connectionParams);
                dbStorage.POPT_Set(user.IdStr, pt1.IdStr, "PCSID", id_pcs);
            }
            catch (Exception ex)
            {
                log.Error("id_paziente_mw: " + id_paziente_mw);
                log.Error(ex);
            }
        }

        /// <summary>
        /// IsEnlisted is set before the try, so it is saved even if the registry write fails.
        /// IsInRegistry is set only after a successful Store. The store is always saved in finally
        /// under the current user.
        /// </summary>
        public void InsertInRegistry(Dao.PCS.DataStorage store, string id_paziente)
        {
            var patientId = Beans.IdMwPatient.GetIdMw(id_paziente);
            store.IsEnlisted = true;
            try
            {
                IRegistriAdapter<Registro> registryAdapter = new RegistriAdapter(connectionParams);
                List<Registro> registries = registryAdapter.GetRegistroByCodiceRegistro("PCSREG", patientId.IdStr, null);
                // With no "PCSREG" entry for the patient, a new one is created; otherwise only the
                // note of the first existing entry is refreshed.
                if (registries.Count == 0)
                {
                    var newRegistries = new List<Registro>();
                    var registro = new Registro();
                    registro.IdPazienteMw = patientId;
                    registro.NumeroRegistro = "PCSREG";
                    registro.DataAutorizzazione = DateTime.Now;
                    registro.IdMedico = this.GetUser().IdMw;
                    registro.Note = BuildNote(store);
                    registro.Id = MilleBridge.MilleBridgeUtility.getUid6();
                    newRegistries.Add(registro);
                    registryAdapter.Store(newRegistries, false);
                    store.IsInRegistry = true;
                }
                else
                {
                    registries[0].Note = BuildNote(store);
                    var updatedRegistries = new List<Registro>();
                    updatedRegistries.Add(registries[0]);
                    registryAdapter.Store(updatedRegistries, false);
                    store.IsInRegistry = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                Dao.PCS.DataStorage.Set(patientId, this.GetUser().IdMw, store, connectionParams);
            }
        }
        #endregion

        /// <summary>
        /// Strips the "Appointment/" prefix, so "Appointment/123" becomes "Appuntamento: 123". A
        /// null AppointmentId throws, and the catch turns that into an empty note.
        /// </summary>
        private static string BuildNote(Dao.PCS.DataStorage store)
        {
            try
            {
                return "Appuntamento: " + store.AppointmentId.Replace("Appointment/", "");
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
