#region Namespaces
using System;
using System.IO;
using System.Collections.Generic;

using log4net;
using log4net.Appender;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Repository;
#endregion

namespace Elvetia.Log {

    #region summary
    /// <summary>
    /// A class that allows for generalized logging with a class-level abstraction.
    /// This class hides all the specialized configuration from the user and allows them to focus
    /// on logging messages.
    /// </summary>
    #endregion
    public class Logger {

        #region private static members
        private static string SerializeException(Exception e) {
            return SerializeException(e, string.Empty);
        }

        /// <summary>
        /// Builds text from the outermost exception inward. Each level appends its message and
        /// stack trace, and later levels are separated from the earlier text by a blank line.
        /// </summary>
        private static string SerializeException(Exception e, string exceptionMessage) {
            // A null exception yields an empty string. When reached through recursion, the text
            // accumulated so far comes back unchanged because the caller only recurses on a
            // non-null inner exception.
            if (e == null) { return string.Empty; }

            // Example: an outer "A" wrapping an inner "B" yields "A\n<trace A>\n\nB\n<trace B>". A
            // null StackTrace formats as empty.
            exceptionMessage = string.Format("{0}{1}{2}\n{3}",
             exceptionMessage,
                exceptionMessage == string.Empty ? string.Empty : "\n\n",
                e.Message,
                e.StackTrace
            );

            if (e.InnerException != null) {
                exceptionMessage = SerializeException(e.InnerException, exceptionMessage);
            }

            return exceptionMessage;
        }


        /// <summary>
        /// Caches live for the process lifetime and are never pruned. Every distinct source Type or
        /// file name adds one entry.
        /// </summary>
        private static Dictionary<Type, ILog> _classLoggers = new Dictionary<Type, ILog>();
        private static Dictionary<string, ILog> _fileLoggers = new Dictionary<string, ILog>();

        private static bool _logInitialized = false;
        private static object _lock = new object();

        #region private static ILog GetLogger(Type source)
        #region summary
        /// <summary>
        /// Gets the specific named logger based on the source class.
        /// </summary>
        /// <param name="source">Class passed in to log the action from</param>
        /// <returns>Logger mapped to the passed in class</returns>
        #endregion
        private static ILog GetLogger(Type source) {
            // The same check-then-add pattern as the file cache. The lock is what keeps Add from
            // throwing on a duplicate Type when several threads log from one class at the same
            // moment.
            lock (_lock) {
                if (_classLoggers.ContainsKey(source)) {
                    return _classLoggers[source];
                }

                ILog logger = LogManager.GetLogger(source);
                _classLoggers.Add(source, logger);

                return logger;
            }
        }
        #endregion

        #region private static ILog GetLogger(string fileName)
        #region Summary
        /// <summary>
        /// Gets a logger that writes to a specific file.
        /// </summary>
        /// <param name="fileName">File to write to</param>
        /// <returns>ILog instance to use</returns>
        #endregion
        private static ILog GetLogger(string fileName) {
            // The lock makes the lookup, creation and insert one atomic step. Without it, two
            // threads logging to the same new file could each build an appender on the same path
            // and then collide on Add with a duplicate key.
            lock (_lock) {

                // Each distinct fileName string gets exactly one appender for the life of the
                // process. Differently spelled paths to the same file are separate keys and
                // produce separate appenders on that one file.
                if (_fileLoggers.ContainsKey(fileName)) {
                    return _fileLoggers[fileName];
                }

                ILog fileLogger = GetFileLogger(fileName);

                _fileLoggers.Add(fileName, fileLogger);

                return fileLogger;
            }
        }
        #endregion

        #region private static ILog GetFileLogger(string fileName)
        #region Summary
        /// <summary>
        /// Creates a new named appender and logger that logs to a specific file.
        /// </summary>
        /// <param name="fileName">File to log outputted text to</param>
        /// <returns>ILog instance to use</returns>
        #endregion
        private static ILog GetFileLogger(string fileName) {
            // Names come straight from fileName. A "app.log" argument yields the logger
            // "app.logLogger", and the appender is named "app", the text before the first dot.
            string loggerName = fileName + "Logger";
            string appenderName = fileName + "Appender";

            // Rolls by size only. Once the live file exceeds 3000KB it is renamed to a numbered
            // backup, and at most 100 backups are kept. StaticLogFileName keeps the live file
            // under the exact given name. With a positive CountDirection, new backups get ever
            // higher numbers, so when the cap is hit the lowest-numbered, oldest backup is the one
            // removed.
            var appender = new RollingFileAppender() {
                Name = fileName.Split('.')[0],
                File = fileName,
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "3000KB",
                StaticLogFileName = true,
                CountDirection = 1
            };

            // The filter chain gives each file exclusive content. The match filter accepts only
            // events from the logger created below for this file, and the DenyAllFilter drops
            // everything else. Order matters: filters are checked in the sequence added, so adding
            // the deny filter first would reject every event.
            var myCustomFilter = new LoggerMatchFilter() {
                LoggerToMatch = loggerName,
                AcceptOnMatch = true
            };
            myCustomFilter.ActivateOptions();

            var denyAll = new DenyAllFilter();

            appender.AddFilter(myCustomFilter);
            appender.AddFilter(denyAll);

            var layout = new PatternLayout();
            layout.ConversionPattern = "%d [%t] %-5p %c [%x] - %m%n";
            layout.ActivateOptions();

            appender.Layout = layout;
            appender.ActivateOptions();

            // This wires the appender straight onto a logger in the default repository instead of
            // going through configuration. Marking the hierarchy configured and raising the change
            // event lets events flow even when no configuration file was ever loaded.
            var hierarchy = LogManager.GetRepository() as log4net.Repository.Hierarchy.Hierarchy;
            var myLogger = (log4net.Repository.Hierarchy.Logger)hierarchy.GetLogger(loggerName);
            // Level.All means this file receives every severity from Debug to Fatal, regardless of
            // any root-level threshold in the configuration.
            myLogger.Level = log4net.Core.Level.All;
            myLogger.AddAppender(appender);
            hierarchy.Configured = true;
            hierarchy.RaiseConfigurationChanged(EventArgs.Empty);

            // The logger name is the file name plus "Logger". If a class is ever named exactly
            // that, its class logger would be the same logger and would write to this file too.
            return LogManager.GetLogger(loggerName);
        }
        #endregion

