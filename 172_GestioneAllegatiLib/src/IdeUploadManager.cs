/*
 * Collects patient attachments into a queue and uploads them to a cloud service, then stores the
 * returned cloud document id in the database. Callers follow a session protocol.
 * InizializzaAllegatiDaInviare claims the manager for a caller name. AggiungiAllegatoDaInviare
 * fills the allegatiUnivoci queue through LogicLettura.SearchAllegatoById.
 * ProcessaAllegatiDaInviare uploads the queue with UploadMassivoAllegati and then releases the
 * session, so the cycle must start again. Each upload decrypts the local file, sends it through
 * LogicCloud and writes the cloud id back to the attachment and its same-named duplicates. The
 * caller name, the in-use flag and the queue are the state shared across these calls.
 */
using Beans;
using Beans.Interface;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using GestioneAllegatiLib.Tipi;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;


namespace GestioneAllegatiLib
{
    public class IdeUploadManager
    {
        private ILog logger = LogManager.GetLogger(typeof(IdeUploadManager));
        /// <summary>
        /// Connection parameters parsed from the Millewin DSN string; every logic object and
        /// adapter built in the first constructor shares them.
        /// </summary>
        private DBConnectionParams pars;
        private LogicImpostazioni logicUtils;
        private LogicEncryption criptLogica;
        private LogicAggiunta aggiuntaFileLogica;
        private LogicLettura letturaDaDbLogica;
        /// <summary>
        /// Doctor used to rename files and as the default owner in the patient check of
        /// AggiungiAllegatoDaInviare.
        /// </summary>
        private IUser medicoLoggato;
        /// <summary>
        /// Bound to a titolare and a logged doctor; the two-id constructor replaces the instance
        /// built by the single-id one.
        /// </summary>
        private LogicCloud logicaCloud;
        private IPatientAdapter<IPaziente> patientAdapter;

        /// <summary>
        /// Upload queue, filled only by SearchAllegatoById; recreated on initialization and cleared
        /// after each processing run.
        /// </summary>
        private Dictionary<string, ExtendedAttachment> allegatiUnivoci = new Dictionary<string, ExtendedAttachment>();

        /// <summary>
        /// Caller that owns the current session; null or empty means no owner, and initialization
        /// succeeds only in that state.
        /// </summary>
        private string nameExternalProgram;
        /// <summary>
        /// True only while ProcessaAllegatiDaInviare is uploading; every public entry point refuses
        /// to work while it is set.
        /// </summary>
        private bool uploadManagerInUso;
        private IUserAdapter<IUser> userBridgeAdapter;

        /// <summary>
        /// Builds all collaborators from the Millewin DSN; here the titolare and the logged doctor
        /// are the same user.
        /// </summary>
        public IdeUploadManager(string idMedico)
        {
            pars = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            logicUtils = new LogicImpostazioni(pars);
            criptLogica = new LogicEncryption();
            aggiuntaFileLogica = new LogicAggiunta(pars, logicUtils, criptLogica);
            userBridgeAdapter = new UserAdapter(pars);
            patientAdapter = new PazienteAdapter(pars);

            // The raw id is wrapped so the lookup receives its IdStr form.
            IIdMw thisIdMw = new IdMwUser(idMedico);
            medicoLoggato = userBridgeAdapter.GetUserFromId(thisIdMw.IdStr);

            logicaCloud = new LogicCloud(pars, logicUtils);
            // The cloud logic must exist before LogicLettura, which receives it as a dependency.
            logicaCloud.SetMedicoSilent(medicoLoggato, medicoLoggato);
            letturaDaDbLogica = new LogicLettura(pars, logicUtils, logicaCloud);

            // Starts with no owner and not uploading, so the first InizializzaAllegatiDaInviare
            // can succeed.
            nameExternalProgram = "";
            uploadManagerInUso = false;
        }

        /// <summary>
        /// Runs the single-id constructor for the logged doctor first. It then rebuilds logicaCloud
        /// and letturaDaDbLogica around the titolare, discarding the instances created there.
        /// </summary>
        public IdeUploadManager(string idMedicoTitolare, string idMedicoLoggato) : this(idMedicoLoggato)
        {
            // When both ids are equal, the already loaded user is reused instead of a second
            // lookup.
            var medicoTitolare = idMedicoTitolare.Equals(idMedicoLoggato) ? medicoLoggato : userBridgeAdapter.GetUserFromId(new IdMwUser(idMedicoTitolare).IdStr);
            logicaCloud = new LogicCloud(pars, logicUtils);
            logicaCloud.SetMedicoSilent(medicoTitolare, medicoLoggato);
            letturaDaDbLogica = new LogicLettura(pars, logicUtils, logicaCloud);
        }

