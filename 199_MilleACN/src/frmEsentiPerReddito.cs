/*
 * Lets the user pick a credential holder, download income-based exemptions through
 * PazientiPerRedditoManager, and review them in a filterable list that can also be printed. The
 * constructor calls ManageIdSincro with true and the closing handler calls it with false, so the
 * two calls bracket the form's lifetime. The import runs on the UI thread. Progress events from
 * the manager reach RaiseOnDispatcher, which updates the label and progress bar and pumps messages
 * with DoEvents. The downloaded list stays in assistiti and is re-sorted and re-filtered by
 * LoadListView whenever a filter checkbox changes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Beans.Custom;
using Beans;
using System.Linq;
using MilleBridge.Dto;
using MilleBridge;

using DAO;

using Utility;
using LACN;
using Eu.Teltaza.MilleCommons.Logger;
using Eu.Teltaza.MilleCommons.Utility;
using Point = System.Drawing.Point;
using static Elvetia.Millewin.Contract.Globals;
using Elvetia.Millewin.Contract;

namespace MilleACN
{
    public partial class frmEsentiPerReddito : Form
    {
        static log4net.ILog logger = log4net.LogManager.GetLogger("AcnDialog", "AcnDialog");

        /// <summary>
        /// Connection parameters, used only to open MilleDbStorage in the constructor and in the
        /// closing handler.
        /// </summary>
        private DBConnectionParams _cnnPostgresql;

        /// <summary>
        /// Static, so each new instance of the form overwrites it with its own RaiseOnDispatcher.
        /// </summary>
        private static Action<ProgressArgs> EmptyDelegate = null;

        /// <summary>
        /// Null until the first import. It is cleared at the start of each import, then replaced
        /// with the manager's result, and read by LoadListView, printing and the filter handlers.
        /// </summary>
        private List<PazienteEsenteReddito> assistiti;

        public frmEsentiPerReddito(DBConnectionParams Cnn)
        {
            InitializeComponent();
            _cnnPostgresql = Cnn;
            EmptyDelegate = RaiseOnDispatcher;
            lblOperazioneInCorso.Visible = false;
            try
            {
                using (var storage = new MilleDbStorage(_cnnPostgresql))
                {
                    // Passes true here and false in FormClosing. A failure is only logged, so the
                    // form still opens.
                    storage.ManageIdSincro(Globals.Millewin.User.IdMw.IdStr, string.Empty, true);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Turns each import step into label text and progress bar state. Step2 fixes Maximum to
        /// the number of exemptions received, and Step3 and Step4 set Value to pa.Count, so Count
        /// must stay between 0 and Maximum or the ProgressBar throws. For example, Step2 with Count
        /// 250 sets Maximum to 250, and a later Step3 with Count 40 shows "40 di 250".
        /// </summary>
        private void RaiseOnDispatcher(ProgressArgs pa)
        {
            switch (pa.Step)
            {

                case Step.Step1:
                    this.lDescrizione.Text = "Passo 1: Ricezione dati dal server";
                    this.lDescrizione.Refresh();
                    this.pbElaborazione.Maximum = 100;
                    // Blocks the UI thread for one second after the step text is shown.
                    System.Threading.Thread.Sleep(1000);
                    break;
                case Step.Step2:
                    this.lDescrizione.Text = string.Format("Passo 2: Ricevute dal Server {0} esenzioni", pa.Count);
                    this.lDescrizione.Refresh();
                    this.pbElaborazione.Maximum = pa.Count;
                    System.Threading.Thread.Sleep(1000);
                    break;
                case Step.Step3:
                    {
                        this.lDescrizione.Text = String.Format("Passo 3: Completamento dati {0} di {1} esenzioni", pa.Count, this.pbElaborazione.Maximum);
                        this.lDescrizione.Refresh();
                        pbElaborazione.Value = pa.Count;
                        pbElaborazione.Refresh();
                        break;
                    }
                case Step.Step4:
                    {
                        this.lDescrizione.Text = String.Format("Passo 4: Salvataggio esenzione {0} di {1} esenzioni", pa.Count, this.pbElaborazione.Maximum);
                        this.lDescrizione.Refresh();
                        pbElaborazione.Value = pa.Count;
                        pbElaborazione.Refresh();
                        break;
                    }
                case Step.Step5:
                    {
                        // Maximum is changed before Value is set. If the old Value is above the
                        // new Maximum, the ProgressBar lowers Value to match.
                        this.pbElaborazione.Maximum = pa.MaxCount;
                        this.lDescrizione.Text = String.Format("Passo 5: Creazione avviso su {0} di {1} pazienti", pa.Count, this.pbElaborazione.Maximum);
                        this.lDescrizione.Refresh();
                        pbElaborazione.Value = pa.Count;
                        pbElaborazione.Refresh();
                        break;
                    }
            }

            // Lets the form repaint and process input while the import runs on this same thread.
            // Because of this, clicks can arrive mid-import, and btnImporta_Click disables the
            // buttons to block them.
            Application.DoEvents();
        }

        private void btnEsci_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pm_Progress(object sender, ProgressArgs pa)
        {
            RaiseOnDispatcher(pa);
        }

        /// <summary>
        /// Runs the whole import synchronously: confirmation dialogs, UI lockdown, download through
        /// the manager, then list refresh. The finally block restores the UI on success, error or
        /// an early return inside the try.
        /// </summary>
        private void btnImporta_Click(object sender, EventArgs e)
        {
            var credentialsMgr = new CredenzialiManager(Elvetia.Millewin.Contract.Globals.Millewin);
            string sogeiPin = frmMain.Pin;
            try
            {
                // Shown only when the user's project list contains "integrazione_toscana". The
                // default button is No.
                if (Globals.Millewin.GetListaProgetti((Globals.User as User).CodiceFiscale).Contains("integrazione_toscana"))
                {
                    var result = MessageBox.Show("ATTENZIONE: si ricorda che l'allineamento delle esenzioni con il servizio MELSARIX non comporterà l'acquisizione in cartella delle esenzioni per fascia di reddito ISEE della Regione Toscana." + Environment.NewLine +
                    Environment.NewLine + "Si desidera comunque proseguire? ", "Esenti per Reddito", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                        return;
                }


                // Yes sets disattivaNonInMelsarix to true and No sets it to false. Cancel aborts
                // before any UI state is changed.
                var esito = MessageBox.Show("E' possibile che alcune delle esenzioni attive in millewin non siano presenti nell'elenco passato dal MELSARIX." + Environment.NewLine +
                Environment.NewLine + "Disattivare le esenzioni attive in millewin ma non presenti nell'archivio MELSARIX ?" + Environment.NewLine + " - 'Sì' (scelta consigliata) " + Environment.NewLine + " - 'No' ", "Esenti per Reddito", MessageBoxButtons.YesNoCancel);


                if (esito == DialogResult.Cancel)
                    return;


                bool disattivaNonInMelsarix = (esito == DialogResult.Yes);


                lblOperazioneInCorso.Visible = true;
                lblOperazioneInCorso.BringToFront();
                Application.DoEvents();

                lvEsenti.Items.Clear();
                Application.UseWaitCursor = true;
                Application.DoEvents();


                // Drops the previous results before the new download.
                if (assistiti != null)
                    assistiti.Clear();


                // Kept disabled for the whole import, since DoEvents could otherwise dispatch a
                // second import or a close. The finally block re-enables both buttons.
                btnImporta.Enabled = false;
                btnEsci.Enabled = false;


                var credenziali = new Credenziali();
                // The Credenziali created above is replaced by this result, built for the holder
                // selected in the combo.
                credenziali = credentialsMgr.GetCredenzialiLight(Globals.Millewin, cmbTitolariCredenziali.SelectedItem as User);


                using (var mgr = new PazientiPerRedditoManager(Globals.Millewin))
                {
                    mgr.Progress += pm_Progress;
                    // sogeiPin is passed by reference so the manager can update it. The finally
                    // block writes it back to frmMain.Pin only when it is non-empty.
                    assistiti = mgr.GetListaPazientiPerReddito(credenziali, disattivaNonInMelsarix, ref sogeiPin);

                    // LoadListView returns true in every case, so the completion message follows
                    // any download that did not throw.
                    if (LoadListView())
                    {
                        lblOperazioneInCorso.Visible = false;
                        BringOnFront();

                        MessageBox.Show("Operazione Completata", "Importazione ESENZIONI REDDITO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (MelsarixException mfex)
            {
                logger.Error(mfex);
                // Any of the three PIN errors locks the credentials. Only WrongPin also deletes
                // the stored "sogei" PIN first.
                if (mfex.ErrorType == MelsarixErrorType.PinExpired || mfex.ErrorType == MelsarixErrorType.PinLocked || mfex.ErrorType == MelsarixErrorType.WrongPin)
                {
                    if (mfex.ErrorType == MelsarixErrorType.WrongPin)
                    {
                        DAO.Millewin.EncryptedCredentialsWrapper.DeletePin("sogei", string.Empty, Globals.Millewin.User);
                    }
                    credentialsMgr.LockCredenzialiTS();
                }
                MessageBox.Show(mfex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception generic)
            {
                Application.UseWaitCursor = false;

                var message = generic.Message;
                // For errors containing "[7050]", the extended explanation is written only to the
                // log. The dialog below shows generic.Message.
                if (message.Contains("[7050]"))
                {
                    message += ": il sistema è momentaneamente interdetto oppure l'utente non è censito. Contattare il MELSARIX.";
                    logger.Error(message, generic);
                }

                logger.Error(generic);
                MessageBox.Show(generic.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The PIN is saved even when the import failed, as long as the manager left a
                // non-empty value.
                if (!string.IsNullOrEmpty(sogeiPin))
                {
                    frmMain.Pin = sogeiPin;
                }
                Application.UseWaitCursor = false;
                lblOperazioneInCorso.Visible = false;
                Application.DoEvents();
                btnImporta.Enabled = true;
                btnEsci.Enabled = true;
            }
        }

        /// <summary>
        /// Raises the parent form by briefly setting TopMost, with DoEvents in between so the
        /// change takes effect before it is reset. ParentForm must be non-null here.
        /// </summary>
        private void BringOnFront()
        {

            this.ParentForm.Activate();
            this.ParentForm.TopMost = true;
            this.ParentForm.BringToFront();
            Application.DoEvents();
            this.ParentForm.TopMost = false;
        }

        private bool LoadListView()
        {
            // Null entries go last. Entries whose CodiceEsenzione contains "errore"
            // (case-insensitive) go after the others, and each group is ordered by
            // SortByNameAscending. For example, [error X, ok B, null, ok A] becomes ok A, ok B,
            // error X, null if A sorts before B. CodiceEsenzione must be non-null on every
            // non-null entry.
            assistiti.Sort((p1, p2) =>
                p1 == null ? (p2 == null ? 0 : 1) :
                    (p2 == null ? -1 :
                        (!p1.CodiceEsenzione.ToLower().Contains("errore") ? (!p2.CodiceEsenzione.ToLower().Contains("errore") ? p1.SortByNameAscending(p2) : -1) : (!p2.CodiceEsenzione.ToLower().Contains("errore") ? 1 : p1.SortByNameAscending(p2)))));

            // Rebuilt from scratch on each call, so the filters and sort always apply to the full
            // assistiti list.
            lvEsenti.Items.Clear();
            foreach (var esenzione in assistiti)
            {
                if (FiltraDati(esenzione))
                {
                    var item = new ListViewItem(esenzione.CodiceFiscale);
                    item.SubItems.Add(esenzione.Cognome);
                    item.SubItems.Add(esenzione.Nome);
                    item.SubItems.Add(esenzione.CodiceEsenzione);
                    // Subitem order must match the columns added in InitListView.
                    item.SubItems.Add(esenzione.DataDa.ToString("dd/MM/yyyy"));
                    item.SubItems.Add(esenzione.DataA.ToString("dd/MM/yyyy"));
                    item.Tag = esenzione;
                    // Red text marks a patient with no IdPaziente. If the code also contains
                    // "errore", the tooltip below replaces this one.
                    if (string.IsNullOrEmpty(esenzione.IdPaziente))
                    {
                        item.ForeColor = System.Drawing.Color.Red;
                        item.ToolTipText = "Paziente non presente in anagrafica";
                    }
                    if (esenzione.CodiceEsenzione.ToLower().Contains("errore"))
                    {
                        item.BackColor = System.Drawing.Color.LightCoral;
                        item.ToolTipText = "Esenzione non importata correttamente";
                    }
                    lvEsenti.Items.Add(item);
                }
            }
            return true;
        }

        /// <summary>
        /// Called once from Load. Calling it again would append a duplicate set of columns.
        /// </summary>
        private void InitListView()
        {
            lvEsenti.View = View.Details;
            lvEsenti.MultiSelect = false;
            lvEsenti.FullRowSelect = true;
            lvEsenti.ShowItemToolTips = true;
            lvEsenti.Columns.Add("Codice Fiscale", 120, HorizontalAlignment.Left);
            lvEsenti.Columns.Add("Cognome", 100, HorizontalAlignment.Left);
            lvEsenti.Columns.Add("Nome", 100, HorizontalAlignment.Left);
            lvEsenti.Columns.Add("Codice", 80, HorizontalAlignment.Left);
            lvEsenti.Columns.Add("Data Inizio", 120, HorizontalAlignment.Left);
            lvEsenti.Columns.Add("Data Fine", 120, HorizontalAlignment.Left);
            lvEsenti.Refresh();
        }

        /// <summary>
        /// With neither box checked every entry passes. Otherwise the two filters combine with OR:
        /// for example, with both checked, a known patient whose code contains "errore" is shown,
        /// and a known patient without an error is hidden.
        /// </summary>
        private bool FiltraDati(PazienteEsenteReddito esenzione)
        {
            if (!this.cbSoloSconosciuti.Checked && !chkSoloErrori.Checked)
                return true;
            return ((cbSoloSconosciuti.Checked && string.IsNullOrEmpty(esenzione.IdPaziente)) || (chkSoloErrori.Checked && esenzione.CodiceEsenzione.ToLower().Contains("errore")));
        }

        private void frmEsentiPerReddito_Load(object sender, EventArgs e)
        {
            lDescrizione.Text = string.Empty;
            InitListView();

            this.LoadComboTitolariPerCredenziali();
        }

        /// <summary>
        /// The manager writes the report and returns its path, which Process.Start opens with the
        /// associated application. The second argument limits the report according to the "Solo
        /// Sconosciuti" checkbox.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
            if (assistiti == null || assistiti.Count == 0)
                return;

            string printedFilePath = null;

            using (var mgr = new PazientiPerRedditoManager(Globals.Millewin))
            {
                printedFilePath = mgr.StampaListaSconosciuti(assistiti, cbSoloSconosciuti.Checked);
            }

            if (string.IsNullOrEmpty(printedFilePath))
                return;

            System.Diagnostics.Process.Start(printedFilePath);
        }

        /// <summary>
        /// Re-applies the filters to the already downloaded data; with nothing downloaded the list
        /// is left as is.
        /// </summary>
        private void cbSoloSconosciuti_CheckedChanged(object sender, EventArgs e)
        {
            if (assistiti == null || assistiti.Count == 0)
                return;
            LoadListView();
        }

        private void LoadComboTitolariPerCredenziali()
        {
            cmbTitolariCredenziali.Items.Clear();

            var titolari = AcnUtils.ElencoTitolariPerImpostazioneCredenziali();

            foreach (var titolare in titolari)
                cmbTitolariCredenziali.Items.Add(titolare);

            // Selects the first holder. The list returned by
            // ElencoTitolariPerImpostazioneCredenziali must be non-empty or this assignment
            // throws.
            cmbTitolariCredenziali.SelectedIndex = 0;
        }

        /// <summary>
        /// Same refresh as the other filter checkbox.
        /// </summary>
        private void chkSoloErrori_CheckedChanged(object sender, EventArgs e)
        {
            if (assistiti == null || assistiti.Count == 0)
                return;
            LoadListView();
        }

        private void frmEsentiPerReddito_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                using (var storage = new MilleDbStorage(_cnnPostgresql))
                {
                    // Releases with false what the constructor set with true. Errors are only
                    // logged and do not cancel the close.
                    storage.ManageIdSincro(Globals.Millewin.User.IdMw.IdStr, string.Empty, false);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
