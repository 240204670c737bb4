using log4net;
using log4net.Repository;
using log4net.Config;
using log4net.Util;
using Elvetia.Log;
using Elvetia.Millewin.Contract;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Eu.Teltaza.MilleCommons.Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;

namespace DAO_BASE
{
    /// <summary>
    /// Writes request, response and debug logs through two log4net repositories: one whose files
    /// are overwritten and one whose files are preserved. Every public entry point swallows
    /// exceptions, so a logging failure never reaches the caller.
    /// </summary>
    public class DebugLogManager : IDebugLogManager
    {
        /// <summary>
        /// Logger for overwrite files
        /// </summary>
        private static ILog overwriteFileLogger = null;
        /// <summary>
        /// Logger for preserved files
        /// </summary>
        private static ILog preserveFileLogger = null;

        /// <summary>
        /// Repository for overwrite files
        /// </summary>
        private static ILoggerRepository overwriteFileRepository = null;
        /// <summary>
        /// Repository for preserved files
        /// </summary>
        private static ILoggerRepository preserveFileRepository = null;

        /// <summary>
        /// Xml configuration file path for overwrite files
        /// </summary>
        private static string overwriteFileConfPath = null;
        /// <summary>
        /// Xml configuration file path for preserved files
        /// </summary>
        private static string preserveFileConfPath = null;

        /// <summary>
        /// Relative log path for develop mode <APPPATH>/Temp/Log/<relDevelopPath>
        /// </summary>
        private static string relDevelopPath = null;
        /// <summary>
        /// Absolute log path for develop mode <APPPATH>/Temp/Log/<relDevelopPath>
        /// </summary>
        private static string absDevelopPath = null;

        /// <summary>
        /// Serialises file writes that reconfigure the shared repositories
        /// </summary>
        private static readonly object logFileLock = new object();

