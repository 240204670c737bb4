using Newtonsoft.Json.Linq;
using Xunit;

namespace Foundation.Tests
{
    public class RalbeVelTests
    {
        static JObject Run(string id, string json, string apiKey = "")
        {
            global::RalbeVel.IRalbeVel com = new global::RalbeVel.RalbeVel();
            return JObject.Parse(com.ExecuteAlgorithm(id, json, apiKey));
        }

        const string Amiodarone = "{\"code_atc\":\"C01BD01\",\"codice_regione\":\"010\",\"lk_array_valori_aggiuntivi\":";

        [Fact]
        public void Score_CkdEpi()
        {
            var r = Run("gfr_secondo_ckd_epi", "{\"accertamento.risultato.creatinina\":\"0,9\",\"eta_in_anni\":\"50\",\"sesso\":\"M\",\"creatinina_unita_misura\":\"mg/dl\"}");
            Assert.True((bool)r["applicabile"]);
            Assert.Equal(104.0, (double)r["risultato_numerico"]);
        }

        [Fact]
        public void Appropriatezza_FirstRoundRequestsTsh()
        {
            var r = Run("appropriatezza_prescrittiva", Amiodarone + "\"\"}");
            Assert.Equal(0, (int)r["valore_esecuzione"]);
            Assert.Equal("tsh|tsh_reflex", (string)r["lk_array_richieste"]["lk_array_richieste"][0]["richiesta_id_lunga"]);
        }

        [Fact]
        public void Appropriatezza_TshNotValidWarns()
        {
            var r = Run("appropriatezza_prescrittiva", Amiodarone + "[{\"tipo_richiesta\":\"UA\",\"richiesta_id_lunga\":\"tsh|tsh_reflex\",\"richiesta_accertamento_giorni\":\"180\",\"dettaglio_tipo_richiesta\":\"valido\",\"richiesta_accertamento_solo_con_risultato\":\"false\",\"valore_aggiuntivo_ua_valido\":\"false\"}]}");
            Assert.Equal(1, (int)r["valore_esecuzione"]);
            Assert.Equal(2, (int)r["livello_gravita_messaggio"]);
            Assert.Contains("TSH", (string)r["messaggio_ritorno"]);
        }

        [Fact]
        public void Appropriatezza_Region080AnswerByCatalogueCodeWarns()
        {
            var r = Run("appropriatezza_prescrittiva", "{\"code_atc\":\"C01BD01\",\"codice_regione\":\"080\",\"lk_array_valori_aggiuntivi\":[{\"tipo_richiesta\":\"UA\",\"richiesta_codice_catalogo\":\"4494.154\",\"richiesta_accertamento_giorni\":\"180\",\"dettaglio_tipo_richiesta\":\"valido\",\"richiesta_accertamento_solo_con_risultato\":\"false\",\"valore_aggiuntivo_ua_valido\":\"false\"}]}");
            Assert.Equal(1, (int)r["valore_esecuzione"]);
            Assert.Contains("TSH", (string)r["messaggio_ritorno"]);
        }

        [Fact]
        public void Gfr_CreatinineNotInMgDl_NotApplicable()
        {
            Assert.False((bool)Run("gfr_secondo_ckd_epi_over70", "{\"accertamento.risultato.creatinina\":\"1\",\"eta_in_anni\":\"80\",\"sesso\":\"M\",\"creatinina_unita_misura\":\"umol/l\"}")["applicabile"]);
            Assert.False((bool)Run("gfr_secondo_mdrd", "{\"accertamento.risultato.creatinina\":\"1\",\"accertamento.risultato.cdc_race_and_ethnicity_code\":\"\",\"eta_in_anni\":\"60\",\"sesso\":\"M\",\"creatinina_unita_misura\":\"umol/l\"}")["applicabile"]);
        }

        [Fact]
        public void Bmi_AdultUnderweight()
        {
            var r = Run("bmi", "{\"peso_in_kg\":\"50\",\"altezza_in_cm\":\"175\",\"eta_in_anni\":\"40\",\"sesso\":\"M\"}");
            Assert.Equal("<<", (string)r["risultato_fuori_norma_dettaglio"]);
        }

        [Fact]
        public void Interazioni_ListsEveryPairWhenNoneGiven()
        {
            var r = Run("interazione_farmaci", "{\"lista_farmaci\":[{\"in_codifa\":\"1\",\"co_atc\":\"A\",\"in_attivo\":\"x\",\"desc\":\"a\"},{\"in_codifa\":\"2\",\"co_atc\":\"B\",\"in_attivo\":\"y\",\"desc\":\"b\"},{\"in_codifa\":\"3\",\"co_atc\":\"C\",\"in_attivo\":\"z\",\"desc\":\"c\"}],\"lista_interazioni\":[]}");
            Assert.Equal(0, (int)r["valore_esecuzione"]);
            Assert.Equal(3, ((JArray)r["vk_mancanti"]).Count);
        }

        [Fact]
        public void Allergie_AtcPrefixMatchAlerts()
        {
            var r = Run("alert_allergie_intolleranze", "{\"code_atc\":\"J01CA04\",\"sAttivo\":\"amoxicillina\",\"sCodifa\":\"1\",\"desc\":\"AMOXIL\",\"lista_intolleranze\":[{\"in_codifa\":\"9\",\"co_atc\":\"J01C\",\"in_attivo\":\"\",\"in_nota\":\"orticaria\"}]}");
            Assert.True((bool)r["found"]);
            Assert.Contains("orticaria", (string)r["messaggioAnalitycs"]);
        }

        [Fact]
        public void UnknownIdWithoutAlertDll_NotFound()
        {
            Assert.False((bool)Run("non_esiste", "{}")["found"]);
        }

        [Fact]
        public void WrongApiKey_Refused()
        {
            global::RalbeVel.IRalbeVel com = new global::RalbeVel.RalbeVel();
            Assert.Equal("API key non corretto", com.ExecuteAlgorithm("bmi", "{}", "x"));
        }
    }
}
