/*
 * Stores a file or a scanned image as an attachment of one patient, optionally tied to one of the
 * patient's records, and then may send it to the cloud. The string-id constructor loads the doctor
 * and the patient from the database and builds the logic objects on shared connection parameters.
 * It also gives the cloud logic the patient's owner doctor and the patient. Each entry point ends
 * in AggiungiNuovoAllegatoDaFile, either directly or after a dialog where the user picks the
 * target record. That method stores the attachment and then decides, from user settings and cloud
 * availability, whether to call Uploada. Errors after construction are logged, not thrown.
 */
using Beans;
using Beans.Abstract;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using log4net;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using System;
using System.IO;
using System.Windows.Forms;
using Utility;

namespace GestioneAllegati
{
    public class IdeAggiuntaAllegati
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(IdeAggiuntaAllegati));
        private IUser medicoLoggato;
        private IPaziente pazienteVisitato;
        private LogicImpostazioni logicUtils;
        private LogicAggiunta aggiuntaFileLogica;
        private LogicLettura letturaDaDbLogica;
        private LogicCloud cloudLogica;
        private LogicEncryption cryptoLogica;

        /// <summary>
        /// Each id is wrapped in IdMwUser or IdMwPatient, and its IdStr is used for the lookup. If
        /// either lookup returns null the constructor throws, so the other methods can use both
        /// objects without null checks.
        /// </summary>
        public IdeAggiuntaAllegati(string idMedico, string codicePaziente)
        {
            // Every logic object below shares this one set of connection parameters, which comes
            // from the program's database connection string.
            DBConnectionParams dbpm = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            IUserAdapter<IUser> userAdapt = new UserAdapter(dbpm);
            medicoLoggato = userAdapt.GetUserFromId(new IdMwUser(idMedico).IdStr);

            IPatientAdapter<IPaziente> patientAdapt = new PazienteAdapter(dbpm);
            pazienteVisitato = patientAdapt.GetPatientFromId(new IdMwPatient(codicePaziente).IdStr);

            if (pazienteVisitato == null || medicoLoggato == null)
            {
                throw new Exception("Necessario inizializzare medico e paziente");
            }

            // The order matters: LogicLettura takes the LogicCloud instance, so cloudLogica has to
            // exist before it, and LogicAggiunta takes the encryption logic built on the line
            // before.
            logicUtils = new LogicImpostazioni(dbpm);
            cryptoLogica = new LogicEncryption();
            aggiuntaFileLogica = new LogicAggiunta(dbpm, logicUtils, cryptoLogica);
            cloudLogica = new LogicCloud(dbpm, logicUtils);
            letturaDaDbLogica = new LogicLettura(dbpm, logicUtils, cloudLogica);
            IUser medicoCode = null;
            // The cloud context is keyed on the patient's owner doctor. When the logged-in
            // doctor's id as passed equals the owner's IdStr, the user already loaded is reused;
            // otherwise the owner is loaded by id.
            if ((pazienteVisitato.IDTitolare.IdStr) == idMedico)
            {
                medicoCode = medicoLoggato;
            }
            else
            {
                medicoCode = userAdapt.GetUserFromId(pazienteVisitato.IDTitolare.IdStr);
            }
            // Both cloud setters run here, before any method can reach Uploada.
            cloudLogica.SetMedicoSilent(medicoCode, medicoLoggato);
            cloudLogica.SetPatient(pazienteVisitato, true);
        }

        /// <summary>
        /// Takes ready-made collaborators as they are, with no null checks, and skips the
        /// owner-doctor lookup and cloud setup done by the other constructor; the caller has to
        /// prepare cloudLogica.
        /// </summary>
        public IdeAggiuntaAllegati(IUser medicoLog, IPaziente pazienteVis, LogicImpostazioni logicUt, LogicAggiunta logicAdd, LogicLettura logicLettura, LogicCloud logicInternet, LogicEncryption cryptoLogic)
        {
            medicoLoggato = medicoLog;
            pazienteVisitato = pazienteVis;
            logicUtils = logicUt;
            aggiuntaFileLogica = logicAdd;
            letturaDaDbLogica = logicLettura;
            cloudLogica = logicInternet;
            cryptoLogica = cryptoLogic;
        }

        /// <summary>
        /// Attaches directly only when both a row id and a reference kind are given. Otherwise it
        /// opens the link dialog, and isExternalCaller only changes how that dialog is placed.
        /// </summary>
        public void AggiungiDaFile(String rowidAllegato, RiferimentoAllegato? riferimentoAllegato, String fileName, bool isExternalCaller = false)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeAggiuntaAllegati.AggiungiDaFile");
            }
            if (!String.IsNullOrEmpty(rowidAllegato) && riferimentoAllegato != null)
            {
                AggiungiNuovoAllegatoDaFile(fileName, rowidAllegato, riferimentoAllegato, null, null);
            }
            else
            {
                MostraFinestraLinkAllegato(fileName, rowidAllegato, riferimentoAllegato, null, null, isExternalCaller);
            }
        }

        /// <summary>
        /// The outcome depends on the arguments. An empty idAll creates a plain patient attachment
        /// dated at insertion. An idAll with rifAll loads the referenced record for a description
        /// and date. An idAll with a null rifAll leaves allegato null, which ends in the "cannot
        /// add" message. A non-null idCloud means the file is already in the cloud, so no upload is
        /// offered.
        /// </summary>
        private void AggiungiNuovoAllegatoDaFile(string path, string idAll, RiferimentoAllegato? rifAll, string notaAllegato, string idCloud = null)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeAggiuntaAllegati.AggiungiNuovoAllegatoDaFile");
            }
            try
            {
                Allegato allegato = null;
                DateTime? dataVisualizzata = null;
                if (string.IsNullOrEmpty(idAll))
                {
                    allegato = aggiuntaFileLogica.AggiungiDaFileComeAllegatoAPaziente(medicoLoggato, pazienteVisitato.IdMw.IdStr, path, notaAllegato, idCloud);
                    dataVisualizzata = allegato.DataInserimento;
                }
                else if (rifAll != null)
                {
                    String desAll = "";
                    Accertamento dbAccertamento = null;
                    // Each case builds the description prefix and picks the date that Uploada
                    // later uses as the document's creation date. For example, an accertamento
                    // named "Emocromo" gives "Accertamento: Emocromo" and its registration date.
                    switch (rifAll)
                    {
                        case RiferimentoAllegato.accertamenti:
                            dbAccertamento = letturaDaDbLogica.RecuperaAccertamentoDaId(pazienteVisitato.IdMw, idAll);
                            desAll = "Accertamento: " + dbAccertamento.Nome;
                            dataVisualizzata = dbAccertamento.DataRegistrazione;
                            break;

                        case RiferimentoAllegato.certificati:
                            Certificato c = letturaDaDbLogica.RecuperaCertificatoDaId(pazienteVisitato.IdMw, idAll);
                            desAll = "Certificato: " + c.Nome;
                            dataVisualizzata = c.DataRegistrazione;
                            break;

                        case RiferimentoAllegato.descrizioniProblemi:
                            SOVP sovp = letturaDaDbLogica.RecuperaSovpDaId(pazienteVisitato.IdMw, idAll);
                            desAll = "Descrizione: " + sovp.Descrizione;
                            dataVisualizzata = sovp.DataOpen;
                            break;

                        case RiferimentoAllegato.problemi:
                            Problema problema = letturaDaDbLogica.RecuperaProblemaDaId(pazienteVisitato.IdMw, idAll);
                            desAll = "Descrizione: " + problema.Descrizione;
                            dataVisualizzata = problema.DataInizio;
                            break;

                        // If no therapy plan has this id, the same id is tried as a concession.
                        // When a concession is found, rifAll is switched to concessioni so the
                        // stored reference points to it. When neither is found, desAll stays
                        // empty, the date stays null and the reference remains pianiterapeutici.
                        case RiferimentoAllegato.pianiterapeutici:
                            PianoTerapeutico piano = letturaDaDbLogica.RecuperaPianoDaId(pazienteVisitato.IdMw, idAll);
                            if (piano != null)
                            {
                                desAll = "Piano Terapeutico: " + piano.Nome;
                                dataVisualizzata = piano.DataAutorizzazione;
                            }
                            else
                            {
                                Concessione cons = letturaDaDbLogica.RecuperaConcessioneDaId(pazienteVisitato.IdMw, idAll);
                                if (cons != null)
                                {
                                    desAll = "Autorizzazione: " + cons.DataAutorizzazione.ToString();
                                    dataVisualizzata = cons.DataAutorizzazione;
                                    rifAll = RiferimentoAllegato.concessioni;
                                }
                            }

                            break;

                        case RiferimentoAllegato.concessioni:
                            Concessione concessDesc = letturaDaDbLogica.RecuperaConcessioneDaId(pazienteVisitato.IdMw, idAll);
                            desAll = "Autorizzazione: " + concessDesc.DataAutorizzazione.ToString();
                            dataVisualizzata = concessDesc.DataAutorizzazione;
                            break;

                        // No record is loaded here; the date is the current time, and the
                        // description is "Allegato del " followed by that date in day-month-year
                        // form.
                        case RiferimentoAllegato.allegati:
                            dataVisualizzata = DateTime.Now;
                            desAll = "Allegato del " + dataVisualizzata.Value.ToString("dd-MM-yyyy");
                            break;

                        // For any other kind, the description is stored empty and no date is
                        // chosen.
                        default:
                            break;
                    }

                    allegato = aggiuntaFileLogica.AggiungiFileConRiferimento(medicoLoggato, pazienteVisitato.IdMw.IdStr, path, idAll, rifAll.Value, desAll, notaAllegato, idCloud);

                    // The accertamento is flagged only when the attachment was stored and the
                    // record was an accertamento. This has its own try, so a failure here is
                    // logged without skipping the upload step below.
                    try
                    {
                        if (allegato != null && dbAccertamento != null)
                        {
                            aggiuntaFileLogica.SetAllegatoInAccertamento(dbAccertamento.IdPazienteMw, dbAccertamento.Id, dbAccertamento.ValoreBreve, medicoLoggato.IdMw);
                        }
                    }
                    catch (Exception ex1)
                    {
                        logger.Error(ex1);
                    }
                }

                // Upload decision: with automatic upload on and cloud enabled, the file is sent at
                // once. With cloud enabled only, the user is asked first. With no cloud, only a
                // confirmation is shown.
                if (allegato != null && idCloud == null)
                {
                    if (logicUtils.GetUploadAutomatico(medicoLoggato) && cloudLogica.CloudEnabled)
                    {
                        Uploada(allegato, dataVisualizzata);
                    }
                    else if (cloudLogica.CloudEnabled)
                    {
                        DialogResult result = MessageBox.Show("Inviare l'allegato al cloud?", "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (result == DialogResult.Yes)
                        {
                            Uploada(allegato, dataVisualizzata);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Allegato aggiunto a Millewin", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (allegato != null && idCloud != null)
                {
                    MessageBox.Show("Allegato aggiunto a Millewin", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Impossibile aggiungere l'allegato", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Entry for a file not yet tied to a record: the row id and the reference kind are both
        /// null, and the dialog is not placed as for an external caller.
        /// </summary>
        public void MostraFinestraLinkAllegato(string nomeFile, String idCloud = null, string nota = null)
        {
            MostraFinestraLinkAllegato(nomeFile, null, null, idCloud, nota, false);
        }

        /// <summary>
        /// The dialog lets the user choose a record kind and a record. The chosen record's id is
        /// then passed as idAll with the chosen kind. Cancelling the dialog, or choosing a kind not
        /// listed below, adds nothing.
        /// </summary>
        private void MostraFinestraLinkAllegato(String nomeFile, String rowidAllegato, RiferimentoAllegato? riferimentoAllegato, String idCloud = null, string nota = null, bool external = false)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeAggiuntaAllegati.MostraFinestraLinkAllegato");
            }
            try
            {
                // The form gets the reading logic and the patient id so it can list that patient's
                // records; using disposes it after the chosen branch has run.
                using (frmLinkAllegato formCollegaAllegato = new frmLinkAllegato(letturaDaDbLogica, pazienteVisitato.IdMw))
                {
                    formCollegaAllegato.SetPath(nomeFile);
                    formCollegaAllegato.NotaAllegato = nota;
                    if (external)
                    {
                        formCollegaAllegato.ShowInTaskbar = false;
                        formCollegaAllegato.StartPosition = FormStartPosition.CenterScreen;
                    }
                    if (formCollegaAllegato.ShowDialog() == DialogResult.OK)
                    {
                        // Retrieve Riferimento value from formCollegaAllegato
                        RiferimentoAllegato? riferimento = formCollegaAllegato.Riferimento;

                        switch (riferimento)
                        {
                            // With no existing attachment selected, the caller's own row id and
                            // reference are passed through. From the public overload both are
                            // null, so a new plain attachment is created. With an attachment
                            // selected, the file is linked to that attachment's id as kind
                            // allegati.
                            case RiferimentoAllegato.allegati:
                                if (formCollegaAllegato.AllegatoSelezionato == null)
                                {
                                    AggiungiNuovoAllegatoDaFile(nomeFile, rowidAllegato, riferimentoAllegato, formCollegaAllegato.NotaAllegato, idCloud);
                                }
                                else
                                {
                                    AggiungiNuovoAllegatoDaFile(nomeFile, formCollegaAllegato.AllegatoSelezionato.Id, riferimento, formCollegaAllegato.NotaAllegato, idCloud);
                                }
                                break;

                            case RiferimentoAllegato.accertamenti:
                                String idAccertamento = formCollegaAllegato.AccertamentoSelezionato.Id;
                                string notaAllegato = formCollegaAllegato.NotaAllegato;
                                AggiungiNuovoAllegatoDaFile(nomeFile, idAccertamento, riferimento, notaAllegato, idCloud);
                                break;

                            case RiferimentoAllegato.certificati:
                                String idCertificato = formCollegaAllegato.CertificatoSelezionato.Id;
                                string notaCert = formCollegaAllegato.NotaAllegato;
                                AggiungiNuovoAllegatoDaFile(nomeFile, idCertificato, riferimento, notaCert, idCloud);
                                break;

                            case RiferimentoAllegato.descrizioniProblemi:
                                String idSovp = formCollegaAllegato.DescrizioneProblemaSelezionato.Id;
                                string notaCertSOVP = formCollegaAllegato.NotaAllegato;
                                AggiungiNuovoAllegatoDaFile(nomeFile, idSovp, riferimento, notaCertSOVP, idCloud);
                                break;

                            case RiferimentoAllegato.problemi:
                                String idProblema = formCollegaAllegato.ProblemaSelezionato.Id;
                                string notaCertProblema = formCollegaAllegato.NotaAllegato;
                                AggiungiNuovoAllegatoDaFile(nomeFile, idProblema, riferimento, notaCertProblema, idCloud);
                                break;

                            case RiferimentoAllegato.pianiterapeutici:
                                string idPiano = formCollegaAllegato.PianoTerapeuticoSelezionato.Id;
                                string notaCertPiano = formCollegaAllegato.NotaAllegato;
                                AggiungiNuovoAllegatoDaFile(nomeFile, idPiano, riferimento, notaCertPiano, idCloud);
                                break;

                            case RiferimentoAllegato.concessioni:
                                string idConcessione = formCollegaAllegato.ConcessioneSelezionata.Id;
                                string notaCertConcessione = formCollegaAllegato.NotaAllegato;
                                AggiungiNuovoAllegatoDaFile(nomeFile, idConcessione, riferimento, notaCertConcessione, idCloud);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// The scan runs inside the IdeScannerizzaAllegati constructor, using the doctor's driver
        /// setting and last saved scanner options. Its only result is the path of the encrypted
        /// file it saved.
        /// </summary>
        public void AggiungiDaScanner(string rowidAllegato, RiferimentoAllegato? riferimentoAllegato)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeAggiuntaAllegati.AggiungiDaScanner");
            }
            try
            {
                int usaTwain = logicUtils.GetScannerDriver(medicoLoggato);
                ScanProperties lastScanSettings = letturaDaDbLogica.GetOpzioniScanner(medicoLoggato.IdMw.IdStr);
                using (IdeScannerizzaAllegati scannerAllegati = new IdeScannerizzaAllegati(usaTwain, aggiuntaFileLogica, lastScanSettings))
                {
                    string pathCryptedScan = scannerAllegati.FileScannedCrypted;

                    if (!string.IsNullOrEmpty(pathCryptedScan))
                    {
                        // With no row id the user picks the target in the dialog. With a row id
                        // and a kind, AggiungiDaFile takes its direct path, because both are set.
                        // A row id without a kind adds nothing.
                        if (string.IsNullOrEmpty(rowidAllegato))
                        {
                            MostraFinestraLinkAllegato(pathCryptedScan, rowidAllegato, riferimentoAllegato);
                        }
                        else if (riferimentoAllegato != null)
                        {
                            AggiungiDaFile(rowidAllegato, riferimentoAllegato, pathCryptedScan);
                        }
                        else
                        {
                            MessageBox.Show("Nessun allegato aggiunto", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // The scanned file is deleted once the attach step returns. Both attach
                        // paths catch their own exceptions, so this deletion also runs when
                        // attaching failed.
                        File.Delete(pathCryptedScan);
                    }
                    else
                    {
                        MessageBox.Show("Nessun allegato aggiunto", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Decrypts the stored file and passes it to the cloud upload; the "as" cast yields null if
        /// the stream is not a MemoryStream. The creation date is taken from dataVisualizzata, then
        /// from DataInserimento, then from the current time.
        /// </summary>
        private void Uploada(Allegato a, DateTime? dataVisualizzata)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeAggiuntaAllegati.Uploada");
            }
            using (Stream stream = cryptoLogica.GetDecryptedStream(a.FullPathName))
            {
                DateTime dataCrazione = (dataVisualizzata != null) ? dataVisualizzata.GetValueOrDefault() :
                    (a.DataInserimento != null) ? a.DataInserimento.GetValueOrDefault() : DateTime.Now;

                string err = string.Empty;

                string result = cloudLogica.UploadDocument(stream as MemoryStream, a.Id, letturaDaDbLogica.CaricaNota(a), a.NomeFile, a.Titolo, dataCrazione, ref err);
                // The returned cloud id and the error text are checked separately. A non-empty id
                // is saved on the attachment even when an error text also comes back, and a
                // non-empty error is shown as a warning instead of the success message.
                if (!String.IsNullOrEmpty(result))
                {
                    aggiuntaFileLogica.AggiungiCloudId(a, result);
                }
                if (string.IsNullOrEmpty(err))
                {
                    MessageBox.Show("Allegato aggiunto e inviato al cloud", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(err, "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }
}
