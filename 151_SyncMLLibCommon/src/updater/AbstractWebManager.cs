/*
 * Base for updaters that download data from a REST service by HTTP POST and feed it to the
 * inherited sync loop, always for exactly one local database and always with PUT. Execute refuses
 * to start while the database progress key is locked. During the run a timer keeps re-locking that
 * key, and in finally the cached state and local files are cleared and the lock is released.
 * Subclasses call CommonPreProcessing before downloading, fetch data through callRest, and write
 * each table to a text file with CollectStream so the engine reads it from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using MilleBridge;
using Newtonsoft.Json;
using log4net;
using System.Threading;
using SyncMLContract;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;

namespace SyncMLLibCommon.updater
{
    /// <summary>
    /// RESTFULL standard - WebGet attibute from source file. response data from content file collectig
    /// </summary>
    public abstract class AbstractWebManager : AbstractUpdaterManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractWebManager));
        private WebProxy _proxy = null;
        /// <summary>
        /// URLs are built as base + "SyncML/" + resource name + action + ".do"; with resource
        /// "Catalogo/" and action "Get", the tail is "SyncML/Catalogo/Get.do".
        /// </summary>
        private const string SYNC_ROOT = "SyncML/";
        private const string EXTENSION = ".do";
        private const string CONTENT_TYPE = "application/json";
        /// <summary>
        /// Filled by the first DetectDatabaseInfo call and reused for the lifetime of the object.
        /// </summary>
        private DBConnectionParams LocalDB;
        protected bool VersionVerified;
        /// <summary>
        /// Must be true for CommonPreProcessing to continue; it is set by UnlockUpdate or by a
        /// subclass from the server reply, and Reset does not clear it.
        /// </summary>
        protected bool IsSilent;
        
        public abstract VerifyResponse VerifyUpdate();
        private string BASE_URL = "https://api.updates.example/";

        private BReq client = new BReq();

        private int HTTP_TIMEOUT = 60000;

        /// <summary>
        /// class constructor
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="proxy"></param>
        /// <param name="timeout"></param>
        public AbstractWebManager(string baseUrl, WebProxy proxy, int timeout = 60000)
        {
            // The trailing slash lets composeBsUrl append "SyncML/" directly.
            if (!baseUrl.EndsWith("/"))
                baseUrl += "/";
            BASE_URL = baseUrl;
            this._proxy = proxy;
            this.HTTP_TIMEOUT = timeout;
        }

        /// <summary>
        /// resolve unlock progress operation
        /// </summary>
        /// <returns></returns>
        public Boolean IsUpdateInProgress()
        {
            try
            {
                DBConnectionParams dbcp = DetectDatabaseInfo("");
                using (MilleDbStorage storage = new MilleDbStorage(dbcp))
                {
                    return storage.InProgress(GetProgressKey());
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        protected abstract string GetProgressKey();

        protected abstract string LocalSubFolder();

        /// <summary>
        /// final lock update begin
        /// </summary>
        public sealed override void Execute()
        {
            // Stays null when the in-progress check throws or reports a running update, so finally
            // only resets and unlocks when this call actually took the lock.
            Timer progressTimer = null;
            try
            {
                // Passed as the timer state: the first tick fires at once and then every minute,
                // and each tick locks the progress key with 5 minutes.
                double timelockLocker = 5;
                if (IsUpdateInProgress())
                {
                    logger.Warn("Update in progress");
                    throw new Exception("Update in progress");
                }
                TimerCallback tcb = TimerLock;
                TimeSpan ts = new TimeSpan(0, 0, 0);
                TimeSpan te = new TimeSpan(0, 1, 0);//Lock update, every 1 minutes
                progressTimer = new Timer(tcb, timelockLocker, ts, te);
                logger.Debug("Check update every :" + timelockLocker + " minutes");
                base.Execute();
            }
            catch (Exception ex)
            {
                logger.Error("failed to update " + ex.Message);
                throw ex;
            }
            finally
            {
                if (progressTimer != null)
                {
                    // Clears cached values and files, stops the timer, then calls LockUpdate(0) to
                    // release the progress key.
                    this.Reset();
                    progressTimer.Dispose();
                    LockUpdate(0);
                }
            }
        }

        /// <summary>
        /// Emptying Version, VersionSetup and RegionCode makes the next run read them from the
        /// database again, because DetectRegionAndVersion fills only empty values; the
        /// files/&lt;LocalSubFolder&gt; folder written by CollectStream is deleted.
        /// </summary>
        private void Reset()
        {
            Version = string.Empty;
            VersionSetup = string.Empty;
            RegionCode = string.Empty;
            Tables = new List<OptionSync>();
            string currentPath=System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files");
            currentPath = System.IO.Path.Combine(currentPath, LocalSubFolder());
            if (System.IO.Directory.Exists(currentPath))
            {
                System.IO.Directory.Delete(currentPath, true);
            }
        }


        /// <summary>
        /// until our http/https , first version must check
        /// </summary>
        /// <returns></returns>
        protected bool CommonPreProcessing()
        {
            // Returns false only when a fresh server check reports no update; a null reply counts
            // as an update. Throws while IsSilent is false, so data is downloaded only after
            // UnlockUpdate or a silent server reply. On success Tables is emptied, so only streams
            // collected afterwards reach the engine.
            VerifyResponse vf = null;
            if (!this.VersionVerified)
            {
                vf = this.VerifyUpdate();
                if (vf!=null && !vf.ExistUpdate)
                {
                    HandleEvent(new RecordArgs("Nessun Aggiornamento disponibile ", string.Empty, 0, 0));
                    logger.Info("Nothing to update");
                    return false;
                }
            }
            if (!IsSilent)
            {
                HandleEvent(new RecordArgs("Prima di procedere con l'installazione prendere visione dell'aggiornamento ", string.Empty, 0, 0));
                logger.Info("Silente Mode unlock it");
                throw new Exception("Prima di procedere con l'installazione prendere visione dell'aggiornamento ");
            }
            Tables.Clear();
            return true;
        }
        /// <summary>
        /// In case we need to unknow this
        /// </summary>
        public void UnlockUpdate()
        {
            IsSilent = true;
        }

        /// <summary>
        /// Left empty; the base class also calls it after a SystemTableException, just before
        /// rethrowing.
        /// </summary>
        protected override void SaveStream(DBConnectionParams dbcpSource)
        {

        }

        protected override void PostProcessingData()
        {
        }
        /// <summary>
        /// function from AbstractUpdaterManager
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        protected sealed override DBConnectionParams DetectDatabaseInfo(string source)
        {
            // The source key is ignored. The timeout starts at 60 and takes the registry value
            // when the key exists; a missing or non-numeric value makes Convert throw, the empty
            // catch swallows the error, and the timeout stays at 60.
            if (LocalDB == null)
            {
                LocalDB = GenericUtils.GetParamsFromMillePs_dsn("milleps");//try any palce
                LocalDB.TimeOut = 60;//one minutes of timeout
                using (Microsoft.Win32.RegistryKey productSettingKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\MilleUpdater"))
                {
                    try{
                        if (productSettingKey != null)
                        {
                            LocalDB.TimeOut = Convert.ToInt32(productSettingKey.GetValue(@"db_timeout_pharma_book", "").ToString());
                        }}catch{}}}
            return LocalDB;
        }

        /// <summary>
        /// function from AbstractUpdaterManager
        /// </summary>
        /// <returns></returns>
        protected sealed override int DestinationCounter()
        {
            //always once
            return 1;
        }

        /// <summary>
        /// function from AbstractUpdaterManager
        /// </summary>
        /// <returns></returns>
        protected sealed override SyncMethod DefineMethod()
        {
            //always Put for updaters
            return SyncMethod.PUT;
        }


        #region BREST

        /// <summary>
        /// compose complete url of legion and place from the subclass
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private string composeBsUrl(string action)
        {
            return BASE_URL + SYNC_ROOT + GetResourceName() + action + EXTENSION;
        }

        /// <summary>
        /// execute service request
        /// </summary>
        /// <param name="action">action of that reference</param>
        /// <param name="param">param service call must implement toString interface</param>
        /// <returns></returns>
        protected string callRest(string action, object param)
        {
            // The request body is param serialized to JSON, so null is sent as "null"; resultJson
            // is always empty, and the method returns whatever HttpPost returns.
            string resultJson = string.Empty;
            string url = composeBsUrl(action);
            return client.HttpPost(url, JsonConvert.SerializeObject(param), CONTENT_TYPE, resultJson, null, HTTP_TIMEOUT,_proxy);
        }


        #endregion BREST

        #region Management

        private void LockUpdate(double minutesToAdd)
        {
            DBConnectionParams dbcp = DetectDatabaseInfo("");
            using (MilleDbStorage storage = new MilleDbStorage(dbcp))
            {
                storage.LockKeyProgress(GetProgressKey(), minutesToAdd);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; errors are logged and swallowed, because an unhandled
        /// exception in a timer callback ends the process.
        /// </summary>
        private void TimerLock(object state)
        {
            try
            {
                double minutesDelta=(double)state;
                this.LockUpdate(minutesDelta);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Writes Base64Data to files/&lt;LocalSubFolder&gt;/&lt;sFileTXT or table name&gt;.txt,
        /// overwriting any file with that name. It then replaces Base64Data with the file path and
        /// sets IsLocal before adding the entry to Tables. For example, table "X" in the catalogue
        /// updater becomes a path ending in "files\catalogue\X.txt".
        /// </summary>
        protected  void CollectStream(OptionSync memData,string sFileTXT="")
        {
            string currentPath= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files");
            currentPath = System.IO.Path.Combine(currentPath, LocalSubFolder());
            if (!System.IO.Directory.Exists(currentPath))
            {
                System.IO.Directory.CreateDirectory(currentPath);
            }
            if (sFileTXT=="")
            {
                currentPath = System.IO.Path.Combine(currentPath, memData.TableName + ".txt");
            }
            else
            {
                currentPath = System.IO.Path.Combine(currentPath, sFileTXT + ".txt");
            }
            System.IO.File.WriteAllText(currentPath,memData.Base64Data);
            memData.IsLocal = true;//on set .txt file
            memData.Base64Data = currentPath;//on set .txt file
            this.Tables.Add(memData);
        }

    }//..end of AbstractWebManager class..//

    /// <summary>
    /// ExistUpdate drives CommonPreProcessing; SilentMode copies the silent flag, and Message holds
    /// text for the user.
    /// </summary>
    public class VerifyResponse
    {
        public bool SilentMode{ get; set; }
        public bool ExistUpdate{ get; set; }
        public string Message{ get; set; }
    }

}// ..end of namespace SyncMLLibCommon..//
