/*
 * Drives the attachment form's selection buttons and its document viewer area. Checkbox changes
 * rebuild the selection and switch the delete, download, upload, cloud-only delete and link
 * buttons on or off through the can* checks, which all ask cloudLogica.CheckIdCloud about each
 * selected attachment. The click handlers confirm with the user, call cloudLogica and
 * aggiuntaFileLogica for cloud and local work, and then redraw the list through
 * MostraListaAllegati. The Show* methods make exactly one viewer visible and set up the shared
 * zoom toolbar and search panel for it. isDocumentLoaded then reads whichever viewer is visible.
 */
using System;
using System.Windows.Forms;
using Beans;
using System.Collections.Generic;
using System.IO;
using GestioneAllegatiLib;
using Dedalus.MilleBridge.ScanningManager;
using GestioneAllegatiLib.Tipi;
using Eu.Teltaza.MilleCommons;
using Eu.Teltaza.MilleCommons.Utility;
using Beans.Vaccinazioni;
namespace GestioneAllegati
{
    public partial class frmGestioneAllegati : Form
    {
        #region mostra documenti
        /// <summary>
        /// Deletes the checked attachments in two stages: the cloud copies first, then the local
        /// database rows for those the cloud stage queued. Attachments it fails on are reported,
        /// and in debug mode the user may force their local removal.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The wait cursor is put back after the catch block, so an exception is logged and the
            // cursor is still restored.
            Cursor = Cursors.WaitCursor;
            try
            {
                List<ExtendedAttachment> allegatiSelezionati = GetAllegatiSelezionati();
                if (allegatiSelezionati.Count > 0)
                {
                    bool ret = false;
                    // The singular text is the default and is replaced with the plural text when
                    // more than one attachment is checked.
                    String msg = "Verrà cancellato " + allegatiSelezionati.Count + " allegato. Continuare? ";
                    if (allegatiSelezionati.Count > 1) msg = "Verranno cancellati " + allegatiSelezionati.Count + " allegati. Continuare? ";
                    if (MessageBox.Show(msg, "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Collects the attachments that may be removed locally. With the cloud
                        // enabled these are the ones whose cloud deletion succeeded plus those
                        // skipped because they have duplicates. With the cloud disabled they are
                        // the ones CheckIdCloud rejects.
                        ResetNoteDocumenti();
                        List<ExtendedAttachment> idAlleganti = new List<ExtendedAttachment>();
                        //cancello dal cloud
                        if (cloudLogica.CloudEnabled)
                        {
                            foreach (ExtendedAttachment a in allegatiSelezionati)
                            {
                                //se ha dei duplicati li salto. Così quando mostro la lista me li ripropone
                                //e vengono cancellati uno per uno. 
                                if (a.Duplicati == null || a.Duplicati.Count == 0)
                                {
                                    // The cloud document is addressed by the Testo field of the
                                    // original attachment. A false result keeps the attachment out
                                    // of the local deletion.
                                    bool esitoCancellazione = cloudLogica.DeleteDocument(a.AllegatoOriginario.Testo);
                                    if (esitoCancellazione)
                                    {
                                        idAlleganti.Add(a);
                                    }
                                    else
                                    {
                                        logger.Warn("Allegato " + a.AllegatoOriginario.Id + " non cancellato su cloud. Problemi sull'allegato cloud " + a.AllegatoOriginario.Testo);
                                    }
                                }
                                else
                                {
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("Allegato " + a.AllegatoOriginario.Id + " non cancellato realmente su cloud perchè presenta dei duplicati con lo stesso id");
                                    }
                                    // Queued for local deletion even though nothing was removed on
                                    // the cloud, so the shared cloud document stays in place for
                                    // the remaining duplicates.
                                    idAlleganti.Add(a);
                                }
                            }
                        }
                        else
                        {
                            foreach (ExtendedAttachment a in allegatiSelezionati)
                            {
                                // Without cloud access only attachments that fail CheckIdCloud are
                                // queued. The others stay untouched and fall into the count
                                // mismatch handled below.
                                if (!cloudLogica.CheckIdCloud(a.AllegatoOriginario))
                                {
                                    idAlleganti.Add(a);
                                }
                            }

                        }
                        //cancello dal db locale
                        if (idAlleganti.Count > 0)
                        {
                            // ret holds the result of the local deletion and decides the final
                            // warning.
                            ret = aggiuntaFileLogica.CancellaAllegati(idAlleganti, medicoLoggato);

                            //cancello da lista
                            if (allegati != null)
                            {
                                foreach (ExtendedAttachment file in idAlleganti)
                                {
                                    // An entry is removed only when both the attachment Id and the
                                    // patient IdEsa match, so rows of other patients that share
                                    // the same Id stay in the list.
                                    allegati.RemoveAll(a => (a.AllegatoOriginario.Id == file.AllegatoOriginario.Id) && (a.AllegatoOriginario.IdPazienteMw.IdEsa == file.AllegatoOriginario.IdPazienteMw.IdEsa));
                                }
                            }
                        }
                        else
                        {
                            // Nothing was queued, so there was no local failure to report. Only
                            // the count mismatch below can still warn.
                            ret = true;
                        }

                        // A mismatch means some attachment was neither removed from the cloud nor
                        // skipped for duplicates. For example, with 3 selected and one cloud
                        // deletion failing, idAlleganti holds 2 and this branch runs.
                        if (idAlleganti.Count != allegatiSelezionati.Count)
                        {
                            if (AllegatiUtils.IsMwDebugging())
                            {
                                // The forced local deletion is offered only when
                                // AllegatiUtils.IsMwDebugging returns true. Other users just get
                                // the warning in the else branch.
                                DialogResult res = MessageBox.Show(
                                    "Impossibile cancellare alcuni allegati per problemi con la sincronizzazione cloud. Forzare la cancellazione degli allegati in locale?"
                                    + Environment.NewLine + "ATTENZIONE: questa operazione potrebbe lasciare su cloud degli allegati orfani",
                                    "Millewin",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (res == DialogResult.Yes)
                                {
                                    // Picks the selected attachments whose Id is absent from
                                    // idAlleganti. Only the Id is compared here, not the patient.
                                    // In the example above this gives the single failed
                                    // attachment.
                                    List<ExtendedAttachment> aToCancel = allegatiSelezionati.FindAll(
                                        aCloud => (idAlleganti.Find(aQui => aQui.AllegatoOriginario.Id == aCloud.AllegatoOriginario.Id) == null)
                                        );
                                    // The && operator short-circuits, so if the first local
                                    // deletion already returned false the forced deletion is not
                                    // attempted at all.
                                    ret = ret && aggiuntaFileLogica.CancellaAllegati(aToCancel, medicoLoggato);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Non è stato possibile cancellare tutti gli allegati. Errori nella cancellazione Cloud",
                                                "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        // One warning covers both a failed queued deletion and a failed forced
                        // deletion.
                        if (!ret)
                        {
                            MessageBox.Show("Non è stato possibile cancellare tutti gli allegati dal db locale. Consultare il log",
                                            "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    //ricostruisci la lista
                    allegatiSelezionati = null;

                    // Runs whether the user answered Yes or No, so the list is redrawn even when
                    // the deletion was cancelled.
                    MostraListaAllegati();

                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shared CheckedChanged handler for the per-file checkboxes. The checkbox's parent must be
        /// a ctrlSingleFile, otherwise the cast throws.
        /// </summary>
        private void ctrlAllegato_SingleFileCheckedChanged(object sender, EventArgs e)
        {
            // Only a newly checked box loads data. Unchecking just recomputes the selection and
            // the buttons.
            if (((CheckBox)sender).Checked)
            {
                ctrlSingleFile ctrl_attachment = (ctrlSingleFile)((CheckBox)sender).Parent;
                Allegato allegato = ctrl_attachment.Attachment;
                if (allegato == null) return;

                // An empty FullPathName means the file data has not been read yet. getExtData
                // loads it, and the result is written back to the control so later checks see the
                // full record.
                if (String.IsNullOrEmpty(allegato.FullPathName))
                {
                    allegato = letturaDaDbLogica.getExtData(allegato).AllegatoOriginario;
                    ctrl_attachment.Attachment = allegato;
                }
            }


            List<ExtendedAttachment> allegatiSelezionati = GetAllegatiSelezionati();

            // The label counts the extended selection, while the button decisions below use the
            // list returned by GetAllegatiFromExtended.
            labelNumSelezionati.Text = "(Allegati selezionati: " + allegatiSelezionati.Count + ")";

            List<Allegato> allegativi = GetAllegatiFromExtended(allegatiSelezionati);
            // With an empty selection every action button is disabled in the else branch, so the
            // can* checks never run on an empty list. On an empty list their loops would leave the
            // result true.
            if (allegativi.Count > 0)
            {
                AbilitaBottone(buttonDelete);

                // Download, upload, cloud-only delete and link are decided one by one. Each button
                // is on only when every selected attachment passes its check.
                if (canBeDownloaded(allegativi))
                {
                    AbilitaBottone(buttonDownload);
                }
                else
                {
                    DisabilitaBottone(buttonDownload);
                }
                if (canBeUploaded(allegativi))
                {
                    AbilitaBottone(buttonUpload);
                }
                else
                {
                    DisabilitaBottone(buttonUpload);
                }
                if (canDeleteOnCloud(allegativi))
                {
                    AbilitaBottone(buttonCancellaSoloCloud);
                }
                else
                {
                    DisabilitaBottone(buttonCancellaSoloCloud);
                }

                // canLinkToAcc takes the extended list because it reads AllegatoOriginario itself.
                if (canLinkToAcc(allegatiSelezionati))
                {
                    AbilitaBottone(buttonCollegaAcc);
                }
                else
                {
                    DisabilitaBottone(buttonCollegaAcc);
                }

            }
            else
            {
                DisabilitaBottone(buttonDelete);
                DisabilitaBottone(buttonUpload);
                DisabilitaBottone(buttonDownload);
                DisabilitaBottone(buttonCollegaAcc);
                DisabilitaBottone(buttonCancellaSoloCloud);
            }

        }

        /// <summary>
        /// Switches the viewer area to the web browser. It closes or clears the other viewers and
        /// turns off the zoom and rotate tool buttons and the PDF search panel. The browser's own
        /// DocumentText is left as is, for the caller to fill.
        /// </summary>
        private void ShowWebBrowser()
        {
            // A document still open in documentViewerMain is closed before the control is hidden.
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.CloseDocument();
            }

            documentViewerMain.Visible = false;
            toolStripButtonActualSize.Enabled = false;
            toolStripButtonFitPage.Enabled = false;
            toolStripButtonLarghezza.Enabled = false;
            toolStripButtonRuotaAntiorario.Enabled = false;
            toolStripButtonButtonOrario.Enabled = false;
            // The zoom box is reset to 100 every time the viewer changes, so a zoom left over from
            // a previous document is not shown.
            toolStripTextBoxZoom.Text = "100";

            webBrowser1.Visible = true;

            richTextBox1.Text = "";
            richTextBox1.Tag = null;
            richTextBox1.Visible = false;

            ctrlPdfReader1.Visible = false;
            ctrlPdfReader1.ClosePdf();

            pdfRenderer1.Visible = false;
            // pdfRenderer1 is closed only when it holds a document, and its Tag is cleared with
            // it.
            if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Tag = null;
                pdfRenderer1.ClosePdf();
            }

            panelBottomSearch.Enabled = false;
            panelBottomSearch.Visible = false;

            ctrlUnknownType1.Visible = false;
        }

        /// <summary>
        /// Shows the placeholder control for files none of the viewers can display. All other
        /// viewers are hidden and emptied, including the web browser's content.
        /// </summary>
        private void ShowUnknownFile()
        {
            if (documentViewerMain.IsDocumentLoaded) {
                documentViewerMain.CloseDocument();
            }

            documentViewerMain.Visible = false;
            toolStripButtonActualSize.Enabled = false;
            toolStripButtonFitPage.Enabled = false;
            toolStripButtonLarghezza.Enabled = false;
            toolStripButtonRuotaAntiorario.Enabled = false;
            toolStripButtonButtonOrario.Enabled = false;
            toolStripTextBoxZoom.Text = "100";

            // The web browser is updated through Invoke when the call comes from another thread.
            // Invoke runs the lambda synchronously on the control's thread, so the browser is
            // already cleared when the method continues.
            if (webBrowser1.InvokeRequired)
            {
                webBrowser1.Invoke(new MethodInvoker(() =>
                {
                    webBrowser1.Visible = false;
                    webBrowser1.DocumentText = "";
                }));
            }
            else
            {
                webBrowser1.Visible = false;
                webBrowser1.DocumentText = "";
            }
            richTextBox1.Text = "";
            richTextBox1.Tag = null;
            richTextBox1.Visible = false;

            ctrlPdfReader1.Visible = false;
            ctrlPdfReader1.ClosePdf();

            pdfRenderer1.Visible = false;
            if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Tag = null;
                pdfRenderer1.ClosePdf();
            }

            panelBottomSearch.Enabled = false;
            panelBottomSearch.Visible = false;

            ctrlUnknownType1.Visible = true;
        }

        /// <summary>
        /// Shows documentViewerMain and turns on all five zoom and rotate buttons. Unlike the other
        /// Show* methods it does not close a document already loaded in documentViewerMain, so the
        /// caller can load first and show afterwards.
        /// </summary>
        private void ShowDocumentViewer()
        {
            documentViewerMain.Visible = true;
            toolStripButtonActualSize.Enabled = true;
            toolStripButtonFitPage.Enabled = true;
            toolStripButtonLarghezza.Enabled = true;
            toolStripButtonRuotaAntiorario.Enabled = true;
            toolStripButtonButtonOrario.Enabled = true;

            if (webBrowser1.InvokeRequired)
            {
                webBrowser1.Invoke(new MethodInvoker(() =>
                {
                    webBrowser1.Visible = false;
                    webBrowser1.DocumentText = "";
                }));
            }
            else
            {
                webBrowser1.Visible = false;
                webBrowser1.DocumentText = "";
            }

            toolStripTextBoxZoom.Text = "100";

            richTextBox1.Text = "";
            richTextBox1.Tag = null;
            richTextBox1.Visible = false;

            ctrlPdfReader1.Visible = false;
            ctrlPdfReader1.ClosePdf();

            pdfRenderer1.Visible = false;
            if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Tag = null;
                pdfRenderer1.ClosePdf();
            }

            panelBottomSearch.Enabled = false;
            panelBottomSearch.Visible = false;

            ctrlUnknownType1.Visible = false;
        }

        /// <summary>
        /// Shows the rich text box and hides the others. The box's current Text and Tag are kept,
        /// so the caller fills them.
        /// </summary>
        private void ShowRichTextBox()
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.CloseDocument();
            }

            documentViewerMain.Visible = false;
            toolStripButtonActualSize.Enabled = false;
            toolStripButtonFitPage.Enabled = false;
            toolStripButtonLarghezza.Enabled = false;
            toolStripButtonRuotaAntiorario.Enabled = false;
            toolStripButtonButtonOrario.Enabled = false;
            toolStripTextBoxZoom.Text = "100";

            if (webBrowser1.InvokeRequired)
            {
                webBrowser1.Invoke(new MethodInvoker(() =>
                {
                    webBrowser1.Visible = false;
                    webBrowser1.DocumentText = "";
                }));
            }
            else
            {
                webBrowser1.Visible = false;
                webBrowser1.DocumentText = "";
            }

            richTextBox1.Visible = true;

            ctrlPdfReader1.Visible = false;
            ctrlPdfReader1.ClosePdf();

            pdfRenderer1.Visible = false;
            if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Tag = null;
                pdfRenderer1.ClosePdf();
            }

            panelBottomSearch.Enabled = false;
            panelBottomSearch.Visible = false;

            ctrlUnknownType1.Visible = false;
        }

        /// <summary>
        /// Shows ctrlPdfReader1 with all five zoom and rotate buttons enabled. ctrlPdfReader1 is
        /// not closed here, and pdfRenderer1's document is disposed rather than closed through
        /// ClosePdf, with its Tag left as it was.
        /// </summary>
        private void ShowPdfViewer()
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.CloseDocument();
            }

            documentViewerMain.Visible = false;
            toolStripButtonActualSize.Enabled = true;
            toolStripButtonFitPage.Enabled = true;
            toolStripButtonLarghezza.Enabled = true;
            toolStripButtonRuotaAntiorario.Enabled = true;
            toolStripButtonButtonOrario.Enabled = true;
            toolStripTextBoxZoom.Text = "100";

            if (webBrowser1.InvokeRequired)
            {
                webBrowser1.Invoke(new MethodInvoker(() =>
                {
                    webBrowser1.Visible = false;
                    webBrowser1.DocumentText = "";
                }));
            }
            else
            {
                webBrowser1.Visible = false;
                webBrowser1.DocumentText = "";
            }

            richTextBox1.Text = "";
            richTextBox1.Tag = null;
            richTextBox1.Visible = false;

            ctrlPdfReader1.Visible = true;

            pdfRenderer1.Visible = false;
            if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Document.Dispose();
            }

