/*
 * Sends vaccination records to a remote REST vaccination service and reads back vaccine lots,
 * certificates, convocations and vaccination data, all through a COM-visible class. A caller
 * passes an XML vaccination message. Its hex-encoded codes are decoded and used to find the local
 * vaccine record, and the record's external id decides between an insert and an update call.
 * Inserts also write a summary of sent vaccinations into a JSON attachment of the patient. Every
 * remote call reads the service URI and API key from configuration, with fixed fallbacks, and
 * accepts an answer only when its body text contains "Success". The instance holds the database
 * parameters and a patient cache, and the static code maps are shared by all instances.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace Calsavio.BELVATO
{
    /// <summary>
    /// COM clients create this class through its ProgId. Because ClassInterfaceType.None is set,
    /// they see only the members of ICalsavioBELVATO, and the public methods outside that interface
    /// are reachable only from .NET code.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Calsavio.BELVATO")]
    [ComDefaultInterface(typeof(ICalsavioBELVATO))]
    [ClassInterface(ClassInterfaceType.None)]
    public class VaccinazioniBELVATO : ICalsavioBELVATO
    {
        // Da passare a MilleBridge
        private DBConnectionParams dbData;
        protected DelegateLogHelper logHelper;
        /// <summary>
        /// Maps the single-letter inoculation site code from the XML to the numeric code the
        /// service expects. The static constructor fills it. Indexing it with a null or unknown key
        /// throws, which aborts the send before any request is built.
        /// </summary>
        public static Dictionary<string, string> SitoDiInoculo;
        /// <summary>
        /// Maps the letter code for the administration route to the service's numeric code. Several
        /// letters share one number, so the mapping cannot be reversed. As with the site map, an
        /// unknown or null key throws.
        /// </summary>
        public static Dictionary<string, string> ViaDiSomministrazione;
        /// <summary>
        /// Cache of patients already resolved by fiscal code in GetPatientFromCf. It lives as long
        /// as the instance and is created empty in the constructor.
        /// </summary>
        private List<IPaziente> pazienti;

        /// <summary>
        /// Turns a string of hex pairs into text, one character per pair. The vaccination and
        /// preparation codes arrive in the XML in this form, and every entry point decodes them
        /// before looking up the vaccine.
        /// </summary>
        public static string ConvertHexToString(string HexValue)
        {

            string StrValue = "";

            // Each pass consumes exactly two characters, so an empty input returns an empty
            // string. An input of odd length throws from Substring on its last single character,
            // so callers must pass even-length hex.
            while (HexValue.Length > 0)
            {
                // Worked example: "4142" gives the character codes 0x41 = 65 and 0x42 = 66, which
                // are appended in order. The string is rebuilt by concatenation on every pair.
                StrValue += System.Convert.ToChar(System.Convert.ToUInt32(HexValue.Substring(0, 2), 16)).ToString();
                HexValue = HexValue.Substring(2, HexValue.Length - 2);
            }

            return StrValue;

        }

        /// <summary>
        /// Invio della vaccinazione: se non ancora inviata viene inserita, altrimenti viene modificata
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns>Id associazione della vaccinazione</returns>
        public string InvioVaccinazione(string xml, string username, string password)
        {
            #region Parsing del messaggio di vaccinazione
            // The XML is parsed here only to find the vaccine record. The chosen method parses the
            // same text again in full.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            string operatore = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEVACCINAZIONE").InnerText);
            string preparazione = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICE_PREP").InnerText);
            VaccinoAdapter ad = new VaccinoAdapter(dbData);
            var vac = ad.GetVaccinoByID(operatore, preparazione);
            // An empty external id means the service has never accepted this vaccination, so it is
            // inserted. Any other value is the association id already assigned, so an update is
            // sent for it.
            if (string.IsNullOrEmpty(vac.IdEsterno))
            {
                //Nuova Vaccinazione
                return NuovaVaccinazione(xml, username, password);
            }
            else
            {
                //Modifica Vaccinazione
                return ModificaVaccinazioneCore(xml, username, password);
            }
            #endregion
        }

        /// <summary>
        /// Integrazione con il WS per la vaccinazione
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private string NuovaVaccinazione(string xml, string username, string password)
        {
            // Any failure from parsing, lookup, the remote call or the attachment update is
            // written to the debug log and rethrown unchanged to the COM caller.
            try
            {
                #region Parsing del messaggio di vaccinazione
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                string codizioneRischioVaccinazione = string.Empty;
                string categoriaRischioVaccinazione = string.Empty;
                // The same hex decoding as in InvioVaccinazione is applied, so both methods
                // resolve the same local vaccine record.
                string operatore = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEVACCINAZIONE").InnerText);
                string preparazione = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICE_PREP").InnerText);
                // Nodes read without ?. must be present, or a NullReferenceException is raised and
                // then logged by the catch below. Nodes read with ?. simply give null when absent.
                string inoculatore = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEMEDICO").InnerText;
                string pregresso_covid = xmlDoc.SelectSingleNode("//VACCINAZIONE/PREGRESSO_COVID")?.InnerText;
                string data_tampone_covid = xmlDoc.SelectSingleNode("//VACCINAZIONE/DATA_TAMPONE_COVID")?.InnerText;
                string lotto = xmlDoc.SelectSingleNode("//VACCINAZIONE/LOTTO_VACCINO").InnerText;
                string data_scadenza_lotto = xmlDoc.SelectSingleNode("//VACCINAZIONE/DATASCADLOTTO").InnerText;
                string luogoSomministrazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/ADOMICILIO").InnerText;
                string comuneSomministrazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/COMUNEVAC").InnerText;
                string sitoInoculo = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICESITOVAC")?.InnerText;
                string viaSomm = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEVIAVAC")?.InnerText;
                string aicFarmaco = xmlDoc.SelectSingleNode("//VACCINAZIONE/AIC").InnerText;
                string gravidanza = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICE_GRAVIDANZA")?.InnerText;
                string fornitoDaAsl = xmlDoc.SelectSingleNode("//VACCINAZIONE/FORNITO_ASL")?.InnerText;
                string descrizione = xmlDoc.SelectSingleNode("//VACCINAZIONE/DESCRIZIONEVACCINAZIONE")?.InnerText;
                string descrizionePreparazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/DESCRIZIONE_PREP")?.InnerText;
                // The prefixes "CS" and "CR" are removed wherever they occur in the text, so
                // "CS12" becomes "12". An absent node leaves the value as an empty string and not
                // null.
                if (xmlDoc.SelectSingleNode("//VACCINAZIONE/CONDIZIONERISCHIO")?.InnerText != null)
                {
                    codizioneRischioVaccinazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/CONDIZIONERISCHIO")?.InnerText.Replace("CS", "");
                }
                if (xmlDoc.SelectSingleNode("//VACCINAZIONE/CATEGORIARISCHIO")?.InnerText != null)
                {
                    categoriaRischioVaccinazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/CATEGORIARISCHIO")?.InnerText.Replace("CR", "");
                }
                DateTime dataEsecuzione;
                // The result of TryParseExact is ignored. A date that is not in yyyy-MM-dd form
                // leaves DateTime.MinValue, and that value is then sent formatted as if it were
                // real.
                DateTime.TryParseExact(xmlDoc.SelectSingleNode("//VACCINAZIONE/DATAESECVAC").InnerText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dataEsecuzione);
                DateTime dataScadenzaLotto;
                DateTime.TryParseExact(data_scadenza_lotto, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dataScadenzaLotto);
                #endregion

                // The decoded vaccination and preparation codes fill the first two id parameters
                // of NuovaVaccinazioneCore, which uses them as the key of the vaccine lookup. A
                // previous-COVID value of "S" is passed on as "1", and any other value is passed
                // unchanged.
                string risultato = NuovaVaccinazioneCore(codizioneRischioVaccinazione, categoriaRischioVaccinazione, operatore, preparazione, inoculatore,
                    pregresso_covid == "S" ? "1" : pregresso_covid, data_tampone_covid, lotto, luogoSomministrazione, comuneSomministrazione,
                    sitoInoculo, viaSomm, aicFarmaco, gravidanza, fornitoDaAsl, dataEsecuzione, dataScadenzaLotto);
                string errore = string.Empty;
                string idAssociazione = string.Empty;
                // NuovaVaccinazioneCore returns the association id on acceptance and "KO: "
                // followed by the service message on refusal. The prefix is stripped so the stored
                // error holds only the message.
                if (risultato.Contains("KO: ") || string.IsNullOrEmpty(risultato))
                {
                    errore = risultato.Replace("KO: ", "");
                }
                else
                {
                    // The message box appears only when the service accepted the record, before
                    // the attachment is updated.
                    TopMostMessageBox.Show("Modifica accettata nel sistema di Regione Calsavio", "CalsavioTs", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    idAssociazione = risultato;
                }
                // The attachment is updated with the registry id on success. On a refusal it is
                // updated with an empty id, which matches only this vaccination's refused entry.
                AggiornaAllegatoVaccinazioni(new IdMwPatient(preparazione), new IdMwUser(inoculatore), idAssociazione, false, errore,
                    codizioneRischioVaccinazione, categoriaRischioVaccinazione, luogoSomministrazione, gravidanza, viaSomm, sitoInoculo,
                    lotto, data_scadenza_lotto, aicFarmaco, pregresso_covid, data_tampone_covid, descrizione, descrizionePreparazione, operatore);
                // The raw result goes back to the caller, including the "KO: " prefix on a
                // refusal, so the caller can tell a refusal from an id.
                return risultato;
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "Vaccinazione");
                throw;
            }
        }

        /// <summary>
        /// Aggiorna l'allegato del paziente con il riepilogo delle vaccinazioni inviate
        /// </summary>
        private void AggiornaAllegatoVaccinazioni(IdMwPatient idPaziente, IdMwUser idMedico, string idAssociazione, bool eliminata, string errore,
            string condizioneSanitaria, string condizioneRischio, string luogoSomministrazione, string gravidanza, string viaSomm,
            string sitoInoculo, string lotto, string dataScadenzaLotto, string aicFarmaco, string pregressoCovid, string dataTamponeCovid,
            string descrizione, string descrizionePreparazione, string idVaccino)
        {
            // The whole attachment is read, changed in memory and written back. Two concurrent
            // calls for the same patient can therefore overwrite each other's entries.
            JsonReference riferimento = null;
            IAllegatiAdapter<Allegato> allegatiAdapter = new AllegatiAdapter(this.dbData);
            Allegato allegato = allegatiAdapter.GetAllegatoByID(idPaziente.IdStr, "VACCINAZIONI_INVIATE", 0, TipoAllegato.Json);
            if (allegato != null)
            {
                // The error handler marks every deserialization error as handled. Malformed JSON
                // does not throw and yields a partly filled object or null.
                riferimento = JsonConvert.DeserializeObject<JsonReference>(allegato.Testo, new JsonSerializerSettings
                {
                    Error = (sender, args) => args.ErrorContext.Handled = true
                });
            }
            // With no attachment, or text that gave null, the process starts again from an empty
            // list of entries.
            if (riferimento == null)
            {
                riferimento = new JsonReference();
                riferimento.Data = new List<JsonImmunization>();
            }
            // Only an exact "S" is kept as the home-administration flag. Every other value, null
            // included, becomes an empty field in the check data.
            string domicilio = luogoSomministrazione == "S" ? "S" : "";
            // A new entry is created only when no entry already has this id, so duplicates are
            // never added for the same id. An empty id matches only a not deleted entry of this
            // same vaccination that has no registry id.
            Predicate<JsonImmunization> stessaVaccinazione = d => string.IsNullOrEmpty(idAssociazione)
                ? string.IsNullOrEmpty(d.ImmunizationId) && !d.Deleted && d.MwId == idVaccino
                : d.ImmunizationId == idAssociazione;
            // The predicate is evaluated twice, once to count the matches and once to iterate
            // them. Only the count decides between adding and updating.
            if (riferimento.Data.FindAll(stessaVaccinazione).Count == 0)
            {
                JsonImmunization immunizzazione = new JsonImmunization();
                immunizzazione.Deleted = false;
                immunizzazione.ImmuCheckData = ComponiDatiControllo(gravidanza, domicilio, viaSomm, sitoInoculo, condizioneSanitaria, condizioneRischio, lotto, dataScadenzaLotto, aicFarmaco, pregressoCovid, dataTamponeCovid);
                immunizzazione.ImmunizationId = idAssociazione;
                // Null descriptions become empty text in concatenation, so a missing preparation
                // description gives "description - ".
                immunizzazione.ImmuDescription = descrizione + " - " + descrizionePreparazione;
                immunizzazione.PatientId = idPaziente.IdStr;
                immunizzazione.MwId = idVaccino;
                immunizzazione.ToBeDeleted = false;
                immunizzazione.Error = errore;
                riferimento.Data.Add(immunizzazione);
            }
            else
            {
                // Every entry with a matching id is updated.
                foreach (JsonImmunization immunizzazione in riferimento.Data.FindAll(stessaVaccinazione))
                {
                    // Exceptions from these two setters are swallowed, so the status update below
                    // still runs.
                    try
                    {
                        immunizzazione.Error = errore;
                        immunizzazione.MwId = idVaccino;
                    }
                    catch (Exception)
                    {
                    }
                    // A refusal changes only Error and MwId. Deletion and check-data refresh
                    // happen only when there is no error.
                    if (string.IsNullOrEmpty(errore))
                    {
                        // The non-short-circuit | evaluates both flags. An entry already marked
                        // ToBeDeleted, or a call that reports a deletion, makes the entry Deleted
                        // and clears its id, so the empty-id predicate above no longer matches it.
                        if (immunizzazione.ToBeDeleted | eliminata)
                        {
                            immunizzazione.ToBeDeleted = false;
                            immunizzazione.Deleted = true;
                            immunizzazione.ImmunizationId = "";
                        }
                        else
                        {
                            immunizzazione.ImmuCheckData = ComponiDatiControllo(gravidanza, domicilio, viaSomm, sitoInoculo, condizioneSanitaria, condizioneRischio, lotto, dataScadenzaLotto, aicFarmaco, pregressoCovid, dataTamponeCovid);
                        }
                    }
                }
            }
            // A new Allegato object is built on every call with the same id, page and type as the
            // one loaded, so Store writes to the same attachment key. Both timestamps are set to
            // the current time on every call.
            List<Allegato> allegati = new List<Allegato>()
            {
                new Allegato()
                {
                    IdPazienteMw = idPaziente,
                    IdMedico = idMedico,
                    Id = "VACCINAZIONI_INVIATE",
                    Testo = JsonConvert.SerializeObject(riferimento),
                    DataInserimento = DateTime.Now,
                    DataAggiornamento = DateTime.Now,
                    Tipo = TipoAllegato.Json,
                    Pagina = 0,
                    Riferimento = "BELVATO"
                }
            };
            allegatiAdapter.Store(allegati, false);
        }

        /// <summary>
        /// Joins eleven fields with "|" into one control string, with empty fields where values are
        /// missing. For example, gravidanza "S", domicilio "", route "B" and site "A" begin the
        /// string with "S||B|A|". Only the lot expiry is reformatted, to yyyyMMdd.
        /// </summary>
        private static string ComponiDatiControllo(string gravidanza, string domicilio, string viaSomm, string sitoInoculo, string condizioneSanitaria,
            string condizioneRischio, string lotto, string dataScadenzaLotto, string aicFarmaco, string pregressoCovid, string dataTamponeCovid)
        {
            // Convert.ToDateTime parses with the current culture, unlike the exact yyyy-MM-dd
            // parsing used elsewhere. Text it cannot parse throws a FormatException, which
            // propagates through the caller.
            return gravidanza + "|" + domicilio + "|" + viaSomm + "|" + sitoInoculo + "|" + condizioneSanitaria + "|" + condizioneRischio + "|" + lotto + "|"
                + Convert.ToDateTime(dataScadenzaLotto).ToString("yyyyMMdd") + "|" + aicFarmaco + "|" + pregressoCovid + "|" + dataTamponeCovid;
        }

        /// <summary>
        /// Builds the insert payload from the local vaccine, patient and doctor records plus the
        /// values taken from the XML, then posts it. It returns the service's association id, or
        /// "KO: " followed by the message on refusal, and it throws when the body lacks "Success".
        /// </summary>
        public string NuovaVaccinazioneCore(string codizioneRischioVaccinazione, string categoriaRischioVaccinazione, string idVaccino, string idPaziente,
            string idInoculatore, string pregresso_covid, string data_tampone_covid, string lotto, string luogoSomministrazione,
            string comuneSomministrazione, string sitoInoculo, string viaSomm, string aicFarmaco, string gravidanza, string fornitoDaAsl,
            DateTime? dataEsecuzione, DateTime? dataScadenzaLotto)
        {
            // ServicePointManager is process-wide, so this line changes the allowed TLS versions
            // for every later connection in the process, not only this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            // The region setting gives the service base URI. When it is missing or empty, the
            // fixed default below is used.
            string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
            if (string.IsNullOrEmpty(uri))
            {
                uri = "http://vaccinazioni.example/Service.svc";
            }
            string dataTamponeCovid = null;
            // The patient is taken from the vaccine record's own patient id and not from the
            // idPaziente argument. The doctor is resolved from the inoculator code in the XML.
            Vaccino vaccino = new VaccinoAdapter(this.dbData).GetVaccinoByID(idVaccino, idPaziente);
            IPaziente paziente = new PazienteAdapter(this.dbData).GetPatientFromId(vaccino.IdPazienteMw.IdStr);
            IUser medico = new UserAdapter(this.dbData).GetUserFromId(new IdMwUser(idInoculatore).IdStr);
            // A null expiry is replaced by the fixed default, so the later .Value call cannot
            // fail. The insert path from the XML always passes a value, even when parsing failed.
            dataScadenzaLotto = dataScadenzaLotto ?? new DateTime(1900, 1, 1);
            DateTime tampone;
            // The swab date is converted from yyyyMMdd to dd/MM/yyyy only when the flag is exactly
            // "S". Otherwise null is sent. A failed parse sends DateTime.MinValue in that format.
            if (pregresso_covid == "S")
            {
                DateTime.TryParseExact(data_tampone_covid, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out tampone);
                dataTamponeCovid = tampone.ToString("dd/MM/yyyy");
            }
            // A configured fiscal code takes precedence over the doctor's own code. The result is
            // sent both as the vaccinator code and as the responsible person code.
            string codiceSSA = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodiceFiscale");
            if (string.IsNullOrEmpty(codiceSSA))
            {
                codiceSSA = medico.CodiceFiscale;
            }
            // The dispensing unit comes from configuration when it is set. Otherwise the patient's
            // CFTitolare is used.
            string codCompleto = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
            if (string.IsNullOrEmpty(codCompleto))
            {
                codCompleto = paziente.CFTitolare;
            }
            // Lot codes longer than 14 characters are cut to 14 and then trimmed. A 20-character
            // lot whose 14th character is a space therefore becomes 13 characters or fewer.
            // Shorter codes are sent as they are.
            if (!string.IsNullOrEmpty(lotto) && lotto.Length > 14)
            {
                lotto = lotto?.Substring(0, 14).Trim();
            }
            // Both lookups read local tables. The association code is an empty string when no
            // mapping exists, and the commercial name falls back to the AIC code itself.
            var ass = GetAssociazioneVaccinale(aicFarmaco);
            var nomeCommerciale = GetCodiceVaccino(aicFarmaco);
            // The provider type is "2" only for a doctor with a permanent contract, and "1" for
            // every other contract type.
            var tipoErogatore = "1";
            if (medico.Contratto == TipoContratto.TempoIndeterminato)
            {
                tipoErogatore = "2";
            }
            // Boolean fields are sent as the text "True" or "False". Facility and health unit
            // receive the same value, the region code followed by the ASL code. The payment type
            // is "7" only when FORNITO_ASL is "N", and "2" otherwise, including when it is
            // missing.
            VaccinazioneInserimento vac = new VaccinazioneInserimento()
            {
                ADomicilio = (luogoSomministrazione == "S").ToString(),
                CodiceAic = aicFarmaco,
                CodiceAssociazione = ass,
                CodiceCondizioneRischio = categoriaRischioVaccinazione,
                CodiceCondizioneSanitaria = codizioneRischioVaccinazione,
                CodiceFiscalePaziente = paziente.CodiceFiscale,
                CodiceFiscaleVaccinatore = codiceSSA,
                CodiceIstatComuneEffettuazione = comuneSomministrazione,
                CodiceLotto = lotto,
                CodiceNomeCommerciale = nomeCommerciale,
                CodiceSitoInoculazione = SitoDiInoculo[sitoInoculo],
                CodiceStruttura = medico.CodiceRegione + medico.CodiceAsl,
                CodiceUnitaErogatrice = codCompleto,
                CodiceUsl = medico.CodiceRegione + medico.CodiceAsl,
                CodiceViaSomministrazione = ViaDiSomministrazione[viaSomm],
                CognomeVaccinatore = medico.Cognome,
                DataEffettuazione = dataEsecuzione.Value.ToString("dd/MM/yyyy"),
                DataPrimoTamponePositivoCovid = dataTamponeCovid,
                DataScadenzaLotto = dataScadenzaLotto.Value.ToString("dd/MM/yyyy"),
                Gravidanza = (gravidanza == "S").ToString(),
                InfezionePregressaCovid = pregresso_covid,
                NomeVaccinatore = medico.Nome,
                TipoErogatore = tipoErogatore,

                TipoPagamento = fornitoDaAsl == "N" ? "7" : "2",
                Importo = "0",
                CodiceFiscaleResponsabile = codiceSSA,
            };
            //Chiamata REST
            var client = new RestClient(new HttpClient() { BaseAddress = new Uri(uri) }, new RestClientOptions() { ThrowOnAnyError = true });
            // The client above sets ThrowOnAnyError, so a failed HTTP exchange raises an exception
            // from Execute instead of returning an error response.
            var request = new RestRequest();
            request.Resource = "api/vaccinazioneNuova";
            request.Method = Method.Post;
            request.AddJsonBody(vac);
            // The API key is read from the "Username" entry of the national configuration and sent
            // as the "apikey" header. The fixed default below is used when that entry is empty.
            string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
            if (string.IsNullOrEmpty(apikey))
            {
                apikey = "YOUR_API_KEY";
            }
            request.AddHeader("apikey", apikey);
            // The full JSON payload is logged before the call, so the logged request matches
            // exactly what AddJsonBody serializes.
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(vac, Newtonsoft.Json.Formatting.None), "CalsavioTs", "Vaccinazione");
            string respValue = client.Execute(request).Content;
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(respValue, "CalsavioTs", "Vaccinazione");

            // The raw text is checked for the substring "Success" before deserializing. Any body
            // without that word, such as an HTML error page, is treated as invalid.
            if (respValue.Contains("Success"))
            {
                var response = JsonConvert.DeserializeObject<VaccinazioneResponse>(respValue, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
                if (response.Success)
                {
                    return response.IdAssociazione;
                }
                else
                {
                    // A refusal is returned as text and not thrown, so NuovaVaccinazione can store
                    // the message in the attachment.
                    return "KO: " + response.Message;
                }
            }
            else
            {
                // An exception here is caught, logged and rethrown by NuovaVaccinazione, and the
                // attachment is not updated.
                throw new Exception("La risposta non č valida.");
            }
        }

        /// <summary>
        /// Sends an update for a vaccination that already has an external id. It rebuilds the
        /// payload from the XML and the local records and returns that id when the service accepts.
        /// A refusal gives "KO: " followed by the message, and a body without "Success" throws with
        /// the body as the message.
        /// </summary>
        private string ModificaVaccinazioneCore(string xml, string username, string password)
        {

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            try
            {
                //Leggi da configurazione
                string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
                if (string.IsNullOrEmpty(uri))
                {
                    uri = "http://vaccinazioni.example/Service.svc";
                }
                #region Parsing del messaggio di vaccinazione
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                string codizioneRischioVaccinazione = string.Empty;
                string categoriaRischioVaccinazione = string.Empty;
                // The same nodes as in the insert are read, except the municipality, the ASL
                // supply flag and the descriptions, which the update payload does not carry.
                string operatore = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEVACCINAZIONE").InnerText);
                string preparazione = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICE_PREP").InnerText);
                string inoculatore = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEMEDICO").InnerText;
                string pregresso_covid = xmlDoc.SelectSingleNode("//VACCINAZIONE/PREGRESSO_COVID")?.InnerText;
                string data_tampone_covid = xmlDoc.SelectSingleNode("//VACCINAZIONE/DATA_TAMPONE_COVID")?.InnerText;
                string lotto = xmlDoc.SelectSingleNode("//VACCINAZIONE/LOTTO_VACCINO").InnerText;
                string dataScadenzaLotto = xmlDoc.SelectSingleNode("//VACCINAZIONE/DATASCADLOTTO").InnerText;
                string luogoSomministrazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/ADOMICILIO").InnerText;
                string sitoInoculo = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICESITOVAC")?.InnerText;
                string viaSomm = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEVIAVAC")?.InnerText;
                string aicFarmaco = xmlDoc.SelectSingleNode("//VACCINAZIONE/AIC").InnerText;
                string gravidanza = xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICE_GRAVIDANZA")?.InnerText;
                if (xmlDoc.SelectSingleNode("//VACCINAZIONE/CONDIZIONERISCHIO")?.InnerText != null)
                {
                    codizioneRischioVaccinazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/CONDIZIONERISCHIO")?.InnerText.Replace("CS", "");
                }
                if (xmlDoc.SelectSingleNode("//VACCINAZIONE/CATEGORIARISCHIO")?.InnerText != null)
                {
                    categoriaRischioVaccinazione = xmlDoc.SelectSingleNode("//VACCINAZIONE/CATEGORIARISCHIO")?.InnerText.Replace("CR", "");
                }
                #endregion

                #region Recupero dati attuali Vaccinazione e paziente
                string dataTamponeCovid = null;
                // The vaccine record supplies the association id sent to the service, and the
                // patient is resolved from the record and not from the XML.
                Vaccino vaccino = new VaccinoAdapter(this.dbData).GetVaccinoByID(operatore, preparazione);
                var paziente = new PazienteAdapter(this.dbData).GetPatientFromId(vaccino.IdPazienteMw.IdStr);
                var medico = new UserAdapter(this.dbData).GetUserFromId(new IdMwUser(inoculatore).IdStr);
                #endregion

                DateTime dscad;
                // As in the insert, an unparsable expiry leaves DateTime.MinValue, and that value
                // is sent formatted.
                DateTime.TryParseExact(dataScadenzaLotto, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dscad);

                // The swab date is converted only for "S", the same rule as in the insert.
                if (pregresso_covid == "S")
                {
                    DateTime tampone;
                    DateTime.TryParseExact(data_tampone_covid, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out tampone);
                    dataTamponeCovid = tampone.ToString("dd/MM/yyyy");
                }

                #region Recupero variabili di configurazione
                // The dispensing unit is resolved the same way as in the insert: the configured
                // value first, otherwise the patient's CFTitolare.
                string codCompleto = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
                if (string.IsNullOrEmpty(codCompleto))
                {
                    codCompleto = paziente.CFTitolare;
                }
                #endregion

                if (!string.IsNullOrEmpty(lotto) && lotto.Length > 14)
                {
                    lotto = lotto?.Substring(0, 14).Trim();
                }

                // The update sends only the commercial name. No association code, AIC or
                // vaccinator data are included.
                var nomeCommerciale = GetCodiceVaccino(aicFarmaco);

                // As in the insert, ADomicilio is true when the value is "S"; "S" for previous
                // COVID is mapped to "1" inside this object.
                VaccinazioneModifica vac = new VaccinazioneModifica()
                {
                    IdAssociazione = vaccino.IdEsterno,
                    ADomicilio = luogoSomministrazione == "S",
                    CodiceCondizioneRischio = categoriaRischioVaccinazione,
                    CodiceCondizioneSanitaria = codizioneRischioVaccinazione,
                    CodiceFiscalePaziente = paziente.CodiceFiscale,
                    CodiceLotto = lotto,
                    CodiceNomeCommerciale = nomeCommerciale,
                    CodiceSitoInoculazione = SitoDiInoculo[sitoInoculo],
                    CodiceUnitaErogatrice = codCompleto,
                    CodiceViaSomministrazione = ViaDiSomministrazione[viaSomm],
                    DataPrimoTamponePositivoCovid = dataTamponeCovid,
                    DataScadenzaLotto = dscad.ToString("dd/MM/yyyy"),
                    Gravidanza = gravidanza == "S",
                    InfezionePregressaCovid = pregresso_covid == "S" ? "1" : pregresso_covid,

                };
                //Chiamata REST
                var client = new RestClient(new HttpClient() { BaseAddress = new Uri(uri) }, false, null, null);
                // This client is built without ThrowOnAnyError, so HTTP errors come back inside
                // restResponse and surface through the "Success" check.
                var request = new RestRequest();
                request.Resource = "api/vaccinazioneModifica";
                request.Method = Method.Post;
                request.AddJsonBody(vac);
                string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
                if (string.IsNullOrEmpty(apikey))
                {
                    apikey = "YOUR_API_KEY";
                }
                request.AddHeader("apikey", apikey);
                var restResponse = client.Execute(request);
                string respValue = restResponse?.Content;
                // The structured logger records the query parameters and headers with the API key
                // masked, plus the status, headers and error text of the response.
                LogChiamataRest(request, restResponse, "ModificaVaccinazione", client);

                if (respValue.Contains("Success"))
                {
                    var response = JsonConvert.DeserializeObject<VaccinazioneResponse>(respValue, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    if (response.Success)
                    {
                        TopMostMessageBox.Show("Modifica accettata nel sistema di Regione Calsavio", "CalsavioTs", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The id returned is the one sent, because an update does not change the
                        // association id.
                        return vac.IdAssociazione;
                    }
                    else
                    {
                        return "KO: " + response.Message;
                    }
                }
                else
                {
                    // The raw body becomes the exception message, so the service's error text
                    // reaches the debug log through the catch below.
                    throw new Exception(respValue);
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "ModificaVaccinazione");
                throw;
            }
        }

        /// <summary>
        /// Writes one JSON log entry for the request and one for the response. Any failure while
        /// building or writing them is swallowed, so logging can never change the outcome of the
        /// call it describes.
        /// </summary>
        private void LogChiamataRest(RestRequest request, RestResponse response, string servizio, RestClient client)
        {
            try
            {
                // Every parameter is listed with its name, value and type. A parameter named
                // "apikey" has its value replaced by "***", so the header key is not written to
                // the log.
                var req = new
                {
                    resource = request.Resource,
                    body = request.Parameters.Select(x => new { key = x.Name, value = x.Name == "apikey" ? (object)"***" : x.Value, type = x.Type.ToString() }),
                    method = request.Method.ToString(),
                    url = client.BuildUri(request)
                };
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(req), "CalsavioTs", servizio);
                // Every response field uses ?., so a null response still produces a log entry with
                // null fields.
                var resp = new
                {
                    code = response?.StatusCode,
                    body = response?.Content,
                    headers = response?.Headers,
                    url = response?.ResponseUri,
                    error = response?.ErrorMessage,
                };
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(JsonConvert.SerializeObject(resp), "CalsavioTs", servizio);
            }
            catch (Exception)
            {

            }
        }



        /// <summary>
        /// Asks the service to delete a vaccination identified by the XML codes. It returns true
        /// when there is nothing to delete or when the service accepts, and false when it refuses.
        /// Errors are logged and rethrown.
        /// </summary>
        public bool CancellaVaccinazione(string xml, string username, string password)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            try
            {
                #region Parsing del messaggio di vaccinazione
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                string operatore = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICEVACCINAZIONE").InnerText);
                string preparazione = ConvertHexToString(xmlDoc.SelectSingleNode("//VACCINAZIONE/CODICE_PREP").InnerText);
                #endregion

                string idEsterno = string.Empty;
                string cfPaziente = string.Empty;
                Vaccino vaccino = new VaccinoAdapter(this.dbData).GetVaccinoByID(operatore, preparazione);
                IPaziente paziente = new PazienteAdapter(this.dbData).GetPatientFromId(vaccino.IdPazienteMw.IdStr);
                IUser medico = new UserAdapter(this.dbData).GetUserFromId(vaccino.IdMedicoResponsabile.IdStr);
                // Only a vaccination with an external id exists remotely. Without one, true is
                // returned at once and no request is sent.
                if (!string.IsNullOrEmpty(vaccino.IdEsterno))
                {
                    cfPaziente = paziente.CodiceFiscale;
                    idEsterno = vaccino.IdEsterno;
                }
                else
                {
                    return true;
                }
                // The dispensing unit is resolved as in the other calls. CancellaVaccinazioneCore
                // repeats the configuration check itself, so direct callers get the same override.
                string unitaErogatrice = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
                if (string.IsNullOrEmpty(unitaErogatrice))
                {
                    unitaErogatrice = paziente.CFTitolare;
                }
                return CancellaVaccinazioneCore(username, password, idEsterno, cfPaziente, unitaErogatrice);
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "CancellaVaccinazione");
                throw;
            }
        }

        /// <summary>
        /// Returns an already opened connection, and the caller owns it and must dispose it. The
        /// State checks after this call in the other methods are therefore always false.
        /// </summary>
        protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory, DBConnectionParams _connectionParams)
        {
            DbConnection dbconn = _providerFactory.CreateConnection();
            dbconn.ConnectionString = _connectionParams.ConnectionString();
            dbconn.Open();
            return dbconn;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, turning a'b
        /// into a''b. Null stays null and is concatenated as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Lists the vaccine association ids linked to a local vaccine code through the event,
        /// vaccine and vaccine group tables.
        /// </summary>
        public List<string> GetAssociazioneVaccinaleDaCodiceVaccinoMw(string codiceMwVaccino)
        {
            List<string> assValue = new List<string>();
            // Null, empty or any non-digit input returns an empty list at once, so only digit
            // strings are placed unquoted into the query text.
            if (string.IsNullOrEmpty(codiceMwVaccino) || !codiceMwVaccino.All(char.IsDigit))
            {
                return assValue;
            }
            try
            {
                using (var mdb = new MilleDbStorage(this.dbData))
                {
                    DbProviderFactory _providerFactory = mdb.ProviderFactory;
                    using (DbConnection _dbConn = CreateConnection(_providerFactory, this.dbData))
                    {
                        if (_dbConn.State != System.Data.ConnectionState.Open)
                            _dbConn.Open();
                        using (DbCommand _dbCmd = _dbConn.CreateCommand())
                        {
                            StringBuilder stb = new StringBuilder();
                            // Only rows with document copy type 13 and the activated flag set are
                            // returned. The page column is compared to the given code.
                            stb.AppendLine("select vaccinoml2id from siapdocumentaleeventi ");
                            stb.AppendLine("inner join vaccini on siapdocumentaleeventi.concentrato = vaccini.priorityid ");
                            stb.AppendLine("inner join GRUPPOVACCINI on vaccini.idpadre = GRUPPOVACCINI.priorityid ");
                            stb.AppendLine("where tipocopiadoc = 13 ");
                            stb.AppendLine("and attivato = 1 ");
                            stb.AppendLine("and pagina = " + codiceMwVaccino);
                            _dbCmd.CommandText = stb.ToString();
                            using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                            {
                                while (_dbDr.Read())
                                {
                                    // Every row adds one entry, so duplicates are kept in the
                                    // order the reader returns them.
                                    assValue.Add(_dbDr[0].ToString());
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            // A database error is swallowed, so the caller gets whatever rows were read before it,
            // possibly none.
            return assValue;
        }

        /// <summary>
        /// Restituisce i lotti di vaccino disponibili per il codice Aic o per le associazioni vaccinali del vaccino
        /// </summary>
        public string GetLotti(string codiceUsl, string aic, string codiceMwVaccino, string username, string password)
        {
            // Builds an XML text of available vaccine lots. When an AIC is given, only that code
            // is queried. Otherwise one query is made per association id of the local vaccine, and
            // "" is returned when there are none.
            var cods = new List<string>();
            try
            {
                if (string.IsNullOrEmpty(aic))
                {
                    cods = GetAssociazioneVaccinaleDaCodiceVaccinoMw(codiceMwVaccino);
                    if (cods.Count == 0)
                    {
                        return "";
                    }
                }
                else
                {
                    cods.Add(aic);
                }
                StringBuilder txtAss = new StringBuilder();
                // The declaration says ISO-8859-1, but the method returns a .NET string. The
                // encoding applies only if the caller saves the bytes that way.
                txtAss.AppendLine("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>");
                foreach (var codice in cods)
                {
                    // A failure for one code is swallowed, so the lots found for the other codes
                    // are still returned.
                    try
                    {
                        // The AIC is passed as well. When it is set, GetLottiCore queries by AIC
                        // and ignores the association code; when it is empty, it queries by
                        // association code.
                        var response = GetLottiCore(codiceUsl, aic, username, password, codice);
                        if (response.Content.Contains("Success"))
                        {
                            var items = JsonConvert.DeserializeObject<List<LottiResponse>>(response.Content, new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            });
                            foreach (var l in items)
                            {
                                txtAss.AppendLine("<LOTTO>");
                                txtAss.AppendLine("	<CODICELOTTO>" + l.CodiceLotto + "</CODICELOTTO>");
                                // The expiry is written as ddMMyyyy with no separators, unlike the
                                // dd/MM/yyyy format used in the outgoing payloads.
                                txtAss.AppendLine("	<SCADENZALOTTO>" + l.DataScadenza.ToString("ddMMyyyy") + "</SCADENZALOTTO>");
                                txtAss.AppendLine("	<AIC>" + l.CodiceAIC + "</AIC>");
                                txtAss.AppendLine("	<STATOLATO></STATOLATO>");
                                txtAss.AppendLine("</LOTTO>");
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                txtAss.AppendLine("</VACCINI>");

                return txtAss.ToString();
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "Lotti");
                throw;
            }
        }


        /// <summary>
        /// Sends one GET to the lot offer endpoint for a health unit, filtered either by AIC code
        /// or by vaccine association. It returns the raw response without checking it, so the
        /// caller must test its content.
        /// </summary>
        public RestResponse GetLottiCore(string codiceUsl, string aic, string username, string password, string assVaccinale)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
            if (string.IsNullOrEmpty(uri))
            {
                uri = "http://vaccinazioni.example/Service.svc";
            }
            //Chiamata REST
            var client = new RestClient(new RestClientOptions(uri));
            // The client is built from options without ThrowOnAnyError, so transport and HTTP
            // errors come back in the response and are logged and not thrown.
            var request = new RestRequest();
            request.Resource = "api/offerta";
            request.Method = Method.Get;
            request.AddParameter("codiceUsl", codiceUsl, ParameterType.QueryString);
            string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
            if (string.IsNullOrEmpty(apikey))
            {
                apikey = "YOUR_API_KEY";
            }
            request.AddHeader("apikey", apikey);
            // Exactly one filter is sent: the association code when the AIC is empty, otherwise
            // the AIC.
            if (string.IsNullOrEmpty(aic))
            {
                request.AddParameter("associazioneVaccinale", assVaccinale, ParameterType.QueryString);
            }
            else
            {
                request.AddParameter("codiceAIC", aic, ParameterType.QueryString);
            }
            // The response is logged twice, once in structured form with the masked request and
            // once as plain content under the "Lotti" label.
            var response = client.Execute(request);
            LogChiamataRest(request, response, "Offerta", client);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response.Content, "CalsavioTs", "Lotti");
            return response;
        }


        /// <summary>
        /// Posts the deletion of an association id. It returns true after the service accepts, with
        /// a message to the user, and false on refusal. A body without "Success" throws with the
        /// body text.
        /// </summary>
        public bool CancellaVaccinazioneCore(string username, string password, string idEsterno, string cfPaziente, string unitaErogatrice)
        {
            //Sostituisce l'unità erogatrice
            string uE = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
            // A configured dispensing unit always overrides the one passed in.
            if (!string.IsNullOrEmpty(uE))
            {
                unitaErogatrice = uE;
            }
            VaccinazioneElimina vac = new VaccinazioneElimina()
            {
                CodiceFiscalePaziente = cfPaziente,
                CodiceUnitaErogatrice = unitaErogatrice,
                IdAssociazione = idEsterno
            };
            string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
            if (string.IsNullOrEmpty(uri))
            {
                uri = "http://vaccinazioni.example/Service.svc";
            }
            var client = new RestClient(new HttpClient() { BaseAddress = new Uri(uri) }, false, null, null);
            var request = new RestRequest();
            request.Resource = "api/vaccinazioneElimina";
            request.Method = Method.Post;
            request.AddJsonBody(vac);
            string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
            if (string.IsNullOrEmpty(apikey))
            {
                apikey = "YOUR_API_KEY";
            }
            request.AddHeader("apikey", apikey);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(JsonConvert.SerializeObject(vac, Newtonsoft.Json.Formatting.None), "CalsavioTs", "CancellaVaccinazione");
            string respValue = client.Execute(request).Content;
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(respValue, "CalsavioTs", "CancellaVaccinazione");
            // Unlike the insert and update, a refusal here gives false and no message text, so the
            // service's reason is available only in the debug log.
            if (respValue.Contains("Success"))
            {
                var response = JsonConvert.DeserializeObject<VaccinazioneResponse>(respValue, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
                if (response.Success)
                {
                    TopMostMessageBox.Show("Cancellazione accettata nel sistema di Regione Calsavio", "CalsavioTs", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                throw new Exception(respValue);
            }  
        }

        /// <summary>
        /// Fetches the vaccination certificate of a patient and returns it when the service reports
        /// success. A refusal throws with the service message.
        /// </summary>
        public string CertificatoVaccinale(string cfPaziente, string cfMedico, string unitaErogatrice, string password)
        {
            #region Recupero variabili di configurazione
            // The configuration check runs before the try block, so a failure reading the setting
            // is not written to this method's log.
            string codCompleto = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
            if (!string.IsNullOrEmpty(codCompleto))
            {
                unitaErogatrice = codCompleto;
            }
            #endregion
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            try
            {
                //Leggi da configurazione
                string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
                if (string.IsNullOrEmpty(uri))
                {
                    uri = "http://vaccinazioni.example/Service.svc";
                }
                var client = new RestClient(new HttpClient() { BaseAddress = new Uri(uri) }, false, null, null);
                var request = new RestRequest();

                request.Resource = "api/stampaCertificato";
                request.Method = Method.Get;
                request.AddParameter("codiceFiscalePaziente", cfPaziente, ParameterType.QueryString);
                request.AddParameter("codiceUnitaErogatrice", unitaErogatrice, ParameterType.QueryString);
                string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
                if (string.IsNullOrEmpty(apikey))
                {
                    apikey = "YOUR_API_KEY";
                }
                request.AddHeader("apikey", apikey);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(uri + "/" + request.Resource + "=" + cfPaziente + "," + unitaErogatrice, "CalsavioTs", "CertificatoVaccinale");
                string respValue = client.Execute(request).Content;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(respValue, "CalsavioTs", "CertificatoVaccinale");
                // A body without "Success" does not throw here. Control falls through to the final
                // return null, so callers must handle null.
                if (respValue.Contains("Success"))
                {
                    var response = JsonConvert.DeserializeObject<VaccinazioneResponse>(respValue, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    if (response.Success)
                    {
                        //Ricava il Certificato
                        return response.Certificato;
                    }
                    else
                    {
                        throw new Exception(response.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "CertificatoVaccinale");
                throw;
            }
            return null;
        }

        /// <summary>
        /// Fetches the planned convocations of a patient and flattens them into a single text,
        /// together with the patient name and fiscal code. A refusal throws with the message, and a
        /// body without "Success" gives null.
        /// </summary>
        public string GetConvocazioni(string cfPaziente, string cfMedico, string unitaErogatrice, string nomePaziente)
        {
            #region Recupero variabili di configurazione
            string codCompleto = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
            if (!string.IsNullOrEmpty(codCompleto))
            {
                unitaErogatrice = codCompleto;
            }
            #endregion
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            try
            {
                //Leggi da configurazione
                string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
                if (string.IsNullOrEmpty(uri))
                {
                    uri = "http://vaccinazioni.example/Service.svc";
                }
                var client = new RestClient(new HttpClient() { BaseAddress = new Uri(uri) }, false, null, null);
                var request = new RestRequest();

                request.Resource = "api/convocazionePaziente";
                request.Method = Method.Get;
                request.AddParameter("codiceFiscalePaziente", cfPaziente, ParameterType.QueryString);
                request.AddParameter("codiceUnitaErogatrice", unitaErogatrice, ParameterType.QueryString);
                string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
                if (string.IsNullOrEmpty(apikey))
                {
                    apikey = "YOUR_API_KEY";
                }
                request.AddHeader("apikey", apikey);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(uri + "/" + request.Resource + "=" + cfPaziente + "," + unitaErogatrice, "CalsavioTs", "Convocazioni");
                string respValue = client.Execute(request).Content;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(respValue, "CalsavioTs", "Convocazioni");
                if (respValue.Contains("Success"))
                {
                    var response = JsonConvert.DeserializeObject<ConvocazioniResponse>(respValue, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    if (response.Success)
                    {
                        //Ricava le Convocazioni
                        string du = "Driver={Sql Server} {siap_43}124v{o}8p{t}igbz{a}zi0zz><Server=127.0.0.1,1433=Sql Server Database=SIAP_nextfarm2;Uid=sa;Pwd=<password> SqlLoopFilter=1 ";
                        string convoc = string.Empty;
                        string rows = string.Empty;
                        // Each vaccine of each convocation adds one record that starts with a
                        // comma and has six ";"-separated fields. Two convocations holding one and
                        // two vaccines give three records, and the appointment fields are repeated
                        // for each vaccine.
                        foreach (var c in response.Convocazioni)
                        {
                            foreach (var v in c.Vaccini)
                            {
                                rows += $",{c.DataAppuntamento};{v.DescrizioneVaccinazione};{v.NumeroDoseVaccinazione};{c.DescrizioneConsultorio};{c.DescrizioneAmbulatorio};{c.IdAppuntamento}";
                            }
                        }
                        convoc += " szI"+nomePaziente+" O<Rx4"+cfPaziente+"M4"+rows;
                        return "d=cDT"+du+" <challenge=LkzI"+convoc;
                    }
                    else
                    {
                        throw new Exception(response.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "Convocazioni");
                throw;
            }
            // Reached only when the body lacks "Success", the same fall-through as in
            // CertificatoVaccinale.
            return null;
        }


        /// <summary>
        /// Fetches the vaccination history of a patient. On success it returns the service's JSON
        /// text unchanged, it throws on refusal, and it gives null when the body lacks "Success".
        /// </summary>
        public string RecuperoDatiVaccinali(string cfPaziente, string cfMedico, string unitaErogatrice, string password)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            try
            {
                //Leggi da configurazione
                string uri = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("Regione", "URI_Vaccini", "");
                if (string.IsNullOrEmpty(uri))
                {
                    uri = "http://vaccinazioni.example/Service.svc";
                }
                string unitaAziendaSanitariaLocale = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "CodComGenericoExport");
                if (!string.IsNullOrEmpty(unitaAziendaSanitariaLocale))
                {
                    unitaErogatrice = unitaAziendaSanitariaLocale;
                }
                var client = new RestClient(new HttpClient() { BaseAddress = new Uri(uri) }, false, null, null);
                var request = new RestRequest();

                request.Resource = "api/datiVaccinali";
                request.Method = Method.Get;
                request.AddParameter("codiceFiscalePaziente", cfPaziente, ParameterType.QueryString);
                request.AddParameter("codiceUnitaErogatrice", unitaErogatrice, ParameterType.QueryString);
                string apikey = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Documentale", "Username");
                if (string.IsNullOrEmpty(apikey))
                {
                    apikey = "YOUR_API_KEY";
                }
                request.AddHeader("apikey", apikey);
                // BuildUri includes the query string with the patient's fiscal code, but not the
                // headers, so the API key is not logged.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(client.BuildUri(request).ToString(), "CalsavioTs", "RecuperoDatiVaccinali");
                string respValue = client.Execute(request).Content;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(respValue, "CalsavioTs", "RecuperoDatiVaccinali");
                if (respValue.Contains("Success"))
                {
                    // The body is deserialized only to read Success and Message. The original text
                    // is what gets returned.
                    var response = JsonConvert.DeserializeObject<DatiVaccinaliExportCalsavio>(respValue, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    if (response.Success)
                    {
                        return respValue;
                    }
                    else
                    {
                        throw new Exception(response.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "CalsavioTs", "RecuperoDatiVaccinali");
                throw;
            }
            return null;
        }

        /// <summary>
        /// Returns the association code stored for the vaccine's Id, or "" when there is no row.
        /// Database errors are not caught here.
        /// </summary>
        public string GetVaccineExt(Vaccino vac)
        {
            using (var mdb = new MilleDbStorage(dbData))
            {
                DbProviderFactory _providerFactory = mdb.ProviderFactory;
                using (DbConnection _dbConn = CreateConnection(_providerFactory, this.dbData))
                {
                    using (DbCommand _dbCmd = _dbConn.CreateCommand())
                    {
                        _dbCmd.CommandText = "select AssVaccinaleMw from CalsavioAssVaccinale where Preparazione = " + vac.Id;
                        using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                        {
                            while (_dbDr.Read())
                            {
                                // Returning inside the loop means only the first row is used,
                                // whatever the number of matches.
                                return _dbDr[0].ToString();
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Looks up an association code by AIC and health unit, with a second lookup on rows that
        /// have an empty unit when the first finds nothing.
        /// </summary>
        private string GetCodiceVaccino(string codiceAicFarmaco, string codiceUsl)
        {
            string value = string.Empty;
            using (var mdb = new MilleDbStorage(dbData))
            {
                DbProviderFactory _providerFactory = mdb.ProviderFactory;
                using (DbConnection _dbConn = CreateConnection(_providerFactory, this.dbData))
                {
                    if (_dbConn.State != System.Data.ConnectionState.Open)
                        _dbConn.Open();
                    using (DbCommand _dbCmd = _dbConn.CreateCommand())
                    {
                        // Both values are escaped and quoted, so empty arguments compare against
                        // empty text and not NULL.
                        _dbCmd.CommandText = "select AssVac from CalsavioAssVaccinale where AssVacFarmaco = '" + EscapeSql(codiceAicFarmaco) + "' and Usl ='" + EscapeSql(codiceUsl) + "'";
                        using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                        {
                            while (_dbDr.Read())
                            {
                                // The loop keeps overwriting, so with several matching rows the
                                // last one read wins.
                                value = _dbDr[0].ToString();
                            }
                        }
                        if (string.IsNullOrEmpty(value))
                        {
                            _dbCmd.CommandText = "select AssVac from CalsavioAssVaccinale where AssVacFarmaco = '" + EscapeSql(codiceUsl) + "' and Usl =''";
                            using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                            {
                                while (_dbDr.Read())
                                {
                                    value = _dbDr[0].ToString();
                                }
                            }
                        }
                    }
                }
            }
            // Every occurrence of "AIC" and "CHK" is removed from the result, so "AIC123" becomes
            // "123". An empty lookup returns "".
            return value.Replace("AIC", "").Replace("CHK", "");
        }

        /// <summary>
        /// Maps an AIC code to a vaccine association id, first from the vaccine table and then from
        /// a second mapping table. Errors are swallowed at each stage, and "" means no mapping was
        /// found.
        /// </summary>
        public string GetAssociazioneVaccinale(string codiceAicFarmaco)
        {
            string value = string.Empty;
            try
            {
                using (var mdb = new MilleDbStorage(this.dbData))
                {
                    DbProviderFactory _providerFactory = mdb.ProviderFactory;
                    using (DbConnection _dbConn = CreateConnection(_providerFactory, this.dbData))
                    {
                        if (_dbConn.State != System.Data.ConnectionState.Open)
                            _dbConn.Open();
                        using (DbCommand _dbCmd = _dbConn.CreateCommand())
                        {
                            // The vaccine's priority id is used as the association code, and the
                            // last matching row wins.
                            _dbCmd.CommandText = "select priorityid from vaccini where codiceaic = '" + EscapeSql(codiceAicFarmaco) + "'";
                            using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                            {
                                while (_dbDr.Read())
                                {
                                    value = _dbDr[0].ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // The second table is queried only when the first gave nothing, or failed, since a
            // failure also leaves the value empty.
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    using (var mdb = new MilleDbStorage(this.dbData))
                    {
                        DbProviderFactory _providerFactory = mdb.ProviderFactory;
                        using (DbConnection _dbConn = CreateConnection(_providerFactory, this.dbData))
                        {
                            if (_dbConn.State != System.Data.ConnectionState.Open)
                                _dbConn.Open();
                            using (DbCommand _dbCmd = _dbConn.CreateCommand())
                            {
                                _dbCmd.CommandText = "select assvaccinalemw from marcheassvaccinale where assvacfarmaco = '" + EscapeSql(codiceAicFarmaco) + "'";
                                using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                                {
                                    while (_dbDr.Read())
                                    {
                                        value = _dbDr[0].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // An empty result is what makes IsVaccinoInviabile return false.
            return value;
        }

        /// <summary>
        /// Maps an AIC code to a commercial name code. It falls back to the AIC itself when the
        /// lookup fails, finds no row, or finds an empty value.
        /// </summary>
        private string GetCodiceVaccino(string codiceAicFarmaco)
        {
            // Starting from the AIC means a missing row or a swallowed database error leaves the
            // AIC as the result.
            string value = codiceAicFarmaco;
            try
            {
                using (var mdb = new MilleDbStorage(this.dbData))
                {
                    DbProviderFactory _providerFactory = mdb.ProviderFactory;
                    using (DbConnection _dbConn = CreateConnection(_providerFactory, this.dbData))
                    {
                        if (_dbConn.State != System.Data.ConnectionState.Open)
                            _dbConn.Open();
                        using (DbCommand _dbCmd = _dbConn.CreateCommand())
                        {
                            _dbCmd.CommandText = "select codicenomecommerciale from vaccini where codiceaic = '" + EscapeSql(codiceAicFarmaco) + "'";
                            using (DbDataReader _dbDr = _dbCmd.ExecuteReader())
                            {
                                while (_dbDr.Read())
                                {
                                    value = _dbDr[0].ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // A NULL column reads as DBNull, whose ToString is "", so this also covers rows with a
            // missing name.
            if (string.IsNullOrEmpty(value))
            {
                value = codiceAicFarmaco;
            }
            return value;
        }

        /// <summary>
        /// A vaccine counts as sendable only when GetAssociazioneVaccinale finds an association
        /// code for its AIC.
        /// </summary>
        public bool IsVaccinoInviabile(string codiceAicFarmaco)
        {
            return (GetAssociazioneVaccinale(codiceAicFarmaco) != string.Empty);
        }


        /// <summary>
        /// Resolves a patient by fiscal code, first from the instance cache and then through the
        /// database in the scope of the doctor with the given fiscal code. The adapter sets err,
        /// and it is reset to null before each lookup.
        /// </summary>
        private IPaziente GetPatientFromCf(string cfMedico, string cf, out string err)
        {
            err = null;

            // A cache hit returns before any database access, so err stays null and the doctor is
            // not looked up.
            IPaziente paz = pazienti?.Find(f => f.CodiceFiscale == cf);
            if (paz != null)
                return paz;

            // The doctor's id scopes the patient search, so the same fiscal code can give a
            // different patient for another doctor.
            IUser med = new UserAdapter(this.dbData).GetUserFromCF(cfMedico);
            paz = new PazienteAdapter(this.dbData).GetPatientFromCF(med.IdMw.IdStr, cf, true, ref err);
            AddPatientIfNotExists(paz);

            return paz;
        }

        /// <summary>
        /// Adds a patient to the cache only when it is not null, has a non-blank fiscal code, and
        /// is not already in the list by Contains.
        /// </summary>
        private void AddPatientIfNotExists(IPaziente pazCorrente)
        {
            if (pazCorrente != null && !string.IsNullOrWhiteSpace(pazCorrente.CodiceFiscale) && !pazienti.Contains(pazCorrente))
            {
                pazienti.Add(pazCorrente);
            }
        }


        /// <summary>
        /// Reads the database parameters from the application's DSN connection string once. Every
        /// adapter and query in the instance then reuses them. The patient cache starts empty.
        /// </summary>
        public VaccinazioniBELVATO()
        {
            dbData = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
            logHelper = DAO.Millewin.DaoTools.GetLogHelper("Vaccinazioni");
            pazienti = new List<IPaziente>();
        }

        /// <summary>
        /// Fills both static code maps once per process, before first use. Site letters A to G map
        /// to "1" to "7" in order.
        /// </summary>
        static VaccinazioniBELVATO()
        {
            Dictionary<string, string> val = new Dictionary<string, string>();
            val.Add("A", "1");
            val.Add("B", "2");
            val.Add("C", "3");
            val.Add("D", "4");
            val.Add("E", "5");
            val.Add("F", "6");
            val.Add("G", "7");
            SitoDiInoculo = val;

            Dictionary<string, string> via = new Dictionary<string, string>();
            via.Add("A", "1");
            // Route letters A and B both map to "1", C to "2", D to "3", and E and F both map to
            // "4". Any other letter throws when the payload is built.
            via.Add("B", "1");
            via.Add("C", "2");
            via.Add("D", "3");
            via.Add("E", "4");
            via.Add("F", "4");
            ViaDiSomministrazione = via;

        }
    }
}
