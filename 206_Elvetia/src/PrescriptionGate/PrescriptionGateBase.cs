using System;
using System.Collections.Generic;
using System.Linq;
using Elvetia.NORVATEC.Gate;
using Elvetia.NORVATEC.Contract;
using Beans;
using MilleBridge.Queue;
using Elvetia.Millewin.Contract;
using log4net;
using Elvetia.NORVATEC.Gate.Exceptions;
using System.Diagnostics;
using System.IO;
using Elvetia.NORVATEC.Contract.Exceptions;
using Elvetia.NORVATEC.Gate.Exceptions.Commons;
using Elvetia;
using Elvetia.Log;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Beans.Commons;
using System.Linq.Expressions;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;

namespace PrescriptionGate
{
    /// <summary>
    /// Abstract base for prescription gates. It sends or prints one queue row at a time, persists
    /// the row's state, and re-queues it for secondary projects. Behaviour differs between doctor
    /// users and pharmacy users (TipoUtente.Farmacia).
    /// </summary>
    internal abstract class PrescriptionGateBase : Elvetia.NORVATEC.Gate.IGate, IDisposable
    {
        /// <summary>
        /// Standard LogAdapter
        /// </summary>
        private static ILog LOG;

        /// <summary>
        /// Utility per la stampa
        /// </summary>
        internal MwPrint Printer;

        /// <summary>
        /// Riferimento a DataManager
        /// </summary>
        private IMillewin dataManager;

        private PrescriptionStatusChangedEventHandler prescriptionStatusChanged;
        private PrescriptionStoreIupNreEventHandler prescriptionStoreIupNre;

        /// <summary>
        /// Costruttore
        /// </summary>
        protected PrescriptionGateBase()
        {
            // The logger config is read from MilleLog\gate.config under the application base
            // directory, so the file must be deployed alongside the binaries.
            string logPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MilleLog"), "gate.config");
            LoggerManager.AddToLogger("pdslogfile", new FileInfo(logPath));

            // LOG is static but is reassigned by every constructor call, so all instances share
            // the logger of the most recently built gate.
            LOG = LogManager.GetLogger("pdslogfile", typeof(PrescriptionGateBase).FullName);
        }

        /// <summary>
        /// Lock-free add/remove: retry Combine/Remove until CompareExchange confirms no other
        /// thread replaced the delegate in between. This is the same pattern a field-like event
        /// uses.
        /// </summary>
        public virtual event PrescriptionStatusChangedEventHandler PrescriptionStatusChanged
        {
            add
            {
                PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler = this.prescriptionStatusChanged;
                PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler2;
                do
                {
                    prescriptionStatusChangedEventHandler2 = prescriptionStatusChangedEventHandler;
                    PrescriptionStatusChangedEventHandler value2 = (PrescriptionStatusChangedEventHandler)Delegate.Combine(prescriptionStatusChangedEventHandler2, value);
                    // If another thread changed the field after it was read, CompareExchange
                    // returns that newer value and the loop retries against it.
                    prescriptionStatusChangedEventHandler = System.Threading.Interlocked.CompareExchange<PrescriptionStatusChangedEventHandler>(ref this.prescriptionStatusChanged, value2, prescriptionStatusChangedEventHandler2);
                }
                while ((object)prescriptionStatusChangedEventHandler != (object)prescriptionStatusChangedEventHandler2);
            }
            remove
            {
                PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler = this.prescriptionStatusChanged;
                PrescriptionStatusChangedEventHandler prescriptionStatusChangedEventHandler2;
                do
                {
                    prescriptionStatusChangedEventHandler2 = prescriptionStatusChangedEventHandler;
                    PrescriptionStatusChangedEventHandler value2 = (PrescriptionStatusChangedEventHandler)Delegate.Remove(prescriptionStatusChangedEventHandler2, value);
                    prescriptionStatusChangedEventHandler = System.Threading.Interlocked.CompareExchange<PrescriptionStatusChangedEventHandler>(ref this.prescriptionStatusChanged, value2, prescriptionStatusChangedEventHandler2);
                }
                while ((object)prescriptionStatusChangedEventHandler != (object)prescriptionStatusChangedEventHandler2);
            }
        }

