using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Beans;
using Beans.Commons;
using DematServer;
using Elvetia.NORVATEC.Contract;
using Eu.Teltaza.MilleDemat.InvioDematServiceReference;
using Microsoft.Win32;
using Npgsql;
using Xunit;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Gate.Tests
{
    internal static class DataProviders
    {
        /// <summary>
        /// Reads the data providers of this assembly's .config (the queue's "Npgsql") before any SOAP
        /// call: under Mono the first SOAP call hands the configuration to System.Web, which no longer reads them.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Load()
        {
            System.Data.Common.DbProviderFactories.GetFactoryClasses();
        }
    }

    public class PushCancelTests
    {
        private static void Sql(string sql)
        {
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        // A cancellation pushed to the framework is queued, sent through the DEMAT gate, and the
        // client loads the region's gate file (DEMAT_EVRALIA.dll) that cancels the NRE at the
        // region's service; the queued row ends cancelled.
        [Fact]
        public void PushedCancellation_GoesThroughRegionalGate()
        {
            const string clean = "DELETE FROM app_queue WHERE prescription_id = 'GTC0001'; DELETE FROM users WHERE userid = 'P0A1B2C';" +
                "DELETE FROM pazienti WHERE codice = 'GTC0000000000000000001'; DELETE FROM nos_002 WHERE codice = 'GTC0000000000000000001'";
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string prefix = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            Sql(clean);
            try
            {
                Sql("INSERT INTO users (userid, nomeuser, cognomeuser, nomepass, ut_cf, tipo_utente, codice_regionale, ut_usl) VALUES ('P0A1B2C', 'MARIO', 'ROSSI', 'mario', 'RSSMRA70A01H501U', 'D', '160', '114');" +
                    "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale) VALUES ('GTC0000000000000000001', 'BIANCHI', 'LUCA', 'BNCLCU80A01L736X');" +
                    "INSERT INTO nos_002 (codice, pa_medi) VALUES ('GTC0000000000000000001', 'P0A1B2C')");
                using (RegistryKey versions = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\VERSIONI"))
                {
                    versions.SetValue("Setup_MW", "21.0");
                    versions.SetValue("Patch_MW", "3");
                }
                using (new DematStub(prefix))
                {
                    var gate = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_EVRALIA.dll"));
                    ((ApplicationSettingsBase)gate.GetType("Elvetia.NORVATEC.Gate.Properties.Settings").GetProperty("Default").GetValue(null))
                        ["DEMAT_EVRALIA_AnnullaDematServiceRefernce_demAnnullaPrescritto"] = prefix;
                    string nre = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                    {
                        cfMedico1 = "RSSMRA70A01H501U", codiceAss = "BNCLCU80A01L736X", codRegione = "190",
                        ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                    }).nre;
                    var backEnd = new BackEndConnectionsParams { HostName = "127.0.0.1", PortNumber = "5432", DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin" };
                    GlobalsNorvatec.BackEnd = backEnd;
                    GlobalsNorvatec.PluginPathDir = AppDomain.CurrentDomain.BaseDirectory;
                    var user = new User { IdMw = new IdMwUser("P0A1B2C"), CodiceFiscale = "RSSMRA70A01H501U", Username = "mario", Password = "pw1", CodiceRegione = "190" };
                    var engine = new NorvatecFrameworkBLEngine.NorvatecFrameworkBLEngine("key");
                    engine.Init("D", "mario", "pw1", backEnd, user, "DAO.dll");
                    var p = new Dictionary<string, QueueParameter>();
                    var values = new[]
                    {
                        "Progetto", "EVRALIA", "Progetto_filename", "DEMAT_EVRALIA.dll", "Progetto_assembly_name", "Elvetia.NORVATEC.Gate.DEMAT_EVRALIA",
                        "Regione", "190", "Servizio", "SAASPE", "ConcessoSsn", "true", "Nre", nre, "IdAssistitoMw", "GTC0000000000000000001",
                        "IdImpegnativaMw", "GTC0001", "IdFirmatarioPrescrizioneMw", "P0A1B2C", "IdIntestatarioMw", "P0A1B2C", "IdTitolareAssistitoMw", "P0A1B2C",
                        "EVRALIA_uid", "medico", "EVRALIA_pwd", "secret", "EVRALIA_pin", "1234",
                        "CertificatoDemat", Convert.ToBase64String(new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demat.cer")).Export(X509ContentType.Cert)),
                        "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<Publ_Impegnativa><Elenco_impegnative><IMPEGNATIVA><nre>" + nre + "</nre></IMPEGNATIVA></Elenco_impegnative></Publ_Impegnativa>")),
                    };
                    for (int i = 0; i < values.Length; i += 2)
                        p.AddParameter(values[i], values[i + 1]);

                    var summaries = engine.PrescriptionPushExt(p.EncodeParameters(), "PLACE_HOLDER_SAASPE", user.IdMw, "GTC0000000000000000001", "GTC0001", "", user.IdMw, "DEMAT", "2.0");

                    Assert.Equal("CANCELLATA CON SUCCESSO", Assert.Single(summaries).Descrizione);
                    // the sent prescription is unlocked again, so a later send is not skipped
                    Assert.Empty(engine.LockedPrescriptions);
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Elvetia-Teltaza\VERSIONI", false);
                Sql(clean);
            }
        }
    }
}
