/*
 * Downloads a list of patients from the cloud in parallel on a fixed pool of twenty
 * BackgroundWorker instances, then reports how many succeeded and how many failed. ExecuteWithBW
 * builds one shared Sync client and wraps each patient id in a SyncTask. It hands each task to the
 * first idle worker and then polls until every worker is idle before disposing the pool. Each
 * DoWork run locks the patient, downloads it and checks for local duplicates by fiscal code.
 * Failures are queued for a later retry and reported back through e.Result, which the completion
 * handler turns into the static success and error counters.
 */
using Beans;
using log4net;
using MilleBridge;
using SyncClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Utility;

namespace SyncMLProcessor
{
    public class DischargePatients
    {
        private static ILog logger = LogManager.GetLogger(typeof(DischargePatients));

        /// <summary>
        /// Pool size; every loop over threadArray uses it as its bound, so the array length and
        /// this value must stay equal.
        /// </summary>
        private static int maxThreads = 20;
        /// <summary>
        /// Filled by InitializeBackgoundWorkers and emptied to nulls by FinalizeBackgoundWorkers,
        /// so a run must always initialise it before dispatching.
        /// </summary>
        private static BackgroundWorker[] threadArray = new BackgroundWorker[maxThreads];

        /// <summary>
        /// Successful downloads, incremented only in backgroundWorkerFiles_RunWorkerCompleted when
        /// e.Result is empty.
        /// </summary>
        private static int count = 0;
        /// <summary>
        /// Failed downloads, incremented when DoWork left an error message in e.Result.
        /// </summary>
        private static int countErr = 0;
        /// <summary>
        /// Total patients of the current run, used only as the denominator in progress messages.
        /// </summary>
        private static int patientsCount = 0;
        /// <summary>
        /// Runs the whole download: pool setup, one task per patient id, blocking wait, then a
        /// summary to console and log. With 30 ids and 2 failures, the summary reads 28 of 30
        /// downloaded, with a warning that 2 will be realigned at the next start.
        /// </summary>
        public static void ExecuteWithBW(string UserId, List<string> server_patients, DBConnectionParams dbLocal, string rrs_user, string rrs_pwd, string jwtToken, System.Net.WebProxy proxy)
        {
            
            // Must come before dispatching, because the previous run's FinalizeBackgoundWorkers
            // left every slot null.
            InitializeBackgoundWorkers();

            patientsCount = server_patients.Count;
            SyncClient.Sync SyncWorker;

            // A non-empty JWT selects the token-based constructor, which also receives the proxy.
            // Otherwise credentials are used and the proxy is set afterwards.
            if (!string.IsNullOrEmpty(jwtToken))
            {
                SyncWorker = new SyncClient.Sync(dbLocal, jwtToken, rrs_user, rrs_pwd, rrs_user, proxy);
            }else
            {
                SyncWorker = new SyncClient.Sync(dbLocal, rrs_user, rrs_pwd, UserId);
                SyncWorker.webproxy = proxy;
            }
           
            // Every task carries the same SyncWorker instance, so it is used from several worker
            // threads at once.
            foreach (string Patient in server_patients)
            {
                SyncTask task = new SyncTask(SyncWorker, Patient, dbLocal, new IdMwUser(UserId), rrs_user, rrs_pwd, DateTime.Now);
                _process_task_with_bw(task); 
            }

            // Blocks until no worker is busy, so the counters read below are final for this run.
            WaitBackWorkerCompletation();

            if (countErr > 0) 
            {
                Console.WriteLine("Lo scarico dal cloud di " + countErr.ToString() + " pazienti non è andato a buon fine." +
                     "Questi verranno allineati al prossimo avvio di Millewin");
                logger.Info("Lo scarico dal cloud di " + countErr.ToString() + " pazienti non è andato a buon fine. " +
                     "Questi verranno allineati al prossimo avvio di Millewin");
            }
            Console.WriteLine("Finito ciclo sui pazienti scaricati. " + count.ToString() + 
                               " di " + server_patients.Count.ToString() + " pazienti scaricati dal cloud");
            logger.Info("Finito ciclo sui pazienti scaricati. " + count.ToString() +
                               " di " + server_patients.Count.ToString() + " pazienti scaricati dal cloud");
        }