        /// <summary>
        /// Same lock-free compare-and-swap accessor pattern as PrescriptionStatusChanged.
        /// </summary>
        public virtual event PrescriptionStoreIupNreEventHandler PrescriptionStoreIupNre
        {
            add
            {
                PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler = this.prescriptionStoreIupNre;
                PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler2;
                do
                {
                    prescriptionStoreIupNreEventHandler2 = prescriptionStoreIupNreEventHandler;
                    PrescriptionStoreIupNreEventHandler value2 = (PrescriptionStoreIupNreEventHandler)Delegate.Combine(prescriptionStoreIupNreEventHandler2, value);
                    prescriptionStoreIupNreEventHandler = System.Threading.Interlocked.CompareExchange<PrescriptionStoreIupNreEventHandler>(ref this.prescriptionStoreIupNre, value2, prescriptionStoreIupNreEventHandler2);
                }
                while ((object)prescriptionStoreIupNreEventHandler != (object)prescriptionStoreIupNreEventHandler2);
            }
            remove
            {
                PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler = this.prescriptionStoreIupNre;
                PrescriptionStoreIupNreEventHandler prescriptionStoreIupNreEventHandler2;
                do
                {
                    prescriptionStoreIupNreEventHandler2 = prescriptionStoreIupNreEventHandler;
                    PrescriptionStoreIupNreEventHandler value2 = (PrescriptionStoreIupNreEventHandler)Delegate.Remove(prescriptionStoreIupNreEventHandler2, value);
                    prescriptionStoreIupNreEventHandler = System.Threading.Interlocked.CompareExchange<PrescriptionStoreIupNreEventHandler>(ref this.prescriptionStoreIupNre, value2, prescriptionStoreIupNreEventHandler2);
                }
                while ((object)prescriptionStoreIupNreEventHandler != (object)prescriptionStoreIupNreEventHandler2);
            }
        }

