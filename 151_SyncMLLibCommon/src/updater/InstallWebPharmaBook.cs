/*
 * Checks a remote PharmaBook resource for a newer formulary version and downloads it table by
 * table into the local database. VerifyUpdate reads the local version and region code, asks
 * "VerifyVersion", and keeps any offered version in InstalledVersion. InputData asks "List" for
 * the tables, then calls "Get" for each one. It requires every upgradeable table to report the
 * same version, replaces each table's payload with the text fetched from the URI the server
 * returns, and passes the result to CollectStream. SaveStream writes InstalledVersion to the
 * database and copies it into Version, so the next DetectRegionAndVersion keeps that value.
 */
using DAO.Millewin;
using log4net;
using MilleBridge;
using Newtonsoft.Json;
using SyncMLContract;
using Utility;

using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

using Eu.Teltaza.MilleCommons.Utility;


namespace SyncMLLibCommon.updater
{
    // equivalente di installWeb per il rest verso sync
    public class InstallWebPharmaBook : AbstractWebManager
    {
        private static ILog                logger = LogManager.GetLogger(typeof(InstallWebPharmaBook));
        /// <summary>
        /// Version offered by the server, set by VerifyUpdate or by the first upgradeable table in
        /// InputData; SaveStream skips the version write while it is null or empty.
        /// </summary>
        private        string              InstalledVersion;
        /// <summary>
        /// Kept so that _download_from_uri can give its own WebClient the same proxy the
        /// constructor passed to the base class.
        /// </summary>
        private        WebProxy            _proxy;

        /// <summary>
        /// Static, so each new instance replaces the helper shared by all instances; the
        /// null-conditional calls below skip logging when it is null.
        /// </summary>
        public static DelegateLogHelper    LogHelper {get; set;}

        public InstallWebPharmaBook(string baseUrl, WebProxy proxy, int timeout=120000) : base(baseUrl, proxy, timeout)
        {
            LogHelper   = DaoTools.GetLogHelper("milleupdater");

            _proxy      = proxy;
        }

        public override VerifyResponse VerifyUpdate()
        {

            // Cleared first and set back to true only on the last line, so an exception anywhere
            // in between, such as a missing region, leaves it false.
            VersionVerified           = false;

            VerifyResponse returnValue = new VerifyResponse();

            DBConnectionParams dbcpPharma = DetectDatabaseInfo("");

            // Fills Version and RegionCode only where they are still empty, and throws when no
            // region can be found.
            DetectRegionAndVersion(dbcpPharma);

            DecodeRegion();

            UpdaterRequest request  = new UpdaterRequest();
            request.Version         = Version;

            string m_sCommand = "VerifyVersion";

            LogHelper?.LogRequest(JsonConvert.SerializeObject(request),  "LiveUpdate_PharmaBook_" + m_sCommand);
            string result = callRest(m_sCommand, request);
            LogHelper?.LogResponse(result, "LiveUpdate_PharmaBook_" + m_sCommand);

            logger.Debug("Call to PharmaBook/VerifyVersion: " + result);

            var r = JsonConvert.DeserializeObject<PharmaBookResponse>(result);

            if (r.IsUpgradeable)
            {
                IsSilent                    = r.IsSilent;
                returnValue.SilentMode      = IsSilent;
                returnValue.ExistUpdate     = true;
                returnValue.Message         = "Aggiornamento di prontuario disponibile, versione (" + r.Version + ") ";
                // Remembered so that InputData can check every downloaded table against this
                // version.
                InstalledVersion            = r.Version;
                HandleEvent(new RecordArgs("Aggiornamento di prontuario disponibile, versione (" + r.Version + ") ", String.Empty,0,0));

            }
            else
            {
                HandleEvent(new RecordArgs("Nessun Aggiornamento disponibile ", String.Empty, 0, 0));

                returnValue.ExistUpdate     = false;
                returnValue.SilentMode      = false;
                returnValue.Message         = "Nessun Aggiornamento disponibile ";
            }

            VersionVerified               = true;

            return returnValue;
        }

