using System;
using System.IO;
using DAO.Millewin;
using MilleBridge;
using Microsoft.Win32;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Attachments.Tests
{
    /// <summary>
    /// The host's settings as the parts read them, in a registry of this process only: the DSN of
    /// the database db/ creates, and the cloud address of the document-store stand-in.
    /// </summary>
    internal static class TestSettings
    {
        internal static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        internal const int CloudPort = 18451;

        static TestSettings()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "attachments_tests_" + Guid.NewGuid().ToString("N")));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=attachments_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\attachments_tests"))
            {
                dsn.SetValue("Servername", Db.HostName);
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", Db.DataBaseName);
                dsn.SetValue("Username", Db.UserName);
                dsn.SetValue("Password", Db.UserPassword);
            }
            var props = ManagerProxy.getInstance().PropertiesManager;
            props.setResourceForNation(string.Empty, "CLOUD_Endpoint", "127.0.0.1");
            props.setResourceForNation(string.Empty, "CLOUD_Port", CloudPort.ToString());
            props.setResourceForNation(string.Empty, "CLOUD_UseHttps", "false");
            props.setResourceForNation(string.Empty, "CLOUD_Enabled", "true");
            // The attachments' share (HKLM\SOFTWARE\Elvetia-Teltaza\OPZIONI ImgDir).
            ImgDir = Path.Combine(Path.GetTempPath(), "attachments_tests_img_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ImgDir);
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\OPZIONI"))
                key.SetValue("ImgDir", ImgDir);
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza"))
                key.SetValue("CLOUD_ATTACH_Enabled", "true");
        }

        internal static readonly string ImgDir;

        internal static void Init() { }

        /// <summary>A new doctor of the host database with the cloud option on.</summary>
        internal static string NewCloudUser()
        {
            Init();
            string user = "A" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            using (var db = new MilleDbStorage(Db))
            {
                db.SetUserOpzioni(user, "true", "cloudenabled");
                db.SaveBeans(new MilleBridge.DBModel.users { userid = user, nomeuser = "Mario", cognomeuser = "Rossi", ut_cf = "CF" + user });
                db.SetCredenzialiRRSNet(user, "svc" + user, "pwd");
            }
            return user;
        }
    }
}