            panelBottomSearch.Enabled = false;
            panelBottomSearch.Visible = false;

            ctrlUnknownType1.Visible = false;
        }

        /// <summary>
        /// Shows pdfRenderer1 together with the PDF search panel. Actual size stays disabled while
        /// fit page, width and both rotations are enabled.
        /// </summary>
        private void ShowPdfViewerNew()
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.CloseDocument();
            }

            documentViewerMain.Visible = false;
            toolStripButtonActualSize.Enabled = false;
            toolStripButtonFitPage.Enabled = true;
            toolStripButtonLarghezza.Enabled = true;
            toolStripButtonRuotaAntiorario.Enabled = true;
            toolStripButtonButtonOrario.Enabled = true;
            toolStripTextBoxZoom.Text = "100";

            if (webBrowser1.InvokeRequired)
            {
                webBrowser1.Invoke(new MethodInvoker(() =>
                {
                    webBrowser1.Visible = false;
                    webBrowser1.DocumentText = "";
                }));
            }
            else
            {
                webBrowser1.Visible = false;
                webBrowser1.DocumentText = "";
            }

            richTextBox1.Text = "";
            richTextBox1.Tag = null;
            richTextBox1.Visible = false;

            // ctrlPdfReader1 is only hidden here, not closed.
            ctrlPdfReader1.Visible = false;

            pdfRenderer1.Visible = true;

            panelBottomSearch.Enabled = true;
            panelBottomSearch.Visible = true;
            // resetSearchPdf(true) clears any earlier search state each time this viewer is shown.
            resetSearchPdf(true);

            ctrlUnknownType1.Visible = false;
        }

        /// <summary>
        /// Reports whether the visible viewer holds content. The branches are checked in order and
        /// the first visible control decides. When none is visible, for example while the
        /// unknown-type control is shown, the result is false.
        /// </summary>
        private Boolean isDocumentLoaded()
        {           
            if (documentViewerMain.Visible)
            {
                return documentViewerMain.IsDocumentLoaded;
            }
            else if (webBrowser1.Visible)
            {
                // The web browser and the rich text box count as loaded when their text is not
                // empty.
                if (string.IsNullOrEmpty(webBrowser1.DocumentText))
                {
                    return false;
                }

                return true;
            }
            else if (richTextBox1.Visible)
            {
                if (String.IsNullOrEmpty(richTextBox1.Text))
                {
                    return false;
                }

                return true;
            }
            else if (ctrlPdfReader1.Visible)
            {
                return ctrlPdfReader1.LoadedPdf;
            }
            else if (pdfRenderer1 != null && pdfRenderer1.Visible)
            {
                // pdfRenderer1 counts as loaded only with a document of at least one page. A null
                // Document or a page count of 0 gives false.
                if (pdfRenderer1.Document == null ||  pdfRenderer1.Document.PageCount < 1) return false;

                return true;
            }

            return false;
        }
        #endregion

        #region eventi
        /// <summary>
        /// Each EnabledChanged handler sends the new Enabled state to AbilitaBottone or
        /// DisabilitaBottone, so the matching call runs however the property was changed.
        /// </summary>
        private void buttonDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonDelete.Enabled)
                AbilitaBottone(buttonDelete);
            else
                DisabilitaBottone(buttonDelete);
        }
        private void buttonUpload_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonUpload.Enabled)
                AbilitaBottone(buttonUpload);
            else
                DisabilitaBottone(buttonUpload);
        }

        private void buttonDownload_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonDownload.Enabled)
                AbilitaBottone(buttonDownload);
            else
                DisabilitaBottone(buttonDownload);
        }
        private void buttonCancellaSoloCloud_EnabledChanged(object sender, EventArgs e)
        {
            if (buttonCancellaSoloCloud.Enabled)
                AbilitaBottone(buttonCancellaSoloCloud);
            else
                DisabilitaBottone(buttonCancellaSoloCloud);
        }
        #endregion

        /// <summary>
        /// Uploads the checked attachments to the cloud after a confirmation. The list is redrawn
        /// even when the user declines.
        /// </summary>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                List<ExtendedAttachment> fileSelezionati = GetAllegatiSelezionati();
                if (fileSelezionati.Count > 0)
                {
                    string msg = "Verrà inviato al cloud " + fileSelezionati.Count + " allegato. Continuare? ";
                    if (fileSelezionati.Count > 1) msg = "Verranno inviati al cloud " + fileSelezionati.Count + " allegati. Continuare? ";
                    if (MessageBox.Show(msg, "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        String message = string.Empty;
                        Int32 quanti = 0;
                        // A message is shown only when the upload returns false and also fills
                        // message. A false result with an empty message stays silent.
                        if (!UploadMassivoAllegati(fileSelezionati, cloudLogica, ref message, ref quanti))
                        {
                            if (!String.IsNullOrEmpty(message)) MessageBox.Show(message, "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    MostraListaAllegati();
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Brings each attachment's file data up to date, then passes the resulting list to
        /// IdeUploadManager.UploadMassivoAllegati for pazienteVisitato. quanti receives the number
        /// of attachments actually passed on, which may be fewer than were selected.
        /// </summary>
        private Boolean UploadMassivoAllegati(List<ExtendedAttachment> allegati, LogicCloud cLogic, ref String message, ref Int32 quanti)
        {            
            // toggleEnable flips Enabled rather than setting it, so the two calls must stay
            // paired. The form ends up enabled again only if it was enabled on entry. The second
            // call runs in a finally block, so an exception in between still restores the form.
            toggleEnable();
            try
            {
            IdeUploadManager idMng = new IdeUploadManager(criptLogica, aggiuntaFileLogica, letturaDaDbLogica, medicoLoggato);
            List<ExtendedAttachment> allegati_verificati = new List<ExtendedAttachment>();
            foreach(ExtendedAttachment em in allegati)
            {
                ExtendedAttachment newEm = em;
                // An attachment without a local path is reloaded through getExtData. It is kept
                // only if the second path check finds a value. One that already has a path is kept
                // as it is.
                if (String.IsNullOrEmpty(em.AllegatoOriginario.FullPathName))
                {
                    ExtendedAttachment allExtenden = letturaDaDbLogica.getExtData(em.AllegatoOriginario);
                    newEm.AllegatoOriginario = allExtenden.AllegatoOriginario;
                    if (!String.IsNullOrEmpty(em.AllegatoOriginario.FullPathName))
                    {
                        allegati_verificati.Add(newEm);
                    }
                }
                else
                {
                    allegati_verificati.Add(newEm);
                }
            }
            // The two trailing false arguments are passed as fixed values. Their meaning lies
            // inside IdeUploadManager.
            Boolean ret = idMng.UploadMassivoAllegati(allegati_verificati, cLogic, pazienteVisitato, ref message, false, false);
            quanti = allegati_verificati.Count;

            return ret;
            }
            finally
            {
                toggleEnable();
            }
        }

        /// <summary>
        /// Flips the form's Enabled state, through Invoke when called off the UI thread. Because it
        /// inverts the state, callers must pair the calls.
        /// </summary>
        private void toggleEnable()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    enable(!this.Enabled);
                }));
            }
            else
            {
                enable(!this.Enabled);
            }
        }
        private void enable(Boolean en)
        {
            this.Enabled = en;
        }

        /// <summary>
        /// Encrypts the given attachments one at a time through criptLogica.EncryptFile while a
        /// frmLoading window shows progress and offers a stop. It returns false only when an
        /// exception escapes the loop setup. Single-file failures are just logged and counted out.
        /// </summary>
        private Boolean CriptMassivoAllegati(List<ExtendedAttachment> allegati_input)
        {
            Boolean ret = true;
            List<ExtendedAttachment> allegati_verificati = new List<ExtendedAttachment>();
            // As in UploadMassivoAllegati, attachments without a path are reloaded and dropped if
            // the path is still empty afterwards.
            foreach (ExtendedAttachment em in allegati_input)
            {
                ExtendedAttachment newEm = em;
                if (String.IsNullOrEmpty(em.AllegatoOriginario.FullPathName))
                {
                    ExtendedAttachment allExtenden = letturaDaDbLogica.getExtData(em.AllegatoOriginario);
                    newEm.AllegatoOriginario = allExtenden.AllegatoOriginario;
                    if (!String.IsNullOrEmpty(em.AllegatoOriginario.FullPathName))
                    {
                        allegati_verificati.Add(newEm);
                    }
                }
                else
                {
                    allegati_verificati.Add(newEm);
                }
            }
            List<ExtendedAttachment> allegati = allegati_verificati;
            if (allegati != null && allegati.Count > 0)
            {
                try
                {
                    // Paired with the toggleEnable call after the catch block, so the form's
                    // Enabled state is flipped back even when an exception leaves the try.
                    toggleEnable();
                    using (frmLoading frm = new frmLoading())
                    {
                        Boolean continua = true;
                        // SetPazienti receives the attachment count, and increment is called once
                        // per attempted file.
                        frm.SetPazienti(allegati.Count);
                        frm.Show();
                        frm.BringToFront();

                        // The stop event clears continua, which ends the loop before the next
                        // file. The file in progress still completes.
                        frm.stopImport += new EventHandler((Object a, EventArgs c) =>
                        {
                            continua = false;
                        });

                        Int32 toti = 0;
                        // The & operator evaluates both sides, and the loop ends as soon as either
                        // the list is exhausted or continua is false.
                        for (Int32 i = 0; (i < allegati.Count) & continua; i++)
                        {
                            try
                            {
                                frm.increment();
                                // Only files for which EncryptFile returns true add to toti. An
                                // exception on one file is logged and the loop goes on.
                                if (criptLogica.EncryptFile(allegati[i]))
                                {
                                    toti++;
                                }
                            }
                            catch (Exception e)
                            {
                                logger.Error(e);
                            }
                        }

                        // Logs the outcome as encrypted count over total. For example, 7 successes
                        // out of 10 attachments give the log line "7 allegati criptati su 10".
                        if(logger.IsInfoEnabled) logger.Info(toti.ToString() + " allegati criptati su " + allegati.Count.ToString());
                        frm.Close();
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e);
                    ret = false;
                }
                toggleEnable();
            }
            else if (logger.IsInfoEnabled)
            {
                logger.Info("Nessun allegato trovato per il medico");
            }

            return ret;
        }

        /// <summary>
        /// Downloads the checked cloud attachments into the local main path, runs DoCloudActions
        /// and redraws the list.
        /// </summary>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                List<ExtendedAttachment> eAllegati = GetAllegatiSelezionati();
                List<Allegato> allegatiSel = GetAllegatiFromExtended(eAllegati);
                if (allegatiSel.Count > 0)
                {
                    // The plural text is used even for a single attachment.
                    String msg = "Verranno scaricati " + allegatiSel.Count + " allegati. Continuare? ";


                    if (MessageBox.Show(msg, "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        //CHIAMO IL download file passndo path e il nome file in modo da scaricarlo in locale

                        //scarico il file

                        Boolean dwnl = true;
                        foreach (Allegato abc in allegatiSel)
                        {
                            // The target file is named after NomeFile inside
                            // logicUtils.GetMainPath(). An existing file with the same name there
                            // gets the same path.
                            String path_in_tmp = Path.Combine(logicUtils.GetMainPath(), abc.NomeFile);
                            // Because && short-circuits, once one download fails
                            // GetDocumentCrypted is no longer called for the rest. With three
                            // attachments and the first failing, the other two are not downloaded.
                            dwnl = dwnl && GetDocumentCrypted(abc.Testo, path_in_tmp);
                        }


                        // DoCloudActions runs after the download loop whether or not every
                        // download succeeded.
                        DoCloudActions();

                        if (!dwnl)
                        {
                            MessageBox.Show("Errori durante il download. Consultare il log",
                                        "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }


                    }
                    MostraListaAllegati();
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// Removes the checked attachments from the cloud only, clearing their cloud id so the
        /// local copy stays available.
        /// </summary>
        private void buttonCancellaSoloCloud_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                List<ExtendedAttachment> eAllegati = GetAllegatiSelezionati();
                if (eAllegati.Count > 0)
                {
                    String msg = "Verranno cancellati " + eAllegati.Count + " allegati da cloud, ma rimarrano disponibili su Millewin. Continuare? ";

                    if (MessageBox.Show(msg, "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        Boolean ret = true;
                        // The deletion loop runs only outside modalitaCloud. In that mode ret
                        // stays true, nothing is deleted and no warning is shown.
                        if (!modalitaCloud)
                        {
                            foreach (ExtendedAttachment abc in eAllegati)
                            {
                                // Every selected attachment is attempted. iret is computed before
                                // it is combined into ret, so one failure does not skip the later
                                // ones.
                                Boolean iret = cloudLogica.DeleteDocument(abc.AllegatoOriginario.Testo);
                                if (iret)
                                {
                                    //aggiorno id cloud
                                    aggiuntaFileLogica.AggiungiCloudId(abc.AllegatoOriginario, "");

                                    // Duplicates share the cloud document, so their cloud id is
                                    // cleared as well. A failure here is only logged as a warning
                                    // and does not change ret.
                                    try
                                    {
                                        if (abc.Duplicati != null && abc.Duplicati.Count > 0)
                                        {
                                            foreach (ExtendedAttachment abd in abc.Duplicati)
                                            {
                                                aggiuntaFileLogica.AggiungiCloudId(abd.AllegatoOriginario, "");
                                            }
                                        }
                                    }
                                    catch (Exception dupEx)
                                    {
                                        logger.Warn(dupEx);
                                    }
                                }
                                ret = ret && iret;
                            }
                        }




                        if (!ret)
                        {
                            MessageBox.Show("Errori durante la cancellazione cloud. Consultare il log",
                                        "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Unlike the other handlers, the list is redrawn only after a Yes answer.
                        MostraListaAllegati();
                    }

                }


            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// True only when the cloud is enabled and every attachment passes CheckIdCloud and has no
        /// local path yet. The first failing attachment stops further CheckIdCloud calls through
        /// &amp;&amp;.
        /// </summary>
        private Boolean canBeDownloaded(List<Allegato> allegatiSel)
        {
            Boolean canToDo = true;
            if (cloudLogica.CloudEnabled)
            {
                foreach (Allegato abc in allegatiSel)
                {
                    canToDo = canToDo && cloudLogica.CheckIdCloud(abc) && String.IsNullOrEmpty(abc.FullPathName);

                }
            }
            else canToDo = false;
            return canToDo;
        }

        /// <summary>
        /// True only when the cloud is enabled and no attachment passes CheckIdCloud.
        /// </summary>
        private Boolean canBeUploaded(List<Allegato> allegatiSel)
        {
            Boolean canToDo = true;
            if (cloudLogica.CloudEnabled)
            {
                foreach (Allegato abc in allegatiSel)
                {
                    canToDo = canToDo && !cloudLogica.CheckIdCloud(abc);

                }
            }
            else
                canToDo = false;
            return canToDo;
        }

        /// <summary>
        /// Needs the cloud enabled and every attachment passing CheckIdCloud. modalitaCloud then
        /// forces false, which matches the cloud-only delete handler doing nothing in that mode.
        /// </summary>
        private Boolean canDeleteOnCloud(List<Allegato> allegatiSel)
        {
            Boolean canToDo = true;
            if (cloudLogica.CloudEnabled)
            {
                foreach (Allegato abc in allegatiSel)
                {
                    canToDo = canToDo && cloudLogica.CheckIdCloud(abc);

                }
            }
            else
                canToDo = false;
            return canToDo && !modalitaCloud;
        }

        /// <summary>
        /// Unlike the other checks, CloudEnabled is not consulted. The result is true when no
        /// selected attachment passes CheckIdCloud.
        /// </summary>
        private Boolean canLinkToAcc(List<ExtendedAttachment> allegatiSel)
        {
            Boolean canToDo = true;
            foreach (ExtendedAttachment abc in allegatiSel)
            {
                canToDo = canToDo && !cloudLogica.CheckIdCloud(abc.AllegatoOriginario);

            }
            return canToDo;
        }
    }
}
