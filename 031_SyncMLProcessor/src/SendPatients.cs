/*
 * Uploads local patients to the cloud in parallel on a fixed pool of five BackgroundWorker
 * instances. The upload uses a shared Sync client and the same dispatch, polling and disposal
 * cycle as the download side. Each DoWork run locks the patient and uploads changes from a given
 * start date. It then clears that patient's sync queue entries and, on failure, queues the patient
 * again with an error text in e.Result. The completion handler counts only successes; failures are
 * printed but not counted.
 */
using Beans;
using log4net;
using log4net.Appender;
using MilleBridge;
using MilleBridge.QueueAdapter;
using SyncClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Utility;

namespace SyncMLProcessor
{
    public class SendPatients
    {
        private static ILog logger = LogManager.GetLogger(typeof(SendPatients));

        /// <summary>
        /// Smaller pool than the download side; loops and the array length both depend on it.
        /// </summary>
        private static int maxThreads = 5;
        private static BackgroundWorker[] threadArray = new BackgroundWorker[maxThreads];

        /// <summary>
        /// Successful uploads only, incremented on the completion handler for results without an
        /// error message.
        /// </summary>
        private static int count = 0;
        private static int patientsCount = 0;
        /// <summary>
        /// startSyncPatient is copied into every task and becomes the lower bound for each
        /// patient's upload.
        /// </summary>
        public static void ExecuteWithBW(string UserId, List<string> local_patients, DBConnectionParams dbLocal, string rrs_user, string rrs_pwd, string jwtToken, System.Net.WebProxy proxy, DateTime startSyncPatient)
        {

            InitializeBackgoundWorkers();

            patientsCount = local_patients.Count;
            SyncClient.Sync SyncWorker;

            if (!string.IsNullOrEmpty(jwtToken))
            {
                SyncWorker = new SyncClient.Sync(dbLocal, jwtToken, rrs_user, rrs_pwd, rrs_user, proxy);
            }
            else
            {
                SyncWorker = new SyncClient.Sync(dbLocal, rrs_user, rrs_pwd, UserId);
                SyncWorker.webproxy = proxy;
            }

            // All tasks share one SyncWorker instance across worker threads, and each waits in
            // _process_task_with_bw for a free slot.
            foreach (string Patient in local_patients)
            {
                SyncTask task = new SyncTask(SyncWorker, Patient, dbLocal, new IdMwUser(UserId), rrs_user, rrs_pwd, startSyncPatient);
                _process_task_with_bw(task);
            }

            WaitBackWorkerCompletation();

            logger.Info(count.ToString() + " di " + local_patients.Count.ToString() + " pazienti inviati sul cloud");
        }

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
        /// Inner catch records and rethrows, outer catch logs. The worker therefore completes
        /// normally, and RunWorkerCompleted reads the error from e.Result.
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
                        db.SyncMLInProgressSet(SyncLockType.Patient, task.PatientId, 5d);
                        IdMwPatient p = new IdMwPatient(task.PatientId);
                        // The start date is moved back one second, e.g. 10:00:00 becomes 09:59:59.
                        bool response = task.SyncWorker.SyncPatientFromClient(p.IdEsa, true, task.StartSyncPatientDate.AddSeconds(-1)); 
                        // Deletes the patient's queue entries whatever the response, so a failed
                        // upload is left with only the "N"/"C" entry inserted in the catch below.
                        using (var sdao = new SyncQueueDao(task.Connection))
                        {
                            sdao.DeleteByPatientId(task.PatientId);
                        }
                        if (!response) throw new Exception("Invio fallito dal client al server");
                    }
                    catch (Exception ex)
					{
                        // Re-queues the patient for a later upload; the codes "N" and "C" are
                        // passed unchanged.
                        Utils.InsertSyncQueue(task.UserId.IdStr, new IdMwPatient(task.PatientId), "N", task.Connection, "C");
                        e.Result = @"Errore durante l'invio per il paziente '" + task.PatientId + "': " + ex.Message;
                        throw new Exception("Errore durante l'invio per il paziente '" + task.PatientId + "': " + ex.Message);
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
        /// A non-empty e.Result is printed and logged and leaves count unchanged. An empty result
        /// increments count and prints progress such as 3 of 40.
        /// </summary>
        private static void backgroundWorkerFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           
            if (!String.IsNullOrEmpty((string)e.Result))
            {
                logger.Error((string)e.Result);
                Console.WriteLine((string)e.Result);
                return;
            }
            else
            {
                count++;

                logger.Info(count.ToString() + " Pazienti sincronizzati sul cloud");
                Console.WriteLine(count.ToString() + " di " + patientsCount.ToString() + " Pazienti sincronizzati sul cloud");
            }
        }
      
        /// <summary>
        /// Polls the pool every 50 ms until no worker is busy, then disposes it; the logged total
        /// in ExecuteWithBW depends on this wait.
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
            FinalizeBackgoundWorkers();
        }

        private static void backgroundWorkerFiles_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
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
        /// Repeats passes until every slot is null, disposing idle workers. A busy one gets a
        /// cancel request and ends the pass before a 50 ms sleep.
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
