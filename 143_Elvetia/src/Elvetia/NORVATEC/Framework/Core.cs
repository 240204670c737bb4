/*
 * Core is an abstract base that writes prescription queue rows to a back-end database through
 * AdoQueueDao and hands them to a project gate from ProjectsFactory, returning PrescriptionSummary
 * reminders built from the stored rows. Init must run first, because it sets _dataManager,
 * _backEnd and the shared _glbParams bag that each gate receives by reference. PrescriptionPushExt
 * builds and saves a new row, then may route it through SendSelectedPrescriptionsMgr,
 * InviaPrescrizioniSelezionate and SendPrescription. _DoWork either sends each row or builds its
 * reminder locally. LockedPrescriptions is shared across these calls and keeps the same
 * prescription id from being sent twice at once.
 */
using log4net.Appender;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using Elvetia.NORVATEC.Contract;
using Utility;
using Elvetia.NORVATEC.Gate;
using Elvetia.NORVATEC.BusinessLogic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using DAO.Millewin;
using System.Xml.XPath;
using System.Xml;
using log4net;
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge.Queue;
using static Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods;
using static Eu.Teltaza.MilleCommons.Beans.PrescriptionStatusExtensionMethods;
using DbConnectionParams = Elvetia.NORVATEC.Contract.DbConnectionParams;

namespace Elvetia.NORVATEC.Framework
{
    public abstract class Core
    {
        /// <summary>
        /// Shared by all instances; each Init call reconfigures log4net from logCfg/GStudio_log.xml
        /// under the application base directory.
        /// </summary>
        protected static ILog logger = LogManager.GetLogger(typeof(Core));
        protected const int maxThreads = 20;
        /// <summary>
        /// Shared parameter bag passed by ref to every gate SendPrescription call. Init adds
        /// "datamanager", "backEnd" and, for DAOWeb.dll, professional entries;
        /// SendSelectedPrescriptionsMgr adds a row list only for the length of a send.
        /// </summary>
        protected GateParameters _glbParams = new GateParameters();
        protected string _password = string.Empty;
        protected string _role = string.Empty;
        protected BackgroundWorker[] threadArray = new BackgroundWorker[Core.maxThreads];
        protected string _username = string.Empty;
        /// <summary>
        /// Concurrent set of prescription ids being sent; the byte value carries nothing and is
        /// always 0. SendPrescription skips any row whose id TryAdd finds already present. Ids are
        /// removed by _DoWork, by PrescriptionPushExt after a send that returned summaries, and by
        /// SendPrescription for SAASPE rows before they are re-added.
        /// </summary>
        public ConcurrentDictionary<String, byte> LockedPrescriptions = new ConcurrentDictionary<string, byte>();

        /// <summary>
        ///     Parametri di connessione al DB Back-End
        /// </summary>
        protected BackEndConnectionsParams _backEnd;

        /// <summary>
        ///     Data manager del MilleWin - BusinessLogic
        /// </summary>
        protected MillewinDataManager _dataManager;

        /// <summary>
        ///     Flag di avvio di un nuovo ciclo
        /// </summary>
        protected bool _inizioCiclo = false;

        /// <summary>
        ///     Proprietà pubblica per i parametri di connessione al DB Back-End
        /// </summary>
        public BackEndConnectionsParams BackEnd
        {
            get { return _backEnd; }
        }

        /// <summary>
        ///     Proprietà pubblica per il DataManager di MilleWin
        /// </summary>
        public MillewinDataManager DataManager
        {
            get { return _dataManager; }
        }

        /// <summary>
        ///     Gestione del risultato di una prescrizione, conserva la riga della prescrizione e il promemoria elaborato
        /// </summary>
        public class BwResult
        {
            public PrescriptionSummary promemoria { get; set; }
            public QueueRow row { get; set; }
        }