        /// <summary>
        /// Metodo per l'invio/stampa di una ricetta 
        /// </summary>
        /// <param name="prescription">Ricetta da spedire</param>
        /// <returns>Nome della stampante</returns>
        public virtual string SendPrescription(QueueRow prescription, ref GateParameters gateParameters, bool isOldPrinting, params string[] paramenters)
        {
            LOG.Debug("JcerSP4Pcq9G");
            string printername = string.Empty;
            // Rows already printed by someone other than the sender and already in DownloadSuccess
            // return before the try block. Nothing is printed, enqueued or saved for them.
            if (prescription.Printed && !prescription.PrintedBySender && prescription.Status == PrescriptionStatus.PrescriptionDownloadSuccess) {
                return string.Empty;
            }


                // gateParameters must contain "dataManager" and "NORVATECConnectionParams", otherwise
                // the lookup throws before the try. "oldPrint" is optional and defaults to false.
                dataManager = (IMillewin)gateParameters.Parameter["dataManager"];
                BackEndConnectionsParams norvaTecConnectionParams = (BackEndConnectionsParams)gateParameters.Parameter["NORVATECConnectionParams"];
                bool forceReprint = false;
                if(gateParameters.Parameter.ContainsKey("oldPrint")){
                    forceReprint = (bool)gateParameters.Parameter["oldPrint"];
                }

                string paramExtIn = string.Empty;
                bool isPrinting = false;
                // Truly dematerialised prescriptions never print, for any user type.
                if (prescription.isTrueDematPrescription())
                {
                    isPrinting = false;
                }
                else
                {
                    // Otherwise a doctor prints only when the sender has not printed it and the
                    // dataset is not "M3".
                    isPrinting = !prescription.PrintedBySender && !prescription.DataSetVersion.Equals("M3");
                    if (dataManager.User.Tipo == TipoUtente.Farmacia)
                    {
                        // For a pharmacy, the global direct-print setting replaces the rule above
                        // entirely.
                        isPrinting = GlobalsNorvatec.StampaDiretta;
                    }
                }

                try
                {
                    // _ok marks the "M2.1" and "M1In" datasets. It is passed to the printer and
                    // blocks the IUP/NRE event below.
                    bool _ok = prescription.DataSetVersion == "M2.1" || prescription.DataSetVersion == "M1In";
                    var paramStr = Utils.Flatten(paramenters, ";");
                    // With no explicit parameters, or for the "migrate" project, the parameters
                    // come from the row's own DataExt.
                    if(prescription.ProjectName == "migrate" || String.IsNullOrEmpty(paramStr)){
                        paramStr = prescription.DataExt;
                    }
                    // parameters and paramStr are kept in step by hand. Every later AddParameter
                    // is followed by EncodeParameters into paramStr, so the enqueued string
                    // includes it.
                    var parameters = paramStr.DecodeParameters();

                    if (isPrinting)
                    {
                        // Only ConcessoSSN "N" is treated as free of charge. Any other value,
                        // including null, is not.
                        var freeOfCharge = prescription.ConcessoSSN == "N" ? true : false;
                        // imposto il DataManager all'utility per poter
                        // leggere i parametri configurati, ad esempio dataSourceId
                        Printer.SetDataManager = dataManager;

                        // An empty driver string is passed when no "printer_driver" parameter
                        // exists. The returned name is written back into DataExt in the finally
                        // block.
                        printername = Printer.Print(
                            prescription, 
                            freeOfCharge, 
                            _ok, 
                            forceReprint,
                            parameters.ContainsKey("printer_driver") ? parameters["printer_driver"].Value : ""
                        );

                        // Printing an M2* dataset forces isOldPrinting. That later suppresses the
                        // IUP/NRE event and the main-target enqueue.
                        if (prescription.DataSetVersion.StartsWith("M2"))
                        {
                            isOldPrinting = true;
                        }
                    }

                    //ripulisco la data ext 
                    if (prescription.ProjectName == "migrate" || String.IsNullOrEmpty(paramStr))
                    {
                        //se non ho parametri passati in input e il progetto è migrate
                        prescription.DataExt = string.Empty;
                    }

                    //RiabilitaStampatePerData: (non è parametro di plugin perché è globale!)
                    //il parametro verrà impostato in farmacia in base ai plugin invocati; se quindi è presente non c'è bisogno di sovrascrivere i plugin!
                    //se non ho parametri passati in input, la data ext del QRow viene resettata e i parametri vanno
                    //ricaricati dalla data base! 
                    if (dataManager.User.Tipo == TipoUtente.Farmacia)
                    {
                        // For a pharmacy, DataExt is always restored to paramStr, undoing the
                        // clear just above. The parameters then travel with the row rather than
                        // being reloaded.
                        prescription.DataExt = paramStr;
                    }

                    // For doctors with onlyTableEntry "false", the Note is moved out of the row
                    // into paramExtIn. EnqueuePrescription later uses it as the DataExt of the
                    // queued copies.
                    if (parameters.GetParameter("onlyTableEntry").ToLower() == "false" && dataManager.User.Tipo != TipoUtente.Farmacia)
                    {
                        paramExtIn = prescription.Note;
                        prescription.Note = string.Empty;
                    }

                    // This saves the row to the queue and may switch isOldPrinting on, for example
                    // for M3 without an impegnativa. The checks below must run after it.
                    isOldPrinting = NoOldPrinting(norvaTecConnectionParams, prescription, isOldPrinting, parameters, isPrinting);

                    //bypassa la direzione
                    if (prescription.Iup != String.Empty && !isOldPrinting && !_ok)
                    {
                        // Raised only when an IUP exists, old printing is off and the dataset is
                        // not M2.1/M1In. The NRE is passed empty.
                        prescriptionStoreIupNre(prescription.PatientId, prescription.PrescriptionId, prescription.Iup, "");
                    }

                    //makes IniDematClient Send every prescription to the direzione plugin only if sent by another software house
                    //for example a doctor makes a prescription

                    bool itRequiredDematPrescriptions = (prescription.SecondaryProjects != null) &&
                                                     prescription.SecondaryProjects.Count > 0 &&
                                                     (prescription.SecondaryProjects.Contains("de"));

                    // An IUP beginning with "16" is what counts as coming from a doctor here.
                    bool fromDoctor = !String.IsNullOrEmpty(prescription.Iup) && prescription.Iup.StartsWith("16");

                    //IniDematClient: continue if: (NOT itRequiredDematPrescriptions AND IniDematClient.prescription i different from migrate and de) OR fromDoctor

                    bool continueForIniClientDemat = ((!itRequiredDematPrescriptions || !(prescription.ProjectName == "migrate")) && (prescription.ProjectName == "de" ? fromDoctor : true));

                    // Secondary projects are enqueued only for doctor users and never for
                    // "migrate". Pharmacies just iterate without effect.
                    foreach (string target in prescription.SecondaryProjects ?? Enumerable.Empty<string>())                        
                    {

                        if (dataManager.User.Tipo != TipoUtente.Farmacia && prescription.ProjectName != "migrate")
                        {
                            bool insertInQueueForSecondaryProject = false;
                            // This sets the insert flag to true only when an NRE or IUP could be
                            // attached to the parameters; otherwise the target is skipped.
                            AddNreForSecondaryProject(prescription, target, ref paramStr, parameters, ref insertInQueueForSecondaryProject);

                            if (target == "de")
                            {
                                // "de" ignores that result. It is queued only for M* datasets with
                                // ConcessoSSN "C", and then carries the print buffer.
                                bool consents = "C".Equals(prescription.ConcessoSSN);
                                insertInQueueForSecondaryProject = true;
                                if (!prescription.DataSetVersion.StartsWith("M") || !consents)
                                {
                                    insertInQueueForSecondaryProject = false;
                                }
                                else
                                {
                                    var p = new QueueParameter("pPrintBuffer", prescription.PrintBuffer);
                                    parameters["pPrintBuffer"] = p;
                                    // paramStr is re-encoded here, so pPrintBuffer also reaches
                                    // every later target and the main-target enqueue.
                                    paramStr = parameters.EncodeParameters();
                                }
                            }

                            // "nt-qa" is never queued for non-M datasets, even when an NRE or IUP
                            // was found.
                            if (target == "nt-qa" && !prescription.DataSetVersion.StartsWith("M"))
                            {
                                insertInQueueForSecondaryProject = false;
                            }

                            if (insertInQueueForSecondaryProject)
                            {
                                EnqueuePrescription(target, prescription, paramExtIn, paramStr);
                            }
                        }
                    }

                // The main-target enqueue follows the same doctor-only, non-migrate rule as the
                // secondary projects.
                if (dataManager.User.Tipo != TipoUtente.Farmacia && prescription.ProjectName != "migrate")
                {
                    if (continueForIniClientDemat && !isOldPrinting)
                    {
                        //this is the main target
                        EnqueuePrescription(prescription.ProjectName, prescription, paramExtIn, paramStr);
                    }

                    //inizializzo il dataext della prescription solo se il progetto è avanzato o specialistica, non se
                    //principale
                    if (prescription.ProjectName.StartsWith("avanzato"))
                        prescription.DataExt = paramStr;
                }
            }
            catch (Exception ex)
            {
                // On any failure the row is marked DownloadFail with the message in Note and an
                // empty printer name is returned. The finally block still saves the row.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("EkxiWIcvvu4", ex.Message, LogLevel.Error);
                LOG.Error(ex);

                LOG.Debug(string.Format("Gate::SendPrescription->ERRORE in fase di stampa ricetta ({0}): {1}", prescription.Id, ex.Message));


                prescription.Status = PrescriptionStatus.PrescriptionDownloadFail;
                prescription.Note = "Gate: " + ex.Message;
                prescription.TimeLast = DateTime.Now;

                return string.Empty;
            }
            finally
            {
                // This runs on success and on failure, so the row's final state (status, note,
                // DataExt, printer) is always written back.
                using (AdoQueueDao dao = new AdoQueueDao(norvaTecConnectionParams.CloneToDbConnectionParams()))
                {
                    if (!string.IsNullOrEmpty(printername))
                    {
                        // The printer name is merged into the current DataExt rather than into
                        // paramStr, keeping whatever DataExt the steps above left.
                        Dictionary<string, QueueParameter> parameters  = prescription.DataExt.DecodeParameters();

                        parameters.AddParameter("printer_driver", printername);
                        prescription.DataExt = parameters.EncodeParameters();
                     }

                    dao.Update(prescription);
                } 
                 
                LOG.Debug("ricetta aggiornata.");
            }

            return printername;
        }


