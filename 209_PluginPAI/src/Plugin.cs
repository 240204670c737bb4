/*
 * Runs a queue plugin that sends prescription data from queue entries to CorePCS. Start picks
 * credentials and a project type from the user's project list and logs pic in, while Init reads
 * the polling interval and builds the data adapters. Most DoWork calls read pending "PAI" queue
 * entries, pass each to Send and save the changed entry; every _pcs_interval-th call runs
 * pic.PaiManager instead. Send turns a prescription's rows into a dictionary keyed by FHIR
 * resource type and procedure, wraps patient data in a FHIR Bundle and hands both to
 * pic.UpdatePAI.
 */
using PCS;
using Beans;
using Hl7.Fhir.Model;
using log4net;
using Elvetia.Queue.Consumer;
using System;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;
using Utility;
using Beans.Commons;
using PCS.Interfaces;
using MilleBridge.Queue;
using MilleBridge.Adapter;
using Eu.Teltaza.MilleCommons.Beans;
using Dao.PCS;
using DAO.Millewin;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

namespace Plugin_PAI
{
    public class Plugin : MainQueuePlugin
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Plugin));
        /// <summary>
        /// Start sets this to 2 for the "integrazione_gpc" project and to 1 otherwise. It is cast
        /// to enIntegrationType for Login, and the value 2 makes Send fill the extra prescription
        /// fields.
        /// </summary>
        private int projectType = 1;
        /// <summary>
        /// Parsed once per instance from the database connection string, then shared by every
        /// adapter and by the exchange-data lookup in Send.
        /// </summary>
        private readonly DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
        private AccertamentoPrescrAdapter accertamentoPrescrAdapter;
        private TerapiaAdapter terapiaAdapter;
        private ImpegnativaAdapter impegnativaAdapter;
        /// <summary>
        /// Number of DoWork calls between PaiManager runs. Init replaces the default 60 with a
        /// positive configured value and then doubles it.
        /// </summary>
        private int _pcs_interval = 60;
        /// <summary>
        /// Counts DoWork calls; only its remainder against _pcs_interval matters.
        /// </summary>
        private int count;
        /// <summary>
        /// Used by both the PaiManager branch of DoWork and the UpdatePAI call in Send.
        /// </summary>
        private CorePCS pic;

        public Plugin()
        {
        }

        public override void CheckDataOnDemand()
        {
        }

        /// <summary>
        /// Refreshes the main control whatever bEnable is, so _mainInterface must already hold the
        /// ctrlMain created in Init.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            ((ctrlMain)_mainInterface).RefreshControls();
        }

        protected override bool CheckLicense()
        {
            return true;
        }

        /// <summary>
        /// Deletes queue rows in two passes: one for record type "X" and one for "D", the record
        /// type Send gives entries it will not send. A failure is logged with its stack trace only.
        /// </summary>
        protected override void CleanupData()
        {
            using (QueueConsumerDao myDb = new QueueConsumerDao(Connection))
            {
                try
                {
                    myDb.Delete("X", true, true, true, 7);
                    myDb.Delete("D", false, true, false, 1);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.StackTrace);
                }
            }
        }

        protected override void DoWork()
        {
            Logger.Debug("DoWork");
            // The close request in finally uses this value, captured at the start of the call.
            bool closeit = false;
            if (close_after_dispatching)
                closeit = true;

            count++;
            // With _pcs_interval 120, calls 120, 240 and so on run PaiManager, and every other
            // call processes the queue. The close request and the status colours apply only to the
            // queue branch.
            if (count % _pcs_interval == 0)
            {
                if (pic == null)
                    return;
                string output = pic.PaiManager();
                // PaiManager output that begins with "Nessun" raises no notification; any other
                // text is shown as information.
                if (!output.StartsWith("Nessun"))
                {
                    OnNotify(new NotifyArgs(NotifyType.Information, "Plugin Piano Assistenziale Individualizzato", output));
                }
            }
            else
            {
                var mainInterface = (ctrlMain)_mainInterface;
                bool showSuccessForm = false;
                try
                {
                    // Yellow marks a queue pass in progress. Finally sets it back to lime even if
                    // reading the queue fails.
                    mainInterface.SetStatus(Color.Yellow);
                    using (QueueConsumerDao myDb = new QueueConsumerDao(Connection))
                    {
                        List<string> Types = new List<string> { "PAI" };
                        // Only entries of type "PAI" with status "N" or "E" for the logged-in user
                        // are read. Entries that Send marks "W" or "S" are therefore not picked up
                        // again, while an entry whose UpdatePAI call returned false keeps its
                        // status and is retried on a later pass.
                        List<string> Statuses = new List<string> { "N", "E" };
                        List<IdMwUser> IdMwUsers = new List<IdMwUser>() { Globals.User.IdMw };

                        List<string> fields = new List<string> { "date_ins" };

                        var entries = myDb.Get(Types, Statuses, null, IdMwUsers, null, fields, null, null);

                        Logger.Debug("Codice utente: " + Globals.User.IdMw.IdStr);
                        Logger.Debug("entries.Count " + entries.Count);

                        foreach (var item in entries)
                        {
                            try
                            {
                                // Reset for each entry, so after the loop it reflects only the
                                // last entry. With two entries where the first is sent and the
                                // second is not, no success notification appears.
                                showSuccessForm = false;

                                showSuccessForm = Send(myDb, item);

                                // Saves the status, record type, response and protocol that Send
                                // wrote onto item. This runs whether Send returned true or false.
                                myDb.Update(item);
                            }
                            catch (Exception ex1)
                            {
                                // Send catches its own exceptions, so this handler covers failures
                                // from Update and from Send's error logging. The loop then
                                // continues with the next entry.
                                OnNotify(new NotifyArgs(NotifyType.Warning, "Plugin Piano Assistenziale Individualizzato", "Errore nell'invio della prescrizione al gestore PAI."));
                                Logger.Error(ex1);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                finally
                {
                    if (showSuccessForm)
                        OnNotify(new NotifyArgs(NotifyType.Information, "Plugin Piano Assistenziale Individualizzato", "Prescrizione inviata al gestore PAI."));

                    if (closeit)
                    {
                        // Asks the host to close this application after the queue pass; the
                        // message carries the plugin name set in Init.
                        OnSendMessage(new SendMessageArgs("CLOSE_APP|" + _name));
                    }
                    mainInterface.SetStatus(Color.Lime);
                }
            }
        }

        /// <summary>
        /// Builds the request for one queue entry, calls pic.UpdatePAI and records the outcome on
        /// item. It returns true only when UpdatePAI succeeds, and it does not throw: any exception
        /// marks the entry "W" with record type "D" and stores the message as the response.
        /// </summary>
        private bool Send(QueueConsumerDao myDb, QueueEntry item)
        {
            try
            {
                string protocolCode = null;
                // Keys are "ProcedureRequest/<procedure>" or "MedicationRequest/<procedure>". Two
                // lines with the same procedure share one key, and the later line's value is
                // kept.
                var dict = new Dictionary<string, ReturningValues>(); //<resource/idplan_definition,returningvalue>
                var bundle = new Bundle();

                // IdImpegnativaMw, IdAssistitoMw, Nre, Iup and PromemoriaPDF are all read from
                // this decoded parameter set.
                Dictionary<string, QueueParameter> param = item.DataSend.DecodeParameters();

                Impegnativa imp = impegnativaAdapter.GetImpegnativaByID(param.GetParameter("IdImpegnativaMw"), param.GetParameter("IdAssistitoMw"));

                foreach (RigaImpegnativa rowImp in imp.ListaIdDettagli)
                {
                    //Creo il prescritto e lo aggiungo nel dictionary
                    ReturningValues val = new ReturningValues();
                    // Each row gets its own ReturningValues, but every row carries the same Nre
                    // and Iup values from the entry parameters.
                    val.NreCode = param.GetParameter("Nre");
                    val.IupCode = param.GetParameter("Iup");

                    // Project type 2 adds the prescription date as yyyy-MM-dd, the exemption code,
                    // the priority and the diagnostic question.
                    if (projectType == 2)
                    {
                        val.DataRicetta = imp.Data.ToString("yyyy-MM-dd");
                        val.CodEsenzione = imp.EsenzioneStampataSuRicetta;
                        // The flags are checked in the order u, d, p, b, and each match overwrites
                        // the previous one. If both marca_urg_u and marca_urg_b are "1", the
                        // priority is "B"; with no flag set, CodPriorità stays unset.
                        if (imp.Calsavio.ContainsKey("marca_urg_u") && imp.Calsavio["marca_urg_u"] == "1")
                            val.CodPriorità = "U";
                        if (imp.Calsavio.ContainsKey("marca_urg_d") && imp.Calsavio["marca_urg_d"] == "1")
                            val.CodPriorità = "D";
                        if (imp.Calsavio.ContainsKey("marca_urg_p") && imp.Calsavio["marca_urg_p"] == "1")
                            val.CodPriorità = "P";
                        if (imp.Calsavio.ContainsKey("marca_urg_b") && imp.Calsavio["marca_urg_b"] == "1")
                            val.CodPriorità = "B";
                        val.QuesitoDiagnostico = imp.QuesitoDiagnostico;
                    }
                    if (!string.IsNullOrEmpty(param.GetParameter("PromemoriaPDF")))
                        val.Base64Promemoria = param.GetParameter("PromemoriaPDF");
                    // Ambulatoriale and Specialistica rows look up the exam by row id and become
                    // ProcedureRequest keys. Farmaceutica rows look up the therapy and become
                    // MedicationRequest keys. Rows of any other type add nothing.
                    if (imp.TipoRicetta == TipoImpegnativa.Ambulatoriale || imp.TipoRicetta == TipoImpegnativa.Specialistica)
                    {
                        Accertamento acc = accertamentoPrescrAdapter.GetAccertamentoByID(rowImp.IdPrescrizione, new IdMwPatient(param.GetParameter("IdAssistitoMw")).IdStr);
                        if (!string.IsNullOrEmpty(acc.pai_procedura))
                        {
                            // Each row that has a procedure overwrites protocolCode, so the last
                            // such row decides the protocol sent for the whole bundle.
                            protocolCode = acc.pai_protocollo;
                            dict["ProcedureRequest/" + acc.pai_procedura] = val;
                        }
                    }
                    if (imp.TipoRicetta == TipoImpegnativa.Farmaceutica)
                    {
                        Terapia terapia = terapiaAdapter.GetTerapiaByID(rowImp.IdPrescrizione, new IdMwPatient(param.GetParameter("IdAssistitoMw")).IdStr);
                        if (!string.IsNullOrEmpty(terapia.pai_procedura))
                        {
                            protocolCode = terapia.pai_protocollo;
                            dict["MedicationRequest/" + terapia.pai_procedura] = val;
                        }
                    }
                }

                // An entry with no row linked to a procedure is marked "W"/"D" with
                // NOT_PAI_Prescription and returns false without calling UpdatePAI.
                if (dict.Count == 0)
                {
                    item.Status = "W";
                    item.RecordType = "D";
                    item.Response = "NOT_PAI_Prescription";
                    return false;
                }
                /*Recupero dalla cassetta dello specialista alcuni dati extra*/
                var myInteractionFile = DataStorage.GetMillewinExchangeData(IdMwPatient.GetIdMw(item.CertificateName), Globals.User.IdMw, _connectionParams);

                /*Aggiungo il paziente come risorsa all'annotation del bundle */
                bundle.AddAnnotation(myInteractionFile);
                // The patient is identified by the entry's CertificateName, which is also used
                // above to look up the exchange data.
                bundle.Entry.Add(new Bundle.EntryComponent { Resource = new Hl7.Fhir.Model.Patient { Id = item.CertificateName } });
                // If UpdatePAI returns false, the entry's status is left as it was, so DoWork
                // saves it unchanged and it matches the next query again.
                if (pic.UpdatePAI(protocolCode, dict, bundle))
                {
                    item.Status = "S";
                    item.Response = "OK";
                    item.Protocol = protocolCode;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                item.Status = "W";
                item.RecordType = "D";
                item.Response = ex.Message;
                Logger.Error(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the plugin's name, description, author and version from assembly attributes,
        /// creates the main control and prepares the adapters. An exception is logged and leaves
        /// the later steps undone.
        /// </summary>
        protected override void Init()
        {
            try
            {
                var assemblyInfo = new AssemblyInfoHelper(typeof(Plugin));
                _name = assemblyInfo.Title;
                _description = assemblyInfo.Description;
                _author = assemblyInfo.Company;
                _version = assemblyInfo.AssemblyVersion;
                _mainInterface = new ctrlMain();

                // An empty, non-numeric or non-positive value keeps the default of 60.
                string sInterval = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PCS_TIMER_INTERVAL_MINUTE", "");
                if (!string.IsNullOrEmpty(sInterval))
                {
                    int seconds;
                    if (int.TryParse(sInterval, out seconds) && seconds > 0)
                    {
                        _pcs_interval = seconds;
                    }
                }

                // Doubling applies in every case: a setting of 30 gives 60, and no setting gives
                // 120.
                _pcs_interval *= 2;

                accertamentoPrescrAdapter = new AccertamentoPrescrAdapter(_connectionParams);
                terapiaAdapter = new TerapiaAdapter(_connectionParams);
                impegnativaAdapter = new ImpegnativaAdapter(_connectionParams);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the base start first, then chooses credentials from the user's project list and
        /// logs pic in.
        /// </summary>
        public override void Start()
        {
            base.Start();

            try
            {
                string certificateName = Globals.User.CodiceFiscale;
                string username = "";
                string password = "";
                List<string> projects = Elvetia.Millewin.Contract.Globals.Millewin.GetListaProgetti(certificateName);
                IUser userPerson = GetUser(User.IdMw.IdStr);

                // "integrazione_gpc" is checked first, so it wins when the user has both projects.
                // It uses the credentials stored on the user record and project type 2.
                if (projects.Contains("integrazione_gpc"))
                {
                    username = userPerson.RrsnetUsername;
                    password = userPerson.RrsnetPassword;
                    projectType = 2;
                }
                else if (projects.Contains("integrazione_take_care"))
                {
                    X509Certificate2 certificate = default(X509Certificate2);
                    // Credentials are fetched under the key "takecare" here and under "PCS" in the
                    // fallback branch; both branches use project type 1.
                    Credenziali cred = EncryptedCredentialsWrapper.GetCredenziali("takecare", false, Elvetia.Millewin.Contract.Globals.Millewin.User.CodiceFiscale, Elvetia.Millewin.Contract.Globals.Millewin.User, out certificate, "_uid", true);
                    username = cred.Username;
                    password = cred.Password;
                    projectType = 1;
                }
                else
                {
                    X509Certificate2 certificate = default(X509Certificate2);
                    Credenziali cred = EncryptedCredentialsWrapper.GetCredenziali("PCS", false, Elvetia.Millewin.Contract.Globals.Millewin.User.CodiceFiscale, Elvetia.Millewin.Contract.Globals.Millewin.User, out certificate, "_uid", true);
                    username = cred.Username;
                    password = cred.Password;

                    projectType = 1;
                }

                // If an exception fires before this line, pic stays null and later polling passes
                // are skipped.
                pic = new CorePCS();
                // The projectType chosen above is passed to Login here and is also the value Send
                // checks later.
                pic.Login(username, password, userPerson.IdMw.IdStr, (enIntegrationType)projectType);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Any exception from the lookup is discarded and null is returned.
        /// </summary>
        private IUser GetUser(string userId)
        {
            UserAdapter adapter = new UserAdapter(_connectionParams);
            try
            {
                return adapter.GetUserFromId(userId);
            }
            catch (Exception)
            {
            }

            return null;
        }


        /// <summary>
        /// Both environment hooks do nothing, and setup always reports success.
        /// </summary>
        protected override bool InitializeEnviroment()
        {
            return true;
        }

        protected override void UnInitializeEnviroment()
        {
        }
    }
}
