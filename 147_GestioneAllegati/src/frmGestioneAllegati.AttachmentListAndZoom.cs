/*
 * Builds a paged list of attachment controls and shows the chosen attachment in the viewer that
 * fits its type: a web browser for HTML, a rich text box for RTF or plain text, one of two PDF
 * viewers, or a general document viewer. PopolaListaAllegati creates one ctrlSingleFile per
 * attachment on the current page and wires its ReadAllegato event. That event runs
 * ctrlAllegato_ReadAllegato, then apriAllegato, then SelezionaAllegato. SelezionaAllegato finds
 * the file, fetching database data or downloading from the cloud when needed, decrypts it, loads
 * it into a viewer, loads the note and reapplies the zoom mode. Shared state includes
 * ctrlAllegatoVisualizzato (the control on display), temporaryFileConverted (a converted PDF that
 * is deleted on the next selection) and isLoading. The zoom handlers check the viewers in a fixed
 * order, act on the first one that holds content, and keep toolStripTextBoxZoom showing the zoom
 * as a percentage.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Beans;
using Gnostice.Documents;
using Gnostice.Documents.Controls.WinForms;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using GestioneAllegati.Tipi;
using Elvetia.PdfiumViewer;
#endregion

namespace GestioneAllegati
{
    public partial class frmGestioneAllegati
    {
        /// <summary>
        /// Rebuilds the panel for the page in currentPage. isLoading stays true during the rebuild
        /// and is reset in the finally block, so it is cleared even when an exception is logged.
        /// </summary>
        private void PopolaListaAllegati(List<ExtendedAttachment> allegati = null)
        {
            try
            {
                isLoading = true;
                this.SuspendLayout();
                // Disposing a control also removes it from its parent's Controls collection, so
                // the loop runs from the last index down to keep the remaining indexes valid.
                for (int i = flowLayoutPanelAllegati.Controls.Count - 1; i >= 0; i--)
                {
                    flowLayoutPanelAllegati.Controls[i].Dispose();
                }

                flowLayoutPanelAllegati.Controls.Clear();
                // The displayed control was just disposed, so the reference is dropped; otherwise
                // apriAllegato would later call UnHighlight on a disposed control.
                ctrlAllegatoVisualizzato = null;

                // This is ceiling division. For example, 250 attachments with a pageSize of 100
                // give (250 + 99) / 100 = 3 pages, and 200 give 2. An empty list gives 0, which
                // the next step raises to 1 so the label reads "1 di 1".
                totalpages = (allegati.Count + pageSize - 1) / pageSize;
                if (totalpages == 0)
                {
                    totalpages = 1;
                }
                // The label reads "current di total", for example "2 di 3". Update repaints it at
                // once, before the loop that creates the controls.
                lblPage.Text = String.Format("{0} di {1}", currentPage.ToString(), totalpages);
                lblPage.Update();

                foreach (var allegato in GetPage(allegati, currentPage, pageSize))
                {
                    // The cloud check uses the record's original attachment, and its result marks
                    // the control as stored on the cloud. The control also receives whether the
                    // cloud is enabled and the maximum size.
                    bool isStoredOnCloud = cloudLogica.CheckIdCloud(allegato.AllegatoOriginario);

                    var ctrlAllegato = new ctrlSingleFile(allegato, isStoredOnCloud, cloudLogica.CloudEnabled, cloudLogica.MaxSize);

                    // ReadAllegato is the path by which a click leads to the attachment being
                    // shown; the checked-change handler is wired alongside it.
                    ctrlAllegato.ReadAllegato += ctrlAllegato_ReadAllegato;
                    ctrlAllegato.SingleFileCheckedChanged += ctrlAllegato_SingleFileCheckedChanged;

                    flowLayoutPanelAllegati.Controls.Add(ctrlAllegato);
                }
                // No attachment is selected after a rebuild, so the buttons that act on a
                // selection start disabled.
                DisabilitaBottone(buttonDelete);
                DisabilitaBottone(buttonCollegaAcc);
                DisabilitaBottone(buttonUpload);
                DisabilitaBottone(buttonDownload);
                DisabilitaBottone(buttonCancellaSoloCloud);

                // Clears whatever the previous attachment left in the viewers, along with the
                // note.
                ResetNoteDocumenti();
                this.ResumeLayout();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                isLoading = false;
            }
        }
        /// <summary>
        /// pageNumber is 1-based. Page 2 with a size of 100 skips 100 items and takes up to 100. A
        /// page past the end gives an empty list, and ToList returns the result as a separate list.
        /// </summary>
        private static IList<ExtendedAttachment> GetPage(IList<ExtendedAttachment> list, int pageNumber, int pageSize = 100)
        {
            return list.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// Closes only the first viewer found holding content, checked in this order: document
        /// viewer, web browser, rich text box, old PDF reader, new PDF renderer. It then always
        /// clears the note and the status text, and disables the note, export and open-with-default
        /// buttons.
        /// </summary>
        private void ResetNoteDocumenti()
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.CloseDocument();
                documentViewerMain.Tag = null;
            }
            else if (!string.IsNullOrEmpty(webBrowser1.DocumentText))
            {
                // When called off the UI thread, the browser is cleared through Invoke on its own
                // thread.
                if (webBrowser1.InvokeRequired)
                {
                    webBrowser1.Invoke(new MethodInvoker(() =>
                    {
                        webBrowser1.DocumentText = "";
                        webBrowser1.Tag = null;
                    }));
                }
                else
                {
                    webBrowser1.DocumentText = "";
                    webBrowser1.Tag = null;
                }
            }
            else if (!string.IsNullOrEmpty(richTextBox1.Text))
            {
                richTextBox1.Text = "";
                richTextBox1.Tag = null;
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                ctrlPdfReader1.ClosePdf();
                ctrlPdfReader1.Tag = null;
            }
            else if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Tag = null;
                pdfRenderer1.ClosePdf();
            }

            textBoxNota.Clear();
            // The note's Tag holds the note text as it was loaded, and an empty string stands for
            // "no note". carica_la_nota keeps the same rule.
            textBoxNota.Tag = "";
            DisabilitaBottone(buttonSalvaNota);
            toolStripButtonExport.Enabled = false;
            toolStripStatusLabel1.Text = "";
            toolStripApriDef.Enabled = false;
        }

        private void ctrlAllegato_ReadAllegato(object sender, EventArgs e)
        {
            // The cursor is restored after the try/catch, so it returns to the default even when
            // opening throws and the error is logged.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                ctrlSingleFile ctrlAllegato = (ctrlSingleFile)sender;
                apriAllegato(ctrlAllegato, true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reads the note for the attachment from the database into Tag and Text. A null result
        /// becomes an empty string in both, so Tag is never null after this call.
        /// </summary>
        private void carica_la_nota(Allegato allegatoSelezionato)
        {
            textBoxNota.Enabled = true;
            textBoxNota.Tag = letturaDaDbLogica.CaricaNota(allegatoSelezionato);
            if (textBoxNota.Tag != null)
            {
                textBoxNota.Text = textBoxNota.Tag.ToString();
            }
            else
            {
                textBoxNota.Tag = "";
                textBoxNota.Text = "";
            }
            labelNota.Text = "Nota al fascicolo: ";
        }

        /// <summary>
        /// With deseleziona true (a click), the previously displayed control is unhighlighted if it
        /// is a different control, and the clicked one is left as is. With false (the
        /// single-attachment case), this control is highlighted and checked. In both cases it
        /// becomes the displayed control.
        /// </summary>
        private void apriAllegato(ctrlSingleFile ctrlAllegato, bool deseleziona)
        {
            SelezionaAllegato(ctrlAllegato);
            if (deseleziona)
            {
                if (ctrlAllegatoVisualizzato != null && ctrlAllegatoVisualizzato != ctrlAllegato)
                {
                    ctrlAllegatoVisualizzato.UnHighlight();
                }
            }
            else
            {
                ctrlAllegato.Highlight();
                ctrlAllegato.Checked(true);
            }
            ctrlAllegatoVisualizzato = ctrlAllegato;
        }

        /// <summary>
        /// temporaryFileConverted is the PDF produced from an office document. The renderer is
        /// closed first because it may be showing that file. If Delete throws, the field is not
        /// cleared, so the next selection tries again.
        /// </summary>
        private void eliminaFileTemporaneo()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(temporaryFileConverted))
                {
                    if (pdfRenderer1.Document != null)
                    {
                        pdfRenderer1.Tag = null;
                        pdfRenderer1.ClosePdf();
                    }
                    if (System.IO.File.Exists(temporaryFileConverted))
                    {
                        System.IO.File.Delete(temporaryFileConverted);
                    }
                    temporaryFileConverted = null;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the attachment of the given control: it resolves the path, decrypts the file and
        /// loads it into the viewer that matches TipoAllegato. Errors after the path checks are
        /// logged, and the export and open buttons then stay as they were.
        /// </summary>
        private void SelezionaAllegato(ctrlSingleFile ctrlAllegatoSelezionato)
        {
            if (ctrlAllegatoSelezionato == null)
                return;
            // Any converted file from the previous selection is removed before a new attachment is
            // loaded.
            eliminaFileTemporaneo();
            Allegato allegatoSelezionato = ctrlAllegatoSelezionato.Attachment;
            if (allegatoSelezionato == null)
                return;
            // With no path, the extended record is read from the database, and its original
            // attachment replaces the control's Attachment, so later steps and later selections
            // use it.
            if (string.IsNullOrEmpty(allegatoSelezionato.FullPathName))
            {
                var datiEstesi = letturaDaDbLogica.getExtData(allegatoSelezionato);
                allegatoSelezionato = datiEstesi.AllegatoOriginario;
                ctrlAllegatoSelezionato.Attachment = allegatoSelezionato;
            }
            string absolutePath = allegatoSelezionato.FullPathName;
            // Three cases apply. First, with no path, automatic download for the logged-in user,
            // cloud enabled and the file on the cloud, the file is downloaded without asking.
            // Second, with the path empty or the file missing, cloud enabled and the file on the
            // cloud, the user is asked. Third, with no path otherwise, a warning is shown and the
            // method stops.
            if ((string.IsNullOrEmpty(absolutePath)) && logicUtils.GetDownloadAutomatico(medicoLoggato) && cloudLogica.CloudEnabled
                && ctrlAllegatoSelezionato.IsOnCloud)
            {
                ScaricaAllegato(ctrlAllegatoSelezionato);
                // ScaricaAllegato sets Attachment.FullPathName only on success, so the path is
                // read again from the control; after a failed download it is unchanged.
                absolutePath = ctrlAllegatoSelezionato.Attachment.FullPathName;
            }
            else if ((string.IsNullOrEmpty(absolutePath) || (!System.IO.File.Exists(absolutePath))) && cloudLogica.CloudEnabled
                && ctrlAllegatoSelezionato.IsOnCloud)
            {
                DialogResult dialogResult = MessageBox.Show("Allegato non trovato. Scaricare l'allegato da cloud?",
                    "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                // If the user answers No, the path is left as it was and the method goes on to the
                // loading steps.
                if (dialogResult == DialogResult.Yes)
                {
                    ScaricaAllegato(ctrlAllegatoSelezionato);
                    absolutePath = ctrlAllegatoSelezionato.Attachment.FullPathName;
                }
            }
            else if (string.IsNullOrWhiteSpace(absolutePath))
            {
                // The old viewer content is cleared only when a document is loaded. The status bar
                // then shows the file name instead of a path.
                if (isDocumentLoaded())
                {
                    ResetNoteDocumenti();
                }
                string msg = "Allegato non trovato";
                MessageBox.Show(msg, "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                logger.Warn(msg + " " + allegatoSelezionato.NomeFile);
                toolStripStatusLabel1.Text = allegatoSelezionato.NomeFile;
                return;
            }

            try
            {

                // The status bar shows the full path, or the file name if the path is blank.
                toolStripStatusLabel1.Text = absolutePath;
                if (string.IsNullOrWhiteSpace(toolStripStatusLabel1.Text))
                {
                    toolStripStatusLabel1.Text = allegatoSelezionato.NomeFile;
                }
                statusStripBottom.Refresh();
                // The viewer is chosen by TipoAllegato: html, rtf or testo, pdf, documento, altro,
                // and every other value goes to the document viewer. Each branch tags its viewer
                // with the attachment and loads the note.
                if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.html)
                {
                    ShowWebBrowser();
                    // The decrypted stream is rewound before it is handed to the browser.
                    var htmlStream = criptLogica.GetDecryptedStream(absolutePath);
                    htmlStream.Position = 0;
                    if (webBrowser1.InvokeRequired)
                    {
                        webBrowser1.Invoke(new MethodInvoker(() =>
                        {
                            // Stops any load in progress and navigates to about:blank before the
                            // new DocumentStream is assigned. Errors from the first two steps are
                            // only logged, so the new content is still set. The Invoke branch and
                            // the direct branch do the same work.
                            try { if (webBrowser1.IsBusy) { webBrowser1.Stop(); } } catch (Exception e) { logger.Warn(e); }
                            try { webBrowser1.Navigate(new Uri("about:blank")); } catch (Exception e) { logger.Warn(e); }
                            if (webBrowser1.IsBusy) { webBrowser1.Stop(); }
                            webBrowser1.DocumentStream = htmlStream;
                            webBrowser1.Tag = allegatoSelezionato;
                        }));
                    }
                    else
                    {
                        try { if (webBrowser1.IsBusy) { webBrowser1.Stop(); } } catch (Exception e) { logger.Warn(e); }
                        try { webBrowser1.Navigate(new Uri("about:blank")); } catch (Exception e) { logger.Warn(e); }
                        if (webBrowser1.IsBusy) { webBrowser1.Stop(); }
                        webBrowser1.DocumentStream = htmlStream;
                        webBrowser1.Tag = allegatoSelezionato;
                    }
                    carica_la_nota(allegatoSelezionato);
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.rtf ||
                    ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.testo)
                {
                    ShowRichTextBox();
                    var richText = criptLogica.GetDecryptedStream(absolutePath);
                    richText.Position = 0;
                    // The text is shown read-only. testo loads as plain text and rtf as rich text
                    // format, so a plain file is not parsed as RTF.
                    richTextBox1.ReadOnly = true;
                    if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.testo)
                    {
                        richTextBox1.LoadFile(richText, RichTextBoxStreamType.PlainText);
                    }
                    else
                    {
                        richTextBox1.LoadFile(richText, RichTextBoxStreamType.RichText);
                    }
                    richTextBox1.Tag = allegatoSelezionato;
                    carica_la_nota(allegatoSelezionato);
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.pdf)
                {
                    // oldmode chooses the viewer. The old reader gets a byte array copied from the
                    // decrypted stream, which is cast to MemoryStream. The new renderer loads the
                    // stream directly.
                    if (oldmode)
                    {
                        ShowPdfViewer();
                        using (var mem = (System.IO.MemoryStream)criptLogica.GetDecryptedStream(absolutePath))
                        {
                            mem.Position = 0;
                            ctrlPdfReader1.Open(mem.ToArray());
                        }
                        ctrlPdfReader1.Tag = allegatoSelezionato;
                    }
                    else
                    {
                        ShowPdfViewerNew();
                        pdfRenderer1.Load(PdfDocument.Load(criptLogica.GetDecryptedStream(absolutePath)));
                        // Rotation is reset so that a rotation from the previous document is not
                        // carried over.
                        pdfRenderer1.Rotation = PdfRotation.Rotate0;
                        pdfRenderer1.Tag = allegatoSelezionato;
                    }
                    carica_la_nota(allegatoSelezionato);
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.documento)
                {
                    // The converter is created on first use and then reused. It decrypts the file
                    // and writes a PDF whose path is kept so that eliminaFileTemporaneo can delete
                    // it on the next selection. An empty result falls back to the unknown-file
                    // view.
                    if (officeConversionClass == null) officeConversionClass = new OfficeConversionClass();
                    temporaryFileConverted = officeConversionClass.DecriptAndConvertToPdf(absolutePath, criptLogica);
                    if (!string.IsNullOrWhiteSpace(temporaryFileConverted))
                    {
                        ShowPdfViewerNew();
                        pdfRenderer1.Load(PdfDocument.Load(temporaryFileConverted));
                        pdfRenderer1.Rotation = PdfRotation.Rotate0;
                        pdfRenderer1.Tag = allegatoSelezionato;
                    }
                    else
                    {
                        ShowUnknownFile();
                    }
                    carica_la_nota(allegatoSelezionato);
                }
                else if (ctrlAllegatoSelezionato.TipoAllegato == TipiDiAllegato.altro)
                {
                    ShowUnknownFile();
                    carica_la_nota(allegatoSelezionato);
                }
                else
                {
                    // Any other type goes to the document viewer, and an already loaded document
                    // is closed first.
                    ShowDocumentViewer();
                    if (documentViewerMain.IsDocumentLoaded)
                    {
                        documentViewerMain.CloseDocument();
                        documentViewerMain.Tag = null;
                    }
                    var doc = criptLogica.GetDecryptedStream(absolutePath);
                    documentViewerMain.LoadDocument(doc);
                    if (documentViewerMain.IsDocumentLoaded)
                    {
                        // The type check runs once per control. The viewer's extension is compared
                        // case-insensitively with the attachment's, with a dot added, so ".PDF"
                        // matches "pdf". On a mismatch, the file signature is read; if it shows
                        // RTF, the control's type becomes rtf and the method runs again, this time
                        // reaching the rtf branch, and returns. Every other outcome, including an
                        // exception, sets ControlloTipoEseguito so the check is not repeated.
                        if (!ctrlAllegatoSelezionato.ControlloTipoEseguito)
                        {
                            try
                            {
                                if (documentViewerMain.ActiveDocument.FileExtension.ToUpperInvariant() != "." + ctrlAllegatoSelezionato.AllegatoEsteso.Extension.ToUpperInvariant())
                                {
                                    TipiDiAllegato? nuovoTipo = getNuovoTipo(absolutePath);
                                    if (nuovoTipo != null && nuovoTipo == TipiDiAllegato.rtf)
                                    {
                                        ctrlAllegatoSelezionato.ChangeTipoDiAllegato(TipiDiAllegato.rtf);
                                        SelezionaAllegato(ctrlAllegatoSelezionato);
                                        return;
                                    }
                                    else ctrlAllegatoSelezionato.ControlloTipoEseguito = true;
                                }
                                else ctrlAllegatoSelezionato.ControlloTipoEseguito = true;
                            }
                            catch (Exception e)
                            {
                                logger.Warn(e);
                                ctrlAllegatoSelezionato.ControlloTipoEseguito = true;
                            }
                        }
                    }

                    documentViewerMain.Tag = allegatoSelezionato;
                    carica_la_nota(allegatoSelezionato);
                }


                // The current zoom mode is reapplied by calling the toolbar handler directly.
                // centoPerCento maps to actual size, and any other value keeps the viewer's own
                // zoom.
                if (tipoVisualizzazione == TipiVisualizzazione.pagina)
                    toolStripButtonFitPage_Click(ctrlAllegatoSelezionato, new EventArgs());
                else if (tipoVisualizzazione == TipiVisualizzazione.larghezza)
                    toolStripButtonLarghezza_Click(ctrlAllegatoSelezionato, new EventArgs());
                else if (tipoVisualizzazione == TipiVisualizzazione.centoPerCento)
                    toolStripButtonActualSize_Click(ctrlAllegatoSelezionato, new EventArgs());

                // Export and open-with-default are enabled only once loading has completed without
                // an exception.
                toolStripButtonExport.Enabled = true;
                toolStripApriDef.Enabled = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the first 5 bytes of the decrypted file and asks AllegatiUtils.CheckSignature for
        /// the type. It returns null on any error. If the file is shorter than 5 bytes, the unread
        /// bytes stay zero.
        /// </summary>
        private TipiDiAllegato? getNuovoTipo(string path)
        {
            TipiDiAllegato? tipoFilePresunto = null;
            try
            {
                using (var stream = criptLogica.GetDecryptedStream(path))
                {
                    stream.Position = 0;
                    byte[] sign = new byte[5];
                    stream.Read(sign, 0, 5);
                    tipoFilePresunto = AllegatiUtils.CheckSignature(sign);
                }
            }
            catch (Exception e)
            {
                logger.Warn(e);
            }
            return tipoFilePresunto;
        }

        private void ScaricaAllegato(ctrlSingleFile ctrlAllegatoSelezionato)
        {
            Allegato allegatoSelezionato = ctrlAllegatoSelezionato.Attachment;
            // Downloads only when the attachment has a cloud id. The target is the main path
            // joined with the file name.
            if (cloudLogica.CheckIdCloud(allegatoSelezionato))
            {
                string destPath = System.IO.Path.Combine(logicUtils.GetMainPath(), allegatoSelezionato.NomeFile);
                // Only after a successful download are the directory and full path set on the
                // attachment. The size is then read from the written file and the control's cloud
                // status is refreshed, followed by DoCloudActions. After a failure, nothing
                // changes.
                if (GetDocumentCrypted(allegatoSelezionato.Testo, destPath))
                {
                    ctrlAllegatoSelezionato.Attachment.NomeDirectory = logicUtils.GetMainPath();
                    ctrlAllegatoSelezionato.Attachment.FullPathName = destPath;
                    allegatoSelezionato.NomeDirectory = logicUtils.GetMainPath();
                    allegatoSelezionato.FullPathName = destPath;
                    //aggiornamento dimensioni
                    System.IO.FileInfo fi = new System.IO.FileInfo(allegatoSelezionato.FullPathName);
                    ctrlAllegatoSelezionato.setCloudStatus(true, fi.Length, cloudLogica.CloudEnabled);
                    DoCloudActions();

                }
            }
        }
        /// <summary>
        /// Loads the attachments of the visited patient for rowidAllegato and, from the first
        /// record that starts its group, adds a description of the related item to the window
        /// title. It then fills the list and opens the attachment directly when exactly one control
        /// results.
        /// </summary>
        private void MostraSingoloAllegato()
        {
            try
            {
                List<ExtendedAttachment> listaAllegati = letturaDaDbLogica.GetAllegatoSingolo(pazienteVisitato.IdMw.IdStr, rowidAllegato);
                foreach (var datiEsteso in listaAllegati)
                {
                    // This runs for every record, before the group check. A current reference of
                    // pianiterapeutici changes to concessioni as soon as any record refers to
                    // concessioni.
                    if (riferimentoAllegato == RiferimentoAllegato.pianiterapeutici)
                    {
                        if (datiEsteso.Riferimento == RiferimentoAllegato.concessioni)
                        {
                            riferimentoAllegato = RiferimentoAllegato.concessioni;
                        }
                    }
                    if (datiEsteso.AllegatoOriginario != null)
                    {
                        // A record starts its group when its original attachment's Id equals
                        // IdFascicolo or when it is flagged FirstOfTheGroup. Only such records can
                        // change the title.
                        if (datiEsteso.AllegatoOriginario.Id == datiEsteso.IdFascicolo || datiEsteso.FirstOfTheGroup)
                        {
                            // Riferimento is recomputed from the original attachment's raw value
                            // and overwrites the one that came with the record.
                            var rif = AllegatiUtils.GetRiferimento(datiEsteso.AllegatoOriginario.Riferimento);
                            datiEsteso.Riferimento = rif;
                            // Each branch needs both the matching reference and its related
                            // object. The first match appends the text, sets riferimentoAllegato
                            // and ends the loop, so the title is extended at most once.
                            if (datiEsteso.Riferimento == RiferimentoAllegato.accertamenti
                                && datiEsteso.AccRelativo != null)
                            {
                                this.Text = this.Text + " - Allegati dell'accertamento: " + datiEsteso.AccRelativo.Nome;
                                riferimentoAllegato = RiferimentoAllegato.accertamenti;
                                break;
                            }
                            else if (datiEsteso.Riferimento == RiferimentoAllegato.certificati
                                    && datiEsteso.CertificatoRelativo != null)
                            {
                                this.Text = this.Text + " - Allegati del certificato emesso in data ";
                                this.Text = this.Text + datiEsteso.CertificatoRelativo.DataRegistrazione.Value.ToString("dd/MM/yyyy");
                                riferimentoAllegato = RiferimentoAllegato.certificati;
                                break;
                            }
                            else if (datiEsteso.Riferimento == RiferimentoAllegato.descrizioniProblemi
                                    && datiEsteso.ProblemaRelativo != null)
                            {
                                this.Text = this.Text + " - Allegati della descrizione: ";
                                this.Text = this.Text + datiEsteso.ProblemaRelativo.Descrizione;
                                riferimentoAllegato = RiferimentoAllegato.descrizioniProblemi;
                                break;
                            }
                            else if (datiEsteso.Riferimento == RiferimentoAllegato.problemi
                                    && datiEsteso.Problema != null)
                            {
                                this.Text = this.Text + " - Allegati del problema: ";
                                this.Text = this.Text + datiEsteso.Problema.Descrizione;
                                riferimentoAllegato = RiferimentoAllegato.problemi;
                                break;
                            }
                            else if (datiEsteso.Riferimento == RiferimentoAllegato.pianiterapeutici
                                    && datiEsteso.PianoTerapeuticoRelativo != null)
                            {
                                this.Text = this.Text + " - Piano Terapeutico: ";
                                this.Text = this.Text + datiEsteso.PianoTerapeuticoRelativo.Nome;
                                riferimentoAllegato = RiferimentoAllegato.pianiterapeutici;
                                break;
                            }
                            else if (datiEsteso.Riferimento == RiferimentoAllegato.concessioni
                                    && datiEsteso.ConcessioneRelativa != null)
                            {
                                this.Text = this.Text + " - Autorizzazione: ";
                                // The title prefers the PPIP name, then the authorization date as
                                // dd/MM/yyyy, and otherwise keeps only the label.
                                if (datiEsteso.ConcessioneRelativa.Ppip != null)
                                {
                                    this.Text = this.Text + datiEsteso.ConcessioneRelativa.Ppip.Nome;
                                }
                                else if (datiEsteso.ConcessioneRelativa.DataAutorizzazione != null)
                                {
                                    this.Text = this.Text + datiEsteso.ConcessioneRelativa.DataAutorizzazione.Value.ToString("dd/MM/yyyy");
                                }
                                riferimentoAllegato = RiferimentoAllegato.concessioni;
                                break;
                            }
                        }
                    }
                }

                PopolaListaAllegati(listaAllegati);
                // Exactly one control on the page is opened with highlighting and checking,
                // through the same path as a click.
                if (flowLayoutPanelAllegati.Controls.Count == 1)
                {
                    var ctrlAllegato = (ctrlSingleFile)flowLayoutPanelAllegati.Controls[0];
                    apriAllegato(ctrlAllegato, false);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Sets 100 percent on the first PDF or document viewer holding content, in the order
        /// document viewer, old PDF reader, new renderer, and writes "100" in the zoom box.
        /// </summary>
        private void toolStripButtonActualSize_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.Zoom.ZoomMode = ZoomMode.Actual;
                toolStripTextBoxZoom.Text = "100";
                documentViewerMain.Update();
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                ctrlPdfReader1.OriginalImage();
                toolStripTextBoxZoom.Text = "100";
            }
            else if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.Zoom = 1;
                pdfRenderer1.Update();
                toolStripTextBoxZoom.Text = "100";
            }
        }

        /// <summary>
        /// Fit to page. The document viewer switches mode and leaves the box unchanged. The old
        /// reader returns a factor, shown times 100. The renderer switches to FitBest with a zoom
        /// of 1, so the box shows Floor(1 * 100) = 100.
        /// </summary>
        private void toolStripButtonFitPage_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.Zoom.ZoomMode = ZoomMode.FitPage;
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                toolStripTextBoxZoom.Text = (ctrlPdfReader1.ResizeImage() * 100).ToString();

            }
            else if (pdfRenderer1.Document != null)
            {

                pdfRenderer1.ZoomMode = PdfViewerZoomMode.FitBest;
                pdfRenderer1.Zoom = 1;
                pdfRenderer1.Update();
                toolStripTextBoxZoom.Text = (Math.Floor(pdfRenderer1.Zoom * 100)).ToString();
            }
        }

        /// <summary>
        /// Fit to width, handled in the same way as fit to page. For the old reader, the value
        /// returned by FitToPage is shown times 100.
        /// </summary>
        private void toolStripButtonLarghezza_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.Zoom.ZoomMode = ZoomMode.FitWidth;
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                toolStripTextBoxZoom.Text = (ctrlPdfReader1.FitToPage() * 100).ToString();
            }
            else if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.ZoomMode = PdfViewerZoomMode.FitWidth;
                pdfRenderer1.Zoom = 1;
                pdfRenderer1.Update();
                toolStripTextBoxZoom.Text = (Math.Floor(pdfRenderer1.Zoom * 100)).ToString();
            }
        }

        /// <summary>
        /// Zoom out. The web browser and the rich text box read the current percentage from the
        /// zoom box and step down by 10.
        /// </summary>
        private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.ZoomOut();
            }
            else if (!String.IsNullOrEmpty(webBrowser1.DocumentText))
            {
                try
                {
                    int zoom = int.Parse(toolStripTextBoxZoom.Text);
                    // The browser zooms through the body's CSS zoom style. Because a step requires
                    // more than 10, 20 goes to 10 and 10 stays at 10, so the minimum is 10%.
                    if (zoom > 10)
                    {
                        zoom -= 10;
                        webBrowser1.Document.Body.Style = "zoom:" + zoom + "%;";
                        toolStripTextBoxZoom.Text = zoom.ToString();
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                }
            }
            else if (!String.IsNullOrEmpty(richTextBox1.Text))
            {
                try
                {
                    int zoom = int.Parse(toolStripTextBoxZoom.Text);
                    // The rich text box has the same floor of 10. ZoomFactor is the percentage
                    // divided by 100, so 70 gives 0.7.
                    if (zoom >= 20)
                    {
                        zoom -= 10;
                        richTextBox1.ZoomFactor = 1.0f * (zoom / 100.0f);
                        toolStripTextBoxZoom.Text = zoom.ToString();
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                }
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                // The PDF zoom moves in steps of 5 and has no limit shown here. Text in the box
                // that is not a number is logged and the zoom is left as it is.
                try
                {
                    // double.Parse accepts a decimal value in the box, and Convert.ToInt32 rounds
                    // the result after 5 is subtracted; for example, "100" gives 95.
                    int test = Convert.ToInt32(double.Parse(toolStripTextBoxZoom.Text) - 5);
                    ctrlPdfReader1.Zoom(test);
                    toolStripTextBoxZoom.Text = test.ToString();
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                }
            }
            else if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.ZoomOut();
                // The renderer applies its own step, and the box shows the new factor times 100
                // with two decimals in the current culture, for example "125.00".
                toolStripTextBoxZoom.Text = (pdfRenderer1.Zoom * 100).ToString("n2");
            }
        }

        /// <summary>
        /// Zoom in, mirroring zoom out with the same viewer order and steps of 10 or 5.
        /// </summary>
        private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                documentViewerMain.ZoomIn();
            }
            else if (!String.IsNullOrEmpty(webBrowser1.DocumentText))
            {
                try
                {
                    int zoom = int.Parse(toolStripTextBoxZoom.Text);
                    // There is no upper limit for the browser here; for example, 100 becomes 110.
                    zoom += 10;
                    webBrowser1.Document.Body.Style = "zoom:" + zoom + "%;";
                    toolStripTextBoxZoom.Text = zoom.ToString();
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                }
            }
            else if (!String.IsNullOrEmpty(richTextBox1.Text))
            {
                try
                {
                    int zoom = int.Parse(toolStripTextBoxZoom.Text);
                    // Steps are taken only below 6400, so a value of 6390 reaches 6400, a
                    // ZoomFactor of 64, and stops there, inside the rich text box's range.
                    if (zoom < 64 * 100)
                    {
                        zoom += 10;
                        richTextBox1.ZoomFactor = 1.0f * (zoom / 100.0f);
                        toolStripTextBoxZoom.Text = zoom.ToString();
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                }
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                try
                {
                    // The old reader steps up by 5; for example, 100 becomes 105 before Zoom is
                    // applied.
                    int test = Convert.ToInt32(double.Parse(toolStripTextBoxZoom.Text));
                    test += 5;
                    ctrlPdfReader1.Zoom(test);
                    toolStripTextBoxZoom.Text = test.ToString();
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                }
            }
            else if (pdfRenderer1.Document != null)
            {
                pdfRenderer1.ZoomIn();
                toolStripTextBoxZoom.Text = (pdfRenderer1.Zoom * 100).ToString("n2");
            }
        }

        private void toolStripTextBoxZoom_Click(object sender, EventArgs e)
        {
            // Selecting all the text on click lets a typed value replace the current percentage.
            toolStripTextBoxZoom.TextBox.SelectAll();
        }

    }
}
