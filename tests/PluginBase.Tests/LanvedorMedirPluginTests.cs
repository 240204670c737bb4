using System;
using System.IO;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using MilleBridge;
using MilleBridge.Queue;
using QueueConsumer;
using Xunit;

namespace PluginBase.Tests
{
    /// <summary>
    /// The Lanvedor MEDIR queue plug-in (217, on PluginBASE of 035) as QueueConsumer runs it: loaded from its
    /// Plugin_*.dll, given the database and a kiosk user, started, then a pass scheduled at once.
    /// </summary>
    public class LanvedorMedirPluginTests
    {
        [Fact]
        public void WithoutACardReaderADocumentRowStaysQueued()
        {
            var db = X1V1PluginTests.Db;
            ManagerProxy.getInstance().PropertiesManager.setResourceForRegion("mw_gate", "MEDIR_url", "200", "http://127.0.0.1:8141/medir/");
            var utente = new User { IdMw = new IdMwUser("P" + MilleBridgeUtility.getUid(6)), CodiceFiscale = "VRDLGU60B02F205X", Tipo = TipoUtente.InternoChiosco };
            Globals.User = new ACNUser(utente);
            var row = new QueueEntry
            {
                Id = Guid.NewGuid().ToString(), ProjectName = "LANVEDOR_DOC", Status = "N", UserIdMw = utente.IdMw, RecordType = "C",
                Data = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"/>", DataSend = string.Empty, DateIns = DateTime.Now, DateUpd = DateTime.Now,
            };
            using (var dao = new QueueConsumerDao(db))
                dao.Create(row);

            var services = new PluginServices();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin_Lanvedor_Medir.dll");
            services.AddPlugin(file);
            var plugin = services.AvailablePlugins.Find(file).Instance;
            plugin.Connection = db;
            plugin.User = Globals.User;
            plugin.Start();
            plugin.property_set("schedule_now", string.Empty);
            plugin.Stop();
            QueueEntry done;
            using (var dao = new QueueConsumerDao(db))
                done = dao.Get(row.Id);

            Assert.True("N" == done.Status && "C" == done.RecordType, done.Status + " " + done.RecordType + " " + done.Response);
        }
    }
}
