/*
 * Handles the attachment form's toolbar, PDF text search, attachment-list paging and cleanup.
 * Opening the shown attachment decrypts it to a temporary file, hands that path to Process.Start,
 * and deletes the file when the process exits or is disposed. PDF search goes through pdm: Search
 * finds the matches, FindNext steps through them, and resetSearchPdf clears that state whenever
 * the query text or the search panel's enabled state changes. The paging buttons move currentPage
 * between 1 and totalpages and reload the list through MostraListaAllegati, doing nothing while
 * isLoading is set. Closing the form calls eliminaFileTemporaneo.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using log4net;
using GestioneAllegatiLib;
using PelvaFenViewer;
using Elvetia.Millewin.Contract;
using Gnostice.Documents.Controls.WinForms;
using Eu.Teltaza.MilleCommons.Utility;
using GestioneAllegati.Tipi;
using Elvetia.PdfiumViewer;
using GestioneAllegati.Tool;
using Beans;

namespace GestioneAllegati
{
    /// <summary>
    /// Form di gestione degli allegati
    /// </summary>
    public partial class frmGestioneAllegati : Form
    {
        #region Gestione eventi form
        /// <summary>
        /// Tasto per l'apertura del file visualizzato
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripApriDef_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing viewer control and a blank stored path both show the same "Allegato
                // non trovato" message.
                if (ctrlAllegatoVisualizzato != null)
                {
                    if (!String.IsNullOrWhiteSpace(ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario.FullPathName))
                    {
                        // The attachment is kept encrypted, so a decrypted copy is written to a
                        // temporary path; a blank result counts as failure and shows "Operazione
                        // non riuscita".
                        string filePath = criptLogica.GetDecryptedTempFile(ctrlAllegatoVisualizzato.AllegatoEsteso.AllegatoOriginario.FullPathName);

                        if (!String.IsNullOrWhiteSpace(filePath))
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug($"Opening file... {filePath}");
                            }
                            // EnableRaisingEvents must be true or Exited never fires, and the
                            // temporary file would then be deleted only from Disposed.
                            Process process = new Process()
                            {
                                EnableRaisingEvents = true,
                                StartInfo =
                                {
                                    FileName = filePath,
                                    // Don't show a console window  
                                    CreateNoWindow = true
                                }
                            };
                            // Both handlers delete the same file, so whichever runs first removes
                            // it; File.Delete does not throw when the file is already gone.
                            process.Exited += Process_Exited;
                            process.Disposed += Process_Disposed;
                            process.Start();
                        }
                        else
                        {
                            MessageBox.Show(this, "Operazione non riuscita");
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "Allegato non trovato");
                    }
                }
                else
                {
                    MessageBox.Show(this, "Allegato non trovato");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                MessageBox.Show(this, "Operazione non riuscita");
            }
        }

        private void Process_Disposed(object sender, EventArgs e)
        {
            try
            {
                // sender is the Process started when the attachment was opened, and its
                // StartInfo.FileName is the decrypted temporary path; errors such as a
                // still-locked file are only logged.
                System.IO.File.Delete((sender as Process).StartInfo.FileName);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

        private void Process_Exited(object sender, EventArgs e)
        {
            try
            {
                System.IO.File.Delete((sender as Process).StartInfo.FileName);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

        /// <summary>
        /// Metodo chiamato dall'evento Shown del form che serve a noi per metterlo in primo piano
        /// </summary>
        private void frmGestioneAllegati_Shown(object sender, EventArgs e)
        {
            // Setting TopMost on and then off pushes the window to the front of the z-order
            // without leaving it permanently topmost.
            this.BringToFront();
            this.TopMost = true;
            this.TopMost = false;
        }


        private void buttonSearchPdf_Click(object sender, EventArgs e)
        {
            var search = textBoxSearchPdf.Text;
            try
            {
                // Blank search text or no loaded document hides the "no result" label and disables
                // Next instead of searching.
                if (!string.IsNullOrWhiteSpace(search) && this.pdfRenderer1.Document != null)
                {
                    // Search only collects the matches; FindNext(true) then moves to the first
                    // one, and the Next button repeats that call for later matches.
                    if (pdm.Search(search))
                    {
                        pdm.FindNext(true);
                        this.buttonNextResult.Enabled = true;
                        this.buttonNextResult.Focus();
                    }
                    else
                    {
                        this.labelNessunRisultato.Visible = true;
                        this.buttonNextResult.Enabled = false;
                    }
                }
                else
                {
                    this.labelNessunRisultato.Visible = false;
                    this.buttonNextResult.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void buttonNextResult_Click(object sender, EventArgs e)
        {
            try
            {
                pdm.FindNext(true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void panelBottomSearch_EnabledChanged(object sender, EventArgs e)
        {
            resetSearchPdf();
        }

        private void textBoxSearchPdf_TextChanged(object sender, EventArgs e)
        {
            // Editing the query makes the old matches invalid, but the text being typed must stay,
            // so the box is not cleared.
            resetSearchPdf(false);
        }

        private void resetSearchPdf(bool svuotaTextBox = true)
        {
            if (svuotaTextBox)
            { this.textBoxSearchPdf.Text = null; }
            // The pdm reset runs in both cases so the matches from the previous query are not
            // reused.
            pdm.Reset();
            this.buttonNextResult.Enabled = false;
            this.labelNessunRisultato.Visible = false;
        }

        private void textBoxSearchPdf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the search box runs the same search as the button.
                buttonSearchPdf_Click(sender, e);
            }
        }

        private void pdfRenderer1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F in the visible viewer moves focus to the search box.
            if (pdfRenderer1.Visible && e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
            {
                this.textBoxSearchPdf.Focus();
            }
        }

        private void pdfRenderer1_MouseHover(object sender, EventArgs e)
        {
            if (pdfRenderer1.Visible)
            {
                // Hovering gives the viewer focus so that its KeyDown handler, and with it Ctrl+F,
                // receives keystrokes.
                this.pdfRenderer1.Focus();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.pdfRenderer1.CopySelection();
        }

        private void toolStripDropDownButtonNew_Click(object sender, EventArgs e)
        {

        }

        private void frmGestioneAllegati_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Temporary-file cleanup is left to eliminaFileTemporaneo before the form closes.
            this.eliminaFileTemporaneo();
        }

        #endregion

        private void btnPageForw_Click(object sender, EventArgs e)
        {

        }

        private void btnPageBack_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Previous page stops at page 1 and while a load is running, so repeated clicks cannot
            // pile up reloads; for example, on page 3 a click sets currentPage to 2 and reloads
            // the list.
            if (currentPage == 1 || isLoading )
            {
                return;
            }
            currentPage--;
            MostraListaAllegati();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Next page stops at totalpages; on the last page the click does nothing.
            if (currentPage == totalpages || isLoading)
            {
                return;
            }
            currentPage++;
            MostraListaAllegati();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components, and they are released only on the
            // disposing path, as the standard Dispose(bool) pattern requires.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
