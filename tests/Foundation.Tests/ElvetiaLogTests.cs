using System;
using System.IO;
using Elvetia.Log;
using Xunit;

namespace Foundation.Tests
{
    public class ElvetiaLogTests
    {
        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "elvlog_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string Read(string path)
        {
            if (!File.Exists(path)) return string.Empty;
            using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }

        static string Config(string dir, string logFile, string loggerName)
        {
            var cfg = Path.Combine(dir, "cfg.xml");
            File.WriteAllText(cfg,
                "<log4net><appender name=\"f\" type=\"log4net.Appender.FileAppender\">" +
                "<file value=\"" + logFile + "\" /><layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%-5p %c %m%n\" /></layout></appender>" +
                "<logger name=\"" + loggerName + "\"><level value=\"ALL\" /><appender-ref ref=\"f\" /></logger></log4net>");
            return cfg;
        }

        [Fact]
        public void FileLoggersWriteOnlyTheirOwnMessages()
        {
            var dir = NewDir();
            string a = Path.Combine(dir, "a.log"), b = Path.Combine(dir, "b.log");
            Logger.Info(a, "to-a");
            Logger.Error(b, "to-b", new InvalidOperationException("boom"));

            Assert.Contains("INFO", Read(a));
            Assert.Contains("to-a", Read(a));
            Assert.DoesNotContain("to-b", Read(a));
            Assert.Contains("to-b", Read(b));
            Assert.Contains("boom", Read(b));
        }

        [Fact]
        public void InitializeConfiguresTheClassLoggersFromTheXmlFile()
        {
            var dir = NewDir();
            var log = Path.Combine(dir, "class.log");
            Logger.Initialize(Config(dir, log, typeof(ElvetiaLogTests).FullName));
            Logger.Warn(this, "class-message");

            Assert.Contains("WARN  " + typeof(ElvetiaLogTests).FullName + " class-message", Read(log));
        }

        [Fact]
        public void AddToLoggerRegistersARepositoryThatWritesLoggerObjectsAsJson()
        {
            var dir = NewDir();
            var log = Path.Combine(dir, "repo.log");
            var repo = "ElvLogTest_" + Guid.NewGuid().ToString("N");
            LoggerManager.AddToLogger(repo, new FileInfo(Config(dir, log, "Lotti")));
            LoggerManager.AddToLogger(repo, new FileInfo(Config(dir, log, "Lotti")));

            log4net.LogManager.GetLogger(repo, "Lotti.Request").Info(new LoggerObject("<x a=\"1\"/>", "RSSMRA80A01H501U", "120"));

            Assert.Contains("{\"CodiceFiscaleMedico\":\"RSSMRA80A01H501U\",\"CodiceRegione\":\"120\",\"Message\":\"<x a=\\\"1\\\"/>\"}", Read(log));
        }

        [Fact]
        public void ChangeLoggerFileNameRedirectsTheLoggersFile()
        {
            var dir = NewDir();
            string first = Path.Combine(dir, "first.log"), second = Path.Combine(dir, "second.log");
            var repo = "ElvLogTest_" + Guid.NewGuid().ToString("N");
            LoggerManager.AddToLogger(repo, new FileInfo(Config(dir, first, "InvioSar")));

            LoggerManager.ChangeLoggerFileName(repo, "InvioSar", second);
            log4net.LogManager.GetLogger(repo, "InvioSar.Servizi").Info("after-change");

            Assert.DoesNotContain("after-change", Read(first));
            Assert.Contains("after-change", Read(second));
        }
    }
}
