/*
 * Drives the attachment viewer's toolbar and note panel: zoom entry, page rotation, saving the
 * note, adding attachments, the settings dialog with its bulk cloud upload and bulk encryption,
 * and printing. Five viewers can hold the shown attachment (documentViewerMain, webBrowser1,
 * richTextBox1, ctrlPdfReader1, pdfRenderer1), and most handlers test them in a fixed order and
 * act on the first one with content. Printing shares the fields streamToPrint,
 * streamReaderToPrint, printDocument1 and _checkPrint between the print button, the preview
 * toolbar handler t_Click and printDocument1_PrintPage, so the button must fill them before the
 * preview renders any page. The note box keeps its last saved text in its Tag, which drives
 * whether the save button is enabled.
 */
using Beans;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Gnostice.Documents;
using Gnostice.Documents.Controls.WinForms;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using GestioneTask;
using log4net;
using MilleBrowser;
using PelvaFen;
using PelvaFenViewer;
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace GestioneAllegati
{
    public partial class frmGestioneAllegati : Form
    {
        /// <summary>
        /// Filters keys typed into the zoom box and applies the zoom on Return. Setting
        /// SuppressKeyPress to true stops the character from reaching the box, so only navigation,
        /// delete and digit keys can edit it. Return passes its value to the first viewer that
        /// holds content.
        /// </summary>
        private void toolStripTextBoxZoom_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // list of the value that are allowed to be inserted in the textbox control
                case Keys.Back:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Delete:
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                    // Navigation, delete and keypad digits are let through unchanged.
                    e.SuppressKeyPress = false;
                    break;
                // list of inhibited value on the textbox control
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                    // A top-row digit is accepted only when Shift is not held, so shifted
                    // characters from those keys never enter the box.
                    if (e.Shift)
                        e.SuppressKeyPress = true;
                    else
                        e.SuppressKeyPress = false;
                    break;
                // handler for changing the zoom value
                case Keys.Return:
                    // Viewers are tried in the same priority order as the other toolbar handlers,
                    // and only the first one with content gets the new zoom.
                    e.SuppressKeyPress = false;
                    if (documentViewerMain.IsDocumentLoaded)
                    {
                        //mostra il documento pdf
                        double zoomPercent;
                        // The Gnostice viewer takes the value as a percentage, so "150" sets 150
                        // percent; text that does not parse leaves the zoom unchanged.
                        if (Double.TryParse(toolStripTextBoxZoom.Text, out zoomPercent))
                            documentViewerMain.Zoom.ZoomPercent = zoomPercent;
                    }
                    else if (!string.IsNullOrEmpty(webBrowser1.DocumentText))
                    {
                        try
                        {
                            // int.Parse throws on empty or non-integer text, which the catch below
                            // only logs. The value becomes a CSS zoom on the page body, so 150
                            // gives "zoom:150%;".
                            int newVal1 = int.Parse(this.toolStripTextBoxZoom.Text);
                            this.webBrowser1.Document.Body.Style = "zoom:" + newVal1.ToString() + "%;";
                            // Writing the parsed number back normalises the box, so "0150" is
                            // shown as "150".
                            this.toolStripTextBoxZoom.Text = newVal1.ToString();

                        }
                        catch (Exception ex)
                        {
                            this.logger.Error(this, ex);
                        }
                    }
                    else if (!string.IsNullOrEmpty(richTextBox1.Text))
                    {
                        try
                        {
                            int newVal1 = int.Parse(this.toolStripTextBoxZoom.Text);
                            // Accepted range is 20 to 6399. For example 250 becomes ZoomFactor
                            // 2.5, while 10 or 7000 resets the factor to 1 and the box to "100".
                            if (newVal1 >= 20 && newVal1 < 6400)
                            {
                                // Dividing by 100f keeps the division in floating point, so 125
                                // gives 1.25 rather than 1.
                                richTextBox1.ZoomFactor = newVal1 / 100f;
                                this.toolStripTextBoxZoom.Text = newVal1.ToString();
                            }
                            else
                            {
                                richTextBox1.ZoomFactor = (float)(1);
                                this.toolStripTextBoxZoom.Text = "100";
                            }
                        }
                        catch (Exception ex)
                        {
                            this.logger.Error(this, ex);
                        }
                    }
                    else if (ctrlPdfReader1.LoadedPdf)
                    {
                        // double.Parse throws on an empty or non-numeric box, and the next branch
                        // has no handler around the parse.
                        int newValue;
                        // TryParse leaves the reader's zoom and the box untouched when the text is
                        // not an integer.
                        if (int.TryParse(this.toolStripTextBoxZoom.Text, out newValue))
                        {
                            this.ctrlPdfReader1.Zoom(newValue);
                            this.toolStripTextBoxZoom.Text = newValue.ToString();
                        }
                    }
                    else if (pdfRenderer1.Document != null)
                    {
                        double newVal1 = double.Parse(this.toolStripTextBoxZoom.Text);
                        // The renderer takes a fraction rather than a percentage, so 150 becomes
                        // 1.5.
                        pdfRenderer1.Zoom = newVal1 / 100;
                        this.toolStripTextBoxZoom.Text = newVal1.ToString();
                    }
                    break;
                // Every key not listed above, letters and punctuation included, is swallowed.
                default:
                    e.SuppressKeyPress = true;
                    break;
            }

        }

        /// <summary>
        /// Keeps the toolbar box in step when the zoom changes from inside the viewer, so the shown
        /// value matches the real one before the next Return.
        /// </summary>
        private void documentViewerMain_ZoomChanged(object sender, ZoomChangedEventArgs e)
        {
            //personalizzata con il testo del campo zoom sulla toolbar
            toolStripTextBoxZoom.Text = e.ZoomPercent.ToString();
            // Forces the tool strip text box to repaint with the new value.
            toolStripTextBoxZoom.Invalidate();
        }

        /// <summary>
        /// Rotates the first loaded PDF-capable viewer 90 degrees anticlockwise; the web browser
        /// and rich text views have no rotation and are left alone.
        /// </summary>
        private void toolStripButtonRuotaAntiorario_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
                documentViewerMain.RotatePagesAntiClockwise90("");
            else if (pdfRenderer1.Document != null)
                pdfRenderer1.RotateLeft();
            else if (ctrlPdfReader1.LoadedPdf)
                ctrlPdfReader1.RotateLeft();
        }

        /// <summary>
        /// Same priority order as the anticlockwise button, rotating 90 degrees clockwise.
        /// </summary>
        private void toolStripButtonButtonOrario_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
                documentViewerMain.RotatePagesClockwise90("");
            else if (pdfRenderer1.Document != null)
                pdfRenderer1.RotateRight();
            else if (ctrlPdfReader1.LoadedPdf)
                ctrlPdfReader1.RotateRight();
        }

        /// <summary>
        /// Tag holds the last saved note text (set after a successful save), so the save button is
        /// enabled only while the box differs from it. Both branches apply the same comparison. Tag
        /// must already hold a value when the text changes, because ToString is called on it.
        /// </summary>
        private void textBoxNota_TextChanged(object sender, EventArgs e)
        {
            if (textBoxNota.Text.Length > 0)
            {
                if (textBoxNota.Tag.ToString() != textBoxNota.Text)
                    AbilitaBottone(buttonSalvaNota);
                else
                    DisabilitaBottone(buttonSalvaNota);
            }
            else
            {
                if (textBoxNota.Tag.ToString() != textBoxNota.Text)
                    AbilitaBottone(buttonSalvaNota);
                else
                    DisabilitaBottone(buttonSalvaNota);
            }
        }

        /// <summary>
        /// Gives the button its active look and hand cursor together with Enabled, so look and
        /// state change as one.
        /// </summary>
        private void AbilitaBottone(Button but)
        {
            but.ForeColor = System.Drawing.SystemColors.ControlText;
            but.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            but.Cursor = System.Windows.Forms.Cursors.Hand;
            but.Enabled = true;
        }

        /// <summary>
        /// Counterpart of AbilitaBottone: greyed colours, default cursor and Enabled false.
        /// </summary>
        private void DisabilitaBottone(Button but)
        {
            but.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            but.BackColor = System.Drawing.SystemColors.Control;
            but.Cursor = System.Windows.Forms.Cursors.Default;
            but.Enabled = false;
        }

        /// <summary>
        /// Saves the note for the attachment bound to the first viewer with content, whose Tag must
        /// hold that Allegato. In cloud mode the note is updated by attachment Id through
        /// cloudLogica; otherwise it is stored through aggiuntaFileLogica. When no viewer matches,
        /// ok stays false and the error message is shown.
        /// </summary>
        private void buttonSalvaNota_Click(object sender, EventArgs e)
        {
            try
            {
                bool ok = false;
                Allegato attivo = null;
                // A viewer is used only when it has content and a Tag; a loaded viewer with a null
                // Tag falls through to the next check.
                if (documentViewerMain.IsDocumentLoaded && documentViewerMain.Tag != null)
                {
                    attivo = (Allegato)documentViewerMain.Tag;
                    if (modalitaCloud)
                    {
                        ok = cloudLogica.AggiornaNota(((Allegato)documentViewerMain.Tag).Id, textBoxNota.Text);
                    }
                    else
                    {
                        ok = aggiuntaFileLogica.AggiungiNota((Allegato)documentViewerMain.Tag, textBoxNota.Text);
                    }
                }
                else if (!string.IsNullOrEmpty(webBrowser1.DocumentText) && webBrowser1.Tag != null)
                {
                    attivo = (Allegato)webBrowser1.Tag;
                    if (modalitaCloud)
                    {
                        ok = cloudLogica.AggiornaNota(((Allegato)webBrowser1.Tag).Id, textBoxNota.Text);
                    }
                    else
                    {
                        ok = aggiuntaFileLogica.AggiungiNota((Allegato)webBrowser1.Tag, textBoxNota.Text);
                    }
                }
                else if (!string.IsNullOrEmpty(richTextBox1.Text) && richTextBox1.Tag != null)
                {
                    attivo = (Allegato)richTextBox1.Tag;
                    if (modalitaCloud)
                    {
                        ok = cloudLogica.AggiornaNota(((Allegato)richTextBox1.Tag).Id, textBoxNota.Text);
                    }
                    else
                    {
                        ok = aggiuntaFileLogica.AggiungiNota((Allegato)richTextBox1.Tag, textBoxNota.Text);
                    }
                }
                else if (ctrlPdfReader1.LoadedPdf && ctrlPdfReader1.Tag != null)
                {
                    attivo = (Allegato)ctrlPdfReader1.Tag;
                    if (modalitaCloud)
                    {
                        ok = cloudLogica.AggiornaNota(((Allegato)ctrlPdfReader1.Tag).Id, textBoxNota.Text);
                    }
                    else
                    {
                        ok = aggiuntaFileLogica.AggiungiNota((Allegato)ctrlPdfReader1.Tag, textBoxNota.Text);
                    }
                }
                else if (pdfRenderer1.Document != null && pdfRenderer1.Tag != null)
                {
                    attivo = (Allegato)pdfRenderer1.Tag;
                    if (modalitaCloud)
                    {
                        ok = cloudLogica.AggiornaNota(((Allegato)pdfRenderer1.Tag).Id, textBoxNota.Text);
                    }
                    else
                    {
                        ok = aggiuntaFileLogica.AggiungiNota((Allegato)pdfRenderer1.Tag, textBoxNota.Text);
                    }
                }

                // ok is the boolean returned by whichever save call ran.
                if (ok == true)
                {
                    try
                    {
                        //Aggiorna allegato su cloud
                        if (ok == true && modalitaCloud == false)
                        {
                            // After a local save the note is also sent to the cloud, but only when
                            // cloud is enabled and the attachment passes CheckIdCloud. A failure
                            // there is logged at Info level and does not change the success
                            // message.
                            Allegato att = attivo;
                            if (cloudLogica.CloudEnabled && cloudLogica.CheckIdCloud(att))
                                cloudLogica.AggiornaNota(att.Testo, textBoxNota.Text);
                        }
                    }
                    catch (Exception pippo)
                    {
                        this.logger.Info(pippo);
                    }

                    //aggiorna la note appena salvata
                    textBoxNota.Tag = textBoxNota.Text;
                    // Success is reported after Tag was updated, so the next TextChanged sees the
                    // saved text as unchanged.
                    MessageBox.Show("Salvataggio effettuato", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                }
                else
                {
                    MessageBox.Show("Errore durante il salvataggio", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown above, including a Tag that is not an Allegato.
                logger.Error(ex);
                MessageBox.Show("Errore nel salvataggio della nota", "Millewin",MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After the scanner adds an attachment, the notes are reset and the cached list cleared so
        /// the list is rebuilt from stored data.
        /// </summary>
        private void daSannerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formsAggiunta.AggiungiDaScanner(rowidAllegato, riferimentoAllegato);
            ResetNoteDocumenti();
            //serve la lettura dal database per prendere i nuovi dati
            allegati = null;
            // Runs after allegati was set to null, so the list is rebuilt from fresh data.
            MostraListaAllegati();
        }

        /// <summary>
        /// Nothing happens unless a file is picked; on OK the file is added and the list reloaded
        /// as for the scanner.
        /// </summary>
        private void nuovoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialogDaFile.ShowDialog() == DialogResult.OK)
            {
                formsAggiunta.AggiungiDaFile(rowidAllegato, riferimentoAllegato, openFileDialogDaFile.FileName, false);

                ResetNoteDocumenti();
                //serve la lettura dal database per prendere i nuovi dati
                allegati = null;
                MostraListaAllegati();
            }
        }

        /// <summary>
        /// Opens the settings dialog. Its result Yes leads to a bulk cloud upload and Retry to bulk
        /// encryption of the doctor's attachments. The three guards require a logged doctor with
        /// IdMw and a non-empty IdStr, because those identifiers feed the process arguments and the
        /// attachment query below.
        /// </summary>
        private void toolStripButtonImpostazioni_Click(object sender, EventArgs e)
        {
            if (medicoLoggato == null)
            {
                MessageBox.Show("Impossibile recuperare informazioni sul medico");
                return;
            }
            if (medicoLoggato.IdMw == null)
            {
                MessageBox.Show("Impossibile recuperare informazioni sul medico");
                return;
            }
            if (string.IsNullOrEmpty(medicoLoggato.IdMw.IdStr))
            {
                MessageBox.Show("Impossibile recuperare informazioni sul medico");
                return;
            }
            using (frmImpostazioni Impostazioni = new frmImpostazioni(medicoLoggato, cloudLogica, logicUtils))
            {
                // Yes and Retry carry meanings set by frmImpostazioni; any other result only
                // applies the display mode at the end.
                DialogResult res = Impostazioni.ShowDialog();
                if (res == DialogResult.Yes)
                {
                    bool ok = false;
                    List<ExtendedAttachment> allCasted = null;
                    // Set only when the upload choice dialog returns Yes, so cancelling that
                    // dialog skips all the upload steps.
                    bool uploadAvvenuto = false;
                    string dalData = ""; string aData = "";
                    using (frmSceltaUpload sceltaUpload = new frmSceltaUpload(cloudLogica.CloudOwner, letturaDaDbLogica))
                    {
                        if (sceltaUpload.ShowDialog() == DialogResult.Yes)
                        {
                            allCasted = sceltaUpload.Allegati;
                            dalData = sceltaUpload.dadata;
                            aData = sceltaUpload.adata;
                            uploadAvvenuto = true;
                        }
                    }

                    if (uploadAvvenuto)
                    {
                        // An empty current_modo means the interactive instance: it starts a new
                        // GestioneAllegati.exe for the job and then closes itself. Otherwise this
                        // instance is already running in a batch mode and does the work
                        // in-process.
                        if (string.IsNullOrEmpty(current_modo))
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = "GestioneAllegati.exe";
                            // Arguments follow the form "/B:" + IdEsa + "," + start date + "," +
                            // end date, with the dates taken from the upload choice dialog.
                            p.StartInfo.Arguments = "/B:" + medicoLoggato.IdMw.IdEsa + "," + dalData + "," + aData;
                            p.Start();
                        }
                        else {
                            string errMessage = string.Empty;
                            int errCount = 0;
                            // Errors are returned through the ref arguments; the current patient
                            // is set back on cloudLogica afterwards.
                            ok = UploadMassivoAllegati(allCasted, cloudLogica, ref errMessage, ref errCount);
                            cloudLogica.SetPatient(pazienteVisitato, true);
                        }

                        // Result message and list refresh happen only in mode "B" and only when at
                        // least one attachment was chosen.
                        if ("B".Equals(current_modo) && allCasted != null && allCasted.Count > 0)
                        {
                            if (ok == true)
                                MessageBox.Show(this, "Tutti gli allegati sono stati inviati al cloud con successo ");
                            else
                                MessageBox.Show(this, "Non è stato possibile inviare tutti gli allegati al cloud. Qualche paziente potrebbe non soddisfare i requisiti per l'upload: consultare il log per i dettagli");
                            //refresh lista. Il polling aggiorna i pazienti a video e non fa il refresh lista corrente se ce n'è una
                            ResetNoteDocumenti();
                            MostraListaAllegati();
                        }
                        else if(string.IsNullOrEmpty(current_modo))
                        {
                            // The interactive instance closes once the upload process has been
                            // started.
                            Close();
                        }
                    }
                }
                else if (res == DialogResult.Retry)
                {
                    //avviso di criptare tutto
                    if (MessageBox.Show("Questa procedura provvederà a criptare gli allegati di tutti i suoi pazienti, rendendoli visibili in chiaro soltanto dall'interno di Millewin. " + System.Environment.NewLine +
                        "Consigliamo di effettuare preventivamente un Salvataggio completo con allegati da Centrale di Controllo => Gestione Archivi => Backup Millewin e di eseguire la procedura al di fuori dell'orario di ambulatorio." + System.Environment.NewLine +
                        System.Environment.NewLine +
                        "Si dedidera criptare adesso tutti gli allegati?  ", "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Same split as the upload: the interactive instance starts a separate
                        // process with "/F:" + IdEsa, while a batch instance encrypts in-process.
                        if (string.IsNullOrEmpty(current_modo))
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = "GestioneAllegati.exe";
                            p.StartInfo.Arguments = "/F:" + medicoLoggato.IdMw.IdEsa;
                            p.Start();
                            logger.Info(" Avvio processo di cifratura");
                        }
                        else
                        {
                            // Loads every attachment of the logged doctor by IdStr and encrypts
                            // them all.
                            List<ExtendedAttachment> all = letturaDaDbLogica.GetAllegatiMedico(medicoLoggato.IdMw.IdStr);
                            CriptMassivoAllegati(all);
                            try
                            {
                                // Brings the form to the front so the completion message is not
                                // hidden behind other windows; a failure here is only logged as a
                                // warning.
                                this.BringToFront();
                                MessageBox.Show(this, "Operazione cifratura allegati completata");
                            }
                            catch(Exception err) { logger.Warn(err); }
                        }
                        // In mode "F" a completion message is shown after the in-process run; the
                        // interactive instance closes instead.
                        if ("F".Equals(current_modo))
                        {
                            MessageBox.Show(this, "Operazione cifratura allegati completata");
                        }
                        else if (string.IsNullOrEmpty(current_modo))
                        {
                            this.Close();
                            logger.Info(" Chiusura processo corrente per Avvio processo di cifratura");
                        }
                    }
                }

                //cambia la modalità di visualizzazione
                tipoVisualizzazione = Impostazioni.TipoDiVisualizzazione;
            }
        }


        /// <summary>
        /// Writes the whole stream to outPathFile, overwriting any existing file. The stream is
        /// rewound first because the viewer may already have read it, so it must be seekable.
        /// </summary>
        private void CreateTempFile(string outPathFile, Stream strim)
        {
            using (FileStream fs = System.IO.File.Create(outPathFile))
            {
                strim.Seek(0, SeekOrigin.Begin);
                strim.CopyTo(fs);
            }
        }

        /// <summary>
        /// Prints the shown attachment by a different route for each viewer. Word and Excel files
        /// go to their associated program through the shell PrintTo verb. Other Gnostice documents,
        /// text and RTF go through printDocument1 with a print preview. Web pages use the browser's
        /// own dialogs, and PDFs are handed to a separate viewer form or printed through the
        /// renderer.
        /// </summary>
        private void toolStripButtonStampa_Click(object sender, EventArgs e)
        {
            if (documentViewerMain.IsDocumentLoaded)
            {
                if (ctrlAllegatoVisualizzato.TipoAllegato == TipiDiAllegato.documento)
                {
                    // The shell prints this file itself, so no PrintDocument is attached to the
                    // dialog, which is used only to choose the printer.
                    printDialog1.Document = null; //default
                    string result = ctrlAllegatoVisualizzato.Attachment.FullPathName;
                    try
                    {
                        // An attachment with no file path exists only as a stream, so it is
                        // written to a fixed temporary .doc file that the shell can open.
                        if (string.IsNullOrEmpty(ctrlAllegatoVisualizzato.Attachment.FullPathName)) 
                        {
                            result = Path.Combine(Path.GetTempPath(), $"mwTempDoc.doc");
                            CreateTempFile(result, this.documentViewerMain.ActiveDocument.InputStream);
                        }
                        if (printDialog1.ShowDialog() == DialogResult.OK)
                        {
                            // The PrintTo verb passes the chosen printer name, in quotes, to the
                            // program registered for the file type.
                            var proc = System.Diagnostics.Process.Start(new ProcessStartInfo(result)
                            {
                                Verb = "PrintTo",
                                Arguments = "\"" + printDialog1.PrinterSettings.PrinterName + "\"",
                                CreateNoWindow = true,
                                WindowStyle = ProcessWindowStyle.Hidden,
                                UseShellExecute = true
                            });
                            // Waiting for the print process keeps the temporary file in place
                            // until the program has finished with it.
                            proc.WaitForExit();
                        }
                    }
                    catch (Exception excp)
                    {
                        logger.Warn(excp);
                    }

                    // The file is deleted only when it is the temporary copy made above, never the
                    // attachment's own file.
                    if (string.IsNullOrEmpty(ctrlAllegatoVisualizzato.Attachment.FullPathName) && !string.IsNullOrEmpty(result) && File.Exists(result))
                    {
                        File.Delete(result);
                    }
                }
                else
                if (ctrlAllegatoVisualizzato.TipoAllegato == TipiDiAllegato.excel)
                {
                    printDialog1.Document = null; //default
                    string result = ctrlAllegatoVisualizzato.Attachment.FullPathName;
                    try
                    {
                        if (string.IsNullOrEmpty(ctrlAllegatoVisualizzato.Attachment.FullPathName))
                        {
                            // Same temporary-file route as the Word branch, with a fixed .xls
                            // name.
                            result = Path.Combine(Path.GetTempPath(), $"mwTempXls.xls");
                            CreateTempFile(result,this.documentViewerMain.ActiveDocument.InputStream);
                        }
                        if (printDialog1.ShowDialog() == DialogResult.OK)
                        {
                            System.Diagnostics.Process.Start(new ProcessStartInfo(result)
                            {
                                Verb = "PrintTo",
                                Arguments = "\"" + printDialog1.PrinterSettings.PrinterName + "\"",
                                CreateNoWindow = true,
                                WindowStyle = ProcessWindowStyle.Hidden,
                                UseShellExecute = true
                            });
                        }
                    }
                    catch (Exception excp)
                    {
                        logger.Warn(excp);
                    }

                    if (string.IsNullOrEmpty(ctrlAllegatoVisualizzato.Attachment.FullPathName) && !string.IsNullOrEmpty(result) && File.Exists(result))
                    {
                        File.Delete(result);
                    }
                }
                else
                {
                    //Non passato via Filen
                    if (documentViewerMain.ActiveDocument.InputStream != null)
                    {
                        // Picks the bytes to print in order: the viewer's input stream, then its
                        // file name, then the decrypted original attachment file.
                        streamToPrint = documentViewerMain.ActiveDocument.InputStream;
                    }
                    else
                    if (!string.IsNullOrWhiteSpace(documentViewerMain.ActiveDocument.FileName))
                    { 
                        // Opens the viewer's file name for reading when the document was loaded
                        // from a path rather than a stream.
                        streamToPrint = File.OpenRead(documentViewerMain.ActiveDocument.FileName); 
                    }
                    else
                    //Passato via File (eventualmente criptato) --> Stream
                    if (documentViewerMain.IsDocumentLoaded && ctrlAllegatoVisualizzato != null && ctrlAllegatoVisualizzato.AllegatoEsteso != null && ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario != null && !string.IsNullOrWhiteSpace(ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario.FullPathName))
                    {
                        // The decrypted stream is rewound so reading starts at its first byte.
                        streamToPrint = criptLogica.GetDecryptedStream(ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario.FullPathName);
                        streamToPrint.Position = 0;
                    }
                    else
                        streamToPrint = null;

                    if (streamToPrint != null)
                    {
                        // These fields are read later by printDocument1_PrintPage, so they must be
                        // set before the preview renders pages.
                        streamReaderToPrint = new StreamReader(streamToPrint);
                        printDocument1 = new PrintDocument();
                        printDocument1.DocumentName = ctrlAllegatoVisualizzato.Attachment.NomeFile;
                        printDocument1.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
                        printDialog1.Document = printDocument1;
                        // The preview opens only after the printer dialog returns OK, and the
                        // chosen settings are copied to the document first.
                        if (printDialog1.ShowDialog() == DialogResult.OK)
                        {
                            printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                            this.printPreviewDialog1.Document = printDocument1;
                            ((this.printPreviewDialog1.Controls[1]) as ToolStrip).ItemClicked += new ToolStripItemClickedEventHandler(t_Click);
                            // The handler added on the preview toolbar just above lets t_Click
                            // prepare a real print when the preview's print button is used.
                            this.printPreviewDialog1.ShowDialog();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Impossibile stampare");
                    }
                }
            }
            else if (webBrowser1.Visible && !string.IsNullOrEmpty(webBrowser1.DocumentText))
            {
                // The web browser uses its own page setup and print preview.
                webBrowser1.ShowPageSetupDialog();
                webBrowser1.ShowPrintPreviewDialog();
            }
            else if (!string.IsNullOrEmpty(richTextBox1.Text))
            {
                // Resets the character index so rendering starts at the first character of the
                // rich text.
                _checkPrint = 0;
                printDocument1 = new PrintDocument();
                printDocument1.DocumentName = ctrlAllegatoVisualizzato.Attachment.NomeFile;
                printDocument1.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
                printDialog1.Document = printDocument1;
                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                    this.printPreviewDialog1.Document = printDocument1;
                    ((this.printPreviewDialog1.Controls[1]) as ToolStrip).ItemClicked += new ToolStripItemClickedEventHandler(t_Click);
                    this.printPreviewDialog1.ShowDialog();
                }
            }
            else if (ctrlPdfReader1.LoadedPdf)
            {
                // The "mw_gate" resource set to "yes" selects the WMain viewer; any other value
                // opens the PDF bytes in MilleBrowserForm.
                if ("yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "GestioneAllegati_attiva_stampa_legacy_by_PdfViewer")))
                {
                    WMain oLForm = new WMain(ctrlPdfReader1.PDF, ctrlAllegatoVisualizzato.Attachment.FullPathName);
                    oLForm.ShowDialog();
                }
                else
                {
                    new MilleBrowserForm().ShowDialogBytes(ctrlPdfReader1.PDF, ctrlAllegatoVisualizzato.Attachment.FullPathName, false, false, false, true, true, null);
                }
            }
            else if (pdfRenderer1.Document != null)
            {
                // With the "yes" flag, the renderer builds the print document itself; the page
                // range defaults to every page and AllowSomePages lets the user narrow it.
                if ("yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "GestioneAllegati_attiva_stampa_legacy_by_WindowsForms")))
                {
                    printDocument1 = pdfRenderer1.Document.CreatePrintDocument();
                    printDocument1.PrinterSettings.FromPage = 1;
                    printDocument1.PrinterSettings.ToPage = pdfRenderer1.Document.PageCount;
                    printDocument1.DocumentName = ctrlAllegatoVisualizzato.Attachment.NomeFile;
                    printDialog1.AllowSomePages = true;
                    printDialog1.Document = printDocument1;
                    if (printDialog1.ShowDialog(this) == DialogResult.OK)
                    {
                        try
                        {
                            printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                            this.printPreviewDialog1.Document = printDocument1;
                            ((this.printPreviewDialog1.Controls[1]) as ToolStrip).ItemClicked += new ToolStripItemClickedEventHandler(t_Click);
                            this.printPreviewDialog1.ShowDialog();
                        }
                        catch (Exception err) { logger.Warn(err); }
                        // Reset returns the dialog to its defaults, clearing AllowSomePages and
                        // the document set above, so later print routes start clean.
                        printDialog1.Reset();
                    }
                }
                else {
                    // Otherwise the renderer's document is saved to memory and its bytes are
                    // handed to MilleBrowserForm for printing.
                    MemoryStream ms = new MemoryStream();
                    pdfRenderer1.Document.Save(ms);
                    byte[] pdfAsBytes = ms.ToArray();
                    new MilleBrowserForm().ShowDialogBytes(pdfAsBytes, ctrlAllegatoVisualizzato.Attachment.NomeFile, false, false, false, true, true, null);
                }
                
            }
        }


        /// <summary>
        /// Runs when an item on the print preview toolbar is clicked and acts only on the first
        /// item, the print button. The preview has already rendered the pages, using up the stream
        /// and moving _checkPrint, so the same inputs are prepared again for the real print.
        /// EndPrint is then hooked so the preview closes once printing ends.
        /// </summary>
        void t_Click(object sender, ToolStripItemClickedEventArgs e)
        {

            if ((((sender as ToolStrip).Items[0])) == e.ClickedItem)//controllo che è un bottone print
            {
                if (documentViewerMain.IsDocumentLoaded)
                {
                    //Non passato via Filen
                    if (documentViewerMain.ActiveDocument.InputStream != null)
                    {
                        // Same stream source order as in toolStripButtonStampa_Click.
                        streamToPrint = documentViewerMain.ActiveDocument.InputStream;
                    }
                    else if (!string.IsNullOrWhiteSpace(documentViewerMain.ActiveDocument.FileName))
                    {
                        streamToPrint = File.OpenRead(documentViewerMain.ActiveDocument.FileName);
                    }
                    //Passato via File --> Stream
                    else if (documentViewerMain.IsDocumentLoaded && ctrlAllegatoVisualizzato != null && ctrlAllegatoVisualizzato.AllegatoEsteso != null && ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario != null && !string.IsNullOrWhiteSpace(ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario.FullPathName))
                    {
                        // Rewinds the decrypted stream so the print reads it from the start.
                        streamToPrint = criptLogica.GetDecryptedStream(ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario.FullPathName);
                        streamToPrint.Position = 0;
                    }
                    else streamToPrint = null;

                    if (streamToPrint != null)
                    {
                        streamReaderToPrint = new StreamReader(streamToPrint);
                        // Closes the preview after the real print finishes.
                        this.printPreviewDialog1.Document.EndPrint += new PrintEventHandler(Document_EndPrint);
                    }
                    else MessageBox.Show("Impossibile stampare");
                }
                else if (!string.IsNullOrEmpty(richTextBox1.Text))
                {
                    // Back to the first character, because the preview left the index at the end
                    // of the text.
                    _checkPrint = 0;
                    this.printPreviewDialog1.Document.EndPrint += new PrintEventHandler(Document_EndPrint);
                }
                else if (pdfRenderer1.Document != null)
                {
                    this.printPreviewDialog1.Document.EndPrint += new PrintEventHandler(Document_EndPrint);
                }
            }
        }

        // Click CLOSE
        private void Document_EndPrint(object sender, PrintEventArgs e)
        {
            // Closes the preview window once the printer has received all pages.
            this.printPreviewDialog1.Close();
        }

        /// <summary>
        /// Draws one printed page for the shown attachment type; other types draw nothing. For text
        /// and RTF, the index returned by richTextBox1.Print becomes the start of the next page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs ev)
        {
            if (ctrlAllegatoVisualizzato.TipoAllegato == TipiDiAllegato.testo || ctrlAllegatoVisualizzato.TipoAllegato == TipiDiAllegato.rtf)
            {
                // For example, with 5000 characters, if the first page ends at 2100 then 2100 <
                // 5000, so another page starts at 2100.
                _checkPrint = this.richTextBox1.Print(_checkPrint, richTextBox1.TextLength, ev);
                // Check for more pages
                ev.HasMorePages = _checkPrint < richTextBox1.TextLength;
            }
            else if (ctrlAllegatoVisualizzato.TipoAllegato == TipiDiAllegato.immagine)
            {
                // An image is printed as a single page, since HasMorePages is never set in this
                // branch, scaled to fit the margins with its aspect ratio kept.
                Image img = Image.FromStream(streamToPrint);
                Rectangle m = ev.MarginBounds;

                // If the image is wider than the margin box, the width is kept and the height
                // shrinks; otherwise the height is kept. For example, a 2000x1000 image in a
                // 650x900 box gives ratio 2 > 0.72, so the height becomes 1000/2000*650 = 325.
                if ((double)img.Width / (double)img.Height > (double)m.Width / (double)m.Height)
                {
                    m.Height = (int)((double)img.Height / (double)img.Width * (double)m.Width);
                }
                else
                {
                    m.Width = (int)((double)img.Width / (double)img.Height * (double)m.Height);
                }
                ev.Graphics.DrawImage(img, m);

            }
        }



        ////Variante multi Selezione - GESTITA DAL FORM
        private List<ExtendedAttachment> GetAllegatiSelezionati()
        {
            // Collects checked attachments in panel order. In local mode every checked
            // ctrlSingleFile counts; in cloud mode a checked ctrlCloudFile counts only if
            // IsOnMillewin is also true.
            List<ExtendedAttachment> allegatiEstesi = new List<ExtendedAttachment>();
            foreach (var control in this.flowLayoutPanelAllegati.Controls)
            {
                if (modalitaCloud == false)
                {
                    if (control is ctrlSingleFile)
                    {
                        ctrlSingleFile cc = (ctrlSingleFile)control;
                        if (cc.IsChecked)
                            allegatiEstesi.Add(cc.AllegatoEsteso);
                    }
                }
                else
                {
                    if (control is ctrlCloudFile)
                    {
                        ctrlCloudFile cc = (ctrlCloudFile)control;
                        if ((cc.IsChecked) && cc.IsOnMillewin) //potrebbe avere isOnMillewin a false se non ha skippato l'evento check
                            allegatiEstesi.Add(cc.AllegatoEsteso);
                    }
                }
            }
            return allegatiEstesi;
        }

        /// <summary>
        /// Maps each extended attachment to its AllegatoOriginario, keeping the same order and
        /// count as the input list.
        /// </summary>
        private List<Allegato> GetAllegatiFromExtended(List<ExtendedAttachment> allegatiEstesi)
        {
            List<Allegato> allegati = new List<Allegato>();
            foreach (ExtendedAttachment extendedEl in allegatiEstesi)
            {
                allegati.Add(extendedEl.AllegatoOriginario);
            }
            return allegati;
        }


    }


}
