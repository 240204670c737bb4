using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Utility.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TheHostDatabaseConnectionStringIsBuiltFromItsDsnSettings()
        {
            // The same Connectstring as the MWCheck tests write, so parallel runs agree.
            using (var db = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                db.SetValue("Connectstring", "DSN=mille_mwcheck;UID=user");
            Assert.Equal("mille_mwcheck", GenericUtils.MilleDbCnnString());

            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\mille_utiltest"))
            {
                dsn.SetValue("Servername", "localhost");
                dsn.SetValue("Port", "5433");
                dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "mw");
                dsn.SetValue("Password", "pw");
            }
            var p = GenericUtils.GetParamsFromMillePs_dsn("mille_utiltest");
            p.TimeOut = 30;
            Assert.Equal("Server=127.0.0.1;Port=5433;Database=millewin;User Id=mw;Password=pw;Timeout=30;Command Timeout=30", p.ConnectionString());
        }

        [Fact]
        public void AnUnknownDsnGivesNoSettings()
        {
            Assert.Null(GenericUtils.GetParamsFromMillePs_dsn("no_such_dsn_" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void RegistryValuesRoundTripThroughTools()
        {
            string key = Tools.RegistryElvetiaKey() + "utiltest";
            Tools.RegistrySet(Tools.HKLM(), key, "UserId", "42");
            Assert.Equal("42", Tools.RegistryGet(Tools.HKLM(), key, "UserId"));
            Assert.Equal(string.Empty, Tools.RegistryGet(Tools.HKLM(), key, "missing"));
            Assert.True(Tools.RegistryKeyExists(Tools.HKLM(), key));
        }

        [Fact]
        public void GetAppPathGivesTheFirstExistingFolderOfTheHostProgramPath()
        {
            string dir = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
            using (var k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\MILLEWIN.EXE"))
            {
                object old = k.GetValue("Path");
                try
                {
                    k.SetValue("Path", dir + ";/no/such/dir");
                    Assert.Equal(dir, RegistryUtility.GetAppPath());
                    k.SetValue("Path", "/no/such/dir");
                    Assert.Null(RegistryUtility.GetAppPath());
                }
                finally
                {
                    if (old != null) k.SetValue("Path", old); else k.DeleteValue("Path", false);
                }
            }
        }
    }
}
