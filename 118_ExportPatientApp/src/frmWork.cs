/*
 * Runs a patient export or import on a BackgroundWorker, showing a log and a hand-drawn progress
 * bar. A .paz input means import, anything else export. Export splits the file on '|' and passes
 * chunks of framesize entries to MwPatientExporter.ExportFromApp, one .paz name per chunk; import
 * hands the whole file to ImportFromApp. Both get this form and call back through infoMessage,
 * progressManagerTouch and formClose, which re-invoke themselves on the UI thread. The user first
 * confirms an estimate built from a stored average time per patient; completion or cancellation
 * recomputes that average and saves it in Settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;
using Beans;
using log4net;
using log4net.Config;
using Elvetia.Log;
using ExportPatient;
using ExportPatientApp.Properties;

namespace ExportPatientApp
{
    public partial class frmWork : ICallerForm
    {
        private static ILog logger = LogManager.GetLogger(typeof(frmWork));

        private IUser medicoLoggato = null;
        private string filenamepath = String.Empty;
        private string resultfolder = String.Empty;
        private bool sionoAllegati = false;
        private string userid;
        /// <summary>
        /// Patient total: the entry count in export, or the number parsed from a 'totpazienti'
        /// message in import; divisor for progress and estimates.
        /// </summary>
        private int tot_pazienti = 0;
        /// <summary>
        /// Last count passed to progressManagerTouch; basis of the saved average and of the
        /// remaining-time estimate.
        /// </summary>
        private int pazienti_elaborati = 0;
        /// <summary>
        /// Reset when work starts and pushed later by the time spent in confirmation boxes, so
        /// averages leave out the user's decision time.
        /// </summary>
        private DateTime starttime = DateTime.Now;
        /// <summary>
        /// Range of the drawn bar; ProgressValue holds the percentage computed in
        /// progressManagerTouch.
        /// </summary>
        private int ProgressMinimum = 0;
        private int ProgressValue = 0;
        private int ProgressMaximum = 100;

        /// <summary>
        /// Counts infoMessage calls of kind 'file'; reported after a successful export.
        /// </summary>
        private int nfilesalvati = 0;

        /// <summary>
        /// The cancel button's caption doubles as its state: Annulla while work runs, Chiudi after
        /// it ends.
        /// </summary>
        private const string ANNULLA = "Annulla";
        private const string CHIUDI = "Chiudi";
        /// <summary>
        /// 'E' for export, 'I' for import.
        /// </summary>
        private char cmodo = 'E';
        private bool ifprivacy = true;
        public frmWork(string _userid, string _filenamepath, string _sinoAllegati, string _resultfolder, string _privacy)
        {

            // Logging is configured from logCfg\ExportPatient.log.xml under the application base
            // folder, and the static logger is replaced by the named one set up there.
            var filelog = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "ExportPatient.log.xml");
            LoggerManager.AddToLogger("ExportPatient", new FileInfo(filelog));
            logger = LogManager.GetLogger("ExportPatient", "ExportPatientLogger");
            XmlConfigurator.Configure(new System.IO.FileInfo(filelog));

            // The attachments flag is true only for the text TRUE in any case; a missing /A gives
            // false.
            this.sionoAllegati = _sinoAllegati == null ? false : (_sinoAllegati.ToUpper().Equals("TRUE"));
            // _privacy must not be null here; Program defaults it to TRUE.
            ifprivacy = _privacy.ToUpper().Equals("TRUE");

            this.filenamepath = _filenamepath;
            string ext = System.IO.Path.GetExtension(this.filenamepath);
            this.userid = _userid;
            this.resultfolder = _resultfolder;
            InitializeComponent();

            // The import title is set after InitializeComponent because the designer code assigns
            // the export title.
            if (ext.ToLower().Equals(".paz"))
            {
                cmodo = 'I';
                Text = "Sylenor: Import Pazienti";
            }

            logger.Debug(String.Format("ExportPatientApp  userid {0} filenamepath {1} sionoAllegati {2} modo {3} resultfolder {4} seprivacy {5} ",
                userid, filenamepath, sionoAllegati, cmodo, this.resultfolder,ifprivacy));

        }

        private void setMedicoLoggato(IUser medico)
        {
            this.medicoLoggato = medico;
            // medicoLoggato must implement INorvatecUser for the surname and first name to be
            // added to the title.
            this.Text = this.Text + " : " + ((INorvatecUser)medicoLoggato).Cognome + " " + ((INorvatecUser)medicoLoggato).Nome;
        }


        /// <summary>
        /// Runs on the worker thread; anything touching the form goes through the Invoke-based
        /// callbacks.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            starttime = DateTime.Now;
            if (!String.IsNullOrEmpty(filenamepath))
            {
                try
                {
                    if ('E' == cmodo)
                    {
                        // Example with 45 entries and framesize 20: three rounds produce
                        // exportPatient_0_20.paz, exportPatient_20_40.paz and
                        // exportPatient_40_45.paz, topatindex being the exclusive end.
                        var xx = File.ReadAllText(filenamepath).Split('|');
                        StringBuilder builder = new StringBuilder();

                        int frompatindex = 0;
                        tot_pazienti = xx.Length;

                        int framesize = Settings.Default.framesize;
                        Double exmediumtime = Settings.Default.exmediumtime;
                        var semaforo = Settings.Default.semaphore;

                        // Estimate is the stored export average times the entry count, e.g. 45 ×
                        // 1500 ms = 67500 ms, shown as "1 minuto 7 secondi".
                        long tempostimato = (long)(exmediumtime*xx.Length);
                        // messaggioAvvio runs on the UI thread and returns false, after closing
                        // the form, when the user declines.
                        if (messaggioAvvio(xx.Length, tempostimato, null))
                        {
                            // Rounds stop once e.Cancel is true; e is passed to every
                            // ExportFromApp call.
                            while (frompatindex < tot_pazienti && !e.Cancel)
                            {
                                int topatindex = frompatindex;

                                for (; topatindex < Math.Min(frompatindex + framesize, xx.Length); topatindex++)
                                {

                                    // Entries inside a chunk are rejoined with '|', so each call
                                    // gets the same format as the input file.
                                    if (topatindex > frompatindex)
                                        builder.Append("|");
                                    builder.Append(xx[topatindex]);

                                }

                                var filetosave = String.Format("exportPatient_{0}_{1}.paz", frompatindex, topatindex);
                                var mwxporter = new ExportPatient.MwPatientExporter();
                                mwxporter.ExportFromApp(builder.ToString(), this.userid, filetosave, sionoAllegati, frompatindex, this, e, resultfolder, ifprivacy);
                                // The builder is reused, so it must be emptied before the next
                                // chunk.
                                builder.Clear();
                                frompatindex = topatindex;
                            }
                        }

                        // With the semaphore setting on (default True), the input file is deleted
                        // after the export step whether or not the user confirmed, unless an
                        // exception was thrown before this line.
                        if (semaforo) File.Delete(filenamepath);
                    }
                    else
                      if ('I' == cmodo)
                    {
                        ExportPatient.MwPatientExporter mwxporter = new ExportPatient.MwPatientExporter();
                        // Import always uses SSN as the document field; the attachments flag plays
                        // no part in this mode.
                        String docField = "SSN";
                        // The import confirmation comes later, from infoMessage when a
                        // 'totpazienti' message arrives.
                        mwxporter.ImportFromApp(userid, filenamepath, this, e, docField);
                    }
                }
                catch (System.Exception errore)
                {
                    logger.Error("Errore :" + errore.Message);
                    // Rethrowing lets the BackgroundWorker hand the exception to
                    // RunWorkerCompleted as e.Error.
                    throw errore;
                }
            }
            else
            {
                MessageBox.Show(" filenamepath non definito");
            }
        }

        /// <summary>
        /// Same signature as messaggioAvvio so the method can Invoke itself.
        /// </summary>
        private delegate bool SetMessageBoxCallback(long quantipazienti, long tempostimato, FileImportManager fmgr);

        /// <summary>
        /// Returns whether work should go on; when called from the worker thread it re-runs itself
        /// on the UI thread through Invoke and passes the result back.
        /// </summary>
        private bool messaggioAvvio(long quantipazienti, long tempostimato, FileImportManager fmgr) //cosa non bellissima...
        {
            // Export passes no FileImportManager, so exportuser is empty there; import needs a
            // non-null fmgr because the chosen options are stored in it.
            var exportuser = fmgr == null ? string.Empty : fmgr.getExportUser();

            if (this.InvokeRequired)
            {
                SetMessageBoxCallback d = new SetMessageBoxCallback(messaggioAvvio);
                return (bool)this.Invoke(d, new object[] { quantipazienti, tempostimato, fmgr });
            }
            var tempotrascorso = TimeSpan.FromMilliseconds(tempostimato);
            var stimatotempo = TimeStampToString(tempotrascorso);

            string messaggio = null;
            if (cmodo == 'E')
            {
                messaggio = String.Format("ATTENZIONE sono stati selezionati {0} assistiti da esportare, accertarsi di avere sufficiente spazio libero per il salvataggio del/i file " +
                                           Environment.NewLine + Environment.NewLine + "Il tempo stimato per l'export assistiti è pari a {1} ma potrai in qualunque momento annullare l'operazione. Confermi di voler proseguire?",
                    quantipazienti, stimatotempo);
            }
            else
            {
                messaggio = String.Format("ATTENZIONE questo file contiene {0} assistiti da importare.{1}Il tempo stimato per l'import assistiti è pari a {2} ma potrai in qualunque momento annullare l'operazione." +
                                            "Confermi di voler proseguire? ", quantipazienti, Environment.NewLine, stimatotempo);

                // The options start checked only when the file's export user equals the current
                // user id.
                var uguale = exportuser.Equals(this.userid);
                var dialogRes = FaiMessaggioScelte(messaggio, fmgr, uguale);
                // The import branch returns here, so time spent in the options dialog is not taken
                // off starttime.
                if (dialogRes != DialogResult.OK) { formClose(); return false; }

                return true;
            }

            string caption = "Avviso";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DateTime phaseStart = DateTime.Now;

            if (MessageBox.Show(this, messaggio, caption, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                var tempoinmsdecisione = DateTime.Now - phaseStart;
                var tempoinms = tempoinmsdecisione.TotalMilliseconds;
                // Example: 5 s spent deciding moves starttime 5 s later, so elapsed time and
                // averages count only processing.
                starttime += tempoinmsdecisione;
                return true;
            }
            else
            {
                formClose();
                return false;
            }

        }

        /// <summary>
        /// Offers four fixed options, all preset to uguale. DialogWithCheckboxes updates apionine
        /// in place on OK, and only then is each code with its value added to fmgr.opzioniImport;
        /// any other result adds nothing.
        /// </summary>
        private DialogResult FaiMessaggioScelte(string messaggioAvvio, FileImportManager fmgr, bool uguale)
        {

            List<OpzioneImport> apionine = new List<OpzioneImport>();
            const string PRIVACY = "PRIVACY"; // in BaseImporter dovrebbero essere identiche a queste
            var opzione = new OpzioneImport(("Includere consenso privacy"), PRIVACY, uguale);
            apionine.Add(opzione);
            const string FATTURE = "FATTURE";
            opzione = new OpzioneImport(("Includere fatture"), FATTURE, uguale);
            apionine.Add(opzione);
            const string DSCELTA = "DSCELTA";
            opzione = new OpzioneImport(("Includere date di scelta e revoca"), DSCELTA, uguale);
            apionine.Add(opzione);
            const string ARRDIA = "ARRDIA";
            opzione = new OpzioneImport(("Includere arruolamento diabete"), ARRDIA, uguale);
            apionine.Add(opzione);
            var dialog = new DialogWithCheckboxes(messaggioAvvio, apionine, uguale);

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                foreach (var op in apionine)
                {
                    fmgr.opzioniImport.Add(op.Codice, op.Valore);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. Cancelled and successful runs save a new
        /// average; an error only shows its message.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {


            if (e.Cancelled)
            {
                SettaTempoMedio();
                MessageBox.Show("Operazione è stata annullata");
            }

            else if (e.Error != null)
            {
                MessageBox.Show(String.Format("C'è un errore ! : {0}", e.Error.Message));
            }

            else
            {
                SettaTempoMedio();
                btnAnnulla.Enabled = false; //per sicurezza

                var modo = 'E' == cmodo ? "Export" : "Import";
                var msg = String.Format("{0} pazienti terminato con successo", modo);
                // Export reports the file count gathered by infoMessage, import the patient total.
                var msg_ext = 'E' == cmodo ? Environment.NewLine + String.Format("Nella cartella {0} sono stati salvati {1} files", resultfolder, nfilesalvati)
                      : Environment.NewLine + String.Format("Sono stati acquisiti: {0} assisititi.", tot_pazienti);
                MessageBox.Show(msg + msg_ext);
            }

            // Clears the taskbar progress and flips the button to Chiudi so the next click closes
            // the form.
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
            switchBtAnnulla();
        }

        /// <summary>
        /// Average = elapsed ms / processed patients, by integer division: 90000 ms over 45
        /// patients stores 2000. With nothing processed it stores 2000. The value goes to the
        /// setting for the current mode and is the next run's estimate base.
        /// </summary>
        private void SettaTempoMedio()
        {
            var te = DateTime.Now - starttime;
            long tempomedio = 2000L;
            if (pazienti_elaborati != 0)
            {
                tempomedio = ((long)te.TotalMilliseconds) / pazienti_elaborati;
            }
            if ('E' == cmodo) Settings.Default.exmediumtime = tempomedio;
            else Settings.Default.immediumtime = tempomedio;
            Settings.Default.Save();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// The worker starts only when a file path was given; the form opens either way.
        /// </summary>
        private void frmWork_Load(object sender, EventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(filenamepath))
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            Cursor = Cursors.Default;

        }

        private delegate void SetTextCallback(string text, string tipo, FileImportManager fmgr);

        /// <summary>
        /// Called by the exporter or importer with a message and its kind; re-invokes itself on the
        /// UI thread when needed, then appends the message to the log.
        /// </summary>
        public override void infoMessage(string msg, string tipo, FileImportManager fmgr)
        {

            if (richTextBox1.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(infoMessage);
                this.Invoke(d, new object[] { msg, tipo, fmgr });
                return;
            }

            richTextBox1.AppendText(msg + Environment.NewLine);

            if (tipo.Equals("file"))
            {
                nfilesalvati++;
            }
            else
              if (tipo.Equals("totpazienti"))
            {
                // A 'totpazienti' message must split into exactly two parts on ':'. For example,
                // "Pazienti:120" sets the total to 120 and, with the default import average,
                // estimates 120 × 2000 ms = 240000 ms, shown as "4 minuti 1 secondo".
                var nn = msg.Split(new char[] { ':' });
                if (nn.Length == 2)
                {
                    tot_pazienti = int.Parse(nn[1]);
                    long tempostimato = (long)(Settings.Default.immediumtime * tot_pazienti);
                    // The returned choice is not used here; a refusal has already closed the form
                    // through formClose.
                    messaggioAvvio(tot_pazienti, tempostimato, fmgr);
                }
            }

        }

        private delegate void SetProgressCallback(int val);

        /// <summary>
        /// val is the number of patients processed so far: 7 of 45 gives 7 / 45 × 100 = 15.5,
        /// truncated to 15. Refresh repaints the bar at once, and the taskbar shows the same
        /// percentage.
        /// </summary>
        public override void progressManagerTouch(int val)
        {

            if (picProgress.InvokeRequired)
            {
                SetProgressCallback d = new SetProgressCallback(progressManagerTouch);
                this.Invoke(d, new object[] { val });
                return;
            }

            var v = ((int)(val / (double)tot_pazienti * 100));
            ProgressValue = v;
            pazienti_elaborati = val;
            this.picProgress.Refresh();
            TaskbarManager.Instance.SetProgressValue(v, 100);
        }

        private delegate void SetFormCloseCallback();


        /// <summary>
        /// From the worker thread this blocks in Invoke until Close has run on the UI thread.
        /// </summary>
        public void formClose()
        {

            if (this.InvokeRequired)
            {
                SetFormCloseCallback d = new SetFormCloseCallback(formClose);
                this.Invoke(d);
                return;
            }
            this.Close();

        }

        private string TimePress(int pazientielaborati)
        {
            return quantoManca(pazientielaborati);
        }

        /// <summary>
        /// Estimates time left from the average so far: 20 s elapsed after 10 of 45 patients gives
        /// 2000 ms each, so 35 × 2000 = 70000 ms are left. Each part is shown only above one
        /// second, and with no patient processed the text is empty.
        /// </summary>
        private string quantoManca(int pazientielaborati)
        {
            String txtTimeStamp = "";

            if (pazientielaborati > 0)
            {
                var tempotrascorso = DateTime.Now - starttime;
                var tempomedio = (long)(tempotrascorso.TotalMilliseconds / pazientielaborati);

                var upwhat = (tot_pazienti - pazientielaborati) * tempomedio;
                var tempostimato = DateTime.Now.AddMilliseconds(upwhat);
                var remained = tempostimato - DateTime.Now;

                var strtempotrascorso = "";
                var strtempostimato = "";
                if (tempotrascorso.TotalMilliseconds > 1000)
                {
                    strtempotrascorso = "Tempo trascorso: " + TimeStampToString(tempotrascorso);
                }
                if (remained.TotalMilliseconds > 1000)
                {
                    strtempostimato = " tempo stimato rimanente: " + TimeStampToString(remained);
                }
                txtTimeStamp = strtempotrascorso + strtempostimato;


            }
            return txtTimeStamp;
        }

        /// <summary>
        /// Formats a span in Italian from its hour, minute and second parts, choosing singular or
        /// plural endings. Seconds go up by one when the millisecond part is over 500 or the
        /// seconds are zero, so 1600 ms gives "2 secondi" and 0 ms gives "1 secondo".
        /// </summary>
        private static string TimeStampToString(TimeSpan tempotrascorso)
        {
            var remainedh = tempotrascorso.Hours;
            var remainedm = tempotrascorso.Minutes;
            var remainings = tempotrascorso.Milliseconds;
            var remaineds = tempotrascorso.Seconds;
            if (remainings > 500 || remaineds == 0) remaineds++;
            String txtTimeStamp = null;
            var plurh = remainedh > 1 ? "e" : "a";
            var plurm = remainedm > 1 ? "i" : "o";
            var plurs = remaineds > 1 ? "i" : "o";
            if (remainedh > 0)
            {
                txtTimeStamp = String.Format("{0} or{1} {2} minut{3} {4} second{5}", remainedh, plurh, remainedm, plurm, remaineds, plurs);
            }
            else
            {
                if (remainedm > 0)
                {
                    txtTimeStamp = String.Format("{0} minut{1} {2} second{3}", remainedm, plurm, remaineds, plurs);
                }
                else
                    if (remaineds > 0)
                {
                    txtTimeStamp = String.Format("{0} second{1}", remaineds, plurs);
                }
            }

            return txtTimeStamp;

        }

        /// <summary>
        /// While work runs, the caption is Annulla: cancellation is requested at once, then the
        /// user is asked. The form's Tag records the state, Sospensione while asking, Annullamento
        /// on Yes and empty on No. After the run ends, the caption is Chiudi and a click closes the
        /// form.
        /// </summary>
        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            if (this.btnAnnulla.Text.Equals(ANNULLA))
            {

                this.Tag = "Sospensione";
                backgroundWorker1.CancelAsync();
                string bb = cmodo == 'E' ? "esportati" : "importati";
                var ba = cmodo == 'E' ? "export" : "import";
                // The counts shown in the question use the processed count plus one.
                var toprec = pazienti_elaborati + 1;
                String txtTimeStamp = quantoManca(toprec);

                string messaggio = String.Format("ATTENZIONE: sono stati {0} {1} assistiti su {2}: \n {3} " +
                                         Environment.NewLine + Environment.NewLine + "Se vuoi ANNULLARE l'{4} assistiti premi il pulsante SI", bb, pazienti_elaborati + 1, tot_pazienti, txtTimeStamp, ba);

                string caption = "Avviso";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DateTime phaseStart = DateTime.Now;

                // No is the default button, so Enter leaves Tag empty.
                if (MessageBox.Show(messaggio, caption, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.Tag = "Annullamento";
                    btnAnnulla.Enabled = false;
                }
                else
                {
                    this.Tag = "";
                }

                // As at start-up, the time spent in the box is added to starttime.
                var tempoinmsdecisione = DateTime.Now - phaseStart;
                var tempoinms = tempoinmsdecisione.TotalMilliseconds;
                starttime += tempoinmsdecisione;
            }
            else
            {
                this.Close();
            }

        }


        private void picProgress_Paint(object sender, PaintEventArgs e)
        {
            // Draw the progress bar and the percentage.
            e.Graphics.Clear(picProgress.BackColor);
            // ProgressValue over the 0..100 range sets the green width, e.g. 15 fills 15 % of the
            // client width; the text "processed di total (percent%)" and the time estimate are
            // centred on top.
            float fraction = (float)(ProgressValue - ProgressMinimum) / (float)(ProgressMaximum - ProgressMinimum);
            int wid = (int)(fraction * picProgress.ClientSize.Width);
            e.Graphics.FillRectangle(Brushes.LightGreen, 0, 0, wid, picProgress.ClientSize.Height);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            using (StringFormat string_format = new StringFormat())
            {
                string_format.Alignment = StringAlignment.Center;
                string_format.LineAlignment = StringAlignment.Center;
                int perc = (int)(fraction * 100);
                e.Graphics.DrawString(pazienti_elaborati.ToString() + " di " + tot_pazienti.ToString() + " (" + perc.ToString() + "%) " + TimePress(pazienti_elaborati),
                this.Font, Brushes.Black, picProgress.ClientRectangle, string_format);
            }
        }

        private void switchBtAnnulla()
        {
            // Toggles between Annulla and Chiudi and re-enables the button, which a confirmed
            // cancel or a successful run disables.
            if (btnAnnulla.Text.Equals(ANNULLA)) this.btnAnnulla.Text = CHIUDI;
            else this.btnAnnulla.Text = ANNULLA;
            btnAnnulla.Enabled = true;
        }

        public override BackgroundWorker getBckWrk()
        {
            // Gives callers of the ICallerForm members the worker that runs the job.
            return backgroundWorker1;
        }

    }
}
