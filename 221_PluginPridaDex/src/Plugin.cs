/*
 * Keeps a doctor's patients in line with a remote health-record service, through a plugin the host
 * drives on a queue. CheckLicense loads the doctor's authentication and sets _enabled. Start then
 * makes one full pass over the patients loaded for the current user: SendAllPatients sends basic
 * personal data, DeleteRemovedPatients removes deceased or revoked patients, and
 * SendAllPatientsData sends clinical data for the people the service lists back. DoWork handles
 * "SyncMB" queue entries one patient at a time and writes a status code on each. Local registry
 * entries under the codes 0046, 0047 and 0037 record how far each patient has gone through these
 * steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Elvetia.Queue.Consumer;
using DAO;
using Beans;
using Utility;
using MilleBridge;
using MilleBridge.Queue;
using DAO.Millewin;
using MyHealthBook.Client;
using HealthBook;
using MyHealthBook.Web.Api.Dto;
using HealthBook.Manager.Services;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Net;
using HealthBook.Utility;
using System.Windows.Forms.VisualStyles;
using System.Linq;
using MilleBridge.Adapter.Interface;
using static log4net.Appender.RollingFileAppender;

namespace Plugin_PridaDex
{
    /// <summary>
    /// Queue plugin whose methods share the connection, the current user and the mmgAuth state, and
    /// which calls the remote service through the client built from mmgAuth. Every method that
    /// sends data returns at once when mmgAuth is null.
    /// </summary>
    public class Plugin : MainQueuePlugin
    {
       
        /// <summary>
        /// Only CheckLicense sets this, to true when the authentication has a non-empty JWT. Start
        /// and DeleteQueue_ForOldMBUser branch on it.
        /// </summary>
        private bool _enabled = false;
        /// <summary>
        /// Rebuilt from mmgAuth with a 15000 ms timeout before each batch of remote calls, so no
        /// method relies on a client left over from an earlier call.
        /// </summary>
        private IHealthBookClient client;
        /// <summary>
        /// Loaded in CheckLicense from the user's id. A null value stops SendAllPatients,
        /// DeleteRemovedPatients, SendAllPatientsData and DoWork before they make any remote call.
        /// </summary>
        private MMGAuthentication mmgAuth;
        private int timeout = 15000;
        /// <summary>
        /// Created in Start, before base.Start(). DoWork and SendAllPatientsData use it to turn a
        /// codice fiscale back into a full local patient.
        /// </summary>
        private PazienteService ps;
        private WebProxy proxy;

        //private levels "DEBUG", "INFO" , "WARN" , "ERROR"
        private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(Plugin));

        //URL di produzione

       private static string PRIDADEX_URL = "https://api.healthrecord.example/api";


        /// <summary>
        /// Returns the ctrlMain built in Init, so it is null until Init has run.
        /// </summary>
        public override UserControl MainInterface
        {
            get { return _mainInterface; }
        }

       
       
      
        /// <summary>
        /// Handles the ActionFired event of the control. UPLOAD runs the whole Start sequence again
        /// on demand: license check, patient send, deletions and clinical-data send. DOWNLOAD does
        /// nothing.
        /// </summary>
        private void c_ActionFired(object sender, ctrlMainArgs e)
        {
            switch (e.OperationType)
            {
                case PluginOperation.UPLOAD:
                    Start();
                    break;
                case PluginOperation.DOWNLOAD:
                    break;
            }
        }

        public override DBConnectionParams Connection { get; set; }
        public override Beans.ACNUser User { get; set; }



        private IPluginHost myHost;
        private int iconCounter = 0;

        public override IPluginHost Host
        {
            get { return myHost; }
            set { myHost = value; }
        }
        /// <summary>
        /// Pushes a status colour to the control. Any exception, such as a failed cast when
        /// _mainInterface is not a ctrlMain, is swallowed so that a UI problem never stops the
        /// sync.
        /// </summary>
        private void _SetVisualStatus(Color c)
        {
            try
            {
                ((ctrlMain)_mainInterface).SetStatus(c);
            }
            catch (Exception)
            {
 
            }
        }
        /// <summary>
        /// Writes a message to the control and swallows any exception, in the same way as
        /// _SetVisualStatus.
        /// </summary>
        private void _SetVisualMessage(string message)
        {
            try
            {
                ((ctrlMain)_mainInterface).write_message(message);
            }
            catch (Exception)
            {
            }
        }
        public override void Stop()
        {

            base.Stop();
        }
        /// <summary>
        /// Clears this user's "SyncMB" queue entries when the plugin is not enabled, so that
        /// entries do not pile up with nothing to consume them. It keeps the queue when the user
        /// option registro_pridadex_allineato holds true.
        /// </summary>
        private void DeleteQueue_ForOldMBUser()
        {
            if (_enabled)
            {
                return;
            }

            bool allineatoManuale = false;

            using (MilleDbStorage milleDbStorage = new MilleDbStorage(Connection))
            {
                var res = milleDbStorage.GetGenericUserOpzioni(User.IdMw.IdStr, " opzione = 'registro_pridadex_allineato' ");
                // The option value goes through Convert.ToBoolean. A value such as "True" keeps
                // the queue, while text that cannot be parsed throws here and leaves the method,
                // because this check sits outside the try block below.
                if (res.Count > 0 && Convert.ToBoolean(res[0].valore))
                {
                    allineatoManuale = true;
                }
            }

            if (allineatoManuale)
            {
                return;
            }
            using (QueueConsumerDao qdao = new QueueConsumerDao(Connection))
            {
                try
                {
                    // The empty string is passed as the second filter, and the type "SyncMB"
                    // matches the queue type that DoWork reads.
                    qdao.Delete(User.IdMw.IdEsa, "", "SyncMB");
                    return;
                }
                catch (Exception exc)
                {
                    Logger.Error(exc.StackTrace);
                    return;
                }   
            }         

          
        }
        public override void CheckDataOnDemand()
        {

        }
        /// <summary>
        /// Ignores bEnable and only asks the control to refresh itself.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            ((ctrlMain)_mainInterface).RefreshControls();

          
        }
        /// <summary>
        /// Fills the plugin name, description, author and version from the attributes of this
        /// assembly. It then builds the control and wires its ActionFired event to c_ActionFired.
        /// If anything fails, only the stack trace is logged, and MainInterface may stay null.
        /// </summary>
        protected override void Init()
        {
            try
            {
                AssemblyInfoHelper info = new AssemblyInfoHelper(typeof(Plugin));
                _name = info.Title;
                _description =  info.Description;
                _author = info.Company;
                _version =  info.AssemblyVersion;
                _mainInterface = new ctrlMain();
                ((ctrlMain)_mainInterface).ActionFired += new ctrlMain.controActionEventHandler(c_ActionFired);
              

            }
            catch (Exception exc)
            {
                Logger.Error(exc.StackTrace);
            }



        }

        

        /// <summary>
        /// Runs the full synchronization pass. The order matters: the proxy, the logger and ps are
        /// set up first, and base.Start() runs before _enabled is read. When the plugin is enabled,
        /// light patient data is sent first, then expired patients are deleted, then clinical data
        /// is sent.
        /// </summary>
        public override void Start()
        {
            
            try
            {

                string urlTest = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_urltest", null) as string;

                proxy = MillepatPorting.GetProxy(Connection);
                // The log configuration is read from logCfg/MilleHealthBook_log.xml under the
                // application base directory.
                string logFilePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "MilleHealthBook_log.xml");
                Elvetia.Log.LoggerManager.AddToLogger("MilleHealthBook", new System.IO.FileInfo(logFilePath));
                // Replaces the static Logger. Messages logged before the first Start go to the
                // logger named after the class, and messages after it go to the "MilleHealthBook"
                // logger.
                Logger = log4net.LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");
                ps = new PazienteService(Connection);
            
            
                
                base.Start();
                // When the plugin is not enabled, the queue is cleaned up and no remote work is
                // done.
                if (!_enabled)
                {
                    DeleteQueue_ForOldMBUser();
                    return;
                }
           
                Logger.Debug("Pre_start:" + DateTime.Now.ToString());
                _SetVisualStatus(Color.Lime);
                using (MilleDbStorage milleDbStorage = new MilleDbStorage(Connection))
                {
                    
                    // Only the patients of the current user are loaded. The same list goes to both
                    // send and delete, so both steps work on a single snapshot of the data.
                    var patients = milleDbStorage.LoadPatientsFromPaMedi(new List<string> { User.IdMw.IdStr });
                    SendAllPatients(patients);
                    DeleteRemovedPatients(patients);
                }
                SendAllPatientsData();
                
            }
            catch (Exception exc)
            {
                Logger.Error(exc);   
            }
        }

        /// <summary>
        /// Sends name, codice fiscale, e-mail, phone and residence for eligible patients through
        /// SetPersonLight. It then records each patient that was sent under registry code 0046,
        /// unless such an entry already exists. The work is done on a copy of the list, so the
        /// caller's list is not changed.
        /// </summary>
        private void SendAllPatients(List<MilleBridge.DBModel.pazienti_nos02> patients)
        {
            Logger.Debug($"SendAllPatients - invio silente dei pazienti per renderli disponibili all'agenda cloud (MWIN-10092)");
            if (mmgAuth == null)
            {
                return;
            }

            var patientsToSend = new List<MilleBridge.DBModel.pazienti_nos02>();
            patientsToSend.AddRange(patients);
            try
            {
                var registroAdapter = new MilleBridge.Adapter.RegistriAdapter(this.Connection);
                // "REG0037".Replace("REG", string.Empty) gives "0037". Patients who already have
                // an entry under that code are never sent again here.
                var elenco_pazienti_in_registro = registroAdapter.GetRegistroByCodiceRegistro("REG0037".Replace("REG", string.Empty), null, this.User.IdMw.IdStr).Select(res => res.IdPazienteMw).ToList();
                patientsToSend.RemoveAll(x => elenco_pazienti_in_registro.Exists(p => p.IdStr == x.codice));
              
                bool invioConIndirizzo = false;
                try
                {
                    // The address-resend mode is on only when the nation property is not "yes" and
                    // the user option mb_invio_con_indirizzo is either missing or false. Example:
                    // with no option row, invioConIndirizzo is true. After the loop the option is
                    // stored as "True", so on the next run it is read back as true and
                    // invioConIndirizzo becomes false.
                    if (DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "mb_disattiva_reinvio_con_indirizzo") != "yes")
                    {
                        using (MilleDbStorage milleDbStorage = new MilleDbStorage(Connection))
                        {
                            var res = milleDbStorage.GetGenericUserOpzioni(User.IdMw.IdStr, " opzione = 'mb_invio_con_indirizzo'");
                            if (res.Count <= 0)
                            {
                                invioConIndirizzo = true;
                            }
                            else
                            {
                                invioConIndirizzo = !Convert.ToBoolean(res[0].valore);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // When the property or the option cannot be read, the normal mode is used,
                    // which skips patients already sent.
                    invioConIndirizzo = false;
                    Logger.Error(ex);
                }
                // In the normal mode, patients already under 0046 or 0047 are skipped. In the
                // resend mode they stay in the list, so their data, address included, is sent
                // again once.
                if (!invioConIndirizzo)
                {
                    var elenco_pazienti_in_registro_light = registroAdapter.GetRegistroByCodiceRegistro("REG0046".Replace("REG", string.Empty), null, this.User.IdMw.IdStr).Select(res => res.IdPazienteMw).ToList();
                    patientsToSend.RemoveAll(x => elenco_pazienti_in_registro_light.Exists(p => p.IdStr == x.codice));

                    var elenco_pazienti_arruolamento_incompleto = registroAdapter.GetRegistroByCodiceRegistro("REG0047".Replace("REG", string.Empty), null, this.User.IdMw.IdStr).Select(res => res.IdPazienteMw).ToList();
                    patientsToSend.RemoveAll(x => elenco_pazienti_arruolamento_incompleto.Exists(p => p.IdStr == x.codice));
                }


                // Only patients whose convention maps to SSN are kept.
                patientsToSend = patientsToSend.Where(p => Utils.ConvertConvenzione(p.pa_convenzione).Equals(Convenzione.SSN)).ToList();

               
                // A patient is kept if the death date and the revocation date are both empty or
                // not yet past. Example: a death date of yesterday compares below zero against
                // DateTime.Now, so that patient is dropped here and instead matches the filter in
                // DeleteRemovedPatients.
                patientsToSend = patientsToSend.Where(p => (p.decesso == null || DateTime.Compare(p.decesso.Value, DateTime.Now) >= 0) && (p.pa_drevoca == null || DateTime.Compare((DateTime)p.pa_drevoca, DateTime.Now) >= 0)).ToList();
                // Patients without a codice fiscale are dropped, because the service uses that
                // value as the key.
                patientsToSend = patientsToSend.Where(p => !String.IsNullOrEmpty(p.codice_fiscale)).ToList();

                Logger.Debug($"SendAllPatients - saranno inviati {patientsToSend.Count} pazienti");
                client = mmgAuth.SetHealthBookClient(mmgAuth, 15000);

               
                foreach (var p in patientsToSend)
                {
                    try
                    {
                        var patientDto = new PatientDto();
                        patientDto.CodiceFiscale = p.codice_fiscale;
                        patientDto.Cognome = p.cognome;
                        patientDto.Nome = p.nome;
                        patientDto.EMail = p.email;
                        // Falls back to pa_tel when tel_cell is null or empty.
                        patientDto.Cellulare = !String.IsNullOrEmpty(p.tel_cell) ? p.tel_cell : p.pa_tel;
                        IAddress indirizzo = new Eu.Teltaza.MilleCommons.Beans.Indirizzo();
                        using (MilleDbStorage milleDbStorage = new MilleDbStorage(Connection))
                        {
                            // Comune is looked up only when a residence code or a town name is
                            // present.
                            if (!String.IsNullOrWhiteSpace(p.resid_codice) || !String.IsNullOrWhiteSpace(p.comu_resid))
                            {
                                indirizzo.Comune = MilleBridge.Adapter.AddressUtils.GetComune(p.resid_codice, p.comu_resid, milleDbStorage);
                            }
                        }

                                                    
                        indirizzo.Provincia = p.resid_pro;
                        indirizzo.Cap = p.resid_cap;

                        // Fills Via and Numero on the address from the street number and street
                        // fields.
                        MilleBridge.Adapter.AddressUtils.setCivicAndAddress(indirizzo,p.resid_civico, p.resid_indi);


                        // Sends one address of type "R", built from the street, number, town name,
                        // CAP, province and ISTAT code.
                        patientDto.Indirizzi = new List<MyHealthBook.Web.Api.Dto.Indirizzo>
                {
                    new MyHealthBook.Web.Api.Dto.Indirizzo(indirizzo.Via, indirizzo.Numero, indirizzo.Comune.Nome, indirizzo.Cap, indirizzo.Provincia, "R", indirizzo.Comune.CodiceIstat)
                };
                        // The registry entry below is written only after this call returns, so a
                        // patient whose send throws gets no 0046 entry.
                        client.SetPersonLight(mmgAuth.JwtToken, patientDto);
                        //Registro REG0046 = paziente con invio anagrafica al portale senza indirizzo
                        if (registroAdapter.GetRegistroByCodiceRegistro("REG0046".Replace("REG", string.Empty), new IdMwPatient(p.codice).IdStr, this.User.IdMw.IdStr).Count == 0)
                        {
                            var registro = new Beans.Registro()
                            {
                                IdPazienteMw = new IdMwPatient(p.codice),
                                NumeroRegistro = "REG0046".Replace("REG", string.Empty),
                                DataAutorizzazione = DateTime.Now,
                                DataAggiornamento = DateTime.Now,
                                IdMedico = User.IdMw,
                                Note = "",
                                Id = MilleBridge.MilleBridgeUtility.getUid6()                            
                        };
                            // Stores the new entry with an id from getUid6 and the current time as
                            // both authorization and update date.
                            registroAdapter.Store(new List<Beans.Registro>() { registro }, false);
                        }


                    }
                    catch (Exception exc)
                    {
                        // A failure is logged and the loop goes on, so one bad patient does not
                        // block the others.
                        Logger.Error($"SendAllPatients - Errore invio light del paziente {p.codice} : " + exc.Message);
                    }
                }
                using (MilleDbStorage milleDbStorage = new MilleDbStorage(Connection))
                {
                    // Writes the option only after a resend pass, which turns the resend mode off
                    // for later runs.
                    if (invioConIndirizzo)
                    {
                        milleDbStorage.SetUserOpzioni(this.User.IdMw.IdStr, Convert.ToString(true), "mb_invio_con_indirizzo");
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error("Plugin PridaDex - Errore invio light pazienti : " + exc.Message);
            }
        }



        /// <summary>
        /// Removes from the remote service the patients who have died or been revoked and who have
        /// only reached the light stages, codes 0046 or 0047. It also removes their local registry
        /// entries and their PridaDex record.
        /// </summary>
        private void DeleteRemovedPatients(List<MilleBridge.DBModel.pazienti_nos02> patients)
        {
            Logger.Debug($"DeleteRemovedPatients - cancellazione silente dei pazienti inviati in modalità light (arruolamento non completo (MWIN-10395))");
            if (mmgAuth == null)
            {
                return;
            }

            var patientsToSend = new List<MilleBridge.DBModel.pazienti_nos02>();
            patientsToSend.AddRange(patients);
            try
            {
                // Keeps the exact opposite of the validity filter in SendAllPatients: a death or
                // revocation date that is already past.
                patientsToSend = patientsToSend.Where(p => (p.decesso != null && DateTime.Compare(p.decesso.Value, DateTime.Now) < 0) || (p.pa_drevoca != null && DateTime.Compare((DateTime)p.pa_drevoca, DateTime.Now) < 0)).ToList();

                var registroAdapter = new MilleBridge.Adapter.RegistriAdapter(this.Connection);
                var elenco_pazienti_in_registro = registroAdapter.GetRegistroByCodiceRegistro("REG0046".Replace("REG", string.Empty), null, this.User.IdMw.IdStr).Select(res => res.IdPazienteMw).ToList();
                elenco_pazienti_in_registro.AddRange(
                    registroAdapter.GetRegistroByCodiceRegistro("REG0047".Replace("REG", string.Empty), null, this.User.IdMw.IdStr).Select(res => res.IdPazienteMw).ToList()
                );
                // Patients under code 0037 are not matched here, because only the 0046 and 0047
                // lists are merged for this check.
                patientsToSend = patientsToSend.Where(x => elenco_pazienti_in_registro.Exists(p => p.IdStr == x.codice)).ToList();

                Logger.Debug($"DeleteRemovedPatients - saranno cancellati {patientsToSend.Count} pazienti");
                client = mmgAuth.SetHealthBookClient(mmgAuth, 15000);
                foreach (var p in patientsToSend)
                {
                    try
                    {
                        // The remote delete runs first. If it throws, the local entries stay, so
                        // the same patient is picked up again on the next Start.
                        client.ZapPatient(mmgAuth.JwtToken, p.codice_fiscale);
                        DelFromMwRegistry(registroAdapter, p);
                        using (PridaDexDao pridaDexDao = new PridaDexDao(Connection))
                        {
                            pridaDexDao.Delete(User.IdMw.IdStr, p.codice);
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.Error($"Errore cancellazione del paziente {p.codice} : " + exc.Message);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error("Plugin PridaDex - Errore DeleteRemovedPatients : " + exc.Message);
            }
        }
        /// <summary>
        /// Deletes this patient's entries under codes 0046 and 0047, and skips a Delete call when a
        /// lookup finds nothing.
        /// </summary>
        private void DelFromMwRegistry(IRegistriAdapter<Beans.Registro> registroAdapter, MilleBridge.DBModel.pazienti_nos02 p)
        {
            //Registro REG0046 = paziente con invio anagrafica al portale senza indirizzo
            var registri = registroAdapter.GetRegistroByCodiceRegistro("REG0046".Replace("REG", string.Empty), p.codice, this.User.IdMw.IdStr);
            if (registri.Count > 0)
            {
                registroAdapter.Delete(registri, User.IdMw);
            }
            //Registro REG0047 = paziente con invio arruolamento incompleto
            registri = registroAdapter.GetRegistroByCodiceRegistro("REG0047".Replace("REG", string.Empty), p.codice, this.User.IdMw.IdStr);
            if (registri.Count > 0)
            {
                registroAdapter.Delete(registri, User.IdMw);
            }
        }

        /// <summary>
        /// Sends full clinical data for every person the remote service returns in its list. Each
        /// one is matched to a local patient by codice fiscale, moved from code 0047 to 0037, and
        /// given a new 0037 entry on each pass.
        /// </summary>
        private void SendAllPatientsData()
        {
            Logger.Debug($"SendAllPatientsData - invio dei dati clinici per i pazienti che hanno completato la registrazione su invito del medico (MWIN-10391)");
            if (mmgAuth == null)
            {
                return;
            }

            try
            {
                client = mmgAuth.SetHealthBookClient(mmgAuth, 15000);
                List<PatientDto4> patients = client.GetPersonList(mmgAuth.JwtToken);
                Logger.Debug($"SendAllPatientsData - saranno inviati i dati di {patients.Count} pazienti");

                foreach (var p in patients)
                {
                    try
                    {
                        var paziente = new PazientePerRegistrazione();
                        // When the codice fiscale has no local match, the lines that follow throw.
                        // The per-patient catch logs the error and moves on to the next person.
                        paziente.Paziente= ps.GetPazienteByCodiceFiscale(User.IdMw, p.CodiceFiscale);
                        PatientDto4 pridaDexDto = GenericUtility.convertPatientToPridaDex(paziente);

                        // Problems are sent only when the nation property
                        // pridadex_abilita_invio_problemi equals "yes". Any other value, including
                        // null, clears the list.
                        if (DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "pridadex_abilita_invio_problemi") != "yes")
                        {
                            pridaDexDto.Problemi.Clear();
                        }

                        // The last argument is false, which DoWork uses for active patients. It
                        // passes true only when it resends an expired patient without permissions.
                        new HealthBook.MMGCrud().setPatientWithCheckLastSend(mmgAuth, pridaDexDto, Connection, User.IdMw.IdStr, paziente.Paziente.IdMw.IdStr, false);

                        var registroAdapter = new MilleBridge.Adapter.RegistriAdapter(this.Connection);
                        //cancello registro REG0047 = paziente con invio arruolamento incompleto
                        var registri = registroAdapter.GetRegistroByCodiceRegistro("REG0047".Replace("REG", string.Empty), paziente.Paziente.IdMw.IdStr, this.User.IdMw.IdStr);
                        if (registri.Count > 0)
                        {
                            registroAdapter.Delete(registri, User.IdMw);
                        }
                        //creo registro REG0037 = paziente con dati inviati e arruolamento completo
                        var registro = new Beans.Registro()
                        {
                            IdPazienteMw = new IdMwPatient(paziente.Paziente.IdMw.IdStr),
                            NumeroRegistro = "REG0037".Replace("REG", string.Empty),
                            DataAutorizzazione = DateTime.Now,
                            DataAggiornamento = DateTime.Now,
                            IdMedico = User.IdMw,
                            Note = "",
                            Id = MilleBridge.MilleBridgeUtility.getUid6()
                        };
                        registroAdapter.Store(new List<Beans.Registro>() { registro }, false);

                    }
                    catch (Exception exc)
                    {
                        Logger.Error($"SendAllPatientsData - Errore invio dati del paziente {p.CodiceFiscale} : " + exc.Message);
                    }
                }

            }
            catch (Exception exc)
            {
                Logger.Error("Plugin PridaDex - Errore SendAllPatientsData : " + exc.Message);
            }


        }

        /// <summary>
        /// Works through the "SyncMB" queue entries of the current user. Each entry names a patient
        /// in CertificateName and ends with status S (sent or nothing to send), W, or E for a
        /// ServerErrorException. Every path calls qdao.Update, so each entry fetched gets a new
        /// status.
        /// </summary>
        protected override void DoWork()
        {
            if (mmgAuth == null)
                return;

            using (QueueConsumerDao qdao = new QueueConsumerDao(Connection))
            {
                List<IdMwUser> users = new List<IdMwUser>();
                users.Add(User.IdMw);

                // The list holding "N" and "E" uses the same status codes that this loop writes
                // back.
                var qEntries = qdao.Get(new List<string> { "SyncMB" }, new List<string> { "N", "E" }, new List<string>() { "S" }, users, null, null, null, new List<string>() { "S" });
                if (qEntries == null || qEntries.Count == 0)
                    return;

                // Read once per call. When the value is exactly "true", entries for patients who
                // are not enrolled are set to W and skipped.
                bool allineatoManual = MillepatPorting.GetOpzionePerAssociante(User.CodiceFiscale, "registro_pridadex_allineato", Connection).Equals("true");
                var pazientiAdapter = new MilleBridge.Adapter.PazienteMwAdapter(Connection);

                // Holds the CertificateName of each entry handled in the e-mail branch, so that a
                // later entry for the same patient is skipped.
                List<String> pazientiInviati = new List<String>();

                foreach (var qEntry in qEntries)
                {
                    // A skipped duplicate entry is neither updated nor given a status.
                    if (pazientiInviati.Contains(qEntry.CertificateName))
                    {
                        //IMPEDISCE L'INVIO DI DUE VOLTE LO STESSO PAZIENTE PER TUTTI I SINGOLI
                        //ASSOCIATI PER I QUALI NON E' ATTIVO IL CHECK DUBICATI
                        continue;
                    }
                    MilleBridge.DBModel.pazienti_nos02 p = null;
                    using (MilleDbStorage milleDbStorage = new MilleDbStorage(Connection))
                    {
                        if (allineatoManual && !ps.IsPazienteArruolato(new IdMwPatient(qEntry.CertificateName)))
                        {
                            qEntry.Status = "W";
                            qdao.Update(qEntry);
                            continue;
                        }
                        // The patient is used only when exactly one record matches and it has a
                        // codice fiscale. Zero matches or several matches leave p null and give
                        // the entry status W.
                        var pazientiDiMc = milleDbStorage.LoadPatientsInfoFromIdentifiers(new List<string> { qEntry.CertificateName.esa2string() });

                        if (pazientiDiMc.Count == 1 && !string.IsNullOrEmpty(pazientiDiMc[0].codice_fiscale))
                        {
                            p = pazientiDiMc[0];
                        }
                    }
                    try
                    {
                        if (p != null)
                        {
                            // Patients with no e-mail get status W and are never sent to the
                            // service.
                            if (!string.IsNullOrEmpty(p.email))
                            {
                                client = (IHealthBookClient)mmgAuth.SetHealthBookClient(mmgAuth, 15000);
                                var crud = new HealthBook.MMGCrud();

                                // Uses the same expiry test as DeleteRemovedPatients. An expired
                                // patient who exists remotely is sent back with Permessi set to
                                // null and gets status S. One who is not found remotely gets
                                // status W.
                                if ((p.decesso != null && DateTime.Compare(p.decesso.Value, DateTime.Now) < 0) || (p.pa_drevoca != null && DateTime.Compare((DateTime)p.pa_drevoca, DateTime.Now) < 0))
                                {
                                    //PAZIENTE SCADUTO => CANCELLATO SE ESISTE SU PRIDADEX
                                    MyHealthBook.Web.Api.Dto.PatientDto4 mbPatient = client.GetPatient(mmgAuth.JwtToken, p.codice_fiscale);

                                    if (mbPatient != null && (!string.IsNullOrEmpty(mbPatient.CodiceFiscale)))
                                    {
                                        // SETTO IL PAZIENTE SU PRIDADEX SENZA DATI PERMESSI
                                        mbPatient.Permessi = null;
                                        crud.setPatientWithCheckLastSend(mmgAuth, mbPatient, Connection, User.IdMw.IdStr, p.codice, true);
                                        qEntry.Status = "S";
                                    }
                                    else
                                    {
                                        qEntry.Status = "W";
                                        Logger.Debug("Paziente non censito su PridaDex. Codice Fiscale " + p.codice_fiscale);
                                    }
                                }
                                else
                                {
                                    /////PAZIENTE DA SETTARE O RI-SETTATE
                                    PatientDto4 patient = GenericUtility.convertPatientToPridaDex(new PazientePerRegistrazione() { Paziente = ps.GetPazienteByCodiceFiscale(User.IdMw, p.codice_fiscale) });

                                    // Compares the converted patient with what was last stored, so
                                    // unchanged data makes no remote call but the entry is still
                                    // marked S.
                                    if (GenericUtility.isThisPatientDataToBeSend(patient, Connection, User.IdMw.IdStr, p.codice, false, Logger))
                                    {
                                        try
                                        {
                                            crud.setPatientAndStoreData(mmgAuth, patient, Connection, User.IdMw.IdStr, p.codice, false);
                                            qEntry.Status = "S";
                                        }
                                        catch (Exception e)
                                        {
                                            // Inside this inner catch, a ServerErrorException
                                            // gives E and any other failure gives W, the same
                                            // mapping that the outer catches use.
                                            qEntry.Status = e is ServerErrorException ? "E" : "W";
                                            Logger.Error("Errore in sincronizzazione paziente dal plugin PridaDex. Codice Fiscale " + p.codice_fiscale);
                                            Logger.Error(e);
                                        }
                                    }
                                    else
                                    {
                                        Logger.Debug("setPatient: NON chiamo setPatient L dati non modificati per il paziente: " + p.codice_fiscale);
                                        qEntry.Status = "S";
                                    }
                                }

                                // Only entries that reach this point mark the patient as handled.
                                // After an earlier W caused by a missing e-mail or missing data, a
                                // later entry for the same patient is still tried.
                                pazientiInviati.Add(qEntry.CertificateName);

                                qdao.Update(qEntry);                               



                            }
                            else
                            {
                                Logger.Error("Email non presente per il paziente con codice: " + qEntry.CertificateName.esa2string());
                                qEntry.Status = "W";
                                qdao.Update(qEntry);
                            }
                        }
                        else
                        {
                            Logger.Error("Non sono state trovate dati sulla nos_02 per il paziente con  codice: " + qEntry.CertificateName.esa2string());
                            qEntry.Status = "W";
                            qdao.Update(qEntry);
                        }
                    }
                    catch (ServerErrorException exage)
                    {
                        Logger.Error("Error Sync Pridadex. " + exage.Message);
                        qEntry.Status = "E";
                        qdao.Update(qEntry);



                    }
                    catch (Exception exc)
                    {
                        Logger.Error("Errore sincronizzazione di un paziente su Pridadex. " + exc.Message);
                        qEntry.Status = "W";
                        qdao.Update(qEntry);
                    }
                }
            }

            // close_after_dispatching is not set in this class. When it is true, the host is asked
            // to close after the queue has been processed, with a message made of "CLOSE_APP|" and
            // the plugin name.
            if (close_after_dispatching)
            {
                OnSendMessage(new SendMessageArgs("CLOSE_APP|" + _name));
            }
        }

        /// <summary>
        /// Moves the tray icon through four frames. The counter value taken modulo 4, plus 1, gives
        /// 1 to 4, so counter 0 sends "syn1", 3 sends "syn4" and 4 sends "syn1" again.
        /// </summary>
        private void ChangeIconEvent(Object obj)
        {
            int nr = (iconCounter++ % 4) + 1;
            OnSendMessage(new SendMessageArgs("CHANGE_ICON|syn" + nr));
            
        }
        
        
        /// <summary>
        /// Enables the plugin only when an authentication with a non-empty JWT is found for the
        /// user's id. A null mmgAuth yields null through ?., which counts as empty. When enabled,
        /// the plugin also registers itself with the host for close handling, and when not, the
        /// control shows gray.
        /// </summary>
        protected override bool CheckLicense()
        {
            SalutePersonale salutepersonale = new SalutePersonale(Connection);
            mmgAuth = salutepersonale.GetMMGAuthenticationByAzureAccount(User.IdMw.IdStr);
            _enabled = !string.IsNullOrEmpty(mmgAuth?.JwtToken);
            if (!_enabled)
            {
                ((ctrlMain)_mainInterface).SetStatus(Color.Gray);
            }
            else
            {
                OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + _name));
            }

            return _enabled;
        }

        protected override bool InitializeEnviroment() {
            return true;
        }
        
        protected override void UnInitializeEnviroment() {        
        }
        
        /// <summary>
        /// Delegates queue housekeeping to _check_for_delete.
        /// </summary>
        protected override void CleanupData()
        {

            _check_for_delete();
        }
        /// <summary>
        /// Removes old "S" queue entries in two passes, each with its own set of flags: an age of 2
        /// in the first call and 7 in the second, as the log messages describe. An exception in
        /// either pass is logged and the rest is skipped.
        /// </summary>
        private void _check_for_delete()
        {

            using (QueueConsumerDao qdao = new QueueConsumerDao(Connection))
            {
                try
                {
                        Logger.Debug("CANCELLO S INVIATE da 2 gg");
                        qdao.Delete("S", true, false, false, 2);
                        Logger.Debug("CANCELLO S IN WARNING  ED ERRORE da 7 gg");
                        qdao.Delete("S", false, true, true, 7);
    

                   return;
                }
                catch (Exception exc)
                {
                    Logger.Error(exc.StackTrace);
                    return;
                }
                
            }
        }
    }

    
    
}
