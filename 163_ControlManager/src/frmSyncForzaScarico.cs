/*
 * Windows Forms dialog that downloads a doctor's patients from the cloud sync server into the
 * local database and, in admin mode, can also send a list of patients back. On load it checks the
 * doctor's cloud credentials and builds the Sync worker that every later step uses; if any check
 * fails the form closes. The user then fills the shared server_patients list in one of three ways:
 * a server preview by date or full archive, a single-patient search, or a file of codes.
 * LoadPazienti turns that list into the grid. The download walks server_patients, locking, syncing
 * and queuing each failed patient, then moves the doctor's discharge token and, when the local
 * database had no patients for the doctor, the sending token too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Drawing.Imaging;
using System.Net;
using System.Windows.Forms;

using Microsoft.Win32;

using Utility;
using Beans;

using MilleBridge;
using DAO.Millewin;
using DAO;

using SyncClient;
using SyncMLLibCommon;
using SyncMLContract;
using Newtonsoft.Json;
using MilleBridge.QueueAdapter;
using Beans.Commons;
using MilleBridge.DBModel;
using Utility.SoapClient;
using log4net;
using log4net.Config;

namespace ControlManager
{
	public class frmSyncForzaScarico : Form
    {
        /// <summary>
        /// Cloud user and password read from the local database by VerificaCredenzialiCloud; they
        /// stay empty until then and are passed by ref so the DAO call fills them in.
        /// </summary>
        private string _rrsUser = string.Empty;
        private string _rrsPwd = string.Empty;
        /// <summary>
        /// Logged-in doctor; its IdMw.IdStr keys every lookup of credentials, patients and tokens,
        /// and it is cast to User for the patient search.
        /// </summary>
        private IUser _medicoCorrente;
        /// <summary>
        /// Chooses in the constructor which helper turns the Mille connection string into dbLocal.
        /// </summary>
        private bool _connectToLocal;
        /// <summary>
        /// Set from the SyncML_Admin resource; when false the upload and file-list buttons stay
        /// hidden.
        /// </summary>
        private bool _adminMode;
        /// <summary>
        /// Built by VerificaCredenzialiCloud and possibly replaced there by a token-authenticated
        /// instance; preview, download, upload and token calls all go through it, so no handler may
        /// run before the Load check succeeds.
        /// </summary>
        private Sync _syncWorker;

        /// <summary>
        /// Static and configured by ImpostaLog in every constructor, so the static InsertSyncQueue
        /// can log too.
        /// </summary>
        private static ILog Logger;
        /// <summary>
        /// Static connection parameters shared by all instances, so the last constructed form
        /// decides them for every open one, including the static InsertSyncQueue.
        /// </summary>
        private static DBConnectionParams dbLocal;
        /// <summary>
        /// Set by LoadPazienti when the doctor has no local patients; btnDownload_Click reads it
        /// afterwards to decide whether to move the sending token.
        /// </summary>
        private bool localPatientIsEmpty = false;

        public frmSyncForzaScarico(IUser MedicoCorrente, bool ConnectToLocal)
        {
            // Logging is configured first so Logger is ready for the credential check and list
            // loading that follow.
            ImpostaLog();

            _medicoCorrente = MedicoCorrente;
            _connectToLocal = ConnectToLocal;

            if (_connectToLocal)
            {
                dbLocal = GenericUtils.GetParamsForLocalMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            else
            {
                dbLocal = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
                

            InitializeComponent();
            ResetControls();

            // A missing resource counts as "no", so admin mode stays off unless the resource holds
            // a true value.
            var val = ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SyncML_Admin");
            _adminMode = GenericUtils.string2logic(val == null ? "no" : val.ToString());
            btnUpload.Visible = _adminMode;
            btnPatientFromFile.Visible = _adminMode;
        }

        private void ImpostaLog()
        {
            XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "SyncClient_log.xml")));
            Logger = LogManager.GetLogger("Forza_Scarico_Pazienti");
        }

        /// <summary>
        /// Returns true only after every check passes: stored credentials present, server accepts
        /// them, and no first sending running for this user. Each failure logs, shows a warning and
        /// returns false, and the Load handler then closes the form. One DB connection stays open
        /// for the whole check.
        /// </summary>
        private bool VerificaCredenzialiCloud()
        {
            using (var dao = new MilleDbStorage(dbLocal))
            {
                //verifico credenziali accesso al cloud                
                dao.GetCredenzialiRRSNet(_medicoCorrente.IdMw.IdStr, ref _rrsUser, ref _rrsPwd);
                // Either value empty stops here, before any network call is made.
                if (string.IsNullOrEmpty(_rrsUser) || string.IsNullOrEmpty(_rrsPwd))
                {
                    //se non ci sono le credenziali la sync non puo' funzionare.
                    Logger.Error("Impossibile continuare, credenziali di accesso al Cloud non valide.");
                    MessageBox.Show("Impossibile continuare, credenziali di accesso al Cloud non valide." + Environment.NewLine +
                                    "Si prega di verifcarle tramite Gestione Studio." + Environment.NewLine + "Premere un tasto qualsiasi per continuare", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                //cache proxy settings
                WebProxy webProxy = DAO.MillepatPorting.GetProxy(dbLocal);


                try
                {
                    // The worker gets the doctor and the proxy so its later calls run as this
                    // doctor through the same proxy.
                    _syncWorker = new Sync(dbLocal, _rrsUser, _rrsPwd);
                    _syncWorker.User_Info = this._medicoCorrente;
                    _syncWorker.webproxy = webProxy;

                    int code;
                    // Only the boolean result decides; the user name is passed both as login and
                    // as the third argument.
                    if (!_syncWorker.VerificaCredenziali(_rrsUser, _rrsPwd, _rrsUser, out code, webProxy))
                    {
                        //credenziali non valide, non procedo
                        Logger.Error("Impossibilire continuare, credenziali di accesso al Cloud non valide.");
                        MessageBox.Show("Impossibile continuare, credenziali di accesso al Cloud non valide." + Environment.NewLine +
                                        "Si prega di verifcarle tramite Gestione Studio." + Environment.NewLine + "Premere un tasto qualsiasi per continuare", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    //verifica attivazione sync su network
                    var enabled_com_auth = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "Sync_Auth_By_Token");

                    // Token authentication is opt-in through Sync_Auth_By_Token; an empty value
                    // counts as "no".
                    if (GenericUtils.string2logic(string.IsNullOrEmpty(enabled_com_auth) ? "no" : enabled_com_auth))
                    {
                        // A failure to get the token is only logged: the worker built with user
                        // and password stays in use, so token problems do not block the form.
                        try
                        {
                            string token_auth = _syncWorker.GetTokenJWT(_rrsUser, _rrsUser, _rrsPwd);
                            if (!string.IsNullOrEmpty(token_auth))
                            {
                                // With a non-empty token the worker is rebuilt from the token, the
                                // credentials and the proxy, replacing the first instance.
                                _syncWorker = new Sync(dbLocal, token_auth, _rrsUser, _rrsPwd, _rrsUser, webProxy);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(this, ex);
                        }
                    }


                    // If a first sending for this user is running from another workstation, the
                    // form refuses to continue and closes.
                    bool primoInvioInCorso = _syncWorker.IsRunningFirstSendingOnAzure(_rrsUser);
                    if (primoInvioInCorso)
                    {
                        //ESCO
                        Logger.Error("Impossibile continuare, primo invio in corso " + _rrsUser);
                        MessageBox.Show("Impossibile continuare, primo invio in esecuzione da una delle postazioni di competenza.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Messages containing "non autorizzato" in any letter case get an
                    // authorization message; every other exception gets a generic one. Both are
                    // logged and return false.
                    if(ex.Message.ToLower().Contains("non autorizzato"))
                    {
                        MessageBox.Show("Errore di autenticazione del medico." + Environment.NewLine
                           + "Verificare l'autorizzazione SyncML del medico.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("Errore imprevisto durante la verifica delle credenziali cloud.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    
                    Logger.Error(ex);
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// If the check fails the form closes during Load, so no later handler works with a missing
        /// _syncWorker.
        /// </summary>
        private void frmSyncForzaScarico_Load(object sender, EventArgs e)
        {
            if (!VerificaCredenzialiCloud())
            {
                Close();
            }
            lblNessunPaziente.Visible = false;
        }

        /// <summary>
        /// Patient keys to work on, shared by preview, single search, file import, LoadPazienti,
        /// download and upload; each fill replaces the whole list. It stays null until the first
        /// fill, which the upload checks.
        /// </summary>
        private List<string> server_patients;
        /// <summary>
        /// Builds the grid from server_patients: sets the header text for the chosen option, checks
        /// whether the doctor has any local patient, and if so looks up each key locally for tax
        /// code and names. Keys not found locally are still listed, and both groups are written to
        /// text files in the log folder.
        /// </summary>
        private void LoadPazienti()
        {
            bool patientNotFromPatientTabbles = false;

            this.dgvPazienti.DataSource = null;

            var pazientiTrovati = new List<MilleBridge.DBModel.pazienti>();

            // Without the date option this falls back to a fixed early floor date; the value only
            // feeds the header text of the date option.
            DateTime dataDaFiltro = this.optDataInizio.Checked ? dpDataDa.Value : new DateTime(1900, 1, 1, 0, 0, 0);

            if (this.OptCompleto.Checked)
            {
                this.lblPazientiTrovati.Text = "Allineamento completo dei pazienti da cloud. Pazienti individuati: " + this.server_patients.Count;
            }
            else if (optDataInizio.Checked)
            {
                this.lblPazientiTrovati.Text = "Allineamento dei pazienti modificati sul cloud a partire dal " + dataDaFiltro.ToString("dd/MM/yyyy") + ". Pazienti individuati: " + this.server_patients.Count;
            }
            else if (optSingoloPaziente.Checked)
            {
                this.lblPazientiTrovati.Text = "Allineamento completo per singolo paziente";
            }

            using (var dao = new MilleDbStorage(dbLocal))
            {
                // Zero local patients for the doctor means the whole list arrives new, so the
                // per-key local lookup below is skipped.
                localPatientIsEmpty = dao.GetPatientCodeListFromUser(_medicoCorrente.IdMw.IdStr).Count == 0;
            }

            string patientFoundPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "ForzaScarico_Pazienti_EsistentiInLocale.txt");
            string patientNotFoundPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "ForzaScarico_Pazienti_InesistentiInLocale.txt");
            // The two report files are cleared on each load so they hold only this run's keys;
            // File.Delete does not throw for a missing file.
            File.Delete(patientFoundPath);
            File.Delete(patientNotFoundPath);

            // With no local patients the grid stays empty and only the notice is shown, yet the
            // download button is still enabled at the end when the list has keys.
            if (localPatientIsEmpty)
            {
                // The loopback host name selects the wording for the local database; any other
                // host selects the network wording.
                string dbHost = dbLocal.HostName == "127.0.0.1" ? "locale" : "della medicina di rete";
                lblNessunPaziente.Text = "Sul db " + dbHost + " non sono presenti pazienti per il medico corrente." + Environment.NewLine +
                            "Dopo lo scarico dei pazienti dal server la sincronizzazione sarà attiva e non sarà necessario procedere al Primo Invio.";
                lblNessunPaziente.Visible = true;
            }
            else
            {
                foreach (var paz in this.server_patients)
                {
                    var paziente = new MilleBridge.DBModel.pazienti();
                    paziente.codice = new IdMwPatient(paz).IdStr;

                    // A new DB connection is opened per key; an exception for one key is logged
                    // and that key is left out of the grid while the others continue.
                    using (var dao = new MilleDbStorage(dbLocal))
                    {
                        try
                        {
                            var results = dao.LoadPatientsInfoFromIdentifiers(new List<string>() { new IdMwPatient(paz).IdStr });
                            if (results.Count > 0)
                            {
                                File.AppendAllText(patientFoundPath, paz + Environment.NewLine);

                                paziente.codice_fiscale = results[0].codice_fiscale;
                                paziente.cognome = results[0].cognome;
                                paziente.nome = results[0].nome;
                                pazientiTrovati.Add(paziente);
                            }
                            else
                            {
                                File.AppendAllText(patientNotFoundPath, paz + Environment.NewLine);

                                // The raw key stands in the tax-code column, and the empty names
                                // make these rows sort first.
                                paziente.codice_fiscale = paz;
                                paziente.cognome = string.Empty;
                                paziente.nome = string.Empty;

                                pazientiTrovati.Add(paziente);
                                patientNotFromPatientTabbles = true;

                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                    }
                }

                if (patientNotFromPatientTabbles)
                {
                    this.lblPazientiTrovati.Text += Environment.NewLine + "Alcuni pazienti individuati sul cloud non sono presenti "
                        + ((dbLocal.HostName == "127.0.0.1") ? "sul db locale" : " sul db della medicina di rete") + ", saranno aggiunti procedendo allo scarico.";
                }

            }

            // Sorts by surname, then by name, with culture-aware string comparison; for example
            // surnames "B", "A" and "" end up as "", "A", "B".
            pazientiTrovati.Sort(delegate (MilleBridge.DBModel.pazienti p1, MilleBridge.DBModel.pazienti p2)
            {
                int res = p1.cognome.CompareTo(p2.cognome);
                if (res == 0)
                    res = p1.nome.CompareTo(p2.nome);

                return res;
            });

            this.dgvPazienti.DataSource = pazientiTrovati;

            // Only tax code, surname and name stay visible, with fixed widths; every other
            // property of the bound type is hidden.
            foreach (DataGridViewColumn column in dgvPazienti.Columns)
            {
                if (column.DataPropertyName == "codice_fiscale")
                {
                    column.Width = 200;
                }
                else if (column.DataPropertyName == "cognome")
                {
                    column.Width = 220;
                }
                else if (column.DataPropertyName == "nome")
                {
                    column.Width = 250;
                }
                else
                {
                    column.Visible = false;
                }
            }

            this.dgvPazienti.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvPazienti.MultiSelect = false;
            this.dgvPazienti.Refresh();

            // Download is allowed whenever the list has keys, even if some of them are missing
            // from the grid.
            btnDownload.Enabled = this.server_patients.Count > 0;
        }

        private void optDataInizio_CheckedChanged(object sender, EventArgs e)
        {
            ResetControls();
        }

        private void OptCompleto_CheckedChanged(object sender, EventArgs e)
        {
            ResetControls();
        }

        /// <summary>
        /// Focus moves to the search box so the user can type and press Enter at once.
        /// </summary>
        private void optSingoloPaziente_CheckedChanged(object sender, EventArgs e)
        {
            ResetControls();

            if (optSingoloPaziente.Checked)
            {
                txtPaziente.Focus();
            }
        }
        /// <summary>
        /// Runs on every option change: enables only the inputs of the chosen option, disables
        /// download until a new list is loaded, turns off the preview in single-patient mode, which
        /// loads through the search box instead, and clears the progress.
        /// </summary>
        private void ResetControls()
        {
            this.dpDataDa.Enabled = optDataInizio.Checked;
            this.txtPaziente.Enabled = optSingoloPaziente.Checked;
            this.btnDownload.Enabled = false;
            this.btnAnteprima.Enabled = !optSingoloPaziente.Checked;

            this.lblProgressBar.Text = string.Empty;
            this.barProgress.Value = 0;
        }

        #region GESTIONE SINGOLO PAZIENTE
        /// <summary>
        /// Opens the patient search dialog near the text box and returns the chosen patient's id,
        /// or null when nothing is chosen or an error occurs; on success it writes surname, name
        /// and tax code back into the box.
        /// </summary>
        private IdMwPatient _patient_find(TextBox nominativo, DBConnectionParams connParams, User user)
        {
            try
            {
                int x = this.Location.X;
                int y = this.Location.Y;

                // Box coordinates are relative to the form, so the form's location is added; the
                // 10 and 50 offsets shift the dialog right of and below the box.
                int xControl = x + nominativo.Left + 10;
                int yControl = nominativo.Top + y + 50;

                frmCercaPaziente tp = new frmCercaPaziente(nominativo.Text, user, xControl, yControl, connParams);

                if (tp.DialogResult == DialogResult.Abort)
                    return null;

                tp.ShowDialog();

                if (tp.Paziente != null)
                {
                    nominativo.Text = tp.Paziente.cognome + " " + tp.Paziente.nome + " - " + tp.Paziente.codice_fiscale;
                    return new IdMwPatient(tp.Paziente.codice);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore nella ricerca del paziente: " + ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Enter starts the search; server_patients is replaced by a list of zero or one key, and
        /// LoadPazienti runs either way, so an empty search clears the grid and leaves download
        /// disabled.
        /// </summary>
        private void txtPaziente_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                server_patients = new List<string>();
                IdMwPatient paziente = _patient_find(this.txtPaziente, dbLocal, (User)this._medicoCorrente);
                if (paziente != null)
                {
                    server_patients.Add(paziente.IdStr);
                }
                LoadPazienti();
            }
        }
        #endregion

        #region ANTEPRIMA ELENCO PAZIENTI
        /// <summary>
        /// A new date makes a loaded list stale, so download is disabled and progress cleared until
        /// the next preview.
        /// </summary>
        private void dpDataDa_ValueChanged(object sender, EventArgs e)
        {
            this.btnDownload.Enabled = false;
            this.lblProgressBar.Text = string.Empty;
            this.barProgress.Value = 0;
        }

        /// <summary>
        /// Asks the server for the doctor's patients changed since the start date and, when some
        /// are returned, shows them through LoadPazienti.
        /// </summary>
        private void btnAnteprima_Click(object sender, EventArgs e)
        {
            this.dgvPazienti.DataSource = null;

            lblPazientiTrovati.Text = "Pazienti:";
            lblNessunPaziente.Text = string.Empty;
           
            // Full archive uses the fixed floor date; otherwise the picked day at midnight,
            // dropping the picker's time part, so a value at 15:30 on a given day becomes 00:00 on
            // that day.
            DateTime dataDa = this.OptCompleto.Checked ? new DateTime(1900, 1, 1, 0, 0, 0) : new DateTime(dpDataDa.Value.Year, dpDataDa.Value.Month, dpDataDa.Value.Day, 0, 0, 0);
            
            try
            {
                server_patients = _syncWorker.GetPatientsToSync(SyncSide.SERVER, this._medicoCorrente.IdMw.IdStr, dataDa);

                Logger.Info("Pazienti trovati da scaricare " + server_patients.Count);

                // An empty result shows a notice and leaves the grid cleared.
                if(server_patients.Count <= 0)
                {
                    MessageBox.Show("Nessun paziente risulta modificato sul server dopo la data indicata per la ricerca.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    LoadPazienti();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore imprevisto durante la ricerca dei pazienti modificati sul cloud: " + exc.Message, "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error("Errore imprevisto durante la ricerca dei pazienti modificati sul cloud: " + exc);
            }
        }
        #endregion

        #region SCARICA PAZIENTI
        /// <summary>
        /// Read once before the download loop starts, so it marks a moment before any patient is
        /// processed; it becomes the new discharge token time.
        /// </summary>
        private DateTime StartFullPatientSync;
        /// <summary>
        /// Downloads every key in server_patients, one at a time on the UI thread. Each key is
        /// locked, synced with SyncPatient, and put into the sync queue on a false result or an
        /// exception, and its lock is released in finally in every case. Afterwards it reports the
        /// outcome, moves the discharge token and, when the local database had no patients, the
        /// sending token.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            this.StartFullPatientSync = SoapBaseClient.time_sync2_RealTime(string.Empty);
            int nPatientsSent = 0;
            int nPatientsError = 0;

            barProgress.Maximum = this.server_patients.Count;
            barProgress.Value = 0;

            // The whole form is disabled during the loop and re-enabled in finally, even if
            // opening the DB connection throws.
            this.Enabled = false;
            try
            {
                using (var dao = new MilleDbStorage(dbLocal))
                {
                    foreach (var key in this.server_patients)
                    {
                        try
                        {
                            //setto il lock
                            dao.SyncMLInProgressSet(SyncLockType.Patient, key, 5);

                            // The lock uses the raw key, while the sync call uses the key's IdEsa
                            // form.
                            IdMwPatient idMwPatient = new IdMwPatient(key);
                            // The three true flags select the download behaviour of SyncPatient;
                            // the upload handler calls it with false, false, true.
                            if (_syncWorker.SyncPatient(idMwPatient.IdEsa, true, true, true))
                            {
                                Logger.Debug("Forzato scarico per il paziente: " + idMwPatient.IdStr);
                                nPatientsSent++;
                            }
                            else
                            {
                                Logger.Error("Scarico fallito dal cloud per il paziente (sarà inserito nella sync_queue): " + idMwPatient.IdStr);
                                // A failed patient goes into the sync queue so it is processed on
                                // a later sync instead of being dropped.
                                InsertSyncQueue(this._medicoCorrente.IdMw.IdStr, idMwPatient);
                                nPatientsError++;
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.Error("Scarico Pazienti in DischargePatientFromCloud: " + exc.Message);
                            // Exceptions get the same treatment as a false result: logged, queued
                            // and counted as errors.
                            InsertSyncQueue(this._medicoCorrente.IdMw.IdStr, new IdMwPatient(key));
                            nPatientsError++;
                        }
                        finally
                        {
                            //rilascio il lock
                            dao.SyncMLInProgressReset(SyncLockType.Patient, key);
                        }

                        Logger.Info(nPatientsSent + " Pazienti scaricati dal cloud");
                        // The total printed is the grid row count, which can be smaller than
                        // server_patients when the local database was empty or a lookup failed.
                        Console.WriteLine(nPatientsSent + " di " + ((List<MilleBridge.DBModel.pazienti>)this.dgvPazienti.DataSource).Count() + " Pazienti scaricati dal cloud");

                        barProgress.Value = barProgress.Value + 1;
                        lblProgressBar.Text = "Elaborati " + barProgress.Value + " pazienti di " + barProgress.Maximum + "...";
                        // DoEvents repaints the progress bar between patients, because the loop runs
                        // on the UI thread. The form is disabled meanwhile, so no other click runs
                        // while the loop is still going.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            finally
            {
                this.Enabled = true;
            }

            // With any error the form stays open; with none it shows a message and closes, and the
            // token updates below still run in the same handler.
            if (nPatientsError > 0)
            {
                MessageBox.Show("Lo scarico dal cloud di " + nPatientsError + " pazienti non è andato a buon fine. Questi verranno allineati al prossimo avvio di Millewin." + Environment.NewLine + nPatientsSent + " di " + ((List<MilleBridge.DBModel.pazienti>)this.dgvPazienti.DataSource).Count() + " pazienti scaricati dal cloud correttamente.");
                Logger.Info("Lo scarico dal cloud di " + nPatientsError + " pazienti non è andato a buon fine. Questi verranno allineati al prossimo avvio di Millewin");
            }
            else
            {
                MessageBox.Show("Tutti i pazienti sono stati correttamente scaricati dal Cloud.");
                Close();
            }


            //non aggiorno sempre perchè se ripetono la ricerca singolo paziente modifico il gettone scarico e entro
            //in crash perchè per chiamate successive non rileva uno "scostamento" di gettoni
            try
            {
                // Moves the discharge token only when its current time is at or after the start
                // used for this download. Example: token on day 10 and date option on day 5 gives
                // 10 >= 5, so the token moves to StartFullPatientSync; with day 12 it stays as it
                // was.
                var patToken = _syncWorker.FindLastPatientDischargeToken(this._medicoCorrente.IdMw.IdStr);
                // No token yet counts as the floor date, which passes the check only for the full
                // archive option.
                var gettoneScarico = patToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : patToken.time_rilascio;
                // Full archive uses the floor date, the date option the picked day at midnight,
                // and single-patient mode the picker value with its time.
                var dataUsata = this.OptCompleto.Checked ? new DateTime(1900, 1, 1, 0, 0, 0) : (this.optDataInizio.Checked ? dpDataDa.Value.Date : dpDataDa.Value);
                if (gettoneScarico >= dataUsata)
                {
                    // A missing token is created new for the doctor, with its release time set to
                    // the download start.
                    if (patToken == null)
                    {
                        patToken = MilleDbStorage.GetNewToken(this._medicoCorrente.IdMw.IdStr, "E", TipoGettone.SendDischargePatients);
                        patToken.time_rilascio = this.StartFullPatientSync;
                    }
                    Logger.Info("+++++++ Aggiorno gettone scarico pazienti del medico alle: " + this.StartFullPatientSync + " +++++++");
                    _syncWorker.UpdatePatientDischargeToken(this._medicoCorrente.IdMw.IdStr, patToken, this.StartFullPatientSync);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'aggiornamento del token per lo scarico dei pazienti. ");
                Logger.Error("Errore aggiornamento token UpdatePatientDischargeToken: " + ex.Message);
            }

            try
            {                
                // Only when LoadPazienti found no local patients for the doctor is the sending
                // token set to the current server time, so the first sending is not required.
                if(localPatientIsEmpty)
                {
                    // A fresh server time is read here, after the loop, unlike the discharge
                    // token, which uses the time from before it.
                    var serverTime = SoapBaseClient.time_sync2_RealTime(string.Empty);
                    Logger.Info("+++++++ Eseguito scarico da funzione ForzaScarico della centrale di controllo, il db locale non conteneva pazienti per il medico loggato." +
                        Environment.NewLine + "        Aggiorno gettone invio pazienti del medico per evitare che debba fare il primo invio, imposto valore: " + serverTime + " +++++++");
                    _syncWorker.UpdatePatientSendingToken(this._medicoCorrente.IdMw.IdStr, null, serverTime);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'aggiornamento del token per l'invio dei pazienti. ");
                Logger.Error("Errore aggiornamento token UpdatePatientSendingToken: " + ex.Message);
            }

            Logger.Info(nPatientsSent + " di " + ((List<MilleBridge.DBModel.pazienti>)this.dgvPazienti.DataSource).Count() + " pazienti scaricati dal cloud");
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region UTILITY
        /// <summary>
        /// Stores one failed patient in the local sync queue with a new id, fixed status, direction
        /// and type codes, and the patient and user ids in IdEsa form. Every exception is logged
        /// and swallowed, so a queue failure never stops the download loop.
        /// </summary>
        private static void InsertSyncQueue(string UserId, IdMwPatient idMwPatient)
        {
            try
            {
                var insDate = DateTime.Now;

                var idMwUser = new IdMwUser(UserId);

                using (var syncqueueDao = new SyncQueueDao(dbLocal))
                {
                    // The buffer is a JSON array of two strings: the marker ForzaScarico and the
                    // patient as JSON, or an empty string when the local lookup found nothing or
                    // failed, for example ["ForzaScarico",""].
                    List<string> bufferValues = new List<string>();
                    bufferValues.Add("ForzaScarico");

                    var objeto = string.Empty;
                    using (var dao = new MilleDbStorage(dbLocal))
                    {
                        try
                        {
                            var results = dao.LoadPatientsInfoFromIdentifiers(new List<string>() { idMwPatient.IdStr });
                            if (results.Count > 0)
                            {
                                objeto = JsonConvert.SerializeObject(new MilleBridge.DBModel.pazienti()
                                {
                                    codice = idMwPatient.IdStr,
                                    codice_fiscale = results[0].codice_fiscale,
                                    cognome = results[0].cognome,
                                    nome = results[0].nome
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                    }
                    bufferValues.Add(objeto);

                    SyncQueue syncQueue = new SyncQueue();
                    syncQueue.Id = Guid.NewGuid().ToString();
                    syncQueue.Status = "N";
                    syncQueue.Direction = "S";
                    syncQueue.Type = "P";
                    syncQueue.SubType = string.Empty;
                    syncQueue.PatientId = idMwPatient.IdEsa;
                    syncQueue.UserId = idMwUser.IdEsa;
                    syncQueue.Buffer = JsonConvert.SerializeObject(bufferValues);
                    // Both time fields get the same local time, taken at the start of the method.
                    syncQueue.TimeLast = insDate;
                    syncQueue.DateUpd = insDate;

                    syncQueue = syncqueueDao.Put(syncQueue);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Admin only: fills server_patients from a text file with one key per line and shows it
        /// through LoadPazienti. Single and double quotes are removed and only lines of exactly 22
        /// characters are kept.
        /// </summary>
        private void btnPatientFromFile_Click(object sender, EventArgs e)
        {
            this.dgvPazienti.DataSource = null;

            lblPazientiTrovati.Text = "Pazienti:";
            lblNessunPaziente.Text = string.Empty;

            try
            {
                string filePath = string.Empty;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = "File con lista codici pazienti...";
                openFileDialog.Filter = "All files (*.*)|*.*";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;

                // A cancelled dialog leaves filePath empty, which is reported below and ends the
                // handler.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = openFileDialog.FileName;
                }

                if(string.IsNullOrEmpty(filePath))
                {
                    MessageBox.Show("File non selezionato.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                server_patients = File.ReadLines(filePath).ToList();
                server_patients = server_patients.Select(x => x.Replace("'", string.Empty)).ToList();
                server_patients = server_patients.Select(x => x.Replace(@"""", string.Empty)).ToList();
                // Length is checked after quote removal, so a key wrapped in double quotes with 24
                // characters passes as 22, while blank lines, headers and keys with extra spaces
                // are dropped.
                server_patients = server_patients.Where(x => x.Length == 22).ToList();

                Logger.Info("Pazienti trovati da scaricare " + server_patients.Count);

                if (server_patients.Count <= 0)
                {
                    MessageBox.Show("Nessun paziente individuato nel file.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    LoadPazienti();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore imprevisto durante la ricerca dei pazienti modificati sul cloud: " + exc.Message, "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error("Errore imprevisto durante la ricerca dei pazienti modificati sul cloud: " + exc);
            }


        }

        /// <summary>
        /// Admin only. Sends the loaded list to the cloud using the same lock and progress pattern
        /// as the download. Failures are not queued and no tokens are changed. server_patients must
        /// already be loaded; if it is null, a notice is shown and nothing is sent.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (server_patients == null)
            {
                MessageBox.Show("Nessun elenco pazienti caricato.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Logger.Debug("Richiamata funzione per l'invio di un elenco di pazienti: " + server_patients.Count + " pazienti da inviare");

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            this.StartFullPatientSync = SoapBaseClient.time_sync2_RealTime(string.Empty);
            int nPatientsSent = 0;
            int nPatientsError = 0;

            barProgress.Maximum = this.server_patients.Count;
            barProgress.Value = 0;

            this.Enabled = false;
            try
            {
                using (var dao = new MilleDbStorage(dbLocal))
                {
                    foreach (var key in this.server_patients)
                    {
                        try
                        {
                            //setto il lock
                            dao.SyncMLInProgressSet(SyncLockType.Patient, key, 5);

                            IdMwPatient idMwPatient = new IdMwPatient(key);
                            // Same per-key lock as the download; only the SyncPatient flags
                            // differ.
                            if (_syncWorker.SyncPatient(idMwPatient.IdEsa, false, false, true))
                            {
                                Logger.Debug("Forzato invio per il paziente: " + idMwPatient.IdStr);
                                nPatientsSent++;
                            }
                            else
                            {
                                Logger.Error("Invio fallito per il paziente: " + idMwPatient.IdStr);
                                nPatientsError++;
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.Error("Scarico Pazienti in DischargePatientFromCloud: " + exc.Message);
                            nPatientsError++;
                        }
                        finally
                        {
                            //rilascio il lock
                            dao.SyncMLInProgressReset(SyncLockType.Patient, key);
                        }

                        Logger.Info(nPatientsSent + " Pazienti inviato al cloud");
                        Console.WriteLine(nPatientsSent + " di " + ((List<MilleBridge.DBModel.pazienti>)this.dgvPazienti.DataSource).Count() + " Pazienti inviati al cloud");

                        barProgress.Value = barProgress.Value + 1;
                        lblProgressBar.Text = "Elaborati " + barProgress.Value + " pazienti di " + barProgress.Maximum + "...";
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            finally
            {
                this.Enabled = true;
            }

            if (nPatientsError > 0)
            {
                // The total shown is the grid row count, as in the download.
                MessageBox.Show("L'invio al cloud di " + nPatientsError + " pazienti non è andato a buon fine. " + Environment.NewLine + nPatientsSent + " di " + ((List<MilleBridge.DBModel.pazienti>)this.dgvPazienti.DataSource).Count() + " pazienti inviati al cloud correttamente.");
                Logger.Info("L'invio al cloud di " + nPatientsError + " pazienti non è andato a buon fine.");
            }
            else
            {
                MessageBox.Show("Tutti i pazienti sono stati correttamente invitai al Cloud.");
                // Closes after a fully successful upload; the final log line below still runs.
                Close();
            }

            Logger.Info(nPatientsSent + " di " + ((List<MilleBridge.DBModel.pazienti>)this.dgvPazienti.DataSource).Count() + " pazienti inviati al cloud");
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        #region Codice generato automaticamente
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Bound to the list built by LoadPazienti; the download and upload handlers cast
        /// DataSource back to that list type to count rows.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvPazienti;
        private System.Windows.Forms.Label lblPazientiTrovati;
        private System.Windows.Forms.Button btnAnteprima;
        private System.Windows.Forms.Button btnDownload;
        /// <summary>
        /// Checked by default in the designer, so the form opens in date mode.
        /// </summary>
        private System.Windows.Forms.RadioButton optDataInizio;
        private System.Windows.Forms.RadioButton OptCompleto;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker dpDataDa;
        private System.Windows.Forms.ProgressBar barProgress;
        private System.Windows.Forms.Label lblProgressBar;
        private System.Windows.Forms.Label lblNessunPaziente;
        private System.Windows.Forms.RadioButton optSingoloPaziente;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Enabled only in single-patient mode; Enter in it triggers the search.
        /// </summary>
        private System.Windows.Forms.TextBox txtPaziente;
        private System.Windows.Forms.Button btnPatientFromFile;
        /// <summary>
        /// Visible only in admin mode, as set in the constructor.
        /// </summary>
        private Button btnUpload;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvPazienti = new System.Windows.Forms.DataGridView();
            this.lblPazientiTrovati = new System.Windows.Forms.Label();
            this.btnAnteprima = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.optDataInizio = new System.Windows.Forms.RadioButton();
            this.OptCompleto = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPaziente = new System.Windows.Forms.TextBox();
            this.optSingoloPaziente = new System.Windows.Forms.RadioButton();
            this.dpDataDa = new System.Windows.Forms.DateTimePicker();
            this.barProgress = new System.Windows.Forms.ProgressBar();
            this.lblProgressBar = new System.Windows.Forms.Label();
            this.lblNessunPaziente = new System.Windows.Forms.Label();
            this.btnPatientFromFile = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPazienti)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvPazienti
            // 
            this.dgvPazienti.AllowUserToAddRows = false;
            this.dgvPazienti.AllowUserToDeleteRows = false;
            this.dgvPazienti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPazienti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPazienti.Location = new System.Drawing.Point(4, 149);
            this.dgvPazienti.Name = "dgvPazienti";
            this.dgvPazienti.ReadOnly = true;
            this.dgvPazienti.Size = new System.Drawing.Size(760, 353);
            this.dgvPazienti.TabIndex = 46;
            // 
            // lblPazientiTrovati
            // 
            this.lblPazientiTrovati.AutoSize = true;
            this.lblPazientiTrovati.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPazientiTrovati.Location = new System.Drawing.Point(1, 117);
            this.lblPazientiTrovati.Name = "lblPazientiTrovati";
            this.lblPazientiTrovati.Size = new System.Drawing.Size(56, 13);
            this.lblPazientiTrovati.TabIndex = 47;
            this.lblPazientiTrovati.Text = "Pazienti:";
            // 
            // btnAnteprima
            // 
            this.btnAnteprima.Location = new System.Drawing.Point(491, 82);
            this.btnAnteprima.Name = "btnAnteprima";
            this.btnAnteprima.Size = new System.Drawing.Size(112, 23);
            this.btnAnteprima.TabIndex = 56;
            this.btnAnteprima.Text = "Anteprima Pazienti";
            this.btnAnteprima.UseVisualStyleBackColor = true;
            this.btnAnteprima.Click += new System.EventHandler(this.btnAnteprima_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownload.Location = new System.Drawing.Point(635, 516);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(129, 23);
            this.btnDownload.TabIndex = 57;
            this.btnDownload.Text = "Scarica Pazienti";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // optDataInizio
            // 
            this.optDataInizio.AutoSize = true;
            this.optDataInizio.Checked = true;
            this.optDataInizio.Location = new System.Drawing.Point(8, 15);
            this.optDataInizio.Name = "optDataInizio";
            this.optDataInizio.Size = new System.Drawing.Size(234, 17);
            this.optDataInizio.TabIndex = 58;
            this.optDataInizio.TabStop = true;
            this.optDataInizio.Text = "Scarica le modifiche dei pazienti a partire dal";
            this.optDataInizio.UseVisualStyleBackColor = true;
            this.optDataInizio.CheckedChanged += new System.EventHandler(this.optDataInizio_CheckedChanged);
            // 
            // OptCompleto
            // 
            this.OptCompleto.AutoSize = true;
            this.OptCompleto.Location = new System.Drawing.Point(8, 39);
            this.OptCompleto.Name = "OptCompleto";
            this.OptCompleto.Size = new System.Drawing.Size(125, 17);
            this.OptCompleto.TabIndex = 59;
            this.OptCompleto.TabStop = true;
            this.OptCompleto.Text = "Allinea intero archivio";
            this.OptCompleto.UseVisualStyleBackColor = true;
            this.OptCompleto.CheckedChanged += new System.EventHandler(this.OptCompleto_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtPaziente);
            this.groupBox1.Controls.Add(this.optSingoloPaziente);
            this.groupBox1.Controls.Add(this.dpDataDa);
            this.groupBox1.Controls.Add(this.optDataInizio);
            this.groupBox1.Controls.Add(this.OptCompleto);
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(470, 101);
            this.groupBox1.TabIndex = 60;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(126, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(177, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "(Iniziali cognome nome + tasto invio)";
            // 
            // txtPaziente
            // 
            this.txtPaziente.Location = new System.Drawing.Point(129, 65);
            this.txtPaziente.Name = "txtPaziente";
            this.txtPaziente.Size = new System.Drawing.Size(297, 20);
            this.txtPaziente.TabIndex = 62;
            this.txtPaziente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPaziente_KeyDown);
            // 
            // optSingoloPaziente
            // 
            this.optSingoloPaziente.AutoSize = true;
            this.optSingoloPaziente.Location = new System.Drawing.Point(8, 65);
            this.optSingoloPaziente.Name = "optSingoloPaziente";
            this.optSingoloPaziente.Size = new System.Drawing.Size(103, 17);
            this.optSingoloPaziente.TabIndex = 61;
            this.optSingoloPaziente.TabStop = true;
            this.optSingoloPaziente.Text = "Singolo paziente";
            this.optSingoloPaziente.UseVisualStyleBackColor = true;
            this.optSingoloPaziente.CheckedChanged += new System.EventHandler(this.optSingoloPaziente_CheckedChanged);
            // 
            // dpDataDa
            // 
            this.dpDataDa.CustomFormat = "dd/MM/yyyy";
            this.dpDataDa.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dpDataDa.Location = new System.Drawing.Point(270, 15);
            this.dpDataDa.Name = "dpDataDa";
            this.dpDataDa.Size = new System.Drawing.Size(100, 20);
            this.dpDataDa.TabIndex = 60;
            this.dpDataDa.ValueChanged += new System.EventHandler(this.dpDataDa_ValueChanged);
            // 
            // barProgress
            // 
            this.barProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.barProgress.Location = new System.Drawing.Point(4, 516);
            this.barProgress.Name = "barProgress";
            this.barProgress.Size = new System.Drawing.Size(625, 11);
            this.barProgress.TabIndex = 61;
            // 
            // lblProgressBar
            // 
            this.lblProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProgressBar.AutoSize = true;
            this.lblProgressBar.Location = new System.Drawing.Point(1, 527);
            this.lblProgressBar.Name = "lblProgressBar";
            this.lblProgressBar.Size = new System.Drawing.Size(0, 13);
            this.lblProgressBar.TabIndex = 62;
            // 
            // lblNessunPaziente
            // 
            this.lblNessunPaziente.AutoSize = true;
            this.lblNessunPaziente.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblNessunPaziente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNessunPaziente.Location = new System.Drawing.Point(26, 198);
            this.lblNessunPaziente.Name = "lblNessunPaziente";
            this.lblNessunPaziente.Size = new System.Drawing.Size(111, 13);
            this.lblNessunPaziente.TabIndex = 63;
            this.lblNessunPaziente.Text = "lblNessunPaziente";
            // 
            // btnPatientFromFile
            // 
            this.btnPatientFromFile.Location = new System.Drawing.Point(625, 82);
            this.btnPatientFromFile.Name = "btnPatientFromFile";
            this.btnPatientFromFile.Size = new System.Drawing.Size(131, 23);
            this.btnPatientFromFile.TabIndex = 64;
            this.btnPatientFromFile.Text = "Elenco Pazienti da File";
            this.btnPatientFromFile.UseVisualStyleBackColor = true;
            this.btnPatientFromFile.Click += new System.EventHandler(this.btnPatientFromFile_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.Location = new System.Drawing.Point(625, 112);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(129, 23);
            this.btnUpload.TabIndex = 65;
            this.btnUpload.Text = "Invia Pazienti al Server";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // frmSyncForzaScarico
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 545);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnPatientFromFile);
            this.Controls.Add(this.lblNessunPaziente);
            this.Controls.Add(this.lblProgressBar);
            this.Controls.Add(this.barProgress);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnAnteprima);
            this.Controls.Add(this.lblPazientiTrovati);
            this.Controls.Add(this.dgvPazienti);
            this.Name = "frmSyncForzaScarico";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Forza scarico pazienti dal cloud";
            this.Load += new System.EventHandler(this.frmSyncForzaScarico_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPazienti)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
