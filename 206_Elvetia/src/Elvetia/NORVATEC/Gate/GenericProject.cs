/*
 * Sends one queued prescription on through the gate: it decides whether to print it, prints
 * through GestoreStampa, writes status, note and print flags to the queue database, raises the
 * IUP/NRE event, and inserts the row into outbound queues for the primary project and each
 * secondary project. Start must run before a printing call, because it creates GestoreStampa. The
 * millewin data manager is read from the call parameters at the start of every SendPrescription,
 * and the helper methods read it from that field. Once the try block is entered, the finally block
 * saves the row again, after both success and failure, and adds any device printer used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.Log;
using Elvetia.Millewin.Contract;
using Beans;
using Beans.Commons;
using Elvetia.NORVATEC.Contract;
using log4net;
using log4net.Appender;
using log4net.Config;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge.Queue;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Base gate whose SendPrescription pipeline is shared by subclasses; SISS inherits it
    /// unchanged.
    /// </summary>
    internal abstract class GenericProject : IGate
    {
        /// <summary>
        /// Static, so every instance shares it; each constructor reassigns it to the same named
        /// logger.
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// Created by Start when null; SendPrescription sets its data manager before each print.
        /// </summary>
        internal MwPrint GestoreStampa;
        
        /// <summary>
        /// Assigned from glb_params at the start of every SendPrescription; UpdatePrescripionOnDb
        /// and AddNreForSecondaryProject read it, so they depend on that assignment having run.
        /// </summary>
        private IMillewin millewin;
        
        /// <summary>
        /// Each construction registers the "NORVATEC_GATE" logger from logCfg/NORVATEC_GATE.log.xml under the
        /// application base directory.
        /// </summary>
        protected GenericProject()
        {
            string startupPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg");
            string configFile = Path.Combine(startupPath, "NORVATEC_GATE.log.xml");
            LoggerManager.AddToLogger("NORVATEC_GATE", new FileInfo(configFile));
            GenericProject.logger = LogManager.GetLogger("NORVATEC_GATE", "GenericProject");
        }
        
        #region Event
        
        /// <summary>
        /// Raised by OnPrescriptionChanged(id, note), and only when a handler is attached.
        /// </summary>
        public virtual event PrescriptionStatusChangedEventHandler PrescriptionStatusChanged;
        /// <summary>
        /// Raised after a send when the prescription has an IUP and is neither print-only nor
        /// read-only, and by the four-argument OnPrescriptionChanged.
        /// </summary>
        public virtual event PrescriptionStoreIupNreEventHandler PrescriptionStoreIupNre;
        
        #endregion
        
        /// <summary>
        /// Returns the device printer name used for printing, or an empty string when nothing was
        /// printed, the row was skipped or sending failed. glb_params must hold "datamanager" and
        /// "backEnd"; those lookups run before the try block, so a missing key or a wrong type
        /// reaches the caller and no status is saved.
        /// </summary>
        public virtual string SendPrescription(QueueRow prescription, ref Utility.GateParameters glb_params, bool printOnly, params string[] paramenters)
        {
            GenericProject.logger.Debug("Pre SendPrescription");
            
            String devicePrinter = string.Empty;
            
            // A row already printed here (not by the sender) and already SENT is skipped without
            // touching the database.
            if(prescription.Printed && !prescription.PrintedBySender && prescription.Status == PrescriptionStatus.SENT)
            {
                return String.Empty;
            }
            
            //DATAMANAGER
            millewin = (IMillewin) glb_params.Parameter["datamanager"];
            BackEndConnectionsParams backEnd = (BackEndConnectionsParams) glb_params.Parameter["backEnd"];
            bool useLoggedUserPrinter = false;
            if (glb_params.Parameter.ContainsKey("forceToUseLoggedUserPrinters"))
            {
                useLoggedUserPrinter = (bool) glb_params.Parameter["forceToUseLoggedUserPrinters"];
            }
            
            var forcePrintIfSpadInvio = false;
            if (glb_params.Parameter.ContainsKey("forcePrint"))
            {
                forcePrintIfSpadInvio = (Boolean) glb_params.Parameter["forcePrint"];
            }
            
            {
                string extDemat = string.Empty;
                bool printed = false;
                // Print decision: forcePrint wins, a true demat prescription is never printed, and
                // otherwise it is printed unless the sender printed it or the dataset is "1.2".
                // For DISPRG_AL_FARMACIA users, GlobalsNorvatec.StampaDiretta decides instead.
                // Example: dataset "2.0", not printed by the sender, ordinary user: printed is
                // true.
                if (forcePrintIfSpadInvio)
                {
                    printed = true;
                }
                else if (prescription.isTrueDematPrescription())
                {
                    printed = false;
                }
                else
                {
                    printed = !prescription.PrintedBySender && !prescription.DataSetVersion.Equals("1.2");

                    if (millewin.User.Tipo == TipoUtente.DISPRG_AL_FARMACIA && !forcePrintIfSpadInvio)
                    {
                        printed = GlobalsNorvatec.StampaDiretta;
                    }
                }
                
                try
                {
                    // Datasets "1.1" and "0.1" are passed to Print as read-only, and they also
                    // suppress the IUP event below.
                    bool readOnly = prescription.DataSetVersion == "1.1" || prescription.DataSetVersion == "0.1";
                    
                   
                    // For DEMAT, or when no parameters were passed, the row's own DataExt is used
                    // as the parameter string.
                    String par = Utils.Flatten(paramenters, "|");
                    
                    if(prescription.ProjectName == "DEMAT" || String.IsNullOrEmpty(par))
                    {
                        par = prescription.DataExt;
                    }
                    
                    // par and parametri are kept in step from here on: every later change to
                    // parametri is re-encoded into par, and par is what the queues receive.
                    Dictionary<string, QueueParameter> parametri = par.DecodeParameters();
                    
                    if (printed)
                    {
                        // Only an exact "NO" counts as not granted by the SSN.
                        bool noconc = prescription.ConcessoSSN == "NO" ? true : false;
                        
                        GestoreStampa.SetDataManager = millewin;
                        // A "sspsPrinter" queue parameter selects the printer; otherwise an empty
                        // name is passed.
                        devicePrinter = GestoreStampa.Print(prescription, noconc, readOnly, useLoggedUserPrinter, parametri.ContainsKey("sspsPrinter") ? parametri["sspsPrinter"].Value : "");
                        
                        // After printing, 0.x datasets become print-only, which blocks the queue
                        // inserts and the IUP event.
                        if(prescription.DataSetVersion.StartsWith("0."))    // CF
                        {
                            printOnly = true;
                        }
                    }

                    // The old DataExt now lives only in par. For DEMAT-prefixed projects it is
                    // written back further down, after any parameters have been added.
                    if(prescription.ProjectName == "DEMAT" || String.IsNullOrEmpty(par))
                    {
                        prescription.DataExt = string.Empty;
                    }
                    
                    if(millewin.User.Tipo == TipoUtente.DISPRG_AL_FARMACIA)
                    {
                        prescription.DataExt = par;
                    }
                    
                    // With ExDemat, the Note content is carried in extDemat and replaces DataExt
                    // in every queue insert. The Note itself is then rewritten by
                    // UpdatePrescripionOnDb.
                    if (parametri.GetParameter("ExDemat").ToLower() == "true" && millewin.User.Tipo != TipoUtente.DISPRG_AL_FARMACIA)
                    {
                        extDemat = prescription.Note;
                        prescription.Note = string.Empty;
                    }
                    
                    // The first database write. It can switch printOnly to true when a 1.2
                    // prescription no longer exists, which stops the IUP event and the primary
                    // insert.
                    printOnly = UpdatePrescripionOnDb(backEnd, prescription, printOnly, parametri, printed);
                    
                    if (prescription.Iup != string.Empty && !printOnly && !readOnly)
                    {
                        PrescriptionStoreIupNre(prescription.PatientId, prescription.PrescriptionId, prescription.Iup, "");
                    }
                    
                    var anySecondaryProject = prescription.SecondaryProjects != null && prescription.SecondaryProjects.Count > 0 && prescription.SecondaryProjects.Contains("MILLEBRIDGE");
                    
                    // IUPs starting with "O" count as planned-work prescriptions. Only these are
                    // queued for TELBELIA.
                    var isPlannedWorkPrescription = !String.IsNullOrEmpty(prescription.Iup) && prescription.Iup.StartsWith("O");
                    // Example: ProjectName "SISS" with SecondaryProjects ["MILLEBRIDGE"] gives
                    // false. ProjectName "X" with no secondary list gives true.
                    var insertInQueueForPrimaryProject = (!anySecondaryProject || prescription.ProjectName != "SISS") && (prescription.ProjectName != "TELBELIA" || isPlannedWorkPrescription);
                    
                    // SecondaryProjects is checked for null above, and this loop is skipped for a
                    // null list.
                    if (prescription.SecondaryProjects != null)
                    foreach (string secondaryProject in prescription.SecondaryProjects)
                    {
                        // Each secondary project starts with its insert flag false.
                        // AddNreForSecondaryProject sets it when it finds an NRE or an IUP to send
                        // along.
                        if (millewin.User.Tipo != TipoUtente.DISPRG_AL_FARMACIA && prescription.ProjectName != "SISS")
                        {
                            bool insertInQueueForSecondaryProject = false;
                            
                            // par is passed by ref and parametri is shared, so the parameters
                            // added here also reach later secondary projects and the primary
                            // insert.
                            AddNreForSecondaryProject(prescription, secondaryProject, ref par, parametri, ref insertInQueueForSecondaryProject);
                            
                            if (secondaryProject == "GARROVO_FSE")
                            {
                                var concessoSSN = "NO".Equals(prescription.ConcessoSSN);
                                
                                // GARROVO_FSE overrides the decision above. It queues only 2.x
                                // datasets with ConcessoSSN "NO", and adds the printed buffer as
                                // PROMEMORIA.
                                insertInQueueForSecondaryProject = true;
                                //Inserimento in garrovo (metadati) solo per CF che hanno una finalita terapeutica
                                if (!prescription.DataSetVersion.StartsWith("2.") || !concessoSSN)
                                {
                                    insertInQueueForSecondaryProject = false;
                                }
                                else
                                {
                                    QueueParameter promemoria = new QueueParameter("PROMEMORIA", prescription.PrintBuffer);
                                    // An existing PROMEMORIA entry is replaced.
                                    parametri["PROMEMORIA"] = promemoria;
                                    // The re-encoded par carries PROMEMORIA into this insert and
                                    // every later one, including the primary project's.
                                    par = parametri.EncodeParameters();
                                }
                            }

                            // LANVEDOR takes only 2.x datasets.
                            if (secondaryProject == "LANVEDOR")
                            {
                                if (!prescription.DataSetVersion.StartsWith("2."))
                                    insertInQueueForSecondaryProject = false;
                            }
                            
                            if (insertInQueueForSecondaryProject)
                            {
                                // extDemat, when set, replaces the row's DataExt before insertion,
                                // and that replacement is also saved in the finally block.
                                InsertInQueue(secondaryProject, prescription, extDemat, par);
                            }
                        }
                    }
                    
                    // Like the secondary inserts, the primary insert is done only for
                    // non-DISPRG_AL_FARMACIA users and never for SISS.
                    if (millewin.User.Tipo != TipoUtente.DISPRG_AL_FARMACIA && prescription.ProjectName != "SISS")
                    {
                        // Inserimento IN CODA
		                if (insertInQueueForPrimaryProject && !printOnly)
		                    InsertInQueue(prescription.ProjectName, prescription, extDemat, par);
		             
		                // StartsWith also covers names such as "DEMAT_X". The final par, with any
		                // Nre or PROMEMORIA added, is stored in DataExt and saved by the finally
		                // block.
		                if(prescription.ProjectName.StartsWith("DEMAT")) {
		                	prescription.DataExt = par;
		                }
                    }
                }
                catch (Exception e)
                {
                    // On any failure the row is marked BLOCKED with the message in Note, and an
                    // empty string is returned even if printing already happened. The finally
                    // block still records the DevicePrinter.
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("GenericProject SendPrescription", e.Message, LogLevel.DEBUG);
                    logger.Error(e);
                    logger.Debug("Esito prescriptionId: " + prescription.Id + " - Invio fallito - Messaggio : " + e.Message);
                    prescription.Status = PrescriptionStatus.BLOCKED;
                    prescription.Note = "Invio fallito - Messaggio : " + e.Message;
                    prescription.TimeLast = DateTime.Now;
                    
                    return string.Empty;
                }
                finally
                {
                    // Runs after success and after the catch. It writes the row a second time so
                    // that the later DataExt changes and a BLOCKED status are stored.
                    using(AdoQueueDao ado = new AdoQueueDao(backEnd.CloneToDbConnectionParams()))
                    {
                        if(!string.IsNullOrEmpty(devicePrinter))
                        {
                            // DevicePrinter is added to the parameters already held in DataExt,
                            // and they are encoded back.
                            Dictionary<string, QueueParameter> parametri = prescription.DataExt.DecodeParameters();
                            parametri.AddParameter("DevicePrinter", devicePrinter);
                            prescription.DataExt = parametri.EncodeParameters();
                        }

                        ado.Update(prescription);
                    }
                    GenericProject.logger.Debug("Post SendPrescription");
                }
            }
            return devicePrinter;
        }
        
        /// <summary>
        /// Creates the printer manager only once; later calls keep the existing one. It receives
        /// whatever millewin holds at that moment, and SendPrescription sets the data manager again
        /// before printing. Always returns true.
        /// </summary>
        public virtual bool Start()
        {
            GenericProject.logger.Debug("Pre Start");
            
            if (GestoreStampa == null)
            {
                GestoreStampa = new MwPrint(millewin);
            }
            
            GenericProject.logger.Debug("Post Start");
            
            return true;
        }

        /// <summary>
        /// Only logs and reports success.
        /// </summary>
        public virtual bool Stop()
        {
            GenericProject.logger.Debug("Stop");
            
            return true;
        }

        /// <summary>
        /// Returns an empty string without using either argument.
        /// </summary>
        public virtual string SendData(string request, Elvetia.NORVATEC.Contract.ISissBridge sissShell)
        {
            return string.Empty;
        }

        /// <summary>
        /// Forwards the IDs, IUP and NRE to PrescriptionStoreIupNre subscribers.
        /// </summary>
        public virtual void OnPrescriptionChanged(string idPaziente, string idImpegnativa, string iup, string nre)
        {
            PrescriptionStoreIupNre(idPaziente, idImpegnativa, iup, nre);
        }

        public virtual void OnPrescriptionChanged(string id, string note)
        {
            if (PrescriptionStatusChanged != null)
            {
                PrescriptionStatusChanged(id, note);
            }
        }

        /// <summary>
        /// Sets status, note, print flags and timestamps, saves the row, and returns printOnly.
        /// printOnly comes back true when a 1.2 prescription has been annulled, and is otherwise
        /// unchanged. Status becomes SENT for every user except DISPRG_AL_FARMACIA.
        /// </summary>
        private bool UpdatePrescripionOnDb(BackEndConnectionsParams backEnd, QueueRow prescription, bool printOnly, Dictionary<string, QueueParameter> parametri, bool printed)
        {
            using(AdoQueueDao ado = new AdoQueueDao(backEnd.CloneToDbConnectionParams()))
            {
                // Imposta status e note
                if(millewin.User.Tipo != TipoUtente.DISPRG_AL_FARMACIA)
                {
                    prescription.Status = PrescriptionStatus.SENT;
                }
                
                string projectName = prescription.ProjectName;
                
                // Example: "DEMAT" with Progetto "P1" becomes "DEMAT P1", and "DEMAT_ABC" becomes
                // "ABC" after the Replace below.
                if(projectName == "DEMAT")
                {
                    projectName = "DEMAT " + parametri.GetParameter("Progetto");
                }
                
                projectName = projectName.Replace("DEMAT_", "");
                
                // Imposta stampata inviata
                if (!prescription.PrintedBySender && millewin.User.Tipo != TipoUtente.DISPRG_AL_FARMACIA)
                {
                    // Only the first matching branch sets the Note. Example: printOnly with
                    // dataset "2.3" skips the first two branches and gets "INVIATA AL PROGETTO …",
                    // prefixed with "STAMPATA - " when it was printed.
                    if (printOnly && prescription.DataSetVersion.StartsWith("3."))   // CF
                    {
                        prescription.Note = "RICETTA NON SSN INVIATA DIGITALMENTE AL PAZIENTE";
                    }
                    else if (printOnly && !prescription.DataSetVersion.StartsWith("2."))
                    {
                        prescription.Note = "STAMPATA - NON INVIATA AL PROGETTO";
                    }
                    else if(prescription.DataSetVersion.StartsWith("1.2"))
                    {
                        // If the impegnativa no longer exists, the row is DELETED and printOnly is
                        // forced true, so the caller neither queues it nor raises the IUP event.
                        if(millewin != null && millewin.EsisteImpegnativa(Utility.Tools.ConvertToHexIfNeeded(prescription.PatientId), prescription.PrescriptionId.StringToHex()))
                        {
                            prescription.Note = string.Format("NON STAMPATA - INVIATA AL PROGETTO {0}", projectName);
                        }
                        else
                        {
                            prescription.Note = string.Format("INVIO AL PROGETTO {0} CANCELLATO A CAUSA DI ANNULLAMENTO DEMATERIALIZZATA", projectName);
                            printOnly = true;
                            prescription.Status = PrescriptionStatus.DELETED;
                        }
                    }
                    else if (prescription.DataSetVersion.Equals("2.5"))
                    {
                        prescription.Note = string.Format("{0}DEMATERIALIZZAZIONE NEGATA DAL SERVER ASL", printed ? "STAMPATA - " : string.Empty);
                    }
                    else
                    {
                        prescription.Note = string.Format("{0}INVIATA AL PROGETTO {1}", printed ? "STAMPATA - " : string.Empty, projectName);
                    }
                }
                
                if (printed)
                {
                    // For DISPRG_AL_FARMACIA users, status was not set above, so a SENT status
                    // already stored in the database is kept.
                    if(millewin.User.Tipo == TipoUtente.DISPRG_AL_FARMACIA)
                    {
                        prescription.PrintedBySender = true;
                        QueueRow current = ado.FindById(prescription.Id);
                        if(current.Status == PrescriptionStatus.SENT)
                        {
                            prescription.Status = current.Status;
                        }

                    }
                    prescription.Printed = true;
                }
                else if(millewin.User.Tipo != TipoUtente.DISPRG_AL_FARMACIA && prescription.DataSetVersion.StartsWith("1") && !prescription.Printed)
                {
                    // An unprinted 1.x row takes Printed from the stored row, so an earlier print
                    // recorded there is not cleared by this save.
                    QueueRow current = ado.FindById(prescription.Id);
                    if(current.Printed || current.PrintedBySender)
                    {
                        prescription.Printed = true;
                    }                    
                }
                
                prescription.TimeLast = DateTime.Now;
                prescription.DateUpd = DateTime.Now;
                
                ado.Update(prescription);
            }
            
            return printOnly;
        }
        
        //////
        /// AddNreForSecondaryProject
        //////
        
        private void AddNreForSecondaryProject(QueueRow prescription, string secondaryProject, ref string par, Dictionary<string, QueueParameter> parametri, ref bool insertInQueueForSecondaryProject)
        {
            // Sources are tried in order: the row's Nre, then the "BAR1BAR2" extended value from
            // millewin (flagged NreFromBar1Bar2), then the IUP as IupPreassegnato. If none is
            // found, nothing is inserted. An empty project name leaves the flag as the caller set
            // it.
            if (!string.IsNullOrEmpty(secondaryProject))
            {
                insertInQueueForSecondaryProject = true;
                string nreFromPrimaryProject;
                
                if (!string.IsNullOrEmpty(prescription.Nre))
                {
                    parametri.AddParameter("Nre", prescription.Nre);
                    par = parametri.EncodeParameters();
                }
                else if (!string.IsNullOrEmpty(nreFromPrimaryProject = millewin.GetExtendedImpegnativa(prescription.PatientId, prescription.PrescriptionId, "BAR1BAR2")))
                {
                    parametri.AddParameter("Nre", nreFromPrimaryProject);
                    parametri.AddParameter("NreFromBar1Bar2", "true");
                    par = parametri.EncodeParameters();
                }
                else if (!string.IsNullOrEmpty(prescription.Iup))
                {
                    parametri.AddParameter("IupPreassegnato", prescription.Iup);
                    par = parametri.EncodeParameters();
                }
                else
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("NRE restituito dal progetto primario non trovato", Eu.Teltaza.MilleCommons.Beans.LogLevel.DEBUG, "AddNreForSecondaryProject");
                    insertInQueueForSecondaryProject = false;
                }
            }
        }
        
        #region Metodi Statici
        
        /// <summary>
        /// Converts the patient and prescription IDs with ConvertToHexIfNeeded (the prescription ID
        /// with 7) and queues DataExt with par. A non-empty xmlExternalPrescription overwrites the
        /// row's DataExt, and that value stays on the row afterwards.
        /// </summary>
        public static void InsertInQueue(string projectNameForQueue, QueueRow prescription, string xmlExternalPrescription, string par)
        {
            IdMwUser idMw = IdMwUser.GetIdMw(prescription.ReceiverId);
            
            string idPaziente = Utility.Tools.ConvertToHexIfNeeded(prescription.PatientId);
            string idImpegnativa = Utility.Tools.ConvertToHexIfNeeded(prescription.PrescriptionId, 7);
            
            if (!String.IsNullOrEmpty(xmlExternalPrescription))
            {
                prescription.DataExt = xmlExternalPrescription;
            }

            Utils.insert_prescription( prescription.DataExt, null, idMw, projectNameForQueue, idPaziente, idImpegnativa, par );
        }
        #endregion Metodi Statici
        
        /// <summary>
        /// Holds no resources to release.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