        /// <summary>
        /// Delegates to the current cloud logic, which the two-id constructor may have rebound to
        /// another titolare.
        /// </summary>
        public bool CloudEnabled { get => logicaCloud.CloudEnabled; }


        /// <summary>
        /// Takes ready-made logic objects and sets only these four fields. The upload path through
        /// UploadMassivoAllegati receives its cloud logic as a parameter.
        /// </summary>
        public IdeUploadManager(LogicEncryption CriptLogica, LogicAggiunta AggiuntaFileLogica, LogicLettura LetturaDaDbLogica, IUser MedicoLoggato)
        {
            criptLogica = CriptLogica;
            aggiuntaFileLogica = AggiuntaFileLogica;
            letturaDaDbLogica = LetturaDaDbLogica;
            medicoLoggato = MedicoLoggato;
        }

        /// <summary>
        /// Returns true only if every attachment has a local path, renames to a non-null list and
        /// uploads every resulting file. A failure on one item clears the result but the loop goes
        /// on. An empty list returns true. visualizzaForm only decides whether the progress form is
        /// shown; the form still counts progress.
        /// </summary>
        public bool UploadMassivoAllegati(List<ExtendedAttachment> allegati, LogicCloud cLogic, IPaziente pazienteVisitato, ref string message, bool visualizzaForm = true, bool isGroup = false)
        {
            bool retVal = true;
            try
            {
                //Raggruppo i pazienti (per id millewin interno)
                allegati.Sort(delegate (ExtendedAttachment x, ExtendedAttachment y)
                {
                    // Sorting by internal patient id makes files of the same patient consecutive,
                    // so the check below can reuse the cloud session. Example: ids B, A, B become
                    // A, B, B, and the second B is sent without regenerating.
                    return x.AllegatoOriginario.IdPazienteMw.IdStr.CompareTo(y.AllegatoOriginario.IdPazienteMw.IdStr);
                });

                //settare form di attesa con numero pazienti
                using (frmLoading frm = new frmLoading())
                {
                    // Set by the form's stop event and checked before each item, so a stop takes
                    // effect after the current attachment.
                    bool continua = true;
                    // The count passed is the number of attachments, not of distinct patients.
                    frm.SetPazienti(allegati.Count);
                    if (visualizzaForm)
                    {
                        frm.Show();
                        frm.BringToFront();
                    }

                    frm.stopImport += delegate
                    {
                        continua = false;
                    };

                    int allegatiInviati = 0;
                    // Patient of the last file handled, carried across iterations for the
                    // session-reuse test.
                    IPaziente pazientePrecedente = null;
                    for (int i = 0; i < allegati.Count && continua; i++)
                    {
                        try
                        {
                            frm.increment();
                            if (!string.IsNullOrEmpty(allegati[i].AllegatoOriginario.FullPathName))
                            {
                                // One source attachment can yield several Allegato after
                                // conversion and renaming; each one is uploaded on its own.
                                string[] allegatoConvertito = AllegatiUtils.ConvertIfNeeded(allegati[i].AllegatoOriginario.FullPathName, criptLogica);
                                List<Allegato> allegatoFormattato = aggiuntaFileLogica.CambiaNomeAllegato(allegati[i].AllegatoOriginario, allegatoConvertito, medicoLoggato);
                                List<Allegato> allegatiDuplicati = new List<Allegato>();
                                if (allegati[i].Duplicati != null)
                                {
                                    foreach (ExtendedAttachment duplicato in allegati[i].Duplicati)
                                    {
                                        // Duplicates are renamed against the same converted files,
                                        // so their NomeFile can match the main file's in
                                        // UploadSingoloAllegato.
                                        allegatiDuplicati.AddRange(aggiuntaFileLogica.CambiaNomeAllegato(duplicato.AllegatoOriginario, allegatoConvertito, medicoLoggato));
                                    }
                                }

                                if (allegatoFormattato != null)
                                {
                                    foreach (Allegato singoloAllegato in allegatoFormattato)
                                    {
                                        bool rigeneraSessione = true;


                                        // There are three cases. The same patient as the previous
                                        // file reuses the session without a lookup. The visited
                                        // patient is used without a database read. Any other
                                        // patient is read from the database. Only the first case
                                        // clears rigeneraSessione.
                                        if (pazientePrecedente != null && singoloAllegato.IdPazienteMw.IdStr == pazientePrecedente.IdMw.IdStr)
                                            rigeneraSessione = false;
                                        else if (pazienteVisitato != null && singoloAllegato.IdPazienteMw.IdStr == pazienteVisitato.IdMw.IdStr)
                                            pazientePrecedente = pazienteVisitato;
                                        else
                                            pazientePrecedente = letturaDaDbLogica.GetPaziente(singoloAllegato.IdPazienteMw.IdStr);

                                        if (isGroup)
                                        {
                                            // This changes the title on the Allegato object
                                            // itself, before it is uploaded.
                                            singoloAllegato.Titolo = "Gruppo di allegati: " + singoloAllegato.Titolo;
                                        }

                                        bool retValLocal = UploadSingoloAllegato(cLogic, singoloAllegato, pazientePrecedente, rigeneraSessione, allegatiDuplicati, ref message);
                                        if (retValLocal)
                                        {
                                            allegatiInviati++;
                                        }
                                        // The &= keeps a single failure in the overall result,
                                        // while allegatiInviati still counts the successes for the
                                        // log.
                                        retVal &= retValLocal;
                                    }
                                }
                                else
                                {
                                    retVal = false;
                                }
                            }
                            else
                            {
                                retVal = false;
                                if (logger.IsWarnEnabled)
                                {
                                    logger.Warn("Allegato " + allegati[i].AllegatoOriginario.Id + " non presente in locale. Impossibile inviare");
                                }
                            }
                        }
                        catch (Exception exin)
                        {
                            // An exception on one attachment only marks the batch failed; later
                            // attachments are still tried.
                            retVal = false;
                            logger.Error(exin);
                        }
                    }
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info(allegatiInviati.ToString() + " allegati inviati a cloud su " + allegati.Count.ToString());
                    }
                    frm.Close();
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                logger.Error(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns true only when the cloud returns a non-empty document id and writing that id to
        /// the database succeeds. A null patient skips the upload entirely and ends in the failure
        /// branch. changepatient tells the cloud call whether to switch session to newPatient.
        /// </summary>
        private bool UploadSingoloAllegato(LogicCloud cLogic, Allegato aConv, IPaziente newPatient, bool changepatient, List<Allegato> duplicatiConvertiti, ref string message)
        {
            bool retVal = false;
            string documentIdToElab = null;
            if (newPatient != null)
            {
                using (var streamToUpload = criptLogica.GetDecryptedStream(aConv.FullPathName))
                {
                    // The note is read from the database with CaricaNota and sent with the file,
                    // its name, title and insertion date.
                    documentIdToElab = cLogic.ChangePatientAndUpload(newPatient, streamToUpload as MemoryStream, aConv.Id,
                        letturaDaDbLogica.CaricaNota(aConv), aConv.NomeFile, aConv.Titolo, aConv.DataInserimento,
                        changepatient, ref message);
                }
            }
            // An empty id covers both a missing patient and a failed upload.
            if (!string.IsNullOrEmpty(documentIdToElab))
            {
                retVal = aggiuntaFileLogica.AggiungiCloudId(aConv, documentIdToElab);

                if (!retVal)
                {
                    if (logger.IsWarnEnabled)
                    {
                        logger.Warn("Allegato " + aConv.Id + " errore nell'aggiunta dell'id cloud su database");
                    }
                    // After the delete, retVal stays false and the duplicates below are left
                    // without the deleted document id.
                    cLogic.DeleteDocument(documentIdToElab);
                }
                try
                {
                    // Duplicates receive the id only after the main write succeeded, and only
                    // those whose file name equals this file's. Example: a source converted to
                    // a.pdf and b.pdf. While a.pdf is uploaded, only the duplicate named a.pdf
                    // gets its id. Failed writes for duplicates are ignored and exceptions only
                    // logged, so they never change the return value.
                    if (retVal && duplicatiConvertiti != null)
                    {
                        foreach (Allegato duplicato in duplicatiConvertiti)
                        {
                            if (!string.IsNullOrEmpty(duplicato.NomeFile) && duplicato.NomeFile == aConv.NomeFile)
                            {
                                aggiuntaFileLogica.AggiungiCloudId(duplicato, documentIdToElab);
                            }
                        }
                    }
                }
                catch (Exception exin)
                {
                    logger.Warn(exin);
                }
            }
            else
            {
                if (logger.IsWarnEnabled)
                {
                    logger.Warn("Allegato " + aConv.Id + " - fallito invio al cloud");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Claims the session for nameCaller and starts an empty queue, discarding leftovers. It
        /// refuses during an upload and whenever any owner is set, including the same caller name.
        /// </summary>
        public bool InizializzaAllegatiDaInviare(string nameCaller, bool showMessagebox)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UploadManager.InizializzaAllegatiDaInviare");
            }
            if (uploadManagerInUso)
            {
                logger.Warn("InizializzaAllegatiDaInviare: impossibile inizializzare: mentre invia gli allegati di " + nameExternalProgram);
                if (showMessagebox)
                    MessageBox.Show("Impossibile inizializzare. Upload manager già in uso ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (string.IsNullOrEmpty(nameExternalProgram))
            {
                nameExternalProgram = nameCaller;
                allegatiUnivoci = new Dictionary<string, ExtendedAttachment>();
                return true;
            }
            else
            {
                logger.Warn("InizializzaAllegatiDaInviare: impossibile inizializzare per " + nameCaller + " mentre è utilizzato da " + nameExternalProgram);
                if (showMessagebox)
                    MessageBox.Show("Impossibile inizializzare. Upload manager già in uso ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        
        /// <summary>
        /// Looks up tipo and numero in the database first. If nothing is found they keep "" and -1
        /// and are passed on unchanged.
        /// </summary>
        public bool AggiungiAllegatoDaInviare(string codicePaziente, string rowid, string nameCaller, bool showMessagebox)
        {
            string tipo = "";
            int numero = -1;
            letturaDaDbLogica.SearchAllegatoData(codicePaziente, rowid, ref tipo, ref numero);
            return AggiungiAllegatoDaInviare(codicePaziente, rowid, tipo, numero, nameCaller, showMessagebox);
        }

        /// <summary>
        /// Runs its checks in order: initialized, same caller, not uploading, cloud enabled. Then
        /// it branches on the logged doctor's automatic-upload setting. In both branches the
        /// patient must belong to the titolare (by default the logged doctor) and have a non-empty
        /// fiscal code.
        /// </summary>
        public bool AggiungiAllegatoDaInviare(string codicePaziente, string rowid, string tipo, int numero, string nameCaller, bool showMessagebox, string idTitolarePazienteStr = "")
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UploadManager.AggiungiAllegatoDaInviare");
            }
            if (string.IsNullOrWhiteSpace(nameExternalProgram))
            {
                if (showMessagebox)
                    MessageBox.Show("Impossibile fare l'aggiunta degli allegati: upload manager non inizializzato ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger.Warn("Impossibile fare l'upload degli allegati: upload manager non inizializzato ");
                return false;
            }
            if (nameCaller != nameExternalProgram)
            {
                logger.Warn("AggiungiAllegatoDaInviare: impossibile aggiungere per " + nameCaller + " mentre è utilizzato da " + nameExternalProgram);
                if (showMessagebox)
                    MessageBox.Show("Impossibile inviare. Upload manager già in uso ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (uploadManagerInUso)
            {
                logger.Warn("AggiungiAllegatoDaInviare: impossibile aggiungere. Sta già inviando il programma " + nameExternalProgram);
                if (showMessagebox)
                    MessageBox.Show("Impossibile inviare. Upload manager già in uso ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!logicaCloud.CloudEnabled)
            {
                logger.Warn("Cloud non abilitato");
                return false;
            }
            if (logicUtils.GetUploadAutomatico(medicoLoggato))
            {
                IIdMw thisIdMw = new IdMwPatient(codicePaziente);
                IPaziente thisPatient = patientAdapter.GetPatientFromId(thisIdMw.IdStr);
                var idTitolarePaziente = string.IsNullOrEmpty(idTitolarePazienteStr) ? medicoLoggato.IdMw.IdStr : idTitolarePazienteStr;
                if (thisPatient.IDTitolare.IdStr == idTitolarePaziente && !string.IsNullOrEmpty(thisPatient.CodiceFiscale))
                {
                    // Counts queued files, duplicates included, before the search. Example: two
                    // entries with one and zero duplicates give 3; if the new file is added as a
                    // duplicate the total becomes 4 and the method returns true.
                    int inCoda = allegatiUnivoci.Values.Sum(a => 1 + a.Duplicati.Count);
                    ExtendedAttachment aConv = letturaDaDbLogica.SearchAllegatoById(codicePaziente, rowid, tipo, numero, allegatiUnivoci);
                    // A non-empty Testo is logged as the existing cloud document id. Clearing the
                    // owner name makes later add and process calls refuse until the manager is
                    // initialized again.
                    if (aConv != null && !string.IsNullOrEmpty(aConv.AllegatoOriginario.Testo))
                    {
                        nameExternalProgram = string.Empty;
                        logger.Info(string.Format("Allegato a rowid {0} gia' caricato su cloud con document id {1}", rowid, aConv.AllegatoOriginario.Testo));
                        return false;
                    }
                    // Queued, alone or as a duplicate of a file already queued; an attachment not found is not.
                    return allegatiUnivoci.Values.Sum(a => 1 + a.Duplicati.Count) > inCoda;
                }
                else
                {
                    logger.Error("Paziente non valido o non appartenente al medico loggato");
                }
            }
            else
            {
                // Manual mode queues only when a message box is allowed and the user answers Yes.
                // It returns true after the search whether or not anything was added.
                if (showMessagebox && MessageBox.Show("Inviare al cloud l'allegato? ", "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    IIdMw thisIdMw = new IdMwPatient(codicePaziente);
                    IPaziente thisPatient = patientAdapter.GetPatientFromId(thisIdMw.IdStr);
                    var idTitolarePaziente = string.IsNullOrEmpty(idTitolarePazienteStr) ? medicoLoggato.IdMw.IdStr : idTitolarePazienteStr;
                    if (thisPatient.IDTitolare.IdStr == idTitolarePaziente && !string.IsNullOrEmpty(thisPatient.CodiceFiscale))
                    {
                        letturaDaDbLogica.SearchAllegatoById(codicePaziente, rowid, tipo, numero, allegatiUnivoci);
                        return true;
                    }
                    else
                    {
                        logger.Error("Paziente non valido o non appartenente al medico loggato");
                    }
                }
            }
            // Also reached for an invalid or foreign patient, and in manual mode when there is no
            // box or the user answers No.
            return false;
        }
        
        /// <summary>
        /// Applies the same ownership checks as AggiungiAllegatoDaInviare, then sets the in-use
        /// flag for the upload. A null visited patient means each patient is read from the database
        /// or reused from the previous file. It returns false for an empty queue.
        /// </summary>
        public bool ProcessaAllegatiDaInviare(string nameCaller, bool showMessagebox, bool showProgressBar = true, bool isGroup = false)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UploadManager.ProcessaAllegatiDaInviare");
            }
            bool retVal = false;
            if (string.IsNullOrWhiteSpace(nameExternalProgram))
            {
                if (showMessagebox)
                    MessageBox.Show("Impossibile fare l'upload degli allegati: upload manager non inizializzato ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger.Warn("Impossibile fare l'upload degli allegati: upload manager non inizializzato ");
                return retVal;
            }
            if (nameCaller != nameExternalProgram)
            {
                logger.Warn("ProcessaAllegatiDaInviare: impossibile inviare per " + nameCaller + " mentre è utilizzato da " + nameExternalProgram);
                if (showMessagebox)
                    MessageBox.Show("Impossibile inviare. Upload manager già in uso ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return retVal;
            }
            if (uploadManagerInUso)
            {
                logger.Warn("ProcessaAllegatiDaInviare: impossibile inviare. Sta già inviando il programma " + nameExternalProgram);
                if (showMessagebox)
                    MessageBox.Show("Impossibile inviare. Upload manager già in uso ", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return retVal;
            }
            try
            {
                uploadManagerInUso = true;
                if (allegatiUnivoci != null && allegatiUnivoci.Count > 0)
                {
                    logger.Info("Numero di allegati da inviare: " + allegatiUnivoci.Count.ToString());
                    var friendlyList = allegatiUnivoci.Values.ToList();
                    string message = string.Empty;
                    retVal = UploadMassivoAllegati(friendlyList, logicaCloud, null, ref message, showProgressBar, isGroup);
                }
                else
                {
                    if (showMessagebox)
                        MessageBox.Show("Nessun allegato da inviare");
                    logger.Info("Nessun allegato da inviare");
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // Runs after the try/catch, so even a failed or empty run clears the queue and owner;
            // the caller must initialize again before queuing more.
            allegatiUnivoci.Clear();
            nameExternalProgram = null;
            uploadManagerInUso = false;
            logger.Debug("Upload manager: fine invio, necessario re-inizializzare");

            return retVal;
        }

        
        /// <summary>
        /// Returns the file name of the last match, or an empty string when the rowid has no
        /// attachment.
        /// </summary>
        public string getNomeOriginario(string paziente, string rowidallegato)
        {
            string nomeOriginario = "";

            List<ExtendedAttachment> risultati = letturaDaDbLogica.GetAllegatoByRowid(paziente, rowidallegato);
            foreach (ExtendedAttachment att in risultati)
            {
                nomeOriginario = att.AllegatoOriginario.NomeFile;
            }
            return nomeOriginario;

        }
    }
}