        public virtual bool Start()
        {
            LOG.Debug("TEST LOG4NET");
            if (Printer == null)
            {
                // The printer is created with whatever dataManager is currently held.
                // SendPrescription replaces it through SetDataManager before each print.
                Printer = new MwPrint(dataManager);
            }

            LOG.Debug("metodo Start");

            return true;
        }

        public virtual bool Stop()
        {
            LOG.Debug("startGate::passsssssssso------------------------------------------------------------------------------------------------------------------STAMPIAMOOoooooOOooooooooooooooo");

            return true;
        }

        /// <summary>
        /// Dummy method
        /// </summary>
        /// <param name="data">Dati da mandare alla Sogei</param>
        /// <returns>Risposta della Sogei</returns>
        public virtual string SendData(string data, ISissBridge sissBridge)
        {
            return string.Empty;
        }

        public virtual void RaisePrescriptionStoreIupNre(string patientId, string prescriptionId, string iup, string nre)
        {
            prescriptionStoreIupNre(patientId, prescriptionId, iup, nre);
        }

        public virtual void RaisePrescriptionStatusChanged(string prescriptionStatus, string prescriptionId)
        {
            // The null check keeps raising the status event safe when nobody has subscribed.
            if (prescriptionStatusChanged != null)
            {
                prescriptionStatusChanged(prescriptionStatus, prescriptionId);
            }
        }