        /// <summary>
        ///     Processa le righe elencate in ingresso, restituendo la lista dei risultati
        /// </summary>
        /// <param name="rows">lista righe da processare</param>
        /// <returns>lista risultati</returns>
        public List<BwResult> _DoWork(List<QueueRow> rows)
        {
            // Holds only rows that produced a summary; a row that throws is logged and left out,
            // and the loop goes on with the next row.
            List<BwResult> rsl = new List<BwResult>();

            foreach (QueueRow r in rows)
            {
                var result = new BwResult();

                try
                {
                    Dictionary<string, QueueParameter> dParams = r.DataExt.DecodeParameters();

                    // Se l'utente non è MINMG, oppure è MINMG con la stampa diretta impostata, la prescrizione viene inviata al progetto;
                    // altrimenti il promemoria viene prodotto senza interagire col progetto
                    PrescriptionSummary promemoria = null;
                    if (!_dataManager.Base.User.Tipo.Equals(TipoUtente.MINMG) || _dataManager.Base.User.Tipo.Equals(TipoUtente.MINMG) && dParams["stampaDiretta"].Value.ToLower() == "true")
                    {
                        List<QueueRow> prescriptions = new List<QueueRow>();

                        prescriptions.Add(r);

                        // Sends a one-element list. The result is empty when the gate does not
                        // start, the id is already locked, or the send fails; promemoria then
                        // stays null and the row is not added.
                        List<PrescriptionSummary> promemoriaList = SendPrescription(prescriptions);

                        if (promemoriaList.Count > 0)
                        {
                            promemoria = promemoriaList[0];
                        }
                    }
                    else
                    {
                        // For a SAASPE row still RECEIVED or SENT, the helper deletes the stored
                        // row and returns a SENDING summary; in every other case it returns null.
                        promemoria = this._check_for_many_prescriptions_with_same_idMT(r, r.PatientId);

                        if (promemoria == null)
                        {
                            // Fallback reminder built from the row as it is, with the service read
                            // from its "Servizio" parameter.
                            promemoria = StaticApi.CreateRemainderFromQueueRow(r, StaticApi.GetApplicationService(dParams.GetParameter("Servizio")));
                        }
                    }

                    if (promemoria != null)
                    {
                        result.promemoria = promemoria;
                        // Setting row here also decides the unlock in the finally block below.
                        result.row = r;

                        rsl.Add(result);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message, ex.InnerException);
                }
                finally
                {
                    // result.row is set only when a summary was produced, so only those rows reach
                    // the unlock step.
                    if (result.row != null)
                    {
                        // A row whose status is SENDING keeps its id in LockedPrescriptions.
                        if (result.row.Status != PrescriptionStatus.SENDING)
                        {
                            byte o;
                            // The removed value is discarded; TryRemove does nothing when the id
                            // is absent.
                            LockedPrescriptions.TryRemove(result.row.PrescriptionId, out o);
                        }
                    }
                }
            }

            return rsl;
        }

        /// <summary>
        ///     Handler dell'evento PrescriptionStoreIupNre,
        ///     Aggiornamento del db con Iup e Nre ricevuti dal progetto
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="idImpegnativa"></param>
        /// <param name="iup"></param>
        /// <param name="nre"></param>
        public void gate_PrescriptionStoreIupNre(string idPaziente, string idImpegnativa, string iup, string nre)
        {
            // Subscribed to each gate in SendPrescription; forwards the IUP and NRE the gate
            // reports to MilleWin through the current data manager.
            StaticApi.PushIupMW(idPaziente, idImpegnativa, iup, nre, _dataManager);
        }

        /// <summary>
        /// Overload that also takes the titolare; for DAOWeb.dll it registers both professionals.
        /// Any exception is logged and swallowed, so fields set before the failure stay set and the
        /// later ones keep their defaults.
        /// </summary>
        public void Init(
          string role,
          string milleUserName,
          string millePassword,
          Elvetia.NORVATEC.Contract.BackEndConnectionsParams backEnd,
          IUser user,
          IUser titolare,
          string daoAssemblyName)
        {
          try 
          {
            logger.Info("NORVATEC Core Init");
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "GStudio_log.xml")));
            this._role = role;
            this._username = milleUserName;
            this._password = millePassword;

            // With a user object the data manager is built from that user, the DAO assembly name
            // and a clone of the connection parameters; without one it is built from username and
            // password, and daoAssemblyName is not passed.
            if (user != null)
            {
              this._dataManager = new Elvetia.NORVATEC.BusinessLogic.MillewinDataManager(user, daoAssemblyName, backEnd.CloneToDbConnectionParams());
            }
            else
            {
              this._dataManager = new Elvetia.NORVATEC.BusinessLogic.MillewinDataManager(milleUserName, millePassword, backEnd.CloneToDbConnectionParams());
            }
            _glbParams.Parameter.Add("datamanager", _dataManager.Base);
            _glbParams.Parameter.Add("backEnd", backEnd);
                        
