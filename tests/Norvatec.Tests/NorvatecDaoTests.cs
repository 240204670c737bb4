using System;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Dao;
using Elvetia.NORVATEC.Model;
using Newtonsoft.Json.Linq;
using Utility;
using Xunit;

namespace Norvatec.Tests
{
    // The host program database that .ci/run starts and loads from db/.
    public class NorvatecDaoTests
    {
        private static BackEndConnectionsParams BackEnd()
        {
            return new BackEndConnectionsParams { HostName = "127.0.0.1", PortNumber = "5432", DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin" };
        }

        private static QueueRow NewRow()
        {
            return new QueueRow
            {
                Id = Guid.NewGuid().ToString(),
                PatientId = "PZ" + Guid.NewGuid().ToString("N").Substring(0, 8),
                PrescriptionId = "1",
                SenderId = "11",
                ReceiverId = "12",
                Status = PrescriptionStatus.S,
                ProjectName = "DEMAT",
                DateUpd = DateTime.Now,
                TimeLast = DateTime.Now
            };
        }

        [Fact]
        public void QueueStore_PushesUpdatesAndFindsARowUnderTheNameTheGatesUse()
        {
            var model = NewRow();
            var row = new Beans.QueueRow { Id = model.Id, PatientId = model.PatientId, PrescriptionId = "1", SenderId = "11", ReceiverId = "12",
                Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.S, ProjectName = "DEMAT", DateUpd = DateTime.Now, TimeLast = DateTime.Now };
            using (var dao = new MilleBridge.Queue.AdoQueueDao(BackEnd().CloneToDbConnectionParams()))
            {
                dao.Push(row);
                row.Nre = "080A12345678901";
                row.Status = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.P;
                dao.Update(row);

                Assert.Equal("080A12345678901", dao.FindById(row.Id).Nre);
                Assert.Equal(Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.P, dao.GetPrescriptionStatus(row.Id));
            }
        }

        [Fact]
        public void QueueStore_AnUnknownRowCountsAsCancelled()
        {
            using (var dao = new MilleBridge.Queue.AdoQueueDao(BackEnd().CloneToDbConnectionParams()))
            {
                Assert.Null(dao.FindById(Guid.NewGuid().ToString()));
                Assert.Equal(Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus.D, dao.GetPrescriptionStatus(Guid.NewGuid().ToString()));
            }
        }

        [Fact]
        public void QueueStore_SavesARowWithoutReceiverAndDiscardsOldDematRows()
        {
            GlobalsNorvatec.BackEnd = BackEnd();
            var row = NewRow();
            row.ReceiverId = null;
            row.Status = PrescriptionStatus.P;
            row.DateUpd = new DateTime(1950, 1, 1);
            using (var dao = DaoFactory.getQueueDao())
            {
                dao.Push(row);
                Assert.NotNull(dao.FindById(row.Id));

                // Keeps everything after 1960, so only rows as old as this one go.
                dao.DiscardDematPrescriptions((DateTime.Now - new DateTime(1960, 1, 1)).Days);

                Assert.Null(dao.FindById(row.Id));
            }
        }

        [Fact]
        public void QueueStore_UpdatesTheNamedColumnsWithTheRowsValues()
        {
            GlobalsNorvatec.BackEnd = BackEnd();
            var row = NewRow();
            using (var dao = DaoFactory.getQueueDao())
            {
                dao.Push(row);
                row.Nre = "080A12345678901";
                dao.Update(row, new System.Collections.Generic.Dictionary<string, System.Data.DbType> { { "nre", System.Data.DbType.String } });

                Assert.Equal("080A12345678901", dao.FindById(row.Id).Nre);
            }
        }

        [Fact]
        public void DaoEngine_RoutesPushAndFindCalls()
        {
            GlobalsNorvatec.BackEnd = BackEnd();
            var row = NewRow();
            var engine = new norvatecDaoBLEngine();

            var push = new RGRegoleFuncProt { FuncName = "PushQ" };
            push.AddParamByRef(new JObject { { "queueRow", Newtonsoft.Json.JsonConvert.SerializeObject(row) } }.ToString().CompressedBase64String());
            engine.Route(push);

            var find = new RGRegoleFuncProt { FuncName = "FindByIdS" };
            find.AddParamByRef(new JObject { { "id", row.Id } }.ToString());
            var reply = JObject.Parse(((string)engine.Route(find).RetValue).UncompressedString());
            var found = Newtonsoft.Json.JsonConvert.DeserializeObject<QueueRow>((string)reply["queueRow"]);

            Assert.Equal(row.PatientId, found.PatientId);
        }

        [Fact]
        public void DataManager_LoadsTheHostDataPluginByName()
        {
            GlobalsNorvatec.PluginPathDir = AppDomain.CurrentDomain.BaseDirectory;
            var user = new Beans.User { IdMw = new Beans.IdMwUser("1") };

            using (var manager = new Elvetia.NORVATEC.BusinessLogic.MillewinDataManager(user, "DAO.dll", BackEnd().CloneToDbConnectionParams()))
            {
                Assert.Equal("DAO.Millewin.Millewin", manager.Base.GetType().FullName);
                Assert.False(manager.Base.ConnectedMode);
            }
        }

        [Fact]
        public void DataManager_FindsTheHostDataPluginInItsFolder()
        {
            // The folder scan (dao*.dll) must find the host's DAO.dll on a case-sensitive file system.
            using (var manager = new Elvetia.NORVATEC.BusinessLogic.MillewinDataManager("", "", BackEnd().CloneToDbConnectionParams()))
                Assert.Equal("DAO.Millewin.Millewin", manager.Base.GetType().FullName);
        }

        [Fact]
        public void WorkstationConfig_ReadsUsersFiguresAndPrinters()
        {
            var cfg = Elvetia.NORVATEC.Dao.ConfigManager.Configurazione.Deserialize(
                "<Configurazione><Intestazione><data>13/12/2026 10:30:00</data></Intestazione>" +
                "<Elenco_utenti><UTENTE><userid>7</userid><nomepass>rossi</nomepass><nome>Mario</nome><cognome>Rossi</cognome><tipo_utente>T</tipo_utente><codice_fiscale>RSSMRA</codice_fiscale></UTENTE></Elenco_utenti>" +
                "<Elenco_figure><FIGURE><ut_code>7</ut_code><fi_medi>8</fi_medi><fi_funz>S</fi_funz></FIGURE></Elenco_figure>" +
                "<Elenco_stampanti><default>P1</default><STAMPANTE><nome>P1</nome><formato_interno_ML>A5</formato_interno_ML><formato_interno_MT>A4</formato_interno_MT>" +
                "<modulo_continuo>s</modulo_continuo><modulo_corto>0</modulo_corto><modulo_nopapersize>0</modulo_nopapersize><stampa_noclip>0</stampa_noclip><stampa_nome_basso>1</stampa_nome_basso></STAMPANTE></Elenco_stampanti></Configurazione>");

            Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), cfg.Data);
            Assert.Equal("Rossi", cfg.Utenti[0].Cognome);
            Assert.Equal("S", cfg.Figure[0].FiFunz);
            Assert.Equal("P1", cfg.Stampanti.Properties["default"]);
            Assert.True(cfg.Stampanti.Stampanti[0].ModuloContinuo);
            Assert.False(cfg.Stampanti.Stampanti[0].ModuloCorto);
        }
    }
}
