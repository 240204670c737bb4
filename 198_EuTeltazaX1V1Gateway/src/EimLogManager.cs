/*
 * Writes log entries through the static It.Eim.Logging facility, mapping this API's LoggingLevel
 * to the library's technical file and database levels. The file level, database level and
 * connection string are kept per instance. They are copied into the library's shared global
 * configuration on every Log call, so the levels of the instance that logged most recently are the
 * ones in force. GetLogManager is only a factory over the constructor.
 */
using System;
using It.Eim.Logging;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Implementa la logica di logging su database del logmanager
    /// </summary>
    [Serializable]
    class EimLogManager : LogManager
    {
        /// <summary>
        /// Changing these properties after construction takes effect on the next Log call, because
        /// Log reapplies them to the library configuration each time.
        /// </summary>
        public LoggingLevel LogLevel_Database { get; set; }
        public LoggingLevel LogLevel_File { get; set; }
        public string LogConnectionString { get; set; }

        public static LogManager GetLogManager(LoggingLevel logLev_File,LoggingLevel logLev_Db, string logConnStr)
        {
            return new EimLogManager(logLev_File,logLev_Db, logConnStr);
        }

        private bool logInitialized = false;

        public EimLogManager(LoggingLevel logLev_File, LoggingLevel logLev_Db, string logConnStr)
        {
            this.LogLevel_Database = logLev_Db;
            this.LogLevel_File = logLev_File;
            this.LogConnectionString = logConnStr;
            this.logInitialized = true;
        }

        public override void Log(string Message, string Category, string FunctContext, LoggingLevel Level, string[] MoreParams)
        {
            if (!logInitialized)
                return;
           
            //Corrispondenti di object parent, string owner
            string objParent = string.Empty;
            string strOwner = string.Empty; 

                try
                {
                    // The enum is converted by numeric cast, so this relies on both LoggingLevel
                    // types sharing the same underlying values.
                    It.Eim.Logging.Logging.Configuration.FileTargetLoggingLevelTecnical = (It.Eim.Logging.LoggingLevel)LogLevel_File;
                    It.Eim.Logging.Logging.Configuration.DbTargetLoggingLevelTecnical = (It.Eim.Logging.LoggingLevel)LogLevel_Database;

                    // When database logging is Off, the library's connection string is left as it
                    // already was.
                    if (this.LogLevel_Database != LoggingLevel.Off)
                        It.Eim.Logging.Logging.Configuration.ConnectionString = LogConnectionString;

                    //assegniamo alcuni valori di default
                    It.Eim.Logging.Logging.Configuration.FileTargetLoggingLevelClinical = It.Eim.Logging.LoggingLevel.Off;
                    It.Eim.Logging.Logging.Configuration.DbTargetLoggingLevelClinical = It.Eim.Logging.LoggingLevel.Off;
                    It.Eim.Logging.Logging.Configuration.MailTargetLoggingLevel = It.Eim.Logging.LoggingLevel.Off;
                    It.Eim.Logging.Logging.Configuration.EventLogTargetLoggingLevel = It.Eim.Logging.LoggingLevel.Off;

                    // FunctContext is placed before the extra parameters. MoreParams {"a","b"}
                    // gives {FunctContext,"a","b"}, and a null MoreParams gives a one-element
                    // array.
                    int objParamsCount = (MoreParams != null) ? MoreParams.Length : 0;
                    string[] objParams = new string[1 + objParamsCount];

                    objParams[0] = FunctContext;

                    for (int i = 0; i < objParamsCount; i++)
                    {
                        objParams[1 + i] = MoreParams[i];
                    }


                    // objParent and strOwner go out as empty strings. Any exception from this call
                    // or from the configuration steps above is swallowed by the following catch,
                    // so Log does not throw from inside the try.
                    It.Eim.Logging.Logging.WriteTecnical(Level, Message, Category, objParent, strOwner, objParams);
                }
                catch (Exception)
                {}

        }
    }
}
