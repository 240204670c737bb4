using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Certificates.Tests
{
    public class AcnComTests
    {
        [Fact]
        public void ExpiryCheckRefusesAWrongHostLogin()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "certificates_tests_" + Guid.NewGuid().ToString("N")));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=certificates_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\certificates_tests"))
                foreach (var (name, value) in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", "millewin"), ("Username", "millewin"), ("Password", "millewin") })
                    dsn.SetValue(name, value);

            var ex = Assert.Throws<Exception>(() => new App.Credentials.ACNCom().VerificaGiorniScadenzaCredenziali("nessuno190", "pwd"));
            Assert.Equal("Nome utente o password non validi", ex.Message);
        }
    }
}