        protected override void InputData(string regionName, DBConnectionParams dbcpDest )
        {
            // When the base pre-processing step returns false, nothing is listed or downloaded.
            if ( ! CommonPreProcessing() )
            {
                return;
            }

            string m_sCommand = "List";

            // Each key names a table prefix, and its value is passed along with the key to read
            // that table's latest local update time.
            var mapTables = JsonConvert.DeserializeObject<Dictionary<string, string>>(callRest(m_sCommand, null));

            LogHelper?.LogResponse(JsonConvert.SerializeObject(mapTables), "LiveUpdate_PharmaBook_List");

            m_sCommand = "Get";


            PharmaBookResponse prontuarioResponse = null;

            // One request object is reused for every table: Version and CodiceRegione stay fixed,
            // while TableName and MaxDate are overwritten on each pass.
            UpdaterRequest request  = new UpdaterRequest();
            request.Version         = Version;
            request.CodiceRegione   = RegionCode;

            using (MilleDbStorage mdt = new MilleDbStorage( dbcpDest))
            {
                ConnectHandler(mdt);
                int i = 1;

                //la stream deve essere composta di + segmenti in base al numero di chiavi di mapTables

                foreach (var prefixEntitykey in mapTables.Keys)
                {
                    // For example, a key "X" is sent as table name "url_X".
                    request.TableName = "url_" + prefixEntitykey;
                    request.MaxDate   = mdt.GetMaxUpdDateTimeFromTable(prefixEntitykey, mapTables[prefixEntitykey]);

                    LogHelper?.LogRequest(JsonConvert.SerializeObject(request),  "LiveUpdate_PharmaBook_" + m_sCommand);
                    string result = callRest(m_sCommand, request);
                    LogHelper?.LogResponse(result, "LiveUpdate_PharmaBook_" + m_sCommand);

                    // Progress is reported before the response is checked, so the counter goes
                    // from 1 to mapTables.Count even for tables that turn out not to be
                    // upgradeable.
                    mdt.HandleEvent(null, new RecordArgs("Scarico aggiornamenti del prontuario ", String.Empty, i++, mapTables.Count));

                    prontuarioResponse = JsonConvert.DeserializeObject<PharmaBookResponse>(result);

                    // Tables that the server reports as not upgradeable are skipped without
                    // collecting anything.
                    if (prontuarioResponse.IsUpgradeable)
                    {
                        // The first upgradeable table sets the version only if VerifyUpdate has
                        // not already set it. For example, if it holds "5" and a later table
                        // reports "6", Tables is cleared and an exception is thrown.
                        if(String.IsNullOrEmpty(InstalledVersion))
                        {
                            InstalledVersion = prontuarioResponse.Version;
                        }
                        else if (!InstalledVersion.Equals(prontuarioResponse.Version))
                        {
                            logger.Error("Error on distribuited versions previous tables is " + InstalledVersion + 
                                         " while current table (" + prefixEntitykey + ") is " + prontuarioResponse.Version);

                            // Tables is emptied before throwing, here and on the download failure
                            // below, so that nothing gathered for earlier tables is kept.
                            Tables.Clear();
                            throw new Exception("Could not download a consistent update, mismatching tables versions ");

                        }

                        try
                        {
                            // On entry Base64Data holds a URI, and on exit it holds the downloaded
                            // body decoded as UTF-8 text; no base64 decoding happens here.
                            prontuarioResponse.Base64Data = _download_from_uri(prontuarioResponse.Base64Data);
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Error downloading data for table (" + prefixEntitykey + ")", ex);

                            Tables.Clear();
                            throw new Exception("Could not download a consistent update, download of table " + prefixEntitykey + " failed ", ex);
                        }

                        // An empty second argument is passed here, whereas the system-table
                        // updater passes the table name.
                        CollectStream(prontuarioResponse.GenerateSyncOption(), String.Empty);
                    }
                }
            }
        }


        /// <summary>
        /// Reads the whole response body into memory and decodes it as UTF-8. Errors are logged and
        /// rethrown with a bare throw so the original stack trace is kept.
        /// </summary>
        private string _download_from_uri(string sUrlToReadFileFrom)
        {

            var returnValue   =  String.Empty;

            try
            {
                using (var wc = new WebClient()) //the simplest way to read the webstream
                {
                    wc.Proxy = _proxy;
                    var downloadedStream = wc.DownloadData(sUrlToReadFileFrom); //returns the bytearray
                    returnValue = Encoding.UTF8.GetString(downloadedStream, 0, downloadedStream.Length);
                }
            }
            catch (Exception ex)
            {
                logger.Error("Error reading update data from remote uri", ex);
                throw;
            }

            return returnValue;

        }

        protected override bool UpdateTranscode()
        {
            // prontuario arriva da sync gia transcodificato
            return false;
        }

        protected override string GetResourceName()
        {
            return "PharmaBook/";
        }

        /// <summary>
        /// Values that are already set, including a Version written by SaveStream, are left
        /// unchanged; only empty ones are read from the database, and a null VersionSetup becomes
        /// an empty string.
        /// </summary>
        protected override void DetectRegionAndVersion(DBConnectionParams dbcp)
        {

            using (MilleDbStorage mdt = new MilleDbStorage( dbcp))
            {
                if (String.IsNullOrEmpty(Version))
                {
                    Version         = mdt.getVersionProntuario();
                }

                if (String.IsNullOrEmpty(VersionSetup))
                {
                    VersionSetup    = String.Empty;
                }

                if (String.IsNullOrEmpty(RegionCode))
                {
                    RegionCode      = mdt.GetRecuperaCodiceRegione();
                }
            }

            // The check runs after the storage has been disposed, so the exception is thrown with
            // no connection open.
            if (String.IsNullOrEmpty(RegionCode))
            {
                logger.Debug("nessuna regione installata sul db ");
                throw new Exception("nessuna regione installata sul db ");            
            }
        }

        /// <summary>
        /// Does nothing when no version was offered. Otherwise it stores the new version and
        /// updates Version, so the next VerifyUpdate sends the newly installed version.
        /// </summary>
        protected override void SaveStream(DBConnectionParams dbcpSource)
        {
            if ( ! String.IsNullOrEmpty(InstalledVersion) )
            {
                HandleEvent(new RecordArgs("Aggiornamento locale della versione del prontuario installata ", String.Empty, 0, 0));

                using (MilleDbStorage mdt = new MilleDbStorage( dbcpSource) )
                {
                    mdt.SetVersioneProntuario(InstalledVersion);
                    Version = InstalledVersion;
                }

                HandleEvent(new RecordArgs("Prontuario ( versione " + InstalledVersion + ") installato correttamente ", String.Empty, 0, 0));
            }
        }

        /// <summary>
        /// Differs from the system-table key, so each updater has its own progress and lock entry.
        /// </summary>
        protected override string GetProgressKey()
        {
            return "pharma_book_lock_sync";
        }

        protected override string LocalSubFolder()
        {
           return "pharma";
        }
    }

}
