/*
 * Checks and downloads system tables, each with its own version. VerifyUpdate asks "List" for the
 * tables, sends "VerifyVersion" for each one with the version stored locally, and keeps a request
 * for every upgradeable table in TableToUpdate. InputData calls "Get" for each kept request,
 * records the returned version in InstalledVersionList and passes the payload to CollectStream.
 * SaveStream writes those versions to the database and empties the list. Table names go to the
 * server with a "sql: " prefix, while both lists store the bare names.
 */
using log4net;
using MilleBridge;
using Newtonsoft.Json;
using SyncMLContract;
using System;
using System.Collections.Generic;
using Utility;

using Eu.Teltaza.MilleCommons.Utility;
using DAO.Millewin;



namespace SyncMLLibCommon.updater
{
    // equivalente di installWeb per il rest verso sync
    public class InstallWebSystems : AbstractWebManager
    {
        private static ILog logger = LogManager.GetLogger(typeof(InstallWebSystems));
        /// <summary>
        /// Filled by VerifyUpdate and read by InputData; each entry keeps the bare table name, its
        /// local version and the region code.
        /// </summary>
        private        List<UpdaterRequest> TableToUpdate = new List<UpdaterRequest>();

        /// <summary>
        /// Added only while a request is sent; for example, table "T" is sent as "sql: T".
        /// </summary>
        private        const  string   STREAM_TYPE_PREFIX = "sql: ";



        public InstallWebSystems(string baseUrl, System.Net.WebProxy proxy, int timeout=120000) : base(baseUrl, proxy, timeout)
        {
            // LogHelper is static, so each constructor replaces the helper used by every instance.
            LogHelper   = DaoTools.GetLogHelper("milleupdater");
        }


        public static DelegateLogHelper LogHelper {get; set;}

        public override VerifyResponse VerifyUpdate()
        {
            // Emptied first so that repeated checks do not add the same table twice.
            TableToUpdate.Clear();

            VersionVerified = false;

            IsSilent = true; // il Sysstem è sempre in silent mode, per tutte le tabelle.

            VerifyResponse returnValue = new VerifyResponse();

            returnValue.SilentMode = true; // il Sysstem è sempre in silent mode, per tutte le tabelle.

            DBConnectionParams dbcpSystem = DetectDatabaseInfo(String.Empty);

            // In this class the call resets Version and VersionSetup to empty, because versions
            // are read per table below.
            DetectRegionAndVersion(dbcpSystem);

            DecodeRegion();

            var tables = JsonConvert.DeserializeObject<Dictionary<string, string>>(callRest("List", null));

            LogHelper?.LogResponse(JsonConvert.SerializeObject(tables), "LiveUpdate_System_List");

            // A single storage instance serves all the per-table version reads.
            using (MilleDbStorage mdt = new MilleDbStorage(dbcpSystem))
            {

                foreach (var rawCommand in tables.Keys)
                {
                    UpdaterRequest request = new UpdaterRequest();
                    request.CodiceRegione  = RegionCode;
                    request.Version        = mdt.getVersion(rawCommand);
                    request.TableName      = STREAM_TYPE_PREFIX + rawCommand;

                    string m_sCommand = "VerifyVersion";

                    LogHelper?.LogRequest(JsonConvert.SerializeObject(request),  "LiveUpdate_System_" + request.TableName + "_" + m_sCommand);
                    string result = callRest(m_sCommand, request);
                    LogHelper?.LogResponse(result, "LiveUpdate_System_" + request.TableName + "_" + m_sCommand);

                    // The name is reset after the call, so the stored request holds "T" rather
                    // than "sql: T"; InputData adds the prefix again.
                    request.TableName      = rawCommand;

                    UpdaterResponse su     = JsonConvert.DeserializeObject<UpdaterResponse>(result);

                    if (su.IsUpgradeable)
                    {
                        logger.Debug("Table " + rawCommand + "is upgradable");
                        TableToUpdate.Add(request);
                    }
                }
            }


            // Reports an update when at least one table is upgradeable; the message does not say
            // which tables.
            if (TableToUpdate.Count > 0)
            {
                HandleEvent(new RecordArgs("Aggiornamento di sistema disponibile", String.Empty, 0, 0));

                returnValue.ExistUpdate = true;
                returnValue.Message     = "Aggiornamento delle tabelle di sistema disponibile";
            }
            else
            {
                HandleEvent(new RecordArgs("Nessun Aggiornamento disponibile ", String.Empty, 0, 0));

                returnValue.ExistUpdate = false;
                returnValue.Message     = "Nessun aggiornamento delle tabelle di sistema disponibile";
            }

            VersionVerified = true;

            return returnValue;
        }

