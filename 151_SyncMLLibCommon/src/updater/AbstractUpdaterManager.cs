using System;
using System.Collections.Generic;
using SyncMLContract;
using log4net;
using MilleBridge;
using Utility;

namespace SyncMLLibCommon.updater
{
    /// <summary>
    /// chiusura template bing updater management
    /// </summary>
    public abstract class AbstractUpdaterManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractUpdaterManager));
        protected string Version = string.Empty;
        protected string VersionSetup = string.Empty;
        protected string RegionCode = string.Empty;

        protected List<OptionSync> Tables = new List<OptionSync>();

        /// <summary>
        /// Sections whose install failed are removed from here before SaveStream runs.
        /// </summary>
        internal Dictionary<string, string> InstalledVersionList = new Dictionary<string, string>();

        /// <summary>
        /// calling gui event handler
        /// </summary>
        public event NotifyRecordAffectedEventHandler NotifyRecordAffected;

        /// <summary>
        /// chiusura base function for all updater
        /// </summary>
        protected AbstractUpdaterManager()
        {
        }

        /// <summary>
        /// get updater name
        /// </summary>
        /// <returns></returns>
        protected abstract string GetResourceName();

        /// <summary>
        /// setup update methodology. if you want to setup get or put or both
        /// </summary>
        /// <returns></returns>
        protected abstract SyncMethod DefineMethod();

        /// <summary>
        /// subscript where download data from source
        /// </summary>
        /// <param name="regionName"></param>
        /// <param name="dbcpDest"></param>
        protected abstract void InputData(string regionName, DBConnectionParams dbcpDest);

        /// <summary>
        /// subscript where save updated data
        /// </summary>
        /// <param name="dbcpSource"></param>
        protected abstract void SaveStream(DBConnectionParams dbcpSource);

        /// <summary>
        /// subscript where post proccessing data
        /// </summary>
        protected abstract void PostProcessingData();

        /// <summary>
        /// subscript wher check if you want to update transcode
        /// </summary>
        /// <returns></returns>
        protected abstract bool UpdateTranscode();

        /// <summary>
        /// subscript where get connection parameters
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        protected abstract DBConnectionParams DetectDatabaseInfo(string source);

        /// <summary>
        /// subscript where find you how many destination
        /// </summary>
        /// <returns></returns>
        protected abstract int DestinationCounter();

        /// <summary>
        /// run update management
        /// </summary>
        public virtual void Execute()
        {
            // Destinations are numbered from 0, and the number as text is the source key passed
            // on.
            int counter = DestinationCounter();
            for (int destId = 0; destId < counter; destId++)
            {
                logger.Debug(" Backend Inizio installazione " + (destId+1) + "\t" + " di " + counter + "\t");
                this.exportFromSource(destId+ "");
                logger.Debug(" Backend Fine installazione" + (destId+1) + "\t" + " di " + counter + "\t");
            }//...next source..//
            // Post processing runs once after all destinations, and only if every destination
            // completed without throwing.
            if (this.UpdateTranscode())
            {
                PostProcessingData();
            }
        }

        /// <summary>
        /// update single destination
        /// </summary>
        /// <param name="source">database key</param>
        private void exportFromSource(string source)
        {
            DBConnectionParams dbcpDest = this.DetectDatabaseInfo(source);

            // Must precede DecodeRegion, which needs RegionCode filled.
            this.DetectRegionAndVersion(dbcpDest);
            this.DecodeRegion();

            using (SyncEngine engine = new SyncEngine(dbcpDest, NotifyRecordAffected))
            {
                // Downloads data before the engine applies tables, so InputData must fill Tables.
                this.InputData(RegionCode, dbcpDest);
                try
                {
                    engine.SystemTableDo(DefineMethod(), Tables);
                }
                catch (SystemTableException se)
                {
                    // Drops failed sections from the installed list so SaveStream records only
                    // what succeeded, then rethrows.
                    se.FailedSection.ForEach(i =>
                    {
                        InstalledVersionList.Remove(i);
                    });
                    SaveStream(dbcpDest);
                    throw;
                }
                SaveStream(dbcpDest);
            }
        }

        /// <summary>
        /// try to find version using instance of database connection parameters
        /// </summary>
        /// <param name="dbcp"></param>
        protected virtual void DetectRegionAndVersion(DBConnectionParams dbcp)
        {
            using (MilleDbStorage storage = new MilleDbStorage(dbcp))
            {
                storage.NotifyRecordAffected+= NotifyRecordAffected;
                // Values already set are kept, so with several destinations the first database's
                // values are reused for the rest.
                if (string.IsNullOrEmpty(Version))
                {//if not already initialized
                    this.Version = storage.getVersionCatalogo();
                }
                if (string.IsNullOrEmpty(this.VersionSetup))
                {//if not already initialized
                    this.VersionSetup = storage.getVersionCatalogoSetup();
                }
                if (string.IsNullOrEmpty(this.RegionCode))
                {//if not already initialized
                    this.RegionCode = storage.GetRecuperaCodiceRegione();
                }
            }
            // No region means nothing can be requested, so the update stops here.
            if (string.IsNullOrEmpty(RegionCode))
            {
                logger.Debug("nessuna regione installata sul db " + dbcp.HostName + "/" + dbcp.DataBaseName);
                throw new Exception("nessuna regione installata sul db ");
            }
        }//...end of detect..//

        /// <summary>
        /// information are coded with region joined with dotation char
        /// </summary>
        protected void DecodeRegion()
        {
            // For "041" and "042" the first two characters would both give "04", so the last two
            // are used, giving "41" or "42"; any other code keeps its first two, for example "120"
            // gives "12". Codes shorter than two characters throw.
            if (RegionCode.Equals("041")||RegionCode.Equals("042"))
            {
                RegionCode = RegionCode.Substring(1, 2);
            }
            else
            {
                RegionCode = RegionCode.Substring(0, 2);
            }
            logger.Debug("Region is " + RegionCode);
        }//..end of method..//

        /// <summary>
        /// bn event for input out
        /// </summary>
        /// <param name="evt"></param>
        protected void HandleEvent(RecordArgs evt)
        {
            logger.Info(evt.Message);
        }

        /// <summary>
        /// finalisze interface event handler 
        /// </summary>
        /// <param name="strg"></param> object database connected
        protected void ConnectHandler(MilleDbStorage strg)
        {
            strg.NotifyRecordAffected += this.NotifyRecordAffected;
        }

     }//..end of AbstractUpdaterManager class..//
}