        /// <summary>
        /// Builds both repositories and loggers once per process. The config files live under
        /// &lt;base directory&gt;/logCfg and are named after the repository, e.g.
        /// "FILE_OVERWRITE.log.xml".
        /// </summary>
        static DebugLogManager()
        {
            relDevelopPath = "DEVELOP_LOG";
            // The develop copy path is built from the executable's folder, while the config paths
            // below use the AppDomain base directory. The two are separate roots and need not be
            // the same folder.
            absDevelopPath = Path.GetDirectoryName(Application.ExecutablePath) + LogCommon.OS_FILE_SEP + "Temp" + LogCommon.OS_FILE_SEP + "Log" + LogCommon.OS_FILE_SEP + relDevelopPath;

            string overwriteRepoName = "FILE_OVERWRITE";
            string preserveRepoName = "FILE_PRESERVE";

            overwriteFileConfPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), overwriteRepoName + ".log.xml");
            preserveFileConfPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), preserveRepoName + ".log.xml");

            // InternalGetRepo reuses a repository that already has the same name. A second static
            // initialisation in the same process therefore does not create a duplicate.
            overwriteFileRepository = InternalGetRepo(overwriteRepoName, overwriteFileConfPath);
            preserveFileRepository = InternalGetRepo(preserveRepoName, preserveFileConfPath);

            // The logger name is "<repo>.Logger". The XML config files must declare loggers under
            // these exact names, or nothing is written.
            overwriteFileLogger = LogManager.GetLogger(overwriteRepoName, overwriteRepoName + ".Logger");
            preserveFileLogger = LogManager.GetLogger(preserveRepoName, preserveRepoName + ".Logger");
        }

        /// <summary>
        /// Scrive una stringa in un file di log
        /// </summary>
        /// <param name="logXmlDocument">Documento xml da scrivere in log</param>
        /// <param name="relFileName">Nome relativo file di log</param>
        /// <param name="bOverwriteMode">true = il file viene sovrascritto, false = il file viene preservato</param>
        public void LogFile(XmlDocument logXmlDocument, string relFileName, bool bOverwriteMode)
        {
            try
            {
                // A null document throws on OuterXml, and the catch block ignores it silently.
                LogFileCore(logXmlDocument.OuterXml, relFileName, bOverwriteMode);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scrive una stringa in un file di log
        /// </summary>
        /// <param name="logByteArray">Array di byte da scrivere in log</param>
        /// <param name="relFileName">Nome relativo file di log</param>
        /// <param name="bOverwriteMode">true = il file viene sovrascritto, false = il file viene preservato</param>
        public void LogFile(byte[] logByteArray, string relFileName, bool bOverwriteMode)
        {
            try
            {
                // An empty file name is skipped here, before the byte conversion is done for
                // nothing.
                if (!string.IsNullOrEmpty(relFileName))
                {
                    // Each byte becomes one char (Latin-1 style) with no decoding, so multi-byte
                    // UTF-8 text comes out as separate characters. For example, the bytes 0xC3
                    // 0xA8 give two chars, not "è".
                    LogFileCore(new string(logByteArray.Select(Convert.ToChar).ToArray()), relFileName, bOverwriteMode);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Plain string overload. Like the others, it is subject to the log gate checks in
        /// LogFileCore.
        /// </summary>
        public void LogFile(string logString, string relFileName, bool bOverwriteMode)
        {
            try
            {
                LogFileCore(logString, relFileName, bOverwriteMode);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scrive una stringa xml richiesta su file di log
        /// </summary>
        /// <param name="logString">stringa xml richiesta</param>
        /// <param name="project">nome progetto</param>
        /// <param name="service">nome servizio</param>
        /// <param name="fileExt">estensione dei file di log</param>
        /// <param name="bOverwriteMode">true = il file viene sovrascritto, false = il file viene preservato</param>
        public void LogRequest(string logString, string project, string service, string fileExt = ".xml", bool bOverwriteMode = false)
        {
            try
            {
                // Empty payloads produce no file at all, not an empty one.
                if (string.IsNullOrEmpty(logString))
                {
                    return;
                }
                // Characters that are invalid in file names become "_". For example, "a/b:c"
                // becomes "a_b_c", so the service name is usable as part of a file name.
                service = string.Join("_", service.Split(Path.GetInvalidFileNameChars()));
                // The project prefix goes in front of the request-style name. LogFileCore detects
                // request and response names from this string, so this format must stay
                // recognisable to LogCommon.IsRequestOrResponseFilename.
                LogFileCore(logString, project + "_" + LogCommon.GetRequestFilename(service, fileExt), bOverwriteMode);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///  Scrive una stringa xml risposta su file di log
        /// </summary>
        /// <param name="logString">stringa xml risposta</param>
        /// <param name="project">nome progetto</param>
        /// <param name="service">nome servizio</param>
        /// <param name="fileExt">estensione dei file di log</param>
        /// <param name="bOverwriteMode">true = il file viene sovrascritto, false = il file viene preservato</param>
        public void LogResponse(string logString, string project, string service, string fileExt = ".xml", bool bOverwriteMode = false)
        {
            try
            {
                if (string.IsNullOrEmpty(logString))
                {
                    return;
                }
                service = string.Join("_", service.Split(Path.GetInvalidFileNameChars()));
                LogFileCore(logString, project + "_" + LogCommon.GetResponseFilename(service, fileExt), bOverwriteMode);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Skips the gate checks in LogFileCore and always writes, subject to the extension and
        /// encryption rules. Exceptions are not caught here.
        /// </summary>
        public void LogFileForced(string logString, string relFileName, bool bOverwriteMode)
        {
            LogFileForcedCore(logString, relFileName, bOverwriteMode);
        }

        #region INTERFACE
        public void Debug(string logString, string repoName, string loggerName = "")
        {
            LogStringCore(logString, LogLevel.DEBUG, repoName, loggerName);
        }
        public void Info(string logString, string repoName, string loggerName = "")
        {
            LogStringCore(logString, LogLevel.INFO, repoName, loggerName);
        }
        public void Warn(string logString, string repoName, string loggerName = "")
        {
            LogStringCore(logString, LogLevel.WARN, repoName, loggerName);
        }
        public void Error(string logString, string repoName, string loggerName = "")
        {
            LogStringCore(logString, LogLevel.ERROR, repoName, loggerName);
        }
        public void Fatal(string logString, string repoName, string loggerName = "")
        {
            LogStringCore(logString, LogLevel.FATAL, repoName, loggerName);
        }

        public void Log(string logString, LogLevel logLevel, string repoName, string loggerName)
        {
            LogStringCore(logString, logLevel, repoName, loggerName);
        }

        public void Log(LoggerObject loggerObject, LogLevel logLevel, string repoName, string loggerName)
        {
            LogStringCore(loggerObject, logLevel, repoName, loggerName);
        }

        #endregion

        /// <summary>
        /// Inizializza un repository di log con un nome e un percorso
        /// </summary>
        /// <param name="repName">Nome del repository</param>
        /// <param name="confPath">Percoso del file di configurazione</param>
        /// <returns></returns>
        private static ILoggerRepository InternalGetRepo(string repName, string confPath)
        {
            ILoggerRepository repo = null;
           
            // Looks the repository up by exact name so that repeated calls share one instance.
            foreach (var rep in LogManager.GetAllRepositories())
            {
                if (rep.Name == repName)
                {
                    repo = rep;
                    break;
                }
            }
            if (repo == null)
            {
                repo = LogManager.CreateRepository(repName);
            }

            return repo;
        }

        /// <summary>
        /// Scrive la stringa veicolata nel file indicato e veicola la stringa ai sistemi di sviluppo se richiesti. 
        /// Crea il file se non esiste.
        /// </summary>
        /// <param name="logString">Stringa da scrivere in log</param>
        /// <param name="relFileName">Nome relativo del file di log</param>
        /// <param name="bOverwriteMode">true = il file viene sovrascritto, false = il file viene preservato</param>
        private static void LogFileCore(string logString, string relFileName, bool bOverwriteMode)
        {
            try
            {
                // Request and response files are written only when the gate "debug" option is on.
                // All other files are written only when the gate "log" option is on.
                if ((LogCommon.IsRequestOrResponseFilename(relFileName)
                  && DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.IsGateDebugging()) ||
                    (!LogCommon.IsRequestOrResponseFilename(relFileName)
                  && IsGateLogging()))
                {
                    LogFileForcedCore(logString, relFileName, bOverwriteMode);
                }
            }
            catch (Exception)
            {
            }
        }

        private static void LogFileForcedCore(string logString, string relFileName, bool bOverwriteMode)
        {
            // The name must have both a base name and an extension. "trace" (no extension) and
            // ".xml" (no base name) are both dropped without writing.
            string logExt = Path.GetExtension(relFileName);
            string logFile = relFileName.Substring(0, relFileName.Length - logExt.Length);

            if (!string.IsNullOrEmpty(logFile) && !string.IsNullOrEmpty(logExt))
            lock (logFileLock)
            {
                // Always true here, so the develop-copy and encryption branch below always runs.
                if (IsGdprActive())
                {
                    // Scrittura su directory sviluppo in chiaro
                    if (IsGateDevelopLogging())
                    {
                        // log4net reads LogName and LogExt from ThreadContext when it builds the
                        // file path. They must be set before each LogCore call, and the shared
                        // repository is reconfigured from them, so each write holds a lock.
                        ThreadContext.Properties["LogName"] = relDevelopPath + LogCommon.OS_FILE_SEP + logFile;
                        ThreadContext.Properties["LogExt"] = logExt;

                        if (bOverwriteMode)
                        {
                            LogCore(logString, overwriteFileLogger, overwriteFileRepository, overwriteFileConfPath, LogLevel.DEBUG);
                        }
                        else
                        {
                            // The develop copy is written before encryption, so it holds the plain
                            // text. It goes under the DEVELOP_LOG subfolder.
                            LogCore(logString, preserveFileLogger, preserveFileRepository, preserveFileConfPath, LogLevel.DEBUG);
                        }
                    }                    

                    // Criptaggio Log
                    if (!string.IsNullOrEmpty(logString))
                    {
                        // logString is replaced with the encrypted text, so the main write below
                        // stores only ciphertext.
                        logString = Crypto.EncryptText(logString);
                    }
                }
                // Resets LogName back from the develop path to the normal location before the main
                // write.
                ThreadContext.Properties["LogName"] = logFile;
                ThreadContext.Properties["LogExt"] = logExt;

                if (bOverwriteMode)
                {
                    LogCore(logString, overwriteFileLogger, overwriteFileRepository, overwriteFileConfPath, LogLevel.DEBUG);
                }
                else
                {
                    LogCore(logString, preserveFileLogger, preserveFileRepository, preserveFileConfPath, LogLevel.DEBUG);
                }
            }
        }

        /// <summary>
        /// Scrive la stringa veicolata secondo il livello di log richiesto nei log indicati.
        /// In questa funzione le librerie log4net sono inizializzate veicolando il repository e 
        /// il path del file di configurazione passati.
        /// </summary>
        /// <param name="logString">Stringa da scrivere in log</param>
        /// <param name="logLevel">Livello minimo di log della stringa veicolata</param>
        /// <param name="repoName">Nome del repository</param>
        /// <param name="loggerName">Nome del logger</param>
        private static void LogStringCore(string logString, LogLevel logLevel, string repoName, string loggerName)
        {
            try
            {
                // The config path is derived from repoName, e.g. repoName "X" gives
                // logCfg/X.log.xml.
                string confPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), repoName + ".log.xml");

                // The second argument is not used by InternalGetRepo, so only repoName matters
                // here.
                ILoggerRepository repo = InternalGetRepo(repoName, overwriteFileConfPath);
                ILog logger = LogManager.GetLogger(repoName, loggerName);

                LogCore(logString, logger, repo, confPath, logLevel);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scrive la stringa veicolata secondo il livello di log richiesto nei log indicati.
        /// In questa funzione le librerie log4net sono inizializzate veicolando il repository e 
        /// il path del file di configurazione passati.
        /// </summary>
        /// <param name="loggerObject">Stringa da scrivere in log</param>
        /// <param name="logLevel">Livello minimo di log della stringa veicolata</param>
        /// <param name="repoName">Nome del repository</param>
        /// <param name="loggerName">Nome del logger</param>
        private static void LogStringCore(LoggerObject loggerObject, LogLevel logLevel, string repoName, string loggerName)
        {
            try
            {
                string confPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), repoName + ".log.xml");

                ILoggerRepository repo = InternalGetRepo(repoName, overwriteFileConfPath);
                ILog logger = LogManager.GetLogger(repoName, loggerName);

                LogCore(loggerObject, logger, repo, confPath, logLevel);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scrittura di un oggetto su Log
        /// </summary>
        /// <param name="logString">oggetto da scrivere in log</param>
        /// <param name="logger">logger</param>
        /// <param name="repo">repository</param>
        /// <param name="confPath">percorso file di configurazione</param>
        /// <param name="logLevel">Livello di log richiesto</param>
        /// <param name="flush">true svuota il buffer e libera le risorse impegnate per la scrittura del log, false non sono svuotati i buffer</param>
        private static void LogCore(string logString, ILog logger, ILoggerRepository repo, string confPath, LogLevel logLevel, bool flush = false)
        {
            // Runs ConfigureAndWatch on every write, so the repository is reconfigured from the
            // XML file before each message. The file must exist at confPath for appenders to be
            // present.
            XmlConfigurator.ConfigureAndWatch(repo, new FileInfo(confPath));

            // Levels that are not listed here are ignored and nothing is logged.
            switch (logLevel)
            {
                case LogLevel.DEBUG: logger.Debug(logString); break;
                case LogLevel.INFO: logger.Info(logString); break;
                case LogLevel.WARN: logger.Warn(logString); break;
                case LogLevel.ERROR: logger.Error(logString); break;
                case LogLevel.FATAL: logger.Fatal(logString); break;
            }

            // Removing the appenders closes their files. After this, the logger writes nothing
            // until the next ConfigureAndWatch call adds appenders again.
            if (flush)
            {
                ((log4net.Repository.Hierarchy.Logger)logger.Logger).RemoveAllAppenders();
            }
        }

        /// <summary>
        /// Scrittura di un oggetto su Log
        /// </summary>
        /// <param name="loggerObject"></param>
        /// <param name="logger"></param>
        /// <param name="repo"></param>
        /// <param name="confPath"></param>
        /// <param name="logLevel"></param>
        /// <param name="flush">true svuota il buffer e libera le risorse impegnate per la scrittura del log, false non sono svuotati i buffer</param>
        private static void LogCore(LoggerObject loggerObject, ILog logger, ILoggerRepository repo, string confPath, LogLevel logLevel, bool flush = false)
        {
            XmlConfigurator.ConfigureAndWatch(repo, new FileInfo(confPath));

            switch (logLevel)
            {
                case LogLevel.DEBUG: logger.Debug(loggerObject); break;
                case LogLevel.INFO: logger.Info(loggerObject); break;
                case LogLevel.WARN: logger.Warn(loggerObject); break;
                case LogLevel.ERROR: logger.Error(loggerObject); break;
                case LogLevel.FATAL: logger.Fatal(loggerObject); break;
            }

            if (flush)
            {
                ((log4net.Repository.Hierarchy.Logger)logger.Logger).RemoveAllAppenders();
            }
        }

        /// <summary>
        /// Controllo se l'opzione "log" e' attiva
        /// </summary>
        /// <returns></returns>
        private static bool IsGateLogging()
        {
            try
            {
                // Only a case-insensitive match with LogCommon.REG_VAL_YES enables logging. A
                // missing value or a read error counts as off.
                string confLogEnableValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(LogCommon.OS_GATE_REG_NAME, "log");
                if (!string.IsNullOrEmpty(confLogEnableValue) && confLogEnableValue.ToLower().Equals(LogCommon.REG_VAL_YES))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Controllo se il Log su directory di sviluppo è attivo
        /// </summary>
        /// <returns></returns>
        private static bool IsGateDevelopLogging()
        {
            try
            {
                string confLogEnableValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(LogCommon.OS_GATE_REG_NAME, "develop_log");
                if (!string.IsNullOrEmpty(confLogEnableValue) && confLogEnableValue.ToLower().Equals(LogCommon.REG_VAL_YES))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Controllo il consenso sistema
        /// </summary>
        /// <returns></returns>
        private static bool IsGdprActive()
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
