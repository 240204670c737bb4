using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Beans;
using Elvetia.SqlFilter.Criterion;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Utility;
using Xunit;
using TipoUtente = Eu.Teltaza.MilleCommons.Beans.TipoUtente;

namespace MilleBridge.Tests
{
    /// <summary>Runs against the database that db/ creates on the local PostgreSQL (as .ci/run does).</summary>
    public class MilleBridgeTests
    {
        internal static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        private readonly MilleDbStorage _storage = new MilleDbStorage(Db);
        private readonly string _medico = "M" + MilleBridgeUtility.getUid(6);

        private string AddPatient(string cf, DateTime? revoca = null)
        {
            var codice = MilleBridgeUtility.getUid(22);
            Assert.True(_storage.SaveBeans(new List<object>
            {
                new pazienti { codice = codice, cognome = "ROSSI", nome = "ANNA", codice_fiscale = cf, sesso = "F" },
                new nos_002 { codice = codice, pa_medi = _medico, pa_dscelta = new DateTime(2020, 1, 1), pa_drevoca = revoca },
            }));
            return codice;
        }

        [Fact]
        public void UserAdapter_ReadsUserWithHolders()
        {
            var collab = "C" + MilleBridgeUtility.getUid(6);
            Assert.True(_storage.SaveBeans(new List<object>
            {
                new users { userid = _medico, nomepass = "doc" + _medico, cognomeuser = "BIANCHI", ut_cf = "CF" + _medico, tipo_utente = "T" },
                new users { userid = collab, nomepass = "col" + collab, tipo_utente = "C" },
                new figure { ut_code = collab, fi_medi = _medico, fi_funz = "C" },
            }));
            using (var ua = new UserAdapter(Db))
            {
                var u = ua.GetUserFromCF("CF" + _medico);
                Assert.Equal(_medico, u.IdMw.IdStr);
                Assert.Equal(TipoUtente.Titolare, u.Tipo);
                Assert.Equal(new[] { _medico }, ua.GetTitolariACuiSonoAssociato(collab).Select(x => x.IdMw.IdStr));
                Assert.Contains(ua.GetList(TipoUtente.Titolare), x => x.IdMw.IdStr == _medico);
                Assert.Equal(collab, ua.GetUserFromUsername("col" + collab).IdMw.IdStr);
            }
        }

        [Fact]
        public void PazienteAdapter_ReadsPatientsInCareAndDeletesWithClinicalRows()
        {
            var inCare = AddPatient("RSSNNA80A41H501U");
            var revoked = AddPatient("RSSNNA80A41H501V", new DateTime(2021, 1, 1));
            Assert.True(_storage.SaveBeans(new cart_vaccini { rowid = MilleBridgeUtility.getUid6(), codice = inCare, lotto = "L1" }));

            var pa = new PazienteAdapter(Db);
            var p = pa.GetPatientFromCF(_medico, "RSSNNA80A41H501U");
            Assert.Equal(inCare, p.IdMw.IdStr);
            Assert.Equal(_medico, p.IDTitolare.IdStr);
            Assert.Equal(new[] { inCare }, pa.GetPatientFromIdUser(_medico, new DateTime(2022, 6, 1)).Select(x => x.Id));
            Assert.Equal(2, pa.GetPatientFromIdUser(_medico).Count);

            Assert.True(pa.DeletePatient(inCare, true));
            Assert.Null(pa.GetPatientFromId(inCare));
            Assert.Null(_storage.ScalarExecute("select lotto from cart_vaccini where codice = '" + inCare + "'"));
            Assert.NotNull(pa.GetPatientFromId(revoked));
        }

        [Fact]
        public void SearchPatient_FiltersByCriteriaAndLimits()
        {
            var a = AddPatient("AAA");
            var b = AddPatient("BBB");
            var byMedico = Restrictions.Eq("pa_medi", DbType.String, _medico);
            Assert.Equal(new[] { a, b }.OrderBy(x => x), _storage.SearchPatient(byMedico, -1).Select(x => x.codice));
            Assert.Single(_storage.SearchPatient(byMedico, 1));
            Assert.Equal(new[] { b }, _storage.SearchPatient(byMedico.And(Restrictions.Eq("codice_fiscale", DbType.String, "BBB")), -1).Select(x => x.codice));
        }

        [Fact]
        public void SaveBeans_IsAllOrNothing()
        {
            var codice = MilleBridgeUtility.getUid(22);
            Assert.False(_storage.SaveBeans(new List<object> { new pazienti { codice = codice }, new nos_002 { codice = null } }));
            Assert.Equal(23502, _storage.LastErrorCode);
            Assert.Empty(_storage.LoadPatientsInfoFromIdentifiers(new List<string> { codice }));
        }

        [Fact]
        public void UserOptions_AreSetUpdatedAndDecideCloud()
        {
            _storage.SetUserOpzioni(_medico, new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("cloudenabled", "True"), new KeyValuePair<string, string>("x", "1") });
            Assert.True(_storage.IsCloudEnabled(_medico, true));
            Assert.False(_storage.IsCloudEnabled(_medico, false));
            Assert.Equal(1, _storage.SetUserOpzioni_WithRes(_medico, "False", "cloudenabled"));
            Assert.False(_storage.IsCloudEnabled(_medico, true));
            Assert.Equal("1", _storage.GetGenericUserOpzioni(_medico, " opzione = 'x'").Single().valore);
        }
    
