/*
 * Compares one patient's cloud documents with the local attachments and lets an administrator
 * repair or remove what does not match. The search button fills two shared lists: cloud documents
 * with no local attachment, and local attachments whose cloud id matches no cloud document. The
 * two per-patient delete buttons act on whatever those lists held at the last search, so a search
 * must run first. A separate button deletes every cloud document for the titular doctor. It then
 * clears the matching local cloud ids and sweeps each of the doctor's patients for leftovers.
 * Every destructive action also requires AllegatiUtils.IsMwDebugging() to return true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Beans;
using GestioneAllegatiLib;
using GestioneAllegati;
using GestioneAllegatiLib.Tipi;
using System.Linq;

namespace GestioneAllegati
{
    public partial class frmAdmin : Form
    {
        private log4net.ILog logger = log4net.LogManager.GetLogger(typeof(frmAdmin));

        private LogicCloud cloudLogica;
        private LogicLettura letturaDaDbLogica;
        private LogicAggiunta aggiuntaFileLogica;
        private IPaziente pazienteVisitato;
        private IUser medicoTitolare;
        /// <summary>
        /// Captured once in the constructor from AllegatiUtils.IsMwDebugging(). It gates the admin
        /// group and every delete button.
        /// </summary>
        bool enableAdmin;
        bool reloadForm;
        /// <summary>
        /// Set when any delete path has run, so the caller knows the attachment list it shows may
        /// be stale.
        /// </summary>
        public bool RealoadList { get { return reloadForm; } }
        /// <summary>
        /// Cloud documents of the current patient that no local attachment or duplicate points to.
        /// It is filled by findMancanti and consumed by buttonAdminOrfani_Click.
        /// </summary>
        List<Beans.Allegato> allCloudMancanti = new List<Beans.Allegato>();
        /// <summary>
        /// Local attachments whose non-blank cloud id matches no cloud document of the patient. It
        /// is filled by findSbagliati and consumed by buttonAdminCloudMissing_Click.
        /// </summary>
        List<ExtendedAttachment> allCloudSbagliati = new List<ExtendedAttachment>();


        public frmAdmin(LogicAggiunta aggiunta, LogicLettura lettur, LogicCloud cloud, IPaziente paziente, IUser userTitolare)
        {
            InitializeComponent();
            aggiuntaFileLogica = aggiunta;
            letturaDaDbLogica = lettur;
            cloudLogica = cloud;
            pazienteVisitato = paziente;
            medicoTitolare = userTitolare;
            // Both the group and the global delete button follow the debugging flag. The orphan
            // button starts disabled regardless, because it only makes sense after a search has
            // found something.
            enableAdmin = AllegatiUtils.IsMwDebugging();
            groupBoxAdmin.Enabled = enableAdmin;
            groupBoxAdmin.Visible = enableAdmin;
            buttonAdminOrfani.Enabled = false;
            buttonEliminaCloud.Enabled = enableAdmin;
        }

        private void buttonOrfani_Click(object sender, EventArgs e)
        {
         
            // The cloud call takes no patient argument, so it relies on the patient context the
            // cloud logic already holds. The local read uses the visited patient's id.
            var cloudPerPersona = cloudLogica.GetAllDocumentsForPatient();
            var allegatiPerPersona = letturaDaDbLogica.GetAllegati(pazienteVisitato.IdMw.IdStr); 

            // Null results become empty lists so both searches can run. With an empty cloud list,
            // every local attachment that has a cloud id counts as wrong.
            if (cloudPerPersona == null)
            {
                cloudPerPersona = new List<Beans.Allegato>();
            }
            if(allegatiPerPersona == null)
            {
                allegatiPerPersona = new List<ExtendedAttachment>();
            }
            // These calls overwrite the shared lists. If a search throws, the list keeps the
            // contents from the previous search.
            findMancanti(cloudPerPersona, allegatiPerPersona);
            findSbagliati(cloudPerPersona, allegatiPerPersona);

            labelWarningOrfani.Visible = false;

            try
            {
                if (allCloudMancanti != null)
                {
                    textBoxOrfani.Text = allCloudMancanti.Count.ToString();
                    if (allCloudMancanti.Count > 0)
                    {
                        labelWarningOrfani.Visible = true;
                    }
                    else
                    {
                        labelWarningOrfani.Visible = false;
                    }
                }
                else
                {
                    textBoxOrfani.Text = "0";
                    labelWarningOrfani.Visible = false;
                }
                // Evaluated before the second block below, so this button reflects only the orphan
                // count and the admin flag. A non-empty wrong-id list can show the warning without
                // enabling it.
                buttonAdminOrfani.Enabled = labelWarningOrfani.Visible && enableAdmin;
            }
            catch(Exception ex)
            {
                logger.Error(this, ex);
            }

            try
            {
                if (allCloudSbagliati != null)
                {
                    textBoxCloudMissing.Text = allCloudSbagliati.Count.ToString();
                    if (allCloudSbagliati.Count > 0)
                    {
                        // The same hint label serves both kinds of mismatch.
                        labelWarningOrfani.Visible = true;
                        buttonAdminCloudMissing.Enabled = enableAdmin;
                    }
                    else
                    {
                        buttonAdminCloudMissing.Enabled = false;
                    }
                }
                else
                {
                    textBoxCloudMissing.Text = "0";
                    buttonAdminCloudMissing.Enabled = false;
                }
            }
            catch(Exception ex  )
            {
                logger.Error(this , ex) ;
            }



        }

        /// <summary>
        /// Keeps a cloud document when Find returns null, meaning no local attachment has it as its
        /// own cloud id or any duplicate's. Example: cloud ids {A, B} and one local attachment with
        /// Testo A give [B].
        /// </summary>
        private void findMancanti(List<Allegato> allegatiCloud, List<ExtendedAttachment> allegatiQui)
        {
            try
            {
                this.allCloudMancanti = allegatiCloud.FindAll((aCloud) =>
                {
                    {
                        return (allegatiQui.Find((aQui) =>
                        {
                            // The cloud id of a local attachment is stored in
                            // AllegatoOriginario.Testo.
                            if (aQui.AllegatoOriginario != null && aQui.AllegatoOriginario.Testo == aCloud.Id) return true;
                            if (aQui.Duplicati != null && aQui.Duplicati.Count > 0)
                            {
                                foreach (var d in aQui.Duplicati)
                                {
                                    // Duplicate entries are read without a null check on
                                    // AllegatoOriginario. An exception here aborts the whole
                                    // search, and the catch below logs it.
                                    if (d.AllegatoOriginario.Testo == aCloud.Id) return true;
                                }
                            }
                            return false;
                        })) == null;//non ne esiste neanche uno che corrisponda
                    }
                });
            }
            catch(Exception ex )
            {
                logger.Error(this , ex) ;
            }
        }

        /// <summary>
        /// The mirror of findMancanti. Attachments with no original or a blank cloud id are
        /// skipped, because they were never uploaded. Example: a local Testo C with cloud ids {A,
        /// B} makes that attachment wrong.
        /// </summary>
        private void findSbagliati(List<Allegato> allegatiCloud, List<ExtendedAttachment> allegatiQui)
        {
            try
            {
                this.allCloudSbagliati = allegatiQui.FindAll((allLocale) =>
                {
                    if (allLocale.AllegatoOriginario == null) return false;
                    if (String.IsNullOrWhiteSpace(allLocale.AllegatoOriginario.Testo)) return false;
                    {//guarda sul cloud
                        return (allegatiCloud.Find((aCloud) =>
                        {
                            // A match on any duplicate's id also clears the attachment, so one
                            // surviving copy on the cloud is enough.
                            if (aCloud.Id == allLocale.AllegatoOriginario.Testo) return true;
                            if (allLocale.Duplicati != null && allLocale.Duplicati.Count > 0)
                            {
                                foreach (var d in allLocale.Duplicati)
                                {
                                    if (d.AllegatoOriginario.Testo == aCloud.Id) return true;
                                }
                            }
                            return false;
                        })) == null;
                    }
                });

            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
        }

        private void buttonAdminOrfani_Click(object sender, EventArgs e)
        {
            // The debugging check is repeated here, not taken from enableAdmin, so it reflects the
            // current state.
            if (allCloudMancanti.Count > 0 && AllegatiUtils.IsMwDebugging())
            {
                if (System.Windows.Forms.MessageBox.Show("Forzare la cancellazione degli allegati da cloud? " + Environment.NewLine +
                        "ATTENZIONE: se la cancellazione viene forzata su un paziente che non è stato ancora sincronizzato, potrebbe risultare impossibile ri-sincronizzare alcuni allegati", "Millewin",
                        System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // Disabled up front so a second click cannot repeat the deletions while the
                    // loop runs.
                    buttonAdminOrfani.Enabled = false;
                    foreach (var aC in allCloudMancanti)
                    {
                        try
                        {
                            // Each document is tried on its own, and an exception is logged
                            // without stopping the remaining deletions.
                            var success = cloudLogica.DeleteDocument(aC.Id);
                            if ( success)
                            {
                                // The local cloud id is cleared only when the cloud delete
                                // succeeded. The cloud bean itself is passed as the attachment to
                                // update.
                                aggiuntaFileLogica.AggiungiCloudId(aC , string.Empty);
                            }
                            // The flag is set even when the delete failed, so the caller reloads
                            // either way.
                            reloadForm = true;
                            if (logger.IsDebugEnabled)
                            {
                                if (success)
                                {
                                    logger.Debug("Cancellato allegato con id cloud " + aC.Id);
                                }
                                else
                                {
                                    logger.Debug("Errore nella cancellazione dell'allegato con id cloud " + aC.Id);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }
                    // Cleared rather than set to zero, because the list is not recomputed until
                    // the next search.
                    textBoxOrfani.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Enabling also brings the form forward, so it is visible again once a long operation
        /// ends.
        /// </summary>
        private void enable(bool en)
        {
            this.Enabled = en;
            if (en)
            {
                this.BringToFront();
            }
        }
        /// <summary>
        /// Flips the current state and marshals onto the UI thread when called from another thread.
        /// It relies on being called in pairs to restore the original state.
        /// </summary>
        private void toggleEnable()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate {
                    {
                        enable(!this.Enabled);

                    }
                }));
            }
            else
            {
                enable(!this.Enabled);
            }
        }


        private void buttonEliminaCloud_Click(object sender, EventArgs e)
        {
            {
                // Unlike the per-patient buttons, this path does not recheck the debugging flag.
                // It depends on the button's enabled state, which was set in the constructor.
                if (MessageBox.Show("Eliminare TUTTI i documenti memorizzati nel cloud per il medico " + medicoTitolare.Cognome + " " + medicoTitolare.Nome + "?", "Millewin",
                        System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    // The first toggle disables the form. The finally block toggles it back, so
                    // every return inside the try, including cancellation, re-enables it.
                    toggleEnable();
                    using (frmLoading loading = new frmLoading())
                    {
                        bool continua = true;
                        loading.SetMarquee();
                        loading.Show();
                        loading.BringToFront();
                        // Cancelling the loading dialog only sets this flag. Each loop checks it
                        // before its next item and returns, and the using block disposes the
                        // dialog.
                        loading.stopImport += delegate (object daMettere, EventArgs ev)
                        {
                            continua = false;
                        };
                        try
                        {
                            // Phase one covers every local attachment of the doctor. Progress
                            // counts attachments here and is reset to the patient count for phase
                            // two.
                            var allegati = letturaDaDbLogica.GetAllegatiMedico(medicoTitolare.IdMw.IdStr);
                            bool possoContinuare = true;
                            loading.SetPazienti(allegati.Count);
                            reloadForm = true;
                            foreach (var a in allegati)
                            {
                                if (!continua)
                                {
                                    return;
                                }
                                // Attachments without a cloud id are skipped, but they still
                                // advance the progress bar.
                                if (a.AllegatoOriginario != null && !string.IsNullOrWhiteSpace(a.AllegatoOriginario.Testo))
                                {
                                    var std = cloudLogica.DeleteDocument(a.AllegatoOriginario.Testo);
                                    if (!std)
                                    {
                                        if (logger.IsWarnEnabled)
                                        {
                                            logger.Warn("Impossibile cancellare da cloud l'id (cloud)" + a.AllegatoOriginario.Testo);
                                        }
                                    }
                                    if (std)
                                    {
                                        // On success, the cloud id is cleared on the attachment
                                        // and on each duplicate. A failure in the duplicates is
                                        // only logged as a warning, because the cloud copy is
                                        // already gone.
                                        aggiuntaFileLogica.AggiungiCloudId(a.AllegatoOriginario, string.Empty);
                                        try
                                        {
                                            if (a.Duplicati != null && a.Duplicati.Count > 0)
                                            {
                                                foreach (var d in a.Duplicati)
                                                {
                                                    aggiuntaFileLogica.AggiungiCloudId(d.AllegatoOriginario, string.Empty);
                                                }
                                            }
                                        }
                                        catch (Exception exdp)
                                        {
                                            logger.Warn(exdp);
                                        }
                                    }
                                    else
                                    {
                                        // A failed delete does not stop the loop. It only triggers
                                        // the confirmation after phase one.
                                        possoContinuare = false;
                                    }
                                }
                                loading.increment();
                            }
                            if (!possoContinuare)
                            {
                                var dlg = MessageBox.Show("Possibili errori nella cancellazione di allegati non orfani, consultare il log. Proseguendo, potrebbero essere cancellati alcuni allegati su cloud, ma non aggiornato il db locale. Proseguire con la cancellazione degli orfani?", "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (dlg == DialogResult.Yes)
                                {
                                    possoContinuare = true;
                                }
                            }
                            // Declining the prompt or having cancelled ends here, and phase two
                            // never runs.
                            if (!possoContinuare || !continua)
                            {
                                return;
                            }
                            // Phase two deletes every cloud document still listed under each
                            // patient's fiscal code, which removes documents no local attachment
                            // pointed to. It does not touch the local database. Failures are
                            // logged and the loop continues.
                            var lsPaz = letturaDaDbLogica.GetPazientiMedico(medicoTitolare.IdMw.IdStr);
                            loading.SetPazienti(lsPaz.Count);
                            try
                            {
                                foreach (var p in lsPaz)
                                {
                                    if (!continua)
                                    {
                                        return;
                                    }
                                    var orfaniPaz = cloudLogica.GetAllDocumentsForPatient(p.CodiceFiscale);
                                    if (orfaniPaz != null)
                                    {
                                        foreach (var o in orfaniPaz)
                                        {
                                            if (!continua)
                                            {
                                                return;
                                            }
                                            if (!String.IsNullOrWhiteSpace(o.Id) && !cloudLogica.DeleteDocument(o.Id))
                                            {
                                                logger.Error("Impossibile cancellare da cloud l'allegato con docID " + o.Id);
                                            }
                                        }
                                    }
                                    loading.increment();
                                }
                            }
                            catch (Exception exo)
                            {
                                logger.Error(exo);
                            }
                            // Reached only when both phases finish, because earlier returns leave
                            // closing to disposal.
                            loading.Close();
                        }
                        finally
                        {
                            toggleEnable();
                        }
                    }
                }
            }
        }

        private void buttonAdminCloudMissing_Click(object sender, EventArgs e)
        {
            if (allCloudSbagliati.Count > 0 && AllegatiUtils.IsMwDebugging()  )
            {
                // The button is disabled before confirmation. If the user cancels, it stays
                // disabled until a new search re-enables it.
                buttonAdminCloudMissing.Enabled = false;
                if (System.Windows.Forms.MessageBox.Show("Forzare la cancellazione locale degli id degli allegati cloud? " +Environment.NewLine+
                        "ATTENZIONE: se la cancellazione viene forzata su un paziente che non è stato ancora sincronizzato, potrebbe risultare impossibile ri-sincronizzare alcuni allegati", "Millewin",
                        System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // Only local data changes. Each wrong attachment and all its duplicates lose
                    // their cloud id, and no cloud call is made.
                    foreach(ExtendedAttachment eAlleg in allCloudSbagliati)
                    {
                        aggiuntaFileLogica.AggiungiCloudId(eAlleg.AllegatoOriginario, string.Empty);
                        reloadForm = true;
                        if (eAlleg.Duplicati != null){
                            foreach (ExtendedAttachment duplic in eAlleg.Duplicati)
                            {
                                aggiuntaFileLogica.AggiungiCloudId(duplic.AllegatoOriginario, string.Empty);
                            }
                        }
                    }
                    textBoxCloudMissing.Text = String.Empty;
                }
            }
        }
    }
}
