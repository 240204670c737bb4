#region Namespaces
using System.IO;

using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
#endregion

namespace Elvetia.Log {

    #region summary
    /// <summary>
    /// Registers named log4net repositories, each configured from its own XML file, so that callers
    /// can then take their loggers with log4net.LogManager.GetLogger(repositoryName, loggerName).
    /// </summary>
    #endregion
    public static class LoggerManager {

        private static readonly object _lock = new object();

        #region public static void AddToLogger(string repositoryName, FileInfo configFile)
        #region summary
        /// <summary>
        /// Creates the repository the first time its name is seen (log4net refuses a second one with
        /// the same name) and (re)configures it from the XML file, watching the file for changes.
        /// A missing file leaves the repository registered but without appenders.
        /// </summary>
        /// <param name="repositoryName">Name of the log4net repository</param>
        /// <param name="configFile">log4net XML configuration file</param>
        #endregion
        public static void AddToLogger(string repositoryName, FileInfo configFile) {
            lock (_lock) {
                XmlConfigurator.ConfigureAndWatch(GetRepository(repositoryName), configFile);
            }
        }
        #endregion

        #region public static void ChangeLoggerFileName(string repositoryName, string loggerName, string fileName)
        #region summary
        /// <summary>
        /// Points the file appenders of one logger of a repository at another file.
        /// </summary>
        /// <param name="repositoryName">Name of the log4net repository</param>
        /// <param name="loggerName">Logger whose file appenders are redirected</param>
        /// <param name="fileName">New file path</param>
        #endregion
        public static void ChangeLoggerFileName(string repositoryName, string loggerName, string fileName) {
            lock (_lock) {
                IAppenderAttachable logger = GetRepository(repositoryName).Exists(loggerName) as IAppenderAttachable;
                if (logger == null) { return; }

                foreach (IAppender appender in logger.Appenders) {
                    FileAppender fileAppender = appender as FileAppender;
                    if (fileAppender != null) {
                        fileAppender.File = fileName;
                        fileAppender.ActivateOptions();
                    }
                }
            }
        }
        #endregion

        private static ILoggerRepository GetRepository(string repositoryName) {
            foreach (ILoggerRepository repository in LogManager.GetAllRepositories()) {
                if (repository.Name == repositoryName) {
                    return repository;
                }
            }
            return LogManager.CreateRepository(repositoryName);
        }
    }
}
