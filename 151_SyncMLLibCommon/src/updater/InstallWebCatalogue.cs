/*
 * Downloads catalogue tables from the REST service and rebuilds a local DBF transcode table.
 * VerifyUpdate reads the region and setup version from the local database and posts them to
 * VerifyVersion. It then sets VersionVerified and, when an upgrade exists, IsSilent from the
 * reply. InputData, called by the base loop, lists the available tables, requests each one and
 * writes the upgradeable ones to disk through CollectStream. PostProcessingData runs because
 * UpdateTranscode returns true; it unpacks deflate-compressed JSON lines and writes them to
 * TRANSCOD.DBF, restoring the previous file if writing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using MilleBridge;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using log4net;
using System.IO.Compression;
using System.IO;
using SyncMLContract;
using Utility.IO.FastDBF;
using Utility;

namespace SyncMLLibCommon.updater
{
    /// <summary>
    /// RESTFUL service to catalogue/mga  management
    /// </summary>
    public class InstallWebCatalogue : AbstractWebManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(InstallWebCatalogue));

        /// <summary>
        /// Static and replaced by every constructor call, so the most recently built instance sets
        /// the helper that all instances use; the null-conditional calls skip logging when it is
        /// null.
        /// </summary>
        public static Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper LogHelper { get; set; }
        /// <summary>
        /// Source of the transcode rows; when it is null or its Base64Data is empty,
        /// PostProcessingData does nothing beyond clearing Version.
        /// </summary>
        private OptionSync transcodeData;

        /// <summary>
        /// updater class constructor
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="proxy"></param>
        /// <param name="timeout"></param>
        public InstallWebCatalogue(string baseUrl, WebProxy proxy, int timeout = 120000)
            : base(baseUrl, proxy, timeout)
        {
            //fixed integrazioni
            LogHelper = DAO.Millewin.DaoTools.GetLogHelper("milleupdater");
        }

        /// <summary>
        /// function from AbstractStreamManager
        /// </summary>
        /// <returns>the web response with silent field</returns>
        public override VerifyResponse VerifyUpdate()
        {
            // VersionVerified is cleared first, so a failure partway through leaves it false and
            // CommonPreProcessing repeats the check; it becomes true only after a reply has been
            // parsed.
            VerifyResponse response = new VerifyResponse();
            this.VersionVerified = false;
            UpdaterRequest ur = new UpdaterRequest();
            //Get Database informatino
            DBConnectionParams dbcpDest = this.DetectDatabaseInfo("");
            this.DetectRegionAndVersion(dbcpDest);
            this.DecodeRegion();

            if (string.IsNullOrEmpty(VersionSetup))
            {
                VersionSetup = "0.0.0.0";
            }
            ur.CodiceRegione = RegionCode;
            ur.Version = VersionSetup;
            string method = "VerifyVersion";

            //---------------------logging system--------------------------------------------
            LogHelper?.LogRequest(JsonConvert.SerializeObject(ur), "LiveUpdate_Catalogue_" + method, ".xml");

            string responseTXT= callRest(method, ur);

            //---------------------logging system--------------------------------------------
            LogHelper?.LogResponse(responseTXT, "LiveUpdate_Catalogue_" + method, ".xml");
            
            logger.Debug("Call to catalogo/VerifyVersion: " + responseTXT);
            CatalogoResponse catalogoResponse = JsonConvert.DeserializeObject<CatalogoResponse>(responseTXT);
            // IsSilent changes only when an upgrade exists; otherwise it keeps its earlier value,
            // such as one set by UnlockUpdate.
            if (catalogoResponse.IsUpgradeable)
            {
                response.ExistUpdate = true;
                this.IsSilent = catalogoResponse.IsSilent;//need prophilatic action
                response.SilentMode = this.IsSilent;
                response.Message = "Aggiornamento catalogo prestazioni specialistiche regionale disponibile, versione (" + catalogoResponse.Version + ") ";
                HandleEvent(new RecordArgs("Aggiornamento catalogo prestazioni specialistiche regionale disponibile, versione (" + catalogoResponse.Version + ") ", string.Empty, 0, 0));
            }
            else
            {
                HandleEvent(new RecordArgs("Nessun Aggiornamento disponibile ", string.Empty, 0, 0));
                response.ExistUpdate = false;
                response.SilentMode = false;
                response.Message = "Nessun Aggiornamento disponibile ";
            }
            this.VersionVerified = true;
            return response;
        }

        /// <summary>
        /// function from AbstractStreamManager
        /// </summary>
        /// <param name="regionName"></param>
        /// <param name="dbcpDest"></param>
        protected override void InputData(string regionName,DBConnectionParams dbcpDest)
        {
            // Returns quietly when no update exists. CommonPreProcessing also throws while silent
            // mode is off, and it clears Tables so that only the streams from this download reach
            // the engine.
            if (!this.CommonPreProcessing())
                return;
            //catalogo list: MGAPA, CUP_PA, CNT_TIC_DPT
            Dictionary<string, string> responseRepo = JsonConvert.DeserializeObject<Dictionary<string, string>>(callRest("List",null));

            LogHelper?.LogResponse(JsonConvert.SerializeObject(responseRepo), "LiveUpdate_Catalogue_List", ".xml");

            // A single request object is reused for every table; each iteration changes TableName
            // and resets MaxDate to the same fixed early date.
            UpdaterRequest ur = new UpdaterRequest();
            CatalogoResponse catalogoResponse = null;
            ur.Version= VersionSetup;
            ur.CodiceRegione= RegionCode;
            using(MilleDbStorage storage = new MilleDbStorage(dbcpDest))
            {
                this.ConnectHandler(storage);
                // counter starts at 1 and is post-incremented, so three listed tables report
                // progress as 1/3, 2/3 and 3/3. Only the keys of the List reply are used, each as
                // a table name.
                int counter = 1;
                foreach(string tablekey in responseRepo.Keys)
                {
                    ur.TableName = tablekey;
                    ur.MaxDate = new DateTime(1900, 1, 1);
                    string method = "Get";

                    LogHelper?.LogRequest(JsonConvert.SerializeObject(ur), "LiveUpdate_Catalogue_" + method, ".xml");

                    string responseTXT = callRest(method, ur);

                    LogHelper?.LogResponse(responseTXT, "LiveUpdate_Catalogue_" + method, ".xml");


                    storage.HandleEvent(null, new RecordArgs("Scarico aggiornamenti di catalogo ", string.Empty, counter++, responseRepo.Count));
                    catalogoResponse = JsonConvert.DeserializeObject<CatalogoResponse>(responseTXT);
                    // Tables whose reply is not upgradeable are skipped; each table that is kept
                    // is written to disk and added to Tables by CollectStream.
                    if (catalogoResponse.IsUpgradeable)
                    {
                        this.CollectStream(catalogoResponse.GenerateSyncOption());
                    }
                }
            }
            
        }

        /// <summary>
        /// function from AbstractUpdaterManager
        /// </summary>
        protected override void PostProcessingData()
        {
            //once our request is complete, on demand of user transfer DEVICEINFOMGA
            this.Version = string.Empty;
            // Version is cleared first so that DetectRegionAndVersion reads it again. The progress
            // events use Tables.Count - 1 and Tables.Count as position and total; for example, 4
            // tables report 3/4 and then 4/4.
            if (transcodeData != null && !String.IsNullOrEmpty(transcodeData.Base64Data))
            {
                HandleEvent(new RecordArgs("Installazione del transcode ", string.Empty, this.Tables.Count - 1, this.Tables.Count));
                List<transcod> transcode_dbf = UncompressStream();
                bool resultPutResult = this.TranscodePut(transcode_dbf);
                if (!resultPutResult)
                {
                    HandleEvent(new RecordArgs(string.Empty, "Fallito aggiornamento del transcod ", 0, 0));
                    // This exception leaves Execute after its finally block has released the lock.
                    throw new Exception("Fallito aggiornamento del transcod");
                }
                else
                {
                    HandleEvent(new RecordArgs("Transcod aggiornamento correttamente ", string.Empty, this.Tables.Count, this.Tables.Count));
                }
            }
        }

        /// <summary>
        /// if is not null and is no empty(transportered), uncompress and return base64 encoded value
        /// </summary>
        /// <returns></returns>
        private List<transcod> UncompressStream()
        {
            List<transcod> transcode_dbf = new List<transcod>();
            // The text is Base64-decoded, inflated as raw deflate with no zlib or gzip header, and
            // read as one JSON object per line. Base64Data is emptied right after decoding, so a
            // later PostProcessingData call finds it empty and skips it. An invalid Base64 string
            // or a corrupt stream throws.
            byte[] transferBytes = Convert.FromBase64String(transcodeData.Base64Data);
            transcodeData.Base64Data = string.Empty;//on post, you well restore data saving time

            using (MemoryStream originStream = new MemoryStream(transferBytes))
            {
                using (DeflateStream decompressionStream = new DeflateStream(originStream, CompressionMode.Decompress))
                {
                    using (StreamReader streamReader = new StreamReader(decompressionStream))
                    
                    {//read json by line
                        string jsonLine;
                        while ((jsonLine = streamReader.ReadLine()) != null)
                        {
                            transcode_dbf.Add(JsonConvert.DeserializeObject<transcod>(jsonLine));
                        }
                    }
                }
            }
            return transcode_dbf;
        }

        /// <summary>
        /// update a segreto industriale storage
        /// </summary>
        /// <param name="transcode_dbf"></param>
        /// <returns></returns>
        private bool TranscodePut(List<transcod> transcode_dbf)
        {
            bool resultPutResult = false;
            // The three paths point to TRANSCOD with .DBF, .CDX and .OLD extensions, in the parent
            // of the application base folder. The current DBF is moved to .OLD as a backup, the
            // .CDX file is deleted, and a new DBF is created. On success the .OLD copy is deleted;
            // on any failure the partial DBF is removed and .OLD is moved back, so the final check
            // finds no .OLD file.
            string dbfTranscodeFileFullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF"));
            string dbfTranscodeCdxFileFullPath = System.IO.Path.ChangeExtension(System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF")), ".CDX");
            string dbfTranscodeOldFileFullPath= System.IO.Path.ChangeExtension(System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF")), ".OLD");
            if (System.IO.File.Exists(dbfTranscodeOldFileFullPath))
            {
                System.IO.File.Delete(dbfTranscodeOldFileFullPath);
            }
            if (System.IO.File.Exists(dbfTranscodeFileFullPath))
            {
                System.IO.File.Move(dbfTranscodeFileFullPath, dbfTranscodeOldFileFullPath);
            }
            if (System.IO.File.Exists(dbfTranscodeFileFullPath))
            {
                System.IO.File.Delete(dbfTranscodeFileFullPath);
            }
            if (File.Exists(dbfTranscodeCdxFileFullPath))
            {
                File.Delete(dbfTranscodeCdxFileFullPath);
            }
            DbfFile dbfFile = null;
            try
            {
                dbfFile = new DbfFile(Encoding.GetEncoding(1252));//Western Europe.....
                dbfFile.Open(dbfTranscodeFileFullPath, FileMode.Create);
                // The column order must match the record indexes 0 to 5 set in the loop below.
                dbfFile.Header.AddColumn(new DbfColumn("TIPO_COD", DbfColumn.DbfColumnType.Character, 16, 0));
                dbfFile.Header.AddColumn(new DbfColumn("CODICE_ES", DbfColumn.DbfColumnType.Character, 16, 0));
                dbfFile.Header.AddColumn(new DbfColumn("BRANCA_ES", DbfColumn.DbfColumnType.Character, 5, 0));
                dbfFile.Header.AddColumn(new DbfColumn("CODICE_MW", DbfColumn.DbfColumnType.Character, 16, 0));
                dbfFile.Header.AddColumn(new DbfColumn("BRANCA_MW", DbfColumn.DbfColumnType.Character, 3, 0));
                dbfFile.Header.AddColumn(new DbfColumn("GESTIONE", DbfColumn.DbfColumnType.Character, 1, 0));

                DbfRecord record = new DbfRecord(dbfFile.Header) { AllowDecimalTruncate = true };

                foreach (transcod transcode in transcode_dbf)
                {
                    record[0] = transcode.tipo_cod;
                    record[1] = transcode.codice_es;
                    record[2] = transcode.branca_es;
                    record[3] = transcode.codice_mw;
                    record[4] = transcode.branca_mw;
                    record[5] = transcode.gestione;
                    // The same record object is reused for every row; all six fields are
                    // overwritten before each write.
                    dbfFile.Write(record, true);
                }
                dbfFile.Close();
                resultPutResult = true;
            }
            catch (Exception)
            {
                // Any failure restores the previous file and returns false; PostProcessingData
                // turns false into an exception.
                if (dbfFile != null) dbfFile.Close();
                if (File.Exists(dbfTranscodeFileFullPath))
                {
                    File.Delete(dbfTranscodeFileFullPath);
                }

                if (File.Exists(dbfTranscodeOldFileFullPath))
                {
                    File.Move(dbfTranscodeOldFileFullPath, dbfTranscodeFileFullPath);
                }
            }
            if (File.Exists(dbfTranscodeOldFileFullPath))
            {
                File.Delete(dbfTranscodeOldFileFullPath);
            }
            return resultPutResult;
        }//..end of TranscodePut..//


        /// <summary>
        /// transcode update always true
        /// </summary>
        /// <returns>deciding sys</returns>
        protected override bool UpdateTranscode()
        {
            // Always true, so the base Execute calls PostProcessingData after every run.
            return true;
        }//..end of updt_transcod..//

        /// <summary>
        /// function from AbstractStreamManager
        /// </summary>
        /// <returns></returns>
        protected override string GetResourceName()
        {
            // The trailing slash is part of the name, which gives URLs ending in
            // "SyncML/Catalogo/Get.do".
            return "Catalogo/";
        }

        /// <summary>
        /// function from AbstractWebManager
        /// </summary>
        /// <returns></returns>
        protected override string GetProgressKey()
        {
            // The key locked in the database while an update runs; IsUpdateInProgress checks it.
            return "catalogue_lock_sync";
        }

        /// <summary>
        /// function from AbstractWebManager
        /// </summary>
        /// <returns></returns>
        protected override string LocalSubFolder()
        {
            // Folder under files/ that holds the table text files; Reset deletes it after each
            // run.
            return "catalogue";
        }

    }//..end of class..//
}
