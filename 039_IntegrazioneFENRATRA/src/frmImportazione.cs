/*
 * Runs a modal progress dialog that imports prescriptions for one or more patients on a
 * BackgroundWorker. The caller first supplies patients and options through one of the
 * ImportazionePazienti overloads and usually the patient total through SetNumeroPazienti; showing
 * the form starts the worker. For each patient the worker either downloads prescriptions through
 * the client, starting from the last recorded extraction, or uses a preselected set, then
 * ClassificaPrescrizioni assigns a problem to each recipe and stores the result through the
 * manager. Progress and the problem-choice dialog are marshalled to the UI thread with Invoke, and
 * the shared stopImporting flag ends both loops early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Beans;
using System.IO;
using System.Xml.Serialization;
using IntegrazioneFENRATRA.Strutture;
using Beans.Interface;
using DAO;
using log4net;

namespace IntegrazioneFENRATRA
{
    public partial class frmImportazione : Form
    {
        /// <summary>
        /// Supplies extraction dates, stored impegnative, problems, registry insertion and Store;
        /// the worker thread calls it throughout the import.
        /// </summary>
        LogicPrinelin manager;
        IUser medicoLoggato;
        ClientPrinelin client;

        /// <summary>
        /// maxPazienti is only the denominator shown in labelMax, while totPazienti counts patients
        /// finished by incrementa.
        /// </summary>
        int maxPazienti = 0;
        int totPazienti = 0;

        /// <summary>
        /// Running total of accertamenti, impegnative and terapie collected across all patients;
        /// exposed through NumeroImportazioni after the dialog closes.
        /// </summary>
        int numImportazioni = 0;
        /// <summary>
        /// Set by the Annulla button or by an Abort from the problem chooser, and checked by the
        /// worker between patients and between prescriptions, so the current item always finishes
        /// first.
        /// </summary>
        bool stopImporting = false;
        private BackgroundWorker backWrk;

        /// <summary>
        /// These fields are set by ImportazionePazienti before the form is shown. A non-null
        /// prescrizioneSingoloPaziente makes StartImportazione use those prescriptions instead of
        /// downloading them.
        /// </summary>
        private List<CroniciMw> cronici;
        private ExtPrescrizione[] prescrizioneSingoloPaziente = null;
        private string codiceproblema = null;
        /// <summary>
        /// singoloChecked classifies with no forced problem, so unmapped recipes prompt the user;
        /// associaTutteChecked forces codiceproblema on all of them. If both are false, no patient
        /// is classified and the run ends with Cancel.
        /// </summary>
        private bool singoloChecked = false;
        private bool associaTutteChecked = false;

        //Logging
        private static readonly ILog logger = LogManager.GetLogger(typeof(frmImportazione));


        public frmImportazione(IUser medico, LogicPrinelin prinelinLogic, ClientPrinelin c)
        {
            InitializeComponent();

            manager = prinelinLogic;
            medicoLoggato = medico;
            client = c;
            stopImporting = false;

            // The worker reports no progress events; all progress goes through the Invoke helpers
            // below.
            backWrk = new BackgroundWorker();
            backWrk.WorkerSupportsCancellation = true;
            backWrk.DoWork += new DoWorkEventHandler(BackWrk_DoWork);
            backWrk.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackWrk_RunWorkerCompleted);
        }

        /// <summary>
        /// Restituisce il numero di importazioni effettuate
        /// </summary>
        public int NumeroImportazioni
        {
            get { return numImportazioni; }
        }

        /// <summary>
        /// Maximum is set before Value so the current count fits; a numPazienti smaller than
        /// totPazienti would make the Value setter throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetNumeroPazienti(int numPazienti)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("IntegrazioneFENRATRA.frmImportazione.SetNumeroPazienti");

            maxPazienti = numPazienti;

            labelMax.Text = totPazienti.ToString() + " / " + numPazienti.ToString();//MAX
            progressBarPazienti.Maximum = numPazienti;
            progressBarPazienti.Value = totPazienti;
        }

        /// <summary>
        /// Clears any preselected prescriptions so every patient in the list is downloaded from the
        /// client.
        /// </summary>
        public void ImportazionePazienti(List<CroniciMw> cronic, string codiceprob, bool singoloCheck, bool associaTutteCheck)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("IntegrazioneFENRATRA.frmImportazione.ImportazionePazienti");

            cronici = cronic;
            codiceproblema = codiceprob;
            singoloChecked = singoloCheck;
            associaTutteChecked = associaTutteCheck;

            prescrizioneSingoloPaziente = null;
        }

        /// <summary>
        /// Wraps the single patient in a one-element list so StartImportazione has only one loop to
        /// run; only selected entries of prescrizioni are used later.
        /// </summary>
        public void ImportazionePazienti(CroniciMw cronic, ExtPrescrizione[] prescrizioni, string codiceprob, bool singoloCheck, bool associaTutteCheck)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("IntegrazioneFENRATRA.frmImportazione.ImportazionePazienti");

            cronici = new List<CroniciMw>() { cronic };
            codiceproblema = codiceprob;
            singoloChecked = singoloCheck;
            associaTutteChecked = associaTutteCheck;

            prescrizioneSingoloPaziente = prescrizioni;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so everything StartImportazione reaches must reach the UI
        /// only through Invoke.
        /// </summary>
        private void BackWrk_DoWork(object sender, DoWorkEventArgs e)
        {
            StartImportazione();
        }

        private void StartImportazione()
        {
            if(logger.IsDebugEnabled)
                logger.Debug("IntegrazioneFENRATRA.frmImportazione.StartImportazione");


            // Stays null until some patient is classified; each result is then ANDed in, so a
            // single false makes the whole run end with Cancel.
            bool? ok = null;

            foreach (CroniciMw c in cronici)
            {
                if (stopImporting)
                    break;


                try
                {
                    // A patient without PazienteMW is skipped entirely: it is not classified, not
                    // registered and does not advance the progress bars.
                    if (c.PazienteMW != null)
                    {
                        DateTime? lastEstrazione = manager.GetLastEstrazione(c.PazienteMW.IdMw);
                        ServicePrinelin.Prescrizione[] prescrizioni = null;
                        //Per Debug
                        XmlSerializer serializzatore = null;

                        // Download failures are only logged and leave prescrizioni null, which
                        // ClassificaPrescrizioni treats as nothing to import and reports as
                        // success.
                        if (prescrizioneSingoloPaziente == null)
                        {
                            try
                            {
                                prescrizioni = client.GetImpegnative(c.PazientePrinelin.CodiceFiscale, c.PazientePrinelin.LibrettoSanitario, lastEstrazione);

                                if (prescrizioni == null)
                                {
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("------------------ RicetteDematerializzate - response -------------------");
                                        logger.Debug(" null response ");
                                        logger.Debug("-------------------------------------------------------------------------");
                                    }
                                }
                                else
                                {
                                    // Debug-only XML dump of the response; a serialization failure
                                    // is logged as a warning and does not affect the import.
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("------------------ RicetteDematerializzate - response -------------------");
                                        logger.Debug(prescrizioni.Length);

                                        //Per Debug
                                        try
                                        {
                                            if (prescrizioni.Length > 0)
                                            {
                                                serializzatore = new XmlSerializer(prescrizioni.GetType());
                                                using (StringWriter stream = new StringWriter())
                                                {
                                                    serializzatore.Serialize(stream, prescrizioni);
                                                    logger.Debug(stream.ToString());
                                                }
                                            }
                                        }
                                        catch (Exception exs)
                                        {
                                            logger.Warn(exs);
                                        }

                                        logger.Debug("-------------------------------------------------------------------------");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex);
                            }
                        }
                        else
                        {
                            // Keeps only non-null entries whose GetSelected() is not null; for
                            // example [a selected, null, b unselected] becomes [a].
                            List<ServicePrinelin.Prescrizione> prs = new List<ServicePrinelin.Prescrizione>();
                            foreach (ExtPrescrizione ext in prescrizioneSingoloPaziente)
                            {
                                if (ext != null && ext.GetSelected() != null)
                                {
                                    prs.Add(ext);
                                }
                            }
                            prescrizioni = prs.ToArray();
                        }

                        // singoloChecked takes precedence over associaTutteChecked, and the only
                        // difference is whether codiceproblema reaches ClassificaPrescrizioni.
                        if (singoloChecked)
                        {
                            bool b2 = ClassificaPrescrizioni(prescrizioni, c.Cognome + " " + c.Nome, c.PazienteMW.IdMw, null);
                            // For example, results true, false, true give null→true, then false,
                            // then false.
                            if (ok == null)
                            {
                                ok = b2;
                            }
                            else
                            {
                                ok &= b2;
                            }
                        }
                        else if (associaTutteChecked)
                        {
                            bool b2 = ClassificaPrescrizioni(prescrizioni, c.Cognome + " " + c.Nome, c.PazienteMW.IdMw, codiceproblema);
                            if (ok == null)
                            {
                                ok = b2;
                            }
                            else
                            {
                                ok &= b2;
                            }
                        }


                        // Registration happens even when classification returned false. Any
                        // exception for this patient is caught below, and the loop moves on
                        // without changing ok.
                        if (c.PazienteRegistro == null)
                            c.PazienteRegistro = manager.InserisciInRegistro(c.PazienteMW.IdMw, medicoLoggato.IdMw);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }

            // The result is Abort when stopped, OK only when at least one patient was classified
            // and all returned true, and Cancel otherwise.
            if (stopImporting)
                DialogResult = DialogResult.Abort;
            else
            {
                if (ok == null)//Non però dovrebbe
                    DialogResult = DialogResult.Cancel;
                else
                {
                    if ((bool)ok)
                        DialogResult = DialogResult.OK;
                    else
                        DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread from
        /// Shown, so Close can be called directly.
        /// </summary>
        private void BackWrk_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        public delegate void IntConsumer(int intero);
        /// <summary>
        /// When called from the worker, the method re-enters itself on the UI thread through a
        /// synchronous Invoke; the worker waits until the bar is updated.
        /// </summary>
        private void InitializeProgressBarImpegnative(int massimo)
        {
            if (this.InvokeRequired)
            {
                object[] os = new object[1];
                os[0] = massimo;
                Invoke(new IntConsumer(InitializeProgressBarImpegnative), os);
            }
            else
            {
                progressBarImpegnative.Maximum = massimo;
                progressBarImpegnative.Value = 0;
            }
        }

        /// <summary>
        /// ProgressBar.Increment stops at Maximum, so extra calls cannot overflow the bar.
        /// </summary>
        private void IncrementProgressBarImpegnative(int amount)
        {
            if (this.InvokeRequired)
            {
                object[] os = new object[1];
                os[0] = amount;
                Invoke(new IntConsumer(IncrementProgressBarImpegnative), os);
            }
            else
            {
                progressBarImpegnative.Increment(amount);
            }
        }

        //Restituisce true se sono sicuro che non ci siano stati errori che impediscono la 
        //corretta aggiunta dei dati
        public bool ClassificaPrescrizioni(ServicePrinelin.Prescrizione[] prescrizioni, string nomePaziente, IIdMw codicePaziente, string codiceProblema)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("IntegrazioneFENRATRA.frmImportazione.ClassificaPrescrizioni");


            // A null or empty array returns true at once, without touching either progress bar,
            // incrementa or SetLastEstrazione.
            if (prescrizioni == null)
                return true;

            if (prescrizioni.Length == 0)
                return true;

            bool? ok = null;

            ElementiClinici ec = new ElementiClinici();
            // Caches manager.GetImpegnative per prescription date for this patient only, so
            // several prescriptions on the same date query the manager once.
            Dictionary<DateTime, List<Impegnativa>> dizImpTemp = new Dictionary<DateTime, List<Impegnativa>>();

            InitializeProgressBarImpegnative(prescrizioni.Length);

            try
            {
                // Loaded once per patient and offered in every problem-choice dialog for this
                // patient.
                List<Problema> problemiPaziente = manager.GetProblemi(codicePaziente);

                foreach (ServicePrinelin.Prescrizione p in prescrizioni)
                {
                    if (stopImporting)
                        break;

                    try
                    {
                        // Undated and cancelled prescriptions are skipped but still advance the
                        // impegnative bar, because the increment below sits outside these checks.
                        if (p.DataPrescrizione != null)
                        {
                            if (!p.Cancellata)
                            {
                                List<Impegnativa> imps = null;
                                if (dizImpTemp.ContainsKey((DateTime)p.DataPrescrizione))
                                    imps = dizImpTemp[(DateTime)p.DataPrescrizione];
                                else
                                {
                                    imps = manager.GetImpegnative(codicePaziente.IdStr, (DateTime)p.DataPrescrizione);
                                    dizImpTemp.Add((DateTime)p.DataPrescrizione, imps);
                                }

                                foreach (ServicePrinelin.PrescrizioneRicettaType r in p.ElencoRicette)
                                {
                                    // Recipes that ImpegnativaGiaImportata finds among the stored
                                    // impegnative for that date are skipped.
                                    if (!manager.ImpegnativaGiaImportata(imps, r, (DateTime)p.DataPrescrizione))
                                    {
                                        string idProb = manager.GetIdProblema(codicePaziente, r.CodiceIcd9);

                                        if (string.IsNullOrWhiteSpace(idProb))
                                        {
                                            // Example: a recipe whose ICD9 maps to no problem,
                                            // with codiceProblema null, opens the chooser; if the
                                            // user closes it without OK, the problem id "01" is
                                            // used.
                                            if (string.IsNullOrWhiteSpace(codiceProblema))//Non passato come parametro
                                            {
                                                Problema prob = MostraFormSceltaProblemi(nomePaziente + " - " + r.QuesitoDiagnostico + " (" + r.Iup + ")", problemiPaziente);

                                                if (prob == null)
                                                {
                                                    // The doctor's codice fiscale comes from a cast to
                                                    // INorvatecUser; an InvalidCastException here is
                                                    // caught per prescription and sets ok to false.
                                                    manager.PopolaElementiClinici(medicoLoggato.IdMw, ((INorvatecUser)medicoLoggato).CodiceFiscale, codicePaziente, r, (DateTime)p.DataPrescrizione, "01", ec);
                                                }
                                                else
                                                {
                                                    manager.PopolaElementiClinici(medicoLoggato.IdMw, ((INorvatecUser)medicoLoggato).CodiceFiscale, codicePaziente, r, (DateTime)p.DataPrescrizione, prob.Id, ec);
                                                }
                                            }
                                            else
                                            {
                                                manager.PopolaElementiClinici(medicoLoggato.IdMw, ((INorvatecUser)medicoLoggato).CodiceFiscale, codicePaziente, r, (DateTime)p.DataPrescrizione, codiceProblema, ec);
                                            }
                                        }
                                        else
                                        {
                                            manager.PopolaElementiClinici(medicoLoggato.IdMw, ((INorvatecUser)medicoLoggato).CodiceFiscale, codicePaziente, r, (DateTime)p.DataPrescrizione, idProb, ec);
                                        }
                                    }
                                }
                            }
                        }

                        // Reached only when the prescription was processed without an exception,
                        // so a failed one does not advance the bar.
                        IncrementProgressBarImpegnative(1);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        // A failed prescription is logged and marked false, and the loop continues
                        // with the next one.
                        ok = false;
                    }
                }

                // When stopped, nothing is stored, the extraction date is not changed and the
                // patient bar does not advance.
                if (!stopImporting)
                {
                    //Per Metriche
                    int tempNumImportazioni = 0;

                    // tempNumImportazioni counts only this patient; for example 2 accertamenti, 1
                    // impegnativa and 0 terapie give 3, added both here and to numImportazioni.
                    try
                    {
                        if (ec != null)
                        {
                            if (ec.Accertamenti != null)
                            {
                                numImportazioni += ec.Accertamenti.Count;
                                tempNumImportazioni = ec.Accertamenti.Count;
                            }
                            if (ec.Impegnative != null)
                            {
                                numImportazioni += ec.Impegnative.Count;
                                tempNumImportazioni += ec.Impegnative.Count;
                            }
                            if (ec.Terapie != null)
                            {
                                numImportazioni += ec.Terapie.Count;
                                tempNumImportazioni += ec.Terapie.Count;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }

                    // Store runs only when something was collected. The extraction date advances
                    // only if Store succeeded and no prescription failed, so after a failure the
                    // recorded date is left unchanged.
                    if (tempNumImportazioni > 0)
                    {
                        bool storeOk = manager.Store(ec);

                        if (storeOk && ok != false)
                        {
                            manager.SetLastEstrazione(medicoLoggato.IdMw, codicePaziente, DateTime.Now);
                        }

                        if (ok == null)
                        {
                            ok = storeOk;
                        }
                        else
                        {
                            ok &= storeOk;
                        }
                    }
                    else
                    {
                        // With nothing to store, the date still advances unless a prescription
                        // failed; ok becomes true only if it was still null.
                        if (ok != false)
                            manager.SetLastEstrazione(medicoLoggato.IdMw, codicePaziente, DateTime.Now);

                        if (ok == null)
                        {
                            ok = true;
                        }
                        else
                        {
                            ok &= true;
                        }
                    }

                    // Advances the patient bar only for patients that reached this point, which
                    // excludes empty and stopped ones.
                    incrementa(1);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Failures outside the per-prescription catch, such as GetProblemi or Store
                // throwing, make the whole patient false.
                ok = false;
            }

            // ok is still null only when the loop stopped before any prescription failed, so a
            // stopped patient reports false.
            if (ok == null)
                return false;
            else
                return (bool)ok;
        }

        /// <summary>
        /// Called from the worker and shown on the UI thread through Invoke, which blocks the
        /// worker until the dialog closes. The method returns the chosen problem only on OK; Abort
        /// also stops the whole import, and any other result returns null.
        /// </summary>
        private Problema MostraFormSceltaProblemi(string nomePaziente, List<Problema> problemiPaziente)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("IntegrazioneFENRATRA.frmImportazione.MostraFormSceltaProblemi");

            if (this.InvokeRequired)
                return (Problema)Invoke(new Func<string, List<Problema>, Problema>(MostraFormSceltaProblemi), nomePaziente, problemiPaziente);

            Problema problemaSel = null;

            try
            {
                using (frmProblemi frp = new frmProblemi(nomePaziente, problemiPaziente, true))
                {
                    DialogResult dr = frp.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        problemaSel = frp.problemaSelezionato;
                    }
                    else if (dr == DialogResult.Abort)
                    {
                        stopImporting = true;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return problemaSel;
        }


        /// <summary>
        /// The counter always grows by one while the bar grows by amount; every shown caller passes
        /// 1.
        /// </summary>
        private void incrementa(int amount)
        {
            if (this.InvokeRequired)
            {
                object[] os = new object[1];
                os[0] = amount;
                Invoke(new IntConsumer(incrementa), os);
            }
            else
            {
                totPazienti++;
                progressBarPazienti.Increment(amount);
                labelMax.Text = totPazienti.ToString() + " / " + maxPazienti.ToString();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The form has no control box, so this button is its only way to stop. Disabling it makes
        /// the request a one-time action, and the import stops only at the next check of the flag.
        /// </summary>
        private void buttonAnnulla_Click(object sender, EventArgs e)
        {
            stopImporting = true;
            buttonAnnulla.Enabled = false;
        }

        private void frmImportazione_Shown(object sender, EventArgs e)
        {
            // Starting on Shown rather than in the constructor ensures the window handle exists
            // before the worker's Invoke calls run.
            backWrk.RunWorkerAsync();
        }


        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
