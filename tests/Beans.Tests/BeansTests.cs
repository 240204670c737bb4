using System.Collections.Generic;
using Beans;
using Beans.Commons;
using Beans.ConfigManager;
using Beans.Schede;
using Eu.Teltaza.MilleCommons.Beans;
using Xunit;

namespace Beans.Tests
{
    public class BeansTests
    {
        // Job 1: a host id given in plain text gets its hex form and back.
        [Fact]
        public void IdMwUser_KeepsPlainAndHexForms()
        {
            var fromPlain = new IdMwUser("ABC1234");
            Assert.Equal("41424331323334", fromPlain.IdEsa);
            Assert.Equal("ABC1234", new IdMwUser("41424331323334").IdStr);
            Assert.Null(IdMwUser.GetIdMw("ERRORE"));
        }

        // Job 1: the demat credentials fall back to the stored id when none is given.
        [Fact]
        public void GetCredenzialiDemat_FallsBackToStoredValues()
        {
            var c = new Credenziali { IdCredenziali = "7", CodiceFiscaleIntestatario = "CF1", Username = "u" };
            Credentials d = c.GetCredenzialiDemat(null, "CF2");
            Assert.Equal("7", d.IdCredenziali);
            Assert.Equal("CF2", d.CodiceFiscaleIntestatario);
            Assert.Equal("u", d.Username);
        }

        // Job 2: the host program's export gives patients whose sex reads back as "M".
        [Fact]
        public void ToPazienteMW_ReadsSexTheWayPazienteWritesIt()
        {
            string xml = "<Cartella_Completa><Elenco_pazienti><PAZIENTE io_id_paziente=\"1\"><PERSONA>"
                + "<cognome>ROSSI</cognome><sesso>M</sesso></PERSONA></PAZIENTE>"
                + "<PAZIENTE io_id_paziente=\"2\"><PERSONA><sesso>F</sesso></PERSONA></PAZIENTE></Elenco_pazienti></Cartella_Completa>";
            List<PazienteMW> pazienti = MWConvert.ToPazienteMW(xml);
            Assert.Equal("ROSSI", pazienti[0].Cognome);
            Assert.Equal(Sesso.M, pazienti[0].Sesso);
            Assert.Equal(Sesso.F, pazienti[1].Sesso);
            var p = new Paziente { Sesso = pazienti[0].Sesso };
            Assert.Equal("M", p.ValueFromKey("sesso"));
        }

        // Job 2: an exemption of the export keeps its release and its expiry date apart.
        [Fact]
        public void ToPazienteMW_KeepsExemptionReleaseAndExpiryDates()
        {
            string xml = "<Cartella_Completa><Elenco_pazienti><PAZIENTE io_id_paziente=\"1\"><PERSONA><cognome>ROSSI</cognome></PERSONA></PAZIENTE></Elenco_pazienti>"
                + "<Elenco_esenzioni><ESENZIONE io_id_paziente=\"1\"><CODICE_ESENZIONE codice=\"048\" tipo_codice=\"P\"/>"
                + "<data_rilascio>2020-01-15</data_rilascio><data_scadenza>2025-01-15</data_scadenza></ESENZIONE></Elenco_esenzioni></Cartella_Completa>";
            Esenzione esenzione = Assert.Single(MWConvert.ToPazienteMW(xml)[0].Esenzioni);
            Assert.Equal(new System.DateTime(2020, 1, 15), esenzione.DataRilascio);
            Assert.Equal(new System.DateTime(2025, 1, 15), esenzione.DataScadenza);
        }

        // Job 3: the NRBE of a queued prescription lives in its extended data.
        [Fact]
        public void QueueRow_KeepsNrbeInDataExt()
        {
            var row = new QueueRow { DataExt = "<parameters><parameter name=\"ProgettoPerInvioSecondarioSAR\">A|B</parameter></parameters>" };
            row.Nrbe = "123";
            Assert.Equal("123", row.Nrbe);
            Assert.Equal(new List<string> { "A", "B" }, row.SecondaryProjects);
            Assert.Contains("name=\"Nrbe\"", row.DataExt);
        }