        #endregion

        #region public static void Debug(object source, object message)
        #region summary
        /// <summary>
        /// Traces a debug message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Debug(object source, object message) {
            // source.GetType() uses the runtime type of the instance. Calls from a subclass
            // instance therefore go to the subclass's logger, and a null source throws
            // NullReferenceException.
            EnsureInitialized();
            Debug(source.GetType(), message);
        }
        #endregion

        #region public static void Debug(Type source, object message)
        #region summary
        /// <summary>
        /// Traces a debug message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Debug(Type source, object message) {
            EnsureInitialized();
            GetLogger(source).Debug(message);
        }
        #endregion

        #region public static void Debug(string fileName, object message)
        #region summary
        /// <summary>
        /// Traces a debug message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        #endregion
        public static void Debug(string fileName, object message) {
            // This works without initialization. A configuration file loaded later by a
            // class-based call may still add root appenders that also receive these events through
            // additivity.
            GetLogger(fileName).Debug(message);
        }
        #endregion

        #region public static void Info(object source, object message)
        #region summary
        /// <summary>
        /// Traces an info message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Info(object source, object message) {
            EnsureInitialized();
            Info(source.GetType(), message);
        }
        #endregion

        #region public static void Info(Type source, object message)
        #region summary
        /// <summary>
        /// Traces an info message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Info(Type source, object message) {
            EnsureInitialized();
            GetLogger(source).Info(message);
        }
        #endregion

        #region public static void Info(string fileName, object message)
        #region summary
        /// <summary>
        /// Traces an info message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        #endregion
        public static void Info(string fileName, object message) {
            GetLogger(fileName).Info(message);
        }
        #endregion

        #region public static void Warn(object source, object message)
        #region summary
        /// <summary>
        /// Traces a warn message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Warn(object source, object message) {
            EnsureInitialized();
            Warn(source.GetType(), message);
        }
        #endregion

        #region public static void Warn(Type source, object message)
        #region summary
        /// <summary>
        /// Traces a warn message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Warn(Type source, object message) {
            EnsureInitialized();
            GetLogger(source).Warn(message);
        }
        #endregion

        #region public static void Warn(string fileName, object message)
        #region summary
        /// <summary>
        /// Traces a warn message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        #endregion
        public static void Warn(string fileName, object message) {
            GetLogger(fileName).Warn(message);
        }
        #endregion

        #region public static void Error(object source, object message)
        #region summary
        /// <summary>
        /// Traces an error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Error(object source, object message) {
            EnsureInitialized();
            Error(source.GetType(), message);
        }
        #endregion

        #region public static void Error(Type source, object message)
        #region summary
        /// <summary>
        /// Traces an error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Error(Type source, object message) {
            EnsureInitialized();
            GetLogger(source).Error(message);
        }
        #endregion

        #region public static void Error(string fileName, object message)
        #region summary
        /// <summary>
        /// Traces an error message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        #endregion
        public static void Error(string fileName, object message) {
            GetLogger(fileName).Error(message);
        }
        #endregion

        #region public static void Fatal(object source, object message)
        #region summary
        /// <summary>
        /// Traces a fatal error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Fatal(object source, object message) {
            EnsureInitialized();
            Fatal(source.GetType(), message);
        }
        #endregion

        #region public static void Fatal(Type source, object message)
        #region summary
        /// <summary>
        /// Traces a fatal error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Fatal(Type source, object message) {
            EnsureInitialized();
            GetLogger(source).Fatal(message);
        }
        #endregion

        #region public static void Fatal(string fileName, object message)
        #region summary
        /// <summary>
        /// Traces a fatal error message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        #endregion
        public static void Fatal(string fileName, object message) {
            GetLogger(fileName).Fatal(message);
        }
        #endregion

        #region public static void Debug(object source, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces a debug message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Debug(object source, object message, Exception exception) {
            EnsureInitialized();
            Debug(source.GetType(), message, exception);
        }
        #endregion

        #region public static void Debug(Type source, object message)
        #region summary
        /// <summary>
        /// Traces a debug message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Debug(Type source, object message, Exception exception) {
            EnsureInitialized();
            GetLogger(source).Debug(message, exception);
        }
        #endregion

        #region public static void Debug(string fileName, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces a debug message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Debug(string fileName, object message, Exception exception) {
            GetLogger(fileName).Debug(message, exception);
        }
        #endregion

        #region public static void Info(object source, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces an info message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Info(object source, object message, Exception exception) {
            EnsureInitialized();
            Info(source.GetType(), message, exception);
        }
        #endregion

        #region public static void Info(Type source, object message)
        #region summary
        /// <summary>
        /// Traces an info message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Info(Type source, object message, Exception exception) {
            EnsureInitialized();
            GetLogger(source).Info(message, exception);
        }
        #endregion

        #region public static void Info(string fileName, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces an info message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Info(string fileName, object message, Exception exception) {
            GetLogger(fileName).Info(message, exception);
        }
        #endregion

        #region public static void Warn(object source, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces a warn message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Warn(object source, object message, Exception exception) {
            EnsureInitialized();
            Warn(source.GetType(), message, exception);
        }
        #endregion

        #region public static void Warn(Type source, object message)
        #region summary
        /// <summary>
        /// Traces a warn message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Warn(Type source, object message, Exception exception) {
            EnsureInitialized();
            GetLogger(source).Warn(message, exception);
        }
        #endregion

        #region public static void Warn(string fileName, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces a warn message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Warn(string fileName, object message, Exception exception) {
            GetLogger(fileName).Warn(message, exception);
        }
        #endregion

        #region public static void Error(object source, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces an error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Error(object source, object message, Exception exception) {
            EnsureInitialized();
            Error(source.GetType(), message, exception);
        }
        #endregion

        #region public static void Error(Type source, object message)
        #region summary
        /// <summary>
        /// Traces an error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Error(Type source, object message, Exception exception) {
            EnsureInitialized();
            GetLogger(source).Error(message, exception);
        }
        #endregion

        #region public static void Error(string fileName, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces an error message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Error(string fileName, object message, Exception exception) {
            GetLogger(fileName).Error(message, exception);
        }
        #endregion

        #region public static void Fatal(object source, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces a fatal error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        #endregion
        public static void Fatal(object source, object message, Exception exception) {
            EnsureInitialized();
            Fatal(source.GetType(), message, exception);
        }
        #endregion

        #region public static void Fatal(Type source, object message)
        #region summary
        /// <summary>
        /// Traces a fatal error message to the logger mapped to the source class
        /// </summary>
        /// <param name="source">The class invoking the action</param>
        /// <param name="message">Message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Fatal(Type source, object message, Exception exception) {
            EnsureInitialized();
            GetLogger(source).Fatal(message, exception);
        }
        #endregion

        #region public static void Fatal(string fileName, object message, Exception exception)
        #region summary
        /// <summary>
        /// Traces a fatal error message to a logger associated with a file path
        /// </summary>
        /// <param name="fileName">Path to the log file</param>
        /// <param name="message">The message to report</param>
        /// <param name="exception">The exception to report</param>
        #endregion
        public static void Fatal(string fileName, object message, Exception exception) {
            GetLogger(fileName).Fatal(message, exception);
        }
        #endregion

        #region public static void Initialize(string configFile)
        #region summary
        /// <summary>
        /// Explicitly initializes the logger using the specified configuration file.
        /// Optional; if the log stream is initialized before use it will attempt to use a default configuration file.
        /// </summary>
        /// <param name="configFile">Full path to the configuration file.</param>
        #endregion
        public static void Initialize(string configFile) {
            // Only the first call takes effect. Later calls, including ones naming a different
            // file, change nothing, because the flag is set even when the file does not exist.
            if (!_logInitialized) {
                // Relative names resolve against the application base directory. Path.Combine
                // returns configFile unchanged when it is already rooted.
                string fullFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFile);

                // A missing file is silently skipped. Class loggers then run with whatever
                // unconfigured defaults the repository has, and nothing retries later.
                if (File.Exists(fullFilePath)) {
                    // ConfigureAndWatch reloads the configuration whenever this file changes, so
                    // edits take effect without restarting.
                    log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(fullFilePath));
                }
            }

            // The flag is set and read outside any lock, so two threads starting together may both
            // pass the check before either sets it.
            _logInitialized = true;
        }
        #endregion

        #region private static readonly string defaultConfigFile = "log4net.xml";
        /// <summary>
        /// This default is only used when no explicit Initialize call happened first.
        /// </summary>
        private static readonly string defaultConfigFile = "log4net.xml";
        #endregion

        #region private static void EnsureInitialized()
        /// <summary>
        /// Called by every class-based entry point before logging. The file-name overloads do not
        /// call it, because they build their own appenders and do not rely on the configuration
        /// file.
        /// </summary>
        private static void EnsureInitialized() {
            if (!_logInitialized)
                Initialize(defaultConfigFile);
        }
        #endregion




    }
}
