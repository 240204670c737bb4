/*
 * Handles the cloud side and the list filters of the attachment window: it links selected local
 * attachments or downloaded cloud documents to a clinical record, switches between the local and
 * cloud lists, previews a cloud document according to its type, uploads in bulk, exports, and
 * filters the visible list. The modalitaCloud flag, flipped by buttonVisualizzazioneCloud_Click,
 * decides whether the panel holds ctrlSingleFile or ctrlCloudFile controls. Selection, filtering
 * and checked-item queries act only on the control type that matches the current mode. Every
 * filter change goes through InizializzaFiltri, which repopulates the panel from allegati and then
 * calls FiltraListaAllegati to hide controls and uncheck the hidden ones. Most handlers log
 * exceptions instead of letting them reach the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    public partial class frmGestioneAllegati : Form
    {
        private void buttonCollegaAcc_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset at the end of the method. The early return after the
            // confirmation prompt skips that reset, so that path resets the cursor itself.
            Cursor = Cursors.WaitCursor;
            try
            {
                // Checked local attachments take priority. The cloud download-and-link branch runs
                // only when this list is empty.
                List<ExtendedAttachment> selectedAttachments = GetAllegatiSelezionati();
                if (selectedAttachments.Count > 0)
                {
                    // Answering No returns before any dialog opens or any link is made, so nothing
                    // is changed.
                    if (MessageBox.Show("Se gli allegati selezionati hanno una nota associata, questa potrebbe venire eliminata durante il processo. Continuare?", "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // The link dialog is disposed by the using block once the outcome has been
                    // read from its properties.
                    using (frmLinkAllegato frmLinkAllegato1 = new frmLinkAllegato(letturaDaDbLogica, pazienteVisitato.IdMw))
                    {

                        // The caption shown in the dialog is the count, for example "3 allegati
                        // selezionati". When exactly one attachment is selected and it has a path,
                        // that path is shown instead.
                        string pathFile = selectedAttachments.Count.ToString() + " allegati selezionati";
                        if (selectedAttachments.Count == 1 && !string.IsNullOrEmpty(selectedAttachments[0].AllegatoOriginario.FullPathName))
                        {
                            pathFile = selectedAttachments[0].AllegatoOriginario.FullPathName;
                        }

                        frmLinkAllegato1.SetPath(pathFile);


                        // Only OK leads to linking. Any other result falls through to the list
                        // refresh below.
                        if (frmLinkAllegato1.ShowDialog() == DialogResult.OK)
                        {
                            // esito stays false and the label stays empty when the chosen
                            // reference matches none of the branches, so the cloud title update is
                            // skipped.
                            bool esito = false;
                            string nomeEntitaCollegata = "";
                            RiferimentoAllegato? riferimento = frmLinkAllegato1.Riferimento;
                            if (riferimento.Value == RiferimentoAllegato.allegati)
                            {
                                // When no target attachment is chosen, the files are linked
                                // through LinkAllegatiInSciolti and nomeEntitaCollegata stays
                                // empty. A successful link then sends an empty title to the cloud.
                                if (frmLinkAllegato1.AllegatoSelezionato == null)
                                {
                                    esito = aggiuntaFileLogica.LinkAllegatiInSciolti(selectedAttachments, medicoLoggato.IdMw);
                                }
                                else
                                {
                                    Beans.Allegato allegatoScelto = frmLinkAllegato1.AllegatoSelezionato;
                                    esito = this.aggiuntaFileLogica.LinkAllegatiToAllegato(allegatoScelto, selectedAttachments, medicoLoggato.IdMw);
                                    // The label uses the target's insertion date, or the current
                                    // date when it has none, in dd-MM-yyyy form.
                                    if (allegatoScelto.DataInserimento.HasValue)
                                    {
                                        nomeEntitaCollegata = "Allegato del " + allegatoScelto.DataInserimento.Value.ToString("dd-MM-yyyy");
                                    }
                                    else
                                    {
                                        nomeEntitaCollegata = "Allegato del " + DateTime.Now.ToString("dd-MM-yyyy");
                                    }
                                }
                            }
                            else if (riferimento.Value == RiferimentoAllegato.accertamenti)
                            {
                                // Each remaining branch follows the same pattern: call the
                                // matching Link method, then build the label from a fixed prefix
                                // and one identifying field of the chosen record.
                                Accertamento accertamentoSelezionato = frmLinkAllegato1.AccertamentoSelezionato;
                                esito = aggiuntaFileLogica.LinkAllegatiToAccertamento(accertamentoSelezionato, selectedAttachments, medicoLoggato.IdMw);
                                nomeEntitaCollegata = "Accertamento: " + accertamentoSelezionato.Nome;
                            }
                            else if (riferimento.Value == RiferimentoAllegato.certificati)
                            {
                                Certificato certificatoSelezionato = frmLinkAllegato1.CertificatoSelezionato;
                                esito = aggiuntaFileLogica.LinkAllegatiToCertificato(certificatoSelezionato, selectedAttachments, medicoLoggato.IdMw);
                                nomeEntitaCollegata = "Certificato: " + certificatoSelezionato.Nome;
                            }
                            else if (riferimento.Value == RiferimentoAllegato.descrizioniProblemi)
                            {
                                SOVP descrizioneProblemaSelezionato = frmLinkAllegato1.DescrizioneProblemaSelezionato;
                                esito = aggiuntaFileLogica.LinkAllegatiToDescrizione(descrizioneProblemaSelezionato, selectedAttachments, medicoLoggato.IdMw);
                                nomeEntitaCollegata = "Descrizione: " + descrizioneProblemaSelezionato.Descrizione;
                            }
                            else if (riferimento.Value == RiferimentoAllegato.problemi)
                            {
                                Problema problemaSelezionato = frmLinkAllegato1.ProblemaSelezionato;
                                esito = aggiuntaFileLogica.LinkAllegatiToProblema(problemaSelezionato, selectedAttachments, medicoLoggato.IdMw);
                                nomeEntitaCollegata = "Problema: " + problemaSelezionato.Descrizione;
                            }
                            else if (riferimento.Value == RiferimentoAllegato.pianiterapeutici)
                            {
                                PianoTerapeutico pianoTerapeuticoSelezionato = frmLinkAllegato1.PianoTerapeuticoSelezionato;
                                esito = aggiuntaFileLogica.LinkAllegatiToPianoTerapeutico(pianoTerapeuticoSelezionato, selectedAttachments, medicoLoggato.IdMw);
                                nomeEntitaCollegata = "Piano Terapeutico: " + pianoTerapeuticoSelezionato.NumeroAutorizzazione;
                            }
                            else if (riferimento.Value == RiferimentoAllegato.concessioni)
                            {
                                Concessione autorizzazioneSelezionata = frmLinkAllegato1.ConcessioneSelezionata;
                                esito = aggiuntaFileLogica.LinkAllegatiToConcessione(autorizzazioneSelezionata, selectedAttachments, medicoLoggato.IdMw);
                                // The label falls back in order: the Ppip name, then the
                                // authorisation date, then the bare word. The date here uses
                                // slashes, unlike the dashed dates in the other labels.
                                if (autorizzazioneSelezionata.Ppip != null)
                                {
                                    nomeEntitaCollegata = "Autorizzazione: " + autorizzazioneSelezionata.Ppip.Nome;
                                }
                                else if (autorizzazioneSelezionata.DataAutorizzazione != null)
                                {
                                    nomeEntitaCollegata = "Autorizzazione: " + autorizzazioneSelezionata.DataAutorizzazione.Value.ToString("dd/MM/yyyy");
                                }
                                else
                                {
                                    nomeEntitaCollegata = "Autorizzazione";
                                }
                            }

                            // After a successful link, every attachment with a non-empty Testo
                            // gets its cloud title updated. Testo is passed as the cloud document
                            // key, the same value PopolaListaAllegatiCloud compares with cloud
                            // ids.
                            if (esito && this.cloudLogica.CloudEnabled)
                            {
                                foreach (ExtendedAttachment sa in selectedAttachments)
                                {
                                    if (!String.IsNullOrEmpty(sa.AllegatoOriginario.Testo))
                                    {
                                        cloudLogica.AggiornaTitolo(sa.AllegatoOriginario.Testo, nomeEntitaCollegata);
                                    }

                                }



                            }
                        }

                        // The list is refreshed whatever the dialog returned, so the panel
                        // reflects any links made.
                        this.MostraListaAllegati();
                    }
                }
                else
                {
                    // Reached only when no local attachment is checked. Only checked cloud files
                    // that GetCheckedCloud does not exclude as already present are offered for
                    // download.
                    List<ctrlCloudFile> checkedCloud = GetCheckedCloud();
                    if (checkedCloud.Count > 0)
                    {
                        // Each file gets its own confirmation. An exception on one file is logged
                        // and the loop moves on to the next.
                        foreach (ctrlCloudFile cl in checkedCloud)
                        {
                            try
                            {
                                // The question has the form "Scaricare e collegare l'allegato
                                // <title> del dd-MM-yyyy?". The date part is left out when the
                                // cloud document has none.
                                string domandaScaricamento = "Scaricare e collegare l'allegato " + cl.Attachment.Titolo;
                                if (cl.Attachment.Data != null)
                                {
                                    domandaScaricamento += " del " + cl.Attachment.Data.Value.ToString("dd-MM-yyyy");
                                }

                                domandaScaricamento += "?" + Environment.NewLine;

                                if (MessageBox.Show(domandaScaricamento, "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                                {
                                    bool res = false;

                                    // GetFileName drops any directory part of the cloud file name,
                                    // so the download always lands directly in the temp folder. A
                                    // later file with the same name reuses the path after this one
                                    // has been deleted.
                                    string nomeFile = System.IO.Path.GetFileName(cl.Attachment.NomeFile);
                                    string pathCompleto = System.IO.Path.Combine(System.IO.Path.GetTempPath(), nomeFile);

                                    // The file's existence at pathCompleto, checked next, decides
                                    // whether the link window opens.
                                    res = GetDocumentCrypted(cl.Attachment.Id, pathCompleto);
                                    if (System.IO.File.Exists(pathCompleto))
                                    {
                                        // The temporary copy is handed to the link window together
                                        // with the cloud id and annotation. It is deleted once
                                        // that window returns.
                                        formsAggiunta.MostraFinestraLinkAllegato(pathCompleto, cl.Attachment.Id, cl.Attachment.Annotazione);

                                        System.IO.File.Delete(pathCompleto);
                                    }
                                    // The list is refreshed after each accepted download, so it is
                                    // rebuilt once per confirmed file.
                                    MostraListaAllegati();
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex);
                            }
                        }
                    }

                    // Reapplies the visibility of the cloud buttons after the cloud branch,
                    // whether or not any file was checked.
                    DoCloudActions();
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            // Reached after either branch and after a logged exception, so the cursor is always
            // restored here except on the early No return.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Downloads a cloud document by id and writes it to pathCompleto through
        /// criptLogica.EncryptFile, the counterpart of the DecryptFile used by export. Returns true
        /// only when non-empty bytes were written without error. A null or empty download, or any
        /// exception (which is logged), gives false and may leave no file.
        /// </summary>
        private bool GetDocumentCrypted(string id, string pathCompleto)
        {
            bool toReturn = false;
            try
            {
                byte[] fileMemory = cloudLogica.GetDocument(id);
                if (fileMemory != null && fileMemory.Length > 0)
                {
                    using (Stream fileMemoryStream = new MemoryStream(fileMemory))
                    {
                        criptLogica.EncryptFile(fileMemoryStream, pathCompleto);
                        toReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            return toReturn;
        }

        /// <summary>
        /// Returns the checked cloud controls that are not flagged as already present. Outside
        /// cloud mode the modalitaCloud test fails for every control, so the list is empty;
        /// buttonCollegaAcc_Click relies on that in local mode.
        /// </summary>
        private List<ctrlCloudFile> GetCheckedCloud()
        {
            List<ctrlCloudFile> toReturn = new List<ctrlCloudFile>();

            foreach (Control ctrl in flowLayoutPanelAllegati.Controls)
            {
                if (this.modalitaCloud && (ctrl is ctrlCloudFile))
                {
                    ctrlCloudFile file = (ctrlCloudFile)ctrl;
                    if (file.IsChecked && !file.IsOnMillewin)
                    {
                        toReturn.Add(file);
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Sets the visibility of the cloud toolbar buttons from the cloud-enabled flag,
        /// rowidAllegato and the current user.
        /// </summary>
        private void DoCloudActions()
        {
            // The notification button builds up its state in steps, each narrowing the one before.
            // It ends visible only when cloud is enabled, rowidAllegato is empty, debugging is
            // active and titolare is a Dottore.
            toolStripButtonNotifica.Visible = cloudLogica.CloudEnabled && String.IsNullOrEmpty(rowidAllegato);
            //La notifica è un'operazione di debug e deve partire solo in caso di  MW Debugging
            toolStripButtonNotifica.Visible = toolStripButtonNotifica.Visible && AllegatiUtils.IsMwDebugging();

            if (this.titolare == null)
            {
                this.toolStripButtonNotifica.Visible = false;
            }
            else if (this.titolare.Tipo != TipoUtente.Dottore)
            {
                this.toolStripButtonNotifica.Visible = false;
            }


            // The notification button is enabled exactly when it ends up visible.
            toolStripButtonNotifica.Enabled = toolStripButtonNotifica.Visible;
            // The cloud view toggle also requires an empty rowidAllegato. Upload, download,
            // cloud-only delete, send-all and the filter group need only cloud to be enabled.
            buttonVisualizzazioneCloud.Visible = cloudLogica.CloudEnabled && String.IsNullOrEmpty(rowidAllegato);
            buttonVisualizzazioneCloud.Enabled = cloudLogica.CloudEnabled && String.IsNullOrEmpty(rowidAllegato);
            buttonUpload.Visible = cloudLogica.CloudEnabled;
            buttonDownload.Visible = cloudLogica.CloudEnabled;
            buttonCancellaSoloCloud.Visible = cloudLogica.CloudEnabled;
            toolStripButtonInviaTuttiCloud.Visible = cloudLogica.CloudEnabled;
            groupBoxFiltriCloud.Visible = cloudLogica.CloudEnabled;
        }

        /// <summary>
        /// Flips modalitaCloud and rebuilds the panel for the new mode. In cloud mode the patient's
        /// documents are fetched again on every switch, and the New menu is disabled.
        /// </summary>
        private void buttonVisualizzazioneCloud_Click(object sender, EventArgs e)
        {
            modalitaCloud = !modalitaCloud;
            if (modalitaCloud)
            {
                buttonVisualizzazioneCloud.Text = "Passa a visualizzazione Millewin";
                toolStripLabelCloud.Visible = true;
                toolStripDropDownButtonNew.Enabled = false;
                List<Beans.Allegato> allegatiCloud = cloudLogica.GetAllDocumentsForPatient();
                PopolaListaAllegatiCloud(allegatiCloud);
                // The radio caption follows the mode, because in cloud mode the "not" filter means
                // documents missing locally rather than documents missing from the cloud.
                radioButtonNoCloud.Text = "Non millewin";
            }
            else
            {
                buttonVisualizzazioneCloud.Text = "Passa a visualizzazione Cloud";
                toolStripLabelCloud.Visible = false;
                toolStripDropDownButtonNew.Enabled = true;
                MostraListaAllegati();
                radioButtonNoCloud.Text = "Non cloud";
            }
        }

        /// <summary>
        /// Rebuilds the panel with one ctrlCloudFile per cloud document, marking those that already
        /// have a local counterpart. The local attachment list is read once, and each cloud
        /// document is matched against it linearly. A failure is logged and may leave the panel
        /// partly filled.
        /// </summary>
        private void PopolaListaAllegatiCloud(List<Beans.Allegato> allegati)
        {
            try
            {
                SuspendLayout();
                this.flowLayoutPanelAllegati.Controls.Clear();
                List<ExtendedAttachment> listaLocale = this.letturaDaDbLogica.GetAllegati(pazienteVisitato.IdMw.IdStr, 0);

                foreach (Beans.Allegato a in allegati)
                {
                    // Find returns the first match. A cloud document with id X matches a local
                    // attachment whose Testo is X, or one whose Duplicati holds an entry with
                    // Testo X.
                    ExtendedAttachment f = listaLocale.Find(delegate (ExtendedAttachment aQui)
                    {
                        if (aQui.AllegatoOriginario.Testo == a.Id)
                            return true;
                        else
                        {
                            if (aQui.Duplicati != null && aQui.Duplicati.Count > 0)
                            {
                                foreach (ExtendedAttachment eA in aQui.Duplicati)
                                {
                                    if (eA.AllegatoOriginario.Testo == a.Id)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        return false;
                    });

                    // The second argument is true when a local match was found, and the match
                    // itself is passed along (null when there is none).
                    ctrlCloudFile ctl = new ctrlCloudFile(a, f != null, f);
                    ctl.ReadAllegatoCloud += this.ctrlAllegato_ReadAllegatoCloud;
                    ctl.SingleCloudCheckedChanged += ctrlAllegato_SingleCloudCheckedChanged;
                    flowLayoutPanelAllegati.Controls.Add(ctl);
                }

                // Nothing is checked in a freshly built panel, so every action button starts
                // disabled until a checkbox event re-enables it.
                DisabilitaBottone(buttonDelete);
                DisabilitaBottone(buttonCollegaAcc);
                DisabilitaBottone(buttonUpload);
                DisabilitaBottone(buttonDownload);
                DisabilitaBottone(buttonCancellaSoloCloud);

                ResetNoteDocumenti();
                this.ResumeLayout();
                // Applies the current date and cloud filters to the new controls right after
                // layout resumes.
                InizializzaFiltri();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Recomputes the selection counter and the action buttons whenever a cloud checkbox
        /// changes. Upload and download are never enabled by this handler.
        /// </summary>
        private void ctrlAllegato_SingleCloudCheckedChanged(object sender, EventArgs e)
        {
            List<Beans.Allegato> lista = GetAllegatiFromExtended(GetAllegatiSelezionati());
            // The counter reports only selected local attachments. Checked cloud files that are
            // not present locally are not counted.
            labelNumSelezionati.Text = "(Allegati selezionati: " + lista.Count.ToString() + ")";

            if (lista.Count > 0)
            {
                // Delete and cloud-only delete are enabled only when canDeleteOnCloud allows it
                // and no cloud-only file is also checked, so the two kinds of selection never mix
                // in one action. Linking stays disabled while anything local is selected.
                if (canDeleteOnCloud(lista))
                {
                    if (GetCheckedCloud().Count > 0)
                    {
                        this.DisabilitaBottone(buttonDelete);
                        this.DisabilitaBottone(buttonCancellaSoloCloud);
                    }
                    else
                    {
                        this.AbilitaBottone(buttonCancellaSoloCloud);
                        this.AbilitaBottone(buttonDelete);
                    }

                    this.DisabilitaBottone(buttonCollegaAcc);
                }
                else
                {
                    this.DisabilitaBottone(buttonDelete);
                    this.DisabilitaBottone(buttonCancellaSoloCloud);
                    this.DisabilitaBottone(buttonCollegaAcc);
                }
            }
            else
            {
                // With no local selection, linking is enabled exactly when a cloud-only file is
                // checked, which matches the download branch of buttonCollegaAcc_Click.
                if (GetCheckedCloud().Count > 0)
                {
                    this.DisabilitaBottone(buttonDelete);
                    this.DisabilitaBottone(buttonUpload);
                    this.DisabilitaBottone(buttonDownload);
                    this.AbilitaBottone(buttonCollegaAcc);
                    this.DisabilitaBottone(buttonCancellaSoloCloud);
                }
                else
                {
                    this.DisabilitaBottone(buttonDelete);
                    this.DisabilitaBottone(buttonUpload);
                    this.DisabilitaBottone(buttonDownload);
                    this.DisabilitaBottone(buttonCollegaAcc);
                    this.DisabilitaBottone(buttonCancellaSoloCloud);
                }
            }
        }

        /// <summary>
        /// Opens the clicked cloud document in the preview and moves the highlight to it. The
        /// previous control is unhighlighted only when it is a different one.
        /// </summary>
        private void ctrlAllegato_ReadAllegatoCloud(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                ctrlCloudFile ctrlAllegatoSelezionato = ((ctrlCloudFile)sender);
                this.SelezionaAllegato(ctrlAllegatoSelezionato);

                if (this.ctrlAllegatoVisualizzato != null && ctrlAllegatoVisualizzato != ctrlAllegatoSelezionato)
                    this.ctrlAllegatoVisualizzato.UnHighlight();
                this.ctrlAllegatoVisualizzato = ctrlAllegatoSelezionato;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fetches the chosen cloud document and shows it in the viewer that fits its type, filling
        /// the note box when the viewer has content.
        /// </summary>
        private void SelezionaAllegato(ctrlCloudFile ctrlAllegatoSelezionato)
        {
            if (ctrlAllegatoSelezionato == null)
                return;

            // Runs before the new document is fetched, even when the attachment turns out to be
            // null.
            this.eliminaFileTemporaneo();


            Beans.Allegato allegatoSelezionato = ctrlAllegatoSelezionato.Attachment;


            if (allegatoSelezionato == null)
                return;

            // The download happens outside the try, so a failure here reaches the caller's catch
            // in ctrlAllegato_ReadAllegatoCloud.
            byte[] byteArrAllegato = cloudLogica.GetDocument(ctrlAllegatoSelezionato.Attachment.Id);

            try
            {
                toolStripStatusLabel1.Text = "";
                this.statusStripBottom.Refresh();
                // Each branch switches to its own viewer, then loads the bytes, storing the
                // attachment in the viewer's Tag. When there are no bytes, the branch resets the
                // notes if a document is still loaded.
                if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.html)
                {
                    ShowWebBrowser();

                    if (byteArrAllegato != null && byteArrAllegato.Length > 0)
                    {
                        // The stream is assigned on the browser's own thread when the call comes
                        // from another thread.
                        if (webBrowser1.InvokeRequired)
                        {
                            webBrowser1.Invoke(new MethodInvoker(() =>
                            {
                                webBrowser1.DocumentStream = new MemoryStream(byteArrAllegato);
                                webBrowser1.Tag = allegatoSelezionato;
                            }));
                        }
                        else
                        {
                            webBrowser1.DocumentStream = new MemoryStream(byteArrAllegato);
                            webBrowser1.Tag = allegatoSelezionato;
                        }

                        textBoxNota.Enabled = true;
                        textBoxNota.Tag = ctrlAllegatoSelezionato.Attachment.Annotazione;


                        // The note box Tag keeps the note as loaded, with null turned into an
                        // empty string, and the text shows the same value.
                        if (textBoxNota.Tag != null)
                        {
                            textBoxNota.Text = textBoxNota.Tag.ToString();
                        }
                        else
                        {
                            textBoxNota.Tag = "";
                            textBoxNota.Text = "";

                        }
                    }
                    else
                    {
                        if (isDocumentLoaded())
                            this.ResetNoteDocumenti();
                    }
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.rtf || ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.rtf)
                {
                    ShowRichTextBox();

                    if (byteArrAllegato != null && byteArrAllegato.Length > 0)
                    {
                        Stream good = new MemoryStream(byteArrAllegato);
                        this.richTextBox1.LoadFile(good, RichTextBoxStreamType.RichText);
                        richTextBox1.Tag = allegatoSelezionato;

                        textBoxNota.Enabled = true;
                        textBoxNota.Tag = ctrlAllegatoSelezionato.Attachment.Annotazione;

                        if (textBoxNota.Tag != null)
                        {
                            textBoxNota.Text = textBoxNota.Tag.ToString();
                        }
                        else
                        {
                            textBoxNota.Tag = "";
                            textBoxNota.Text = "";

                        }

                        // Only this branch sets the note label caption.
                        labelNota.Text = "Nota al fascicolo: ";
                    }
                    else
                    {
                        if (isDocumentLoaded())
                            this.ResetNoteDocumenti();
                    }
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.pdf)
                {
                    // oldmode selects the older ctrlPdfReader viewer. Otherwise the bytes are
                    // loaded into pdfRenderer1.
                    if (oldmode)
                    {
                        ShowPdfViewer();

                        if (byteArrAllegato != null && byteArrAllegato.Length > 0)
                        {
                            using (MemoryStream streamCriptato = new MemoryStream(byteArrAllegato))
                            {
                                ctrlPdfReader1.Open(streamCriptato.ToArray());
                            }
                        }
                        else
                        {
                            if (isDocumentLoaded())
                                this.ResetNoteDocumenti();
                        }
                    }
                    else
                    {
                        this.ShowPdfViewerNew();
                        pdfRenderer1.Load(Elvetia.PdfiumViewer.PdfDocument.Load(new MemoryStream(byteArrAllegato)));
                    }

                    // In the PDF branch the note box is filled even when no bytes were received.
                    textBoxNota.Enabled = true;
                    textBoxNota.Tag = ctrlAllegatoSelezionato.Attachment.Annotazione;
                    if (textBoxNota.Tag != null)
                    {
                        textBoxNota.Text = textBoxNota.Tag.ToString();
                    }
                    else
                    {
                        textBoxNota.Tag = "";
                        textBoxNota.Text = "";
                    }
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.altro)
                {
                    // Unknown file types only switch the viewer and leave the note box as it was.
                    this.ShowUnknownFile();
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.documento)
                {
                    // The converter is created on first use and kept for later selections.
                    if (this.officeConversionClass == null) this.officeConversionClass = new OfficeConversionClass();
                    // temporaryFileConverted is the path of the converted PDF. An empty or
                    // whitespace-only result falls back to the unknown-file view.
                    temporaryFileConverted = officeConversionClass.ConvertToPdf(byteArrAllegato);
                    if (!string.IsNullOrWhiteSpace(temporaryFileConverted))
                    {
                        ShowPdfViewerNew();
                        pdfRenderer1.Load(Elvetia.PdfiumViewer.PdfDocument.Load(temporaryFileConverted));
                        pdfRenderer1.Rotation = Elvetia.PdfiumViewer.PdfRotation.Rotate0;
                        pdfRenderer1.Tag = allegatoSelezionato;
                    }
                    else
                    {
                        this.ShowUnknownFile();
                    }

                    // Office documents get their note through carica_la_nota instead of filling
                    // the note box inline.
                    carica_la_nota(allegatoSelezionato);
                }
                else
                {
                    ShowDocumentViewer();
                    if (byteArrAllegato != null && byteArrAllegato.Length > 0)
                    {
                        // Any document already open is closed and its Tag cleared before the new
                        // stream is loaded.
                        if (documentViewerMain.IsDocumentLoaded)
                        {
                            documentViewerMain.CloseDocument();
                            documentViewerMain.Tag = null;
                        }
                        documentViewerMain.LoadDocument(new MemoryStream(byteArrAllegato), "");
                        documentViewerMain.Tag = allegatoSelezionato;

                        textBoxNota.Enabled = true;
                        textBoxNota.Tag = ctrlAllegatoSelezionato.Attachment.Annotazione;

                        if (textBoxNota.Tag != null)
                        {
                            textBoxNota.Text = textBoxNota.Tag.ToString();
                        }
                        else
                        {
                            textBoxNota.Tag = "";
                            textBoxNota.Text = "";

                        }
                    }
                    else
                    {
                        if (isDocumentLoaded())
                            this.ResetNoteDocumenti();
                    }

                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Each radio button reapplies the filters. Radio buttons that share a container raise
        /// CheckedChanged on both the button losing the check and the one gaining it, so one switch
        /// can run InizializzaFiltri twice.
        /// </summary>
        private void radioButtonUploaded_CheckedChanged(object sender, EventArgs e)
        {
            InizializzaFiltri();
        }

        private void radioButtonNoCloud_CheckedChanged(object sender, EventArgs e)
        {
            InizializzaFiltri();
        }

        private void radioButtonTuttiCloud_CheckedChanged(object sender, EventArgs e)
        {
            InizializzaFiltri();
        }

        /// <summary>
        /// Uploads every attachment of the patient that is not yet synchronised, after a
        /// confirmation that states the count. A null or empty list only shows a message.
        /// </summary>
        private void toolStripButtonInviaTuttiCloud_Click(object sender, EventArgs e)
        {

            try
            {
                List<ExtendedAttachment> all = letturaDaDbLogica.GetAllegatiEstesiNonSincronizzatiPaziente(pazienteVisitato.IdMw);
                if (all != null && all.Count > 0)
                {
                    if (MessageBox.Show("Inviare " + all.Count.ToString() + " allegati su cloud?", "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        string message = String.Empty;
                        int allegatiInviati = 0;
                        // UploadMassivoAllegati reports overall success and returns the number
                        // sent through allegatiInviati. Any failure produces a generic message
                        // that points to the log.
                        if (UploadMassivoAllegati(all, cloudLogica, ref message, ref allegatiInviati))
                        {
                            MessageBox.Show(allegatiInviati.ToString() + " allegati inviati al cloud con successo ");
                        }
                        else
                        {
                            MessageBox.Show("Possibili errori durante l'invio al cloud. Consultare il log ");
                        }

                        // The list is refreshed after both success and failure so the cloud
                        // markers update.
                        MostraListaAllegati();
                    }
                }
                else
                {
                    MessageBox.Show("Nessun allegato trovato");
                }


            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

        /// <summary>
        /// Opens the administration dialog modally and reloads the list only when the dialog sets
        /// RealoadList. An exception leaves aggiornaLista false, so no reload happens.
        /// </summary>
        private void toolStripButtonNotifica_Click(object sender, EventArgs e)
        {

            bool aggiornaLista = false;
            try
            {
                using (frmAdmin frmAdmin = new frmAdmin(aggiuntaFileLogica, this.letturaDaDbLogica, cloudLogica, pazienteVisitato, titolare))
                {
                    frmAdmin.ShowDialog(this);
                    aggiornaLista = frmAdmin.RealoadList;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            if (aggiornaLista)
            {
                this.MostraListaAllegati();
            }
        }

        /// <summary>
        /// Saves a decrypted copy of the displayed attachment's file. The dialog filter puts the
        /// file's own extension first, so a ".pdf" source gives "Default|*.pdf|Tutti i file|*.*".
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // If no attachment has been displayed, this line throws; the exception is logged
                // and nothing is exported.
                string inputFilePath = ctrlAllegatoVisualizzato.Attachment.FullPathName;
                // Export goes ahead only when the stored path is set and the file exists on disk.
                // Otherwise the click does nothing.
                if (!string.IsNullOrEmpty(inputFilePath) && File.Exists(inputFilePath))
                {
                    string ext = Path.GetExtension(inputFilePath);
                    saveFileDialog1.Filter = "Default|*" + ext + "|Tutti i file|*.*";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog1.FileName))
                    {
                        this.criptLogica.DecryptFile(inputFilePath, saveFileDialog1.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }


        /// <summary>
        /// Checks or unchecks only the visible controls of the type that matches the current mode,
        /// so items hidden by the filters keep the unchecked state FiltraListaAllegati gave them.
        /// </summary>
        private void SelezionaTutto(bool v)
        {
            foreach (Control ctrl in flowLayoutPanelAllegati.Controls)
            {
                if (!this.modalitaCloud)
                {
                    if ((ctrl is ctrlSingleFile) && ctrl.Visible)
                    {
                        ((ctrlSingleFile)ctrl).IsChecked = v;
                    }
                }
                else
                {
                    if ((ctrl is ctrlCloudFile) && ctrl.Visible)
                    {
                        ((ctrlCloudFile)ctrl).IsChecked = v;
                    }
                }
            }


        }

        private void checkBoxDataApplica_CheckedChanged(object sender, EventArgs e)
        {
            InizializzaFiltri();
        }

        /// <summary>
        /// Builds the date and cloud filter values from the controls, repopulates the panel with
        /// the date-filtered or full allegati list, and then hides controls through
        /// FiltraListaAllegati.
        /// </summary>
        private void InizializzaFiltri()
        {
            DateTime? dataDa = null, dataA = null; bool? onCloud = null;
            if (checkBoxDataApplica.Checked)
            {
                // Both bounds are cut to midnight, so a picker time of 14:30 becomes the start of
                // that day. With the comparisons below, both ends of the range count as whole
                // inclusive days.
                dataDa = new DateTime(dateTimePickerDa.Value.Year, dateTimePickerDa.Value.Month, dateTimePickerDa.Value.Day);
                dataA = new DateTime(dateTimePickerA.Value.Year, dateTimePickerA.Value.Month, dateTimePickerA.Value.Day);

                if (allegati != null)
                {
                    // Paging restarts at page 1 of 1 before the list is repopulated.
                    this.currentPage = 1;
                    this.totalpages = 1;

                    // allegatiFiltrati keeps the date-filtered subset. Attachments without a
                    // displayed date are always excluded while the date filter is on.
                    this.allegatiFiltrati = allegati.FindAll(delegate (ExtendedAttachment a)
                    {
                        return a.DataVisualizzata.HasValue && a.DataVisualizzata.Value.Date >= dataDa && a.DataVisualizzata.Value.Date <= dataA;
                    });

                    PopolaListaAllegati(this.allegatiFiltrati);
                }
            }
            else
            {
                if (allegati != null)
                {
                    this.currentPage = 1;
                    this.totalpages = 1;
                    this.PopolaListaAllegati(allegati);
                }
                // allegatiFiltrati is null whenever no date filter is active.
                this.allegatiFiltrati = null;
                dataDa = null;
                dataA = null;

            }

            // NoCloud maps to false, Uploaded to true, and Tutti (or no checked button) to null,
            // meaning no cloud filter.
            if (radioButtonNoCloud.Checked)
            {
                onCloud = false;
            }
            else if (radioButtonUploaded.Checked)
            {
                onCloud = true;
            }
            else if (radioButtonTuttiCloud.Checked)
            {
                onCloud = null;
            }

            this.FiltraListaAllegati(dataDa, dataA, onCloud);
        }

        /// <summary>
        /// Shows or hides each control of the current mode's type. Every control is first made
        /// visible, then the date test is applied, then the cloud test only to controls still
        /// visible. A control that ends up hidden is unchecked, so hidden items cannot be included
        /// in an action. Controls of the other type are left untouched.
        /// </summary>
        private void FiltraListaAllegati(DateTime? dataDa, DateTime? dataA, bool? onCloudFilter)
        {
            SuspendLayout();
            foreach (Control ctrl in flowLayoutPanelAllegati.Controls)
            {
                if ((ctrl is ctrlSingleFile) && !this.modalitaCloud)
                {
                    ctrlSingleFile singleFile = (ctrlSingleFile)ctrl;
                    ctrl.Visible = true;
                    // While any filter is active, local controls hide their child entries through
                    // NascondiFiglio. With no filter they show them again.
                    if (dataA != null || dataDa != null || onCloudFilter != null)
                        singleFile.NascondiFiglio();
                    else
                        singleFile.VisualizzaFiglio();
                    // The date test runs only when both bounds are set, which InizializzaFiltri
                    // guarantees exactly when the date checkbox is on. An item with no date is
                    // hidden.
                    if (dataDa != null && dataA != null)
                    {
                        if (singleFile.AllegatoEsteso.DataVisualizzata != null)
                        {
                            DateTime dataAllegato = new DateTime(singleFile.AllegatoEsteso.DataVisualizzata.Value.Year, singleFile.AllegatoEsteso.DataVisualizzata.Value.Month, singleFile.AllegatoEsteso.DataVisualizzata.Value.Day);

                            if (dataAllegato >= dataDa && dataAllegato <= dataA)
                                ctrl.Visible = true;
                            else
                            {
                                ctrl.Visible = false;
                                singleFile.IsChecked = false;
                            }
                        }
                        else
                        {
                            ctrl.Visible = false;
                            singleFile.IsChecked = false;
                        }
                    }
                    if (onCloudFilter != null && ctrl.Visible)
                    {
                        // For local controls, true keeps only attachments on the cloud and false
                        // keeps only those not on the cloud. For example, with false an IsOnCloud
                        // control is hidden and unchecked.
                        if ((bool)onCloudFilter)
                        {
                            if (singleFile.IsOnCloud)
                                ctrl.Visible = true;
                            else
                            {
                                ctrl.Visible = false;
                                singleFile.IsChecked = false;
                            }
                        }
                        else
                        {
                            if (!singleFile.IsOnCloud)
                                ctrl.Visible = true;
                            else
                            {
                                ctrl.Visible = false;
                                singleFile.IsChecked = false;
                            }
                        }
                    }
                }
                else if ((ctrl is ctrlCloudFile) && this.modalitaCloud)
                {
                    ctrlCloudFile file = (ctrlCloudFile)ctrl;
                    ctrl.Visible = true;

                    if (dataDa != null && dataA != null)
                    {
                        if (file.Attachment.Data != null)
                        {
                            DateTime dataCloud = new DateTime(file.Attachment.Data.Value.Year, file.Attachment.Data.Value.Month, file.Attachment.Data.Value.Day);

                            if (dataCloud >= dataDa && dataCloud <= dataA)
                                ctrl.Visible = true;
                            else
                            {
                                ctrl.Visible = false;
                                file.IsChecked = false;
                            }
                        }
                        else
                        {
                            ctrl.Visible = false;
                            file.IsChecked = false;
                        }
                    }
                    // Cloud controls use the same flag that GetCheckedCloud uses to skip files:
                    // true keeps documents that are flagged, false keeps those that are not.
                    if (onCloudFilter != null && ctrl.Visible)
                    {
                        if ((bool)onCloudFilter)
                        {
                            if (file.IsOnMillewin)
                                ctrl.Visible = true;
                            else
                            {
                                ctrl.Visible = false;
                                file.IsChecked = false;
                            }
                        }
                        else
                        {
                            if (!file.IsOnMillewin)
                                ctrl.Visible = true;
                            else
                            {
                                ctrl.Visible = false;
                                file.IsChecked = false;
                            }
                        }
                    }
                }
            }
            ResumeLayout();
        }


        /// <summary>
        /// Changes to the date pickers refilter only while the date filter checkbox is on.
        /// Otherwise the new value waits until the checkbox is ticked.
        /// </summary>
        private void dateTimePickerDa_ValueChanged(object sender, EventArgs e)
        {
            if (checkBoxDataApplica.Checked)
            {
                InizializzaFiltri();
            }
        }

        private void dateTimePickerA_ValueChanged(object sender, EventArgs e)
        {
            if (checkBoxDataApplica.Checked)
            {
                InizializzaFiltri();
            }
        }

        /// <summary>
        /// Checks every visible control of the current mode and leaves filtered-out ones unchecked.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            SelezionaTutto(true);
        }

        /// <summary>
        /// Unchecks every visible control of the current mode. Hidden ones are already unchecked by
        /// the filter.
        /// </summary>
        private void buttonDeselezionaTutto_Click(object sender, EventArgs e)
        {
            SelezionaTutto(false);
        }




    }
}