        // Job 4: a diabetes form goes to XML and back.
        [Fact]
        public void SchedaDiabetologica_RoundTrips()
        {
            var s = new SchedaDiabetologica { Fumo = SchedaDiabetologica_Fumo.SI, TipoDiDiabete = SchedaDiabetologica_TipoDiabete.TIPO_2 };
            SchedaDiabetologica back = SchedeUtils.Deserialize(SchedeUtils.Serialize(s));
            Assert.Equal(SchedaDiabetologica_Fumo.SI, back.Fumo);
            Assert.Equal(SchedaDiabetologica_TipoDiabete.TIPO_2, back.TipoDiDiabete);
        }

        // Job 5: the configuration of users, figures and printers.
        [Fact]
        public void Configurazione_ReadsUsersFiguresAndPrinters()
        {
            string xml = "<Configurazione><Intestazione><data>05/03/2021 14:07:00</data></Intestazione>"
                + "<Elenco_utenti><UTENTE><userid>ABC1234</userid><nomepass>p</nomepass><nome>N</nome><cognome>C</cognome><tipo_utente>X</tipo_utente><codice_fiscale>CF</codice_fiscale></UTENTE></Elenco_utenti>"
                + "<Elenco_figure><FIGURE><ut_code>ABC1234</ut_code><fi_medi>DEF5678</fi_medi><fi_funz>S</fi_funz></FIGURE></Elenco_figure>"
                + "<Elenco_stampanti><default>P1</default><STAMPANTE><nome>P1</nome><formato_interno_ML>a</formato_interno_ML><formato_interno_MT>b</formato_interno_MT>"
                + "<modulo_continuo>s</modulo_continuo><modulo_corto></modulo_corto><modulo_nopapersize>0</modulo_nopapersize><stampa_noclip>t</stampa_noclip><stampa_nome_basso>n</stampa_nome_basso></STAMPANTE></Elenco_stampanti></Configurazione>";
            Configurazione conf = Configurazione.Deserialize(xml);
            Assert.Equal(new System.DateTime(2021, 3, 5, 14, 7, 0), conf.Data);
            Assert.Equal("41424331323334", conf.Utenti[0].UserIdMw.IdEsa);
            Assert.Equal("DEF5678", conf.Figure[0].FiMedi.IdStr);
            Assert.True(conf.Stampanti.Stampanti[0].ModuloContinuo);
            Assert.False(conf.Stampanti.Stampanti[0].ModuloCorto);
            Assert.Equal("P1", conf.Stampanti.Properties["default"]);
        }

        // Job 6: the codes of the user roles and regions.
        [Fact]
        public void Utils_ConvertsRoleAndRegionCodes()
        {
            Assert.Equal("X", Utils.TipoUtenteToString(TipoUtente.MMG));
            Assert.Equal(TipoUtente.Titolare, Utils.StringToTipoUtente("T"));
            Assert.Equal(TipoUtente.Infermiere, Utils.StringToTipoUtente(Utils.TipoUtenteToString(TipoUtente.Infermiere)));
            Assert.Equal(TipoUtente.Sconosciuto, Utils.StringToTipoUtente(null));
            Assert.Equal("IZ", PrefissiRegione.GetPrefissoRegione(Regione.ABRUZZO));
        }

        [Fact]
        public void PrescriptionStatus_DecodeGivesTheUserText()
        {
            Assert.Equal("Prescrizione cancellata", PrescriptionStatus.DELETED.Decode());
            Assert.Equal("Operazione fallita", PrescriptionStatus.E.Decode());
            Assert.Equal(string.Empty, PrescriptionStatus.SENDING.Decode());
        }

        [Fact]
        public void QueueParameters_DecodeEncodeAndMissingValues()
        {
            var p = "<parameters><parameter name=\"a\">1</parameter><parameter name=\"a\">2</parameter></parameters>".DecodeParameters();
            Assert.Equal("1", p.GetParameter("a"));
            Assert.Equal(string.Empty, p.GetParameter("b"));
            Assert.Empty("<parameters>".DecodeParameters());
            p.AddParameter("a", "3").AddParameter("b", "4");
            var back = QueueParameterExtensionMethods.DecodeParameters(p.EncodeParameters());
            Assert.Equal("3", back.GetParameter("a"));
            Assert.Equal("4", back.GetParameter("b"));
        }

        [Fact]
        public void GenericGetParameter_GivesNullWhenMissing()
        {
            var d = new Dictionary<string, string> { { "k", "v" } };
            Assert.Equal("v", Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.GetParameter(d, "k"));
            Assert.Null(Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.GetParameter(d, "x"));
        }
    }
}