            //Se è un progetto farmacia web aggiungo al gate del progetto il professionista e il titolare 
            if(daoAssemblyName == "DAOWeb.dll")
            {
              // Each professional is stored twice, keyed by MilleWin id and by codice fiscale, so
              // either can be used for lookup; for IdEsa "123" the first key is
              // "professionista_by_id_mw_123". The user is cast to INorvatecUser to read the
              // codice fiscale.
              _glbParams.Parameter.Add("professionista_by_id_mw_" + user.IdMw.IdEsa, user);
              _glbParams.Parameter.Add("professionista_by_cf_" + ((INorvatecUser)user).CodiceFiscale, user);
              // The titolare is added only when its IdEsa differs from the user's, so the same
              // keys are not added twice.
              if(!titolare.IdMw.IdEsa.Equals(user.IdMw.IdEsa))
              {
                _glbParams.Parameter.Add("professionista_by_id_mw_" + titolare.IdMw.IdEsa, titolare);
                _glbParams.Parameter.Add("professionista_by_cf_" + ((INorvatecUser)titolare).CodiceFiscale, titolare);
              }
            }
            this._backEnd = backEnd;

            // Global flag taken from preferences; PrescriptionPushExt later overwrites it with its
            // own stampaDiretta argument.
            GlobalsNorvatec.StampaDiretta = NorvatecPreferences.Current.StampaDiretta;
          }
          catch (Exception ex)
          {
            logger.Error(ex);
          }
        }

         /// <summary>
         /// Same steps as the other Init, but for DAOWeb.dll only the user is registered.
         /// </summary>
         public void Init(
            string role,
            string milleUserName,
            string millePassword,
            BackEndConnectionsParams backEnd,
            IUser user,
            string daoAssemblyName)
        {
            try
            {
                logger.Info("NORVATEC Core Init");
                log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "GStudio_log.xml")));
                this._role = role;
                this._username = milleUserName;
                this._password = millePassword;

                if (user != null)
                {
                    this._dataManager = new MillewinDataManager(user, daoAssemblyName, backEnd.CloneToDbConnectionParams());
                }
                else
                {
                    this._dataManager = new MillewinDataManager(milleUserName, millePassword, backEnd.CloneToDbConnectionParams());
                }
                _glbParams.Parameter.Add("datamanager", _dataManager.Base);
                _glbParams.Parameter.Add("backEnd", backEnd);

                //Se è un progetto farmacia web aggiungo al gate del progetto il professionista
                if (daoAssemblyName == "DAOWeb.dll")
                {
                    _glbParams.Parameter.Add("professionista_by_id_mw_" + user.IdMw.IdEsa, user);
                    _glbParams.Parameter.Add("professionista_by_cf_" + ((INorvatecUser)user).CodiceFiscale, user);
                }
                this._backEnd = backEnd;

                GlobalsNorvatec.StampaDiretta = NorvatecPreferences.Current.StampaDiretta;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        ///     Invio delle prescrizioni DA INVIARE
        /// </summary>
        public List<PrescriptionSummary> InviaPrescrizioniSelezionate(List<QueueRow> listaRicette)
        {
            // Returns an empty list for an empty input or when sending throws.
            List<PrescriptionSummary> ric = new List<PrescriptionSummary>();

            try
            {
                if (listaRicette.Count > 0)
                {
                    ric.AddRange(SendPrescription(listaRicette));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return ric;
        }

        /// <summary>
        ///     Invia una prescrizione ad un mmg usando i nuovi progetti
        /// </summary>
        public List<PrescriptionSummary> PrescriptionPushExt(
          string qDataExt,
          string qDataInt,
          IdMwUser senderId,
          string patientId,
          string prescriptionId,
          string qDataPrint,
          IdMwUser receiverId,
          string project,
          string dataSetVersion = "1.0",
          string iup = "",
          bool noCheck = false,
          bool stampaDiretta = true,
          bool mustPrint = true)
        {
            string PrintedBySenderMessage = string.Empty;
            string PrintNote = string.Empty;
            bool PrintedBySender = false;

            List<PrescriptionSummary> rslt = new List<PrescriptionSummary>();
 
            try
            {
                // Sets the process-wide flag from the argument before anything else, so code
                // running after this call sees the new value.
                GlobalsNorvatec.StampaDiretta = stampaDiretta;

                //Aggiorno iup se necessario
                if (!string.IsNullOrEmpty(iup))
                {
                    // With an IUP, the print buffer gets the IUP through
                    // MilleUtils.SetIupPrintBuffer and is then passed through
                    // MwPrint.GetPrintStreamValue. The ID_IMP_SIST_MW token in DataExt is replaced
                    // with the IUP.
                    qDataPrint = Eu.Teltaza.MilleCommons.Utility.MilleUtils.SetIupPrintBuffer(iup, qDataPrint);
                    qDataPrint = MwPrint.GetPrintStreamValue(qDataPrint);

                    qDataExt = qDataExt.Replace("ID_IMP_SIST_MW", iup);
                }

                //Gestione stampa diretta alla push da medico che prescrive
                if (!senderId.IdEsa.Equals(receiverId.IdEsa) & stampaDiretta && !project.Equals("DEMAT"))
                {
                    PrintedBySenderMessage += "STAMPATA SU POSTAZIONE COLLABORATORE";
                    PrintedBySender = true;
                }

                logger.Debug("PUSH Write, idRow :" + PrintNote);

                // Each push creates a row with a new GUID Id. Status is RECEIVED when sender and
                // receiver share the same IdEsa (the physician's own prescription) and SENT
                // otherwise; both timestamps are set to now.
                QueueRow row = new QueueRow()
                {
                    Id = Guid.NewGuid().ToString(),
                    DataExt = qDataExt,
                    DataInt = qDataInt,
                    PatientId = patientId,
                    PrescriptionId = prescriptionId,
                    ReceiverId = receiverId.IdStr,
                    SenderId = senderId.IdStr,
                    Status = senderId.IdEsa == receiverId.IdEsa ? PrescriptionStatus.RECEIVED : PrescriptionStatus.SENT,
                    DateUpd = DateTime.Now,
                    TimeLast = DateTime.Now,
                    PrintBuffer = qDataPrint,
                    DataSetVersion = dataSetVersion,
                    ProjectName = project,
                    PrintedBySender = PrintedBySender,
                };


                // "NO" when StaticApi.isFasciaC reports fascia C for the row data, otherwise "SI".
                row.ConcessoSSN = StaticApi.isFasciaC(row.DataInt, row.DataExt) ? "NO" : "SI";

                string cf = string.Empty;
                string nome_cognome = string.Empty;


                // DataInt holds base64 UTF-8 text that getTitolare parses for the holder's codice
                // fiscale and name. When it is the literal PLACE_HOLDER_SAASPE it is not decoded,
                // and both values stay empty.
                if(!"PLACE_HOLDER_SAASPE".Equals(row.DataInt))
                {
                    String p_codiceEsenzione = row.DataInt;
                    StaticApi.getTitolare(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(p_codiceEsenzione)), out cf, out nome_cognome);
                }

                row.TitolareCF = cf;
                row.TitolareNome = nome_cognome;

                //Gestione iup
                if (!string.IsNullOrEmpty(iup))
                {
                    row.Iup = iup;
                }

                // The " - " separator is used only when the sender message is present, giving e.g.
                // "STAMPATA SU POSTAZIONE COLLABORATORE - PRONTA PER INVIO AL PROGETTO X";
                // otherwise the note is just the second part.
                string separator = string.Empty;

                if (!string.IsNullOrEmpty(PrintedBySenderMessage))
                {
                    row.Note = PrintedBySenderMessage;
                    separator = " - ";
                }

                Dictionary<string, QueueParameter> dParams = qDataExt.DecodeParameters();

                // For DEMAT the note names the "Progetto" parameter from DataExt rather than the
                // row's project name.
                if (row.ProjectName.Equals("DEMAT"))
                {
                    string p_projectName = dParams.GetParameter("Progetto");
                    row.Note += separator + "PRONTA PER INVIO AL PROGETTO DEMAT " + p_projectName;
                }
                else
                {
                    row.Note += separator + "PRONTA PER INVIO AL PROGETTO " + row.ProjectName;
                }

                using (AdoQueueDao dao = new AdoQueueDao(this._backEnd.CloneToDbConnectionParams()))
                {
                    // When the row need not be printed here it goes to the studio. A SAASPE row is
                    // looked up in the database by prescription id and patient, so a copy not yet
                    // handed to the project can be deleted instead.
                    if (!mustPrint)
                    {
                        row.Info = "La prescrizione verrà inviata allo studio";
                        if(dParams.ContainsKey("Servizio") && dParams["Servizio"].Value == "SAASPE")
                        {
                            logger.Debug("Deleting presciption " + row.PrescriptionId + " from a physician not enabled to clod service");

                            var prescriptionIds = new List<String>();
                            prescriptionIds.Add(row.PrescriptionId);
                            
                            var prescriptionsInDb = dao.FindAllQueueRow(prescriptionIds, patientId);

                            // Logs any count other than one and continues with the first match.
                            if (prescriptionsInDb.Count != 1)
                            {
                                logger.Warn("Too many prescription for the same id " + prescriptionsInDb.Count );
                            }

                            // Only a row still RECEIVED or SENT, not yet sent to the project, is
                            // deleted. A DELETED summary for it is returned at once.
                            if (prescriptionsInDb[0].Status == PrescriptionStatus.RECEIVED
                                || prescriptionsInDb[0].Status == PrescriptionStatus.SENT)
                            {
                                logger.Debug("Prescription not already sended to project can be deleted");

                                dao.Delete(prescriptionsInDb[0].PrescriptionId, prescriptionsInDb[0].PatientId, prescriptionsInDb[0].Note);

                                PrescriptionSummary reminder = new PrescriptionSummary();
                                reminder.Status = (int)PrescriptionStatus.DELETED;
                                reminder.Descrizione = "Cancellata da millewin";
                                reminder.StatusDescr = PrescriptionStatus.DELETED.Decode();
                                reminder.Id = prescriptionsInDb[0].Id;
                                reminder.DatasetVersion = prescriptionsInDb[0].DataSetVersion;
                                reminder.IdPaziente = prescriptionsInDb[0].PatientId;
                                reminder.CodiceIdentificativo = prescriptionsInDb[0].PrescriptionId;
                                rslt.Add(reminder);
                                // The early return skips the Push below, so the new row is never
                                // stored.
                                return rslt;
                            }
                            logger.Debug("Prescription must be managed into physician's office");
                        }
                    }

                    // The row returned by Push replaces the local one and is used by every later
                    // step.
                    row = dao.Push(row);
                }

                logger.Info("Prescrizione: '" + prescriptionId + "' salvata con successo nel db " + _backEnd.HostName + "." + _backEnd.DataBaseName);

                // While _inizioCiclo is set, the row is saved but no summary is produced, so the
                // method returns an empty list.
                if (!_inizioCiclo)
                {
                    if (mustPrint)
                    {
                        // The row goes through the gate at once. Its id is removed from
                        // LockedPrescriptions only when the send returned at least one summary.
                        rslt = SendSelectedPrescriptionsMgr(row);

                        if (rslt.Count > 0)
                        {
                            byte o;
                            LockedPrescriptions.TryRemove(row.PrescriptionId, out o);
                        }
                    }
                    else
                    {
                        // The row is not printed here: the reminder is built from the stored row
                        // without contacting the gate.
                        PrescriptionSummary reminder = StaticApi.CreateRemainderFromQueueRow(row, StaticApi.GetApplicationService(dParams.GetParameter("Servizio")));
                        rslt.Add(reminder);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and whatever rslt holds at that point is returned.
                logger.Error("PrescriptionPushExt Error", ex);
            }
            

            return rslt;
        }

        /// <summary>
        /// Wraps the row in a one-element list and returns the first summary of the list overload.
        /// </summary>
        public PrescriptionSummary SendPrescription(QueueRow prescriptionRow)
        {
            List<QueueRow> list = new List<QueueRow>
            {
                prescriptionRow
            };

            return this.SendPrescription(list)[0];
        }

        /// <summary>
        /// Sends every row through a single gate chosen by the first row's project. For each row it
        /// may mark and lock it, set the cupsolve parameters, push the IUP and send it. It then
        /// re-reads the row from the database and builds its reminder. Returns only the reminders
        /// built before any exception.
        /// </summary>
        public List<PrescriptionSummary> SendPrescription(List<QueueRow> presList)
        {
          List<PrescriptionSummary> promemoriaList = new List<PrescriptionSummary>();
          QueueRow prescriptionRow = null;

          if (presList.Count == 0)
          {
              return promemoriaList;
          }

          // Rows are assumed to share one project; later rows' ProjectName values are not checked.
          string projectName = presList[0].ProjectName;


          logger.Debug("Avvio ciclo prescrittivo PRE LOCK " + projectName);

          try
          {
              using (IGate ag = ProjectsFactory.GetProject(projectName))
              {
                  // The handler lives as long as the gate, which the using block disposes.
                  ag.PrescriptionStoreIupNre += new PrescriptionStoreIupNreEventHandler(this.gate_PrescriptionStoreIupNre);

                  // If Start returns false nothing is sent and the empty list is returned.
                  if (ag.Start())
                  {
                      logger.Info("Avvio ciclo prescrittivo " + projectName);

                      int pCount = 1;

                        foreach (QueueRow row in presList)
                        {
                            Dictionary<string, QueueParameter> dParams = row.DataExt.DecodeParameters();
                            ApplicationService s = StaticApi.GetApplicationService(dParams.GetParameter("Servizio"));


                            //Se il parametro del servizio non esiste presume millelight
                            string deprecated_servizio = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "Demat_Millelight", null);
                            bool isMillelight;
                            if (deprecated_servizio == null)
                            {
                                isMillelight = true;
                            }
                            else
                            {
                                isMillelight = !deprecated_servizio.StringToLogic();
                            }



                            // For Millelight MG rows the status is re-read from the database. An
                            // ERRORE_BLOCCANTE row is skipped with no summary. Other rows get a
                            // "locked_per_avvio_ciclo_prescrittivo" timestamp written to DataExt,
                            // and only that column is updated.
                            if (isMillelight && s == ApplicationService.MG)
                            {
                                using (AdoQueueDao dao = new AdoQueueDao(this._backEnd.CloneToDbConnectionParams()))
                                {
                                    if (dao.GetPrescriptionStatus(row.Id) == PrescriptionStatus.ERRORE_BLOCCANTE)
                                    {
                                        continue;
                                    }

                                    dParams.AddParameter("locked_per_avvio_ciclo_prescrittivo", DateTime.Now.ToString());

                                    row.DataExt = dParams.EncodeParameters();
                                    row.DateUpd = DateTime.Now;

                                    dao.Update(row, "DataExt");
                                }
                            }


                            // A SAASPE row drops any existing lock so that the TryAdd below
                            // succeeds when it is sent again.
                            if (s == ApplicationService.SAASPE && LockedPrescriptions.ContainsKey(row.PrescriptionId))
                            {
                                byte o;
                                LockedPrescriptions.TryRemove(row.PrescriptionId, out o);
                            }


                            // TryAdd fails when the id is already locked by another send; the row
                            // is then logged and skipped with no summary.
                            if ( !LockedPrescriptions.TryAdd(row.PrescriptionId, 0) )
                            {
                                logger.Error(String.Format("Locked prescription, SKIPPED - id: {0}, nre: {1}, patient id: {2}", row.PrescriptionId, row.Nre, row.PatientId));
                                logger.Error(String.Format("Locked prescription, SKIPPED - stack:/r/n{0}", System.Environment.StackTrace));
                            }
                            else
                            {
                                //impostazione dei parametri cupsolve
                                if (this._dataManager.Base.Dparameters != null && this._dataManager.Base.Dparameters.ContainsKey("lockCredenziali"))
                                {
                                    dParams.AddParameter(this._dataManager.Base.Dparameters["lockCredenziali"].Value, "_BLOCKED");
                                    dParams["lockCredenziali"] = this._dataManager.Base.Dparameters["lockCredenziali"];
                                }

                                this._dataManager.Base.Dparameters = dParams;

                                // For MG the IUP is pushed to MilleWin, with an empty NRE, when
                                // the user is MINMG or the row was sent to the sender itself, and
                                // the row has an IUP.
                                if (s == ApplicationService.MG)
                                {
                                    if (this._dataManager.Base.User.Tipo == TipoUtente.MINMG || row.ReceiverId == row.SenderId)
                                    {
                                        if (!string.IsNullOrEmpty(row.Iup))
                                        {
                                            StaticApi.PushIupMW(row.PatientId, row.PrescriptionId, row.Iup, "", this._dataManager);
                                        }
                                    }
                                }

                                // && binds tighter than ||, so RECEIVED and SENT rows are always
                                // sent, while ERRORE_RIPRISTINABILE rows are sent only with a
                                // non-empty NRE. Rows in any other status are not sent but still
                                // get a summary.
                                if (row.Status == PrescriptionStatus.RECEIVED || row.Status == PrescriptionStatus.SENT || row.Status == PrescriptionStatus.ERRORE_RIPRISTINABILE && !string.IsNullOrEmpty(row.Nre))
                                {
                                    // _glbParams is passed by reference, so the gate's changes to
                                    // it persist for later rows and later calls.
                                    ag.SendPrescription(row, ref _glbParams, false);
                                }

                                using (AdoQueueDao dao = new AdoQueueDao(_backEnd.CloneToDbConnectionParams()))
                                {
                                    // The row is re-read by Id so the summary reflects whatever
                                    // the gate wrote to the database.
                                    prescriptionRow = dao.FindById(row.Id);
                                }

                                Dictionary<string, QueueParameter> dParamsAfter = prescriptionRow.DataExt.DecodeParameters();

                                PrescriptionSummary promemoria = StaticApi.CreateRemainderFromQueueRow(prescriptionRow, s);
                                promemoriaList.Add(promemoria);

                                pCount++;
                            }
                        }

                        // Stop is reached only when no exception occurs; otherwise the using block
                        // still disposes the gate.
                        ag.Stop();

                        logger.Info("Fine ciclo prescrittivo " + projectName);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop; the summaries collected so far are returned.
                logger.Error(ex);
            }
            return promemoriaList;
        }

        /// <summary>
        /// Processa l'elenco dei promemoria 'sospesi'
        /// </summary>
        public List<PrescriptionSummary> SendSelectedPrescriptionsMgr(QueueRow prescription_row)
        {
            // Single-row wrapper around the list overload.
            List<QueueRow> prescriptions = new List<QueueRow>();

            prescriptions.Add(prescription_row);

            return this.SendSelectedPrescriptionsMgr(prescriptions);
        }

        /// <summary>
        /// Processa l'elenco dei promemoria 'sospesi' (ora fase sott'inteso)
        /// </summary>
        public List<PrescriptionSummary> SendSelectedPrescriptionsMgr(List<QueueRow> prescription_rows)
        {
            List<PrescriptionSummary> promemoriaList = new List<PrescriptionSummary>();
            
            try
            {
                logger.Debug(String.Format("Waiting prescriptions: {0}", prescription_rows.Count.ToString()));

                if (prescription_rows.Count > 0)
                {
                    // Puts the row list in _glbParams under "prescription_rows" plus the first
                    // row's Id (e.g. "prescription_rowsabc") for the length of the send; the
                    // finally block removes the same key.
                    string ep = "prescription_rows" + prescription_rows[0].Id;
                    this._glbParams.AddParameter(ep, prescription_rows);
                }

                // Errors inside are already caught by InviaPrescrizioniSelezionate, which then
                // returns an empty list.
                promemoriaList = InviaPrescrizioniSelezionate(prescription_rows);

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            finally
            {
                if (prescription_rows.Count > 0)
                {
                    string ep = "prescription_rows" + prescription_rows[0].Id;
                    this._glbParams.Parameter.Remove(ep);
                }
            }
            return promemoriaList;
        }
    
        /// <summary>
        /// Returns null for non-SAASPE rows. For SAASPE rows it finds the stored rows by
        /// prescription id and patient, deletes the first one if it is still RECEIVED or SENT, and
        /// returns a summary for it; otherwise it returns null.
        /// </summary>
        private PrescriptionSummary _check_for_many_prescriptions_with_same_idMT(QueueRow row, string patientId)
        {
            Dictionary<string, QueueParameter> dParams = row.DataExt.DecodeParameters();
            PrescriptionSummary p = null;

            using (AdoQueueDao dao = new AdoQueueDao(this._backEnd.CloneToDbConnectionParams()))
            {
                if (dParams.ContainsKey("Servizio") && dParams["Servizio"].Value == "SAASPE")
                {
                    logger.Debug("Deleting presciption " + row.PrescriptionId + " from a physician not enabled to clod service");

                    var prescriptionIds = new List<String>();
                    prescriptionIds.Add(row.PrescriptionId);

                    var prescriptionsInDb = dao.FindAllQueueRow(prescriptionIds, patientId);

                    if (prescriptionsInDb.Count != 1)
                    {
                        logger.Warn("Too many prescription for the same id " + prescriptionsInDb.Count);
                    }

                    if (prescriptionsInDb[0].Status == PrescriptionStatus.RECEIVED
                        || prescriptionsInDb[0].Status == PrescriptionStatus.SENT)
                    {
                        logger.Debug("Prescription not already sended to project can be deleted");
                        dao.Delete(prescriptionsInDb[0].PrescriptionId, prescriptionsInDb[0].PatientId, prescriptionsInDb[0].Note);

                        p = new PrescriptionSummary();
                        // Unlike the DELETED summary in PrescriptionPushExt, this one reports
                        // SENDING and carries no id, patient or dataset fields.
                        p.Status = (int)PrescriptionStatus.SENDING;
                        p.Descrizione = "Cancellata da millewin";
                        p.StatusDescr = PrescriptionStatus.SENDING.Decode();
                    }
                    else
                    {
                        logger.Debug("Prescription must be managed into physician's office");
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Builds a display name from the PublImpegnativa parameter, which holds base64 UTF-8 XML.
        /// Drug names are joined with " - "; otherwise an accertamento or varie name is used. Any
        /// failure yields an empty string.
        /// </summary>
        protected string GetPdfNameFromPublImpegnativa(string dataExt)
        {
            string rslt = string.Empty;

            try
            {
                Dictionary<string, QueueParameter> dParams = dataExt.DecodeParameters();

                string d = dParams.GetParameter("PublImpegnativa");

                if (!string.IsNullOrEmpty(d))
                {
                    d = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(d));

                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities.
                    doc.XmlResolver = null;

                    doc.LoadXml(d);

                    String root = doc.DocumentElement.Name;

                    if (doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci").Count > 0)
                    {
                        int drugCount = MilleUtils.GetOccurrences(doc, "//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO");

                        // XPath positions start at 1, so the loop runs from 1 to drugCount inclusive.
                        for (int i = 1; i <= drugCount; i++)
                        {
                            string value = MilleUtils.GetValue(doc, "//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO[" + i.ToString() + "]/nome_farmaco_stampato");

                            if (!string.IsNullOrEmpty(value))
                            {
                                // Cuts the printed drug name at the first marker found, trying
                                // '*', then '®', '…' and '·'. For example "ASPIRINA*500MG" gives
                                // "ASPIRINA"; a name with none of them is kept whole.
                                string[] strtmp = value.Split('*');

                                if (strtmp.Length == 1)
                                    strtmp = strtmp[0].Split('®');
                                if (strtmp.Length == 1)
                                    strtmp = strtmp[0].Split('…');
                                if (strtmp.Length == 1)
                                    strtmp = strtmp[0].Split('·');

                                // Two drugs "A*x" and "B*y" give "A - B"; empty names are left
                                // out.
                                rslt += (string.IsNullOrEmpty(rslt) ? string.Empty : " - ") + strtmp[0];
                            }
                        }
                    }
                    else if (doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti").Count > 0)
                    {
                        // Takes the value MilleUtils.GetValue returns for the accertamento name
                        // path; drugs take priority over this branch.
                        rslt = MilleUtils.GetValue(doc, "//Publ_Impegnativa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO/nome_prescrizione");
                    }
                    else if (doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie").Count > 0)
                    {
                        rslt = MilleUtils.GetValue(doc, "//Publ_Impegnativa/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA/nome_prescrizione");
                    }
                }
            }
            catch (Exception)
            {
            }

            // Angle brackets become parentheses, so "X <1>" turns into "X (1)".
            return rslt.Replace("<", "(").Replace(">", ")");
        }

    }
}