        /// <summary>
        /// DataExt campo parametri 
        /// 
        /// 
        /// ConcessoSSN  D per non concessomsg.DataSetVersion  1M per non concesso
        /// ConcessoSSN  C per concesso
        /// 
        /// DataSetVersion 23 per ricevuta trappola
        /// 
        /// PrintedBySender per distinguere tra ricette stampate da noi
        /// e ricette ricevute dal progetto di direzione 
        ///                                                    
        ///(ricette presenti in banca dati:esclusi ricevuta trappola) 
        ///                                                    
        ///PrintedBySended   +-------------- Prima della mig-
        ///                  | razione +-------------------- 
        ///                  |         |     Dopo la migra- 
        ///                  |         |     zione
        ///                  |         |       + Stampato dal 
        ///                  |         |       | progetto di
        ///                  |         |       | direzione
        ///                  |         |       |     Stampato 
        ///                  |         |       |     dal gate
        ///                  v         v       v     v
        /// ricetta        - - - - -   - - -   0     1
        /// ricetta        1 - - - -   - - -   0     1
        /// ricetta        0 1 - - -   - - -   1     1
        /// ricetta        1 0 2 - -   - - -   0     1
        /// ricetta        2 0 2 2 -   - - -   0     1
        /// ricetta        1 1 2 - -   - - -   1     1
        /// ricetta        1 1 1 1 -   - - -   1     1
        /// ricetta        1 1 1 1 3   1 - -   1     1
        /// ricetta        1 1 1 1 3   2 - -   1     1
        /// ricetta        2 2 2 2 3   2 2 2   1     1
        /// ricetta        - 3 - - -   - - -   1     0
        /// ricetta        3 3 3 3 3   3 3 3   1     0
        /// ricetta trappola       1   1 1 1   1     1           
        /// ricetta trappola         2       2             
        /// ricetta trappola             3   3       
        ///(<b>1</b> = stampata <b>2</b> = trasmessa <b>3</b> = erogata) 
        /// </summary>
        private bool NoOldPrinting(BackEndConnectionsParams norvaTecConnectionParams, QueueRow prescription, bool isOldPrinting, Dictionary<string, QueueParameter> parameters, bool isPrinting)
        {
            // This decides the note and status for the main project, synchronises the Printed
            // flags with the stored row, and saves the row. It returns the possibly updated
            // isOldPrinting.
            using (AdoQueueDao dao = new AdoQueueDao(norvaTecConnectionParams.CloneToDbConnectionParams()))
            {
                //se gate è utilizzato da utente specialistica allora si evita di mettere la 
                //ricetta in TRANSMITTED in queste operazioni:
                //-.spostamento ricetta in zona stampa (aggiungi e ristampa)
                //-.prescrivi ulteriormente e ristampa oppure semplicemente prescrivi ricetta
                //in questo modo non viene mai messo TRANSMITTED.
                if (dataManager.User.Tipo != TipoUtente.Farmacia) {
                    // For non-pharmacy users the status is always reset to DownloadSuccess first.
                    // Only the M3 branch without an impegnativa moves it away from that.
                    prescription.Status = PrescriptionStatus.PrescriptionDownloadSuccess;
                }

                string projectname = prescription.ProjectName;
                if (projectname == "avanzata")
                {
                    // Project "avanzata" is qualified with its avanzataKey parameter. A missing
                    // key gives whatever GetParameter returns appended after "avanzata-".
                    projectname = "avanzata-" + parameters.GetParameter("avanzataKey");
                }

                // The " - specialistica" suffix is stripped so the note carries the base project
                // name.
                projectname = projectname.Replace(" - specialistica", "");

                //il campo note è riportato nella prescription solo per il progetto principale non per quello secondari
                //se non è stampata in quanto inviata per la direzione non imposto la nota, la variabile parameters 
                //viene impostata nell'if contenente il metodo di invio alla direzione.
                if (prescription.PrintedBySender == false && dataManager.User.Tipo != TipoUtente.Farmacia)
                {                       
                    if (isOldPrinting && prescription.DataSetVersion.StartsWith("M1"))
                    {
                        prescription.Note = "DMP;EXCD";
                    }
                    else if (isOldPrinting && !prescription.DataSetVersion.StartsWith("M"))
                    {
                        prescription.Note = "stampa::siss";
                    }
                    //controlli smart card sono da fare solo per le ricette concesse con impegnativa e di tipo cartaceo
                    else if (prescription.DataSetVersion.StartsWith("M3")) {

                        //ho fatto in modo che se la ricetta è DM nazionale non viene controllata la presenza della smart card,
                        //ma directly viene messa in DEXPIL!;
                        if (dataManager !=null && dataManager.EsisteImpegnativa(Utility.Tools.ConvertToHexIfNeeded(prescription.PatientId, 22), prescription.PrescriptionId.StringToHex())) {
                            prescription.Note = "DEXPIL " + projectname;
                        }
                        else {
                            prescription.Note = "DEXPIL " + projectname + ";DMP;EXCD";
                            // Without an impegnativa, M3 is forced into old printing, which blocks
                            // the IUP/NRE event and the main enqueue in SendPrescription.
                            isOldPrinting = true;
                            //Aggiorno status!
                            prescription.Status = PrescriptionStatus.PrescriptionDownloadNotDoneOffline;
                        }
                    }
                    //MK bypassa lo smart solo se prescritta da DM!
                    else if (prescription.DataSetVersion.Equals("MK"))
                    {
                        // "MK" always gets "EXCD", prefixed only when printing, and carries no
                        // project name.
                        prescription.Note = (isPrinting ? "svago;DMP;" : string.Empty) + "EXCD";
                    }
                    else
                    {
                        // Example: printing for project "avanzata" with avanzataKey "x" gives
                        // "stampa;DMP;EXCD;avanzata-x".
                        prescription.Note = (isPrinting ? "stampa;DMP;" : string.Empty) + "EXCD;" + projectname;
                    }
                }

                //syncro del PrintedBySender per distinguere tra ricette stampate da noi
                //e ricette ricevute dal progetto di direzione (it.pdd)                                                    
                /*                                                    
                 *ricette               PrintedBySended   +-------------- Prima della mig-
                 *(ricette presenti in  | razione +-------------------- 
                 *banca dati:esclusi    |         |     Dopo la migra- 
                 *ricevuta trappola)    |         |     zione
                 *                      |         |       + Stampato dal 
                 *                      |         |       | progetto di
                 *                      |         |       | direzione
                 *                      |         |       |     Stampato 
                 *                      |         |       |     dal gate
                 *                      v         v       v     v
                 *ricetta        - - - - -   - - -   0     1
                 *ricetta        1 - - - -   - - -   0     1
                 *ricetta        0 1 - - -   - - -   1     1
                 *ricetta        1 0 2 - -   - - -   0     1
                 *ricetta        2 0 2 2 -   - - -   0     1
                 *ricetta        1 1 2 - -   - - -   1     1
                 *ricetta        1 1 1 1 -   - - -   1     1
                 *ricetta        1 1 1 1 3   1 - -   1     1
                 *ricetta        1 1 1 1 3   2 - -   1     1
                 *ricetta        2 2 2 2 3   2 2 2   1     1
                 *ricetta        - 3 - - -   - - -   1     0
                 *ricetta        3 3 3 3 3   3 3 3   1     0
                 *                     
                 *ricetta trappola       1   1 1 1   1     1           
                 *ricetta trappola         2       2             
                 *ricetta trappola             3   3             
                 *(1 = stampata 2 = trasmessa 3 = erogata)                
                 */
                if (isPrinting)
                {   
                    // A pharmacy print marks the row as printed by the sender.
                    if (dataManager.User.Tipo == TipoUtente.Farmacia)
                    {
                        prescription.PrintedBySender = true;
                     
                        //la versione COMMONS della ricetta può essere stampata più volte quando vi è la stampa
                        //che deve compiere il progetto principale. Se la ricetta è in DownloadSuccess significa che
                        //la ricetta è stata mandata con la versione clone!
                        var tempPres = dao.FindById(prescription.Id);
                        // The stored status wins when it is already DownloadSuccess, so printing
                        // again does not move the row back.
                        if (tempPres.Status == PrescriptionStatus.PrescriptionDownloadSuccess) {
                            prescription.Status = tempPres.Status;
                        }
                    }
                    prescription.Printed = true;
                }
                else if (dataManager.User.Tipo != TipoUtente.Farmacia && prescription.DataSetVersion.StartsWith("M") && !prescription.Printed)
                {
                    // When not printing, a doctor's M* row inherits Printed from the stored copy
                    // if that copy was printed by either side.
                    var tempPres = dao.FindById(prescription.Id);
                    if (tempPres.Printed || tempPres.PrintedBySender)
                    {
                        prescription.Printed = true;
                    }
                }

                prescription.TimeLast = DateTime.Now;
                prescription.DateUpd = DateTime.Now;


                dao.Update(prescription);
            }

            return isOldPrinting;
        }