        protected override void InputData(string regionName, DBConnectionParams dbcpDest )
        {
            if ( ! CommonPreProcessing() )
            {
                return;
            }

            // Set again on each pass of the loop below.
            UpdaterResponse syncResponse = null;

            string m_sCommand = "Get";

            using (MilleDbStorage mdt = new MilleDbStorage( dbcpDest ) )
            {
                ConnectHandler(mdt);
                int i = 1;
                foreach (UpdaterRequest request in TableToUpdate)
                {
                    // Adds the prefix again for the "Get" call, changing the shared request object
                    // in place.
                    request.TableName = STREAM_TYPE_PREFIX + request.TableName;

                    LogHelper?.LogRequest(JsonConvert.SerializeObject(request),  "LiveUpdate_System_" + request.TableName + "_" + m_sCommand);
                    string result = callRest(m_sCommand, request);
                    LogHelper?.LogResponse(result, "LiveUpdate_System_" + request.TableName + "_" + m_sCommand);

                    // Replace removes every occurrence of the prefix, not just the leading one,
                    // which restores the bare name used as the key below.
                    request.TableName = request.TableName.Replace(STREAM_TYPE_PREFIX, "");

                    // Progress goes from 1 up to the number of tables that VerifyUpdate marked
                    // upgradeable.
                    mdt.HandleEvent(null, new RecordArgs("Scarico aggiornamenti tabelle di sistema (" + request.TableName + ")", String.Empty, i++, TableToUpdate.Count));

                    syncResponse = JsonConvert.DeserializeObject<UpdaterResponse>(result);

                    // A table is skipped without recording a version when the "Get" response is
                    // not upgradeable, even though VerifyUpdate reported it as upgradeable.
                    if (syncResponse.IsUpgradeable)
                    {
                        // The version is recorded under the bare table name, and SaveStream writes
                        // it later.
                        InstalledVersionList.Add(request.TableName, syncResponse.Version);

                        CollectStream(syncResponse.GenerateSyncOption(), request.TableName);
                    }
                }
            }

        }


        /// <summary>
        /// Writes or updates each recorded table version, then empties the list, so a second call
        /// with no new InputData writes nothing.
        /// </summary>
        protected override void SaveStream(DBConnectionParams dbcpSource)
        {
            using (MilleDbStorage mdt = new MilleDbStorage(dbcpSource) )
            {
                foreach (var entry in InstalledVersionList)
                {
                    mdt.InsertOrUpdateVersion(entry.Key, entry.Value);
                }
                InstalledVersionList.Clear();
            }
        }

        protected override string GetResourceName()
        {
            return "System/";
        }

        protected override string GetProgressKey()
        {
            return "sys_table_lock_sync";
        }

        protected override bool UpdateTranscode()
        {
            // systems arriva da sync gia transcodificato
            return false;
        }

        /// <summary>
        /// Unlike the pharma updater, Version is always cleared here; only RegionCode is kept when
        /// it is already set.
        /// </summary>
        protected override void DetectRegionAndVersion(DBConnectionParams dbcp)
        {

            using (MilleDbStorage mdt = new MilleDbStorage( dbcp) )
            {
                Version = String.Empty;
                VersionSetup = String.Empty;

                if (String.IsNullOrEmpty(RegionCode))
                {
                    RegionCode = mdt.GetRecuperaCodiceRegione();
                }
            }

            // Thrown after the storage is disposed when the database has no region code, which
            // stops VerifyUpdate before any table is listed.
            if (String.IsNullOrEmpty(RegionCode))
            {
                logger.Debug("nessuna regione installata sul db ");
                throw new Exception("nessuna regione installata sul db ");
            }
        }

        protected override string LocalSubFolder()
        {
          return "system";
        }

    }

}
