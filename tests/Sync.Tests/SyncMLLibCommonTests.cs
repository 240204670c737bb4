using System;
using System.Collections.Generic;
using MilleBridge;
using MilleBridge.DBModel;
using SyncMLContract;
using SyncMLLibCommon;
using Utility;
using Xunit;

namespace Sync.Tests
{
    /// <summary>Runs against the database that db/ creates on the local PostgreSQL (as .ci/run does).</summary>
    public class SyncMLLibCommonTests
    {
        internal static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        [Fact]
        public void SyncEngine_PatientStreamGetThenPut_AndTokens()
        {
            string codice = MilleBridgeUtility.getUid(22);
            using (var engine = new SyncEngine(Db))
            {
                Assert.True(engine.DbStorege.SaveBeans(new List<object>
                {
                    new pazienti { codice = codice, cognome = "VERDI", nome = "LUCA", codice_fiscale = "VRDLCU80A01H501X", sesso = "M" },
                    new nos_002 { codice = codice, pa_medi = "MEDSYNC" },
                }));
                string stream = engine.PatientDo(SyncMethod.GET, codice, new DateTime(1900, 1, 1), DateTime.Now, null, false);
                Assert.Contains("VERDI", stream.UncompressedString());

                engine.DbStorege.SqlExecute("UPDATE pazienti SET cognome = 'CHANGED' WHERE codice = '" + codice + "'");
                Assert.Equal("2", engine.PatientDo(SyncMethod.PUT, codice, DateTime.Now, DateTime.Now, stream, false));
                Assert.Equal("VERDI", engine.PatientInfoGetFromCodice(codice).cognome);

                var token = new gettoni { gettone_id = codice, origine = "C", tipo = TipoGettone.Paziente.ToString(), time_rilascio = new DateTime(2024, 5, 1) };
                Assert.True(engine.tokens_set(token));
                Assert.Equal(token.time_rilascio, engine.DetectLastSync(new List<gettoni> { token }, codice, "C", TipoGettone.Paziente).time_rilascio);
                Assert.Null(engine.DetectLastSync(new List<gettoni> { new gettoni { gettone_id = "other" } }, codice, "C", TipoGettone.Paziente));
            }
        }

        [Fact]
        public void AccorpaPazienti_MovesSlaveRowsToMasterAndRecordsTheMerge()
        {
            string master = MilleBridgeUtility.getUid(22), slave = MilleBridgeUtility.getUid(22);
            string fiscalCode = "NRENNA" + master.Substring(0, 10); // one pair of this run only
            using (var storage = new MilleDbStorage(Db))
            {
                Assert.True(storage.SaveBeans(new List<object>
                {
                    new pazienti { codice = master, cognome = "NERI", codice_fiscale = fiscalCode },
                    new pazienti { codice = slave, cognome = "NERI", codice_fiscale = fiscalCode, userid = "MEDSYNC" },
                    new nos_002 { codice = slave, pa_medi = "MEDSYNC" },
                    new paz_opzioni { codice = slave, opzione = "merge_probe", valore = "1" },
                }));
                string other = null;
                Assert.True(storage.cerca_paziente_duplicati(new Beans.IdMwPatient(slave).IdEsa, "user", null, ref other));
                Assert.Equal(master, other);

                Assert.True(storage.AccorpaPazienti(new Beans.IdMwPatient(master).IdEsa, new Beans.IdMwPatient(slave).IdEsa, DateTime.Now, null));
                Assert.Null(storage.LoadPatientInfoFromCodice(slave));
                Assert.Equal("1", storage.POPT_Get(master, "merge_probe"));
                Assert.Equal(master, storage.ScalarExecute("SELECT accorpato_su FROM delstory WHERE codice = '" + slave + "'"));
            }
        }
    }
}
