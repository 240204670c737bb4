using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PridaLix.Prescription.Sender
{
    /// <summary>
    /// Logger semplice per tracciare l'esecuzione degli script
    /// Usato nei sender per evitare conflitti di dipendenze
    /// </summary>
    internal static class LoggerSist
    {
        /// <summary>
        /// Null when the log file could not be created; WriteLog then skips the file and writes
        /// only to the console.
        /// </summary>
        private static string _logFilePath;
        private static readonly object _lockObj;

        public static bool VerboseMode { get; set; } = false;

        /// <summary>
        /// Any failure here is swallowed, so logging never stops the process from starting; without
        /// a file, messages still go to stdout or stderr.
        /// </summary>
        static LoggerSist()
        {
            _lockObj = new object();
            try
            {
                // Directory per i log nella cartella temporanea
                string tempFolder = Path.Combine(Path.GetTempPath(), "PridaLix.Prescription.Sender");
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                // Nome file con timestamp e PID per unicità
                string fileName = $"sender_{DateTime.Now:yyyyMMdd_HHmmss}_{Process.GetCurrentProcess().Id}.log";
                _logFilePath = Path.Combine(tempFolder, fileName);

                // Scrittura iniziale
                File.WriteAllText(_logFilePath, $"=== LOG AVVIATO: {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} ==={Environment.NewLine}", Encoding.UTF8);
            }
            catch
            {
                // Se non riesco a creare il log, proseguo comunque
                _logFilePath = null;
            }
        }

        /// <summary>
        /// Scrive un messaggio di ERRORE (sempre visibile)
        /// </summary>
        public static void Error(string message)
        {
            WriteLog($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] [ERROR] {message}");
        }

        /// <summary>
        /// Scrive un messaggio INFO (sempre visibile)
        /// </summary>
        public static void Info(string message)
        {
            WriteLog($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] [INFO] {message}");
        }

        /// <summary>
        /// Scrive un messaggio DEBUG (solo in verbose mode)
        /// </summary>
        public static void Debug(string message)
        {
            if (VerboseMode)
            {
                WriteLog($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] [DEBUG] {message}");
            }
        }

        /// <summary>
        /// Scrive un messaggio VERBOSE (solo in verbose mode, per ogni step)
        /// </summary>
        public static void Verbose(string message)
        {
            if (VerboseMode)
            {
                WriteLog($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] [VERBOSE] {message}");
            }
        }

        /// <summary>
        /// Output goes to stderr unless verbose, so stdout carries only the JSON result the caller
        /// parses. In verbose mode the log lines are mixed into stdout before the result.
        /// </summary>
        private static void WriteLog(string message)
        {
            // Scrive su file (sempre)
            if (!string.IsNullOrEmpty(_logFilePath))
            {
                // The lock only orders writers inside this process; another process never shares
                // this file, because the name carries its PID.
                lock (_lockObj)
                {
                    try
                    {
                        File.AppendAllText(_logFilePath, message + Environment.NewLine, Encoding.UTF8);
                    }
                    catch
                    {
                        // Ignora errori di scrittura file
                    }
                }
            }

            // In verbose mode scrive anche su console
            if (VerboseMode)
            {
                Console.WriteLine(message);
            }
            else
            {
                // In normal mode scrive su stderr
                Console.Error.WriteLine(message);
            }
        }

        /// <summary>
        /// Ottiene il percorso del file di log corrente
        /// </summary>
        public static string GetLogFilePath()
        {
            return _logFilePath;
        }
    }
}
