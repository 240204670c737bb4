// Stand-in for the third-party It.Eim.Logging library (EIM logging) used by the X1V1 gateway SDK
// (198/140 EimLogManager). No registry serves it. Only the called members: a static configuration
// and WriteTecnical, which appends the technical message to logs/It.Eim.Logging.log beside the program
// when its level reaches the file threshold. Database, mail and event-log targets are not written.
using System;
using System.IO;

namespace It.Eim.Logging
{
    public enum LoggingLevel
    {
        Trace = 10,
        Info = 20,
        Warn = 30,
        Error = 40,
        Fatal = 50,
        Off = 60
    }

    public class LoggingConfiguration
    {
        public LoggingLevel FileTargetLoggingLevelTecnical = LoggingLevel.Off;
        public LoggingLevel DbTargetLoggingLevelTecnical = LoggingLevel.Off;
        public LoggingLevel FileTargetLoggingLevelClinical = LoggingLevel.Off;
        public LoggingLevel DbTargetLoggingLevelClinical = LoggingLevel.Off;
        public LoggingLevel MailTargetLoggingLevel = LoggingLevel.Off;
        public LoggingLevel EventLogTargetLoggingLevel = LoggingLevel.Off;
        public string ConnectionString;
    }

    public static class Logging
    {
        public static LoggingConfiguration Configuration { get; } = new LoggingConfiguration();

        private static readonly object sync = new object();

        public static void WriteTecnical(Enum level, string message, string category, string parent, string owner, params string[] parameters)
        {
            int lev = Convert.ToInt32(level);
            LoggingLevel threshold = Configuration.FileTargetLoggingLevelTecnical;
            if (threshold == LoggingLevel.Off || lev < (int)threshold)
                return;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}", DateTime.Now, level, category, parent, owner,
                string.Join("|", parameters ?? new string[0]), message);
            lock (sync)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "It.Eim.Logging.log"), line + Environment.NewLine);
            }
        }
    }
}

namespace It.Eim.Logging.Business
{
    // The gateway files import this namespace; no member of it is called.
    internal static class NamespaceHolder { }
}