        /// <summary>
        /// This attaches one identifier for the secondary project, in priority order: the row's
        /// NRE, then an NRE from the extended impegnativa (with nreType "null"), then the IUP. If
        /// none exists, the flag is cleared and the target is skipped.
        /// </summary>
        private void AddNreForSecondaryProject(QueueRow prescription, string secondaryProject, ref string par, Dictionary<string, QueueParameter> parametri, ref bool insertInQueueForSecondaryProject)
        {
            // An empty project name leaves the flag exactly as the caller passed it.
            if (!string.IsNullOrEmpty(secondaryProject))
            {
                insertInQueueForSecondaryProject = true;
                if (!String.IsNullOrEmpty(prescription.Nre))
                {
                    //avanzata e de possono ricevere il campo nre direttamente dalla ricetta!
                    parametri.AddParameter("nre", prescription.Nre);
                    // par is re-encoded after each AddParameter so the caller's paramStr matches
                    // the dictionary.
                    par = parametri.EncodeParameters();
                    return;
                }
                string nreFound;
                if (!String.IsNullOrEmpty((nreFound = dataManager.GetExtendedImpegnativa(prescription.PatientId, prescription.PrescriptionId, "nre"))))
                {
                    parametri.AddParameter("nre", nreFound);
                    parametri.AddParameter("nreType", "null");
                    par = parametri.EncodeParameters();
                    return;
                }
                if (!String.IsNullOrEmpty(prescription.Iup))
                {
                    parametri.AddParameter("iup", prescription.Iup);
                    par = parametri.EncodeParameters();
                    return;
                }
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("XhhlodQj0cwa", LogLevel.Error, "file pdsdataaccessado", "database.cpp", 405);
                insertInQueueForSecondaryProject = false;
            }
        }

        #region Insert in queue
        /// <summary>
        /// This inserts a copy of the row into the queue for the given project. Patient and
        /// prescription ids are hex-converted to widths 22 and 7.
        /// </summary>
        public static void EnqueuePrescription(string secondaryProject, QueueRow prescription, string paramextin, string parametri)
        {
            IdMwUser mwuser = IdMwUser.GetIdMw(prescription.ReceiverId);
            string IdPatient = Utility.Tools.ConvertToHexIfNeeded(prescription.PatientId, 22);
            string IdPrescription = Utility.Tools.ConvertToHexIfNeeded(prescription.PrescriptionId, 7); 
            // A non-empty paramextin overwrites the row's DataExt before insertion. That change
            // stays on the row and is saved by SendPrescription's finally block.
            if (!String.IsNullOrEmpty(paramextin))
            {
                prescription.DataExt = paramextin;
            }

            Utils.InsertIntoQueue(prescription.DataExt, null, mwuser, secondaryProject, IdPatient, IdPrescription, parametri);
        }
        #endregion

        public virtual void Dispose()
        {
        }
    }
}