        [Fact]
        public void AccertamentoPrescrAdapter_ReadsAndDeletesWithStory()
        {
            var codice = AddPatient("CCC");
            var rowid = MilleBridgeUtility.getUid6();
            Assert.True(_storage.SaveBeans(new cart_accert { rowid = rowid, codice = codice, userid = _medico, ac_code = "90.27.1", ac_val = "12" }));
            IAccertamentoPrescrAdapter<Accertamento> adapter = new AccertamentoPrescrAdapter(Db);

            var acc = adapter.GetAccertamentoByID(rowid, codice);
            Assert.Equal("90.27.1", acc.CodiceAccertamento);
            Assert.Equal(_medico, acc.IdMedico.IdStr);

            Assert.Equal(1, adapter.Delete(new List<Accertamento> { acc }, new IdMwUser(_medico), true));
            Assert.Null(adapter.GetAccertamentoByID(rowid, codice));
            Assert.Equal("cart_accert", _storage.ScalarExecute("select tabella from delstory where riga_id = '" + rowid + "'"));
        }

        [Fact]
        public void SyncLock_HoldsUntilResetOrExpiry()
        {
            _storage.SyncMLInProgressSet(SyncLockType.Paziente, _medico, 5);
            Assert.True(_storage.SyncMLInProgressCheck(SyncLockType.Patient, _medico));
            Assert.False(_storage.SyncMLInProgressCheck(SyncLockType.User, _medico));
            _storage.SyncMLInProgressReset(SyncLockType.Patient, _medico);
            Assert.False(_storage.SyncMLInProgressCheck(SyncLockType.Patient, _medico));
            _storage.SyncMLInProgressSet(SyncLockType.User, _medico, 0);
            Assert.False(_storage.SyncMLInProgressCheck(SyncLockType.User, _medico));
        }

        [Fact]
        public void RrsCredentials_LongerThanOneOptionAreSplitAndJoined()
        {
            var password = new string('p', 70);
            _storage.SetCredenzialiRRSNet(_medico, "mario", password);
            Assert.Equal(60, _storage.GetGenericUserOpzioni(_medico, "opzione = 'PSSP_RRS_9'").Single().valore.Length);
            string user = null, pwd = null;
            Assert.True(_storage.GetCredenzialiRRSNet(_medico, ref user, ref pwd));
            Assert.Equal("mario", user);
            Assert.Equal(password, pwd);
        }

        [Fact]
        public void RrsCredentials_AreStoredWithTheEncryptedPasswordTheUserCarries()
        {
            // The host's form: "user|encrypted password", which NewSync decrypts from the user and SyncMLProcessor reads plain.
            _storage.SaveBeans(new users { userid = _medico, tipo_utente = "T" });
            _storage.SetCredenzialiRRSNet(_medico, "mario", "segreta");
            Assert.Equal("mario|" + Deda32W0.rrs_pwd_crypt("segreta"), _storage.GetCredenzialiRRSNet(_medico));
            using (var ua = new UserAdapter(Db))
                Assert.Equal("segreta", Deda32W0.rrs_pwd_decrypt(ua.GetUserFromId(_medico).RrsnetPassword));
        }
    
        [Fact]
        public void AllegatiAdapter_LinksPagesToTheirElementAndMovesThem()
        {
            var codice = AddPatient("DDD");
            var element = MilleBridgeUtility.getUid6();
            var page1 = MilleBridgeUtility.getUid6();
            IAllegatiAdapter<Allegato> adapter = new AllegatiAdapter(Db);
            Assert.True(adapter.Store(new List<Allegato>
            {
                new Allegato { IdPazienteMw = new IdMwPatient(codice), Id = element, Riferimento = "cart_certif", Pagina = 0, Tipo = TipoAllegato.PDF, FullPathName = "/a/p0.pdf" },
                new Allegato { IdPazienteMw = new IdMwPatient(codice), Id = page1, Riferimento = "cart_certif", Pagina = 1, Annotazione = element },
            }, true));
            Assert.Equal(new[] { element, page1 }, adapter.GetAllegatiByIdCertificato(codice, element).Select(a => a.Id));
            Assert.Equal("p0.pdf", adapter.GetAllegatoByID(codice, element, 0, TipoAllegato.PDF).NomeFile);

            var moved = MilleBridgeUtility.getUid6();
            Assert.True(adapter.UpdateAllegato(adapter.GetAllegatoByID(codice, page1), moved, "cart_immagini", 0, " ", _medico, true));
            Assert.Single(adapter.GetAllegatiByIdCertificato(codice, element));
            Assert.NotEmpty(adapter.CheckRowid(codice, moved));
            Assert.Equal("cart_immagini", _storage.ScalarExecute("select tabella from delstory where riga_id = '" + page1 + "'"));
        }

        [Fact]
        public void CapManager_FillsAndLooksUpPostalCodes()
        {
            using (var caps = new CapManager(Db))
            {
                var comune = "C" + MilleBridgeUtility.getUid(8);
                var id = Math.Abs(comune.GetHashCode());
                caps.Create(new List<Cap> { new Cap(id, "00100", comune, "RM"), new Cap(id + 1, "00010", comune, "RM") });
                Assert.False(caps.CapListIsEmpty());
                Assert.Equal(new[] { "00010", "00100" }, caps.GetCapList(comune).Select(c => c.Id));
            }
        }
    }
}