        /// <summary>
        /// Scans the pool repeatedly until it finds a worker whose IsBusy is false and starts it
        /// with the task. With all twenty busy, the caller keeps looping here until one frees up.
        /// </summary>
        private static void _process_task_with_bw(SyncTask task)
        {
            bool taskSent = false;
            while (taskSent == false)
            {
                for (int i = 0; i < maxThreads; i++)
                {
                    if (threadArray[i].IsBusy == false)
                    {
                        threadArray[i].RunWorkerAsync(task);
                        taskSent = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. The inner catch records the failure and rethrows, and the outer
        /// catch only logs it. The worker therefore always completes normally, and
        /// RunWorkerCompleted reads the message from e.Result.
        /// </summary>
        private static void backgroundWorkerFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SyncTask task = (SyncTask)e.Argument;

                using (var db = new MilleDbStorage(task.Connection))
                {
                    try
                    {
                        // Marks the patient as being synchronised. The finally block below clears
                        // the mark whether or not the download succeeds.
                        db.SyncMLInProgressSet(SyncLockType.Patient, task.PatientId, 5d);
                        IdMwPatient p = new IdMwPatient(task.PatientId);
                        bool response = task.SyncWorker.SyncPatient(p.IdEsa, true, true);
                        if (response)
                        {
                            // Runs only after a successful download, because it compares the newly
                            // stored patient's fiscal code with other local patients.
                            CheckLocalPatientDuplicate(task.UserId.IdStr, db, p, task.Connection);
                        }
                        else throw new Exception("Scarico fallito dal cloud");
                    }
                    catch (Exception ex)
                    {
                        // Queues the patient so the download is retried later; the "N" and "S"
                        // codes are passed through unchanged.
                        Utils.InsertSyncQueue(task.UserId.IdStr, new IdMwPatient(task.PatientId), "N", task.Connection, "S");
                        e.Result = @"Errore durante lo scarico per il paziente '" + task.PatientId + "': " + ex.Message;
                        // e.Result is set first, so the message reaches the completion handler
                        // even though this exception is swallowed by the outer catch.
                        throw new Exception("Errore durante lo scarico per il paziente '" + task.PatientId + "': " + ex.Message);
                    }
                    finally
                    {
                        db.SyncMLInProgressReset(SyncLockType.Patient, task.PatientId);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Doubles single quotes so values can sit inside quoted SQL literals, e.g. O'Neil becomes
        /// O''Neil. Null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Opens its own connection and selects the user's other patients (pa_medi) that share the
        /// downloaded patient's codice_fiscale and have a nos_002 row. For each match, it adds a
        /// "P" queue entry and a warning message so that patient is marked as still synchronising.
        /// Errors are only logged, so a failed check never turns a successful download into a
        /// failure.
        /// </summary>
        private static void CheckLocalPatientDuplicate(string UserId, MilleDbStorage db, IdMwPatient patientId, Utility.DBConnectionParams connection)
        {
            try
            {
                var cnn = db.ProviderFactory.CreateConnection();
                cnn.ConnectionString = connection.ConnectionString();
                cnn.Open();

                using (cnn)
                {
                    using (var dbCmd = cnn.CreateCommand())
                    {
                        // The subquery reads the fiscal code of the downloaded patient, and the
                        // last condition excludes that patient itself. Only other ids with the
                        // same code are returned.
                        dbCmd.CommandText = "select pazienti.codice, codice_fiscale " +
                                            " from pazienti " +
                                            " inner join nos_002 on nos_002.codice = pazienti.codice " +
                                            " where codice_fiscale = (select codice_fiscale from pazienti where codice = '" + SqlText(patientId.IdStr) + "') " + 
                                            " and pa_medi = '" + SqlText(new IdMwUser(UserId).IdStr) + "' " + 
                                            " and pazienti.codice != '" + SqlText(patientId.IdStr) + "'";
                        using(var dbRead = dbCmd.ExecuteReader())
                        {
                            while(dbRead.Read())
                            {
                                logger.Debug("il Paziente con CF " + dbRead[1].ToString()  + " era già presente in locale con ID: '" + dbRead[0].ToString());
                                logger.Debug("-- sarà inserito nel sync_queue in modo che risulti 'in corso di sincronizzazione' finchè non sarà eseguito il merge e terminato il primo invio");
                                // Column 0 is pazienti.codice and column 1 is codice_fiscale,
                                // matching the select list order.
                                Utils.InsertSyncQueue(UserId, new IdMwPatient(dbRead[0].ToString()), "P", connection, "S" );
                                logger.Debug("-- sarà inserito un avviso in modo che sia visibile su millewin finchè non sarà eseguito il merge e termianto il primo invio");
                                db.InsertMessageForPatient("Attenzione: non accedere a questo paziente. Primo Invio per sincronizzazione ancora in corso", new IdMwPatient(dbRead[0].ToString()), new IdMwUser(UserId));
                            }
                        }
                    }
                }
            }catch(Exception ex)
            {
                logger.Error("Errore durante la verifica della presenza di più pazienti per lo stesso codice_fiscale: " + ex.Message);
            }
        }

        /// <summary>
        /// Classifies each finished task. A non-empty e.Result means DoWork failed, and countErr is
        /// incremented. An empty result counts a success and prints progress such as 12 of 30.
        /// </summary>
        private static void backgroundWorkerFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           
            if (!String.IsNullOrEmpty((string)e.Result))
            {
                logger.Error((string)e.Result);
                Console.WriteLine((string)e.Result);
                countErr++;
                return;
            }
            else
            {
                count++;
                logger.Info(count.ToString() + " di " + patientsCount.ToString() + " pazienti scaricati dal cloud");
                Console.WriteLine(count.ToString() + " di " + patientsCount.ToString() + " pazienti scaricati dal cloud");
            }
        }
      
        /// <summary>
        /// Polls the pool every 50 ms. Each pass starts by assuming no worker is busy (waiting
        /// flips to false) and stops as soon as one busy worker is found.
        /// </summary>
        private static void WaitBackWorkerCompletation()
        {
            bool waiting = true;
            DateTime started = DateTime.Now;
            while (waiting)
            {
                waiting = !waiting;
                #region x BackgroundWorkers
                for (int i = 0; i < maxThreads; i++)
                {
                    if (threadArray[i].IsBusy == true)
                    {
                        waiting = true;
                        break;
                    }
                }
                #endregion
                if (waiting)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
            // Runs only when all workers are idle, so finalisation normally disposes the pool
            // without cancelling anything.
            FinalizeBackgoundWorkers();
        }

        private static void backgroundWorkerFiles_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        /// <summary>
        /// Creates a fresh worker per slot and wires the same three handlers to each, so any slot
        /// can run any task.
        /// </summary>
        private static void InitializeBackgoundWorkers()
        {
            for (int i = 0; i < maxThreads; i++)
            {
                threadArray[i] = new BackgroundWorker();
                threadArray[i].DoWork += new DoWorkEventHandler(backgroundWorkerFiles_DoWork);
                threadArray[i].RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerFiles_RunWorkerCompleted);
                threadArray[i].ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerFiles_ProgressChanged);
                threadArray[i].WorkerReportsProgress = true;
                threadArray[i].WorkerSupportsCancellation = true;
            }
        }

        /// <summary>
        /// Repeats passes until every slot is null. Idle workers are disposed and cleared. On
        /// meeting a busy one, it requests cancellation, breaks and sleeps 50 ms before the next
        /// pass.
        /// </summary>
        private static void FinalizeBackgoundWorkers()
        {
            bool waiting = true;
            while (waiting)
            {
                waiting = !waiting;
                #region x BackgroundWorkers
                for (int i = 0; i < maxThreads; i++)
                {
                    if (threadArray[i] != null)
                    {
                        waiting = true;

                        // Slots after a busy worker are left for a later pass, because break ends
                        // this pass.
                        if (threadArray[i].IsBusy == true)
                        {
                            if (!threadArray[i].CancellationPending)
                                threadArray[i].CancelAsync();
                            break;
                        }
                        threadArray[i].Dispose();
                        threadArray[i] = null;
                    }
                }
                #endregion
                if (waiting)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
    }
}
